/*
 * Turns a clip's position, size, angle and animation attributes into per-frame MML for two
 * effects, whip and bounce, each as an entrance or an exit. The whip method computes every frame
 * itself. Its first half either slides the clip or fades and scales it, and its second half does
 * the other. Output goes to one of two places: frames are written as Remove/Place text into
 * objectMomentFrame, keyed by frame number, or, for sub-animations, values are pushed into the
 * shared posXSub, posYSub, alphaSub and sizeSub lists that the class holds. The bounce method
 * builds a list of points from a fixed path description via GetMotionPathPoints and
 * CreatePointsForStartEffect, then hands the list to AnimationStartMML to write the frames. Both
 * methods log and swallow any exception through exceptionObj.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing.Text;
using System.Globalization;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	partial class AnimationMML
	{

        /// <summary>
        /// Create the MML for whip entrance and whip exit animation effect.
        /// </summary>
        private void CreateMMLForWhipEffect(
            Int32 startFrame,
            Int32 endFrame,
            Int32 depth,
            StringBuilder clipMML,
            Hashtable attributeValue,
            Hashtable clipPos,
            SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            // The builder holds the text of the frame being written, or of the whole looping clip.
            // blnLoop stays false unless the "loop" attribute says otherwise.
            StringBuilder animationMML = null;
            bool blnLoop = false;
            try
            {
                //Defines the object of StringBuilder class
                animationMML = new StringBuilder();

                double left = 0.0;
                double top = 0.0;
                double width = 0;
                double height = 0;
                double angle = 0;
                double alphaPerFrame = 0;
                bool isexit = false;
                double chgSize = 0;
                double size = 0;
                double endSize = 0;
                double sizeDir = 0;
                double xPos = 0;
                double yPos = 0;
                double startAngle = 0;

                // Position and size are parsed with the invariant culture, so "12.5" works
                // whatever the machine locale is. A missing key leaves the value at 0.
                if (clipPos["left"] != null)
                    left = double.Parse((clipPos["left"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = double.Parse((clipPos["top"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = double.Parse((clipPos["width"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = double.Parse((clipPos["height"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);


                // A missing or non-boolean "isexit" value throws here. The catch block then takes
                // over, and nothing at all is written for this clip, not even the sound effect.
                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isexit = true;
                else
                    isexit = false;

                //Write the events defined in sound effect to one frame
                if (objectMomentFrame[startFrame] != null)
                {
                    // The sound-effect text is attached to the first frame of the effect. It is
                    // appended when that frame already has content, so earlier events on the same
                    // frame are kept.
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] += attributeValue["soundeffect"].ToString();


                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());

                }


                string newclipid = "";

                // An explicit "newclipid" overrides the clip's own id as the symbol to place. In
                // that case "clipid" must be present, or the call throws.
                if (attributeValue["newclipid"] != null)
                    newclipid = attributeValue["newclipid"].ToString();
                else
                    newclipid = clipPos["clipid"].ToString();

                if (clipPos["angle"] != null)
                {

                    string strangle;
                    strangle = clipPos["angle"].ToString();
                    // A negative angle is handled by splitting on '-' and negating the second
                    // piece. For example, "-30" splits into "" and "30", which gives -30. Any
                    // other text is parsed with the invariant culture.
                    if (strangle.LastIndexOf("-") != -1)
                    {
                        string[] strk = strangle.Split(new char[] { '-' });
                        angle = -(Convert.ToDouble(strk[1]));
                    }
                    else
                        angle = double.Parse((clipPos["angle"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                }


                if (attributeValue["loop"] != null)
                {

                    string strloop;
                    strloop = attributeValue["loop"].ToString();
                    // Only "T", in any case, turns looping on. Any other value, or no attribute,
                    // gives per-frame output.
                    if (String.Compare(strloop, "T", true) == 0)
                        blnLoop = true;
                    else
                        blnLoop = false;

                }


                // For an exit, size runs from 100 to 0; for an entrance, from 0 to 100. sizeDir
                // starts as the total change and becomes a per-frame step below.
                if (isexit)
                {
                    size = 100;
                    endSize = 0;
                    sizeDir = endSize - size;
                }
                else
                {
                    size = 0;
                    endSize = 100;
                    sizeDir = endSize - size;
                }

                //Caculate the start frame and end frame of the animation
                Int32 actualFrame = (Int32)(endFrame - startFrame);
                // The effect is split into two phases of roughly equal length. Frames with i below
                // tempFrame form the first phase, and the rest form the second. For example,
                // startFrame 10 and endFrame 19 give actualFrame 9 and tempFrame ceil(4.5) = 5, so
                // frames 1 to 4 are phase one and frames 5 to 9 are phase two.
                double tempFrame = Math.Ceiling((double)actualFrame / 2);

                // The fade step uses the phase length rather than the whole duration. With
                // tempFrame 5, alpha moves by 20 per frame. If endFrame equals startFrame,
                // tempFrame is 0 and the loops below never run.
                alphaPerFrame = (double)(100 / (double)tempFrame);

                // This is the size change per frame: +20 for an entrance or -20 for an exit when
                // tempFrame is 5.
                sizeDir = (Double)(sizeDir / (Double)tempFrame);

                // Placement uses placepoint "center", so the clip's centre is computed from its
                // left, top, width and height.
                xPos = left + ((double)width / 2);
                yPos = top + ((double)height / 2);
                int Limiter = 0;
                if (isexit)
                    chgSize = Math.Round(70 / (double)tempFrame, 4);
                else
                {
                    // An entrance starts 70 units to the right of its final centre and slides left
                    // by chgSize per frame. With tempFrame 5, chgSize is -14, so x goes through
                    // xPos+56, xPos+42 and so on, and reaches xPos on the fifth sliding frame.
                    chgSize = - Math.Round(70 / (double)tempFrame, 4);
                    xPos = xPos + 70;
                }
                // The sub-animation lists are shared class state, so they are emptied before this
                // effect fills them. The x and y lists are cleared only when both have entries,
                // and that is also when placepointSub is reset to "center".
                if (posXSub.Count > 0 && posYSub.Count > 0)
                {
                    posXSub.Clear();
                    posYSub.Clear();
                    placepointSub = "center";
                }

                if (alphaSub.Count > 0)
                    alphaSub.Clear();
                if (sizeSub.Count > 0)
                    sizeSub.Clear();
                if (blnLoop)
                {
                    // In loop mode, all frames go into a single MovieClip string. That string is
                    // stored under the original startFrame once the loop finishes.
                    for (Int32 i = 1; i <= actualFrame; i++)
                    {
                        if (!subAnimation)
                        {
                            // The first frame removes whatever sits at this depth and opens the
                            // MovieClip that wraps every following frame.
                            if (i == 1)
                            {
                                animationMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                animationMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            animationMML.Append("\r\n <frame>");
                            // From the second frame on, the previous frame's content is removed
                            // before the new Place tag.
                            if (i != 1)
                                animationMML.Append("\r\n <Remove/>");
                            
                            // Only the opening of the Place tag is written here. Its size and
                            // alpha attributes and the closing "/>" come from the second
                            // !subAnimation block further down, so both blocks must run together
                            // for the tag to be well formed.
                            if (i < tempFrame)
                            {
                                if (isexit)
                                {
                                    // During phase one, an exit slides right by chgSize each
                                    // frame. startAngle keeps the last x, so phase two can hold
                                    // the clip there. With tempFrame 5, chgSize is 14, and the
                                    // clip stops at xPos+56.
                                    startAngle = xPos + chgSize * i;
                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(startAngle, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");

                                }
                                else
                                {

                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(xPos, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
                                }
                            }
                            else
                            {
                                // During phase two, an exit stays at the x reached in phase one
                                // while it fades and shrinks.
                                if (isexit)
                                {
                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(startAngle, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
                                }
                                else
                                {
                                    // Limiter counts the phase-two frames from 1. In each frame it
                                    // is incremented in exactly one place: here for an entrance,
                                    // or in the size/alpha block for an exit. That way each
                                    // phase-two frame advances it once.
                                    Limiter++;

                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(xPos + chgSize * Limiter, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
                                }
                            }


                        }
                        // A sub-animation writes no MML. Instead it records one value per frame in
                        // each shared list, and other code in the class consumes those lists.
                        if (subAnimation)
                        {

                            if (i == 1 && !isexit)
                            {
                                if (!isExitSub)
                                    isExitSub = isexit;
                                // exitFrameSub holds the earliest end frame seen. It is set when
                                // unset (0) or when this effect ends sooner.
                                if ((exitFrameSub == 0) || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            if (isexit)
                            {
                                // For an exit, phase one only moves the clip; it stays fully
                                // visible and at full size. Phase two keeps the last x and fades
                                // alpha and size by Limiter steps. With tempFrame 5 and 9 frames,
                                // alpha goes 80, 60, 40, 20, 0.
                                if (i < tempFrame)
                                {
                                    startAngle = xPos + chgSize * i;
                                    posXSub.Add(startAngle);
                                    posYSub.Add(yPos);
                                    alphaSub.Add(100);
                                    sizeSub.Add(100);
                                }
                                else
                                {
                                    Limiter++;

                                    posXSub.Add(startAngle);

                                    posYSub.Add(yPos);
                                    alphaSub.Add(100 - (alphaPerFrame * Limiter));
                                    sizeSub.Add(size + (sizeDir * Limiter));
                                }

                            }


                            else
                            {
                                // For an entrance, phase one fades in and grows in place at the
                                // offset start point: 20%, 40%, 60% and 80% with tempFrame 5.
                                // Phase two is fully shown and slides toward the centre.
                                if (i < tempFrame)
                                {
                                    posXSub.Add(xPos);
                                    
                                    posYSub.Add(yPos);
                                    sizeSub.Add(size + (sizeDir * i));
                                    alphaSub.Add(alphaPerFrame * i);
                                }
                                else
                                {
                                    Limiter++;

                                    alphaSub.Add(100);
                                    sizeSub.Add(100);
                                    posXSub.Add(xPos + chgSize * Limiter);

                                    posYSub.Add(yPos);
                                }
                            }
                        }
                        // This block completes the Place tag opened above. The exit's fade-out and
                        // shrink advance Limiter here, so the next frame's position uses the
                        // updated count.
                        if (!subAnimation)
                        {
                            if (i < tempFrame)
                            {
                                if (isexit)
                                {
                                    animationMML.Append("size=\"" + 100 + "%\" ");
                                    animationMML.Append("alpha=\"" + 100 + "\" />");
                                }
                                else
                                {
                                    
                                    animationMML.Append("size=\"" + Convert.ToString(size + (sizeDir * i), CultureInfo.InvariantCulture) + "%\" ");
                                    animationMML.Append("alpha=\"" + (alphaPerFrame * i) + "\" />");
                                }

                            }
                            else
                            {
                                if (isexit)
                                {
                                    Limiter++;

                                    animationMML.Append("size=\"" + Convert.ToString(size + (sizeDir * Limiter), CultureInfo.InvariantCulture) + "%\" ");
                                    animationMML.Append("alpha=\"" + (100 - (alphaPerFrame * Limiter)) + "\" />");
                                }
                                else
                                {
                                    animationMML.Append("size=\"" + 100 + "%\" ");
                                    animationMML.Append("alpha=\"" + 100 + "\" />");
                                }
                            }
                            // The last frame restarts playback with a script and closes both the
                            // frame and the MovieClip. Every other frame just closes its frame.
                            if (i == actualFrame)
                                animationMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                animationMML.Append("\r\n </frame>");
                        }

                    }
                    if (!subAnimation)
                    {

                        // The whole looping clip is attached to the effect's first frame. Content
                        // already stored for that frame, such as the sound effect, is kept in
                        // front of it.
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + animationMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, animationMML.ToString());


                        // The builder is cleared and dropped, because the clip has already been
                        // copied into objectMomentFrame as a string.
                        animationMML.Remove(0, animationMML.Length);

                        if (animationMML != null)
                            animationMML = null;
                    }

                }
                else
                {
                    // Without looping, each frame's Remove/Place pair is stored under its own
                    // frame number, one entry per step.
                    for (Int32 i = 1; i <= actualFrame; i++)
                    {
                        if (!subAnimation)
                        {
                            if (i < tempFrame)
                            {
                                if (isexit)
                                {
                                    startAngle = xPos + chgSize * i;

                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(startAngle, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");

                                }
                                else
                                {
                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(xPos, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
                                }
                            }
                            else
                            {
                                if (isexit)
                                {
                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(startAngle, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
                                }
                                else
                                {
                                    Limiter++;

                                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + Convert.ToString(xPos + chgSize * Limiter, CultureInfo.InvariantCulture) + "," + Convert.ToString(yPos, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
                                }
                            }
                        }
                        if (subAnimation)
                        {

                            // This is the same sub-animation bookkeeping as in the looping branch.
                            // The per-frame values are identical, because sub-animations do not
                            // depend on the loop flag.
                            if (i == 1 && !isexit)
                            {
                                if (!isExitSub)
                                    isExitSub = isexit;
                                if ((exitFrameSub == 0) || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            if (isexit)
                            {
                                if (i < tempFrame)
                                {
                                    startAngle = xPos + chgSize * i;
                                    posXSub.Add(startAngle);
                                    posYSub.Add(yPos);
                                    alphaSub.Add(100);
                                    sizeSub.Add(100);
                                }
                                else
                                {
                                    Limiter++;

                                    posXSub.Add(startAngle);
                                    
                                    posYSub.Add(yPos);
                                    alphaSub.Add(100 - (alphaPerFrame * Limiter));
                                    sizeSub.Add(size + (sizeDir * Limiter));
                                }

                            }


                            else
                            {
                                if (i < tempFrame)
                                {
                                    posXSub.Add(xPos);
                                    
                                    posYSub.Add(yPos);
                                    sizeSub.Add(size + (sizeDir * i));
                                    alphaSub.Add(alphaPerFrame * i);
                                }
                                else
                                {
                                    Limiter++;

                                    alphaSub.Add(100);
                                    sizeSub.Add(100);
                                    posXSub.Add(xPos + chgSize * Limiter);
                                    posYSub.Add(yPos);
                                }
                            }
                        }
                        // This closes the Place tag and then stores it. Frame i goes to the key
                        // startFrame + i - 1, which is appended to if that frame already holds
                        // content.
                        if (!subAnimation)
                        {
                            if (i < tempFrame)
                            {
                                if (isexit)
                                {
                                    animationMML.Append("size=\"" + 100 + "%\" ");
                                    animationMML.Append("alpha=\"" + 100 + "\" />");
                                }
                                else
                                {
                                    animationMML.Append("size=\"" + Convert.ToString(size + (sizeDir * i), CultureInfo.InvariantCulture) + "%\" ");
                                    animationMML.Append("alpha=\"" + (alphaPerFrame * i) + "\" />");
                                }

                            }
                            else
                            {
                                if (isexit)
                                {
                                    Limiter++;

                                    animationMML.Append("size=\"" + Convert.ToString(size + (sizeDir * Limiter), CultureInfo.InvariantCulture) + "%\" ");
                                    animationMML.Append("alpha=\"" + (100 - (alphaPerFrame * Limiter)) + "\" />");
                                }
                                else
                                {
                                    animationMML.Append("size=\"" + 100 + "%\" ");
                                    animationMML.Append("alpha=\"" + 100 + "\" />");
                                }
                            }
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + animationMML.ToString();
                            else
                                objectMomentFrame.Add(startFrame, animationMML.ToString());

                            // startFrame serves as the running frame key from here on.
                            // Incrementing it moves the next step's output to the following frame.
                            startFrame++;

                            // The builder is emptied so the next frame starts with fresh text.
                            animationMML.Remove(0, animationMML.Length);
                        }

                    }
                }
            }

            catch (Exception exception)
            {
                // The stack trace and message are written to the log with this method's error
                // code. The exception is never rethrown, and if exceptionObj is null it is dropped
                // silently. In either case, some frames may already have been stored.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = (exception.StackTrace + ", " + exception.Message.ToString());
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForWhipEffect_EC 005", true);
                    exception = null;
                }
            }
        }



        /// <summary>
        /// Create the MML for bounce entrance and bounce exit animation effect.
        /// </summary>
        private void CreateMMLForBounceEffect(
            Int32 startFrame,
            Int32 endFrame,
            Int32 depth,
            StringBuilder clipMML,
            Hashtable attributeValue,
            Hashtable clipPos,
            SortedList objectMomentFrame, bool subAnimation, bool text, string AnimationType)
        {
            // The builder is created but not used for output. All frames for this effect are
            // written by AnimationStartMML.
            StringBuilder animationMML = null;
            try
            {
                //Defines the object of StringBuilder class
                animationMML = new StringBuilder();
                
                // The list collects absolute "x,y" strings: the first path point, followed by the
                // points CreatePointsForStartEffect adds between each pair of consecutive path
                // points.
                System.Collections.ArrayList movPointsArrList = new System.Collections.ArrayList(); ;



                double left = 0.0;
                double top = 0.0;
                double width = 0.0;
                double height = 0.0;
                double angle = 0;
                bool isexit = false;
                // xTemp and yTemp hold the previous absolute point, which is the start of the next
                // segment to fill in.
                double xCenter = 0.0;
                double yCenter = 0.0;
                double x;
                double y;
                double xTemp = 0.0;
                double yTemp = 0.0;
                string mtnpthstr = "";

                if (clipPos["left"] != null)
                    left = double.Parse((clipPos["left"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = double.Parse((clipPos["top"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = double.Parse((clipPos["width"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = double.Parse((clipPos["height"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isexit = true;
                else
                    isexit = false;

                if (clipPos["angle"] != null)
                {

                    string strangle;
                    strangle = clipPos["angle"].ToString();
                    if (strangle.LastIndexOf("-") != -1)
                    {
                        string[] strk = strangle.Split(new char[] { '-' });
                        angle = -(Convert.ToDouble(strk[1]));
                    }
                    else
                        angle = double.Parse((clipPos["angle"]).ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);

                }

                // An entrance offsets the path origin 160 units left of and 175 units above the
                // clip's centre. An exit starts the path from the centre itself.
                if (!isexit)
                {
                    xCenter = left + (width / 2);

                    xCenter -= 160;

                    yCenter = top + (height / 2);

                    yCenter -= 175;
                }
                else
                {
                    xCenter = left + (width / 2);

                    yCenter = top + (height / 2);


                }


                // The frame count tells GetMotionPathPoints how many frames the returned points
                // must cover.
                Int32 actualFrame = (Int32)(endFrame - startFrame);

                // This fixed path description is passed as is to GetMotionPathPoints, along with
                // the frame count, the origin and the animation type.
                mtnpthstr = "M=0,0;;:c=0.04,-0.080025;0.18,-0.159975;0.23,-0.159975;;:c=0.31,0;0.63,1.250025;0.63,2.499975;;:c=0,-0.63;0.16,-1.250025;0.31,-1.250025;;:c=0.16,0;0.31,0.63;0.31,1.250025;;:c=0,-0.309975;0.08,-0.63;0.16,-0.63;;:c=0.08,0;0.16,0.309975;0.16,0.63;;:c=0,-0.159975;0.04,-0.309975;0.08,-0.309975;;:c=0.04,0;0.08,0.159975;0.08,0.309975;;:c=0,-0.080025;0.02,-0.159975;0.04,-0.159975;;:c=0.01,0;0.04,0.080025;0.04,0.159975;;:c=0,-0.039975;0.01,-0.080025;0.02,-0.080025;;:c=0,0.009975;0.02,0.039975;0.02,0.080025;;:c=0,-0.020025;0,-0.039975;0.01,-0.039975;;:c=0,0.009975;0.01,0.020025;0.01,0.039975;;:c=0,-0.009975;0,-0.020025;0,-0.03;;:c=0.01,0;0.01,0.009975;0.01,0.020025;;:c=0.01,0;0.01,-0.009975;0.01,-0.020025;;:c=0.01,0;0.01,0.009975;0.01,0.020025;E";

                // Each returned entry is an "x,y" pair relative to the origin computed above.
                string[] movPoints = GetMotionPathPoints(mtnpthstr, actualFrame, xCenter, yCenter, AnimationType);

                for (int i = 0; i < movPoints.Length; i++)
                {
                    // The offsets are parsed with double.Parse in the current culture, unlike the
                    // invariant parsing used for clipPos.
                    string[] xytemp = movPoints[i].Split(new char[] { ',' });

                    // The first point is stored directly as the segment start. It needs no
                    // preceding segment.
                    if (i == 0)
                    {
                        xTemp = xCenter + double.Parse(xytemp[0]);
                        yTemp = yCenter + double.Parse(xytemp[1]);
                        movPointsArrList.Add(xTemp + "," + yTemp);

                    }
                    else
                    {
                        x = xCenter + double.Parse(xytemp[0]);
                        y = yCenter + double.Parse(xytemp[1]);

                        // From the second point on, the list is extended by
                        // CreatePointsForStartEffect with 20 between the previous absolute point
                        // and this one. The current point then becomes the start of the next
                        // segment.
                        CreatePointsForStartEffect(ref movPointsArrList, 20, xTemp, yTemp, x, y);
                        xTemp = x;
                        yTemp = y;
                    }
                }

                // Rendering is handed over with the "center" placepoint and the collected point
                // list. The sub-animation, exit and animation-type choices are passed through
                // unchanged.
                AnimationStartMML(depth, startFrame, actualFrame, "center", angle, clipPos, movPointsArrList, objectMomentFrame, attributeValue, AnimationType, isexit, subAnimation);


            }


            catch (Exception exception)
            {
                // Errors are logged with this method's own code and then swallowed, in the same
                // way as for the whip effect.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = (exception.StackTrace + ", " + exception.Message.ToString());
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForBounceEffect_EC 005", true);
                    exception = null;
                }
            }
        }
	}
}
