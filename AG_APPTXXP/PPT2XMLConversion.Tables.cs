/*
 * Converts PowerPoint table, text-effect and callout shapes held in m_PPTShape into XML written
 * through m_XmlWriter, together with image files of the shapes. ProcessTable walks every row and
 * each row's cells, and calls ProcessTableCell for each one. ProcessTableCell writes a col element
 * with the cell's bounds, fill and one line element per non-blank text line, split into linechar
 * pieces that carry HTML-style font markup, and then deletes the cell's text. Text effects and
 * callouts are captured as images through CopyNSaveShape, and callouts emit their text first. Each
 * method reads m_PPTShape and m_XmlWriter, so both must be set before it is called, and each calls
 * ShapeSequences for the shape near its end.
 */
using System;
using Microsoft.Office.Core;
using System.Drawing;
using System.Diagnostics;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.PowerPoint;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    /// <summary>
    /// Consists of methods handling creation of XML files for PowerPoint Objects.
    /// </summary>
    public partial class PPT2XMLConversion
    {
        #region "TABLES"
        /// <summary>
        /// Writes one col element for the cell at the given 1-based row and column of
        /// m_PPTShape.Table. The caller must already have opened the enclosing row element. The
        /// element is closed at the end even if reading the cell fails partway, because the outer
        /// catch only logs the error.
        /// </summary>
        private void ProcessTableCell(int Row, int Col)
        {
            // Row and Col are passed straight to Table.Cell, so they use PowerPoint's 1-based
            // indexing, matching the loops in ProcessTable.
            PowerPoint.Cell ppCell = m_PPTShape.Table.Cell(Row, Col);
            
            PowerPoint.Shape CellShape = ppCell.Shape;
            
            PowerPoint.TextRange CurrRange;
            
            PowerPoint.TextRange TmpRange;
            
            // j counts paragraphs, i counts lines within the current paragraph, and k sums the
            // lengths of the lines already visited in that paragraph. These are the loop counters
            // and stopping totals for the two do-while loops below.
            int i = 0;
            int j = 0;
            int k = 0;
            // FillColor and testString are reused below. FillColor first holds the cell colour,
            // then the bullet font name, then each piece's HTML colour. testString holds the
            // bullet font size and later the formatted bullet number.
            string FillColor = "";
            string s;
            string testString = "";
            float fLeft;
            float fTop;
            float fWidth;
            float fHeight;


            m_XmlWriter.WriteStartElement("col");
            m_XmlWriter.WriteAttributeString("index", Col.ToString());

            fLeft = CellShape.Left;
            fTop = CellShape.Top;
            fWidth = CellShape.Width;
            fHeight = CellShape.Height;
            m_XmlWriter.WriteAttributeString("left", fLeft.ToString());
            m_XmlWriter.WriteAttributeString("top", fTop.ToString());
            m_XmlWriter.WriteAttributeString("width", fWidth.ToString());
            m_XmlWriter.WriteAttributeString("height", fHeight.ToString());
            try
            {
                // Cell background color
                if (CellShape.Fill.Visible == MsoTriState.msoTrue)
                {
                    FillColor = converttoRGB(CellShape.Fill.ForeColor.RGB);
                    // The transparency fraction is scaled to 0..255 and zero-padded to three
                    // digits in front of the colour. For example, a Transparency of 0.5 gives 127,
                    // so the value becomes "127" followed by the converttoRGB string. An opaque
                    // fill gives "000".
                    FillColor = ((int)(CellShape.Fill.Transparency * 255f)).ToString("000").Substring(0, 3) + FillColor;
                    m_XmlWriter.WriteElementString("fillcolor", FillColor);
                }

                int parLength = 0;

                // Outer loop over paragraphs. parLength adds up each paragraph's full text length
                // and stops once it equals the length of the whole cell text. An empty cell runs a
                // single pass that emits no line, because both lengths are 0.
                do
                {
                    j += 1;

                    i = 0;
 
                    k = 0;
                    TmpRange = CellShape.TextFrame.TextRange.Paragraphs(j, 1);
                    // Inner loop over the lines of paragraph j. k adds up each line's untrimmed
                    // text length until it reaches the paragraph's length, so lines made only of
                    // whitespace still count even though they produce no element.
                    do
                    {
                        i += 1;
                        CurrRange = TmpRange.Lines(i, 1);

                        s = CurrRange.Text.Trim();

                        // Lines that are blank after trimming produce no line element. Their
                        // length is still added to k below so the loop can finish.
                        if (s.Length > 0)
                        {
                            // This line element stays open through the bullet and text output. It
                            // is closed after the linechar loop, or in the catch block if reading
                            // the text throws.
                            m_XmlWriter.WriteStartElement("line");

                            m_XmlWriter.WriteAttributeString("left", CurrRange.BoundLeft.ToString());
                            m_XmlWriter.WriteAttributeString("top", CurrRange.BoundTop.ToString());
                            m_XmlWriter.WriteAttributeString("height", CurrRange.BoundHeight.ToString());
                            m_XmlWriter.WriteAttributeString("width", CurrRange.BoundWidth.ToString());
                            if (CurrRange.ParagraphFormat.Bullet.Visible == MsoTriState.msoTrue)
                            {
                                #region "BULLETS"
                                // Bullet details are written only for the first line of a
                                // paragraph. Later wrapped lines of the same bulleted paragraph
                                // get no bullet attribute at all, neither T nor F.
                                if (i == 1)
                                {
                                    m_XmlWriter.WriteAttributeString("bullet", "T");// Attribute that specifies whether bullet or not
                                    try
                                    {
                                        // The bullet's size is taken from the bounds of the first
                                        // character of the first run. If that read fails, the two
                                        // attributes are simply left out.
                                        m_XmlWriter.WriteAttributeString("bulletheight", CurrRange.Runs(1, 1).Characters(1, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("bulletwidth", CurrRange.Runs(1, 1).Characters(1, 1).BoundWidth.ToString());
                                    }
                                    catch { }
                                    // When the bullet uses the text font, its name and size come
                                    // from the line's first character; otherwise they come from
                                    // the bullet's own font. FillColor and testString keep these
                                    // values for the bullethtmltext markup built below.
                                    if (CurrRange.ParagraphFormat.Bullet.UseTextFont == MsoTriState.msoTrue)
                                    {
                                        PowerPoint.Font aa = CurrRange.Runs(1, 1).Characters(1, 1).Font;
                                        m_XmlWriter.WriteAttributeString("bulletfont", aa.Name.ToString());
                                        m_XmlWriter.WriteAttributeString("bulletsize", aa.Size.ToString());
                                        FillColor = aa.Name.ToString();
                                        testString = aa.Size.ToString();
                                    }
                                    else
                                    {
                                        m_XmlWriter.WriteAttributeString("bulletfont", CurrRange.ParagraphFormat.Bullet.Font.Name.ToString());
                                        m_XmlWriter.WriteAttributeString("bulletsize", CurrRange.ParagraphFormat.Bullet.Font.Size.ToString());
                                        FillColor = CurrRange.ParagraphFormat.Bullet.Font.Name.ToString();
                                        testString = CurrRange.ParagraphFormat.Bullet.Font.Size.ToString();
                                    }

                                    if (CurrRange.ParagraphFormat.Bullet.UseTextColor == MsoTriState.msoTrue)
                                    {
                                        PowerPoint.Font aa = CurrRange.Runs(1, 1).Characters(1, 1).Font;
                                        m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB(aa.Color.RGB));
                                        s = converttoRGB(aa.Color.RGB);
                                    }
                                    else
                                    {
                                        m_XmlWriter.WriteAttributeString("bulletcolor", converttoRGB(CurrRange.ParagraphFormat.Bullet.Font.Color.RGB));
                                        s = converttoRGB(CurrRange.ParagraphFormat.Bullet.Font.Color.RGB);
                                    }

                                    // The converttoRGB string is parsed as three 3-digit decimal
                                    // fields read as red, green and blue. For example, "255000128"
                                    // gives red 255, green 0 and blue 128, which ToHtml then turns
                                    // into the colour text used in the font tag.
                                    Color color = System.Drawing.Color.FromArgb(Convert.ToInt32(s.Substring(0, 3)), Convert.ToInt32(s.Substring(3, 3)), Convert.ToInt32(s.Substring(6, 3)));
                                    s = ToHtml(color);
                                    string HTMLTxt = "";
                                    // The opening font tag for numbered bullets has no face
                                    // attribute. Other bullet types include the bullet font name
                                    // held in FillColor.
                                    if (CurrRange.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                    {
                                        HTMLTxt = "<font size='" + testString + "' color='" + s + "'>";
                                    }
                                    else
                                    {
                                        HTMLTxt = "<font face='" + FillColor + "' size='" + testString + "' color='" + s + "'>";
                                    }
                                    m_XmlWriter.WriteAttributeString("bullethtmltext", HTMLTxt);
                                    m_XmlWriter.WriteAttributeString("bulletchar", CurrRange.ParagraphFormat.Bullet.Character.ToString());


                                    m_XmlWriter.WriteAttributeString("textpercentage", CurrRange.ParagraphFormat.Bullet.RelativeSize.ToString());
                                    try
                                    {
                                        PPT2XMLconvertionLibrary cObj = new PPT2XMLconvertionLibrary();
                                        // For numbered bullets, the number is first passed through
                                        // ConvertBulletTextforDisplay together with the bullet
                                        // style. If that returns a blank string, the raw bullet
                                        // number is written instead.
                                        if (CurrRange.ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
                                        {
                                            testString = cObj.ConvertBulletTextforDisplay(CurrRange.ParagraphFormat.Bullet.Style.ToString(), CurrRange.ParagraphFormat.Bullet.Number.ToString());
                                            if (testString.Trim().Length > 0)
                                                m_XmlWriter.WriteAttributeString("bulletnumber", testString);
                                            else
                                                m_XmlWriter.WriteAttributeString("bulletnumber", CurrRange.ParagraphFormat.Bullet.Number.ToString());
                                            m_XmlWriter.WriteAttributeString("startvalue", CurrRange.ParagraphFormat.Bullet.StartValue.ToString());
                                            m_XmlWriter.WriteAttributeString("style", CurrRange.ParagraphFormat.Bullet.Style.ToString());
                                            cObj.ConvertBulletTextforDisplay(CurrRange.ParagraphFormat.Bullet.Style.ToString(), CurrRange.ParagraphFormat.Bullet.Number.ToString());
                                        }
                                        else
                                        {
                                            m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                            m_XmlWriter.WriteAttributeString("startvalue", "none");
                                            m_XmlWriter.WriteAttributeString("style", "none");
                                        }

                                    }
                                    catch (Exception exp)
                                    {
                                        m_XmlWriter.WriteAttributeString("bulletnumber", "none");
                                        m_XmlWriter.WriteAttributeString("startvalue", "none");
                                        m_XmlWriter.WriteAttributeString("style", "none");
                                        exp.ToString();
                                    }
                                }
                                
                            }
                            else
                                m_XmlWriter.WriteAttributeString("bullet", "F");
                            #endregion

                            string texts = "";
                            // IncLeft is shared class state. It is reset for each emitted line
                            // before ShapeSequences runs.
                            IncLeft = 0;
                            // Tracks whether a linechar element is open, so the catch below knows
                            // whether it must close one extra element before closing the line.
                            bool lineCharOpen = false;

                            try
                            {
                                // Called once for each non-blank line, with the table shape's Id
                                // and the current paragraph number j.
                                ShapeSequences(m_PPTShape.Id, true, j);


                                int tabCount = 0;
                                // The tab-stop count is read from the table shape's own ruler. A
                                // failure to read it counts as zero tab stops.
                                try { tabCount = m_PPTShape.TextFrame.Ruler.TabStops.Count; } catch { tabCount = 0; }
                                // Character-by-character output is used when the line mixes
                                // subscript or superscript with normal text, when the ruler has
                                // any tab stop, or when the line contains a tab. Otherwise each
                                // formatting run becomes one linechar.
                                if (CurrRange.Lines(1, 1).Font.Subscript == MsoTriState.msoTriStateMixed || CurrRange.Lines(1, 1).Font.Superscript == MsoTriState.msoTriStateMixed || tabCount > 0 || CurrRange.Lines(1, 1).Text.IndexOf("\t") > -1)
                                {
                                    // Characters are indexed from 1 up to the line's text length,
                                    // so each character, including spaces, becomes its own
                                    // linechar element.
                                    for (int cI = 1; cI <= CurrRange.Lines(1, 1).Text.Length; cI++)
                                    {

                                        PowerPoint.Font font = CurrRange.Lines(1, 1).Characters(cI, 1).Font;
                                        FillColor = converttoRGB(font.Color.RGB);
                                        Color color1 = System.Drawing.Color.FromArgb(Convert.ToInt32(FillColor.Substring(0, 3)), Convert.ToInt32(FillColor.Substring(3, 3)), Convert.ToInt32(FillColor.Substring(6, 3)));
                                        FillColor = ToHtml(color1);
                                        string Line_text = "";
                                        string tmpTop = "";
                                        
                                        // A BaselineOffset of 0 marks normal text, which keeps the
                                        // character's own top and its full font markup. A nonzero
                                        // offset marks superscript or subscript, handled in the
                                        // else branch.
                                        if (CurrRange.Lines(1, 1).Characters(cI, 1).Font.BaselineOffset == 0)
                                        {
                                            tmpTop = CurrRange.Lines(1, 1).Characters(cI, 1).BoundTop.ToString();
                                            Line_text = " <font face='" + font.Name + "' size='" + font.Size.ToString() + "' color='" + FillColor + "'>";
                                            if (font.Bold == MsoTriState.msoTrue)
                                                Line_text += "<b>";
                                            if (font.Italic == MsoTriState.msoTrue)
                                                Line_text += "<i>";
                                            if (font.Underline == MsoTriState.msoTrue)
                                                Line_text += "<U>";

                                            // The character's text is escaped for the markup.
                                            // Spaces become &nbsp;, angle brackets become
                                            // entities, and vertical-tab characters (char 11),
                                            // encoded vertical tabs and CRLF pairs become tab
                                            // characters.
                                            string Rev_Line_text = CurrRange.Lines(1, 1).Characters(cI, 1).Text.Replace(" ", "&nbsp;");//Changes for Special Chars
                                            Rev_Line_text = Rev_Line_text.Replace("<", "&lt;");
                                            Rev_Line_text = Rev_Line_text.Replace(">", "&gt;");
                                            Rev_Line_text = Rev_Line_text.Replace(" ", "&nbsp;");
                                            Rev_Line_text = Rev_Line_text.Replace(((char)11).ToString(), "\t");
                                            Rev_Line_text = Rev_Line_text.Replace("&#xB;", "\t");
                                            Rev_Line_text = Rev_Line_text.Replace("\r\n", "\t");
                                            Line_text = Line_text + Rev_Line_text;

                                            if (font.Underline == MsoTriState.msoTrue)
                                                Line_text = Line_text + "</U>";
                                            if (font.Italic == MsoTriState.msoTrue)
                                                Line_text = Line_text + "</i>";
                                            if (font.Bold == MsoTriState.msoTrue)
                                                Line_text = Line_text + "</b>";
                                            Line_text = Line_text + "</font>";
                                            // testString is cleared so the bullet size kept from
                                            // earlier does not carry into later characters.
                                            testString = String.Empty;
                                        }
                                        else
                                        {
                                            // The top of a raised or lowered character is worked
                                            // out from the line's bounds. For a line with BoundTop
                                            // 100, BoundHeight 20 and offset 0.3, the result is
                                            // 100 − 20×0.3/2 = 97. For an offset of −0.25, the
                                            // else branch gives 100 + 2.5 + 10 = 112.5.
                                            if (CurrRange.Lines(1, 1).Characters(cI, 1).Font.BaselineOffset > 0)
                                                tmpTop = (CurrRange.Lines(1, 1).BoundTop - CurrRange.Lines(1, 1).BoundHeight * font.BaselineOffset / 2).ToString();
                                            
                                            else
                                                tmpTop = (CurrRange.Lines(1, 1).BoundTop - CurrRange.Lines(1, 1).BoundHeight * font.BaselineOffset / 2 + 10).ToString();
                                           
                                            // Superscript and subscript characters are written at
                                            // 70% of the font size, with no bold, italic or
                                            // underline tags. For example, size 20 becomes 14.
                                            // Only spaces are escaped here.
                                            Line_text = " <font face='" + font.Name + "' size='" + (font.Size * 70 / 100).ToString() + "' color='" + FillColor + "'>" + CurrRange.Lines(1, 1).Characters(cI, 1).Text.Replace(" ", "&nbsp;") + "</font>";
                                        }

                                        m_XmlWriter.WriteStartElement("linechar");
                                        lineCharOpen = true;

                                        m_XmlWriter.WriteAttributeString("left", CurrRange.Lines(1, 1).Characters(cI, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", tmpTop);

                                        
                                        m_XmlWriter.WriteAttributeString("height", CurrRange.Lines(1, 1).Characters(cI, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", CurrRange.Lines(1, 1).Characters(cI, 1).BoundWidth.ToString());
                                        // Marks that this piece holds a single character, not a
                                        // whole run. The run branch below writes "false".
                                        m_XmlWriter.WriteAttributeString("characterbycharacter", "true");
                                        m_XmlWriter.WriteElementString("text", Line_text);
                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;
                                    }
                                    // Closes the line element opened earlier, after all its
                                    // linechar children have been written.
                                    m_XmlWriter.WriteEndElement();
                                }
                                else
                                {
                                    // r1 is the 1-based run index. tmpLength starts at the line's
                                    // length and is reduced by each run's text length. For "Hello
                                    // world" (11 characters) with runs "Hello " and "world", the
                                    // loop leaves 5 and then 0, so it ends after writing two
                                    // linechar elements.
                                    int r1 = 0;
                                    int tmpLength = CurrRange.Lines(1, 1).Text.Length;
                                    while (tmpLength > 0)
                                    {
                                        r1 += 1;
                                        string texts2 = CurrRange.Lines(1, 1).Runs(r1, 1).Text;
                                        tmpLength -= texts2.Length;
                                        PowerPoint.Font font = CurrRange.Lines(1, 1).Runs(r1, 1).Font;
                                        FillColor = converttoRGB(font.Color.RGB);
                                        Color color1 = System.Drawing.Color.FromArgb(Convert.ToInt32(FillColor.Substring(0, 3)), Convert.ToInt32(FillColor.Substring(3, 3)), Convert.ToInt32(FillColor.Substring(6, 3)));
                                        FillColor = ToHtml(color1);
                                        string Line_text = "";
                                        string tmpTop = "";
                                        tmpTop = CurrRange.Lines(1, 1).Runs(r1, 1).BoundTop.ToString();
                                        Line_text = " <font face='" + font.Name + "' size='" + font.Size.ToString() + "' color='" + FillColor + "'>";
                                        if (font.Bold == MsoTriState.msoTrue)
                                            Line_text += "<b>";
                                        if (font.Italic == MsoTriState.msoTrue)
                                            Line_text += "<i>";
                                        if (font.Underline == MsoTriState.msoTrue)
                                            Line_text += "<U>";
                                        // Run text gets the same escaping as single characters,
                                        // but angle brackets are handled before spaces are changed
                                        // to &nbsp;.
                                        texts2= texts2.Replace("<", "&lt;");//Changes for Special Chars
                                        texts2 = texts2.Replace(">", "&gt;");
                                        texts2 = texts2.Replace(" ", "&nbsp;");
                                        texts2 = texts2.Replace(((char)11).ToString(), "\t");
                                        texts2 = texts2.Replace("&#xB;", "\t");
                                        texts2 = texts2.Replace("\r\n", "\t");
                                        Line_text += texts2;

                                        if (font.Underline == MsoTriState.msoTrue)
                                            Line_text = Line_text + "</U>";
                                        if (font.Italic == MsoTriState.msoTrue)
                                            Line_text = Line_text + "</i>";
                                        if (font.Bold == MsoTriState.msoTrue)
                                            Line_text = Line_text + "</b>";
                                        Line_text = Line_text + "</font>";

                                        m_XmlWriter.WriteStartElement("linechar");
                                        lineCharOpen = true;
                                        m_XmlWriter.WriteAttributeString("left", CurrRange.Lines(1, 1).Runs(r1, 1).BoundLeft.ToString());
                                        m_XmlWriter.WriteAttributeString("top", tmpTop);
                                        m_XmlWriter.WriteAttributeString("height", CurrRange.Lines(1, 1).Runs(r1, 1).BoundHeight.ToString());
                                        m_XmlWriter.WriteAttributeString("width", CurrRange.Lines(1, 1).Runs(r1, 1).BoundWidth.ToString());
                                        m_XmlWriter.WriteAttributeString("characterbycharacter", "false");
                                        m_XmlWriter.WriteElementString("text", Line_text);
                                        m_XmlWriter.WriteEndElement();
                                        lineCharOpen = false;
                                    }
                                    // Closes the line element for the run-based branch.
                                    m_XmlWriter.WriteEndElement();
                                }

                            }
                            catch (Exception exp)
                            {
                                // On a failure while reading the line's text, any open linechar is
                                // closed first and then the line element. This keeps the XML
                                // nesting balanced before the loops continue.
                                texts = exp.ToString();
                                if (lineCharOpen)
                                    m_XmlWriter.WriteEndElement();
                                m_XmlWriter.WriteEndElement();
                            }
                        }
                        // The untrimmed length is added so that k can match the paragraph's full
                        // text length.
                        k += CurrRange.Text.Length;
                    } while (k != TmpRange.Text.Length);
                    parLength += TmpRange.Text.Length;
                } while (parLength != CellShape.TextFrame.TextRange.Text.Length);

                // Once all text has been written to XML, the cell's text is removed from the
                // shape. As a result, the PNG that ProcessTable exports afterwards shows the cell
                // without its text.
                CellShape.TextFrame.DeleteText();
               
            }
            catch (Exception ex)
            {
                // Any failure reading the fill or text ends the cell's processing. It is logged
                // only when bLogFile is set, and the col element is still closed below.
                if (bLogFile)
                    writeLogFileObject.WriteLog(logFilePath, "Process Table Cell" + ex.ToString(), "EC_4232");
            }

            m_XmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a type element named "table" with its z-order, size counts, transparency and
        /// rotation. It then writes one row element per table row holding the cells' col elements,
        /// and finally an image of the whole table. At this point the image no longer contains the
        /// cell text, because each cell's text is deleted after processing.
        /// </summary>
        private void ProcessTable()
        {
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "table");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            // Rows and columns are counted once for the attributes. The cell loop below instead
            // uses each row's own Cells.Count.
            m_XmlWriter.WriteAttributeString("rows", m_PPTShape.Table.Rows.Count.ToString());
            m_XmlWriter.WriteAttributeString("cols", m_PPTShape.Table.Columns.Count.ToString());
            int iTransparency = 0;

            //Transparency 
            if (m_PPTShape.Fill.Visible == MsoTriState.msoTrue)
                iTransparency = (int)(m_PPTShape.Fill.Transparency * 100);

            m_XmlWriter.WriteAttributeString("transparency", iTransparency.ToString());
            try
            {
                // Rotation is optional. If reading it throws, the attribute is simply left out.
                m_XmlWriter.WriteAttributeString("rotation", m_PPTShape.Rotation.ToString());
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
            // Auto-size is switched off on the table shape before the cells' text is read and
            // deleted.
            m_PPTShape.TextFrame.AutoSize = PowerPoint.PpAutoSize.ppAutoSizeNone;
            // The Id is captured once up front and passed to ShapeSequences after all rows have
            // been processed.
            int shapeID = m_PPTShape.Id;
            for (int row = 1; row <= m_PPTShape.Table.Rows.Count; row++)
            {
                m_XmlWriter.WriteStartElement("row");
                m_XmlWriter.WriteAttributeString("index", row.ToString());
                // Each row's height is saved before its cells are processed and their text
                // deleted, then restored afterwards. This keeps the row height the shape had
                // before the text was removed.
                float rowHeight = m_PPTShape.Table.Rows.Item(row).Height;
                for (int col = 1; col <= m_PPTShape.Table.Rows.Item(row).Cells.Count; col++)
                    ProcessTableCell(row, col);
                m_PPTShape.Table.Rows.Item(row).Height = rowHeight;
                m_XmlWriter.WriteEndElement();
            }

            ShapeSequences(shapeID, false, 0);
            ProcessActionsettings();
            m_XmlWriter.WriteStartElement("Tableimage");
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            // The image is exported relative to the slide as PNG, to the path made of
            // m_ImagesPicturePath, "\img", the shape name and ".png". The same path is written as
            // the name attribute.
            m_PPTShape.Export(m_ImagesPicturePath + "\\img" +m_PPTShape.Name + ".png", PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0, PowerPoint.PpExportMode.ppRelativeToSlide);
            m_XmlWriter.WriteAttributeString("name", m_ImagesPicturePath + "\\img" + m_PPTShape.Name + ".png");
            m_XmlWriter.WriteEndElement();
            // The first call closes Tableimage and this one closes the type element opened at the
            // start.
            m_XmlWriter.WriteEndElement();

        }
        #endregion

    
        #region "TEXT EFFECT"
        /// <summary>
        /// Writes a type element named "texteffect" holding the shape's position, size and optional
        /// rotation. It saves the shape as an image through CopyNSaveShape and writes the image
        /// path, then calls ShapeSequences and ProcessActionsettings before closing the element.
        /// </summary>
        private void ProcessTextEffect()
        {
            string str = "";
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "texteffect");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            try
            {
                m_XmlWriter.WriteAttributeString("rotation", m_PPTShape.Rotation.ToString());
            }
            catch (Exception exp)
            {
                exp.ToString();
            }
            str = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";

            // A shape with zero width or height is passed to CopyNSaveShape with false as its
            // third argument. Any other shape gets true.
            if (m_PPTShape.Width == 0 || m_PPTShape.Height == 0)
                CopyNSaveShape(str, false,false);
            else
                CopyNSaveShape(str, false,true);

            // boolIsEmf, shared class state, chooses whether the path points to an EMF file or to
            // the PNG path given to CopyNSaveShape. Both use the same folder and file name.
            if (boolIsEmf)
                m_XmlWriter.WriteElementString("path", m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf");
            else
                m_XmlWriter.WriteElementString("path", str);
            ShapeSequences(m_PPTShape.Id, false, 0);

            ProcessActionsettings();
            m_XmlWriter.WriteEndElement();
        }
        #endregion

        #region "CALLOUTS"
        /// <summary>
        /// Turns a callout into a type element named "image". Its text is written first, then
        /// removed from the shape so the saved picture shows only the shape. The position written
        /// is widened when the callout's pointer extends above or to the left of the shape.
        /// </summary>
        private void ProcessCallouts()
        {
            string picPath = "";
            // Text is emitted through ProcessCalloutText before the type element is opened, so it
            // comes before that element in the output. The text is deleted only after it has been
            // written.
            if (m_PPTShape.HasTextFrame == MsoTriState.msoTrue)
            {
                ProcessCalloutText(false, false);
                m_PPTShape.TextFrame.DeleteText();
            }
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "image");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            // Transparency is written as a whole percentage, whether or not the fill is visible.
            // For example, 0.4 gives 40.
            int iTransparency = (int)(m_PPTShape.Fill.Transparency * 100);             //Transparency 
            m_XmlWriter.WriteAttributeString("transparency", iTransparency.ToString());

            try
            {
                // The current rotation is recorded and the shape is then set to 0 before it is
                // captured. If resetting it fails, "0" is written instead of the recorded angle.
                // If even reading the rotation fails, the attribute is left out.
                string rot = m_PPTShape.Rotation.ToString();
                try
                {
                    m_PPTShape.Rotation = 0;//Making sure rotaion is set to 0 for shapes like cloud.
                }
                catch {rot = "0"; }
                m_XmlWriter.WriteAttributeString("rotation", rot);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            string left_offset = string.Empty;
            string top_offset = string.Empty;

            try
            {
                // Adjustments are read 1-based; the second value is kept as the vertical offset
                // and the first as the horizontal one. If either read throws, the shape's own
                // bounds are written at once and left_offset stays empty, which skips the bounds
                // block further down.
                top_offset = m_PPTShape.Adjustments[2].ToString();
                left_offset = m_PPTShape.Adjustments[1].ToString();
            }
            catch //if not adjustment supported.
            {
                m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
                m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
                m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
                m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            }
            picPath = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";

            if (m_PPTShape.Width == 0 || m_PPTShape.Height == 0)
                CopyNSaveShape(picPath, false,false);
            else
                CopyNSaveShape(picPath, false,true);

            string org_Top = m_PPTShape.Top.ToString();
            string org_Left = m_PPTShape.Left.ToString();
            string org_Height = m_PPTShape.Height.ToString();
            string org_Width = m_PPTShape.Width.ToString();
            // The saved image is opened only to read its pixel size, then disposed so the file is
            // no longer held open.
            Image img = Image.FromFile(picPath);
            string img_Height = img.Height.ToString();
            string img_Width = img.Width.ToString();
            img.Dispose();
            string img_Top = "";
            string img_Left = "";
            // When the vertical adjustment is negative, the top is moved up by the amount the
            // image is taller than the shape. For a top of 100, a shape height of 50 and an image
            // height of 80, img_Top becomes 70. The horizontal case below works the same way using
            // widths.
            if (top_offset.Length > 0 && Convert.ToDouble(top_offset) < 0)
            {
                double diff_y = Convert.ToDouble(img_Height) - Convert.ToDouble(org_Height);
                img_Top = Convert.ToString(Convert.ToDouble(org_Top) - diff_y);
            }
            else
                img_Top = org_Top;
            if (left_offset.Length > 0 && Convert.ToDouble(left_offset) < 0)
            {
                double diff_x = Convert.ToDouble(img_Width) - Convert.ToDouble(org_Width);
                img_Left = Convert.ToString(Convert.ToDouble(org_Left) - diff_x);
            }
            else
                img_Left = org_Left;

            // These bounds are written only when the adjustments were read. In that case the catch
            // above did not run, so left, top, width and height are never written twice.
            if (left_offset.Length > 0)
            {
                m_XmlWriter.WriteAttributeString("left", img_Left);
                m_XmlWriter.WriteAttributeString("top", img_Top);
                m_XmlWriter.WriteAttributeString("width", img_Width);
                m_XmlWriter.WriteAttributeString("height", img_Height);
            }
            // As in ProcessTextEffect, boolIsEmf selects the EMF path or the PNG path. The image
            // size above is always read from the PNG path.
            if (boolIsEmf)
                m_XmlWriter.WriteElementString("path", m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".emf");
            else
                m_XmlWriter.WriteElementString("path", picPath);
            ShapeSequences(m_PPTShape.Id, false, 0);
            m_XmlWriter.WriteEndElement();
        }
        #endregion
    }
}
