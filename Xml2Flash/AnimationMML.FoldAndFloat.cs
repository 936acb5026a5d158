/*
 * Turns one clip's position and attributes into per-frame Flash MML for two effects: a fold that
 * slides, stretches and fades the clip in or out, and a float that drifts, turns and fades it.
 * Each method reads the clip's geometry from clipPos and its options from attributeValue, picks a
 * start state for entry or exit, and steps that state by fixed deltas once per frame. When
 * subAnimation is false, the markup strings are appended into objectMomentFrame, keyed by frame
 * number. When it is true, no markup is written: the per-frame values go into the shared posXSub,
 * posYSub, alphaSub, scaleSub and angleSub lists and the isExitSub, exitFrameSub and placepointSub
 * fields. Any exception is logged through exceptionObj, and markup already added to
 * objectMomentFrame stays there.
 */
#region Namespace

using System;
using System.Collections;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Globalization;

#endregion

namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// The AnimationMML transforms XML to MML elements.
    /// </summary>
    partial class AnimationMML
    {
        #region Fold Effect

        /// <summary>
        /// Fold effect
        /// </summary>
        /// <param name="startFrame">Start frame number</param>
        ///<param name="endFrame">End frame number</param>
        /// <param name="depth">Unique number for each new object</param>
        /// <param name="clipMML">A reference of object</param>
        /// <param name="attributeValue">attribute Values Hashtable</param>
        /// <param name="clipPos">clip position for Animation</param>
        /// <param name="objectMomentFrame">Object Moment Frames</param>
        private void CreateFoldEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation)
        {

            // Running per-frame state (left, top, alpha, scale, scaleY) starts at zero. It keeps
            // those values if attributeValue has no "isexit" key, so then the motion starts from
            // the origin with alpha 0.
            double left = 0;
            double top = 0;
            double alpha = 0;
            double leftPos = 0;
            double topPos = 0;
            double scale = 0;
            double objHeight = 0;
            double objWidth = 0;
            double angle = 0;
            double scaleY = 0;

            // Per-frame increments, set once from intervalFrame. deltaAngleexin is used as the
            // alpha step in this method, not as an angle.
            double deltaXin = 0;
            double deltaYin = 0;
            double deltaScalexin = 0;
            double deltaScaleyin = 0;
            double deltaAngleexin = 0;

            bool isExit = false;
            string placepoint = "left";
            StringBuilder mml = null;

            bool an = false; ;

            //Sound Effect
            try
            {
                // The sound effect markup is appended to startFrame's entry before any placement
                // markup, so within that frame's string it comes first. A new key is added only
                // when the frame has no entry yet.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue[("soundeffect")] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue[("soundeffect")].ToString();
                }
                else
                {
                    if (attributeValue[("soundeffect")] != null)
                        objectMomentFrame.Add(startFrame, attributeValue[("soundeffect")].ToString());
                }
                // A "newclipid" attribute takes priority over the clip's own "clipid". If neither
                // is present, ToString on null throws and the outer catch logs it.
                string clipId = "";
                if (attributeValue[("newclipid")] != null)
                    clipId = attributeValue[("newclipid")].ToString();
                else
                    clipId = clipPos[("clipid")].ToString();

                // A value containing '-' is split on it and the part after the dash is negated,
                // e.g. "-30" splits into "" and "30", giving -30.
                if (clipPos[("angle")] != null)
                {
                    string anglestring = clipPos[("angle")].ToString();
                    if (anglestring.LastIndexOf("-") != -1)
                    {
                        string[] strAngle = anglestring.Split('-');
                        angle = -Convert.ToDouble(strAngle[1]);
                    }
                    else
                        angle = double.Parse(clipPos[("angle")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo);
                }

                #region
                // Geometry strings are parsed with invariant formatting, so "12.5" means twelve
                // and a half on any system locale.
                if (clipPos[("left")] != null)
                    leftPos = double.Parse(clipPos[("left")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);

                if (clipPos[("top")] != null)
                    topPos = double.Parse(clipPos[("top")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);

                if (clipPos[("width")] != null)
                    objWidth = double.Parse(clipPos[("width")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);

                if (clipPos[("height")] != null)
                    objHeight = double.Parse(clipPos[("height")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                #endregion

                #region
                // bool.Parse accepts only "true"/"false" (case-insensitive). Any other text
                // throws, and the outer catch logs it.
                if (attributeValue[("isexit")] != null)
                {
                    if (bool.Parse(attributeValue[("isexit")].ToString()))
                    {
                        // Exit starts at the clip's resting place: full opacity and scale 1 on
                        // both axes.
                        isExit = true;
                        left = leftPos;
                        top = topPos;
                        alpha = 100;
                        scale = 1;
                        scaleY = 1;
                    }
                    else
                    {
                        // Entry starts two widths left of the resting place and one slideHeight
                        // below it, invisible, with scale 6 and scaleY 0. The loop then walks
                        // these values back to the resting state.
                        alpha = 0;
                        left = leftPos - objWidth * 2;
                        top = slideHeight + topPos;
                        scale = 6;
                        scaleY = 0;
                    }
                }

                // A rotated clip is positioned by its center, so half the width and height are
                // added and placepoint is switched to "center" to match.
                if (angle != 0)
                {
                    left += objWidth / 2;
                    top += objHeight / 2;
                    placepoint = "center";
                }

                // In sub-animation mode, the shared lists are emptied so they hold only this
                // fold's frames. placepointSub records how those positions should be anchored.
                if (subAnimation)
                {
                    posXSub.Clear();
                    posYSub.Clear();
                    if (scaleSub.Count > 0)
                        scaleSub.Clear();
                    if (alphaSub.Count > 0)
                        alphaSub.Clear();

                    placepointSub = placepoint;
                }

                // One step per frame between start and end. Each delta moves a value over its full
                // range in intervalFrame steps. Example: width 100 and 4 frames gives deltaXin 50,
                // alpha step 25, scale step 1.25 and scaleY step 0.25.
                int intervalFrame = endFrame - startFrame;
                try
                {
                    deltaAngleexin = 100d / intervalFrame;
                    deltaXin = (2 * objWidth) / intervalFrame;
                    deltaYin = slideHeight / (intervalFrame);
                    deltaScalexin = 1d / intervalFrame;
                    deltaScaleyin = 5d / intervalFrame;
                    // Double division by zero gives infinity rather than throwing. When endFrame
                    // equals startFrame, intervalFrame becomes 1 and the whole move happens in a
                    // single frame.
                    if (deltaAngleexin == double.PositiveInfinity || deltaAngleexin == double.NegativeInfinity)
                    {
                        intervalFrame = 1;
                        deltaAngleexin = 100d / intervalFrame;
                        deltaXin = (2 * objWidth) / intervalFrame;
                        deltaYin = slideHeight / (intervalFrame);
                        deltaScalexin = 1d / intervalFrame;
                        deltaScaleyin = 5d / intervalFrame;
                    }
                }
                catch
                {
                    intervalFrame = 1;
                    deltaAngleexin = 100d / intervalFrame;
                    deltaXin = (2 * objWidth) / intervalFrame;
                    deltaYin = slideHeight / (intervalFrame);
                    deltaScalexin = 1d / intervalFrame;
                    deltaScaleyin = 5d / intervalFrame;
                }

                #endregion
                // The builder holds the markup for the frame or frames being emitted.
                mml = new StringBuilder();
                // In this branch the whole animation is wrapped in one MovieClip at the given
                // depth, stored under startFrame, with one <frame> element per step.
                if (an)
                {
                    int j;
                    for (j = 1; j <= intervalFrame; j++)
                    {
                        if (isExit)
                        {

                            left = left - deltaXin;
                            top = top + deltaYin;
                            scale = scale + deltaScaleyin;
                            scaleY = scaleY - deltaScalexin;
                            alpha = alpha - deltaAngleexin;
                        }
                        else
                        {
                            left = left + deltaXin;
                            top = top - deltaYin;
                            scale = scale - deltaScaleyin;
                            scaleY = scaleY + deltaScalexin;
                            alpha = alpha + deltaAngleexin;
                            // The last entry frame is set to the exact resting values, so rounding
                            // from the repeated additions cannot leave the clip slightly faded or
                            // scaled.
                            if (j == intervalFrame)
                            {
                                alpha = 100;
                                scale = 1;
                                scaleY = 1;
                            }
                        }

                        if (!subAnimation)
                        {
                            if (j == 1)
                            {
                                // The first frame removes whatever sits at this depth on the main
                                // timeline before opening the MovieClip that replaces it.
                                mml.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                mml.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            mml.Append("\r\n <frame>");
                            // From the second frame on, the previous frame's content inside the
                            // clip is removed first.
                            if (j != 1)
                                mml.Append("\r\n <Remove/>");
                            // The Place tag is left open here; alpha, scale and placepoint are
                            // appended further down. Numbers use invariant culture so the decimal
                            // separator is always a dot.
                            mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + left.ToString(CultureInfo.InvariantCulture) + ","
                                        + top.ToString(CultureInfo.InvariantCulture) + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                        }
                        if (subAnimation)
                        {
                            if (j == 1)
                            {
                                // isExitSub only ever changes from false to true here, so one exit
                                // effect in the group marks the whole group as exiting.
                                if (!isExitSub)
                                    isExitSub = isExit;
                                // exitFrameSub keeps the earliest end frame seen; 0 means none has
                                // been recorded yet.
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(left);
                            posYSub.Add(top);
                            alphaSub.Add(alpha);
                            // Scale is stored as "scale,scaleY" text, the same form as the scale
                            // attribute in the markup.
                            scaleSub.Add(scale + "," + scaleY);
                        }

                        if (!subAnimation)
                        {
                            // This closes the Place tag opened above. Scale is written as "x,y".
                            mml.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scale.ToString(CultureInfo.InvariantCulture) + "," + scaleY.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" />");
                            // The final frame restarts playback and closes both the frame and the
                            // MovieClip, so the markup is well formed only once the loop has
                            // reached intervalFrame.
                            if (j == intervalFrame)
                                mml.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                mml.Append("\r\n </frame>");
                        }

                    }

                    // The finished MovieClip markup is added under the original startFrame, after
                    // any sound effect already stored there.
                    if (!subAnimation)
                    {
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + mml.ToString();
                        else
                            objectMomentFrame.Add(startFrame, mml.ToString());
                        mml.Remove(0, mml.Length);
                        if (mml != null)
                            mml = null;
                    }
                }
                else
                {
                    // In this branch each step goes to its own timeline frame instead of being
                    // nested in a MovieClip.
                    int j;
                    for (j = 1; j <= intervalFrame; j++)
                    {
                        if (isExit)
                        {
                            left = left - deltaXin;
                            top = top + deltaYin;
                            scale = scale + deltaScaleyin;
                            scaleY = scaleY - deltaScalexin;
                            alpha = alpha - deltaAngleexin;
                        }
                        else
                        {
                            left = left + deltaXin;
                            top = top - deltaYin;
                            scale = scale - deltaScaleyin;
                            scaleY = scaleY + deltaScalexin;
                            alpha = alpha + deltaAngleexin;
                            if (j == intervalFrame)
                            {
                                alpha = 100;
                                scale = 1;
                                scaleY = 1;
                            }
                        }
                        // Each frame removes the object at this depth and places it again with the
                        // new values. The tag stays open until the attributes below are added.
                        if (!subAnimation)
                            mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + left.ToString(CultureInfo.InvariantCulture) + ""
                                    + ","
                                    + top.ToString(CultureInfo.InvariantCulture) + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");

                        // Sub-animation mode records the values instead of emitting markup, so the
                        // same values are pushed to the shared lists at the same index per frame.
                        if (subAnimation)
                        {
                            if (j == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(left);
                            posYSub.Add(top);
                            alphaSub.Add(alpha);
                            scaleSub.Add(scale + "," + scaleY);
                        }

                        if (!subAnimation)
                        {
                            mml.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scale.ToString(CultureInfo.InvariantCulture) + "," + scaleY.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" />");

                            // The frame's markup is appended to any existing entry for that frame
                            // number, such as the sound effect on the first frame.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + mml.ToString();
                            else
                                objectMomentFrame.Add(startFrame, mml.ToString());
                            // startFrame is a local copy, so advancing it moves the key to the
                            // next timeline frame. Frames startFrame through endFrame-1 each get
                            // one placement.
                            startFrame++;
                            // The builder is emptied so the next frame stores only its own markup.
                            // Without this, every frame would repeat all earlier frames' tags.
                            mml.Remove(0, mml.Length);
                        }
                    }
                }
            }
            catch (Exception convertException)
            {
                // Errors are logged with the fold tag and not rethrown, so the caller continues
                // with whatever markup was already stored.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = convertException.StackTrace + ",\r\n " + convertException.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_FoldMML_EC ", true);
                    convertException = null;
                }
            }
        }
        #endregion

        #region FloatEffect

        /// <summary>
        /// Float Effect
        /// </summary>
        /// <param name="startFrame">Start frame number </param>
        /// <param name="endFrame">End frame number</param>
        /// <param name="depth">Unique number for each new object</param>
        /// <param name="clipMML">Object Moment StringBuilder</param>
        /// <param name="attributeValue">attribute Values Hashtable</param>
        /// <param name="clipPos">clip position for Animation</param>
        /// <param name="objectMomentFrame">Object Moment Frames</param>
        private void CreateFloatEffect(int startFrame, int endFrame, int depth, System.Text.StringBuilder clipMML,
           Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation)
        {

            double left = 0;
            double top = 0;
            double alpha = 0;
            double leftPos = 0;
            double topPos = 0;
            double rotation = 0;
            double deltaXin = 0;
            double deltaYin = 0;
            double deltaXexit = 0;
            double deltaYexit = 0;
            double deltaAlphain = 0;
            double deltaAngleexin = 0;
            double objHeight = 0;
            double objWidth = 0;
            double angle = 0;
            // resume is the number of frames in the long drift-and-fade phase; reverseFrame, set
            // later, is the short settling phase.
            int resume = 0;
            bool isExit = false;
            string placepoint = "left";
            StringBuilder mml = null;

            bool an = false;;
            //Sound Effect
            try
            {
                // The sound effect handling is the same as in the fold: it is appended to
                // startFrame's entry before any placement markup.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue[("soundeffect")] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue[("soundeffect")].ToString();
                }
                else
                {
                    if (attributeValue[("soundeffect")] != null)
                        objectMomentFrame.Add(startFrame, attributeValue[("soundeffect")].ToString());
                }
                // The clip id is chosen as in the fold: "newclipid" first, otherwise the clip's
                // "clipid".
                string clipId = "";
                if (attributeValue[("newclipid")] != null)
                    clipId = attributeValue[("newclipid")].ToString();
                else
                    clipId = clipPos[("clipid")].ToString();

                // A dashed angle string such as "-45" is split and negated to -45.
                if (clipPos[("angle")] != null)
                {
                    string tempangle = clipPos[("angle")].ToString();
                    if (tempangle.LastIndexOf("-") != -1)
                    {
                        string[] strangle = tempangle.Split('-');
                        angle = -Convert.ToDouble(strangle[1]);
                    }
                    else
                        angle = double.Parse(clipPos[("angle")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo);
                }

                #region
                if (clipPos[("left")] != null)
                    leftPos = double.Parse(clipPos[("left")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);

                if (clipPos[("top")] != null)
                    topPos = double.Parse(clipPos[("top")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);

                if (clipPos[("width")] != null)
                    objWidth = double.Parse(clipPos[("width")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);

                if (clipPos[("height")] != null)
                    objHeight = double.Parse(clipPos[("height")].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                #endregion

                #region
                // Bad "isexit" text makes bool.Parse throw, which the outer catch logs. A missing
                // key leaves everything at zero with isExit false.
                if (attributeValue[("isexit")] != null)
                {
                    if (bool.Parse(attributeValue[("isexit")].ToString()))
                    {
                        // Exit starts at the resting position, fully opaque. Rotation is not set
                        // here, so it starts from 0.
                        isExit = true;
                        left = leftPos;
                        top = topPos;
                        alpha = 100;
                    }
                    else
                    {
                        // Entry starts 252 units right (6*48 - 36) and 72 units above (4*18) the
                        // resting place, invisible and turned 70 degrees back. The two phases
                        // below undo exactly these offsets.
                        isExit = false;
                        alpha = 0;
                        // The offset 252 equals deltaXin's 288 total minus deltaXexit's 36 total,
                        // so after both phases left returns to leftPos.
                        left = leftPos + (6 * 48) - 36;
                        top = topPos - 4 * 18;
                        rotation = angle - 70;
                    }
                }
                // In sub-animation mode, an unrotated clip is still shifted to its center,
                // matching the "center" placepointSub set in the loop.
                if (subAnimation && angle == 0)
                {
                    left += objWidth / 2;
                    top += objHeight / 2;
                }
                // A rotated clip is always positioned by its center. Together with the previous
                // block, a rotated clip in sub-animation mode gets this half-size shift once.
                if (angle != 0)
                {
                    left += objWidth / 2;
                    top += objHeight / 2;
                    placepoint = "center";
                }

                // Positions are cleared only when at most one entry exists, so positions recorded
                // by an earlier effect with more frames are kept and this float's positions are
                // appended after them.
                if (subAnimation)
                {
                    if (posXSub.Count <= 1 && posYSub.Count <= 1)
                    {
                        posXSub.Clear();
                        posYSub.Clear();
                    }
                    if (angleSub.Count > 0)
                        angleSub.Clear();
                    if (alphaSub.Count > 0)
                        alphaSub.Clear();
                }
                // About one fifth of the frames go to reverseFrame and the rest to resume.
                int intervalFrame = endFrame - startFrame;
                int reverseFrame = 0;

                // Convert.ToInt32 rounds half to even. Example: interval 10 gives 10 - 8 = 2
                // reverse frames and 8 resume frames; interval 20 gives 4 and 16.
                reverseFrame = Convert.ToInt32(intervalFrame - .8 * intervalFrame);
                resume = intervalFrame - reverseFrame;
                try
                {
                    // Totals of 288 across, 120 down, 70 degrees and 100 alpha are spread over
                    // resume frames. With 8 frames the steps are 36, 15, 8.75 and 12.5.
                    deltaXin = 288d / resume;
                    deltaYin = 120d / (resume);
                    deltaAngleexin = 70d / resume;
                    deltaAlphain = 100d / resume;
                    // Zero resume frames gives infinity, so resume is forced to 1 and each total
                    // is applied in one step. The divisions are integer, which is exact for a
                    // divisor of 1.
                    if (deltaXin == double.PositiveInfinity || deltaXin == double.NegativeInfinity)
                    {
                        resume = 1;
                        deltaXin = 288 / resume;
                        deltaYin = 120 / (resume);
                        deltaAngleexin = 70 / resume;
                        deltaAlphain = 100 / resume;
                    }
                }
                catch
                {
                    resume = 1;
                    deltaXin = 288 / resume;
                    deltaYin = 120 / (resume);
                    deltaAngleexin = 70 / resume;
                    deltaAlphain = 100 / resume;
                }
                try
                {
                    // The settling phase moves 36 across and 48 vertically over reverseFrame
                    // frames. With 2 frames that is 18 and 24 per step.
                    deltaXexit = 36d / reverseFrame;
                    deltaYexit = 48d / (reverseFrame);
                    // A short interval can round reverseFrame to 0 (e.g. interval 2 gives 0.4,
                    // which rounds to 0). The infinity check then sets it to 1.
                    if (deltaXexit == double.PositiveInfinity || deltaXexit == double.NegativeInfinity)
                    {
                        reverseFrame = 1;
                        deltaXexit = 36f / reverseFrame;
                        deltaYexit = 48f / (reverseFrame);
                    }
                }
                catch
                {
                    reverseFrame = 1;
                    deltaXexit = 36f / reverseFrame;
                    deltaYexit = 48f / (reverseFrame);
                }
                #endregion
                mml = new StringBuilder();

                // This branch nests the whole float in one MovieClip at startFrame, with one
                // <frame> per step.
                if (an)
                {
                    int j;
                    for (j = 1; j <= intervalFrame; j++)
                    {
                        if (isExit)
                        {
                            // Exit runs the phases in reverse order: first the short settle away
                            // (left -36, top +48 in total), then the long drift that adds 288
                            // across, lifts 120, turns -70 degrees and fades alpha from 100 to 0.
                            if (j <= reverseFrame)
                            {
                                left = left - deltaXexit;
                                top = top + deltaYexit;
                            }
                            else
                            {
                                left = left + deltaXin;
                                top = top - deltaYin;
                                rotation = rotation - deltaAngleexin;
                                alpha = alpha - deltaAlphain;
                            }
                        }
                        else
                        {
                            // Entry drifts left 288 and down 120 while turning back to angle and
                            // fading to 100 over resume frames, which leaves the clip 36 left of
                            // and 48 below rest.
                            if (j <= resume)
                            {
                                left = left - deltaXin;
                                top = top + deltaYin;
                                rotation = rotation + deltaAngleexin;
                                alpha = alpha + deltaAlphain;
                            }
                            else
                            {
                                // The short phase then moves the clip the remaining 36 right and
                                // 48 up onto its resting position.
                                left = left + deltaXexit;
                                top = top - deltaYexit;
                            }
                        }


                        if (!subAnimation)
                        {
                            // The first frame clears the main timeline depth and opens the
                            // MovieClip; later frames first remove the previous frame's content
                            // inside it.
                            if (j == 1)
                            {
                                mml.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                mml.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            mml.Append("\r\n <frame>");
                            if (j != 1)
                                mml.Append("\r\n <Remove/>");

                            mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + left.ToString(CultureInfo.InvariantCulture)
                            + "," + top.ToString(CultureInfo.InvariantCulture) + "\" angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                        }
                        // isExitSub and exitFrameSub are merged as in the fold: exit is sticky and
                        // the earliest end frame wins.
                        if (subAnimation)
                        {
                            if (j == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(left);
                            posYSub.Add(top);
                            // Float positions are center-based in sub-animation mode, so
                            // placepointSub is set to "center" on every frame.
                            placepointSub = "center";
                            alphaSub.Add(alpha);
                            // This branch records the fixed angle, not the per-frame rotation.
                            angleSub.Add(angle);
                        }

                        if (!subAnimation)
                        {
                            // Float writes no scale attribute, only alpha and placepoint, which
                            // closes the Place tag.
                            mml.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" />");

                            if (j == intervalFrame)
                                mml.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                mml.Append("\r\n </frame>");
                        }
                    }
                    // The complete MovieClip is stored under the original startFrame after any
                    // sound markup.
                    if (!subAnimation)
                    {
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + mml.ToString();
                        else
                            objectMomentFrame.Add(startFrame, mml.ToString());
                        mml.Remove(0, mml.Length);

                        if (mml != null)
                            mml = null;
                    }
                }
                else
                {
                    int j;
                    // One timeline frame per step, keyed from startFrame upward.
                    for (j = 1; j <= intervalFrame; j++)
                    {
                        // The phase order here matches the MovieClip branch, so both paths produce
                        // the same positions per step.
                        if (isExit)
                        {
                            if (j <= reverseFrame)
                            {
                                left = left - deltaXexit;
                                top = top + deltaYexit;
                            }
                            else
                            {
                                left = left + deltaXin;
                                top = top - deltaYin;
                                rotation = rotation - deltaAngleexin;
                                alpha = alpha - deltaAlphain;
                            }
                        }
                        else
                        {
                            // Once j passes resume, entry switches to the short settling phase.
                            if (j <= resume)
                            {
                                left = left - deltaXin;
                                top = top + deltaYin;
                                rotation = rotation + deltaAngleexin;
                                alpha = alpha + deltaAlphain;
                            }
                            else
                            {
                                // After all intervalFrame steps, entry ends at leftPos, topPos
                                // (plus the center shift when it applies), with rotation equal to
                                // angle and alpha 100.
                                left = left + deltaXexit;
                                top = top - deltaYexit;
                            }
                        }
                        if (!subAnimation)
                        {
                            // The per-frame rotation goes into the angle attribute; the tag is
                            // closed after alpha below.
                            mml.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + left.ToString(System.Globalization.CultureInfo.InvariantCulture) + "" + "," + top.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" angle=\"" + rotation.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                        }
                        // In sub-animation mode the per-frame values are pushed to the shared
                        // lists at matching indexes.
                        if (subAnimation)
                        {
                            if (j == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(left);
                            posYSub.Add(top);
                            placepointSub = "center";
                            alphaSub.Add(alpha);
                            // This branch records the per-frame rotation.
                            angleSub.Add(rotation);
                        }

                        if (!subAnimation)
                        {
                            // This closes the Place tag with invariant-formatted alpha and the
                            // placepoint chosen above.
                            mml.Append("alpha=\"" + alpha.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" />");

                            // The frame's markup is appended to any existing entry for that frame,
                            // so markup from other objects at the same frame is kept.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + mml.ToString();
                            else
                                objectMomentFrame.Add(startFrame, mml.ToString());
                            // Advancing the local startFrame moves the next step to the following
                            // timeline frame.
                            startFrame++;
                            // The builder is cleared so each frame's entry holds only that frame's
                            // tags.
                            mml.Remove(0, mml.Length);
                        }

                    }
                }
            }
            catch (Exception convertException)
            {
                // Failures are logged with the float tag and swallowed; markup stored for earlier
                // frames is not rolled back.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = convertException.StackTrace + ",\r\n " + convertException.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_FloatMML_EC ", true);
                    convertException = null;
                }
            }
        }
        #endregion
    }
}
