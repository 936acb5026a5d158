using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Globalization;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for ExtraFunctions.
	/// Helpers shared by the slide builders: colors, angles, transitions, timings,
	/// the clicks XML and the writing of the slide SWF by the Flash engine.
	/// </summary>
    [CLSCompliant(true)]
	internal class ExtraFunctions : IDisposable, System.Collections.IEnumerable
	{
		/// <summary>
		/// Frames per second of the slides (parseXML.SetFrameRate)
		/// </summary>
		static internal int frameRate = 20;

		/// <summary>
		/// Keyed by the ArrayList instance, because ArrayList compares by reference; an equal list
		/// held in a different instance is a different key.
		/// </summary>
		private Hashtable correctedTimings = new Hashtable();

		public ExtraFunctions()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region Colors and angles
		/// <summary>
		/// Converts a color written as "RRRGGGBBB" (decimal, 3 digits each) to "RRGGBB" (hexadecimal)
		/// </summary>
		internal static string GetHexaDecimal(string colorRGB)
		{
			int red		= Convert.ToInt32(colorRGB.Substring(0,3).Trim(),10);
			int green	= Convert.ToInt32(colorRGB.Substring(3,3).Trim(),10);
			int blue	= Convert.ToInt32(colorRGB.Substring(6,3).Trim(),10);
			return red.ToString("X2") + green.ToString("X2") + blue.ToString("X2");
		}

		internal static double convertDegree2Radian(double degree)
		{
			// Example: 90 gives π/2.
			return (degree*Math.PI/180);
		}
		#endregion

		#region Transition
		/// <summary>
		/// Transition settings for the player: effect name and its duration in seconds, empty for no transition
		/// </summary>
		internal static string SetTransitionSettings(string transitionName, string transitionSpeed)
		{
			string effect = transitionName;
			if(effect.StartsWith("ppEffect"))
				effect = effect.Substring(8);
			if(effect.Length == 0 || effect == "None" || effect == "Mixed")
				return "";

			string duration = "0.75";
			switch(transitionSpeed)
			{
				case "ppTransitionSpeedFast":
					duration = "0.5";
					break;
				case "ppTransitionSpeedSlow":
					duration = "1";
					break;
			}
			return effect + "," + duration;
		}
		#endregion

		#region Timings
		/// <summary>
		/// Turns the timings of one animation index ("advancemode,start,duration,end" in milliseconds)
		/// into frames ("advancemode,startFrame,endFrame"). Frame 0 holds the slide objects, so the
		/// animations start from frame 1; an animation lasts at least one frame.
		/// The entry made earlier from the same timings is taken out of flatMML.
		/// </summary>
		internal ArrayList GetCorrectedTimings(ArrayList values, ref Hashtable flatMML, string decimalSep)
		{
			char sep;
			// When the decimal separator contains ',', fields are joined with '&' so a separator
			// cannot split a number.
			if(decimalSep.IndexOf(",")>=0)	sep = '&'; else sep = ',';

			// Removes the flatMML entry whose value is the very list produced earlier from this
			// same list. This lets the caller Add that key again after each slide object.
			if(correctedTimings[values] != null)
			{
				object oldKey = null;
				foreach(DictionaryEntry d in flatMML)
				{
					if(d.Value == correctedTimings[values])
					{
						oldKey = d.Key;
						break;
					}
				}
				if(oldKey != null) flatMML.Remove(oldKey);
			}

			ArrayList corrected = new ArrayList();
			foreach(object value in values)
			{
				string[] timing = value.ToString().Split(sep);
				// Missing or empty fields count as 0. A missing end becomes start + duration.
				double start = (timing.Length > 1 && timing[1].Length > 0) ? Convert.ToDouble(timing[1], CultureInfo.InvariantCulture) : 0;
				double duration = (timing.Length > 2 && timing[2].Length > 0) ? Convert.ToDouble(timing[2], CultureInfo.InvariantCulture) : 0;
				double end = (timing.Length > 3 && timing[3].Length > 0) ? Convert.ToDouble(timing[3], CultureInfo.InvariantCulture) : start + duration;

				// Example: start 1500 and duration 500 with no end give end 2000, so at 20 fps the
				// frames are 1+30=31 and 1+40=41. Math.Round rounds halves to even.
				int startFrame = 1 + Convert.ToInt32(Math.Round(start / 1000D * frameRate));
				int endFrame = 1 + Convert.ToInt32(Math.Round(end / 1000D * frameRate));
				// An empty entry gives start and end frame 1 and is pushed to "",1,2, so every
				// animation lasts at least one frame.
				if(endFrame <= startFrame)
					endFrame = startFrame + Math.Max(1, Convert.ToInt32(Math.Round(duration / 1000D * frameRate)));

				// The advance mode in timing[0] is copied unchanged.
				corrected.Add(timing[0] + sep + startFrame + sep + endFrame);
			}
			correctedTimings[values] = corrected;
			return corrected;
		}
		#endregion

		#region Annotations
		/// <summary>
		/// Pen strokes and pointer moves recorded for the slide, read from path\annotations.xml:
		/// &lt;slide index="n"&gt;&lt;line frame startx starty endx endy color width/&gt;&lt;pointer start end x y path/&gt;&lt;/slide&gt;.
		/// Frames are counted from the start of the presentation.
		/// </summary>
		internal ArrayList GetAnnotations(int slideNumber, string path, int totalFramesInPreviousSlide, ExtraTags extraTags)
		{
			ArrayList annotations = new ArrayList();
			string annotationFile = Path.Combine(path, "annotations.xml");
			// A missing file gives an empty list, and so does a slide with no entry.
			if(!File.Exists(annotationFile))
				return annotations;

			XmlDocument xDoc = new XmlDocument();
			xDoc.Load(annotationFile);
			XmlNode slideNode = xDoc.SelectSingleNode("//slide[@index='" + slideNumber + "']");
			if(slideNode == null)
				return annotations;

			int layer = 0;
			// Child order is kept. Only lines get a layer, numbered 1, 2, … in document order;
			// pointers get none.
			foreach(XmlNode node in slideNode.ChildNodes)
			{
				if(node.Name == "line")
				{
					Line lineObj = new Line();
					// A missing attribute throws NullReferenceException.
					lineObj.StartXForLine = Convert.ToDouble(node.Attributes["startx"].Value) + extraTags.AnotationAndPointerAdjX;
					lineObj.StartYForLine = Convert.ToDouble(node.Attributes["starty"].Value) + extraTags.AnotationAndPointerAdjY;
					lineObj.EndXForLine = Convert.ToDouble(node.Attributes["endx"].Value) + extraTags.AnotationAndPointerAdjX;
					lineObj.EndYForLine = Convert.ToDouble(node.Attributes["endy"].Value) + extraTags.AnotationAndPointerAdjY;
					lineObj.AnnotationPenColor = node.Attributes["color"].Value;
					lineObj.AnnotationPenWidth = Convert.ToInt32(node.Attributes["width"].Value);

					Annotation annotationObj = new Annotation();
					layer++;
					annotationObj.Layer = layer;
					// A stroke recorded before this slide's first frame gives a negative frame.
					annotationObj.Frame = Convert.ToInt32(node.Attributes["frame"].Value) - totalFramesInPreviousSlide;
					annotationObj.AnnotationPoint = lineObj;
					annotations.Add(annotationObj);
				}
				else if(node.Name == "pointer")
				{
					Pointer pointerObj = new Pointer();
					pointerObj.PointerStart = Convert.ToDouble(node.Attributes["start"].Value) - totalFramesInPreviousSlide;
					pointerObj.PointerEnd = Convert.ToDouble(node.Attributes["end"].Value) - totalFramesInPreviousSlide;
					pointerObj.PointerX = Convert.ToDouble(node.Attributes["x"].Value) + extraTags.AnotationAndPointerAdjX;
					pointerObj.PointerY = Convert.ToDouble(node.Attributes["y"].Value) + extraTags.AnotationAndPointerAdjY;
					pointerObj.PointerPath = node.Attributes["path"].Value;
					annotations.Add(pointerObj);
				}
			}
			return annotations;
		}
		#endregion

		#region Clicks XML
		/// <summary>
		/// Builds the clicks XML of a slide: a new document (isNew), the slide entry (frame 0)
		/// or a click entry (the frame where the slide waits for a click)
		/// </summary>
		internal void WriteClicksXMLFile(ref XmlDocument xmDom, ref XmlElement xmRoot, bool isNew, string slideName, int frame, string slideTitle,
			string transitionInfo, string clickXmlPath, double slideWidth, double slideHeight, int totalFrames)
		{
			// A new document only creates the root and returns without adding a slide entry. The
			// ref parameters replace the caller's variables.
			if(isNew)
			{
				xmDom = new XmlDocument();
				xmRoot = xmDom.CreateElement("root");
				xmDom.AppendChild(xmRoot);
				return;
			}
			XmlElement slideTag = xmDom.CreateElement("slide");
			slideTag.SetAttribute("frame", frame.ToString());
			slideTag.SetAttribute("title", slideTitle);
			// clickXmlPath is joined directly to slideName, so any separator has to be at the end
			// of clickXmlPath.
			slideTag.SetAttribute("path", clickXmlPath + slideName);
			// Only the frame 0 entry carries the name, transition, size and total frames. Click
			// entries get the name "0".
			if(frame == 0)
			{
				slideTag.SetAttribute("name", slideName);
				slideTag.SetAttribute("transition", transitionInfo);
				slideTag.SetAttribute("swidth", Convert.ToString(slideWidth, CultureInfo.InvariantCulture));
				slideTag.SetAttribute("sheight", Convert.ToString(slideHeight, CultureInfo.InvariantCulture));
				slideTag.SetAttribute("totalframes", totalFrames.ToString());
			}
			else
				slideTag.SetAttribute("name", "0");
			xmRoot.AppendChild(slideTag);
		}
		#endregion

		#region Flash
		/// <summary>
		/// Has the Flash engine write the MML of a slide (slideN.swf) or of a clip (clipName.swf)
		/// in the folder of the slides
		/// </summary>
		internal void CreateSlideFlash(StringBuilder slideMML, int slideNumber, string clipName)
		{
			string swfPath;
			// Zero or a negative number writes the clip file named by clipName.
			if(slideNumber > 0)
				swfPath = FillFrameInfo.saveBkFlashPath + "\\slide" + slideNumber + ".swf";
			else
				swfPath = FillFrameInfo.saveBkFlashPath + "\\" + clipName + ".swf";
			Swf.SwfWriter.WriteSwf(slideMML.ToString(), swfPath);
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return null;
		}

		#endregion
	}
}
