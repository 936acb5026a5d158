/*
 * Builds the MML markup for a strips effect, in which a stepped, strip-shaped mask slides
 * diagonally across one clip to either reveal or hide it. The markup is stored in a frame-keyed
 * list shared with the rest of the animation builder. CreateMMLForStripsEffect reads the clip's
 * position, size and angle from clipPos and the effect settings from attributeValue. It then
 * writes one nested MovieClip: the first frame defines the mask shape, and the following frames
 * move a Mask that wraps the clip. That MovieClip goes under startFrame in objectMomentFrame,
 * after any sound effect, and a final placement of the clip at zero or full alpha goes under
 * endFrame.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Security.Permissions;

namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {
        /// <summary>
        /// Writes the strips effect for the clip at the given depth over startFrame to endFrame.
        /// The result is not returned but stored in objectMomentFrame, keyed by frame number. A
        /// string already stored under a key is extended rather than replaced.
        /// </summary>
        private void CreateMMLForStripsEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            // Declared outside the try so that one builder serves the whole body. It is emptied
            // and reused between the start-frame output and the end-frame output.
            StringBuilder frameMML = null;
            int steps = 0;
            bool isLoop = false;
            try
            {
                frameMML = new StringBuilder();
                // Every Mask and Place below passes this placepoint, so the clip and its mask are
                // positioned by their centre.
                string placePoint = "center";
                bool isExit = false;
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                double angle = 0;
                double maskXpos = 0;
                double maskYpos = 0;
                double x = 0;
                double y = 0;
                if (clipPos["angle"] != null)
                {
                    string anglestr = clipPos["angle"].ToString();
                    if ((anglestr.LastIndexOf("-")) != -1)
                    {
                        string[] Str = anglestr.Split('-');
                         angle = -(Convert.ToDouble(Str[1]));
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                                      
                }
                // A missing key leaves the value at 0. A value that is present must parse as an
                // invariant-culture number, or the FormatException ends in the catch before
                // anything is written to objectMomentFrame.
                if (clipPos["left"] != null) left = double.Parse(clipPos["left"].ToString(), CultureInfo.InvariantCulture);
                if (clipPos["top"] != null) top = double.Parse(clipPos["top"].ToString(), CultureInfo.InvariantCulture);
                if (clipPos["width"] != null) width = double.Parse(clipPos["width"].ToString(), CultureInfo.InvariantCulture);
                if (clipPos["height"] != null) height = double.Parse(clipPos["height"].ToString(), CultureInfo.InvariantCulture);
                x = left;
                y = top;

                // bool.Parse accepts only True or False, in any letter case. A missing isexit key
                // throws on ToString, and any other word throws a FormatException; both reach the
                // catch before any output is written. isExit selects the hiding variant of each
                // direction and also decides the final alpha at endFrame.
                if (bool.Parse(attributeValue["isexit"].ToString())) isExit = true; else isExit = false;

                // SortedList returns null for a key it lacks and throws on Add for a key it
                // already holds, so an existing entry is extended instead. The sound effect string
                // is placed ahead of the MovieClip markup that is appended under the same frame
                // later.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null) objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                    if (attributeValue["soundeffect"] != null) objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());


                string clipId = "";
                // When newclipid is given, it replaces the clipPos id in every Place written
                // below, including the final one at endFrame.
                if (attributeValue["newclipid"] != null) clipId = attributeValue["newclipid"].ToString(); else clipId = clipPos["clipid"].ToString();

                // Only "T", in either letter case, turns looping on; any other value, or no key,
                // leaves isLoop false. Looping changes the last frame's script and leaves nothing
                // to place at endFrame.
                if (attributeValue["loop"] != null)
                {
                    string loop = attributeValue["loop"].ToString();
                    if (string.Compare(loop, "T", true) == 0) isLoop = true; else isLoop = false;
                }
                // Only the four diagonal direction names are mapped to the short names that the
                // switches below test. Any other value keeps its text and matches no case, so its
                // frames carry no mask shape and no Mask or Place. A missing key throws and ends
                // in the catch.
                string direction = attributeValue["direction"].ToString();
                switch (direction)
                {
                    case "msoAnimDirectionDownRight":
                        direction = "rightDown";
                        break;
                    case "msoAnimDirectionDownLeft":
                        direction = "leftDown";
                        break;
                    case "msoAnimDirectionUpLeft":
                        direction = "leftUp";
                        break;
                    case "msoAnimDirectionUpRight":
                        direction = "rightUp";
                        break;
                }
                // The mask origin is the clip's top-left corner, and every Shape, Mask and Place
                // position below is an offset from it.
                maskXpos = left;
                maskYpos = top;

                // Holds the number of frame steps, and the loop below runs ellipse + 1 times. For
                // example, startFrame 10 and endFrame 30 give 20 steps and 21 frames.
                double ellipse = (endFrame - startFrame);

                // Sets the number of strips in the mask: 6 for clips shorter than 100, otherwise
                // 12.
                int divide = 12;
                if (height < 100)
                    divide = 6;

                // xStep is both the width lost by each successive strip and the unit of mask
                // travel per frame. A zero-length effect divides by 1 instead of 0. Example: width
                // 200, height 120 and 20 steps give xStep 600 / 20 = 30 and yStep 120 / 12 = 10.
                // Strip widths then run 400, 370 and so on, down to 400 - 30 * 11 = 70.
                double xStep = 3 * width / (ellipse == 0 ? 1 : ellipse);
                double yStep = height / divide;

                // MaskId is a class field shared across calls. Incrementing it before any use
                // gives this call's shape id, maskingShapeId + depth + "_" + MaskId, a value
                // distinct from earlier calls at the same depth.
                MaskId++;


                // Each pass writes one frame; only the first pass also opens the MovieClip and
                // defines the shape, and only the last pass closes them. If endFrame is below
                // startFrame, the body never runs and an empty string is stored under startFrame.
                for (int frameIndex = 0; frameIndex <= ellipse; frameIndex++)
                {

                    // The shape must be defined before the first Mask refers to its id, so this
                    // setup goes into frame 0.
                    if (frameIndex == 0)
                    {
                        // Clears whatever sits at depth and opens, at the same depth, the nested
                        // MovieClip that holds the whole effect.
                        frameMML.Append("\r\n\t<Remove depth=\"" + (depth) + "\" />" + "\r\n<MovieClip depth=\"" + (depth) + "\" >");
                        switch (direction)
                        {
                            case "rightDown":
                                if (isExit)
                                {
                                    // Hiding variant, with the shape anchored one width right of
                                    // the clip. A solid rect 4 * width wide starting at -width
                                    // comes first, then the strips, stacked from the bottom up
                                    // with their right edges aligned at 2 * width. With the
                                    // example numbers, strip 0 sits at (0, 110) sized 400 x 10 and
                                    // strip 11 at (330, 0) sized 70 x 10.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth +"_"+ MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos + width, CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                                    frameMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString((-width), CultureInfo.InvariantCulture) + "," + (0) + "\" size=\"" + Convert.ToString((4 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
                                    for (short i = 0; i < divide; i++)
                                    {
                                        // The expression i == 0 ? 1 : i + 1 equals i + 1 for every
                                        // i, so the top of strip i is at height - (i + 1) * yStep.
                                        frameMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString((xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height - ((i == 0 ? 1 : i + 1)) * yStep, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }

                                }
                                else
                                {
                                    // Showing variant, with the shape anchored two widths left of
                                    // the clip and no solid rect. The strips all start at x 0 and
                                    // are stacked from the top (y = i * yStep). With the example
                                    // numbers, the top strip is 400 wide and the bottom one 70
                                    // wide, all flush left.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos - (2 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>"); 
                                    //start position
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + Convert.ToString((i * yStep), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }
                                }
                                break;
                            case "leftDown":
                                if (isExit)
                                {
                                    // Hiding variant, anchored two widths left of the clip. Here
                                    // the solid 4 * width rect starts at 0, and the flush-left
                                    // strips are stacked from the bottom up, each one xStep
                                    // narrower than the strip below it.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos - (2 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                                    frameMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + (0) + "\" size=\"" + Convert.ToString((4 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + Convert.ToString(height - ((i == 0 ? 1 : i + 1)) * yStep, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }

                                }
                                else
                                {
                                    // Showing variant, anchored one width right of the clip. The
                                    // strips are stacked from the top and shifted right by xStep *
                                    // i as they narrow, so all their right edges line up at 2 *
                                    // width.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos + width, CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>"); 
                                    //start position
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString((xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString((i * yStep), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((2 * width - (xStep) * i), CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }
                                }
                                break;
                            case "leftUp":
                                if (isExit)
                                {
                                    // Hiding variant, anchored two widths left. The solid rect
                                    // starts at -width, and the flush-left strips are stacked from
                                    // the top down.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos - (2 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                                    frameMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString((-width), CultureInfo.InvariantCulture) + "," + (0) + "\" size=\"" + Convert.ToString((4 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + Convert.ToString(yStep * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }

                                }
                                else
                                {
                                    // Showing variant, anchored one width right. The strips are
                                    // stacked from the bottom up, with right edges aligned at 2 *
                                    // width.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos + width, CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>"); 
                                    //start position
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString((xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height - ((i == 0 ? 1 : i + 1)) * yStep, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }
                                }
                                break;
                            case "rightUp":
                                if (isExit)
                                {
                                    // Hiding variant, anchored one width right. The solid rect
                                    // starts at -width, and the strips are stacked from the top
                                    // down with right edges aligned at 2 * width.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos + width, CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");  
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                                    frameMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString((-width), CultureInfo.InvariantCulture) + "," + (0) + "\" size=\"" + Convert.ToString((4 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + xStep * i + "," + Convert.ToString(i * yStep, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }

                                }
                                else
                                {
                                    // Showing variant, anchored two widths left, with flush-left
                                    // strips stacked from the bottom up.
                                    frameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\" pos=\"" + Convert.ToString(maskXpos - (2 * width), CultureInfo.InvariantCulture) + "," + Convert.ToString(maskYpos, CultureInfo.InvariantCulture) + "\" >");
                                    frameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>"); 
                                    //start position
                                    for (short i = 0; i < divide; i++)
                                    {
                                        frameMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + Convert.ToString(height - ((i == 0 ? 1 : i + 1)) * yStep, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * width - (xStep) * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(yStep, CultureInfo.InvariantCulture) + "\" />");
                                    }
                                }
                                break;

                        }

                        // Ends the shape definition before the first frame's content is written.
                        frameMML.Append("\r\n\t</Shape>");
                    }


                    frameMML.Append("\r\n\t<frame>");
                    // Every frame after the first starts with a bare Remove, so the Mask from the
                    // previous frame gives way to the one at its new position.
                    if(frameIndex != 0)
                    frameMML.Append("\r\n\t   <Remove/>");

                    // Only the horizontal position of the Mask changes between frames; its y stays
                    // at the clip's vertical centre. In every case the clip inside it is placed at
                    // its centre with full alpha, so the mask's motion alone changes what shows.
                    switch (direction)
                    {
                        case "rightDown":
                            if (isExit)
                            {
                                // The Mask starts at maskXpos + 2 * width and moves left by xStep
                                // / 2 per frame. With the example numbers that is 15 per frame,
                                // 300 in all by frame 20. Total travel is always xStep / 2 *
                                // ellipse = 1.5 * width, whatever the frame count.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (2 * width) - ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >"); 
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                                frameMML.Append("\r\n\t</Mask>");
                            }
                            else
                            {
                                // The Mask starts one width left of the clip and moves right by
                                // xStep / 2 per frame, 1.5 * width in total. The leftUp exit and
                                // rightUp entry cases follow the same path.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos - width + ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >"); 
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                                frameMML.Append("\r\n\t</Mask>");
                            }
                            break;
                        case "leftDown":
                            if (isExit)
                            {
                                // Unlike the other cases, this Mask moves right by a full xStep
                                // per frame, so it travels 3 * width in total from maskXpos -
                                // width.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos - width + ((xStep) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >"); 
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                                frameMML.Append("\r\n\t</Mask>");
                            }
                            else
                            {
                                // The Mask moves left from maskXpos + 2 * width by xStep / 2 per
                                // frame, the same path as the rightDown exit case.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (2 * width) - ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >");
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                                frameMML.Append("\r\n\t</Mask>");
                            }
                            break;
                        case "leftUp":
                            if (isExit)
                            {
                                // Follows the same rightward path from maskXpos - width as the
                                // rightDown entry case.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos - width + ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >");
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                                frameMML.Append("\r\n\t</Mask>");
                            }
                            else
                            {
                                // Follows the same leftward path from maskXpos + 2 * width as the
                                // rightDown exit case.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (2 * width) - ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >");
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                                frameMML.Append("\r\n\t</Mask>");
                            }
                            break;
                        case "rightUp":
                            if (isExit)
                            {
                                // Follows the leftward path again, starting two widths right of
                                // the clip's left edge.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (2 * width) - ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >");
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                                frameMML.Append("\r\n\t</Mask>");
                            }
                            else
                            {
                                // Follows the rightward path again, starting one width left of the
                                // clip.
                                frameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos - width + ((xStep / 2) * (frameIndex))), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" >");
                                frameMML.Append("\r\n\t<Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                                frameMML.Append("\r\n\t</Mask>");
                            }
                            break;
                    }
                    // The last frame closes both the frame and the MovieClip opened on frame 0.
                    // Its script either restarts the clip for a looping effect or stops it at the
                    // final mask position. With ellipse 0, frame 0 is also the last frame, so
                    // setup and closing share one frame.
                    if (frameIndex == ellipse)
                        if (isLoop)
                            frameMML.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
                        else
                            frameMML.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    else
                        frameMML.Append("\r\n\t</frame>");

                }
                // Appends after any sound effect stored earlier for startFrame, and after any
                // markup that other effects have already placed under that key.
                if (objectMomentFrame[startFrame] != null) objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + frameMML.ToString();
                else objectMomentFrame.Add(startFrame, frameMML.ToString());
                // Empties the builder so it can collect the separate endFrame output.
                frameMML.Remove(0, frameMML.Length);

                // A non-looping effect leaves the clip in its final state at endFrame: the depth
                // is cleared and the clip is placed directly at its centre. It ends invisible
                // (alpha 0) after hiding and fully visible (alpha 100) after showing. A looping
                // effect adds nothing here, so an empty string is stored under endFrame.
                if (!isLoop)
                    if (isExit)
                        frameMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" +
                                        "\r\n\t   <Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");

                    else
                        frameMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" +
                                        "\r\n\t   <Place id=\"" + clipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((maskXpos + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((maskYpos + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");


                // Needs the same null check as above, because SortedList.Add throws on a key
                // already present. When startFrame equals endFrame, both outputs land under one
                // key, with the start markup first.
                if (objectMomentFrame[endFrame] != null) objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + frameMML.ToString();
                else objectMomentFrame.Add(endFrame, frameMML.ToString());
                // Clears and drops the builder, since nothing reads it after this point.
                frameMML.Remove(0, frameMML.Length);
                if (frameMML != null) frameMML = null;



             }

            catch (Exception e)
            {
                // An error is logged only when exceptionObj is set; otherwise it goes no further
                // than this method. Either way, any entries already added to objectMomentFrame,
                // such as the sound effect, stay in place.
                if (exceptionObj != null)
                {
                    // The log entry combines the stack trace with the message and is tagged with
                    // this method's error code.
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForStripsEffect_EC 005",true);
                    e = null;
                }
            }//End Catch
        }



    }
}
