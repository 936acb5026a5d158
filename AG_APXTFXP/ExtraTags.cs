/*
 * Holds presentation-wide settings and flags shared across slide processing. One instance is
 * passed into FillClassObjects.ExtractSlideXML for each slide. That method reads SetDecimalSep and
 * writes HasTransition, HasAnimation and TotalTimeOfPresentation as slides go by. The other fields
 * are plain get/set holders with no logic of their own. Constructing an instance also switches the
 * calling thread to the invariant culture.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Globalization;
using System.Threading;
using WelteVan.APException;


namespace WelteVan.CM.Rebuild.Flash
{
    public class ExtraTags
    {
        /// <summary>
        /// Number format whose decimal separator the constructor fixes to a period; it can be
        /// replaced through Provider.
        /// </summary>
        NumberFormatInfo provider;

        /// <summary>
        /// FillClassObjects writes this as the running frame total of all slides so far plus 3, so
        /// after the last slide it holds the whole presentation length in frames.
        /// </summary>
        private int totalTimeOfPresentation = 0;
        private string canvasColor = "";
        private bool excludeSounds = false;
        private bool insertSlideEndMethod = false;
        private bool setResolutionForSlide = false;

        /// <summary>
        /// FillClassObjects sets this to true as soon as any slide yields animation timings and
        /// never sets it back to false, so it stays true for later slides.
        /// </summary>
        private bool hasAniamtions = false;
        /// <summary>
        /// Decided only while slide 1 is processed, and only when that slide has a transition node:
        /// true when its transition settings are non-empty.
        /// </summary>
        private bool hasTransition = false;
        private bool hasNarrations = false;
        private bool hasNarratedSound = false;

        /// <summary>
        /// When this string contains a comma, FillClassObjects splits timing entries on '&amp;'
        /// instead of ','; the empty default selects ','.
        /// </summary>
        private string setDecimalSep = "";

        private bool isWriteClickTags = true;

        private double scrAdjX1;
        private double scrAdjY1;

        private double canvasWidth;
        private double canvasHeight;
        private double scrAdjX;
        private double scrAdjY;

        private double anotationAndPointerAdjX;
        private double anotationAndPointerAdjY;


        internal string CanvasColor
        {
            get { return canvasColor; }
            set { canvasColor = value; }
        }

        internal NumberFormatInfo Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        internal bool IsWriteClickTags
        {
            get { return isWriteClickTags; }
            set { isWriteClickTags = value; }
        }

        internal bool ExcludeSounds
        {
            get { return excludeSounds; }
            set { excludeSounds = value; }
        }

        internal bool SetResolutionForSlide
        {
            get { return setResolutionForSlide; }
            set { setResolutionForSlide = value; }
        }

        internal bool InsertSlideEndMethod
        {
            get { return insertSlideEndMethod; }
            set { insertSlideEndMethod = value; }
        }

        internal double AnotationAndPointerAdjX
        {
            get { return anotationAndPointerAdjX; }
            set { anotationAndPointerAdjX = value; }
        }

        internal double AnotationAndPointerAdjY
        {
            get { return anotationAndPointerAdjY; }
            set { anotationAndPointerAdjY = value; }
        }


        internal double ScrAdjX1
        {
            get { return scrAdjX1; }
            set { scrAdjX1 = value; }
        }

        internal double ScrAdjY1
        {
            get { return scrAdjY1; }
            set { scrAdjY1 = value; }
        }


        internal double ScrAdjX
        {
            get { return scrAdjX; }
            set { scrAdjX = value; }
        }

        internal double ScrAdjY
        {
            get { return scrAdjY; }
            set { scrAdjY = value; }
        }

        internal double CanvasWidth
        {
            get { return canvasWidth; }
            set { canvasWidth = value; }
        }

        internal double CanvasHeight
        {
            get { return canvasHeight; }
            set { canvasHeight = value; }
        }

        internal string SetDecimalSep
        {
            get { return setDecimalSep; }
            set { setDecimalSep = value; }
        }

        internal bool HasAnimation
        {
            get { return hasAniamtions; }
            set { hasAniamtions = value; }
        }

        internal bool HasNarratedSound
        {
            get { return hasNarratedSound; }
            set { hasNarratedSound = value; }
        }

        internal bool HasTransition
        {
            get { return hasTransition; }
            set { hasTransition = value; }
        }

        internal int TotalTimeOfPresentation
        {
            get { return totalTimeOfPresentation; }
            set { totalTimeOfPresentation = value; }
        }

        internal bool HasNarrations
        {
            get { return hasNarrations; }
            set { hasNarrations = value; }
        }

        public ExtraTags()
        {
            provider = new System.Globalization.NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";

            // CultureInfo("") is the invariant culture; this changes the culture of the whole
            // calling thread, not just this object, so later number parsing and formatting on that
            // thread ignore regional settings.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(""); 
        }

    }
}
