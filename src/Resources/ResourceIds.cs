namespace torneTec.MotionDesk.LibraryBrowser.Resources
{
    /// <summary>
    /// Resource identifiers
    /// </summary>
    internal class ResourceIds
    {
        /// <summary>
        /// Single resource identifier used for the library browser.
        /// </summary>
        internal const int LibraryBrowser = 29400;
    }
}
