/*
 * Collects PowerPoint files from a file dialog or from a background folder search through Common,
 * and imports each queued file on a background STA thread. Each run gets a fresh
 * ConvertPowerPoint. The converter reports back through updateStatusObject and
 * ConversionCompleteEvent, and the thread and the UI share currentListItem, conversionResult and
 * presentationInfo, which are reset for each file. Each converted presentation is entered in
 * solution.xml by AddProjectToSolutionFile. The written nodes are passed to
 * PresentationImportedEvent when the run ends. SetCommonFields must be assigned before any folder
 * search or import, since both use the Common object.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using WelteVan.APException;

namespace WelteVan.Lite
{
    /// <summary>
    /// Import window: the user picks PowerPoint files or a folder, they are converted one after
    /// another through ConvertPowerPoint and the imported presentations are handed back to Main.
    /// Each imported presentation is entered in solution.xml as
    /// &lt;project location="{project folder}" title="..." date="mm/dd/yyyy hh:mm:ss" duration="hh:mm:ss"
    /// isNarrated="true|false" isAnimated="true|false" isRehearsed="true|false" /&gt;
    /// </summary>
    public class Import : Form
    {
        #region Public Delegates
        /// <summary>
        /// controlToUpdate is matched case-insensitively against statusBar, progressBar, listitem
        /// and presentationinfo; any other key is ignored.
        /// </summary>
        public delegate void UpdateStatus(string controlToUpdate, string statusMessage);
        public delegate void DeletePresentationOnOverwright(string presentationPath);
        public delegate void PresentationsImported(ArrayList listOfPresentations);
        public delegate void ImportWindowMinimized();
        public delegate void ChangesMade();
        #endregion

        #region Public Events
        /// <summary>
        /// Relays the converter's event of the same name to the owner of this window.
        /// </summary>
        public event DeletePresentationOnOverwright DeletePresentationOnOverwrightEvent;
        public event PresentationsImported PresentationImportedEvent;
        public event ImportWindowMinimized ImportWindowMinimizedEvent;
        /// <summary>
        /// Raised at the start of every import, before the queue is read.
        /// </summary>
        public event ChangesMade checkChangesMade;
        #endregion

        #region Instance Variables
        /// <summary>
        /// ConvertPowerPoint reports the import status through this delegate
        /// (keys statusBar, progressBar, listitem, presentationinfo)
        /// </summary>
        public UpdateStatus updateStatusObject;

        private Common commonFields;
        private RensaLioException excepLog;
        /// <summary>
        /// Optional progress bar and label of another window that mirror this window's progress;
        /// null means nothing is mirrored.
        /// </summary>
        private ToolStripProgressBar convertProgressBar;
        private ToolStripLabel convertStatusBar;
        private ConvertPowerPoint convertObject;
        /// <summary>
        /// Import worker; only one runs at a time, since StartImport returns while it is alive.
        /// </summary>
        private Thread importThread;
        private BackgroundWorker searchFilesBackgroundWorker;
        /// <summary>
        /// Row being converted, set by the worker thread and read on the UI thread by
        /// UpdateStatusMethod and ImportFinished.
        /// </summary>
        private ListViewItem currentListItem;
        /// <summary>
        /// Empty means the converter has not reported for this file, "Complete" means success, and
        /// any other text is shown as the row's status.
        /// </summary>
        private string conversionResult = "";
        /// <summary>
        /// Comma-separated details of the current file, stored through the presentationinfo key and
        /// passed to AddProjectToSolutionFile.
        /// </summary>
        private string presentationInfo = "";
        /// <summary>
        /// Set only when the worker is aborted; decides which summary ImportFinished shows.
        /// </summary>
        private bool importCancelled = false;
        /// <summary>
        /// Project nodes written to solution.xml during the current run.
        /// </summary>
        private ArrayList importedPresentations;
        #endregion

        #region Controls
        private Label filesLabel;
        private ListView filesListView;
        private ColumnHeader fileColumnHeader;
        private ColumnHeader statusColumnHeader;
        private Button addFilesButton;
        private Button addFolderButton;
        private Button removeButton;
        private Label saveAtLabel;
        private TextBox saveAtTextBox;
        private Button changeButton;
        private ProgressBar importProgressBar;
        private Label statusLabel;
        private Button importButton;
        private Button cancelButton;
        private Button closeButton;
        #endregion

        #region Constructor
        public Import()
        {
            InitializeComponent();
            excepLog = new RensaLioException();
            updateStatusObject = new UpdateStatus(UpdateStatusMethod);
        }
        #endregion

        #region Properties
        public ToolStripProgressBar ConvertProgressBar
        {
            set { convertProgressBar = value; }
        }

        public ToolStripLabel ConvertStatusBar
        {
            set { convertStatusBar = value; }
        }

        /// <summary>
        /// Subscribes to search progress, then fills the save-at box from DefaultProjectsPath after
        /// GetDefaultSettings(true) has run.
        /// </summary>
        public Common SetCommonFields
        {
            set
            {
                commonFields = value;
                commonFields.SearchingFilesEvent += new Common.SearchingFiles(commonFields_SearchingFilesEvent);
                commonFields.GetDefaultSettings(true);
                saveAtTextBox.Text = commonFields.DefaultProjectsPath;
            }
        }
        #endregion

        #region Adding files

        /// <summary>
        /// Only the exact value "2007" enables the .pptx and .ppsx filter; the same flag is passed
        /// to the folder search.
        /// </summary>
        private bool Office2007Installed
        {
            get { return Common.OFFICE_VERSION == "2007"; }
        }

        /// <summary>
        /// Adds a PowerPoint file to the list of files to import
        /// </summary>
        private void AddFileToList(string filePath)
        {
            // Duplicates are found by comparing full paths with case-sensitive string equality, so
            // adding the same file twice keeps one row.
            foreach (ListViewItem item in filesListView.Items)
            {
                if (item.Tag.ToString() == filePath)
                {
                    return;
                }
            }
            ListViewItem fileItem = new ListViewItem(Path.GetFileName(filePath));
            fileItem.Tag = filePath;
            // The Tag keeps the full path while the row shows only the name; "In queue" is the
            // status StartImport looks for.
            fileItem.SubItems.Add("In queue");
            filesListView.Items.Add(fileItem);
            importButton.Enabled = true;
        }

        private void addFilesButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Title = "Select PowerPoint files to import";
            if (Office2007Installed)
            {
                openFileDialog.Filter = "PowerPoint Presentations (*.ppt;*.pps;*.pptx;*.ppsx)|*.ppt;*.pps;*.pptx;*.ppsx";
            }
            else
            {
                openFileDialog.Filter = "PowerPoint Presentations (*.ppt;*.pps)|*.ppt;*.pps";
            }
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                AddFiles(openFileDialog.FileNames);
            }
        }

        /// <summary>
        /// Adds the given PowerPoint files to the list of files to import
        /// </summary>
        public void AddFiles(string[] filePaths)
        {
            foreach (string filePath in filePaths)
            {
                AddFileToList(filePath);
            }
        }

        private void addFolderButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Select a folder with PowerPoint files to import";
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                AddFolder(folderBrowserDialog.SelectedPath);
            }
        }

        /// <summary>
        /// Searches the folder and its sub-folders for PowerPoint files and adds them to the list
        /// </summary>
        public void AddFolder(string folderPath)
        {
            // A folder chosen while a search is still running is ignored rather than queued.
            if (searchFilesBackgroundWorker.IsBusy)
            {
                return;
            }
            // Clears the cancel flag left by an earlier cancel before the new search starts.
            commonFields.CancelFileImport = false;
            SetButtons(true);
            searchFilesBackgroundWorker.RunWorkerAsync(folderPath);
        }

        private void searchFilesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Common gets these arguments, and this method never sets e.Cancel, so whether
            // RunWorkerCompleted sees Cancelled depends on Common. The result is a Hashtable whose
            // keys are the found paths, built from an empty one.
            commonFields.SetDoWorkEventArgs = e;
            e.Result = commonFields.GetPowerPointFiles(e.Argument.ToString(), new Hashtable(), Office2007Installed);
        }

        private void searchFilesBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                // Keys are sorted so the rows appear in path order; the count shown includes files
                // already listed, which AddFileToList skips.
                ArrayList foundFiles = new ArrayList(((Hashtable)e.Result).Keys);
                foundFiles.Sort();
                foreach (string filePath in foundFiles)
                {
                    AddFileToList(filePath);
                }
                statusLabel.Text = foundFiles.Count + " PowerPoint file(s) found.";
            }
            else
            {
                statusLabel.Text = "Search cancelled.";
            }
            SetButtons(false);
        }

        private void commonFields_SearchingFilesEvent(string currentFolder)
        {
            // BeginInvoke posts the update to the UI thread and returns at once, so the search
            // does not wait for the UI.
            this.BeginInvoke(updateStatusObject, "statusBar", "Searching " + currentFolder);
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Remove is disabled during a search or import by SetButtons.
            foreach (ListViewItem item in filesListView.SelectedItems)
            {
                filesListView.Items.Remove(item);
            }
        }

        private void changeButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = saveAtTextBox.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                saveAtTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }

        #endregion

        #region Importing

        private void importButton_Click(object sender, EventArgs e)
        {
            StartImport();
        }

        /// <summary>
        /// Converts the files of the list one after another in a worker thread
        /// </summary>
        public void StartImport()
        {
            // A second request while the worker is alive is ignored.
            if (importThread != null && importThread.IsAlive)
            {
                return;
            }
            if (checkChangesMade != null)
            {
                checkChangesMade();
            }
            ArrayList filesToImport = new ArrayList();
            foreach (ListViewItem item in filesListView.Items)
            {
                // Only rows still "In queue" are converted, so a rerun skips imported, failed and
                // cancelled rows but picks up rows a cancelled run never reached.
                if (item.SubItems[1].Text == "In queue")
                {
                    filesToImport.Add(item);
                }
            }
            importCancelled = false;
            importedPresentations = new ArrayList();
            // A new converter is made for each run, with its events hooked to this window, and it
            // is shared by every file of the run.
            convertObject = new ConvertPowerPoint(this);
            convertObject.SetCommonFieldsObject = commonFields;
            convertObject.ConversionCompleteEvent += new ConvertPowerPoint.ConversionComplete(convertObject_ConversionCompleteEvent);
            convertObject.DeletePresentationOnOverwrightEvent += new ConvertPowerPoint.DeletePresentationOnOverwright(convertObject_DeletePresentationOnOverwrightEvent);
            SetButtons(true);
            if (convertProgressBar != null)
            {
                convertProgressBar.Visible = true;
            }
            // Background, so it does not keep the process alive; the STA state must be set before
            // Start.
            importThread = new Thread(new ParameterizedThreadStart(ImportFiles));
            importThread.IsBackground = true;
            importThread.SetApartmentState(ApartmentState.STA);
            importThread.Start(filesToImport);
        }

        private void ImportFiles(object filesToImport)
        {
            // The save folder is read once, so every file of the run goes to the same place.
            string saveAt = saveAtTextBox.Text;
            try
            {
                foreach (ListViewItem fileItem in (ArrayList)filesToImport)
                {
                    currentListItem = fileItem;
                    // Reset per file so that a file whose conversion reports nothing is not judged
                    // by the previous file's result.
                    conversionResult = "";
                    presentationInfo = "";
                    string filePath = fileItem.Tag.ToString();
                    string presentationName = Path.GetFileNameWithoutExtension(filePath);
                    // Invoke waits for the UI thread, so the row says Importing and the bar is at
                    // 0 before conversion starts.
                    this.Invoke(updateStatusObject, "listitem", "Importing");
                    this.Invoke(updateStatusObject, "progressBar", "0");

                    convertObject.PowerPointFilePath = filePath;
                    convertObject.OutPutPath = saveAt;
                    // Folder and title are both the file name without extension, e.g.
                    // Talks/Intro.pptx gives Intro.
                    convertObject.PresentationFolderName = presentationName;
                    convertObject.PresentationTitle = presentationName;
                    convertObject.StartConversion();

                    // conversionResult is read right after StartConversion returns, so only a
                    // ConversionCompleteEvent raised by then counts; the solution entry uses
                    // OutPutPath as read back from the converter.
                    if (conversionResult == "Complete")
                    {
                        importedPresentations.Add(AddProjectToSolutionFile(commonFields, presentationInfo, convertObject.OutPutPath, presentationName));
                        this.Invoke(updateStatusObject, "listitem", "Imported");
                    }
                    else if (conversionResult != "")
                    {
                        this.Invoke(updateStatusObject, "listitem", conversionResult);
                    }
                    // Cancel on the converter's overwrite prompt ends the run, and the remaining
                    // rows stay In queue.
                    if (convertObject.GetOverriteMessageResult == aPLiteMessageBox.MessageResult.Cancel)
                    {
                        break;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort stops the abort from being rethrown at the end of this catch, so the
                // thread still reaches the BeginInvoke below.
                Thread.ResetAbort();
                importCancelled = true;
            }
            catch (Exception ex)
            {
                // Any other failure ends the loop and is only logged; importCancelled stays false,
                // so the summary counts what was imported before it.
                excepLog.WriteLog(commonFields.LogFilePath, "Import failed in Import class with the Error Message " + ex.ToString() + " ----\n\r");
            }
            try
            {
                this.BeginInvoke(new MethodInvoker(ImportFinished));
            }
            catch (InvalidOperationException)
            {
                // the window is already closed, there is nothing left to update
            }
        }

        /// <summary>
        /// Hands the imported presentations back to Main
        /// </summary>
        private void ImportFinished()
        {
            if (importCancelled)
            {
                // Only the row that was mid-conversion is marked Cancelled; rows not reached keep
                // In queue.
                if (currentListItem != null && currentListItem.SubItems[1].Text == "Importing")
                {
                    currentListItem.SubItems[1].Text = "Cancelled";
                }
                statusLabel.Text = "Import cancelled.";
            }
            else
            {
                statusLabel.Text = importedPresentations.Count + " presentation(s) imported.";
            }
            importProgressBar.Value = 0;
            SetButtons(false);
            // Fired on the UI thread even when the list is empty or holds only part of the queue.
            if (PresentationImportedEvent != null)
            {
                PresentationImportedEvent(importedPresentations);
            }
        }

        private void convertObject_ConversionCompleteEvent(string errorMessage)
        {
            // "Complete" marks success; any other text is an error message that ImportFiles puts
            // in the row.
            conversionResult = errorMessage;
        }

        private void convertObject_DeletePresentationOnOverwrightEvent(string presentationPath)
        {
            if (DeletePresentationOnOverwrightEvent != null)
            {
                DeletePresentationOnOverwrightEvent(presentationPath);
            }
        }

        /// <summary>
        /// Enters the imported (or sent) presentation in solution.xml
        /// </summary>
        /// <param name="commonFields">Common, which knows where solution.xml is</param>
        /// <param name="presentationInfo">hasAudio, autoNavigate, hasAnimations, totalTime as ConvertPowerPoint reports them</param>
        /// <param name="presentationFolder">Folder of the imported presentation</param>
        /// <param name="presentationName">Title of the imported presentation</param>
        /// <returns>The project node written</returns>
        internal static XmlNode AddProjectToSolutionFile(Common commonFields, string presentationInfo, string presentationFolder, string presentationName)
        {
            // Reads solution.xml afresh on each call and rewrites the whole file at the end; a
            // missing file or a document without a solution root starts a new one. During an
            // import this runs on the worker thread.
            XmlDocument solutionXMLDocument = new XmlDocument();
            if (File.Exists(commonFields.ProjectsSolutionPath))
            {
                solutionXMLDocument.Load(commonFields.ProjectsSolutionPath);
            }
            XmlNode solutionNode = solutionXMLDocument.SelectSingleNode("solution");
            if (solutionNode == null)
            {
                solutionXMLDocument.AppendChild(solutionXMLDocument.CreateXmlDeclaration("1.0", null, null));
                solutionNode = solutionXMLDocument.AppendChild(solutionXMLDocument.CreateElement("solution"));
            }
            // Earlier entries whose location equals this folder exactly are dropped, so
            // re-importing into the same folder leaves one entry.
            foreach (XmlNode oldProjectNode in solutionNode.SelectNodes("project"))
            {
                if (oldProjectNode.Attributes["location"] != null && oldProjectNode.Attributes["location"].Value == presentationFolder)
                {
                    solutionNode.RemoveChild(oldProjectNode);
                }
            }
            // hasAudio, autoNavigate, hasAnimations, totalTime as ConvertPowerPoint reports them
            string[] info = (presentationInfo + ",,,").Split(',');
            // The three extra commas make sure indexes 0 to 3 exist: "true,false,true,00:05:30"
            // gives true, false, true and 00:05:30 plus empty parts, and an empty string gives
            // four empty values. Note the index order differs from the attribute order below.
            XmlElement projectNode = solutionXMLDocument.CreateElement("project");
            projectNode.SetAttribute("location", presentationFolder);
            projectNode.SetAttribute("title", presentationName);
            projectNode.SetAttribute("date", commonFields.ArrangeDateAsMMDDYYYY(DateTime.Now));
            projectNode.SetAttribute("duration", info[3]);
            projectNode.SetAttribute("isNarrated", info[0]);
            projectNode.SetAttribute("isAnimated", info[2]);
            projectNode.SetAttribute("isRehearsed", info[1]);
            solutionNode.AppendChild(projectNode);
            solutionXMLDocument.Save(commonFields.ProjectsSolutionPath);
            return projectNode;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelImport();
        }

        /// <summary>
        /// Cancels the running folder search or import
        /// </summary>
        public void CancelImport()
        {
            // For the search only the Common flag is set; the background worker is not otherwise
            // stopped here.
            if (searchFilesBackgroundWorker.IsBusy)
            {
                commonFields.CancelFileImport = true;
            }
            if (importThread != null && importThread.IsAlive)
            {
                // The converter is told to stop before Abort, which raises ThreadAbortException in
                // ImportFiles.
                convertObject.CancelImportProcess = true;
                importThread.Abort();
            }
        }

        /// <summary>
        /// Shows the status that ConvertPowerPoint reports
        /// </summary>
        private void UpdateStatusMethod(string controlToUpdate, string statusMessage)
        {
            switch (controlToUpdate.ToLower())
            {
                case "statusbar":
                    statusLabel.Text = statusMessage;
                    if (convertStatusBar != null)
                    {
                        convertStatusBar.Text = statusMessage;
                    }
                    break;
                case "progressbar":
                    // The message must parse as an integer; values above 100 are capped, e.g.
                    // "130" shows 100.
                    importProgressBar.Value = Math.Min(Convert.ToInt32(statusMessage), 100);
                    if (convertProgressBar != null)
                    {
                        convertProgressBar.Value = importProgressBar.Value;
                    }
                    break;
                case "listitem":
                    if (currentListItem != null)
                    {
                        currentListItem.SubItems[1].Text = statusMessage;
                    }
                    break;
                case "presentationinfo":
                    // Only stored here; ImportFiles passes it to AddProjectToSolutionFile after a
                    // successful conversion.
                    presentationInfo = statusMessage;
                    break;
            }
        }

        private void SetButtons(bool working)
        {
            // Close stays enabled throughout; Import also needs at least one row.
            addFilesButton.Enabled = addFolderButton.Enabled = removeButton.Enabled = changeButton.Enabled = !working;
            importButton.Enabled = !working && filesListView.Items.Count > 0;
            cancelButton.Enabled = working;
        }

        private void Import_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized && ImportWindowMinimizedEvent != null)
            {
                ImportWindowMinimizedEvent();
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Import_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window cancels any running search or import.
            CancelImport();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Import and Cancel start disabled, matching SetButtons(false) with an empty list; the
        /// list's second column holds the status text that StartImport and UpdateStatusMethod read
        /// and write.
        /// </summary>
        private void InitializeComponent()
        {
            this.filesLabel = new Label();
            this.filesListView = new ListView();
            this.fileColumnHeader = new ColumnHeader();
            this.statusColumnHeader = new ColumnHeader();
            this.addFilesButton = new Button();
            this.addFolderButton = new Button();
            this.removeButton = new Button();
            this.saveAtLabel = new Label();
            this.saveAtTextBox = new TextBox();
            this.changeButton = new Button();
            this.importProgressBar = new ProgressBar();
            this.statusLabel = new Label();
            this.importButton = new Button();
            this.cancelButton = new Button();
            this.closeButton = new Button();
            this.searchFilesBackgroundWorker = new BackgroundWorker();
            this.SuspendLayout();
            // filesLabel
            this.filesLabel.AutoSize = true;
            this.filesLabel.Location = new Point(12, 12);
            this.filesLabel.Name = "filesLabel";
            this.filesLabel.Text = "PowerPoint files to import :";
            // filesListView
            this.filesListView.Columns.AddRange(new ColumnHeader[] { this.fileColumnHeader, this.statusColumnHeader });
            this.filesListView.FullRowSelect = true;
            this.filesListView.Location = new Point(12, 32);
            this.filesListView.Name = "filesListView";
            this.filesListView.Size = new Size(400, 180);
            this.filesListView.View = View.Details;
            this.fileColumnHeader.Text = "File";
            this.fileColumnHeader.Width = 270;
            this.statusColumnHeader.Text = "Status";
            this.statusColumnHeader.Width = 120;
            // addFilesButton
            this.addFilesButton.Location = new Point(420, 32);
            this.addFilesButton.Name = "addFilesButton";
            this.addFilesButton.Size = new Size(90, 23);
            this.addFilesButton.Text = "Add Files...";
            this.addFilesButton.Click += new EventHandler(this.addFilesButton_Click);
            // addFolderButton
            this.addFolderButton.Location = new Point(420, 61);
            this.addFolderButton.Name = "addFolderButton";
            this.addFolderButton.Size = new Size(90, 23);
            this.addFolderButton.Text = "Add Folder...";
            this.addFolderButton.Click += new EventHandler(this.addFolderButton_Click);
            // removeButton
            this.removeButton.Location = new Point(420, 90);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new Size(90, 23);
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new EventHandler(this.removeButton_Click);
            // saveAtLabel
            this.saveAtLabel.AutoSize = true;
            this.saveAtLabel.Location = new Point(12, 225);
            this.saveAtLabel.Name = "saveAtLabel";
            this.saveAtLabel.Text = "Save At :";
            // saveAtTextBox
            this.saveAtTextBox.Location = new Point(70, 222);
            this.saveAtTextBox.Name = "saveAtTextBox";
            this.saveAtTextBox.Size = new Size(342, 21);
            // changeButton
            this.changeButton.Location = new Point(420, 221);
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new Size(90, 23);
            this.changeButton.Text = "Change";
            this.changeButton.Click += new EventHandler(this.changeButton_Click);
            // importProgressBar
            this.importProgressBar.Location = new Point(12, 255);
            this.importProgressBar.Name = "importProgressBar";
            this.importProgressBar.Size = new Size(498, 14);
            // statusLabel
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.Location = new Point(12, 275);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(498, 16);
            this.statusLabel.Text = "Add PowerPoint files and click Import.";
            // importButton
            this.importButton.Enabled = false;
            this.importButton.Location = new Point(240, 300);
            this.importButton.Name = "importButton";
            this.importButton.Size = new Size(86, 23);
            this.importButton.Text = "Import";
            this.importButton.Click += new EventHandler(this.importButton_Click);
            // cancelButton
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new Point(332, 300);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(86, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // closeButton
            this.closeButton.Location = new Point(424, 300);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(86, 23);
            this.closeButton.Text = "Close";
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // searchFilesBackgroundWorker
            this.searchFilesBackgroundWorker.WorkerSupportsCancellation = true;
            this.searchFilesBackgroundWorker.DoWork += new DoWorkEventHandler(this.searchFilesBackgroundWorker_DoWork);
            this.searchFilesBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.searchFilesBackgroundWorker_RunWorkerCompleted);
            // Import
            this.ClientSize = new Size(522, 335);
            this.Controls.AddRange(new Control[] { this.filesLabel, this.filesListView, this.addFilesButton, this.addFolderButton,
                this.removeButton, this.saveAtLabel, this.saveAtTextBox, this.changeButton, this.importProgressBar,
                this.statusLabel, this.importButton, this.cancelButton, this.closeButton });
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Import";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import";
            this.Resize += new EventHandler(this.Import_Resize);
            this.FormClosing += new FormClosingEventHandler(this.Import_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
