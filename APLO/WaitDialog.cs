using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// Small borderless window asking the user to wait while the alert window works.
    /// </summary>
    public partial class WaitDialog : Form
    {
        /// <summary>
        /// When set, the dialog tells that the updates are being looked for.
        /// </summary>
        public bool messageChange;

        private Label messageLabel;

        public WaitDialog()
        {
            messageLabel = new Label();
            messageLabel.Dock = DockStyle.Fill;
            messageLabel.TextAlign = ContentAlignment.MiddleCenter;
            messageLabel.Font = new Font("Tahoma", 8.25F);
            messageLabel.Text = "Please wait...";
            Controls.Add(messageLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // With no control box there is no title-bar close button; code closes the dialog
            // through ShouldCloseNow.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220, 60);
            Text = "rensaLio Lite";
            Shown += WaitDialog_Shown;
        }

        private void WaitDialog_Shown(object sender, System.EventArgs e)
        {
            // messageChange is read once, when the dialog is first shown, so it must be set before
            // Show; a later change leaves "Please wait..." in place.
            if (messageChange)
            {
                messageLabel.Text = "Checking for updates, please wait...";
            }
        }
    }
}
