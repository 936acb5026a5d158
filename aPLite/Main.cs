/*
 * Builds and runs the main window. The constructor shows a splash screen and wires the slide and
 * settings controls. Load fills the presentations list from solution.xml and selects the first
 * thumbnail. A timer then closes the splash screen, runs first-start prompts and starts the
 * background worker. Clicking a presentation thumbnail selects it (or adds it with Ctrl) and loads
 * its settings; its slide thumbnails are built from its authorPresentation.xml on first use and
 * cached in its presentation information. Clicking a slide thumbnail shows that slide. The
 * selection fields are shared with the other parts of this class; the sharing code reads
 * selectedPresentationControls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using WelteVan.APException;

namespace WelteVan.Lite
{
    /// <summary>
    /// The main window of rensaLio Lite: its state, its start, the list of the converted
    /// presentations (solution.xml), their slides and the selected slide.
    /// </summary>
    public partial class Main
    {
        #region window dll import declarations

        /// <summary>
        /// Win32 window functions that take the window handle as an int.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(int hWnd);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(int hWnd);

        [DllImport("user32.dll")]
        private static extern int ShowWindow(int hWnd, int nCmdShow);

        #endregion

        #region Layout constants
        /// <summary>
        /// Width of the presentations list (and of the help menu items)
        /// </summary>
        private int V_SPLIT_DISTANCE = 230;
        /// <summary>
        /// Width of the upgrade menu items
        /// </summary>
        private int presenterImageWidth = 180;
        /// <summary>
        /// Width of the import progress bar
        /// </summary>
        private int logoWidth = 200;
        #endregion

        #region State
        private Common commonFields;
        private RensaLioException exceptionLog;

        private Common.PresenationsInfo selectedPresentation;
        private PresentationThumbnail selectedPresentationControl;
        /// <summary>
        /// Selected presentations (Ctrl+click), keyed by their project folder (the thumbnails' names)
        /// </summary>
        private Hashtable selectedPresentationControls = new Hashtable();
        /// <summary>
        /// Parallel to selectedPresentationControls: the click handler clears and fills both
        /// together.
        /// </summary>
        private ArrayList selectedPresentationInfoStructures = new ArrayList();
        private SlideThumbnail selectedSlideControl;
        /// <summary>
        /// Output (index.html) of the selected presentation
        /// </summary>
        private string currentPresentationSelected = "";
        private string presentationBeingSaved = "";
        private bool raisePresentationClick;
        private bool mainFormIsActive;
        /// <summary>
        /// The click handler treats a click as multi-select only when this is exactly Keys.Control.
        /// </summary>
        private Keys keyPressed = Keys.None;

        private Import importWindow;
        private ToolStripSplitButton importWindowToolStripButton;
        private ToolStripMenuItem importCancelToolStripMenu;
        private Options optionsObject;
        private aGAlert updatesOption;
        private bool updatesButtonClicked;
        private string updatesConnectionMessage = "";
        /// <summary>
        /// Set when the sign in bar is shown and read by the sign in button; the initial value
        /// means the non-WiZiQ platform.
        /// </summary>
        private string currentSelectedServer = "authorSTREAM";

        private bool isSavingChanges;
        private int progressValue;
        private int frameRate = 20;
        private bool animationAdded;
        private List<PresentationToBeSaved> presentationToBeSavedList = new List<PresentationToBeSaved>();

        /// <summary>
        /// Bound to UpdateStatusMethod in the constructor.
        /// </summary>
        private UpdateStatusOnUI updateStatusObject;
        private updateEditLinkLabel updateLinkLabelObject;
        private SetMenusItems SetMenusItemsObject;
        private ClearSlides ClearSlidesObject;
        private RemovePresentation RemovePresentationObject;

        private SplashScreen splashScreenObject;
        #endregion

        #region Constructor
        public Main()
        {
            // DoEvents lets the splash screen paint before the rest of the constructor runs.
            splashScreenObject = new SplashScreen();
            splashScreenObject.Show();
            Application.DoEvents();

            commonFields = new Common();
            exceptionLog = new RensaLioException();
            // OFFICE_VERSION is read through the type, so it is a static value shared by every
            // Common instance.
            Common.OFFICE_VERSION = Program.GetOfficeVersion(GetPowerPointVersion());

            InitializeComponent();

            // the slide and the presentation settings beside it
            slideSplitContainer.Panel1.Controls.Add(selectedSlide);
            // selectedSlide and presentationSettingsObject are used right after
            // InitializeComponent, so they must exist once it returns.
            slideSplitContainer.Panel1.Controls.Add(presentationSettingsObject);
            selectedSlide.SetCommonObject = commonFields;
            selectedSlide.changeSaveStatusObject += new Slide.ChangeSaveStatus(selectedSlide_changeSaveStatusObject);
            selectedSlide.SetSlideEvent += new Slide.SetSlide(selectedSlide_SetSlideEvent);
            presentationSettingsObject.changeSaveStatusObject += new PresentationSettings.ChangeSaveStatus(presentationSettingsObject_changeSaveStatusObject);
            presentationsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(presentationsContextMenu_Opening);
            slidesFlowLayoutPanel.MouseEnter += new EventHandler(slidesFlowLayoutPanel_MouseEnter);

            updateStatusObject = new UpdateStatusOnUI(UpdateStatusMethod);
        }
        #endregion

        #region Load
        private void Main_Load(object sender, EventArgs e)
        {
            exceptionLog.WriteLog(commonFields.LogFilePath, "Main window loading. \r\n");
            presentationSplitContainer.SplitterDistance = V_SPLIT_DISTANCE;
            // Leaves about 165 pixels below the splitter. Math.Max keeps the distance at 0 or more
            // when the container is shorter: a height of 600 gives 435, a height of 100 gives 0.
            slideSplitContainer.SplitterDistance = Math.Max(0, slideSplitContainer.Height - 165);
            // Index 1 for WiZiQ, 0 otherwise; this relies on the order of the combo box items.
            servertoolStripComboBox.SelectedIndex = (commonFields.DefaultSharingServer == Common.SharingServer.WiZiQ) ? 1 : 0;
            statusToolStripLabel.Text = "Ready";
            // Menus stay disabled until a presentation is clicked; the click handler enables them.
            SetMenus(false);
            LoadPresentations();
            // Raising the thumbnail's click event selects it through the same path as a user
            // click, because AddPresentationsToTheList selects nothing when loading all.
            if (presentationsFlowLayoutPanel.Controls.Count > 0)
            {
                ((PresentationThumbnail)presentationsFlowLayoutPanel.Controls[0]).RaiseClickEvent();
            }
            // Fires 1.5 seconds after load; the tick handler stops the timer, so it runs once.
            miscTimer.Interval = 1500;
            miscTimer.Start();
        }

        /// <summary>
        /// After the start: closes the splash screen, asks to join the Customer Experience
        /// Program on the first start and looks for updates as the updates option says.
        /// </summary>
        private void miscTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first matters: a modal dialog shown below keeps processing messages, and a
            // running timer could tick again meanwhile.
            miscTimer.Stop();
            if (splashScreenObject != null)
            {
                splashScreenObject.Close();
                splashScreenObject.Dispose();
                splashScreenObject = null;
            }
            if (commonFields.ShowCustomerInfo)
            {
                // commonFields is passed by ref, so the dialog works on the same shared object.
                CustomerInfo information = new CustomerInfo(ref commonFields);
                information.ShowDialog(this);
            }
            // Read after the dialog closes, so a choice made in it takes effect in the same tick.
            if (commonFields.SentCustomerInfo)
            {
                new CustomerInfo(ref commonFields).SendCustomerInfoMail();
            }
            // RunWorkerAsync throws when the worker is busy, hence the check. Unlike
            // updatesButton_Click, this run leaves updatesButtonClicked unchanged.
            if (!backgroundWorkerObject.IsBusy)
            {
                backgroundWorkerObject.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Reads solution.xml (created empty when missing) and lists its presentations.
        /// </summary>
        private void LoadPresentations()
        {
            // A missing file is created with only the declaration and an empty solution root, so
            // the list simply starts empty.
            if (!File.Exists(commonFields.ProjectsSolutionPath))
            {
                XmlDocument solutionXMLDocument = new XmlDocument();
                solutionXMLDocument.AppendChild(solutionXMLDocument.CreateXmlDeclaration("1.0", null, null));
                solutionXMLDocument.AppendChild(solutionXMLDocument.CreateElement("solution"));
                solutionXMLDocument.Save(commonFields.ProjectsSolutionPath);
                exceptionLog.WriteLog(commonFields.LogFilePath, "Created solution file.----\r\n");
            }
            FillPresentationsSortList();
        }

        /// <summary>
        /// Lists the presentations of solution.xml sorted by the date they were imported:
        /// the most recent first (Recent), or in the order they were imported (Show All).
        /// </summary>
        private void FillPresentationsSortList()
        {
            XmlDocument solutionXMLDocument = new XmlDocument();
            solutionXMLDocument.Load(commonFields.ProjectsSolutionPath);
            List<XmlNode> sortList = new List<XmlNode>();
            foreach (XmlNode projectNode in solutionXMLDocument.SelectNodes("solution/project"))
            {
                sortList.Add(projectNode);
            }
            // The enabled state of the Show All item chooses the direction: enabled sorts newest
            // first, disabled keeps import order.
            bool recentFirst = showAllToolStripMenuItem.Enabled;
            List<XmlNode> sortedList = new List<XmlNode>(sortList);
            // Ties on the date are broken by position in the file, and nodes without a date count
            // as oldest. The whole result is negated for newest first. Example: A (day 2), B (no
            // date), C (day 2) in file order sort as B, A, C, or C, A, B newest first.
            sortedList.Sort(delegate(XmlNode first, XmlNode second)
            {
                int order = ProjectDate(first).CompareTo(ProjectDate(second));
                if (order == 0) order = sortList.IndexOf(first).CompareTo(sortList.IndexOf(second));
                return recentFirst ? -order : order;
            });

            // Clones go under a detached "root" element so SelectNodes can return them, in sorted
            // order, as the XmlNodeList the adder takes. Cloning leaves the loaded document's
            // nodes in place.
            XmlElement sortedRootElement = solutionXMLDocument.CreateElement("root");
            foreach (XmlNode projectNode in sortedList)
            {
                sortedRootElement.AppendChild(projectNode.Clone());
            }

            // Clearing first means no thumbnail in the old order survives; with loadAll true the
            // thumbnails are appended in sorted order.
            ClearPresentations();
            AddPresentationsToTheList(sortedRootElement.SelectNodes("project"), true);
        }

        private DateTime ProjectDate(XmlNode projectNode)
        {
            // A project without a date gets DateTime.MinValue, so it sorts as the oldest.
            if (projectNode.Attributes["date"] == null)
            {
                return DateTime.MinValue;
            }
            return commonFields.ArrangeDateIntoSystemDateFormat(projectNode.Attributes["date"].Value);
        }

        private void ClearPresentations()
        {
            selectedPresentation = null;
            selectedPresentationControl = null;
            selectedSlideControl = null;
            selectedPresentationControls.Clear();
            currentPresentationSelected = "";
            // Disposing a control removes it from its parent's collection, so index 0 always holds
            // the next one and the count drops each pass.
            while (presentationsFlowLayoutPanel.Controls.Count > 0)
            {
                presentationsFlowLayoutPanel.Controls[0].Dispose();
            }
            // Slide thumbnails are only removed, not disposed; they belong to the slideObjects
            // arrays of the presentation information.
            slidesFlowLayoutPanel.Controls.Clear();
            selectedSlide.ClearSlide();
            presentationSettingsObject.ClearSettings();
        }

        /// <summary>
        /// Adds a thumbnail for each project node (of solution.xml or of an import) to the list.
        /// A project whose folder is gone is taken out of solution.xml.
        /// </summary>
        /// <param name="nodeList">project nodes</param>
        /// <param name="loadAll">true when the whole list is loaded, false for presentations just imported</param>
        private void AddPresentationsToTheList(XmlNodeList nodeList, bool loadAll)
        {
            exceptionLog.WriteLog(commonFields.LogFilePath, "Start adding presentations to the list in Main class. \r\n");
            PresentationThumbnail lastAdded = null;
            foreach (XmlNode projectNode in nodeList)
            {
                // Every project node must carry a location attribute; reading .Value of a missing
                // one throws.
                string location = projectNode.Attributes["location"].Value;
                // The project counts as present only if its "aP Lite Flash" folder exists;
                // otherwise it is removed from solution.xml and gets no thumbnail.
                if (!Directory.Exists(location + "\\aP Lite Flash"))
                {
                    RemoveProjectFromSolutionFile(location);
                    continue;
                }
                Common.PresenationsInfo presentationInfo = ReadPresentationInfo(projectNode);
                // Thumbnails are named by location, so re-adding a folder replaces its old
                // thumbnail instead of duplicating it. The same name is the key in
                // selectedPresentationControls.
                if (presentationsFlowLayoutPanel.Controls.ContainsKey(location))
                {
                    presentationsFlowLayoutPanel.Controls[location].Dispose();
                }
                PresentationThumbnail presentationThumbnail = new PresentationThumbnail(presentationInfo, ref commonFields);
                presentationThumbnail.Name = location;
                presentationThumbnail.PresentationClickedEvent += new PresentationThumbnail.PresentationClicked(presentationThumbnail_PresentationClickedEvent);
                presentationsFlowLayoutPanel.Controls.Add(presentationThumbnail);
                // Each imported thumbnail is moved to the top ahead of the previous one, so a
                // batch of A, B ends up as B, A above the older ones.
                if (!loadAll)
                {
                    presentationsFlowLayoutPanel.Controls.SetChildIndex(presentationThumbnail, 0);
                }
                lastAdded = presentationThumbnail;
            }
            // After an import the last added thumbnail, now at the top, is selected. A full load
            // selects nothing here.
            if (!loadAll && lastAdded != null)
            {
                lastAdded.RaiseClickEvent();
            }
        }

        /// <summary>
        /// Fills the presentation information from its project node and its Data\authorPresentation.xml
        /// </summary>
        private Common.PresenationsInfo ReadPresentationInfo(XmlNode projectNode)
        {
            Common.PresenationsInfo presentationInfo = new Common.PresenationsInfo();
            string location = projectNode.Attributes["location"].Value;
            presentationInfo.presentationPath = location + "\\aP Lite Flash";
            presentationInfo.presentationThumbnail = presentationInfo.presentationPath + "\\Images\\thumbnail.jpg";
            presentationInfo.slidesXMLPath = presentationInfo.presentationPath + "\\Slides\\Slides.xml";
            presentationInfo.presentationTitle = Attribute(projectNode, "title");
            presentationInfo.dateOfPublish = Attribute(projectNode, "date");
            presentationInfo.duration = Attribute(projectNode, "duration");
            // Any duration shorter than 8 characters, not in hh:mm:ss form, becomes zero: "5:00"
            // gives "00:00:00".
            if (presentationInfo.duration.Length < 8) presentationInfo.duration = "00:00:00";
            presentationInfo.hasAudio = Attribute(projectNode, "isNarrated") == "true";
            presentationInfo.hasAnimations = Attribute(projectNode, "isAnimated") == "true";
            presentationInfo.isRehearsed = Attribute(projectNode, "isRehearsed") == "true";
            presentationInfo.presenterProfile = commonFields.DefaultProfile;

            XmlDocument presentationXMLDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            presentationXMLDocument.XmlResolver = null;
            // If the file is missing or unreadable, the error is logged and the information keeps
            // what solution.xml gave; totalSlides is then not set here.
            try
            {
                presentationXMLDocument.Load(presentationInfo.presentationPath + "\\Data\\authorPresentation.xml");
                XmlNode properties = presentationXMLDocument.SelectSingleNode("presentation/properties");
                if (properties != null)
                {
                    string title = Property(properties, "presentationtitle");
                    // The file's title replaces the solution.xml title only when it is not empty.
                    if (title.Length > 0) presentationInfo.presentationTitle = title;
                    presentationInfo.presentationDescription = Property(properties, "presentationdescription");
                    presentationInfo.presentationKeywords = Property(properties, "presentationkeywords");
                    presentationInfo.presentationTemplateColor = Property(properties, "templatecolor");
                    presentationInfo.presentationTemplateStyle = Property(properties, "layout");
                    presentationInfo.presentationImageQuality = Property(properties, "imagequality");
                    presentationInfo.presentationAudioQuality = Property(properties, "audioquality");
                    presentationInfo.presentationPPTFile = Property(properties, "powerpointfile");
                    presentationInfo.PowerPointFileName = presentationInfo.presentationPPTFile;
                    // Narrations are used only for "true", in any case; speaker notes are shown
                    // unless the value is exactly "false", in any case, so they default to shown.
                    presentationInfo.useNarrations = Property(properties, "usenarrations").ToLower() == "true";
                    presentationInfo.showSpeakerNotes = Property(properties, "showslidenotesinoutput").ToLower() != "false";
                    presentationInfo.presenterProfileUsed = Property(properties, "profile");
                }
                presentationInfo.totalSlides = presentationXMLDocument.SelectNodes("presentation/slides/slide").Count;
            }
            catch (Exception exc)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, "Could not read the presentation " + location + " : " + exc.Message + "\r\n");
            }
            // The shared links are looked up even when the file could not be read; an empty link
            // means not uploaded to that platform.
            presentationInfo.aSLink = Upload.SharedLink(Common.SharingServer.authorSTREAM, presentationInfo);
            presentationInfo.isUploadedOnaS = presentationInfo.aSLink != "";
            presentationInfo.wzLink = Upload.SharedLink(Common.SharingServer.WiZiQ, presentationInfo);
            presentationInfo.isUploadedOnWiziq = presentationInfo.wzLink != "";
            if (String.IsNullOrEmpty(presentationInfo.presentationTitle))
            {
                // The last fallback is the folder name: "C:\P\My Deck" gives "My Deck".
                // Backslashes are turned into slashes so GetFileName splits the path even where
                // the backslash is not a separator.
                presentationInfo.presentationTitle = Path.GetFileName(location.Replace("\\", "/"));
            }
            return presentationInfo;
        }

        private static string Attribute(XmlNode node, string name)
        {
            // A missing attribute reads as an empty string.
            return (node.Attributes[name] != null) ? node.Attributes[name].Value : "";
        }

        private static string Property(XmlNode properties, string name)
        {
            // A missing child element reads as an empty string; found text is trimmed.
            XmlNode propertyNode = properties.SelectSingleNode(name);
            return (propertyNode != null) ? propertyNode.InnerText.Trim() : "";
        }
        #endregion

        #region Slides
        /// <summary>
        /// Reads the slides of a presentation (Data\authorPresentation.xml) into slide thumbnails
        /// kept in its presentation information.
        /// </summary>
        /// <param name="presentationPath">path of the presentation (its "aP Lite Flash" folder)</param>
        private void FillSlideInfo(string presentationPath)
        {
            // The presentation information is found by comparing paths over every thumbnail; if
            // none matches, nothing is built. Each control is assumed to be a
            // PresentationThumbnail.
            Common.PresenationsInfo presentationInfo = null;
            foreach (Control control in presentationsFlowLayoutPanel.Controls)
            {
                if (((PresentationThumbnail)control).GetPresentationInfo.presentationPath == presentationPath)
                {
                    presentationInfo = ((PresentationThumbnail)control).GetPresentationInfo;
                }
            }
            if (presentationInfo == null) return;

            XmlDocument presentationXMLDocument = new XmlDocument();
            presentationXMLDocument.XmlResolver = null;
            try
            {
                presentationXMLDocument.Load(presentationPath + "\\Data\\authorPresentation.xml");
            }
            catch (Exception exc)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, "Could not read the slides of " + presentationPath + " : " + exc.Message + "\r\n");
                return;
            }
            XmlNodeList slideNodes = presentationXMLDocument.SelectNodes("presentation/slides/slide");
            // One thumbnail per slide node, kept in document order.
            Control[] slideObjects = new Control[slideNodes.Count];
            int slideIndex = 0;
            foreach (XmlNode slideNode in slideNodes)
            {
                Common.SlideInfo slideInfo = new Common.SlideInfo();
                // The id attribute must exist and be an integer; this conversion is outside the
                // try, so an exception here leaves the method.
                slideInfo.slideNumber = Convert.ToInt32(slideNode.Attributes["id"].Value);
                slideInfo.slideTitle = Property(slideNode, "title");
                slideInfo.slideNotes = Property(slideNode, "notes");
                // The relative image path uses slashes: "Images/s1.jpg" becomes
                // "<path>\Images\s1.jpg".
                slideInfo.slideImage = presentationPath + "\\" + Property(slideNode, "slideimage").Replace("/", "\\");
                string fileUrl = Property(slideNode, "fileurl");
                // Only the file name of fileurl is kept and is placed under Slides:
                // "a/b/slide3.swf" gives "<path>\Slides\slide3.swf". An empty fileurl leaves the
                // path ending in "\Slides\".
                slideInfo.slideSWF = presentationPath + "\\Slides\\" + fileUrl.Substring(fileUrl.LastIndexOf("/") + 1);
                int size;
                // A missing or non-numeric width or height falls back to 720 by 540.
                slideInfo.slideWidth = Int32.TryParse(Property(slideNode, "width"), out size) ? size : 720;
                slideInfo.slideHeight = Int32.TryParse(Property(slideNode, "height"), out size) ? size : 540;
                slideInfo.hasAnimation = slideNode.SelectNodes("animations/animation").Count > 0;
                slideInfo.hasAudio = slideNode.SelectNodes("embeddedsound/audio").Count > 0;
                slideInfo.slideTime = Property(slideNode, "time");
                slideInfo.duration = (slideInfo.slideTime.Length < 8) ? "00:00:00" : slideInfo.slideTime;

                SlideThumbnail slideThumbnail = new SlideThumbnail(slideInfo, ref commonFields);
                // The name "slide" plus the number gives each slide thumbnail a distinct name,
                // provided the ids are distinct.
                slideThumbnail.Name = "slide" + slideInfo.slideNumber;
                slideThumbnail.ThumbnailClickedEvent += new SlideThumbnail.ThumbnailClicked(slideThumbnail_ThumbnailClickedEvent);
                slideObjects[slideIndex++] = slideThumbnail;
            }
            // Caching the thumbnails lets later selections of this presentation reuse them, and
            // totalSlides is reset to the number actually read.
            presentationInfo.slideObjects = slideObjects;
            presentationInfo.totalSlides = slideObjects.Length;
        }

        /// <summary>
        /// Shows the slides of the selected presentation and selects its first slide.
        /// </summary>
        private void FillSlidesForPresentation()
        {
            if (selectedPresentation == null) return;
            // Slides are read only on the first selection; afterwards the cached array is used.
            if (selectedPresentation.slideObjects == null)
            {
                FillSlideInfo(selectedPresentation.presentationPath);
            }
            // Suspending layout lets all thumbnails be added with a single layout pass.
            slidesFlowLayoutPanel.SuspendLayout();
            // Clear removes the previous presentation's thumbnails without disposing them, so its
            // cache stays usable.
            slidesFlowLayoutPanel.Controls.Clear();
            if (selectedPresentation.slideObjects != null)
            {
                slidesFlowLayoutPanel.Controls.AddRange(selectedPresentation.slideObjects);
            }
            slidesFlowLayoutPanel.ResumeLayout();
            // Reset first, so that selecting the first slide does not try to unhighlight a
            // thumbnail of the previous presentation.
            selectedSlideControl = null;
            if (slidesFlowLayoutPanel.Controls.Count > 0)
            {
                ((SlideThumbnail)slidesFlowLayoutPanel.Controls[0]).RaiseClickEvent();
            }
        }

        /// <summary>
        /// A slide thumbnail was clicked: it is shown as the selected slide.
        /// </summary>
        private void slideThumbnail_ThumbnailClickedEvent(ref Common.SlideInfo slideInfo, SlideThumbnail sender, string frameNumber)
        {
            try
            {
                // True goes to the thumbnail losing the selection, false to the one gaining it.
                // Clicking the selected thumbnail again only refreshes it.
                if (selectedSlideControl != null && selectedSlideControl != sender)
                {
                    selectedSlideControl.SetSelectionBackGround(true);
                }
                selectedSlideControl = sender;
                sender.SetSelectionBackGround(false);
                selectedSlide.ChangeMoveSlide(ref slideInfo, frameNumber);
                slidesFlowLayoutPanel.ScrollControlIntoView(sender);
            }
            catch (Exception exc)
            {
                // Errors while showing a slide are logged, not thrown, so the click handler never
                // fails up to the caller.
                exceptionLog.WriteLog(commonFields.LogFilePath, "Select slide. Error Message :" + exc.ToString() + "----\r\n");
            }
        }

        /// <summary>
        /// The slide control stepped to another animation click: show that slide at that frame.
        /// </summary>
        private void selectedSlide_SetSlideEvent(string slideNumber, string frameNumber)
        {
            foreach (Control control in slidesFlowLayoutPanel.Controls)
            {
                SlideThumbnail slideThumbnail = (SlideThumbnail)control;
                // Numbers are compared as strings: "3" matches slide 3, but "03" matches nothing,
                // and then nothing changes.
                if (slideThumbnail.GetSlideInfoObject.slideNumber.ToString() == slideNumber)
                {
                    Common.SlideInfo slideInfo = slideThumbnail.GetSlideInfoObject;
                    // Going through the click handler gives the same highlighting and scrolling as
                    // a user click.
                    slideThumbnail_ThumbnailClickedEvent(ref slideInfo, slideThumbnail, frameNumber);
                    break;
                }
            }
        }
        #endregion

        #region Presentations
        /// <summary>
        /// A presentation thumbnail was clicked: it becomes the selected presentation (with Ctrl
        /// held, it is added to the selected presentations), its slides and settings are shown.
        /// </summary>
        private void presentationThumbnail_PresentationClickedEvent(ref Common.PresenationsInfo presentationInfo, PresentationThumbnail sender)
        {
            // Ctrl adds to the selection only once a presentation is selected. A thumbnail already
            // in the table is ignored, not unselected. The shown slides and settings stay those of
            // the main selection.
            if (keyPressed == Keys.Control && selectedPresentationControl != null)
            {
                if (!selectedPresentationControls.ContainsKey(sender.Name))
                {
                    selectedPresentationControls.Add(sender.Name, sender);
                    selectedPresentationInfoStructures.Add(presentationInfo);
                    sender.SetSelectionBackGround(false);
                }
                return;
            }
            foreach (DictionaryEntry selectedEntry in selectedPresentationControls)
            {
                PresentationThumbnail previous = (PresentationThumbnail)selectedEntry.Value;
                // A thumbnail replaced in AddPresentationsToTheList is disposed but can still be
                // in the table, hence the IsDisposed check.
                if (!previous.IsDisposed && previous != sender) previous.SetSelectionBackGround(true);
            }
            selectedPresentationControls.Clear();
            selectedPresentationInfoStructures.Clear();
            selectedPresentationControls.Add(sender.Name, sender);
            selectedPresentationInfoStructures.Add(presentationInfo);

            selectedPresentation = presentationInfo;
            selectedPresentationControl = sender;
            // Keeps the path of the output page of the chosen presentation.
            currentPresentationSelected = presentationInfo.presentationPath + "\\index.html";
            sender.SetSelectionBackGround(false);
            presentationsFlowLayoutPanel.ScrollControlIntoView(sender);
            raisePresentationClick = false;

            SetMenus(true);
            selectedSlide.Visible = true;
            presentationSettingsObject.Visible = true;
            presentationSettingsObject.LoadPresentationSettings(presentationInfo);
            try
            {
                // A failure here is logged, and the slides are still filled below.
                selectedSlide.LoadPresentationInfo(ref presentationInfo);
            }
            catch (Exception exc)
            {
                exceptionLog.WriteLog(commonFields.LogFilePath, exc.Message + "\r\n");
            }
            FillSlidesForPresentation();
            slidesTabStripItem.Title = "Slides - " + presentationInfo.presentationTitle;
        }

        /// <summary>
        /// Shows the status of a long job (saving changes) on the status bar.
        /// </summary>
        private void UpdateStatusMethod(string controlToUpdate, string statusMessage)
        {
            // Keys are compared in lower case, so they are case-insensitive; unknown keys are
            // ignored.
            switch (controlToUpdate.ToLower())
            {
                case "statusbar":
                    statusToolStripLabel.Text = statusMessage;
                    break;
                case "statusprogressbarobject":
                    // For the progress bar the message is ignored: the bar is reset and hidden.
                    statusProgressBarObject.Value = 0;
                    statusProgressBarObject.Visible = false;
                    break;
                case "refresh":
                    presentationsFlowLayoutPanel.Refresh();
                    slidesFlowLayoutPanel.Refresh();
                    break;
            }
        }
        #endregion

        #region Menu handlers
        /// <summary>
        /// Checks for updates now (Upgrade, Check for Updates).
        /// </summary>
        private void updatesButton_Click(object sender, EventArgs e)
        {
            // While any check is running, including the automatic one, the click is ignored and
            // the flag is not set.
            if (!backgroundWorkerObject.IsBusy)
            {
                updatesButtonClicked = true;
                backgroundWorkerObject.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Opens the support page to report a problem.
        /// </summary>
        private void reportAProblemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A failure to open the page is swallowed, so the menu click never raises an error.
            try
            {
                Process.Start("http://www.vendor.example/rensalio-lite-free/support.aspx");
            }
            catch
            {
            }
        }
        #endregion
    }
}
