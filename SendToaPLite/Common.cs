/*
 * Manages the per-user settings XML for the tool and the file work around publishing a
 * presentation. The constructor fixes the settings, solution, projects and log paths under the
 * user's Documents folder and immediately reads the settings file, creating it with defaults if it
 * is absent. The Default* properties re-read that file on every access, and the template and
 * settings readers add and save any element they find missing. GetDefaultTemplateInfo stores the
 * chosen layout and color in a field that CopyDefaultFiles later uses to pick the template files
 * it copies into an output folder. The remaining helpers scale and copy images, format times,
 * shorten titles and list usable drives, logging failures to the dated log file before rethrowing.
 */
namespace WelteVan.Lite
{
    // The Common Class contains all the common methods & variables that are required by the APLite Tool
    internal class Common
    {
        // holds the Presenter Information
        internal struct PresenterProfile
        {
            /// <summary>
            /// Every field is a string, including the heights and widths, copied verbatim from the
            /// matching child element of the selected profile; a field stays null when its element
            /// is missing.
            /// </summary>
            internal string profileName;
            internal string presenterTitle;
            internal string presenterName;
            internal string presenterOrganization;
            internal string presenterEMail;
            internal string presenterLogo;
            internal string presenterLogoHeight;
            internal string presenterLogoWidth;
            internal string presenterImage;
            internal string presenterImageHeight;
            internal string presenterImageWidth;
        }
        // holds the Presentation Settings
        internal struct PresentationSettings
        {
            /// <summary>
            /// Filled by GetDefaultSettings from the settings element's attributes by position, so
            /// this field order mirrors the attribute order the file must keep; defaultlocation
            /// comes from a separate element.
            /// </summary>
            internal string imagequality;
            internal string audioquality;
            internal string usenarrations;
            internal string showspeakernotes;
            internal string defaultlocation;
        }
        // holds the Template Information
        internal struct PresentationTemplate
        {
            /// <summary>
            /// Both parts come from one 'layout~color' attribute value split at the last tilde;
            /// color chooses the player file and color XML copied by CopyDefaultFiles, and layout
            /// chooses the layout XML.
            /// </summary>
            internal string color;
            internal string layout;
        }

        private Common.PresenterProfile defaultProfile;
        /// <summary>
        /// Set only by GetDefaultTemplateInfo and read by CopyDefaultFiles, so a template read must
        /// happen on this instance before copying.
        /// </summary>
        private Common.PresentationTemplate defaultTemplate;
        /// <summary>
        /// Filled during construction by GetPaths; the DefaultSettings property re-reads the file
        /// rather than returning this copy.
        /// </summary>
        private Common.PresentationSettings defaultSettings;

        // Const declarations
        private const int logoWidth = 200;
        private const int logoHeight = 55;
        private const int presenterImageWidth = 180;
        private const int presenterImageHeight = 240;
        internal const string SLIDE_PREVIEW_THUMBNAIL = "600,400";
        internal const string SLIDE_THUMBNAIL = "200,150";
        /// <summary>
        /// Set as side effects of GetDefaultSettings(false) and CreateSettingsXML; showCustomerInfo
        /// ends true only when the settings file or its customerinfo element had to be created
        /// during that read.
        /// </summary>
        private bool showQuickStart, showCustomerInfo;
        /// <summary>
        /// Set in GetPaths to the 'authorGEN Projects' folder in Documents; GetDefaultSettings then
        /// replaces it with the file's defaultlocation, and a newly written settings file stores
        /// its current value as the default location.
        /// </summary>
        private string projectsPath = "";
        /// <summary>
        /// Every settings load, create and save goes through this path.
        /// </summary>
        private string projectSettingsFilePath = "";
        private string logFilePath = "";
        private string solutionFilePath = "";
        private string installFolder = "";
        private System.Xml.XmlDocument settingsXMLDom = null;
        /// <summary>
        /// Filled only by GetDefaultSettings(true) from the automaticupdates element.
        /// </summary>
        private string defaultUpdatesOption = "";
        private string defaultProfileName = "";
        /// <summary>
        /// Logger used by every logging method here together with logFilePath; it is created in the
        /// constructor before GetPaths because the settings read that GetPaths triggers already
        /// writes log lines.
        /// </summary>
        private WelteVan.APException.RensaLioException excepLog = null;
        /// <summary>
        /// Starts true and changes only when GetDefaultSettings(false) finds an existing
        /// customerinfo element; any text other than 'no', in any letter case, keeps it true.
        /// </summary>
        private bool sendCustomerInfo = true;

        /// <summary>
        /// Construction touches the disk: it creates the Settings folder if needed and, if the
        /// settings file is missing, writes a default one.
        /// </summary>
        internal Common()
        {
            excepLog = new APException.RensaLioException();
            // After this call all paths are set and the settings file exists, which
            // GetDefaultProfileInfo and GetDefaultTemplateInfo depend on because they load the
            // file without creating it.
            this.GetPaths();
        }

        /// <summary>
        /// StartupPath of the executable that started the process; CopyDefaultFiles resolves its
        /// template source files under this folder's Common\Templates subfolder.
        /// </summary>
        internal string ProductInstallPath => installFolder;

        /// <summary>
        /// Each access reloads and parses the settings file and writes a log line, so read it once
        /// into a local when several fields are needed.
        /// </summary>
        internal Common.PresenterProfile DefaultProfile => this.GetDefaultProfileInfo();

        /// <summary>
        /// Besides returning the template, each access updates the defaultTemplate field and may
        /// add and save a missing template element.
        /// </summary>
        internal Common.PresentationTemplate DefaultTemplate => this.GetDefaultTemplateInfo();

        /// <summary>
        /// A full read (onlyLocation false), so each access can also update projectsPath,
        /// showQuickStart, showCustomerInfo and sendCustomerInfo and save missing elements.
        /// </summary>
        internal Common.PresentationSettings DefaultSettings => this.GetDefaultSettings(false);

        internal string DefaultProjectsPath
        {
            get
            {
                return this.projectsPath;
            }
            set
            {
                // The setter changes only the in-memory value; nothing here writes it back to the
                // settings file, and a later settings read can overwrite it from the stored
                // defaultlocation.
                this.projectsPath = value;
            }
        }

        internal string ProjectSettingsPath
        {
            get
            {
                return this.projectSettingsFilePath;
            }
            set
            {
                // Setting this redirects every later settings load, create and save to another
                // file; the log path is not derived from it.
                this.projectSettingsFilePath = value;
            }
        }

        internal string ProjectsSolutionPath
        {
            get
            {
                return this.solutionFilePath;
            }
            set
            {
                this.solutionFilePath = value;
            }
        }

        /// <summary>
        /// Named after the day of construction, so an instance that lives past midnight keeps
        /// writing to the first day's file.
        /// </summary>
        internal string LogFilePath => this.logFilePath;

        /// <summary>
        /// Copies the player, page and script files plus the chosen layout and color XML from the
        /// install's Common\Templates folder into outputPath, overwriting existing files. It reads
        /// the defaultTemplate field, so DefaultTemplate or GetDefaultTemplateInfo must run first
        /// on this instance; with color still null the Equals call throws. outputPath must already
        /// contain a Data subfolder, since File.Copy does not create directories.
        /// </summary>
        internal void CopyDefaultFiles(string outputPath)
        {
            excepLog.WriteLog(logFilePath, "Start copying default files in CopyDefaultFiles method in Common Class ----\n\r");
            string str = "";
            string destFileName = "";
            try
            {
                // Only the color 'silver', in any letter case, selects silver.swf; every other
                // color uses index.swf, and either one is copied under the name index.swf.
                if (this.defaultTemplate.color.Equals("silver", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    str = installFolder + @"\Common\Templates\silver.swf";
                }
                else
                {
                    str = installFolder + @"\Common\Templates\index.swf";
                }
                destFileName = outputPath + @"\index.swf";
                System.IO.File.Copy(str, destFileName, true);
                // Resetting the attributes to Normal clears a read-only flag carried over from the
                // install copy, so a later overwriting copy into the same output folder does not
                // fail on it.
                System.IO.File.SetAttributes(destFileName, System.IO.FileAttributes.Normal);
                str = installFolder + @"\Common\Templates\index.html";
                destFileName = outputPath + @"\index.html";
                System.IO.File.Copy(str, destFileName, true);
                System.IO.File.SetAttributes(destFileName, System.IO.FileAttributes.Normal);
                str = installFolder + @"\Common\Templates\AC_RunActiveContent.js";
                destFileName = outputPath + @"\AC_RunActiveContent.js";
                System.IO.File.Copy(str, destFileName, true);
                System.IO.File.SetAttributes(destFileName, System.IO.FileAttributes.Normal);
                // A layout without its own XML file falls back to E-Learning Standard.xml, for
                // example a layout 'Custom' with no Custom.xml; the copy is always named
                // layout.xml.
                if (System.IO.File.Exists(installFolder + @"\Common\Templates\" + this.defaultTemplate.layout + ".xml"))
                {
                    str = installFolder + @"\Common\Templates\" + this.defaultTemplate.layout + ".xml";
                }
                else
                {
                    str = installFolder + @"\Common\Templates\E-Learning Standard.xml";
                }
                destFileName = outputPath + @"\Data\layout.xml";
                System.IO.File.Copy(str, destFileName, true);
                System.IO.File.SetAttributes(destFileName, System.IO.FileAttributes.Normal);
                // Same fallback pattern for the color, defaulting to blue.xml, and the copy is
                // always named color.xml.
                if (System.IO.File.Exists(installFolder + @"\Common\Templates\" + this.defaultTemplate.color + ".xml"))
                {
                    str = installFolder + @"\Common\Templates\" + this.defaultTemplate.color + ".xml";
                }
                else
                {
                    str = installFolder + @"\Common\Templates\blue.xml";
                }
                destFileName = outputPath + @"\Data\color.xml";
                System.IO.File.Copy(str, destFileName, true);
                System.IO.File.SetAttributes(destFileName, System.IO.FileAttributes.Normal);
            }
            catch (System.UnauthorizedAccessException e)
            {
                // All three handlers log the full exception text and rethrow with throw, so
                // callers see the original exception type and stack.
                excepLog.WriteLog(logFilePath, "CopyDefaultFiles method in Common Class failed with ErrorMessage :" + e.ToString() + "----\n\r");
                throw;
            }
            catch (System.IO.FileNotFoundException e)
            {
                excepLog.WriteLog(logFilePath, "CopyDefaultFiles method in Common Class failed with ErrorMessage :" + e.ToString() + "----\n\r");
                throw;
            }
            catch (System.Exception e)
            {
                excepLog.WriteLog(logFilePath, "CopyDefaultFiles method in Common Class failed with ErrorMessage :" + e.ToString() + "----\n\r");
                throw;
            }
        }

        internal string ArrangeDateAsMMDDYYYY(System.DateTime dateToArrange)
        {
            // Builds month/day/year hour:minute:second from the numeric components with no zero
            // padding and a 0-23 hour; for example 9 hours, 5 minutes and 3 seconds give the time
            // part '9:5:3'. The result does not depend on the current culture.
            string str3 = dateToArrange.Month.ToString() + "/" + dateToArrange.Day.ToString() + "/" + dateToArrange.Year.ToString() + " " + dateToArrange.Hour.ToString() + ":" + dateToArrange.Minute.ToString() + ":" + dateToArrange.Second.ToString();
            return str3;
        }

        private static string ConvertMilliSecondsToString(int milliSeconds)
        {
            try
            {
                // The TimeSpan also holds days, but only Hours (0-23), Minutes, Seconds and
                // Milliseconds are printed, so 90,000,000 ms (25 hours) prints as '01:00:00.0'.
                System.TimeSpan timeSpan = new System.TimeSpan(0, 0, 0, 0, milliSeconds);
                string str = timeSpan.Hours.ToString();
                string str2 = timeSpan.Minutes.ToString();
                string str3 = timeSpan.Seconds.ToString();
                string str4 = timeSpan.Milliseconds.ToString();
                // Hours, minutes and seconds are padded to two digits while milliseconds are not:
                // 3,723,004 ms becomes 1 h 2 m 3 s 4 ms and prints '01:02:03.4'.
                if (str.Length == 1)
                {
                    str = "0" + str;
                }
                if (str2.Length == 1)
                {
                    str2 = "0" + str2;
                }
                if (str3.Length == 1)
                {
                    str3 = "0" + str3;
                }
                return (str + ":" + str2 + ":" + str3 + "." + str4);
            }
            catch (System.Exception exception)
            {
                // On failure the message goes to the console only and null is returned, so callers
                // must handle a null string.
                System.Console.Write(exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Registers presentationPath in a Flash Player trust file under the user's roaming
        /// application data, so locally opened Flash content from that path is trusted. The file is
        /// read whole first, then reopened in append mode, and the path is added on its own line
        /// only when it does not already occur in the text. Every failure is logged and swallowed,
        /// so callers get no signal that registration failed.
        /// </summary>
        internal void PutGlobalSettingsEntryForFlash(string presentationPath)
        {
            excepLog.WriteLog(logFilePath, "PutGlobalSettingsEntryForFlash method in Common Class called----\n\r");
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Macromedia\Flash Player\#Security\FlashPlayerTrust";
            System.IO.StreamWriter streamWriter = null;
            System.IO.FileStream fileStream = null;
            System.IO.StreamReader streamReader = null;
            try
            {
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                string securityPath = path + @"\authorpoint.txt";
                // OpenOrCreate makes the first call create an empty trust file, so ReadToEnd
                // returns an empty string and the path is then appended.
                fileStream = new System.IO.FileStream(securityPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                streamReader = new System.IO.StreamReader(fileStream);
                string fileData = streamReader.ReadToEnd();
                streamReader.Close();
                streamReader = null;
                fileStream.Close();
                fileStream = null;
                // The reading handle is closed before this reopen; Append positions at the end of
                // the file so existing entries are kept. This stream is opened even when nothing
                // needs writing and is then closed in finally.
                fileStream = new System.IO.FileStream(securityPath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                // The duplicate check is a plain substring search, so a path that appears inside a
                // longer existing entry, such as C:\Pres inside C:\Presentations, counts as
                // already present.
                if (fileData.IndexOf(presentationPath) < 0)
                {
                    streamWriter = new System.IO.StreamWriter(fileStream);
                    // The leading line break keeps the new path off the end of a last line that
                    // has no trailing newline; it can leave blank lines between entries.
                    streamWriter.WriteLine("\r\n" + presentationPath);
                    streamWriter.Flush();
                    streamWriter.Close();
                    streamWriter = null;
                }
            }
            catch (System.Exception exception)
            {
                excepLog.WriteLog(logFilePath, "PutGlobalSettingsEntryForFlash method in Common Class failed with Error message: " + exception.ToString() + "----\n\r");
                exception = null;
            }
            finally
            {
                // Closes whatever is still open after an exception or on the normal path; closing
                // a stream already closed through its writer has no further effect.
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }
                if (streamWriter != null)
                {
                    streamWriter.Close();
                    streamWriter = null;
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
        }

        /// <summary>
        /// Shortens title to at most charsRequired characters, cutting back to a word boundary and
        /// appending '...' when the character it tests is not a space. Titles no longer than
        /// charsRequired, and titles exactly one character too long, are returned unchanged.
        /// </summary>
        internal string BreakTitle(string title, int charsRequired)
        {
            string str = title;
            try
            {
                if (title.Length > charsRequired)
                {
                    str = title.Substring(0, charsRequired);
                    if (str.Length + 1 == title.Length)
                    {
                        str = title;
                    }
                    else if (title.Substring(str.Length + 1, 1) != " ")
                    {
                        // A cut with no space, or whose only space is at index 0, stays as the
                        // hard cut without '...'; the same hard cut is returned when the tested
                        // character is a space.
                        if (str.LastIndexOf(" ") > 0)
                        {
                            str = str.Substring(0, str.LastIndexOf(" ")) + "...";
                        }
                    }
                }
                return str;
            }
            catch (System.Exception exception)
            {
                // Any exception, such as from a null title or a negative charsRequired, yields an
                // empty string instead of propagating.
                exception = null;
                return "";
            }
        }

        /// <summary>
        /// Order matters: FetchLogFilePath creates the Settings folder that holds both the log and
        /// settings.xml, and projectsPath must hold the Documents default before GetDefaultSettings
        /// runs, because a missing settings file or defaultlocation element is written from it.
        /// </summary>
        private void GetPaths()
        {
            projectSettingsFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\authorGEN Projects\Settings\settings.xml";
            solutionFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\authorGEN Projects\solution.xml";
            installFolder = System.Windows.Forms.Application.StartupPath;
            projectsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\authorGEN Projects";
            this.FetchLogFilePath();
            this.defaultSettings = this.GetDefaultSettings(false);
        }

        /// <summary>
        /// Names the log file after today's date as the current culture's DateTime.ToString renders
        /// it, with slashes removed and everything from the first space on dropped, so one file is
        /// used per day. The culture's format must contain a space; otherwise IndexOf returns -1
        /// and Substring throws during construction.
        /// </summary>
        private void FetchLogFilePath()
        {
            string str = System.DateTime.Today.ToString().Replace("/", "");
            str = str.Substring(0, str.IndexOf(" "));
            logFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (!System.IO.Directory.Exists(logFilePath + @"\authorGEN Projects\Settings"))
            {
                // CreateDirectory also creates the parent 'authorGEN Projects' folder; the
                // settings file saved later during construction depends on this folder existing.
                System.IO.Directory.CreateDirectory(logFilePath + @"\authorGEN Projects\Settings");
            }
            logFilePath = logFilePath + @"\authorGEN Projects\Settings\AP_Lite_" + str + ".log";
        }

        /// <summary>
        /// Returns drive root names as Environment.GetLogicalDrives reports them, such as 'C:\', in
        /// that order, keeping only fixed, removable and network drives; optical, RAM, unknown and
        /// rootless drives are dropped.
        /// </summary>
        internal System.Collections.ArrayList GetValidSystemDrives()
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            try
            {
                string[] logicalDrives = System.Environment.GetLogicalDrives();
                for (int i = 0; i < logicalDrives.Length; i++)
                {
                    string drive = logicalDrives[i];
                    System.IO.DriveInfo driveInfo = new System.IO.DriveInfo(drive);
                    if (driveInfo.DriveType == System.IO.DriveType.Fixed || driveInfo.DriveType == System.IO.DriveType.Removable || (driveInfo.DriveType == System.IO.DriveType.Network))
                    {
                        arrayList.Add(drive);
                    }
                }
                return arrayList;
            }
            catch (System.Exception exc)
            {
                // The exception text goes into the logger's Description and a fixed code string is
                // written as the message before rethrowing.
                excepLog.Description = exc.ToString();
                excepLog.WriteLog(logFilePath, "APCO_839");
                throw;
            }
        }

        /// <summary>
        /// Writes a fresh settings document with default values to projectSettingsFilePath,
        /// replacing any existing file, and sets showCustomerInfo. Of its root's children,
        /// GetDefaultSettings, GetDefaultTemplateInfo and GetDefaultProfileInfo read profiles,
        /// template, settings, defaultlocation, automaticupdates, showquickstart and customerinfo;
        /// the aG4PPT subtree is only written here.
        /// </summary>
        internal void CreateSettingsXML()
        {
            try
            {
                excepLog.WriteLog(logFilePath, "CreateSettingsXML method in Common Class called ----\n\r");
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                System.Xml.XmlProcessingInstruction newChild = null;
                newChild = xmlDocument.CreateProcessingInstruction("xml", "version='1.0'");
                xmlDocument.AppendChild(newChild);
                System.Xml.XmlElement element = xmlDocument.CreateElement("RensaLio");
                System.Xml.XmlElement element2 = xmlDocument.CreateElement("aG4PPT");
                System.Xml.XmlElement element3 = xmlDocument.CreateElement("UserProjectPath");
                element2.AppendChild(element3);
                System.Xml.XmlElement element4 = xmlDocument.CreateElement("aGSettings");
                System.Xml.XmlElement element5 = xmlDocument.CreateElement("Information");
                // Information carries the activation and collectinfo flags as attributes and empty
                // placeholders for the presenter fields as child elements.
                System.Xml.XmlAttribute attribute = xmlDocument.CreateAttribute("activation");
                attribute.Value = "yes";
                element5.Attributes.Append(attribute);
                attribute = xmlDocument.CreateAttribute("collectinfo");
                attribute.Value = "no";
                element5.Attributes.Append(attribute);
                element3 = xmlDocument.CreateElement("AuthorName");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("Designation");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("Organisation");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("EmailAddress");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("AIName");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("AIHeight");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("AIWidth");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("LogoName");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("LogoHeight");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("LogoWidth");
                element3.InnerText = "";
                element5.AppendChild(element3);
                element4.AppendChild(element5);
                System.Xml.XmlElement element6 = xmlDocument.CreateElement("SpeakerNotes");
                element3 = xmlDocument.CreateElement("GenerateSpkNotes");
                element3.InnerText = "True";
                element5.AppendChild(element3);
                element3 = xmlDocument.CreateElement("GenerateSpkNotesOutput");
                element3.InnerText = "True";
                element5.AppendChild(element3);
                element4.AppendChild(element6);
                System.Xml.XmlElement element7 = xmlDocument.CreateElement("Media");
                System.Xml.XmlElement element8 = xmlDocument.CreateElement("Device");
                System.Xml.XmlElement element9 = xmlDocument.CreateElement("Video");
                element3 = xmlDocument.CreateElement("VideoDevice");
                element9.AppendChild(element3);
                element3 = xmlDocument.CreateElement("Band");
                element3.InnerText = "0,0,340,0";
                element9.AppendChild(element3);
                element8.AppendChild(element9);
                System.Xml.XmlElement element10 = xmlDocument.CreateElement("Audio");
                element3 = xmlDocument.CreateElement("AudioDevice");
                element10.AppendChild(element3);
                element8.AppendChild(element10);
                element7.AppendChild(element8);
                element4.AppendChild(element7);
                System.Xml.XmlElement element11 = xmlDocument.CreateElement("Template");
                element3 = xmlDocument.CreateElement("TemplateType");
                element3.InnerText = "Blue";
                element11.AppendChild(element3);
                element4.AppendChild(element11);
                System.Xml.XmlElement element12 = xmlDocument.CreateElement("URLLinks");
                element4.AppendChild(element11);
                element2.AppendChild(element4);
                element.AppendChild(element2);
                // The profiles default attribute starts empty and no profile children exist, so
                // GetDefaultProfileInfo on a new file returns a profile whose profileName is empty
                // and whose other fields are null.
                element3 = xmlDocument.CreateElement("profiles");
                attribute = xmlDocument.CreateAttribute("default");
                element3.Attributes.Append(attribute);
                element.AppendChild(element3);
                element3 = xmlDocument.CreateElement("template");
                attribute = xmlDocument.CreateAttribute("default");
                // Stored as 'layout~color'; GetDefaultTemplateInfo splits it at the last tilde
                // into layout 'E-Learning Standard' and color 'Silver'.
                attribute.Value = "E-Learning Standard~Silver";
                element3.Attributes.Append(attribute);
                element.AppendChild(element3);
                element3 = xmlDocument.CreateElement("settings");
                // These four attributes must stay in this order: GetDefaultSettings reads them by
                // position 0 to 3, not by name, so inserting or reordering attributes changes
                // which setting each value lands in.
                attribute = xmlDocument.CreateAttribute("imagequality");
                attribute.Value = "9";
                element3.Attributes.Append(attribute);
                attribute = xmlDocument.CreateAttribute("audioquality");
                attribute.Value = "Medium";
                element3.Attributes.Append(attribute);
                attribute = xmlDocument.CreateAttribute("usenarrations");
                attribute.Value = "yes";
                element3.Attributes.Append(attribute);
                attribute = xmlDocument.CreateAttribute("showspeakernotes");
                attribute.Value = "yes";
                element3.Attributes.Append(attribute);
                element.AppendChild(element3);
                element3 = xmlDocument.CreateElement("defaultlocation");
                // Written from projectsPath, which during construction still holds the Documents
                // default set by GetPaths.
                element3.InnerText = projectsPath;
                element.AppendChild(element3);
                
                element3 = xmlDocument.CreateElement("automaticupdates");
                element3.InnerText = "firsttime";
                element.AppendChild(element3);
                
                element3 = xmlDocument.CreateElement("showquickstart");
                element3.InnerText = "yes";
                element.AppendChild(element3);
                
                element3 = xmlDocument.CreateElement("customerinfo");
                element3.InnerText = "yes";
                element.AppendChild(element3);
                showCustomerInfo = true;
                
                xmlDocument.AppendChild(element);
                // Save overwrites any existing file and needs the Settings folder, which
                // FetchLogFilePath creates during construction.
                xmlDocument.Save(projectSettingsFilePath);
            }
            catch (System.Exception exception)
            {
                excepLog.WriteLog(logFilePath, "CreateSettingsXML method in Common Class failed with the Error Message " + exception.ToString() + " ----\n\r");
                throw;
            }
        }

        /// <summary>
        /// Loads the settings file, takes the first attribute of profiles as the default profile
        /// name and searches its profile children for one whose name attribute matches exactly,
        /// case included. Fields come from that profile's child elements; when no profile matches
        /// only profileName is set, and with no profiles element every field stays null. This
        /// reader never adds elements or saves, and Load throws if the file is missing.
        /// </summary>
        internal Common.PresenterProfile GetDefaultProfileInfo()
        {
            try
            {
                Common.PresenterProfile profile = new PresenterProfile();
                excepLog.WriteLog(logFilePath, "GetDefaultProfileInfo method in Common Class called ----\n\r");
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null XmlResolver stops Load from fetching external DTDs or entities referenced
                // by the file.
                doc.XmlResolver = null;
                doc.Load(projectSettingsFilePath);
                string nodeVal = "";
                // XPath names are case-sensitive, so both spellings of the root are tried; files
                // written by CreateSettingsXML use RensaLio.
                System.Xml.XmlNode node = doc.SelectSingleNode("rensalio/profiles");
                if (node == null)
                {
                    node = doc.SelectSingleNode("RensaLio/profiles");
                }
                System.Xml.XmlNode node2 = null;
                if (node != null)
                {
                    // The first attribute is taken regardless of its name; in files from
                    // CreateSettingsXML that attribute is default.
                    if (node.Attributes[0] != null)
                    {
                        nodeVal = node.Attributes[0].Value;
                        foreach (System.Xml.XmlNode profileNode in node.SelectNodes("profile"))
                        {
                            if (profileNode.Attributes["name"] != null && profileNode.Attributes["name"].Value == nodeVal)
                            {
                                node2 = profileNode;
                                break;
                            }
                        }
                        profile = new PresenterProfile();
                        profile.profileName = nodeVal;
                    }
                }
                if (node2 != null)
                {
                    System.Xml.XmlNode node3 = node2.SelectSingleNode("presentertitle");
                    if (node3 != null)
                    {
                        profile.presenterTitle = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("presentername");
                    if (node3 != null)
                    {
                        profile.presenterName = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("organization");
                    if (node3 != null)
                    {
                        profile.presenterOrganization = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("emailaddress");
                    if (node3 != null)
                    {
                        profile.presenterEMail = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("presenterimage");
                    if (node3 != null)
                    {
                        profile.presenterImage = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("imageheight");
                    if (node3 != null)
                    {
                        profile.presenterImageHeight = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("imagewidth");
                    if (node3 != null)
                    {
                        profile.presenterImageWidth = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("logoname");
                    if (node3 != null)
                    {
                        profile.presenterLogo = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("logoheight");
                    if (node3 != null)
                    {
                        profile.presenterLogoHeight = node3.InnerText;
                    }
                    node3 = node2.SelectSingleNode("logowidth");
                    if (node3 != null)
                    {
                        profile.presenterLogoWidth = node3.InnerText;
                    }
                }
                return profile;
            }
            catch (System.Exception exception)
            {
                excepLog.WriteLog(logFilePath, "GetDefaultProfileInfo method in Common Class failed with the Error Message " + exception.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// Reads the first attribute of template as 'layout~color', stores the result in
        /// defaultTemplate and returns it. If the template element is missing, it adds one with
        /// 'E-Learning Standard~Silver', saves the file and returns those values.
        /// </summary>
        internal Common.PresentationTemplate GetDefaultTemplateInfo()
        {
            try
            {
                Common.PresentationTemplate template = new PresentationTemplate();
                excepLog.WriteLog(logFilePath, "GetDefaultTemplateInfo method in Common Class called ----\n\r");
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                
                doc.Load(projectSettingsFilePath);
                System.Xml.XmlNode node = doc.SelectSingleNode("rensalio/template");
                if (node == null)
                {
                    node = doc.SelectSingleNode("RensaLio/template");
                }
                if (node != null && node.Attributes[0] != null)
                {
                    // Split at the last tilde, so a layout name may itself contain '~':
                    // 'My~Layout~Blue' gives layout 'My~Layout' and color 'Blue'. A value without
                    // '~' makes LastIndexOf return -1, Substring(0, -1) throws, and the exception
                    // is logged and rethrown.
                    template.layout = node.Attributes[0].Value.Substring(0, node.Attributes[0].Value.LastIndexOf("~"));
                    template.color = node.Attributes[0].Value.Substring(node.Attributes[0].Value.LastIndexOf("~") + 1);
                    this.defaultTemplate = template;
                }
                else
                {
                    node = doc.CreateElement("template");
                    System.Xml.XmlAttribute attribute = doc.CreateAttribute("default");
                    string defaultTemp = "E-Learning Standard~Silver";
                    template.layout = "E-Learning Standard";
                    template.color = "Silver";
                    this.defaultTemplate = template;
                    attribute.Value = defaultTemp;
                    node.Attributes.Append(attribute);

                    // The new element goes under the root found in either spelling; with neither
                    // root present AppendChild is called on null, and that exception is logged and
                    // rethrown.
                    System.Xml.XmlNode rensaLioNode = doc.SelectSingleNode("rensalio");
                    if (rensaLioNode == null)
                    {
                        rensaLioNode = doc.SelectSingleNode("RensaLio");
                    }
                    rensaLioNode.AppendChild(node);
                    doc.Save(projectSettingsFilePath);
                }
                return template;
            }
            catch (System.Exception exception)
            {
                excepLog.WriteLog(logFilePath, "GetDefaultTemplateInfo method in Common Class failed with the Error Message " + exception.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// With onlyLocation false, returns all four presentation settings plus defaultlocation and
        /// refreshes projectsPath, showQuickStart, showCustomerInfo and sendCustomerInfo. With
        /// true, it only refreshes projectsPath and defaultUpdatesOption and returns a struct whose
        /// fields are all null. Either way the file is created first if missing, and each missing
        /// element is added and saved at once, so one call can save several times.
        /// </summary>
        internal Common.PresentationSettings GetDefaultSettings(bool onlyLocation)
        {
            try
            {
                Common.PresentationSettings settings = new PresentationSettings();
                excepLog.WriteLog(logFilePath, "GetDefaultSettings method in Common Class called  ----\n\r");
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                // Remembers whether this call created the file; when customerinfo already exists,
                // showCustomerInfo below becomes true only in that case.
                bool isSettingsNotExisting = false;
                if (!System.IO.File.Exists(projectSettingsFilePath))
                {
                    this.CreateSettingsXML();
                    isSettingsNotExisting = true;
                }
                doc.Load(projectSettingsFilePath);
                if (!onlyLocation)
                {
                    settings = new PresentationSettings();
                    System.Xml.XmlNode node = doc.SelectSingleNode("rensalio/settings");
                    if (node == null)
                    {
                        node = doc.SelectSingleNode("RensaLio/settings");
                    }
                    // Attributes are read by position: 0 imagequality, 1 audioquality, 2
                    // usenarrations, 3 showspeakernotes, matching the order CreateSettingsXML
                    // writes. An empty value falls back per attribute to '9', 'Low', 'no' and
                    // 'yes'; a freshly created file yields '9', 'Medium', 'yes', 'yes' because
                    // those values are present.
                    if (node != null && node.Attributes[0] != null)
                    {
                        if (node.Attributes[0].Value.ToString().Length > 0)
                        {
                            settings.imagequality = node.Attributes[0].Value;
                        }
                        else
                        {
                            settings.imagequality = "9";
                        }
                        if ((node.Attributes[1] != null) && (node.Attributes[1].Value.ToString().Length > 0))
                        {
                            settings.audioquality = node.Attributes[1].Value;
                        }
                        else
                        {
                            settings.audioquality = "Low";
                        }
                        if ((node.Attributes[2] != null) && (node.Attributes[2].Value.ToString().Length > 0))
                        {
                            settings.usenarrations = node.Attributes[2].Value;
                        }
                        else
                        {
                            settings.usenarrations = "no";
                        }
                        if ((node.Attributes[3] != null) && (node.Attributes[3].Value.ToString().Length > 0))
                        {
                            settings.showspeakernotes = node.Attributes[3].Value;
                        }
                        else
                        {
                            settings.showspeakernotes = "yes";
                        }
                    }
                    else
                    {
                        // A missing settings element is rebuilt with the same fallback values in
                        // the same attribute order, so later positional reads still line up.
                        node = doc.CreateElement("settings");
                        System.Xml.XmlAttribute attribute = doc.CreateAttribute("imagequality");
                        attribute.Value = "9";
                        settings.imagequality = attribute.Value;
                        node.Attributes.Append(attribute);
                        attribute = doc.CreateAttribute("audioquality");
                        attribute.Value = "Low";
                        settings.audioquality = attribute.Value;
                        node.Attributes.Append(attribute);
                        attribute = doc.CreateAttribute("usenarrations");
                        attribute.Value = "no";
                        settings.usenarrations = attribute.Value;
                        node.Attributes.Append(attribute);
                        attribute = doc.CreateAttribute("showspeakernotes");
                        attribute.Value = "yes";
                        settings.showspeakernotes = attribute.Value;
                        node.Attributes.Append(attribute);
                        System.Xml.XmlNode node3 = doc.SelectSingleNode("rensalio");
                        if (node3 == null)
                        {
                            node3 = doc.SelectSingleNode("RensaLio");
                        }
                        node3.AppendChild(node);
                        doc.Save(projectSettingsFilePath);
                    }
                    System.Xml.XmlNode node4 = doc.SelectSingleNode("rensalio/defaultlocation");
                    if (node4 == null)
                    {
                        node4 = doc.SelectSingleNode("RensaLio/defaultlocation");
                    }
                    // An existing defaultlocation wins over the computed Documents path, even when
                    // its text is empty, and projectsPath takes that value.
                    if (node4 != null)
                    {
                        settings.defaultlocation = node4.InnerText;
                        projectsPath = node4.InnerText;
                    }
                    else
                    {
                        node4 = doc.CreateElement("defaultlocation");
                        node4.InnerText = projectsPath;
                        settings.defaultlocation = node4.InnerText;
                        System.Xml.XmlNode node5 = doc.SelectSingleNode("rensalio");
                        if (node5 == null)
                        {
                            node5 = doc.SelectSingleNode("RensaLio");
                        }
                        node5.AppendChild(node4);
                        doc.Save(projectSettingsFilePath);
                    }
                    System.Xml.XmlNode node6 = doc.SelectSingleNode("rensalio/showquickstart");
                    if (node6 == null)
                    {
                        node6 = doc.SelectSingleNode("RensaLio/showquickstart");
                    }
                    if (node6 != null)
                    {
                        // Only 'no' in any letter case turns the quick-start flag off; any other
                        // text, including empty text, leaves it on.
                        if (node6.InnerText.ToLower() == "no")
                        {
                            this.showQuickStart = false;
                        }
                        else
                        {
                            this.showQuickStart = true;
                        }
                    }
                    else
                    {
                        node6 = doc.CreateElement("showquickstart");
                        node6.InnerText = "yes";
                        this.showQuickStart = true;
                        System.Xml.XmlNode node7 = doc.SelectSingleNode("rensalio");
                        if (node7 == null)
                        {
                            node7 = doc.SelectSingleNode("RensaLio");
                        }
                        node7.AppendChild(node6);
                        doc.Save(projectSettingsFilePath);
                    }

                    System.Xml.XmlNode node8 = doc.SelectSingleNode("rensalio/customerinfo");
                    if (node8 == null)
                    {
                        node8 = doc.SelectSingleNode("RensaLio/customerinfo");
                    }
                    // A missing customerinfo element is added as 'yes' and sets showCustomerInfo
                    // to true, while sendCustomerInfo keeps its current value.
                    if (node8 == null)
                    {
                        node8 = doc.CreateElement("customerinfo");
                        node8.InnerText = "yes";
                        this.showCustomerInfo = true;
                        System.Xml.XmlNode node9 = doc.SelectSingleNode("rensalio");
                        if (node9 == null)
                        {
                            node9 = doc.SelectSingleNode("RensaLio");
                        }
                        node9.AppendChild(node8);
                        doc.Save(projectSettingsFilePath);
                    }
                    else
                    {
                        // With an existing element, showCustomerInfo is true only if this call
                        // just created the settings file; sendCustomerInfo follows the element's
                        // text, where 'no' in any letter case turns it off.
                        this.showCustomerInfo = isSettingsNotExisting;

                        if (node8.InnerText.ToLower() == "no")
                        {
                            this.sendCustomerInfo = false;
                        }
                        else
                        {
                            this.sendCustomerInfo = true;
                        }
                    }
                }
                else
                {
                    System.Xml.XmlNode node4 = doc.SelectSingleNode("rensalio/defaultlocation");
                    if (node4 == null)
                    {
                        node4 = doc.SelectSingleNode("RensaLio/defaultlocation");
                    }
                    if (node4 != null)
                    {
                        // In the location-only path a stored location replaces projectsPath only
                        // when its trimmed text has more than two characters, so 'C:' or blank
                        // text keeps the current path while 'C:\' is accepted.
                        if (node4.InnerText.Trim().Length > 2)
                        {
                            projectsPath = node4.InnerText.Trim();
                        }
                    }
                    else
                    {
                        node4 = doc.CreateElement("defaultlocation");
                        node4.InnerText = projectsPath;
                        System.Xml.XmlNode node10 = doc.SelectSingleNode("rensalio");
                        if (node10 == null)
                        {
                            node10 = doc.SelectSingleNode("RensaLio");
                        }
                        node10.AppendChild(node4);
                        doc.Save(projectSettingsFilePath);
                    }
                    // Only the RensaLio spelling of the root is tried for automaticupdates; if it
                    // is not found defaultUpdatesOption keeps its previous value.
                    node4 = doc.SelectSingleNode("RensaLio/automaticupdates");
                    if (node4 != null)
                    {
                        this.defaultUpdatesOption = node4.InnerText;
                    }
                }
                return settings;
            }
            catch (System.Exception exception)
            {
                excepLog.WriteLog(logFilePath, "GetDefaultSettings method in Common Class failed with the Error Message " + exception.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// Reads the source image and, when it exceeds the height or width bound, writes a resized
        /// JPEG to destinationImage; otherwise it copies the file unchanged. newWidth and newHeight
        /// report the size written. When source and destination are the same path it returns at
        /// once with the original size and writes nothing.
        /// </summary>
        private void ScaleImage(string sourceImage, string destinationImage, double dblImgHt, double dblImgWd, out double newWidth, out double newHeight)
        {
            System.Drawing.Bitmap bitmap = null;
            double num = 0.0;
            double num2 = 0.0;
            excepLog.WriteLog(logFilePath, "ScaleImage method in Common Class called ---\n\r");
            try
            {
                bitmap = new System.Drawing.Bitmap(sourceImage);
                newWidth = bitmap.Width;
                newHeight = bitmap.Height;
                if (sourceImage == destinationImage)
                {
                    return;
                }
                // The bounds are compared after Convert.ToInt32, which rounds to nearest with
                // halves to even, while the scaling steps below use the unrounded doubles.
                if ((bitmap.Height > System.Convert.ToInt32(dblImgHt)) || (bitmap.Width > System.Convert.ToInt32(dblImgWd)))
                {
                    // Height is fitted first, then width, each keeping the aspect ratio. Example
                    // with bounds 240 high and 180 wide on a 400x300 (width x height) image:
                    // height 300 gives ratio 0.8, so 320x240; width 320 still exceeds 180, ratio
                    // 0.5625, so 180x135 is saved.
                    if (bitmap.Height >= dblImgHt)
                    {
                        num2 = dblImgHt / ((double)bitmap.Height);
                        num = ((double)bitmap.Width) * num2;
                        newHeight = System.Math.Round(dblImgHt, 0);
                        newWidth = System.Math.Round(num, 0);
                    }
                    // This step also handles images where only the width is too large: a 400x50
                    // image against bounds 55 high and 200 wide skips the height step, then scales
                    // by 0.5 to 200x25.
                    if (newWidth >= dblImgWd)
                    {
                        num = dblImgWd / newWidth;
                        num2 = newHeight * num;
                        newHeight = System.Math.Round(num2, 0);
                        newWidth = System.Math.Round(dblImgWd, 0);
                    }
                    this.SaveImage(sourceImage, destinationImage, newHeight, newWidth);
                }
                else
                {
                    // Zero sizes tell SaveImage to copy the file as is, keeping its original
                    // format and bytes.
                    this.SaveImage(sourceImage, destinationImage, 0.0, 0.0);
                    newWidth = bitmap.Width;
                    newHeight = bitmap.Height;
                }
            }
            catch (System.ArgumentException exception)
            {
                excepLog.WriteLog(logFilePath, "ScaleImage method in Common Class failed with the Error Message " + exception.ToString() + " ----\n\r");
                throw;
            }
            catch (System.Exception exception2)
            {
                excepLog.WriteLog(logFilePath, "ScaleImage method in Common Class failed with the Error Message " + exception2.ToString() + " ----\n\r");
                throw;
            }
        }

        /// <summary>
        /// A zero in either dimension means a plain copy that overwrites destinationImage.
        /// Otherwise the source is redrawn at the given size, truncated to whole pixels by the int
        /// casts, with high-quality smoothing and interpolation, and saved as JPEG whatever the
        /// destination's extension.
        /// </summary>
        private void SaveImage(string sourceImage, string destinationImage, double dblImgHt, double dblImgWd)
        {
            try
            {
                excepLog.WriteLog(logFilePath, "SaveImage method in Common Class called ---\n\r");
                if ((dblImgHt == 0.0) || (dblImgWd == 0.0))
                {
                    System.IO.File.Copy(sourceImage, destinationImage, true);
                }
                else
                {
                    System.Drawing.Image image = System.Drawing.Image.FromFile(sourceImage);
                    // The new bitmap reuses the source pixel format; Graphics.FromImage throws for
                    // indexed pixel formats, and that exception is logged and rethrown.
                    System.Drawing.Bitmap image2 = new System.Drawing.Bitmap((int)dblImgWd, (int)dblImgHt, image.PixelFormat);
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image2);
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    graphics.DrawImage(image, 0, 0, image2.Width, image2.Height);
                    // Disposing the source releases the file lock that Image.FromFile holds on it.
                    image.Dispose();
                    image2.Save(destinationImage, System.Drawing.Imaging.ImageFormat.Jpeg);
                    image2.Dispose();
                    graphics.Dispose();
                }
            }
            catch (System.Exception exception)
            {
                excepLog.WriteLog(logFilePath, "SaveImage method in Common Class failed with the Error Message " + exception.ToString() + " ----\n\r");
                throw;
            }
        }

        /// <summary>
        /// Returns a new bitmap of the source image redrawn at src_width x src_height, or at its
        /// own size when src_height is 0, in which case src_width is ignored. The source file is
        /// released before returning, and the caller owns and must dispose the returned image. A
        /// nonzero height with a zero width makes the Bitmap constructor throw.
        /// </summary>
        internal System.Drawing.Image GetImageAsGraphics(string sourceImage, int src_height, int src_width)
        {
            System.Drawing.Image image = System.Drawing.Image.FromFile(sourceImage);
            System.Drawing.Bitmap image2 = null;
            if (src_height == 0)
            {
                image2 = new System.Drawing.Bitmap(image.Width, image.Height);
            }
            else
            {
                image2 = new System.Drawing.Bitmap(src_width, src_height);
            }
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image2);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphics.DrawImage(image, 0, 0, image2.Width, image2.Height);
            image.Dispose();
            return image2;
        }
    }
}
