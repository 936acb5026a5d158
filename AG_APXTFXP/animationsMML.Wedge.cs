/*
 * Builds the animation markup for wedge and split effects and stores the text in a hashtable keyed
 * by frame number. For a wedge, the clip's bounding box, rotation and sound are read from the
 * animation properties and passed to wedgeMask. wedgeMask writes a masked movie clip at the start
 * frame and a final static placement at the end frame. If the table already holds markup for those
 * frames, the new text is appended rather than replacing it. For a split, the code only works out
 * a direction token, from either a legacy effect name or the effect parameters, and passes it with
 * the same geometry to splitMask.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelteVan.CM.Rebuild.Flash;
using System.Drawing;
using WelteVan.CM.Rebuild;
using System.Linq;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        #region Creating MML with animation

        /// <summary>
        /// Converts the stored position and rotation to doubles. The sound path stays empty when no
        /// sound effect is named.
        /// </summary>
        private static void CreateMMLForWedgeEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref System.Collections.Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect animeObj = (AfterEffect)tempAnim.afterEffectObject;
            string soundpath = "";
            if (animeObj.soundEffectName.Length > 0) soundpath = animeObj.soundEffectName.ToString();

            PositionObjects pos = tempAnim.positionForModifiedClip;
            double left = (double)pos.left;
            double top = (double)pos.top;
            double  width = (double)pos.width;
            double height = (double)pos.height;
            //Fix for bug: 26037	Image rotated in flash animation 
            double angle = (double)tempAnim.rotation;
            wedgeMask(layer, startFrame, endFrame, left, top, width, height, angle, tempAnim.isExit, ref  annimatedFrames, soundpath, extraTags);
        }

        /// <summary>
        /// The reveal is drawn as two circular slices centred on the box. Their edges start
        /// together at 270 degrees and sweep apart by the same step each frame until they reach 90
        /// and 450, which together cover the whole circle. An entry grows the slices from nothing
        /// to full, and an exit starts full and shrinks them. The radius is the box diagonal, twice
        /// the distance from the centre to any corner, so the full circle covers the clip at any
        /// rotation about its centre.
        /// </summary>
        private static void wedgeMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, double angle, bool isExit, ref System.Collections.Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            StringBuilder annimationMML = new StringBuilder();
            double noOfAnimframes = endFrame - startFrame;
            int startframeNo = startFrame;
            double hypotenuse = Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2));
            double startSliceX = Math.Round(startX + width / 2, 2);
            double startSliceY = Math.Round(startY + height / 2, 2);
            double widthScale = Math.Round(width / 2, 2);
            double heightScale = Math.Round(height / 2, 2);

            // This is the angle each slice gains per frame, chosen so each side sweeps 180 degrees
            // in total. For example, startFrame 10 and endFrame 14 give 4 steps and a step of 45,
            // so entry frame i=2 draws slices 270–360 and 270–180. A zero-length animation uses a
            // step of 180 to avoid dividing by zero.
            double incrAngle = 180 / (noOfAnimframes == 0 ? 1 : noOfAnimframes);

            // The inclusive bound yields noOfAnimframes + 1 frames, five in the example. The last
            // frame, i == noOfAnimframes, reaches the full sweep and closes the clip.
            for (int i = 0; i <= noOfAnimframes; i++)
            {
                // The counter is raised on every frame, so each mask shape id, built from the
                // layer and MaskId, differs from those of earlier frames and earlier calls.
                MaskId += 1;
                if (i == 0)
                {
                    // Only the first frame clears the layer depth and opens the MovieClip, which
                    // stays open until the final iteration closes it.
                    annimationMML.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                }
                annimationMML.Append("<frame>\r\n");
                // Sound starts streaming with the first frame, and only when the file exists on
                // disk.
                if (i == 0 && System.IO.File.Exists(soundPath) == true) annimationMML.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                if (i != 0) annimationMML.Append("<Remove />\r\n");
                annimationMML.Append("<Shape id=\"maskingShapeId_" + layer + "_" + MaskId + "\" flags=\"mask\">");
                annimationMML.Append("<FillColor color=\"0xF00000\"/>");
                if (isExit == true)
                {
                    // For an exit, the slices run from 270 + step*i up to 450 and from 270 -
                    // step*i to 90. The visible wedge therefore shrinks from the full circle
                    // toward nothing as i grows.
                    annimationMML.Append("<Slice center=\"" + Convert.ToString(startSliceX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startSliceY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 + incrAngle * i, CultureInfo.InvariantCulture) + "\" endAngle=\"" + 450 + "\" />");
                    annimationMML.Append("<Slice center=\"" + Convert.ToString(startSliceX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startSliceY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 - incrAngle * i, CultureInfo.InvariantCulture) + "\" endAngle=\"" + (90) + "\" />");
                }
                else
                {
                    // For an entry, the slices run from 270 to 270 + step*i and from 270 to 270 -
                    // step*i. They widen evenly from a zero-width wedge at i = 0.
                    annimationMML.Append("<Slice center=\"" + Convert.ToString(startSliceX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startSliceY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + (270) + "\" endAngle=\"" + Convert.ToString(270 + incrAngle * i, CultureInfo.InvariantCulture) + "\" />");
                    annimationMML.Append("<Slice center=\"" + Convert.ToString(startSliceX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startSliceY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(hypotenuse, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + (270) + "\" endAngle=\"" + Convert.ToString(270 - incrAngle * i, CultureInfo.InvariantCulture) + "\" />");
                }

                annimationMML.Append("</Shape>");

                annimationMML.Append("<Mask id=\"maskingShapeId_" + layer + "_" + MaskId + "\">");
                // The clip is placed under the mask at the box centre with its rotation, so only
                // the part inside the current slices shows.
                annimationMML.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />");
                annimationMML.Append("</Mask>");
                if (i == noOfAnimframes)
                {
                    // The final frame stops playback, so the clip holds its last mask state, and
                    // closes the MovieClip.
                    annimationMML.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                }
                else
                {
                    annimationMML.Append("</frame>\r\n");
                }

            }
            // Other effects may already have markup at this frame, and appending after a line
            // break keeps both. The null check stops Hashtable.Add from throwing on a duplicate
            // key.
            if (annimatedFrames[startframeNo] != null)
            {
                annimatedFrames[startframeNo] = annimatedFrames[startframeNo] + "\r\n" + annimationMML.ToString();
            }
            else
            {
                annimatedFrames.Add(startframeNo, annimationMML.ToString());
            }
            // The builder is emptied and reused for the markup placed at the end frame.
            annimationMML.Remove(0, annimationMML.Length);

            // The streamed sound is stopped at the end frame, again only when the file exists.
            if (File.Exists(soundPath) == true) annimationMML.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            // After the animation, the masked clip at this depth is replaced by a plain placement
            // at the same centre and angle. It is invisible (alpha 0) after an exit and fully
            // visible after an entry.
            if (isExit == true)
            {
                annimationMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
            }
            else
            {
                annimationMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />");
            }

            // This uses the same merge as at the start frame. When startFrame equals endFrame,
            // this markup is appended after the clip written above.
            if (annimatedFrames[endFrame] != null)
            {
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + annimationMML.ToString();
            }
            else
            {
                annimatedFrames.Add(endFrame, annimationMML.ToString());
            }
            annimationMML.Remove(0, annimationMML.Length);
            annimationMML = null;
        }

        /// <summary>
        /// To Create the MML (XML file) file for Split effect
        /// </summary>
        private static void CreateMMLForSplitEffect(AnimationProperties tempAnim,
             int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {
            // Sound, geometry and rotation are read the same way as for the wedge effect.
            AfterEffect animeObj = (AfterEffect)tempAnim.afterEffectObject;
            string soundpath = "";
            if (animeObj.soundEffectName.Length > 0) soundpath = animeObj.soundEffectName.ToString();
            PositionObjects pos = tempAnim.positionForModifiedClip;
            double left = (double)pos.left;
            double top = (double)pos.top;
            double width = (double)pos.width;
            double height = (double)pos.height;
            //Fix for bug: 26037	Image rotated in flash animation 
            double angle = (double)tempAnim.rotation;
            int framecount = endFrame - startFrame;
            string direction = "";
            // A non-empty legacy effect name decides the direction, and a name outside the four
            // cases leaves it empty.
            if (animation2000.Length > 0)
            {
                switch (animation2000)
                {

                    case "ppEffectSplitHorizontalIn":
                        direction = "msoAnimDirectionHorizontalIn";
                        break;
                    case "ppEffectSplitHorizontalOut":
                        direction = "msoAnimDirectionHorizontalOut";
                        break;
                    case "ppEffectSplitVerticalIn":
                        direction = "msoAnimDirectionVerticalIn";
                        break;
                    case "ppEffectSplitVerticalOut":
                        direction = "msoAnimDirectionVerticalOut";
                        break;

                }
            }
            else
            {
                // Without a legacy name, the direction comes from the effect parameters instead.
                AfterEffectParameters afterEffectParameters = (AfterEffectParameters)tempAnim.GetAfterEffectParamsValue;
                direction = afterEffectParameters.direction;

            }

            // Both naming schemes map to one lowercase token, and a value that matches no case
            // passes through unchanged.
            switch (direction)
            {
                case "msoAnimDirectionHorizontalIn": direction = "horizontalin"; break;
                case "msoAnimDirectionHorizontalOut": direction = "horizontalout"; break;
                case "msoAnimDirectionVerticalIn": direction = "verticalin"; break;
                case "msoAnimDirectionVerticalOut": direction = "verticalout"; break;

                case "ppEffectSplitHorizontalIn": direction = "horizontalin"; break;
                case "ppEffectSplitHorizontalOut": direction = "horizontalout"; break;
                case "ppEffectSplitVerticalIn": direction = "verticalin"; break;
                case "ppEffectSplitVerticalOut": direction = "verticalout"; break;
            }

            // The resolved token, the box, the rotation and the exit flag go to splitMask, which
            // writes into the same frame table.
            splitMask(layer, startFrame, endFrame, left, top, width, height, direction, angle,tempAnim.isExit ,ref annimatedFrames, soundpath, extraTags);
        }
        #endregion

    }



}
