using System;
using System.Collections;
using System.Text;
using WelteVan.APException;
using System.Diagnostics;
using System.Globalization;

namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// This class basically converts each different kind of Animation values and there attribute into the respective
    /// MMLs based on the Animation type and sub-type.
    /// </summary>
	internal partial class AnimationMML
	{
        #region Methods

        #region To Create MML for AudioEffects
        /// <summary>
        /// To Create MML for AudioEffects
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>
        private void CreateMMLForAudioEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame)
        {
            // The markup is built in a local buffer and written only to the startFrame entry of
            // objectMomentFrame, so playback is started from a single frame.
            StringBuilder animationMML = null;
            try
            {
                // Defaults used when the matching clipPos key is absent: empty strings for the ids
                // and the repeat flag, and 0,0 as the clip position.
                string instanceName = "";
                string AudioID = "";
                string stopRepeat = "";
                double Xpos = 0;
                double Ypos = 0;
                string soundtransition = "";

                animationMML = new StringBuilder();
                // A missing type key makes ToString throw a NullReferenceException, which the
                // catch below logs. Any type other than video or audio leaves the buffer empty, so
                // an empty entry is added at startFrame if none exists.
                if (clipPos["type"].ToString() == "video")
                {
                    // For video, the only output is a play call on the existing instance; without
                    // an mcInstance key nothing is added.
                    if (clipPos["mcInstance"] != null)
                    {
                        instanceName = clipPos["mcInstance"].ToString();
                        animationMML.Append("\r\n\t <script>" + instanceName + ".play();</script>");
                    }
                }
                else if (clipPos["type"].ToString() == "audio")
                {
                    // Each optional key is read only when present, and absent ones keep the
                    // defaults above.
                    if (clipPos["mcInstance"] != null)
                        instanceName = clipPos["mcInstance"].ToString();
                    if (clipPos["id"] != null)
                        AudioID = clipPos["id"].ToString();
                    // Positions are parsed with the invariant culture, which accepts a leading
                    // sign and a dot decimal point but no thousands separators, spaces or
                    // exponents. So "12.5" gives 12.5 on any machine, while "1,000" throws.
                    if (clipPos["left"] != null)
                        Xpos = Double.Parse(clipPos["left"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                    if (clipPos["top"] != null)
                        Ypos = Double.Parse(clipPos["top"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                    // Only the text "T", in any letter case, turns on repeating below; any other
                    // value or a missing key makes the sound stop at its end.
                    if (clipPos["soundRepeat"] != null)
                        stopRepeat = clipPos["soundRepeat"].ToString();
                    // The unload-transition call is written ahead of the MovieClip element in the
                    // frame's markup, and its value is inserted as raw script text without quotes.
                    if (clipPos["unloadtransition"] != null)
                    {
                        soundtransition = clipPos["unloadtransition"].ToString();
                        animationMML.Append("\r\n\t<Script>_root.UnloadTransitionSound(" + soundtransition + ");</Script>");
                    }

                    // Ids are built from depth: with id "snd1" and depth 5 this writes
                    // id="snd1Clip_5" and instance="audio_5", which is the name the end-of-clip
                    // script below refers to. Coordinates use the invariant culture, so the
                    // separator is always a dot.
                    animationMML.Append("\r\n\t<MovieClip id=\"" + AudioID + "Clip_" + depth + "\" depth=\"" + depth + "\" instance=\"audio_" + depth + "\" Pos=\"" + Xpos.ToString(CultureInfo.InvariantCulture) + "," + Ypos.ToString(CultureInfo.InvariantCulture) + "\" >");
                    // A missing audioSrc key throws here, and the whole entry is lost because
                    // nothing has been stored in objectMomentFrame yet. The encoding attribute
                    // takes the class-level audioQuality value.
                    animationMML.Append("\r\n\t <Audio  src=\"" + clipPos["audioSrc"].ToString() + "\" type=\"stream\" encoding=\"" + audioQuality + "\" />");
                    // Playback is started through instanceName, which comes from mcInstance and is
                    // not necessarily the same as the audio_<depth> instance name written above.
                    animationMML.Append("\r\n\t <script>" + instanceName + ".play();</script>");
                    animationMML.Append("\r\n\t </MovieClip>");

                    // Both branches attach an onEnterFrame handler to audio_<depth> that checks
                    // every frame whether the clip has reached its last frame. At that point the
                    // handler clears itself and then calls play() when repeating is on, so the
                    // check fires only once.
                    if (string.Compare(stopRepeat, "T", true) == 0)
                    {
                        animationMML.Append("\r\n\t <script>");
                        animationMML.Append("\r\n\t audio_" + depth + ".onEnterFrame = function()");
                        animationMML.Append("\r\n\t { ");
                        animationMML.Append("\r\n\t         if(audio_" + depth + "._totalframes == this._currentframe)");
                        animationMML.Append("\r\n\t         {");
                        animationMML.Append("\r\n\t                 audio_" + depth + ".onEnterFrame = null;");
                        animationMML.Append("\r\n\t                 audio_" + depth + ".play();");
                        animationMML.Append("\r\n\t         }");
                        animationMML.Append("\r\n\t }");
                        animationMML.Append("\r\n\t</script>");
                    }
                    else
                    {
                        // Non-repeating variant: the handler is the same, but it calls stop() at
                        // the clip's last frame.
                        animationMML.Append("\r\n\t <script>");
                        animationMML.Append("\r\n\t audio_" + depth + ".onEnterFrame = function()");
                        animationMML.Append("\r\n\t { ");
                        animationMML.Append("\r\n\t         if(audio_" + depth + "._totalframes == this._currentframe)");
                        animationMML.Append("\r\n\t         {");
                        animationMML.Append("\r\n\t                 audio_" + depth + ".onEnterFrame = null;");
                        animationMML.Append("\r\n\t                 audio_" + depth + ".stop();");
                        animationMML.Append("\r\n\t         }");
                        animationMML.Append("\r\n\t }");
                        animationMML.Append("\r\n\t</script>");
                    }

                }
                // The audio markup is placed in front of whatever the frame already holds, so it
                // precedes markup added earlier for the same frame. The non-generic SortedList
                // indexer returns null for a missing key, which is why this null check decides
                // between replacing the entry and calling Add.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = animationMML.ToString() + objectMomentFrame[startFrame];
                else
                    objectMomentFrame.Add(startFrame, animationMML.ToString());

                animationMML.Remove(0, animationMML.Length);
            }
            catch (Exception ex)
            {
                // Failures are logged with the stack trace and message only when exceptionObj is
                // set; otherwise they are swallowed. In both cases the method returns normally,
                // keeping whatever was stored before the failure.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_AudioObject_EC 005", true);
                    ex = null;
                }
            }
        }
        #endregion

        #region To Create MML for AppearEffect
        /// <summary>
        /// To Create MML for AppearEffect
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>
        private void CreateMMLForAppearEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame)
        {
            // Places the shape at one fixed position on every frame from startFrame to endFrame,
            // fully visible for entries and fully transparent for exits, with no interpolation
            // between frames.
            StringBuilder animationMML = null;
            try
            {
                animationMML = new StringBuilder();
                double angle = 0;
                double xPos = 0;
                double yPos = 0;
                double width = 0;
                double height = 0;
                double xPosition = 0;
                double yPosition = 0;
                string placePoint = "left";

                // The sound effect, if any, is appended after the start frame's existing content,
                // while the place markup written later is prepended. The start frame therefore
                // ends up as place markup, then earlier content, then the sound.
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

                // An inverted range is clamped so that at least the start frame is written:
                // startFrame 10 and endFrame 8 emit only frame 10.
                if (endFrame < startFrame)
                    endFrame = startFrame;


                // newclipid, when present, overrides the shape's own clipid. If both are missing,
                // this throws after the sound effect has already been stored, and nothing is
                // placed.
                string clipId = "";
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else
                    clipId = clipPos["clipid"].ToString();

                // A value containing a minus sign anywhere is split on '-', and only the piece
                // after the first minus is kept and negated, so "-30" splits into "" and "30" and
                // gives -30. Values without a minus are parsed with the current culture, unlike
                // the positions below.
                if (clipPos["angle"] != null)
                {
                    string angleValue = clipPos["angle"].ToString();
                    if (angleValue.LastIndexOf("-") != -1)
                    {
                        string[] valueArray = angleValue.Split(new Char[] { '-' });
                        angle = -Convert.ToDouble(valueArray[1]);
                    }
                    else
                    {
                        if (clipPos["angle"] != null)
                            angle = Double.Parse(clipPos["angle"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.CurrentInfo);
                    }
                }
                if (clipPos["left"] != null)
                    xPos = Double.Parse(clipPos["left"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    yPos = Double.Parse(clipPos["top"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                    width = Double.Parse(clipPos["width"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    height = Double.Parse(clipPos["height"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);

                // The anchor is the shape's center when the shape is rotated or a placepoint key
                // exists, and its left/top values otherwise. For example, left 100, top 40, width
                // 50 and height 20 give 125,50 with placepoint center. The angle test is exact, so
                // any nonzero angle switches to the center.
                if (angle == 0)
                {
                    if (clipPos["placepoint"] != null)
                    {
                        xPosition = xPos + width / 2;
                        yPosition = yPos + height / 2;
                        placePoint = "center";
                    }
                    else
                    {
                        xPosition = xPos;
                        yPosition = yPos;
                    }
                }
                else
                {
                    xPosition = xPos + width / 2;
                    yPosition = yPos + height / 2;
                    placePoint = "center";
                }

                // Each frame gets its own Remove and Place pair for this depth, so the placement
                // replaces whatever was on that depth. The buffer is cleared after each frame so
                // frames don't carry each other's markup.
                for (int i = startFrame; i <= endFrame; i++)
                {
                    animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + xPosition.ToString(CultureInfo.InvariantCulture) + "," + yPosition.ToString(CultureInfo.InvariantCulture) + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                    // isexit must be present and parse as a Boolean, "True" or "False" in any
                    // case. Otherwise the exception ends the loop, and frames already written stay
                    // in objectMomentFrame.
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        animationMML.Append("alpha=\"0\" placepoint=\"" + placePoint + "\" />");
                    else
                        animationMML.Append("alpha=\"100\" placepoint=\"" + placePoint + "\" />");

                    // Per-frame markup goes in front of the existing frame content, the same
                    // ordering the audio method uses.
                    if (objectMomentFrame[i] != null)
                        objectMomentFrame[i] = animationMML.ToString() + objectMomentFrame[i];
                    else
                        objectMomentFrame.Add(i, animationMML.ToString());

                    animationMML.Remove(0, animationMML.Length);
                }

            }
            catch (Exception ex)
            {
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_AudioObject_EC 005", true);
                    ex = null;
                }
            }
        }
        #endregion

        #region To Create MML for FlyEffect
        /// <summary>
        /// To Create MML for FlyEffect
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>
        /// <param name="subAnimation">To check wether the entered animation is subanimation</param>
        /// <param name="text">To check wether the entered shape is Text or image</param>
        private void CreateMMLForFlyEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text,string type)
        {
            // Picks an off-slide point for the direction and passes it together with the shape's
            // own left/top. For exits, the shape's position is the first coordinate pair; for
            // entries, the off-slide point comes first and the shape's position second. A missing
            // direction or isexit key throws and reaches the caller, and Double.Parse here uses
            // the current culture.
            string direction = attributeValue["direction"].ToString();
            switch (direction)
            {
                // Right: the off-slide point is x = slideWidth at the shape's own top, so the
                // movement is purely horizontal.
                case "msoAnimDirectionRight":
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , slideWidth
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , slideWidth
                            , Double.Parse(clipPos["top"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;

                // Down-right: the off-slide point is the slide's bottom-right corner,
                // slideWidth,slideHeight.
                case "msoAnimDirectionDownRight":
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , slideWidth
                            , slideHeight
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , slideWidth
                            , slideHeight
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;

                // Up-right: entries start at slideWidth with y equal to minus the shape's height,
                // while exits end at slideWidth with y equal to plus the shape's height. Exits
                // also pass the direction string msoAnimDirectionUpRightExit in place of the
                // incoming one.
                case "msoAnimDirectionUpRight":
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , slideWidth
                            , Double.Parse(clipPos["height"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, "msoAnimDirectionUpRightExit", false);//direction means slide exit so here we have added exit string
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , slideWidth
                            , -Double.Parse(clipPos["height"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;

                // Down-left: x = -width puts the shape's right edge at 0, and y = slideHeight +
                // height; with width 80, height 30 and slideHeight 540 the point is -80,570.
                case "msoAnimDirectionDownLeft":
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , -Double.Parse(clipPos["width"].ToString())
                            , slideHeight + Double.Parse(clipPos["height"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , -Double.Parse(clipPos["width"].ToString())
                            , slideHeight + Double.Parse(clipPos["height"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;
                // Up-left: x = -width and y = -height, which puts the shape's far corner at 0,0
                // when those values are read as its left/top.
                case "msoAnimDirectionUpLeft":
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , -Double.Parse(clipPos["width"].ToString())
                            , -Double.Parse(clipPos["height"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , -Double.Parse(clipPos["width"].ToString())
                            , -Double.Parse(clipPos["height"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;
                // Down: the shape keeps its own left and moves between its top and y =
                // slideHeight.
                case "msoAnimDirectionDown"://take the top as a reference
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , slideHeight
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , slideHeight
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;
                // Up: the shape keeps its left and uses y = -height, so a shape 30 high moves
                // between its top and -30.
                case "msoAnimDirectionUp"://take the top as a reference
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , -Double.Parse(clipPos["height"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , -Double.Parse(clipPos["height"].ToString())
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;
                // Left: the shape keeps its top and uses x = -width, so an entry with left 200,
                // top 100 and width 80 runs between -80,100 and 200,100.
                case "msoAnimDirectionLeft":
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                            , Double.Parse(clipPos["left"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , -Double.Parse(clipPos["width"].ToString())
                            , Double.Parse(clipPos["top"].ToString())
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , -Double.Parse(clipPos["width"].ToString()) //To set Endx end y of the shape as negetive of the total width of the shape
                            , Double.Parse(clipPos["top"].ToString())           //to keep it on the same place
                            , Double.Parse(clipPos["left"].ToString())      //to keep it on the same place
                            , Double.Parse(clipPos["top"].ToString())           //to keep it on the same place
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;
                // Any other direction string, including an empty one, is handled exactly like
                // Left.
                default:
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                        CreateFlyMML(startFrame, endFrame, depth
                        , Double.Parse(clipPos["left"].ToString())
                        , Double.Parse(clipPos["top"].ToString())
                        , -Double.Parse(clipPos["width"].ToString())
                        , Double.Parse(clipPos["top"].ToString())
                        , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    else
                        CreateFlyMML(startFrame, endFrame, depth
                            , -Double.Parse(clipPos["width"].ToString()) //To set Endx end y of the shape as negetive of the total width of the shape
                            , Double.Parse(clipPos["top"].ToString())           //to keep it on the same place
                            , Double.Parse(clipPos["left"].ToString())      //to keep it on the same place
                            , Double.Parse(clipPos["top"].ToString())           //to keep it on the same place
                            , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, direction, false);
                    break;
            }
        }
        #endregion

        #region To Create MML for Ascend Effect
        /// <summary>
        /// To Create MML for Ascend Effect
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>	
        private void CreateMMLForAscendEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame)
        {
            // Moves vertically by a fixed 64 units with x unchanged. Exits go from top to top + 64
            // and entries from top + 64 to top, so with top 100 an entry runs from y 164 to 100.
            // Parse failures are not caught here and reach the caller.
            if (bool.Parse(attributeValue["isexit"].ToString()))
                CreateAscendMML(startFrame, endFrame, depth
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString())
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString()) + 64
                    , clipMML, attributeValue, clipPos, objectMomentFrame);
            else
                CreateAscendMML(startFrame, endFrame, depth
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString()) + 64
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString())
                    , clipMML, attributeValue, clipPos, objectMomentFrame);
        }
        #endregion

        #region To Create MML for Descend Effect
        /// <summary>
        /// To Create MML for Descend Effect
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>	
        private void CreateMMLForDescendEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame)
        {
            // Mirrors the ascend offsets with -64: with top 100 an entry runs from y 36 to 100 and
            // an exit from 100 to 36. It reuses CreateAscendMML, which handles either direction
            // through the sign of the difference.
            if (bool.Parse(attributeValue["isexit"].ToString()))
                CreateAscendMML(startFrame, endFrame, depth
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString())
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString()) - 64
                    , clipMML, attributeValue, clipPos, objectMomentFrame);
            else
                CreateAscendMML(startFrame, endFrame, depth
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString()) - 64
                    , Double.Parse(clipPos["left"].ToString())
                    , Double.Parse(clipPos["top"].ToString())
                    , clipMML, attributeValue, clipPos, objectMomentFrame);
        }
        #endregion

        #region To Create MML for Ascending Animation
        /// <summary>
        /// To Create MML for Ascending Animation
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>	
        private void CreateAscendMML(int startFrame, int endFrame, int depth, double startX, double startY, double endX, double endY, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame)
        {
            // Interpolates a straight move from startX,startY to endX,endY over endFrame -
            // startFrame steps, fading alpha in for entries and out for exits. It stores the steps
            // either as one looping nested clip at startFrame or as one Remove/Place pair per
            // timeline frame.
            StringBuilder animationMML = null;
            bool loopAscend = false;
            try
            {
                animationMML = new StringBuilder();
                // The step count excludes the start frame itself: startFrame 10 and endFrame 18
                // give 8 steps. With zero or fewer steps, neither loop below runs.
                int noOfFrames = endFrame - startFrame;
                double distanceX = 0;
                double distanceY = 0;
                double xPosition = 0;
                double yPosition = 0;
                double movingObjectAlpha = 0;
                double tempAlpha = 100;
                double angle = 0;
                double width = 0;
                double height = 0;
                string placePoint = "left";

                if (clipPos["width"] != null)
                    width = Double.Parse(clipPos["width"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    height = Double.Parse(clipPos["height"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);

                // Both branches take the absolute difference, so the distance is unsigned at this
                // point; the sign is restored below by comparing the start and end.
                if (startX < 0)
                    distanceX = Math.Abs(endX - startX);
                else
                    distanceX = Math.Abs(startX - endX);
                if (startY < 0)
                    distanceY = Math.Abs(endY - startY);
                else
                    distanceY = Math.Abs(startY - endY);

                try
                {
                    // Per-step moves and the alpha increment are rounded to three decimals, so the
                    // last step can fall slightly short of the end point: a distance of 10 over 3
                    // steps gives 3.333 per step and a final offset of 9.999.
                    distanceX = Math.Round(distanceX / noOfFrames, 3);
                    distanceY = Math.Round(distanceY / noOfFrames, 3);
                    movingObjectAlpha = Math.Round(tempAlpha / noOfFrames, 3);
                }
                catch (DivideByZeroException)
                {
                    noOfFrames = 1;
                    distanceX = Math.Round(distanceX / noOfFrames, 3);
                    distanceY = Math.Round(distanceY / noOfFrames, 3);
                    movingObjectAlpha = Math.Round(tempAlpha / noOfFrames, 3);
                }

                // Makes the step negative when moving toward smaller coordinates: start y 164 and
                // end y 100 over 8 steps give a step of -8.
                if (startX > endX)
                    distanceX = -distanceX;
                if (startY > endY)
                    distanceY = -distanceY;

                // As in the appear effect, the sound effect is appended after the start frame's
                // existing content; here the motion markup is appended after it as well.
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

                // Same clip id choice as the appear effect: newclipid wins over clipid, and a
                // missing clipid with no newclipid throws.
                string clipId = "";
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else
                    clipId = clipPos["clipid"].ToString();

                // Same angle parsing as the appear effect, keeping only the piece after the first
                // minus sign and negating it.
                if (clipPos["angle"] != null)
                {
                    string angleValue = clipPos["angle"].ToString();
                    if (angleValue.LastIndexOf("-") != -1)
                    {
                        string[] valueArray = angleValue.Split(new Char[] { '-' });
                        angle = -Convert.ToDouble(valueArray[1]);
                    }
                    else
                    {
                        if (clipPos["angle"] != null)
                            angle = Double.Parse(clipPos["angle"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, NumberFormatInfo.CurrentInfo);
                    }
                }
                // Looping is on only for "T" in any case; a missing loop key leaves it off.
                string loop = "";
                if (attributeValue["loop"] != null)
                {
                    loop = attributeValue["loop"].ToString();
                    if (string.Compare(loop, "T", true) == 0)
                        loopAscend = true;
                    else
                        loopAscend = false;
                }
                // The loop branch wraps all steps in a single nested MovieClip at this depth, with
                // one frame element per step. The whole clip is stored at startFrame, and its last
                // frame carries a this.play() script.
                if (loopAscend)
                {
                    for (int i = 1; i <= noOfFrames; i++)
                    {
                        // Positions start one step in from the start point (i = 1) and reach the
                        // end point at i = noOfFrames, so the start point itself is never emitted.
                        // Rotated shapes, and unrotated ones with a placepoint key, are offset by
                        // half their width and height and placed by their center.
                        if (angle == 0)
                        {
                            if (clipPos["placepoint"] != null)
                            {
                                placePoint = "center";
                                xPosition = startX + width / 2 + distanceX * i;
                                yPosition = startY + height / 2 + distanceY * i;
                            }
                            else
                            {
                                xPosition = startX + distanceX * i;
                                yPosition = startY + distanceY * i;
                            }
                        }
                        else
                        {
                            placePoint = "center";
                            xPosition = startX + width / 2 + distanceX * i;
                            yPosition = startY + height / 2 + distanceY * i;
                        }

                        // Alpha is forced to 0 while x plus width or y plus height is below 0, or
                        // while x or y exceeds the slide's width or height. Otherwise, entries
                        // fade in as step times increment, and exits fade out from 100. With 8
                        // steps the increment is 12.5, so an entry reaches 100 and an exit 0 at
                        // step 8. These checks parse width and height again and throw if either
                        // key is missing.
                        if (xPosition + Double.Parse(clipPos["width"].ToString()) < 0 || (yPosition + Double.Parse(clipPos["height"].ToString()) < 0))
                            tempAlpha = (double)0;
                        else if ((xPosition > slideWidth) || (yPosition > slideHeight))
                            tempAlpha = (double)0;
                        else
                        {
                            if (bool.Parse(attributeValue["isexit"].ToString()))
                                tempAlpha = 100 - (double)(movingObjectAlpha * i);
                            else
                                tempAlpha = (double)(movingObjectAlpha * i);
                        }
                        // The first step removes whatever sits at this depth and opens the nested
                        // clip; later steps start their frame with a bare Remove.
                        if (i == 1)
                        {
                            animationMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                            animationMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                        }

                        animationMML.Append("\r\n <frame>");
                        if (i != 1)
                            animationMML.Append("\r\n <Remove/>");

                        animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + xPosition.ToString(CultureInfo.InvariantCulture) + "," + yPosition.ToString(CultureInfo.InvariantCulture) + "\" angle=\""
                            + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + tempAlpha.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" />");
                        // The last step closes both the frame and the MovieClip. When noOfFrames
                        // is 0 the clip is never opened, and an empty string is stored at
                        // startFrame.
                        if (i == noOfFrames)
                            animationMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                        else
                            animationMML.Append("\r\n </frame>");

                    }

                    // The whole nested clip is appended after the start frame's existing content,
                    // and so after any sound effect added above.
                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + animationMML.ToString();
                    else
                        objectMomentFrame.Add(startFrame, animationMML.ToString());
                    animationMML.Remove(0, animationMML.Length);
                    if (animationMML != null)
                        animationMML = null;
                }
                else
                {
                    // The non-loop branch writes each step to its own timeline frame: step i lands
                    // on the original startFrame + i - 1. So startFrame 10 with 8 steps fills
                    // frames 10 to 17, and frame 17 holds the end position.
                    for (int i = 1; i <= noOfFrames; i++)
                    {
                        if (angle == 0)
                        {
                            if (clipPos["placepoint"] != null)
                            {
                                placePoint = "center";
                                xPosition = startX + width / 2 + distanceX * i;
                                yPosition = startY + height / 2 + distanceY * i;
                            }
                            else
                            {
                                xPosition = startX + distanceX * i;
                                yPosition = startY + distanceY * i;
                            }
                        }
                        else
                        {
                            placePoint = "center";
                            xPosition = startX + width / 2 + distanceX * i;
                            yPosition = startY + height / 2 + distanceY * i;
                        }
                        if (xPosition + Double.Parse(clipPos["width"].ToString()) < 0 || (yPosition + Double.Parse(clipPos["height"].ToString()) < 0))
                            tempAlpha = (double)0;
                        else if ((xPosition > slideWidth) || (yPosition > slideHeight))
                            tempAlpha = (double)0;
                        else
                        {
                            if (bool.Parse(attributeValue["isexit"].ToString()))
                                tempAlpha = 100 - (double)(movingObjectAlpha * i);
                            else
                                tempAlpha = (double)(movingObjectAlpha * i);
                        }

                        animationMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipId + "\" pos=\"" + xPosition.ToString(CultureInfo.InvariantCulture) + "," + yPosition.ToString(CultureInfo.InvariantCulture) + "\" angle=\""
                            + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + tempAlpha.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"" + placePoint + "\" />");

                        // Each step's markup is appended after the frame's existing content,
                        // unlike the appear effect, which prepends.
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + animationMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, animationMML.ToString());

                        // Advancing the parameter is what moves each step to the next frame.
                        // Because the int is passed by value, the caller's startFrame is
                        // unchanged.
                        startFrame++;

                        animationMML.Remove(0, animationMML.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under the ascend tag when exceptionObj is set; frames stored before the
                // failure stay in objectMomentFrame.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_AscendAnimation_EC 005", true);
                    ex = null;
                }
            }
        }
        #endregion

        #region To Create MML for Credit Effect

        /// <summary>
        /// Moves the shape vertically across the slide with its left unchanged, between two points
        /// one slide height above and below its top. With slideHeight 540 and top 100, those points
        /// are at y -440 and y 640. Exits pass the upper point first and the lower point second;
        /// entries pass the lower point first. The direction passed to CreateFlyMML is empty, and
        /// parse errors reach the caller.
        /// </summary>
        private void CreateMMLForCreditsEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text, string type)
        {
            if (bool.Parse(attributeValue["isexit"].ToString()))
                CreateFlyMML(startFrame, endFrame, depth
                    , Double.Parse(clipPos["left"].ToString())
                    , -(slideHeight - Double.Parse(clipPos["top"].ToString()))
                    , Double.Parse(clipPos["left"].ToString())
                    , slideHeight + Double.Parse(clipPos["top"].ToString())
                    , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, "", false);
            else
                CreateFlyMML(startFrame, endFrame, depth
                    , Double.Parse(clipPos["left"].ToString())
                    , slideHeight + Double.Parse(clipPos["top"].ToString())
                    , Double.Parse(clipPos["left"].ToString())
                    , -(slideHeight - Double.Parse(clipPos["top"].ToString()))
                    , clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text, "", false);
        }
        #endregion

        #region To Create MML for Spinner Effect
        /// <summary>
        /// To Create MML for Spinner Effect
        /// </summary>
        /// <param name="startFrame">Starting frame of the animation</param>
        /// <param name="endFrame">Ending frame of the animation</param>
        /// <param name="depth">Shapes Depth</param>
        /// <param name="clipMML">Final MML where all the animation MMLs are appended</param>
        /// <param name="attributeValue">Animation values which have attribute details of each animation</param>
        /// <param name="clipPos">Shape original positions</param>
        /// <param name="objectMomentFrame">frame by frame MML of animation</param>
        /// <param name="subAnimation">To check wether the entered animation is subanimation</param>
        private void CreateMMLForSpinnerEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            // Passes the rotation to RotatingObjectMML with a fixed 360 for exits and -360 for
            // entries, so the two turn in opposite senses. Any exception, including a missing or
            // unparsable isexit, is logged when exceptionObj is set.
            try
            {
                bool isExit = false;
                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isExit = true;
                else
                    isExit = false;

                if (isExit)
                    RotatingObjectMML(startFrame, endFrame, depth, "spinner", 360, clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text);
                else
                    RotatingObjectMML(startFrame, endFrame, depth, "spinner", -360, clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text);
            }
            catch (Exception ex)
            {
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForSpinnerEffect_EC 005", true);
                    ex = null;
                }
            }
        }
        #endregion

        #endregion
    }

}
