/*
 * Turns the text of one PowerPoint shape into nodes of the shared xmlForFlash document.
 * ProcessTextFrame walks the text by paragraph, line and run, using the character lengths
 * PowerPoint reports to tell when each level is used up. For each level it records box positions,
 * spacing, hyperlinks, HTML font tags and the run text. For the first line of a bulleted paragraph
 * it calls GetBulletInfo, which builds a bullet node with position, size, font, colour, number and
 * any picture file. GetBulletInfo also advances BulletIndexOnThisSlide, which picture bullets use
 * to find their image. Animation nodes for each paragraph come from objAnimations for currentShape
 * and are copied in.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Resources;
using Microsoft.Office.Core;
using System.Web;
using PPT = Microsoft.Office.Interop.PowerPoint;
using System.Security.Cryptography;


namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {
        #region PPT Related Methods

        /// <summary>
        /// Returns a NodeTextFrame element with one paragraph element per paragraph. Each paragraph
        /// holds a lines element, whose line elements hold run elements. The shape must have text,
        /// since its Text length drives the outer loop. Every range is fetched again through
        /// objShape.TextFrame.TextRange by 1-based index instead of being reused. Animations are
        /// looked up on the currentShape field, not on objShape.
        /// </summary>
        internal XmlNode ProcessTextFrame(PPT.Shape objShape, string strXpath)
        {
            XmlNode objMainNode = null;
            PPT.TextRange objTextRange = null;
            XmlAttribute objAttributeTemp = null;
            // Root returned to the caller; paragraph children are added to it in text order.
            objMainNode = xmlForFlash.CreateElement("NodeTextFrame");

            string objShapeText = objShape.TextFrame.TextRange.Text;
            // LtrRun sets the whole text to left-to-right reading order before any bounds are
            // read, so the measured positions are those of left-to-right layout.
            objShape.TextFrame.TextRange.LtrRun();
            int lengthOfEntireShapeText = objShapeText.Length;
            int totalParagraphCount = 1;
            // Each pass handles one paragraph and subtracts its length at the bottom. The
            // paragraph lengths add up to the text length, so a 6-character text split into
            // paragraphs of 3 and 3 characters ends after two passes.
            while (lengthOfEntireShapeText > 0)
            {
                // Paragraphs(n, 1) returns the n-th paragraph; the same paragraph is fetched again
                // by index for nearly every attribute below.
                objTextRange = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1);
                int paragraphLength = objTextRange.Length;

                XmlNode objParagraph = null;
                XmlNode objLines = null;
                int nLineCount = 1;
                // Paragraph attributes are built only when the paragraph has characters. The lines
                // element is created here too, and both are appended at the end of the pass.
                if (paragraphLength > 0)
                {
                    objLines = xmlForFlash.CreateElement("lines");
                    // Any failure in this block is swallowed, leaving the paragraph element with
                    // whichever attributes were already added.
                    try
                    {
                        objParagraph = xmlForFlash.CreateElement("paragraph");
                        objAttributeTemp = xmlForFlash.CreateAttribute("id");
                        objAttributeTemp.Value = totalParagraphCount.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("left");
                        // Left and top come from the paragraph's first line, while height and
                        // width below come from the whole paragraph's bounding box.
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).BoundLeft.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("top");
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).BoundTop.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("height");
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).BoundHeight.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("width");
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).BoundWidth.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("BASELINEalign");
                        // Read from the format of the shape's whole text rather than this
                        // paragraph, so the value reflects the text as a whole.
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.ParagraphFormat.BaseLineAlignment.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        // spacebefore is derived in stages, and each stage can override the last.
                        // Values in (0, 1] are treated as line multiples: they are first scaled by
                        // 36, then, when line spacing is exactly 1, rescaled from the first line
                        // by 18 instead. For SpaceBefore 0.5 and SpaceWithin 1 this gives 18, then
                        // 9.
                        float sfSpaceBefore = 0;
                        objAttributeTemp = xmlForFlash.CreateAttribute("spacebefore");
                        try
                        {
                            sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.SpaceBefore;
                        }
                        catch
                        {
                        }

                        if (sfSpaceBefore <= 1 && sfSpaceBefore > 0)
                            sfSpaceBefore = sfSpaceBefore * 36; //Space before multiple to point conversion

                        if (objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.SpaceBefore <= 1 && objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.SpaceBefore > 0 && objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.SpaceWithin == 1)
                        {
                            sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 18; // Changed to Default line space presentation
                        }
                        try
                        {
                            // When SpaceAfter is at most 1 and the second line is no taller than
                            // the first, the height difference of the two lines is used, capped at
                            // the first line's SpaceBefore times 36. Heights 24 and 20 with
                            // SpaceBefore 0.5 give 4, below the cap of 18. A taller second line
                            // sets the first line's raw SpaceBefore instead. When SpaceAfter is
                            // above 1, the earlier value stands.
                            if (objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.SpaceAfter <= 1)
                                if (objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(2, 1).BoundHeight <= objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).BoundHeight)
                                {
                                    sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).BoundHeight - objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(2, 1).BoundHeight;
                                    if (sfSpaceBefore > objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 36)
                                        sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 36;
                                }
                                else
                                    sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore;
                        }
                        catch
                        {
                            // Reached when any read in the block above throws. Only a value still
                            // at 0 is replaced: by SpaceBefore times 18 when line spacing is at
                            // most 1, otherwise by the raw SpaceBefore.
                            if (sfSpaceBefore == 0)
                                if (objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.SpaceWithin <= 1)
                                    sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 18; // Changed to Default line space presentation
                                else
                                    sfSpaceBefore = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore;
                        }

                        objAttributeTemp.Value = sfSpaceBefore.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("spaceafter");
                        // spaceafter and spacewithin are written as PowerPoint reports them, with
                        // no unit conversion.
                        objAttributeTemp.Value = objTextRange.ParagraphFormat.SpaceAfter.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;

                        objAttributeTemp = xmlForFlash.CreateAttribute("spacewithin");
                        objAttributeTemp.Value = objTextRange.ParagraphFormat.SpaceWithin.ToString();
                        objParagraph.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;
                    }
                    catch { }
                }

                PPT.TextRange objLineRange = null;
                // Line loop. Like the paragraph loop, it subtracts each line's length from the
                // paragraph length until none is left; nLineCount numbers lines from 1 within the
                // paragraph.
                while (paragraphLength > 0)
                {
                    objLineRange = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1);
                    int lineLength = objLineRange.Length;

                    XmlNode objLine = null;
                    objLine = xmlForFlash.CreateElement("line");
                    objAttributeTemp = xmlForFlash.CreateAttribute("id");
                    objAttributeTemp.Value = nLineCount.ToString();
                    objLine.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;

                    // For the first line, the left edge is taken from its first character, which
                    // can differ from the line box's left; later lines use the line box's own
                    // left.
                    if (nLineCount == 1)
                    {
                        objAttributeTemp = xmlForFlash.CreateAttribute("left");
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Characters(1, 1).BoundLeft.ToString();
                        objLine.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;
                    }
                    else
                    {
                        objAttributeTemp = xmlForFlash.CreateAttribute("left");
                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).BoundLeft.ToString();
                        objLine.Attributes.Append(objAttributeTemp);
                        objAttributeTemp = null;
                    }


                    // Line attributes are read without a try, so a failure here propagates out of
                    // ProcessTextFrame.
                    objAttributeTemp = xmlForFlash.CreateAttribute("top");
                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).BoundTop.ToString();
                    objLine.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;

                    objAttributeTemp = xmlForFlash.CreateAttribute("height");
                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).BoundHeight.ToString();
                    objLine.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;

                    objAttributeTemp = xmlForFlash.CreateAttribute("width");
                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).BoundWidth.ToString();
                    objLine.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;

                    // Bullet information must be added for lines coz bullet position is dependent on text
                    if (nLineCount == 1 && objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).ParagraphFormat.Bullet.Visible == Microsoft.Office.Core.MsoTriState.msoTrue && objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Text.Replace("\r", "").Length > 0)
                    {
                        // The bullet node goes on the paragraph, not the line. A failure in
                        // GetBulletInfo is discarded and the paragraph gets no bullet, but
                        // BulletIndexOnThisSlide has already been incremented by then.
                        try
                        {
                            objParagraph.AppendChild(GetBulletInfo(objShape, totalParagraphCount));
                        }
                        catch (Exception ex)
                        {
                            string s = ex.ToString();
                        }
                    }

                    int nRunCount = 1;
                    PPT.TextRange objRunRange = null;
                    // Run loop. Runs are PowerPoint's stretches of uniform formatting within the
                    // line; their lengths are subtracted until the line is used up.
                    while (lineLength > 0)
                    {
                        objRunRange = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1);
                        int runLength = objRunRange.Length;

                        XmlNode objRun = null;
                        int index = 1;

                        // Splitting on tabs gives one run element per tab-separated piece, so
                        // "ab\tcd" becomes pieces "ab" and "cd" with separate positions. A leading
                        // tab gives an empty first piece.
                        string[] runitems = objRunRange.Text.Split('\t');
                        if (runitems.Length > 0)
                        {
                            // The line is flagged script="T" when any of its runs holds a tab or a
                            // raised or lowered baseline; once set, the flag stays for that line.
                            if (runitems.Length > 1 || objRunRange.Font.BaselineOffset != 0)
                            {
                                objAttributeTemp = xmlForFlash.CreateAttribute("script");
                                objAttributeTemp.Value = "T";
                                objLine.Attributes.Append(objAttributeTemp);
                                objAttributeTemp = null;
                            }


                            for (int i = 0; i < runitems.Length; i++)
                            {
                                // index is the 1-based position of the current piece's first
                                // character inside the run; the check keeps a piece from starting
                                // past the run's end.
                                if (index <= runLength)
                                {
                                    objRun = null;
                                    objRun = xmlForFlash.CreateElement("run");
                                    objAttributeTemp = xmlForFlash.CreateAttribute("id");
                                    // The id joins run number and piece number as text: run 2,
                                    // piece 1 gives "21".
                                    objAttributeTemp.Value = nRunCount.ToString() + i.ToString();
                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;

                                    objAttributeTemp = xmlForFlash.CreateAttribute("left");
                                    // Left comes from the piece's first character, so pieces after
                                    // a tab get their own position; top and height are the whole
                                    // run's.
                                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).Characters(index, 1).BoundLeft.ToString();
                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;

                                    objAttributeTemp = xmlForFlash.CreateAttribute("top");
                                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).BoundTop.ToString();
                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;

                                    objAttributeTemp = xmlForFlash.CreateAttribute("height");
                                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).BoundHeight.ToString();
                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;

                                    objAttributeTemp = xmlForFlash.CreateAttribute("width");
                                    // Width covers exactly the piece's characters; an empty piece,
                                    // as between two tabs, gets "0".
                                    if (runitems[i].Length > 0)
                                        objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).Characters(index, runitems[i].Length).BoundWidth.ToString();
                                    else
                                        objAttributeTemp.Value = "0";

                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;

                                    try
                                    {
                                        objAttributeTemp = xmlForFlash.CreateAttribute("textdirection");
                                        // Direction and language are optional: if a read fails,
                                        // the run keeps only the attributes added before the
                                        // failure.
                                        objAttributeTemp.Value = objRunRange.ParagraphFormat.TextDirection.ToString();
                                        objRun.Attributes.Append(objAttributeTemp);
                                        objAttributeTemp = null;

                                        objAttributeTemp = xmlForFlash.CreateAttribute("languageid");
                                        objAttributeTemp.Value = objRunRange.LanguageID.ToString();
                                        objRun.Attributes.Append(objAttributeTemp);
                                        objAttributeTemp = null;
                                    }
                                    catch { objAttributeTemp = null; }

                                    try
                                    {
                                        // Click hyperlinks. Address becomes hlink as it is, and
                                        // SubAddress becomes hlinksub after GetActionInfo rewrites
                                        // it. Any failure while reading them is ignored.
                                        string link = objRunRange.ActionSettings[PPT.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress;
                                        string mainlink = objRunRange.ActionSettings[PPT.PpMouseActivation.ppMouseClick].Hyperlink.Address;

                                        //Fix for hyperlinks
                                        if (mainlink != null && mainlink.Length > 0)
                                        {
                                            objAttributeTemp = xmlForFlash.CreateAttribute("hlink");
                                            objAttributeTemp.Value = mainlink;
                                            objRun.Attributes.Append(objAttributeTemp);
                                            objAttributeTemp = null;
                                        }
                                        if (link != null && link.Length > 0)
                                        {
                                            link = GetActionInfo(link);
                                            objAttributeTemp = xmlForFlash.CreateAttribute("hlinksub");
                                            objAttributeTemp.Value = link;
                                            objRun.Attributes.Append(objAttributeTemp);
                                            objAttributeTemp = null;
                                        }
                                    }
                                    catch { }

                                    // objFont comes from the whole run, so every piece of a
                                    // tab-split run gets the same font tag and colour.
                                    PPT.Font objFont = objRunRange.Font;
                                    String textStyleStart = String.Empty;
                                    String textStyleEnd = String.Empty;
                                    String htmlColor = String.Empty;
                                    try
                                    {
                                        // Runs without a hyperlink attribute take their font
                                        // colour. The string from converttoRGB is read as three
                                        // three-digit parts, so "255128000" gives red 255, green
                                        // 128 and blue 0, and ToHtmlColor turns that into the HTML
                                        // colour. Runs that carry a hyperlink use hLinkColor
                                        // instead.
                                        if (objRun.Attributes["hlink"] == null && objRun.Attributes["hlinksub"] == null)
                                        {
                                            string s = objDomParser.converttoRGB(objFont.Color.RGB);
                                            htmlColor = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(s.Substring(0, 3)), Convert.ToInt32(s.Substring(3, 3)), Convert.ToInt32(s.Substring(6, 3))));
                                        }
                                        else
                                            htmlColor = hLinkColor;
                                    }
                                    catch
                                    {
                                        // If the hyperlink check or the conversion throws, the
                                        // font colour is tried once more without a catch, so a
                                        // failure here ends ProcessTextFrame.
                                        string s = objDomParser.converttoRGB(objFont.Color.RGB);
                                        htmlColor = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(s.Substring(0, 3)), Convert.ToInt32(s.Substring(3, 3)), Convert.ToInt32(s.Substring(6, 3))));
                                    }

                                    // Runs on the normal baseline get a font tag at full size. For
                                    // Japanese, Korean, Thai, Polish and both Chinese languages
                                    // the far-east face is named, falling back to NameOther if
                                    // reading it throws; other languages use Name.
                                    if (objRunRange.Font.BaselineOffset == 0)
                                    {
                                        if (objRunRange.LanguageID == MsoLanguageID.msoLanguageIDJapanese || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDKorean || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDThai || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDPolish || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDSimplifiedChinese || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDTraditionalChinese)
                                        {
                                            try
                                            {
                                                textStyleStart = " <font face='" + objFont.NameFarEast + "' size='" + objFont.Size + "' color='" + htmlColor + "'>";
                                            }
                                            catch
                                            {
                                                textStyleStart = " <font face='" + objFont.NameOther + "' size='" + objFont.Size + "' color='" + htmlColor + "'>";
                                            }
                                        }
                                        else
                                            textStyleStart = " <font face='" + objFont.Name + "' size='" + objFont.Size + "' color='" + htmlColor + "'>";
                                    }
                                    else
                                    {
                                        // Raised or lowered runs are shrunk to 70% of the font
                                        // size, so 20 points become 14. This language list has no
                                        // Polish, so Polish runs use Name here.
                                        if (objRunRange.LanguageID == MsoLanguageID.msoLanguageIDJapanese || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDKorean || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDThai || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDSimplifiedChinese || objRunRange.LanguageID == MsoLanguageID.msoLanguageIDTraditionalChinese)
                                            textStyleStart = " <font face='" + objFont.NameFarEast + "' size='" + (objFont.Size * 70 / 100) + "' color='" + htmlColor + "'>";
                                        else
                                            textStyleStart = " <font face='" + objFont.Name + "' size='" + (objFont.Size * 70 / 100) + "' color='" + htmlColor + "'>";
                                        // Superscript: the top moves up by half of the offset's
                                        // share of the run height. Top 100, height 20 and offset
                                        // 0.3 give 100 - 20 * 0.3 / 2 = 97.
                                        if (objRunRange.Font.BaselineOffset > 0)
                                        {
                                            double top = Convert.ToDouble(objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).BoundTop - (objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).BoundHeight * objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).Font.BaselineOffset) / 2);
                                            top = Math.Round(top, 3);
                                            objRun.Attributes["top"].Value = top.ToString();
                                        }
                                        else
                                        {
                                            // Subscript: the offset is negative, so the
                                            // subtraction moves the value down the slide, and 10
                                            // more is added. Top 100, height 20 and offset -0.25
                                            // give 100 + 2.5 + 10 = 112.5, which is then rounded
                                            // to three decimals.
                                            double top = Convert.ToDouble(objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).BoundTop - objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).BoundHeight * objShape.TextFrame.TextRange.Paragraphs(totalParagraphCount, 1).Lines(nLineCount, 1).Runs(nRunCount, 1).Font.BaselineOffset / 2 + 10);
                                            top = Math.Round(top, 3);
                                            objRun.Attributes["top"].Value = top.ToString();
                                        }
                                    }
                                    textStyleEnd = "</font>";

                                    // Style tags open inside the font tag and close in reverse
                                    // order. Bold, italic and underline together give a prefix
                                    // ending in <b><i><U> and the suffix </U></i></b></font>.
                                    if (objFont.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        textStyleStart += "<b>";
                                        textStyleEnd = "</b>" + textStyleEnd;
                                    }

                                    if (objFont.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        textStyleStart += "<i>";
                                        textStyleEnd = "</i>" + textStyleEnd;
                                    }

                                    if (objFont.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        textStyleStart += "<U>";
                                        textStyleEnd = "</U>" + textStyleEnd;
                                    }

                                    // The markup is kept in the htmlprefix and htmlsuffix
                                    // attributes rather than mixed into the text, which goes into
                                    // a CDATA section below.
                                    objAttributeTemp = xmlForFlash.CreateAttribute("htmlprefix");
                                    objAttributeTemp.Value = textStyleStart;
                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;


                                    objAttributeTemp = xmlForFlash.CreateAttribute("htmlsuffix");
                                    objAttributeTemp.Value = textStyleEnd;
                                    objRun.Attributes.Append(objAttributeTemp);
                                    objAttributeTemp = null;

                                    XmlCDataSection objCDataSection = null;
                                    try
                                    {
                                        // Text is stored as CDATA so that characters such as <
                                        // need no escaping; vertical tabs, carriage returns and
                                        // any tabs are stripped first.
                                        if (runitems[i].Replace("\v", "").Replace("\r", "").Replace("\t", "").IndexOf("<") >= 0)
                                            objCDataSection = xmlForFlash.CreateCDataSection(runitems[i].Replace("\v", "").Replace("\r", "").Replace("\t", ""));
                                        else
                                            objCDataSection = xmlForFlash.CreateCDataSection(runitems[i].Replace("\v", "").Replace("\r", "").Replace("\t", ""));

                                        objRun.AppendChild(objCDataSection);
                                    }
                                    catch
                                    {
                                        // If creating the CDATA section fails, the same cleaned
                                        // text is set as escaped inner text instead.
                                        objRun.InnerText = runitems[i].Replace("\v", "").Replace("\r", "").Replace("\t", "");
                                    }
                                    objLine.AppendChild(objRun);

                                    // Moves index to the next piece's first character, past the
                                    // tab between pieces. For "ab\tcd", index is 1 for "ab" and
                                    // then 1 + 2 + 1 = 4 for "cd". An empty piece moves it by 1,
                                    // past its tab alone; the last piece just adds its length.
                                    if (i == runitems.Length - 1)
                                        index += runitems[i].Length;
                                    else
                                        if (runitems[i].Length == 0)
                                        index = index + 1;
                                    else
                                        index = index + runitems[i].Length + 1;
                                }
                            }
                        }

                        // The run's full length, tabs included, is taken off the line.
                        nRunCount = nRunCount + 1;
                        lineLength = lineLength - runLength;
                    }
                    nLineCount = nLineCount + 1;
                    // The line's length is taken off the paragraph once all its runs are done.
                    paragraphLength = paragraphLength - objLineRange.Length;
                    objLines.AppendChild(objLine);
                }
                totalParagraphCount = totalParagraphCount + 1;
                lengthOfEntireShapeText = lengthOfEntireShapeText - objTextRange.Length;
                objParagraph.AppendChild(objLines);

                #region Animation as Fade for Text Frame

                // The counter has already been advanced, so totalParagraphCount - 1 is the
                // paragraph just built; its animation nodes come from objAnimations for
                // currentShape.
                ArrayList objAnimationFade = objAnimations.GetAnimation(currentShape, totalParagraphCount - 1);
                if (objAnimationFade != null && objAnimationFade.Count > 0)
                {
                    for (int i = 0; i < objAnimationFade.Count; i++)
                    {

                        // Nodes from another XmlDocument cannot be appended directly, so each one
                        // is deep-copied into xmlForFlash first.
                        XmlNode nodeanimation = xmlForFlash.ImportNode((XmlNode)objAnimationFade[i], true);
                        objParagraph.AppendChild(nodeanimation);

                    }
                }
                #endregion




                // Paragraphs are appended in text order, so their position in the XML matches
                // their id.
                objMainNode.AppendChild(objParagraph);
            } return objMainNode;
        }

        /// <summary>
        /// This function is used to get the bullet info of the paragraph
        /// </summary>
        internal XmlNode GetBulletInfo(PPT.Shape objShape, int paraCounter)
        {
            // Counts bullets on the current slide before anything else can fail. Picture bullets
            // pass this count to GetPictureBulletPath, so every call shifts which bullet image
            // later calls look up.
            BulletIndexOnThisSlide++;
            XmlNode objNodeTemp;
            XmlAttribute objAttributeTemp;
            // The bullet element is created in xmlForFlash but returned unattached;
            // ProcessTextFrame appends it to the paragraph.
            objNodeTemp = xmlForFlash.CreateElement("bullet");

            // Get Indent Level(Index Starts from 1)
            int indentLevel = objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).IndentLevel;
            objAttributeTemp = null;

            // This value is used to indentation calculation of the paragraph
            float fLeftMargin = objShape.TextFrame.Ruler.Levels[indentLevel].LeftMargin;
            float fFirstMargin = objShape.TextFrame.Ruler.Levels[indentLevel].FirstMargin;

            // Changes done for bullet placement on the Slide as per ppt 
            if (fLeftMargin == fFirstMargin)
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("leftbullet");
                // Equal left and first margins: the bullet sits at the shape's left plus the ruler
                // margin plus the text frame's inner margin. Left 50, margin 0 and inner margin
                // 7.2 give 57.2.
                objAttributeTemp.Value = Convert.ToString(objShape.Left + fLeftMargin + objShape.TextFrame.MarginLeft);
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;
            }
            else if (Convert.ToDouble(objShape.TextFrame.Ruler.Levels[indentLevel].LeftMargin) > 10)
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("leftbullet");
                // Left margin above 10: the bullet steps back from the first line's left by the
                // hanging indent. Line left 100, LeftMargin 27 and FirstMargin 0 give 73.
                objAttributeTemp.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).BoundLeft - (objShape.TextFrame.Ruler.Levels[indentLevel].LeftMargin - objShape.TextFrame.Ruler.Levels[indentLevel].FirstMargin));
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;
            }
            else
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("leftbullet");
                // Left margin of 10 or less: the bullet steps back by 72 minus FirstMargin. Line
                // left 100 and FirstMargin 0 give 28.
                objAttributeTemp.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).BoundLeft - (72 - objShape.TextFrame.Ruler.Levels[indentLevel].FirstMargin));
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;
            }

            // Clamps the bullet to the shape's left edge; both values are rounded to two decimals
            // before the comparison.
            if (Math.Round(Convert.ToDouble(objNodeTemp.Attributes["leftbullet"].Value), 2) < Math.Round((double)objShape.Left, 2))
                objNodeTemp.Attributes["leftbullet"].Value = objShape.Left.ToString();

            // bulltle left indentation can't be greater than position of first character
            try
            {
                // If the bullet would start at or beyond the first character, it is moved to 24
                // points left of that character. This runs after the shape-edge clamp, so the
                // result can end up left of the shape again. A failure keeps the previous value.
                if (Math.Round(Convert.ToDouble(objNodeTemp.Attributes["leftbullet"].Value), 2) >= Math.Round((double)objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(1, 1).BoundLeft, 2))
                    objNodeTemp.Attributes["leftbullet"].Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(1, 1).BoundLeft - 24);
            }
            catch { }

            // Defaults to 1, full size, when RelativeSize cannot be read.
            float bulletRelativeSize = 1;
            try { bulletRelativeSize = objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.RelativeSize; }
            catch { }

            objAttributeTemp = xmlForFlash.CreateAttribute("textpercentage");
            objAttributeTemp.Value = bulletRelativeSize.ToString();
            objNodeTemp.Attributes.Append(objAttributeTemp);
            objAttributeTemp = null;

            objAttributeTemp = xmlForFlash.CreateAttribute("bulletheight");
            // Height and width are measured from Characters(0, 1) of the first line and scaled by
            // the relative size, so a 20-point height at 0.8 gives 16.
            objAttributeTemp.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(0, 1).BoundHeight * bulletRelativeSize);
            objNodeTemp.Attributes.Append(objAttributeTemp);
            objAttributeTemp = null;

            objAttributeTemp = xmlForFlash.CreateAttribute("bulletwidth");
            objAttributeTemp.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(0, 1).BoundWidth * bulletRelativeSize);
            objNodeTemp.Attributes.Append(objAttributeTemp);
            objAttributeTemp = null;

            // When the bullet follows the text font, its name, size and bold come from the
            // paragraph's first character; otherwise they come from the bullet's own font.
            if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.UseTextFont == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("bulletfont");
                objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(1, 1).Font.Name;
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;

                objAttributeTemp = xmlForFlash.CreateAttribute("bulletsize");
                objAttributeTemp.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(1, 1).Font.Size);
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;

                if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(1, 1).Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    objAttributeTemp = xmlForFlash.CreateAttribute("bold");
                    objAttributeTemp.Value = "T";
                    objNodeTemp.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;
                }
            }
            else
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("bulletfont");
                // Numbered bullets take the font name from Characters(0, 1) of the first line
                // instead of the bullet font; their size still comes from the bullet font.
                if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Type == PPT.PpBulletType.ppBulletNumbered)
                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(0, 1).Font.Name;
                else
                    objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Font.Name;

                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;

                objAttributeTemp = xmlForFlash.CreateAttribute("bulletsize");
                objAttributeTemp.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Font.Size);
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;

                if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    objAttributeTemp = xmlForFlash.CreateAttribute("bold");
                    objAttributeTemp.Value = "T";
                    objNodeTemp.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;
                }
            }

            // Colour follows the same rule as the font: the first character's colour when
            // UseTextColor is set, otherwise the bullet font's colour. Both are converted through
            // the same three-part RGB string.
            if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).ParagraphFormat.Bullet.UseTextColor == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("bulletcolor");
                string bulletColor = objDomParser.converttoRGB(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).Characters(1, 1).Font.Color.RGB);
                objAttributeTemp.Value = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(bulletColor.Substring(0, 3)), Convert.ToInt32(bulletColor.Substring(3, 3)), Convert.ToInt32(bulletColor.Substring(6, 3))));
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;
            }
            else
            {
                objAttributeTemp = xmlForFlash.CreateAttribute("bulletcolor");
                string bulletColor = objDomParser.converttoRGB(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Font.Color.RGB);
                objAttributeTemp.Value = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(bulletColor.Substring(0, 3)), Convert.ToInt32(bulletColor.Substring(3, 3)), Convert.ToInt32(bulletColor.Substring(6, 3))));
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;
            }

            #region Get Bullet Images

            //get the bullet-picture against this paragraph
            if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Type == PPT.PpBulletType.ppBulletPicture)
            {
                try
                {
                    objAttributeTemp = xmlForFlash.CreateAttribute("bulletimage");

                    // Looks up the picture by slide name and BulletIndexOnThisSlide under
                    // slideHtmlFolderPath and slidePath; an empty result or any error leaves the
                    // attribute off.
                    objAttributeTemp.Value = objSlideHtmlParser.GetPictureBulletPath(slideHtmlFolderPath, currentSlide.Name, BulletIndexOnThisSlide, slidePath);

                    if (objAttributeTemp.Value.Length > 0)
                        objNodeTemp.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;
                }
                catch { }
            }

            #endregion

            if (objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Type == PPT.PpBulletType.ppBulletNumbered)
            {
                ConversionLibrary objCL = new ConversionLibrary();

                // Numbered bullets get display text from ConvertBulletTextforDisplay, given the
                // style name and the number; an empty result is written as "none".
                string bulletText = objCL.ConvertBulletTextforDisplay(objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Style.ToString(), objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).Lines(1, 1).ParagraphFormat.Bullet.Number.ToString());

                if (bulletText.Length > 0)
                {
                    objAttributeTemp = xmlForFlash.CreateAttribute("bulletnumber");
                    objAttributeTemp.Value = bulletText;
                    objNodeTemp.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;
                }
                else
                {
                    objAttributeTemp = xmlForFlash.CreateAttribute("bulletnumber");
                    objAttributeTemp.Value = "none";
                    objNodeTemp.Attributes.Append(objAttributeTemp);
                    objAttributeTemp = null;
                }
            }
            else
            {
                // Every bullet node carries bulletnumber, set to "none" for any bullet that is not
                // numbered.
                objAttributeTemp = xmlForFlash.CreateAttribute("bulletnumber");
                objAttributeTemp.Value = "none";
                objNodeTemp.Attributes.Append(objAttributeTemp);
                objAttributeTemp = null;
            }

            objAttributeTemp = xmlForFlash.CreateAttribute("bulletchar");
            // Character is PowerPoint's numeric bullet character code, written as its decimal
            // number rather than as the character itself.
            objAttributeTemp.Value = objShape.TextFrame.TextRange.Paragraphs(paraCounter, 1).ParagraphFormat.Bullet.Character.ToString();
            objNodeTemp.Attributes.Append(objAttributeTemp);
            objAttributeTemp = null;
            return objNodeTemp;
        }

        #endregion
    }
}
