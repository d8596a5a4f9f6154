/*
 * Builds Windows Forms tree nodes for a library of 3D objects stored on disk, where an object is a
 * folder whose name starts with "$" and holds a .dae or .wrl file. CreateParentNode adds a folder
 * node only when IsThreeDObjectExists finds such an object somewhere below it.
 * Create3DObjectTreeNode and CreateReferenceObjectNode add object nodes, but only when the folder
 * contains an Imported.xml file; a reference whose folder is gone gets a placeholder node. Each
 * node's Tag holds its folder path, and its image key points into the shared ImageList, which the
 * preview helpers fill with thumbnails. Every public builder catches and ignores all exceptions,
 * so a failure just leaves the tree without that node.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;


#endregion

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Element node class.
    /// </summary>
    public class ElementNode : IElementNode
    {
        /// <summary>
        /// One static generator shared by all instances; it only supplies numeric suffixes that
        /// make preview image keys unique in the ImageList.
        /// </summary>
        private static readonly Random ran = new Random();

        /// <summary>
        /// This methos is used to create the parent node for the tree.
        /// </summary>
        /// <param name="node">tree node object.</param>
        /// <param name="subDir">Directory info object.</param>
        /// <param name="imageList">Image List object.</param>
        /// <param name="allowParent">Bool object.</param>
        public void CreateParentNode(TreeNode node, DirectoryInfo subDir, ImageList imageList, bool allowParent)
        {
            // Any exception is swallowed, such as a NullReferenceException when subDir is a drive
            // root with no Parent. The node is attached last, so a failure leaves node unchanged,
            // though an image may already be in imageList.
            try
            {
                // Folders with no 3D object anywhere beneath them are skipped entirely.
                if (IsThreeDObjectExists(subDir))
                {
                    TreeNode newNode = new TreeNode(subDir.Name);

                    // Example: subDir "C:\lib\My Cars\Sport_Line" gives "ParentMy CarsSport_Line",
                    // and the next line turns it into "ParentMyCarsSportLine".
                    // GetFileNameWithoutExtension also drops any dotted suffix of the folder name.
                    string imageKey = "Parent" + subDir.Parent.Name + Path.GetFileNameWithoutExtension(subDir.FullName);
                    imageKey = imageKey.Replace(" ", string.Empty).Replace("_", string.Empty).Trim();

                    // The empty child is a placeholder that makes the node show an expand glyph
                    // before its real children are built.
                    if (subDir.GetDirectories().Length > 0)
                    {
                        newNode.Nodes.Add(string.Empty);
                    }

                    // This must run before Name is set to "Parent" below; otherwise
                    // Set3DObjectPath would append "Parent" to the Tag path instead of storing the
                    // plain folder path.
                    Set3DObjectPath(subDir, newNode);

                    if (allowParent)
                    {
                        Bitmap img;
                        Stream str;
                        // This is an exact, case-sensitive match, so only a folder named "Grouped
                        // Objects" gets the group icon; every other folder gets the folder icon.
                        if (subDir.Name.Equals("Grouped Objects"))
                        {
                            str = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.groupobject.png");
                            img = new Bitmap(str);
                        }
                        else
                        {
                            str = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.folder.png");
                            img = new Bitmap(str);
                        }

                        // Folders with the same parent and name share one key, so the first
                        // thumbnail stays. When allowParent is false, no image is added here, yet
                        // the key is still assigned to the node below.
                        if (!imageList.Images.ContainsKey(imageKey))
                        {
                            imageList.Images.Add(imageKey, img.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, IntPtr.Zero));
                        }
                        // The thumbnail is a separate image, so the full-size bitmap and the
                        // resource stream can be released once it is stored.
                        img.Dispose();
                        str.Close();
                    }

                    // Every folder node gets the fixed Name "Parent", which tells these nodes
                    // apart from object nodes, whose Name is a file name or folder key.
                    newNode.Name = "Parent";
                    newNode.ImageKey = imageKey;
                    newNode.SelectedImageKey = imageKey;
                    node.Nodes.Add(newNode);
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
        /// This method is used to create the tree node for 3D objects.
        /// </summary>
        /// <param name="node">tree node object.</param>
        /// <param name="subDir">Directory Info object.</param>
        /// <param name="imageList">Image List object.</param>
        /// <param name="objectCollection">Images object.</param>
        /// <param name="fileName">Image Name string value.</param>
        public void Create3DObjectTreeNode(TreeNode node, DirectoryInfo subDir, ImageList imageList, ArrayList objectCollection, string fileName)
        {
            // Any exception is swallowed, and the node is then neither collected nor attached.
            TreeNode newNode = null;

            try
            {
                // This checks only the leading character, unlike IsThreeDObjectExists, which
                // accepts "$" anywhere in the name.
                if (subDir.Name.StartsWith("$"))
                {
                    // Example: subDir "C:\lib\$Car" gives "C:\lib\$Car\$Car", whose directory is
                    // "C:\lib\$Car", so the file checked is "C:\lib\$Car\Imported.xml" inside the
                    // object folder.
                    string importFilePath = Path.Combine(Path.GetDirectoryName(Path.Combine(subDir.FullName + "\\" + subDir.Name)) + "\\Imported.xml");

                    if (IsImportFileExists(importFilePath))
                    {
                        // The label drops the leading "$", so "$Car" appears as "Car".
                        newNode = new TreeNode(subDir.Name.Substring(1));
                        // Name is still empty here, so the preview is read from subDir\Preview.png
                        // and the Tag becomes the bare folder path; fileName is assigned only
                        // afterwards.
                        this.SetPreviewImage(subDir, newNode, imageList);
                        Set3DObjectPath(subDir, newNode);
                        // The node enters objectCollection before it is attached to the tree, so
                        // the collection holds it even if the Add below throws.
                        objectCollection.Add(newNode);
                        newNode.Name = fileName;
                        node.Nodes.Add(newNode);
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
        /// This method is used to create the reference node.
        /// </summary>
        /// <param name="tn">treenode object.</param>
        /// <param name="refObjName">String value.</param>
        /// <param name="fpath">String value.</param>
        /// <param name="imageList">Image object.</param>
        public void CreateReferenceObjectNode(TreeNode tn, string refObjName, string fpath, ImageList imageList)
        {
            // Any exception is swallowed; no node is added for the reference in that case.
            try
            {
                // Example: fpath "C:\lib\$Car\model.dae" gives objectFolderPath "C:\lib\$Car" and
                // tvKey "$Car".
                string objectFolderPath = Path.GetDirectoryName(fpath);
                string tvKey = Path.GetFileNameWithoutExtension(objectFolderPath);

                TreeNode newNode = null;
                // Creating a DirectoryInfo does not touch the disk, so this is safe for a folder
                // that no longer exists; the missing branch uses it only for its path.
                var subDir = new DirectoryInfo(objectFolderPath);
                if (Directory.Exists(objectFolderPath))
                {
                    bool found = false;
                    // Only files directly in the folder are checked, and the extension match is
                    // case-insensitive through ToLower.
                    foreach (var file in subDir.GetFiles())
                    {
                        if (file.Extension.ToLower() == ".dae" || file.Extension.ToLower() == ".wrl")
                        {
                            found = true;
                            break;
                        }
                    }

                    // An existing folder yields a node only if its name starts with "$", it holds
                    // a .dae or .wrl file, and it contains Imported.xml; otherwise nothing is
                    // added.
                    if (subDir.Name.StartsWith("$"))
                    {
                        if (found)
                        {
                            string importFilePath = Path.Combine(Path.GetDirectoryName(Path.Combine(subDir.FullName + "\\" + subDir.Name)) + "\\Imported.xml");

                            if (IsImportFileExists(importFilePath))
                            {
                                // A non-empty refObjName overrides the label built from the folder
                                // name.
                                if (string.IsNullOrEmpty(refObjName))
                                {
                                    newNode = new TreeNode(subDir.Name.Substring(1));
                                }
                                else
                                {
                                    newNode = new TreeNode(refObjName);
                                }

                                this.SetGroupedObjectPreviewImage(subDir, newNode, imageList);
                                Set3DObjectPath(subDir, newNode);
                                // Name is set after the preview and Tag steps, so both used the
                                // plain folder path; the node is then keyed by the folder name,
                                // such as "$Car".
                                newNode.Name = tvKey;
                                tn.Nodes.Add(newNode);
                            }
                        }
                    }
                }
                else
                {
                    // Substring(1) drops the first character, assumed to be "$". An empty tvKey
                    // throws ArgumentOutOfRangeException here, and the catch below swallows it.
                    if (string.IsNullOrEmpty(refObjName))
                    {
                        newNode = new TreeNode(tvKey.Substring(1));
                    }
                    else
                    {
                        newNode = new TreeNode(refObjName);
                    }

                    // A missing reference gets the fixed cross image and, with no Name set, a Tag
                    // of the missing folder's full path.
                    this.SetReferenceObjectMissingPreviewImage(newNode, imageList);
                    Set3DObjectPath(subDir, newNode);
                    tn.Nodes.Add(newNode);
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

        #region Local Methods
        /// <summary>
        /// This method is used to check whether 3d objects exists or not.
        /// </summary>
        /// <param name="dirs">DirectoryInfo object.</param>
        /// <returns>Boolean value.</returns>
        public bool IsThreeDObjectExists(DirectoryInfo dirs)
        {
            bool found = false;
            // This is a depth-first search that stops at the first hit. Exceptions from
            // GetDirectories or GetFiles are not caught here and propagate to the caller.
            DirectoryInfo[] subDirs = dirs.GetDirectories();
            foreach (var subDir in subDirs)
            {
                // Any "$" in the name marks an object folder, and such folders are not searched
                // further down.
                if (subDir.Name.Contains("$"))
                {
                    foreach (var file in subDir.GetFiles())
                    {
                        if (file.Extension.ToLower() == ".dae" || file.Extension.ToLower() == ".wrl")
                        {
                            found = true;
                            break;
                        }
                    }
                }
                else
                {
                    // The result of the recursive search replaces found, and the outer loop stops
                    // as soon as it is true.
                    found = this.IsThreeDObjectExists(subDir);
                }

                if (found)
                {
                    break;
                }
            }

            return found;
        }
        /// <summary>
        /// This method is used to check whether the import file exists or not.
        /// </summary>
        /// <param name="filePath">File path string.</param>
        /// <returns>Boolean value.</returns>
        private static bool IsImportFileExists(string filePath)
        {
            // Returns exactly what File.Exists returns for the path.
            bool found = false;
            if (File.Exists(filePath))
            {
                found = true;
            }

            return found;
        }
        /// <summary>
        /// This method is used to set the preview image.
        /// </summary>
        /// <param name="subDir">Directory Info object.</param>
        /// <param name="current">TreeNode object.</param>
        /// <param name="imageList">ImageList object.</param>
        private void SetPreviewImage(DirectoryInfo subDir, TreeNode current, ImageList imageList)
        {
            try
            {
                StringBuilder previewPath = new StringBuilder();
                string imageKey = string.Empty;
                // The key is the parent name plus the folder name, with spaces and underscores
                // removed. Example: "C:\lib\Cars\$Red_Car" gives "Cars$RedCar".
                imageKey += subDir.Parent.Name;
                imageKey += Path.GetFileNameWithoutExtension(subDir.FullName);
                imageKey = imageKey.Replace(" ", string.Empty).Replace("_", string.Empty).Trim();
                // A non-empty Name adds a subfolder to the path. Both callers here call this
                // before setting Name, so the path resolves to subDir\Preview.png.
                if (string.IsNullOrEmpty(current.Name))
                {
                    previewPath.Append(Path.Combine(subDir.FullName, "Preview.png"));
                }
                else
                {
                    previewPath.Append(Path.Combine(subDir.FullName, current.Name, "Preview.png"));
                }

                Bitmap image;
                if (File.Exists(previewPath.ToString()))
                {
                    image = new Bitmap(previewPath.ToString());
                    // A clash appends a non-negative random number, such as "Cars$RedCar1234567",
                    // so each object keeps its own thumbnail instead of reusing another's.
                    if (imageList.Images.Keys.Contains(imageKey))
                    {
                        imageKey += ran.Next().ToString();
                    }

                    imageList.Images.Add(imageKey, image.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, IntPtr.Zero));
                }
                else
                {
                    // Objects without a Preview.png all share one default key, so the default
                    // thumbnail is stored only once.
                    imageKey = "DefaultPreviewImage";
                    Stream str = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.defaultpreview.png");
                    image = new Bitmap(str);
                    if (!imageList.Images.ContainsKey(imageKey))
                    {
                        imageList.Images.Add(imageKey, image.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, IntPtr.Zero));
                    }
                    str.Close();
                }

                // Disposing the full-size bitmap releases the lock GDI+ holds on Preview.png; only
                // the thumbnail stays in the list.
                image.Dispose();
                image = null;
                current.ImageKey = imageKey;
                current.SelectedImageKey = imageKey;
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
        /// This method is used to set the reference object missing preview image.
        /// </summary>
        /// <param name="current">TreeNode object.</param>
        /// <param name="imageList">ImageList object.</param>
        private void SetReferenceObjectMissingPreviewImage(TreeNode current, ImageList imageList)
        {
            try
            {
                // One fixed key is shared by all missing references, so the cross image is added
                // once and then reused.
                string imageKey = "MissingReferenceGroupedImage";
                Stream str = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.referencecrosspreview.png");
                Bitmap image = new Bitmap(str);
                if (!imageList.Images.ContainsKey(imageKey))
                {
                    imageList.Images.Add(imageKey, image.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, IntPtr.Zero));
                }
                str.Close();
                image.Dispose();
                image = null;
                current.ImageKey = imageKey;
                current.SelectedImageKey = imageKey;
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
        /// This method is used to set grouped image object preview.
        /// </summary>
        /// <param name="subDir">Directory Info object.</param>
        /// <param name="current">TreeNode object.</param>
        /// <param name="imageList">ImageList object.</param>
        private void SetGroupedObjectPreviewImage(DirectoryInfo subDir, TreeNode current, ImageList imageList)
        {
            try
            {
                // Uses the same key, path and fallback steps as SetPreviewImage, including the
                // random suffix when the key is already taken.
                StringBuilder previewPath = new StringBuilder();
                string imageKey = string.Empty;
                imageKey += subDir.Parent.Name;
                imageKey += Path.GetFileNameWithoutExtension(subDir.FullName);
                imageKey = imageKey.Replace(" ", string.Empty).Replace("_", string.Empty).Trim();
                if (string.IsNullOrEmpty(current.Name))
                {
                    previewPath.Append(Path.Combine(subDir.FullName, "Preview.png"));
                }
                else
                {
                    previewPath.Append(Path.Combine(subDir.FullName, current.Name, "Preview.png"));
                }

                Bitmap image;
                if (File.Exists(previewPath.ToString()))
                {
                    image = new Bitmap(previewPath.ToString());
                    if (imageList.Images.Keys.Contains(imageKey))
                    {
                        imageKey += ran.Next().ToString();
                    }

                    imageList.Images.Add(imageKey, image.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, IntPtr.Zero));
                }
                else
                {
                    imageKey = "DefaultPreviewImage";
                    Stream str = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.defaultpreview.png");
                    image = new Bitmap(str);
                    if (!imageList.Images.ContainsKey(imageKey))
                    {
                        imageList.Images.Add(imageKey, image.GetThumbnailImage(Constants.PreviewImageWidth, Constants.PreviewImageHeight, null, IntPtr.Zero));
                    }
                    str.Close();
                }

                image.Dispose();
                image = null;
                current.ImageKey = imageKey;
                current.SelectedImageKey = imageKey;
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
        /// This method is used to set 3D object path.
        /// </summary>
        /// <param name="subDir">Directory Info object.</param>
        /// <param name="current">TreeNode object.</param>
        private static void Set3DObjectPath(DirectoryInfo subDir, TreeNode current)
        {
            // An empty Name stores the absolute folder path in Tag; otherwise Name is appended.
            // For example, Name "model" under "C:\lib\$Car" gives "C:\lib\$Car\model".
            if (string.IsNullOrEmpty(current.Name))
            {
                current.Tag = Path.GetFullPath(subDir.FullName);
            }
            else
            {
                current.Tag = Path.Combine(Path.GetFullPath(subDir.FullName), current.Name);
            }
        }
        #endregion
    }
}
