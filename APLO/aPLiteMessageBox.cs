/*
 * Shows a message with a system icon and Yes and No buttons, plus Yes to All and No to All when
 * asked for. The constructor builds the controls, then fills in title, text and icon and picks
 * which buttons show. Every button click goes through Answer, which first raises
 * MessageResponseEvent with the exact answer and then sets the form's DialogResult to plain Yes or
 * No, which closes the form when it was shown with ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// Message box of rensaLio Lite with the Yes, Yes to All, No and No to All answers
    /// </summary>
    public class aPLiteMessageBox : Form
    {
        #region Public Enums and Delegates

        /// <summary>
        /// Icon shown beside the message
        /// </summary>
        public enum MessageStyle
        {
            Information,
            Question,
            Warning,
            Error
        }

        /// <summary>
        /// Buttons shown under the message
        /// </summary>
        public enum MessageButtons
        {
            YesNo,
            YesYesToAllNoNoYoAll
        }

        /// <summary>
        /// Answer of the user
        /// </summary>
        public enum MessageResult
        {
            Yes,
            YesAll,
            No,
            NoAll,
            Cancel
        }

        public delegate void MessageResponse(MessageResult result);

        #endregion

        #region Instance Variables
        private MessageResponse messageResponseHandler;
        private PictureBox iconPictureBox;
        private Label messageLabel;
        private FlowLayoutPanel buttonsFlowLayoutPanel;
        private Button yesButton;
        private Button yesAllButton;
        private Button noButton;
        private Button noAllButton;
        #endregion

        #region Constructor
        public aPLiteMessageBox(string title, string message, MessageStyle style, MessageButtons buttons)
        {
            // Must run first: the controls used below are null until it creates them.
            InitializeComponent();
            this.Text = title;
            messageLabel.Text = message;
            switch (style)
            {
                case MessageStyle.Question:
                    iconPictureBox.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageStyle.Warning:
                    iconPictureBox.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageStyle.Error:
                    iconPictureBox.Image = SystemIcons.Error.ToBitmap();
                    break;
                // Covers Information and any value outside the enum.
                default:
                    iconPictureBox.Image = SystemIcons.Information.ToBitmap();
                    break;
            }
            // Only YesYesToAllNoNoYoAll shows the two "all" buttons; with YesNo the flow panel
            // skips the hidden ones, so Yes and No sit side by side.
            yesAllButton.Visible = noAllButton.Visible = (buttons == MessageButtons.YesYesToAllNoNoYoAll);
        }
        #endregion

        #region Public Events and Properties

        /// <summary>
        /// Raised with the answer of the user
        /// </summary>
        public event MessageResponse MessageResponseEvent
        {
            add { messageResponseHandler += value; }
            remove { messageResponseHandler -= value; }
        }

        /// <summary>
        /// Sets the message shown
        /// </summary>
        public string SetMessageText
        {
            // Write-only; lets the caller change the text after construction.
            set { messageLabel.Text = value; }
        }

        #endregion

        #region Private Functions & Methods

        /// <summary>
        /// The event fires before DialogResult is set, so handlers run while the dialog is still
        /// open. DialogResult keeps only Yes or No: clicking "No to All" raises NoAll, then sets
        /// DialogResult.No, so a caller that needs the "all" part must subscribe to the event.
        /// </summary>
        private void Answer(MessageResult result, DialogResult dialogResult)
        {
            // With no subscriber the delegate field is null.
            if (messageResponseHandler != null)
            {
                messageResponseHandler(result);
            }
            this.DialogResult = dialogResult;
        }

        private void yesButton_Click(object sender, EventArgs e)
        {
            Answer(MessageResult.Yes, DialogResult.Yes);
        }

        private void yesAllButton_Click(object sender, EventArgs e)
        {
            Answer(MessageResult.YesAll, DialogResult.Yes);
        }

        private void noButton_Click(object sender, EventArgs e)
        {
            Answer(MessageResult.No, DialogResult.No);
        }

        private void noAllButton_Click(object sender, EventArgs e)
        {
            Answer(MessageResult.NoAll, DialogResult.No);
        }

        /// <summary>
        /// Places the icon at the left, the message to its right and the buttons in a row below, in
        /// the order Yes, Yes to All, No, No to All.
        /// </summary>
        private void InitializeComponent()
        {
            this.iconPictureBox = new PictureBox();
            this.messageLabel = new Label();
            this.buttonsFlowLayoutPanel = new FlowLayoutPanel();
            this.yesButton = new Button();
            this.yesAllButton = new Button();
            this.noButton = new Button();
            this.noAllButton = new Button();
            this.SuspendLayout();
            // iconPictureBox
            this.iconPictureBox.Location = new Point(12, 14);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new Size(32, 32);
            this.iconPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            // messageLabel
            this.messageLabel.Location = new Point(56, 14);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(330, 48);
            // buttons
            this.yesButton.Name = "yesButton";
            this.yesButton.Text = "Yes";
            this.yesButton.Size = new Size(80, 23);
            this.yesButton.Click += new EventHandler(this.yesButton_Click);
            this.yesAllButton.Name = "yesAllButton";
            this.yesAllButton.Text = "Yes to All";
            this.yesAllButton.Size = new Size(80, 23);
            this.yesAllButton.Click += new EventHandler(this.yesAllButton_Click);
            this.noButton.Name = "noButton";
            this.noButton.Text = "No";
            this.noButton.Size = new Size(80, 23);
            this.noButton.Click += new EventHandler(this.noButton_Click);
            this.noAllButton.Name = "noAllButton";
            this.noAllButton.Text = "No to All";
            this.noAllButton.Size = new Size(80, 23);
            this.noAllButton.Click += new EventHandler(this.noAllButton_Click);
            // buttonsFlowLayoutPanel
            this.buttonsFlowLayoutPanel.Controls.Add(this.yesButton);
            this.buttonsFlowLayoutPanel.Controls.Add(this.yesAllButton);
            this.buttonsFlowLayoutPanel.Controls.Add(this.noButton);
            this.buttonsFlowLayoutPanel.Controls.Add(this.noAllButton);
            this.buttonsFlowLayoutPanel.Location = new Point(20, 70);
            this.buttonsFlowLayoutPanel.Name = "buttonsFlowLayoutPanel";
            this.buttonsFlowLayoutPanel.Size = new Size(370, 30);
            // aPLiteMessageBox
            this.ClientSize = new Size(400, 108);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.buttonsFlowLayoutPanel);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aPLiteMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
