/*
 * Turns a list of "x,y" position strings for one shape into timeline markup text and merges it
 * into objectMomentFrame, a SortedList keyed by frame number. For a sub animation it writes no
 * markup and only records the positions into class-level lists. The loop and rewindatend
 * attributes pick one of four layouts: a MovieClip that runs the path once or forward then
 * backward and ends with a play or stop script, or plain placements spread over consecutive
 * main-timeline frames. frameTick sets how many positions share one frame. Any exception is logged
 * through exceptionObj when it exists and is otherwise dropped.
 */
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;

 namespace PRIRIRIO.Xml2Flash
{
    partial class AnimationMML
    {
        #region Body Animation
        /// <summary>
        /// Add the required moments for the shape animation
        /// </summary>
        private void AnimationStartMML(int depth, int startFrame, double totalFrames, string placepoint,double angle, Hashtable clipPos, ArrayList positionXY, SortedList objectMomentFrame, Hashtable attributeValue, string AnimationType, bool isExit, bool subAnimation)
        {
            // objMmk collects the markup for the chosen layout. The MovieClip layouts merge it
            // into objectMomentFrame once, after the whole path is built. The plain-frame layout
            // merges and clears it after every single placement.
            StringBuilder objMmk = null;
            bool loop = false;
            bool rewindAtEnd = false;
            // zeroAlpha is true while no <frame> element is open. The next placement opens a frame
            // and clears the flag, and reaching a frameTick boundary closes the frame and sets the
            // flag again. It starts true so the first placement opens the first frame.
            bool zeroAlpha = true;
            // frameTick is kept as a double, so the later i % frameTick tests use floating-point
            // remainder. This is exact because both operands are whole numbers.
            double frameTick = 0;
            string loopStr = "";
            string rewindAtEndStr = "";
            // All work runs inside one try, so a failure part way leaves in place whatever was
            // already merged into objectMomentFrame. That means the sound effect text, and in the
            // plain-frame layout every placement written before the failure.
            try
            {
                // The non-generic SortedList indexer returns null for a missing key, so this test
                // chooses between appending to the existing text at startFrame and adding a new
                // entry. Add alone would throw on a key that is already present. The sound effect
                // goes in first, so it precedes this shape's placements in that frame.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                }

                // When newclipid is given, it replaces the clip id from clipPos in every Place
                // element below. Otherwise clipPos must contain clipid, or ToString on the null
                // entry throws and control jumps to the catch.
                string animationId = "";
                if (attributeValue["newclipid"] != null)
                    animationId = attributeValue["newclipid"].ToString();
                else
                    animationId = clipPos["clipid"].ToString();

                // Only the value "T", compared case-insensitively, turns looping on. Any other
                // text, such as "F" or "true", leaves it off, and a missing attribute keeps the
                // default false.
                if (attributeValue["loop"] != null)
                {
                    loopStr=attributeValue["loop"].ToString();
                    if (string.Compare(loopStr, "T", true) == 0)
                        loop=true;
                    else
                        loop=false;
                }

                // Same rule as loop: "t" or "T" enables a second, reversed pass over the path;
                // anything else disables it.
                if (attributeValue["rewindatend"] != null)
                {
                    rewindAtEndStr=attributeValue["rewindatend"].ToString();
                    if (string.Compare(rewindAtEndStr, "T", true) == 0)
                        rewindAtEnd = true;
                    else
                        rewindAtEnd = false;
                }

                // A sub animation emits no markup of its own. It empties the shared position lists
                // and forces the placement point to center before the branches below refill
                // posXSub and posYSub. loopSub is only set here when loop is on; this method does
                // not clear it.
                if (subAnimation)
                {
                    if (loop)
                        loopSub = true;
                    posXSub.Clear();
                    posYSub.Clear();
                    placepointSub = "center";
                }

                objMmk = new StringBuilder();
                string positionX = "";
                string positionY = "";
                // frameTick is the number of positions placed per frame, rounded up so the path
                // fits in totalFrames frames. For example, 10 positions over 4 frames give
                // ceil(2.5) = 3, so frames close after i = 3, 6 and 9. A totalFrames of 0 is
                // treated as 1, which puts every position in a single frame.
                frameTick = Math.Ceiling(Convert.ToDouble(positionXY.Count) / (totalFrames == 0 ? 1 : totalFrames));

                // Four layouts follow: loop with rewind, loop alone, rewind alone, and neither.
                // Only the last writes straight onto consecutive main-timeline frames. The other
                // three wrap all their frames in one MovieClip element stored at startFrame.
                if (loop)
                {
                    if (rewindAtEnd)
                    {
                        // Pass j = 1 walks the path forward. Pass j = 2 first reverses the list
                        // and walks it again, so the clip moves out and back before its closing
                        // script. The open or closed frame state in zeroAlpha carries across the
                        // passes, so a frame left open at the end of the first pass is continued
                        // by the second.
                        for (int j = 1; j <= 2; j++)
                        {
                            if (j == 1)
                            {
                                // The Remove and MovieClip opening tags are written only for real
                                // output; a sub animation never stores objMmk.
                                if (subAnimation == false)
                                {
                                    objMmk.Append("\r\n  <Remove depth=\"" + depth + "\" />");
                                    objMmk.Append("\r\n  <MovieClip depth=\"" + depth + "\" >");
                                }
                            }
                            else
                                positionXY.Reverse();
                            // ArrayList.Reverse in the second pass reorders the caller's list
                            // object in place, so the caller sees the positions reversed
                            // afterwards. Placement starts at index 1, so positionXY[0] is never
                            // placed in markup, and with fewer than two positions the body never
                            // runs.
                            for (int i = 1; i < positionXY.Count; i++)
                            {
                                // The effect name is compared case-insensitively. Only a bounce
                                // that is an exit behaves differently, by placing its last
                                // position with alpha 0. Bounce entries and all other effects
                                // write alpha 100 for every point.
                                if (string.Compare(AnimationType, "msoAnimEffectBounce", true) == 0)
                                {
                                    if (isExit == false)
                                    {
                                        if (subAnimation == false)
                                        {
                                            // Opens a frame only when the previous one was closed
                                            // at a frameTick boundary, or at the very start.
                                            if (zeroAlpha)
                                            {
                                                objMmk.Append("\r\n <frame>");
                                                zeroAlpha = false;
                                            }

                                            // Every placement after the first gets a bare
                                            // <Remove/>. The test uses i, not the position within
                                            // the frame, so the tag also appears right after a new
                                            // frame opens. In the reversed pass i restarts at 1,
                                            // so its first placement gets none.
                                            if (i != 1)
                                                objMmk.Append("\r\n <Remove/>");
                                            // Each placement removes what is at this depth and
                                            // places the clip again at the next point. The angle
                                            // is written with the invariant culture, so its
                                            // decimal separator is a dot on any system locale.
                                            objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");

                                            // With frameTick 3, the frame closes after i = 3, 6
                                            // and 9, and zeroAlpha makes the following placement
                                            // open a new one.
                                            if (i % frameTick == 0)
                                            {
                                                objMmk.Append("\r\n </frame>");
                                                zeroAlpha = true;
                                            }
                                        }
                                        else
                                        {
                                            // Splits "x,y". The trimmed text up to and including
                                            // the first comma, minus that comma, is x; the text
                                            // after it is y. For example, " 120,45 " gives "120"
                                            // and "45". Without a comma IndexOf returns -1, so x
                                            // becomes empty and y holds the whole string.
                                            positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                            // Each step records the previous point i - 1, so index
                                            // 0 is included and the final point is added only on
                                            // the last iteration. Each pass therefore adds one
                                            // entry per position to posXSub and posYSub.
                                            if (i == positionXY.Count - 1)
                                            {
                                                positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                positionX = positionX.Replace(",", "");
                                                posXSub.Add(positionX);
                                                positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                posYSub.Add(positionY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (subAnimation == false)
                                        {
                                            // Frame opening and the bare <Remove/> follow the same
                                            // rule as in the entry case above.
                                            if (zeroAlpha)
                                            {
                                                objMmk.Append("\r\n <frame> ");
                                                zeroAlpha = false;
                                            }
                                            if (i != 1)
                                                objMmk.Append("\r\n <Remove/>");
                                            // Only the last point of each pass is placed fully
                                            // transparent. In the rewind layout that happens at
                                            // the turn-around and again at the end of the reversed
                                            // pass.
                                            if (i == positionXY.Count - 1)
                                            {
                                                objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 0 + "\" />");
                                            }
                                            else
                                            {
                                                objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                            }

                                            // The frame boundary is tested after the placement, so
                                            // the point at the boundary still belongs to the frame
                                            // being closed.
                                            if (i % frameTick == 0)
                                            {
                                                objMmk.Append("\r\n </frame>");
                                                zeroAlpha = true;
                                            }
                                        }
                                        else
                                        {
                                            // Same "x,y" split as the markup-free entry path,
                                            // applied to the previous point.
                                            positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                            if (i == positionXY.Count - 1)
                                            {
                                                positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                positionX = positionX.Replace(",", "");
                                                posXSub.Add(positionX);
                                                positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                posYSub.Add(positionY);
                                                // alphaSub receives 0 on the final iteration and 100
                                                // on every earlier one, matching the alpha the
                                                // markup path writes for the same iterations.
                                                alphaSub.Add(0);
                                            }
                                            else
                                                alphaSub.Add(100);
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-bounce effects use the same frame grouping as the bounce
                                    // entry case, with alpha 100 for every point.
                                    if (subAnimation == false)
                                    {
                                        if (zeroAlpha)
                                        {
                                            objMmk.Append("\r\n <frame> ");
                                            zeroAlpha = false;
                                        }

                                        if (i != 1)
                                            objMmk.Append("\r\n <Remove/>");
                                        // Same Remove-then-Place pair as above, with the current
                                        // point from positionXY.
                                        objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                        if (i % frameTick == 0)
                                        {
                                            objMmk.Append("\r\n </frame>");
                                            zeroAlpha = true;
                                        }
                                    }
                                    else
                                    {
                                        // The sub path records positions only; no alpha list entry
                                        // is made for non-bounce effects.
                                        positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                        if (i == positionXY.Count - 1)
                                        {
                                            positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                        }
                                    }
                                }
                            }

                            // After the reversed pass, a frame whose script calls play closes the
                            // MovieClip, so playback returns to its first frame. If the last frame
                            // was already closed, a new <frame> is opened just to hold the script.
                            if (j == 2)
                                objMmk.Append((zeroAlpha ? "\r\n <frame>" : "") + "\r\n	<script>this.play();</script>\r\n	</frame>\r\n</MovieClip>");
                        }
                        // The finished MovieClip text is merged with the same null check as the
                        // sound effect, after any sound effect already stored at startFrame.
                        if (subAnimation == false)
                        {
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + objMmk.ToString();
                            else
                                objectMomentFrame.Add(startFrame, objMmk.ToString());
                            // The text has already been copied into objectMomentFrame, so clearing
                            // the builder leaves the stored entry unchanged.
                            objMmk.Remove(0, objMmk.Length);
                        }
                        // Setting objMmk and the positionXY parameter to null only drops these
                        // local references; the caller's list object is not affected.
                        if (objMmk != null)
                            objMmk = null;
                        if (positionXY != null)
                            positionXY = null;
                    }
                    else
                    {
                        // Loop without rewind: one forward pass, with the MovieClip opening tags
                        // written on the first iteration rather than before the loop. An empty or
                        // single-item path therefore stores an empty string at startFrame.
                        for (int i = 1; i < positionXY.Count; i++)
                        {
                            if (string.Compare(AnimationType, "msoAnimEffectBounce", true ) == 0)
                            {
                                if (isExit == false)
                                {
                                    if (subAnimation == false)
                                    {
                                        // Opening tags go in only once, before the first frame of
                                        // the clip.
                                        if (i == 1)
                                        {
                                            objMmk.Append("\r\n  <Remove depth=\"" + depth + "\" />");
                                            objMmk.Append("\r\n <MovieClip depth=\"" + depth + "\" >"); 
                                        }
                                        if (zeroAlpha)
                                        {
                                            objMmk.Append("\r\n <frame>");
                                            zeroAlpha = false;
                                        }

                                        if (i != 1)
                                            objMmk.Append("\r\n <Remove/>");

                                        objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");

                                        // The last iteration closes the open frame with a play
                                        // script and ends the MovieClip. Being tested first, it
                                        // prevents a second frame close when the last i also falls
                                        // on a frameTick boundary.
                                        if (i == positionXY.Count - 1)
                                            objMmk.Append("\r\n	<script>this.play();</script>\r\n	</frame>\r\n</MovieClip>");

                                        else if (i % frameTick == 0)
                                        {
                                            objMmk.Append("\r\n </frame>");
                                            zeroAlpha = true;
                                        }
                                    }
                                    else
                                    {
                                        // Sub animations record previous and, on the last step,
                                        // current points without building markup.
                                        positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                        if (i == positionXY.Count - 1)
                                        {
                                            positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                        }
                                    }
                                }
                                else
                                {
                                    if (subAnimation == false)
                                    {
                                        if (i == 1)
                                        {
                                            objMmk.Append("\r\n  <Remove depth=\"" + depth + "\" />");
                                            // As in the entry case, the clip is opened on the
                                            // first iteration of the single pass.
                                            objMmk.Append("\r\n <MovieClip depth=\"" + depth + "\" >"); 
                                        }
                                        if (zeroAlpha)
                                        {
                                            objMmk.Append("\r\n <frame> ");
                                            zeroAlpha = false;
                                        }

                                        if (i != 1)
                                            objMmk.Append("\r\n <Remove/>");

                                        if (i == positionXY.Count - 1)
                                        {
                                            // The exit bounce places its final point with alpha 0,
                                            // once, since this layout has no reversed pass.
                                            objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 0 + "\" />");
                                        }
                                        else
                                        {
                                            objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                        }

                                        // The closing script takes the place of the boundary close
                                        // on the last iteration.
                                        if (i == positionXY.Count - 1)
                                            objMmk.Append("\r\n	<script>this.play();</script>\r\n	</frame>\r\n</MovieClip>");

                                        else if (i % frameTick == 0)
                                        {
                                            objMmk.Append("\r\n </frame>");
                                            zeroAlpha = true;
                                        }
                                    }
                                    else
                                    {
                                        positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                        if (i == positionXY.Count - 1)
                                        {
                                            positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                            // alphaSub gets 0 only for the last iteration of the
                                            // single pass.
                                            alphaSub.Add(0);
                                        }
                                        else
                                            alphaSub.Add(100);
                                    }
                                }
                            }
                            else
                            {
                                // Non-bounce effects in the looping layout: opening tags, frame
                                // grouping and closing are identical to the bounce entry case.
                                if (subAnimation == false)
                                {
                                    if (i == 1)
                                    {
                                        objMmk.Append("\r\n  <Remove depth=\"" + depth + "\" />");
                                        objMmk.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                                    }
                                    if (zeroAlpha)
                                    {
                                        objMmk.Append("\r\n <frame> ");
                                        zeroAlpha = false;
                                    }

                                    if (i != 1)
                                        objMmk.Append("\r\n <Remove/>");
                                    objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");

                                    if (i == positionXY.Count - 1)
                                        objMmk.Append("\r\n	<script>this.play();</script>\r\n	</frame>\r\n</MovieClip>");

                                    else if (i % frameTick == 0)
                                    {
                                        objMmk.Append("\r\n </frame>");
                                        zeroAlpha = true;
                                    }
                                }
                                else
                                {
                                    // Position recording here matches the bounce branches, minus
                                    // alphaSub.
                                    positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                    positionX = positionX.Replace(",", "");
                                    posXSub.Add(positionX);
                                    positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                    posYSub.Add(positionY);
                                    if (i == positionXY.Count - 1)
                                    {
                                        positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                    }
                                }
                            }
                        }

                        // Only non-sub animations store markup; a sub animation leaves its result
                        // in posXSub and posYSub.
                        if (subAnimation == false)
                        {
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + objMmk.ToString();
                            else
                                objectMomentFrame.Add(startFrame, objMmk.ToString());
                            objMmk.Remove(0, objMmk.Length);
                        }
                    if (objMmk != null)
                        objMmk = null;
                    if (positionXY != null)
                        positionXY = null;
                    }
                }
                else
                {
                    // Rewind without loop: the same two passes as the looping rewind, but ending
                    // with a stop script, so the clip plays out and back once and halts. Here the
                    // opening tags are written even for a sub animation, but objMmk is stored only
                    // when subAnimation is false.
                    if (rewindAtEnd)
                    {
                        for (int j = 1; j <= 2; j++)
                        {
                            if (j == 1)
                            {
                                objMmk.Append("\r\n  <Remove depth=\"" + depth + "\" />");
                                objMmk.Append("\r\n  <MovieClip depth=\"" + depth + "\" >");    
                            }
                            else
                                positionXY.Reverse();
                            // Index 0 is skipped in both passes, so the first reversed placement
                            // is the second-to-last original point.
                            for (int i = 1; i < positionXY.Count; i++)
                            {
                                if (string.Compare(AnimationType, "msoAnimEffectBounce", true ) == 0)
                                {
                                    if (isExit == false)
                                    {
                                        if (subAnimation == false)
                                        {
                                            if (zeroAlpha)
                                            {
                                                objMmk.Append("\r\n <frame>");
                                                zeroAlpha = false;
                                            }

                                            if (i != 1)
                                                objMmk.Append("\r\n <Remove/>");
                                            // Full-opacity placement at the current point, grouped
                                            // into frames of frameTick positions.
                                            objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");

                                            if (i % frameTick == 0)
                                            {
                                                objMmk.Append("\r\n </frame>");
                                                zeroAlpha = true;
                                            }
                                        }
                                        else
                                        {
                                            positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                            if (i == positionXY.Count - 1)
                                            {
                                                positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                positionX = positionX.Replace(",", "");
                                                posXSub.Add(positionX);
                                                positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                posYSub.Add(positionY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (subAnimation == false)
                                        {
                                            if (zeroAlpha)
                                            {
                                                objMmk.Append("\r\n <frame> ");
                                                zeroAlpha = false;
                                            }
                                            if (i != 1)
                                                objMmk.Append("\r\n <Remove/>");
                                            // The last point of each pass is placed with alpha 0
                                            // for an exit bounce.
                                            if (i == positionXY.Count - 1)
                                            {
                                                objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 0 + "\" />");
                                            }
                                            else
                                            {
                                                objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                            }

                                            if (i % frameTick == 0)
                                            {
                                                objMmk.Append("\r\n </frame>");
                                                zeroAlpha = true;
                                            }
                                        }
                                        else
                                        {
                                            positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                            if (i == positionXY.Count - 1)
                                            {
                                                positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                positionX = positionX.Replace(",", "");
                                                posXSub.Add(positionX);
                                                positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                                posYSub.Add(positionY);
                                                // One alphaSub entry per iteration, 0 on the last of
                                                // each pass.
                                                alphaSub.Add(0);
                                            }
                                            else
                                                alphaSub.Add(100);
                                        }
                                    }
                                }
                                else
                                {
                                    if (subAnimation == false)
                                    {
                                        if (zeroAlpha)
                                        {
                                            objMmk.Append("\r\n <frame> ");
                                            zeroAlpha = false;
                                        }

                                        if (i != 1)
                                            objMmk.Append("\r\n <Remove/>");
                                        // Non-bounce effects always place at alpha 100.
                                        objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                        if (i % frameTick == 0)
                                        {
                                            objMmk.Append("\r\n </frame>");
                                            zeroAlpha = true;
                                        }
                                    }
                                    else
                                    {
                                        positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                        if (i == positionXY.Count - 1)
                                        {
                                            positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            positionX = positionX.Replace(",", "");
                                            posXSub.Add(positionX);
                                            positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                            posYSub.Add(positionY);
                                        }
                                    }
                                }
                            }
                            // Unlike the looping rewind, the closing frame calls stop, leaving the
                            // clip on that final frame.
                            if (j == 2)
                                objMmk.Append((zeroAlpha ? "\r\n <frame>" : "") + "\r\n	<script>this.stop();</script>\r\n	</frame>\r\n</MovieClip>");
                        }
                        // The two-pass clip is merged at startFrame after any earlier text there.
                        if (subAnimation == false)
                        {
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + objMmk.ToString();
                            else
                                objectMomentFrame.Add(startFrame, objMmk.ToString());
                            objMmk.Remove(0, objMmk.Length);
                        }
                    // Only local references are cleared; the caller's list stays reversed by the
                    // second pass.
                    if (objMmk != null)
                        objMmk = null;
                    if (positionXY != null)
                        positionXY = null;
                }
                else
                {
                    // Neither loop nor rewind: there is no MovieClip. Each placement is merged
                    // into objectMomentFrame at the current startFrame right away, and startFrame
                    // moves forward one frame after every frameTick positions. For example, 7
                    // positions over 3 frames give frameTick 3: i = 1..3 go to startFrame, and
                    // 4..6 to startFrame + 1.
                    for (int i = 1; i < positionXY.Count; i++)
                    {
                        if (string.Compare(AnimationType, "msoAnimEffectBounce", true) == 0)
                        {
                            if (isExit == false)
                            {
                                if (subAnimation == false)
                                {
                                    // No bare <Remove/> or <frame> tags here; each placement
                                    // carries its own Remove at depth, and frames are separate
                                    // SortedList keys.
                                    objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                    // Several placements that share a frame are concatenated onto
                                    // the same entry in order.
                                    if (objectMomentFrame[startFrame] != null)
                                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + objMmk.ToString();
                                    else
                                        objectMomentFrame.Add(startFrame, objMmk.ToString());
                                    // Clearing after each merge keeps the next placement from
                                    // writing this one a second time.
                                    objMmk.Remove(0, objMmk.Length);

                                    // startFrame is a value parameter, so advancing it changes
                                    // only this method's copy. The caller's frame number stays as
                                    // passed.
                                    if (i % frameTick == 0)
                                        startFrame++;
                                }
                                else
                                {
                                    positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                    positionX = positionX.Replace(",", "");
                                    posXSub.Add(positionX);
                                    positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                    posYSub.Add(positionY);
                                    if (i == positionXY.Count - 1)
                                    {
                                        positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                    }
                                }
                            }
                            else
                            {
                                if (subAnimation == false)
                                {
                                    // For an exit bounce the last point, and only that one, is
                                    // placed with alpha 0.
                                    if (i == positionXY.Count - 1)
                                    {
                                        objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 0 + "\" />");
                                    }
                                    else
                                    {
                                        objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                    }
                                    // Merged right away, like the entry case, so frames fill one
                                    // by one as i advances.
                                    if (objectMomentFrame[startFrame] != null)
                                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + objMmk.ToString();
                                    else
                                        objectMomentFrame.Add(startFrame, objMmk.ToString());
                                    objMmk.Remove(0, objMmk.Length);

                                    // The point that hits the boundary stays in the current frame;
                                    // the increment applies to the next point.
                                    if (i % frameTick == 0)
                                        startFrame++;
                                }
                                else
                                {
                                    positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                    positionX = positionX.Replace(",", "");
                                    posXSub.Add(positionX);
                                    positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                    posYSub.Add(positionY);
                                    if (i == positionXY.Count - 1)
                                    {
                                        positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                        positionX = positionX.Replace(",", "");
                                        posXSub.Add(positionX);
                                        positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                        posYSub.Add(positionY);
                                        // alphaSub gets 0 for the last iteration and 100 for each
                                        // earlier one.
                                        alphaSub.Add(0);
                                    }
                                    else
                                        alphaSub.Add(100);
                                }
                            }
                        }
                        else
                        {
                            if (subAnimation == false)
                            {
                                // Non-bounce effects place every point at alpha 100 onto
                                // successive frames.
                                objMmk.Append("\r\n	  <Remove depth=\"" + depth + "\" />\r\n	   <Place id=\"" + animationId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + positionXY[i].ToString() + "\" alpha=\"" + 100 + "\" />");
                                if (objectMomentFrame[startFrame] != null)
                                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + objMmk.ToString();
                                else
                                    objectMomentFrame.Add(startFrame, objMmk.ToString());
                                objMmk.Remove(0, objMmk.Length);

                                // With totalFrames 0, frameTick equals the position count, so
                                // every placement lands on the original startFrame.
                                if (i % frameTick == 0)
                                    startFrame++;
                            }
                            else
                            {
                                // The sub path records points the same way in every layout, so
                                // posXSub and posYSub do not depend on loop or rewind here.
                                positionX = positionXY[i - 1].ToString().Trim().Substring(0, positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                positionX = positionX.Replace(",", "");
                                posXSub.Add(positionX);
                                positionY = positionXY[i - 1].ToString().Trim().Substring(positionXY[i - 1].ToString().Trim().IndexOf(",") + 1);
                                posYSub.Add(positionY);
                                if (i == positionXY.Count - 1)
                                {
                                    positionX = positionXY[i].ToString().Trim().Substring(0, positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                    positionX = positionX.Replace(",", "");
                                    posXSub.Add(positionX);
                                    positionY = positionXY[i].ToString().Trim().Substring(positionXY[i].ToString().Trim().IndexOf(",") + 1);
                                    posYSub.Add(positionY);
                                }
                            }
                        }
                    }
                    // Dropping the local references does not undo entries already merged into
                    // objectMomentFrame.
                    if (objMmk != null)
                        objMmk = null;
                    if (positionXY != null)
                        positionXY = null;
                }
                }
               
            }
            catch
              (Exception exp)
            {
                // The stack trace and message are written through exceptionObj with a fixed log
                // code. If exceptionObj is null, the exception is swallowed and the method returns
                // normally.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = exp.StackTrace + ", " + exp.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_AnimationStartMML_EC 005", true);
                    exp = null;
                }
            }
            #endregion
        }
    }
}
