/*
 * Holds the fixed names, sizes, counts and markers the library browser shares: the $ prefix that
 * marks an object folder, tree node captions, tooltip and preview image sizes, the cap on recent
 * search items, and element and placeholder names read from object files. Every member is a
 * compile-time constant except the two preview sizes, which are read from the browser control's
 * resources when the class is first used.
 */
using System;
using System.ComponentModel;
using System.Resources;
using torneTec.MotionDesk.LibraryBrowser;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Constants
    /// </summary>
    static class Constants
    {
        //torneTec Resource
        internal const string PrefixFor3DObjectFolder = "$";

        /// <summary>
        /// Callers test a file extension with a lowercase substring check against this text, so
        /// both ".dae" and ".wrl" pass.
        /// </summary>
        internal const string ColladaExtensions = ".dae || .wrl";

        //Tooltip Time interval
        internal const int ToolTipTimeInterval = 2000;

        //Tooltip Display Time interval.
        internal const int ToolTipDisplayTimeInterval = 3000;

        //Tooltip Image Name
        internal const string TooltipImage = "ToolTip.png";

        //Preview Image Name
        internal const string PreviewImage = "Preview.png";

        //Image H, W
        internal const int TooltipImageWidth = 256;
        internal const int TooltipImageHeight = 256;

        // Tree Nodes Names
        internal const string GroupedObjectName = "Grouped Objects";
        internal const string dSPACEobjects = "torneTec Objects (Read-only)";
        internal const string CustomerObjects = "Customer Objects";

        internal const string ImportedXml = "Imported.xml";
        internal const string BrowserSettingsValueHierarchical = "Hierarchical";
        internal const string BrowserSettingsValueFlat = "Flat";

        //keyword
        internal const string ObjectNameKeywordSeperator = "- - - - Keywords - - - -";

        //Parent Node
        internal const string ParentNodeName = "Parent";

        //Recent ITems Collection
        internal const int TotalCountOfHistoryItems = 10;

        //Xml file with namespaces
        internal const string torneTecAttributesStartElement = "dsattr:DsObject";

        internal const string customerObjectsRootPath = "%Customer_Objects%";

        internal const string CustomerKeywordsXml = "\\CustomerKeywords.xml";
        internal const string torneTecKeywordsXml = "\\torneTecKeywords.xml";
        /// <summary>
        /// Static fields are initialized in textual order, so this manager must stay declared above
        /// the two preview sizes that read from it.
        /// </summary>
        private static  ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowserControl));
        //Preview Image size
        internal static int PreviewImageWidth = Convert.ToInt32(resources.GetString("previewimagewidth"));
        internal static int PreviewImageHeight = Convert.ToInt32(resources.GetString("previewimageheight"));
    }
}
