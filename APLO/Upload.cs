/*
 * Signs in to an FTP sharing server, uploads a batch of presentations and records their links. The
 * constructor reads the host, port and web address for the chosen server, and the category data,
 * before anything else runs. Callers set LoginName and LoginPassword first, then AddPresentation
 * for each item, and then StartUpload. StartUpload packs and sends each presentation on a
 * background thread and uses Invoke for every control change. The Config sharing list, made of
 * "uploadName|link" entries, is written by RememberShared, read by SharedLink and pruned by
 * SyncWithServer, and UploadName is the key across all three.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using IM.quabeRia.Web.Ftp;
using WelteVan.CM.DC.zip;

namespace WelteVan.Lite
{
    /// <summary>
    /// Sharing to authorSTREAM and WiZiQ, and the "Upload" window of rensaLio Lite.
    /// The sharing servers are FTP servers (013's client): signing in is an FTP login with the user's
    /// e-mail and password; an upload zips the presentation's Flash folder (a PowerPoint file is sent
    /// as it is) and stores it with an XML file of its details; the link is the server's web address
    /// followed by the uploaded name. Host, port and web address of each server are settings (Config)
    /// whose defaults are the original hosts. The categories and languages come from the data file
    /// Common\Sharing\categories.xml of the install folder.
    /// </summary>
    public class Upload : Form
    {
        #region Public Delegates and Events
        /// <summary>
        /// Receives the whole key-to-object table, the key of the uploaded presentation and its
        /// link.
        /// </summary>
        public delegate void UploadedPresentation(Hashtable selectedPresentationForUpload, string presentationUploaded, string presentationUrl);
        /// <summary>
        /// Receives a table mapping each missing presentation's key to itself.
        /// </summary>
        public delegate void SyncWithAStream(Hashtable missingOnAS);
        public delegate void ChangesMade();

        /// <summary>
        /// Raised when a presentation has been uploaded to authorSTREAM
        /// </summary>
        public event UploadedPresentation uploadedPresentation;
        /// <summary>
        /// Raised when a presentation has been uploaded to WiZiQ
        /// </summary>
        public event UploadedPresentation uploadedPresentationSuccessful;
        /// <summary>
        /// Raised with the presentations shared before that authorSTREAM no longer has
        /// </summary>
        public event SyncWithAStream syncWithAStream;
        /// <summary>
        /// Raised before the upload starts
        /// </summary>
        public event ChangesMade checkChangesMade;
        #endregion

        #region Settings keys and defaults
        /// <summary>
        /// These are Config keys. An empty value for any of them falls back to the defaults below,
        /// through Setting.
        /// </summary>
        public const string AS_SERVER_HOST = "aSServerHost";
        public const string AS_SERVER_PORT = "aSServerPort";
        public const string AS_WEB_ADDRESS = "aSWebAddress";
        public const string WIZIQ_SERVER_HOST = "wiziqServerHost";
        public const string WIZIQ_SERVER_PORT = "wiziqServerPort";
        public const string WIZIQ_WEB_ADDRESS = "wiziqWebAddress";
        private const string AS_DEFAULT_HOST = "www.authorstream.com";
        private const string WIZIQ_DEFAULT_HOST = "www.wiziq.com";
        #endregion

        #region Instance Variables
        /// <summary>
        /// Selects the settings, the Config list keys, the "_AS"/"_WZ" suffix and which upload
        /// event is raised.
        /// </summary>
        private Common.SharingServer sharingServer;
        private Config configSettings;
        /// <summary>
        /// Both stay "" until set. Connect logs in with them, and RememberUser stores them in
        /// Config.
        /// </summary>
        private string loginName = "";
        private string loginPassword = "";
        private string serverHost;
        private short serverPort;
        /// <summary>
        /// Links are this value with the upload name appended and no separator added, which is why
        /// the defaults end in "/".
        /// </summary>
        private string webAddress;
        /// <summary>
        /// Hashtable.Add throws ArgumentException if the data file repeats a category name.
        /// </summary>
        private Hashtable categoriesListTable = new Hashtable();
        /// <summary>
        /// SortedList keeps the languages ordered by name and throws on a repeated name.
        /// </summary>
        private SortedList languageListTable = new SortedList();
        private string selectedCategory = "";
        private string selectedSubCategory = "";
        private Hashtable selectedPresentations = new Hashtable();
        /// <summary>
        /// Stays null until the first upload. It is checked to refuse a second run and to refuse
        /// removing a presentation during a run.
        /// </summary>
        private Thread uploadThread;
        #endregion

        #region Controls
        private Label signedInLabel;
        private FlowLayoutPanel presentationsFlowLayoutPanel;
        private Label statusLabel;
        private Button uploadButton;
        private Button syncButton;
        private Button closeButton;
        #endregion

        #region Constructor
        public Upload(Common.SharingServer server)
        {
            InitializeComponent();
            sharingServer = server;
            configSettings = new Config();
            // Any server value other than authorSTREAM takes the WiZiQ settings.
            if (server == Common.SharingServer.authorSTREAM)
            {
                serverHost = Setting(AS_SERVER_HOST, AS_DEFAULT_HOST);
                // Convert.ToInt16 throws on a stored port that is not a number or lies outside the
                // short range, such as "70000".
                serverPort = Convert.ToInt16(Setting(AS_SERVER_PORT, "21"));
                webAddress = Setting(AS_WEB_ADDRESS, "http://" + AS_DEFAULT_HOST + "/");
            }
            else
            {
                serverHost = Setting(WIZIQ_SERVER_HOST, WIZIQ_DEFAULT_HOST);
                serverPort = Convert.ToInt16(Setting(WIZIQ_SERVER_PORT, "21"));
                webAddress = Setting(WIZIQ_WEB_ADDRESS, "http://" + WIZIQ_DEFAULT_HOST + "/");
            }
            // The constructor throws if categories.xml is missing. It also throws if the file has
            // no server element for this server, because serverNode is then null.
            LoadCategories();
        }
        #endregion

        #region Properties
        public string LoginName
        {
            get { return loginName; }
            set { loginName = value; }
        }

        public string LoginPassword
        {
            get { return loginPassword; }
            set { loginPassword = value; }
        }

        /// <summary>
        /// Categories of the server: name -> ArrayList of CategoriesInfo (its sub-categories)
        /// </summary>
        public Hashtable CategoriesListTable
        {
            get { return categoriesListTable; }
        }

        /// <summary>
        /// Languages of the server: name -> code
        /// </summary>
        public SortedList LanguageListTable
        {
            get { return languageListTable; }
        }

        public string SelectedCategory
        {
            get { return selectedCategory; }
        }

        public string SelectedSubCategory
        {
            get { return selectedSubCategory; }
        }

        /// <summary>
        /// Presentations of the window: key -> the caller's object, handed back in the upload events
        /// </summary>
        public Hashtable SelectedPresentations
        {
            get { return selectedPresentations; }
        }

        /// <summary>
        /// The address of the server's web site that the links start with
        /// </summary>
        public string WebAddress
        {
            get { return webAddress; }
        }
        #endregion

        #region Server

        private string Setting(string key, string defaultValue)
        {
            // Treats an empty Config value as unset, so a missing "aSServerPort" gives "21".
            string value = configSettings.GetConfigSettings(key);
            return value == "" ? defaultValue : value;
        }

        private FtpConnection Connect()
        {
            // Opens a new logged-in connection on every call with the current credentials, and the
            // FTP log output is discarded.
            return FtpConnection.Create(serverHost, serverPort, TextWriter.Null, TextWriter.Null, loginName, loginPassword);
        }

        /// <summary>
        /// Signs in to the sharing server with LoginName and LoginPassword
        /// </summary>
        /// <returns>True when the server accepts them</returns>
        public bool ValidateUser()
        {
            // Any exception counts as a refusal, so a wrong password and an unreachable host both
            // return false.
            try
            {
                Connect().Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Remembers the signed in user and password (Config keys defaultAsUser / defaultWiziqUser,
        /// aSUsersList / wiziqUsersList and &lt;mail&gt;_AS / &lt;mail&gt;_WZ) and the sharing platform
        /// </summary>
        public void RememberUser()
        {
            // Starts from the authorSTREAM keys, and the WiZiQ branch swaps all three.
            string defaultUserKey = Common.DEFAULT_AS_USER;
            string usersListKey = Common.AS_USERS_LIST;
            string appendValue = "_AS";
            if (sharingServer == Common.SharingServer.WiZiQ)
            {
                defaultUserKey = Common.DEFAULT_WIZIQ_USER;
                usersListKey = Common.WIZIQ_USERS_LIST;
                appendValue = "_WZ";
            }
            configSettings.SetConfigSettings(Common.SHARING_PLATFORM_KEY, sharingServer.ToString());
            configSettings.SetConfigSettings(defaultUserKey, loginName);
            // The password is stored under the login name plus the suffix, so "user1" gives the
            // key "user1_AS".
            configSettings.SetConfigSettings(loginName + appendValue, loginPassword);
            string usersList = configSettings.GetConfigSettings(usersListKey);
            // Splitting "" yields one empty entry, so the first user is written as just "user1".
            // The name check is exact and case-sensitive, so the same login is never listed twice.
            if (Array.IndexOf(usersList.Split(','), loginName) < 0)
            {
                configSettings.SetConfigSettings(usersListKey, usersList == "" ? loginName : usersList + "," + loginName);
            }
        }

        /// <summary>
        /// Keeps a presentation shared with its link (null: drops it) in the server's sharing list
        /// (Config keys aSSharingList / wiziqSharingList: uploadName|link, comma separated)
        /// </summary>
        internal void RememberShared(Common.PresenationsInfo presentationInfo, string link)
        {
            string sharingListKey = (sharingServer == Common.SharingServer.WiZiQ) ? Common.WIZIQ_SHARING_LIST : Common.AS_SHARING_LIST;
            string entryStart = UploadName(presentationInfo) + "|";
            ArrayList sharingList = new ArrayList();
            // Rebuilds the list without empty entries and without this presentation's entry. For
            // example, "a.zip|L1,b.zip|L2" with b and link L3 becomes "a.zip|L1,b.zip|L3", and
            // with a null link it becomes "a.zip|L1".
            foreach (string entry in configSettings.GetConfigSettings(sharingListKey).Split(','))
            {
                if (entry != "" && !entry.StartsWith(entryStart))
                {
                    sharingList.Add(entry);
                }
            }
            if (link != null)
            {
                sharingList.Add(entryStart + link);
            }
            configSettings.SetConfigSettings(sharingListKey, String.Join(",", (string[])sharingList.ToArray(typeof(string))));
        }

        /// <summary>
        /// Link of a presentation in the server's sharing list, "" when it is not shared there
        /// </summary>
        internal static string SharedLink(Common.SharingServer server, Common.PresenationsInfo presentationInfo)
        {
            // Reads a fresh Config on each call. The first entry that starts with "uploadName|"
            // wins, and presentations whose names clean up to the same upload name share one
            // entry.
            string sharingListKey = (server == Common.SharingServer.WiZiQ) ? Common.WIZIQ_SHARING_LIST : Common.AS_SHARING_LIST;
            string entryStart = UploadName(presentationInfo) + "|";
            foreach (string entry in new Config().GetConfigSettings(sharingListKey).Split(','))
            {
                if (entry.StartsWith(entryStart))
                {
                    return entry.Substring(entryStart.Length);
                }
            }
            return "";
        }

        /// <summary>
        /// Reads the categories and languages of the server from the data file
        /// </summary>
        private void LoadCategories()
        {
            // The data file is found next to the executing assembly, not in the working directory.
            string categoriesFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                Path.Combine("Common", Path.Combine("Sharing", "categories.xml")));
            XmlDocument categoriesXml = new XmlDocument();
            categoriesXml.Load(categoriesFile);
            // Selects the server by its enum name, for example sharing/server[@name='WiZiQ'].
            XmlNode serverNode = categoriesXml.SelectSingleNode("sharing/server[@name='" + sharingServer.ToString() + "']");
            foreach (XmlNode categoryNode in serverNode.SelectNodes("category"))
            {
                string categoryName = categoryNode.Attributes["name"].Value;
                ArrayList subCategories = new ArrayList();
                foreach (XmlNode subCategoryNode in categoryNode.SelectNodes("subcategory"))
                {
                    CategoriesInfo subCategory = new CategoriesInfo();
                    subCategory.categoryName = categoryName;
                    subCategory.subCategoryName = subCategoryNode.Attributes["name"].Value;
                    subCategories.Add(subCategory);
                    // A default sub-category counts only when its category is marked default too,
                    // and the last such pair read wins.
                    if (subCategoryNode.Attributes["default"] != null && categoryNode.Attributes["default"] != null)
                    {
                        selectedSubCategory = subCategory.subCategoryName;
                    }
                }
                // A category without sub-categories gets one entry that holds only the category
                // name, so every table value has at least one item.
                if (subCategories.Count == 0)
                {
                    CategoriesInfo category = new CategoriesInfo();
                    category.categoryName = categoryName;
                    subCategories.Add(category);
                }
                categoriesListTable.Add(categoryName, subCategories);
                // When several categories are marked default, the last one read wins.
                if (categoryNode.Attributes["default"] != null)
                {
                    selectedCategory = categoryName;
                }
            }
            foreach (XmlNode languageNode in serverNode.SelectNodes("language"))
            {
                languageListTable.Add(languageNode.Attributes["name"].Value, languageNode.Attributes["code"].Value);
            }
        }

        /// <summary>
        /// Name a presentation is uploaded under: its folder (or PowerPoint file) name, letters, digits, - and _ only
        /// </summary>
        internal static string UploadName(Common.PresenationsInfo presentationInfo)
        {
            string name;
            // An existing folder path is trimmed of a trailing separator, and then the name of its
            // parent folder is used. For example, "C:\proj\Talk\flash\" gives "Talk".
            if (presentationInfo.presentationPath != null && Directory.Exists(presentationInfo.presentationPath))
            {
                name = Path.GetFileName(Path.GetDirectoryName(presentationInfo.presentationPath.Replace('\\', '/').TrimEnd('/')));
            }
            else
            {
                // Otherwise the PowerPoint file's name without its extension is used, so
                // "D:\decks\Q1 plan.pptx" gives "Q1 plan".
                name = Path.GetFileNameWithoutExtension(presentationInfo.powerPointFilePath.Replace('\\', '/'));
            }
            StringBuilder uploadName = new StringBuilder();
            foreach (char c in name)
            {
                // Each other character, the space included, becomes '-', so "Q1 plan" turns into
                // "Q1-plan". char.IsLetterOrDigit also keeps non-ASCII letters.
                uploadName.Append(char.IsLetterOrDigit(c) || c == '-' || c == '_' ? c : '-');
            }
            // The name always ends in ".zip", even when a single PowerPoint file is packed.
            return uploadName.ToString() + ".zip";
        }

        /// <summary>
        /// Link of an uploaded presentation
        /// </summary>
        internal string PresentationLink(string uploadName)
        {
            return webAddress + uploadName;
        }

        /// <summary>
        /// Uploads a presentation with its details
        /// </summary>
        /// <param name="presentationInfo">The presentation and its details</param>
        /// <returns>The link of the uploaded presentation</returns>
        internal string UploadPresentation(Common.PresenationsInfo presentationInfo)
        {
            string uploadName = UploadName(presentationInfo);
            // The GUID in "N" format (32 hex digits) gives each upload its own temporary folder,
            // so parallel or repeated uploads of the same name do not collide.
            string temporaryFolder = Path.Combine(Path.GetTempPath(), "rensaLioUpload" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temporaryFolder);
            try
            {
                string packagePath = Path.Combine(temporaryFolder, uploadName);
                // A presentation folder is zipped as a whole, and otherwise only its PowerPoint
                // file is packed.
                if (presentationInfo.presentationPath != null && Directory.Exists(presentationInfo.presentationPath))
                {
                    if (!new selriRelZip().zipFile(presentationInfo.presentationPath, packagePath))
                    {
                        // UploadPresentations catches this exception and shows the message in the
                        // status label.
                        throw new ApplicationException("The presentation could not be packed.");
                    }
                }
                else
                {
                    ZipFile(presentationInfo.powerPointFilePath, packagePath);
                }
                // The details file has the same name with ".xml", for example "Q1-plan.xml".
                string detailsPath = Path.Combine(temporaryFolder, Path.ChangeExtension(uploadName, ".xml"));
                WriteDetails(presentationInfo, detailsPath);

                // Both files go over one connection, which the inner finally closes even when a
                // transfer throws.
                FtpConnection connection = Connect();
                try
                {
                    // Overwrite mode means a re-upload under the same name replaces the copy on
                    // the server.
                    new PassiveFileUpload(connection, packagePath, uploadName, FileTransfer.TransferMode.Overwrite).Upload(TextWriter.Null, TextWriter.Null);
                    new PassiveFileUpload(connection, detailsPath, Path.GetFileName(detailsPath), FileTransfer.TransferMode.Overwrite).Upload(TextWriter.Null, TextWriter.Null);
                }
                finally
                {
                    connection.Close();
                }
                // The link is returned only after both files have been sent, and any failure
                // propagates to the caller instead.
                return PresentationLink(uploadName);
            }
            finally
            {
                // Removes the zip, the details file and any "file" folder, whether the upload
                // succeeded or threw.
                Directory.Delete(temporaryFolder, true);
            }
        }

        /// <summary>
        /// Packs a single PowerPoint file
        /// </summary>
        private static void ZipFile(string filePath, string zipPath)
        {
            // Copies the file into a "file" subfolder of the temporary folder, so the zip contains
            // that one file, and the folder goes with the temporary folder.
            string fileFolder = Path.Combine(Path.GetDirectoryName(zipPath), "file");
            Directory.CreateDirectory(fileFolder);
            File.Copy(filePath, Path.Combine(fileFolder, Path.GetFileName(filePath)));
            if (!new selriRelZip().zipFile(fileFolder, zipPath))
            {
                throw new ApplicationException("The presentation could not be packed.");
            }
        }

        /// <summary>
        /// Writes the details of a presentation that go with it to the server
        /// </summary>
        private static void WriteDetails(Common.PresenationsInfo presentationInfo, string detailsPath)
        {
            XmlTextWriter detailsWriter = new XmlTextWriter(detailsPath, Encoding.UTF8);
            detailsWriter.Formatting = Formatting.Indented;
            detailsWriter.WriteStartDocument();
            detailsWriter.WriteStartElement("presentation");
            detailsWriter.WriteElementString("title", presentationInfo.presentationTitle);
            detailsWriter.WriteElementString("tags", presentationInfo.presentationKeywords);
            detailsWriter.WriteElementString("description", presentationInfo.presentationDescription);
            detailsWriter.WriteElementString("category", presentationInfo.categoryName);
            detailsWriter.WriteElementString("subcategory", presentationInfo.subcategoryName);
            detailsWriter.WriteElementString("language", presentationInfo.presentationLanguage);
            detailsWriter.WriteElementString("display", presentationInfo.presentationDisplay);
            // bool.ToString writes "True" or "False".
            detailsWriter.WriteElementString("allowdownload", presentationInfo.allowToDownload.ToString());
            detailsWriter.WriteEndElement();
            detailsWriter.WriteEndDocument();
            // Closing flushes the file, so it is complete before it is uploaded.
            detailsWriter.Close();
        }

        /// <summary>
        /// Names of the files the user has on the server
        /// </summary>
        internal ArrayList SharedNames()
        {
            FtpConnection connection = Connect();
            try
            {
                // Lists the login's current directory and parses the listing as a Unix-style one.
                // The names found are compared with UploadName results.
                string listing = Encoding.UTF8.GetString(new PassiveDirectoryList(connection).GetList(null, TextWriter.Null, TextWriter.Null));
                ArrayList names = new ArrayList();
                foreach (FileNode node in new UnixFileNode().FromFtpList(listing, "/"))
                {
                    names.Add(node.Name);
                }
                return names;
            }
            finally
            {
                connection.Close();
            }
        }

        #endregion

        #region Window

        /// <summary>
        /// Adds a presentation to the window's list of presentations to share
        /// </summary>
        /// <param name="key">Key of the presentation (the caller's, handed back in the events)</param>
        /// <param name="selectedObject">The caller's object of the presentation</param>
        /// <param name="presentationInfo">The presentation</param>
        /// <param name="pptFile">Its PowerPoint file</param>
        /// <param name="thumbnail">Its thumbnail (null for the file's preview)</param>
        public void AddPresentation(string key, object selectedObject, Common.PresenationsInfo presentationInfo, string pptFile, Image thumbnail)
        {
            // Because the indexer is used, a repeated key replaces the stored object rather than
            // throwing.
            selectedPresentations[key] = selectedObject;
            PresentationDetails details = new PresentationDetails();
            // The control is named after the key, which lets ControlRemoved drop the matching
            // table entry.
            details.Name = key;
            details.PresentationInfo = presentationInfo;
            details.UploadClassObject = this;
            details.UploadUsingWiziq = (sharingServer == Common.SharingServer.WiZiQ);
            details.PPTFile = pptFile;
            details.PresentationTitle = presentationInfo.presentationTitle;
            details.PresentationThumbnail = thumbnail;
            details.OnCrossCLickCloseMessageEvent += new PresentationDetails.OnCrossCLickCloseMessage(details_OnCrossCLickCloseMessageEvent);
            presentationsFlowLayoutPanel.Controls.Add(details);
            // A link already known for this server is shown at once. Null and "" both mean no
            // link.
            string link = (sharingServer == Common.SharingServer.WiZiQ) ? presentationInfo.wzLink : presentationInfo.aSLink;
            if (link != null && link != "")
            {
                details.UpdateLink(link);
            }
            uploadButton.Enabled = true;
        }

        private void details_OnCrossCLickCloseMessageEvent(out bool removeControl, bool uploadComplete)
        {
            // Removal is allowed only while no upload thread is alive, and otherwise the control
            // stays and a message explains why.
            removeControl = uploadThread == null || !uploadThread.IsAlive;
            if (!removeControl)
            {
                MessageBox.Show("The presentation cannot be removed while the upload is running.", "Upload", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void presentationsFlowLayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Keeps the table and the Upload button in step with the panel, whatever removed the
            // control.
            selectedPresentations.Remove(e.Control.Name);
            uploadButton.Enabled = presentationsFlowLayoutPanel.Controls.Count > 0;
        }

        private void Upload_Load(object sender, EventArgs e)
        {
            // Runs on Load, so LoginName must be set before the window is shown.
            signedInLabel.Text = "Signed in to " + sharingServer.ToString() + " as " + loginName;
        }

        private void uploadButton_Click(object sender, EventArgs e)
        {
            StartUpload();
        }

        /// <summary>
        /// Uploads the presentations of the window one after another
        /// </summary>
        public void StartUpload()
        {
            // A call made while an upload is running is ignored.
            if (uploadThread != null && uploadThread.IsAlive)
            {
                return;
            }
            // Raised synchronously on the caller's thread, before the list of presentations is
            // copied.
            if (checkChangesMade != null)
            {
                checkChangesMade();
            }
            // Copies the panel's controls, so the thread walks a fixed list even if the panel
            // changes.
            ArrayList presentationsToUpload = new ArrayList(presentationsFlowLayoutPanel.Controls);
            uploadButton.Enabled = syncButton.Enabled = false;
            uploadThread = new Thread(new ParameterizedThreadStart(UploadPresentations));
            uploadThread.IsBackground = true;
            uploadThread.Start(presentationsToUpload);
        }

        private void UploadPresentations(object presentationsToUpload)
        {
            // An InvalidOperationException, which Invoke and BeginInvoke raise when the window no
            // longer has a handle, ends the thread without further work.
            try
            {
            foreach (PresentationDetails details in (ArrayList)presentationsToUpload)
            {
                // Every control change is marshalled with Invoke, which waits for the UI thread
                // before the upload continues.
                this.Invoke(new MethodInvoker(delegate
                {
                    details.DisabledControls();
                    details.ShowHideProgressBar(true);
                    details.UpdateProgressBar(10);
                    details.updateStatusLabel = "Uploading...";
                    statusLabel.Text = "Uploading " + details.PresentationInfo.presentationTitle;
                }));
                try
                {
                    // The upload and the Config write both run on the background thread.
                    string link = UploadPresentation(details.PresentationInfo);
                    RememberShared(details.PresentationInfo, link);
                    this.Invoke(new MethodInvoker(delegate
                    {
                        details.UpdateProgressBar(100);
                        details.uploadStatus = "complete";
                        details.updateStatusLabel = "Uploaded";
                        details.UpdateLink(link);
                        details.EnabledControls();
                        // Raised on the UI thread, so handlers can update controls.
                        RaiseUploaded(details.Name, link);
                    }));
                }
                catch (Exception ex)
                {
                    // A failure stops only this presentation and the loop moves on. The status
                    // label keeps the error until the next presentation overwrites it.
                    this.Invoke(new MethodInvoker(delegate
                    {
                        details.ShowHideProgressBar(false);
                        details.uploadStatus = "failed";
                        details.updateStatusLabel = "Upload failed";
                        details.EnabledControls();
                        statusLabel.Text = ex.Message;
                    }));
                }
            }
            this.BeginInvoke(new MethodInvoker(delegate
            {
                // The label reflects only the last presentation. It still reads "Uploading ..."
                // only if that last upload succeeded, because a failure replaces the text with the
                // error.
                if (statusLabel.Text.StartsWith("Uploading"))
                {
                    statusLabel.Text = "Upload complete.";
                }
                uploadButton.Enabled = presentationsFlowLayoutPanel.Controls.Count > 0;
                syncButton.Enabled = true;
            }));
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void RaiseUploaded(string key, string link)
        {
            // The authorSTREAM event and the WiZiQ event carry the same arguments, and only the
            // event for this window's server is raised.
            if (sharingServer == Common.SharingServer.authorSTREAM)
            {
                if (uploadedPresentation != null)
                {
                    uploadedPresentation(selectedPresentations, key, link);
                }
            }
            else if (uploadedPresentationSuccessful != null)
            {
                uploadedPresentationSuccessful(selectedPresentations, key, link);
            }
        }

        private void syncButton_Click(object sender, EventArgs e)
        {
            SyncWithServer();
        }

        /// <summary>
        /// Finds the presentations of the window shared before that the server no longer has
        /// </summary>
        /// <returns>The missing presentations: key -> key</returns>
        public Hashtable SyncWithServer()
        {
            // Runs on the calling thread, which is the UI thread when the Sync button is used, and
            // it blocks while the server is listed.
            Hashtable missingOnServer = new Hashtable();
            try
            {
                ArrayList sharedNames = SharedNames();
                foreach (PresentationDetails details in presentationsFlowLayoutPanel.Controls)
                {
                    // What counts as shared is the flag on the presentation's details, not the
                    // Config list. The flag is compared against the exact, case-sensitive upload
                    // names from the server.
                    bool shared = (sharingServer == Common.SharingServer.WiZiQ) ? details.PresentationInfo.isUploadedOnWiziq : details.PresentationInfo.isUploadedOnaS;
                    if (shared && !sharedNames.Contains(UploadName(details.PresentationInfo)))
                    {
                        missingOnServer.Add(details.Name, details.Name);
                        // Each missing presentation is also dropped from the Config sharing list.
                        RememberShared(details.PresentationInfo, null);
                    }
                }
                statusLabel.Text = missingOnServer.Count + " presentation(s) no longer on " + sharingServer.ToString() + ".";
                // The event is raised only for authorSTREAM and only when something is missing.
                if (sharingServer == Common.SharingServer.authorSTREAM && missingOnServer.Count > 0 && syncWithAStream != null)
                {
                    syncWithAStream(missingOnServer);
                }
            }
            catch (Exception ex)
            {
                // On failure the message is shown, and the table is returned as far as it was
                // filled, which is empty if the listing failed.
                statusLabel.Text = ex.Message;
            }
            return missingOnServer;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the fixed-size dialog. The Upload button starts disabled until AddPresentation,
        /// and ControlRemoved and Load are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.signedInLabel = new Label();
            this.presentationsFlowLayoutPanel = new FlowLayoutPanel();
            this.statusLabel = new Label();
            this.uploadButton = new Button();
            this.syncButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();
            // signedInLabel
            this.signedInLabel.AutoSize = true;
            this.signedInLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.signedInLabel.Location = new Point(12, 10);
            this.signedInLabel.Name = "signedInLabel";
            // presentationsFlowLayoutPanel
            this.presentationsFlowLayoutPanel.AutoScroll = true;
            this.presentationsFlowLayoutPanel.BorderStyle = BorderStyle.FixedSingle;
            this.presentationsFlowLayoutPanel.Location = new Point(12, 32);
            this.presentationsFlowLayoutPanel.Name = "presentationsFlowLayoutPanel";
            this.presentationsFlowLayoutPanel.Size = new Size(600, 330);
            this.presentationsFlowLayoutPanel.ControlRemoved += new ControlEventHandler(this.presentationsFlowLayoutPanel_ControlRemoved);
            // statusLabel
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.Location = new Point(12, 372);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(320, 16);
            // uploadButton
            this.uploadButton.Enabled = false;
            this.uploadButton.Location = new Point(348, 370);
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.Size = new Size(84, 23);
            this.uploadButton.Text = "Upload";
            this.uploadButton.Click += new EventHandler(this.uploadButton_Click);
            // syncButton
            this.syncButton.Location = new Point(438, 370);
            this.syncButton.Name = "syncButton";
            this.syncButton.Size = new Size(84, 23);
            this.syncButton.Text = "Sync";
            this.syncButton.Click += new EventHandler(this.syncButton_Click);
            // closeButton
            this.closeButton.Location = new Point(528, 370);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(84, 23);
            this.closeButton.Text = "Close";
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // Upload
            this.ClientSize = new Size(624, 402);
            this.Controls.AddRange(new Control[] { this.signedInLabel, this.presentationsFlowLayoutPanel, this.statusLabel,
                this.uploadButton, this.syncButton, this.closeButton });
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Upload";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload";
            this.Load += new EventHandler(this.Upload_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
