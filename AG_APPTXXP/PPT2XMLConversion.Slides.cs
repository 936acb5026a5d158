/*
 * Converts each selected slide of an open PowerPoint presentation into a "slide" element of the
 * main XML writer, and optionally into matching elements of a search-text writer and an info
 * writer. For each slide it raises slideChangeEvent, creates a per-slide output folder, and
 * collects title and notes text. It then builds the aSeq table of main-sequence animation timings
 * and effect details, writes footer, background and transition data, exports a background image
 * and calls ProcessShape. The slide element opened in each writer stays open through all of these
 * steps, so every nested write must balance its own start and end elements. Shared fields such as
 * m_PPTSlide, m_PPTShape, strSlidePath and strTempSearchText are set here before ProcessText and
 * ProcessShape are called.
 */
using System;
using System.Drawing;
using System.IO;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;


namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        //Methods
        private void ProcessSlide()
        {
            sSlideHTML = "-1";
            string strColor = "";
            bool canProcess;

            // Slides are addressed 1-based, as the interop collections are, from 1 to m_SlideCount
            // inclusive.
            for (int i = 1; i <= m_SlideCount; i++)
            {
                canProcess = false;
                // When bChkForSlides is set, only indices listed in intSlidesToProcess are
                // converted. A linear search decides, so listing an index twice has no extra
                // effect, and listed indices outside 1..m_SlideCount are never reached.
                if (bChkForSlides)
                {
                    for (int j = 0; j < intSlidesToProcess.Length; j++)
                    {
                        if (intSlidesToProcess[j] == i)
                        {
                            canProcess = true;
                            break;
                        }
                    }
                    if (!canProcess)
                    {
                        continue;
                    }
                }

                MyEventArgs myArgs = new MyEventArgs();
                myArgs.PresentSlide = i;
                // Progress totals follow the filter: with a list of 3 indices the handler sees
                // PresentSlide as the real slide number (say 7) but TotalSlides as 3.
                if (bChkForSlides)
                    myArgs.TotalSlides = intSlidesToProcess.Length;
                else
                    myArgs.TotalSlides = m_SlideCount;
                                                
                // Progress is reported before any of the slide's work begins.
                slideChangeEvent(this, myArgs);

                if (bLogFile)
                {
                    writeLogFileObject.WriteLog(logFilePath, "Processing Of Slide " + i + " Started ", "EC_2344");
                }

                m_PPTSlide = m_PPTPresentation.Slides.Item(i);
                // The folder sits beside the output XML: everything up to and including the last
                // backslash of PPT2XMLPath, plus "Slide" and the index. For example, out\deck.xml
                // and slide 3 give out\Slide3. CreateDirectory does nothing if the folder already
                // exists.
                strSlidePath = PPT2XMLPath.Substring(0, PPT2XMLPath.LastIndexOf("\\") + 1) + "Slide" + i.ToString();
                System.IO.Directory.CreateDirectory(strSlidePath);
                m_ImagesPicturePath = strSlidePath;
                // The picture-bullet counter and bullet table are reset so values from one slide
                // do not carry over to the next.
                pictureBulletIndex = 0;
                htBullets = null;


                // Sized one larger than the hyperlink count so 1-based hyperlink indices up to
                // Count fit directly.
                LinkShapeText = new string[m_PPTSlide.Hyperlinks.Count + 1];

                string strSlideTitle = "";
                if (m_PPTSlide.Shapes.Count > 0)
                {
                    // The title is the concatenation, with no separator, of every placeholder that
                    // has text and is a title or centre-title placeholder. With none,
                    // strSlideTitle stays empty and the writers below fall back to "Slide" plus
                    // the index.
                    for (int j = 1; j <= m_PPTSlide.Shapes.Count; j++)
                    {
                        // The shared m_PPTShape field serves as the loop variable here and in the
                        // notes loop; it is cleared once the slide is finished.
                        m_PPTShape = m_PPTSlide.Shapes.Item(j);
                        if (m_PPTShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                            if (m_PPTShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                if (m_PPTShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    if (m_PPTShape.PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderCenterTitle || m_PPTShape.PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderTitle)
                                        strSlideTitle += m_PPTShape.TextFrame.TextRange.Text;
                    }
                }

                string strNotes = "";
                if (m_PPTSlide.NotesPage.Shapes.Count > 0)
                {
                    // Notes text joins the text of every notes-page shape that has text, with no
                    // separator between shapes.
                    for (int j = 1; j <= m_PPTSlide.NotesPage.Shapes.Count; j++)
                    {
                        m_PPTShape = m_PPTSlide.NotesPage.Shapes.Item(j);
                        if (m_PPTShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                            if (m_PPTShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                strNotes += m_PPTShape.TextFrame.TextRange.Text;
                    }
                }

                // The search-text slide element opened here stays open. Slidetext is appended and
                // the element closed only after ProcessShape, at the end of the iteration.
                if (boolCompileSearchText)
                {
                    m_XmlWriterText.WriteStartElement("slide");
                    m_XmlWriterText.WriteAttributeString("index", i.ToString());
                    // A title of only whitespace counts as missing; for example, "   " on slide 4
                    // becomes "Slide4".
                    if (strSlideTitle.Trim().Length > 0)
                    {
                        m_XmlWriterText.WriteAttributeString("title", strSlideTitle);
                        m_XmlWriterText.WriteElementString("title", strSlideTitle);
                    }
                    else
                    {
                        m_XmlWriterText.WriteAttributeString("title", "Slide" + i.ToString());
                        m_XmlWriterText.WriteElementString("title", "Slide" + i.ToString());
                    }

                    // Unlike the info output, the search-text output always has a slidenotes
                    // element, which is empty when there are no notes.
                    if (strNotes.Trim().Length > 0)
                        m_XmlWriterText.WriteElementString("slidenotes", strNotes);
                    else
                        m_XmlWriterText.WriteElementString("slidenotes","");             
                }


                // The info slide element likewise stays open until its Background, slidetext,
                // totalframes and framerate children are added later in the iteration.
                if (boolCompileInfoXML)
                {
                    m_XmlWriterInfo.WriteStartElement("slide");
                    m_XmlWriterInfo.WriteAttributeString("id", i.ToString());
                    m_XmlWriterInfo.WriteElementString("filename", "Slide" + i.ToString());
                    if (strSlideTitle.Trim().Length > 0)
                        m_XmlWriterInfo.WriteElementString("title", strSlideTitle);
                    else
                        m_XmlWriterInfo.WriteElementString("title", "Slide" + i.ToString());

                    // If reading EntryEffect throws, an empty transition element is written
                    // instead, so the element is always present.
                    try
                    {
                        m_XmlWriterInfo.WriteElementString("transition", m_PPTSlide.SlideShowTransition.EntryEffect.ToString());
                    }
                    catch
                    {
                        m_XmlWriterInfo.WriteElementString("transition", "");
                    }

                    m_XmlWriterInfo.WriteElementString("slidetime", m_PPTSlide.SlideShowTransition.AdvanceTime.ToString());
                    // waitforuser is the inverse of AdvanceOnTime: timed advance gives "false" and
                    // anything else gives "true".
                    if (m_PPTSlide.SlideShowTransition.AdvanceOnTime == Microsoft.Office.Core.MsoTriState.msoTrue)
                        m_XmlWriterInfo.WriteElementString("waitforuser", "false");
                    else
                        m_XmlWriterInfo.WriteElementString("waitforuser", "true");
                    if (strNotes.Trim().Length > 0)
                        m_XmlWriterInfo.WriteElementString("slidenotes", strNotes);

                }

                m_XmlWriter.WriteStartElement("slide");
                m_XmlWriter.WriteAttributeString("index", i.ToString());
                // AdvanceTime is in seconds and is stored in milliseconds by going through its
                // string form; for example, 2.5 becomes "2500".
                m_XmlWriter.WriteAttributeString("Timings", Convert.ToString(Convert.ToDouble(m_PPTSlide.SlideShowTransition.AdvanceTime.ToString()) * 1000));

                if (strSlideTitle.Trim().Length > 0)
                    this.m_XmlWriter.WriteAttributeString("title", strSlideTitle);
                else
                    this.m_XmlWriter.WriteAttributeString("title", "Slide" + i.ToString());

                //Hyperlink
                if (m_bExtractHyperlinkLinks)
                {
                    // Hyperlink positions are refreshed only when link extraction is on and the
                    // slide has links. A failure is logged and the slide continues.
                    if (m_PPTSlide.Hyperlinks.Count > 0)
                    {
                        try
                        {
                            dtHyperLinks.Clear();
                            dtHyperLinks = GetHyperLinkPosition(m_PPTSlide);
                        }
                        catch
                        {
                            writeLogFileObject.WriteLog(logFilePath, "Uanble to process HyperLinks for slide index - " + i.ToString(), "EC_2419");
                        }
                    }
                }

                //Animation
                float minFrameDuration = Convert.ToInt64(Math.Ceiling((1000.0 / frameRate)));
                // minFrameDuration ends up as one frame, rounded up to whole milliseconds and
                // expressed in seconds. At a frameRate of 12, 1000/12 = 83.33 rounds up to 84,
                // giving 0.084. It is the shortest duration any effect is given below.
                minFrameDuration = minFrameDuration / 1000;

                if (bLogFile)
                    writeLogFileObject.WriteLog(logFilePath, "EXTRACT ANIMATION INFO", "EC_2344_a");

                // aSeq holds one row per main-sequence effect, with 30 string columns: 0 shape id,
                // 1 effect type, 2 trigger kind, 3 start, 4 duration, 5 repeat count, 6 end, 7
                // paragraph, 8 visibility flag, 9 and 29 click counters, 10 exit flag, 11 to 21
                // effect information and parameters, 22 motion path, 23 and 24 scale, 25 diagram
                // name, 26 and 27 rehearsal start and end, 28 dim colour. Unset cells stay null.
                aSeq = new string[m_PPTSlide.TimeLine.MainSequence.Count, 30];
                // Running state for the timing walk. loopTimePrevShape is the base start that a
                // with-previous effect joins. loopStartTimePrevShape is the previous effect's end,
                // where the next click or after-previous effect starts. argt is the rehearsal
                // clock in seconds, and argtOrigTiming the rehearsal end of the last effect that
                // did not refer back.
                bool bRefPrevShape = false;
                float endTimePrevShape = 0f;
                float loopStartTimePrevShape = 0f;
                float loopTimeCurrentShape = 0f;
                float loopTimePrevShape = 0f;
                double argt = 0;
                double argtOrigTiming = 0;
                // clickIndex counts click, after-previous and with-previous effects.
                // clickIndex_fwm counts click, after-previous and other triggers but not
                // with-previous, and starts from a master-specific value.
                int clickIndex = 0;
                int clickIndex_fwm = 0;

                // Seeds clickIndex_fwm from AnimationIndex for the design whose master name
                // matches storeMasterName[m]: column 1 when a title-layout slide uses a title
                // master, column 0 otherwise. If several designs match, the last one wins; if none
                // match, the value stays 0.
                for (int m = 1; m <= m_PPTPresentation.Designs.Count; m++)
                {
                    if (m_PPTSlide.Layout == PowerPoint.PpSlideLayout.ppLayoutTitle)
                    {
                        if (m_PPTSlide.Design.HasTitleMaster == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            if (m_PPTSlide.Design.TitleMaster.Name.Equals(storeMasterName[m]))
                                clickIndex_fwm = AnimationIndex[m, 1];
                        }
                        else
                        {
                            if (m_PPTSlide.Design.SlideMaster.Name.Equals(storeMasterName[m]))
                                clickIndex_fwm = AnimationIndex[m, 0];
                        }
                    }
                    else
                    {
                        if (m_PPTSlide.Design.SlideMaster.Name.Equals(storeMasterName[m]))
                            clickIndex_fwm = AnimationIndex[m, 0];
                    }
                }
                
                
                // Normal timing is chosen only when the slide advances on click and has an empty
                // TIMING tag. Any tag text instead switches the effects below to rehearsal timing.
                useNormalTiming = false;

                string strRTime = m_PPTSlide.Tags.Item("TIMING");

                if (m_PPTSlide.SlideShowTransition.AdvanceOnClick == Microsoft.Office.Core.MsoTriState.msoTrue && strRTime.Length == 0)
                {
                    useNormalTiming = true;
                }

                // Effects are read 1-based through Item(j + 1) while rows are 0-based, so row j
                // describes the (j+1)-th effect of the main sequence.
                for (int j = 0; j < m_PPTSlide.TimeLine.MainSequence.Count; j++)
                {
                    PowerPoint.Effect effMainCurrentShape = m_PPTSlide.TimeLine.MainSequence.Item(j + 1);
                    // Rehearsal times are taken from the tag one at a time. The leading character
                    // is dropped once, then "|"-separated values are added to argt. Example:
                    // "|2|3.5|1" with three click effects. The first effect leaves "2|3.5|1", sets
                    // argt to 2 and keeps "3.5|1". The second adds 3.5 (argt 5.5, text "1"). The
                    // third finds no separator and adds the whole "1", giving 6.5.
                    if (strRTime.Length > 0)
                    {

                        bUseRTimings = true;
                        if (strRTime.Length > 0)
                        {
                            if (bLogFile)
                                writeLogFileObject.WriteLog(logFilePath, "Animation Timings = " + strRTime, "EC_2344_abc");
                            if (j == 0)
                            {
                                strRTime = strRTime.Substring(1);
                                // A first effect that starts with the previous one takes time 0
                                // and consumes nothing from the tag.
                                if (effMainCurrentShape.Timing.TriggerType.ToString() == "msoAnimTriggerWithPrevious")
                                    argt = 0.0;
                                else if (strRTime.IndexOf("|", 1) > 0)
                                {
                                    argt = argt + Convert.ToDouble(strRTime.Substring(0, strRTime.IndexOf("|", 1)));

                                    if (strRTime.IndexOf("|", 1) > 0)
                                        strRTime = strRTime.Substring(strRTime.IndexOf("|") + 1);
                                }
                                else
                                {
                                    // With no separator left, the whole remainder is the first
                                    // effect's time, assigned rather than added.
                                    argt = Convert.ToDouble(strRTime);
                                }
                            }
                            else
                            {

                                // With-previous effects keep the current argt and consume nothing.
                                // After-previous effects also consume nothing and restart from
                                // argtOrigTiming.
                                if (effMainCurrentShape.Timing.TriggerType != PowerPoint.MsoAnimTriggerType.msoAnimTriggerWithPrevious && effMainCurrentShape.Timing.TriggerType != PowerPoint.MsoAnimTriggerType.msoAnimTriggerAfterPrevious)
                                {
                                    if (strRTime.IndexOf("|", 1) > 0)
                                        argt = argt + Convert.ToDouble(strRTime.Substring(0, strRTime.IndexOf("|", 1)));
                                    else
                                        argt = argt + Convert.ToDouble(strRTime);

                                    if (strRTime.IndexOf("|", 1) > 0)
                                        strRTime = strRTime.Substring(strRTime.IndexOf("|") + 1);
                                }
                                else if (effMainCurrentShape.Timing.TriggerType == PowerPoint.MsoAnimTriggerType.msoAnimTriggerAfterPrevious)
                                {

                                    bRefPrevShape = true;
                                    argt = argtOrigTiming;

                                }
                            }
                        }
                    }

                    // Column 26 is the rehearsal-based start: the running argt plus this effect's
                    // trigger delay. For example, argt 5.5 and a delay of 0.5 give "6".
                    aSeq[j, 26] = (argt + effMainCurrentShape.Timing.TriggerDelayTime).ToString();//xOrder
                    try
                    {
                        // If Shape.Id cannot be read, the display name identifies the row, or the
                        // effect type when there is no display name.
                        aSeq[j, 0] = (effMainCurrentShape.Shape.Id).ToString();
                    }
                    catch (Exception e)
                    {
                        if (effMainCurrentShape.DisplayName != null)
                            aSeq[j, 0] = effMainCurrentShape.DisplayName.ToString();
                        else
                            aSeq[j, 0] = effMainCurrentShape.EffectType.ToString();
                    }

                    try
                    {
                        // If either read fails, the type becomes "CUSTOM". When EffectType
                        // succeeds but Exit fails, the real type is overwritten and column 10
                        // stays null.
                        aSeq[j, 1] = effMainCurrentShape.EffectType.ToString();
                        aSeq[j, 10] = effMainCurrentShape.Exit.ToString();

                    }
                    catch (Exception e)
                    {
                        aSeq[j, 1] = "CUSTOM";
                    }


                    // The trigger decides where this effect's timeline starts. Click and
                    // after-previous effects start where the previous effect ended
                    // (loopStartTimePrevShape, or endTimePrevShape when that is -1). With-previous
                    // effects share the previous effect's base start. Other triggers keep the
                    // start from the previous iteration and only advance clickIndex_fwm.
                    switch (effMainCurrentShape.Timing.TriggerType)
                    {
                        case PowerPoint.MsoAnimTriggerType.msoAnimTriggerOnPageClick:
                            bRefPrevShape = false;
                            aSeq[j, 2] = "pageclick";
                            clickIndex_fwm++;

                            clickIndex++;
                            if (loopStartTimePrevShape != -1f)
                            {
                                loopTimeCurrentShape = loopStartTimePrevShape;
                            }
                            else
                            {
                                loopTimeCurrentShape = endTimePrevShape;
                            }
                            break;

                        case PowerPoint.MsoAnimTriggerType.msoAnimTriggerAfterPrevious:
                            aSeq[j, 2] = "afterprevious";
                            clickIndex_fwm++;
                            clickIndex++;
                            if (loopStartTimePrevShape != -1f)
                                loopTimeCurrentShape = loopStartTimePrevShape;
                            else
                                loopTimeCurrentShape = endTimePrevShape;
                            break;

                        case PowerPoint.MsoAnimTriggerType.msoAnimTriggerWithPrevious:
                            bRefPrevShape = false;
                            aSeq[j, 2] = "withprevious";
                            clickIndex++;
                            loopTimeCurrentShape = loopTimePrevShape;
                            break;

                        default:
                            aSeq[j, 2] = "afterprevious";
                            clickIndex_fwm++;
                            break;
                    }

                    // Counters are stored after incrementing; for example, the first click effect
                    // with a seed of 0 gets "1" in both columns.
                    aSeq[j, 9] = clickIndex_fwm.ToString();
                    aSeq[j, 29] = clickIndex.ToString();


                    // Column 3 is the computed start in seconds: the base start plus this effect's
                    // own trigger delay.
                    aSeq[j, 3] = (loopTimeCurrentShape + effMainCurrentShape.Timing.TriggerDelayTime).ToString();//XOrder

                    // Column 4 is the duration. Under 10000 it is raised to at least one frame:
                    // with a 0.084 frame, 0.3 stays 0.3 and 0.02 becomes 0.084. At 10000 or more
                    // it takes the slide's AdvanceTime when that is non-zero, otherwise the raw
                    // duration.
                    if (effMainCurrentShape.Timing.Duration < 10000)
                    {
                        if (minFrameDuration > (effMainCurrentShape.Timing.Duration))
                        {
                            aSeq[j, 4] = minFrameDuration.ToString();
                        }
                        else
                        {
                            aSeq[j, 4] = effMainCurrentShape.Timing.Duration.ToString();
                        }
                    }
                    else if (m_PPTSlide.SlideShowTransition.AdvanceTime != 0)
                    {
                        aSeq[j, 4] = m_PPTSlide.SlideShowTransition.AdvanceTime.ToString();
                    }
                    else
                    {
                        aSeq[j, 4] = effMainCurrentShape.Timing.Duration.ToString();
                    }

                    //use rehersal timings
                    if (bUseRTimings)
                    {
                        // Column 27 is the rehearsal-based end: the start in column 26 plus the
                        // duration, capped at the slide's AdvanceTime. Durations of 10000 or more
                        // count as 1.0. Example: start 2, duration 1 and AdvanceTime 2.5 give 3,
                        // which exceeds 2.5, so the column holds "2.5".
                        if (effMainCurrentShape.Timing.Duration < 10000)
                        {
                            if (Convert.ToDouble(aSeq[j, 4].ToString()) + Convert.ToDouble(aSeq[j, 26].ToString()) > m_PPTSlide.SlideShowTransition.AdvanceTime)
                                aSeq[j, 27] = m_PPTSlide.SlideShowTransition.AdvanceTime.ToString();
                            else
                                aSeq[j, 27] = Convert.ToString(Convert.ToDouble(aSeq[j, 26].ToString()) + Convert.ToDouble(aSeq[j, 4].ToString()));
                        }
                        else
                        {
                            if ((1.0) + Convert.ToDouble(aSeq[j, 26].ToString()) > m_PPTSlide.SlideShowTransition.AdvanceTime)
                            {
                                aSeq[j, 27] = m_PPTSlide.SlideShowTransition.AdvanceTime.ToString();
                            }
                            else
                                aSeq[j, 27] = Convert.ToString(Convert.ToDouble(aSeq[j, 26].ToString()) + (1.0));
                        }

                        // Only effects that do not refer back record their end, so a chain of
                        // after-previous effects all restart from the same recorded end.
                        if (bRefPrevShape == false)
                            argtOrigTiming = double.Parse(aSeq[j, 27]);

                    }

                    // loopTimePrevShape briefly holds this effect's actual start (base plus
                    // delay), so the end times below are measured from it.
                    loopTimePrevShape = loopTimeCurrentShape + effMainCurrentShape.Timing.TriggerDelayTime;
                    // endTimePrevShape is that start plus the duration, at least one frame;
                    // durations of 10000 or more count as one frame. It is consulted only when
                    // loopStartTimePrevShape is -1.
                    if (effMainCurrentShape.Timing.Duration < 10000)
                    {
                        if (effMainCurrentShape.Timing.Duration < minFrameDuration)
                        {
                            endTimePrevShape = loopTimePrevShape + minFrameDuration;
                        }
                        else
                        {
                            endTimePrevShape = loopTimePrevShape + effMainCurrentShape.Timing.Duration;
                        }
                    }
                    else
                    {
                        endTimePrevShape = loopTimePrevShape + minFrameDuration;
                    }

                   
                    aSeq[j, 5] = effMainCurrentShape.Timing.RepeatCount.ToString();
                    // Column 6 is the end: the start plus RepeatCount times the frame-clamped
                    // duration, or plus one duration when RepeatCount is 0. Example: start 0.5,
                    // duration 1 and RepeatCount 2 give "2.5"; with RepeatCount 0 the result is
                    // "1.5".
                    if (effMainCurrentShape.Timing.RepeatCount != 0)
                    {
                        
                        if (effMainCurrentShape.Timing.Duration < 10000)
                        {
                            if (effMainCurrentShape.Timing.Duration < minFrameDuration)
                            {
                                aSeq[j, 6] = ((loopTimePrevShape) + (effMainCurrentShape.Timing.RepeatCount) * (minFrameDuration)).ToString();
                            }
                            else
                            {
                                aSeq[j, 6] = ((loopTimePrevShape) + (effMainCurrentShape.Timing.RepeatCount) * (effMainCurrentShape.Timing.Duration)).ToString();
                            }
                        }
                        else
                        {
                            aSeq[j, 6] = ((loopTimePrevShape) + (effMainCurrentShape.Timing.RepeatCount) * (minFrameDuration)).ToString();
                        }
                    }
                    else
                    {                        
                        if (effMainCurrentShape.Timing.Duration < 10000)
                        {
                            if (effMainCurrentShape.Timing.Duration < minFrameDuration)
                            {
                                aSeq[j, 6] = ((loopTimePrevShape) + minFrameDuration).ToString();
                            }
                            else
                            {
                                aSeq[j, 6] = ((loopTimePrevShape) + effMainCurrentShape.Timing.Duration).ToString();
                            }
                        }
                        else
                        {
                            aSeq[j, 6] = ((loopTimePrevShape) + minFrameDuration).ToString();
                        }
                    }


                    // loopTimePrevShape drops back to the base start without the delay, so a
                    // following with-previous effect lines up with this one's base. The end in
                    // column 6 becomes the start for the next click or after-previous effect.
                    loopTimePrevShape = loopTimeCurrentShape;
                    loopStartTimePrevShape = float.Parse(aSeq[j, 6]);

                    // Column 7 holds the paragraph number for shapes with a text frame. It stays
                    // "-1" otherwise or when the read fails.
                    aSeq[j, 7] = "-1";
                    try
                    {
                        if (effMainCurrentShape.Shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                            aSeq[j, 7] = effMainCurrentShape.Paragraph.ToString();
                    }
                    catch (Exception e)
                    {
                    }

                    // Column 8 defaults to "T". A Set behavior on visibility with value "1" makes
                    // it "F", and a later visibility Set with another value turns it back to "T".
                    // A behavior that cannot be read forces "F".
                    aSeq[j, 8] = "T";
                    for (int k = 1; k <= effMainCurrentShape.Behaviors.Count; k++)
                    {
                        try
                        {
                            PowerPoint.AnimationBehavior effCurrentBehavior = effMainCurrentShape.Behaviors.Item(k);
                            if (effCurrentBehavior.Type == PowerPoint.MsoAnimType.msoAnimTypeSet)
                            {
                                try
                                {
                                    if (effCurrentBehavior.SetEffect.Property == PowerPoint.MsoAnimProperty.msoAnimVisibility)
                                    {
                                        if (effCurrentBehavior.SetEffect.To.ToString() == "1")
                                            aSeq[j, 8] = "F";
                                        else
                                            aSeq[j, 8] = "T";
                                    }
                                }
                                catch (Exception e)
                                {
                                }

                            }
                        }
                        catch
                        {
                            aSeq[j, 8] = "F";
                        }

                    }
                    //Animation Effects
                    try
                    {
                        // Each effect-information and parameter read sits in its own try, so one
                        // unsupported property leaves only its own column null.
                        aSeq[j, 11] = effMainCurrentShape.EffectInformation.AfterEffect.ToString();
                    }
                    catch (Exception e)
                    {                        
                    }
                    try
                    {
                        aSeq[j, 12] = effMainCurrentShape.EffectInformation.AnimateBackground.ToString();
                    }
                    catch (Exception e)
                    {
                    }
                    try
                    {
                        // Column 28 is the dim colour. Scheme colours are first resolved through
                        // the slide's colour scheme before converttoRGB; any failure leaves the
                        // column null.
                        if (effMainCurrentShape.EffectInformation.Dim.Type.ToString() == "msoColorTypeScheme")
                            aSeq[j, 28] = converttoRGB(m_PPTSlide.ColorScheme.Colors(effMainCurrentShape.EffectInformation.Dim.SchemeColor).RGB);                        
                        else
                            aSeq[j, 28] = converttoRGB(effMainCurrentShape.EffectInformation.Dim.RGB);
                    }                                           
                    catch { }

                    try
                    {
                        aSeq[j, 13] = effMainCurrentShape.EffectInformation.AnimateTextInReverse.ToString();
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        aSeq[j, 14] = effMainCurrentShape.EffectInformation.BuildByLevelEffect.ToString();
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        // Column 15 holds the result of CopyNSaveAnimMedia for the effect's sound
                        // name, not the name itself.
                        aSeq[j, 15] = CopyNSaveAnimMedia(effMainCurrentShape.EffectInformation.SoundEffect.Name.ToString());
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        aSeq[j, 16] = effMainCurrentShape.EffectInformation.TextUnitEffect.ToString();
                    }
                    catch (Exception e)
                    {
                    }

                    //Animation Effect Parameters
                    try
                    {
                        aSeq[j, 17] = effMainCurrentShape.EffectParameters.Amount.ToString();
                    }
                    catch (Exception e)
                    {
                    }
                    try
                    {
                        // Column 18 is tried first as a scheme colour and then as a direct RGB
                        // value. When both reads succeed, the RGB result overwrites the scheme
                        // one.
                        aSeq[j, 18] = converttoRGB(m_PPTSlide.ColorScheme.Colors(effMainCurrentShape.EffectParameters.Color2.SchemeColor).RGB);
                    }
                    catch (Exception e)
                    {
                    }
                    try
                    {
                        aSeq[j, 18] = converttoRGB(effMainCurrentShape.EffectParameters.Color2.RGB);
                    }
                    catch (Exception e)
                    {
                    }
                    try
                    {
                        aSeq[j, 19] = effMainCurrentShape.EffectParameters.Direction.ToString();
                    }
                    catch (Exception e)
                    {
                    }
                    try
                    {
                        aSeq[j, 20] = effMainCurrentShape.EffectParameters.FontName;
                    }
                    catch (Exception e)
                    {
                    }
                    try
                    {
                        aSeq[j, 21] = effMainCurrentShape.EffectParameters.Size.ToString();
                    }
                    catch (Exception e)
                    {
                    }
                    // Columns 22 to 24 start as empty strings rather than null, so rows without
                    // motion or scale still carry a value.
                    aSeq[j, 22] = "";
                    //Motion path effect
                    try
                    {
                        // Paths are read only when the first behavior is a motion behavior. Each
                        // behavior overwrites column 22, so the last readable path remains,
                        // converted using the slide width and height.
                        if (effMainCurrentShape.Behaviors.Item(1).Type.Equals(PowerPoint.MsoAnimType.msoAnimTypeMotion))
                        {
                            for (int k = 1; k <= effMainCurrentShape.Behaviors.Count; k++)
                                aSeq[j, 22] = convertPath((effMainCurrentShape.Behaviors.Item(k).MotionEffect.Path).ToString(), m_PPTPresentation.PageSetup.SlideWidth, m_PPTPresentation.PageSetup.SlideHeight);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    aSeq[j, 23] = "";
                    aSeq[j, 24] = "";

                    try
                    {
                        // Scale factors follow the same pattern: the last behavior's ByX and ByY
                        // remain in columns 23 and 24.
                        if (effMainCurrentShape.Behaviors.Item(1).Type.Equals(PowerPoint.MsoAnimType.msoAnimTypeScale))
                        {
                            for (int k = 1; k <= effMainCurrentShape.Behaviors.Count; k++)
                            {
                                aSeq[j, 23] = effMainCurrentShape.Behaviors.Item(k).ScaleEffect.ByX.ToString();
                                aSeq[j, 24] = effMainCurrentShape.Behaviors.Item(k).ScaleEffect.ByY.ToString();
                            }

                        }
                    }
                    catch (Exception e)
                    {
                    }
                    //Diagram/ SmartArt
                    try
                    {
                        // Column 25 keeps the effect's display name for shapes that hold a
                        // diagram, and is otherwise left null.
                        if (effMainCurrentShape.Shape.HasDiagram == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            aSeq[j, 25] = effMainCurrentShape.DisplayName;
                        }
                    }
                    catch (Exception e)
                    {
                    }

                }

                if (bLogFile)
                    writeLogFileObject.WriteLog(logFilePath, "EXTRACT ANIMATION INFO", "EC_2344_ab");


                //footer information such as Date, Text and Number
                //Date Time

                System.DateTime dtNow = System.DateTime.Now;
                // The date shown is the time of conversion, not a date stored in the file. Each
                // format case appends "A" to the formatted text.
                string strDateTime = "";
                string strFooterText1 = "";
                string strDateTimeNumber = "";


                if (m_PPTSlide.HeadersFooters.DateAndTime.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    // Footer items are skipped on slide 1 of the presentation only when the
                    // master's DisplayOnTitleSlide is false.
                    if (i != 1 || m_PPTPresentation.SlideMaster.HeadersFooters.DisplayOnTitleSlide != Microsoft.Office.Core.MsoTriState.msoFalse)
                    {
                        // A fixed date text is used as it stands. Otherwise the PowerPoint format
                        // maps to a .NET format string; the standard specifiers "d", "D", "g",
                        // "G", "t" and "T" follow the current culture.
                        if (m_PPTSlide.HeadersFooters.DateAndTime.UseFormat == Microsoft.Office.Core.MsoTriState.msoFalse)
                            strDateTime = m_PPTSlide.HeadersFooters.DateAndTime.Text.ToString();
                        else
                        {
                            switch (m_PPTSlide.HeadersFooters.DateAndTime.Format)
                            {
                                case PowerPoint.PpDateTimeFormat.ppDateTimeMdyy:
                                    strDateTime = dtNow.ToString("d") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeddddMMMMddyyyy:
                                    strDateTime = dtNow.ToString("D") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimedMMMMyyyy:
                                    strDateTime = dtNow.ToString("dd MMMM yyyy") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeMMMMdyyyy:
                                    strDateTime = dtNow.ToString("MMMM dd, yyyy") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimedMMMyy:
                                    strDateTime = dtNow.ToString("dd-MMM-yy") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeMMMMyy:
                                    strDateTime = dtNow.ToString("MMMM yy") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeMMyy:
                                    strDateTime = dtNow.ToString("MMM-yy") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeMMddyyHmm:
                                    strDateTime = dtNow.ToString("g") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeMMddyyhmmAMPM:
                                    strDateTime = dtNow.ToString("G") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeHmm:
                                    // hh is the 12-hour clock, so 15:05 is written as 03:05 in
                                    // this case and the next.
                                    strDateTime = dtNow.ToString("hh:mm") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimeHmmss:
                                    strDateTime = dtNow.ToString("hh:mm:ss") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimehmmAMPM:
                                    strDateTime = dtNow.ToString("t") + "A";
                                    break;
                                case PowerPoint.PpDateTimeFormat.ppDateTimehmmssAMPM:
                                    strDateTime = dtNow.ToString("T") + "A";
                                    break;
                                default:
                                    strDateTime = dtNow.ToString("d") + "A";
                                    break;
                            }
                        }
                    }
                }

                if (m_PPTSlide.HeadersFooters.SlideNumber.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    if (i != 1 || m_PPTPresentation.SlideMaster.HeadersFooters.DisplayOnTitleSlide != Microsoft.Office.Core.MsoTriState.msoFalse)
                    {
                        // The number honours the presentation's starting number; for example,
                        // FirstSlideNumber 0 and SlideIndex 3 give "2".
                        strDateTimeNumber = Convert.ToString(m_PPTPresentation.PageSetup.FirstSlideNumber + m_PPTSlide.SlideIndex - 1);
                    }
                }

                if (m_PPTSlide.HeadersFooters.Footer.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    if (i != 1 || m_PPTPresentation.SlideMaster.HeadersFooters.DisplayOnTitleSlide != Microsoft.Office.Core.MsoTriState.msoFalse)
                    {
                        strFooterText1 = m_PPTSlide.HeadersFooters.Footer.Text.ToString();
                        // When the slide's own footer text is empty and master shapes are shown,
                        // the master's footer placeholder is rendered through ProcessText, inside
                        // its own footer element.
                        if (strFooterText1.Length == 0)
                        {
                            if (m_PPTSlide.DisplayMasterShapes == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                try
                                {
                                    int nPlaceHolders = m_PPTSlide.Master.Shapes.Placeholders.Count;
                                    if (nPlaceHolders > 0)
                                    {
                                        for (int iPH = 1; iPH <= nPlaceHolders; iPH++)
                                        {
                                            PowerPoint.Shape shapeFooter = m_PPTSlide.Master.Shapes.Placeholders.Item(iPH);
                                            if (shapeFooter.PlaceholderFormat.Type == PowerPoint.PpPlaceholderType.ppPlaceholderFooter)
                                            {
                                                if (shapeFooter.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    if (shapeFooter.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                    {
                                                        string strFooter = shapeFooter.TextFrame.TextRange.Text;
                                                        //removing <footer>
                                                        try
                                                        {
                                                            // IndexOf with a count of 8 throws on text shorter
                                                            // than 8 characters, and the empty catch leaves such
                                                            // text unchanged. Otherwise the first 8 characters
                                                            // are dropped whenever "footer" lies within them.
                                                            if (strFooter.IndexOf("footer", 0, 8) >= 0)
                                                                strFooter = strFooter.Remove(0, 8);
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        // m_PPTShape is switched to the master placeholder
                                                        // around the ProcessText call and restored in
                                                        // finally, even if that call throws.
                                                        PowerPoint.Shape hold = m_PPTShape;
                                                        m_PPTShape = shapeFooter;

                                                        this.m_XmlWriter.WriteStartElement("footer");
                                                        try
                                                        {
                                                            if (strFooter.Length > 0)
                                                                ProcessText(false, false);
                                                        }
                                                        finally
                                                        {
                                                            m_PPTShape = hold;
                                                        }
                                                        this.m_XmlWriter.WriteEndElement();
                                                        // The stripped text is written back into the master
                                                        // placeholder, so the master in the open
                                                        // presentation is changed.
                                                        shapeFooter.TextFrame.TextRange.Text = strFooter;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }


                if (bLogFile)
                    writeLogFileObject.WriteLog(logFilePath, "Processing Of Footer Started", "EC_2823");

                // A combined footer element is written when any of the date, footer or number
                // strings is set. Each item is then emitted only if the matching stored shape for
                // the slide's master exists.
                if (strDateTime.Length > 0 || strFooterText1.Length > 0 || strDateTimeNumber.Length > 0)
                {
                    this.m_XmlWriter.WriteStartElement("footer");
                    // nofSlide picks the master index whose stored name matches, using the same
                    // rule as the click-counter seed, and falls back to 1.
                    int nofSlide = 1;
                    for (int m = 1; m <= m_PPTPresentation.Designs.Count; m++)
                    {
                        if (m_PPTSlide.Layout == PowerPoint.PpSlideLayout.ppLayoutTitle)
                        {
                            if (m_PPTSlide.Design.HasTitleMaster == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (m_PPTSlide.Design.TitleMaster.Name.Equals(storeMasterName[m]))
                                    nofSlide = m;
                            }
                            else
                            {
                                if (m_PPTSlide.Design.SlideMaster.Name.Equals(storeMasterName[m]))
                                    nofSlide = m;
                            }
                        }
                        else
                        {
                            if (m_PPTSlide.Design.SlideMaster.Name.Equals(storeMasterName[m]))
                                nofSlide = m;
                        }
                    }

                    try
                    {
                        if (strDateTime.Length > 0)
                            if (m_PPTShapeDate[nofSlide] != null)
                            {
                                string strFontDate = "";
                                // nOpenDate counts the elements left open, so the while loop
                                // closes exactly that many whatever fails. It assumes "type" is
                                // open, then rises to 2 after "line" and 3 after "linechar".
                                int nOpenDate = 1;
                                try
                                {
                                    this.m_XmlWriter.WriteStartElement("type");
                                    this.m_XmlWriter.WriteAttributeString("name", "text");
                                    this.m_XmlWriter.WriteAttributeString("zorder", (m_PPTShapeDate[nofSlide].ZOrderPosition).ToString());
                                    this.m_XmlWriter.WriteAttributeString("left", (m_PPTShapeDate[nofSlide].Left).ToString());
                                    this.m_XmlWriter.WriteAttributeString("top", (m_PPTShapeDate[nofSlide].Top).ToString());
                                    this.m_XmlWriter.WriteAttributeString("width", (m_PPTShapeDate[nofSlide].Width).ToString());
                                    this.m_XmlWriter.WriteAttributeString("height", (m_PPTShapeDate[nofSlide].Height).ToString());

                                }
                                catch
                                {
                                }
                                try
                                {
                                    this.m_XmlWriter.WriteStartElement("line");
                                    nOpenDate = 2;
                                    PowerPoint.TextRange tRange = m_PPTShapeDate[nofSlide].TextFrame.TextRange.Paragraphs(1, 1);
                                    this.m_XmlWriter.WriteAttributeString("left", (tRange.BoundLeft).ToString());
                                    this.m_XmlWriter.WriteAttributeString("top", (tRange.BoundTop).ToString());
                                    this.m_XmlWriter.WriteAttributeString("height", (tRange.BoundHeight).ToString());
                                    this.m_XmlWriter.WriteAttributeString("width", (tRange.BoundWidth).ToString());
                                    this.m_XmlWriter.WriteAttributeString("charleft", (tRange.BoundLeft).ToString());

                                    this.m_XmlWriter.WriteStartElement("linechar");
                                    nOpenDate = 3;

                                    tRange = m_PPTShapeDate[nofSlide].TextFrame.TextRange.Paragraphs(1, 1);
                                    this.m_XmlWriter.WriteAttributeString("left", (tRange.BoundLeft).ToString());
                                    this.m_XmlWriter.WriteAttributeString("top", (tRange.BoundTop).ToString());
                                    this.m_XmlWriter.WriteAttributeString("height", (tRange.BoundHeight).ToString());
                                    this.m_XmlWriter.WriteAttributeString("width", (tRange.BoundWidth).ToString());

                                            PowerPoint.Font fontFooter = tRange.Characters(1, 1).Font;
                                            strColor = converttoRGB((fontFooter.Color.RGB));
                                            // converttoRGB's string is parsed as three 3-digit
                                            // groups for red, green and blue, so it must be at
                                            // least 9 characters long. ToHtml then turns the Color
                                            // into the markup colour.
                                            Color colorFooter = Color.FromArgb(Convert.ToInt32(strColor.Substring(0, 3)), Convert.ToInt32(strColor.Substring(3, 3)), Convert.ToInt32(strColor.Substring(6, 3)));
                                            strColor = ToHtml(colorFooter);

                                            // The text is wrapped in HTML-style font markup
                                            // carrying face, size and colour from the first
                                            // character, plus b, i and U tags for bold, italic and
                                            // underline.
                                            strFontDate = strFontDate + "<font face='" + fontFooter.Name + "' size='" + (fontFooter.Size).ToString()
                                                + "' color='" + strColor + "'>";
                                            if (fontFooter.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strFontDate = strFontDate + "<b>";
                                            if (fontFooter.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strFontDate = strFontDate + "<i>"; ;
                                            if (fontFooter.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strFontDate = strFontDate + "<U>";

                                            strFontDate = strFontDate + strDateTime;

                                            if (fontFooter.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strFontDate = strFontDate + "</b>";
                                            if (fontFooter.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strFontDate = strFontDate + "</i>";
                                            if (fontFooter.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                strFontDate = strFontDate + "</U>";
                                            strFontDate = strFontDate + "</font>";

                                    // The markup goes into a text element under linechar. The loop
                                    // below then closes linechar, line and type.
                                    this.m_XmlWriter.WriteElementString("text", strFontDate);
                                }
                                catch
                                {
                                }
                                while (nOpenDate-- > 0)
                                    this.m_XmlWriter.WriteEndElement();

                            }
                        if (strFooterText1.Length > 0)
                            if (m_PPTShapeFooter[nofSlide] != null)
                            {
                                string strFontFooter = "";
                                // Here "type" and "line" are opened outside the try, so
                                // nOpenFooter starts at 2 and a failure while reading bounds still
                                // closes both.
                                this.m_XmlWriter.WriteStartElement("type");
                                this.m_XmlWriter.WriteAttributeString("name", "text");
                                try
                                {
                                    this.m_XmlWriter.WriteAttributeString("zorder", (m_PPTShapeFooter[nofSlide].ZOrderPosition).ToString());
                                    this.m_XmlWriter.WriteAttributeString("left", (m_PPTShapeFooter[nofSlide].Left).ToString());
                                    this.m_XmlWriter.WriteAttributeString("top", (m_PPTShapeFooter[nofSlide].Top).ToString());
                                    this.m_XmlWriter.WriteAttributeString("width", (m_PPTShapeFooter[nofSlide].Width).ToString());
                                    this.m_XmlWriter.WriteAttributeString("height", (m_PPTShapeFooter[nofSlide].Height).ToString());
                                }
                                catch
                                {
                                }
                                this.m_XmlWriter.WriteStartElement("line");
                                int nOpenFooter = 2;
                                try
                                {
                                    PowerPoint.TextRange tRange = m_PPTShapeFooter[nofSlide].TextFrame.TextRange.Paragraphs(1, 1);
                                    this.m_XmlWriter.WriteAttributeString("left", (tRange.BoundLeft).ToString());
                                    this.m_XmlWriter.WriteAttributeString("top", (tRange.BoundTop).ToString());
                                    this.m_XmlWriter.WriteAttributeString("height", (tRange.BoundHeight).ToString());
                                    this.m_XmlWriter.WriteAttributeString("width", (tRange.BoundWidth).ToString());
                                    this.m_XmlWriter.WriteAttributeString("charleft", (tRange.BoundLeft).ToString());

                                    this.m_XmlWriter.WriteStartElement("linechar");
                                    nOpenFooter = 3;

                                    tRange = m_PPTShapeFooter[nofSlide].TextFrame.TextRange.Paragraphs(1, 1);
                                    this.m_XmlWriter.WriteAttributeString("left", (tRange.BoundLeft).ToString());
                                    this.m_XmlWriter.WriteAttributeString("top", (tRange.BoundTop).ToString());
                                    this.m_XmlWriter.WriteAttributeString("height", (tRange.BoundHeight).ToString());
                                    this.m_XmlWriter.WriteAttributeString("width", (tRange.BoundWidth).ToString());

                                    PowerPoint.Font fontFooter = tRange.Characters(1, 1).Font;
                                    strColor = converttoRGB((fontFooter.Color.RGB));
                                    Color colorFooter = Color.FromArgb(Convert.ToInt32(strColor.Substring(0, 3)), Convert.ToInt32(strColor.Substring(3, 3)), Convert.ToInt32(strColor.Substring(6, 3)));
                                    strColor = ToHtml(colorFooter);

                                    strFontFooter = strFontFooter + "<font face='" + fontFooter.Name + "' size='" + (fontFooter.Size).ToString()
                                        + "' color='" + strColor + "'>";
                                    if (fontFooter.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        strFontFooter = strFontFooter + "<b>";
                                    if (fontFooter.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        strFontFooter = strFontFooter + "<i>"; ;
                                    if (fontFooter.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        strFontFooter = strFontFooter + "<U>";

                                    strFontFooter = strFontFooter + strFooterText1;

                                    if (fontFooter.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        strFontFooter = strFontFooter + "</b>";
                                    if (fontFooter.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        strFontFooter = strFontFooter + "</i>";
                                    if (fontFooter.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        strFontFooter = strFontFooter + "</U>";
                                    strFontFooter = strFontFooter + "</font>";

                                    this.m_XmlWriter.WriteElementString("text", strFontFooter);

                                }
                                catch
                                {
                                }
                                while (nOpenFooter-- > 0)
                                    this.m_XmlWriter.WriteEndElement();
                            }
                        // The number item closes its three elements itself on success. On failure
                        // the exception is logged, and nOpenNumber closes only the elements
                        // already opened.
                        if (strDateTimeNumber.Length > 0 && m_PPTShapeNumber[nofSlide] != null)
                        {
                            int nOpenNumber = 0;
                            try
                            {
                                string strNumber = "";
                                this.m_XmlWriter.WriteStartElement("type");
                                nOpenNumber = 1;
                                this.m_XmlWriter.WriteAttributeString("name", "text");
                                this.m_XmlWriter.WriteAttributeString("zorder", (m_PPTShapeNumber[nofSlide].ZOrderPosition).ToString());
                                this.m_XmlWriter.WriteAttributeString("left", (m_PPTShapeNumber[nofSlide].Left).ToString());
                                this.m_XmlWriter.WriteAttributeString("top", (m_PPTShapeNumber[nofSlide].Top).ToString());
                                this.m_XmlWriter.WriteAttributeString("width", (m_PPTShapeNumber[nofSlide].Width).ToString());
                                this.m_XmlWriter.WriteAttributeString("height", (m_PPTShapeNumber[nofSlide].Height).ToString());

                                PowerPoint.TextRange tRange = m_PPTShapeNumber[nofSlide].TextFrame.TextRange.Paragraphs(1, 1);
                                this.m_XmlWriter.WriteStartElement("line");
                                nOpenNumber = 2;
                                this.m_XmlWriter.WriteAttributeString("left", (tRange.BoundLeft).ToString());
                                this.m_XmlWriter.WriteAttributeString("top", (tRange.BoundTop).ToString());
                                this.m_XmlWriter.WriteAttributeString("height", (tRange.BoundHeight).ToString());
                                this.m_XmlWriter.WriteAttributeString("width", (tRange.BoundWidth).ToString());
                                this.m_XmlWriter.WriteAttributeString("charleft", (tRange.BoundLeft).ToString());

                                this.m_XmlWriter.WriteStartElement("linechar");
                                nOpenNumber = 3;

                                tRange = m_PPTShapeNumber[nofSlide].TextFrame.TextRange.Paragraphs(1, 1);
                                this.m_XmlWriter.WriteAttributeString("left", (tRange.BoundLeft).ToString());
                                this.m_XmlWriter.WriteAttributeString("top", (tRange.BoundTop).ToString());
                                this.m_XmlWriter.WriteAttributeString("height", (tRange.BoundHeight).ToString());
                                this.m_XmlWriter.WriteAttributeString("width", (tRange.BoundWidth).ToString());


                                PowerPoint.Font fontNumber = tRange.Characters(1, 1).Font;
                                strColor = converttoRGB((fontNumber.Color.RGB));
                                Color colorNumber = Color.FromArgb(Convert.ToInt32(strColor.Substring(0, 3)), Convert.ToInt32(strColor.Substring(3, 3)), Convert.ToInt32(strColor.Substring(6, 3)));
                                strColor = ToHtml(colorNumber);

                                strNumber = strNumber + "<font face='" + fontNumber.Name + "' size='" + (fontNumber.Size).ToString()
                                    + "' color='" + strColor + "'>";
                                if (fontNumber.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    strNumber = strNumber + "<b>";
                                if (fontNumber.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    strNumber = strNumber + "<i>";
                                if (fontNumber.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    strNumber = strNumber + "<U>";

                                strNumber = strNumber + strDateTimeNumber;

                                if (fontNumber.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    strNumber = strNumber + "</b>";
                                if (fontNumber.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    strNumber = strNumber + "</i>";
                                if (fontNumber.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    strNumber = strNumber + "</U>";
                                strNumber = strNumber + "</font>";

                                this.m_XmlWriter.WriteElementString("text", strNumber);
                                this.m_XmlWriter.WriteEndElement();
                                this.m_XmlWriter.WriteEndElement();
                                this.m_XmlWriter.WriteEndElement();
                            }
                            catch (Exception ex)
                            {
                                if (bLogFile)
                                    writeLogFileObject.WriteLog(logFilePath, ex.ToString(), "EC_3038");
                                while (nOpenNumber-- > 0)
                                    this.m_XmlWriter.WriteEndElement();
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException ex)
                    {
                        // A ThreadAbortException is passed on; every other exception from the
                        // footer items is ignored by the catch below.
                        throw ex;
                    }
                    catch
                    {
                    }
                    // Closes the combined footer element, which is opened only when one of the
                    // three strings was non-empty.
                    this.m_XmlWriter.WriteEndElement();
                }


                if (bLogFile)
                    writeLogFileObject.WriteLog(logFilePath, "Processing Of Footer completed", "EC_3053");


                // usemasterbackground is always "msoFalse"; usemastergraphics carries the name of
                // the DisplayMasterShapes value.
                this.m_XmlWriter.WriteElementString("usemasterbackground", "msoFalse");
                this.m_XmlWriter.WriteElementString("usemastergraphics", m_PPTSlide.DisplayMasterShapes.ToString());

                // usemaster names the title master for title-layout slides whose design has one,
                // otherwise the slide master. It is written only when the slide follows the master
                // background or shows master shapes.
                if (m_PPTSlide.FollowMasterBackground == Microsoft.Office.Core.MsoTriState.msoTrue || m_PPTSlide.DisplayMasterShapes == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    if (m_PPTSlide.Layout == PowerPoint.PpSlideLayout.ppLayoutTitle && m_PPTSlide.Design.HasTitleMaster == Microsoft.Office.Core.MsoTriState.msoTrue)
                        this.m_XmlWriter.WriteElementString("usemaster", m_PPTSlide.Design.TitleMaster.Name);
                    else
                        this.m_XmlWriter.WriteElementString("usemaster", m_PPTSlide.Design.SlideMaster.Name);
                }


                this.m_XmlWriter.WriteStartElement("background");

                // The background colour is the fill's fore colour passed through converttoRGB. The
                // image attribute points at the JPEG exported below, named "img" plus the slide's
                // Name.
                strColor = converttoRGB((m_PPTSlide.Background.Fill.ForeColor.RGB));
                this.m_XmlWriter.WriteAttributeString("color", strColor);
                this.m_XmlWriter.WriteAttributeString("image", strSlidePath + "\\img" + (m_PPTSlide.Name).ToString() + ".jpg");

                // The info output records the image path relative to the slide folder, starting
                // with a backslash.
                if (boolCompileInfoXML)
                    this.m_XmlWriterInfo.WriteElementString("Background", "\\img" + m_PPTSlide.Name.ToString() + ".jpg");

                // arInt lists every shape index from 1 to Count so Shapes.Range can select all
                // shapes at once. They are hidden for the export, so the image holds the slide
                // without its own shapes, then made visible again. With no shapes, the range step
                // is skipped.
                int[] arInt = new int[m_PPTSlide.Shapes.Count];
                for (int temp = 1; temp <= m_PPTSlide.Shapes.Count; temp++)
                    arInt[temp - 1] = temp;
                PowerPoint.ShapeRange shpRange = null;
                if (m_PPTSlide.Shapes.Count > 0)
                {
                    shpRange = m_PPTSlide.Shapes.Range(arInt);
                    shpRange.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                }
                // Export width and height are the page size truncated to whole numbers; for
                // example, a 720 by 540 page exports at 720 by 540.
                m_PPTSlide.Export(strSlidePath + "\\img" + m_PPTSlide.Name.ToString() + ".jpg", "jpg", (int)m_PPTPresentation.PageSetup.SlideWidth, (int)m_PPTPresentation.PageSetup.SlideHeight);
                if (m_PPTSlide.Shapes.Count > 0)
                    shpRange.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;

                this.m_XmlWriter.WriteEndElement();
                this.m_XmlWriter.WriteStartElement("transition");
                // Transition flags are written as "T" or "F", and advancetime is in milliseconds,
                // as with Timings on the slide element.
                if (m_PPTSlide.SlideShowTransition.AdvanceOnClick == Microsoft.Office.Core.MsoTriState.msoTrue)
                    this.m_XmlWriter.WriteAttributeString("advanceonclick", "T");
                else
                    this.m_XmlWriter.WriteAttributeString("advanceonclick", "F");
                if (m_PPTSlide.SlideShowTransition.AdvanceOnTime == Microsoft.Office.Core.MsoTriState.msoTrue)
                    this.m_XmlWriter.WriteAttributeString("advanceontime", "T");
                else
                    this.m_XmlWriter.WriteAttributeString("advanceontime", "F");
                this.m_XmlWriter.WriteAttributeString("advancetime", Convert.ToString(Convert.ToDouble(m_PPTSlide.SlideShowTransition.AdvanceTime.ToString()) * 1000));
                try
                {
                    // Speed and EntryEffect fall back to empty attributes if reading them throws,
                    // so the transition element always has both.
                    this.m_XmlWriter.WriteAttributeString("speed", m_PPTSlide.SlideShowTransition.Speed.ToString());
                }
                catch (Exception e)
                {
                    this.m_XmlWriter.WriteAttributeString("speed", "");
                }

                try
                {
                    this.m_XmlWriter.WriteAttributeString("name", m_PPTSlide.SlideShowTransition.EntryEffect.ToString());
                }
                catch (Exception e)
                {
                    this.m_XmlWriter.WriteAttributeString("name", "");
                }

                try
                {
                    // soundname is written before the sound path is resolved, so if a later read
                    // fails the element keeps soundname without soundpath. m_CtrAnimMedia is
                    // incremented before CopyNSaveAnimMedia runs.
                    this.m_XmlWriter.WriteAttributeString("soundname", m_PPTSlide.SlideShowTransition.SoundEffect.Name);
                    m_CtrAnimMedia = m_CtrAnimMedia + 1;
                    this.m_XmlWriter.WriteAttributeString("soundpath", CopyNSaveAnimMedia(m_PPTSlide.SlideShowTransition.SoundEffect.Name));
                    if (m_PPTSlide.SlideShowTransition.LoopSoundUntilNext == Microsoft.Office.Core.MsoTriState.msoTrue)
                        this.m_XmlWriter.WriteAttributeString("LoopSoundUntilNext", "T");
                    else
                        this.m_XmlWriter.WriteAttributeString("LoopSoundUntilNext", "F");


                }
                catch (Exception e)
                {
                }

                this.m_XmlWriter.WriteEndElement();

                // strTempSearchText is cleared before ProcessShape. Whatever it holds afterwards
                // becomes the slidetext of the search and info outputs.
                strTempSearchText = "";
                ProcessShape();

                // Closes the main slide element opened at the start of the iteration. The search
                // and info slide elements are closed next, each only if its output is enabled.
                this.m_XmlWriter.WriteEndElement();
                if (boolCompileSearchText == true)
                {
                    this.m_XmlWriterText.WriteElementString("slidetext", strTempSearchText);
                    this.m_XmlWriterText.WriteEndElement();
                }

                if (boolCompileInfoXML)
                {
                    this.m_XmlWriterInfo.WriteElementString("slidetext", strTempSearchText);
                    // totalframes and framerate are always written as "0" here.
                    this.m_XmlWriterInfo.WriteElementString("totalframes", "0");
                    this.m_XmlWriterInfo.WriteElementString("framerate", "0");

                    this.m_XmlWriterInfo.WriteEndElement();
                }
                // m_PPTShape is cleared so no shape reference carries into the next slide.
                m_PPTShape = null;

            }
            // After the loop, this holds the folder of the last slide processed, or strSlidePath's
            // earlier value if no slide was processed.
            m_ImagesBackgroundPath = strSlidePath;
        }        
        
    }
}
