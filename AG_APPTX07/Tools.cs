/*
 * Converts an open PowerPoint presentation into XML files and per-slide folders.
 * InitaializeXmlFiles creates the presentation-info and PPT2XML files, records slide size and show
 * mode, decides whether linked media must be rebuilt, and adds empty property and slides elements.
 * ProcessSlides then walks the chosen slides in order; for each one it makes thumbnails and a
 * folder, appends a slide entry, raises a progress event and calls ProcessThisSlide. The steps
 * share state through fields: objPresentation, objDomParser, the file paths, totalSlidesToProcess
 * and the running sbExceptionText log. ProcessSlides relies on objDomParser and
 * totalSlidesToProcess, which InitaializeXmlFiles sets, so it must run afterwards.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using PPT = Microsoft.Office.Interop.PowerPoint;
using System.Resources;
using System.Xml;
using System.Drawing;
using System.Text;
using WelteVan.APException;


namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {
        /// <summary>
        /// Backing delegate for ProcessSlideInternalEvent; it holds the combined subscribers and is
        /// invoked once per slide with the position, a progress message and the total.
        /// </summary>
        private delegProcessSlidesInternal processSlideInternalHandler;
        /// <summary>
        /// Exception object that receives a user-facing message and a description on failure;
        /// ProcessSlides throws this same instance, while CreateThumbnailImages only fills it in.
        /// </summary>
        public RensaLioException objApEx = new RensaLioException();
        /// <summary>
        /// Written after all slides as the lowercase "true" or "false" value of the createipod
        /// property.
        /// </summary>
        internal bool createIpod = true;
        bool writeThumbNailInfoInPresentationInfo = false;

        internal string presentationFontsUsed = string.Empty;
        string hLinkColor = "#0000FF";

        /// <summary>
        /// When true, InitaializeXmlFiles prepares the linked-media folder and file and sets
        /// isRebuildPresentation.
        /// </summary>
        bool preserveLinkedFiles = true;
        /// <summary>
        /// Set to true only when an existing linked-media file already has a LinkedFILES element
        /// with child nodes; every other path sets it to false.
        /// </summary>
        bool isRebuildPresentation = true;
        internal string mediaFileName = "media.xml";
        /// <summary>
        /// Its directory becomes MediaFolderPath when linked files are preserved.
        /// </summary>
        internal string linkedMediaFilePath = string.Empty;
        internal string MediaFolderPath = string.Empty;

        string directorySeparatorCharacter = Convert.ToChar(Path.DirectorySeparatorChar).ToString();

        /// <summary>
        /// Replaced with a new instance for every slide in ProcessSlides.
        /// </summary>
        AnimationsInfo objAnimations = null;

        bool isTypeNaration = false;
        bool hasNarration = false;

        System.Xml.XmlDocument xmlForFlash = new XmlDocument();


        internal Microsoft.Office.Interop.PowerPoint.Application objPPTApp = null;
        internal Microsoft.Office.Interop.PowerPoint.Presentation objPresentation = null;
        internal StringBuilder sbPresentationDetails = new StringBuilder();
        internal StringBuilder sbExceptionText = new StringBuilder();
        /// <summary>
        /// Copied into each slide's AnimationsInfo; the default is 20.
        /// </summary>
        internal int frameRate = 20;
        internal string pptFilePath = string.Empty;
        internal string pptFolderPath = string.Empty;
        internal string pptFileName = string.Empty;
        internal string logFilePath = string.Empty;
        internal string outputFolderPath = string.Empty;
        /// <summary>
        /// Holds 1-based slide numbers to convert, in order; null or empty means every slide from 1
        /// to the slide count.
        /// </summary>
        internal int[] slidesToProcess;
        /// <summary>
        /// Keys have the form "width,height" (for example "120,90"); a value of "TRUE" in any
        /// letter case means a thumbnail for every slide, and any other value means slide 1 only.
        /// </summary>
        internal Hashtable htThumbnails;
        internal string slideThumbnailPath = string.Empty;

        internal string ppp2XmlFileName = "PPT2XML.xml";
        internal string ppp2XmlFilePath = string.Empty;
        internal string infoXmlFileName = "PresentationInfo.xml";
        internal string infoXmlFilePath = string.Empty;
        internal string saveAsHtmlFolderName = string.Empty;
        internal string saveAsHtmlFolderPath = string.Empty;
        /// <summary>
        /// Created in InitaializeXmlFiles and used by ProcessSlides to append elements.
        /// </summary>
        internal XmDomParser objDomParser = null;

        internal int totalSlidesToProcess;
        internal string slidePath = string.Empty;
        internal string slideHtmlFileName = string.Empty;
        internal string slideHtmlFolderPath = string.Empty;
        internal PPT.Slide currentSlide = null;
        internal PPT.Shape currentShape = null;
        /// <summary>
        /// Actual slide number being processed, not its position in the run; it is used in folder
        /// names, XML ids and error messages.
        /// </summary>
        internal int currentSlideCount = 0;
        internal SlideHtmlParser objSlideHtmlParser = null;
        internal int adjustTopForFlash = 0;
        int intPictureIndexInSlide = 0;
        int BulletIndexOnThisSlide = 0;
        bool isProcessingMasterShape = false;
        /// <summary>
        /// Cleared before each slide and then filled by the thumbnail creator for that slide.
        /// </summary>
        Hashtable htCurrentSlideThumbnails = new Hashtable();

        public event delegProcessSlidesInternal ProcessSlideInternalEvent
        {
            // Synchronized locks the instance, so add and remove calls on different threads cannot
            // lose a subscriber while a new combined delegate is built.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                processSlideInternalHandler = (delegProcessSlidesInternal)
                    Delegate.Combine(this.processSlideInternalHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                processSlideInternalHandler = (delegProcessSlidesInternal)
                    Delegate.Remove(this.processSlideInternalHandler, value);
            }

        }


        public Tools()
        {
            // An empty culture name gives the invariant culture, so numbers and dates written to
            // the XML use a fixed format; this changes the culture of the whole calling thread,
            // not just this object.
            System.Threading.Thread.CurrentThread.CurrentCulture =  new System.Globalization.CultureInfo("");
        }

        /// <summary>
        /// Write-only property that lets the caller supply the exception object that is filled and
        /// thrown.
        /// </summary>
        internal RensaLioException ObjApEx
        {
            set
            {
                objApEx = value;
            }
        }

        /// <summary>
        /// Uses the length of the explicit list when it is non-empty, otherwise the presentation's
        /// slide count; for example, {3, 5} gives 2 and null gives Slides.Count.
        /// </summary>
        private void GetTotalSlidesToProcess()
        {
            if (slidesToProcess != null)
            {
                if (slidesToProcess.Length > 0)
                {
                    totalSlidesToProcess = (short)slidesToProcess.Length;
                }
                else
                {
                    totalSlidesToProcess = (short)objPresentation.Slides.Count;
                }
            }
            else
            {
                totalSlidesToProcess = (short)objPresentation.Slides.Count;
            }

        }

        internal void InitaializeXmlFiles()
        {
            try
            {
                objDomParser = new XmDomParser();

                #region Add elements to PresentatioInfo

                // Still empty at this point, so the info file's root element gets no attributes;
                // the same table is then filled for the PPT2XML root.
                Hashtable htAttributes = new Hashtable();
                objDomParser.CreateXmlFile(this.infoXmlFilePath, "presentation", htAttributes);

                // Must run before the slidecount attribute is added, because that attribute reads
                // totalSlidesToProcess.
                GetTotalSlidesToProcess();


                htAttributes.Add("slidecount", totalSlidesToProcess.ToString());
                htAttributes.Add("slidewidth", objPresentation.PageSetup.SlideWidth.ToString());
                htAttributes.Add("slideheight", objPresentation.PageSetup.SlideHeight.ToString());
                htAttributes.Add("slideorientation", objPresentation.PageSetup.SlideOrientation.ToString());
                htAttributes.Add("slidesize", objPresentation.PageSetup.SlideSize.ToString());
                // "rehearsed" when the slide show advances by stored slide timings; any other
                // advance mode is recorded as "onclick".
                if (PPT.PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings == objPresentation.SlideShowSettings.AdvanceMode)
                {
                    htAttributes.Add("slideshow", "rehearsed");
                }
                else
                {
                    htAttributes.Add("slideshow", "onclick");
                }
                htAttributes.Add("pptfilename", pptFileName);

                objDomParser.CreateXmlFile(this.ppp2XmlFilePath, "presentation", htAttributes);

                if (preserveLinkedFiles)
                {
                    MediaFolderPath = Path.GetDirectoryName(linkedMediaFilePath);
                    // First run for this media folder: the code creates the folder and a media
                    // file named after the presentation, adds an empty LinkedFILES element to both
                    // the PPT2XML and media files, and marks that no rebuild is needed.
                    if (!Directory.Exists(MediaFolderPath))
                    {
                        Directory.CreateDirectory(MediaFolderPath);
                        Hashtable htMediaAttributes = new Hashtable();
                        htMediaAttributes.Add("name", pptFileName);
                        objDomParser.CreateXmlFile(linkedMediaFilePath, "presentation", htMediaAttributes);

                        objDomParser.AddElement(this.ppp2XmlFilePath, "presentation"
                                            , objDomParser.CreateElementNode("LinkedFILES", ""));

                        objDomParser.AddElement(this.linkedMediaFilePath, "presentation"
                                            , objDomParser.CreateElementNode("LinkedFILES", ""));

                        htMediaAttributes = null;

                        isRebuildPresentation = false;
                    }
                    else if (File.Exists(this.linkedMediaFilePath))
                    {
                        try
                        {
                            // The folder and the media file already exist: a rebuild is flagged
                            // only when LinkedFILES has children, and any error while reading the
                            // file counts as no rebuild.
                            System.Xml.XmlNode xndd = objDomParser.GetSlideElement(this.linkedMediaFilePath, "presentation/LinkedFILES");

                            if (xndd != null && xndd.ChildNodes.Count > 0)
                            {
                                isRebuildPresentation = true;
                            }
                            else
                            {
                                isRebuildPresentation = false;
                            }
                        }
                        catch
                        {
                            isRebuildPresentation = false;
                        }
                    }
                    else
                    {
                        // The folder exists without the media file: no LinkedFILES element is
                        // added to either file and no rebuild is flagged.
                        isRebuildPresentation = false;
                    }

                }

                // Plain-text summary kept for the caller alongside the XML output.
                sbPresentationDetails.Append("Presentation Name - " + pptFileName + System.Environment.NewLine);
                sbPresentationDetails.Append("Total Slides - " + totalSlidesToProcess.ToString() + System.Environment.NewLine);
                sbPresentationDetails.Append("Slide Orientation - " + objPresentation.PageSetup.SlideOrientation.ToString() + System.Environment.NewLine);
                sbPresentationDetails.Append("Slide Size - " + objPresentation.PageSetup.SlideSize.ToString() + System.Environment.NewLine);


                htAttributes.Clear();

                // Creates the properties element with mostly empty placeholders; creationdate is
                // the current time in the invariant culture set by the constructor, and sdkversion
                // is fixed to "07".
                objDomParser.AddElement(this.infoXmlFilePath, "presentation"
                                            , objDomParser.CreateElementNode("properties", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("title", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("creationdate", DateTime.Now.ToString()));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("video", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("audio", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("navigationonclick", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("animations", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("transitions", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("totaltime", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("thumbnail", ""));

                objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                                        , objDomParser.CreateElementNode("sdkversion", "07"));

                // Slides container that ProcessSlides appends one slide element to for each
                // converted slide.
                objDomParser.AddElement(this.infoXmlFilePath, "presentation"
                                            , objDomParser.CreateElementNode("slides", ""));
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged only and the method returns normally, so the XML files may be
                // left partly built.
                sbExceptionText.Append("Error Initailizing PresentationInfo.xml " + System.Environment.NewLine +
                    " due to " + System.Environment.NewLine +
                    ex.ToString() + System.DateTime.Now.ToShortTimeString());
            }
        }

        /// <summary>
        /// Creates the thumbnails for one slide, identified by its actual slide number, for every
        /// size listed in htThumbnails.
        /// </summary>
        void CreateThumbnailImages(int slideIdentifier)
        {
            try
            {
                htCurrentSlideThumbnails.Clear();

                SlideThumbnail objThumbnail = new SlideThumbnail();

                // The thumbnail helper takes an array of slides, so the single slide is wrapped in
                // an array.
                int[] arrSlidesForThumbnails = new int[] { slideIdentifier };


                foreach (DictionaryEntry lstar in htThumbnails)
                {
                    sbExceptionText.Append("ThumbnailParams : Key = " + lstar.Key.ToString() + " Value = " + lstar.Value.ToString());
                    string keyValue = lstar.Key.ToString();
                    // Splits the key at its comma; for "120,90", width is 120 and height is 90.
                    int width = int.Parse(keyValue.Substring(0, keyValue.IndexOf(",")));
                    int height = int.Parse(keyValue.Substring(keyValue.IndexOf(",") + 1));

                    if (lstar.Value.ToString().ToUpper() == "TRUE")
                    {
                        objThumbnail.CtreateSlideThumbnailImages(slideThumbnailPath, objPresentation,
                                                                        arrSlidesForThumbnails, width, height,
                                                                        htCurrentSlideThumbnails);
                    }
                    else
                    {
                        // Sizes not marked TRUE are produced only for slide number 1, so if slide
                        // 1 is not in slidesToProcess, those sizes are never created.
                        if (slideIdentifier == 1)
                        {
                            objThumbnail.CtreateSlideThumbnailImages(slideThumbnailPath, objPresentation,
                                                                        arrSlidesForThumbnails, width, height,
                                                                        htCurrentSlideThumbnails);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure is recorded in the log and in objApEx but is not thrown, so slide
                // processing goes on without these thumbnails.
                this.sbExceptionText.Append("ERROR CREATING THUMBNAILS :   " + ex.ToString());
                objApEx.CustomisedMessage = "The conversion failed due to some technical problem with Powerpoint. Retry Later.";
                objApEx.Description = "Error Creating thumbnails." + ex.ToString();
            }

        }

        internal void ProcessSlides()
        {
            try
            {
                if (totalSlidesToProcess > 0)
                {
                    // slideCount is the 1-based position within this run, not the slide number.
                    for (short slideCount = 1; slideCount <= totalSlidesToProcess; slideCount++)
                    {
                        if (slidesToProcess != null && slidesToProcess.Length > 0)
                        {
                            // Maps the position to the actual slide; for {4, 7}, position 1 gives
                            // slide 4 and position 2 gives slide 7.
                            currentSlideCount = slidesToProcess[slideCount - 1];
                        }
                        else
                        {
                            currentSlideCount = slideCount;
                        }

                        if (htThumbnails != null && htThumbnails.Count > 0)
                        {
                            sbExceptionText.Append("Creating Thumbnail Images  " + System.DateTime.Now.ToShortTimeString()
                                + System.Environment.NewLine);

                            int actualSlideID = currentSlideCount;

                            CreateThumbnailImages(actualSlideID);
                        }

                        // One folder per actual slide number, for example pptFolderPath\Slide4;
                        // CreateDirectory does nothing if the folder already exists.
                        slidePath = this.pptFolderPath + "\\Slide" + currentSlideCount.ToString();
                        Directory.CreateDirectory(slidePath);


                        #region Process Slide and Get Slide Info for Presentation

                        Hashtable htAttributes = new Hashtable();
                        // id stores the actual slide number and index stores the position; for {4,
                        // 7}, the second entry gets id 7 and index 2.
                        htAttributes.Add("id", currentSlideCount);
                        htAttributes.Add("index", slideCount);

                        objDomParser.AddElement(this.infoXmlFilePath, "presentation/slides",
                                            objDomParser.CreateElementNode("slide", htAttributes));

                        // Progress report, for example "Processing slide 2 of 5." for the second
                        // of five slides.
                        processSlideInternalHandler(slideCount,
                                        "Processing slide " + slideCount + " of " + totalSlidesToProcess + ".",
                                            totalSlidesToProcess);


                        // A fresh animations object for each slide, so one slide's animation data
                        // does not carry into the next.
                        objAnimations = new AnimationsInfo();
                        objAnimations.FrameRate = this.frameRate;

                        this.sbExceptionText.Append("Processing Slide : " + slideCount.ToString() +
                                            "   " + System.DateTime.Now.ToShortTimeString() + System.Environment.NewLine);

                        this.ProcessThisSlide(currentSlideCount, false, slideCount);

                        this.sbExceptionText.Append("Processing Slide : " + slideCount.ToString() +
                                           " Completed.   " + System.DateTime.Now.ToShortTimeString() + System.Environment.NewLine);
                        try
                        {
                            // Deletes the slide's HTML folder recursively unless its last path
                            // segment is blank or starts with "Slide"; for example, ...\Slide3 is
                            // kept and ...\tmp_html is removed. Deletion errors are ignored.
                            if (slideHtmlFolderPath.Substring(slideHtmlFolderPath.LastIndexOf("\\") + 1).Trim().Length == 0 || slideHtmlFolderPath.Substring(slideHtmlFolderPath.LastIndexOf("\\") + 1).StartsWith("Slide"))
                            { }
                            else
                                Directory.Delete(slideHtmlFolderPath, true);
                        }
                        catch
                        { }

                    }

                    // Added once, after every slide has been processed.
                    objDomParser.AddElement(this.infoXmlFilePath, "presentation/properties"
                            , objDomParser.CreateElementNode("createipod", this.createIpod.ToString().ToLower()));

                    #endregion
                }
                else
                {
                    // With zero slides to convert, the run is stopped by throwing objApEx.
                    sbExceptionText.Append("No slides available in the presentation :" 
                        + System.Environment.NewLine);

                    objApEx.CustomisedMessage = "No slides in the presentation.";
                    objApEx.Description = "No slides in the presentation.";
                    throw objApEx;
                }
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // A thread abort is logged with the current shape name and rethrown unchanged
                // rather than wrapped.
                string shapeName = this.currentShape != null ? this.currentShape.Name : string.Empty;
                sbExceptionText.Append("Error extracting information for slide id :" + currentSlideCount +
                  " : at " + shapeName + System.Environment.NewLine + ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and reported through objApEx, naming the slide and
                // the current shape; the original exception text is kept only inside Description.
                string shapeName = this.currentShape != null ? this.currentShape.Name : string.Empty;
                sbExceptionText.Append("Error extracting information for slide id :" + currentSlideCount +
                    " : at " + shapeName + System.Environment.NewLine + ex.ToString());
                objApEx.CustomisedMessage = "Unable to extract information for slide " + currentSlideCount;
                objApEx.Description = "Unable to extract Info for " + shapeName + " in slide " +
                    currentSlideCount + System.Environment.NewLine + ex.ToString();
                throw objApEx;
            }

            try
            {
                // Removes the temporary ThumbsTemp folder next to slideThumbnailPath; this runs
                // only if no exception left the block above, and any deletion error is ignored.
                if (Directory.Exists(Path.GetDirectoryName(slideThumbnailPath) + @"\ThumbsTemp"))
                    Directory.Delete(Path.GetDirectoryName(slideThumbnailPath) + @"\ThumbsTemp", true);
            }
            catch
            {
            }
        }
        
    }

}
