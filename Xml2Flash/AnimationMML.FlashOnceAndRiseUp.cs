/*
 * Generates MML frame markup for two clip effects and stores it in the caller's frame-keyed
 * SortedList. Both methods read the clip's position, size and angle from clipPos and the effect
 * options (isexit, loop, soundeffect, newclipid) from attributeValue, decide whether positions
 * refer to the clip's center, and then emit Remove and Place element text for each frame. The
 * flash effect keeps the clip still and switches its alpha between 100 and 0. The rise-up effect
 * moves the clip vertically relative to the slideHeight and slideWidth fields while fading it. In
 * loop mode all frames are wrapped in one MovieClip under startFrame; otherwise each frame's
 * markup is appended under its own key (startFrame, startFrame+1 and so on), and any failure is
 * logged through exceptionObj instead of being rethrown.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using WelteVan;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {
        #region CreateMMLForFlashOnce
        /// <summary>
        /// Builds a flashing effect of framerate + 1 frames (endFrame - startFrame + 1), in which
        /// every frame places the clip at the same spot and only alpha changes. Existing text under
        /// a frame key is extended and never replaced, so several effects can share a frame. When
        /// subAnimation is true the frame loops write nothing; only the sound effect and, when
        /// looping, the loopSub field are set.
        /// </summary>
        private void CreateMMLForFlashOnce(int startFrame,int endFrame,int depth,StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation)
        {
            StringBuilder strMML = null;
            bool isLoop = false;
            try
            {
                strMML = new StringBuilder();
                double top = 0.0, angle = 0.0, left = 0.0;
                double sleft = 0.0, setop = 0.0, swidth = 0.0, sheight = 0.0;
                bool isExit = false;
                // Defaults to top-left placement; switched to center below when the clip is
                // rotated or clipPos names a placepoint.
                String placePoint = "left";
                // A missing position or size key leaves that value at 0.0; parsing uses the
                // invariant culture, so '.' is the decimal separator regardless of machine
                // settings.
                if (clipPos["left"] != null)
                    sleft = double.Parse(clipPos["left"].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    setop = double.Parse(clipPos["top"].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                    swidth = double.Parse(clipPos["width"].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    sheight = double.Parse(clipPos["height"].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                // isexit is required: a missing key throws on ToString, and the catch logs it
                // before anything, including the sound effect, is stored.
                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isExit = true;
                else
                    isExit = false;
                #region objectMomentFrame
                // The sound effect text goes under startFrame before any animation markup, so it
                // precedes the frames in that entry; an existing entry is extended by string
                // concatenation.
                if (objectMomentFrame[startFrame] != null)
                {
                    
                    if (attributeValue["soundeffect"] != null)
                    {
                        objectMomentFrame[startFrame] += attributeValue["soundeffect"].ToString();
                        
                    }
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                    {
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                        
                    }
                }
                #endregion
                // newclipid, when present, replaces the clip's own id in every Place element;
                // otherwise clipPos must hold a clipid entry.
                String clipID = "";
                if (attributeValue["newclipid"] != null)
                    clipID = attributeValue["newclipid"].ToString();
                else
                    clipID = clipPos["clipid"].ToString();
                // Looping is enabled only by the value T, compared case-insensitively; any other
                // value, or no loop key, leaves isLoop false.
                if (attributeValue["loop"] != null)
                {
                    String Loop = attributeValue["loop"].ToString();
                    if (String.Compare(Loop, "T",true)==0)
                        isLoop = true;
                    else
                        isLoop = false;
                }

                // For a sub-animation this only sets the shared loopSub field, because both frame
                // loops below skip their body when subAnimation is true.
                if (subAnimation)
                {
                    if (isLoop)
                        loopSub = true;
                }

                // An endFrame of 0 is read as frame 2, so startFrame 0 gives framerate 2 and three
                // frames (i = 0, 1, 2). If startFrame is greater than endFrame, framerate is
                // negative and no frames are emitted.
                if (endFrame == 0)
                    endFrame = 2;
                int framerate = endFrame - startFrame;
                // A value containing a minus sign is split on '-' and the text after the first
                // minus is parsed and negated, so "-45" gives -45.0; any other value is parsed
                // with the invariant culture.
                if (clipPos["angle"] != null)
                {
                    String str = clipPos["angle"].ToString();
                    if (str.LastIndexOf("-") !=-1)
                    {
                        String[] strangle = str.Split('-');
                        angle = - System.Convert.ToDouble(strangle[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                }
                // A nonzero angle forces center placement with pos at the clip's midpoint; for
                // example, left 100 and width 40 give x = 120. An unrotated clip uses the center
                // only when clipPos has a placepoint key, whatever its value.
                if (angle == 0.0)
                {
                    if (clipPos["placepoint"] != null)
                    {
                        placePoint = "center";
                        left = sleft + swidth / 2;
                        top = setop + sheight / 2;
                    }
                    else
                    {
                        left = sleft;
                        top = setop;
                    }
                }
                else
                {
                    placePoint = "center";
                    left = sleft + swidth / 2;
                    top = setop + sheight / 2;
                }               
               
               
                int i ;
                // Loop mode builds one MovieClip that holds every frame and stores it under
                // startFrame alone; the last frame calls this.play() and closes the clip.
                if (isLoop)
                {
                    for (i = 0; i <= framerate; i++)
                    {
                        if (subAnimation == false)
                        {
                            if (isExit)
                            {
                                // The first iteration clears whatever occupies this depth and
                                // opens the MovieClip at that depth.
                                if (i == 0)
                                {
                                    strMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                    strMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                                }
                                strMML.Append("\r\n <frame>");
                                // Every frame except the second one (i == 1) starts with a bare
                                // Remove inside the clip.
                                if ((i != 1))
                                    strMML.Append("\r\n <Remove/>");
                                // The exit flash uses integer quarters of framerate. For framerate
                                // 8, frames 0–1 have alpha 100, frames 2–3 have alpha 0, frames
                                // 4–7 have alpha 100 and frame 8 has alpha 0. For framerate 3,
                                // framerate/4 is 0, so frames 0–2 show at 100 and only frame 3 is
                                // hidden.
                                if (i < framerate/4)
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" +
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       100 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else if (i < 2 * (framerate / 4))
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       0 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" +
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else if (i != framerate)
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       100 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" +
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" +
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       0 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                // Only the last frame (i == framerate) closes both the frame and
                                // the MovieClip; earlier frames close just their own frame.
                                if (i == framerate)
                                    strMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                                else
                                    strMML.Append("\r\n </frame>");
                            }
                            else
                            {
                                // Same opening as the exit branch: clear the depth, then start the
                                // MovieClip that all frames of this effect share.
                                if (i == 0)
                                {
                                    strMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                    strMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                                }
                                strMML.Append("\r\n <frame>");
                                if (i != 1)
                                    strMML.Append("\r\n <Remove/>");
                                // Without an exit the clip is fully visible on every frame except
                                // the last, where alpha drops to 0.
                                if (i != framerate)
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," +
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       100 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" +
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," +
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       0 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                if (i == framerate)
                                    strMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                                else
                                    strMML.Append("\r\n </frame>");
                            }
                        }
                    }

                    // The whole MovieClip text is stored under the original startFrame key, after
                    // any sound effect already placed there.
                    if (subAnimation == false)
                    {
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] += strMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, strMML.ToString());
                        // The builder is emptied and dropped; nothing after this point in loop
                        // mode reads it.
                        strMML.Remove(0, strMML.Length);
                        if (strMML != null)
                            strMML = null;
                    }
                }

                else
                {
                    // Without looping each frame is stored on its own. Because startFrame advances
                    // after every frame, frame i lands under key startFrame + i of the value
                    // passed in.
                    for (i = 0; i <= framerate; i++)
                    {
                        if (subAnimation == false)
                        {
                            if (isExit)
                            {
                                // Same alpha schedule as the looping exit branch, but the elements
                                // go straight into the frame entry with no MovieClip wrapper or
                                // Remove-only lines.
                                if (i < framerate / 4)
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       100 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" +
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else if (i < 2 * (framerate / 4))
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," +
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       0 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else if (i != framerate)
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" +
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       100 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       0 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" +
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                            }
                            else
                            {
                                if (i != framerate)
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" +
                                                       left.ToString(CultureInfo.InvariantCulture) + "," + 
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       100 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }
                                else
                                {
                                    strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                                                       "\r\n\t<Place id=\"" + clipID + "\" pos=\"" + 
                                                       left.ToString(CultureInfo.InvariantCulture) + "," +
                                                       top.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 
                                                       0 + "\" depth=\"" + depth + "\" placepoint=\"" + 
                                                       placePoint + "\" angle=\"" + 
                                                       angle.ToString(CultureInfo.InvariantCulture) + "\" />");
                                }

                            }
                            // Appending instead of replacing keeps markup that the sound effect or
                            // other effects have already written for this frame.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] += strMML.ToString();
                            else
                                objectMomentFrame.Add(startFrame, strMML.ToString());
                            startFrame++;
                            // Emptying the builder stops the next key from receiving this frame's
                            // markup a second time.
                            strMML.Remove(0, strMML.Length);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // When exceptionObj is null the exception is dropped without any record; otherwise
                // its stack trace and message are logged under this method's code.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForFlashOnce_EC 005", true);
                    e = null;
                }
            }
        }
        #endregion
        #region CreateMMLForRiseUp
        /// <summary>
        /// Builds a rise-up effect over framerate + 1 frames. The clip keeps its x position and
        /// moves vertically against slideHeight while its alpha fades in or out. Positions and
        /// alpha are first computed into a list of attribute fragments, which are then wrapped
        /// either in one looping MovieClip under startFrame or stored one frame per consecutive
        /// key.
        /// </summary>
        private void CreateMMLForRiseUp(int startFrame, int endFrame, int depth, StringBuilder clipMML,Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame,bool subAnimation)
        {
            StringBuilder strMML = null;
            bool isLoop = false;
            try
            {
                strMML = new StringBuilder();
                double top = 0.0, angle = 0.0, left = 0.0;
                double sleft = 0.0, setop = 0.0, swidth = 0.0, sheight = 0.0;
                bool isExit = false;
                String placePoint = "left";

                if (clipPos["left"] != null)
                    sleft = (double.Parse(clipPos["left"].ToString(), NumberStyles.Float, 
                        NumberFormatInfo.InvariantInfo));
                if (clipPos["top"] != null)
                    setop = (double.Parse(clipPos["top"].ToString(), NumberStyles.Float, 
                        NumberFormatInfo.InvariantInfo));
                if (clipPos["width"] != null)
                    swidth = (double.Parse(clipPos["width"].ToString(), NumberStyles.Float, 
                        NumberFormatInfo.InvariantInfo));
                if (clipPos["height"] != null)
                    sheight = (double.Parse(clipPos["height"].ToString(), NumberStyles.Float, 
                        NumberFormatInfo.InvariantInfo));
                // isexit is required here too; a missing key is caught and logged before any entry
                // is written.
                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isExit = true;
                else
                    isExit = false;
                #region objectMomentFrame
                // Sound effect text is stored under startFrame ahead of the animation markup,
                // extending an existing entry when there is one.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                    {
                        objectMomentFrame[startFrame] += attributeValue["soundeffect"].ToString();
                        
                    }
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                    {
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                       
                    }
                }
                #endregion
                String clipID = "";
                if (attributeValue["newclipid"] != null)
                    clipID = attributeValue["newclipid"].ToString();
                else
                    clipID = clipPos["clipid"].ToString();
                // An endFrame of 0 is read as frame 20, so with startFrame 0 the effect spans 21
                // frames.
                if (endFrame == 0)
                    endFrame = 20;
                int framerate = endFrame - startFrame;
                // Same angle handling as the flash effect: text containing '-' is split, the part
                // after the first minus is parsed and negated, and anything else is parsed with
                // the invariant culture.
                if (clipPos["angle"] != null)
                {
                    String str = clipPos["angle"].ToString();
                    if (str.LastIndexOf("-") !=-1)
                    {
                        String[] strangle = str.Split('-');
                        angle = - System.Convert.ToDouble(strangle[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Float,
                            NumberFormatInfo.InvariantInfo);
                }
                if (attributeValue["loop"] != null)
                {
                    String Loop = attributeValue["loop"].ToString();
                    if (String.Compare(Loop, "T", true) == 0)
                        isLoop = true;
                    else
                        isLoop = false;
                }
                // A rotated clip, or one whose clipPos has a placepoint key, is positioned by its
                // center (left + width/2, top + height/2); otherwise by its top-left corner.
                if (angle == 0.0)
                {
                    if (clipPos["placepoint"] != null)
                    {
                        placePoint = "center";
                        left = (sleft + swidth / 2);
                        top = (setop + sheight / 2);
                    }
                    else
                    {
                        left = sleft;
                        top = setop;
                    }
                }
                else
                {
                    placePoint = "center";
                    left = (sleft + swidth / 2);
                    top = (setop + sheight / 2);
                }
                #region New Code For RiseUp
                // Holds one attribute fragment (pos, alpha, angle) per frame, in frame order; it
                // ends with framerate + 1 items when framerate is not negative.
                ArrayList MMLlist = new ArrayList();

                int j=0;
                Double step = 0;
                // About three quarters of the frames (rounded up) form the main phase and the rest
                // form the short phase. For example, framerate 20 gives framecount 15,
                // stepFrameCount 5 and step = 100/15, about 6.667 alpha per frame. A zero in
                // either division is replaced by 1, which keeps the steps finite.
                Double framecount = Math.Ceiling((Double)(((75.0 * (framerate == 0 ? 1 : framerate)) / 100)));
                Double stepFrameCount = framerate - framecount;
                step = 100 / (framecount == 0 ? 1.0 : framecount);
                Double midInitialStep = 0.0;
                Double stepMidTop = 0.0;
                // curtop holds the horizontal coordinate, taken from left, and stays the same on
                // every frame.
                Double curtop = left;
                Double curheight = 0;
                // stepMidTop spreads the distance from slideHeight to 20 units above the target
                // top over the main phase. midInitialStep spreads 18 units over the short phase,
                // for example 18 / 5 = 3.6 per frame. Both are rounded to four decimals.
                stepMidTop = Math.Round(((slideHeight - top + 20) / framecount),4);
                midInitialStep = Math.Round(18 / (stepFrameCount == 0 ? 1.0 : stepFrameCount),4);
                Double Fromalpha=0;
                for (int i = 0; i <= framerate; i++)
                {
                    // Exit motion: for i up to stepFrameCount the clip rises from top by
                    // midInitialStep per frame, then restarts at top and drops by stepMidTop per
                    // frame using the separate counter j. With 5 short frames of 3.6, it reaches
                    // top - 18 at i = 5 and is back at top at i = 6.
                    if (isExit)
                    {
                        if (i <= stepFrameCount)
                            curheight = top - (midInitialStep * i);
                        else
                        {
                            curheight = top + (stepMidTop * j);
                            j++;
                        }
                        // Exit alpha is 0 when the clip lies entirely left of, right of, above or
                        // below the slide, and on the last frame. During the rise it fades as 100
                        // - step*i, for example 100 - 33.33 = 66.67 at i = 5 with step 100/15;
                        // after that it is 100.
                        if (left + swidth < 0)
                        {
                            Fromalpha = 0;
                        }
                        else if (left >= slideWidth)
                        {
                            Fromalpha = 0;
                        }
                        else if (curheight + sheight < 0)
                        {
                            Fromalpha = 0;
                        }
                        else if (curheight >= (slideHeight))
                        {
                            Fromalpha = 0;
                        }
                        else if (i == framerate)
                        {
                            Fromalpha = 0;
                        }
                        else if (i <= stepFrameCount)
                            Fromalpha = 100 - (Math.Round(step * i, 2));
                        else
                            Fromalpha = 100;
                    }
                    else
                    {
                        // Entry motion: the clip starts at slideHeight and climbs stepMidTop per
                        // frame until i = framecount, where it sits about 20 units above top. It
                        // then sinks by midInitialStep per frame over the remaining stepFrameCount
                        // frames, 18 units in total, ending about 2 units above top.
                        if (i <= framecount)
                           curheight = Math.Round((slideHeight - stepMidTop * i),2);
                        else
                            curheight =  curheight + midInitialStep;
                        // Entry alpha is 0 whenever the anchor point is off the slide, which
                        // normally includes frame 0 because curheight starts at slideHeight.
                        // Otherwise it grows by step per frame to 100 at i = framecount and stays
                        // at 100.
                        if (left < 0)
                            Fromalpha = 0;
                        else if (left >= slideWidth)
                            Fromalpha = 0;
                        else if (curheight < 0)
                            Fromalpha = 0;
                        else if (curheight >= (slideHeight))
                            Fromalpha = 0;
                        else if (i <= framecount)
                            Fromalpha = (step * i);
                        else
                            Fromalpha = 100;

                    }
                    // The fragment starts with a space and ends with one, so when wrapped it fits
                    // between the placepoint attribute and the depth attribute.
                    strMML.Append(" pos=\"" + Convert.ToString(curtop, CultureInfo.InvariantCulture) + "," +
                     Convert.ToString(curheight, CultureInfo.InvariantCulture) + "\"");

                    strMML.Append(" alpha=\"" + Fromalpha.ToString(CultureInfo.InvariantCulture) + "\"");
                    strMML.Append(" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" ");
                    MMLlist.Add(strMML.ToString());
                    // Emptying the builder makes each list item hold only its own frame's
                    // attributes.
                    strMML.Remove(0, strMML.Length);

                }
                // Loop mode wraps all fragments in one MovieClip at this depth, opened on the
                // first item, and stores it under the unchanged startFrame.
                if (isLoop)
                {
                    for (int i = 0; i < MMLlist.Count; i++)
                    {
                        if (i == 0)
                        {
                            strMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                            strMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                        }
                        strMML.Append("\r\n <frame>");
                        // As in the flash effect, every frame except the second begins with a bare
                        // Remove.
                        if ((i != 1))
                            strMML.Append("\r\n <Remove/>");

                        strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                            "\r\n\t<Place id=\"" + clipID + "\" placepoint=\"" + placePoint + 
                            "\"" + MMLlist[i].ToString() + "depth=\"" + depth + "\" />");

                        // i == framerate marks the last list item because the list holds framerate
                        // + 1 fragments; that frame calls this.play() and closes the MovieClip.
                        if (i == framerate)
                            strMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                        else
                            strMML.Append("\r\n </frame>");
                    }
                    // The MovieClip text is appended after any sound effect or earlier markup
                    // already under startFrame.
                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] += strMML.ToString();
                    else
                        objectMomentFrame.Add(startFrame, strMML.ToString());
                    strMML.Remove(0, strMML.Length);
                    if (MMLlist != null)
                        MMLlist = null;
                    if (strMML != null)
                        strMML = null;
                }
                else
                {
                    // Without looping, each fragment becomes its own Remove and Place pair stored
                    // under startFrame, which then advances, so fragment i goes to key startFrame
                    // + i.
                    for (int i = 0; i < MMLlist.Count; i++)
                    {
                        strMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
                            "\r\n\t<Place id=\"" + clipID + "\" placepoint=\"" + placePoint + 
                            "\"" + MMLlist[i].ToString() + "depth=\"" + depth + "\" />");
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] += strMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, strMML.ToString());
                        // Emptying the builder keeps each frame key limited to its own Place
                        // element.
                        strMML.Remove(0, strMML.Length);
                        startFrame++;
                    }
                }
                if (MMLlist != null)
                    MMLlist = null;
                if (strMML != null)
                    strMML = null;
                #endregion
            }
            catch (Exception e)
            {
                // When exceptionObj is null a failure leaves no record; otherwise the stack trace
                // and message are logged under this method's code. Entries already written to
                // objectMomentFrame before the failure remain.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForRiseUp_EC 005", true);
                    e = null;
                }
            }
        }
        #endregion

    }
}
