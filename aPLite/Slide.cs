/*
 * Shows one slide of a converted presentation inside a user control, with its title, speaker
 * notes, a position label and enlarge, previous and next buttons. LoadPresentationInfo must run
 * first. It clears the view and reads an XML file of slide nodes into two hashtables, one keyed by
 * "name~frame" and one by position, then sizes the preview. ChangeMoveSlide then shows a given
 * slide and frame, and finds its position so the navigation buttons match. The preview is either a
 * control built by reflection from an assembly in the startup folder, or a zooming PictureBox when
 * that fails; a null slidePreviewType marks the PictureBox case.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System;
using System.Xml;
using System.Reflection;
using System.IO;

namespace WelteVan.Lite {
	public class Slide : UserControl {
		#region Constant
		/// <summary>
		/// Full type name looked up by reflection inside the preview assembly; the type must derive
		/// from Control, because the created instance is cast to Control.
		/// </summary>
		private const string SLIDE_PREVIEW_ASSEMBLY_NAMESPACE = "WelteVan.Lite.SlideFlashPreview";
		#endregion
		
		#region Instance Variable
		#region Private Variable
		/// <summary>
		/// Record of the slide now shown, set by ChangeMoveSlide; the title and notes handlers
		/// write edits into it.
		/// </summary>
		private Common.SlideInfo slideInfo;
		private Common.PresenationsInfo presentationInfo;
		/// <summary>
		/// Separate enlarged-view window, fetched again on every click of the enlarge button.
		/// </summary>
		private SlidePreview slidesViewObject = null;
		private Common commonObject;
		private int totalSlides;		
		private System.Windows.Forms.ToolTip slideTitleToolTip = new ToolTip();
		private System.Windows.Forms.ToolTip slideNotesToolTip =  new ToolTip();
		/// <summary>
		/// The bool passed is true whenever an edit has marked the presentation as changed.
		/// </summary>
		internal delegate void ChangeSaveStatus(bool showHide);
		internal delegate void SetSlide(string slideNumber, string frameNumber);
		/// <summary>
		/// Trimmed text of the title or notes box, captured when editing starts; the LostFocus
		/// handlers compare against it to decide whether anything changed.
		/// </summary>
		private string comparisionString = "";
		private string clicksXMLPath = "";
		//Index table
		private System.Collections.Hashtable clicksTable= null;
		
		/// <summary>
		/// Maps each node's position in the XML (0, 1, 2, …) to its "name~frame" key in
		/// clicksTable, so the navigation buttons can step through keys in file order.
		/// </summary>
		private System.Collections.Hashtable clicksIndexTable = null;
		/// <summary>
		/// Position of the currently shown node in clicksIndexTable; the next and previous buttons
		/// move it by one.
		/// </summary>
		private int clicksTableCounter = 0;
		//Private Objects
		private bool isOnClick;
		/// <summary>
		/// Stays false until the first ChangeMoveSlide finishes, so the TextChanged handlers ignore
		/// text set while loading.
		/// </summary>
		private bool loadFirstTime;
		private int slideHeight;
		private int slideWidth;
		private string slidePath = "";
		//Slide Preview Dynamic DLL Loader
		private Type slidePreviewType;
		private System.Reflection.Assembly slideFlashPreviewAssembly = null;
		//For Flash Control Dynamic
		private System.Windows.Forms.Control slidePreviewObject;
		/// <summary>
		/// Path of the preview assembly, built from the application's startup folder;
		/// InitializeFlashPreviewWindow loads it only once.
		/// </summary>
		private string SLIDE_PREVIEW_ASSEMBLY_NAME = Application.StartupPath + "\\SELVARIA.APFP.dll";
		#endregion

		#region Events
		/// <summary>
		/// Raised with true from the text handlers once the title or notes are edited.
		/// </summary>
		internal event ChangeSaveStatus changeSaveStatusObject;
		/// <summary>
		/// Raised by the next and previous buttons with the slide part and frame part parsed from
		/// the target key.
		/// </summary>
		internal event SetSlide SetSlideEvent;
		#endregion

		#region Properties
		internal bool LoadFirstTime {
			set { loadFirstTime = value; }
		}
		internal bool IsOnClick {
			set { isOnClick = value; }
		}
		internal Common SetCommonObject {
			set { commonObject = value; }
		}
		internal int SetClicksCounter {
			set { clicksTableCounter = value; }
		}
		#endregion
		#endregion
		#region COnstructors
		/// <summary>
		/// The style flags and InitializeComponent must run before InitializeFlashPreviewWindow,
		/// which adds the preview into slideBgPanel. Errors there are swallowed, so the control is
		/// still built when no preview can be made.
		/// </summary>
		public Slide() {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
			InitializeComponent();
            try
            {
                InitializeFlashPreviewWindow();
            }
            catch
            {
            }
		}
		#endregion
		
		#region Text Show/Edit Related
		#region GUI Events
		/// <summary>
		/// Unlocks the title box for typing and records its trimmed text as the baseline that
		/// slideTitleTextBox_LostFocus compares against.
		/// </summary>
		private void editSlideTitleButton_Click(object sender, EventArgs e) {
			slideTitleTextBox.ReadOnly = false;
			slideTitleTextBox.Focus();
			slideTitleTextBox.SelectAll();
			comparisionString = slideTitleTextBox.Text.Trim();
		}		
		private void editSlideNotesButton_Click(object sender, EventArgs e) {
			slideNotesTextBox.ReadOnly = false;
			slideNotesTextBox.Focus();
			slideNotesTextBox.SelectAll();
			comparisionString = slideNotesTextBox.Text.Trim();
		}
		#endregion
		
		/// <summary>
		/// Saves the trimmed title only if it differs from the baseline and the box was unlocked.
		/// It then locks the box again, so a second LostFocus without a new edit click saves
		/// nothing.
		/// </summary>
		private void slideTitleTextBox_LostFocus(object sender, EventArgs e) {
			//if the slide title is changed, save that
			if(!comparisionString.Equals(slideTitleTextBox.Text.Trim()) && !slideTitleTextBox.ReadOnly) {
				slideInfo.edited = true;
				slideInfo.slideTitle = slideTitleTextBox.Text.Trim();
				presentationInfo.edited = true;
			}
			slideTitleTextBox.ReadOnly = true;
		}

		/// <summary>
		/// Same as the title case, but this one also raises changeSaveStatusObject. Any exception
		/// is written to the console rather than thrown.
		/// </summary>
		private void slideNotesTextBox_LostFocus(object sender, EventArgs e) {
			try {
				//if the slide notes is changed, save that
				if(!comparisionString.Equals(slideNotesTextBox.Text.Trim())&& !slideNotesTextBox.ReadOnly) {
					slideInfo.edited = true;
					slideInfo.slideNotes = slideNotesTextBox.Text.Trim();
					presentationInfo.edited = true;
					changeSaveStatusObject(true);			//make the edited/saved flag in the root node to be true
				}
				slideNotesTextBox.ReadOnly = true;
			}
			catch(Exception y) {
				Console.WriteLine(y.ToString());
			}
		}
		#endregion
		#region XML Related
		/// <summary>
		/// Throws when the slides XML file is missing. Otherwise it clears the old slide before the
		/// tables are rebuilt, so no stale preview stays on screen.
		/// </summary>
		internal void LoadPresentationInfo(ref Common.PresenationsInfo presentationInfoObject) {
			presentationInfo = presentationInfoObject;
			totalSlides = presentationInfo.totalSlides;
			if(File.Exists(presentationInfo.slidesXMLPath)) {
				ClearSlide();
				LoadSlidesXML(presentationInfo.slidesXMLPath);
			}
			else {
				throw new Exception("Incomplete conversion, slides.xml not found at " + presentationInfo.slidesXMLPath);
			}
		}

		/// <summary>
		/// Each "root/slide" node becomes one entry in each table. For example, name="a.swf"
		/// frame="2" swidth="720.4" gives key "a.swf~2", value "a.swf, 2, 720.4" and slideWidth
		/// 721. A name of "0" leaves frameValue at the previous node's name, and a missing frame
		/// counts as "0". Any error, including a duplicate key, is logged and ends the loop with
		/// the rows added so far.
		/// </summary>
		private void LoadSlidesXML(string clicksXMLPath) {
			XmlDocument slidesXMLDocument = null;
			clicksTableCounter = 0;
			previousToolStripButton.Enabled = false;
			try {
				slidesXMLDocument = new XmlDocument();
				// With no resolver, external resources that the document refers to are not fetched
				// while it loads.
				slidesXMLDocument.XmlResolver = null;
                if (!File.Exists(clicksXMLPath))
                {
                    MessageBox.Show("Could no find the clicks information",
                                    "Missing info",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }
				
                slidesXMLDocument.Load(clicksXMLPath);
                
				XmlNodeList slideList = null;
				
				slideList = slidesXMLDocument.SelectNodes("root/slide");				
				clicksTable = new System.Collections.Hashtable();
				clicksIndexTable = new System.Collections.Hashtable();
				
				string slideSWF = "";
				string frameNumber = "";
				string frameValue = "";
				
				if(slideList != null) {
					for(int slideCounter=0; slideCounter<slideList.Count; slideCounter++) {
						if(slideList[slideCounter].Attributes["name"] != null) {
							if(slideList[slideCounter].Attributes["name"].InnerText.Trim() != "0")												
								frameValue = slideList[slideCounter].Attributes["name"].InnerText;
							slideSWF = slideList[slideCounter].Attributes["name"].InnerText;
						}
						if(slideList[slideCounter].Attributes["frame"] != null) {						
							frameNumber = slideList[slideCounter].Attributes["frame"].InnerText;
							slideSWF = slideSWF + ", " + slideList[slideCounter].Attributes["frame"].InnerText;
						}
						else {
							frameNumber = "0";
							slideSWF = slideSWF + ", " + frameNumber;
						}
						if(slideList[slideCounter].Attributes["swidth"] != null) {
							slideSWF = slideSWF + ", " + slideList[slideCounter].Attributes["swidth"].InnerText;
							slideWidth = (int)Math.Ceiling(Convert.ToDouble(slideList[slideCounter].Attributes["swidth"].InnerText));
						}
						if(slideList[slideCounter].Attributes["sheight"] != null) {
							slideSWF = slideSWF + ", " + slideList[slideCounter].Attributes["sheight"].InnerText;
							slideHeight = (int)Math.Ceiling(Convert.ToDouble(slideList[slideCounter].Attributes["sheight"].InnerText));
						}
						if(slideList[slideCounter].Attributes["transition"] != null) {
							slideSWF = slideSWF + ", " + slideList[slideCounter].Attributes["transition"].InnerText;
						}
						// Hashtable.Add throws on a repeated "name~frame" key, which sends control
						// to the catch below.
						clicksTable.Add(frameValue + "~" + frameNumber,slideSWF);						//Add to index1
						clicksIndexTable.Add(slideCounter,frameValue + "~" + frameNumber); 	//Add to index2
					}
				}
				if(clicksIndexTable.Count > 0) { 
					// slidePath keeps the folder of the XML file with its trailing backslash, for
					// example "C:\\p\\" from "C:\\p\\slides.xml". It is empty when the path has no
					// backslash, since LastIndexOf returns -1 and adding 1 gives 0.
					slidePath = clicksXMLPath.Substring(0, clicksXMLPath.LastIndexOf("\\")+1);
					ReAlignFlashObject();
				}
				else {
					nextToolStripButton.Enabled = false;
				}
			}
			catch(Exception slidesXMlexception) {
				Console.WriteLine(slidesXMlexception.ToString());
			}
			finally {
				slidesXMLDocument = null;
			}
		}
		#endregion
		#region Functions
		#region Public Functions
		/// <summary>
		/// Resets every text field and disables all buttons. In reflection mode it calls the
		/// preview's ClearSlide method; otherwise it blanks the PictureBox image.
		/// </summary>
		internal void ClearSlide() {
			slideTitleTextBox.Text = "";
			slideTitleLabel.Enabled = false;
			slideNotesTextBox.Text = "";
			editSlideNotesButton.Enabled = false;
			slideNumLabel.Text = "";
			viewSlideButton.Enabled = false;
			nextToolStripButton.Enabled = false;
			previousToolStripButton.Enabled = false;
			//Flash Object
			if(slidePreviewType != null) {
				MethodInfo flashSetMethod = slidePreviewType.GetMethod("ClearSlide");
				flashSetMethod.Invoke(slidePreviewObject, null);
			}
			else {
				if(slidePreviewObject != null)((PictureBox)slidePreviewObject).Image = null;
			}
		}
		/// <summary>
		/// Turns the title and notes editing controls on or off together.
		/// </summary>
		internal void SetFieldStatus (bool status) {
			slideNotesTextBox.Enabled = status;
			slideTitleTextBox.Enabled = status;
			editSlideNotesButton.Enabled = status;
			slideTitleLabel.Enabled = status;
		}
		
		/// <summary>
		/// Fits the preview into slideBgPanel at a fixed 734 by 550 aspect and centres it on the
		/// other axis, with a 3-pixel inset. For a 463 by 329 panel, 734/463 (about 1.585) is below
		/// 550/329 (about 1.672), so height decides: 329 high by 439 wide, placed at Left 15 and
		/// Top 3, then sized 433 by 323.
		/// </summary>
		private void ReAlignFlashObject() {
            double containerHgt = slideBgPanel.Height;
            double containerWdt = slideBgPanel.Width;

            double flashObjHgt = 550;
            double flashObjWdt = 734;

            double WHRatio = flashObjWdt / containerWdt;
            double HWRatio = flashObjHgt / containerHgt;			

			// The ratios above are computed first, but nothing is placed until a preview control
			// exists.
			if(slidePreviewObject == null) return;
			int altHgt,altWdt;
			if(WHRatio > HWRatio) {
				altWdt = (int)containerWdt;
				altHgt = (int)(flashObjHgt * (altWdt/flashObjWdt));
				slidePreviewObject.Left = 3;
				slidePreviewObject.Top = (slideBgPanel.Height - altHgt)/2 + 3;
			}
			else {
				altHgt = (int)containerHgt;
				altWdt = (int)(flashObjWdt * (altHgt/flashObjHgt));
				slidePreviewObject.Left = (slideBgPanel.Width - altWdt)/2 + 3;
				slidePreviewObject.Top = 3;
			}
			slidePreviewObject.Width = altWdt - 6;
			slidePreviewObject.Height = altHgt - 6;
		}

		private void Slide_Load(object sender, EventArgs e) {
			ToolTip toolTip = new ToolTip();
			toolTip.SetToolTip(nextToolStripButton, "Next");
			toolTip.SetToolTip(previousToolStripButton, "Previous");
			toolTip.SetToolTip(viewSlideButton, "Enlarge Slide");
			ResizeTableRows();
		}

		/// <summary>
		/// Title row becomes twice the title box height (14 gives 28 px), the button row twice the
		/// enlarge button height, and the slide row takes the rest. This replaces the designer row
		/// styles on load and on every resize.
		/// </summary>
		private void ResizeTableRows() {
			RowStyle rs = new RowStyle(System.Windows.Forms.SizeType.Absolute, slideTitleTextBox.Height * 2);
			mainTableLayoutPanel.RowStyles[mainTableLayoutPanel.GetRow(slideTitleTextBox)] = rs;
			rs = new RowStyle(System.Windows.Forms.SizeType.Absolute, viewSlideButton.Height * 2);
			mainTableLayoutPanel.RowStyles[mainTableLayoutPanel.GetRow(buttonsFlowLayoutPanel)] = rs;
			rs = new RowStyle(System.Windows.Forms.SizeType.Percent, 100);
			mainTableLayoutPanel.RowStyles[mainTableLayoutPanel.GetRow(slideBgPanel)] = rs;
		}

		/// <summary>
		/// Builds the lookup key from the file name after the last backslash plus "~" and the
		/// frame, so "C:\\p\\a.swf" with frame "2" becomes "a.swf~2". If the key is missing, the
		/// preview is left unchanged but the text fields and buttons still update.
		/// </summary>
		internal void ChangeMoveSlide(ref Common.SlideInfo slideInfoObject, string frame) {
			string slideSWFFlashParam = "";
			slideInfo = slideInfoObject;
			slideNumLabel.Text = "Slide " + slideInfo.slideNumber + " of " + totalSlides;
			//If it exists in the table, show
			if(clicksTable[slideInfo.slideSWF.Substring(slideInfo.slideSWF.LastIndexOf("\\") + 1) + "~" + frame] != null) {
				slideSWFFlashParam = clicksTable[slideInfo.slideSWF.Substring(slideInfo.slideSWF.LastIndexOf("\\") + 1) + "~" + frame].ToString();
				if(slidePreviewType != null) {
					MethodInfo flashMethodInfo = slidePreviewType.GetMethod("ChangeMoveSlide");
					object[] paramFlash = {slideSWFFlashParam, slidePath};
					flashMethodInfo.Invoke(slidePreviewObject, paramFlash);
				}
				else {
					((PictureBox)slidePreviewObject).Image = commonObject.GetImageAsGraphics(slideInfoObject.slideImage, slideInfoObject.slideHeight, slideInfoObject.slideWidth);
				}
			}
			//Set all fields
			if(slideInfo.slideTitle.Length < 1) {
				slideTitleTextBox.Text = "[Click \"Edit Slide Title\" to enter Slide Title]";
				slideTitleToolTip.RemoveAll();
			}
			else {
				slideTitleTextBox.Text = slideInfo.slideTitle;
				slideTitleToolTip.SetToolTip(slideTitleTextBox, slideInfo.slideTitle);
			}
			if(slideInfo.slideNotes.Length < 1) {
				slideNotesTextBox.Text = "[Click \"Edit Notes\" to enter Slide Notes]";
				slideNotesToolTip.RemoveAll();
			}
			else {
				slideNotesTextBox.Text = slideInfo.slideNotes;
				slideNotesToolTip.SetToolTip(slideNotesTextBox, slideInfo.slideNotes);
			}
			
			// Set only after the boxes are filled, so the TextChanged events raised by the
			// assignments above are not taken as user edits on the first load.
			loadFirstTime = true;
			editSlideNotesButton.Enabled = true;
			slideTitleLabel.Enabled = true;
			viewSlideButton.Enabled = true;
			// Finds the position of the shown key. With fewer than two entries both buttons are
			// disabled; the first position disables previous and the last disables next.
			foreach(System.Collections.DictionaryEntry entry in clicksIndexTable) {
				if(entry.Value.ToString().Equals(slideInfo.slideSWF.Substring(slideInfo.slideSWF.LastIndexOf("\\") + 1) + "~" + frame)) {
					clicksTableCounter = (int)entry.Key;
					if(clicksIndexTable.Count < 2) {
						previousToolStripButton.Enabled = false;
						nextToolStripButton.Enabled = false;
					}
					else {
						if(clicksTableCounter == 0) {
							previousToolStripButton.Enabled = false;
							nextToolStripButton.Enabled = true;
						}
						else if(clicksTableCounter == (clicksIndexTable.Count - 1)) {
							previousToolStripButton.Enabled = true;
							nextToolStripButton.Enabled = false;
						}
						else {
							previousToolStripButton.Enabled = true;
							nextToolStripButton.Enabled = true;
						}
					}
					break;
				}
			}

		}
		#endregion
		#region Private - Pseudo onclick
		/// <summary>
		/// Runs at most once, while slideFlashPreviewAssembly is null. It creates the preview type
		/// and, if index.swf exists in the startup folder, passes that path to its LoadSlide
		/// method. If the file is missing, the instance is null or anything throws, it falls back
		/// to a zooming PictureBox with slidePreviewType cleared.
		/// </summary>
		private void InitializeFlashPreviewWindow()	{
			try {
				if(slideFlashPreviewAssembly == null) {
					slideFlashPreviewAssembly = Assembly.LoadFrom(SLIDE_PREVIEW_ASSEMBLY_NAME);
					slidePreviewType = slideFlashPreviewAssembly.GetType(SLIDE_PREVIEW_ASSEMBLY_NAMESPACE);
					slidePreviewObject = (Control) Activator.CreateInstance(slidePreviewType);
					if(slidePreviewObject != null) {
						slideBgPanel.Controls.Add(slidePreviewObject);
						MethodInfo mi = slidePreviewType.GetMethod("LoadSlide");
						if(File.Exists(Application.StartupPath + "\\index.swf")) {
							object[] finder = {Application.StartupPath + "\\index.swf"};
							mi.Invoke(slidePreviewObject, finder);
						}
						else {
							if(slidePreviewObject != null) {
								slideBgPanel.Controls.Remove(slidePreviewObject);
							}
							slidePreviewType = null;
							slidePreviewObject = new PictureBox();
							((PictureBox)slidePreviewObject).SizeMode = PictureBoxSizeMode.Zoom;
							slideBgPanel.Controls.Add(slidePreviewObject);
						}
					}
					else {
						slidePreviewObject = new PictureBox();
						((PictureBox)slidePreviewObject).SizeMode = PictureBoxSizeMode.Zoom;
						slidePreviewType = null;
						slideBgPanel.Controls.Add(slidePreviewObject);
					}
				}
			}
			catch {
				slidePreviewObject = new PictureBox();
				((PictureBox)slidePreviewObject).SizeMode = PictureBoxSizeMode.Zoom;
				slideBgPanel.Controls.Add(slidePreviewObject);
				slidePreviewType = null;
			}

		}
		#endregion
		#endregion
		#region IndexForward, Backward ToolStripButtons
		/// <summary>
		/// Moves one position forward and raises SetSlideEvent with the key split at its last "~".
		/// For example, "abcde12.swf~4" gives "12" (the first five characters and the extension
		/// removed) and "4". Any exception, including one from a handler, is shown in a message
		/// box.
		/// </summary>
		private void nextToolStripButton_Click(object sender, EventArgs e) {
			try {
				clicksTableCounter++;
				string frameNumbers = ""; 
				if(clicksIndexTable[clicksTableCounter] != null) {
					frameNumbers = clicksIndexTable[clicksTableCounter].ToString();
					string slideNumber = frameNumbers.Substring(0,frameNumbers.LastIndexOf("~"));
					slideNumber = slideNumber.Substring(5,slideNumber.LastIndexOf(".") - 5);
					SetSlideEvent(slideNumber, frameNumbers.Substring(frameNumbers.LastIndexOf("~")+1));
				}
				// Next is disabled once the counter reaches the last index; previous is always
				// re-enabled after moving forward.
				if(clicksTableCounter == (clicksIndexTable.Count - 1)) {
					nextToolStripButton.Enabled = false;
				}
				else {
					nextToolStripButton.Enabled = true;
				}
				previousToolStripButton.Enabled = true;
			}
			catch(Exception exi) {
				MessageBox.Show(exi.ToString());
			}
			
		}

		/// <summary>
		/// Mirror of the next handler: it steps back one position and disables previous once the
		/// counter is 0 or below.
		/// </summary>
		private void previousToolStripButton_Click(object sender, EventArgs e) {
			
			try{
				clicksTableCounter--;
				string frameNumbers = ""; 
				if(clicksIndexTable[clicksTableCounter] != null) {
					frameNumbers = clicksIndexTable[clicksTableCounter].ToString();
					string slideNumber = frameNumbers.Substring(0,frameNumbers.LastIndexOf("~"));
					slideNumber = slideNumber.Substring(5,slideNumber.LastIndexOf(".") - 5);
					SetSlideEvent(slideNumber, frameNumbers.Substring(frameNumbers.LastIndexOf("~")+1));
				}
				if(clicksTableCounter < 1) {
					previousToolStripButton.Enabled = false;
				}
				else {
					previousToolStripButton.Enabled = true;
				}
				nextToolStripButton.Enabled = true;
			}
			catch(Exception exi) {
				MessageBox.Show(exi.ToString());
			}
			
		}
		#endregion
		#region GUI Events
		private void slideShockwaveFlash_Enter(object sender, EventArgs e) {
		}

		/// <summary>
		/// Keeps the preview fitted to the panel whenever the panel changes size.
		/// </summary>
		private void bgPanel_Resize(object sender, EventArgs e) {
			ReAlignFlashObject();
		}

		/// <summary>
		/// Opens the enlarged view titled "presentation title-slide title". It first passes the
		/// slide file path; if that call throws, it passes a rendered image of the slide instead.
		/// </summary>
		private void viewSlideButton_Click(object sender, EventArgs e) {
			try {
				slidesViewObject = SlidePreview.GetSlideViewInstance();
				slidesViewObject.WindowState = System.Windows.Forms.FormWindowState.Normal;
				slidesViewObject.MaximizeBox = false;
				slidesViewObject.BringToFront();
				slidesViewObject.Show();
				slidesViewObject.Activate();
				try {
					slidesViewObject.SetSlide(presentationInfo.presentationTitle + "-" + slideTitleTextBox.Text, this.slideInfo.slideSWF,
									slideInfo.slideWidth, slideInfo.slideHeight);
				}
				catch {
					slidesViewObject.SetSlide(presentationInfo.presentationTitle + "-" + slideTitleTextBox.Text, commonObject.GetImageAsGraphics(slideInfo.slideImage, slideInfo.slideHeight, slideInfo.slideWidth),
									slideInfo.slideWidth, slideInfo.slideHeight);
				}
			}
			catch(Exception exc) {
				MessageBox.Show(exc.ToString());
			}
		}
		/// <summary>
		/// Copies each keystroke into the slide record while the box is unlocked.
		/// slideTitleTextBox_LostFocus later stores the trimmed form.
		/// </summary>
		private void slideTitleTextBox_TextChanged(object sender, EventArgs e) {
			if(loadFirstTime && !slideTitleTextBox.ReadOnly) {
				slideInfo.slideTitle = slideTitleTextBox.Text;
				slideInfo.edited = true;
				presentationInfo.edited = true;
				changeSaveStatusObject(true);
			}
		}

		/// <summary>
		/// Same live write-back as the title box, for the notes text.
		/// </summary>
		private void slideNotesTextBox_TextChanged(object sender, EventArgs e) {
			if(loadFirstTime && !slideNotesTextBox.ReadOnly) {
				slideInfo.slideNotes = slideNotesTextBox.Text;
				slideInfo.edited = true;
				presentationInfo.edited = true;
				changeSaveStatusObject(true);
			}
		}
		#endregion

		private void Slide_Resize(object sender, EventArgs e) {
			ResizeTableRows();
		}

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;

		private AGTableLayout mainTableLayoutPanel;
		private System.Windows.Forms.TextBox slideTitleTextBox;
		private System.Windows.Forms.Label slideTitleLabel;
		private System.Windows.Forms.Panel slideBgPanel;
		private System.Windows.Forms.Button editSlideNotesButton;
		private System.Windows.Forms.Label slideNumLabel;
		private System.Windows.Forms.TextBox slideNotesTextBox;
		private System.Windows.Forms.FlowLayoutPanel buttonsFlowLayoutPanel;
		private System.Windows.Forms.Button viewSlideButton;
		private System.Windows.Forms.Button previousToolStripButton;
		private System.Windows.Forms.Button nextToolStripButton;
		private System.Windows.Forms.Panel speakerNotesFlowLayoutPanel1;

		/// <summary>
		/// Releases designer components, then lets the base class dispose the child controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a three-column table holding the title row, the slide panel spanning
		/// two columns, and a notes panel beside the button strip and the edit-notes button.
		/// Editing starts locked, with all navigation buttons disabled, and slideBgPanel's Resize
		/// event is wired to refit the preview.
		/// </summary>
		private void InitializeComponent() {
			this.mainTableLayoutPanel = new AGTableLayout();
			this.buttonsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.viewSlideButton = new System.Windows.Forms.Button();
			this.previousToolStripButton = new System.Windows.Forms.Button();
			this.nextToolStripButton = new System.Windows.Forms.Button();
			this.slideBgPanel = new System.Windows.Forms.Panel();
			this.slideTitleTextBox = new System.Windows.Forms.TextBox();
			this.slideTitleLabel = new System.Windows.Forms.Label();
			this.editSlideNotesButton = new System.Windows.Forms.Button();
			this.speakerNotesFlowLayoutPanel1 = new System.Windows.Forms.Panel();
			this.slideNumLabel = new System.Windows.Forms.Label();
			this.slideNotesTextBox = new System.Windows.Forms.TextBox();
			this.mainTableLayoutPanel.SuspendLayout();
			this.buttonsFlowLayoutPanel.SuspendLayout();
			this.speakerNotesFlowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTableLayoutPanel
			// 
			this.mainTableLayoutPanel.AutoSize = true;
			this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mainTableLayoutPanel.ColumnCount = 3;
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 76.77824F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.33891F));
			this.mainTableLayoutPanel.Controls.Add(this.buttonsFlowLayoutPanel, 2, 2);
			this.mainTableLayoutPanel.Controls.Add(this.slideBgPanel, 1, 1);
			this.mainTableLayoutPanel.Controls.Add(this.slideTitleTextBox, 1, 0);
			this.mainTableLayoutPanel.Controls.Add(this.slideTitleLabel, 2, 0);
			this.mainTableLayoutPanel.Controls.Add(this.editSlideNotesButton, 2, 3);
			this.mainTableLayoutPanel.Controls.Add(this.speakerNotesFlowLayoutPanel1, 1, 2);
			this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 4;
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.648725F));
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92.35127F));
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.mainTableLayoutPanel.Size = new System.Drawing.Size(478, 428);
			this.mainTableLayoutPanel.TabIndex = 0;
			// 
			// buttonsFlowLayoutPanel
			// 
			this.buttonsFlowLayoutPanel.AutoSize = true;
			this.buttonsFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonsFlowLayoutPanel.Controls.Add(this.viewSlideButton);
			this.buttonsFlowLayoutPanel.Controls.Add(this.previousToolStripButton);
			this.buttonsFlowLayoutPanel.Controls.Add(this.nextToolStripButton);
			this.buttonsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonsFlowLayoutPanel.Location = new System.Drawing.Point(375, 365);
			this.buttonsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.buttonsFlowLayoutPanel.Name = "buttonsFlowLayoutPanel";
			this.buttonsFlowLayoutPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.buttonsFlowLayoutPanel.Size = new System.Drawing.Size(103, 32);
			this.buttonsFlowLayoutPanel.TabIndex = 9;
			this.buttonsFlowLayoutPanel.WrapContents = false;
			// 
			// viewSlideButton
			// 
			this.viewSlideButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.viewSlideButton.AutoEllipsis = true;
			this.viewSlideButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.viewSlideButton.BackgroundImage = global::WelteVan.Lite.Properties.Resources.slide_zoom_icon;
			this.viewSlideButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.viewSlideButton.Enabled = false;
			this.viewSlideButton.FlatAppearance.BorderSize = 0;
			this.viewSlideButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.viewSlideButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.viewSlideButton.Location = new System.Drawing.Point(3, 3);
			this.viewSlideButton.Name = "viewSlideButton";
			this.viewSlideButton.Size = new System.Drawing.Size(28, 24);
			this.viewSlideButton.TabIndex = 0;
			this.viewSlideButton.UseVisualStyleBackColor = true;
			this.viewSlideButton.Click += new System.EventHandler(this.viewSlideButton_Click);
			// 
			// previousToolStripButton
			// 
			this.previousToolStripButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.previousToolStripButton.AutoEllipsis = true;
			this.previousToolStripButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.previousToolStripButton.BackgroundImage = global::WelteVan.Lite.Properties.Resources.previous;
			this.previousToolStripButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.previousToolStripButton.Enabled = false;
			this.previousToolStripButton.FlatAppearance.BorderSize = 0;
			this.previousToolStripButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.previousToolStripButton.Location = new System.Drawing.Point(37, 3);
			this.previousToolStripButton.Name = "previousToolStripButton";
			this.previousToolStripButton.Size = new System.Drawing.Size(25, 23);
			this.previousToolStripButton.TabIndex = 1;
			this.previousToolStripButton.UseVisualStyleBackColor = true;
			this.previousToolStripButton.Click += new System.EventHandler(this.previousToolStripButton_Click);
			// 
			// nextToolStripButton
			// 
			this.nextToolStripButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.nextToolStripButton.AutoEllipsis = true;
			this.nextToolStripButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.nextToolStripButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.nextToolStripButton.Enabled = false;
			this.nextToolStripButton.FlatAppearance.BorderSize = 0;
			this.nextToolStripButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.nextToolStripButton.Image = global::WelteVan.Lite.Properties.Resources.next;
			this.nextToolStripButton.Location = new System.Drawing.Point(68, 3);
			this.nextToolStripButton.MinimumSize = new System.Drawing.Size(25, 23);
			this.nextToolStripButton.Name = "nextToolStripButton";
			this.nextToolStripButton.Size = new System.Drawing.Size(25, 23);
			this.nextToolStripButton.TabIndex = 2;
			this.nextToolStripButton.UseVisualStyleBackColor = true;
			this.nextToolStripButton.Click += new System.EventHandler(this.nextToolStripButton_Click);
			// 
			// slideBgPanel
			// 
			this.slideBgPanel.AutoSize = true;
			this.slideBgPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.slideBgPanel.BackgroundImage = global::WelteVan.Lite.Properties.Resources.Picture3;
			this.slideBgPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.mainTableLayoutPanel.SetColumnSpan(this.slideBgPanel, 2);
			this.slideBgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slideBgPanel.Location = new System.Drawing.Point(12, 30);
			this.slideBgPanel.Name = "slideBgPanel";
			this.slideBgPanel.Size = new System.Drawing.Size(463, 329);
			this.slideBgPanel.TabIndex = 6;
			this.slideBgPanel.Resize += new System.EventHandler(this.bgPanel_Resize);
			// 
			// slideTitleTextBox
			// 
			this.slideTitleTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.slideTitleTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
			this.slideTitleTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.slideTitleTextBox.Location = new System.Drawing.Point(12, 6);
			this.slideTitleTextBox.Name = "slideTitleTextBox";
			this.slideTitleTextBox.ReadOnly = true;
			this.slideTitleTextBox.Size = new System.Drawing.Size(360, 14);
			this.slideTitleTextBox.TabIndex = 4;
			this.slideTitleTextBox.LostFocus += new System.EventHandler(this.slideTitleTextBox_LostFocus);
			this.slideTitleTextBox.TextChanged += new System.EventHandler(this.slideTitleTextBox_TextChanged);
			// 
			// slideTitleLabel
			// 
			this.slideTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.slideTitleLabel.AutoEllipsis = true;
			this.slideTitleLabel.AutoSize = true;
			this.slideTitleLabel.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.slideTitleLabel.Location = new System.Drawing.Point(378, 8);
			this.slideTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 7, 0);
			this.slideTitleLabel.Name = "slideTitleLabel";
			this.slideTitleLabel.Size = new System.Drawing.Size(93, 11);
			this.slideTitleLabel.TabIndex = 5;
			this.slideTitleLabel.Text = "[Edit Slide Title]";
			this.slideTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.slideTitleLabel.Click += new System.EventHandler(this.editSlideTitleButton_Click);
			// 
			// editSlideNotesButton
			// 
			this.editSlideNotesButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.editSlideNotesButton.AutoSize = true;
			this.editSlideNotesButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.editSlideNotesButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.editSlideNotesButton.FlatAppearance.BorderSize = 0;
			this.editSlideNotesButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.editSlideNotesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.editSlideNotesButton.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.editSlideNotesButton.Location = new System.Drawing.Point(411, 400);
			this.editSlideNotesButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.editSlideNotesButton.Name = "editSlideNotesButton";
			this.editSlideNotesButton.Size = new System.Drawing.Size(64, 21);
			this.editSlideNotesButton.TabIndex = 7;
			this.editSlideNotesButton.Text = "[Edit Notes]";
			this.editSlideNotesButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.editSlideNotesButton.UseVisualStyleBackColor = false;
			this.editSlideNotesButton.Click += new System.EventHandler(this.editSlideNotesButton_Click);
			// 
			// speakerNotesFlowLayoutPanel1
			// 
			this.speakerNotesFlowLayoutPanel1.AutoSize = true;
			this.speakerNotesFlowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.speakerNotesFlowLayoutPanel1.Controls.Add(this.slideNumLabel);
			this.speakerNotesFlowLayoutPanel1.Controls.Add(this.slideNotesTextBox);
			this.speakerNotesFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.speakerNotesFlowLayoutPanel1.Location = new System.Drawing.Point(12, 365);
			this.speakerNotesFlowLayoutPanel1.Name = "speakerNotesFlowLayoutPanel1";
			this.mainTableLayoutPanel.SetRowSpan(this.speakerNotesFlowLayoutPanel1, 2);
			this.speakerNotesFlowLayoutPanel1.Size = new System.Drawing.Size(360, 60);
			this.speakerNotesFlowLayoutPanel1.TabIndex = 10;
			// 
			// slideNumLabel
			// 
			this.slideNumLabel.AutoEllipsis = true;
			this.slideNumLabel.AutoSize = true;
			this.slideNumLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.slideNumLabel.Location = new System.Drawing.Point(0, 0);
			this.slideNumLabel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.slideNumLabel.Name = "slideNumLabel";
			this.slideNumLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.slideNumLabel.Size = new System.Drawing.Size(0, 16);
			this.slideNumLabel.TabIndex = 0;
			this.slideNumLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// slideNotesTextBox
			// 
			this.slideNotesTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
			this.slideNotesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.slideNotesTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.slideNotesTextBox.Location = new System.Drawing.Point(0, 10);
			this.slideNotesTextBox.Margin = new System.Windows.Forms.Padding(5, 0, 3, 9);
			this.slideNotesTextBox.Multiline = true;
			this.slideNotesTextBox.Name = "slideNotesTextBox";
			this.slideNotesTextBox.ReadOnly = true;
			this.slideNotesTextBox.Size = new System.Drawing.Size(360, 50);
			this.slideNotesTextBox.TabIndex = 1;
			this.slideNotesTextBox.TabStop = false;
			this.slideNotesTextBox.LostFocus += new System.EventHandler(this.slideNotesTextBox_LostFocus);
			this.slideNotesTextBox.TextChanged += new System.EventHandler(this.slideNotesTextBox_TextChanged);
			// 
			// Slide
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.mainTableLayoutPanel);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Name = "Slide";
			this.Size = new System.Drawing.Size(478, 428);
			this.Resize += new System.EventHandler(this.Slide_Resize);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.mainTableLayoutPanel.PerformLayout();
			this.buttonsFlowLayoutPanel.ResumeLayout(false);
			this.speakerNotesFlowLayoutPanel1.ResumeLayout(false);
			this.speakerNotesFlowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
