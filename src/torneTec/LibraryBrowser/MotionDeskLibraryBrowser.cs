using System;
using System.Collections.Generic;
using System.Linq;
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
using ProcessTime= torneTec.LibraryBrowser.Messages;
using ProcessTime2 =  torneTec.Messages;
namespace torneTec.LibraryBrowser
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class MotionDeskLibraryBrowser : ILibraryBrowserInteropBase, ILibraryBrowserInteropMenu, IDisposable, ILibraryBrowserSettings,IDSUserDataInternal
    {

        #region privatevariables
        private XDeskFrameLib2._Application m_Application = null;
        private BrowserControl m_TreeView;
        private ServiceProvider serviceProvider = null;
        private int parentid;
        IDSUserDataInternal m_Parent = null;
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
            m_TreeView = new BrowserControl();
            m_TreeView.Application = application;

            //Register the service
            serviceProvider.RegisterService(this, typeof(ILibraryBrowserSettings).GUID); 
            //localization purpose
            ILibraryBrowserSettings libBrwsrDesigntime = serviceProvider.GetService(typeof(ILibraryBrowserSettings).GUID) as ILibraryBrowserSettings;
            libBrwsrDesigntime.LibraryBrowserSettings(false, false);

            m_Application = application;
            ProcessTime.MessageManager.Instance.Submit(new ProcessTime2.IDS_COMPONENT_INITIALIZED());
            LibraryConfigurationProvider.LibraryConfigurationProvider configPath = new LibraryConfigurationProvider.LibraryConfigurationProvider();
            if (!string.IsNullOrEmpty(configPath.CustomerObjectsLocation) && !Directory.Exists(configPath.CustomerObjectsLocation))
            {
                ProcessTime.MessageManager.Instance.Submit(new ProcessTime2.IDS_LIBRARYBROWSER_CUSTOMEROBJECTSLOCATION_WARNING());
            }
        }
        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        public void Uninitialize()
        {
            if (m_TreeView != null)
            {
                m_TreeView.Application = null;
                m_TreeView.UnRegisterEvents();
                m_TreeView.Dispose();
                m_TreeView = null;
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
            NativeMethods.SetParent(m_TreeView.Handle, (IntPtr)parentWindow);

        }
        /// <summary>
        /// Set the treeview resolution based on docking window resolution
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetWindowSize(int width, int height)
        {
            if (m_TreeView != null)
            {
                m_TreeView.BrowserCtlResize(width, height);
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
            m_TreeView.LibraryBrowserSettings(setDrop, setObjectMultiSelect);
        }
        #endregion

        #region ILibraryBrowserInteropMenu

        /// <summary>
        /// get the browser control
        /// </summary>
        /// <returns></returns>
        public BrowserControl GetCurrentBrowserControl()
        {
            return m_TreeView;
        }
        public string GetRecentHistory()
        {
            string strPath = string.Empty;
            foreach (string item in m_TreeView.recentSearchedCollection)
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
            searchItems.Reverse();
            {
                m_TreeView.cmbsearch.Items.Clear();
                m_TreeView.cmbsearch.Items.AddRange(m_TreeView.recentSearchedCollection.ToArray());
                foreach (string item in searchItems)
                {
                    if (!string.IsNullOrEmpty(item) && !m_TreeView.cmbsearch.Items.Contains(item))
                    {
                        if (item.Equals(Constants.ObjectNameKeywordSeperator)) break;
                      
                        if (m_TreeView.recentSearchedCollection.Count == Constants.TotalCountOfHistoryItems)
                        {
                            m_TreeView.recentSearchedCollection.RemoveAt(Constants.TotalCountOfHistoryItems - 1);
                            m_TreeView.cmbsearch.Items.RemoveAt(Constants.TotalCountOfHistoryItems - 1);
                        }

                        m_TreeView.cmbsearch.Items.Insert(0, item);
                        m_TreeView.recentSearchedCollection.Insert(0, item);
                    }
                }
                m_TreeView.showHistory();
                m_TreeView.cmbsearch.Items.Remove(string.Empty);
            }
        }

        public bool IsRightMouseButtonClickedOnDrag()
        {
            return IsRightMouseButtonClicked;
        }

        public static bool IsRightMouseButtonClicked = false;

        public void RefreshLibraryBrowser()
        {
            if (m_TreeView != null)
            {
                m_TreeView.LibBrowserFlatView.IsUpdateRequired = true;
                m_TreeView.LibBrowserHirarchicalView.IsUpdateRequired = true;
                m_TreeView.chkExpandState = true;
                m_TreeView.chkTreeViewStatus = true;

                m_TreeView.LoadTreeView();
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
                m_TreeView.ChangeViewMode(viewMode);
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
                if (stream.OpenSection(ref strSection) == (int)OperationResult.dsERR_OK)
                {
                    strTag = "ViewMode";
                    object objectValue;
                    BrowserMode storedViewMode;
                    if (stream.ReadData(ref strTag, out objectValue) == (int)OperationResult.dsERR_OK && Enum.TryParse(Convert.ToString(objectValue), out storedViewMode))
                    {
                        viewMode = storedViewMode;
                    }

                    strTag = "RecentSearch";
                    object objSearch;
                    if (stream.ReadData(ref strTag, out objSearch) == (int)OperationResult.dsERR_OK)
                    {
                        RecentSearch = Convert.ToString((objSearch));
                    }
                }
                serviceProvider = new ServiceProvider();
                if (m_TreeView == null)
                {
                    ILibraryBrowserSettings browserSettings = serviceProvider.GetService(typeof(ILibraryBrowserSettings).GUID) as ILibraryBrowserSettings;
                    m_TreeView = browserSettings.GetCurrentBrowserControl();
                }

                if(m_TreeView!= null)
                {
                    if (viewMode == BrowserMode.Flat)
                    {
                        m_TreeView.ContextMenuBrowserView.Checked = false;
                        m_TreeView.LoadTreeView();
                    }
                    else
                    {
                        m_TreeView.ContextMenuBrowserView.Checked = true;
                    }


                    string[] RecentHistory = new string[10];
                    RecentHistory = RecentSearch.Split(new char[] { ',' });
                    var Items = from s in RecentHistory
                                select s;
                    int count = Items.Count<string>();
                    if (count > 0)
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
            if (m_TreeView != null)
            {
                m_TreeView.Dispose();
                m_TreeView = null;
            }
        }
        #endregion
    }
}
