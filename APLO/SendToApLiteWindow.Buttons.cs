/*
 * Converts one PowerPoint file into a project folder under a chosen output folder, then enters the
 * project in the solution file. OnLoad creates commonFields and fills the save path, and Send
 * needs that object, so the window must load first. Send wires a fresh ConvertPowerPoint to a
 * hidden Import form whose status delegate points back here. The conversion then runs on a
 * background STA thread. Two callbacks fill conversionResult and presentationInfo during the
 * conversion, and SendFinished reads them on the UI thread once StartConversion returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// The buttons of the Send to rensaLio Lite window: Change picks the folder the project is saved at,
    /// Send converts the presentation into a rensaLio Lite project there (as the Import window does)
    /// and enters it in Lite's solution.xml, Open in rensaLio Lite brings Lite up, Close closes.
    /// </summary>
    public partial class SendToApLiteWindow
    {
        /// <summary>
        /// Handles are passed as int here. FindWindow gets 0 as its class name, so it matches a
        /// window by its title alone.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(int lpClassName, String lpWindowName);
        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(int hWnd);
        [DllImport("user32.dll")]
        private static extern bool IsIconic(int hWnd);
        [DllImport("user32.dll")]
        private static extern int ShowWindow(int hWnd, int nCmdWindow);
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Stays null until OnLoad runs. Send, SendFinished and the Open button all dereference it.
        /// </summary>
        private Common commonFields;
        private ConvertPowerPoint convertObject;
        /// <summary>
        /// Holds "" until ConversionCompleteEvent fires. "Complete" means success, and any other
        /// text is the message shown on failure.
        /// </summary>
        private string conversionResult = "";
        /// <summary>
        /// Holds the text reported under "presentationinfo", which SendFinished passes on to
        /// Import.AddProjectToSolutionFile.
        /// </summary>
        private string presentationInfo = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            commonFields = new Common();
            commonFields.GetDefaultSettings(true);
            saveTextBox.Text = commonFields.DefaultProjectsPath;
        }

        private void changeButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = saveTextBox.Text;
            // Cancelling the dialog leaves the current path unchanged.
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                saveTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // ConvertPowerPoint reports its status to an Import window: this window shows what it reports
            Import statusSource = new Import();
            statusSource.updateStatusObject = new Import.UpdateStatus(UpdateStatusMethod);
            // Reading Handle makes the hidden Import form create its window handle without being
            // shown. Invoke and BeginInvoke on a control need that handle.
            IntPtr statusSourceHandle = statusSource.Handle;
            // Clears the previous send's results so that a stale "Complete" or message cannot be
            // read by this send's SendFinished.
            conversionResult = "";
            presentationInfo = "";
            convertObject = new ConvertPowerPoint(statusSource);
            convertObject.SetCommonFieldsObject = commonFields;
            convertObject.ConversionCompleteEvent += new ConvertPowerPoint.ConversionComplete(convertObject_ConversionCompleteEvent);
            convertObject.PowerPointFilePath = pptFileToConvert;
            convertObject.OutPutPath = saveTextBox.Text;
            // The folder is named after the file, for example "C:\talks\Q1 plan.pptx" gives "Q1
            // plan".
            convertObject.PresentationFolderName = Path.GetFileNameWithoutExtension(pptFileToConvert);
            convertObject.PresentationTitle = presentationTitleTextBox.Text;
            // Both buttons stay disabled until SendFinished, so no second send can replace
            // convertObject while the thread is still using it.
            sendButton.Enabled = changeButton.Enabled = false;
            pictureBox.Image = Properties.Resources.animated;
            Thread sendThread = new Thread(new ThreadStart(SendPresentation));
            sendThread.IsBackground = true;
            // The apartment state can only be set before Start.
            sendThread.SetApartmentState(ApartmentState.STA);
            sendThread.Start();
        }

        private void SendPresentation()
        {
            // Blocks this background thread until the conversion returns. If
            // ConversionCompleteEvent was not raised by then, conversionResult is still "", and
            // SendFinished shows the cross but keeps the last status text.
            convertObject.StartConversion();
            // Marshals back to the UI thread, because SendFinished changes controls.
            this.BeginInvoke(new MethodInvoker(SendFinished));
        }

        private void SendFinished()
        {
            if (conversionResult == "Complete")
            {
                // Uses the output path captured at send time, while the title is read from the
                // text box as it is now.
                Import.AddProjectToSolutionFile(commonFields, presentationInfo, convertObject.OutPutPath, presentationTitleTextBox.Text);
                pictureBox.Image = Properties.Resources.right_icon;
                label.Text = "Sent to rensaLio Lite.";
            }
            else
            {
                pictureBox.Image = Properties.Resources.cross_btn;
                if (conversionResult != "")
                {
                    label.Text = conversionResult;
                }
            }
            sendButton.Enabled = changeButton.Enabled = true;
        }

        private void convertObject_ConversionCompleteEvent(string errorMessage)
        {
            conversionResult = errorMessage;
        }

        /// <summary>
        /// Shows the status that ConvertPowerPoint reports in the status line
        /// </summary>
        private void UpdateStatusMethod(string controlToUpdate, string statusMessage)
        {
            // The match ignores case, and names outside these three are ignored. "statusbar" and
            // "listitem" both end up in the same label.
            switch (controlToUpdate.ToLower())
            {
                case "statusbar":
                    label.Text = statusMessage;
                    break;
                case "listitem":
                    label.Text = statusMessage;
                    break;
                case "presentationinfo":
                    presentationInfo = statusMessage;
                    break;
            }
        }

        private void openInaPLiteButton_Click(object sender, EventArgs e)
        {
            // Returns 0 when no top-level window has exactly this title.
            int liteWindow = FindWindow(0, "rensaLio Lite");
            if (liteWindow != 0)
            {
                SetForegroundWindow(liteWindow);
                // A minimized window is restored after being brought to the front.
                if (IsIconic(liteWindow))
                {
                    ShowWindow(liteWindow, SW_RESTORE);
                }
            }
            else
            {
                // No window was found, so the Lite program is started from the install folder.
                Process.Start(Path.Combine(commonFields.ProductInstallPath, "aPLite.exe"));
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
