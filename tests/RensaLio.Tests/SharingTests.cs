/*
 * Tests sharing converted presentations to both sharing servers through a local FTP server
 * fixture. The constructor saves every setting the tests may touch and points both servers' host,
 * port and web address at that fixture. It also empties the fixture's folder. Each test then
 * drives Upload and its windows directly, waiting on the Windows Forms message loop with Pump, and
 * checks the zip and XML files that arrive in the server folder. Dispose closes every open window
 * and writes the saved settings back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using WelteVan.Lite;
using Xunit;

namespace RensaLio.Tests
{
    // Sharing to authorSTREAM and WiZiQ (Upload, its windows, Config) against pyftpdlib on 127.0.0.1,
    // which the settings of both sharing servers point at. Run under Xvfb.
    [Collection("PowerPoint")]
    public class SharingTests : IClassFixture<SharingTests.Server>, IDisposable
    {
        /// <summary>
        /// One FTP server is shared by the whole class, with two accounts given as "name:password".
        /// Most tests sign in with the first account; the remembering test also uses the second.
        /// </summary>
        public class Server : FtpServer
        {
            public Server() : base("ada@example.com:secret", "bob@example.com:hunter2") { }
        }

        /// <summary>
        /// These are all the settings a test may change, including the per-user password keys (user
        /// name plus _AS or _WZ). The constructor saves them and Dispose restores them, so a test
        /// leaves no changed settings behind for the next one.
        /// </summary>
        static readonly string[] Keys = { Upload.AS_SERVER_HOST, Upload.AS_SERVER_PORT, Upload.AS_WEB_ADDRESS,
            Upload.WIZIQ_SERVER_HOST, Upload.WIZIQ_SERVER_PORT, Upload.WIZIQ_WEB_ADDRESS, Common.SHARING_PLATFORM_KEY,
            Common.DEFAULT_AS_USER, Common.AS_USERS_LIST, Common.DEFAULT_WIZIQ_USER, Common.WIZIQ_USERS_LIST,
            "ada@example.com_AS", "ada@example.com_WZ", "bob@example.com_AS", Common.AS_SHARING_LIST, Common.WIZIQ_SHARING_LIST };
        /// <summary>
        /// Both servers report links under this address, so an expected link is this address
        /// followed by the uploaded zip's name.
        /// </summary>
        const string Web = "http://127.0.0.1:8000/shared/";

        readonly Server server;
        readonly Config config = new Config();
        readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        /// <summary>
        /// A fresh temp folder for each test instance. It exists only once Converted or a test
        /// creates it, so Dispose must cope with it missing.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "sharing_" + Guid.NewGuid().ToString("N"));

        public SharingTests(Server server)
        {
            this.server = server;
            // Values are read before anything is overwritten; otherwise Dispose would restore the
            // test's own values.
            foreach (string key in Keys)
                saved[key] = config.GetConfigSettings(key);
            // Each server's host, port and web address settings are written under its prefix, all
            // pointing at the loopback server and its current port.
            foreach (string prefix in new[] { "aS", "wiziq" })
            {
                config.SetConfigSettings(prefix + "ServerHost", "127.0.0.1");
                config.SetConfigSettings(prefix + "ServerPort", server.Port.ToString());
                config.SetConfigSettings(prefix + "WebAddress", Web);
            }
            // The server folder outlives each test because the fixture is shared. Emptying it
            // keeps files from an earlier test from satisfying the File.Exists and zip checks.
            foreach (string file in Directory.GetFiles(server.Folder))
                File.Delete(file);
        }

        public void Dispose()
        {
            // Open forms are copied to an array first, because disposing a form changes
            // Application.OpenForms while it is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            foreach (KeyValuePair<string, string> value in saved)
                config.SetConfigSettings(value.Key, value.Value);
            // DirectoryNotFoundException derives from IOException, so a test that never created
            // the folder passes through here quietly.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Runs the message loop in 20 ms steps until done returns true or the timeout (30 s by
        /// default) passes. Upload completion arrives as UI events, so it only shows up while
        /// messages are pumped.
        /// </summary>
        static void Pump(Func<bool> done, int timeout = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done is checked once more after the loop, so a condition that became true on the
            // last step still passes, while a real timeout fails the test.
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Searches all nested children by control Name and returns the first match. Finding
        /// nothing throws an index exception rather than returning null.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Invokes a private event handler as if the control raised it, passing a null sender and
        /// empty event args.
        /// </summary>
        static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Creates an Upload for the given server with the first account's correct credentials.
        /// Only the name and password are set; signing in is left to the caller.
        /// </summary>
        static Upload SignedIn(Common.SharingServer sharingServer)
        {
            Upload upload = new Upload(sharingServer);
            upload.LoginName = "ada@example.com";
            upload.LoginPassword = "secret";
            return upload;
        }

        // A converted presentation as Import leaves it: its project folder with the Flash folder and the PowerPoint file
        Common.PresenationsInfo Converted(string title)
        {
            // The project folder is named after the title, and everything is created under the
            // per-test temp folder.
            string project = Path.Combine(dir, title);
            string flash = Path.Combine(project, "aP Lite Flash");
            Directory.CreateDirectory(Path.Combine(flash, "Data"));
            Directory.CreateDirectory(Path.Combine(flash, "Slides"));
            Directory.CreateDirectory(Path.Combine(project, "PowerPoint"));
            // The files hold only token text, but their paths are what the zip listing assertions
            // compare against.
            File.WriteAllText(Path.Combine(flash, "Data", "authorPresentation.xml"), "<presentation />");
            File.WriteAllText(Path.Combine(flash, "Slides", "slide1.swf"), "FWS");
            File.WriteAllText(Path.Combine(project, "PowerPoint", title + ".pptx"), "pptx");
            Common.PresenationsInfo info = new Common.PresenationsInfo();
            // The path is joined with a literal backslash, matching the form Import stores. Add
            // then uses this exact string to find the details control.
            info.presentationPath = project + "\\aP Lite Flash";
            info.presentationTitle = title;
            info.presentationPPTFile = title + ".pptx";
            info.presentationKeywords = "history,engines";
            info.presentationDescription = "About " + title;
            return info;
        }

        /// <summary>
        /// Adds the presentation to the upload window with "control of" plus the title as its
        /// selected value and a 20 by 15 thumbnail. The selected value is what upload events report
        /// and what SelectedPresentations holds.
        /// </summary>
        PresentationDetails Add(Upload upload, Common.PresenationsInfo info)
        {
            upload.AddPresentation(info.presentationPath, "control of " + info.presentationTitle, info,
                Path.Combine(dir, info.presentationTitle, "PowerPoint", info.presentationTitle + ".pptx"), new Bitmap(20, 15));
            // AddPresentation names the new PresentationDetails control after presentationPath,
            // which is how it is found here.
            return Find<PresentationDetails>(upload, info.presentationPath);
        }

        /// <summary>
        /// Loads the details XML that an upload placed in the server folder beside the zip.
        /// </summary>
        XmlDocument Details(string name)
        {
            XmlDocument details = new XmlDocument();
            details.Load(Path.Combine(server.Folder, name));
            return details;
        }

        [Fact]
        public void SignsInToEachServerWithTheRightPasswordAndRefusesAWrongOne()
        {
            // Both servers are checked against the same FTP accounts.
            foreach (Common.SharingServer sharingServer in new[] { Common.SharingServer.authorSTREAM, Common.SharingServer.WiZiQ })
            {
                Upload upload = SignedIn(sharingServer);
                Assert.True(upload.ValidateUser());
                // A wrong password and then an unknown name must each be refused, which shows
                // validation checks both parts.
                upload.LoginPassword = "wrong";
                Assert.False(upload.ValidateUser());
                upload.LoginName = "nobody@example.com";
                Assert.False(upload.ValidateUser());
            }
        }

        [Fact]
        public void RemembersTheSignedInUsersAndTheirPasswordsThroughConfig()
        {
            // The user list is emptied first, so the expected order depends only on the calls
            // below.
            config.SetConfigSettings(Common.AS_USERS_LIST, "");
            SignedIn(Common.SharingServer.authorSTREAM).RememberUser();
            Upload bob = new Upload(Common.SharingServer.authorSTREAM);
            bob.LoginName = "bob@example.com";
            bob.LoginPassword = "hunter2";
            bob.RememberUser();
            // The first account is remembered a second time. The list assertion below shows it is
            // not added twice.
            SignedIn(Common.SharingServer.authorSTREAM).RememberUser();
            SignedIn(Common.SharingServer.WiZiQ).RememberUser();

            Assert.Equal("ada@example.com", config.GetConfigSettings(Common.DEFAULT_AS_USER));
            // Names keep the order in which they were first remembered, joined by commas.
            Assert.Equal("ada@example.com,bob@example.com", config.GetConfigSettings(Common.AS_USERS_LIST));
            Assert.Equal("secret", config.GetConfigSettings("ada@example.com_AS"));
            Assert.Equal("hunter2", config.GetConfigSettings("bob@example.com_AS"));
            // Passwords are stored per server, under the user name plus _AS or _WZ, so the same
            // account keeps separate entries.
            Assert.Equal("secret", config.GetConfigSettings("ada@example.com_WZ"));
            // The platform key holds the server of the last user remembered, which here is the
            // WiZiQ one.
            Assert.Equal("WiZiQ", config.GetConfigSettings(Common.SHARING_PLATFORM_KEY));
            // An unknown setting reads as an empty string rather than null.
            Assert.Equal("", config.GetConfigSettings("no such setting"));
        }

        [Fact]
        public void TheAddinsImagesAndResourcesComeFromConfig()
        {
            // Both 32 by 32 add-in icons load from Config's embedded images. A missing resource
            // gives null, not an exception.
            using (Image image = Config.GetAddinImage("wiz_32x32.gif"))
                Assert.Equal(new Size(32, 32), image.Size);
            using (Image image = Config.GetAddinImage("aS_32x32.gif"))
                Assert.Equal(new Size(32, 32), image.Size);
            Assert.Null(Config.GetResource("no such resource.xml"));
        }

        [Theory]
        [InlineData(Common.SharingServer.authorSTREAM, "View on authorSTREAM")]
        [InlineData(Common.SharingServer.WiZiQ, "View on WiZiQ")]
        public void UploadsAPresentationWithItsDetailsAndShowsItsLink(Common.SharingServer sharingServer, string linkText)
        {
            Upload upload = SignedIn(sharingServer);
            List<string> uploaded = new List<string>();
            // Each server raises its own event: uploadedPresentation for authorSTREAM,
            // uploadedPresentationSuccessful for WiZiQ. The prefixes record which one fired, and
            // the single-entry check below shows the other did not.
            upload.uploadedPresentation += (selected, key, link) => uploaded.Add("aS " + selected[key] + " " + link);
            upload.uploadedPresentationSuccessful += (selected, key, link) => uploaded.Add("WZ " + selected[key] + " " + link);
            Common.PresenationsInfo info = Converted("Steam Age");
            // The window is shown before adding, and messages are pumped once, so the details
            // control exists and has laid out before StartUpload.
            upload.Show();
            PresentationDetails details = Add(upload, info);
            Application.DoEvents();
            upload.StartUpload();
            // Waits for the one event and for syncButton to be enabled again, which together mark
            // the upload as finished.
            Pump(() => uploaded.Count == 1 && Find<Button>(upload, "syncButton").Enabled);

            // The space in the title becomes a hyphen in the file name: "Steam Age" is uploaded as
            // Steam-Age.zip.
            string expected = (sharingServer == Common.SharingServer.WiZiQ ? "WZ" : "aS") + " control of Steam Age " + Web + "Steam-Age.zip";
            Assert.Equal(new[] { expected }, uploaded);
            // Only the Flash folder's files are zipped, with forward-slash entry names. The
            // PowerPoint copy in the project folder is left out.
            using (ZipFile zip = new ZipFile(Path.Combine(server.Folder, "Steam-Age.zip")))
                Assert.Equal(new[] { "aP Lite Flash/Data/authorPresentation.xml", "aP Lite Flash/Slides/slide1.swf" },
                    zip.Cast<ZipEntry>().Where(e => e.IsFile).Select(e => e.Name).OrderBy(n => n));
            XmlDocument sent = Details("Steam-Age.xml");
            Assert.Equal("Steam Age", sent.SelectSingleNode("presentation/title").InnerText);
            Assert.Equal("history,engines", sent.SelectSingleNode("presentation/tags").InnerText);
            Assert.Equal("About Steam Age", sent.SelectSingleNode("presentation/description").InnerText);
            // With no category chosen, the server's default category is sent, and the display
            // setting defaults to Public.
            Assert.Equal(upload.SelectedCategory, sent.SelectSingleNode("presentation/category").InnerText);
            Assert.Equal("Public", sent.SelectSingleNode("presentation/display").InnerText);

            // After the upload, the details control shows a visible link labelled for the server,
            // with the full URL kept in its Tag.
            LinkLabel link = Find<LinkLabel>(details, "urlLinkLabel");
            Assert.True(link.Visible);
            Assert.Equal(linkText, link.Text);
            Assert.Equal(Web + "Steam-Age.zip", link.Tag);
            Assert.Equal("complete", details.uploadStatus);
        }

        [Fact]
        public void TheLinkShownIsCopiedWithCopyURL()
        {
            Upload upload = SignedIn(Common.SharingServer.authorSTREAM);
            Common.PresenationsInfo info = Converted("Looms");
            // Setting aSLink makes the details control show an existing link without any upload.
            info.aSLink = Web + "Looms.zip";
            upload.Show();
            PresentationDetails details = Add(upload, info);
            Application.DoEvents();

            // The clipboard is cleared first, so the assertion cannot pass on text left over from
            // an earlier test.
            Clipboard.Clear();
            ContextMenuStrip menu = Find<LinkLabel>(details, "urlLinkLabel").ContextMenuStrip;
            menu.Items["copyURLToolStripMenuItem"].PerformClick();
            Assert.Equal(Web + "Looms.zip", Clipboard.GetText());
        }

        [Fact]
        public void EditingTheDetailsInPropertiesAndUploadingAgainSendsTheNewDetails()
        {
            Upload upload = SignedIn(Common.SharingServer.WiZiQ);
            int uploads = 0;
            upload.uploadedPresentationSuccessful += (selected, key, link) => uploads++;
            Common.PresenationsInfo info = Converted("Telegraph");
            upload.Show();
            PresentationDetails details = Add(upload, info);
            Application.DoEvents();
            upload.StartUpload();
            Pump(() => uploads == 1 && Find<Button>(upload, "uploadButton").Enabled);

            // The queued delegate runs only when messages are next pumped, which happens while the
            // properties dialog opened by propertiesLabel_Click is up. It fills that dialog and
            // presses OK, which lets the Call below return.
            upload.BeginInvoke(new MethodInvoker(() =>
            {
                EditPresentationDetails edit = Application.OpenForms.OfType<EditPresentationDetails>().Single();
                Find<TextBox>(edit, "titleTextBox").Text = "The Telegraph";
                Find<TextBox>(edit, "tagsTextBox").Text = "morse";
                Find<TextBox>(edit, "descriptionTextBox").Text = "Wires and codes";
                Find<ComboBox>(edit, "categoryComboBox").SelectedItem = "Computers";
                Find<ComboBox>(edit, "subCategoryComboBox").SelectedItem = "Software";
                Find<ComboBox>(edit, "languageComboBox").SelectedItem = "French";
                Find<CheckBox>(edit, "allowDownloadCheckBox").Checked = true;
                Find<Button>(edit, "okButton").PerformClick();
            }));
            Call(details, "propertiesLabel_Click");
            // The second upload must send the edited details, not the ones captured when the
            // presentation was added.
            upload.StartUpload();
            Pump(() => uploads == 2 && Find<Button>(upload, "uploadButton").Enabled);

            XmlDocument sent = Details("Telegraph.xml");
            Assert.Equal("The Telegraph", sent.SelectSingleNode("presentation/title").InnerText);
            Assert.Equal("morse", sent.SelectSingleNode("presentation/tags").InnerText);
            Assert.Equal("Wires and codes", sent.SelectSingleNode("presentation/description").InnerText);
            Assert.Equal("Computers", sent.SelectSingleNode("presentation/category").InnerText);
            Assert.Equal("Software", sent.SelectSingleNode("presentation/subcategory").InnerText);
            Assert.Equal("French", sent.SelectSingleNode("presentation/language").InnerText);
            Assert.Equal("True", sent.SelectSingleNode("presentation/allowdownload").InnerText);
            // The server still holds exactly two files named after the original title. The
            // re-upload overwrote them rather than adding files named after "The Telegraph".
            Assert.Equal(new[] { "Telegraph.xml", "Telegraph.zip" }, Directory.GetFiles(server.Folder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void RemovingAPresentationTakesItOffTheShareList()
        {
            Upload upload = SignedIn(Common.SharingServer.authorSTREAM);
            upload.Show();
            PresentationDetails first = Add(upload, Converted("Canals"));
            Add(upload, Converted("Railways"));
            Application.DoEvents();

            // The cross removes the presentation from both the visible list and
            // SelectedPresentations, as the next two assertions check.
            Call(first, "crossPictureBox_Click");

            Assert.Equal(new[] { "Railways" }, Find<FlowLayoutPanel>(upload, "presentationsFlowLayoutPanel").Controls
                .Cast<PresentationDetails>().Select(d => d.PresentationInfo.presentationTitle));
            Assert.Equal(new[] { "control of Railways" }, upload.SelectedPresentations.Values.Cast<string>());
            upload.StartUpload();
            // Waiting for the remaining upload first makes the absence of Canals.zip meaningful.
            Pump(() => Find<Button>(upload, "syncButton").Enabled && File.Exists(Path.Combine(server.Folder, "Railways.zip")));
            Assert.False(File.Exists(Path.Combine(server.Folder, "Canals.zip")));
        }

        [Fact]
        public void AnUploadedPresentationKeepsItsLinkInANewMainWindowUntilSyncFindsItGone()
        {
            // Both sharing lists are emptied, so the final check sees only this test's upload.
            config.SetConfigSettings(Common.AS_SHARING_LIST, "");
            config.SetConfigSettings(Common.WIZIQ_SHARING_LIST, "");
            Upload upload = SignedIn(Common.SharingServer.authorSTREAM);
            Common.PresenationsInfo info = Converted("Steam Age");
            upload.Show();
            Add(upload, info);
            upload.StartUpload();
            Pump(() => Find<Button>(upload, "syncButton").Enabled && File.Exists(Path.Combine(server.Folder, "Steam-Age.zip")));
            XmlDocument solution = new XmlDocument();
            // The solution file lists the project with its location, so the new main window can
            // find the presentation and the link recorded for it.
            solution.LoadXml("<solution><project title=\"Steam Age\" date=\"12/1/2025 10:0:0\" duration=\"00:00:02\" /></solution>");
            ((XmlElement)solution.DocumentElement.FirstChild).SetAttribute("location", Path.Combine(dir, "Steam Age"));
            solution.Save(Path.Combine(dir, "solution.xml"));

            // a new main window (as after a restart) reads the link of the shared presentation
            Directory.CreateDirectory(Path.Combine(dir, "Settings"));
            // The Settings folder is created first, under the same temp folder that the solution
            // file was saved in.
            Main main = LiteMainTests.OpenMain(dir);
            LinkLabel aSLink = Find<LinkLabel>(main, "aSLinkLabel");
            // The main window fills the link label after it opens, so the test pumps until the URL
            // appears.
            Pump(() => aSLink.Text == Web + "Steam-Age.zip");
            Assert.Equal("Not uploaded", Find<LinkLabel>(main, "wZLinkLabel").Text);

            // Sync in the new session finds it gone from the server and drops it
            File.Delete(Path.Combine(server.Folder, "Steam-Age.zip"));
            // A new Upload is built from the info the main window read back. That info still marks
            // the presentation as shared.
            Upload again = SignedIn(Common.SharingServer.authorSTREAM);
            again.Show();
            Common.PresenationsInfo read = ((PresentationThumbnail)Find<FlowLayoutPanel>(main, "presentationsFlowLayoutPanel").Controls[0]).GetPresentationInfo;
            Add(again, read);
            // SyncWithServer returns what is missing from the server: one entry here. It also
            // removes that entry from the saved sharing list, leaving it empty.
            Assert.Equal(1, again.SyncWithServer().Count);
            Assert.Equal("", config.GetConfigSettings(Common.AS_SHARING_LIST));
        }

        [Fact]
        public void SyncReportsTheSharedPresentationsThatTheServerNoLongerHas()
        {
            Upload upload = SignedIn(Common.SharingServer.authorSTREAM);
            Hashtable missing = null;
            upload.syncWithAStream += m => missing = m;
            Common.PresenationsInfo kept = Converted("Kept"), gone = Converted("Gone"), never = Converted("Never");
            // Only Kept and Gone are marked as uploaded, and only Kept.zip exists on the server.
            kept.isUploadedOnaS = gone.isUploadedOnaS = true;
            File.WriteAllText(Path.Combine(server.Folder, "Kept.zip"), "zip");
            upload.Show();
            Add(upload, kept);
            Add(upload, gone);
            Add(upload, never);

            // Only Gone is reported. Never is also absent from the server, but it is not marked as
            // uploaded, so sync does not check it.
            upload.SyncWithServer();

            // The reported table uses the presentation path as both key and value.
            Assert.Equal(new[] { gone.presentationPath }, missing.Keys.Cast<string>());
            Assert.Equal(gone.presentationPath, missing[gone.presentationPath]);
        }

        [Fact]
        public void TheCategoriesAndLanguagesOfEachServerComeFromTheDataFile()
        {
            // Categories, subcategories and languages are read per server when the Upload is
            // built, with no sign-in.
            Upload authorStream = new Upload(Common.SharingServer.authorSTREAM);
            Assert.Equal("Education", authorStream.SelectedCategory);
            Assert.Equal("", authorStream.SelectedSubCategory);
            Assert.Contains("Business", authorStream.CategoriesListTable.Keys.Cast<string>());
            // authorSTREAM categories each carry one entry with an empty subcategory name, and it
            // has no language list.
            Assert.Equal("", ((CategoriesInfo)((ArrayList)authorStream.CategoriesListTable["Business"])[0]).subCategoryName);
            Assert.Empty(authorStream.LanguageListTable);

            Upload wiziq = new Upload(Common.SharingServer.WiZiQ);
            Assert.Equal("Academics", wiziq.SelectedCategory);
            Assert.Equal("Mathematics", wiziq.SelectedSubCategory);
            Assert.Equal(new[] { "Programming", "Software" },
                ((ArrayList)wiziq.CategoriesListTable["Computers"]).Cast<CategoriesInfo>().Select(c => c.subCategoryName));
            // WiZiQ maps language display names to codes, such as English to en.
            Assert.Equal("en", wiziq.LanguageListTable["English"]);

            // the window lists them and selects the default category
            wiziq.LoginName = "ada@example.com";
            wiziq.Show();
            PresentationDetails details = Add(wiziq, Converted("Optics"));
            Application.DoEvents();
            ComboBox categories = Find<ComboBox>(details, "categoryComboBox");
            // The combo lists every category, and the default subcategory is copied into the
            // presentation's info.
            Assert.Equal(wiziq.CategoriesListTable.Count, categories.Items.Count);
            Assert.Equal("Academics", categories.SelectedItem);
            Assert.Equal("Mathematics", details.PresentationInfo.subcategoryName);
        }

        [Fact]
        public void TheAddinsUploadAndShareWindowSignsInAndUploadsThePowerPointFile()
        {
            string pptFile = Path.Combine(dir, "Looms.pptx");
            Directory.CreateDirectory(dir);
            File.WriteAllText(pptFile, "pptx");
            Upload upload = new Upload(Common.SharingServer.authorSTREAM);
            // The simple-upload view of the add-in window is set to authorSTREAM, with one known
            // user and a saved password for the sign-in list.
            NewUploadShare share = new NewUploadShare(new Common(), upload);
            share.SetView(NewUploadShare.ViewMode.simpleUpload);
            share.UploadShareServer = NewUploadShare.UploadServer.authorSTREAM;
            share.UploadUsers = new Hashtable { { "ada@example.com", "secret" } };
            share.LoadPPTFileInfo(pptFile);
            share.Show();
            Application.DoEvents();
            // The sign-in panel is shown first. Signing in switches to the upload panel and saves
            // the password under the user's _AS key.
            Assert.True(Find<Panel>(share, "signInPanel").Visible);

            Find<ComboBox>(share, "emailComboBox").SelectedItem = "ada@example.com";
            Find<Button>(share, "signInButton").PerformClick();
            Assert.True(Find<Panel>(share, "uploadPanel").Visible);
            Assert.Equal("secret", config.GetConfigSettings("ada@example.com_AS"));

            Find<Button>(share, "uploadButton").PerformClick();
            // The upload window names the details control after the PowerPoint file path.
            PresentationDetails details = Find<PresentationDetails>(share, pptFile);
            Pump(() => details.uploadStatus == "complete");
            using (ZipFile zip = new ZipFile(Path.Combine(server.Folder, "Looms.zip")))
                Assert.Equal(new[] { "Looms.pptx" }, zip.Cast<ZipEntry>().Where(e => e.IsFile).Select(e => Path.GetFileName(e.Name)));
            // The title sent is the file name without its extension.
            Assert.Equal("Looms", Details("Looms.xml").SelectSingleNode("presentation/title").InnerText);
            Assert.Equal(Web + "Looms.zip", Find<LinkLabel>(details, "urlLinkLabel").Tag);
        }
    }
}
