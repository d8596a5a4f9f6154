/*
 * Starts a Host against a temporary Library and checks what the browser reports and does at
 * start-up, on a bad keyword file, on a customer root that cannot be listed, on the host's Test
 * menu, and at Uninitialize. Host.Output captures the messages reported while its callback runs,
 * so construction, clicks or disposal go inside the lambda. Each Library sits in the outermost
 * using block, so it is disposed after the Host.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.ServiceProvider;
using torneTec.LibraryBrowser;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void InitializeRegistersWithTheHostReportsAndShowsTheControl()
    {
        using (Library library = new Library())
        {
            string userData = Path.Combine(library.Root, "UserData.xml");
            Host host = null;
            // host is assigned inside the lambda so the start-up messages are captured and the
            // instance can still be used afterwards.
            string messages = Host.Output(() => host = new Host(userData));
            using (host)
            {
                Assert.Contains("Information: MotionDeskLibraryBrowser (31.3.1) IDS_COMPONENT_INITIALIZED", messages);
                Assert.DoesNotContain("IDS_LIBRARYBROWSER_CUSTOMEROBJECTSLOCATION_WARNING", messages);
                // The browser must be the very object the service provider returns for the
                // settings interface's GUID, which shows that initialization registered it.
                Assert.Same(host.Browser, new ServiceProvider().GetService(typeof(ILibraryBrowserSettings).GUID));
                Assert.Same(host.Window, host.Control.Parent);
                Assert.True(host.Control.Visible);
                host.Browser.SetWindowSize(250, 400);
                Assert.Equal(new System.Drawing.Size(250, 400), host.Control.Size);

                // Restore runs before Save; the assert then reads the written file back from disk
                // to find the browser's section.
                host.UserData.Restore();
                host.UserData.Save();
                Assert.Contains("<Section name=\"LibraryBrowser\">", File.ReadAllText(userData));
            }
        }
    }

    [Fact]
    public void ACustomerLocationThatIsSetButMissingIsWarnedOf()
    {
        using (Library library = new Library())
        {
            Environment.SetEnvironmentVariable("CUSTOMER_OBJECTS_LOCATION", Path.Combine(library.Root, "missing"));
            // Dispose runs inside the lambda, so messages from both start-up and teardown are
            // captured.
            string messages = Host.Output(() => new Host(Path.Combine(library.Root, "UserData.xml")).Dispose());
            Assert.Contains("Warning: MotionDeskLibraryBrowser (31.3.4) IDS_LIBRARYBROWSER_CUSTOMEROBJECTSLOCATION_WARNING", messages);
        }
    }

    [Fact]
    public void TheHostsMenuTestIsEnabledAndShowsItsMessage()
    {
        using (Library library = new Library())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            Assert.True(host.Browser.OnUpdateTest());
            string shown = null;
            // OnTest does not return while its message box is open, so a Forms timer polls every
            // 200 ms for any open form other than the host window, reads its text and closes it.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != host.Window);
                if (box != null)
                {
                    // Stopping before closing keeps a later tick from acting on another form.
                    closer.Stop();
                    shown = (string)Host.Field(box, "msgbox_text");
                    box.Close();
                }
            };
            closer.Start();
            host.Browser.OnTest();
            Assert.Equal(".Net Assembly OnTest()", shown);
        }
    }

    [Fact]
    public void AMalformedKeywordFileIsReportedWithItsPath()
    {
        using (Library library = new Library())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            string keywords = Path.Combine(library.TorneTec, "torneTecKeywords.xml");
            // The Keyword element is never closed, so the file is malformed; clicking the keyword
            // checkbox loads it, and the error must name the file's full path.
            File.WriteAllText(keywords, "<Keywords><Keyword>car</Keywords>");
            string messages = Host.Output(() => host.Click("chkKeyWord"));
            Assert.Contains("Error: MotionDeskLibraryBrowser (31.3.3) IDS_LIBRARYBROWSER_XML_ERROR " + library.TorneTec + "\\torneTecKeywords.xml", messages);
        }
    }

    [Fact]
    public void ACustomerRootThatFailsToLoadIsReported()
    {
        using (Library library = new Library())
        {
            library.Object("torneTec/Vehicles", "Car");
            // Folders nested deeper than a path can name: listing them fails.
            string deep = string.Concat(Enumerable.Repeat("/" + new string('d', 200), 21));
            // The path adds 21 segments of 201 characters, 4221 in all. It is removed with rm -r
            // before the assert, so the tree is gone even when the assert fails.
            System.Diagnostics.Process.Start("mkdir", "-p " + library.Customer + deep).WaitForExit();
            string messages = Host.Output(() => new Host(Path.Combine(library.Root, "UserData.xml")).Dispose());
            System.Diagnostics.Process.Start("rm", "-r " + library.Customer).WaitForExit();
            Assert.Contains("Error: MotionDeskLibraryBrowser (31.3.5) IDS_LIBRARYBROWSER_CUSTOMEROBJECTS_LOAD_ERROR", messages);
        }
    }

    [Fact]
    public void UninitializeDisposesTheControl()
    {
        using (Library library = new Library())
        using (Host host = new Host(Path.Combine(library.Root, "UserData.xml")))
        {
            // After Uninitialize, three checks must hold: the control is disposed, the browser
            // reports no current control, and the host window has no children.
            host.Browser.Uninitialize();
            Assert.True(host.Control.IsDisposed);
            Assert.Null(host.Browser.GetCurrentBrowserControl());
            Assert.Empty(host.Window.Controls);
        }
    }
}
