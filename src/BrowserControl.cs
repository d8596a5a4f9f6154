/*
 * A Windows Forms user control that browses 3D object folders under two library roots: a read-only
 * objects root and a customer objects root, both read from the library configuration. It shows
 * them either as a hierarchical tree, whose children are loaded when a node expands, or as a flat
 * list built by walking a hidden TreeView. A search combo box filters by object name, keyword or
 * both, and most text changes run the filter only after a 500 ms pause. The tags of expanded nodes
 * are kept in a list so that expansion can be restored after a reload. Several shared flags
 * (chkExpandState, chkTreeViewStatus, chkBeginFilter) tell the expand, collapse, click and search
 * handlers whether an expansion should load children or only be recorded. The constructor must
 * build the designer controls before InitializeBrowserComponent wires events, resolves the root
 * paths and loads the first view.
 */
namespace torneTec.MotionDesk.LibraryBrowser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using torneTec.LibraryBrowser;
    using torneTec.LibraryBrowser.Messages;
    using torneTec.LibraryConfigurationProvider;
    using torneTec.MotionDeskDefinitionsLib;
    using torneTec.XDeskFrameLib2;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// A user control that displays 3DObjects as the child controls.
    /// </summary>
    public class BrowserControl : UserControl
    {
        /// <summary>
        /// Owns the components created with it, such as the context menu strip; Dispose releases
        /// them only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Flat view: each object is a top-level node without children, rebuilt from scratch by
        /// Load3DObjectsInFlat. It shares Panel2 with the hierarchical view, and the code switches
        /// Visible between the two.
        /// </summary>
        public torneTec.LibraryBrowser.TreeViewMultiSelect LibBrowserFlatView;
        /// <summary>
        /// Shared by both tree views as their ContextMenuStrip, and also shown explicitly by the
        /// right-button MouseUp handlers at the pointer location.
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip m_ContextMenuStrip;
        /// <summary>
        /// Its Checked state is what the rest of the code reads as the current mode: checked means
        /// hierarchical, unchecked means flat. ChangeViewMode and InitializeBrowserComponent keep
        /// it in step with the stored view mode.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem ContextMenuBrowserView;
        /// <summary>
        /// Hierarchical view: Load3DObjects puts the read-only root at index 0 and the customer
        /// root at index 1, and their children appear only when a node expands.
        /// </summary>
        public torneTec.LibraryBrowser.TreeViewMultiSelect LibBrowserHirarchicalView;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox filterByGroup;
        /// <summary>
        /// Three radio buttons select the filter scope. Their CheckedChanged handlers set
        /// chkObjectNames and chkKeyWords, which every search and suggestion path reads.
        /// </summary>
        private System.Windows.Forms.RadioButton chkBoth;
        private System.Windows.Forms.RadioButton chkKeyWord;
        private System.Windows.Forms.RadioButton chkObjectName;
        private System.Windows.Forms.SplitContainer splitContainer3;
        /// <summary>
        /// Search box. Its text drives filtering, its Items hold recent searches and keywords, and
        /// its auto-complete source is rebuilt by AutoSugesstions.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbsearch;
        /// <summary>
        /// Clears the search text and, if a filter was active, reloads the unfiltered view.
        /// </summary>
        public System.Windows.Forms.Button btnSearchClear;

        /// <summary>
        /// Loads the 3D objects into the tree views.
        /// </summary>
        private LoadManager loadManager;

        /// <summary>
        /// Node of the grouped objects.
        /// </summary>
        public TreeNode GroupedNode;

        /// <summary>
        /// Does the node filtering, keyword lookups, recent-search bookkeeping and suggestion
        /// gathering for the search box.
        /// </summary>
        private SearchHelper searchHelper = new SearchHelper();

        /// <summary>
        /// Object for showing tool tip .
        /// </summary>
        private Timer toolTipTimer = new Timer();

        /// <summary>
        /// Object for begin filter Object Names and KeyWords.
        /// </summary>
        private Timer beginFilterTimer = new Timer();

        /// <summary>
        /// Object for binding comboBox data.
        /// </summary>
        private Timer bindComboDataTimer = new Timer();

        /// <summary>
        /// List which contains text of retained nodes.
        /// </summary>
        private List<string> tnTextcollection = new List<string>();

        /// <summary>
        /// string which contains searched node name.
        /// </summary>
        private string strSearchValue = string.Empty;

        /// <summary>
        /// Previous collapse node tag.
        /// </summary>
        private string prevCollapseNodeTag = string.Empty;

        /// <summary>
        /// string value based on which search action has been performed.
        /// </summary>
        private string oldCmbBoxText = string.Empty;

        /// <summary>
        /// torneTecObjects folder location.
        /// </summary>
        public string dSPACEobjectsPath = string.Empty;

        /// <summary>
        /// CustomerObjects folder location.
        /// </summary>
        public string CustomerObjectsPath = string.Empty;

        /// <summary>
        /// Boolean variable for checking whether expand event is generated from the searching or by user.
        /// </summary>
        public bool chkExpandState = true;

        /// <summary>
        /// Boolean variable for checking whether the expand event is requested
        /// </summary>
        public bool chkTreeViewStatus = true;

        /// <summary>
        /// Boolean variable for detecting search action.
        /// </summary>
        private bool chkSearchStatus = false;

        /// <summary>
        /// Boolean variable used while clearing comboBox text.
        /// </summary>
        private bool chkcmbsearchBlank = false;

        /// <summary>
        /// Search strings longer than two characters, recorded on Leave or Enter unless the
        /// Keyword-only filter is checked; showHistory lists them in the drop-down.
        /// </summary>
        public List<string> recentSearchedCollection = new List<string>();

        /// <summary>
        /// Browser Mode (Hierarchical or Flat).
        /// </summary>
        private BrowserMode browserMode;

        /// <summary>
        /// Variable for beginning filter for 3D Objects.
        /// </summary>
        private bool chkBeginFilter;

        /// <summary>
        /// Boolean variable to control filter by KeyWords.
        /// </summary>
        private bool chkKeyWords;

        /// <summary>
        /// Boolean variable to control filter by Object Names.
        /// </summary>
        private bool chkObjectNames;

        /// <summary>
        /// Library Configuration Provider.
        /// </summary>
        private LibraryConfigurationProvider libraryConfig;

        /// <summary>
        /// Location of mouse in termsof well defined structure.
        /// </summary>
        private Point pt;

        /// <summary>
        /// Current X-coordinate of mouse pointer.
        /// </summary>
        private int CurX = 0;

        /// <summary>
        /// Current Y-coordinate of mouse pointer.
        /// </summary>
        private int CurY = 0;

        /// <summary>
        /// Node on which tooltip should be Active.
        /// </summary>
        private TreeNode currentToolTipNode;

        /// <summary>
        /// Current node on which user has right clicked.
        /// </summary>
        private TreeNode currentNode;

        /// <summary>
        /// Object for tooltip component.
        /// </summary>
        private BrowserTooltip browserTooltip = null;

        /// <summary>
        /// Boolean variable for checking comboBox search text change event.
        /// </summary>
        private bool isCmbBoxKeyPress = false;
        /// <summary>
        /// Host application object, set only through the write-only Application property. It is
        /// used only to find the help component, so help requests do nothing while it is null.
        /// </summary>
        private _Application applicationValue = null;
        /// <summary>
        /// The order of these two calls matters: InitializeBrowserComponent uses controls that
        /// InitializeComponent creates, and it also loads the trees.
        /// </summary>
        public BrowserControl()
        {
            this.InitializeComponent();
            this.InitializeBrowserComponent();
        }
        /// <summary>
        /// Write-only hook through which the host passes its application object for F1 help.
        /// </summary>
        internal torneTec.XDeskFrameLib2._Application Application
        {
            set { this.applicationValue = value;}
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container's components only on an explicit Dispose, not during
            // finalization, then lets the base class dispose the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.filterByGroup = new System.Windows.Forms.GroupBox();
            this.chkBoth = new System.Windows.Forms.RadioButton();
            this.chkObjectName = new System.Windows.Forms.RadioButton();
            this.chkKeyWord = new System.Windows.Forms.RadioButton();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.cmbsearch = new System.Windows.Forms.ComboBox();
            this.btnSearchClear = new System.Windows.Forms.Button();
            this.LibBrowserHirarchicalView = new torneTec.LibraryBrowser.TreeViewMultiSelect();
            this.LibBrowserFlatView = new torneTec.LibraryBrowser.TreeViewMultiSelect();
            this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuBrowserView = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.filterByGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.m_ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.LibBrowserHirarchicalView);
            this.splitContainer1.Panel2.Controls.Add(this.LibBrowserFlatView);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.splitContainer1.Size = new System.Drawing.Size(223, 405);
            this.splitContainer1.SplitterDistance = 65;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.filterByGroup);
            this.splitContainer2.Panel1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.splitContainer2.Size = new System.Drawing.Size(223, 65);
            this.splitContainer2.SplitterDistance = 36;
            this.splitContainer2.SplitterWidth = 5;
            this.splitContainer2.TabIndex = 0;
            // 
            // filterByGroup
            // 
            this.filterByGroup.Controls.Add(this.chkBoth);
            this.filterByGroup.Controls.Add(this.chkObjectName);
            this.filterByGroup.Controls.Add(this.chkKeyWord);
            this.filterByGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterByGroup.Location = new System.Drawing.Point(3, 0);
            this.filterByGroup.Name = "filterByGroup";
            this.filterByGroup.Size = new System.Drawing.Size(220, 36);
            this.filterByGroup.TabIndex = 17;
            this.filterByGroup.TabStop = false;
            this.filterByGroup.Text = "Filter By";
            // 
            // chkBoth
            // 
            this.chkBoth.AutoSize = true;
            this.chkBoth.Location = new System.Drawing.Point(170, 15);
            this.chkBoth.Name = "chkBoth";
            this.chkBoth.Size = new System.Drawing.Size(47, 17);
            this.chkBoth.TabIndex = 2;
            this.chkBoth.TabStop = true;
            this.chkBoth.Text = "Both";
            this.chkBoth.UseVisualStyleBackColor = true;
            this.chkBoth.CheckedChanged += new System.EventHandler(this.chkBoth_CheckedChanged);
            // 
            // chkObjectName
            // 
            this.chkObjectName.AutoSize = true;
            this.chkObjectName.Location = new System.Drawing.Point(6, 15);
            this.chkObjectName.Name = "chkObjectName";
            this.chkObjectName.Size = new System.Drawing.Size(87, 17);
            this.chkObjectName.TabIndex = 0;
            this.chkObjectName.TabStop = true;
            this.chkObjectName.Text = "Object Name";
            this.chkObjectName.UseVisualStyleBackColor = true;
            this.chkObjectName.CheckedChanged += new System.EventHandler(this.ChkObjectName_CheckedChanged);
            // 
            // chkKeyWord
            // 
            this.chkKeyWord.AutoSize = true;
            this.chkKeyWord.Location = new System.Drawing.Point(99, 15);
            this.chkKeyWord.Name = "chkKeyWord";
            this.chkKeyWord.Size = new System.Drawing.Size(67, 17);
            this.chkKeyWord.TabIndex = 1;
            this.chkKeyWord.TabStop = true;
            this.chkKeyWord.Text = "Keyword";
            this.chkKeyWord.UseVisualStyleBackColor = true;
            this.chkKeyWord.CheckedChanged += new System.EventHandler(this.ChkKeyWord_CheckedChanged);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.cmbsearch);
            this.splitContainer3.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer3.Panel2.Controls.Add(this.btnSearchClear);
            this.splitContainer3.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer3.Size = new System.Drawing.Size(220, 22);
            this.splitContainer3.SplitterDistance = 194;
            this.splitContainer3.SplitterWidth = 1;
            this.splitContainer3.TabIndex = 0;
            // 
            // cmbsearch
            // 
            this.cmbsearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbsearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cmbsearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbsearch.FormattingEnabled = true;
            this.cmbsearch.IntegralHeight = false;
            // No ItemHeight: Mono draws no item text in a drop-down whose ItemHeight is set; .NET ignores it in DrawMode Normal.
            this.cmbsearch.Location = new System.Drawing.Point(0, 0);
            this.cmbsearch.Name = "cmbsearch";
            this.cmbsearch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbsearch.Size = new System.Drawing.Size(194, 21);
            this.cmbsearch.TabIndex = 0;
            // 
            // btnSearchClear
            // 
            this.btnSearchClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSearchClear.Location = new System.Drawing.Point(0, 0);
            this.btnSearchClear.Name = "btnSearchClear";
            this.btnSearchClear.Size = new System.Drawing.Size(21, 21);
            this.btnSearchClear.TabIndex = 1;
            this.btnSearchClear.UseVisualStyleBackColor = true;
            this.btnSearchClear.Click += new System.EventHandler(this.btnSearchClear_Click);
            // 
            // LibBrowserHirarchicalView
            // 
            this.LibBrowserHirarchicalView.AllowRubberbandSelect = false;
            this.LibBrowserHirarchicalView.CheckedNodes = ((System.Collections.Hashtable)(resources.GetObject("LibBrowserHirarchicalView.CheckedNodes")));
            this.LibBrowserHirarchicalView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LibBrowserHirarchicalView.IsUpdateRequired = false;
            this.LibBrowserHirarchicalView.Location = new System.Drawing.Point(3, 0);
            this.LibBrowserHirarchicalView.MultiSelect = torneTec.LibraryBrowser.TreeViewMultiSelectCollection.Classic;
            this.LibBrowserHirarchicalView.Name = "LibBrowserHirarchicalView";
            this.LibBrowserHirarchicalView.SelNodes = ((System.Collections.Hashtable)(resources.GetObject("LibBrowserHirarchicalView.SelNodes")));
            this.LibBrowserHirarchicalView.Size = new System.Drawing.Size(220, 336);
            this.LibBrowserHirarchicalView.TabIndex = 8;
            // 
            // LibBrowserFlatView
            // 
            this.LibBrowserFlatView.AllowRubberbandSelect = false;
            this.LibBrowserFlatView.CheckedNodes = ((System.Collections.Hashtable)(resources.GetObject("LibBrowserFlatView.CheckedNodes")));
            this.LibBrowserFlatView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LibBrowserFlatView.IsUpdateRequired = false;
            this.LibBrowserFlatView.Location = new System.Drawing.Point(3, 0);
            this.LibBrowserFlatView.MultiSelect = torneTec.LibraryBrowser.TreeViewMultiSelectCollection.Classic;
            this.LibBrowserFlatView.Name = "LibBrowserFlatView";
            this.LibBrowserFlatView.SelNodes = ((System.Collections.Hashtable)(resources.GetObject("LibBrowserFlatView.SelNodes")));
            this.LibBrowserFlatView.Size = new System.Drawing.Size(220, 336);
            this.LibBrowserFlatView.TabIndex = 2;
            // 
            // m_ContextMenuStrip
            // 
            this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuBrowserView});
            this.m_ContextMenuStrip.Name = "contextMenuStrip1";
            this.m_ContextMenuStrip.Size = new System.Drawing.Size(171, 48);
            this.m_ContextMenuStrip.Text = "contextMenuStrip1";
            // 
            // ContextMenuBrowserView
            // 
            this.ContextMenuBrowserView.Checked = true;
            this.ContextMenuBrowserView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ContextMenuBrowserView.Name = "ContextMenuBrowserView";
            this.ContextMenuBrowserView.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.ContextMenuBrowserView.Size = new System.Drawing.Size(170, 22);
            this.ContextMenuBrowserView.Text = "&HierarchicalView";
            // 
            // BrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "BrowserControl";
            this.Size = new System.Drawing.Size(223, 405);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.filterByGroup.ResumeLayout(false);
            this.filterByGroup.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.m_ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This method intializes browser control with default settings .
        /// </summary>
        private void InitializeBrowserComponent()
        {
            //Assign default scaling value to previous values
            this.AutoScaleMode = AutoScaleMode.Font;
            //Create object for Load manager component
            this.loadManager = new LoadManager();

            //Wire-up cmbserach events
            this.cmbsearch.TextChanged += new EventHandler(this.cmbsearch_TextChanged);
            // Leave stores a qualifying search in the history. SelectionChangeCommitted copies a
            // picked item into Text, which raises TextChanged and the delayed filter. KeyDown runs
            // the filter at once on Enter.
            this.cmbsearch.Leave += new EventHandler(this.cmbsearch_Leave);
            this.cmbsearch.SelectionChangeCommitted += new EventHandler(this.cmbsearch_SelectionChangeCommitted);
            this.cmbsearch.KeyDown += new KeyEventHandler(this.cmbsearch_KeyDown);

            //Register Context menu events
            this.ContextMenuBrowserView.Click += new EventHandler(this.ContextMenuBrowserView_Click);

            //Register hierarchical browser view events
            this.LibBrowserHirarchicalView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.LibBrowserHirarchicalView_NodeMouseClick);
            // MouseDown records the node under the pointer, and a right-button MouseUp then makes
            // sure that node is part of the selection before the menu is used.
            this.LibBrowserHirarchicalView.MouseUp += new MouseEventHandler(this.LibBrowserHirarchicalView_MouseUp);
            this.LibBrowserHirarchicalView.MouseDown += new MouseEventHandler(this.LibBrowserHirarchicalView_MouseDown);
            // AfterExpand loads children on demand and BeforeCollapse prunes the retained
            // expansion list. Both coordinate with NodeMouseClick through chkExpandState and
            // chkTreeViewStatus.
            this.LibBrowserHirarchicalView.AfterExpand += new TreeViewEventHandler(this.LibBrowserHirarchicalView_AfterExpand);
            this.LibBrowserHirarchicalView.BeforeCollapse += new TreeViewCancelEventHandler(this.LibBrowserHirarchicalView_BeforeCollapse);
            // Hover and move both arm the delayed tooltip; true or false passed to
            // StartToolTipTimer picks which view the tooltip targets.
            this.LibBrowserHirarchicalView.NodeMouseHover += new TreeNodeMouseHoverEventHandler(this.LibBrowserHirarchicalView_NodeMouseHover);
            this.LibBrowserHirarchicalView.MouseMove += new MouseEventHandler(this.LibBrowserHirarchicalView_MouseMove);
            // ItemDrag turns the dragged or selected nodes into a list of folder paths, and
            // DragEnter accepts only that payload type.
            this.LibBrowserHirarchicalView.ItemDrag += new ItemDragEventHandler(this.LibBrowserHirarchicalView_ItemDrag);
            this.LibBrowserHirarchicalView.DragEnter += new DragEventHandler(this.LibBrowserHirarchicalView_DragEnter);
            // Both views share one key handler, so F7 toggles the mode whichever tree has focus.
            this.LibBrowserHirarchicalView.KeyDown += new KeyEventHandler(this.BrowserControl_ShortCutKeyDown);

            //Register flat browser view events
            this.LibBrowserFlatView.MouseUp += new MouseEventHandler(this.LibBrowserFlatView_MouseUp);            
            // The flat view gets the same mouse, hover, key and drag handlers but no expand or
            // collapse handlers, because its nodes are cloned without children.
            this.LibBrowserFlatView.MouseDown += new MouseEventHandler(this.LibBrowserFlatView_MouseDown);
            this.LibBrowserFlatView.MouseMove += new MouseEventHandler(this.LibBrowserFlatView_MouseMove);
            this.LibBrowserFlatView.NodeMouseHover += new TreeNodeMouseHoverEventHandler(this.LibBrowserFlatView_NodeMouseHover);
            this.LibBrowserFlatView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.LibBrowserFlatView_NodeMouseClick);
            this.LibBrowserFlatView.KeyDown += new KeyEventHandler(this.BrowserControl_ShortCutKeyDown);
            //Register flat browser view drag and drop events
            this.LibBrowserFlatView.ItemDrag += new ItemDragEventHandler(this.LibBrowserFlatView_ItemDrag);
            this.LibBrowserFlatView.DragEnter += new DragEventHandler(this.LibBrowserFlatView_DragEnter);


            //Register browserControl help events
            this.HelpRequested += new HelpEventHandler(this.BrowserControl_HelpRequested);
            //Avoiding flickering
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            
            // Applies the style bits just set, so double buffering is in effect before the first
            // paint.
            this.UpdateStyles();

            // The tooltip must exist before anything reaches StopToolTipTimer, which calls Dispose
            // on it without a null check.
            this.browserTooltip = new BrowserTooltip();
            // One menu serves both views, so its single item always acts on whichever mode is
            // current.
            this.LibBrowserHirarchicalView.ContextMenuStrip = this.m_ContextMenuStrip;
            this.LibBrowserFlatView.ContextMenuStrip = this.m_ContextMenuStrip;
            // Both views start with single selection and drops disabled. LibraryBrowserSettings
            // can switch them later, and ItemDrag builds paths only while AllowDrop is true, so
            // dragging stays off until then.
            this.LibBrowserHirarchicalView.MultiSelect = TreeViewMultiSelectCollection.Classic;
            this.LibBrowserHirarchicalView.AllowDrop = false;
            this.LibBrowserFlatView.MultiSelect = TreeViewMultiSelectCollection.Classic;
            this.LibBrowserFlatView.AllowDrop = false;

            // Resolves both root folders from the configuration before any loading. A missing or
            // nonexistent folder leaves its path empty.
            this.GetThreeDObjectPaths();

            
            //Load search By ClearPngImage
            Stream imgStream = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.cross.png");
            // GetThumbnailImage returns a separate image scaled to the preview size, so the
            // resource stream and the full bitmap can be released right away.
            Bitmap bmp = new Bitmap(imgStream);
            this.btnSearchClear.BackgroundImage = bmp.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, new IntPtr());
            imgStream.Close();
            bmp.Dispose();

            //Intialize Image lists
            this.LibBrowserHirarchicalView.ImageList = new ImageList();
            // Node images are stored here under string keys by the loaders. 32-bit depth keeps the
            // alpha channel of the PNG icons.
            this.LibBrowserHirarchicalView.ImageList.ImageSize = new System.Drawing.Size(Constants.PreviewImageWidth, Constants.PreviewImageHeight);
            this.LibBrowserHirarchicalView.ImageList.ColorDepth = ColorDepth.Depth32Bit;

            // The flat view gets its own list because Load3DObjectsInFlat clears and refills it
            // independently of the hierarchical view.
            this.LibBrowserFlatView.ImageList = new ImageList();
            this.LibBrowserFlatView.ImageList.ImageSize = new System.Drawing.Size(Constants.PreviewImageWidth, Constants.PreviewImageHeight);
            this.LibBrowserFlatView.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            // The starting mode comes from the static view mode shared with the host, which
            // StoreLibraryBrowserSettings updates on every mode change.
            this.browserMode = MotionDeskLibraryBrowser.viewMode;
            if (this.browserMode == BrowserMode.Flat)
            {
                this.ContextMenuBrowserView.Checked = false;
            }
            else
            {
                this.ContextMenuBrowserView.Checked = true;
            }

            //Load tree view objects
            this.LoadTreeView();

            // Checking the radio button raises ChkObjectName_CheckedChanged. That handler
            // schedules the combo box rebind and a delayed filter pass, so history and suggestions
            // are filled about 500 ms after construction.
            this.chkObjectNames = true;
            this.chkObjectName.Checked = true;
            // Puts the caret in the search box so the user can type right away.
            this.cmbsearch.Focus();

        }
        /// <summary>
        /// Opens the browser help page through the host's help component. Setting Handled keeps the
        /// event from bubbling to parent controls.
        /// </summary>
        private void BrowserControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            DisplayHelp(this.applicationValue, Resources.ResourceIds.LibraryBrowser);
            hlpevent.Handled = true;
        }

        /// <summary>
        /// F7 on either tree toggles between the two modes.
        /// </summary>
        private void BrowserControl_ShortCutKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.F7))
            {
                this.BrowserViewModeChange();
            }
        }

        /// <summary>
        /// Toggles the mode: checked (hierarchical) switches to flat, unchecked switches to
        /// hierarchical.
        /// </summary>
        private void BrowserViewModeChange()
        {
            if (this.ContextMenuBrowserView.Checked)
            {
                this.ChangeViewMode(BrowserMode.Flat);
            }
            else
            {
                this.ChangeViewMode(BrowserMode.Hierarchical);
            }
        }

        /// <summary>
        /// This method called when mouse is moving 
        /// </summary>
        private void LibBrowserHirarchicalView_MouseMove(object sender, MouseEventArgs e)
        {
            // Events that repeat the last coordinates are ignored, so a still cursor does not keep
            // restarting the timer and keep the tooltip from appearing. CurX and CurY are shared
            // by both views.
            if (!e.X.Equals(this.CurX) || !e.Y.Equals(this.CurY))
            {
                this.CurX = e.X;
                this.CurY = e.Y;
                TreeNode n = this.LibBrowserHirarchicalView.GetNodeAt(e.X, e.Y);
                if (n != null)
                {
                    // The timer is re-armed only while no tooltip text is registered for this
                    // view, so moving over a node does not replace a tooltip set on it.
                    if (string.IsNullOrEmpty(this.browserTooltip.GetToolTip(this.LibBrowserHirarchicalView)))
                    {
                        this.StopToolTipTimer();
                        this.currentToolTipNode = n;
                        this.StartToolTipTimer(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets called when mouse moves.
        /// </summary>
        private void LibBrowserFlatView_MouseMove(object sender, MouseEventArgs e)
        {
            if (!e.X.Equals(this.CurX) || !e.Y.Equals(this.CurY))
            {
                this.CurX = e.X;
                this.CurY = e.Y;
                TreeNode n = this.LibBrowserFlatView.GetNodeAt(e.X, e.Y);
                if (n != null)
                {
                    if (string.IsNullOrEmpty(this.browserTooltip.GetToolTip(this.LibBrowserFlatView)))
                    {
                        this.StopToolTipTimer();
                        this.currentToolTipNode = n;
                        this.StartToolTipTimer(false);
                    }
                }
            }
        }

        /// <summary>
        /// This method calls when user clicks on clear button .
        /// </summary>
        private void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Setting chkExpandState to true lets the reload below populate expanded nodes.
            // chkcmbsearchBlank marks that the text was emptied on purpose.
            this.chkExpandState = true;
            this.chkcmbsearchBlank = true;
            //insert a blank item to force value change  in comboBox
            this.cmbsearch.Items.Insert(0, string.Empty);
            // Setting Text raises TextChanged, so a delayed filter pass is also scheduled after
            // this handler.
            this.cmbsearch.Text = string.Empty;
            this.cmbsearch.Items.RemoveAt(0);
            // Forgetting the last applied text lets a later Enter with the same text run the
            // filter again.
            this.oldCmbBoxText = string.Empty;
            // A reload happens only if a filter was active. In hierarchical mode the tree is
            // rebuilt and its retained expansion restored. In flat mode the list is reloaded
            // unfiltered, and the hidden hierarchical view is marked IsUpdateRequired so it is
            // rebuilt when shown.
            if (this.chkBeginFilter)
            {
                this.chkBeginFilter = false;
                if (this.ContextMenuBrowserView.Checked)
                {
                    this.LibBrowserHirarchicalView.Visible = true;
                    this.Load3DObjects();
                    this.GetRetainHeirarchicalView();
                }
                else
                {
                    this.LibBrowserHirarchicalView.IsUpdateRequired = true;
                    this.LibBrowserFlatView.Visible = true;
                    this.Load3DObjectsInFlat(false);
                }
            }
        }

        /// <summary>
        /// Unlike the flat handler, this one also sets currentNode, which the right-button MouseUp
        /// uses in preference to a hit test.
        /// </summary>
        private void LibBrowserHirarchicalView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            this.StopToolTipTimer();
            this.currentToolTipNode = e.Node;
            this.currentNode = e.Node;
            this.StartToolTipTimer(true);
        }

        /// <summary>
        /// Arms the tooltip for the flat view. currentNode is not changed here.
        /// </summary>
        private void LibBrowserFlatView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            this.StopToolTipTimer();
            this.currentToolTipNode = e.Node;
            this.StartToolTipTimer(false);
        }

        /// <summary>
        /// After showing the menu, the right-clicked node is made part of the selection. If it is
        /// already selected, nothing changes. Otherwise every other selected node is deselected and
        /// it alone is selected. Example: with A and B selected, right-clicking B keeps both, and
        /// right-clicking C leaves only C selected.
        /// </summary>
        private void LibBrowserHirarchicalView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.StopToolTipTimer();
                this.m_ContextMenuStrip.Show(this.LibBrowserHirarchicalView, e.Location);
                TreeNode currentSelectedNode;

                // The node recorded by MouseDown or hover wins over a hit test at the release
                // point, which can differ if the pointer moved during the click.
                if (this.currentNode != null)
                {
                    currentSelectedNode = this.currentNode;
                }
                else
                {
                    currentSelectedNode = this.LibBrowserHirarchicalView.GetNodeAt(e.X, e.Y);
                }

                // SelNodes maps nodes to TreeNodeMultiSelectWrapper values. The loop collects the
                // other selected nodes until it meets the target, and finding the target means
                // nothing is deselected.
                ICollection coll = this.LibBrowserHirarchicalView.SelNodes.Values;
                List<TreeNode> nodes = new List<TreeNode>();
                bool isSelected = false;
                foreach (TreeNodeMultiSelectWrapper wrapper in coll)
                {
                    if (currentSelectedNode != wrapper.Node)
                    {
                        nodes.Add(wrapper.Node);
                    }
                    else
                    {
                        isSelected = true;
                        break;
                    }
                }
                if (!isSelected)
                {
                    foreach (TreeNode node in nodes)
                    {
                        this.LibBrowserHirarchicalView.DeselectNode(node, true);
                    }
                    if (currentSelectedNode != null)
                    {
                        this.LibBrowserHirarchicalView.SelectNode(currentSelectedNode, true);
                    }
                }
            }
        }

        /// <summary>
        /// Any mouse button selects the node under the pointer, so a right click targets the node
        /// it lands on. Clicking empty space leaves currentNode unchanged.
        /// </summary>
        private void LibBrowserHirarchicalView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode tn = this.LibBrowserHirarchicalView.GetNodeAt(e.X, e.Y);
            if (tn != null)
            {
                this.LibBrowserHirarchicalView.SelectedNode = tn;
                this.currentNode = tn;
            }
        }

        /// <summary>
        /// Same selection rule as the hierarchical MouseUp, applied to the flat view.
        /// </summary>
        private void LibBrowserFlatView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.StopToolTipTimer();
                this.m_ContextMenuStrip.Show(this.LibBrowserFlatView, e.Location);
                TreeNode currentSelectedNode;

                if (this.currentNode != null)
                {
                    currentSelectedNode = this.currentNode;
                }
                else
                {
                    currentSelectedNode = this.LibBrowserFlatView.GetNodeAt(e.X, e.Y);
                }
                ICollection coll = this.LibBrowserFlatView.SelNodes.Values;
                List<TreeNode> nodes = new List<TreeNode>();
                bool isSelected = false;
                foreach (TreeNodeMultiSelectWrapper wrapper in coll)
                {
                    if (currentSelectedNode != wrapper.Node)
                    {
                        nodes.Add(wrapper.Node);
                    }
                    else
                    {
                        isSelected = true;
                        break;
                    }
                }
                if (!isSelected)
                {
                    foreach (TreeNode node in nodes)
                    {
                        this.LibBrowserFlatView.DeselectNode(node, true);
                    }
                    if (currentSelectedNode != null)
                    {
                        this.LibBrowserFlatView.SelectNode(currentSelectedNode, true);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the hierarchical MouseDown, applied to the flat view.
        /// </summary>
        private void LibBrowserFlatView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode tn = this.LibBrowserFlatView.GetNodeAt(e.X, e.Y);
            if (tn != null)
            {
                this.LibBrowserFlatView.SelectedNode = tn;
                this.currentNode = tn;
            }
        }

        /// <summary>
        /// This method used for retaining TreeView Expand State.
        /// </summary>
        private void LibBrowserFlatView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only while no search text is entered. Flat view nodes cannot expand, so both flags
            // are simply reset to allow normal loading.
            if (string.IsNullOrEmpty(this.cmbsearch.Text.Trim()))
            {
                this.chkTreeViewStatus = true;
                this.chkExpandState = true;
            }
        }

        /// <summary>
        /// This method used for retaining TreeView Expand State.
        /// </summary>
        private void LibBrowserHirarchicalView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // With no search text, clearing chkExpandState makes the next expansion of an
            // already-loaded node only record expanded tags in AfterExpandExt. Nodes that still
            // hold the empty placeholder child are loaded anyway, because AfterExpand sets both
            // flags back to true for them.
            if (string.IsNullOrEmpty(this.cmbsearch.Text.Trim()))
            {
                this.chkTreeViewStatus = true;
                this.chkExpandState = false;
            }
        }

        /// <summary>
        /// This method used for encountering the exceptions and checks for collapsing, expanding actions.
        /// </summary>
        private void LibBrowserHirarchicalView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Decides whether AfterExpandExt should load children. An empty-text first child is
            // the placeholder left by the loaders, so the node is unloaded and both flags become
            // true. Re-expanding the node that was just collapsed, with no update pending, sets
            // both flags false, so only the expanded tags are recorded. Any exception ends the
            // handler silently.
            try
            {
                this.StopToolTipTimer();
                if (e.Node != null && e.Node.GetNodeCount(true) > 0)
                {
                    if (e.Node.FirstNode.Text.Equals(string.Empty))
                    {
                        this.chkTreeViewStatus = true;
                        this.chkExpandState = true;
                    }
                    else if (this.prevCollapseNodeTag.Equals(e.Node.Tag.ToString()) && !this.LibBrowserHirarchicalView.IsUpdateRequired)
                    {
                        this.prevCollapseNodeTag = string.Empty;
                        this.chkTreeViewStatus = false;
                        this.chkExpandState = false;
                    }
                }

                this.AfterExpandExt(e);
            }
            catch
            {                
            }
        }

        /// <summary>
        /// This method used for encountering the exceptions and checks for collapsing, expanding actions.
        /// </summary>
        private void LibBrowserHirarchicalView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Collapsing the customer root while no filter is active clears chkExpandState; any
            // other collapse sets it. chkTreeViewStatus is cleared while search text is present,
            // so expansions during a search are only recorded.
            try
            {
                if (e.Node.Text.Equals("Customer Objects") && !this.chkBeginFilter)
                {
                    this.chkExpandState = false;
                }
                else
                {
                    this.chkExpandState = true;                    
                }

                if (!string.IsNullOrEmpty(this.cmbsearch.Text.Trim()))
                {
                    this.chkTreeViewStatus = false;
                }
                else
                {
                    this.chkTreeViewStatus = true;
                }

                this.StopToolTipTimer();
                // Outside a filter, every retained tag containing this node's tag is dropped,
                // which covers the node itself and the folder paths below it. The tag is then
                // remembered so that AfterExpand can recognise an immediate re-expansion.
                if (e.Node != null && !this.chkBeginFilter && this.tnTextcollection.Count > 0 && e.Node.Tag != null)
                {
                    // Iterates backwards so that removing an entry does not shift entries still to
                    // be visited.
                    for (int i = this.tnTextcollection.Count - 1; i >= 0; i--)
                    {
                        if (this.tnTextcollection[i].Contains(e.Node.Tag.ToString()))
                        {
                            this.tnTextcollection.Remove(this.tnTextcollection[i]);
                        }
                    }

                    this.prevCollapseNodeTag = e.Node.Tag.ToString();
                }
            }
            catch
            {                
            }
        }

        /// <summary>
        /// Toggles the mode from the menu. Any exception while reloading is swallowed.
        /// </summary>
        private void ContextMenuBrowserView_Click(object sender, EventArgs e)
        {
            try
            {
                this.BrowserViewModeChange();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Changes the browser view.
        /// </summary>
        /// <param name="viewMode">Browser view.</param>
        internal void ChangeViewMode(BrowserMode viewMode)
        {
            // Sets the menu check to the requested mode and then either just swaps visibility or
            // reloads. The quick swap needs hierarchical mode, no search text, roots holding
            // loaded children and no pending update. It keeps the current expansion and avoids a
            // reload. Load3DObjects inserts the two roots at indexes 0 and 1.
            this.StopToolTipTimer();
            if (viewMode == BrowserMode.Flat)
            {
                this.ContextMenuBrowserView.Checked = false;
            }
            else
            {
                this.ContextMenuBrowserView.Checked = true;
            }

            if (this.ContextMenuBrowserView.Checked && this.cmbsearch.Text.Trim().Equals(string.Empty) && this.LibBrowserHirarchicalView.Nodes.Count > 0
                && (this.LibBrowserHirarchicalView.Nodes[0].Nodes.Count > 0 || this.LibBrowserHirarchicalView.Nodes[1].Nodes.Count > 0)
                && !this.LibBrowserHirarchicalView.IsUpdateRequired)
            {
                this.LibBrowserFlatView.Visible = false;
                this.LibBrowserHirarchicalView.Visible = true;
                this.LibBrowserHirarchicalView.Focus();
            }
            else
            {
                // Reloads the view for the current mode. A pending update on the hierarchical view
                // is cleared and its retained expansion replayed, and the flat view's pending flag
                // is simply cleared.
                this.LoadTreeView();
                if (this.LibBrowserHirarchicalView.IsUpdateRequired)
                {
                    this.LibBrowserHirarchicalView.IsUpdateRequired = false;
                    this.GetRetainHeirarchicalView();
                }
                if (this.LibBrowserFlatView.IsUpdateRequired)
                {
                    this.LibBrowserFlatView.IsUpdateRequired = false;
                }
                this.LibBrowserFlatView.Focus();
            }
            // Stores the mode in the static setting, so the next BrowserControl created starts in
            // the same mode.
            this.StoreLibraryBrowserSettings(this.ContextMenuBrowserView.Checked);
        }

        /// <summary>
        /// This method used to perform action on comboBox value change.
        /// </summary>
        private void cmbsearch_Leave(object sender, EventArgs e)
        {
            // The separator item that heads the keywords list is never kept as search text.
            if (this.cmbsearch.Text.Trim().Equals("- - - - Keywords - - - -"))
            {
                this.cmbsearch.Text = string.Empty;
            }
            // Example: "car" (3 characters) is added to the history and "ca" is not. In
            // Keyword-only mode nothing is recorded.
            if (this.cmbsearch.Text.Trim().Length > 2 && !this.chkKeyWord.Checked)
            {
                this.searchHelper.AddRecentSearches(this.cmbsearch, this.recentSearchedCollection);
            }
        }

        /// <summary>
        /// This method called when user hits a key on comboBox.
        /// </summary>
        private void cmbsearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Drops blank entries from both the history and the combo items before the key is
            // handled. isCmbBoxKeyPress then makes Search3DObjects ignore typed text of two
            // characters or fewer.
            this.recentSearchedCollection.Remove(string.Empty);
            this.cmbsearch.Items.Remove(string.Empty);
            this.isCmbBoxKeyPress = true;
            // Enter with real text runs the search at once, unless the text is the keywords
            // separator. Any other key closes the drop-down so it does not cover the text being
            // typed.
            if (e.KeyCode.Equals(Keys.Enter) && !string.IsNullOrEmpty(this.cmbsearch.Text))
            {
                if (!this.cmbsearch.Text.Equals("- - - - Keywords - - - -"))
                {
                    this.StopToolTipTimer();
                    this.beginFilterTimer.Stop();
                    this.beginFilterTimer.Enabled = false;
                    // Disposing the pending timer cancels the delayed run, because
                    // SearchTextChange acts only while the timer is still enabled.
                    this.beginFilterTimer.Dispose();
                    if (this.cmbsearch.Text.Trim().Length > 2 && !this.chkKeyWord.Checked)
                    {
                        this.searchHelper.AddRecentSearches(this.cmbsearch, this.recentSearchedCollection);
                    }
                    this.cmbsearch.DroppedDown = false;
                    
                    this.chkSearchStatus = true;
                    // Text that was already applied by the last filter is not filtered again.
                    if (!this.cmbsearch.Text.Equals(this.oldCmbBoxText))
                    {
                        this.Begin3DObjectsFilter();
                    }
                }
            }
            else
            {
                this.cmbsearch.DroppedDown = false;
            }

            // Select with the text length as start moves the caret to the end of the text.
            if (this.cmbsearch.Text.Length > 0 && e.KeyCode.Equals(Keys.Enter))
            {
                this.cmbsearch.Select(this.cmbsearch.Text.Length, 1);
            }
        }

        /// <summary>
        /// This method called when user changes comboBox text .
        /// </summary>
        private void cmbsearch_TextChanged(object sender, EventArgs e)
        {
            // Every text change only restarts the delay timer, and the search itself runs in
            // SearchTextChange.
            this.FilterObjects();
        }

        /// <summary>
        /// This method used to filter the 3DObjects.
        /// </summary>
        private void FilterObjects()
        {
            // Each call discards the previous timer and starts a new 500 ms one, so only the last
            // change in a burst runs SearchTextChange. Example: typing c, a, r 200 ms apart
            // triggers one search about 500 ms after the r.
            this.beginFilterTimer.Dispose();
            this.beginFilterTimer =  new Timer();
            this.beginFilterTimer.Interval = 500;
            this.beginFilterTimer.Enabled = true;
            this.beginFilterTimer.Tick += new EventHandler(this.SearchTextChange);
            this.beginFilterTimer.Start();
        }

        /// <summary>
        /// This method used to perform action when user selects an item from comboBox dropdown.
        /// </summary>
        private void cmbsearch_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A picked item is not typed input, so Search3DObjects filters it even if it has two
            // characters or fewer. Setting Text raises TextChanged and the delayed filter.
            this.isCmbBoxKeyPress = false;
            this.chkcmbsearchBlank = false;
            this.cmbsearch.Text = this.cmbsearch.SelectedItem.ToString();            
        }

        /// <summary>
        /// This method called when user checks KeyWord .
        /// </summary>
        private void ChkKeyWord_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires for the button being unchecked, and the Checked test makes
            // only the newly checked button act. Each scope change rebinds history and suggestions
            // and reruns the filter after the delay.
            if (this.chkKeyWord.Checked)
            {
                this.chkKeyWords = true;
                this.chkObjectNames = false;
                this.StartComboBoxDataBindTimer();
                this.FilterObjects();
            }
        }

        /// <summary>
        /// This method called when user checks ObjectName .
        /// </summary>
        private void ChkObjectName_CheckedChanged(object sender, EventArgs e)
        {
            // Object-name-only scope: keywords are excluded from filtering, suggestions and
            // history.
            if (this.chkObjectName.Checked)
            {
                this.chkObjectNames = true;
                this.chkKeyWords = false;
                this.StartComboBoxDataBindTimer();
                this.FilterObjects();
            }
        }

        /// <summary>
        /// This method called when user checks KeyWord and ObjectName.
        /// </summary>
        private void chkBoth_CheckedChanged(object sender, EventArgs e)
        {
            // Both flags set: filtering, suggestions and history include object names and
            // keywords.
            if (this.chkBoth.Checked)
            {
                this.chkKeyWords = true;
                this.chkObjectNames = true;
                this.StartComboBoxDataBindTimer();
                this.FilterObjects();
            }
        }

        /// <summary>
        /// This method used when node dragg enters.
        /// </summary>
        private void LibBrowserHirarchicalView_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts only a List<string>, the payload type that ItemDrag sends. Only raised while
            // AllowDrop is enabled.
            if (e.Data.GetDataPresent(typeof(List<string>)))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// This method calls when any node gets dragged.
        /// </summary>
        private void LibBrowserHirarchicalView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //Framed object paths to list
            this.StopToolTipTimer();
            // Collects Path.Combine(Tag, Name) for each eligible node. Example: Tag "X\Cars" and
            // Name "Truck" give "X\Cars\Truck". Root nodes (Name "Parent") and nodes whose Tag is
            // not an existing folder are skipped, and an empty list starts no drag.
            List<string> objectpaths = new List<string>();
            TreeNode item = (TreeNode)e.Item;
            // The static flag lets the drop target know whether the right button started the drag.
            if ((e.Button & MouseButtons.Right) != 0)
            {
                MotionDeskLibraryBrowser.IsRightMouseButtonClicked = true;
            }
            else
            {
                MotionDeskLibraryBrowser.IsRightMouseButtonClicked = false;
            }

            if (this.LibBrowserHirarchicalView.AllowDrop)
            {
                // With several nodes selected in Multi mode, every selected node is dragged.
                // Otherwise only the node under the pointer is dragged.
                if (this.LibBrowserHirarchicalView.MultiSelect == TreeViewMultiSelectCollection.Multi && this.LibBrowserHirarchicalView.SelNodes.Count > 1)
                {
                    foreach (TreeNodeMultiSelectWrapper wrapper in this.LibBrowserHirarchicalView.SelNodes.Values)
                    {
                        if (wrapper.Node.Name != "Parent" && wrapper.Node.Tag != null && Directory.Exists(wrapper.Node.Tag.ToString()))
                        {
                            objectpaths.Add(System.IO.Path.Combine(wrapper.Node.Tag.ToString(), wrapper.Node.Name));
                        }
                    }
                }
                else
                {
                    if (item.Name != "Parent" && item.Tag != null && Directory.Exists(item.Tag.ToString()))
                    {
                        objectpaths.Add(System.IO.Path.Combine(item.Tag.ToString(), item.Name));
                    }
                }
            }
            if (objectpaths.Count > 0)
            {
                this.LibBrowserHirarchicalView.DoDragDrop(objectpaths, DragDropEffects.Copy | DragDropEffects.Move);                
            }
        }

        /// <summary>
        /// This method used when node dragg enters.
        /// </summary>
        private void LibBrowserFlatView_DragEnter(object sender, DragEventArgs e)
        {
            // Flat-view counterpart of the hierarchical DragEnter, with the same payload check.
            if (e.Data.GetDataPresent(typeof(List<string>)))
            {
                e.Effect = DragDropEffects.Move;
 
            }
        }

        /// <summary>
        /// This method calls when any node gets dragged.
        /// </summary>
        private void LibBrowserFlatView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //Framed object paths to list
            this.StopToolTipTimer();
            // Flat-view counterpart of the hierarchical ItemDrag, with the same path and root-node
            // rules.
            List<string> objectpaths = new List<string>();
            TreeNode item = (TreeNode)e.Item;
            if ((e.Button & MouseButtons.Right) != 0)
            {
                MotionDeskLibraryBrowser.IsRightMouseButtonClicked = true;
            }
            else
            {
                MotionDeskLibraryBrowser.IsRightMouseButtonClicked = false;
            }

            if (this.LibBrowserFlatView.AllowDrop)
            {
                if (this.LibBrowserFlatView.MultiSelect == TreeViewMultiSelectCollection.Multi && this.LibBrowserFlatView.SelNodes.Count > 1)
                {
                    foreach (TreeNodeMultiSelectWrapper wrapper in this.LibBrowserFlatView.SelNodes.Values)
                    {
                        if (wrapper.Node.Name != "Parent" && wrapper.Node.Tag != null && Directory.Exists(wrapper.Node.Tag.ToString()))
                        {
                            objectpaths.Add(System.IO.Path.Combine(wrapper.Node.Tag.ToString(), wrapper.Node.Name));
                        }
                    }
                }
                else
                {
                    if (item.Name != "Parent" && item.Tag != null && Directory.Exists(item.Tag.ToString()))
                    {
                        objectpaths.Add(System.IO.Path.Combine(item.Tag.ToString(), item.Name));
                    }
                }
            }
            if (objectpaths.Count > 0)
            {
                this.LibBrowserFlatView.DoDragDrop(objectpaths, DragDropEffects.Copy | DragDropEffects.Move);                
            }
        }

        /// <summary>
        /// Displays tool tip on mouse hover.
        /// </summary>
        /// <param name="isHierarchicalView">check mode type.</param>
        private void StartToolTipTimer(bool isHierarchicalView)
        {
            // Records the cursor position in control coordinates. CreateToolTip later shows the
            // tooltip only if the cursor is still exactly there, which turns the timer into a
            // hover test.
            this.pt = this.PointToClient(System.Windows.Forms.Cursor.Position);
            this.toolTipTimer.Interval = Constants.ToolTipTimeInterval;
            this.toolTipTimer.Enabled = true;
            // Both handlers are removed first so that exactly one is attached. Removing a delegate
            // that is not attached does nothing.
            this.toolTipTimer.Tick -= new EventHandler(this.HierarchicalNodeToolTip);
            this.toolTipTimer.Tick -= new EventHandler(this.FlatNodeToolTip);
            if (isHierarchicalView)
            {
                this.toolTipTimer.Tick += new EventHandler(this.HierarchicalNodeToolTip);
            }
            else
            {
                this.toolTipTimer.Tick += new EventHandler(this.FlatNodeToolTip);
            }
            this.toolTipTimer.Start();
        }
        
        /// <summary>
        /// This method used to remove registered events for TreeView control.
        /// </summary>
        public void UnRegisterEvents()
        {
            // Mirrors the registrations in InitializeBrowserComponent. Removing a new delegate
            // works because delegates compare equal when target and method match.
            this.StopToolTipTimer();
            // Unregister cmbserach events
            this.cmbsearch.TextChanged -= new EventHandler(this.cmbsearch_TextChanged);
            this.cmbsearch.Leave -= new EventHandler(this.cmbsearch_Leave);
            this.cmbsearch.SelectionChangeCommitted -= new EventHandler(this.cmbsearch_SelectionChangeCommitted);
            this.cmbsearch.KeyDown -= new KeyEventHandler(this.cmbsearch_KeyDown);

            //Unregister Context menu events
            this.ContextMenuBrowserView.Click -= new EventHandler(this.ContextMenuBrowserView_Click);
            
            //Unregister hierarchical browser view events
            this.LibBrowserHirarchicalView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.LibBrowserHirarchicalView_NodeMouseClick);
            this.LibBrowserHirarchicalView.MouseUp -= new MouseEventHandler(this.LibBrowserHirarchicalView_MouseUp);
            this.LibBrowserHirarchicalView.MouseDown -= new MouseEventHandler(this.LibBrowserHirarchicalView_MouseDown);
            this.LibBrowserHirarchicalView.AfterExpand -= new TreeViewEventHandler(this.LibBrowserHirarchicalView_AfterExpand);
            this.LibBrowserHirarchicalView.BeforeCollapse -= new TreeViewCancelEventHandler(this.LibBrowserHirarchicalView_BeforeCollapse);
            this.LibBrowserHirarchicalView.NodeMouseHover -= new TreeNodeMouseHoverEventHandler(this.LibBrowserHirarchicalView_NodeMouseHover);
            this.LibBrowserHirarchicalView.MouseMove -= new MouseEventHandler(this.LibBrowserHirarchicalView_MouseMove);
            this.LibBrowserHirarchicalView.ItemDrag -= new ItemDragEventHandler(this.LibBrowserHirarchicalView_ItemDrag);
            this.LibBrowserHirarchicalView.DragEnter -= new DragEventHandler(this.LibBrowserHirarchicalView_DragEnter);
            this.LibBrowserHirarchicalView.KeyDown -= new KeyEventHandler(this.BrowserControl_ShortCutKeyDown);

            //Unregister flat browser view events
            this.LibBrowserFlatView.MouseUp -= new MouseEventHandler(this.LibBrowserFlatView_MouseUp);
            this.LibBrowserFlatView.MouseDown -= new MouseEventHandler(this.LibBrowserFlatView_MouseDown);
            this.LibBrowserFlatView.MouseMove -= new MouseEventHandler(this.LibBrowserFlatView_MouseMove);
            this.LibBrowserFlatView.NodeMouseHover -= new TreeNodeMouseHoverEventHandler(this.LibBrowserFlatView_NodeMouseHover);
            this.LibBrowserFlatView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.LibBrowserFlatView_NodeMouseClick);
            this.LibBrowserFlatView.KeyDown -= new KeyEventHandler(this.BrowserControl_ShortCutKeyDown);
            //Unregister drag and drop events            
            this.LibBrowserFlatView.ItemDrag -= new ItemDragEventHandler(this.LibBrowserFlatView_ItemDrag);
            this.LibBrowserFlatView.DragEnter -= new DragEventHandler(this.LibBrowserFlatView_DragEnter);

            //Unregister browserControl help events
            this.HelpRequested -= new HelpEventHandler(this.BrowserControl_HelpRequested);
        }

        /// <summary>
        /// This method set library browser settings.
        /// </summary>
        /// <param name="setDrop">Allow drop or not.</param>
        /// <param name="setObjectMultiSelect">Allow multi select or classic select.</param>
        public void LibraryBrowserSettings(bool setDrop, bool setObjectMultiSelect)
        {
            // Applies the same selection mode and drop setting to both views. AllowDrop also
            // decides whether ItemDrag builds any paths.
            if (setObjectMultiSelect)
            {
                this.LibBrowserHirarchicalView.MultiSelect = TreeViewMultiSelectCollection.Multi;
                this.LibBrowserFlatView.MultiSelect = TreeViewMultiSelectCollection.Multi;
            }
            else
            {
                this.LibBrowserHirarchicalView.MultiSelect = TreeViewMultiSelectCollection.Classic;
                this.LibBrowserFlatView.MultiSelect = TreeViewMultiSelectCollection.Classic;
            }
            this.LibBrowserHirarchicalView.AllowDrop = setDrop;
            this.LibBrowserFlatView.AllowDrop = setDrop;            
        }

        /// <summary>
        /// This method used to resize the BrowserControl.
        /// </summary>
        /// <param name="width">Width of TreeView control.</param>
        /// <param name="height">Height of TreeView control.</param>
        public void BrowserCtlResize(int width, int height)
        {
            // Suspending layout lets the docked children lay out once for the new size.
            this.SuspendLayout();
            this.Size = new Size(width, height);
            this.ResumeLayout();
        }

        /// <summary>
        /// Stops tool tip timer.
        /// </summary>
        public void StopToolTipTimer()
        {
            // Forgets the pending node, stops the timer and disposes the tooltip, which also
            // removes a tooltip on screen. Most actions call this first so that no stale tooltip
            // appears after a reload or drag.
            if (this.toolTipTimer != null)
            {
                this.currentToolTipNode = null;
                this.toolTipTimer.Stop();
                this.toolTipTimer.Enabled = false;
                this.toolTipTimer.Dispose();
            }
            this.browserTooltip.Dispose();
        }

        /// <summary>
        /// This method used to load treeview control.
        /// </summary>
        public void LoadTreeView()
        {
            //Check if 3Dobjects paths is not loaded
            if (string.IsNullOrEmpty(dSPACEobjectsPath) || string.IsNullOrEmpty(CustomerObjectsPath))
            {
                // Re-reads the configuration if either root is still empty, for example when a
                // folder was created after this control.
                this.GetThreeDObjectPaths();
            }

            //Hierarchical View Mode Selected
            if (this.ContextMenuBrowserView.Checked)
            {
                //Load 3D Objects in Hierarchical View
                this.LibBrowserHirarchicalView.Visible = true;
                this.LibBrowserFlatView.Visible = false;
                // Hierarchical mode: with no search text, the tree is rebuilt and the retained
                // expansion restored. Otherwise the current search is applied.
                if (string.IsNullOrEmpty(this.cmbsearch.Text.Trim()))
                {
                    this.Load3DObjects();
                    this.GetRetainHeirarchicalView();
                }
                else
                {
                    this.Begin3DObjectsFilter();
                }
            }
            else  //Flat View Mode Selected
            {
                this.LibBrowserHirarchicalView.Visible = false;
                this.LibBrowserFlatView.Visible = true;
                // Flat mode: passing true marks the reloaded list as filtered.
                if (this.cmbsearch.Text.Trim().Equals(string.Empty))
                {
                    this.Load3DObjectsInFlat(false);
                }
                else
                {
                    this.Load3DObjectsInFlat(true);
                }
            }            
        }

        /// <summary>
        /// This method used when user focus is lost.
        /// </summary>
        internal void showHistory()
        {
            // Rebuilds the drop-down. Both scope lists keywords from the two keyword XML files and
            // then the name history. Names-only lists the history alone, and keywords-only lists
            // the keywords alone.
            this.cmbsearch.Items.Clear();
            if (this.chkObjectNames && this.chkKeyWords)
            {
                List<string> keywordPaths = new List<string>();
                keywordPaths.Add(this.dSPACEobjectsPath + "\\torneTecKeywords.xml");
                keywordPaths.Add(this.CustomerObjectsPath + "\\CustomerKeywords.xml");
                this.searchHelper.AddAndShowKeywords(this.cmbsearch, this.chkObjectNames, keywordPaths);
                this.searchHelper.ShowObjectNames(this.cmbsearch, this.recentSearchedCollection);
            }
            else if (this.chkObjectNames)
            {
                // Blank history entries are removed so the drop-down shows no empty row.
                this.recentSearchedCollection.Remove(string.Empty);
                this.searchHelper.ShowObjectNames(this.cmbsearch, this.recentSearchedCollection);
            }
            else if (this.chkKeyWords)
            {
                List<string> keywordPaths = new List<string>();
                keywordPaths.Add(this.dSPACEobjectsPath + "\\torneTecKeywords.xml");
                keywordPaths.Add(this.CustomerObjectsPath + "\\CustomerKeywords.xml");
                this.searchHelper.AddAndShowKeywords(this.cmbsearch, this.chkObjectNames, keywordPaths);
            }
        }

        /// <summary>
        /// This method used to clear the filter and reload the treeview.
        /// </summary>
        private void LoadObjectsAfterClearSearch()
        {
            // Same reset as the clear button, except that a hierarchical reload does not replay
            // the retained expansion. Setting Text also schedules a delayed filter pass.
            this.cmbsearch.Text = string.Empty;
            this.oldCmbBoxText = string.Empty;
            if (this.chkBeginFilter)
            {
                this.chkBeginFilter = false;
                if (this.ContextMenuBrowserView.Checked)
                {
                    this.LibBrowserHirarchicalView.Visible = true;
                    this.Load3DObjects();
                }
                else
                {
                    this.LibBrowserHirarchicalView.IsUpdateRequired = true;
                    this.LibBrowserFlatView.Visible = true;
                    this.Load3DObjectsInFlat(false);
                }
            }
        }

        /// <summary>
        /// This method used to start the timer for reffering KeyWords and ObjectNames.
        /// </summary>
        private void StartComboBoxDataBindTimer()
        {
            // Same delay scheme as FilterObjects: scope changes within 500 ms lead to a single
            // BindComboBoxData call.
            this.bindComboDataTimer.Dispose();
            this.bindComboDataTimer = new Timer();
            this.bindComboDataTimer.Interval = 500;
            this.bindComboDataTimer.Enabled = true;
            this.bindComboDataTimer.Tick += new EventHandler(this.BindComboBoxData);
            this.bindComboDataTimer.Start();
        }

        /// <summary>
        /// This method used to bind cmbSearch comboBox with Keywords and ObjectNames.
        /// </summary>
        private void BindComboBoxData(object sender, EventArgs e)
        {
            // The Enabled test ignores a tick from a timer that was already disposed, and
            // disposing here makes each scheduled rebind run once.
            if (this.bindComboDataTimer.Enabled)
            {
                this.bindComboDataTimer.Dispose();
                this.showHistory();
                this.AutoSugesstions();
            }
        }

        /// <summary>
        /// This method loads 3DObjects into BrowserControl.
        /// </summary>
        private void Load3DObjects()
        {
            // Tracks progress for the error message. It is -1 before the read-only root is built,
            // 0 after it, and 1 once the customer root is found to have subfolders. An exception
            // then reports the read-only root (-1) or the customer root (0), and 1 produces no
            // message.
            int customerOrdSPACEObjectNodeIndex = -1;
            try
            {
                // Selection, nodes and images are all cleared because the roots and their image
                // keys are added again below.
                this.LibBrowserHirarchicalView.ClearSelNodes();
                // Mono collapses a selected node that it removes, which BeforeCollapse takes for the user's collapse.
                this.LibBrowserHirarchicalView.SelectedNode = null;
                this.LibBrowserHirarchicalView.Nodes.Clear();
                if (this.LibBrowserHirarchicalView.ImageList != null)
                {
                    this.LibBrowserHirarchicalView.ImageList.Images.Clear();
                }
                // LoadManager collects nodes in ObjectCollection, so a fresh list keeps nodes from
                // an earlier load out.
                this.loadManager.ObjectCollection = new System.Collections.ArrayList();
                this.loadManager.ObjectCollection.Clear();

                Stream imgStream = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.dspaceobject.png");
                Bitmap img = new Bitmap(imgStream);
                //Creating custom RootNotes for dSPACEOBjects
                this.CreateCustomerdSPACENodesToTreeViewMultiSelect(this.LibBrowserHirarchicalView, "torneTec Objects (Read-only)", this.dSPACEobjectsPath, img);
                customerOrdSPACEObjectNodeIndex = 0;
                imgStream.Close();

                //Creating custom RootNotes for CustomerOBjects
                imgStream = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.customerobjects.png");
                img = new Bitmap(imgStream);
                // Returns true only when the customer folder is readable and has subfolders. An
                // empty customer folder leaves the index at 0 but raises no error.
                if (this.CreateCustomerdSPACENodesToTreeViewMultiSelect(this.LibBrowserHirarchicalView, "Customer Objects", this.CustomerObjectsPath, img))
                {
                    customerOrdSPACEObjectNodeIndex = 1;
                }
                imgStream.Close();
                img.Dispose();
            }
            catch (NullReferenceException)
            {
                DisplayErrorMessageForObjectsLoadProblem(customerOrdSPACEObjectNodeIndex);
                return;
            }
            catch (UnauthorizedAccessException)
            {
                DisplayErrorMessageForObjectsLoadProblem(customerOrdSPACEObjectNodeIndex);
                return;
            }
            catch (System.Exception)
            {
                DisplayErrorMessageForObjectsLoadProblem(customerOrdSPACEObjectNodeIndex);
                return;
            }
           
           
        }

        /// <summary>
        /// This method is to display the error message related to the load for Customer and torneTecObjectNodes.
        /// </summary>
        /// <param name="customerOrdSPACEObjectNodeIndex">customOrdspace object node to be displayed in MessageBox</param>
        internal static void DisplayErrorMessageForObjectsLoadProblem(int customerOrdSPACEObjectNodeIndex)
        {
            // 0 means the read-only root loaded and the customer root failed. -1 means the
            // read-only root failed. Any other value submits nothing.
            if ((customerOrdSPACEObjectNodeIndex == 0))
            {
                MessageManager.Instance.Submit(new torneTec.Messages.IDS_LIBRARYBROWSER_CUSTOMEROBJECTS_LOAD_ERROR());
            }
            else if ((customerOrdSPACEObjectNodeIndex == -1))
            {
                MessageManager.Instance.Submit(new torneTec.Messages.IDS_LIBRARYBROWSER_dSPACEOBJECTS_LOAD_ERROR());
            }
        }

        /// <summary>
        /// This method used to show tool tip with delay.
        /// </summary>
        private void HierarchicalNodeToolTip(object sender, EventArgs e)
        {
            // One-shot: the tooltip is shown for the hovered node and the timer stops until hover
            // or movement arms it again.
            if (this.toolTipTimer.Enabled)
            {
                this.CreateToolTip(this.LibBrowserHirarchicalView, this.currentToolTipNode);
                this.toolTipTimer.Enabled = false;
                this.toolTipTimer.Stop();
            }
        }

        /// <summary>
        /// Flat-view counterpart of HierarchicalNodeToolTip.
        /// </summary>
        private void FlatNodeToolTip(object sender, EventArgs e)
        {
            if (this.toolTipTimer.Enabled)
            {
                this.CreateToolTip(this.LibBrowserFlatView, this.currentToolTipNode);
                this.toolTipTimer.Enabled = false;
                this.toolTipTimer.Stop();
            }
        }

        /// <summary>
        /// This method used to load treeview nodes and retains the expand state.
        /// </summary>
        /// <param name="e">EventArgs</param>
        private void AfterExpandExt(TreeViewEventArgs e)
        {
            // Loads children only when both flags allow it, with redraw suspended and a wait
            // cursor. Otherwise it only records the tags of this node and its expanded
            // descendants. If loading throws, the catch ends the update and restores the cursor,
            // so the tree is not left frozen.
            try
            {
                if (this.chkTreeViewStatus && this.chkExpandState)
                {
                    this.LibBrowserHirarchicalView.BeginUpdate();
                    this.Cursor = Cursors.WaitCursor;
                    bool isgrpExpand = false;
                    // Once a node with text "Grouped Objects" has expanded, any node whose Tag
                    // contains that node's Tag lies inside the group. Example: group tag
                    // "X\Grouped" and node "X\Grouped\Set1" whose Name is not "Parent" make
                    // isgrpExpand true, so nothing is loaded for it.
                    if (e.Node.Parent != null && this.GroupedNode != null && e.Node.Tag.ToString().Contains(this.GroupedNode.Tag.ToString()))
                    {
                        if (e.Node.Name != "Parent")
                        {
                            isgrpExpand = true;
                        }
                        else
                        {
                            isgrpExpand = false;
                        }
                    }
                    if (!isgrpExpand)
                    {
                        // With a filter active and search text present, only matching objects are
                        // loaded under the node.
                        if (this.chkBeginFilter && !string.IsNullOrEmpty(this.cmbsearch.Text.Trim()))
                        {
                            this.loadManager.Populate3DObjectsWithFiltering(e.Node, this.LibBrowserHirarchicalView.ImageList, this.cmbsearch.Text.Trim(), this.chkObjectNames, this.chkKeyWords, true);

                        }
                        else
                        {
                            this.loadManager.Populate3DObjects(e.Node, this.LibBrowserHirarchicalView.ImageList, true);
                        }
                        //to display torneTec Gropued and Hierarchical data
                        if (e.Node.Tag != null)
                        {
                            // Expanding "Grouped Objects" stores it as GroupedNode. That node, and
                            // "Parent" nodes below it, are also populated with grouped objects
                            // from the customer root.
                            if (e.Node.Text.Equals("Grouped Objects"))
                            {
                                this.GroupedNode = e.Node;
                                this.loadManager.PopulateGroupedObjects(e.Node, this.LibBrowserHirarchicalView.ImageList, this.CustomerObjectsPath);
                            }
                            else if (this.GroupedNode != null && e.Node.Tag.ToString().Contains(this.GroupedNode.Tag.ToString()) && e.Node.Name == "Parent")
                            {
                                this.loadManager.PopulateGroupedObjects(e.Node, this.LibBrowserHirarchicalView.ImageList, this.CustomerObjectsPath);
                            }
                        }
                        // The tag is recorded only while no filter is active, so restoring
                        // expansion later does not replay a filtered tree.
                        if (!this.chkBeginFilter && e.Node != null)
                        {
                            if (e.Node.Tag != null)
                            {
                                this.SetRetainHeirarchicalView(e.Node.Tag.ToString());
                            }
                        }
                    }
                    this.Cursor = Cursors.Default;
                    this.LibBrowserHirarchicalView.EndUpdate();
                    // Resets chkExpandState after each load, so a flag cleared by a click or
                    // collapse affects a single expansion only.
                    this.chkExpandState = true;
                }
                else
                {                    
                    if (e.Node != null)
                    {
                        // Records the expansion without loading anything, so a later reload can
                        // restore it.
                        this.AddRetainCollection(e.Node);
                    }
                }
            }
            catch
            {
                this.LibBrowserHirarchicalView.EndUpdate();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// This method used to store expanded folders.
        /// </summary>
        private void AddRetainCollection(TreeNode tnP)
        {
            // Depth-first: records this node's tag, then recurses only into children that are
            // expanded, so collapsed subtrees are left out.
            if (tnP.Tag != null)
            {
                this.SetRetainHeirarchicalView(tnP.Tag.ToString());
            }
            foreach (TreeNode tnC in tnP.Nodes)
            {
                if (tnC.IsExpanded)
                {
                    this.AddRetainCollection(tnC);
                }
            }
        }
        
        /// <summary>
        /// This method triggers on cmbserach TextBox value change.
        /// </summary>
        private void SearchTextChange(object sender, EventArgs e)
        {
            // Timer tick after the typing pause. The Enabled test skips a timer that was already
            // cancelled, and Dispose makes it fire once.
            try
            {
                if (this.beginFilterTimer.Enabled)
                {
                    this.beginFilterTimer.Dispose();
                    //Ignores the keywords separator item.
                    if (this.cmbsearch.Text.Trim().Equals("- - - - Keywords - - - -"))
                    {
                        this.cmbsearch.Text = string.Empty;
                        this.chkcmbsearchBlank = true;
                        return;
                    }
                    else
                    {
                        this.chkcmbsearchBlank = false;
                    }

                    // Removes any tooltip before the tree is rebuilt.
                    this.StopToolTipTimer();
                    this.Search3DObjects();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method used to search 3DObjects.
        /// </summary>
        private void Search3DObjects()
        {
            // Clearing oldCmbBoxText means a later Enter always reruns the filter.
            this.oldCmbBoxText = string.Empty;
            if (this.chkObjectNames || this.chkKeyWords)
            {
                // Filters when the trimmed text is longer than two characters, or when the text
                // did not come from typing (a pick, clear or scope change). Example: typing "ca"
                // does not filter, and typing "car" does.
                if (this.cmbsearch.Text.Trim().Length > 2 || !this.isCmbBoxKeyPress)
                {
                    this.chkSearchStatus = true;
                    this.Begin3DObjectsFilter();
                }
                else if (this.chkSearchStatus)
                {
                    this.chkSearchStatus = false;
                    if (this.ContextMenuBrowserView.Checked)
                    {
                        if (this.chkBeginFilter)
                        {
                            this.Load3DObjects();
                            this.GetRetainHeirarchicalView();
                            this.chkBeginFilter = false;
                        }
                    }
                    else
                    {
                        this.LibBrowserHirarchicalView.IsUpdateRequired = true;
                        this.Load3DObjectsInFlat(false);
                    }
                }

                // Returns focus to the search box when the visible view has no selected nodes, so
                // typing can continue. && binds tighter than ||, so each side pairs a mode with
                // its own view.
                if (!this.cmbsearch.Focused)
                {
                    if (this.ContextMenuBrowserView.Checked && this.LibBrowserHirarchicalView.SelNodes.Count == 0 || !this.ContextMenuBrowserView.Checked && this.LibBrowserFlatView.SelNodes.Count == 0)
                    {
                        this.cmbsearch.Focus();
                    }
                }
                if (this.cmbsearch.Text.Length > 0)
                {
                    this.cmbsearch.Refresh();
                }
                // Puts the caret after the last character.
                this.cmbsearch.Select(this.cmbsearch.Text.Length, 1);
            }
        }

        /// <summary>
        /// This method used to trace out the expanded nodes.
        /// </summary>
        /// <param name="tnText">tag of the tree node.</param>
        private void SetRetainHeirarchicalView(string tnText)
        {
            // Moves a tag to the end of the list, or to the front if it is one of the two roots,
            // so no tag is stored twice. Example: [R, A] with "A\B" gives [R, A, A\B], and then A
            // again gives [R, A\B, A].
            if (this.tnTextcollection.Count > 0)
            {
                this.tnTextcollection.Remove(tnText);
            }
            if (tnText.Equals(this.CustomerObjectsPath) || tnText.Equals(this.dSPACEobjectsPath))
            {
                this.tnTextcollection.Insert(0, tnText);
            }
            else
            {
                this.tnTextcollection.Add(tnText);
            }
        }

        /// <summary>
        /// This method used to retain expanded nodes.
        /// </summary>
        private void GetRetainHeirarchicalView()
        {
            // FindNodeInHierarchy removes entries as it expands them, so a copy is kept and put
            // back afterwards. Sorting places each path before any path that extends it, so
            // parents are expanded before their children.
            if (this.tnTextcollection.Count > 0)
            {
                //Stires traced out nodes
                List<string> tempList = new List<string>();
                tempList.AddRange(this.tnTextcollection);
                this.tnTextcollection.Sort();
                //Finding the traced out nodes.
                this.FindNodeInHierarchy(this.LibBrowserHirarchicalView.Nodes);
                //Repopulating tnTextCollection.
                this.tnTextcollection = tempList;
                this.chkBeginFilter = false;
            }
        }
        
        /// <summary>
        /// This method used to find node in the Heirarchical View.
        /// </summary>
        private void FindNodeInHierarchy(TreeNodeCollection nodes)
        {
            // For each node whose Tag is listed: set the flags so AfterExpand loads children,
            // expand it, drop its tag and recurse into the children just loaded. The loop stops at
            // a node with no children or once the list is empty. Any root paths still listed make
            // the walk start again from the tree roots.
            if (this.tnTextcollection.Count > 0)
            {
                foreach (TreeNode tnP in nodes)
                {
                    //Checks if the tag matches with the previously stored value.
                    if (tnP.Tag != null && this.tnTextcollection.Contains(tnP.Tag.ToString()))
                    {
                        this.strSearchValue = tnP.Tag.ToString();
                        this.chkTreeViewStatus = true;
                        this.chkExpandState = true;
                        this.chkBeginFilter = false;
                        // Expand raises AfterExpand at once, and AfterExpandExt adds this tag back
                        // through SetRetainHeirarchicalView. The removal below must therefore come
                        // after Expand.
                        tnP.Expand();
                        
                        this.tnTextcollection.Remove(this.strSearchValue);
                        this.strSearchValue = string.Empty;
                        if (this.tnTextcollection.Count > 0)
                        {
                            this.FindNodeInHierarchy(tnP.Nodes);
                        }
                        if (tnP.Nodes.Count == 0 || this.tnTextcollection.Count == 0)
                        {
                            break;
                        }
                    }
                }
                if (this.tnTextcollection.Count > 0)
                {
                    if (this.tnTextcollection.Contains(this.CustomerObjectsPath) || this.tnTextcollection.Contains(this.dSPACEobjectsPath))
                    {
                        this.FindNodeInHierarchy(this.LibBrowserHirarchicalView.Nodes);
                    }
                }
            }
        }
        
        /// <summary>
        /// This method used to start 3DObjets filter.
        /// </summary>
        private void Begin3DObjectsFilter()
        {
            // Empty search text changes nothing. In hierarchical mode chkBeginFilter is set before
            // Load3DObjects, so expansions raised while Filter3DObjects runs go through filtered
            // loading. chkTreeViewStatus is cleared afterwards, so later user expansions are only
            // recorded. Flat mode reloads filtered and sets chkBeginFilter itself.
            try
            {
                if (!string.IsNullOrEmpty(this.cmbsearch.Text.Trim()))
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.chkExpandState = true;
                    if (this.ContextMenuBrowserView.Checked)
                    {
                        ////Apply filtering for hierarchical view
                        this.chkTreeViewStatus = true;
                        this.chkBeginFilter = true;
                        this.Load3DObjects();
                        this.LibBrowserHirarchicalView.BeginUpdate();
                        this.searchHelper.Filter3DObjects(this.LibBrowserHirarchicalView.Nodes);
                        this.LibBrowserHirarchicalView.EndUpdate();
                        this.chkTreeViewStatus = false;
                    }
                    else
                    {
                        //Apply filtering for flat view and load the objects
                        this.chkBeginFilter = false;
                        this.Load3DObjectsInFlat(true);
                    }
                    this.Cursor = Cursors.Default;
                    // Remembers the applied text so that Enter with unchanged text does not filter
                    // again.
                    this.oldCmbBoxText = this.cmbsearch.Text;
                }
            }
            ////When OutOfMemory happens while TreeNode.Clone() is called.
            catch (OutOfMemoryException)
            {
                this.LibBrowserHirarchicalView.EndUpdate();
                this.Cursor = Cursors.Default;
            }            
        }

        /// <summary>
        /// This method used to get 3DObjects paths.
        /// </summary>
        private void GetThreeDObjectPaths()
        {
            // Reads the configuration each time. Relative locations become full paths, and
            // ValidateThreeDObjectsPaths empties any path whose folder does not exist.
            this.libraryConfig = new LibraryConfigurationProvider();
            if (!string.IsNullOrEmpty(this.libraryConfig.torneTecObjectsLocation))
            {
                dSPACEobjectsPath = Path.GetFullPath(this.libraryConfig.torneTecObjectsLocation);
            }
            if (!string.IsNullOrEmpty(this.libraryConfig.CustomerObjectsLocation))
            {
                CustomerObjectsPath = Path.GetFullPath(this.libraryConfig.CustomerObjectsLocation);
            }
            this.ValidateThreeDObjectsPaths();
        }

        /// <summary>
        /// This method load 3DObjects in flat view.
        /// </summary>
        /// <param name="viewMode">Browser view.</param>
        private void Load3DObjectsInFlat(bool viewMode)
        {
            // Builds two root nodes in a hidden TreeView. LoadManager.ExpandTreeNodes then walks
            // each root, and the nodes that end up in ObjectCollection are added to the flat view.
            // The parameter only decides what chkBeginFilter is set to, which marks the list as
            // filtered or not.
            try
            {
                this.LibBrowserFlatView.BeginUpdate();
                this.LibBrowserFlatView.ClearSelNodes();
                this.Cursor = Cursors.WaitCursor;
                this.loadManager.ObjectCollection = new System.Collections.ArrayList();
                this.loadManager.ObjectCollection.Clear();
                this.LibBrowserFlatView.Nodes.Clear();
                if (this.LibBrowserFlatView.ImageList != null)
                {
                    this.LibBrowserFlatView.ImageList.Images.Clear();
                }

                TreeView treeView = new TreeView();
                treeView.Visible = false;
                this.CreateCustomerdSPACENodesToTreeView(treeView, "torneTec Objects (Read-only)", this.dSPACEobjectsPath);
                this.CreateCustomerdSPACENodesToTreeView(treeView, "Customer Objects", this.CustomerObjectsPath);
                string value = string.Empty;
                // The search text is used only when a search was started. Otherwise an empty value
                // lists every object.
                if (this.chkSearchStatus)
                {
                    value = this.cmbsearch.Text;
                }

                // The roots sit at indexes 0 and 1 because CreateCustomerdSPACENodesToTreeView
                // inserts them by their labels.
                this.loadManager.ExpandTreeNodes(treeView.Nodes[0], this.LibBrowserFlatView.ImageList, value.Trim(), this.chkObjectNames, this.chkKeyWords);
                this.loadManager.ExpandTreeNodes(treeView.Nodes[1], this.LibBrowserFlatView.ImageList, value.Trim(), this.chkObjectNames, this.chkKeyWords);
                treeView.Dispose();
                this.chkBeginFilter = viewMode;
                if (this.loadManager.ObjectCollection.Count > 0)
                {
                    foreach (TreeNode node in this.loadManager.ObjectCollection)
                    {
                        this.AddFlatViewNodes(node);
                    }
                }

                // Ends the update on both success and failure (in the catch), and shows the flat
                // view only after a successful load.
                this.LibBrowserFlatView.EndUpdate();
                this.LibBrowserHirarchicalView.Visible = false;
                this.LibBrowserFlatView.Visible = true;
                this.Cursor = Cursors.Default;
            }
            catch
            {
                this.LibBrowserFlatView.EndUpdate();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// This method used to create root nodes for torneTecObjects and CustomerObjects.
        /// </summary>
        /// <param name="tv">TreeView</param>
        /// <param name="txt">TextValue</param>
        /// <param name="path">Path to create Nodes</param>
        private void CreateCustomerdSPACENodesToTreeView(TreeView tv, string txt, string path)
        {
            // The read-only label goes to index 0 and any other label to index 1, so the read-only
            // root must be inserted first. Inserting at index 1 into an empty collection throws.
            // Tag stays null if the folder is missing.
            int nodeIndex;
            if (txt.Equals("torneTec Objects (Read-only)"))
            {
                nodeIndex = 0;
            }
            else
            {
                nodeIndex = 1;
            }
            TreeNode trn = new TreeNode(txt);
            tv.Nodes.Insert(nodeIndex, trn);
            tv.Nodes[nodeIndex].Name = "Parent";
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                trn.Tag = Path.GetFullPath(path);
            }
        }

        /// <summary>
        /// This method used to create root nodes for torneTecObjects and CustomerObjects.
        /// </summary>
        /// <param name="tv">TreeView</param>
        /// <param name="txt">TextValue</param>
        /// <param name="path">Path to create Nodes</param>
        private bool CreateCustomerdSPACENodesToTreeViewMultiSelect(torneTec.LibraryBrowser.TreeViewMultiSelect tv, string txt, string path, Image img)
        {
            // Unlike the plain variant, it also registers a preview image keyed by the root label,
            // and it disposes the image passed in. An empty-text child is added as a placeholder
            // when the folder has subfolders and ElementNode finds a 3D object, so the expander
            // shows and AfterExpand treats the node as unloaded. Returns true only for a readable
            // folder with subfolders. Exceptions from GetDirectories reach Load3DObjects.
            bool ret = false;
            int nodeIndex;
            if (txt.Equals("torneTec Objects (Read-only)"))
            {
                nodeIndex = 0;
            }
            else
            {
                nodeIndex = 1;
            }
            TreeNode trn = new TreeNode(txt);
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                trn.Tag = Path.GetFullPath(path);
            }
            tv.Nodes.Insert(nodeIndex, trn);
            tv.Nodes[nodeIndex].Name = "Parent";
            string name = tv.Nodes[nodeIndex].Text;

            // The label doubles as the image key, which is why Load3DObjects clears the image list
            // before rebuilding.
            tv.ImageList.Images.Add(name, img.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, new IntPtr()));
            tv.Nodes[nodeIndex].ImageKey = name;
            tv.Nodes[nodeIndex].SelectedImageKey = name;
            // The caller's image is disposed here, so the caller must not draw with it afterwards.
            img.Dispose();
            if (tv.Nodes[nodeIndex].Tag != null)
            {
                string path1 = tv.Nodes[nodeIndex].Tag.ToString();
                if (!string.IsNullOrEmpty(path1) && Directory.Exists(path1))
                {
                    DirectoryInfo root = new DirectoryInfo(path1);

                    //check whether Directory has Read Permission
                    if (IsFolderHaveReadAccess(root))
                    {
                        DirectoryInfo[] dirs = root.GetDirectories();
                        if (dirs.Length > 0)
                        {
                            ElementNode element = new ElementNode();
                            if (element.IsThreeDObjectExists(root))
                            {
                                tv.Nodes[nodeIndex].Nodes.Add(string.Empty);
                            }
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = false;
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the folder's access rules, explicit and inherited, with identities resolved as
        /// NTAccount. It returns true if any rule includes the ReadPermissions bit and false if
        /// none does, which leaves that root without children.
        /// </summary>
        private static bool IsFolderHaveReadAccess(DirectoryInfo dir)
        {
            // any exception heres should be propagated to caller
            bool isReadAccess = false;

            DirectorySecurity tDirSecurity;
            try
            {
                tDirSecurity = dir.GetAccessControl(AccessControlSections.Access);
            }
            catch (PlatformNotSupportedException)
            {
                // No access control lists here (Mono): a folder that can't be read fails in GetDirectories.
                return true;
            }
            AuthorizationRuleCollection rules = tDirSecurity.GetAccessRules(
              true, true, typeof(NTAccount));

            foreach (FileSystemAccessRule rule in rules)
            {
                if ((rule.FileSystemRights & FileSystemRights.ReadPermissions) > 0)
                {
                    isReadAccess = true; // dir has read access              
                }
            }
            return isReadAccess;
        }
       
        /// <summary>
        /// This method used to check whether keywords exist or not.
        /// </summary>
        private bool checkKeywords(TreeNode tNode)
        {
            // Returns true when keyword filtering is off. Otherwise it returns whether the search
            // text is a keyword of the node's folder. The node's Tag must not be null.
            bool flag = true;
            if (this.chkKeyWords)
            {
                if (this.searchHelper.IsKewordsExists(this.cmbsearch.Text.Trim(), tNode.Tag.ToString()))
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// This method used to add nodes to Flat view TreeViewControl.
        /// </summary>
        /// <param name="tNode">TreeNode</param>
        private void AddFlatViewNodes(TreeNode tNode)
        {
            // Children are cleared before Clone so the flat view gets a single-level copy. The
            // original is then removed from the hidden tree it came from.
            if (tNode != null)
            {
                tNode.Nodes.Clear();
                this.LibBrowserFlatView.Nodes.Add((TreeNode)tNode.Clone());
                tNode.Remove();
            }
        }

        /// <summary>
        /// This method used to set tooltip on RootNodes.
        /// </summary>
        /// <param name="t_View">TreeView</param>
        private void SetTooltipForRootNodes(TreeView t_View)
        {
            // Root nodes and repeated text get no tooltip: deactivating and registering empty text
            // suppresses it.
            this.browserTooltip.Active = false;
            this.browserTooltip.SetToolTip(t_View, string.Empty);
        }

        /// <summary>
        /// This method used to store library browser settings.
        /// </summary>
        private void StoreLibraryBrowserSettings(bool viewState)
        {
            // true stores hierarchical mode and false stores flat mode, matching the menu check.
            if (viewState)
            {
                MotionDeskLibraryBrowser.viewMode = BrowserMode.Hierarchical;
            }
            else
            {
                MotionDeskLibraryBrowser.viewMode = BrowserMode.Flat;
            }
        }

        /// <summary>
        /// This method used to Create Tool tip for TreeViewControl.
        /// </summary>
        /// <param name="tv">TreeViewControl</param>
        /// <param name="theNode"> TreeNode</param>
        private void CreateToolTip(TreeView tv, TreeNode theNode)
        {
            // Shows the tooltip only if the cursor is still at the point recorded when the timer
            // started, so a moving pointer gets none. The tooltip object is recreated each time so
            // that it starts with no earlier state. Any exception is swallowed.
            try
            {
                Point curPos = this.PointToClient(System.Windows.Forms.Cursor.Position);
                if (curPos.X.Equals(this.pt.X))
                {
                    if (curPos.Y.Equals(this.pt.Y))
                    {
                        this.browserTooltip.Dispose();
                        this.browserTooltip = new BrowserTooltip();
                        if (theNode != null && theNode.Text != null)
                        {
                            if (theNode.Name == "Parent")
                            {
                                this.SetTooltipForRootNodes(tv);
                            }
                            else if (theNode.Text != this.browserTooltip.GetToolTip(tv))
                            {
                                this.browserTooltip.UseFading = false;

                                // The node's Tag folder supplies the preview image, so the tooltip
                                // is built only for nodes with a folder tag.
                                this.browserTooltip.ImageFilePath = theNode.Tag.ToString();                                
                                this.browserTooltip.ImageFileName = "ToolTip";
                                this.browserTooltip.Active = true;
                                Point p = System.Windows.Forms.Cursor.Position;
                                int height = Screen.PrimaryScreen.WorkingArea.Height;
                                int width = Screen.PrimaryScreen.WorkingArea.Width;
                                // Moves the tooltip away from the screen edges. It normally goes
                                // 50 px right of the cursor, or left by the preview width when
                                // less than that width remains on the right. Example: 100 px left
                                // before the edge and a wider preview puts it to the left. It
                                // moves up 200 px near the bottom edge.
                                if ((width - p.X) < Constants.TooltipImageWidth)
                                {                                    
                                    this.pt.X -= Constants.TooltipImageWidth;
                                }
                                else
                                {
                                    this.pt.X += 50;
                                }

                                if ((height - p.Y) < Constants.TooltipImageHeight)
                                {                                    
                                    this.pt.Y -= 200;
                                }
                                this.browserTooltip.AutomaticDelay = Constants.ToolTipTimeInterval;
                                this.browserTooltip.ReshowDelay = Constants.ToolTipTimeInterval;
                                this.browserTooltip.Show(theNode.Text, this, pt, Constants.ToolTipDisplayTimeInterval);
                                // Clearing the node stops the same hover from showing the tooltip
                                // again until a new hover sets it.
                                this.currentToolTipNode = null;
                            }
                            else
                            {
                                this.SetTooltipForRootNodes(tv);
                            }
                        }
                        else
                        {
                            this.SetTooltipForRootNodes(tv);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// This method set auto sugggestions for cmbsearch control.
        /// </summary>
        private void AutoSugesstions()
        {
            // A new collection replaces the auto-complete source completely. Object names come
            // from both roots and keywords from the two keyword XML files, and the Both scope
            // combines them.
            AutoCompleteStringCollection collection = new AutoCompleteStringCollection();
            if (this.chkObjectNames)
            {
                string[] objectPaths = new string[] { this.dSPACEobjectsPath, this.CustomerObjectsPath };
                this.searchHelper.GetSuggesstionForObjectNames(objectPaths, collection);
            }
            if (this.chkKeyWords)
            {
                string[] keywordPaths = new string[] { this.dSPACEobjectsPath + "\\torneTecKeywords.xml", this.CustomerObjectsPath + "\\CustomerKeywords.xml" };
                this.searchHelper.GetSuggesstionForKeywords(keywordPaths, collection);
            }
            this.cmbsearch.AutoCompleteCustomSource = collection;
        }

        /// <summary>
        /// This method  used to validate 3D object paths.
        /// </summary>
        private void ValidateThreeDObjectsPaths()
        {
            // A path whose folder does not exist becomes empty, and an existing one is normalised
            // to its full name. An empty path makes LoadTreeView read the configuration again on
            // its next call.
            if (!string.IsNullOrEmpty(this.dSPACEobjectsPath))
            {
                if (!Directory.Exists(this.dSPACEobjectsPath))
                {
                    this.dSPACEobjectsPath = string.Empty;
                }
                else
                {
                    DirectoryInfo dir = new DirectoryInfo(this.dSPACEobjectsPath);
                    this.dSPACEobjectsPath = dir.FullName;
                }
            }
            if (!string.IsNullOrEmpty(this.CustomerObjectsPath))
            {
                if (!Directory.Exists(this.CustomerObjectsPath))
                {
                    this.CustomerObjectsPath = string.Empty;
                }
                else
                {
                    DirectoryInfo dir = new DirectoryInfo(this.CustomerObjectsPath);
                    this.CustomerObjectsPath = dir.FullName;
                }
            }
        }

        /// <summary>
        /// Finds the host's help component by its registered name. Nothing happens when there is no
        /// application object or the component does not implement IDisplayHelp.
        /// </summary>
        private static void DisplayHelp(_Application application, int resourceId)
        {
            if (application != null)
            {
                IDisplayHelp displayHelp = application.Components["MotionDeskLibraryBrowserCOM"] as IDisplayHelp;
                if (displayHelp != null)
                {
                    displayHelp.DisplayHelp(resourceId);
                }
            }
        }        

        
    }
}
