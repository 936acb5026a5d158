/*
 * Converts the shape held in m_PPTShape into XML on the shared m_XmlWriter, with one routine for
 * each kind of shape: callout text, pictures or word art, plain images, Flash movies, and
 * animation settings. Each routine except ProcessAnimation and DeleteHtml opens a "type" element
 * and closes it before it returns, so the caller must already have an enclosing element open. The
 * text routine walks paragraphs, then lines, then runs or characters, and writes position and
 * HTML-styled text for each piece. Several routines also change the live shape: they switch off
 * autosize or reset its rotation. ProcessSWFSearchMedia needs an HTML export of the presentation,
 * and DeleteHtml removes that export.
 */
using System;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using Office = Microsoft.Office.Core;
using System.Windows.Forms;


using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using OfficeCore = Microsoft.Office;
using System.Windows.Forms.VisualStyles;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{  public  partial class PPT2XMLConversion
    {
        /// <summary>
        /// Writes one "type" element named "text" for the current shape, with a "line" child for
        /// each non-blank line. Each line holds "linechar" children carrying positioned HTML
        /// fragments. DeleteText set to true writes the line geometry and bullet data but no
        /// linechar content. FromMaster set to true suppresses bullet output entirely.
        /// </summary>
        private void ProcessCalloutText(bool DeleteText,bool FromMaster)
        {
            //----------------------------
            // CALLOUT SHAPE
            //----------------------------
            PowerPoint.TextRange  objPpTextRng;
            PowerPoint.TextRange objChrTxtRng;
            PowerPoint.TextRange objPrTxtRng;
            PowerPoint.Font objFont;
            int BoundChars = 0;
            int BoundChars1 = 0;
            int ParaChars = 0;
            int NoofLines = 0;
            int PrNo = 0;
            int CharNo = 0;
            string strInsertText = "";
            string TextNoHtml;
            string strBulletHtml="";
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "text");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());

            // Transparency is written as a whole percentage, for example 0.25 becomes 25. It stays
            // 0 when the fill is hidden, because a hidden fill's transparency is not read at all.
            int trans = 0;
            if (m_PPTShape.Fill.Visible == Office.MsoTriState.msoTrue)
                trans = (int)(m_PPTShape.Fill.Transparency * 100);
            m_XmlWriter.WriteAttributeString("transparency", trans.ToString());
            
            // Some shapes throw when Rotation is read. In that case the attribute is simply left
            // off and export continues.
            try
            {
                m_XmlWriter.WriteAttributeString("rotation", m_PPTShape.Rotation.ToString());
            }
            catch (Exception er)
            {
               
            }
           
            string RGBText;

            // Fill colour and border are written as child elements only when the matching fill or
            // line is visible, so a missing element means "not visible" to the reader of the XML.
            if (m_PPTShape.Fill.Visible == Office.MsoTriState.msoTrue)
            {
                // search FILL COLOR
                RGBText = converttoRGB(m_PPTShape.Fill.ForeColor.RGB);
                m_XmlWriter.WriteElementString("fillcolor", RGBText);
            }

            // search BORDER

            if (m_PPTShape.Line.Visible == Office.MsoTriState.msoTrue)
            {
                m_XmlWriter.WriteStartElement("border");
                m_XmlWriter.WriteAttributeString("style", m_PPTShape.Line.Style.ToString());
                RGBText = converttoRGB(m_PPTShape.Line.ForeColor.RGB);
                m_XmlWriter.WriteAttributeString("color", RGBText);
                m_XmlWriter.WriteEndElement();
            }
            ParaChars = 0;
            bool boolNDAsave = false;
            // When search text is being gathered, this shape's whole text is appended to the
            // shared buffer with a space as separator. A failure here is logged and does not stop
            // the export.
            if (boolCompileSearchText)
            {
                try
                {
                    strTempSearchText = strTempSearchText + " " + m_PPTShape.TextFrame.TextRange.Text;
                }
                catch (Exception er)
                {
                    if (bLogFile)
                        writeLogFileObject.WriteLog(logFilePath, er.ToString(), "EC_4561");
                }
            }

            // This permanently changes the shape in the open presentation. It happens before any
            // line bounds below are read.
            m_PPTShape.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeNone;

            // The outer loop takes one paragraph per pass, starting at 1. It ends only when the
            // summed paragraph lengths exactly equal the length of the shape's full text.
            do
            {
                PrNo = PrNo + 1;
                BoundChars1 = 0;
                NoofLines = 0;
                // Paragraphs(PrNo, 1) returns a single paragraph range. The line loop below counts
                // its own characters against this range's text length.
                objChrTxtRng = m_PPTShape.TextFrame.TextRange.Paragraphs(PrNo, 1);
                do
                {
                    NoofLines = NoofLines + 1;
                    objPpTextRng = objChrTxtRng.Lines(NoofLines, 1);
                    string strText1 = objPpTextRng.Text;
                    strText1 = strText1.Trim();
                    int intAlter = 0;
                    // Lines that are empty or whitespace-only after trimming produce no XML at
                    // all.
                    if (strText1.Length > 0)
                    {
                        strInsertText = strText1;

                        strInsertText = "";
                        // Counts the runs in this line that have a nonzero baseline offset. It
                        // does this by taking runs one after another and subtracting each run's
                        // text length until no characters remain. For example, a 10-character line
                        // split into runs of 6 and 4 takes two passes.
                        BoundChars = objPpTextRng.Text.Length;

                        int NoofBaseLine = 0;
                        string TextNoHtml1;

                        NoofBaseLine = 0;
                        //---------------------
                        //ADD SPACE FOR LOOP
                        //---------------------
                        while (BoundChars > 0)
                        {
                            CharNo = CharNo + 1;
                            objPrTxtRng = objPpTextRng.Runs(CharNo, 1);
                            PowerPoint.Font objFontCheck;
                            objFontCheck = objPrTxtRng.Characters(1, 1).Font;
                            if (objFontCheck.BaselineOffset != 0) NoofBaseLine = NoofBaseLine + 1;

                            BoundChars = BoundChars - objPrTxtRng.Text.Length;
                        }
                        //-------------------------------
                        //GET NO OF BASELINE
                        //--------------------------------

                        string[] Left1 = new string[NoofBaseLine + 5];
                        string[] Top1 = new string[NoofBaseLine + 5];
                        string[] Width1 = new string[NoofBaseLine + 5];
                        string[] Height1 = new string[NoofBaseLine + 5];
                        string[] strText2 = new string[NoofBaseLine + 5];


                        //-------------------------------

                        BoundChars = objPpTextRng.Text.Length;
                        // The counters are reset so that the next line's run walk starts again at
                        // run 1.
                        NoofBaseLine = 0;
                        CharNo = 0;
                        int LineNo = 0;
                        string strText = "";
                        // The "line" element opened here stays open through the try block below.
                        // Every path through that block, including the catch, closes it.
                        m_XmlWriter.WriteStartElement("line");
                        // Both x positions are absolute on the slide. Each one is the ruler margin
                        // for this line's indent level plus the shape's left edge plus the text
                        // frame's inner left margin. For example, a margin of 36, a left edge of
                        // 100 and an inner margin of 7.2 give 143.2. "leftbullet" uses the
                        // first-line margin instead.
                        m_XmlWriter.WriteAttributeString("left", Convert.ToString(m_PPTShape.TextFrame.Ruler.Levels.Item(objPpTextRng.IndentLevel).LeftMargin + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft));
                        m_XmlWriter.WriteAttributeString("leftbullet", Convert.ToString(m_PPTShape.TextFrame.Ruler.Levels.Item(objPpTextRng.IndentLevel).FirstMargin + m_PPTShape.Left + m_PPTShape.TextFrame.MarginLeft));
                        m_XmlWriter.WriteAttributeString("top", objPpTextRng.BoundTop.ToString());
                        m_XmlWriter.WriteAttributeString("height", objPpTextRng.BoundHeight.ToString());
                        m_XmlWriter.WriteAttributeString("width", objPpTextRng.BoundWidth.ToString());
                        m_XmlWriter.WriteAttributeString("indent", objPpTextRng.IndentLevel.ToString());
                        
                        string T1 = m_PPTShape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString();
                       
                        // The alignment is read from the shape's whole text range, not from this
                        // line. The first seven characters of the enum name are cut off, so
                        // "ppAlignCenter" is written as "Center".
                        m_XmlWriter.WriteAttributeString("allign", m_PPTShape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString().Substring(7));


                        m_XmlWriter.WriteAttributeString("leftmargin", m_PPTShape.TextFrame.MarginLeft.ToString());
                        m_XmlWriter.WriteAttributeString("rightmargin", m_PPTShape.TextFrame.MarginRight.ToString());

                        // Characters(0, 1) gives the x position where the line's first character
                        // starts.
                        m_XmlWriter.WriteAttributeString("charleft", objPpTextRng.Characters(0, 1).BoundLeft.ToString());

                        // The font name comes from the whole text range. Per-run fonts are written
                        // later inside each linechar fragment.
                        m_XmlWriter.WriteAttributeString("font", m_PPTShape.TextFrame.TextRange.Font.Name);


                        // CHECK FOR BULLET IN PARAGRPAH

                        if (objPpTextRng.ParagraphFormat.Bullet.Visible == Office.MsoTriState.msoTrue && !FromMaster)
                        {
                            // Bullet data goes only on a paragraph's first line. Later lines of a
                            // bulleted paragraph get no "bullet" attribute at all, while lines
                            // without a visible bullet, or from the master, get "F".
                            if (NoofLines == 1)
                            {
                                m_XmlWriter.WriteAttributeString("bullet", "T");
                                try
                                {
                                    // The size of the line's first character is taken as the
                                    // bullet's size. If it cannot be measured, both attributes are
                                    // left off.
                                    m_XmlWriter.WriteAttributeString("bulletheight", objPpTextRng.Runs(1, 1).Characters(1, 1).BoundHeight.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletwidth", objPpTextRng.Runs(1, 1).Characters(1, 1).BoundWidth.ToString());
                                }
                                catch (Exception er)
                                {

                                }
                                string bulletFontName;
                                string bulletFontSize;
                                string bulletColor;
                                // When the bullet uses the text font, its face and size come from
                                // the line's first character. Otherwise they come from the
                                // bullet's own font settings. Colour is chosen the same way below.
                                if (objPpTextRng.ParagraphFormat.Bullet.UseTextFont == Office.MsoTriState.msoTrue)
                                {
                                    objFont = objPpTextRng.Runs(1, 1).Characters(1, 1).Font;
                                    m_XmlWriter.WriteAttributeString("bulletfont", objFont.Name.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletsize", objFont.Size.ToString());
                                    bulletFontName = objFont.Name.ToString();
                                    bulletFontSize = objFont.Size.ToString();
                                }
                                else
                                {
                                    m_XmlWriter.WriteAttributeString("bulletfont", objPpTextRng.ParagraphFormat.Bullet.Font.Name.ToString());
                                    m_XmlWriter.WriteAttributeString("bulletsize", objPpTextRng.ParagraphFormat.Bullet.Font.Size.ToString());

                                    bulletFontName = objPpTextRng.ParagraphFormat.Bullet.Font.Name.ToString();
                                    bulletFontSize = objPpTextRng.ParagraphFormat.Bullet.Font.Size.ToString();
                                }
                                if (objPpTextRng.ParagraphFormat.Bullet.UseTextColor == Office.MsoTriState.msoTrue)
                                {
                                    objFont = objPpTextRng.Runs(1, 1).Characters(1, 1).Font;
                                    m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB(objFont.Color.RGB));
                                    bulletColor = converttoRGB(objFont.Color.RGB);
                                }
                                else
                                {
                                    m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB(objPpTextRng.ParagraphFormat.Bullet.Font.Color.RGB));
                                    bulletColor = converttoRGB(objPpTextRng.ParagraphFormat.Bullet.Font.Color.RGB);
                                }

                                // The converted colour string is read as three 3-digit groups in
                                // red, green, blue order. For example "255000128" gives Color(255,
                                // 0, 128), which ToHtml then turns into an HTML colour for the
                                // font tag.
                                Color myColor = Color.FromArgb(Convert.ToInt32(bulletColor.Substring(0, 3)), Convert.ToInt32(bulletColor.Substring(3, 3)), Convert.ToInt32(bulletColor.Substring(6, 3)));
                                bulletColor = ToHtml(myColor);
                                strBulletHtml="";


                                // Numbered bullets leave the face out of the opening font tag,
                                // while symbol bullets keep it.
                                if (objPpTextRng.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                {

                                    strBulletHtml = "<font size='" + bulletFontSize + "' color='" + bulletColor + "'>";
                                }
                                else
                                {
                                    strBulletHtml = "<font face='" + bulletFontName + "' size='" + bulletFontSize + "' color='" + bulletColor + "'>";
                                }

                                m_XmlWriter.WriteAttributeString("bullethtmltext", strBulletHtml);

                                m_XmlWriter.WriteAttributeString("bulletchar", objPpTextRng.ParagraphFormat.Bullet.Character.ToString());
                                m_XmlWriter.WriteAttributeString("textpercentage", objPpTextRng.ParagraphFormat.Bullet.RelativeSize.ToString());
                               
                              
                                //-------------------
                                //CONVERT NUMBER
                                //--------------------

                                
                                try
                                {
                                    // For numbered bullets, the display form of the number comes
                                    // from the conversion library, using the bullet style and
                                    // number. If that form is blank after trimming, the raw number
                                    // is written instead.
                                    PPT2XMLconvertionLibrary ppt2XMLCoversionObj = new PPT2XMLconvertionLibrary();
                                   
                                    if (objPpTextRng.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    {

                                        string bulletNumber;
                                       
                                         bulletNumber = ppt2XMLCoversionObj.ConvertBulletTextforDisplay(objPpTextRng.ParagraphFormat.Bullet.Style.ToString(), objPpTextRng.ParagraphFormat.Bullet.Number.ToString());
                                         if (bulletNumber.Trim().Length > 0)
                                             m_XmlWriter.WriteAttributeString("bulletnumber",bulletNumber);
                                         else
                                             m_XmlWriter.WriteAttributeString("bulletnumber", objPpTextRng.ParagraphFormat.Bullet.Number.ToString());

                                        m_XmlWriter.WriteAttributeString("startvalue", objPpTextRng.ParagraphFormat.Bullet.StartValue.ToString());
                                        m_XmlWriter.WriteAttributeString("style", objPpTextRng.ParagraphFormat.Bullet.Style.ToString());

                                        ppt2XMLCoversionObj.ConvertBulletTextforDisplay(objPpTextRng.ParagraphFormat.Bullet.Style.ToString(), objPpTextRng.ParagraphFormat.Bullet.Number.ToString());
                                    }
                                    else
                                    {
                                        // Bullets that are not numbered, and any exception while
                                        // reading the numbering, both write "none" for number,
                                        // start value and style. The reader therefore always finds
                                        // these three attributes once a bullet is marked "T" and
                                        // the earlier writes succeed.
                                        m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                        m_XmlWriter.WriteAttributeString("startvalue", "none");
                                        m_XmlWriter.WriteAttributeString("style", "none");

                                    }
                                }
                                catch (Exception er)
                                {
                                    m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                    m_XmlWriter.WriteAttributeString("startvalue", "none");
                                    m_XmlWriter.WriteAttributeString("style", "none");

                                }
                            }
                        }
                        else
                            m_XmlWriter.WriteAttributeString("bullet", "F");
                        bool Chkingtext = false;
                        bool lineCharOpen = false;

                        NoofBaseLine = 0;
                        IncLeft = 0;

                        try
                        {
                            if (!DeleteText)
                            {
                                // This is called while the line element is still open, so anything
                                // it writes lands inside this line.
                                ShapeSequences(m_PPTShape.Id, true, PrNo);
                                int TotNoofTabstops;
                                try
                                {
                                    // If the ruler's tab stops cannot be read, the count is
                                    // treated as zero, which selects the run-based path unless the
                                    // line mixes sub- or superscript.
                                    TotNoofTabstops = m_PPTShape.TextFrame.Ruler.TabStops.Count;
                                }
                                catch (Exception er)
                                {
                                    TotNoofTabstops = 0;
                                }
                                // The line is exported one character at a time when it mixes
                                // subscript or superscript, or when the ruler has any tab stops.
                                // Otherwise it is exported one run at a time. Lines(1, 1) of a
                                // single-line range is that same line.
                                if ((objPpTextRng.Lines(1, 1).Font.Subscript == Office.MsoTriState.msoTriStateMixed) || (objPpTextRng.Lines(1, 1).Font.Superscript == Office.MsoTriState.msoTriStateMixed) || (TotNoofTabstops > 0))
                                {
                                    // SUBSCRIPT CALLOUT
                                    for (int i = 1; i <= objPpTextRng.Lines(1, 1).Text.Length; i++)
                                    {
                                        // Each character becomes its own linechar holding its own
                                        // font, colour and bounds, so every glyph can be placed
                                        // separately.
                                        objFont = objPpTextRng.Lines(1, 1).Characters(i, 1).Font;
                                        RGBText = converttoRGB(objFont.Color.RGB);

                                        Color myColor = Color.FromArgb(Convert.ToInt32(RGBText.Substring(0, 3)), Convert.ToInt32(RGBText.Substring(3, 3)), Convert.ToInt32(RGBText.Substring(6, 3)));
                                        RGBText = ToHtml(myColor);
                                        string FinalText = "";
                                        string TopPos = "";
                                        // A normal character uses its own top and full font size.
                                        // Bold, italic and underline tags are nested and closed in
                                        // reverse order to keep the HTML well formed.
                                        if (objPpTextRng.Lines(1, 1).Characters(i, 1).Font.BaselineOffset == 0)
                                        {
                                            TopPos = objPpTextRng.Lines(1, 1).Characters(i, 1).BoundTop.ToString();

                                            FinalText = " <font face='" + objFont.Name + "' size='" + objFont.Size + "' color='" + RGBText + "'>";
                                            if (objFont.Bold == Office.MsoTriState.msoTrue) FinalText = FinalText + "<b>";
                                            if (objFont.Italic == Office.MsoTriState.msoTrue) FinalText = FinalText + "<i>";
                                            if (objFont.Underline == Office.MsoTriState.msoTrue) FinalText = FinalText + "<U>";
                                            // Spaces become &nbsp; so that a fragment made only of
                                            // spaces is not collapsed when the HTML is rendered.
                                            FinalText = FinalText + objPpTextRng.Lines(1, 1).Characters(i, 1).Text.Replace(" ", "&nbsp;");
                                            if (objFont.Underline == Office.MsoTriState.msoTrue) FinalText = FinalText + "</U>";
                                            if (objFont.Italic == Office.MsoTriState.msoTrue) FinalText = FinalText + "</i>";
                                            if (objFont.Bold == Office.MsoTriState.msoTrue) FinalText = FinalText + "</b>";
                                            FinalText = FinalText + "</font>";
                                        }
                                        else
                                        {
                                            // A raised or lowered character is placed by shifting
                                            // up from the line top by half of height times offset.
                                            // For a line top of 100, a height of 20 and an offset
                                            // of 0.3, that gives 97. A negative offset also adds
                                            // 10, so an offset of -0.25 gives 100 + 2.5 + 10 =
                                            // 112.5.
                                            if (objPpTextRng.Lines(1, 1).Characters(i, 1).Font.BaselineOffset > 0)
                                                TopPos = (objPpTextRng.Lines(1, 1).BoundTop - (objPpTextRng.Lines(1, 1).BoundHeight * objFont.BaselineOffset / 2)).ToString();
                                            else
                                                TopPos = (objPpTextRng.Lines(1, 1).BoundTop - (objPpTextRng.Lines(1, 1).BoundHeight * objFont.BaselineOffset / 2) + 10).ToString();

                                            // Raised and lowered characters are drawn at 70% of
                                            // the font size, for example 20 becomes 14, and carry
                                            // no bold, italic or underline tags.
                                            FinalText = " <font face='" + objFont.Name + "' size='" + (objFont.Size * 70 / 100) + "' color='" + RGBText + "'>" + objPpTextRng.Lines(1, 1).Characters(i, 1).Text.Replace(" ", "&nbsp;") + "</font>";
                                        }
                                        m_XmlWriter.WriteStartElement("linechar");
                                        // The flag tells the catch block whether a linechar must
                                        // be closed before the line element.
                                        lineCharOpen = true;
                                        m_XmlWriter.WriteAttributeString("left", objPpTextRng.Lines(1, 1).Characters(i, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", TopPos);

                                        m_XmlWriter.WriteAttributeString("height", objPpTextRng.Lines(1, 1).Characters(i, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", objPpTextRng.Lines(1, 1).Characters(i, 1).BoundWidth.ToString());
                                        m_XmlWriter.WriteElementString("text", FinalText);
                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;
                                    }
                                    m_XmlWriter.WriteEndElement();
                                }
                                else
                                {
                                   // NORMAL CALLOUT
                                    int rNo = 0;
                                    // Walks the line run by run, subtracting each run's length
                                    // from the line's length until none is left. Each run becomes
                                    // one linechar at the run's own bounds.
                                    int TotChar = objPpTextRng.Lines(1, 1).Text.Length;
                                    while (TotChar > 0)
                                    {
                                        rNo++;
                                        string strtxt = objPpTextRng.Lines(1, 1).Runs(rNo, 1).Text;
                                        TotChar = TotChar - strtxt.Length;
                                        objFont = objPpTextRng.Lines(1, 1).Runs(rNo, 1).Font;
                                        RGBText = converttoRGB(objFont.Color.RGB);

                                        Color myColor = Color.FromArgb(Convert.ToInt32(RGBText.Substring(0, 3)), Convert.ToInt32(RGBText.Substring(3, 3)), Convert.ToInt32(RGBText.Substring(6, 3)));
                                        RGBText = ToHtml(myColor);
                                        string FinalText = "";
                                        string TopPos = "";
                                        TopPos = objPpTextRng.Lines(1, 1).Runs(rNo, 1).BoundTop.ToString();
                                        FinalText = " <font face='" + objFont.Name + "' size='" + objFont.Size + "' color='" + RGBText + "'>";
                                            if (objFont.Bold == Office.MsoTriState.msoTrue) FinalText = FinalText + "<b>";
                                            if (objFont.Italic == Office.MsoTriState.msoTrue) FinalText = FinalText + "<i>";
                                            if (objFont.Underline == Office.MsoTriState.msoTrue) FinalText = FinalText + "<U>";                                   
                                        FinalText = FinalText + strtxt.Replace(" ", "&nbsp;");
                                            if (objFont.Underline == Office.MsoTriState.msoTrue) FinalText = FinalText + "</U>";
                                            if (objFont.Italic == Office.MsoTriState.msoTrue) FinalText = FinalText + "</i>";
                                            if (objFont.Bold == Office.MsoTriState.msoTrue) FinalText = FinalText + "</b>";
                                        FinalText = FinalText + "</font>";

                                        m_XmlWriter.WriteStartElement("linechar");
                                        lineCharOpen = true;
                                        m_XmlWriter.WriteAttributeString("left", objPpTextRng.Lines(1, 1).Runs(rNo, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", TopPos);
                                        m_XmlWriter.WriteAttributeString("height", objPpTextRng.Lines(1, 1).Runs(rNo, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", objPpTextRng.Lines(1, 1).Runs(rNo, 1).BoundWidth.ToString());
                                        m_XmlWriter.WriteElementString("text", FinalText);
                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;

                                    }
                                    m_XmlWriter.WriteEndElement();

                                }
                            }
                            else
                                m_XmlWriter.WriteEndElement();
                            
                        }
                        catch (Exception er)
                        {
                            // If this line fails, any open linechar is closed and then the line is
                            // closed, so the XML stays nested. The error is logged and processing
                            // moves on to the next line.
                            string Err1;
                            Err1 = er.ToString();
                            if (lineCharOpen)
                                m_XmlWriter.WriteEndElement();
                            m_XmlWriter.WriteEndElement();
                            if (bLogFile)
                                writeLogFileObject.WriteLog(logFilePath, Err1, "EC_4561");
                        }


                        //----------------------------
                        //ADD EXTRA BULLET IF ANYY
                        //----------------------------


                        if (Chkingtext)
                        {
                            for (int t = 0; t < NoofBaseLine; t++)
                            {
                                if (!Left1[t].Equals(""))
                                {
                                    m_XmlWriter.WriteStartElement("line");
                                    m_XmlWriter.WriteAttributeString("left", Left1[t]);
                                    m_XmlWriter.WriteAttributeString("top", Top1[t]);

                                    m_XmlWriter.WriteAttributeString("height", Height1[t]);
                                    m_XmlWriter.WriteAttributeString("width", Width1[t]);
                                    m_XmlWriter.WriteElementString("text", strText2[t]);
                                    ShapeSequences(m_PPTShape.Id, true, PrNo);

                                    m_XmlWriter.WriteEndElement();
                                }
                            }
                        }
                    }

                    // Blank lines also add their length here; without that, the inner loop's exit
                    // condition could not be met.
                    BoundChars1 = BoundChars1 + objPpTextRng.Text.Length;
                } while (!(BoundChars1 == objChrTxtRng.Text.Length));

                ParaChars = ParaChars + objChrTxtRng.Text.Length;
                // Runs once per paragraph, after all of that paragraph's lines have been written.
                ProcessActionsettings();

            } while (!(ParaChars == m_PPTShape.TextFrame.TextRange.Text.Length));


            // Closes the "type" element opened at the start of the method.
            m_XmlWriter.WriteEndElement();

        }
        /// <summary>
        /// Writes an "image" element for a picture or word-art shape. The rotation is saved and the
        /// shape is set upright before it is exported to a PNG file. Width and height come from the
        /// pixel size of the saved file, not from the shape's point size.
        /// </summary>
        private void ProcessImageWordArt()
        {
            string FileName ="";
            //----------------------------
            // IMAGE OR WORD ART SHAPE
            //----------------------------
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "image");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());

            // ADD TRANSPARENCY
            int trans = (int)(m_PPTShape.Fill.Transparency * 100);
            m_XmlWriter.WriteAttributeString("transparency", trans.ToString());
            string sRotation;

            // If the shape cannot be set upright, the rotation is recorded as "0". If Rotation
            // cannot even be read, no rotation attribute is written.
            try
            {
                // GET ROTATION
                sRotation = m_PPTShape.Rotation.ToString();

                // RESET ROTATION
                try
                {
                    m_PPTShape.Rotation = 0;
                }
                catch
                {
                    sRotation = "0";
                }

                m_XmlWriter.WriteAttributeString("rotation", sRotation);


            }
            catch (Exception er)
            {
                
            }


            // COPY PICS
            FileName = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";
              // CHECK FOR Wmf or Emf in FILE
             
            if ((m_PPTShape.Width == 0) || m_PPTShape.Height == 0)
            CopyNSaveShape(FileName , true, false);
            else
             CopyNSaveShape(FileName, true, true);
               // Process Image Height if Emf Insertion
            System.Drawing.Image MyImage = System.Drawing.Image.FromFile(FileName);
            m_XmlWriter.WriteAttributeString("width", MyImage.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", MyImage.Height.ToString());
            // boolIsEmf is state shared with the copy routine. When it is set, the path points to
            // an .emf file with the same base name instead of the PNG.
            if(boolIsEmf)
            m_XmlWriter.WriteElementString("path", m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf");
            else
             m_XmlWriter.WriteElementString("path", FileName);

            ShapeSequences(m_PPTShape.Id, false, 0);

            ProcessActionsettings();
            m_XmlWriter.WriteEndElement();

           
            // Releases the image loaded from the saved PNG file.
            MyImage.Dispose();
        }
        /// <summary>
        /// Writes an "image" element for a picture shape. Unlike ProcessImageWordArt, it uses the
        /// shape's own size in points, and the file extension comes back from CopyNSaveImageShape.
        /// </summary>
        private void ProcessImage()
        {
            string FileName = "";
            //----------------------------
            // IMAGE OR WORD ART SHAPE
            //----------------------------
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "image");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
          
            // ADD TRANSPARENCY
            int trans = (int)(m_PPTShape.Fill.Transparency * 100);
            m_XmlWriter.WriteAttributeString("transparency", trans.ToString());
            // The auto-shape type is written by its enum name. When that name is "msoShapeMixed",
            // "imagesizing" is also set to false; for other types the attribute is left off.
            m_XmlWriter.WriteAttributeString("shapetype", m_PPTShape.AutoShapeType.ToString());
            if (m_PPTShape.AutoShapeType.ToString() == "msoShapeMixed")
                m_XmlWriter.WriteAttributeString("imagesizing", "false");
            
            float sRotation;

            // Rotation is saved, and then the shape is set upright. If the reset fails, 0 is
            // recorded. If the read fails, no attribute is written.
            try
            {
                sRotation = 0;
                // GET ROTATION
                sRotation = m_PPTShape.Rotation;

                // RESET ROTATION
                try
                {
                    m_PPTShape.Rotation = 0;
                }
                catch
                {
                    sRotation = 0;
                }

                m_XmlWriter.WriteAttributeString("rotation", sRotation.ToString());


            }
            catch (Exception er)
            {

            }
            string ImgExt = ".png";
            FileName = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ImgExt;
            // The copy routine reports the extension it actually used, and the path is rebuilt
            // from it. For example, a shape named "Pic1" becomes "img" + "Pic1" + that extension
            // inside the picture folder.
            CopyNSaveImageShape(FileName, out ImgExt);

            FileName = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ImgExt;

            // When boolIsEmf is set, the .emf path is written instead of the file just built.
            if (boolIsEmf)
                m_XmlWriter.WriteElementString("path", m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf");
            else
                m_XmlWriter.WriteElementString("path", FileName);

            ShapeSequences(m_PPTShape.Id, false, 0);
            ProcessActionsettings();
            m_XmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Writes an "animation" element describing the current shape's animation settings. It is
        /// written inside whatever element is open when it is called.
        /// </summary>
        private void ProcessAnimation()
        {

            // WRITE ANIMATION SETTINGS 

            m_XmlWriter.WriteStartElement("animation");

            m_XmlWriter.WriteAttributeString("advancemode", m_PPTShape.AnimationSettings.AdvanceMode.ToString());

            // The advance time in seconds is converted to milliseconds through a string round
            // trip, so 2.5 becomes 2500.
            m_XmlWriter.WriteAttributeString("advancetime", Convert.ToString(Convert.ToDouble(m_PPTShape.AnimationSettings.AdvanceTime.ToString()) * 1000));

            m_XmlWriter.WriteAttributeString("aftereffect", m_PPTShape.AnimationSettings.AfterEffect.ToString());


            // Both tri-state flags are written as "T" only when they are exactly msoTrue. Any
            // other state, including mixed, becomes "F".
            if (m_PPTShape.AnimationSettings.Animate == Office.MsoTriState.msoTrue)
                m_XmlWriter.WriteAttributeString("animate", "T");
            else
                m_XmlWriter.WriteAttributeString("animate", "F");

            if (m_PPTShape.AnimationSettings.AnimateBackground == Office.MsoTriState.msoTrue)
                m_XmlWriter.WriteAttributeString("animatebackground", "T");
            else
                m_XmlWriter.WriteAttributeString("animatebackground", "F");

            // The entry effect is written as its enum name.
            m_XmlWriter.WriteElementString("name", m_PPTShape.AnimationSettings.EntryEffect.ToString());

           


            m_XmlWriter.WriteEndElement();


        }
        /// <summary>
        /// Removes the HTML export, both its folder and its main file, but only when the main file
        /// exists. Any failure is swallowed, so a missing folder or a locked file is not reported.
        /// </summary>
        private void DeleteHtml()
        {
            try
            {
                string FileName = "";
                FileName = PPTHtmlName;
                if (System.IO.File.Exists(FileName))
                {
                    System.IO.Directory.Delete(m_PPT2XMLFolderPath + "\\"+ strSaveAsHTMLFolderName, true);
                    System.IO.File.Delete(FileName);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Writes a "flashmovie" element for the current shape. It first makes sure an HTML export
        /// of the whole presentation exists, then loads this slide's page from it into sSlideHTML.
        /// </summary>
        private void ProcessSWFSearchMedia()
        {

            string Temp = "";
            // The export is made once and reused by later calls until DeleteHtml removes it.
            if (!File.Exists(PPTHtmlName))
                m_PPTPresentation.SaveAs(PPTHtmlName, PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);
            sSlideHTML = OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "flashmovie");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());


            // Intialize Loop/Play
            m_CtrMedia = m_CtrMedia + 1;
            string PlayAuto = "";
            string Loop = "";
            bool BoolEmb = false;
            string strSwfPath="";
            // CHECK FOR Embed or Not
            Temp = CopyNSaveSWF(BoolEmb, m_PPTShape.Id, "flash",out PlayAuto , out Loop, out strSwfPath);
            // Only the file name after the last backslash is kept, so "folder\movie.swf" becomes
            // "movie.swf". The full source path is written separately as "flashorgpath".
            Temp = Temp.Substring(Temp.LastIndexOf("\\") +1);
            m_XmlWriter.WriteElementString("embedded", "F");
           m_XmlWriter.WriteElementString("flashorgpath", strSwfPath);

            m_XmlWriter.WriteElementString("flashpath", Temp);
           
            m_XmlWriter.WriteElementString("play", PlayAuto);
            m_XmlWriter.WriteElementString("loop", Loop);
            m_XmlWriter.WriteEndElement();


        }

    }
}
