/*
 * Generates frame-by-frame markup for slide animations and stores it in the objectMomentFrame
 * sorted list, keyed by timeline frame number, so text for one frame builds up by string
 * concatenation. The flip routine works out its own per-frame positions and horizontal scale for
 * an object that drops in from above the slide or falls towards slideHeight. The two motion-path
 * routines turn offsets returned by GetMotionPathPoints into absolute points around the object's
 * centre and pass them to CreateFlyMML or AnimationStartMML. In sub-animation mode the flip
 * routine writes no markup; instead it fills the shared scaleSub list and may reset posXSub,
 * posYSub, placepointSub and loopSub. Each routine catches its own exceptions and logs them
 * through exceptionObj when it is set, and anything already added to objectMomentFrame stays in
 * place.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using Path = System.IO.Path;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using PRIRIRIO.Xml2Flash;

namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// Builds the frame markup for animated slide objects
    /// </summary>
    internal partial class AnimationMML
    {
        /// <summary>
        /// Calculate Co-ordinates for Flip In and Out effect
        /// </summary>
        private void CreateMMLForFlipEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation)
        {
            StringBuilder tmpMML = null;
            // Set from the "loop" attribute: "T" in any letter case selects the single nested
            // MovieClip output. Any other value, or a missing attribute, writes one placement per
            // timeline frame.
            bool loop = false;
            try
            {
                tmpMML = new StringBuilder();
                #region Variable Declaration
                double alpha = 0.00;
                // Written as the alpha attribute of every placed frame, so opacity stays at 100
                // throughout; the rotating value computed later goes into the angle attribute
                // instead.
                double alArticulation = 100;
                double angleIncrement = 0.00;               // Based on no. of frame it should be incremented
                double scaleIncrement = 0.00;
                double scaleYIncrement = 0.00;

                double scale = 0.00;                        // Number of frames of the effect
                double scaleX = 0.00;
                double scaleY = 0.00;
                double angle = 0.00;                        // Initial Angle Value
                double StartAngle, EndAngle;                  // Per-frame X and Y movement
                double posX = 0.00;
                double posY = 0.00;

                double left = 0.00;
                double top = 0.00;
                double width = 0.00;
                double height = 0.00;
                bool isExit = false;
                double flyStart, flyEnd, flyStartY, flyEndY;        // Start and end position of the Image
                flyStart = flyEnd = flyStartY = flyEndY = 0.0;      // Used for Movement of Image down, if isExit=true or Movement of Image from above if isExit=false

                double halfFrame = 0.00;
                #endregion

                // Sound effect text, if any, goes on the start frame before any frame markup, so
                // it comes first in that entry. An existing entry is extended rather than
                // replaced.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                }

                // A "newclipid" attribute overrides the clip id from clipPos. If neither is
                // present, ToString on null throws and the outer catch logs it.
                string newclipId = "";
                if (attributeValue["newclipid"] != null)
                    newclipId = attributeValue["newclipid"].ToString();
                else
                    newclipId = clipPos["clipid"].ToString();

                #region Getting Values from Hashtable
                if (clipPos["angle"] != null)
                {
                    // A value containing "-" is split on it and the second piece is negated, so
                    // "-30" becomes ["", "30"] and yields -30. Non-negative values are parsed with
                    // the current culture, while the position values below use invariant culture.
                    string tmpAngle = clipPos["angle"].ToString();
                    if (tmpAngle.LastIndexOf("-") != -1)
                    {
                        string[] angleValue = tmpAngle.Split(new char[] { '-' });
                        angle = 0 - (System.Convert.ToDouble(angleValue[1]));
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
                }

                if (clipPos["left"] != null)
                    left = Double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = Double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = Double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = Double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (attributeValue["loop"] != null)
                {
                    string loopValue = attributeValue["loop"].ToString();
                    if (string.Compare(loopValue, "T", true) == 0)
                        loop = true;
                    else
                        loop = false;
                }
                #endregion

                #region scale and Rotation
                // scale holds the frame count; frames 10 to 20 give 10. halfFrame rounds half of
                // it up (5), and angleIncrement is 180 divided by that (36), so the running angle
                // reaches 180 at the midpoint frame.
                scale = (endFrame - startFrame);
                halfFrame = System.Math.Ceiling(scale / 2);
                angleIncrement = System.Math.Round(180.00 / halfFrame, 4);

                // bool.Parse needs "isexit" to be present and to read True or False. Anything else
                // throws and is logged by the outer catch, so no frame markup is produced.
                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isExit = true;
                else
                    isExit = false;

                // An exit keeps the horizontal position and moves from the object's top down to
                // slideHeight. An entry starts one object height above the slide (a top of
                // -height) and ends at its real top.
                if (isExit)
                {
                    flyStart = left;
                    flyStartY = top;
                    flyEnd = left;
                    flyEndY = slideHeight;
                }

                else
                {
                    flyStart = left;
                    flyStartY = -height;
                    flyEnd = left;
                    flyEndY = top;
                }

                // These absolute distances are provisional: the X value is replaced outright by
                // the fixed drift below, and only the vertical distance carries on into EndAngle.
                if (flyStart < 0)
                    StartAngle = System.Math.Abs(flyEnd - flyStart);
                else
                    StartAngle = System.Math.Abs(flyStart - flyEnd);
                if (flyStartY < 0)
                    EndAngle = System.Math.Abs(flyEndY - flyStartY);
                else
                    EndAngle = System.Math.Abs(flyStartY - flyEndY);

                try
                {
                    // The horizontal drift is a fixed total spread over the frames: 40 units left
                    // for an exit and 150 for an entry, which is -15 per frame for an entry over
                    // 10 frames. EndAngle becomes the vertical distance per frame.
                    if (isExit)
                        StartAngle = -(System.Math.Round(40 / scale, 4));
                    else
                        StartAngle = -(System.Math.Round(150 / scale, 4));
                    EndAngle = System.Math.Round(EndAngle / scale, 3);
                    // Double division by zero gives infinity instead of throwing, so a zero-length
                    // effect is caught here and scale is forced to 1, letting the frame loops
                    // below still run once. The catch applies the same reset if anything throws.
                    if ((StartAngle == double.PositiveInfinity) || (StartAngle == double.NegativeInfinity))
                    {
                        scale = 1;
                        StartAngle = System.Math.Round(StartAngle / 1, 3);
                        EndAngle = System.Math.Round(EndAngle / 1, 3);
                    }
                }
                catch
                {
                    scale = 1;
                    StartAngle = System.Math.Round(StartAngle / 1, 3);
                    EndAngle = System.Math.Round(EndAngle / 1, 3);
                }

                // The sign is flipped when motion runs towards smaller coordinates; for an exit
                // whose top lies below slideHeight, the per-frame Y step turns negative. Because
                // flyStart always equals flyEnd here, the X sign is never flipped.
                if (flyStart > flyEnd)
                    StartAngle = -StartAngle;

                if (flyStartY > flyEndY)
                    EndAngle = -EndAngle;

                // scaleIncrement is a fifth of the frame count, and scaleYIncrement, its inverse,
                // is the step applied to scaleX each frame. Ten frames give 2 and 0.5, so scaleX
                // moves by 0.5 per frame and the phase boundaries below fall at multiples of 2
                // frames.
                scaleIncrement = System.Math.Round((20 * scale) / 100, 4);

                try
                {
                    scaleYIncrement = System.Math.Round((1 / scaleIncrement), 4);
                    // A zero scaleIncrement would make the inverse infinite, so both are reset to
                    // 1, which gives a scaleX step of 1.
                    if ((scaleYIncrement == double.PositiveInfinity) || (scaleYIncrement == double.NegativeInfinity))
                    {
                        scale = 1;
                        scaleIncrement = 1;
                        scaleYIncrement = System.Math.Round((1 / scaleIncrement), 4);
                    }
                }

                catch
                {
                    scale = 1;
                    scaleIncrement = 1;
                    scaleYIncrement = System.Math.Round((1 / scaleIncrement), 4);
                }

                #endregion

                #region pathpointstar Data
                // In sub-animation mode scaleSub is rebuilt from scratch. The position lists are
                // reset to a single (0,0) point only when they hold at most one entry, so a longer
                // list already stored there is kept.
                if (scaleSub.Count > 0)
                    scaleSub.Clear();
                if ((posXSub.Count <= 1) && posYSub.Count <= 1)
                {
                    posXSub.Clear();
                    posYSub.Clear();
                    posXSub.Add(posX);
                    posYSub.Add(posY);
                    placepointSub = "center";
                    if (loop)
                        loopSub = true;
                }
                #endregion

                // posX is the object's horizontal centre. An entry starts 150 units to the right,
                // and the per-frame drift cancels this exactly on the last frame: with 10 frames,
                // count 10 gives posX + 150 - 15 * 10, the centre.
                posX = flyStart + width / 2;
                if (!isExit)
                    posX = posX + 150;

                // The looping form wraps all frames in one nested MovieClip, after first removing
                // the clip at this depth. Each inner frame removes the previous placement before
                // placing the next one.
                if (loop)
                {
                    for (int count = 1; count <= scale; count++)
                    {
                        // The vertical position is the object's centre at its starting edge plus
                        // count steps. For an entry with top 100 and height 50 over 10 frames,
                        // EndAngle is 15, so count 1 gives -50 + 25 + 15 = -10 and count 10 gives
                        // 125, the real centre.
                        posY = flyStartY + height / 2 + EndAngle * count;

                        if (!subAnimation)
                        {
                            if (count == 1)
                            {
                                tmpMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                tmpMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }

                            tmpMML.Append("\r\n <frame>");

                            if (count != 1)
                                tmpMML.Append("\r\n <Remove/>");

                            tmpMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />");
                            // The Place tag is left open here; the alpha, angle and scale
                            // attributes and the closing "/>" are appended later in the same
                            // iteration.
                            tmpMML.Append("\r\n\t<Place id=\"" + newclipId + "\" pos=\"" + (posX + StartAngle * count).ToString(CultureInfo.InvariantCulture) + "," + posY.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"center\" depth=\"" + depth + "\" ");
                        }

                        // For an exit scaleX starts at 1. With steps of 0.5 and a scaleIncrement
                        // of 2, it shrinks for counts 1 to 4 (0.5, 0, -0.5, -1), grows back to 1
                        // over counts 5 to 8, then shrinks again, clamped at 0. The pass through
                        // negative values gives the flip.
                        if (isExit)
                        {
                            if (count == 1)
                            {
                                scaleX = 1;
                                scaleY = 1;
                            }

                            if (count <= 2 * scaleIncrement)
                            {
                                scaleX = scaleX - scaleYIncrement;
                                scaleY = 1;
                            }
                            else if (count <= 4 * scaleIncrement)
                                scaleX = (scaleX + scaleYIncrement);
                            else
                            {
                                scaleX = scaleX - scaleYIncrement;
                                if (scaleX <= 0)
                                    scaleX = 0;
                            }
                        }
                        else
                        {
                            // For an entry scaleX starts from its declared 0. With the same steps
                            // it grows to 1 over counts 1 and 2, falls to -1 over counts 3 to 6,
                            // and rises again, clamped at 1, over the remaining frames.
                            if (count <= scaleIncrement)
                            {
                                scaleX = scaleX + scaleYIncrement;
                                scaleY = 1;
                            }
                            else if (count <= 3 * scaleIncrement)
                                scaleX = scaleX - scaleYIncrement;
                            else
                            {
                                scaleX = scaleX + scaleYIncrement;
                                if (scaleX > 1)
                                    scaleX = 1;

                            }
                        }

                        // Either branch sets alpha to angleIncrement times count, for example 36 *
                        // 3 = 108 on the third frame; this value is written as the angle
                        // attribute.
                        if (count < halfFrame)
                            alpha = angleIncrement * count;
                        else
                            alpha = angleIncrement * count;

                        if (!subAnimation)
                        {
                            // The final frame uses the object's own rotation instead of the
                            // running angle. An entry is forced to full scale 1,1, while an exit
                            // keeps its computed scaleX, which is 0 by the last of 10 frames.
                            if (count == scale)
                            {
                                if (isExit)
                                    tmpMML.Append("alpha=\"" + alArticulation + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scaleX.ToString(CultureInfo.InvariantCulture) + "," + scaleY.ToString(CultureInfo.InvariantCulture) + "\" />");
                                else
                                    tmpMML.Append("alpha=\"" + alArticulation + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + 1 + "," + 1 + "\" />");

                                // The closing script starts playback of the nested clip, then
                                // closes its last frame and the clip itself.
                                tmpMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            }
                            else
                            {
                                tmpMML.Append("alpha=\"" + alArticulation + "\" angle=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scaleX.ToString(CultureInfo.InvariantCulture) + "," + scaleY.ToString(CultureInfo.InvariantCulture) + "\" />");
                                tmpMML.Append("\r\n </frame>");
                            }
                        }
                        else
                            scaleSub.Add(scaleX + "," + scaleY);
                    }
                    if (!subAnimation)
                    {
                        // All frames of the looping clip are stored together under the start
                        // frame, after any sound effect text.
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + tmpMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, tmpMML.ToString());
                        // The buffer is emptied and released once the looping output is stored,
                        // since nothing more is appended to it.
                        tmpMML.Remove(0, tmpMML.Length);
                        if (tmpMML != null)
                            tmpMML = null;
                    }
                }
                else
                {
                    // Without looping, each iteration builds the markup for one frame and stores
                    // it under its own key.
                    for (int count = 1; count <= scale; count++)
                    {
                        posY = flyStartY + height / 2 + EndAngle * count;

                        if (!subAnimation)
                        {
                            tmpMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />");
                            tmpMML.Append("\r\n\t<Place id=\"" + newclipId + "\" pos=\"" + (posX + StartAngle * count).ToString(CultureInfo.InvariantCulture) + "," + posY.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"center\" depth=\"" + depth + "\" ");
                        }
                        if (isExit)
                        {
                            if (count == 1)
                            {
                                scaleX = 1;
                                scaleY = 1;
                            }

                            if (count <= 2 * scaleIncrement)
                            {
                                scaleX = scaleX - scaleYIncrement;
                                scaleY = 1;
                            }
                            else if (count <= 4 * scaleIncrement)
                                scaleX = (scaleX + scaleYIncrement);
                            else
                            {
                                scaleX = scaleX - scaleYIncrement;
                                if (scaleX <= 0)
                                    scaleX = 0;
                            }
                        }
                        else
                        {
                            if (count <= scaleIncrement)
                            {
                                scaleX = scaleX + scaleYIncrement;
                                scaleY = 1;
                            }
                            else if (count <= 3 * scaleIncrement)
                                scaleX = scaleX - scaleYIncrement;
                            else
                            {
                                scaleX = scaleX + scaleYIncrement;
                                if (scaleX > 1)
                                    scaleX = 1;

                            }
                        }

                        if (count < halfFrame)
                            alpha = angleIncrement * count;
                        else
                            alpha = angleIncrement * (count);

                        if (!subAnimation)
                        {
                            if (count == scale)
                            {
                                if (isExit)
                                    tmpMML.Append("alpha=\"" + alArticulation + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scaleX.ToString(CultureInfo.InvariantCulture) + "," + scaleY.ToString(CultureInfo.InvariantCulture) + "\" />");
                                else
                                    tmpMML.Append("alpha=\"" + alArticulation + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + 1 + "," + 1 + "\" />");
                            }
                            else
                                tmpMML.Append("alpha=\"" + alArticulation + "\" angle=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scaleX.ToString(CultureInfo.InvariantCulture) + "," + scaleY.ToString(CultureInfo.InvariantCulture) + "\" />");

                            // Each frame's markup is appended to the current startFrame entry,
                            // then startFrame advances and the buffer is emptied. Counts 1 to n
                            // therefore land on keys startFrame to startFrame + n - 1, and the
                            // first may follow the sound effect text.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + tmpMML.ToString();
                            else
                                objectMomentFrame.Add(startFrame, tmpMML.ToString());
                            startFrame++;
                            tmpMML.Remove(0, tmpMML.Length);
                        }
                        else
                            scaleSub.Add(scaleX + "," + scaleY);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged with their stack trace and message under a code naming this
                // routine. Without exceptionObj they are dropped, and the method returns with
                // whatever it had already added to objectMomentFrame.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForFlipEffect_EC 005", true);
                    e = null;
                }
            }
        }

        /// <summary>
        /// Calculate Co-ordinates for ElementDiagonalDownRight In and Out effect
        /// </summary>
        private void CreateMMLForDiagonalDownRightEffect(int startFrame, int endFrame, int depth, System.Text.StringBuilder clipMML, System.Collections.Hashtable attributeValue, System.Collections.Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation, bool text, string AnimationType)
        {
            StringBuilder tmpMML = null;
            try
            {
                tmpMML = new StringBuilder();

                #region Variable Declaration....
                double left = 0.0;
                double top = 0.0;
                double width = 0.0;
                double height = 0.0;
                bool loop = false;

                double angle = 0.0;
                string path = "";
                string[] xyArray;

                // The frame count is passed to GetMotionPathPoints; it is recomputed with the same
                // value below.
                double noofFrames = endFrame - startFrame;                                  // Calculation of no. of Frames
                double posX = 0.0;
                double posY = 0.0;
                double posXTemp = 0;
                double posYTemp = 0;
                System.Collections.ArrayList posxyMP = new System.Collections.ArrayList();

                #endregion

                #region Getting Values from Hashtable
                // Same minus-sign handling as the flip routine, but here a non-negative angle is
                // parsed with invariant culture.
                if (clipPos["angle"] != null)
                {
                    string tmpAngle = clipPos["angle"].ToString();
                    if (tmpAngle.LastIndexOf("-") != -1)
                    {
                        string[] angleValue = tmpAngle.Split(new char[] { '-' });
                        angle = 0 - (System.Convert.ToDouble(angleValue[1]));
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }

                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                }

                string newclipId = "";
                if (attributeValue["newclipid"] != null)
                    newclipId = attributeValue["newclipid"].ToString();
                else
                    newclipId = clipPos["clipid"].ToString();

                if (clipPos["left"] != null)
                    left = Double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = Double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = Double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = Double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                // The looping flag comes from "rewindatend" here instead of "loop". "T" in any
                // letter case sets it, and the flag is only forwarded to CreateFlyMML.
                if (attributeValue["rewindatend"] != null)
                {
                    string loopValue = attributeValue["rewindatend"].ToString();
                    if (string.Compare(loopValue, "T", true) == 0)
                        loop = true;
                    else
                        loop = false;
                }
                #endregion

                #region Frame/rotation calc...

                noofFrames = endFrame - startFrame;

                posxyMP = new System.Collections.ArrayList();

                if (attributeValue["path"] != null)
                    path = attributeValue["path"].ToString();

                // xMin and yMin are the object's centre, and the path points are treated as
                // offsets from it: left 100, width 40 and an X offset of 60 give an absolute X of
                // 180.
                double xMin = left + width / 2;
                double yMin = top + height / 2;

                xyArray = GetMotionPathPoints(path, noofFrames, xMin, yMin, AnimationType);

                // Only the first and last path points matter for the move. The first is kept in
                // posXTemp and posYTemp, while posX and posY are overwritten on each later point,
                // so they end on the last one. With a single point, posX and posY stay 0 and the
                // end position is the centre itself. Points are split on a comma and parsed with
                // the current culture.
                for (int i = 0; i < xyArray.Length; i++)
                {
                    string[] xyTemp = xyArray[i].Split(new char[] { ',' });
                    if (i == 0)
                    {
                        posXTemp = Double.Parse(xyTemp[0]);
                        posYTemp = Double.Parse(xyTemp[1]);
                    }
                    else
                    {
                        posX = Double.Parse(xyTemp[0]);
                        posY = Double.Parse(xyTemp[1]);
                    }
                    posxyMP.Add(((xMin + Double.Parse(xyTemp[0])) + "," + (yMin + Double.Parse(xyTemp[1]))));
                }
                #endregion

                // The motion is handed to CreateFlyMML as a move from the first to the last
                // absolute path point, tagged "motionPath", together with the rewind flag.
                CreateFlyMML(startFrame, endFrame, depth, (xMin + posXTemp), (yMin + posYTemp), (xMin + posX), (yMin + posY), clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, "motionPath", loop);

            }
            catch (Exception ex)
            {
                // Same logging as the flip routine, under this routine's own code.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForDiagonalDownRightEffect_EC 005", true);
                    ex = null;
                }
            }
        }

        /// <summary>
        /// Calculate Co-ordinates passed to ElementStar Effect
        /// </summary>
        private void CreateMMLForPathPointStarEffect(int startFrame, int endFrame, int depth, System.Text.StringBuilder clipMML, System.Collections.Hashtable attributeValue, System.Collections.Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation, bool text, string AnimationType)
        {
            try
            {
                #region Variable declaration...
                double left = 0, top = 0, width = 0, height = 0;
                double angle = 0;        // left,top,width,height,angle
                string path = "";       // holds "path" value

                double posFirstX = 0;
                double posFirstY = 0;
                double posX = 0;
                double posY = 0;

                double noOfFrames = 0;     // Holds no. of frames
                ArrayList posXY = new ArrayList();  // Holds X and Y Co-ordinates
                #endregion

                #region Getting Values From Hashtables
                if (clipPos["left"] != null)
                    left = Double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = Double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = Double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = Double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                if (clipPos["angle"] != null)
                {
                    string tmpAngle = clipPos["angle"].ToString();
                    if (tmpAngle.LastIndexOf("-") != -1)
                    {
                        string[] angleValue = tmpAngle.Split(new char[] { '-' });
                        angle = 0 - (System.Convert.ToDouble(angleValue[1]));
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }
                #endregion

                // The frame count is passed both to GetMotionPathPoints and to AnimationStartMML.
                noOfFrames = endFrame - startFrame;

                double xMin = left + width / 2;
                double yMin = top + height / 2;


                if (attributeValue["path"] != null)
                    path = attributeValue["path"].ToString();

                string[] xyArray = GetMotionPathPoints(path, noOfFrames, xMin, yMin, AnimationType);

                // Each point is made absolute by adding the centre. The first is stored as it is,
                // and each later point is reached through 20 evenly spaced steps from the previous
                // one, so n path points become 1 + 20 * (n - 1) entries, the last equal to the
                // final point.
                for (int i = 0; i < xyArray.Length; i++)
                {
                    string[] xyTemp = xyArray[i].Split(new char[] { ',' });

                    if (i == 0)					// for 1st point
                    {
                        posFirstX = xMin + Double.Parse(xyTemp[0]);
                        posFirstY = yMin + Double.Parse(xyTemp[1]);

                        posXY.Add((posFirstX + "," + posFirstY));	// Add to array
                    }
                    else                       // for all the other points
                    {
                        posX = xMin + Double.Parse(xyTemp[0]);
                        posY = yMin + Double.Parse(xyTemp[1]);

                        // Call function , to get more points between posFirstX,posFirstY & posX,posY
                        CreatePointsForStartEffect(ref posXY, 20, posFirstX, posFirstY, posX, posY);

                        // The segment end becomes the next segment's start, so consecutive
                        // segments join without gaps.
                        posFirstX = posX;
                        posFirstY = posY;
                    }
                }
                // The dense point list is passed with a "center" placement point and the object's
                // rotation; the false argument and the subAnimation flag are forwarded as given.
                AnimationStartMML(depth, startFrame, noOfFrames, "center", angle, clipPos, posXY, objectMomentFrame, attributeValue, AnimationType, false, subAnimation);
            }
            catch (Exception e)
            {
                // Same logging as the flip routine, under this routine's own code.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForPathPointStarEffect_EC 005", true);
                    e = null;
                }
            }
        }

        /// <summary>
        /// Calculate Points for ElementStar Effect
        /// </summary>
        private void CreatePointsForStartEffect(ref ArrayList positionXY, int noOfPoints, double startX, double startY, double endX, double endY)
        {
            try
            {
                // The range is cut into noOfPoints equal steps: from (0,0) to (100,50) with 20
                // points, the steps are 5 and 2.5, adding (5,2.5) through (100,50). The start
                // point itself is not added, since the caller already holds it.
                double xIncrement = (endX - startX) / noOfPoints;					// calculating x increment
                double yIncrement = (endY - startY) / noOfPoints;					// calculating y increment for no of points given
                // Points are appended in place to the caller's list as invariant-culture "x,y"
                // strings; a noOfPoints of zero adds nothing.
                for (int i = 1; i <= noOfPoints; i++)
                    positionXY.Add((System.Convert.ToString(startX + (xIncrement * i), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + (yIncrement * i), CultureInfo.InvariantCulture)));
            }
            catch (Exception e)
            {
                // Same logging as the other routines, under this routine's own code.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreatePointsForStartEffect_EC 005", true);
                    e = null;
                }
            }

        }
    }
}
