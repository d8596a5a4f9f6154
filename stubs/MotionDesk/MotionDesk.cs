// Stand-in for the MotionDesk application: it loads the Library Browser add-in as MotionDesk does, docks it in its
// window beside a "Scene" drop target, serves help, keeps the user data and offers the add-in's menu items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using torneTec.Common.ServiceProvider;
using torneTec.Common.UserData;
using torneTec.LibraryBrowser;
using torneTec.XDeskFrameLib2;

namespace MotionDesk
{
    public class MotionDeskApplication : _Application
    {
        public IDictionary Components { get; } = new Hashtable { { "MotionDeskLibraryBrowserCOM", new HelpComponent().GetTransparentProxy() } };
    }

    /// <summary>
    /// MotionDesk's help component. The add-in's IDisplayHelp is an embedded interop type that no other assembly can name,
    /// and Mono has no type equivalence, so the component is a proxy of the add-in's own interface type.
    /// </summary>
    public class HelpComponent : RealProxy
    {
        public HelpComponent()
            : base(typeof(MotionDeskLibraryBrowser).Assembly.GetType("torneTec.MotionDeskDefinitionsLib.IDisplayHelp"))
        {
        }

        /// <summary>
        /// IDisplayHelp.DisplayHelp(contextID): reports the help context asked for.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            Console.WriteLine("Help context " + call.Args[0]);
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }

    public class MainWindow : Form
    {
        private readonly UserDataManager userData = new UserDataManager(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MotionDesk", "UserData.xml"));
        private readonly MotionDeskLibraryBrowser browser = new MotionDeskLibraryBrowser();
        private readonly Panel dockingArea = new Panel { Dock = DockStyle.Left, Width = 320 };
        private readonly ListBox scene = new ListBox { Dock = DockStyle.Fill, AllowDrop = true };
        private readonly ILibraryBrowserSettings settings;

        public MainWindow()
        {
            Text = "MotionDesk";
            Width = 900;
            Height = 600;
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem libraryMenu = new ToolStripMenuItem("Library Browser");
            ToolStripMenuItem test = new ToolStripMenuItem("Test", null, (s, e) => browser.OnTest());
            libraryMenu.DropDownItems.Add(test);
            libraryMenu.DropDownItems.Add("Refresh", null, (s, e) => browser.RefreshLibraryBrowser());
            libraryMenu.DropDownOpening += (s, e) => test.Enabled = browser.OnUpdateTest();
            menu.Items.Add(libraryMenu);
            scene.Items.Add("Scene: drop 3D objects here");
            scene.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(List<string>)) ? DragDropEffects.Copy : DragDropEffects.None;
            scene.DragDrop += Scene_DragDrop;
            Controls.Add(scene);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(dockingArea);
            Controls.Add(menu);

            new ServiceProvider().RegisterService(userData, typeof(IDSUserDataManager).GUID);
            browser.Initialize(new MotionDeskApplication());
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                browser.ShowLibraryBrowser((int)dockingArea.Handle);
            }
            else
            {
                dockingArea.Controls.Add(browser.GetCurrentBrowserControl());
            }
            dockingArea.Resize += (s, e) => browser.SetWindowSize(dockingArea.ClientSize.Width, dockingArea.ClientSize.Height);
            browser.SetWindowSize(dockingArea.ClientSize.Width, dockingArea.ClientSize.Height);

            settings = (ILibraryBrowserSettings)new ServiceProvider().GetService(typeof(ILibraryBrowserSettings).GUID);
            settings.LibraryBrowserSettings(true, true);
            userData.Restore();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            userData.Save();
            browser.Uninitialize();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Windows turns F1 into a help request (WM_HELP) to the focused control and then its parents; Mono's X11 driver
        /// does not, so the stand-in does it here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != Keys.F1 || Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            HelpEventArgs help = new HelpEventArgs(MousePosition);
            MethodInfo onHelpRequested = typeof(Control).GetMethod("OnHelpRequested", BindingFlags.Instance | BindingFlags.NonPublic);
            for (Control control = FromHandle(msg.HWnd); control != null && !help.Handled; control = control.Parent)
            {
                onHelpRequested.Invoke(control, new object[] { help });
            }
            return true;
        }

        private void Scene_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string path in (List<string>)e.Data.GetData(typeof(List<string>)))
            {
                string line = path + " (right button: " + settings.IsRightMouseButtonClickedOnDrag() + ")";
                scene.Items.Add(line);
                Console.WriteLine("Dropped " + line);
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.Run(new MainWindow());
        }
    }
}
