/*
 * Edits the sharing details of one presentation: the caller sets the properties before showing the
 * form and reads them back after OK. The constructor fills the category list from the Upload
 * object's category table. Only in the WiZiQ view does it also show the sub-category and language
 * rows and fill the languages. Choosing a category refills the sub-category list from that
 * category's entries and reselects the remembered sub-category. OK checks for a title, raises
 * presentationEdited while the form is still open and then closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// Properties window of a presentation to share: title, category, display, tags, description,
    /// download permission and, for WiZiQ, sub-category and language
    /// </summary>
    public class EditPresentationDetails : Form
    {
        #region Public Enums and Delegates
        public enum EditWindowView
        {
            aS,
            WiZiQ
        }

        /// <summary>
        /// Raised by OK after the title check passes and before the form closes, so handlers can
        /// still read every property.
        /// </summary>
        public delegate void PresentationEdited();
        public event PresentationEdited presentationEdited;
        #endregion

        #region Instance Variables
        private EditWindowView windowView;
        /// <summary>
        /// Source of the category and language tables; the category handler reads it, so it is
        /// assigned before any category can be chosen.
        /// </summary>
        private Upload uploadOptions;
        /// <summary>
        /// Sub-category the caller asked for, kept so that it can be reselected each time a
        /// category change refills the list.
        /// </summary>
        private string selectedSubCategory = "";
        #endregion

        #region Controls
        private Label titleLabel;
        private TextBox titleTextBox;
        private Label categoryLabel;
        private ComboBox categoryComboBox;
        private Label subCategoryLabel;
        private ComboBox subCategoryComboBox;
        private Label languageLabel;
        private ComboBox languageComboBox;
        private Label displayLabel;
        private ComboBox displayComboBox;
        private Label tagsLabel;
        private TextBox tagsTextBox;
        private Label descriptionLabel;
        private TextBox descriptionTextBox;
        private CheckBox allowDownloadCheckBox;
        private Button okButton;
        private Button cancelButton;
        #endregion

        #region Constructor
        /// <summary>
        /// uploadObject is used at once, so it must not be null. Adding items does not select one,
        /// so no sub-category list is built until a category is chosen.
        /// </summary>
        public EditPresentationDetails(EditWindowView view, Upload uploadObject)
        {
            InitializeComponent();
            windowView = view;
            uploadOptions = uploadObject;
            foreach (DictionaryEntry category in uploadOptions.CategoriesListTable)
            {
                categoryComboBox.Items.Add(category.Key.ToString());
            }
            subCategoryLabel.Visible = subCategoryComboBox.Visible = languageLabel.Visible = languageComboBox.Visible = (view == EditWindowView.WiZiQ);
            if (view == EditWindowView.WiZiQ)
            {
                foreach (DictionaryEntry language in uploadOptions.LanguageListTable)
                {
                    languageComboBox.Items.Add(language.Key.ToString());
                }
                this.Text = "Presentation Properties - WiZiQ";
            }
        }
        #endregion

        #region Properties
        public string PresentationTitle
        {
            get { return titleTextBox.Text.Trim(); }
            set { titleTextBox.Text = value; }
        }

        public int SelectedCategory
        {
            get { return categoryComboBox.SelectedIndex; }
            // Values past the end select the last category, e.g. 7 with 5 categories selects index
            // 4; with no categories the index becomes -1, which clears the selection.
            set { categoryComboBox.SelectedIndex = Math.Min(value, categoryComboBox.Items.Count - 1); }
        }

        /// <summary>
        /// Set this before SelectedCategory: the sub-category list is still empty then, so only the
        /// field keeps the value, and the category handler selects it once the list is filled.
        /// </summary>
        public string SelectedSubCategory
        {
            // Falls back to the remembered value when nothing is selected, as in the aS view where
            // the list stays empty.
            get { return subCategoryComboBox.SelectedItem == null ? selectedSubCategory : subCategoryComboBox.SelectedItem.ToString(); }
            set
            {
                selectedSubCategory = value;
                subCategoryComboBox.SelectedItem = value;
            }
        }

        public string SelectedLanguage
        {
            get { return languageComboBox.SelectedItem == null ? "" : languageComboBox.SelectedItem.ToString(); }
            set
            {
                languageComboBox.SelectedItem = value;
                // A language missing from the list leaves nothing selected, so the first language
                // is chosen instead; with an empty list, as in the aS view, the getter returns an
                // empty string.
                if (languageComboBox.SelectedIndex < 0 && languageComboBox.Items.Count > 0)
                {
                    languageComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Index into the sorted display list, where "Private" sorts before "Public", so 0 means
        /// private and 1 means public.
        /// </summary>
        public int DisplayValue
        {
            get { return displayComboBox.SelectedIndex; }
            set { displayComboBox.SelectedIndex = value; }
        }

        public string PresentationTags
        {
            get { return tagsTextBox.Text.Trim(); }
            set { tagsTextBox.Text = value; }
        }

        public string PresentationDescription
        {
            get { return descriptionTextBox.Text.Trim(); }
            set { descriptionTextBox.Text = value; }
        }

        public bool AllowDownload
        {
            get { return allowDownloadCheckBox.Checked; }
            set { allowDownloadCheckBox.Checked = value; }
        }

        public bool AllowDownloadAS
        {
            get { return allowDownloadCheckBox.Checked; }
            set { allowDownloadCheckBox.Checked = value; }
        }
        #endregion

        #region Private Functions & Methods

        private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            subCategoryComboBox.Items.Clear();
            if (categoryComboBox.SelectedItem != null && uploadOptions.CategoriesListTable.ContainsKey(categoryComboBox.SelectedItem))
            {
                foreach (CategoriesInfo subCategory in (ArrayList)uploadOptions.CategoriesListTable[categoryComboBox.SelectedItem])
                {
                    if (subCategory.subCategoryName != "")
                    {
                        subCategoryComboBox.Items.Add(subCategory.subCategoryName);
                    }
                }
            }
            // If this category lacks the remembered sub-category, the first entry is selected, and
            // that entry is then what the getter returns.
            subCategoryComboBox.SelectedItem = selectedSubCategory;
            if (subCategoryComboBox.SelectedIndex < 0 && subCategoryComboBox.Items.Count > 0)
            {
                subCategoryComboBox.SelectedIndex = 0;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The title is checked after trimming, so a title of only spaces is refused and the
            // dialog stays open.
            if (PresentationTitle.Length == 0)
            {
                MessageBox.Show("Please enter the title of the presentation.", "Presentation Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (presentationEdited != null)
            {
                presentationEdited();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private static Label NewLabel(string text, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 pixels below the top of its row, beside the 21-pixel control at x
            // 110.
            label.Location = new Point(12, y + 3);
            label.Text = text;
            return label;
        }

        private static ComboBox NewComboBox(string name, int y)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Location = new Point(110, y);
            comboBox.Name = name;
            comboBox.Size = new Size(240, 21);
            return comboBox;
        }

        /// <summary>
        /// Rows start at y 12 and are 28 pixels apart, and the sub-category and language rows keep
        /// their place even when hidden; the constructor replaces the window title in the WiZiQ
        /// view.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.titleLabel = NewLabel("Title :", 12);
            this.titleTextBox = new TextBox();
            this.titleTextBox.Location = new Point(110, 12);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new Size(240, 21);
            this.categoryLabel = NewLabel("Category :", 40);
            this.categoryComboBox = NewComboBox("categoryComboBox", 40);
            this.categoryComboBox.SelectedIndexChanged += new EventHandler(this.categoryComboBox_SelectedIndexChanged);
            this.subCategoryLabel = NewLabel("Sub-category :", 68);
            this.subCategoryComboBox = NewComboBox("subCategoryComboBox", 68);
            this.languageLabel = NewLabel("Language :", 96);
            this.languageComboBox = NewComboBox("languageComboBox", 96);
            this.displayLabel = NewLabel("Display :", 124);
            this.displayComboBox = NewComboBox("displayComboBox", 124);
            this.displayComboBox.Items.AddRange(new object[] { "Private", "Public" });
            this.displayComboBox.Sorted = true;
            this.tagsLabel = NewLabel("Tags :", 152);
            this.tagsTextBox = new TextBox();
            this.tagsTextBox.Location = new Point(110, 152);
            this.tagsTextBox.Name = "tagsTextBox";
            this.tagsTextBox.Size = new Size(240, 21);
            this.descriptionLabel = NewLabel("Description :", 180);
            this.descriptionTextBox = new TextBox();
            this.descriptionTextBox.Location = new Point(110, 180);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new Size(240, 60);
            this.allowDownloadCheckBox = new CheckBox();
            this.allowDownloadCheckBox.Location = new Point(110, 246);
            this.allowDownloadCheckBox.Name = "allowDownloadCheckBox";
            this.allowDownloadCheckBox.Size = new Size(240, 20);
            this.allowDownloadCheckBox.Text = "Allow viewers to download";
            this.okButton = new Button();
            this.okButton.Location = new Point(184, 276);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(80, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.cancelButton = new Button();
            this.cancelButton.Location = new Point(270, 276);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(80, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(364, 310);
            this.Controls.AddRange(new Control[] { this.titleLabel, this.titleTextBox, this.categoryLabel, this.categoryComboBox,
                this.subCategoryLabel, this.subCategoryComboBox, this.languageLabel, this.languageComboBox, this.displayLabel,
                this.displayComboBox, this.tagsLabel, this.tagsTextBox, this.descriptionLabel, this.descriptionTextBox,
                this.allowDownloadCheckBox, this.okButton, this.cancelButton });
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPresentationDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Presentation Properties - authorSTREAM";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
