/*
 * Converts a PowerPoint presentation into a Flash presentation folder by driving helper assemblies
 * chosen from the PowerPoint version registered on the machine. Each ConvertPPT2Flash overload
 * copies the presentation into a working Backup folder and reads the version from the registry.
 * For version 12 it runs that version's converter and then publishes with an in-process ParseXML;
 * for other versions it runs a two-stage converter loaded entirely by reflection. Afterwards
 * CopyDefaultFiles moves thumbnails, info XML, player files and the slide list into the output
 * folder, and the Backup folder is removed unless backup is set. Progress from the loaded
 * converters is relayed to callers through SlideProcessedEvent and SlideFlashCreatedEvent. All
 * settings are instance fields, so properties must be set before a conversion call, and values
 * left by one call carry into the next.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Reflection;
using WelteVan.APException;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Globalization;
using PRIRIRIO.Xml2Flash;
using System.Diagnostics;
namespace PRIRIRIO.PPT2FlashConvertor 
{
	/// <summary>
	/// Exposed to COM with an automatically generated dual class interface, with its events sourced
	/// through iSlideEvents. One instance holds every conversion setting and the paths of the last
	/// run, so two conversions running at once on one instance would read and overwrite the same
	/// fields.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComSourceInterfaces(typeof(iSlideEvents))]
    [ComVisible(true)]
	public class PPT2Flash
	{
        /// <summary>
        /// 0 - Do Not Add Audio,  3 - Medium Audio Quality etc..
        /// </summary>
        public enum AudioQualitySettings
        {
            /// <summary>
            /// ExcludeAudio turns narration off entirely: PublishFlash sets UseAudio to false, and
            /// the older converter receives the integer 5 instead of a quality level.
            /// </summary>
            ExcludeAudio = 0,
            veryLow = 1,
            low = 2,
            medium = 3,
            high = 4,
            /// <summary>
            /// These aliases share the values above, so for example VeryLow, veryLow and
            /// audioBitRate8 are the same value, and every comparison in this class treats them
            /// alike.
            /// </summary>
            VeryLow = veryLow, Low = low, Medium = medium, High = high,
            audioBitRate8 = veryLow, audioBitRate12 = low, audioBitRate16 = medium, audioBitRate32 = high,
        }
        private enum SlideNavigationSettings
        {
            onClick = 1,
            onClickAndAutomatic = 2,
            automatic = 3,
        }
        #region Events
        /// <summary>
        /// Raised for each slide the PowerPoint-to-XML stage reports, with the slide number, the
        /// total and a message; ProcessSlideEventPPT2XML and OnRaiseEventHandle forward to it,
        /// widening the integer counts to double.
        /// </summary>
        public delegate void SlideProcessed(double currentslide, double totalslides, string msg);
        /// <summary>
        /// Synchronized makes the compiler-generated add and remove accessors lock the instance, so
        /// subscribers attached or removed from several threads at once are not lost.
        /// </summary>
        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event SlideProcessed SlideProcessedEvent;
        /// <summary>
        /// Raised once a slide's Flash output has at least one frame, from
        /// xmlToFlashObjobj_SlideProcessedEvent, after any per-slide file copying for the older
        /// converter path.
        /// </summary>
        public delegate void SlideFlashCreated(double currentslide, double totalslides);
        [method: MethodImplAttribute(MethodImplOptions.Synchronized)]
        public event SlideFlashCreated SlideFlashCreatedEvent;
        #endregion
        /// <summary>
        /// to turn on or off addWaterMark
        /// </summary>
        private bool addWaterMark = false;
        /// <summary>
        /// ParseXML file - responsible for converting XML data to FLASH file
        /// </summary>
        private ParseXML xmlToFlashObjobj = null;
        /// <summary>
        /// RensaLio Exception class object for Exception handling
        /// </summary>
        private RensaLioException sdkExcepObj = null;
        /// <summary>
        /// Passed as-is to both Flash stages as SetImageQuality; the public SetImageQuality
        /// property overwrites it without any range check.
        /// </summary>
        private int imageQuality = 100;
        /// <summary>
        /// default = 20.
        /// </summary>
        private int frameRate = 20;
        /// <summary>
        /// specifies the path where log file will be created.
        /// </summary>
        private string logFilePath = "";
        /// <summary>
        /// Empty means InitializeDirectories fills in ConversionReport.txt inside the output
        /// folder; ResetDerivedPaths empties it again only while it still holds that derived value,
        /// so a caller-set path survives between runs.
        /// </summary>
        private string conversionReportPath = "";
        /// <summary>
        /// Set by CopyDefaultFiles to the copied index.html in the output folder and exposed
        /// through PresentationFilePath; it keeps the previous run's value when no index.html sits
        /// beside the assembly.
        /// </summary>
        private string presentationFilePath = "";
        /// <summary>
        /// Path where the slide thumbnails are copied.
        /// </summary>
        private string thumbnailPath = "";
        /// <summary>
        /// Folder of this assembly, recorded so CopyDefaultFiles can find index.html and index.swf
        /// there.
        /// </summary>
        private string applicationLoc = "";
        /// <summary>
        /// Output folder of the current run. After CreateNewLocationForPPT it points at a subfolder
        /// named after the presentation, not at the folder the caller passed in.
        /// </summary>
        private string outPutFolderPath = "";
        /// <summary>
        /// Path of the working copy of the presentation, named a plus the original extension inside
        /// the Backup folder, or empty when the source file was not found; the converters read this
        /// copy and DeleteBackupFolder removes its folder.
        /// </summary>
        private string newPowerPointPath = "";
        /// <summary>
        /// It contains DLL path for Active PPT2XML version
        /// </summary>
        private string activePPT2XMLVersionDll = "";
        /// <summary>
        /// Used for PowerPoint9 and PPT10 class name identification
        /// </summary>
        private string ppt2xmlClassName = "";
        /// <summary>
        /// It contains DLL path for Active XML2FLASH version
        /// </summary>
        private string activeXML2FlashVersionDll = "";
        /// <summary>
        /// Used for PowerPoint9 and PPT10 class name identification
        /// </summary>
        private string xml2flashClassName = "";
        /// <summary>
        /// Public, and also set through IsExtractAnimationInRehearsed; PublishFlash hands it to
        /// ParseXML as CallFromALIVE.
        /// </summary>
        public bool callFromALive = false;
        /// <summary>
        /// Path of the DLL that contains the active PowerPoint Object
        /// </summary>
        string pptObjectdll = "";
        /// <summary>
        /// Class name of the powerpoint object
        /// </summary>
        string pptObjectClassName = "";

        /// <summary>
        /// Presentation info XML path reported by the version-12 converter; PublishFlash passes it
        /// to ParseXML and CopyDefaultFiles builds Slides.xml from it.
        /// </summary>
        string presentationInfoPath = "";
        /// <summary>
        /// XML written by the first conversion stage; its folder also serves as the working folder
        /// when thumbnails and slide files are copied, with the Backup folder used instead while
        /// this is empty.
        /// </summary>
        string xmlPathFromPPT = "";
        string presentationFontsUsed = "";

        /// <summary>
        /// As per the default setting of the control's setGlobalSecuritySettings in Flash file
        /// to avoid Alert dialog.
        /// </summary>
        bool setGlobalSettingForFlash = true;
        bool setResolutionForSlide = false;
        /// <summary>
        /// Sent to the version-12 converter as its CloseApplicationObject property.
        /// </summary>
        bool killProcessInternally = false;
        /// <summary>
        /// When false, the Backup working folder and the thumbnails source folder are deleted after
        /// conversion; PublishFlash also forwards it to ParseXML.
        /// </summary>
        bool backup = false;
        /// <summary>
        /// Narrations and rehearsed timings default to on; the overloads overwrite them per call,
        /// and the values then persist for later calls on the same instance.
        /// </summary>
        bool useNarrations = true;
        bool useRehearseTimings = true;
        bool useRelativePathSlides = true;
		/// <summary>
		/// Default narration quality is low; overloads without an audioQuality argument leave
		/// whatever an earlier call set, except the one that forces medium.
		/// </summary>
		AudioQualitySettings audioQualityDefault = AudioQualitySettings.low;
        /// <summary>
        /// Total slide count from the most recent slideChangeEvent handled by OnRaiseEventHandle.
        /// </summary>
        double slideCount = 0;
        /// <summary>
        /// Slide Navigation in the flash file is set to OnClick by deafult
        /// </summary>
        SlideNavigationSettings SNSValue = SlideNavigationSettings.onClick;
        /// <summary>
        /// Provides the path for the Web XML, 
        /// </summary>
        private string ppt2XMLWebFilePath = "";
        /// <summary>
        /// Search text XML reported by the older converter; CopyDefaultFiles copies it to
        /// search.xml in the output, and WritePresentationInfoXML then merges and deletes that
        /// copy.
        /// </summary>
        private string searchXMLPath = "";
        /// <summary>
        /// When true the older converter writes slide JPEGs into an Images folder under the output
        /// folder, sized by slideThumbnailsHeight and slideThumbnailsWidth.
        /// </summary>
        private bool extractSlideJpegs = false;
        double slideThumbnailsHeight;
        double slideThumbnailsWidth;
        /// <summary>
        /// Set to false for good on this instance once the Office9 converter DLL is used, which
        /// also stops the InfoXMLPath property from being set in later runs.
        /// </summary>
        bool CreateInfoXML = true;
        bool extractHyperLink = false;
        bool embedImagesAsEMF = false;
        bool extractMedia = true;
        /// <summary>
        /// Numeric suffix of the registered PowerPoint version, set by GetActivePPT2XMLVersion; 12
        /// selects the ProcessPowerPoint07 path and every other value the older two-stage path.
        /// </summary>
        int OfficeVersion = 0; 
        public PPT2Flash()
		{
			// Switches the calling thread to the invariant culture so number formatting and
			// parsing in this class, such as the Convert.ToInt32 and ToString calls, do not depend
			// on regional settings; the change stays on the caller's thread after construction.
			System.Threading.Thread.CurrentThread.CurrentCulture=new System.Globalization.CultureInfo("");
		}
        #region Validation functions
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to use Default configurations without OutputPath,Rehearse Timings or Narrations.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath, Hashtable thumbnailDetails)
        {
            try
            {
                // Clears the output folder and any log and report paths derived from it by an
                // earlier call, so this overload derives a fresh output folder next to the
                // presentation.
                ResetDerivedPaths();
                // A new exception object per run; InitializeDirectories stores the log path in it,
                // and every later error path describes and logs through it.
                sdkExcepObj = new RensaLioException();
                // Runs before GetActivePPT2XMLVersion so that logFilePath is already resolved when
                // the version lookup writes to the log.
                newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                // Sets OfficeVersion together with the converter DLL paths and class names that
                // the branch below relies on.
                GetActivePPT2XMLVersion(appPth);

                // Version 12 runs its converter and then publishes with ParseXML here; the older
                // path publishes inside ProcessPowerPointXP itself.
                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    ProcessPowerPointXP(thumbnailDetails);
                }
                // Runs after publishing because it collects files the converters left in the
                // working folder.
                CopyDefaultFiles();
                // The same backup check is made again inside DeleteBackupFolder.
                if (backup == false)
                    DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                // Already described and logged by a lower method, so it is passed on unchanged.
                throw e;
            }
            catch (Exception exp)
            {
                // Any other failure is logged with its stack trace, the working folder is removed
                // unless backup is set, and the shared exception object is thrown to the caller.
                sdkExcepObj.Description = "Error in flash conversion.";
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to use outputPath and Default configurations without Rehearse Timings or Narrations.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <param name="outputPath">String value for Output folder.</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath, string outputPath, Hashtable thumbnailDetails)
        {
            try
            {
				// This overload keeps the caller's outputPath instead of calling
				// ResetDerivedPaths, so log and report paths left by an earlier run on this
				// instance are kept as well.
				xmlToFlashObjobj = new ParseXML();
				sdkExcepObj = new RensaLioException();
                // Set before InitializeDirectories so that CreateNewLocationForPPT builds the
                // working folder beneath this path rather than beside the presentation.
                outPutFolderPath = outputPath;
                newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);

                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                // Unlike the first overload, the description carries the full exception text.
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to utilize Rehearse Timings or Narrations with default configurations --  Narration Quality as LOW and without OutputPath.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <param name="pickRehearseTimings">true to pick or false for discarding Animation Times</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath, bool pickRehearseTimings, Hashtable thumbnailDetails)
        {
            try
            {
                ResetDerivedPaths();
				xmlToFlashObjobj = new ParseXML();
				sdkExcepObj = new RensaLioException();
				newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);
                // Both branches assign the flag to the two settings, so rehearsed timings and
                // narrations are turned on or off together, while audio quality keeps its current
                // value.
                if (pickRehearseTimings)
                {
                    useRehearseTimings = pickRehearseTimings;
                    useNarrations = pickRehearseTimings;
                }
                else
                {
                    useRehearseTimings = pickRehearseTimings;
                    useNarrations = pickRehearseTimings;
                }

                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to utilize Rehearse Timings or Narrations with default configurations -- Narration Quality as MEDIUM and with OutputPath.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <param name="outputPath">does validation for the path.</param>
        /// <param name="pickRehearseTimings">true to pick or false for discarding Animation Times</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath, string outputPath, bool pickRehearseTimings, Hashtable thumbnailDetails)
        {
            try
            {
                xmlToFlashObjobj = new ParseXML();
                sdkExcepObj = new RensaLioException();
                outPutFolderPath = outputPath;
                newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);
                // This overload alone fixes narration quality at medium, overwriting any choice
                // made by an earlier call.
                audioQualityDefault = AudioQualitySettings.medium;
                if (pickRehearseTimings)
                {
                    useRehearseTimings = pickRehearseTimings;
                    useNarrations = pickRehearseTimings;
                }
                else
                {
                    useRehearseTimings = pickRehearseTimings;
                    useNarrations = pickRehearseTimings;
                }
                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to pick Narrations with 
        /// user defined audioQuality and without OutputPath.
        /// ignores Rehearsed timings.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <param name="addAudio">true to pickup Narrations or false for discareding them..</param>
        /// <param name="audioQuality">Quality of Narration</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath, bool addAudio, AudioQualitySettings audioQuality, Hashtable thumbnailDetails)
        {
            try
            {
                ResetDerivedPaths();
				sdkExcepObj = new RensaLioException();
				newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);

                // Copies the requested quality member by member; because the enum aliases share
                // values, any named member matches one branch, while a cast number outside 0 to 4
                // leaves the previous quality in place.
                if (audioQuality == AudioQualitySettings.high)
                    audioQualityDefault = AudioQualitySettings.high;
                else if (audioQuality == AudioQualitySettings.medium)
                    audioQualityDefault = AudioQualitySettings.medium;
                else if (audioQuality == AudioQualitySettings.low)
                    audioQualityDefault = AudioQualitySettings.low;
                else if (audioQuality == AudioQualitySettings.veryLow)
                    audioQualityDefault = AudioQualitySettings.veryLow;
                else if (audioQuality == AudioQualitySettings.ExcludeAudio)
                {
                    audioQualityDefault = AudioQualitySettings.ExcludeAudio;
                }

                // Both branches copy addAudio, so narrations simply follow it, and rehearsed
                // timings are forced on below.
                if (addAudio)
                    useNarrations = addAudio;
                else
                    useNarrations = addAudio;


                //for timer
                useRehearseTimings = true;
                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to pick Narrations with user defined audioQuality and with OutputPath.
        /// ignores Rehearsed timings.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <param name="outputPath">does validation for the path.</param>
        /// <param name="addAudio">true to  pickup Narrations or false for discareding them..</param>
        /// <param name="audioQuality">Quality of Narration</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath, string outputPath, bool addAudio, AudioQualitySettings audioQuality, Hashtable thumbnailDetails)
        {
            try
            {
                xmlToFlashObjobj = new ParseXML();
				sdkExcepObj = new RensaLioException();
				outPutFolderPath = outputPath;
                newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);

                if (audioQuality == AudioQualitySettings.high)
                    audioQualityDefault = AudioQualitySettings.high;
                else if (audioQuality == AudioQualitySettings.medium)
                    audioQualityDefault = AudioQualitySettings.medium;
                else if (audioQuality == AudioQualitySettings.low)
                    audioQualityDefault = AudioQualitySettings.low;
                else if (audioQuality == AudioQualitySettings.veryLow)
                    audioQualityDefault = AudioQualitySettings.veryLow;
                else if (audioQuality == AudioQualitySettings.ExcludeAudio)
                {
                    audioQualityDefault = AudioQualitySettings.ExcludeAudio;
                }
                if (addAudio)
                    useNarrations = addAudio;
                else
                    useNarrations = addAudio;


                //for timer
                useRehearseTimings = true;
                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Validates and prepares files required for conversion, Call when to pick Narrations with rehearsed timings with user defined audioQuality and with OutputPath.
        /// </summary>
        /// <param name="powerPointFilePath">Full Path of PowerPoint file</param>
        /// <param name="outputPath">does validation for the path.</param>
        /// <param name="pickRehearseTimings">true to pick or false for discarding Animation Times</param>
        /// <param name="addAudio">true to  pickup Narrations or false for discareding them..</param>
        /// <param name="audioQuality">Quality of Narration</param>
        /// <returns>Returns true on success</returns>
        public bool ConvertPPT2Flash(string powerPointFilePath,string outputPath, bool pickRehearseTimings,bool addAudio, AudioQualitySettings audioQuality, Hashtable thumbnailDetails)
        {
            try
            {
                xmlToFlashObjobj = new ParseXML();
                sdkExcepObj = new RensaLioException();
                outPutFolderPath = outputPath;
                newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);
                // Narrations start from addAudio, but the branch for versions other than 12
                // overwrites them below.
                useNarrations = addAudio;
                if (audioQuality == AudioQualitySettings.high)
                    audioQualityDefault = AudioQualitySettings.high;
                else if (audioQuality == AudioQualitySettings.medium)
                    audioQualityDefault = AudioQualitySettings.medium;
                else if (audioQuality == AudioQualitySettings.low)
                    audioQualityDefault = AudioQualitySettings.low;
                else if (audioQuality == AudioQualitySettings.veryLow)
                    audioQualityDefault = AudioQualitySettings.veryLow;
                else if (audioQuality == AudioQualitySettings.ExcludeAudio)
                {
                    audioQualityDefault = AudioQualitySettings.ExcludeAudio;
                }

                // Rehearsed timings come from the caller here, unlike the audio-only overloads
                // that force them on.
                useRehearseTimings = pickRehearseTimings;
                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    // For versions other than 12, narrations follow pickRehearseTimings, replacing
                    // the addAudio value set above; the version-12 path keeps addAudio.
                    useNarrations = pickRehearseTimings;
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        
        /// <summary>
        /// Same flow as the previous overload without an output path: ResetDerivedPaths lets the
        /// output folder be derived next to the presentation, and for versions other than 12
        /// narrations again follow pickRehearseTimings rather than addAudio.
        /// </summary>
        public bool ConvertPPT2Flash(string powerPointFilePath, bool pickRehearseTimings, bool addAudio, AudioQualitySettings audioQuality, Hashtable thumbnailDetails)
        {
            try
            {
                ResetDerivedPaths();
                xmlToFlashObjobj = new ParseXML();
                sdkExcepObj = new RensaLioException();
                newPowerPointPath = InitializeDirectories(powerPointFilePath);
                string appPth = ApplicationPath();
                applicationLoc = appPth;
                GetActivePPT2XMLVersion(appPth);
                useNarrations = addAudio;
                if (audioQuality == AudioQualitySettings.high)
                    audioQualityDefault = AudioQualitySettings.high;
                else if (audioQuality == AudioQualitySettings.medium)
                    audioQualityDefault = AudioQualitySettings.medium;
                else if (audioQuality == AudioQualitySettings.low)
                    audioQualityDefault = AudioQualitySettings.low;
                else if (audioQuality == AudioQualitySettings.veryLow)
                    audioQualityDefault = AudioQualitySettings.veryLow;
                else if (audioQuality == AudioQualitySettings.ExcludeAudio)
                {
                    audioQualityDefault = AudioQualitySettings.ExcludeAudio;
                }

                useRehearseTimings = pickRehearseTimings;
                if (OfficeVersion == 12)
                {
                    ProcessPowerPoint07(thumbnailDetails);
                    PublishFlash(this.outPutFolderPath, this.xmlPathFromPPT);
                }
                else
                {
                    useNarrations = pickRehearseTimings;
                    ProcessPowerPointXP(thumbnailDetails);
                }
                CopyDefaultFiles();
                DeleteBackupFolder();
                return true;
            }
            catch (RensaLioException e)
            {
                throw e;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                DeleteBackupFolder();
                throw sdkExcepObj;
            }
        }
        #endregion
        #region Slide count validations
        /// <summary>
        /// Runs both stages of the older conversion through reflection: the first converter turns
        /// the working copy into XML, then, if the second DLL exists, another converter turns that
        /// XML into Flash. Settings are pushed as properties, skipped where a null check finds them
        /// missing, and the first stage's output paths are read back into xmlPathFromPPT,
        /// ppt2XMLWebFilePath and searchXMLPath before the second stage starts. Every failure
        /// leaves as a plain exception except thread aborts and reflection invocation errors.
        /// </summary>
        private void ProcessPowerPointXP(Hashtable thumbNailInfo)
        {
            try
            {
                if (File.Exists(activePPT2XMLVersionDll))
                {
                    // Reduces the DLL path to its file name without extension, e.g.
                    // C:\App\Office9\AG_APPTX9.dll gives AG_APPTX9, which is compared below to
                    // recognise the Office9 converter.
                    int index = activePPT2XMLVersionDll.LastIndexOf("\\");
                    string activeDLLName = activePPT2XMLVersionDll.Substring(index + 1);
                    string temName = activeDLLName.Substring(0, activeDLLName.LastIndexOf("."));
                    // LoadFrom loads the converter into this AppDomain; the class name set by
                    // GetActivePPT2XMLVersion has to exist in that DLL or CreateInstance receives
                    // a null type and fails.
                    Assembly assembly1 = Assembly.LoadFrom(activePPT2XMLVersionDll);
                    Type ppt2xmlType1 = assembly1.GetType(ppt2xmlClassName);
                    Object objPPt2XML1 = Activator.CreateInstance(ppt2xmlType1);
                    //Event Subscription
                    EventInfo slideEventHandler = ppt2xmlType1.GetEvent("slideChangeEvent");
                    // Binds the converter's slideChangeEvent to the private OnRaiseEventHandle by
                    // name; the event's delegate type has to match that method's two-object
                    // signature or CreateDelegate throws.
                    slideEventHandler.AddEventHandler(objPPt2XML1, Delegate.CreateDelegate(slideEventHandler.EventHandlerType, this, "OnRaiseEventHandle"));
                    //Object Properties Get Ans Set           
                    PropertyInfo propInfo = ppt2xmlType1.GetProperty("PPTFilePath");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, newPowerPointPath.Trim(), null);

                    // The XML output folder is the folder of the working copy, i.e. the Backup
                    // folder, so the first stage writes beside the copied presentation.
                    propInfo = ppt2xmlType1.GetProperty("PPT2XMLPath");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, newPowerPointPath.Substring(0, (newPowerPointPath.LastIndexOf("\\"))), null);

                    propInfo = ppt2xmlType1.GetProperty("ExtractHyperlinkLinks");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, this.extractHyperLink, null);

                    propInfo = ppt2xmlType1.GetProperty("EmbedImagesAsEMF");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, this.embedImagesAsEMF, null);

                    propInfo = ppt2xmlType1.GetProperty("FrameRate");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, this.frameRate, null);


                    // The Office9 converter gets no thumbnail table and turns off the
                    // SlidesInfo.xml step; CreateInfoXML is never set back to true, so later runs
                    // on this instance skip that step too.
                    if (temName.Length > 0 && (temName.ToLower().Trim() == "ag_apptx9"))
                    {
                        CreateInfoXML = false;
                    }
                    else
                    {
                        propInfo = ppt2xmlType1.GetProperty("MultipleThumbnailsForAStream");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, thumbNailInfo, null);
                    }


                    // Recreates the Images folder empty on each run so JPEGs from an earlier
                    // conversion do not remain among the new ones.
                    if (extractSlideJpegs == true)
                    {
                        try
                        {
                            if (Directory.Exists(outPutFolderPath + "\\Images\\"))
                                Directory.Delete(outPutFolderPath + "\\Images\\", true);
                            Directory.CreateDirectory(outPutFolderPath + "\\Images\\");
                            propInfo = ppt2xmlType1.GetProperty("SlideJpegPath");
                            if (propInfo != null)
                                propInfo.SetValue(objPPt2XML1, (outPutFolderPath) + "\\Images\\", null);
                        }
                        catch (Exception ioexp)
                        {
                            // An IO failure here is recorded in the description, then rethrown as
                            // a plain exception that the outer handler rewraps again with only the
                            // message.
                            sdkExcepObj.Description = "Unable to access thumbnails Path " + (outPutFolderPath) + "\\Images\\" + ioexp.ToString();
                            throw new Exception(ioexp.Message);
                        }
                        // The JPEG size is set through public fields of the converter type rather
                        // than properties, hence GetField here.
                        FieldInfo jpegSizeField = ppt2xmlType1.GetField("SlideJpegHeight");
                        if (jpegSizeField != null)
                            jpegSizeField.SetValue(objPPt2XML1, this.slideThumbnailsHeight);

                        jpegSizeField = ppt2xmlType1.GetField("SlideJpegWidth");
                        if (jpegSizeField != null)
                            jpegSizeField.SetValue(objPPt2XML1, this.slideThumbnailsWidth);
                    }
                    /// To set the Path where the slides information XML will be stored
                    if (CreateInfoXML == true)
                    {
                        // Unlike the optional properties above, InfoXMLPath is used without a null
                        // check, so a converter lacking it ends in this catch, which logs the path
                        // and rethrows.
                        try
                        {
                            propInfo = ppt2xmlType1.GetProperty("InfoXMLPath");
                            propInfo.SetValue(objPPt2XML1, (outPutFolderPath) + "\\SlidesInfo.xml", null);
                        }
                        catch (Exception ioexp)
                        {
                            sdkExcepObj.Description = "Unable to access InfoXMLPath Path " + (outPutFolderPath) + "\\SlidesInfo.xml" + ioexp.ToString();
                            sdkExcepObj.WriteLog(logFilePath, "");
                            throw new Exception(ioexp.Message);
                        }
                    }
                    /// setting log path to generate log if specified
                    propInfo = ppt2xmlType1.GetProperty("LogFilePath");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, logFilePath, null);
                    /// setting logReportPath to generate log if specified
                    propInfo = ppt2xmlType1.GetProperty("ConversionReportFilePath");
                    if (propInfo != null)
                        propInfo.SetValue(objPPt2XML1, conversionReportPath, null);

                    // Runs the first stage through reflection with extractMedia as its only
                    // argument; progress reports arrive through OnRaiseEventHandle.
                    MethodInfo convertPPTMethod = ppt2xmlType1.GetMethod("ConvertPPT2XML");
                    object[] parms1 = { extractMedia };
                    convertPPTMethod.Invoke(objPPt2XML1, parms1);

                    // The output paths are read back from the converter after the run and become
                    // the inputs of the second stage and of CopyDefaultFiles.
                    propInfo = ppt2xmlType1.GetProperty("PPT2XMLPath");
                    if (propInfo != null)
                        this.xmlPathFromPPT = propInfo.GetValue(objPPt2XML1, null).ToString();

                    propInfo = ppt2xmlType1.GetProperty("XMLWebFilePath");
                    if (propInfo != null)
                        this.ppt2XMLWebFilePath = propInfo.GetValue(objPPt2XML1, null).ToString();

                    propInfo = ppt2xmlType1.GetProperty("SearchTextXMLPath");
                    if (propInfo != null)
                        this.searchXMLPath = propInfo.GetValue(objPPt2XML1, null).ToString();


                    // The second stage runs only when its DLL exists on disk; for version 9
                    // GetActivePPT2XMLVersion does not assign this path.
                    if (File.Exists(activeXML2FlashVersionDll))
                    {
                        // The same locals are reused for the Flash-stage converter, so from here
                        // ppt2xmlType1 and objPPt2XML1 refer to the second DLL.
                        assembly1 = null;
                        ppt2xmlType1 = null;
                        objPPt2XML1 = null;

                        assembly1 = Assembly.LoadFrom(activeXML2FlashVersionDll);
                        ppt2xmlType1 = assembly1.GetType(xml2flashClassName);
                        objPPt2XML1 = Activator.CreateInstance(ppt2xmlType1);
                        //Event Subscription
                        EventInfo processSlideHandler = ppt2xmlType1.GetEvent("SlideProcessedEvent");
                        // Progress from the Flash stage goes to
                        // xmlToFlashObjobj_SlideProcessedEvent, which copies each slide's files
                        // and raises SlideFlashCreatedEvent.
                        processSlideHandler.AddEventHandler(objPPt2XML1, Delegate.CreateDelegate(processSlideHandler.EventHandlerType, this, "xmlToFlashObjobj_SlideProcessedEvent"));

                        propInfo = null;
                        /// Sets the FrameRate
                        propInfo = ppt2xmlType1.GetProperty("SetFrameRate");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, frameRate, null);

                        /// Sets the value of useNarrations
                        propInfo = ppt2xmlType1.GetProperty("AddNarrations");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, useNarrations, null);

                        /// Sets the value of useRehearseTimings
                        propInfo = ppt2xmlType1.GetProperty("ReheasredTimings");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, useRehearseTimings, null);

                        /// Sets the value of ImageQuality
                        propInfo = ppt2xmlType1.GetProperty("SetImageQuality");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, imageQuality, null);
                        /// Sets the relative path for the slides inside the flash file
                        propInfo = ppt2xmlType1.GetProperty("UseRelativePathForSlides");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, true, null);

                        /// Sets whether DemoVersion to be created i.e. Watermark is present on the flash file created. By default it will be false.
                        propInfo = ppt2xmlType1.GetProperty("AddPPT2FlashSDKWaterMark");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, addWaterMark, null);

                        /// To set the Path where the log will be created
                        propInfo = ppt2xmlType1.GetProperty("LogFilePath");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, logFilePath, null);

                        /// Write clicks events for navigation control.
                        propInfo = ppt2xmlType1.GetProperty("WriteClicksXML");
                        // Slides.xml in the output folder receives the click events used for
                        // navigation; on the version-12 path CreateSlideXML writes that file
                        // instead.
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, true, null);

                        /// File path with XML clicks file path.
                        propInfo = ppt2xmlType1.GetProperty("ClicksXMLFile");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, (outPutFolderPath) + "\\Slides.xml", null);

                        /// Define SDK call by XP or 9
                        propInfo = ppt2xmlType1.GetProperty("IsCallFromXP");
                        if (propInfo != null)
                            propInfo.SetValue(objPPt2XML1, true, null);

                        /// Set Narration Quality
                        propInfo = ppt2xmlType1.GetProperty("SetAudioQualitySettings");
                        // Maps the quality to the integer the Flash stage takes: ExcludeAudio 5,
                        // high 1, medium 2, low 3, veryLow 4. With the default low, 3 is passed.
                        if (audioQualityDefault == AudioQualitySettings.ExcludeAudio)
                        {
                            if (propInfo != null)
                                propInfo.SetValue(objPPt2XML1, 5, null);
                        }
                        else if (AudioQualitySettings.high == audioQualityDefault)
                        {
                            if (propInfo != null)
                                propInfo.SetValue(objPPt2XML1, 1, null);
                        }
                        else if (AudioQualitySettings.low == audioQualityDefault)
                        {
                            if (propInfo != null)
                                propInfo.SetValue(objPPt2XML1, 3, null);
                        }
                        else if (AudioQualitySettings.medium == audioQualityDefault)
                        {
                            if (propInfo != null)
                                propInfo.SetValue(objPPt2XML1, 2, null);
                        }
                        else if (AudioQualitySettings.veryLow == audioQualityDefault)
                        {
                            if (propInfo != null)
                                propInfo.SetValue(objPPt2XML1, 4, null);
                        }

                        // Starts Flash generation from the first stage's XML; the remaining
                        // arguments are fixed values.
                        MethodInfo convertXmlToFlash = ppt2xmlType1.GetMethod("InitializeXML");
                        object[] parms = { xmlPathFromPPT, false, false, 0, 0, null };
                        convertXmlToFlash.Invoke(objPPt2XML1, parms);
                    }
                }
                else
                {
                    // The description is logged before throwing, and the outer catch then turns
                    // this into a plain exception carrying only the message.
                    sdkExcepObj.Description = "PowerPoint to Flash dll not installed properly. Contact your product vendor";
                    sdkExcepObj.WriteLog(logFilePath, "");
                    throw new Exception("PowerPoint to Flash dll not installed properly. Contact your product vendor");
                }
            }
            catch(ThreadAbortException threadEx)
            {
                // Thread aborts and reflection invocation failures pass through with their
                // original type, so a caller can find the converter's own exception in
                // InnerException; every other failure becomes a plain Exception with only the
                // message.
                throw threadEx;
            }
            catch (System.Reflection.TargetInvocationException invocationEx)
            {
                throw invocationEx;
            }
            catch (RensaLioException e)
            {
                throw new Exception(e.Message);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Runs the version-12 converter through reflection: subscribes to its per-slide and
        /// completion events, pushes paths and settings as properties, and invokes
        /// ProcessPresentationSlides. Afterwards it reads back the produced XML and
        /// presentation-info paths for PublishFlash and CopyDefaultFiles. Properties here are set
        /// without null checks, so a missing one ends in the general catch and is rethrown as the
        /// shared exception object.
        /// </summary>
        private void ProcessPowerPoint07(Hashtable thumbNailInfo)
        {
            Assembly assembly = null;
            Type objectType = null;
            Object ppt2Object = null;
            System.Reflection.EventInfo processSlideHandler = null;
            try
            {

                if (File.Exists(activePPT2XMLVersionDll))
                {
                    assembly = Assembly.LoadFrom(activePPT2XMLVersionDll);
                    objectType = assembly.GetType(ppt2xmlClassName);
                    ppt2Object = Activator.CreateInstance(objectType);
                    processSlideHandler = objectType.GetEvent("ProcessSlideEvent");
                    // The two events are bound by name to ProcessSlideEventPPT2XML and
                    // ProcessSlidesCompleteEventPPT2XML, whose signatures must match the event
                    // delegate types.
                    processSlideHandler.AddEventHandler(ppt2Object, Delegate.CreateDelegate(processSlideHandler.EventHandlerType, this, "ProcessSlideEventPPT2XML"));
                    processSlideHandler = null;
                    processSlideHandler = objectType.GetEvent("ProcessSlidesCompleteEvent");
                    processSlideHandler.AddEventHandler(ppt2Object, Delegate.CreateDelegate(processSlideHandler.EventHandlerType, this, "ProcessSlidesCompleteEventPPT2XML"));

                    PropertyInfo propInfo = objectType.GetProperty("PPTFilePath");
                    propInfo.SetValue(ppt2Object, newPowerPointPath.Trim(), null);

                    propInfo = objectType.GetProperty("CloseApplicationObject");
                    propInfo.SetValue(ppt2Object, killProcessInternally, null);

                    propInfo = objectType.GetProperty("LogFilePath");
                    propInfo.SetValue(ppt2Object, logFilePath.Trim(), null);

                    propInfo = objectType.GetProperty("FrameRate");
                    propInfo.SetValue(ppt2Object, frameRate, null);

                    propInfo = objectType.GetProperty("OutputFolderPath");
                    propInfo.SetValue(ppt2Object, outPutFolderPath, null);

                    propInfo = objectType.GetProperty("ConversionReportPath");
                    propInfo.SetValue(ppt2Object, conversionReportPath, null);

                    // The caller's thumbnail table is handed over unchanged.
                    propInfo = objectType.GetProperty("ThumbnailsHashTable");
                    propInfo.SetValue(ppt2Object, thumbNailInfo, null);

                    // Invoked with a one-element argument array holding null.
                    MethodInfo processPPTMethod = objectType.GetMethod("ProcessPresentationSlides");
                    Object[] parms1 = new Object[1];
                    processPPTMethod.Invoke(ppt2Object, parms1);

                    propInfo = objectType.GetProperty("PPT2xmlFilePath");
                    if (propInfo != null)
                        this.xmlPathFromPPT = propInfo.GetValue(ppt2Object, null).ToString();

                    propInfo = objectType.GetProperty("PPTInfoXmlFilePath");
                    if (propInfo != null)
                        this.presentationInfoPath = propInfo.GetValue(ppt2Object, null).ToString();
                }
                else
                {
                    // A missing version-12 DLL is reported as an installation problem and thrown
                    // directly, passing unchanged through the RensaLioException catch below.
                    sdkExcepObj.Description = "A's Comment - Instalation problem.";
                    sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "ProcessPowerPoint07 Method : - Unable to retrieve active Dll. Check for Office Folder. ");
                    throw sdkExcepObj;
                }
            }
            catch (RensaLioException exp)
            {
                throw exp;
            }
            catch (Exception e)
            {
                sdkExcepObj.Description = e.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "ProcessPowerPoint07 Method : " + e.StackTrace);
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Builds the Flash output for version 12 with an in-process ParseXML instance, copying
        /// each relevant setting onto it before InitializeXML reads the XML at ppt2xmlPath. A fresh
        /// instance is created on each call, replacing any one assigned by the overloads.
        /// </summary>
        private void PublishFlash(string outputLocation, string ppt2xmlPath)
        {
            try
            {
                xmlToFlashObjobj = new ParseXML();
                /// Raise an event when a slide has been processed
                xmlToFlashObjobj.SlideProcessedEvent += new ParseXML.SlideProcessed(xmlToFlashObjobj_SlideProcessedEvent);
                /// Sets the FrameRate - default = 20
                xmlToFlashObjobj.SetFrameRate = frameRate;
                /// Sets the value of useNarrations
                xmlToFlashObjobj.UseAudio = useNarrations;
                /// Sets the value of useRehearseTimings
                xmlToFlashObjobj.ReheasredTimings = useRehearseTimings;
                /// Sets the value of ImageQuality
                xmlToFlashObjobj.SetImageQuality = imageQuality;
                /// Sets whether DemoVersion to be created i.e. Watermark is present on the flash file created. By default it will be false.
                xmlToFlashObjobj.DemoVersion = addWaterMark;
                /// To set the Path where the log will be created
                xmlToFlashObjobj.LogFilePath = logFilePath;
                /// Sets whether the backup folder is kept
                xmlToFlashObjobj.Backup = backup;
                /// To know the path of the presentation information
                xmlToFlashObjobj.PptInfoFilePath = presentationInfoPath;
                // outputLocation is the run's output folder, passed in by every caller.
                xmlToFlashObjobj.OutputLocation = outputLocation;
                xmlToFlashObjobj.CallFromALIVE = callFromALive;
                // Logging this value is best effort: any failure is swallowed so it cannot stop
                // publishing.
                try
                {
                    if (this.sdkExcepObj != null)
                    {
                        this.sdkExcepObj.CustomisedMessage = "Call From ALive value =" + callFromALive.ToString();
                        this.sdkExcepObj.WriteLog(this.logFilePath, "AL PAram_PublishFlash   " + this.sdkExcepObj.CustomisedMessage);
                    }
                }
                catch
                {

                }

                /// Sets the audio quality
                if (AudioQualitySettings.ExcludeAudio == audioQualityDefault)
                    xmlToFlashObjobj.UseAudio = false;
                else if (AudioQualitySettings.high == audioQualityDefault)
                    xmlToFlashObjobj.SetAudioQualitySettings = ParseXML.AudioQualitySettings.HIGH;
                else if (AudioQualitySettings.low == audioQualityDefault)
                    xmlToFlashObjobj.SetAudioQualitySettings = ParseXML.AudioQualitySettings.LOW;
                else if (AudioQualitySettings.medium == audioQualityDefault)
                    xmlToFlashObjobj.SetAudioQualitySettings = ParseXML.AudioQualitySettings.MEDIUM;
                else if (AudioQualitySettings.veryLow == audioQualityDefault)
                    xmlToFlashObjobj.SetAudioQualitySettings = ParseXML.AudioQualitySettings.VERY_LOW;

                ///starts to work with the xml file
                xmlToFlashObjobj.InitializeXML(ppt2xmlPath);

            }
            catch
            {
                // The bare rethrow keeps the original exception and stack trace for the overload's
                // catch blocks.
                throw;
            }
        }
        /// <summary>
        /// Relays version-12 progress to SlideProcessedEvent, widening the slide counts to double;
        /// with no subscribers nothing is raised.
        /// </summary>
        private void ProcessSlideEventPPT2XML(int shortSlideNumber, string strMessage, int shortTotalSlides)
        {
            try
            {
                if (SlideProcessedEvent != null)
                {
                    SlideProcessedEvent(shortSlideNumber, shortTotalSlides, strMessage);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Clears the field on completion; PublishFlash assigns a new ParseXML before using it, so
        /// clearing it here does not affect publishing.
        /// </summary>
        private void ProcessSlidesCompleteEventPPT2XML(string strMessage)
        {
            if (xmlToFlashObjobj != null)
            {
                xmlToFlashObjobj = null;
            }
        }
        /// <summary>
        /// Handles slideChangeEvent from the older converter. The argument's type is not known
        /// here, so PresentSlide, TotalSlides and the optional msg are read by reflection; the
        /// first two must exist, or reading them throws and is rethrown as a plain exception.
        /// </summary>
        private void OnRaiseEventHandle(Object sender, Object e)
        {
            Type eventType = e.GetType();
            PropertyInfo presentSlide = eventType.GetProperty("PresentSlide");
            PropertyInfo totalSlides = eventType.GetProperty("TotalSlides");
            PropertyInfo messageProp = eventType.GetProperty("msg");
            double presentSlideValue, TotalSlideValue;
            string message = "";
            try 
            {
                // Values are parsed from their string form in base 10, e.g. PresentSlide 3 and
                // TotalSlides 10 give the message Processing Slide 3 of 10 when msg is absent.
                presentSlideValue = Convert.ToInt32(presentSlide.GetValue(e, null).ToString(), 10);
                TotalSlideValue = Convert.ToInt32(totalSlides.GetValue(e, null).ToString(), 10);
                if (messageProp != null)
                    message = Convert.ToString(messageProp.GetValue(e, null));
                else
                    message = "Processing Slide " + presentSlideValue.ToString() + " of " + TotalSlideValue.ToString();
                // Keeps the total from the latest event on the instance.
                slideCount = TotalSlideValue;
                // Failures inside subscribers, and the call made with no subscriber attached, are
                // swallowed so they cannot abort the converter.
                try
                {
                    SlideProcessedEvent(presentSlideValue, TotalSlideValue, message);
                }
                catch
                {
                }
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
            finally
            {
                eventType = null;
            }
        }
        #endregion
        #region Common Methods
        /// <summary>
        /// Removes the folder holding the working copy, which is the Backup folder made by
        /// CreateNewLocationForPPT, together with everything in it. It does nothing when no working
        /// copy was made or when backup is true; failures are logged and rethrown as the shared
        /// exception object.
        /// </summary>
        void DeleteBackupFolder()
        {
            string pptPath = newPowerPointPath;
            //this function is used for deleting of Back up folder generated
            try
            {
                if (pptPath.Length > 0)
                {
                    // Strips the file name, e.g. C:\Out\Deck\Backup\a.pptx becomes
                    // C:\Out\Deck\Backup.
                    pptPath = pptPath.Substring(0, pptPath.LastIndexOf("\\"));
                    if (backup == false)
                        System.IO.Directory.Delete(pptPath, true);
                }
            }
            catch (System.IO.FileNotFoundException fileNotFound)
            {
                sdkExcepObj.Description = fileNotFound.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + fileNotFound.StackTrace);
                throw sdkExcepObj;
            }
            catch (System.UnauthorizedAccessException unAuth)
            {
                sdkExcepObj.Description = unAuth.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + unAuth.StackTrace);
                throw sdkExcepObj;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// This method initializes the Backup and Output directorys 
        /// </summary>
        /// <param name="powerpointPath">Full Path of PowerPoint file</param>
		private string InitializeDirectories(String powerpointPath)
        {
            // Makes the working copy first; that call also moves outPutFolderPath to the
            // per-presentation subfolder when the file exists, so the checks below see the updated
            // value.
            string newLocation = CreateNewLocationForPPT(powerpointPath);
            string ppFileName = System.IO.Path.GetFileNameWithoutExtension(powerpointPath);
            // Derives the output folder by removing two levels from the working copy path, e.g.
            // ...\Deck\Backup\a.pptx gives ...\Deck; the field is only still empty here when
            // CreateNewLocationForPPT did not find the presentation and returned an empty path.
            if (outPutFolderPath.Length == 0)
            {
                outPutFolderPath = newLocation.Substring(0, newLocation.LastIndexOf("\\"));
                outPutFolderPath = outPutFolderPath.Substring(0, outPutFolderPath.LastIndexOf("\\"));
            }
            else
            {
                // Creates the output folder if missing; a failure is wrapped in a plain exception
                // with a fixed prefix.
                try
                {
                    if (!Directory.Exists(outPutFolderPath))
                        Directory.CreateDirectory(outPutFolderPath);
                }
                catch (Exception exp)
                {
                    throw new Exception("CreateOUTPUT Folder Error : " + exp.ToString());
                }
            }
            // Log and report files default to ConversionLog.txt and ConversionReport.txt in the
            // output folder, e.g. C:\Out\Deck\ConversionLog.txt, unless the caller set them.
            if (logFilePath.Length == 0)
            {
                logFilePath = outPutFolderPath + "\\ConversionLog.txt";
            }
            if (conversionReportPath.Length == 0)
            {
                conversionReportPath = outPutFolderPath + "\\ConversionReport.txt";
            }
            // From here the exception object logs to the same file, which is why sdkExcepObj must
            // be created before this method runs.
            sdkExcepObj.SetLogFilePath = logFilePath;
            return newLocation;
        }
        /// <summary>
        /// Copies the presentation into a fresh working folder and returns the copy's path. The
        /// folder is named after the presentation and placed in the caller's output folder when one
        /// is set, otherwise beside the presentation, and any existing folder of that name is
        /// deleted first. Returns an empty string when the source file does not exist; errors are
        /// rethrown as the same exception type with a prefix and the original text.
        /// </summary>
        private string CreateNewLocationForPPT(string pptLocation)
        {
            string oldPath = "";
            // This local hides the field of the same name; the field is set by the caller from the
            // return value.
            string newPowerPointPath = "";
            // oldPath ends with a separator, so Path.GetDirectoryName(oldPath) below gives back
            // the presentation's own folder.
            oldPath = Path.GetDirectoryName(pptLocation) + Path.DirectorySeparatorChar;
            try
            {
                FileInfo ppFileInfo = new FileInfo(pptLocation);
                if (ppFileInfo.Exists)
                {
                    DirectoryInfo outPutDir;
                    // The appended separators give the folder a trailing separator, so the
                    // subfolder name can be appended directly to FullName.
                    if (outPutFolderPath.Trim().Length > 0)
                        outPutDir = new DirectoryInfo(outPutFolderPath + "//");
                    else
                        outPutDir = new DirectoryInfo(oldPath);

                    string tempFolderName = "";
                   
                    // If the chosen folder does not exist, tempFolderName stays empty and the
                    // Backup folder below is created directly under that folder's path, which
                    // creates the folder as well.
                    if (outPutDir.Exists)
                    {
                        // The working folder is named after the presentation file
                        tempFolderName = Path.GetFileNameWithoutExtension(pptLocation);
                        // Combining with temp and taking the directory back yields the trimmed
                        // name, e.g. Deck.pptx gives Deck, then Deck\temp, then Deck.
                        tempFolderName = Path.GetDirectoryName(Path.Combine(tempFolderName.Trim(), "temp"));
                        // The below method will erase the folder completely in case some folder exists with the same name
                        if (Directory.Exists(outPutDir.FullName + tempFolderName))
                        {
                            // The parent folder's attributes are reset to Archive only, clearing
                            // flags such as read-only on it, before the old subfolder is deleted
                            // and again after the new one is created.
                            outPutDir.Attributes = FileAttributes.Archive;
                            Directory.Delete(outPutDir.FullName + tempFolderName, true);
                        }
                        outPutDir.CreateSubdirectory(tempFolderName);
                        outPutDir.Attributes = FileAttributes.Archive;
                    }

                 
                    Directory.CreateDirectory(outPutDir.FullName + tempFolderName + "\\Backup");
                    // The copy is always named a plus the original extension, e.g.
                    // C:\Out\Deck\Backup\a.pptx, overwriting any previous copy.
                    ppFileInfo.CopyTo(outPutDir.FullName + tempFolderName + "\\Backup\\a" + ppFileInfo.Extension, true);

                    newPowerPointPath = outPutDir.FullName + tempFolderName + "\\Backup\\a" + ppFileInfo.Extension;
                    // From here the output folder is the per-presentation subfolder, which
                    // InitializeDirectories and every later step use.
                    outPutFolderPath = outPutDir.FullName + tempFolderName;

                    // To move the media folder retrieved from SDK to svaed media folder
                    // This will be useful for linked embedds files support and non linked audio files support.
                    try
                    {
                        // A media folder beside the presentation, or failing that a folder named
                        // after it with LM appended, is moved into the output's media folder; move
                        // failures are ignored so conversion continues without it.
                        if (Directory.Exists(Path.GetDirectoryName(oldPath) + "\\media"))
                            Directory.Move(Path.GetDirectoryName(oldPath) + "\\media", outPutFolderPath  + "\\media");
                        else if (Directory.Exists(Path.GetDirectoryName(oldPath) + "\\" + tempFolderName + "LM"))
                            Directory.Move(Path.GetDirectoryName(oldPath) + "\\" + tempFolderName + "LM", outPutFolderPath + "\\media");
                    }
                    catch (Exception ex)
                    {
                        string str = ex.ToString();
                    }
                }
                return newPowerPointPath;
            }
            catch (System.IO.PathTooLongException pathTooLongException)
            {
                throw new System.IO.PathTooLongException("PathTooLong : " + pathTooLongException.ToString());
            }
            catch (System.UnauthorizedAccessException UnauthorizedAccessException)
            {
                throw new System.UnauthorizedAccessException("UnauthorizedAccess : " + UnauthorizedAccessException.ToString());
            }
            catch (System.ArgumentNullException argumentNullException)
            {
                throw new System.ArgumentNullException("ArgumentNull : " + argumentNullException.ToString());
            }
            catch (System.ArgumentException argumentException)
            {
                throw new System.ArgumentException("Argument : " + argumentException.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("OpenError : " + e.ToString());
            }
        }
        private string ApplicationPath()
        {
            string CurDir = "";
            try
            {
                //This code will retrieve the application Path
                CurDir = Assembly.GetExecutingAssembly().GetName().CodeBase;
                CurDir = Path.GetDirectoryName(new Uri(CurDir).LocalPath);
                return CurDir;
            }
            catch (NullReferenceException nullRefException)
            {
                sdkExcepObj.Description = nullRefException.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "ApplicationPath Method : " + nullRefException.StackTrace);
                throw sdkExcepObj;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "ApplicationPath Method : " + exp.StackTrace);
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Picks the converter DLLs and class names from the PowerPoint version registered on the
        /// machine and stores that version in OfficeVersion; errors are logged and rethrown.
        /// </summary>
        private void GetActivePPT2XMLVersion(string appPath)
        {
            try
            {
                if (sdkExcepObj == null)
                    sdkExcepObj = new RensaLioException();
                // Reads the default value of HKLM\SOFTWARE\Classes\PowerPoint.Application\CurVer;
                // a missing key anywhere along the chain makes the next OpenSubKey call throw,
                // which the catch logs and rethrows.
                activePPT2XMLVersionDll = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Classes").OpenSubKey("PowerPoint.Application").OpenSubKey("CurVer").GetValue("").ToString();
                sdkExcepObj.WriteLog(logFilePath, activePPT2XMLVersionDll);
                // The number after the last dot is the version, e.g. PowerPoint.Application.12
                // gives 12; text that is not a number makes Convert.ToInt32 throw.
                int officeVersionNumber = Convert.ToInt32(activePPT2XMLVersionDll.Substring(activePPT2XMLVersionDll.LastIndexOf(".") + 1), 10);
                sdkExcepObj.WriteLog(logFilePath, "CREATE APPLICATION OBJECT", false);
                // Versions 10 and 11 share the same two-stage DLLs; versions 9 and 12 set only a
                // first-stage DLL and leave the Flash-stage fields unchanged, and any other number
                // leaves activePPT2XMLVersionDll holding the registry text.
                switch (officeVersionNumber)
                {
                    case 9: activePPT2XMLVersionDll = appPath + @"\Office9\AG_APPTX9.dll";
                        ppt2xmlClassName = "WelteVan.CM.Rebuild.Flash.PPT2XML9.PPT2XMLConversion";
                        break;
                    case 10: activePPT2XMLVersionDll = appPath + @"\Office10\AG_APPTXXP.dll";
                        activeXML2FlashVersionDll = appPath + @"\AG_APXTFXP.dll";
                        ppt2xmlClassName = "WelteVan.CM.Rebuild.Flash.PPT2XMLXP.PPT2XMLConversion";
                        xml2flashClassName = "WelteVan.CM.Rebuild.Flash.parseXML";
                        break;
                    case 11: activePPT2XMLVersionDll = appPath + @"\Office10\AG_APPTXXP.dll";
                        activeXML2FlashVersionDll = appPath + @"\AG_APXTFXP.dll";
                        ppt2xmlClassName = "WelteVan.CM.Rebuild.Flash.PPT2XMLXP.PPT2XMLConversion";
                        xml2flashClassName = "WelteVan.CM.Rebuild.Flash.parseXML";
                        break;
                    case 12: activePPT2XMLVersionDll = appPath + @"\Office12\AG_APPTX07.dll";
                        ppt2xmlClassName = "PRIRIRIO.PPT2XML.MainClass";
                        break;
                }
                // Stored even when no case matched, so the caller still takes the older path for
                // such a number.
                OfficeVersion = officeVersionNumber;
                sdkExcepObj.WriteLog(logFilePath, activePPT2XMLVersionDll + ", " + OfficeVersion);
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(logFilePath, "Method : activePPT2XMLVersionDll");
                throw exp;
            }
        }
        private void GetActivePowerPointObjectClass(string applicationPath, int version)
        {
        }
        /// <summary>
        /// Clears outPutFolderPath so the next run derives it beside the presentation, and clears
        /// log and report paths only when they equal the defaults derived from that folder, e.g.
        /// C:\Out\Deck\ConversionLog.txt is cleared but a caller-set C:\Logs\run.txt survives. It
        /// must run while outPutFolderPath still holds the previous value and before
        /// InitializeDirectories.
        /// </summary>
        private void ResetDerivedPaths()
        {
            if (logFilePath == outPutFolderPath + "\\ConversionLog.txt")
                logFilePath = "";
            if (conversionReportPath == outPutFolderPath + "\\ConversionReport.txt")
                conversionReportPath = "";
            outPutFolderPath = "";
        }
        /// <summary>
        /// Finishes the output folder after publishing: moves thumbnails, copies the info and
        /// search XML, copies index.html and index.swf from the assembly folder, registers the page
        /// with the Flash Player trust list when enabled, and writes Slides.xml for version 12 or
        /// merges search text into PresentationInfo.xml otherwise. Failures are logged and rethrown
        /// as the shared exception object.
        /// </summary>
        private void CopyDefaultFiles()
        {
            //This function replaces the Default index.html files
            string thumbSourcePath = "";
            string thumbTargetPath = "";
            string bkPath = "";
            // The working folder is the folder of the first stage's XML if known, otherwise the
            // Backup folder of the working copy.
            if (xmlPathFromPPT.Length > 0)
                bkPath = xmlPathFromPPT.Substring(0, xmlPathFromPPT.LastIndexOf("\\"));
            else
                bkPath = newPowerPointPath.Substring(0, newPowerPointPath.LastIndexOf("\\"));
            try
            {
                if (Directory.Exists(bkPath + @"\Thumbnails"))
                {
                    thumbSourcePath = bkPath + @"\Thumbnails";
                    // Without a thumbnails path, an existing Thumbnails folder in the output is
                    // emptied by deleting and recreating it; with one, the folders are created if
                    // missing and files already there are kept unless overwritten.
                    if (thumbnailPath.Length == 0)
                    {
                        thumbTargetPath = outPutFolderPath + @"\Thumbnails";
                        if (Directory.Exists(thumbTargetPath))
                            Directory.Delete(thumbTargetPath, true);
                        Directory.CreateDirectory(thumbTargetPath);
                    }
                    else
                    {
                        if (!Directory.Exists(thumbnailPath))
                            Directory.CreateDirectory(thumbnailPath);
                        thumbTargetPath = thumbnailPath + @"\Thumbnails";
                        if (!Directory.Exists(thumbTargetPath))
                            Directory.CreateDirectory(thumbTargetPath);
                    }

                    if (Directory.Exists(thumbSourcePath))
                    {
                        DirectoryInfo info = new DirectoryInfo(thumbSourcePath);
                        // Files are copied flat, overwriting same-named files; subfolders are not
                        // copied.
                        foreach (FileInfo fileInfo in info.GetFiles())
                        {
                            File.Copy(fileInfo.FullName, thumbTargetPath + @"\" + fileInfo.Name, true);
                        }
                        // The source is deleted only when backup is off, and ThumbnailsPath then
                        // reports the folder the thumbnails went to.
                        if (backup == false)
                            Directory.Delete(thumbSourcePath, true);
                        thumbnailPath = thumbTargetPath;
                    }
                }

                // Copy PresentationInfo.xml file to output
                if (File.Exists(bkPath + "\\PresentationInfo.xml") && !File.Exists(outPutFolderPath + "\\PresentationInfo.xml"))
                {
                    thumbSourcePath = "";
                    thumbTargetPath = "";

                    // An existing PresentationInfo.xml in the output takes precedence; the working
                    // folder's copy is used only when none is there.
                    thumbSourcePath = bkPath + @"\PresentationInfo.xml";
                    thumbTargetPath = outPutFolderPath + @"\PresentationInfo.xml";

                    File.Copy(thumbSourcePath, thumbTargetPath, true);
                }
                // Copy search.xml file to output
                if (File.Exists(searchXMLPath) && !File.Exists(outPutFolderPath + "\\search.xml"))
                {
                    thumbSourcePath = "";
                    thumbTargetPath = "";

                    thumbSourcePath = searchXMLPath;
                    thumbTargetPath = outPutFolderPath + @"\search.xml";

                    File.Copy(thumbSourcePath, thumbTargetPath, true);
                }
                // presentationFilePath is set only when index.html ships beside the assembly;
                // otherwise it keeps its earlier value, which the trust entry below then uses.
                if (File.Exists(applicationLoc + "\\index.html"))
                {
                    System.IO.FileInfo htmlIndexFile = new System.IO.FileInfo(applicationLoc + "\\index.html");
                    htmlIndexFile.CopyTo(outPutFolderPath + "\\index.html", true);
                    presentationFilePath = outPutFolderPath + "\\index.html";
                }
                if (File.Exists(applicationLoc + "\\index.swf"))
                {
                    System.IO.FileInfo flashSwfFile = new System.IO.FileInfo(applicationLoc + "\\index.swf");
                    flashSwfFile.CopyTo(outPutFolderPath + "\\index.swf", true);
                }
                if (setGlobalSettingForFlash)
                    PutGlobalSettingsEntryForFlash(presentationFilePath);
                // Version 12 rebuilds Slides.xml from the presentation info XML; the older Flash
                // stage wrote Slides.xml while publishing, so only the info XML merge is needed
                // there.
                if (OfficeVersion == 12)
                    CreateSlideXML(this.presentationInfoPath, outPutFolderPath + "\\Slides.xml");
                else
                    WritePresentationInfoXML(outPutFolderPath);
            }
            catch (System.IO.FileNotFoundException fileEx)
            {
                sdkExcepObj.Description = fileEx.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + fileEx.StackTrace);
                throw sdkExcepObj;
            }
            catch (System.UnauthorizedAccessException accessEx)
            {
                sdkExcepObj.Description = accessEx.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + accessEx.StackTrace);
                throw sdkExcepObj;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "DeleteBackupFolder Method : " + exp.StackTrace);
                throw sdkExcepObj;
            }

        }
        /// <summary>
        /// Copies title, slide text and notes from search.xml into matching slides of
        /// PresentationInfo.xml, or of authorPresentation.xml when the first is absent, matching on
        /// the index attribute. When a slides node exists, the source files and SlidesInfo.xml are
        /// deleted and the merged document is saved as PresentationInfo.xml.
        /// </summary>
        private void WritePresentationInfoXML(string outputPath)
        {
            XmlDocument preInfoObj = null;
            XmlDocument preSearchObj = null;
            try
            {
                preInfoObj = new XmlDocument();
                preSearchObj = new XmlDocument();

                if (File.Exists(outputPath + @"\PresentationInfo.xml"))
                    preInfoObj.Load(outputPath + @"\PresentationInfo.xml");
                else if (File.Exists(outputPath + @"\authorPresentation.xml"))
                    preInfoObj.Load(outputPath + @"\authorPresentation.xml");
                if (File.Exists(outputPath + @"\search.xml"))
                    preSearchObj.Load(outputPath + @"\search.xml");


                // If neither info file exists the document has no root, so the SelectSingleNode
                // call below throws and the general catch rethrows it as the shared exception
                // object.
                XmlElement preInfoRoot = preInfoObj.DocumentElement;
                XmlElement preSearchRoot = preSearchObj.DocumentElement;
                //this to get only slides node items
                XmlNode slidesNode = preInfoRoot.SelectSingleNode("slides");
                if (slidesNode != null)
                {
                    XmlNodeList slideList = slidesNode.SelectNodes("slide");
                    foreach (XmlNode slide in slideList)
                    {
                        // Each slide must carry an index attribute; e.g. index 3 is looked up as
                        // slide[@index='3'] under the search root, and slides with no match keep
                        // their text.
                        string slideIndex = ((XmlNode)slide.Attributes["index"]).Value;
                        XmlNode searchNode = preSearchRoot != null ? preSearchRoot.SelectSingleNode("slide[@index='" + slideIndex + "']") : null;
                        if (searchNode == null)
                            continue;

                        // A field is copied only when the info slide has that child; the matching
                        // search slide must then have the same child.
                        if (slide.SelectSingleNode("title") != null)
                            slide.SelectSingleNode("title").InnerText = searchNode.SelectSingleNode("title").InnerText.ToString();
                        if (slide.SelectSingleNode("slidetext") != null)
                            slide.SelectSingleNode("slidetext").InnerText = searchNode.SelectSingleNode("slidetext").InnerText.ToString();
                        if (slide.SelectSingleNode("slidenotes") != null)
                            slide.SelectSingleNode("slidenotes").InnerText = searchNode.SelectSingleNode("slidenotes").InnerText.ToString();
                    }
                    // Files are deleted before saving, so the merged result becomes
                    // PresentationInfo.xml even when it was loaded from authorPresentation.xml.
                    if (File.Exists(outputPath + @"\PresentationInfo.xml"))
                        File.Delete(outputPath + @"\PresentationInfo.xml");
                    if (File.Exists(outputPath + @"\authorPresentation.xml"))
                        File.Delete(outputPath + @"\authorPresentation.xml");
                    if (File.Exists(outputPath + @"\search.xml"))
                        File.Delete(outputPath + @"\search.xml");
                    if(File.Exists(outputPath + @"\SlidesInfo.xml"))
                        File.Delete(outputPath + @"\SlidesInfo.xml");

                    preInfoObj.Save(outputPath + @"\PresentationInfo.xml");
                }
            }
            catch (System.Xml.XmlException xmlException)
            {
                sdkExcepObj.Description = xmlException.ToString();

                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "WritePresentationInfoXML Method : " + xmlException.LineNumber);
                throw sdkExcepObj;
            }
            catch (Exception exp)
            {
                sdkExcepObj.Description = exp.ToString();
                sdkExcepObj.WriteLog(sdkExcepObj.SetLogFilePath, "WritePresentationInfoXML Method : " + exp.Message);
                throw sdkExcepObj;
            }
        }
        /// <summary>
        /// Builds Slides.xml for version 12 from the presentation info XML: a root element holding
        /// one entry per slide, each followed by one entry per animation of that slide, in document
        /// order.
        /// </summary>
        private void CreateSlideXML(string xmlPreInfoPath, string saveSlideXMLPath)
        {
            XmlDocument preInfoObj = null;
            XmlDocument newXMLObj = null;
            try
            {
                newXMLObj = new XmlDocument();

                newXMLObj.Load(xmlPreInfoPath);
                
                preInfoObj = new XmlDocument();
                // The declaration is inserted while the document is still empty, so the root
                // appended at the end follows it.
                XmlDeclaration xmldecl = preInfoObj.CreateXmlDeclaration("1.0", "UTF-8", null);
                preInfoObj.InsertBefore(xmldecl, preInfoObj.DocumentElement);
                XmlElement preInfoRoot = preInfoObj.CreateElement("root");

                XmlElement newxmlRoot = newXMLObj.DocumentElement;

                // slides//slide matches slide elements at any depth under slides.
                XmlNodeList animationList = newxmlRoot.SelectNodes("slides//slide");
                XmlElement slideTag;
                XmlNode slideAttributes;
                string slideURL, slideName, slideID;

                foreach (XmlNode slide in animationList)
                {
                    slideURL = "";
                    slideName = "";
                    slideID = "";
                    slideTag = preInfoObj.CreateElement("slide");
                    slideAttributes = null;
                    if (slide.Attributes["id"] != null)
                        slideID = ((XmlNode)slide.Attributes["id"]).Value;
                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("transition");
                    if (slideAttributes != null) slideTag.SetAttribute("transition", slideAttributes.InnerText.ToString());
                    if (slideID.Length > 0)
                        slideTag.SetAttribute("id", slideID);
                    // Slide entries start at frame 0, and both path and name take the slide's file
                    // URL.
                    slideTag.SetAttribute("frame", "0"); ;
                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("width");
                    if (slideAttributes != null)
                        slideTag.SetAttribute("swidth", slideAttributes.InnerText.ToString());
                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("height");
                    if (slideAttributes != null)
                        slideTag.SetAttribute("sheight", slideAttributes.InnerText.ToString());
                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("title");
                    if (slideAttributes != null)
                    {
                        slideName = slideAttributes.InnerText.ToString();
                        slideTag.SetAttribute("title", slideName);
                    }
                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("totalframes");
                    if (slideAttributes != null)
                        slideTag.SetAttribute("totalframes", slideAttributes.InnerText.ToString());
                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("fileurl");
                    if (slideAttributes != null)
                    {
                        slideURL = slideAttributes.InnerText.ToString();
                        slideTag.SetAttribute("path", slideURL);
                        slideTag.SetAttribute("name", slideURL);
                    }
                    // Example: a slide with id 4, title Intro, file URL s4.swf and two animations
                    // yields one entry with frame 0 and name s4.swf, followed by two entries
                    // carrying id 4, their own animationid and frame, name 0, title Intro and path
                    // s4.swf.
                    preInfoRoot.AppendChild(slideTag);
                    slideTag = null;

                    slideAttributes = null;
                    slideAttributes = slide.SelectSingleNode("animations");
                    if (slideAttributes != null)
                    {
                        XmlNodeList attributeNodes = slideAttributes.SelectNodes("animation");
                        foreach (XmlNode animationNode in attributeNodes)
                        {
                            slideTag = preInfoObj.CreateElement("slide");
                            if (slideID.Length > 0)
                                slideTag.SetAttribute("id", slideID);
                            if (animationNode.Attributes["id"] != null)
                                slideTag.SetAttribute("animationid", ((XmlNode)animationNode.Attributes["id"]).Value);
                            if (animationNode.Attributes["frame"] != null)
                                slideTag.SetAttribute("frame", ((XmlNode)animationNode.Attributes["frame"]).Value);
                            // Animation entries use name 0 and inherit the title and path of their
                            // slide, so all entries of one slide share its path.
                            slideTag.SetAttribute("name", "0"); ;
                            slideTag.SetAttribute("title", slideName);
                            slideTag.SetAttribute("path", slideURL);
                            preInfoRoot.AppendChild(slideTag);
                            slideTag = null;
                        }
                    }
                }
                preInfoObj.AppendChild(preInfoRoot);

                preInfoObj.Save(saveSlideXMLPath);
            }
            catch (System.Xml.XmlException xmlEx)
            {
                // When no exception object exists, errors are dropped and the file is not saved.
                if (sdkExcepObj != null)
                {
                    sdkExcepObj.Description = xmlEx.LineNumber + " ," + xmlEx.Message.ToString();
                    sdkExcepObj.WriteLog(logFilePath, "XML2Flash_EC 002", true);
                    throw sdkExcepObj;
                }
            }
            catch (Exception ex)
            {
                if (sdkExcepObj != null)
                {
                    sdkExcepObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    sdkExcepObj.WriteLog(logFilePath, "XML2Flash_EC 002", true);
                    throw sdkExcepObj;
                }
            }
        }
        /// <summary>
        /// Adds the presentation path to authorpoint.txt in the user's FlashPlayerTrust folder,
        /// where Flash Player reads trusted local paths, so the local page plays without the
        /// security prompt. The file is read first and the path appended only if it is not already
        /// present; every error is ignored and the finally block closes any open stream.
        /// </summary>
        private void PutGlobalSettingsEntryForFlash(string presentationPath)
        {
            string globalFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Macromedia\Flash Player\#Security\FlashPlayerTrust";
            StreamWriter w = null;
            FileStream fs = null;
            StreamReader sr = null;

            try
            {
                if (!Directory.Exists(globalFolderPath))
                    Directory.CreateDirectory(globalFolderPath);

                string filePath = globalFolderPath + @"\authorpoint.txt";
                // OpenOrCreate makes the first read create an empty file if none exists.
                fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                sr = new StreamReader(fs);
                string fileContent = sr.ReadToEnd();
                sr.Close();
                sr = null;
                fs.Close();
                fs = null;

                fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                // A path already contained anywhere in the file is not added again; an empty
                // presentationPath matches at position 0, so nothing is written while
                // PresentationFilePath is still empty.
                if (fileContent.IndexOf(presentationPath) < 0)
                {
                    w = new StreamWriter(fs);
                    // The leading line break plus WriteLine keeps the entry on its own line even
                    // when the file does not end in a newline.
                    w.WriteLine("\r\n" + presentationPath);
                    w.Flush();
                    w.Close();
                    w = null;
                }
            }
            catch { }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
                if (w != null)
                {
                    w.Close();
                    w = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// Handles SlideProcessedEvent from both the older Flash stage and ParseXML. The argument
        /// is read by reflection for slide number, slide total and frame count; this happens before
        /// the try, so a missing property throws straight back to the Flash stage.
        /// </summary>
        void xmlToFlashObjobj_SlideProcessedEvent(object sender, object e)
        {
            Type flashEvent = e.GetType();
            PropertyInfo framesInCurrentSlideProp = flashEvent.GetProperty("FramesInCurrentSlide");
            PropertyInfo currentSlideProp = flashEvent.GetProperty("PresentSlide");
            PropertyInfo totalSlidesProp = flashEvent.GetProperty("TotalSlides");
            int fsSlide = Convert.ToInt32(currentSlideProp.GetValue(e, null).ToString(), 10);
            int fsTotalSlides = Convert.ToInt32(totalSlidesProp.GetValue(e, null).ToString(), 10);
            int totalFrames = Convert.ToInt32(framesInCurrentSlideProp.GetValue(e, null).ToString(), 10);
            try
            {
                // Slides that produced no frames raise nothing.
                if (totalFrames > (0))
                {
                    // On the older path the slide's swf, e.g. slide3.swf, is copied from the
                    // working folder to the output, and slide3.mml in the output is moved into the
                    // working folder's slide3 subfolder when that subfolder exists.
                    if (OfficeVersion != 12)
                    {
                        //Move slides to destination folder
                        string targetPath = outPutFolderPath;
                        string thumbFilePath = "", thumbTargetPath = "", bkPath = "";
                        if (xmlPathFromPPT.Length > 0)
                            bkPath = xmlPathFromPPT.Substring(0, xmlPathFromPPT.LastIndexOf("\\"));
                        else
                            bkPath = newPowerPointPath.Substring(0, newPowerPointPath.LastIndexOf("\\"));

                        if (sdkExcepObj != null)
                        {
                            sdkExcepObj.Description = "Copy swf files from " + bkPath + " to " + targetPath;
                            sdkExcepObj.WriteLog(logFilePath, "Coping");
                        }

                        if (File.Exists(bkPath + @"\slide" + fsSlide + ".swf"))
                        {
                            thumbFilePath = "";
                            thumbTargetPath = "";

                            thumbFilePath = bkPath + @"\slide" + fsSlide + ".swf";
                            thumbTargetPath = targetPath + @"\slide" + fsSlide + ".swf";
                            if (File.Exists(thumbFilePath))
                                File.Copy(thumbFilePath, thumbTargetPath, true);
                        }
                        if (File.Exists(targetPath + @"\slide" + fsSlide + ".mml"))
                        {
                            thumbFilePath = "";
                            thumbTargetPath = "";

                            thumbFilePath = targetPath + @"\slide" + fsSlide + ".mml";
                            thumbTargetPath = bkPath + @"\slide" + fsSlide;
                            // The .mml file is deleted from the output only after its copy
                            // succeeds.
                            if (File.Exists(thumbFilePath) && Directory.Exists(thumbTargetPath))
                            {
                                File.Copy(thumbFilePath, thumbTargetPath + @"\slide" + fsSlide + ".mml", true);
                                File.Delete(thumbFilePath);
                            }
                        }

                    }
                    if (SlideFlashCreatedEvent != null)
                        SlideFlashCreatedEvent(fsSlide, fsTotalSlides);
                }
            }
            catch (ThreadAbortException)
            {
                // Exceptions reach the Flash stage as plain exceptions: empty for thread aborts
                // and invocation failures, carrying only the message otherwise.
                throw new Exception();
            }
            catch (System.Reflection.TargetInvocationException)
            {
                throw new Exception();
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
        }
        #endregion
        /// <summary>
        /// Loads the version-12 DLL from the Office12 folder directly, without checking the
        /// registered version, and calls GetLinkedFiles on a new ExtractLinkedMedia instance with
        /// the two paths; when the call itself fails, the real cause is in the InnerException of
        /// the reflection exception.
        /// </summary>
        public void ExtractLinkedMedia(string pptFilePath, string outputFilePath)
        { 
            Assembly assembly = Assembly.LoadFrom(ApplicationPath() + @"\Office12\AG_APPTX07.dll");
            Type objectType = assembly.GetType("PRIRIRIO.PPT2XML.ExtractLinkedMedia");
            objectType.GetMethod("GetLinkedFiles").Invoke(Activator.CreateInstance(objectType), new object[] { pptFilePath, outputFilePath });
        }
        public string PresentationFontsUsed
        {
            get
            {
                return presentationFontsUsed;
            }
        }
        private bool UseRelativePathForSlides
        {
            set
            {
                this.useRelativePathSlides = value;
            }
        }
        /// <summary>
        /// Sets callFromALive, which PublishFlash forwards to ParseXML; the value is logged to the
        /// current log path, which may still be empty before a conversion, and logging failures are
        /// ignored.
        /// </summary>
        public bool IsExtractAnimationInRehearsed
        {
            set
            {
                this.callFromALive = value;
                
                try
                {
                    if (sdkExcepObj == null)
                        sdkExcepObj = new RensaLioException();
                    sdkExcepObj.CustomisedMessage = "Call From ALive value =" + callFromALive.ToString();
                    sdkExcepObj.WriteLog(this.logFilePath, "AL PAram     " + sdkExcepObj.CustomisedMessage);
                }
                catch (Exception e1)
                {
                    string str = e1.ToString();
                }
            }
        }
        /// <summary>
        /// Applied to both converter paths and to ParseXML, with no range check.
        /// </summary>
        public int FrameRate
        {
            set
            {
                frameRate = value;
            }
        }
        private bool Backup
		{
			set
			{
				backup = value;
			}
		}
        /// <summary>
        /// Path of wher the conversion log file should be placed
        /// </summary>
        public string LogPath
        {
            // Setting it before a conversion keeps the log there; an empty value lets
            // InitializeDirectories derive ConversionLog.txt in the output folder.
            get
            {
                return logFilePath;
            }
            set
            {
                logFilePath = value;
            }
        }
        /// <summary>
        /// Thumbnails path for the generated swf files
        /// </summary>
        public string ThumbnailsPath
        {
            // When set, CopyDefaultFiles places thumbnails in a Thumbnails subfolder of this path;
            // after a run it holds the folder actually used, and a following run on this instance
            // treats that value as the base path.
            get
            {
                return thumbnailPath;
            }
            set
            {
                thumbnailPath = value;
            }
        }
        /// <summary>
        /// Path of wher the conversion report file should be placed
        /// </summary>
        public string ConversionReportPath
        {
            // Empty lets InitializeDirectories place ConversionReport.txt in the output folder;
            // the value is sent to both first-stage converter types.
            get
            {
                return conversionReportPath;
            }
            set
            {
                conversionReportPath = value;
            }
        }
		/// <summary>
		/// Empty until CopyDefaultFiles finds index.html beside the assembly and copies it to the
		/// output folder.
		/// </summary>
		public string PresentationFilePath
		{
			get
			{
				return presentationFilePath;
			}
		}
        public int SetImageQuality
        {
            set
            {
                imageQuality = value;
            }
        }
        /// <summary>
        /// Controls whether CopyDefaultFiles writes the Flash Player trust entry; it is on by
        /// default.
        /// </summary>
        public bool SetGlobalSettingForFlash
        {
            set
            {
                this.setGlobalSettingForFlash = value;
            }
        }
        private bool KillPPTObjectInternally
        {
            set
            {
                this.killProcessInternally = value;
            }
        }
        private bool SetResolutionForSlide
        {
            set
            {
                this.setResolutionForSlide = value;
            }
        }

        /// <summary>
        /// Passed only to the older first-stage converter, as ExtractHyperlinkLinks.
        /// </summary>
        public bool ExtractHyperLink
        {
            set
            {
                this.extractHyperLink = value;
            }
        }
        /// <summary>
        /// Read only by the older first-stage converter, as its EmbedImagesAsEMF property.
        /// </summary>
        public bool EmbedImagesAsEMF
        {
            set
            {
                this.embedImagesAsEMF = value;
            }
        }
        private bool ExtractMedia
        {
            set
            {
                this.extractMedia = value;
            }
        }
	}
}
