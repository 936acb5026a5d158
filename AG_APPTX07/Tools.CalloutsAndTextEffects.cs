/*
 * Turns PowerPoint callouts and text-effect shapes into XML elements and PNG images.
 * ProcessTextCallouts first adds a "type" element with geometry, fill, border and paragraph
 * children. It then clears the shape's text, exports the shape to a PNG and adds a
 * "textbackground" child holding adjusted coordinates and the image path.
 * ProcessShapeTextEffectImage exports a shape as an image and builds an image "type" node on
 * xmlForFlash. Both methods write through objDomParser.AddElement into ppp2XmlFilePath, and
 * children are found by an XPath predicate on the parent's "name_id" id, so each parent must be
 * added before its children. The remaining helpers trim exponent strings, strip file-name
 * characters, reverse text and map action-link strings to slide references.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO.Compression;
using System.Drawing;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

#region Information Header
/***************************************************************************************************
 * AgPPT2XMLTool.cs	
 * 
 * PURPOSE:  
 *			- Extracting PP2007 Properties
 *			- Generating AnimationGallery SDK 07 generating XML from powerpoint
 *
 */

#endregion

namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {
        /// <summary>
        /// This method changes the live shape: it sets rotation to 0, turns auto-size off and
        /// empties the text. The original rotation is captured first, and the paragraphs are read
        /// out before the text is cleared.
        /// </summary>
        internal void ProcessTextCallouts(PowerPoint.Shape shapeCallout, string sXpath)
        {
            Hashtable hashShapeAttributes = new Hashtable();
            hashShapeAttributes.Add("name", "text");
            // The Name_Id string set here is the key that every later XPath predicate uses to find
            // this element.
            hashShapeAttributes.Add("id", shapeCallout.Name + "_" + shapeCallout.Id);
            hashShapeAttributes.Add("zorder", shapeCallout.ZOrderPosition);
            // Rotation is saved before being reset to 0, so that Left, Top, Width and Height are
            // read from the unrotated shape while the original angle is still reported.
            float rotation = shapeCallout.Rotation;
            try
            {
                shapeCallout.Rotation = 0;
            }
            catch { }
            hashShapeAttributes.Add("left", shapeCallout.Left);
            hashShapeAttributes.Add("top", shapeCallout.Top);
            hashShapeAttributes.Add("width", shapeCallout.Width);
            try
            {
                if (shapeCallout.AnimationSettings.AnimateBackground == Microsoft.Office.Core.MsoTriState.msoTrue)
                    hashShapeAttributes.Add("isbganimated", true);
                else
                    hashShapeAttributes.Add("isbganimated", false);

            }
            catch
            {
                hashShapeAttributes.Add("isbganimated", "");
            }

            hashShapeAttributes.Add("height", shapeCallout.Height);

            // Transparency is stored as a whole percentage; for example, Fill.Transparency 0.25
            // becomes 25. It stays 0 when the fill is hidden or cannot be read.
            int transparency = 0;
            try
            {
                if (shapeCallout.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                    transparency = (int)(shapeCallout.Fill.Transparency * 100);
            }
            catch { }
            hashShapeAttributes.Add("transparency", transparency.ToString());
            try
            {
                hashShapeAttributes.Add("rotation", rotation);
            }
            catch { }
            // A fillcolor attribute is written only when the fill is visible.
            if (shapeCallout.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                hashShapeAttributes.Add("fillcolor", objDomParser.converttoRGB(shapeCallout.Fill.ForeColor.RGB));

            XmlElement xmlShape = objDomParser.CreateElementNode("type", hashShapeAttributes);
            // The parent element must be added here, before any of the child AddElement calls
            // below that locate it by id.
            objDomParser.AddElement(ppp2XmlFilePath, sXpath, xmlShape);

            XmlElement xmlChild;
            // A border child is added only for a visible outline.
            if (shapeCallout.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                hashShapeAttributes = new Hashtable();
                hashShapeAttributes.Add("style", shapeCallout.Line.Style);
                hashShapeAttributes.Add("color", objDomParser.converttoRGB(shapeCallout.Line.ForeColor.RGB));
                xmlChild = objDomParser.CreateElementNode("border", hashShapeAttributes);
                objDomParser.AddElement(ppp2XmlFilePath, sXpath + "/type [@id = '" + shapeCallout.Name + "_" + shapeCallout.Id + "']", xmlChild);
            }

            if (shapeCallout.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                // With auto-size off, the shape keeps its current size when its text is emptied
                // before export.
                shapeCallout.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeNone;
                if (shapeCallout.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    // ProcessTextFrame returns a node, and each of its "paragraph" children is
                    // copied under this shape's type element.
                    XmlNode xNodePara = ProcessTextFrame(shapeCallout, sXpath + "/type [@id = '" + shapeCallout.Name + "_" + shapeCallout.Id + "']");
                    if (xNodePara != null && xNodePara.ChildNodes.Count > 0)
                    {
                        XmlNodeList xNodeChilds = xNodePara.SelectNodes("paragraph");
                        foreach (XmlNode xNodeChild in xNodeChilds)
                        {
                            objDomParser.AddElement(ppp2XmlFilePath, sXpath + "/type [@id = '" + shapeCallout.Name + "_" + shapeCallout.Id + "']", xNodeChild);
                        }
                    }
                }
            }

            #region defineattributes
            //defining all attributes
            hashShapeAttributes = new Hashtable();
            // This Hashtable collects the attributes of the textbackground element. If the reset
            // at the top succeeded, the rotation read here is already 0; if setting it fails, "0"
            // is recorded.
            try
            {
                string rotation1 = shapeCallout.Rotation.ToString();
                try
                {
                    shapeCallout.Rotation = 0;
                }
                catch { rotation1 = "0"; }
                hashShapeAttributes.Add("rotation", rotation1);
            }
            catch { }

            // An empty length or drop string means the matching offset correction below is
            // skipped.
            string length = string.Empty, CalloutDrop = string.Empty;
            string CalloutGap = string.Empty;
            try
            {

                // For true callouts the drop is made negative whenever it is nonzero: a Drop of 10
                // gives "-10" and a Drop of -5 stays "-5". Callout types three and four take their
                // length from Callout.Length, and the other callout types take it from
                // Adjustments[1].
                if (shapeCallout.Type == Microsoft.Office.Core.MsoShapeType.msoCallout)
                {

                    try
                    {
                        CalloutGap = shapeCallout.Callout.Gap.ToString();
                    }
                    catch (Exception exp)
                    {
                        string err = exp.ToString();
                    }
                    if (shapeCallout.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutFour || shapeCallout.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutThree)
                    {
                        if (shapeCallout.Callout.Drop < 0)
                            CalloutDrop = shapeCallout.Callout.Drop.ToString();
                        else
                            CalloutDrop = Convert.ToString(-shapeCallout.Callout.Drop);
                        length = shapeCallout.Callout.Length.ToString();

                    }
                    else
                    {
                        if (shapeCallout.Callout.Drop < 0)
                            CalloutDrop = shapeCallout.Callout.Drop.ToString();
                        else
                            CalloutDrop = Convert.ToString(-shapeCallout.Callout.Drop);
                        length = shapeCallout.Adjustments[1].ToString();

                    }
                }
                else
                {
                    // Shapes that are not callouts use their first two adjustment values as length
                    // and drop.
                    CalloutDrop = shapeCallout.Adjustments[2].ToString();
                    length = shapeCallout.Adjustments[1].ToString();
                }

            }
            catch
            {
                hashShapeAttributes.Add("left", shapeCallout.Left.ToString());
                hashShapeAttributes.Add("top", shapeCallout.Top.ToString());
                hashShapeAttributes.Add("width", shapeCallout.Width.ToString());
                hashShapeAttributes.Add("height", shapeCallout.Height.ToString());
            }
            #endregion

            // The text is cleared so the PNG shows only the callout body and pointer; the text
            // itself has already been written out as paragraph elements.
            shapeCallout.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeNone;
            shapeCallout.TextFrame.TextRange.Text = "";
            string exportPath = slidePath + "\\" + shapeCallout.Name + "_" + shapeCallout.Id + ".png";
            // The exported PNG is named Name_Id.png and saved in slidePath; the image element
            // below refers to it by that path.
            shapeCallout.Export(exportPath, PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppScaleXY);
            string top = shapeCallout.Top.ToString();
            string left = shapeCallout.Left.ToString();
            string height1 = shapeCallout.Height.ToString();
            string width1 = shapeCallout.Width.ToString();
            // The image's pixel size is compared below with the shape's Height and Width, which
            // are read just before.
            Image img = Image.FromFile(new Uri(exportPath).LocalPath);
            string height = img.Height.ToString();
            string width = img.Width.ToString();

            #region find top & left

            string neo_top = "", neo_left = "";
            // A negative drop moves top up by the amount the exported image is taller than the
            // shape. For example, with image height 150, shape height 100 and top 200, neo_top is
            // 150.
            if (CalloutDrop != string.Empty && Convert.ToDouble(CalloutDrop) < 0)
            {
                double ydiff = Convert.ToDouble(height) - Convert.ToDouble(height1);
                neo_top = Convert.ToString(Convert.ToDouble(top) - ydiff);

            }

            else
                neo_top = top;

            // A negative length moves left in the same way by the width excess. For example, with
            // image width 180, shape width 120 and left 300, neo_left is 240.
            if (length != string.Empty && Convert.ToDouble(length) < 0)
            {
                double xdiff = Convert.ToDouble(width) - Convert.ToDouble(width1);
                neo_left = Convert.ToString(Convert.ToDouble(left) - xdiff);

            }

            else
            {
                #region  if angle adjustment
                try
                {
                    // For callout types three and four, left is moved back by the length: by the
                    // length once for the 45 and 60 degree angles, and by twice the length for 30
                    // degrees or any other angle. For example, left 100, length 20 and a 30 degree
                    // angle give 60. Other types, or a failure reading the callout, keep the
                    // original left.
                    if (shapeCallout.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutFour || shapeCallout.Callout.Type == Microsoft.Office.Core.MsoCalloutType.msoCalloutThree)
                    {
                        if (shapeCallout.Callout.Angle == Microsoft.Office.Core.MsoCalloutAngleType.msoCalloutAngle30)
                            neo_left = Convert.ToString(Convert.ToDouble(left) - 2 * Convert.ToDouble(length));

                        else if (shapeCallout.Callout.Angle == Microsoft.Office.Core.MsoCalloutAngleType.msoCalloutAngle60)
                            neo_left = Convert.ToString(Convert.ToDouble(left) - Convert.ToDouble(length));

                        else if (shapeCallout.Callout.Angle == Microsoft.Office.Core.MsoCalloutAngleType.msoCalloutAngle45)
                            neo_left = Convert.ToString(Convert.ToDouble(left) - Convert.ToDouble(length));

                        else if (shapeCallout.Callout.Angle == Microsoft.Office.Core.MsoCalloutAngleType.msoCalloutAngle60)
                            neo_left = Convert.ToString(Convert.ToDouble(left) - Convert.ToDouble(length));


                        else
                            neo_left = Convert.ToString(Convert.ToDouble(left) - 2 * Convert.ToDouble(length));
                    }
                    else
                        neo_left = left;
                }
                catch
                {
                    neo_left = left;
                }
                #endregion
            }

            #endregion

            #region setting attributes
            // Using the indexer replaces any left, top, width or height already in the table.
            // Width and height here are the image's pixel dimensions.
            hashShapeAttributes["left"] = neo_left;
            hashShapeAttributes["top"] = neo_top;
            hashShapeAttributes["width"] = width;
            hashShapeAttributes["height"] = height;
            // If reading DropType, Gap or Drop throws, the attributes that were not yet added are
            // left off.
            try
            {
                hashShapeAttributes.Add("DROPTYPE", shapeCallout.Callout.DropType.ToString());
                hashShapeAttributes.Add("GAP", shapeCallout.Callout.Gap);
                hashShapeAttributes.Add("DROP", shapeCallout.Callout.Drop);

            }
            catch { }

            XmlElement xmlBack = objDomParser.CreateElementNode("textbackground", hashShapeAttributes);
            // The textbackground element must exist before the path element below, which is
            // located by an XPath ending in /textbackground.
            objDomParser.AddElement(ppp2XmlFilePath, sXpath + "/type [@id = '" + shapeCallout.Name + "_" + shapeCallout.Id + "']", xmlBack);
            #endregion

            #region imageattribute
            hashShapeAttributes = new Hashtable();
            hashShapeAttributes.Add("path", exportPath);
            // This path element is built from exportPath and placed under textbackground.
            XmlElement xmlTextBack = objDomParser.CreateElementNode("path", exportPath);
            objDomParser.AddElement(ppp2XmlFilePath, sXpath + "/type [@id = '" + shapeCallout.Name + "_" + shapeCallout.Id + "']/textbackground", xmlTextBack);
            #endregion
            if (shapeCallout.AnimationSettings.AnimateBackground == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
            }
        }




        /// <summary>
        /// This keeps only the text up to two characters before the first "E". For example,
        /// "1.2345E-05" has E at index 6, so the result is "1.23". If E is at index 0 or 1, the
        /// negative Substring length throws and the original string is returned.
        /// </summary>
        private string RemoveExponent(string origString)
        {
            string strNew = string.Empty;

            try
            {
                if (origString.IndexOf("E") >= 0)
                    return origString.Substring(0, origString.IndexOf("E") - 2);
                else
                    return origString;
            }
            catch
            {
                return origString;
            }
        }

        /// <summary>
        /// The characters \ / * ? " &lt; &gt; | are removed, for example turning a?b*c into abc. An
        /// empty input returns an empty string.
        /// </summary>
        private string GetNameWithoutWildcard(string originalName)
        {
            string neoName = "";
            if (originalName.Length > 0)
            {
                neoName = originalName.Replace(@"\", "");
                neoName = neoName.Replace(@"/", "");
                neoName = neoName.Replace(@"*", "");
                neoName = neoName.Replace(@"?", "");
                neoName = neoName.Replace(@"""", "");
                neoName = neoName.Replace(@"<", "");
                neoName = neoName.Replace(@">", "");
                neoName = neoName.Replace(@"|", "");
            }
            return neoName;
        }

        /// <summary>
        /// Each character is put in front of the text built so far, so "abc" becomes "cba".
        /// </summary>
        private string ReverseText(string origText)
        {
            string outText = "";
            char[] chars = origText.ToCharArray();
            foreach (char c in chars)
                outText = c + outText;
            return outText;
        }

        /// <summary>
        /// The file name is built from currentShape rather than objShape, using the part of its
        /// name after the last double quote. For example, A"B gives B; a name with no quote is used
        /// whole, because LastIndexOf returns -1 and adding 1 gives 0.
        /// </summary>
        internal void ProcessShapeTextEffectImage(PowerPoint.Shape objShape, string sXpath)
        {
            string imgPath = slidePath + "\\" + currentShape.Name.Substring(currentShape.Name.LastIndexOf('"') + 1) + "_" + currentShape.Id + ".png";
            int intHeight = 0, intWidth = 0;
            // If the export succeeds but the PNG cannot be loaded, the shape's size in points,
            // rounded to int, stands in for the pixel size. If the export itself throws, the error
            // is added to sbExceptionText and width and height stay 0.
            try
            {
                objShape.Export(imgPath, PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);
                try
                {
                    Image img = Image.FromFile(new Uri(imgPath).LocalPath);
                    intHeight = img.Height;
                    intWidth = img.Width;
                }
                catch
                {
                    intHeight = Convert.ToInt32(objShape.Height);
                    intWidth = Convert.ToInt32(objShape.Width);
                }
            }
            catch (Exception exp)
            {
                sbExceptionText.Append(Environment.NewLine + "Error Saving Image for  : " + objShape.Name + " at path = " + imgPath + " due to " + exp.ToString());
            }
            XmlNode imgNode = null;
            XmlAttribute imgAttribute = null;
            imgNode = xmlForFlash.CreateElement("type");
            imgAttribute = xmlForFlash.CreateAttribute("name");
            imgAttribute.Value = "image";
            imgNode.Attributes.Append(imgAttribute);
            imgAttribute = null;
            imgAttribute = xmlForFlash.CreateAttribute("id");
            imgAttribute.Value = objShape.Name + "_" + objShape.Id;
            imgNode.Attributes.Append(imgAttribute);

            imgAttribute = null;
            imgAttribute = xmlForFlash.CreateAttribute("zorder");
            imgAttribute.Value = objShape.ZOrderPosition.ToString();
            imgNode.Attributes.Append(imgAttribute);

            imgAttribute = null;
            float intLeft = 0;
            try
            {
                // Left is the smaller of the shape's Left and the first character's BoundLeft, so
                // text that lies left of the box is included. If the text range cannot be read,
                // Left is used.
                if (objShape.Left < objShape.TextFrame.TextRange.Characters(1, 1).BoundLeft)
                    intLeft = objShape.Left;
                else
                    intLeft = objShape.TextFrame.TextRange.Characters(1, 1).BoundLeft;
            }
            catch
            {
                intLeft = objShape.Left;
            }
            imgAttribute = xmlForFlash.CreateAttribute("left");
            imgAttribute.Value = intLeft.ToString();

            imgNode.Attributes.Append(imgAttribute);
            imgAttribute = null;
            float intTop = 0;
            try
            {
                // Top is chosen the same way from the first character's BoundTop.
                if (objShape.Top < objShape.TextFrame.TextRange.Characters(1, 1).BoundTop)
                    intTop = objShape.Top;
                else
                    intTop = objShape.TextFrame.TextRange.Characters(1, 1).BoundTop;

            }
            catch { intTop = objShape.Top; }
            imgAttribute = xmlForFlash.CreateAttribute("top");
            imgAttribute.Value = intTop.ToString();
            imgNode.Attributes.Append(imgAttribute);

            imgAttribute = null;
            imgAttribute = xmlForFlash.CreateAttribute("width");
            imgAttribute.Value = intWidth.ToString();
            imgNode.Attributes.Append(imgAttribute);

            imgAttribute = null;
            imgAttribute = xmlForFlash.CreateAttribute("height");
            imgAttribute.Value = intHeight.ToString();
            imgNode.Attributes.Append(imgAttribute);

            imgAttribute = null;
            imgAttribute = xmlForFlash.CreateAttribute("shapetype");
            imgAttribute.Value = objShape.AutoShapeType.ToString();
            imgNode.Attributes.Append(imgAttribute);

            imgAttribute = null;
            // Only shapes whose AutoShapeType is msoShapeMixed get imagesizing="false".
            if (objShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeMixed)
            {
                imgAttribute = xmlForFlash.CreateAttribute("imagesizing");
                imgAttribute.Value = "false";
                imgNode.Attributes.Append(imgAttribute);
                imgAttribute = null;
            }
            float rotation = 0;
            // The original rotation is reported and the shape is then set to 0. If either the read
            // or the reset throws, the reported rotation becomes 0.
            try
            {
                rotation = objShape.Rotation;
                objShape.Rotation = 0;
            }
            catch
            {
                rotation = 0;
            }

            imgAttribute = xmlForFlash.CreateAttribute("rotation");
            imgAttribute.Value = rotation.ToString();
            imgNode.Attributes.Append(imgAttribute);
            imgAttribute = null;

            XmlNode pathNode = null;
            pathNode = xmlForFlash.CreateElement("path");
            // InnerXml parses the path as XML markup, so a path containing characters such as & or
            // < throws; InnerText then stores it escaped as text.
            try
            {

                pathNode.InnerXml = imgPath;
            }
            catch (Exception exp)
            {
                string err = exp.ToString();
                pathNode.InnerText = imgPath;

            }
            imgNode.AppendChild(pathNode);

            objDomParser.AddElement(ppp2XmlFilePath, sXpath, imgNode);
        }

        /// <summary>
        /// The input is expected as "slideName,slideIndex,link". "-1,-1,next" gives
        /// slideref=nextslide, "5,-1,x" gives identifier=AGsdk5 and "-1,3,x" gives index=3. With no
        /// comma, all three parts stay "-1", so the result is "title=-1". A single comma, or a
        /// non-numeric first or second part, throws, and an empty string is returned.
        /// </summary>
        private string GetActionInfo(string actionLink)
        {
            string retValue = "";
            try
            {
                string slideName = "-1";
                string linkToSlideIndex = "-1";
                string link = "-1";
                if (actionLink.IndexOf(",") > -1)
                {
                    slideName = actionLink.Substring(0, actionLink.IndexOf(","));
                    actionLink = actionLink.Substring(actionLink.IndexOf(",") + 1);
                    linkToSlideIndex = actionLink.Substring(0, actionLink.IndexOf(","));
                    link = actionLink.Substring(actionLink.IndexOf(",") + 1);
                }
                // When both numbers are -1, the link word decides the result. The words are
                // matched after trimming and lower-casing, and "last" is looked up as the current
                // slide count of objPresentation.
                if (Convert.ToInt32(slideName) == -1 && Convert.ToInt32(linkToSlideIndex) == -1)
                {
                    if (link.Trim().ToLower() == "next")
                        retValue = "slideref=nextslide";
                    else if ((link.Trim().ToLower() == "previous") || (link.Trim().ToLower() == "prev"))
                        retValue = "slideref=previousslide";
                    else if (link.Trim().ToLower() == "first")
                        retValue = "index=1";
                    else if (link.Trim().ToLower() == "last")
                        retValue = "index=" + objPresentation.Slides.Count.ToString();
                    else
                        retValue = "title=" + link;
                }
                else if (Convert.ToInt32(slideName) > -1)
                    retValue = "identifier=AGsdk" + slideName.Trim();
                else if (Convert.ToInt32(linkToSlideIndex) >= -1)
                    retValue = "index=" + linkToSlideIndex.Trim();
            }
            catch { }
            return retValue;
        }
    }
}
