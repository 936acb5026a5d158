using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Globalization;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Event data of SlideProcessedEvent: the slide just written as a SWF and its length in frames
	/// </summary>
	public class ProcessSlideEventArgs : EventArgs
	{
		private int presentSlide;
		private int totalSlides;
		private int framesInCurrentSlide;

		public int PresentSlide
		{
			get{return presentSlide;}
			set{presentSlide = value;}
		}

		public int TotalSlides
		{
			get{return totalSlides;}
			set{totalSlides = value;}
		}

		public int FramesInCurrentSlide
		{
			get{return framesInCurrentSlide;}
			set{framesInCurrentSlide = value;}
		}
	}

	/// <summary>
	/// Summary description for parseXML.
	/// Turns the PPT2XML.xml written by the Office XP/2003 engine into one SWF per slide
	/// (slideN.swf next to the XML), the background images of the slides, the clicks XML and, from the
	/// engine's SlidesInfo.xml beside the clicks XML, PresentationInfo.xml.
	/// </summary>
	[CLSCompliant(true)]
	public class parseXML
	{
		public delegate void SlideProcessed(object sender, object e);
		public event SlideProcessed SlideProcessedEvent;

		private int frameRate = 20;
		private bool addNarrations = true;
		private bool rehearsedTimings = false;
		private int imageQuality = 100;
		private bool useRelativePathForSlides = true;
		private bool addPPT2FlashSDKWaterMark = false;
		private string logFilePath = "";
		private bool writeClicksXML = false;
		private string clicksXMLFile = "";
		private bool isCallFromXP = false;
		private int audioQualitySettings = 2;
		private RensaLioException cmExcep = null;

		public parseXML()
		{
			// CultureInfo("") is the invariant culture; this sets it for the whole calling thread,
			// so that the numbers parsed and written below use "." whatever the user's locale.
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("");
		}

		#region Properties
		/// <summary>Frames per second of the slides, default 20</summary>
		public int SetFrameRate
		{
			get{return frameRate;}
			set{frameRate = value;}
		}

		/// <summary>Add the sounds and narrations of the slides</summary>
		public bool AddNarrations
		{
			get{return addNarrations;}
			set{addNarrations = value;}
		}

		/// <summary>Use the rehearsed timings of the slides</summary>
		public bool ReheasredTimings
		{
			get{return rehearsedTimings;}
			set{rehearsedTimings = value;}
		}

		/// <summary>Encoding quality of the images, 0-100</summary>
		public int SetImageQuality
		{
			get{return imageQuality;}
			set{imageQuality = value;}
		}

		/// <summary>The clicks XML names the slides without their folder</summary>
		public bool UseRelativePathForSlides
		{
			get{return useRelativePathForSlides;}
			set{useRelativePathForSlides = value;}
		}

		/// <summary>Put the trial watermark on the slides</summary>
		public bool AddPPT2FlashSDKWaterMark
		{
			get{return addPPT2FlashSDKWaterMark;}
			set{addPPT2FlashSDKWaterMark = value;}
		}

		public string LogFilePath
		{
			get{return logFilePath;}
			set{logFilePath = value;}
		}

		/// <summary>Write the clicks XML (slides, their frames and the frames waiting for a click)</summary>
		public bool WriteClicksXML
		{
			get{return writeClicksXML;}
			set{writeClicksXML = value;}
		}

		public string ClicksXMLFile
		{
			get{return clicksXMLFile;}
			set{clicksXMLFile = value;}
		}

		public bool IsCallFromXP
		{
			get{return isCallFromXP;}
			set{isCallFromXP = value;}
		}

		/// <summary>Quality of the sounds: 1 high, 2 medium, 3 low, 4 very low, 5 no sounds</summary>
		public int SetAudioQualitySettings
		{
			get{return audioQualitySettings;}
			set{audioQualitySettings = value;}
		}
		#endregion

		/// <summary>
		/// Converts the slides of the PPT2XML.xml at ppt2xmlPath into SWFs
		/// </summary>
		/// <param name="ppt2xmlPath">PPT2XML.xml of the XP engine</param>
		/// <param name="insertSlideEndMethod">the slides call _root.slideEnd() at their end</param>
		/// <param name="setResolutionForSlide">the slides are centered on a canvas of canvasWidth x canvasHeight</param>
		/// <param name="canvasWidth">width of the canvas</param>
		/// <param name="canvasHeight">height of the canvas</param>
		/// <param name="canvasColor">color of the canvas, "RRRGGGBBB"</param>
		public void InitializeXML(string ppt2xmlPath, bool insertSlideEndMethod, bool setResolutionForSlide, int canvasWidth, int canvasHeight, string canvasColor)
		{
			// A new exception object per call; it is handed to the helpers below and thrown from
			// the catch, so it carries the log path of this call.
			cmExcep = new RensaLioException();
			cmExcep.SetLogFilePath = logFilePath;
			try
			{
				XmlDocument xDoc = new XmlDocument();
				xDoc.Load(ppt2xmlPath);
				XmlNode presentationNode = xDoc.SelectSingleNode("//presentation");
				double slideWidth = Convert.ToDouble(presentationNode.Attributes.GetNamedItem("slidewidth").Value);
				double slideHeight = Convert.ToDouble(presentationNode.Attributes.GetNamedItem("slideheight").Value);
				string slidesPath = Path.GetDirectoryName(Path.GetFullPath(ppt2xmlPath));

				// These settings are assigned on the types, not on an instance, so every
				// conversion in the process shares them and the last call's values hold.
				animationsMML.SlideWidth = slideWidth;
				animationsMML.SlideHeight = slideHeight;
				animationsMML.CmExcep = cmExcep;
				FillFrameInfo.CmExcep = cmExcep;
				FillFrameInfo.SaveBkFlashPath = slidesPath;
				FillFrameInfo.ThumbNailPath = "";
				FillFrameInfo.CreateThumbNail = false;
				FillFrameInfo.WriteClickXml = writeClicksXML;
				AnimationProperties.UseReharseTime = rehearsedTimings;
				ExtraFunctions.frameRate = frameRate;

				ExtraTags extraTags = new ExtraTags();
				extraTags.SetDecimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				extraTags.InsertSlideEndMethod = insertSlideEndMethod;
				extraTags.SetResolutionForSlide = setResolutionForSlide;
				extraTags.ExcludeSounds = (audioQualitySettings == 5);
				if(setResolutionForSlide)
				{
					extraTags.CanvasWidth = canvasWidth;
					extraTags.CanvasHeight = canvasHeight;
					extraTags.CanvasColor = canvasColor;
					// Offsets that center the slide, e.g. canvas 800 and slide 720 give 40 on each
					// side; a canvas smaller than the slide gives a negative offset.
					extraTags.ScrAdjX = (canvasWidth - slideWidth) / 2;
					extraTags.ScrAdjY = (canvasHeight - slideHeight) / 2;
				}

				// Setting 2, 5 and any unlisted value keep the medium quality; 3 and 4 both map to
				// low.
				string audioQty = "adpcm(med)";
				switch(audioQualitySettings)
				{
					case 1: audioQty = "adpcm(high)"; break;
					case 3:
					case 4: audioQty = "adpcm(low)"; break;
				}

				// The slides information that the XP engine wrote next to the clicks XML (SlidesInfo.xml) gets each slide's
				// SWF and frames and becomes the presentation information (PresentationInfo.xml) that PPT2Flash completes
				XmlDocument infoDoc = new XmlDocument();
				// With no clicks XML path the folder is "", so SlidesInfo.xml is looked up
				// relative to the current directory.
				string infoFolder = clicksXMLFile.Length > 0 ? Path.GetDirectoryName(clicksXMLFile) : "";
				if(File.Exists(Path.Combine(infoFolder, "SlidesInfo.xml")))
				{
					infoDoc.Load(Path.Combine(infoFolder, "SlidesInfo.xml"));
					XmlElement presentationInfo = infoDoc.CreateElement("presentation");
					// ReplaceChild runs first and returns the old root, which is then appended
					// under the new "presentation" element; the lookup below therefore expects
					// that old root to be "slides".
					presentationInfo.AppendChild(infoDoc.ReplaceChild(presentationInfo, infoDoc.DocumentElement));
				}

				SortedList clickXmlSL = new SortedList();
				// Only direct children of the presentation node count as slides.
				XmlNodeList slideNodes = presentationNode.SelectNodes("slide");
				int slideNumber = 0;
				foreach(XmlNode slideNode in slideNodes)
				{
					// Slides are numbered from 1 in document order, and that number names the SWF
					// and matches the id in SlidesInfo.xml.
					slideNumber++;
					string slideTitle = "Slide" + slideNumber;
					if(slideNode.Attributes.GetNamedItem("title") != null)
						slideTitle = slideNode.Attributes.GetNamedItem("title").Value;

					FillClassObjects fillClassObj = new FillClassObjects();
					fillClassObj.CmExcep = cmExcep;
					fillClassObj.ImageQty = imageQuality;
					fillClassObj.AddPPT2FlashSDKWaterMark = addPPT2FlashSDKWaterMark;
					fillClassObj.HasNarrations = addNarrations && audioQualitySettings != 5;
					fillClassObj.AudioQty = audioQty;
					fillClassObj.IsPutStopAfterAnim = true;
					// Either no folder or the folder with a trailing backslash, so it can be put
					// straight before the file name.
					fillClassObj.ClickXmlPathInfo = useRelativePathForSlides ? "" : slidesPath + "\\";
					fillClassObj.AudioSlidePath = slidesPath;
					fillClassObj.ExtractSlideXML(slideNode.OuterXml, slideNumber, slideWidth, slideHeight, slideTitle, slidesPath, frameRate, clickXmlSL, rehearsedTimings, extraTags);

					// On a document that was never loaded this returns null and the slide gets no
					// information.
					XmlElement slideInfo = (XmlElement)infoDoc.SelectSingleNode("presentation/slides/slide[@id='" + slideNumber + "']");
					if(slideInfo != null)
					{
						slideInfo.SetAttribute("index", slideNumber.ToString());
						// A slide entry without totalframes or framerate throws here and ends the
						// whole conversion through the general catch.
						slideInfo.SelectSingleNode("totalframes").InnerText = fillClassObj.TotalFramesInSlide.ToString();
						slideInfo.SelectSingleNode("framerate").InnerText = frameRate.ToString();
						if(slideInfo.SelectSingleNode("slidenotes") == null)
							slideInfo.AppendChild(infoDoc.CreateElement("slidenotes"));
						// Written with the current culture; see the constructor.
						slideInfo.AppendChild(infoDoc.CreateElement("width")).InnerText = slideWidth.ToString();
						slideInfo.AppendChild(infoDoc.CreateElement("height")).InnerText = slideHeight.ToString();
						slideInfo.AppendChild(infoDoc.CreateElement("fileurl")).InnerText = "slide" + slideNumber + ".swf";
					}

					// Raised after each slide; an exception from a handler stops the conversion
					// and is logged like any other failure.
					if(SlideProcessedEvent != null)
					{
						ProcessSlideEventArgs e = new ProcessSlideEventArgs();
						e.PresentSlide = slideNumber;
						e.TotalSlides = slideNodes.Count;
						e.FramesInCurrentSlide = fillClassObj.TotalFramesInSlide;
						SlideProcessedEvent(this, e);
					}
				}

				// Written only when both the flag and the path are set.
				if(writeClicksXML && clicksXMLFile.Length > 0)
				{
					XmlDocument clicksDoc = new XmlDocument();
					clicksDoc.AppendChild(clicksDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
					XmlElement clicksRoot = clicksDoc.CreateElement("root");
					clicksDoc.AppendChild(clicksRoot);
					// SortedList enumerates in key order, not in the order the slides added their
					// entries.
					foreach(DictionaryEntry slideClicks in clickXmlSL)
					{
						XmlDocument slideDoc = new XmlDocument();
						// Each value is a whole XML string; only the children of its root are
						// copied, so the per-slide wrapper is dropped.
						slideDoc.LoadXml(slideClicks.Value.ToString());
						foreach(XmlNode slideTag in slideDoc.DocumentElement.ChildNodes)
							clicksRoot.AppendChild(clicksDoc.ImportNode(slideTag, true));
					}
					clicksDoc.Save(clicksXMLFile);
				}
				// Null when no SlidesInfo.xml was found, so no PresentationInfo.xml is written
				// then.
				if(infoDoc.DocumentElement != null)
					infoDoc.Save(Path.Combine(infoFolder, "PresentationInfo.xml"));
			}
			catch(RensaLioException)
			{
				// Exceptions already of this type pass on unchanged, keeping their own message and
				// type.
				throw;
			}
			catch(Exception ex)
			{
				// Any other failure is logged with its full stack text and rethrown as this call's
				// exception.
				cmExcep.CustomisedMessage = ex.Message;
				cmExcep.Description = ex.ToString();
				cmExcep.SetExceptionType = RensaLioException.ExceptionType.AP_ERROR_WRITING_FILE;
				cmExcep.WriteLog(cmExcep.SetLogFilePath, "parseXML_InitializeXML");
				throw cmExcep;
			}
		}
	}
}
