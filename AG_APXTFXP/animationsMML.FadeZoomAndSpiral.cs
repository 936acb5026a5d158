/*
 * Builds MML markup for fade, zoom and spiral effects on a slide clip, and prepares the inputs for
 * a swivel effect. Each effect method first computes one attribute string per frame (pos, alpha,
 * scale, angle) into the shared static effectClipMML list. It then wraps those strings in a
 * MovieClip block of frame elements and stores it at startFrame in annimatedFrames. A closing
 * Place that holds the final state is stored at endFrame, or at endFrame+1 for the spiral. The
 * CreateMMLFor wrappers read position, rotation and sound from AnimationProperties, turn the
 * top-left corner into a center point, replace an endFrame of 0 with 20, and hand off.
 * effectClipMML is static and is reset and nulled on every call, so calls must not overlap.
 */
#region Using directives

using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

#endregion

namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        // Added Fade Animation
        private static void fadeMML(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {

            // effectClipMML is a static list shared by every effect method here; it is replaced at
            // the start of each call and set to null at the end, so it holds only this call's
            // per-frame attribute strings.
            effectClipMML = new ArrayList();
            StringBuilder effectClipMMLObject = new StringBuilder();
            int frames = endFrame - startFrame;
            // A zero-length span is widened to one step so the loop below still emits two frames
            // (0 and 1) and unitAlpha becomes 100 instead of a division by zero.
            if (frames == 0) frames = 1; //to avoid divide by zero in alpha calculation
            // Alpha step per frame on a 0 to 100 scale, rounded to 4 decimals; for example 20
            // frames gives 5.0, and 3 frames gives 33.3333.
            double unitAlpha = System.Math.Round(100.0 / ((frames == 0) ? 1 : frames), 4);
            double alpha = 0.0;

            // The loop is inclusive, so it produces frames + 1 entries; a 20-frame span yields 21
            // attribute strings, one for the starting state and one for each step.
            for (int frameNo = 0; frameNo <= frames; frameNo++)
            {

                // Exit fade runs from 100 down; with 20 frames, frameNo 5 gives 100 - 5*5 = 75.
                // The last frame is forced to 0 so the clip ends invisible regardless of rounding,
                // and a clip lying wholly outside the slide bounds gets alpha 0 on every frame.
                if (isExit)
                {
                    if (((startX + width) < 0.0) || (startX > slideWidth)) alpha = 0.0;
                    else if (((startY + height) < 0.0) || (startY > slideHeight)) alpha = 0.0;
                    else if (frameNo == frames) alpha = 0.0;
                    else alpha = 100.0 - (unitAlpha * frameNo);
                }
                else
                {
                    // Entry fade rises by unitAlpha per frame, so the last value is
                    // unitAlpha*frames; with 3 frames that is 99.9999 rather than 100. This test
                    // uses startX and startY alone, so any clip whose left or top edge is off the
                    // slide stays at alpha 0.
                    if ((startX < 0.0) || (startX > slideWidth)) alpha = 0.0;
                    else if ((startY < 0.0) || (startY > slideHeight)) alpha = 0.0;
                    else alpha = unitAlpha * frameNo;
                }

                // The attribute string starts with a space and ends with a trailing space because
                // the Place element below concatenates it directly after the placepoint quote and
                // before depth. InvariantCulture keeps the decimal point as '.' in every locale.
                effectClipMMLObject.Append(" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + ","+Convert.ToString(startY, CultureInfo.InvariantCulture)+"\"");
                effectClipMMLObject.Append(" alpha=\"" + Convert.ToString(alpha, CultureInfo.InvariantCulture) + "\"");
                effectClipMMLObject.Append(" angle=\"" + Convert.ToString(angle,CultureInfo.InvariantCulture) + "\" ");
                // The builder's text is copied into the list and the builder is then cleared so
                // the same instance can be reused for the next frame.
                effectClipMML.Add(effectClipMMLObject.ToString());
                
                effectClipMMLObject.Remove(0, effectClipMMLObject.Length);
            }

            // Second pass: the first entry opens the block with a Remove and a MovieClip at the
            // layer depth, every entry becomes one frame element, and the last entry closes the
            // block.
            for (int frameCnt = 0; frameCnt < effectClipMML.Count; frameCnt++)
            {
                if (frameCnt == 0)
                {
                    effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                }

                effectClipMMLObject.Append("<frame>\r\n");

                // The sound starts as a stream only in the first frame; an empty soundPath makes
                // File.Exists return false, so no Audio tag is written.
                if (frameCnt == 0 && System.IO.File.Exists(soundPath))
                    effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

                // From the second frame on, a bare Remove is written before the layer's
                // Remove/Place pair.
                if (frameCnt != 0) effectClipMMLObject.Append("<Remove />\r\n");
                // The placed symbol id is clipName + "Clip_" + layer, so the clip must already be
                // defined under that name.
                effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[frameCnt].ToString() + "depth=\"" + layer + "\" />");

                // The last frame gets a stop script so the nested MovieClip plays once instead of
                // looping, then the frame and MovieClip are closed.
                if (frameCnt == effectClipMML.Count - 1)
                    effectClipMMLObject.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    effectClipMMLObject.Append("</frame>\r\n");
            }


            // Hashtable's indexer returns null for a missing key. An existing entry is extended
            // with CRLF so several effects can share one start frame, and Add is used only when
            // the key is absent, since Add throws on a duplicate key.
            if (annimatedFrames[startFrame] != null) annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(startFrame, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);

            // At endFrame the stream sound is stopped and the clip is placed on the outer timeline
            // with the last computed attributes, so it keeps its final fade state after the nested
            // clip ends.
            if (System.IO.File.Exists(soundPath))
                effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + layer + "\" />");

            // Same merge rule as at startFrame; when endFrame equals startFrame, both pieces end
            // up concatenated under that one key.
            if (annimatedFrames[endFrame] != null) annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(endFrame, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);

            // The shared list is released so the next effect call starts from a fresh list.
            if (effectClipMML != null)
                effectClipMML = null;

            if (effectClipMMLObject != null)
                effectClipMMLObject = null;
        }

        //Function:- For Zoom Effect
        private static void CreateMMLForZoomEffect(AnimationProperties tempAnim, int layer,
                                                    int startFrame, int endFrame,
                                                    ref Hashtable annimatedFrames, string effectType, ExtraTags extraTags)
        {
            // soundPath stays empty unless the after-effect names a sound, and the generator then
            // writes no Audio tags.
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
            {
                soundPath = afterEffect.soundEffectName.ToString();
            }

            // Zoom works from positionForModifiedClip, while the spiral wrapper reads
            // PositionForClip.
            PositionObjects tempPosition = tempAnim.positionForModifiedClip;

            // Converts the top-left corner into the clip's center, because the zoom places the
            // clip with placepoint center; for example, Left 100 and Width 200 give 200.
            double left = 1.0 * tempPosition.Left + ((1.0 * tempPosition.Width) / 2.0);
            double top = 1.0 * tempPosition.Top + ((1.0 * tempPosition.Height) / 2.0);

            double width = 1.0*( tempPosition.Width);
            double height = 1.0*(tempPosition.Height);

            double angle = 1.0 * tempAnim.Rotation;

            string placePoint = "center";

            // An endFrame of 0 is replaced by the absolute frame 20 before the span is computed.
            if (endFrame == 0) endFrame = 20;

            CreateZoomEffect(tempAnim, layer, startFrame, endFrame, left, top, width, height, placePoint, ref annimatedFrames, effectType, angle, soundPath, extraTags);
        }

        private static void CreateZoomEffect(AnimationProperties tempAnim, int layer,
            int startFrame, int endFrame, 
            double left, double top, double width, double height, 
            string placePoint, 
            ref Hashtable annimatedFrames, string effectType, 
            double angle, string soundPath, ExtraTags extraTags)
        {
            // A non-empty effectType takes precedence as the direction; otherwise the direction
            // comes from the animation's after-effect parameters.
            string direction = "";

            if (effectType.Length > 0 && effectType != null) direction = effectType;
            else
            {
                AfterEffectParameters afterEffectParams = tempAnim.GetAfterEffectParamsValue;
                direction = afterEffectParams.Direction;
            }

            // Each direction chooses a stage reference point, a start scale (the end scale is
            // always 1.0) and a motion type. Only the "center" and "bottom" types move the clip,
            // and every call passes alphaVal 0. A direction that matches no branch produces no
            // output at all.
            if (direction == "msoAnimDirectionIn" || direction=="ppEffectZoomIn")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth, slideHeight, tempAnim.isExit ? 4.0 : 0.0, 1.0, "IN", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionInSlightly" || direction == "ppEffectZoomInSlightly")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth, slideHeight, tempAnim.isExit ? 1.4 : 0.4, 1.0, "out", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionOutCenter" || direction=="ppEffectZoomCenter")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth / 2, slideHeight / 2, 0.0, 1.0, "center", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionInCenter" || direction=="ppEffectZoomCenter")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth / 2, slideHeight / 2, 0.0, 1.0, "center", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionOutSlightly" || direction=="ppEffectZoomOutSlightly")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth / 2, slideHeight / 2, tempAnim.isExit ? 0.6 : 1.4, 1.0, "out", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionOutBottom" || direction=="ppEffectZoomBottom")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth, slideHeight, 4.0, 1.0, "bottom", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionInBottom" || direction=="ppEffectZoomBottom")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth, slideHeight, 4.0, 1.0, "bottom", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }
            else if (direction == "msoAnimDirectionOut" || direction=="ppEffectZoomOut")
            { zoomMML(layer, startFrame, endFrame, left, top, width, height, slideWidth, slideHeight, tempAnim.isExit ? 0.0 : 4.0, 1.0, tempAnim.isExit ? "OUT" : "OUT", tempAnim.isExit, ref annimatedFrames, angle, 0, soundPath, extraTags); }

        }


        private static void zoomMML(int layer,
                                        int startFrame, int endFrame,
                                        double centerX, double centerY,
                                        double width, double height,
                                        double stageWC, double stageHC,
                                        double startScale,
                                        double endScale,
                                        String type, bool isExit,
                                        ref Hashtable annimatedFrames,
                                        double angle, double alphaVal, string soundPath, ExtraTags extraTags)
        {
            effectClipMML = new ArrayList();
            StringBuilder effectClipMMLObject = new StringBuilder();

            // Unlike the fade, the span is used as given here.
            int frames = endFrame - startFrame;
            double unitScale = 0.0, posScalePart = 0.0, posScalePartY = 0.0, endPosX = 0.0, endPosY = 0.0, scale = 0.0;
            double posX = 0.0, posY = 0.0, alpha = 0.0; 

            // Scale step per frame; a start of 0 and an end of 1 over 20 frames gives 0.05.
            unitScale = Math.Round((endScale - startScale) / frames, 4);
            // With alphaVal 0, as every caller here passes, unitAlpha is 0, and alpha is driven by
            // the fixed values in the branches below.
            double unitAlpha = System.Math.Round(alphaVal / ((frames == 0)? 1 : frames), 2);
            
            // Lower-casing and trimming makes "IN", "out" and "OUT" all fall to the default case,
            // which keeps the clip in place.
            String trimType = type.ToLower().Trim();
            switch (trimType)
            {
                // Target point is the stage reference plus half the clip size, reached in equal
                // steps. For example, with stageWC 480, width 200 and centerX 200 over 20 frames,
                // endPosX is 580 and the step is 19.
                case ("center"):
                    {
                        endPosX = stageWC + (width / 2.0);
                        endPosY = stageHC + (height / 2.0);
                        posScalePart = Math.Round((endPosX - centerX) / ((frames == 0) ? 1 : frames), 2);
                        posScalePartY = Math.Round((endPosY - centerY) / ((frames == 0) ? 1 : frames), 2);
                        break;
                    }
                // For bottom, the callers pass the full slide size, so endPosX is the slide's
                // horizontal middle and endPosY lies half a clip height below the bottom edge.
                case ("bottom"):
                    {
                        endPosX = stageWC / 2.0;
                        endPosY = stageHC + (height / 2.0);
                        posScalePart = Math.Round((endPosX - centerX) / ((frames == 0) ? 1 : frames), 2);
                        posScalePartY = Math.Round((endPosY - centerY) / ((frames == 0) ? 1 : frames), 2);
                        break;
                    }
                // No target point: the clip stays at its own center and only scales.
                default:
                    {
                        endPosX = centerX;
                        endPosY = centerY;
                    }
                    break;
            }
            int frameNo = 0;

            for (frameNo = 0; frameNo <= frames; frameNo++)
            {

                // Exit runs the scale from endScale toward startScale. For exit "In", unitScale
                // over 20 frames is (1-4)/20 = -0.15, so the scale is 1 + 0.15*n and reaches 4 at
                // the last frame. The center and bottom types also move from the clip's center
                // toward the target point.
                if (isExit)
                {
                    switch (trimType)
                    {
                        case ("center"):
                            scale = endScale - (unitScale * frameNo);
                            posX = centerX + (posScalePart * frameNo);
                            posY = centerY + (posScalePartY * frameNo);
                            break;
                        case ("bottom"):
                            scale = endScale - (unitScale * frameNo);
                            posX = centerX + (posScalePart * frameNo);
                            posY = centerY + (posScalePartY * frameNo);
                            break;
                        default:
                            scale = (endScale) - (unitScale * frameNo);
                            posX = centerX;
                            posY = centerY;
                            break;
                    }

                    // Exit alpha follows the same rule as the fade: 0 when the clip is off the
                    // slide or on the last frame, otherwise 100 minus the step.
                    if (((centerX + width) < 0.0) || (centerX > slideWidth)) alpha = 0.0;
                    else if (((centerY+height) < 0.0) || (centerY > slideHeight)) alpha = 0.0;
                    else if (frameNo == frames) alpha = 0.0;
                    else alpha = 100.0 - (unitAlpha * frameNo);
                }
                else
                {
                    // Entry runs the scale from startScale up to endScale and moves the clip from
                    // the target point back to its center; rounding the step to 2 decimals can
                    // leave the last position slightly off centerX.
                    switch (trimType)
                    {
                        case ("center"):
                            scale = startScale + (unitScale * frameNo);
                            posX = endPosX - (posScalePart * frameNo);
                            posY = endPosY - (posScalePartY * frameNo);
                            break;
                        case ("bottom"):
                            scale = startScale + (unitScale * frameNo);
                            posX = endPosX - (posScalePart * frameNo);
                            posY = endPosY - (posScalePartY * frameNo);
                            break;
                        default:
                            scale = startScale + (unitScale * frameNo);
                            posX = centerX;
                            posY = centerY;
                            break;
                    }

                    // Because alphaVal is 0, an entry zoom is fully opaque on every frame, unless
                    // the clip's center lies outside the slide.
                    if ((centerX < 0.0) || (centerX > slideWidth)) alpha = 0.0;
                    else if ((centerY < 0.0) || (centerY > slideHeight)) alpha = 0.0;
                    else if (alphaVal == 0) alpha = 100.0;
                    else alpha = unitAlpha * frameNo;
                }

                // No leading space is written here, because the Place element below already ends
                // its placepoint attribute with a space; the trailing space separates this string
                // from depth.
                effectClipMMLObject.Append("pos=\"" + Convert.ToString(posX, CultureInfo.InvariantCulture));
                effectClipMMLObject.Append("," + Convert.ToString(posY, CultureInfo.InvariantCulture) + "\" ");
                // A computed scale of exactly 0 is written as 0.01; for example, entry "In" at
                // frame 0 has startScale 0.
                effectClipMMLObject.Append("scale=\"" + Convert.ToString((scale == 0.0) ? 0.01 : scale,CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("alpha=\"" + Convert.ToString(alpha, CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                effectClipMML.Add(effectClipMMLObject.ToString());
                
                effectClipMMLObject.Remove(0, effectClipMMLObject.Length);
            }

            for (int frameCnt = 0; frameCnt < effectClipMML.Count; frameCnt++)
            {
                if (frameCnt == 0)
                {
                    effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                }

                effectClipMMLObject.Append("<frame>\r\n");
                
                if (frameCnt == 0 && System.IO.File.Exists(soundPath))
                    effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

                if (frameCnt != 0) effectClipMMLObject.Append("<Remove />\r\n");
                // The placepoint is always center here, which matches the center coordinates
                // computed by the wrapper.
                effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" " + effectClipMML[frameCnt].ToString() + "depth=\"" + layer + "\" />");
                
                if (frameCnt == effectClipMML.Count - 1)
                    effectClipMMLObject.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    effectClipMMLObject.Append("</frame>\r\n");
            }

            if (annimatedFrames[startFrame] != null) annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(startFrame, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);
            
            // Stops the stream sound and holds the last computed scale, position and alpha at
            // endFrame on the outer timeline.
            if (System.IO.File.Exists(soundPath))
                effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" " + effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + layer + "\" />");

            if (annimatedFrames[endFrame] != null) annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(endFrame, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);

            if (effectClipMML != null)
                    effectClipMML = null;

            if (effectClipMMLObject != null)
                effectClipMMLObject = null;
        }

        //Function:- For Spiral Effect
        private static void CreateMMLForSpiralEffect(AnimationProperties tempAnim, int layer,
                                                    int startFrame, int endFrame,
                                                    ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
            {
                soundPath = afterEffect.soundEffectName.ToString();
            }

            // Spiral uses PositionForClip rather than the modified position used by zoom and
            // swivel.
            PositionObjects tempPosition = tempAnim.PositionForClip;

            double left = 1.0 * tempPosition.Left + ((1.0 * tempPosition.Width) / 2.0);
            double top = 1.0 * tempPosition.Top + ((1.0 * tempPosition.Height) / 2.0);

            double width = 1.0 * (tempPosition.Width);
            double height = 1.0 * (tempPosition.Height);
            double angle = 1.0 * tempAnim.Rotation;
            string placePoint = "center";
            if (endFrame == 0) endFrame = 20;

            // The clip center serves as the ellipse center and also as xLength, and yLength is 540
            // minus the center's y, so the spiral's size depends on where the clip sits.
            SpiralMML(layer, startFrame, endFrame, left, top, left, (540.0 - top), width, height, placePoint, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }


        /// <summary>
        /// Invokes Spiral XML
        /// </summary>
        /// <param name="centerEllipseX">Coordinate of X axis wrt stage</param>
        /// <param name="centerEllipseY">Coordinate of Y axis wrt stage</param>
        /// <param name="xLength">x coordinate after last frame</param>
        /// <param name="yLength">y coordinate after last frame</param>
        /// <param name="height">height after last frame</param>
        /// <returns>None</returns>
        private static void SpiralMML(int layer,
                                        int startFrame, int endFrame,
                                        double centerEllipseX, double centerEllipseY, double xLength, double yLength,
                                        double width, double height, string placePoint, double angle,
                                        bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            
            effectClipMML = new ArrayList();
            StringBuilder effectClipMMLObject = new StringBuilder();

            int frames = endFrame - startFrame;
            double posX = 0.0, posY = 0.0, scale = 0.0;
            double unitAngle=0.0, uniXLength=0.0, uniYLength=0.0;
            double alpha = 0.0, changeScale = 0.0, unitAlpha = 0.0;

            // The total sweep is 450 degrees, split evenly; 20 frames gives 22.5 degrees per
            // frame.
            unitAngle = System.Math.Round(450.0 / ((frames == 0) ? 1 : frames), 4);
            // The radius steps cover 1.25 times xLength and 1.2 times yLength over the span; for
            // example, xLength 200 over 20 frames gives 12.5 per frame.
            uniXLength = System.Math.Round(((xLength + xLength / 4) / ((frames == 0) ? 1 : frames)), 4);
            uniYLength = System.Math.Round(((yLength + yLength / 5) / ((frames == 0) ? 1 : frames)), 4);
            unitAlpha = System.Math.Round(100.0 / ((frames == 0) ? 1 : frames), 4);
            // Scale step such that the scale moves by a total of 1 over the span; 20 frames gives
            // 0.05.
            changeScale = System.Math.Round(1.0 / ((frames == 0) ? 1 : frames), 4);

            // The loop starts at 1, so it yields exactly frames entries and no frame-0 state.
            for (int frameNo=1; frameNo <= frames; frameNo++)
            {
                
                if (isExit)
                {
                    // Exit spiral: the radius grows as uniXLength*n while the angle falls from 450
                    // toward 0. On the last frame the cosine is 1 and the sine is 0, so posX =
                    // centerX - 1.25*xLength and posY = centerY. The scale shrinks from 1 toward
                    // 0.
                    posX = centerEllipseX - (uniXLength * frameNo) * Math.Cos(ExtraFunctions.convertDegree2Radian(450.0 - (unitAngle * frameNo)));
                    posY = centerEllipseY + (uniYLength * frameNo) * Math.Sin(ExtraFunctions.convertDegree2Radian(450.0 - (unitAngle * frameNo)));
                    scale = 1.0 - (changeScale * frameNo);

                    // The bounds test uses >= here, so a position exactly on the right or bottom
                    // edge also counts as off the slide.
                    if (((posX + width) < 0.0) || (posX >= slideWidth)) alpha = 0.0;
                    else if (((posY + height) < 0.0) || (posY >= slideHeight)) alpha = 0.0;
                    else if (frameNo == frames) alpha = 0.0;
                    else alpha = 100.0 - (unitAlpha * frameNo);
                }
                else
                {
                    // Entry spiral: the radius shrinks from 1.25*xLength (1.2*yLength vertically)
                    // to about 0 at the last frame, so the clip spirals inward onto its center
                    // while the angle grows toward 450 and the scale grows to 1.
                    posX = centerEllipseX - (xLength + xLength / 4 - (uniXLength * frameNo)) * Math.Cos(ExtraFunctions.convertDegree2Radian(unitAngle * frameNo));
                    posY = centerEllipseY - (yLength + yLength / 5 - (uniYLength * frameNo)) * Math.Sin(ExtraFunctions.convertDegree2Radian(unitAngle * frameNo));
                    scale =  (changeScale * frameNo);

                    if ((posX < 0.0) || (posX > slideWidth)) alpha = 0.0;
                    else if ((posY < 0.0) || (posY > slideHeight)) alpha = 0.0;
                    else alpha = unitAlpha * frameNo;
                }

                // The attribute order differs from zoom; a trailing space and the leading space of
                // " depth" below leave a double space, which markup parsers ignore.
                effectClipMMLObject.Append("pos=\"" + Convert.ToString(posX, CultureInfo.InvariantCulture)); 
                effectClipMMLObject.Append("," + Convert.ToString(posY, CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("alpha=\"" + Convert.ToString(alpha, CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("scale=\"" + Convert.ToString((scale == 0.0) ? 0.01 : scale, CultureInfo.InvariantCulture) + "\" ");
                effectClipMML.Add(effectClipMMLObject.ToString());
                
                effectClipMMLObject.Remove(0, effectClipMMLObject.Length);
            }

            for (int frameCnt = 0; frameCnt < effectClipMML.Count; frameCnt++)
            {
                if (frameCnt == 0)
                {
                    effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                }

                effectClipMMLObject.Append("<frame>\r\n");

                if (frameCnt == 0 && System.IO.File.Exists(soundPath))
                    effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

                if (frameCnt != 0) effectClipMMLObject.Append("<Remove />\r\n");
                // Unlike fade and zoom, this Place also names the instance Inst_ + layer and
                // passes the caller's placePoint.
                effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place instance=\"Inst_" + layer + 
                    "\" placePoint=\"" + placePoint + "\" id=\"" + clipName + "Clip_" + layer + "\" " + effectClipMML[frameCnt].ToString() 
                    + " depth=\"" + layer + "\" />");

                if (frameCnt == effectClipMML.Count - 1)
                    effectClipMMLObject.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    effectClipMMLObject.Append("</frame>\r\n");
            }

            if (annimatedFrames[startFrame] != null) annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(startFrame, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);

            if (System.IO.File.Exists(soundPath))
                effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            
            // The final state is written from fixed values, not from the last computed frame: an
            // exit ends at scale 0 and alpha 0, an entry at scale 1 and alpha 100, both at the
            // ellipse center.
            if (isExit)
                effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\""
                    + clipName + "Clip_" + layer + "\" placepoint=\"center\" " +
                    "scale=\"" + 0 + "\" alpha=\"0\" pos=\"" +
                    Convert.ToString(centerEllipseX, CultureInfo.InvariantCulture) + "," + Convert.ToString(centerEllipseY, CultureInfo.InvariantCulture) +
                    "\" depth=\"" + layer + "\"/>");
            else
                effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\""
                    + clipName + "Clip_" + layer + "\" placepoint=\"center\" " +
                    "scale=\"" + 1 + "\" alpha=\"100\" pos=\"" +
                    Convert.ToString(centerEllipseX, CultureInfo.InvariantCulture) + "," + Convert.ToString(centerEllipseY, CultureInfo.InvariantCulture) +
                    "\" depth=\"" + layer + "\"/>");

            // The final state goes at endFrame+1, merged with any existing entry by the same
            // append-or-add rule used for the start frame.
            if (annimatedFrames[endFrame+1] != null) annimatedFrames[endFrame+1] = annimatedFrames[endFrame+1] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(endFrame+1, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);

            if (effectClipMML != null)
                effectClipMML = null;

            if (effectClipMMLObject != null)
                effectClipMMLObject = null;
        }


        //Function:- For Swivel Effect
        private static void CreateMMLForSwivelEffect(AnimationProperties tempAnim, int layer,
                                                    int startFrame, int endFrame,
                                                    ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
            {
                soundPath = afterEffect.soundEffectName.ToString();
            }

            // Like zoom, swivel takes the modified clip position and converts it to a center point
            // below.
            PositionObjects tempPosition = tempAnim.positionForModifiedClip;

            double left = 1.0 * tempPosition.Left + ((1.0 * tempPosition.Width) / 2.0);
            double top = 1.0 * tempPosition.Top + ((1.0 * tempPosition.Height) / 2.0);

            double width = 1.0 * (tempPosition.Width);
            double height = 1.0 * (tempPosition.Height); 

            double angle = 1.0 * tempAnim.Rotation;

            string placePoint = "center";

            // The same default as the other wrappers: an endFrame of 0 is treated as frame 20.
            if (endFrame == 0) endFrame = 20;

            string direction = "";
            // A non-empty animation2000 forces the horizontal swivel; otherwise the direction
            // comes from the after-effect parameters, as in zoom.
            if (animation2000.Length > 0) direction = "msoanimdirectionhorizontal";
            else
            {
               AfterEffectParameters afterEffectParams = tempAnim.GetAfterEffectParamsValue;
               direction = afterEffectParams.Direction;
            }

            // swivel receives the center coordinates with placepoint center, matching the zoom and
            // spiral setups.
            swivel(layer, startFrame, endFrame, left, top, width, height, placePoint, angle, direction, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);

        }
    }//end of class animationsMML
}//end of namespace
