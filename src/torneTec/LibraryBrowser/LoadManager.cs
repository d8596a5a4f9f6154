/*
 * Builds the library browser's tree from folders on disk. A node's Tag holds a folder path, and
 * populating the node clears its children and scans its subfolders. A folder whose name starts
 * with $ is an object folder and becomes an object node when it holds a .dae file with the same
 * name; any other folder that has subfolders becomes a parent node. ExpandTreeNodes repeats this
 * down the whole tree, with or without a search filter, and the unfiltered pass also deletes
 * object folders that hold no model file. PopulateGroupedObjects reads each group file to add its
 * referenced instances and marks groups whose references are missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Drawing;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// The LoadManager class implements the ILoadManager
    /// </summary>
    public class LoadManager : ILoadManager
    {
        // To check the whether object files exists or not
        private bool chkMissingInstance;

        #region Private Fields

        /// <summary>
        /// One node factory creates every tree node this class adds; the search helper below is
        /// used only by the filtered scan for keyword matches.
        /// </summary>
        private ElementNode elementNode = new ElementNode();
        private SearchHelper searchHelper = new SearchHelper();
        #endregion

        #region Properties
        /// <summary>
        /// Property to hold the object collection.
        /// </summary>
        internal ArrayList ObjectCollection
        {
            // Passed to each object node creation; it stays null until the owner sets it before
            // populating.
            get;
            set;
        }
        #endregion

        #region Populate Treeview with Searchitem

        /// <summary>
        /// This method actualy populate the treeview.
        /// And it reads the Folder and its child under given path for 3D model and keyword filters
        /// And populates the tree with objects
        /// </summary>
        internal void Populate3DObjectsWithFiltering(TreeNode node, ImageList treeViewImageList, string searchtxt, bool chkObjectName, bool chkKeywords , bool allowParent = true)
        {
            try
            {                
                // A node without a folder path in its Tag is left untouched, children included.
                if (node.Tag != null && !string.IsNullOrEmpty(node.Tag.ToString()))
                {
                    string nodeFolderPath = string.Empty;                    
                    // Children are cleared before the rescan so that populating the same node
                    // again rebuilds its list instead of appending duplicates.
                    node.Nodes.Clear();
                    nodeFolderPath = node.Tag.ToString();
                    DirectoryInfo directory = new DirectoryInfo(nodeFolderPath);

                    // Get list of all folders under given folder.
                    DirectoryInfo[] subDirectoryCatalog = directory.GetDirectories();
                    // Each subfolder is checked inside the helper's own try block, so one failing
                    // subfolder does not stop the others; a failure in GetDirectories itself lands
                    // in the empty catches below and leaves the node with no children.
                    foreach (DirectoryInfo subDir in subDirectoryCatalog)
                    {
                        CheckingObjectImmediateFolderSettings(node, treeViewImageList, searchtxt, chkObjectName, chkKeywords, allowParent, subDir);                       
                    }
                }
            }
            catch (NullReferenceException)
            {

            }
            catch (FileNotFoundException)
            {

            }
            catch (UnauthorizedAccessException)
            {

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles one subfolder for the filtered scan. Returns true for a processed object or
        /// parent folder and when access is denied; returns false when the folder is skipped or any
        /// other error occurs.
        /// </summary>
        private bool CheckingObjectImmediateFolderSettings(TreeNode node, ImageList treeViewImageList, string searchtxt, bool chkObjectName, bool chkKeywords, bool allowParent, DirectoryInfo subDir)
        {
            bool IsThrowException = false;
            //Filter by 3dobjects modal     
            try
            {
                if (subDir.Name.StartsWith(Constants.PrefixFor3DObjectFolder))
                {
                    // Object folders directly inside another object folder are skipped, so a $
                    // folder's own $ subfolders never appear as separate objects.
                    if (!subDir.Parent.Name.StartsWith(Constants.PrefixFor3DObjectFolder))
                    {
                        bool IsSearchTextExists = false;
                        //To check whether folder contains 3d Object modal or Not OR Not an empty folder 
                        FileInfo[] filesInfo = subDir.GetFiles("*.dae", SearchOption.TopDirectoryOnly);
                        if (filesInfo.Length > 0)
                        {
                            foreach (var j in filesInfo)
                            {
                                if (Constants.ColladaExtensions.ToLower().Contains(j.Extension.ToLower()))
                                {
                                    // Case-insensitive match of the search text inside the file
                                    // name without its extension; for example, "car" matches
                                    // "SportsCar.dae" because "sportscar" contains it. The keyword
                                    // check runs only when the name check is off or fails.
                                    if (chkObjectName && j.Name.ToLower().Replace(j.Extension.ToLower(), "").Contains(searchtxt.ToLower()))
                                    {
                                        //searchtext found in objectname.
                                        IsSearchTextExists = true;
                                    }
                                    else if (chkKeywords && searchHelper.IsKewordsExists(searchtxt, subDir.FullName))
                                    {
                                        //searchtext found with keywords
                                        IsSearchTextExists = true;
                                    }
                                    //check whether folder contains dae name exists as MD native object using onlt with filename
                                    if (!subDir.Name.Substring(1).Equals(j.Name.Replace(j.Extension, string.Empty)))
                                    {
                                        // Reached when the file is not named after its folder:
                                        // folder "$Car" accepts "Car.dae" but not "Car2.dae",
                                        // compared case-sensitively. The flag is reset so that a
                                        // search hit on the skipped file does not carry over to
                                        // the next file.
                                        IsSearchTextExists = false;
                                        continue;
                                    }
                                    if (IsSearchTextExists)
                                    {
                                        // The node is added only when the same-named model also
                                        // matched the search; the break that follows ends this
                                        // folder's scan either way.
                                        Add3DObjectToTreeView(node, subDir, j.Name, treeViewImageList);
                                    }
                                    IsThrowException = true;
                                    break;
                                }
                            }
                        }
                        IsThrowException = true;
                    }
                }
                else if (subDir.GetDirectories().Length > 0)
                {
                    // A plain folder becomes a parent node only when it has subfolders; folders
                    // holding only files, or nothing, are left out of the tree.
                    AddParentNode(node, subDir, treeViewImageList, allowParent);
                    IsThrowException = true;
                }


            }

            catch (System.UnauthorizedAccessException)
            {
                IsThrowException = true;
            }
            catch (Exception)
            {
                IsThrowException = false;
            }

            return IsThrowException;
        }
        #endregion

        #region Populate Treeview without filtering (actual method)
        /// <summary>
        /// This method actualy populate the treeview.
        /// And it reads the Folder and its child under given path for 3D model and keyword filters and populates the tree with objects
        /// </summary>
        public void Populate3DObjects(TreeNode node, ImageList treeViewImageList, bool allowParent = true)
        {
            try
            {                                
                if (node.Tag != null && !string.IsNullOrEmpty(node.Tag.ToString()))
                {
                    string nodeFolderPath = string.Empty;                    
                    node.Nodes.Clear();
                    nodeFolderPath = node.Tag.ToString();
                    DirectoryInfo directory = new DirectoryInfo(nodeFolderPath);

                    // Get list of all folders under given folder.
                    DirectoryInfo[] subDirectoryCatalog = directory.GetDirectories();
                    foreach (DirectoryInfo subDir in subDirectoryCatalog)
                    {                        
                        CheckingObjectNameValidation(node, treeViewImageList, allowParent, subDir);                                                                   
                    }
                }
            }
            catch (NullReferenceException)
            {

            }
            catch (FileNotFoundException)
            {

            }
            catch (UnauthorizedAccessException)
            {

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles one subfolder for the unfiltered scan. It adds the object node for the model
        /// named after the folder, and deletes the object folder from disk when it holds no .dae
        /// file at all. Returns true for a processed object or parent folder and when access is
        /// denied.
        /// </summary>
        private bool CheckingObjectNameValidation(TreeNode node, ImageList treeViewImageList, bool allowParent, DirectoryInfo subDir)
        {
            bool IsThrowException = false;
            //Filter by 3dobjects modal     
            try
            {
                if (subDir.Name.StartsWith(Constants.PrefixFor3DObjectFolder))
                {
                    if (!subDir.Parent.Name.StartsWith(Constants.PrefixFor3DObjectFolder))
                    {
                        bool IsThereModel = false;
                        //To check whether folder contains 3d Object modal or Not OR Not an empty folder 
                        FileInfo[] filesInfo = subDir.GetFiles("*.dae", SearchOption.TopDirectoryOnly);
                        if (filesInfo.Length > 0)
                        {
                            foreach (var j in filesInfo)
                            {
                                if (Constants.ColladaExtensions.ToLower().Contains(j.Extension.ToLower()))
                                {
                                    // Set for any model file, even one not named after its folder,
                                    // so a folder holding only a mismatched model is kept but gets
                                    // no node.
                                    IsThereModel = true;
                                    //check whether folder contains dae name exists as MD native object using onlt with filename
                                    if (!subDir.Name.Substring(1).Equals(j.Name.Replace(j.Extension, string.Empty)))
                                    {
                                        // Skips files whose name differs from the folder name
                                        // without its $ prefix, e.g. "Car2.dae" in folder "$Car".
                                        continue;
                                    }
                                    Add3DObjectToTreeView(node, subDir, j.Name, treeViewImageList);
                                    break;
                                }
                            }
                            IsThrowException = true;
                        }
                        if (!IsThereModel)
                        {
                            // An object folder with no model file is removed together with all its
                            // files and subfolders.
                            DeleteOperationEx(subDir);
                        }
                    }
                }
                else if (subDir.GetDirectories().Length > 0)
                {
                    AddParentNode(node, subDir, treeViewImageList, allowParent);
                    IsThrowException = true;
                }
            }

            catch (System.UnauthorizedAccessException)
            {
                IsThrowException = true;
            }
            catch (Exception)
            {
            }
            return IsThrowException;
        }
        #endregion

        #region Populate Gropued Objects
        /// <summary>
        /// populates the sub nodes contained with the grouped objects.
        /// </summary>
        internal void PopulateGroupedObjects(TreeNode node, ImageList treeViewImageList, string customerObjectsPath)
        {
            try
            {
                // node.Tag is the groups folder. Each child's Tag must name an existing folder,
                // and the child's Name is taken as the group file inside that folder.
                if (node.Tag != null)
                {
                    // A relative Tag is resolved against the current directory before the
                    // existence check.
                    string fullfilePath = Path.GetFullPath(node.Tag.ToString());
                    if (Directory.Exists(fullfilePath))
                    {
                        foreach (TreeNode subnode in node.Nodes)
                        {
                            if (subnode.Tag != null)
                            {
                                if (Directory.Exists(subnode.Tag.ToString()))
                                {

                                    // Reset for each group, because ReadReferenceObjects only ever
                                    // sets this field to true.
                                    chkMissingInstance = false;
                                    ReadReferenceObjects(subnode, treeViewImageList, node, customerObjectsPath);
                                    if (chkMissingInstance)
                                    {
                                        SetMissingPreviewImagetoGroupNode(subnode, treeViewImageList);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {

            }
            catch (FileNotFoundException)
            {

            }
            catch (Exception)
            {

            }
        }
        #endregion

        /// <summary>
        /// Based on ExpandTreeNodes value, it expands the tree nodes 
        /// with and without filetring conditions. 
        /// </summary>
        /// <param name="tNode"></param>
        /// <param name="treeViewImageList"></param>
        public void ExpandTreeNodes(TreeNode tNode, ImageList treeViewImageList, string searchtxt, bool chkObjectNames, bool chkKeyWords)
        {
            // An empty search text uses the unfiltered scan, which can delete empty object
            // folders; otherwise the filtered scan runs. Both pass allowParent as false to node
            // creation.
            if (string.IsNullOrEmpty(searchtxt))
            {
                Populate3DObjects(tNode, treeViewImageList, false);
            }
            else
            {
                Populate3DObjectsWithFiltering(tNode, treeViewImageList, searchtxt, chkObjectNames, chkKeyWords, false);
            }
            // Recurses into the children just rebuilt, so the whole folder tree under tNode is
            // scanned depth first. Count is read again on each pass of the loop.
            for (int i = 0; i < tNode.Nodes.Count; i++)
            {
                ExpandTreeNodes(tNode.Nodes[i], treeViewImageList, searchtxt, chkObjectNames, chkKeyWords);
            }
        }

        /// <summary>
        /// Clears each file's attributes so read-only files do not block deletion, deletes the
        /// files, then removes the folder. Any failure is swallowed, which can leave the folder
        /// partly deleted.
        /// </summary>
        private void DeleteOperationEx(DirectoryInfo dir)
        {
            try
            {
                var files = dir.GetFiles();
                foreach (var file in files)
                {
                    var fileToDelete = new FileInfo(file.FullName);
                    fileToDelete.Refresh();
                    // Set the files attributes to normal in case
                    // it's a read-only file
                    file.Attributes = FileAttributes.Normal;
                    if (file.Exists)
                        file.Delete();
                }
                // The true argument also removes remaining subfolders and their contents.
                dir.Delete(true);

            }
            catch (NullReferenceException)
            {
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception)
            {
            }
        }
        #region Define Treeview Nodes
        /// <summary>
        /// Methods for the creation of treenodes
        /// </summary>
        /// <param name="node"></param>
        /// <param name="subDir"></param>
        /// <param name="treeViewImageList"></param>
        private void AddParentNode(TreeNode node, DirectoryInfo subDir, ImageList treeViewImageList, bool allowParent)
        {
            elementNode.CreateParentNode(node, subDir, treeViewImageList, allowParent);
        }
        private void Add3DObjectToTreeView(TreeNode node, DirectoryInfo subDir, string fileName, ImageList treeViewImageList)
        {
            elementNode.Create3DObjectTreeNode(node, subDir, treeViewImageList, this.ObjectCollection, fileName);
        }
        /// <summary>
        /// Puts the cross image on a group node. The thumbnail is added to the image list once
        /// under a fixed key and shared by every such node; later calls only assign the key.
        /// </summary>
        private void SetMissingPreviewImagetoGroupNode(TreeNode tn, ImageList treeViewImageList)
        {
            string key = "MissingGroupedImage";
            Stream imageStream = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.crosspreview.png");
            Bitmap myBitmap = new Bitmap(imageStream);
            if (!treeViewImageList.Images.ContainsKey(key))
            {
                treeViewImageList.Images.Add(key, myBitmap.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, new IntPtr()));
            }
            imageStream.Close();
            myBitmap.Dispose();
            tn.ImageKey = key;
            tn.SelectedImageKey = key;
        }
        #endregion

        /// <summary>
        /// This method reads all reference objects for each grouped object and passes the data to create tree node
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="treeViewImageList"></param>
        /// <param name="parentNode"></param>
        /// <param name="customerObjectsPath"></param>
        private void ReadReferenceObjects(TreeNode tn, ImageList treeViewImageList, TreeNode parentNode, string customerObjectsPath)
        {

            // The group file lies in the node's Tag folder under the node's Name, e.g. Tag
            // "C:\Groups\G1" and Name "G1.dae" give "C:\Groups\G1\G1.dae".
            string fpath = Path.Combine(tn.Tag.ToString(), tn.Name);
            try
            {
                if (Directory.Exists(Path.GetDirectoryName(fpath)) && File.Exists(fpath))
                {
                    // The attribute fragment is read with its own reader before the instance scan,
                    // because it supplies the display names for the instances.
                    string strDsObject = ExtractdSPACEAttributesAsXMLFragement(fpath);
                    using (XmlReader rdr = new XmlTextReader(fpath) { XmlResolver = null })
                    {
                        string refelementURL = string.Empty;
                        // Read followed by ReadToFollowing moves from one instance_node element to
                        // the next; when none is left the reader reaches the end of the file and
                        // the loop stops.
                        while (rdr.Read())
                        {
                            rdr.ReadToFollowing("instance_node");
                            // ReadToFollowing can also stop at the end of the file, so the element
                            // name is checked again before any attribute is read.
                            if (rdr.NodeType == XmlNodeType.Element && rdr.Name == "instance_node")
                            {
                                // The customer objects placeholder in the url is replaced by the
                                // full customer objects path before the path is normalized. An
                                // instance without a url throws here, and the outer catch ends the
                                // scan.
                                refelementURL = rdr.GetAttribute("url").Replace(Constants.customerObjectsRootPath, Path.GetFullPath(customerObjectsPath));
                                //To reload the entire path with strange characters.
                                refelementURL = ValidateObjectsPath(refelementURL);
                                string attributeId = rdr.GetAttribute("sid").ToString();
                                // Display names are stored under an Attribute named after the sid
                                // plus "_name"; for example, sid "inst1" is looked up as
                                // "inst1_name". No match yields an empty name.
                                string attributeType = attributeId + "_name";
                                string attributeVal = GetAttributeValueFromXmlFragment(strDsObject, attributeType);
                                // File existence is checked only until the first missing reference
                                // is found; after that the flag stays true and the remaining
                                // instances are added without a check.
                                if (!chkMissingInstance)
                                {
                                    if (Directory.Exists(Path.GetDirectoryName(refelementURL)))
                                    {
                                        try
                                        {
                                            if (!File.Exists(refelementURL))
                                            {
                                                chkMissingInstance = true;
                                            }
                                        }
                                        catch
                                        {
                                            chkMissingInstance = true;
                                            // The rethrown error reaches the outer catch, which
                                            // stops the scan, so later instances of this group get
                                            // no node.
                                            throw;
                                        }
                                    }
                                    else
                                    {
                                        chkMissingInstance = true;
                                    }                                                         
                                }
                                // Every instance that is read gets a reference node, whether or
                                // not its file exists.
                                AddReferenceNode(tn, attributeVal, refelementURL, treeViewImageList);
                            }
                        }
                    }
                }

            }
            catch (NullReferenceException)
            {
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This function extracts the xml fragment of dsobject
        /// that contains all the tornetec specific 
        /// attributes and return a xml fragment string.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string ExtractdSPACEAttributesAsXMLFragement(string fPath)
        {
            // Returns the outer XML of the first element with the attributes start element name,
            // or an empty string when the file has no such element.
            string dObjectFragment = string.Empty;
            using (XmlReader rdr = new XmlTextReader(fPath) { XmlResolver = null })
            {
                if (rdr.Read())
                {
                    rdr.ReadToFollowing(Constants.torneTecAttributesStartElement);

                    if (rdr.NodeType == XmlNodeType.Element && rdr.Name == Constants.torneTecAttributesStartElement)
                    {
                        dObjectFragment = rdr.ReadOuterXml();
                    }
                }
                rdr.Close();
            }
            return dObjectFragment;
        }

        /// <summary>
        /// This function traverse and get the attributes from the 
        /// solited xmlfragment returned as string
        /// </summary>
        /// <param name="xmlFragment"></param>
        /// <returns></returns>
        public string GetAttributeValueFromXmlFragment(string xmlFragment, string attributeType)
        {
            // Parses the fragment, finds Attribute elements by local name in any namespace whose
            // name attribute equals attributeType, and returns the text of the first child element
            // among the matches. For example, an Attribute named "inst1_name" holding a Value
            // element with "Wheel" gives "Wheel". Empty or unparsable input, no match, or an
            // Attribute element without a name attribute each give an empty string.
            try
            {
                if (!string.IsNullOrEmpty(xmlFragment))
                {
                    XDocument doc = XDocument.Parse(xmlFragment);
                    IEnumerable<XElement> allElements = doc.Descendants();
                    var mylist = allElements.Where(x => x.Name.LocalName == "Attribute" && x.Attribute("name").Value == attributeType)
                        .SelectMany(x => x.Elements()).ToList();
                    return mylist.Count > 0 ? mylist[0].Value : string.Empty;
                }
                else
                    return string.Empty;
            }
            catch (NullReferenceException)
            {
                return string.Empty;
            }
            catch (XmlException)
            {
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This function reaplces the special characters that are present in characters
        /// with normal file format.
        /// ';' is one of the special character.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static string ValidateObjectsPath(string item)
        {
            // Removes characters that are invalid in file names from the last path part only, and
            // turns each %20 into a space in both the folder and file parts; for example,
            // "C:\Objs\My%20Car\My%20Car.dae" becomes "C:\Objs\My Car\My Car.dae".
            string validItem = string.Empty;
            FileInfo fileInfo = new FileInfo(item);
            string vItem = fileInfo.Name;
            string vItemDirectoryName = fileInfo.DirectoryName.ToString();
            String invalidChars = new string(Path.GetInvalidFileNameChars());
            Regex Re = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));

            vItem = Re.Replace(vItem, "").Replace("%20", " ");
            if (vItemDirectoryName.Contains("%20"))
            {
                vItemDirectoryName = vItemDirectoryName.Replace("%20", " ");
            }
            validItem = Path.Combine(vItemDirectoryName, vItem);
            return validItem;
        }

        /// <summary>
        /// This method adds the reference node info.
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="refObjName"></param>
        /// <param name="fpath"></param>
        /// <param name="treeViewImageList"></param>
        private void AddReferenceNode(TreeNode tn, string refObjName, string fpath, ImageList treeViewImageList)
        {
            elementNode.CreateReferenceObjectNode(tn, refObjName, fpath, treeViewImageList);
        }

    }
}
