using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.MotionDesk.LibraryBrowser;
using torneTec.XDeskFrameLib2;
using torneTec.Messages;
using torneTec.LibraryBrowser.Messages;
using torneTec.MotionDeskDefinitionsLib;


namespace torneTec.LibraryBrowser
{
    [ComVisible(true)]
    public enum BrowserMode
    {
        /// <summary>
        /// COM callers see these as integers, Hierarchical 0 and Flat 1, so reordering changes
        /// their meaning.
        /// </summary>
        Hierarchical, Flat
    }

    /// <summary>
    /// These Guids are the COM identities of the interfaces, so changing one breaks clients already
    /// built against it.
    /// </summary>
    [ComVisible(true), Guid("9D3B54C8-8332-47B1-8AE8-D53F0CC52766")]
    public interface ILibraryBrowserInteropBase
    {
        void Initialize(_Application application);
        void Uninitialize();
        /// <summary>
        /// The parent window handle arrives as a 32-bit integer, marshalled as I4, not as a
        /// pointer-sized value.
        /// </summary>
        void ShowLibraryBrowser([MarshalAs(UnmanagedType.I4), In] Int32 parentWindow);
        void SetWindowSize([MarshalAs(UnmanagedType.I4), In] Int32 width, [MarshalAs(UnmanagedType.I4), In] Int32 height);
    }

    [ComVisible(true), Guid("54AB9990-956E-405C-BED4-5247BE5DF2EF")]
    public interface ILibraryBrowserInteropMenu
    {
        /// <summary>
        /// Displays you the Test functionality in the menu.
        /// </summary>
        void OnTest();

        /// <summary>
        /// Updates Test functionality in the menu
        /// </summary>
        bool OnUpdateTest();
    }

    /// <summary>
    /// As an IUnknown-derived COM interface, its member order is its slot order, so new members
    /// belong at the end.
    /// </summary>
    [Guid("E8BED86B-D353-434E-8259-F3B5D51D28EE"), ComVisible(true)]
    public interface ILibraryBrowserSettings
    {
        /// <summary>
        /// Setting Library browser drop and Multiselect.
        /// </summary>
        /// <param name="setDrop">
        /// setDrop.
        /// </param>
        /// <param name="setObjectMultiSelect">
        /// setObjectMultiSelect.
        /// </param>
        void LibraryBrowserSettings(bool setDrop, bool setObjectMultiSelect);

        /// <summary>
        /// GetCurrentBrowserControl.
        /// </summary>
        /// <returns>
        /// The <see cref="BrowserControl"/>.
        /// </returns>
        BrowserControl GetCurrentBrowserControl();

        /// <summary>
        /// Gets RecentHistory.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        string GetRecentHistory();

        /// <summary>
        /// Sets RecentHistory.
        /// </summary>
        /// <param name="itms">
        /// itms.
        /// </param>
        void SetRecentHistory(string[] itms);


        /// <summary>
        /// RefreshLibraryBrowser.
        /// </summary>
        void RefreshLibraryBrowser();


        /// <summary>
        /// Gets or sets ViewMode.
        /// </summary>
        BrowserMode ViewMode { get; set; }

        /// <summary>
        /// IsRightMouseButtonClickedOnDrag
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsRightMouseButtonClickedOnDrag();
    }
}
