/*
 * Shows one presentation as a clickable thumbnail with its slide image, a shortened title, a
 * duration and up to four status icons stacked in a left column. The constructor builds the
 * controls and fills them from a Common.PresenationsInfo through LoadSlideInfo, which puts the
 * animation, audio, authorSTREAM and Wiziq icons into the first free slots, in that order. Later,
 * UpdateStatus, UpdateStatusWiziq, SyncNonExisting and SetTimings change icons or the duration by
 * passing a slot name to UpdateStatusMethod or UpdateStatusMethodWiziq through Control.Invoke. A
 * click on the slide image raises PresentationClickedEvent. SetSelectionBackGround sets
 * isSelected, and while it is true the hover handlers leave the backgrounds alone.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WelteVan.Lite.Properties;

using WelteVan.APException;


#endregion




namespace WelteVan.Lite
{
    class PresentationThumbnail : UserControl
    {
        #region Variables
        private const int slideHeight = 0;
        private const int slideWidth = 0;

        /// <summary>
        /// Has three columns: 23 px for the icons, the remaining width for the slide, and 0 px. Its
        /// two rows are the slide area and a 20 px bar for the title and duration. Its background
        /// image carries the hover and selected shades.
        /// </summary>
        private AGTableLayout mainTableLayoutPanel;
        /// <summary>
        /// Holds the four icon slots stacked top-down. Slots are filled from the top, so a visible
        /// slot is normally preceded only by visible slots.
        /// </summary>
        private AGFlowLayoutPanel leftFlowLayoutPanel;

        private Panel bottomPanel;
        private Label presentationDurationLabel;
        private Label presentationTitleLabel;
        private Panel slideBgPanel;
        /// <summary>
        /// Stretches the thumbnail to fill the slide area. Its MouseEnter, MouseLeave and Click
        /// events drive hover shading and the click event.
        /// </summary>
        internal PictureBox slideImagePictureBox;
        /// <summary>
        /// The four icon slots start hidden. Which image a slot shows is assigned at runtime from
        /// the presentation's flags, so a slot has no fixed meaning.
        /// </summary>
        public PictureBox firstLabel;
        public PictureBox secondLabel;
        public PictureBox thirdLabel;
        public PictureBox fourthLabel;
        /// <summary>
        /// Created again on each call to UpdateStatus, SyncNonExisting or SetTimings, then passed
        /// to Invoke so UpdateStatusMethod runs on the control's thread.
        /// </summary>
        public UpdateStatusLabels updateStatusObject;
        public UpdateStatusLabels updateStatusObjectWiziq;
        public static List<string> list;
        /// <summary>
        /// The first argument is a slot or label name, matched case-insensitively. The second is
        /// "show" to reveal a slot; any other value hides it, and for the duration label it is the
        /// text itself.
        /// </summary>
        public delegate void UpdateStatusLabels(
        string controlToUpdate, string showHide);

        #endregion


        #region Events
        /// <summary>
        /// The presentation info is passed by reference to the stored field, so a handler that
        /// assigns to the parameter replaces what this thumbnail shows and returns.
        /// </summary>
        internal event PresentationClicked PresentationClickedEvent;


        internal delegate void PresentationClicked(
        ref Common.PresenationsInfo presentationInfo, PresentationThumbnail sender);

        #endregion


        /// <summary>
        /// Set only by SetSelectionBackGround. While true, mouse enter and leave do not touch the
        /// backgrounds, so the selected shades survive hovering.
        /// </summary>
        bool isSelected = false;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Child controls in Controls are disposed by the base Dispose. The components container is
        /// disposed only when it has been set.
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
        /// Layout is suspended and each PictureBox is put in BeginInit before the properties are
        /// set, then resumed and EndInit afterwards, so layout runs once with the final values. All
        /// four icon slots start hidden, and the duration label shows placeholder text until
        /// LoadSlideInfo replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new AGTableLayout();
            this.slideBgPanel = new System.Windows.Forms.Panel();
            this.slideImagePictureBox = new System.Windows.Forms.PictureBox();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.presentationDurationLabel = new System.Windows.Forms.Label();
            this.presentationTitleLabel = new System.Windows.Forms.Label();
            this.leftFlowLayoutPanel = new AGFlowLayoutPanel();
            this.firstLabel = new System.Windows.Forms.PictureBox();
            this.secondLabel = new System.Windows.Forms.PictureBox();
            this.thirdLabel = new System.Windows.Forms.PictureBox();
            this.fourthLabel = new System.Windows.Forms.PictureBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.slideBgPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slideImagePictureBox)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.leftFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fourthLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Gainsboro;
            this.mainTableLayoutPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainTableLayoutPanel.ColumnCount = 3;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.mainTableLayoutPanel.Controls.Add(this.slideBgPanel, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.bottomPanel, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.leftFlowLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.mainTableLayoutPanel.RowCount = 2;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(208, 152);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // slideBgPanel
            // 
            this.slideBgPanel.AutoSize = true;
            this.slideBgPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.slideBgPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.slideBgPanel.BackgroundImage = global::WelteVan.Lite.Properties.Resources.dark_grey_shade;
            this.slideBgPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.slideBgPanel.Controls.Add(this.slideImagePictureBox);
            this.slideBgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slideBgPanel.Location = new System.Drawing.Point(27, 4);
            this.slideBgPanel.Name = "slideBgPanel";
            this.slideBgPanel.Size = new System.Drawing.Size(177, 124);
            this.slideBgPanel.TabIndex = 7;
            // 
            // slideImagePictureBox
            // 
            this.slideImagePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.slideImagePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slideImagePictureBox.Location = new System.Drawing.Point(0, 0);
            this.slideImagePictureBox.Name = "slideImagePictureBox";
            this.slideImagePictureBox.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.slideImagePictureBox.Size = new System.Drawing.Size(177, 124);
            this.slideImagePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.slideImagePictureBox.TabIndex = 2;
            this.slideImagePictureBox.TabStop = false;
            this.slideImagePictureBox.MouseLeave += new System.EventHandler(this.slideImagePanel_MouseLeave);
            this.slideImagePictureBox.Click += new System.EventHandler(this.slideImagePanel_Click);
            this.slideImagePictureBox.MouseEnter += new System.EventHandler(this.slideImagePanel_MouseEnter);
            // 
            // bottomPanel
            // 
            this.bottomPanel.AutoSize = true;
            this.bottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.bottomPanel.Controls.Add(this.presentationDurationLabel);
            this.bottomPanel.Controls.Add(this.presentationTitleLabel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(27, 131);
            this.bottomPanel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(177, 15);
            this.bottomPanel.TabIndex = 5;
            // 
            // presentationDurationLabel
            // 
            this.presentationDurationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.presentationDurationLabel.AutoEllipsis = true;
            this.presentationDurationLabel.AutoSize = true;
            this.presentationDurationLabel.BackColor = System.Drawing.Color.Transparent;
            this.presentationDurationLabel.Location = new System.Drawing.Point(143, 1);
            this.presentationDurationLabel.Name = "presentationDurationLabel";
            this.presentationDurationLabel.Size = new System.Drawing.Size(29, 13);
            this.presentationDurationLabel.TabIndex = 1;
            this.presentationDurationLabel.Text = "3:05";
            // 
            // presentationTitleLabel
            // 
            this.presentationTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.presentationTitleLabel.AutoSize = true;
            this.presentationTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.presentationTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 7);
            this.presentationTitleLabel.Name = "presentationTitleLabel";
            this.presentationTitleLabel.Size = new System.Drawing.Size(0, 13);
            this.presentationTitleLabel.TabIndex = 0;
            this.presentationTitleLabel.MouseHover += new System.EventHandler(this.presentationTitleLabel_MouseHover);
            // 
            // leftFlowLayoutPanel
            // 
            this.leftFlowLayoutPanel.AutoSize = true;
            this.leftFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.leftFlowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.leftFlowLayoutPanel.Controls.Add(this.firstLabel);
            this.leftFlowLayoutPanel.Controls.Add(this.secondLabel);
            this.leftFlowLayoutPanel.Controls.Add(this.thirdLabel);
            this.leftFlowLayoutPanel.Controls.Add(this.fourthLabel);
            this.leftFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.leftFlowLayoutPanel.Location = new System.Drawing.Point(3, 4);
            this.leftFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.leftFlowLayoutPanel.Name = "leftFlowLayoutPanel";
            this.leftFlowLayoutPanel.Size = new System.Drawing.Size(18, 124);
            this.leftFlowLayoutPanel.TabIndex = 0;
            // 
            // firstLabel
            // 
            this.firstLabel.Image = global::WelteVan.Lite.Properties.Resources.animated;
            this.firstLabel.Location = new System.Drawing.Point(3, 3);
            this.firstLabel.Name = "firstLabel";
            this.firstLabel.Size = new System.Drawing.Size(16, 16);
            this.firstLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.firstLabel.TabIndex = 4;
            this.firstLabel.TabStop = false;
            this.firstLabel.Visible = false;
            // 
            // secondLabel
            // 
            this.secondLabel.Image = global::WelteVan.Lite.Properties.Resources.wiziq;
            this.secondLabel.Location = new System.Drawing.Point(3, 25);
            this.secondLabel.Name = "secondLabel";
            this.secondLabel.Size = new System.Drawing.Size(16, 16);
            this.secondLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.secondLabel.TabIndex = 5;
            this.secondLabel.TabStop = false;
            this.secondLabel.Visible = false;
            // 
            // thirdLabel
            // 
            this.thirdLabel.Image = global::WelteVan.Lite.Properties.Resources.ats_icon;
            this.thirdLabel.Location = new System.Drawing.Point(3, 47);
            this.thirdLabel.Name = "thirdLabel";
            this.thirdLabel.Size = new System.Drawing.Size(16, 16);
            this.thirdLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.thirdLabel.TabIndex = 6;
            this.thirdLabel.TabStop = false;
            this.thirdLabel.Visible = false;
            // 
            // fourthLabel
            // 
            this.fourthLabel.Image = global::WelteVan.Lite.Properties.Resources.audio;
            this.fourthLabel.Location = new System.Drawing.Point(3, 69);
            this.fourthLabel.Name = "fourthLabel";
            this.fourthLabel.Size = new System.Drawing.Size(16, 16);
            this.fourthLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.fourthLabel.TabIndex = 7;
            this.fourthLabel.TabStop = false;
            this.fourthLabel.Visible = false;
            // 
            // PresentationThumbnail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PresentationThumbnail";
            this.Size = new System.Drawing.Size(208, 152);
            this.Load += new System.EventHandler(this.PresentationThumbnail_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PresentationThumbnail_Paint);
            this.Validated += new System.EventHandler(this.PresentationThumbnail_Validated);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.slideBgPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.slideImagePictureBox)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.leftFlowLayoutPanel.ResumeLayout(false);
            this.leftFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fourthLabel)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Created on the first title hover and reused for later hovers.
        /// </summary>
        ToolTip toolTipObject = null;
        /// <summary>
        /// Writes the trace and exception entries to commonObject.LogFilePath.
        /// </summary>
        RensaLioException excepLog = null;
        /// <summary>
        /// The data currently displayed. It is replaced by LoadSlideInfo(info) and passed by
        /// reference to click handlers.
        /// </summary>
        Common.PresenationsInfo presentationInfo;
        Common commonObject;

        /// <summary>
        /// The style flags are set before InitializeComponent. All three fields must be assigned
        /// before LoadSlideInfo, because it reads presentationInfo, commonObject and excepLog.
        /// commonFieldsObject is taken by ref but only read.
        /// </summary>
        internal PresentationThumbnail(
        Common.PresenationsInfo presentationInfoObject, ref Common commonFieldsObject)
        {

            // ResizeRedraw repaints the whole control on every resize. Together with UserPaint,
            // AllPaintingInWmPaint and DoubleBuffered, painting goes to an off-screen buffer.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);

            InitializeComponent();
            presentationInfo = presentationInfoObject;
            commonObject = commonFieldsObject;
            excepLog = new RensaLioException();
            // Must come after the field assignments above; otherwise the logger and commonObject
            // would be null here.
            LoadSlideInfo();

        }

        /// <summary>
        /// This property returns the presentation info object
        /// </summary>
        /// <value></value>
        public Common.PresenationsInfo GetPresentationInfo
        {
            get
            {
                return presentationInfo;
            }
        }

        private void PresentationThumbnail_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the hover shades only when the thumbnail is not selected.
        /// </summary>
        private void slideImagePanel_MouseEnter(object sender, EventArgs e)
        {
            if (!isSelected)
            {
                slideBgPanel.BackgroundImage = Resources.Untitled_1_copy;
                mainTableLayoutPanel.BackgroundImage = Resources.hover_shades_06;
            }
        }

        /// <summary>
        /// Clears both backgrounds to null rather than restoring the designer's dark grey shade on
        /// slideBgPanel, so after the first hover that shade is gone.
        /// </summary>
        private void slideImagePanel_MouseLeave(object sender, EventArgs e)
        {
            if (!isSelected)
            {
                slideBgPanel.BackgroundImage = null;
                mainTableLayoutPanel.BackgroundImage = null;
            }
        }



        /// <summary>
        /// Lets the owner show different data in the same control. The helper resets all icon slots
        /// before filling them again.
        /// </summary>
        internal void LoadSlideInfo(Common.PresenationsInfo presentationInfoObject)
        {
            presentationInfo = presentationInfoObject;
            LoadSlideInfo();
        }

        /// <summary>
        /// Fills the title, image, icons and duration from presentationInfo. The title is shortened
        /// by BreakTitle with a limit of 20; the full title is only shown by the hover tooltip.
        /// </summary>
        private void LoadSlideInfo()
        {
            excepLog.WriteLog(commonObject.LogFilePath, "Entered method LoadSlideInfo in presentationThumbnail class---\n\r");
            presentationTitleLabel.Text = commonObject.BreakTitle(presentationInfo.presentationTitle, 20);
            // When the thumbnail file does not exist, the current image is kept, so a reload can
            // leave the previous presentation's picture.
            if (System.IO.File.Exists(presentationInfo.presentationThumbnail))
            {

                slideImagePictureBox.Image = commonObject.GetImageAsGraphics(presentationInfo.presentationThumbnail, 0, 0);
            }
            // All slots are hidden first so that icons from earlier data do not survive a reload.
            firstLabel.Visible = false;
            secondLabel.Visible = false;
            thirdLabel.Visible = false;
            fourthLabel.Visible = false;
            // The flags are checked in a fixed order (animations, audio, authorSTREAM, Wiziq), and
            // each takes the first hidden slot. With only audio and Wiziq set, audio goes to slot
            // one and Wiziq to slot two.
            if (presentationInfo.hasAnimations)
            {
                firstLabel.Image = Resources.animated;
                firstLabel.Visible = true;
                ToolTip atsToolTip = new ToolTip();
                atsToolTip.SetToolTip(this.firstLabel, "Presentation has animations");
            }
            if (presentationInfo.hasAudio)
            {

                // Audio moves to slot two only when animations already took slot one.
                if (firstLabel.Visible)
                {
                    secondLabel.Image = Resources.audio;
                    secondLabel.Visible = true;
                    ToolTip atsToolTip = new ToolTip();
                    atsToolTip.SetToolTip(this.secondLabel, "Presentation has audio");
                }
                else
                {
                    firstLabel.Image = Resources.audio;
                    firstLabel.Visible = true;
                    ToolTip atsToolTip = new ToolTip();
                    atsToolTip.SetToolTip(this.firstLabel, "Presentation has audio");

                }
            }

            // Only two flags come before this one, so the authorSTREAM icon lands at most in slot
            // three.
            if (presentationInfo.isUploadedOnaS)
            {

                if (firstLabel.Visible)
                {
                    if (secondLabel.Visible)
                    {
                        thirdLabel.Image = Resources.ats_icon;
                        thirdLabel.Visible = true;
                        ToolTip atsToolTip = new ToolTip();
                        atsToolTip.SetToolTip(this.thirdLabel, "Available on authorSTREAM");
                    }
                    else
                    {
                        secondLabel.Image = Resources.ats_icon;
                        secondLabel.Visible = true;
                        ToolTip atsToolTip = new ToolTip();
                        atsToolTip.SetToolTip(this.secondLabel, "Available on authorSTREAM");
                    }
                }
                else
                {
                    firstLabel.Image = Resources.ats_icon;
                    firstLabel.Visible = true;

                    ToolTip atsToolTip = new ToolTip();
                    atsToolTip.SetToolTip(this.firstLabel, "Available on authorSTREAM");
                }


            }

            // Wiziq reaches slot four only when animations, audio and authorSTREAM are all set.
            if (presentationInfo.isUploadedOnWiziq)
            {
                if (firstLabel.Visible)
                {
                    if (secondLabel.Visible)
                    {
                        if (thirdLabel.Visible)
                        {
                            fourthLabel.Image = Resources.wiziq;
                            fourthLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.fourthLabel, "Available on Wiziq");
                        }

                        else
                        {
                            thirdLabel.Image = Resources.wiziq;
                            thirdLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.thirdLabel, "Available on Wiziq");
                        }


                    }
                    else
                    {
                        secondLabel.Image = Resources.wiziq;
                        secondLabel.Visible = true;
                        ToolTip atsToolTip = new ToolTip();
                        atsToolTip.SetToolTip(this.secondLabel, "Available on Wiziq");
                    }
                }
                else
                {
                    firstLabel.Image = Resources.wiziq;
                    firstLabel.Visible = true;
                    ToolTip atsToolTip = new ToolTip();
                    atsToolTip.SetToolTip(this.firstLabel, "Available on Wiziq");
                }

            }

            // Drops the first three characters, so "00:03:05" becomes "03:05". A value shorter
            // than three characters throws ArgumentOutOfRangeException, and a null value throws
            // NullReferenceException.
            presentationDurationLabel.Text = presentationInfo.duration.Substring(3);
            excepLog.WriteLog(commonObject.LogFilePath, "Loaded presenation :" + presentationTitleLabel.Text + "---\n\r");
        }
        /// <summary>
        /// Puts the Wiziq image on the named slot even when that slot is already visible or the
        /// request is not "show". Visibility is only ever turned on here, and a tooltip is added
        /// only when a hidden slot is shown. Unknown names do nothing.
        /// </summary>
        private void UpdateStatusMethodWiziq(string controlToUpdate, string showHide)
        {
            // Lowercasing lets callers pass "firstLabel" and still match the lowercase case
            // labels.
            controlToUpdate = controlToUpdate.ToLower(); ;
            switch (controlToUpdate)
            {
                case "firstlabel":
                    {
                        firstLabel.Image = Resources.wiziq;
                        if (!firstLabel.Visible)
                        {
                            if (showHide == "show")
                            {
                                firstLabel.Visible = true;
                                ToolTip atsToolTip = new ToolTip();
                                atsToolTip.SetToolTip(this.firstLabel, "Available on Wiziq");
                            }
                        }
                        break;
                    }
                case "secondlabel":
                    {
                        secondLabel.Image = Resources.wiziq;
                        if (!secondLabel.Visible)
                        {
                            if (showHide == "show")
                            {
                                secondLabel.Visible = true;
                                ToolTip atsToolTip = new ToolTip();
                                atsToolTip.SetToolTip(this.secondLabel, "Available on Wiziq");
                            }
                        }
                        break;
                    }

                case "thirdlabel":
                    {
                        thirdLabel.Image = Resources.wiziq;
                        if (!thirdLabel.Visible)
                        {
                            if (showHide == "show")
                            {
                                thirdLabel.Visible = true;
                                ToolTip atsToolTip = new ToolTip();
                                atsToolTip.SetToolTip(this.thirdLabel, "Available on Wiziq");
                            }
                        }
                        break;
                    }

                case "fourthlabel":
                    {
                        fourthLabel.Image = Resources.wiziq;
                        if (!fourthLabel.Visible)
                        {
                            if (showHide == "show")
                            {
                                fourthLabel.Visible = true;
                                ToolTip atsToolTip = new ToolTip();
                                atsToolTip.SetToolTip(this.fourthLabel, "Available on Wiziq");
                            }
                        }
                        break;

                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Formats a millisecond count as zero-padded hh:mm:ss, for example 185000 gives
        /// "00:03:05". The milliseconds and whole days are dropped, so 90,000,000 ms (25 h) gives
        /// "01:00:00". The long is cast to int before building the TimeSpan.
        /// </summary>
        private string ConvertMilliSecondsToString(long milliSeconds)
        {
            try
            {
                TimeSpan t = new TimeSpan(0, 0, 0, 0, (int)(milliSeconds));
                string hoursString = t.Hours.ToString();
                string minutesString = t.Minutes.ToString();
                string secondsString = t.Seconds.ToString();
                string millisecondsString = t.Milliseconds.ToString();
                if (hoursString.Length == 1)
                {
                    hoursString = "0" + hoursString;
                }

                if (minutesString.Length == 1)
                {
                    minutesString = "0" + minutesString;
                }


                if (secondsString.Length == 1)
                {
                    secondsString = "0" + secondsString;
                }

                return hoursString + ":" + minutesString + ":" + secondsString;

            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Puts the authorSTREAM icon on the named slot. For slots one to three, "show" reveals it
        /// and any other value hides it. Then, if the presentation is on Wiziq, the slot below gets
        /// the Wiziq icon when that slot is hidden. The "presentationdurationlabel" case uses the
        /// second argument as the label text.
        /// </summary>
        private void UpdateStatusMethod(string controlToUpdate, string showHide)
        {

            controlToUpdate = controlToUpdate.ToLower(); ;
            switch (controlToUpdate)
            {
                case "firstlabel":
                    firstLabel.Image = Resources.ats_icon;
                    // Entered when the slot is hidden or the request is a hide, so a "show" for an
                    // already visible slot only swaps the image and adds no tooltip.
                    if (!firstLabel.Visible || showHide != "show")
                    {
                        if (showHide == "show")
                        {
                            firstLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.firstLabel, "Available on authorSTREAM");
                        }
                        else
                            firstLabel.Visible = false;
                    }

                    // Runs on both show and hide. Example: "firstLabel" with the Wiziq flag set
                    // leaves slot two showing Wiziq, matching the order LoadSlideInfo uses.
                    if (presentationInfo.isUploadedOnWiziq)
                    {

                        if (!secondLabel.Visible)
                        {
                            secondLabel.Image = Resources.wiziq;
                            secondLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.secondLabel, "Available on WiZiQ");
                        }
                    }
                    break;

                case "secondlabel":

                    secondLabel.Image = Resources.ats_icon;
                    if (!secondLabel.Visible || showHide != "show")
                    {
                        if (showHide == "show")
                        {
                            secondLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.secondLabel, "Available on authorSTREAM");
                        }
                        else
                            secondLabel.Visible = false;
                    }

                    // Same follow-up as above, one slot lower: Wiziq goes to slot three when it is
                    // hidden.
                    if (presentationInfo.isUploadedOnWiziq)
                    {

                        if (!thirdLabel.Visible)
                        {
                            thirdLabel.Image = Resources.wiziq;
                            thirdLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.thirdLabel, "Available on WiZiQ");
                        }
                    }
                    break;

                case "thirdlabel":

                    thirdLabel.Image = Resources.ats_icon;
                    if (!thirdLabel.Visible || showHide != "show")
                    {
                        if (showHide == "show")
                        {
                            thirdLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.thirdLabel, "Available on authorSTREAM");
                        }
                        else
                            thirdLabel.Visible = false;
                    }

                    // Slot three is the last one with a follow-up, because slot four has no slot
                    // below it.
                    if (presentationInfo.isUploadedOnWiziq)
                    {

                        if (!fourthLabel.Visible)
                        {
                            fourthLabel.Image = Resources.wiziq;
                            fourthLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.fourthLabel, "Available on WiZiQ");
                        }
                    }
                    break;

                case "fourthlabel":

                    fourthLabel.Image = Resources.ats_icon;
                    // Unlike slots one to three, this check ignores the request, so it acts only
                    // while slot four is hidden.
                    if (!fourthLabel.Visible)
                    {
                        if (showHide == "show")
                        {
                            fourthLabel.Visible = true;
                            ToolTip atsToolTip = new ToolTip();
                            atsToolTip.SetToolTip(this.fourthLabel, "Available on authorSTREAM");
                        }
                        else
                            fourthLabel.Visible = false;
                    }

                    break;

                // Here the second delegate argument carries the text, as sent by SetTimings, and
                // it is shown verbatim.
                case "presentationdurationlabel":
                    presentationDurationLabel.Text = showHide;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Removes the authorSTREAM icon from slot 1, 2 or 3. If the presentation is on Wiziq, the
        /// Wiziq icon from the slot below moves up and the lower slot is hidden. For example, with
        /// slot one on authorSTREAM and slot two on Wiziq, calling with 1 leaves Wiziq in slot one
        /// and hides slot two. Otherwise the slot is hidden through UpdateStatusMethod. Nothing
        /// happens if the slot is already hidden or the number is outside 1–3.
        /// </summary>
        internal void SyncNonExisting(int hideLable)
        {
            updateStatusObject
            = new UpdateStatusLabels(UpdateStatusMethod);
            switch (hideLable)
            {
                case 1:
                    if (firstLabel.Visible)
                    {
                        if (presentationInfo.isUploadedOnWiziq)
                        {
                            this.firstLabel.Image = Resources.wiziq;
                            this.secondLabel.Visible = false;
                        }
                        else
                            this.Invoke(updateStatusObject, new object[] { "firstLabel", "hide" });
                    }
                    break;


                case 2:
                    if (secondLabel.Visible)
                    {
                        if (presentationInfo.isUploadedOnWiziq)
                        {
                            this.secondLabel.Image = Resources.wiziq;
                            this.thirdLabel.Visible = false;
                        }
                        else
                            this.Invoke(updateStatusObject, new object[] { "secondLabel", "hide" });
                    }
                    break;


                case 3:
                    if (thirdLabel.Visible)
                    {
                        if (presentationInfo.isUploadedOnWiziq)
                        {
                            this.thirdLabel.Image = Resources.wiziq;
                            this.fourthLabel.Visible = false;
                        }
                        else
                            this.Invoke(updateStatusObject, new object[] { "thirdLabel", "hide" });
                    }
                    break;

            }

        }

        /// <summary>
        /// Shows the Wiziq icon in slot 1–4 and ignores other numbers. Invoke blocks until the
        /// control's thread has run the update and throws if the control has no window handle yet.
        /// </summary>
        internal void UpdateStatusWiziq(int showLable)
        {
            updateStatusObjectWiziq = new UpdateStatusLabels(UpdateStatusMethodWiziq);
            switch (showLable)
            {
                case 1:
                    this.Invoke(updateStatusObjectWiziq, new object[] { "firstLabel", "show" });
                    break;
                case 2:
                    this.Invoke(updateStatusObjectWiziq, new object[] { "secondLabel", "show" });
                    break;

                case 3:
                    this.Invoke(updateStatusObjectWiziq, new object[] { "thirdLabel", "show" });
                    break;

                case 4:
                    this.Invoke(updateStatusObjectWiziq, new object[] { "fourthLabel", "show" });
                    break;

                default:
                    break;

            }
        }
        /// <summary>
        /// Shows the authorSTREAM icon in slot 1–3 and ignores other numbers, including 4. The
        /// Wiziq icon may follow in the slot below, as handled in UpdateStatusMethod.
        /// </summary>
        internal void UpdateStatus(int showLable)
        {
            updateStatusObject
             = new UpdateStatusLabels(UpdateStatusMethod);

            switch (showLable)
            {
                case 1:
                    this.Invoke(updateStatusObject, new object[] { "firstLabel", "show" });
                    break;
                case 2:
                    this.Invoke(updateStatusObject, new object[] { "secondLabel", "show" });
                    break;

                case 3:
                    this.Invoke(updateStatusObject, new object[] { "thirdLabel", "show" });
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Sets the duration label to timeValue exactly as given, without the three-character trim
        /// that LoadSlideInfo applies.
        /// </summary>
        internal void SetTimings(string timeValue)
        {
            updateStatusObject
                = new UpdateStatusLabels(UpdateStatusMethod);
            this.Invoke(updateStatusObject, new object[]
                { "presentationDurationLabel", timeValue });
        }

        /// <summary>
        /// Takes the same path as a user click on the slide image. Any exception that escapes is
        /// logged with the code "APPT_169" and swallowed.
        /// </summary>
        internal void RaiseClickEvent()
        {
            try
            {
                slideImagePanel_Click(this, new EventArgs());
            }
            catch (Exception excep)
            {
                excepLog.Description = excep.ToString();
                excepLog.WriteLog(commonObject.LogFilePath, "APPT_169");
                excep = null;
            }
        }

        /// <summary>
        /// Logs an entry, then raises PresentationClickedEvent with the stored info by reference.
        /// Exceptions from handlers, including the NullReferenceException when no handler is
        /// attached, are logged as "APPT_182" and swallowed.
        /// </summary>
        private void slideImagePanel_Click(object sender, EventArgs e)
        {
            try
            {
                excepLog.Description = "test comment 2";
                excepLog.WriteLog(commonObject.LogFilePath, "APPT_228");
                PresentationClickedEvent(ref presentationInfo, this);

            }
            catch (Exception excep)
            {
                excepLog.Description = excep.ToString();
                excepLog.WriteLog(commonObject.LogFilePath, "APPT_182");
                excep = null;
            }
        }

        /// <summary>
        /// The argument is inverted: true clears the selection and its shades, while false marks
        /// the thumbnail selected and applies the selected shades.
        /// </summary>
        internal void SetSelectionBackGround(bool clearBackground)
        {
            if (clearBackground)
            {
                isSelected = false;
                this.mainTableLayoutPanel.BackgroundImage = null;
                slideBgPanel.BackgroundImage = null;
            }
            else
            {
                this.mainTableLayoutPanel.BackgroundImage = Resources.selected_shades_08;
                slideBgPanel.BackgroundImage = Resources.Untitled_1_copy;
                isSelected = true;
            }
        }

        private void PresentationThumbnail_Validated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every paint and forces the bottom bar visible each time.
        /// </summary>
        private void PresentationThumbnail_Paint(object sender, PaintEventArgs e)
        {
            this.bottomPanel.Visible = true;
        }

        /// <summary>
        /// Shows the full, unshortened title, because the label itself holds the BreakTitle
        /// version. The one lazily created ToolTip is reused on later hovers.
        /// </summary>
        private void presentationTitleLabel_MouseHover(object sender, EventArgs e)
        {
            if (toolTipObject == null)
                toolTipObject = new ToolTip();
            toolTipObject.Show(presentationInfo.presentationTitle, presentationTitleLabel);
        }
    }
}
