/*
 * Builds the MML markup for a plus-shaped mask animation on one clip and files it into a
 * frame-keyed SortedList shared with the caller. CreateMMLForPlusEffect reads direction, exit,
 * loop, sound and clip-id settings from attributeValue and geometry and angle from clipPos. It
 * then writes one movie clip with a frame per step from 0 to the frame count, each frame holding a
 * mask shape of rectangles whose sizes change by a fixed step. The frame markup is appended to the
 * startFrame entry and a closing Remove/Place pair to the endFrame entry, so text already stored
 * under those keys is kept and extended. The class field MaskId is advanced once per frame so
 * successive mask shape ids differ, and exceptions are caught and logged rather than thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// MML File class.
    /// </summary>
    internal partial class AnimationMML
    {
        /// <summary>
        /// Create MML For Plus Effect.
        /// </summary>
        /// <param name="startFrame">Start Frame of animation object</param>
        /// <param name="endFrame">End Frame of animation object</param>
        /// <param name="depth">Depth of animation object</param>
        /// <param name="clipMML">ass.MML - Animation muvie clip string.StringBuilder object</param>
        /// <param name="attributeValue">Animation Effect hashtable object</param>
        /// <param name="clipPos">clip Position hashtable object</param>
        /// <param name="objectMomentFrame">Object move Frame SortedList() object</param>
        /// <param name="subAnimation">Sub Animation flag object</param>
        /// <param name="text">Animation Text</param>
        private void CreateMMLForPlusEffect(int startFrame, int endFrame, int depth,
                                StringBuilder clipMML, Hashtable attributeValue,
                                Hashtable clipPos, SortedList objectMomentFrame,
                                bool subAnimation, bool text)
        {
            // The builder is used twice: first for the movie-clip frames stored under startFrame,
            // then, after being emptied, for the closing markup stored under endFrame.
            StringBuilder strBuild = null;
            // Stays false unless attributeValue has a loop entry equal to "T" in any letter case.
            // It decides both the script on the last frame and whether the end-frame Place is
            // written.
            bool blnLoopFlag = false;
            try
            {
                strBuild = new StringBuilder();
                bool blnExitFlag = false;
                // Every Mask and Place written by this method uses this same placepoint value.
                string strPlacePoint = "center";
                double x = 0;
                double y = 0;
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                double angle = 0;
                double xc = 0;
                double yc = 0;

                // The raw direction is mapped to "in" or "out" and any other value is kept as is.
                // Later branches compare only the lower-cased value against "in" and "out", so
                // another value yields mask shapes with a fill colour but no rectangles. A missing
                // direction entry throws and ends in the catch.
                string effectType = attributeValue["direction"].ToString();
                switch (effectType)
                {
                    case "msoAnimDirectionIn":
                        effectType = "in";
                        break;
                    case "msoAnimDirectionOut":
                        effectType = "out";
                        break;
                }

                // A value containing a minus sign is split on '-' and the second piece is negated,
                // so "-30" splits into "" and "30" and gives -30. That piece is converted with the
                // current culture, while the other branch parses with invariant formatting.
                if (clipPos["angle"] != null)
                {
                    string strAngle = clipPos["angle"].ToString();
                    if (strAngle.LastIndexOf("-") != -1)
                    {
                        string[] Arrstr = strAngle.Split('-');
                        angle = -(Convert.ToDouble(Arrstr[1]));
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }

                // A missing geometry key leaves its value at 0. A present one is parsed with the
                // invariant culture, so "12.5" reads as 12.5 whatever the machine's locale.
                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), CultureInfo.InvariantCulture);

                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), CultureInfo.InvariantCulture);

                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), CultureInfo.InvariantCulture);

                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), CultureInfo.InvariantCulture);

                // bool.Parse accepts "True" or "False" in any case. A missing isexit entry or any
                // other text throws here, before anything is written to objectMomentFrame.
                if (bool.Parse(attributeValue["isexit"].ToString()) == true)
                    blnExitFlag = true;
                else
                    blnExitFlag = false;

                // The sound-effect text is appended to an existing startFrame entry or creates it.
                // Because this runs before the frame markup is stored, the sound text comes before
                // the movie clip in that entry.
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

                // The id of the clip shown through the mask: newclipid wins over clipPos's clipid,
                // and if both are missing the ToString call throws into the catch.
                string strmaskedCayonid = "";
                if (attributeValue["newclipid"] != null)
                    strmaskedCayonid = attributeValue["newclipid"].ToString();
                else
                    strmaskedCayonid = clipPos["clipid"].ToString();

                if (attributeValue["loop"] != null)
                {
                    string strAttr = attributeValue["loop"].ToString();
                    if (String.Compare(strAttr, "T", true) == 0)
                        blnLoopFlag = true;
                    else
                        blnLoopFlag = false;
                }

                // xc and yc equal x and y. As a result, every in-loop Place position x + width/2 -
                // xc reduces to width/2, the clip's centre relative to the movie clip's own pos.
                x = left;
                y = top;
                // Worked example: startFrame 10, endFrame 20, width 200, height 100 give a count
                // of 10, an xStep of 10 and a yStep of 5, so each half-size of 100 by 50 is
                // covered in 10 steps. Equal frames force a count of 1, which avoids a division by
                // zero and produces two frames. Because steps are rounded to two decimals, width
                // 100 over 3 frames gives a step of 16.67, and 3 steps make 50.01.
                double intNoOfFrames = endFrame - startFrame;
                intNoOfFrames = intNoOfFrames == 0 ? 1 : intNoOfFrames;
                double xStep = Math.Round((width / (2 * intNoOfFrames)), 2);
                double yStep = Math.Round((height / (2 * intNoOfFrames)), 2);
                xc = x;
                yc = y;
                // Runs count + 1 times, since both 0 and the count are included. If endFrame is
                // before startFrame, the count is negative, no frame is written and startFrame
                // receives an empty string.
                for (int xframe = 0; xframe <= intNoOfFrames; xframe++)
                {
                    // Incremented before use, so with depth 3 and MaskId previously 16 this
                    // frame's shape is maskingShapeId3_17.
                    MaskId++;
                    // Only the first iteration removes whatever sits at depth and opens the
                    // MovieClip at (left, top). The matching closing tag comes only from the last
                    // iteration.
                    if (xframe == 0)
                        strBuild.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n" + "<MovieClip depth=\"" + depth + "\" pos=\"" + xc + "," + yc + "\" >");

                    strBuild.Append("\r\n\t<frame>");

                    // From the second frame on, the previous frame's content is removed before the
                    // new mask shape and placed clip.
                    if (xframe != 0)
                        strBuild.Append("\r\n\t   <Remove/>");

                    strBuild.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
                    // The colour only fills the mask; the rectangles that follow decide which part
                    // of the clip shows.
                    strBuild.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                    if (effectType.ToLower() == "out")
                    {
                        // Exit "out" writes four corner rectangles that shrink toward the clip's
                        // outer corners, opening a plus-shaped gap through the centre. With the
                        // numbers above, at frame 4 each is 60 by 30, the right ones start at
                        // x+140 and the bottom ones at y+70. On the last frame they reach about
                        // zero size.
                        if (blnExitFlag)
                        {
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2 - (xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2 + (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString((width / 2 - (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2 + (yStep * xframe)), CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString((width / 2 - (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2 + (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2 + (yStep * xframe)), CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString((width / 2 - (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                        }
                        else
                        {
                            // Non-exit "out" writes eight rectangles: four fixed half-size
                            // quadrants at the quadrant origins, interleaved with the same four
                            // shrinking corner rectangles as the exit branch.
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x), CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2 - (xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2 + (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2 - (xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2), CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2 + (yStep * xframe)), CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2 - (xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2), CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) +
                                            "\" />");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2 + (xStep * xframe)), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2 + (yStep * xframe)), CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2 - (xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - (yStep * xframe), CultureInfo.InvariantCulture) +
                                            "\" />");
                        }
                    }
                    else if (effectType.ToLower() == "in")
                    {
                        // Exit "in" writes four fixed half-size quadrants plus four rectangles of
                        // size xStep*xframe growing from the outer corners. The right and bottom
                        // ones are positioned at x + width - size and y + height - size so they
                        // stay flush with those edges.
                        if (blnExitFlag)
                        {
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) +
                                            "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width - xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2), CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height - yStep * xframe), CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height / 2), CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width - xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height - yStep * xframe), CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                        }
                        else
                        {
                            // Non-exit "in" writes only the four growing corner rectangles. With
                            // the numbers above, at frame 4 each is 40 by 20, the top-right one
                            // starts at x+160 and the bottom-left one at y+80. At frame 10 each is
                            // 100 by 50, and together they fill the clip's rectangle as the
                            // plus-shaped gap closes on the centre.
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString(y, CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString(x, CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height - yStep * xframe), CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width - xStep * xframe), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" size=\"" +
                                             Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                            strBuild.Append("\r\n\t<Rect pos=\"" + Convert.ToString((x + width - xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((y + height - yStep * xframe), CultureInfo.InvariantCulture) + "\" size=\"" +
                                            Convert.ToString((xStep * xframe), CultureInfo.InvariantCulture) + "," + Convert.ToString((yStep * xframe), CultureInfo.InvariantCulture) + "\"/>");
                        }
                    }
                    // The Mask id below repeats the shape id character for character; that is how
                    // it refers to the shape just defined.
                    strBuild.Append("\r\n\t</Shape>");
                    // The mask uses the same angle and placepoint as the clip placed inside it.
                    strBuild.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + strPlacePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\">");
                    // Only the first frame depends on the exit flag. An exit places the clip
                    // opaque at alpha 100 with a depth; an entrance places it at alpha 0 without
                    // one. Every later frame places it at alpha 100 without a depth.
                    if (xframe == 0)
                        if (blnExitFlag)
                        {
                            strBuild.Append("\r\n\t<Place id=\"" + strmaskedCayonid + "\" placepoint=\"" + strPlacePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) +
                                            "\" pos=\"" + Convert.ToString(x + width / 2 - xc, CultureInfo.InvariantCulture) + "," + Convert.ToString(y + height / 2 - yc, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        }
                        else
                        {
                            strBuild.Append("\r\n\t<Place id=\"" + strmaskedCayonid + "\" placepoint=\"" + strPlacePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) +
                                    "\" pos=\"" + Convert.ToString(x + width / 2 - xc, CultureInfo.InvariantCulture) + "," + Convert.ToString(y + height / 2 - yc, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                        }
                    else
                        strBuild.Append("\r\n\t<Place id=\"" + strmaskedCayonid + "\" placepoint=\"" + strPlacePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) +
                                        "\" pos=\"" + Convert.ToString(x + width / 2 - xc, CultureInfo.InvariantCulture) + "," + Convert.ToString(y + height / 2 - yc, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                    strBuild.Append("\r\n\t</Mask>");
                    // The last iteration adds the frame script and closes both the frame and the
                    // MovieClip: this.play() when looping, stop() otherwise.
                    if (xframe == intNoOfFrames)
                    {
                        if (blnLoopFlag)
                            strBuild.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
                        else
                            strBuild.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    }
                    else
                        strBuild.Append("\r\n\t</frame>");
                }
                // The SortedList indexer returns null for a missing key, so this check chooses
                // between appending and adding. Add on a key already present would throw. The
                // existing text may be the sound effect stored above or markup from other calls.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strBuild.ToString();
                else
                    objectMomentFrame.Add(startFrame, strBuild.ToString());

                // Empties the builder so it can collect only the end-frame markup.
                strBuild.Remove(0, (strBuild.Length));

                // Without looping, the movie clip at depth is replaced at endFrame by the clip
                // placed directly at its absolute centre. For example, left 50, top 20, width 200
                // and height 100 give 150,70. An exit uses alpha 0 so the clip ends hidden, and an
                // entrance uses alpha 100 so it stays shown. With looping nothing is built here.
                if (!blnLoopFlag)
                {
                    if (blnExitFlag)
                    {
                        strBuild.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" +
                                            "\r\n\t   <Place id=\"" + strmaskedCayonid + "\" placepoint=\"" + strPlacePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) +
                                        "\" pos=\"" + Convert.ToString(x + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(y + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                    }
                    else
                    {
                        strBuild.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" +
                                            "\r\n\t   <Place id=\"" + strmaskedCayonid + "\" placepoint=\"" + strPlacePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) +
                                        "\" pos=\"" + Convert.ToString(x + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(y + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                    }
                }

                // The same append-or-add rule applies at endFrame; with looping, an empty string
                // is still stored, which creates the key if it was absent. When endFrame equals
                // startFrame, this text follows the movie clip in the same entry.
                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + strBuild.ToString();
                else
                    objectMomentFrame.Add(endFrame, strBuild.ToString());

                // The builder is emptied and dropped once both entries hold their text.
                strBuild.Remove(0, (strBuild.Length));
                if (strBuild != null)
                    strBuild = null;
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and only when exceptionObj is set; nothing is
                // rethrown, so the caller cannot see it. A sound effect stored before the failure
                // stays in objectMomentFrame, while frame markup is stored only after the whole
                // loop completes.
                if (exceptionObj != null)
                {
                    // The log text combines the stack trace and the message, and the code string
                    // passed to WriteLog names this method.
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForPlusEffect_EC 005", true);
                    ex = null;
                }
            }
        }
    }
}
