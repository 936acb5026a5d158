/*
 * Turns the text of the current footer shape into an XML fragment and renders the shape as an
 * image, returning a standalone "footer" element. The method reads the shared fields m_PPTShape,
 * m_PPTSlide and m_PPTPresentation, so the caller must point them at the shape before calling. It
 * walks the text frame paragraph by paragraph and line by line, emitting one "line" element per
 * non-blank line with "linechar" children carrying HTML-like font markup. Afterwards it clears the
 * shape's text, saves an image of the shape and records the image path. DeleteText skips the text
 * output, while FromMaster suppresses bullets and decides where the image path goes.
 */
namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    using System;
    using System.Xml;
    using Microsoft.Office.Interop.PowerPoint;
    using PowerPoint = Microsoft.Office.Interop.PowerPoint;
    using System.IO;
    using System.Data;
    using System.Drawing;
    /// <summary>
    /// PPT2XMLConversion class handles the logic for conversion.
    /// </summary>
    public partial class PPT2XMLConversion
    {
        /// <summary>
        /// Processes the Footer Text From Master
        /// </summary>
        private XmlNode ProcessFooterTextFromMaster(bool DeleteText, bool FromMaster)
        {
            // The fragment is built in a private XmlDocument, so the returned node belongs to that
            // document and must be brought in with ImportNode before it can be inserted into
            // another XmlDocument.
            XmlDocument objPPTXMLDoc = new XmlDocument();

            // Root of the result: it receives the "type" element, optionally a "path" element, and
            // finally the "textbackground" element.
            XmlNode ndFooter = objPPTXMLDoc.CreateElement("footer");
            objPPTXMLDoc.AppendChild(ndFooter);

            TextRange objPPTRun;
            TextRange objPPTLine;
            TextRange objPPTLineRun;

            // One-based run index into the current line; it is reset and reused by both the
            // baseline-offset count and the run-by-run output loop.
            int intRunCharacterCount = 0;
            int intChars = 0; //Character Count of the line not yet iterated by runs.
            int intCharsofPara = 0; //Character Count of Iterated Lines in the Paragraph.
            int intCharsofShape = 0; //Character Count of Iterated Paragraphs in the Shape.
            // One-based paragraph index, advanced on each pass of the outer loop; intLinesCount is
            // the matching one-based line index inside the current paragraph.
            int intParaCount = 0;
            int intLinesCount = 0;

            string strCharacter = "";
            string strLineText;
            string strTextforWrite = "";

            // create text element
            XmlNode ndType = objPPTXMLDoc.CreateElement("type");

            //Add FooterText to XML
            XmlAttribute atName = objPPTXMLDoc.CreateAttribute("name");
            // The "type" element describes the shape box itself; geometry attributes come straight
            // from the shape's Left/Top/Width/Height as PowerPoint reports them.
            atName.Value = "text";
            ndType.Attributes.Append(atName);

            atName = objPPTXMLDoc.CreateAttribute("zorder");
            // Stacking position of the shape, written as text so a consumer can order the footer
            // against other shapes.
            atName.Value = m_PPTShape.ZOrderPosition.ToString();
            ndType.Attributes.Append(atName);

            atName = objPPTXMLDoc.CreateAttribute("left");
            atName.Value = m_PPTShape.Left.ToString();
            ndType.Attributes.Append(atName);

            atName = objPPTXMLDoc.CreateAttribute("top");
            atName.Value = m_PPTShape.Top.ToString();
            ndType.Attributes.Append(atName);

            atName = objPPTXMLDoc.CreateAttribute("width");
            atName.Value = m_PPTShape.Width.ToString();
            ndType.Attributes.Append(atName);

            atName = objPPTXMLDoc.CreateAttribute("height");
            atName.Value = m_PPTShape.Height.ToString();
            ndType.Attributes.Append(atName);

            // transparency
            int transparency = 0;
            // Transparency is only taken when the fill is visible; the 0–1 fraction is scaled and
            // truncated, so 0.35 becomes 35 and a hidden fill always gives 0.
            if ((m_PPTShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue))
                transparency = (int)(m_PPTShape.Fill.Transparency * 100);
            atName = objPPTXMLDoc.CreateAttribute("transparency");
            atName.Value = transparency.ToString();
            ndType.Attributes.Append(atName);

            double rotation;
            try
            {
                // If reading Rotation throws, the whole attribute is left out and processing
                // continues with the fill and border.
                rotation = m_PPTShape.Rotation;
                string strRotation = rotation.ToString();
                atName = objPPTXMLDoc.CreateAttribute("rotation");
                atName.Value = strRotation;
                ndType.Attributes.Append(atName);
            }
            catch (Exception ex)
            { ;}
            

            // we need to set the back ground fill color and line styles
            
            // BackFill Color
            if (m_PPTShape.Fill.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                // Fill colour is written only for a visible fill, as the string converttoRGB
                // builds from the fill's RGB value.
                strTextforWrite = converttoRGB(m_PPTShape.Fill.ForeColor.RGB);
                atName = objPPTXMLDoc.CreateAttribute("fillcolor");
                atName.Value = strTextforWrite;
                ndType.Attributes.Append(atName);
            }

            // Border/Line
            if (m_PPTShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                // A visible outline becomes a child "border" element carrying the line style's
                // enum name and its colour.
                XmlNode ndBorder = objPPTXMLDoc.CreateElement("border");
                atName = objPPTXMLDoc.CreateAttribute("style");
                atName.Value = m_PPTShape.Line.Style.ToString();
                ndBorder.Attributes.Append(atName);
                strTextforWrite = converttoRGB(m_PPTShape.Line.ForeColor.RGB);
                atName = objPPTXMLDoc.CreateAttribute("color");
                atName.Value = strTextforWrite;
                ndBorder.Attributes.Append(atName);
                ndType.AppendChild(ndBorder);
            }

            // Running total of characters in the paragraphs already walked; the outer loop ends
            // when it equals the frame's full text length.
            intCharsofShape = 0;

            // Auto-size is switched off before any line bounds are read, so PowerPoint does not
            // refit the shape while its text is measured here or when the text is cleared near the
            // end.
            m_PPTShape.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeNone;
            // Running character position across the whole shape, never reset per line or
            // paragraph; it is compared with the hyperlink rows' hlinkLocation and hlinkLength.
            int intCharPosition = 0;
            // Attached before it is filled; lines appended to ndType later still show up under the
            // footer because the same node object is modified.
            ndFooter.AppendChild(ndType);

            // The do-while always runs at least once. For empty text the first paragraph and line
            // have length 0, both exit tests hold at once, and no line element is written. For
            // "Page\rFooter" (11 characters) paragraph 1 contributes 5 and paragraph 2 contributes
            // 6, ending at 11.
            do
            {
                //Paragraph Counts
                intParaCount++;
                intLinesCount = 0;
                intCharsofPara = 0;

                // The paragraph range includes its trailing paragraph mark, which is why its
                // length sums exactly to the frame text length.
                objPPTRun = m_PPTShape.TextFrame.TextRange.Paragraphs(intParaCount, 1);

                do
                {
                    intLinesCount++;
                    // Lines are the visual wrapped lines of the paragraph; the inner loop stops
                    // once their lengths add up to the paragraph length.
                    objPPTLine = objPPTRun.Lines(intLinesCount, 1);
                    // Trimming is only used to detect blank lines; a blank line produces no XML,
                    // but its untrimmed length is still counted at the bottom so the loop can
                    // finish.
                    strLineText = objPPTLine.Text.Trim();
                    int tabCount = 0;

                    if (strLineText.Length > 0)
                    {

                        strTextforWrite = strLineText;

                        strTextforWrite = "";

                        // Untrimmed line length, consumed run by run below.
                        intChars = objPPTLine.Text.Length;
                        //count the runs having a baseline offset
                        int ty = 0;
                        intRunCharacterCount = 0;

                        // Each run's length is subtracted until the line is used up, counting runs
                        // whose first character has a baseline offset. For a line "Ab²" the run
                        // "Ab" leaves 1, and "²" has an offset, so ty becomes 1 and intChars
                        // reaches 0.
                        while (intChars > 0)
                        {
                            intRunCharacterCount++;
                            //  Only check the first character
                            objPPTLineRun = objPPTLine.Runs(intRunCharacterCount, 1);

                            PowerPoint.Font font = objPPTLineRun.Characters(1, 1).Font;
                            if (font.BaselineOffset != 0.0f)
                                ty++;
                            intChars -= objPPTLineRun.Text.Length;
                        }

                        string[] strTextSeriesArr = new string[ty + 5];
                        string[] strFontNameSeriesArr = new string[ty + 5];
                        string[] strFontSizeSeriesArr = new string[ty + 5];
                        string[] strFontColorSeriesArr = new string[ty + 5];
                        string[] strhyperlinkUrlSeriesArr = new string[ty + 5];

                        // Restores the full line length after the counting pass consumed it.
                        intChars = objPPTLine.Text.Length;
                        //Reset the Character Text
                        ty = 0;

                        intRunCharacterCount = 0;
                        int hyperLinkStart = 0;
                        string strHyperlinkUrl = "";

                        // One "line" element per non-blank visual line, holding layout attributes
                        // and its "linechar" children.
                        XmlNode ndLine = objPPTXMLDoc.CreateElement("line");
                        atName = objPPTXMLDoc.CreateAttribute("left");
                        // The text start is the ruler level's left margin plus the shape's left
                        // edge plus the frame's inner left margin. For example, LeftMargin 18,
                        // Left 100 and MarginLeft 7.2 give 125.2; the line's IndentLevel selects
                        // the ruler level.
                        atName.Value = Convert.ToString(m_PPTShape.TextFrame.Ruler.Levels.Item(objPPTLine.IndentLevel).LeftMargin + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft);
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("leftbullet");
                        // Same sum as "left" but with the level's FirstMargin, which is where a
                        // first-line bullet starts.
                        atName.Value = Convert.ToString(m_PPTShape.TextFrame.Ruler.Levels.Item(objPPTLine.IndentLevel).FirstMargin + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft);
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("top");
                        // Top, height and width are the bounding box PowerPoint reports for this
                        // wrapped line.
                        atName.Value = objPPTLine.BoundTop.ToString();
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("height");
                        atName.Value = objPPTLine.BoundHeight.ToString();
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("width");
                        atName.Value = objPPTLine.BoundWidth.ToString();
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("indent");
                        atName.Value = objPPTLine.IndentLevel.ToString();
                        ndLine.Attributes.Append(atName);

                        // Alignment is read from the whole frame's text range, not from this
                        // line's paragraph.
                        strTextforWrite = m_PPTShape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString();
                        atName = objPPTXMLDoc.CreateAttribute("allign");
                        // Stripping the first seven characters removes the "ppAlign" prefix of the
                        // enum name, so "ppAlignCenter" becomes "Center".
                        atName.Value = m_PPTShape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString().Substring(7);
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("leftmargin");
                        atName.Value = m_PPTShape.TextFrame.MarginLeft.ToString();
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("rightmargin");
                        atName.Value = m_PPTShape.TextFrame.MarginRight.ToString();
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("charleft");
                        // Left edge of the first character of the line, as PowerPoint reports it.
                        atName.Value = objPPTLine.Characters(0, 1).BoundLeft.ToString();
                        ndLine.Attributes.Append(atName);
                        // font face for the text
                        atName = objPPTXMLDoc.CreateAttribute("font");
                        // Font name of the whole frame's text range; per-character fonts are
                        // written separately in the markup below.
                        atName.Value = m_PPTShape.TextFrame.TextRange.Font.Name;
                        ndLine.Attributes.Append(atName);

                        atName = objPPTXMLDoc.CreateAttribute("orientation");
                        // The orientation enum name is stored here and is also compared as a
                        // string below to add a 90-degree rotation to each linechar.
                        atName.Value = m_PPTShape.TextFrame.Orientation.ToString();
                        ndLine.Attributes.Append(atName);

                        // bullet information
                        if (objPPTLine.ParagraphFormat.Bullet.Visible == Microsoft.Office.Core.MsoTriState.msoTrue && FromMaster == false)
                        {
                            // Bullet data is written only for the first visual line of a
                            // paragraph. Wrapped continuation lines of a bulleted paragraph get no
                            // bullet attribute at all, while non-bulleted lines and every line
                            // when FromMaster is true get "F".
                            if (intLinesCount == 1)
                            {
                                string strBulletFont;
                                string strBulletSize;
                                string strBulletColor;

                                atName = objPPTXMLDoc.CreateAttribute("bullet");
                                atName.Value = "T";
                                ndLine.Attributes.Append(atName);
                                // If the bullet character's bounds cannot be read, bulletheight
                                // and bulletwidth are simply omitted and the rest of the bullet
                                // data is still written.
                                try
                                {
                                    atName = objPPTXMLDoc.CreateAttribute("bulletheight");
                                    atName.Value = objPPTLine.Runs(1, 1).Characters(1, 1).BoundHeight.ToString();
                                    ndLine.Attributes.Append(atName);

                                    atName = objPPTXMLDoc.CreateAttribute("bulletwidth");
                                    atName.Value = objPPTLine.Runs(1, 1).Characters(1, 1).BoundWidth.ToString();
                                    ndLine.Attributes.Append(atName);
                                }
                                catch { }

                                // When the bullet follows the text font, its name and size come
                                // from the first character of the first run; otherwise the
                                // bullet's own font name is used with the size of the line's first
                                // character.
                                if (objPPTLine.ParagraphFormat.Bullet.UseTextFont == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    PowerPoint.Font bulletFont = objPPTLine.Runs(1, 1).Characters(1, 1).Font;
                                    atName = objPPTXMLDoc.CreateAttribute("bulletfont");
                                    atName.Value = bulletFont.Name.ToString();
                                    ndLine.Attributes.Append(atName);

                                    atName = objPPTXMLDoc.CreateAttribute("bulletsize");
                                    atName.Value = bulletFont.Size.ToString();
                                    ndLine.Attributes.Append(atName);

                                    strBulletFont = bulletFont.Name.ToString();
                                    strBulletSize = bulletFont.Size.ToString();
                                }
                                else
                                {
                                    atName = objPPTXMLDoc.CreateAttribute("bulletfont");
                                    atName.Value = objPPTLine.ParagraphFormat.Bullet.Font.Name.ToString();
                                    ndLine.Attributes.Append(atName);

                                    atName = objPPTXMLDoc.CreateAttribute("bulletsize");
                                    atName.Value = objPPTLine.Runs(1, 1).Characters(0, 1).Font.Size.ToString();
                                    ndLine.Attributes.Append(atName);

                                    strBulletFont = objPPTLine.ParagraphFormat.Bullet.Font.Name.ToString();
                                    strBulletSize = objPPTLine.Runs(1, 1).Characters(0, 1).Font.Size.ToString();
                                }

                                // Colour follows the same choice: the first character's colour
                                // when the bullet uses the text colour, else the bullet font's own
                                // colour.
                                if (objPPTLine.ParagraphFormat.Bullet.UseTextColor == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    PowerPoint.Font bulletFont = objPPTLine.Runs(1, 1).Characters(1, 1).Font;
                                    atName = objPPTXMLDoc.CreateAttribute("bulletcolor");
                                    atName.Value = converttoRGB(bulletFont.Color.RGB);
                                    ndLine.Attributes.Append(atName);

                                    strBulletColor = converttoRGB(bulletFont.Color.RGB);
                                }
                                else
                                {
                                    atName = objPPTXMLDoc.CreateAttribute("bulletcolor");
                                    atName.Value = converttoRGB(objPPTLine.ParagraphFormat.Bullet.Font.Color.RGB);
                                    ndLine.Attributes.Append(atName);

                                    strBulletColor = converttoRGB(objPPTLine.ParagraphFormat.Bullet.Font.Color.RGB);
                                }

                                // The converttoRGB string is split into three 3-digit groups for
                                // red, green and blue, so it must be at least nine digits. For
                                // example, "255000128" gives red 255, green 0 and blue 128.
                                System.Drawing.Color bulletColor = System.Drawing.Color.FromArgb(Convert.ToInt32(strBulletColor.Substring(0, 3)), Convert.ToInt32(strBulletColor.Substring(3, 3)), Convert.ToInt32(strBulletColor.Substring(6, 3)));
                                // The rebuilt Color is turned into the string placed in the
                                // markup's color attribute by ToHtml.
                                strBulletColor = ToHtml(bulletColor);

                                string strBulletHtmlText = "";
                                // Numbered bullets omit the face attribute, so the number is drawn
                                // in the surrounding font; symbol bullets name the bullet font
                                // explicitly.
                                if (objPPTLine.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    strBulletHtmlText = "<font size='" + strBulletSize + "' color='" + strBulletColor + "'>";
                                else
                                    strBulletHtmlText = "<font face='" + strBulletFont + "' size='" + strBulletSize + "' color='" + strBulletColor + "'>";

                                // bullethtmltext is only an opening font tag; whatever consumes it
                                // has to supply the bullet text and the closing tag.
                                atName = objPPTXMLDoc.CreateAttribute("bullethtmltext");
                                atName.Value = strBulletHtmlText;
                                ndLine.Attributes.Append(atName);

                                atName = objPPTXMLDoc.CreateAttribute("bulletchar");
                                // The bullet character code as PowerPoint reports it, written as a
                                // number string.
                                atName.Value = objPPTLine.ParagraphFormat.Bullet.Character.ToString();
                                ndLine.Attributes.Append(atName);

                                atName = objPPTXMLDoc.CreateAttribute("textpercentage");
                                // Bullet size relative to the text, as PowerPoint's RelativeSize
                                // value.
                                atName.Value = objPPTLine.ParagraphFormat.Bullet.RelativeSize.ToString();
                                ndLine.Attributes.Append(atName);

                                try
                                {
                                    // Helper used for bullet-number formatting and for finding
                                    // picture bullets in the HTML export.
                                    PPT2XMLconvertionLibrary objLibrary = new PPT2XMLconvertionLibrary();
                                    if (objPPTLine.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    {
                                        // The library formats the number for the bullet style; if
                                        // it returns blank, the raw numeric value is written
                                        // instead.
                                        string strBulletNumber = objLibrary.ConvertBulletTextforDisplay(objPPTLine.ParagraphFormat.Bullet.Style.ToString(), objPPTLine.ParagraphFormat.Bullet.Number.ToString());
                                        if (strBulletNumber.Trim().Length > 0)
                                        {
                                            atName = objPPTXMLDoc.CreateAttribute("bulletnumber");
                                            atName.Value = strBulletNumber;
                                            ndLine.Attributes.Append(atName);
                                        }
                                        else
                                        {
                                            atName = objPPTXMLDoc.CreateAttribute("bulletnumber");
                                            atName.Value = objPPTLine.ParagraphFormat.Bullet.Number.ToString();
                                            ndLine.Attributes.Append(atName);
                                        }

                                        atName = objPPTXMLDoc.CreateAttribute("startvalue");
                                        // startvalue and style are written only for numbered
                                        // bullets; other types get "none" for all three fields.
                                        atName.Value = objPPTLine.ParagraphFormat.Bullet.StartValue.ToString();
                                        ndLine.Attributes.Append(atName);

                                        atName = objPPTXMLDoc.CreateAttribute("style");
                                        atName.Value = objPPTLine.ParagraphFormat.Bullet.Style.ToString();
                                        ndLine.Attributes.Append(atName);

                                        objLibrary.ConvertBulletTextforDisplay(objPPTLine.ParagraphFormat.Bullet.Style.ToString(), objPPTLine.ParagraphFormat.Bullet.Number.ToString());
                                    }
                                    else
                                    {
                                        atName = objPPTXMLDoc.CreateAttribute("bulletnumber");
                                        atName.Value = "none";
                                        ndLine.Attributes.Append(atName);

                                        atName = objPPTXMLDoc.CreateAttribute("startvalue");
                                        atName.Value = "none";
                                        ndLine.Attributes.Append(atName);

                                        atName = objPPTXMLDoc.CreateAttribute("style");
                                        atName.Value = "none";
                                        ndLine.Attributes.Append(atName);
                                    }

                                    // picture bullets are taken from the HTML export of the presentation
                                    if (objPPTLine.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletPicture)
                                    {
                                        // pictureBulletIndex is a shared field advanced once per
                                        // picture bullet, so its value after the increment is the
                                        // key used in htBullets. Successive picture bullets
                                        // therefore take successive entries.
                                        pictureBulletIndex++;
                                        try
                                        {
                                            // htBullets is built at most once: the first picture
                                            // bullet triggers the HTML export lookup, and later
                                            // ones reuse the table.
                                            if (htBullets == null)
                                            {
                                                // The presentation is saved as HTML only when that
                                                // file does not exist yet; the slide's HTML page is
                                                // then read and scanned for picture bullet images.
                                                if (!File.Exists(PPTHtmlName))
                                                    m_PPTPresentation.SaveAs(PPTHtmlName, PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);
                                                string strHtmlContent = OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);
                                                htBullets = objLibrary.FindPictureBullets(strHtmlContent);
                                            }
                                            // The source folder is the directory part of
                                            // PPT2XMLPath, kept through its last backslash, plus
                                            // strSaveAsHTMLFolderName. For "dir\deck.xml" that is
                                            // "dir\" followed by the folder name, and the bullet's
                                            // file name is copied into m_ImagesPicturePath.
                                            File.Copy(PPT2XMLPath.Substring(0, PPT2XMLPath.LastIndexOf("\\") + 1) + strSaveAsHTMLFolderName + "\\" + htBullets[pictureBulletIndex].ToString(), m_ImagesPicturePath + "\\" + htBullets[pictureBulletIndex].ToString());

                                            atName = objPPTXMLDoc.CreateAttribute("bulletImagePath");
                                            atName.Value = m_ImagesPicturePath + "\\" + htBullets[pictureBulletIndex].ToString();
                                            ndLine.Attributes.Append(atName);
                                        }
                                        catch (Exception exBullet)
                                        {
                                            // Any failure in the picture-bullet step is swallowed,
                                            // so the line is written without a bulletImagePath
                                            // attribute.
                                            string strError = exBullet.ToString();
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Appending an attribute whose name is already present
                                    // replaces the old one, so this fallback overwrites any
                                    // bulletnumber, startvalue or style written before the
                                    // exception.
                                    atName = objPPTXMLDoc.CreateAttribute("bulletnumber");
                                    atName.Value = "none";
                                    ndLine.Attributes.Append(atName);

                                    atName = objPPTXMLDoc.CreateAttribute("startvalue");
                                    atName.Value = "none";
                                    ndLine.Attributes.Append(atName);

                                    atName = objPPTXMLDoc.CreateAttribute("style");
                                    atName.Value = "none";
                                    ndLine.Attributes.Append(atName);
                                }
                            }
                        }
                        else
                        {
                            // Lines without a visible bullet, and every line when FromMaster is
                            // true, are marked "F".
                            atName = objPPTXMLDoc.CreateAttribute("bullet");
                            atName.Value = "F";
                            ndLine.Attributes.Append(atName);
                        }

                        bool isHyperLink = false;
                        ty = 0;
                        // Shared field reset to 0 at the start of each line.
                        IncLeft = 0f;
                        DataRow[] drHyperLinkArr = null;
                        bool printText = false;
                        int hyperLinkCount = 0;
                        try
                        {
                            // Rows are filtered by the shape's Id. When m_bExtractHyperlinkLinks
                            // is false the array stays null, reading its Length throws, and the
                            // catch leaves printText false and drHyperLinkArr null.
                            if (m_bExtractHyperlinkLinks == true)
                                drHyperLinkArr = dtHyperLinks.Select("shapeId = " + m_PPTShape.Id.ToString());

                            // Any hyperlink row for this shape sets printText, which forces the
                            // character-by-character path so each character can carry its own
                            // link.
                            if (drHyperLinkArr.Length > 0)
                                printText = true;
                            else
                                printText = false;
                            hyperLinkCount = drHyperLinkArr.Length;
                        }
                        catch (Exception e)
                        {
                            drHyperLinkArr = null;
                        }
                        try
                        {

                            // With DeleteText true, no line content is written and ndType is
                            // appended again to the footer. That moves the existing child to the
                            // end rather than duplicating it.
                            if (DeleteText == false)
                            {
                                int tabCount1 = 0;
                                try
                                {
                                    // The number of ruler tab stops is read once per line; any tab
                                    // stop sends every run of the line through the tab-splitting
                                    // branch below.
                                    tabCount1 = m_PPTShape.TextFrame.Ruler.TabStops.Count;
                                }
                                catch (NullReferenceException nle)
                                {
                                    tabCount1 = 0;
                                }

                                //ADD TEXT HERE

                                // To check whether the text has some special markup symbols
                                if (objPPTLine.Lines(1, 1).Font.Subscript == Microsoft.Office.Core.MsoTriState.msoTriStateMixed || objPPTLine.Lines(1, 1).Font.Superscript == Microsoft.Office.Core.MsoTriState.msoTriStateMixed || printText == true)
                                {
                                    //we need to write the data character by character
                                    for (int characterStart = 1; characterStart <= objPPTLine.Lines(1, 1).Text.TrimEnd(' ').Length; characterStart++)
                                    {
                                        // Character-by-character output is used when the line
                                        // mixes sub- or superscript with normal text, or when the
                                        // shape has hyperlinks. intCharPosition advances by one
                                        // per character.
                                        intCharPosition++;

                                        // At the last non-space character, the trailing spaces
                                        // trimmed from the loop bound are also added, so the
                                        // running position stays aligned with the shape text. A
                                        // line "Hi  " ends its loop at character 2 and then adds
                                        // 2.
                                        if (characterStart == objPPTLine.Lines(1, 1).Text.TrimEnd(' ').Length)
                                            intCharPosition += objPPTLine.Lines(1, 1).Text.Length - objPPTLine.Lines(1, 1).Text.TrimEnd(' ').Length;

                                        // Each character gets its own font, so colour, size and
                                        // style can change from one character to the next.
                                        PowerPoint.Font objPPTFont = objPPTLine.Lines(1, 1).Characters(characterStart, 1).Font;
                                        strTextforWrite = converttoRGB(objPPTFont.Color.RGB);

                                        // Same three-group colour parse as for bullets; the result
                                        // becomes the HTML colour string for this character.
                                        System.Drawing.Color c = System.Drawing.Color.FromArgb(Convert.ToInt32(strTextforWrite.Substring(0, 3)), Convert.ToInt32(strTextforWrite.Substring(3, 3)), Convert.ToInt32(strTextforWrite.Substring(6, 3)));
                                        strTextforWrite = ToHtml(c);


                                        strCharacter = "";

                                        string strBoundTop1 = "";

                                        // A zero baseline offset means normal text: the
                                        // character's own top is used and bold, italic and
                                        // underline tags are nested inside the font tag.
                                        if (objPPTLine.Lines(1, 1).Characters(characterStart, 1).Font.BaselineOffset == 0.0f)
                                        {
                                            strBoundTop1 = objPPTLine.Lines(1, 1).Characters(characterStart, 1).BoundTop.ToString();
                                            strCharacter = " <font face='" + objPPTFont.Name + "' size='" + (objPPTFont.Size).ToString() + "' color='" + strTextforWrite + "'>";
                                            if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "<b>"; }
                                            if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "<i>"; }
                                            if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "<U>"; }
                                            // Angle brackets and spaces become entities here. The
                                            // fragment is later stored as XML InnerText, which
                                            // escapes it again when saved, so a reader of
                                            // InnerText gets this HTML string back.
                                            string strCharText = objPPTLine.Lines(1, 1).Characters(characterStart, 1).Text.Replace(" ", "&nbsp;");
                                            strCharText = strCharText.Replace("<", "&lt;");
                                            strCharText = strCharText.Replace(">", "&gt;");
                                            strCharText = strCharText.Replace(" ", "&nbsp;");
                                            // Vertical tabs (the line break inside a paragraph),
                                            // their XML character reference and CRLF pairs are all
                                            // turned into tab characters.
                                            strCharText = strCharText.Replace("\x0B", "\t");
                                            strCharText = strCharText.Replace("&#xB;", "\t");
                                            strCharText = strCharText.Replace("\r\n", "\t");
                                            strCharacter = strCharacter + strCharText;
                                            if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "</U>"; }
                                            if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "</i>"; }
                                            if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "</b>"; }
                                            strCharacter = strCharacter + "</font>";
                                        }
                                        else
                                        {
                                            // superscript or subscript character
                                            if (objPPTLine.Lines(1, 1).Characters(characterStart, 1).Font.BaselineOffset > 0.0f)
                                                strBoundTop1 = (objPPTLine.Lines(1, 1).BoundTop - objPPTLine.Lines(1, 1).BoundHeight * objPPTFont.BaselineOffset / 2).ToString();
                                            else
                                                strBoundTop1 = (objPPTLine.Lines(1, 1).BoundTop - objPPTLine.Lines(1, 1).BoundHeight * objPPTFont.BaselineOffset / 2 + 10).ToString();

                                            // Raised or lowered characters use 70% of the font
                                            // size (18 becomes 12.6) and take no bold, italic or
                                            // underline tags. Their top was derived from the line
                                            // box: BoundTop 100, height 20 and offset 0.3 give 100
                                            // - 20*0.3/2 = 97, while offset -0.25 gives 100 + 2.5
                                            // + 10 = 112.5.
                                            strCharacter = " <font face='" + objPPTFont.Name + "' size='" + (objPPTFont.Size * 70 / 100).ToString() + "' color='" + strTextforWrite + "'>" + objPPTLine.Lines(1, 1).Characters(characterStart, 1).Text.Replace(" ", "&nbsp;") + "</font>";
                                        }
                                        // One "linechar" element per character on this path, with
                                        // characterbycharacter="true" telling the consumer it
                                        // holds a single character.
                                        XmlNode ndChar = objPPTXMLDoc.CreateElement("linechar");
                                        atName = objPPTXMLDoc.CreateAttribute("left");
                                        // Left, height and width are this character's own bounds;
                                        // top is the value chosen above.
                                        atName.Value = objPPTLine.Lines(1, 1).Characters(characterStart, 1).BoundLeft.ToString();
                                        ndChar.Attributes.Append(atName);
                                        atName = objPPTXMLDoc.CreateAttribute("top");

                                        atName.Value = strBoundTop1;

                                        ndChar.Attributes.Append(atName);
                                        atName = objPPTXMLDoc.CreateAttribute("height");
                                        atName.Value = objPPTLine.Lines(1, 1).Characters(characterStart, 1).BoundHeight.ToString();
                                        ndChar.Attributes.Append(atName);
                                        atName = objPPTXMLDoc.CreateAttribute("width");
                                        atName.Value = objPPTLine.Lines(1, 1).Characters(characterStart, 1).BoundWidth.ToString();
                                        ndChar.Attributes.Append(atName);
                                        atName = objPPTXMLDoc.CreateAttribute("characterbycharacter");
                                        atName.Value = "true";
                                        ndChar.Attributes.Append(atName);
                                        // The orientation name is compared as a string; vertical
                                        // Far East text gets a 90-degree rotation on every
                                        // linechar.
                                        if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                        {
                                            atName = objPPTXMLDoc.CreateAttribute("rotation");
                                            atName.Value = "90";
                                            ndChar.Attributes.Append(atName);
                                        }


                                        // The first hyperlink row whose range contains the current
                                        // position sets hlink, and the break stops the search. A
                                        // position outside every range leaves the attribute off.
                                        if (drHyperLinkArr != null && drHyperLinkArr.Length > 0)
                                        {
                                            for (int i = 1; i <= drHyperLinkArr.Length; i++)
                                            {
                                                // Both ends of the range are inclusive. With
                                                // hlinkLocation 5 and hlinkLength 3, positions 5
                                                // through 8 match.
                                                int hlinkLocation = Convert.ToInt32(drHyperLinkArr[i - 1]["hlinkLocation"].ToString());
                                                int hlinkLength = Convert.ToInt32(drHyperLinkArr[i - 1]["hlinkLength"].ToString());

                                                string address = "";
                                                if (intCharPosition >= hlinkLocation && intCharPosition <= hlinkLocation + hlinkLength)
                                                {
                                                    address = drHyperLinkArr[i - 1]["address"].ToString();
                                                    atName = objPPTXMLDoc.CreateAttribute("hlink");
                                                    atName.Value = drHyperLinkArr[i - 1]["address"].ToString();
                                                    ndChar.Attributes.Append(atName);
                                                    break;
                                                }
                                            }
                                        }

                                        // The markup is stored as escaped text inside a "text"
                                        // child, not as XML elements.
                                        XmlNode ndText = objPPTXMLDoc.CreateElement("text");
                                        ndText.InnerText = strCharacter;
                                        ndChar.AppendChild(ndText);

                                        ndLine.AppendChild(ndChar);

                                    }// end of the line for loop
                                    // The line is attached only after all its characters are
                                    // built.
                                    ndType.AppendChild(ndLine);
                                }
                                else
                                {

                                    //Reset the Counter
                                    intRunCharacterCount = 0;

                                    // Run-by-run output, used when no sub/superscript mix and no
                                    // hyperlinks are present. The loop bound is the line length
                                    // without trailing spaces.
                                    string actualLineText = objPPTLine.Lines(1, 1).Text.TrimEnd(' ');
                                    int intLinesCountofPara = actualLineText.Length;
                                    while (intLinesCountofPara > 0)
                                    {//Run Loop for Every run in the line
                                        intRunCharacterCount++;


                                        // superscript, subscript, and tab space
                                        string strLineObjText = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Text.TrimEnd(' ');
                                        // The full run length, including trailing spaces, is
                                        // subtracted. A run that ends in spaces can therefore push
                                        // the counter to zero or below and end the loop.
                                        intLinesCountofPara = intLinesCountofPara - objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Text.Length;

                                        // The position advances by whole runs here, keeping it
                                        // consistent with the character path for later lines.
                                        intCharPosition += objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Text.Length;

                                        // A run has uniform formatting, so one font lookup covers
                                        // all its text.
                                        PowerPoint.Font objPPTFont = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Font;
                                        strTextforWrite = converttoRGB(objPPTFont.Color.RGB);

                                        System.Drawing.Color c = System.Drawing.Color.FromArgb(Convert.ToInt32(strTextforWrite.Substring(0, 3)), Convert.ToInt32(strTextforWrite.Substring(3, 3)), Convert.ToInt32(strTextforWrite.Substring(6, 3)));
                                        strTextforWrite = ToHtml(c);


                                        strCharacter = "";

                                        string strBoundTop1 = "";
                                        //If the having comma or at the end of the line, nee dto write it separatly 
                                        if (strLineObjText.IndexOf("\t") > -1 || tabCount1 > 0)
                                        {
                                            //As there are Tab"\t" steps available, in DOM, we added the attribute "characterbycharacter=false". Next element, the renderer class will know how to take care of this
                                            string[] tabCharacters = strLineObjText.Split('\t');
                                            // Splitting on tabs gives the text pieces; a tab
                                            // "linechar" is emitted between consecutive pieces.
                                            // "A\tBC" gives the pieces "A" and "BC" with one tab
                                            // between them.
                                            int tabCharactersCount = tabCharacters.Length;
                                            int tabCharacterStart = 1;
                                            for (int tabCounter = 0; tabCounter < tabCharactersCount; tabCounter++)
                                            {
                                                //the character can be still Tab! make sure tabCount variable is having is stored properly.!
                                                string tabCharacter = tabCharacters[tabCounter].ToString();
                                                // On this path the top is the run's top, not a
                                                // per-character value.
                                                strBoundTop1 = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundTop.ToString();

                                                //ADD TEXT TO XML START
                                                strCharacter = " <font face='" + objPPTFont.Name + "' size='" + (objPPTFont.Size).ToString() + "' color='" + strTextforWrite + "'>";
                                                if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                { strCharacter = strCharacter + "<b>"; }
                                                if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                { strCharacter = strCharacter + "<i>"; }
                                                if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                { strCharacter = strCharacter + "<U>"; }
                                                tabCharacter = tabCharacter.Replace("<", "&lt;");
                                                tabCharacter = tabCharacter.Replace(">", "&gt;");
                                                tabCharacter = tabCharacter.Replace(" ", "&nbsp;");
                                                // The same replacements as in the character path;
                                                // after the split, a piece can only contain a tab
                                                // when one of these replacements created it.
                                                tabCharacter = tabCharacter.Replace("\x0B", "\t");
                                                tabCharacter = tabCharacter.Replace("&#xB;", "\t");
                                                tabCharacter = tabCharacter.Replace("\r\n", "\t");
                                                strCharacter = strCharacter + tabCharacter;
                                                if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                { strCharacter = strCharacter + "</U>"; }
                                                if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                { strCharacter = strCharacter + "</i>"; }
                                                if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                { strCharacter = strCharacter + "</b>"; }
                                                strCharacter = strCharacter + "</font>";
                                                //ADD TEXT TO XML END
                                                XmlNode ndChar = objPPTXMLDoc.CreateElement("linechar");
                                                atName = objPPTXMLDoc.CreateAttribute("left");
                                                // Left of the piece is the left edge of its first
                                                // character inside the run, located by
                                                // tabCharacterStart.
                                                atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Characters(tabCharacterStart, 1).BoundLeft.ToString();
                                                ndChar.Attributes.Append(atName);
                                                atName = objPPTXMLDoc.CreateAttribute("top");
                                                atName.Value = strBoundTop1;
                                                ndChar.Attributes.Append(atName);
                                                atName = objPPTXMLDoc.CreateAttribute("height");
                                                atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundHeight.ToString();
                                                ndChar.Attributes.Append(atName);
                                                atName = objPPTXMLDoc.CreateAttribute("width");
                                                atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Characters(tabCharacterStart, tabCharacters.Length).BoundWidth.ToString();
                                                ndChar.Attributes.Append(atName);
                                                // A piece longer than two characters that still
                                                // holds a tab is marked "false", meaning it is not a
                                                // single glyph; other pieces are marked "true".
                                                if (tabCharacter.Length > 2 && tabCharacter.IndexOf("\t") > -1)
                                                {
                                                    atName = objPPTXMLDoc.CreateAttribute("characterbycharacter");
                                                    atName.Value = "false";
                                                    ndChar.Attributes.Append(atName);
                                                }
                                                else
                                                {
                                                    atName = objPPTXMLDoc.CreateAttribute("characterbycharacter");
                                                    atName.Value = "true";
                                                    ndChar.Attributes.Append(atName);

                                                }

                                                if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                                {
                                                    atName = objPPTXMLDoc.CreateAttribute("rotation");
                                                    atName.Value = "90";
                                                    ndChar.Attributes.Append(atName);
                                                }

                                                XmlNode ndText = objPPTXMLDoc.CreateElement("text");
                                                ndText.InnerText = strCharacter;
                                                ndChar.AppendChild(ndText);


                                                ndLine.AppendChild(ndChar);

                                                // tabCharacterStart is a one-based offset inside the
                                                // run. For "A\tBC" it starts at 1, moves to 2 after
                                                // "A" (the tab's own position), and the increment
                                                // below makes it 3 for "BC".
                                                tabCharacterStart += tabCharacters[tabCounter].Length;
                                                // A tab node is only emitted between pieces, never
                                                // after the last one, mirroring where the split
                                                // removed the tabs.
                                                if (tabCounter < tabCharactersCount - 1)
                                                {
                                                    //ADD TAB TO XML START
                                                    strCharacter = " <font face='" + objPPTFont.Name + "' size='" + (objPPTFont.Size).ToString() + "' color='" + strTextforWrite + "'>";
                                                    if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                    { strCharacter = strCharacter + "<b>"; }
                                                    if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                    { strCharacter = strCharacter + "<i>"; }
                                                    if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                    { strCharacter = strCharacter + "<U>"; }
                                                    strCharacter = strCharacter + "\t";
                                                    if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                    { strCharacter = strCharacter + "</U>"; }
                                                    if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                    { strCharacter = strCharacter + "</i>"; }
                                                    if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                                    { strCharacter = strCharacter + "</b>"; }
                                                    strCharacter = strCharacter + "</font>";
                                                    //ADD TAB TO XML STOP
                                                    ndChar = objPPTXMLDoc.CreateElement("linechar");
                                                    atName = objPPTXMLDoc.CreateAttribute("left");
                                                    // The tab node takes its left edge and width from
                                                    // the tab character itself at tabCharacterStart.
                                                    atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Characters(tabCharacterStart, 1).BoundLeft.ToString();
                                                    ndChar.Attributes.Append(atName);
                                                    atName = objPPTXMLDoc.CreateAttribute("top");
                                                    atName.Value = strBoundTop1;
                                                    ndChar.Attributes.Append(atName);
                                                    atName = objPPTXMLDoc.CreateAttribute("height");
                                                    atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundHeight.ToString();
                                                    ndChar.Attributes.Append(atName);
                                                    atName = objPPTXMLDoc.CreateAttribute("width");
                                                    atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).Characters(tabCharacterStart, 1).BoundWidth.ToString();
                                                    ndChar.Attributes.Append(atName);
                                                    atName = objPPTXMLDoc.CreateAttribute("characterbycharacter");
                                                    atName.Value = "true";
                                                    ndChar.Attributes.Append(atName);
                                                    if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                                    {
                                                        atName = objPPTXMLDoc.CreateAttribute("rotation");
                                                        atName.Value = "90";
                                                        ndChar.Attributes.Append(atName);
                                                    }

                                                    ndText = objPPTXMLDoc.CreateElement("text");
                                                    ndText.InnerText = strCharacter;
                                                    ndChar.AppendChild(ndText);
                                                    //Add tab character to DOM
                                                    ndLine.AppendChild(ndChar);
                                                }
                                                // Steps past the tab character that separated this
                                                // piece from the next one.
                                                tabCharacterStart++;
                                            }
                                        }
                                        else
                                        {
                                            // Runs without tabs, when the ruler has no tab stops,
                                            // become one "linechar" covering the whole run.
                                            strBoundTop1 = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundTop.ToString();

                                            //ADD TEXT TO XML START
                                            strCharacter = " <font face='" + objPPTFont.Name + "' size='" + (objPPTFont.Size).ToString() + "' color='" + strTextforWrite + "'>";
                                            if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "<b>"; }
                                            if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "<i>"; }
                                            if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "<U>"; }
                                            strLineObjText = strLineObjText.Replace("<", "&lt;");
                                            strLineObjText = strLineObjText.Replace(">", "&gt;");
                                            strLineObjText = strLineObjText.Replace(" ", "&nbsp;");
                                            strLineObjText = strLineObjText.Replace("\x0B", "\t");
                                            strLineObjText = strLineObjText.Replace("&#xB;", "\t");
                                            strLineObjText = strLineObjText.Replace("\r\n", "\t");
                                            strCharacter = strCharacter + strLineObjText;
                                            if ((objPPTFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "</U>"; }
                                            if ((objPPTFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "</i>"; }
                                            if ((objPPTFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue))
                                            { strCharacter = strCharacter + "</b>"; }
                                            strCharacter = strCharacter + "</font>";
                                            //ADD TEXT TO XML STOP
                                            XmlNode ndChar = objPPTXMLDoc.CreateElement("linechar");
                                            atName = objPPTXMLDoc.CreateAttribute("left");
                                            atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundLeft.ToString();
                                            ndChar.Attributes.Append(atName);
                                            atName = objPPTXMLDoc.CreateAttribute("top");
                                            atName.Value = strBoundTop1;
                                            ndChar.Attributes.Append(atName);
                                            atName = objPPTXMLDoc.CreateAttribute("height");
                                            atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundHeight.ToString();
                                            ndChar.Attributes.Append(atName);
                                            atName = objPPTXMLDoc.CreateAttribute("width");
                                            atName.Value = objPPTLine.Lines(1, 1).Runs(intRunCharacterCount, 1).BoundWidth.ToString();
                                            ndChar.Attributes.Append(atName);
                                            atName = objPPTXMLDoc.CreateAttribute("characterbycharacter");
                                            // "false" marks a multi-character run, unlike the
                                            // single characters of the other path.
                                            atName.Value = "false";
                                            ndChar.Attributes.Append(atName);
                                            if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                            {
                                                atName = objPPTXMLDoc.CreateAttribute("rotation");
                                                atName.Value = "90";
                                                ndChar.Attributes.Append(atName);
                                            }

                                            XmlNode ndText = objPPTXMLDoc.CreateElement("text");
                                            ndText.InnerText = strCharacter;
                                            ndChar.AppendChild(ndText);


                                            ndLine.AppendChild(ndChar);
                                        }
                                    }
                                    // The line is appended after all its runs are written.
                                    ndType.AppendChild(ndLine);
                                }
                            }
                            else { ndFooter.AppendChild(ndType); }
                        }
                        catch (Exception excText)
                        {
                            // Exceptions while writing a line are swallowed; because ndLine is
                            // attached only at the end of each branch, a line that fails midway is
                            // left out.
                            string str = excText.ToString();
                        }
                    }
                    // Blank lines are counted too, so the inner loop can reach the paragraph
                    // length.
                    intCharsofPara += objPPTLine.Text.Length;
                }
                while (!(intCharsofPara == objPPTRun.Text.Length));

                // Adds the paragraph length, including its paragraph mark, toward the outer loop's
                // end test.
                intCharsofShape += objPPTRun.Text.Length;

            } while (!(intCharsofShape == m_PPTShape.TextFrame.TextRange.Text.Length));

            // "textbackground" repeats the shape's box so the rendered image can be placed under
            // the text.
            XmlNode ndText1 = objPPTXMLDoc.CreateElement("textbackground");

            atName = objPPTXMLDoc.CreateAttribute("left");
            atName.Value = m_PPTShape.Left.ToString();
            ndText1.Attributes.Append(atName);
            atName = objPPTXMLDoc.CreateAttribute("top");
            atName.Value = m_PPTShape.Top.ToString();
            ndText1.Attributes.Append(atName);
            atName = objPPTXMLDoc.CreateAttribute("width");
            atName.Value = m_PPTShape.Width.ToString();
            ndText1.Attributes.Append(atName);
            atName = objPPTXMLDoc.CreateAttribute("height");
            atName.Value = m_PPTShape.Height.ToString();
            ndText1.Attributes.Append(atName);

            //set rotation attribute if not null
            try
            {
                // If reading the rotation throws, the background is written without a rotation
                // attribute.
                string strRotation = m_PPTShape.Rotation.ToString();
                atName = objPPTXMLDoc.CreateAttribute("rotation");
                atName.Value = m_PPTShape.Rotation.ToString();
                ndText1.Attributes.Append(atName);
            }
            catch (Exception ex)
            {; }


            // The live shape's text is cleared only after both loops, since they read from this
            // same text range; the shape is then passed to CopyNSaveShape without its text.
            m_PPTShape.TextFrame.TextRange.Text = "";



            //Create Image Here
            string strSAveAsPath = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";


            // The third argument is false whenever the shape has zero width or height, for example
            // a zero-height line shape, and true otherwise.
            if (m_PPTShape.Width == 0 || m_PPTShape.Height == 0)
                CopyNSaveShape(strSAveAsPath, false, false);
            else
                CopyNSaveShape(strSAveAsPath, false, true);

            // Only when text was written and FromMaster is true does the PNG path go straight
            // under "footer". Otherwise the EMF path goes under "footer" when boolIsEmf is set,
            // and the PNG path goes under "textbackground" when it is not.
            if (DeleteText == false && FromMaster != false)
            {
                XmlNode ndPath = objPPTXMLDoc.CreateElement("path");
                ndPath.InnerText = strSAveAsPath;
                ndFooter.AppendChild(ndPath);

            }
            else
            {
                if (boolIsEmf == true)
                {
                    XmlNode ndPath = objPPTXMLDoc.CreateElement("path");
                    // The EMF path reuses the same "img" plus shape-name stem as the PNG, only
                    // with the .emf extension.
                    ndPath.InnerText = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf";
                    ndFooter.AppendChild(ndPath);
                }
                else
                {
                    XmlNode ndPath = objPPTXMLDoc.CreateElement("path");
                    ndPath.InnerText = strSAveAsPath;
                    ndText1.AppendChild(ndPath);
                }
            }
            // textbackground is added last, after the type element and any footer-level path.
            ndFooter.AppendChild(ndText1);
            // The returned node is the root of the private document created at the start.
            return ndFooter;
        }
    }
}
