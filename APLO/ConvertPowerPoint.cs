/*
 * Imports one source slide deck into a new output folder. It converts each slide to an SWF through
 * the PPT2Flash converter and builds a player data file, authorPresentation.xml. StartConversion
 * drives the steps in order: CreateProjectFolders settles any overwrite question, the deck is
 * copied, InitializeXML writes a skeleton data file, and SetConversionSettings pushes stored
 * defaults into the converter. Conversion then runs while two event handlers move finished slide
 * files and report progress. After a successful conversion, files are sorted into folders,
 * UpdateXMLFile and AddNewTagsToInnerXml fill the data file from the converter's
 * PresentationInfo.xml, and UpdateCustomerInfo bumps usage counters. Results reach the caller
 * through ConversionCompleteEvent and through status strings invoked on the Import form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using WelteVan.APException;
using PRIRIRIO.PPT2FlashConvertor;


namespace WelteVan.Lite
{
    /// <summary>
    /// This is main class for conversion. The converter logic is kept in thsi class.
    /// </summary>
    class ConvertPowerPoint
    {
        /// <summary>
        /// Raised by StartConversion with the outcome text: "Complete", "Failed", "Cancelled", or
        /// an incorrect-path message when the source file does not exist. It is not raised when
        /// CreateProjectFolders declines to create the output folders.
        /// </summary>
        internal delegate void ConversionComplete(string errorMessage);
        internal event ConversionComplete ConversionCompleteEvent;

        /// <summary>
        /// Raised from CreateProjectFolders with the full output folder path, just before that
        /// folder tree is recreated. This lets subscribers remove the existing presentation first.
        /// </summary>
        internal delegate void DeletePresentationOnOverwright(string presentationPath);
        internal event DeletePresentationOnOverwright DeletePresentationOnOverwrightEvent;

        /// <summary>
        /// Source deck chosen by the caller; StartConversion copies it and never converts it in
        /// place.
        /// </summary>
        string inputFilePath = "";
        /// <summary>
        /// Parent folder given by the caller; StartConversion turns it into the full output folder
        /// by appending presentationFolderName.
        /// </summary>
        string outPutPath = "";
        string presentationFolderName = "";
        /// <summary>
        /// Path of the deck copy inside the output PowerPoint folder. The converter reads this
        /// copy, not inputFilePath.
        /// </summary>
        string pptFilePath = "";
        /// <summary>
        /// Keeps its previous value (0 on a fresh instance) when the size cannot be read.
        /// UpdateCustomerInfo then counts the deck in the smallest size bucket.
        /// </summary>
        long powerPointSize = 0L; // It is the file size of the PowerPoint file, used while calculating if my presentations are designed to perfection
        /// <summary>
        /// Total slide count as last reported by the converter's SlideProcessed event; it is a
        /// double because that event passes doubles.
        /// </summary>
        double slidesInPresentation = 0;
        /// <summary>
        /// Single instance used both as the logger and as the exception object thrown by
        /// InitializeXML, WritePlayerInfoFile and ConvertMilliSecondsToString after its message
        /// fields are filled.
        /// </summary>
        RensaLioException excepObj = null;
        /// <summary>
        /// Created by InitializeXML for the skeleton file, then cleared and reused by UpdateXMLFile
        /// to collect slide elements. InitializeXML must therefore run first, or the builder is
        /// null.
        /// </summary>
        StringBuilder presentationInfo = null;
        string powerPointFileName = "";

        /// <summary>
        /// These flags hold the text "true" or "false" rather than bools, because they are joined
        /// into the presentationinfo status message and later parsed with Convert.ToBoolean in
        /// UpdateCustomerInfo. UpdateXMLFile sets them from PresentationInfo.xml.
        /// </summary>
        string hasAudio = "false";
        string autoNavigate = "false";
        string hasAnimations = "false";
        /// <summary>
        /// Total slide time as hh:mm:ss, computed by UpdateXMLFile.
        /// </summary>
        string totalTime = "0";
        /// <summary>
        /// Raw lowercased audio property from PresentationInfo.xml, written back unchanged into
        /// authorPresentation.xml.
        /// </summary>
        String audio = "";
        string hasTransitions = "false";
        /// <summary>
        /// Raw lowercased navigationonclick value; autoNavigate holds its inverse.
        /// </summary>
        string navigateOnClick = "false";
        /// <summary>
        /// Size key of the slide 1 image that becomes thumbnail.jpg. StartConversion sets it, and
        /// UpdateXMLFile uses it to build the name slide1_&lt;size&gt;.jpg.
        /// </summary>
        string presentationThumbnailSuffix = "";
        /// <summary>
        /// Frames per second handed to the converter and also used to turn each slide's totalframes
        /// into a duration. Both uses read this one field, so the times match the converted frames.
        /// </summary>
        int frameRate = 20;
        string presentationTitle = "";

        /// <summary>
        /// Set through CancelImportProcess. StartConversion uses it to report a RensaLioException
        /// as a cancellation instead of a failure, then clears it.
        /// </summary>
        bool cancelImport = false;
        /// <summary>
        /// Both flags are overwritten by SetConversionSettings from the stored defaults before
        /// anything reads them.
        /// </summary>
        bool showSpeakerNotesInOutput = true;
        bool useNarrations = true;
        /// <summary>
        /// Created anew for each StartConversion run; the slide event handlers are attached to that
        /// instance.
        /// </summary>
        private PPT2Flash ppt2flash = null;
        private aPLiteMessageBox aPLiteMessageBoxObject = null;
        /// <summary>
        /// Import form used to marshal status updates through Invoke and as the owner of the
        /// overwrite dialog.
        /// </summary>
        private Import AccessImportObject;

        /// <summary>
        /// Last answer given in the overwrite dialog, updated by
        /// aPLiteMessageBoxObject_MessageResponseEvent. It is shared across StartConversion calls
        /// on the same instance, so an "all" answer or a Cancel carries over to later imports.
        /// </summary>
        private aPLiteMessageBox.MessageResult messageResponse = aPLiteMessageBox.MessageResult.Yes;
        //default value for imageQuality = 9, audioQuality = "Medium"
        private String audioQuality = "medium";
        /// <summary>
        /// Kept in the units of the stored setting; the converter receives ten times this value, so
        /// 9 gives 90.
        /// </summary>
        private int imageQuality = 9;
        /// <summary>
        /// Source of the log file path, stored default settings, template info and the default
        /// player files.
        /// </summary>
        private Common commonFieldsObject;
        internal Common SetCommonFieldsObject
        {
            // Must be set before StartConversion, which uses this object for logging from its
            // first statement on.
            set { commonFieldsObject = value; }
        }

        /// <summary>
        /// In case we dont derive the presentationTitle from the file, we use this.
        /// </summary>
        public string PresentationTitle
        {
            // Only written into the title element of the skeleton file by InitializeXML; the
            // presentationtitle property is filled from the folder name instead.
            set { presentationTitle = value; }
        }
        /// <summary>
        /// Get/Set the PowerPoint path after initialization of the PowerPoint convertor
        /// </summary>
        public string PowerPointFilePath
        {
            get { return inputFilePath; }
            // The file at this path must exist when StartConversion runs, or the incorrect-path
            // outcome is raised and nothing else happens.
            set { inputFilePath = value; }
        }
        /// <summary>
        /// Set the converted presentation name, this is the folder name of the output file
        /// </summary>
        public string PresentationFolderName
        {
            // Used as the output subfolder name, as the name of the converter subfolder where
            // slide SWFs are looked for, and as the presentationtitle property.
            set { presentationFolderName = value; }
        }
        /// <summary>
        ///  Get the output path after conversion has been initialized
        /// </summary>
        public string OutPutPath
        {
            // StartConversion appends the presentation folder name to this value in place, so
            // after a run it returns the full output folder. Set it again before each run, or the
            // name is appended a second time.
            get { return outPutPath; }
            set { outPutPath = value; }
        }
        /// <summary>
        /// Used from import to message the import stream that it has to be cancelled
        /// </summary>
        public bool CancelImportProcess
        {
            // Only read in StartConversion's RensaLioException handler, which decides between
            // Cancelled and Failed.
            set { cancelImport = value; }
        }

        internal aPLiteMessageBox.MessageResult GetOverriteMessageResult
        {
            // Lets the caller read the overwrite answer, for example to see that an "all" option
            // was chosen during a batch of imports.
            get { return messageResponse; }
        }

        /// <summary>
        /// Class constructor. Set all delegates and call backs for aborting the converter etc. here.
        /// </summary>
        /// <param name="accessCalledObject"></param>
        public ConvertPowerPoint(Import accessCalledObject)
        {
            // Keeps the Import form for Invoke calls and creates the shared logger and exception
            // object.
            AccessImportObject = accessCalledObject;
            excepObj = new RensaLioException();
        }

        /// <summary>
        /// Start convertion.
        /// </summary>
        public void StartConversion()
        {
            // Everything runs inside one try, so failures thrown here or rethrown from the helpers
            // end in a Cancelled or Failed event instead of escaping to the caller.
            try
            {
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "Entered StartConversion method in ConvertPowerPoint class---- " + Environment.NewLine);
                // Status updates go through Invoke with a kind tag and a text. This class uses the
                // tags statusBar, progressBar, listitem and presentationinfo.
                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "statusBar", "Initializing import of " + presentationFolderName);

                // A new dialog is built on each run, but its answers are stored in
                // messageResponse, which outlives it. CreateProjectFolders shows the dialog only
                // when the output folder already exists.
                aPLiteMessageBoxObject = new aPLiteMessageBox("Presentation exists!", "There is already a presentation folder existing at the location you specified." + Environment.NewLine + "Do you wish to overwrite it?", aPLiteMessageBox.MessageStyle.Question
                                               , aPLiteMessageBox.MessageButtons.YesYesToAllNoNoYoAll);
                aPLiteMessageBoxObject.MessageResponseEvent += new aPLiteMessageBox.MessageResponse(aPLiteMessageBoxObject_MessageResponseEvent);


                // A missing source file skips all work and reports the incorrect-path message.
                if (File.Exists(inputFilePath))
                {
                    outPutPath = outPutPath + "\\" + presentationFolderName;
                    powerPointFileName = Path.GetFileName(inputFilePath);
                    pptFilePath = outPutPath + "\\PowerPoint" + "\\" + Path.GetFileName(inputFilePath);

                    #region CreateProjectFolders

                    // Returning here raises no ConversionCompleteEvent; the refusal or
                    // cancellation is reported only as a listitem status.
                    if (!CreateProjectFolders())
                    {
                        return;
                    }

                    #endregion CreateProjectFolders

                    #region CopyPowerPoint

                    // Overwrite is allowed, so an existing copy with the same name in the
                    // PowerPoint folder does not stop the import.
                    File.Copy(inputFilePath, pptFilePath, true);

                    // The size only feeds the usage statistics, so a failure to read it is
                    // ignored.
                    try
                    { if (File.Exists(pptFilePath))
                    {
                        FileInfo f = new FileInfo(pptFilePath);
                        powerPointSize = f.Length;
                    }
                    }
                    catch { }

                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "Copied powerpoint file to PowerPoint folder---- " + Environment.NewLine);

                    #endregion CopyPowerPoint

                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "InitializeXML method called---- " + Environment.NewLine);
                    // Must run after CreateProjectFolders, because it writes into the Data folder.
                    // It must also run before UpdateXMLFile, which reuses the builder it creates.
                    InitializeXML();

                    // A fresh converter per run, so handlers attached below belong only to this
                    // run's instance.
                    ppt2flash = new PPT2Flash();//Gettting an instance of PPT2Flash Conversion

                    //set the conversion settings to default powerpoint settings
                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "SetConversionSettings method called ---- " + Environment.NewLine);
                    // Needs ppt2flash to exist because it sets image quality and frame rate on it.
                    // It also updates audioQuality and useNarrations, which the branch below
                    // reads.
                    SetConversionSettings();

                    // Keys are thumbnail sizes written as width,height and must be unique, since
                    // Hashtable.Add throws on a duplicate key. Three sizes are used later: 200,150
                    // images give each slide's slideimage, 180,135 for slide 1 becomes
                    // thumbnail.jpg, and 600,400 images go to the PowerPoint Images folder.
                    Hashtable convertPresentationThumbnailSizes = new Hashtable();

                    presentationThumbnailSuffix = "180,135";
                    convertPresentationThumbnailSizes.Add("200,150", "true");
                    convertPresentationThumbnailSizes.Add(presentationThumbnailSuffix, "false");
                    convertPresentationThumbnailSizes.Add("600,400", "true");
                    convertPresentationThumbnailSizes.Add("120,90", "false");
                    convertPresentationThumbnailSizes.Add("118,88", "false");
                    convertPresentationThumbnailSizes.Add("480,360", "false");
                    // Stays false unless the chosen ConvertPPT2Flash call returns true.
                    bool conversionSuccessfull = false;

                    //attach the slideFlashCreated and slideProcessed events to the delegate
                    ppt2flash.SlideFlashCreatedEvent += new PPT2Flash.SlideFlashCreated(ppt2flash_SlideFlashCreatedEvent);
                    // Both handlers must be attached before ConvertPPT2Flash runs.
                    // SlideFlashCreated moves each finished slide SWF out of the converter folder,
                    // and SlideProcessed records the slide count used by UpdateCustomerInfo.
                    ppt2flash.SlideProcessedEvent += new PPT2Flash.SlideProcessed(ppt2flash_SlideProcessedEvent);

                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "Audio quality is-: " + audioQuality + " ---" + Environment.NewLine);

                    //convert the powerpoint file to flash and display it on the Progress bar of the import status form,when completed copy all the folders and files into the desired folder
                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "Conversion Wrapper method ConvertPowerPointToFlash called ---" + Environment.NewLine);
                    // The audio setting is matched after lowercasing, so "Medium" and "medium"
                    // take the same case. The calls differ only in the two booleans and the
                    // AudioQualitySettings value; each converts the deck copy into the output
                    // PowerPoint folder.
                    if (Common.OFFICE_VERSION == "2007")
                    {
                        if (useNarrations)
                        {
                            switch (audioQuality.ToLower())
                            {
                                case "very low":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.VeryLow, convertPresentationThumbnailSizes);
                                    break;
                                case "medium":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.Medium, convertPresentationThumbnailSizes);
                                    break;
                                case "high":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.High, convertPresentationThumbnailSizes);
                                    break;
                                case "exclude":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, false, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                                // Any unlisted quality text, including an empty one, reaches this
                                // shared case and converts with the Low setting.
                                case "low":
                                default:
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                            }
                        }
                        else
                        {
                            switch (audioQuality.ToLower())
                            {
                                case "very low":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.VeryLow, convertPresentationThumbnailSizes);
                                    break;
                                case "medium":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.Medium, convertPresentationThumbnailSizes);
                                    break;
                                case "high":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.High, convertPresentationThumbnailSizes);
                                    break;
                                case "low":
                                default:
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (useNarrations)
                        {
                            switch (audioQuality.ToLower())
                            {
                                case "very low":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.VeryLow, convertPresentationThumbnailSizes);
                                    break;
                                case "medium":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.Medium, convertPresentationThumbnailSizes);
                                    break;
                                case "high":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.High, convertPresentationThumbnailSizes);
                                    break;
                                case "low":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", true, true, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                                case "exclude":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                            }
                        }
                        else
                        {
                            switch (audioQuality.ToLower())
                            {
                                case "very low":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.VeryLow, convertPresentationThumbnailSizes);
                                    break;
                                case "medium":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.Medium, convertPresentationThumbnailSizes);
                                    break;
                                case "high":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.High, convertPresentationThumbnailSizes);
                                    break;
                                case "low":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                                case "exclude":
                                    conversionSuccessfull = ppt2flash.ConvertPPT2Flash(pptFilePath, outPutPath + "\\" + "PowerPoint", false, true, PPT2Flash.AudioQualitySettings.Low, convertPresentationThumbnailSizes);
                                    break;
                            }
                        }
                    }
                    // Post-processing runs only when the converter reports success. Its working
                    // folder is taken as the directory part of ppt2flash.PresentationFilePath.
                    if (conversionSuccessfull == true)
                    {
                        excepObj.WriteLog(commonFieldsObject.LogFilePath, "Conversion Successful... ---" + Environment.NewLine);
                        // The path is cut at its last backslash, so a file path such as
                        // D:\Out\Deck\PowerPoint\Deck\x.swf yields the folder
                        // D:\Out\Deck\PowerPoint\Deck.
                        DirectoryInfo directory = new DirectoryInfo(ppt2flash.PresentationFilePath.Substring(0, ppt2flash.PresentationFilePath.LastIndexOf("\\")));
                        FileInfo[] fileInfo = directory.GetFiles();
                        // JPG files are skipped here, because slide images are taken from the
                        // Thumbnails subfolder below. Player-side files (slides.xml and the
                        // transition, default and soundembed media) go to the Slides folder.
                        // Everything else goes to the PowerPoint folder, which is where
                        // UpdateXMLFile and AddNewTagsToInnerXml look for PresentationInfo.xml.
                        for (int i = 0; i < fileInfo.Length; i++)
                        {
                            // Name tests are case-insensitive because each name is lowercased
                            // first; the first matching rule decides the target.
                            if (!fileInfo[i].Name.ToLower().EndsWith(".jpg"))
                            {
                                if (fileInfo[i].Name.Trim().ToLower() == "slides.xml")
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else if (fileInfo[i].Name.ToLower().EndsWith(".swf") && fileInfo[i].Name.ToLower().StartsWith("transition"))
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else if (fileInfo[i].Name.ToLower().EndsWith(".wav") && fileInfo[i].Name.ToLower().StartsWith("transition"))
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else if (fileInfo[i].Name.ToLower().EndsWith(".swf") && fileInfo[i].Name.ToLower().StartsWith("default"))
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else if (fileInfo[i].Name.ToLower().EndsWith(".swf") && fileInfo[i].Name.ToLower().StartsWith("soundembed"))
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else if (fileInfo[i].Name.ToLower().EndsWith(".wav") && fileInfo[i].Name.ToLower().StartsWith("soundembed"))
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else if (fileInfo[i].Name.ToLower().EndsWith(".mp3") && fileInfo[i].Name.ToLower().StartsWith("soundembed"))
                                {
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Slides\\" + fileInfo[i].Name, true);
                                }
                                else
                                {
                                    // Copies overwrite existing files of the same name in the
                                    // target folder.
                                    File.Copy(fileInfo[i].FullName, outPutPath + "\\PowerPoint\\" + fileInfo[i].Name, true);
                                }
                            }
                        }
                        excepObj.WriteLog(commonFieldsObject.LogFilePath, "Files copied from the conversion folder---" + Environment.NewLine);
                        // Thumbnails are read from a Thumbnails subfolder of the converter's
                        // working folder.
                        directory = new DirectoryInfo(ppt2flash.PresentationFilePath.Substring(0, ppt2flash.PresentationFilePath.LastIndexOf("\\")) + "\\" + "Thumbnails");

                        //create a "Images" folder inside outputpath then delete ppt thumbnails
                        try
                        { Directory.CreateDirectory(outPutPath + "\\PowerPoint\\" + "Images"); }
                        catch { }
                        // Images with 600,400 in their name go to PowerPoint\Images. Every other
                        // size goes to the player Images folder, where UpdateXMLFile looks for the
                        // 200,150 slide images and the 180,135 image of slide 1.
                        fileInfo = directory.GetFiles();
                        for (int i = 0; i < fileInfo.Length; i++)
                        {
                            if (fileInfo[i].Name.Contains("600,400"))
                            {
                                File.Copy(fileInfo[i].FullName, outPutPath + "\\PowerPoint\\" + "Images" + "\\" + fileInfo[i].Name, true);
                            }
                            else
                            {
                                File.Copy(fileInfo[i].FullName, outPutPath + "\\aP Lite Flash\\Images\\" + fileInfo[i].Name, true);
                            }
                        }
                        excepObj.WriteLog(commonFieldsObject.LogFilePath, "Thumbnails for authorSTREAM copied---" + Environment.NewLine);
                        // Copies the shared default player files into the player folder; which
                        // files those are is decided by Common.
                        commonFieldsObject.CopyDefaultFiles(outPutPath + "\\aP Lite Flash");
                        // The converter's working folder is removed once its files are copied. A
                        // failure to delete leaves it in place without stopping the import.
                        try
                        { Directory.Delete(ppt2flash.PresentationFilePath.Substring(0, ppt2flash.PresentationFilePath.LastIndexOf("\\")), true); }
                        catch { }

                        excepObj.WriteLog(commonFieldsObject.LogFilePath, "UpdateXMLFile method called---" + Environment.NewLine);
                        // Runs after all copies, since it reads PresentationInfo.xml from the
                        // PowerPoint folder and slide images from the player Images folder. Its
                        // exceptions are rethrown and end in Failed.
                        UpdateXMLFile();

                        // Must follow UpdateXMLFile, which sets the hasAudio, autoNavigate and
                        // hasAnimations strings that this step parses.
                        UpdateCustomerInfo();

                        ConversionCompleteEvent("Complete");
                        excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint file imported successfully---" + Environment.NewLine);
                    }
                    else
                    {
                        // A false result from the converter ends the run here; the working folder
                        // and output tree are left as they are.
                        excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint import failed---" + Environment.NewLine);
                        ConversionCompleteEvent("Failed");
                    }
                }
                else
                {
                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint import failed---" + Environment.NewLine);
                    ConversionCompleteEvent("PowerPoint file path is incorrect.");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Aborting the import thread lands here. The runtime raises ThreadAbortException
                // again at the end of this block, so the thread still ends after the event is
                // raised.
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint import cancelled---" + Environment.NewLine);
                ConversionCompleteEvent("Cancelled");

            }
            catch (RensaLioException rensalioExceptionObject)
            {
                // Errors raised while cancelImport is set are treated as the result of the cancel
                // request. The flag is cleared so the next import on this instance starts
                // uncancelled.
                if (cancelImport)
                {
                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint import cancelled---" + Environment.NewLine);
                    ConversionCompleteEvent("Cancelled");
                    cancelImport = false;
                }
                else
                {
                    // Helpers wrap unexpected exceptions into excepObj, so most failures arrive
                    // here with the original message and details in its fields.
                    excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint import failed---" + Environment.NewLine + rensalioExceptionObject.ToString());
                    ConversionCompleteEvent("Failed");
                }
            }
            catch (Exception exp)
            {
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "PowerPoint import failed---" + Environment.NewLine + exp.ToString());
                ConversionCompleteEvent("Failed");
            }
        }

        /// <summary>
        /// After a succesfull import update the customer information, see which Presentation sizes have been updated and hoe many time planning is important, etc
        /// </summary>
        private void UpdateCustomerInfo()
        {
            // Any failure, from a missing attribute to an unreadable file, is swallowed, so the
            // statistics cannot stop an import. The file is changed only when it already exists.
            XmlDocument customerInformationXml = null;
            try
            {
                // The statistics file is under the user's Personal folder, not the output folder,
                // so it accumulates across all imports.
                string presentationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\authorGEN Projects\\Settings" + "\\liteinfo.xml";

                if (File.Exists(presentationPath))
                {
                    customerInformationXml = new XmlDocument();
                    customerInformationXml.Load(presentationPath);

                    // Selecting "presentation" from the document gives the root element; its count
                    // attribute is increased by one per successful import.
                    XmlNode presentationCountNode = customerInformationXml.SelectSingleNode("presentation");
                    if (presentationCountNode != null)
                    {
                        // A missing or non-numeric attribute throws here, and through the empty
                        // catch it abandons all later counters and the save.
                        int count = Convert.ToInt32(presentationCountNode.Attributes["count"].Value) + 1;
                        presentationCountNode.Attributes["count"].Value = count.ToString();
                    }


                    presentationCountNode = customerInformationXml.SelectSingleNode("presentation/pptsize");
                    if (presentationCountNode != null)
                    {
                        // Example: a 750000-byte deck fails the first test and passes the second,
                        // so medium is increased. Exactly 2000000 bytes goes to veryhigh.
                        if (powerPointSize < 500000) // value is in bytes, this is 0.5 MB
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["low"].Value) + 1;
                            presentationCountNode.Attributes["low"].Value = count.ToString();
                        }
                        else if (powerPointSize < 1000000) // value is in bytes, this is 1 MB
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["medium"].Value) + 1;
                            presentationCountNode.Attributes["medium"].Value = count.ToString();
                        }
                        else if (powerPointSize < 2000000) // value is in bytes, this is 2 MB
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["high"].Value) + 1;
                            presentationCountNode.Attributes["high"].Value = count.ToString();
                        }
                        else
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["veryhigh"].Value) + 1;
                            presentationCountNode.Attributes["veryhigh"].Value = count.ToString();
                        }
                    }

                    presentationCountNode = customerInformationXml.SelectSingleNode("presentation/slides");
                    if (presentationCountNode != null)
                    {
                        // Example: 25 slides increases medium, and 60 or more increases veryhigh.
                        // slidesInPresentation is 0 if the converter never reported progress,
                        // which counts as low.
                        if (slidesInPresentation < 10)
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["low"].Value) + 1;
                            presentationCountNode.Attributes["low"].Value = count.ToString();
                        }
                        else if (slidesInPresentation < 30)
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["medium"].Value) + 1;
                            presentationCountNode.Attributes["medium"].Value = count.ToString();
                        }
                        else if (slidesInPresentation < 60)
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["high"].Value) + 1;
                            presentationCountNode.Attributes["high"].Value = count.ToString();
                        }
                        else
                        {
                            int count = Convert.ToInt32(presentationCountNode.Attributes["veryhigh"].Value) + 1;
                            presentationCountNode.Attributes["veryhigh"].Value = count.ToString();
                        }
                    }

                    // Convert.ToBoolean accepts the "true"/"false" strings set by UpdateXMLFile
                    // regardless of case. autoNavigate is true when clicks do not advance the
                    // slides.
                    if (Convert.ToBoolean(autoNavigate))
                    {
                        presentationCountNode = customerInformationXml.SelectSingleNode("presentation/powerpoint/rehearsed");
                        if (presentationCountNode != null)
                        {
                            // These three counters are element text rather than attributes;
                            // whitespace is trimmed before parsing.
                            int count = Convert.ToInt32(presentationCountNode.InnerText.Trim()) + 1;
                            presentationCountNode.InnerText = count.ToString().Trim();
                        }
                    }

                    if (Convert.ToBoolean(hasAnimations))
                    {
                        presentationCountNode = customerInformationXml.SelectSingleNode("presentation/powerpoint/withanimations");
                        if (presentationCountNode != null)
                        {
                            int count = Convert.ToInt32(presentationCountNode.InnerText.Trim()) + 1;
                            presentationCountNode.InnerText = count.ToString().Trim();
                        }
                    }

                    if (Convert.ToBoolean(hasAudio))
                    {
                        presentationCountNode = customerInformationXml.SelectSingleNode("presentation/powerpoint/withaudio");
                        if (presentationCountNode != null)
                        {
                            int count = Convert.ToInt32(presentationCountNode.InnerText.Trim()) + 1;
                            presentationCountNode.InnerText = count.ToString().Trim();
                        }
                    }
                    // Reached only when every counter update above succeeded, so a failure leaves
                    // the file unchanged.
                    customerInformationXml.Save(presentationPath);
                }
            }
            catch { }
            finally { customerInformationXml = null; }
        }

        private void UpdateXMLFile()
        {
            // Fills authorPresentation.xml from PresentationInfo.xml: reads the properties into
            // fields, rebuilds each slide as text in presentationInfo, swaps that text into the
            // slides element and writes the properties back. AddNewTagsToInnerXml then appends
            // media tags. Any exception is logged and rethrown, so StartConversion reports Failed.
            XmlDocument presentationInfoXml = null;
            try
            {

                ///for new tags in PlayerInfo.xml via PowerPointInfo.xml
                presentationInfoXml = new XmlDocument();
                // PresentationInfo.xml is looked for in the output PowerPoint folder, where
                // StartConversion put the converter's non-image files.
                presentationInfoXml.Load(outPutPath + "\\PowerPoint" + "\\PresentationInfo.xml");

                ///for default values of slide xml given by flash converter
                string sdkVersion = "";
                string release = "";
                string createIPod = "";
                string soundAcrossSlides = "";
                string defaultURL = "";
                // Each property is optional: a missing node leaves the matching field at its
                // default or previous value.
                XmlNode presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/audio");
                if (presentationInfoNode != null)
                {
                    // Only the exact text "on", after lowercasing and trimming, marks the deck as
                    // having audio.
                    audio = presentationInfoNode.InnerText.ToLower().Trim();
                    if (audio == "on")
                        hasAudio = "true";
                    else
                        hasAudio = "false";
                }
                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/navigationonclick");
                if (presentationInfoNode != null)
                {
                    // autoNavigate is the inverse: a deck whose navigationonclick is false is
                    // recorded as auto-navigating.
                    navigateOnClick = presentationInfoNode.InnerText.ToLower().Trim();
                    if (navigateOnClick == "false")
                        autoNavigate = "true";
                    else
                        autoNavigate = "false";
                }
                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/animations");
                if (presentationInfoNode != null)
                {
                    // Any value other than "false", including empty text, counts as having
                    // animations; transitions below follow the same rule.
                    if (presentationInfoNode.InnerText.ToLower().Trim() == "false")
                        hasAnimations = "false";
                    else
                        hasAnimations = "true";
                }
                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/transitions");
                if (presentationInfoNode != null)
                {
                    if (presentationInfoNode.InnerText.ToLower().Trim() == "false")
                        hasTransitions = "false";
                    else
                        hasTransitions = "true";
                }
                // The sdkversion, release, createipod, soundacrossslides and defaulturl values are
                // read only to be copied unchanged into the output properties, except defaulturl,
                // which gets a prefix.
                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/sdkversion");
                if (presentationInfoNode != null)
                {
                    sdkVersion = presentationInfoNode.InnerText.Trim();
                }

                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/release");
                if (presentationInfoNode != null)
                {
                    release = presentationInfoNode.InnerText.Trim();
                }

                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/createipod");
                if (presentationInfoNode != null)
                {
                    createIPod = presentationInfoNode.InnerText.Trim();
                }

                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/soundacrossslides");
                if (presentationInfoNode != null)
                {
                    soundAcrossSlides = presentationInfoNode.InnerText.Trim();
                }

                presentationInfoNode = presentationInfoXml.SelectSingleNode("presentation/properties/defaulturl");
                if (presentationInfoNode != null)
                {
                    defaultURL = presentationInfoNode.InnerText.Trim();
                }

                // Slides are written in document order, which AddNewTagsToInnerXml relies on when
                // it pairs slides by position.
                XmlNodeList presentationInfoSlidesXml = presentationInfoXml.SelectNodes("presentation/slides/slide");
                // Clears the skeleton text InitializeXML left in the builder, so from here on it
                // holds only slide elements.
                presentationInfo.Remove(0, presentationInfo.Length);
                string keywords = "";
                string oldStr = "";
                // Sum of the per-slide durations, each already rounded to whole milliseconds.
                long totalTimeInMilliSeconds = 0;
                foreach (XmlNode singleSlideXml in presentationInfoSlidesXml)
                {
                    #region Initializing variables

                    // The title, slidenotes and slidetext children are required. A slide without
                    // one throws, which aborts the whole update and the import.
                    string slideTitle = singleSlideXml.SelectSingleNode("title").InnerText;
                    string slideNotes = singleSlideXml.SelectSingleNode("slidenotes").InnerText;
                    string slideText = singleSlideXml.SelectSingleNode("slidetext").InnerText;

                    #endregion

                    #region Add the first non-empty slide title to the slide search string
                    // Default titles of the form Slide N are skipped: for index 3, "Slide 3"
                    // lowercased without spaces is "slide3", which matches. Other titles are added
                    // once per run of equal titles. Agenda, Agenda adds Agenda once, but Agenda,
                    // Intro, Agenda adds it twice.
                    if (slideTitle.ToLower().Replace(" ", "") != "slide" + singleSlideXml.Attributes["index"].Value)
                    {
                        // Vertical-tab characters (\x0B) are removed before titles are compared or
                        // stored. Titles, notes and slide text written below get the same cleanup.
                        if (oldStr != slideTitle.Trim().Replace("\x0B", ""))
                        {
                            if (keywords != "")
                                keywords += "," + slideTitle.Trim().Replace("\x0B", "");
                            else
                                keywords = slideTitle.Trim().Replace("\x0B", "");
                        }
                        oldStr = slideTitle.Trim().Replace("\x0B", "");
                    }
                    #endregion

                    #region Start writing the file/appending information
                    // The index attribute and the transition, width and height children are
                    // required, and their text is copied as it stands.
                    presentationInfo.Append("<slide id=\"" + singleSlideXml.Attributes["index"].Value + "\">" + "\r\n");
                    presentationInfo.Append("<transition>" + singleSlideXml.SelectSingleNode("transition").InnerText.Trim() + "</transition>" + "\r\n");
                    presentationInfo.Append("<width>" + singleSlideXml.SelectSingleNode("width").InnerText.Trim() + "</width>" + "\r\n");
                    presentationInfo.Append("<height>" + singleSlideXml.SelectSingleNode("height").InnerText.Trim() + "</height>" + "\r\n");

                    // transitionurl is written only when the source slide has one. A non-empty URL
                    // gets the Slides/ prefix to match where StartConversion copied transition
                    // files, and a non-empty looptillnext attribute is kept.
                    if (singleSlideXml.SelectSingleNode("transitionurl") != null)
                    {
                        if (singleSlideXml.SelectSingleNode("transitionurl").InnerText.Trim() != "")
                        {
                            string loopTillNext = "";
                            if (singleSlideXml.SelectSingleNode("transitionurl").Attributes["looptillnext"] != null)
                            {
                                loopTillNext = singleSlideXml.SelectSingleNode("transitionurl").Attributes["looptillnext"].Value;
                            }
                            if (loopTillNext != "")
                            {
                                presentationInfo.Append("<transitionurl" + " looptillnext=\"" + loopTillNext + "\">" + "Slides/" + singleSlideXml.SelectSingleNode("transitionurl").InnerText.Trim() + "</transitionurl>" + "\r\n");
                            }
                            else
                                presentationInfo.Append("<transitionurl>" + "Slides/" + singleSlideXml.SelectSingleNode("transitionurl").InnerText.Trim() + "</transitionurl>" + "\r\n");
                        }
                        else
                            presentationInfo.Append("<transitionurl></transitionurl>" + "\r\n");
                    }

                    // embeddedsound and slidenavigation are copied as they stand, attributes and
                    // children included.
                    if (singleSlideXml.SelectSingleNode("embeddedsound") != null)
                        presentationInfo.Append(singleSlideXml.SelectSingleNode("embeddedsound").OuterXml.ToString() + "\r\n");
                    if (singleSlideXml.SelectSingleNode("soundacrossslides") != null)
                    {
                        // When soundacrossslides exists its load attribute is required. Each
                        // embeddedurl child is written with the Slides/ prefix.
                        presentationInfo.Append("<soundacrossslides" + " load=\"" + singleSlideXml.SelectSingleNode("soundacrossslides").Attributes["load"].Value + "\">" + "\r\n");
                        XmlNodeList embeddedUrlNodeList = singleSlideXml.SelectSingleNode("soundacrossslides").SelectNodes("embeddedurl");
                        foreach (XmlNode embeddedUrlNode in embeddedUrlNodeList)
                        {
                            embeddedUrlNode.InnerText = "Slides/" + embeddedUrlNode.InnerText;
                            presentationInfo.Append(embeddedUrlNode.OuterXml + "\r\n");
                            embeddedUrlNode.InnerText = embeddedUrlNode.InnerText;
                        }
                        presentationInfo.Append("</soundacrossslides>" + "\r\n");
                    }

                    if (singleSlideXml.SelectSingleNode("slidenavigation") != null)
                        presentationInfo.Append(singleSlideXml.SelectSingleNode("slidenavigation").OuterXml.ToString() + "\r\n");
                    // Only the file name is kept from fileurl: C:\x\slide3.swf becomes slide3.swf,
                    // the name SlideFlashCreated used in the Slides folder.
                    string fileURL = singleSlideXml.SelectSingleNode("fileurl").InnerText.Trim();
                    fileURL = fileURL.Substring(fileURL.LastIndexOf("\\") + 1);
                    presentationInfo.Append("<fileurl>" + "Slides/" + fileURL + "</fileurl>" + "\r\n");
                    Bitmap bitmapSlideImage = null;
                    // Derives the 200,150 image name by inserting the size before the last dot:
                    // slide3.swf becomes slide3.jpg and then slide3_200,150.jpg. The name is
                    // lowercased first.
                    string slideimagepath = fileURL.ToLower().Replace(".swf", ".jpg");
                    slideimagepath = slideimagepath.Insert(slideimagepath.LastIndexOf("."), "_200,150");

                    // When that image exists, its pixel size is read and recorded on slideimage.
                    // Without it, the slide gets no slideimage element.
                    if (File.Exists(outPutPath + "\\aP Lite Flash\\Images\\" + slideimagepath))
                    {
                        FileStream slideImageFile = File.OpenRead(outPutPath + "\\aP Lite Flash\\Images\\" + slideimagepath);
                        bitmapSlideImage = new Bitmap(slideImageFile);
                        presentationInfo.Append("<slideimage height =\"" + Convert.ToString(bitmapSlideImage.Height) + "\" width=\"" + Convert.ToString(bitmapSlideImage.Width) + "\">" + "Images/" + slideimagepath + "</slideimage>" + "\r\n");
                        // The bitmap is disposed and its stream closed before the next slide,
                        // releasing the image file.
                        bitmapSlideImage.Dispose();
                        slideImageFile.Close();
                    }
                    presentationInfo.Append("<title><![CDATA[" + slideTitle.Trim().Replace("\x0B", "") + "]]></title>" + "\r\n");
                    // With speaker notes turned off, the notes element is still written, only
                    // empty.
                    if (showSpeakerNotesInOutput)
                    {
                        presentationInfo.Append("<notes><![CDATA[" + slideNotes.Replace("\x0B", "") + "]]></notes>" + "\r\n");
                    }
                    else
                    {
                        presentationInfo.Append("<notes><![CDATA[" + "]]></notes>" + "\r\n");
                    }
                    presentationInfo.Append("<slidetext><![CDATA[" + slideText.Replace("\x0B", "") + "]]></slidetext>" + "\r\n");

                    //animations converted
                    if (singleSlideXml.SelectSingleNode("animations") != null)
                    {
                        presentationInfo.Append("<animations>" + "\r\n");
                        presentationInfo.Append(singleSlideXml.SelectSingleNode("animations").InnerXml.Trim() + "\r\n");
                        presentationInfo.Append("</animations>" + "\r\n");
                    }

                    // waitforuser is written as false for every slide.
                    presentationInfo.Append("<waitforuser>" + "false" + "</waitforuser>" + "\r\n");
                    presentationInfo.Append("<totalframes>" + singleSlideXml.SelectSingleNode("totalframes").InnerText.Trim() + "</totalframes>" + "\r\n");
                    // Duration comes from frames and frame rate: 150 frames at 20 fps is 7.5 s,
                    // stored as 7500 ms and shown as 00:00:07. totalframes must exist and parse as
                    // a number.
                    long milliSeconds = Convert.ToInt64((Convert.ToDouble(singleSlideXml.SelectSingleNode("totalframes").InnerText.Trim()) / Convert.ToDouble(frameRate)) * 1000);
                    totalTimeInMilliSeconds = totalTimeInMilliSeconds + milliSeconds;
                    presentationInfo.Append("<time>" + ConvertMilliSecondsToString(milliSeconds).ToString() + "</time>" + "\r\n");
                    presentationInfo.Append("</slide>");
                    #endregion
                }
                totalTime = ConvertMilliSecondsToString(totalTimeInMilliSeconds);
                // Sends a comma-separated summary such as true,false,true,00:03:25 to the Import
                // form.
                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "presentationinfo", hasAudio + "," + autoNavigate + "," + hasAnimations + "," + totalTime);

                // The same XmlDocument is reloaded with the skeleton written by InitializeXML.
                // AddNewTagsToInnerXml reads PresentationInfo.xml again on its own.
                presentationInfoXml.Load(outPutPath + "\\aP Lite Flash\\Data\\authorPresentation.xml");

                XmlNode presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/slides");
                // Replaces the content of the slides element with the collected text. That text
                // must parse as XML, or this throws and the update fails.
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerXml = presentationInfo.ToString();

                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/audio");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = audio;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/navigationonclick");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = navigateOnClick;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/animations");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = hasAnimations;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/transitions");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = hasTransitions;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/sdkversion");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = sdkVersion;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/release");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = release;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/createipod");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = createIPod;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/soundacrossslides");
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = soundAcrossSlides;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/defaulturl");
                // Only defaulturl gets the Slides/ prefix; the other copied properties are written
                // as read.
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = "Slides/" + defaultURL;//remember the playerinfo has a path of 'Slides/' to the entire file transition,swf etc
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/presentationkeywords");
                if (presentationInfoNodeXml == null)
                {
                    presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/presentationkeywords");
                }
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = keywords;
                // The lowercase element name is tried first, then the camelCase variant, and
                // whichever exists is written. Later properties use the same lookup.
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/imagequality");
                if (presentationInfoNodeXml == null)
                {
                    presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/imageQuality"); // added because little bit of incositency in our code base
                }
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = imageQuality.ToString();
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/audioquality");
                if (presentationInfoNodeXml == null)
                {
                    presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/audioQuality"); // added because little bit of incositency in our code base
                }
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = audioQuality;
                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/showslidenotesinoutput");
                // bool.ToString gives True or False with a capital letter; usenarrations below is
                // written the same way.
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = showSpeakerNotesInOutput.ToString();

                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/presentationtitle");
                if (presentationInfoNodeXml == null)
                {
                    presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/presentationTitle"); // added because little bit of incositency in our code base
                }
                // The presentationtitle property receives the folder name, not the value set
                // through PresentationTitle.
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = presentationFolderName;

                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/powerpointfile");
                if (presentationInfoNodeXml == null)
                {
                    presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/powerpointFile"); // added because little bit of incositency in our code base
                }
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = powerPointFileName;

                presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/usenarrations");
                if (presentationInfoNodeXml == null)
                {
                    presentationInfoNodeXml = presentationInfoXml.SelectSingleNode("presentation/properties/useNarrations"); // added because little bit of incositency in our code base
                }
                if (presentationInfoNodeXml != null)
                    presentationInfoNodeXml.InnerText = useNarrations.ToString();

                // Saved before AddNewTagsToInnerXml, which reloads this file from disk and would
                // otherwise miss the changes above.
                presentationInfoXml.Save(outPutPath + "\\aP Lite Flash\\Data\\authorPresentation.xml");

                //to convert the new tags into the Inner Xml of authorPresentation.xml
                AddNewTagsToInnerXml();

                ///For the new thumbnail from the slide 1.
                if (File.Exists(outPutPath + "\\aP Lite Flash\\Images\\slide1_" + presentationThumbnailSuffix + ".jpg"))
                {
                    // Copies slide 1's 180,135 image to thumbnail.jpg. If no such image was
                    // produced, no thumbnail is made and no error is raised.
                    File.Copy(outPutPath + "\\aP Lite Flash\\Images\\slide1_" + presentationThumbnailSuffix + ".jpg", outPutPath + "\\aP Lite Flash\\Images\\" + "thumbnail.jpg", true);
                }
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "UpdateXMLFile method completed successfully---" + Environment.NewLine);
            }
            catch (Exception ex)
            {
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "UpdateXMLFile method failed with the Error Message :-" + ex.ToString() + "---" + Environment.NewLine);
                // Rethrown after logging, so StartConversion's general handler reports Failed.
                throw;
            }
            finally { presentationInfoXml = null; }
        }

        private void SetConversionSettings()
        {
            // Applies the stored defaults to both this object and the converter; an empty setting
            // keeps the field's default.
            Common.PresentationSettings presentationSettings = commonFieldsObject.GetDefaultSettings(false);
            if (presentationSettings.imagequality.Length > 0)
            {
                // Example: a stored image quality of "7" sends 70 to the converter and records 7
                // for the imagequality property. An empty setting sends 90 from the default 9, and
                // non-numeric text throws FormatException.
                ppt2flash.SetImageQuality = (Convert.ToInt32(presentationSettings.imagequality) * 10);
                imageQuality = Convert.ToInt32(presentationSettings.imagequality);
            }
            else
            {
                ppt2flash.SetImageQuality = (imageQuality * 10);
            }
            if (presentationSettings.audioquality.Length > 0)
            {
                // The text is kept as stored; StartConversion lowercases it only when choosing the
                // converter's audio setting.
                audioQuality = presentationSettings.audioquality;
            }

            //usenarrations
            if (presentationSettings.usenarrations.Length > 0 && (presentationSettings.usenarrations.ToLower() == "yes"))
            {
                // Only the text "yes", in any case, enables narrations; empty or other text
                // disables them. Speaker notes follow the same rule below.
                useNarrations = true;
            }
            else
            {
                useNarrations = false;
            }
            //showSpeakerNotes
            if (presentationSettings.showspeakernotes.Length > 0 && (presentationSettings.showspeakernotes.ToLower() == "yes"))
            {
                showSpeakerNotesInOutput = true;
            }
            else
            {
                showSpeakerNotesInOutput = false;
            }

            // The same frame rate UpdateXMLFile divides by when it turns frame counts into times.
            ppt2flash.FrameRate = frameRate;
            excepObj.WriteLog(commonFieldsObject.LogFilePath, "SetConversionSettings method completed ---- " + Environment.NewLine);
        }

        /// <summary>
        /// Progress callback from the converter: it stores the total slide count and forwards the
        /// message and a capped percentage. Example: slide 3 of 8 gives 37, since 3/8*100 = 37.5 is
        /// truncated.
        /// </summary>
        private void ppt2flash_SlideProcessedEvent(double currentslide, double totalslides, string msg)
        {
            try
            {
                if (AccessImportObject != null)
                {
                    // Overwritten on every callback, so it holds the total from the last report
                    // when UpdateCustomerInfo reads it.
                    slidesInPresentation = totalslides;
                    AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "statusBar", msg);
                    // A current slide of 0 updates only the status text, not the progress bar.
                    if (currentslide > 0)
                    {
                        AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "progressBar", Convert.ToString(Math.Min(100, (int)((currentslide / totalslides) * 100))));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs when the converter finishes a slide SWF. The file is moved from the converter
        /// subfolder, named after the presentation folder, into the player Slides folder with a
        /// lowercase prefix, so slide5.swf or Slide5.swf both end up as Slides\slide5.swf.
        /// </summary>
        private void ppt2flash_SlideFlashCreatedEvent(double currentslide, double totalslides)
        {
            // The slide number is truncated to an int for the file name. If neither casing exists,
            // nothing is moved but progress is still reported.
            if (File.Exists(outPutPath + "\\" + "PowerPoint" + "\\" + presentationFolderName + "\\" + "slide" + (int)currentslide + ".swf"))
            {
                //copy all slides to outputpath
                string currentSlide1 = outPutPath + "\\" + "PowerPoint" + "\\" + presentationFolderName + "\\" + "slide" + (int)currentslide + ".swf";
                File.Copy(currentSlide1, outPutPath + "\\aP Lite Flash\\Slides\\" + "slide" + (int)currentslide + ".swf", true);
                // The source is deleted only after the copy succeeds; a failed copy throws before
                // the delete.
                File.Delete(outPutPath + "\\" + "PowerPoint" + "\\" + presentationFolderName + "\\" + "slide" + (int)currentslide + ".swf");
            }
            else if (File.Exists(outPutPath + "\\" + "PowerPoint" + "\\" + presentationFolderName + "\\" + "Slide" + (int)currentslide + ".swf"))
            {
                //copy all slides to outputpath
                string currentSlide1 = outPutPath + "\\" + "PowerPoint" + "\\" + presentationFolderName + "\\" + "Slide" + (int)currentslide + ".swf";
                File.Copy(currentSlide1, outPutPath + "\\aP Lite Flash\\Slides\\" + "slide" + (int)currentslide + ".swf", true);
                File.Delete(outPutPath + "\\" + "PowerPoint" + "\\" + presentationFolderName + "\\" + "Slide" + (int)currentslide + ".swf");
            }

            AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "statusBar", "Publishing Slide " + currentslide + " to flash of " + totalslides);
            // Capped at 100 in case currentslide exceeds totalslides.
            AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "progressBar", Convert.ToString(Math.Min(100, (int)((currentslide / totalslides) * 100))));
        }

        /// <summary>
        /// Writes the skeleton authorPresentation.xml with empty properties and an empty slides
        /// element; UpdateXMLFile later reloads it and fills those nodes. It needs the Data folder
        /// created by CreateProjectFolders.
        /// </summary>
        private void InitializeXML()
        {
            try
            {
                Common.PresentationSettings presentationSettings = commonFieldsObject.GetDefaultSettings(false);
                // Template colour and layout are the only properties filled from stored data here;
                // the settings read on the line above are not used further in this method.
                Common.PresentationTemplate presentationTemplate = commonFieldsObject.GetDefaultTemplateInfo();

                presentationInfo = new StringBuilder();
                presentationInfo.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" + "\r\n");
                presentationInfo.Append("<presentation>" + "\r\n");
                presentationInfo.Append("<properties>" + "\r\n");
                // The title is wrapped in CDATA. creationdate is DateTime.Now in the current
                // culture's default text format.
                presentationInfo.Append("<title><![CDATA[" + presentationTitle + "]]></title>" + "\r\n");
                presentationInfo.Append("<creationdate>" + DateTime.Now + "</creationdate>" + "\r\n");
                presentationInfo.Append("<audio></audio>" + "\r\n");
                presentationInfo.Append("<navigationonclick></navigationonclick>" + "\r\n");
                presentationInfo.Append("<animations></animations>" + "\r\n");
                presentationInfo.Append("<transitions></transitions>" + "\r\n");
                presentationInfo.Append("<sdkversion></sdkversion>" + "\r\n");
                presentationInfo.Append("<release></release>" + "\r\n");
                presentationInfo.Append("<soundacrossslides></soundacrossslides>" + "\r\n");
                presentationInfo.Append("<defaulturl></defaulturl>" + "\r\n");
                presentationInfo.Append("<video></video>");
                // Some elements are appended without a line break; the text is still valid XML, so
                // this only affects layout.
                presentationInfo.Append("<templatecolor>" + presentationTemplate.color + "</templatecolor>");
                presentationInfo.Append("<layout>" + presentationTemplate.layout + "</layout>");

                presentationInfo.Append("<presentertitle><![CDATA[]]></presentertitle>");
                presentationInfo.Append("<presentername><![CDATA[]]></presentername>");
                presentationInfo.Append("<presentercompany><![CDATA[]]></presentercompany>");
                presentationInfo.Append("<presenteremail><![CDATA[]]></presenteremail>");

                presentationInfo.Append("<presentationtitle><![CDATA[]]></presentationtitle>" + "\r\n");
                presentationInfo.Append("<powerpointfile><![CDATA[]]></powerpointfile>" + "\r\n");
                presentationInfo.Append("<presentationdescription><![CDATA[]]></presentationdescription>");
                presentationInfo.Append("<presentationkeywords><![CDATA[]]></presentationkeywords>");
                presentationInfo.Append("<audioquality><![CDATA[]]></audioquality>");
                presentationInfo.Append("<imagequality><![CDATA[]]></imagequality>");
                presentationInfo.Append("<showslidenotesinoutput></showslidenotesinoutput>");
                presentationInfo.Append("<usenarrations></usenarrations>");
                presentationInfo.Append("</properties>" + "\r\n");
                presentationInfo.Append("<slides>" + "\r\n");
                presentationInfo.Append("</slides>" + "\r\n");
                presentationInfo.Append("</presentation>");
                // presentationInfo keeps this text after the write; UpdateXMLFile clears it before
                // use.
                WritePlayerInfoFile(presentationInfo.ToString());
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "InitializeXML completed ---- " + Environment.NewLine);

            }
            catch (RensaLioException excep)
            {
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "InitializeXML failed with the errorMessage" + excep.ToString() + " ---- " + Environment.NewLine);
                // Already wrapped exceptions pass through after logging. Thread aborts pass
                // through unchanged, and anything else is copied into the shared excepObj and
                // thrown as that.
                throw;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // The message and full text of the original exception are kept on excepObj.
                // Because excepObj is a single shared instance, a later failure overwrites these
                // fields.
                excepObj.CustomisedMessage = ex.Message;
                excepObj.Description = ex.ToString();
                excepObj.SetExceptionType = RensaLioException.ExceptionType.ApplicationException;
                throw excepObj;
            }
        }

        //This method writes the player information of a given presentation to an XML file
        private void WritePlayerInfoFile(string contentToWrite)
        {
            FileStream outFile = null;
            StreamWriter apDataStreamStreamWriter = null;
            string xmlFile = "";
            // Always the Data file under the current outPutPath, so outPutPath must already
            // include the presentation folder.
            xmlFile = outPutPath + "\\aP Lite Flash\\Data\\authorPresentation.xml";

            try
            {
                // FileMode.Create replaces any existing file, and FileShare.None blocks other
                // opens while writing. Encoding.UTF8 writes a byte order mark before the text.
                outFile = new FileStream(xmlFile, FileMode.Create, FileAccess.Write, FileShare.None);
                apDataStreamStreamWriter = new StreamWriter(outFile, Encoding.UTF8);
                apDataStreamStreamWriter.Write(contentToWrite);
            }
            catch (Exception ex)
            {
                excepObj.CustomisedMessage = ex.Message;
                excepObj.Description = ex.ToString();
                excepObj.SetExceptionType = RensaLioException.ExceptionType.ApplicationException;
                throw excepObj;
            }
            finally
            {
                // Closing the writer flushes buffered text. This happens in finally, so the file
                // is released even when the write fails.
                if (apDataStreamStreamWriter != null)
                {
                    apDataStreamStreamWriter.Close();
                    apDataStreamStreamWriter = null;
                }
                if (outFile != null)
                {
                    outFile.Close();
                    outFile = null;
                }
            }
        }

        private String ConvertMilliSecondsToString(long milliSeconds)
        {
            try
            {
                // Builds hh:mm:ss from the millisecond count, padding one-digit parts with a zero.
                // Example: 3725000 ms is 1 h 2 min 5 s, giving 01:02:05. Milliseconds are dropped,
                // and Hours is the hour-of-day part (0 to 23), so 25 hours shows as 01.
                TimeSpan duration = new TimeSpan(0, 0, 0, 0, (int)milliSeconds);

                string hours = duration.Hours.ToString();
                string minutes = duration.Minutes.ToString();
                string seconds = duration.Seconds.ToString();
                string milliseconds = duration.Milliseconds.ToString();

                if (hours.Length == 1)
                {
                    hours = "0" + hours;
                }
                if (minutes.Length == 1)
                {
                    minutes = "0" + minutes;
                }
                if (seconds.Length == 1)
                {
                    seconds = "0" + seconds;
                }
                return hours + ":" + minutes + ":" + seconds;
            }
            catch (Exception ex)
            {
                // Format failures are wrapped into the shared excepObj, the same way as in
                // InitializeXML.
                excepObj.CustomisedMessage = ex.Message;
                excepObj.Description = ex.ToString();
                excepObj.SetExceptionType = RensaLioException.ExceptionType.ApplicationException;
                throw excepObj;
            }
        }

        private bool CreateProjectFolders()
        {
            // Decides whether the output folder may be (re)created, using the answer stored in
            // messageResponse; a folder that does not exist is simply created. For an existing
            // folder, Yes or No (the initial value is Yes) shows the dialog, YesAll shows it only
            // when a project file exists, and NoAll or Cancel reports the folder as existing.
            // Returns false when the folder is left alone.
            bool returnValue = true;
            try
            {
                if (Directory.Exists(outPutPath))
                {
                    if (messageResponse == aPLiteMessageBox.MessageResult.Yes ||
                        messageResponse == aPLiteMessageBox.MessageResult.No)
                    {
                        // The project file is named after the last path segment: D:\Out\Deck is
                        // checked for D:\Out\Deck\Deck.agn. Its presence only changes the dialog
                        // text in this branch.
                        if (File.Exists(outPutPath + "\\" + outPutPath.Substring(outPutPath.LastIndexOf("\\") + 1) + ".agn"))
                        {
                            aPLiteMessageBoxObject.SetMessageText = "An rensaLio Project exists at the location you specified." + Environment.NewLine + "Do you wish to overwrite it?";

                            // Closing the dialog with Cancel overrides any answer; otherwise the
                            // answer is the one the dialog's response event stored in
                            // messageResponse.
                            if (aPLiteMessageBoxObject.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            {
                                messageResponse = aPLiteMessageBox.MessageResult.Cancel;
                            }

                            if (messageResponse == aPLiteMessageBox.MessageResult.No
                                || messageResponse == aPLiteMessageBox.MessageResult.NoAll)
                            {
                                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Already exists");
                                returnValue = false;
                            }
                            else if (messageResponse == aPLiteMessageBox.MessageResult.Cancel)
                            {
                                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Cancelled");
                                returnValue = false;
                            }
                            else
                            {
                                // Raises the delete event before recreating the folder tree.
                                // Directory.CreateDirectory leaves existing folders and their
                                // files in place, so anything the subscriber does not remove
                                // stays.
                                DeletePresentationOnOverwrightEvent(outPutPath);
                                Directory.CreateDirectory(outPutPath);
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data");
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Slides");
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Images");
                                Directory.CreateDirectory(outPutPath + "\\" + "PowerPoint");
                                returnValue = true;
                            }
                        }
                        else
                        {
                            if (aPLiteMessageBoxObject.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            {
                                messageResponse = aPLiteMessageBox.MessageResult.Cancel;
                            }

                            if (messageResponse == aPLiteMessageBox.MessageResult.No
                                || messageResponse == aPLiteMessageBox.MessageResult.NoAll)
                            {
                                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Already exists");
                                returnValue = false;
                            }
                            else if (messageResponse == aPLiteMessageBox.MessageResult.Cancel)
                            {
                                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Cancelled");
                                returnValue = false;
                            }
                            else
                            {
                                DeletePresentationOnOverwrightEvent(outPutPath);
                                Directory.CreateDirectory(outPutPath);
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data");
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Slides");
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Images");
                                Directory.CreateDirectory(outPutPath + "\\" + "PowerPoint");
                                returnValue = true;
                            }
                        }

                    }
                    else if (messageResponse == aPLiteMessageBox.MessageResult.Yes
                                || messageResponse == aPLiteMessageBox.MessageResult.YesAll)
                    {
                        // With YesAll, a plain existing folder is overwritten without asking, but
                        // a folder holding a project file still prompts.
                        if (File.Exists(outPutPath + "\\" + outPutPath.Substring(outPutPath.LastIndexOf("\\") + 1) + ".agn"))
                        {
                            // Only in this branch does the dialog get the Import form as owner and
                            // become top-level before it is shown.
                            aPLiteMessageBoxObject.Owner = AccessImportObject;
                            aPLiteMessageBoxObject.TopLevel = true;
                            aPLiteMessageBoxObject.SetMessageText = "An rensaLio Project exists at the location you specified." + Environment.NewLine + "Do you wish to overwrite it?";

                            if (aPLiteMessageBoxObject.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            {
                                messageResponse = aPLiteMessageBox.MessageResult.Cancel;
                            }

                            if (messageResponse == aPLiteMessageBox.MessageResult.No
                                || messageResponse == aPLiteMessageBox.MessageResult.NoAll)
                            {
                                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Already exists");
                                returnValue = false;
                            }
                            else if (messageResponse == aPLiteMessageBox.MessageResult.Cancel)
                            {
                                AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Cancelled");
                                returnValue = false;
                            }
                            else
                            {
                                DeletePresentationOnOverwrightEvent(outPutPath);
                                Directory.CreateDirectory(outPutPath);
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data");
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Slides");
                                Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Images");
                                Directory.CreateDirectory(outPutPath + "\\" + "PowerPoint");
                                returnValue = true;
                            }
                        }
                        else
                        {
                            // Overwrite without a dialog: the stored YesAll answer stands for this
                            // folder too.
                            DeletePresentationOnOverwrightEvent(outPutPath);
                            Directory.CreateDirectory(outPutPath);
                            Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data");
                            Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Slides");
                            Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Images");
                            Directory.CreateDirectory(outPutPath + "\\" + "PowerPoint");
                            returnValue = true;
                        }
                    }
                    else
                    {
                        // NoAll, Cancel or any other stored answer keeps the folder without
                        // showing a dialog, so one Cancel also affects later calls on the same
                        // instance.
                        AccessImportObject.Invoke(AccessImportObject.updateStatusObject, "listitem", "Already exists");
                        returnValue = false;
                    }
                }
                else
                {
                    // A new output tree gets the player Data, Slides and Images folders and the
                    // PowerPoint folder; later steps copy into each of them.
                    Directory.CreateDirectory(outPutPath);
                    Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data");
                    Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Slides");
                    Directory.CreateDirectory(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Images");
                    Directory.CreateDirectory(outPutPath + "\\" + "PowerPoint");
                }
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "Created output directory and subdirectories---- " + Environment.NewLine);
                // The log entry above is written even when the folder was left alone and false is
                // returned.
                return returnValue;
            }
            catch (Exception exp)
            {
                excepObj.WriteLog(commonFieldsObject.LogFilePath, "Output directory and subdirectories creation failed with the errorMessage :" + exp.ToString() + "---- " + Environment.NewLine);
                // Rethrown after logging, so StartConversion reports Failed rather than a silent
                // refusal.
                throw;
            }
        }


        private void aPLiteMessageBoxObject_MessageResponseEvent(aPLiteMessageBox.MessageResult result)
        {
            // Stores the dialog's answer so it persists after the dialog is gone and across later
            // imports.
            messageResponse = result;
        }

        private void AddNewTagsToInnerXml()
        {
            // Adds transitionmediaurl and soundacrossmediaurl elements from PresentationInfo.xml
            // onto the matching slides of authorPresentation.xml. Slides are paired by position,
            // and UpdateXMLFile wrote one output slide per source slide in the same order.
            // Exceptions are not caught here and go to UpdateXMLFile's handler.
            XmlDocument presentationInfoXml = new XmlDocument();
            XmlDocument apDataXml = new XmlDocument();

            presentationInfoXml.Load(outPutPath + "\\" + "PowerPoint" + "\\" + "PresentationInfo.xml");
            // Reads the file UpdateXMLFile has just saved, so the rebuilt slide elements are what
            // get extended.
            apDataXml.Load(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data" + "\\" + "authorPresentation.xml");

            XmlNodeList presentationInfoSlidesXml = presentationInfoXml.SelectNodes("presentation/slides/slide");
            XmlNodeList apDataSlidesXml = apDataXml.SelectNodes("presentation/slides/slide");
            XmlElement xmlElement = null;
            // Index into the output slide list, advanced once per source slide whether or not any
            // tag was added.
            int slideCount = 0;
            foreach (XmlNode presentationInfoSingleSlideXml in presentationInfoSlidesXml)
            {
                XmlNode transitionMedia = presentationInfoSingleSlideXml.SelectSingleNode("transitionmediaurl");
                if (transitionMedia != null)
                {
                    xmlElement = apDataXml.CreateElement("transitionmediaurl");
                    if (transitionMedia.Attributes["looptillnext"] != null)
                    {
                        // When a looptillnext attribute exists, the attribute at index 0 is copied
                        // under its own name and value.
                        xmlElement.SetAttribute(transitionMedia.Attributes[0].Name, transitionMedia.Attributes[0].Value);
                    }
                    if (transitionMedia.InnerText != "")
                    {
                        // An empty URL leaves the element empty rather than holding a bare Slides/
                        // prefix.
                        xmlElement.InnerText = "Slides/" + transitionMedia.InnerText.Trim();
                    }
                    apDataSlidesXml[slideCount].AppendChild(xmlElement);
                }
                XmlNode soundAcrossMedia = presentationInfoSingleSlideXml.SelectSingleNode("soundacrossmediaurl");
                if (soundAcrossMedia != null)
                {
                    xmlElement = apDataXml.CreateElement("soundacrossmediaurl");
                    // All attributes and the inner XML are copied. Then the first embeddedmediaurl
                    // child, if there is one, gets the Slides/ prefix.
                    for (int i = 0; i < soundAcrossMedia.Attributes.Count; i++)
                    {
                        xmlElement.SetAttribute(soundAcrossMedia.Attributes[i].Name, soundAcrossMedia.Attributes[i].Value);
                    }
                    xmlElement.InnerXml = soundAcrossMedia.InnerXml.ToString();
                    XmlNode embeddedMediaTagXml = xmlElement.SelectSingleNode("embeddedmediaurl");
                    if (embeddedMediaTagXml != null)
                    {
                        embeddedMediaTagXml.InnerText = "Slides/" + embeddedMediaTagXml.InnerText;
                    }
                    apDataSlidesXml[slideCount].AppendChild(xmlElement);
                }
                slideCount++;
            }
            // Saved once, after all slides are updated.
            apDataXml.Save(outPutPath + "\\" + "aP Lite Flash" + "\\" + "Data" + "\\" + "authorPresentation.xml");
        }

        /// <summary>
        /// Event data carrying a current and a total slide number.
        /// </summary>
        public class ProcessSlideEventArgs : EventArgs
        {
            public double presentSlide;
            public double totalSlides;

            /// <summary>
            /// Sets presentSlide only; totalSlides keeps whatever value it already had.
            /// </summary>
            public void ProcessSlideFireEventArgs(int slideCount)
            {
                presentSlide = slideCount;
                
            }
        }
    }
}
