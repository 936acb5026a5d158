/*
 * Uploads the selected presentations to one of two sharing platforms. The toolbar button first
 * tries a silent sign in with the user and password remembered in the config for the configured
 * platform. On success it opens the Upload window at once; otherwise it shows the sign in bar with
 * the user name filled in. The sign in button validates what was typed, remembers it and opens the
 * same window. OpenUploadWindow keeps the Upload object in a per-platform field, hooks its events
 * and hands it every thumbnail in selectedPresentationControls before showing it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// Sharing from the main window: sign in to authorSTREAM or WiZiQ and the Upload window
    /// </summary>
    public partial class Main
    {
        #region Sharing variables
        /// <summary>
        /// Upload window of authorSTREAM
        /// </summary>
        private Upload startUpload;
        /// <summary>
        /// Upload window of WiZiQ
        /// </summary>
        private Upload startWiziqUpload;
        #endregion

        /// <summary>
        /// Opens the Upload window for the selected presentations, signing in with the remembered
        /// user of the sharing platform, or shows the sign in bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uploadShareToolStripButton_Click(object sender, EventArgs e)
        {
            // The button works as a toggle: clicking it while the sign in bar is shown only hides
            // the bar and unchecks the button.
            if (loginToolStrip.Visible)
            {
                uploadAndShareToolStripButton.Checked = false;
                loginToolStrip.Hide();
                return;
            }
            Config configSettings = new Config();
            string sharingPlatform = configSettings.GetConfigSettings(Common.SHARING_PLATFORM_KEY);
            string userName;
            string appendValue;
            // Any other value, including an empty or unknown setting, falls to the else branch,
            // and the name is reset there, so the later comparisons only ever see one of the two
            // platform names.
            if (sharingPlatform == "WiZiQ")
            {
                userName = configSettings.GetConfigSettings(Common.DEFAULT_WIZIQ_USER);
                appendValue = "_WZ";
            }
            else
            {
                sharingPlatform = "authorSTREAM";
                userName = configSettings.GetConfigSettings(Common.DEFAULT_AS_USER);
                appendValue = "_AS";
            }
            // An empty remembered user skips the silent sign in. A failed validation also falls
            // through, so both cases end at the sign in bar.
            if (userName != "")
            {
                Upload uploadObject = new Upload(ServerOf(sharingPlatform));
                uploadObject.LoginName = userName;
                uploadObject.LoginPassword = configSettings.GetConfigSettings(userName + appendValue);
                if (uploadObject.ValidateUser())
                {
                    uploadAndShareToolStripButton.Checked = false;
                    OpenUploadWindow(uploadObject, sharingPlatform);
                    return;
                }
            }
            // currentSelectedServer must be set along with the combo box, because
            // signInToolStripButton_Click reads the field, not the combo. Only the user name is
            // filled in; the password box is always emptied.
            servertoolStripComboBox.SelectedItem = sharingPlatform;
            currentSelectedServer = sharingPlatform;
            emailIDToolStripTextBox.Text = userName;
            pwdToolStripTextBox.Text = "";
            uploadAndShareToolStripButton.Checked = true;
            // Mono's ToolStripTextBox sizes itself to nothing: keep the designer's width
            emailIDToolStripTextBox.TextBox.MinimumSize = pwdToolStripTextBox.TextBox.MinimumSize = new Size(150, 0);
            loginToolStrip.Show();
            emailIDToolStripTextBox.Focus();
        }

        /// <summary>
        /// Signs in to the server selected in the sign in bar and opens the Upload window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void signInToolStripButton_Click(object sender, EventArgs e)
        {
            string userName = emailIDToolStripTextBox.Text.Trim();
            // The empty check runs before ValidateEmail, so an empty box never reaches it.
            if (userName == "" || !commonFields.ValidateEmail(userName))
            {
                MessageBox.Show("Please enter a valid e-mail address.", "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The same two-way fallback as above: anything but "WiZiQ" signs in to the other
            // platform.
            string sharingPlatform = (currentSelectedServer == "WiZiQ") ? "WiZiQ" : "authorSTREAM";
            Upload uploadObject = new Upload(ServerOf(sharingPlatform));
            uploadObject.LoginName = userName;
            uploadObject.LoginPassword = pwdToolStripTextBox.Text;
            // ValidateUser returns its result directly, so the wait cursor stays until it finishes
            // and is restored before either branch runs.
            Cursor = Cursors.WaitCursor;
            bool validUser = uploadObject.ValidateUser();
            Cursor = Cursors.Default;
            if (validUser)
            {
                // Credentials are remembered only after a successful validation. The password box
                // is emptied so the password does not stay in the hidden bar.
                uploadObject.RememberUser();
                pwdToolStripTextBox.Text = "";
                uploadAndShareToolStripButton.Checked = false;
                loginToolStrip.Hide();
                OpenUploadWindow(uploadObject, sharingPlatform);
            }
            else
            {
                // The log line records the platform and the user name, but not the password.
                exceptionLog.WriteLog(commonFields.LogFilePath, "Sign in to " + sharingPlatform + " failed for " + userName + ".----\r\n");
                MessageBox.Show("Sign in failed. The e-mail address or the password is incorrect.", "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Maps the platform name to the server enum; any string other than "WiZiQ" maps to the
        /// other server, matching the fallbacks above.
        /// </summary>
        private static Common.SharingServer ServerOf(string sharingPlatform)
        {
            return (sharingPlatform == "WiZiQ") ? Common.SharingServer.WiZiQ : Common.SharingServer.authorSTREAM;
        }

        /// <summary>
        /// Shows the Upload window with the selected presentations
        /// </summary>
        private void OpenUploadWindow(Upload uploadObject, string sharingPlatform)
        {
            // Each platform's window is kept in its own field, and a later call for the same
            // platform replaces it. The two platforms raise different success events, and only the
            // non-WiZiQ window gets the sync handler.
            if (sharingPlatform == "WiZiQ")
            {
                startWiziqUpload = uploadObject;
                startWiziqUpload.uploadedPresentationSuccessful += new Upload.UploadedPresentation(startWiziqUpload_uploadedPresentationSuccessful);
            }
            else
            {
                startUpload = uploadObject;
                startUpload.uploadedPresentation += new Upload.UploadedPresentation(startUpload_uploadedPresentation);
                startUpload.syncWithAStream += new Upload.SyncWithAStream(startUpload_syncWithAStream);
            }
            // Windows of both platforms report changes to the same handler.
            uploadObject.checkChangesMade += new Upload.ChangesMade(startUpload_checkChangesMade);
            foreach (DictionaryEntry selectedPresentation in selectedPresentationControls)
            {
                PresentationThumbnail presentationControl = (PresentationThumbnail)selectedPresentation.Value;
                Common.PresenationsInfo presentationInfo = presentationControl.GetPresentationInfo;
                // The project folder is the parent of the presentation path: "C:\P\Deck\aP Lite
                // Flash" gives "C:\P\Deck", and the PowerPoint file is taken from
                // "C:\P\Deck\PowerPoint\". The path must contain a backslash for Substring to
                // succeed.
                string projectPath = presentationInfo.presentationPath.Substring(0, presentationInfo.presentationPath.LastIndexOf("\\"));
                uploadObject.AddPresentation(selectedPresentation.Key.ToString(), presentationControl, presentationInfo,
                    projectPath + "\\PowerPoint\\" + presentationInfo.presentationPPTFile, presentationControl.slideImagePictureBox.Image);
            }
            // The window is shown modeless, with the main form as its owner.
            uploadObject.Show(this);
        }
    }
}
