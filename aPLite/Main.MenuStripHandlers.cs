/*
 * Carries out the main form's toolbar, menu and status-strip commands: opening presentations with
 * the shell, keeping at most one import window open and handling its events, deleting
 * presentations, moving between thumbnails, and marking upload results on thumbnails. Presentation
 * thumbnails sit in presentationsFlowLayoutPanel and are looked up by a path string used as the
 * control key; the same path is the project's location attribute in the solution XML file at
 * commonFields.ProjectsSolutionPath. Deleting a presentation frees its thumbnail image, removes
 * the control, deletes its directory, then drops the project entry from the solution file. The
 * selection then moves to a neighbouring thumbnail, or the slide and settings panes are cleared.
 * Control changes that may come from another thread go through Invoke with the form's delegate
 * fields, and SetMenus(false) runs once the panel has no presentations left.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using WelteVan.APException;

namespace WelteVan.Lite
{
    public partial class Main : System.Windows.Forms.Form
    {
        #region window dll import declarations

        /// <summary>
        /// Win32 lookup of a top-level window by class name and title; it returns the window handle
        /// as an int, and 0 when no window matches.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Overload taking the class name as an int, so callers can pass 0 (a null class name),
        /// which makes the search match on the window title alone.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(int lpClassName, string lpWindowName);

        #endregion

        #region menu strip event handling
        /// <summary>
        /// This method is used to open a presentation in its default PowerPoint application
        /// </summary>
        /// <param name="sender">Represents the View menu object</param>
        /// <param name="e">Represents the arguments associated with this event</param>
        private void viewToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // open selected presentation from flow panel
            ViewSelectedPresentation("");
        }

        private void startUpload_checkChangesMade()
        {

        }

        /// <summary>
        /// Reports through the out parameter whether a top-level window with this title exists, and
        /// its handle (0 if none); unlike FindWindow(string) below it does not activate or show the
        /// window.
        /// </summary>
        private bool FindUploadShare(string windowName, out int windowHandle)
        {
            try
            {
                // Passing 0 as the class means any window class with this exact title matches,
                // including windows of other processes.
                int uploadShareWindow = Main.FindWindow(0, windowName);
                windowHandle = uploadShareWindow;
                // if upload share is not running then FindWindow() will return 0
                if (uploadShareWindow == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }


            }
            catch (Exception)
            {
                throw;
            }
        }

        /// Handles click event of import button(toolbar) to open import window
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Instance containing the event data.</param>
        private void importToolStripButton_Click(object sender, System.EventArgs e)
        {
            OpenImportWindow();
        }

        /// <summary>
        /// Marks presentations that are missing on the sharing service as not uploaded
        /// </summary>
        /// <param name="missingOnAS">presentations missing on the sharing service</param>
        private void startUpload_syncWithAStream(Hashtable missingOnAS)
        {
            // Only the entry values are used: each value's string form must equal the Name of a
            // thumbnail in presentationsFlowLayoutPanel; entries with no matching control are
            // skipped.
            foreach (DictionaryEntry missingPresentation in missingOnAS)
            {
                // The string indexer of Controls looks the control up by Name and returns null
                // when none has that name.
                PresentationThumbnail presentationControl =
                    (PresentationThumbnail)presentationsFlowLayoutPanel.Controls[missingPresentation.Value.ToString()];
                if (presentationControl != null)
                {
                    presentationControl.GetPresentationInfo.aSLink = "";
                    presentationControl.GetPresentationInfo.isUploadedOnaS = false;
                    // Status code from the presentation's flags: neither flag gives 1, animations
                    // only gives 2, audio only gives 2 (1 becomes 2), both give 3 (2 becomes 3).
                    int status = 1;
                    if (presentationControl.GetPresentationInfo.hasAnimations)
                    {
                        status = 2;
                    }
                    if (presentationControl.GetPresentationInfo.hasAudio)
                    {
                        status = (status == 1) ? 2 : 3;
                    }
                    presentationControl.SyncNonExisting(status);
                    // The settings pane shows the link of the selected presentation only, so it is
                    // cleared only when this thumbnail is the selected one.
                    if (selectedPresentationControl.Equals(presentationControl))
                    {
                        presentationSettingsObject.SetASLink("");
                    }
                }
            }
        }

        /// <summary>
        /// Updates the status and link of a presentation once it has been uploaded
        /// </summary>
        /// <param name="selectedPresentationForUpload">presentations selected for upload</param>
        /// <param name="presentationUploaded">key of the uploaded presentation</param>
        /// <param name="presentationUrl">link of the uploaded presentation</param>
        private void startUpload_uploadedPresentation(Hashtable selectedPresentationForUpload, string presentationUploaded, string presentationUrl)
        {
            // Keys that were not part of the upload selection are ignored; here the hashtable
            // values are the thumbnail controls themselves, not their names.
            if (selectedPresentationForUpload.ContainsKey(presentationUploaded))
            {
                PresentationThumbnail uploadedControl = (PresentationThumbnail)selectedPresentationForUpload[presentationUploaded];
                uploadedControl.GetPresentationInfo.isUploadedOnaS = true;
                uploadedControl.GetPresentationInfo.aSLink = presentationUrl;
                // Same status rule as in startUpload_syncWithAStream: 1 for no animations and no
                // audio, 2 for exactly one of the two, 3 for both.
                int status = 1;
                if (uploadedControl.GetPresentationInfo.hasAnimations)
                {
                    status = 2;
                }
                if (uploadedControl.GetPresentationInfo.hasAudio)
                {
                    status = (status == 1) ? 2 : 3;
                }
                uploadedControl.UpdateStatus(status);
                if (selectedPresentationControl.Equals(uploadedControl))
                {
                    // Keeps the settings pane's link in step with the thumbnail when the uploaded
                    // presentation is the one currently selected.
                    presentationSettingsObject.SetASLink(presentationUrl);
                }
            }
        }

        /// <summary>
        /// Helper method to Find window by name
        /// </summary>
        /// <param name="windowName">name of the window to look</param>
        /// <returns>window found or not</returns>
        private bool FindWindow(string windowName)
        {
            try
            {
                // Returns true when a top-level window with this exact title exists and, in that
                // case, brings it to the front; returns false and touches nothing otherwise.
                int windowHandle;

                windowHandle = Main.FindWindow(0, windowName);
                // if the window is not running then FindWindow() will return 0
                if (windowHandle == 0)
                {

                    return false;
                }
                else
                {
                    // The window is made foreground first and then shown; IsIconic picks the
                    // ShowWindow command so that a minimized window gets a different command than
                    // one already on screen.
                    SetForegroundWindow(windowHandle);
                    if (IsIconic(windowHandle))
                    {
                        // importWindow handle is in minimized state
                        ShowWindow(windowHandle, 9);
                    }
                    else
                    {
                        ShowWindow(windowHandle, 5);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void importWindow_checkChangesMade()
        {
        }

        /// <summary>
        /// This method will create an instance of Import() class and then show it,
        /// unless an import window is already open.
        /// </summary>
        private void OpenImportWindow()
        {
            // if import window is not open open it only
            try
            {
                // The "Import" title lookup means an open import window is reused and brought
                // forward instead of a second one being created.
                if (!FindWindow("Import"))
                {
                    // Each new import window gets its four event handlers and the main form's
                    // progress bar, status label and common fields before Show, so conversion
                    // progress is reported on the main form.
                    importWindow = new Import();

                    // Handler overwrights
                    importWindow.DeletePresentationOnOverwrightEvent += new Import.DeletePresentationOnOverwright(importWindow_DeletePresentationOnOverwrightEvent);

                    // Handler for converted presentations
                    importWindow.PresentationImportedEvent += new WelteVan.Lite.Import.PresentationsImported(importWindow_PresentationImportedEvent);

                    // Handler for minimize
                    importWindow.ImportWindowMinimizedEvent += new Import.ImportWindowMinimized(importWindow_ImportWindowMinimizedEvent);

                    // Handler for changes made
                    importWindow.checkChangesMade += new Import.ChangesMade(importWindow_checkChangesMade);

                    importWindow.ConvertProgressBar = progressBar;
                    importWindow.ConvertStatusBar = (ToolStripLabel)this.dummyToolStripStatusLabel;
                    importWindow.SetCommonFields = commonFields;
                    // Passing this as owner makes the import window an owned form of the main
                    // window.
                    importWindow.Show(this);
                }
                // Cleared whether a new window was opened or an existing one was found; while it
                // is false the MouseEnter handlers below stop moving keyboard focus into the main
                // form's panels. Any exception here is swallowed, so a failed open leaves no
                // message.
                mainFormIsActive = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes filename from solution.xml, if presentation of that solution file is deleted or moved
        /// </summary>
        /// <param name="selectedPresentationPath"> path of the presentation project to remove </param>
        private void RemoveProjectFromSolutionFile(string selectedPresentationPath)
        {
            try
            {
                // When the solution file does not exist nothing is changed and nothing is logged.
                if (System.IO.File.Exists(this.commonFields.ProjectsSolutionPath))
                {
                    XmlDocument solutionXMLDocument = new XmlDocument();
                    solutionXMLDocument.Load(commonFields.ProjectsSolutionPath);
                    XmlNode solutionNode = solutionXMLDocument.SelectSingleNode("solution");
                    // The project entry is matched by an exact string comparison of its location
                    // attribute with the given path, so the path must be written the same way it
                    // was stored.
                    XmlNode projectNode = solutionXMLDocument.SelectSingleNode("solution/project[@location=\"" + selectedPresentationPath + "\"]");
                    if (projectNode != null)
                    {
                        solutionNode.RemoveChild(projectNode);
                        solutionXMLDocument.Save(commonFields.ProjectsSolutionPath);
                    }
                    // The log line is written whenever the file exists, including when no matching
                    // project was found and the file was left unsaved.
                    this.exceptionLog.WriteLog(this.commonFields.LogFilePath, "Updated solution file.----\r\n");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs on the UI thread through the ClearSlides delegate: empties the slide panel, then
        /// selects the presentation before the selected one in tab order, or clears the slide and
        /// settings panes when there is none.
        /// </summary>
        private void ClearSlidesMethod()
        {
            try
            {
                slidesFlowLayoutPanel.Controls.Clear();
                slidesFlowLayoutPanel.Controls.Clear();
                // GetNextControl with forward set to false returns the previous control in tab
                // order, or null at the start.
                PresentationThumbnail nextObjectToSelect =
                   (PresentationThumbnail)presentationsFlowLayoutPanel.GetNextControl(selectedPresentationControl, false);
                if (nextObjectToSelect != null)
                {
                    nextObjectToSelect.RaiseClickEvent();
                }
                else
                {
                    selectedSlide.ClearSlide();
                    presentationSettingsObject.ClearSettings();
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Target of the RemovePresentation delegate, used with Invoke so that removing and
        /// disposing the thumbnail happens on the thread that owns the panel.
        /// </summary>
        private void RemovePresentationMethod(PresentationThumbnail presentationObjectToRemove)
        {
            try
            {
                // The control is taken out of the panel before Dispose, so the panel no longer
                // lists it once it is disposed.
                presentationsFlowLayoutPanel.Controls.Remove(presentationObjectToRemove);
                presentationObjectToRemove.Dispose();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        #region 

        /// <summary>
        /// Called by the import window before it overwrites an existing presentation, so that the
        /// old thumbnail and its solution-file entry are removed first.
        /// </summary>
        private void importWindow_DeletePresentationOnOverwrightEvent(string presentationPath)
        {
            try
            {
                // First tries the given path as the control key, then the same path with the "aP
                // Lite Flash" subfolder appended; if neither names a thumbnail, nothing is
                // removed.
                PresentationThumbnail presentationObjectToRemove = (PresentationThumbnail)presentationsFlowLayoutPanel.Controls[presentationPath];
                if (presentationObjectToRemove == null)
                {
                    if (!presentationPath.EndsWith("aP Lite Flash"))
                    {
                        presentationPath = presentationPath + "\\aP Lite Flash";
                        presentationObjectToRemove = (PresentationThumbnail)presentationsFlowLayoutPanel.Controls[presentationPath];
                    }
                    if (presentationObjectToRemove == null)
                        return;
                }

                // The PowerPoint file is looked for next to the stored presentation path: for a
                // path "C:\P\Deck\x" and a file "d.ppt" the check is on
                // "C:\P\Deck\PowerPoint\d.ppt".
                string fileToCheck = presentationObjectToRemove.GetPresentationInfo.presentationPath;
                fileToCheck = fileToCheck.Substring(0, fileToCheck.LastIndexOf(@"\") + 1) + @"PowerPoint\" + presentationObjectToRemove.GetPresentationInfo.presentationPPTFile;
                FileInfo fi = new FileInfo(fileToCheck);
                // If that file is in use, the method returns without removing anything.
                if (IsPowerPointFileBeingUsed(fi, presentationObjectToRemove.GetPresentationInfo.presentationPPTFile))
                    return;

                // The selected presentation, with a non-blank current path, goes through
                // DeleteSelectedPresentation, which also moves the selection and deletes the
                // directory; any other thumbnail is only removed from the panel and the solution
                // file.
                if (presentationObjectToRemove == selectedPresentationControl && currentPresentationSelected.Trim().Length > 0)
                {
                    DeleteSelectedPresentation();
                }
                else
                {
                    // The thumbnail image is disposed and detached before the control is disposed.
                    presentationObjectToRemove.slideImagePictureBox.Image.Dispose();
                    presentationObjectToRemove.slideImagePictureBox.Image = null;
                    this.RemovePresentationObject = new Main.RemovePresentation(RemovePresentationMethod);
                    // Invoke runs the removal on the form's UI thread and waits until it has
                    // finished.
                    this.Invoke(this.RemovePresentationObject, presentationObjectToRemove);
                    // A path without a PowerPoint subfolder is taken to be a subfolder of the
                    // project, so the parent directory is the location removed from the solution
                    // file.
                    if (!Directory.Exists(presentationPath + "\\PowerPoint"))
                    {
                        this.RemoveProjectFromSolutionFile(Directory.GetParent(presentationPath).ToString());
                    }
                    else {
                        this.RemoveProjectFromSolutionFile(presentationPath);
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }


        #endregion
        /// <summary>
        /// import window minimized event
        /// </summary>
        private void importWindow_ImportWindowMinimizedEvent()
        {
            // The status-strip button and its Cancel item are created and wired once, then reused
            // each time the import window is minimized.
            if (this.importWindowToolStripButton == null)
            {
                this.importWindowToolStripButton = new ToolStripSplitButton("Adding presentations");
                this.importWindowToolStripButton.TextAlign = ContentAlignment.MiddleCenter;
                importCancelToolStripMenu = new ToolStripMenuItem("Cancel");
                importCancelToolStripMenu.Click += new EventHandler(importCancelToolStripMenu_Click);
                this.importWindowToolStripButton.DropDownItems.Add(importCancelToolStripMenu);
                this.importWindowToolStripButton.Click += new EventHandler(importWindowToolStripButton_Click);
            }
            // The button is inserted at index 4 of the status strip, so the strip must already
            // hold at least four items; it is taken out again in
            // importWindow_PresentationImportedEvent.
            this.statusStrip.Items.Insert(4, this.importWindowToolStripButton);

        }

        /// <summary>
        /// Clicking the status-strip button goes through OpenImportWindow, which finds the existing
        /// import window by title and brings it back instead of creating a new one.
        /// </summary>
        private void importWindowToolStripButton_Click(object sender, EventArgs e)
        {
            OpenImportWindow();
        }

        private void importCancelToolStripMenu_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch { }
        }


        /// <summary>
        /// Adds the converted presentations to the list of presentations
        /// </summary>
        /// <param name="listOfPresentations">project nodes of the converted presentations</param>
        public void AddConvertedPresentations(System.Collections.ArrayList listOfPresentations)
        {
            // The incoming project nodes belong to another XmlDocument, so each is deep-copied
            // with ImportNode into this document before it can be appended under the new root.
            XmlDocument solutionXMLDocument = new XmlDocument();
            XmlElement newRootElement = solutionXMLDocument.CreateElement("root");

            exceptionLog.WriteLog(this.commonFields.LogFilePath, "Start adding converted presentations to the list in Main class. \r\n");
            try
            {
                foreach (object node in listOfPresentations)
                {
                    XmlNode node1 = (XmlNode)node;
                    XmlNode node2 = solutionXMLDocument.ImportNode(node1, true);
                    newRootElement.AppendChild(node2);
                }
                solutionXMLDocument.AppendChild(newRootElement);
                // Only children named "project" are passed on; other node kinds in the list are
                // copied but then ignored.
                XmlNodeList nodeList = newRootElement.SelectNodes("project");
                this.AddPresentationsToTheList(nodeList, false);
            }
            catch (System.Exception exc)
            {
                // Failures are logged and written to the console but not rethrown, so the import
                // event continues to run after a failed add.
                this.exceptionLog.WriteLog(commonFields.LogFilePath, "Failed adding converted presentations to the list in Main class. \r\n");
                Console.WriteLine(exc.ToString());
            }
        }


        private void importWindow_PresentationImportedEvent(ArrayList listOfPresentations)
        {
            // A null or empty list skips adding presentations and refilling slides, but the
            // status-strip button is still removed and the import window still restored.
            if (listOfPresentations != null && listOfPresentations.Count > 0)
            {
                this.AddConvertedPresentations(listOfPresentations);
                this.FillSlidesForPresentation();
            }
            if (this.importWindowToolStripButton != null)
            {
                this.statusStrip.Items.Remove(this.importWindowToolStripButton);
            }
            // The import window is brought forward, restored from any minimized state and
            // activated after each import result.
            this.importWindow.BringToFront();
            this.importWindow.WindowState = FormWindowState.Normal;
            this.importWindow.Activate();
            dummyToolStripStatusLabel.Text = "";
            progressBar.Visible = false;
        }
        #endregion


        /// <summary>
        /// This method handles the click event for view button
        /// </summary>
        private void viewToolStripButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pending changes are saved first; if the selected presentation is still the one
                // being saved, it is not opened.
                SaveChanges();
                // The comparison ignores case, so paths that differ only in letter case count as
                // the same presentation.
                if (!this.presentationBeingSaved.Equals(this.selectedPresentation.presentationPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.ViewSelectedPresentation(""); 
                }

            }
            catch (Exception exc)
            {
                this.exceptionLog.WriteLog(this.commonFields.LogFilePath, exc.ToString());
                MessageBox.Show("aP lite could not launch the Presentation.\r\n" +
                                "Please refer to the log files at " + this.commonFields.LogFilePath + " for more details.", "Presentation launch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// This method opens selected presentation in default powerpoint application
        /// </summary>
        /// <param name="presentationPath">string Type : path of the selected/passed presentation</param>
        private void ViewSelectedPresentation(string presentationPath)
        {
            // An empty argument means the currently selected presentation path is used; a path to
            // a file that does not exist opens nothing and raises no error.
            if (presentationPath.Length > 0)
            {
                if (System.IO.File.Exists(presentationPath))
                {
                    // Process.Start on a document path lets the shell open it with the application
                    // associated with its file type.
                    Process.Start(presentationPath);
                }
            }
            else if (System.IO.File.Exists(currentPresentationSelected))
            {
                Process.Start(currentPresentationSelected);
            }
        }

        private void nextSlideToolStripButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // GetNextControl with forward set to true gives the next slide in tab order, or
                // null after the last one, in which case nothing changes.
                SlideThumbnail nextSlide =
                        (SlideThumbnail)slidesFlowLayoutPanel.GetNextControl(selectedSlideControl, true);
                if (nextSlide != null) nextSlide.RaiseClickEvent();
            }
            catch (System.Exception exc)
            {
                this.exceptionLog.WriteLog(commonFields.LogFilePath, "Select next slide. Error Message :" + exc.ToString() + "----\r\n");
                Console.WriteLine(exc.ToString());
            }
        }
        private void previousToolStripButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                SlideThumbnail prevSlide =
                            (SlideThumbnail)slidesFlowLayoutPanel.GetNextControl(selectedSlideControl, false);
                if (prevSlide != null) prevSlide.RaiseClickEvent();
            }
            catch (System.Exception exc)
            {
                this.exceptionLog.WriteLog(commonFields.LogFilePath, "Select previous slide. Error Message :" + exc.ToString() + "----\r\n");
                Console.WriteLine(exc.ToString());
            }
        }

        /// <summary>
        /// Moves the selection one thumbnail forward or back in tab order, in the slide panel when
        /// forSlide is true and in the presentation panel otherwise; at either end the selection
        /// stays where it is.
        /// </summary>
        private void ChangeSelectedThumbnail(bool forSlide, bool next)
        {
            this.exceptionLog.WriteLog(commonFields.LogFilePath, "Start changing slideThumbnails in ChangeSelectedThumbnail method in Main class. \r\n");
            if (forSlide)
            {
                SlideThumbnail objectToSelectNow;
                if (next)
                {
                    objectToSelectNow = (SlideThumbnail)slidesFlowLayoutPanel.GetNextControl(selectedSlideControl, true);
                }
                else
                {
                    objectToSelectNow = (SlideThumbnail)slidesFlowLayoutPanel.GetNextControl(selectedSlideControl, false);
                }
                if (objectToSelectNow != null) objectToSelectNow.RaiseClickEvent();
            }
            else
            {
                PresentationThumbnail objectToSelectNow;
                if (next)
                {
                    objectToSelectNow = (PresentationThumbnail)presentationsFlowLayoutPanel.GetNextControl(selectedPresentationControl, true);
                }
                else
                {
                    objectToSelectNow = (PresentationThumbnail)presentationsFlowLayoutPanel.GetNextControl(selectedPresentationControl, false);
                }
                if (objectToSelectNow != null) objectToSelectNow.RaiseClickEvent();
            }
        }

        /// <summary>
        /// Focus moves into the panel under the mouse only while mainFormIsActive is true, so
        /// hovering over the main form does not take focus from an open import window.
        /// </summary>
        private void slidesFlowLayoutPanel_MouseEnter(object sender, EventArgs e)
        {
            if (mainFormIsActive)
                slidesFlowLayoutPanel.Focus();
        }

        private void presentationsFlowLayoutPanel_MouseEnter(object sender, EventArgs e)
        {
            if (mainFormIsActive)
                presentationsFlowLayoutPanel.Focus();
        }

        private void slideSplitContainer_Panel1_MouseEnter(object sender, EventArgs e)
        {
            if (mainFormIsActive)
                slideSplitContainer.Panel1.Focus();
        }


        private void deleteToolStripButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // One selected presentation and several give different prompt texts; with no
                // selection the prompt text stays empty but the question is still shown.
                string fileName = "";
                if (selectedPresentationControls.Count == 1)
                {
                    fileName = "Are you sure you want to delete the selected Presentation(s)?";
                }
                else if (selectedPresentationControls.Count > 1)
                {
                    fileName = "Are you sure you want to delete the selected presentations?";
                }
                if (MessageBox.Show(fileName, "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Save is disabled after a confirmed delete because the edited presentation
                    // may have been removed.
                    DeleteMultipleSelectedPresentations();
                    this.saveToolStripMenuItem.Enabled = false;
                    this.saveToolStripButton.Enabled = false;
                }
            }
            catch (System.Exception exc)
            {
                // Any failure is logged with its full text and also shown to the user.
                this.exceptionLog.WriteLog(this.commonFields.LogFilePath, "Cannot delete presentation in Main class.Exclamation Message : " + exc.ToString() + "\r\n");
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Deletes multiple selected Presentations
        /// </summary>
        private void DeleteMultipleSelectedPresentations()
        {
            try
            {
                if (selectedPresentationControls != null)
                {
                    PresentationThumbnail controlToDelete;
                    PresentationThumbnail objectToSetSelectNow = null;
                    // index counts the entries handled so far and is used to tell whether the
                    // entry in use is the last selected one.
                    int index = 0;
                    foreach (DictionaryEntry pres in selectedPresentationControls)
                    {
                        index++;
                        controlToDelete = (PresentationThumbnail)pres.Value;

                        // A worker thread still running for this presentation is aborted before
                        // its files are deleted.
                        if (controlToDelete.GetPresentationInfo.worker != null)
                            if (controlToDelete.GetPresentationInfo.worker.Worker.IsAlive)
                            {
                                controlToDelete.GetPresentationInfo.worker.Worker.Abort();
                            }
                        // The PowerPoint file path is built the same way as in the overwrite
                        // handler: the folder of the stored presentation path plus "PowerPoint\"
                        // and the file name.
                        string fileToCheck = controlToDelete.GetPresentationInfo.presentationPath;
                        fileToCheck = fileToCheck.Substring(0, fileToCheck.LastIndexOf(@"\") + 1) + "PowerPoint\\" + controlToDelete.GetPresentationInfo.presentationPPTFile;
                        FileInfo fi = new FileInfo(fileToCheck);
                        if (IsPowerPointFileBeingUsed(fi, controlToDelete.GetPresentationInfo.presentationPPTFile))
                        {
                            // A presentation whose file is in use is kept; if it is the last
                            // entry, the method returns before the selection and menu update after
                            // the loop.
                            if (index < selectedPresentationControls.Count)
                                continue;
                            return;
                        }
                        controlToDelete.slideImagePictureBox.Image.Dispose();
                        controlToDelete.slideImagePictureBox.Image = null;

                        // The hashtable key is the presentation path and also the control name;
                        // without a PowerPoint subfolder, the parent directory is deleted and
                        // removed from the solution file.
                        if (!Directory.Exists(pres.Key.ToString() + "\\PowerPoint"))
                        {
                            Directory.Delete(Directory.GetParent(pres.Key.ToString()).ToString(), true);
                            this.RemoveProjectFromSolutionFile(Directory.GetParent(pres.Key.ToString()).ToString());
                        }
                        else
                        {
                            Directory.Delete(pres.Key.ToString(), true);
                            this.RemoveProjectFromSolutionFile(pres.Key.ToString());
                        }

                        // Reset on every pass, so after the loop it refers to the neighbour of the
                        // last presentation deleted: the previous thumbnail if there is one, else
                        // the next.
                        objectToSetSelectNow = null;
                        if (presentationsFlowLayoutPanel.Controls.Count > 1)
                        {
                            objectToSetSelectNow = (PresentationThumbnail)this.presentationsFlowLayoutPanel.GetNextControl(controlToDelete, false);
                            if (objectToSetSelectNow == null)
                            {
                                objectToSetSelectNow = (PresentationThumbnail)this.presentationsFlowLayoutPanel.GetNextControl(controlToDelete, true);
                            }
                        }


                        // When no neighbour exists the panel gets its presentation context menu
                        // back.
                        if (objectToSetSelectNow == null)
                        {
                            this.presentationsFlowLayoutPanel.ContextMenuStrip = presentationsContextMenu;
                        }
                        // Disposing the control also removes it from the panel's Controls
                        // collection.
                        this.presentationsFlowLayoutPanel.Controls[pres.Key.ToString()].Dispose();
                    }
                    // With a neighbour left, menus are first disabled and then the neighbour's
                    // click event selects it; otherwise the slide and settings panes are cleared
                    // and disabled.
                    if (objectToSetSelectNow != null)
                    {
                        this.SetMenus(false);
                        objectToSetSelectNow.RaiseClickEvent();
                    }
                    else
                    {
                        this.selectedSlide.ClearSlide();
                        this.presentationSettingsObject.ClearSettings();
                        this.slidesFlowLayoutPanel.Controls.Clear();
                        this.presentationSettingsObject.SetFieldStatus(false);
                        this.selectedSlide.SetFieldStatus(false);
                        if (this.presentationsFlowLayoutPanel.Controls.Count < 1)
                        {
                            // SetMenus is marshalled to the UI thread with Invoke when called from
                            // another thread.
                            if (this.presentationsFlowLayoutPanel.InvokeRequired)
                            {
                                this.SetMenusItemsObject = new Main.SetMenusItems(SetMenus);
                                this.Invoke(this.SetMenusItemsObject, false);
                            }
                            else
                            {
                                this.SetMenus(false);
                            }
                        }
                    }
                }
            }
            catch (System.IO.IOException exc)
            {
                // IO errors, such as a directory that cannot be deleted, are shown as a message
                // and end the loop; other exceptions are rethrown.
                MessageBox.Show(exc.Message);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        private void DeleteSelectedPresentation()
        {
            try
            {
                string presentationPath;
                if (selectedPresentationControl != null)
                {
                    // currentPresentationSelected is a file path, so cutting it at the last
                    // backslash gives its folder; without a PowerPoint subfolder there, the
                    // project folder is one level up.
                    presentationPath = this.currentPresentationSelected.Substring(0, this.currentPresentationSelected.LastIndexOf(@"\"));
                    if (!Directory.Exists(presentationPath + "\\PowerPoint"))
                    {
                        presentationPath = Directory.GetParent(presentationPath).ToString();
                    }
                    // A project file named after its folder, with the .agn extension (for
                    // "C:\P\Deck" that is "C:\P\Deck\Deck.agn"), triggers a confirmation;
                    // answering No leaves everything unchanged.
                    if (File.Exists(presentationPath + "\\" + presentationPath.Substring(presentationPath.LastIndexOf("\\") + 1) + ".agn"))
                    {
                        if (MessageBox.Show("An rensaLio Project exists at the location you specified.\r\nWould you like to delete it?"
                            , "Delete Presentation ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // The neighbour is found before the selected control is disposed, as it can no
                    // longer be used for GetNextControl afterwards: the previous thumbnail first,
                    // else the next.
                    PresentationThumbnail objectToSetSelectNow =
                        (PresentationThumbnail)this.presentationsFlowLayoutPanel.GetNextControl(this.selectedPresentationControl, false);
                    if (objectToSetSelectNow == null)
                        objectToSetSelectNow =
                        (PresentationThumbnail)this.presentationsFlowLayoutPanel.GetNextControl(this.selectedPresentationControl, true);
                    this.selectedPresentationControl.slideImagePictureBox.Image.Dispose();
                    this.selectedPresentationControl.slideImagePictureBox.Image = null;
                    selectedSlide.LoadFirstTime = false;
                    raisePresentationClick = true;
                    // On a foreign thread the removal is marshalled through
                    // RemovePresentationMethod; otherwise Dispose alone removes the thumbnail from
                    // the panel.
                    if (this.presentationsFlowLayoutPanel.InvokeRequired)
                    {
                        this.RemovePresentationObject = new Main.RemovePresentation(RemovePresentationMethod);
                        this.Invoke(this.RemovePresentationObject, selectedPresentationControl);
                    }
                    else
                    {
                        this.selectedPresentationControl.Dispose();
                    }
                    this.exceptionLog.WriteLog(this.commonFields.LogFilePath, "Deleted selected Presentation thumbnail in Main class.----\r\n");

                    this.exceptionLog.WriteLog(this.commonFields.LogFilePath, "Start deleting slide thumbnails in Main class.----\r\n");
                    // Slide images are disposed and detached one by one before the slide panel is
                    // cleared, and slides without an image are skipped.
                    for (int i = 0; i < this.slidesFlowLayoutPanel.Controls.Count; i++)
                    {
                        SlideThumbnail tempSlide = (SlideThumbnail)this.slidesFlowLayoutPanel.Controls[i];
                        if (tempSlide != null && tempSlide.slidePictureBox.Image!=null)
                        {
                            tempSlide.slidePictureBox.Image.Dispose();
                            tempSlide.slidePictureBox.Image = null;
                        }
                    }
                    exceptionLog.WriteLog(commonFields.LogFilePath, "Slide thumbnails deleted successfully in Main class.----\r\n");
                    // From another thread ClearSlidesMethod does the clearing and selection on the
                    // UI thread; on the UI thread the same steps run here with the neighbour found
                    // above.
                    if (this.slidesFlowLayoutPanel.InvokeRequired)
                    {
                        this.ClearSlidesObject = new Main.ClearSlides(ClearSlidesMethod);
                        this.Invoke(this.ClearSlidesObject);
                    }
                    else
                    {
                        this.slidesFlowLayoutPanel.Controls.Clear();

                        if (objectToSetSelectNow != null)
                        {
                            objectToSetSelectNow.RaiseClickEvent();
                        }
                        else
                        {
                            this.selectedSlide.ClearSlide();
                            this.presentationSettingsObject.ClearSettings();
                        }
                    }

                    try
                    {
                        // A failure to delete the directory is logged with a code and not
                        // rethrown, so the solution file and menus are still updated afterwards.
                        Directory.Delete(presentationPath, true);
                    }
                    catch (Exception exc)
                    {
                        this.exceptionLog.Description = exc.ToString();
                        this.exceptionLog.WriteLog(this.commonFields.LogFilePath, "aPMA_1281");
                    }
                    exceptionLog.WriteLog(commonFields.LogFilePath, "Deleted presentation directory.----\r\n");
                    this.RemoveProjectFromSolutionFile(presentationPath);
                    // When the last presentation has gone, the presentation-related menus are
                    // disabled, through Invoke if needed.
                    if (this.presentationsFlowLayoutPanel.Controls.Count < 1)
                    {
                        if (this.presentationsFlowLayoutPanel.InvokeRequired)
                        {
                            this.SetMenusItemsObject = new Main.SetMenusItems(SetMenus);
                            this.Invoke(this.SetMenusItemsObject, false);
                        }
                        else
                        {
                            this.SetMenus(false);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Turns the view, upload-and-share, delete and refresh commands on or off as a group; the
        /// save commands are disabled in both cases.
        /// </summary>
        private void SetMenus(bool enable)
        {
            exceptionLog.WriteLog(this.commonFields.LogFilePath, "Start setting Menus in Main class. \r\n");
            if (enable)
            {
                this.viewToolStripButton.Enabled = true;
                this.viewToolStripMenuItem.Enabled = true;
                this.uploadAndShareToolStripButton.Enabled = true;
                this.uploadAndShareToolStripMenuItem.Enabled = true;
                this.deleteToolStripButton.Enabled = true;
                this.deleteToolStripMenuItem.Enabled = true;
                this.saveToolStripButton.Enabled = false;
                this.saveToolStripMenuItem.Enabled = false;
                this.refreshToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.uploadAndShareToolStripButton.Enabled = false;
                this.uploadAndShareToolStripMenuItem.Enabled = false;
                this.viewToolStripButton.Enabled = false;
                this.viewToolStripMenuItem.Enabled = false;
                this.deleteToolStripButton.Enabled = false;
                this.deleteToolStripMenuItem.Enabled = false;
                this.saveToolStripButton.Enabled = false;
                this.saveToolStripMenuItem.Enabled = false;
                this.refreshToolStripMenuItem.Enabled = false;
            }
        }

        private void selectedSlide_Load(object sender, System.EventArgs e)
        {
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        private void presentationDetailsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void optionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // A new Options dialog is created on each click, given the shared common fields and a
            // FormClosed handler before it is shown.
            this.optionsObject = new Options(0, Common.OFFICE_VERSION);
            this.optionsObject.SetCommonFields = this.commonFields;
            this.optionsObject.FormClosed += new FormClosedEventHandler(optionsObject_FormClosed);
            // ShowDialog is modal, so the main form waits here until the options dialog is closed.
            this.optionsObject.ShowDialog();
        }
    }
}
