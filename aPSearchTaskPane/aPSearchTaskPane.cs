namespace WelteVan {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.Net;
    using System.IO;
    using System.Runtime.InteropServices;
    using WelteVan.Lite;
    using System.Collections.Generic;

    /// <summary>
    /// Visible to COM so a host can create the control and call its public members, such as Search
    /// and SetTaskPaneFocus.
    /// </summary>
    [ComVisible(true)]
    public class aPSearchTaskPane : UserControl
    {
        #region Components
        AGToolStripContainer mainToolStripContainer;
        ToolStrip searchToolStrip;
        ToolStripComboBox searchToolStripComboBox;
        ToolStrip pagingToolStrip;
        ToolStripButton nextToolStripButton;
        ToolStripButton previousToolStripButton;
        StatusStrip statusStrip;
        ToolStripDropDownButton insertToolStripButton;
        ToolStripStatusLabel disclaimerToolStripLabel;
        AGFlowLayoutPanel searchResultsFlowLayoutPanel;
        ToolStripSeparator toolStripSeparator1;
        ToolStripButton clearSelectionToolStripButton;
        ToolStripButton startLiveSearchToolStripButton;
        ToolStripLabel statusToolStripButton;
        #endregion


        #region Member variables

        /// <summary>
        /// Designer container; the Dispose override releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The twenty thumbnail controls of the visible page, rebuilt by InitializeControlArray
        /// before each fetch; slot i shows item startPosition - 1 + i of the result list.
        /// </summary>
        ImageThumbnailControl[] arr = null;
        /// <summary>
        /// Fetcher for the current term; a new one is built for each fetch and fills the panel and
        /// arr.
        /// </summary>
        LiveSearchClass live = null;
        /// <summary>
        /// Number of images returned by the last GetImages call, -1 before any fetch; below 20
        /// marks the final page, and it bounds how many slots are copied into arrSearch.
        /// </summary>
        int imagesReturned = -1;
        /// <summary>
        /// One-based index of the first image on the visible page, moved in steps of 20, so page n
        /// starts at 20 * (n - 1) + 1, e.g. page 3 starts at 41.
        /// </summary>
        int startPosition = 1;
        /// <summary>
        /// Modifier currently held (Control or Shift), set on key down and cleared on key up or
        /// when the pane loses focus.
        /// </summary>
        Keys KeyPressed = Keys.None;
        /// <summary>
        /// Index of the last filled slot in paths for the running insert batch; -1 means no
        /// download has succeeded yet.
        /// </summary>
        int counter = -1;
        /// <summary>
        /// Local paths of the images downloaded in one insert batch; writes go to paths[counter],
        /// so a batch can fill at most 100 slots.
        /// </summary>
        string[] paths = null;
        /// <summary>
        /// Per-image state of pages already moved away from; dropped and recreated when a new term
        /// is searched.
        /// </summary>
        List<ImageControlState> arrSearch = null;
        /// <summary>
        /// Search terms read from Search.txt, checked case-insensitively before a term is appended.
        /// </summary>
        List<string> History = null;
        /// <summary>
        /// Count of pages copied into arrSearch; currentPage == SavedPages + 1 means the visible
        /// page is the newest fetched page, whose state lives only in arr.
        /// </summary>
        int SavedPages = 0;
        /// <summary>
        /// One-based number of the visible page; 0 until the first search, which lets Next and
        /// Previous do nothing before then.
        /// </summary>
        int currentPage = 0;
        /// <summary>
        /// Set when SaveState("Previous") has already appended the newest page to arrSearch, so the
        /// next fetch in OnNextClick neither appends it again nor counts it twice.
        /// </summary>
        bool skip = false;
        /// <summary>
        /// Number of checked images, recomputed in OnImageClick; zero makes Insert show a message
        /// instead of downloading.
        /// </summary>
        int selectedCount = 0;
        bool showForm = false;
        /// <summary>
        /// True when the search text has been edited since the last search; a new search only runs
        /// while it is set.
        /// </summary>
        bool TextChange = false;
        /// <summary>
        /// When 1, the next TextChanged event only resets it to 0 instead of setting TextChange; it
        /// is set just before Enter starts a search.
        /// </summary>
        int EnterPressed = 0;
        /// <summary>
        /// Page number one past the final page, set when a fetch returns fewer than 20 images; -1
        /// while unknown.
        /// </summary>
        int LastPage = -1;
        /// <summary>
        /// Holds arr while OnNextClick runs and is cleared at its end.
        /// </summary>
        ImageThumbnailControl[] arrTemp = null;
        /// <summary>
        /// True when the newest fetch returned fewer than 20 images, so Next reports the last page
        /// at once; going back clears it.
        /// </summary>
        bool finalSearchPage = false;
        /// <summary>
        /// Term of the active search, put back into the box when the box was emptied before paging,
        /// because a fetch reads the box text.
        /// </summary>
        string CurrentSearchTerm = "";
        /// <summary>
        /// Set when an image is clicked while the pane lacks focus, or on a double click;
        /// OnEnterMouse then refocuses the results panel once and clears it.
        /// </summary>
        bool MouseDidClick=false;
        
        string formString;

        ThreadStart entryPoint;
        Thread WaitThread;
        #endregion

        /// <summary>
        /// Null before any search and set to "Live" by OnSearchLive; OnNextClick skips fetching for
        /// the one other value it compares against.
        /// </summary>
        string currentSearch;


        #region Component Designer generated code

        /// <summary>
        /// Releases the designer container when disposing explicitly, then lets the base class
        /// release the control and its children.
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
        /// Builds the layout: the search box and Go button on top, the paging and status strips at
        /// the bottom, and the auto-scrolling results panel filling the centre; it also wires every
        /// toolbar and panel event, while thumbnail events are wired in InitializeControlArray.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(aPSearchTaskPane));
            this.mainToolStripContainer = new AGToolStripContainer();
            this.pagingToolStrip = new ToolStrip();
            this.nextToolStripButton = new ToolStripButton();
            this.previousToolStripButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.clearSelectionToolStripButton = new ToolStripButton();
            this.statusToolStripButton = new ToolStripLabel();
            this.statusStrip = new StatusStrip();
            this.insertToolStripButton = new ToolStripDropDownButton();
            this.disclaimerToolStripLabel = new ToolStripStatusLabel();
            this.searchResultsFlowLayoutPanel = new AGFlowLayoutPanel();
            this.searchToolStrip = new ToolStrip();
            this.searchToolStripComboBox = new ToolStripComboBox();
            this.startLiveSearchToolStripButton = new ToolStripButton();
            this.mainToolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.ContentPanel.SuspendLayout();
            this.mainToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.SuspendLayout();
            this.pagingToolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.searchToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStripContainer
            // 
            this.mainToolStripContainer.BottomToolStripPanel.Controls.Add(this.pagingToolStrip);
            this.mainToolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
            this.mainToolStripContainer.ContentPanel.BackColor = Color.Transparent;
            this.mainToolStripContainer.ContentPanel.Controls.Add(this.searchResultsFlowLayoutPanel);
            this.mainToolStripContainer.ContentPanel.Padding = new Padding(4);
            this.mainToolStripContainer.ContentPanel.Size = new Size(229, 384);
            this.mainToolStripContainer.Dock = DockStyle.Fill;
            this.mainToolStripContainer.Location = new Point(0, 0);
            this.mainToolStripContainer.Name = "mainToolStripContainer";
            this.mainToolStripContainer.Size = new Size(229, 456);
            this.mainToolStripContainer.TabIndex = 0;
            this.mainToolStripContainer.Text = "agToolStripContainer1";
            this.mainToolStripContainer.TopToolStripPanel.Controls.Add(this.searchToolStrip);
            // 
            // pagingToolStrip
            // 
            this.pagingToolStrip.Dock = DockStyle.None;
            this.pagingToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.pagingToolStrip.Items.AddRange(new ToolStripItem[] {
                this.nextToolStripButton,
                this.previousToolStripButton,
                this.toolStripSeparator1,
                this.clearSelectionToolStripButton,
                this.statusToolStripButton});
            this.pagingToolStrip.Location = new Point(0, 0);
            this.pagingToolStrip.Name = "pagingToolStrip";
            this.pagingToolStrip.Size = new Size(229, 25);
            this.pagingToolStrip.Stretch = true;
            this.pagingToolStrip.TabIndex = 4;
            this.pagingToolStrip.MouseEnter += new EventHandler(this.OnPagingToolStripEnter);
            this.pagingToolStrip.MouseDown += new MouseEventHandler(this.OnPagingToolStripMouseDown);
            // 
            // nextToolStripButton
            // 
            this.nextToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.nextToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.nextToolStripButton.Image = Properties.Resources.right1_16;
            this.nextToolStripButton.ImageTransparentColor = Color.Magenta;
            this.nextToolStripButton.Name = "nextToolStripButton";
            this.nextToolStripButton.Size = new Size(23, 22);
            this.nextToolStripButton.Text = "Next";
            this.nextToolStripButton.Click += new EventHandler(this.OnNextClick);
            // 
            // previousToolStripButton
            // 
            this.previousToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.previousToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.previousToolStripButton.Image = Properties.Resources.left1_16;
            this.previousToolStripButton.ImageTransparentColor = Color.Magenta;
            this.previousToolStripButton.Name = "previousToolStripButton";
            this.previousToolStripButton.Size = new Size(23, 22);
            this.previousToolStripButton.Text = "Previous";
            this.previousToolStripButton.Click += new EventHandler(this.OnPreviousClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // clearSelectionToolStripButton
            // 
            this.clearSelectionToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.clearSelectionToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.clearSelectionToolStripButton.Image = ((Image)(resources.GetObject("clearSelectionToolStripButton.Image")));
            this.clearSelectionToolStripButton.ImageTransparentColor = Color.Magenta;
            this.clearSelectionToolStripButton.Name = "clearSelectionToolStripButton";
            this.clearSelectionToolStripButton.Size = new Size(36, 22);
            this.clearSelectionToolStripButton.Text = "Clear";
            this.clearSelectionToolStripButton.Click += new EventHandler(this.OnClear);
            // 
            // statusToolStripButton
            // 
            this.statusToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.statusToolStripButton.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.statusToolStripButton.ForeColor = Color.Black;
            this.statusToolStripButton.Image = ((Image)(resources.GetObject("statusToolStripButton.Image")));
            this.statusToolStripButton.ImageTransparentColor = Color.Magenta;
            this.statusToolStripButton.Name = "statusToolStripButton";
            this.statusToolStripButton.Size = new Size(32, 22);
            this.statusToolStripButton.Text = "Ready";
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = Color.Transparent;
            this.statusStrip.Dock = DockStyle.None;
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.insertToolStripButton,
                this.disclaimerToolStripLabel});
            this.statusStrip.Location = new Point(0, 25);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(229, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 3;
            this.statusStrip.MouseEnter += new EventHandler(this.OnStatusStripEnter);
            this.statusStrip.MouseDown += new MouseEventHandler(this.OnStatusStripMouseDown);
            // 
            // insertToolStripButton
            // 
            this.insertToolStripButton.Alignment = ToolStripItemAlignment.Right;
            this.insertToolStripButton.Image = Properties.Resources.import1;
            this.insertToolStripButton.ImageTransparentColor = Color.Magenta;
            this.insertToolStripButton.Name = "insertToolStripButton";
            this.insertToolStripButton.ShowDropDownArrow = false;
            this.insertToolStripButton.Size = new Size(56, 20);
            this.insertToolStripButton.Text = "Insert";
            this.insertToolStripButton.Click += new EventHandler(this.OnInsertImages);
            // 
            // disclaimerToolStripLabel
            // 
            this.disclaimerToolStripLabel.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.disclaimerToolStripLabel.Name = "disclaimerToolStripLabel";
            this.disclaimerToolStripLabel.Size = new Size(127, 17);
            this.disclaimerToolStripLabel.Spring = true;
            this.disclaimerToolStripLabel.Text = "*Images may be copyrighted";
            this.disclaimerToolStripLabel.TextAlign = ContentAlignment.MiddleRight;
            this.disclaimerToolStripLabel.ToolTipText = "Images may be copyrighted";
            this.disclaimerToolStripLabel.Click += new EventHandler(this.statusToolStripLabel_Click);
            // 
            // searchResultsFlowLayoutPanel
            // 
            this.searchResultsFlowLayoutPanel.AutoScroll = true;
            this.searchResultsFlowLayoutPanel.BackColor = Color.White;
            this.searchResultsFlowLayoutPanel.Dock = DockStyle.Fill;
            this.searchResultsFlowLayoutPanel.Location = new Point(4, 4);
            this.searchResultsFlowLayoutPanel.Margin = new Padding(5);
            this.searchResultsFlowLayoutPanel.Name = "searchResultsFlowLayoutPanel";
            this.searchResultsFlowLayoutPanel.Padding = new Padding(3);
            this.searchResultsFlowLayoutPanel.Size = new Size(221, 376);
            this.searchResultsFlowLayoutPanel.TabIndex = 0;
            this.searchResultsFlowLayoutPanel.MouseLeave += new EventHandler(this.OnLeave);
            this.searchResultsFlowLayoutPanel.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.searchResultsFlowLayoutPanel.MouseEnter += new EventHandler(this.OnEnterMouse);
            // 
            // searchToolStrip
            // 
            this.searchToolStrip.Dock = DockStyle.None;
            this.searchToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.searchToolStrip.Items.AddRange(new ToolStripItem[] {
                this.searchToolStripComboBox,
                this.startLiveSearchToolStripButton});
            this.searchToolStrip.Location = new Point(0, 0);
            this.searchToolStrip.Name = "searchToolStrip";
            this.searchToolStrip.Size = new Size(229, 25);
            this.searchToolStrip.Stretch = true;
            this.searchToolStrip.TabIndex = 4;
            this.searchToolStrip.MouseEnter += new EventHandler(this.OnSearchToolsStripEnter);
            this.searchToolStrip.MouseDown += new MouseEventHandler(this.OnSearchToolStripMouseDown);
            this.searchToolStrip.MouseLeave += new EventHandler(this.OnSearchButtonLeave);
            // 
            // searchToolStripComboBox
            // 
            this.searchToolStripComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.searchToolStripComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.searchToolStripComboBox.FlatStyle = FlatStyle.System;
            this.searchToolStripComboBox.Name = "searchToolStripComboBox";
            this.searchToolStripComboBox.Size = new Size(150, 25);
            this.searchToolStripComboBox.Enter += new EventHandler(this.OnComboEntered);
            this.searchToolStripComboBox.TextChanged += new EventHandler(this.OnTextChanged);
            // 
            // startLiveSearchToolStripButton
            // 
            this.startLiveSearchToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.startLiveSearchToolStripButton.Image = Properties.Resources.search;
            this.startLiveSearchToolStripButton.ImageTransparentColor = Color.Magenta;
            this.startLiveSearchToolStripButton.Name = "startLiveSearchToolStripButton";
            this.startLiveSearchToolStripButton.Size = new Size(23, 22);
            this.startLiveSearchToolStripButton.ToolTipText = "Go";
            this.startLiveSearchToolStripButton.MouseEnter += new EventHandler(this.OnSearchButtonEnter);
            this.startLiveSearchToolStripButton.MouseHover += new EventHandler(this.OnSearchButtonHover);
            this.startLiveSearchToolStripButton.Click += new EventHandler(this.OnSearchLive);
            // 
            // aPSearchTaskPane
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mainToolStripContainer);
            this.Name = "aPSearchTaskPane";
            this.Size = new Size(229, 456);
            this.mainToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.BottomToolStripPanel.PerformLayout();
            this.mainToolStripContainer.ContentPanel.ResumeLayout(false);
            this.mainToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.TopToolStripPanel.PerformLayout();
            this.mainToolStripContainer.ResumeLayout(false);
            this.mainToolStripContainer.PerformLayout();
            this.pagingToolStrip.ResumeLayout(false);
            this.pagingToolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.searchToolStrip.ResumeLayout(false);
            this.searchToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion


        #region Constructors and destructors

        public aPSearchTaskPane()
        {
            InitializeComponent();
            // Mono's ToolStripPanel orders its rows by TabIndex (not by the designer's locations), makes each strip
            // a stack and draws a transparent strip black: the status strip (Insert) keeps its row under the paging
            // strip, its table layout and a background
            statusStrip.TabIndex = pagingToolStrip.TabIndex + 1;
            statusStrip.LayoutStyle = ToolStripLayoutStyle.Table;
            statusStrip.BackColor = pagingToolStrip.BackColor;
            // Lets the user control itself take focus through Focus(), which SetTaskPaneFocus and
            // OnEnterMouse rely on before focusing the results panel.
            this.SetStyle(ControlStyles.Selectable, true);

            // Fixed capacity for one insert batch of downloaded paths.
            paths = new string[100];
            arrSearch = new List<ImageControlState>();
            History = new List<string>();
            // Any failure while preparing the folder or reading the history shows a message, and
            // construction still continues.
            try
            {
                // Creates the download folder up front, so the history file and later downloads
                // have somewhere to go.
                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages"))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages");
                }
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\Search.txt"))
                {
                   // Each line of Search.txt becomes both a dropdown item and a History entry, in
                   // file order and without removing duplicates.
                   StreamReader sr = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\Search.txt");
                   string line;
                   while ((line = sr.ReadLine()) != null)
                   {
                       searchToolStripComboBox.Items.Add(line);
                       History.Add(line);
                   }
                   sr.Close();
                }
                else
                {
                   // Creates an empty history file so OnSearchLive's existence check passes on the
                   // first search; Close releases the stream that File.Create returns.
                   File.Create(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\Search.txt").Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Search And Add Images");
            }
            // Removes images downloaded in an earlier session, keeping Search.txt; this runs after
            // the history has been read.
            DeleteDownloadedImages();
            // Only wraps ThreadFunc in a delegate; no thread is started here.
            entryPoint = new ThreadStart(ThreadFunc);
            // Clearing KeyPressed when focus is lost stops a Ctrl or Shift released outside the
            // pane from staying in force.
            this.LostFocus += new EventHandler(aPSearchTaskPane_LostFocus);
        }


        private void aPSearchTaskPane_LostFocus(object sender, EventArgs e)
        {
            KeyPressed = Keys.None;
        }
        #endregion

        #region Private Methods

        #region Paging Buttons


        /// <summary>
        /// Shows the previous page from arrSearch in the same twenty controls, with no network
        /// fetch, though connectivity is still checked first; with currentPage at 0 only the
        /// tooltips are refreshed.
        /// </summary>
        private void OnPreviousClick(object sender, EventArgs e)
        {
            //Checking for internet connectivity
            if (!IsConnectedToInternet())
            {
                System.Windows.Forms.MessageBox.Show("Your computer is not connected to internet." + Environment.NewLine + "Please check the internet connection and try again.", "Not Connected!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any exception, such as an index outside arrSearch, ends in a message box, and the
            // visible page may be left partly updated.
            try
            {
                // A value of 0 means no search has run, so there is nothing to go back to.
                if (currentPage > 0)
                {
                    // Blocks going before page one, e.g. startPosition 21 moves back to 1, while
                    // startPosition 1 would give -19 and shows the first-page message.
                    if (startPosition - 20 >= 1)//this is for normal working
                    {
                        // Puts the active term back into an emptied box so that a later Next
                        // fetches the same term.
                        if (searchToolStripComboBox.Text == "")
                        {
                            searchToolStripComboBox.Text = CurrentSearchTerm;
                        }
                        // SaveState must run while startPosition still points at the page being
                        // left, because it writes from index startPosition - 1.
                        SaveState("Previous");
                        currentPage = currentPage - 1;
                        startPosition = startPosition - 20;

                        finalSearchPage = false;
                        // All twenty controls are removed and re-added in slot order, so panel
                        // index and thumbnail serial stay equal for Shift selection.
                        searchResultsFlowLayoutPanel.Controls.Clear();//clearing all controls before adding them.
                        // Copies twenty cached entries into the slots; pages before the last are
                        // full, because a short fetch marks the final page. E.g. startPosition 41
                        // becomes 21 and reads arrSearch[20] to arrSearch[39].
                        for (int i = 0; i < arr.Length; i++)
                        {
                            //adding controls according to the startposition and the index
                            arr[i].thumbnailPictureBox.ImageLocation = arrSearch[(startPosition - 1) + i].Url;
                            arr[i].infoLabel.Text = arrSearch[(startPosition - 1) + i].InfoString;
                            arr[i].nameLabel.Text = arrSearch[(startPosition - 1) + i].FileName;
                            arr[i].inserted = arrSearch[(startPosition - 1) + i].inserted;
                            arr[i].link = arrSearch[(startPosition - 1) + i].link;
                            // Restores the saved check and its highlight, so selections made on
                            // this page earlier appear again.
                            if (arrSearch[(startPosition - 1) + i].check == true)
                            {
                                //if its checked and then you go back here, then we need to recheck that particular control and change its colour to blue(lightbluebg)
                                //We dont want our user to think that whats selected has changed        
                                arr[i].check = true;
                                arr[i].imagePanel.BackgroundImage = Properties.Resources.lightbg;
                            }
                            else
                            {
                                arr[i].check = false;
                                arr[i].imagePanel.BackgroundImage = Properties.Resources.Picture2;
                            }


                            // An image already inserted shows "Inserted" in place of its info
                            // text.
                            if (arr[i].inserted == true)
                            {
                                arr[i].infoLabel.Text = "Inserted";
                            }

                            searchResultsFlowLayoutPanel.Controls.Add(arr[i]);
                        }

                    }
                    else
                    {
                        MessageBox.Show("This is the first page.", "Search And Add Images");

                    }
                }

                // The tooltips follow each control's link, which has just changed.
                SetToolTips();

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Search And Add Images");
            }
        }


        /// <summary>
        /// Advances one page: if arrSearch already covers it, the page is replayed from the cache;
        /// otherwise the current page is cached and the next twenty are fetched from startPosition.
        /// </summary>
        void OnNextClick(object sender, EventArgs e)
        {
            //Checking for internet connectivity
            if (!IsConnectedToInternet())
            {
                System.Windows.Forms.MessageBox.Show("Your computer is not connected to internet." + Environment.NewLine + "Please check the internet connection and try again.", "Not Connected!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {

                // finalSearchPage is set when the newest fetch was short, so there is nothing
                // beyond it.
                if (finalSearchPage == true)//p means that next was clicked but it was the last page, hence we return.
                {
                    MessageBox.Show("This is the last page.", "Search And Add Images");
                    return;
                }
                else
                {


                    //setting temporary array for the clicking case


                    arrTemp = arr;
                    // currentPage is 0 before any search, in which case Next does nothing except
                    // refresh tooltips.
                    if (currentPage > 0)//this is just a check for the previous page, so that page updates only when current page >0
                    {

                        // The page number is increased before the comparison with LastPage, and
                        // the else branch rolls it back when the move is refused.
                        currentPage = currentPage + 1;

                        // With LastPage set to the final page + 1, equality means the move would
                        // go past the final page.
                        if (currentPage != LastPage)//this is to compare if the page number is equal to the last page or not
                        {

                            // The fetch below reads the box text, so an emptied box is refilled
                            // with the active term.
                            if (searchToolStripComboBox.Text == "")
                            {
                                searchToolStripComboBox.Text = CurrentSearchTerm;
                            }

                            startPosition = startPosition + 20;


                            // The cache covers the whole next page, e.g. with 60 cached entries
                            // and startPosition moved from 21 to 41, 41 + 19 = 60 lets page 3 be
                            // served from arrSearch.
                            if (startPosition + 19 <= arrSearch.Count)//this is for normal working
                            {
                                // Steps back so SaveState writes the page being left, then steps
                                // forward again to display the next one.
                                startPosition = startPosition - 20;//this is so that the save state goes normally

                                SaveState("Next");//this saves the current state of the control in the arrSearch List.

                                startPosition = startPosition + 20;//This is so that the images are shownt properly, without further getting the image results

                                // Fills the twenty slots from the cache with the same rules as
                                // going back: saved check, highlight and "Inserted" label.
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    //Update all the data and show the appropriate images

                                    arr[i].thumbnailPictureBox.ImageLocation = arrSearch[(startPosition - 1) + i].Url;
                                    arr[i].infoLabel.Text = arrSearch[(startPosition - 1) + i].InfoString;
                                    arr[i].nameLabel.Text = arrSearch[(startPosition - 1) + i].FileName;
                                    arr[i].inserted = arrSearch[(startPosition - 1) + i].inserted;
                                    arr[i].link = arrSearch[(startPosition - 1) + i].link;

                                    if (arrSearch[startPosition - 1 + i].check == true)
                                    {
                                        //if its checked and then you go back here, then we need to recheck that particular control and change its colour to blue(lightbluebg)
                                        //We dont want our user to think that whats selected has changed        
                                        arr[i].check = true;
                                        arr[i].imagePanel.BackgroundImage = Properties.Resources.lightbg;
                                    }
                                    else
                                    {
                                        arr[i].check = false;
                                        arr[i].imagePanel.BackgroundImage = Properties.Resources.Picture2;
                                    }

                                    if (arr[i].inserted == true)
                                    {
                                        arr[i].infoLabel.Text = "Inserted";
                                    }

                                }
                            }
                            else
                            {
                                //Here, we will be fetching the next set of Images from the searchengine. Everything beyond this point is for fetching of images
                                //from the search engine.

                                if (skip == true)
                                {
                                    //Only use the scenario when there are less than 20 images on the page
                                    skip = false;
                                    SavedPages--;

                                }
                                else
                                {
                                    //save the current page into the list
                                    for (int i = 0; i < imagesReturned; i++)
                                    {
                                        ImageControlState obj = new ImageControlState();
                                        obj.Url = arr[i].thumbnailPictureBox.ImageLocation;
                                        obj.check = arr[i].check;
                                        obj.inserted = arr[i].inserted;
                                        obj.FileName = arr[i].fileName;
                                        obj.InfoString = arr[i].InfoString;
                                        obj.link = arr[i].link;
                                        arrSearch.Add(obj);
                                    }

                                }

                                // Unchecks the visible slots so no highlight carries over into the
                                // new fetch.
                                refreshControls();

                                if (currentSearch == "Google")
                                {
                                    //skip
                                }
                                else
                                {

                                    // New controls are built because arrSearch holds copies of the
                                    // old page's state, so the new page needs fresh slots with
                                    // events wired.
                                    InitializeControlArray();
                                    // The fetcher receives the panel and arr by reference and
                                    // fills them itself; GetImages returns how many images it
                                    // placed, starting at startPosition.
                                    live = new LiveSearchClass(searchToolStripComboBox.Text, ref searchResultsFlowLayoutPanel, ref arr);
                                    this.Cursor = Cursors.WaitCursor;
                                    imagesReturned = live.GetImages(startPosition);
                                    this.Cursor = Cursors.Arrow;
                                    // A short page is final, e.g. page 3 returning 12 images sets
                                    // LastPage to 4, so the next Next raises currentPage to 4 and
                                    // is refused.
                                    if (imagesReturned < 20)
                                    {
                                        //this is the last page, as the num of images return are less than 20
                                        LastPage = currentPage + 1;

                                        finalSearchPage = true;
                                    }

                                    // Counts the page appended above; together with the skip
                                    // decrement it leaves the count unchanged when SaveState had
                                    // already stored that page.
                                    SavedPages++;
                                }
                            }
                        }
                        else
                        {
                            //this is the page last page
                            currentPage = currentPage - 1;
                            MessageBox.Show("This is the last page.", "Search And Add Images");
                        }
                    }

                    arrTemp = null;


                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, "Search And Add Images");
            }
            // The tooltips are refreshed on every path, including after an error.
            SetToolTips();
        }
        #endregion


        #region Controls Events

        /// <summary>
        /// Unchecks every visible thumbnail and every cached entry, then shows a count of zero; it
        /// assumes every child of the panel is an ImageThumbnailControl.
        /// </summary>
        private void OnClear(object sender, EventArgs e)
        {
            selectedCount = 0;
            //foreach ImageThumbnailControl imgthm in controls
            foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
            {
                ImageThumbnailControl imgthm = (ImageThumbnailControl)ctrl;
                imgthm.check = false;
                imgthm.imagePanel.BackgroundImage = Properties.Resources.Picture2;
            }

            if (arrSearch != null)
            {
                if (arrSearch.Count > 0)
                {

                    for (int i = 0; i < arrSearch.Count; i++)
                    {
                        if (arrSearch[i].check == true)
                        {
                            arrSearch[i].check = false;
                        }
                    }
                }
            }

            statusToolStripButton.Text = selectedCount.ToString() + " images selected";
        }
        

        #region Insert

        /// <summary>
        /// Downloads every checked image into the DownloadedImages folder and passes the collected
        /// paths to InsertObjectInSlide as one batch; the visible newest page is read from the
        /// controls, and cached pages are read from arrSearch.
        /// </summary>
        void OnInsertImages(object sender, EventArgs e)
        {
            string fileName = null;
            string link = null;
            // Starts a new batch: paths is filled from index 0 again.
            counter = -1;
            if (selectedCount == 0)
            {
                System.Windows.Forms.MessageBox.Show("There are no images selected.", "Search And Add Images");
            }
            else
            {
                // The count is cleared here; the status label is rewritten with it at the end.
                selectedCount = 0;
                // The visible page is the newest fetched page, not yet in arrSearch, so its
                // checked controls must be downloaded directly from the panel.
                if (currentPage == SavedPages + 1)
                {
                    //The images have been selected from the results that have been fetched from the search engine.
                    //We are not using saved results. That is to say:
                    //This means that the images are from now on:
                    //USER HAS INSERTED THEM FROM THE LIST OF IMAGES FETCHED FROM THE SEARCH ENGINE AND NOT FROM DATA STORED PREVIOUSLY

                    foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
                    {
                        //now for each control if the control is checked, implement the insert function.

                        ImageThumbnailControl ctritm = (ImageThumbnailControl)ctrl;
                        if (ctritm.check == true)
                        {

                            //Add the image to the list:
                            //This portion is to download the image from the web:
                            
                            try
                            {
                                // counter advances before the download so that paths[counter] is
                                // this image's slot; each failure branch steps it back, leaving no
                                // gap in paths.
                                counter++;
                                ctritm.inserted = true;
                                fileName = Path.GetFileName(ctritm.fileName);
                                link = ctritm.link;
                                ctritm.imagePanel.BackgroundImage = Properties.Resources.Picture2;
                                ctritm.check = false;
                                WebClient Client = new WebClient();

                                // The target folder is recreated if it has gone missing, and the
                                // file keeps the name taken from the image's file name.
                                String path = "";
                                //Check whether the plugin DownloadedImages folder exists, if not then create it
                                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages"))
                                {
                                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + fileName;
                                }
                                else
                                {
                                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages");
                                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + fileName;
                                }

                                //Check if file exists, if it does, download it under another name

                                if (File.Exists(path))
                                {
                                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + RandomString(1, 10000) + fileName;
                                }

                                try
                                {
                                    this.Cursor = Cursors.WaitCursor;
                                    // A synchronous download that blocks the UI thread; the wait
                                    // cursor is shown meanwhile.
                                    Client.DownloadFile(link, path);
                                    this.Cursor = Cursors.Arrow;
                                    paths[counter] = path;

                                }
                                catch (System.IO.IOException exc)
                                {
                                    MessageBox.Show(exc.ToString());
                                    this.Cursor = Cursors.Arrow;
                                    counter = counter - 1;
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    if (selectedCount > 1)
                                    {
                                        MessageBox.Show("One of the selected images is not available for download." + Environment.NewLine + fileName, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Selected image is not available for download." + Environment.NewLine + fileName, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }

                                    this.Cursor = Cursors.Arrow;
                                    counter = counter - 1;
                                    continue;
                                }
                            }
                            catch (System.Net.HttpListenerException exe)
                            {
                                System.Windows.Forms.MessageBox.Show("Error accessing " + link + " - " + exe.Message, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Error accessing " + link + " - " + ex.Message, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Error);


                            }

                        }

                    }
                    // With no cached pages only the visible page could hold checks, so clearing is
                    // enough; otherwise checked cached entries are downloaded into the same batch.
                    if (SavedPages == 0)
                    {
                        OnClear(this, new EventArgs());

                    }
                    else
                    {
                        //Here each of the images with the controls are inserted from the saved state.;
                        InsertFromList(arrSearch.Count);

                    }

                }
                else
                {
                    //the case here is always, the list is there and we should insert it

                    InsertFromList(arrSearch.Count);
                }

                // Copies the filled slots into an array of exact length, e.g. three successful
                // downloads leave counter at 2 and give three paths.
                String[] argu = new String[counter + 1];
                for (int i = 0; i < counter + 1; i++)
                {
                    argu[i] = paths[i];
                }
                // If every download failed, the array is empty and nothing is passed for
                // insertion.
                if (argu.Length > 0)
                {
                    try
                    {
                        RalleTia.InsertObject insert = new RalleTia.InsertObject();
                        insert.InsertObjectInSlide(argu);
                        // counter is reset only after a successful insert.
                        counter = -1;
                    }
                    catch (RalleTia.InsertObjectException exc)
                    {
                        // An InsertObjectException whose CustomMessage contains "create" is
                        // reported as having no slide to insert into.
                        if (exc.CustomMessage.Contains("create") == true)
                        {
                            //This means that there are no slides there, visible or 
                            //even if there are no slides.
                            MessageBox.Show("There is no slide to insert the image into." + Environment.NewLine + "Please insert a slide.", "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show("The  image  " + fileName + " could not be inserted", "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "Search And Add Images");
                    }



                }



                statusToolStripButton.Text = selectedCount.ToString() + " images selected";
            }
        }

        #endregion

        #region On image single or DoubleClick

        /// <summary>
        /// A text change caused by the Enter-started search is swallowed once; any other change
        /// marks the term as edited, which enables a new search.
        /// </summary>
        void OnTextChanged(object sender, EventArgs e)
        {
            if (EnterPressed == 1)
            {
                EnterPressed = 0;
            }
            else
            {
                TextChange = true;
            }
        }

        /// <summary>
        /// Applies a click on a thumbnail in one of three modes, chosen by KeyPressed: Ctrl only
        /// updates the clicked highlight from e.Selected, Shift extends a range, and a plain click
        /// selects just this image. It then syncs cached state and recomputes selectedCount.
        /// </summary>
        void OnImageClick(ImageThumbnailControl sender, ClickArgs e)
        {


            // Records that the click came while the pane lacked focus, so OnEnterMouse can restore
            // focus later.
            if (!(this.Focused))
            {
                MouseDidClick = true;
            }
            if (KeyPressed == Keys.Control)
            {
                if (e.Selected == true)
                {
                    sender.imagePanel.BackgroundImage = Properties.Resources.lightbg;
                }
                else
                {
                    sender.imagePanel.BackgroundImage = Properties.Resources.Picture2;
                }

            }
            else if (KeyPressed == Keys.Shift)
            {
                // For every other checked thumbnail, checks the whole range between it and the
                // clicked one, e.g. with serial 3 checked, a Shift-click on 7 checks 3 to 7;
                // serial is used as the panel index.
                foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
                {
                    ImageThumbnailControl imgCtr = (ImageThumbnailControl)ctrl;

                    if (imgCtr.serial != sender.serial)
                    {
                        //if its not the clicked control
                        if (imgCtr.check == true)
                        {
                            if (imgCtr.serial <= sender.serial)
                            {
                                //shift down
                                for (int i = imgCtr.serial; i <= sender.serial; i++)
                                {
                                    ImageThumbnailControl itc = (ImageThumbnailControl)searchResultsFlowLayoutPanel.Controls[i];
                                    itc.imagePanel.BackgroundImage = Properties.Resources.lightbg;
                                    itc.check = true;
                                }
                            }
                            else
                            {
                                //shift up
                                for (int i = imgCtr.serial; i >= sender.serial; i--)
                                {
                                    ImageThumbnailControl itc = (ImageThumbnailControl)searchResultsFlowLayoutPanel.Controls[i];
                                    itc.imagePanel.BackgroundImage = Properties.Resources.lightbg;
                                    itc.check = true;
                                }


                            }


                        }
                    }

                }
            }
            else
            {
                // A plain click checks only the clicked thumbnail and unchecks the rest of the
                // visible page.
                foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
                {
                    ImageThumbnailControl imgCtr = (ImageThumbnailControl)ctrl;

                    if (imgCtr.serial == sender.serial)
                    {
                        imgCtr.imagePanel.BackgroundImage = Properties.Resources.lightbg;
                        imgCtr.check = true;
                    }
                    else
                    {
                        imgCtr.imagePanel.BackgroundImage = Properties.Resources.Picture2;
                        imgCtr.check = false;
                    }
                }

            }



            // When a cached page is shown, its checks are written back into arrSearch at
            // startPosition - 1 + i, so paging away keeps them and InsertFromList sees them.
            if (currentPage != SavedPages + 1)
            {
                //if this is not the last search page, then we will merely copy the state to the
                //arrSearch array


                int i = 0;

                foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
                {

                    ImageThumbnailControl imgCtr = (ImageThumbnailControl)ctrl;
                    arrSearch[(startPosition - 1) + i].check = imgCtr.check;
                    arrSearch[(startPosition - 1) + i].inserted = imgCtr.inserted;
                    i++;
                }
            }

            // On the first page with nothing cached, only the visible controls can be checked.
            if (currentPage == 1 && SavedPages == 0)
            {
                selectedCount = 0;
                //This is when the first page has been set
                //This is normal working.   
                foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
                {
                    ImageThumbnailControl imgCtr = (ImageThumbnailControl)ctrl;
                    if (imgCtr.check == true)
                    {
                        selectedCount++;
                    }
                }
                statusToolStripButton.Text = selectedCount.ToString() + " images selected";

            }
            else if (currentPage == SavedPages + 1 && SavedPages != 0)
            {
                selectedCount = 0;
                //This means, that this page is the last page
                //The last page is not saved in the savedPages variable
                //In that case first we should go throught the control collection
                //and check for the selected ones.
                foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
                {
                    ImageThumbnailControl imgCtr = (ImageThumbnailControl)ctrl;
                    if (imgCtr.check == true)
                    {
                        selectedCount++;
                    }
                }

                for (int i = 0; i < arrSearch.Count; i++)
                {
                    if (arrSearch[i].check == true)
                    {
                        selectedCount++;
                    }
                }
                statusToolStripButton.Text = selectedCount.ToString() + " images selected";

            }
            else
            {
                selectedCount = 0;
                for (int i = 0; i < arrSearch.Count; i++)
                {
                    if (arrSearch[i].check == true)
                    {
                        selectedCount++;
                    }
                }
                statusToolStripButton.Text = selectedCount.ToString() + " images selected";
            }
            SetToolTips();

        }

        /// <summary>
        /// A double click inserts that one image at once, then clears all selections, cached ones
        /// included.
        /// </summary>
        void OnImageDoubleClicked(ImageThumbnailControl sender, ClickArgs e)
        {
            MouseDidClick = true;
            OnInsertDoubleClickedImage(sender);
            OnClear(this, new EventArgs());
        }


        #endregion



        #endregion

        #region Keyboard Events

        /// <summary>
        /// Sees key messages before the focused child control, such as the search box; key down and
        /// key up messages become KeyEventArgs combined with the current modifiers, and character
        /// messages pass straight to the base class.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {

            const int WM_KEYDOWN = 0x100;
            const int WM_SYSKEYDOWN = 0x104;
            const int WM_CHAR = 0x102;
            const int WM_SYSCHAR = 0x106;
            const int WM_IME_CHAR = 0x286;

            KeyEventArgs e = null;

            if (m.Msg != WM_CHAR && m.Msg != WM_SYSCHAR && m.Msg != WM_IME_CHAR)
            {
                // WParam carries the virtual key code, and ModifierKeys adds the Ctrl, Shift and
                // Alt state at this moment.
                e = new KeyEventArgs((Keys)((int)m.WParam) | ModifierKeys);
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
                {
                    TrappedKeyDown(e);
                }
                else
                {
                    TrappedKeyUp(e);
                }
                // When a handler suppresses the key press, the character messages already queued
                // for it are removed too, so no character reaches the control.
                if (e.SuppressKeyPress)
                {
                    // Remove the pending character messages as well.
                    RemovePendingMessages(WM_CHAR, WM_CHAR);
                    RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                    RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                }
                // Returning true stops further processing; this happens for Ctrl and Shift, which
                // are consumed here.
                if (e.Handled)
                {
                    return e.Handled;
                }
            }
            return base.ProcessKeyPreview(ref m);
        }
        /// <summary>
        /// Matches the Win32 MSG layout that PeekMessage fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }
        /// <summary>
        /// Calls PeekMessage with remove flag 1 (PM_REMOVE) until no message in the given range is
        /// left for this window.
        /// </summary>
        void RemovePendingMessages(int msgMin, int msgMax)
        {
            // Reading Handle on a disposed control would fail, so the method returns first.
            if (this.IsDisposed)
                return;
            MSG msg = new MSG();
            IntPtr hndl = this.Handle;
            while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, hndl), msgMin, msgMax, 1 ))
                ;
        }
        
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool PeekMessage([In, Out]ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Ctrl or Shift stores the full modifier set, e.g. holding both gives Control | Shift,
        /// which matches neither mode in OnImageClick and so acts as a plain click.
        /// </summary>
        void TrappedKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey)
            {

                e.Handled = true;
                KeyPressed = e.Modifiers;

            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter starts a search only if the term has been edited since the last search.
                if (TextChange == true)
                {
                    if (currentSearch == null || currentSearch == "Google")
                    {
                        EnterPressed = 1;
                        OnSearchLive(this, new EventArgs());

                        // Moves focus to the results after the search, and Select(0, 0) leaves no
                        // text highlighted in the box.
                        searchResultsFlowLayoutPanel.Focus();
                        searchToolStripComboBox.Select(0, 0);


                    }
                    else
                    {
                        EnterPressed = 1;
                        OnSearchLive(this, new EventArgs());

                        searchResultsFlowLayoutPanel.Focus();
                        searchToolStripComboBox.Select(0, 0);

                    }


                }

            }

            else
            {
                // Any other key moves focus to the search box, so typing anywhere in the pane goes
                // into the term.
                if (!(searchToolStripComboBox.Focused))
                {
                    searchToolStripComboBox.Focus();
                }
            }

        }

        /// <summary>
        /// Releasing either Ctrl or Shift clears the stored modifier completely, even while the
        /// other is still held.
        /// </summary>
        void TrappedKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey)
            {

                e.Handled = true;
                KeyPressed = Keys.None;

            }

        }
        #endregion

        /// <summary>
        /// Unchecks and unhighlights the visible slots; arr must already exist.
        /// </summary>
        private void refreshControls()
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].check == true)
                {
                    arr[i].check = false;
                    arr[i].imagePanel.BackgroundImage = Properties.Resources.Picture2;
                }
            }
        }

        #region Save State

        /// <summary>
        /// Writes the visible page's state into arrSearch before navigation, while startPosition
        /// still points at that page.
        /// </summary>
        public void SaveState(string str)
        {
            if (str == "Previous")
            {

                // The visible page is the newest fetched page and is not cached yet, e.g. with 40
                // entries cached, page 3 starts at 41, which is more than 40.
                if (startPosition > arrSearch.Count)
                {
                    //Save to arrSearch
                    for (int i = 0; i < imagesReturned; i++)
                    {
                        ImageControlState obj = new ImageControlState();

                        obj.Url = arr[i].thumbnailPictureBox.ImageLocation;

                        obj.check = arr[i].check;
                        obj.inserted = arr[i].inserted;
                        obj.FileName = arr[i].fileName;
                        obj.InfoString = arr[i].InfoString;
                        obj.link = arr[i].link;
                        arrSearch.Add(obj);
                    }

                    // Tells OnNextClick that this page is already stored, so its next fetch does
                    // not append it again.
                    skip = true;
                    SavedPages++;

                }
                else
                {
                    //This is not the last page we are setting up, nor the least page either, and since we are going from the next page
                    //to the previous page, we should in turn copy the last searched page, which was the next page.
                    if (currentPage != LastPage - 1)
                    {
                        for (int i = 0; i < arr.Length; i++)
                        {

                            //First copy the contents of the page we are before updating
                            arrSearch[(startPosition - 1) + i].Url = arr[i].thumbnailPictureBox.ImageLocation;
                            arrSearch[(startPosition - 1) + i].check = arr[i].check;
                        }

                    }
                    else
                    {
                        //On the last page only the images it holds are copied.
                        for (int i = 0; i < (arrSearch.Count % 20); i++)
                        {
                            arrSearch[(startPosition - 1) + i].Url = arr[i].thumbnailPictureBox.ImageLocation;
                            arrSearch[(startPosition - 1) + i].check = arr[i].check;
                        }
                    }
                }
            }
            else if (str == "Next")
            {
                // Next only saves through this path when the visible page is fully cached, so all
                // twenty entries exist.
                for (int i = 0; i < arr.Length; i++)
                {

                    //First copy the contents of the page we are before updating
                    arrSearch[(startPosition - 1) + i].Url = arr[i].thumbnailPictureBox.ImageLocation;
                    arrSearch[(startPosition - 1) + i].check = arr[i].check;
                }
            }
        }

        #endregion


        #region Some Inserting Pieces

        /// <summary>
        /// Downloads every checked cached entry, continuing the shared counter and paths so that
        /// the results join the batch OnInsertImages passes on, then clears all selections.
        /// </summary>
        private void InsertFromList(int Count)
        {
            String fileName = null;
            String link = null;
            if (arrSearch.Count > 0)
            {
                for (int i = 0; i < arrSearch.Count; i++)
                {
                    if (arrSearch[i].check == true)
                    {
                        //Add the image to the list:
                        //This portion is to download the image from the web:

                        try
                        {
                            // Same slot rule as OnInsertImages: counter advances before the
                            // download and steps back on failure.
                            counter++;
                            arrSearch[i].inserted = true;
                            arrSearch[i].check = false;
                            fileName = Path.GetFileName(arrSearch[i].FileName);
                            link = arrSearch[i].link;
                            WebClient Client = new WebClient();
                            String path = "";
                            //Check whether the plugin DownloadedImages folder exists, if not then create it
                            if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages"))
                            {
                                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + fileName;
                            }
                            else
                            {
                                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages");
                                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + fileName;
                            }

                            //Check if file exists, if it does, download it under another name

                            if (File.Exists(path))
                            {
                                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + RandomString(1, 10000) + fileName;
                            }

                            try
                            {
                                this.Cursor = Cursors.WaitCursor;
                                Client.DownloadFile(link, path);
                                this.Cursor = Cursors.Arrow;
                                paths[counter] = path;

                            }
                            catch (System.IO.IOException exc)
                            {
                                MessageBox.Show(exc.ToString());
                                this.Cursor = Cursors.Arrow;
                                counter = counter - 1;
                                continue;
                            }
                            catch (Exception ex)
                            {
                                if (selectedCount > 1)
                                {
                                    MessageBox.Show("One of the selected images is not available for download." + Environment.NewLine + fileName, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    MessageBox.Show("Selected image is not available for download." + Environment.NewLine + fileName, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                                this.Cursor = Cursors.Arrow;
                                counter = counter - 1;
                                continue;
                            }
                        }
                        catch (System.Net.HttpListenerException exe)
                        {
                            System.Windows.Forms.MessageBox.Show("Error accessing " + link + " - " + exe.Message, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error accessing " + link + " - " + ex.Message, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Error);


                        }



                    }

                }

                // Clears only when there was a list to go through.
                OnClear(this, new EventArgs());
            }
        }

        #endregion
        #endregion

        #region Misc Events
        /// <summary>
        /// Runs when the mouse enters the results panel; after an image click it takes focus once,
        /// so the key handling works on the pane.
        /// </summary>
        void OnEnterMouse(object sender, EventArgs e)
        {
            if (MouseDidClick == true)
            {
                this.Focus();
                if(!(searchResultsFlowLayoutPanel.Focused))
                {
                   searchResultsFlowLayoutPanel.Focus();
                }
                
                MouseDidClick = false;
            }
        }
        #endregion
        #region Helper Methods

        public void ThreadFunc()
        {
        }

        #endregion


        #region News Labels Functionality
        #region Start Live Search Event
        /// <summary>
        /// Starts a search for the box text, resets paging and cache, fetches the first twenty
        /// images and records a new term in the history; with an unedited term it does nothing
        /// except refresh tooltips.
        /// </summary>
        void OnSearchLive(object sender, EventArgs e)
        {
            if (!IsConnectedToInternet())
            {
                System.Windows.Forms.MessageBox.Show("Your computer is not connected to internet." + Environment.NewLine + "Please check the internet connection and try again.", "Not Connected!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // An edited, non-empty term starts over: page counters reset and the cache is dropped
            // before it is rebuilt below.
            if (TextChange == true && searchToolStripComboBox.Text != "")
            {
                //We are doing a new Live Search hence all the previous data is cleared off
                startPosition = 1;
                SavedPages = 0;
                currentPage = 0;
                skip = false;
                arrSearch = null;//Since we do not maintain any state in the list here, we can assign a null
            }
            //Check if search term is "" or not
            if (searchToolStripComboBox.Text != "")
            {
                if (TextChange == true)
                {
                    CurrentSearchTerm = searchToolStripComboBox.Text;
                    currentSearch = "Live";
                    arrSearch = new List<ImageControlState>();
                    // A new control array is built for the fetch, and LiveSearchClass fills it.
                    InitializeControlArray();

                    // The button shows as checked while the fetcher is built and returns to
                    // unchecked before the fetch.
                    this.startLiveSearchToolStripButton.CheckState = CheckState.Checked;

                    live = new LiveSearchClass(searchToolStripComboBox.Text, ref searchResultsFlowLayoutPanel, ref arr);



                    this.startLiveSearchToolStripButton.CheckState = CheckState.Unchecked;

                    this.Cursor = Cursors.WaitCursor;
                    refreshControls();
                    imagesReturned = live.GetImages(startPosition);
                    // A first page with fewer than 20 images is also the last one, so Next stops
                    // at once.
                    if (imagesReturned < 20)
                    {
                        finalSearchPage = true;
                    }
                    else
                    {
                        finalSearchPage = false;
                    }

                    this.Cursor = Cursors.Arrow;
                    SavedPages = 0;
                    // Moves from 0 to page 1 after a fresh reset.
                    currentPage++;

                    //the search term is added to the history file if it is not there yet
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\Search.txt"))
                    {

                        bool flag = false;
                        String searchTermCheck = searchToolStripComboBox.Text;
                        for (int i = 0; i < History.Count; i++)
                        {
                            // Looks for the term case-insensitively, so "Cat" and "cat" count as
                            // the same term.
                            if (History[i].Equals(searchTermCheck,StringComparison.InvariantCultureIgnoreCase))
                            {
                                flag = true;
                                break;
                            }

                        }
                        if (!flag)
                        {
                            // The file and dropdown get the text as typed, while History gets it
                            // lower-cased; the case-insensitive check treats both alike.
                            StreamWriter sw = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\Search.txt", true);
                            sw.WriteLine(searchToolStripComboBox.Text);
                            searchToolStripComboBox.Items.Add(searchTermCheck);
                            History.Add(searchToolStripComboBox.Text.ToLower());
                            sw.Close();
                        }

                    }

                    // Cleared so that pressing Enter or Go again without editing does not fetch
                    // again.
                    TextChange = false;


                    statusToolStripButton.Text = selectedCount.ToString() + " images selected";
                }
            }
            else
            {
                MessageBox.Show("Please enter a Search term");
            }
            SetToolTips();
        }
        #endregion

        #region OnToolStripEnter
        void OnSearchToolsStripEnter(object sender, EventArgs e)
        {
        }

        void OnStatusStripEnter(object sender, EventArgs e)
        {

        }


        void OnPagingToolStripEnter(object sender, EventArgs e)
        {
        }

        #endregion

        #region Insert Image on DoubleClick



        /// <summary>
        /// Downloads the image of one control and inserts it on its own, without touching paths or
        /// counter; the file name comes from the name label of the arr slot at the control's
        /// serial.
        /// </summary>
        public void OnInsertDoubleClickedImage(ImageThumbnailControl ctrl)
        {

            string fileName = null;
            string link = null;
            String[] fPath = new String[1];
            try
            {
                int index = ctrl.serial;
                ctrl.inserted = true;
                fileName = Path.GetFileName(arr[index].nameLabel.Text);
                link = ctrl.link;
                ctrl.imagePanel.BackgroundImage = Properties.Resources.Picture2;
                ctrl.check = false;
                WebClient Client = new WebClient();

                String path = "";
                //Check whether the plugin DownloadedImages folder exists, if not then create it
                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages"))
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + fileName;
                }
                else
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages");
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + fileName;
                }

                //Check if file exists, if it does, download it under another name

                if (File.Exists(path))
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages\" + RandomString(1, 10000) + fileName;
                }

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    Client.DownloadFile(link, path);
                    this.Cursor = Cursors.Arrow;
                    // A one-element path array is all that InsertObjectInSlide receives here.
                    fPath[0] = (path);

                }
                catch (System.IO.IOException exc)
                {
                    MessageBox.Show(exc.ToString());
                    this.Cursor = Cursors.Arrow;
                    fPath = null;
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Selected image is not available for download." + Environment.NewLine + fileName, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);


                    this.Cursor = Cursors.Arrow;
                    fPath = null;
                    return;
                }

            }
            catch (System.Net.HttpListenerException exe)
            {
                System.Windows.Forms.MessageBox.Show("Error accessing " + link + " - " + exe.Message, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            catch (Exception ex)
            {
                MessageBox.Show("Error accessing " + link + " - " + ex.Message, "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Error);


            }


            //By this time, the image has been downloaded to the particular location, time to insert the image        
            try
            {
                // The same InsertObjectException handling as a batch insert: a message containing
                // "create" means there is no slide.
                RalleTia.InsertObject insert = new RalleTia.InsertObject();
                insert.InsertObjectInSlide(fPath);
            }
            catch (RalleTia.InsertObjectException exc)
            {
                if (exc.CustomMessage.Contains("create") == true)
                {
                    //This means that there are no slides there, visible or 
                    //even if there are no slides.
                    MessageBox.Show("There is no slide to insert the image into." + Environment.NewLine + "Please insert a slide.", "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                else
                {
                    MessageBox.Show("The  image  " + fileName + " could not be inserted", "Search And Add Images", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region Search Function

        //This function is being used to take text from the client code and then search it. 

        public void Search(string searchText)
        {
            // Lets the host start a search; OnSearchLive only fetches while TextChange is true,
            // and the box's TextChanged handler sets it when this assignment changes the text.
            if (!String.IsNullOrEmpty(searchText))
            {
                searchToolStripComboBox.Text = searchText;
                OnSearchLive(this, new EventArgs());
            }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// When a thumbnail gains focus, focus passes to the results panel, so the pane's key
        /// handling stays in effect.
        /// </summary>
        void aPSearchTaskPane_GotFocus(object sender, EventArgs e)
        {
            this.ActiveControl = this.searchResultsFlowLayoutPanel;
        }
        /// <summary>
        /// Creates twenty thumbnails with serials 0 to 19 and wires click, double-click and focus
        /// events; the serials match panel indexes because slots are added in order.
        /// </summary>
        void InitializeControlArray()
        {
            arr = new ImageThumbnailControl[20];
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = new ImageThumbnailControl(i);
                arr[i].ImageClicked += new ImageThumbnailControl.ImageClickedEvent(OnImageClick);
                arr[i].ImageDoubleClicked += new ImageThumbnailControl.ImageDoubleClickedEvent(OnImageDoubleClicked);
                arr[i].GotFocus += new System.EventHandler(this.aPSearchTaskPane_GotFocus);
            }
        }

        /// <summary>
        /// Each thumbnail's tooltip shows its link, so it must be called again after slot contents
        /// change.
        /// </summary>
        void SetToolTips()
        {
            foreach (Control ctrl in searchResultsFlowLayoutPanel.Controls)
            {
                ImageThumbnailControl itc = (ImageThumbnailControl)ctrl;
                itc.ImageUrlToolTip.SetToolTip(itc.thumbnailPictureBox, itc.link);
            }
        }

        /// <summary>
        /// Asks wininet whether any connection exists; the description value is passed as 0, and
        /// only the true or false result is used.
        /// </summary>
        public static bool IsConnectedToInternet()
        {

            int Desc = 0;

            return InternetGetConnectedState(Desc, 0);

        }

        [DllImport("wininet.dll")]

        extern static Boolean InternetGetConnectedState(int Description, int ReservedValue);

        /// <summary>
        /// Returns a number from min to max - 1 as text, used as a file name prefix; a new Random
        /// is created on each call.
        /// </summary>
        string RandomString(int min, int max)
        {
            Random ran = new Random();
            return ran.Next(min, max).ToString();
        }
        #endregion

        #region Actual misc events

        /// <summary>
        /// When the box receives focus while the results panel does not hold it, focus is
        /// explicitly placed on the box.
        /// </summary>
        void OnComboEntered(object sender, EventArgs e)
        {
            if (!(searchResultsFlowLayoutPanel.Focused))
            {
                searchToolStripComboBox.Focus();
            }
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
        }
        void statusToolStripLabel_Click(object sender, EventArgs e)
        {

        }

        void OnLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Focuses the pane and then its results panel; mouse-downs on every strip and on the panel
        /// call it, and the host may too.
        /// </summary>
        public void SetTaskPaneFocus()
        {
            this.Focus();
            if (!(searchResultsFlowLayoutPanel.Focused))
            {
                searchResultsFlowLayoutPanel.Focus();
            }
        }

        private void OnSearchToolStripMouseDown(object sender, MouseEventArgs e)
        {
            SetTaskPaneFocus();
        }

        private void OnPagingToolStripMouseDown(object sender, MouseEventArgs e)
        {
            SetTaskPaneFocus();
        }

        private void OnStatusStripMouseDown(object sender, MouseEventArgs e)
        {
            SetTaskPaneFocus();
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            SetTaskPaneFocus();
        }

        #endregion

        void OnSearchButtonHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hovering over Go shows it as indeterminate, and leaving the search strip resets it to
        /// unchecked.
        /// </summary>
        void OnSearchButtonEnter(object sender, EventArgs e)
        {
            this.startLiveSearchToolStripButton.CheckState = CheckState.Indeterminate;
        }

        void OnSearchButtonLeave(object sender, EventArgs e)
        {
            this.startLiveSearchToolStripButton.CheckState = CheckState.Unchecked;
        }
        #endregion
        #region Extras
        /// <summary>
        /// Deletes every file in the download folder except those whose names end in "Search.txt";
        /// files that cannot be deleted, and any failure listing the folder, are ignored.
        /// </summary>
        private void DeleteDownloadedImages()
        {
            try
            {
                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages"))
                {
                    string[] str = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\DownloadedImages");
                    if (str != null)
                    {
                        foreach (string a in str)
                        {
                            try
                            {
                                if (a.EndsWith("Search.txt"))
                                {
                                    //to save all the history 
                                    continue;
                                }
                                File.Delete(a);
                            }
                            catch (IOException er)
                            {
                                continue;

                            }
                            catch (Exception er)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
            catch (IOException er)
            {
                return;
            }
            catch (Exception er)
            {
                return;
            }
        }
        #endregion
    };

}
