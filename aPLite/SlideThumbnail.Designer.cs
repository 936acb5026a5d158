namespace WelteVan.Lite
{
    partial class SlideThumbnail
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new WelteVan.Lite.AGTableLayout();
            this.slideBgPanel = new System.Windows.Forms.Panel();
            this.slidePictureBox = new System.Windows.Forms.PictureBox();
            this.bottomTableLayoutPanel = new WelteVan.Lite.AGTableLayout();
            this.durationLabel = new System.Windows.Forms.Label();
            this.firstLabel = new System.Windows.Forms.PictureBox();
            this.secondLabel = new System.Windows.Forms.PictureBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.slideBgPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slidePictureBox)).BeginInit();
            this.bottomTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.LightGray;
            this.mainTableLayoutPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainTableLayoutPanel.ColumnCount = 3;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.10101F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 89.89899F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.mainTableLayoutPanel.Controls.Add(this.slideBgPanel, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.bottomTableLayoutPanel, 1, 1);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(1);
            this.mainTableLayoutPanel.RowCount = 2;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 84.03362F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15.96639F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(147, 121);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // slideBgPanel
            // 
            this.slideBgPanel.AutoSize = true;
            this.slideBgPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.slideBgPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.slideBgPanel.BackgroundImage = global::WelteVan.Lite.Properties.Resources.dark_grey_shade;
            this.slideBgPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.slideBgPanel.Controls.Add(this.slidePictureBox);
            this.slideBgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slideBgPanel.Location = new System.Drawing.Point(18, 4);
            this.slideBgPanel.Name = "slideBgPanel";
            this.slideBgPanel.Size = new System.Drawing.Size(124, 94);
            this.slideBgPanel.TabIndex = 1;
            // 
            // slidePictureBox
            // 
            this.slidePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slidePictureBox.Image = global::WelteVan.Lite.Properties.Resources.slide4;
            this.slidePictureBox.ImageLocation = "";
            this.slidePictureBox.Location = new System.Drawing.Point(0, 0);
            this.slidePictureBox.Name = "slidePictureBox";
            this.slidePictureBox.Size = new System.Drawing.Size(124, 94);
            this.slidePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.slidePictureBox.TabIndex = 0;
            this.slidePictureBox.TabStop = false;
            this.slidePictureBox.MouseLeave += new System.EventHandler(this.slideImagePanel_MouseLeave);
            this.slidePictureBox.Click += new System.EventHandler(this.slideImagePanel_Click);
            this.slidePictureBox.MouseHover += new System.EventHandler(this.slidePictureBox_MouseHover);
            this.slidePictureBox.MouseEnter += new System.EventHandler(this.slideImagePanel_MouseEnter);
            // 
            // bottomTableLayoutPanel
            // 
            this.bottomTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.bottomTableLayoutPanel.ColumnCount = 3;
            this.bottomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.bottomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.bottomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.bottomTableLayoutPanel.Controls.Add(this.durationLabel, 2, 0);
            this.bottomTableLayoutPanel.Controls.Add(this.firstLabel, 0, 0);
            this.bottomTableLayoutPanel.Controls.Add(this.secondLabel, 1, 0);
            this.bottomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomTableLayoutPanel.Location = new System.Drawing.Point(18, 104);
            this.bottomTableLayoutPanel.Name = "bottomTableLayoutPanel";
            this.bottomTableLayoutPanel.RowCount = 1;
            this.bottomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.bottomTableLayoutPanel.Size = new System.Drawing.Size(124, 13);
            this.bottomTableLayoutPanel.TabIndex = 4;
            // 
            // durationLabel
            // 
            this.durationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.durationLabel.AutoEllipsis = true;
            this.durationLabel.AutoSize = true;
            this.durationLabel.Location = new System.Drawing.Point(92, 0);
            this.durationLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.Size = new System.Drawing.Size(29, 13);
            this.durationLabel.TabIndex = 12;
            this.durationLabel.Text = "3:05";
            this.durationLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // firstLabel
            // 
            this.firstLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.firstLabel.Image = global::WelteVan.Lite.Properties.Resources.audio;
            this.firstLabel.Location = new System.Drawing.Point(3, 0);
            this.firstLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.firstLabel.Name = "firstLabel";
            this.firstLabel.Size = new System.Drawing.Size(16, 16);
            this.firstLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.firstLabel.TabIndex = 0;
            this.firstLabel.TabStop = false;
            this.firstLabel.Visible = false;
            // 
            // secondLabel
            // 
            this.secondLabel.Image = global::WelteVan.Lite.Properties.Resources.animated;
            this.secondLabel.Location = new System.Drawing.Point(25, 0);
            this.secondLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.secondLabel.Name = "secondLabel";
            this.secondLabel.Size = new System.Drawing.Size(16, 16);
            this.secondLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.secondLabel.TabIndex = 1;
            this.secondLabel.TabStop = false;
            this.secondLabel.Visible = false;
            // 
            // SlideThumbnail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SlideThumbnail";
            this.Size = new System.Drawing.Size(147, 121);
            this.Load += new System.EventHandler(this.SlideThumbnail_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SlideThumbnail_Paint);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.slideBgPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.slidePictureBox)).EndInit();
            this.bottomTableLayoutPanel.ResumeLayout(false);
            this.bottomTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.firstLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

       internal System.Windows.Forms.PictureBox slidePictureBox;


        #region Private Member Variables
        private System.ComponentModel.IContainer components = null;
        private AGTableLayout mainTableLayoutPanel;
        private System.Windows.Forms.Panel slideBgPanel;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.PictureBox firstLabel;
        private AGTableLayout bottomTableLayoutPanel;
        private System.Windows.Forms.PictureBox secondLabel;
        #endregion

        #endregion
    }
}
