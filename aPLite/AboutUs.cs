/*
 * Shows a fixed-size About dialog with a logo, the product name, a description and the running
 * assembly's version; OK closes it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// The About dialog of rensaLio Lite: product name and version.
    /// </summary>
    public class AboutUs : Form
    {
        private PictureBox logoPictureBox;
        private Label productLabel;
        private Label versionLabel;
        private Label descriptionLabel;
        private Button okButton;

        public AboutUs()
        {
            InitializeComponent();
            // The version is read from the executing assembly at run time.
            versionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.logoPictureBox = new PictureBox();
            this.productLabel = new Label();
            this.versionLabel = new Label();
            this.descriptionLabel = new Label();
            this.okButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // logoPictureBox
            this.logoPictureBox.Image = global::WelteVan.Lite.Properties.Resources.Splash_Installer;
            this.logoPictureBox.Location = new Point(12, 12);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new Size(64, 64);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            // productLabel
            this.productLabel.AutoSize = true;
            this.productLabel.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.productLabel.Location = new Point(90, 14);
            this.productLabel.Name = "productLabel";
            this.productLabel.Text = "rensaLio Lite";
            // versionLabel
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new Point(92, 42);
            this.versionLabel.Name = "versionLabel";
            // descriptionLabel
            this.descriptionLabel.Location = new Point(92, 64);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new Size(280, 48);
            this.descriptionLabel.Text = "Converts your PowerPoint presentations to Flash and shares them online.";
            // okButton
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(297, 120);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // AboutUs
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(384, 155);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.okButton);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutUs";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About rensaLio Lite";
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
