/*
 * Converts one PowerPoint text shape into a "type" element and renders its fill and border,
 * without the text, as a PNG beside the slide. Attributes go into the Hashtable h, which
 * objDomParser turns into a node and writes into the file at ppp2XmlFilePath under strXpath. Each
 * later child (border, text content, text background) is placed by an XPath that finds that
 * element by its id, the trimmed shape name joined to the shape Id. The shape's rotation is saved
 * and set to 0 before measuring and exporting, then written back as the last step. Most failures
 * are swallowed or appended to sbExceptionText, so the method still writes what it can.
 */
using System;
using System.Collections;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Xml;

namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {
        /// <summary>
        /// strXpath locates the parent of the new element. fromMaster selects the export path that
        /// puts the shape's text back afterwards. The method also relies on shared fields:
        /// objDomParser, ppp2XmlFilePath, xmlForFlash, slidePath, isProcessingMasterShape,
        /// currentSlide and sbExceptionText.
        /// </summary>
        internal void ProcessingText(Microsoft.Office.Interop.PowerPoint.Shape objShape, string strXpath, bool fromMaster)
        {
            // Maps attribute names to values. Hashtable.Add throws on a repeated key, so each path
            // below adds every key at most once.
            Hashtable h = new Hashtable();
            string strColor = String.Empty;


            h.Add("name", "text");
            // Transparency is a fraction from 0 to 1, stored as a truncated percentage: 0.257
            // becomes 25.7, then 25. It stays 0 when the fill is hidden or cannot be read.
            int objTransparency = 0;
            try
            {
                if (objShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                    objTransparency = (int)(objShape.Fill.Transparency * 100);
            }
            catch
            {
                //No exceptions 
            }
            h.Add("transparency", objTransparency.ToString());

            if (objShape.VerticalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
                h.Add("flipvertical", "T");

            if (objShape.HorizontalFlip == Microsoft.Office.Core.MsoTriState.msoTrue)
                h.Add("fliphorizontal", "T");

            if (objShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                // The RGB int is printed and parsed back before conversion. This step is outside
                // any try, so a failure here ends the whole method.
                strColor = objDomParser.converttoRGB(int.Parse(objShape.Fill.ForeColor.RGB.ToString()));
                h.Add("fillcolor", strColor);
            }                       

            float shapeRotation = 0;

            try
            {
                // These five orientations take a rotation offset. Any other orientation records
                // the shape's own Rotation.
                if (objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVertical || objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationUpward ||
                    objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationDownward || objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontalRotatedFarEast ||
                    objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast)
                {
                    // A rotated text box with empty text keeps its raw rotation.
                    if (objShape.TextFrame.TextRange.Text.Length > 0)
                    {
                        switch (objShape.TextFrame.Orientation)
                        {
                            case MsoTextOrientation.msoTextOrientationUpward:
                                // Upward adds 270, so a shape at 30 degrees is recorded as 300.
                                // Downward and the other three orientations add 90, so 30 becomes
                                // 120. The sum is not wrapped: 300 upward gives 570.
                                h.Add("rotation", Convert.ToString((float)(objShape.Rotation + 270f)));
                                break;

                            case MsoTextOrientation.msoTextOrientationDownward:
                                h.Add("rotation", Convert.ToString(objShape.Rotation + 90f));
                                break;

                            default:
                                h.Add("rotation", Convert.ToString(objShape.Rotation + 90f));
                                break;
                        }
                    }
                    else
                        h.Add("rotation", objShape.Rotation.ToString());
                }
                else
                    h.Add("rotation", objShape.Rotation.ToString());
                
                // Every read after this point, and the PNG export, sees rotation 0. If an
                // orientation read throws first, shapeRotation stays 0 and the rotation key may be
                // missing.
                shapeRotation = objShape.Rotation;
                objShape.Rotation = 0;
            }
            catch
            {
                //No Exception Handled
            }




            try
            {
                if (objShape.AnimationSettings.AnimateBackground == Microsoft.Office.Core.MsoTriState.msoTrue)
                    h.Add("isbganimated", true);
                else
                    h.Add("isbganimated", false);
            }
            catch
            {
                // Any failure reading the animation settings stores an empty string instead of a
                // bool.
                h.Add("isbganimated", "");
            }
            // The anchors are stored as enum objects, not strings, so CreateElementNode decides
            // how they are printed.
            h.Add("verticalanchor", objShape.TextFrame.VerticalAnchor);
            h.Add("horizontalanchor", objShape.TextFrame.HorizontalAnchor);
            h.Add("left", objShape.Left.ToString());
            string topTempText = objShape.Top.ToString();
            // A float such as 1E-05 would print in exponent form. Casting to decimal prints it as
            // 0.00001. Only Top is handled this way here; Left, Height and Width are not.
            if (topTempText.IndexOf("E") >= 0)
                h.Add("top", ((decimal)objShape.Top).ToString());
            else
                h.Add("top", topTempText);
            h.Add("height", objShape.Height.ToString());
            h.Add("width", objShape.Width.ToString());
            // Only these two orientations are marked vertical. Upward and downward text gets no
            // textboxtype.
            if(objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVertical || objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast)            
                h.Add("textboxtype", "vertical");

            try
            {

                // If ZOrderPosition cannot be read, zorder is simply left out.
                h.Add("zorder", objShape.ZOrderPosition);
            }
            catch      
            {

                //No Exceptions
            }
            // This records the autosize state before it is switched off further down for the
            // export.
            if (objShape.TextFrame.AutoSize == Microsoft.Office.Interop.PowerPoint.PpAutoSize.ppAutoSizeShapeToFitText)
                h.Add("autosize", "T");
            else
                h.Add("autosize", "F");

            // For example, the name "Title 1" with Id 5 gives "Title 1_5". Every XPath below
            // rebuilds this exact string to find the element.
            h.Add("id", objShape.Name.Trim() + "_"+objShape.Id.ToString());

            // The element must exist before the border, text and background children below can be
            // attached to it by id.
            objDomParser.AddElement(ppp2XmlFilePath, strXpath, objDomParser.CreateElementNode("type", h));


            Hashtable hLine;
            string xPathBorder;
            try
            {
                // A border child is written only for a visible line. Any failure reading the line
                // drops the border silently.
                if (objShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    hLine = new Hashtable();
                    hLine.Add("style", objShape.Line.Style.ToString());
                    strColor = objDomParser.converttoRGB(int.Parse(objShape.Line.ForeColor.RGB.ToString()));
                    hLine.Add("color", strColor);
                    objDomParser.AddElement(ppp2XmlFilePath, strXpath + "/type [@ id = '" + objShape.Name.Trim() + "_" + objShape.Id.ToString() + "']", objDomParser.CreateElementNode("border", hLine));
                }
            }
            catch
            {
                //No Exceptions
            }

            // The text is written only when the frame reports text and the string is not empty.
            if (objShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                string strText = objShape.TextFrame.TextRange.Text;
                //extracting text
                string strlanguage = objShape.TextFrame.TextRange.LanguageID.ToString();
                if (strText.Length > 0)
                {
                    
                    xPathBorder = strXpath + "/type [@ id = '" + objShape.Name.Trim() + "_" + objShape.Id.ToString() + "']";

                    // ProcessTextFrame returns a container node. Its children are copied one by
                    // one under the type element, so the container itself is not written.
                    XmlNode objnode = ProcessTextFrame(objShape, xPathBorder);

                    foreach (XmlNode node in objnode.ChildNodes)
                        objDomParser.AddElement(ppp2XmlFilePath, xPathBorder, node);
                }
                    
            }

            // This block builds the textbackground node: the saved rotation, the position and
            // size, and the path of the PNG exported below.
            try
            {
                // Start of writing background information to XmlDocument for Flash
                XmlNode background = xmlForFlash.CreateElement("textbackground");
                XmlAttribute xmlAttribute = null;
                try
                {
                    // Every branch records shapeRotation, the value saved before zeroing, and sets
                    // Rotation to 0 again. The && stops before TextRange is touched when there is
                    // no text frame.
                    if (objShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && objShape.TextFrame.TextRange.Text.Length > 0)
                    {
                        if (objShape.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast)
                        {
                            xmlAttribute = xmlForFlash.CreateAttribute("rotation");
                            xmlAttribute.Value = shapeRotation.ToString();
                            background.Attributes.Append(xmlAttribute);
                            xmlAttribute = null;
                            objShape.Rotation = 0;
                        }
                        else
                        {
                            xmlAttribute = xmlForFlash.CreateAttribute("rotation");
                            xmlAttribute.Value = shapeRotation.ToString();
                            background.Attributes.Append(xmlAttribute);
                            xmlAttribute = null;
                            objShape.Rotation = 0;
                        }
                    }
                    else
                    {
                        xmlAttribute = xmlForFlash.CreateAttribute("rotation");
                        xmlAttribute.Value = shapeRotation.ToString();
                        background.Attributes.Append(xmlAttribute);
                        xmlAttribute = null;
                        objShape.Rotation = 0;
                    }
                }
                catch
                {
                    //No Exceptions to Handle
                }

                // These reads run while rotation is 0, so they give the unrotated position and
                // size.
                xmlAttribute = xmlForFlash.CreateAttribute("left");
                xmlAttribute.Value = objShape.Left.ToString();
                background.Attributes.Append(xmlAttribute);
                xmlAttribute = null;

                xmlAttribute = xmlForFlash.CreateAttribute("top");
                string objTopTemp = objShape.Top.ToString();
                // The same exponent-to-decimal conversion as for top in the type element.
                if(objTopTemp.IndexOf("E") >= 0)
                    xmlAttribute.Value = ((decimal)objShape.Top).ToString();
                else
                    xmlAttribute.Value = objTopTemp;
                background.Attributes.Append(xmlAttribute);
                xmlAttribute = null;

                xmlAttribute = xmlForFlash.CreateAttribute("width");
                xmlAttribute.Value = objShape.Width.ToString();
                background.Attributes.Append(xmlAttribute);
                xmlAttribute = null;

                xmlAttribute = xmlForFlash.CreateAttribute("height");
                xmlAttribute.Value = objShape.Height.ToString();
                background.Attributes.Append(xmlAttribute);
                xmlAttribute = null;

                XmlNode path = xmlForFlash.CreateElement("path");

                // Master shapes get an "mst_" prefix. The name passes through
                // GetNameWithoutWildcard, so the file name can differ from the id. This path must
                // match the one passed to Export below.
                if (isProcessingMasterShape)  //We'll be processing master shapes, if this flag is set
                {
                    try
                    {
                        // Setting InnerXml parses the string as markup. If that fails, for example
                        // on '&' or '<' in the name, InnerText stores it escaped instead.
                        path.InnerXml = slidePath + "\\mst_" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png";
                    }
                    catch
                    {
                        path.InnerText = slidePath + "\\mst_" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png";
                    }
                }
                else  //If we are processing slide shapes, then this flag will not be set
                {
                    try
                    {
                        path.InnerXml = slidePath + "\\" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png";
                    }
                    catch
                    {
                        path.InnerText = slidePath + "\\" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png";
                    }
                }

                background.AppendChild(path);

                // The background node is attached under the type element, found by its id.
                objDomParser.AddElement(ppp2XmlFilePath, strXpath + "/type [@ id = '" + objShape.Name.Trim() + "_" + objShape.Id.ToString() + "']", background);                


                try
                {
                    // Switching autosize off keeps the shape from resizing when its text is
                    // cleared, so the PNG keeps the recorded Width and Height.
                    objShape.TextFrame.AutoSize = Microsoft.Office.Interop.PowerPoint.PpAutoSize.ppAutoSizeNone;
                    if (!fromMaster)  //Don't delete the text if we are processing the master shape
                    {
                        // Clearing the text leaves only fill and border in the PNG. On this path
                        // the text is not put back.
                        objShape.TextFrame.TextRange.Text = "";

                        if (isProcessingMasterShape)  //We'll be processing master shapes, if this flag is set
                            objShape.Export(slidePath + "\\mst_" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png", Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleXY);
                        else  //If we are processing slide shapes, then this flag will not be set
                            objShape.Export(slidePath + "\\" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png", Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleXY);
                    }
                    else  //For masters, use stupid hack, call Export after filling shape again, to fill in the missing background
                    {
                        // The text is moved to a temporary text box of the same size on
                        // currentSlide through the clipboard. The shape is exported empty, then
                        // the text is copied back and the temporary box is deleted. Copy and Paste
                        // replace whatever was on the system clipboard.
                        try
                        {
                            float origHeight = objShape.Height;
                            float origWidth = objShape.Width;
                            Microsoft.Office.Interop.PowerPoint.Shape stupidHackShape = currentSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, origWidth, origHeight);

                            try  //Paste text from Real shape to Temp shape (Stupid Hack shape)
                            {
                                // If this copy fails, the empty catch lets the text still be
                                // cleared below with no saved copy.
                                objShape.TextFrame.TextRange.Copy();
                                stupidHackShape.TextFrame.TextRange.Paste();
                            }
                            catch
                            {
                            }

                            objShape.TextFrame.TextRange.Text = "";

                            if (isProcessingMasterShape)  //We'll be processing master shapes, if this flag is set
                                objShape.Export(slidePath + "\\mst_" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png", Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleXY);
                            else  //If we are processing slide shapes, then this flag will not be set
                                objShape.Export(slidePath + "\\" + GetNameWithoutWildcard(objShape.Name.Trim()) + "_" + objShape.Id.ToString() + ".png", Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleXY);

                            try
                            {
                                // Delete is inside the same try as the paste back, so a failing
                                // Copy or Paste leaves the temporary shape on the slide.
                                stupidHackShape.TextFrame.TextRange.Copy();
                                objShape.TextFrame.TextRange.Paste();
                                stupidHackShape.Delete();
                            }
                            catch
                            {
                            }

                            
                        }
                        catch (System.Exception e)
                        {
                            // Failures in the master path are logged, and the method goes on to
                            // restore the rotation.
                            sbExceptionText.Append("Error Extracting Background Image for Master Shape  " + objShape.Name + "_" + objShape.Id.ToString() + System.Environment.NewLine + " due to " + System.Environment.NewLine + e.ToString());
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Errors from the autosize change or the export are caught here, so the
                    // rotation restore that follows still runs.
                    sbExceptionText.Append("Error Extracting Background Image for Shape  " + objShape.Name + "_" + objShape.Id.ToString() + System.Environment.NewLine + " due to " + System.Environment.NewLine + e.ToString());
                }
                //End of Writing background information to XmlDocument for Flash

                objShape.Rotation = shapeRotation;
            }
            catch (System.Exception e)
            {
                // Reached when building the background node fails. The rotation restore is the
                // last statement of the try, so it is skipped, and the shape keeps rotation 0.
                sbExceptionText.Append("Error Extracting Background for  " + objShape.Name + "_" + objShape.Id.ToString() + System.Environment.NewLine + " due to " + System.Environment.NewLine + e.ToString());
            }
        }
    }
}
