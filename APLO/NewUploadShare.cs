/*
 * Signs a user in to an upload service and then uploads one PowerPoint file in the background,
 * showing progress in this window. The caller sets UploadShareServer and UploadUsers, then calls
 * LoadPPTFileInfo, which builds the PresenationsInfo and the PresentationDetails control that the
 * upload steps later drive. Sign in checks the e-mail through Common and the credentials through
 * Upload, then swaps the sign in panel for the upload panel. The upload runs UploadPresentation on
 * a worker thread and sends every control change back to the UI thread with Invoke or BeginInvoke.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// "Upload and Share" window of the add-in: signs in to authorSTREAM or WiZiQ and uploads the
    /// active PowerPoint file with its details through Upload
    /// </summary>
    public class NewUploadShare : Form
    {
        #region Public Enums
        /// <summary>
        /// Picks the panel SetView shows. Both panels sit at the same spot, so only one of them is
        /// visible at a time.
        /// </summary>
        public enum ViewMode
        {
            simpleUpload,
            fullUpload
        }

        /// <summary>
        /// Sets the heading text. LoadPPTFileInfo also reads it to set the WiZiQ flag of the
        /// details control, so set it before that call.
        /// </summary>
        public enum UploadServer
        {
            authorSTREAM,
            WiziQ
        }
        #endregion

        #region Instance Variables
        private Common commonObject;
        private Upload uploadOptions;
        private Config configObject;
        /// <summary>
        /// Keys are e-mail addresses and values are passwords. The combo box lists the keys, and
        /// its selection handler copies the matching value into the password box.
        /// </summary>
        private Hashtable uploadUsers = new Hashtable();
        private string uploadUsersList = "";
        private string userMailId = "";
        private UploadServer uploadShareServer = UploadServer.authorSTREAM;
        private Common.PresenationsInfo presentationInfo;
        private PresentationDetails presentationDetails;
        /// <summary>
        /// Worker that runs UploadFile. It is kept so that a click while it is alive starts
        /// nothing.
        /// </summary>
        private Thread uploadThread;
        #endregion

        #region Controls
        private Label serverLabel;
        private Panel signInPanel;
        private Label emailLabel;
        private ComboBox emailComboBox;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button signInButton;
        private Panel uploadPanel;
        private Label userLabel;
        private Button signOutButton;
        private Button uploadButton;
        private Label statusLabel;
        private Button closeButton;
        #endregion

        #region Constructor
        public NewUploadShare(Common commonFields, Upload uploadObject)
        {
            InitializeComponent();
            commonObject = commonFields;
            uploadOptions = uploadObject;
        }
        #endregion

        #region Properties
        public string UserMailId
        {
            get { return userMailId; }
            set
            {
                userMailId = value;
                userLabel.Text = "Signed in as " + value;
            }
        }

        /// <summary>
        /// Users signed in before: e-mail -> password
        /// </summary>
        public Hashtable UploadUsers
        {
            get { return uploadUsers; }
            // Replaces the table and rebuilds the combo box from its keys, in the Hashtable's
            // enumeration order, which is not defined.
            set
            {
                uploadUsers = value;
                emailComboBox.Items.Clear();
                foreach (DictionaryEntry user in uploadUsers)
                {
                    emailComboBox.Items.Add(user.Key.ToString());
                }
            }
        }

        public string UploadUsersList
        {
            get { return uploadUsersList; }
            set { uploadUsersList = value; }
        }

        public UploadServer UploadShareServer
        {
            get { return uploadShareServer; }
            set
            {
                uploadShareServer = value;
                serverLabel.Text = (value == UploadServer.authorSTREAM) ? "Share on authorSTREAM" : "Share on WiZiQ";
            }
        }

        public Config ConfigObject
        {
            get { return configObject; }
            set { configObject = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the sign in (simpleUpload) or the upload (fullUpload) view
        /// </summary>
        public void SetView(ViewMode view)
        {
            signInPanel.Visible = (view == ViewMode.simpleUpload);
            uploadPanel.Visible = (view == ViewMode.fullUpload);
        }

        /// <summary>
        /// Shows the PowerPoint file to upload
        /// </summary>
        public void LoadPPTFileInfo(string pptFilePath)
        {
            presentationInfo = new Common.PresenationsInfo();
            presentationInfo.powerPointFilePath = pptFilePath;
            // The title is the file name without its extension. Backslashes become slashes first,
            // so "C:\Decks\Intro.pptx" gives "Intro".
            presentationInfo.presentationTitle = Path.GetFileNameWithoutExtension(pptFilePath.Replace('\\', '/'));
            // Keywords, description, language and subcategory start empty; only the path and the
            // title come from the file.
            presentationInfo.presentationKeywords = "";
            presentationInfo.presentationDescription = "";
            presentationInfo.presentationLanguage = "";
            presentationInfo.subcategoryName = "";
            presentationDetails = new PresentationDetails();
            presentationDetails.Name = pptFilePath;
            presentationDetails.PresentationInfo = presentationInfo;
            presentationDetails.UploadClassObject = uploadOptions;
            // The flag is taken from the server chosen at this moment; a later change to
            // UploadShareServer does not reach this control.
            presentationDetails.UploadUsingWiziq = (uploadShareServer == UploadServer.WiziQ);
            presentationDetails.PPTFile = pptFilePath;
            presentationDetails.PresentationTitle = presentationInfo.presentationTitle;
            // Placed below the user label and the Change user button of the upload panel.
            presentationDetails.Location = new Point(10, 30);
            // The details control's close event closes this whole window.
            presentationDetails.OnCrossCLickCloseMessageEvent += new PresentationDetails.OnCrossCLickCloseMessage(presentationDetails_OnCrossCLickCloseMessageEvent);
            uploadPanel.Controls.Add(presentationDetails);
        }

        #endregion

        #region Private Functions & Methods

        private void presentationDetails_OnCrossCLickCloseMessageEvent(out bool removeControl, bool uploadComplete)
        {
            // False leaves the details control in place while the window closes.
            removeControl = false;
            this.Close();
        }

        private void emailComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a selected address that is a key of uploadUsers fills in the password.
            if (emailComboBox.SelectedItem != null && uploadUsers.ContainsKey(emailComboBox.SelectedItem))
            {
                passwordTextBox.Text = uploadUsers[emailComboBox.SelectedItem].ToString();
            }
        }

        private void signInButton_Click(object sender, EventArgs e)
        {
            // The e-mail is trimmed; the password is passed exactly as typed.
            uploadOptions.LoginName = emailComboBox.Text.Trim();
            uploadOptions.LoginPassword = passwordTextBox.Text;
            // An empty or malformed e-mail stops here, before Upload is asked to check the user.
            if (uploadOptions.LoginName == "" || !commonObject.ValidateEmail(uploadOptions.LoginName))
            {
                MessageBox.Show("Please enter a valid e-mail address.", "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Cursor = Cursors.WaitCursor;
            // The check runs on the UI thread, so the window does not respond until it returns;
            // the wait cursor covers that time.
            bool validUser = uploadOptions.ValidateUser();
            Cursor = Cursors.Default;
            if (validUser)
            {
                // Only a valid sign in is remembered; after that the label and the upload view
                // follow.
                uploadOptions.RememberUser();
                UserMailId = uploadOptions.LoginName;
                SetView(ViewMode.fullUpload);
            }
            else
            {
                MessageBox.Show("Sign in failed. The e-mail address or the password is incorrect.", "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void signOutButton_Click(object sender, EventArgs e)
        {
            // Only swaps the panels. The login held in uploadOptions stays until the next sign in
            // overwrites it.
            SetView(ViewMode.simpleUpload);
        }

        private void uploadButton_Click(object sender, EventArgs e)
        {
            // While an upload is running, further clicks do nothing.
            if (uploadThread != null && uploadThread.IsAlive)
            {
                return;
            }
            uploadButton.Enabled = false;
            // Needs LoadPPTFileInfo to have run, since presentationDetails and presentationInfo
            // come from it.
            presentationDetails.DisabledControls();
            presentationDetails.ShowHideProgressBar(true);
            // The bar stays at 10 during the upload and moves to 100 only when UploadPresentation
            // returns; there are no steps in between.
            presentationDetails.UpdateProgressBar(10);
            presentationDetails.updateStatusLabel = "Uploading...";
            statusLabel.Text = "Uploading " + presentationInfo.presentationTitle;
            uploadThread = new Thread(new ThreadStart(UploadFile));
            // A background thread does not keep the process alive after the foreground threads
            // end.
            uploadThread.IsBackground = true;
            uploadThread.Start();
        }

        private void UploadFile()
        {
            // The outer catch takes the InvalidOperationException that Invoke and BeginInvoke
            // throw once the window's handle is gone, as when the window is closed during the
            // upload. ObjectDisposedException derives from it, so that case is covered too, and
            // the worker ends quietly.
            try
            {
            try
            {
                // Blocks this worker until the upload ends. The returned link is handed to the
                // details control.
                string link = uploadOptions.UploadPresentation(presentationInfo);
                // Invoke runs the block on the UI thread and waits for it, because the controls
                // may only be touched from that thread.
                this.Invoke(new MethodInvoker(delegate
                {
                    presentationDetails.UpdateProgressBar(100);
                    presentationDetails.uploadStatus = "complete";
                    presentationDetails.updateStatusLabel = "Uploaded";
                    presentationDetails.UpdateLink(link);
                    statusLabel.Text = "Upload complete.";
                }));
            }
            catch (Exception ex)
            {
                // Any exception from the upload lands here. Its message goes to the status label,
                // and the progress bar is hidden.
                this.Invoke(new MethodInvoker(delegate
                {
                    presentationDetails.ShowHideProgressBar(false);
                    presentationDetails.updateStatusLabel = "Upload failed";
                    statusLabel.Text = ex.Message;
                }));
            }
            // Runs after either branch, so the details controls and the Upload button are enabled
            // again. BeginInvoke queues the call without waiting for it.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                presentationDetails.EnabledControls();
                uploadButton.Enabled = true;
            }));
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// uploadPanel starts hidden, so a new window opens on the sign in view.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverLabel = new Label();
            this.signInPanel = new Panel();
            this.emailLabel = new Label();
            this.emailComboBox = new ComboBox();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.signInButton = new Button();
            this.uploadPanel = new Panel();
            this.userLabel = new Label();
            this.signOutButton = new Button();
            this.uploadButton = new Button();
            this.statusLabel = new Label();
            this.closeButton = new Button();
            this.SuspendLayout();
            // serverLabel
            this.serverLabel.AutoSize = true;
            this.serverLabel.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.serverLabel.Location = new Point(12, 10);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Text = "Share on authorSTREAM";
            // signInPanel
            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new Point(10, 18);
            this.emailLabel.Text = "E-Mail :";
            this.emailComboBox.Location = new Point(90, 15);
            this.emailComboBox.Name = "emailComboBox";
            this.emailComboBox.Size = new Size(200, 21);
            this.emailComboBox.SelectedIndexChanged += new EventHandler(this.emailComboBox_SelectedIndexChanged);
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new Point(10, 48);
            this.passwordLabel.Text = "Password :";
            this.passwordTextBox.Location = new Point(90, 45);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new Size(200, 21);
            this.signInButton.Location = new Point(210, 78);
            this.signInButton.Name = "signInButton";
            this.signInButton.Size = new Size(80, 23);
            this.signInButton.Text = "Sign In";
            this.signInButton.Click += new EventHandler(this.signInButton_Click);
            this.signInPanel.Controls.AddRange(new Control[] { this.emailLabel, this.emailComboBox, this.passwordLabel, this.passwordTextBox, this.signInButton });
            this.signInPanel.Location = new Point(12, 36);
            this.signInPanel.Name = "signInPanel";
            this.signInPanel.Size = new Size(310, 200);
            // uploadPanel
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new Point(10, 8);
            this.userLabel.Name = "userLabel";
            this.signOutButton.Location = new Point(220, 4);
            this.signOutButton.Name = "signOutButton";
            this.signOutButton.Size = new Size(80, 23);
            this.signOutButton.Text = "Change user";
            this.signOutButton.Click += new EventHandler(this.signOutButton_Click);
            this.uploadButton.Location = new Point(220, 190);
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.Size = new Size(80, 23);
            this.uploadButton.Text = "Upload";
            this.uploadButton.Click += new EventHandler(this.uploadButton_Click);
            this.uploadPanel.Controls.AddRange(new Control[] { this.userLabel, this.signOutButton, this.uploadButton });
            this.uploadPanel.Location = new Point(12, 36);
            this.uploadPanel.Name = "uploadPanel";
            this.uploadPanel.Size = new Size(310, 220);
            this.uploadPanel.Visible = false;
            // statusLabel
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.Location = new Point(12, 268);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(220, 16);
            // closeButton
            this.closeButton.Location = new Point(242, 264);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(80, 23);
            this.closeButton.Text = "Close";
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // NewUploadShare
            this.ClientSize = new Size(334, 296);
            this.Controls.AddRange(new Control[] { this.serverLabel, this.signInPanel, this.uploadPanel, this.statusLabel, this.closeButton });
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "NewUploadShare";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload and Share";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
