/*
 * Edits one presentation's settings in place. LoadPresentationSettings binds a
 * Common.PresenationsInfo object and fills the controls from it. Each control's change handler
 * then writes its value straight back to that object and calls SettingChanged, which sets edited
 * and raises changeSaveStatusObject with true. The loading flag is held true around every
 * programmatic fill, so the change events those assignments raise are ignored. The edit link
 * copies the PowerPoint file, starts a worker that waits for the file to be saved, and then opens
 * the file.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// The panel beside the selected slide: the selected presentation's title, description,
    /// tags, conversion settings, its links on the sharing servers and the link that opens its
    /// PowerPoint file for editing.
    /// </summary>
    public class PresentationSettings : UserControl
    {
        #region Delegates and Events
        internal delegate void ChangeSaveStatus(bool showHide);
        internal event ChangeSaveStatus changeSaveStatusObject;
        #endregion

        #region Variables
        /// <summary>
        /// The presentation being edited; it is null after ClearSettings, and every change handler
        /// returns early while it is null.
        /// </summary>
        private Common.PresenationsInfo presentationInfo;
        /// <summary>
        /// True only while LoadPresentationSettings or ClearSettings assigns control values, so the
        /// TextChanged, SelectedIndexChanged and CheckedChanged events those assignments raise do
        /// not mark the presentation edited.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Holds the description untrimmed, as typed, while the bound object receives the trimmed
        /// text.
        /// </summary>
        private string presentationDescription;

        private TableLayoutPanel mainTableLayoutPanel;
        private Label titleLabel;
        private TextBox titleTextBox;
        private Label descriptionLabel;
        private TextBox descriptionTextBox;
        private Label keywordsLabel;
        private TextBox keywordsTextBox;
        private Label imageQualityLabel;
        private ComboBox imageQualityComboBox;
        private Label audioQualityLabel;
        private ComboBox audioQualityComboBox;
        private CheckBox useNarrationsCheckBox;
        private Label templateLabel;
        private ComboBox templateColorComboBox;
        private Label aSLinkLabelCaption;
        private LinkLabel aSLinkLabel;
        private Label wZLinkLabelCaption;
        private LinkLabel wZLinkLabel;
        internal LinkLabel editPowerPointFileLinkLabel;
        #endregion

        public PresentationSettings()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Description of the presentation shown
        /// </summary>
        public string PresentationDescription
        {
            get { return presentationDescription; }
            // Setting it also fills descriptionTextBox, with null shown as an empty box; outside a
            // load, that assignment fires descriptionTextBox_TextChanged, which writes the text
            // back to the bound presentation.
            set
            {
                presentationDescription = value;
                descriptionTextBox.Text = value ?? "";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the settings of the given presentation
        /// </summary>
        internal void LoadPresentationSettings(Common.PresenationsInfo presentationInfoObject)
        {
            // Set before any control is touched: each assignment below raises its change event,
            // and without the flag, loading a presentation would mark it edited.
            loading = true;
            presentationInfo = presentationInfoObject;
            titleTextBox.Text = presentationInfo.presentationTitle ?? "";
            PresentationDescription = presentationInfo.presentationDescription;
            keywordsTextBox.Text = presentationInfo.presentationKeywords ?? "";
            // Image quality is matched by object equality against the items "1" to "10". Audio
            // quality and template color below go through FindStringExact, which matches item text
            // without regard to case and returns -1, clearing the selection, when no item matches.
            imageQualityComboBox.SelectedItem = presentationInfo.presentationImageQuality;
            audioQualityComboBox.SelectedIndex = audioQualityComboBox.FindStringExact(presentationInfo.presentationAudioQuality ?? "");
            useNarrationsCheckBox.Checked = presentationInfo.useNarrations;
            templateColorComboBox.SelectedIndex = templateColorComboBox.FindStringExact(presentationInfo.presentationTemplateColor ?? "");
            SetASLink(presentationInfo.aSLink);
            SetWZLink(presentationInfo.wzLink);
            SetFieldStatus(true);
            loading = false;
        }

        internal void ClearSettings()
        {
            loading = true;
            presentationInfo = null;
            titleTextBox.Text = "";
            PresentationDescription = "";
            keywordsTextBox.Text = "";
            imageQualityComboBox.SelectedIndex = -1;
            audioQualityComboBox.SelectedIndex = -1;
            useNarrationsCheckBox.Checked = false;
            templateColorComboBox.SelectedIndex = -1;
            SetASLink("");
            SetWZLink("");
            loading = false;
        }

        /// <summary>
        /// Turns the seven inputs and the edit link on or off together; the two server links are
        /// left clickable.
        /// </summary>
        internal void SetFieldStatus(bool status)
        {
            titleTextBox.Enabled = status;
            descriptionTextBox.Enabled = status;
            keywordsTextBox.Enabled = status;
            imageQualityComboBox.Enabled = status;
            audioQualityComboBox.Enabled = status;
            useNarrationsCheckBox.Enabled = status;
            templateColorComboBox.Enabled = status;
            editPowerPointFileLinkLabel.Enabled = status;
        }

        /// <summary>
        /// Shows the presentation's link on authorSTREAM
        /// </summary>
        internal void SetASLink(string link)
        {
            // A null or empty link shows "Not uploaded" with a zero-length link area, so no part
            // of the text is a link; a 30-character link gets LinkArea(0, 30) and is clickable
            // over its whole length.
            aSLinkLabel.Text = String.IsNullOrEmpty(link) ? "Not uploaded" : link;
            aSLinkLabel.LinkArea = new LinkArea(0, String.IsNullOrEmpty(link) ? 0 : link.Length);
        }

        /// <summary>
        /// Shows the presentation's link on WiZiQ
        /// </summary>
        internal void SetWZLink(string link)
        {
            wZLinkLabel.Text = String.IsNullOrEmpty(link) ? "Not uploaded" : link;
            wZLinkLabel.LinkArea = new LinkArea(0, String.IsNullOrEmpty(link) ? 0 : link.Length);
        }

        private void SettingChanged()
        {
            presentationInfo.edited = true;
            if (changeSaveStatusObject != null)
            {
                changeSaveStatusObject(true);
            }
        }
        #endregion

        #region Event Handlers
        private void titleTextBox_TextChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            // The object gets the trimmed title, so "  Intro " is stored as "Intro" while the box
            // keeps what was typed.
            presentationInfo.presentationTitle = titleTextBox.Text.Trim();
            SettingChanged();
        }

        private void descriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            presentationDescription = descriptionTextBox.Text;
            presentationInfo.presentationDescription = descriptionTextBox.Text.Trim();
            SettingChanged();
        }

        private void keywordsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            presentationInfo.presentationKeywords = keywordsTextBox.Text.Trim();
            SettingChanged();
        }

        private void imageQualityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            presentationInfo.presentationImageQuality = imageQualityComboBox.Text;
            // imageQualityEdited, audioQualityEdited and narrationsEdited are set only by these
            // three handlers, marking which conversion settings changed apart from the general
            // edited flag.
            presentationInfo.imageQualityEdited = true;
            SettingChanged();
        }

        private void audioQualityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            presentationInfo.presentationAudioQuality = audioQualityComboBox.Text;
            presentationInfo.audioQualityEdited = true;
            SettingChanged();
        }

        private void useNarrationsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            presentationInfo.useNarrations = useNarrationsCheckBox.Checked;
            presentationInfo.narrationsEdited = true;
            SettingChanged();
        }

        private void templateColorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading || presentationInfo == null) return;
            presentationInfo.presentationTemplateColor = templateColorComboBox.Text;
            SettingChanged();
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Starts the label's own text, which SetASLink or SetWZLink set to the full link;
                // any exception from Process.Start is caught and nothing is shown.
                Process.Start(((LinkLabel)sender).Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the presentation's PowerPoint file; a worker notes when the file is saved,
        /// so that Save converts the presentation again. A copy (temp_ file) is kept to discard the changes.
        /// </summary>
        private void editPowerPointFileLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (presentationInfo == null) return;
            // Kept in a local variable so the worker goes on updating this presentation even after
            // presentationInfo is rebound to another one or cleared.
            Common.PresenationsInfo editedPresentation = presentationInfo;
            // Example: presentationPath D:\Proj\show.xml and presentationPPTFile show.ppt give
            // D:\Proj\PowerPoint\show.ppt, with the copy at D:\Proj\PowerPoint\temp_show.ppt.
            string projectPath = Directory.GetParent(editedPresentation.presentationPath).ToString();
            editedPresentation.powerPointFilePath = projectPath + "\\PowerPoint\\" + editedPresentation.presentationPPTFile;
            if (!File.Exists(editedPresentation.powerPointFilePath)) return;
            string temporaryFile = projectPath + "\\PowerPoint\\temp_" + editedPresentation.presentationPPTFile;
            // The copy is made only when none exists, so repeated edits keep the file as it was
            // before the first edit instead of overwriting it with later saves.
            if (!File.Exists(temporaryFile))
            {
                File.Copy(editedPresentation.powerPointFilePath, temporaryFile, true);
            }
            // Taken before PowerPoint opens the file, so the first save after this point changes
            // the write time and ends the wait.
            DateTime savedAt = File.GetLastWriteTime(editedPresentation.powerPointFilePath);
            editedPresentation.worker = new PowerpointChangeThread(delegate
            {
                editedPresentation.workerDoingWork = true;
                // Polls once a second on the worker thread until the last write time differs from
                // savedAt; workerDoingWork stays true for the whole wait.
                while (File.GetLastWriteTime(editedPresentation.powerPointFilePath) == savedAt)
                {
                    Thread.Sleep(1000);
                }
                editedPresentation.presentationPPTEdited = true;
                editedPresentation.edited = true;
                editedPresentation.workerDoingWork = false;
                // BeginInvoke runs the event on the control's UI thread and needs a window handle,
                // hence the IsHandleCreated check; without a handle, the flags are still set but
                // no event is raised.
                if (changeSaveStatusObject != null && IsHandleCreated)
                {
                    BeginInvoke(changeSaveStatusObject, true);
                }
            });
            editedPresentation.worker.Worker.Start();
            try
            {
                Process.Start(editedPresentation.powerPointFilePath);
            }
            catch
            {
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Places the 18 controls of the fields array in a one-column table, one auto-sized row
        /// each, top to bottom in array order, so moving a control in that array moves it on the
        /// panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.titleLabel = new Label();
            this.titleTextBox = new TextBox();
            this.descriptionLabel = new Label();
            this.descriptionTextBox = new TextBox();
            this.keywordsLabel = new Label();
            this.keywordsTextBox = new TextBox();
            this.imageQualityLabel = new Label();
            this.imageQualityComboBox = new ComboBox();
            this.audioQualityLabel = new Label();
            this.audioQualityComboBox = new ComboBox();
            this.useNarrationsCheckBox = new CheckBox();
            this.templateLabel = new Label();
            this.templateColorComboBox = new ComboBox();
            this.aSLinkLabelCaption = new Label();
            this.aSLinkLabel = new LinkLabel();
            this.wZLinkLabelCaption = new Label();
            this.wZLinkLabel = new LinkLabel();
            this.editPowerPointFileLinkLabel = new LinkLabel();
            this.mainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // mainTableLayoutPanel
            this.mainTableLayoutPanel.BackColor = Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.Dock = DockStyle.Top;
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.Padding = new Padding(5);
            Control[] fields = new Control[] {
                this.titleLabel, this.titleTextBox, this.descriptionLabel, this.descriptionTextBox,
                this.keywordsLabel, this.keywordsTextBox, this.imageQualityLabel, this.imageQualityComboBox,
                this.audioQualityLabel, this.audioQualityComboBox, this.useNarrationsCheckBox,
                this.templateLabel, this.templateColorComboBox, this.aSLinkLabelCaption, this.aSLinkLabel,
                this.wZLinkLabelCaption, this.wZLinkLabel, this.editPowerPointFileLinkLabel };
            this.mainTableLayoutPanel.RowCount = fields.Length;
            for (int row = 0; row < fields.Length; row++)
            {
                this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                fields[row].Dock = DockStyle.Fill;
                this.mainTableLayoutPanel.Controls.Add(fields[row], 0, row);
            }
            // titleLabel
            this.titleLabel.AutoSize = true;
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Text = "Presentation Title:";
            // titleTextBox
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.TextChanged += new EventHandler(this.titleTextBox_TextChanged);
            // descriptionLabel
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Text = "Description:";
            // descriptionTextBox
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new Size(230, 60);
            this.descriptionTextBox.ScrollBars = ScrollBars.Vertical;
            this.descriptionTextBox.TextChanged += new EventHandler(this.descriptionTextBox_TextChanged);
            // keywordsLabel
            this.keywordsLabel.AutoSize = true;
            this.keywordsLabel.Name = "keywordsLabel";
            this.keywordsLabel.Text = "Tags:";
            // keywordsTextBox
            this.keywordsTextBox.Name = "keywordsTextBox";
            this.keywordsTextBox.TextChanged += new EventHandler(this.keywordsTextBox_TextChanged);
            // imageQualityLabel
            this.imageQualityLabel.AutoSize = true;
            this.imageQualityLabel.Name = "imageQualityLabel";
            this.imageQualityLabel.Text = "Image Quality:";
            // imageQualityComboBox
            this.imageQualityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.imageQualityComboBox.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
            this.imageQualityComboBox.Name = "imageQualityComboBox";
            this.imageQualityComboBox.SelectedIndexChanged += new EventHandler(this.imageQualityComboBox_SelectedIndexChanged);
            // audioQualityLabel
            this.audioQualityLabel.AutoSize = true;
            this.audioQualityLabel.Name = "audioQualityLabel";
            this.audioQualityLabel.Text = "Audio Quality:";
            // audioQualityComboBox
            this.audioQualityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.audioQualityComboBox.Items.AddRange(new object[] { "Very Low", "Low", "Medium", "High" });
            this.audioQualityComboBox.Name = "audioQualityComboBox";
            this.audioQualityComboBox.SelectedIndexChanged += new EventHandler(this.audioQualityComboBox_SelectedIndexChanged);
            // useNarrationsCheckBox
            this.useNarrationsCheckBox.AutoSize = true;
            this.useNarrationsCheckBox.Name = "useNarrationsCheckBox";
            this.useNarrationsCheckBox.Text = "Use narrations";
            this.useNarrationsCheckBox.CheckedChanged += new EventHandler(this.useNarrationsCheckBox_CheckedChanged);
            // templateLabel
            this.templateLabel.AutoSize = true;
            this.templateLabel.Name = "templateLabel";
            this.templateLabel.Text = "Template Color:";
            // templateColorComboBox
            this.templateColorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.templateColorComboBox.Items.AddRange(new object[] { "Blue", "Silver" });
            this.templateColorComboBox.Name = "templateColorComboBox";
            this.templateColorComboBox.SelectedIndexChanged += new EventHandler(this.templateColorComboBox_SelectedIndexChanged);
            // aSLinkLabelCaption
            this.aSLinkLabelCaption.AutoSize = true;
            this.aSLinkLabelCaption.Name = "aSLinkLabelCaption";
            this.aSLinkLabelCaption.Text = "authorSTREAM link:";
            // aSLinkLabel
            this.aSLinkLabel.AutoEllipsis = true;
            this.aSLinkLabel.Name = "aSLinkLabel";
            this.aSLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // wZLinkLabelCaption
            this.wZLinkLabelCaption.AutoSize = true;
            this.wZLinkLabelCaption.Name = "wZLinkLabelCaption";
            this.wZLinkLabelCaption.Text = "WiZiQ link:";
            // wZLinkLabel
            this.wZLinkLabel.AutoEllipsis = true;
            this.wZLinkLabel.Name = "wZLinkLabel";
            this.wZLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // editPowerPointFileLinkLabel
            this.editPowerPointFileLinkLabel.AutoSize = true;
            this.editPowerPointFileLinkLabel.Name = "editPowerPointFileLinkLabel";
            this.editPowerPointFileLinkLabel.Text = "Edit PowerPoint file";
            this.editPowerPointFileLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.editPowerPointFileLinkLabel_LinkClicked);
            // PresentationSettings
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MinimumSize = new Size(250, 0);
            this.Name = "PresentationSettings";
            this.Size = new Size(250, 439);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
