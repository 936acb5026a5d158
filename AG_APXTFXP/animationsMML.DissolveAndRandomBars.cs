/*
 * Builds the frame markup for three build effects on a layer's clip: a dissolve made of random
 * 15-unit squares, random bars 5 units thick, and strips, whose frames come from strips. disolve
 * and randomBar follow one pattern: they emit a MovieClip in which each frame redraws a mask
 * shape, repeats every rectangle of the previous frame, adds new random ones, and places the clip
 * under that mask. The clip is stored at startFrame in annimatedFrames, and a closing step (sound
 * stop, final placement) is stored at endFrame; an existing entry at either key is extended, not
 * replaced. The CreateMMLFor methods read position, rotation, sound and direction from an
 * AnimationProperties and normalise the direction before calling their generator.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Globalization;
namespace WelteVan.CM.Rebuild.Flash
{
    partial class animationsMML
    {
        #region disolve
        /// <summary>
        /// Writes a dissolve for the clip on the given layer: the visible area under the mask grows
        /// by random 15x15 squares frame by frame, and the finished frames are appended to
        /// annimatedFrames at startFrame, with the closing placement at endFrame.
        /// </summary>
        private static void disolve(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            // A zero width or height is raised to 1 before the area and random ranges are derived
            // from it; negative sizes are left as they are.
            if (width == 0)
            {
                width = 1;
            }
            if (height == 0)
            {
                height = 1;
            }

            // The seed depends only on the width, so two calls with the same width draw the same
            // square positions. For example, a width of 300 gives seed 30.
            Random random = new Random(Convert.ToInt32(width / 10));
            double x = 0.0;
            double y = 0.0;
            // rec is the total number of squares for the whole effect, one per 30 square units of
            // area. For example, 300 x 150 gives 45000 / 30 = 1500.
            double rec = (width * height) / 30;
            StringBuilder strb = new StringBuilder();
            double totalFrames = endFrame - startFrame;
            int currFrame = startFrame;
            double totalwidth = width / 15;
            double maxx = startX + width;
            double maxy = startY + height;

            ArrayList ESTarr = new ArrayList();
            ArrayList drawortest = new ArrayList();
            StringBuilder strb1 = new StringBuilder();
            // Squares added per frame. With rec 1500 and frames 10 to 20, this is 1500 / 10 = 150.
            // When start and end frame are equal, the divisor becomes 1 so there is no division by
            // zero.
            Decimal recsPerFrame = Convert.ToInt32(rec / ((totalFrames == 0) ? 1 : totalFrames));
            try
            {
                // The bound is inclusive, so the clip has totalFrames + 1 frames. Frames 10 to 20
                // produce 11 frames.
                for (int framesdone = 0; framesdone <= totalFrames; framesdone++)
                {
                    // MaskId is a shared class field. It is raised before each frame, so each
                    // frame of this call names a mask shape one id higher than the previous frame.
                    MaskId++;
                    if (framesdone == 0)
                    {
                        // Only the first frame clears the layer's depth and opens the MovieClip.
                        // The last frame closes it.
                        strb.Append("<Remove depth=\"" + layer + "\" />\r\n" + "<MovieClip depth=\"" + layer + "\" >\r\n");
                    }

                    strb.Append("<frame>\r\n");
                    if (framesdone == 0)
                        if (File.Exists(soundPath))
                            strb.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                    // From the second frame on, the previous frame's shape and mask are removed
                    // before the new ones are drawn.
                    if (framesdone != 0)
                    {
                        strb.Append("<Remove />\r\n");
                    }

                    strb.Append("<Shape id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\" " + "flags=\"mask\" " + ">\r\n");
                    strb.Append("<FillColor color=\"0xF00000\"/>\r\n");

                    // On exit, a rectangle covering the full bounds is drawn into the mask first,
                    // ahead of the squares. This is the only difference between the two branches.
                    if (isExit)
                    {
                        strb.Append(("\t<Rect pos=\"" + (startX) + "," + (startY) + "\" " + "size=\"" + (width) + "," + (height) + "\" " + "/>" + "\r\n"));

                        // The bound is inclusive, so each frame adds recsPerFrame + 1 squares, for
                        // example 151 when recsPerFrame is 150.
                        for (ushort recsCreated = 0; recsCreated <= recsPerFrame; recsCreated++)
                        {

                            // The bounds are rounded to int, and Random.Next excludes its upper
                            // bound, so a square's top-left corner lies from startX up to one less
                            // than the rounded maxx. A square can therefore extend up to 15 units
                            // past the right and bottom edges.
                            x = random.Next(Convert.ToInt32(startX), Convert.ToInt32(maxx));
                            y = random.Next(Convert.ToInt32(startY), Convert.ToInt32(maxy));
                            // Before the first new square, the previous frame's squares (the
                            // single string held in ESTarr) are copied into this frame and into
                            // the running set strb1, then dropped from ESTarr. Every frame
                            // therefore shows all earlier squares plus its own.
                            if (recsCreated == 0 && ESTarr.Count > 0)
                            {
                                strb.Append(ESTarr[recsCreated].ToString());
                                strb1.Append(ESTarr[recsCreated].ToString());
                                ESTarr.RemoveAt(0);
                            }
                            #region code for entry and exit
                            // Each rectangle goes to strb1, the set carried into the next frame,
                            // as well as to strb, the markup of this frame.
                            strb1.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (15) + "," + (15) + "\" " + "/>" + "\r\n"));
                            strb.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (15) + "," + (15) + "\" " + "/>" + "\r\n"));
                            #endregion

                            drawortest.Add(x);
                        }
                        // ESTarr holds at most one entry between frames: all squares drawn so far.
                        // strb1 is emptied so the next frame can rebuild it.
                        ESTarr.Add(strb1.ToString());
                        strb1.Remove(0, strb1.Length);
                    }
                    else
                    {
                        for (ushort recsCreated = 0; recsCreated <= recsPerFrame; recsCreated++)
                        {
                            x = random.Next(Convert.ToInt32(startX), Convert.ToInt32(maxx));
                            y = random.Next(Convert.ToInt32(startY), Convert.ToInt32(maxy));

                            if (recsCreated == 0 && ESTarr.Count > 0)
                            {
                                strb.Append(ESTarr[recsCreated].ToString());
                                strb1.Append(ESTarr[recsCreated].ToString());
                                ESTarr.RemoveAt(0);
                            }
                            strb1.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (15) + "," + (15) + "\" " + "/>" + "\r\n"));
                            strb.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (15) + "," + (15) + "\" " + "/>" + "\r\n"));
                            drawortest.Add(x);
                        }
                        ESTarr.Add(strb1.ToString());
                        strb1.Remove(0, strb1.Length);
                    }

                    strb.Append("</Shape>\r\n");
                    strb.Append("<Mask id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\">\r\n");
                    // The clip is placed under the mask, centred on the middle of the bounds, with
                    // the given rotation and full opacity.
                    strb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" " + "pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" alpha=\"100\" />\r\n");
                    strb.Append("</Mask>\r\n");

                    // The last frame stops playback and closes the MovieClip. framesdone counts
                    // whole frames, so it equals totalFrames exactly on the last pass.
                    if (framesdone == totalFrames)
                        strb.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                    else
                        strb.Append("</frame>\r\n");
                }
            }
            catch (Exception e)
            {
                // Any exception ends the frame loop early. It is discarded, and whatever markup
                // was built so far is still stored below, possibly with the MovieClip left
                // unclosed.
                e = null;
            }

            // The Hashtable indexer returns null for a missing key. A frame that already has
            // markup gets this clip appended after a line break; otherwise a new entry is added.
            if (annimatedFrames[startFrame] != null)
            {
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + strb.ToString();
            }
            else
            {
                annimatedFrames.Add(startFrame, strb.ToString());
            }

            // The builder is reused for the closing markup at endFrame. If endFrame equals
            // startFrame, this text is appended to the same entry after the clip.
            strb.Remove(0, strb.Length);
            if (File.Exists(soundPath))
                strb.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            // After the effect, the clip is placed again directly at its layer depth: with alpha 0
            // after an exit, so it stays hidden, and alpha 100 after an entry.
            if (isExit)
            {
                strb.Append("<Remove depth=\"" + layer + "\" />" + "<Place id=\"" + clipName + "Clip_" + layer + "\" " + "depth=\"" + layer + "\" " + "pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" alpha=\"0\" " + "/>");
            }
            else
            {
                strb.Append("<Remove depth=\"" + layer + "\" />" + "<Place id=\"" + clipName + "Clip_" + layer + "\" " + "depth=\"" + layer + "\" " + "pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
            }

            if (annimatedFrames[endFrame] != null)
            {
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + strb.ToString();
            }
            else
            {
                annimatedFrames.Add(endFrame, strb.ToString());
            }
            strb.Remove(0, strb.Length);
            strb = null;
        }
        #endregion

        /// <summary>
        /// Collects the sound name, bounds, rotation and direction for a random-bars effect from
        /// tempAnim and passes them to randomBar.
        /// </summary>
        private static void CreateMMLForRandomBar(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {

            AfterEffect afterEffectObj = tempAnim.afterEffectObject;
            string sound = "";

            if (afterEffectObj.soundEffectName.Length > 0)
                sound = afterEffectObj.soundEffectName.ToString();

            PositionObjects temp = tempAnim.positionForModifiedClip;
            double left = temp.left;
            double top = temp.top;
            double width = temp.width;
            double height = temp.height;
            double rotation = tempAnim.rotation;
            int totalFrames = endFrame - startFrame;
            string direction = "";
            // A non-empty animation2000 value takes precedence over the direction stored in the
            // after-effect parameters.
            if (animation2000.Length > 0)
                direction = animation2000;
            else
            {
                AfterEffectParameters afterEffectVlaue = tempAnim.GetAfterEffectParamsValue;
                direction = afterEffectVlaue.direction;
            }
            // Both naming styles are reduced to "across" or "vertical". Any other value passes
            // through unchanged, and randomBar treats every value except "across" as vertical
            // bars.
            switch (direction)
            {
                case "msoAnimDirectionHorizontal":
                    direction = "across";
                    break;
                case "msoAnimDirectionVertical":
                    direction = "vertical";
                    break;
                case "ppEffectRandomBarsHorizontal":
                    direction = "across";
                    break;
                case "ppEffectRandomBarsVertical":
                    direction = "vertical";
                    break;
            }           
            randomBar(layer, startFrame, endFrame, left, top, width, height, direction, rotation, tempAnim.isExit, ref annimatedFrames, sound, extraTags);
        }

        /// <summary>
        /// Writes random bars: full-width horizontal bars 5 units high ("across") or full-height
        /// vertical bars 5 units wide. They accumulate frame by frame under a mask, using the same
        /// frame and storage scheme as disolve.
        /// </summary>
        private static void randomBar(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {

            // The seed is taken before the zero-width guard, so a width of 0 seeds with 0. Here
            // only the width is guarded, not the height.
            Random random = new Random(Convert.ToInt32(width / 10));
            double x = 0.0;
            double y = 0.0;
            double temp;
            if (width == 0)
            {
                width = 1;
            }
            // rec is the number of bars over the whole effect. For "across" it is (width * height)
            // / (width * 5) = height / 5; otherwise it is width / 5. For example, a height of 100
            // gives 20 horizontal bars.
            if (type == "across")
            {
                temp = (width * height) / (width * 5);
            }
            else
            {
                temp = width / 5;
            }
            double rec = temp;
            StringBuilder strb = new StringBuilder();
            double totalFrames = endFrame - startFrame;
            int currFrame = startFrame;
            double totalwidth = width / 10;
            double maxx = startX + width;
            double maxy = startY + height;

            ArrayList ESTarr = new ArrayList();
            StringBuilder strb1 = new StringBuilder();
            // With 20 bars over frames 0 to 20, this is 20 / 20 = 1. The inclusive loop below then
            // adds 2 bars to each of the 21 frames.
            Decimal recsPerFrame = Convert.ToInt32(rec / ((totalFrames == 0) ? 1 : totalFrames));
            for (int framesdone = 0; framesdone <= totalFrames; framesdone++)
            {
                MaskId++;
                if (framesdone == 0)
                {
                    strb.Append("<Remove depth=\"" + layer + "\" />\r\n" + "<MovieClip depth=\"" + layer + "\" >\r\n");
                }

                strb.Append("<frame>\r\n");
                if (framesdone == 0)
                    if (File.Exists(soundPath))
                        strb.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                if (framesdone != 0)
                {
                    strb.Append("<Remove />\r\n");
                }

                strb.Append("<Shape id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\" " + "flags=\"mask\" " + ">\r\n");
                strb.Append("<FillColor color=\"0xF00000\"/>\r\n");

                if (isExit)
                {
                    #region Left Right

                    // As in disolve, an exit frame first fills the full bounds, then draws the
                    // carried-over and new bars.
                    strb.Append(("\t<Rect pos=\"" + (Convert.ToString(startX, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(startY, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (Convert.ToString(width, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(height, CultureInfo.InvariantCulture)) + "\" " + "/>" + "\r\n"));


                    for (ushort recsCreated = 0; recsCreated <= recsPerFrame; recsCreated++)
                    {
                        // The previous frame's bars are carried into this frame the same way as in
                        // disolve, so bars only accumulate and are never removed.
                        if (recsCreated == 0 && ESTarr.Count > 0)
                        {
                            strb.Append(ESTarr[recsCreated].ToString());
                            strb1.Append(ESTarr[recsCreated].ToString());
                            ESTarr.RemoveAt(0);
                        }
                        // A horizontal bar starts at startX, spans the full width and sits at a
                        // random y from startY up to one below the rounded maxy.
                        if (type == "across")
                        {
                            y = random.Next(Convert.ToInt32(startY), Convert.ToInt32(maxy));
                            strb1.Append(("\t<Rect pos=\"" + (Convert.ToString(startX, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (Convert.ToString(width, CultureInfo.InvariantCulture)) + "," + (5) + "\" " + "/>" + "\r\n"));
                            strb.Append(("\t<Rect pos=\"" + (Convert.ToString(startX, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (Convert.ToString(width, CultureInfo.InvariantCulture)) + "," + (5) + "\" " + "/>" + "\r\n"));
                        }
                        else
                        {
                            // Any type other than "across" draws a vertical bar at a random x,
                            // spanning the full height from startY.
                            x = random.Next(Convert.ToInt32(startX), Convert.ToInt32(maxx));

                            strb1.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(startY, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (5) + "," + (Convert.ToString(height, CultureInfo.InvariantCulture)) + "\" " + "/>" + "\r\n"));
                            strb.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(startY, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (5) + "," + (Convert.ToString(height, CultureInfo.InvariantCulture)) + "\" " + "/>" + "\r\n"));
                        }
                    }
                    ESTarr.Add(strb1.ToString());
                    strb1.Remove(0, strb1.Length);
                }
                #endregion

                else
                {
                    for (ushort recsCreated = 0; recsCreated <= recsPerFrame; recsCreated++)
                    {
                        if (recsCreated == 0 && ESTarr.Count > 0)
                        {
                            strb.Append(ESTarr[recsCreated].ToString());
                            strb1.Append(ESTarr[recsCreated].ToString());
                            ESTarr.RemoveAt(0);
                        }
                        if (type == "across")
                        {
                            y = random.Next(Convert.ToInt32(startY), Convert.ToInt32(maxy));

                            strb1.Append(("\t<Rect pos=\"" + (Convert.ToString(startX, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (Convert.ToString(width, CultureInfo.InvariantCulture)) + "," + (5) + "\" " + "/>" + "\r\n"));
                            strb.Append(("\t<Rect pos=\"" + (Convert.ToString(startX, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (Convert.ToString(width, CultureInfo.InvariantCulture)) + "," + (5) + "\" " + "/>" + "\r\n"));
                        }
                        else
                        {
                            x = random.Next(Convert.ToInt32(startX), Convert.ToInt32(maxx));

                            strb1.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(startY, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (5) + "," + (Convert.ToString(height, CultureInfo.InvariantCulture)) + "\" " + "/>" + "\r\n"));
                            strb.Append(("\t<Rect pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(startY, CultureInfo.InvariantCulture)) + "\" " + "size=\"" + (5) + "," + (Convert.ToString(height, CultureInfo.InvariantCulture)) + "\" " + "/>" + "\r\n"));
                        }
                    }
                    ESTarr.Add(strb1.ToString());
                    strb1.Remove(0, strb1.Length);
                }

                strb.Append("</Shape>\r\n");
                strb.Append("<Mask id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\">\r\n");
                strb.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" " + "pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
                strb.Append("</Mask>\r\n");

                if (framesdone == totalFrames)
                    strb.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    strb.Append("</frame>\r\n");
            }

            // This method has no try/catch, so an exception such as one from Random.Next reaches
            // the caller before anything is stored in annimatedFrames.
            if (annimatedFrames[startFrame] != null)
            {
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + strb.ToString();
            }
            else
            {
                annimatedFrames.Add(startFrame, strb.ToString());
            }

            strb.Remove(0, strb.Length);

            if (File.Exists(soundPath))
                strb.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            // The closing placement matches disolve: alpha 0 after an exit and alpha 100 after an
            // entry, stored at endFrame.
            if (isExit)
            {
                strb.Append("<Remove depth=\"" + layer + "\" />" + "<Place id=\"" + clipName + "Clip_" + layer + "\" " + "depth=\"" + layer + "\" " + "pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" alpha=\"0\" " + "/>");
            }
            else
            {
                strb.Append("<Remove depth=\"" + layer + "\" />" + "<Place id=\"" + clipName + "Clip_" + layer + "\" " + "depth=\"" + layer + "\" " + "pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
            }

            if (annimatedFrames[endFrame] != null)
            {
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + strb.ToString();
            }
            else
            {
                annimatedFrames.Add(endFrame, strb.ToString());
            }
            strb.Remove(0, strb.Length);
            strb = null;
        }

        /// <summary>
        /// Collects the sound name, bounds, rotation and direction for a strips effect and passes
        /// them to strips.
        /// </summary>
        private static void CreateMMLForStrips(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
        {

            AfterEffect afterEffectObj = tempAnim.afterEffectObject;
            string sound = "";

            if (afterEffectObj.soundEffectName.Length > 0)
                sound = afterEffectObj.soundEffectName.ToString();

            PositionObjects temp = tempAnim.positionForModifiedClip;
            double left = temp.left;
            double top = temp.top;
            double width = temp.width;
            double height = temp.height;
            double rotation = tempAnim.rotation;
            int totalFrames = endFrame - startFrame;
            string direction = "";
            // animation2000 names are first turned into the matching msoAnimDirection names. A
            // non-empty value that matches none of the four cases leaves direction as the empty
            // string.
            if (animation2000.Length > 0)
            {
                switch (animation2000)
                {
                    case "ppEffectStripsRightDown":
                        direction = "msoAnimDirectionDownRight";
                        break;
                    case "ppEffectStripsLeftDown":
                        direction = "msoAnimDirectionDownLeft";
                        break;
                    case "ppEffectStripsLeftUp":
                        direction = "msoAnimDirectionUpLeft";
                        break;
                    case "ppEffectStripsRightUp":
                        direction = "msoAnimDirectionUpRight";
                        break;
                }
            }
            else
            {
                AfterEffectParameters afterEffectVlaue = tempAnim.GetAfterEffectParamsValue;
                direction = afterEffectVlaue.direction;
            }

            // The four diagonal directions get their short names, such as "RightDown" and
            // "DownLeft". Any other value, including an empty string, is passed on unchanged.
            switch (direction)
            {
                case "msoAnimDirectionDownRight":
                    direction = "RightDown";
                    break;
                case "msoAnimDirectionDownLeft":
                    direction = "DownLeft";
                    break;
                case "msoAnimDirectionUpLeft":
                    direction = "UpLeft";
                    break;
                case "msoAnimDirectionUpRight":
                    direction = "UpRight";
                    break;
            }
            strips(layer, startFrame, endFrame, left, top, width, height, direction, rotation, tempAnim.isExit, ref annimatedFrames, sound, extraTags);

        }
    }
}
