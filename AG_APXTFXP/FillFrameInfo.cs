/*
 * Turns one slide's object list into frame-based markup and hands it to
 * ExtraFunctions.CreateSlideFlash. GetFrameInfomation walks the objects and dispatches each one by
 * runtime type name to a builder. Each builder appends clip markup straight to the slide buffer at
 * the next depth, and queues timed markup in per-frame tables keyed by frame index.
 * createAnimation resolves each animation against the animation-timing table. createSlideMML then
 * writes the frames in order, merging the queued markup and stop scripts. Flags, paths and the
 * exception object are static and shared by every instance, while most per-slide state sits in
 * instance fields reset at the start of each slide.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Collections;
using System.Xml;
using System.Threading;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Holds the state for building slides one at a time: set paths and flags through the
	/// write-only properties, then call GetFrameInfomation once per slide; the tables it fills are
	/// only valid during that call.
	/// </summary>
	[CLSCompliant(true)]
	internal class FillFrameInfo :IDisposable,IEnumerable
	{
		/// <summary>
		/// Frame at which a looping transition sound is unloaded. It holds the earliest start frame
		/// among animations whose after-effect names a sound, with 0 meaning not yet set, and is
		/// reset to 0 for each slide.
		/// </summary>
		private int transitionSoundStopAt	= 0;
		/// <summary>
		/// Set once any animation carries a sound. GetFrameInfomation does not clear it, so it
		/// stays true for later slides built by the same instance and is what
		/// UseTransitionSoundInNextSlide reports.
		/// </summary>
		private bool isSoundInAnimations	= false;

		/// <summary>
		/// Depth of the shared Pointer clip, taken from layerForObject when the first pointer is
		/// built; later pointers queue their placements at this same depth.
		/// </summary>
		private int pointerLayer			= 0;

		/// <summary>
		/// Written as encodingQuality on every Image tag and passed to the object builders; it can
		/// only be set from outside.
		/// </summary>
		private int imageQty			= 0;
		internal int ImageQty
		{
			set{imageQty = value;}
		}

		/// <summary>
		/// Frame count of the slide being built, kept so createAnimation can put hide-on-click
		/// markup at the last frame key, totalFramesIn - 1, and detect dims that end on the last
		/// frame.
		/// </summary>
		private int totalFramesIn		= 0;
		/// <summary>
		/// The static flags and paths below are shared by every instance, so setting one affects
		/// every slide built afterwards by any instance.
		/// </summary>
		static internal bool addPPT2FlashSDKWaterMark	= false;
		private int slideNo				= 0;
		/// <summary>
		/// Click document and its root, created and extended by ExtraFunctions.WriteClicksXMLFile
		/// through ref parameters; its InnerXml is stored per slide and the document is dropped in
		/// GetFrameInfomation's finally block.
		/// </summary>
		XmlDocument xmDomForClicksXML		= null;
		XmlElement xmRootElementForClicksXML = null;
		/// <summary>
		/// When set, a click document is built for each slide and click entries are written for
		/// frames that have stop scripts.
		/// </summary>
		static internal bool writeClickXml = false;
		static internal bool addRemoveTag	= false;
		/// <summary>
		/// When set, createSlideMML writes the stop scripts from stopScript into their frames, and
		/// after-effects that need an extra final frame attach it to the stop table instead of the
		/// frame table.
		/// </summary>
		internal bool putStopAfterAnimation	= false;

		static internal bool createThumbNail = false;

		/// <summary>
		/// Single exception object shared by all instances. Each catch block fills in message,
		/// description and type on it and throws it, and a few catch blocks first replace it with a
		/// fresh instance.
		/// </summary>
		static internal RensaLioException cmExcep= null;
		internal static RensaLioException CmExcep
		{
			set{cmExcep = value;}
		}

		/// <summary>
		/// Running depth counter: every clip built for a slide takes the next value as both its
		/// depth and its id suffix. It is reset to 0 per slide, so the first clip gets depth 1.
		/// </summary>
		internal int layerForObject			= 0;

		/// <summary>
		/// Clip id to clip markup, filled as each object is built; only the first markup stored
		/// under an id is kept. It is handed to animationsMML when after-effects and animations are
		/// built.
		/// </summary>
		internal Hashtable clipMML			= null;
		/// <summary>
		/// Frame index to markup inserted into that frame. Several contributions to one frame are
		/// joined with CRLF, and createSlideMML writes them in frame order.
		/// </summary>
		internal Hashtable annimatedFrames	= null;
		/// <summary>
		/// Frame index to stop scripts, and for some after-effects extra frames as well.
		/// createAnimation adds entries whether or not stops are enabled; createSlideMML writes
		/// them only when putStopAfterAnimation is set.
		/// </summary>
		internal SortedList stopScript		= null;

		private ExtraFunctions allFunction = new ExtraFunctions();
		/// <summary>
		/// Prefix for every clip id; together with the depth it forms ids like clipNameClip_3,
		/// which are the keys of clipMML.
		/// </summary>
		internal string clipName			= "";
		internal string ClipName
		{
			set{ clipName = value;}
		}
		/// <summary>
		/// Frames per second, written into the Media tag and used by createAnimation to turn an
		/// animation's endTime in milliseconds into a frame number.
		/// </summary>
		internal int frameRate				= 20;

		static internal bool CreateThumbNail
		{
			set{createThumbNail = value;}
		}

		/// <summary>
		/// Folder where bk.jpg and bkScreen.jpg are written and read; file names are joined to it
		/// with a backslash.
		/// </summary>
		static internal string saveBkFlashPath = "";
		static internal string thumbNailPath = "";
		static internal string SaveBkFlashPath
		{
			set{saveBkFlashPath = value;}
		}

		static internal string ThumbNailPath
		{
			// An empty or null value falls back to whatever saveBkFlashPath holds at that moment,
			// so SaveBkFlashPath has to be set first for the fallback to point anywhere useful.
			set
			{
				if(value!=null && value.Length>0)	thumbNailPath = value;
				else	thumbNailPath = saveBkFlashPath;
			}
		}

		static internal bool AddPPT2FlashSDKWaterMark
		{
			set{addPPT2FlashSDKWaterMark = value;}
		}

		internal string audioTagRemove = "";
		/// <summary>
		/// Folder checked for a per-slide narration file named slide followed by the slide number
		/// and .wav; when that file exists it is streamed from the first frame.
		/// </summary>
		string audioFilePath			= "";
		static internal bool AddRemoveTag {set{addRemoveTag = value;}}
		static internal bool WriteClickXml {set{writeClickXml = value;}}
		internal string clickXmlPath = "";
		internal string ClickXmlPath {set{clickXmlPath = value;}}
		internal bool PutStop {set{putStopAfterAnimation = value;}}
		/// <summary>
		/// True until the first pointer is built. The Pointer clip definition is therefore written
		/// once per instance, and later pointers only reuse pointerLayer; nothing here sets it back
		/// to true.
		/// </summary>
		internal bool createPointerMC = true;
		internal string AudioFilePath {set{audioFilePath = value;}}
		/// <summary>
		/// This function fetches all information about the slide like animations, images misc.
		/// </summary>
		/// <param name="slideObjects">All slide objects</param>
		/// <param name="slideNumber">Slide Number</param>
		/// <param name="slideWidth">Slide Width</param>
		/// <param name="slideHeight">Slide Height</param>
		/// <param name="slideTitle">Title</param>
		/// <param name="totalFrames">Total Frames</param>
		/// <param name="animationTimings">Animation Timing</param>
		/// <param name="clickXmlSL">XML for Interactivity</param>
		/// <param name="useRehearseTime">For PP 2000</param>
		/// <param name="extraTags">Extra Tags for Media Tag</param>
		internal void GetFrameInfomation(IEnumerable slideObjects, int slideNumber, double slideWidth, double slideHeight, string slideTitle, int totalFrames, Hashtable animationTimings, 
											SortedList clickXmlSL, bool useRehearseTime, ExtraTags extraTags)
		{
			// Builds one slide. The background opens the Media tag and the first frame, and other
			// objects append their clips at rising depths while queuing timed markup.
			// createSlideMML then writes all frames, and the result goes to CreateSlideFlash under
			// the slide number. With click XML enabled, the slide's click document is also stored
			// in clickXmlSL.
			if(cmExcep!=null)	cmExcep.WriteLog(cmExcep.SetLogFilePath, "\r\n*************Start Object Plotting Slide " + slideNumber + " at time : " + DateTime.Now.ToString());

			// Resets the per-slide state. Depth numbering restarts and the frame, stop and clip
			// tables are replaced, so only isSoundInAnimations, createPointerMC and pointerLayer
			// carry over from earlier slides.
			this.transitionSoundStopAt	= 0;
			this.layerForObject			= 0;
			totalFramesIn				= totalFrames;
			this.slideNo				= slideNumber;
			string transitionInfo		= "";
			StringBuilder slideMML		= new StringBuilder();
			annimatedFrames				= new Hashtable();
			stopScript					= new SortedList();
			string lNameTag				= "";
			IEnumerator slideInfo		= slideObjects.GetEnumerator();
			clipMML						= new Hashtable();

			TextBackGround		currentText		= null;
			ImageObject			currentImage	= null;
			AudioObject			currentAudio	= null;
			BackGroundForSLide	currentBkgrnd	= null;
			Transition			currentTransition = null;
			Annotation			currentAnnotation = null;
			Pointer				currentPointer	= null;
			TableObject			currentTable	= null;
			MovieObject currentMovie = null;
			// Starts the click document before any object is processed. When the slide is placed
			// on the configured canvas, the canvas size is recorded instead of the slide size.
			if(writeClickXml)
			{
				//0 for start,totalframes for end
				if(extraTags.SetResolutionForSlide)
					allFunction.WriteClicksXMLFile(ref xmDomForClicksXML, ref xmRootElementForClicksXML, true, "", 0, slideTitle, "", "", extraTags.CanvasWidth, extraTags.CanvasHeight, totalFrames+4);
				else
					allFunction.WriteClicksXMLFile(ref xmDomForClicksXML, ref xmRootElementForClicksXML, true, "", 0, slideTitle, "", "", slideWidth, slideHeight, totalFrames+4);
			}
			try
			{
				// Objects are dispatched by the simple name of their runtime type, so a subclass
				// or an unlisted type is skipped. The background object has to come first, because
				// createBackGroundForSlide writes the opening Media tag and first frame that every
				// later clip is appended into.
				while(slideInfo.MoveNext())
				{
					lNameTag = slideInfo.Current.GetType().Name;
					if(lNameTag=="BackGroundForSLide")	//BackGround here
					{
						currentBkgrnd = new BackGroundForSLide();
						currentBkgrnd = (BackGroundForSLide)slideInfo.Current;
						lNameTag = "";
						createBackGroundForSlide(currentBkgrnd, ref slideMML,slideWidth, slideHeight, extraTags);
					}
					else if(lNameTag == "Transition")
					{
						// A transition adds a second click entry naming this slide's output file
						// and its transition settings. Its sound, if any, is built as a separate
						// output.
						currentTransition = new Transition();
						currentTransition = (Transition) slideInfo.Current;
						transitionInfo = currentTransition.TransitionSettings;
						if(writeClickXml)
						{
							if(extraTags.SetResolutionForSlide)
								allFunction.WriteClicksXMLFile(ref xmDomForClicksXML, ref xmRootElementForClicksXML, false, "slide" + slideNumber + ".swf", 0, slideTitle, transitionInfo, clickXmlPath, extraTags.CanvasWidth, extraTags.CanvasHeight, totalFrames+4);
							else
								allFunction.WriteClicksXMLFile(ref xmDomForClicksXML, ref xmRootElementForClicksXML, false, "slide" + slideNumber + ".swf", 0, slideTitle, transitionInfo, clickXmlPath, slideWidth, slideHeight, totalFrames+4);
						}
						createTransitionSoundTag(currentTransition, extraTags.SetDecimalSep);
						lNameTag = "";
					}
					else if(lNameTag == "ImageObject")
					{
						currentImage = new ImageObject();
						currentImage = (ImageObject) slideInfo.Current;
						createImage(currentImage,ref slideMML,slideWidth, slideHeight, ref this.annimatedFrames, animationTimings,useRehearseTime, extraTags);
						lNameTag = "";
					}
					else if(lNameTag == "TextBackGround")
					{
						currentText = new TextBackGround();
						currentText = (TextBackGround) slideInfo.Current;
						createTextBox(currentText, ref slideMML,slideWidth, slideHeight, ref this.annimatedFrames, animationTimings,useRehearseTime, extraTags);
						lNameTag = "";
					}
					else if(lNameTag == "AudioObject")
					{
						currentAudio = new AudioObject();
						currentAudio = (AudioObject) slideInfo.Current;
						createAudio(currentAudio, ref this.annimatedFrames, extraTags);
						lNameTag = "";
					}
					else if(lNameTag == "MovieObject")
					{
						currentMovie = new MovieObject();
						currentMovie = (MovieObject) slideInfo.Current;
						createMovie(currentMovie, ref slideMML, extraTags);
						lNameTag = "";
					}
					else if(lNameTag == "Annotation")
					{
						currentAnnotation = new Annotation();
						currentAnnotation = (Annotation) slideInfo.Current;
						createAnnotation(currentAnnotation, ref this.annimatedFrames, extraTags);
						lNameTag = "";
					}
					else if(lNameTag == "Pointer")
					{
						currentPointer = new Pointer();
						currentPointer = (Pointer) slideInfo.Current;
						createPointer(currentPointer, ref slideMML, ref this.annimatedFrames, extraTags);
						lNameTag = "";
					}
					else if(lNameTag == "TableObject")
					{
						currentTable = new TableObject();
						currentTable = (TableObject) slideInfo.Current;
						createTable(currentTable,ref slideMML,slideWidth, slideHeight, ref this.annimatedFrames, animationTimings,useRehearseTime, extraTags);
						lNameTag = "";
					}
				}
				// When the transition sound loops until the next slide and an animation carries a
				// sound, an unload script is added after any markup already in the frame where the
				// first sound animation starts. For example, a sound animation starting at frame
				// 18 puts the unload in frame 18. The last Transition seen supplies the loop flag.
				if(currentTransition.loopSoundUntilNext && isSoundInAnimations)
				{
					string tempSoundTag = "";
					tempSoundTag = "<script>_root.unloadSound();</script>";
					if(annimatedFrames[this.transitionSoundStopAt]!=null)
						annimatedFrames[this.transitionSoundStopAt]	= annimatedFrames[this.transitionSoundStopAt] + "\r\n" + tempSoundTag;
					else
						annimatedFrames.Add(this.transitionSoundStopAt, tempSoundTag);
				}

				//call this so that the all animations are inserted in the Slide MML
				createSlideMML(ref slideMML, ref this.annimatedFrames, totalFrames, slideTitle, slideWidth, slideHeight, extraTags);
				// Only the first click document stored for a slide number is kept; a repeated call
				// for the same slide leaves the earlier entry in place.
				if(writeClickXml && clickXmlSL[slideNumber]==null)
					clickXmlSL.Add(slideNumber,xmDomForClicksXML.InnerXml);

				if(extraTags.SetResolutionForSlide)
					allFunction.CreateSlideFlash(slideMML, slideNumber, "");
				else
					allFunction.CreateSlideFlash(slideMML, slideNumber, "");
			}
			catch(System.Exception ex)
			{
				// Any failure while building the slide is reported through the shared exception
				// object as a transition exception, with the original exception text and any inner
				// exception copied into its description.
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType		= RensaLioException.ExceptionType.TransitionException;
				throw cmExcep;
			}
			finally
			{
				// Runs whether or not building succeeded, so annimatedFrames, clipMML and the
				// click document are null after every call, while stopScript keeps what was built.
				slideInfo	= null;
				currentText	= null;
				currentImage= null;
				currentAudio= null;

				currentBkgrnd	= null;
				currentTransition = null;
				currentAnnotation = null;
				currentPointer	= null;
				annimatedFrames	= null;
				clipMML			= null;
				slideMML			= null;
				xmDomForClicksXML = null;
			}
		}

		/// <summary>
		/// This function actually creates the MML for each slide from the ArrayList provided by the CreatePPT class by putting matching numbers of frames
		/// back to back i.e. 4 frames = 1 sec
		/// </summary>
		/// <param name="originalMML">List containing all modifications to the slide object MML </param>
		/// <param name="totalFrames">Total Frames</param>
		private void StuffEmptyFrames(ref StringBuilder originalMML, int totalFrames)
		{
			// Appends totalFrames frame breaks. When stops are enabled, the stop script keyed by
			// the count so far is added after each break; for totalFrames 3 it emits three breaks
			// and checks keys 0, 1 and 2.
			int startPoint = 0;
			while(totalFrames > 0)
			{
				originalMML.Append("\r\n</frame><frame>");
				if(stopScript[startPoint]!=null && putStopAfterAnimation)
					originalMML.Append(stopScript[startPoint].ToString());
				totalFrames--;
				startPoint++;
			}
		}

		/// <summary>
		/// This function checks that in this slide transition sound is been used in any animation or not
		/// </summary>
		/// <returns></returns>
		internal bool UseTransitionSoundInNextSlide()
		{
			// Lets the caller learn whether any animation built by this instance so far carried a
			// sound.
			return this.isSoundInAnimations;
		}

		/// <summary>
		/// Closes the slide markup. It walks frame keys 0 to totalFrames inclusive, writing each
		/// frame's queued markup, stop script and click entry before ending that frame and opening
		/// the next. The first frame is the one opened by createBackGroundForSlide, so key k lands
		/// in frame k counted from 0. Afterwards it adds an empty frame, a final stopping frame and
		/// the closing Media tag. With totalFrames 2, frames 0 to 2 carry keys 0 to 2, frame 3 is
		/// empty and frame 4 stops.
		/// </summary>
		internal void createSlideMML(ref StringBuilder slideMML, ref Hashtable annimatedFrames, double totalFrames, string slideTitle,
													double slideWidth, double slideHeight, ExtraTags extraTags)
		{
			double pointerEndFrame = Math.Ceiling(totalFrames/4);
			try
			{
				// Lookups use int keys, so table entries only match when they were added with int
				// keys, as every builder here does.
				for(int i = 0;i<=totalFrames;i++)
				{
					if(annimatedFrames[i]!=null)
					{
						slideMML.Append("\r\n" + annimatedFrames[i].ToString());
						// A stop script is written only when putStopAfterAnimation is set. A click
						// entry is written for every stop key whenever click tags are enabled,
						// with its position given as i + 2.
						if(putStopAfterAnimation && stopScript[i]!=null)	slideMML.Append(stopScript[i].ToString());
						if(stopScript[i]!=null&&writeClickXml&&extraTags.IsWriteClickTags)
							allFunction.WriteClicksXMLFile(ref this.xmDomForClicksXML,ref this.xmRootElementForClicksXML, false, "slide" + this.slideNo + ".swf", i+2, slideTitle, "",clickXmlPath, slideWidth, slideHeight, 0);
						slideMML.Append("\r\n</frame>");
						slideMML.Append("\r\n<frame>");
					}
					else
					{
						if(putStopAfterAnimation && stopScript[i]!=null)	slideMML.Append(stopScript[i].ToString());
						if(stopScript[i]!=null&&writeClickXml&&extraTags.IsWriteClickTags)
							allFunction.WriteClicksXMLFile(ref this.xmDomForClicksXML,ref this.xmRootElementForClicksXML, false, "slide" + this.slideNo + ".swf", i+2, slideTitle, "",clickXmlPath, slideWidth, slideHeight, 0);
						slideMML.Append("\r\n</frame>\r\n<frame>");
					}
				}
				slideMML.Append("\r\n</frame>\r\n");
				slideMML.Append("<frame><script>this.stop();</script>");
				// The final frame always stops playback; the slide-end call is added only when
				// InsertSlideEndMethod is set.
				if(extraTags.InsertSlideEndMethod)	slideMML.Append("<script>_root.slideEnd();</script>");
				slideMML.Append("</frame>");
				slideMML.Append("\r\n</Media>");
			}
			catch(System.NullReferenceException nulEx)
			{
				// Null references get their own log tag but are otherwise reported the same way as
				// other failures.
				cmExcep.CustomisedMessage	= nulEx.Message;
				cmExcep.Description			= nulEx.ToString() + "\r\n" + ((nulEx.InnerException!=null)? nulEx.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_351");
				throw cmExcep;
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType		= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_359");
				throw cmExcep;
			}
			
		}

		/// <summary>
		/// This creates the MML for background
		/// </summary>
		/// <param name="tempBkgd">BackGroundForSlide object</param>
		/// <param name="slideMML">slide level MML</param>
		/// <param name="slideWidth">slide width</param>
		/// <param name="slideHeight">slide height</param>
		/// <param name="extraTags">extra tags for Media Tag</param>
		internal void createBackGroundForSlide(BackGroundForSLide tempBkgd, ref StringBuilder slideMML, double slideWidth, double slideHeight, ExtraTags extraTags)
		{
			// Writes the start of the slide: the opening Media tag sized to the canvas or the
			// slide, the first frame with its setup scripts, and the background clips at the
			// lowest depths. There are three cases: an image background, a colour background
			// rendered to bk.jpg, or none. With SetResolutionForSlide, a canvas-sized bkScreen.jpg
			// clip goes at 0,0 beneath the slide background, which is shifted by ScrAdjX and
			// ScrAdjY.
			try
			{
				string backColor = extraTags.SetDecimalSep;
				// The Media tag is left open here; each branch below closes it with '>' before
				// writing the first frame.
				if(extraTags.SetResolutionForSlide)
					slideMML.Append("<Media size=\""+Convert.ToString(extraTags.CanvasWidth,CultureInfo.InvariantCulture)+","+Convert.ToString(extraTags.CanvasHeight,CultureInfo.InvariantCulture)+"\" debug=\"no\" frameRate=\""+frameRate+"\" "); 
				else
					slideMML.Append("<Media size=\""+Convert.ToString(slideWidth,CultureInfo.InvariantCulture)+","+Convert.ToString(slideHeight,CultureInfo.InvariantCulture)+"\" debug=\"no\" frameRate=\""+frameRate+"\" "); 
                
				// An image background gets a clip only if its file exists. If the path is set but
				// the file is absent, the slide gets no background clip and the colour is not used
				// instead.
				if(tempBkgd.imageBackGround.Length > 0)
				{
					if(File.Exists(tempBkgd.ImageBackGround))
					{
						slideMML.Append(" >\r\n");
						if(addRemoveTag)	slideMML.Append("<Remove />\r\n");
						
						slideMML.Append("<frame><script>System.security.allowDomain(\"*\");</script>\r\n");
						if(extraTags.InsertSlideEndMethod)
							slideMML.Append("<script>_root.enablePPS();</script>\r\n");
						else
							slideMML.Append("<script>_root.disablePPS();</script>\r\n");
						if(extraTags.SetResolutionForSlide)
						{
							layerForObject++;
							// bkScreen.jpg is generated only when absent, so later slides reuse it
							// with the canvas colour it was first drawn with.
							if(!File.Exists(saveBkFlashPath + "\\bkScreen.jpg"))
								createBackGroundAsImage(extraTags.CanvasColor, saveBkFlashPath + "\\bkScreen.jpg",extraTags.CanvasWidth,extraTags.CanvasHeight);
							slideMML.Append("<MovieClip id =\"" + clipName + "Clip_" + layerForObject + "\" pos=\"" + 0 + "," + 0 + "\" depth=\"" + layerForObject + "\" >\r\n");
							slideMML.Append( "<Image encodingQuality=\""+ imageQty + "\" src=\"" + saveBkFlashPath + "\\bkScreen.jpg\" size= \"" + Convert.ToString(extraTags.CanvasWidth, CultureInfo.InvariantCulture) +", "+ Convert.ToString(extraTags.CanvasHeight,CultureInfo.InvariantCulture) + "\" />\r\n");
							slideMML.Append("</MovieClip>\r\n");
						}
						// The slide background takes the depth above the canvas clip and is offset
						// by the screen adjustment values.
						layerForObject++;
						slideMML.Append("<MovieClip id =\"" + clipName + "Clip_" + layerForObject + "\" pos=\"" + extraTags.ScrAdjX + "," + extraTags.ScrAdjY + "\" depth=\"" + layerForObject + "\" >\r\n");
						slideMML.Append( "<Image encodingQuality=\""+ imageQty + "\" src=\""+ tempBkgd.ImageBackGround + "\" size= \"" + Convert.ToString(slideWidth,CultureInfo.InvariantCulture) +", "+ Convert.ToString(slideHeight,CultureInfo.InvariantCulture) + "\" />\r\n");
						slideMML.Append("</MovieClip>\r\n");
					}
					else
					{
						slideMML.Append(" >\r\n");
						if(addRemoveTag)	slideMML.Append("<Remove />\r\n");
						slideMML.Append("<frame><script>System.security.allowDomain(\"*\");</script>\r\n");
						if(extraTags.InsertSlideEndMethod)
							slideMML.Append("<script>_root.enablePPS();</script>\r\n");
						else
							slideMML.Append("<script>_root.disablePPS();</script>\r\n");
					}
				}
				else if(tempBkgd.colorBackGround.Length > 0)
				{
					slideMML.Append(" >\r\n");
					if(addRemoveTag)	slideMML.Append("<Remove />\r\n");
					slideMML.Append("<frame><script>System.security.allowDomain(\"*\");</script>\r\n");
					
					if(extraTags.InsertSlideEndMethod)
						slideMML.Append("<script>_root.enablePPS();</script>\r\n");
					else
						slideMML.Append("<script>_root.disablePPS();</script>\r\n");
					if(extraTags.SetResolutionForSlide)
					{
						layerForObject++;
						if(!File.Exists(saveBkFlashPath + "\\bkScreen.jpg"))
							createBackGroundAsImage(extraTags.CanvasColor, saveBkFlashPath + "\\bkScreen.jpg",extraTags.CanvasWidth,extraTags.CanvasHeight);
						slideMML.Append("<MovieClip id =\"" + clipName + "Clip_" + layerForObject + "\" pos=\"" + 0 + "," + 0 + "\" depth=\"" + layerForObject + "\" >\r\n");
						slideMML.Append( "<Image encodingQuality=\""+ imageQty + "\" src=\""+ saveBkFlashPath + "\\bkScreen.jpg\" size= \"" + Convert.ToString(extraTags.CanvasWidth, CultureInfo.InvariantCulture) +", "+ Convert.ToString(extraTags.CanvasHeight,CultureInfo.InvariantCulture) + "\" />\r\n");
						slideMML.Append("</MovieClip>\r\n");
					}
					string tempCol = tempBkgd.colorBackGround;
					// bk.jpg is redrawn for every slide with a colour background. This slide's
					// markup is compiled by CreateSlideFlash at the end of the same
					// GetFrameInfomation call, before a later slide can overwrite the file.
					createBackGroundAsImage(tempCol, saveBkFlashPath + "\\bk.jpg",slideWidth,slideHeight);
					layerForObject++;
					slideMML.Append("<MovieClip id =\"" + clipName + "Clip_" + layerForObject + "\" pos=\"" + Convert.ToString(extraTags.ScrAdjX, CultureInfo.InvariantCulture)
									+ "," + Convert.ToString(extraTags.ScrAdjY, CultureInfo.InvariantCulture) + "\" depth=\"" + layerForObject + "\" >\r\n");
					slideMML.Append( "<Image encodingQuality=\""+ imageQty + "\" src=\""+ saveBkFlashPath + "\\bk.jpg\" size= \"" 
									+ Convert.ToString(slideWidth, CultureInfo.InvariantCulture) +", "+ Convert.ToString(slideHeight,CultureInfo.InvariantCulture) + "\" />\r\n");
					slideMML.Append("</MovieClip>\r\n");
				}
				else
				{
					// With no background, a depth is still consumed even when no canvas clip
					// follows, so the first object clip gets depth 2.
					layerForObject++;
					slideMML.Append(" >\r\n");
					if(addRemoveTag)	slideMML.Append("<Remove />\r\n");
					slideMML.Append("<frame><script>System.security.allowDomain(\"*\");</script>\r\n");
					if(extraTags.InsertSlideEndMethod)
						slideMML.Append("<script>_root.enablePPS();</script>\r\n");
					else
						slideMML.Append("<script>_root.disablePPS();</script>\r\n");
					if(extraTags.SetResolutionForSlide)
					{
						if(!File.Exists(saveBkFlashPath + "\\bkScreen.jpg"))
							createBackGroundAsImage(extraTags.CanvasColor, saveBkFlashPath + "\\bkScreen.jpg",extraTags.CanvasWidth,extraTags.CanvasHeight);
						slideMML.Append("<MovieClip id =\"" + clipName + "Clip_" + layerForObject + "\" pos=\"" + 0 + "," + 0 + "\" depth=\"" + layerForObject + "\" >\r\n");
						slideMML.Append( "<Image encodingQuality=\""+ imageQty + "\" src=\""+ saveBkFlashPath + "\\bkScreen.jpg\" size= \"" + Convert.ToString(extraTags.CanvasWidth, CultureInfo.InvariantCulture) +", "+ Convert.ToString(extraTags.CanvasHeight,CultureInfo.InvariantCulture) + "\" />\r\n");
						slideMML.Append("</MovieClip>\r\n");
					}
				}
				// A narration file for this slide, if present in audioFilePath, is streamed from
				// the first frame.
				if(File.Exists(audioFilePath + "\\slide"+slideNo+".wav"))	slideMML.Append("<Audio  src=\"" + audioFilePath + "\\slide"+slideNo+".wav" + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
				// Adds a fixed-size linked text clip near the bottom-right corner at its own fixed
				// depth, not at layerForObject, although the counter is still advanced.
				if(addPPT2FlashSDKWaterMark)
				{
					layerForObject++;
					slideMML.Append("<MovieClip id=\"WaterMark\" pos=\""+ (Convert.ToString(slideWidth-455, CultureInfo.InvariantCulture)) +","+ (Convert.ToString(slideHeight-30, CultureInfo.InvariantCulture)) +"\" depth=\"15000\" alpha=\"100\" size=\"450,25\" background=\"#FFFFFF\" >");
					slideMML.Append("<TextField flags=\"noselect,Html,autosize\" size=\"335,25\" align=\"center\" >");
					slideMML.Append("<a href=\"http://www.brightleaf.example/flash-sdk/powerpoint-to-flash-sdk.aspx\" target=\"_blank\"><font color=\"#709754\" face=\"Arial Black\" size=\"15\">bright</font><font color=\"#05409A\" face=\"Arial Black\" size=\"15\">LEAF</font><font color=\"#709754\" face=\"Arial Black\" size=\"15\"> PowerPoint to Flash SDK Trial Version 3.0</font></a></TextField>");
					slideMML.Append("</MovieClip>");
				}
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_480");
				throw cmExcep;
			}
		}

		/// <summary>
		/// Renders a solid-colour JPEG of the given size. The colour string holds three 3-character
		/// decimal fields for red, green and blue, each trimmed before parsing: "000128255" gives
		/// 0, 128, 255 and "  0 64200" gives 0, 64, 200. Strings shorter than nine characters,
		/// non-digits or values above 255 throw. Width and height are rounded up and the loops
		/// cover every pixel; a width of 10.5 gives 11 columns, i from 0 to 10.
		/// </summary>
		private void createBackGroundAsImage(string backColor, string saveImagePath,double slideWidth, double slideHeight)
		{
			Bitmap backBitmap = new Bitmap((int)Math.Ceiling(slideWidth), (int)Math.Ceiling(slideHeight));
			int red		=Convert.ToInt32(backColor.Substring(0,3).Trim(),10);
			int green	=Convert.ToInt32(backColor.Substring(3,3).Trim(),10);
			int blue	=Convert.ToInt32(backColor.Substring(6,3).Trim(),10);
			for(int i=0; i<slideWidth; i++)
			{
				for(int j=0; j<slideHeight; j++)
				{
					backBitmap.SetPixel(i,j,Color.FromArgb(red,green,blue));
				}
			}
			// Writes to the full path, replacing any existing file.
			backBitmap.Save(Path.GetFullPath(saveImagePath),ImageFormat.Jpeg);
		}

		/// <summary>
		/// This function creates transition Sound tag
		/// </summary>
		private void createTransitionSoundTag(Transition tempTransition, string decimalSep)
		{		
			// Builds the transition sound as a separate output: a clip instance named transition
			// whose single frame starts the audio, with the loop(0) effect when the sound is to
			// run until the next slide. Nothing is built when the sound path is empty.
			StringBuilder soundRootMML = null;
			if(tempTransition.soundpath.Length > 0)
			{
				string classNameTrans = "";
				soundRootMML = new StringBuilder();
				soundRootMML.Append("<MovieClip instance=\"transition\" ><frame>");

				if(tempTransition.loopSoundUntilNext)
					soundRootMML.Append("<Audio  src=\"" + tempTransition.soundpath + "\" type=\"start\" encoding=\"adpcm(med)\" fx=\"loop(0)\" />");
				else
					soundRootMML.Append("<Audio  src=\"" + tempTransition.soundpath + "\" type=\"start\" encoding=\"adpcm(med)\"/>");

				soundRootMML.Append("</frame></MovieClip>");
				try
				{
					// The output name is the sound file's name without folder or extension, so
					// "sounds\chime.wav" gives "chime". A file name without a dot makes Substring
					// throw, which is reported as a transition exception.
					classNameTrans = tempTransition.soundpath;
					classNameTrans	= classNameTrans.Substring(classNameTrans.LastIndexOf("\\") + 1);
					classNameTrans	= classNameTrans.Substring(0,classNameTrans.LastIndexOf(".")); 
					allFunction.CreateSlideFlash(soundRootMML, 0, classNameTrans);
				}
				catch(System.Exception ex)
				{
					cmExcep.CustomisedMessage	= ex.Message;
					cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException != null)? ex.InnerException.ToString():"InnerException null");
					cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException;
					cmExcep.WriteLog(cmExcep.SetLogFilePath,"transition sound");
					throw cmExcep;
				}
			}
			if(soundRootMML != null)
				soundRootMML = null;
		}

		/// <summary>
		/// Builds the clips for a text box. A background rendered as an image opens the first clip.
		/// Lines are then grouped so each animated line gets a clip of its own, and each run of
		/// unanimated lines between them shares one. Every clip is flushed to slideMML and
		/// registered in clipMML as soon as it is closed, and its animations are scheduled at its
		/// depth, so later lines cannot join it.
		/// </summary>
		internal void createTextBox(TextBackGround tempText, ref StringBuilder slideMML,double slideWidth, double slideHeight, ref Hashtable annimationInfo, Hashtable animationTimings, bool useRehearseTime, ExtraTags extraTags)
		{
			StringBuilder textRoot		= new StringBuilder();
			createObjectsMML createTxt	= null;
			createObjectsMML.ClassCount++;
			createTxt = new createObjectsMML();

			bool addTextBackGroundAnimation = false;
			double startLeft	= 0;
			double startTop		= 0;
			double wid1			= 0;

			bool firstLineAnimationPresent = false;
			bool backGroundAnimationPresent = false;
			PositionObjects tempTextPosition = tempText.PosMovieClip;
			// The first depth taken here belongs to the background clip, or to the first group of
			// lines when there is no background image.
			layerForObject++;

			try
			{
				// Only a background rendered as an image gets its own clip here; without one, the
				// lines are built directly in the second pass.
				if(tempText.textBackGroundAsImagePath!=null && tempText.textBackGroundAsImagePath.Length>0)
				{
					// The clip is centred on the text box, so a box at left 100 with width 200
					// gets an x of 200 and its rotation is about that centre.
					textRoot.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" placepoint=\"center\" pos=\"" + Convert.ToString(tempTextPosition.left + tempTextPosition.width/2, CultureInfo.InvariantCulture)
						+ "," + Convert.ToString(tempTextPosition.top + tempTextPosition.height/2, CultureInfo.InvariantCulture) + "\" ");
					textRoot.Append("depth=\"" + layerForObject + "\" ");
					textRoot.Append("angle=\"" + Convert.ToString(tempText.RotationAngleTxtBackGround, CultureInfo.InvariantCulture) + "\" ");
					// Opacity follows the first animation only: alpha 0 if that animation is
					// marked not visible, otherwise 100.
					if(tempText.AnimationsOnBackGround==null)
						textRoot.Append("alpha=\"" + 100 +"\" >");
					else
					{
						foreach(AnimationProperties loopAniInfo in tempText.AnimationsOnBackGround)
						{
							if(loopAniInfo.IsVisible)
								textRoot.Append("alpha=\"" + 100 +"\" >");
							else
								textRoot.Append("alpha=\"" + 0 +"\" >");
							break;
						}
					}
					// Only a positive angle counts. When set, every later line clip is centred on
					// the whole box and its text keeps the box origin.
					if(tempText.RotationAngleTxtBackGround > 0)
						addTextBackGroundAnimation = true;
					startLeft	= tempTextPosition.left;
					startTop	= tempTextPosition.top;
					wid1		= tempTextPosition.Width;
					textRoot.Append(createTxt.createTextBackGround(tempText, startLeft, startTop, this.imageQty, extraTags));

					// Looks only at the first line that has animations. If the background is
					// animated too, the background clip is closed, flushed and registered at once
					// and its animations are scheduled. The loop stops at that first animated line
					// either way.
					foreach(TextBox loopLinesText in tempText.LinesOfTextInTxtBackGround)
					{
						if(loopLinesText.AnimationsOnTextLine!=null)
						{
							try
							{
								if(tempText.AnimationsOnBackGround!=null)
								{
									textRoot.Append("</MovieClip>\r\n");
									if(clipMML[clipName + "Clip_" + layerForObject]==null)		clipMML.Add(clipName + "Clip_" + layerForObject, textRoot.ToString());
									slideMML.Append(textRoot.ToString());
									textRoot.Remove(0,textRoot.Length);
									foreach(AnimationProperties loopAni in tempText.AnimationsOnBackGround)
									{
										this.createAnimation(loopAni, layerForObject, ref annimationInfo, animationTimings, useRehearseTime, extraTags);
										backGroundAnimationPresent = true;
									}
									firstLineAnimationPresent = true;
								}
							}
							catch(System.Exception ex)
							{
								// This inner catch replaces the shared exception object with a new
								// one before throwing; the outer catch then fills in and logs that
								// new object.
								cmExcep = new RensaLioException();
								cmExcep.CustomisedMessage	= ex.Message;
								cmExcep.Description			= ex.ToString();
								cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
								throw cmExcep;
							}
							break;
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_607");
				throw cmExcep;
			}
			
			try
			{
				// indLines counts from 1, so when used as the start of the look-ahead below it is
				// already the index of the line after the current one.
				int indLines = 0;
				foreach(TextBox loopLinesText in tempText.LinesOfTextInTxtBackGround)
				{
					bool addTextLineAnimation = false;
					PositionObjects tempLineTextPosition = loopLinesText.TextPosition;

					indLines++;
					// An animated line first closes and flushes whatever is pending, registering
					// it under the current depth if that id is new, so the line can open a clip of
					// its own.
					if(loopLinesText.AnimationsOnTextLine!=null)
					{
						addTextLineAnimation = true;
						if(tempText.textBackGroundAsImagePath!=null && tempText.textBackGroundAsImagePath.Length>0) textRoot.Append("</MovieClip>\r\n");
						if(clipMML[clipName + "Clip_" + layerForObject]==null)		clipMML.Add(clipName + "Clip_" + layerForObject, textRoot.ToString());
						slideMML.Append(textRoot.ToString());
						textRoot.Remove(0,textRoot.Length);
						firstLineAnimationPresent = true;
					}

					// The flag means a new clip must be opened for this line. It is set after an
					// animated line or after the background was flushed, and cleared once the clip
					// is open so that following lines are appended into it.
					if(firstLineAnimationPresent)
					{
						if(!addTextBackGroundAnimation)
						{
							startLeft	= 0;
							startTop	= 0;
						}

						layerForObject++;
						// The clip centre is the whole box when the background is rotated, the
						// line itself when the line is animated, and otherwise a block running
						// from this line down to the next animated line.
						if(addTextBackGroundAnimation)
						{
							textRoot.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" placepoint=\"center\" pos=\"" + Convert.ToString(tempTextPosition.Left + tempTextPosition.Width/2, CultureInfo.InvariantCulture)
										+ "," + Convert.ToString(tempTextPosition.Top + tempTextPosition.Height/2, CultureInfo.InvariantCulture) + "\" ");
						}
						else if(addTextLineAnimation)
						{
							textRoot.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" placepoint=\"center\" pos=\"" + Convert.ToString(tempLineTextPosition.left + tempLineTextPosition.width/2, CultureInfo.InvariantCulture)
										+ "," + Convert.ToString(tempLineTextPosition.top + tempLineTextPosition.height/2, CultureInfo.InvariantCulture) + "\" ");
						}
						else
						{
							// The block's width is the widest line and its height the sum of line
							// heights, stopping at the next animated line. If this line is 20 high
							// and two more lines of 20 come before an animated one, the height is
							// 60 and the centre sits 30 below this line's top.
							double lineJutHt = 0;
							double lineJutWid = 0;
							if(tempText.LinesOfTextInTxtBackGround!=null)
							{
								for(int i = indLines; i < tempText.LinesOfTextInTxtBackGround.Length; i++)
								{
									TextBox tempTextText = tempText.LinesOfTextInTxtBackGround[i];
									PositionObjects tempCurrLineTextPosition = tempTextText.TextPosition;
									if(tempTextText.animationOnTextLine!=null)
									{
										if(lineJutWid<tempLineTextPosition.width)	lineJutWid = tempLineTextPosition.width;
										lineJutHt += tempLineTextPosition.height;
										break;
									}
									if(lineJutWid<tempCurrLineTextPosition.width)	lineJutWid = tempCurrLineTextPosition.width;
									lineJutHt += tempCurrLineTextPosition.height;
								}
							}
							textRoot.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" placepoint=\"center\" pos=\"" + Convert.ToString(tempLineTextPosition.left + lineJutWid/2, CultureInfo.InvariantCulture)
										+ "," + Convert.ToString(tempLineTextPosition.top + lineJutHt/2, CultureInfo.InvariantCulture) + "\" ");
						}

						textRoot.Append("depth=\"" + layerForObject + "\" ");
						textRoot.Append("angle=\"" + Convert.ToString(loopLinesText.RotationAngle, CultureInfo.InvariantCulture) + "\" ");
						if(loopLinesText.AnimationsOnTextLine==null)
							textRoot.Append("alpha=\"" + 100 +"\" >");
						else
						{
							foreach(AnimationProperties loopAniInfo in loopLinesText.AnimationsOnTextLine)
							{
								if(loopAniInfo.IsVisible)
									textRoot.Append("alpha=\"" + 100 +"\" >");
								else
									textRoot.Append("alpha=\"" + 0 +"\" >");
								break;
							}
						}

						// Text fields are laid out against startLeft and startTop: the box origin
						// when the background is rotated, otherwise this line's own top-left
						// corner.
						if(addTextBackGroundAnimation)
							textRoot.Append(createTxt.createTextField(loopLinesText, wid1, startLeft, startTop, imageQty, extraTags));
						else
						{
							startLeft = tempLineTextPosition.left;
							startTop = tempLineTextPosition.top;
							textRoot.Append(createTxt.createTextField(loopLinesText, wid1, startLeft, startTop, imageQty, extraTags));
						}
						firstLineAnimationPresent = false;
					}
					else if(tempText.textBackGroundAsImagePath.Length == 0)
					{
						// With no background image and no group open, each character gets its own
						// clip at its position; all clips of one line share one id and depth,
						// taken once per line.
						layerForObject++;
						foreach(CharacterInfo loopChar in loopLinesText.CharactersInfo)
						{
							startLeft	= loopChar.leftChar;
							startTop	= loopChar.topChar;
							textRoot.Append("<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" depth=\"" + layerForObject + "\" alpha=\"100\" pos=\"" + Convert.ToString(loopChar.leftChar, CultureInfo.InvariantCulture)
										+ "," + Convert.ToString(loopChar.topChar, CultureInfo.InvariantCulture) + "\" >");
							textRoot.Append(createTxt.createTextField(loopLinesText, wid1, startLeft, startTop, imageQty, extraTags));
							textRoot.Append("</MovieClip>");
						}
					}
					else
						textRoot.Append(createTxt.createTextField(loopLinesText, wid1, startLeft, startTop, imageQty, extraTags));
					// An animated line's clip is closed right after its text, flushed, registered,
					// and its animations are scheduled at its depth. Setting the flag makes the
					// next line open a fresh clip.
					if(!firstLineAnimationPresent	&& loopLinesText.AnimationsOnTextLine!=null)
					{
						textRoot.Append("</MovieClip>\r\n");
						if(clipMML[clipName + "Clip_" + layerForObject]==null)		clipMML.Add(clipName + "Clip_" + layerForObject, textRoot.ToString());
						slideMML.Append(textRoot.ToString());
						textRoot.Remove(0, textRoot.Length);
						foreach(AnimationProperties loopAni in loopLinesText.AnimationsOnTextLine)
						this.createAnimation(loopAni, layerForObject, ref annimationInfo, animationTimings, useRehearseTime, extraTags);
						firstLineAnimationPresent = true;
					}
				}
				// If the last clip is still open, it is closed here unless the background clip was
				// already closed for its own animations, and then flushed. Background animations
				// not yet scheduled are scheduled now, against the current depth.
				if(!firstLineAnimationPresent)
				{
					if(tempText.textBackGroundAsImagePath!=null && tempText.textBackGroundAsImagePath.Length>0 && !backGroundAnimationPresent)	textRoot.Append("</MovieClip>\r\n");
					if(clipMML[clipName + "Clip_" + layerForObject]==null)		clipMML.Add(clipName + "Clip_" + layerForObject, textRoot.ToString());
					slideMML.Append(textRoot.ToString());
					if(!backGroundAnimationPresent)
					{
						if(tempText.AnimationsOnBackGround!=null)
						{
							foreach(AnimationProperties loopAni in tempText.AnimationsOnBackGround)
								this.createAnimation(loopAni, layerForObject, ref annimationInfo, animationTimings, useRehearseTime, extraTags);
						}
					}
					textRoot.Remove(0,textRoot.Length);
				}
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_774");
				throw cmExcep;
			}
		}

		/// <summary>
		/// Builds one clip for an image at the next depth. The clip is centred on the image, so
		/// left 100 with width 50 gives x 125 and rotation turns about the centre, while the image
		/// itself is drawn at the clip origin. The clip is flushed and registered before its
		/// animations are scheduled at that depth.
		/// </summary>
		internal void createImage(ImageObject tempImage, ref StringBuilder slideMML,double slideWidth, double slideHeight, ref Hashtable annimationInfo, Hashtable animationTimings, bool useRehearseTime, ExtraTags extraTags)
		{
			tempImage.CmExcep = cmExcep;
			StringBuilder imageMML		= new StringBuilder();
			PositionObjects imagePos	= new PositionObjects();

			createObjectsMML createTxt	= new createObjectsMML();
			imagePos = tempImage.PositionImage;
			layerForObject++;

			imageMML.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" placepoint=\"center\" pos=\"" + Convert.ToString(imagePos.Left + imagePos.Width/2, CultureInfo.InvariantCulture)
					+ "," + Convert.ToString(imagePos.Top + imagePos.Height/2,CultureInfo.InvariantCulture) + "\" "); 
			imageMML.Append("depth=\"" + layerForObject + "\" ");
			imageMML.Append("angle=\"" + Convert.ToString(tempImage.ImageRotationAngle, CultureInfo.InvariantCulture) + "\" ");
			// Alpha comes from the first animation only: 0 if it is marked not visible, otherwise
			// 100.
			if(tempImage.AnimationOnImage==null)
				imageMML.Append("alpha=\"" + 100 +"\" >");
			else
			{
						foreach(AnimationProperties loopAni in tempImage.AnimationOnImage)
						{
							if(loopAni.IsVisible)
								imageMML.Append("alpha=\"" + 100 +"\" >");
							else
								imageMML.Append("alpha=\"" + 0 +"\" >");
							break;
						}
			}
			imageMML.Append(createTxt.createImageMML(tempImage, 0, 0, this.imageQty, extraTags));
			imageMML.Append("</MovieClip>");

			// The clip is registered before createAnimation runs, since createAnimation hands
			// clipMML on to animationsMML.
			if(clipMML[clipName + "Clip_" + layerForObject]==null)		clipMML.Add(clipName + "Clip_" + layerForObject, imageMML.ToString());
			slideMML.Append(imageMML.ToString());
			imageMML.Remove(0, imageMML.Length);
			if(tempImage.AnimationOnImage!=null)
			{
				foreach(AnimationProperties loopAni in tempImage.AnimationOnImage)
					this.createAnimation(loopAni, layerForObject, ref annimationInfo, animationTimings, useRehearseTime, extraTags);
			}
		}

		/// <summary>
		/// Builds a table as one clip. With a rendered table image, the clip is centred on the
		/// table and each cell's text lines are laid out against the table's top-left corner and
		/// width. Without one, the clip sits at 0,0 and every cell is drawn as a filled rectangle
		/// with a border of width 2 at its own position, plus optional diagonals. Animations are
		/// scheduled at the clip's depth after it is registered.
		/// </summary>
		internal void createTable(TableObject tempTable, ref StringBuilder slideMML,double slideWidth, double slideHeight, ref Hashtable annimationInfo, Hashtable animationTimings, bool useRehearseTime, ExtraTags extraTags)
		{
			tempTable.CmExcep = cmExcep;
			StringBuilder slideTable		= new StringBuilder();
			double startLeft			= 0;
			double startTop				= 0;
			PositionObjects tablePos	= new PositionObjects();
			createObjectsMML createTxt	= new createObjectsMML();
			if(tempTable.tableImage!=null)
			{
				tablePos = tempTable.tablePosition;
				layerForObject++;
				
				slideTable.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" placepoint=\"center\" pos=\"" + Convert.ToString(tablePos.left + tablePos.width/2, CultureInfo.InvariantCulture)
								+ "," + Convert.ToString(tablePos.top + tablePos.height/2,CultureInfo.InvariantCulture) + "\" "); 
				slideTable.Append("depth=\"" + layerForObject + "\" ");
				if(tempTable.animationsOnTable==null)
					slideTable.Append("alpha=\"" + 100 +"\" >");
				else
				{
					foreach(AnimationProperties loopAni in tempTable.AnimationsOnTable)
					{
						if(loopAni.IsVisible)
							slideTable.Append("alpha=\"" + 100 +"\" >");
						else
							slideTable.Append("alpha=\"" + 0 +"\" >");
						break;
					}
				}
				slideTable.Append(createTxt.createTableMML(tempTable, 0, 0, imageQty, extraTags).ToString());
				startLeft = tablePos.Left;
				startTop	= tablePos.Top;
			}
			else
			{
				layerForObject++;
				slideTable.Append("\r\n<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" pos=\"0,0\" depth=\"" + layerForObject + "\" alpha=\"100\" >");
			}
    			  
			try
			{
				// Cells are visited row by row; any failure is rethrown through the shared
				// exception object.
				foreach(TableCellInfo[] loopRowInfo in (tempTable.RowInformation))
				{
					foreach(TableCellInfo loopCell in (loopRowInfo))
					{
						if(tempTable.tableImage!=null)
						{
							if(loopCell.textLine!=null)
							{
								foreach(TextBox loopLines in loopCell.TextInLine)
									slideTable.Append(createTxt.createTextField(loopLines, tablePos.Width, startLeft, startTop, imageQty, extraTags));
							}
						}
						else
						{
							PositionObjects  createLinePos = null;
							try
							{
								createLinePos = loopCell.cellPosition;
								slideTable.Append("\r\n<Shape>");
								slideTable.Append("\r\n\t<LineStyle color=\"" + loopCell.borderColor + "\" width=\"" + 2 + "\" />");
								slideTable.Append(		"\r\n\t<FillColor color=\"" + loopCell.fillColorCell + "\" />");
								slideTable.Append(	"\r\n\t<Rect pos=\"" + Convert.ToString(createLinePos.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(createLinePos.top, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(createLinePos.width, CultureInfo.InvariantCulture) + "," + Convert.ToString(createLinePos.height, CultureInfo.InvariantCulture) + "\" />");
								slideTable.Append("\r\n</Shape>");
								// diagonalUP runs from bottom-left to top-right and diagonalDown
								// from top-left to bottom-right: a cell at 10,20 sized 30 by 40
								// gives 10,60;40,20 and 10,20;40,60.
								if(loopCell.diagonalUP)
								{
									slideTable.Append("\r\n<Shape>");
									slideTable.Append("\r\n\t<LineStyle color=\"" + loopCell.borderColor + "\" width=\"" + 2 + "\" />");
									slideTable.Append(	"\r\n\t<Line path=\"" + Convert.ToString(createLinePos.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(createLinePos.top + createLinePos.height, CultureInfo.InvariantCulture) +
										";" + Convert.ToString(createLinePos.left + createLinePos.width, CultureInfo.InvariantCulture) + "," + Convert.ToString(createLinePos.top , CultureInfo.InvariantCulture) + "\" />");
									slideTable.Append("\r\n</Shape>");
								}
								if(loopCell.diagonalDown)
								{
									slideTable.Append("\r\n<Shape>");
									slideTable.Append("\r\n\t<LineStyle color=\"" + loopCell.borderColor + "\" width=\"" + 2 + "\" />");
									slideTable.Append(	"\r\n\t<Line path=\"" + Convert.ToString(createLinePos.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(createLinePos.top, CultureInfo.InvariantCulture) +
										";" + Convert.ToString(createLinePos.left + createLinePos.width, CultureInfo.InvariantCulture) + "," + Convert.ToString(createLinePos.top + createLinePos.height, CultureInfo.InvariantCulture) + "\" />");
									slideTable.Append("\r\n</Shape>");
								}
							}
							catch(System.Exception ex)
							{
								cmExcep.CustomisedMessage	= ex.Message;
								cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"null"); 
								cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
								cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_929");
								throw cmExcep;
							}
							finally
							{
								createLinePos = null;
							}
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_946");
				throw cmExcep;
			}
			slideTable.Append("</MovieClip>");

			if(clipMML[clipName + "Clip_" + layerForObject]==null)		clipMML.Add(clipName + "Clip_" + layerForObject, slideTable.ToString());
			slideMML.Append(slideTable.ToString());
			slideTable.Remove(0, slideTable.Length);

			if(tempTable.AnimationsOnTable!=null)
			{
				foreach(AnimationProperties loopAni in tempTable.AnimationsOnTable)
					this.createAnimation(loopAni, layerForObject, ref annimationInfo, animationTimings, useRehearseTime, extraTags);
			}
		}

		/// <summary>
		/// Turns a pointer into per-frame markup. The first pointer on an instance also writes a
		/// hidden Pointer clip definition at a new depth. Every pointer then queues, for each frame
		/// from PointerStart to PointerEnd inclusive, a Remove of that depth plus a Place of
		/// Pointer at its position. Start 10 and end 12 give visible placements in frames 10 and 11
		/// and a hidden one in 12; a start after the end queues nothing.
		/// </summary>
		internal void createPointer(Pointer tempPointer, ref StringBuilder slideMML, ref Hashtable pointerInfo, ExtraTags extraTags)
		{
			StringBuilder pointerMML	= new StringBuilder();
			int startpointerFrame = 0;
			int endPointerFrame		= 0;

			try
			{
				if(createPointerMC)
				{
					layerForObject++;
					pointerLayer = layerForObject;
					slideMML.Append("<MovieClip id=\"Pointer\" pos=\"" + "0,0" + "\" depth=\"" + pointerLayer + "\" alpha=\"0\" >\r\n");
					// The image path is prefixed with ../../ rather than used as given.
					slideMML.Append( "<Image encodingQuality=\""+ imageQty + "\" src=\"" + "../../" + tempPointer.PointerPath + "\" pos=\""+ "0,0" + "\"/>\r\n");
					slideMML.Append("</MovieClip>\r\n");
					createPointerMC		= false;                 
					startpointerFrame	= Convert.ToInt32(tempPointer.PointerStart);
					endPointerFrame		= Convert.ToInt32(tempPointer.PointerEnd);
					for(int j =startpointerFrame;j<=endPointerFrame;j++)
					{
						if(j == endPointerFrame)
						{
							pointerMML.Append("<Remove depth=\"" + pointerLayer + "\"/>" + 
								"<Place id=\"Pointer\" pos=\"" + Convert.ToString(tempPointer.PointerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(tempPointer.PointerY, CultureInfo.InvariantCulture) + "\" alpha=\"0\" depth=\"" + pointerLayer + "\" />");
						}
						else
						{
							pointerMML.Append("<Remove depth=\"" + pointerLayer + "\"/>" + 
								"<Place id=\"Pointer\" pos=\"" + Convert.ToString(tempPointer.PointerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(tempPointer.PointerY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" depth=\"" + pointerLayer + "\" />");
						}
						// Markup for a frame that already has entries is appended after them with
						// CRLF.
						if(pointerInfo[j]!=null)	pointerInfo[j] = pointerInfo[j] + "\r\n" + pointerMML.ToString();
						else						pointerInfo.Add(j, pointerMML.ToString());
						pointerMML.Remove(0, pointerMML.Length);
					}
				}
				else
				{
					startpointerFrame	= Convert.ToInt32(tempPointer.PointerStart);
					endPointerFrame		= Convert.ToInt32(tempPointer.PointerEnd);
					for(int j =startpointerFrame;j<=endPointerFrame;j++)
					{
						if(j == endPointerFrame)
						{
							pointerMML.Append("<Remove depth=\"" + pointerLayer + "\"/>" + 
								"<Place id=\"Pointer\" pos=\"" + Convert.ToString(tempPointer.PointerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(tempPointer.PointerY, CultureInfo.InvariantCulture) + "\" alpha=\"0\" depth=\"" + pointerLayer + "\" />");
						}
						else
						{
							pointerMML.Append("<Remove depth=\"" + pointerLayer + "\" />" + 
								"<Place id=\"Pointer\" pos=\"" + Convert.ToString(tempPointer.PointerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(tempPointer.PointerY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" depth=\"" + pointerLayer + "\" />");
						}
						if(pointerInfo[j]!=null)	pointerInfo[j] = pointerInfo[j] + "\r\n" + pointerMML.ToString();
						else						pointerInfo.Add(j, pointerMML.ToString());
						pointerMML.Remove(0, pointerMML.Length);
					}
				}
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_1048");
				throw cmExcep;
			}
			finally
			{
				pointerMML = null;
			}
		}

		/// <summary>
		/// Queues one line segment as a Shape in the annotation's frame. Its id and depth are both
		/// derived from the annotation's own Layer value, so annotations do not use layerForObject.
		/// </summary>
		internal void createAnnotation(Annotation tempAnnotation, ref Hashtable annotationInfo, ExtraTags extraTags)
		{
			StringBuilder annotationMML	= new StringBuilder();
			try
			{
				int annotationLoc = tempAnnotation.Frame;
				annotationMML.Append("\r\n<Shape id=\"Anot_" + tempAnnotation.Layer + "\" depth=\"depth_" + tempAnnotation.Layer + "\" alpha=\"100\" >");
				Line tempAnnotationPoints = tempAnnotation.AnnotationPoint;
				annotationMML.Append("<LineStyle width=\"" + Convert.ToString(tempAnnotationPoints.AnnotationPenWidth, CultureInfo.InvariantCulture) + "\" color=\"" + tempAnnotationPoints.AnnotationPenColor + "\" />");
				annotationMML.Append( "<MoveTo pos=\"" + Convert.ToString(tempAnnotationPoints.StartXForLine, CultureInfo.InvariantCulture) + ", " + Convert.ToString(tempAnnotationPoints.StartYForLine, CultureInfo.InvariantCulture) + "\"/>");
				annotationMML.Append( "<LineTo pos=\"" + Convert.ToString(tempAnnotationPoints.EndXForLine, CultureInfo.InvariantCulture) + ", " + Convert.ToString(tempAnnotationPoints.EndYForLine, CultureInfo.InvariantCulture) + "\"/>");
				annotationMML.Append("</Shape>");
				if(annotationInfo[annotationLoc]!=null)		annotationInfo[annotationLoc] = annotationInfo[annotationLoc] + "\r\n" + annotationMML.ToString();
				else										annotationInfo.Add(annotationLoc, annotationMML.ToString());
				annotationMML.Remove(0, annotationMML.Length);
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_1089");
				throw cmExcep;
			}
			finally
			{
				annotationMML = null;
			}
		}

		/// <summary>
		/// Queues an audio object's icon image and a streamed audio tag in the frame given by
		/// AudioFrames. Neither is wrapped in a clip or takes a depth.
		/// </summary>
		internal void createAudio(AudioObject tempAudio, ref Hashtable audioInfo, ExtraTags extraTags)
		{
			tempAudio.CmExcep = cmExcep;
			StringBuilder audioMML	= null;
			try
			{
				audioMML		= new StringBuilder();
				PositionObjects tempAudioPosition = tempAudio.audioObjPosition;
				int loopFrames = tempAudio.AudioFrames;

				audioMML.Append("<Image src=\"" + tempAudio.AudioImageFilePath + "\"");
				audioMML.Append(" pos=\"" + Convert.ToString(tempAudioPosition.Left, CultureInfo.InvariantCulture) + ", " + Convert.ToString(tempAudioPosition.Top, CultureInfo.InvariantCulture) + "\"");
				audioMML.Append(" encodingQuality=\"" + imageQty + "\" />");

				audioMML.Append("<Audio  src=\"" + tempAudio.AudioFilePath + "\" type=\"stream\" encoding=\"" + tempAudio.AudioQty + "\" />");
				if(audioInfo[loopFrames]!=null)		audioInfo[loopFrames] = audioInfo[loopFrames] + "\r\n" + audioMML.ToString();
				else								audioInfo.Add(loopFrames, audioMML.ToString());
				audioMML.Remove(0, audioMML.Length);
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_1133");
				throw cmExcep;
			}
			finally
			{
				audioMML = null;
			}
		}

		/// <summary>
		/// Places a movie object's poster image in a clip at the next depth, positioned by its
		/// top-left corner rather than its centre. Nothing is queued per frame and the clip is not
		/// added to clipMML.
		/// </summary>
		internal void createMovie(MovieObject tempMovie, ref StringBuilder slideMML, ExtraTags extraTags)
		{
			tempMovie.CmExcep = cmExcep;
			try
			{
				layerForObject++;
				PositionObjects tempAudioPosition = tempMovie.movieCtrPosition;
				slideMML.Append("<MovieClip id=\"" + clipName + "Clip_" + layerForObject + "\" pos=\"" + Convert.ToString(tempAudioPosition.left, CultureInfo.InvariantCulture) + ", " + Convert.ToString(tempAudioPosition.top, CultureInfo.InvariantCulture) + "\" depth=\"" + layerForObject + "\" alpha=\"100\" >\r\n");
				slideMML.Append("<Image src=\"" + tempMovie.movieImagePath + "\"");
				slideMML.Append(" pos=\"" + 0 + "," + 0 + "\"");
				slideMML.Append(" encodingQuality=\"" + imageQty + "\" />");
				slideMML.Append("</MovieClip>\r\n");
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null"); 
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_1133");
				throw cmExcep;
			}
		}

		/// <summary>
		/// Schedules one animation for the clip at the given depth. It reads the start and end
		/// frames from the animation's timing entry and places any hide, hide-on-next-click or dim
		/// markup into the frame and stop tables. It records sound use, then lets animationsMML
		/// insert the animation's own markup between the start and end frames.
		/// </summary>
		internal void createAnimation(AnimationProperties tempAnimInfo, int layer, ref Hashtable animatedFrames, Hashtable animationTiming, bool useRehearseTimings, ExtraTags extraTags)
		{
			animationsMML.CmExcep = cmExcep;
			char spl;
			// Timing entries are split on '&' when the decimal separator contains a comma, so a
			// number like 12,5 is not broken apart; otherwise they are split on ','. Field 0 is
			// the trigger name and fields 1 and 2 are the start and end frames: "pageclick,12,20"
			// gives start 12 and end 20.
			if(extraTags.SetDecimalSep.IndexOf(",")>=0)	spl = '&'; else spl = ',';

			int startFrame			= 0;
			int endFrame			= 0;
			AfterEffect afterEffect	= tempAnimInfo.SetAfterEffectObject;
            
			StringBuilder animMML	= null;
			try
			{
				// Without a timing entry, start and end both stay 0.
				if(animationTiming[tempAnimInfo.IndexForAnimation]!=null)
				{
					ArrayList animTimings = (ArrayList)animationTiming[tempAnimInfo.IndexForAnimation];
					// Click and with-previous animations use the first timing entry; every other
					// trigger uses the last one.
					if(tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("pageclick") || tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("withprevious"))
					{
						string[] animTimeSplit = animTimings[0].ToString().Split(spl);
						startFrame	= Convert.ToInt32(Convert.ToDouble(animTimeSplit[1]));
						endFrame	= Convert.ToInt32(Convert.ToDouble(animTimeSplit[2]));
						if(tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("pageclick"))
						{
							// A click-triggered animation adds a stop one frame before its start,
							// so start 12 puts the stop under key 11.
							if((stopScript[startFrame-1]==null))	stopScript.Add(startFrame-1, "\r\n<script>this.stop();</script>");
						}
					}
					else
					{
						string[] animTimeSplit = animTimings[animTimings.Count-1].ToString().Split(spl);
						startFrame	= Convert.ToInt32(Convert.ToDouble(animTimeSplit[1]));
						endFrame	= Convert.ToInt32(Convert.ToDouble(animTimeSplit[2]));
					}
					// endTime in milliseconds can shorten the animation. At 20 frames per second,
					// an endTime of 750 gives frame 15, which replaces an end of 20 when the start
					// is 12; values on or outside the start-to-end range leave the end unchanged.
					double jumpframe = Convert.ToDouble(tempAnimInfo.endTime/1000D)*frameRate;
					if(jumpframe>startFrame && jumpframe<endFrame)	endFrame = Convert.ToInt32(jumpframe);
				}
			}
			catch(System.Exception ex)
			{
				cmExcep.CustomisedMessage	= ex.Message;
				cmExcep.Description			= ex.ToString() + "\r\n" + ((ex.InnerException!=null)? ex.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"FillFrameInfo_1192");
				throw cmExcep;
			}

			animMML						= new StringBuilder();
			SortedList sortAnimInfo		= new SortedList();
			int startPointForPointer = 0;
			switch(afterEffect.AfterEffectInfo)
			{
				// Hide on next click: the hide markup is queued at the start frame of the next
				// animation index whose first entry is a page click, skipping consecutive indices
				// with other triggers. A gap in the indices, or no next index, falls back to the
				// last frame, but only when this animation is itself click-triggered.
				case "msoAnimAfterEffectHideOnNextClick" :
				{
					bool noTiming1Present = false;
					animMML = animationsMML.afterEffectMML(tempAnimInfo, clipMML, layer, false, true);
					try
					{
						if(animationTiming.ContainsKey(tempAnimInfo.IndexForAnimation + 1))
						{
							noTiming1Present = false;
							int indexAniTm1 = tempAnimInfo.IndexForAnimation + 1;
						
							// The scan is capped at animationTiming.Count steps; if it runs out
							// without finding a page click, the hide markup is not placed
							// anywhere.
							for(int i = 0; i < animationTiming.Count; i++)
							{
								if(animationTiming.Contains(indexAniTm1))
								{
									ArrayList tempAnimTimingInfo = (ArrayList)animationTiming[indexAniTm1];
									string[] aniSplit = tempAnimTimingInfo[0].ToString().Split(spl);
									if(aniSplit[0].ToLower().Trim().Equals("pageclick"))
									{
										startPointForPointer = Convert.ToInt32(Convert.ToDouble(aniSplit[1]));
										if(animatedFrames[startPointForPointer]!=null)
										{
											animatedFrames[startPointForPointer]=animatedFrames[startPointForPointer]+"\r\n" + animMML.ToString();
										}
										else	animatedFrames.Add(startPointForPointer, animMML.ToString());
										break;
									}
									else
									{
										indexAniTm1++;
										continue;
									}
								}
								else
								{
									noTiming1Present = true;
									break;
								}
							}
						}
						else
						{
							noTiming1Present = true;
						}
					}
					catch(System.Exception ex)
					{
						cmExcep = new RensaLioException();
						cmExcep.CustomisedMessage	= ex.Message;
						cmExcep.Description			= ex.ToString();
						cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
						throw cmExcep;
					}

					// Fallback: the hide markup goes into an extra frame after the last frame key.
					// It is attached to the stop table when stops are enabled, and to the frame
					// table otherwise.
					if(noTiming1Present)
					{
						try
						{
							if(animationTiming[tempAnimInfo.IndexForAnimation]!=null)
							{
								ArrayList tempAnimTimingInfo = (ArrayList)animationTiming[tempAnimInfo.IndexForAnimation];
								if(tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("pageclick"))
								{
									string[] aniSplit = tempAnimTimingInfo[0].ToString().Split(spl);
									startPointForPointer = Convert.ToInt32(Convert.ToDouble(aniSplit[2]));
									if(stopScript[totalFramesIn-1]==null)
											if(putStopAfterAnimation)	stopScript.Add(totalFramesIn-1, "\r\n<script>this.stop();</script>\r\n</frame><frame>"+ animMML.ToString() + "</frame>");
											else if(animatedFrames[totalFramesIn-1] == null)	animatedFrames.Add(totalFramesIn-1, "\r\n</frame><frame>"+ animMML.ToString() + "</frame>");
											else	animatedFrames[totalFramesIn-1] = animatedFrames[totalFramesIn-1] + "\r\n</frame><frame>"+ animMML.ToString() + "</frame>";
									else
										if(putStopAfterAnimation)	stopScript[totalFramesIn-1] = stopScript[totalFramesIn-1] + "\r\n<frame>"+ animMML.ToString() + "</frame>";
										else if(animatedFrames[totalFramesIn-1] == null)	animatedFrames.Add(totalFramesIn-1, "\r\n</frame><frame>"+ animMML.ToString() + "</frame>");
										else	animatedFrames[totalFramesIn-1] = animatedFrames[totalFramesIn-1] + "\r\n</frame><frame>"+ animMML.ToString() + "</frame>";
								}
							}
						}
						catch(System.Exception ex)
						{
							cmExcep = new RensaLioException();
							cmExcep.CustomisedMessage	= ex.Message;
							cmExcep.Description			= ex.ToString();
							cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
							throw cmExcep;
						}
					}
					break;
				}
				// Dim: entries are copied into a SortedList so indices are walked in order, but
				// only the presence of an entry at or after this animation's index matters,
				// because the checks inside look at this index and the next directly. If the next
				// index has timing and this animation is click or with-previous, the dim markup
				// goes to the next animation's start frame.
				case "msoAnimAfterEffectDim":
				{
					animMML				= animationsMML.afterEffectMML(tempAnimInfo, clipMML, layer, true, false);
					foreach(DictionaryEntry animTmin in animationTiming)
						sortAnimInfo.Add(animTmin.Key, animTmin.Value);
					try
					{
						foreach(DictionaryEntry entAnimInfo in sortAnimInfo)
						{
							if(Convert.ToInt32(entAnimInfo.Key)>=tempAnimInfo.IndexForAnimation)
							{
								if(animationTiming[tempAnimInfo.IndexForAnimation+1]!=null)
								{
									ArrayList animTimings = (ArrayList)animationTiming[tempAnimInfo.IndexForAnimation+1];
									if(tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("pageclick") || tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("withprevious"))
									{
										string[] animTimeSplit = animTimings[0].ToString().Split(spl);
										startPointForPointer = Convert.ToInt32(Convert.ToDouble(animTimeSplit[1]));
										if(animatedFrames[startPointForPointer]!=null)			animatedFrames[startPointForPointer] = animatedFrames[startPointForPointer] + "\r\n" + animMML.ToString();
										else
										{
											animatedFrames.Add(startPointForPointer, animMML.ToString());
										}
										break;
									}
								}
								else if(animationTiming[tempAnimInfo.IndexForAnimation]!=null)
								{
									ArrayList animTimings = (ArrayList)animationTiming[tempAnimInfo.IndexForAnimation];
									if(tempAnimInfo.AdvanceOnClickName.ToLower().Trim().Equals("pageclick"))
									{
										string[] animTimeSplit = animTimings[0].ToString().Split(spl);
										startPointForPointer = Convert.ToInt32(Convert.ToDouble(animTimeSplit[2]));
										if(totalFramesIn==startPointForPointer)
										{
											if(stopScript[startPointForPointer-1] == null)
												if(putStopAfterAnimation)	stopScript.Add(startPointForPointer-1, "\r\n<script>this.stop();</script>");
										}
										else
											if(stopScript[startPointForPointer] == null)
												if(putStopAfterAnimation)	stopScript.Add(startPointForPointer, "\r\n<script>this.stop();</script>");
								
										if(totalFramesIn==startPointForPointer)
										{
											if(animatedFrames[startPointForPointer]!=null) animatedFrames[startPointForPointer]=animatedFrames[startPointForPointer] + "\r\n</frame><frame>" + animMML.ToString() + "</frame>";
											else animatedFrames.Add(startPointForPointer, "\r\n</frame><frame>" + animMML.ToString() + "</frame>");
											endFrame--;
										}
										else
										{
											if(animatedFrames[startPointForPointer+1]!=null) animatedFrames[startPointForPointer+1] = animatedFrames[startPointForPointer+1] + "\r\n" + animMML.ToString();
											else animatedFrames.Add(startPointForPointer+1, animMML.ToString());
										}
										break;
									}
								}
							}
						}
					}
					catch(System.Exception ex)
					{
						cmExcep = new RensaLioException();
						cmExcep.CustomisedMessage	= ex.Message;
						cmExcep.Description			= ex.ToString();
						cmExcep.SetExceptionType	= RensaLioException.ExceptionType.TransitionException; 
						throw cmExcep;
					}
					break;
				}
				case "msoAnimAfterEffectNone":
				{
					//No info Object
					break;
				}
				// Hide: when start equals end, as in the no-timing case where both are 0, the hide
				// markup becomes a frame of its own in the stop table at that key, before any stop
				// already there or followed by a new stop. Otherwise it is queued at the end frame
				// and endFrame drops by one, so start 12 and end 15 hide in 15 and pass 12 and 14
				// on to InsertObjectMMLs.
				case "msoAnimAfterEffectHide":
				{
					animMML = animationsMML.afterEffectMML(tempAnimInfo, clipMML, layer, false, true);
					if(startFrame==endFrame)
					{
						if(stopScript[endFrame]!=null)
							stopScript[endFrame] ="\r\n<frame>"+ animMML.ToString() + "</frame>\r\n" + stopScript[endFrame];
						else
							stopScript.Add(endFrame, "<frame>"+ animMML.ToString() + "\r\n<script>this.stop();</script></frame>");
					}
					else
					{
						if(animatedFrames[endFrame]!=null)				animatedFrames[endFrame] = animatedFrames[endFrame] + "\r\n" + animMML.ToString();
						else				
						{
							animatedFrames.Add(endFrame, animMML.ToString());
						}
						endFrame--;
					}
					break;
				}
			}
			sortAnimInfo	= null;
			animMML			= null;
			AfterEffect ae	= tempAnimInfo.afterEffectObject;
			// Tracks the earliest start frame among animations with a sound, with 0 meaning unset:
			// sounds starting at 30 and then 18 leave 18. GetFrameInfomation unloads a looping
			// transition sound at that frame.
			if(ae.soundEffectName.Length > 0)
			{
				if(transitionSoundStopAt == 0)
				{
					transitionSoundStopAt = startFrame;
					isSoundInAnimations = true;
				}
				if(transitionSoundStopAt>startFrame)	transitionSoundStopAt = startFrame;
			}
			// Runs for every after-effect, including None and names no case matches, with the
			// start and end frames as adjusted above.
			animationsMML.InsertObjectMMLs(tempAnimInfo, layer, startFrame, endFrame, ref animatedFrames,clipMML, extraTags);
		}

		/// <summary>
		/// Switches the calling thread to the invariant culture, so numbers concatenated into
		/// markup without a named culture, such as depths and frame rate, are formatted with '.' as
		/// decimal point. The change stays on the thread after this object is gone.
		/// </summary>
		public FillFrameInfo()
		{
			//Set Cultural invariance for int to string conversions
			System.Threading.Thread.CurrentThread.CurrentCulture =	new CultureInfo("");  
		}
		#region Implementation of IDisposable
		/// <summary>
		/// Nothing is released here; the tables are dropped at the end of each GetFrameInfomation
		/// call.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion
		#region Implementation of IEnumerable
		/// <summary>
		/// Returns null instead of an enumerator, so an instance cannot be walked with foreach.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return null;
		}
		#endregion
	}
}
