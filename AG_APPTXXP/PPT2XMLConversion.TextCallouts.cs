/*
 * Turns a PowerPoint text callout, held in the shared m_PPTShape field, into XML on the shared
 * m_XmlWriter, and also finds where slide hyperlinks sit in shape text and writes plain image
 * shapes. ProcessTextCallouts writes a "type" element with the shape's geometry and fill. It then
 * walks the text paragraph by paragraph and line by line, writing a "line" element with bullet
 * data and "linechar" children of HTML-style font markup for each non-blank line. After that it
 * deletes the text, resets rotation and captures the bare shape as an image placed using the
 * callout adjustments. Both shape methods change the live shape, so m_PPTShape must already point
 * at the shape being converted.
 */
using System;
using System.Drawing;
using PowerPoint = Microsoft.Office.Interop.PowerPoint; //for 2007
using Microsoft.Office.Core;
using System.Data;
using System.Data.OleDb;
using WelteVan.CM.Rebuild.Flash.PPT2XMLXP;
namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        #region functions
        /// <summary>
        /// Writes one complete "type" element for the current shape, with its text lines first and
        /// then a "textbackground" element for the text-free picture. DeleteText true writes only
        /// each line's attributes, without its text runs. FromMaster true marks every line as
        /// unbulleted. By the end the shape has no text, no auto-size and a rotation of 0.
        /// </summary>
        private void ProcessTextCallouts(bool DeleteText, bool FromMaster)
        {
            string val;
            PowerPoint.TextRange textrange;
            PowerPoint.TextRange word;
            // Length counts characters used so far in the current paragraph, Count is the 1-based
            // line index within it, PCount is the 1-based paragraph index, and WCount counts
            // characters used so far in the whole text frame.
            int Length = 0, Count = 0, WCount = 0, PCount = 0;
            string strWordSpell;
            // This element stays open through the whole method and is closed by the last
            // WriteEndElement, so every early branch must leave the nesting balanced.
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "text");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            int TransPercent;

            // Fill.Transparency is a fraction from 0 to 1, and the cast truncates it, so 0.5
            // becomes 50 and 0.333 becomes 33. Shapes without a visible fill always report 0.
            if (m_PPTShape.Fill.Visible == MsoTriState.msoTrue)
                TransPercent = (int)(m_PPTShape.Fill.Transparency * 100);
            else
                TransPercent = 0;

            m_XmlWriter.WriteAttributeString("transparency", TransPercent.ToString());

            // If reading Rotation throws, the attribute is simply left off this element.
            try
            {
                m_XmlWriter.WriteAttributeString("rotation", m_PPTShape.Rotation.ToString());
            }
            catch (Exception)
            {
            }

            if (m_PPTShape.Fill.Visible == MsoTriState.msoTrue)
            {
                // converttoRGB returns a nine-digit string of three three-digit components, the
                // form parsed later in this method, for example "255000128".
                val = converttoRGB(m_PPTShape.Fill.ForeColor.RGB);
                m_XmlWriter.WriteElementString("fillcolor", val);
            }

            if (m_PPTShape.Line.Visible == MsoTriState.msoTrue)
            {
                m_XmlWriter.WriteStartElement("border");
                m_XmlWriter.WriteAttributeString("style", m_PPTShape.Line.Style.ToString());
                val = converttoRGB(m_PPTShape.Line.ForeColor.RGB);
                m_XmlWriter.WriteAttributeString("color", val);
                m_XmlWriter.WriteEndElement();
            }

            // WCount is the stopping test of the paragraph loop, so it must start at zero before
            // the first paragraph is read.
            WCount = 0;

            //Compile searchtext
            if (boolCompileSearchText == true)
            {
                try
                {
                    // Shape text is added to the running search text with a single space between
                    // pieces. A failure here is logged under its code only when logging is on, and
                    // conversion goes on.
                    strTempSearchText = strTempSearchText + " " + m_PPTShape.TextFrame.TextRange.Text;
                }
                catch (Exception ex)
                {
                    if (bLogFile == true)
                        writeLogFileObject.WriteLog(logFilePath, ex.ToString(), "EC_7816");
                }
            }

            // Turning off auto-size keeps the shape's size fixed, so deleting the text after the
            // loop does not shrink the shape before it is captured as an image.
            m_PPTShape.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeNone;

            do
            {

                PowerPoint.Font wordfont;
                Length = 0;
                Count = 0;
                // Paragraphs are 1-based, so the first pass reads paragraph 1.
                PCount = PCount + 1;

                // Paragraphs(PCount, 1) returns just this paragraph. Its Text.Length is the target
                // that ends the inner line loop.
                textrange = m_PPTShape.TextFrame.TextRange.Paragraphs(PCount, 1);
                do
                {
                    Count = Count + 1;

                    // Each pass takes the next single line of the paragraph. Trimmed blank lines
                    // write nothing, but they still add their length below so the loop can end.
                    word = textrange.Lines(Count, 1);
                    strWordSpell = word.Text.Trim();
                    if (strWordSpell.Length > 0)
                    {
                        string wFontName, wFontSize, wFontColor;
                        wFontName = ""; wFontSize = ""; wFontColor = "";

                        m_XmlWriter.WriteStartElement("line");

                        #region Bullet Properties
                        // The horizontal position is the ruler margin for the line's indent level,
                        // plus the shape's left edge, plus the frame's inner left margin. For
                        // example, 18 + 100 + 7.2 gives 125.2. "leftbullet" uses the first-line
                        // margin in the same way.
                        m_XmlWriter.WriteAttributeString("left", System.Convert.ToString((m_PPTShape.TextFrame.Ruler.Levels.Item(word.IndentLevel).LeftMargin) + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft));
                        m_XmlWriter.WriteAttributeString("leftbullet", System.Convert.ToString((m_PPTShape.TextFrame.Ruler.Levels.Item(word.IndentLevel).FirstMargin) + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft));
                        m_XmlWriter.WriteAttributeString("top", word.BoundTop.ToString());
                        m_XmlWriter.WriteAttributeString("height", word.BoundHeight.ToString());
                        m_XmlWriter.WriteAttributeString("width", word.BoundWidth.ToString());
                        m_XmlWriter.WriteAttributeString("indent", word.IndentLevel.ToString());
                        // Alignment enum names share a seven-character "ppAlign" prefix, so
                        // Substring(7) keeps only the rest: ppAlignLeft becomes "Left".
                        m_XmlWriter.WriteAttributeString("allign", word.ParagraphFormat.Alignment.ToString().Substring(7));
                        m_XmlWriter.WriteAttributeString("leftmargin", m_PPTShape.TextFrame.MarginLeft.ToString());
                        m_XmlWriter.WriteAttributeString("rightmargin", m_PPTShape.TextFrame.MarginRight.ToString());
                        // Characters(0, 1) gives the left bound of the line's start, which is
                        // written separately from the ruler-based "left".
                        m_XmlWriter.WriteAttributeString("charleft", word.Characters(0, 1).BoundLeft.ToString());
                        m_XmlWriter.WriteAttributeString("font", m_PPTShape.TextFrame.TextRange.Font.Name);

                        //For Master Text
                        if (word.ParagraphFormat.Bullet.Visible == MsoTriState.msoTrue && FromMaster == false)
                        {
                            // Bullet data is written only on a paragraph's first line. Later lines
                            // of a bulleted paragraph get no "bullet" attribute at all, while
                            // unbulleted or master lines get "F".
                            if (Count == 1)
                            {
                                m_XmlWriter.WriteAttributeString("bullet", "T");

                                try{
                                // The bullet's size is taken from the first character of the first
                                // run. If that range cannot be measured, both attributes are left
                                // off.
                                m_XmlWriter.WriteAttributeString("bulletheight", word.Runs(1,1).Characters(1,1).BoundHeight.ToString());
                                m_XmlWriter.WriteAttributeString("bulletwidth", word.Runs(1, 1).Characters(1, 1).BoundWidth.ToString());
                                }
                                catch{}

                                //Specifying Bullet text properties
                                if (word.ParagraphFormat.Bullet.UseTextFont == MsoTriState.msoTrue)
                                {
                                    // With UseTextFont the bullet takes the font of the line's
                                    // first character. Otherwise the bullet's own font is used.
                                    // Either way the name and size are kept for the bullet markup
                                    // below.
                                    wordfont = word.Runs(1, 1).Characters(1, 1).Font;
                                    m_XmlWriter.WriteAttributeString("bulletfont", wordfont.Name.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletsize", wordfont.Size.ToString());
                                    wFontName = wordfont.Name.ToString();
                                    wFontSize = wordfont.Size.ToString();
                                }
                                else
                                {
                                    m_XmlWriter.WriteAttributeString("bulletfont", word.ParagraphFormat.Bullet.Font.Name.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletsize", word.ParagraphFormat.Bullet.Font.Size.ToString());
                                    wFontName = word.ParagraphFormat.Bullet.Font.Name.ToString();
                                    wFontSize = word.ParagraphFormat.Bullet.Font.Size.ToString();
                                }

                                // Colour follows the same rule: the first character's colour when
                                // the bullet uses text colour, otherwise the bullet font's colour.
                                if (word.ParagraphFormat.Bullet.UseTextColor == MsoTriState.msoTrue)
                                {
                                    wordfont = word.Runs(1, 1).Characters(1, 1).Font;
                                    m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB(wordfont.Color.RGB));
                                    wFontColor = converttoRGB(wordfont.Color.RGB);
                                }
                                else
                                {
                                    m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB(word.ParagraphFormat.Bullet.Font.Color.RGB));
                                    wFontColor = converttoRGB(word.ParagraphFormat.Bullet.Font.Color.RGB);
                                }

                                // The nine-digit colour string is cut into three-digit red, green
                                // and blue parts. For example, "255000128" gives 255, 0 and 128,
                                // and ToHtml then turns the result into the markup colour.
                                System.Drawing.Color uncolor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(wFontColor.Substring(0, 3)), System.Convert.ToInt32(wFontColor.Substring(3, 3)),
                                    System.Convert.ToInt32(wFontColor.Substring(6, 3)));
                                wFontColor = ToHtml(uncolor);

                                string BulletHtmlText = "";
                                // Numbered bullets leave the face out of the opening font tag, so
                                // only size and colour apply to the number. Symbol bullets include
                                // the face, because the bullet character depends on it.
                                if (word.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    BulletHtmlText = "<font size='" + wFontSize + "' color='" + wFontColor + "'>";
                                else
                                    BulletHtmlText = "<font face='" + wFontName + "' size='" + wFontSize + "' color='" + wFontColor + "'>";

                                m_XmlWriter.WriteAttributeString("bullethtmltext", BulletHtmlText);

                                #region other values

                                m_XmlWriter.WriteAttributeString("bulletchar", word.ParagraphFormat.Bullet.Character.ToString());
                                m_XmlWriter.WriteAttributeString("textpercentage", word.ParagraphFormat.Bullet.RelativeSize.ToString());

                                try
                                {
                                    string chrbulletnumber;
                                    PPT2XMLconvertionLibrary Obj1 = new PPT2XMLconvertionLibrary();

                                    // For numbered bullets the display text comes from the
                                    // library's conversion of style and number. If that text is
                                    // blank, the raw number is written instead.
                                    if (word.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    {
                                        chrbulletnumber = Obj1.ConvertBulletTextforDisplay(word.ParagraphFormat.Bullet.Style.ToString(), word.ParagraphFormat.Bullet.Number.ToString());
                                        if (chrbulletnumber.Trim().Length > 0)
                                            m_XmlWriter.WriteAttributeString("bulletnumber", chrbulletnumber);
                                        else
                                            m_XmlWriter.WriteAttributeString("bulletnumber", word.ParagraphFormat.Bullet.Number.ToString());

                                        m_XmlWriter.WriteAttributeString("startvalue", word.ParagraphFormat.Bullet.StartValue.ToString());
                                        m_XmlWriter.WriteAttributeString("style", word.ParagraphFormat.Bullet.Style.ToString());

                                        Obj1.ConvertBulletTextforDisplay(word.ParagraphFormat.Bullet.Style.ToString(), word.ParagraphFormat.Bullet.Number.ToString());
                                    }
                                    else
                                    {
                                        // Bullets that are not numbered, and any failure while
                                        // reading numbering, record "none" for number, start value
                                        // and style.
                                        m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                        m_XmlWriter.WriteAttributeString("startvalue", "none");
                                        m_XmlWriter.WriteAttributeString("style", "none");
                                    }
                                }
                                catch (Exception)
                                {
                                    m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                    m_XmlWriter.WriteAttributeString("startvalue", "none");
                                    m_XmlWriter.WriteAttributeString("style", "none");
                                }

                                #endregion
                            }
                        }
                        else
                            m_XmlWriter.WriteAttributeString("bullet", "F");
                        #endregion
                        // IncLeft is a shared field and is reset for every written line.
                        // lineCharOpen tells the catch block below whether a "linechar" element
                        // must be closed before the "line" element.
                        IncLeft = 0;
                        bool lineCharOpen = false;

                        #region new implementation
                        //this section checks if Subscript/ Superscript (or tab stops) then write char by char else run by run
                        try
                        {
                            if (DeleteText == false)
                            {
                                // The current paragraph number is passed with the shape id for
                                // every written line.
                                ShapeSequences(m_PPTShape.Id, true, PCount);

                                bool Subscript2 = false;
                                bool Superscript2 = false;

                                int NoTabStops = 0;
                                // A shape whose ruler cannot report tab stops is treated as having
                                // none.
                                try { NoTabStops = m_PPTShape.TextFrame.Ruler.TabStops.Count; }
                                catch { NoTabStops = 0; }

                                // A mixed subscript or superscript state means only some
                                // characters in the line are offset. That case, or any tab stop at
                                // all, switches output to one "linechar" per character instead of
                                // one per run.
                                if (word.Lines(1, 1).Font.Subscript == MsoTriState.msoTriStateMixed)
                                    Subscript2 = true;
                                if (word.Lines(1, 1).Font.Superscript == MsoTriState.msoTriStateMixed)
                                    Superscript2 = true;


                                //if subscript or superscript, have to convert
                                if (Subscript2 == true || Superscript2 == true || NoTabStops > 0)
                                {
                                    // Characters are 1-based, so j runs from 1 through the line's
                                    // full untrimmed length, including any trailing break
                                    // characters.
                                    for (int j = 1; j <= word.Lines(1, 1).Text.Length; j++)
                                    {
                                        PowerPoint.Font wordfont1;
                                        String val1;
                                        wordfont1 = word.Lines(1, 1).Characters(j, 1).Font;
                                        val1 = converttoRGB(wordfont1.Color.RGB);
                                        System.Drawing.Color color1 = System.Drawing.Color.FromArgb(System.Convert.ToInt32(val1.Substring(0, 3)), System.Convert.ToInt32(val1.Substring(3, 3)), System.Convert.ToInt32(val1.Substring(6, 3)));
                                        val1 = ToHtml(color1);
                                        string lineWords = "";
                                        string TopLine = "";

                                        // Characters with no baseline offset get full markup:
                                        // face, size, colour and bold, italic and underline tags,
                                        // closed in reverse order so the tags nest.
                                        if (word.Lines(1, 1).Characters(j, 1).Font.BaselineOffset == 0)
                                        {
                                            TopLine = word.Lines(1, 1).Characters(j, 1).BoundTop.ToString();
                                            lineWords = " <font face='" + wordfont1.Name + "' size='" + (wordfont1.Size).ToString() + "' color='" + val1 + "'>";

                                            if (wordfont1.Bold == MsoTriState.msoTrue)
                                                lineWords = lineWords + "<b>";

                                            if (wordfont1.Italic == MsoTriState.msoTrue)
                                                lineWords = lineWords + "<i>";

                                            if (wordfont1.Underline == MsoTriState.msoTrue)
                                                lineWords = lineWords + "<U>";

                                            // Angle brackets become entities and spaces become
                                            // &nbsp;. Character 11 and a CR LF pair become tabs.
                                            // The result is stored as text content, so the XML
                                            // writer escapes it once more.
                                            val = word.Lines(1, 1).Characters(j, 1).Text.Replace(" ", "&nbsp;");

                                            //Replace <,> with special characters as it is causing problem while 
                                            //parsing attributes
                                            val = val.Replace("<", "&lt;");
                                            val = val.Replace(">", "&gt;");
                                            val = val.Replace(" ", "&nbsp;");
                                            val = val.Replace(((char)11).ToString(), "\t");
                                            val = val.Replace("&#xB;", "\t");
                                            val = val.Replace(((char)13).ToString() + ((char)10).ToString(), "\t");

                                            lineWords = lineWords + val;

                                            if (wordfont1.Underline == MsoTriState.msoTrue)
                                                lineWords = lineWords + "</U>";
                                            if (wordfont1.Italic == MsoTriState.msoTrue)
                                                lineWords = lineWords + "</i>";
                                            if (wordfont1.Bold == MsoTriState.msoTrue)
                                                lineWords = lineWords + "</b>";

                                            lineWords = lineWords + "</font>";
                                        }

                                        else
                                        {
                                            // Offset characters are moved up from the line top by
                                            // half the line height times the offset. For example,
                                            // top 100, height 40 and offset 0.3 give 94. A
                                            // negative offset also adds 10, so top 100, height 40
                                            // and offset -0.25 give 115.
                                            if (word.Lines(1, 1).Characters(j, 1).Font.BaselineOffset > 0)
                                                TopLine = (word.Lines(1, 1).BoundTop - (word.Lines(1, 1).BoundHeight * wordfont1.BaselineOffset / 2)).ToString();
                                            else
                                                TopLine = (word.Lines(1, 1).BoundTop - (word.Lines(1, 1).BoundHeight * wordfont1.BaselineOffset / 2) + 10).ToString();


                                            // Offset characters are drawn at 70% of their font
                                            // size, so size 20 becomes 14, with only face, size
                                            // and colour and no style tags.
                                            lineWords = " <font face='" + wordfont1.Name + "' size='" + (wordfont1.Size * 70 / 100).ToString()
                                                + "' color='" + val1 + "'>"
                                                + word.Lines(1, 1).Characters(j, 1).Text.Replace(" ", "&nbsp;") + "</font>";
                                        }
                                        m_XmlWriter.WriteStartElement("linechar");
                                        lineCharOpen = true;

                                        //set values to the top and left of the subscript-word - start
                                        m_XmlWriter.WriteAttributeString("left", word.Lines(1, 1).Characters(j, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", TopLine);
                                        m_XmlWriter.WriteAttributeString("height", word.Lines(1, 1).Characters(j, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", word.Lines(1, 1).Characters(j, 1).BoundWidth.ToString());
                                        //set values to the top and left of the subscript-word - end

                                        //write text
                                        m_XmlWriter.WriteElementString("text", lineWords);

                                        // Each "linechar" is closed in the same pass it opens, and
                                        // the flag is cleared so the catch block knows nothing is
                                        // pending.
                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;
                                    }
                                    // This closes the "line" element opened before the bullet
                                    // attributes.
                                    m_XmlWriter.WriteEndElement();
                                }
                                else
                                {
                                    int RunCount1 = 0;
                                    // The remaining character count drives the run loop. Each
                                    // run's length is subtracted until none remain. For example, a
                                    // line of 11 characters in runs of 6 and 5 goes 11, then 5,
                                    // then 0, giving two "linechar" elements.
                                    int totalNoOfChracters = word.Lines(1, 1).Text.Length;
                                    string sLiText;

                                    while (totalNoOfChracters > 0)
                                    {
                                        string lineWords = "";
                                        RunCount1 = RunCount1 + 1; 

                                        // Runs are 1-based and indexed within this single line.
                                        // Each run shares one font, so one markup block covers the
                                        // whole run.
                                        sLiText = word.Lines(1, 1).Runs(RunCount1, 1).Text;
                                        totalNoOfChracters = totalNoOfChracters - sLiText.Length;
                                        wordfont = word.Lines(1, 1).Runs(RunCount1, 1).Font;

                                        val = converttoRGB(wordfont.Color.RGB);
                                        System.Drawing.Color color = System.Drawing.Color.FromArgb(System.Convert.ToInt32(val.Substring(0, 3)), System.Convert.ToInt32(val.Substring(3, 3)), System.Convert.ToInt32(val.Substring(6, 3)));
                                        val = ToHtml(color);
                                        string TopLine = "";

                                        lineWords = " <font face='" + wordfont.Name + "' size='" + (wordfont.Size).ToString() + "' color='" + val + "'>";

                                        // The run's own top bound is used, because runs in this
                                        // branch have no offset to correct for.
                                        TopLine = word.Lines(1, 1).Runs(RunCount1, 1).BoundTop.ToString();

                                        if(wordfont.Bold == MsoTriState.msoTrue)
                                            lineWords = lineWords + "<b>";
                        
                                        if(wordfont.Italic  ==  MsoTriState.msoTrue)
                                            lineWords = lineWords + "<i>";
                                        
                                        if(wordfont.Underline == MsoTriState.msoTrue)
                                            lineWords = lineWords + "<U>";

                                        //Replace <,> with special characters as it is causing problem while 
                                        //parsing attributes
                                        sLiText = sLiText.Replace("<", "&lt;");
                                        sLiText = sLiText.Replace(">", "&gt;");
                                        sLiText = sLiText.Replace(" ", "&nbsp;");
                                        sLiText = sLiText.Replace(((char)11).ToString(), "\t");
                                        sLiText = sLiText.Replace("&#xB;", "\t");
                                        sLiText = sLiText.Replace(((char)13).ToString() + ((char)10).ToString(), "\t");

                                        lineWords = lineWords + sLiText.Replace(" ", "&nbsp;");

                                        if(wordfont.Underline == MsoTriState.msoTrue)
                                          lineWords = lineWords+"</U>";

                                        if(wordfont.Italic == MsoTriState.msoTrue)
                                           lineWords = lineWords+"</i>";

                                        if (wordfont.Bold == MsoTriState.msoTrue)
                                            lineWords = lineWords + "</b>";

                                        lineWords = lineWords + "</font>";

                                        m_XmlWriter.WriteStartElement("linechar");
                                        lineCharOpen = true;

                                        //set values to the top and left of the subscript-word - start
                                        m_XmlWriter.WriteAttributeString("left", word.Lines(1, 1).Runs(RunCount1, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", TopLine);
                                        m_XmlWriter.WriteAttributeString("height", word.Lines(1, 1).Runs(RunCount1, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", word.Lines(1, 1).Runs(RunCount1, 1).BoundWidth.ToString());
                                        //set values to the top and left of the subscript-word - end

                                        //write text
                                        m_XmlWriter.WriteElementString("text", lineWords);

                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;
                                    }
                                    // This closes the "line" element after its last run.
                                    m_XmlWriter.WriteEndElement();
                                }
                            }
                            else
                            {
                                // With DeleteText the "line" element is closed straight away,
                                // holding only its position and bullet attributes.
                                m_XmlWriter.WriteEndElement();
                            }
                        }
                        catch (Exception ex)
                        {
                            string str32 = ex.ToString();
                            // On any failure the open "linechar", if there is one, and the "line"
                            // element are closed, so the writer's nesting stays balanced and the
                            // next line can be written.
                            if (lineCharOpen)
                                m_XmlWriter.WriteEndElement();
                            m_XmlWriter.WriteEndElement();
                        }
                        #endregion
                    }
                    // The untrimmed length is added, so blank lines and break characters still
                    // move Length towards the paragraph length that ends the loop.
                    Length = Length + word.Text.Length;
                } while (Length != textrange.Text.Length);

                // After each paragraph its length is added to WCount, and the outer loop ends once
                // this total equals the frame's text length.
                WCount = WCount + textrange.Text.Length;
                // ProcessActionsettings runs once per paragraph, inside the open "type" element.
                ProcessActionsettings();
            } while (WCount != m_PPTShape.TextFrame.TextRange.Text.Length);



            //To remove Overlapping
            if (m_PPTShape.HasTextFrame == MsoTriState.msoTrue)
                m_PPTShape.TextFrame.TextRange.Delete();
            //To remove Overlapping - End

            m_XmlWriter.WriteStartElement("textbackground");

            #region GettingImage
            float flrotation;
            string strrotation;

            try
            {
                // The rotation is recorded before being set to 0, so the picture taken below is
                // unrotated and the angle travels as an attribute instead. If the reset fails, 0
                // is recorded.
                flrotation = m_PPTShape.Rotation;
                //work around to not get problem in flash for rotation of 360
                try
                {
                    m_PPTShape.Rotation = 0;
                }
                catch
                {
                    flrotation = 0;
                }
                strrotation = flrotation.ToString();
                m_XmlWriter.WriteAttributeString("rotation", strrotation);
            }
            catch (Exception) { }

            string shapeadjustmentvalue1 = string.Empty;
            string shapeadjustmentvalue2 = string.Empty;
            try
            {
                // Adjustments index 2 controls the vertical correction and index 1 the horizontal
                // one. A shape without those adjustments falls back to "0", which leaves the
                // position unchanged.
                shapeadjustmentvalue1 = m_PPTShape.Adjustments[2].ToString();
                shapeadjustmentvalue2 = m_PPTShape.Adjustments[1].ToString();
            }
            catch
            {
                shapeadjustmentvalue1 = "0";
                shapeadjustmentvalue2 = "0";
            }


            // The image file name is built from the shape's name, so two shapes with the same name
            // in one images folder map to one path.
            string strPath = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";
            // CopyNSaveShape receives false as its third argument when either dimension is zero,
            // and true otherwise.
            if (m_PPTShape.Width == 0 || m_PPTShape.Height == 0)
            {
                CopyNSaveShape(strPath, false, false);
            }
            else
            {
                CopyNSaveShape(strPath, false, true);
            }

            string strTop = m_PPTShape.Top.ToString();
            string strLeft = m_PPTShape.Left.ToString();
            string strHeight = m_PPTShape.Height.ToString();
            string strWidth = m_PPTShape.Width.ToString();

            System.Drawing.Image img;
            // The saved image is read back only to get its real width and height, then disposed at
            // once so the file is not kept open.
            img = System.Drawing.Image.FromFile(strPath);

            string strActualHeight = img.Height.ToString();
            string strActualWidth = img.Width.ToString();
            img.Dispose();

            string newX = "";
            string newY = "";

            // A negative adjustment means the image is taller than the shape, so it is moved up by
            // the extra height. For example, top 100, shape height 50 and image height 80 give a
            // top of 70. The width check below works the same way for left.
            if (System.Convert.ToDouble(shapeadjustmentvalue1) < 0)
            {
                double dblHeightOfImage = System.Convert.ToDouble(strActualHeight) - System.Convert.ToDouble(strHeight);
                newY = System.Convert.ToString(System.Convert.ToDouble(strTop) - dblHeightOfImage);
            }
            else
            {
                newY = strTop;
            }

            if (System.Convert.ToDouble(shapeadjustmentvalue2) < 0)
            {
                double dblWidthOfImage = System.Convert.ToDouble(strActualWidth) - System.Convert.ToDouble(strWidth);
                newX = System.Convert.ToString(System.Convert.ToDouble(strLeft) - dblWidthOfImage);
            }
            else
            {
                newX = strLeft;
            }

            m_XmlWriter.WriteAttributeString("left", newX);
            m_XmlWriter.WriteAttributeString("top", newY);
            m_XmlWriter.WriteAttributeString("width", strActualWidth);
            m_XmlWriter.WriteAttributeString("height", strActualHeight);


            // When boolIsEmf is set, the path points to an .emf file with the same base name
            // instead of the PNG.
            if (boolIsEmf == true)
            {
                m_XmlWriter.WriteElementString("path", m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf");
            }
            else
            {
                m_XmlWriter.WriteElementString("path", strPath);
            }
            // This call carries the shape id with a fixed -110 in place of a paragraph number,
            // separate from the per-line calls above.
            ShapeSequences(m_PPTShape.Id, true, -110);
            #endregion

            // The first close ends "textbackground" and the second ends the "type" element opened
            // at the start.
            m_XmlWriter.WriteEndElement();

            m_XmlWriter.WriteEndElement();
        }

        //Extracts original hyperlink addresses into a datatable.
        private DataTable GetHyperLinkPosition(PowerPoint.Slide objSlide)
        {
            // Builds one row for each hyperlink found in each text shape, giving its position in
            // the shape text, its length and its sentence number. All columns are strings.
            DataTable tblHlinks = new DataTable();

            tblHlinks.Columns.Add("hLinkIndex", typeof(string));
            tblHlinks.Columns.Add("displayText", typeof(string));
            tblHlinks.Columns.Add("address", typeof(string));
            tblHlinks.Columns.Add("sentenseNumber", typeof(string));
            tblHlinks.Columns.Add("hlinkLocation", typeof(string));
            tblHlinks.Columns.Add("hlinkLength", typeof(string));
            tblHlinks.Columns.Add("slideId", typeof(string));
            tblHlinks.Columns.Add("slideIndex", typeof(string));
            tblHlinks.Columns.Add("shapeId", typeof(string));
            tblHlinks.Columns.Add("shapeName", typeof(string));
            tblHlinks.Columns.Add("textRangeText", typeof(string));

            // Slide hyperlinks belong to the whole slide, so each one is tested against every
            // shape that has text. Links that are not found in a shape give no row for it.
            foreach (PowerPoint.Shape objShape in objSlide.Shapes)
            {
                try
                {
                    if ((objShape.HasTextFrame == MsoTriState.msoTrue) && (objShape.TextFrame.TextRange.Length > 0))
                    {
                        DataTable tblShapeSentences = new DataTable();

                        // The sentence table is built only when the slide has links. Otherwise it
                        // stays empty and the loop below never runs.
                        if (objSlide.Hyperlinks.Count > 0)
                        {
                            tblShapeSentences = funcGetShapeSentences(objShape);
                        }

                        for (int hlinkIndex = 1; hlinkIndex <= objSlide.Hyperlinks.Count; hlinkIndex++)
                        {
                            // The display text is kept so it can be restored after the search
                            // below.
                            string disTxt = objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay;

                            string txt = GenerateNumber(objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay.Length);
                            // The link text is swapped for a generated string of the same length.
                            // Finding that string in the shape text locates this link even when
                            // the same words appear elsewhere. The original text is then put back.
                            objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay = objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay.Replace(objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay, txt);

                            string hLinkLocation = objShape.TextFrame.TextRange.Text.IndexOf(txt).ToString();
                            objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay = objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay.Replace(objSlide.Hyperlinks.Item(hlinkIndex).TextToDisplay, disTxt);


                            // An index of -1 means this link is not in this shape's text, so no
                            // row is added.
                            if (hLinkLocation == "-1")
                            {
                                continue;
                            }

                            DataRow dr = tblHlinks.NewRow();
                            dr["hLinkIndex"] = hlinkIndex;
                            dr["displayText"] = disTxt;
                            dr["address"] = objSlide.Hyperlinks.Item(hlinkIndex).Address;
                            dr["hlinkLocation"] = hLinkLocation;
                            dr["hlinkLength"] = disTxt.Length;
                            dr["slideId"] = objSlide.SlideID;
                            dr["slideIndex"] = objSlide.SlideIndex;
                            dr["shapeId"] = objShape.Id;
                            dr["shapeName"] = objShape.Name;
                            dr["textRangeText"] = objShape.TextFrame.TextRange.Text;

                            // Sentences are scanned from last to first until the link start passes
                            // a sentence's ending index. For example, with ends 20, 45 and 80,
                            // location 30 fails at row 0 and gets sentence 2, while location 10
                            // reaches row 0 and gets sentence 1.
                            if (tblShapeSentences.Rows.Count > 1)
                            {
                                bool boolSentenceFound = true;
                                for (int kk = tblShapeSentences.Rows.Count - 1; kk >= 0; kk--)
                                {
                                    if (boolSentenceFound == true)
                                    {
                                        if (Convert.ToInt32(hLinkLocation) <= Convert.ToInt32(tblShapeSentences.Rows[kk]["sentenceEndingIndex"].ToString()))
                                        {
                                            if (kk == 0)
                                            {
                                                dr["sentenseNumber"] = (kk + 1);
                                                boolSentenceFound = false;
                                            }

                                        }
                                        else
                                        {
                                            dr["sentenseNumber"] = (kk + 2);
                                            boolSentenceFound = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A shape with one sentence row or fewer puts every link in
                                // sentence 1.
                                dr["sentenseNumber"] = 1;
                            }

                            tblHlinks.Rows.Add(dr);
                        }
                    }
                }
                catch (Exception ex3)
                {
                    // A failure in one shape is ignored and the loop moves to the next shape. Rows
                    // already added for that shape remain in the table.
                    string st = ex3.ToString();
                }
            }

            return tblHlinks;
        }

        /// <summary>
        /// Writes a complete "type" element for an image shape whose GIF has already been exported
        /// to gifPath, using the same geometry attributes as the text path.
        /// </summary>
        private void ProcessImage(string gifPath)
        {
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "image");
            m_XmlWriter.WriteAttributeString("imagetype", "gif");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());

            // Unlike the text path, transparency is read here whether or not the fill is visible.
            int TransPercent = (int)(m_PPTShape.Fill.Transparency * 100);
            m_XmlWriter.WriteAttributeString("transparency", TransPercent.ToString());
            m_XmlWriter.WriteAttributeString("shapetype", m_PPTShape.AutoShapeType.ToString());

            float fleshapeRotation;
            try
            {
                fleshapeRotation = 0;
                // As in the text path, the angle is recorded and the live shape's rotation is set
                // to 0. If setting it fails, 0 is recorded. If reading fails, the attribute is
                // left off.
                fleshapeRotation = m_PPTShape.Rotation;
                //work around to not get problem in flash for rotation of 360
                try
                {
                    m_PPTShape.Rotation = 0;
                }
                catch
                {
                    fleshapeRotation = 0;
                }
                m_XmlWriter.WriteAttributeString("rotation", fleshapeRotation.ToString());
            }
            catch (Exception) { }
                
            m_XmlWriter.WriteElementString("path", gifPath);

            // The sequence call passes false and 0 here, where the text path passes true with a
            // paragraph number.
            ShapeSequences(m_PPTShape.Id, false, 0);
            ProcessActionsettings();

            // This closes the "type" element after action settings are written inside it.
            m_XmlWriter.WriteEndElement();
        }
        #endregion
    }
}
