/*
 * xUnit tests that lay out a small library on disk with Library, join the add-in through Host and
 * check what the browser's hierarchical and flat views build from the files. A folder named
 * "$name" holding name.dae and Imported.xml is listed as an object, and other folders are listed
 * as folders. Each test reads the views only after Host has pumped messages. The inner using
 * disposes Host before Library, so the browser is uninitialized before the temp folder is deleted.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.LibraryBrowser;
using Xunit;

public class BrowsingTests
{
    [Fact]
    public void TheHierarchicalViewListsFoldersAndObjectsAndKeepsTheExpandStateOnReload()
    {
        using (Library library = new Library())
        {
            string car = library.Object("torneTec/Vehicles", "Car");
            // The blank 8x8 PNG saved as Preview.png in Car's folder gives Car its own preview
            // image. Oak gets none, so it falls back to DefaultPreviewImage.
            new Bitmap(8, 8).Save(Path.Combine(car, "Preview.png"), ImageFormat.Png);
            library.Object("customer/Trees", "Oak");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                // The torneTec root comes first and the customer root second, and only the
                // torneTec one is marked read-only.
                Assert.Equal("torneTec Objects (Read-only)", host.Tree.Nodes[0].Text);
                Assert.Equal("Customer Objects", host.Tree.Nodes[1].Text);
                // With one text, Expand returns the root node itself, so its children are the
                // first level of folders. The "$Car" folder is not listed as a folder of its own.
                TreeNode vehicles = host.Expand("torneTec Objects (Read-only)");
                Assert.Equal(new[] { "Vehicles" }, Host.Texts(vehicles.Nodes));
                TreeNode carNode = host.Expand("torneTec Objects (Read-only)", "Vehicles").Nodes[0];
                Assert.Equal("Car", carNode.Text);
                // Tag and Name together give the full path of the object's .dae file, which is the
                // path a drag hands to the host.
                Assert.Equal(Path.Combine(car, "Car.dae"), Path.Combine((string)carNode.Tag, carNode.Name));
                // The preview's image key joins the parent folder's name and the object's name
                // with "$".
                Assert.Equal("Vehicles$Car", carNode.ImageKey);
                Assert.Equal("DefaultPreviewImage", host.Expand("Customer Objects", "Trees").Nodes[0].ImageKey);
                // The preview is loaded into the tree's ImageList under that key, so the node's
                // ImageKey resolves to it.
                Assert.True(host.Tree.ImageList.Images.ContainsKey("Vehicles$Car"));

                // Refresh rebuilds the tree, but the Vehicles node expanded above must still be
                // expanded, with its Car child rebuilt.
                host.Browser.RefreshLibraryBrowser();
                Assert.True(host.Tree.Nodes[0].Nodes[0].IsExpanded);
                Assert.Equal("Car", host.Tree.Nodes[0].Nodes[0].Nodes[0].Text);
            }
        }
    }

    [Fact]
    public void AGroupedObjectListsItsReferencesAndMarksTheMissingOne()
    {
        using (Library library = new Library())
        {
            library.Object("customer/Trees", "Oak");
            library.Object("customer/Trees", "Pine");
            // An object under a folder named "Grouped Objects" is read as a group whose .dae
            // refers to other objects.
            string pair = library.Object("customer/Grouped Objects", "Pair");
            // The three instance_node urls point into the customer root through the
            // %Customer_Objects% placeholder, and no folder exists for $Gone. The DsObject
            // attributes ref1_name and ref3_name give display names for the references with sid
            // ref1 and ref3.
            File.WriteAllText(Path.Combine(pair, "Pair.dae"),
                "<COLLADA xmlns:dsattr='urn:dsattr'>\n" +
                "<instance_node url='%Customer_Objects%/Trees/$Oak/Oak.dae' sid='ref1'/>\n" +
                "<instance_node url='%Customer_Objects%/Trees/$Gone/Gone.dae' sid='ref2'/>\n" +
                "<instance_node url='%Customer_Objects%/Trees/$Pine/Pine.dae' sid='ref3'/>\n" +
                "<dsattr:DsObject><Attribute name='ref1_name'><Value>Big Oak</Value><Type>String</Type></Attribute>" +
                "<Attribute name='ref3_name'><Value>Tall Pine</Value></Attribute></dsattr:DsObject>\n" +
                "</COLLADA>");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                TreeNode group = host.Expand("Customer Objects", "Grouped Objects").Nodes[0];
                Assert.Equal("Pair", group.Text);
                // One of the three references cannot be found, so the group node itself gets the
                // missing-group image.
                Assert.Equal("MissingGroupedImage", group.ImageKey);
                // A reference with a "_name" attribute shows that name, while Gone, which has
                // none, shows the object name taken from its url. Texts sorts its result, so this
                // order is not the node order.
                Assert.Equal(new[] { "Big Oak", "Gone", "Tall Pine" }, Host.Texts(group.Nodes));
                Assert.NotEqual("MissingReferenceGroupedImage", group.Nodes[0].ImageKey);
                // Nodes[1] has to be the reference to $Gone, the only one without a folder on
                // disk.
                Assert.Equal("MissingReferenceGroupedImage", group.Nodes[1].ImageKey);
            }
        }
    }

    [Fact]
    public void F7AndTheContextMenuSwitchBetweenTheHierarchicalAndTheFlatView()
    {
        using (Library library = new Library())
        {
            library.Object("torneTec/Vehicles", "Car");
            library.Object("customer/Trees/Leafy", "Oak");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                // Host.Key raises OnKeyDown on the tree and then pumps 100 ms.
                host.Key(host.Tree, Keys.F7);
                Assert.True(host.Control.LibBrowserFlatView.Visible);
                Assert.False(host.Tree.Visible);
                // The flat view lists the objects of both roots without their folders, including
                // Oak from the nested Leafy folder.
                Assert.Equal(new[] { "Car", "Oak" }, Host.Texts(host.Control.LibBrowserFlatView.Nodes));

                // The context menu item switches back to the hierarchical view and hides the flat
                // one.
                host.Control.ContextMenuBrowserView.PerformClick();
                Assert.True(host.Tree.Visible);
                Assert.False(host.Control.LibBrowserFlatView.Visible);
            }
        }
    }

    [Fact]
    public void OnlyAFolderWithAMatchingDaeAndImportedXmlIsAnObjectAndOneWithoutADaeIsDeleted()
    {
        using (Library library = new Library())
        {
            library.Object("torneTec/Things", "Good");
            // Renaming the .dae to Other.dae breaks the match with the folder's name, so Mismatch
            // is not an object.
            string mismatch = library.Object("torneTec/Things", "Mismatch");
            File.Move(Path.Combine(mismatch, "Mismatch.dae"), Path.Combine(mismatch, "Other.dae"));
            string unimported = library.Object("torneTec/Things", "Unimported");
            // Without Imported.xml, Unimported is not listed either.
            File.Delete(Path.Combine(unimported, "Imported.xml"));
            string empty = library.Folder("torneTec/Things/$Empty");
            // A folder tree that holds no object does not appear, so "Plain" is missing from the
            // root's children.
            library.Folder("torneTec/Plain/Folder");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                Assert.Equal(new[] { "Things" }, Host.Texts(host.Expand("torneTec Objects (Read-only)").Nodes));
                Assert.Equal(new[] { "Good" }, Host.Texts(host.Expand("torneTec Objects (Read-only)", "Things").Nodes));
                // Building the view deletes a "$" folder that has no .dae at all from disk.
                Assert.False(Directory.Exists(empty));
                // Mismatch still has a .dae, so its folder stays on disk although it is not
                // listed.
                Assert.True(Directory.Exists(mismatch));
            }
        }
    }

    [Fact]
    public void RefreshShowsObjectsAddedOnDiskAndViewModeSwitchesTheView()
    {
        using (Library library = new Library())
        {
            library.Object("torneTec/Vehicles", "Car");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                // Vehicles is expanded before Bus is written, so after the refresh the rebuilt
                // expanded node lists the new object.
                host.Expand("torneTec Objects (Read-only)", "Vehicles");
                library.Object("torneTec/Vehicles", "Bus");
                host.Browser.RefreshLibraryBrowser();
                Assert.Equal(new[] { "Bus", "Car" }, Host.Texts(host.Tree.Nodes[0].Nodes[0].Nodes));

                // Setting ViewMode switches the visible view as F7 does, and the getter reports
                // the new mode.
                host.Browser.ViewMode = BrowserMode.Flat;
                Assert.Equal(BrowserMode.Flat, host.Browser.ViewMode);
                Assert.True(host.Control.LibBrowserFlatView.Visible);
                Assert.Equal(new[] { "Bus", "Car" }, Host.Texts(host.Control.LibBrowserFlatView.Nodes));
            }
        }
    }
}
