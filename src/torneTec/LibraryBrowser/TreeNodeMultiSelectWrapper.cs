using System.Windows.Forms;
using torneTec.MotionDesk.LibraryBrowser;
using torneTec.Common.ToolsIntegration;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Pairs a tree node with stored image indexes that Reset writes back onto that node.
    /// </summary>
    public class TreeNodeMultiSelectWrapper
    {

        private TreeNode tnNode;
        /// <summary>
        /// Both indexes stay -1 until set, and Reset then writes -1 to the node.
        /// </summary>
        private int iImageIndex = -1;
        private int iSelectedImageIndex = -1;

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNodeMultiSelectWrapper"/> class and calling the constructor
        /// </summary>
        /// <param name="tn">The tn.</param>
        public TreeNodeMultiSelectWrapper(TreeNode tn)
        {
            tnNode = tn;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Property to get and set the node.
        /// </summary>
        public TreeNode Node
        {
            get { return tnNode; }
            set { tnNode = value; }
        }
        /// <summary>
        /// Property to get and set the imageindex.
        /// </summary>
        public int ImageIndex
        {
            get { return iImageIndex; }
            set { iImageIndex = value; }
        }

        /// <summary>
        /// Property to get and set the selectedimageindex.
        /// </summary>
        public int SelectedImageIndex
        {
            get { return iSelectedImageIndex; }
            set { iSelectedImageIndex = value; }
        }
        /// <summary>
        /// Method for accessing the imageindex and setting the Selectedimageindex
        /// </summary>
        public void Reset()
        {
            // Node must be non-null here, although the constructor and setter accept null.
            Node.ImageIndex = ImageIndex;
            Node.SelectedImageIndex = SelectedImageIndex;
        }
        #endregion 
    }
}
