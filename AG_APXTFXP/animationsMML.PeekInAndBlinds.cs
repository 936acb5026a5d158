/*
 * Generates MML markup for peek-in, blinds and box clip animations and merges it into a Hashtable
 * keyed by frame number. peekIn and blindMask each build a MovieClip covering startFrame to
 * endFrame, whose frames show the clip through a Mask and end with a stop script, then write a
 * static final placement of the clip at endFrame. When a frame key already holds markup, new text
 * is appended after a CRLF, so several effects can share a frame. The blind and box entry points
 * read position, rotation, sound and direction from an AnimationProperties object, normalise the
 * direction, and pass the values on to blindMask or boxMask. Tag ids are built from the
 * class-level clipName and the shared static MaskId counter.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;

namespace WelteVan.CM.Rebuild.Flash
{
    partial class animationsMML
    {
        /// <summary>
        /// Slides the clip along one axis behind a fixed rectangular mask, so only the part inside
        /// the mask rectangle is visible while it moves. The clip moves changePos units per frame,
        /// starting at endX/endY for exits and at startX/startY otherwise. Three entries are
        /// written: the mask shape at startFrame - 1, the animated MovieClip at startFrame, and the
        /// final static placement at endFrame.
        /// </summary>
        private static void peekIn(int layer, int startFrame, int endFrame, double startX, double startY, double endX, double endY, double width, double height, double changePos, string direction, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            StringBuilder sb = new StringBuilder();
            // A span of zero still yields one MovieClip frame, because the loop below runs while m
            // <= totalFrames.
            double totalFrames = endFrame - startFrame;
            int MainFrame = startFrame;
            // MaskId is incremented once per call, so every frame of this clip refers to the same
            // mask shape.
            MaskId++;
            // The mask is always positioned at endX/endY, for both entrances and exits.
            sb.Append("<Shape depth=\"shape_" + layer + "\" id=\"maskingShapeId" + layer + "_" + MaskId + "\" pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\" flags=\"mask\">");
            sb.Append("<FillColor color=\"0xF00000\"/>");
            // The height is padded by 10 units; the width is not padded.
            sb.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height + 10, CultureInfo.InvariantCulture) + "\"/>");
            sb.Append("</Shape>");
            // The mask shape goes one frame ahead of the clip that refers to it by id. If
            // startFrame - 1 already has markup, the shape is appended after a CRLF; otherwise a
            // new key is added.
            if (annimatedFrames[(startFrame - 1)] != null)
                annimatedFrames[(startFrame - 1)] = annimatedFrames[(startFrame - 1)] + "\r\n" + sb.ToString();
            else
                annimatedFrames.Add((startFrame - 1), sb.ToString());
            // The builder is emptied so the MovieClip markup starts fresh and the shape is not
            // written again into the startFrame entry.
            sb.Remove(0, sb.Length);
            // Example: startFrame 10, endFrame 14 and changePos 5 with startX 100 give m = 0..4.
            // An entrance moving horizontally is placed at x = 100, 105, 110, 115 and 120 across
            // the five frames.
            for (int m = 0; m <= totalFrames; m++)
            {
                if (m == 0)
                {
                    // Only the first frame removes what was at this depth and opens the MovieClip;
                    // the last iteration closes it.
                    sb.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                }
                sb.Append("<frame>\r\n");
                // The sound streams from the first frame only, and only if the file exists on disk
                // at generation time.
                if (((m == 0) && (File.Exists(soundPath))))
                    sb.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");
                // From the second frame on, the previous frame's content is cleared before the
                // mask and clip are placed again.
                if (m != 0)
                    sb.Append("<Remove />\r\n");
                // The Mask wraps the Place below, so the clip is shown only through the shape with
                // the matching id.
                sb.Append("<Mask id=\"maskingShapeId" + layer + "_" + MaskId + "\" placepoint=\"center\" pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\">\r\n");
                // Exits start from the end coordinates and entrances from the start coordinates.
                // In both cases the offset grows by changePos each frame, so the sign of changePos
                // sets the direction of travel.
                if (isExit)
                {
                    // Only "h", ignoring case and surrounding spaces, moves along x; any other
                    // value, including an empty string, moves along y.
                    if (direction.ToLower().Trim() == "h")
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(endX + ((changePos * m)), CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                    else
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY + ((changePos * m)), CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                }
                else
                {
                    if (direction.ToLower().Trim() == "h")
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(startX + ((changePos * m)), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                    else
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + ((changePos * m)), CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                }
                sb.Append("</Mask>\r\n");
                // m equals totalFrames only on the last pass, which stops playback and closes both
                // the frame and the MovieClip.
                if (m == totalFrames)
                    sb.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    sb.Append("</frame>\r\n");
            }
            // MainFrame still holds startFrame; the whole MovieClip is stored under that frame
            // key.
            if (annimatedFrames[(MainFrame)] != null)
                annimatedFrames[(MainFrame)] = annimatedFrames[(MainFrame)] + "\r\n" + sb.ToString();
            else
                annimatedFrames.Add(MainFrame, sb.ToString());
            sb.Remove(0, sb.Length);
            // A stop-type audio tag ends the streamed sound at endFrame, again only if the file
            // exists.
            if (File.Exists(soundPath))
                sb.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            // Replaces the MovieClip with a plain placement at the last animated position, so the
            // clip stays put after the animation. Exits are placed at alpha 0 and entrances at
            // alpha 100.
            if (isExit)
            {
                if (direction.ToLower().Trim() == "h")
                    sb.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(endX + ((changePos * totalFrames)), CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" alpha=\"0\" />\r\n");
                else
                    sb.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY + ((changePos * totalFrames)), CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" alpha=\"0\" />\r\n");
            }
            else
            {
                if (direction.ToLower().Trim() == "h")
                    sb.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(startX + ((changePos * totalFrames)), CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" alpha=\"100\" />\r\n");
                else
                    sb.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + ((changePos * totalFrames)), CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" alpha=\"100\" />\r\n");
            }
            // The final placement is merged into endFrame in the same way as the other entries,
            // appended after a CRLF if the key is already present.
            if (annimatedFrames[(endFrame)] != null)
                annimatedFrames[(endFrame)] = annimatedFrames[(endFrame)] + "\r\n" + sb.ToString();
            else
                annimatedFrames.Add(endFrame, sb.ToString());
            sb.Remove(0, sb.Length);
            sb = null;
        }



        /// <summary>
        /// Prepares the values for a blinds animation and hands them to blindMask. Position and
        /// size come from positionForModifiedClip, rotation from tempAnim.rotation, and the
        /// direction from animationType2000 when it is set, otherwise from the after-effect
        /// parameters.
        /// </summary>
        private static void CreateMMLForBlindEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animationType2000, ExtraTags extraTags)
        {
            AfterEffect tempAfter = tempAnim.afterEffectObject as AfterEffect;
            String soundPath = "";
            // soundPath stays empty when there is no sound name, and blindMask then emits no audio
            // tags unless File.Exists reports a file for it.
            if (tempAfter.soundEffectName.Length > 0)
                soundPath = tempAfter.soundEffectName.ToString();
            PositionObjects tempPos = tempAnim.positionForModifiedClip as PositionObjects;
            double startX = tempPos.left;
            double startY = tempPos.top;
            double width = tempPos.width;
            double height = tempPos.height;
            double angle = tempAnim.rotation;      // Get the rotation value of the clip.
            string direction = "";
            // When animationType2000 is set, only "ppEffectBlindsVertical" counts as vertical;
            // every other non-empty value is treated as horizontal.
            if (animationType2000.Length > 0)
            {
                switch (animationType2000) { 
                    case "ppEffectBlindsVertical": direction = "msoAnimDirectionVertical";
                        break;
                    default:direction = "msoAnimDirectionHorizontal";
                        break;}
            }
            else
            {
                // Without animationType2000, the direction string comes directly from the
                // after-effect parameters.
                AfterEffectParameters tempAfterEffectParameter = tempAnim.GetAfterEffectParamsValue as AfterEffectParameters;
                direction = tempAfterEffectParameter.direction;
            }
            // The names are swapped on purpose: vertical blinds become type "horizontal", which
            // blindMask draws as strips placed side by side along x, each a full-height bar. Any
            // value other than msoAnimDirectionVertical becomes "vertical", meaning strips stacked
            // along y.
            switch (direction)
            {
                case "msoAnimDirectionVertical":
                    direction = "horizontal";
                    break;
                default:
                    direction = "vertical";
                    break;
            }
            // The clip's isExit flag decides whether the strips shrink (exit) or grow (entrance).
            blindMask(layer, startFrame, endFrame, startX, startY, width, height, direction, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// This method is used to create the MML for blind effect of AfterEffect in normal render.
        /// </summary>
        /// <param name="layer">Layer no</param>
        /// <param name="startFrame">Starting frame no</param>
        /// <param name="endFrame">Ending frame no</param>
        /// <param name="startX">left position of the clip</param>
        /// <param name="startY">top position of the clip</param>
        /// <param name="width">Width of the clip</param>
        /// <param name="height">Height of the clip</param>
        /// <param name="type">type of blind effect</param>
        /// <param name="angle">Rotation value</param>
        /// <param name="isExit">Boolean value to check the animation is entrance or exit effect.</param>
        /// <param name="annimatedFrames">HashTable value to contains all the animation MML frame for each frames</param>
        /// <param name="soundPath">Sound path of the audio file</param>
        private static void blindMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            // Builds a six-strip mask whose strips change size each frame to reveal or hide the
            // clip. The strips are spaced valeur apart and each frame gets a new mask shape. The
            // MovieClip goes to startFrame and the final placement to endFrame.
            StringBuilder sb = new StringBuilder();
            double valeur, length, variable;
            // length is the size along the axis the strips are laid out on, padded by 22 units.
            if (type.ToLower() == "horizontal")
                length = width + 22;
            else
                length = height + 22;
            // valeur is both the spacing between strip origins and a strip's full size. Example:
            // width 200 gives length 222 and valeur 37.
            valeur = length / 6;
            // variable is the size each strip gains or loses per frame, rounded to two decimals.
            // With valeur 37 over 10 frames it is 3.7, so an entrance strip grows 0, 3.7, 7.4 …
            // 37.
            variable = Math.Round((valeur / (endFrame - startFrame)), 2);
            double tempheight;
            int Totalframes = endFrame - startFrame;
            // The loop runs Totalframes + 1 times, so both the starting size and the final size
            // get a frame of their own.
            for (int m = 0; m <= Totalframes; m++)
            {
                // Incremented on every frame, so each frame defines and masks with its own
                // uniquely named shape.
                MaskId++;
                if (m == 0)
                {
                    sb.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                }
                sb.Append("<frame>\r\n");
                if (((m == 0) && (File.Exists(soundPath))))
                    sb.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                if (m != 0)
                    sb.Append("<Remove />\r\n");




                // The shape id uses "maskingShapeId_" with an underscore after the prefix, unlike
                // peekIn, so the two effects' ids differ in form.
                sb.Append("<Shape id=\"maskingShapeId_" + layer + "_" + MaskId + "\" flags=\"mask\" >\r\n");
                sb.Append("<FillColor color=\"0xF00000\"/>\r\n");
                // Exactly six strips are drawn, matching the division of length by 6 above.
                for (int move = 0; move < 6; move++)
                {
                    if (type.ToLower() == "horizontal")
                        if (isExit)
                        {
                            // An exit strip shrinks from valeur toward zero; in the example, frame
                            // 10 gives 37 - 3.7 × 10 = 0.
                            tempheight = valeur - variable * m;
                            // A computed size of exactly zero is replaced with 0.1, so no strip is
                            // written with zero size. The rounding of variable can leave a small
                            // non-zero remainder instead, which is kept as is.
                            if (tempheight == 0)
                            {
                                tempheight = 0.1;
                            }
                            sb.Append("<Rect pos=\"" + Convert.ToString(startX + move * valeur, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(tempheight, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // For an entrance the strip size is variable × m; it is 0 on the first
                            // frame, so 0.1 is used there instead. Strips span the full clip
                            // height.
                            sb.Append("<Rect pos=\"" + Convert.ToString(startX + move * valeur, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(variable * m == 0 ? 0.1 : (variable * m), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                    else if (isExit)
                    {
                        tempheight = valeur - variable * m;
                        if (tempheight == 0)
                        {
                            tempheight = 0.1;
                        }
                        // Stacked strips are width + 6 wide, so the horizontal padding here is 6
                        // while the spacing uses the 22-unit padding.
                        sb.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + move * valeur, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width + 6, CultureInfo.InvariantCulture) + "," + Convert.ToString(tempheight, CultureInfo.InvariantCulture) + "\" />\r\n");
                    }
                    else
                    {
                        sb.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + move * valeur, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width + 6, CultureInfo.InvariantCulture) + "," + Convert.ToString(variable * m == 0 ? 0.1 : (variable * m), CultureInfo.InvariantCulture) + "\" />\r\n");
                    }
                }
                sb.Append("</Shape>\r\n");

                // The Mask refers to the shape defined just above in the same frame.
                sb.Append("<Mask id=\"maskingShapeId_" + layer + "_" + MaskId + "\" >\r\n");

                // The clip is always placed by its centre. On the first frame an exit shows at
                // alpha 100 and an entrance at alpha 0, both without an angle. The last frame
                // reverses this (exit 0, entrance 100, entrance with angle), and middle frames
                // show the clip at alpha 100 with its rotation.
                if (m == 0)
                    if (isExit)
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"100\" placepoint=\"center\" />\r\n");
                    else
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"0\" placepoint=\"center\" />\r\n");


                else if (m == Totalframes)
                    if (isExit)
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"0\" placepoint=\"center\" />\r\n");
                    else
                        sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"100\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");


                else if (isExit)
                    sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"100\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");
                else
                    sb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" alpha=\"100\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");


                sb.Append("</Mask>\r\n");

                // Only the final iteration adds the stop script and closes the MovieClip.
                if (m == Totalframes)
                    sb.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    sb.Append("</frame>\r\n");

            }
            // The whole MovieClip is stored under startFrame itself; unlike peekIn, nothing is
            // written to startFrame - 1, because each frame defines its own mask shape.
            if (annimatedFrames[(startFrame)] != null)
                annimatedFrames[(startFrame)] = annimatedFrames[(startFrame)] + "\r\n" + sb.ToString();
            else
                annimatedFrames.Add(startFrame, sb.ToString());
            sb.Remove(0, sb.Length);

            // Stops the streamed sound at endFrame when the file exists.
            if (File.Exists(soundPath))
                sb.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            // The MovieClip is replaced by a static, rotated placement at the clip's centre,
            // hidden for exits and visible for entrances.
            if (isExit)
                sb.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
            else
                sb.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />");


            // The final placement is merged into the endFrame entry, appended after a CRLF if one
            // exists.
            if (annimatedFrames[(endFrame)] != null)
                annimatedFrames[(endFrame)] = annimatedFrames[(endFrame)] + "\r\n" + sb.ToString();
            else
                annimatedFrames.Add(endFrame, sb.ToString());
            sb.Remove(0, sb.Length);
            sb = null;
        }


        /// <summary>
        /// This method is used to create the MML for box effect of AfterEffect in normal render.
        /// </summary>
        /// <param name="layer">Layer no</param>
        /// <param name="startFrame">Starting frame no</param>
        /// <param name="endFrame">Ending frame no</param>
        /// <param name="annimatedFrames">HashTable value to contains all the animation MML frame for each frames</param>
        private static void CreateMMLForBoxEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {
            AfterEffect tempAfter = tempAnim.afterEffectObject as AfterEffect;
            String soundPath = "";
            if (tempAfter.soundEffectName.Length > 0)
                soundPath = tempAfter.soundEffectName.ToString();
            PositionObjects tempPos = tempAnim.positionForModifiedClip as PositionObjects;
            double startX = tempPos.left;
            double startY = tempPos.top;
            double width = tempPos.width;
            double height = tempPos.height;
            double angle = tempAnim.rotation;      // Get the rotation value of the clip.
            string direction = "";

            // Unlike the blinds entry point, a non-empty animation2000 is used as the direction
            // string without conversion and is then mapped below.
            if (animation2000.Length > 0)
                direction = animation2000;
            else
            {
                AfterEffectParameters tempAfterEffectParameter = tempAnim.GetAfterEffectParamsValue as AfterEffectParameters;
                direction = tempAfterEffectParameter.direction;
            }
            // Both the direction names and the ppEffectBox names map to "in" or "out". Any other
            // value is passed on unchanged because there is no default case.
            switch (direction)
            {
                case "msoAnimDirectionIn":
                    direction = "in";
                    break;
                case "msoAnimDirectionOut":
                    direction = "out";
                    break;
                case "ppEffectBoxIn":
                    direction = "in";
                    break;
                case "ppEffectBoxOut":
                    direction = "out";
                    break;
            }
            // Hands the same position, rotation, exit flag, sound path and frame table to boxMask.
            boxMask(layer, startFrame, endFrame, startX, startY, width, height, direction, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }


    }

}
