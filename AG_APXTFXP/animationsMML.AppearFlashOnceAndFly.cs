/*
 * Builds MML markup strings for the appear, flash-once and fly slide-animation effects and files
 * them in a Hashtable keyed by frame number; it also holds the crawl entry point. Each
 * CreateMMLFor… method reads the clip's bounds, rotation, exit flag and optional sound from an
 * AnimationProperties object. It turns the bounds into a centre point, substitutes a default end
 * frame when none is given, and hands off to a generator. The appear and fly generators write one
 * nested MovieClip, with a frame per step, at the start-frame key and a closing Place with an
 * audio stop at the end-frame key, while flash-once files one Place per frame. An entry that lands
 * on a key already in use is appended after a CRLF, so several effects can share a frame. The
 * generators also read the class-level clipName, slideWidth and slideHeight values, and flyMML
 * uses the class-level effectClipMML list as scratch space.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
    partial class animationsMML
    {
        /// <summary>
        /// Create MML for appear animation effect & does the Indexing for the frame
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForAppearEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // afterEffectObject and its soundEffectName must be non-null, because Length is read
            // below without a check.
            AfterEffect afterEffect = tempAnim.afterEffectObject;

            // soundPath stays empty when no sound is named; appearMML writes Audio tags only when
            // File.Exists finds the path, so an empty path produces no sound markup.
            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            // positionForModifiedClip gives the clip's bounding box; only its centre is used,
            // matching the center place point passed on below.
            PositionObjects position = tempAnim.positionForModifiedClip;

            double angle = tempAnim.Rotation;
            double startX, startY;

            // Turns the top-left box into its centre point, e.g. left 100 with width 50 gives
            // startX 125.
            startX = position.left + position.width / 2;
            startY = position.top + position.height / 2;

            string placePoint = "center";

            // A zero end frame means no duration was supplied, so the clip runs from startFrame to
            // frame 2; with startFrame 0 that yields three frames.
            if (endFrame == 0)
                endFrame = 2;

            // Rotation is passed as the angle, and IsExit decides whether the clip is hidden
            // (alpha 0) or shown (alpha 100) on every generated frame.
            appearMML(layer, startFrame, endFrame, startX, startY, placePoint, tempAnim.Rotation, tempAnim.IsExit, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// Create MML string for appear & disappear effect
        /// </summary>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="startX">Start X position</param>
        /// <param name="startY">Start Y position</param>
        /// <param name="placePoint">center or top</param>
        /// <param name="angle">Rotation</param>
        /// <param name="isExit">if first frame alpha = 0 : True otherwise false</param>
        /// <param name="annimatedFrames"> Collection of Animation frame & corresponding MML </param>
        private static void appearMML(int layer, int startFrame, int endFrame, double startX, double startY, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            // One builder serves both the start-frame clip and the end-frame entry, and it is
            // cleared in between.
            StringBuilder mmlString = new StringBuilder();

            // Emits one <frame> per frame number from startFrame to endFrame inclusive, e.g. 5..7
            // gives three frames; if endFrame is below startFrame nothing is written, yet an empty
            // string is still filed at startFrame.
            for (int i = startFrame; i <= endFrame; i++)
            {
                // Only the first iteration opens the nested clip: the Remove clears whatever sits
                // at this depth on the outer timeline before the MovieClip is declared at that
                // same depth.
                if (i == startFrame)
                {
                    mmlString.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");
                    // Streamed audio is started once, in the clip header, so it begins with the
                    // first frame; the end-frame entry written later stops it.
                    if (File.Exists(soundPath))
                        mmlString.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                }

                mmlString.Append("<frame>\r\n");
                // Every frame after the first begins with a bare Remove, and each frame then
                // places the clip again at the same centre, angle and alpha; the appear effect has
                // no motion, only visibility.
                if (i != startFrame)
                    mmlString.Append("<Remove />\r\n");

                // isExit fixes alpha for the whole run, 0 for exit and 100 otherwise; numbers use
                // the invariant culture so decimals are always written with a dot.
                if (isExit)
                    mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                else
                    mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");

                // The last frame stops the nested clip's playback and closes the MovieClip, while
                // earlier frames only close the frame; when startFrame equals endFrame a single
                // frame both opens and closes the clip.
                if (i == endFrame)
                    mmlString.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    mmlString.Append("</frame>\r\n");

            }

            //add record to annimatedFrames
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mmlString.ToString();
            else
                annimatedFrames.Add(startFrame, mmlString.ToString());

            // The clip has just been filed at startFrame: the Hashtable indexer returns null for a
            // missing key, so existing MML is extended after a CRLF and Add, which throws on a
            // duplicate key, runs only for a new key. The builder is then emptied for the
            // end-frame entry.
            mmlString.Remove(0, mmlString.Length);

            // At endFrame the sound started in the clip header is stopped, again only when the
            // file exists.
            if (File.Exists(soundPath))
                mmlString.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            // The end entry places the clip directly on the outer timeline at its centre with the
            // run's alpha, so it stays in that state after the nested clip stops; the place point
            // here is always center, whatever placePoint holds.
            if (isExit)
                mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
            else
                mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />");

            // When startFrame equals endFrame this appends to the entry just written under the
            // same key, so both pieces sit under one frame, separated by CRLF.
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + mmlString.ToString();
            else
                annimatedFrames.Add(endFrame, mmlString.ToString());

            // Results leave only through annimatedFrames, so the builder is cleared and dropped
            // once both entries are filed.
            mmlString.Remove(0, mmlString.Length);
            mmlString = null;
        }

        /// <summary>
        /// Create MML for FlashOnce animation effect & does the Indexing for the frame
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForFlashOnceEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // Unlike appear and fly, flash-once reads no sound, so no Audio tags are produced for
            // it.
            PositionObjects position = tempAnim.positionForModifiedClip;

            double angle = tempAnim.Rotation;
            double startX, startY;

            // Same centre point as the appear effect: left + width / 2 and top + height / 2.
            startX = position.left + position.width / 2;
            startY = position.top + position.height / 2;

            string placePoint = "center";

            // Default end frame is 2 when none is given; with startFrame 0 the flash spans frames
            // 0, 1 and 2.
            if (endFrame == 0)
                endFrame = 2;
            // tempAnim.Rotation is passed as the angle, and IsExit selects the blink pattern used
            // in flashOnceMML.
            flashOnceMML(layer, startFrame, endFrame, startX, startY, placePoint, tempAnim.Rotation, tempAnim.IsExit, ref annimatedFrames, extraTags);

        }

        /// <summary>
        /// Create MML string for FlashOnce effect for Flash once animation effect.
        /// </summary>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="startX">Start X position</param>
        /// <param name="startY">Start Y position</param>
        /// <param name="placePoint">center or top</param>
        /// <param name="angle">Rotation</param>
        /// <param name="isExit">if first frame alpha = 0 : True otherwise false</param>
        /// <param name="annimatedFrames"> Collection of Animation frame & corresponding MML </param>
        private static void flashOnceMML(int layer, int startFrame, int endFrame, double startX, double startY, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            // Unlike appearMML, no nested MovieClip is written: each step is a single Remove/Place
            // pair filed under its own absolute frame key.
            StringBuilder mmlString = new StringBuilder();

            // totalFrame counts the steps after the first, so the loop runs totalFrame + 1 times;
            // a negative value, from endFrame before startFrame, writes nothing.
            int totalFrame = endFrame - startFrame;
            for (int frameNum = 0; frameNum <= totalFrame; frameNum++)
            {
                // The exit pattern uses integer quarters q = totalFrame / 4: visible below q,
                // hidden below 2q, visible again until the last step, hidden on the last. For
                // startFrame 10 and endFrame 18, q = 2, so frames 10–11 get alpha 100, 12–13 get
                // 0, 14–17 get 100 and 18 gets 0.
                if (isExit)
                {
                    // When totalFrame is under 4, q is 0 and both quarter tests fail, so the clip
                    // shows on every step but the last; e.g. frames 0..2 give alpha 100, 100, 0.
                    if (frameNum < (totalFrame / 4))
                        mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                    else if (frameNum < (2 * (totalFrame / 4)))
                        mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                    else if (frameNum != totalFrame)
                        mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                    else
                        mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                }
                else
                {
                    // The non-exit case shows the clip on every step except the last, where alpha
                    // drops to 0.
                    if (frameNum != totalFrame)
                        mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                    else
                        mmlString.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\"  pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" depth=\"" + layer + "\" placepoint=\"" + placePoint + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                }



                //add record to annimatedFrames
                if (annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mmlString.ToString();
                else
                    annimatedFrames.Add(startFrame, mmlString.ToString());

                // Each step's Place has just been filed under the current startFrame key, appended
                // after a CRLF when other MML already sits there; emptying the builder lets the
                // next step start fresh.
                mmlString.Remove(0, mmlString.Length);

                // startFrame is a by-value parameter used as the running frame key, so advancing
                // it moves the next step to the following frame without affecting the caller.
                startFrame += 1;
            }
            mmlString = null;
        }

        /// <summary>
        /// Create MML for Fly XP animation effect & does the Indexing for the frame
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForFlyEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string directionType, ExtraTags extraTags)
        {
            // The sound path is read the same way as for appear; afterEffectObject and
            // soundEffectName must be non-null.
            AfterEffect afterEffect = tempAnim.afterEffectObject;

            string soundEffectPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundEffectPath = afterEffect.soundEffectName.ToString();

            PositionObjects position = tempAnim.positionForModifiedClip;

            double angle = tempAnim.Rotation;
            double startX, startY, width, height;


            // The centre point becomes the resting position of the flight; width and height are
            // kept because CreateFlyEffect uses them to place the clip just past the slide edges.
            startX = position.left + position.width / 2;
            startY = position.top + position.height / 2;
            width = position.width;
            height = position.height;

            string placePoint = "center";

            // Fly defaults to ending at frame 20 when no end frame is given, longer than the 2
            // used for appear and flash.
            if (endFrame == 0)
                endFrame = 20;

            // An empty directionType becomes "XP", which makes CreateFlyEffect take the direction
            // from the animation's after-effect parameters; a non-empty value is used as the
            // direction name unless it is itself "xp" in any casing.
            if (directionType.Length > 0)
                CreateFlyEffect(tempAnim, layer, startFrame, endFrame, startX, startY, width, height, placePoint, ref annimatedFrames, directionType, soundEffectPath, extraTags);
            else
                CreateFlyEffect(tempAnim, layer, startFrame, endFrame, startX, startY, width, height, placePoint, ref annimatedFrames, "XP", soundEffectPath, extraTags);
        }

        /// <summary>
        /// Create fly aniamtion based on direction
        /// </summary>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="left">Start left position</param>
        /// <param name="top">Start top position</param>
        /// <param name="width">Movie clip width</param>
        /// <param name="height">Movie clip height</param>
        /// <param name="placePoint">center or top</param>
        /// <param name="annimatedFrames"> Collection of Animation frame & corresponding MML </param>
        /// <param name="directionType"> 3000 XP or 2K </param>
        private static void CreateFlyEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, double left, double top, double width, double height, string placePoint, ref Hashtable annimatedFrames, string directionType, string soundPath, ExtraTags extraTags)
        {
            // left and top hold the centre coordinates passed in, not the box corner; each branch
            // below pairs them with an off-slide point.
            double angle = tempAnim.Rotation;

            // Any casing of "xp" is replaced by the Direction from GetAfterEffectParamsValue, so
            // the switch sees that name instead.
            if (directionType.ToLower() == "xp")
            {
                AfterEffectParameters aeParamsValue = tempAnim.GetAfterEffectParamsValue;
                directionType = aeParamsValue.Direction;
            }

            // Each direction has two labels with identical bodies. An entrance flies from an
            // off-slide point to the centre with isExit false, and an exit flies from the centre
            // to an off-slide point with isExit true, often with an extra 5-unit margin; labels
            // match exactly and case-sensitively.
            switch (directionType)
            {

                // Right: an entrance starts at x = slideWidth on the clip's row, and an exit ends
                // at slideWidth + 5, e.g. 725 for a 720-wide slide.
                case "msoAnimDirectionRight":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 5, top, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, top, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromRight":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 5, top, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, top, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Down-right: the off-slide point is the corner (slideWidth, slideHeight), with 5
                // added to x on exit only.
                case "msoAnimDirectionDownRight":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 5, slideHeight, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, slideHeight, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromBottomRight":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 5, slideHeight, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, slideHeight, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Up-right: the off-slide point is (slideWidth, -height), above the top edge by
                // the clip's height; exit adds 5 to x.
                case "msoAnimDirectionUpRight":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 5, -height, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, -height, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromTopRight":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 5, -height, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, -height, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Down-left: x = -width lies left of the slide and y = slideHeight + height lies
                // below it; exit adds 5 to y only.
                case "msoAnimDirectionDownLeft":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, slideHeight + Convert.ToDouble(height) + 5, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, slideHeight + Convert.ToDouble(height), left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromBottomLeft":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, slideHeight + Convert.ToDouble(height) + 5, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, slideHeight + Convert.ToDouble(height), left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Up-left: the off-slide point is (-width, -height) for both entrance and exit,
                // with no extra margin.
                case "msoAnimDirectionUpLeft":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, -height, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, -height, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromTopLeft":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, -height, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, -height, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Down: x stays at the centre; an entrance starts at y = slideHeight and an exit
                // ends at slideHeight + 5.
                case "msoAnimDirectionDown":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, left, slideHeight + 5, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, left, slideHeight, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromBottom":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, left, slideHeight + 5, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, left, slideHeight, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Up: an entrance starts at y = -height and an exit ends at -(height + 5), e.g.
                // -105 for a height of 100.
                case "msoAnimDirectionUp":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, left, -(height + 5), width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, left, -height, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                case "ppEffectFlyFromTop":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, left, -(height + 5), width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, left, -height, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Left: an entrance starts at x = -width and an exit ends at -(width + 5); y stays
                // on the clip's row.
                case "msoAnimDirectionLeft":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -(width + 5), top, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, top, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;


                // Only the exact text pEffectFlyFromLeft matches this label; any other unlisted
                // name falls to default, which produces the same left-side motion.
                case "pEffectFlyFromLeft":

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -(width + 5), top, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, top, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;

                // Any unrecognised direction, including a null or empty one from the after-effect
                // parameters, moves like Left.
                default:

                    if (tempAnim.IsExit)
                        flyMML(layer, startFrame, endFrame, left, top, -(width + 5), top, width, height, placePoint, angle, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, top, left, top, width, height, placePoint, angle, false, ref annimatedFrames, soundPath, extraTags);
                    break;
            }
        }

        /// <summary>
        /// Create Fly string for fly animation.
        /// </summary>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="startX">Start X position</param>
        /// <param name="startY">Start Y position</param>
        /// <param name="endX">End X position</param>
        /// <param name="endY">End Y position</param>
        /// <param name="width">Width of the object</param>
        /// <param name="height">Height of the object</param>
        /// <param name="placePoint">center or top</param>
        /// <param name="angle">Rotation</param>
        /// <param name="isExit">if first frame alpha = 0 : True otherwise false</param>
        /// <param name="annimatedFrames"> Collection of Animation frame & corresponding MML </param>

        private static void flyMML(int layer, int startFrame, int endFrame, double startX, double startY, double endX, double endY, double width, double height, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            // The shared class-level list is replaced on each call and collects one attribute
            // fragment per step; it is set back to null before returning.
            effectClipMML = new ArrayList();

            StringBuilder flyTo = new StringBuilder();

            // endFrame must not be below startFrame: with no steps the list stays empty, and
            // reading its last item further down throws.
            int totalFrame = endFrame - startFrame;
            double stepX = 0, stepY = 0;
            double tempX = 0.0;
            double tempY = 0.0;

            // Distance traveled in X & Y direction
            if (startX < 0) stepX = Math.Abs(endX - startX);
            else stepX = Math.Abs(startX - endX);

            // Both branches give the same absolute Y distance, as for X above; direction is
            // applied afterwards by the sign checks.
            if (startY < 0) stepY = Math.Abs(endY - startY);
            else stepY = Math.Abs(startY - endY);

            // The per-frame step is the distance over totalFrame, rounded to 3 decimals, with a
            // zero span treated as one frame to avoid dividing by zero; e.g. startX -50 to endX
            // 150 over 20 frames gives 200 / 20 = 10.
            stepX = Math.Round(stepX / (totalFrame == 0 ? 1 : totalFrame), 3);
            stepY = Math.Round(stepY / (totalFrame == 0 ? 1 : totalFrame), 3);

            // The step is made negative when moving toward smaller coordinates, e.g. an exit from
            // x 360 to -105 gets a negative stepX.
            if (startX > endX)
                stepX = -stepX;

            if (startY > endY)
                stepY = -stepY;

            // alpha is recomputed on each step from the position, so visibility follows where the
            // clip is relative to the slide area.
            int alpha = 0;
            for (int frameNum = 0; frameNum <= totalFrame; frameNum++)
            {
                // Each position is computed from the start rather than accumulated, so rounding
                // does not build up; X keeps 3 decimals, Y 2. In the example above, frame 5 gives
                // tempX = -50 + 10 × 5 = 0.
                tempX = Math.Round(startX + (stepX * frameNum), 3);
                tempY = Math.Round(startY + (stepY * frameNum), 2);

                // An exit keeps the clip visible until it is wholly past the left or top edge (x +
                // width < 0) or beyond the slide size plus the clip size, and always hides it on
                // the last step.
                if (isExit)
                {
                    if (((tempX + width) < 0) || (tempX > (slideWidth + width)))
                        alpha = 0;
                    else if (((tempY + height) < 0) || (tempY > (slideHeight + height)))
                        alpha = 0;
                    else if (frameNum == totalFrame)
                        alpha = 0;
                    else
                        alpha = 100;
                }
                else
                {
                    // An entrance hides the clip while its centre is below 0 or beyond the slide
                    // size plus the clip size; in the example frames 0–4 (tempX < 0) get alpha 0
                    // and frame 5 onward gets 100 if Y is in range. The last step is not forced
                    // hidden.
                    if (tempX < 0 || tempX > (slideWidth + width))
                        alpha = 0;
                    else if (tempY < 0 || tempY > (slideHeight + height))
                        alpha = 0;
                    else
                        alpha = 100;
                }

                // The last step writes the exact end point rather than the stepped value, so step
                // rounding cannot leave the clip short of its target.
                if (frameNum == totalFrame)//endPoint
                    flyTo.Append(" pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\" ");
                else
                    flyTo.Append(" pos=\"" + Convert.ToString(tempX, CultureInfo.InvariantCulture) + "," + Convert.ToString(tempY, CultureInfo.InvariantCulture) + "\" ");

                flyTo.Append("alpha=\"" + alpha + "\" ");

                // Each fragment reads  pos="x,y" alpha="a"  with leading and trailing spaces, so
                // it can be spliced between other Place attributes in the second pass.
                effectClipMML.Add(flyTo.ToString());
                flyTo.Remove(0, flyTo.Length);
            }
            // The second pass wraps the fragments into one nested MovieClip at this layer, one
            // frame per fragment: header on the first, a bare Remove on later ones, and a stop
            // script on the last.
            for (int i = 0; i < effectClipMML.Count; i++)
            {
                if (i == 0)
                    flyTo.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");

                flyTo.Append("<frame>\r\n");
                // Unlike appearMML, the audio start sits inside the first frame rather than before
                // it.
                if (i == 0 && File.Exists(soundPath))
                    flyTo.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");

                if (i != 0)
                    flyTo.Append("<Remove />\r\n");
                // Place attributes are assembled as placepoint, then the fragment's pos and alpha,
                // then depth and angle.
                flyTo.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[i].ToString() + "depth=\"" + layer + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");


                if (i == (effectClipMML.Count - 1))
                    flyTo.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    flyTo.Append("</frame>\r\n");
            }
            //add record to animation index

            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + flyTo.ToString();
            else
                annimatedFrames.Add(startFrame, flyTo.ToString());

            // The nested clip has been filed at startFrame, appended after a CRLF when that frame
            // already held MML, so the builder is emptied for the end entry.
            flyTo.Remove(0, flyTo.Length);

            // At endFrame the audio is stopped, again only when the sound file exists.
            if (File.Exists(soundPath))
                flyTo.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            // The end entry reuses the last fragment, so the outer timeline holds the clip at the
            // exact end point with the final step's alpha, which is 0 for an exit.
            flyTo.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[(effectClipMML.Count - 1)].ToString() + "depth=\"" + layer + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");


            //add record to animation index
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + flyTo.ToString();
            else
                annimatedFrames.Add(endFrame, flyTo.ToString());

            // With both entries filed, the builder and the shared list are released.
            flyTo.Remove(0, flyTo.Length);
            effectClipMML = null;
            flyTo = null;
        }

        /// <summary>
        /// Create MML for Crawl animation effect & does the Indexing for the frame
        /// </summary>
        /// <param name="tempAnim">Animation object</param>
        /// <param name="layer">Layer of the movie clip</param>
        /// <param name="startFrame">Start the effect</param>
        /// <param name="endFrame">End the effect</param>
        /// <param name="annimatedFrames">Collection of Frames & corresponding MML</param>
        private static void CreateMMLForCrawlEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {
            // Setup mirrors the fly effect: sound path, centre point, size and the center place
            // point.
            AfterEffect afterEffect = tempAnim.afterEffectObject;

            string soundPath = "";
            if (afterEffect.soundEffectName.Length > 0)
                soundPath = afterEffect.soundEffectName.ToString();

            PositionObjects position = tempAnim.positionForModifiedClip;

            double angle = tempAnim.Rotation;
            double startX, startY, width, height;

            startX = position.left + position.width / 2;
            startY = position.top + position.height / 2;
            width = position.width;
            height = position.height;

            string placePoint = "center";

            // Crawl also defaults to ending at frame 20 when no end frame is given.
            if (endFrame == 0)
                endFrame = 20;

            // A non-empty animation2000 value is forwarded unchanged, otherwise an empty string is
            // passed; animation2000 must not be null because Length is read directly.
            if (animation2000.Length > 0)
                CreateCrawlEffect(tempAnim, layer, startFrame, endFrame, startX, startY, width, height, placePoint, ref annimatedFrames, animation2000, soundPath, extraTags);
            else
                CreateCrawlEffect(tempAnim, layer, startFrame, endFrame, startX, startY, width, height, placePoint, ref annimatedFrames, "", soundPath, extraTags);
        }
    }
}
