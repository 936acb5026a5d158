/*
 * Builds a borderless window, centered and kept above other windows, that shows the product name
 * over a stretched background image, with a loading line along its bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// The splash screen shown while rensaLio Lite starts.
    /// </summary>
    public class SplashScreen : Form
    {
        private Label productLabel;
        private Label loadingLabel;

        public SplashScreen()
        {
            this.productLabel = new Label();
            this.loadingLabel = new Label();
            // productLabel
            this.productLabel.Dock = DockStyle.Fill;
            this.productLabel.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            this.productLabel.Text = "rensaLio Lite";
            this.productLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.productLabel.BackColor = Color.Transparent;
            // loadingLabel
            this.loadingLabel.Dock = DockStyle.Bottom;
            this.loadingLabel.Font = new Font("Tahoma", 8.25F);
            this.loadingLabel.Text = "Loading...";
            this.loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
            // Transparent backgrounds on both labels let the background image show through them.
            this.loadingLabel.BackColor = Color.Transparent;
            // SplashScreen
            this.BackgroundImage = global::WelteVan.Lite.Properties.Resources.Splash_Installer;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BackColor = Color.White;
            this.ClientSize = new Size(360, 200);
            // productLabel is added first, so it sits at the front of the control order. Docking
            // lays out later controls first, so loadingLabel takes the bottom strip and
            // productLabel fills the space left above it.
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.loadingLabel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "rensaLio Lite";
            this.TopMost = true;
        }
    }
}
