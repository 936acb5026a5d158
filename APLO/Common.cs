using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WelteVan.APException;

namespace WelteVan.Lite
{
	/// <summary>
	/// Shared path and settings helpers. All settings live in settings.xml under the user's
	/// documents folder, and every read or write reloads that file from disk. Construction creates
	/// the project folder, its Settings folder and the settings file when they are missing, so it
	/// touches the disk and throws if any of that fails.
	/// </summary>
	public class Common
	{
		#region variables and constants


		/// <summary>
		/// Key passed to Config.GetConfigSettings in GetDefaultUploadAccount to choose the default
		/// sharing server.
		/// </summary>
		public const string SHARING_PLATFORM_KEY = "sharingPlatform";
		public const string AS_USERS_LIST = "aSUsersList";
		public const string WIZIQ_USERS_LIST = "wiziqUsersList";
		public const string DEFAULT_AS_USER = "defaultAsUser";
		public const string DEFAULT_WIZIQ_USER = "defaultWiziqUser";
		public const string AS_SHARING_LIST = "aSSharingList";
		public const string WIZIQ_SHARING_LIST = "wiziqSharingList";
		public const string UPGRADE_AP = "upgrade";

		#region Struct to hold the presentation settings

		/// <summary>
		/// Structure to hold the presentation settings settings
		/// </summary>
		public struct PresentationSettings
		{
			/// <summary>
			/// Image Quality
			/// </summary> 
			public string imagequality;
			/// <summary>
			/// Audio Quality
			/// </summary>
			public string audioquality;
			/// <summary>
			/// Use Narrations
			/// </summary>
			public string usenarrations;
			/// <summary>
			/// Show Speaker Notes
			/// </summary>
			public string showspeakernotes;
			/// <summary>
			/// Default Project Location
			/// </summary>
			public string defaultlocation;
			/// <summary>
			/// frequency to check for software upadtes
			/// </summary>
			public string automaticUpates;
		}
		#endregion 

		#region Struct to hold the presentation template

		/// <summary>
		/// Structure to hold the presentation template
		/// </summary>
		public struct PresentationTemplate
		{
			/// <summary>
			/// Template Color.
			/// </summary>
			public string color;
			/// <summary>
			/// Template Style
			/// </summary>
			public string layout;
		}
		#endregion 
		
		#region Structure created to hold Slide information

		/// <summary>
		/// Structure created to hold Slide information
		/// </summary>
		public class SlideInfo
		{
			/// <summary>
			/// Determine whether slide image is changed or not
			/// </summary>
			public bool edited;
			/// <summary>
			/// Created to hold slide number
			/// </summary>
			public int slideNumber;
			/// <summary>
			/// Created to hold slide title
			/// </summary>
			public string slideTitle;
			/// <summary>
			/// Stores path of active slide.
			/// </summary>
			public string slideImage;
			/// <summary>
			/// Created to hold slide duration
			/// </summary> 
			public string slideTime;
			/// <summary>
			/// Created to hold slide notes
			/// </summary>
			public string slideNotes;
			/// <summary>
			/// Created to hold Flash file name exported for slide
			/// </summary>
			public string slideSWF;
			/// <summary>
			/// Created to hold slideheight
			/// </summary> 
			public int slideHeight;
			/// <summary>
			/// Holds Slide Width
			/// </summary>
			public int slideWidth;
			/// <summary>
			/// Created to hold audio status
			/// </summary>
			public bool hasAudio;
			/// <summary>
			/// Determine whether given slide has animations or not
			/// </summary>
			public bool hasAnimation;
			/// <summary>
			/// Animation play duration
			/// </summary>
			public string duration;
		}
		#endregion

		#region Structure created to hold presentation information

		/// <summary>
		/// Structure created to hold presentation information
		/// </summary>
		public class PresenationsInfo
		{
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool edited;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool updated;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationTitle;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationPath;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationPPTFile;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool presentationPPTEdited;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool imageQualityEdited;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool audioQualityEdited; 
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool narrationsEdited;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool useNarrations;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationDescription;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationKeywords;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationTemplateColor;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationTemplateStyle;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationImageQuality;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationAudioQuality;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presenterProfileUsed;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string profileDetails;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string presentationThumbnail;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool showSpeakerNotes;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string dateOfPublish;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string dateOfLastAccessed;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool hasAudio;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool isRehearsed;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool isUploadedOnaS;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool isUploadedOnWiziq;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string wzLink;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public bool hasAnimations;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public int totalSlides;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string duration;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary> 
			public string slidesXMLPath;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string aSLink;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public Control[] slideObjects;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary> 
			public WelteVan.Lite.Common.PresenterProfile presenterProfile;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string categoryName;
			/// <summary>
			/// Structure created to store activated presentation informations.
			/// </summary>
			public string subcategoryName;
			/// <summary>
			/// To store the Setting to either Float on Top/ Wrap Around Window
			/// </summary>
			public string presentationDisplay;
			/// <summary>
			/// Structure created to store Presentation Language
			/// </summary>
			public string presentationLanguage;

			// To track the PowerPoint File Name.
			public string PowerPointFileName; 

			// For ShowAndTell integration
			/// <summary>
			/// For ShowAndTell integration
			/// </summary>
			public string pid;
			/// <summary>
			/// To store the WizIQ for ShowAndTell
			/// </summary>
			public string wid;
			/// <summary>
			/// To sotre the Worker thread
			/// </summary>
			public PowerpointChangeThread worker;
			/// <summary>
			/// To store the status of Thread
			/// </summary>
			public bool workerDoingWork;

            /// <summary>
            /// To store the PowerPoint file path
            /// </summary>
            public String powerPointFilePath;
            /// <summary>
            /// Flag to determine whether given PowerPoint file is saved previously
            /// </summary>
            public bool powerPointFileUnsaved;

            /// <summary>
            /// To store the Is for uploading videos to ASandWizIQ
            /// </summary>
            public bool allowToDownload = false;
		}
		#endregion

		#region structure created to store presenter profile details

		/// <summary>
		/// Structure created to hold Presenter profile details
		/// </summary>
		public struct PresenterProfile
		{
			/// <summary>
			/// It stores the provided name for the profile
			/// </summary>
			public string profileName;
			/// <summary>
			/// Created to hold Presenter title
			/// </summary>
			public string presenterTitle;
			/// <summary>
			/// Created to hold presenter name
			/// </summary>
			public string presenterName;
			/// <summary>
			/// Created to hold presenter organization
			/// </summary>
			public string presenterOrganization;
			/// <summary>
			/// Created to hold presenter email id
			/// </summary> 
			public string presenterEMail;
			/// <summary>
			/// Created to hold presenter logo or Company logo
			/// </summary>
			public string presenterLogo;
			/// <summary>
			/// Created to hold presenter logo or Company logo height
			/// </summary>
			public string presenterLogoHeight;
			/// <summary>
			/// Created to hold presenter logo or Company logo width
			/// </summary>
			public string presenterLogoWidth;
			/// <summary>
			/// Created to hold presenter image
			/// </summary>
			public string presenterImage;
			/// <summary>
			/// Created to hold presenter image height
			/// </summary>
			public string presenterImageHeight;
			/// <summary>
			/// Created to hold presenter image width
			/// </summary>
			public string presenterImageWidth;
		}
		#endregion

		#region Enum Created to hold the slection of sharing server

		/// <summary>
		/// Enum Created to hold the slection of sharing server
		/// </summary>
		public enum SharingServer
		{
			/// <summary>
			/// Signifies authorSTREAM Server
			/// </summary>
			authorSTREAM,
			/// <summary>
			/// Signifies WizIQ Server
			/// </summary>
			WiZiQ
		}
		#endregion

		#region Delegate created to check whether presentation has been published recently or not

		/// <summary>
		/// Created to check whether Presentation has been published recently or not
		/// </summary>
		/// <param name="currentFolder">Folder being searched</param>
		public delegate void SearchingFiles(string currentFolder);
		#endregion

		#region Variable created for searching presentation at startup

		/// <summary>
		/// Created in order to determine whether given presentation has
		/// been published recently
		/// </summary>
		private SearchingFiles searchingFilesHandler;

		/// <summary>
		/// Event raised when searching for files
		/// </summary>
		public event SearchingFiles SearchingFilesEvent
		{
			// Subscribers get each folder as GetPowerPointFiles enters it, called synchronously on
			// the thread running the scan. The scan does nothing unless at least one handler is
			// attached.
			add
			{
				searchingFilesHandler += value;
			}
			remove
			{
				searchingFilesHandler -= value;
			}
		}
		#endregion

		#region For Reading dynamic image size from config file
		/// <summary>
		/// Pixel bounds for profile images, passed to ScaleImage as height then width.
		/// </summary>
		private const int logoWidth = 200;
		private const int logoHeight = 55;
		private const int presenterImageWidth = 180;
		private const int presenterImageHeight = 240; 
		#endregion

		#region For Thumbnail size
		public const string SLIDE_PREVIEW_THUMBNAIL = "600,400";

		public const string SLIDE_THUMBNAIL = "200,150"; 
		#endregion

		private Config aPLiteConfiguration;

        private PresenterProfile defaultProfile;
        private PresentationTemplate defaultTemplate;
        private PresentationSettings defaultSettings;
        private bool showQuickStart;
        private bool showCustomerInfo;
        /// <summary>
        /// Cancel the file import using browse button
        /// </summary>
        private bool cancelFileImport = false;

        private string projectsPath = "";
        private string projectSettingsFilePath = "";
        private string logFilePath = "";
        /// <summary>
        /// Stays at this first member when the configuration cannot be read.
        /// </summary>
        private SharingServer defaultSharingServer = SharingServer.authorSTREAM;
        private string solutionFilePath = "";

        //Document property to read and write RensaLio settings in Settings file
        private XmlDocument settingsXMLDom = null;

        /// <summary>
        /// Stores the ProductInstallPath
        /// </summary>
        private string installFolder = "";

        private string defaultUpdatesOption = "";
        private string defaultProfileName = "";
        DoWorkEventArgs fillPowerPointFilesEventArgs;

		public static string OFFICE_VERSION;

		#region class created to watch exceptions and write log

		/// <summary>
		/// Class created for exception logging
		/// </summary>
		private RensaLioException excepLog = null;
		#endregion

		/// <summary>
		/// Stays true until GetDefaultSettings finds customerinfo set to "no".
		/// </summary>
		private bool sendCustomerInfo = true;

		#endregion

        #region constructor
        /// <summary>
        /// The exception logger must exist before GetPaths, which writes log entries. GetPaths
        /// rethrows, so a path or settings failure makes construction fail.
        /// </summary>
        public Common()
        {
            excepLog = new RensaLioException();
            GetPaths();
        }
        #endregion

        #region properties
        public string ProductInstallPath
        {
            //Added on Request-for-enhancement-automatic-software-upgradation-notifications
            get { return installFolder; }
        }
        /// <summary>
        /// Set or Get DefaultProfile
        /// </summary>
        public PresenterProfile DefaultProfile
        {
            // Each read reloads settings.xml; nothing is cached.
            get { return GetDefaultProfileInfo(); }
        }
        /// <summary>
        /// Set or Get DefaultTemplate
        /// </summary>
        public PresentationTemplate DefaultTemplate
        {
            // Each read reloads settings.xml and may write the default template back when it is
            // missing.
            get { return GetDefaultTemplateInfo(); }
        }
        /// <summary>
        /// Set or Get DefaultSettings
        /// </summary>
        public PresentationSettings DefaultSettings
        {
            // Each read reloads settings.xml, may add missing nodes, and refreshes projectsPath
            // and the quick start and customer flags.
            get { return GetDefaultSettings(false); }
        }
        /// <summary>
        /// Set or Get SetDefaultUploadAccount
        /// </summary>
        public SharingServer DefaultSharingServer
        {
            get { return defaultSharingServer; }
            // Kept in memory only; nothing here writes it back to the configuration.
            set { defaultSharingServer = value; }
        }
        /// <summary>
        /// Determines whether to show quick start status
        /// </summary>
        public bool ShowQuickStart
        {
            get { return showQuickStart; }
            // Setting writes settings.xml at once and throws if the file cannot be loaded or
            // saved; the field changes only after a successful save.
            set { SetQuickStartOption(value); }
        }
        /// <summary>
        /// Determines wether or not to send customer information when user open RensaLio
        /// </summary>
        public bool SentCustomerInfo
        {
            get { return sendCustomerInfo; }
            // Writes the customerinfo node at once, under the same rules as ShowQuickStart.
            set { SetSendCustomerInfo(value); }
        }
        /// <summary>
        /// Determines whether to show customer registration message
        /// </summary>
        public bool ShowCustomerInfo
        {
            // True only when this session created the settings file or added its customerinfo
            // node.
            get { return showCustomerInfo; }
        }
        /// <summary>
        /// Property Created To Tell The Form About the Update packages default option to 
        /// which the Auto updates to be set
        /// </summary>
        public string UpdatesOption
        {
            get { return defaultUpdatesOption; }
            // Kept in memory only; SetDefaultUpdatesOption is what writes the file.
            set { defaultUpdatesOption = value; }
        }
        /// <summary>
        /// It stores the path of the projects created by user
        /// </summary>
        public string DefaultProjectsPath
        {
            get { return projectsPath; }
            set { projectsPath = value; }
        }
        /// <summary>
        /// It stores the path of the settings.xml file. 
        /// </summary>
        public string ProjectSettingsPath
        {
            get { return projectSettingsFilePath; }
            set { projectSettingsFilePath = value; }
        }
        /// <summary>
        /// It stores the path solution.xml
        /// </summary>
        public string ProjectsSolutionPath
        {
            get { return solutionFilePath; }
            set { solutionFilePath = value; }
        }

        /// <summary>
        /// Returns the path of the log file.
        /// </summary>
        public String LogFilePath
        {
            get { return logFilePath; }
        }
        /// <summary>
        /// To Stop the File import and Recurssion operation using Brouse button
        /// </summary>
        public bool CancelFileImport
        {
            // Write-only, and it stays true until set back to false.
            set { cancelFileImport = value; }
        }
        /// <summary>
        /// Use to set Event Argument to Exit the DoWork method
        /// </summary>
        public DoWorkEventArgs SetDoWorkEventArgs
        {
            // Must be set before a scan is cancelled, so GetPowerPointFiles has an argument to set
            // Cancel on.
            set { fillPowerPointFilesEventArgs = value; }
        }
        #endregion

        #region Methods and Functions
        #region Class created for additional functionality

        /// <summary>
        /// Function created to arrange Date into system date format. 
        /// When the user changes the systems date format, from 'mm-dd-yyyy' to 
        /// 'dd-mm-yyyy' it may lead to date conversion problem. To avoid these date 
        /// conversion problems we break the date and put it into 
        /// 'mm-dd-yyyy' format.
        /// </summary>
        /// <param name="dateToArrange">It takes the date on which to perform the operation.
        /// </param>
        /// <returns>It returns the date arranged into system format.
        /// </returns>
        public DateTime ArrangeDateIntoSystemDateFormat(string dateToArrange)
        {
            // Every failure falls back to the current time: null, empty or blank input, fewer than
            // three parts, non-numeric parts or an invalid date. All exceptions are swallowed.
            DateTime dateInSystemFormat = DateTime.Now;
            try
            {
                if (dateToArrange.Trim().Length > 0)
                {
                    char[] splitChars = { '/', ' ', ':' };
                    // Splits on '/', ' ' and ':' and expects month/day/year hour:minute:second,
                    // the form ArrangeDateAsMMDDYYYY writes. Part 0 is the month, part 1 the day,
                    // part 2 the year and parts 3 to 5 the time. Four or five parts give the date
                    // at midnight. A trailing AM/PM would be a seventh part and is ignored, so the
                    // hour is taken as written.
                    string[] dateTimeSplit = dateToArrange.Split(splitChars);
                    if (dateTimeSplit.Length >= 3)
                    {
                        if (dateTimeSplit.Length >= 6)
                        {
                            dateInSystemFormat = new DateTime(Convert.ToInt32(dateTimeSplit[2].ToString()),
                                Convert.ToInt32(dateTimeSplit[0].ToString()),
                                Convert.ToInt32(dateTimeSplit[1].ToString()),
                                Convert.ToInt32(dateTimeSplit[3].ToString()),
                                Convert.ToInt32(dateTimeSplit[4].ToString()),
                                Convert.ToInt32(dateTimeSplit[5].ToString())
                                );
                            return dateInSystemFormat;
                        }
                        else
                        {
                            dateInSystemFormat = new DateTime(Convert.ToInt32(dateTimeSplit[2].ToString()),
                                Convert.ToInt32(dateTimeSplit[0].ToString()),
                                Convert.ToInt32(dateTimeSplit[1].ToString()));
                            return dateInSystemFormat;
                        }
                    }
                    else
                    {
                        return dateInSystemFormat;
                    }
                }
                else
                {
                    return dateInSystemFormat;
                }
            }
            catch (Exception ex)
            {
                ex = null;
                return dateInSystemFormat;
            }
        }

        /// <summary>
        /// This method is used to convert the date into mm/dd/yyyy date format. It does this 
        /// conversion when the system is set to 'dd/mm/yyyy' format and thus will avoid the
        /// date conversion problem
        /// </summary>
        /// <param name="dateToArrange">It takes the date on which format should be changed.</param>
        /// <returns>It returns the current date and time in mm/dd/yyyy hh:mm:ss format.</returns>
        public String ArrangeDateAsMMDDYYYY(DateTime dateToArrange)
        {
            // No zero padding and a 24-hour clock: month 3, day 7 and 9:05:02 give "3/7/<year>
            // 9:5:2". The output does not depend on the culture, which is what lets
            // ArrangeDateIntoSystemDateFormat read it back.
            string currentDateTime = "";
            currentDateTime = dateToArrange.Month.ToString() + "/" + dateToArrange.Day.ToString() 
                + "/" + dateToArrange.Year.ToString() 
                + " " + dateToArrange.Hour + ":" + dateToArrange.Minute + ":" + dateToArrange.Second;
            return currentDateTime;
        }

        /// <summary>
        /// Function created to copy default files
        /// </summary>
        /// <param name="outputPath">It takes the output path, where to copy the files</param>
        public void CopyDefaultFiles(String outputPath)
        {
            excepLog.WriteLog(logFilePath, "Start copying default files in CopyDefaultFiles method in Common Class ----\n\r");
            string sources = "";
            string destinations = "";

            try
            {
                // The template is loaded only while its color is still null. After that the cached
                // value is reused, even once SetDefaultTemplate has changed the file.
                if (defaultTemplate.color == null)
                {
                    defaultTemplate = GetDefaultTemplateInfo();
                }
                // Only the color "silver", compared ignoring case, has its own player file; every
                // other color uses index.swf. Either way it is copied under the name index.swf.
                if (defaultTemplate.color.Equals("silver", StringComparison.CurrentCultureIgnoreCase))
                {
                    sources = installFolder + "\\Common\\Templates\\silver.swf";
                }
                else
                {
                    sources = installFolder + "\\Common\\Templates\\index.swf";
                }
                destinations = outputPath + "\\index.swf";
                // Every copy overwrites an existing file of the same name in outputPath.
                File.Copy(sources, destinations, true);
                //Ensure write operations to this file after an update
                File.SetAttributes(destinations, FileAttributes.Normal);
                sources = installFolder + "\\Common\\Templates\\index.html";
                destinations = outputPath + "\\index.html";
                File.Copy(sources, destinations, true);
                File.SetAttributes(destinations, FileAttributes.Normal);
                sources = installFolder + "\\Common\\Templates\\AC_RunActiveContent.js";
                destinations = outputPath + "\\AC_RunActiveContent.js";
                File.Copy(sources, destinations, true);
                File.SetAttributes(destinations, FileAttributes.Normal);
                //Use the standard layout when the layout file of the template is missing
                if (File.Exists(installFolder + "\\Common\\Templates\\" + defaultTemplate.layout + ".xml"))
                {
                    sources = installFolder + "\\Common\\Templates\\" + defaultTemplate.layout + ".xml";
                }
                else
                {
                    sources = installFolder + "\\Common\\Templates\\E-Learning Standard.xml";
                }

                // outputPath must already contain a Data folder. File.Copy does not create
                // directories, so a missing folder throws, and the error is logged and rethrown.
                destinations = outputPath + "\\Data\\layout.xml";
                File.Copy(sources, destinations, true);
                File.SetAttributes(destinations, FileAttributes.Normal);
                //Use the blue color when the color file of the template is missing
                if (File.Exists(installFolder + "\\Common\\Templates\\" + defaultTemplate.color + ".xml"))
                {
                    sources = installFolder + "\\Common\\Templates\\" + defaultTemplate.color + ".xml";
                }
                else
                {
                    sources = installFolder + "\\Common\\Templates\\blue.xml";
                }

                destinations = outputPath + "\\Data\\color.xml";
                File.Copy(sources, destinations, true);
                File.SetAttributes(destinations, FileAttributes.Normal);
            }
            catch (UnauthorizedAccessException ex)
            {
                excepLog.WriteLog(logFilePath, "CopyDefaultFiles method in Common Class failed with ErrorMessage :" + ex.ToString() + "----\n\r");
                throw;
            }
            catch (FileNotFoundException ex)
            {
                excepLog.WriteLog(logFilePath, "CopyDefaultFiles method in Common Class failed with ErrorMessage :" + ex.ToString() + "----\n\r");
                throw;
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "CopyDefaultFiles method in Common Class failed with ErrorMessage :" + ex.ToString() + "----\n\r");
                throw;
            }

        }

        /// <summary>
        /// Function created to validate e-mail addresss
        /// </summary>
        /// <param name="mailId">The e-mailid to validate.</param>
        /// <returns>Returns true is if e-mail id is valid else returns false.</returns>
        public bool ValidateEmail(string mailId)
        {
            try
            {
                Regex testEmail = new Regex(@"^([0-9a-zA-Z]+[-._+&])*[0-9a-zA-Z]+@([-0-9a-zA-Z]+[.])+[a-zA-Z]{2,6}$");
                if (mailId != "")
                {
                    return (testEmail.IsMatch(mailId));
                }
                else
                {
                    return (true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function created to write AGN file
        /// </summary>
        /// <param name="presentationPath">It takes the path of presentation</param>
        /// <param name="presentationFolder">It takes the presentation folder</param>
        public void WriteAGN(string presentationPath, string presentationFolder)
        {
            XmlTextWriter writeAGN = null;
            XmlDocument xmlDOM = null;

            try
            {
                // The .agn file is opened for writing before authorPresentation.xml is loaded. A
                // failed load therefore still leaves a new, empty .agn file in place of any
                // earlier one.
                writeAGN = new XmlTextWriter(presentationPath + "\\" + presentationFolder + ".agn", Encoding.UTF8);

                xmlDOM = new XmlDocument();
                xmlDOM.Load(presentationPath + "\\Desktop Flash Lite\\Data\\authorPresentation.xml");
                XmlNode titleNode = xmlDOM.SelectSingleNode("presentation/properties/presentationTitle");

                writeAGN.Formatting = Formatting.Indented;
                writeAGN.WriteStartElement("agn");

                if (titleNode != null)
                    writeAGN.WriteElementString("title", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("title", presentationFolder);

                writeAGN.WriteElementString("creator", "aG4PPT3.0");
                // PowerPoint Properties
                writeAGN.WriteStartElement("powerpoint");
                writeAGN.WriteElementString("name", presentationFolder + ".ppt");
                writeAGN.WriteElementString("path", "Powerpoint");
                writeAGN.WriteEndElement();

                // Presentation Preferences
                writeAGN.WriteStartElement("preferences");

                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presenterName");
                if (titleNode != null)
                    writeAGN.WriteElementString("author", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("author", "");

                writeAGN.WriteElementString("desg", "");

                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presenterCompany");
                if (titleNode != null)
                    writeAGN.WriteElementString("org", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("org", "");

                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presenterEmail");
                if (titleNode != null)
                    writeAGN.WriteElementString("email", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("email", "");

                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presenterEmail");
                if (titleNode != null)
                    writeAGN.WriteElementString("email", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("email", "");

                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presentationDescription");
                if (titleNode != null)
                    writeAGN.WriteElementString("desc", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("desc", "");

                writeAGN.WriteStartElement("image");
                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presenterPhoto");
                if (titleNode != null)
                    writeAGN.WriteElementString("name", titleNode.InnerText.Trim());

                writeAGN.WriteElementString("path", "Images");
                writeAGN.WriteEndElement();

                writeAGN.WriteStartElement("logo");
                titleNode = xmlDOM.SelectSingleNode("presentation/properties/presentationLogo");
                if (titleNode != null)
                    writeAGN.WriteElementString("name", titleNode.InnerText.Trim());
                writeAGN.WriteElementString("path", "Images");
                writeAGN.WriteEndElement();

                writeAGN.WriteElementString("media", "");

                writeAGN.WriteStartElement("bitrates");
                writeAGN.WriteElementString("bitrate", "");
                writeAGN.WriteEndElement();

                writeAGN.WriteElementString("caption", "0");
                writeAGN.WriteElementString("annotation", "0");

                writeAGN.WriteElementString("keywords", "");

                writeAGN.WriteStartElement("presentationurls");
                writeAGN.WriteEndElement();

                writeAGN.WriteStartElement("layout");
                writeAGN.WriteStartElement("html");

                titleNode = xmlDOM.SelectSingleNode("presentation/properties/templatecolor");
                if (titleNode != null)
                    writeAGN.WriteElementString("template", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("template", "");

                writeAGN.WriteEndElement();

                // titleNode still holds the templatecolor lookup, so the html and flash layouts
                // get the same template value.
                writeAGN.WriteStartElement("flash");

                if (titleNode != null)
                    writeAGN.WriteElementString("template", titleNode.InnerText.Trim());
                else
                    writeAGN.WriteElementString("template", "");

                writeAGN.WriteEndElement();
                writeAGN.WriteEndElement();

                //writing background music settings
                writeAGN.WriteStartElement("audio");
                writeAGN.WriteElementString("name", "");
                writeAGN.WriteElementString("path", "");
                writeAGN.WriteElementString("duration", "");

                writeAGN.WriteEndElement();

                XmlNodeList totalSlides = xmlDOM.SelectNodes("presentation/slides/slide");

                if (totalSlides != null)
                {
                    // Slide Information
                    writeAGN.WriteStartElement("slides");
                    writeAGN.WriteElementString("totalduration", "");
                    writeAGN.WriteElementString("totalslides", totalSlides.Count.ToString());

                    // We need to write the starttime and the endtime into the AGN file for each slide
                    // this is used by FlashImporter to recognize the time a particular slide is completely displayed
                    // so that it can be included in the tableOfContents and Search Index.
                    string startTime = "00:00:00.000";
                    string endTime = "00:00:00.000";
                    int totalSlideDurtion = 0;
                    foreach (XmlNode slide in totalSlides)
                    {
                        writeAGN.WriteStartElement("slide");
                        // Every slide must carry an id attribute; without one this line throws.
                        writeAGN.WriteAttributeString("id", slide.Attributes["id"].Value.Trim());

                        if (slide.SelectSingleNode("title") != null)
                            writeAGN.WriteElementString("title", slide.SelectSingleNode("title").InnerText.Trim());
                        else
                            writeAGN.WriteElementString("title", "");

                        // A slide without totalframes keeps the previous end time, so its start
                        // and end are equal. A non-numeric value makes Convert.ToInt32 throw.
                        if (slide.SelectSingleNode("totalframes") != null)
                        {
                            // Frame counts add up across slides, and each end time is the running
                            // total times 83 ms, about one frame at 12 fps. For slides of 24 and
                            // 36 frames, the first ends at 24 × 83 = 1992 ms, "00:00:01.992". The
                            // second starts there and ends at 60 × 83 = 4980 ms, "00:00:04.980".
                            totalSlideDurtion += Convert.ToInt32((slide.SelectSingleNode("totalframes").InnerText.Trim()));
                            // using 12fps
                            endTime = ConvertMilliSecondsToString((totalSlideDurtion * 83));
                        }
                        writeAGN.WriteElementString("name", "");
                        writeAGN.WriteElementString("start", startTime);
                        writeAGN.WriteElementString("end", endTime);
                        writeAGN.WriteEndElement();
                        startTime = endTime;
                    }
                    writeAGN.WriteEndElement();
                }
                writeAGN.Close();
                writeAGN = null;

                // presentations.xml is handled only after the .agn writer is closed.
                EditPresentationXML(presentationPath, presentationFolder);

            }
            catch (Exception)
            {
                throw;
            }
        }

        public static String ConvertMilliSecondsToString(int milliSeconds)
        {
            try
            {
                // Example: 3723004 ms gives "01:02:03.4". Hours, minutes and seconds are padded to
                // two digits, but milliseconds are not, so 4 ms shows as ".4". Hours come from
                // TimeSpan.Hours, which runs 0 to 23, so whole days are dropped.
                TimeSpan ts = new TimeSpan(0, 0, 0, 0, milliSeconds);
                String hh = ts.Hours.ToString();
                String mm = ts.Minutes.ToString();
                String ss = ts.Seconds.ToString();
                String fff = ts.Milliseconds.ToString();

                if (hh.Length == 1)
                {
                    hh = "0" + hh;
                }
                if (mm.Length == 1)
                {
                    mm = "0" + mm;
                }
                if (ss.Length == 1)
                {
                    ss = "0" + ss;
                }
                return (hh + ":" + mm + ":" + ss + "." + fff);
            }
            catch (Exception e)
            {
                System.Console.Write(e.Message);
                return null;
            }
        }


        /// <summary>
        /// Function to edit presentation.xml
        /// </summary>
        /// <param name="presentationPath">It takes the path in which it wants to edit the file</param>
        /// <param name="presentationName">It takes the name of the file to be edited</param>
        private void EditPresentationXML(string presentationPath, string presentationName)
        {
            // presentations.xml is written only when it is absent; an existing file is never
            // changed, so later publishes add no entry. presentationName goes into the attribute
            // as given, so it must not contain quotes, '<' or '&'. The date follows the current
            // culture, and the size is always "0.0 MB".
            if (!File.Exists(presentationPath + "\\presentations.xml"))
            {
                StringBuilder result = null;
                result = new StringBuilder();

                result.Append("<?xml version=\"1.0\" ?>\r\n");
                result.Append("<publishedpresentations>\r\n");
                result.Append(
					"\t<presentation name=\"" + presentationName + "\" type=\"Desktop Flash Lite\" date=\"" 
					+ System.DateTime.Now.ToString() + "\" size=\"0.0 MB\" />\r\n");
                result.Append("</publishedpresentations>");
                FileStream currentPresentat = new FileStream(presentationPath + "\\presentations.xml",
                    System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(currentPresentat, System.Text.Encoding.Default);
                sw.Write(result.ToString());
                sw.Close();
                sw = null;
                currentPresentat.Close();
                currentPresentat = null;
            }
        }
        /// <summary>
        /// It adds the presentations path into the Flash Player trust file
        /// in %APPDATA%\Macromedia\Flash Player\#Security\FlashPlayerTrust
        /// </summary>
        /// <param name="presentationPath">It takes the path of the presentation to be entered in the file.</param>
        public void PutGlobalSettingsEntryForFlash(string presentationPath)
        {
            // Adds presentationPath as a line in rensalio.txt in the player trust folder under
            // application data, creating the folder and the file when they are missing. Failures
            // are logged and swallowed, so callers are never told when the entry was not written.
            excepLog.WriteLog(logFilePath, "PutGlobalSettingsEntryForFlash method in Common Class called----\n\r");
            string flashPlayerGlobalSettingsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                + "\\Macromedia\\Flash Player\\#Security\\FlashPlayerTrust";
            StreamWriter sw = null;
            FileStream presentationPathConfig = null;
            StreamReader read = null;
            try
            {
                if (!Directory.Exists(flashPlayerGlobalSettingsPath))
                {
                    Directory.CreateDirectory(flashPlayerGlobalSettingsPath);
                }

                string flashPlayerFileName = flashPlayerGlobalSettingsPath + "\\rensalio.txt";
                // OpenOrCreate creates an empty file on first use, so the read below always has a
                // file to read.
                presentationPathConfig = new FileStream(flashPlayerFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                read = new StreamReader(presentationPathConfig);
                string fileContents = read.ReadToEnd();
                read.Close();
                read = null;
                presentationPathConfig.Close();
                presentationPathConfig = null;

                // The append stream is opened even when nothing is written; the finally block
                // closes it.
                presentationPathConfig = new FileStream(flashPlayerFileName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

                // This is a plain substring search. A path contained in any listed path, such as a
                // parent of a listed folder, counts as already present and is not added.
                if (fileContents.IndexOf(presentationPath) < 0)
                {
                    sw = new StreamWriter(presentationPathConfig);
                    // Each entry is preceded by a line break, so it starts on its own line even
                    // when the file does not end in one; this leaves blank lines between entries.
                    sw.WriteLine("\r\n" + presentationPath);
                    sw.Flush();
                    sw.Close();
                    sw = null;
                }
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "PutGlobalSettingsEntryForFlash method in Common Class failed with Error message: " + ex.ToString() + "----\n\r");
                ex = null;
            }
            finally
            {
                if (read != null)
                {
                    read.Close();
                    read = null;
                }
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
                if (presentationPathConfig != null)
                {
                    presentationPathConfig.Close();
                    presentationPathConfig = null;
                }
            }
        }

        /// <summary>
        /// Breaks the long title into the defined number of characters.
        /// </summary>
        /// <param name="title">It takes the string to be broken.
        /// </param>
        /// <param name="charsRequired">It takes the number of characters needed.
        /// </param>
        /// <returns>It returns the broken title.
        /// </returns>
        public string BreakTitle(string title, int charsRequired)
        {
            // Cuts the title to charsRequired characters and ends it at a word with "...". For
            // example, "Hello wonderful world" with 10 gives "Hello wond"; its last space is at
            // index 5, so the result is "Hello...". A title exactly one character longer than
            // charsRequired is returned whole. A null title or a negative charsRequired ends in
            // the catch and returns "".
            string returnTitle = title;
            try
            {
                if (title.Length > charsRequired)
                {
                    returnTitle = title.Substring(0, charsRequired);
                    if (returnTitle.Length + 1 == title.Length)
                    {
                        returnTitle = title;
                    }
                    else if (title.Substring(returnTitle.Length + 1, 1) != " ")
                    {
                        // The character tested is the one after index charsRequired, not the one
                        // at it. When that character is a space, the plain cut is returned without
                        // "...".
                        if (returnTitle.LastIndexOf(" ") > 0)
                        {
                            returnTitle = returnTitle.Substring(0, returnTitle.LastIndexOf(" ")) + "...";
                        }
                        else
                        {
                            // With no space after the first character, one more character is
                            // dropped before "..." is added, so the result is charsRequired + 2
                            // characters long.
                            returnTitle = returnTitle.Substring(0, returnTitle.Length - 1) + "...";
                        }
                    }
                }
                return returnTitle;
            }
            catch (Exception ex)
            {
                ex = null;
                return "";
            }
        }

        #endregion

        #region Functions Created to handle settings xml file(Loading, Reading, Writing, Creating)

        /// <summary>
        /// As the product is constantly placed at new place on every remote using system during its installation
        /// and update since it gets enabled through login in computer, we need to dig the exact installation path 
        /// name in the computers everywhere.
        /// This function ensures that conversion is properly done by setting all connecting file paths
        /// as current configuration happens.
        /// </summary>
        private void GetPaths()
        {
            // The order of these steps matters. installFolder, projectsPath and
            // projectSettingsFilePath must be set before GetDefaultSettings, which creates
            // settings.xml when it is missing and writes projectsPath into its defaultlocation
            // node. GetDefaultSettings then replaces projectsPath with the stored defaultlocation,
            // while settings.xml itself always stays under the documents folder. FetchLogFilePath
            // runs last, so log calls made while the settings load receive an empty log path. Any
            // failure is rethrown, so the constructor fails.
            try
            {
                //Getting the exact path from where application is executing
                installFolder = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
                //Getting the exctract location of the AP Runtime and storing it for future reference
                installFolder = Path.GetDirectoryName(installFolder);

                //Retreiving Current User's MyDocuments folder path
                projectsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\authorGEN Projects";
                //Check for selriRel projects folder 
                if (!Directory.Exists(projectsPath))
                {
                    //If the folder doesnot exist then create define a new folder with given name
                    Directory.CreateDirectory(projectsPath);
                    //Creating Profile Sub-folder to Store all user defined profile related datas under one roof
                    Directory.CreateDirectory(projectsPath + @"\Settings");
                }
                //Check for settings folder 
                if (!Directory.Exists(projectsPath + @"\Settings"))
                {
                    //If the folder doesnot exist then create define a new folder with given name
                    Directory.CreateDirectory(projectsPath + @"\Settings");
                }
                //Get the settings file path
                projectSettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                    + @"\authorGEN Projects\Settings\settings.xml";
                //Get the solution file path
                solutionFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                                    + @"\authorGEN Projects\solution.xml";

                //Get the default plublish settings
                defaultSettings = GetDefaultSettings(false);
                //Get the default sharing settings
                GetDefaultUploadAccount();

                //Get the log file path
                FetchLogFilePath();
            }
            catch (Exception)
            {
                //throw the error to the PowerPoint side... so that the user may uninstall and reinstall..
                throw;
            }
        }


        /// <summary>
        /// Function created to set option for show/display the quick start window 
        /// when the user starts the application
        /// </summary>
        /// <param name="valueToSet">It takes the value to be set</param>
        private void SetQuickStartOption(bool valueToSet)
        {
            try
            {
                excepLog.WriteLog(logFilePath, "SetQuickStartOption method in Common Class called  ----\n\r");
                
                //Creating instace of XML DOM to load settings file
                XmlDocument settingsXMLDom = new XmlDocument();
                //Load the settings file
                settingsXMLDom.Load(projectSettingsFilePath);
                //Get the rensalio node within the loaded XML DOM
                XmlNode settingsRootNode = settingsXMLDom.SelectSingleNode(@"rensalio");
                if (settingsRootNode == null)
                {
                    settingsRootNode = settingsXMLDom.SelectSingleNode(@"RensaLio");
                }
                // If neither root spelling exists, the file is saved unchanged and the field is
                // still updated.
                if (settingsRootNode != null)
                {
                    //Create showquickstart node if it doesnot exist in the settings file
                    XmlElement showQuickStartNode = (XmlElement)settingsRootNode.SelectSingleNode(@"showquickstart");
                    if (showQuickStartNode == null)
                    {
                        showQuickStartNode = settingsXMLDom.CreateElement(@"showquickstart");
                        // A newly created node gets the bool's text, "True" or "False", while an
                        // existing node gets "yes" or "no". GetDefaultSettings treats only "no" as
                        // off.
                        showQuickStartNode.InnerText = valueToSet.ToString();
                        settingsRootNode.AppendChild(showQuickStartNode);
                    }
                    else
                    {
                        if (valueToSet)
                        {
                            showQuickStartNode.InnerText = "yes";
                        }
                        else
                        {
                            showQuickStartNode.InnerText = "no";
                        }
                    }
                }
                //Save the settings file
                settingsXMLDom.Save(projectSettingsFilePath);
                showQuickStart = valueToSet;
                //---------------------------------
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "SetQuickStartOption method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// Function created to set option for send customer information to rensalio developers.
        /// </summary>
        /// <param name="valueToSet">It takes the value to be set</param>
        private void SetSendCustomerInfo(bool valueToSet)
        {
            try
            {
                excepLog.WriteLog(logFilePath, "SetQuickStartOption method in Common Class called  ----\n\r");
                
                //Creating instace of XML DOM to load settings file
                XmlDocument settingsXMLDom = new XmlDocument();
                //Load the settings file
                settingsXMLDom.Load(projectSettingsFilePath);
                //Get the rensalio node within the loaded XML DOM
                XmlNode settingsRootNode = settingsXMLDom.SelectSingleNode(@"rensalio");
                if (settingsRootNode == null)
                {
                    settingsRootNode = settingsXMLDom.SelectSingleNode(@"RensaLio");
                }
                // If neither root spelling exists, the file is saved unchanged and
                // sendCustomerInfo is still updated.
                if (settingsRootNode != null)
                {
                    //Create customerinfo node if it doesnot exist in the settings file
                    XmlElement showCustomerInfo = (XmlElement)settingsRootNode.SelectSingleNode(@"customerinfo");
                    if (showCustomerInfo == null)
                    {
                        showCustomerInfo = settingsXMLDom.CreateElement(@"customerinfo");
                        // As with quick start, a new node gets "True" or "False" while an existing
                        // node gets "yes" or "no".
                        showCustomerInfo.InnerText = valueToSet.ToString();
                        settingsRootNode.AppendChild(showCustomerInfo);
                    }
                    else
                    {
                        if (valueToSet)
                        {
                            showCustomerInfo.InnerText = "yes";
                        }
                        else
                        {
                            showCustomerInfo.InnerText = "no";
                        }
                    }
                }
                //Save the settings file
                settingsXMLDom.Save(projectSettingsFilePath);
                sendCustomerInfo = valueToSet;
                //---------------------------------
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "SetQuickStartOption method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        #region function created to fetch the log file path

        /// <summary>
        /// Function created to fetch the log file path
        /// </summary>
        private void FetchLogFilePath()
        {
            //-------------------------
            //Get the current date and over the string 
            //-------------------------
            string currentDate = DateTime.Today.ToString().Replace("/", "");
            // DateTime.Today.ToString() follows the current culture. With a month/day/year format
            // the slashes are dropped and the text before the first space is kept, giving one log
            // file name per day with the digits run together. Other separators such as '.' or '-'
            // stay in the name. A culture whose date text has no space makes Substring throw, and
            // that fails the constructor.
            currentDate = currentDate.Substring(0, currentDate.IndexOf(" "));
            //---------------------------
            //Set Log File path and check for its existance...!! if not exit, then create a new file
            // rensaLio.log
            //---------------------------
            logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The log folder is always under the documents folder, whatever defaultlocation says.
            if (!Directory.Exists(logFilePath + @"\authorGEN Projects\Settings"))
            {
                Directory.CreateDirectory(logFilePath + @"\authorGEN Projects\Settings");
            }
            logFilePath = logFilePath + @"\authorGEN Projects\Settings\AP_Lite_" + currentDate + @".log";
        }

        #endregion

        #endregion

        #region Fetch logical drives and folders information

        /// <summary>
        /// Function created to get Valid logical drives of the system
        /// </summary> 
        /// <returns>It returns drive information.</returns>
        public ArrayList GetValidSystemDrives()
        {
            string currentDrive;
            ArrayList validDrives = new ArrayList();
            try
            {
                // Returns root strings such as "C:\" for fixed, removable and network drives only.
                // Optical, RAM and unknown drives are left out. A failure is logged and rethrown.
                string[] drivesInComputer = Environment.GetLogicalDrives();
                for (int driveCount = 0; driveCount < drivesInComputer.Length; driveCount++)
                {
                    currentDrive = drivesInComputer[driveCount];
                    DriveInfo DrivesInfo = new DriveInfo(currentDrive);
                    if ((DrivesInfo.DriveType == DriveType.Fixed) ||
                        (DrivesInfo.DriveType == DriveType.Removable) ||
                        (DrivesInfo.DriveType == DriveType.Network))
                    {
                        validDrives.Add(currentDrive);
                    }
                }
                return validDrives;
            }
            catch (Exception ex)
            {
                excepLog.Description = ex.ToString();
                excepLog.WriteLog(logFilePath, "APCO_839");
                throw;
            }
        }

        /// <summary>
        /// Function created to sort the file information from the desired folder
        /// </summary>
        /// <param name="directoryToSearch">It takes directory to search for PowerPoint information
        /// </param>
        /// <returns>It returns the list of PowerPoint presentations</returns>
        public Hashtable GetPowerPointFiles(string directoryToSearch, Hashtable originalHashtable, bool office2007Installed)
        {
            // Adds every matching file under directoryToSearch, recursively and depth first, to
            // originalHashtable and returns that same table. office2007Installed also admits .pptx
            // and .ppsx. Any failure ends the scan of that folder and returns the table as it
            // stands.
            ArrayList filesPaths;
            try
            {
                // cancelFileImport is checked on entry, before each file and before each
                // subfolder. Nothing here clears it, so the caller must set CancelFileImport back
                // to false before a new scan, or every later call returns at once.
                if (cancelFileImport)
                {
                    // fillPowerPointFilesEventArgs must be set through SetDoWorkEventArgs before a
                    // cancel is requested. If it is null this assignment throws and the outer
                    // catch still returns the table, but the worker never sees Cancel set.
                    fillPowerPointFilesEventArgs.Cancel = true;
                    return originalHashtable;
                }
                if (Directory.Exists(directoryToSearch))
                {
                    // The handler field is invoked directly with no null check. Without at least
                    // one SearchingFilesEvent subscriber this throws, the outer catch swallows it,
                    // and the folder is never scanned; the caller just gets the table back
                    // unchanged.
                    searchingFilesHandler(directoryToSearch);

                    filesPaths = new ArrayList();
                    try
                    {
                        // On Windows a three-letter pattern such as *.ppt also matches longer
                        // extensions such as .pptx, so both formats come back from these two
                        // calls. The EndsWith tests below decide which ones are kept.
                        filesPaths.AddRange((Directory.GetFiles(directoryToSearch, "*.pps")));
                        filesPaths.AddRange((Directory.GetFiles(directoryToSearch, "*.ppt")));
                    }
                    catch (Exception ex)
                    {
                        // A listing failure is ignored. filesPaths then holds whatever the first
                        // call returned, possibly nothing, and the scan still goes on into
                        // subfolders.
                        ex = null;
                    }
                    //---------------------------------------
                    //For loop added to store all ppt files in an hashtable starts here..!!
                    //---------------------------------------

                    Hashtable pptFilesHashtable = originalHashtable;
                    foreach (string currentPPTPath in filesPaths)
                    {
                        //---------------------------------------
                        //Providing a provision to cancel the loop..!!!
                        if (cancelFileImport)
                        {
                            fillPowerPointFilesEventArgs.Cancel = true;
                            // originalHashtable and pptFilesHashtable are the same object, so
                            // returning it on cancel keeps every path already added, here and
                            // further up the recursion. Cancelling stops the scan but does not
                            // roll back what was found.
                            return originalHashtable;
                        }
                        //---------------------------------------
                        if (!pptFilesHashtable.ContainsKey(currentPPTPath))
                        {
                            // Keys are full paths and values are the file name after the last
                            // backslash. The ContainsKey guard keeps Hashtable.Add from throwing
                            // when a path is already present.
                            if(office2007Installed)
                            {
                                // The suffix tests run on the lowercased path and have no leading
                                // dot, so upper-case extensions match as well.
                                if (currentPPTPath.ToLower().EndsWith("ppt") || currentPPTPath.ToLower().EndsWith("pps") || 
                                    currentPPTPath.ToLower().EndsWith("pptx") || currentPPTPath.ToLower().EndsWith("ppsx"))
                                pptFilesHashtable.Add(currentPPTPath, currentPPTPath.Substring(currentPPTPath.LastIndexOf("\\") + 1));
                            }
                            else
                            {
                            if (currentPPTPath.ToLower().EndsWith("ppt") || currentPPTPath.ToLower().EndsWith("pps"))
                                pptFilesHashtable.Add(currentPPTPath, currentPPTPath.Substring(currentPPTPath.LastIndexOf("\\") + 1));
                            }
                        }
                    }
                    //------------------------------------------
                    //For loop added to store all ppt files in an hashtable ENDs here..!!
                    //------------------------------------------
                    filesPaths.AddRange((Directory.GetDirectories(directoryToSearch)));

                    // The list now holds this folder's files followed by its subfolders. Recursing
                    // on a file path is harmless because Directory.Exists is false for it and the
                    // table comes back unchanged. A GetDirectories failure lands in the outer
                    // catch, which still returns the table with this folder's files already in it.
                    foreach (string path in filesPaths)
                    {
                        //--------------------------------------
                        //Providing a provision to cancel the loop on click of cancel button inthe form..!!
                        //--------------------------------------
                        if (cancelFileImport)
                        {
                            fillPowerPointFilesEventArgs.Cancel = true;
                            return originalHashtable;
                        }

                        pptFilesHashtable = GetPowerPointFiles(path, pptFilesHashtable, office2007Installed);
                    }
                    return pptFilesHashtable;
                }
                else
                {
                    return originalHashtable;
                }
            }
            catch (Exception ex)
            {
                ex = null;
                return originalHashtable;
            }
        }
        #endregion

        #region Functions created to manage XMl settings file 

        /// <summary>
        /// When no Settings XMl file is existing in the Menu Folder, the This creates it from Start.
        /// All DataNodes are created from this point.
        /// </summary>
        public void CreateSettingsXML()
        {
            // Writes a fresh settings.xml with defaults, overwriting any existing file. The root
            // is named "RensaLio". Lookups elsewhere try "rensalio" first and then "RensaLio"
            // because XPath names are case-sensitive, and they only create nodes under whichever
            // of the two is present.
            try
            {
                excepLog.WriteLog(logFilePath, "CreateSettingsXML method in Common Class called ----\n\r");

                //Create a new project settings file by creating a new instance of XML DOM
                XmlDocument settingsXMLDom = new XmlDocument();
                //Creating processing instruction for the new XML created
                XmlProcessingInstruction productSettingsProcessingInstruction = null;
                productSettingsProcessingInstruction = settingsXMLDom.CreateProcessingInstruction("xml", "version='1.0'");
                //Appending definition to the root node
                settingsXMLDom.AppendChild(productSettingsProcessingInstruction);
                //--------------------------------
                //Added to create Product Settings File
                //--------------------------------
                //Creating the root node of the file named rensalio
                XmlElement rensaLioSettingRoot = settingsXMLDom.CreateElement("RensaLio");
                //Creating the nodes for the support tools 

                //creating settings specific to the rensaLio runtime
                //Setting the UserProjectPath
                XmlElement genNode;
                XmlAttribute modeAttribute;
                XmlElement aGSettingNode = settingsXMLDom.CreateElement("aG4PPT");
                genNode = settingsXMLDom.CreateElement("UserProjectPath");
                aGSettingNode.AppendChild(genNode);
                //Setting to allow access of user profile across the runtime
                XmlElement settingsNode = settingsXMLDom.CreateElement("aGSettings");
                XmlElement actionNode = settingsXMLDom.CreateElement("Information");
                modeAttribute = settingsXMLDom.CreateAttribute("activation");
                modeAttribute.Value = "yes";
                actionNode.Attributes.Append(modeAttribute);
                //--------------------
                //Create the node is existing in de-activated mode
                //--------------------
                modeAttribute = settingsXMLDom.CreateAttribute("collectinfo");
                modeAttribute.Value = "no";
                actionNode.Attributes.Append(modeAttribute);
                //--------------------
                genNode = settingsXMLDom.CreateElement("AuthorName");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("Designation");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("Organisation");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("EmailAddress");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("AIName");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("AIHeight");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("AIWidth");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("LogoName");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("LogoHeight");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("LogoWidth");
                genNode.InnerText = "";
                actionNode.AppendChild(genNode);
                settingsNode.AppendChild(actionNode);

                XmlElement speakerNotesNode = settingsXMLDom.CreateElement("SpeakerNotes");
                genNode = settingsXMLDom.CreateElement("GenerateSpkNotes");
                genNode.InnerText = "True";
                actionNode.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("GenerateSpkNotesOutput");
                genNode.InnerText = "True";
                actionNode.AppendChild(genNode);
                settingsNode.AppendChild(speakerNotesNode);

                //Added to create Product Settings File--End

                //creating the media settings
                XmlElement mediaNode = settingsXMLDom.CreateElement("Media");
                XmlElement deviceNode = settingsXMLDom.CreateElement("Device");
                XmlElement videoDevice = settingsXMLDom.CreateElement("Video");
                //Video Setting

                genNode = settingsXMLDom.CreateElement("VideoDevice");
                videoDevice.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("Band");
                genNode.InnerText = "0,0,340,0";
                videoDevice.AppendChild(genNode);
                deviceNode.AppendChild(videoDevice);

                //Audio Setting

                XmlElement audioDevices = settingsXMLDom.CreateElement("Audio");
                genNode = settingsXMLDom.CreateElement("AudioDevice");
                audioDevices.AppendChild(genNode);
                deviceNode.AppendChild(audioDevices);

                mediaNode.AppendChild(deviceNode);
                settingsNode.AppendChild(mediaNode);

                //creating the template setting
                XmlElement templateNode = settingsXMLDom.CreateElement("Template");
                genNode = settingsXMLDom.CreateElement("TemplateType");
                genNode.InnerText = "Blue";
                templateNode.AppendChild(genNode);
                settingsNode.AppendChild(templateNode);

                XmlElement urlLinksNode = settingsXMLDom.CreateElement("URLLinks");
                settingsNode.AppendChild(templateNode);
                aGSettingNode.AppendChild(settingsNode);

                rensaLioSettingRoot.AppendChild(aGSettingNode);

                //Creating the DataNodes and adding the connecting attributes

                //Profiles Node
                genNode = settingsXMLDom.CreateElement("profiles");
                // "default" must stay the first attribute of profiles, because
                // GetDefaultProfileInfo and SetDefaultProfile use Attributes[0] as the default
                // profile name. It starts empty, so no profile is the default.
                modeAttribute = settingsXMLDom.CreateAttribute("default");
                genNode.Attributes.Append(modeAttribute);
                rensaLioSettingRoot.AppendChild(genNode);
                //Template Node
                genNode = settingsXMLDom.CreateElement("template");
                modeAttribute = settingsXMLDom.CreateAttribute("default");
                // Layout and color are joined by '~'. GetDefaultTemplateInfo splits at the last
                // '~', which gives layout "E-Learning Standard" and color "Silver".
                modeAttribute.Value = "E-Learning Standard~Silver";
                genNode.Attributes.Append(modeAttribute);
                rensaLioSettingRoot.AppendChild(genNode);
                //Settings Node
                genNode = settingsXMLDom.CreateElement("settings");
                // UpdateSettings and GetDefaultSettings read and write these four attributes by
                // position 0 to 3. This order (imagequality, audioquality, usenarrations,
                // showspeakernotes) must not change.
                modeAttribute = settingsXMLDom.CreateAttribute("imagequality");
                modeAttribute.Value = "9";
                genNode.Attributes.Append(modeAttribute);

                modeAttribute = settingsXMLDom.CreateAttribute("audioquality");
                modeAttribute.Value = "Medium";
                genNode.Attributes.Append(modeAttribute);

                modeAttribute = settingsXMLDom.CreateAttribute("usenarrations");
                modeAttribute.Value = "yes";
                genNode.Attributes.Append(modeAttribute);

                modeAttribute = settingsXMLDom.CreateAttribute("showspeakernotes");
                modeAttribute.Value = "yes";
                genNode.Attributes.Append(modeAttribute);
                rensaLioSettingRoot.AppendChild(genNode);

                //Other Nodes

                genNode = settingsXMLDom.CreateElement("defaultlocation");
                // Takes projectsPath as it is at the time of the call; during construction that is
                // the default folder under the documents folder.
                genNode.InnerText = projectsPath;
                rensaLioSettingRoot.AppendChild(genNode);

                //Creating the setting automatic updates
                genNode = settingsXMLDom.CreateElement("automaticupdates");
                // A new file gets "yes". GetDefaultSettings instead writes "firsttime" when it
                // finds this node missing from an existing file.
                genNode.InnerText = "yes";
                rensaLioSettingRoot.AppendChild(genNode);

                //Create the quickstart setting

                genNode = settingsXMLDom.CreateElement("showquickstart");
                genNode.InnerText = "yes";
                rensaLioSettingRoot.AppendChild(genNode);

                genNode = settingsXMLDom.CreateElement("customerinfo");
                genNode.InnerText = "yes";
                // Only a newly created file turns the registration message on for this session.
                showCustomerInfo = true;
                rensaLioSettingRoot.AppendChild(genNode);

                //Adding all the main nodes to the root node
                settingsXMLDom.AppendChild(rensaLioSettingRoot);
                //Saving changes done to the settings file dom using method save() where DOM Path is passed as argument as inputs.

                settingsXMLDom.Save(projectSettingsFilePath);
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "CreateSettingsXML method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
        }

        /// <summary>
        /// Function created to get default upload account.
        /// </summary>
        private void GetDefaultUploadAccount()
        {
            try
            {
                if (aPLiteConfiguration == null)
                {
                    aPLiteConfiguration = new Config();
                }

                // An empty value, or the first SharingServer member's name compared ignoring case,
                // selects the first member; any other value selects the second. Every exception,
                // including one from a null setting, is swallowed and leaves defaultSharingServer
                // as it was.
                string configSettings = aPLiteConfiguration.GetConfigSettings(SHARING_PLATFORM_KEY);
                if (configSettings.Equals("authorstream", StringComparison.InvariantCultureIgnoreCase))
                {
                    defaultSharingServer = SharingServer.authorSTREAM;
                }
                else if (configSettings == "")
                {
                    defaultSharingServer = SharingServer.authorSTREAM;
                }
                else
                {
                    defaultSharingServer = SharingServer.WiZiQ;
                }
            }
            catch
            {
            }
        }

        #region Functions for Profiles

        /// <summary>
        /// Finds the profile node with the given name without building a query from the name
        /// </summary>
        /// <param name="profileListNode">The profiles node to search</param>
        /// <param name="profileName">The name of the profile</param>
        /// <returns>The profile node or null</returns>
        private XmlNode FindProfileNode(XmlNode profileListNode, string profileName)
        {
            // The comparison is exact and case-sensitive, and the first match wins when names
            // repeat. A null name matches only a profile whose name attribute is empty.
            string nameToFind = profileName ?? "";
            foreach (XmlNode profile in profileListNode.SelectNodes("profile"))
            {
                XmlAttribute nameAttribute = profile.Attributes["name"];
                if (nameAttribute != null && nameAttribute.Value == nameToFind)
                {
                    return profile;
                }
            }
            return null;
        }

        /// <summary>
        /// function created to fill the profile details in the hashtable and return 
        /// as an array list
        /// </summary>
        /// <returns>It returns active profile details.
        /// </returns>
        public Hashtable FillProfiles()
        {
            //Created to hold profile ame
            Hashtable profailInfo = new Hashtable();
            //Created to read, open, upload, download and write files in to or from file system
            FileStream fileStreaming = null;
            //Created to read XML File with respect to element occured situvation
            XmlTextReader xmlReader = null;
            //Created to hold profile information
            PresenterProfile activeProfile = new PresenterProfile();

            // Reads the profiles with a forward-only reader and returns a table from profile name
            // to a boxed PresenterProfile. Element names are lowercased before comparison and must
            // match what UpdateProfiles writes. A profiles element with no children is skipped,
            // giving an empty table. A missing settings file throws, and the error is logged and
            // rethrown.
            excepLog.WriteLog(logFilePath, "FillProfiles method in Common Class called ----\n\r");
            try
            {
                //-----------------
                //Open settings file to read profiles information
                //-----------------
                fileStreaming = new FileStream(projectSettingsFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                xmlReader = new XmlTextReader(fileStreaming);

                xmlReader.MoveToContent();
                //------------
                //Iterate to verify profile occurance with in current setting configuration file
                //------------
                while (xmlReader.Read())
                {
                    //---------------------
                    // Find <profiles> tag.
                    //---------------------
                    if (xmlReader.Name.ToLower() == "profiles" && xmlReader.IsStartElement() && !xmlReader.IsEmptyElement)
                    {
                        // The first attribute of profiles is taken as the default name and kept in
                        // the defaultProfileName field; GetDefaultProfileInfo does not read this
                        // field.
                        xmlReader.MoveToFirstAttribute();
                        //------------
                        //Set profile name from DataNode and store
                        //------------
                        defaultProfileName = xmlReader.Value.ToString();
                        do
                        {
                            string profileName = "";
                            string nextVal = "";
                            //---------------------
                            //To verify existence of profile and get its name from resource config file
                            //---------------------
                            if (xmlReader.Name.ToLower() == "profile" && xmlReader.IsStartElement())
                            {
                                // The first attribute of profile is its name. Two profiles with
                                // the same name make Hashtable.Add throw ArgumentException, which
                                // is logged and rethrown. Fields with no matching element stay
                                // null.
                                xmlReader.MoveToFirstAttribute();
                                //---------------------
                                //Fetch out profile name and store
                                //---------------------
                                profileName = xmlReader.Value.ToString();
                                //---------------------
                                //Temporary storage of profile information
                                //---------------------
                                activeProfile = new PresenterProfile();
                                //---------------------
                                //Store profile name into variable
                                //---------------------
                                activeProfile.profileName = profileName;
                                do
                                {
                                    //------------------------
                                    //Identify, Fetch and store presenter tile associated with given profile
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "presentertitle" && xmlReader.IsStartElement())
                                    {
                                        // Each field loop reads forward until the reader is back
                                        // at a node of the same name, its end tag, keeping the
                                        // last text node seen on the way.
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterTitle = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "presentertitle");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store presenter name associated with given profile
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "presentername" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterName = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "presentername");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store presenter organization associated with given profile
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "organization" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterOrganization = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "organization");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store presenter  email-id associated with given profile
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "emailaddress" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterEMail = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "emailaddress");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store presenter image name associated with given profile
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "presenterimage" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterImage = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "presenterimage");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store provided course height associated with given profile's presenter image
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "imageheight" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterImageHeight = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "imageheight");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store provided course width associated with given profile's presenter image
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "imagewidth" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterImageWidth = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "imagewidth");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store presenter logo name associated with given profile
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "logoname" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterLogo = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "logoname");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store provided course height associated with given profile's presenter logo
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "logoheight" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterLogoHeight = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "logoheight");
                                    }
                                    //------------------------
                                    //Identify, Fetch and store provided course width associated with given profile's presenter logo
                                    //------------------------
                                    if (xmlReader.Name.ToLower() == "logowidth" && xmlReader.IsStartElement())
                                    {
                                        do
                                        {
                                            if (xmlReader.NodeType == XmlNodeType.Text)
                                            {
                                                activeProfile.presenterLogoWidth = xmlReader.Value.ToString();
                                            }
                                            //------------------------
                                            //Read attributes and values from given node when verification is OK
                                            //-------------------------
                                            xmlReader.Read();
                                        } while (xmlReader.Name.ToLower() != "logowidth");
                                    }
                                    //------------------------
                                    //Read attributes and values from given node when verification is OK
                                    //-------------------------
                                    xmlReader.Read();
                                } while (xmlReader.Name.ToLower() != "profile");
                                //------------------------
                                //Creating objects of presenter profile and setting values
                                //------------------------
                                profailInfo.Add(profileName, activeProfile);
                            }
                            xmlReader.Read();
                            //------------------------
                            //Read all children entries of given location
                            //------------------------
                        } while (xmlReader.Name.ToLower() != "profiles");
                    }
                }
                return profailInfo;
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "FillProfiles method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                if (fileStreaming != null)
                {
                    fileStreaming.Close();
                    fileStreaming = null;
                }
                if (xmlReader != null)
                {
                    xmlReader.Close();
                    xmlReader = null;
                }
            }
        }

        /// <summary>
        /// function created to update profiles
        /// </summary>
        /// <param name="valuesToFill">It takes the updated values of the particular profile.
        /// </param>
        /// <param name="deleteProfile">Determines whether the profile is to be deleted.
        /// </param>
        public void UpdateProfiles(PresenterProfile valuesToFill, bool deleteProfile)
        {
            // Saving a profile replaces any profile of the same name: the old node is removed and
            // the new one appended at the end, so the order in the file changes. With
            // deleteProfile true, an existing profile's node and its image folder are removed
            // instead. The settings file is created first when it is missing.
            try
            {
                excepLog.WriteLog(logFilePath, "UpdateProfiles method in Common Class called  ----\n\r");
                //loading the xml file

                if (!File.Exists(projectSettingsFilePath))
                {
                    CreateSettingsXML();
                }
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);
                //Get the profile node from the loaded settings file
                XmlNode profileListNode = settingsXMLDom.SelectSingleNode(@"rensalio/profiles");
                //-------------------------
                //Added to ensure verification for existing nodes
                //-------------------------
                if (profileListNode == null)
                {
                    // profiles is created only under a "RensaLio" root, with an empty default
                    // attribute, so no profile is the default until SetDefaultProfile runs.
                    profileListNode = settingsXMLDom.SelectSingleNode(@"RensaLio/profiles");
                    if (profileListNode == null)
                    {
                        XmlNode root = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        if (root != null)
                        {
                            XmlElement profilesNode = settingsXMLDom.CreateElement("profiles");
                            XmlAttribute modeAttribute = settingsXMLDom.CreateAttribute("default");
                            profilesNode.Attributes.Append(modeAttribute);
                            root.AppendChild(profilesNode);
                            profileListNode = root.SelectSingleNode(@"profiles");
                        }
                    }
                }
                //-------------------------
                double newWidth = 0;
                double newHeight = 0;
                if (profileListNode != null)
                {
                    //Verify whether a profile with same profile name already exists under decrtionary
                    XmlNode profileNode = FindProfileNode(profileListNode, valuesToFill.profileName);
                    //Storing the presenter files inside a folder named by profile name inside the the Settings folder
                    string profileImagesResourcePath = projectsPath + @"\Settings\" + valuesToFill.profileName;
                    // The image folder sits under projectsPath, which follows the stored
                    // defaultlocation, and is named after the profile, so the name must be valid
                    // in a path.
                    if (profileNode != null)
                    {
                        //If profile with same name already exists then remove the elements and add new elements
                        //------------------------
                        profileListNode.RemoveChild(profileNode);
                        //------------------------
                        //End To append and handle profile name field
                        //------------------------
                        //Delete the image path when the profile is deleted
                        try
                        {
                            if (deleteProfile)
                            {
                                // Deletes the profile's image folder recursively. Any error, such
                                // as a missing folder, is ignored and the node removal still goes
                                // ahead.
                                Directory.Delete(profileImagesResourcePath, true);
                            }
                        }
                        catch
                        {
                        }
                        //If removed directories is called to delete the given profile, the control will abolish remaining lines of this loop 
                        //and returns to calling form flagged for [SUCCESS] delete operation
                        //-------------------------
                        //Added for option of deleting profiles
                        //-------------------------
                        if (deleteProfile)
                        {
                            //-------------------------
                            //Added to remove profile list node is no other profile is existing
                            //-------------------------
                            if (profileListNode.ChildNodes.Count == 0)
                            {
                                // Deleting the last profile removes the whole profiles element,
                                // default name included; the next save recreates it empty.
                                profileListNode.ParentNode.RemoveChild(profileListNode);
                            }
                            settingsXMLDom.Save(projectSettingsFilePath);
                            //------------------------
                            ///Exit the function when validated to successful operation..!! 
                            ///otherwise below statement of codes will be executed...!!
                            //------------------------
                            return;
                        }
                    }
                    //If not creating the directory to hold the files for the new profile
                    Directory.CreateDirectory(profileImagesResourcePath);
                    //Creating a new element for the new profile
                    XmlElement profilesNode = settingsXMLDom.CreateElement("profile");
                    //Creating attribute for the element
                    XmlAttribute modeAttribute = settingsXMLDom.CreateAttribute("name");
                    modeAttribute.Value = valuesToFill.profileName;
                    profilesNode.Attributes.Append(modeAttribute);

                    XmlElement single = settingsXMLDom.CreateElement("presentertitle");
                    single.InnerText = valuesToFill.presenterTitle;
                    profilesNode.AppendChild(single);

                    single = settingsXMLDom.CreateElement("presentername");
                    single.InnerText = valuesToFill.presenterName;
                    profilesNode.AppendChild(single);

                    single = settingsXMLDom.CreateElement("organization");
                    single.InnerText = valuesToFill.presenterOrganization;
                    profilesNode.AppendChild(single);

                    single = settingsXMLDom.CreateElement("emailaddress");
                    single.InnerText = valuesToFill.presenterEMail;
                    profilesNode.AppendChild(single);


                    // Only an existing file is scaled and copied into the profile folder, and the
                    // copy's path is stored. A missing or empty path leaves out presenterimage and
                    // its sizes, so any image stored earlier is dropped from the profile.
                    if (File.Exists(valuesToFill.presenterImage))
                    {
                        single = settingsXMLDom.CreateElement("presenterimage");
                        // Bounds are passed height first: at most 240 high and 180 wide for the
                        // presenter image, and 55 high and 200 wide for the logo. When the stored
                        // path already points into the profile folder, ScaleImage sees the source
                        // equal to the destination, leaves the file alone and returns its current
                        // size.
                        ScaleImage(valuesToFill.presenterImage,
                            profileImagesResourcePath + @"\" + Path.GetFileName(valuesToFill.presenterImage),
                            presenterImageHeight, presenterImageWidth, out newWidth, out newHeight);

                        single.InnerText = profileImagesResourcePath + @"\" + Path.GetFileName(valuesToFill.presenterImage);
                        profilesNode.AppendChild(single);

                        single = settingsXMLDom.CreateElement("imageheight");
                        // Sizes are stored as whole-number text because ScaleImage rounds them.
                        // newWidth and newHeight are reused for the logo below.
                        single.InnerText = newHeight.ToString();
                        profilesNode.AppendChild(single);

                        single = settingsXMLDom.CreateElement("imagewidth");
                        single.InnerText = newWidth.ToString();
                        profilesNode.AppendChild(single);
                    }

                    if (File.Exists(valuesToFill.presenterLogo))
                    {
                        single = settingsXMLDom.CreateElement("logoname");
                        ScaleImage(valuesToFill.presenterLogo, profileImagesResourcePath + @"\" + Path.GetFileName(valuesToFill.presenterLogo),
                            logoHeight, logoWidth, out newWidth, out newHeight);

                        single.InnerText = profileImagesResourcePath + @"\" + Path.GetFileName(valuesToFill.presenterLogo);
                        profilesNode.AppendChild(single);

                        single = settingsXMLDom.CreateElement("logoheight");
                        single.InnerText = newHeight.ToString();
                        profilesNode.AppendChild(single);

                        single = settingsXMLDom.CreateElement("logowidth");
                        single.InnerText = newWidth.ToString();
                        profilesNode.AppendChild(single);
                    }
                    profileListNode.AppendChild(profilesNode);
                    settingsXMLDom.Save(projectSettingsFilePath);
                }
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "UpdateProfiles method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// funtion created to update the settings step
        /// </summary>
        /// <param name="valuesToFill">It takes the settings to be updated</param>
        public void UpdateSettings(PresentationSettings valuesToFill)
        {
            // Writes only to nodes that already exist; a missing settings, defaultlocation or
            // automaticupdates node stays missing. The four settings attributes are written by
            // position, in the order CreateSettingsXML creates them.
            try
            {
                excepLog.WriteLog(logFilePath, "UpdateSettings method in Common Class called  ----\n\r");
                //Loading XML DOM to update settings
                //------------------------------
                //If settings file is not found, created in resource path to load XML 
                //------------------------------
                if (!File.Exists(projectSettingsFilePath))
                {
                    CreateSettingsXML();
                }
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);
                //Get the old settings 
                XmlNode presentationSettingsNode = settingsXMLDom.SelectSingleNode(@"rensalio/settings");
                if (presentationSettingsNode == null)
                {
                    presentationSettingsNode = settingsXMLDom.SelectSingleNode(@"RensaLio/settings");
                }
                if (presentationSettingsNode != null)
                {
                    //Modify the attributes with the new settings
                    if (presentationSettingsNode.Attributes[0] != null)
                    {
                        presentationSettingsNode.Attributes[0].Value = valuesToFill.imagequality;
                    }
                    if (presentationSettingsNode.Attributes[1] != null)
                    {
                        presentationSettingsNode.Attributes[1].Value = valuesToFill.audioquality;
                    }
                    if (presentationSettingsNode.Attributes[2] != null)
                    {
                        presentationSettingsNode.Attributes[2].Value = valuesToFill.usenarrations;
                    }
                    if (presentationSettingsNode.Attributes[3] != null)
                    {
                        presentationSettingsNode.Attributes[3].Value = valuesToFill.showspeakernotes;
                    }
                }
                XmlNode defaultLocationNode = settingsXMLDom.SelectSingleNode(@"rensalio/defaultlocation");
                if (defaultLocationNode == null)
                {
                    defaultLocationNode = settingsXMLDom.SelectSingleNode(@"RensaLio/defaultlocation");
                }
                if (defaultLocationNode != null)
                {
                    defaultLocationNode.InnerText = valuesToFill.defaultlocation;
                    // projectsPath changes only when the node exists.
                    projectsPath = valuesToFill.defaultlocation;
                }

                //------------------
                //Automatic updates option
                //------------------
                XmlNode automaticUpdatesNode = settingsXMLDom.SelectSingleNode(@"rensalio/automaticupdates");
                if (automaticUpdatesNode == null)
                {
                    automaticUpdatesNode = settingsXMLDom.SelectSingleNode(@"RensaLio/automaticupdates");
                }
                if (automaticUpdatesNode != null)
                {
                    automaticUpdatesNode.InnerText = valuesToFill.automaticUpates;
                }
                settingsXMLDom.Save(projectSettingsFilePath);
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "UpdateSettings method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// function created to get default profile.
        /// </summary>
        /// <returns>PresenterProfile, a structure value which includes default profiles</returns>
        public PresenterProfile GetDefaultProfileInfo()
        {
            // Reads the default profile straight from settings.xml. profileName is set whenever
            // profiles has a first attribute, even if no profile of that name exists, and the
            // other fields then stay null. With no profiles element every field is null.
            try
            {
                PresenterProfile profile = new PresenterProfile();
                excepLog.WriteLog(logFilePath, "GetDefaultProfileInfo method in Common Class called ----\n\r");
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);
                // This local hides the field of the same name, so the field is not changed here.
                string defaultProfileName = "";
                //-----------------------
                //Select profile node
                //-----------------------
                XmlNode profilesList = settingsXMLDom.SelectSingleNode(@"rensalio/profiles");
                if (profilesList == null)
                {
                    profilesList = settingsXMLDom.SelectSingleNode(@"RensaLio/profiles");

                }

                XmlNode activeProfileNode = null;

                //-----------------------
                //Added to select default profile
                //------------------------

                if (profilesList != null)
                {
                    if (profilesList.Attributes[0] != null)
                    {
                        defaultProfileName = profilesList.Attributes[0].Value;
                        //-----------------------
                        //Selecting active profile(Default profile) node for retreiving profile contents
                        //-----------------------
                        activeProfileNode = FindProfileNode(profilesList, defaultProfileName);
                        profile = new PresenterProfile();
                        profile.profileName = defaultProfileName;
                    }
                }

                //-----------------------
                //Condition to verify whether profile node with given profile name is exising 
                //in the Profiles node
                //-----------------------
                if (activeProfileNode != null)
                {
                    XmlNode currentNode = activeProfileNode.SelectSingleNode(@"presentertitle");
                    if (currentNode != null)
                    {
                        profile.presenterTitle = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"presentername");
                    if (currentNode != null)
                    {
                        profile.presenterName = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"organization");
                    if (currentNode != null)
                    {
                        profile.presenterOrganization = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"emailaddress");
                    if (currentNode != null)
                    {
                        profile.presenterEMail = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"presenterimage");
                    if (currentNode != null)
                    {
                        profile.presenterImage = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"imageheight");
                    if (currentNode != null)
                    {
                        profile.presenterImageHeight = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"imagewidth");
                    if (currentNode != null)
                    {
                        profile.presenterImageWidth = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"logoname");
                    if (currentNode != null)
                    {
                        profile.presenterLogo = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"logoheight");
                    if (currentNode != null)
                    {
                        profile.presenterLogoHeight = currentNode.InnerText;
                    }
                    currentNode = activeProfileNode.SelectSingleNode(@"logowidth");
                    if (currentNode != null)
                    {
                        profile.presenterLogoWidth = currentNode.InnerText;
                    }
                }
                return profile;
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "GetDefaultProfileInfo method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        #endregion

        #region Function for Templates

        /// <summary>
        /// function created to get default template.
        /// </summary>
        /// <returns>PresentationTemplate, a structure value which includes default template</returns>
        public PresentationTemplate GetDefaultTemplateInfo()
        {
            try
            {
                PresentationTemplate template = new PresentationTemplate();
                excepLog.WriteLog(logFilePath, "GetDefaultTemplateInfo method in Common Class called ----\n\r");
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);
                //Get the template node
                XmlNode templateNode = settingsXMLDom.SelectSingleNode(@"rensalio/template");
                if (templateNode == null)
                {
                    templateNode = settingsXMLDom.SelectSingleNode(@"RensaLio/template");
                }
                // The default attribute must hold "layout~color", split at the last '~'. For
                // "E-Learning Standard~Silver" the layout is "E-Learning Standard" and the color
                // "Silver". A value with no '~' makes Substring throw, which is logged and
                // rethrown. The result is also cached in defaultTemplate for CopyDefaultFiles.
                if (templateNode != null && templateNode.Attributes[0] != null)
                {
                    //If template node is found with a default name, get the top level(Family) name and the second level(Just sub division) name
                    //too to apply default template choosen by the user.
                    template.layout = templateNode.Attributes[0].Value.Substring(0,
                        templateNode.Attributes[0].Value.LastIndexOf("~"));
                    template.color = templateNode.Attributes[0].Value.Substring(
                        templateNode.Attributes[0].Value.LastIndexOf("~") + 1);
                    defaultTemplate = template;
                }
                else
                {
                    //---------------------
                    //Default Template name creation not existing 
                    //---------------------
                    //Creating a new element for the template
                    templateNode = settingsXMLDom.CreateElement("template");
                    //Creating attribute for the element
                    XmlAttribute modeAttribute = settingsXMLDom.CreateAttribute("default");
                    // When the node is missing the default is written back and the file saved, so
                    // this getter, and the DefaultTemplate property, can modify settings.xml.
                    string contentString = "E-Learning Standard~Silver";
                    //Which will update the same to solution.xml file which contains the final structure of settings.xml file.
                    template.layout = "E-Learning Standard";
                    template.color = "Silver";
                    defaultTemplate = template;
                    modeAttribute.Value = contentString;
                    templateNode.Attributes.Append(modeAttribute);
                    //production name template
                    XmlNode productSetting = settingsXMLDom.SelectSingleNode(@"rensalio");
                    if (productSetting == null)
                    {
                        productSetting = settingsXMLDom.SelectSingleNode(@"RensaLio");
                    }
                    productSetting.AppendChild(templateNode);
                    //saving xmldom changes
                    settingsXMLDom.Save(projectSettingsFilePath);
                    //--------------------
                }

                return template;
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "GetDefaultTemplateInfo method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        /// <summary>
        /// function created to get default settings.
        /// </summary>
        /// <returns>PresentationSettings, a structure value which includes default settings</returns>
        public PresentationSettings GetDefaultSettings(bool onlyLocation)
        {
            // Loads settings.xml, creating it first when it is missing, and adds any absent node,
            // saving after each addition. With onlyLocation false it fills the whole struct and
            // refreshes projectsPath, showQuickStart, showCustomerInfo and sendCustomerInfo. With
            // onlyLocation true it only refreshes projectsPath and the updates option.
            try
            {
                PresentationSettings settings = new PresentationSettings();
                excepLog.WriteLog(logFilePath, "GetDefaultSettings method in Common Class called  ----\n\r");
                XmlDocument settingsXMLDom = new XmlDocument();
                bool fileExists = false;
                if (!File.Exists(projectSettingsFilePath))
                {
                    CreateSettingsXML();
                    // fileExists is true only when the file was missing and has just been created
                    // here.
                    fileExists = true;
                }
                settingsXMLDom.Load(projectSettingsFilePath);
                //create new settings

                if (!onlyLocation)
                {
                    settings = new PresentationSettings();
                    XmlNode publishNodeSetting = settingsXMLDom.SelectSingleNode(@"rensalio/settings");
                    if (publishNodeSetting == null)
                    {
                        publishNodeSetting = settingsXMLDom.SelectSingleNode(@"RensaLio/settings");
                    }
                    // Attributes are taken by position, in the order CreateSettingsXML writes
                    // them.
                    if (publishNodeSetting != null && publishNodeSetting.Attributes[0] != null)
                    {
                        // Empty attribute values fall back to "9", "Medium", "no" and "yes". A
                        // settings node created below instead gets "yes" for usenarrations.
                        if (publishNodeSetting.Attributes[0].Value.ToString().Length > 0)
                        {
                            settings.imagequality = publishNodeSetting.Attributes[0].Value;
                        }
                        else
                        {
                            settings.imagequality = "9";
                        }
                        if (publishNodeSetting.Attributes[1] != null && publishNodeSetting.Attributes[1].Value.ToString().Length > 0)
                        {
                            settings.audioquality = publishNodeSetting.Attributes[1].Value;
                        }
                        else
                        {
                            settings.audioquality = "Medium";
                        }
                        if (publishNodeSetting.Attributes[2] != null && publishNodeSetting.Attributes[2].Value.ToString().Length > 0)
                        {
                            settings.usenarrations = publishNodeSetting.Attributes[2].Value;
                        }
                        else
                        {
                            settings.usenarrations = "no";
                        }
                        if (publishNodeSetting.Attributes[3] != null && publishNodeSetting.Attributes[3].Value.ToString().Length > 0)
                        {
                            settings.showspeakernotes = publishNodeSetting.Attributes[3].Value;
                        }
                        else
                        {
                            settings.showspeakernotes = "yes";
                        }
                    }
                    else
                    {
                        publishNodeSetting = settingsXMLDom.CreateElement("settings");
                        XmlAttribute modeAttribute = settingsXMLDom.CreateAttribute("imagequality");
                        modeAttribute.Value = "9";
                        settings.imagequality = modeAttribute.Value;
                        publishNodeSetting.Attributes.Append(modeAttribute);

                        modeAttribute = settingsXMLDom.CreateAttribute("audioquality");
                        modeAttribute.Value = "Medium";
                        settings.audioquality = modeAttribute.Value; 
                        publishNodeSetting.Attributes.Append(modeAttribute);

                        modeAttribute = settingsXMLDom.CreateAttribute("usenarrations");
                        modeAttribute.Value = "yes";
                        settings.usenarrations = modeAttribute.Value;
                        publishNodeSetting.Attributes.Append(modeAttribute);

                        modeAttribute = settingsXMLDom.CreateAttribute("showspeakernotes");
                        modeAttribute.Value = "yes";
                        settings.showspeakernotes = modeAttribute.Value;
                        publishNodeSetting.Attributes.Append(modeAttribute);
                        XmlNode product = settingsXMLDom.SelectSingleNode(@"rensalio");
                        if (product == null)
                        {
                            product = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        }
                        product.AppendChild(publishNodeSetting);
                        //save changes to settings file
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
                    //Getting the location define by the user as the default project storage place to bind current production

                    XmlNode projectsRealPath = settingsXMLDom.SelectSingleNode(@"rensalio/defaultlocation");
                    if (projectsRealPath == null)
                    {
                        projectsRealPath = settingsXMLDom.SelectSingleNode(@"RensaLio/defaultlocation");
                    }
                    if (projectsRealPath != null)
                    {
                        settings.defaultlocation = projectsRealPath.InnerText;
                        // The stored location replaces the default path for the rest of the
                        // session, including where UpdateProfiles puts profile image folders.
                        projectsPath = projectsRealPath.InnerText;
                    }
                    else
                    {
                        projectsRealPath = settingsXMLDom.CreateElement("defaultlocation");
                        projectsRealPath.InnerText = projectsPath;
                        settings.defaultlocation = projectsRealPath.InnerText;
                        XmlNode product = settingsXMLDom.SelectSingleNode(@"rensalio");
                        if (product == null)
                        {
                            product = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        }
                        product.AppendChild(projectsRealPath);
                        //saving xmldom changes
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }

                    //------------------
                    //Added for showing show quick start 
                    //------------------
                    XmlNode quickStartNode = settingsXMLDom.SelectSingleNode(@"rensalio/showquickstart");
                    if (quickStartNode == null)
                    {
                        quickStartNode = settingsXMLDom.SelectSingleNode(@"RensaLio/showquickstart");
                    }
                    if (quickStartNode != null)
                    {
                        // Only "no", in any case, turns quick start off. Any other text, including
                        // an empty node, counts as on.
                        if (quickStartNode.InnerText.ToLower() == "no")
                        {
                            showQuickStart = false;
                        }
                        else
                        {
                            showQuickStart = true;
                        }
                    }
                    else
                    {
                        quickStartNode = settingsXMLDom.CreateElement("showquickstart");
                        quickStartNode.InnerText = "yes";
                        showQuickStart = true;
                        XmlNode product = settingsXMLDom.SelectSingleNode(@"rensalio");
                        if (product == null)
                        {
                            product = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        }
                        product.AppendChild(quickStartNode);
                        //saving xmldom changes
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
                    //-------------------
                    //--------------------------------------
                    //Added for showNode
                    //--------------------------------------
                    XmlNode customerInfoNode = settingsXMLDom.SelectSingleNode(@"rensalio/customerinfo");
                    if (customerInfoNode == null)
                    {
                        customerInfoNode = settingsXMLDom.SelectSingleNode(@"RensaLio/customerinfo");

                    }
                    if (customerInfoNode == null)
                    {
                        customerInfoNode = settingsXMLDom.CreateElement("customerinfo");
                        customerInfoNode.InnerText = "yes";
                        showCustomerInfo = true;
                        XmlNode product = settingsXMLDom.SelectSingleNode(@"rensalio");
                        if (product == null)
                        {
                            product = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        }
                        product.AppendChild(customerInfoNode);
                        //saving xmldom changes
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
                    else
                    {
                        // When customerinfo already exists, the registration message shows only if
                        // this same call created the file.
                        showCustomerInfo = fileExists;
                        // As with quick start, only "no" turns sending off.
                        if (customerInfoNode.InnerText.ToLower() == "no")
                        {
                            sendCustomerInfo = false;
                        }
                        else
                        {
                            sendCustomerInfo = true;
                        }

                    }

                    //------------------------------
                    //End of showNode
                    //------------------------------
                    //Handling the default Automatic Updates node
                    XmlNode automaticUpdatesNode = settingsXMLDom.SelectSingleNode(@"rensalio/automaticupdates");
                    if (automaticUpdatesNode == null)
                    {
                        automaticUpdatesNode = settingsXMLDom.SelectSingleNode(@"RensaLio/automaticupdates");
                    }
                    if (automaticUpdatesNode == null)
                    {
                        automaticUpdatesNode = settingsXMLDom.CreateElement("automaticupdates");
                        automaticUpdatesNode.InnerText = "firsttime";
                        settings.automaticUpates = "firsttime";
                        XmlNode productNode = settingsXMLDom.SelectSingleNode(@"rensalio");
                        if (productNode == null)
                        {
                            productNode = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        }
                        productNode.AppendChild(automaticUpdatesNode);
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
                    else
                    {
                        settings.automaticUpates = automaticUpdatesNode.InnerText;
                    }
                }
                else
                {
                    XmlNode projectsRealPath = settingsXMLDom.SelectSingleNode(@"rensalio/defaultlocation");
                    if (projectsRealPath == null)
                    {
                        projectsRealPath = settingsXMLDom.SelectSingleNode(@"RensaLio/defaultlocation");
                    }
                    if (projectsRealPath != null)
                    {
                        //Condition added to clear exception while loading file exist method
                        if (projectsRealPath.InnerText.Trim().Length > 2)
                        {
                            // Reached only when the trimmed location is longer than two
                            // characters. An empty value or a bare drive such as "C:" leaves
                            // projectsPath unchanged, while "C:\" is accepted.
                            projectsPath = projectsRealPath.InnerText.Trim();
                        }
                    }
                    else
                    {
                        projectsRealPath = settingsXMLDom.CreateElement("defaultlocation");
                        projectsRealPath.InnerText = projectsPath;
                        XmlNode product = settingsXMLDom.SelectSingleNode(@"rensalio");
                        if (product == null)
                        {
                            product = settingsXMLDom.SelectSingleNode(@"RensaLio");
                        }
                        product.AppendChild(projectsRealPath);
                        //saving xmldom changes
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
                    // This branch looks only under the "RensaLio" root. It is the only place that
                    // loads defaultUpdatesOption from the file.
                    XmlNode updatesNode = settingsXMLDom.SelectSingleNode(@"RensaLio/automaticupdates");
                    if (updatesNode != null)
                    {
                        defaultUpdatesOption = updatesNode.InnerText;
                        settings.automaticUpates = updatesNode.InnerText;
                    }
                }
                return settings;
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "GetDefaultSettings method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
            finally
            {
                settingsXMLDom = null;
            }
        }

        #endregion

        #region Functions to set default attributes

        /// <summary>
        /// Function created to set the default template for the application.
        /// </summary>
        /// <param name="templateName">It takes the string based template name.</param>
        public void SetDefaultTemplate(String templateName)
        {
            // templateName must use the same "layout~color" form that GetDefaultTemplateInfo
            // parses. This only writes the file and leaves the cached defaultTemplate as it was,
            // so CopyDefaultFiles keeps the old template until GetDefaultTemplateInfo runs again.
            // Nothing happens when the template node is absent.
            try
            {
                excepLog.WriteLog(logFilePath, "SetDefaultTemplate method in Common Class called  ----\n\r");
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);

                XmlNode templateNode = settingsXMLDom.SelectSingleNode(@"rensalio/template");
                if (templateNode == null)
                {
                    templateNode = settingsXMLDom.SelectSingleNode(@"RensaLio/template");
                }
                if (templateNode != null)
                    if (templateNode.Attributes[0] != null)
                    {
                        templateNode.Attributes[0].Value = templateName;
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "SetDefaultTemplate method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
        }

        /// <summary>
        /// Function Created To Save the Updates Option
        /// </summary>
        /// <param name="optionText">string to hold the updates option for automatic updates node</param>
        public void SetDefaultUpdatesOption(String optionText)
        {
            // Writes only to an existing automaticupdates node and leaves the UpdatesOption
            // property unchanged.
            try
            {
                excepLog.WriteLog(logFilePath, "SetDefaultUpdatesOption method in Common Class called ----\n\r");
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);

                XmlNode updatesOption = settingsXMLDom.SelectSingleNode(@"rensalio/automaticupdates");
                if (updatesOption == null)
                {
                    updatesOption = settingsXMLDom.SelectSingleNode(@"RensaLio/automaticupdates");
                }
                if (updatesOption != null)
                {
                    updatesOption.InnerText = optionText;
                    settingsXMLDom.Save(projectSettingsFilePath);
                }
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "SetDefaultUpdatesOption method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
        }

        /// <summary>
        /// Function created to set the default profile for the application.
        /// </summary>
        /// <param name="profileName">It takes the string based profile name.</param>
        public void SetDefaultProfile(String profileName)
        {
            // The name is stored as given, without checking that such a profile exists;
            // GetDefaultProfileInfo then returns only the name.
            try
            {
                excepLog.WriteLog(logFilePath, "SetDefaultProfile method in Common Class called ---\n\r");
                XmlDocument settingsXMLDom = new XmlDocument();
                settingsXMLDom.Load(projectSettingsFilePath);

                XmlNode profileNode = settingsXMLDom.SelectSingleNode(@"rensalio/profiles");
                if (profileNode == null)
                {
                    profileNode = settingsXMLDom.SelectSingleNode(@"RensaLio/profiles");
                }
                if (profileNode != null)
                {
                    if (profileNode.Attributes[0] != null)
                    {
                        profileNode.Attributes[0].Value = profileName;
                        settingsXMLDom.Save(projectSettingsFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                excepLog.WriteLog(logFilePath, "SetDefaultProfile method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
                throw;
            }
        }

        #endregion

        #endregion

		#region Functions Created to Resize image and save it
		/// <summary>
		/// Function created to scale the presenter image and presenter logo to a defined size
		/// </summary>
		/// <param name="sourceImage">It takes the images source path</param>
		/// <param name="destinationImage">It takes the images destination path</param>
		/// <param name="dblImgHt">It takes the images height</param>
		/// <param name="dblImgWd">It takes the images width</param>
		public void ScaleImage(string sourceImage, string destinationImage, double dblImgHt, double dblImgWd, out double newWidth, out double newHeight)
		{
			// Fits the image within dblImgHt by dblImgWd, keeping the aspect ratio, and reports
			// the resulting size through newWidth and newHeight. Paths must be absolute, because
			// new Uri rejects relative paths. An image already within both bounds is copied byte
			// for byte; a larger one is redrawn and saved as JPEG.
			Bitmap bmp = null;
			double productPropotion = 0;
			double divisionFactor = 0;
			excepLog.WriteLog(logFilePath, "ScaleImage method in Common Class called ---\n\r");
			try
			{
				//-----------------
				//Getting the bitmap based input image
				//-----------------
				bmp = new Bitmap(new Uri(sourceImage).LocalPath);
				newWidth = bmp.Width;
				newHeight = bmp.Height;
				//Condition added to copy image without resizing in case the source and destination
				//images are the same (sourceImage==destinationImage)...!!!
				if (sourceImage == destinationImage)
				{
					// When the source equals the destination, compared as plain strings, the
					// method returns the original size without touching the file. The out
					// parameters are assigned just above so this path compiles.
					return;
				}
				//Condition added to minimize the resizing operation when the images has a minimal pixel required to be depicted i.e.
				//If 180/240 is given witdh = 110, height = 145 <prepared logo / image>
				//Setting white image size as a minimum attainable entity 
				//------------------
				if (bmp.Height > Convert.ToInt32(dblImgHt)
					|| bmp.Width > Convert.ToInt32(dblImgWd))
				{
					//If the source image is greater than the give size, then apply scaling process until it turns minimal 
					//using the proportion technique
					if (bmp.Height >= dblImgHt)
					{
						//divisionFactor = proportion of varying image pixel to the minimum attainable height
						divisionFactor = dblImgHt / Convert.ToDouble(bmp.Height);
						//since this factor retains value between 0 and 1(Ratio) and it always 
						//produces the proportion that needs to 
						//be multiplied with the width of the new 
						//image's width to scale the width.
						productPropotion = Convert.ToDouble(bmp.Width) * divisionFactor;
						newHeight = Math.Round(dblImgHt, 0);
						newWidth = Math.Round(productPropotion, 0);
					}
					// Worked examples. A photo 400 wide by 600 high against 240 high by 180 wide
					// gets factor 0.4, becoming 160 by 240, and this width step is skipped. A logo
					// 1000 by 100 against 55 by 200 first becomes 550 by 55, then this step scales
					// it by 200/550 to 200 by 20. An image 400 by 50 is already under the height
					// bound, so only this step runs, giving 200 by 25.
					if (newWidth >= dblImgWd)
					{
						//divisionFactor = proportion of varying image pixel to the minimum attainable width
						productPropotion = dblImgWd / newWidth;
						//deviation of the image from mid-value to desired value
						divisionFactor = newHeight * productPropotion;
						newHeight = Math.Round(divisionFactor, 0);
						newWidth = Math.Round(dblImgWd, 0);

					}
					//If the condition satisfies then save the new image to the destination along with the scaled size..!
					SaveImage(sourceImage, destinationImage, newHeight, newWidth);
				}
				else
				{
					//If the source image is lesser than the give size, then copy directly to destination without resizing
					SaveImage(sourceImage, destinationImage, 0, 0);
					//-------------------
					//Get the original size for retreival
					//-------------------
					newWidth = bmp.Width;
					newHeight = bmp.Height;
				}
			}
			catch (ArgumentException ax)
			{
				excepLog.WriteLog(logFilePath, "ScaleImage method in Common Class failed with the Error Message " + ax.ToString() + " ----\n\r");
				throw;
			}
			catch (Exception ex)
			{
				excepLog.WriteLog(logFilePath, "ScaleImage method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
				throw;
			}


		}

		/// <summary>
		/// Function created to Draw graphics by scaling the image using high interpolation
		/// and quality smoothing to set the presenter image and presenter logo into defined size
		/// also save the destination image.
		/// </summary>
		/// <param name="sourceImage">It takes the source image for resize</param>
		/// <param name="destinationImage">It takes the destination image to resize</param>
		/// <param name="dblImgHt">It takes the height for the source image</param>
		/// <param name="dblImgWd">It takes the width for the source image</param>
		private void SaveImage(string sourceImage, string destinationImage, double dblImgHt, double dblImgWd)
		{

			try
			{
				excepLog.WriteLog(logFilePath, "SaveImage method in Common Class called ---\n\r");
				//--------------------
				//Verification added to see whether size is given, if not 
				//simply copy the source file to destination
				//--------------------
				if (dblImgHt == 0 || dblImgWd == 0)
				{
					// A zero in either size means a plain copy without resizing, overwriting any
					// existing destination.
					File.Copy(sourceImage, destinationImage, true);
				}
				else
				{
					//converting source image to Graphics
					Image image = Image.FromFile(new Uri(sourceImage).LocalPath);
					// The bitmap is exactly the given size, so the image is stretched to fill it;
					// keeping the aspect ratio is the caller's job. The (int) cast truncates,
					// which is exact here because ScaleImage passes rounded values. Output is
					// always JPEG, whatever the destination extension.
					Bitmap bitMap = new Bitmap((int)dblImgWd, (int)dblImgHt);
					//Provinding Graphics context for drawing with the size given
					//<image> is the original image and <bitMap> is the image where we want to draw the graphics
					Graphics graphics = Graphics.FromImage(bitMap);
					//Get graphics and apply two qualities to the image resize process
					// 1) They are suitable to set high interpolation to the bitmap image 
					//Quality of the image can be given either as low level or as a high level by using the members
					//High, Low as an enum
					graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

					//drawing the graphics to the bitmap using the passed dimensions
					graphics.DrawImage(image, 0, 0, bitMap.Width, bitMap.Height);
					//dispose image (graphics)
					image.Dispose();
					//saving the image in the destination
					bitMap.Save(new Uri(destinationImage).LocalPath, System.Drawing.Imaging.ImageFormat.Jpeg);
					//dispose bitmap
					bitMap.Dispose();
					//dispose Graphics
					graphics.Dispose();
				}

			}
			catch (Exception ex)
			{
				excepLog.WriteLog(logFilePath, "SaveImage method in Common Class failed with the Error Message " + ex.ToString() + " ----\n\r");
				throw;
			}
		}

		/// <summary>
		/// Using this function the source image is resized at the state of drawing the same on canvas 
		/// from passed image context..!!
		/// </summary>
		/// <param name="sourceImage">resourse of the image to be resized </param>
		/// <param name="src_height">resized image height, hold the width of the image after resize</param>
		/// <param name="src_width">resized image width , hold the height of the image after resize</param>
		/// <returns>return value ,image -> passed image after resined size in passed image bounds</returns>
		public Image GetImageAsGraphics(string sourceImage, int src_height, int src_width)
		{
			//converting source image to Graphics
			Image image = Image.FromFile(new Uri(sourceImage).LocalPath);
			// Returns a new bitmap that the caller owns and should dispose. A src_height of 0
			// keeps the source size whatever src_width is. Otherwise both sizes are used as given,
			// stretching the image, and a width of zero or less makes the Bitmap constructor
			// throw. The source file is released before returning because image is disposed.
			int imageHeight = src_height;
			int imageWidth = src_width;
			Bitmap bitMap;

			if (imageHeight == 0)
			{
				bitMap = new Bitmap(image.Width, image.Height);
			}
			else
			{
				bitMap = new Bitmap(imageWidth, imageHeight);
			}

			//Provinding Graphics context for drawing with the size given
			//<image> is the original image and <bitMap> is the image where we want to draw the graphics
			Graphics graphics = Graphics.FromImage(bitMap);
			//Get graphics and apply two qualities to the image resize process
			// 1) They are suitable to set high interpolation to the bitmap image 
			//Quality of the image can be given either as low level or as a high level by using the members
			//High, Low as an enum
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

			//drawing the graphics to the bitmap using the passed dimensions
			graphics.DrawImage(image, 0, 0, bitMap.Width, bitMap.Height);
			//dispose image (graphics)
			image.Dispose();

			return bitMap;
		}
		#endregion
		#endregion

	}
}
