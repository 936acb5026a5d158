/*
 * Converts the current PowerPoint sound or movie shape in m_PPTShape into a "type" element on the
 * shared m_XmlWriter. Both methods first make sure an HTML export of the presentation exists at
 * PPTHtmlName and load the current slide's HTML into sSlideHTML. They then write the media kind,
 * z-order and geometry, increment the shared m_CtrMedia counter, and treat the media as embedded
 * when its source name is empty. ProcessMediaSearchMedia hands copying to
 * CopyNSaveMediaSearchMedia and records an HTML file name. ProcessMedia also renders a preview
 * image, handles a "NAR" prefix, and writes sequences and action settings before closing the
 * element. Shapes of any other media type produce no output.
 */
using System;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.Xml.XPath;
using Microsoft.Office.Interop.PowerPoint;
using System.Drawing.Text;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        /// <summary>
        /// Media Process for Search Media
        /// </summary>
        private void ProcessMediaSearchMedia()
        {
            // Holds the media path returned by the copy helper, reduced to a bare file name for
            // linked media.
            string sImgPath = "";

            // Any other media type falls through, so nothing is written and the counter is not
            // touched.
            if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound || m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeMovie)
            {
                // The HTML export is done once; later media shapes reuse the existing file. The
                // third SaveAs argument, msoFalse, turns off TrueType font embedding.
                if (!File.Exists(PPTHtmlName))
                    m_PPTPresentation.SaveAs(PPTHtmlName, PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);

                // The slide's HTML is loaded into the shared sSlideHTML field before the copy
                // helper runs.
                sSlideHTML = OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);

                // This element stays open through the child elements below and is closed by the
                // final WriteEndElement.
                m_XmlWriter.WriteStartElement("type");

                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    m_XmlWriter.WriteAttributeString("name", "audio");
                else
                    m_XmlWriter.WriteAttributeString("name", "movie");
                m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
                m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
                m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
                m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
                m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());

                // The counter is shared with ProcessMedia, which uses it to number preview image
                // file names.
                m_CtrMedia++;

                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    m_XmlWriter.WriteElementString("format", m_PPTShape.SoundFormat.Type.ToString().Substring(13));
                else
                    m_XmlWriter.WriteElementString("format", "MOVIE FILE");

                // Filled through the out parameter of CopyNSaveMediaSearchMedia and written as
                // htmlfilename.
                string htmlpath = "";

                // true indicates that media is embedded in the presentation
                bool IsMediaEmbedded;
                // Sound shapes are checked through SoundFormat and movies through LinkFormat. An
                // empty SourceFullName means there is no external file, so the media counts as
                // embedded.
                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                {
                    if (m_PPTShape.SoundFormat.SourceFullName.Length == 0)
                        IsMediaEmbedded = true;
                    else
                        IsMediaEmbedded = false;
                }
                else
                {
                    if (m_PPTShape.LinkFormat.SourceFullName.Length == 0)
                        IsMediaEmbedded = true;
                    else
                        IsMediaEmbedded = false;
                }

                // Passes the shape Id and the kind label, so the helper can locate and name the
                // media.
                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    sImgPath = CopyNSaveMediaSearchMedia(IsMediaEmbedded, m_PPTShape.Id, "audio", out htmlpath);
                else
                    sImgPath = CopyNSaveMediaSearchMedia(IsMediaEmbedded, m_PPTShape.Id, "movie", out htmlpath);

                if (IsMediaEmbedded)
                    m_XmlWriter.WriteElementString("embedded", "T");
                else
                {
                    m_XmlWriter.WriteElementString("embedded", "F");
                    // Linked media has its shape link repointed at the returned copy, which
                    // changes the open presentation. Only the file name after the last backslash
                    // is written, so "C:\out\clip.avi" becomes "clip.avi". A path with no
                    // backslash stays whole, because LastIndexOf returns -1 and the substring
                    // starts at 0.
                    m_PPTShape.LinkFormat.SourceFullName = sImgPath;
                    sImgPath = sImgPath.Substring(sImgPath.LastIndexOf("\\") + 1);
                }
                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    m_XmlWriter.WriteElementString("audiopath", sImgPath);
                else
                    m_XmlWriter.WriteElementString("moviepath", sImgPath);
                m_XmlWriter.WriteElementString("htmlfilename", htmlpath);
                // Closes the "type" element opened above.
                m_XmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Media Process
        /// </summary>
        private void ProcessMedia()
        {
            // Every log call in this method is guarded by boolMediaLog, so logging never changes
            // the XML output.
            if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Process Media Started" + Environment.NewLine, "EC_5228"); }

            string sImgPath = "";

            if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound || m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeMovie)
            {
                if (!File.Exists(PPTHtmlName))
                    m_PPTPresentation.SaveAs(PPTHtmlName, PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);

                if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Html file at " + PPTHtmlName + Environment.NewLine, "EC_5244"); }
                sSlideHTML = OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);
                if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Open Html file : " + PPTHtmlName + Environment.NewLine, "EC5251"); }
                m_XmlWriter.WriteStartElement("type");

                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    m_XmlWriter.WriteAttributeString("name", "audio");
                else
                    m_XmlWriter.WriteAttributeString("name", "movie");
                m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
                m_XmlWriter.WriteAttributeString("left", m_PPTShape.Left.ToString());
                m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
                m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
                m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
                if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Write Element Tags : " + Environment.NewLine, "EC_5267"); }
                m_CtrMedia++;
                // The preview image name uses the counter after its increment. With m_MediaPath
                // "C:\out" and m_CtrMedia 3, it becomes "C:\out\audio3.png".
                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    sImgPath = m_MediaPath + "\\audio" + m_CtrMedia + ".png";
                else
                    sImgPath = m_MediaPath + "\\movie" + m_CtrMedia + ".png";
                // An image already on disk is not rendered again. A shape with zero width or
                // height is passed false as the third argument instead of true.
                if (!File.Exists(sImgPath))
                {
                    if (m_PPTShape.Width == 0 || m_PPTShape.Height == 0)
                        CopyNSaveShape(sImgPath, false, false);
                    else
                        CopyNSaveShape(sImgPath, false, true);
                }
                m_XmlWriter.WriteElementString("imgpath", sImgPath);
                if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Save Iamge at path : " + sImgPath + Environment.NewLine, "PM_5292"); }
                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    m_XmlWriter.WriteElementString("format", m_PPTShape.SoundFormat.Type.ToString().Substring(13));
                else
                    m_XmlWriter.WriteElementString("format", "MOVIE FILE");

                // These keep their defaults if CopyNSaveMedia throws; the method writes none of
                // them to the XML.
                long vReadStartPos = 0;
                long vReadEndPos = 0;
                string narration = "";
                // true indicates that media is embedded in the presentation
                bool IsMediaEmbedded;
                if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                {
                    if (m_PPTShape.SoundFormat.SourceFullName.Length == 0)
                        IsMediaEmbedded = true;
                    else
                        IsMediaEmbedded = false;
                }
                else
                {
                    if (m_PPTShape.LinkFormat.SourceFullName.Length == 0)
                        IsMediaEmbedded = true;
                    else
                        IsMediaEmbedded = false;
                }
                if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Source Embedding status : " + IsMediaEmbedded + Environment.NewLine, "EC_5320"); }
                try
                {
                    if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                    {
                        try
                        {
                            // Any exception from the copy is swallowed. In that case sImgPath
                            // still holds the preview PNG path, which is then written as the audio
                            // or movie path.
                            sImgPath = CopyNSaveMedia(IsMediaEmbedded, m_PPTShape.Id, out vReadStartPos, out vReadEndPos, "audio", out narration);
                        }
                        catch
                        {

                        }
                        
                    }
                    else
                    {
                        try
                        {
                            sImgPath = CopyNSaveMedia(IsMediaEmbedded, m_PPTShape.Id, out vReadStartPos, out vReadEndPos, "movie", out narration);
                        }
                        catch
                        {

                        }
                        
                    }
                    // A "NAR" prefix on the returned path marks narration. "NARC:\a.wav" writes
                    // narration "T" and leaves "C:\a.wav". A value that is exactly "NAR" is not
                    // stripped, because its length must exceed 3.
                    if (sImgPath.Length > 3 && sImgPath.Substring(0, 3).Equals("NAR"))
                    {
                        sImgPath = sImgPath.Substring(3);
                        m_XmlWriter.WriteElementString("narration", "T");
                    }
                    // Unlike the search variant, the shape's link is left unchanged here and the
                    // full returned path is written.
                    if (IsMediaEmbedded)
                        m_XmlWriter.WriteElementString("embedded", "T");
                    else
                        m_XmlWriter.WriteElementString("embedded", "F");
                    if (m_PPTShape.MediaType == PowerPoint.PpMediaType.ppMediaTypeSound)
                        m_XmlWriter.WriteElementString("audiopath", sImgPath);
                    else
                        m_XmlWriter.WriteElementString("moviepath", sImgPath);
                    try
                    {
                        // Sequences and action settings are written inside the still-open "type"
                        // element. If they fail, the error is logged and the element is still
                        // closed, so the writer stays balanced.
                        ShapeSequences(m_PPTShape.Id, false, 0);
                        ProcessActionsettings();
                        m_XmlWriter.WriteEndElement();
                    }
                    catch (Exception ExMessg)
                    {
                        string sss = ExMessg.ToString();
                        if (boolMediaLog) { writeLogFileObject.WriteLog(logFilePath, "Media sequence processing failed : " + sss + Environment.NewLine, "EC_5320"); }
                        m_XmlWriter.WriteEndElement();
                    }
                }
                catch
                {
                    // Any other failure after the element was opened still closes it, so the
                    // elements written for later shapes keep their nesting.
                    m_XmlWriter.WriteEndElement();
                }
            }
        }
    }
}
