/*
 * Builds frame-by-frame markup for a diamond-shaped mask that reveals or hides a clip, and files
 * it into a frame-keyed list owned by the caller. Position, size and angle come from clipPos.
 * Direction, exit, loop, sound and replacement clip id come from attributeValue. Each frame from
 * startFrame to endFrame gets a mask whose square grows or shrinks by a fixed step, and the whole
 * MovieClip is appended to the entry at startFrame. A separate end-key-frame block, appended at
 * endFrame, re-places the clip in its final state, and the MaskId counter rises once per generated
 * frame.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
namespace PRIRIRIO.Xml2Flash
{
    partial class AnimationMML
    {
        /// <summary>
        /// All output goes into objectMomentFrame, whose keys are frame numbers and whose values
        /// are markup strings. An existing entry is extended by concatenation rather than replaced,
        /// so text from several effects on one frame is kept in call order.
        /// </summary>
        private void CreateMMLForDiamondEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, Boolean subAnimation, Boolean text)
        {

            StringBuilder sbClipMML = null;
            Boolean loop = false;
            try
            {

                sbClipMML = new StringBuilder();
                double pX = 0.0, pY = 0.0;
                double diagonalStartX = 0, diagonalStartY = 0, diagonalEndX = 0, diagonalEndY = 0, diagonalWidth = 0, diagonalHeight = 0, angle = 0;



                double startX = 0, startY = 0, hypotenuse = 0, radiusIncr;

                Boolean exit = false;

                string placepointOfClip = "center";
                // Office-style direction names are mapped to "in" or "out". Any other value passes
                // through unchanged, and unless it already reads "in" or "out" in some casing,
                // each frame gets a mask Shape with no rectangles. A missing "direction" entry
                // throws, and the effect ends in the catch block.
                string dir = attributeValue["direction"].ToString();
                switch (dir)
                {
                    case "msoAnimDirectionIn":
                        dir = "in";
                        break;

                    case "msoAnimDirectionOut":
                        dir = "out";
                        break;
                }
                if (clipPos["angle"] != null)
                {
                    string tempVal = clipPos["angle"].ToString();
                    if (tempVal.LastIndexOf("-") != -1)
                    {
                        string[] value = tempVal.Split('-');
                        angle = -(Convert.ToDouble(value[1]));
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }
                // A missing position or size entry leaves that value at zero; present entries are
                // parsed with the invariant culture.
                if (clipPos["left"] != null) diagonalStartX = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null) diagonalStartY = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null) diagonalWidth = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);//Width of Clip
                if (clipPos["height"] != null) diagonalHeight = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);//Height of Clip

                // "isexit" is required: a missing entry or any text other than "true" or "false"
                // throws, ending the effect in the catch block.
                if (Boolean.Parse(attributeValue["isexit"].ToString())) exit = true;
                else exit = false;


                // When this call creates the startFrame entry, the sound-effect text comes first,
                // ahead of the clip markup appended further down.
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

                string newClipId = "";
                // Without "newclipid", the clip's own "clipid" is the one placed inside the mask.
                if (attributeValue["newclipid"] != null) newClipId = attributeValue["newclipid"].ToString(); else newClipId = clipPos["clipid"].ToString();
                if (attributeValue["loop"] != null)
                {
                    string loopValue = attributeValue["loop"].ToString();
                    // Looping is on only for "T" or "t"; any other value, or a missing entry,
                    // leaves it off.
                    if (String.Compare(loopValue, "T", true) == 0) loop = true; else loop = false;
                }


                pX = diagonalStartX;
                pY = diagonalStartY;

                //The frame Rate of the object window will be the time for which anime will be shown.
                double frameRate = endFrame - startFrame;
                // startX and startY are the centre of the clip's box, and hypotenuse is its
                // diagonal, which is the side of the largest square drawn in the mask.
                startX = diagonalStartX + diagonalWidth / 2;
                startY = diagonalStartY + diagonalHeight / 2;
                hypotenuse = Math.Sqrt(Math.Pow(diagonalWidth, 2) + Math.Pow(diagonalHeight, 2));


                // The step per frame is half the diagonal divided by the frame count, rounded to
                // two decimals. For example, a 30 by 40 clip over 10 frames has diagonal 50 and
                // step 2.5.
                radiusIncr = Math.Round(((hypotenuse / 2) / frameRate), 2);

                pX = diagonalStartX;
                pY = diagonalStartY;
                // i runs from 0 to frameRate inclusive, so frameRate + 1 frame elements are
                // written, e.g. 11 for a 10-frame span.
                for (int i = 0; i <= frameRate; i++)
                {
                    // MaskId is incremented before use, giving each frame's Shape and Mask pair
                    // its own id.
                    MaskId++;

                    if (i == 0)
                    {
                        // Only the first frame removes whatever sits at this depth and opens the
                        // MovieClip at the clip's top-left corner. Later frames instead clear the
                        // previous frame's contents with a bare Remove.
                        sbClipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n" +
                    "<MovieClip depth=\"" + depth + "\" pos=\"" + pX + "," + pY + "\" >");
                    }
                    sbClipMML.Append("\r\n\t<frame>");
                    if (i != 0)
                        sbClipMML.Append("\r\n\t   <Remove/>");


                    // The Shape id and the Mask id below are built from the same depth and MaskId,
                    // so each Mask refers to its own frame's shape.
                    sbClipMML.Append("\r\n\t<Shape id=\"maskingShapeId" + +depth + "_" + MaskId + "\" flags=\"mask\">");

                    sbClipMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                    if (dir.ToLower() == "out")
                    {
                        // For "out" with exit, a full square is drawn together with an inner
                        // square that grows from its centre. At i = 4 with step 2.5, the inner
                        // square is 20 wide at offset 25 - 10 = 15 inside the 50-wide square.
                        if (exit)
                        {
                            sbClipMML.Append("\r\n\t<Rect pos=\"0" + "," + "0" + "\" size=\"" + hypotenuse.ToString(CultureInfo.InvariantCulture) + "," + hypotenuse.ToString(CultureInfo.InvariantCulture) + "\"/>");
                            sbClipMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString(((hypotenuse / 2) - (radiusIncr * i)), CultureInfo.InvariantCulture) + "," + Convert.ToString(((hypotenuse / 2) - (radiusIncr * i)), CultureInfo.InvariantCulture) + "\" size=\"" + (Convert.ToString((2 * radiusIncr * i == 0) ? 0.1 : 2 * radiusIncr * i, CultureInfo.InvariantCulture)) + "," + (Convert.ToString((2 * radiusIncr * i == 0) ? 0.1 : 2 * radiusIncr * i, CultureInfo.InvariantCulture)) + "\"/>");
                        }
                        else
                        {
                            // For "out" without exit, a single square centred on startX, startY
                            // grows by twice the step per frame. A zero size at i = 0 is written
                            // as 0.1.
                            sbClipMML.Append("\r\n\t<Rect pos=\"" + (Convert.ToString(startX - radiusIncr * i, CultureInfo.InvariantCulture) + "," + (Convert.ToString(startY - radiusIncr * i, CultureInfo.InvariantCulture))) + "\" size=\"" + (Convert.ToString((2.0 * radiusIncr * i == 0) ? 0.1 : 2 * radiusIncr * i, CultureInfo.InvariantCulture)) + "," + (Convert.ToString((2.0 * radiusIncr * i == 0) ? 0.1 : 2 * radiusIncr * i, CultureInfo.InvariantCulture)) + "\"/>");

                        }
                    }

                    else if (dir.ToLower() == "in")
                    {
                        // tempRadius is the side of a square that shrinks from the full diagonal
                        // by twice the step per frame, floored at 0.1. With diagonal 50 and step
                        // 2.5, it is 30 at i = 4 and 0.1 at i = 10.
                        double tempRadius = 0.0;
                        if (hypotenuse > (2.0 * radiusIncr * i))
                            tempRadius = hypotenuse - (2.0 * radiusIncr * i);
                        else
                            tempRadius = 0.1;
                        if (exit)
                        {
                            // For "in" with exit, only the shrinking square is drawn, its corner
                            // moving inward from the clip's top-left corner by one step per frame.
                            sbClipMML.Append("\r\n\t<Rect pos=\"" + (Convert.ToString((diagonalStartX + radiusIncr * i), CultureInfo.InvariantCulture) + "," + (Convert.ToString((diagonalStartY + radiusIncr * i), CultureInfo.InvariantCulture))) + "\" size=\"" + (Convert.ToString((tempRadius < 0.1) ? 0.1 : tempRadius, CultureInfo.InvariantCulture)) + "," + (Convert.ToString((tempRadius < 0.1) ? 0.1 : tempRadius, CultureInfo.InvariantCulture)) + "\"/>");
                        }
                        else
                        {
                            // For "in" without exit, the full square is drawn with the shrinking
                            // square inside it, offset by one step per frame.
                            sbClipMML.Append("\r\n\t<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + hypotenuse.ToString(CultureInfo.InvariantCulture) + "," + hypotenuse.ToString(CultureInfo.InvariantCulture) + "\"/>");
                            sbClipMML.Append("\r\n\t<Rect pos=\"" + (Convert.ToString((radiusIncr * i), CultureInfo.InvariantCulture) + "," + (Convert.ToString((radiusIncr * i), CultureInfo.InvariantCulture))) + "\" size=\"" + (Convert.ToString((tempRadius < 0.1) ? 0.1 : tempRadius, CultureInfo.InvariantCulture)) + "," + (Convert.ToString((tempRadius < 0.1) ? 0.1 : tempRadius, CultureInfo.InvariantCulture)) + "\"/>");
                        }
                    }
                    sbClipMML.Append("\r\n\t</Shape>");
                    // The mask is rotated 45 degrees, so its squares appear as diamonds. Its
                    // position, like the placed clip's, is the clip centre relative to the
                    // MovieClip origin, i.e. half the width and height.
                    sbClipMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placepointOfClip + "\" pos=\"" +
                    (Convert.ToString((startX - pX), CultureInfo.InvariantCulture)) + "," + (Convert.ToString((startY - pY), CultureInfo.InvariantCulture)) + "\" angle=\"" + 45 + "\">");

                    // On the first frame, an entering clip is placed at alpha 0 and an exiting one
                    // at alpha 100 with its depth; every later frame places it at alpha 100.
                    if (i == 0)
                        if (exit)
                            sbClipMML.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepointOfClip + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" +
                                        (Convert.ToString(((diagonalStartX + (diagonalWidth / 2)) - pX), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(((diagonalStartY + (diagonalHeight / 2)) - pY), CultureInfo.InvariantCulture)) + "\" alpha=\"" + 100 + "\" />");
                        else
                            sbClipMML.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepointOfClip + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" +
                                        (Convert.ToString(((diagonalStartX + (diagonalWidth / 2)) - pX), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(((diagonalStartY + (diagonalHeight / 2)) - pY), CultureInfo.InvariantCulture)) + "\" alpha=\"" + 0 + "\" />");
                    else
                        sbClipMML.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepointOfClip + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" +
                                    (Convert.ToString(((diagonalStartX + (diagonalWidth / 2)) - pX), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(((diagonalStartY + (diagonalHeight / 2)) - pY), CultureInfo.InvariantCulture)) + "\" alpha=\"" + 100 + "\" />");

                    sbClipMML.Append("\r\n\t</Mask>");
                    // Comparing the int counter with frameRate is exact because frameRate is a
                    // difference of ints. The last frame closes the MovieClip and either keeps
                    // playing when looping or stops.
                    if (i == (frameRate))
                        if (loop) sbClipMML.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>"); else sbClipMML.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    else
                        sbClipMML.Append("\r\n\t</frame>");
                }

                // The whole MovieClip markup lands in the startFrame entry, after any text already
                // there, including the sound effect added above.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbClipMML.ToString();
                else
                    objectMomentFrame.Add(startFrame, sbClipMML.ToString());

                // Clearing the builder lets it be reused for the end key frame.
                sbClipMML.Remove(0, sbClipMML.Length);

                //For End Key Frame.


                if (!loop)
                    if (exit)
                        sbClipMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n" +
                                         "\t   <Place id=\"" + newClipId + "\" placepoint=\"" + placepointOfClip + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" +
                                         (Convert.ToString(((diagonalStartX + (diagonalWidth / 2))), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(((diagonalStartY + (diagonalHeight / 2))), CultureInfo.InvariantCulture)) + "\" alpha=\"" + 0 + "\" />");
                    else

                        sbClipMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n" +
                                         "\t   <Place id=\"" + newClipId + "\" placepoint=\"" + placepointOfClip + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" +
                                        (Convert.ToString(((diagonalStartX + (diagonalWidth / 2))), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(((diagonalStartY + (diagonalHeight / 2))), CultureInfo.InvariantCulture)) + "\" alpha=\"" + 100 + "\" />");

                // When looping, the builder is empty, and an empty string is still stored or
                // appended at endFrame. Otherwise this text removes the MovieClip at depth and
                // places the clip at its absolute centre, at alpha 0 for an exit and 100 for an
                // entry.
                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + sbClipMML.ToString();
                else
                    objectMomentFrame.Add(endFrame, sbClipMML.ToString());
                sbClipMML.Remove(0, sbClipMML.Length);


                if (sbClipMML != null) sbClipMML = null;
            }
            catch (Exception ex)
            {
                // Failures are only logged, and only when exceptionObj is set; they are never
                // rethrown. Anything already added to objectMomentFrame, such as the sound effect,
                // stays in place.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForDiamondEffect_EC 005", true);
                    ex = null;
                }
            }
        }
    }
}
