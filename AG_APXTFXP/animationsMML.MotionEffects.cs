using System;
using System.Text;
using System.Collections;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        /// <summary>
        /// Create MML for Faded Zoom animation effect: the object grows from its center while it fades in
        /// (shrinks while it fades out for an exit)
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForFadedZoomEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string effectType, ExtraTags extraTags)
        {
            // soundEffectName must not be null, because its Length is read before any other check.
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects position = tempAnim.positionForModifiedClip;
            // Centre of the clip, which is where the zoom is anchored. Example: left 100 and width
            // 50 give 125.
            double left = position.left + position.width / 2;
            double top = position.top + position.height / 2;

            // An end frame of 0 counts as unset and becomes frame 20. No other value is checked,
            // so endFrame is assumed to come after startFrame.
            if (endFrame == 0) endFrame = 20;

            zoomMML(layer, startFrame, endFrame, left, top, position.width, position.height, slideWidth, slideHeight, 0.0, 1.0, "in", tempAnim.IsExit, ref annimatedFrames, tempAnim.Rotation, 100, soundPath, extraTags);
        }

        /// <summary>
        /// Create MML for Glide animation effect: the object glides in from the right growing and fading in
        /// (glides out to the left shrinking and fading out for an exit)
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForGlideEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects position = tempAnim.positionForModifiedClip;
            double centerX = position.left + position.width / 2;
            double centerY = position.top + position.height / 2;

            // With no end frame given, Glide ends at frame 10 rather than the 20 used by the other
            // effects here.
            if (endFrame == 0) endFrame = 10;

            int frames = endFrame - startFrame;
            // A zero span is raised to 1 so the divisions below never divide by zero. That case
            // still yields two entries, frameNo 0 and 1.
            if (frames == 0) frames = 1;
            // These are per-step increments: 40 units of horizontal travel, full scale and full
            // alpha spread over the steps. Example: 10 steps give 4 units, 0.1 scale and 10 alpha
            // per step.
            double unitPos = 40.0 / frames;
            double unitScale = 1.0 / frames;
            double unitAlpha = 100.0 / frames;

            // effectClipMML is a shared static list that effectFramesMML reads and then sets to
            // null, so it must be created anew before each fill.
            effectClipMML = new ArrayList();
            StringBuilder effectClipMMLObject = new StringBuilder();
            double posX, scale, alpha;
            // The bound is inclusive, so there are frames + 1 entries: the first holds the
            // starting state and the last the final state.
            for (int frameNo = 0; frameNo <= frames; frameNo++)
            {
                if (tempAnim.IsExit)
                {
                    // An exit moves from the centre to 40 units left of it, shrinking from 1 to 0
                    // and fading out.
                    posX = centerX - (unitPos * frameNo);
                    scale = 1.0 - (unitScale * frameNo);
                    // The last exit alpha is forced to exactly 0 rather than left to 100 -
                    // unitAlpha * frames, which floating-point division may leave slightly off
                    // zero.
                    alpha = (frameNo == frames) ? 0.0 : 100.0 - (unitAlpha * frameNo);
                }
                else
                {
                    // An entrance starts 40 units right of the centre and ends on it, growing from
                    // 0 to 1 and fading in. Example with 10 steps: step 3 is at centerX + 28,
                    // scale 0.3, alpha 30.
                    posX = centerX + 40.0 - (unitPos * frameNo);
                    scale = unitScale * frameNo;
                    alpha = unitAlpha * frameNo;
                }
                // Each attribute ends with a space because effectFramesMML appends depth= straight
                // after the entry. Only X is rounded; Y stays the same on every frame.
                effectClipMMLObject.Append("pos=\"" + Convert.ToString(Math.Round(posX, 3), CultureInfo.InvariantCulture) + "," + Convert.ToString(centerY, CultureInfo.InvariantCulture) + "\" ");
                // A scale of 0 (the first entrance frame and the last exit frame) is written as
                // 0.01.
                effectClipMMLObject.Append("scale=\"" + Convert.ToString((scale <= 0.0) ? 0.01 : Math.Round(scale, 4), CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("alpha=\"" + Convert.ToString(Math.Round(alpha, 2), CultureInfo.InvariantCulture) + "\" ");
                effectClipMMLObject.Append("angle=\"" + Convert.ToString(tempAnim.Rotation, CultureInfo.InvariantCulture) + "\" ");
                effectClipMML.Add(effectClipMMLObject.ToString());
                // The builder is emptied so the next frame's attributes do not pile onto this one.
                effectClipMMLObject.Remove(0, effectClipMMLObject.Length);
            }
            effectFramesMML(layer, startFrame, endFrame, ref annimatedFrames, soundPath);
        }

        /// <summary>
        /// Points of the animation's motion path over the given frames, around the object's centre;
        /// null when the animation has no path
        /// </summary>
        private static string[] MotionPathPoints(AnimationProperties tempAnim, int frames, double centerX, double centerY)
        {
            // Returns null when either the parameters or their motion path are missing. Callers
            // treat null and an empty array alike.
            AfterEffectParameters afterEffectParams = tempAnim.GetAfterEffectParamsValue;
            if (afterEffectParams != null && afterEffectParams.MotionPath != null)
                return GetMotionPathPoints(afterEffectParams.MotionPath, frames, centerX, centerY);
            return null;
        }

        /// <summary>
        /// Create MML for the straight motion paths (down, up, left, right, diagonals): the object moves
        /// from the first to the last point of its path
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForDiagonalDownRightEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects position = tempAnim.positionForModifiedClip;
            double centerX = position.left + position.width / 2;
            double centerY = position.top + position.height / 2;

            if (endFrame == 0) endFrame = 20;

            // Each point is an "x,y" string, parsed with the invariant culture and added to the
            // clip centre as an offset.
            string[] pathPoints = MotionPathPoints(tempAnim, endFrame - startFrame, centerX, centerY);

            // Without path points the object simply appears at its centre.
            if (pathPoints == null || pathPoints.Length == 0)
            {
                appearMML(layer, startFrame, endFrame, centerX, centerY, "center", tempAnim.Rotation, tempAnim.IsExit, ref annimatedFrames, soundPath, extraTags);
                return;
            }
            // Only the first and last points are used for a straight path. Each point needs at
            // least two comma-separated parts.
            string[] firstPoint = pathPoints[0].Split(',');
            string[] lastPoint = pathPoints[pathPoints.Length - 1].Split(',');

            flyMML(layer, startFrame, endFrame,
                centerX + Convert.ToDouble(firstPoint[0], CultureInfo.InvariantCulture), centerY + Convert.ToDouble(firstPoint[1], CultureInfo.InvariantCulture),
                centerX + Convert.ToDouble(lastPoint[0], CultureInfo.InvariantCulture), centerY + Convert.ToDouble(lastPoint[1], CultureInfo.InvariantCulture),
                position.width, position.height, "center", tempAnim.Rotation, false, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// Create MML for the shape motion paths (stars, polygons, zigzag...): the object moves along
        /// every point of its path, the frames shared out along the path
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForPathPointStarEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects position = tempAnim.positionForModifiedClip;
            double centerX = position.left + position.width / 2;
            double centerY = position.top + position.height / 2;

            if (endFrame == 0) endFrame = 20;

            string[] pathPoints = MotionPathPoints(tempAnim, endFrame - startFrame, centerX, centerY);

            if (pathPoints == null || pathPoints.Length == 0)
            {
                appearMML(layer, startFrame, endFrame, centerX, centerY, "center", tempAnim.Rotation, tempAnim.IsExit, ref annimatedFrames, soundPath, extraTags);
                return;
            }

            // Absolute coordinates of every path point, found by adding each offset to the centre.
            double[] pointX = new double[pathPoints.Length];
            double[] pointY = new double[pathPoints.Length];
            for (int i = 0; i < pathPoints.Length; i++)
            {
                string[] point = pathPoints[i].Split(',');
                pointX[i] = centerX + Convert.ToDouble(point[0], CultureInfo.InvariantCulture);
                pointY[i] = centerY + Convert.ToDouble(point[1], CultureInfo.InvariantCulture);
            }

            int frames = endFrame - startFrame;
            if (frames == 0) frames = 1;
            effectClipMML = new ArrayList();
            StringBuilder effectClipMMLObject = new StringBuilder();
            for (int frameNo = 0; frameNo <= frames; frameNo++)
            {
                // position along the path: segment and fraction of it
                double along = (pointX.Length - 1) * (double)frameNo / frames;
                // Example with 5 points over 20 steps: step 7 gives along 1.4, which is 40% of the
                // way from point 1 to point 2. Math.Min keeps the index on the last point. At the
                // final step, or with a single point, there is no next point, so there is no
                // interpolation.
                int segment = Math.Min((int)Math.Floor(along), pointX.Length - 1);
                double part = along - segment;
                double posX = pointX[segment];
                double posY = pointY[segment];
                if (segment < pointX.Length - 1)
                {
                    posX = posX + (pointX[segment + 1] - pointX[segment]) * part;
                    posY = posY + (pointY[segment + 1] - pointY[segment]) * part;
                }
                effectClipMMLObject.Append("pos=\"" + Convert.ToString(Math.Round(posX, 3), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(posY, 3), CultureInfo.InvariantCulture) + "\" ");
                // Shape paths keep full opacity and write no scale; only the position changes.
                effectClipMMLObject.Append("alpha=\"100\" ");
                effectClipMMLObject.Append("angle=\"" + Convert.ToString(tempAnim.Rotation, CultureInfo.InvariantCulture) + "\" ");
                effectClipMML.Add(effectClipMMLObject.ToString());
                effectClipMMLObject.Remove(0, effectClipMMLObject.Length);
            }
            effectFramesMML(layer, startFrame, endFrame, ref annimatedFrames, soundPath);
        }

        /// <summary>
        /// Writes the frames of effectClipMML as a movie clip at the start frame and the last frame
        /// at the end frame
        /// </summary>
        private static void effectFramesMML(int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string soundPath)
        {
            // Precondition: effectClipMML holds at least one entry, because its last entry is read
            // unconditionally below. All entries become frames of one MovieClip at startFrame.
            StringBuilder effectClipMMLObject = new StringBuilder();
            for (int frameCnt = 0; frameCnt < effectClipMML.Count; frameCnt++)
            {
                // The first frame clears whatever is at this depth and opens the movie clip that
                // holds all following frames.
                if (frameCnt == 0)
                    effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");

                effectClipMMLObject.Append("<frame>\r\n");

                // The sound streams from the first frame only, and only when the file exists.
                if (frameCnt == 0 && System.IO.File.Exists(soundPath))
                    effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

                // Every later frame clears the previous frame's placement before placing the clip
                // again.
                if (frameCnt != 0) effectClipMMLObject.Append("<Remove />\r\n");
                effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" " + effectClipMML[frameCnt].ToString() + "depth=\"" + layer + "\" />");

                // The last frame stops the clip on its final entry instead of looping, then closes
                // the movie clip.
                if (frameCnt == effectClipMML.Count - 1)
                    effectClipMMLObject.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    effectClipMMLObject.Append("</frame>\r\n");
            }

            // MML already stored for this frame is kept and joined with CRLF, since Hashtable.Add
            // alone would throw on a duplicate key.
            if (annimatedFrames[startFrame] != null) annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(startFrame, effectClipMMLObject.ToString());
            effectClipMMLObject.Remove(0, effectClipMMLObject.Length);

            // At the end frame the audio stops and the clip is placed statically with the last
            // entry's attributes, so it keeps its final state.
            if (System.IO.File.Exists(soundPath))
                effectClipMMLObject.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            effectClipMMLObject.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"center\" " + effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + layer + "\" />");

            // If endFrame equals startFrame, both pieces land under one key, in this order.
            if (annimatedFrames[endFrame] != null) annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + effectClipMMLObject.ToString();
            else annimatedFrames.Add(endFrame, effectClipMMLObject.ToString());

            // The shared list is cleared, so every caller has to build a new effectClipMML first.
            effectClipMML = null;
            effectClipMMLObject = null;
        }
    }
}
