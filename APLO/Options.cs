/*
 * Shows the add-in's stored settings for editing and writes them back through Common. Setting
 * SetCommonFields fills every control from Common and opens the tab chosen in the constructor, so
 * that property must be set before the window is shown. Presenter profiles are read into the
 * profiles table and listed by sorted name. Each save, delete or default change writes through
 * Common at once and then reloads the list. OK writes the general and template values and closes
 * with DialogResult.OK. Cancel only closes; profile changes were already written when their
 * buttons were pressed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WelteVan.APException;

namespace WelteVan.Lite
{
    /// <summary>
    /// Options window: the publish settings, the updates and quick start options,
    /// the presenter profiles and the default template that Common keeps in settings.xml
    /// </summary>
    public class Options : Form
    {
        #region Instance Variables
        private Common commonFields;
        /// <summary>
        /// Index of the tab opened first. FillOptions clamps it to the last tab.
        /// </summary>
        private short panelToShow;
        private string officeVersion;
        /// <summary>
        /// Profile name mapped to Common.PresenterProfile, as returned by FillProfiles. It is
        /// reloaded after every profile change.
        /// </summary>
        private Hashtable profiles;
        /// <summary>
        /// Writes failures of saving profiles or options to the file named by Common.LogFilePath.
        /// </summary>
        private RensaLioException excepLog;
        #endregion

        #region Controls
        private TabControl optionsTabControl;
        private TabPage generalTabPage;
        private TabPage profilesTabPage;
        private TabPage templateTabPage;
        private Label imageQualityLabel;
        private NumericUpDown imageQualityNumericUpDown;
        private Label audioQualityLabel;
        private ComboBox audioQualityComboBox;
        private CheckBox useNarrationsCheckBox;
        private CheckBox showSpeakerNotesCheckBox;
        private Label defaultLocationLabel;
        private TextBox defaultLocationTextBox;
        private Button browseLocationButton;
        private CheckBox automaticUpdatesCheckBox;
        private CheckBox quickStartCheckBox;
        private ListBox profilesListBox;
        private Label profileNameLabel;
        private TextBox profileNameTextBox;
        private Label presenterTitleLabel;
        private TextBox presenterTitleTextBox;
        private Label presenterNameLabel;
        private TextBox presenterNameTextBox;
        private Label organizationLabel;
        private TextBox organizationTextBox;
        private Label emailLabel;
        private TextBox emailTextBox;
        private Label photoLabel;
        private TextBox photoTextBox;
        private Button browsePhotoButton;
        private Label logoLabel;
        private TextBox logoTextBox;
        private Button browseLogoButton;
        private Button saveProfileButton;
        private Button deleteProfileButton;
        private Button defaultProfileButton;
        private Label defaultProfileLabel;
        private Label layoutLabel;
        private ComboBox layoutComboBox;
        private Label colorLabel;
        private ComboBox colorComboBox;
        private Button okButton;
        private Button cancelButton;
        #endregion

        #region Constructor
        /// <summary>
        /// Options window
        /// </summary>
        /// <param name="panelToShow">Tab shown first: 0 general settings, 1 presenter profiles, 2 template</param>
        /// <param name="officeVersion">Version of PowerPoint installed</param>
        public Options(short panelToShow, string officeVersion)
        {
            // The controls exist from here on, but they are only filled once SetCommonFields is
            // set.
            InitializeComponent();
            this.panelToShow = panelToShow;
            this.officeVersion = officeVersion;
            excepLog = new RensaLioException();
        }
        #endregion

        #region Properties
        public Common SetCommonFields
        {
            set
            {
                // Filling runs on every set, so assigning the property again reloads all controls
                // from Common.
                commonFields = value;
                FillOptions();
            }
        }
        #endregion

        #region Private Functions & Methods

        /// <summary>
        /// Shows the values that Common keeps
        /// </summary>
        private void FillOptions()
        {
            Common.PresentationSettings settings = commonFields.GetDefaultSettings(false);
            commonFields.GetDefaultSettings(true);
            // The stored quality is clamped to the control's 1 to 10 range: "15" shows 10 and "0"
            // shows 1. Text that is not a number makes Convert.ToInt32 throw.
            imageQualityNumericUpDown.Value = Math.Max(1, Math.Min(10, Convert.ToInt32(settings.imagequality)));
            audioQualityComboBox.SelectedItem = settings.audioquality;
            // A stored value that is not one of the four items leaves no selection, so Medium is
            // chosen. That keeps SelectedItem non-null for okButton_Click.
            if (audioQualityComboBox.SelectedIndex < 0)
            {
                audioQualityComboBox.SelectedItem = "Medium";
            }
            // Only "yes", in any letter case, checks these two boxes; any other text leaves them
            // clear.
            useNarrationsCheckBox.Checked = settings.usenarrations.ToLower() == "yes";
            showSpeakerNotesCheckBox.Checked = settings.showspeakernotes.ToLower() == "yes";
            defaultLocationTextBox.Text = commonFields.DefaultProjectsPath;
            // The reverse rule applies here: anything but "no", empty text included, checks the
            // updates box.
            automaticUpdatesCheckBox.Checked = commonFields.UpdatesOption.ToLower() != "no";
            quickStartCheckBox.Checked = commonFields.ShowQuickStart;

            Common.PresentationTemplate template = commonFields.GetDefaultTemplateInfo();
            layoutComboBox.SelectedItem = template.layout;
            // Same fallback as for audio quality: an unknown layout or color shows the first item,
            // "E-Learning Standard" or "Silver".
            if (layoutComboBox.SelectedIndex < 0)
            {
                layoutComboBox.SelectedIndex = 0;
            }
            colorComboBox.SelectedItem = template.color;
            if (colorComboBox.SelectedIndex < 0)
            {
                colorComboBox.SelectedIndex = 0;
            }
            FillProfilesList();
            // Clamped to the last tab: 0, 1 and 2 open General, Presenter Profiles and Template,
            // while 5 opens Template.
            optionsTabControl.SelectedIndex = Math.Min((int)panelToShow, optionsTabControl.TabCount - 1);
        }

        /// <summary>
        /// Lists the presenter profiles of settings.xml
        /// </summary>
        private void FillProfilesList()
        {
            // Reloads from Common on each call, so the table and the list match what Common holds
            // after a change.
            profiles = commonFields.FillProfiles();
            profilesListBox.Items.Clear();
            ArrayList profileNames = new ArrayList(profiles.Keys);
            // Names are sorted before they are listed, since the Hashtable's own order is not
            // defined.
            profileNames.Sort();
            foreach (string profileName in profileNames)
            {
                profilesListBox.Items.Add(profileName);
            }
            defaultProfileLabel.Text = "Default profile : " + commonFields.DefaultProfile.profileName;
        }

        private void profilesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (profilesListBox.SelectedItem == null)
            {
                return;
            }
            // The list item is a key of the table loaded by the last FillProfilesList, so the
            // lookup finds its profile.
            Common.PresenterProfile profile = (Common.PresenterProfile)profiles[profilesListBox.SelectedItem];
            // The name box shows the table key, not the stored profileName field.
            profileNameTextBox.Text = profilesListBox.SelectedItem.ToString();
            presenterTitleTextBox.Text = profile.presenterTitle;
            presenterNameTextBox.Text = profile.presenterName;
            organizationTextBox.Text = profile.presenterOrganization;
            emailTextBox.Text = profile.presenterEMail;
            photoTextBox.Text = profile.presenterImage;
            logoTextBox.Text = profile.presenterLogo;
        }

        /// <summary>
        /// Builds a new profile from the text boxes, trimming each value; saving uses it.
        /// </summary>
        private Common.PresenterProfile ProfileFromFields()
        {
            Common.PresenterProfile profile = new Common.PresenterProfile();
            profile.profileName = profileNameTextBox.Text.Trim();
            profile.presenterTitle = presenterTitleTextBox.Text.Trim();
            profile.presenterName = presenterNameTextBox.Text.Trim();
            profile.presenterOrganization = organizationTextBox.Text.Trim();
            profile.presenterEMail = emailTextBox.Text.Trim();
            profile.presenterImage = photoTextBox.Text.Trim();
            profile.presenterLogo = logoTextBox.Text.Trim();
            return profile;
        }

        private void saveProfileButton_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or spaces-only name is refused before anything is written.
                if (profileNameTextBox.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please enter a name for the profile.", "Presenter profile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A profile is only saved with an e-mail that Common.ValidateEmail accepts.
                if (!commonFields.ValidateEmail(emailTextBox.Text.Trim()))
                {
                    MessageBox.Show("Please enter a valid e-mail address.", "Presenter profile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Passes false here, while deleteProfileButton_Click passes true for the same
                // call.
                commonFields.UpdateProfiles(ProfileFromFields(), false);
                // profiles still holds the table from before this save. A count of 0 therefore
                // means the profile just saved is the first one, and it becomes the default.
                if (profiles.Count == 0)
                {
                    commonFields.SetDefaultProfile(profileNameTextBox.Text.Trim());
                }
                FillProfilesList();
                // Selecting the saved name fires profilesListBox_SelectedIndexChanged, which
                // reloads the fields from the stored profile.
                profilesListBox.SelectedItem = profileNameTextBox.Text.Trim();
            }
            catch (Exception ex)
            {
                // The full exception text goes to the log; the user sees only the message.
                excepLog.WriteLog(commonFields.LogFilePath, "Saving the profile in Options class failed with the Error Message " + ex.ToString() + " ----\n\r");
                MessageBox.Show("The profile could not be saved.\r\n" + ex.Message, "Presenter profile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void deleteProfileButton_Click(object sender, EventArgs e)
        {
            if (profilesListBox.SelectedItem == null)
            {
                return;
            }
            // Nothing is written unless the user answers Yes.
            if (MessageBox.Show("Are you sure you want to delete the selected profile?", "Presenter profile", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Common.PresenterProfile profile = (Common.PresenterProfile)profiles[profilesListBox.SelectedItem];
                // The name is set from the list key, so the profile handed to UpdateProfiles
                // carries the name the list shows.
                profile.profileName = profilesListBox.SelectedItem.ToString();
                commonFields.UpdateProfiles(profile, true);
                FillProfilesList();
            }
        }

        private void defaultProfileButton_Click(object sender, EventArgs e)
        {
            if (profilesListBox.SelectedItem != null)
            {
                // The default is stored by name. Reloading the list also refreshes the default
                // profile label.
                commonFields.SetDefaultProfile(profilesListBox.SelectedItem.ToString());
                FillProfilesList();
            }
        }

        private void browsePhotoButton_Click(object sender, EventArgs e)
        {
            BrowseImage(photoTextBox, "Select the presenter's photo");
        }

        private void browseLogoButton_Click(object sender, EventArgs e)
        {
            BrowseImage(logoTextBox, "Select the logo");
        }

        private void BrowseImage(TextBox imageTextBox, string title)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = title;
            // Only these five image types are offered. The chosen full path goes into the text
            // box, and the file itself is not touched here.
            openFileDialog.Filter = "Images (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                imageTextBox.Text = openFileDialog.FileName;
            }
        }

        private void browseLocationButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            // The dialog opens at the current text, and Cancel leaves that text unchanged.
            folderBrowserDialog.SelectedPath = defaultLocationTextBox.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                defaultLocationTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Stores the options in settings.xml
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                Common.PresentationSettings settings = new Common.PresentationSettings();
                settings.imagequality = imageQualityNumericUpDown.Value.ToString();
                // FillOptions always leaves a selection in the three lists, so these ToString
                // calls rely on SetCommonFields having been set.
                settings.audioquality = audioQualityComboBox.SelectedItem.ToString();
                settings.usenarrations = useNarrationsCheckBox.Checked ? "yes" : "no";
                settings.showspeakernotes = showSpeakerNotesCheckBox.Checked ? "yes" : "no";
                settings.defaultlocation = defaultLocationTextBox.Text.Trim();
                // The updates choice is written three ways: into the settings, through
                // SetDefaultUpdatesOption, and into Common's UpdatesOption.
                settings.automaticUpates = automaticUpdatesCheckBox.Checked ? "yes" : "no";
                commonFields.UpdateSettings(settings);
                commonFields.SetDefaultUpdatesOption(settings.automaticUpates);
                commonFields.UpdatesOption = settings.automaticUpates;
                commonFields.ShowQuickStart = quickStartCheckBox.Checked;
                // Layout and color are joined with "~", for example "E-Learning Standard~Blue".
                commonFields.SetDefaultTemplate(layoutComboBox.SelectedItem.ToString() + "~" + colorComboBox.SelectedItem.ToString());
                // The window closes only when every write returns. On an exception it stays open
                // with the values entered.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(commonFields.LogFilePath, "Saving the options in Options class failed with the Error Message " + ex.ToString() + " ----\n\r");
                MessageBox.Show("The options could not be saved.\r\n" + ex.Message, "Options", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private static Label NewLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label is moved down 3 so its text lines up with a 21-high text box created at
            // the same y.
            label.Location = new Point(x, y + 3);
            label.Text = text;
            return label;
        }

        private static TextBox NewTextBox(int x, int y, int width)
        {
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x, y);
            textBox.Size = new Size(width, 21);
            return textBox;
        }

        private static Button NewButton(string name, string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Location = new Point(x, y);
            // Every button made here is 90 by 23. The two "..." buttons are resized to 26 wide
            // afterwards.
            button.Size = new Size(90, 23);
            button.Text = text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Builds the three tabs by hand with the helpers. The choices set here (quality 1 to 10,
        /// four audio levels, one layout, two colors) are the ones FillOptions falls back to or
        /// clamps to.
        /// </summary>
        private void InitializeComponent()
        {
            this.optionsTabControl = new TabControl();
            this.generalTabPage = new TabPage("General");
            this.profilesTabPage = new TabPage("Presenter Profiles");
            this.templateTabPage = new TabPage("Template");
            this.SuspendLayout();

            // general tab
            this.imageQualityLabel = NewLabel("Image quality (1-10) :", 12, 15);
            this.imageQualityNumericUpDown = new NumericUpDown();
            this.imageQualityNumericUpDown.Location = new Point(160, 15);
            this.imageQualityNumericUpDown.Minimum = 1;
            this.imageQualityNumericUpDown.Maximum = 10;
            this.imageQualityNumericUpDown.Value = 9;
            this.imageQualityNumericUpDown.Size = new Size(60, 21);
            this.imageQualityNumericUpDown.Name = "imageQualityNumericUpDown";
            this.audioQualityLabel = NewLabel("Audio quality :", 12, 45);
            this.audioQualityComboBox = new ComboBox();
            this.audioQualityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.audioQualityComboBox.Items.AddRange(new object[] { "Very Low", "Low", "Medium", "High" });
            this.audioQualityComboBox.Location = new Point(160, 45);
            this.audioQualityComboBox.Size = new Size(120, 21);
            this.audioQualityComboBox.Name = "audioQualityComboBox";
            this.useNarrationsCheckBox = new CheckBox();
            this.useNarrationsCheckBox.Text = "Use narrations";
            this.useNarrationsCheckBox.Location = new Point(12, 75);
            this.useNarrationsCheckBox.Size = new Size(250, 20);
            this.useNarrationsCheckBox.Name = "useNarrationsCheckBox";
            this.showSpeakerNotesCheckBox = new CheckBox();
            this.showSpeakerNotesCheckBox.Text = "Show speaker notes in the output";
            this.showSpeakerNotesCheckBox.Location = new Point(12, 100);
            this.showSpeakerNotesCheckBox.Size = new Size(250, 20);
            this.showSpeakerNotesCheckBox.Name = "showSpeakerNotesCheckBox";
            this.defaultLocationLabel = NewLabel("Save presentations at :", 12, 130);
            this.defaultLocationTextBox = NewTextBox(160, 130, 200);
            this.defaultLocationTextBox.Name = "defaultLocationTextBox";
            this.browseLocationButton = NewButton("browseLocationButton", "Browse...", 365, 129, new EventHandler(this.browseLocationButton_Click));
            this.automaticUpdatesCheckBox = new CheckBox();
            this.automaticUpdatesCheckBox.Text = "Check for updates when rensaLio Lite starts";
            this.automaticUpdatesCheckBox.Location = new Point(12, 165);
            this.automaticUpdatesCheckBox.Size = new Size(350, 20);
            this.automaticUpdatesCheckBox.Name = "automaticUpdatesCheckBox";
            this.quickStartCheckBox = new CheckBox();
            this.quickStartCheckBox.Text = "Show quick start when rensaLio Lite starts";
            this.quickStartCheckBox.Location = new Point(12, 190);
            this.quickStartCheckBox.Size = new Size(350, 20);
            this.quickStartCheckBox.Name = "quickStartCheckBox";
            this.generalTabPage.Controls.AddRange(new Control[] { this.imageQualityLabel, this.imageQualityNumericUpDown,
                this.audioQualityLabel, this.audioQualityComboBox, this.useNarrationsCheckBox, this.showSpeakerNotesCheckBox,
                this.defaultLocationLabel, this.defaultLocationTextBox, this.browseLocationButton,
                this.automaticUpdatesCheckBox, this.quickStartCheckBox });

            // profiles tab
            this.profilesListBox = new ListBox();
            this.profilesListBox.Location = new Point(12, 12);
            this.profilesListBox.Size = new Size(120, 200);
            this.profilesListBox.Name = "profilesListBox";
            this.profilesListBox.SelectedIndexChanged += new EventHandler(this.profilesListBox_SelectedIndexChanged);
            this.profileNameLabel = NewLabel("Profile name :", 140, 12);
            this.profileNameTextBox = NewTextBox(230, 12, 170);
            this.profileNameTextBox.Name = "profileNameTextBox";
            this.presenterTitleLabel = NewLabel("Title :", 140, 39);
            this.presenterTitleTextBox = NewTextBox(230, 39, 170);
            this.presenterTitleTextBox.Name = "presenterTitleTextBox";
            this.presenterNameLabel = NewLabel("Name :", 140, 66);
            this.presenterNameTextBox = NewTextBox(230, 66, 170);
            this.presenterNameTextBox.Name = "presenterNameTextBox";
            this.organizationLabel = NewLabel("Organization :", 140, 93);
            this.organizationTextBox = NewTextBox(230, 93, 170);
            this.organizationTextBox.Name = "organizationTextBox";
            this.emailLabel = NewLabel("E-mail :", 140, 120);
            this.emailTextBox = NewTextBox(230, 120, 170);
            this.emailTextBox.Name = "emailTextBox";
            this.photoLabel = NewLabel("Photo :", 140, 147);
            this.photoTextBox = NewTextBox(230, 147, 140);
            this.photoTextBox.Name = "photoTextBox";
            this.browsePhotoButton = NewButton("browsePhotoButton", "...", 374, 146, new EventHandler(this.browsePhotoButton_Click));
            this.browsePhotoButton.Size = new Size(26, 23);
            this.logoLabel = NewLabel("Logo :", 140, 174);
            this.logoTextBox = NewTextBox(230, 174, 140);
            this.logoTextBox.Name = "logoTextBox";
            this.browseLogoButton = NewButton("browseLogoButton", "...", 374, 173, new EventHandler(this.browseLogoButton_Click));
            this.browseLogoButton.Size = new Size(26, 23);
            this.saveProfileButton = NewButton("saveProfileButton", "Save Profile", 140, 205, new EventHandler(this.saveProfileButton_Click));
            this.deleteProfileButton = NewButton("deleteProfileButton", "Delete", 235, 205, new EventHandler(this.deleteProfileButton_Click));
            this.defaultProfileButton = NewButton("defaultProfileButton", "Set as Default", 330, 205, new EventHandler(this.defaultProfileButton_Click));
            this.defaultProfileLabel = NewLabel("Default profile :", 12, 215);
            this.defaultProfileLabel.AutoSize = false;
            this.defaultProfileLabel.Size = new Size(120, 30);
            this.profilesTabPage.Controls.AddRange(new Control[] { this.profilesListBox, this.profileNameLabel, this.profileNameTextBox,
                this.presenterTitleLabel, this.presenterTitleTextBox, this.presenterNameLabel, this.presenterNameTextBox,
                this.organizationLabel, this.organizationTextBox, this.emailLabel, this.emailTextBox, this.photoLabel,
                this.photoTextBox, this.browsePhotoButton, this.logoLabel, this.logoTextBox, this.browseLogoButton,
                this.saveProfileButton, this.deleteProfileButton, this.defaultProfileButton, this.defaultProfileLabel });

            // template tab
            this.layoutLabel = NewLabel("Layout :", 12, 15);
            this.layoutComboBox = new ComboBox();
            this.layoutComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.layoutComboBox.Items.AddRange(new object[] { "E-Learning Standard" });
            this.layoutComboBox.Location = new Point(100, 15);
            this.layoutComboBox.Size = new Size(180, 21);
            this.layoutComboBox.Name = "layoutComboBox";
            this.colorLabel = NewLabel("Color :", 12, 45);
            this.colorComboBox = new ComboBox();
            this.colorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorComboBox.Items.AddRange(new object[] { "Silver", "Blue" });
            this.colorComboBox.Location = new Point(100, 45);
            this.colorComboBox.Size = new Size(180, 21);
            this.colorComboBox.Name = "colorComboBox";
            this.templateTabPage.Controls.AddRange(new Control[] { this.layoutLabel, this.layoutComboBox, this.colorLabel, this.colorComboBox });

            // optionsTabControl
            this.optionsTabControl.Controls.Add(this.generalTabPage);
            this.optionsTabControl.Controls.Add(this.profilesTabPage);
            this.optionsTabControl.Controls.Add(this.templateTabPage);
            this.optionsTabControl.Location = new Point(8, 8);
            this.optionsTabControl.Size = new Size(480, 275);
            this.optionsTabControl.Name = "optionsTabControl";

            this.okButton = NewButton("okButton", "OK", 302, 292, new EventHandler(this.okButton_Click));
            this.cancelButton = NewButton("cancelButton", "Cancel", 398, 292, new EventHandler(this.cancelButton_Click));

            // Options
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(496, 325);
            this.Controls.Add(this.optionsTabControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
