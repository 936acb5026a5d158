/*
 * Converts each slide master and title master of the open PowerPoint presentation into a
 * "masterslide" XML element, with one output folder per master. ProcessMultipleMasters walks the
 * designs, points the shared m_PPTMasterSlide field at each master in turn and calls
 * ProcessMasterSlide. That method reads the master's animation sequence into the shared aSeq table
 * and writes footer, background and transition elements, then exports a background JPG and hands
 * shape output to ProcessMasterShape. It passes its click count back through AnimationIndexTmp,
 * which the caller must read right after each call because the next call overwrites it.
 */
using System;
using System.IO;
using System.Xml;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using System.Diagnostics;
using g = Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        
        /// <summary>
        /// Per-design arrays get Designs.Count + 1 slots because PowerPoint design indices start at
        /// 1, so slot 0 is left empty.
        /// </summary>
        private void ProcessMultipleMasters()
        {
             m_PPTShapeDate = new PowerPoint.Shape[m_PPTPresentation.Designs.Count + 1];
             m_PPTShapeFooter = new PowerPoint.Shape[m_PPTPresentation.Designs.Count + 1];
             m_PPTShapeNumber = new PowerPoint.Shape[m_PPTPresentation.Designs.Count + 1];
             storeMasterName = new string[m_PPTPresentation.Designs.Count + 1];
             AnimationIndex = new int[m_PPTPresentation.Designs.Count + 1, 2];
            // count numbers slide masters and title masters in one sequence. For example, two
            // designs where only the first has a title master give indices 1 and 2 for design 1,
            // and 3 for design 2.
            int count = 0;            
            for (int i = 1; i <= m_PPTPresentation.Designs.Count; i++)
            {
                count++;
                // ProcessMasterSlide reads m_PPTMasterSlide rather than taking the master as a
                // parameter, so this field has to be set before each call.
                m_PPTMasterSlide = m_PPTPresentation.Designs.Item(i).SlideMaster;
                masterslideindex = i;
                storeMasterName[masterslideindex] = m_PPTPresentation.Designs.Item(i).SlideMaster.Name;
                ProcessMasterSlide(count.ToString(), m_PPTPresentation.Designs.Item(i).SlideMaster.Name);
                // Column 0 holds the click count of the design's slide master, and column 1 holds
                // that of its title master. Column 1 keeps its default of 0 when the design has no
                // title master.
                AnimationIndex[masterslideindex,0] = AnimationIndexTmp;

                if (m_PPTPresentation.Designs.Item(i).HasTitleMaster == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    count++;
                    m_PPTMasterSlide = m_PPTPresentation.Designs.Item(i).TitleMaster;
                    ProcessMasterSlide(count.ToString(), m_PPTPresentation.Designs.Item(i).TitleMaster.Name);
                    AnimationIndex[masterslideindex, 1] = AnimationIndexTmp;
                }
            }
        }

        /// <summary>
        /// Writes one masterslide element and fills aSeq with one row per main-sequence effect of
        /// m_PPTMasterSlide. index becomes both the folder suffix and the index attribute.
        /// </summary>
        private void ProcessMasterSlide(string index, string sMName)
        {           
            // Keeps everything in PPT2XMLPath up to and including its last backslash, then appends
            // the master name and index. If PPT2XMLPath has no backslash, LastIndexOf returns -1
            // and Substring(0, 0) is empty, so the folder is just name plus index, relative to the
            // working directory.
            strSlidePath = PPT2XMLPath.Substring(0, (PPT2XMLPath.LastIndexOf("\\") + 1)) + sMName + index.ToString();
            System.IO.Directory.CreateDirectory(strSlidePath);

            m_ImagesPicturePath = strSlidePath;
            
            sSlideHTML = "-1";
            string strColor = "";
            if (bLogFile == true ) writeLogFileObject.WriteLog ( logFilePath ,"Processing Of Master Slide Started ","PMa_3283");

            // The search-text element stays open until the slidetext element is written at the end
            // of this method.
            if (boolCompileSearchText)
            {
                m_XmlWriterText.WriteStartElement("masterslide");
                m_XmlWriterText.WriteAttributeString("index", index.ToString());
            }

            m_XmlWriter.WriteStartElement("masterslide");
            m_XmlWriter.WriteAttributeString("index", index.ToString());
            m_XmlWriter.WriteAttributeString("name", sMName);
            // Each row holds 30 string columns for one effect. If the sequence is empty, the array
            // has no rows, the loop is skipped and AnimationIndexTmp ends at 0.
            aSeq = new string[m_PPTMasterSlide.TimeLine.MainSequence.Count, 30];
            float prevDelay, prevClickDelay,prevAfterDelay, effectStopTime;
            prevDelay = prevClickDelay = effectStopTime = prevAfterDelay = 0f;
            int countClick = 0;
            int countEffect = 0;
            for (int i = 0; i < m_PPTMasterSlide.TimeLine.MainSequence.Count; i++)
            {
                aSeq[i, 26] = "0";
                aSeq[i, 27] = "0";
                // MainSequence.Item is 1-based, while aSeq rows are 0-based.
                PowerPoint.Effect effects = m_PPTMasterSlide.TimeLine.MainSequence.Item(i + 1);
                try
                {
                    aSeq[i, 0] = effects.Shape.Id.ToString();
                }
                catch (System.Exception e)
                {
                    // Effects with no attached shape throw on Shape, so the display name
                    // identifies them instead.
                    aSeq[i, 0] = effects.DisplayName.ToString();
                }

                try
                {
                    aSeq[i, 1] = effects.EffectType.ToString();
                    aSeq[i, 10] = effects.Exit.ToString();
                }
                catch (System.Exception e)
                {
                    // This also replaces a successful EffectType when only the Exit read fails.
                    aSeq[i, 1] = "CUSTOM";
                }

                // Columns 3 and 6 hold absolute start and stop times. On-click and after-previous
                // effects start from the stop time of the preceding effect, unless that value is
                // -1. With-previous effects reuse the base time of the preceding effect. For
                // example, a click effect with delay 0.5 and duration 1 gets start 0.5 and stop
                // 1.5. A following with-previous effect with delay 0.2 and duration 2 starts from
                // base 0, so it gets start 0.2 and stop 2.2. An after-previous effect after that
                // starts from 2.2.
                switch (effects.Timing.TriggerType)
                {
                    case PowerPoint.MsoAnimTriggerType.msoAnimTriggerOnPageClick:
                        aSeq[i, 2] = "pageclick";
                        countClick++;
                        countEffect++;
                        if (effectStopTime != -1)
                            prevClickDelay = effectStopTime;
                        else
                            prevClickDelay = prevDelay;
                        break;
                    case PowerPoint.MsoAnimTriggerType.msoAnimTriggerAfterPrevious:
                        aSeq[i, 2] = "afterprevious";
                        countClick++;
                        countEffect++;
                        if (effectStopTime != -1)
                            prevClickDelay = effectStopTime;
                        else
                            prevClickDelay = prevDelay;
                        break;
                    case PowerPoint.MsoAnimTriggerType.msoAnimTriggerWithPrevious:
                        aSeq[i, 2] = "withprevious";
                        countEffect++;
                        prevClickDelay = prevAfterDelay;
                        break;
                    // Any other trigger counts as a click but not as an effect, and leaves
                    // prevClickDelay unchanged.
                    default:
                        aSeq[i, 2] = "afterprevious";
                        countClick++;
                        break;
                }
                // Column 9 is the running click number and column 29 the running effect number,
                // both counted up to and including this effect.
                aSeq[i, 9] = countClick.ToString();
                try
                {

                    aSeq[i, 29] = countEffect.ToString();
                }
                catch
                { }
                aSeq[i, 3] = ((float)(prevClickDelay + effects.Timing.TriggerDelayTime)).ToString();
                aSeq[i, 4] = effects.Timing.Duration.ToString();

                prevAfterDelay = prevClickDelay + effects.Timing.TriggerDelayTime;
                prevDelay = prevAfterDelay + effects.Timing.Duration;

                aSeq[i, 5] = effects.Timing.RepeatCount.ToString();
                // A nonzero repeat count multiplies the duration, so with start 0.5, duration 1
                // and three repeats, the stop time is 3.5.
                if (effects.Timing.RepeatCount != 0)
                    aSeq[i, 6] = ((float)(prevAfterDelay + effects.Timing.RepeatCount * effects.Timing.Duration)).ToString();

                else
                    aSeq[i, 6] = ((float)(prevAfterDelay + effects.Timing.Duration)).ToString();

                // The base time is reset to this effect's trigger base so that a following
                // with-previous effect starts from the same point.
                prevAfterDelay = prevClickDelay;
                // The stop time is parsed back from the string just written. Both conversions use
                // the current culture, so the value survives the round trip.
                effectStopTime = (float)(Convert.ToDouble(aSeq[i, 6]));
                aSeq[i, 7] = "-1";

                try
                {
                    // Column 7 keeps "-1" unless the shape has a text frame and Paragraph can be
                    // read.
                    if (effects.Shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) aSeq[i, 7] = effects.Paragraph.ToString();
                }
                catch (System.Exception e)
                {
                    //not in a textframe type
                }
                aSeq[i, 8] = "T";

                //Effects :
                try
                {
                    // Each optional property has its own try block, so one unsupported property
                    // does not stop the others. When a property throws, its column stays null.
                    aSeq[i, 11] = effects.EffectInformation.AfterEffect.ToString();
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 12] = effects.EffectInformation.AnimateBackground.ToString();
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 13] = effects.EffectInformation.AnimateTextInReverse.ToString();
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 14] = effects.EffectInformation.BuildByLevelEffect.ToString();
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 15] = effects.EffectInformation.SoundEffect.Name.ToString();
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 16] = effects.EffectInformation.TextUnitEffect.ToString();
                }
                catch (System.Exception e)
                {
                }

                //Parameters :
                try
                {
                    aSeq[i, 17] = effects.EffectParameters.Amount.ToString();
                }
                catch (System.Exception e)
                { }
                try
                {
                    // The color is looked up through the master's color scheme first. The direct
                    // RGB read below runs next and, when it succeeds, replaces this value.
                    aSeq[i, 18] = converttoRGB(m_PPTMasterSlide.ColorScheme.Colors(effects.EffectParameters.Color2.SchemeColor).RGB);
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 18] = converttoRGB(effects.EffectParameters.Color2.RGB);
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 19] = effects.EffectParameters.Direction.ToString();
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 20] = effects.EffectParameters.FontName;
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    aSeq[i, 21] = effects.EffectParameters.Size.ToString();
                }
                catch (System.Exception e)
                {
                }
                aSeq[i, 22] = "";
                try
                {

                    // The path is read only when the first behavior is a motion. The loop
                    // overwrites column 22 on each pass, so the last behavior's converted path,
                    // scaled to the slide size, is what remains. An exception leaves the empty
                    // string set above.
                    if ((effects.Behaviors.Item(1).Type).Equals(PowerPoint.MsoAnimType.msoAnimTypeMotion) == true)
                    {
                        for (int ii = 1; ii <= effects.Behaviors.Count; ii++)
                            aSeq[i, 22] = convertPath(effects.Behaviors.Item(ii).MotionEffect.Path.ToString(),
                            m_PPTPresentation.PageSetup.SlideWidth, m_PPTPresentation.PageSetup.SlideHeight);
                    }
                }
                catch (System.Exception e)
                {
                }
                aSeq[i, 23] = ""; aSeq[i, 24] = "";
                try
                {

                    // As with motion, only a scale first behavior is read. Columns 23 and 24 end
                    // with the ByX and ByY of the last behavior.
                    if ((effects.Behaviors.Item(1).Type).Equals(PowerPoint.MsoAnimType.msoAnimTypeScale) == true)
                    {
                        for (int ii = 1; ii <= effects.Behaviors.Count; ii++)
                        {
                            aSeq[i, 23] = effects.Behaviors.Item(ii).ScaleEffect.ByX.ToString();
                            aSeq[i, 24] = effects.Behaviors.Item(ii).ScaleEffect.ByY.ToString();
                        }
                    }
                }
                catch (System.Exception e)
                {
                }

              
            }

            // Passes the total click count to ProcessMultipleMasters through the shared field.
            AnimationIndexTmp = countClick;

            System.DateTime temp = System.DateTime.Now;
            string footLeft = "";
            string footCenter = "";
            string footRight = "";

            #region Process fixed Footer Object
            if (footLeft.Length > 0 || footCenter.Length > 0 || footRight.Length > 0)
            {
                m_XmlWriter.WriteStartElement("footer");
                if (footLeft.Length > 0) m_XmlWriter.WriteElementString("left", footLeft);
                if (footCenter.Length > 0) m_XmlWriter.WriteElementString("center", footCenter);
                if (footRight.Length > 0) m_XmlWriter.WriteElementString("right", footRight);
                m_XmlWriter.WriteEndElement();
            }
            #endregion

            m_XmlWriter.WriteStartElement("background");
            strColor = converttoRGB(m_PPTMasterSlide.Background.Fill.ForeColor.RGB);
            m_XmlWriter.WriteAttributeString("color", strColor);
            // The counter is incremented once, before both the image attribute and the export, so
            // the written path and the exported file share one number, for example img3.jpg for
            // the third background.
            m_CtrBackground++;
            m_XmlWriter.WriteAttributeString("image", m_ImagesBackgroundPath + "\\img" + m_CtrBackground.ToString() + ".jpg");


            // Every shape is hidden before the background is exported. Date, footer and
            // slide-number placeholders are hidden but keep their text. Other placeholders that
            // contain text have it cleared. These changes are made to the open presentation's
            // master.
            int[] backgroundDelete = new int[m_PPTMasterSlide.Shapes.Count];
            for (int i = 1; i <= m_PPTMasterSlide.Shapes.Count; i++)
            {
                backgroundDelete[i - 1] = i;
                m_PPTMasterSlide.Shapes.Item(i).Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                if(m_PPTMasterSlide.Shapes.Item(i).Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                { 
                    if (m_PPTMasterSlide.Shapes.Item(i).PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderDate
                    || m_PPTMasterSlide.Shapes.Item(i).PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderFooter
                    || m_PPTMasterSlide.Shapes.Item(i).PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderSlideNumber)
                    {
                        continue;
                    }
                    if (m_PPTMasterSlide.Shapes.Item(i).HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                        if (m_PPTMasterSlide.Shapes.Item(i).TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                            m_PPTMasterSlide.Shapes.Item(i).TextFrame.TextRange.Text = "";
                }
            }
            PowerPoint.ShapeRange backgroundDeleteRange =null;
            if (m_PPTMasterSlide.Shapes.Count > 0)
            {
                // Range is given every index from 1 to Shapes.Count. The Count > 0 check skips
                // this call when the master has no shapes.
                backgroundDeleteRange = m_PPTMasterSlide.Shapes.Range((object)backgroundDelete);
                backgroundDeleteRange.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
            }
            // The image is exported at the slide's width and height in points, cast to int.
            m_PPTMasterSlide.Background.Export(m_ImagesBackgroundPath + @"\img" + m_CtrBackground.ToString() + ".jpg",
                                                    PowerPoint.PpShapeFormat.ppShapeFormatJPG,
                                                    (int)m_PPTPresentation.PageSetup.SlideWidth,
                                                    (int)m_PPTPresentation.PageSetup.SlideHeight,
                                                    PowerPoint.PpExportMode.ppRelativeToSlide);
            

            // Closes the background element, which was left open so its attributes could be
            // written first.
            m_XmlWriter.WriteEndElement();

            //Process Transition
            m_XmlWriter.WriteStartElement("transition");
            if (m_PPTMasterSlide.SlideShowTransition.AdvanceOnClick == Microsoft.Office.Core.MsoTriState.msoTrue)
                m_XmlWriter.WriteAttributeString("advanceonclick", "T");
            else
                m_XmlWriter.WriteAttributeString("advanceonclick", "F");

            if (m_PPTMasterSlide.SlideShowTransition.AdvanceOnTime == Microsoft.Office.Core.MsoTriState.msoTrue)
                m_XmlWriter.WriteAttributeString("advanceontime", "T");
            else
                m_XmlWriter.WriteAttributeString("advanceontime", "F");


            m_XmlWriter.WriteAttributeString("advancetime", m_PPTMasterSlide.SlideShowTransition.AdvanceTime.ToString());
            // Speed and EntryEffect fall back to an empty attribute when reading them throws.
            try
            {
                m_XmlWriter.WriteAttributeString("speed", m_PPTMasterSlide.SlideShowTransition.Speed.ToString());
            }
            catch
            {
                m_XmlWriter.WriteAttributeString("speed", "");
            }
            try
            {
                m_XmlWriter.WriteAttributeString("name", m_PPTMasterSlide.SlideShowTransition.EntryEffect.ToString());
            }
            catch
            {
                m_XmlWriter.WriteAttributeString("name", "");
            }

            // The media counter is incremented even when the sound read or copy throws. In that
            // case the soundpath attribute is left out altogether.
            try
            {
                m_CtrAnimMedia++;
                m_XmlWriter.WriteAttributeString("soundpath", CopyNSaveAnimMedia(m_PPTMasterSlide.SlideShowTransition.SoundEffect.Name));
            }
            catch (System.Exception e)
            { }
            m_XmlWriter.WriteEndElement();
            // Cleared so that the slidetext written after ProcessMasterShape holds only what was
            // gathered for this master.
            strTempSearchText = "";
            ProcessMasterShape();
            // Closes masterslide after the shape output, so ProcessMasterShape's elements end up
            // inside it.
            m_XmlWriter.WriteEndElement();
            if (boolCompileSearchText)
            {
                m_XmlWriterText.WriteElementString("slidetext", strTempSearchText);
                m_XmlWriterText.WriteEndElement();
            }
            m_PPTShape = null;

        }
        /// <summary>
        /// Clears the text of one cell in the table of the current m_PPTShape, which must be a
        /// table shape when this is called. Row and Col are PowerPoint's 1-based cell coordinates.
        /// </summary>
        private void ProcessBorderWidth(int Row, int Col)
        {
            PowerPoint.Cell tblCell;
            PowerPoint.Shape tblShape;
            tblCell = m_PPTShape.Table.Cell(Row, Col);
            tblShape = tblCell.Shape;
            if (tblShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                tblShape.TextFrame.DeleteText();
        }

    }

}
