/*
 * Drives the program's main window from xUnit, mostly in-process, by building a presentation
 * folder tree and a solution.xml under a temporary directory and then opening Main on that folder.
 * Tests reach the window's private fields and handlers through reflection with Get and Call, and
 * they let its message loop run with Pump or WaitFor. Modal dialogs are answered by a timer armed
 * with WhenFormOpens before the click that opens them. One test starts the executable in a
 * separate mono process, and the updates test serves an alerts file from a local python3
 * http.server. Each test gets a fresh projects folder, and Dispose closes every open form and
 * deletes the folder.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using WelteVan.Lite;
using Xunit;

namespace RensaLio.Tests
{
    /// <summary>
    /// Turning off parallel runs keeps these tests from overlapping with other collections, because
    /// they share process-wide state: Application.OpenForms, the current user's registry, the
    /// config value updatesServer, a download file under CommonApplicationData and the static
    /// Common.OFFICE_VERSION.
    /// </summary>
    [CollectionDefinition("Lite main window", DisableParallelization = true)]
    public class LiteMainWindowCollection
    {
    }

    /// <summary>
    /// rensaLio Lite's main window (aPLite.exe): its start, the list of converted presentations,
    /// their slides, the slide control, delete, about, the Customer Experience Program,
    /// the updates check and exit. Run under Xvfb with MONO_IOMAP=all.
    /// </summary>
    [Collection("Lite main window")]
    public class LiteMainTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own uniquely named
        /// temp folder from a new Guid.
        /// </summary>
        private readonly string work;
        /// <summary>
        /// Holds solution.xml, the Settings folder and one subfolder per crafted presentation.
        /// </summary>
        private readonly string projects;
        /// <summary>
        /// Set by OpenMain(); tests that never call it leave it null.
        /// </summary>
        private Main main;

        public LiteMainTests()
        {
            work = Path.Combine(Path.GetTempPath(), "lite-main-" + Guid.NewGuid().ToString("N"));
            projects = Path.Combine(work, "authorGEN Projects");
            // The Settings folder exists before any test runs, so code that writes settings.xml
            // has a directory to write into.
            Directory.CreateDirectory(Path.Combine(projects, "Settings"));
        }

        public void Dispose()
        {
            // The open forms are copied to an array first, because disposing a form removes it
            // from Application.OpenForms while the loop would still be walking that collection.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.IsDisposed) form.Dispose();
            }
            // Lets the messages queued by the disposals run before the files they may still hold
            // are deleted.
            Pump(100);
            // A failed delete is swallowed so that cleanup cannot turn a passing test into a
            // failure.
            try { Directory.Delete(work, true); } catch { }
        }

        #region Jobs

        [Fact]
        public void FirstStartCreatesSettingsAndAnEmptySolutionAndOpensTheWindow()
        {
            string home = Path.Combine(work, "home");
            Directory.CreateDirectory(home);
            // Runs the real executable in its own mono process, with HOME set to an empty folder,
            // so the test can observe a first start with no projects folder at all.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestBin, "aPLite.exe") + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process lite = Process.Start(start))
            {
                try
                {
                    string solution = Path.Combine(home, "authorGEN Projects", "solution.xml");
                    string settings = Path.Combine(home, "authorGEN Projects", "Settings", "settings.xml");
                    // Polls for up to 30 s until the program has written solution.xml under HOME
                    // and a top-level window with that exact title exists.
                    Assert.True(WaitFor(() => File.Exists(solution) && FindWindow(0, "rensaLio Lite") != 0, 30000), "the window did not open");
                    Assert.True(File.Exists(settings));
                    XmlDocument solutionXml = new XmlDocument();
                    solutionXml.Load(solution);
                    Assert.NotNull(solutionXml.SelectSingleNode("solution"));
                    // A first start must leave a solution root element with no project children.
                    Assert.Empty(solutionXml.SelectNodes("solution/project").Cast<XmlNode>());
                    // on a first start the Customer Experience Program asks to join
                    Assert.True(WaitFor(() => FindWindow(0, "rensaLio Lite's Customer Experience Program") != 0, 15000), "the Customer Experience Program dialog did not show");
                }
                finally
                {
                    // The process is killed in finally so a failed assertion does not leave the
                    // window running.
                    if (!lite.HasExited) lite.Kill();
                }
            }
        }

        [Fact]
        public void OpenListsTheConvertedPresentationsWithTitlesAndSelectsTheNewest()
        {
            // Deck A is given the earlier date and Deck B the later one, so the newest-first order
            // checked below is Deck B, Deck A.
            Craft("Deck A", "12/1/2025 10:0:0", 3, true);
            Craft("Deck B", "12/2/2025 10:0:0", 2, false);
            OpenMain();

            FlowLayoutPanel presentations = Get<FlowLayoutPanel>(main, "presentationsFlowLayoutPanel");
            Assert.Equal(2, presentations.Controls.Count);
            Assert.Equal(new[] { "Deck B", "Deck A" }, Titles());
            // The expected path joins the folder name with a literal backslash instead of
            // Path.Combine, so the assertion matches the string the window builds whatever the
            // platform separator is.
            Assert.Equal(Path.Combine(projects, "Deck B") + "\\aP Lite Flash", Get<Common.PresenationsInfo>(main, "selectedPresentation").presentationPath);
            Assert.True(Get<ToolStripButton>(main, "viewToolStripButton").Enabled);
            Assert.True(Get<ToolStripButton>(main, "deleteToolStripButton").Enabled);
        }

        [Fact]
        public void SelectingAPresentationListsItsSlidesAndShowsTheFirstSlide()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 3, true);
            Craft("Deck B", "12/2/2025 10:0:0", 2, false);
            OpenMain();

            // Raises the thumbnail's click as a user would, then pumps so the selection handlers
            // can fill the slide list.
            Thumbnail("Deck A").RaiseClickEvent();
            Pump(200);

            FlowLayoutPanel slides = Get<FlowLayoutPanel>(main, "slidesFlowLayoutPanel");
            // Deck A was crafted with 3 slides, so the slide panel must hold one thumbnail per
            // slide.
            Assert.Equal(3, slides.Controls.Count);
            Slide slide = Get<Slide>(main, "selectedSlide");
            Assert.True(slide.Visible);
            Assert.Equal("Slide 1 of 3", Get<Label>(slide, "slideNumLabel").Text);
            Assert.Equal("Deck A slide 1", Get<TextBox>(slide, "slideTitleTextBox").Text);
            Assert.Equal("Notes of slide 1", Get<TextBox>(slide, "slideNotesTextBox").Text);
            Assert.Same(slides.Controls[0], Get<SlideThumbnail>(main, "selectedSlideControl"));
            PictureBox preview = Get<Control>(slide, "slidePreviewObject") as PictureBox;
            // The preview is looked up as a Control and cast, so a non-PictureBox preview makes
            // this null and the test fails on the NullReference instead of the assertion.
            Assert.NotNull(preview.Image);
        }

        [Fact]
        public void SlideControlStepsThroughTheAnimationClicksAndEnlargesTheSlide()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 3, true);
            OpenMain();
            Slide slide = Get<Slide>(main, "selectedSlide");
            Button next = Get<Button>(slide, "nextToolStripButton");
            Button previous = Get<Button>(slide, "previousToolStripButton");
            Label number = Get<Label>(slide, "slideNumLabel");
            FlowLayoutPanel slides = Get<FlowLayoutPanel>(main, "slidesFlowLayoutPanel");

            Assert.False(previous.Enabled);
            // Craft gives only slide 1 of an animated deck an extra click at frame 20 in
            // Slides.xml, so the clicks run slide 1, its animation, slide 2, slide 3: four steps
            // for three slides.
            next.PerformClick();                // the animation click of slide 1
            Assert.Equal("Slide 1 of 3", number.Text);
            Assert.True(previous.Enabled);
            next.PerformClick();                // slide 2
            Assert.Equal("Slide 2 of 3", number.Text);
            Assert.Same(slides.Controls[1], Get<SlideThumbnail>(main, "selectedSlideControl"));
            next.PerformClick();                // slide 3, the last click
            Assert.Equal("Slide 3 of 3", number.Text);
            // After the last of the four clicks, Next must turn off.
            Assert.False(next.Enabled);
            previous.PerformClick();
            Assert.Equal("Slide 2 of 3", number.Text);

            Get<Button>(slide, "viewSlideButton").PerformClick();
            Pump(200);
            Form enlarged = Application.OpenForms.Cast<Form>().Single(form => form is SlidePreview);
            // The preview's caption is the presentation title, a hyphen, then the current slide's
            // title.
            Assert.Equal("Deck A-Deck A slide 2", enlarged.Text);
            // 720 by 540 are the width and height Craft writes for each slide in
            // authorPresentation.xml.
            Assert.Equal(new Size(720, 540), enlarged.ClientSize);
            Assert.NotNull(enlarged.Controls.OfType<PictureBox>().Single().Image);
        }

        [Fact]
        public void ArrowKeysShowAllRecentAndRefresh()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 3, true);
            Craft("Deck B", "12/2/2025 10:0:0", 2, false);
            OpenMain();
            FlowLayoutPanel presentations = Get<FlowLayoutPanel>(main, "presentationsFlowLayoutPanel");
            FlowLayoutPanel slides = Get<FlowLayoutPanel>(main, "slidesFlowLayoutPanel");

            // The arrow keys act on whichever panel has focus, so each key is sent only after
            // focusing that panel and pumping once.
            presentations.Focus();
            Pump(100);
            // Main_KeyUp is invoked directly through reflection rather than through a real key
            // press; with the presentation list focused, Down moves from the newest (Deck B) to
            // Deck A.
            Call(main, "Main_KeyUp", main, new KeyEventArgs(Keys.Down));
            Assert.Equal("Deck A", Get<Common.PresenationsInfo>(main, "selectedPresentation").presentationTitle);
            slides.Focus();
            Pump(100);
            // With the slide list focused, Right moves to the next slide thumbnail, so the slide
            // shown is slide 2 and the animation click on slide 1 is passed over.
            Call(main, "Main_KeyUp", main, new KeyEventArgs(Keys.Right));
            Assert.Equal("Slide 2 of 3", Get<Label>(Get<Slide>(main, "selectedSlide"), "slideNumLabel").Text);

            Get<ToolStripMenuItem>(main, "showAllToolStripMenuItem").PerformClick();
            // Show All lists the presentations in the other order (Deck A before Deck B), and only
            // afterwards is the Recent item expected to be enabled.
            Assert.Equal(new[] { "Deck A", "Deck B" }, Titles());
            Assert.True(Get<ToolStripMenuItem>(main, "recentToolStripMenuItem").Enabled);
            Get<ToolStripMenuItem>(main, "recentToolStripMenuItem").PerformClick();
            Assert.Equal(new[] { "Deck B", "Deck A" }, Titles());

            // A third deck is written to disk and to solution.xml while the window is open; only
            // Refresh is expected to pick it up, newest first.
            Craft("Deck C", "12/3/2025 10:0:0", 1, false);
            Get<ToolStripMenuItem>(main, "refreshToolStripMenuItem").PerformClick();
            Assert.Equal(new[] { "Deck C", "Deck B", "Deck A" }, Titles());
        }

        [Fact]
        public void DeleteAsksThenRemovesTheFolderAndTheSolutionEntry()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 3, true);
            Craft("Deck B", "12/2/2025 10:0:0", 2, false);
            OpenMain();

            string asked = null;
            // The watcher is armed before the click because the confirmation is modal:
            // PerformClick does not return until the dialog closes, and the timer ticks inside the
            // dialog's own message loop.
            WhenFormOpens(form => form.Text == "Delete confirmation", form => { asked = form.Text; form.DialogResult = DialogResult.Yes; });
            Get<ToolStripButton>(main, "deleteToolStripButton").PerformClick();
            Pump(200);

            Assert.Equal("Delete confirmation", asked);
            // Delete acts on the selected presentation, which is the newest, Deck B; its whole
            // folder must go and its solution entry too.
            Assert.False(Directory.Exists(Path.Combine(projects, "Deck B")));
            Assert.Equal(new[] { Path.Combine(projects, "Deck A") }, SolutionLocations());
            Assert.Equal(new[] { "Deck A" }, Titles());
            // After the delete, the remaining presentation becomes the selection.
            Assert.Equal("Deck A", Get<Common.PresenationsInfo>(main, "selectedPresentation").presentationTitle);
        }

        [Fact]
        public void DeleteAnsweredNoKeepsThePresentation()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 1, false);
            OpenMain();

            // Setting DialogResult on a modal form closes it, so answering No ends the dialog
            // without deleting anything.
            WhenFormOpens(form => form.Text == "Delete confirmation", form => form.DialogResult = DialogResult.No);
            Get<ToolStripButton>(main, "deleteToolStripButton").PerformClick();
            Pump(200);

            Assert.True(Directory.Exists(Path.Combine(projects, "Deck A", "aP Lite Flash")));
            Assert.Equal(new[] { Path.Combine(projects, "Deck A") }, SolutionLocations());
            Assert.Equal(new[] { "Deck A" }, Titles());
        }

        [Fact]
        public void AboutShowsTheProductAndItsVersion()
        {
            OpenMain();
            string version = null;
            WhenFormOpens(form => form is AboutUs, form =>
            {
                // Single throws if the dialog has no label named versionLabel, or more than one.
                version = form.Controls.OfType<Label>().Single(label => label.Name == "versionLabel").Text;
                form.Close();
            });
            Get<ToolStripMenuItem>(main, "aboutAPLiteToolStripMenuItem").PerformClick();
            Assert.Equal("Version 3.5.13.1", version);
        }

        [Fact]
        public void CustomerExperienceProgramSavesTheChoiceInSettings()
        {
            OpenMain();
            WhenFormOpens(form => form is CustomerInfo, form =>
            {
                // First pass: choose No and confirm, so settings.xml must hold "no".
                Get<RadioButton>(form, "noRadioOptionButton").Checked = true;
                Get<Button>(form, "oKButton").PerformClick();
            });
            Get<ToolStripMenuItem>(main, "customerExperienceProgramToolStripMenuItem").PerformClick();
            Assert.Equal("no", SettingsValue("customerinfo"));

            WhenFormOpens(form => form is CustomerInfo, form =>
            {
                // Second pass: the dialog must reopen with the saved No already checked before the
                // test switches it to Yes.
                Assert.True(Get<RadioButton>(form, "noRadioOptionButton").Checked);
                Get<RadioButton>(form, "yesRadioOptionButton").Checked = true;
                Get<Button>(form, "oKButton").PerformClick();
            });
            Get<ToolStripMenuItem>(main, "customerExperienceProgramToolStripMenuItem").PerformClick();
            Assert.Equal("yes", SettingsValue("customerinfo"));
        }

        [Fact]
        public void CheckForUpdatesShowsTheAlertAndDownloadsTheUpdate()
        {
            string site = Path.Combine(work, "site");
            Directory.CreateDirectory(Path.Combine(site, "Downloads"));
            int port = FreePort();
            string server = "http://127.0.0.1:" + port;
            // The alert points both the update and the banner at the local server on a port picked
            // just before, so the program fetches everything from this test's site folder.
            File.WriteAllText(Path.Combine(site, "Downloads", "alerts.xml"),
                "<alerts><alert type=\"update\">" +
                "<updateurl action=\"install\" size=\"1\" version=\"9.0.0.0\">" + server + "/Downloads/aPLiteUpdate.exe</updateurl>" +
                "<bannerurl width=\"300\" height=\"120\">" + server + "/Downloads/banner.html</bannerurl>" +
                "</alert></alerts>");
            File.WriteAllText(Path.Combine(site, "Downloads", "banner.html"), "<html><body>rensaLio Lite 9 is out</body></html>");
            File.WriteAllText(Path.Combine(site, "Downloads", "aPLiteUpdate.exe"), "update");
            string downloaded = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "aPLite", "aPLiteUpdate.exe");
            // Any file left by an earlier run is removed, so the wait below only passes on a fresh
            // download.
            File.Delete(downloaded);

            Process http = StartHttpServer(site, port);
            Config config = new Config();
            try
            {
                // updatesServer is written to the program's configuration, which outlives this
                // test, so finally resets it to an empty string.
                config.SetConfigSettings("updatesServer", server);
                OpenMain();
                Get<ToolStripMenuItem>(main, "checkForUpdatesToolStripMenuItem").PerformClick();
                // Waits up to 20 s for a visible alert taller than 100 pixels; a hidden alert or
                // one not yet at that height does not count.
                Assert.True(WaitFor(() => Application.OpenForms.OfType<aGAlert>().Any(alert => alert.Visible && alert.Height > 100), 20000), "the alert did not show");
                aGAlert shownAlert = Application.OpenForms.OfType<aGAlert>().Single();
                Assert.True(shownAlert.IsAlertAvailable);
                // The alert's left edge is expected at the working area's right edge minus 305
                // minus 5; with a working area ending at x = 1024 that is 714.
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Right - 305 - 5, shownAlert.Location.X);

                // The status label's click handler is invoked through reflection to start the
                // download.
                Call(shownAlert, "statusToolStripStatusLabel_Click", shownAlert, EventArgs.Empty);
                // The site's update file holds the 6 characters "update", written without a
                // byte-order mark, so a length of 6 means the whole file has arrived.
                Assert.True(WaitFor(() => File.Exists(downloaded) && new FileInfo(downloaded).Length == 6, 20000), "the update was not downloaded");
                Assert.Equal("update", File.ReadAllText(downloaded));
            }
            finally
            {
                config.SetConfigSettings("updatesServer", "");
                if (!http.HasExited) http.Kill();
                File.Delete(downloaded);
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 1, false);
            OpenMain();
            Get<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick();
            Pump(300);
            // Either outcome is accepted: the window may be disposed or only hidden after Exit.
            Assert.True(main.IsDisposed || !main.Visible);
        }

        #endregion

        #region Rules

        [Fact]
        public void AProjectWhoseFolderIsGoneIsTakenOutOfTheSolution()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 1, false);
            Craft("Deck B", "12/2/2025 10:0:0", 1, false);
            // The folder is deleted while its entry stays in solution.xml, so opening the window
            // must drop that entry from both the list and the file.
            Directory.Delete(Path.Combine(projects, "Deck B"), true);
            OpenMain();

            Assert.Equal(new[] { "Deck A" }, Titles());
            Assert.Equal(new[] { Path.Combine(projects, "Deck A") }, SolutionLocations());
        }

        [Fact]
        public void APresentationWithoutItsClicksFileStillListsItsSlides()
        {
            Craft("Deck A", "12/1/2025 10:0:0", 2, true);
            // Without Slides.xml the slides still come from authorPresentation.xml, but there are
            // no clicks to step through, so Next is expected to stay off.
            File.Delete(Path.Combine(projects, "Deck A", "aP Lite Flash", "Slides", "Slides.xml"));
            OpenMain();

            Assert.Equal(2, Get<FlowLayoutPanel>(main, "slidesFlowLayoutPanel").Controls.Count);
            Assert.False(Get<Button>(Get<Slide>(main, "selectedSlide"), "nextToolStripButton").Enabled);
        }

        [Fact]
        public void NewSettingsHoldTheDefaultsAndTheCustomerChoice()
        {
            Common common = new Common();
            common.ProjectSettingsPath = Path.Combine(projects, "Settings", "settings.xml");
            // Neither a Main nor settings.xml exists here; GetDefaultSettings on a new Common must
            // write the file and return the defaults checked below.
            Common.PresentationSettings settings = common.GetDefaultSettings(false);

            Assert.Equal("9", settings.imagequality);
            Assert.Equal("Medium", settings.audioquality);
            Assert.Equal("yes", settings.automaticUpates);
            Assert.True(common.ShowCustomerInfo);
            Assert.True(common.SentCustomerInfo);
            Assert.Equal("E-Learning Standard~Silver", SettingsXml().SelectSingleNode("RensaLio/template/@default").Value);

            // Setting SentCustomerInfo to false must write "no" to settings.xml at once, and
            // reloading must then report both flags as false.
            common.SentCustomerInfo = false;
            Assert.Equal("no", SettingsValue("customerinfo"));
            common.GetDefaultSettings(false);
            Assert.False(common.ShowCustomerInfo);
            Assert.False(common.SentCustomerInfo);
        }

        [Fact]
        public void TheStartTakesTheOfficeVersionFromThePathOfPowerPoint()
        {
            const string appPaths = @"Software\Microsoft\Windows\CurrentVersion\App Paths\powerpnt.exe";
            // The static office version and the registry value are saved first, so finally can put
            // back exactly what was there before the test.
            string officeVersionBefore = Common.OFFICE_VERSION;
            RegistryKey existing = Registry.CurrentUser.OpenSubKey(appPaths);
            object pathBefore = existing == null ? null : existing.GetValue("");
            if (existing != null) existing.Close();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(appPaths))
                    key.SetValue("", @"C:\Program Files\Microsoft Office\Office12\POWERPNT.EXE");
                OpenMain();
                Assert.Equal("2007", Common.OFFICE_VERSION);
                // The first window is disposed before the second OpenMain, since the version is
                // read when a window starts.
                main.Dispose();

                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(appPaths))
                    key.SetValue("", @"C:\Program Files\Microsoft Office\OFFICE11\POWERPNT.EXE");
                OpenMain();
                Assert.Equal("2003", Common.OFFICE_VERSION);
            }
            finally
            {
                if (pathBefore == null)
                {
                    // With no value before the test, the whole key is removed; the false argument
                    // keeps a missing key from throwing.
                    Registry.CurrentUser.DeleteSubKeyTree(appPaths, false);
                }
                else
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(appPaths)) key.SetValue("", pathBefore);
                }
                Common.OFFICE_VERSION = officeVersionBefore;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Passing 0 as the class name matches a top-level window by its title alone; the call
        /// returns 0 when no such window exists.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(int lpClassName, string lpWindowName);

        private static string TestBin
        {
            // The folder of the test assembly, where the test expects aPLite.exe to sit beside it.
            get { return Path.GetDirectoryName(typeof(LiteMainTests).Assembly.Location); }
        }

        /// <summary>
        /// Opens the main window on this test's own projects folder
        /// </summary>
        private void OpenMain()
        {
            main = OpenMain(projects);
        }

        /// <summary>
        /// Opens the main window on the projects folder given (solution.xml, Settings\settings.xml), with
        /// updates and the Customer Experience Program question off
        /// </summary>
        internal static Main OpenMain(string projects)
        {
            // the window's background work reports back on this thread, as in the program
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The paths on the window's Common object are replaced before Show, so the window
            // loads the solution and settings of the given folder instead of the user's own.
            Main main = new Main();
            // Common is read from the private field commonFields through reflection.
            Common common = Get<Common>(main, "commonFields");
            common.DefaultProjectsPath = projects;
            common.ProjectsSolutionPath = Path.Combine(projects, "solution.xml");
            common.ProjectSettingsPath = Path.Combine(projects, "Settings", "settings.xml");
            // settings.xml is created only when missing, so settings a test wrote earlier are
            // kept.
            if (!File.Exists(common.ProjectSettingsPath))
            {
                common.CreateSettingsXML();
            }
            common.SetDefaultUpdatesOption("no");
            // Settings are reloaded after updates are turned off, so the window sees the edited
            // values.
            common.GetDefaultSettings(false);
            main.WindowState = FormWindowState.Normal;
            main.Show();
            // Gives the window 300 ms of message pumping to finish loading before any assertion.
            Pump(300);
            return main;
        }

        /// <summary>
        /// Writes a converted presentation as ConvertPowerPoint leaves it (PowerPoint folder,
        /// "aP Lite Flash" with Data\authorPresentation.xml, Slides\Slides.xml, Images) and enters it in solution.xml
        /// </summary>
        private void Craft(string name, string date, int slideCount, bool animated)
        {
            // Each presentation lives in a folder named after it, with the original under
            // PowerPoint and the converted output under "aP Lite Flash".
            string project = Path.Combine(projects, name);
            string flash = Path.Combine(project, "aP Lite Flash");
            Directory.CreateDirectory(Path.Combine(project, "PowerPoint"));
            Directory.CreateDirectory(Path.Combine(flash, "Data"));
            Directory.CreateDirectory(Path.Combine(flash, "Slides"));
            Directory.CreateDirectory(Path.Combine(flash, "Images"));
            File.WriteAllText(Path.Combine(project, "PowerPoint", name + ".pptx"), "pptx");
            File.WriteAllText(Path.Combine(flash, "index.html"), "<html></html>");
            // Every image is a real JPEG, so code that loads it gets a non-null Image.
            SaveImage(Path.Combine(flash, "Images", "thumbnail.jpg"), name);

            StringBuilder presentation = new StringBuilder("<presentation><properties>");
            presentation.Append("<presentationtitle><![CDATA[" + name + "]]></presentationtitle>");
            presentation.Append("<powerpointfile><![CDATA[" + name + ".pptx]]></powerpointfile>");
            presentation.Append("<presentationdescription><![CDATA[About " + name + "]]></presentationdescription>");
            presentation.Append("<imagequality>9</imagequality><audioquality>Medium</audioquality><usenarrations>True</usenarrations>");
            presentation.Append("<templatecolor>Silver</templatecolor><layout>E-Learning Standard</layout>");
            presentation.Append("</properties><slides>");
            StringBuilder clicks = new StringBuilder("<root>");
            // Slides are numbered from 1; each gets an image, an swf file, a slide element in
            // authorPresentation.xml and a frame-0 entry in Slides.xml.
            for (int slide = 1; slide <= slideCount; slide++)
            {
                SaveImage(Path.Combine(flash, "Images", "slide" + slide + "_200,150.jpg"), name + " " + slide);
                File.WriteAllText(Path.Combine(flash, "Slides", "slide" + slide + ".swf"), "FWS");
                // Only slide 1 carries an animation, and only when animated is true; it gets an
                // animation element and a second click entry at frame 20.
                bool slideAnimated = animated && slide == 1;
                presentation.Append("<slide id=\"" + slide + "\"><width>720</width><height>540</height>");
                presentation.Append("<fileurl>Slides/slide" + slide + ".swf</fileurl>");
                presentation.Append("<slideimage height=\"150\" width=\"200\">Images/slide" + slide + "_200,150.jpg</slideimage>");
                presentation.Append("<title><![CDATA[" + name + " slide " + slide + "]]></title>");
                presentation.Append("<notes><![CDATA[Notes of slide " + slide + "]]></notes>");
                if (slideAnimated) presentation.Append("<animations><animation id=\"1\" frame=\"20\" /></animations>");
                presentation.Append("<totalframes>40</totalframes><time>00:00:02</time></slide>");
                clicks.Append("<slide id=\"" + slide + "\" frame=\"0\" swidth=\"720\" sheight=\"540\" name=\"slide" + slide + ".swf\" path=\"slide" + slide + ".swf\" />");
                if (slideAnimated) clicks.Append("<slide id=\"" + slide + "\" animationid=\"1\" frame=\"20\" name=\"0\" path=\"slide" + slide + ".swf\" />");
            }
            presentation.Append("</slides></presentation>");
            clicks.Append("</root>");
            File.WriteAllText(Path.Combine(flash, "Data", "authorPresentation.xml"), presentation.ToString());
            File.WriteAllText(Path.Combine(flash, "Slides", "Slides.xml"), clicks.ToString());

            XmlDocument solution = new XmlDocument();
            string solutionPath = Path.Combine(projects, "solution.xml");
            // The file is created with a bare solution root the first time, and each later call
            // appends one more project element.
            if (File.Exists(solutionPath)) solution.Load(solutionPath);
            else solution.AppendChild(solution.CreateElement("solution"));
            XmlElement projectNode = solution.CreateElement("project");
            projectNode.SetAttribute("location", project);
            projectNode.SetAttribute("title", name);
            projectNode.SetAttribute("date", date);
            // Two seconds a slide: 3 slides give "00:00:06".
            projectNode.SetAttribute("duration", "00:00:0" + (2 * slideCount));
            projectNode.SetAttribute("isNarrated", "false");
            projectNode.SetAttribute("isAnimated", animated ? "true" : "false");
            projectNode.SetAttribute("isRehearsed", "false");
            solution.DocumentElement.AppendChild(projectNode);
            solution.Save(solutionPath);
        }

        private static void SaveImage(string path, string text)
        {
            // Both the bitmap and the graphics are disposed by the using blocks, after the image
            // is saved.
            using (Bitmap image = new Bitmap(200, 150))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.SteelBlue);
                // The text is drawn so that each image is visibly told apart by deck and slide
                // number.
                graphics.DrawString(text, new Font(FontFamily.GenericSansSerif, 14F), Brushes.White, 10, 60);
                image.Save(path, ImageFormat.Jpeg);
            }
        }

        private PresentationThumbnail Thumbnail(string title)
        {
            // Single throws unless exactly one listed thumbnail carries that title.
            return Get<FlowLayoutPanel>(main, "presentationsFlowLayoutPanel").Controls.Cast<PresentationThumbnail>()
                .Single(thumbnail => thumbnail.GetPresentationInfo.presentationTitle == title);
        }

        private string[] Titles()
        {
            // Titles in the order the thumbnails appear in the panel, which is what the ordering
            // assertions compare.
            return Get<FlowLayoutPanel>(main, "presentationsFlowLayoutPanel").Controls.Cast<PresentationThumbnail>()
                .Select(thumbnail => thumbnail.GetPresentationInfo.presentationTitle).ToArray();
        }

        private string[] SolutionLocations()
        {
            XmlDocument solution = new XmlDocument();
            solution.Load(Path.Combine(projects, "solution.xml"));
            // Reads solution.xml from disk again, so it shows what the program has saved, not what
            // the window holds in memory.
            return solution.SelectNodes("solution/project/@location").Cast<XmlNode>().Select(node => node.Value).ToArray();
        }

        private XmlDocument SettingsXml()
        {
            XmlDocument settings = new XmlDocument();
            settings.Load(Path.Combine(projects, "Settings", "settings.xml"));
            return settings;
        }

        private string SettingsValue(string name)
        {
            // SelectSingleNode returns null for a missing element, so a missing name throws
            // NullReferenceException here.
            return SettingsXml().SelectSingleNode("RensaLio/" + name).InnerText;
        }

        private static T Get<T>(object owner, string field)
        {
            // Walks up the base types because GetField on a derived type does not return private
            // fields declared in a base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                // The first class in the chain that declares the field wins; a value of another
                // type throws InvalidCastException.
                if (info != null) return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        private static object Call(object owner, string method, params object[] arguments)
        {
            // Unlike Get, the method is looked up only on the runtime type; a missing name returns
            // null and then throws on Invoke, and overloads sharing the name throw
            // AmbiguousMatchException.
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, arguments);
        }

        private static void Pump(int milliseconds)
        {
            // Runs the message loop for the whole time given, every 10 ms, even when nothing is
            // left to process.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                // The condition is checked before each pump, so the wait ends as soon as it holds.
                if (condition()) return true;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One last check after the deadline, so a condition that became true during the final
            // sleep still passes.
            return condition();
        }

        /// <summary>
        /// Acts on the first form that matches once it is open (a modal dialog opened by the next step)
        /// </summary>
        private static void WhenFormOpens(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread, including inside the message loop of a
            // modal dialog opened by the next step.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Only visible forms count, so a dialog that has been created but not yet shown is
                // skipped until a later tick.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Visible && match(open));
                if (form != null)
                {
                    // The timer is stopped and disposed before act runs, so it acts only once,
                    // even if act opens another form that matches; if no form ever matches, it
                    // keeps ticking.
                    timer.Stop();
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free loopback port, which is read back and
            // released for the HTTP server to take.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static Process StartHttpServer(string folder, int port)
        {
            // Starts Python's built-in http.server serving the folder on loopback only, at the
            // given port.
            ProcessStartInfo start = new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory \"" + folder + "\"");
            start.UseShellExecute = false;
            // Output and errors are redirected so the server's request log stays out of the test
            // run's console.
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process http = Process.Start(start);
            WaitFor(() =>
            {
                // Ready means a TCP connection succeeds; refused connections throw and count as
                // not yet.
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch { return false; }
            }, 10000);
            return http;
        }

        #endregion
    }
}
