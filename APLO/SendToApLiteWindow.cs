/*
 * Shows a fixed-size dialog for sending a PowerPoint file, with a title box, a save-location box,
 * a status row and Send, Change, Close and Open buttons wired to click handlers. A constructor
 * takes the file path, and the Load event copies it into the title box. The two-argument
 * constructor also records a calling form, which is then disposed together with this window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.IO;

using Microsoft.Win32;

using System.Security.Principal;
 

namespace WelteVan.Lite
{
    /// <summary>
    /// Import Window
    /// </summary>
    public partial class SendToApLiteWindow : Form
    {
        private System.ComponentModel.IContainer components = null;     // Required designer variable.
        private TableLayoutPanel mainTableLayoutPanel;
        private TextBox presentationTitleTextBox;
        private Label presentationTitleLabel;
        private TextBox saveTextBox;
        private Button changeButton;
        private Label saveLabel;
        private FlowLayoutPanel statusFlowLayoutPanel;
        private PictureBox pictureBox;
        private Label label;
        private Button closeButton;
        private FlowLayoutPanel lastButtonsFlowLayoutPanel;
        private Button sendButton;
        private Button openInaPLiteButton;
        private GroupBox dividerGroupBox;
        private Panel topPicLabelPanel;
        private FlowLayoutPanel splashImageTopflowLayoutPanel;
        private PictureBox importIconPictureBox;
        private Label sendToaPLabel;
        // File path that needs to be converted
        private string pptFileToConvert = "";
        /// <summary>
        /// Stays null with the one-argument constructor, so Dispose then leaves any other form
        /// alone.
        /// </summary>
        Form callingApplicationsMainForm = null;

        /// <summary>
        /// Constructor of Import Window to get path of PowerPoint File i.e which needs to be imported
        /// </summary>
        /// <param name="powerPointFileToConvert"></param>
        public SendToApLiteWindow(string powerPointFileToConvert)
        {
            // ResizeRedraw repaints the whole client area on every resize. AllPaintingInWmPaint
            // with UserPaint skips the separate background erase, which together with
            // DoubleBuffered reduces flicker.
            SetStyle(ControlStyles.ResizeRedraw, true);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            InitializeComponent();
            // Kept in a field because the text box only receives it when Load fires, after
            // construction.
            pptFileToConvert = powerPointFileToConvert;
        }

        /// <summary>
        /// Construstor of Import Window to  get path of powerpoint file and main form for careful closing of windows
        /// </summary>
        /// <param name="powerPointFileToConvert"></param>
        /// <param name="callingForm"></param>
        public SendToApLiteWindow(string powerPointFileToConvert, Form callingForm)
        {
            SetStyle(ControlStyles.ResizeRedraw, true);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            InitializeComponent();
            pptFileToConvert = powerPointFileToConvert;
            callingApplicationsMainForm = callingForm;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only created for non-control designer components; child controls are
            // released through base.Dispose instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }           

            base.Dispose(disposing);
            // dispose the calling main form to properly end application run loop
            if (callingApplicationsMainForm != null)
                callingApplicationsMainForm.Dispose();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendToApLiteWindow));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.topPicLabelPanel = new System.Windows.Forms.Panel();
            this.splashImageTopflowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.importIconPictureBox = new System.Windows.Forms.PictureBox();
            this.sendToaPLabel = new System.Windows.Forms.Label();
            this.presentationTitleTextBox = new System.Windows.Forms.TextBox();
            this.presentationTitleLabel = new System.Windows.Forms.Label();
            this.saveTextBox = new System.Windows.Forms.TextBox();
            this.changeButton = new System.Windows.Forms.Button();
            this.saveLabel = new System.Windows.Forms.Label();
            this.statusFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.label = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.lastButtonsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.sendButton = new System.Windows.Forms.Button();
            this.openInaPLiteButton = new System.Windows.Forms.Button();
            this.dividerGroupBox = new System.Windows.Forms.GroupBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.topPicLabelPanel.SuspendLayout();
            this.splashImageTopflowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importIconPictureBox)).BeginInit();
            this.statusFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.lastButtonsFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.ColumnCount = 5;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.001256F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.25447F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.27435F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.28429F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.001256F));
            this.mainTableLayoutPanel.Controls.Add(this.topPicLabelPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.presentationTitleTextBox, 2, 1);
            this.mainTableLayoutPanel.Controls.Add(this.presentationTitleLabel, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.saveTextBox, 2, 2);
            this.mainTableLayoutPanel.Controls.Add(this.changeButton, 3, 2);
            this.mainTableLayoutPanel.Controls.Add(this.saveLabel, 1, 2);
            this.mainTableLayoutPanel.Controls.Add(this.statusFlowLayoutPanel, 2, 3);
            this.mainTableLayoutPanel.Controls.Add(this.closeButton, 3, 5);
            this.mainTableLayoutPanel.Controls.Add(this.lastButtonsFlowLayoutPanel, 1, 5);
            this.mainTableLayoutPanel.Controls.Add(this.dividerGroupBox, 1, 4);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 6;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 63.86555F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.13445F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(502, 257);
            this.mainTableLayoutPanel.TabIndex = 2;
            // 
            // topPicLabelPanel
            // 
            this.topPicLabelPanel.AutoSize = true;
            this.topPicLabelPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.topPicLabelPanel.BackgroundImage = global::WelteVan.Lite.Properties.Resources.Splash_Installer;
            this.topPicLabelPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.mainTableLayoutPanel.SetColumnSpan(this.topPicLabelPanel, 5);
            this.topPicLabelPanel.Controls.Add(this.splashImageTopflowLayoutPanel);
            this.topPicLabelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPicLabelPanel.Location = new System.Drawing.Point(2, 1);
            this.topPicLabelPanel.Margin = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.topPicLabelPanel.Name = "topPicLabelPanel";
            this.topPicLabelPanel.Size = new System.Drawing.Size(498, 73);
            this.topPicLabelPanel.TabIndex = 3;
            // 
            // splashImageTopflowLayoutPanel
            // 
            this.splashImageTopflowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.splashImageTopflowLayoutPanel.AutoSize = true;
            this.splashImageTopflowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.splashImageTopflowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.splashImageTopflowLayoutPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.splashImageTopflowLayoutPanel.Controls.Add(this.importIconPictureBox);
            this.splashImageTopflowLayoutPanel.Controls.Add(this.sendToaPLabel);
            this.splashImageTopflowLayoutPanel.Location = new System.Drawing.Point(2, 12);
            this.splashImageTopflowLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.splashImageTopflowLayoutPanel.Name = "splashImageTopflowLayoutPanel";
            this.splashImageTopflowLayoutPanel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.splashImageTopflowLayoutPanel.Size = new System.Drawing.Size(326, 51);
            this.splashImageTopflowLayoutPanel.TabIndex = 1;
            this.splashImageTopflowLayoutPanel.WrapContents = false;
            // 
            // importIconPictureBox
            // 
            this.importIconPictureBox.Image = global::WelteVan.Lite.Properties.Resources.importPptIcon;
            this.importIconPictureBox.Location = new System.Drawing.Point(12, 3);
            this.importIconPictureBox.Margin = new System.Windows.Forms.Padding(8, 3, 2, 3);
            this.importIconPictureBox.Name = "importIconPictureBox";
            this.importIconPictureBox.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.importIconPictureBox.Size = new System.Drawing.Size(41, 45);
            this.importIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.importIconPictureBox.TabIndex = 0;
            this.importIconPictureBox.TabStop = false;
            // 
            // sendToaPLabel
            // 
            this.sendToaPLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sendToaPLabel.AutoEllipsis = true;
            this.sendToaPLabel.AutoSize = true;
            this.sendToaPLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sendToaPLabel.Location = new System.Drawing.Point(57, 18);
            this.sendToaPLabel.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.sendToaPLabel.Name = "sendToaPLabel";
            this.sendToaPLabel.Size = new System.Drawing.Size(269, 14);
            this.sendToaPLabel.TabIndex = 1;
            this.sendToaPLabel.Text = " Sending PowerPoint to rensaLio Lite ";
            this.sendToaPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // presentationTitleTextBox
            // 
            this.presentationTitleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.presentationTitleTextBox.Location = new System.Drawing.Point(128, 84);
            this.presentationTitleTextBox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.presentationTitleTextBox.Name = "presentationTitleTextBox";
            this.presentationTitleTextBox.Size = new System.Drawing.Size(268, 21);
            this.presentationTitleTextBox.TabIndex = 2;
            // 
            // presentationTitleLabel
            // 
            this.presentationTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.presentationTitleLabel.AutoEllipsis = true;
            this.presentationTitleLabel.AutoSize = true;
            this.presentationTitleLabel.Location = new System.Drawing.Point(26, 88);
            this.presentationTitleLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.presentationTitleLabel.Name = "presentationTitleLabel";
            this.presentationTitleLabel.Size = new System.Drawing.Size(98, 13);
            this.presentationTitleLabel.TabIndex = 1;
            this.presentationTitleLabel.Text = "Presentation Title :";
            // 
            // saveTextBox
            // 
            this.saveTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.saveTextBox.Location = new System.Drawing.Point(128, 126);
            this.saveTextBox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.saveTextBox.Name = "saveTextBox";
            this.saveTextBox.Size = new System.Drawing.Size(268, 21);
            this.saveTextBox.TabIndex = 5;
            // 
            // changeButton
            // 
            this.changeButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.changeButton.AutoSize = true;
            this.changeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.changeButton.Location = new System.Drawing.Point(400, 125);
            this.changeButton.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.changeButton.MinimumSize = new System.Drawing.Size(74, 23);
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new System.Drawing.Size(74, 23);
            this.changeButton.TabIndex = 4;
            this.changeButton.Text = "Change";
            this.changeButton.UseVisualStyleBackColor = true;
            this.changeButton.Click += new System.EventHandler(this.changeButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.saveLabel.AutoEllipsis = true;
            this.saveLabel.AutoSize = true;
            this.saveLabel.Location = new System.Drawing.Point(72, 130);
            this.saveLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(52, 13);
            this.saveLabel.TabIndex = 3;
            this.saveLabel.Text = "Save At :";
            // 
            // statusFlowLayoutPanel
            // 
            this.statusFlowLayoutPanel.AutoSize = true;
            this.statusFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.SetColumnSpan(this.statusFlowLayoutPanel, 2);
            this.statusFlowLayoutPanel.Controls.Add(this.pictureBox);
            this.statusFlowLayoutPanel.Controls.Add(this.label);
            this.statusFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusFlowLayoutPanel.Location = new System.Drawing.Point(128, 161);
            this.statusFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.statusFlowLayoutPanel.Name = "statusFlowLayoutPanel";
            this.statusFlowLayoutPanel.Size = new System.Drawing.Size(364, 32);
            this.statusFlowLayoutPanel.TabIndex = 6;
            this.statusFlowLayoutPanel.WrapContents = false;
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox.Image = global::WelteVan.Lite.Properties.Resources.inQue;
            this.pictureBox.Location = new System.Drawing.Point(2, 3);
            this.pictureBox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(26, 21);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // label
            // 
            this.label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label.AutoEllipsis = true;
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(32, 7);
            this.label.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(171, 13);
            this.label.TabIndex = 1;
            this.label.Text = "Click on Send to start the process ";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.closeButton.AutoSize = true;
            this.closeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.closeButton.Location = new System.Drawing.Point(400, 218);
            this.closeButton.Margin = new System.Windows.Forms.Padding(2, 3, 2, 5);
            this.closeButton.MinimumSize = new System.Drawing.Size(74, 23);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(74, 23);
            this.closeButton.TabIndex = 10;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // lastButtonsFlowLayoutPanel
            // 
            this.lastButtonsFlowLayoutPanel.AutoSize = true;
            this.lastButtonsFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.SetColumnSpan(this.lastButtonsFlowLayoutPanel, 2);
            this.lastButtonsFlowLayoutPanel.Controls.Add(this.sendButton);
            this.lastButtonsFlowLayoutPanel.Controls.Add(this.openInaPLiteButton);
            this.lastButtonsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lastButtonsFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.lastButtonsFlowLayoutPanel.Location = new System.Drawing.Point(7, 208);
            this.lastButtonsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lastButtonsFlowLayoutPanel.Name = "lastButtonsFlowLayoutPanel";
            this.lastButtonsFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lastButtonsFlowLayoutPanel.Size = new System.Drawing.Size(389, 46);
            this.lastButtonsFlowLayoutPanel.TabIndex = 13;
            this.lastButtonsFlowLayoutPanel.WrapContents = false;
            // 
            // sendButton
            // 
            this.sendButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.sendButton.AutoSize = true;
            this.sendButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.sendButton.Location = new System.Drawing.Point(313, 10);
            this.sendButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 3);
            this.sendButton.MinimumSize = new System.Drawing.Size(74, 23);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new System.Drawing.Size(74, 23);
            this.sendButton.TabIndex = 14;
            this.sendButton.Tag = "";
            this.sendButton.Text = "Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // openInaPLiteButton
            // 
            this.openInaPLiteButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.openInaPLiteButton.AutoSize = true;
            this.openInaPLiteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.openInaPLiteButton.Location = new System.Drawing.Point(169, 10);
            this.openInaPLiteButton.Margin = new System.Windows.Forms.Padding(2, 5, 2, 3);
            this.openInaPLiteButton.MinimumSize = new System.Drawing.Size(140, 23);
            this.openInaPLiteButton.Name = "openInaPLiteButton";
            this.openInaPLiteButton.Size = new System.Drawing.Size(140, 23);
            this.openInaPLiteButton.TabIndex = 15;
            this.openInaPLiteButton.Text = "Open in rensaLio Lite";
            this.openInaPLiteButton.UseVisualStyleBackColor = true;
            this.openInaPLiteButton.Click += new System.EventHandler(this.openInaPLiteButton_Click);
            // 
            // dividerGroupBox
            // 
            this.dividerGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTableLayoutPanel.SetColumnSpan(this.dividerGroupBox, 3);
            this.dividerGroupBox.Location = new System.Drawing.Point(52, 199);
            this.dividerGroupBox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dividerGroupBox.Name = "dividerGroupBox";
            this.dividerGroupBox.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dividerGroupBox.Size = new System.Drawing.Size(440, 1);
            this.dividerGroupBox.TabIndex = 14;
            this.dividerGroupBox.TabStop = false;
            // 
            // SendToApLiteWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(502, 257);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.Name = "SendToApLiteWindow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Send to rensaLio Lite";
            this.Load += new System.EventHandler(this.SendToApLite_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.topPicLabelPanel.ResumeLayout(false);
            this.topPicLabelPanel.PerformLayout();
            this.splashImageTopflowLayoutPanel.ResumeLayout(false);
            this.splashImageTopflowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.importIconPictureBox)).EndInit();
            this.statusFlowLayoutPanel.ResumeLayout(false);
            this.statusFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.lastButtonsFlowLayoutPanel.ResumeLayout(false);
            this.lastButtonsFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void SendToApLite_Load(object sender, EventArgs e)
        {
            // The full string is shown unchanged, so a path such as C:\a\b.pptx appears whole
            // rather than as just b.pptx.
            presentationTitleTextBox.Text = pptFileToConvert;
        }
    }
}
