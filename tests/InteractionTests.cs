/*
 * xUnit tests that drive the browser as a user would, checking the tooltip's timing and drawing,
 * multi-selection, left and right drags onto a drop target, and the help request. Hover and help
 * events are raised through the controls' own On... methods. Clicks, Ctrl and drags go through
 * User as XTest events to the X server, so these tests need an X display. Every screen point is
 * computed from node bounds on the test thread before User.Do sends the events from another thread
 * while this one pumps messages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.ServiceProvider;
using torneTec.LibraryBrowser;
using Xunit;

public class InteractionTests
{
    /// <summary>
    /// A drop target beside the browser, as MotionDesk's scene: collects the paths dropped on it.
    /// </summary>
    private static Panel Scene(Host host, List<string> dropped)
    {
        // At x 400 the panel lies right of the browser control, which Host sizes to 300 wide, and
        // inside the 700-wide window.
        Panel scene = new Panel { Location = new Point(400, 0), Size = new Size(250, 500), AllowDrop = true };
        scene.DragEnter += (s, e) => e.Effect = DragDropEffects.Copy;
        // The data is read as the List<string> of .dae paths that the browser puts on a drag.
        scene.DragDrop += (s, e) => dropped.AddRange((List<string>)e.Data.GetData(typeof(List<string>)));
        host.Window.Controls.Add(scene);
        return scene;
    }

    [Fact]
    public void RestingOnAnObjectForTwoSecondsShowsItsTooltipAndOnAFolderNone()
    {
        using (Library library = new Library())
        {
            string car = library.Object("torneTec/Vehicles", "Car");
            using (Bitmap red = new Bitmap(16, 16))
            {
                Graphics.FromImage(red).Clear(Color.Red);
                red.Save(Path.Combine(car, "ToolTip.png"));
            }
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                // This parks the real pointer outside the 700x600 window at the screen's origin,
                // so real mouse events don't disturb the hover raised next.
                User.Do(() => User.MoveTo(new Point(1000, 900)));
                TreeNode vehicles = host.Expand("torneTec Objects (Read-only)", "Vehicles");
                Host.Raise(host.Tree, "OnNodeMouseHover", new TreeNodeMouseHoverEventArgs(vehicles.Nodes[0]));
                // After 1.5 s of hovering, the tooltip has no image yet. After 0.8 s more, 2.3 s
                // in all, it has one, so the delay lies between the two.
                Host.Pump(1500);
                Assert.Null(((BrowserTooltip)Host.Field(host.Control, "browserTooltip")).ImageFilePath);
                Host.Pump(800);
                BrowserTooltip tooltip = (BrowserTooltip)Host.Field(host.Control, "browserTooltip");
                Assert.Equal(car, tooltip.ImageFilePath);
                // The file name is given without its extension, while the path is the object's
                // folder.
                Assert.Equal("ToolTip", tooltip.ImageFileName);
                Assert.True(tooltip.Active);
                using (Bitmap drawn = new Bitmap(256, 256))
                {
                    Host.Raise(tooltip, "OnDraw", new DrawToolTipEventArgs(Graphics.FromImage(drawn), host.Tree, host.Tree, new Rectangle(0, 0, 256, 256), "Car", Color.White, Color.Black, host.Tree.Font));
                    // A red centre pixel shows that the red 16x16 tooltip image covers the centre
                    // of the 256x256 drawing bounds.
                    Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel(128, 128).ToArgb());
                }

                Host.Raise(host.Tree, "OnNodeMouseHover", new TreeNodeMouseHoverEventArgs(vehicles));
                // Hovering over a folder for the same 2.3 s leaves the tooltip inactive.
                Host.Pump(2300);
                Assert.False(((BrowserTooltip)Host.Field(host.Control, "browserTooltip")).Active);
            }
        }
    }

    [Fact]
    public void OnceDropAndMultiSelectAreOnCtrlClickedObjectsAreDraggedTogether()
    {
        using (Library library = new Library())
        {
            string car = library.Object("torneTec/Vehicles", "Car");
            string oak = library.Object("customer/Trees", "Oak");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                List<string> dropped = new List<string>();
                Panel scene = Scene(host, dropped);
                host.Browser.ViewMode = BrowserMode.Flat;
                TreeView flat = host.Control.LibBrowserFlatView;
                // These points are read here on the UI thread, because the steps in User.Do run on
                // another thread.
                Point carAt = User.At(flat, flat.Nodes[0]), oakAt = User.At(flat, flat.Nodes[1]), sceneAt = scene.PointToScreen(new Point(50, 50));
                User.Do(() => User.Drag(carAt, sceneAt, 1));
                // Drop is not yet enabled, so a drag onto the scene delivers nothing.
                Assert.Empty(dropped);

                ((ILibraryBrowserSettings)new ServiceProvider().GetService(typeof(ILibraryBrowserSettings).GUID)).LibraryBrowserSettings(true, true);
                // Button 1 is the left mouse button in X. Car is clicked, then Oak is
                // Ctrl+clicked, and dragging Oak carries both.
                User.Do(() =>
                {
                    User.Click(carAt, 1);
                    User.ControlKey(true);
                    User.Click(oakAt, 1);
                    User.ControlKey(false);
                    User.Drag(oakAt, sceneAt, 1);
                });
                // The dropped paths are sorted so that the order of the drop does not matter.
                Assert.Equal(new[] { Path.Combine(oak, "Oak.dae"), Path.Combine(car, "Car.dae") }, dropped.OrderBy(p => p));
                // A left-button drag is reported as not made with the right button.
                Assert.False(host.Browser.IsRightMouseButtonClickedOnDrag());
            }
        }
    }

    [Fact]
    public void ARightClickKeepsASelectionThatHoldsTheNodeElseSelectsItAloneAndARightDragIsTold()
    {
        using (Library library = new Library())
        {
            library.Object("customer/Trees", "Oak");
            string pine = library.Object("customer/Trees", "Pine");
            library.Object("customer/Trees", "Yew");
            using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
            {
                List<string> dropped = new List<string>();
                Panel scene = Scene(host, dropped);
                // This enables drop and multi-select directly on the browser, where the previous
                // test went through the service registry.
                host.Browser.LibraryBrowserSettings(true, true);
                TreeViewMultiSelect tree = host.Tree;
                TreeNodeCollection trees = host.Expand("Customer Objects", "Trees").Nodes;
                Point oakAt = User.At(tree, Host.Node(trees, "Oak")), pineAt = User.At(tree, Host.Node(trees, "Pine")), yewAt = User.At(tree, Host.Node(trees, "Yew"));
                User.Do(() =>
                {
                    User.Click(oakAt, 1);
                    User.ControlKey(true);
                    User.Click(pineAt, 1);
                    User.ControlKey(false);
                    // Button 3 is the right mouse button in X. Pine already belongs to the
                    // selection of Oak and Pine, so the right click keeps both selected.
                    User.Click(pineAt, 3);
                });
                // The right click opened the context menu, which is closed before the next check
                // and the next events.
                host.Control.m_ContextMenuStrip.Close();
                Assert.Equal(2, tree.SelNodes.Count);

                // Yew is not in the selection, so a right click on it selects Yew alone.
                User.Do(() => User.Click(yewAt, 3));
                host.Control.m_ContextMenuStrip.Close();
                Assert.Equal(new[] { "Yew" }, tree.SelNodes.Keys.Cast<TreeNode>().Select(n => n.Text));

                // After that click Pine is not selected, so this right drag delivers only Pine's
                // path.
                User.Do(() => User.Drag(pineAt, scene.PointToScreen(new Point(50, 50)), 3));
                Assert.Equal(new[] { Path.Combine(pine, "Pine.dae") }, dropped);
                // The browser remembers that the last drag was made with the right button.
                Assert.True(host.Browser.IsRightMouseButtonClickedOnDrag());
            }
        }
    }

    [Fact]
    public void HelpInTheBrowserAsksTheHostForItsHelpContext()
    {
        using (Library library = new Library())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            // A help request on the control makes the add-in call DisplayHelp on the host's
            // component. The HelpComponent proxy writes the context to standard output, which
            // Host.Output captures.
            string output = Host.Output(() => Host.Raise(host.Control, "OnHelpRequested", new HelpEventArgs(Point.Empty)));
            Assert.Contains("Help context 29400", output);
        }
    }
}
