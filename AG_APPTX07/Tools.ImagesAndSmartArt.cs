using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml; 
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using PRIRIRIO.PPT2XML;
using StringBuilder = System.Text.StringBuilder;


namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {
        #region ProcessInformation...
        /// <summary>
        /// Writes an image element for a picture or drawn shape and exports it as a PNG placed
        /// relative to the slide. Line shapes and arrow auto shapes have their left/top moved by a
        /// few points first. Export errors are logged to sbExceptionText instead of being thrown,
        /// so the caller carries on with the next shape.
        /// </summary>
        internal void ProcessShapeImage(Shape objShape, string sXpath)
        {

            // Fixed point offsets for arrow auto shapes. Despite their names, iWidthAdjust is
            // added to "top" and iHeightAdjust to "left" in the switch below.
            int iWidthAdjust = -12;
            int iHeightAdjust = -10;
            bool isAutoShape;
            // Reading AutoShapeType can throw for some shapes, and such shapes are counted as auto
            // shapes. Only an explicit msoShapeMixed gives false.
            try
            {
                if (objShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed) 
                    isAutoShape = false;
                else
                    isAutoShape = true;
            }
            catch
            {
                isAutoShape = true; 
            }
            XmlNode tempSlidePathNode = null;
            XmlAttribute tempSlidePathAttribute = null;

            // Every attribute is appended to this single element, and it is only attached to the
            // output document at the AddElement call further down.
            tempSlidePathNode = xmlForFlash.CreateElement("type");
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("name");
            tempSlidePathAttribute.Value = "image";
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("id");
            // Combines name and numeric id so that shapes with the same name still get distinct
            // ids, e.g. "Picture 3" with Id 7 gives "Picture 3_7".
            tempSlidePathAttribute.Value = objShape.Name + "_" + objShape.Id.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("zorder");
            tempSlidePathAttribute.Value = objShape.ZOrderPosition.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("left");
            tempSlidePathAttribute.Value = objShape.Left.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("top");
            tempSlidePathAttribute.Value = objShape.Top.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("width");
            tempSlidePathAttribute.Value = objShape.Width.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("height");
            tempSlidePathAttribute.Value = objShape.Height.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;
            //Added to handle line shape
            int LeftAdjust;
            int TopAdjust;
            // A line is moved by 5 points. When it has a begin arrowhead, top is first reduced by
            // 5. Then, if either end has an arrowhead, a line taller than it is wide has left
            // reduced by 5, and any other line has top reduced by a further 5. Example: a
            // horizontal line at top 100, width 200, height 0, with a begin arrowhead ends at top
            // 90. With only an end arrowhead it ends at top 95.
            if (objShape.Type == Microsoft.Office.Core.MsoShapeType.msoLine)
            {
                LeftAdjust = -5;
                TopAdjust = -5;
                if (objShape.Line.BeginArrowheadStyle != MsoArrowheadStyle.msoArrowheadNone)
                    ((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value = Convert.ToString(Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value) + LeftAdjust);
                if (objShape.Line.EndArrowheadStyle != MsoArrowheadStyle.msoArrowheadNone)
                { }
                // Width and height are compared as parsed doubles. A line with width equal to
                // height takes the else branch and moves up.
                if (objShape.Line.BeginArrowheadStyle != MsoArrowheadStyle.msoArrowheadNone || objShape.Line.EndArrowheadStyle != MsoArrowheadStyle.msoArrowheadNone)
                {
                    if (Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["width"]).Value) < Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["height"]).Value))
                        ((XmlAttribute)tempSlidePathNode.Attributes["left"]).Value = Convert.ToString(Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["left"]).Value) + TopAdjust);
                    else
                        ((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value = Convert.ToString(Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value) + LeftAdjust);
                }
            }
            else if (objShape.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
            {
                // Arrows that point left/right or bend sideways move up by 12 points (a right
                // arrow at top 50 is written as top 38). Arrows that point up or down move left by
                // 10 and up by 12. Every other auto shape keeps its position.
                switch (objShape.AutoShapeType)
                {
                    case MsoAutoShapeType.msoShapeRightArrow:
                    case MsoAutoShapeType.msoShapeLeftArrow:
                    case MsoAutoShapeType.msoShapeLeftRightArrow:
                    case MsoAutoShapeType.msoShapeBentArrow:
                    case MsoAutoShapeType.msoShapeCurvedRightArrow:
                    case MsoAutoShapeType.msoShapeCurvedLeftArrow:
                    case MsoAutoShapeType.msoShapeLeftCircularArrow:
                    case MsoAutoShapeType.msoShapeLeftRightCircularArrow:
                        ((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value = Convert.ToString(Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value) + iWidthAdjust);
                        break;
                    case MsoAutoShapeType.msoShapeUpArrow:
                    case MsoAutoShapeType.msoShapeDownArrow:
                    case MsoAutoShapeType.msoShapeUpDownArrow:
                    case MsoAutoShapeType.msoShapeLeftRightUpArrow:
                    case MsoAutoShapeType.msoShapeLeftUpArrow:
                    case MsoAutoShapeType.msoShapeBentUpArrow:
                    case MsoAutoShapeType.msoShapeCurvedUpArrow:
                    case MsoAutoShapeType.msoShapeCurvedDownArrow:
                        ((XmlAttribute)tempSlidePathNode.Attributes["left"]).Value = Convert.ToString(Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["left"]).Value) + iHeightAdjust);
                        ((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value = Convert.ToString(Convert.ToDouble(((XmlAttribute)tempSlidePathNode.Attributes["top"]).Value) + iWidthAdjust);
                        break;
                    // Quad and U-turn arrows are listed only to show that they get no offset,
                    // which matches the default for types not listed.
                    case MsoAutoShapeType.msoShapeQuadArrow:
                        break;
                    case MsoAutoShapeType.msoShapeUTurnArrow:
                        break;
                }
            }
            // Stays 100 when Fill cannot be read. Otherwise the 0.0–1.0 Fill.Transparency is
            // turned into a whole percent by truncation, e.g. 0.455 becomes 45.
            int iTransparency = 100; //100%
            try
            {
                iTransparency = (int)(objShape.Fill.Transparency * 100);
            }
            catch
            { }
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("transparency");
            tempSlidePathAttribute.Value = iTransparency.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            // Written as the enum name, e.g. "msoShapeRightArrow", or "msoShapeMixed" when the
            // shape has no single auto-shape type.
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("shapetype");
            tempSlidePathAttribute.Value = objShape.AutoShapeType.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            // Only shapes without a single auto-shape type are marked with imagesizing="false".
            // Other shapes get no imagesizing attribute at all.
            if (objShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed)
            {
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("imagesizing");
                tempSlidePathAttribute.Value = "false";
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;
            }

            #region Rotation
            // The rotation is recorded and then the live shape is set to 0 degrees, so the PNG
            // exported below is unrotated and the XML consumer rotates it from the attribute. The
            // shape in the open presentation stays changed afterwards. If the setter throws after
            // a successful read, the catch still writes 0.
            float fRotation = 0;
            try
            {
                fRotation = objShape.Rotation;
                objShape.Rotation = 0;
            }
            catch
            {
                fRotation = 0;
            }
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("rotation");
            tempSlidePathAttribute.Value = fRotation.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;
            #endregion

            XmlNode tempGif = null;
            tempGif = xmlForFlash.CreateElement("path");
            string sPath = "";
            // File name is slidePath, a backslash, an optional "mst_" prefix for master shapes,
            // the cleaned name, "_", the Id and ".png". Only the text after the last double quote
            // of currentShape.Name is used; with no quote, LastIndexOf returns -1 and the whole
            // name is kept. Example: "Picture 3", Id 7 gives slidePath\Picture 3_7.png.
            if (isProcessingMasterShape)
                sPath = slidePath + "\\mst_" + GetShapeFileName(currentShape.Name.Substring(currentShape.Name.LastIndexOf('"') + 1)) + "_" + currentShape.Id + ".png";
            else
                sPath = slidePath + "\\" + GetShapeFileName(currentShape.Name.Substring(currentShape.Name.LastIndexOf('"') + 1)) + "_" + currentShape.Id + ".png";

            // InnerXml parses the path as markup, so a path containing '&' or '<' throws. The
            // catch then stores it through InnerText, which escapes those characters.
            try
            {
                tempGif.InnerXml = sPath;
            }
            catch (Exception educ)
            {
                string sEducMessage = educ.ToString();
                tempGif.InnerText = sPath;
            }

            tempSlidePathNode.AppendChild(tempGif);
            // The element is attached before the export, so the XML names the PNG even when the
            // export below fails.
            objDomParser.AddElement(ppp2XmlFilePath, sXpath, tempSlidePathNode);
          
            try
            {
                // Exported positioned relative to the slide, unlike the other methods here, which
                // use ppScaleXY.
                objShape.Export(sPath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppRelativeToSlide);
            }
            catch (Exception eud)
            {
               // The shape name, target path and full exception text are appended for later
               // reporting, and the method returns normally.
               sbExceptionText.Append(Environment.NewLine + "Error Saving Image for  : " + objShape.Name + " at path = " + sPath + " due to " + eud.ToString());
            }
        }

        /// <summary>
        /// Picks the image route for a picture. intPictureIndexInSlide is incremented before the
        /// lookup on every call, including for groups and lines, so the first call after the
        /// counter is cleared asks for picture index 1. Groups and lines never look for a GIF and
        /// always go to the PNG route. A non-blank result from GetPictureGif sends the shape to the
        /// GIF route with that path.
        /// </summary>
        internal void ProcessImage(Shape objShapeForImage, string sXpath)
        {
            intPictureIndexInSlide++;
            string tempGif = String.Empty;
            if (objShapeForImage.Type != MsoShapeType.msoGroup && objShapeForImage.Type != MsoShapeType.msoLine)
                tempGif = this.objSlideHtmlParser.GetPictureGif(this.slideHtmlFolderPath, GetNameWithoutWildcard(currentSlide.Name), intPictureIndexInSlide, this.slidePath, GetNameWithoutWildcard(currentShape.Name), currentShape.Id);

            // tempGif starts as String.Empty, so Trim cannot fail here even when the lookup is
            // skipped.
            if (tempGif.Trim().Length == 0)
                ProcessShapeImage(objShapeForImage, sXpath);
            else
                ProcessShapeImageGif(objShapeForImage, sXpath, tempGif);
        }

        /// <summary>
        /// Writes the same attributes as ProcessShapeImage, but applies no line or arrow offsets.
        /// It adds imagetype="gif" when a GIF path is given and points the path element at that
        /// GIF. With a blank gifImagePath it builds a PNG path from the full currentShape.Name and
        /// exports with ppScaleXY. That export is not wrapped in a try, so a COM failure reaches
        /// the caller after the element has already been added.
        /// </summary>
        internal void ProcessShapeImageGif(Shape objShape, string sXpath, string gifImagePath)
        {
            XmlNode tempSlidePathNode = null;
            XmlAttribute tempSlidePathAttribute = null;

            tempSlidePathNode = xmlForFlash.CreateElement("type");
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("name");
            tempSlidePathAttribute.Value = "image";
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            if (gifImagePath.Trim().Length > 0)
            {
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("imagetype");
                tempSlidePathAttribute.Value = "gif";
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;
            }

            // If Name or Id cannot be read, the element is kept without an id attribute instead of
            // being dropped.
            try
            {
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("id");
                tempSlidePathAttribute.Value = objShape.Name + "_" + objShape.Id.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;
            }
            catch
            { }
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("zorder");
            tempSlidePathAttribute.Value = objShape.ZOrderPosition.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("left");
            tempSlidePathAttribute.Value = objShape.Left.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("top");
            tempSlidePathAttribute.Value = objShape.Top.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("width");
            tempSlidePathAttribute.Value = objShape.Width.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("height");
            tempSlidePathAttribute.Value = objShape.Height.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            int iTransparency = 100; //100%
            try
            {
                iTransparency = (int)(objShape.Fill.Transparency * 100);
            }
            catch
            { }
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("transparency");
            tempSlidePathAttribute.Value = iTransparency.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("shapetype");
            tempSlidePathAttribute.Value = objShape.AutoShapeType.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            if (objShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed)
            {
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("imagesizing");
                tempSlidePathAttribute.Value = "false";
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;
            }

            #region Rotation
            // Same rotation handling as ProcessShapeImage: the live shape is set to 0 degrees so
            // that a PNG exported below comes out unrotated.
            float fRotation = 0;
            try
            {
                fRotation = objShape.Rotation;
                objShape.Rotation = 0;
            }
            catch
            {
                fRotation = 0;
            }

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("rotation");
            tempSlidePathAttribute.Value = fRotation.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            #endregion Rotation

            string sPath = "";
            if (gifImagePath.Trim().Length > 0)
                sPath = gifImagePath;
            else
            {
                // Unlike ProcessShapeImage, the whole currentShape.Name is used here, without
                // stripping text up to a double quote.
                if (isProcessingMasterShape)
                    sPath = slidePath + "\\mst_" + GetShapeFileName(currentShape.Name) + "_" + currentShape.Id + ".png";
                else
                    sPath = slidePath + "\\" + GetShapeFileName(currentShape.Name) + "_" + currentShape.Id + ".png";
            }
            XmlNode tempGif = null;
            tempGif = xmlForFlash.CreateElement("path");
            // InnerText escapes markup characters, so no fallback is needed here.
            tempGif.InnerText = sPath;
            tempSlidePathNode.AppendChild(tempGif);
            objDomParser.AddElement(ppp2XmlFilePath, sXpath, tempSlidePathNode);
            if (gifImagePath.Trim().Length == 0)
                objShape.Export(sPath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppScaleXY);

        }

        /// <summary>
        /// Writes a "flashmedia" element for an embedded control, with a moviepath child holding
        /// controlObjectPath as given. No image is exported. The whole body sits in a catch-all, so
        /// any COM or XML failure, including one inside AddElement, silently leaves no element for
        /// the shape.
        /// </summary>
        internal void ProcessOLEControlObject(Shape objShape, string sXpath, string controlObjectPath)
        {
            try
            {
                XmlNode tempSlidePathNode = xmlForFlash.CreateElement("type");

                XmlAttribute tempSlidePathAttribute = xmlForFlash.CreateAttribute("id");
                tempSlidePathAttribute.Value = objShape.Name + "_" + objShape.Id.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("zorder");
                tempSlidePathAttribute.Value = objShape.ZOrderPosition.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("left");
                tempSlidePathAttribute.Value = objShape.Left.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;


                tempSlidePathAttribute = xmlForFlash.CreateAttribute("top");
                tempSlidePathAttribute.Value = objShape.Top.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;


                tempSlidePathAttribute = xmlForFlash.CreateAttribute("height");
                tempSlidePathAttribute.Value = objShape.Height.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("width");
                tempSlidePathAttribute.Value = objShape.Width.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("name");
                tempSlidePathAttribute.Value = "flashmedia";
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                // InnerText escapes the path, so any characters in controlObjectPath are stored as
                // text.
                XmlNode oleControlPath = xmlForFlash.CreateElement("moviepath");
                string sControlObjectPath = controlObjectPath;
                oleControlPath.InnerText = sControlObjectPath;
                tempSlidePathNode.AppendChild(oleControlPath);

                //Check for attribute to indicate whether movie should play
                // on mouse click
                if (objShape.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnClick)
                {
                   
                    // Only shapes set to advance on click get animationadvancemode="OnClick". The
                    // attribute is simply absent for the other advance modes.
                    try
                    {

                        tempSlidePathAttribute = xmlForFlash.CreateAttribute("animationadvancemode");
                        tempSlidePathAttribute.Value = "OnClick";
                        tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                        tempSlidePathAttribute = null;
                    }
                    catch
                    {
                    }
                }

                // The element is only added after all attributes and the moviepath child are in
                // place. Any failure before this point skips the add.
                objDomParser.AddElement(ppp2XmlFilePath, sXpath, tempSlidePathNode);
            }
            catch (Exception)
            { }
        }

        //Currently SmartArt shape has been added as textframe as we are unable access to it properly
        //Below method is for processing SmartArt shape with Text
        internal void ProcessShapeSmartArtText(Shape objShape, string sXpath, string gifImagePath)
        {
            // Builds a "smarttext" element whose paragraph children come from ProcessTextFrame,
            // plus a textbackground child with the shape's geometry, rotation and image path. It
            // then adds the element and exports the background PNG when no GIF is given.
            // Everything is under one catch-all: an error before AddElement drops the element, and
            // an error during export leaves the element pointing to a missing file.
            try
            {
                XmlNode tempSlidePathNode = null;
                XmlAttribute tempSlidePathAttribute = null;

                tempSlidePathNode = xmlForFlash.CreateElement("type");
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("name");
                tempSlidePathAttribute.Value = "smarttext";
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("zorder");
                tempSlidePathAttribute.Value = objShape.ZOrderPosition.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("left");
                tempSlidePathAttribute.Value = objShape.Left.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("top");
                tempSlidePathAttribute.Value = objShape.Top.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("width");
                tempSlidePathAttribute.Value = objShape.Width.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("height");
                tempSlidePathAttribute.Value = objShape.Height.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("adjustmentleft");
                tempSlidePathAttribute.Value = "14.4";      //Additional left adjustment (bullets will now fit in background)
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                int iTransparency = 100; //100%
                try
                {
                    iTransparency = (int)(objShape.Fill.Transparency * 100);
                }
                catch
                { }
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("transparency");
                tempSlidePathAttribute.Value = iTransparency.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("shapetype");
                tempSlidePathAttribute.Value = objShape.AutoShapeType.ToString();
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                if (objShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed)
                {
                    tempSlidePathAttribute = xmlForFlash.CreateAttribute("imagesizing");
                    tempSlidePathAttribute.Value = "false";
                    tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                    tempSlidePathAttribute = null;
                }

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("rotation");
                // The real rotation is not lost: it is written on the textbackground child below.
                // Unlike the image methods, the live shape's rotation is not reset here.
                tempSlidePathAttribute.Value = "0";   //Rotation Ignored for Textframe
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("isbganimated");
                tempSlidePathAttribute.Value = "True";   //For now retaining default as True
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                //Processing Foreground text
                XmlNode objSmartArtTextNodes;
                // ProcessTextFrame is called with the same sXpath. Its "paragraph" children are
                // moved under this element. A null result, or one with no children, simply leaves
                // the element without text.
                objSmartArtTextNodes = this.ProcessTextFrame(objShape, sXpath);

                if (objSmartArtTextNodes != null && objSmartArtTextNodes.ChildNodes.Count > 0)
                {
                    //Adding paragraph nodes in our structure.
                    XmlNodeList xmlForParagraphs = objSmartArtTextNodes.SelectNodes("paragraph");
                    foreach (XmlNode paragraph in xmlForParagraphs)
                        tempSlidePathNode.AppendChild(paragraph);
                }

                //Processing Background Image
                XmlNode objSmartArtBackgroundImage;
                // Repeats the shape's left, top, width, height and rotation, so the consumer can
                // place the background image independently of the text.
                objSmartArtBackgroundImage = xmlForFlash.CreateElement("textbackground");

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("rotation");
                tempSlidePathAttribute.Value = objShape.Rotation.ToString();
                objSmartArtBackgroundImage.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("left");
                tempSlidePathAttribute.Value = objShape.Left.ToString();
                objSmartArtBackgroundImage.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("top");
                tempSlidePathAttribute.Value = objShape.Top.ToString();
                objSmartArtBackgroundImage.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("height");
                tempSlidePathAttribute.Value = objShape.Height.ToString();
                objSmartArtBackgroundImage.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                tempSlidePathAttribute = xmlForFlash.CreateAttribute("width");
                tempSlidePathAttribute.Value = objShape.Width.ToString();
                objSmartArtBackgroundImage.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;

                // A supplied GIF path wins. Otherwise the PNG path is built from the full
                // currentShape.Name with the mst_ prefix for master shapes.
                string sPath = "";
                if (gifImagePath.Trim().Length > 0)
                    sPath = gifImagePath;
                else
                {
                    if (this.isProcessingMasterShape)
                        sPath = this.slidePath + "\\mst_" + GetShapeFileName(this.currentShape.Name) + "_" + this.currentShape.Id + ".png";
                    else
                        sPath = this.slidePath + "\\" + GetShapeFileName(this.currentShape.Name) + "_" + this.currentShape.Id + ".png";
                }

                XmlNode objSmartArtImage = null;
                objSmartArtImage = xmlForFlash.CreateElement("path");
                // InnerXml has no fallback here. A path with '&' or '<' throws, and the outer
                // catch then drops the whole smarttext element.
                objSmartArtImage.InnerXml = sPath;
                objSmartArtBackgroundImage.AppendChild(objSmartArtImage);

                tempSlidePathNode.AppendChild(objSmartArtBackgroundImage);

                //Adding TextFrame node to parent XML Structure
                objDomParser.AddElement(ppp2XmlFilePath, sXpath, tempSlidePathNode);

                //Exporting Image
                if (gifImagePath.Trim().Length == 0)
                    objShape.Export(sPath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppScaleXY);

            }
            catch (Exception ex)
            {
                string eexless = ex.ToString();
            }

        }

        //Currently SmartArt shape has been added as textframe as we are unable access to it properly
        //Below method is for processing SmartArt shape with Image
        internal void ProcessShapeSmartArtImage(Shape objShape, string sXpath, string gifImagePath)
        {
            // Writes a plain "image" element for SmartArt without an id. Rotation is read as it is
            // and the live shape is not changed. Nothing in this method catches exceptions, so a
            // failing COM property read, a path that InnerXml cannot parse, or a failed export
            // propagates to the caller. A failed export happens after the element has been added.
            XmlNode tempSlidePathNode = null;
            XmlAttribute tempSlidePathAttribute = null;

            tempSlidePathNode = xmlForFlash.CreateElement("type");
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("name");
            tempSlidePathAttribute.Value = "image";
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("zorder");
            tempSlidePathAttribute.Value = objShape.ZOrderPosition.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("left");
            tempSlidePathAttribute.Value = objShape.Left.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("top");
            tempSlidePathAttribute.Value = objShape.Top.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("width");
            tempSlidePathAttribute.Value = objShape.Width.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("height");
            tempSlidePathAttribute.Value = objShape.Height.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            int iTransparency = 100; //100%
            try
            {
                iTransparency = (int)(objShape.Fill.Transparency * 100);
            }
            catch
            { }
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("transparency");
            tempSlidePathAttribute.Value = iTransparency.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            tempSlidePathAttribute = xmlForFlash.CreateAttribute("shapetype");
            tempSlidePathAttribute.Value = objShape.AutoShapeType.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            if (objShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed)
            {
                tempSlidePathAttribute = xmlForFlash.CreateAttribute("imagesizing");
                tempSlidePathAttribute.Value = "false";
                tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
                tempSlidePathAttribute = null;
            }

            // Read directly from the shape with no fallback, unlike the other image methods, which
            // write 0 when rotation cannot be read.
            tempSlidePathAttribute = xmlForFlash.CreateAttribute("rotation");
            tempSlidePathAttribute.Value = objShape.Rotation.ToString();
            tempSlidePathNode.Attributes.Append(tempSlidePathAttribute);
            tempSlidePathAttribute = null;

            string sPath = "";
            if (gifImagePath.Trim().Length > 0)
                sPath = gifImagePath;
            else
            {
                if (isProcessingMasterShape)
                    sPath = slidePath + "\\mst_" + GetShapeFileName(currentShape.Name) + "_" + currentShape.Id + ".png";
                else
                    sPath = slidePath + "\\" + GetShapeFileName(currentShape.Name) + "_" + currentShape.Id + ".png";
            }
            XmlNode tempGif = null;
            tempGif = xmlForFlash.CreateElement("path");
            tempGif.InnerXml = sPath;
            tempSlidePathNode.AppendChild(tempGif);
            objDomParser.AddElement(ppp2XmlFilePath, sXpath, tempSlidePathNode);
            // Only exported when no GIF path was given, so a supplied GIF is referenced as it is
            // and never overwritten.
            if (gifImagePath.Trim().Length == 0)
                objShape.Export(sPath, PpShapeFormat.ppShapeFormatPNG, 0, 0, PpExportMode.ppScaleXY);
        }

        /// <summary>
        /// Replaces each character that Path.GetInvalidFileNameChars reports with '_', e.g. "Q1/Q2:
        /// Sales" becomes "Q1_Q2_ Sales". Backslash is in that set on Windows, so a shape name
        /// cannot add directory levels to the path. An empty name gives an empty result, and the
        /// file becomes "_" + Id + ".png".
        /// </summary>
        private static string GetShapeFileName(string name)
        {
            StringBuilder sbName = new StringBuilder(name);
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                sbName.Replace(c, '_');
            return sbName.ToString();
        }

        #endregion ProcessInformation...
    }
}
