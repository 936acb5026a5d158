/*
 * Builds frame-by-frame animation markup and stores it in a frame-keyed table. plusMask emits one
 * movie clip whose frames each redraw a mask made of rectangles, sized from the clip's box and the
 * frame index, and places the clip under that mask. It also stores a closing fragment at the end
 * frame that stops the sound and re-places the clip either hidden or shown. CreateMMLForDissolve
 * gathers box, rotation, sound and direction from the animation's properties, normalises the
 * direction name and passes everything to disolve.
 */
using System;
using System.Text;
using System.Xml.Xsl;
using System.IO;
using System.Collections;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
#pragma warning disable 0169
    partial class animationsMML

    {
        #region mask
        /// <summary>
        /// Writes the clip markup at startFrame and the closing fragment at endFrame for the box
        /// (startX, startY, width, height) on the given layer. type picks "out" or "in", ignoring
        /// case; any other value leaves the mask shape with a fill colour but no rectangles. isExit
        /// chooses between hiding and revealing the clip.
        /// </summary>
        private static void plusMask(int layer, int startFrame, int endFrame,
                                            double startX, double startY,
                                            double width, double height,
                                            string type, double angle, bool isExit,
                                            ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            StringBuilder script = new StringBuilder();

            // Forcing a zero span to 1 keeps the step divisions below finite and makes the loop
            // emit two frames. A negative span is kept, so the loop never runs and an empty string
            // is still stored at startFrame.
            double noOfFrames = endFrame - startFrame;
            noOfFrames = noOfFrames == 0 ? 1 : noOfFrames; // edited due to abcom.exe error for 0 value.
            
            int extraFrameAnimated = startFrame;

            // These are the per-frame steps, rounded to two decimals. For example, width 200,
            // height 100 and span 10 give xpos 10 and ypos (100+12)/20 = 5.6. Over ten frames the
            // width change then totals exactly half the width, while the height change totals 56,
            // six more than half the height.
            double xpos = Math.Round(width / (2 * noOfFrames), 2);
            double ypos = Math.Round((height + 12) / (2 * noOfFrames), 2);


            // Runs span + 1 times, so frame 0 shows the starting mask and the last iteration shows
            // the final one.
            for (int i = 0; i <= noOfFrames; i++)
            {
                // The shape id combines the layer with this shared counter, so each mask shape
                // gets its own id, also across repeated calls for one layer.
                MaskId++;
                // Only the first frame clears the depth and opens the movie clip; the last
                // iteration closes it.
                if (i == 0) script.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                script.Append("<frame>\r\n");

				// Streaming sound starts on the first frame only when the path names an existing
				// file; a null or empty path adds no audio tag.
				if (i == 0 && File.Exists(soundPath)) 
					script.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");

                // Later frames remove the previous frame's shape and masked placement before
                // drawing new ones.
                if (i != 0) script.Append("<Remove />\r\n");
                script.Append("<Shape id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\" flags=\"mask\">\r\n");
                script.Append("<FillColor color=\"0xF00000\"/>\r\n");

                #region type
                // The exit variant draws four quadrants, each anchored at its outer corner and
                // shrinking by xpos and ypos per frame, so a cross-shaped gap opens from the
                // centre. With the example numbers, frame 3 gives quadrants 70 by 33.2, with the
                // right ones starting at startX + 130.
                if (type.ToLower() == "out")
                    if (isExit)
                    {
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2 + xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2 + ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2 + xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2 + ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                    else
                    {
                        // Each full quadrant is paired with the same shrinking quadrant as in the
                        // exit variant. While the shrinking sizes are non-negative, every full
                        // quadrant contains its partner, so the eight rectangles together cover
                        // the whole box on every frame.
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2 + xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2 + ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2 + xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2 + ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2 - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2 - ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");

                    }
                else if (type.ToLower() == "in")
                    if (isExit)
                    {
                        // Draws the four full quadrants plus four corner rectangles that grow from
                        // zero by xpos and ypos per frame, each anchored at an outer corner. The
                        // growing rectangles never leave the box, so together all eight cover the
                        // whole box on every frame.
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height - ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(height / 2, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height - ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                    else
                    {
                        // Draws only the four growing corner rectangles, so the revealed area
                        // starts empty at frame 0 and grows from the corners inward. At the last
                        // example frame each rectangle is 100 by 56, so the top and bottom pairs
                        // overlap by 12 across the middle.
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height - ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString((Convert.ToString(startY, CultureInfo.InvariantCulture))) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>");
                        script.Append("<Rect pos=\"" + Convert.ToString(startX + width - xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height - ypos * i, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(xpos * i, CultureInfo.InvariantCulture) + "," + Convert.ToString(ypos * i, CultureInfo.InvariantCulture) + "\"/>");
                    }

                #endregion
                script.Append("</Shape>\r\n");
                script.Append("<Mask id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\">\r\n");
                // The clip is placed at the box centre with the given rotation. On frame 0 an
                // entry uses alpha 0 and an exit uses alpha 100; every later frame uses alpha 100,
                // so an entry stays hidden for its first frame.
                if (i == 0)
                    if (isExit)
                    {
                        script.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                    }
                    else
                    {
                        script.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />\r\n");
                    }
                else
                {
                    script.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                }
                script.Append("</Mask>");
                
				// The stop action makes the clip hold its final mask instead of looping.
				if (i == noOfFrames) script.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else script.Append("</frame>\r\n");

                
            }
			// An existing entry for startFrame gets this markup appended after a line break, so
			// animations that start on the same frame share one entry. Hashtable returns null for
			// a missing key, which selects Add instead.
			if (annimatedFrames[startFrame] != null)	annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + script.ToString();
            else annimatedFrames.Add(startFrame, script.ToString());
            script.Remove(0, script.Length);
            // This stop tag matches the stream started on frame 0 and uses the same file-exists
            // test.
            if (File.Exists(soundPath)) 
				script.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            // At endFrame the masked clip is replaced by a plain placement at the same depth,
            // centre and rotation. Alpha 0 after an exit leaves the clip hidden; alpha 100 after
            // an entry leaves it shown without the mask.
            if (isExit) 
                script.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />"); 
            else 
                script.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />"); 
			// Merged the same way as at startFrame; when both frames are equal, this fragment
			// follows the clip markup in the same entry.
			if (annimatedFrames[endFrame] != null)  annimatedFrames[endFrame] =	annimatedFrames[endFrame] + "\r\n" + script.ToString();
			else annimatedFrames.Add(endFrame, script.ToString());
			script.Remove(0, script.Length);
			script = null;
		}

        #endregion


        /// <summary>
        /// Takes the box from positionForModifiedClip, the angle from rotation and the exit flag
        /// from isExit. It forwards them to disolve together with the layer, frame range, frame
        /// table and extra tags.
        /// </summary>
        private static void CreateMMLForDissolve(AnimationProperties tempAnim, int layer,
                                        int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {
            AfterEffect AEAfterO = tempAnim.afterEffectObject;
            string soundName = "";
            // The sound name stays empty when the after-effect names no sound.
            if (AEAfterO.soundEffectName.Length > 0)
                soundName = AEAfterO.soundEffectName.ToString();

            PositionObjects posObj = tempAnim.positionForModifiedClip;
            double startX = posObj.left;
            double startY = posObj.top;

            double width = posObj.width;
            double height = posObj.height;

            double angle = tempAnim.rotation;
            int frame = endFrame - startFrame;

            string animDirection = "";

            // A non-empty animation2000 overrides the direction stored in the after-effect
            // parameters.
            if (animation2000.Length > 0)
                animDirection = animation2000;
            else
            {
                AfterEffectParameters AEffectPara = tempAnim.GetAfterEffectParamsValue;
                animDirection = AEffectPara.direction;
            }


            #region dissolve animation
            // The horizontal direction and ppEffectDissolve both become "across", and the vertical
            // direction becomes "vertical". Any other value, including an empty one, is passed on
            // unchanged.
            switch (animDirection)
            {
                case "msoAnimDirectionHorizontal":
                    animDirection = "across";
                    break;
                case "msoAnimDirectionVertical":
                    animDirection = "vertical";
                    break;
                case "ppEffectDissolve":
                    animDirection = "across";
                    break;
            }

            disolve(layer, startFrame, endFrame, startX, startY, width, height, animDirection, angle, tempAnim.isExit, ref annimatedFrames, soundName, extraTags);

            #endregion


        }

    }
}
