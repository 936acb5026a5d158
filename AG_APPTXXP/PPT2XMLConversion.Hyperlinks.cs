/*
 * Maps PowerPoint hyperlinks to character positions in their shapes' text, then rewrites sentence
 * text with HTML anchor tags. GetHyperLinkPosition walks every slide and text shape. It finds each
 * slide hyperlink's display text by briefly swapping it for a same-length string from
 * GenerateNumber, and gives it a sentence number from the line boundaries that
 * funcGetShapeSentences computes. EmbedHyperlinkText reads hyperlink rows with these columns from
 * the dtHyperLinks field and splices anchors into one sentence at a time. Positions are zero-based
 * offsets into the shape's whole text, stored as strings.
 */
using System;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using WelteVan.CM.Rebuild.Flash;
using WelteVan.CM.Rebuild.Flash.PPT2XMLXP;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using core = Microsoft.Office.Core;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        /// <summary>
        /// Builds one row per hyperlink found in a text shape. Each row holds the display text, the
        /// address, the start offset and length in the shape text, the slide and shape identity,
        /// and a one-based sentence number. A hyperlink whose text is not in the current shape gets
        /// no row for that shape. An exception on a shape silently skips the rest of that shape's
        /// hyperlinks.
        /// </summary>
        private DataTable GetHyperLinkPosition(PowerPoint.Presentation objPptPresentation)
        {
            // Every column is typed string, so numeric values such as hlinkLocation are stored as
            // text and must be converted back before they are compared.
            DataTable dtHyperLink = new DataTable();
            dtHyperLink.Columns.Add("hLinkIndex", typeof(string));
            dtHyperLink.Columns.Add("displayText", typeof(string));
            dtHyperLink.Columns.Add("address", typeof(string));
            dtHyperLink.Columns.Add("sentenseNumber", typeof(string));
            dtHyperLink.Columns.Add("hlinkLocation", typeof(string));
            dtHyperLink.Columns.Add("hlinkLength", typeof(string));
            dtHyperLink.Columns.Add("slideId", typeof(string));
            dtHyperLink.Columns.Add("slideIndex", typeof(string));
            dtHyperLink.Columns.Add("shapeId", typeof(string));
            dtHyperLink.Columns.Add("shapeName", typeof(string));
            dtHyperLink.Columns.Add("textRangeText", typeof(string));

            foreach (PowerPoint.Slide objSlide in objPptPresentation.Slides)
            {
                int iSlideId = objSlide.SlideID;
                int iSlideIndex = objSlide.SlideIndex;

                foreach (PowerPoint.Shape objShape in objSlide.Shapes)
                {
                    try
                    {
                        // Only shapes with non-empty text are examined, and the HasTextFrame test
                        // comes first so TextRange is not read on shapes without a text frame.
                        if (objShape.HasTextFrame == core.MsoTriState.msoTrue && objShape.TextFrame.TextRange.Length > 0)
                        {
                            // Stays an empty table when the slide has no hyperlinks; in that case
                            // the loop below does not run either.
                            DataTable dataTableSentences = new DataTable();
                            //Create, if hyperlink are present otherwise avoid overhead
                            if (objSlide.Hyperlinks.Count > 0)
                                dataTableSentences = funcGetShapeSentences(objShape);//shape text

                            // Hyperlinks belong to the slide, not the shape, so every text shape
                            // checks every slide hyperlink. The PowerPoint collection is
                            // one-based, hence the loop from 1 to Count.
                            for (int intHyperLink = 1; intHyperLink <= objSlide.Hyperlinks.Count; intHyperLink++)
                            {
                                string displayText = objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay;
                                // The display text is swapped for a generated string of the same
                                // length, so IndexOf looks for that string rather than the real
                                // text. The original text is restored right after the search, and
                                // because the lengths match, the offset found holds for the
                                // restored text.
                                string tempString = GenerateNumber(objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay.Length);
                                objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay = objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay.Replace((objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay), tempString);
                                string hLinkLocation = (objShape.TextFrame.TextRange.Text.IndexOf(tempString).ToString());
                                objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay = objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay.Replace((objSlide.Hyperlinks.Item(intHyperLink).TextToDisplay), displayText);


                                // -1 means the placeholder was not in this shape's text, so the
                                // hyperlink sits in another shape and gets no row here.
                                if (hLinkLocation == "-1") { continue; }

                                DataRow drHyperLink = dtHyperLink.NewRow();
                                drHyperLink["hLinkIndex"] = intHyperLink;

                                drHyperLink["displayText"] = displayText;
                                drHyperLink["address"] = objSlide.Hyperlinks.Item(intHyperLink).Address;
                                drHyperLink["hlinkLocation"] = hLinkLocation;

                                // This length equals the placeholder's length, so hlinkLocation
                                // plus hlinkLength is the offset just past the link.
                                drHyperLink["hlinkLength"] = displayText.Length;


                                drHyperLink["slideId"] = objSlide.SlideID;
                                drHyperLink["slideIndex"] = objSlide.SlideIndex;
                                drHyperLink["shapeId"] = objShape.Id;
                                drHyperLink["shapeName"] = objShape.Name;
                                drHyperLink["textRangeText"] = objShape.TextFrame.TextRange.Text;
                                // With one line or none, the link is in sentence 1. Otherwise the
                                // lines are scanned from last to first, and the first line whose
                                // end is below the location decides: the link is in the next line,
                                // numbered x + 2 because x is zero-based. Example with ends 10, 25
                                // and 40 and location 30: row 2 (end 40) does not decide, row 1
                                // (end 25) is below 30, so the number is 3. A location of 5
                                // reaches row 0 and gets 1.
                                if (dataTableSentences.Rows.Count > 1)
                                {
                                    bool flag = true;
                                    for (int x = dataTableSentences.Rows.Count - 1; x >= 0; x--)
                                    {
                                        if (flag)
                                        {
                                            if (Convert.ToInt32(hLinkLocation) <= Convert.ToInt32(dataTableSentences.Rows[x]["sentenceEndingIndex"].ToString()))//compare hlinklocation with textrange sentence
                                            {
                                                if (x == 0)
                                                {
                                                    drHyperLink["sentenseNumber"] = (x + 1);
                                                    flag = false;
                                                }
                                            }
                                            else
                                            {
                                                drHyperLink["sentenseNumber"] = (x + 2);
                                                flag = false;
                                            }
                                        }
                                    }
                                }
                                else
                                    drHyperLink["sentenseNumber"] = 1;
                                dtHyperLink.Rows.Add(drHyperLink);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return dtHyperLink;
        }

        //create sentence
        private DataTable funcGetShapeSentences(PowerPoint.Shape objShape)
        {
            // Splits the shape text on CRLF and records each piece's start and end offsets. The
            // end is the start plus the length, so it points just past the last character, and
            // each next start adds 2 to skip the separator. Example: "Hello\r\nWorld" gives 0 to
            // 5, then 7 to 12. sentenceCount holds the zero-based row position. On an exception
            // the error is written to the console and the partly filled table is returned.
            DataTable dtShapeSentences = new DataTable();
            dtShapeSentences.Columns.Add("shapeId", typeof(string));
            dtShapeSentences.Columns.Add("shapeName", typeof(string));
            dtShapeSentences.Columns.Add("sentenceCount", typeof(string));
            dtShapeSentences.Columns.Add("sentenceStartingIndex", typeof(string));
            dtShapeSentences.Columns.Add("sentenceEndingIndex", typeof(string));
            try
            {
                string fullText = objShape.TextFrame.TextRange.Text;
                if (fullText.Length > 0)
                {
                    string[] sentences = Regex.Split(fullText, "\r\n");
                    foreach (string sentence in sentences)
                    {
                        DataRow drShapeSentence = dtShapeSentences.NewRow();
                        drShapeSentence["shapeId"] = (objShape.Id).ToString();
                        drShapeSentence["shapeName"] = objShape.Name.ToString();
                        drShapeSentence["sentenceCount"] = dtShapeSentences.Rows.Count.ToString();
                        if (dtShapeSentences.Rows.Count > 0)
                            drShapeSentence["sentenceStartingIndex"] = Convert.ToString(Convert.ToInt32(dtShapeSentences.Rows[dtShapeSentences.Rows.Count - 1]["sentenceEndingIndex"].ToString()) + 2);
                        else
                            drShapeSentence["sentenceStartingIndex"] = "0";

                        drShapeSentence["sentenceEndingIndex"] = Convert.ToString(Convert.ToInt32(drShapeSentence["sentenceStartingIndex"]) + sentence.Length);
                        dtShapeSentences.Rows.Add(drShapeSentence);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
            }
            return dtShapeSentences;
        }

        /// <summary>
        /// Returns a string of intRequestLength characters taken from chars at offsets derived from
        /// the current clock, so two calls can differ. A zero or negative length, or any exception,
        /// gives an empty string.
        /// </summary>
        private string GenerateNumber(int intRequestLength)
        {
            try
            {
                if (intRequestLength > 0)
                {
                    string returnString = "";
                    string chars = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz!@#$%^&*123456789~0";
                    int start = 1;
                    int length = 3;
                    // length only serves as a divisor for choosing the first offset. The modulo
                    // keeps it in 0 to 59, and a zero is recomputed and raised by 13, so the
                    // divisions below never divide by zero.
                    length = ((DateTime.Now.Minute * intRequestLength) + DateTime.Now.Second + DateTime.Now.Millisecond) % 60;
                    if (length <= 0)
                        length = (((DateTime.Now.Minute * intRequestLength) + DateTime.Now.Second + DateTime.Now.Millisecond) % 60) + 13;

                    // Requests of 50 or more characters keep the starting offset of 1.
                    if (intRequestLength < 50)
                    {
                        if (chars.Length / length % 2 == 0)
                            start = chars.Length / length + 1;
                        else
                            start = chars.Length % length;
                    }

                    for (int j = 1; j <= intRequestLength; j++)
                    {
                        // Each step advances the offset by the current second times the step
                        // number. When the second is 0 the offset does not move, and the same
                        // character repeats.
                        start = start + (DateTime.Now.Second * j);

                        // Reducing modulo 70 until the offset is no longer past the last index
                        // keeps the one-character Substring within chars.
                        while (start > chars.Length - 1)
                        {
                            start = (start % 70);
                        }

                        returnString += chars.Substring(start, 1);

                    }
                    return returnString;
                }
                return "";
            }
            catch (Exception ex)
            {
                Console.Write(ex.ToString());
                return "";
            }
        }

        //Add href blank link to sentence
        private string EmbedHyperlinkText(string shapeId, string sentenceNumber, string sentenceText, int intSentenceStartIndex)
        {
            // Stays empty unless at least one hyperlink fits inside the sentence, so a sentence
            // without links yields an empty string, not its original text.
            string sentenceString = "";
            try
            {
                int intSentenceEmbeddedStartIndex = 0;
                // Hyperlink locations are offsets into the whole shape text, so the sentence's
                // offset is intSentenceStartIndex minus one; a caller passing 1 places the
                // sentence at offset 0. intSentenceEmbeddedStartIndex marks where, within the
                // sentence, the text not yet copied begins.
                int intSentenceIndex = intSentenceStartIndex - 1;
                int intSentenceTextLength = sentenceText.Length;

                DataTable dtSentenceProperties = dtHyperLinks;
                // Rows are filtered on m_PPTShape's Id and the sentence number. Select's sort
                // compares strings, so "10" would come before "9"; Array.Sort reorders them
                // numerically, which the left-to-right splicing below depends on.
                DataRow[] drSelectHLinksOfShape = dtSentenceProperties.Select("shapeId = " + m_PPTShape.Id.ToString() + "and sentenseNumber =" + Convert.ToInt32(sentenceNumber) + "", "hlinkLocation");
                Array.Sort(drSelectHLinksOfShape, (a, b) => Convert.ToInt32(a["hlinkLocation"].ToString()).CompareTo(Convert.ToInt32(b["hlinkLocation"].ToString())));
                string embeddedString = "";
                if (drSelectHLinksOfShape.Length > 0)
                {
                    for (int intHyperlink = 1; intHyperlink <= drSelectHLinksOfShape.Length; intHyperlink++)
                    {
                        int hlinkLocation = Convert.ToInt32(drSelectHLinksOfShape[intHyperlink - 1]["hlinkLocation"].ToString());
                        int hlinkLength = Convert.ToInt32(drSelectHLinksOfShape[intHyperlink - 1]["hlinkLength"].ToString());

                        //To embed hyperlink in sentence its sentence start index should below and its sentence end index should greater than hlink location
                        if (intSentenceIndex <= hlinkLocation && (intSentenceIndex + intSentenceTextLength) >= (hlinkLocation + hlinkLength) && (hlinkLocation - intSentenceIndex) >= intSentenceEmbeddedStartIndex)
                        {
                            // A link is spliced only if it lies wholly inside the sentence and
                            // starts at or after the end of the previous link, so overlapping
                            // links are skipped. Example: for sentence "See docs here" at offset 0
                            // and a link at 4 of length 4, part_1 is "See ", the copy position
                            // moves to 8, and part_3 is " here", giving "See <a ...>docs</a>
                            // here".
                            string part_1String = sentenceText.Substring(intSentenceEmbeddedStartIndex, (hlinkLocation - intSentenceIndex) - intSentenceEmbeddedStartIndex);
                            intSentenceEmbeddedStartIndex = (hlinkLocation + hlinkLength) - intSentenceIndex;
                            // Address and display text are HTML-encoded, so characters such as <
                            // or & in them do not break the tag. The anchor text comes from the
                            // table's displayText, not from the sentence.
                            string part_2String = "<a href='" + WebUtility.HtmlEncode(drSelectHLinksOfShape[intHyperlink - 1]["address"].ToString()) + "' _target='blank' >" + WebUtility.HtmlEncode(drSelectHLinksOfShape[intHyperlink - 1]["displayText"].ToString()) + "</a>";
                            string part_3String = "";
                            try
                            { part_3String = sentenceText.Substring(intSentenceEmbeddedStartIndex, intSentenceTextLength - intSentenceEmbeddedStartIndex); }
                            catch
                            { part_3String = sentenceText.Substring(intSentenceEmbeddedStartIndex); }
                            // embeddedString keeps everything up to the latest anchor, and
                            // sentenceString is rebuilt each time with the remaining tail. After
                            // the loop it holds every spliced anchor plus the text after the last
                            // one.
                            embeddedString += part_1String + part_2String;
                            sentenceString = embeddedString + part_3String;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sentenceString;
        }
        //End Embed sentence with Hyperlink
    }
}
