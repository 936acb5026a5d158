/*
 * Builds frame-by-frame MML markup for three clip animations. The first is a thin-line effect that
 * drives one scale value toward 2.5 and the other toward 0.1 while sliding the clip. The second is
 * a light-speed slide toward larger x that ends with a small oscillation of a matrix value. The
 * third only picks an anchor name and hands off to StretchMML. The first two read geometry from
 * clipPos and options such as isexit, newclipid and soundeffect from attributeValue. Unless
 * subAnimation is set, they append one Remove/Place pair per frame to objectMomentFrame under an
 * advancing frame key; with subAnimation they fill the shared posXSub, posYSub and scaleSub lists
 * and the isExitSub, exitFrameSub, placepointSub and matrixTag fields instead. Exceptions in their
 * main bodies go to exceptionObj's log when it is set and are not rethrown.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using WelteVan.APException;
using System.Globalization;

namespace PRIRIRIO.Xml2Flash
{
    partial class AnimationMML
    {




       
        /// <summary>
        /// Animates a clip in two phases over endFrame - startFrame frames. An exit holds the clip
        /// at its centre while the scale pair moves from 1,1 toward 2.5,0.1, then slides it 324
        /// units left and makes it transparent on the last frame. An entrance starts 324 units left
        /// of the centre, slides in at 2.5,0.1, then moves the pair from 0.1,2.5 toward 1,1.
        /// </summary>
        private void CreateThreadMMLEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            System.Text.StringBuilder morph_object_mml = null;
            double alpha_ = 100;
            // scaleChange and scale are written as the first and second value of the scale
            // attribute; incYpos is the per-frame step applied to the x position.
            double scale = 0, scaleChange = 0, XScalechange = 0, YScalechange = 0, angle = 0, posX = 0, posY = 0, currentPosX = 0, left = 0, top = 0, width = 0, height = 0, incYpos = 0;
            bool isexit = false, isInflate = false;
            try
            {
                // The sound effect markup goes into the startFrame entry before any tags, so the
                // first frame's Place tags appended later follow it in the same string.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());

                string clipid = "";
                
                // newclipid, when present, replaces the clip's own id in every Place tag this
                // method writes.
                if (attributeValue["newclipid"] != null)
                    clipid = attributeValue["newclipid"].ToString();
                else
                    clipid = clipPos["clipid"].ToString();

                if (clipPos["angle"] != null)
                {
                    string angledata = clipPos["angle"].ToString();
                    // A value containing a minus sign is split on it and the second piece negated,
                    // so "-30" becomes ["", "30"] and yields -30; other values parse with the
                    // current culture, unlike the invariant-culture geometry below.
                    if (angledata.LastIndexOf("-") != -1)
                    {
                        string[] abc = angledata.Split(new Char[] { '-' });
                        angle = -Convert.ToDouble(abc[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
                }
                morph_object_mml = new StringBuilder();

                // isexit stays false when the attribute is absent; a present value that is not a
                // boolean throws into the outer catch, which ends the method.
                if (attributeValue["isexit"] != null)
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        isexit = true;
                    else
                        isexit = false;

                // Geometry is parsed with the invariant culture, and a missing key leaves its
                // value at 0.
                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    if (text)
                        width = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                    else
                        width = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    if (angle == 0)
                        if (text)
                            height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                        else
                            height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                    else
                        height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                // Positions are centre points because every Place here uses placepoint center. An
                // entrance starts 324 units left of the centre, e.g. left 100 and width 200 give a
                // centre of 200 and a start of -124.
                posX = left + width / 2;
                if (!isexit)
                    posX -= 324;
                posY = top + height / 2;

                int frameIncCount = endFrame - startFrame;
                // About two thirds of the frames form the first phase. frameIncCount * 216 / 324
                // is integer division, so the value is already whole before Math.Ceiling: 10
                // frames give 2160 / 324 = 6, leaving 4 for the second phase.
                double frames = Math.Ceiling(double.Parse((frameIncCount * 216 / 324).ToString()));

                try
                {
                    // Exits spread the scale change over the first phase and the slide over the
                    // second; entrances do the reverse. With 10 frames split 6 and 4, an exit gets
                    // 0.25 and 0.1333 per frame and 324 / 4 = 81 units per frame, an entrance
                    // 0.375, 0.2 and 324 / 6 = 54.
                    if (isexit)
                    {
                        XScalechange = Math.Round(1.5 / frames, 4);
                        YScalechange = Math.Round(0.8 / frames, 4);
                        incYpos = Math.Round(324.0 / double.Parse((frameIncCount - frames).ToString()), 4);
                    }
                    else
                    {
                        XScalechange = Math.Round(1.5 / double.Parse((frameIncCount - frames).ToString()), 4);
                        YScalechange = Math.Round(0.8 / double.Parse((frameIncCount - frames).ToString()), 4);
                        incYpos = Math.Round(324.0 / frames, 4);
                    }

                    // Dividing a double by zero yields infinity instead of throwing, which happens
                    // when either phase has no frames. In each branch, incYpos and XScalechange
                    // between them use both denominators, so this single test catches both cases,
                    // and the fallback applies the whole change in one step.
                    if ((incYpos == double.PositiveInfinity) || (XScalechange == double.PositiveInfinity))
                    {
                        if (isexit)
                        {
                            XScalechange = Math.Round(1.5, 4);
                            YScalechange = Math.Round(0.8, 4);
                            incYpos = Math.Round(324.0, 4);
                        }
                        else
                        {
                            XScalechange = Math.Round(1.5, 4);
                            YScalechange = Math.Round(0.8, 4);
                            incYpos = Math.Round(324.0, 4);
                        }
                    }
                }
                catch
                {
                    // Same single-step values as the infinity fallback, used if anything in the
                    // rate calculation throws.
                    if (isexit)
                    {
                        XScalechange = Math.Round(1.5, 4);
                        YScalechange = Math.Round(0.8, 4);
                        incYpos = Math.Round(324.0, 4);
                    }
                    else
                    {
                        XScalechange = Math.Round(1.5, 4);
                        YScalechange = Math.Round(0.8, 4);
                        incYpos = Math.Round(324.0, 4);
                    }
                }

                // The sub-animation lists are shared fields, so they are emptied before this
                // effect refills them; the two position lists are cleared only when both already
                // hold entries.
                if (subAnimation)
                {
                    if (alphaSub.Count > 0)
                        alphaSub.Clear();

                    if ((posXSub.Count) > 0 && (posYSub.Count > 0))
                    {
                        posXSub.Clear();
                        posYSub.Clear();
                    }

                    if (scaleSub.Count > 0)
                        scaleSub.Clear();
                }
                // count numbers the second-phase frames from 0, so the first of them uses a zero
                // offset and the slide or easing visibly starts one frame later.
                int count = 0;
                if (isInflate)
                {
                    for (int ii = 1; ii <= frameIncCount; ii++)
                    {
                        if (!subAnimation)
                        {
                            if (ii == 1)
                            {
                                morph_object_mml.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                morph_object_mml.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }

                            morph_object_mml.Append("\r\n <frame>");

                            if (ii != 1)
                                morph_object_mml.Append("\r\n <Remove/>");

                            if (ii <= frames)
                            {
                                morph_object_mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
                                 "\r\n\t<Place id=\"" + clipid + "\" placepoint=\"center\" angle=\"" + 0 + "\"" +
                                 " depth=\"" + depth + "\" ");
                            }
                            else
                            {
                                morph_object_mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
                                 "\r\n\t<Place id=\"" + clipid + "\" placepoint=\"center\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"" +
                                 " depth=\"" + depth + "\" ");
                            }
                        }

                        if (isexit)
                        {
                            if (ii <= frames)
                            {
                                currentPosX = posX;
                                scale = 1 - (YScalechange * ii);
                                scaleChange = 1 + (XScalechange * ii);

                                if (scale < 0.1)
                                    scale = 0.1;
                            }
                            else
                            {
                                currentPosX = posX - (incYpos * count);
                                scaleChange = 2.5;
                                scale = 0.1;
                                count++;
                            }

                            if (frameIncCount == ii)
                                alpha_ = 0;
                        }
                        else
                        {
                            if (ii <= frames)
                            {
                                currentPosX = posX + (incYpos * ii);
                                scaleChange = 2.5;
                                scale = 0.1;
                            }
                            else
                            {
                                scale = 2.5 - (XScalechange * count);

                                if ((scale < 1) || (ii == frameIncCount))
                                    scale = 1;

                                scaleChange = 0.1 + (YScalechange * count);
                                if ((scaleChange > 1) || (ii == frameIncCount))
                                    scaleChange = 1;
                                count++;
                            }
                        }

                        if (subAnimation)
                        {
                            if (ii == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isexit;

                                if ((exitFrameSub == 0) || (exitFrameSub > (endFrame)))
                                    exitFrameSub = endFrame;
                            }

                            scaleSub.Add(scaleChange + "," + scale);
                            posXSub.Add(currentPosX);
                            posYSub.Add(posY);
                        }

                        if (!subAnimation)
                        {
                            morph_object_mml.Append("scale=\"" + scaleChange.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + currentPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + alpha_.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"" +
                                " scale=\"" + scaleChange.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" />");

                            if (ii == frameIncCount)
                                morph_object_mml.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                morph_object_mml.Append("\r\n </frame>");
                        }
                    }

                    if (!subAnimation)
                    {
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + morph_object_mml.ToString();
                        else
                            objectMomentFrame.Add(startFrame, morph_object_mml.ToString());

                        morph_object_mml.Remove(0, morph_object_mml.Length);
                        if (morph_object_mml != null)
                            morph_object_mml = null;
                    }
                }
                else
                {
                    // One iteration per frame, with ii running 1..frameIncCount; ii <= frames
                    // selects the first phase.
                    for (int ii = 1; ii <= frameIncCount; ii++)
                    {
                        // First-phase frames are placed with angle 0, and the clip's own angle is
                        // applied only from the second phase on. Each frame removes the depth
                        // before placing the clip again, so one instance occupies it.
                        if (!subAnimation)
                            if (ii <= frames)
                            {
                                morph_object_mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
                                 "\r\n\t<Place id=\"" + clipid + "\" placepoint=\"center\" angle=\"" + 0 + "\"" +
                                 " depth=\"" + depth + "\" ");
                            }
                            else
                            {
                                morph_object_mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
                                "\r\n\t<Place id=\"" + clipid + "\" placepoint=\"center\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"" +
                                " depth=\"" + depth + "\" ");
                            }

                        if (isexit)
                        {
                            if (ii <= frames)
                            {
                                // The clip stays at its centre while the first value grows by
                                // XScalechange and the second shrinks by YScalechange each frame.
                                // With 0.25 and 0.1333 over 6 frames the pair reaches about
                                // 2.5,0.2; the second value is never allowed below 0.1.
                                currentPosX = posX;
                                scale = 1 - (YScalechange * ii);
                                scaleChange = 1 + (XScalechange * ii);

                                if (scale < 0.1)
                                    scale = 0.1;
                            }
                            else
                            {
                                // Second-phase exits slide left from the centre at 2.5,0.1. With
                                // 81 units per frame and count 0..3, the offsets are 0, 81, 162
                                // and 243.
                                currentPosX = posX - (incYpos * count);
                                scaleChange = 2.5;
                                scale = 0.1;

                                count++;
                            }

                            // Only the final frame of an exit gets alpha 0; every earlier frame
                            // keeps 100.
                            if (frameIncCount == ii)
                                alpha_ = 0;
                        }
                        else
                        {
                            if (ii <= frames)
                            {
                                // Because posX already sits 324 left of the centre, currentPosX =
                                // posX + 54 * ii reaches the centre at ii = 6.
                                currentPosX = posX + (incYpos * ii);
                                scaleChange = 2.5;
                                scale = 0.1;
                            }
                            else
                            {
                                // currentPosX keeps its last first-phase value here. With 0.375
                                // and 0.2 per step and count 0..3, the written pairs are 0.1,2.5,
                                // then 0.3,2.125, then 0.5,1.75, and a forced 1,1 on the last
                                // frame, so the pair always ends at 1,1.
                                scale = 2.5 - (XScalechange * count);

                                if ((scale < 1) || (ii == frameIncCount))
                                    scale = 1;

                                scaleChange = 0.1 + (YScalechange * count);
                                if ((scaleChange > 1) || (ii == frameIncCount))
                                    scaleChange = 1;
                                count++;
                            }
                            
                        }
                        // A sub-animation records values instead of markup. On the first frame the
                        // shared exit flag can only be switched on, never off.
                        if (subAnimation)
                        {
                            if (ii == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isexit;

                                // exitFrameSub is replaced when it is unset or later than this
                                // effect's end, so it keeps the smaller nonzero end frame.
                                if ((exitFrameSub == 0) || (exitFrameSub > (endFrame)))
                                    exitFrameSub = endFrame;
                            }

                            // The scale pair is stored as text built by default string conversion,
                            // not the invariant formatting used in the markup.
                            scaleSub.Add(scaleChange + "," + scale);
                            posXSub.Add(currentPosX);
                            posYSub.Add(posY);

                        }

                        if (!subAnimation)
                        {
                            // Completes the Place tag opened above with scale, pos and alpha, all
                            // formatted with the invariant culture.
                            morph_object_mml.Append("scale=\"" + scaleChange.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + currentPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + alpha_.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"" +
                                " scale=\"" + scaleChange.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" />");


                            // Each iteration's tags go into the entry for the current startFrame,
                            // which then advances. Frame ii of the effect therefore lands at key
                            // startFrame + ii - 1 and is appended to whatever that frame already
                            // holds.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + morph_object_mml.ToString();
                            else
                                objectMomentFrame.Add(startFrame, morph_object_mml.ToString());

                            startFrame++;
                            morph_object_mml.Remove(0, morph_object_mml.Length);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // Errors are logged with a fixed code and not rethrown. When exceptionObj is null
                // they are dropped, and any frames already written to objectMomentFrame stay
                // there.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e1.StackTrace + ", " + e1.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_Thread_EC 005", true);
                    e1 = null;
                }
            }
            
        }

        /// <summary>
        /// Slides an unrotated clip toward larger x in a straight line over about 80% of the
        /// frames, then spends the rest on a small oscillation of the third matrix value; rotated
        /// clips go to CreateFlyMML instead. An exit travels from the clip's left edge toward
        /// slideWidth and is hidden on the last frame. An entrance travels from just off the left
        /// edge to its own position.
        /// </summary>
        private void CreateLightSpeedMML(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text, string type)
        {
            StringBuilder morph_object_mml = null;
            double left = 0, top = 0, width = 0, height = 0;
            double fromLeft = 0, fromTop = 0;
            double angle = 0;
            // With placepoint left, the x positions written below are left edges rather than
            // centres.
            string placepoint = "left";
            bool blinkEffect = false;

            if (clipPos["left"] != null)
                left = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

            if (clipPos["top"] != null)
                top = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

            if (clipPos["width"] != null)
                width = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

            if (clipPos["height"] != null)
                height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

            // isexit is required here: this parse sits outside the try, so a missing or
            // non-boolean value throws to the caller. After this block left is the start x and
            // fromLeft the x the clip travels toward.
            if (bool.Parse(attributeValue["isexit"].ToString()))
            {
                fromLeft = slideWidth;
                fromTop = top;
            }
            else
            {
                fromLeft = left;
                fromTop = top;

                // An entrance starts 10 units beyond fully hidden on the left, e.g. width 200
                // starts at -210.
                left = -(width + 10);
            }

            try
            {
                if (clipPos["angle"] != null)
                {
                    // The same minus-sign handling as the thin-line effect: "-30" splits into ["",
                    // "30"] and yields -30.
                    string angledata = clipPos["angle"].ToString();
                    if (angledata.LastIndexOf("-") != -1)
                    {
                        string[] abc = angledata.Split(new Char[] { '-' });
                        angle = -Convert.ToDouble(abc[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
                }


                // Only an angle of exactly 0 takes the straight slide below.
                if (angle == 0)
                {
                    double toPosX = 0.0, toPosY = 0.0;
                    double xposChange = 0;
                    morph_object_mml = new StringBuilder();

                    int frameIncCount = endFrame - startFrame;

                    // totalFrames is the travel length, AmplCount counts settle frames, and
                    // vibrateFrames is how many of those push xposChange up before it turns down.
                    int totalFrames = 0;
                    double amp = 0.8;
                    int AmplCount = 0;
                    int changedTotalFrames = 0;
                    int vibrateFrames = 0;
                    double alphaIs = 100;

                    // Clips with more than 8 frames split about 80/20 using integer arithmetic. 20
                    // frames give 20 * 20 / 100 = 4, so 16 travel frames, 4 settle frames,
                    // vibrateFrames 2 and amp 0.8 / 4 = 0.2.
                    if (frameIncCount > 8)
                    {
                        totalFrames = (frameIncCount * 20) / 100;
                        totalFrames = frameIncCount - totalFrames;
                        changedTotalFrames = frameIncCount - totalFrames;
                        vibrateFrames = changedTotalFrames / 2;
                        amp = amp / changedTotalFrames;
                        changedTotalFrames = 0;
                    }

                    double incXPos = 0;
                    // incYPos is never changed, so toPosY always equals top and the slide is
                    // purely horizontal.
                    double incYPos = 0;

                    // The distance is taken as an absolute value, so each travel frame moves the
                    // clip toward larger x.
                    incXPos = Math.Abs(fromLeft - left);

                    try
                    {
                        // With 8 or fewer frames totalFrames is 0, and dividing a double by it
                        // would give infinity rather than an exception. The exception is thrown
                        // explicitly so the catch can collapse the effect into a single frame.
                        if (totalFrames == 0)
                            throw new DivideByZeroException();
                        incXPos = Math.Round((incXPos / totalFrames), 3);
                    }
                    catch
                    {
                        // One travel frame covers the whole distance. There are no settle frames,
                        // because frameIncCount now equals totalFrames.
                        incXPos = Math.Round((incXPos / 1), 3);
                        frameIncCount = 1;
                        totalFrames = 1;

                    }

                    // The sound effect is stored at startFrame ahead of the first frame's tags.
                    if (objectMomentFrame[startFrame] != null)
                    {
                        if (attributeValue["soundeffect"] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                    }
                    else
                        if (attributeValue["soundeffect"] != null)
                            objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());

                    string clipid = "";

                    // newclipid, when present, replaces the clip's own id in the Place tags.
                    if (attributeValue["newclipid"] != null)
                        clipid = attributeValue["newclipid"].ToString();
                    else
                        clipid = clipPos["clipid"].ToString();

                    // Sub-animation mode stores positions and the matrix in shared fields instead
                    // of writing markup. placepointSub is set only when there were old positions
                    // to clear.
                    if (subAnimation)
                    {
                        if ((posXSub.Count) > 0 || (posYSub.Count > 0))
                        {
                            posXSub.Clear();
                            posYSub.Clear();

                            placepointSub = placepoint;
                        }

                        for (int ii = 1; ii <= frameIncCount; ii++)
                        {
                            // Settle frames do not update toPosX and toPosY, so the clip holds its
                            // last travel position.
                            if (ii <= totalFrames)
                            {
                                toPosX = left + (incXPos * ii);
                                toPosY = top + (incYPos * ii);
                            }
                            else
                            {
                                // The exit's end frame is recorded only on the last settle frame,
                                // which exists only when frameIncCount exceeds 8. exitFrameSub is
                                // raised to this effect's end if it was lower.
                                if (ii == frameIncCount)
                                {
                                    if (bool.Parse(attributeValue["isexit"].ToString()))
                                    {
                                        if (exitFrameSub < (startFrame + frameIncCount))
                                            exitFrameSub = startFrame + frameIncCount;

                                        isExitSub = true;
                                    }
                                    xposChange = 0;
                                }
                                else if (AmplCount <= vibrateFrames)
                                    xposChange += amp;
                                else
                                    xposChange -= amp;

                                // xposChange is concatenated with default formatting. matrixTag is
                                // a class field, so it keeps the last frame's value after the
                                // method returns. With the 20-frame numbers the settle frames get
                                // 0.2, 0.4, 0.6 and then 0 on the last frame.
                                matrixTag = "matrix=\"1,0," + xposChange + ",1,0,0\"";
                                AmplCount++;
                            }

                            posXSub.Add(toPosX);
                            posYSub.Add(toPosY);
                        }
                    }
                    else if (blinkEffect)
                    {
                        for (int ii = 1; ii <= frameIncCount; ii++)
                        {
                            if (ii == 1)
                            {
                                morph_object_mml.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                morph_object_mml.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }

                            morph_object_mml.Append("\r\n <frame>");

                            if (ii != 1)
                                morph_object_mml.Append("\r\n <Remove/>");

                            if (ii <= totalFrames)
                            {
                                toPosX = left + (incXPos * ii);
                                toPosY = top + (incYPos * ii);

                                if (((toPosX + double.Parse(clipPos["width"].ToString())) < 0) || ((toPosY + double.Parse(clipPos["height"].ToString())) < 0))
                                    alphaIs = 0;
                                else if ((toPosX > slideWidth) || (toPosY > slideHeight))
                                    alphaIs = 0;
                                else
                                    alphaIs = 100;

                                if (bool.Parse(attributeValue["isexit"].ToString()))
                                    matrixTag = "matrix=\"1,0,-0.8,1,0,0\"";
                                else
                                    matrixTag = "matrix=\"1,0,0,1,0,0\"";
                            }
                            else
                            {
                                if (!bool.Parse(attributeValue["isexit"].ToString()))
                                {
                                    if (ii == frameIncCount)
                                        xposChange = 0;
                                    else if (AmplCount <= vibrateFrames)
                                        xposChange += amp;
                                    else
                                        xposChange -= amp;

                                    matrixTag = "matrix=\"1,0," + xposChange + ",1,0,0\"";
                                    AmplCount++;
                                }
                            }

                            morph_object_mml.Append("\r\n\t <Remove depth=\"" + depth + "\" />" +
                                   "\r\n\t <Place id=\"" + clipid + "\" depth=\"" + depth + "\" pos=\"" + toPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + toPosY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" ");

                            if (ii == frameIncCount)
                                if (bool.Parse(attributeValue["isexit"].ToString()))
                                    alphaIs = 0;
                                else
                                    alphaIs = 100;

                            if (bool.Parse(attributeValue["isexit"].ToString()))
                            {
                                morph_object_mml.Append("alpha=\"" + alphaIs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" " + matrixTag + " />");
                            }

                            else
                            {
                                morph_object_mml.Append("alpha=\"" + alphaIs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" " + matrixTag + " />");
                            }


                            if (ii == frameIncCount)
                                morph_object_mml.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                morph_object_mml.Append("\r\n </frame>");
                        }

                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + morph_object_mml.ToString();
                        else
                            objectMomentFrame.Add(startFrame, morph_object_mml.ToString());


                        morph_object_mml.Remove(0, morph_object_mml.Length);
                        if (morph_object_mml != null)
                            morph_object_mml = null;
                    }
                    else
                    {
                        // Each iteration writes one frame's Remove/Place pair into
                        // objectMomentFrame, then advances startFrame.
                        for (int ii = 1; ii <= frameIncCount; ii++)
                        {
                            if (ii <= totalFrames)
                            {
                                toPosX = left + (incXPos * ii);
                                toPosY = top + (incYPos * ii);

                                // alpha is 0 while the clip lies entirely outside the slide, e.g.
                                // an entrance starting at -210 with width 200 stays hidden until
                                // its x reaches -200. width and height are parsed again here with
                                // the current culture, unlike the invariant parse above.
                                if (((toPosX + double.Parse(clipPos["width"].ToString())) < 0) || ((toPosY + double.Parse(clipPos["height"].ToString())) < 0))
                                    alphaIs = 0;
                                else if ((toPosX > slideWidth) || (toPosY > slideHeight))
                                    alphaIs = 0;
                                else
                                    alphaIs = 100;
                                
                                // Exits travel with a fixed -0.8 third matrix value, and it stays
                                // in matrixTag through their settle frames because only entrances
                                // oscillate. Entrances travel with the identity matrix.
                                if (bool.Parse(attributeValue["isexit"].ToString()))
                                    matrixTag = "matrix=\"1,0,-0.8,1,0,0\"";
                                else
                                    matrixTag = "matrix=\"1,0,0,1,0,0\"";


                            }
                            else
                            {
                                // In the settle frames only entrances oscillate: the 20-frame
                                // numbers give 0.2, 0.4, 0.6 and 0 on the last frame, so an
                                // entrance ends with the identity matrix.
                                if (!bool.Parse(attributeValue["isexit"].ToString()))
                                {
                                    if (ii == frameIncCount)
                                        xposChange = 0;
                                    else if (AmplCount <= vibrateFrames)
                                        xposChange += amp;
                                    else
                                        xposChange -= amp;

                                    matrixTag = "matrix=\"1,0," + xposChange + ",1,0,0\"";
                                    AmplCount++;
                                }
                            }

                            // Each frame first removes the depth, so only one instance of the clip
                            // occupies it.
                            morph_object_mml.Append("\r\n\t <Remove depth=\"" + depth + "\" />" +
                                    "\r\n\t <Place id=\"" + clipid + "\" depth=\"" + depth + "\" pos=\"" + toPosX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + toPosY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" ");

                            // The last frame overrides the visibility test: exits end hidden and
                            // entrances end fully shown.
                            if (ii == frameIncCount)
                                if (bool.Parse(attributeValue["isexit"].ToString()))
                                    alphaIs = 0;
                                else
                                    alphaIs = 100;

                            // The tag is closed with alpha, the left placepoint and whatever
                            // matrixTag currently holds.
                            if (bool.Parse(attributeValue["isexit"].ToString()))
                            {
                                morph_object_mml.Append("alpha=\"" + alphaIs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" " + matrixTag + " />");
                            }

                            else
                            {
                                morph_object_mml.Append("alpha=\"" + alphaIs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" " + matrixTag + " />");
                            }

                            // Frame ii lands at key startFrame + ii - 1 and is appended to
                            // anything already there, such as the sound effect on the first frame.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + morph_object_mml.ToString();
                            else
                                objectMomentFrame.Add(startFrame, morph_object_mml.ToString());

                            startFrame++;
                            morph_object_mml.Remove(0, morph_object_mml.Length);
                        }
                    }
                }
                else
                {
                    // For a rotated exit, the clip's left,top and slideWidth,top are passed on;
                    // for a rotated entrance, -width,top and left,top. These values are parsed
                    // with the current culture, and a missing left, top or width throws into the
                    // catch below.
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth, double.Parse(clipPos["left"].ToString()), double.Parse(clipPos["top"].ToString()), slideWidth, double.Parse(clipPos["top"].ToString()), clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, "", false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth, -double.Parse(clipPos["width"].ToString()), double.Parse(clipPos["top"].ToString()), double.Parse(clipPos["left"].ToString()), double.Parse(clipPos["top"].ToString()), clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, "", false);
                }
              
            }
            catch (Exception e2)
            {
                // Errors are logged with a fixed code and not rethrown; when exceptionObj is null
                // they are dropped silently.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e2.StackTrace + ", " + e2.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_Lightspeed_EC 005", true);
                    e2 = null;
                }
            }
        }

        /// <summary>
        /// Translates the direction attribute into an anchor name and passes it, with the frame
        /// range, depth and the remaining arguments, to StretchMML.
        /// </summary>
        private void CreateStretchEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text, bool subAnimOnSmeObj)
        {
            string strectchPlaceId = "";
            // direction must be present: a missing value throws a NullReferenceException here, and
            // this method has no catch.
            string direction = attributeValue["direction"].ToString();

            // A direction matching none of the five cases leaves the anchor as an empty string,
            // which is still passed on.
            switch (direction)
            {
                // The horizontal direction anchors at the centre, and each of the four directional
                // values maps to the edge of the same name.
                case "msoAnimDirectionHorizontal":
                    strectchPlaceId = "center";
                    break;

                case "msoAnimDirectionUp":
                    strectchPlaceId = "top";
                    break;


                case "msoAnimDirectionDown":
                    strectchPlaceId = "bottom";
                    break;


                case "msoAnimDirectionRight":
                    strectchPlaceId = "right";
                    break;


                case "msoAnimDirectionLeft":
                    strectchPlaceId = "left";
                    break;

            }

            StretchMML(startFrame, endFrame, strectchPlaceId, depth, attributeValue, clipPos, objectMomentFrame, subAnimation, text, subAnimOnSmeObj);
        }

    }
}
