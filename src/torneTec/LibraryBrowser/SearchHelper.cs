/*
 * Supplies search support for the library browser. It prunes empty folder nodes from a filtered
 * tree and keeps a capped, newest-first search history in both a string list and a combo box. It
 * also fills the combo box with keywords read from XML files and builds autocomplete lists of
 * object names and keywords from the library folders. An object name comes from a folder whose
 * name starts with "$" and that holds a .dae or .wrl file of the same name; keywords are the text
 * of Keyword elements. Most methods swallow their exceptions, while the XML readers report the
 * failing file path through MessageManager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using torneTec.Messages;
using torneTec.LibraryBrowser.Messages;

namespace torneTec.LibraryBrowser
{
    public class SearchHelper
    {


        #region Search methods
        private int customerdSPACEObjectsNodeIndex = -1;

        /// <summary>
        /// Filter 3D Objects
        /// </summary>
        /// <param name="nodes"></param>
        public void Filter3DObjects(TreeNodeCollection nodes)
        {
            try
            {
                // Walks backwards so that removing nodes[i] does not shift the indexes still to be
                // visited.
                for (int i = nodes.Count - 1; i >= 0; i--)
                {
                    // Children are pruned first, so a folder whose children were all removed has
                    // no descendants by the time its own removal test runs.
                    if (nodes[i].GetNodeCount(true) > 0)
                    {
                        nodes[i].Expand();
                        this.Filter3DObjects(nodes[i].Nodes);
                    }
                    // Only folder nodes (Name "Parent") left with no descendants are dropped, and
                    // the two root folders are kept even when empty. Example: Parent node A
                    // holding only an empty Parent node B loses B in the recursive call, and then
                    // A is removed here as well.
                    if (nodes[i].GetNodeCount(true) == 0 && nodes[i].Name.Equals("Parent") && (!nodes[i].Text.Equals("Customer Objects")) &&
                        (!nodes[i].Text.Equals("torneTec Objects (Read-only)")))
                    {
                        nodes[i].Remove();
                    }
                }
            }
            catch (NullReferenceException){ }
            catch (Exception){ }
        }

        /// <summary>
        /// Adding recent searches
        /// </summary>
        /// <param name="cmbSearch"></param>
        /// <param name="recentSearchedCollection"></param>
        public void AddRecentSearches(ComboBox cmbSearch, List<string> recentSearchedCollection)
        {
            try
            {
                // Trimming only rejects blank input; the untrimmed text is what gets stored, and
                // text already in the combo box is not added again.
                if (!String.IsNullOrEmpty(cmbSearch.Text.Trim()) && !cmbSearch.Items.Contains(cmbSearch.Text))
                {
                    // Below the history limit the text goes to the front of both the list and the
                    // combo box, so index 0 holds the newest search.
                    if (recentSearchedCollection.Count < Constants.TotalCountOfHistoryItems)
                    {
                        if (!recentSearchedCollection.Contains(cmbSearch.Text))
                        {
                            recentSearchedCollection.Insert(0, cmbSearch.Text);
                            cmbSearch.Items.Insert(0, cmbSearch.Text);
                        }
                    }
                    else
                    {
                        if (!cmbSearch.Items.Contains(cmbSearch.Text))
                        {
                            // At the limit the oldest entry is dropped from the end of the list
                            // before the new one is inserted at the front.
                            recentSearchedCollection.RemoveAt(recentSearchedCollection.Count - 1);

                            // The combo box can hold fewer or more items than the history list;
                            // when it holds more, the item at the last history position is removed
                            // so that entries after the history positions stay.
                            if (cmbSearch.Items.Count < Constants.TotalCountOfHistoryItems)
                                cmbSearch.Items.RemoveAt(cmbSearch.Items.Count - 1);
                            else
                                cmbSearch.Items.RemoveAt(Constants.TotalCountOfHistoryItems - 1);

                            if (!recentSearchedCollection.Contains(cmbSearch.Text))
                            {
                                recentSearchedCollection.Insert(0, cmbSearch.Text);
                                cmbSearch.Items.Insert(0, cmbSearch.Text);
                            }
                        }
                    }
                }
            }
            catch (NullReferenceException){}
            catch (Exception){}
        }

        /// <summary>
        /// Adding suggestion for objectnames for rapid search
        /// </summary>
        /// <param name="cmbSearch"></param>
        /// <param name="recentSearchedCollection"></param>
        internal void ShowObjectNames(ComboBox cmbSearch, List<string> recentSearchedCollection)
        {
            // Counts only items actually inserted, so entries already in the combo box do not use
            // up the limit.
            int count = 0;
            // The list is newest-first; reversing it and inserting each entry at index 0 leaves
            // the newest on top of the combo box. When more entries qualify than the limit, the
            // ones nearer the end of the caller's list are the ones inserted.
            recentSearchedCollection.Reverse();
            foreach (string filterToken in recentSearchedCollection)
            {
                if (count < Constants.TotalCountOfHistoryItems)
                {
                    if (!cmbSearch.Items.Contains(filterToken))
                    {
                        count++;
                        cmbSearch.Items.Insert(0, filterToken);
                    }
                }
            }
            // Puts the caller's list back in its original order, since it was reversed in place.
            recentSearchedCollection.Reverse();
        }

        /// <summary>
        /// Hiding other search keywords from the combobox
        /// </summary>
        /// <param name="cmbSearch"></param>
        /// <param name="recentSearchedCollection"></param>
        internal void RemoveObjectNames(ComboBox cmbSearch, List<string> recentSearchedCollection)
        {
            try
            {
                if (recentSearchedCollection != null && recentSearchedCollection.Count > 0 && cmbSearch.Items.Count > 0)
                {
                    for (int i = 0; i < recentSearchedCollection.Count; i++)
                    {
                        // Removing an item the combo box does not hold does nothing, so history
                        // entries that are not shown are passed over.
                        cmbSearch.Items.Remove(recentSearchedCollection[i]);
                    }
                }
            }
            catch (IndexOutOfRangeException) { }
            catch (Exception) { }
        }

        /// <summary>
        /// Adding suggestion for keywords for rapid search
        /// </summary>
        /// <param name="cmbSearch"></param>
        /// <param name="seperatorRequired"></param>
        /// <param name="keywordPaths"></param>
        internal void AddAndShowKeywords(ComboBox cmbSearch, bool seperatorRequired, List<string> keywordPaths)
        {
            // The keyword list is static and shared by every SearchHelper, so it is replaced on
            // each call; otherwise keywords from an earlier call would be shown again.
            keywords = new List<string>();
            ReadKeywordsXML(cmbSearch, seperatorRequired, keywordPaths);
        }

        /// <summary>
        /// Hiding other search keywords from the combobox
        /// </summary>
        /// <param name="cmbSearch"></param>
        /// <param name="keywordnodes"></param>
        internal void RemoveKeywords(ComboBox cmbSearch, List<string> keywordnodes)
        {
            try
            {
                if (keywordnodes != null && keywordnodes.Count > 0 && cmbSearch.Items.Count > 0)
                {
                    // The separator is removed together with the keywords it introduced, and its
                    // text must match the one ReadKeywordsXML adds.
                    cmbSearch.Items.Remove("- - - - Keywords - - - -");

                    foreach (string keyword in keywordnodes)
                    {
                        cmbSearch.Items.Remove(keyword);
                    }
                }
            }
            catch (IndexOutOfRangeException) { }
            catch (Exception) { }
        }

        /// <summary>
        /// Get suggestions for object names while rapid search
        /// </summary>
        /// <param name="fPaths"></param>
        /// <param name="aCompleteCollection"></param>
        internal void GetSuggesstionForObjectNames(string[] fPaths, AutoCompleteStringCollection aCompleteCollection)
        {
            try
            {
                DirectoryInfo subDir;
                DirectoryInfo[] subDirs;
                foreach (string fPath in fPaths)
                {
                    // Missing root paths are skipped; an exception on any path, such as an access
                    // error while listing its folders, ends the whole walk silently.
                    if (Directory.Exists(fPath))
                    {
                        subDir = new DirectoryInfo(fPath);
                        subDirs = subDir.GetDirectories();
                        foreach (DirectoryInfo item in subDirs)
                        {
                            // CheckObjectNameImmediateFolderSettings calls back into this method
                            // for each folder that has subfolders, so the two methods together
                            // walk the whole folder tree depth-first.
                            this.CheckObjectNameImmediateFolderSettings(aCompleteCollection, item);
                        }
                    }
                }
            }
            catch (NullReferenceException) { }
            catch (FileNotFoundException) { }
            catch (UnauthorizedAccessException) { }
            catch (Exception) { }
        }

        /// <summary>
        /// Immediate folder settings.
        /// </summary>
        /// <param name="aCompleteCollection">
        /// Auto complete string collection.
        /// </param>
        /// <param name="subDir">
        /// Sub directory.
        /// </param>
        private bool CheckObjectNameImmediateFolderSettings(AutoCompleteStringCollection aCompleteCollection, DirectoryInfo subDir)
        {
            // Returns true when a "$" folder passed the parent check, whether or not a matching
            // file was found, or when access was denied; otherwise it returns false.
            bool ret = false;
            try
            {
                // Subfolders are searched before this folder's own test, so folders nested inside
                // "$" folders are still visited.
                DirectoryInfo[] subDirs = subDir.GetDirectories();
                if (subDirs.Length > 0)
                {
                    string[] dirPath = { subDir.FullName };
                    this.GetSuggesstionForObjectNames(dirPath, aCompleteCollection);
                }

                if (subDir.Name.StartsWith("$"))
                {
                    if (!aCompleteCollection.Contains(subDir.Name))
                    {
                        // A "$" folder directly inside another "$" folder is not offered as an
                        // object name.
                        if (!subDir.Parent.Name.StartsWith("$"))
                        {
                            foreach (FileInfo fInfo in subDir.GetFiles())
                            {
                                // Example: a folder "$Wheel" under a plain folder, holding
                                // "Wheel.dae", adds "Wheel". The extension test ignores case, but
                                // the name comparison does not, so "wheel.dae" would not match.
                                if (fInfo.Extension.ToLower() == ".dae" || fInfo.Extension.ToLower() == ".wrl")
                                {
                                    string fName = fInfo.Name.Replace(fInfo.Extension, string.Empty);
                                    string sName = subDir.Name.Substring(1);
                                    if (sName.Equals(fName))
                                    {
                                        aCompleteCollection.Add(subDir.Name.Substring(1));
                                        // One matching model file is enough, and the rest of the
                                        // folder is not scanned.
                                        break;
                                    }
                                }
                            }
                            ret = true;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException) { ret = true; }
            catch (Exception) { ret = false; }
            return ret;
        }

        /// <summary>
        /// Get suggestions for keywords while rapid search
        /// </summary>
        /// <param name="fPaths"></param>
        /// <param name="aCompleteCollection"></param>
        internal void GetSuggesstionForKeywords(string[] fPaths, AutoCompleteStringCollection aCompleteCollection)
        {
            // Holds the path being read so that the error message can name the file that failed;
            // one failure ends processing of all remaining files.
            string filePath = string.Empty;
            try
            {
                foreach (string fPath in fPaths)
                {
                    filePath = fPath;
                    if (File.Exists(fPath))
                    {
                        // A null XmlResolver keeps the reader from fetching external DTDs or
                        // entities.
                        using (XmlReader reader = new XmlTextReader(fPath) { XmlResolver = null })
                        {
                            while (reader.Read())
                            {
                                // Each pass moves to the next Keyword element and reads its text.
                                // At the end of the document ReadString yields an empty string,
                                // which the emptiness test skips, and the next Read returns false.
                                reader.ReadToFollowing("Keyword");
                                string currentKeyWord = reader.ReadString();
                                if (!String.IsNullOrEmpty(currentKeyWord))
                                {
                                    if (!aCompleteCollection.Contains(currentKeyWord))
                                    {
                                        aCompleteCollection.Add(currentKeyWord);
                                    }
                                }
                            }
                            reader.Close();
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_XML_ERROR(filePath));
            }
            catch (XmlException)
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_XML_ERROR(filePath));
            }
            catch (Exception)
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_XML_ERROR(filePath));
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Static, so it is shared by all instances; it stays null until AddAndShowKeywords first
        /// assigns it, and ReadKeywordsXML depends on that assignment.
        /// </summary>
        private static List<String> keywords;
        private static void ReadKeywordsXML(ComboBox cmbSearch, bool seperatorRequired, List<string> keywordPaths)
        {
            // Holds the path being read so that the error message can name it. One failing file
            // stops the files after it, while items already added to the combo box stay.
            string filePath = string.Empty;
            try
            {
                // This flag records that the first existing file has been handled, so the
                // separator is added, or the combo box cleared, only once per call.
                bool isSeperatorRequired = false;
                foreach (string fPath in keywordPaths)
                {
                    filePath = fPath;
                    if (File.Exists(fPath))
                    {
                        if (seperatorRequired)
                        {
                            if (!isSeperatorRequired)
                            {
                                cmbSearch.Items.Add("- - - - Keywords - - - -");
                                isSeperatorRequired = true;
                            }
                        }
                        else
                        {
                            if (!isSeperatorRequired)
                            {
                                // Without a separator the keywords replace everything in the combo
                                // box, history entries included.
                                cmbSearch.Items.Clear();
                                isSeperatorRequired = true;
                            }
                        }
                        using (XmlReader reader = new XmlTextReader(fPath) { XmlResolver = null })
                        {
                            while (reader.Read())
                            {
                                reader.ReadToFollowing("Keyword");
                                string currentKeyWord = reader.ReadString();
                                // Keywords are collected across all files of the call, with
                                // duplicates and empty text left out.
                                if (!String.IsNullOrEmpty(currentKeyWord) && !keywords.Contains(currentKeyWord))
                                {
                                    keywords.Add(currentKeyWord);
                                }
                            }
                            reader.Close();
                        }
                        // Because the list accumulates, keywords from earlier files are offered
                        // again after each later file, and the Contains check stops them from
                        // being added twice.
                        foreach (string keyWord in keywords)
                        {
                            if (!cmbSearch.Items.Contains(keyWord))
                                cmbSearch.Items.Add(keyWord);
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_XML_ERROR(filePath));
            }
            catch (XmlException)
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_XML_ERROR(filePath));
            }
            catch (Exception)
            {
                MessageManager.Instance.Submit(new IDS_LIBRARYBROWSER_XML_ERROR(filePath));
            }
        }

        /// <summary>
        /// This method can be used to check whether the search key exits or not in the Imported.XML.
        /// </summary>
        /// <param name="searchKey">Search key</param>
        /// <param name="folderPath">Folder path for the object.</param>
        /// <returns>If the searchKey is exits in the keyword, then the 
        /// return value will be considered as true otherwise false.</returns>
        public bool IsKewordsExists(string searchKey, string folderPath)
        {
            bool isKeywordExists = false;

            try
            {
                // Path.GetFileName returns the last path segment, so a folder path that ends in a
                // separator gives an empty name and the result is false.
                string dirName = Path.GetFileName(folderPath);
                if (dirName.StartsWith("$"))
                {
                    // Only "$" object folders are searched, in their Imported.xml. Example:
                    // folderPath "Lib\$Wheel" with searchKey "whe" matches the keyword "Wheel",
                    // because both sides are lower-cased and a substring is enough.
                    string currentFileName = folderPath + @"\" + "Imported.xml";
                    if (File.Exists(currentFileName))
                    {
                        using (XmlReader reader = new XmlTextReader(currentFileName) { XmlResolver = null })
                        {
                            while (reader.Read())
                            {
                                reader.ReadToFollowing("Keyword");
                                string currentKeyWord = reader.ReadString();
                                if (currentKeyWord.ToLower().Contains(searchKey.ToLower()))
                                {
                                    isKeywordExists = true;
                                    // The first matching keyword decides the result, and the rest
                                    // of the file is not read.
                                    break;
                                }
                            }
                            reader.Close();
                        }
                    }
                }
            }
            catch (FileNotFoundException) { } 
            catch (XmlException) { }
            catch (Exception) { }

            // Any exception, such as one from a null search key, leaves the result false.
            return isKeywordExists;
        }

        #endregion
    }
}
