/*
 * Connects the library browser control to a host application through COM interfaces. Initialize
 * must run first: it creates the BrowserControl, registers this object as the browser settings
 * service and applies default settings, and several members use that control without a null check.
 * The host then reparents the control into its own window and passes size changes on. View mode
 * and the recent search list are saved to and restored from a LibraryBrowser section of the host's
 * serialization stream. The view mode lives in a static field, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.ToolsIntegration;
using torneTec.Common;
using torneTec.Common.ServiceProvider;
using torneTec.MotionDesk.LibraryBrowser;
using System.IO;
using torneTec.LibraryConfigurationProvider;
using torneTec.Common.UserData;
using torneTec.Common.Serialization;
using torneTec.LibraryBrowser.Messages;
using torneTec.Messages;
namespace torneTec.LibraryBrowser
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class MotionDeskLibraryBrowser : ILibraryBrowserInteropBase, ILibraryBrowserInteropMenu, IDisposable, ILibraryBrowserSettings,IDSUserDataInternal
    {

        #region privatevariables
        private XDeskFrameLib2._Application m_Application = null;
        private BrowserControl m_BrowserControl;
        private ServiceProvider serviceProvider = null;
        private int parentid;
        IDSUserDataInternal m_Parent = null;
        /// <summary>
        /// Static, so a value restored by Deserialize or set by one instance is seen by every
        /// instance; Initialize resets it to Hierarchical.
        /// </summary>
        static internal BrowserMode viewMode;
        private UserSettingsLevel m_UserLevelSettings = UserSettingsLevel.UserLevel;
        #endregion

        #region IDSUserdataImplementation

        public UserSettingsLevel Level
        {
            get
            {
                return m_UserLevelSettings;
            }
            set
            {
                m_UserLevelSettings = value;
            }
        }

        public IDSUserDataInternal Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }

        #endregion

        #region Initialize Methods for addin.
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize(XDeskFrameLib2._Application application)
        {
            serviceProvider = new ServiceProvider();
            IDSUserDataManager dsUserDataManager = serviceProvider.GetService(typeof(IDSUserDataManager).GUID) as IDSUserDataManager;
            dsUserDataManager.RegisterUserData(1, Convert.ToString(typeof(MotionDeskLibraryBrowser).GUID));
            viewMode = BrowserMode.Hierarchical;
            // The control must exist before the settings call below, because
            // LibraryBrowserSettings forwards to it.
            m_BrowserControl = new BrowserControl();
            m_BrowserControl.Application = application;

            //Register the service
            serviceProvider.RegisterService(this, typeof(ILibraryBrowserSettings).GUID); 
            //localization purpose
            ILibraryBrowserSettings browserSettings = serviceProvider.GetService(typeof(ILibraryBrowserSettings).GUID) as ILibraryBrowserSettings;
            // The service registered just above is this object, so the lookup returns it and the
            // call passes false for both settings to the new control.
            browserSettings.LibraryBrowserSettings(false, false);

            m_Application = application;
            MessageManager.Instance.Submit(new IDS_COMPONENT_INITIALIZED());
            LibraryConfigurationProvider.LibraryConfigurationProvider configPath = new LibraryConfigurationProvider.LibraryConfigurationProvider();
            // The warning is raised only when a location is configured but its folder does not
            // exist; an empty setting raises nothing.
            if (!string.IsNullOrEmpty(configPath.CustomerObjectsLocation) && !Directory.Exists(configPath.CustomerObjectsLocation))
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_CUSTOMEROBJECTSLOCATION_WARNING());
            }
        }
        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        public void Uninitialize()
        {
            // Events are unregistered and the application reference is cleared before disposal.
            // Nulling the field makes a second call, or a later Dispose, leave the control alone.
            if (m_BrowserControl != null)
            {
                m_BrowserControl.Application = null;
                m_BrowserControl.UnRegisterEvents();
                m_BrowserControl.Dispose();
                m_BrowserControl = null;
            }
            m_Application = null;
        }


        /// <summary>
        /// Sets the Parent window id 
        /// </summary>
        /// <param name="parentWindow"></param>
        public void ShowLibraryBrowser(int parentWindow)
        {
            parentid = parentWindow;
            // Reading Handle creates the control's window if it does not exist yet. Initialize
            // must have run, because the control is used without a null check.
            NativeMethods.SetParent(m_BrowserControl.Handle, (IntPtr)parentWindow);

        }
        /// <summary>
        /// Set the treeview resolution based on docking window resolution
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetWindowSize(int width, int height)
        {
            if (m_BrowserControl != null)
            {
                m_BrowserControl.BrowserCtlResize(width, height);
            }
        }
        /// <summary>
        /// To test the service launch in .net assembly
        /// </summary>
        public void OnTest()
        {
            MessageBox.Show(".Net Assembly OnTest()");
        }
        /// <summary>
        /// To test the update call.
        /// </summary>
        /// <returns></returns>
        public bool OnUpdateTest()
        {
            return true;
        }
        #endregion


        #region ILibraryBrowserSettings

        /// <summary>
        /// This function will call 'LibraryBrowserSettings' function to set the Tree View settings.
        /// setDrop|setObjectMultiSelect
        /// </summary>
        /// <param name="setDrop"></param>
        /// <param name="setObjectMultiSelect"></param>
        public void LibraryBrowserSettings(bool setDrop, bool setObjectMultiSelect)
        {
            m_BrowserControl.LibraryBrowserSettings(setDrop, setObjectMultiSelect);
        }
        #endregion

        #region ILibraryBrowserInteropMenu

        /// <summary>
        /// get the browser control
        /// </summary>
        /// <returns></returns>
        public BrowserControl GetCurrentBrowserControl()
        {
            return m_BrowserControl;
        }
        public string GetRecentHistory()
        {
            // Joins the recent searches with commas, e.g. "wheel" and "car" give "wheel,car"; an
            // empty list gives an empty string.
            string strPath = string.Empty;
            foreach (string item in m_BrowserControl.recentSearchedCollection)
            {
                strPath += item + ",";
            }

            if (!string.IsNullOrEmpty(strPath)) strPath = strPath.Substring(0, strPath.Length - 1);
            return strPath;

        }

        /// <summary>
        /// Set the recent loaded search items
        /// </summary>
        /// <param name="itms"></param>
        public void SetRecentHistory(string[] itms)
        {
            List<string> searchItems = new List<string>();
            searchItems.AddRange(itms);
            // Reversed because each item is inserted at the top: input ["a","b"] is processed as b
            // and then a, so a ends up first, matching the input order.
            searchItems.Reverse();
            {
                // The combo box is rebuilt from the current collection before the new items are
                // merged in.
                m_BrowserControl.cmbsearch.Items.Clear();
                m_BrowserControl.cmbsearch.Items.AddRange(m_BrowserControl.recentSearchedCollection.ToArray());
                foreach (string item in searchItems)
                {
                    if (!string.IsNullOrEmpty(item) && !m_BrowserControl.cmbsearch.Items.Contains(item))
                    {
                        // Processing stops at the keyword separator; because the list is reversed,
                        // only entries that come after the separator in the input array are
                        // loaded.
                        if (item.Equals(Constants.ObjectNameKeywordSeperator)) break;
                      
                        // Keeps the history at most ten entries long by dropping the entry at the
                        // last allowed position from both the collection and the combo box before
                        // inserting.
                        if (m_BrowserControl.recentSearchedCollection.Count == Constants.TotalCountOfHistoryItems)
                        {
                            m_BrowserControl.recentSearchedCollection.RemoveAt(Constants.TotalCountOfHistoryItems - 1);
                            m_BrowserControl.cmbsearch.Items.RemoveAt(Constants.TotalCountOfHistoryItems - 1);
                        }

                        m_BrowserControl.cmbsearch.Items.Insert(0, item);
                        m_BrowserControl.recentSearchedCollection.Insert(0, item);
                    }
                }
                m_BrowserControl.showHistory();
                m_BrowserControl.cmbsearch.Items.Remove(string.Empty);
            }
        }

        public bool IsRightMouseButtonClickedOnDrag()
        {
            return IsRightMouseButtonClicked;
        }

        /// <summary>
        /// Public and static, so any code can set it; IsRightMouseButtonClickedOnDrag only reports
        /// its current value.
        /// </summary>
        public static bool IsRightMouseButtonClicked = false;

        public void RefreshLibraryBrowser()
        {
            if (m_BrowserControl != null)
            {
                // Both views are marked for update and both state flags are set before
                // LoadTreeView, so the reload sees them.
                m_BrowserControl.LibBrowserFlatView.IsUpdateRequired = true;
                m_BrowserControl.LibBrowserHirarchicalView.IsUpdateRequired = true;
                m_BrowserControl.chkExpandState = true;
                m_BrowserControl.chkTreeViewStatus = true;

                m_BrowserControl.LoadTreeView();
            }
        }

        public BrowserMode ViewMode
        {
            get
            {
                return viewMode;

            }
            set
            {
                viewMode = value;
                // Stores the mode first and then applies it to the control, which must already
                // exist.
                m_BrowserControl.ChangeViewMode(viewMode);
            }
        }

        #endregion

        #region IDSSerializationInternal Implementation


        /// <summary>
        /// Implements IDSSerializeInternal.Deserialize
        /// </summary>
        public void Deserialize(IDSSerialize stream)
        {

            try
            {
                string strSection = "LibraryBrowser";
                string strTag = string.Empty;
                string RecentSearch = string.Empty;
                // Values are read only when the section opens; otherwise the current mode stays
                // and the recent list remains empty.
                if (stream.OpenSection(ref strSection) == (int)OperationResult.dsERR_OK)
                {
                    strTag = "ViewMode";
                    object objectValue;
                    BrowserMode storedViewMode;
                    // The stored value is converted to text and matched back to the enum; an
                    // unreadable or unknown value leaves viewMode unchanged.
                    if (stream.ReadData(ref strTag, out objectValue) == (int)OperationResult.dsERR_OK && Enum.TryParse(Convert.ToString(objectValue), out storedViewMode))
                    {
                        viewMode = storedViewMode;
                    }

                    strTag = "RecentSearch";
                    object objSearch;
                    if (stream.ReadData(ref strTag, out objSearch) == (int)OperationResult.dsERR_OK)
                    {
                        RecentSearch = Convert.ToString(objSearch);
                    }
                }
                serviceProvider = new ServiceProvider();
                if (m_BrowserControl == null)
                {
                    // When this instance has no control, it takes the one from the object
                    // registered as the settings service.
                    ILibraryBrowserSettings browserSettings = serviceProvider.GetService(typeof(ILibraryBrowserSettings).GUID) as ILibraryBrowserSettings;
                    m_BrowserControl = browserSettings.GetCurrentBrowserControl();
                }

                if(m_BrowserControl!= null)
                {
                    // Flat mode unchecks the view menu item and reloads the tree; hierarchical
                    // mode only checks the item.
                    if (viewMode == BrowserMode.Flat)
                    {
                        m_BrowserControl.ContextMenuBrowserView.Checked = false;
                        m_BrowserControl.LoadTreeView();
                    }
                    else
                    {
                        m_BrowserControl.ContextMenuBrowserView.Checked = true;
                    }


                    // Split always returns at least one element, so SetRecentHistory is always
                    // called; an empty stored string yields one empty entry, which
                    // SetRecentHistory skips.
                    string[] RecentHistory = RecentSearch.Split(new char[] { ',' });
                    if (RecentHistory.Length > 0)
                    {
                        SetRecentHistory(RecentHistory);
                    }


                }

            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs on every path, including when the section could not be opened.
                stream.CloseSection();
            }
        }
     
        /// <summary>
        /// Serializes the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void Serialize(IDSSerialize stream)
        {
            try
            {
                string strSection = "LibraryBrowser";
                if (stream.OpenSection(ref strSection) == (int)OperationResult.dsERR_OK)
                {
                    stream.WriteData("ViewMode", viewMode);

                    string recentHistory = GetRecentHistory();
                    // The recent search tag is written only when there is history; on load, a
                    // missing tag leaves the list empty.
                    if (!string.IsNullOrEmpty(recentHistory))
                    {
                        stream.WriteData("RecentSearch", recentHistory);
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                stream.CloseSection();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposeManagedResources"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            // Nulling the field makes a repeated Dispose, or a Dispose after Uninitialize, skip
            // the control.
            if (m_BrowserControl != null)
            {
                m_BrowserControl.Dispose();
                m_BrowserControl = null;
            }
        }
        #endregion
    }
}
