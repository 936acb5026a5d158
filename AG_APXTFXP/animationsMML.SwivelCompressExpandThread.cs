/*
 * Builds the frame-by-frame markup for several entrance and exit effects and stores it in a
 * Hashtable keyed by frame number. Each CreateMMLFor wrapper reads the object's bounds, rotation
 * and optional sound file from the animation properties, works out an anchor point (most of them
 * use the centre) and calls a generator. A generator first computes one pos/alpha/angle/scale
 * attribute string per frame. It then wraps those strings in a MovieClip element stored under
 * startFrame, and stores a closing placement plus an audio stop under endFrame. Generators append
 * to any markup already stored at those keys and read the class members slideWidth, slideHeight
 * and clipName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;


namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        #region Support Functions for animations

        /// <summary>
        ///Swivel animation 
        /// </summary>
        /// <param name="layer">layer for this slide</param>
        /// <param name="startFrame">start Frame</param>
        /// <param name="endFrame">end Frame</param>
        /// <param name="startX">Center x Point</param>
        /// <param name="startY">Center y Point</param>
        /// <param name="width">Obj width</param>
        /// <param name="height">Obj Height</param>
        /// <param name="placePoint">Place point</param>
        /// <param name="angle">angle</param>
        /// <param name="type">direction of the swivel</param>
        /// <param name="isExit">is exit or not</param>
        /// <param name="annimatedFrames">hash table containing frames keyed by frame number</param>
        /// <param name="soundPath">sound effect</param>
        /// <param name="extraTags">extra tags</param>
        private static void swivel(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, 
            string placePoint, double angle, string type, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            // effectClipMML collects one attribute string per frame for the second loop; mml is a
            // scratch buffer that is emptied after each use so it can be reused.
            ArrayList effectClipMML = new ArrayList();
               StringBuilder mml = new StringBuilder();
               //Transitions generationg which contain <place> tag for entrance effect.
                //We need to modify <remove><place> inside the MovieClip tag.

                //The Scale factor for swivel effects
                int noOfFrames = endFrame - startFrame;
                // The effect is split into phases measured in units of 20% of the frame count,
                // rounded to four places; with 20 frames, scaleFactor is 4.
                double scaleFactor = System.Math.Round((20 * Convert.ToDouble(noOfFrames)) / 100, 4);


                //The increment value for scale 
                double Scaleincrement = 0;
                // This is the per-frame change in scale that moves an axis by a full 1.0 across
                // one scaleFactor span; with 20 frames it is 1/4 = 0.25.
                Scaleincrement = System.Math.Round((1 / scaleFactor), 4);

                double xscale = 0;
                double yscale = 0;
                double alpha = 0;

                // The direction is compared against this value without regard to case, so
                // mixed-case forms match too; any other direction value is treated as vertical and
                // animates yscale instead of xscale.
                string strSwivelHorizontal = "msoanimdirectionhorizontal";


                // Runs noOfFrames + 1 times, counting both endpoints, so effectClipMML gets one
                // entry per frame. If endFrame is less than startFrame the list stays empty and
                // reading its last entry further down throws.
                for (int i = 0; i <= noOfFrames; i++)
                {
                    // Exit clips go from full size to zero on one axis. Their alpha is 0 when the
                    // box lies wholly off the slide or on the last frame, and 100 otherwise.
                    if (isExit)
                    {
                        // An exit starts from full size on both axes, and the later steps change
                        // them relative to this.
                        if (i == 0)
                        {
                            xscale = 1;
                            yscale = 1;
                        }
                        // First exit phase, covering frames 0 to 2*scaleFactor, shrinks the chosen
                        // axis while the other stays at 1. With 20 frames and a step of 0.25,
                        // xscale runs 0.75, 0.5, 0.25, 0, -0.25 and so on down to -1.25 at frame
                        // 8, passing below zero.
                        if (i <= 2 * scaleFactor)
                        {
                            if ((String.Compare(type, strSwivelHorizontal, true) == 0))
                            {
                                xscale = xscale - Scaleincrement;
                                yscale = 1;
                            }
                            else
                            {
                                yscale = yscale - Scaleincrement;
                                xscale = 1;
                            }
                        }
                        else if (i <= 4 * (scaleFactor))
                        {
                            // Second exit phase, up to 4*scaleFactor, grows the same axis back.
                            // With 20 frames it rises from -1.25 to 0.75 at frame 16.
                            if ((String.Compare(type, strSwivelHorizontal, true) == 0))
                                xscale = xscale + Scaleincrement;
                        else
                            yscale = yscale + Scaleincrement;
                    }
                    else
                    {
                        // Final exit phase shrinks the axis again and holds it at 0. With 20
                        // frames, frames 17 to 20 give 0.5, 0.25, 0, 0.
                        if ((String.Compare(type, strSwivelHorizontal, true) == 0))
                        {
                            xscale = xscale - Scaleincrement;
                            if (xscale <= 0)
                                xscale = 0;
                        }
                        else
                        {
                            yscale = yscale - Scaleincrement;
                            if (yscale <= 0)
                                yscale = 0;
                        }
                    }

                    //Manipulate Opacity When Object Out Of Stage bounds
                    if ((startX + width) < 0 || startX > slideWidth)
                        alpha = 0;
                    else if ((startY + height) < 0 || startY > slideHeight)
                        alpha = 0;
                    else if (i == noOfFrames)
                        alpha = 0;
                    else alpha = 100;

                }

                else //for Entrance effect
            {
                // An entrance starts from zero scale. The first phase then sets the other axis to
                // 1, so only the chosen axis is left at zero.
                if (i == 0)
                {
                    xscale = 0;
                    yscale = 0;
                }
                // First entrance phase, up to scaleFactor, grows the chosen axis. With 20 frames
                // and a step of 0.25, xscale goes 0.25 to 1.25 over frames 0 to 4.
                if (i <= scaleFactor)
                {
                    if ((String.Compare(type, strSwivelHorizontal, true) == 0))
                    {
                        xscale = xscale + Scaleincrement;
                        yscale = 1;
                    }
                    else
                    {
                        yscale = yscale + Scaleincrement;
                        xscale = 1;
                    }
                }
                else if (i <= 3 * (scaleFactor))
                {
                    // Second entrance phase, up to 3*scaleFactor, shrinks the axis. With 20 frames
                    // it falls from 1 at frame 5 to -0.75 at frame 12.
                    if ((String.Compare(type, strSwivelHorizontal, true) == 0))
                        xscale = xscale - Scaleincrement;
                else
                    yscale = yscale - Scaleincrement;
            }
            else
            {
                // Last entrance phase grows the axis and stops it at 1. With 20 frames it climbs
                // -0.5, -0.25, … and reaches 1 at frame 19, then stays there.
                if ((String.Compare(type, strSwivelHorizontal, true) == 0))
                {
                    xscale = xscale + Scaleincrement;
                    if (xscale > 1)
                        xscale = 1;
                }
                else
                {
                    yscale = yscale + Scaleincrement;
                    if (yscale > 1)
                        yscale = 1;
                }
            }

            //Manipulate Opacity When Object in stage bounds
            if (startX < 0 || startX > slideWidth)
                alpha = 0;
            else if (startY < 0 || startY > slideHeight)
                alpha = 0;
            else alpha = 100;
            }

            // Numbers are written with the invariant culture so decimals always use a dot,
            // whatever the machine's locale.
            mml.Append(" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\"");
           mml.Append(" alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\"");
           mml.Append(" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
            // The trailing space matters because the Place tag built below appends depth= directly
            // after this attribute string.
            mml.Append(" scale=\"" + Convert.ToString(xscale, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(yscale, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
            // Saves this frame's attributes, then clears the buffer so the next frame starts
            // empty.
            effectClipMML.Add(mml.ToString());
            mml.Remove(0, mml.Length);
        }

        // Second pass wraps the per-frame attribute strings into one MovieClip at the layer's
        // depth, with one frame element for each entry.
        for (int i = 0; i< effectClipMML.Count; i++) {
            // Only the first frame clears whatever is already at this depth and opens the
            // MovieClip element.
            if (i==0)
                mml.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
            mml.Append("<frame>\r\n");
            // Starts the sound with the first frame. When no sound name was set, soundPath stays
            // empty and File.Exists returns false, so no Audio tag is written.
            if (i == 0 && File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");
            // Every frame after the first begins with a bare Remove before placing the clip again
            // with that frame's attributes.
            if (i!=0)
            mml.Append("<Remove />\r\n");
            // The placed id is clipName followed by Clip_ and the layer number, anchored at
            // placePoint.
            mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + 
                "\"" + effectClipMML[i].ToString() + "depth=\"" + layer + "\" />");
            // The last frame stops playback so the clip holds its final state, then closes the
            // frame and MovieClip elements.
            if (i == effectClipMML.Count - 1)
                mml.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
            else mml.Append("</frame>\r\n");
        }
        // A Hashtable returns null for a missing key, so this either adds a new entry or appends
        // after a line break. That way several effects that start on the same frame are all kept,
        // and Add never meets a duplicate key.
        if (annimatedFrames[startFrame] != null)
            annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mml.ToString();
        else
            annimatedFrames.Add(startFrame, mml.ToString());
        mml.Remove(0, mml.Length);
            // The end-frame markup stops the sound, if one exists, and places the clip once more
            // with the last frame's attributes.
            if (File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
        // The anchor here is always center, whatever placePoint was passed in.
        mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\"" +
            effectClipMML[effectClipMML.Count - 1].ToString()+ "depth=\"" + layer + "\" />");
        // Merged with any existing end-frame markup in the same way as the start frame.
        if (annimatedFrames[endFrame] != null)
            annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + mml.ToString();
        else
            annimatedFrames.Add(endFrame, mml.ToString());
        mml.Remove(0, mml.Length);

            if (effectClipMML != null)
                effectClipMML = null;
            if (mml != null)
                mml = null;
        }

        #endregion Support Functions for animations

        /// <summary>
        /// Prepares the swivel call: the sound name if one is set, the object's centre as the
        /// position, its rotation, and the direction taken from the after-effect parameters.
        /// </summary>
        private static void CreateMMLForFadedSwivelEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";

            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();
            PositionObjects positionForAnimation = tempAnim.positionForModifiedClip;
            // Converts the object's top-left corner to its centre to match the center anchor; for
            // example, Left 100 and Width 50 give 125.
            double startX = positionForAnimation.Left + ((double)positionForAnimation.Width / 2);
            double startY = positionForAnimation.Top + ((double)positionForAnimation.Height / 2);
            double width = positionForAnimation.Width;
            double height = positionForAnimation.Height;
            double angle = tempAnim.Rotation;
            string placePoint = "center";
            // An endFrame of 0 is replaced by 20 before use. startFrame is left as passed, so the
            // length becomes 20 - startFrame frames.
            if (endFrame == 0)
                endFrame = 20;


            AfterEffectParameters structure = tempAnim.GetAfterEffectParamsValue;
            // Whether the clip enters or exits comes from tempAnim.isExit.
            swivel(layer, startFrame, endFrame, startX, startY, width, height, placePoint, angle, structure.Direction, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// Same setup as the swivel wrapper, without a direction, because compress scales only the
        /// horizontal axis.
        /// </summary>
        private static void CreateMMLForCompressEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;

            string soundPath = "";

            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects positionForAnimation = tempAnim.positionForModifiedClip;
            double startX = positionForAnimation.Left + ((double)positionForAnimation.Width / 2);
            double startY = positionForAnimation.Top + ((double)positionForAnimation.Height / 2);
            double width = positionForAnimation.Width;
            double height = positionForAnimation.Height;
            double angle = tempAnim.Rotation;
            string placePoint = "center";
            if (endFrame == 0)
                endFrame = 20;

            compress(layer, startFrame, endFrame, startX, startY, width, height, placePoint, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        ///Compress animation 
        /// </summary>
        /// <param name="layer">layer for this slide</param>
        /// <param name="startFrame">start Frame</param>
        /// <param name="endFrame">end Frame</param>
        /// <param name="startX">Center x Point</param>
        /// <param name="startY">Center y Point</param>
        /// <param name="width">Obj width</param>
        /// <param name="height">Obj Height</param>
        /// <param name="placePoint">Place point</param>
        /// <param name="angle">angle</param>
        /// <param name="isExit">is exit or not</param>
        /// <param name="annimatedFrames">hash table containing frames keyed by frame number</param>
        /// <param name="soundPath">sound effect</param>
        /// <param name="extraTags">extra tags</param>
        private static void compress(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height,
            string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags) {

            // Per-frame attribute strings and the scratch buffer are used the same way as in
            // swivel.
            ArrayList effectClipMML = new ArrayList();
                StringBuilder mml = new StringBuilder();
                //Transitions generationg which contain <place> tag for entrance effect.
                //We need to modify <remove><place> inside the MovieClip tag.

                //The Scale factor for compress effects
                int noOfFrames = endFrame - startFrame;
                double alphaDelta = 0;
                // Per-frame scale step that spreads a 0.5 change across the effect; with 20 frames
                // it is 0.025. Because of rounding, the final scale can differ slightly from 1.5,
                // for example 3 × 0.1667 = 0.5001.
                alphaDelta = System.Math.Round((0.5 / noOfFrames), 4);
                // Per-frame opacity step so alpha covers 0 to 100. A zero frame count divides by 1
                // here; with 20 frames the step is 5.
                double alphaFactor = System.Math.Round((100.0 / (noOfFrames == 0 ? 1 : noOfFrames)), 4);

                double alpha = 0;
                double scale = 0;




                for (int i = 0; i <= noOfFrames; i++)
                {
                    if (isExit)
                    {
                        // Exit widens from 1 toward 1.5. With 20 frames, frame 10 has scale 1.25
                        // and alpha 100 - 50 = 50, and the last frame is forced to alpha 0.
                        scale = 1 + (alphaDelta * i);

                        //Manipulate Opacity When Object Out Of Stage bounds
                        if ((startX + width) < 0 || startX > slideWidth)
                            alpha = 0;
                        else if ((startY + height) < 0 || startY > slideHeight)
                            alpha = 0;
                        else if (i ==noOfFrames)
                            alpha = 0;
                        else alpha = 100 - (alphaFactor * i);
                    }

                    else //for Entrance effect
                {
                    // Entrance narrows from 1.5 to 1 while alpha rises by alphaFactor per frame.
                    // With 20 frames, frame 10 gives scale 1.25 and alpha 50, and frame 20 gives 1
                    // and 100.
                    scale = 1.5 - (alphaDelta * i);

                    //Manipulate Opacity When Object in stage bounds
                    if (startX < 0 || startX > slideWidth)
                        alpha = 0;
                    else if (startY < 0 || startY > slideHeight)
                        alpha = 0;
                    else alpha = (alphaFactor * i);
                    }

                mml.Append(" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\"");
            mml.Append(" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\"");
            // Only the horizontal scale varies; the vertical scale is always written as 1.
            mml.Append(" scale=\"" + Convert.ToString(scale, System.Globalization.CultureInfo.InvariantCulture) + "," + "1" + "\" ");
            effectClipMML.Add(mml.ToString());
            mml.Remove(0, mml.Length);
        }

        // The MovieClip assembly and the Hashtable merge below follow the same rules as in swivel.
        for (int i = 0; i< effectClipMML.Count; i++) {
            if (i==0)
                mml.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
            mml.Append("<frame>\r\n");
            if (i == 0 && File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");
            if (i!=0)
            mml.Append("<Remove />\r\n");
            mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + 
                "\"" + effectClipMML[i].ToString() + "depth=\"" + layer + "\" />");
            if (i == effectClipMML.Count - 1)
                mml.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
            else mml.Append("</frame>\r\n");
        }
        if (annimatedFrames[startFrame] != null)
            annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mml.ToString();
        else
            annimatedFrames.Add(startFrame, mml.ToString());
        mml.Remove(0, mml.Length);
            // The end-frame audio stop and the final placement with a center anchor are the same
            // as in swivel.
            if (File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
        mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\"" +
            effectClipMML[effectClipMML.Count - 1].ToString()+ "depth=\"" + layer + "\" />");
        if (annimatedFrames[endFrame] != null)
            annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + mml.ToString();
        else
            annimatedFrames.Add(endFrame, mml.ToString());
        mml.Remove(0, mml.Length);

            if (effectClipMML != null)
                effectClipMML = null;
            if (mml != null)
                mml = null;
        }

        /// <summary>
        /// Same setup as the compress wrapper, for the expand generator.
        /// </summary>
        private static void CreateMMLForExpandEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";

            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects positionForAnimation = tempAnim.positionForModifiedClip;
            double startX = positionForAnimation.Left + ((double)positionForAnimation.Width / 2);
            double startY = positionForAnimation.Top + ((double)positionForAnimation.Height / 2);
            double width = positionForAnimation.Width;
            double height = positionForAnimation.Height;
            double angle = tempAnim.Rotation;
            string placePoint = "center";
            if (endFrame == 0)
                endFrame = 20;

            expand(layer, startFrame, endFrame, startX, startY, width, height, placePoint, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);

        }

        private static void expand(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height,
            string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags) {
            double scale;

            ArrayList effectClipMML = new ArrayList();
                StringBuilder mml = new StringBuilder();
                //Transitions generationg which contain <place> tag for entrance effect.
                //We need to modify <remove><place> inside the MovieClip tag.

                //The Scale factor for expand effects
                int noOfFrames = endFrame - startFrame;

                double alphaDelta = 0;

                // Per-frame scale step that covers a 0.6 change, so the scale moves between 0.4
                // and 1; with 20 frames it is 0.03.
                alphaDelta = System.Math.Round((0.6 / noOfFrames), 4);
                // Opacity step, with a zero frame count treated as 1, as in compress.
                double alphaFactor = System.Math.Round((100.0 / (noOfFrames == 0 ? 1 : noOfFrames)), 4);

                double alpha = 0;
                scale = 0;

                for (int i = 0; i <= noOfFrames; i++)
                {
                    if (isExit)
                    {
                        // Exit shrinks from 1 toward 0.4 and never goes below 0; with 20 frames,
                        // frame 10 gives 0.7. Alpha falls as in compress and is 0 on the last
                        // frame.
                        scale = 1-(alphaDelta * i);
                        if (scale < 0) scale = 0;

                        //Manipulate Opacity When Object Out Of Stage bounds
                        if ((startX + width) < 0 || startX > slideWidth)
                            alpha = 0;
                        else if ((startY + height) < 0 || startY > slideHeight)
                            alpha = 0;
                        else if (i ==noOfFrames)
                            alpha = 0;
                        else alpha = 100 - (alphaFactor * i);
                    }

                    else //for Entrance effect
                {
                    // Entrance grows from 0.4 and never goes above 1, which it reaches at the
                    // final frame; with 20 frames, frame 10 gives 0.7.
                    scale = 0.4 + (alphaDelta * i);
                    if (scale > 1) scale = 1;

                    //Manipulate Opacity When Object in stage bounds
                    if (startX < 0 || startX > slideWidth)
                        alpha = 0;
                    else if (startY < 0 || startY > slideHeight)
                        alpha = 0;
                    else alpha = (alphaFactor * i);
                    }

                    mml.Append(" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" scale=\"" + Convert.ToString(scale, System.Globalization.CultureInfo.InvariantCulture) + "," + "1" + "\" ");
                effectClipMML.Add(mml.ToString());
                mml.Remove(0, mml.Length);
            }

            // Wraps the per-frame attributes into a MovieClip with the same opening, audio, stop
            // and closing tags as the other generators.
            for (int i = 0; i < effectClipMML.Count; i++)
            {
                if (i == 0)
                    mml.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                mml.Append("<frame>\r\n");
                if (i == 0 && File.Exists(soundPath))
                    mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");
                if (i != 0)
                    mml.Append("<Remove />\r\n");
                mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint +
                    "\"" + effectClipMML[i].ToString() + "depth=\"" + layer + "\" />");
                if (i != 0)
                    mml.Append("<Remove />\r\n");
                mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint +
                    "\"" + effectClipMML[i].ToString() + "depth=\"" + layer + "\" />");
                if (i == effectClipMML.Count - 1)
                    mml.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else mml.Append("</frame>\r\n");
            }
            // Merged under startFrame; an existing entry gets the new markup after a line break.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mml.ToString();
            else
                annimatedFrames.Add(startFrame, mml.ToString());
            mml.Remove(0, mml.Length);
            // The end frame gets the audio stop and the last frame's state with a center anchor.
            if (File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\"" +
                effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + layer + "\" />");
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + mml.ToString();
            else
                annimatedFrames.Add(endFrame, mml.ToString());
            mml.Remove(0, mml.Length);


            if (effectClipMML != null)
                effectClipMML = null;
            if (mml != null)
                mml = null;

        }

        /// <summary>
        /// Thread entrances are passed a start position 324 units left of the centre, which the
        /// generator then slides back to the centre. Exits start at the centre itself.
        /// </summary>
        private static void CreateMMLForThreadEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;

            string soundPath = "";

            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();
            PositionObjects positionForAnimation = tempAnim.positionForModifiedClip;
            double startX = positionForAnimation.Left + ((double)positionForAnimation.Width / 2);
            double startY = positionForAnimation.Top + ((double)positionForAnimation.Height / 2);
            double width = positionForAnimation.Width;
            double height = positionForAnimation.Height;
            double angle = tempAnim.Rotation;
            string placePoint = "center";



            if (endFrame == 0)
                endFrame = 20;
            // The exit flag is passed as a literal in each branch, matching tempAnim.isExit.
            if (tempAnim.isExit)
                thread(layer, startFrame, endFrame, startX, startY, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
            else
                thread(layer, startFrame, endFrame, startX - 324, startY, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
        }

        private static void thread(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height,
            string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags) {

            // Per-frame attribute strings and the scratch buffer work as in the other generators.
            ArrayList effectClipMML = new ArrayList();
                StringBuilder mml = new StringBuilder();
                //Transitions generationg which contain <place> tag for entrance effect.
                //We need to modify <remove><place> inside the MovieClip tag.

                //The Scale factor for thread effects
                double noOfFrames = endFrame - startFrame;
                // Counts the frames spent in the second phase, starting at 0, and drives both the
                // sideways shift and the scale ramp there.
                double xShiftScale = 0;

                double xIncrement = 0;
                double yIncrement = 0;
                double xShiftIncrement = 0;

                double xscale = 0;
                double alpha = 0;

                // The length of the first phase, rounded up: 216/324 of the total. With 20 frames
                // this is ceil(13.33) = 14, which leaves 6 frames for the second phase.
                double noOfFramesS = Math.Ceiling(noOfFrames * ((double)216 / 324));
                double yscale = 0;
                double xShift = 0;

                // For an exit, scaling happens in the first phase and sliding in the second. With
                // 20 frames, xIncrement is 0.1071, yIncrement is 0.0571 and the shift is 324/6 =
                // 54 per frame.
                if (isExit)
                {
                    xIncrement = System.Math.Round(1.5 / noOfFramesS, 4);
                    yIncrement = System.Math.Round(0.8 / noOfFramesS, 4);
                    xShiftIncrement = System.Math.Round((324 / (noOfFrames - noOfFramesS)), 4);
                }
                else
                {
                    // For an entrance, sliding happens first and scaling second. With 20 frames,
                    // xIncrement is 1.5/6 = 0.25, yIncrement is 0.1333 and the shift is 324/14 =
                    // 23.1429 per frame.
                    xIncrement = System.Math.Round(1.5 / (noOfFrames - noOfFramesS), 4);
                    yIncrement = System.Math.Round(0.8 / (noOfFrames - noOfFramesS), 4);
                    xShiftIncrement = System.Math.Round((324 / (noOfFramesS)), 4);
                }



                // noOfFrames is a double here, but the loop still runs once for each whole frame
                // from 0 to the total.
                for (int i = 0; i <= noOfFrames; i++)
                {
                    if (isExit)
                    {
                        // Exit phase one stays in place, stretching wide and flat. With 20 frames,
                        // frame 14 gives xscale 2.4994 and yscale 0.2006, and yscale never drops
                        // below 0.1.
                        if (i <= noOfFramesS)
                        {
                            xShift = startX;
                            yscale = 1 - (yIncrement * i);
                            xscale = 1 + (xIncrement * i);
                            if (yscale < 0.1) yscale = 0.1;
                        }
                        else
                        {
                            // Exit phase two holds the thin 2.5 by 0.1 shape and moves left. The
                            // counter starts at 0, so with 20 frames the shifts run 0 to 270 over
                            // frames 15 to 20.
                            xShift = startX - (xShiftIncrement * xShiftScale);
                            xscale = 2.5;
                            yscale = 0.1;
                            xShiftScale++;
                        }

                        //Manipulate Opacity When Object Out Of Stage bounds
                        if ((startX + width) < 0 || startX > slideWidth)
                            alpha = 0;
                        else if ((startY + height) < 0 || startY > slideHeight)
                            alpha = 0;
                        else if (i == noOfFrames)
                            alpha = 0;
                        else alpha = 100;
                    }

                    else //for Entrance effect
                {
                    // Entrance phase one slides right from the offset start while keeping the thin
                    // shape. With 20 frames, frame 14 is 14 × 23.1429 ≈ 324 to the right, back at
                    // the object's centre.
                    if (i <= noOfFramesS)
                    {
                        xShift = startX + (xShiftIncrement * i);
                        xscale = 2.5;
                        yscale = 0.1;
                    }
                    else
                    {
                        // Entrance phase two leaves xShift at its last value and narrows xscale by
                        // 0.25 per frame (2.5, 2.25, … 1.5). The last frame is forced to exactly 1
                        // so rounding cannot leave it off.
                        xscale = 2.5 - (xIncrement * xShiftScale);
                        if((xscale < 1)||(i==noOfFrames))
                            xscale = 1;

                        // yscale grows by yIncrement per frame from 0.1, never goes above 1, and
                        // is forced to 1 on the last frame.
                        yscale  = 0.1 + (yIncrement * xShiftScale);
                        if((yscale > 1)||(i==noOfFrames))
                            yscale = 1;

                        xShiftScale++;
                    }

                    //Manipulate Opacity When Object in stage bounds
                    if (xShift < 0 || xShift > slideWidth)
                        alpha = 0;
                    else if (startY < 0 || startY > slideHeight)
                        alpha = 0;
                    else alpha = 100;
                    }

                    // The x position is the moving xShift; in this generator the entrance's
                    // opacity test also uses xShift rather than startX.
                    mml.Append(" pos=\"" + Convert.ToString(xShift, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" scale=\"" + Convert.ToString(xscale, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(yscale, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                effectClipMML.Add(mml.ToString());
                mml.Remove(0, mml.Length);
            }

            // The MovieClip assembly matches the compress generator's, one frame per entry.
            for (int i = 0; i < effectClipMML.Count; i++)
            {
                if (i == 0)
                    mml.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                mml.Append("<frame>\r\n");
                if (i == 0 && File.Exists(soundPath))
                    mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");
                if (i != 0)
                    mml.Append("<Remove />\r\n");
                mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint +
                    "\"" + effectClipMML[i].ToString() + "depth=\"" + layer + "\" />");
                if (i == effectClipMML.Count - 1)
                    mml.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else mml.Append("</frame>\r\n");
            }
            // Merged into the start-frame entry with the same null check and line-break join.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mml.ToString();
            else
                annimatedFrames.Add(startFrame, mml.ToString());
            mml.Remove(0, mml.Length);
            // The closing end-frame placement uses the last entry, so an entrance ends at the
            // centre with scale 1,1.
            if (File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\"" +
                effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + layer + "\" />");
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + mml.ToString();
            else
                annimatedFrames.Add(endFrame, mml.ToString());
            mml.Remove(0, mml.Length);


            if (effectClipMML != null)
                effectClipMML = null;
            if (mml != null)
                mml = null;
        }

        /// <summary>
        /// The stretch direction comes from animation2000 when it is non-empty, otherwise from the
        /// after-effect parameters. The direction then picks the anchor edge and position passed on
        /// to stretch.
        /// </summary>
        private static void CreateMMLForStretchEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;

            string soundPath = "";

            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();



            PositionObjects positionForAnimation = tempAnim.positionForModifiedClip;
            double startX = 0;
            double startY = 0;
            string placePoint = "";
            double width = positionForAnimation.width;
            double height = positionForAnimation.height;
            double angle = tempAnim.rotation;
            string direction = "";
            // Maps each of the five named effects to a direction value; any other name leaves
            // direction empty.
            if (animation2000.Length > 0)
            {
                switch (animation2000)
                {
                    case "ppEffectStretchAcross":
                        direction = "msoAnimDirectionHorizontal";
                        break;
                    case "ppEffectStretchUp":
                        direction = "msoAnimDirectionUp";
                        break;
                    case "ppEffectStretchDown":
                        direction = "msoAnimDirectionDown";
                        break;
                    case "ppEffectStretchRight":
                        direction = "msoAnimDirectionRight";
                        break;
                    case "ppEffectStretchLeft":
                        direction = "msoAnimDirectionLeft";
                        break;
                }
            }
            else
            {
                AfterEffectParameters structure = tempAnim.GetAfterEffectParamsValue;
                direction = structure.direction;
            }
            // Matching here is case-sensitive. An unmatched or empty direction leaves the position
            // at 0,0 and placePoint empty.
            switch (direction)
            {
                case "msoAnimDirectionHorizontal":

                    // A horizontal stretch is anchored at the object's centre, as in the other
                    // wrappers.
                    startX = positionForAnimation.left + ((double)positionForAnimation.width / 2);
                    startY = positionForAnimation.top + ((double)positionForAnimation.height / 2);
                    placePoint = "center";
                    break;
                case "msoAnimDirectionUp":

                    // An upward stretch is anchored at the left edge, with y 7.2 below the top and
                    // a top placement point.
                    startX = positionForAnimation.left;
                    startY = positionForAnimation.top + 7.2;
                    placePoint = "top";
                    break;
                case "msoAnimDirectionDown":

                    // A downward stretch is anchored at the bottom, with y 7.2 above the bottom
                    // edge.
                    startX = positionForAnimation.left;
                    startY = positionForAnimation.top + positionForAnimation.height - 7.2;
                    placePoint = "bottom";
                    break;
                case "msoAnimDirectionRight":

                    // A rightward stretch takes x from the right edge, with y 7.2 below the top.
                    startX = positionForAnimation.left + positionForAnimation.width;
                    startY = positionForAnimation.top + 7.2;
                    placePoint = "right";
                    break;
                case "msoAnimDirectionLeft":

                    // A leftward stretch takes x from the left edge, with y 7.2 below the top.
                    startX = positionForAnimation.left;
                    startY = positionForAnimation.top + 7.2;
                    placePoint = "left";
                    break;
            }
            // For objects other than Text, y is moved up by 7.2. For the edge directions this
            // cancels the 7.2 added above, so y lands back on the top edge.
            if (tempAnim.animationOnObject != "Text")
                startY -= 7.2;


            // Unlike the other wrappers, endFrame is passed on unchanged here, with no replacement
            // for 0.
            stretch(layer, startFrame, endFrame, startX, startY, width, height, placePoint, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }
    }
}
