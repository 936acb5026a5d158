/*
 * Runs the WelteVan.Lite Import, Options and Main windows on the test thread, finding controls by
 * name, reading private fields and calling private handlers by reflection, and pumping messages
 * until a condition holds or a timeout passes. ImportRunner holds one Common that Setup must fill
 * before Import or Options is used; EditInMainWindow copies its three paths into the Common of a
 * new Main window so both work on the same projects. Each ImportTests test gets its own temporary
 * folder and sets the registry CurVer value to PowerPoint.Application.12 before the runner is set
 * up; Dispose puts back a value that was there before and deletes the folder. Assertions read
 * solution.xml, authorPresentation.xml and the files written under the projects folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using WelteVan.Lite;
using Xunit;

namespace RensaLio.Tests
{
    // Runs the Import window, the Options window and the main window as aPLite.exe does: ConvertPowerPoint
    // converts through PPT2Flash with the engine installed next to it. Common keeps its settings.xml and
    // solution.xml in the folder given. Results come back as text.
    public class ImportRunner
    {
        /// <summary>
        /// Shared by every Import and Options window this runner opens; null until Setup runs.
        /// </summary>
        Common common;

        public void Setup(string projects)
        {
            // A static field, so it holds for every Common; Options later receives it in its
            // constructor.
            Common.OFFICE_VERSION = "2007";
            common = new Common();
            common.DefaultProjectsPath = projects;
            common.ProjectSettingsPath = Path.Combine(projects, "Settings", "settings.xml");
            common.ProjectsSolutionPath = Path.Combine(projects, "solution.xml");
            Directory.CreateDirectory(Path.Combine(projects, "Settings"));
            common.GetDefaultSettings(false);
        }

        /// <summary>
        /// The same polling as AddinTests.WaitFor, with 20 ms sleeps and DoEvents between checks,
        /// but the outcome is not returned, so callers check again where it matters.
        /// </summary>
        static void Pump(Func<bool> done, int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // Imports the files (or the files found in the folder) and answers the overwrite questions in turn
        // with the named buttons; cancelAtProgress: cancels once the conversion reports progress.
        // Returns the events raised, then "file: status" of each file of the list.
        public string[] Import(string[] files, string folder, string[] answers, bool cancelAtProgress)
        {
            // Filled in event order: the imported and overwrite lines as the events fire, then one
            // status line for each list item after the run.
            List<string> results = new List<string>();
            Import import = new Import();
            import.SetCommonFields = common;
            // Set by the imported event; the answer loop below ends when it turns true or after
            // 120 s.
            bool finished = false;
            import.PresentationImportedEvent += list =>
            {
                // Each node gives one line from its title and duration attributes, for example
                // "imported Lecture 00:00:06".
                foreach (XmlNode node in list) results.Add("imported " + node.Attributes["title"].Value + " " + node.Attributes["duration"].Value);
                finished = true;
            };
            import.DeletePresentationOnOverwrightEvent += path => results.Add("overwrite " + Path.GetFileName(path.Replace('\\', '/')));
            // Wraps the window's own status delegate: each report still reaches it first, then the
            // first progressBar report other than "0" posts CancelImport. BeginInvoke queues the
            // cancel to run after the current report returns, and cancelled limits it to one post.
            if (cancelAtProgress)
            {
                Import.UpdateStatus report = import.updateStatusObject;
                bool cancelled = false;
                import.updateStatusObject = (control, message) =>
                {
                    report(control, message);
                    if (control == "progressBar" && message != "0" && !cancelled)
                    {
                        cancelled = true;
                        import.BeginInvoke(new MethodInvoker(import.CancelImport));
                    }
                };
            }
            import.Show();
            // Found with searchAllChildren true; indexing [0] throws if no control has that name.
            ListView list = (ListView)import.Controls.Find("filesListView", true)[0];
            if (folder != null)
            {
                import.AddFolder(folder);
                // Waits up to 30 s for addFolderButton to be enabled again before the import is
                // started on the folder's files.
                Pump(() => ((Button)import.Controls.Find("addFolderButton", true)[0]).Enabled, 30000);
            }
            else
            {
                import.AddFiles(files);
            }
            import.StartImport();
            // Index of the next answer: each visible message box gets the next button name in
            // answers, and once they run out, later boxes stay open until the 120 s timeout.
            int answer = 0;
            Pump(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form is aPLiteMessageBox && form.Visible && answer < answers.Length)
                    {
                        Button button = (Button)form.Controls.Find(answers[answer++], true)[0];
                        // The click is queued with BeginInvoke and runs on a later pass of the
                        // message loop rather than inside this enumeration.
                        form.BeginInvoke(new MethodInvoker(button.PerformClick));
                    }
                }
                return finished;
            }, 120000);
            // SubItems[1] is the status column, such as Imported, Already exists, Failed,
            // Cancelled or In queue.
            foreach (ListViewItem item in list.Items)
                results.Add(item.Text + ": " + item.SubItems[1].Text);
            import.Close();
            import.Dispose();
            return results.ToArray();
        }

        /// <summary>
        /// Yields depth first, each control before its children.
        /// </summary>
        static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Reads a non-public instance field; a wrong name makes GetField return null and the call
        /// throw NullReferenceException.
        /// </summary>
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Invokes a non-public instance method; the event handlers here are given a null sender
        /// and EventArgs.Empty.
        /// </summary>
        static void Call(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(owner, arguments);
        }

        // Opens the main window on the projects, edits the first slide's title and notes (and the image quality),
        // then saves them (save) or exits answering No to the save question. Returns whether the question was asked;
        // ShownSlide: the first slide's title and notes as the window showed them.
        public string ShownSlide;

        /// <summary>
        /// Only the No path sets asked, so with save true the result is false.
        /// </summary>
        public bool EditInMainWindow(string title, string notes, string imageQuality, bool save)
        {
            bool asked = false;
            // Installs a WinForms synchronization context on this thread, so a BackgroundWorker
            // started here posts its completion back to this thread, where Pump's DoEvents runs
            // it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Main main = new Main();
            // Main builds its own Common; its three paths are pointed at the runner's so it opens
            // the same solution, and automatic updates are set to no.
            Common mainCommon = (Common)Field(main, "commonFields");
            mainCommon.DefaultProjectsPath = common.DefaultProjectsPath;
            mainCommon.ProjectsSolutionPath = common.ProjectsSolutionPath;
            mainCommon.ProjectSettingsPath = common.ProjectSettingsPath;
            mainCommon.SetDefaultUpdatesOption("no");
            main.Show();
            // Pumps for a full second so Main can load the solution and select a slide before its
            // fields are read.
            Pump(() => false, 1000);
            Slide slide = (Slide)Field(main, "selectedSlide");
            // Read before any edit, so it holds what the window loaded: the title and notes joined
            // by |.
            ShownSlide = ((TextBox)Field(slide, "slideTitleTextBox")).Text + "|" + ((TextBox)Field(slide, "slideNotesTextBox")).Text;
            // Each edit goes through the handlers the window would run: the edit button click,
            // then the new text, then the text box's LostFocus.
            Call(slide, "editSlideTitleButton_Click", null, EventArgs.Empty);
            ((TextBox)Field(slide, "slideTitleTextBox")).Text = title;
            Call(slide, "slideTitleTextBox_LostFocus", null, EventArgs.Empty);
            Call(slide, "editSlideNotesButton_Click", null, EventArgs.Empty);
            ((TextBox)Field(slide, "slideNotesTextBox")).Text = notes;
            Call(slide, "slideNotesTextBox_LostFocus", null, EventArgs.Empty);
            if (imageQuality != null)
                ((ComboBox)Field(Field(main, "presentationSettingsObject"), "imageQualityComboBox")).SelectedItem = imageQuality;
            if (save)
            {
                // The worker read after SaveDetails is waited on until it is no longer busy, up to
                // 120 s; 500 ms more then lets completion work queued to this thread run.
                Call(main, "SaveDetails");
                BackgroundWorker worker = (BackgroundWorker)Field(main, "saveChangesBackgroundWorker");
                Pump(() => !worker.IsBusy, 120000);
                Pump(() => false, 500);
            }
            else
            {
                // the save question on exit is a modal message box: answer it from a timer of its loop
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
                // The timer ticks on this thread, which keeps pumping inside the modal save
                // question, so its tick can find the question's No button. Mnemonic & signs are
                // stripped before comparing, and the answer.Enabled check stops a second No from
                // being clicked after the first.
                answer.Interval = 200;
                answer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        foreach (Button no in AllControls(form).OfType<Button>())
                            if (answer.Enabled && no.Text.Replace("&", "") == "No")
                            {
                                answer.Stop();
                                asked = true;
                                no.PerformClick();
                            }
                };
                answer.Start();
                // Close is queued rather than called so it runs from Pump's loop; the wait ends
                // when the window is disposed or after 30 s, and the timer is stopped either way.
                main.BeginInvoke(new MethodInvoker(main.Close));
                Pump(() => main.IsDisposed, 30000);
                answer.Stop();
            }
            // The save path leaves the window open, so it is disposed here.
            if (!main.IsDisposed)
                main.Dispose();
            return asked;
        }

        // The Options window: adds a presenter profile with photo and logo and makes it the default,
        // sets the template and the updates option, then OK.
        public string Options(string photo, string logo)
        {
            // The window gets the runner's Common, so the profile, template and updates option it
            // stores are read back from that same object.
            Options options = new Options(1, Common.OFFICE_VERSION);
            options.SetCommonFields = common;
            options.Show();
            // Finds a control anywhere in the window by name; a missing name throws on [0].
            Func<string, Control> find = name => options.Controls.Find(name, true)[0];
            find("profileNameTextBox").Text = "Teacher";
            find("presenterTitleTextBox").Text = "Dr.";
            find("presenterNameTextBox").Text = "Ada Lovelace";
            find("organizationTextBox").Text = "Analytical Engines";
            find("emailTextBox").Text = "ada@example.com";
            find("photoTextBox").Text = photo;
            find("logoTextBox").Text = logo;
            ((Button)find("saveProfileButton")).PerformClick();
            ((ListBox)find("profilesListBox")).SelectedItem = "Teacher";
            ((Button)find("defaultProfileButton")).PerformClick();
            ((ComboBox)find("colorComboBox")).SelectedItem = "Blue";
            ((CheckBox)find("automaticUpdatesCheckBox")).Checked = false;
            ((Button)find("okButton")).PerformClick();
            // One DoEvents pass lets messages queued by the OK click run before DefaultProfile is
            // read.
            Application.DoEvents();
            Common.PresenterProfile profile = common.DefaultProfile;
            // Joined with | for the caller to split: profile name, presenter name, photo path,
            // logo path, updates option.
            return profile.profileName + "|" + profile.presenterName + "|" + profile.presenterImage + "|" + profile.presenterLogo + "|" + common.UpdatesOption;
        }
    }

    [Collection("PowerPoint")]
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// Its default value names the installed PowerPoint version; each test sets it, and Dispose
        /// puts back the saved one.
        /// </summary>
        const string CurVerKey = @"SOFTWARE\Classes\PowerPoint.Application\CurVer";
        /// <summary>
        /// Three folders up from the test binaries and then bin: the engine and player files are
        /// copied from here.
        /// </summary>
        static readonly string InstallDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin"));
        readonly object installedVersion;
        readonly ImportRunner runner = new ImportRunner();
        /// <summary>
        /// A new Guid name for each test instance, so each test has its own projects folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "import_" + Guid.NewGuid().ToString("N"));
        readonly string projects;

        public ImportTests()
        {
            // The engine is installed before the runner is set up; the CurVer value found is kept
            // for Dispose and then replaced with PowerPoint.Application.12.
            InstallEngine();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurVerKey))
                installedVersion = key == null ? null : key.GetValue("");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurVerKey))
                key.SetValue("", "PowerPoint.Application.12");
            projects = Path.Combine(dir, "authorGEN Projects");
            runner.Setup(projects);
        }

        // PPT2Flash finds its engines and player files next to itself: the installed ones (bin/) go beside the test's copy
        internal static void InstallEngine()
        {
            // Copies each file of Office12, Office10 and Common/Templates from InstallDir to the
            // same place under the test binaries when the copy is missing or has an older last
            // write time, so an unchanged install is not copied again.
            string testBin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string installed in new[] { "Office12", "Office10", Path.Combine("Common", "Templates") })
                foreach (string file in Directory.GetFiles(Path.Combine(InstallDir, installed)))
                {
                    string copy = Path.Combine(testBin, installed, Path.GetFileName(file));
                    if (!File.Exists(copy) || File.GetLastWriteTimeUtc(copy) < File.GetLastWriteTimeUtc(file))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(copy));
                        File.Copy(file, copy, true);
                    }
                }
            // The player files are copied only when absent; an existing copy is kept even if it is
            // older.
            foreach (string file in new[] { "index.swf", "index.html" })
                if (!File.Exists(Path.Combine(testBin, file)))
                    File.Copy(Path.Combine(InstallDir, file), Path.Combine(testBin, file));
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurVerKey))
            {
                // When no value existed before, the one set by the constructor or a test stays.
                if (installedVersion != null)
                    key.SetValue("", installedVersion);
            }
            // An IOException, such as one from a file still in use, leaves the folder behind
            // without failing the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Copies the one sample deck under the given name, which becomes the project title.
        /// File.Copy throws when the target exists, so a repeat import of the same name uses
        /// another folder such as in2 or in3.
        /// </summary>
        string Sample(string name, string folder = "in")
        {
            string path = Path.Combine(dir, folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.pptx"), path);
            return path;
        }

        /// <summary>
        /// Each project as its title and its location with backslashes turned into slashes, or none
        /// when solution.xml does not exist yet.
        /// </summary>
        string[] Projects()
        {
            XmlDocument solution = new XmlDocument();
            if (!File.Exists(Path.Combine(projects, "solution.xml")))
                return new string[0];
            solution.Load(Path.Combine(projects, "solution.xml"));
            return solution.SelectNodes("solution/project").Cast<XmlElement>()
                .Select(p => p.GetAttribute("title") + " " + p.GetAttribute("location").Replace('\\', '/')).ToArray();
        }

        XmlDocument Presentation(string name)
        {
            XmlDocument presentation = new XmlDocument();
            presentation.Load(Path.Combine(projects, name, "aP Lite Flash", "Data", "authorPresentation.xml"));
            return presentation;
        }

        /// <summary>
        /// The duration 00:00:06 and the three slide swf files follow from the sample deck; the
        /// default settings give the Silver template colour, and the first slide image name carries
        /// 200,150.
        /// </summary>
        [Fact]
        public void ImportsOnePresentationIntoTheProjectsFolderAndTheSolution()
        {
            string[] results = runner.Import(new[] { Sample("Lecture.pptx") }, null, new string[0], false);

            Assert.Equal(new[] { "imported Lecture 00:00:06", "Lecture.pptx: Imported" }, results);
            Assert.Equal(new[] { "Lecture " + projects + "/Lecture" }, Projects());
            string flash = Path.Combine(projects, "Lecture", "aP Lite Flash");
            Assert.Equal(new[] { "slide1.swf", "slide2.swf", "slide3.swf" },
                Directory.GetFiles(Path.Combine(flash, "Slides"), "*.swf").Select(Path.GetFileName).OrderBy(n => n));
            Assert.True(File.Exists(Path.Combine(flash, "Images", "thumbnail.jpg")));
            Assert.True(File.Exists(Path.Combine(projects, "Lecture", "PowerPoint", "Lecture.pptx")));
            foreach (string player in new[] { "index.html", "index.swf", "AC_RunActiveContent.js", "Data/color.xml", "Data/layout.xml" })
                Assert.True(File.Exists(Path.Combine(flash, player)), player);
            XmlDocument presentation = Presentation("Lecture");
            Assert.Equal(3, presentation.SelectNodes("presentation/slides/slide").Count);
            Assert.Equal("Lecture", presentation.SelectSingleNode("presentation/properties/presentationtitle").InnerText);
            Assert.Equal("Silver", presentation.SelectSingleNode("presentation/properties/templatecolor").InnerText);
            Assert.Equal("Images/slide1_200,150.jpg", presentation.SelectSingleNode("presentation/slides/slide/slideimage").InnerText);
        }

        [Fact]
        public void ImportsTwoOverwritingAnExistingOneWhenAnsweredYesAndKeepingItWhenAnsweredNo()
        {
            // The first import makes Lecture and leaves a marker file in its output folder. The
            // second import brings a same-named copy from in2; the overwrite question is answered
            // with yesButton, and the overwrite event comes before both imported events.
            runner.Import(new[] { Sample("Lecture.pptx") }, null, new string[0], false);
            File.WriteAllText(Path.Combine(projects, "Lecture", "aP Lite Flash", "marker.txt"), "old");

            string[] results = runner.Import(new[] { Sample("Lecture.pptx", "in2"), Sample("Seminar.pptx") }, null, new[] { "yesButton" }, false);
            Assert.Equal(new[] { "overwrite Lecture", "imported Lecture 00:00:06", "imported Seminar 00:00:06", "Lecture.pptx: Imported", "Seminar.pptx: Imported" }, results);
            Assert.Equal(new[] { "Lecture " + projects + "/Lecture", "Seminar " + projects + "/Seminar" }, Projects().OrderBy(p => p));

            // Answering noButton keeps the existing Seminar: no imported event, status Already
            // exists, and still two projects.
            results = runner.Import(new[] { Sample("Seminar.pptx", "in3") }, null, new[] { "noButton" }, false);
            Assert.Equal(new[] { "Seminar.pptx: Already exists" }, results);
            Assert.Equal(2, Projects().Length);
        }

        [Fact]
        public void ImportsTheSlideShowsAndPresentationsOfAFolderAndItsSubfolders()
        {
            string folder = Path.Combine(dir, "folder");
            Directory.CreateDirectory(Path.Combine(folder, "term 2"));
            // Sample writes each deck under in, and that copy is copied again under .ppt and .pps
            // names, one of them in a subfolder; notes.txt must not be imported. The expected
            // order puts the subfolder's file first.
            File.Copy(Sample("a.pptx"), Path.Combine(folder, "Week 1.ppt"));
            File.Copy(Sample("b.pptx"), Path.Combine(folder, "term 2", "Week 2.pps"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a presentation");

            string[] results = runner.Import(null, folder, new string[0], false);

            Assert.Equal(new[] { "imported Week 2 00:00:06", "imported Week 1 00:00:06", "Week 2.pps: Imported", "Week 1.ppt: Imported" }, results);
            Assert.Equal(2, Projects().Length);
        }

        [Fact]
        public void CancellingARunningImportStopsItAndAddsNothingToTheSolution()
        {
            // The first progress report cancels Lecture; Seminar must stay In queue and
            // solution.xml must get no project.
            string[] results = runner.Import(new[] { Sample("Lecture.pptx"), Sample("Seminar.pptx") }, null, new string[0], true);

            Assert.Equal(new[] { "Lecture.pptx: Cancelled", "Seminar.pptx: In queue" }, results);
            Assert.Empty(Projects());
        }

        [Fact]
        public void AFileThatIsNotAPresentationFailsAndTheNextIsStillImported()
        {
            // A text file with a .pptx name must fail, and the run must go on with the next file
            // in the list.
            string broken = Path.Combine(dir, "in", "Broken.pptx");
            Directory.CreateDirectory(Path.GetDirectoryName(broken));
            File.WriteAllText(broken, "this is not a presentation");

            string[] results = runner.Import(new[] { broken, Sample("Lecture.pptx") }, null, new string[0], false);

            Assert.Equal(new[] { "imported Lecture 00:00:06", "Broken.pptx: Failed", "Lecture.pptx: Imported" }, results);
            Assert.Equal(new[] { "Lecture " + projects + "/Lecture" }, Projects());
        }

        /// <summary>
        /// The CurVer value set by the constructor is replaced by the theory's version: 12 with a
        /// .pptx, 11 with a .ppt.
        /// </summary>
        [Theory]
        [InlineData("12", "Lecture.pptx")]
        [InlineData("11", "Lecture.ppt")]
        public void EditsOfASlideAndTheImageQualityAreSavedReconvertingThePresentation(string version, string file)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurVerKey))
                key.SetValue("", "PowerPoint.Application." + version);
            runner.Import(new[] { Sample(file) }, null, new string[0], false);
            string conversionLog = Path.Combine(projects, "Lecture", "PowerPoint", "ConversionLog.txt");
            DateTime converted = File.GetLastWriteTimeUtc(conversionLog);
            // Waits past one second so a new write of the conversion log gets a later time even
            // where file times have one-second resolution.
            Thread.Sleep(1100);

            runner.EditInMainWindow("Opening slide", "New notes", "7", true);

            // The title and notes the window showed before the edit, taken from the sample deck's
            // first slide.
            Assert.Equal("Sample presentation|Speaker notes for the first slide.", runner.ShownSlide);
            XmlDocument presentation = Presentation("Lecture");
            Assert.Equal("Opening slide", presentation.SelectSingleNode("presentation/slides/slide/title").InnerText);
            Assert.Equal("New notes", presentation.SelectSingleNode("presentation/slides/slide/notes").InnerText);
            Assert.Equal("7", presentation.SelectSingleNode("presentation/properties/imagequality").InnerText);
            XmlDocument powerPointInfo = new XmlDocument();
            powerPointInfo.Load(Path.Combine(projects, "Lecture", "PowerPoint", "PresentationInfo.xml"));
            Assert.Equal("Opening slide", powerPointInfo.SelectSingleNode("presentation/slides/slide/title").InnerText);
            // A later write time of ConversionLog.txt is taken as proof that the presentation was
            // converted again.
            Assert.True(File.GetLastWriteTimeUtc(conversionLog) > converted, "the presentation was not converted again");
            Assert.Equal(new[] { "Lecture " + projects + "/Lecture" }, Projects());
        }

        [Fact]
        public void EditsAreDiscardedWhenTheSaveQuestionOnExitIsAnsweredNo()
        {
            runner.Import(new[] { Sample("Lecture.pptx") }, null, new string[0], false);
            // The presentation XML is read before the edits and must have the same text after the
            // save question is answered No.
            string before = File.ReadAllText(Path.Combine(projects, "Lecture", "aP Lite Flash", "Data", "authorPresentation.xml"));

            Assert.True(runner.EditInMainWindow("Discarded title", "Discarded notes", null, false), "the save question was not asked");

            Assert.Equal(before, File.ReadAllText(Path.Combine(projects, "Lecture", "aP Lite Flash", "Data", "authorPresentation.xml")));
        }

        [Fact]
        public void OptionsStoreAProfileWithPhotoAndLogoTheTemplateAndTheUpdatesOptionUsedByTheNextImport()
        {
            // A 90x120 photo and a 100x40 logo are written as image files for the profile.
            string photo = Path.Combine(dir, "photo.png"), logo = Path.Combine(dir, "logo.png");
            Directory.CreateDirectory(dir);
            using (Bitmap image = new Bitmap(90, 120)) image.Save(photo);
            using (Bitmap image = new Bitmap(100, 40)) image.Save(logo);

            string[] profile = runner.Options(photo, logo).Split('|');

            Assert.Equal("Teacher", profile[0]);
            Assert.Equal("Ada Lovelace", profile[1]);
            Assert.True(File.Exists(profile[2]), profile[2]);
            // The photo is copied under Settings/Teacher in the projects folder rather than kept
            // at the path given.
            Assert.StartsWith(Path.Combine(projects, "Settings", "Teacher"), profile[2].Replace('\\', '/'));
            Assert.True(File.Exists(profile[3]), profile[3]);
            Assert.Equal("no", profile[4]);
            XmlDocument settings = new XmlDocument();
            settings.Load(Path.Combine(projects, "Settings", "settings.xml"));
            // The default template is stored as name~colour.
            Assert.Equal("E-Learning Standard~Blue", settings.SelectSingleNode("RensaLio/template/@default").Value);
            Assert.Equal("no", settings.SelectSingleNode("RensaLio/automaticupdates").InnerText);

            runner.Import(new[] { Sample("Lecture.pptx") }, null, new string[0], false);
            // The next import takes the Blue template colour instead of the Silver seen without
            // these options.
            Assert.Equal("Blue", Presentation("Lecture").SelectSingleNode("presentation/properties/templatecolor").InnerText);

            // the main window gives the imported presentation the default profile when it is saved
            runner.EditInMainWindow("Opening slide", "New notes", null, true);
            // Saving in the main window writes the default profile into the presentation, with the
            // photo and logo copied to Images as PI.jpg and PL.jpg.
            XmlDocument presentation = Presentation("Lecture");
            Assert.Equal("Ada Lovelace", presentation.SelectSingleNode("presentation/properties/presentername").InnerText);
            Assert.Equal("Images/PI.jpg", presentation.SelectSingleNode("presentation/properties/presenterphoto").InnerText);
            Assert.Equal("Images/PL.jpg", presentation.SelectSingleNode("presentation/properties/presentationlogo").InnerText);
            Assert.True(File.Exists(Path.Combine(projects, "Lecture", "aP Lite Flash", "Images", "PI.jpg")));
            Assert.True(File.Exists(Path.Combine(projects, "Lecture", "aP Lite Flash", "Images", "PL.jpg")));
        }
    }
}
