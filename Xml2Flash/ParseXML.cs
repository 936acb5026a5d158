/*
 * Turns an XML description of a presentation into one SWF per slide and records each slide's frame
 * data in a presentation information XML. InitializeXML loads the document and, for each slide,
 * CreateSlideMML builds that slide's MML. AddObject puts every object's clip on frame 0 through
 * CreateClipMML. AddAnimation has AnimationMML write the object's effects into a frame-keyed
 * SortedList, while the start frames of click effects collect in a list. The MML is then written
 * as a SWF, WriteSlideInfo records the frames and click stops, and SlideProcessedEvent reports
 * progress. The setter properties must be set before InitializeXML; hasAnimations and hasAudio
 * fill up as slides are built and are read only after the last slide.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	/// <summary>
	/// Reads the PPT2XML.xml written by the PowerPoint 2007 engine, lays out each slide's
	/// background, objects and animations as MML through AnimationMML and has each slide's
	/// MML written as a SWF by the Flash engine. The slides' frames, file names and click
	/// stops are written back to the presentation information XML.
	/// </summary>
	public class ParseXML
	{
		#region Events
		public delegate void SlideProcessed(object sender, ProcessSlideEventArgs e);
		/// <summary>
		/// Raised once per slide, after that slide's SWF is written and its info entry updated,
		/// with its 1-based position among all slides and its frame count.
		/// </summary>
		public event SlideProcessed SlideProcessedEvent;
		#endregion

		/// <summary>
		/// Quality of the narrations placed in the slides
		/// </summary>
		public enum AudioQualitySettings
		{
			/// <summary>
			/// Each level maps to an MP3 encoding string in AudioEncoding; VERY_LOW falls to the
			/// default branch there.
			/// </summary>
			HIGH,
			MEDIUM,
			LOW,
			VERY_LOW
		}

		#region Global Declarations
		/// <summary>
		/// Frames per second: ToFrame, the Media header and the total time all use it, so it must
		/// be set before InitializeXML.
		/// </summary>
		private int frameRate = 20;
		private bool useAudio = true;
		/// <summary>
		/// When true, a slide that advances on time is stretched to at least its advance time (see
		/// CreateSlideMML).
		/// </summary>
		private bool rehearsedTimings = true;
		private int imageQuality = 100;
		/// <summary>
		/// When true, every slide gets the watermark clip on frame 0.
		/// </summary>
		private bool demoVersion = false;
		private string logFilePath = "";
		/// <summary>
		/// When true, each slide's MML is also saved into the slide's folder beside the input XML,
		/// if that folder exists.
		/// </summary>
		private bool backup = false;
		private string pptInfoFilePath = "";
		private string outputLocation = "";
		/// <summary>
		/// When true, StartFrame and EndFrame use the rstarttime and rend values of effects whose
		/// rend is above zero.
		/// </summary>
		private bool callFromALIVE = false;
		private AudioQualitySettings audioQuality = AudioQualitySettings.LOW;
		/// <summary>
		/// Created anew by each InitializeXML run and handed to every AnimationMML; it is the
		/// object thrown on any failure.
		/// </summary>
		private RensaLioException exceptionObj = null;
		/// <summary>
		/// Presentation size in points, used when the root or a slide gives no readable size;
		/// AnimationMML always receives these presentation values, not a slide's own.
		/// </summary>
		private double slideWidth = 720;
		private double slideHeight = 540;
		private bool hasAnimations = false;
		private bool hasAudio = false;
		#endregion

		public ParseXML()
		{
			// CultureInfo("") is the invariant culture, so culture-dependent formatting and
			// parsing on this thread, such as Convert.ToInt32 in ToHtmlColor, follow invariant
			// rules; the change stays on the calling thread afterwards.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region Properties
		/// <summary>
		/// All settings are write-only; their values are read when InitializeXML runs.
		/// </summary>
		public int SetFrameRate
		{
			set { frameRate = value; }
		}
		public bool UseAudio
		{
			set { useAudio = value; }
		}
		public bool ReheasredTimings
		{
			set { rehearsedTimings = value; }
		}
		public int SetImageQuality
		{
			set { imageQuality = value; }
		}
		public bool DemoVersion
		{
			set { demoVersion = value; }
		}
		public string LogFilePath
		{
			set { logFilePath = value; }
		}
		public bool Backup
		{
			set { backup = value; }
		}
		public string PptInfoFilePath
		{
			set { pptInfoFilePath = value; }
		}
		public string OutputLocation
		{
			set { outputLocation = value; }
		}
		public bool CallFromALIVE
		{
			set { callFromALIVE = value; }
		}
		public AudioQualitySettings SetAudioQualitySettings
		{
			set { audioQuality = value; }
		}
		#endregion

		/// <summary>
		/// Starts to work with the PPT2XML file: one SWF per slide in the output location.
		/// </summary>
		/// <param name="ppt2xmlPath">PPT2XML.xml written by the PowerPoint 2007 engine</param>
		public void InitializeXML(string ppt2xmlPath)
		{
			exceptionObj = new RensaLioException();
			// The log path is copied at the start of the run, so AnimationMML and the catch block
			// log to the same file.
			exceptionObj.SetLogFilePath = logFilePath;
			try
			{
				XmlDocument ppt2xml = new XmlDocument();
				ppt2xml.Load(ppt2xmlPath);
				XmlElement presentation = ppt2xml.DocumentElement;
				// Root attributes replace the 720x540 defaults only when they parse as invariant
				// numbers.
				slideWidth = ToDouble(presentation.GetAttribute("slidewidth"), slideWidth);
				slideHeight = ToDouble(presentation.GetAttribute("slideheight"), slideHeight);
				// With no output location, the SWFs go beside the input XML.
				if (outputLocation.Length == 0)
					outputLocation = Path.GetDirectoryName(ppt2xmlPath);
				if (!Directory.Exists(outputLocation))
					Directory.CreateDirectory(outputLocation);

				// The presentation information written by the 2007 engine; made here when it is not given
				XmlDocument infoXml = new XmlDocument();
				// A given but missing info file is still saved to that path; with no path,
				// PresentationInfo.xml in the output location is used. In both cases the document
				// starts as an empty skeleton.
				if (pptInfoFilePath.Length > 0 && File.Exists(pptInfoFilePath))
					infoXml.Load(pptInfoFilePath);
				else
				{
					if (pptInfoFilePath.Length == 0)
						pptInfoFilePath = Path.Combine(outputLocation, "PresentationInfo.xml");
					infoXml.LoadXml("<presentation><properties /><slides /></presentation>");
				}

				// Only direct slide children of the root are processed, in document order.
				XmlNodeList slides = presentation.SelectNodes("slide");
				int slideCount = 0;
				double totalTime = 0;
				bool navigationOnClick = false;
				bool hasTransitions = false;
				foreach (XmlElement slide in slides)
				{
					slideCount++;
					ArrayList clickFrames = new ArrayList();
					int totalFrames;
					string slideMML = CreateSlideMML(slide, clickFrames, out totalFrames);
					// The index attribute names the SWF; without it the 1-based position is used,
					// so the third slide becomes Slide3.swf.
					string index = slide.GetAttribute("index").Length > 0 ? slide.GetAttribute("index") : slideCount.ToString();
					string fileName = "Slide" + index + ".swf";

					// The Flash engine turns the MML into the slide's SWF; with the backup kept, the MML stays with the slide's files
					Swf.SwfWriter.WriteSwf(slideMML, Path.Combine(outputLocation, fileName));
					// The backup folder is found by the slide's id, while the MML file inside it
					// is named by index.
					string slideFolder = Path.Combine(Path.GetDirectoryName(ppt2xmlPath), "Slide" + slide.GetAttribute("id"));
					if (backup && Directory.Exists(slideFolder))
						File.WriteAllText(Path.Combine(slideFolder, "Slide" + index + ".mml"), slideMML);

					WriteSlideInfo(infoXml, slide, index, fileName, totalFrames, clickFrames);
					// Example: 100 frames at 20 fps add 5 seconds.
					totalTime += totalFrames / (double)frameRate;
					XmlElement transition = (XmlElement)slide.SelectSingleNode("transition");
					// A single slide that lacks a transition or does not advance on time is enough
					// to mark the presentation as navigated on click.
					if (transition == null || transition.GetAttribute("advanceontime") != "T")
						navigationOnClick = true;
					if (transition != null && transition.GetAttribute("name").Length > 0 && transition.GetAttribute("name") != "ppEffectNone")
						hasTransitions = true;

					ProcessSlideEventArgs slideArgs = new ProcessSlideEventArgs();
					slideArgs.PresentSlide = slideCount;
					slideArgs.TotalSlides = slides.Count;
					slideArgs.FramesInCurrentSlide = totalFrames;
					slideArgs.SlideName = fileName;
					// The event reports the slide's own size when given, falling back to the
					// presentation size.
					slideArgs.SlideWidth = ToDouble(slide.GetAttribute("slidewidth"), slideWidth);
					slideArgs.SlideHeight = ToDouble(slide.GetAttribute("slideheight"), slideHeight);
					if (transition != null)
						slideArgs.TransitionSettings = transition.GetAttribute("name");
					if (SlideProcessedEvent != null)
						SlideProcessedEvent(this, slideArgs);
				}

				// SetProperty only fills properties already in the info XML, so a skeleton built
				// above gets none of these.
				SetProperty(infoXml, "animations", hasAnimations.ToString().ToLower());
				SetProperty(infoXml, "audio", hasAudio ? "on" : "off");
				SetProperty(infoXml, "transitions", hasTransitions.ToString().ToLower());
				SetProperty(infoXml, "navigationonclick", navigationOnClick.ToString().ToLower());
				SetProperty(infoXml, "totaltime", Convert.ToString(Math.Round(totalTime, 2), CultureInfo.InvariantCulture));
				// Saved once after all slides; a failure part-way leaves the info file unsaved
				// while earlier slides' SWFs are already written.
				infoXml.Save(pptInfoFilePath);
			}
			catch (Exception ex)
			{
				// Any failure, including one inside AnimationMML, ends the whole run: the full
				// exception text goes into Description and the log, and the run's exception object
				// is thrown in place of the original.
				exceptionObj.Description = ex.ToString();
				exceptionObj.WriteLog(logFilePath, "XML2Flash_InitializeXML", true);
				throw exceptionObj;
			}
		}

		#region Slide MML
		/// <summary>
		/// Lays out one slide: background, objects placed on the first frame and their animations
		/// frame by frame; the frames where the slide waits for a click are added to clickFrames.
		/// </summary>
		private string CreateSlideMML(XmlElement slide, ArrayList clickFrames, out int totalFrames)
		{
			double width = ToDouble(slide.GetAttribute("slidewidth"), slideWidth);
			double height = ToDouble(slide.GetAttribute("slideheight"), slideHeight);
			// Maps frame number to the MML that AnimationMML adds at that frame; every object on
			// the slide adds to it through AddAnimation.
			SortedList objectMomentFrame = new SortedList();
			StringBuilder firstFrame = new StringBuilder();
			// Stays white unless the background node carries a valid nine-digit colour.
			string background = "#FFFFFF";
			int lastFrame = 0;

			// Frame 0 holds this script, then the background clip at depth 1, then the object
			// clips in content order.
			firstFrame.Append("\r\n<script>System.security.allowDomain(\"*\");</script>");
			XmlElement backgroundNode = (XmlElement)slide.SelectSingleNode("background");
			if (backgroundNode != null)
			{
				background = ToHtmlColor(backgroundNode.GetAttribute("color"), background);
				if (backgroundNode.GetAttribute("image").Length > 0)
					firstFrame.Append("\r\n<MovieClip id=\"BackgroundClip\" pos=\"0,0\" depth=\"1\" >\r\n<Image encodingQuality=\"" + imageQuality + "\" src=\"" + backgroundNode.GetAttribute("image") + "\" size=\"" + Invariant(width) + "," + Invariant(height) + "\" />\r\n</MovieClip>");
			}

			// each object is a clip; a text's paragraphs that have effects of their own are clips of their own
			int depth = 0;
			foreach (XmlElement shape in slide.SelectNodes("content/type"))
			{
				// Depths step by 10 (10, 20, 30...), and clip ids and instance names are built
				// from the depth, so each clip on a slide gets its own name.
				depth += 10;
				AddObject(shape, shape, depth, firstFrame, objectMomentFrame, clickFrames, ref lastFrame);
				// A paragraph with its own animation becomes a separate clip after its text shape,
				// and the shape's clip leaves that paragraph out (see CreateClipMML).
				if (shape.GetAttribute("name") == "text")
					foreach (XmlElement paragraph in shape.SelectNodes(".//paragraph[animation]"))
					{
						depth += 10;
						AddObject(shape, paragraph, depth, firstFrame, objectMomentFrame, clickFrames, ref lastFrame);
					}
			}

			// slide time from rehearsed timings
			XmlElement transition = (XmlElement)slide.SelectSingleNode("transition");
			if (rehearsedTimings && transition != null && transition.GetAttribute("advanceontime") == "T")
			{
				// The advance time is in milliseconds, and the -1 turns a count into the last
				// frame index. Example: 5000 ms at 20 fps gives 100, so the last frame is 99 and
				// totalFrames is 100 (5 s).
				int slideFrames = ToFrame(ToDouble(transition.GetAttribute("advancetime"), 0)) - 1;
				if (slideFrames > lastFrame)
					lastFrame = slideFrames;
			}
			// Content placed beyond every effect's end frame still extends the slide.
			foreach (int frame in objectMomentFrame.Keys)
				if (frame > lastFrame)
					lastFrame = frame;

			// Sorted so WriteSlideInfo numbers click stops in frame order.
			clickFrames.Sort();
			StringBuilder slideMML = new StringBuilder();
			slideMML.Append("<Media size=\"" + Invariant(width) + "," + Invariant(height) + "\" debug=\"no\" frameRate=\"" + frameRate + "\" background=\"" + background + "\" >");
			// Frames 0 through lastFrame inclusive; frames without content are still written,
			// empty, so the timing holds.
			for (int frame = 0; frame <= lastFrame; frame++)
			{
				slideMML.Append("\r\n<frame>");
				if (frame == 0)
				{
					slideMML.Append(firstFrame.ToString());
					if (demoVersion)
						slideMML.Append(WaterMarkMML(width, height));
				}
				// The non-generic SortedList indexer returns null for a missing key, so frames
				// without effect content add nothing.
				if (objectMomentFrame[frame] != null)
					slideMML.Append(objectMomentFrame[frame].ToString());
				// waits for the click that starts the next effect, and at the slide's end
				if (clickFrames.Contains(frame + 1) || frame == lastFrame)
					slideMML.Append("\r\n<script>stop();</script>");
				slideMML.Append("\r\n</frame>");
			}
			slideMML.Append("\r\n</Media>");
			totalFrames = lastFrame + 1;
			return slideMML.ToString();
		}

		/// <summary>
		/// Places an object (a shape, or a paragraph of a text) on the first frame and writes its effects.
		/// </summary>
		private void AddObject(XmlElement shape, XmlElement part, int depth, StringBuilder firstFrame, SortedList objectMomentFrame, ArrayList clickFrames, ref int lastFrame)
		{
			// Filled by CreateClipMML and passed unchanged to every effect of this object.
			Hashtable clipPos = new Hashtable();
			string clipMML = CreateClipMML(shape, part, depth, clipPos);
			ArrayList animations = new ArrayList();
			foreach (XmlElement animation in part.SelectNodes("animation"))
				animations.Add(animation);
			// Effects are ordered by start frame; ArrayList.Sort is not stable, so effects
			// starting on the same frame have no guaranteed order.
			animations.Sort(new AnimationStartComparer(this));

			// An object whose first effect is an entrance stays hidden until that effect
			bool hidden = false;
			if (animations.Count > 0)
			{
				XmlElement first = (XmlElement)animations[0];
				// Only the earliest effect decides: if it is not an exit and its visible value is
				// F, the clip starts at alpha 0 on frame 0.
				hidden = !IsExit(first) && ChildText(first, "visible") == "F";
			}
			// Audio objects give empty clip MML, so nothing is placed for them, but their effects
			// are still written.
			if (clipMML.Length > 0)
				firstFrame.Append(clipMML.Replace("alpha=\"100\"", hidden ? "alpha=\"0\"" : "alpha=\"100\""));

			foreach (XmlElement animation in animations)
			{
				int endFrame = AddAnimation(animation, depth, clipMML, clipPos, objectMomentFrame);
				if (endFrame > lastFrame)
					lastFrame = endFrame;
				// Each on-click effect records its start frame, and CreateSlideMML stops on the
				// frame before it; the same frame can be recorded more than once.
				if (ChildText(animation, "advancemode") == "pageclick")
					clickFrames.Add(StartFrame(animation));
				// Set for any object with at least one effect, audio objects included.
				hasAnimations = true;
			}
		}

		/// <summary>
		/// MML of one object's clip, defined and placed on the first frame; fills clipPos with the
		/// position values AnimationMML reads.
		/// </summary>
		private string CreateClipMML(XmlElement shape, XmlElement part, int depth, Hashtable clipPos)
		{
			string type = shape.GetAttribute("name");
			// The depth-based id and clip_ instance name are how AnimationMML, through clipPos,
			// addresses this clip.
			string clipId = "Clip_" + depth;
			// Geometry comes from the part, so a paragraph clip uses the paragraph's own box;
			// rotation always comes from the shape, as unparsed text.
			double left = ToDouble(part.GetAttribute("left"), 0);
			double top = ToDouble(part.GetAttribute("top"), 0);
			double width = ToDouble(part.GetAttribute("width"), 0);
			double height = ToDouble(part.GetAttribute("height"), 0);
			string rotation = shape.GetAttribute("rotation").Length > 0 ? shape.GetAttribute("rotation") : "0";

			// Needs a fresh Hashtable on each call, since Add throws on a key already present.
			clipPos.Add("clipid", clipId);
			clipPos.Add("id", shape.GetAttribute("id"));
			clipPos.Add("left", Invariant(left));
			clipPos.Add("top", Invariant(top));
			clipPos.Add("width", Invariant(width));
			clipPos.Add("height", Invariant(height));
			clipPos.Add("angle", rotation);
			clipPos.Add("mcInstance", "clip_" + depth);
			// A movie shape is reported to AnimationMML as video.
			clipPos.Add("type", type == "movie" ? "video" : type);

			StringBuilder clipMML = new StringBuilder();
			string media = ChildText(shape, "audiopath");
			// Audio is never drawn: with audio on and a path given, only its source is recorded
			// for AnimationMML.
			if (type == "audio")
			{
				if (!useAudio || media.Length == 0)
					return "";
				hasAudio = true;
				clipPos.Add("audioSrc", media);
				return "";
			}

			// The alpha="100" text is the marker AddObject replaces to hide the clip until its
			// entrance.
			clipMML.Append("\r\n<MovieClip id=\"" + clipId + "\" instance=\"clip_" + depth + "\" pos=\"" + Invariant(left) + "," + Invariant(top) + "\" depth=\"" + depth + "\" angle=\"" + rotation + "\" alpha=\"100\" >");
			if (type == "text")
			{
				// the shape's own look under its text; the paragraphs that are not clips of their own
				string background = part == shape ? ChildText(shape, "textbackground/path") : "";
				if (background.Length > 0)
					clipMML.Append("\r\n<Image encodingQuality=\"" + imageQuality + "\" src=\"" + background + "\" size=\"" + Invariant(width) + "," + Invariant(height) + "\" />");
				clipMML.Append("\r\n<TextField flags=\"noselect,Html,multiline,wordwrap\" size=\"" + Invariant(width) + "," + Invariant(height) + "\" >");
				// The shape clip takes every paragraph without its own effect, and a paragraph
				// clip takes just itself. Example: of three paragraphs with only the second
				// animated, the shape clip holds the first and third.
				foreach (XmlElement paragraph in part == shape ? shape.SelectNodes(".//paragraph[not(animation)]") : part.SelectNodes("self::paragraph"))
				{
					clipMML.Append("<p>");
					foreach (XmlElement run in paragraph.SelectNodes(".//run"))
						clipMML.Append(run.GetAttribute("htmlprefix") + System.Security.SecurityElement.Escape(run.InnerText) + run.GetAttribute("htmlsuffix"));
					clipMML.Append("</p>");
				}
				clipMML.Append("</TextField>");
			}
			else
			{
				// a picture's image, a media's poster image or a table's image
				string image = ChildText(shape, "path").Length > 0 ? ChildText(shape, "path") : ChildText(shape, "imgpath");
				XmlElement tableImage = (XmlElement)shape.SelectSingleNode("tableimage");
				if (image.Length == 0 && tableImage != null)
					image = tableImage.GetAttribute("name");
				if (image.Length > 0)
					clipMML.Append("\r\n<Image encodingQuality=\"" + imageQuality + "\" src=\"" + image + "\" size=\"" + Invariant(width) + "," + Invariant(height) + "\" />");
			}
			// A movie path adds a Video element to any kind of clip, after its image.
			media = ChildText(shape, "moviepath");
			if (media.Length > 0)
				clipMML.Append("\r\n<Video src=\"" + media + "\" size=\"" + Invariant(width) + "," + Invariant(height) + "\" />");
			clipMML.Append("\r\n</MovieClip>");
			return clipMML.ToString();
		}

		/// <summary>
		/// Writes one effect, and the effects that run with it on the same object, into the
		/// object's frames through AnimationMML. Returns the last frame the effect takes.
		/// </summary>
		private int AddAnimation(XmlElement animation, int depth, string clipMML, Hashtable clipPos, SortedList objectMomentFrame)
		{
			// A new AnimationMML per effect, given the presentation size rather than the slide's.
			AnimationMML animationMML = new AnimationMML();
			animationMML.ExceptionObj = exceptionObj;
			animationMML.slideWidth = slideWidth;
			animationMML.slideHeight = slideHeight;
			animationMML.audioQuality = AudioEncoding();

			// Frames come from StartFrame and EndFrame, so the effect is at least one frame long.
			int startFrame = StartFrame(animation);
			int endFrame = EndFrame(animation);
			bool text = clipPos["type"].ToString() == "text";
			XmlNodeList subAnimations = animation.SelectNodes("subanimation/animation");
			// A plain effect is written alone and its own end frame is returned.
			if (subAnimations.Count == 0)
			{
				animationMML.CreateAnimationMML(startFrame, endFrame, depth, ChildText(animation, "effecttype"), new StringBuilder(clipMML), AnimationAttributes(animation), clipPos, objectMomentFrame, false, text, false);
				return endFrame;
			}

			// effects combined on one object are tweened together
			Hashtable attributeValue = AnimationAttributes(animation);
			// With sub-effects, the main one and each sub-effect are written with the three flags
			// true, then CreateSubAnimation runs once over the combined span using the main
			// effect's values.
			animationMML.CreateAnimationMML(startFrame, endFrame, depth, ChildText(animation, "effecttype"), new StringBuilder(clipMML), attributeValue, clipPos, objectMomentFrame, true, text, true);
			foreach (XmlElement subAnimation in subAnimations)
			{
				int subStart = StartFrame(subAnimation);
				int subEnd = EndFrame(subAnimation);
				animationMML.CreateAnimationMML(subStart, subEnd, depth, ChildText(subAnimation, "effecttype"), new StringBuilder(clipMML), AnimationAttributes(subAnimation), clipPos, objectMomentFrame, true, text, true);
				// Example: a main effect on frames 11 to 31 and a sub-effect on 21 to 41 give a
				// combined span of 11 to 41, and 41 is returned.
				if (subStart < startFrame)
					startFrame = subStart;
				if (subEnd > endFrame)
					endFrame = subEnd;
			}
			animationMML.CreateSubAnimation(startFrame, endFrame, depth, attributeValue, clipPos, objectMomentFrame);
			return endFrame;
		}

		/// <summary>
		/// The effect's values under the names AnimationMML reads
		/// </summary>
		private Hashtable AnimationAttributes(XmlElement animation)
		{
			Hashtable attributeValue = new Hashtable();
			// Stored through bool.ToString, so the value is "True" or "False".
			attributeValue.Add("isexit", IsExit(animation).ToString());
			// loop and rewindatend are added only when T; otherwise the key is missing.
			if (ChildText(animation, "loop") == "T")
				attributeValue.Add("loop", "T");
			if (ChildText(animation, "rewindatend") == "T")
				attributeValue.Add("rewindatend", "T");

			XmlElement effectParams = (XmlElement)animation.SelectSingleNode("effectparams");
			attributeValue.Add("direction", effectParams != null ? effectParams.GetAttribute("direction") : "");
			// amount defaults to "0" and direction to empty when effectparams or the attribute is
			// missing.
			attributeValue.Add("amount", effectParams != null && effectParams.GetAttribute("amount").Length > 0 ? effectParams.GetAttribute("amount") : "0");
			if (effectParams != null)
			{
				// These four keys are added only when non-empty.
				foreach (string name in new string[] { "color2", "path", "size", "newfont" })
					if (effectParams.GetAttribute(name).Length > 0)
						attributeValue.Add(name, effectParams.GetAttribute(name));
			}

			XmlElement effectInfo = (XmlElement)animation.SelectSingleNode("effectinfo");
			// The sound effect is added only with audio on and when the named file exists;
			// File.Exists returns false for an empty name.
			if (useAudio && effectInfo != null && File.Exists(effectInfo.GetAttribute("soundeffectname")))
			{
				attributeValue.Add("soundeffect", "\r\n<Audio src=\"" + effectInfo.GetAttribute("soundeffectname") + "\" type=\"start\" encoding=\"" + AudioEncoding() + "\" />");
				hasAudio = true;
			}
			return attributeValue;
		}
		#endregion

		#region Timings
		/// <summary>
		/// Frame where the effect starts: its start time, or its rehearsed start time when the
		/// animations are taken as rehearsed, counted from frame 1 (frame 0 shows the slide as it opens,
		/// and a slide waits there for its first click; the slides XML keys a slide by frame 0).
		/// </summary>
		private int StartFrame(XmlElement animation)
		{
			double start = ToDouble(ChildText(animation, "starttime"), 0);
			// Rehearsed times apply only in ALIVE calls and only when rend is above zero; an
			// unreadable rstarttime keeps the starttime.
			if (callFromALIVE && ToDouble(ChildText(animation, "rend"), 0) > 0)
				start = ToDouble(ChildText(animation, "rstarttime"), start);
			return ToFrame(start) + 1;
		}

		private int EndFrame(XmlElement animation)
		{
			double start = ToDouble(ChildText(animation, "starttime"), 0);
			// Without a readable end, the end is start plus duration, both in milliseconds.
			double end = ToDouble(ChildText(animation, "end"), start + ToDouble(ChildText(animation, "duration"), 0));
			if (callFromALIVE && ToDouble(ChildText(animation, "rend"), 0) > 0)
				end = ToDouble(ChildText(animation, "rend"), end);
			int endFrame = ToFrame(end) + 1;
			int startFrame = StartFrame(animation);
			// Example: start and end both 1000 ms at 20 fps give start 21 and end 21, which
			// becomes 22.
			return endFrame > startFrame ? endFrame : startFrame + 1;
		}

		private int ToFrame(double milliSeconds)
		{
			// Converts milliseconds to frames, rounding halves away from zero. Example: 1025 ms at
			// 20 fps is 20.5, which gives 21.
			return (int)Math.Round(milliSeconds * frameRate / 1000, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Orders effects by StartFrame, so in ALIVE calls the rehearsed timings also decide the
		/// order.
		/// </summary>
		private class AnimationStartComparer : IComparer
		{
			private ParseXML parser;
			internal AnimationStartComparer(ParseXML parser)
			{
				this.parser = parser;
			}
			public int Compare(object x, object y)
			{
				return parser.StartFrame((XmlElement)x).CompareTo(parser.StartFrame((XmlElement)y));
			}
		}
		#endregion

		#region Presentation information
		/// <summary>
		/// Writes the slide's SWF name, frames and click stops, which PPT2Flash turns into the slides XML.
		/// </summary>
		private void WriteSlideInfo(XmlDocument infoXml, XmlElement slide, string index, string fileName, int totalFrames, ArrayList clickFrames)
		{
			XmlNode slides = infoXml.SelectSingleNode("presentation/slides");
			// An existing slide entry is matched by id and updated in place; its index attribute
			// is set only when the entry is created.
			XmlElement slideInfo = (XmlElement)slides.SelectSingleNode("slide[@id='" + slide.GetAttribute("id") + "']");
			if (slideInfo == null)
			{
				slideInfo = infoXml.CreateElement("slide");
				slideInfo.SetAttribute("id", slide.GetAttribute("id"));
				slideInfo.SetAttribute("index", index);
				slides.AppendChild(slideInfo);
			}
			SetChild(slideInfo, "width", Convert.ToString(ToDouble(slide.GetAttribute("slidewidth"), slideWidth), CultureInfo.InvariantCulture));
			SetChild(slideInfo, "height", Convert.ToString(ToDouble(slide.GetAttribute("slideheight"), slideHeight), CultureInfo.InvariantCulture));
			SetChild(slideInfo, "fileurl", fileName);
			SetChild(slideInfo, "totalframes", totalFrames.ToString());
			// Click stops are rebuilt on each run: the old animations element is dropped, and a
			// new one is added only when the slide has clicks.
			XmlNode animations = slideInfo.SelectSingleNode("animations");
			if (animations != null)
				slideInfo.RemoveChild(animations);
			if (clickFrames.Count > 0)
			{
				animations = infoXml.CreateElement("animations");
				for (int click = 0; click < clickFrames.Count; click++)
				{
					XmlElement animation = infoXml.CreateElement("animation");
					// Ids are 1-based in click order. Example: clicks at frames 31 and 61 give
					// animation 1 at frame 31 and animation 2 at frame 61.
					animation.SetAttribute("id", (click + 1).ToString());
					animation.SetAttribute("frame", clickFrames[click].ToString());
					animations.AppendChild(animation);
				}
				slideInfo.AppendChild(animations);
			}
		}

		private static void SetChild(XmlElement parent, string name, string value)
		{
			// Updates the first child of that name, or appends one when none exists.
			XmlNode child = parent.SelectSingleNode(name);
			if (child == null)
				child = parent.AppendChild(parent.OwnerDocument.CreateElement(name));
			child.InnerText = value;
		}

		private static void SetProperty(XmlDocument infoXml, string name, string value)
		{
			// Only an existing property is updated; an unknown name is ignored.
			XmlNode property = infoXml.SelectSingleNode("presentation/properties/" + name);
			if (property != null)
				property.InnerText = value;
		}
		#endregion

		#region Helpers
		private string WaterMarkMML(double width, double height)
		{
			// Placed relative to the slide's bottom-right corner at depth 15000; on a 720x540
			// slide it sits at 265,510.
			return "\r\n<MovieClip id=\"WaterMark\" pos=\"" + Invariant(width - 455) + "," + Invariant(height - 30) + "\" depth=\"15000\" alpha=\"100\" size=\"450,25\" background=\"#FFFFFF\" >"
				+ "<TextField flags=\"noselect,Html,autosize\" size=\"335,25\" align=\"center\" ><font color=\"#05409A\" face=\"Arial Black\" size=\"15\">PowerPoint to Flash SDK Trial Version</font></TextField>"
				+ "</MovieClip>";
		}

		private string AudioEncoding()
		{
			// HIGH, MEDIUM and LOW map to their own MP3 strings; VERY_LOW uses the default.
			switch (audioQuality)
			{
				case AudioQualitySettings.HIGH:
					return "mp3(32)";
				case AudioQualitySettings.MEDIUM:
					return "mp3(16)";
				case AudioQualitySettings.LOW:
					return "mp3(12)";
				default:
					return "mp3(8)";
			}
		}

		private static bool IsExit(XmlElement animation)
		{
			// Matches the exit attribute against true without regard to case; a missing attribute
			// counts as not an exit.
			return string.Compare(animation.GetAttribute("exit"), "true", true) == 0;
		}

		private static string ChildText(XmlElement parent, string name)
		{
			XmlNode child = parent.SelectSingleNode(name);
			// Returns the trimmed text of the first matching child, or empty when there is none.
			return child != null ? child.InnerText.Trim() : "";
		}

		private static double ToDouble(string value, double defaultValue)
		{
			double result;
			// Parsing is invariant, so 1.5 parses while 1,5 falls back to the default.
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return result;
			return defaultValue;
		}

		private static string Invariant(double value)
		{
			// Coordinates and sizes always use a dot as decimal separator, whatever the thread
			// culture.
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "RRRGGGBBB" (three decimal digits each) as an HTML colour
		/// </summary>
		private static string ToHtmlColor(string rgb, string defaultColor)
		{
			// Example: 255128000 gives #FF8000. Any other length or a non-numeric part gives the
			// default.
			if (rgb.Length != 9)
				return defaultColor;
			try
			{
				return "#" + Convert.ToInt32(rgb.Substring(0, 3)).ToString("X2") + Convert.ToInt32(rgb.Substring(3, 3)).ToString("X2") + Convert.ToInt32(rgb.Substring(6, 3)).ToString("X2");
			}
			catch
			{
				return defaultColor;
			}
		}
		#endregion
	}
}
