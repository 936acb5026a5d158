/*
 * Builds per-frame MML for two clip motions: a sling that carries a clip across the slide with a
 * 90-degree turn while a 0–100 value fades it, and a glide that moves a clip 40 units left while
 * its alpha and horizontal scale change. Both methods take the same path: append any sound effect
 * at the start frame, parse angle, position and size strings from clipPos, set the start state
 * from the isexit flag, derive per-frame steps from endFrame minus startFrame, then step a loop
 * once per frame. Each frame either becomes Remove/Place MML stored in the objectMomentFrame
 * sorted list keyed by frame number, or, when subAnimation is set, is pushed into the class's
 * posXSub, posYSub, alphaSub (and for glide scaleSub) lists along with isExitSub and exitFrameSub.
 * An exception is logged through exceptionObj when it exists and otherwise dropped, keeping
 * whatever frames were already stored.
 */
#region Type References -- Add any references you need

using System;
using System.Collections;
using System.Globalization;
using System.Text;

using WelteVan.APException;
using Microsoft.VisualBasic;


#endregion

namespace PRIRIRIO.Xml2Flash
{
	#region AnimationMML Class
    /// <summary>
    /// Builds the MML frames of slide animations.
    /// </summary>
    internal partial class AnimationMML
	{
		#region CreateSlingEffect

		/// <summary>
		/// Creates the Sling Motion frames of a clip and stores them in the frame list as MML.
		/// </summary>
		private void CreateSlingEffect (int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, Boolean subAnimation, Boolean text)
		{

			#region Variables Declaration
			// currentX and currentY are the clip centre for the frame being built; scale holds the
			// 0–100 value that is written out as the alpha attribute.
			double currentX = 0.0;
			double currentY = 0.0;
            double scale = 0.0;
            // These stay 0 when clipPos lacks the key, so a missing width or height removes that
            // term from the centre and travel formulas below.
            double clipLeftProperty = 0;
            double clipTopProperty = 0;
            double clipWidthProperty = 0;
            double clipHeightProperty = 0;
            double clipAngleProperty = 0;
            Boolean isExit = false;
            StringBuilder sb = null;
            // Selects the output layout below: true wraps all frames in one MovieClip stored at
            // startFrame, false stores each frame's Place under its own consecutive key.
            Boolean showAnimation = false;

            string clipID = "";
            // FirstMidFrames and SecondMidFrames are the frame counts a 90-degree turn is spread
            // over; IncrementAngle is the per-frame step and angleDone marks that it has been
            // derived, so it is computed once per call.
            int FirstMidFrames;
            int SecondMidFrames;
            double IncrementAngle = 0.0;
            Boolean angleDone = false;
            #endregion
            try
            {
                // The sound effect is stored first, so in the startFrame entry it comes before the
                // first frame's MML. The non-generic SortedList indexer returns null for a missing
                // key and Add throws on a duplicate, hence append when present and Add otherwise.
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
                // newclipid, when present, replaces the clip's own id in every Place element this
                // call writes.
                clipID = "";
                if (attributeValue["newclipid"] != null)
                    clipID = attributeValue["newclipid"].ToString();
                else
                    clipID = clipPos["clipid"].ToString();
                if (clipPos["angle"] != null)
                {
                    // A value containing a minus sign is split on '-' and its second piece
                    // negated, so "-30" splits into "" and "30" and gives -30; other values are
                    // parsed with the current culture's number format.
                    string a = clipPos["angle"].ToString();
                    if (a.LastIndexOf("-") != -1)
                    {
                        string[] f = a.Split('-');
                        clipAngleProperty = -Convert.ToDouble(f[1]);
                    }
                    else
                        clipAngleProperty = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
                }
                // Position and size are parsed with invariant formatting; a non-numeric string
                // throws into the outer catch and no frame MML is produced.
                if (clipPos["left"] != null)
                    clipLeftProperty = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    clipTopProperty = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                {
                    if (text)
                        clipWidthProperty = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                    else
                        clipWidthProperty = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }
                // Height feeds both the vertical centre and the horizontal travel distances
                // computed below.
                if (clipPos["height"] != null)
                {
                    if (clipAngleProperty == 0)
                    {
                        if (text)
                            clipHeightProperty = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                        else
                            clipHeightProperty = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                    }
                    else
                        clipHeightProperty = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                }
                #region Code for Sub Animation
                //Clear Array
                if (subAnimation)
                {
                    // Emptied so the lists hold only this call's frames, one entry per frame with
                    // index 0 as the first frame.
                    posXSub.Clear();
                    posYSub.Clear();
                    if (alphaSub.Count > 0)
                        alphaSub.Clear();
                }
                #endregion

                #region Code for different type of Sling
                // An exit starts at the clip's centre with value 100; an entrance starts at x
                // equal to minus the clip height, vertically centred, with value 0. Without an
                // isexit key everything stays 0 and the clip runs the entrance branches from x 0.
                if (attributeValue["isexit"] != null)
                {
                    if (Boolean.Parse(attributeValue["isexit"].ToString()))
                    {
                        isExit = true;
                        currentX = clipLeftProperty + clipWidthProperty / 2;
                        currentY = clipTopProperty + clipHeightProperty / 2;
                        scale = 100;
                    }
                    else
                    {
                        scale = 0;
                        currentX = -clipHeightProperty;
                        currentY = clipTopProperty + clipHeightProperty / 2;
                    }
                }
                #endregion


                double cornerX = 0.0;

                #region Code for different type of Animation
                int totalFrameCount;
                int frameCountOut;
                int frameCountIn;

                double posIncOut;
                double posIncIn;
                double FrameIncrementScale;

                // The run is split in two, the odd frame going to the second half: 7 frames give
                // frameCountOut 3 and frameCountIn 4.
                totalFrameCount = endFrame - startFrame;
                frameCountOut = totalFrameCount / 2;
                frameCountIn = totalFrameCount - frameCountOut;

                // Threshold for turning: the angle only changes on frames where currentX is at or
                // left of it, e.g. left 100 and width 200 give 500.
                cornerX = clipLeftProperty + clipWidthProperty * 2;
                // An entrance starts turned 90 degrees past its resting angle and turns back
                // during its return half.
                if (!isExit)
                    clipAngleProperty = clipAngleProperty + 90;

                #region Calculation for Motion
                try
                {
                    // Example with slideWidth 720, left 100, width 200, height 80 and 10 frames:
                    // posIncOut = (720+40)/5 = 152, posIncIn = (720-240)/5 = 96,
                    // FrameIncrementScale = 10. An entrance goes from -80 to 680 and back to 200,
                    // the clip's centre.
                    posIncOut = (slideWidth + clipHeightProperty / 2) / frameCountOut;
                    posIncIn = (slideWidth - (clipLeftProperty + clipWidthProperty / 2 + clipHeightProperty / 2)) / frameCountIn;
                    FrameIncrementScale = 100.0 / (totalFrameCount);
                    // Double division by zero does not throw: one frame leaves frameCountOut 0 and
                    // posIncOut infinite when the width sum is positive, and zero frames make
                    // FrameIncrementScale infinite; both are redone as a single frame. A negative
                    // count gives finite negative steps and passes this check.
                    if (posIncOut == double.PositiveInfinity || FrameIncrementScale == double.PositiveInfinity)
                    {
                        totalFrameCount = 1;
                        frameCountOut = 1;
                        frameCountIn = 1;
                        posIncOut = (slideWidth + clipHeightProperty / 2) / frameCountOut;
                        posIncIn = (slideWidth - (clipLeftProperty + clipWidthProperty / 2 + clipHeightProperty / 2)) / frameCountIn;
                        FrameIncrementScale = 100.0 / (totalFrameCount);
                    }
                }
                catch
                {
                    // Same single-frame rebuild when computing the steps throws.
                    totalFrameCount = 1;
                    frameCountOut = 1;
                    frameCountIn = 1;
                    posIncOut = (slideWidth + clipHeightProperty / 2) / frameCountOut;
                    posIncIn = (slideWidth - (clipLeftProperty + clipWidthProperty / 2 + clipHeightProperty / 2)) / frameCountIn;
                    FrameIncrementScale = 100.0 / (totalFrameCount);
                }
                #endregion

                //Actual Code Computing Motion
                sb = new StringBuilder();

                #region Display Tween
                // All frames go into one string inside a MovieClip at the clip's depth, ending
                // with a play script, stored under startFrame.
                if (showAnimation)
                {
                    #region Animation as a single MovieClip
                    // Runs totalFrameCount times; when endFrame is below startFrame the count is
                    // negative, the loop body never runs and only the sound effect is stored.
                    for (int n = 1; n <= totalFrameCount; n++)
                    {
                        #region Code to Sling Motion
                        // First half: the exit moves right and fades, the entrance moves right by
                        // posIncOut and grows.
                        if (n <= frameCountOut)
                        {
                            if (isExit)
                            {
                                // The exit uses posIncIn first and posIncOut second, mirroring the
                                // entrance: with the example numbers it goes from 200 to 680 and
                                // then back to -80.
                                currentX = currentX + posIncIn;
                                if (currentX <= cornerX)
                                {
                                    if (angleDone)
                                    {
                                        if (n <= frameCountOut / 4)
                                            clipAngleProperty = clipAngleProperty + IncrementAngle;
                                    }
                                    else
                                    {
                                        // The first frame at or left of cornerX fixes the step as
                                        // 90 over a quarter of the first half and applies it at
                                        // once; later frames add it only while n is within that
                                        // quarter, so frameCountOut 8 turns 45 degrees on frames 1
                                        // and 2.
                                        FirstMidFrames = frameCountOut / 4;
                                        IncrementAngle = 90.0 / FirstMidFrames;
                                        clipAngleProperty = clipAngleProperty + IncrementAngle;
                                        angleDone = true;
                                    }
                                }
                                // The value drops by 100/total each frame across both halves.
                                scale = scale - FrameIncrementScale;
                            }
                            else
                            {
                                currentX = currentX + posIncOut;
                                scale = scale + FrameIncrementScale;
                            }
                        }
                        else if (isExit)
                        {
                            // Exit's second half travels back left by posIncOut while the value
                            // keeps falling.
                            currentX = currentX - posIncOut;
                            scale = scale - FrameIncrementScale;
                            // Set to 0 so the last frame ends at exactly zero after repeated
                            // subtraction of a step such as 100/3.
                            if (n == totalFrameCount)
                                scale = 0;
                        }
                        else
                        {
                            // Entrance's return half moves left by posIncIn towards the clip's
                            // centre.
                            currentX = currentX - posIncIn;
                            if (currentX <= cornerX)
                            {
                                if (angleDone)
                                    clipAngleProperty = clipAngleProperty - IncrementAngle;
                                else
                                {
                                    // The first return frame at or left of cornerX only sets the
                                    // step to 90 divided by the frames left; later frames subtract
                                    // it, so crossing at frame 7 of 10 gives 30 degrees for each
                                    // of frames 8 to 10 and ends on the resting angle.
                                    SecondMidFrames = totalFrameCount - n;
                                    IncrementAngle = 90.0 / SecondMidFrames;
                                    angleDone = true;
                                }
                            }
                            // Rises by 100/total per frame and reaches 100 on the last frame.
                            scale = scale + FrameIncrementScale;
                        }
                        #endregion
                        if (!subAnimation)
                        {
                            #region Write MML code to file output - Sling
                            // The first frame clears the depth and opens the MovieClip; later
                            // frames begin with a bare Remove.
                            if (n == 1)
                            {
                                sb.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                sb.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            sb.Append("\r\n <frame>");
                            if (n != 1)
                                sb.Append("\r\n <Remove/>");
                            if (isExit)
                            {
                                #region Shorter frames for isExit true
                                // With five frames or fewer an exit writes a fixed 90-degree angle
                                // instead of the computed one.
                                if (totalFrameCount <= 5)
                                {
                                    sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                    "\" placepoint=\"center\" angle=\"" + 90 + "\" depth=\"" + depth + "\" ");
                                }
                                else
                                {
                                    sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                    "\" placepoint=\"center\" angle=\"" + clipAngleProperty.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                                }
                                #endregion
                            }
                            else
                                sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                    "\" placepoint=\"center\" angle=\"" + clipAngleProperty.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                            #endregion
                        }
                        #region Write Animation to 'posX' and 'posY' - For subAnimation
                        if (subAnimation)
                        {
                            //Tells the other grouped slide that the current slide has a grouping
                            if (n == 1)
                            {
                                // Within this code isExitSub can only turn from false to true;
                                // exitFrameSub keeps the earliest endFrame seen, with 0 meaning
                                // not yet set.
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            // One entry per frame, aligned by index across the three lists; the
                            // third list receives the 0–100 value.
                            posXSub.Add(currentX);
                            posYSub.Add(currentY);
                            alphaSub.Add(scale);
                        }
                        #endregion
                        if (!subAnimation)//Only if normal animation
                        {
                            #region Write back to MML frame & MML output
                            // Closes the Place element opened above by adding the value as alpha,
                            // so the two appends must stay in this order.
                            sb.Append("alpha=\"" + scale.ToString(CultureInfo.InvariantCulture) + "\" />");
                            if (n == totalFrameCount)
								sb.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
                            else
                                sb.Append("\r\n </frame>");
                            #endregion
                        }
                    }
                    if (!subAnimation)//Only if normal animation
                    {
                        #region Arrange output MML string][Reset variables
                        // The whole MovieClip string is stored under startFrame, after any sound
                        // effect already there.
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
                        else
                            objectMomentFrame.Add(startFrame, sb.ToString());

                        sb.Remove(0, sb.Length);
                        if (sb != null)
                            sb = null;
                        #endregion
                    }
                    #endregion
                }
                else//showAnimation false
                {
                    #region Animation written frame by frame
                    // Same motion as the MovieClip layout, but each frame's Remove and Place go to
                    // their own key.
                    for (int n = 1; n <= totalFrameCount; n++)
                    {
                        if (n <= frameCountOut)
                        {
                            if (isExit)
                            {
                                currentX = currentX + posIncIn;
                                if (currentX <= cornerX)
                                {
                                    if (angleDone)
                                    {
                                        if (n <= frameCountOut / 4)
                                            clipAngleProperty = clipAngleProperty + IncrementAngle;
                                    }
                                    else
                                    {
                                        // Math.Max keeps the divisor at least 1, so with
                                        // frameCountOut under 4 the whole 90 degrees is applied on
                                        // the first qualifying frame.
                                        FirstMidFrames = Math.Max(1, frameCountOut / 4);
                                        IncrementAngle = 90.0 / FirstMidFrames;
                                        clipAngleProperty = clipAngleProperty + IncrementAngle;
                                        angleDone = true;
                                    }
                                }
                                scale = scale - FrameIncrementScale;
                            }
                            else
                            {
                                currentX = currentX + posIncOut;
                                scale = scale + FrameIncrementScale;
                            }
                        }
                        else if (isExit)
                        {
                            currentX = currentX - posIncOut;
                            scale = scale - FrameIncrementScale;
                            if (n == totalFrameCount)
                                scale = 0;
                        }
                        else
                        {
                            currentX = currentX - posIncIn;
                            if (currentX <= cornerX)
                            {
                                if (angleDone)
                                    clipAngleProperty = clipAngleProperty - IncrementAngle;
                                else
                                {
                                    SecondMidFrames = totalFrameCount - n;
                                    IncrementAngle = 90.0 / SecondMidFrames;
                                    angleDone = true;
                                }
                            }
                            scale = scale + FrameIncrementScale;
                        }
                        if (!subAnimation)
                        {
                            #region Code to create string for MML output - Sling
                            // Same five-frame rule for the exit angle as in the MovieClip layout.
                            if (isExit)
                            {
                                //Short-Frame Animation
                                if (totalFrameCount <= 5)
                                {
                                    sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                    "\" placepoint=\"center\" angle=\"" + 90 + "\" depth=\"" + depth + "\" ");
                                }
                                else
                                {
                                    sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                    "\" placepoint=\"center\" angle=\"" + clipAngleProperty.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                                }
                            }
                            else
                                sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                    "\" placepoint=\"center\" angle=\"" + clipAngleProperty.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                            #endregion
                        }
                        // Grouped output is recorded exactly as in the MovieClip layout, one entry
                        // per frame.
                        if (subAnimation)
                        {
                            if (n == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(currentX);
                            posYSub.Add(currentY);
                            alphaSub.Add(scale);
                        }
                        // Each frame is stored under the current key, which then advances by one;
                        // startFrame is the method's own copy, so the caller's value is not
                        // changed.
                        if (!subAnimation)
                        {
                            sb.Append("alpha=\"" + scale.ToString(CultureInfo.InvariantCulture) + "\" />");
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
                            else
                                objectMomentFrame.Add(startFrame, sb.ToString());
                            startFrame = startFrame + 1;
                            // Emptied so the next frame's element starts a fresh string.
                            sb.Remove(0, sb.Length);
                        }
                    }
                    #endregion
                }
                #endregion
                #endregion
            }
            #region Exception Handling
            catch (Exception exp)
            {
                // Logs stack trace and message when exceptionObj exists and otherwise swallows the
                // error; entries already added to objectMomentFrame and the sub lists remain.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = exp.StackTrace + ", " + exp.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_slingMML_EC ", true);
                    exp = null;
                }
            }
            #endregion
        }

		#endregion

		#region Glide Effect
		/// <summary>
		/// Creates the Gliding Motion frames of a clip and stores them in the frame list as MML.
		/// </summary>
		private void CreateGlideEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, Boolean subAnimation)
		{

			#region Variable Declaration
			// Per-frame steps over a fixed 40-unit move, a 0–100 alpha and a 0–1 horizontal scale.
			double currentX = 0.0;
			double currentY = 0.0;
			double posInc = 0.0;
			double alphaInc = 0.0;
			double scaleInc = 0.0;
            double left = 0.0;
            double top = 0.0;
            double width = 0.0;
            double height = 0.0;
            double angle = 0.0;
            double scale = 0.0;
            double alpha = 0.0;
            Boolean isExit = false;
            // Place elements use the left anchor unless the code below re-anchors the clip to its
            // centre.
            string placepoint = "left";
            StringBuilder sb = null;
            Boolean showAnimation = false;
			#endregion

			try
			{
				#region Code to get the clip Position
                // Sound effect is stored first, as for the sling, so it precedes the first frame's
                // MML.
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
                string clipID = "";
                if (attributeValue["newclipid"] != null)
                    clipID = attributeValue["newclipid"].ToString();
                else
                    clipID = clipPos["clipid"].ToString();
                // Same angle parsing as the sling: a value with a minus sign is split and its
                // second piece negated.
                if (clipPos["angle"] != null)
                {
                    string a = clipPos["angle"].ToString();
                    if (a.LastIndexOf("-") != -1)
                    {
                        string[] f = a.Split('-');
                        angle = -Convert.ToDouble(f[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
                }
                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				#endregion

				#region Code for different type of Glide
                // An exit starts at left/top, alpha 100 and scale 1; an entrance starts 40 units
                // to the right, alpha 0 and scale 0. Without an isexit key all stay 0.
                if (attributeValue["isexit"] != null)
                {
                    if (Boolean.Parse(attributeValue["isexit"].ToString()))
                    {
                        isExit = true;
                        currentX = left;
                        currentY = top;
                        alpha = 100;
                        scale = 1;
                    }
                    else
                    {
                        scale = 0;
                        alpha = 0;
                        currentX = left + 40;
                        currentY = top;
                    }
                }
                // An unrotated clip moves to its centre only when clipPos has a placepoint key,
                // whose value is not read; a rotated clip is always centred, shifting by half its
                // width and height.
                if (angle == 0)
                {
                    if (clipPos["placepoint"] != null)
                    {
                        currentX = currentX + (width / 2);
                        currentY = currentY + (height / 2);
                        placepoint = "center";
                    }
                }
                if (angle != 0)
                {
                    currentX = currentX + (width / 2);
                    currentY = currentY + (height / 2);
                    placepoint = "center";
                }
				#endregion

				#region Code to handle sub-animation !!!
				if (subAnimation)
				{
                    //Clear pre-existing arrays
					posXSub.Clear();
					posYSub.Clear();
					// Grouped frames receive the same anchor these coordinates were computed for.
					placepointSub = placepoint;
					if (scaleSub.Count > 0)
						scaleSub.Clear();
					if (alphaSub.Count > 0)
						alphaSub.Clear();
				}
				#endregion

                #region Code to Compute Motion
				// Example: 8 frames give posInc 5, alphaInc 12.5 and scaleInc 0.125, so an
				// entrance moves from left+40 to left while alpha goes 0 to 100 and scale 0 to 1.
				int count = endFrame - startFrame;
				try
				{
					alphaInc = 100.0 / (count);
					posInc = 40.0 / (count);
                    scaleInc = 1.0 / (count);
					// Zero frames make 100/0 infinite, so the run is redone as one frame; a
					// negative count yields finite steps and a loop that never runs.
					if (alphaInc == double.PositiveInfinity || alphaInc == double.NegativeInfinity)
					{
						count = 1;
						alphaInc = 100.0 / (count);
						posInc = 40.0 / (count);
                        scaleInc = 1.0 / (count);
					}
				}
				catch
				{
					count = 1;
					alphaInc = 100.0 / (count);
					posInc = 40.0 / (count);
                    scaleInc = 1.0 / (count);
				}

                sb = new StringBuilder();
				if (showAnimation)
				{
                    #region Animation as a single MovieClip
					for (int n = 1; n <= count; n++)
					{
						#region Code to Glide Motion
						// Both directions move left by posInc; only scale and alpha run opposite
						// ways, so an exit ends 40 units left of where it started.
						if (isExit)//Going out
						{
							currentX = currentX - posInc;
							scale = scale - scaleInc;
							alpha = alpha - alphaInc;
						}
						else//Going in
						{
							currentX = currentX - posInc;
							scale = scale + scaleInc;
							alpha = alpha + alphaInc;
						}
						#endregion
                        if (!subAnimation)
                        {
                            #region Write Text-MML to output file
                            if (n == 1)
                            {
                                sb.Append("\r\n <Remove depth=\"" + depth + "\"/>");
                                sb.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }
                            sb.Append("\r\n <frame>");
                            if (n != 1)
                                sb.Append("\r\n <Remove/>");
                            // Opens the Place element with position and angle; the closing append
                            // below adds alpha, scale and placepoint.
                            sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                            #endregion
                        }
                        #region Write Animation to 'posX' and 'posY' - For subAnimation
                        if (subAnimation)
						{
							if (n == 1)
							{
								if (!isExitSub)
									isExitSub = isExit;
								if (exitFrameSub == 0 || exitFrameSub > endFrame)
									exitFrameSub = endFrame;
							}
							posXSub.Add(currentX);
                            posYSub.Add(currentY);
							alphaSub.Add(alpha);
							// Only horizontal scale varies, so each entry is the scale followed by
							// a fixed vertical 1.
							scaleSub.Add(scale + ", 1");
						}
                        #endregion
                        #region Write back to MML frame & MML output - Normal animation
                        if (!subAnimation)
						{
							// Writes alpha, the "x, 1" scale and the anchor, then closes the
							// frame, or the MovieClip with a play script on the last frame.
							sb.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scale.ToString(CultureInfo.InvariantCulture) + ", 1 \" placepoint=\"" + placepoint + "\" />");
							if (n == count) //When it is end frame
								sb.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							else
								sb.Append("\r\n </frame>");
						}
                        #endregion
                    }
					if (!subAnimation)
					{
						// The whole MovieClip string is stored under startFrame, after any sound
						// effect.
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
						else
							objectMomentFrame.Add(startFrame, sb.ToString());
						sb.Remove(0, sb.Length);
						if (sb != null)
							sb = null;
					}
					#endregion
				}
                else
                {
                    #region Animation written frame by frame
                    // Same motion written frame by frame, one key per frame.
                    for (int n = 1; n <= count; n++)
                    {
                        if (isExit)//Going out
                        {
                            currentX = currentX - posInc;
                            scale = scale - scaleInc;
                            alpha = alpha - alphaInc;
                        }
                        else//Going in
                        {
                            currentX = currentX - posInc;
                            scale = scale + scaleInc;
                            alpha = alpha + alphaInc;
                        }
                        if (!subAnimation)
                            sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + clipID + "\" pos=\"" + currentX.ToString(CultureInfo.InvariantCulture) + "," + currentY.ToString(CultureInfo.InvariantCulture) +
                                "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
                        if (subAnimation)
                        {
                            if (n == 1)
                            {
                                if (!isExitSub)
                                    isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame)
                                    exitFrameSub = endFrame;
                            }
                            posXSub.Add(currentX);
                            posYSub.Add(currentY);
                            alphaSub.Add(alpha);
                            scaleSub.Add(scale + ", 1");
                        }
                        if (!subAnimation)
                        {
                            sb.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scale.ToString(CultureInfo.InvariantCulture) + ", 1 \" placepoint=\"" + placepoint + "\" />");
                            // Stored under the current key, which then advances, so frame n lands
                            // at the original startFrame plus n minus 1.
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
                            else
                                objectMomentFrame.Add(startFrame, sb.ToString());
                            startFrame = startFrame + 1;
                            sb.Remove(0, sb.Length);
                        }
                    }
                    #endregion
                }
                #endregion
            }
			catch (Exception exp)
			{
				// Logs when exceptionObj exists and otherwise swallows the error; frames already
				// stored stay in objectMomentFrame.
				if (exceptionObj != null)
				{
					exceptionObj.Description = exp.StackTrace + ",\r\n " + exp.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_glideMML_EC ", true);
					exp = null;
				}
			}
		}
		#endregion
	}
	#endregion
}
