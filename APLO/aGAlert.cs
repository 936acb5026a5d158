using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using System.Security;
using System.Security.Principal;
using WelteVan.Lite.Properties;
using Microsoft.Win32;
using System.Net.NetworkInformation;

namespace WelteVan.Lite
{
    public partial class aGAlert : Form
    {
        #region Local Variables

        /// <summary>
        /// Local variable to keep track of the movement speed of the alert form
        /// </summary>
        private int changeValue = 30;

        /// <summary>
        /// Local variable to keep track of the state of the window visibility
        /// </summary>
        private Boolean showingWindow;

        /// <summary>
        /// Local variable to check for alert availability
        /// </summary>
        private Boolean alertAvailable;

        /// <summary>
        /// Local variable to check for update availability
        /// </summary>
        private Boolean updateAvailable;

        /// <summary>
        /// Local variable to check for available install action
        /// </summary>
        private String installAction;

        /// <summary>
        /// Local variable to keep track of the alert browser height
        /// </summary>
        private double alertHeight;

        /// <summary>
        /// Local variable to keep track of the alert browser width
        /// </summary>
        private double alertWidth;

        /// <summary>
        /// Local variable to keep track of the alert image file
        /// </summary>
        private String alertHtmlFile;

        /// <summary>
        /// Local variable to keep track of the path for alert xml file
        /// </summary>
        private String alertsXMLPath = @"http:\\www.updates.example\Downloads\alerts.xml";

        /// <summary>
        /// Local variable to keep track of the updates server, the setting "updatesServer" (an address such as http://127.0.0.1:8000) points it elsewhere
        /// </summary>
        private String updatesServer = "www.updates.example";

        /// <summary>
        /// Local variable to keep track of the update file name
        /// </summary>
        private String updateFile;

        /// <summary>
        /// Local variable to keep track of the size of the update file
        /// </summary>
        private double updateFileSize;

        /// <summary>
        /// Local variable to keep track of the LMS version of the update file
        /// </summary>
        private String updateVersion;

        /// <summary>
        /// Local variable to keep track of the completion of download
        /// </summary>
        private Boolean downloadComplete = false;

        /// <summary>
        /// local variable to keep track of the updates local path for download
        /// </summary>
        private string updatesPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\aPLite";

        /// <summary>
        /// Local variable to keep track of the download update file path
        /// </summary>
        private String downloadUpdateFile;

        private ToolTip newToolTip = null;

        /// <summary>
        /// Local variable to keep track of the internet connection state
        /// </summary>
        private Boolean connectedInternet = true;

        #endregion Local Variables

        #region Local Objects

        /// <summary>
        /// Local object to carry out the http web download operations
        /// </summary>
        private WebClient webClientObject;

        /// <summary>
        /// Local object to carry out wait dialog operations
        /// </summary>
        private WaitDialog waitDialogObject;

        #endregion Local Objects

        #region Public Members

        /// <summary>
        /// Public member to indicate whether the alert is available.
        /// </summary>
        public Boolean IsAlertAvailable
        {

            get
            {
                return alertAvailable;
            }
        }

        /// <summary>
        /// Public member to indicate whether the system is connected to domain.
        /// </summary>
        public Boolean IsConnectedToInternet
        {
            get
            {
                return connectedInternet;
            }
        }

        /// <summary>
        /// Public member to retreive the alert browser window height
        /// </summary>
        public double AlertHeight
        {
            get
            {
                return alertHeight;
            }
        }

        /// <summary>
        /// Public member to retreive the alert browser window width
        /// </summary>
        public double AlertWidth
        {
            get
            {
                return alertWidth;
            }
        }
        #endregion Public Members

        #region Constructor

        /// <summary>
        /// Constructor to initialize the components of the form.
        /// </summary>
        public aGAlert()
        {
            InitializeComponent();

            // ResizeRedraw repaints the whole form on every resize, which the sliding animation in
            // showWindowTimer_Tick does on each tick.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }
        #endregion Constructor

        #region ContentEvents

        /// <summary>
        /// Event initiated for the load of the alert form
        /// </summary>
        /// <param name="sender">The window form object of type Form.</param>
        /// <param name="e">Additional Event argument of type EventArgs.</param>
        private void aGAlert_Load(object sender, EventArgs e)
        {
            // The browser is built here rather than in InitializeComponent and docked to fill
            // mainPanel; BringToFront puts it above the other controls in that panel.
            contentBrowser = new WebBrowser();
            contentBrowser.AllowWebBrowserDrop = false;            
            contentBrowser.Dock = DockStyle.Fill;
            contentBrowser.IsWebBrowserContextMenuEnabled = false;
            contentBrowser.Location = new System.Drawing.Point(0, 24);
            contentBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            contentBrowser.Name = "contentBrowser";
            // No scroll bars: the window is sized from the banner's width and height attributes,
            // so the content is expected to fit.
            contentBrowser.ScrollBarsEnabled = false;
            contentBrowser.Size = new System.Drawing.Size(268, 264);
            contentBrowser.TabIndex = 15;
            contentBrowser.WebBrowserShortcutsEnabled = false;
            mainPanel.Controls.Add(contentBrowser);
            contentBrowser.BringToFront();

            // alertWidth and alertHeight come from FillBannerInfo, so CheckForAlerts must have
            // found a banner before the form loads.
            this.Width = (int)alertWidth;
            // The step is a fifteenth of the target height. Example: alertHeight 305 gives a step
            // of 20, so Height grows from 10 to 310 in 15 ticks.
            changeValue = (int)alertHeight / 15;
            newToolTip = new ToolTip();
            newToolTip.SetToolTip(arrowUpPictureBox, "Close");
            showingWindow = true;
            contentBrowser.Navigating += new WebBrowserNavigatingEventHandler(contentBrowser_Navigating);
            contentBrowser.Navigated += new WebBrowserNavigatedEventHandler(contentBrowser_Navigated);
            showWindowTimer.Start();

            System.Media.SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// Event initiated when the webbrowser document completes navigation.
        /// </summary>
        /// <param name="sender">The web browser object.</param>
        /// <param name="e">Document completion argument of type WebBrowserDocumentCompletedEventArgs</param>
        private void contentBrowser_Navigated(System.Object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            // installAction is read only when updateAvailable is true, and every path that sets
            // updateAvailable to true also sets installAction.
            if (updateAvailable && installAction.Equals("install", StringComparison.InvariantCultureIgnoreCase))
            {
                statusToolStripStatusLabel.Text = "Click here to download and install latest updates";
                statusToolStripStatusLabel.IsLink = true;
            }
            else
            {
                statusToolStripStatusLabel.Text = "";
                statusToolStripStatusLabel.IsLink = false;
            }
        }

        /// <summary>
        /// Event initiated when the webbrowser window navigates. Used to pat the status on the window
        /// </summary>
        /// <param name="sender">The web browser object.</param>
        /// <param name="e">Navigater argument of type WebBrowserNavigatingEventArgs</param>
        private void contentBrowser_Navigating(System.Object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            statusToolStripStatusLabel.Text = e.TargetFrameName;
        }
        #endregion ContentEvents

        #region ClassEvents

        /// <summary>
        /// Event initiated on tick of the showWindow timer
        /// </summary>
        /// <param name="sender">The timer object that is ticking.</param>
        /// <param name="e">Additional Event argument of type EventArgs.</param>
        private void showWindowTimer_Tick(object sender, EventArgs e)
        {
            if (showingWindow == true)
            {
                // Navigation starts only after the window has reached full height, so the banner
                // loads once the slide-in has finished.
                if (Height >= alertHeight)
                {
                    showWindowTimer.Stop();
                    contentBrowser.Visible = true;
                    browserStatusStrip.Visible = true;
                    contentBrowser.Navigate(alertHtmlFile);
                    this.BackColor= Color.DarkGray;
                }
                else
                {
                    Height += changeValue;
                    // Top moves up by the same step the height grows, so the bottom edge stays put
                    // and the window rises.
                    Top -= changeValue;
                }
            }
            else
            {
                // When closing, cancelButton_Click sets the step to the whole height, so shrinking
                // takes a single tick; the form is disposed on a later tick once Height is 0 or
                // less.
                if (Height <= 0)
                {
                    showWindowTimer.Stop();
                    Dispose();
                }
                else
                {
                    Top += changeValue;
                    Height -= changeValue;
                }
            }
        }

        /// <summary>
        /// Event initiated on click on the cancel button.
        /// </summary>
        /// <param name="sender">The button that is clicked.</param>
        /// <param name="e">Additional Event argument of type EventArgs.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The label text decides the action: "Cancel" while a download runs, anything else
            // closes the window.
            if (cancelToolStripStatusLabel.Text.Equals("cancel", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                if (webClientObject != null)
                {
                    webClientObject.CancelAsync();
                }
                // Set at once so that a second click closes the window without waiting for
                // DownloadFileCompleted, which also sets "Close".
                cancelToolStripStatusLabel.Text = "Close";
            }
            else
            {
                showingWindow = false;
                changeValue = Height;
                showWindowTimer.Start();
            }
        }

        /// <summary>
        /// Event initiated on completion of the document in the contentBrowser.
        /// </summary>
        /// <param name="sender">The browser object.</param>
        /// <param name="e">Additional Event argument of type WebBrowserDocumentCompletedEventArgs.</param>
        ///
        private void contentBrowser_DocumentCompleted(System.Object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Event initiated on mouseDown on the main Panel.
        /// </summary>
        /// <param name="sender">The panel object.</param>
        /// <param name="e">Additional event of type MouseEventArgs.</param>
        private void mainPanel_MouseDown(object sender, MouseEventArgs e)
        {
        }
        #endregion ClassEvents

        #region ClassMethods

        /// <summary>
        /// Method to check the version number of the available standalone package with that of the existing installation
        /// </summary>
        /// <returns>Boolean True/False</returns>
        private Boolean CheckVersion()
        {
            // currentVersion holds the path of this assembly first; the version compared is the
            // one of aPLite.exe in the same folder.
            string currentVersion = Assembly.GetExecutingAssembly().Location;
            currentVersion = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(currentVersion), "aPLite.exe")).GetName().Version.ToString();

            char[] delimiterCharacters = { '.' };
            int currentVersionMajor = 0, currentVersionMinor = 0, currentVersionBuild = 0, currentVersionRevision = 0;
            int updateVersionMajor = 0, updateVersionMinor = 0, updateVersionBuild = 0, updateVersionRevision = 0;

            // Both strings must have four dotted numeric parts. Fewer throws
            // IndexOutOfRangeException and a non-numeric part throws FormatException; either one
            // passes up through FillUpdateInfo and GetAlertsInfo to the catch in CheckForAlerts.
            // Split never yields null elements.
            String[] wordsInCurrentVersion = currentVersion.Split(delimiterCharacters);
            if (wordsInCurrentVersion[0] != null)
            {
                currentVersionMajor = Convert.ToInt32(wordsInCurrentVersion[0]);
            }
            if (wordsInCurrentVersion[1] != null)
            {
                currentVersionMinor = Convert.ToInt32(wordsInCurrentVersion[1]);
            }
            if (wordsInCurrentVersion[2] != null)
            {
                currentVersionBuild = Convert.ToInt32(wordsInCurrentVersion[2]);
            }
            if (wordsInCurrentVersion[3] != null)
            {
                currentVersionRevision = Convert.ToInt32(wordsInCurrentVersion[3]);
            }
            String[] wordsInAvailableVersion = updateVersion.Split(delimiterCharacters);
            if (wordsInAvailableVersion[0] != null)
            {
                updateVersionMajor = Convert.ToInt32(wordsInAvailableVersion[0]);
            }
            if (wordsInAvailableVersion[1] != null)
            {
                updateVersionMinor = Convert.ToInt32(wordsInAvailableVersion[1]);
            }
            if (wordsInAvailableVersion[2] != null)
            {
                updateVersionBuild = Convert.ToInt32(wordsInAvailableVersion[2]);
            }
            if (wordsInAvailableVersion[3] != null)
            {
                updateVersionRevision = Convert.ToInt32(wordsInAvailableVersion[3]);
            }

            if (updateVersionMajor > currentVersionMajor)
            {
                return true;
            }
            else if (updateVersionMajor < currentVersionMajor)
            {
                return false;
            }
            if (updateVersionMinor > currentVersionMinor)
            {
                return true;
            }
            else if (updateVersionMinor < currentVersionMinor)
            {
                return false;
            }
            if (updateVersionBuild > currentVersionBuild)
            {
                return true;
            }
            else if (updateVersionBuild < currentVersionBuild)
            {
                return false;
            }
            if (updateVersionRevision > currentVersionRevision)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to show the wait dialog 
        /// </summary>
        private void ShowWaitDialog()
        {
            // messageChange is set before Show because WaitDialog reads it only in its Shown
            // handler.
            waitDialogObject = new WaitDialog();            
            waitDialogObject.messageChange = true;
            waitDialogObject.Show(); 
        }

        /// <summary>
        /// Method to check if the server is able to establish a connections successfully
        /// </summary>
        /// <param name="serverName">String containing the url</param>
        /// <returns>Boolean</returns>
        private Boolean CheckServerConnections(string serverName)
        {
            String completeUrl = serverName;
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;
            try
            {
                if (serverName.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    completeUrl = "http://" + serverName;
                if ((completeUrl.IndexOf("www.", StringComparison.InvariantCultureIgnoreCase) != 7))
                {
                    completeUrl = completeUrl.Insert(7, "www.");
                }
                if (completeUrl.EndsWith(".com", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    completeUrl = completeUrl + ".com";
                }
                }
                webRequest = (HttpWebRequest)WebRequest.Create(completeUrl);
                // Timeout is in milliseconds: 40 seconds.
                webRequest.Timeout = 40000;
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                webRequest.Abort();
                // Any response counts as reachable. GetResponse throws WebException for error
                // statuses and failures, and those give false; other exceptions, such as a
                // malformed address, propagate to the caller.
                return true;
            }
            catch (WebException)
            {
                return false;
            }
            finally
            {
                webRequest = null;
                webResponse = null;
            }
        }
        #endregion ClassMethods

        #region CheckEvents

        /// <summary>
        /// Method to call over the internet to find if any alerts and latest updates are available
        /// </summary>
        public void CheckForAlerts()
        {
            try
            {
                
                // A non-empty updatesServer setting replaces both the server that is probed and
                // the alerts file location.
                if (new Config().GetConfigSettings("updatesServer") != "")
                {
                    updatesServer = new Config().GetConfigSettings("updatesServer");
                    alertsXMLPath = updatesServer + "/Downloads/alerts.xml";
                }
                // This is the only place that sets connectedInternet to false; the catch below
                // clears the flags but leaves it as it was.
                if (!CheckServerConnections(updatesServer))
                {
                    installAction = "";
                    updateAvailable = false;
                    alertAvailable = false;
                    connectedInternet = false;
                    return;
                }
                
                GetAlertsInfo();
            }
            catch (Exception)
            {
                installAction = "";
                updateAvailable = false;
                alertAvailable = false;
            }
        }

        /// <summary>
        /// Method to read the available alert information from the alerts xml file.
        /// </summary>
        private void GetAlertsInfo()
        {
            XmlDocument xmDocAlerts = null;
            string baseUrl = "";
            try
            {
                xmDocAlerts = new XmlDocument();
                // With no resolver, external DTDs and entities named in the alerts file are not
                // fetched.
                xmDocAlerts.XmlResolver = null;

                // Backslashes become forward slashes, so a location written with backslashes loads
                // as a URL.
                alertsXMLPath = alertsXMLPath.Replace("\\", "/");
                xmDocAlerts.Load(alertsXMLPath);

                XmlNodeList xmAlertNodes = xmDocAlerts.SelectNodes("alerts/alert");

                // Only the first usable alert is taken: the first promo, or the first update that
                // FillUpdateInfo accepts. Updates it rejects are skipped and the loop continues.
                // Other types are ignored.
                foreach(XmlNode xmnodeAlert in xmAlertNodes)
                {
                   if(xmnodeAlert.Attributes["type"] != null)
                    {
                       if(xmnodeAlert.Attributes["type"].InnerText.Equals("update", StringComparison.InvariantCultureIgnoreCase) == true)
                       {
                           // FillUpdateInfo overwrites this with the "action" attribute or clears
                           // it.
                           installAction = "install";
                           if (FillUpdateInfo(xmnodeAlert))
                           {
                               FillBannerInfo(xmnodeAlert);
                               break;
                           }
                       }
                       else if(xmnodeAlert.Attributes["type"].InnerText.Equals("promo", StringComparison.InvariantCultureIgnoreCase) == true)
                       {
                           // No install action for a promo, so the status label stays plain text
                           // after navigation.
                           installAction = "";
                           // FillBannerInfo sets this back to false if the promo has no bannerurl.
                           alertAvailable = true;
                           FillBannerInfo(xmnodeAlert);
                           break;
                       }
                   }
                    else
                   {
                        installAction = "install";
                        if (FillUpdateInfo(xmnodeAlert))
                        {
                            FillBannerInfo(xmnodeAlert);
                            break;
                        }
                   }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to fill the updates information from the xml file required for download an install
        /// </summary>
        /// <param name="xmDocAlerts">Xml file Document containing the updates info</param>
        /// <returns>none</returns>
        private Boolean FillUpdateInfo(XmlNode xmAlert)
        {
            XmlNode xmNodeUpdate = xmAlert.SelectSingleNode("updateurl");
            if (xmNodeUpdate == null)
            {
                updateAvailable = false;
                installAction = "";
                return false;
            }
            else
            {
                updateAvailable = true;
                // The action, size and version attributes are all required; a missing one throws
                // NullReferenceException, which reaches the catch in CheckForAlerts. The size is
                // parsed with the current culture.
                installAction = xmNodeUpdate.Attributes["action"].InnerText;
                updateFileSize = Convert.ToDouble(xmNodeUpdate.Attributes["size"].InnerText);
                updateVersion = xmNodeUpdate.Attributes["version"].InnerText;
                // CheckVersion reads updateVersion, so it must be assigned first.
                if (CheckVersion() == false)
                {
                    updateAvailable = false;
                    updateFile = "";
                    statusToolStripStatusLabel.IsLink = false;
                    statusToolStripStatusLabel.Text = "Ready";
                    installAction = "";
                    return false;
                }
                else
                {
                    updateFile = xmNodeUpdate.InnerText;
                    return true;
                }
            }
        }

        /// <summary>
        /// Method to fill the banner information from the xml file required for display on the alert window
        /// </summary>
        /// <param name="xmDocAlerts">Xml file Document containing the banner info</param>
        /// <returns>none</returns>
        private void FillBannerInfo(XmlNode xmAlert)
        {
            XmlNode xmNodeBanner = null;
            xmNodeBanner = xmAlert.SelectSingleNode("bannerurl");
            if (xmNodeBanner == null)
            {
                alertAvailable = false;                
            }
            else
            {
                alertAvailable = true;
                // Five pixels of padding are added. The height also includes the header and bottom
                // panels. Example: a 300x250 banner with both panels 25 high gives width 305 and
                // height 250+25+25+5 = 305.
                alertWidth = Convert.ToDouble(xmNodeBanner.Attributes["width"].InnerText) + 5;
                alertHeight = Convert.ToDouble(xmNodeBanner.Attributes["height"].InnerText) + bottomPanel.Height + headerPanel.Height + 5;
                // The slide-in in showWindowTimer_Tick starts from this height.
                Height = 10;
                alertHtmlFile = xmNodeBanner.InnerText;
            }
        }
        
        #endregion CheckEvents

        #region DownloadEvents

        /// <summary>
        /// Event to initiate the download for updates or launch site for the availble alert/promo.
        /// </summary>
        /// <param name="sender">StatusLabel in the window.</param>
        /// <param name="e">Additional Event.</param>
        private void statusToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            // Clicks are ignored while a download is in progress.
            if (webClientObject != null && webClientObject.IsBusy)
            {
                return;
            }
            // The first click downloads. Once the download is complete, the next click runs the
            // file and disposes the form.
            if (downloadComplete == false)
            {
                statusToolStripProgressBar.Visible = true;
                cancelToolStripStatusLabel.Text = "Cancel";
                downloadComplete = false;
                StartDownload();
            }
            else
            {
                if (File.Exists(downloadUpdateFile))
                {
                    Process.Start(downloadUpdateFile);
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Method to start the download process for new updates on the update server.
        /// </summary>
        private void StartDownload()
        {
            webClientObject = new WebClient();
            // The local name is the part of updateFile from its last "/", with the slash kept:
            // "a/b/setup.exe" becomes updatesPath + "/setup.exe". updateFile must contain a "/";
            // without one, Substring(-1) throws. This is computed before the scheme is added,
            // which does not change the tail.
            downloadUpdateFile = updatesPath + updateFile.Substring(updateFile.LastIndexOf("/"));
            if (Directory.Exists(updatesPath) == false)
            {
                Directory.CreateDirectory(updatesPath);
            }
            try
            {
                if (updateFile.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    updateFile = "http://" + updateFile;
                }
                // A new WebClient is created for every download, so the handlers below are never
                // attached twice to one instance.
                webClientObject.DownloadFileAsync(new Uri(updateFile), downloadUpdateFile);
                statusToolStripStatusLabel.IsLink = false;
                statusToolStripStatusLabel.TextAlign = ContentAlignment.MiddleRight;
                cancelToolStripStatusLabel.Text = "Cancel";

                // WebClient posts its events back to this UI thread, so handlers attached right
                // after the call still receive them.
                webClientObject.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClientObject_DownloadProgressChanged);
                webClientObject.DownloadFileCompleted += new AsyncCompletedEventHandler(webClientObject_DownloadFileCompleted);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Event to complete the download of the updates and prompt for install
        /// </summary>
        /// <param name="sender">constent containing the button.</param>
        /// <param name="e">Additional Event.</param>
        private void webClientObject_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // downloadComplete stays false after a cancel, so the next click starts a fresh
            // download.
            if (e.Cancelled) 
            {
                statusToolStripStatusLabel.Text = "Download was cancelled, Click here to download again.";
            }
            else
            {
                statusToolStripStatusLabel.Text = "Click here to install the updates";
                downloadComplete = true;
            }
            statusToolStripStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
            statusToolStripStatusLabel.IsLink = true;
            statusToolStripProgressBar.Value = 0;
            statusToolStripProgressBar.Visible = false;
            cancelToolStripStatusLabel.Text = "Close";

        }

        /// <summary>
        /// Event to display download progress of the updates
        /// </summary>
        /// <param name="sender">Itself.</param>
        /// <param name="e">Additional Event.</param>
        private void webClientObject_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            statusToolStripStatusLabel.Text = e.ProgressPercentage.ToString() + "%";
            // Math.Min keeps the value at or below 100.
            statusToolStripProgressBar.Value = Math.Min(100, e.ProgressPercentage);
        }

        #endregion DownloadEvents

        #region hoverstatusevents
        private void cancelToolStripStatusLabel_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void cancelToolStripStatusLabel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        #endregion
    }
}
