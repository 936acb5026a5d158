using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Globalization;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;

namespace WelteVan.CM.Rebuild.Flash
{
    /// <summary>
    /// Summary description for animationsMML.
    /// </summary>
    partial class animationsMML
    {
        #region MML Methods

        /// <summary>
        /// This function will create string which will import effect on the object.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame from where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="endX">
        /// Destination X position.
        /// </param>
        /// <param name="endY">
        /// Destination Y position.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame array.
        /// </param>
        static void brushOnLineMML(int layer, int startFrame, int endFrame, double startX, double startY, double endX, double endY, double angle, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // Draws a black line of width 2 from (startX, startY) that grows along X, one shape
            // per frame, for endFrame - startFrame + 1 frames. If endFrame is below startFrame no
            // frame is written, but MaskId is still advanced.
            StringBuilder sb = new StringBuilder();
            int totalFrame = endFrame - startFrame;

            // Zero frames divide by 1, so the effect still writes its single frame, which has zero
            // length. The step is rounded to 4 places, so the last frame can miss endX slightly.
            // Going from 0 to 10 over 3 frames gives a step of 3.3333 and ends at 9.9999.
            double stepX = Math.Round(((endX - startX) / ((totalFrame == 0) ? 1 : totalFrame)), 4);

            // MaskId is bumped once per call, so successive calls on the same layer draw at
            // different depths (layer + MaskId + 10000).
            MaskId++;
            for (int i = 0; i <= totalFrame; i++)
            {
                // The first frame has nothing to remove yet. Each later frame removes the previous
                // line at the same depth before drawing the longer one.
                if (i != 0)
                    sb.Append("<Remove depth=\"" + (layer + MaskId + 10000) + "\"/>");
                sb.Append("<Shape depth=\"" + (layer + MaskId + 10000) + "\" alpha=\"100\" angle=\"" + angle + "\" >");
                sb.Append("<LineStyle width=\"" + 2 + "\" color=\"000000\" />");
                sb.Append("<MoveTo pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + ", " + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" />");
                // endX is reused as the current tip, so the destination passed in is read only
                // through stepX. At i = 0 the line has zero length. Y stays at endY throughout;
                // only X moves.
                endX = startX + (stepX * i); //Changes made for the Defect 347539 on 7/7/2008
                sb.Append("<LineTo pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + ", " + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\" />");
                sb.Append("</Shape>");
                // Markup already in this frame gets the new text appended directly, with no "\r\n"
                // separator, unlike the other effects here. A null entry means the frame has no
                // key yet. Add is used only then, since Hashtable.Add throws on an existing key.
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + sb.ToString();
                else
                    annimatedFrames.Add(startFrame, sb.ToString());
                startFrame++;
                sb.Remove(0, sb.Length);
            }

        }

        #region Flashbulb-Defect ID : 335923

        /// <summary>
        /// This function will create string for flash bulb animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number on slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation is starting.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation is getting end.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of annimated Frames array.
        /// </param>
        static void CreateMMLForFlashBulbEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            // This is the clip's centre: left 100 with width 50 gives 125. It matches placePoint
            // "center" below.
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double randomAngle = tempAnim.rotation;
            string placePoint = "center";
            flashBulbMML(layer, startFrame, endFrame, startX, startY, placePoint, randomAngle, ref annimatedFrames, extraTags);     
        }
        /// <summary>
        /// This function will create string for flash bulb animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="placePoint">
        /// PlacePoint for the animation.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation. 
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        static void flashBulbMML(int layer, int startFrame, int endFrame, double startX, double startY, string placePoint, double angle, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // Flash bulb: over the first half the clip widens while alpha falls, then both step
            // back. The second loop writes one Place per frame from startFrame on.
            StringBuilder sb = new StringBuilder();
            ArrayList totalFrame = new ArrayList();
            int totalFrames = endFrame - startFrame;
            double reduceScale = Math.Round(.4 / ((totalFrames == 0) ? 1 : totalFrames),4);
            double onProperties = Math.Round(160.0 / ((totalFrames == 0) ? 1 : totalFrames),4);
            double reduceScale2 = 0.0;
            double onProperties2 = 0.0;
            int j;
            // The bound is inclusive, so n frames of duration give n + 1 entries, from startFrame
            // through endFrame.
            for (j = 0; j <= totalFrames; j++)
            {
                // totalFrames / 2 is integer division, so with 10 frames the rising half is j =
                // 0..4. With 0 or 1 frames this branch never runs, and the first frame falls back
                // from 0.0. Scale is then clamped up to 1.0 and alpha starts at 160.
                if (j < totalFrames / 2)
                {
                    reduceScale2 = 1.0 + (reduceScale * j);
                    onProperties2 = 100.0 - (onProperties * j);
                }
                else
                {
                    // Past the midpoint each frame steps back from the previous frame's values, so
                    // frames must be built in order. The value carried forward is the one clamped
                    // below, so once scale reaches 1.0 it stays there. With 10 frames the steps
                    // are 0.04 and 16. j = 0..4 give scale 1.0 to 1.16 and alpha 100 to 36. j =
                    // 5..8 return to about scale 1.0 and alpha 100. j = 9 and 10 keep scale at 1.0
                    // while alpha goes on to 116 and 132.
                    reduceScale2 = reduceScale2 - reduceScale;
                    onProperties2 = onProperties2 + onProperties;
                }

                sb.Append(" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("alpha=\"" + Convert.ToString(onProperties2, CultureInfo.InvariantCulture) + "\" ");
                // The clamp runs after alpha is written but before scale. The next frame subtracts
                // from the clamped value, so the written scale never drops below 1.0.
                if (reduceScale2 < 1.0)
                    reduceScale2 = 1.0;
                // Only the horizontal scale changes; the vertical scale stays at 1.
                sb.Append("scale=\"" + Convert.ToString(reduceScale2, CultureInfo.InvariantCulture) + "," + 1 + "\" ");
                sb.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                totalFrame.Add(sb.ToString());
                sb.Remove(0, sb.Length);
            }

            for (j = 0; j < totalFrame.Count; j++)
            {
                // Each frame removes the clip at this layer and places it again with that frame's
                // attributes, keeping depth equal to layer. The stored attribute strings begin and
                // end with a space, so they fit between placepoint and depth.
                sb.Append("<Remove depth=\"" + layer + "\" />" +
                    "<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" +
                    totalFrame[j].ToString() + "depth=\"" + layer + "\" />");
                // annimatedFrames maps a frame number to the markup gathered for that frame.
                // Several effects can land on the same frame, so new text is appended after "\r\n"
                // rather than replacing it.
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                else
                    annimatedFrames.Add(startFrame, sb.ToString());
                startFrame++;
                sb.Remove(0, sb.Length);
            }

            totalFrame = null;
            sb = null;
        }

        #endregion

        #region Lighten-Defect ID 339575

        /// <summary>
        /// This function will create string for lighten animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        static void CreateMMLForLightenEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double randomAngle = tempAnim.rotation;

            string placePoint = "center";
            lightenMML(layer, startFrame, endFrame, startX, startY, placePoint, randomAngle, ref annimatedFrames, extraTags);     
        }

        #region colorcode--ID-335926
        
        /// <summary>
        /// This function will create string for lighten animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide,
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="placePoint"> 
        /// PlacePoint for the object.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frames.
        /// </param>
        static void lightenMML(int layer, int startFrame, int endFrame, double startX, double startY, string placePoint, double angle, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // Over n frames brightness rises from 0 to 60 while alpha falls from 100 to 80. With 4
            // frames the steps are 15 and 5, so j = 2 gives brightness 30 and alpha 90.
            StringBuilder sb = new StringBuilder();
            ArrayList totalFrame = new ArrayList();
            int totalFrames = endFrame - startFrame;
            double stepBrightness = Math.Round(60.0 / ((totalFrames == 0) ? 1 : totalFrames),4);
            double stepAlpha = Math.Round(20.0 / ((totalFrames == 0) ? 1 : totalFrames),4);

            int j;
            for (j = 0; j <= totalFrames; j++)
            {
                sb.Append(" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("alpha=\"" + Convert.ToString(100 - (stepAlpha * j), CultureInfo.InvariantCulture) + "\" ");
                sb.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("brightness=\"" + Convert.ToString(stepBrightness * j, CultureInfo.InvariantCulture) + "\" ");
                totalFrame.Add(sb.ToString());
                sb.Remove(0, sb.Length);
            }

            for (j = 0; j < totalFrame.Count; j++)
            {
                sb.Append("<Remove depth=\"" + layer + "\" />" +
                    "<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + totalFrame[j].ToString() +
                     "depth=\"" + layer + "\" />");
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                else
                    annimatedFrames.Add(startFrame, sb.ToString());
                startFrame++;
                sb.Remove(0, sb.Length);
            }

            totalFrame = null;
            sb = null;
        }

        #endregion

        #endregion

        #region Darken-Defect ID 339575

        /// <summary>
        /// This function will create string for Darken animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        static void CreateMMLForDarkenEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double randomAngle = tempAnim.rotation;

            string placePoint = "center";
            darkenMML(layer, startFrame, endFrame, startX, startY, placePoint, randomAngle,ref annimatedFrames, extraTags);
   
        }

        #region Defect_ID-337552

        /// <summary>
        /// This function will create string for Darken animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="placePoint"> 
        /// PlacePoint for the object.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frames.
        /// </param>
        static void darkenMML(int layer, int startFrame, int endFrame, double startX, double startY, string placePoint, double angle, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // Alpha stays at 100 while tint rises from 0 to 50 and brightness falls from 0 to -50.
            // Steps are rounded to 4 places, so 3 frames give 16.6667 and a last value of 50.0001.
            StringBuilder sb = new StringBuilder();
            ArrayList totalFrame = new ArrayList();
            int totalFrames = endFrame - startFrame;
            double getTint = Math.Round(50.0 / ((totalFrames == 0) ? 1 : totalFrames),4);
            double stepBrightness = Math.Round(50.0 / ((totalFrames == 0) ? 1 : totalFrames),4);

            int j;
            for (j = 0; j <= totalFrames; j++)
            {
                sb.Append(" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("alpha=\"" + 100 + "\" ");
                sb.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("tint=\"" + Convert.ToString(getTint * j, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("brightness=\"" + (-(stepBrightness * j)) + "\" ");
                totalFrame.Add(sb.ToString());
                sb.Remove(0, sb.Length);
            }

            for (j = 0; j < totalFrame.Count; j++)
            {
                sb.Append("<Remove depth=\"" + layer + "\" />" +
                    "<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + totalFrame[j].ToString() +
                    "depth=\"" + layer + "\" />");
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                else
                    annimatedFrames.Add(startFrame, sb.ToString());
                startFrame++;
                sb.Remove(0, sb.Length);
            }

            totalFrame = null;
            sb = null;
        }
        #endregion
        #endregion

        #region Complementary Effect for Color Code random-Defect ID--335926

        /// <summary>
        /// This function will create string for the complementary animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        static void CreateMMLForComplementaryEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double randomAngle = tempAnim.rotation;

            string placePoint = "center";
            string typeObject = tempAnim.animationOnObject;
            complementaryMML(layer, startFrame, endFrame, startX, startY, placePoint, randomAngle, typeObject, ref annimatedFrames, clipInfo, extraTags);
            
        }

        #region Color Code 
        
        /// <summary>
        /// This function will create string for random color animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="placePoint">
        /// PlacePoint for the animation.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="typeObject">
        /// Type of object; Text,Image or shape.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of annimated Frame.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        static void complementaryMML(int layer, int startFrame, int endFrame, double startX, double startY, string placePoint, double angle, string typeObject, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            // Text and other objects take different paths. Text gets whole recoloured clip
            // definitions on selected frames. Other objects get one Place per frame, with
            // background and tint set from the colour placeholder.
            StringBuilder sb = new StringBuilder();
            ArrayList totalFrame = new ArrayList();
            int totalFrames = endFrame - startFrame;
            int j;
            int stepForText = totalFrames / 2;
            double stepFillColor = Math.Round(60.0 / ((totalFrames == 0) ? 1 : totalFrames), 4);
            double tintColor = 0;
            string colorPatcher = "";
            for (j = 0; j <= totalFrames; j++)
            {
                if (typeObject == "Text")
                {
                    if (j == 0)
                    {
                        // clipInfo must hold an entry under clipName + "Clip_" + layer. A missing
                        // key returns null, and ToString then throws. The colour placeholder is
                        // passed exactly as written; nothing in this method resolves it.
                        colorPatcher = regexForEmphasis(clipInfo[clipName + "Clip_" + layer].ToString(),
                           "color=\"{Random.NewColor}\"", "color");

                        sb.Append("<Remove depth=\"" + layer + "\" />" +
                       colorPatcher);

                        if (annimatedFrames[startFrame] != null)
                            annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" +
                                sb.ToString();
                        else
                            annimatedFrames.Add(startFrame, sb.ToString());
                        sb.Remove(0, sb.Length);
                    }
                    else
                    {
                        // After the first frame, text is recoloured only on frames whose index
                        // divides stepForText, which is half the frame count rounded down. j = 1
                        // always matches. When stepForText is 0 (0 or 1 frames), every frame
                        // matches because 0 % j is 0. With 12 frames stepForText is 6, so
                        // recolours happen at j = 0, 1, 2, 3 and 6.
                        if (stepForText % j == 0)
                        {

                            if (colorPatcher.Length > 0)
                            {
                                colorPatcher = "";
                                colorPatcher = regexForEmphasis(clipInfo[clipName + "Clip_" + layer].ToString(),
                                  "color=\"{Random.NewColor}\"", "color");
                            }
                            else
                                colorPatcher = regexForEmphasis(clipInfo[clipName + "Clip_" + layer].ToString(),
                                 "color=\"{Random.NewColor}\"", "color");

                            sb.Append("<Remove depth=\"" + layer + "\" />" +
                            colorPatcher);

                            if (annimatedFrames[startFrame] != null)
                                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" +
                                    sb.ToString();
                            else
                                annimatedFrames.Add(startFrame, sb.ToString());
                            sb.Remove(0, sb.Length);
                        }

                    }

                    // startFrame advances on every text frame, written or not, so each recolour
                    // lands on its own frame offset.
                    startFrame++;
                }
                else
                {
                    // Tint rises from 0 toward 60. With 4 frames the step is 15, so j = 2 gives
                    // 30.
                    tintColor = stepFillColor * j;
                    sb.Append(" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" ");
                    sb.Append("alpha=\"" + 100 + "\" ");
                    sb.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                    sb.Append("background=\"{Random.NewColor}\" ");
                    sb.Append("tint=\"#{Random.NewColor}:" + Convert.ToString(tintColor, CultureInfo.InvariantCulture) + "\" ");
                    totalFrame.Add(sb.ToString());
                    sb.Remove(0, sb.Length);
                }
            }
            // For text, the first loop has already written and advanced startFrame, and totalFrame
            // is still empty. For other objects startFrame still holds its original value here, so
            // the collected frames start at the effect's first frame.
            if (typeObject != "Text")
            {
                for (j = 0; j < totalFrame.Count; j++)
                {
                    sb.Append("<Remove depth=\"" + layer + "\" />" +
                        "<Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + totalFrame[j].ToString() +
                         "depth=\"" + layer + "\" />");
                    if (annimatedFrames[startFrame] != null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                    else
                        annimatedFrames.Add(startFrame, sb.ToString());
                    startFrame++;
                    sb.Remove(0, sb.Length);
                }
            }
            totalFrame = null;
            sb = null;
        }
        #endregion
        #endregion

        #region color-Defect ID 335926

        /// <summary>
        /// This function will create string for colorBlend Animation Effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frames.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        static void CreateMMLForColorBlendEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            bool isText = false;
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double width = positionForClip.width;
            double height = positionForClip.height;
            double angle = tempAnim.rotation;
            string placePoint = "center";
            AfterEffectParameters tempAnim1 = tempAnim.GetAfterEffectParamsValue;

            if (tempAnim.animationOnObject == "Text")
                isText = true;

            colorBlendMML(layer, startFrame, endFrame, startX, startY, width, height, placePoint,
                       angle, ExtraFunctions.GetHexaDecimal(tempAnim1.afterColor), ref annimatedFrames, clipInfo, isText, extraTags);
        }

        #region Color Code
        
        /// <summary>
        /// This function will create string for color blend animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="width">
        /// Width of object
        /// </param>
        /// <param name="height">
        /// Height of object.
        /// </param>
        /// <param name="placePoint">
        /// PlacePoint for the animation.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="color">
        /// Color value.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of annimated Frame.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        /// <param name="isTextAnim">
        /// Flag to Determine whether animation is in text or other Object (Image or Shape).
        /// </param>
        static void colorBlendMML(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, string color, ref Hashtable annimatedFrames, Hashtable clipInfo, bool isTextAnim, ExtraTags extraTags)
        {
            // totalFrame is a double and step is not rounded, so the loop bound and brightness are
            // worked out in floating point. With 4 frames the step is 25.
            StringBuilder sb = new StringBuilder();
            double totalFrame = endFrame - startFrame;
            double step = 100 / ((totalFrame == 0) ? 1 : totalFrame);

            string colorPatcher = "";
            // For text, the recoloured definition under the new id ClipCB_layer is written to the
            // first frame before the loop. That puts it ahead of the first Place that refers to
            // that id.
            if (isTextAnim)
            {
                colorPatcher = regexForEmphasis(clipInfo[clipName + "Clip_" + layer].ToString(),
                   "color=\"#" + color + "\"", "color");

                colorPatcher = regexForEmphasis(colorPatcher, "id=\"ClipCB_" + layer + "\"", "mcID");
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + colorPatcher;
                else
                    annimatedFrames.Add(startFrame, colorPatcher);
                colorPatcher = "";
            }

            for (int j = 0; j <= totalFrame; j++)
            {
                if (isTextAnim)
                {
                    // Brightness runs from -100 on the first frame to 0 on the last. With 4 frames
                    // it is -100, -75, -50, -25, 0.
                    sb.Append("<Remove depth=\"" + layer + "\" />" +
                          "<Place id=\"ClipCB_" + layer + "\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" placePoint=\"" + placePoint +
                           "\" brightness=\"" + Convert.ToString(-(100.0 - (step * j)), CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" />\r\n");

                    if (annimatedFrames[startFrame] != null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                    else
                        annimatedFrames.Add(startFrame, sb.ToString());
                }
                else
                {
                    // Non-text objects instead get a rectangle at 0,0 the size of the clip, filled
                    // with the target colour, whose alpha rises from 0 to 100. The fragment ends
                    // with the closing MovieClip tag. Every frame it is handed to regexForEmphasis
                    // in "MC" mode against the clip's stored definition.
                    sb.Append("\r\n\t<Shape alpha=\"" + (step * j) + "\">");
                    sb.Append("\r\n\t\t<FillColor color=\"#" + color + "\" />");
                    sb.Append("\r\n\t\t<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
                    sb.Append("\r\n\t</Shape>" + "\r\n" + "</MovieClip>");

                    colorPatcher = regexForEmphasis(clipInfo[clipName + "Clip_" + layer].ToString(),
                      sb.ToString(), "MC");
                    if (annimatedFrames[startFrame] != null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + "<Remove depth=\"" + layer + "\" />" + colorPatcher;
                    else
                        annimatedFrames.Add(startFrame, "<Remove depth=\"" + layer + "\" />" + colorPatcher);


                }
                startFrame++;
                sb.Remove(0, sb.Length);
            }
            if (sb != null)
                sb = null;
        }

        #endregion
        #endregion

        #region new effect-Shimmer

        /// <summary>
        /// This function will create string for Shimmer animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        static void CreateMMLForShimmerEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;

            // The top-left corner is paired with placePoint "left", unlike the centred position
            // the other effects use.
            double startX = positionForClip.left;
            double startY = positionForClip.top;
            double width = positionForClip.width;
            double height = positionForClip.height;
            double angle = tempAnim.rotation;
        
            string placePoint = "left";
            Shimmer(layer, startFrame, endFrame, startX, startY, width, height, placePoint,
                      angle, ref annimatedFrames, extraTags);
            
        }

        #region Defect:372616

        /// <summary>
        /// This function will create string for Shimmer animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="width">
        /// Width of object.
        /// </param>
        /// <param name="height">
        /// Height of object.
        /// </param>
        /// <param name="placePoint"> 
        /// PlacePoint for the object.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frames.
        /// </param>
        static void Shimmer(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            StringBuilder sb = new StringBuilder();
            ArrayList totalFrame = new ArrayList();
            double totalFrames = endFrame - startFrame;

            // Unlike the other effects there is no guard for zero frames. With equal start and end
            // frames 8.0 / 0 is infinite. The only frame is then also the last one, which always
            // writes angle 0, so the infinite value is never written.
            double stepAngle = -Math.Round((8.0 / totalFrames), 4);

            int j;
            for (j = 0; j <= totalFrames; j++)
            {
                // The first ceil(n / 2) frames tilt by stepAngle each, and the rest tilt back by
                // the same amount. With 4 frames and a starting rotation a, the step is -2. So j =
                // 0..3 give a-2, a-4, a-2 and a, and j = 4 writes 0.
                if (j < Math.Ceiling(totalFrames / 2.0))
                    angle += stepAngle;
                else
                    angle -= stepAngle;


                sb.Append("pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("alpha=\"" + 100 + "\" ");
                // The last frame writes angle 0, not the starting rotation, so the clip always
                // ends unrotated.
                if (j != totalFrames)
                    sb.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                else
                    sb.Append("angle=\"" + 0 + "\" ");
                // Here placePoint travels inside each frame's attribute string, not in the Place
                // prefix as in the other effects.
                sb.Append("placePoint=\"" + placePoint + "\" ");
                totalFrame.Add(sb.ToString());
                sb.Remove(0, sb.Length);
            }

            for (j = 0; j < totalFrame.Count; j++)
            {
                sb.Append("<Remove depth=\"" + layer + "\" />" +
                   "<Place id=\"" + clipName + "Clip_" + layer + "\" " + totalFrame[j].ToString() +
                    " depth=\"" + layer + "\" />");
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                else
                    annimatedFrames.Add(startFrame, sb.ToString());
                startFrame++;
                sb.Remove(0, sb.Length);
            }

            totalFrame.Clear();
            sb = null;
            totalFrame = null;
        }

        #endregion

        #endregion

        #region "new effect-Teeter"

        /// <summary>
        /// This function will create string for Teeter animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        static void CreateMMLForTeeterEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            String hepler = "";
            // Teeter reuses Shimmer. It passes the clip's centre and placePoint "center", which is
            // the only difference from CreateMMLForShimmerEffect.
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double width = positionForClip.width;
            double height = positionForClip.height;
            string placePoint = "center";
            double angle = tempAnim.rotation;
            hepler = clipInfo[clipName + "Clip_" + layer].ToString();
            Shimmer(layer, startFrame, endFrame, startX, startY, width, height, placePoint,
                     angle, ref annimatedFrames, extraTags);

        }

        #endregion

        #region FillColor Change Defect
        /// <summary>
        /// This function will create string for change fill color animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        static void CreateMMLForChangeFillColorEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {


            PositionObjects positionForClip = tempAnim.PositionForClip;
            bool isText = false;
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double width = positionForClip.width;
            double height = positionForClip.height;
            double angle = tempAnim.rotation;
            string placePoint = "center";
            AfterEffectParameters tempAnim1 = tempAnim.GetAfterEffectParamsValue;
            if (tempAnim.animationOnObject == "Text")
                isText = true;

            changeFillColorMML(layer, startFrame, endFrame, startX, startY, width, height, placePoint,
                       angle, ExtraFunctions.GetHexaDecimal(tempAnim1.afterColor), ref annimatedFrames, clipInfo, isText, extraTags);
        }
        #endregion End of Change for FillColor Change defect

        #region VerticalHighLighting
        /// <summary>
        /// This function will create string for vertical highlight animation effect.
        /// </summary>
        /// <param name="tempAnim">
        /// Reference Animation Object.
        /// </param>
        /// <param name="layer">
        /// Layer number of layeting slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of animated frame.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        static void CreateMMLForVerticalHighLightEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            PositionObjects positionForClip = tempAnim.PositionForClip;
            double startX = positionForClip.left + (positionForClip.width / 2);
            double startY = positionForClip.top + (positionForClip.height / 2);
            double width = positionForClip.width;
            double height = positionForClip.height;
            double angle = tempAnim.rotation;
            string placePoint = "center";
            AfterEffectParameters tempAnim1 = tempAnim.GetAfterEffectParamsValue;

            verticalHighLightMML(layer, startFrame, endFrame, startX, startY, width, height, placePoint,
                       angle, ExtraFunctions.GetHexaDecimal(tempAnim1.afterColor), ref annimatedFrames, clipInfo, extraTags);

        }

        /// <summary>
        /// This function will create string for vertical highlight animation effect.
        /// </summary>
        /// <param name="layer">
        /// Layer number of slide.
        /// </param>
        /// <param name="startFrame">
        /// Frame where animation will be started on object.
        /// </param>
        /// <param name="endFrame">
        /// Frame where animation will be ended on object.
        /// </param>
        /// <param name="startX">
        /// Source X position.
        /// </param>
        /// <param name="startY">
        /// Source Y position.
        /// </param>
        /// <param name="width">
        /// Width of object.
        /// </param>
        /// <param name="height">
        /// Height of object.
        /// </param>
        /// <param name="placePoint">
        /// PlacePoint for the animation.
        /// </param>
        /// <param name="angle">
        /// Angle of rotation.
        /// </param>
        /// <param name="color">
        /// Color value.
        /// </param>
        /// <param name="annimatedFrames">
        /// Reference of annimated Frame.
        /// </param>
        /// <param name="clipInfo">
        /// Reference of clip data.
        /// </param>
        static void verticalHighLightMML(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, string color, ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
        {
            // Builds a copy of the clip with a colour-filled rectangle of its size added. Each
            // frame then replaces the placed clip with that copy, scaled vertically from 0 up to
            // about 1 while width stays 1.
            StringBuilder sb = new StringBuilder();
            double totalFrame = endFrame - startFrame;
            // The step is rounded to 4 places, so 3 frames give 0.3333 and the last frame scales
            // to 0.9999, not 1.
            double stepScale = Math.Round(1.0 / ((totalFrame == 0) ? 1 : totalFrame), 4);
            string colorPatcher;

            // The shape's depth is "Shape_" + layer, distinct from the numeric layer depth used
            // for the clip itself.
            sb.Append("<Remove depth=\"Shape_" + layer + "\" />" +
                "<Shape alpha=\"" + 100 + "\" depth=\"Shape_" + layer + "\" >");
            sb.Append("<FillColor color=\"" + color + "\" />");
            sb.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
            sb.Append("</Shape></MovieClip>");

            // clipInfo must hold an entry under clipName + "Clip_" + layer, or ToString throws on
            // the null lookup.
            colorPatcher = regexForEmphasis(clipInfo[clipName + "Clip_" + layer].ToString(),
                sb.ToString(), "MC");
            colorPatcher = regexForEmphasis(colorPatcher, "id=\"ClipVH_" + layer + "\"", "mcID");
            // The modified definition, renamed to ClipVH_layer, is written to the first frame
            // ahead of the loop's first Place that targets that id.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + "<Remove depth=\"" + layer + "\" />" + colorPatcher;
            else
                annimatedFrames.Add(startFrame, "<Remove depth=\"" + layer + "\" />" + colorPatcher);
            sb.Remove(0, sb.Length);

            for (int j = 0; j <= totalFrame; j++)
            {
                sb.Append("<Remove depth=\"" + layer + "\" />" +
                    "<Place id=\"ClipVH_" + layer + "\" placepoint=\"" + placePoint + "\" scale=\"" + 1 + "," +
                    Convert.ToString(stepScale * j, CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" />");
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + sb.ToString();
                else
                    annimatedFrames.Add(startFrame, sb.ToString());
                startFrame++;
                sb.Remove(0, sb.Length);
            }
            if (sb != null)
                sb = null;
        }
        #endregion End of Change for VerticalHighLighting defect
        #endregion




    }
}
