/*
 * Builds MML markup for a stretch, a center-revolve and a magnify slide animation, and files it in
 * a Hashtable keyed by frame number. stretch works out scale and alpha for each frame and keeps
 * them as attribute strings. It then wraps them in a MovieClip block stored at startFrame, plus a
 * final-state Place stored at endFrame + 1. CreateMMLForCenterRevolveEffect turns the clip's
 * position into a centre point, defaults endFrame to 20, and calls centerRevolve, which emits fade
 * frames and a half-circle path. CreateMMLForMagnifyEffect prepares the same inputs for magnify.
 * The generators read the shared static slideWidth, slideHeight and clipName, and they append to
 * an existing Hashtable entry rather than replace it.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;

using WelteVan.CM.Rebuild.Flash;



namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        /// <summary>
        /// Runs in two passes: first it computes one attribute string per frame into frames, then
        /// it wraps those strings in frame tags. left, right and center scale only the horizontal
        /// axis; top and bottom scale only the vertical one. Any other placePoint leaves both
        /// scales at their starting value of 0.
        /// </summary>
        private static void stretch(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            ArrayList frames = new ArrayList();
            System.Text.StringBuilder mml = new System.Text.StringBuilder();

            // Example: startFrame 10 and endFrame 20 give totalFrames 10 and incrScale 0.1. Equal
            // frames give a divisor of 1, so incrScale is 1 and the loop runs once.
            int totalFrames = endFrame - startFrame;
            double incrScale = Math.Round(((double)1 / (totalFrames == 0 ? 1 : totalFrames)), 4);
            double scale = 0;
            double scaleY = 0;
            double alpha = 0;

            // The loop is inclusive, so frames gets totalFrames + 1 entries. endFrame must not be
            // below startFrame: otherwise frames stays empty and the read of its last entry
            // further down throws.
            for (int i = 0; i <= totalFrames; i++)
            {
                if (isExit)
                {
                    if (placePoint.Equals("left") || placePoint.Equals("right") || placePoint.Equals("center"))
                    {
                        // The exit shrinks from 1 toward 0; for example, with incrScale 0.1, i = 3
                        // gives 0.7.
                        scale = 1 - (incrScale * i);
                        scaleY = 1;
                    }
                    else if (placePoint.Equals("bottom") || placePoint.Equals("top"))
                    {
                        scaleY = 1 - (incrScale * i);
                        scale = 1;
                    }

                    // The clip stays hidden when its whole box lies off the slide. It also drops
                    // to alpha 0 on the last frame, so an exit ends invisible.
                    if (startX + width < 0 || startX > animationsMML.slideWidth)
                        alpha = 0;
                    else if (startY + height < 0 || startY > animationsMML.slideHeight)
                        alpha = 0;
                    else if (i == totalFrames)
                        alpha = 0;
                    else
                        alpha = 100;

                    // Rounding incrScale can push the last value below zero. For example,
                    // totalFrames 6 gives incrScale 0.1667, and 1 - 0.1667 * 6 = -0.0002, which
                    // this clamps to 0 on both axes.
                    if ((scaleY < 0 || scale < 0))
                    {
                        scaleY = 0;
                        scale = 0;
                    }
                }
                else
                {
                    if (placePoint.Equals("left") || placePoint.Equals("right") || placePoint.Equals("center"))
                    {
                        // Entry grows from 0 toward 1; i = 0 gives 0, which is replaced by 0.01 so
                        // the first frame is never written at zero scale.
                        scale = (incrScale * i);
                        if (scale == 0)
                            scale = .01;
                        scaleY = 1;
                    }
                    else if (placePoint.Equals("bottom") || placePoint.Equals("top"))
                    {
                        scaleY = (incrScale * i);
                        if (scaleY == 0)
                            scaleY = .01;
                        scale = 1;
                    }

                    // Unlike the exit branch, this test uses only the start point and ignores
                    // width and height.
                    if (startX < 0 || startX > animationsMML.slideWidth)
                        alpha = 0;
                    else if (startY < 0 || startY > animationsMML.slideHeight)
                        alpha = 0;
                    else
                        alpha = 100;

                    // This catches rounding overshoot such as 0.1667 * 6 = 1.0002.
                    if ((scaleY > 1 || scale > 1))
                    {
                        scaleY = 1;
                        scale = 1;
                    }

                    // The last frame is forced to exactly 1, so an undershoot such as 0.3333 * 3 =
                    // 0.9999 still ends at full size.
                    if (i == totalFrames)
                    {
                        scaleY = 1;
                        scale = 1;
                    }
                }
                // Invariant culture keeps a dot as the decimal separator in any locale. The string
                // starts with a space and ends with a trailing space, so the depth attribute can
                // be concatenated straight after it later.
                mml.Append(" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" scale=\"" + Convert.ToString(scale, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(scaleY, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                mml.Append(" placepoint=\"" + placePoint + "\" ");

                frames.Add(mml.ToString());
                // The builder is emptied so the same instance can be reused for the next frame and
                // then for the second pass.
                mml.Remove(0, mml.Length);
            }

            for (int i = 0; i < frames.Count; i++)
            {
                // The first frame removes whatever sits at this depth before it opens the
                // MovieClip. The last frame closes the MovieClip with a stop script, so it does
                // not loop.
                if (i == 0)
                    mml.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");

                mml.Append("<frame>\r\n");

                // The sound streams only from the first frame. An empty soundPath makes
                // File.Exists return false, so no Audio tag is written.
                if (i == 0 && System.IO.File.Exists(soundPath))
                    mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

                if (i != 0)
                    mml.Append("<Remove />\r\n");
                mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\"" + frames[i].ToString() + "depth=\"" + layer + "\" />");

                if (i == (frames.Count - 1))
                    mml.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    mml.Append("</frame>\r\n");
            }

            // The Hashtable indexer returns null for a missing key. An existing entry is joined
            // with CRLF, so several effects that start on the same frame are all kept; a new key
            // is added.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mml.ToString();
            else
                annimatedFrames.Add(startFrame, mml.ToString());
            mml.Remove(0, mml.Length);


            // The frame after the effect (endFrame 20 gives key 21) stops the sound and places the
            // clip in its last computed state. The attribute string already begins with a space,
            // so the doubled space is harmless.
            if (System.IO.File.Exists(soundPath))
                mml.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            mml.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" " + frames[frames.Count - 1].ToString() + "depth=\"" + layer + "\" />");

            if (annimatedFrames[endFrame + 1] != null)
                annimatedFrames[endFrame + 1] = annimatedFrames[endFrame + 1] + "\r\n" + mml.ToString();
            else
                annimatedFrames.Add(endFrame + 1, mml.ToString());
            mml.Remove(0, mml.Length);

            if ((object)frames != null)
                frames = null;

            if ((object)mml != null)
                mml = null;
        }

        /// <summary>
        /// Converts the clip's top-left position into a centre point; for example, Left 100 and
        /// Width 50 give 125. width and height are passed on, but centerRevolve does not use them.
        /// </summary>
        private static void CreateMMLForCenterRevolveEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects pos = tempAnim.positionForModifiedClip;
            double modifiedClipStartX = pos.Left + pos.Width / 2;
            double modifiedClipStartY = pos.Top + pos.Height / 2;
            double modifiedClipWidth = pos.Width;
            double modifiedClipHeight = pos.Height;
            double modifiedClipAngle = tempAnim.Rotation;
            String placepoint = "center";

            // An endFrame of 0 becomes 20.
            if (endFrame == 0)
                endFrame = 20;

            centerRevolve(layer, startFrame, endFrame, modifiedClipStartX, modifiedClipStartY, modifiedClipWidth, modifiedClipHeight, placepoint, modifiedClipAngle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// Splits the frames into a fade section (40% of the span, rounded up) and a half-circle
        /// section (the rest). Example: startFrame 0 and endFrame 20 give halfFrames 8,
        /// actualCircularPoints 12 and degree 15. An exit moves along the arc for i = 0 to 12 and
        /// fades for i = 13 to 20. An entry fades in for i = 0 to 8 and moves along the arc for i =
        /// 9 to 20.
        /// </summary>
        private static void centerRevolve(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            System.Text.StringBuilder mmlBuilder = new System.Text.StringBuilder();
            int totalSkippedFrames = endFrame - startFrame;
            double halfFrames = Math.Ceiling(0.4 * totalSkippedFrames);
            double actualCircularPoints = totalSkippedFrames - halfFrames;
            double degree = 180d / actualCircularPoints;
            // The radius is fixed, so the path's bottom point always lies 2 * 84 = 168 units below
            // the start centre.
            double radius = 84;
            double dx_ = 0;
            double dy_ = 0;
            double incrAlpha = 0;

            // Both branches give the same step; with halfFrames 8 it is 12.5 per frame.
            if (isExit)
                incrAlpha = 100d / halfFrames;
            else
                incrAlpha = 100d / halfFrames;

            // increment counts frames within the second section. It restarts at 0, so the angles
            // and fade steps there begin fresh.
            int increment = 0;

            for (int i = 0; i <= totalSkippedFrames; i++)
            {
                if (i == 0)
                    mmlBuilder.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");

                mmlBuilder.Append("<frame>\r\n");

                if (i == 0 && System.IO.File.Exists(soundPath))
                    mmlBuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

                if (i != 0)
                    mmlBuilder.Append("<Remove />\r\n");

                if (isExit)
                {
                    if (i <= actualCircularPoints)
                    {
                        // Exit arc: x = startX + r·sin and y = startY + r - r·cos. 0° gives the
                        // start point, 90° gives (startX + 84, startY + 84), and 180° gives
                        // (startX, startY + 168). The clip swings right and down.
                        dx_ = radius * Math.Cos(ExtraFunctions.convertDegree2Radian(degree * i));
                        dy_ = radius * Math.Sin(ExtraFunctions.convertDegree2Radian(degree * i));
                        mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + 100 + "\" pos=\"" + Convert.ToString(startX + Math.Round(dy_, 2), System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + radius - Math.Round(dx_, 2), System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");
                    }
                    else
                    {
                        // The clip fades at the bottom point. With incrAlpha 12.5, i = 13 gives
                        // alpha 100 and i = 19 gives 25; the last frame is forced to 0.
                        if (i == totalSkippedFrames)
                            mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + 0 + "\" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + 2 * radius, System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");
                        else
                            mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + Convert.ToString((100 - (incrAlpha * increment)), System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + 2 * radius, System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");

                        increment++;
                    }

                }
                else
                {
                    if (i <= halfFrames)
                    {
                        // Entry fades in at the bottom point; i * 12.5 goes from 0 at i = 0 to 100
                        // at i = 8.
                        mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + Convert.ToString((incrAlpha * i), System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + 2 * radius, System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");
                    }
                    else
                    {
                        // Entry arc: y = startY + r + r·cos runs from the bottom point at 0° back
                        // up toward startY, while x swings right. The last frame skips the angle
                        // and places the clip exactly at the start centre.
                        dx_ = radius * Math.Cos(ExtraFunctions.convertDegree2Radian(degree * increment));
                        dy_ = radius * Math.Sin(ExtraFunctions.convertDegree2Radian(degree * increment));
                        if (i == totalSkippedFrames)
                            mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + 100 + "\" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");
                        else
                            mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + 100 + "\" pos=\"" + Convert.ToString(startX + Math.Round(dy_, 2), System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + radius + Math.Round(dx_, 2), System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");

                        increment++;
                    }
                }

                if (i == (totalSkippedFrames))
                    mmlBuilder.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    mmlBuilder.Append("</frame>\r\n");
            }


            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mmlBuilder.ToString();
            else
                annimatedFrames.Add(startFrame, mmlBuilder.ToString());
            mmlBuilder.Remove(0, mmlBuilder.Length);


            // The end state is stored at endFrame itself, not at endFrame + 1 as in stretch. An
            // exit leaves the clip invisible at the bottom point; an entry leaves it visible at
            // the start centre.
            if (System.IO.File.Exists(soundPath))
                mmlBuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            if (isExit)
                mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + 0 + "\" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + 2 * radius, System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");
            else
                mmlBuilder.Append("<Remove depth=\"" + layer + "\"/><Place id=\"" + animationsMML.clipName + "Clip_" + layer + "\" alpha=\"" + 100 + "\" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" depth=\"" + layer + "\" />");

            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + mmlBuilder.ToString();
            else
                annimatedFrames.Add(endFrame, mmlBuilder.ToString());
            mmlBuilder.Remove(0, mmlBuilder.Length);


            if ((object)mmlBuilder != null)
                mmlBuilder = null;

        }

        /// <summary>
        /// Computes the same centre point and endFrame default as the center-revolve wrapper.
        /// magnify receives the slide's horizontal midpoint and the centre Y plus 216 as the first
        /// coordinate pair, then the clip centre as the second pair. The clip's width and height
        /// are not passed.
        /// </summary>
        private static void CreateMMLForMagnifyEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffect = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects pos = tempAnim.positionForModifiedClip;
            double modifiedClipStartX = pos.Left + pos.Width / 2;
            double modifiedClipStartY = pos.Top + pos.Height / 2;
            double modifiedClipWidth = pos.Width;
            double modifiedClipHeight = pos.Height;
            double modifiedClipAngle = tempAnim.Rotation;
            String placepoint = "center";

            if (endFrame == 0)
                endFrame = 20;

            magnify(layer, startFrame, endFrame, animationsMML.slideWidth / 2, modifiedClipStartY + 216, modifiedClipStartX, modifiedClipStartY, placepoint, modifiedClipAngle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }

    }
}
