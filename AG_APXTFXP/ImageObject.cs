/*
 * Turns one image element, given as an XML string, into an ImageObject that carries position,
 * rotation, type, transparency, sizing, path, click action and animations. parseImageXml is called
 * on an existing instance whose CmExcep has been set, and it returns a new instance. The caller's
 * SortedList of animation times is passed by reference to each animation parse, which can change
 * it. Failures of any kind are recorded on that CmExcep, written to its log and rethrown as it.
 */
using System;

using WelteVan.APException;
using System.Collections;
using System.Xml;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for ImageObject.
	/// </summary>
    [CLSCompliant(true)]
	internal class ImageObject : IDisposable, System.Collections.IEnumerable
	{
		public ImageObject()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]
		/// <summary>
		/// Error object that parseImageXml fills in and throws. Set it through CmExcep before
		/// parsing, since it starts null and has no getter.
		/// </summary>
		internal RensaLioException cmExcep=null;
		internal int transparency=0;
		internal bool isVisible=false;
		internal  string imageType="";
		internal string pathImage="";
		internal  double rotationAngle=0;
		internal int zOrder=0;
		internal bool imageSizing=false;

		internal string hlink = "";
		internal string actionType = "";
		internal PositionObjects positionImage =null;
		internal AnimationProperties[] animationsOnImage = null;
		#endregion

		#region [Getter Setters]
		internal RensaLioException CmExcep
		{
			set{cmExcep= value;}
		}

		internal int Transparency
		{
			get{return transparency;}
			set{transparency= value;}
		}
	
		internal string ImageType
		{
			get{return imageType;}
			set{imageType= value;}
		}
	
		internal string ImagePath
		{
			get{return pathImage;}
			set{pathImage= value;}
		}
	
		internal double ImageRotationAngle
		{
			get{return rotationAngle;}
			set{rotationAngle= value;}
		}
	
		internal int Zorder
		{
			get{return zOrder;}
			set{zOrder= value;}
		}
	

		internal bool ImageIsVisible
		{
			get{return isVisible;}
			set{isVisible= value;}
		}
		
		internal bool ImageSizing
		{
			get{return imageSizing;}
			set{imageSizing= value;}
		}
	

		internal string HyperLink
		{
			get{return hlink;}
			set{hlink = value;}
		}

		internal string ActionType
		{
			get{return actionType;}
			set{actionType = value;}
		}

		internal PositionObjects PositionImage
		{
			get{return positionImage;}
			set{positionImage = value;}
		}

		internal AnimationProperties[] AnimationOnImage
		{
			get{return animationsOnImage;}
			set{animationsOnImage = value;}
		}
		#endregion

		#region [Parse Image]
		/// <summary>
		/// Reads the attributes of the first type element for geometry and settings, then the path,
		/// mouse-click action and animation elements from anywhere in the document. The results go
		/// on the returned object, not on this one.
		/// </summary>
		internal  ImageObject parseImageXml(String imageTagXml, ref System.Collections.SortedList animationTime, bool useRehearseTime, ExtraTags extraTags)
		{
			XmlDocument xmldoc = null;
			ImageObject imgObj = new ImageObject();

			string strSetDecimalSep = extraTags.SetDecimalSep;
			double adjX = extraTags.ScrAdjX;
			double adjY = extraTags.ScrAdjY;
			
			try
			{
				xmldoc = new XmlDocument();
				xmldoc.LoadXml(imageTagXml);
				// If no type element exists, node is null and the attribute reads below throw,
				// which the general catch wraps.
				XmlNode node = xmldoc.SelectSingleNode("//type");
                PositionObjects posObj = new PositionObjects();
                
                // Left and top are shifted by the screen adjustment from extraTags; for example,
                // left="10.5" with ScrAdjX 2 gives Left 12.5. Width and height are copied
                // unchanged, and any missing attribute leaves its PositionObjects default.
                if (node.Attributes.GetNamedItem("left") != null)
                {
                    posObj.Left = Convert.ToDouble(node.Attributes.GetNamedItem("left").Value) + adjX;
                }
                
                if (node.Attributes.GetNamedItem("top") != null)
                {
                    posObj.Top = Convert.ToDouble(node.Attributes.GetNamedItem("top").Value) + adjY;
                }
                
                if (node.Attributes.GetNamedItem("width") != null)
                {
                    posObj.Width = Convert.ToDouble(node.Attributes.GetNamedItem("width").Value);
                }
                
                if (node.Attributes.GetNamedItem("height") != null)
                {
                    posObj.Height = Convert.ToDouble(node.Attributes.GetNamedItem("height").Value);
                }
                
                imgObj.PositionImage = posObj;
				
				
                
                // Rotation is parsed before the animations so that each animation is given the
                // final angle.
                if (node.Attributes.GetNamedItem("rotation") != null) imgObj.ImageRotationAngle = double.Parse(node.Attributes.GetNamedItem("rotation").Value); //ROTATION
                if (node.Attributes.GetNamedItem("imagetype") != null) imgObj.ImageType = node.Attributes.GetNamedItem("imagetype").Value;
                if (node.Attributes.GetNamedItem("transparency") != null) imgObj.Transparency = int.Parse(node.Attributes.GetNamedItem("transparency").Value);
                // An absent imagesizing attribute means true. A present one must read "true" or
                // "false" in any letter case, or bool.Parse throws.
                if (node.Attributes.GetNamedItem("imagesizing") != null) imgObj.ImageSizing = bool.Parse(node.Attributes.GetNamedItem("imagesizing").Value); else imgObj.ImageSizing = true;

				node = null;

				if(xmldoc.SelectSingleNode("//path") != null)
				{
					node = xmldoc.SelectSingleNode("//path");
					imgObj.ImagePath = (node as XmlElement).InnerText;
					node = null;
				}

				// Hyperlinks
				if(xmldoc.SelectSingleNode("//actionsettings//mouseclick") != null)
				{
					// Only the first mouseclick under any actionsettings element is read.
					node = xmldoc.SelectSingleNode("//actionsettings//mouseclick");
					if(node.Attributes.GetNamedItem("hlink") != null) imgObj.HyperLink = node.Attributes.GetNamedItem("hlink").Value;
					if(node.Attributes.GetNamedItem("action") != null) imgObj.ActionType = node.Attributes.GetNamedItem("action").Value;
				}

				//Animations
				if(xmldoc.SelectNodes("//animation") != null)
				{
					XmlNodeList nodelist= xmldoc.SelectNodes("//animation");
					// With no animation elements, AnimationOnImage stays null rather than becoming
					// an empty array.
					if(nodelist.Count > 0)
					{
						imgObj.AnimationOnImage = new AnimationProperties[nodelist.Count];
						int i=0;
						foreach(XmlNode node2 in nodelist)
						{
							AnimationProperties animObj = new AnimationProperties();
							// The same adjusted position is passed as both position arguments,
							// with "Image" as the object kind.
							imgObj.AnimationOnImage[i]= animObj.parseAnimationXml (node2.OuterXml, imgObj.ImageRotationAngle,
                                posObj, posObj, "Image", ref animationTime, useRehearseTime, extraTags);
							i++;
						}
					}
				}
			}
			catch(XmlException xmlexeption)
			{
				// XML errors and all other errors are reported the same way, apart from the log
				// tag and the fallback text for a missing inner exception.
				cmExcep.CustomisedMessage = xmlexeption.Message;
				cmExcep.Description = xmlexeption.ToString()+"\r\n"+((xmlexeption.InnerException != null)?xmlexeption.InnerException.ToString():"null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"ImageObject_271");
				throw cmExcep;
			}
			catch(Exception exp)
			{
				cmExcep.CustomisedMessage = exp.Message;
				cmExcep.Description = exp.ToString()+"\r\n"+((exp.InnerException != null)?exp.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"ImageObject_280");
				throw cmExcep;
			}
			finally
			{
				xmldoc = null;
			}
			return imgObj;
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
