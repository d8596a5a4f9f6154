using System;
using System.Windows.Forms;
using torneTec.LibraryBrowser.Messages;
using torneTec.Messages;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Load Manager interface declaration.
    /// </summary>
    public interface ILoadManager
    {
        /// <summary>
        /// Populates 3D objects.
        /// </summary>
        /// <param name="node">TreeNode object.</param>
        /// <param name="treeViewImageList">ImageList object.</param>
        /// <param name="allowParent">Allows the parent if it exists.</param>
        void Populate3DObjects(TreeNode node, ImageList treeViewImageList, bool allowParent = true);
        /// <summary>
        /// Expanding TreeNode objects.
        /// </summary>
        /// <param name="tNode">TreeNode object.</param>
        /// <param name="treeViewImageList">ImageList object.</param>
        /// <param name="searchtxt">Search text.</param>
        /// <param name="chkObjectNames">Boolean value whther the object name checked or not.</param>
        /// <param name="chkKeyWords">Boolean value whther the keyword checked or not.</param>
        void ExpandTreeNodes(TreeNode tNode, ImageList treeViewImageList, string searchtxt, bool chkObjectNames, bool chkKeyWords);
    }

    /// <summary>
    /// Search Helper interface declaration.
    /// </summary>
    public interface ISearchHelper
    {
        /// <summary>
        /// Filter 3D objects.
        /// </summary>
        /// <param name="nodes">TreeNodeCollection object.</param>
        void Filter3DObjects(TreeNodeCollection nodes);
        /// <summary>
        /// Adds recent searches.
        /// </summary>
        /// <param name="cmbSearch">cmbSearch object.</param>
        void AddRecentSearches(ComboBox cmbSearch);
        /// <summary>
        /// IsKewordsExists
        /// </summary>
        /// <param name="searchKey">
        /// The search key.
        /// </param>
        /// <param name="folderPath">
        /// The folder path.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool IsKewordsExists(string searchKey, string folderPath);
    }
}
