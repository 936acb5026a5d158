/*
 * Converts one PowerPoint text shape, held in m_PPTShape, into XML written through m_XmlWriter. It
 * writes a text type element with the shape's geometry, fill and border, then one line element for
 * each non-blank text line. Each line element carries bullet details and linechar children that
 * hold HTML-styled fragments and their positions. Paragraphs and their lines are walked through
 * the PowerPoint object model, and each line is split either per character or per run, with tabs
 * getting their own fragments. A running character offset ties fragments to hyperlink rows from
 * dtHyperLinks, and search text, picture-bullet files, ShapeSequences and ProcessActionsettings
 * are fed along the way. After all text is read, the shape's text is cleared in the presentation
 * and the remaining shape is saved as an image for a textbackground element, so every text read
 * must happen before that step.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;
using System.Security.Principal;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using System.Drawing;
using System.Drawing.Imaging;


namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        /// <summary>
        /// Process each and every sub-para from the main para text
        /// </summary>
        private void ProcessText(Boolean DeleteText,Boolean FromMaster)
        {
            // aTxtRange is the current paragraph (index i) and bTxtRange the current line within
            // it (index l); both are 1-based PowerPoint ranges fetched again on every pass.
            PowerPoint.TextRange aTxtRange, bTxtRange,cTxtRange;
            // ParaTotCount sums the untrimmed lengths of lines seen in the current paragraph and
            // TotCount the lengths of paragraphs seen; these sums are the only exits of the two
            // loops below. totalCount is the run index in the per-run path and j the tab-segment
            // index.
            int i = 0, j = 0, totalCount = 0, ParaTotCount = 0, TotCount = 0,k = 0,l = 0,p = 0;
            // rgb first holds converttoRGB output (three three-digit decimal fields) and is then
            // overwritten with the HTML colour built from it.
            string rgb = "", strText;
            // Set only on the first line of a bulleted paragraph and used to build that bullet's
            // HTML font tag.
            string bulletFontSize = "", bulletFontName = "";
            string strXMLValuesToWrite = "";
            PowerPoint.Font aTxtFont;
            // The type element opened here stays open around every line element and the closing
            // textbackground element; the last WriteEndElement of the method closes it.
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "text");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            int htmlType=0;
            int transparent = 0;
            // Transparency is reported as a percentage only when the fill is visible; for example
            // 0.25 becomes 25, and a hidden fill reports 0.
            if (m_PPTShape.Fill.Visible == MsoTriState.msoTrue)
                transparent = (int)(m_PPTShape.Fill.Transparency*100);
            m_XmlWriter.WriteAttributeString("transparency", transparent.ToString());
            // Rotation is read inside a try because some shapes throw on it; on failure the
            // attribute is simply left out.
            try
            {
                m_XmlWriter.WriteAttributeString("rotation", m_PPTShape.Rotation.ToString());
            }
            catch (System.Exception ex)
            {
                // Not a rotable shape, continue
            }
            // fillcolor and border are child elements, so they come after every attribute of type
            // has been written, as the XML writer requires.
            if (m_PPTShape.Fill.Visible == MsoTriState.msoTrue)
            {
                rgb = converttoRGB((int)m_PPTShape.Fill.ForeColor.RGB);
                m_XmlWriter.WriteElementString("fillcolor", rgb);
            }
            if (m_PPTShape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                // border records the line style's enum name and the line colour.
                m_XmlWriter.WriteStartElement("border");
                m_XmlWriter.WriteAttributeString("style", m_PPTShape.Line.Style.ToString());
                rgb = converttoRGB((int)m_PPTShape.Line.ForeColor.RGB);
                m_XmlWriter.WriteAttributeString("color", rgb);
                m_XmlWriter.WriteEndElement();
            }
            totalCount = 0;
            // The shape's full text is appended to the shared strTempSearchText buffer, separated
            // by a space. Character 11, which PowerPoint uses for soft line breaks, becomes a
            // space so words don't run together. A failure here is only logged, when logging is
            // on, and conversion continues.
            if (boolCompileSearchText || boolCompileInfoXML)
            {
                try
                {
                    strTempSearchText = strTempSearchText + " " + m_PPTShape.TextFrame.TextRange.Text;
                    strTempSearchText = strTempSearchText.Replace((char)11, ' ');
                }
                catch (Exception strCompileSearchText)
                {
                    if(bLogFile)
                        writeLogFileObject.WriteLog(logFilePath, strCompileSearchText.ToString(), "CST_5643");
                }
            }
            // With auto-size off, PowerPoint does not resize the frame to fit its text, which
            // matters because the text is cleared before the shape is saved as an image.
            m_PPTShape.TextFrame.AutoSize = Microsoft.Office.Interop.PowerPoint.PpAutoSize.ppAutoSizeNone;
            // startChar is a running character offset through the whole shape text. The
            // per-character and per-run paths advance it, and it is compared with the hyperlink
            // rows' hlinkLocation and hlinkLength. Blank lines and lines handled with DeleteText
            // set do not advance it.
            int startChar = 0;
            // Outer loop, one pass per paragraph. It ends when the summed paragraph lengths equal
            // the shape's text length; for example, paragraphs of 6 and 4 characters in a
            // 10-character text end it after the second pass.
            do 
            {
                i++;
                ParaTotCount = 0;
                l = 0;

                // Paragraphs(i, 1) fetches exactly one paragraph, starting from 1 because i was
                // incremented first.
                aTxtRange = m_PPTShape.TextFrame.TextRange.Paragraphs(i, 1);
                // process text lines of each para of this shape's textframe
                do 
                {
                    // Inner loop, one pass per line of this paragraph. It ends when the summed
                    // untrimmed line lengths equal the paragraph's length.
                    l++;

                    bTxtRange = aTxtRange.Lines(l, 1);
                    // The trimmed text only decides whether the line is emitted; a blank line
                    // produces no XML, but its length still counts toward ParaTotCount.
                    strText = bTxtRange.Text.Trim();
                    if (strText.Length > 0)
                    {
                        // Each non-blank line becomes a line element that stays open until its
                        // fragments are written or the catch below closes it.
                        m_XmlWriter.WriteStartElement("line");
                        // left is the ruler level's LeftMargin for this line's indent level, plus
                        // the shape's left and the frame's left margin; for example, 36 + 100 +
                        // 7.2 gives 143.2. leftbullet uses FirstMargin instead, so the two differ
                        // by the hanging indent.
                        m_XmlWriter.WriteAttributeString("left", System.Convert.ToString(m_PPTShape.TextFrame.Ruler.Levels.Item(bTxtRange.IndentLevel).LeftMargin + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft));
                        m_XmlWriter.WriteAttributeString("leftbullet", System.Convert.ToString(m_PPTShape.TextFrame.Ruler.Levels.Item(bTxtRange.IndentLevel).FirstMargin + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft));
                        m_XmlWriter.WriteAttributeString("top", bTxtRange.BoundTop.ToString());
                        m_XmlWriter.WriteAttributeString("height", bTxtRange.BoundHeight.ToString());
                        m_XmlWriter.WriteAttributeString("width", bTxtRange.BoundWidth.ToString());
                        m_XmlWriter.WriteAttributeString("indent", bTxtRange.IndentLevel.ToString());
                        string align = bTxtRange.ParagraphFormat.Alignment.ToString();
                        // Substring(7) drops the first seven characters of the alignment enum
                        // name, so ppAlignLeft becomes Left and ppAlignCenter becomes Center.
                        m_XmlWriter.WriteAttributeString("allign", bTxtRange.ParagraphFormat.Alignment.ToString().Substring(7));
                        m_XmlWriter.WriteAttributeString("leftmargin", m_PPTShape.TextFrame.MarginLeft.ToString());
                        m_XmlWriter.WriteAttributeString("rightmargin", m_PPTShape.TextFrame.MarginRight.ToString());
                        m_XmlWriter.WriteAttributeString("charleft", bTxtRange.Characters(0, 1).BoundLeft.ToString());
                        // The font name comes from the whole shape's text range, not from this
                        // line.
                        m_XmlWriter.WriteAttributeString("font", m_PPTShape.TextFrame.TextRange.Font.Name);
                        m_XmlWriter.WriteAttributeString("orientation", m_PPTShape.TextFrame.Orientation.ToString());
                        // Bullet details are written only for visible bullets outside master
                        // processing, and only on the paragraph's first line (l == 1). Later lines
                        // of a bulleted paragraph get no bullet attribute at all, while unbulleted
                        // or master lines get bullet F.
                        if (bTxtRange.ParagraphFormat.Bullet.Visible == MsoTriState.msoTrue && !FromMaster)
                        {
                            if (l == 1)
                            {
                                m_XmlWriter.WriteAttributeString("bullet", "T");
                                try
                                {
                                    // The bullet's box is taken from the first character of the
                                    // first run; if that lookup throws, both attributes are
                                    // omitted.
                                    m_XmlWriter.WriteAttributeString("bulletheight", bTxtRange.Runs(1, 1).Characters(1, 1).BoundHeight.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletwidth", bTxtRange.Runs(1, 1).Characters(1, 1).BoundWidth.ToString());
                                }
                                catch {
                                }
                                // When the bullet uses the text font, its font and size come from
                                // that first character. Otherwise the font is the bullet's own,
                                // and the size still comes from the run's text.
                                if (bTxtRange.ParagraphFormat.Bullet.UseTextFont == MsoTriState.msoTrue)
                                {
                                    aTxtFont = bTxtRange.Runs(1, 1).Characters(1, 1).Font;
                                    m_XmlWriter.WriteAttributeString("bulletfont", aTxtFont.Name.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletsize", aTxtFont.Size.ToString());
                                    bulletFontName = aTxtFont.Name.ToString();
                                    bulletFontSize = aTxtFont.Size.ToString();
                                }
                                else
                                {
                                    m_XmlWriter.WriteAttributeString("bulletfont", bTxtRange.ParagraphFormat.Bullet.Font.Name.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletsize", bTxtRange.Runs(1, 1).Characters(0, 1).Font.Size.ToString());
                                    bulletFontName = bTxtRange.ParagraphFormat.Bullet.Font.Name.ToString();
                                    bulletFontSize = bTxtRange.Runs(1, 1).Characters(0, 1).Font.Size.ToString();
                                }
                                // The bullet colour likewise comes from the first character's font
                                // when the text colour is used, and from the bullet font
                                // otherwise.
                                if (bTxtRange.ParagraphFormat.Bullet.UseTextColor == MsoTriState.msoTrue)
                                {
                                    aTxtFont = bTxtRange.Runs(1, 1).Characters(1, 1).Font;
                                    m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB((int)aTxtFont.Color.RGB));
                                    rgb = converttoRGB((int)aTxtFont.Color.RGB);
                                }
                                else
                                {
                                    m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB((int)bTxtRange.ParagraphFormat.Bullet.Font.Color.RGB));
                                    rgb = converttoRGB((int)bTxtRange.ParagraphFormat.Bullet.Font.Color.RGB);
                                }
                                // converttoRGB output is read as three three-digit decimal fields.
                                // For example, 255128000 gives red 255, green 128 and blue 0,
                                // which ToHtml turns into an HTML colour string.
                                Color cl = System.Drawing.Color.FromArgb(Convert.ToInt32((rgb.Substring(0, 3))), Convert.ToInt32((rgb.Substring(3, 3))), Convert.ToInt32((rgb.Substring(6, 3))));
                                rgb = ToHtml(cl);
                                string htmlText = "";
                                // Numbered bullets carry only size and colour, while character
                                // bullets also name the bullet font face so the glyph is drawn
                                // from it.
                                if (bTxtRange.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                {
                                    //Bullet is Numberic SEt normal txt
                                    htmlText = "<font size='" + bulletFontSize + "' color='" + rgb + "'>";
                                }
                                else
                                {
                                    //Bullet is CHARACTER. SET CHAR TYPE FONT 
                                    htmlText = "<font face='" + bulletFontName + "' size='" + bulletFontSize + "' color='" + rgb + "'>";
                                }

                                // bullethtmltext holds only an opening font tag, with no content
                                // or closing tag.
                                m_XmlWriter.WriteAttributeString("bullethtmltext", htmlText);
                                m_XmlWriter.WriteAttributeString("bulletchar", bTxtRange.ParagraphFormat.Bullet.Character.ToString());
                                // RelativeSize is the bullet's size relative to the text, written
                                // as textpercentage.
                                m_XmlWriter.WriteAttributeString("textpercentage", bTxtRange.ParagraphFormat.Bullet.RelativeSize.ToString());
                                //Number bullets
                                try
                                {
                                    // Any exception in this block is caught below, which writes
                                    // none for the numbering attributes; the picture-bullet part
                                    // has its own catch.
                                    PPT2XMLconvertionLibrary flOps = new PPT2XMLconvertionLibrary();
                                    
                                    if (bTxtRange.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    {
                                        // The library formats the number for display under the
                                        // bullet's style; a blank result falls back to the raw
                                        // number.
                                        string strTemp = flOps.ConvertBulletTextforDisplay(bTxtRange.ParagraphFormat.Bullet.Style.ToString(), bTxtRange.ParagraphFormat.Bullet.Number.ToString());
                                        if (strTemp.Trim().Length > 0)
                                            m_XmlWriter.WriteAttributeString("bulletnumber", strTemp);
                                        else
                                            m_XmlWriter.WriteAttributeString("bulletnumber", bTxtRange.ParagraphFormat.Bullet.Number.ToString());
                                        m_XmlWriter.WriteAttributeString("startvalue", bTxtRange.ParagraphFormat.Bullet.StartValue.ToString());
                                        m_XmlWriter.WriteAttributeString("style", bTxtRange.ParagraphFormat.Bullet.Style.ToString());
                                        flOps.ConvertBulletTextforDisplay(bTxtRange.ParagraphFormat.Bullet.Style.ToString(), bTxtRange.ParagraphFormat.Bullet.Number.ToString());
                                    }
                                    else
                                    {
                                        m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                        m_XmlWriter.WriteAttributeString("startvalue", "none");
                                        m_XmlWriter.WriteAttributeString("style", "none");
                                    }
                                    //Picture Bullet
                                    if (bTxtRange.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletPicture)
                                    {
                                        pictureBulletIndex++;
                                        try
                                        {
                                            // htBullets is built once and then reused. The
                                            // presentation is saved as HTML only when PPTHtmlName
                                            // doesn't already exist, and then the slide's HTML
                                            // page is scanned for picture-bullet file names.
                                            if (htBullets == null)
                                            {
                                                if (!File.Exists(PPTHtmlName))
                                                {
                                                    m_PPTPresentation.SaveAs(PPTHtmlName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsHTML, MsoTriState.msoFalse);
                                                }
                                                string HTMLTempFilePath = OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);
                                                htBullets = flOps.FindPictureBullets(HTMLTempFilePath);
                                            }
                                            // The bullet image is copied from the HTML export
                                            // folder into m_ImagesPicturePath, and that
                                            // destination is recorded on the line. The export
                                            // folder sits in the directory part of PPT2XMLPath, up
                                            // to and including its last backslash. Any failure
                                            // here, including an index with no entry, is swallowed
                                            // and the attribute is left out.
                                            File.Copy(PPT2XMLPath.Substring(0, PPT2XMLPath.LastIndexOf("\\")+1) +
                                                        strSaveAsHTMLFolderName + "\\" + htBullets[pictureBulletIndex].ToString(),
                                                        m_ImagesPicturePath + "\\" + htBullets[pictureBulletIndex].ToString());
                                            m_XmlWriter.WriteAttributeString("bulletImagePath", m_ImagesPicturePath + "\\" + htBullets[pictureBulletIndex].ToString());

                                        }
                                        catch (Exception exhtmBullets)
                                        {
                                            string strErrMsg = exhtmBullets.ToString();
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                    m_XmlWriter.WriteAttributeString("startvalue", "none");
                                    m_XmlWriter.WriteAttributeString("style", "none");
                                }
                            } // FirstChar
                        }// Para Bullet is Visible
                        else
                            m_XmlWriter.WriteAttributeString("bullet", "F");
                        
                        // Per-line reset of the run counter and of IncLeft before fragments are
                        // written.
                        totalCount = 0;
                        IncLeft = 0; // to fix the shape image one pixel left in flash (upon import in captivate)
                        DataRow[] drHyperLinks = null;
                        bool Hyperlinks = false;
                        bool lineCharOpen = false;
                        // Hyperlink rows for this shape are read from dtHyperLinks only when
                        // extraction is on. Otherwise drHyperLinks stays null, reading its Length
                        // throws, and the catch leaves it null with Hyperlinks false. Any row at
                        // all makes Hyperlinks true, which forces the per-character path below.
                        try
                        {
                            if (m_bExtractHyperlinkLinks == true)
                                drHyperLinks = dtHyperLinks.Select("shapeId = " + m_PPTShape.Id);

                            if (drHyperLinks.Length > 0)
                                Hyperlinks = true;
                            else
                                Hyperlinks = false;

                            htmlType = drHyperLinks.Length;
                        }
                        catch (Exception)
                        {
                            drHyperLinks = null;

                        }

                        try
                        {
                            // With DeleteText set, the line element is closed empty; otherwise the
                            // line is split per character or per run.
                            if (!DeleteText)
                            {
                                // ShapeSequences receives this shape and the current paragraph
                                // index i once for each emitted line.
                                ShapeSequences(m_PPTShape.Id, true,i);
                                int tbcount = 0;
                                // A tab-stop count above zero later forces the tab-splitting
                                // branch even for runs with no tab; a failure reading it counts as
                                // zero.
                                try
                                {
                                    tbcount = m_PPTShape.TextFrame.Ruler.TabStops.Count;
                                }
                                catch
                                {
                                    tbcount = 0;
                                }
                                // bTxtRange is already a single line, so Lines(1, 1) refers to
                                // that same line. Per-character output is chosen when the line
                                // mixes subscript or superscript, or when the shape has hyperlink
                                // rows, since hyperlinks are matched one character offset at a
                                // time.
                                if ((bTxtRange.Lines(1, 1).Font.Subscript == Microsoft.Office.Core.MsoTriState.msoTriStateMixed) || (bTxtRange.Lines(1, 1).Font.Superscript == Microsoft.Office.Core.MsoTriState.msoTriStateMixed) || Hyperlinks)
                                {
                                    // p walks characters 1 to the line's length with trailing
                                    // spaces trimmed, and startChar advances by one each time. On
                                    // the last character startChar also gains the number of
                                    // trimmed trailing spaces, so it stays aligned for the next
                                    // line; for example, 'Hi  ' adds 1, then 1 plus 2.
                                    for (p = 1; p <= bTxtRange.Lines(1, 1).Text.TrimEnd(' ').Length; p++)
                                    {
                                        startChar++;
                                        if (p == bTxtRange.Lines(1, 1).Text.TrimEnd(' ').Length)
                                            startChar = startChar + (bTxtRange.Lines(1, 1).Text.Length - bTxtRange.Lines(1, 1).Text.TrimEnd(' ').Length);

                                        aTxtFont = bTxtRange.Lines(1, 1).Characters(p, 1).Font;
                                        rgb = converttoRGB((int)aTxtFont.Color.RGB);
                                        Color cl = System.Drawing.Color.FromArgb(Convert.ToInt32((rgb.Substring(0, 3))), Convert.ToInt32((rgb.Substring(3, 3))), Convert.ToInt32((rgb.Substring(6, 3))));
                                        rgb = ToHtml(cl);
                                        strText = "";
                                        string strTopH = "";
                                        // Characters on the baseline get full formatting and
                                        // escaping, with their top taken from the character
                                        // itself.
                                        if (bTxtRange.Lines(1, 1).Characters(p, 1).Font.BaselineOffset == 0)
                                        {
                                            strTopH = bTxtRange.Lines(1, 1).Characters(p, 1).BoundTop.ToString();
                                            strText = " <font face='" + aTxtFont.Name + "' size='" + aTxtFont.Size + "' color='" + rgb + "'>";
                                            if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "<b>";
                                            if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "<i>";
                                            if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "<U>";
                                            {
                                                // Spaces become &nbsp; and angle brackets are
                                                // escaped, while the soft-break character, the &#xB;
                                                // entity and CRLF all become a tab.
                                                string strOppish = bTxtRange.Lines(1, 1).Characters(p, 1).Text.Replace(" ", "&nbsp;");
                                                strOppish = strOppish.Replace("<", "&lt;");
                                                strOppish = strOppish.Replace(">", "&gt;");
                                                strOppish = strOppish.Replace(" ", "&nbsp;");
                                                strOppish = strOppish.Replace((char)11, '\t');
                                                strOppish = strOppish.Replace("&#xB;", "\t");
                                                strOppish = strOppish.Replace("\r\n", "\t");
                                                strText += strOppish;
                                            }
                                            if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "</U>";
                                            if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "</i>";
                                            if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "</b>";
                                            strText += "</font>";
                                        }
                                        else
                                        {
                                            // Raised or lowered characters take their top from the
                                            // line: line top minus line height times offset,
                                            // halved, with subscripts adding a further 10. For
                                            // example, top 100, height 20 and offset 0.3 give 97,
                                            // while offset -0.25 gives 112.5.
                                            if (bTxtRange.Lines(1, 1).Characters(p, 1).Font.BaselineOffset > 0)
                                                strTopH = Convert.ToString(bTxtRange.Lines(1, 1).BoundTop - (bTxtRange.Lines(1, 1).BoundHeight * aTxtFont.BaselineOffset) / 2);
                                            else
                                                strTopH = Convert.ToString((bTxtRange.Lines(1, 1).BoundTop - (bTxtRange.Lines(1, 1).BoundHeight * aTxtFont.BaselineOffset) / 2) + 10);
                                       
                                            // Offset characters are shown at 70 percent of their
                                            // size, so size 20 becomes 14, and only spaces are
                                            // replaced in their text.
                                            strText = " <font face='" + aTxtFont.Name + "' size='" + aTxtFont.Size * 70 / 100 + "' color='" + rgb + "'>" + bTxtRange.Lines(1, 1).Characters(p, 1).Text.Replace(" ", "&nbsp;") + "</font>";
                                        }
                                        // lineCharOpen records whether a linechar element is open,
                                        // so the catch can close it before closing the line.
                                        m_XmlWriter.WriteStartElement("linechar");
                                        lineCharOpen = true;
                                        m_XmlWriter.WriteAttributeString("left", bTxtRange.Lines(1, 1).Characters(p, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", strTopH);
                                        m_XmlWriter.WriteAttributeString("height", bTxtRange.Lines(1, 1).Characters(p, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", bTxtRange.Lines(1, 1).Characters(p, 1).BoundWidth.ToString());
                                        m_XmlWriter.WriteAttributeString("characterbycharacter", "true");
                                        // Text frames with vertical far-east orientation mark
                                        // every fragment with rotation 90.
                                        if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                            m_XmlWriter.WriteAttributeString("rotation", "90");

                                        //searching hyperlink
                                        if (drHyperLinks != null)
                                        {
                                            // The first hyperlink row whose range contains
                                            // startChar wins. The range includes both ends, so
                                            // location 5 and length 4 match offsets 5 through 9.
                                            if (drHyperLinks.Length > 0)
                                            {
                                                int addLen;
                                                for (addLen = 1; addLen <= drHyperLinks.Length; addLen++)
                                                {
                                                    int hlinkLocation = Convert.ToInt32(drHyperLinks[addLen - 1]["hlinkLocation"].ToString());
                                                    int hlinkLength = Convert.ToInt32(drHyperLinks[addLen - 1]["hlinkLength"].ToString());

                                                    string hlink = "";

                                                    if (startChar >= hlinkLocation && startChar <= hlinkLocation + hlinkLength)
                                                    {
                                                        hlink = drHyperLinks[addLen - 1]["address"].ToString();
                                                        m_XmlWriter.WriteAttributeString("hlink", drHyperLinks[addLen - 1]["address"].ToString());
                                                        break;
                                                    }
                                                }
                                            }

                                        }
                                     
                                        // The HTML fragment goes into a text child element; hlink
                                        // and rotation are written before it because attributes
                                        // must precede child content.
                                        m_XmlWriter.WriteElementString("text", strText);
                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;
                                    }
                                    // Closes the line element after all its character fragments.
                                    m_XmlWriter.WriteEndElement();

                                }
                                else
                                {
                                    //Continue with the processing
                                    totalCount = 0;
                                    // In the per-run path, runCount starts at the line's length
                                    // with trailing spaces trimmed and drops by each run's
                                    // untrimmed length. The loop therefore stops once the runs
                                    // cover the visible text; for example, 'Hello world ' in two
                                    // runs of 6 ends after the second run.
                                    string strText1 = bTxtRange.Lines(1, 1).Text.TrimEnd(' ');

                                    int runCount = strText1.Length;
                                    while (runCount > 0)
                                    {
                                        totalCount++;

                                        // Runs are indexed from 1 within the line. The run text is
                                        // trimmed of trailing spaces for output, while its full
                                        // length advances runCount and startChar.
                                        string strText2 = bTxtRange.Lines(1, 1).Runs(totalCount, 1).Text.TrimEnd(' ');
                                        runCount -= bTxtRange.Lines(1, 1).Runs(totalCount, 1).Text.Length;
                                        startChar += bTxtRange.Lines(1, 1).Runs(totalCount, 1).Text.Length;
                                        aTxtFont = bTxtRange.Lines(1, 1).Runs(totalCount, 1).Font;
                                        rgb = converttoRGB((int)aTxtFont.Color.RGB);
                                        Color cl = System.Drawing.Color.FromArgb(Convert.ToInt32((rgb.Substring(0, 3))), Convert.ToInt32((rgb.Substring(3, 3))), Convert.ToInt32((rgb.Substring(6, 3))));
                                        rgb = ToHtml(cl);
                                        strText = "";
                                        string strTopH = "";
                                        //process any special characters
                                        if (strText2.IndexOf("\t") > -1 || tbcount > 0)
                                        {
                                            //if tabbed I need the postion of the tab to offer tab precision so I need to split
                                            string[] strArr = null;
                                            strArr = strText2.Split('\t');
                                            int cnt = strArr.Length;
                                            // j1 is the 1-based character position within the run
                                            // where the current segment starts.
                                            int j1 = 1;
                                            for (j = 0; j < cnt; j++)
                                            {
                                                
                                                string strOppish = strArr[j].ToString();
                                                strTopH = bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundTop.ToString();
                                                strText = " <font face='" + aTxtFont.Name + "' size='" + aTxtFont.Size + "' color='" + rgb + "'>";
                                                if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    strText += "<b>";
                                                if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    strText += "<i>";
                                                if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    strText += "<U>";
                                                strOppish = strOppish.Replace("<", "&lt;");
                                                strOppish = strOppish.Replace(">", "&gt;");
                                                strOppish = strOppish.Replace(" ", "&nbsp;");
                                                strOppish = strOppish.Replace((char)11, '\t');
                                                strOppish = strOppish.Replace("&#xB;", "\t");
                                                strOppish = strOppish.Replace("\r\n", "\t");
                                                strText += strOppish;
                                                if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    strText += "</U>";
                                                if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    strText += "</i>";
                                                if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    strText += "</b>";
                                                strText += "</font>";
                                                m_XmlWriter.WriteStartElement("linechar");
                                                lineCharOpen = true;
                                                // Each segment is placed at its first character and
                                                // sized by the width of its own characters.
                                                m_XmlWriter.WriteAttributeString("left", bTxtRange.Lines(1, 1).Runs(totalCount, 1).Characters(j1, 1).BoundLeft.ToString());
                                                m_XmlWriter.WriteAttributeString("top", strTopH);
                                                m_XmlWriter.WriteAttributeString("height", bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundHeight.ToString());
                                                m_XmlWriter.WriteAttributeString("width", bTxtRange.Lines(1, 1).Runs(totalCount, 1).Characters(j1, strArr[j].Length).BoundWidth.ToString());
                                                // characterbycharacter is false only when the
                                                // escaped segment is longer than two characters and
                                                // contains a tab. Such a tab can only come from the
                                                // soft-break, &#xB; or CRLF replacements, since the
                                                // split removed real tabs.
                                                if (strOppish.Length > 2 && strOppish.IndexOf("\t") > -1)
                                                    m_XmlWriter.WriteAttributeString("characterbycharacter", "false");
                                                else 
                                                    m_XmlWriter.WriteAttributeString("characterbycharacter", "true");
                                               
                                                if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                                    m_XmlWriter.WriteAttributeString("rotation", "90");
                                               
                                                m_XmlWriter.WriteElementString("text", strText);
                                                m_XmlWriter.WriteEndElement();
                                                lineCharOpen = false;
                                                // Advancing j1 by the segment length lands on the
                                                // tab that followed it; for example, run 'A\tBC'
                                                // puts A at 1, the tab at 2 and BC at 3.
                                                j1 += strArr[j].Length;
                                                // A tab fragment is written between segments but not
                                                // after the last one, positioned and sized by the
                                                // tab character itself.
                                                if (j < cnt - 1)
                                                {
                                                    //add the tab
                                                    strText = " <font face='" + aTxtFont.Name + "' size='" + aTxtFont.Size + "' color='" + rgb + "'>";
                                                    if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                        strText += "<b>";
                                                    if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                        strText += "<i>";
                                                    if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                        strText += "<U>";
                                                    
                                                    strText += "\t";
                                                    if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                        strText += "</U>";
                                                    if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                        strText += "</i>";
                                                    if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                        strText += "</b>";
                                                    strText += "</font>";
                                                    m_XmlWriter.WriteStartElement("linechar");
                                                    lineCharOpen = true;
                                                    m_XmlWriter.WriteAttributeString("left", bTxtRange.Lines(1, 1).Runs(totalCount, 1).Characters(j1, 1).BoundLeft.ToString());
                                                    m_XmlWriter.WriteAttributeString("top", strTopH);
                                                    m_XmlWriter.WriteAttributeString("height", bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundHeight.ToString());
                                                    m_XmlWriter.WriteAttributeString("width", bTxtRange.Lines(1, 1).Runs(totalCount, 1).Characters(j1, 1).BoundWidth.ToString());
                                                    m_XmlWriter.WriteAttributeString("characterbycharacter", "true");
                                                    if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                                        m_XmlWriter.WriteAttributeString("rotation", "90");
                                                    
                                                    m_XmlWriter.WriteElementString("text", strText); ;
                                                    m_XmlWriter.WriteEndElement();
                                                    lineCharOpen = false;
                                                }
                                                // Steps past the tab, so j1 points at the next
                                                // segment's first character.
                                                j1++;
                                            }
                                        }
                                        else
                                        {
                                            // A run without tabs in a shape without tab stops
                                            // becomes one fragment spanning the whole run.
                                            strTopH = bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundTop.ToString();
                                            strText = " <font face='" + aTxtFont.Name + "' size='" + aTxtFont.Size + "' color='" + rgb + "'>";
                                            if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "<b>";
                                            if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "<i>";
                                            if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "<U>";
                                            strText2 = strText2.Replace("<", "&lt;");
                                            strText2 = strText2.Replace(">", "&gt;");
                                            strText2 = strText2.Replace(" ", "&nbsp;");
                                            strText2 = strText2.Replace((char)11, '\t');
                                            strText2 = strText2.Replace("&#xB;", "\t");
                                            strText2 = strText2.Replace("\r\n", "\t");
                                            strText += strText2;
                                            if (aTxtFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "</U>";
                                            if (aTxtFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "</i>";
                                            if (aTxtFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strText += "</b>";
                                            strText += "</font>";
                                            m_XmlWriter.WriteStartElement("linechar");
                                            lineCharOpen = true;
                                            m_XmlWriter.WriteAttributeString("left", bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundLeft.ToString());
                                            m_XmlWriter.WriteAttributeString("top", strTopH);
                                            m_XmlWriter.WriteAttributeString("height", bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundHeight.ToString());
                                            m_XmlWriter.WriteAttributeString("width", bTxtRange.Lines(1, 1).Runs(totalCount, 1).BoundWidth.ToString());
                                            m_XmlWriter.WriteAttributeString("characterbycharacter", "false");
                                            if (m_PPTShape.TextFrame.Orientation.ToString() == "msoTextOrientationVerticalFarEast")
                                                m_XmlWriter.WriteAttributeString("rotation", "90");
                                            
                                            m_XmlWriter.WriteElementString("text", strText);
                                            m_XmlWriter.WriteEndElement();
                                            lineCharOpen = false;
                                        }
                                    }
                                    // Closes the line element after all its run fragments.
                                    m_XmlWriter.WriteEndElement();
                                }
                            }
                            else
                                m_XmlWriter.WriteEndElement();
                        }
                        catch (Exception exLineText)
                        {
                            // A failure during fragment output abandons the rest of this line; an
                            // open linechar is closed first, then the line, which keeps the XML
                            // nesting balanced.
                            string strLineErrMsg = exLineText.ToString();
                            if (lineCharOpen)
                                m_XmlWriter.WriteEndElement();
                            m_XmlWriter.WriteEndElement();
                        }
                    }
                    // The untrimmed line length is added even for blank lines, so the sum can
                    // reach the paragraph's length.
                    ParaTotCount += bTxtRange.Text.Length;
                } while (ParaTotCount != aTxtRange.Text.Length);
                // After each paragraph, its length counts toward the shape total and
                // ProcessActionsettings runs.
                TotCount += aTxtRange.Text.Length;
                ProcessActionsettings();
            } while (TotCount != m_PPTShape.TextFrame.TextRange.Text.Length);
            //after having spit the shapes try to make it non transparent with a few of the characteristics
            m_XmlWriter.WriteStartElement("textbackground");
            // textbackground repeats the shape's geometry for the image of the shape without its
            // text.
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            try
            {
                m_XmlWriter.WriteAttributeString("rotation", m_PPTShape.Rotation.ToString());
            }
            catch (System.Exception ex)
            {
                // Not a rotable shape, continue
            }
            // Clearing the text changes the shape in the presentation itself. It must follow every
            // text read above, so that the saved image shows only fill, border and background.
            m_PPTShape.TextFrame.TextRange.Text = "";
            string strPath = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";
            // A shape with zero width or height is saved with the last CopyNSaveShape flag false,
            // as for a line; any other shape passes true.
            if (m_PPTShape.Width == 0 || m_PPTShape.Height == 0) //shape is possible a line
            {
                CopyNSaveShape(strPath, false, false);
            }
            else
            {
                CopyNSaveShape(strPath, false, true);
            }
            // The PNG path is written for master passes that keep text; otherwise boolIsEmf picks
            // an .emf file of the same name over the PNG.
            if (!DeleteText && FromMaster != false)
                m_XmlWriter.WriteElementString("path", strPath);
            else
                if (boolIsEmf)
                    m_XmlWriter.WriteElementString("path", m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf");
                else
                    m_XmlWriter.WriteElementString("path", strPath);
            // ShapeSequences is called once more for this shape, with the fixed value -110 in
            // place of a paragraph index.
            ShapeSequences(m_PPTShape.Id, true, -110);
            // The first call closes textbackground and the second closes the type element opened
            // when the shape began.
            m_XmlWriter.WriteEndElement();
            m_XmlWriter.WriteEndElement();
        }

    }
}
