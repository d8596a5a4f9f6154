using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Xml.XPath;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Element node interface declaration.
    /// </summary>
    public interface IElementNode
    {
        /// <summary>
        /// Makes a parent node.
        /// </summary>
        /// <param name="node">TreeNode object.</param>
        /// <param name="subDir">DirectoryInfo object.</param>
        /// <param name="imageList">ImageList object.</param>
        /// <param name="allowParent">Checks whether the parent exists or not.</param>
        void CreateParentNode(TreeNode node, DirectoryInfo subDir, ImageList imageList, bool allowParent);
        /// <summary>
        /// Makes TORNETEC 3D objects.
        /// </summary>
        /// <param name="node">TreeNode object.</param>
        /// <param name="subDir">DirectoryInfo object.</param>
        /// <param name="imageList">ImageList object.</param>
        /// <param name="objectCollection">ArrayList object.</param>
        /// <param name="fileName">Filename which can be 3D object file name.</param>
        void Create3DObjectTreeNode(TreeNode node, DirectoryInfo subDir, ImageList imageList, ArrayList objectCollection, string fileName);
    }
}
