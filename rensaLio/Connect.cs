/*
 * Runs a PowerPoint add-in that connects through IDTExtensibility2 and supplies a ribbon and a
 * custom task pane. Its handlers for ribbon and command-bar buttons open a desktop companion
 * program, hand it the active presentation, open web pages, check for updates, or upload the
 * presentation to one of two sharing platforms. OnConnection records the application object and
 * its major version, and reads a registry key that decides whether upgrade buttons are shown.
 * Sending and sharing first make sure the presentation is saved on a local drive, and neither
 * starts a second copy while a window with the expected title is already open. Sharing runs on a
 * separate STA thread that reads stored accounts, checks that the server can be reached and runs
 * the upload form, while the calling thread shows a wait dialog that the worker closes through a
 * shared flag. Picking a platform on the ribbon stores the choice, refreshes the ribbon and starts
 * the share flow through a one-shot 100 ms timer.
 */
using System;
using System.Net;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using System.Collections;
using WelteVan;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using WelteVan.Lite;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

#pragma warning disable 1591

namespace rensaLio
{
    /// <summary>
    ///   The object for implementing an Add-in.
    /// </summary>
    [GuidAttribute("7241F203-10CE-4FE7-B1EA-97408BBF229A"), ProgId("rensaLio.Connect")]
    
        public partial class Connect : Object, Extensibility.IDTExtensibility2, Microsoft.Office.Core.IRibbonExtensibility,
                               Microsoft.Office.Core.ICustomTaskPaneConsumer
        {
        #region "Variable declaration"

            /// <summary>
            /// SetForegroundWindow and IsIconic take the window handle as an int, matching the int
            /// handle that FindWindow returns here. FindWindow(string) uses both to bring an
            /// existing window to the front and to tell whether it is minimized.
            /// </summary>
            [DllImport("user32.dll")]
            private static extern int SetForegroundWindow(int hWnd);
            [DllImport("user32.dll")]
            private static extern bool IsIconic(int hWnd);
            /// <summary>
            /// Win32 ShowWindow command values. Several names share a number (SW_NORMAL and
            /// SW_SHOWNORMAL are both 1, SW_MAX and SW_SHOWDEFAULT are both 10), so some members
            /// are aliases rather than separate commands. FindWindow(string) passes SW_RESTORE or
            /// SW_SHOW.
            /// </summary>
            private enum ShowWindowConstants
            {
                SW_SHOWNORMAL = 1,
                SW_NORMAL = 1,
                SW_SHOWMINIMIZED = 2,
                SW_SHOWMAXIMIZED = 3,
                SW_MAXIMIZE = 3,
                SW_SHOWNOACTIVATE = 4,
                SW_SHOW = 5,
                SW_MINIMIZE = 6,
                SW_SHOWMINNOACTIVE = 7,
                SW_SHOWNA = 8,
                SW_RESTORE = 9,
                SW_SHOWDEFAULT = 10,
                SW_FORCEMINIMIZE = 11,
                SW_MAX = 10,
                // Old ShowWindow() Constants
                SW_OTHERUNZOOM = 4,
                SW_OTHERZOOM = 2,
                SW_PARENTCLOSING = 1,
                SW_PARENTOPENING = 3
            }
            /// <summary>
            /// Two overloads of the same native function. The int-class overload lets
            /// FindWindow(string) pass 0 as the class name, so the search matches on the window
            /// title alone.
            /// </summary>
            [DllImport("user32.dll")]
            private static extern int FindWindow(String lpClassName, String lpWindowName);
            [DllImport("user32.dll")]
            private static extern int FindWindow(int lpClassName, String lpWindowName);
            /// <summary>
            /// nCmdWindow receives a ShowWindowConstants member cast to int.
            /// </summary>
            [DllImport("user32.dll")]
            private static extern int ShowWindow(int hWnd, int nCmdWindow);
            /// <summary>
            /// The task pane's content control and the pane itself. CTPFactoryAvailable creates
            /// both once, OnLiveSearch shows the pane and searches through the control, and
            /// OnBeginShutdown disposes the control and deletes the pane.
            /// </summary>
            WelteVan.aPSearchTaskPane sampleAX = null;
            CustomTaskPane CTP = null;
            private static bool enterKeyPressed = false;
            /// <summary>
            /// Handed to the Options dialog as its office version argument by the settings entry
            /// points.
            /// </summary>
            private string officeVersion = null;
            /// <summary>
            /// Returned to the ribbon by ShowUpgrade. CheckInstallation sets it to false when the
            /// other add-in's registry key exists and to true otherwise. It stays true if that
            /// check throws.
            /// </summary>
            private bool showHideUpgrade = true;
            /// <summary>
            /// Returned to the ribbon by ShowUserValidation to decide whether the user validation
            /// controls are visible.
            /// </summary>
            private bool showUserValidationPanel = false;
            /// <summary>
            /// Set from ribbon edit boxes through SetUserName and SetPassword.
            /// SharePowerPointOnline overwrites both with the stored default account and its stored
            /// value before it validates anything.
            /// </summary>
            private string userName = "";
            private string userPassword = "";
            /// <summary>
            /// Explanation text that CheckServerConnections writes on each failure path, for
            /// SharePowerPointOnline to show in a message box.
            /// </summary>
            private string updatesConnectionMessage = "";
            /// <summary>
            /// Full path of the presentation being shared. SharePowerPoint writes it before it
            /// starts the worker thread, so the worker, which passes it to LoadPPTFileInfo, sees
            /// the current value.
            /// </summary>
            private string powerPointfilePath = "";
            /// <summary>
            /// Modal wait dialog shown on the calling thread while sharing is being prepared. The
            /// worker thread lets it close by setting ShouldCloseNow.
            /// </summary>
            WaitDialog waitDialogObject = null;
            /// <summary>
            /// Upload form that SharePowerPointOnline builds and runs in a message loop on the
            /// worker thread.
            /// </summary>
            NewUploadShare shareObject = null;
            WelteVan.Lite.Common commonObject = null;
            /// <summary>
            /// One-shot timer. The platform checkbox callbacks start it, and timer_Tick stops it
            /// before it stores the platform and shares, so each checkbox click produces a single
            /// share attempt.
            /// </summary>
            System.Windows.Forms.Timer timer = null;
            /// <summary>
            /// Platform selection flags that the ribbon reads through AsGetPressed and
            /// WizGetPressed. The checkbox callbacks keep them mutually exclusive, and
            /// UploadSplitButtonCallbackOnAction tests checkWiZiQ first.
            /// </summary>
            public bool checkauthorSTREAM = true;
            public bool checkWiZiQ = false;
            /// <summary>
            /// Label returned to the ribbon by OnGetLabel. The checkbox callbacks switch it between
            /// the two platform names and then invalidate the ribbon so that Office fetches the new
            /// text.
            /// </summary>
            public string uploadGroupLabel = "authorSTREAM";
            /// <summary>
            /// Last text typed into the ribbon search box. MyEditBoxCallbackOnChange stores it and
            /// OnLiveSearch uses it.
            /// </summary>
            private string SearchText;
            /// <summary>
            /// Platform name chosen by the most recent checkbox callback. timer_Tick writes it to
            /// the sharingPlatform setting.
            /// </summary>
            private string platform = "";
            private string Supertip = "Upload PowerPoint to authorSTREAM";
            /// <summary>
            /// Major version of the host as a digit string, for example "12" taken from "12.0".
            /// SavePPTBeforeSend converts it to a number to choose the save dialog filter.
            /// </summary>
            private string version;
            private WelteVan.Lite.Config configSettings;
            /// <summary>
            /// Ribbon handle from OnLoadRibbon. The checkbox callbacks call Invalidate on it so
            /// that Office re-queries labels, supertips, images and pressed states.
            /// </summary>
            private IRibbonUI ribbon;
            private Microsoft.Office.Core.CommandBars appCommandBars;
            /// <summary>
            /// Type.Missing, passed for the optional last argument of CreateCTP.
            /// </summary>
            private object missing = Type.Missing;
            /// <summary>
            /// Suffix "_AS" or "_WZ" that SharePowerPointOnline appends to an account name to form
            /// the config key holding that account's stored value.
            /// </summary>
            private string appendValue;
            /// <summary>
            /// Comma-separated account names for the chosen platform, read from configuration. It
            /// is handed to the upload form as is.
            /// </summary>
            private string usersList;
            private CommandBarButton sendToAPLiteMenu;
            private CommandBarButton sendToAPLiteToolbar;
            private CommandBarButton aPLiteShareMenu;
            private CommandBarButton aPLiteShareToolbar;
            private CommandBarButton openAPLiteMenu;
            private CommandBarButton aPLiteWorkingMenu;
            private CommandBarButton aPLiteSettingsMenu;
            private CommandBarButton aPLiteUpgradeNowMenu;
            private CommandBarButton aPLiteUpgradeNowToolbar;
            private CommandBarButton aPLiteWhyUpgradeMenu;
            private CommandBarButton aPLiteHelpMenu;
            private CommandBarButton aPLiteExperienceMenu;
            private CommandBarButton aPLiteUpdatesMenu;
            private CommandBarButton aPLiteAboutMenu;
            /// <summary>
            /// Upload settings for the chosen platform. SharePowerPointOnline gives it the login
            /// and asks it to validate the user.
            /// </summary>
            private WelteVan.Lite.Upload uploadOptions;
            /// <summary>
            /// Maps each distinct account name in usersList to the config value stored under that
            /// name plus appendValue.
            /// </summary>
            private System.Collections.Hashtable listofUsers;

            /// <summary>
            /// The PowerPoint application received in OnConnection. Most actions read
            /// ActivePresentation from it, and OnBeginShutdown releases it with
            /// Marshal.ReleaseComObject.
            /// </summary>
            private Microsoft.Office.Interop.PowerPoint.Application applicationObject;
            private object addInInstance;

        #endregion

        #region "Constructor"

            ///<summary>
            ///  Constructor
            ///</summary>
            public Connect()
            {
                // The Config and Common instances are created once and shared by the dialogs
                // opened later. Options and CustomerInfo receive commonObject, and the upload form
                // receives both.
                configSettings = new WelteVan.Lite.Config();
                commonObject = new WelteVan.Lite.Common();
                // A Windows Forms timer delivers Tick through the message loop of the thread that
                // created it. The 100 ms interval sets how long after a checkbox click the share
                // flow starts.
                timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += new EventHandler(timer_Tick);
            }
        #endregion

        #region "Events triggered by PowerPoint"

            /// <summary>
            ///     Implements the OnConnection
            ///     method of the IDTExtensibility2 interface.
            ///     Receives notification that the Add-in is being
            ///     loaded.
            /// </summary>
            public void OnConnection(Object application, ext_ConnectMode connectMode, Object addInInst, 
                                     ref System.Array custom)
            {
                // Runs first, so showHideUpgrade and the "upgrade" setting are settled before the
                // rest of startup.
                CheckInstallation();
                applicationObject = (Microsoft.Office.Interop.PowerPoint.Application) application;
                addInInstance = addInInst;
                // The version reduction works like this: "12.0" split on a space stays "12.0", and
                // splitting on the dot then leaves "12". A value carrying extra words after a
                // space is cut at the space first.
                version = applicationObject.Version;
                version = version.Split(' ')[0];
                version = version.Split('.')[0];
                // When the add-in is loaded after the host has already started, the host does not
                // raise OnStartupComplete, so it is called here directly. Any failure is ignored
                // so that connecting still completes.
                if (connectMode != ext_ConnectMode.ext_cm_Startup)
                {
                    try
                    {
                        OnStartupComplete(ref custom);
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            ///     Implements the OnDisconnection method of the
            ///     IDTExtensibility2 interface.
            ///     Receives notification that the Add-in is being
            ///     unloaded.
            /// </summary>
            public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
            {
                CommandBars appCommandBars;
                try
                {
                    // On host shutdown the host raises OnBeginShutdown itself. It is called here
                    // only for the other disconnect modes, so the cleanup does not run twice.
                    if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
                    {
                        OnBeginShutdown(ref custom);
                    }
                    try
                    {
                        // CommandBars is read by late-bound reflection. If the application object
                        // has no such property, the catch reads it from ActiveExplorer instead.
                        appCommandBars = (Microsoft.Office.Core.CommandBars)applicationObject.
                                                                                GetType().InvokeMember("CommandBars",
                                                                                                       BindingFlags.
                                                                                                           GetProperty,
                                                                                                       null,
                                                                                                       applicationObject,
                                                                                                       null);
                    }
                    catch
                    {
                        // Fallback path: it reads ActiveExplorer and then that object's
                        // CommandBars, both through late binding.
                        object explorerInst = applicationObject.GetType().
                                                  InvokeMember("ActiveExplorer", BindingFlags.GetProperty, null,
                                                               applicationObject, null);
                        appCommandBars = (Microsoft.Office.Core.CommandBars)explorerInst.GetType().
                                                                                InvokeMember("CommandBars",
                                                                                             BindingFlags.GetProperty,
                                                                                             null,
                                                                                             explorerInst, null);
                    }
                    // Deletes the command bar named "rensaLio Lite". If the bar does not exist,
                    // the indexer throws and the outer catch swallows the error, so unloading
                    // continues.
                    appCommandBars["rensaLio Lite"].Delete();

                }
                catch
                {
                }
            }

            /// <summary>
            ///     Implements the OnAddInsUpdate method of the
            ///     IDTExtensibility2 interface.
            ///     Receives notification when the collection
            ///     of Add-ins has changed.
            /// </summary>
            public void OnAddInsUpdate(ref System.Array custom)
            {
            }
        #endregion

        #region "Events triggered by ribbon buttons"

            /// <summary>
            /// Show how it works
            /// </summary>
            private void HowDoesItWorks()
            {
                try
                {
                    // Opens the page through shell execution in the default browser. A start
                    // failure is swallowed, so the button simply does nothing.
                    Process.Start(
                            "http://www.vendor.example/rensalio-lite-free/authorstream-powerpoint-presentation-samples.aspx?slidename=aP_Lite-54754-share-powerpoint-files-using-ap-lite-product-training-manuals-ppt.xml");
                }
                catch
                {
                }
            }

            /// <summary>
            /// Command-bar click handler with the CommandBarButton Click signature. CancelDefault
            /// is left untouched, and the work goes to the same helper the ribbon callback uses.
            /// </summary>
            private void aPLiteWorkingMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                HowDoesItWorks();
            }

            /// <summary>
            /// Open rensaLio Lite
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void openAPLiteMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                OpenRensalioLite();
            }

            /// <summary>
            /// Bring an existing window to the front
            /// </summary>
            /// <param name="windowName"></param>
            private static bool FindWindow(string windowName)
            {
                try
                {
                    // Matches the exact window title across any window class. It returns 0 when no
                    // top-level window has this title, and callers then go on to launch or open
                    // their own window.
                    int getHwnd = FindWindow(0, windowName);
                    if (getHwnd == 0)
                    {
                        return false;
                    }
                    // Brings the window forward first. A minimized window needs SW_RESTORE (9),
                    // because SW_SHOW (5) shows a window at its current size and would leave it
                    // minimized.
                    SetForegroundWindow(getHwnd);
                    if (IsIconic(getHwnd))
                    {
                        ShowWindow(getHwnd, (int)ShowWindowConstants.SW_RESTORE);
                    }
                    else
                    {
                        ShowWindow(getHwnd, (int)ShowWindowConstants.SW_SHOW);
                    }
                    // True tells SendToAPLite, OpenRensalioLite and SharePowerPoint that an
                    // instance is already open, so they stop there.
                    return true;
                }
                catch (Exception)
                {
                    // Errors from the native calls are not handled here; they are rethrown to the
                    // caller.
                    throw;
                }
            }

            /// <summary>
            /// Remove menu items
            /// </summary>
            public void AutoExit()
            {
                CommandBars appCommandBars;
                Type type = applicationObject.GetType();
                // Reads CommandBars by late binding and walks the Tools menu. A control is deleted
                // only when its caption is "rensaLio Lite" and its OnAction is "ChangeView". There
                // is no try here, so a missing Tools bar throws to the caller.
                appCommandBars = (Microsoft.Office.Core.CommandBars)type.InvokeMember("CommandBars", System.Reflection.BindingFlags.GetProperty, null, applicationObject, null);
                foreach (CommandBarControl xP in appCommandBars["Tools"].Controls)
                {
                    if (xP.Caption == "rensaLio Lite")
                    {
                        if (xP.OnAction == "ChangeView")
                        {
                            xP.Delete(xP);
                        }
                    }
                }
            }

            /// <summary>
            /// Check for product installations
            /// </summary>
            private void CheckInstallation()
            {
                try
                {
                    // Looks up another add-in's registration key under HKLM. Only the key's
                    // existence matters, and no values are read from it. For example, a present
                    // key stores "False" in the "upgrade" setting and hides the upgrade buttons.
                    RegistryKey productKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Office\PowerPoint\Addins\selriRelPPT.Connect");
                    if (productKey != null)
                    {
                        //If Family version is installed disable Upgrade option
                        configSettings.SetConfigSettings("upgrade", false.ToString());
                        // Kept in step with the stored setting so that ShowUpgrade answers without
                        // reading configuration.
                        showHideUpgrade = false;
                    }
                    else
                    {
                        //Stanadard version is installed show Upgrade Option.
                        configSettings.SetConfigSettings("upgrade", true.ToString());
                        showHideUpgrade = true;
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Open pages for upgrade
            /// </summary>
            private void WhyUpgradeToAP()
            {
                try
                {
                    // Shell-executes the page in the default browser and ignores failures, like
                    // the other web page helpers.
                    Process.Start("http://www.vendor.example/rensaLio/index.htm");
                }
                catch
                {
                }
            }

            /// <summary>
            /// Open pages for upgrade
            /// </summary>
            private void UpgradeToRensaLio()
            {
                try
                {
                    // Same pattern as WhyUpgradeToAP, with a different page.
                    Process.Start("http://www.vendor.example/rensaLio/trialversion.htm");
                }
                catch
                {
                }
            }

            /// <summary>
            /// Send to rensaLio Lite
            /// </summary>
            private void SendToAPLite()
            {
                //Is the PowerPoint File being open ? 
                bool savePPT = SavePPTBeforeSend();

                // Stops when the user declines or cancels saving, since an unsaved presentation
                // has no file path to hand over. SavePPTBeforeSend is called outside the try
                // below, so its exceptions go to the caller.
                if (!savePPT)
                {
                    return;
                }
                try
                {
                    // Launches nothing while a window titled "Send to rensaLio Lite" is open;
                    // FindWindow brings that window forward instead.
                    if (!FindWindow("Send to rensaLio Lite"))
                    {
                        // Only paths that start with a local drive root pass. A UNC path such as
                        // \\server\share\Docs fails, and the user is warned and the method
                        // returns.
                        if (CheckForNetworkPath(applicationObject.ActivePresentation.Path))
                        {
                            // Joins Path and Name with a backslash and wraps the result in quotes,
                            // so "C:\My Docs" and "Deck.ppt" reach the program as the single
                            // argument "C:\My Docs\Deck.ppt".
                            Process.Start(System.IO.Path.Combine(commonObject.ProductInstallPath, "SendToaPLite.exe"), "\"" + applicationObject.ActivePresentation.Path + @"\" + applicationObject.ActivePresentation.Name + "\"");
                        }
                        else
                        {
                            MessageBox.Show(applicationObject.ActivePresentation.Path + " is not a path on this computer." + System.Environment.NewLine + "Please copy the PowerPoint file to this computer and try again.", "Network paths not supported!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures of the window lookup and the process start by showing the
                    // full exception text.
                    MessageBox.Show(ex.ToString());
                }
            }

            /// <summary>
            /// Open online help
            /// </summary>
            private void ShowOnlineHelp()
            {
                try
                {
                    Process.Start("http://www.vendor.example/rensalio-lite-free/howto-convert-ppt-to-flash.aspx");
                }
                catch
                {
                }
            }

            /// <summary>
            /// Check for online connectivity
            /// </summary>
            /// <returns></returns>
            private bool CheckUpdatesConnection(string serverName)
            {
                string url = serverName;
                HttpWebRequest httpWebRequest;
                HttpWebResponse httpWebResponse;
                try
                {
                    if (!serverName.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
                    {
                        url = "http://" + serverName;
                    }
                    if ((url.IndexOf("www.", StringComparison.InvariantCultureIgnoreCase) != 7))
                    {
                        url = url.Insert(7, "www.");
                    }
                    if (!url.EndsWith(".com", StringComparison.InvariantCultureIgnoreCase))
                    {
                        url = url + ".com";
                    }
                    httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                    // Waits 40 seconds. Any response that GetResponse accepts counts as reachable.
                    // A WebException, such as a DNS failure, a timeout or an error status, returns
                    // false, and other exception types propagate to the caller.
                    httpWebRequest.Timeout = 40000;
                    httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    httpWebRequest.Abort();
                    return true;
                }
                catch (WebException)
                {
                    return false;
                }
                finally
                {
                    httpWebRequest = null;
                    httpWebResponse = null;
                }
            }

            ///<summary>
            ///Check for updates online
            ///</summary>
            private void CheckUpdatesOnline()
            {
                try
                {
                    // Runs on the background thread started by CheckUpdates, so the alert and
                    // message boxes belong to that thread rather than to PowerPoint's UI thread.
                    aGAlert alert = new aGAlert();
                    alert.CheckForAlerts();
                    if (alert.IsAlertAvailable)
                    {
                        // Places the alert at the bottom-right of the primary screen's working
                        // area. With Right at 1920 and AlertWidth at 300, x is 1920 - 300 - 5 =
                        // 1615, and y is 30 pixels above the working-area bottom.
                        alert.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Right - (int)alert.AlertWidth - 5, Screen.PrimaryScreen.WorkingArea.Bottom - 30);
                        alert.TopMost = true;
                        alert.ShowDialog();
                    }
                    else
                    {
                        // No alert means the version is either current or could not be checked.
                        // IsConnectedToInternet decides which of the two messages to show.
                        if (alert.IsConnectedToInternet)
                        {
                            MessageBox.Show("You are using latest version of aP Lite.", "Updates", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("You are not connected to internet or the server is not responding at the moment.", "Updates", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                catch
                {
                }
            }

            ///<summary>
            /// Check for updates
            ///</summary>
            private void CheckUpdates()
            {
                try
                {
                    // The thread is STA because CheckUpdatesOnline shows Windows Forms dialogs. It
                    // is a background thread, so it does not keep the process alive when
                    // PowerPoint exits.
                    Thread th = new Thread(new ThreadStart(CheckUpdatesOnline));
                    th.Priority = ThreadPriority.Normal;
                    th.SetApartmentState(ApartmentState.STA);
                    th.IsBackground = true;
                    th.Start();
                }
                catch
                {
                }
            }

            ///<summary>
            /// Validate server connections
            ///</summary>
            ///<param name="serverName"></param>
            ///<returns></returns>
            private bool CheckServerConnections(string serverName)
            {
                string url = "";
                HttpWebRequest httpWebRequest;
                HttpWebResponse httpWebResponse;

                try
                {
                    // Probes the root of the sharing server with a 90 second timeout. A response
                    // without error means the server is up, and the method returns true.
                    url = "http://" + serverName + "/";
                    httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                    httpWebRequest.Timeout = 90000;
                    httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    httpWebRequest.Abort();
                    return true;
                }
                catch (WebException)
                {
                    // The server probe failed, so a well-known public site is probed with a 40
                    // second timeout to tell a server that is down apart from no internet at all.
                    try
                    {
                        url = "http://www.google.com/";
                        httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                        httpWebRequest.Timeout = 40000;
                        httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        httpWebRequest.Abort();
                        // The public site answered, so the internet works and the sharing server
                        // is blamed.
                        updatesConnectionMessage = "You cannot share your PowerPoint at the moment as the server is not responding.";
                        return false;
                    }
                    catch (WebException)
                    {
                        //Do you have a internet connection ?
                        if (MessageBox.Show("Please verify your Internet connection.\nIs it working fine ?", "Share PowerPoint", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The user confirms the connection works, so the message blames the
                            // server or a firewall blocking serverName. Like every failure path
                            // here, it returns false.
                            updatesConnectionMessage = "The server is not responding or System Firewall / Security settings \r\n on the network does not allow access to " + serverName + ".\r\n Please contact your System administrator.";
                            return false;
                        }
                        else
                        {
                            // The user says the connection is not working, so the message asks for
                            // internet access.
                            updatesConnectionMessage = "You need Internet access to share your PowerPoint online.";
                            return false;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ex.ToString();
                        // Any error other than a WebException during the fallback probe is
                        // reported as the server not responding.
                        updatesConnectionMessage = "You cannot share your PowerPoint at the moment as the server is not responding.";
                        return false;
                    }
                }
                catch (Exception e4)
                {
                    e4.ToString();
                    // Errors from the first probe that are not WebException, for example an
                    // invalid server name making Create throw, give the firewall message without
                    // any fallback probe.
                    updatesConnectionMessage = "The server is not responding or System Firewall / Security settings \r\n on the network does not allow access to " + serverName + ".\r\n Please contact your System administrator.";
                    return false;
                }
                finally
                {
                    httpWebRequest = null;
                    httpWebResponse = null;
                }
            }

            /// <summary>
            /// Open rensaLio Lite
            /// </summary>
            /// <returns></returns>
            private void OpenRensalioLite()
            {
                try
                {
                    try
                    {
                        // Launches aPLite.exe from the product install folder only when no window
                        // titled "rensaLio Lite" exists; otherwise that window is raised. Errors
                        // are shown in full, and the outer catch swallows anything thrown by the
                        // message box itself.
                        if (!FindWindow("rensaLio Lite"))
                        {
                            Process.Start(System.IO.Path.Combine(commonObject.ProductInstallPath, "aPLite.exe"));
                        }
                    }
                    catch (Exception e3)
                    {
                        MessageBox.Show(e3.ToString());
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Share PowerPoint online
            /// </summary>
            private void SharePowerPointOnline()
            {
                // Runs on the STA worker started by SharePowerPoint. Every exit path, whether
                // success, unreachable server or exception, sets waitDialogObject.ShouldCloseNow
                // so the modal wait dialog on the calling thread can close.
                try
                {
                    string sServer = "";
                    // An empty sharingPlatform setting falls back to "authorSTREAM". Any value
                    // other than "authorSTREAM" selects the second platform in each of the
                    // branches below.
                    string shareDestination = configSettings.GetConfigSettings("sharingPlatform");
                    if (shareDestination == "")
                    {
                        shareDestination = "authorSTREAM";
                    }

                    if (shareDestination == "authorSTREAM")
                    {
                        // SharingWebServer receives a config key and a default host name, and its
                        // result is the server probed next.
                        sServer = SharingWebServer("aSWebServer", "www.authorstream.com");
                    }
                    else
                    {
                        sServer = SharingWebServer("wiziqWebServer", "www.wiziq.com");
                    }

                    // On failure, CheckServerConnections has already written
                    // updatesConnectionMessage, which the else branch shows.
                    if (CheckServerConnections(sServer))
                    {
                        if (shareDestination == "authorSTREAM")
                        {
                            //App wont run if the username and appended _AS || _WZ does not exists in the keys
                            userName = configSettings.GetConfigSettings("defaultAsUser");
                            // The suffix ties stored keys to the platform. For example, default
                            // user "u" has its password stored under "u_AS", and each listed
                            // account's value is stored under its name plus the same suffix.
                            appendValue = "_AS";
                            userPassword = configSettings.GetConfigSettings(userName + appendValue);
                            usersList = configSettings.GetConfigSettings("aSUsersList");
                        }
                        else
                        {
                            //App wont run if the username and appended _AS || _WZ does not exists in the keys
                            userName = configSettings.GetConfigSettings("defaultWiziqUser");
                            appendValue = "_WZ";
                            userPassword = configSettings.GetConfigSettings(userName + appendValue);
                            usersList = configSettings.GetConfigSettings("wiziqUsersList");
                        }
                        //Prepare users list for the app
                        listofUsers = new Hashtable();
                        // An empty list leaves the table empty; it is rebuilt on every share.
                        if (usersList != "")
                        {
                            // For example, "a,b,a" gives the keys a and b, and the repeated a is
                            // skipped. Entries are not trimmed, so " b" would become a key of its
                            // own.
                            string[] listOfMailIds = usersList.Split(',');
                            for (int i = 0; i < listOfMailIds.Length; i++)
                            {
                                //Read login names
                                if (!listofUsers.ContainsKey(listOfMailIds[i].ToString()))
                                {
                                    listofUsers.Add(listOfMailIds[i].ToString(), configSettings.GetConfigSettings(listOfMailIds[i].ToString() + appendValue));
                                }
                            }
                        }
                        if (shareDestination == "authorSTREAM")
                        {
                            // The upload settings and, below, the form's UploadShareServer use the
                            // same platform chosen above.
                            uploadOptions = new WelteVan.Lite.Upload(WelteVan.Lite.Common.SharingServer.authorSTREAM);
                        }
                        else
                        {
                            uploadOptions = new WelteVan.Lite.Upload(WelteVan.Lite.Common.SharingServer.WiZiQ);
                        }
                        shareObject = new WelteVan.Lite.NewUploadShare(commonObject, uploadOptions);

                        // Without a stored default user, the form opens in simple mode and
                        // receives no user list.
                        if (userName == "")
                        {
                            shareObject.SetView(NewUploadShare.ViewMode.simpleUpload);
                        }
                        else
                        {
                            uploadOptions.LoginName = userName;
                            uploadOptions.LoginPassword = userPassword;
                            // A stored user is validated with its stored password. Full mode and
                            // the user's address are set only when validation succeeds, otherwise
                            // the form uses simple mode, and the user list is passed in either
                            // case.
                            if (uploadOptions.ValidateUser())
                            {
                                shareObject.SetView(NewUploadShare.ViewMode.fullUpload);
                                shareObject.UserMailId = userName;
                            }
                            else
                            {
                                shareObject.SetView(NewUploadShare.ViewMode.simpleUpload);
                            }
                            shareObject.UploadUsers = listofUsers;
                            shareObject.UploadUsersList = usersList;
                        }
                        if (shareDestination == "authorSTREAM")
                        {
                            shareObject.UploadShareServer = NewUploadShare.UploadServer.authorSTREAM;
                        }
                        else
                        {
                            shareObject.UploadShareServer = NewUploadShare.UploadServer.WiziQ;
                        }
                        // The form gets the add-in's own Config instance and the full path of the
                        // presentation to upload.
                        shareObject.ConfigObject = configSettings;
                        shareObject.LoadPPTFileInfo(powerPointfilePath);

                        using (EnableThemingInScope f = new EnableThemingInScope(true))
                        {
                            // The form's handle is created and its start position set inside the
                            // EnableThemingInScope block, which also spans the message loop below.
                            shareObject.CreateControl();
                            shareObject.StartPosition = FormStartPosition.CenterScreen;
                            // Signals the wait dialog to close just before the upload form's
                            // message loop starts.
                            waitDialogObject.ShouldCloseNow = true;
                            // Application.Run starts a message loop on this worker thread and
                            // returns when the upload form closes, after which the thread ends.
                            System.Windows.Forms.Application.Run(shareObject);
                        }
                    }
                    else
                    {
                        // The server could not be reached, so the wait dialog is released and the
                        // explanation from CheckServerConnections is shown.
                        waitDialogObject.ShouldCloseNow = true;
                        MessageBox.Show(updatesConnectionMessage, "Share PowerPoint", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }
                catch (Exception eShareObj)
                {
                    // Any error releases the wait dialog and shows the full exception text.
                    waitDialogObject.ShouldCloseNow = true;
                    MessageBox.Show(eShareObj.ToString());
                }
            }

            /// <summary>
            /// Share a powerpoint
            /// </summary>
            private void SharePowerPoint()
            {
                Thread sharePowerPointThread;
                // The save check runs on the calling thread before anything else. A false result
                // ends the flow, and its exceptions go to the caller.
                bool savePPT = SavePPTBeforeShare();

                if (!savePPT)
                {
                    return;
                }
                // When an "Upload and Share" window is already open, it is raised instead of
                // starting a second upload.
                if (!FindWindow("Upload and Share"))
                {
                    if (CheckForNetworkPath(applicationObject.ActivePresentation.Path))
                    {
                        // Joins Path and Name with a backslash, so "C:\Docs" and "Deck.pptx" give
                        // "C:\Docs\Deck.pptx". The result is stored for the worker thread to read.
                        powerPointfilePath = applicationObject.ActivePresentation.Path + "\\" + applicationObject.ActivePresentation.Name;
                    }
                    else
                    {
                        MessageBox.Show(applicationObject.ActivePresentation.Path + " is not a path on this computer." + System.Environment.NewLine + "Please copy the PowerPoint file to this computer and try again.", "Network paths not supported!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The wait dialog is created before the worker starts, because the worker sets
                    // ShouldCloseNow on it on every exit path.
                    waitDialogObject = new WaitDialog();
                    waitDialogObject.StartPosition = FormStartPosition.CenterScreen;
                    // The worker is STA for its Windows Forms UI, and it is a background thread,
                    // so it does not hold the process open.
                    sharePowerPointThread = new Thread(SharePowerPointOnline);
                    sharePowerPointThread.IsBackground = true;
                    sharePowerPointThread.SetApartmentState(ApartmentState.STA);
                    sharePowerPointThread.Start();
                    // ShowDialog blocks this thread until the worker signals ShouldCloseNow,
                    // either when the upload form opens or when sharing fails.
                    waitDialogObject.ShowDialog();
                }
            }

            /// <summary>
            /// Show online help
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteHelpMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                ShowOnlineHelp();
            }

            /// <summary>
            /// Show why upgrade window
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteWhyUpgradeMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                WhyUpgradeToAP();
            }

            /// <summary>
            /// Check updates
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteUpdatesMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                CheckUpdates();
            }

            /// <summary>
            /// Show Experience Measure Form
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteExperienceMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                ShowCustomerInfo();
            }

            /// <summary>
            /// Show options and settings
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteSettingsMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                // Opens the Options dialog on panel 2, the same panel that SetOptions uses.
                ShowSettings(2, officeVersion);
            }

            /// <summary>
            /// Share PowerPoint
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteShareMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                SharePowerPoint();
            }

            /// <summary>
            /// Send powerpoint to rensaLio Lite
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void sendToAPLiteMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                try
                {
                    // Exceptions from SendToAPLite, including those rethrown by SavePPTBeforeSend,
                    // are swallowed here. The ribbon callback SendToApLite has no such guard.
                    SendToAPLite();
                }
                catch
                {
                }
            }

            /// <summary>
            /// About
            /// </summary>
            /// <param name="Ctrl"></param>
            /// <param name="CancelDefault"></param>
            private void aPLiteAboutMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                ShowAboutWindow();
            }

            /// <summary>
            /// Upgrade
            /// </summary>
            private void aPLiteUpgradeNowMenu_Click(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                UpgradeToRensaLio();
            }

            /// <summary>
            ///     Implements the OnBeginShutdown method of the
            ///     IDTExtensibility2 interface.
            ///     Receives notification that the host
            ///     application is being unloaded.
            /// </summary>
            public void OnBeginShutdown(ref System.Array custom)
            {
                try
                {
                    // Releases the host COM object and forces a collection before touching the
                    // task pane. All steps share one try, so if one throws, for example a null
                    // sampleAX when no task pane was created, the later steps are skipped and the
                    // error is ignored.
                    Marshal.ReleaseComObject(applicationObject);
                    GC.Collect();
                    sampleAX.Dispose();
                    CTP.Delete();
                    ribbon = null;
                }
                catch
                {
                }
            }

        #endregion

        #region "Ribbon / Callback methods"

            /// <summary>
            /// Show how it Works
            /// </summary>
            /// <param name="control"></param>
            public void ShowHowItWorks(Microsoft.Office.Core.IRibbonControl control)
            {
                // Ribbon onAction callback. Office binds it by name and signature from the ribbon
                // XML, so both must stay unchanged.
                HowDoesItWorks();
            }

            /// <summary>
            /// Check for updates
            /// </summary>
            /// <param name="control"></param>
            public void CheckForUpdates(Microsoft.Office.Core.IRibbonControl control)
            {
                // Starts the update check on a background thread and returns at once.
                CheckUpdates();
            }

            /// <summary>
            /// Open online help
            /// </summary>
            /// <param name="control"></param>
            public void OnlineHelp(Microsoft.Office.Core.IRibbonControl control)
            {
                ShowOnlineHelp();
            }

            /// <summary>
            /// Send ppt to apllite
            /// </summary>
            /// <param name="control"></param>
            public void SendToApLite(Microsoft.Office.Core.IRibbonControl control)
            {
                SendToAPLite();
            }

            /// <summary>
            /// Open rensalio lite
            /// </summary>
            /// <param name="control"></param>
            public void OpenAPLite(Microsoft.Office.Core.IRibbonControl control)
            {
                OpenRensalioLite();
            }

            /// <summary>
            /// Share ppt online
            /// </summary>
            /// <param name="control"></param>
            public void ShareOnline(Microsoft.Office.Core.IRibbonControl control)
            {
                // Runs the same save, local-path and wait-dialog flow as the command-bar share
                // button.
                SharePowerPoint();
            }

            /// <summary>
            /// Why upgrade
            /// </summary>
            /// <param name="control"></param>
            public void WhyUpgrade(Microsoft.Office.Core.IRibbonControl control)
            {
                WhyUpgradeToAP();
            }

            /// <summary>
            /// The trimmed text replaces userName, but SharePowerPointOnline overwrites userName
            /// from configuration before using it.
            /// </summary>
            public void SetUserName(Microsoft.Office.Core.IRibbonControl control, string text)
            {
                userName = text.Trim();
            }

            public void SetPassword(Microsoft.Office.Core.IRibbonControl control, string text)
            {
                // Same as SetUserName but for the password field, and it is overwritten the same
                // way when sharing starts.
                userPassword = text.Trim();
            }

            /// <summary>
            /// Show about rensalio lite
            /// </summary>
            private void ShowAboutWindow()
            {
                try
                {
                    using (EnableThemingInScope f = new EnableThemingInScope(true))
                    {
                        // The handle is created before the modal display; any error is ignored.
                        AboutUs objAbout = new AboutUs();
                        objAbout.CreateControl();
                        objAbout.ShowDialog();
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Show customer information form
            /// </summary>

            private void ShowCustomerInfo()
            {
                try
                {
                    using (EnableThemingInScope f = new EnableThemingInScope(true))
                    {
                        // CustomerInfo receives commonObject by ref, so it can replace the
                        // instance held in this field.
                        CustomerInfo objCustomerXP = new CustomerInfo(ref commonObject);
                        objCustomerXP.CreateControl();
                        objCustomerXP.ShowDialog();
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Show customer information form
            /// </summary>
            /// <param name="control"></param>
            public void ShowCustomerExperience(Microsoft.Office.Core.IRibbonControl control)
            {
                ShowCustomerInfo();
            }

            public void ShowAbout(Microsoft.Office.Core.IRibbonControl control)
            {
                ShowAboutWindow();
            }

            /// <summary>
            /// panelToshow picks the dialog's starting panel: callers pass 1 for account settings
            /// and 2 for options. commonObject is assigned after CreateControl and before
            /// ShowDialog.
            /// </summary>
            private void ShowSettings(short panelToshow, string officeversion)
            {
                try
                {
                    using (EnableThemingInScope f = new EnableThemingInScope(true))
                    {
                        WelteVan.Lite.Options oP = new WelteVan.Lite.Options(panelToshow, officeversion);
                        oP.CreateControl();
                        oP.SetCommonFields = commonObject;
                        oP.ShowDialog();
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Show user validation panel
            /// </summary>
            /// <param name="control"></param>
            public void ShowAccountSettings(Microsoft.Office.Core.IRibbonControl control)
            {
                ShowSettings(1, officeVersion);
            }

            /// <summary>
            /// Show options and settings
            /// </summary>
            /// <param name="control"></param>
            public void SetOptions(Microsoft.Office.Core.IRibbonControl control)
            {
                // Settings are refused for a presentation on a network path. An unsaved
                // presentation, whose Path is empty, passes because CheckForNetworkPath returns
                // true for an empty path.
                if (CheckForNetworkPath(applicationObject.ActivePresentation.Path))
                {
                    ShowSettings(2, officeVersion);
                }
                else
                {
                    MessageBox.Show(applicationObject.ActivePresentation.Path + " is not a path on this computer." + System.Environment.NewLine + "Please copy the PowerPoint file to this computer and try again.", "Network paths not supported!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            /// <summary>
            /// Treats a Path shorter than 3 characters as unsaved: an unsaved presentation has an
            /// empty Path, while a saved one has at least a drive root such as "C:\". It returns
            /// true when the file is already saved or saved now, and false on No or Cancel.
            /// </summary>
            private bool SavePPTBeforeShare()
            {
                try
                {
                    //Is the PowerPoint File being open ?
                    if (applicationObject.ActivePresentation.Path.Length < 3)
                    {
                        if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Please save the PowerPoint file in order to share it." + "\r\n" + "Do you want to save it now?", "rensaLio Lite", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                        {
                            SaveFileDialog objSavePPTFile = new SaveFileDialog();
                            objSavePPTFile.DefaultExt = "*.ppt";
                            objSavePPTFile.AddExtension = true;
                            // The share dialog offers only .ppt and .pps whatever the host
                            // version, unlike SavePPTBeforeSend.
                            objSavePPTFile.Filter = "PowerPoint Files|*.ppt;*.pps";
                            if (DialogResult.Cancel == objSavePPTFile.ShowDialog())
                            {
                                return false;
                            }
                            else
                            {
                                // Saves under the chosen name in the host's default format. The
                                // caller then reads the new Path for its local-drive check.
                                applicationObject.ActivePresentation.SaveAs(objSavePPTFile.FileName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    // Errors are rethrown. SharePowerPoint has no handler, so they reach its
                    // caller.
                    throw;
                }
            }
            private bool SavePPTBeforeSend()
            {
                try
                {
                    //Is the PowerPoint File being open ?
                    if (applicationObject.ActivePresentation.Path.Length < 3)
                    {
                        if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Please save the PowerPoint file in order to send it." + "\r\n" + "Do you want to save it now?", "rensaLio Lite", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                        {
                            SaveFileDialog objSavePPTFile = new SaveFileDialog();
                            objSavePPTFile.DefaultExt = "*.ppt";
                            objSavePPTFile.AddExtension = true;
                            // For example, version "11" gives 11 < 12 and only .ppt and .pps are
                            // offered, while "12" or later also offers .pptx and .ppsx.
                            if (Convert.ToDouble(version) < 12)
                                objSavePPTFile.Filter = "PowerPoint Files|*.ppt;*.pps";
                            else
                                objSavePPTFile.Filter = "PowerPoint Files|*.ppt;*.pps;*.pptx;*.ppsx";
                            if (DialogResult.Cancel == objSavePPTFile.ShowDialog())
                            {
                                return false;
                            }
                            else
                            {
                                applicationObject.ActivePresentation.SaveAs(objSavePPTFile.FileName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        #endregion

        #region "Callback methods for the ribbon"


            /// <summary>
            /// Upgrade now button in ribbon
            /// </summary>
            /// <param name="control"></param>
            public void Upgrade(Microsoft.Office.Core.IRibbonControl control)
            {
                // Upgrade button callback; it opens the same page as the command-bar upgrade item.
                UpgradeToRensaLio();
            }

            /// <summary>
            /// Show hide upgrade group
            /// </summary>
            /// <param name="control"></param>
            public void ShowUpgradeGroup(Microsoft.Office.Core.IRibbonControl control)
            {
            }

            public void OnLoadRibbon(IRibbonUI ribbonUI)
            {
                // The stored handle is needed by the checkbox callbacks, which call Invalidate on
                // it.
                this.ribbon = ribbonUI;
            }

            /// <summary>
            /// Show hide user validation control
            /// </summary>
            /// <param name="control"></param>
            /// <returns></returns>
            public bool ShowUserValidation(Microsoft.Office.Core.IRibbonControl control)
            {
                return showUserValidationPanel;
            }

            /// <summary>
            /// Show / Hide upgrade button in upgrade now group
            /// </summary>
            /// <param name="control"></param>
            /// <returns></returns>
            public bool ShowUpgrade(Microsoft.Office.Core.IRibbonControl control)
            {
                // getVisible callback. Its value is set once, during OnConnection, by
                // CheckInstallation.
                return showHideUpgrade;
            }

            /// <summary>
            /// Read the custom UI from resourcesc
            /// </summary>
            /// <param name="RibbonID"></param>
            /// <returns></returns>
            string IRibbonExtensibility.GetCustomUI(String RibbonID)
            {
                // The ribbon markup comes from an embedded resource. RibbonID is ignored, so every
                // ribbon type receives the same XML.
                return WelteVan.Lite.Config.GetResource("selriRelPPTCustomUI.xml");
            }

            /// <summary>
            /// Online search for images
            /// </summary>
            /// <param name="control"></param>
            public void OnLiveSearch(IRibbonControl control)
            {
                // Does nothing while the search text is empty. Otherwise it shows the task pane
                // and searches, relying on CTP and sampleAX having been created by
                // CTPFactoryAvailable.
                if (!String.IsNullOrEmpty(SearchText))
                {
                    //Task Pane Handling
                    CTP.Visible = true;
                    sampleAX.Search(SearchText);
                }
            }

            public void MyEditBoxCallbackOnChange(IRibbonControl control, string text)
            {
                // Stores the latest text as typed, without trimming.
                SearchText = text;
            }

            public string OnGetLabel(IRibbonControl control)
            {
                return uploadGroupLabel;
            }

            public void UploadSplitButtonCallbackOnAction(IRibbonControl control)
            {
                // checkWiZiQ is tested first. Each branch writes sharingPlatform before sharing,
                // and if neither flag is set nothing happens.
                if (checkWiZiQ)
                {
                    configSettings.SetConfigSettings("sharingPlatform", "WiZiQ");
                    SharePowerPoint();
                }
                else if (checkauthorSTREAM)
                {
                    configSettings.SetConfigSettings("sharingPlatform", "authorSTREAM");
                    SharePowerPoint();
                }
            }

            public void AsCheckBoxOnAction(IRibbonControl control, bool pressed)
            {
                // Forces pressed to true, so clicking a checked box leaves it checked. The two
                // checkboxes then behave like radio buttons with one always selected.
                if (!pressed)
                    pressed = true;
                checkauthorSTREAM = pressed;
                if (checkWiZiQ)
                    checkWiZiQ = false;
                uploadGroupLabel = "authorSTREAM";
                Supertip = "Upload PowerPoint to authorSTREAM";
                // Invalidate makes Office query the dynamic callbacks again, picking up the new
                // label, supertip, pressed states and button image.
                ribbon.Invalidate();
                platform = "authorSTREAM";
                // The timer defers the sharingPlatform write and the share to timer_Tick about 100
                // ms later, after this callback has returned.
                timer.Start();

            }
            public void WizCheckBoxOnAction(IRibbonControl control, bool pressed)
            {
                // Mirror of AsCheckBoxOnAction for the second platform: it selects WiZiQ, clears
                // the other flag and starts the same timer.
                if (!pressed)
                    pressed = true;
                checkWiZiQ = pressed;
                if (checkauthorSTREAM)
                    checkauthorSTREAM = false;
                uploadGroupLabel = "WiZiQ";
                Supertip = "Upload PowerPoint to WiZiQ";
                ribbon.Invalidate();
                platform = "WiZiQ";
                timer.Start();
            }

            public bool AsGetPressed(IRibbonControl control)
            {
                return this.checkauthorSTREAM;
            }

            public bool WizGetPressed(IRibbonControl control)
            {
                return this.checkWiZiQ;
            }

            public string OnGetSupertip(IRibbonControl control)
            {
                return Supertip;
            }

            public stdole.IPictureDisp OnGetImageForUploadButton(IRibbonControl control)
            {
                // The upload button image follows checkWiZiQ; any other state shows the first
                // platform's icon.
                if (checkWiZiQ)
                {
                    return PictureConverter.ImageToPictureDisp(WelteVan.Lite.Config.GetAddinImage("wiz_32x32.gif"));
                }
                else
                {
                    return PictureConverter.ImageToPictureDisp(WelteVan.Lite.Config.GetAddinImage("aS_32x32.gif"));
                }
            }

            public void OnOptionsAndSettings(IRibbonControl control)
            {
                if (CheckForNetworkPath(applicationObject.ActivePresentation.Path))
                {
                    // Opens the settings on panel 1, unlike SetOptions, which opens panel 2. It is
                    // subject to the same local-path check.
                    ShowSettings(1, officeVersion);
                }
                else
                {
                    MessageBox.Show(applicationObject.ActivePresentation.Path + " is not a path on this computer." + System.Environment.NewLine + "Please copy the PowerPoint file to this computer and try again.", "Network paths not supported!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            public stdole.IPictureDisp GetImage(string imageName)
            {
                // A name ending in "ico" is converted as an icon and any other name as an image.
                // The test is case-sensitive, so "X.ICO" takes the image route.
                if (imageName.EndsWith("ico"))
                {
                    return PictureConverter.IconToPictureDisp(WelteVan.Lite.Config.GetAddinIcon(imageName));
                }
                else
                {
                    return PictureConverter.ImageToPictureDisp(WelteVan.Lite.Config.GetAddinImage(imageName));
                }
            }

            /// <summary>
            /// Create task pane for live image search
            /// </summary>
            /// <param name="CTPFactoryInst"></param>
            public void CTPFactoryAvailable(Microsoft.Office.Core.ICTPFactory CTPFactoryInst)
            {
                using (EnableThemingInScope f = new EnableThemingInScope(true))
                {
                    try
                    {
                        // The pane is created only once per add-in instance; a later factory call
                        // keeps the existing pane.
                        if (sampleAX == null)
                        {
                            // Creates the pane from the control's ProgID. Docking is limited to
                            // the sides, it starts on the right, and it is 230 pixels wide.
                            CTP = CTPFactoryInst.CreateCTP("WelteVan.aPSearchTaskPane", "Search And Add Images", missing);
                            CTP.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoHorizontal;
                            CTP.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                            CTP.Width = 230;
                            // ContentControl is the created control instance, cast to its class so
                            // that OnLiveSearch can call Search and OnBeginShutdown can call
                            // Dispose.
                            sampleAX = ((WelteVan.aPSearchTaskPane)CTP.ContentControl);
                            sampleAX.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        }
                    }
                    catch (Exception ctpExc)
                    {
                        // Shows the full exception text when the pane or its control cannot be
                        // created; sampleAX then stays null.
                        MessageBox.Show(ctpExc.ToString());
                    }
                }
            }

            #endregion

            /// <summary>
            /// Check whether the path is empty or on a local drive
            /// </summary>
            /// <param name="path"></param>
            /// <returns></returns>
            private bool CheckForNetworkPath(string path)
            {
                // Returns true when the path starts with any logical drive root, for example
                // "C:\Docs" against "C:\", and also for an empty path. "\\server\share\Docs"
                // matches no drive and returns false. The empty-path test sits inside the loop, so
                // it only counts when at least one drive exists.
                System.String[] drives = System.Environment.GetLogicalDrives();
                bool localDrive = false;
                for (int iCount = 0; iCount < drives.Length; iCount++)
                {
                    if ((path.StartsWith(drives[iCount])) || (String.IsNullOrEmpty(path)))
                    {
                        localDrive = true;
                    }
                }
                return localDrive;
            }

            private void timer_Tick(object sender, EventArgs e)
            {
                // Stops first so the timer fires once per Start. SharePowerPoint then blocks in a
                // modal wait dialog that pumps messages, and a running timer would tick again
                // during that wait.
                timer.Stop();
                configSettings.SetConfigSettings("sharingPlatform", platform);
                SharePowerPoint();
            }

            private void timer1_Tick(object sender, EventArgs e)
            {
            }
        }
    }
    #pragma warning restore 1591
