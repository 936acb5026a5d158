/*
 * Generates the markup text for box, diamond and wheel transition effects on a layer's clip and
 * files it into a shared Hashtable keyed by frame number. The two Create methods read position,
 * size, rotation, sound and either direction or spoke count from an AnimationProperties object,
 * normalise them, and pass plain numbers to a mask builder. Each mask builder emits one MovieClip
 * whose frames each hold a new mask shape that grows or shrinks around the clip's centre. It then
 * writes a separate entry at endFrame that stops the sound and places the clip again. When a frame
 * already has text, new text is appended after a line break, so several effects can share a frame;
 * every mask frame also advances the class-level MaskId counter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {

        #region box
        /// <summary>
        /// Builds a box-shaped mask animation for the clip at depth layer, producing endFrame -
        /// startFrame + 1 frames inside one MovieClip stored at startFrame. A type of "out" (any
        /// case) draws a rectangle growing from the box centre to its edges, and "in" draws one
        /// shrinking toward the centre. Any other type leaves each mask shape with only its fill
        /// colour. isExit sets the clip's starting and final alpha and decides whether the full box
        /// is added as a second rectangle.
        /// </summary>
        private static void boxMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref System.Collections.Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            StringBuilder objStr = new StringBuilder();
            // Kept as a double so the per-frame rates below are not integer-divided; it is also
            // the loop bound, so when endFrame is before startFrame the loop never runs and an
            // empty string is stored at startFrame.
            double NumberofFrames = endFrame - startFrame;

            double midx = (startX + width / 2.0);
            double midy = (startY + height / 2.0);

            // Each step moves an edge by half the box size divided by the frame count, rounded to
            // two decimals; a zero frame count divides by 1 instead. Example: width 200, height
            // 100 over 10 frames gives incRateX 10 and incRateY 5. Rounding can overshoot
            // slightly: width 100 over 3 frames gives 16.67, so the last size is 100.02.
            double incRateX = Math.Round((midx - startX) / (NumberofFrames == 0 ? 1 : NumberofFrames), 2);
            double incRateY = Math.Round((midy - startY) / (NumberofFrames == 0 ? 1 : NumberofFrames), 2);
            // The bound is inclusive: count 0 is the starting state and count NumberofFrames the
            // final one.
            for (int count = 0; count <= NumberofFrames; count++)
            {
                // Shared counter, advanced once per frame so each frame's mask shape gets a new id
                // even when the same layer is animated again.
                MaskId += 1;
                // Only the first frame opens the clip, after removing whatever occupied this
                // depth.
                if (count == 0)
                    objStr.Append("<Remove depth=\""+layer+"\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                objStr.Append("<frame>\r\n");
                if (count == 0)
                {
                    // The sound streams only when the path names an existing file; the same check
                    // at the end decides whether a stop tag is written.
                    if (System.IO.File.Exists(soundPath))
                        objStr.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                }

                // From the second frame on, the previous frame's mask shape is removed before the
                // next one is defined.
                if (count != 0)
                    objStr.Append("<Remove />\r\n");
                objStr.Append("<Shape id=\"maskingShapeId" + layer + "_" + MaskId + "\" flags=\"mask\">\r\n");
                objStr.Append("<FillColor color=\"0xF00000\"/>\r\n");

                if (type.ToLower() == "out")
                {
                    if (isExit)
                    {
                        // Exit "out": the full box is drawn together with the growing centre
                        // rectangle in one mask shape.
                        objStr.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        // Centre rectangle at step count: in the 200x100 example, count 4 gives
                        // pos (midx-40, midy-20) and size 80x40, and count 10 reaches the full
                        // box.
                        objStr.Append("<Rect pos=\"" + Convert.ToString(midx - incRateX * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(midy - incRateY * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * incRateX * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(2 * incRateY * count, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                    else
                    {
                        objStr.Append("<Rect pos=\"" + Convert.ToString(midx - incRateX * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(midy - incRateY * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * incRateX * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(2 * incRateY * count, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                }
                else if (type.ToLower() == "in")
                {
                    double w = 0.0;
                    double h = 0.0;

                    // The remaining size shrinks by two steps per frame, one per side, and is held
                    // at 0.1 once it would reach zero or below. With width 200 over 10 frames,
                    // count 4 leaves 120 and count 10 leaves 0.1.
                    if (width > 2.0 * incRateX * count)
                        w = (width - 2.0 * incRateX * count);
                    else
                        w = 0.1;
                    if (height > 2.0 * incRateY * count)
                        h = (height - 2.0 * incRateY * count);
                    else
                        h = 0.1;

                    // The shrinking rectangle's origin moves inward one step per frame so it stays
                    // centred; count 4 in the example gives pos (startX+40, startY+20).
                    if (isExit)
                    {
                        objStr.Append("<Rect pos=\"" + Convert.ToString(startX + incRateX * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + incRateY * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(w, CultureInfo.InvariantCulture) + "," + Convert.ToString(h, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                    else
                    {
                        // Entrance "in": the full box is drawn along with the shrinking rectangle
                        // in the same shape.
                        objStr.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>");
                        objStr.Append("<Rect pos=\"" + Convert.ToString(startX + incRateX * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + incRateY * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(w, CultureInfo.InvariantCulture) + "," + Convert.ToString(h, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }

                }
                objStr.Append("</Shape>\r\n");
                // The mask applies to the clip placed inside it, and its id matches the shape just
                // defined.
                objStr.Append("<Mask id=\"maskingShapeId" + layer + "_" + MaskId + "\">\r\n");
                // At frame 0 an exit clip starts fully visible and an entrance clip starts at
                // alpha 0. Every later frame places it at alpha 100, centred on the box and
                // rotated by angle.
                if (count == 0)
                {
                    if (isExit)
                        objStr.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");
                    else
                        objStr.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"0\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");
                }
                else
                    objStr.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString( startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");

                objStr.Append("</Mask>");
                // The final frame stops the clip's own timeline and closes the MovieClip.
                if (count == NumberofFrames)
                    objStr.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    objStr.Append("</frame>\r\n");
            }
            // The Hashtable indexer yields null for a missing key, so existing text for the frame
            // is extended after a line break and a new key is added otherwise. A key stored with a
            // null value would make Add throw.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] += ("\r\n" + objStr.ToString());
            else
                annimatedFrames.Add(startFrame, objStr.ToString());
            // Clears the builder so it can be reused for the end-of-effect entry.
            objStr.Remove(0, objStr.Length);

            if (System.IO.File.Exists(soundPath))
                objStr.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            // At endFrame the masked clip is removed and the plain clip is placed again at the
            // same centre and angle, hidden for an exit and fully visible for an entrance. When
            // startFrame equals endFrame, this text follows the MovieClip under the same key.
            if (isExit)
                objStr.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"0\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
            else
                objStr.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");

            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] += ("\r\n" + objStr.ToString());
            else
                annimatedFrames.Add(endFrame, objStr.ToString());

            objStr.Remove(0, objStr.Length);
        }
        #endregion

        #region DiamondEffect
        /// <summary>
        /// Reads the clip's box, rotation and sound from tempAnim, settles the direction, and
        /// passes everything to diamondMask.
        /// </summary>
        private static void
           CreateMMLForDiamondEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref System.Collections.Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {

            AfterEffect aft = tempAnim.afterEffectObject;
            string soundPath = "";
            // soundPath is set only when the effect names a sound; diamondMask then checks that
            // the file exists.
            if (aft.soundEffectName.Length > 0)
                soundPath = aft.soundEffectName.ToString();
            PositionObjects posObjects = tempAnim.positionForModifiedClip;

            // The modified clip's position and size, cast to double, define the box the diamond is
            // fitted around.
            double x = (double)posObjects.left;
            double y = (double)posObjects.top;
            double w = (double)posObjects.width;
            double h = (double)posObjects.height;
            double rotation = tempAnim.rotation;
            string direction = "";

            // A non-empty animation2000 value overrides the direction held in the effect
            // parameters.
            if (animation2000.Length > 0)
                direction = animation2000;
            else {
                AfterEffectParameters AfterEffectsObj = tempAnim.GetAfterEffectParamsValue;
                direction = AfterEffectsObj.direction;
            }

            // Maps direction names onto the "in" and "out" values that diamondMask tests.
            // "ppEffectCut" is treated as in and "Custom" as out. Any other string passes through
            // unchanged, and diamondMask then draws no rectangles unless it already reads "in" or
            // "out" in some casing.
            switch (direction)
            {
                case ("msoAnimDirectionIn"):
                    direction = "in";
                    break;
                case ("msoAnimDirectionOut"):
                    direction = "out";
                    break;
                default:
                    if (direction == "ppEffectCut")
                        direction = "in";
                    else if (direction == "Custom")
                        direction = "out";
                    break;
            }
            diamondMask(layer, startFrame, endFrame, x, y, w, h, direction, rotation, tempAnim.isExit, ref annimatedFrames, soundPath,extraTags);
        }

        /// <summary>
        /// Builds a diamond mask from squares drawn in a hyp-by-hyp space, and the Mask tag turns
        /// them 45 degrees about the box centre. A square whose side is the box diagonal, turned
        /// that way, has edges that reach the box corners. Frames, the MovieClip layout, sound and
        /// the endFrame entry follow the same scheme as boxMask.
        /// </summary>
        private static void diamondMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref System.Collections.Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            StringBuilder objStr = new StringBuilder();
            double NumberofFrames = endFrame - startFrame;

            double midx = (startX + width / 2.0);
            double midy = (startY + height / 2.0);
            // hyp is the box diagonal; a 300x400 box gives 500.
            double hyp = Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2));
            // One step is half the diagonal over the frame count, rounded to two decimals: 500
            // over 10 frames gives 25, so the square's side changes by 50 per frame.
            double incRate = Math.Round(hyp / 2.0 / (NumberofFrames == 0 ? 1 : NumberofFrames), 2);

            for (int count = 0; count <= NumberofFrames; count++)
            {
                MaskId += 1;
                if (count == 0)
                    objStr.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                objStr.Append("<frame>\r\n");
                if (count == 0)
                {
                    if (System.IO.File.Exists(soundPath))
                        objStr.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                }

                if (count != 0)
                    objStr.Append("<Remove />\r\n");
                objStr.Append("<Shape id=\"maskingShapeId_" + layer + "_" + MaskId + "\" flags=\"mask\">\r\n");
                objStr.Append("<FillColor color=\"0xF00000\"/>\r\n");

                // Entrance "out" centres the growing square on midx, midy, while exit "out"
                // centres it at hyp/2 inside a full hyp square. Both replace the zero size at
                // count 0 with 0.1.
                if (type.ToLower() == "out")
                {
                    if (isExit)
                    {
                        // With hyp 500 over 10 frames, the exit square at count 4 sits at
                        // (150,150) with size 200.
                        objStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + Convert.ToString(hyp, CultureInfo.InvariantCulture) + "," + Convert.ToString(hyp, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        objStr.Append("<Rect pos=\"" + Convert.ToString(hyp / 2 - incRate * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(hyp / 2 - incRate * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * incRate * count == 0 ? 0.1 : 2 * incRate * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(2 * incRate * count == 0 ? 0.1 : 2 * incRate * count, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                    else
                        objStr.Append("<Rect pos=\"" + Convert.ToString(midx - incRate * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(midy - incRate * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(2 * incRate * count == 0 ? 0.1 : 2 * incRate * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(2 * incRate * count == 0 ? 0.1 : 2 * incRate * count, CultureInfo.InvariantCulture) + "\"/>\r\n");
                }
                else if (type.ToLower() == "in")
                {
                    double w = 0.0;
                    // Side left after shrinking by two steps per frame, floored at 0.1: 500 -
                    // 2*25*4 = 300 at count 4, and 0.1 at count 10.
                    if (hyp > 2.0 * incRate * count)
                        w = (hyp - 2.0 * incRate * count);
                    else
                        w = 0.1;

                    // Exit "in" offsets the shrinking square from startX, startY by one step per
                    // frame. Entrance "in" draws the full hyp square plus a shrinking square
                    // offset from the origin, which is at (100,100) with size 300 for count 4.
                    if (isExit)
                        objStr.Append("<Rect pos=\"" + Convert.ToString(startX + incRate * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + incRate * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(w < 0.1 ? 0.1 : w, CultureInfo.InvariantCulture) + "," + Convert.ToString(w < 0.1 ? 0.1 : w, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    else
                    {
                        objStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + Convert.ToString(hyp, CultureInfo.InvariantCulture) + "," + Convert.ToString(hyp, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        objStr.Append("<Rect pos=\"" + Convert.ToString(incRate * count, CultureInfo.InvariantCulture) + "," + Convert.ToString(incRate * count, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(w < 0.1 ? 0.1 : w, CultureInfo.InvariantCulture) + "," + Convert.ToString(w < 0.1 ? 0.1 : w, CultureInfo.InvariantCulture) + "\"/>\r\n");
                    }
                }
                objStr.Append("</Shape>\r\n");
                // This id has an underscore after the prefix, unlike boxMask, and the tag itself
                // carries the centre position and the 45-degree turn.
                objStr.Append("<Mask id=\"maskingShapeId_" + layer + "_" + MaskId + "\" placepoint=\"center\" pos=\"" + midx + "," + midy + "\" angle=\"45\" >\r\n");
                // Same alpha rule as boxMask: at frame 0 the clip is visible for exits and hidden
                // for entrances, and later frames are at 100.
                if (count == 0)
                {
                    if (isExit)
                        objStr.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2),CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");
                    else
                        objStr.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"0\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");
                }
                else
                    objStr.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2),CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" alpha=\"100\"  />\r\n");
                objStr.Append("</Mask>\r\n");
                if (count == NumberofFrames)
                    objStr.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    objStr.Append("</frame>\r\n");
            }
            // Same merge into annimatedFrames as boxMask: appended after a line break if the frame
            // already has text, added otherwise.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] += ("\r\n" + objStr.ToString());
            else
                annimatedFrames.Add(startFrame, objStr.ToString());
            objStr.Remove(0, objStr.Length);

            if (System.IO.File.Exists(soundPath))
                objStr.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            // Final state at endFrame: the masked clip is removed and the clip is placed again at
            // alpha 0 for an exit or 100 for an entrance.
            if (isExit)
                objStr.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
            else
                objStr.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />");
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] += ("\r\n" + objStr.ToString());
            else
                annimatedFrames.Add(endFrame, objStr.ToString());
            objStr.Remove(0, objStr.Length);
        }

        #endregion

        #region WheelEffect
        /// <summary>
        /// Works out the wheel spoke type and the per-frame rotation step, then hands off to
        /// wheelMask with the clip's box, rotation and sound.
        /// </summary>
        private static void
            CreateMMLForWheelEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref System.Collections.Hashtable annimatedFrames, ExtraTags extraTags)
        {

            AfterEffect aft = tempAnim.afterEffectObject;
            string soundPath = "";
            if (aft.soundEffectName.Length > 0)
                soundPath = aft.soundEffectName.ToString();
            PositionObjects posObjects = tempAnim.positionForModifiedClip;

            double x = (double)posObjects.left;
            double y = (double)posObjects.top;
            double w = (double)posObjects.width;
            double h = (double)posObjects.height;
            double rotation = tempAnim.rotation;
            // A zero frame count is divided as 1 below, so the whole turn lands in a single step.
            int frames = endFrame - startFrame;
            string type = "";
            double angleDiff = 0.0;
            AfterEffectParameters AfterEffectsObj = tempAnim.GetAfterEffectParamsValue;
            double wheelParam = AfterEffectsObj.amount;
            // Convert.ToInt32 rounds to the nearest integer with halves going to even, so 2.5
            // selects case 2. Each case divides the full circle by the spoke count and spreads it
            // over the frames: four spokes over 30 frames gives 3 degrees per frame. Any value
            // other than 1, 2, 3, 4 or 8 leaves type empty and angleDiff 0.
            switch (Convert.ToInt32(wheelParam))
            {
                case (1):
                    type = "one";
                    angleDiff = (double)360 / (frames == 0 ? 1 : frames);
                    break;
                case (2):
                    type = "two";
                    angleDiff = (double)180 / (frames == 0 ? 1 : frames);
                    break;
                case (3):
                    type = "three";
                    angleDiff = (double)120 / (frames == 0 ? 1 : frames);
                    break;
                case (4):
                    type = "four";
                    angleDiff = (double)90 / (frames == 0 ? 1 : frames);
                    break;
                case (8):
                    type = "eight";
                    angleDiff = (double)45 / (frames == 0 ? 1 : frames);
                    break;
            }
            wheelMask(layer, startFrame, endFrame, x, y, w, h, type, angleDiff, rotation, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }
        #endregion
 
    }
}
