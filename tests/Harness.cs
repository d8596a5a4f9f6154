// What the tests share: a small library in a temp folder, the add-in joined as the MotionDesk stand-in joins it, and
// the user's input, raised through the controls' own handlers or, for mouse and keyboard, through the X server (XTest).
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MotionDesk;
using torneTec.Common.ServiceProvider;
using torneTec.Common.UserData;
using torneTec.LibraryBrowser;
using torneTec.MotionDesk.LibraryBrowser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal sealed class Library : IDisposable
{
    /// <summary>
    /// A new GUID gives every Library its own folder, so runs never share files.
    /// </summary>
    public readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "library" + Guid.NewGuid().ToString("N"))).FullName;

    public Library()
    {
        // These process-wide variables are overwritten by each new Library, so only one Library
        // can be in use at a time.
        Environment.SetEnvironmentVariable("TORNETEC_OBJECTS_LOCATION", Folder("torneTec"));
        Environment.SetEnvironmentVariable("CUSTOMER_OBJECTS_LOCATION", Folder("customer"));
    }

    public string TorneTec
    {
        get { return Path.Combine(Root, "torneTec"); }
    }

    public string Customer
    {
        get { return Path.Combine(Root, "customer"); }
    }

    public string Folder(params string[] names)
    {
        return Directory.CreateDirectory(Path.Combine(Root, Path.Combine(names))).FullName;
    }

    /// <summary>
    /// A 3D object in the folder (below the library's root): $name with name.dae and Imported.xml holding the keywords.
    /// </summary>
    public string Object(string folder, string name, params string[] keywords)
    {
        // An object folder is the name prefixed with "$" and holds name.dae; with no keywords,
        // Imported.xml is just "<Imported></Imported>".
        folder = Folder(folder, "$" + name);
        File.WriteAllText(Path.Combine(folder, name + ".dae"), "<COLLADA/>");
        File.WriteAllText(Path.Combine(folder, "Imported.xml"), "<Imported>" + string.Concat(keywords.Select(k => "<Keyword>" + k + "</Keyword>")) + "</Imported>");
        return folder;
    }

    public void Dispose()
    {
        Directory.Delete(Root, true);
    }
}

internal sealed class Host : IDisposable
{
    public readonly MotionDeskLibraryBrowser Browser = new MotionDeskLibraryBrowser();
    public readonly UserDataManager UserData;
    public readonly Form Window = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(700, 600) };
    public readonly BrowserControl Control;

    public Host(string userDataFile)
    {
        UserData = new UserDataManager(userDataFile);
        // The registry is static, so this replaces the previous Host's manager. It is registered
        // before Initialize, the same order the MotionDesk window uses.
        new ServiceProvider().RegisterService(UserData, typeof(IDSUserDataManager).GUID);
        Browser.Initialize(new MotionDeskApplication());
        Control = Browser.GetCurrentBrowserControl();
        Window.Controls.Add(Control);
        Window.Show();
        Browser.SetWindowSize(300, 560);
        // Gives the window 700 ms to handle its queued messages before the test inspects the
        // controls.
        Pump(700);
    }

    public TreeViewMultiSelect Tree
    {
        get { return Control.LibBrowserHirarchicalView; }
    }

    /// <summary>
    /// Expands the hierarchical view along the texts and returns the last node.
    /// </summary>
    public TreeNode Expand(params string[] texts)
    {
        TreeNodeCollection nodes = Tree.Nodes;
        TreeNode node = null;
        foreach (string text in texts)
        {
            // Single throws when no node or more than one node has the text, which fails the test.
            node = Node(nodes, text);
            node.Expand();
            nodes = node.Nodes;
        }
        return node;
    }

    public static TreeNode Node(TreeNodeCollection nodes, string text)
    {
        return nodes.Cast<TreeNode>().Single(n => n.Text == text);
    }

    /// <summary>
    /// The texts of the nodes in order of the texts: folders are listed in the file system's order.
    /// </summary>
    public static string[] Texts(TreeNodeCollection nodes)
    {
        // Ordinal order puts upper case before lower case, so "Zebra" sorts before "apple".
        return nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray();
    }

    public void Search(string text)
    {
        Raise(Control.cmbsearch, "OnKeyDown", new KeyEventArgs(Keys.A));
        Control.cmbsearch.Text = text;
        Pump(700);
    }

    public void Key(Control control, Keys key)
    {
        Raise(control, "OnKeyDown", new KeyEventArgs(key));
        Pump(100);
    }

    public void Click(string control)
    {
        Raise((Control)Field(Control, control), "OnClick", EventArgs.Empty);
        Pump(700);
    }

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// Raises an event through the component's own On... method, as its window would.
    /// </summary>
    public static void Raise(object target, string method, EventArgs e)
    {
        Type type = target.GetType();
        // The parameter type must be exactly e's runtime type, for example KeyEventArgs for
        // OnKeyDown. The loop climbs the base types until one of them yields such a method.
        while (type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null) == null)
        {
            type = type.BaseType;
        }
        type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
    }

    public static void Pump(int milliseconds)
    {
        DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
        // A do-while always pumps at least once, even for 0 ms, and each pass sleeps 10 ms.
        do
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        while (DateTime.Now < until);
    }

    /// <summary>
    /// Reports what the action writes to standard error (the message infrastructure) and to standard output.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter error = Console.Error, output = Console.Out;
        StringWriter writer = new StringWriter();
        // Both streams go into one writer, so their lines keep the order in which they were
        // written.
        Console.SetError(writer);
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
            Console.SetOut(output);
        }
        return writer.ToString();
    }

    public void Dispose()
    {
        Browser.Uninitialize();
        Window.Dispose();
    }
}

/// <summary>
/// The user's mouse and keyboard: XTest events to the X server, sent from another thread while this one pumps messages.
/// </summary>
internal static class User
{
    [DllImport("libX11.so.6")]
    private static extern IntPtr XOpenDisplay(IntPtr name);

    [DllImport("libX11.so.6")]
    private static extern int XFlush(IntPtr display);

    [DllImport("libX11.so.6")]
    private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);

    [DllImport("libXtst.so.6")]
    private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);

    [DllImport("libXtst.so.6")]
    private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);

    [DllImport("libXtst.so.6")]
    private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

    /// <summary>
    /// The display is opened once, on first use of User. A null name makes Xlib use the DISPLAY
    /// environment variable.
    /// </summary>
    private static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

    public static void MoveTo(Point point)
    {
        // Screen -1 makes XTest move the pointer on the screen it is already on.
        Send(() => XTestFakeMotionEvent(display, -1, point.X, point.Y, IntPtr.Zero));
    }

    public static void Button(uint button, bool press)
    {
        Send(() => XTestFakeButtonEvent(display, button, press, IntPtr.Zero));
    }

    public static void ControlKey(bool press)
    {
        Send(() => XTestFakeKeyEvent(display, XKeysymToKeycode(display, (IntPtr)0xffe3), press, IntPtr.Zero));
    }

    /// <summary>
    /// Runs the steps on another thread, pumping this thread's messages until they are done and a moment after.
    /// </summary>
    public static void Do(Action steps)
    {
        // The steps run on another thread so this thread keeps pumping and can handle the X events
        // while they arrive. The last pump lets the final events be handled before Do returns.
        Thread thread = new Thread(() => steps());
        thread.Start();
        while (thread.IsAlive)
        {
            Host.Pump(50);
        }
        Host.Pump(300);
    }

    /// <summary>
    /// The screen point in the middle of a node.
    /// </summary>
    public static Point At(TreeView tree, TreeNode node)
    {
        Rectangle bounds = node.Bounds;
        // Integer halves: bounds at X 10 with width 41 give X 30 in tree coordinates, and the
        // result is then converted to screen coordinates.
        return tree.PointToScreen(new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
    }

    /// <summary>
    /// The button is an X button number, 1 for left and 3 for right.
    /// </summary>
    public static void Click(Point point, uint button)
    {
        MoveTo(point);
        Button(button, true);
        Button(button, false);
    }

    /// <summary>
    /// Presses the button on the point, moves in steps to the target and releases it there.
    /// </summary>
    public static void Drag(Point from, Point to, uint button)
    {
        MoveTo(from);
        Button(button, true);
        // The first moves leave the press point by a few pixels so a drag starts there. The final
        // 2-pixel move gives the target a move event over it before the release.
        MoveTo(new Point(from.X + 6, from.Y + 3));
        MoveTo(new Point(from.X + 20, from.Y + 3));
        MoveTo(to);
        MoveTo(new Point(to.X + 2, to.Y));
        Button(button, false);
    }

    private static void Send(Action send)
    {
        send();
        XFlush(display);
        // Waiting 120 ms after each flush lets the UI thread handle every event before the next
        // one is sent. A Drag sends seven events, so it takes about 840 ms.
        Thread.Sleep(120);
    }
}
