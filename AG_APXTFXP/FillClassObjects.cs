/*
 * Turns one slide's XML description into a list of slide objects and a frame count, then hands
 * them to FillFrameInfo to build the slide's frame information. ExtractSlideXML is called once per
 * slide, starting with slide 1. A static running frame total carries over between calls and is
 * cleared when slide 1 arrives, while the shared ExtraTags instance receives presentation-wide
 * flags and the total length. Setters such as HasNarrations, HasAnnotations, AudioQty,
 * ClickXmlPathInfo and ImageQty are read during the call, so they are assigned first.
 * UseSoundInTransition afterwards reports the transition-sound flag produced by the call.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
    [CLSCompliant(true)]

    internal class FillClassObjects : IDisposable, IEnumerable
    {
      #region member variables

        /// <summary>
        /// Rebuilt for each slide and passed by reference to the text, image and table parsers,
        /// which fill it with timing lists; ExtractSlideXML then corrects these into flatMML under
        /// the same keys.
        /// </summary>
        internal SortedList animationTime;
        /// <summary>
        /// Rebuilt for each slide in a fixed order: background first, then transition, then parsed
        /// objects in document order, then annotations when enabled. FillFrameInfo receives this
        /// list.
        /// </summary>
        internal ArrayList objectsOnSlide;
        bool useTransitionSound = false;
        internal bool hasAnnotations;
        internal bool hasNarrations;
        /// <summary>
        /// Static, so every instance shares it: the frames of all slides already processed.
        /// ExtractSlideXML uses it as the starting offset for annotations and adds the current
        /// slide's frames to it afterwards.
        /// </summary>
        internal static int totalFramesInPreviousSlide = 0;
        internal bool isAnimationStop;
        private int imageQty = 0;
        internal int totalFramesInSlide;
        internal string audioQty = "";
        internal bool addPPT2FlashSDKWaterMark;
        internal bool addRemoveTag;
        internal string clickXmlPathInfo = "";
        internal string audioSlidePath = "";
        internal string transitionSettings = "";


        /// <summary>
        /// Logger and exception object; ExtractSlideXML writes its start-of-slide log entry only
        /// when this is set, and hands it to each parser it creates.
        /// </summary>
        internal RensaLioException cmExcep;

        #endregion

       #region Variables for set and get

        internal RensaLioException CmExcep
        {
            set { cmExcep = value; }
        }

        internal int ImageQty
        {
            set { imageQty = value; }
        }

        internal bool AddRemoveTag
        {
            set { addRemoveTag = value; }
        }
        internal bool AddPPT2FlashSDKWaterMark
        {
            set { addPPT2FlashSDKWaterMark = value; }
        }

        internal bool HasAnnotations
        {
            set { hasAnnotations = value; }
        }

        internal bool HasNarrations
        {
            set { hasNarrations = value; }
        }

        internal string AudioQty
        {
            set { audioQty = value; }
        }

        internal int TotalFramesInSlide
        {
            get { return totalFramesInSlide; }
            set { totalFramesInSlide = value; }
        }

        internal string TransitionSettings
        {
            get { return transitionSettings; }
            set { transitionSettings = value; }
        }

        internal bool IsPutStopAfterAnim
        {
            get { return isAnimationStop; }
            set { isAnimationStop = value; }
        }

        internal string ClickXmlPathInfo
        {
            set { clickXmlPathInfo = value; }
        }

        internal string AudioSlidePath
        {
            set { audioSlidePath = value; }
        }

       #endregion


        public FillClassObjects()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");    
        }

        #region All Operation of Extract Slide XML Moved to this function

        /// <summary>
        /// Parses one slide and computes its length in frames. An XmlException from malformed
        /// slideXML is wrapped in a new RensaLioException and rethrown; other exceptions are logged
        /// and rethrown as cmExcep. frameRate converts millisecond times to frames and sets the
        /// one-second minimum length.
        /// </summary>
        internal void ExtractSlideXML(string slideXML, int slideNumber, double slideWidth, double slideHeight, string slideTitle, string path, int frameRate, SortedList clickXmlSL, bool useRehearseTime, ExtraTags extraTagsAS)
        {
            string clipName = "";
            clipName = RandomClipName.Generate(6);

            // Slide 1 starts a new presentation, so the static running total left from an earlier
            // run is cleared before anything reads it.
            if (slideNumber == 1)
                totalFramesInPreviousSlide = 0;

            totalFramesInSlide = 0;

            Hashtable flatMML = new Hashtable();

            animationTime = new SortedList();
            objectsOnSlide = new ArrayList();

            FillClassObjects FillClassObjectsLocalObj = null;
            ExtraFunctions ExtraFunctionsLocalObj = null;
            XmlDocument xDoc = null;
            TextBackGround textBgObj = null;
            ImageObject imgObj = null;
            AudioObject audioObj = null;
            TableObject tableObj = null;
            MovieObject movieObj = null;

            // These are assigned through the FillFrameInfo type rather than the instance created
            // below, so they apply to FillFrameInfo as a whole and are in place before
            // GetFrameInfomation runs.
            FillFrameInfo.AddRemoveTag = addRemoveTag;
            FillFrameInfo.AddPPT2FlashSDKWaterMark = addPPT2FlashSDKWaterMark;
            FillFrameInfo gettingFrameInfoObj = null;
            try
            {
                gettingFrameInfoObj = new FillFrameInfo();
                FillClassObjectsLocalObj = new FillClassObjects();
                ExtraFunctionsLocalObj = new ExtraFunctions();

                xDoc = new XmlDocument();

                // The same freshly generated clip name goes to both the frame-info builder and
                // animationsMML, so both refer to one clip for this slide.
                gettingFrameInfoObj.ClipName = clipName;
                animationsMML.ClipName = clipName;

                xDoc.LoadXml(slideXML);

                if (xDoc.SelectSingleNode("//background") != null)
                {

                    System.Xml.XmlNode tNode = xDoc.SelectSingleNode("//background");

                    if (tNode != null)
                    {
                        BackGroundForSLide backGroundObj = new BackGroundForSLide();
                        if (tNode.Attributes.GetNamedItem("color") != null)
                            backGroundObj.ColorBackGround = tNode.Attributes.GetNamedItem("color").Value;
                        if (tNode.Attributes.GetNamedItem("image") != null)
                            backGroundObj.ImageBackGround = tNode.Attributes.GetNamedItem("image").Value;

                        objectsOnSlide.Add(backGroundObj);
                    }
                }
                else
                {
                    // Without a background node the slide still gets a background object with a
                    // fixed default color, keeping the background as the first entry.
                    BackGroundForSLide backGroundObj = new BackGroundForSLide();
                    backGroundObj.ColorBackGround = "255255255";

                    objectsOnSlide.Add(backGroundObj);
                }
                XmlNode transitionNode = null;
                transitionNode = xDoc.SelectSingleNode("//transition");
                Transition transitionObj = new Transition();
                // A Transition object is added even when the slide has none, so the transition
                // stays the second entry; its AdvanceTime is read later for rehearsed timing.
                if (transitionNode != null)
                {
                    transitionObj = transitionObj.parseTransitionXml(transitionNode.OuterXml, slideTitle);
                    FillClassObjectsLocalObj.TransitionSettings = transitionObj.TransitionSettings;

                    if (slideNumber == 1)
                        if (transitionObj.TransitionSettings.Length > 0)
                            extraTagsAS.HasTransition = true;
                        else
                            extraTagsAS.HasTransition = false;
                }

                transitionNode = null;
                objectsOnSlide.Add(transitionObj);

                if (cmExcep != null)
                    cmExcep.WriteLog(cmExcep.SetLogFilePath, "\r\n*************Start Extracting Slide " + slideNumber + " objects at time : " + System.DateTime.Now.ToString());

                // Each node named type is one slide object, and its name attribute selects the
                // parser; names matching no branch are skipped. Audio is parsed only when
                // narrations are enabled.
                XmlNodeList xNodes = xDoc.SelectNodes("//type");

                if (xNodes.Count > 0)
                {
                    foreach (XmlNode slideObjectNode in xNodes)
                    {
                        if (slideObjectNode.Attributes.GetNamedItem("name").Value == "text")
                        {
                            textBgObj = new TextBackGround();
                            textBgObj.CmExcep = cmExcep;
                            objectsOnSlide.Add(textBgObj.parseTextBackGround(slideObjectNode.OuterXml, ref animationTime, useRehearseTime, extraTagsAS));
                        }
                        else if (slideObjectNode.Attributes.GetNamedItem("name").Value == "image")
                        {
                            imgObj = new ImageObject();
                            imgObj.CmExcep = cmExcep;
                            objectsOnSlide.Add(imgObj.parseImageXml(slideObjectNode.OuterXml, ref animationTime, useRehearseTime, extraTagsAS));
                        }
                        else if (slideObjectNode.Attributes.GetNamedItem("name").Value == "audio" && hasNarrations)
                        {
                            audioObj = new AudioObject();
                            audioObj.CmExcep = cmExcep;
                            objectsOnSlide.Add(audioObj.parseAudioXml(slideObjectNode.OuterXml, audioQty, extraTagsAS));
                        }
                        else if (slideObjectNode.Attributes.GetNamedItem("name").Value == "table")
                        {
                            tableObj = new TableObject();
                            tableObj.CmExcep = cmExcep;
                            objectsOnSlide.Add(tableObj.parseTableXML(slideObjectNode.OuterXml, ref animationTime, useRehearseTime, extraTagsAS));
                        }
                        else if (slideObjectNode.Attributes.GetNamedItem("name").Value == "movie")
                        {
                            movieObj = new MovieObject();
                            movieObj.CmExcep = cmExcep;
                            objectsOnSlide.Add(movieObj.parseMovieXml(slideObjectNode.OuterXml));
                        }

                        // This runs after every object rather than once per slide: the accumulated
                        // timings are corrected through ExtraFunctions and stored in flatMML under
                        // their original keys.
                        if (animationTime != null)
                        {
                            SortedList st = animationTime;
                            if (st.Count > 0)
                            {
                                if (!extraTagsAS.HasAnimation)
                                    extraTagsAS.HasAnimation = true;

                                ArrayList values = null;

                                foreach (DictionaryEntry g in st)
                                {
                                    ArrayList GetValues = new ArrayList();
                                    values = (ArrayList)g.Value;

                                    GetValues = ExtraFunctionsLocalObj.GetCorrectedTimings(values, ref flatMML, extraTagsAS.SetDecimalSep);
                                    flatMML.Add(g.Key, GetValues);
                                }
                            }
                        }

                       #region repeated code: getting time interval to later calculate slide length

                       // Splitting on '&' when the decimal separator contains a comma keeps a
                       // value such as 1,5 in one piece; otherwise entries are split on ','.
                       char seps;
                       if (extraTagsAS.SetDecimalSep.IndexOf(",") >= 0)
                       { seps = '&'; }
                       else { seps = ','; }

                       // Only the first entry the Hashtable yields is read: its last timing string
                       // is split, and the third field becomes the slide length. For "a,b,36.0"
                       // with a '.' separator the length is 36. Convert.ToInt32 rounds fractions
                       // to the nearest integer, sending halves to the even one.
                       foreach (DictionaryEntry d in flatMML)
                        {
                            ArrayList TimeArrList = (ArrayList)d.Value;
                            string[] TimeArray = TimeArrList[TimeArrList.Count - 1].ToString().Split(seps);
                            totalFramesInSlide = Convert.ToInt32(Convert.ToDouble(TimeArray[2]));
                            break;
                        }
                        
                       #endregion

                        // AdvanceTime is in milliseconds: 2500 ms at 12 frames per second gives 30
                        // frames, which replaces the animation length only when larger. The check
                        // sits inside the object loop, so a slide with no type nodes never reaches
                        // it.
                        if (useRehearseTime)// slideend overrides all the animation, overrides advanceTime if present
                            if (((transitionObj.AdvanceTime / 1000.0) * frameRate) > totalFramesInSlide)
                                totalFramesInSlide = Convert.ToInt32((transitionObj.AdvanceTime / 1000.0) * frameRate);
                    }

                }

                // For example, at 12 frames per second, a slide with no timings and no rehearsed
                // advance lasts 12 frames.
                if (totalFramesInSlide == 0)// in case XML does not contain slideend and animation, we take minimum of 1 second for a slide
                    totalFramesInSlide = frameRate;

                FillClassObjectsLocalObj.TotalFramesInSlide = totalFramesInSlide;

                // Annotations receive the running total from before this slide is added, which is
                // the frame at which this slide starts.
                if (hasAnnotations)
                    objectsOnSlide.AddRange(ExtraFunctionsLocalObj.GetAnnotations(slideNumber, path, totalFramesInPreviousSlide, extraTagsAS));

                // Values set through this class's setters are copied onto the frame builder here,
                // so they take effect only if assigned before ExtractSlideXML is called.
                gettingFrameInfoObj.ClickXmlPath = clickXmlPathInfo;
                gettingFrameInfoObj.PutStop = isAnimationStop;
                gettingFrameInfoObj.AudioFilePath = audioSlidePath;
                gettingFrameInfoObj.ImageQty = imageQty;
                gettingFrameInfoObj.GetFrameInfomation(objectsOnSlide, slideNumber, slideWidth, slideHeight, slideTitle, totalFramesInSlide, flatMML, clickXmlSL, useRehearseTime, extraTagsAS);
                // Captured here so that UseSoundInTransition can report it after this call
                // returns.
                useTransitionSound = gettingFrameInfoObj.UseTransitionSoundInNextSlide();

                // The total grows only after annotations and frame info have used the old value.
                // Example: slide 1 of 30 frames, then slide 2 of 12 frames, gives 42, and
                // TotalTimeOfPresentation becomes 45.
                totalFramesInPreviousSlide += totalFramesInSlide;

                extraTagsAS.TotalTimeOfPresentation = totalFramesInPreviousSlide+3;

            }
            catch (XmlException xex)
            {
                // Malformed slide XML lands here: a fresh exception object replaces cmExcep and is
                // thrown without a log entry.
                cmExcep = new RensaLioException();
                cmExcep.CustomisedMessage = xex.Message;
                cmExcep.Description = xex.ToString();
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.AP_ERROR_WRITING_FILE;
                throw cmExcep;
            }
            catch (NullReferenceException nullRefEx)
            {
                cmExcep.CustomisedMessage = nullRefEx.Message;
                cmExcep.Description = nullRefEx.ToString() + "\r\n" + (nullRefEx.InnerException != null ? nullRefEx.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.AP_ERROR_WRITING_FILE;

                cmExcep.WriteLog(cmExcep.SetLogFilePath, "FillClassObjects_343");
                throw cmExcep;
            }
            catch (Exception ex)
            {
                // Any other failure, including one raised by the parsers or FillFrameInfo, is
                // recorded on cmExcep along with its inner exception text. It is then logged under
                // a fixed tag and rethrown as cmExcep.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.AP_ERROR_WRITING_FILE;


                cmExcep.WriteLog(cmExcep.SetLogFilePath, "FillClassObjects_351");
                throw cmExcep;
            }
            finally
            {
                if (FillClassObjectsLocalObj != null)
                    FillClassObjectsLocalObj = null;
                if (ExtraFunctionsLocalObj != null)
                    ExtraFunctionsLocalObj = null;
                if (gettingFrameInfoObj != null)
                    gettingFrameInfoObj = null;

                if (textBgObj != null)
                    textBgObj = null;
                if (imgObj != null)
                    imgObj = null;
                if (audioObj != null)
                    audioObj = null;
                if (tableObj != null)
                    tableObj = null;
                if (movieObj != null)
                    movieObj = null;
                if (xDoc != null)
                    xDoc = null;
                if (flatMML != null)
                    flatMML = null;
            }
        }

        #endregion
        /// <summary>
        /// Returns false until ExtractSlideXML has completed once; after that it returns the value
        /// captured on the latest call that reached FillFrameInfo.
        /// </summary>
        internal bool UseSoundInTransition()
        {
            return useTransitionSound;
        }

        #region Override Method

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return null;
        }

        #endregion
    }
}
