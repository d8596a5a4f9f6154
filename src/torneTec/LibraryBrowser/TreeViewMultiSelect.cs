using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Possible TreeView Multi Select (off, on and default) 
    /// </summary>
    public enum TreeViewMultiSelectCollection
    {
        Classic,
        NoMulti,
        Multi
    }

    /// <summary>
    /// The treeview multi select cancel event handler.
    /// </summary>
    public delegate void TreeViewMultiSelectCancelEventHandler(Object sender,
        TreeViewMultiSelectCancelEventArgs e);

    /// <summary>
    /// The treeview multi select cancel event args.
    /// </summary>
    public class TreeViewMultiSelectCancelEventArgs : CancelEventArgs
    {
        private Object currentObject;
        private Object proposedObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewMultiSelectCancelEventArgs"/> class. 
        /// </summary>
        /// <param name="current">
        /// The current.
        /// </param>
        /// <param name="proposed">
        /// The proposed.
        /// </param>
        public TreeViewMultiSelectCancelEventArgs(Object current,
            Object proposed)
        {
            this.currentObject = current;
            this.proposedObject = proposed;
        }

        /// <summary>
        /// Gets Current.
        /// </summary>
        public Object Current
        {
            get { return this.currentObject; }
        }

        /// <summary>
        /// Gets Proposed.
        /// </summary>
        public Object Proposed
        {
            get { return this.proposedObject; }
        }
    }

    /// <summary>
    /// A tree view whose selected nodes (SelNodes) can be several in Multi mode.
    /// </summary>
    public class TreeViewMultiSelect : TreeView
    {
        public bool AllowRubberbandSelect { get; set; }

        public Hashtable CheckedNodes { get; set; }

        /// <summary>
        /// Selected nodes: TreeNodeMultiSelectWrapper values keyed by their node.
        /// </summary>
        public Hashtable SelNodes { get; set; } = new Hashtable();

        public bool IsUpdateRequired { get; set; }

        public TreeViewMultiSelectCollection MultiSelect { get; set; }

        public void ClearSelNodes()
        {
            // The values are copied first because DeselectNode removes entries from SelNodes, and
            // a Hashtable that changes while it is enumerated throws InvalidOperationException.
            foreach (TreeNodeMultiSelectWrapper wrapper in new ArrayList(this.SelNodes.Values))
            {
                this.DeselectNode(wrapper.Node, true);
            }
        }

        public void SelectNode(TreeNode node, bool highlight)
        {
            // Hashtable.Add throws on a key that is already present. Selecting a node that is
            // already selected keeps its wrapper and only highlights it again.
            if (!this.SelNodes.ContainsKey(node))
            {
                this.SelNodes.Add(node, new TreeNodeMultiSelectWrapper(node));
            }
            if (highlight)
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
            }
        }

        public void DeselectNode(TreeNode node, bool unhighlight)
        {
            // Removing a node that is not selected does nothing. Color.Empty makes the node use
            // the tree's own colors again.
            this.SelNodes.Remove(node);
            if (unhighlight)
            {
                node.BackColor = Color.Empty;
                node.ForeColor = Color.Empty;
            }
        }

        /// <summary>
        /// Ctrl+click in Multi mode adds or removes the node; pressing on a selected node keeps the selection for a drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only a left press on a node changes the selection; a right press, or a press on
            // empty space, leaves it as it is.
            TreeNode node = this.GetNodeAt(e.X, e.Y);
            if (node != null && e.Button == MouseButtons.Left)
            {
                // In Multi mode, Ctrl toggles the node on the press. OnNodeMouseClick then sees
                // Ctrl too and leaves the selection alone.
                if (this.IsMultiSelectClick())
                {
                    if (this.SelNodes.ContainsKey(node))
                    {
                        this.DeselectNode(node, true);
                    }
                    else
                    {
                        this.SelectNode(node, true);
                    }
                }
                else if (!this.SelNodes.ContainsKey(node))
                {
                    this.ClearSelNodes();
                    this.SelectNode(node, true);
                }
            }
            // The base call runs after SelNodes is updated, so MouseDown handlers already see the
            // new selection.
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A left click without Ctrl makes the clicked node the only selected one.
        /// </summary>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !this.IsMultiSelectClick())
            {
                this.ClearSelNodes();
                this.SelectNode(e.Node, true);
            }
            base.OnNodeMouseClick(e);
        }

        private bool IsMultiSelectClick()
        {
            // Ctrl counts only in Multi mode; Classic and NoMulti always select a single node.
            // ModifierKeys is read when the mouse event is handled.
            return this.MultiSelect == TreeViewMultiSelectCollection.Multi && (ModifierKeys & Keys.Control) == Keys.Control;
        }
    }
}
