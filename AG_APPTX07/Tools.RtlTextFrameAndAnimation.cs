/*
 * Converts the text of a PowerPoint shape into an XML tree of paragraphs, lines and runs, and
 * records a slide's animation effects into an XML file. ProcessTextFrameRTL walks the text frame
 * paragraph by paragraph, then line by line, then run by run, using PowerPoint's 1-based TextRange
 * indexes. For each element it writes bounding boxes, spacing and HTML-style font prefix and
 * suffix markup, and it measures Arabic or Farsi text from the right edge. It depends on shared
 * class state: the xmlForFlash document that creates every node, objDomParser for colour
 * conversion, hLinkColor for linked runs, and objAnimations with currentShape for per-paragraph
 * animation nodes. CreateAnimation reads each effect in a slide's main timeline sequence into a
 * key/value table and appends it to Anim.xml in a given folder, creating that file first when it
 * is missing.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Microsoft.Win32;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PRIRIRIO.PPT2XML
{
    public partial class Tools
    {

        #region ProcessTextFrameRTL
         /// <summary>
         /// Builds one NodeTextFrame element for objShape. Every node is created through
         /// xmlForFlash, so the returned element belongs to that document. The strings attached to
         /// runs are HTML fragments (font, b, i and U tags) kept in attributes, with the text
         /// itself stored beside them.
         /// </summary>
         internal  XmlNode ProcessTextFrameRTL(Microsoft.Office.Interop.PowerPoint.Shape objShape, string strXpath)
        {
            XmlNode TextFrameNode = null;
            TextFrameNode = xmlForFlash.CreateElement("NodeTextFrame");
            string strParaText = objShape.TextFrame.TextRange.Text;
            int paracount = strParaText.Length;
            // tcount is the 1-based paragraph index passed to Paragraphs(tcount, 1), and it is
            // also written as the paragraph id.
            int tcount = 1;

            // Paragraphs are consumed by length. paracount starts at the full text length, and
            // each pass subtracts the current paragraph's length, so the loop ends once every
            // character is covered. For example, "Hi\rYo" (length 5) takes paragraph 1 (length 3
            // with its return) and then paragraph 2 (length 2).
            while (paracount > 0)
            {
                // objParaTr is kept so that its Length can be subtracted from paracount after all
                // the lines of this paragraph are processed. k is the 1-based line index inside
                // it.
                PowerPoint.TextRange objParaTr = objShape.TextFrame.TextRange.Paragraphs(tcount, 1);
                int l = objParaTr.Length;
                XmlNode ParaNode = null;
                XmlNode LinesNode = null;
                int k = 1;
                // The paragraph element and its attributes are built only for a paragraph of
                // nonzero length. An exception while reading them is swallowed by the catch below,
                // which leaves the attributes that were already appended.
                if (l > 0)
                {
                    try
                    {
                        ParaNode = xmlForFlash.CreateElement("paragraph");
                        XmlAttribute ns = xmlForFlash.CreateAttribute("id");
                        ns.Value = tcount.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("left");
                        // The paragraph's left and top come from its first line, while its height
                        // and width come from the bounds of the whole paragraph.
                        ns.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).BoundLeft.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("top");
                        ns.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).BoundTop.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("height");
                        ns.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).BoundHeight.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("width");
                        ns.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).BoundWidth.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("BASELINEalign");
                        // BaseLineAlignment is read from the whole frame's text range rather than
                        // from paragraph tcount.
                        ns.Value = objShape.TextFrame.TextRange.ParagraphFormat.BaseLineAlignment.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        // The spacebefore value is derived in stages, and each later stage that
                        // applies overwrites the earlier result. The first read sits in its own
                        // try, so a failed read leaves Spacebef at 0.
                        float Spacebef = 0;
                        ns = xmlForFlash.CreateAttribute("spacebefore");
                        try
                        {

                            Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceBefore;
                        }
                        catch
                        {
                        }
                        // A value in the range (0, 1] is scaled by 36, so 0.5 becomes 18. Values
                        // of 0 or above 1 pass through unchanged.
                        if (Spacebef <= 1 && Spacebef > 0)
                        {
                            Spacebef = Spacebef * 36;
                        }
                        // When the paragraph also has SpaceWithin equal to 1, the first line's
                        // SpaceBefore is scaled by 18 instead, so 0.5 becomes 9.
                        if (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceBefore <= 1 && objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceBefore > 0 && objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceWithin == 1)
                        {
                            Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 18;
                        }
                        // This try reads the bounds of the second line. If any read inside it
                        // throws, the catch below computes a fallback, but only while Spacebef is
                        // still 0.
                        try
                        {
                            // When SpaceAfter is at most 1 and the second line is no taller than
                            // the first, spacebefore becomes their height difference, capped at 36
                            // times SpaceBefore. For example, heights 30 and 24 with SpaceBefore
                            // 0.5 give 6, under the cap of 18. When the second line is taller, the
                            // raw SpaceBefore is used.
                            if (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceAfter <= 1)
                            {
                                if ((objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(2, 1).BoundHeight) <= objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).BoundHeight)
                                {

                                    Spacebef = (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).BoundHeight - (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(2, 1).BoundHeight));
                                    if (Spacebef > (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 36)) Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 36;
                                }
                                else
                                {

                                    Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore;
                                }
                            } else if ((objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(2, 1).BoundTop - (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).BoundTop)) != (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).BoundHeight + (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 18))) 
                            
                            {
                                

                                // This branch is reached when SpaceAfter is above 1 and the gap
                                // between the two lines' tops differs from the first line's height
                                // plus 18 times SpaceBefore. In that case spacebefore takes
                                // SpaceWithin. For example, tops 100 and 140, height 30 and
                                // SpaceBefore 0.5 compare 40 with 39, which differ.
                                Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceWithin;
                            }

                        }
                        catch
                        {
                            
                            // The fallback is used only when the block above threw before anything
                            // set a value. With SpaceWithin at most 1 it uses the first line's
                            // SpaceBefore times 18; otherwise it uses the raw SpaceBefore.
                            if(Spacebef == 0 )
                            {
                                if (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.SpaceWithin <= 1)
                                {
                                    Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore * 18;
                                }
                            else
                            {

                                Spacebef = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(1, 1).ParagraphFormat.SpaceBefore;
                            }
                        }
                        }


                        ns.Value = Spacebef.ToString();
                        ParaNode.Attributes.Append(ns); 
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("spaceafter");
                        // spaceafter and spacewithin are copied as read, without the scaling
                        // applied to spacebefore.
                        ns.Value = objParaTr.ParagraphFormat.SpaceAfter.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        ns = xmlForFlash.CreateAttribute("spacewithin");
                        ns.Value = objParaTr.ParagraphFormat.SpaceWithin.ToString();
                        ParaNode.Attributes.Append(ns);
                        ns = null;
                        // The lines container is created last inside this try, and the loop below
                        // fills it.
                        LinesNode = xmlForFlash.CreateElement("lines");
                    }
                    catch
                    {
                    }
                }
                // Lines are consumed like paragraphs: l starts at the paragraph length and drops
                // by each line's length, with k counting lines from 1.
                while (l > 0)
                {
                    // owl is kept so that its length can be subtracted from l once all its runs
                    // are done.
                    PowerPoint.TextRange owl = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1);
                    int l1 = owl.Length;
                    XmlNode LineNode = null;
                    LineNode = xmlForFlash.CreateElement("line");
                    XmlAttribute nss = xmlForFlash.CreateAttribute("id");
                    nss.Value = k.ToString();

                    LineNode.Attributes.Append(nss);
                    nss = null;
                    // For Arabic or Farsi lines, left is a reference x minus the line width. The
                    // first line uses its first character's left edge as the reference, and later
                    // lines use the line's own BoundLeft. For example, a character at 400 with a
                    // line width of 250 gives 150. Other languages use the reference x directly.
                    if (owl.LanguageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDArabic || owl.LanguageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDFarsi)
                    {
                        if (k == 1)
                        {
                            nss = xmlForFlash.CreateAttribute("left");
                            nss.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Characters(1, 1).BoundLeft - objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundWidth);
                            LineNode.Attributes.Append(nss);
                            nss = null;

                        }
                        else
                        {
                            nss = xmlForFlash.CreateAttribute("left");
                            nss.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundLeft - objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundWidth);
                            LineNode.Attributes.Append(nss);
                            nss = null;
                        }
                    }
                    else
                    {
                        if (k == 1)
                        {
                            nss = xmlForFlash.CreateAttribute("left");
                            nss.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Characters(1, 1).BoundLeft);
                            LineNode.Attributes.Append(nss);
                            nss = null;


                        }
                        else
                        {
                            nss = xmlForFlash.CreateAttribute("left");
                            nss.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundLeft );
                            LineNode.Attributes.Append(nss);
                            nss = null;
                        }
                    }


                    // Top, height and width are the line's own bounds, with no adjustment for
                    // script direction.
                    nss = xmlForFlash.CreateAttribute("top");
                    nss.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundTop.ToString();
                    LineNode.Attributes.Append(nss);
                    nss = null;
                    nss = xmlForFlash.CreateAttribute("height");
                    nss.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundHeight.ToString();
                    LineNode.Attributes.Append(nss);
                    nss = null;
                    nss = xmlForFlash.CreateAttribute("width");
                    nss.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).BoundWidth.ToString();
                    LineNode.Attributes.Append(nss);
                    nss = null;
                    // A bullet description from GetBulletInfo is attached to the paragraph on its
                    // first line only, and only when the bullet is visible and the paragraph has
                    // text besides its return. A failure there is caught, so the line is still
                    // emitted.
                    if (k == 1 && objShape.TextFrame.TextRange.Paragraphs(tcount, 1).ParagraphFormat.Bullet.Visible == Microsoft.Office.Core.MsoTriState.msoTrue && objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Text.Replace("\r", "").Length>0)
                    {
                        try
                        {
                            ParaNode.AppendChild(GetBulletInfo(objShape, tcount));
                        }
                        catch (Exception f)
                        {
                            string e = f.ToString();
                        }
                    }
                    int j = 1;
                    // Runs are consumed the same way within the line: l1 drops by each run's
                    // length, and j is the 1-based run index passed to Runs(j, 1).
                    while (l1 > 0)
                    {
                        PowerPoint.TextRange run = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1);
                        int l2 = run.Length;
                        XmlNode RunNode = null;

                        // The run is split on tabs, so each tab-separated piece becomes its own
                        // run element with its own position. String.Split always returns at least
                        // one element, so a run that is only a tab yields two empty pieces.
                        string[] splitArray = run.Text.Split(new char[] { '\t' });
                        int index = 1;
                        if (splitArray.Length > 0)
                        {
                            // script="T" marks the whole line when any of its runs contains a tab
                            // or has a raised or lowered baseline. The attribute is set on the
                            // line, not on the run.
                            if (splitArray.Length > 1 || run.Font.BaselineOffset != 0)
                            {
                                nss = xmlForFlash.CreateAttribute("script");
                                nss.Value = "T";
                                LineNode.Attributes.Append(nss);
                                nss = null;
                            }
                            // index is the 1-based character position inside the run where piece i
                            // starts. A piece whose start falls past the run's length gets no
                            // element.
                            for (int i = 0; i < splitArray.Length; i++)
                            {
                                if (index <= l2)
                                {
                                    RunNode = null;
                                    RunNode = xmlForFlash.CreateElement("run");
                                    XmlAttribute ns1 = xmlForFlash.CreateAttribute("id");
                                    // The id joins the run and piece numbers as text, so run 3,
                                    // piece 1 gives "31".
                                    ns1.Value = j.ToString() + i.ToString();
                                    RunNode.Attributes.Append(ns1);
                                    ns1 = null;
                                    ns1 = xmlForFlash.CreateAttribute("left");
                                    // For Arabic or Farsi runs, the first piece's left is its
                                    // first character's left edge minus the whole run's width.
                                    // Later pieces use their first character's left edge directly.
                                    // For example, a character at 300 with a run width of 120
                                    // gives 180.
                                    if (run.LanguageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDArabic || run.LanguageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDFarsi)
                                    {
                                        if ( i==0)
                                        {
                                            ns1.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).Characters(index, 1).BoundLeft - objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundWidth);                                            
                                        }
                                        else
                                        {
                                            ns1.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).Characters(index, 1).BoundLeft );                                            
                                        }
                                        RunNode.Attributes.Append(ns1);
                                        ns1 = null;
                                    }
                                    else
                                    {
                                        ns1.Value = Convert.ToString(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).Characters(index, 1).BoundLeft);
                                        RunNode.Attributes.Append(ns1);
                                        ns1 = null;
                                    }
                                    // Top and height come from the whole run, so every piece of a
                                    // tab-split run shares them.
                                    ns1 = xmlForFlash.CreateAttribute("top");
                                    ns1.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundTop.ToString();
                                    RunNode.Attributes.Append(ns1);
                                    ns1 = null;
                                    ns1 = xmlForFlash.CreateAttribute("height");
                                    ns1.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundHeight.ToString();
                                    RunNode.Attributes.Append(ns1);
                                    ns1 = null;

                                    // Width measures only this piece's characters, using
                                    // Characters(index, piece length). An empty piece, such as the
                                    // text between two adjacent tabs, gets "0" without being
                                    // measured.
                                    ns1 = xmlForFlash.CreateAttribute("width");
                                    if (splitArray[i]. Length>0)
                                        ns1.Value = objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).Characters(index, splitArray[i].Length).BoundWidth.ToString();
                                    else
                                        ns1.Value = "0";
                                    RunNode.Attributes.Append(ns1);
                                    ns1 = null;
                                    // If reading textdirection or languageid throws, the run keeps
                                    // the attributes that were added before the failure.
                                    try
                                    {
                                        ns1 = xmlForFlash.CreateAttribute("textdirection");
                                        ns1.Value = run.ParagraphFormat.TextDirection.ToString();
                                        RunNode.Attributes.Append(ns1);
                                        ns1 = null;
                                        ns1 = xmlForFlash.CreateAttribute("languageid");
                                        ns1.Value = run.LanguageID.ToString();
                                        RunNode.Attributes.Append(ns1);
                                        ns1 = null;
                                    }
                                    catch
                                    {
                                        ns1 = null;
                                    }
                                    try
                                    {
                                        // Link targets come from the run's mouse-click action. An
                                        // address becomes hlink, and a sub-address passed through
                                        // GetActionInfo becomes hlinksub. Any failure here leaves
                                        // out the attributes not yet added.
                                        string linkSubAddress = run.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress;
                                        string linkAddress = run.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address;
                                        if (linkAddress != null && linkAddress.Length > 0)
                                        {
                                            ns1 = xmlForFlash.CreateAttribute("hlink");
                                            ns1.Value = linkAddress;
                                            RunNode.Attributes.Append(ns1);
                                            ns1 = null;
                                        }
                                        if (linkSubAddress != null && linkSubAddress.Length > 0)
                                        {
                                            linkSubAddress = GetActionInfo(linkSubAddress);
                                            ns1 = xmlForFlash.CreateAttribute("hlinksub");
                                            ns1.Value = linkSubAddress;
                                            RunNode.Attributes.Append(ns1);
                                            ns1 = null;
                                        }

                                    }
                                    catch
                                    {

                                    }


                                    // prefix and suffix collect the opening and closing HTML tags
                                    // for this piece, and fColor holds the colour that goes into
                                    // the font tag.
                                    Microsoft.Office.Interop.PowerPoint.Font font;
                                    font = run.Font;
                                    string prefix = string.Empty;
                                    string suffix = string.Empty;
                                    string fColor = string.Empty;
                                    try
                                    {
                                        // Linked runs use the shared hLinkColor. Other runs
                                        // convert the font RGB through converttoRGB, whose result
                                        // is read as three 3-character decimal fields: "255000128"
                                        // becomes red 255, green 0, blue 128 before ToHtmlColor.
                                        // If the try throws, the catch recomputes the colour from
                                        // the font whether or not the run is linked.
                                        if (RunNode.Attributes["hlink"] == null && RunNode.Attributes["hlinksub"] == null)
                                        {
                                            string ColorVal = objDomParser.converttoRGB(font.Color.RGB);


                                            fColor = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(ColorVal.Substring(0, 3)), Convert.ToInt32(ColorVal.Substring(3, 3)), Convert.ToInt32(ColorVal.Substring(6, 3))));
                                        }

                                        else
                                        {
                                            fColor = hLinkColor;
                                        }
                                    }
                                    catch
                                    {
                                        string ColorVal = objDomParser.converttoRGB(font.Color.RGB);
                                        fColor = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(ColorVal.Substring(0, 3)), Convert.ToInt32(ColorVal.Substring(3, 3)), Convert.ToInt32(ColorVal.Substring(6, 3))));
                                    }
                                    // With no baseline offset, the font tag carries the face,
                                    // point size and colour. Arabic or Farsi runs name
                                    // NameComplexScript instead of Name.
                                    if (run.Font.BaselineOffset == 0)
                                    {
                                        if (run.LanguageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDFarsi || run.LanguageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDArabic)
                                        {
                                            prefix = " <font face='" + font.NameComplexScript + "' size='" + font.Size + "' color='" + fColor + "'>";
                                        }
                                        else
                                        {
                                            prefix = " <font face='" + font.Name + "' size='" + font.Size + "' color='" + fColor + "'>";
                                        }
                                    }
                                    else
                                    {
                                        // A nonzero baseline offset is treated as superscript or
                                        // subscript: the size drops to 70 percent (20 becomes 14)
                                        // and the already-written top is overwritten.
                                        prefix = " <font face='" + font.Name + "' size='" + (font.Size * 70) / 100 + "' color='" + fColor + "'>";
                                        if (run.Font.BaselineOffset > 0)
                                        {
                                            // For superscript, the top becomes BoundTop minus half
                                            // of the height times the offset, rounded to three
                                            // decimals. For example, top 100, height 20 and offset
                                            // 0.3 give 97.
                                            double ds1 = System.Math.Round(System.Convert.ToDouble(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundTop - (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundHeight * objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).Font.BaselineOffset) / 2), 3);
                                            RunNode.Attributes["top"].Value = ds1.ToString();
                                        }
                                        else
                                        {
                                            // For subscript the offset is negative, so the same
                                            // term moves the top down, plus a further 10. For
                                            // example, top 100, height 20 and offset -0.25 give
                                            // 112.5.
                                            double ds1 = System.Math.Round(System.Convert.ToDouble(objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundTop - (objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).BoundHeight * objShape.TextFrame.TextRange.Paragraphs(tcount, 1).Lines(k, 1).Runs(j, 1).Font.BaselineOffset) / 2 + 10), 3);
                                            RunNode.Attributes["top"].Value = ds1.ToString();
                                        }
                                    }
                                    // Bold, italic and underline tags are appended to the prefix
                                    // and prepended to the suffix, so they close in reverse order.
                                    // Bold italic text yields "<b><i>" after the font tag and
                                    // "</i></b></font>" at the end.
                                    suffix = "</font>";
                                    if (font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        prefix = prefix + "<b>";
                                        suffix = "</b>" + suffix;
                                    }
                                    if (font.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        prefix = prefix + "<i>";
                                        suffix = "</i>" + suffix;
                                    }
                                    if (font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        prefix = prefix + "<U>";
                                        suffix = "</U>" + suffix;
                                    }
                                    // The markup is stored as two attributes, so the piece's text
                                    // can sit between them as the element content.
                                    ns1 = xmlForFlash.CreateAttribute("htmlprefix");
                                    ns1.Value = prefix;
                                    RunNode.Attributes.Append(ns1);
                                    ns1 = null;
                                    ns1 = xmlForFlash.CreateAttribute("htmlsuffix");
                                    ns1.Value = suffix;
                                    RunNode.Attributes.Append(ns1);
                                    ns1 = null;
                                    try
                                    {
                                        XmlCDataSection cds1;
                                        // Vertical tab (0x0B), carriage return and tab characters
                                        // are removed from the piece before it is stored in a
                                        // CDATA section. If creating or appending that section
                                        // throws, the same cleaned text is set as plain inner text
                                        // instead.
                                        if (splitArray[i].Replace('\x000B'.ToString(), "").Replace('\r'.ToString(), "").Replace('\t'.ToString(), "").IndexOf("<") >= 0)
                                            cds1 = xmlForFlash.CreateCDataSection((splitArray[i].Replace('\x000B'.ToString(), "").Replace('\r'.ToString(), "").Replace('\t'.ToString(), "")));
                                        else
                                            cds1 = xmlForFlash.CreateCDataSection((splitArray[i].Replace('\x000B'.ToString(), "").Replace('\r'.ToString(), "").Replace('\t'.ToString(), "")));
                                        RunNode.AppendChild(cds1);
                                    }
                                    catch
                                    {
                                        RunNode.InnerText = splitArray[i].Replace('\x000B'.ToString(), "").Replace('\r'.ToString(), "").Replace('\t'.ToString(), "");
                                    }
                                    LineNode.AppendChild(RunNode);
                                    // This advances index to the start of the next piece: past the
                                    // piece and the tab that followed it, or past just the tab for
                                    // an empty piece. The last piece has no tab after it. For
                                    // "ab\tcd", "ab" starts at 1 and "cd" at 1 + 2 + 1 = 4.
                                    if (i == splitArray.Length - 1)
                                        index += splitArray[i].Length;
                                    else if(splitArray[i].Length==0)
                                        index += 1;
                                    else                                        
                                        index = index + splitArray[i].Length + 1;
                                }
                            }
                        }
                        j = j + 1;
                        // l1 drops by the run's full length, including any tabs, so the run loop
                        // ends exactly at the end of the line.
                        l1 = l1 - l2;

                    }
                    k = k + 1;
                    // l drops by the line's full length, so the line loop ends at the end of the
                    // paragraph.
                    l = l- owl.Length; ;
                    LinesNode.AppendChild(LineNode);
                }
                tcount = tcount + 1;
                // paracount drops by the paragraph length held in objParaTr, which includes the
                // paragraph's trailing return.
                paracount = paracount-objParaTr.Length;
                ParaNode.AppendChild(LinesNode);
                // Animations are looked up for the paragraph just finished (tcount has already
                // been advanced, hence tcount - 1), and for the shared currentShape field rather
                // than the objShape parameter.
                ArrayList lstAnim = objAnimations.GetAnimation(currentShape, tcount - 1);
                if (lstAnim != null && lstAnim.Count > 0)
                {
                    for (int anims = 0; anims < lstAnim.Count; anims++)
                    {
                        // ImportNode deep-copies each returned node into xmlForFlash, which
                        // AppendChild requires whenever a node belongs to a different XmlDocument.
                        XmlNode Importnode = xmlForFlash.ImportNode((XmlNode)lstAnim[anims], true);
                        ParaNode.AppendChild(Importnode);
                    }
                }
                TextFrameNode.AppendChild(ParaNode);
            }


            // The returned element holds the paragraph elements in text order, each with its
            // lines, optional bullet information and any animation nodes.
            return TextFrameNode;
        }
         #endregion ProcessTextFrameRTL
         
        public delegate void delegProcessSlidesInternal(int shortSlideNumber, string strMessage, int shortTotalSlides);

         #region CreateAnimation
         /// <summary>
         /// Appends one element for each effect in the main sequence of slideObject to
         /// folderPath\Anim.xml. Each element is named "Slide" plus the shared currentSlideCount,
         /// so that field must already hold the wanted slide number.
         /// </summary>
         public void CreateAnimation(PowerPoint.Slide slideObject, string folderPath)
         {
             XmDomParser p = new XmDomParser();
             // When the file is missing, it is created with an "Animations" root and an empty
             // attribute table, because AddElement below writes under that root.
             if (!File.Exists(folderPath + "\\Anim.xml"))
             {
                 Hashtable ht = new Hashtable();
                 p.CreateXmlFile(folderPath + "\\Anim.xml", "Animations", ht);
             }
             // The master slide's main sequence is walked first, with 1-based indexes as the
             // interop collection expects.
             int pageanimCount = slideObject.Master.TimeLine.MainSequence.Count;

            for (int pageanimation = 1; pageanimation <= pageanimCount; pageanimation++)
            {
                // The reads for each master effect sit in a try, so an effect whose shape, timing
                // or effect information throws is passed over and the loop continues.
                try
                {

                    {
                        string dis = slideObject.Master.TimeLine.MainSequence[pageanimation].DisplayName;
                        string sh = slideObject.Master.TimeLine.MainSequence[pageanimation].Shape.Name + slideObject.Master.TimeLine.MainSequence[pageanimation].Shape.Id.ToString();
                        string shapety = slideObject.Master.TimeLine.MainSequence[pageanimation].Shape.Type.ToString();

                        string by = slideObject.Master.TimeLine.MainSequence[pageanimation].EffectInformation.BuildByLevelEffect.ToString();
                        string trigger = slideObject.Master.TimeLine.MainSequence[pageanimation].Timing.TriggerType.ToString();


                        string anim = slideObject.Master.TimeLine.MainSequence[pageanimation].EffectType.ToString();

                        if (slideObject.Master.TimeLine.MainSequence[pageanimation].Timing.TriggerType == PowerPoint.MsoAnimTriggerType.msoAnimTriggerOnShapeClick)
                        {
                            string xyz = slideObject.Master.TimeLine.MainSequence[pageanimation].Timing.TriggerType.ToString();
                        }
                        string anidir = "111";
                    }



                }
                catch (Exception exc)
                {
                }
            }
            //animation for current slide.
            int pageanimationCount = slideObject.TimeLine.MainSequence.Count;
            // The slide's own main sequence is walked 1-based. mEffect is fetched outside the try,
            // so only the reads after it are guarded.
            for (int pageanimation = 1; pageanimation <= pageanimationCount; pageanimation++)
            {
                PowerPoint.Effect mEffect = slideObject.TimeLine.MainSequence[pageanimation];

                try
                {
                    // The keys are fixed and distinct strings, so Hashtable.Add meets no duplicate
                    // within one effect. Each table becomes one element through CreateElementNode.
                    Hashtable nodesHashTable = new Hashtable();

                    nodesHashTable.Add("DisplayName", mEffect.DisplayName);
                    nodesHashTable.Add("EffectType", mEffect.EffectType.ToString());                    
                    nodesHashTable.Add("AnimationIndex", mEffect.Index);
                    nodesHashTable.Add("ShapeName", mEffect.Shape.Name);
                    nodesHashTable.Add("ShapeType", mEffect.Shape.Type.ToString());
                    // The placeholder kind is added only when the animated shape is a placeholder,
                    // so that key is absent for other shapes.
                    if (mEffect.Shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                        nodesHashTable.Add("PlacehilderType", mEffect.Shape.PlaceholderFormat.Type.ToString());
                    nodesHashTable.Add("ExitEffect", mEffect.Exit.ToString());

                    nodesHashTable.Add("Duration", mEffect.Timing.Duration.ToString());
                    nodesHashTable.Add("Speed", mEffect.Timing.Speed.ToString());
                    nodesHashTable.Add("Restart", mEffect.Timing.Restart.ToString());
                    nodesHashTable.Add("RepeatCount", mEffect.Timing.RepeatCount.ToString());
                    nodesHashTable.Add("RepeatDuration", mEffect.Timing.RepeatDuration.ToString());
                    nodesHashTable.Add("RewindAtEnd", mEffect.Timing.RewindAtEnd);
                    nodesHashTable.Add("TriggerType", mEffect.Timing.TriggerType.ToString());
                    // Each effect parameter is read in its own try, so a parameter whose read
                    // throws is left out of the table while the others are still recorded.
                    try
                    {
                        nodesHashTable.Add("Amount", mEffect.EffectParameters.Amount.ToString());
                    }
                    catch { }
                    try
                    {
                        nodesHashTable.Add("Direction", mEffect.EffectParameters.Direction.ToString());
                    }
                    catch { }
                    try
                    {
                        nodesHashTable.Add("FontName", mEffect.EffectParameters.FontName);
                    }
                    catch { }
                    try
                    {
                        nodesHashTable.Add("Size", mEffect.EffectParameters.Size);
                    }
                    catch { }
                    try
                    {
                        nodesHashTable.Add("Relative", mEffect.EffectParameters.Relative.ToString());
                    }
                    catch { }
                    try
                    {
                        nodesHashTable.Add("Color2", mEffect.EffectParameters.Color2.RGB.ToString());
                    }
                    catch { }
                    // These EffectInformation reads are not individually guarded. If one throws,
                    // the outer catch drops the whole effect before anything is written to the
                    // file.
                    nodesHashTable.Add("AfterEffect", mEffect.EffectInformation.AfterEffect.ToString());
                    nodesHashTable.Add("AnimateBackground", mEffect.EffectInformation.AnimateBackground.ToString());
                    nodesHashTable.Add("BuildByLevel", mEffect.EffectInformation.BuildByLevelEffect.ToString());
                    nodesHashTable.Add("Dim", mEffect.EffectInformation.Dim.RGB.ToString());
                    nodesHashTable.Add("SoundEffect", mEffect.EffectInformation.SoundEffect.Type.ToString());
                    nodesHashTable.Add("TextUntilEffect", mEffect.EffectInformation.TextUnitEffect.ToString());
                    // Playback settings are added only when the animated shape is a media shape.
                    if (mEffect.Shape.Type == Microsoft.Office.Core.MsoShapeType.msoMedia)
                    {
                        nodesHashTable.Add("HydeWhileNotPlaying", mEffect.EffectInformation.PlaySettings.HideWhileNotPlaying.ToString());
                        nodesHashTable.Add("LoopUntilStopped", mEffect.EffectInformation.PlaySettings.LoopUntilStopped.ToString());
                        nodesHashTable.Add("PauseAnimation", mEffect.EffectInformation.PlaySettings.PauseAnimation.ToString());
                        nodesHashTable.Add("PlayOnEntry", mEffect.EffectInformation.PlaySettings.PlayOnEntry.ToString());
                        nodesHashTable.Add("RewindMovie", mEffect.EffectInformation.PlaySettings.RewindMovie.ToString());
                        nodesHashTable.Add("StopAfterSlides", mEffect.EffectInformation.PlaySettings.StopAfterSlides.ToString());
                    }
                    // The behaviours of the effect are enumerated 1-based, reading each one's
                    // type.
                    if (slideObject.TimeLine.MainSequence[pageanimation].Behaviors.Count > 0)
                    {
                        for (int behaviorcount = 1; behaviorcount <= slideObject.TimeLine.MainSequence[pageanimation].Behaviors.Count; behaviorcount++)
                        {
                            PowerPoint.AnimationBehavior mbehavior = slideObject.TimeLine.MainSequence[pageanimation].Behaviors[behaviorcount];
                            string behaviorType = slideObject.TimeLine.MainSequence[pageanimation].Behaviors[behaviorcount].Type.ToString();
                        }

                    }
                    // The element is written here. An exception in a later read no longer removes
                    // it from the file, while an exception in any earlier unguarded read skips
                    // this effect entirely.
                    p.AddElement(folderPath + "\\Anim.xml", "Animations", p.CreateElementNode(folderPath + "\\Anim.xml", "Slide" + currentSlideCount, nodesHashTable));

                    string dis = slideObject.TimeLine.MainSequence[pageanimation].DisplayName;
                    string sh = slideObject.TimeLine.MainSequence[pageanimation].Shape.Name + slideObject.TimeLine.MainSequence[pageanimation].Shape.Id.ToString();
                    string shapety = slideObject.TimeLine.MainSequence[pageanimation].Shape.Type.ToString();

                    string by = slideObject.TimeLine.MainSequence[pageanimation].EffectInformation.BuildByLevelEffect.ToString();

                    string trigger = slideObject.TimeLine.MainSequence[pageanimation].Timing.TriggerType.ToString();


                    string anim = slideObject.TimeLine.MainSequence[pageanimation].EffectType.ToString();
                    string behaviors = slideObject.TimeLine.MainSequence[pageanimation].Behaviors.Count.ToString();
                    if (slideObject.TimeLine.MainSequence[pageanimation].Behaviors.Count > 0)
                    {
                        for (int behaviorcount = 1; behaviorcount <= slideObject.TimeLine.MainSequence[pageanimation].Behaviors.Count; behaviorcount++)
                        {
                            PowerPoint.AnimationBehavior mbehavior = slideObject.TimeLine.MainSequence[pageanimation].Behaviors[behaviorcount];
                            string behaviors1 = slideObject.TimeLine.MainSequence[pageanimation].Behaviors[behaviorcount].Type.ToString();
                        }

                    }
                    // A shape-click trigger is detected here by comparing against
                    // msoAnimTriggerOnShapeClick; nothing from this branch goes into the table.
                    if (slideObject.TimeLine.MainSequence[pageanimation].Timing.TriggerType == PowerPoint.MsoAnimTriggerType.msoAnimTriggerOnShapeClick)
                    {
                        string xyz = slideObject.TimeLine.MainSequence[1].Timing.TriggerType.ToString();
                    }



                }
                catch (Exception exc)
                {
                }
            }




         }
         #endregion CreateAnimation
    }
}
