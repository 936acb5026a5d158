/*
 * Writes a PowerPoint presentation's per-shape animation sequences, mouse action settings and
 * per-slide elements into XML through the shared writer m_XmlWriter, exports the current shape as
 * an image, and rescales path strings. ProcessSlideMedia drives the outer loop: for each chosen
 * slide it sets m_PPTSlide, opens a slide element and hands the slide to ProcessShapeSearchMedia.
 * The other methods then act on the shape held in m_PPTShape and write into whatever element is
 * open at the time. ShapeSequences reads rows from the string table aSeq, with one row per effect
 * and one column per property. Each method that catches errors rethrows ThreadAbortException and
 * logs the rest, so one bad shape or slide does not stop the run.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
	public partial class PPT2XMLConversion
	{
        /// <summary>
        /// Writes one animation element per matching row of aSeq, nested inside whatever element
        /// the caller has open; column 0 holds the shape id, column 7 the paragraph number, where
        /// "-1" marks an effect on the whole shape, and column 9 the effect index. Times are stored
        /// in seconds and written in milliseconds, and Convert uses the current culture both to
        /// parse and to format them, so the table and the output share one decimal format.
        /// </summary>
        private void ShapeSequences(Int32 ShapeID, Boolean IsShapeText, Int32 ParagraphNo)
        {
            // Holds the index of the last animation written in the text branch, so a whole-shape
            // row is not written twice in a row for the same effect index.
            int Index = 0;
            // For a non-text shape, every row with a matching shape id is written, whatever its
            // paragraph column holds.
            if (!IsShapeText)
            {
                for (int I = 0; I <= aSeq.GetUpperBound(0); I++)
                {
                    if (aSeq[I, 0] == ShapeID.ToString())
                    {
                        Index = Convert.ToInt32(aSeq[I, 9]);
                        m_XmlWriter.WriteStartElement("animation");
                        m_XmlWriter.WriteAttributeString("index", aSeq[I, 9]);
                        m_XmlWriter.WriteAttributeString("rIndex", aSeq[I, 29]);
                        m_XmlWriter.WriteAttributeString("exit", aSeq[I, 10]);
                        m_XmlWriter.WriteElementString("effecttype", aSeq[I, 1]);
                        m_XmlWriter.WriteElementString("advancemode", aSeq[I, 2]);
                        // Example: a start of "1.5" seconds becomes "1500".
                        m_XmlWriter.WriteElementString("starttime", Convert.ToString(Convert.ToDouble(aSeq[I, 3]) * 1000));

                        // With normal timing, rstarttime repeats starttime; otherwise it comes
                        // from column 26.
                        if (useNormalTiming)
                            m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[I, 3]) * 1000));
                        else
                            m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[I, 26]) * 1000));

                        // Duration is written in milliseconds either way; this string is formatted
                        // first so a value in exponent form ("1E-05") can be spotted.
                        string sTemp = Convert.ToString(Convert.ToDouble(aSeq[I, 4]) * 1000);
                        if (sTemp.IndexOf("E") == -1)
                            m_XmlWriter.WriteElementString("duration", Convert.ToString(Convert.ToDouble(aSeq[I, 4]) * 1000));
                        else
                            m_XmlWriter.WriteElementString("duration", sTemp);

                        m_XmlWriter.WriteElementString("repeatcount", aSeq[I, 5]);
                        m_XmlWriter.WriteElementString("visible", aSeq[I, 8]);

                        // If end times 1000 only prints in exponent form, for example a tiny value
                        // such as 1E-17, "1000" is written in its place.
                        sTemp = Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000d);
                        if (sTemp.IndexOf("E") == -1)
                            m_XmlWriter.WriteElementString("end", Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000));
                        else
                            m_XmlWriter.WriteElementString("end", "1000");

                        // Under normal timing rend repeats the end value and reuses the exponent
                        // test on sTemp from the end step, so it gets the same "1000" substitute.
                        if (useNormalTiming)
                        {
                            if (sTemp.IndexOf("E") == -1)
                                m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("rend", "1000");
                        }
                        else
                            m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[I, 27]) * 1000));

                        // EffectInfo carries columns 11 to 16 as attributes, in the order they are
                        // written.
                        m_XmlWriter.WriteStartElement("EffectInfo");
                        m_XmlWriter.WriteAttributeString("aftereffect", aSeq[I, 11]);
                        m_XmlWriter.WriteAttributeString("animatebkgrnd", aSeq[I, 12]);
                        m_XmlWriter.WriteAttributeString("animatetextinrev", aSeq[I, 13]);
                        m_XmlWriter.WriteAttributeString("charteffectlevel", aSeq[I, 14]);
                        m_XmlWriter.WriteAttributeString("soundeffectname", aSeq[I, 15]);
                        m_XmlWriter.WriteAttributeString("textuniteffect", aSeq[I, 16]);
                        m_XmlWriter.WriteEndElement();

                        // Columns 17 to 21 and 28 are always written, even when they are empty
                        // strings.
                        m_XmlWriter.WriteStartElement("effectparams");
                        m_XmlWriter.WriteAttributeString("amount", aSeq[I, 17]);
                        m_XmlWriter.WriteAttributeString("dimcolor", aSeq[I, 28]);
                        m_XmlWriter.WriteAttributeString("color2", aSeq[I, 18]);
                        m_XmlWriter.WriteAttributeString("direction", aSeq[I, 19]);
                        m_XmlWriter.WriteAttributeString("newfont", aSeq[I, 20]);
                        m_XmlWriter.WriteAttributeString("size", aSeq[I, 21]);

                        // path, GSByX and GSByY are left out entirely when their cell is empty, so
                        // readers must treat these attributes as optional.
                        if (!aSeq[I, 22].Equals(""))
                            m_XmlWriter.WriteAttributeString("path", aSeq[I, 22]);
                        if (!aSeq[I, 23].Equals(""))
                            m_XmlWriter.WriteAttributeString("GSByX", aSeq[I, 23]);
                        if (!aSeq[I, 24].Equals(""))
                            m_XmlWriter.WriteAttributeString("GSByY", aSeq[I, 24]);
                        m_XmlWriter.WriteEndElement();
                        // Closes the animation element opened for this row.
                        m_XmlWriter.WriteEndElement();
                    }
                }
            }
            else
            {
                // Text branch: a row matches when it has this shape id and is either for the
                // requested paragraph or for the whole shape ("-1").
                for (int I = 0; I <= aSeq.GetUpperBound(0); I++)
                {
                    if (aSeq[I, 0] == ShapeID.ToString() && (aSeq[I, 7] == ParagraphNo.ToString() || aSeq[I, 7] == "-1"))
                    {
                        // A ParagraphNo of -110 asks for whole-shape effects, which are written
                        // here and their index saved in Index.
                        if (aSeq[I, 7] == "-1" && ParagraphNo == -110)
                        {
                            Index = Convert.ToInt32(aSeq[I, 9]);
                            m_XmlWriter.WriteStartElement("animation");
                            m_XmlWriter.WriteAttributeString("index", aSeq[I, 9]);
                            m_XmlWriter.WriteAttributeString("rIndex", aSeq[I, 29]);
                            m_XmlWriter.WriteAttributeString("exit", aSeq[I, 10]);
                            m_XmlWriter.WriteElementString("effecttype", aSeq[I, 1]);
                            m_XmlWriter.WriteElementString("advancemode", aSeq[I, 2]);
                            m_XmlWriter.WriteElementString("starttime", Convert.ToString(Convert.ToDouble(aSeq[I, 3]) * 1000));

                            if (useNormalTiming)
                                m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[I, 3]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[I, 26]) * 1000));

                            string sTemp = Convert.ToString(Convert.ToDouble(aSeq[I, 4]) * 1000);
                            if (sTemp.IndexOf("E") == -1)
                                m_XmlWriter.WriteElementString("duration", Convert.ToString(Convert.ToDouble(aSeq[I, 4]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("duration", sTemp);

                            m_XmlWriter.WriteElementString("repeatcount", aSeq[I, 5]);
                            m_XmlWriter.WriteElementString("visible", aSeq[I, 8]);

                            sTemp = Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000d);
                            if (sTemp.IndexOf("E") == -1)
                                m_XmlWriter.WriteElementString("end", Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("end", "1000");

                            if (useNormalTiming)
                            {
                                if (sTemp.IndexOf("E") == -1)
                                    m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000));
                                else
                                    m_XmlWriter.WriteElementString("rend", "1000");
                            }
                            else
                                m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[I, 27]) * 1000));

                            m_XmlWriter.WriteStartElement("EffectInfo");
                            m_XmlWriter.WriteAttributeString("aftereffect", aSeq[I, 11]);
                            m_XmlWriter.WriteAttributeString("animatebkgrnd", aSeq[I, 12]);
                            m_XmlWriter.WriteAttributeString("animatetextinrev", aSeq[I, 13]);
                            m_XmlWriter.WriteAttributeString("charteffectlevel", aSeq[I, 14]);
                            m_XmlWriter.WriteAttributeString("soundeffectname", aSeq[I, 15]);
                            m_XmlWriter.WriteAttributeString("textuniteffect", aSeq[I, 16]);
                            m_XmlWriter.WriteEndElement();

                            m_XmlWriter.WriteStartElement("effectparams");
                            m_XmlWriter.WriteAttributeString("amount", aSeq[I, 17]);
                            m_XmlWriter.WriteAttributeString("dimcolor", aSeq[I, 28]);
                            m_XmlWriter.WriteAttributeString("color2", aSeq[I, 18]);
                            m_XmlWriter.WriteAttributeString("direction", aSeq[I, 19]);
                            m_XmlWriter.WriteAttributeString("newfont", aSeq[I, 20]);
                            m_XmlWriter.WriteAttributeString("size", aSeq[I, 21]);

                            if (!aSeq[I, 22].Equals(""))
                                m_XmlWriter.WriteAttributeString("path", aSeq[I, 22]);
                            if (!aSeq[I, 23].Equals(""))
                                m_XmlWriter.WriteAttributeString("GSByX", aSeq[I, 23]);
                            if (!aSeq[I, 24].Equals(""))
                                m_XmlWriter.WriteAttributeString("GSByY", aSeq[I, 24]);
                            m_XmlWriter.WriteEndElement();
                            m_XmlWriter.WriteEndElement();
                        }
                        // Trace: for a whole-shape row with ParagraphNo -110, the block above has
                        // just set Index to this row's index, so the test fails and nothing is
                        // written twice. For the same row with ParagraphNo 2, Index holds the
                        // previous row's index, so the row is written here. Paragraph-specific
                        // rows always pass.
                        if (aSeq[I, 7] != "-1" || Index != Convert.ToInt32(aSeq[I, 9]))
                        {
                            // Remembering the index lets a later whole-shape row with the same
                            // index be skipped.
                            Index = Convert.ToInt32(aSeq[I, 9]);

                            m_XmlWriter.WriteStartElement("animation");
                            m_XmlWriter.WriteAttributeString("index", aSeq[I, 9]);
                            m_XmlWriter.WriteAttributeString("rIndex", aSeq[I, 29]);
                            m_XmlWriter.WriteAttributeString("exit", aSeq[I, 10]);
                            m_XmlWriter.WriteElementString("effecttype", aSeq[I, 1]);
                            m_XmlWriter.WriteElementString("advancemode", aSeq[I, 2]);
                            m_XmlWriter.WriteElementString("starttime", Convert.ToString(Convert.ToDouble(aSeq[I, 3]) * 1000));

                            if (useNormalTiming)
                                m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[I, 3]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[I, 26]) * 1000));

                            string sTemp = Convert.ToString(Convert.ToDouble(aSeq[I, 4]) * 1000);
                            if (sTemp.IndexOf("E") == -1)
                                m_XmlWriter.WriteElementString("duration", Convert.ToString(Convert.ToDouble(aSeq[I, 4]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("duration", sTemp);

                            m_XmlWriter.WriteElementString("repeatcount", aSeq[I, 5]);
                            m_XmlWriter.WriteElementString("visible", aSeq[I, 8]);

                            sTemp = Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000d);
                            if (sTemp.IndexOf("E") == -1)
                                m_XmlWriter.WriteElementString("end", Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000));
                            else
                                m_XmlWriter.WriteElementString("end", "1000");

                            if (useNormalTiming)
                            {
                                if (sTemp.IndexOf("E") == -1)
                                    m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[I, 6]) * 1000));
                                else
                                    m_XmlWriter.WriteElementString("rend", "1000");
                            }
                            else
                                m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[I, 27]) * 1000));

                            m_XmlWriter.WriteStartElement("EffectInfo");
                            m_XmlWriter.WriteAttributeString("aftereffect", aSeq[I, 11]);
                            m_XmlWriter.WriteAttributeString("animatebkgrnd", aSeq[I, 12]);
                            m_XmlWriter.WriteAttributeString("animatetextinrev", aSeq[I, 13]);
                            m_XmlWriter.WriteAttributeString("charteffectlevel", aSeq[I, 14]);
                            m_XmlWriter.WriteAttributeString("soundeffectname", aSeq[I, 15]);
                            m_XmlWriter.WriteAttributeString("textuniteffect", aSeq[I, 16]);
                            m_XmlWriter.WriteEndElement();

                            m_XmlWriter.WriteStartElement("effectparams");
                            m_XmlWriter.WriteAttributeString("amount", aSeq[I, 17]);
                            m_XmlWriter.WriteAttributeString("dimcolor", aSeq[I, 28]);
                            m_XmlWriter.WriteAttributeString("color2", aSeq[I, 18]);
                            m_XmlWriter.WriteAttributeString("direction", aSeq[I, 19]);
                            m_XmlWriter.WriteAttributeString("newfont", aSeq[I, 20]);
                            m_XmlWriter.WriteAttributeString("size", aSeq[I, 21]);

                            if (!aSeq[I, 22].Equals(""))
                                m_XmlWriter.WriteAttributeString("path", aSeq[I, 22]);
                            if (!aSeq[I, 23].Equals(""))
                                m_XmlWriter.WriteAttributeString("GSByX", aSeq[I, 23]);
                            if (!aSeq[I, 24].Equals(""))
                                m_XmlWriter.WriteAttributeString("GSByY", aSeq[I, 24]);
                            m_XmlWriter.WriteEndElement();
                            m_XmlWriter.WriteEndElement();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports m_PPTShape as a PNG to sFileName. When boolIsEmf is set, it also writes an EMF
        /// export, redrawn at the PNG's pixel size or three times that size, next to it under the
        /// same base name with an .emf extension.
        /// </summary>
        private void CopyNSaveShape(string sFileName, bool saveasgif, bool boolEmf5Times)
        {
            try
            {
                PowerPoint.Shape shpFrom = m_PPTShape;
                try
                {
                    // Rotation is set to 0 on the live shape before export, so the exported image
                    // is unrotated; shapes that refuse the change are exported as they are.
                    shpFrom.Rotation = 0;
                }
                catch { }

                // Both names are built from the text before the last dot, for example
                // "C:\out\s1.png" gives "C:\out\s1-1.emf" (raw export) and "C:\out\s1.emf" (final
                // file). A name without a dot makes Substring throw, and the catch below logs it.
                string sTemp = sFileName.Substring(0, sFileName.LastIndexOf(".")) + "-1.emf";
                string sFile = sFileName.Substring(0, sFileName.LastIndexOf(".")) + ".emf";

                // Both branches export the same PNG and, when boolIsEmf is set, the same raw EMF,
                // so saveasgif does not change the files produced.
                if (saveasgif)
                {
                    shpFrom.Export(sFileName, PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0);
                    if (boolIsEmf)
                        shpFrom.Export(sTemp, PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0);
                }
                else
                {
                    shpFrom.Export(sFileName, PowerPoint.PpShapeFormat.ppShapeFormatPNG, 0, 0);
                    if (boolIsEmf)
                        shpFrom.Export(sTemp, PowerPoint.PpShapeFormat.ppShapeFormatEMF, 0, 0);
                }

                // The PNG is reloaded only to read its pixel size, which sets the target size of
                // the redrawn EMF.
                if (boolIsEmf)
                {
                    Image img = Image.FromFile(sFileName);
                    Image imgTemp = Image.FromFile(sTemp);
                    Image SaveImage;


                    // Example: a 200×100 PNG gives a 600×300 image when boolEmf5Times is set, and
                    // 200×100 otherwise.
                    if (boolEmf5Times)
                        SaveImage = imgTemp.GetThumbnailImage(img.Width * 3, img.Height * 3, null, IntPtr.Zero);
                    else
                        SaveImage = imgTemp.GetThumbnailImage(img.Width, img.Height, null, IntPtr.Zero);

                    SaveImage.Save(sFile, ImageFormat.Emf);

                    try
                    {
                        imgTemp.Dispose();
                    }
                    catch { }
                }
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // Thread aborts are passed on so that cancelling the conversion still stops it.
                throw ex;
            }
            catch (System.Exception ex)
            {
                // This failure is logged whether or not bLogFile is set, and the method then
                // returns without the image files.
                writeLogFileObject.WriteLog(logFilePath, "Process CopyNsaveShape " + ex.ToString(), "EC_102");
            }
        }

        /// <summary>
        /// Rewrites a space-separated path string into a form where each command letter (M, L or C,
        /// in any case) is followed by "=". Each x value is multiplied by Width/72 and followed by
        /// ",", each y value by Height/72 and followed by ";". A token just before the next command
        /// is copied unscaled and followed by ";:". The last token, which has no following space,
        /// is appended as it is. Example: "M 0 0 L 1 1 E" with Width 144 and Height 72 gives
        /// "M=0,0;:L=2,1;E".
        /// </summary>
        private string convertPath(string Path, float Width, float Height)
        {
            // Dividing by 72 turns the width and height in points into factors; 144 points gives a
            // factor of 2.
            double Swidth = Convert.ToDouble(Width / 72f);
            string sPath = "";
            string cPath = Path;
            double Sheight = Convert.ToDouble(Height / 72f);
            int i = 0;
            int voidPoint = 0;
            double K = 0;

            // Each pass consumes the text up to the first space, so the loop ends once the last
            // token, which has no space after it, has been appended.
            while (((cPath.Length) > 0))
            {
                try
                {
                    i = -1;
                    // i is set to -1 first so the catch block sees -1 if IndexOf itself fails.
                    i = (cPath.IndexOf(" "));
                    if ((i > -1))
                    {
                        // The next token is a command, so the current token is appended as it
                        // stands, followed by ";:". voidPoint is left as it is; the command branch
                        // resets it on the next pass.
                        if ((cPath.Substring(i + 1, 1).ToUpper().Equals("M") || cPath.Substring(i + 1, 1).ToUpper().Equals("L") || cPath.Substring(i + 1, 1).ToUpper().Equals("C")))
                        {
                            sPath = sPath + cPath.Substring(0, i) + ";";
                            sPath = (sPath.Substring(0, sPath.Length) + ":");
                            cPath = cPath.Substring(i + 1);
                        }
                        else if (cPath.Substring(i - 1, 1).ToUpper().Equals("M") == false && cPath.Substring(i - 1, 1).ToUpper().Equals("L") == false && cPath.Substring(i - 1, 1).ToUpper().Equals("C") == false)
                        {
                            // voidPoint counts the numbers since the last command or full pair, so
                            // odd-numbered values are treated as x and even-numbered ones as y.
                            voidPoint = voidPoint + 1;
                            if (1 < voidPoint)
                            {
                                // The second number of a pair is scaled by the height factor and
                                // closes the pair with ";".
                                K = Convert.ToDouble(cPath.Substring(0, i)) * Sheight;
                                sPath = sPath + K.ToString() + ";";
                                voidPoint = 0;
                            }
                            else
                            {
                                // The first number of a pair is scaled by the width factor and
                                // followed by ",".
                                K = Convert.ToDouble(cPath.Substring(0, i)) * Swidth;
                                sPath = sPath + K.ToString() + ",";
                            }
                            cPath = cPath.Substring(i + 1);
                        }
                        else if (i > 0)
                            if (cPath.Substring(i - 1, 1).ToUpper().Equals("M") || cPath.Substring(i - 1, 1).ToUpper().Equals("L") || cPath.Substring(i - 1, 1).ToUpper().Equals("C"))
                            {
                                // Only the single character before the space is kept as the
                                // command, in its original case, and the pair counter restarts.
                                sPath = sPath + cPath.Substring(i - 1, 1) + "=";
                                voidPoint = 0;
                                cPath = cPath.Substring(i + 1);
                            }
                    }
                    else
                    {
                        // With no space left, the remaining text, usually a closing letter such as
                        // "E", is appended unscaled.
                        sPath = sPath + cPath;
                        cPath = "";
                    }
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    throw ex;
                }
                catch (System.Exception)
                {
                    // A leading space (i = 0) makes the lookback Substring throw; trimming removes
                    // it so the next pass can go on.
                    if (i < 1)
                    {
                        cPath = cPath.Trim();
                    }
                    else if (i == 1)
                    {
                        // A space as the last character of a two-character string, such as "E ",
                        // is trimmed off. Otherwise the text up to and including the space is
                        // skipped.
                        if (cPath.Length == 2)
                        {
                            cPath = cPath.Trim();
                        }
                        else
                        {
                            cPath = cPath.Substring(i + 1);
                        }
                    }
                    else
                    {
                        // If the space is the last character, the string is trimmed instead, since
                        // nothing follows it to skip to.
                        cPath = (i + 1 < cPath.Length) ? cPath.Substring(i + 1) : cPath.Trim();
                    }
                }
            }
            // Numbers are formatted with the current culture, so the separators in the result
            // follow the machine's locale.
            return sPath;
        }

        /// <summary>
        /// Writes an actionsettings element for m_PPTShape, with a mouseclick and/or mouseover
        /// child only when that trigger's action is not ppActionNone. Enum values are written by
        /// name, for example "ppActionHyperlink".
        /// </summary>
        private void ProcessActionsettings()
        {
            // Records whether a mouseclick or mouseover element is open, so the catch can close it
            // before closing actionsettings and keep the writer's nesting balanced.
            bool bInAction = false;
            try
            {
                m_XmlWriter.WriteStartElement("actionsettings");
                // The action type is compared as its enum name, so any value without a matching
                // name is treated as a real action.
                if (!((PowerPoint.PpActionType)m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).Action).ToString().Equals("ppActionNone"))
                {
                    m_XmlWriter.WriteStartElement("mouseclick");
                    bInAction = true;
                    m_XmlWriter.WriteAttributeString("action", ((PowerPoint.PpActionType)m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).Action).ToString());
                    m_XmlWriter.WriteAttributeString("animateaction", ((MsoTriState)m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).AnimateAction).ToString());
                    // hlink is taken from the trigger's Hyperlink address, whatever the action
                    // type.
                    m_XmlWriter.WriteAttributeString("hlink", m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).Hyperlink.Address);
                    m_XmlWriter.WriteAttributeString("run", m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).Run.ToString());
                    try
                    {
                        // Sound attributes are written only when media conversion is on. Any
                        // failure, such as a shape with no sound effect, is ignored, which can
                        // leave soundeffect written without soundpath.
                        if (ConvertMedia)
                        {
                            m_XmlWriter.WriteAttributeString("soundeffect", m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).SoundEffect.Name);
                            m_XmlWriter.WriteAttributeString("soundpath", CopyNSaveAnimMedia(m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseClick).SoundEffect.Name));
                        }
                    }
                    catch (Exception) { }
                    // The mouseclick element is closed and the flag cleared before mouseover is
                    // checked, so the catch never closes it twice.
                    m_XmlWriter.WriteEndElement();
                    bInAction = false;
                }
                // Mouse-over handling mirrors the click case above.
                if (!((PowerPoint.PpActionType)m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).Action).ToString().Equals("ppActionNone"))
                {
                    m_XmlWriter.WriteStartElement("mouseover");
                    bInAction = true;
                    m_XmlWriter.WriteAttributeString("action", ((PowerPoint.PpActionType)m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).Action).ToString());
                    m_XmlWriter.WriteAttributeString("animateaction", ((MsoTriState)m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).AnimateAction).ToString());
                    m_XmlWriter.WriteAttributeString("hlink", m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).Hyperlink.Address);
                    m_XmlWriter.WriteAttributeString("run", m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).Run.ToString());
                    try
                    {
                        if (ConvertMedia)
                        {
                            m_XmlWriter.WriteAttributeString("soundeffect", m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).SoundEffect.Name);
                            m_XmlWriter.WriteAttributeString("soundpath", CopyNSaveAnimMedia(m_PPTShape.ActionSettings.Item(PowerPoint.PpMouseActivation.ppMouseOver).SoundEffect.Name));
                        }
                    }
                    catch (Exception) { }
                    m_XmlWriter.WriteEndElement();
                }

                // Closes actionsettings; on success exactly the elements opened in this method
                // have been closed.
                m_XmlWriter.WriteEndElement();
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception E)
            {
                // Closes the open child first, then actionsettings, so later output still nests
                // under the right parent even after a failure.
                if (bInAction)
                    m_XmlWriter.WriteEndElement();
                m_XmlWriter.WriteEndElement();
                // Unlike CopyNSaveShape, this error is logged only when bLogFile is set.
                if (bLogFile)
                 writeLogFileObject.WriteLog(logFilePath, "Process action settings " + E.ToString(), "EC_2194");
            }
        }

        /// <summary>
        /// Walks slides 1 to m_SlideCount, following PowerPoint's 1-based numbering, and writes one
        /// slide element per processed slide, with the slide's shapes written inside it by
        /// ProcessShapeSearchMedia.
        /// </summary>
        private void ProcessSlideMedia()
        {
            sSlideHTML = "-1";

            for (int slideNo = 1; slideNo <= m_SlideCount; slideNo++)
            {
                bool bCheck = false;
                
                // When bChkForSlides is set, only slide numbers listed in intSlidesToProcess are
                // processed. A duplicate number is still processed once, numbers outside
                // 1..m_SlideCount are never reached, and an empty list processes nothing.
                if (bChkForSlides)
                {
                    for (int intTempLoop = 0; intTempLoop < intSlidesToProcess.Length; intTempLoop++)
                    {
                        if (intSlidesToProcess[intTempLoop] == slideNo)
                        {
                            bCheck = true;
                            break;
                        }
                    }

                    if (!bCheck)
                        continue;
                }

                // PresentSlide is the real slide number, not the position in the chosen list.
                // Example: with slides {3, 7} chosen, the events report 3 of 2 and then 7 of 2.
                MyEventArgs E = new MyEventArgs();
                E.PresentSlide = slideNo;
                if (bChkForSlides)
                    E.TotalSlides = intSlidesToProcess.Length;
                else
                    E.TotalSlides = m_SlideCount;
                // The progress event is raised before any XML is written for the slide.
                slideChangeEvent(this, E);

                if (bLogFile)
                    writeLogFileObject.WriteLog(logFilePath, "Processing Of Slide " + slideNo + " Started ", "PSM_2241");
                
                // m_PPTSlide must be set before ProcessShapeSearchMedia runs, since that method
                // works on the current slide.
                m_PPTSlide = m_PPTPresentation.Slides.Item(slideNo);
                // One more slot than the slide's hyperlink count is allocated, and the array is
                // replaced afresh for each slide.
                LinkShapeText = new string[m_PPTSlide.Hyperlinks.Count + 1];
                //process starts from here 
                m_XmlWriter.WriteStartElement("slide");
                m_XmlWriter.WriteAttributeString("index", slideNo.ToString());
                // The slide's advance time in seconds is written in milliseconds, for example 2.5
                // becomes "2500". It is formatted to text and parsed back, both with the current
                // culture.
                m_XmlWriter.WriteAttributeString("Timings", Convert.ToString(Convert.ToDouble(m_PPTSlide.SlideShowTransition.AdvanceTime.ToString()) * 1000));
                // Everything written here lands inside the open slide element, which is closed
                // right after.
                ProcessShapeSearchMedia();
                m_XmlWriter.WriteEndElement();

                // Clearing the current shape keeps the last shape of this slide from being used
                // while the next slide is handled.
                m_PPTShape = null;

            }

        }
    }
}
