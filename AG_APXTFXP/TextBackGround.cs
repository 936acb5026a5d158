/*
 * Parses the XML of one text shape into a TextBackGround: its rectangle, one TextBox per line
 * element and, when a textbackground child exists, the shape's image with its own rectangle,
 * rotation and animations. Lines go to TextBox.parseTextXml and animations to
 * AnimationProperties.parseAnimationXml, all sharing animationTime by ref, with lines first.
 * CmExcep has to be set before parsing, since it is passed to each nested parser and used to log
 * and rethrow XmlException.
 */
using System;
using System.Collections;
using System.Xml;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for TextBackGround.
	/// A text shape: its lines of text (TextBox) and the image of the shape behind them.
	/// </summary>
    [CLSCompliant(true)]
	internal class TextBackGround : IDisposable, System.Collections.IEnumerable
	{
		public TextBackGround()
		{
			// Each construction sets the current thread's culture to invariant, which governs the
			// double.Parse calls below.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]
		internal RensaLioException cmExcep = null;
		internal string textBackGroundAsImagePath = "";
		internal double rotationAngle = 0;
		internal PositionObjects posMovieClip = null;
		internal PositionObjects posClip = null;
		internal TextBox[] linesOfText = null;
		internal AnimationProperties[] animationsOnBackGround = null;
		#endregion

		#region [Getter Setters]
		internal RensaLioException CmExcep
		{
			set{cmExcep = value;}
		}

		internal string TextBackGroundAsImagePath
		{
			get{return textBackGroundAsImagePath;}
			set{textBackGroundAsImagePath = value;}
		}

		internal double RotationAngleTxtBackGround
		{
			get{return rotationAngle;}
			set{rotationAngle = value;}
		}

		internal PositionObjects PosMovieClip
		{
			get{return posMovieClip;}
			set{posMovieClip = value;}
		}

		internal PositionObjects PosClip
		{
			get{return posClip;}
			set{posClip = value;}
		}

		internal TextBox[] LinesOfTextInTxtBackGround
		{
			get{return linesOfText;}
			set{linesOfText = value;}
		}

		internal AnimationProperties[] AnimationsOnBackGround
		{
			get{return animationsOnBackGround;}
			set{animationsOnBackGround = value;}
		}
		#endregion

		#region [Parse Text]
		internal TextBackGround parseTextBackGround(string textTagXml, ref SortedList animationTime, bool useRehearseTime, ExtraTags extraTags)
		{
			XmlDocument xmldoc = null;
			TextBackGround textBgObj = new TextBackGround();
			double adjX = extraTags.ScrAdjX;
			double adjY = extraTags.ScrAdjY;
			try
			{
				xmldoc = new XmlDocument();
				xmldoc.LoadXml(textTagXml);
				XmlNode node = xmldoc.SelectSingleNode("//type");

				// Left and top get the screen adjustment, while width and height do not; a missing
				// attribute leaves 0.
				PositionObjects posObj = PositionObjects.FromAttributes(node, adjX, adjY);
				textBgObj.PosMovieClip = posObj;
				// PosMovieClip and PosClip start as the same object. PosClip is replaced below
				// only if a textbackground child exists, so without one both keep pointing at the
				// shape rectangle.
				textBgObj.PosClip = posObj;

				double rotation = 0;
				if(node.Attributes.GetNamedItem("rotation") != null) rotation = double.Parse(node.Attributes.GetNamedItem("rotation").Value);

				// Lines of text
				XmlNodeList lineNodes = node.SelectNodes("line");
				// The array is created even when there are no line children, giving length 0
				// rather than null, unlike TableObject cells.
				textBgObj.LinesOfTextInTxtBackGround = new TextBox[lineNodes.Count];
				int i = 0;
				foreach(XmlNode lineNode in lineNodes)
				{
					TextBox textBoxObj = new TextBox();
					textBoxObj.CmExcep = cmExcep;
					// Each line gets the shape rotation and a flag for whether it has its own
					// animation child.
					textBgObj.LinesOfTextInTxtBackGround[i] = textBoxObj.parseTextXml(lineNode.OuterXml, rotation, lineNode.SelectSingleNode("animation") != null, ref animationTime, useRehearseTime, extraTags);
					i++;
				}

				// Image of the shape behind the text
				XmlNode bkNode = node.SelectSingleNode("textbackground");
				if(bkNode != null)
				{
					textBgObj.PosClip = PositionObjects.FromAttributes(bkNode, adjX, adjY);
					// The background uses its own rotation attribute if present, else the shape's:
					// a shape rotation of 30 and no attribute gives 30.
					if(bkNode.Attributes.GetNamedItem("rotation") != null) textBgObj.RotationAngleTxtBackGround = double.Parse(bkNode.Attributes.GetNamedItem("rotation").Value);
					else textBgObj.RotationAngleTxtBackGround = rotation;
					if(bkNode.SelectSingleNode("path") != null) textBgObj.TextBackGroundAsImagePath = bkNode.SelectSingleNode("path").InnerText;

					//Animations on the whole shape
					XmlNodeList nodelist = bkNode.SelectNodes("animation");
					if(nodelist.Count > 0)
					{
						textBgObj.AnimationsOnBackGround = new AnimationProperties[nodelist.Count];
						// The index is reused from the line loop and reset to 0 before the
						// animation array is filled.
						i = 0;
						foreach(XmlNode animNode in nodelist)
						{
							AnimationProperties animObj = new AnimationProperties();
							animObj.cmExcep = cmExcep;
							// Gets both rectangles: posObj from the type element and PosClip from
							// textbackground. Without animation children, AnimationsOnBackGround
							// stays null.
							textBgObj.AnimationsOnBackGround[i] = animObj.parseAnimationXml(animNode.OuterXml, textBgObj.RotationAngleTxtBackGround,
								posObj, textBgObj.PosClip, "Text", ref animationTime, useRehearseTime, extraTags);
							i++;
						}
					}
				}
			}
			catch(XmlException xmlexeption)
			{
				cmExcep.CustomisedMessage = xmlexeption.Message;
				cmExcep.Description = xmlexeption.ToString()+"\r\n"+((xmlexeption.InnerException != null)?xmlexeption.InnerException.ToString():"null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"TextBackGround_150");
				throw cmExcep;
			}
			finally
			{
				xmldoc = null;
			}
			return textBgObj;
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
