/*
 * Generates MML frame markup for two clip effects, a horizontal grow-and-shrink pulse and a
 * gradual darkening, and merges it into objectMomentFrame, a sorted list keyed by frame number
 * whose string values collect the markup for each frame. Both methods read the clip's angle, left,
 * top, width and height from clipPos and take the clip id from attributeValue's "newclipid" when
 * present, otherwise from clipPos's "clipid". Grow/shrink either writes Remove/Place pairs on
 * consecutive frames, or, when looping, wraps every frame in one nested MovieClip stored at the
 * start frame; for a sub-animation it writes no markup and only fills the shared fields posXSub,
 * posYSub, scaleSub, placepointSub and loopSub. Darken always writes consecutive frames. Any
 * exception is logged through exceptionObj when it exists and is otherwise ignored, keeping
 * whatever frames were already added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
    // Grow Shrink single clip and subanimation(placed group) will be handled in this clip
    // If clip does not have newly created clip id then use the existing clip id
    // Placed group have newly created clip id.
    // "loop" is an attribute . if loop attribute is true then
    // the animation is wrapped in a movie clip that plays repeatedly

    internal partial class AnimationMML
    {
        #region creation of Grow/Shrink Animation Effect

        /// <summary>
        /// Pulses the clip over endFrame - startFrame + 1 frames around its centre: the horizontal
        /// scale rises linearly from 1.0 to 1.4 over the first half and falls back over the second,
        /// while the vertical scale stays 1. Example: startFrame 10 and endFrame 20 give 11 frames
        /// with scales 1.0, 1.08, 1.16, 1.24, 1.32, 1.4 at frame 15, then 1.32, 1.24, 1.16, 1.08
        /// and 1.0.
        /// </summary>
        private void CreateMMLForGrowShrink(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            StringBuilder strgrowshrink = null;
            bool loop = false;
            try
            {

                double x, y, left, top, width, height, scalex, angle;
                int n = 1;
                string placePoint = "center";
                strgrowshrink = new StringBuilder();
                x = 0;
                y = 0;
                angle = 0;
                left = 0; top = 0; width = 0; height = 0; scalex = 0;
                // A negative angle is read by splitting on the minus sign and negating the part
                // after it, so "-30" splits into "" and "30" and becomes -30.
                if (clipPos["angle"] != null)
                {
                    string checkAngle = clipPos["angle"].ToString();
                    if (checkAngle.LastIndexOf("-") != -1)
                    {

                        string[] negAngle = checkAngle.Split('-');

                        angle = -Convert.ToDouble(negAngle[1]);

                    }
                    else
                        angle = Double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }

                // Any position or size missing from clipPos stays 0, which puts the centre
                // computed below at the left or top edge.
                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), System.Globalization.CultureInfo.InvariantCulture);

                // If neither key is present, calling ToString on the missing "clipid" throws, the
                // catch below logs it, and no frames are added.
                String clipID = "";
                if (attributeValue["newclipid"] != null)
                    clipID = attributeValue["newclipid"].ToString();
                else
                    clipID = clipPos["clipid"].ToString();

                // Only "T", compared case-insensitively, turns looping on; any other value,
                // including "true", leaves it off.
                if (attributeValue["loop"] != null)
                {
                    String strTmpLoop;
                    strTmpLoop = attributeValue["loop"].ToString();
                    if (string.Compare(strTmpLoop, "T", true) == 0)
                        loop = true;
                    else
                        loop = false;
                }

                // loopSub is only ever set to true here and is never reset by this method.
                if (subAnimation)
                {
                    if (loop)
                        loopSub = true;

                }
                double tempframe;
                // Kept as a double so tempframe / 2 is not truncated; a span of 5 gives a midpoint
                // of 2.5.
                tempframe = endFrame - startFrame;
                // The Place elements use placepoint "center", so the position is the middle of the
                // clip's box.
                x = left + width / 2;
                   y = top + height / 2;

                double initScale = 1.0;
                double scaleFactor = 1.4;

                // Step per frame so the scale reaches 1.4 at the midpoint, rounded to four places.
                // A span of 10 gives 0.4 / 5 = 0.08. When endFrame equals startFrame the divisor
                // is 0, scaleDiff is infinite, and the scale of the single frame works out as
                // infinity times zero, which is NaN.
                double scaleDiff = Math.Round((scaleFactor - initScale) / (tempframe / 2), 4);

                // the scale grows up to the scalefactor (1.4) in the first half and goes back to 1 in the second half.
                // with loop the frames are written into a nested movie clip that plays again,
                // without loop each frame is added to the timeline from the start frame on



                if (loop)
                {
                    // Inclusive bound: frames 0 through tempframe, so one more frame than the
                    // span.
                    for (int iLooop = 0; iLooop <= tempframe; iLooop++)
                    {

                        if (subAnimation)
                        {

                            // Only the first call to fill these lists records a position; later
                            // calls leave the existing entry in place.
                            if (posXSub.Count == 0 && posYSub.Count == 0)
                            {
                                posXSub.Add(x);
                                posYSub.Add(y);
                                placepointSub = "center";
                            }

                            if (scaleSub.Count == 0)
                                scaleSub.Clear();

                            // With an odd span of 3 the midpoint is 1.5, so frames 0 and 1 grow
                            // (1.0, 1.2667) and the 1.4 peak is never reached.
                            if (iLooop <= tempframe / 2)
                            {

                                scalex = initScale + scaleDiff * iLooop;
                                scaleSub.Add(scalex);

                            }

                            else
                            {

                                // n counts frames past the midpoint starting at 1, so each one
                                // steps down from 1.4; unlike the markup branches, the final
                                // sub-animation frame is not pinned to 1.
                                scalex = scaleFactor - scaleDiff * n;
                                scaleSub.Add(scalex);
                                n++;

                            }


                        }

                        else
                        {

                            // The first frame removes whatever sits at this depth and opens a
                            // nested MovieClip at the same depth to hold all frames of the pulse.
                            if (iLooop == 0)
                            {
                                strgrowshrink.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                strgrowshrink.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            strgrowshrink.Append("\r\n <frame>");
                            // Every frame after the first starts with a bare Remove before placing
                            // the clip again.
                            if (iLooop != 0)
                                strgrowshrink.Append("\r\n <Remove/>");
                            // This value is not used in the markup below, which computes the scale
                            // inline.
                            scalex = scaleDiff * iLooop;

                            if (iLooop <= tempframe / 2)
                            {
                                strgrowshrink.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" scale=\"" + Convert.ToString(initScale + scaleDiff * iLooop, CultureInfo.InvariantCulture) + "," + 1 + "\" alpha=\"" + 100 + "\" />");
                            }
                            else
                            {
                                // The last frame is pinned to scale 1,1. With a span of 3 the
                                // stepping would otherwise reach 1.4 - 0.2667 * 2 = 0.8666.
                                if (iLooop == tempframe)
                                    strgrowshrink.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" scale=\"" + 1 + "," + 1 + "\" alpha=\"" + 100 + "\" />");
                                else
                                    strgrowshrink.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" scale=\"" + Convert.ToString(scaleFactor - scaleDiff * n, CultureInfo.InvariantCulture) + "," + 1 + "\" alpha=\"" + 100 + "\" />");
                                n++;
                            }

                            // The last frame adds a play script and closes both the frame and the
                            // nested MovieClip, so this branch must end on iLooop == tempframe for
                            // the markup to be well formed.
                            if (iLooop == tempframe)
                                strgrowshrink.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                strgrowshrink.Append("\r\n </frame>");
                        }
                    }

                    if (!subAnimation)
                    {

                        // The whole nested clip goes into the single start-frame entry, appended
                        // after any markup already there for other objects.
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strgrowshrink.ToString();
                        else
                            objectMomentFrame.Add(startFrame, strgrowshrink.ToString());

                        // The builder is emptied and released once its text is stored.
                        strgrowshrink.Remove(0, strgrowshrink.Length);
                        if (strgrowshrink != null) strgrowshrink = null;
                    }

                }
                else
                {
                    // Without looping, each iteration's Remove/Place pair goes straight onto its
                    // own timeline frame.
                    for (int iLooop = 0; iLooop <= tempframe; iLooop++)
                    {

                        if (subAnimation)
                        {

                            if (posXSub.Count == 0 && posYSub.Count == 0)
                            {
                                posXSub.Add(x);
                                posYSub.Add(y);
                                placepointSub = "center";
                            }

                            if (scaleSub.Count == 0)
                                scaleSub.Clear();

                            if (iLooop <= tempframe / 2)
                            {

                                scalex = initScale + scaleDiff * iLooop;
                                scaleSub.Add(scalex);

                            }

                            else
                            {

                                scalex = scaleFactor - scaleDiff * n;
                                scaleSub.Add(scalex);
                                n++;

                            }

                        }

                        else
                        {
                            // As in the looping branch, this value is not used in the markup
                            // below.
                            scalex = scaleDiff * iLooop;
                            if (iLooop <= tempframe / 2)
                            {

                                strgrowshrink.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" scale=\"" + Convert.ToString(initScale + scaleDiff * iLooop, CultureInfo.InvariantCulture) + "," + 1 + "\" alpha=\"" + 100 + "\" />");
                            }
                            else
                            {
                                if (iLooop == tempframe)
                                    strgrowshrink.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" scale=\"" + 1 + "," + 1 + "\" alpha=\"" + 100 + "\" />");
                                else
                                    strgrowshrink.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" scale=\"" + Convert.ToString(scaleFactor - scaleDiff * n, CultureInfo.InvariantCulture) + "," + 1 + "\" alpha=\"" + 100 + "\" />");
                                n++;
                            }

                            // Appending keeps markup that other objects already placed on this
                            // frame.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strgrowshrink.ToString();
                            else
                                objectMomentFrame.Add(startFrame, strgrowshrink.ToString());
                            // startFrame serves as the frame cursor, so iteration k lands on frame
                            // startFrame + k; the builder is emptied so each frame's entry holds
                            // only its own pair.
                            startFrame++;
                            strgrowshrink.Remove(0, strgrowshrink.Length);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Failures are only logged, with stack trace and message, when exceptionObj is
                // set; otherwise they are ignored and any frames already added remain.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_GrowShrink_EC " , true);
                    ex = null;
                }
            }
        }

        #endregion

        #region Creation of Darken/Lighten Effect

        // creates the darken animation
        private void CreateMMLForDarkenEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation)
        {
            // Places the clip at its top-left corner on each frame from startFrame to endFrame,
            // raising tint and lowering brightness linearly from 0 to about 50 and -50. Attribute
            // strings are first collected for every frame and then written to consecutive frames
            // of objectMomentFrame.
            StringBuilder strdarkenLighten = null;
            try
            {
                strdarkenLighten = new StringBuilder();

                double x, y, left, top, width, height, angle;
                // Unlike grow/shrink, the clip is anchored at its left/top point rather than its
                // centre.
                string placePoint = "left";
                ArrayList matrix = new ArrayList();


                angle = 0;
                left = 0; top = 0; width = 0; height = 0;
                if (clipPos["angle"] != null)
                {
                    string checkAngle = clipPos["angle"].ToString();
                    if (checkAngle.LastIndexOf("-") != -1)
                    {
                        string[] negAngle = checkAngle.Split('-');
                        angle = -Convert.ToDouble(negAngle[1]);
                    }
                    else
                        angle = Double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }

                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                String clipID = "";
                // As in grow/shrink, a missing "clipid" throws here and is logged, with no frames
                // written.
                if (attributeValue["newclipid"] != null)
                    clipID = attributeValue["newclipid"].ToString();
                else
                    clipID = clipPos["clipid"].ToString();

                int framePeriod = 0;

                // Integer span; the loop below produces framePeriod + 1 frames.
                framePeriod = endFrame - startFrame;

                StringBuilder framemml;
                x = left;
                y = top;
                double tintMaxVal = 50;
                double briMaxVal = 50;
                // Per-frame steps, rounded to four places, with a zero span divided by 1 instead
                // so a single frame gets tint 0. A span of 4 gives steps of 12.5 ending at 50 and
                // -50; a span of 3 gives 16.6667 and ends at 50.0001 because of the rounding.
                double tint = Math.Round(tintMaxVal / ((framePeriod) == 0 ? 1 : (framePeriod)), 4);
                double brightness = Math.Round(briMaxVal / ((framePeriod) == 0 ? 1 : (framePeriod)), 4);
                for (int iCount = 0; iCount <= framePeriod; iCount++)
                {
                    framemml = new StringBuilder();
                    // Each attribute ends with a space because the Place element below
                    // concatenates this text directly before depth.
                    framemml.Append(" pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" ");
                    framemml.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                    framemml.Append("alpha=\"" + 100 + "\" ");
                    framemml.Append("tint=\"" + Convert.ToString(tint * iCount, CultureInfo.InvariantCulture) + "\" ");
                    // Brightness is negated so the clip grows darker as the frame count rises.
                    framemml.Append("brightness=\"" + Convert.ToString(-(brightness * iCount), CultureInfo.InvariantCulture) + "\" ");


                    // matrix holds one attribute string per frame, in frame order.
                    matrix.Add(framemml.ToString());

                    framemml.Remove(0, framemml.Length);
                }

                // Each entry becomes a Remove/Place pair on its own frame, starting at startFrame
                // and moving forward one frame per entry.
                for (int iCount = 0; iCount < matrix.Count; iCount++)
                {
                    strdarkenLighten.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + clipID + "\" placepoint=\"" + placePoint + "\" " + matrix[iCount].ToString() + "depth=\"" + depth + "\" />");


                    // each frame of the animation is added from the start frame on
                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strdarkenLighten.ToString();
                    else
                        objectMomentFrame.Add(startFrame, strdarkenLighten.ToString());

                    // startFrame is advanced as the frame cursor and the builder cleared so each
                    // frame receives only its own pair.
                    startFrame++;
                    strdarkenLighten.Remove(0, strdarkenLighten.Length);
                }
                matrix = null;
                strdarkenLighten = null;
            }
            catch (Exception ex)
            {
                // As in grow/shrink, errors are logged only when exceptionObj is set, and frames
                // written before the failure stay in objectMomentFrame.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_Darken_EC ", true);
                    ex = null;
                }
            }
        }

        #endregion
    }
}
