/*
 * A WinForms card for one presentation file that is queued for upload. It shows the title taken
 * from the file path, a thumbnail, category and Private/Public pickers, a progress bar, a status
 * line and, after upload, a link. The uploadOnWiziq flag picks which category fill and which
 * edit-dialog view are used. On Load, LoadPPTFileDetails runs before FillPresentationControls, and
 * both read state set from outside, so PPTFile, UploadClassObject and PresentationInfo must be
 * assigned before the control is shown. ReloadPresentationControls repeats the fill from another
 * thread by passing string keys through Invoke to ChangeControlValues. The close image raises an
 * event whose out argument decides whether the card removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    public class PresentationDetails : UserControl
    {
        #region Public Delegates
        /// <summary>
        /// The handler writes removeControl to decide whether the card detaches itself.
        /// uploadComplete is true only when uploadStatus equals "complete", ignoring case.
        /// </summary>
        public delegate void OnCrossCLickCloseMessage(out bool removeControl, bool uploadComplete);
        /// <summary>
        /// controlToUpdate is a key matched case-insensitively in ChangeControlValues. Of
        /// statusMessage, only the first element is read, and only for the category key.
        /// </summary>
        public delegate void UpdateControls(string controlToUpdate, string[] statusMessage);
        #endregion

        #region Instance Variables
        /// <summary>
        /// Category names are the keys shown in categoryComboBox. In WiZiQ mode each value is cast
        /// to an ArrayList whose first CategoriesInfo gives the default subcategory. The table is
        /// copied from uploadOptions.CategoriesListTable on each fill.
        /// </summary>
        private Hashtable categoryList;
        private Hashtable subCategoryList;
        private System.Collections.SortedList languageList;
        /// <summary>
        /// Written only through the out parameter of the close event; it is read right after the
        /// handler returns.
        /// </summary>
        private Boolean removePresentationControl = false;
        private string selectedCategory = "";
        private string selectedSubCategory = "";
        /// <summary>
        /// Index in displayComboBox: 0 is "Private" and 1 is "Public", because that list is sorted.
        /// </summary>
        private int display;
        private int currentCategory;
        private string pptFile;
        private string presentationTitle;
        private Image presentationThumbnail;
        private Upload uploadOptions;
        /// <summary>
        /// Argument array reused for each Invoke call in ReloadPresentationControls.
        /// </summary>
        private string[] tempValue;
        private OnCrossCLickCloseMessage crossClickCloseMessage;
        private Common.PresenationsInfo presentationInfoObject;
        private EditPresentationDetails editPresentationDetailsObject;
        /// <summary>
        /// Bound to ChangeControlValues so that callers on other threads can pass it to Invoke.
        /// </summary>
        public UpdateControls updateControlValue;
        private bool uploadOnWiziq;
        /// <summary>
        /// Compared with "complete", ignoring case, when the close image is clicked, to set the
        /// uploadComplete flag of the event.
        /// </summary>
        public string uploadStatus = "";
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel presentationTableLayoutPanel;
        private System.Windows.Forms.ComboBox categoryComboBox;
        private System.Windows.Forms.ComboBox displayComboBox;
        private System.Windows.Forms.ProgressBar uploadProgressBar;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label propertiesLabel;
        private System.Windows.Forms.PictureBox rightPictureBox;
        private System.Windows.Forms.PictureBox crossPictureBox;
        private System.Windows.Forms.Label presentationTilteLabel;
        private System.Windows.Forms.ToolTip toolTipObject;
        private System.Windows.Forms.PictureBox pptThumbnailPictureBox;
        private System.Windows.Forms.LinkLabel urlLinkLabel;
        private System.Windows.Forms.ContextMenuStrip copyURLcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyURLToolStripMenuItem;
        #endregion

        #region Contructors
        public PresentationDetails()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            InitializeComponent();
            // Created after InitializeComponent; ReloadPresentationControls needs this delegate
            // for its Invoke calls.
            updateControlValue = new UpdateControls(ChangeControlValues);
        }
        #endregion

        #region Public Events

        /// <summary>
        /// crossPictureBox_Click calls the delegate directly, so a handler must be attached before
        /// the close image can be clicked.
        /// </summary>
        public event OnCrossCLickCloseMessage OnCrossCLickCloseMessageEvent
        {
            add { crossClickCloseMessage += value; }
            remove { crossClickCloseMessage -= value; }
        }

        #endregion   
 
        #region Properties

        public int IdOfSelectedCategory
        {
            get { return currentCategory; }
            set { currentCategory = value; }
        }

        public int DisplayedValue
        {
            get { return display; }
             set { display = value; }
        }

        internal bool UploadUsingWiziq
        {
            get { return uploadOnWiziq; }
            set { uploadOnWiziq = value; }
        }

        /// <summary>
        /// The title is derived from the path, for example "C:\Decks\Intro.v2.pptx" gives
        /// "Intro.v2.pptx" after the last backslash, then "Intro.v2" before the last dot. The file
        /// name needs a dot, or Substring throws.
        /// </summary>
        internal string PPTFile
        {
            get {return pptFile;}
            set 
            {
                pptFile = value;
                presentationTitle = pptFile.Substring(pptFile.LastIndexOf("\\") + 1);
                presentationTitle = presentationTitle.Substring(0,presentationTitle.LastIndexOf("."));
            }
        }

        internal Image PresentationThumbnail
        {
            get {return presentationThumbnail; }
            set {presentationThumbnail = value;}
        }

        /// <summary>
        /// Setting this does not update the label. The label is filled from presentationTitle only
        /// in LoadPPTFileDetails or after an edit.
        /// </summary>
        internal string PresentationTitle
        {
            get { return presentationTitle; }
            set 
          {
              presentationTitle = presentationTilteLabel.Text;
              presentationTitle = value;
          }
        }

        public WelteVan.Lite.Common.PresenationsInfo PresentationInfo
        {
           get { return presentationInfoObject; }
            set { presentationInfoObject = value; }
        }

        /// <summary>
        /// Write-only. It supplies the category and language tables and the preselected category
        /// and subcategory, and it is passed to the edit dialog.
        /// </summary>
        public Upload UploadClassObject
        {
            set { uploadOptions = value; }
        }

        public string updateStatusLabel
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        /// <summary>
        /// Reads the bar's integer value, which UpdateProgressBar caps at 100.
        /// </summary>
        public double updateProgressStatus
        {
            get { return uploadProgressBar.Value; }
        }

        public bool SetRemovePresentationControl
        {
            set { removePresentationControl = value; }
        }
        #endregion

        #region Private Functions & Methods

        /// <summary>
        /// Runs on the UI thread when reached through Invoke. Lowercasing lets "FillASCategories"
        /// match "fillascategories"; unknown keys do nothing.
        /// </summary>
        private void ChangeControlValues(string controlToUpdate, string[] statusMessage)
        {
            controlToUpdate = controlToUpdate.ToLower();

            switch (controlToUpdate)
            {
                case "displaycombobox":
                    // Index 1 selects "Public" in the sorted list. This fires
                    // displayComboBox_SelectedIndexChanged, which writes to
                    // presentationInfoObject.
                    displayComboBox.SelectedIndex = 1;
                    break;
                case "categorycombobox":
                    categoryComboBox.SelectedItem = statusMessage[0].ToString();
                    break;
                case "fillascategories":
                    FillASCategories();
                    break;
                case "fillwiziqcategories":
                    FillWiziqCategories();
                    break;
                default:
                    break;
            }
        }

     /// <summary>
     /// Builds a modal edit dialog in the view that matches the upload mode. It is seeded from
     /// presentationInfoObject and the current combo indexes, and
     /// editPresentationDetailsObject_presentationEdited is subscribed before ShowDialog blocks.
     /// The WiZiQ view also receives language and subcategory, and the two views use different
     /// download properties. Any exception is shown in a message box.
     /// </summary>
     private void propertiesLabel_Click(object sender, EventArgs e)
     {
            try
            {
                if (!uploadOnWiziq)
                {
                    editPresentationDetailsObject = new EditPresentationDetails(EditPresentationDetails.EditWindowView.aS, uploadOptions);
                    editPresentationDetailsObject.PresentationTitle = presentationInfoObject.presentationTitle;
                    editPresentationDetailsObject.SelectedCategory = categoryComboBox.SelectedIndex;
                    editPresentationDetailsObject.DisplayValue = displayComboBox.SelectedIndex;
                    editPresentationDetailsObject.PresentationTags = presentationInfoObject.presentationKeywords;
                    editPresentationDetailsObject.PresentationDescription = presentationInfoObject.presentationDescription;
                    editPresentationDetailsObject.AllowDownloadAS = presentationInfoObject.allowToDownload;
                    editPresentationDetailsObject.presentationEdited += new EditPresentationDetails.PresentationEdited(editPresentationDetailsObject_presentationEdited);
                 }
                else
                {
                    editPresentationDetailsObject = new EditPresentationDetails(EditPresentationDetails.EditWindowView.WiZiQ, uploadOptions);
                    editPresentationDetailsObject.PresentationTitle = presentationInfoObject.presentationTitle;
                    editPresentationDetailsObject.PresentationDescription = presentationInfoObject.presentationDescription;
                    editPresentationDetailsObject.SelectedCategory = categoryComboBox.SelectedIndex;
                    editPresentationDetailsObject.SelectedLanguage = presentationInfoObject.presentationLanguage;
                    editPresentationDetailsObject.PresentationTags = presentationInfoObject.presentationKeywords;
                    editPresentationDetailsObject.SelectedSubCategory = presentationInfoObject.subcategoryName;
                    editPresentationDetailsObject.DisplayValue = displayComboBox.SelectedIndex;
                    editPresentationDetailsObject.AllowDownload = presentationInfoObject.allowToDownload;
                    editPresentationDetailsObject.presentationEdited += new EditPresentationDetails.PresentationEdited(editPresentationDetailsObject_presentationEdited);
                }
                editPresentationDetailsObject.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
     }

        /// <summary>
        /// Copies edited values back into the card. The combo index assignments fire their
        /// SelectedIndexChanged handlers, which already write categoryName and presentationDisplay.
        /// categoryName is then written again from the selected item. Subcategory and language are
        /// copied only in WiZiQ mode.
        /// </summary>
        private void editPresentationDetailsObject_presentationEdited()
        {
            try
            {
                presentationTitle = editPresentationDetailsObject.PresentationTitle;
                presentationTilteLabel.Text = presentationTitle;
                categoryComboBox.SelectedIndex = editPresentationDetailsObject.SelectedCategory;
                displayComboBox.SelectedIndex = editPresentationDetailsObject.DisplayValue;

                presentationInfoObject.presentationTitle = editPresentationDetailsObject.PresentationTitle;
                presentationInfoObject.categoryName = categoryComboBox.SelectedItem.ToString();
                presentationInfoObject.presentationKeywords = editPresentationDetailsObject.PresentationTags;
                presentationInfoObject.presentationDescription = editPresentationDetailsObject.PresentationDescription;


                if (uploadOnWiziq)
                {
                    presentationInfoObject.subcategoryName = editPresentationDetailsObject.SelectedSubCategory;
                    presentationInfoObject.presentationLanguage = editPresentationDetailsObject.SelectedLanguage;
                    presentationInfoObject.allowToDownload = editPresentationDetailsObject.AllowDownload;
                }
                else
                {
                    presentationInfoObject.allowToDownload = editPresentationDetailsObject.AllowDownloadAS;
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void ShowHideProgressBar(bool showHide)
        {
            uploadProgressBar.Visible = showHide;
        }

       /// <summary>
       /// An empty link leaves the card unchanged and keeps the progress bar as it was. The URL is
       /// kept in Tag, where the click and copy handlers read it.
       /// </summary>
       public void UpdateLink(string presentationLink)
        {
            if (presentationLink != "")
            {
                urlLinkLabel.Visible = true;
                urlLinkLabel.Tag =  presentationLink;
                uploadProgressBar.Visible = false;
                if (!uploadOnWiziq)
                {
                    urlLinkLabel.Text = "View on authorSTREAM";
                }
                else
                {
                    urlLinkLabel.Text = "View on WiZiQ";
                }

            }
        }

        /// <summary>
        /// May be called from a worker thread. Each step is sent through Invoke, which runs it on
        /// the UI thread and waits. The category must be selected after the fill step, because
        /// filling clears the combo items.
        /// </summary>
        public void ReloadPresentationControls()
        {
            try
            {
                if (!uploadOnWiziq)
                {
                    categoryList = uploadOptions.CategoriesListTable;
                    tempValue = new string[] { "1" };
                    this.Invoke(updateControlValue, new object[] { "displayComboBox",  tempValue});
                    tempValue = new string[] { "" };
                    this.Invoke(updateControlValue, new object[] { "FillASCategories",  tempValue});
                    tempValue = new string[] { uploadOptions.SelectedCategory };
                    this.Invoke(updateControlValue, new object[] { "categoryComboBox", tempValue });
               
                }
                else
                {
                    categoryList = uploadOptions.CategoriesListTable;
                    languageList = uploadOptions.LanguageListTable;

                    tempValue = new string[] { "1" };
                    this.Invoke(updateControlValue, new object[] { "displayComboBox", tempValue});
                    tempValue = new string[] { "" };
                    this.Invoke(updateControlValue, new object[] { "FillWiziqCategories",  tempValue});
                    tempValue = new string[] { uploadOptions.SelectedCategory };
                    this.Invoke(updateControlValue, new object[] { "categoryComboBox", tempValue });
                    // Assigned after the category selection, so it replaces the subcategory that
                    // categoryComboBox_SelectedIndexChanged took from the first CategoriesInfo.
                    presentationInfoObject.subcategoryName = uploadOptions.SelectedSubCategory;

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Performs the same steps as ReloadPresentationControls, but calls them directly because
        /// Load already runs on the UI thread. Errors are shown as full exception text.
        /// </summary>
        private void FillPresentationControls()
        {
            try
            {
                if (!uploadOnWiziq)
                {
                    categoryList = uploadOptions.CategoriesListTable;

                    // Fires displayComboBox_SelectedIndexChanged, so presentationInfoObject must
                    // already be set at this point.
                    displayComboBox.SelectedIndex = 1;
 
                    // FillASCategories selects index 0, which fires
                    // categoryComboBox_SelectedIndexChanged. The next line then replaces that
                    // choice with uploadOptions.SelectedCategory.
                    FillASCategories();
                    categoryComboBox.SelectedItem = uploadOptions.SelectedCategory;
                }
                else
                {
                    categoryList = uploadOptions.CategoriesListTable;
                    languageList = uploadOptions.LanguageListTable;

                    displayComboBox.SelectedIndex = 1; 
                    FillWiziqCategories();
                    categoryComboBox.SelectedItem = uploadOptions.SelectedCategory;
                    presentationInfoObject.subcategoryName = uploadOptions.SelectedSubCategory;
                   
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void PresentationDetails_Load(object sender, EventArgs e)
        {
            // The title and thumbnail are set first. A failure in that step falls back to a stock
            // image and does not stop the combos from filling.
            LoadPPTFileDetails();
            FillPresentationControls();
        }

        /// <summary>
        /// A thumbnail supplied through PresentationThumbnail is used as given. Otherwise
        /// FilePreview builds one from pptFile, and its PPTFileThumbnail flag picks Zoom for a real
        /// slide preview or CenterImage otherwise. Any exception puts the power_point resource
        /// image in place.
        /// </summary>
        private void LoadPPTFileDetails()
        {
            try
            {
                presentationTilteLabel.Text = presentationTitle;
                FilePreview filePreview = new FilePreview();
                if (presentationThumbnail == null)
                {
                    presentationThumbnail = filePreview.GetFilePreviewImage(pptFile);
                    if (filePreview.PPTFileThumbnail)
                    {
                        pptThumbnailPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                    }
                    else
                    {
                        pptThumbnailPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                    }
                }
                pptThumbnailPictureBox.Image = presentationThumbnail;
           }
            catch
            {
                pptThumbnailPictureBox.Image = global::WelteVan.Lite.Properties.Resources.power_point;
            }
        }

        /// <summary>
        /// Enables or disables the same four editable controls together; DisabledControls below is
        /// the counterpart.
        /// </summary>
        public void EnabledControls()
        {
            categoryComboBox.Enabled = displayComboBox.Enabled = crossPictureBox.Enabled = propertiesLabel.Enabled = true;
        }

        public void DisabledControls()
        {
            categoryComboBox.Enabled = displayComboBox.Enabled = crossPictureBox.Enabled = propertiesLabel.Enabled = false;
        }

        /// <summary>
        /// The event handler chooses removal through the out argument. If removal is chosen, the
        /// card takes itself out of its parent's Controls collection, and nothing here disposes it.
        /// </summary>
        private void crossPictureBox_Click(object sender, EventArgs e)
        {
            if (uploadStatus.Equals("complete",StringComparison.InvariantCultureIgnoreCase))
            {
                crossClickCloseMessage(out removePresentationControl,true);
            }
            else
            {
                crossClickCloseMessage(out removePresentationControl,false);
            }
            if (removePresentationControl)
            {
                if (Parent != null)
                {
                    Parent.Controls.Remove(this);
                }
            }
        }

        private void crossPictureBox_MouseHover(object sender, EventArgs e)
        {
            try
            {
               // Errors from showing the tooltip are ignored.
               toolTipObject.Show("Remove presentation", crossPictureBox);
            }
            catch { }
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest even number, so 99.5 becomes 100 and 150.2 is
        /// capped to 100. There is no lower cap, so the bar's own range check decides what happens
        /// to a negative value.
        /// </summary>
        public void UpdateProgressBar(double value)
        {
            uploadProgressBar.Value = Math.Min(Convert.ToInt32(value), 100);
        }

        /// <summary>
        /// Hashtable enumeration order is not defined, so the names are not sorted. Index 0 is
        /// selected at the end, which fires the category handler and needs at least one entry, or
        /// the assignment throws.
        /// </summary>
        private void FillASCategories()
        {
            categoryComboBox.Items.Clear();
            if (categoryList.Count > 0)
            {
                foreach (DictionaryEntry item in categoryList)
                {
                    categoryComboBox.Items.Add(item.Key.ToString());
                }
            }
            categoryComboBox.SelectedIndex = 0;
            
        }
        
        /// <summary>
        /// Leaves nothing selected; the caller sets SelectedItem right after filling.
        /// </summary>
        private void FillWiziqCategories()
        {
            categoryComboBox.Items.Clear();
            if (categoryList.Count > 0)
            {
            foreach (DictionaryEntry item in categoryList)
            {
                categoryComboBox.Items.Add(item.Key.ToString());
            }
          }
        }

        #endregion

        /// <summary>
        /// Stores the chosen category name. In WiZiQ mode it looks up that name in categoryList and
        /// takes the subCategoryName of the first CategoriesInfo in its ArrayList as the default
        /// subcategory. A category that is missing or has an empty list keeps the previous
        /// subcategory.
        /// </summary>
        private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            presentationInfoObject.categoryName = categoryComboBox.SelectedItem.ToString();
            if (uploadOnWiziq)
            {
                if (categoryList.ContainsKey(categoryComboBox.SelectedItem))
                {
                    ArrayList tempObject = new ArrayList();
                    tempObject = (ArrayList)categoryList[categoryComboBox.SelectedItem];
                    if (tempObject.Count > 0)
                    {
                        CategoriesInfo tempInfo = (CategoriesInfo)tempObject[0];
                        if (tempInfo.subCategoryName != "")
                        {
                            presentationInfoObject.subcategoryName = tempInfo.subCategoryName;
                        }
                        else
                        {
                            presentationInfoObject.subcategoryName = "";
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The index is exposed through DisplayedValue, and the item text ("Private" or "Public")
        /// goes into presentationInfoObject.
        /// </summary>
        private void displayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            display = displayComboBox.SelectedIndex;
            presentationInfoObject.presentationDisplay = displayComboBox.SelectedItem.ToString();
        
        }

        /// <summary>
        /// Copies the trimmed URL from Tag. Passing true to SetDataObject keeps the clipboard data
        /// after the application exits.
        /// </summary>
        private void copyURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (urlLinkLabel.Tag.ToString().Trim() != "")
                    Clipboard.SetDataObject(urlLinkLabel.Tag.ToString().Trim(), true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Process.Start passes the URL to the shell's default handler; any failure is ignored.
        /// </summary>
        private void urlLinkLabel_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(urlLinkLabel.Tag.ToString());
            }
            catch { }
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the container that owns the tooltip and the context menu, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 5-column, 6-row table sized 281 by 154. The thumbnail spans 2 columns and 4
        /// rows, the title spans 3 columns, and the link label carries the Copy URL context menu.
        /// Event handlers are wired here, including Load, so editing this method changes the order
        /// in which events first fire.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresentationDetails));
            this.presentationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.categoryComboBox = new System.Windows.Forms.ComboBox();
            this.displayComboBox = new System.Windows.Forms.ComboBox();
            this.uploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.rightPictureBox = new System.Windows.Forms.PictureBox();
            this.pptThumbnailPictureBox = new System.Windows.Forms.PictureBox();
            this.crossPictureBox = new System.Windows.Forms.PictureBox();
            this.presentationTilteLabel = new System.Windows.Forms.Label();
            this.propertiesLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.urlLinkLabel = new System.Windows.Forms.LinkLabel();
            this.copyURLcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipObject = new System.Windows.Forms.ToolTip(this.components);
            this.presentationTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pptThumbnailPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.crossPictureBox)).BeginInit();
            this.copyURLcontextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // presentationTableLayoutPanel
            // 
            this.presentationTableLayoutPanel.AutoSize = true;
            this.presentationTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.presentationTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.presentationTableLayoutPanel.ColumnCount = 5;
            this.presentationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.976385F));
            this.presentationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.928824F));
            this.presentationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.29581F));
            this.presentationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.79004F));
            this.presentationTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.252669F));
            this.presentationTableLayoutPanel.Controls.Add(this.categoryComboBox, 3, 1);
            this.presentationTableLayoutPanel.Controls.Add(this.displayComboBox, 3, 2);
            this.presentationTableLayoutPanel.Controls.Add(this.uploadProgressBar, 3, 3);
            this.presentationTableLayoutPanel.Controls.Add(this.rightPictureBox, 1, 5);
            this.presentationTableLayoutPanel.Controls.Add(this.pptThumbnailPictureBox, 1, 1);
            this.presentationTableLayoutPanel.Controls.Add(this.crossPictureBox, 4, 0);
            this.presentationTableLayoutPanel.Controls.Add(this.presentationTilteLabel, 1, 0);
            this.presentationTableLayoutPanel.Controls.Add(this.propertiesLabel, 2, 5);
            this.presentationTableLayoutPanel.Controls.Add(this.statusLabel, 3, 5);
            this.presentationTableLayoutPanel.Controls.Add(this.urlLinkLabel, 3, 4);
            this.presentationTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.presentationTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.presentationTableLayoutPanel.Name = "presentationTableLayoutPanel";
            this.presentationTableLayoutPanel.RowCount = 6;
            this.presentationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.46707F));
            this.presentationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.7305F));
            this.presentationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.7305F));
            this.presentationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.89362F));
            this.presentationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.47518F));
            this.presentationTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.16168F));
            this.presentationTableLayoutPanel.Size = new System.Drawing.Size(281, 154);
            this.presentationTableLayoutPanel.TabIndex = 0;
            // 
            // categoryComboBox
            // 
            this.categoryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.categoryComboBox.FormattingEnabled = true;
            this.categoryComboBox.Location = new System.Drawing.Point(148, 28);
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.Size = new System.Drawing.Size(102, 21);
            this.categoryComboBox.TabIndex = 0;
            this.categoryComboBox.SelectedIndexChanged += new System.EventHandler(this.categoryComboBox_SelectedIndexChanged);
            // 
            // displayComboBox
            // 
            this.displayComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.displayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.displayComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.displayComboBox.FormattingEnabled = true;
            this.displayComboBox.Items.AddRange(new object[] {
            "Private",
            "Public"});
            this.displayComboBox.Location = new System.Drawing.Point(148, 55);
            this.displayComboBox.Name = "displayComboBox";
            this.displayComboBox.Size = new System.Drawing.Size(102, 21);
            this.displayComboBox.Sorted = true;
            this.displayComboBox.TabIndex = 1;
            this.displayComboBox.SelectedIndexChanged += new System.EventHandler(this.displayComboBox_SelectedIndexChanged);
            // 
            // uploadProgressBar
            // 
            this.uploadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uploadProgressBar.Location = new System.Drawing.Point(148, 82);
            this.uploadProgressBar.Name = "uploadProgressBar";
            this.uploadProgressBar.Size = new System.Drawing.Size(102, 14);
            this.uploadProgressBar.TabIndex = 2;
            this.uploadProgressBar.Visible = false;
            // 
            // rightPictureBox
            // 
            this.rightPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rightPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.rightPictureBox.Image = global::WelteVan.Lite.Properties.Resources.right_icon;
            this.rightPictureBox.Location = new System.Drawing.Point(15, 122);
            this.rightPictureBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rightPictureBox.Name = "rightPictureBox";
            this.rightPictureBox.Size = new System.Drawing.Size(12, 15);
            this.rightPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.rightPictureBox.TabIndex = 7;
            this.rightPictureBox.TabStop = false;
            // 
            // pptThumbnailPictureBox
            // 
            this.pptThumbnailPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.presentationTableLayoutPanel.SetColumnSpan(this.pptThumbnailPictureBox, 2);
            this.pptThumbnailPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pptThumbnailPictureBox.Image = global::WelteVan.Lite.Properties.Resources.slide4;
            this.pptThumbnailPictureBox.Location = new System.Drawing.Point(8, 28);
            this.pptThumbnailPictureBox.Name = "pptThumbnailPictureBox";
            this.presentationTableLayoutPanel.SetRowSpan(this.pptThumbnailPictureBox, 4);
            this.pptThumbnailPictureBox.Size = new System.Drawing.Size(134, 91);
            this.pptThumbnailPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pptThumbnailPictureBox.TabIndex = 9;
            this.pptThumbnailPictureBox.TabStop = false;
            // 
            // crossPictureBox
            // 
            this.crossPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.crossPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.crossPictureBox.Image = global::WelteVan.Lite.Properties.Resources.cross_btn;
            this.crossPictureBox.Location = new System.Drawing.Point(256, 4);
            this.crossPictureBox.Name = "crossPictureBox";
            this.crossPictureBox.Size = new System.Drawing.Size(14, 16);
            this.crossPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.crossPictureBox.TabIndex = 8;
            this.crossPictureBox.TabStop = false;
            this.crossPictureBox.Click += new System.EventHandler(this.crossPictureBox_Click);
            this.crossPictureBox.MouseHover += new System.EventHandler(this.crossPictureBox_MouseHover);
            // 
            // presentationTilteLabel
            // 
            this.presentationTilteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.presentationTilteLabel.AutoEllipsis = true;
            this.presentationTilteLabel.AutoSize = true;
            this.presentationTilteLabel.BackColor = System.Drawing.Color.Transparent;
            this.presentationTableLayoutPanel.SetColumnSpan(this.presentationTilteLabel, 3);
            this.presentationTilteLabel.Location = new System.Drawing.Point(8, 6);
            this.presentationTilteLabel.Name = "presentationTilteLabel";
            this.presentationTilteLabel.Size = new System.Drawing.Size(242, 13);
            this.presentationTilteLabel.TabIndex = 10;
            this.presentationTilteLabel.Text = "This is a Great Presentation";
            this.presentationTilteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // propertiesLabel
            // 
            this.propertiesLabel.AutoEllipsis = true;
            this.propertiesLabel.AutoSize = true;
            this.propertiesLabel.BackColor = System.Drawing.Color.Transparent;
            this.propertiesLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.propertiesLabel.Location = new System.Drawing.Point(33, 122);
            this.propertiesLabel.Name = "propertiesLabel";
            this.propertiesLabel.Size = new System.Drawing.Size(56, 13);
            this.propertiesLabel.TabIndex = 6;
            this.propertiesLabel.Text = "Properties";
            this.propertiesLabel.Click += new System.EventHandler(this.propertiesLabel_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.AutoSize = true;
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.Location = new System.Drawing.Point(148, 122);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 13);
            this.statusLabel.TabIndex = 3;
            // 
            // urlLinkLabel
            // 
            this.urlLinkLabel.AutoSize = true;
            this.presentationTableLayoutPanel.SetColumnSpan(this.urlLinkLabel, 2);
            this.urlLinkLabel.ContextMenuStrip = this.copyURLcontextMenuStrip;
            this.urlLinkLabel.Location = new System.Drawing.Point(148, 102);
            this.urlLinkLabel.Name = "urlLinkLabel";
            this.urlLinkLabel.Size = new System.Drawing.Size(0, 13);
            this.urlLinkLabel.TabIndex = 11;
            this.urlLinkLabel.Visible = false;
            this.urlLinkLabel.Click += new System.EventHandler(this.urlLinkLabel_Click);
            // 
            // copyURLcontextMenuStrip
            // 
            this.copyURLcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyURLToolStripMenuItem});
            this.copyURLcontextMenuStrip.Name = "copyURLcontextMenuStrip";
            this.copyURLcontextMenuStrip.Size = new System.Drawing.Size(133, 26);
            // 
            // copyURLToolStripMenuItem
            // 
            this.copyURLToolStripMenuItem.Name = "copyURLToolStripMenuItem";
            this.copyURLToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyURLToolStripMenuItem.Text = "Copy URL";
            this.copyURLToolStripMenuItem.Click += new System.EventHandler(this.copyURLToolStripMenuItem_Click);
            // 
            // toolTipObject
            // 
            this.toolTipObject.UseAnimation = false;
            this.toolTipObject.UseFading = false;
            // 
            // PresentationDetails
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.presentationTableLayoutPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PresentationDetails";
            this.Size = new System.Drawing.Size(281, 154);
            this.Load += new System.EventHandler(this.PresentationDetails_Load);
            this.presentationTableLayoutPanel.ResumeLayout(false);
            this.presentationTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pptThumbnailPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.crossPictureBox)).EndInit();
            this.copyURLcontextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
