/*
 * Drives rensaLio.Connect through the lifecycle calls a host makes and through its ribbon and
 * command bar callbacks, then checks what each call leaves outside the add-in. Child processes are
 * found by reading each process's parent id and command line under /proc, and modal dialogs are
 * caught and closed by a WinForms timer while the callback waits. Message box texts are read from
 * boxes, and forms opened on other threads are closed on their own thread. The constructor
 * connects a fresh Connect for each test and Dispose shuts it down and kills the processes Started
 * recorded; the web server helper gives the update and sharing callbacks a local python3 server to
 * talk to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;
using Xunit;

namespace RensaLio.Tests
{
    // rensaLio.Connect (012) connected to the PowerPoint stand-in as the host connects it; each test
    // acts through a ribbon callback with a ribbon control, as the ribbon does.
    [Collection("PowerPoint")]
    public class AddinTests : IClassFixture<TaskPaneTests.LiveSearch>, IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own
        /// presentation, Connect, boxes and process list.
        /// </summary>
        readonly OpenPresentation ppt = new OpenPresentation();
        readonly rensaLio.Connect connect = new rensaLio.Connect();
        readonly MessageBoxes boxes = new MessageBoxes();
        readonly List<Process> started = new List<Process>();
        /// <summary>
        /// Passed by ref to every lifecycle call as an empty custom argument list.
        /// </summary>
        Array custom = new object[0];

        /// <summary>
        /// xUnit builds the LiveSearch fixture once for the class and passes it to every instance.
        /// The calls follow the host's start order: OnConnection with a new PowerPoint application
        /// in startup mode, then OnStartupComplete, then CTPFactoryAvailable with a task pane
        /// factory.
        /// </summary>
        public AddinTests(TaskPaneTests.LiveSearch live)
        {
            connect.OnConnection(new ApplicationClass(), ext_ConnectMode.ext_cm_Startup, null, ref custom);
            connect.OnStartupComplete(ref custom);
            connect.CTPFactoryAvailable(new CTPFactory());
        }

        /// <summary>
        /// First stops the add-in's private field named timer through reflection, so it does not
        /// tick during shutdown; if that field is renamed, GetField returns null and Dispose
        /// throws. Shutdown then runs in host order before boxes, the started processes and the
        /// presentation are released.
        /// </summary>
        public void Dispose()
        {
            ((System.Windows.Forms.Timer)typeof(rensaLio.Connect).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(connect)).Stop();
            connect.OnBeginShutdown(ref custom);
            connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            boxes.Dispose();
            // Kill throws InvalidOperationException for a process that has already exited; such
            // processes are passed over.
            foreach (Process process in started) { try { process.Kill(); } catch (InvalidOperationException) { } }
            ppt.Dispose();
        }

        /// <summary>
        /// Only the id is set; the two other constructor arguments are null.
        /// </summary>
        static IRibbonControl Control(string id) { return new RibbonControl(id, null, null); }

        /// <summary>
        /// Polls every 20 ms and pumps this thread's WinForms messages in between, so timers and
        /// BeginInvoke work posted to this thread run while waiting. The condition is checked once
        /// more after the deadline and that answer is returned; a timeout of 10000 gives about 500
        /// polls before it.
        /// </summary>
        static bool WaitFor(Func<bool> done, int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!done() && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        // The processes this test process started whose command line names the program.
        Process Started(string program)
        {
            // Searches all processes for up to 10 s for the first whose parent id is this
            // process's and whose command line contains program. A match is added to started so
            // Dispose kills it; null comes back when none appears.
            Process found = null;
            WaitFor(() => (found = Process.GetProcesses().FirstOrDefault(p => Parent(p) == Process.GetCurrentProcess().Id && CommandLine(p).Contains(program))) != null, 10000);
            if (found != null) started.Add(found);
            return found;
        }

        static string CommandLine(Process process)
        {
            // /proc/<pid>/cmdline separates the arguments with NUL characters; turning them into
            // spaces lets Contains match a file name among them. Any read error, such as the
            // process having exited, gives an empty string that matches no program.
            try { return File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' '); } catch (Exception) { return ""; }
        }

        static int Parent(Process process)
        {
            // The stat line reads "pid (name) state ppid ...". Splitting at ')' skips the name,
            // which may hold spaces; after Trim, field 1 is the parent id. For "4321 (mono) S 1000
            // ..." the piece after ')' is " S 1000 ...", giving 1000. Any failure gives -1, which
            // matches no process id.
            try { return Int32.Parse(File.ReadAllText("/proc/" + process.Id + "/stat").Split(')')[1].Trim().Split(' ')[1]); } catch (Exception) { return -1; }
        }

        // Shows the dialog the callback opens, then closes it: the dialog's title.
        static string Dialog(Action callback)
        {
            string shown = null;
            // Forms already open are remembered so only a dialog the callback opened is closed.
            List<Form> before = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 200 };
            // The tick runs on this thread inside the message loop of the modal dialog, which
            // keeps pumping while callback() waits for it. It records the first new visible modal
            // form's title, stops the timer and closes the form so callback() can return. If no
            // such form appears before callback() returns, the result stays null.
            close.Tick += delegate
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !before.Contains(f));
                if (dialog == null) return;
                close.Stop();
                shown = dialog.Text;
                dialog.Close();
            };
            close.Start();
            callback();
            close.Dispose();
            return shown;
        }

        /// <summary>
        /// Collects the value of every attribute whose name starts with on or get, or is loadImage,
        /// as the callback names the ribbon XML uses; each must be a public method of Connect.
        /// Image widths are in HIMETRIC, hundredths of a millimetre at 96 dpi: 32 pixels give
        /// 32*2540/96 = 846 in integer division, and 16 pixels give 423.
        /// </summary>
        [Fact]
        public void TheRibbonNamesCallbacksTheAddinHasAndItsGettersAnswer()
        {
            XElement customUI = XElement.Parse(((IRibbonExtensibility)connect).GetCustomUI("Microsoft.PowerPoint.Presentation"));
            string[] callbacks = customUI.DescendantsAndSelf().SelectMany(e => e.Attributes())
                .Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get") || a.Name.LocalName == "loadImage")
                .Select(a => a.Value).Distinct().ToArray();
            Assert.Contains("SendToApLite", callbacks);
            Assert.All(callbacks, name => Assert.NotNull(typeof(rensaLio.Connect).GetMethod(name)));
            foreach (string image in customUI.Descendants().Select(e => (string)e.Attribute("image")).Where(i => i != null))
                Assert.Equal((image.Contains("32x32") ? 32 : 16) * 2540 / 96, connect.GetImage(image).Width);

            RibbonUI ribbon = new RibbonUI();
            List<string> invalidated = new List<string>();
            // The handler reads the label at the moment of invalidation, so the recorded list
            // shows the label had already become WiZiQ when the ribbon was told to refresh.
            ribbon.Invalidated += id => invalidated.Add(connect.OnGetLabel(Control("uploadButton")));
            connect.OnLoadRibbon(ribbon);
            // Before any checkbox action the upload button names authorSTREAM; one WiZiQ check
            // must then cause exactly one invalidation and change the label, supertip and pressed
            // states.
            Assert.Equal("authorSTREAM", connect.OnGetLabel(Control("uploadButton")));
            connect.WizCheckBoxOnAction(Control("wizCheckBox"), true);
            Assert.Equal(new[] { "WiZiQ" }, invalidated);
            Assert.Equal("Upload PowerPoint to WiZiQ", connect.OnGetSupertip(Control("uploadButton")));
            Assert.True(connect.WizGetPressed(Control("wizCheckBox")));
            Assert.False(connect.AsGetPressed(Control("asCheckBox")));
            Assert.False(connect.ShowUserValidation(Control("accountGroup")));
        }

        /// <summary>
        /// The fixture's Connect shows the upgrade button while the family key is absent. A second
        /// Connect is connected after the key exists and must hide it; its answer is also stored as
        /// the config setting upgrade with the text False.
        /// </summary>
        [Fact]
        public void UpgradeShowsUnlessTheFamilyVersionIsInstalled()
        {
            const string family = @"Software\Microsoft\Office\PowerPoint\Addins\selriRelPPT.Connect";
            Assert.True(connect.ShowUpgrade(Control("upgradeButton")));
            Registry.LocalMachine.CreateSubKey(family).Close();
            try
            {
                rensaLio.Connect familyConnect = new rensaLio.Connect();
                familyConnect.OnConnection(new ApplicationClass(), ext_ConnectMode.ext_cm_Startup, null, ref custom);
                Assert.False(familyConnect.ShowUpgrade(Control("upgradeButton")));
                Assert.Equal("False", new WelteVan.Lite.Config().GetConfigSettings("upgrade"));
            }
            finally
            {
                // Removed in finally so the key does not outlive this test, even when an assertion
                // fails.
                Registry.LocalMachine.DeleteSubKey(family);
            }
        }

        /// <summary>
        /// The first call must start SendToaPLite.exe as a child of this process, with the
        /// presentation's name in its command line, and open its window within 30 s. The second
        /// call must not start another, leaving exactly one such child after a second, and must
        /// show no message box.
        /// </summary>
        [Fact]
        public void SendToApLiteStartsSendToaPLiteWithThePresentationOrBringsItsWindowUp()
        {
            connect.SendToApLite(Control("sendToApLiteButton"));
            Process sendTo = Started("SendToaPLite.exe");
            Assert.NotNull(sendTo);
            Assert.Contains(ppt.Presentation.Name, CommandLine(sendTo));
            Assert.True(WaitFor(() => FindWindow(0, "Send to rensaLio Lite") != 0, 30000), "the window did not open");

            connect.SendToApLite(Control("sendToApLiteButton"));
            Thread.Sleep(1000);
            Assert.Single(Process.GetProcesses().Where(p => Parent(p) == Process.GetCurrentProcess().Id && CommandLine(p).Contains("SendToaPLite.exe")));
            Assert.Empty(boxes.Texts);
        }

        /// <summary>
        /// lpClassName is declared int so 0 passes a null class name, and FindWindow then matches a
        /// top-level window by title alone; it returns 0 when none has that title.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int FindWindow(int lpClassName, String lpWindowName);

        /// <summary>
        /// A presentation added without saving has no file path; the add-in must ask to save it and
        /// start no SendToaPLite.exe.
        /// </summary>
        [Fact]
        public void SendToApLiteAsksToSaveANewPresentationFirst()
        {
            Presentation unsaved = new ApplicationClass().Presentations.Add();
            try
            {
                connect.SendToApLite(Control("sendToApLiteButton"));
                WaitFor(() => boxes.Texts.Count > 0, 5000);
                Assert.Equal(new[] { "rensaLio Lite: Please save the PowerPoint file in order to send it.\r\nDo you want to save it now?" }, boxes.Texts);
                Assert.Null(Process.GetProcesses().FirstOrDefault(p => Parent(p) == Process.GetCurrentProcess().Id && CommandLine(p).Contains("SendToaPLite.exe")));
            }
            finally
            {
                unsaved.Close();
            }
        }

        [Fact]
        public void SendToApLiteRefusesAPathNotOnThisComputer()
        {
            // Path.Combine with one argument returns it unchanged, so folder is a relative path
            // under the working directory, and the expected message names that relative text.
            string folder = Path.Combine("rensalio-relative-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.pptx"), Path.Combine(folder, "Deck.pptx"));
            Presentation relative = new ApplicationClass().Presentations.Open(Path.Combine(folder, "Deck.pptx"));
            try
            {
                connect.SendToApLite(Control("sendToApLiteButton"));
                WaitFor(() => boxes.Texts.Count > 0, 5000);
                Assert.Equal(new[] { "Network paths not supported!: " + folder + " is not a path on this computer." + Environment.NewLine + "Please copy the PowerPoint file to this computer and try again." }, boxes.Texts);
            }
            finally
            {
                relative.Close();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Whether a window titled rensaLio Lite already exists is read before the call. If it
        /// does, no child with aPLite.exe in its command line may appear within a second; if not,
        /// one must start within 10 s.
        /// </summary>
        [Fact]
        public void OpenAPLiteStartsLiteOrLeavesTheRunningOne()
        {
            bool running = FindWindow(0, "rensaLio Lite") != 0;
            connect.OpenAPLite(Control("openApLiteButton"));
            if (running)
            {
                Thread.Sleep(1000);
                Assert.DoesNotContain(Process.GetProcesses(), p => Parent(p) == Process.GetCurrentProcess().Id && CommandLine(p).Contains("aPLite.exe"));
            }
            else
            {
                Assert.NotNull(Started("aPLite.exe"));
            }
        }

        /// <summary>
        /// Dialog returns each dialog's title; the three settings callbacks all open the same
        /// Options dialog.
        /// </summary>
        [Fact]
        public void AboutCustomerExperienceAndSettingsShowTheirDialogs()
        {
            Assert.Equal("About rensaLio Lite", Dialog(() => connect.ShowAbout(Control("aboutButton"))));
            Assert.Equal("rensaLio Lite's Customer Experience Program", Dialog(() => connect.ShowCustomerExperience(Control("customerExperienceButton"))));
            Assert.Equal("Options", Dialog(() => connect.SetOptions(Control("optionsButton"))));
            Assert.Equal("Options", Dialog(() => connect.OnOptionsAndSettings(Control("optionsAndSettingsButton"))));
            Assert.Equal("Options", Dialog(() => connect.ShowAccountSettings(Control("accountSettingsButton"))));
        }

        [Fact]
        public void OnPowerPoint2003TheToolbarAndTheToolsMenuReachTheJobs()
        {
            // Setting the CurVer default value to PowerPoint.Application.11 before a new Connect
            // is connected makes it build the toolbar and Tools menu checked here instead of the
            // ribbon. The earlier value is saved first and restored in finally.
            const string curVer = @"SOFTWARE\Classes\PowerPoint.Application\CurVer";
            object installed;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(curVer)) installed = key == null ? null : key.GetValue("");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(curVer)) key.SetValue("", "PowerPoint.Application.11");
            ApplicationClass powerPoint = new ApplicationClass();
            rensaLio.Connect connect2003 = new rensaLio.Connect();
            CommandBarPopup menu = null;
            try
            {
                connect2003.OnConnection(powerPoint, ext_ConnectMode.ext_cm_Startup, null, ref custom);
                connect2003.OnStartupComplete(ref custom);
                // Last picks the most recently added popup with that caption if several exist;
                // finally deletes it so the Tools menu does not keep it after the test.
                menu = powerPoint.CommandBars["Tools"].Controls.OfType<CommandBarPopup>().Last(popup => popup.Caption == "rensaLio Lite");

                Assert.Equal(new[] { "Send to rensaLio Lite", "Share PowerPoint", "Upgrade Now" },
                    powerPoint.CommandBars["rensaLio Lite"].Controls.Cast<CommandBarButton>().Select(b => b.Caption));
                CommandBarButton[] entries = menu.Controls.Cast<CommandBarButton>().ToArray();
                Assert.Equal(new[] { "Send to rensaLio Lite", "Open rensaLio Lite", "Share PowerPoint", "Settings", "How it works", "Online Help",
                    "Check for Updates", "Customer Experience Program", "Why Upgrade", "Upgrade Now", "About rensaLio Lite" }, entries.Select(b => b.Caption));
                // the Family version is not installed: the Upgrade entries show, as the ribbon's do
                Assert.All(entries.Concat(powerPoint.CommandBars["rensaLio Lite"].Controls.Cast<CommandBarButton>()), b => Assert.True(b.Visible));
                // The last menu entry is About; its Execute method is handed to Dialog, which must
                // see the About dialog open.
                Assert.Equal("About rensaLio Lite", Dialog(entries.Last().Execute));
            }
            finally
            {
                // The add-in is disconnected before the menu is deleted and the registry is
                // restored.
                connect2003.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                if (menu != null) menu.Delete();
                // Puts back the saved value, or removes the value when none existed; DeleteValue
                // with false does not throw when it is missing.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(curVer))
                    if (installed != null) key.SetValue("", installed); else key.DeleteValue("", false);
            }
        }

        // A web server on 127.0.0.1 (python3 -m http.server) serving a folder; the callback runs with it.
        static void WithWebServer(string folder, Action<string> callback)
        {
            // Binding port 0 makes the system pick a free port; the listener is stopped at once so
            // python3 can bind the same number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The folder is quoted so a path with spaces stays one argument; UseShellExecute must
            // be false for output redirection.
            ProcessStartInfo start = new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory \"" + folder + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = start.RedirectStandardError = true;
            using (Process http = Process.Start(start))
            {
                try
                {
                    WaitFor(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }, 10000);
                    callback("127.0.0.1:" + port);
                }
                finally
                {
                    // Runs in finally, so the server process ends even when an assertion inside
                    // the callback throws.
                    http.Kill();
                }
            }
        }

        // Waits for a window of that type (shown on another thread), then closes it on its thread.
        static T CloseWhenShown<T>() where T : Form
        {
            // Returns null when no visible form of type T appears within 30 s.
            T shown = null;
            WaitFor(() => (shown = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, 30000);
            // A form belongs to the thread that created it, so Close is sent there through Invoke,
            // which waits until it has run.
            if (shown != null) shown.Invoke(new MethodInvoker(shown.Close));
            return shown;
        }

        [Fact]
        public void CheckForUpdatesShowsTheAlertOfTheUpdatesServer()
        {
            string site = Path.Combine(Path.GetTempPath(), "rensalio-updates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "Downloads"));
            WelteVan.Lite.Config config = new WelteVan.Lite.Config();
            string before = config.GetConfigSettings("updatesServer");
            try
            {
                WithWebServer(site, server =>
                {
                    File.WriteAllText(Path.Combine(site, "Downloads", "alerts.xml"),
                        "<alerts><alert type=\"update\"><updateurl action=\"install\" size=\"1\" version=\"9.0.0.0\">http://" + server + "/Downloads/aPLiteUpdate.exe</updateurl>" +
                        "<bannerurl width=\"300\" height=\"120\">http://" + server + "/Downloads/banner.html</bannerurl></alert></alerts>");
                    File.WriteAllText(Path.Combine(site, "Downloads", "banner.html"), "<html><body>rensaLio Lite 9</body></html>");
                    config.SetConfigSettings("updatesServer", "http://" + server);

                    connect.CheckForUpdates(Control("checkForUpdatesButton"));

                    WelteVan.Lite.aGAlert alert = CloseWhenShown<WelteVan.Lite.aGAlert>();
                    Assert.NotNull(alert);
                    Assert.True(alert.IsAlertAvailable);
                });
            }
            finally
            {
                // Restores the earlier updatesServer even when the callback throws.
                config.SetConfigSettings("updatesServer", before);
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void ShareOnlineOpensTheSharingWindowWhenTheServerAnswers()
        {
            string site = Path.Combine(Path.GetTempPath(), "rensalio-share-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(site);
            WelteVan.Lite.Config config = new WelteVan.Lite.Config();
            string[] keys = { "aSWebServer", "sharingPlatform", "defaultAsUser" };
            // The three settings are read through the GetConfigSettings method group and written
            // back in finally in the same order.
            string[] before = keys.Select(config.GetConfigSettings).ToArray();
            try
            {
                WithWebServer(site, server =>
                {
                    // aSWebServer gets host:port without a scheme and the default user is emptied;
                    // the sharing window must then open with no message box shown.
                    config.SetConfigSettings("aSWebServer", server);
                    config.SetConfigSettings("sharingPlatform", "authorSTREAM");
                    config.SetConfigSettings("defaultAsUser", "");

                    connect.ShareOnline(Control("shareOnlineButton"));

                    WelteVan.Lite.NewUploadShare share = CloseWhenShown<WelteVan.Lite.NewUploadShare>();
                    Assert.NotNull(share);
                    Assert.Equal("Upload and Share", share.Text);
                    Assert.Empty(boxes.Texts);
                });
            }
            finally
            {
                for (int i = 0; i < keys.Length; i++) config.SetConfigSettings(keys[i], before[i]);
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void TheSearchBoxAndButtonShowTheImageSearchPane()
        {
            // Typing moon through the edit box callback and then pressing the search button must
            // show the task pane with moon.png as its first thumbnail.
            connect.MyEditBoxCallbackOnChange(Control("searchEditBox"), "moon");
            connect.OnLiveSearch(Control("searchButton"));

            Form pane = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(f => f.Text == "Search And Add Images" && f.Visible);
            // The results panel is a private field of the aPSearchTaskPane that is the pane form's
            // first control, so it is read by reflection.
            FlowLayoutPanel results = (FlowLayoutPanel)typeof(WelteVan.aPSearchTaskPane).GetField("searchResultsFlowLayoutPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane.Controls[0]);
            Assert.Equal("moon.png", ((WelteVan.ImageThumbnailControl)results.Controls[0]).nameLabel.Text);
            Assert.Equal(230, pane.Width);
        }
    }
}
