/*
 * Generates the markup for a checkerboard reveal or hide of one clip and files it into a table of
 * markup strings keyed by frame. The single method reads the clip's geometry from one hashtable
 * and the effect settings from another. It then picks a row-wise ("across") or column-wise layout
 * and emits one frame per step, each with a grid of offset rectangles that grow for an entry or
 * shrink for an exit. That frame sequence is appended to the table entry for the start frame, and
 * the clip's resting state is appended to the entry for the end frame. The shared MaskId counter
 * is bumped once per emitted frame, so successive frames get different mask shape ids.
 */
using System;
using System.Collections;
using System.Xml.Xsl;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using PRIRIRIO.Xml2Flash;

namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {


        /// <summary>
        /// objectMomentFrame maps frame numbers to concatenated markup strings; the entries for
        /// startFrame and endFrame are created or extended, never replaced.
        /// </summary>
        private void CreateMMLForCheckerboard(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            // motionCode is reused: first for the animated movie clip, then cleared and refilled
            // for the end-frame state.
            StringBuilder motionCode = null;
            bool loop = false;
            try
            {
                motionCode = new StringBuilder();
                double chldPos_X = 0, chldPos_Y = 0, posX = 0, posY = 0, width = 0, height = 0, angle = 0, first_Pos_X = 0, first_Pos_Y = 0;
                bool toExit = false;
                string placePoint = "center";
                // direction and isexit must be present; a missing key throws before anything is
                // written to objectMomentFrame, and control ends in the catch block.
                string direction = attributeValue["direction"].ToString();
                string tempValue;
                string[] values;
                string clipId, loopValue;
                double totalFrames, totalDistance, totalDistanceYDown, totalDistanceRight, barWidth;
                int barCount, i;
                short colom;
                double currentwidth;
                int k;
                bool flag;
                short col, rows;
                double val;
                short down;

                if (clipPos["angle"] != null)
                {
                    tempValue = clipPos["angle"].ToString();
                    // A minus sign marks a negative angle: "-45" splits into "" and "45", giving
                    // -45. Other values are parsed with the invariant culture.
                    if (tempValue.LastIndexOf("-") != -1)
                    {
                        values = tempValue.Split('-');
                        angle = -(Convert.ToDouble(values[1]));
                    }
                    else angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Any | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo);
                }
                // A missing position or size key leaves that value at 0.
                if (clipPos["left"] != null)
                    posX = double.Parse(clipPos["left"].ToString(), NumberStyles.Any | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    posY = double.Parse(clipPos["top"].ToString(), NumberStyles.Any | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), NumberStyles.Any | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), NumberStyles.Any | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo);

                if (bool.Parse(attributeValue["isexit"].ToString()))
                    toExit = true;
                else toExit = false;

                // Sound effect markup is stored first in the start frame's entry, after any markup
                // already there; SortedList returns null for an absent key, which selects the Add
                // branch.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());

                clipId = "";
                // newclipid, when given, replaces the clip's own id in every Place tag below.
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else clipId = clipPos["clipid"].ToString();

                // The two msoAnimDirection values map to the layouts used below, swapped when the
                // angle is exactly 90; any other angle keeps the natural mapping. Other direction
                // values pass through unchanged, so anything not equal to "across" falls into the
                // column layout.
                switch (direction)
                {
                    case "msoAnimDirectionHorizontal":
                        if (angle == 0) direction = "across";
                        else if (angle == 90) direction = "vertical";
                        else direction = "across";
                        break;

                    case "msoAnimDirectionVertical":
                        if (angle == 0) direction = "vertical";
                        else if (angle == 90) direction = "across";
                        else direction = "vertical";
                        break;
                }
                if (attributeValue["loop"] != null)
                {
                    loopValue = attributeValue["loop"].ToString();
                    // Only "T", in any case, turns looping on; a missing key or any other value
                    // leaves it off.
                    if (String.Compare(loopValue, "T", true) == 0)
                        loop = true;
                    else loop = false;
                }

                chldPos_X = posX;
                chldPos_Y = posY;
                totalFrames = (endFrame - startFrame);
                totalDistance = 0;
                // Cell width is width/8 across and width/14 otherwise; cell height is height/6.
                // Per-frame growth divides these by the frame span, using 1 when start and end
                // coincide. Example: width 400, height 300, frames 0 to 10, across: cells are 50
                // by 50 and grow by 5 per frame, so at i = 4 an entry rect is 20 wide and an exit
                // rect 30.
                if (direction.ToLower() == "across")
                    totalDistance = Math.Round(width / 8, 3);
                else
                    totalDistance = Math.Round(width / 14, 3);
                totalDistanceYDown = Math.Round(height / 6, 3);
                totalDistanceRight = Math.Round(totalDistance / (totalFrames == 0 ? 1 : totalFrames), 2);
                barWidth = Math.Round(totalDistanceYDown / (totalFrames == 0 ? 1 : totalFrames), 2);
                barCount = 0;
                first_Pos_X = chldPos_X;
                first_Pos_Y = chldPos_Y;

                // The loop is inclusive, so frames 0 to 10 produce 11 frames, each with its own
                // mask shape.
                for (i = 0; i <= totalFrames; i++)
                {
                    MaskId++;
                    // Only the first iteration clears the depth and opens the MovieClip wrapper at
                    // the clip's top-left. Each later frame starts with Remove, dropping the
                    // previous frame's content.
                    if (i == 0)
                        motionCode.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n<MovieClip depth=\"" + depth + "\" pos=\"" + first_Pos_X + "," + first_Pos_Y + "\" >");

                    motionCode.Append("\r\n\t<frame>");
                    if (i != 0)
                        motionCode.Append("\r\n\t   <Remove/>");
                    motionCode.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
                    motionCode.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                    if (direction.ToLower() == "across")
                    {
                        // Six rows of ten cells each; k stays 9, so every row emits col 0 to 9.
                        // Even rows shift left by half a cell and start one cell earlier, giving
                        // the checkerboard offset: row 1 starts at posX, row 2 at posX - 1.5
                        // cells. Each rect grows rightward from its left edge.
                        for (colom = 1; colom <= 6; colom++)
                        {
                            barCount = 0;
                            currentwidth = 0;
                            k = 9;
                            flag = true;
                            for (col = 0; col <= k; col++)
                            {
                                if (colom % 2 == 0)
                                {
                                    if (flag)
                                    {
                                        k = 9;
                                        flag = false;
                                    }
                                    barCount = (col - 1);
                                    currentwidth = (posX - totalDistance / 2);
                                }
                                else
                                {
                                    barCount = (col);
                                    currentwidth = (posX);
                                }
                                // An exit shrinks each rect from full cell width by
                                // totalDistanceRight per frame. An entry grows it from zero, using
                                // 0.1 on frame 0 so no rect has zero width.
                                if (toExit)
                                    motionCode.Append("\r\n\t<Rect pos=\"" + Convert.ToString(currentwidth + barCount * totalDistance, CultureInfo.InvariantCulture) + "," + Convert.ToString((posY) + ((colom - 1) * totalDistanceYDown), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(totalDistance - totalDistanceRight * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(totalDistanceYDown, CultureInfo.InvariantCulture) + "\"/>");
                                else
                                    motionCode.Append("\r\n\t<Rect pos=\"" + Convert.ToString(currentwidth + barCount * totalDistance, CultureInfo.InvariantCulture) + "," + Convert.ToString((posY) + ((colom - 1) * totalDistanceYDown), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((totalDistanceRight * i == 0 ? 0.1 : totalDistanceRight * i), CultureInfo.InvariantCulture) + "," + Convert.ToString(totalDistanceYDown, CultureInfo.InvariantCulture) + "\"/>");

                            }
                            motionCode.Append("\r\n");
                        }
                    }
                    else
                    {
                        // Column layout: seven bands of fifteen cells at posX + down * cell width,
                        // with even-numbered cells half a cell higher than odd ones. The rows == 1
                        // branch gives the same value as the general formula, because (rows - 1)
                        // is zero.
                        for (rows = 1; rows <= 7; rows++)
                        {
                            barCount = 0;
                            val = 0;
                            for (down = 0; down <= 14; down++)
                            {
                                if (down % 2 == 0)
                                    if (rows == 1) val = (posY - totalDistanceYDown / 2);
                                    else val = (posY - totalDistanceYDown / 2) + (rows - 1) * totalDistanceYDown;
                                else
                                    val = (posY) + ((rows - 1) * totalDistanceYDown);
                                // Here the rect height, not its width, changes by barWidth per
                                // frame: it shrinks for an exit and grows from 0.1 for an entry.
                                if (toExit)
                                    motionCode.Append("\r\n\t<Rect pos=\"" + Convert.ToString((posX) + down * totalDistance, CultureInfo.InvariantCulture) + "," + Convert.ToString(val, CultureInfo.InvariantCulture) + "\" size=\"" +
                                        Convert.ToString(totalDistance, CultureInfo.InvariantCulture) + "," + Convert.ToString(totalDistanceYDown - barWidth * i, CultureInfo.InvariantCulture) + "\"/>");
                                else
                                    motionCode.Append("\r\n\t<Rect pos=\"" + Convert.ToString((posX) + down * totalDistance, CultureInfo.InvariantCulture) + "," + Convert.ToString(val, CultureInfo.InvariantCulture) + "\" size=\"" +
                                        Convert.ToString(totalDistance, CultureInfo.InvariantCulture) + "," + Convert.ToString((barWidth * i == 0 ? 0.1 : barWidth * i), CultureInfo.InvariantCulture) + "\"/>");
                            }
                            motionCode.Append("\r\n");
                        }
                    }

                    // The last frame closes the shape but places the clip without a mask, so the
                    // clip shows whole. Earlier frames wrap the Place in a Mask that refers to
                    // that frame's shape id. The Place position works out to width/2, height/2,
                    // the clip's centre relative to the MovieClip origin, because chldPos equals
                    // posX, posY.
                    if (i == totalFrames)
                    {
                        motionCode.Append("\r\n\t</Shape>");
                        motionCode.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((posX) + width / 2 - chldPos_X, CultureInfo.InvariantCulture) + "," + Convert.ToString((posY) + height / 2 - chldPos_Y, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                    }

                    else
                    {
                        motionCode.Append("\r\n\t</Shape>");
                        motionCode.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\">");
                        motionCode.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" +
                            Convert.ToString((posX) + width / 2 - chldPos_X, CultureInfo.InvariantCulture) + "," + Convert.ToString((posY) + height / 2 - chldPos_Y, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        motionCode.Append("\r\n\t</Mask>");
                    }

                    // Only the final frame carries a script and closes the MovieClip: this.play()
                    // restarts it when looping, and stop() holds it otherwise.
                    if (i == totalFrames)
                        if (loop)
                            motionCode.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
                        else
                            motionCode.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    else motionCode.Append("\r\n\t</frame>");
                }
                // The whole frame sequence is attached to the start frame, after any sound effect
                // stored above.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + motionCode.ToString();
                else objectMomentFrame.Add(startFrame, motionCode.ToString());

                motionCode.Remove(0, motionCode.Length);
                // For a non-looping effect, the end frame re-places the clip at its absolute
                // centre. An exit removes the animated movie clip at this depth and leaves the
                // clip at alpha 0; an entry leaves it at alpha 100. When looping the builder stays
                // empty, so the end frame's entry is extended by an empty string or created empty.
                if (!loop)
                    if (toExit)
                        motionCode.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" +
                            "\r\n\t   <Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((posX) + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString((posY) + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                    else
                        motionCode.Append("\r\n\t   <Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((posX) + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString((posY) + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + motionCode.ToString();
                else objectMomentFrame.Add(endFrame, motionCode.ToString());
                motionCode.Remove(0, motionCode.Length);
                if (motionCode != null) motionCode = null;
            }
            catch (Exception ex)
            {
                // Errors are logged with stack trace and message only when exceptionObj is set,
                // and are not rethrown, so the caller gets no signal. Markup already added to
                // objectMomentFrame before the failure stays there.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForCheckerboard_EC 005", true);
                    ex = null;
                }
            }
        }
    }
}
