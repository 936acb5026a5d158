/*
 * Animates one clip along a boomerang path. An entry starts offset by x+200 and y-72, turned back
 * 70 degrees and transparent, and swings into place while its x scale shrinks to 0. It then drops
 * to its vertical centre as the x scale grows back to 1. An exit runs the same moves in the
 * opposite order and direction. Start bounds and angle come from clipPos, and the direction comes
 * from attributeValue. Fixed totals are split into per-frame steps and added up frame by frame,
 * and each frame becomes either Remove/Place MML stored in objectMomentFrame under its own frame
 * number or values pushed into the shared posXSub, posYSub, alphaSub, angleSub, isExitSub and
 * exitFrameSub fields.
 */
using System;
using System.Text;
using System.Collections;
using System.IO.Compression;
using System.Globalization;
using PRIRIRIO.Xml2Flash;
using WelteVan.APException;


namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {
        #region effect.boomerang
        /// <summary>
        /// Builds the boomerang effect MML for a clip and stores it in objectMomentFrame,
        /// or collects the per-frame values for a sub animation
        /// </summary>
        private void CreateBoomerangEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML,
            Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, Boolean subAnimation)
        {
            Boolean isExit, vertical = false;
            Double boomerangPosXTo, posX = 0;
            Double boomerangAccleY, boomerangAccleAngle, boomerangAccleAlpha;
            Double boomerangPosYTo, posY = 0;
            Double alphaTo = 0, angle = 0, scaleTo = 0;
            Double boomerangScaleTo, boomerangScaleAccle;
            // These are the clip bounds from clipPos, and any that are missing stay 0; for
            // example, a missing height leaves out the half-height shift to the clip's centre.
            Double l = 0, t = 0, w = 0, h = 0;
            Int32 startZoom;
            String qudrant = "";

            StringBuilder mml_det = null;
            isExit = false;
            try
            {
                // The sound effect goes first at startFrame, ahead of the motion MML. A SortedList
                // indexer returns null for an absent key, so an existing entry is extended and
                // Add, which throws on a duplicate key, runs only when there is none.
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
                // When newclipid is given, it replaces the clip's own id in every Place tag. If
                // neither value is present, ToString on null throws and the catch at the end logs
                // it.
                String clipid;
                if (attributeValue["newclipid"] != null)
                    clipid = attributeValue["newclipid"].ToString();
                else
                    clipid = clipPos["clipid"].ToString();

                if (clipPos["angle"] != null)
                {
                    String angl = clipPos["angle"].ToString();
                    // A value containing a minus sign is split at it and the part after it is
                    // negated, so "-30" splits into "" and "30" and gives -30. Other values are
                    // parsed with the current culture.
                    if (angl.LastIndexOf("-") != -1)
                    {
                        String[] anglArr = angl.Split('-');
                        angle = -Convert.ToDouble(anglArr[1]);
                    }
                    else
                        angle = Double.Parse(clipPos["angle"].ToString(),
                            NumberStyles.Number, NumberFormatInfo.CurrentInfo);
                }
                // Bounds are parsed with the invariant culture, so "12.5" reads as 12.5 whatever
                // the machine's locale.
                if (clipPos["left"] != null)
                    l = Double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    t = Double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                    w = Double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    h = Double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

                // For a sub animation the shared lists are rebuilt from empty, so after this call
                // they hold one value per frame of this effect only.
                if (subAnimation)
                {
                    posXSub.Clear();
                    posYSub.Clear();
                    scaleSub.Clear();
                    if (angleSub.Count > 0)
                        angleSub.Clear();
                    if (alphaSub.Count > 0)
                        alphaSub.Clear();
                }

                // This sets the start state of the path. If isexit is absent, position, alpha and
                // even scale stay at 0 and the entry path below is used.
                if (attributeValue["isexit"] != null)
                {
                    if (bool.Parse(attributeValue["isexit"].ToString()))
                    {
                        isExit = true;
                        posX = l;
                        posY = t;
                        scaleTo = 1;
                        alphaTo = 100;
                    }
                    else
                    {
                        isExit = false;
                        alphaTo = 0;
                        scaleTo = 1;
                        // The entry steps undo exactly these offsets: x falls 200 and the angle
                        // rises 70 over the swing frames, while y rises 120, leaving the clip 48
                        // below top before the zoom phase lifts it 48 again.
                        posX = l + 200;
                        posY = t - 72;
                        angle = angle - 70;
                    }
                }

                // frameCount is the number of frames generated; a zero or negative span produces
                // no frames, only the sound effect.
                int frameCount = endFrame - startFrame;
                Int32 angleAccle = 0;
                // About a fifth of the frames go to the zoom phase (startZoom) and the rest to the
                // swing (angleAccle). For example, 20 frames give 20 - 16 = 4 zoom frames and 16
                // swing frames; Convert.ToInt32 rounds the fraction, to even on a tie.
                startZoom = Convert.ToInt32(frameCount - (0.8 * frameCount));
                angleAccle = frameCount - startZoom;
                try
                {
                    // The swing spreads fixed totals over angleAccle frames: 200 in x, 120 in y,
                    // 70 degrees, 100 alpha and 1 in scale. With 16 swing frames that is 12.5,
                    // 7.5, 4.375, 6.25 and 0.0625 per frame.
                    boomerangPosXTo = 200d / angleAccle;
                    boomerangPosYTo = 120d / angleAccle;
                    boomerangAccleAngle = 70d / angleAccle;
                    boomerangAccleAlpha = 100d / angleAccle;
                    boomerangScaleTo = 1d / angleAccle;

                    // Dividing a double by an int 0 gives infinity instead of throwing, so a zero
                    // swing length, as when frameCount is 0, is caught here and set to 1, putting
                    // each whole total into one step.
                    if (boomerangPosXTo == double.PositiveInfinity || boomerangPosXTo == double.NegativeInfinity)
                    {
                        angleAccle = 1;
                        boomerangPosXTo = 200d / angleAccle;
                        boomerangPosYTo = 120d / angleAccle;
                        boomerangAccleAngle = 70d / angleAccle;
                        boomerangAccleAlpha = 100d / angleAccle;
                        boomerangScaleTo = 1d / angleAccle;
                    }
                }
                catch
                {
                    angleAccle = 1;
                    boomerangPosXTo = 200d / angleAccle;
                    boomerangPosYTo = 120d / angleAccle;
                    boomerangAccleAngle = 70d / angleAccle;
                    boomerangAccleAlpha = 100d / angleAccle;
                    boomerangScaleTo = 1d / angleAccle;
                }
                try
                {
                    // The zoom phase spreads 48 in y and 1 in scale over startZoom frames, which
                    // is 12 and 0.25 per frame with 4 zoom frames. When frameCount is 1 or 2,
                    // startZoom rounds to 0 and is set to 1 the same way.
                    boomerangAccleY = 48d / startZoom;
                    boomerangScaleAccle = 1d / startZoom;

                    if (boomerangAccleY == double.PositiveInfinity || boomerangAccleY == double.NegativeInfinity)
                    {
                        startZoom = 1;
                        boomerangAccleY = 48d / startZoom;
                        boomerangScaleAccle = 1d / startZoom;
                    }
                }
                catch
                {
                    startZoom = 1;
                    boomerangAccleY = 48d / startZoom;
                    boomerangScaleAccle = 1d / startZoom;
                }
                mml_det = new StringBuilder();
                // addVertCenter makes the half-height shift happen only once, on the first zoom
                // frame. When upArrow is set, it holds y still for the rest of the zoom phase.
                Boolean addVertCenter = false;
                Boolean upArrow = false;
                int index1;
                if (vertical)
                {
                    for (index1 = 1; index1 <= frameCount; index1++)
                    {
                        if (isExit)
                        {
                            if (index1 <= startZoom)
                            {
                                if (!addVertCenter)
                                {
                                    posY = posY + (h / 2);
                                    addVertCenter = true;
                                }
                                posY = posY + boomerangAccleY;
                                scaleTo = scaleTo - boomerangScaleAccle;
                                qudrant = "center";
                            }
                            else
                            {
                                posX = posX + boomerangPosXTo;
                                posY = posY - boomerangPosYTo;
                                angle = angle - boomerangAccleAngle;
                                alphaTo = alphaTo - boomerangAccleAlpha;
                                qudrant = "left,top";
                                scaleTo = scaleTo + boomerangScaleTo;
                            }
                        }
                        else
                        {
                            if (index1 <= angleAccle)
                            {
                                posX = posX - boomerangPosXTo;
                                posY = posY + boomerangPosYTo;
                                angle = angle + boomerangAccleAngle;
                                alphaTo = alphaTo + boomerangAccleAlpha;
                                qudrant = "left,top";
                                scaleTo = scaleTo - boomerangScaleTo;
                            }
                            else
                            {
                                if (!addVertCenter)
                                {
                                    posY = posY + (h / 2);
                                    if (posY > 540)
                                    {
                                        posY = t + h / 2;
                                        upArrow = true;
                                        if (posY > 540)
                                        {
                                            posY = t + h / 6;
                                            upArrow = false;
                                        }
                                    }
                                    addVertCenter = true;
                                }
                                if (!upArrow)
                                    posY = posY - boomerangAccleY;            //subt
                                scaleTo = scaleTo + boomerangScaleAccle;
                                qudrant = "center";
                            }
                        }
                        if (!subAnimation)
                        {
                            if (index1 == 1)
                            {
                                mml_det.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                mml_det.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            mml_det.Append("\r\n <frame>");
                            if (index1 != 1)
                                mml_det.Append("\r\n <Remove/>");
                            mml_det.Append("\r\n" + "\t<Remove depth=\"" + depth + "\" />" + "\r\n" + "\t<Place id=\""
                                + clipid + "\" pos=\"" + Convert.ToString(posX + (w / 2), System.Globalization.CultureInfo.InvariantCulture)
                                + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                                "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\""
                                + depth + "\" ");
                        }
                        if (subAnimation)
                        {
                            if (index1 == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(posX);
                            posYSub.Add(posY);
                            alphaSub.Add(alphaTo);
                            angleSub.Add(angle);
                        }

                        if (!subAnimation)
                        {
                            mml_det.Append("alpha=\"" + alphaTo.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" scale=\"" +
                                scaleTo.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", 1\" "
                                + "placepoint=\"" + qudrant + "\" />");
                            if (index1 == frameCount)
                                mml_det.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                mml_det.Append("\r\n </frame>");
                        }
                    }
                    if (!subAnimation)
                    {
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + mml_det.ToString();
                        else
                            objectMomentFrame.Add(startFrame, mml_det.ToString());

                        mml_det.Remove(0, mml_det.Length);
                        if (mml_det != null) mml_det = null;
                    }
                }
                else
                {
                    int tmpi;
                    // Each pass adds one frame's step to the running values, so position, angle,
                    // alpha and scale build up from the start state set above.
                    for (tmpi = 1; tmpi <= frameCount; tmpi++)
                    {
                        if (isExit)
                        {
                            // For an exit, the first startZoom frames drop the clip to its centre
                            // plus 48 while the x scale falls to 0. The swing frames then carry it
                            // +200 x and -120 y, turn it back 70 degrees, fade alpha from 100 to 0
                            // and restore scale 1. With 20 frames, frames 1-4 zoom and 5-20 swing.
                            if (tmpi <= startZoom)
                            {
                                if (!addVertCenter)
                                {
                                    posY = posY + (h / 2);
                                    addVertCenter = true;
                                    // qudrant stays "center" for the later zoom frames because
                                    // only the swing branch reassigns it.
                                    qudrant = "center";
                                }
                                posY = posY + boomerangAccleY;
                                scaleTo = scaleTo - boomerangScaleAccle;
                            }
                            else
                            {
                                posX = posX + boomerangPosXTo;
                                posY = posY - boomerangPosYTo;
                                angle = angle - boomerangAccleAngle;
                                alphaTo = alphaTo - boomerangAccleAlpha;
                                qudrant = "left,top";
                                scaleTo = scaleTo + boomerangScaleTo;
                            }
                        }
                        else
                        {
                            // For an entry, the swing frames come first and end at x = left, y =
                            // top + 48, the original angle, alpha 100 and scale 0; the zoom frames
                            // after them restore scale 1.
                            if (tmpi <= angleAccle)
                            {
                                posX = posX - boomerangPosXTo;
                                posY = posY + boomerangPosYTo;
                                angle = angle + boomerangAccleAngle;
                                alphaTo = alphaTo + boomerangAccleAlpha;
                                scaleTo = scaleTo - boomerangScaleTo;
                                qudrant = "left,top";
                            }
                            else
                            {
                                if (!addVertCenter)
                                {
                                    // Adding half the height moves y to the clip's centre,
                                    // matching placepoint "center". If the result exceeds 540, y
                                    // becomes top + h/2 and upArrow stops the lift. If even that
                                    // exceeds 540, top + h/6 is used and the lift still applies.
                                    // For example, top 500 and height 40 give 568, then 520, which
                                    // is held.
                                    posY = posY + (h / 2);
                                    addVertCenter = true;
                                    if (posY > 540)
                                    {
                                        posY = t + h / 2;
                                        upArrow = true;
                                        if (posY > 540)
                                        {
                                            posY = t + h / 6;
                                            upArrow = false;
                                        }
                                    }
                                }
                                // Without the 540 adjustment, the total lift of 48 cancels the +48
                                // left by the swing, so the entry ends at top + h/2 at scale 1.
                                if (!upArrow)
                                    posY = posY - boomerangAccleY;
                                scaleTo = scaleTo + boomerangScaleAccle;
                                qudrant = "center";
                            }
                        }
                        if (!subAnimation)
                        {
                            // The x position written is posX + w/2, and numbers use the invariant
                            // culture, so decimals are written with a dot. A Remove at the same
                            // depth comes before each Place.
                            mml_det.Append("\r\n" + "\t<Remove depth=\"" + depth + "\" />" + "\r\n" + "\t<Place id=\"" + clipid + "\" pos=\""
                                + Convert.ToString(posX + (w / 2), System.Globalization.CultureInfo.InvariantCulture) +
                                "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" angle=\"" +
                        angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                        }
                        if (subAnimation)
                        {
                            // On the first frame the shared exit state is updated. isExitSub
                            // becomes true once any exit is recorded and is not reset here.
                            // exitFrameSub keeps the earliest endFrame seen, so effects ending at
                            // 40 and then 30 leave 30.
                            if (tmpi == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            // One value per frame goes into each list, in frame order.
                            posXSub.Add(posX);
                            posYSub.Add(posY);
                            alphaSub.Add(alphaTo);
                            angleSub.Add(angle);
                        }

                        if (!subAnimation)
                        {
                            // Only the x scale changes; the y scale is written as 1 on every
                            // frame.
                            mml_det.Append("alpha=\"" + alphaTo.ToString(System.Globalization.CultureInfo.InvariantCulture)
                                + "\" scale=\"" + scaleTo.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", 1\" "
                                + "placepoint=\"" + qudrant + "\" />");
                            // Each frame's MML is stored under its own key because startFrame
                            // moves forward after every frame. A 20-frame effect starting at 100
                            // fills keys 100 to 119, and key 100 also holds the sound effect.
                            // startFrame is a value parameter, so the caller's copy is unchanged.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + mml_det.ToString();
                            else
                                objectMomentFrame.Add(startFrame, mml_det.ToString());
                            startFrame = startFrame + 1;
                            // Emptying the builder keeps the next key to that frame's own tags.
                            mml_det.Remove(0, mml_det.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as unparsable text or a missing clip id, is logged with its
                // stack trace and message when exceptionObj is set and otherwise dropped. Frames
                // already stored in objectMomentFrame stay there.
                if(exceptionObj != null)
                {
                    exceptionObj.Description = (ex.StackTrace + ",\r\n " + ex.Message.ToString());
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_FloatMML_EC ", true);
                    ex = null;
                }
            }
        }
        #endregion effect.boomerang
    }
}
