namespace WelteVan.Lite
{
    partial class aGAlert
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.showWindowTimer = new System.Windows.Forms.Timer(this.components);
            this.mainPanel = new AGPanel();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.arrowUpPictureBox = new System.Windows.Forms.PictureBox();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.browserStatusStrip = new System.Windows.Forms.StatusStrip();
            this.statusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.cancelToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainPanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.arrowUpPictureBox)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.browserStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // showWindowTimer
            // 
            this.showWindowTimer.Interval = 10;
            this.showWindowTimer.Tick += new System.EventHandler(this.showWindowTimer_Tick);
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.mainPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainPanel.Controls.Add(this.headerPanel);
            this.mainPanel.Controls.Add(this.bottomPanel);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(1, 1);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Padding = new System.Windows.Forms.Padding(1);
            this.mainPanel.Size = new System.Drawing.Size(297, 316);
            this.mainPanel.TabIndex = 1;
            this.mainPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainPanel_MouseDown);
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.headerPanel.Controls.Add(this.arrowUpPictureBox);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(1, 1);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(295, 24);
            this.headerPanel.TabIndex = 10;
            // 
            // arrowUpPictureBox
            // 
            this.arrowUpPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.arrowUpPictureBox.Image = global::WelteVan.Lite.Properties.Resources.cross_btn;
            this.arrowUpPictureBox.Location = new System.Drawing.Point(276, 5);
            this.arrowUpPictureBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.arrowUpPictureBox.Name = "arrowUpPictureBox";
            this.arrowUpPictureBox.Size = new System.Drawing.Size(14, 16);
            this.arrowUpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.arrowUpPictureBox.TabIndex = 29;
            this.arrowUpPictureBox.TabStop = false;
            this.arrowUpPictureBox.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bottomPanel.Controls.Add(this.browserStatusStrip);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(1, 280);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(295, 35);
            this.bottomPanel.TabIndex = 13;
            // 
            // browserStatusStrip
            // 
            this.browserStatusStrip.AutoSize = false;
            this.browserStatusStrip.BackColor = System.Drawing.Color.Transparent;
            this.browserStatusStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.browserStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripStatusLabel,
            this.statusToolStripProgressBar,
            this.cancelToolStripStatusLabel});
            this.browserStatusStrip.Location = new System.Drawing.Point(0, 0);
            this.browserStatusStrip.Name = "browserStatusStrip";
            this.browserStatusStrip.ShowItemToolTips = true;
            this.browserStatusStrip.Size = new System.Drawing.Size(295, 23);
            this.browserStatusStrip.SizingGrip = false;
            this.browserStatusStrip.TabIndex = 14;
            this.browserStatusStrip.Visible = false;
            // 
            // statusToolStripStatusLabel
            // 
            this.statusToolStripStatusLabel.Name = "statusToolStripStatusLabel";
            this.statusToolStripStatusLabel.Size = new System.Drawing.Size(114, 18);
            this.statusToolStripStatusLabel.Spring = true;
            this.statusToolStripStatusLabel.Text = "Done";
            this.statusToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.statusToolStripStatusLabel.Click += new System.EventHandler(this.statusToolStripStatusLabel_Click);
            // 
            // statusToolStripProgressBar
            // 
            this.statusToolStripProgressBar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.statusToolStripProgressBar.Name = "statusToolStripProgressBar";
            this.statusToolStripProgressBar.Size = new System.Drawing.Size(100, 17);
            this.statusToolStripProgressBar.Step = 1;
            this.statusToolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.statusToolStripProgressBar.Visible = false;
            // 
            // cancelToolStripStatusLabel
            // 
            this.cancelToolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cancelToolStripStatusLabel.Name = "cancelToolStripStatusLabel";
            this.cancelToolStripStatusLabel.Size = new System.Drawing.Size(33, 18);
            this.cancelToolStripStatusLabel.Text = "Close";
            this.cancelToolStripStatusLabel.MouseEnter += new System.EventHandler(this.cancelToolStripStatusLabel_MouseEnter);
            this.cancelToolStripStatusLabel.MouseLeave += new System.EventHandler(this.cancelToolStripStatusLabel_MouseLeave);
            this.cancelToolStripStatusLabel.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // aGAlert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(299, 318);
            this.Controls.Add(this.mainPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "aGAlert";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "aGAlert";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.aGAlert_Load);
            this.mainPanel.ResumeLayout(false);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.arrowUpPictureBox)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.browserStatusStrip.ResumeLayout(false);
            this.browserStatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Timer showWindowTimer;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.StatusStrip browserStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusToolStripStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar statusToolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel cancelToolStripStatusLabel;
        private System.Windows.Forms.WebBrowser contentBrowser;
        private AGPanel mainPanel;
        private System.Windows.Forms.PictureBox arrowUpPictureBox;
    }
}
