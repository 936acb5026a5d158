using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;
using System.Drawing;

namespace WelteVan.Lite
{
    public partial class Main : Form
    {
        #region "Methods"

        /// <summary>
        /// Raised when a slide is processed by PPT2Flash Control
        /// To be used to report the progress of Save Changes
        /// </summary>
        /// <param name="currentslide">Current Slide Processed</param>
        /// <param name="totalslides">Total Slides to be processed</param>
        /// <param name="msg">Message</param>
        void ppt2flash_SlideProcessedEvent(double currentslide, double totalslides, string msg)
        {
            // The counter goes up by one for each processed slide, and the value before the
            // increment is reported. The progress handler caps the bar at 100, so long decks
            // cannot overflow it.
            saveChangesBackgroundWorker.ReportProgress(progressValue++);
        }

       
        /// <summary>
        /// Updates the solution with the selected presentation.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="duration"></param>
        /// <param name="isNarratedAfterSave"></param>
        private void UpdateSolutionAfterSave(string path, string duration, string isNarratedAfterSave)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the solution file are not
            // fetched while loading.
            doc.XmlResolver = null;
            if (System.IO.File.Exists(commonFields.ProjectsSolutionPath))
            {
                // Any load, lookup or save failure is swallowed. The caller gets no sign that the
                // solution file was not updated.
                try
                {
                    // Opens the solution file and updates the duration value in the respective element.
                    doc.Load(commonFields.ProjectsSolutionPath);
                    string presentationPath = "";
                    
                    // A path with no PowerPoint subfolder is treated as lying inside the project
                    // folder, so its parent is used. For example, C:\Work\Deck\Out becomes
                    // C:\Work\Deck.
                    if (!Directory.Exists(path + "\\PowerPoint"))
                    {                        
                        presentationPath = Directory.GetParent(path).ToString();
                    }
                    else
                        presentationPath = path;
                    
                    // The location is placed inside double quotes in the XPath and must equal the
                    // project's location attribute exactly. Only the first matching project is
                    // updated.
                    XmlNode root = doc.SelectSingleNode("solution/project[@location=\"" + presentationPath + "\"]");
                    if (root != null)
                    {
                        // Attributes are only overwritten, never created. A project element that
                        // lacks an attribute keeps it absent.
                        if (root.Attributes["duration"] != null)
                        {
                            // A null argument leaves the stored value unchanged.
                            if (duration != null)
                                root.Attributes["duration"].Value = duration;
                        }
                        if (root.Attributes["isNarrated"] != null)
                        {
                            if (isNarratedAfterSave != null)
                                root.Attributes["isNarrated"].Value = isNarratedAfterSave;
                        }
                        if (root.Attributes["isAnimated"] != null)
                        {
                            // isAnimated is written only on a call that passes neither a duration
                            // nor a narration flag. In other words, only an animation-only update
                            // changes it.
                            if (isNarratedAfterSave == null && duration == null)
                            {
                                // animationAdded is reset on both branches, so each animation
                                // update consumes the flag exactly once.
                                if (animationAdded)
                                {
                                    root.Attributes["isAnimated"].Value = "true";
                                    animationAdded = false;
                                }
                                else
                                {
                                    root.Attributes["isAnimated"].Value = "false";
                                    animationAdded = false;
                                }
                            }
                        }
                    }
                    // The file is written back even when no project matched, in which case it is
                    // rewritten unchanged.
                    doc.Save(commonFields.ProjectsSolutionPath);
                }
                catch { }
            }
        }

        /// <summary>
        /// Formats a duration as hh:mm:ss. For example, 3723500 ms gives "01:02:03". Milliseconds
        /// are dropped and whole days are not shown, so 90000000 ms (25 h) gives "01:00:00".
        /// </summary>
        private string ConvertMilliSecondsToString(long milliSeconds)
        {
            //To display in proper format (2 digit hour, 2 digit minutes and 2 digit seconds)
            try
            {
                string hours;
                string minutes;
                string seconds;
                string milliseconds;
                TimeSpan timeSpan = new TimeSpan(0, 0, 0, 0, (int)milliSeconds);
                hours = timeSpan.Hours.ToString();
                minutes = timeSpan.Minutes.ToString();
                seconds = timeSpan.Seconds.ToString();
                milliseconds = timeSpan.Milliseconds.ToString();

                if (hours.Length == 1)
                {
                    // 0 + hours is int-plus-string concatenation, so "7" becomes "07". Two-digit
                    // values are left as they are.
                    hours = 0 + hours;
                }
                if (minutes.Length == 1)
                {
                    minutes = 0 + minutes;
                }
                if (seconds.Length == 1)
                {
                    seconds = 0 + seconds;
                }

                return hours + ":" + minutes + ":" + seconds;
            }
            catch (Exception ex)
            {
                // On failure the caller receives null instead of a time string.
                Console.Write(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Raised when thumbnail image is created
        /// </summary>
        /// <param name="currentslide">Current slide processed</param>
        /// <param name="totalslides">Total slides to be processed</param>
        void ppt2flash_SlideFlashCreatedEvent(double currentslide, double totalslides)
        {
            // Shares progressValue with the slide-processed event, so both kinds of event advance
            // the same bar.
            saveChangesBackgroundWorker.ReportProgress(progressValue++);
        }

        /// <summary>
        /// Disable various menu items on save click
        /// </summary>
        private void DisableMenuItemsOnSave()
        {
            // Exceptions from any control are ignored, so the save can still start.
            try
            {
                // Disable various menu items
                this.saveToolStripMenuItem.Enabled = false;
                this.saveToolStripButton.Enabled = false;
                this.deleteToolStripButton.Enabled = false;
                this.deleteToolStripMenuItem.Enabled = false;
                this.uploadAndShareToolStripButton.Enabled = false;
                this.uploadAndShareToolStripMenuItem.Enabled = false;
                this.viewToolStripButton.Enabled = false;
                this.viewToolStripMenuItem.Enabled = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Save modified presentation details
        /// </summary>
        private void SaveDetails()
        {
            try
            {
                // Only one save runs at a time. A request made while the worker is busy only shows
                // a warning.
                if (!saveChangesBackgroundWorker.IsBusy)
                {
                    DisableMenuItemsOnSave();
                    statusProgressBarObject.Visible = true;
                    raisePresentationClick = true;
                    // Records which presentation the worker is saving. The completion handler
                    // clears it unless a failure has set isSavingChanges.
                    presentationBeingSaved = selectedPresentation.presentationPath;
                    // Cancellation is enabled so that Main_FormClosing can call CancelAsync.
                    saveChangesBackgroundWorker.WorkerSupportsCancellation = true;
                    saveChangesBackgroundWorker.RunWorkerAsync();
                }
                else
                {
                    MessageBox.Show("Changes are already being saved.\n\rYou can save the current changes once the previous changes made are saved successfully.", "Save Changes failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (ThreadAbortException ex)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, "Save changes failed with the Error Message.----" + ex.ToString() + " \r\n");
                MessageBox.Show("Changes made to the presentations were not saved.\n\rPlease check the log file for  errors in the Settings folder.", "Save Changes failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Marks the failure so that the next completion keeps presentationBeingSaved. The
                // completion handler then resets this flag.
                isSavingChanges = true;
            }
            catch (Exception ex)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, "Save changes failed with the Error Message.----" + ex.ToString() + " \r\n");
                MessageBox.Show("Changes made to the presentations were not saved. \n\r Please check the log file for the error in the settings folder.", "Save Changes failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                isSavingChanges = true;
            }
        }        

        #region "Event Handlers"

        /// <summary>
        /// Save details click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            // Focus moves to the presentations panel, where Main_KeyUp handles the Up, Down and
            // Delete keys.
            presentationsFlowLayoutPanel.Focus();
            SaveDetails();
        }

        /// <summary>
        /// Save details menu click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            presentationsFlowLayoutPanel.Focus();
            SaveDetails();
        }

        /// <summary>
        /// Display the About Us dialog box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutUs aboutObject = new AboutUs();
            aboutObject.ShowDialog();
        }

        /// <summary>
        /// Enable / disable save menu options on modifying presentation settings
        /// </summary>
        /// <param name="showHide"></param>
        private void presentationSettingsObject_changeSaveStatusObject(bool showHide)
        {
            // Ignored while no presentation is selected.
            if (selectedPresentationControl != null)
            {
                saveToolStripMenuItem.Enabled = showHide;
                saveToolStripButton.Enabled = showHide;
            }
        }

        /// <summary>
        /// Enable / Disable save menu options on modifying selected slide settings
        /// </summary>
        /// <param name="showHide"></param>
        private void selectedSlide_changeSaveStatusObject(bool showHide)
        {
            if (selectedPresentationControl != null)
            {
                saveToolStripMenuItem.Enabled = showHide;
                saveToolStripButton.Enabled = showHide;
            }
        }

        /// <summary>
        /// Save changes to the modified presentations
        /// </summary>
        private void SaveChanges()
        {
            // Asks only when the form is visible and at least one thumbnail is marked edited. Yes
            // starts the background save. No restores every presentation that has a temp_ copy.
            bool isEdited = false;

            // Every control in the panel is cast to PresentationThumbnail, so a control of any
            // other type throws an InvalidCastException here.
            foreach (Control control in this.presentationsFlowLayoutPanel.Controls)
            {
                Control childControl = (Control)control;
                PresentationThumbnail presentationThumbnailObject = (PresentationThumbnail)childControl;
                Common.PresenationsInfo presentationsInfo = presentationThumbnailObject.GetPresentationInfo;
                if (presentationsInfo.edited)
                {
                    isEdited = true;
                }
            }
            if (isEdited && Visible == true)
            {
                string message = "You have made changes to the existing presentations.\r\nDo you wish to save the changes?";
                if (MessageBox.Show(message, "Save changes!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    selectedPresentation.updated = false;
                    SaveDetails();
                }
                else
                {
                    // Restore each presentation from its temporary copy, if one exists.
                    saveToolStripMenuItem.Enabled = false;
                    saveToolStripButton.Enabled = false;
                    foreach (Control control in this.presentationsFlowLayoutPanel.Controls)
                    {
                        string parentPath;
                        string temporaryFileName;
                        string presentationParentPath;
                        Control childControl = (Control)control;
                        PresentationThumbnail presentationThumbnailObject = (PresentationThumbnail)childControl;
                        Common.PresenationsInfo presentationsInfo = presentationThumbnailObject.GetPresentationInfo;
                        if (presentationsInfo.powerPointFilePath != null)
                        {
                            parentPath = presentationsInfo.powerPointFilePath;
                            // Keeps the folder part, including the trailing backslash. For
                            // example, C:\P\deck.pptx gives C:\P\, and the temp copy is then
                            // C:\P\temp_ followed by presentationPPTFile.
                            presentationParentPath = presentationsInfo.powerPointFilePath.Substring(0, presentationsInfo.powerPointFilePath.LastIndexOf("\\") + 1);
                            parentPath = parentPath.Substring(0, (parentPath.LastIndexOf("\\")) + 1);
                            parentPath = parentPath + "temp_" + presentationsInfo.presentationPPTFile;
                            if (System.IO.File.Exists(parentPath))
                            {
                                // File.Replace moves the temp copy over the presentation and keeps
                                // the replaced file as Backup in the same folder. The temp_ file
                                // no longer exists afterwards.
                                System.IO.File.Replace(parentPath, presentationsInfo.powerPointFilePath, presentationParentPath + "Backup");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mark the Main form as active
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_Activated(object sender, EventArgs e)
        {
            mainFormIsActive = true;
        }


        /// <summary>
        /// Mark the form as inactive
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_Deactivate(object sender, EventArgs e)
        {
            mainFormIsActive = false;
        }


        /// <summary>
        /// On Main Form Key Up event (for keyboard navigation)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_KeyUp(object sender, KeyEventArgs e)
        {
            // Clears the modifier state stored by Main_KeyDown on every key release.
            keyPressed = Keys.None;
            // Up and Down act only while the presentations panel has focus, and Left and Right
            // only while the slides panel has focus.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    break;
                case Keys.Up:
                    if (presentationsFlowLayoutPanel.Focused)
                    {
                        ChangeSelectedThumbnail(false, false);
                    }
                    break;
                case Keys.Down:
                    if (presentationsFlowLayoutPanel.Focused)
                    {
                        ChangeSelectedThumbnail(false, true);
                    }
                    break;
                case Keys.Right:
                    if (slidesFlowLayoutPanel.Focused)
                    {
                        ChangeSelectedThumbnail(true, true);
                    }
                    break;
                case Keys.Left:
                    if (slidesFlowLayoutPanel.Focused)
                    {
                        ChangeSelectedThumbnail(true, false);
                    }
                    break;
                case Keys.Delete:
                    // Delete also requires the form to be active, as tracked by Main_Activated and
                    // Main_Deactivate.
                    if (presentationsFlowLayoutPanel.Focused) if (mainFormIsActive) deleteToolStripButton_Click(sender, e);
                    break;
            }
        }

        #region Help menu
        /// <summary>
        /// Redirect to the trial version page of the product site
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/rensalio/trialversion.htm");
        }

        /// <summary>
        /// Show the Customer Experience Program dialog box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void customerExpProgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomerInfo information = new CustomerInfo(ref commonFields);
            information.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Save the changes made in presentations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveChangesBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //Save changes worker (to report the progress)
            try
            {
                // DoWork runs off the UI thread, so the status bar is updated through Invoke.
                this.Invoke(updateStatusObject, new object[] { "statusbar", "Saving changes..." });

                // Exceptions are only logged. RunWorkerCompleted still runs and sees no error.
                StartSaveThread();               
            }
            catch (Exception ex)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, ex.ToString() + "\r\n");
            }            
        }

        /// <summary>
        /// Update the status bar while saving changes to the presentations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveChangesBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // ProgressPercentage is a running event count, not a percentage, so it is capped at
            // 100.
            statusProgressBarObject.Value = Math.Min(e.ProgressPercentage, 100);
        }

        /// <summary>
        /// Notify for the completion of changes for selected presentations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveChangesBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Invoke(updateStatusObject, new object[] { "statusProgressBarObject", "" });
            this.Invoke(updateStatusObject, new object[] { "refresh", "" });
            this.Invoke(updateStatusObject, new object[] { "statusbar", "Ready" });

            // A failure recorded in SaveDetails keeps presentationBeingSaved for this one
            // completion. The flag is reset just below.
            if (!isSavingChanges)
            {
                presentationBeingSaved = "";
            }

            isSavingChanges = false;
            PresentationThumbnail currentPresentation = selectedPresentationControl;

            try
            {
                // Each saved presentation is selected, its slide info is reloaded, and its
                // slideObjects are dropped so that FillSlideInfo rebuilds them. Afterwards the
                // previously selected presentation is selected again.
                foreach (PresentationToBeSaved preToBeSavedInfo in presentationToBeSavedList)
                {
                    preToBeSavedInfo.presentationThumbnailBeingSaved.RaiseClickEvent();
                    preToBeSavedInfo.presentationThumbnailBeingSaved.LoadSlideInfo(preToBeSavedInfo.presentationsInfoBeingSaved);
                    preToBeSavedInfo.presentationsInfoBeingSaved.slideObjects = null;
                    FillSlideInfo(preToBeSavedInfo.presentationsInfoBeingSaved.presentationPath);
                }
                // Any failure during this reload is ignored.
                currentPresentation.RaiseClickEvent();
            }
            catch (Exception)
            {
            }
        }
        #region "Help Menu Item Click Event Handlers"
        /// <summary>
        /// Show quick start videos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quickStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.vendor.example/rensalio-lite-free/powerpoint-presentation-samples.aspx?slidename=aP_Lite-54750-ap-lite-getting-started-product-training-manuals-ppt-powerpoint.xml"); 
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Refresh the presentations list as well as the slides list to the selected presentation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                LoadPresentations();
                // Selects the first presentation after reloading. An empty list makes Controls[0]
                // throw, and only the log records it.
                PresentationThumbnail presentation = (PresentationThumbnail)presentationsFlowLayoutPanel.Controls[0];
                presentation.RaiseClickEvent();
            }
            catch (Exception ex)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, "LoadPresentations on refresh" + ex.ToString());
            }
        }

        /// <summary>
        /// Check for the web server connection
        /// </summary>
        /// <param name="serverName"></param>
        private bool CheckServerConnections(string serverName)
        {
            // Returns true only when the given server answers. Otherwise a public site is probed
            // to tell a server failure from a missing connection. The reason is left in
            // updatesConnectionMessage for the caller.
            string url = "";
            HttpWebRequest connectServerObject;
            HttpWebResponse serverResponse;
            try
            {
                try
                {
                    exceptionLog.WriteLog(commonFields.LogFilePath, "***Checking connection for internet ***");
                    url = "http://" + serverName + "/";

                    //Try to  request for the web page of the server first
                    connectServerObject = (HttpWebRequest)WebRequest.Create(url);
                    // Each probe blocks the calling thread for up to its timeout. With 90 s here
                    // and 40 s for the fallback, a full failure can take 130 s.
                    connectServerObject.Timeout = 90000;//90 seconds
                    // GetResponse also throws a WebException for HTTP error status codes, so an
                    // error reply counts as no answer.
                    serverResponse = (HttpWebResponse)connectServerObject.GetResponse();

                    connectServerObject.Abort();
                    return true;
                }
                catch (WebException ex)
                {
                    try
                    {
                        url = "http://www.google.com/";
                        connectServerObject = (HttpWebRequest)WebRequest.Create(url);
                        connectServerObject.Timeout = 40000;//40 seconds
                        serverResponse = (HttpWebResponse)connectServerObject.GetResponse();

                        // If the fallback site answers, the connection works and only the given
                        // server failed.
                        connectServerObject.Abort();
                        exceptionLog.WriteLog(commonFields.LogFilePath, ex.Message);
                        updatesConnectionMessage = "You cannot upload your presentations at the moment as the server is not responding.";
                        this.Refresh();
                        return false;
                    }
                    catch (WebException wEx)
                    {
                        exceptionLog.WriteLog(commonFields.LogFilePath, wEx.Message);
                        // When both probes fail, the user's answer chooses the message. Yes blames
                        // the server or the firewall, and No blames the Internet connection.
                        if (MessageBox.Show("Please verify your Internet connection.\nIs it working fine ?", "Upload and Share", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            updatesConnectionMessage = "The server is not responding or System Firewall / Security settings \r\n on the network does not allow access to " + serverName + ".\r\n Please contact your System administrator.";
                            return false;
                        }
                        else
                        {
                            updatesConnectionMessage = "You need Internet access to upload your presentations online.";
                            return false;
                        }
                    }
                    catch (Exception exc)
                    {
                        exceptionLog.WriteLog(commonFields.LogFilePath, exc.Message);
                        updatesConnectionMessage = "You cannot upload your presentations at the moment as the server is not responding.";
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    exceptionLog.WriteLog(commonFields.LogFilePath, ex.Message);
                    updatesConnectionMessage = "The server is not responding or System Firewall / Security settings \r\n on the network does not allow access to " + serverName + ".\r\n Please contact your System administrator.";
                    return false;
                }
            }
            finally
            {
                connectServerObject =null;
                serverResponse = null;
            }
        }

        /// <summary>
        /// Refresh the presentations list view menu items and load the presentations sorted based on Sort date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The two view items toggle, so only the view not currently shown can be clicked.
            showAllToolStripMenuItem.Enabled = false;
            FillPresentationsSortList();
            recentToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Refresh the presentations list view menu items and load the presentations sorted based on creation date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showAllToolStripMenuItem.Enabled = true;
            FillPresentationsSortList();
            recentToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Block the deletion option in presentations context menu on right click over presentations panels.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void presentationsContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu does not open at all while the panel holds no presentations.
            if (presentationsFlowLayoutPanel.Controls.Count < 1)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// To check whether ctrl key has been pressed or not while deleting presentation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Stores the Ctrl, Shift and Alt state at key-down so that deletion can read it.
            // Main_KeyUp resets it to Keys.None.
            keyPressed = e.Modifiers;
        }

        /// <summary>
        /// Update the online presentation details after successful upload
        /// </summary>
        /// <param name="selectedPresentationForUpload"></param>
        /// <param name="presentationUploaded"></param>
        /// <param name="presentationUrl"></param>
        private void startWiziqUpload_uploadedPresentationSuccessful(Hashtable selectedPresentationForUpload, string presentationUploaded, string presentationUrl)
        {
            // An upload whose key is not in the table is ignored.
            if (selectedPresentationForUpload.ContainsKey(presentationUploaded))
            {
                PresentationThumbnail selectedPresentationToBeUploaded = ((PresentationThumbnail)selectedPresentationForUpload[presentationUploaded]);
                selectedPresentationToBeUploaded.GetPresentationInfo.isUploadedOnWiziq = true;
                selectedPresentationToBeUploaded.GetPresentationInfo.wzLink = presentationUrl;
                // The status starts at 1, and each of hasAnimations, hasAudio and isUploadedOnaS
                // raises it by one. For example, animations plus audio gives 3, and all three give
                // 4.
                int presentationStatus = 1;
                if (selectedPresentationToBeUploaded.GetPresentationInfo.hasAnimations)
                {
                    presentationStatus = 2;// A - P
                }
                if (selectedPresentationToBeUploaded.GetPresentationInfo.hasAudio)
                {
                    if (presentationStatus == 1)
                    {
                        presentationStatus = 2;// P - Y
                    }
                    else
                        presentationStatus = 3;//A - Y
                }
                if (selectedPresentationToBeUploaded.GetPresentationInfo.isUploadedOnaS)
                {
                    switch (presentationStatus)
                    {
                        case 1:
                            presentationStatus = 2;// Y
                            break;
                        case 2:
                            presentationStatus = 3;// Y - A
                            break;
                        case 3:
                            presentationStatus = 4;//Y - A - V
                            break;
                    }
                }
                selectedPresentationToBeUploaded.UpdateStatusWiziq(presentationStatus);

                //When the presetnation thumbnaail for which the sign in has been done is selected,only then refresh the link box.Otherwise don't, since the slide settings is the selected presentation currently.
                if (selectedPresentationControl.Equals(selectedPresentationToBeUploaded))
                {
                    presentationSettingsObject.SetWZLink(presentationUrl);
                }   
            }
        }

        /// <summary>
        /// Delete the selected presentation from main presentations folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteToolStripMainMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string msg = "";
                // With no selection, msg stays empty and the confirmation box shows no text.
                if (selectedPresentationControls.Count == 1)
                {
                    msg = "Are you sure you want to delete the selected presentation?";
                }
                else if (selectedPresentationControls.Count > 1)
                {
                    msg = "Are you sure you want to delete the selected presentations?";
                }
                if (MessageBox.Show(msg, "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteMultipleSelectedPresentations();
                    saveToolStripMenuItem.Enabled = false;
                    saveToolStripButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, "Cannot delete presentation in Main class.Exclamation Message : " + ex.ToString() + "\r\n");
                MessageBox.Show(ex.Message.ToString());
            }
        }

        private void presentationsFlowLayoutPanel_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Every left press on the panel starts a move drag carrying
                    // selectedPresentationInfoStructures. DoDragDrop does not return until the
                    // drag ends.
                    presentationsFlowLayoutPanel.DoDragDrop(selectedPresentationInfoStructures, DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Sign in when hitting the Enter key on the password text box control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pwdToolStripTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData includes the modifiers, so only a plain Enter signs in. Shift+Enter and
            // Ctrl+Enter do not.
            if (e.KeyData.Equals(Keys.Return))
            {
                signInToolStripButton_Click(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Redirect to the forgot password web page of the selected server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void forgotPasswordToolStripButton_Click(object sender, EventArgs e)
        {
            // Any server name other than authorSTREAM gets the wiziq page.
            if (currentSelectedServer == "authorSTREAM")
                Process.Start("http://www.sharing.example/forgotpassword.aspx");
            else
                Process.Start("http://www.wiziq.com/Forgot_Password.aspx");
        }

        /// <summary>
        /// Redirect to the sign up web page of the selected server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void signUpToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if(currentSelectedServer == "authorSTREAM")
                     Process.Start("http://www.sharing.example/Register.aspx");
                else
                    Process.Start("http://www.wiziq.com/register.aspx");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Open the online help center page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineHelpCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.vendor.example/rensalio-lite-free/howto-convert-ppt-to-flash.aspx");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Close the login panel on close click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeLoginToolStripButton_Click(object sender, EventArgs e)
        {
            uploadAndShareToolStripButton.Checked = false;
            loginToolStrip.Hide();
        }

        /// <summary>
        /// Open the product page for installing the full version product
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void installRensaLioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.vendor.example/rensaLio/trialversion.htm");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Open the product overview page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void whyRensaLioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.vendor.example/rensaLio/index.htm");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks for the alerts in the respective server startup path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerObject_DoWork(object sender, DoWorkEventArgs e)
        {
            // A new aGAlert is created on each run, and RunWorkerCompleted reads this instance.
            updatesOption = new aGAlert();
            string updesOption = "";
            // A manual check always looks for alerts. Otherwise the stored UpdatesOption must
            // equal "yes", ignoring case.
            if (!updatesButtonClicked)
            {
                //get the UpdatesOption 
                commonFields.GetDefaultSettings(true);
                updesOption = commonFields.UpdatesOption;
            }
            else
            {
                updesOption = "yes";
            }
            switch (updesOption.ToLower())
            {
                case "yes":
                    updatesOption.CheckForAlerts();
                    break;
                default:
                    //Do Nothing 
                    break;
            }
        }

        /// <summary>
        /// Notifies the desktop alert according to the alert availability
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerObject_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if ((updatesOption.IsAlertAvailable == true))
                {
                    // Placed 5 px from the right edge of the primary working area and raised by
                    // the status strip height. For example, a right edge of 1920 and a width of
                    // 300 give x = 1615.
                    updatesOption.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Right - (int)updatesOption.AlertWidth - 5), (Screen.PrimaryScreen.WorkingArea.Bottom - statusStrip.Height - 5));
                    updatesOption.Show(this);
                }
                else
                {
                    // The result boxes appear only for a manual check. An automatic check with no
                    // alert stays silent.
                    if (updatesButtonClicked)
                    {
                        if (updatesOption.IsConnectedToInternet)
                        {
                            MessageBox.Show("You are using the latest version of aP Lite.", "Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("You are not connected to internet or the server is not responding at the moment.", "Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                        // Reset only on the no-alert path. When an alert is shown, the flag keeps
                        // its value.
                        updatesButtonClicked = false;
                }
            }
            catch (Exception localEx)
            {
                 localEx = null;
            }
        }

        /// <summary>
        /// Remember the server selected in the login panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void servertoolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sign-up and forgot-password buttons compare this value with the literal
            // authorSTREAM.
            currentSelectedServer = servertoolStripComboBox.SelectedItem.ToString();
        }

        /// <summary>
        /// Sign in when hitting the Enter key on the email text box control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emailIDToolStripTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData.Equals(Keys.Return))
            {
                signInToolStripButton_Click(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Ask user whether to close the application,when the save changes worker is busy saving presentation Changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If a save is running, the user may keep the form open or close anyway. If no save is
            // running, SaveChanges may start one, and closing waits for it. Closing is then
            // refused while the Upload window is open.
            int upldShareWinHandle;
            try
            {
                if (saveChangesBackgroundWorker.IsBusy)
                {
                    if (MessageBox.Show("Saving changes process is underway.\r\nClose the application anyway?", "Save changes!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        // CancelAsync only sets CancellationPending and does not wait, so closing
                        // goes ahead while the worker may still be running.
                        saveChangesBackgroundWorker.CancelAsync();
                    }
                }
                else
                {
                    SaveChanges();
                    // DoEvents keeps the message loop running while the save finishes. The
                    // worker's DoWork calls this.Invoke, which needs this thread free, so a plain
                    // blocking wait would never return.
                    while (saveChangesBackgroundWorker != null && saveChangesBackgroundWorker.IsBusy)
                    {
                        //Doing nothing while background process is completed
                        System.Windows.Forms.Application.DoEvents();
                    }

                }
                // If FindUploadShare finds the Upload window, closing is cancelled, and that
                // window is brought to the front and restored if it is minimized.
                if (FindUploadShare("Upload", out upldShareWinHandle))
                {
                    this.Focus();
                    MessageBox.Show("Upload and Share window is currently open. \r\nClose this window before you exit the application.", "Close window !", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                    SetForegroundWindow(upldShareWinHandle);
                    if (IsIconic(upldShareWinHandle))
                    {
                        // Win32 ShowWindow command 9 is SW_RESTORE, which un-minimizes the window.
                        // Command 5, below, is SW_SHOW.
                        ShowWindow(upldShareWinHandle, 9);
                    }
                    else
                    {
                        ShowWindow(upldShareWinHandle, 5);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception, e.Cancel is left unset, so the form still closes, and the
                // temp_ copies below are not deleted.
                exceptionLog.WriteLog(commonFields.LogFilePath, "Closing the application failed with the Error Message.----" + ex.ToString() + " \r\n");
                return;
            }
            // Deletes each temp_ copy left beside its presentation. Answering No at the save
            // prompt returns before this point and keeps the copies.
            foreach (Control control in this.presentationsFlowLayoutPanel.Controls)
            {
                PresentationThumbnail presentationThumbnailObject = (PresentationThumbnail)control;
                Common.PresenationsInfo presentationsInfo = presentationThumbnailObject.GetPresentationInfo;
                if (presentationsInfo.powerPointFilePath != null)
                {
                    string parentPath = presentationsInfo.powerPointFilePath.Substring(0, (presentationsInfo.powerPointFilePath.LastIndexOf("\\")) + 1);
                    parentPath = parentPath + "temp_" + presentationsInfo.presentationPPTFile;
                    if (System.IO.File.Exists(parentPath))
                    {
                        System.IO.File.Delete(parentPath);
                    }
                }
            }
        }

        private void presentationSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Current (selected) slide
        /// </summary>
        private void selectedSlide_Load_1(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion
    }
}
