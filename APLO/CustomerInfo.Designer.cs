namespace WelteVan.Lite
{
    partial class CustomerInfo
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerInfo));
            this.Button = new System.Windows.Forms.Button();
            this.mainTableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.footerPanel = new System.Windows.Forms.Panel();
            this.dividerGroupBox = new System.Windows.Forms.GroupBox();
            this.bodyPanel = new System.Windows.Forms.Panel();
            this.noButton = new System.Windows.Forms.RadioButton();
            this.yesButton = new System.Windows.Forms.RadioButton();
            this.firstPanelThirdLabel = new System.Windows.Forms.Label();
            this.firstPanelFirstLabel = new System.Windows.Forms.Label();
            this.firstPanelHeaderLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel = new AGTableLayout();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.separator = new System.Windows.Forms.Label();
            this.oKButton = new System.Windows.Forms.Button();
            this.firstLabel = new System.Windows.Forms.Label();
            this.secondLabel = new System.Windows.Forms.Label();
            this.thirdLabel = new System.Windows.Forms.Label();
            this.noRadioOptionButton = new System.Windows.Forms.RadioButton();
            this.yesRadioOptionButton = new System.Windows.Forms.RadioButton();
            this.mainTableLayoutPanel1.SuspendLayout();
            this.footerPanel.SuspendLayout();
            this.bodyPanel.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button
            // 
            this.Button.AutoSize = true;
            this.Button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button.Location = new System.Drawing.Point(564, 8);
            this.Button.MinimumSize = new System.Drawing.Size(75, 23);
            this.Button.Name = "Button";
            this.Button.Size = new System.Drawing.Size(75, 23);
            this.Button.TabIndex = 3;
            this.Button.Text = "OK";
            this.Button.UseVisualStyleBackColor = true;
            this.Button.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // mainTableLayoutPanel1
            // 
            this.mainTableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTableLayoutPanel1.BackgroundImage = global::WelteVan.Lite.Properties.Resources.ap_bge_new2;
            this.mainTableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.mainTableLayoutPanel1.ColumnCount = 1;
            this.mainTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel1.Controls.Add(this.footerPanel, 0, 2);
            this.mainTableLayoutPanel1.Controls.Add(this.bodyPanel, 0, 1);
            this.mainTableLayoutPanel1.Location = new System.Drawing.Point(654, 0);
            this.mainTableLayoutPanel1.Name = "mainTableLayoutPanel1";
            this.mainTableLayoutPanel1.RowCount = 3;
            this.mainTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.85714F));
            this.mainTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 77.14286F));
            this.mainTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.mainTableLayoutPanel1.Size = new System.Drawing.Size(10, 10);
            this.mainTableLayoutPanel1.TabIndex = 1;
            // 
            // footerPanel
            // 
            this.footerPanel.AutoSize = true;
            this.footerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.footerPanel.BackColor = System.Drawing.Color.Transparent;
            this.footerPanel.Controls.Add(this.dividerGroupBox);
            this.footerPanel.Controls.Add(this.Button);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footerPanel.Location = new System.Drawing.Point(3, -31);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(4, 39);
            this.footerPanel.TabIndex = 0;
            this.footerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.footerPanel_Paint);
            // 
            // dividerGroupBox
            // 
            this.dividerGroupBox.Location = new System.Drawing.Point(46, 2);
            this.dividerGroupBox.Name = "dividerGroupBox";
            this.dividerGroupBox.Size = new System.Drawing.Size(593, 2);
            this.dividerGroupBox.TabIndex = 4;
            this.dividerGroupBox.TabStop = false;
            // 
            // bodyPanel
            // 
            this.bodyPanel.AutoSize = true;
            this.bodyPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bodyPanel.BackColor = System.Drawing.Color.Transparent;
            this.bodyPanel.Controls.Add(this.noButton);
            this.bodyPanel.Controls.Add(this.yesButton);
            this.bodyPanel.Controls.Add(this.firstPanelThirdLabel);
            this.bodyPanel.Controls.Add(this.firstPanelFirstLabel);
            this.bodyPanel.Controls.Add(this.firstPanelHeaderLabel);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(3, -4);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Size = new System.Drawing.Size(4, 1);
            this.bodyPanel.TabIndex = 2;
            // 
            // noButton
            // 
            this.noButton.AutoSize = true;
            this.noButton.Location = new System.Drawing.Point(44, 246);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(380, 17);
            this.noButton.TabIndex = 2;
            this.noButton.Text = "No, I do not want rensaLio Lite to collect any information at this time.";
            this.noButton.UseVisualStyleBackColor = true;
            // 
            // yesButton
            // 
            this.yesButton.AutoSize = true;
            this.yesButton.Checked = true;
            this.yesButton.Location = new System.Drawing.Point(44, 223);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(394, 17);
            this.yesButton.TabIndex = 1;
            this.yesButton.TabStop = true;
            this.yesButton.Text = "Yes, I agree to let rensaLio Lite collect presentation specific information.";
            this.yesButton.UseVisualStyleBackColor = true;
            // 
            // firstPanelThirdLabel
            // 
            this.firstPanelThirdLabel.AutoEllipsis = true;
            this.firstPanelThirdLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstPanelThirdLabel.Location = new System.Drawing.Point(41, 181);
            this.firstPanelThirdLabel.Name = "firstPanelThirdLabel";
            this.firstPanelThirdLabel.Size = new System.Drawing.Size(579, 39);
            this.firstPanelThirdLabel.TabIndex = 6;
            this.firstPanelThirdLabel.Text = "You can stop participating in this program at any time by accessing this option box in rensaLio Lite's Help menu and selecting 'Customer Experience Program' menu option.";
            // 
            // firstPanelFirstLabel
            // 
            this.firstPanelFirstLabel.AutoEllipsis = true;
            this.firstPanelFirstLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstPanelFirstLabel.Location = new System.Drawing.Point(41, 116);
            this.firstPanelFirstLabel.Name = "firstPanelFirstLabel";
            this.firstPanelFirstLabel.Size = new System.Drawing.Size(579, 59);
            this.firstPanelFirstLabel.TabIndex = 5;
            this.firstPanelFirstLabel.Text = resources.GetString("firstPanelFirstLabel.Text");
            // 
            // firstPanelHeaderLabel
            // 
            this.firstPanelHeaderLabel.AutoEllipsis = true;
            this.firstPanelHeaderLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstPanelHeaderLabel.Location = new System.Drawing.Point(41, 39);
            this.firstPanelHeaderLabel.Name = "firstPanelHeaderLabel";
            this.firstPanelHeaderLabel.Size = new System.Drawing.Size(579, 77);
            this.firstPanelHeaderLabel.TabIndex = 4;
            this.firstPanelHeaderLabel.Text = resources.GetString("firstPanelHeaderLabel.Text");
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.AutoSize = true;
            this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTableLayoutPanel.BackgroundImage = global::WelteVan.Lite.Properties.Resources.ap_bge_new2;
            this.mainTableLayoutPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.Controls.Add(this.bottomPanel, 0, 6);
            this.mainTableLayoutPanel.Controls.Add(this.firstLabel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.secondLabel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.thirdLabel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.noRadioOptionButton, 0, 5);
            this.mainTableLayoutPanel.Controls.Add(this.yesRadioOptionButton, 0, 4);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 7;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 119F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(665, 429);
            this.mainTableLayoutPanel.TabIndex = 2;
            // 
            // bottomPanel
            // 
            this.bottomPanel.AutoSize = true;
            this.bottomPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.bottomPanel.Controls.Add(this.separator);
            this.bottomPanel.Controls.Add(this.oKButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(3, 379);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(659, 47);
            this.bottomPanel.TabIndex = 10;
            // 
            // separator
            // 
            this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator.Location = new System.Drawing.Point(27, 0);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(620, 2);
            this.separator.TabIndex = 4;
            // 
            // oKButton
            // 
            this.oKButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.oKButton.AutoSize = true;
            this.oKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.oKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.oKButton.Location = new System.Drawing.Point(564, 11);
            this.oKButton.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.oKButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.TabIndex = 3;
            this.oKButton.Text = "OK";
            this.oKButton.UseVisualStyleBackColor = true;
            this.oKButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // firstLabel
            // 
            this.firstLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.firstLabel.AutoEllipsis = true;
            this.firstLabel.AutoSize = true;
            this.firstLabel.BackColor = System.Drawing.Color.Transparent;
            this.firstLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstLabel.Location = new System.Drawing.Point(30, 125);
            this.firstLabel.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.firstLabel.Name = "firstLabel";
            this.firstLabel.Size = new System.Drawing.Size(605, 65);
            this.firstLabel.TabIndex = 5;
            this.firstLabel.Text = resources.GetString("firstLabel.Text");
            // 
            // secondLabel
            // 
            this.secondLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.secondLabel.AutoEllipsis = true;
            this.secondLabel.AutoSize = true;
            this.secondLabel.BackColor = System.Drawing.Color.Transparent;
            this.secondLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondLabel.Location = new System.Drawing.Point(30, 205);
            this.secondLabel.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.secondLabel.Name = "secondLabel";
            this.secondLabel.Size = new System.Drawing.Size(605, 52);
            this.secondLabel.TabIndex = 6;
            this.secondLabel.Text = resources.GetString("secondLabel.Text");
            // 
            // thirdLabel
            // 
            this.thirdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.thirdLabel.AutoEllipsis = true;
            this.thirdLabel.AutoSize = true;
            this.thirdLabel.BackColor = System.Drawing.Color.Transparent;
            this.thirdLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thirdLabel.Location = new System.Drawing.Point(30, 273);
            this.thirdLabel.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.thirdLabel.Name = "thirdLabel";
            this.thirdLabel.Size = new System.Drawing.Size(605, 26);
            this.thirdLabel.TabIndex = 7;
            this.thirdLabel.Text = "You can stop participating in this program at any time by accessing this option box in rensaLio Lite's Help menu and selecting 'Customer Experience Program' menu option.";
            // 
            // noRadioOptionButton
            // 
            this.noRadioOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.noRadioOptionButton.AutoSize = true;
            this.noRadioOptionButton.BackColor = System.Drawing.Color.Transparent;
            this.noRadioOptionButton.Location = new System.Drawing.Point(30, 340);
            this.noRadioOptionButton.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.noRadioOptionButton.Name = "noRadioOptionButton";
            this.noRadioOptionButton.Size = new System.Drawing.Size(632, 17);
            this.noRadioOptionButton.TabIndex = 8;
            this.noRadioOptionButton.Text = "No, I do not want rensaLio Lite to collect any information at this time.";
            this.noRadioOptionButton.UseVisualStyleBackColor = false;
            // 
            // yesRadioOptionButton
            // 
            this.yesRadioOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.yesRadioOptionButton.AutoSize = true;
            this.yesRadioOptionButton.BackColor = System.Drawing.Color.Transparent;
            this.yesRadioOptionButton.Checked = true;
            this.yesRadioOptionButton.Location = new System.Drawing.Point(30, 313);
            this.yesRadioOptionButton.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.yesRadioOptionButton.Name = "yesRadioOptionButton";
            this.yesRadioOptionButton.Size = new System.Drawing.Size(632, 17);
            this.yesRadioOptionButton.TabIndex = 9;
            this.yesRadioOptionButton.TabStop = true;
            this.yesRadioOptionButton.Text = "Yes, I agree to let rensaLio Lite collect presentation specific information.";
            this.yesRadioOptionButton.UseVisualStyleBackColor = false;
            // 
            // CustomerInfo
            // 
            this.AcceptButton = this.Button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Button;
            this.ClientSize = new System.Drawing.Size(665, 429);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.mainTableLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CustomerInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "rensaLio Lite's Customer Experience Program";
            this.Load += new System.EventHandler(this.CustomerInfo_Load);
            this.mainTableLayoutPanel1.ResumeLayout(false);
            this.mainTableLayoutPanel1.PerformLayout();
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel1;
        private System.Windows.Forms.Panel footerPanel;
        private System.Windows.Forms.GroupBox dividerGroupBox;
        private System.Windows.Forms.Button Button;
        private System.Windows.Forms.Panel bodyPanel;
        private System.Windows.Forms.RadioButton yesButton;
        private System.Windows.Forms.Label firstPanelThirdLabel;
        private System.Windows.Forms.Label firstPanelFirstLabel;
        private System.Windows.Forms.Label firstPanelHeaderLabel;
        private System.Windows.Forms.RadioButton noButton;
        private AGTableLayout mainTableLayoutPanel;
        private System.Windows.Forms.Label firstLabel;
        private System.Windows.Forms.Label secondLabel;
        private System.Windows.Forms.Label thirdLabel;
        private System.Windows.Forms.RadioButton noRadioOptionButton;
        private System.Windows.Forms.RadioButton yesRadioOptionButton;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button oKButton;
        private System.Windows.Forms.Label separator;
    }
}
