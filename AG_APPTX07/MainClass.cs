/*
 * Drives a PowerPoint-to-XML conversion through one shared Tools instance. Callers first set paths
 * and options through the properties, then call ProcessPresentationSlides, optionally passing a
 * running PowerPoint application. That method opens the file read-only and without a window,
 * derives the output, log, XML and thumbnail paths, and records the presentation's fonts. It then
 * hands the slide work to Tools.ProcessSlides, closes the presentation and writes the accumulated
 * log text. Progress from Tools is relayed through ProcessSlideEvent, and failures are funnelled
 * into the shared objApEx exception after a cleanup that may end PowerPoint processes. The export
 * methods reuse openPresentation to insert or remove slides in other files and save them in place.
 */
using PRIRIRIO.PPT2XML;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using WelteVan.APException;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.Office.Interop.PowerPoint;


namespace PRIRIRIO.PPT2XML
{
    /// <summary>
    /// Thin front over Tools: every property reads or writes a Tools field directly, and the COM
    /// objects, paths and log buffer all live in objTools rather than here.
    /// </summary>
    public class MainClass
    {
        /// <summary>
        /// The single Tools instance shared by every member. It carries the log buffer
        /// sbExceptionText, the open application and presentation, every derived path and the
        /// reusable objApEx exception, so state left by one call is still visible to the next call
        /// on the same MainClass.
        /// </summary>
        private Tools objTools = new Tools();
        private bool killApplication = false;  //Set to true only when user doesn't wants the PPT to be open.
        private string conversionReportFilePath = string.Empty;

        public MainClass()
        {
            // An empty culture name yields the invariant culture. Numbers formatted later on this
            // thread, such as the float bounds Tools writes into XML attributes, therefore use a
            // period as decimal separator whatever the regional settings. Only the constructing
            // thread is changed; calls made on another thread keep that thread's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
        }

        #region "Properties"
        /// <summary>
        /// Comma-separated font names, filled only by ProcessPresentationSlides after the
        /// presentation is open.
        /// </summary>
        public string PresentationFontsUsed
        {
            get { return objTools.presentationFontsUsed; }
        }

        /// <summary>
        /// When true, the successful end of ProcessPresentationSlides and its generic error path
        /// quit the PowerPoint application and kill every process named POWERPNT. When false, the
        /// application object is only dropped from objTools.
        /// </summary>
        public bool CloseApplicationObject
        {
            set { killApplication = value; }
        }

        public string ConversionReportPath
        {
            set { conversionReportFilePath = value; }
        }

        public int FrameRate
        {
            set
            {
                objTools.frameRate = value;
            }
        }

        public string PPTFilePath
        {
            get
            {
                return objTools.pptFilePath;
            }

            set
            {
                objTools.pptFilePath = value;
                try
                {
                    // Rebuilds the path from its directory and file name, then derives the folder
                    // fields from it. For "C:\a\b\deck.pptx", pptFolderPath becomes "C:\a\b" and
                    // linkedMediaFilePath becomes "C:\a\media\" plus mediaFileName, so the media
                    // folder sits beside the presentation's folder rather than inside it.
                    // mediaFileName must already hold its value when this setter runs. If path
                    // parsing throws, the catch leaves the raw value in pptFilePath and the folder
                    // fields unchanged.
                    objTools.pptFilePath = System.IO.Path.GetDirectoryName(objTools.pptFilePath) + "\\" + System.IO.Path.GetFileName(objTools.pptFilePath);
                    objTools.pptFolderPath = Path.GetDirectoryName(objTools.pptFilePath);
                    objTools.linkedMediaFilePath = Path.GetDirectoryName(objTools.pptFolderPath) + "\\media\\" + objTools.mediaFileName;
                }
                catch { }
            }
        }

        public string LogFilePath
        {
            get
            {
                return objTools.logFilePath;
            }

            set
            {
                objTools.logFilePath = value;
            }
        }

        /// <summary>
        /// Left empty, InitializeFolderPaths fills this with a folder named after the presentation.
        /// </summary>
        public string OutputFolderPath
        {
            get
            {
                return objTools.outputFolderPath;
            }

            set
            {
                objTools.outputFolderPath = value;
            }
        }

        public int[] SlideToProcess
        {
            set
            {
                objTools.slidesToProcess = value;
            }
        }

        public Hashtable ThumbnailsHashTable
        {
            set
            {
                objTools.htThumbnails = value;
            }

        }

        /// <summary>
        /// Must not be null when processing starts, since its Length is read. An empty value makes
        /// InitializeFolderPaths use the Thumbnails subfolder of the output folder and create it.
        /// </summary>
        public string SlideThumbnailPath
        {
            get
            {
                return objTools.slideThumbnailPath;
            }

            set
            {
                objTools.slideThumbnailPath = value;
            }
        }

        /// <summary>
        /// Set by InitializeFolderPaths inside the presentation's own folder, not the output
        /// folder; before processing it returns whatever Tools holds.
        /// </summary>
        public string PPT2xmlFilePath
        {
            get
            {
                return objTools.ppp2XmlFilePath;
            }
        }


        /// <summary>
        /// Set by InitializeFolderPaths inside the output folder.
        /// </summary>
        public string PPTInfoXmlFilePath
        {
            get
            {
                return objTools.infoXmlFilePath;
            }
        }

        #endregion

        #region "Event Declaration"
        /// <summary>
        /// Progress callback carrying slide number, message and total slide count.
        /// ProcessPresentationSlides raises it once with zeros at the start; after that, only Tools
        /// events with a nonzero number or total get through objTools_ProcessSlideInternalEvent.
        /// </summary>
        public delegate void delegProcessSlides(int shortSlideNumber, string strMessage, int shortTotalSlides);
        public event delegProcessSlides ProcessSlideEvent;

        /// <summary>
        /// Raised once after Tools.ProcessSlides returns, before the presentation is closed and the
        /// log is written.
        /// </summary>
        public delegate void delegProcessSlidesComplete(string strMessage);
        public event delegProcessSlidesComplete ProcessSlidesCompleteEvent;
        #endregion

        /// <summary>
        /// Runs the whole conversion. A passed application object is reused; with null,
        /// openPresentation starts a new PowerPoint instance. The order matters: the file must be
        /// open before InitializeFolderPaths and InitaializeXmlFiles run, and fonts are read from
        /// the open presentation before ProcessSlides. Any exception ends in an attempt to close
        /// the presentation, a log write and a rethrow.
        /// </summary>
        public void ProcessPresentationSlides(Microsoft.Office.Interop.PowerPoint.Application objPPTApplication)
        {
            try
            {
                if (ProcessSlideEvent != null) ProcessSlideEvent(0, "Initializing PPT Presentation", 0);
                objTools.sbExceptionText.Append("Initialization Started " + System.DateTime.Now.ToShortTimeString() + System.Environment.NewLine);
                if (objPPTApplication != null)
                {
                    // Low automation security lets macros run without a security prompt, so
                    // opening a macro-enabled file does not stop for user input.
                    objPPTApplication.Presentations.Application.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityLow;
                    objTools.objPPTApp = objPPTApplication;
                }

                // Subscribes before any processing so that slide progress from Tools reaches this
                // class's ProcessSlideEvent.
                objTools.ProcessSlideInternalEvent += new Tools.delegProcessSlidesInternal(objTools_ProcessSlideInternalEvent);
                // An empty path is logged and the method returns, before the log is written to
                // disk and without raising the completion event.
                if (objTools.pptFilePath.Length > 0)
                {
                    try
                    {
                        // The file size is only logged. A failure here, such as a missing file, is
                        // ignored and surfaces instead when openPresentation tries to open the
                        // file.
                        FileInfo oInfo = new FileInfo(objTools.pptFilePath);
                        string strFileSize = oInfo.Length.ToString();
                        objTools.sbExceptionText.Append("File Size: " + strFileSize + System.Environment.NewLine);
                        oInfo = null;
                    }
                    catch { }
                    openPresentation(objTools.pptFilePath);
                   
                }
                else
                {
                    objTools.sbExceptionText.Append("Invalid File Path: " + objTools.pptFilePath + System.Environment.NewLine);
                    return;
                }

                InitializeFolderPaths(objTools.pptFilePath);
                objTools.InitaializeXmlFiles();
                objTools.sbExceptionText.Append("Processing of slides started  " + System.DateTime.Now.ToShortTimeString() + System.Environment.NewLine);
                // PowerPoint collections are 1-based, so f runs from 1 to Count.
                if (objTools.objPresentation.Fonts.Count > 0)
                {
                    objTools.sbExceptionText.Append(System.Environment.NewLine + "Presentattion Full Name = " + objTools.objPresentation.FullName + System.Environment.NewLine);
                    objTools.sbExceptionText.Append(System.Environment.NewLine + "Fonts Count = " + objTools.objPresentation.Fonts.Count.ToString() + System.Environment.NewLine);
                    for (int f = 1; f <= objTools.objPresentation.Fonts.Count; f++)
                    {
                        try
                        {
                            string strName = "";
                            Font objFont = objTools.objPresentation.Fonts[f];
                            // Takes the first non-empty name of Name, NameFarEast, NameOther,
                            // NameAscii and NameComplexScript, so a font known only by a far-east
                            // or complex-script name is still listed.
                            if (objFont.Name != null && objFont.Name.Length > 0) strName = objFont.Name;
                            else if (objFont.NameFarEast != null && objFont.NameFarEast.Length > 0) strName = objFont.NameFarEast;
                            else if (objFont.NameOther != null && objFont.NameOther.Length > 0) strName = objFont.NameOther;
                            else if (objFont.NameAscii != null && objFont.NameAscii.Length > 0) strName = objFont.NameAscii;
                            else if (objFont.NameComplexScript != null && objFont.NameComplexScript.Length > 0) strName = objFont.NameComplexScript;
                            try
                            {
                                objTools.sbExceptionText.Append(f.ToString() + ")    " + strName + System.Environment.NewLine);
                                // Appends a comma after every font except the one at the last
                                // index, so fonts Arial and Calibri give "Arial,Calibri". A font
                                // with no name is skipped, so when the last font has no name the
                                // list ends with a comma.
                                if (strName.Length > 0) if (f < objTools.objPresentation.Fonts.Count) objTools.presentationFontsUsed += strName + ","; else objTools.presentationFontsUsed += strName;
                            }
                            catch (Exception)
                            {
                                objTools.sbExceptionText.Append("Error extracting Fonts info." + System.Environment.NewLine);
                            }
                        }
                        catch { }
                    }
                }



                // ProcessSlides does the per-slide XML work, using the paths and files prepared
                // above.
                objTools.ProcessSlides();
                if (ProcessSlidesCompleteEvent != null) ProcessSlidesCompleteEvent("Processing slides Completed.");

                try
                {
                    // Marking the presentation as saved lets Close discard in-memory changes
                    // without a save prompt.
                    objTools.objPresentation.Saved = Microsoft.Office.Core.MsoTriState.msoTrue;
                    objTools.objPresentation.Close();
                    objTools.objPresentation = null;  /* To release the memory of PP1.ppt file. Process will not clean the 
                                                        * memory of PPT if PPT file is opened in through PowerPoint application object
                                                        * It was observed that PP1.ppt will still hold the memory after Close method(of PowerPoint) called. 
                                                        * To solve this problem, we need to Close the PowerPoint application object also. 
                                                        * This solution will work for inline conversion only, it will create problem in case of User Conversion.*/
                    if (killApplication)
                    {
                        // Quit and release end this object's hold on the COM server. The loop that
                        // follows then kills every POWERPNT process on the machine, including any
                        // the user opened.
                        objTools.objPPTApp.Quit();
                        if (objTools.objPPTApp != null)
                        {
                            try
                            {
                                Marshal.ReleaseComObject(objTools.objPPTApp);
                            }
                            catch (Exception oEx)
                            {
                                objTools.sbExceptionText.Append("Error closing the application object." + oEx.ToString());
                            }
                        }
                        objTools.objPPTApp = null;

                        try
                        {
                            foreach (Process p in Process.GetProcessesByName("POWERPNT")) p.Kill();
                        }
                        catch { }
                    }
                    // Without killApplication the application object is only dropped from
                    // objTools, and PowerPoint keeps running.
                    objTools.objPPTApp = null;
                }
                catch (Exception exPPTClose)
                {
                    objTools.sbExceptionText.Append("Error closing PPT." + System.Environment.NewLine + exPPTClose.ToString());
                }

                try
                {
                    // On success the log is written here; each catch block writes its own copy
                    // that includes the error text.
                    ConversionLibrary objConversion = new ConversionLibrary();
                    objConversion.writeTextFile(objTools.logFilePath, objTools.sbExceptionText.ToString());
                }
                catch { }
            }
            catch (RensaLioException apex)
            {
                // Exceptions of this type keep their type. The log is written with their
                // description and customised message, CloseAplication tidies PowerPoint, and the
                // same exception object is rethrown.
                string strEx = objTools.sbExceptionText.Append(apex.Description + System.Environment.NewLine + apex.CustomisedMessage).ToString();
                try
                {
                    ConversionLibrary objConversion = new ConversionLibrary();
                    objConversion.writeTextFile(objTools.logFilePath, strEx);
                }
                catch { }

                try
                {
                    // CloseAplication kills windowless PowerPoint processes and closes the
                    // presentation. Its own failures are ignored so that the original exception
                    // still propagates.
                    CloseAplication();
                }
                catch { }
                throw apex;
            }
            catch (Exception ex)
            {
                string strEx = objTools.sbExceptionText.Append(ex.ToString()).ToString();
                try
                {
                    ConversionLibrary objConversion = new ConversionLibrary();
                    objConversion.writeTextFile(objTools.logFilePath, strEx);
                }
                catch { }

                try
                {
                    // Same cleanup as on success. If anything here throws, the fallback below
                    // kills all POWERPNT processes and releases the application object whatever
                    // killApplication says.
                    objTools.objPresentation.Saved = Microsoft.Office.Core.MsoTriState.msoTrue;
                    objTools.objPresentation.Close();
                    objTools.objPresentation = null;
                    if (killApplication)
                    {
                        objTools.objPPTApp.Quit();
                        Marshal.ReleaseComObject(objTools.objPPTApp);
                        objTools.objPPTApp = null;

                        try
                        {
                            foreach (Process p in Process.GetProcessesByName("POWERPNT")) p.Kill();
                        }
                        catch { }
                    }
                }
                catch
                {
                    try
                    {
                        foreach (Process p in Process.GetProcessesByName("POWERPNT")) p.Kill();
                    }
                    catch { }
                    Marshal.ReleaseComObject(objTools.objPPTApp);
                    objTools.objPPTApp = null;
                }

                // Callers receive objTools.objApEx from this branch. A message already set by
                // openPresentation or InitializeFolderPaths is kept; otherwise the caught
                // exception's Message and Source are copied in first.
                if (objTools.objApEx.CustomisedMessage.Length > 0)
                    throw objTools.objApEx;
                else if (objTools.objApEx.CustomisedMessage.Trim().Length == 0)
                {
                    objTools.objApEx.CustomisedMessage = ex.Message.ToString();
                    objTools.objApEx.Description = ex.Source;
                    throw objTools.objApEx;
                }
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Opens the file into objTools.objPresentation. A PowerPoint application is created only
        /// when none is set; an existing one is reused and its state logged. Open2007 is called
        /// read-only, untitled and without a window, so callers that change the file persist it
        /// with SaveAs to an explicit path. Any failure is logged and rethrown as objApEx with the
        /// message "Unable to open Presentation file.".
        /// </summary>
        private void openPresentation(string strPPtFilePath)
        {
            try
            {
                objTools.sbExceptionText.Append(" Open Presentation at location : " + strPPtFilePath + System.Environment.NewLine);
                if (objTools.objPPTApp == null)
                {
                    objTools.objPPTApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                    objTools.sbExceptionText.Append("Presentations Count at the time of opening : " + objTools.objPPTApp.Presentations.Count.ToString());
                }
                else
                {
                    objTools.sbExceptionText.Append(" Application Object Not equal to Null : ");
                    // Each probe of the existing application is wrapped on its own, so a property
                    // that fails to read only loses that log line and does not stop the open.
                    try
                    {
                        objTools.sbExceptionText.Append(" Existing Application Object : " + objTools.objPPTApp.ToString());
                    }
                    catch { }
                    try
                    {
                        objTools.sbExceptionText.Append(" Existing Presentations Count : " + objTools.objPPTApp.Presentations.Count.ToString());
                    }
                    catch { }
                    try
                    {
                        objTools.sbExceptionText.Append(" Active Presentation : " + objTools.objPPTApp.ActivePresentation.FullName);
                    }
                    catch { }

                }

                try
                {
                    // Turns off PowerPoint alerts so that automation does not wait on dialogs; a
                    // failure while reading the settings for the log is ignored.
                    objTools.objPPTApp.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsNone;
                    objTools.sbExceptionText.Append(" User Settings : " + System.Environment.NewLine +
                        "Operating System : " + objTools.objPPTApp.OperatingSystem.ToString() + System.Environment.NewLine +
                        "Application Version : " + objTools.objPPTApp.Version.ToString() + System.Environment.NewLine);

                }
                catch { }
                objTools.sbExceptionText.Append(" Application Object : " + objTools.objPPTApp.ToString());

                objTools.objPresentation = objTools.objPPTApp.Presentations.Open2007(strPPtFilePath, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);
            }
            catch (Exception oEx)
            {
                objTools.sbExceptionText.Append("Error Opening Presentation : " + System.Environment.NewLine +
                    " at location " + strPPtFilePath + System.Environment.NewLine +
                    " due to " + System.Environment.NewLine + oEx.ToString());

                objTools.objApEx.Description = oEx.ToString();
                objTools.objApEx.CustomisedMessage = "Unable to open Presentation file.";
                throw objTools.objApEx;
            }
        }

        /// <summary>
        /// Derives the output locations from the source path. It runs after the PPTFilePath setter
        /// has set pptFolderPath, because the main XML path is built from that folder. A failure
        /// outside the thumbnail step is rethrown as objApEx with the message "Initialization
        /// failed.".
        /// </summary>
        private void InitializeFolderPaths(string strPath)
        {
            try
            {
                try
                {
                    objTools.sbExceptionText.Append("Source Path : " + strPath + System.Environment.NewLine + "Destination Path : " + objTools.outputFolderPath);
                }
                catch { }
                if (strPath != null && strPath.Length > 0)
                {
                    if (objTools.outputFolderPath == null || objTools.outputFolderPath.Trim().Length <= 0)
                    {
                        // With no output folder set, a folder beside the presentation and named
                        // after it is used: "C:\a\deck.pptx" gives "C:\a\deck", which is created
                        // if missing.
                        objTools.outputFolderPath = Path.GetDirectoryName(strPath.Trim()) + "\\" + Path.GetFileNameWithoutExtension(strPath.Trim());

                        if (Directory.Exists(objTools.outputFolderPath) == false)
                            Directory.CreateDirectory(objTools.outputFolderPath);
                    }
                    // Keeps the text after the last backslash, for example "deck.pptx". A path
                    // without backslashes is kept whole, because LastIndexOf returns -1.
                    objTools.pptFileName = strPath.Substring(strPath.LastIndexOf("\\") + 1).Trim();
                    // The main XML goes into the presentation's folder, while the info XML and the
                    // default log go into the output folder.
                    objTools.ppp2XmlFilePath = objTools.pptFolderPath + "\\" + objTools.ppp2XmlFileName.Trim();

                    // logFilePath must not be null here, since Trim is called on it. An empty
                    // value defaults to PPT2XMLLog.txt in the output folder.
                    if (objTools.logFilePath.Trim().Length <= 0)
                        objTools.logFilePath = objTools.outputFolderPath + "\\" + "PPT2XMLLog.txt";


                    objTools.infoXmlFilePath = objTools.outputFolderPath + "\\" + objTools.infoXmlFileName.Trim();
                    if (objTools.slideThumbnailPath.Length <= 0) objTools.slideThumbnailPath = objTools.outputFolderPath + "\\Thumbnails";
                    // Appending "\temp" and taking its directory checks the thumbnail folder
                    // itself: "C:\a\deck\Thumbnails\temp" yields "C:\a\deck\Thumbnails". A failed
                    // create is logged but not rethrown.
                    if (Directory.Exists(Path.GetDirectoryName(objTools.slideThumbnailPath + "\\temp")) == false)
                    {
                        try
                        {
                            Directory.CreateDirectory(objTools.slideThumbnailPath);
                        }
                        catch (Exception err)
                        {
                            objTools.sbExceptionText.Append("Unable to create Thumbnail folder at : " + System.Environment.NewLine + objTools.slideThumbnailPath +
                                System.Environment.NewLine + " due to " + System.Environment.NewLine + err.ToString());
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                objTools.sbExceptionText.Append("Error Initailizing foldes at : " + System.Environment.NewLine +
                    " due to " + System.Environment.NewLine + ex.ToString());

                objTools.objApEx.Description = ex.ToString();
                objTools.objApEx.CustomisedMessage = "Initialization failed.";
                throw objTools.objApEx;
            }
        }

        /// <summary>
        /// Drops notifications from Tools whose slide number and total are both 0, so subscribers
        /// see only the zero call made at the start of ProcessPresentationSlides. All other values
        /// pass through unchanged.
        /// </summary>
        private void objTools_ProcessSlideInternalEvent(int shortSlideNumber, string strMessage, int shortTotalSlides)
        {
            if (shortTotalSlides == 0 && shortSlideNumber == 0) return;
            if (ProcessSlideEvent != null) ProcessSlideEvent(shortSlideNumber, strMessage, shortTotalSlides);
        }

        /// <summary>
        /// Cleanup for the RensaLioException path. First it kills POWERPNT processes that have no
        /// main window, leaving visible PowerPoint windows alone. It then closes the presentation.
        /// If killApplication is set, it quits only when no other presentations remain open;
        /// otherwise it logs each remaining presentation's full name and just releases the
        /// reference.
        /// </summary>
        private void CloseAplication()
        {
            string strProcessName = string.Empty;
            string strThreadCount = string.Empty;
            try
            {
                foreach (Process p in Process.GetProcessesByName("POWERPNT"))
                {
                    strProcessName = p.ProcessName;
                    strThreadCount = p.Threads.Count.ToString();
                    // A zero main window handle means the process shows no window.
                    if (p.MainWindowHandle.ToInt32() == 0)  //killing PPT-Threads
                    {
                        p.Kill();
                    }
                }
            }
            catch
            { }

            try
            {
                objTools.objPresentation.Saved = Microsoft.Office.Core.MsoTriState.msoTrue;
                objTools.objPresentation.Close();
                objTools.objPresentation = null;
                if (killApplication) //set to true only when user wants the PPT Applicationto be closed after Conversion.
                {
                    if (objTools.objPPTApp.Presentations.Count == 0)
                    {
                        objTools.objPPTApp.Quit();
                        Marshal.ReleaseComObject(objTools.objPPTApp);

                        objTools.objPPTApp = null;
                        try
                        {
                            foreach (Process p in Process.GetProcessesByName("POWERPNT")) //if application is closed, then kill all PPT-Process who has not windows.
                            {
                                if (p.MainWindowHandle.ToInt32() == 0)
                                    p.Kill();
                            }
                        }
                        catch
                        { }
                    }
                    else
                    {
                        for (int showApplicationAlerts = 1; showApplicationAlerts <= objTools.objPPTApp.Presentations.Count; showApplicationAlerts++)
                            objTools.sbExceptionText.Append("Error closing PPT-Application.   Active Preasentations are :  " + objTools.objPPTApp.Presentations[showApplicationAlerts].FullName + System.Environment.NewLine);
                        Marshal.ReleaseComObject(objTools.objPPTApp);

                        objTools.objPPTApp = null;
                    }
                }
                objTools.objPPTApp = null;
            }
            catch (Exception exPPTClose)
            {
                objTools.sbExceptionText.Append("Error closing PPT." + System.Environment.NewLine + exPPTClose.ToString());
            }
        }

        #region "Export to PPT"
        /// <summary>
        /// Needs objPresentation to be open; openPresentation and AddSlidesToPresentation leave it
        /// set, and ProcessPresentationSlides clears it. Inserts a linked OLE object of the class
        /// named in the call at 10,10, sized 300 by 200, on the first slide. Nothing is saved here.
        /// </summary>
        public void AddYouTubeVideo(string videoPath)
        {
            Slide slide;

            slide = objTools.objPresentation.Slides[1];

            int cntShapes = objTools.objPresentation.Slides[1].Shapes.Count;
            Shape s = objTools.objPresentation.Slides[1].Shapes.AddOLEObject(10, 10, 300, 200, "ShockwaveFlash.ShockwaveFlash.9", "http://www.youtube.com/v/av7V-Dnql88&hl=en&fs=1", Microsoft.Office.Core.MsoTriState.msoFalse, "a", 8, "lbl", Microsoft.Office.Core.MsoTriState.msoTrue);

            int cntShapes1 = objTools.objPresentation.Slides[1].Shapes.Count;
        }

        /// <summary>
        /// Inserts slides from sourceFilePath after the last slide of destinationFilePath, saves
        /// the destination and returns the first inserted slide's ID prefixed with "AGsdk". On any
        /// failure it returns an empty string, and the failure is only logged. The destination
        /// presentation stays open in objPresentation afterwards.
        /// </summary>
        public string AddSlidesToPresentation(string sourceFilePath, string slideIndexesToInsert, string destinationFilePath)
        {
            string addedSlideIdentifier = string.Empty;

            objTools.sbExceptionText.Append(System.Environment.NewLine + "Cal Received to Add slide " + slideIndexesToInsert +
                " from " + sourceFilePath + " to " + destinationFilePath + System.Environment.NewLine);
            int fromSlide = 0;
            int toSlide = 0;
            try
            {
                // "3-5" gives 3 and 5, and "4" gives 4 and 4. Text before the first dash and after
                // the last dash is used, so "2-4-6" gives 2 and 6. A leading dash fails the
                // IndexOf > 0 test, so the whole text goes to Convert.ToInt32. Empty input leaves
                // both values at 0.
                if (slideIndexesToInsert.Trim().Length > 0)
                    if (slideIndexesToInsert.IndexOf("-") > 0)
                    {
                        fromSlide = System.Convert.ToInt32(slideIndexesToInsert.Substring(0, slideIndexesToInsert.IndexOf("-")));
                        toSlide = System.Convert.ToInt32(slideIndexesToInsert.Substring(slideIndexesToInsert.LastIndexOf("-") + 1));
                    }
                    else
                    {
                        fromSlide = System.Convert.ToInt32(slideIndexesToInsert.Trim());
                        toSlide = fromSlide;
                    }

                if (sourceFilePath.Trim().Length > 0 && destinationFilePath.Trim().Length > 0)
                {
                    openPresentation(destinationFilePath);
                    // Index of the last slide; InsertFromFile places the new slides after it, so
                    // slide lastPageIndex + 1 is the first inserted one.
                    int lastPageIndex = objTools.objPresentation.Slides[objTools.objPresentation.Slides.Count].SlideIndex;
                    objTools.objPresentation.Slides.InsertFromFile(sourceFilePath, lastPageIndex, fromSlide, toSlide);
                    objTools.objPresentation.SaveAs(destinationFilePath, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, Microsoft.Office.Core.MsoTriState.msoFalse);
                    // For a 10-slide destination and "3-5", slides 11 to 13 are added and slide
                    // 11's SlideID is returned. A SlideID stays fixed when slides move, so it
                    // still identifies this slide for RemoveSlidesFromPresentation.
                    addedSlideIdentifier = objTools.objPresentation.Slides[lastPageIndex + 1].SlideID.ToString();
                }
                else
                {
                    objTools.sbExceptionText.Append("Invalid source or destination path.");
                }
            }
            catch (Exception ex)
            {
                objTools.sbExceptionText.Append("Unable to insert slide" + ex.ToString());
            }
            if (addedSlideIdentifier.Trim().Length > 0)
                addedSlideIdentifier = "AGsdk" + addedSlideIdentifier;
            return addedSlideIdentifier;
        }

        /// <summary>
        /// Reverses AddSlidesToPresentation. It drops as many leading characters as "AGsdk" has,
        /// parses the rest (so "AGsdk268" gives 268), deletes that slide and saves in place. Errors
        /// are logged and then rethrown.
        /// </summary>
        public void RemoveSlidesFromPresentation(string sourceFilePath, string slideIdentifierToRemove)
        {
            try
            {
                openPresentation(sourceFilePath);
                int slideid = System.Convert.ToInt32(slideIdentifierToRemove.Substring("AGsdk".Length).Trim());
                objTools.objPresentation.Slides.FindBySlideID(slideid).Delete();
                objTools.objPresentation.SaveAs(sourceFilePath, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, Microsoft.Office.Core.MsoTriState.msoFalse);
            }
            catch (Exception ex)
            {
                objTools.sbExceptionText.Append("Unable to delete slides." + ex.ToString());
                throw;
            }
        }

        #endregion

    }
}
