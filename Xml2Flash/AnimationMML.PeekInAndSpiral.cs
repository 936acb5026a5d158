/*
 * Generates the MML markup for two clip animations, a masked slide-in or slide-out and a spiral
 * path, and files it into a SortedList keyed by timeline frame. Both methods read the clip's left,
 * top, width, height and angle from clipPos and the effect's settings from attributeValue. They
 * build text with a StringBuilder and append it to any markup already stored under the same frame
 * key, so several effects can share a frame. Numbers are written with the invariant culture.
 * MaskId, slideWidth, slideHeight and exceptionObj are class members rather than parameters, and
 * failures are logged through exceptionObj and then swallowed.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;


using WelteVan.APException;



namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// Summary description for MML Creator class for animations.
    /// </summary>
    /// 
    internal partial class AnimationMML
    {
        #region CreateMMLForPeekInEffect
        /// <summary>
        /// This method is used to create mappy file for ppk effect
        /// </summary>
        /// <param name="startFrame">Starting point of animation</param>
        /// <param name="endFrame">Ending point of animation</param>
        /// <param name="depth">Depth</param>
        /// <param name="clipMML">Clip mml</param>
        /// <param name="attributeValue">Effect's attribute value</param>
        /// <param name="clipPos">dictionary value for Clip position from initial MML</param>
        /// <param name="objectMomentFrame">SortedList to store mml</param>
        private void CreateMMLForPeekInEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            // One builder is reused for three separate chunks of markup: the mask shape, the
            // animated movie clip and the final placement. It is emptied with Remove after each
            // chunk is stored.
            StringBuilder localClipMMLBuilder = null;
            bool isCustomOption = false;//in case of custom path will the motion paths loop or not

            try
            {
                localClipMMLBuilder = new StringBuilder();

                // X_MoveTo and Y_MoveTo hold the start point for an entry, X_Mid and Y_Mid hold
                // the clip center, and moveStep holds the per-frame offset along the chosen axis.
                double X_MoveTo = 0;
                double Y_MoveTo = 0;
                double X_Mid = 0;
                double Y_Mid = 0;
                double movieclipWidth = 0;
                double movieclipHeight = 0;
                double movieclipAngle = 0;
                double movieclipActualX = 0;
                double movieclipActualY = 0;
                double moveStep = 0;
                bool ISEXIT = false;
                string placePoint = "center";

                // A missing direction or isexit entry throws on ToString, which the catch block
                // logs. Nothing is stored in that case, because both are read before any output is
                // written.
                string direction = attributeValue["direction"].ToString();

                // Each geometry value is optional, and an absent key leaves it at zero. Parsing
                // uses the invariant culture, so "12.5" reads the same regardless of the machine
                // locale.
                if (clipPos["left"] != null)
                    movieclipActualX = Double.Parse(clipPos["left"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["top"] != null)
                    movieclipActualY = Double.Parse(clipPos["top"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture); ;
                if (clipPos["width"] != null)
                    movieclipWidth = Double.Parse(clipPos["width"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["height"] != null)
                    movieclipHeight = Double.Parse(clipPos["height"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
               
               
                // isexit must hold text that Boolean.Parse accepts, such as "True" or "false";
                // anything else throws into the catch.
                if (Boolean.Parse(attributeValue["isexit"].ToString()))
                    ISEXIT = true;
                else
                    ISEXIT = false;

                // The optional sound markup is attached to the start frame after any markup
                // already there, so it comes before the movie clip added to the same frame later
                // in this method.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());

                // newclipid, when present, replaces the clip's own clipid as the symbol id written
                // into each Place tag.
                string placeclipID = "";
                if (attributeValue["newclipid"] != null)
                    placeclipID = attributeValue["newclipid"].ToString();
                else
                    placeclipID = clipPos["clipid"].ToString();

                // rotation of clip in case of ppk
                if (clipPos["angle"] != null)
                {
                    String strangle = clipPos["angle"].ToString();
                    if (strangle.LastIndexOf("-") != -1)
                    {
                        string[] SPLIT = strangle.Split('-');
                        movieclipAngle = -Convert.ToDouble(SPLIT[1]);

                    }
                    else
                        movieclipAngle = Double.Parse(clipPos["angle"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                }
                // This is the clip center in slide coordinates. The exit and entry branches below
                // compute the same Y_Mid.
                X_Mid = movieclipActualX + (movieclipWidth) / 2;
                if (ISEXIT)
                    Y_Mid = movieclipActualY + (movieclipHeight) / 2;
                else
                    Y_Mid = movieclipActualY + (movieclipHeight) / 2;

                // The movie clip is placed at the clip's top-left corner, so each position inside
                // it is written relative to this point by subtracting posX and posY.
                double posX = movieclipActualX;
                double posY = movieclipActualY;
                #region switch statement


                // The switch maps the direction to an axis, "h" or "v", and sets moveStep to one
                // frame's share of the width or height, rounded to 4 decimals. For example, a
                // width of 200 over frames 10 to 20 gives a step of 20. Any other direction
                // matches no case and keeps its text, with moveStep and the MoveTo values left at
                // zero.
                switch (direction)
                {


                    // An entry from the left starts one width left of the center and steps right.
                    // An exit to the left starts at the center and steps left by a full width.
                    case "msoAnimDirectionLeft":
                        direction = "h";
                        if (ISEXIT)
                        {
                            moveStep = -Math.Round(movieclipWidth / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid + movieclipWidth;
                            Y_MoveTo = Y_Mid;
                        }
                        else
                        {
                            moveStep = Math.Round(movieclipWidth / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid - movieclipWidth;
                            Y_MoveTo = Y_Mid;
                        }
                        break;


                    // This mirrors the left case: an entry starts one width right of center and
                    // steps left, and an exit steps right from the center.
                    case "msoAnimDirectionRight":
                        direction = "h";
                        if (ISEXIT)
                        {
                            moveStep = Math.Round(movieclipWidth / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid - movieclipWidth;
                            Y_MoveTo = Y_Mid;
                        }
                        else
                        {
                            moveStep = -Math.Round(movieclipWidth / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid + movieclipWidth;
                            Y_MoveTo = Y_Mid;
                        }
                        break;

                    // An entry from below starts one height past the center in y (larger y) and
                    // steps back toward it. An exit downward moves the center toward larger y.
                    case "msoAnimDirectionDown":
                        direction = "v";
                        if (ISEXIT)
                        {
                            moveStep = Math.Round(movieclipHeight / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid;
                            Y_MoveTo = Y_Mid - movieclipHeight;
                        }
                        else
                        {
                            moveStep = -Math.Round(movieclipHeight / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid;
                            Y_MoveTo = Y_Mid + movieclipHeight;
                        }
                        break;


                    // This is the vertical mirror: an entry starts one height toward smaller y and
                    // steps back to the center, and an exit moves the center toward smaller y.
                    case "msoAnimDirectionUp":
                        direction = "v";
                        if (ISEXIT)
                        {
                            moveStep = -Math.Round(movieclipHeight / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid;
                            Y_MoveTo = Y_Mid + movieclipHeight;
                        }
                        else
                        {
                            moveStep = Math.Round(movieclipHeight / (endFrame - startFrame), 4);
                            X_MoveTo = X_Mid;
                            Y_MoveTo = Y_Mid - movieclipHeight;
                        }
                        break;
                
                }
                #endregion switch statement
                // A loop value of "T", compared case-insensitively, makes the movie clip replay
                // instead of stopping on its last frame, and it also skips the final placement at
                // endFrame.
                if (attributeValue["loop"] != null)
                {
                    string loop = attributeValue["loop"].ToString();
                    if (String.Compare(loop, "T", true) == 0)
                        isCustomOption = true;
                    else
                        isCustomOption = false;
                }



                // This is the number of steps. The loop below emits total_Frame + 1 frames, from
                // offset 0 up to the full travel.
                double total_Frame = endFrame - startFrame;

                // MaskId is a counter kept on the class, so each call gets a fresh mask id even
                // when two effects use the same depth.
                MaskId = MaskId + 1;

                // The mask rectangle is the clip's width by its height plus 10, anchored at 0,0
                // inside the shape. Only the parts of the sliding clip that fall inside it are
                // shown.
                localClipMMLBuilder.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
                localClipMMLBuilder.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                localClipMMLBuilder.Append("\r\n\t<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" + Convert.ToString(movieclipWidth, CultureInfo.InvariantCulture) + "," + Convert.ToString(movieclipHeight + 10, CultureInfo.InvariantCulture) + "\"/>");
                localClipMMLBuilder.Append("\r\n\t</Shape>");

                // The mask shape is stored at startFrame - 1, one frame ahead of the movie clip at
                // startFrame that refers to its id.
                if (objectMomentFrame[startFrame - 1] != null)
                    objectMomentFrame[startFrame - 1] = objectMomentFrame[startFrame - 1] + localClipMMLBuilder.ToString();
                else
                    objectMomentFrame.Add(startFrame - 1, localClipMMLBuilder.ToString());

                localClipMMLBuilder.Remove(0, localClipMMLBuilder.Length);

                // Each pass writes one frame of the movie clip. Frame 0 also removes whatever sits
                // at depth and opens the MovieClip at posX,posY, and later frames start with a
                // bare Remove tag before drawing the mask and clip again.
                for (int i = 0; i <= total_Frame; i++)
                {
                    if (i == 0)
                    {
                        localClipMMLBuilder.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n<MovieClip depth=\"" + depth + "\" pos=\"" + posX + "," + posY + "\" >");
                        localClipMMLBuilder.Append("\r\n\t<frame>");
                    }
                    else
                    {
                        localClipMMLBuilder.Append("\r\n\t<frame>");
                        localClipMMLBuilder.Append("\r\n\t   <Remove/>");
                    }

                    // The mask stays at the clip's center relative to the movie clip, which is
                    // width/2 and height/2, turned by the clip angle. Only the clip placed inside
                    // it moves.
                    localClipMMLBuilder.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" pos=\"" + Convert.ToString(X_Mid-posX, CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_Mid-posY, CultureInfo.InvariantCulture) + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\">");
                    // Exit frames move away from the center by moveStep * i, while entry frames
                    // move from the MoveTo start point. For an entry from the left with left 100,
                    // width 200 and ten steps, X_Mid is 200, X_MoveTo is 0 and the step is 20, so
                    // the local x runs -100, -80 and so on up to 100 at i = 10, which is the
                    // mask's center.
                    if (ISEXIT)
                        if (direction.ToLower().Trim() == "h")
                        {
                            localClipMMLBuilder.Append("\r\n\t<Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((X_Mid + (moveStep * i))-posX, CultureInfo.InvariantCulture) + "," + Convert.ToString((Y_Mid)-posY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                        }
                        else
                        {
                            localClipMMLBuilder.Append("\r\n\t<Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((X_Mid)-posX, CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_Mid + (moveStep * i)-posY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        }
                    else
                        if (direction.ToLower().Trim() == "h")
                        {
                            localClipMMLBuilder.Append("\r\n\t<Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((X_MoveTo + (moveStep * i))-posX, CultureInfo.InvariantCulture) + "," + Convert.ToString((Y_MoveTo)-posY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");

                        }
                        else
                        {
                            localClipMMLBuilder.Append("\r\n\t<Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((X_MoveTo)-posX, CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_MoveTo + (moveStep * i)-posY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        }
                    localClipMMLBuilder.Append("\r\n\t</Mask>");
                    // The last frame ends with a script, this.play() when looping and stop()
                    // otherwise, and then closes the MovieClip.
                    if (i == total_Frame)
                    {

                        if (isCustomOption)
                            localClipMMLBuilder.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
                        else
                            localClipMMLBuilder.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    }
                    else
                        localClipMMLBuilder.Append("\r\n\t</frame>");

                }

                // The whole movie clip goes into startFrame, after any sound markup stored there
                // earlier.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + localClipMMLBuilder.ToString();
                else
                    objectMomentFrame.Add(startFrame, localClipMMLBuilder.ToString());

                localClipMMLBuilder.Remove(0, localClipMMLBuilder.Length);


                // Without looping, a plain Place at depth is stored at endFrame in slide
                // coordinates, with no posX or posY offset. An exit removes the movie clip and
                // leaves the clip at its end point with alpha 0. An entry places the clip at its
                // end point, which after rounding is about the center, with alpha 100.
                if (!isCustomOption)
                    if (ISEXIT)
                        if (direction.ToLower().Trim() == "h")
                        {
                            localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(X_Mid + (moveStep * total_Frame), CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_Mid, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                        }
                        else
                        {
                            localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(X_Mid, CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_Mid + (moveStep * total_Frame), CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                        }
                    else if (direction.ToLower().Trim() == "h")
                    {
                        localClipMMLBuilder.Append("\r\n\t   <Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(X_MoveTo + (moveStep * total_Frame), CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_MoveTo, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                    }
                    else
                    {
                        localClipMMLBuilder.Append("\r\n\t   <Place id=\"" + placeclipID + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + movieclipAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(X_MoveTo, CultureInfo.InvariantCulture) + "," + Convert.ToString(Y_MoveTo + (moveStep * total_Frame), CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                    }

                // When looping, the builder is empty here, so endFrame still gets an entry, which
                // is an empty string if none existed before.
                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + localClipMMLBuilder.ToString();
                else
                    objectMomentFrame.Add(endFrame, localClipMMLBuilder.ToString());
                localClipMMLBuilder.Remove(0, localClipMMLBuilder.Length);

                if (localClipMMLBuilder != null)
                    localClipMMLBuilder = null;


            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace, its message and an effect-specific
                // code, then swallowed. Markup already added to objectMomentFrame stays in place,
                // and when exceptionObj is null the error is dropped with no log.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForPeekInEffect_EC 005", true);
                    ex = null;
                }
            }

        }
        #endregion CreateMMLForPeekInEffect

        #region CreateMMLForSpiralEffect
        /// <summary>
        /// Builds a spiral path for the clip with one point per step, each giving position, alpha,
        /// angle and scale. The points are emitted either as a looping movie clip at startFrame or
        /// as one Place per timeline frame from startFrame on. An entry spirals inward to the
        /// clip's center while growing and fading in, and an exit spirals outward from it while
        /// shrinking and fading out.
        /// </summary>
        private void CreateMMLForSpiralEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
        {
            StringBuilder localClipMMLBuilder = null;
            int checkEigthDegree = 0;
            bool isCustomOption = false;//in case of custom path will the motion paths loop or not
            try
            {
                localClipMMLBuilder = new StringBuilder();

                double X_Mid = 0;
                double Y_Mid = 0;
                double xRadAxis = 0;
                double centerX = 0;
                double centerY = 0;
                double movieclipWidth = 0;
                double movieclipHeight = 0;
                double movieclipAngle = 0;
                double movieclipActualX = 0;
                double movieclipActualY = 0;
                double MinY = 0;
                bool ISEXIT = false;
                string placePoint = "center";
                // This is the step count. Where it is zero, the divisions below use 1 instead so
                // they do not divide by zero, but the point loop then runs no passes.
                int total_Frame = endFrame - startFrame;

                
                if (clipPos["left"] != null)
                    movieclipActualX = Double.Parse(clipPos["left"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["top"] != null)
                    movieclipActualY = Double.Parse(clipPos["top"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture); ;
                if (clipPos["width"] != null)
                    movieclipWidth = Double.Parse(clipPos["width"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                if (clipPos["height"] != null)
                    movieclipHeight = Double.Parse(clipPos["height"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                if (Boolean.Parse(attributeValue["isexit"].ToString()))
                    ISEXIT = true;
                else
                    ISEXIT = false;

                // Sound markup is stored first, so it comes before the spiral output in the start
                // frame.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());

                string placeclipID = "";
                if (attributeValue["newclipid"] != null)
                    placeclipID = attributeValue["newclipid"].ToString();
                else
                    placeclipID = clipPos["clipid"].ToString();

                // rotation of clip in case of ppk
                if (clipPos["angle"] != null)
                {
                    String strangle = clipPos["angle"].ToString();
                    // This uses the same angle rule as the peek-in effect: "-30" becomes -30
                    // through the text after the minus sign.
                    if (strangle.LastIndexOf("-") != -1)
                    {
                        string[] SPLIT = strangle.Split('-');
                        movieclipAngle = -Convert.ToDouble(SPLIT[1]);

                    }
                    else
                        movieclipAngle = Double.Parse(clipPos["angle"].ToString(), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                }
                #region to calculate spiral boundaries
                // The spiral is centered on the clip's center. xRadAxis, the base for the
                // horizontal radius, equals the center's x.
                X_Mid = movieclipActualX + (movieclipWidth) / 2;
                Y_Mid = movieclipActualY + (movieclipHeight) / 2;
                centerX = X_Mid;
                centerY = Y_Mid;
                xRadAxis = X_Mid;
                // MinY, the base for the vertical radius, is a fixed value minus the clip's top,
                // chosen by exit or entry and by step count. An exit uses 400 for 19 or fewer
                // steps and 300 for more, while an entry uses 280 for 39 or fewer and 220 for
                // more. For example, an entry with top 80 and 30 steps gives 200.
                if (ISEXIT)
                    if (total_Frame <= 19)
                        MinY = 400 - movieclipActualY;
                    else
                        MinY = 300 - movieclipActualY;
                else
                    if (total_Frame <= 39)
                        MinY = 280 - movieclipActualY;
                    else
                        MinY = 220 - movieclipActualY;

                double posX = movieclipActualX;
                double posY = movieclipActualY;
                #endregion

                // A loop value of "T", compared case-insensitively, selects the looping movie clip
                // output below.
                if (attributeValue["loop"] != null)
                {
                    string loop = attributeValue["loop"].ToString();
                    if (String.Compare(loop, "T", true) == 0)
                        isCustomOption = true;
                    else
                        isCustomOption = false;
                }



                // allSpiralPoints holds one attribute string per step, of the form pos, alpha,
                // angle, scale, which is later inserted into a Place tag.
                ArrayList allSpiralPoints = new ArrayList();
                double MoveX = 0;
                double MoveY = 0;
                double Disp = 0;

                // Disp is the turn per step in degrees, so the whole path sweeps 450 degrees. For
                // example, 10 steps give 45 degrees each.
                Disp = Math.Round(450.0 / ((total_Frame == 0) ? 1 : total_Frame), 4);

                // div_Height and div_Width are the per-step radius changes. The horizontal radius
                // reaches 1.25 × xRadAxis and the vertical radius reaches 1.2 × MinY. With
                // xRadAxis 200 and 10 steps, div_Height is 25, heading toward a radius of 250.
                double div_Height = Math.Round((xRadAxis + xRadAxis / 4) / ((total_Frame == 0) ? 1 : total_Frame), 4);
                double div_Width = Math.Round((MinY + MinY / 5) / ((total_Frame == 0) ? 1 : total_Frame), 4);
                // Alpha changes by 100/n and scale by 1/n per step, both rounded to 4 decimals, so
                // they can stop slightly off 0 or 1.
                double change_Alpha = Math.Round(100.0 / ((total_Frame == 0) ? 1 : total_Frame), 4);
                double change_Scale = Math.Round(1.0 / ((total_Frame == 0) ? 1 : total_Frame), 4);
                double percentScale = 0;
                double percentAlpha = 0;

                // counter runs from 1 to total_Frame, so the starting state at counter 0 is never
                // stored as a point.
                for (int counter = 1; counter <= total_Frame; counter++)
                {

                    if (ISEXIT)
                    {
                        // For an exit, the angle runs from 450 down to 0 degrees while the radius
                        // grows from zero, so the clip spirals out from its center. With center x
                        // 200, radius step 25 and 10 steps, the last point has angle 0 and radius
                        // 250, which gives x = 200 − 250 = −50.
                        MoveX = centerX - (div_Height * counter) * Math.Cos(convertDegree2Radian(450 - (Disp * counter)));
                        MoveY = centerY + (div_Width * counter) * Math.Sin(convertDegree2Radian(450 - (Disp * counter)));
                        // Scale shrinks from 1 and alpha fades from 100. Alpha is forced to 0 on
                        // the final step, or once the clip lies wholly off the slide, judged by
                        // MoveX and MoveY against zero and slideWidth or slideHeight.
                        percentScale = 1 - ((change_Scale) * counter);
                        if ((MoveX + movieclipWidth) < 0 || MoveX >= slideWidth)
                            percentAlpha = 0;
                        else if ((MoveY + movieclipHeight) < 0 || MoveY >= slideHeight)
                            percentAlpha = 0;
                        else if (counter == total_Frame)
                            percentAlpha = 0;
                        else
                            percentAlpha = 100 - (change_Alpha * counter);

                    }
                    else
                    {
                        // For an entry, the angle grows from Disp to 450 while the radius shrinks
                        // to zero at the last step, so the clip spirals into its center. With the
                        // same numbers, step 1 has angle 45 and radius 225, giving x = 200 −
                        // 225·cos 45° ≈ 40.9, and step 10 lands on 200.
                        MoveX = centerX - ((xRadAxis + xRadAxis / 4) - (div_Height * counter)) * Math.Cos(convertDegree2Radian(Disp * counter));
                        MoveY = centerY - ((MinY + MinY / 5) - (div_Width * counter)) * Math.Sin(convertDegree2Radian(Disp * counter));
                        // Scale and alpha grow with each step. Alpha is 0 whenever the point
                        // itself falls outside 0..slideWidth or 0..slideHeight.
                        percentScale = change_Scale * counter;
                        if (MoveX < 0 || MoveX > slideWidth)
                            percentAlpha = 0;
                        else if (MoveY < 0 || MoveY > slideHeight)
                            percentAlpha = 0;
                        else
                            percentAlpha = change_Alpha * counter;
                    }

                    // Positions here are absolute slide coordinates; unlike the peek-in effect,
                    // nothing is subtracted from them.
                    localClipMMLBuilder.Append("pos=\"" + Convert.ToString(MoveX, CultureInfo.InvariantCulture) + "," + Convert.ToString(MoveY, CultureInfo.InvariantCulture) + "\" ");
                    localClipMMLBuilder.Append("alpha=\"" + Convert.ToString(percentAlpha, CultureInfo.InvariantCulture) + "\" ");
                    localClipMMLBuilder.Append("angle=\"" + Convert.ToString(movieclipAngle, CultureInfo.InvariantCulture) + "\" ");
                    // A scale of exactly 0 is written as .01. Rounding can leave a small nonzero
                    // value instead: 3 steps give 1 − 3·0.3333 = 0.0001.
                    localClipMMLBuilder.Append("scale=\"" + Convert.ToString((percentScale == 0) ? .01 : percentScale, CultureInfo.InvariantCulture) + "\" ");
                    allSpiralPoints.Add(localClipMMLBuilder.ToString());
                    localClipMMLBuilder.Remove(0, localClipMMLBuilder.Length);
                }

                // When looping, all points become frames of one movie clip stored at startFrame,
                // and its last frame calls this.play().
                if (isCustomOption)
                {
                    for (int iCounter = 0; iCounter < allSpiralPoints.Count; iCounter++)
                    {
                        // The first frame removes whatever sits at depth and opens the MovieClip,
                        // and later frames begin with a bare Remove tag.
                        if (iCounter == 0)
                        {
                            localClipMMLBuilder.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                            localClipMMLBuilder.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                        }
                        localClipMMLBuilder.Append("\r\n <frame>");

                        if (iCounter != 0)
                            localClipMMLBuilder.Append("\r\n <Remove/>");

                        // When the start and end frames are equal, the clip is placed at its
                        // center: hidden at scale 0 for an exit, and at full size and opacity for
                        // an entry.
                        if (startFrame == endFrame)
                            if (ISEXIT)
                            {
                                localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" depth=\"" + depth + "\" placepoint=\"" + placePoint + "\" scale=\"" + 0 + "\" alpha=\"" + 0 + "\" pos=\"" + Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(centerY, CultureInfo.InvariantCulture) + "\"/>");

                            }
                            else
                            {
                                localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" depth=\"" + depth + "\" placepoint=\"" + placePoint + "\" scale=\"" + 1 + "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" pos=\"" + Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(centerY, CultureInfo.InvariantCulture) + "\"/>");
                            }
                        else
                        {
                            // Each frame writes a Remove at depth followed by a Place carrying
                            // that step's attribute string.
                            localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" depth=\"" + depth + "\" placepoint=\"" + placePoint + "\" " + allSpiralPoints[iCounter].ToString() + " />");
                        }
                        if (iCounter == allSpiralPoints.Count - 1)
                        {
                            localClipMMLBuilder.Append("\r\n<script>this.play();</script>\r\n</frame>\r\n</MovieClip>");

                        }
                        else
                            localClipMMLBuilder.Append("\r\n </frame>");
                    }

                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + localClipMMLBuilder.ToString();
                    else
                        objectMomentFrame.Add(startFrame, localClipMMLBuilder.ToString());

                    localClipMMLBuilder.Remove(0, localClipMMLBuilder.Length);

                    if (localClipMMLBuilder != null)
                        localClipMMLBuilder = null;
                }
                else
                {

                    // Without looping, each point is stored under its own timeline key, starting
                    // at startFrame and moving one frame per point. For example, 10 steps from
                    // frame 5 fill frames 5 to 14, so the last point lands at endFrame − 1.
                    for (int iCounter = 0; iCounter < allSpiralPoints.Count; iCounter++)
                    {
                        if (startFrame == endFrame)
                            if (ISEXIT)
                            {
                                localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" depth=\"" + depth + "\" placepoint=\"" + placePoint + "\" scale=\"" + 0 + "\" alpha=\"" + 0 + "\" pos=\"" + Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(centerY, CultureInfo.InvariantCulture) + "\"/>");

                            }
                            else
                            {
                                localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" depth=\"" + depth + "\" placepoint=\"" + placePoint + "\" scale=\"" + 1 + "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" pos=\"" + Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," + Convert.ToString(centerY, CultureInfo.InvariantCulture) + "\"/>");
                            }
                        else
                        {
                            localClipMMLBuilder.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + placeclipID + "\" depth=\"" + depth + "\" placepoint=\"" + placePoint + "\" " + allSpiralPoints[iCounter].ToString() + " />");
                        }

                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + localClipMMLBuilder.ToString();
                        else
                            objectMomentFrame.Add(startFrame, localClipMMLBuilder.ToString());
                        localClipMMLBuilder.Remove(0, localClipMMLBuilder.Length);
                        // startFrame is the parameter itself, advanced here to the next frame key.
                        startFrame++;
                    }
                }

                if (allSpiralPoints != null)
                    allSpiralPoints = null;
                if (localClipMMLBuilder != null)
                    localClipMMLBuilder = null;
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace, its message and a spiral-specific
                // code, then swallowed. Points already stored stay in objectMomentFrame, and when
                // exceptionObj is null the error is dropped with no log.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForSpiralEffect_EC 005", true);
                    ex = null;
                }
            }
        }
        #endregion CreateMMLForSpiralEffect

    }
}
