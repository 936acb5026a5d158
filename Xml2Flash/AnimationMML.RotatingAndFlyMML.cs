/*
 * Builds per-frame MML markup for two animations of a slide clip, both driven by a start and end
 * frame: a rotation with an optional scale and alpha fade, and a straight-line fly. Each method
 * reads the clip's geometry and angle from clipPos, and options such as loop, isexit, soundeffect
 * and newclipid from attributeValue. It then writes Remove/Place markup into objectMomentFrame,
 * keyed by main-timeline frame. For sub-animations it fills the class-level lists (posXSub,
 * posYSub, angleSub, scaleSub, alphaSub) instead. Looping or rewinding variants wrap every step in
 * one nested MovieClip stored under the start frame, while plain variants put one step on each
 * following frame. Exceptions are caught and, when exceptionObj is set, logged.
 */
namespace PRIRIRIO.Xml2Flash
{
	using System;
	using System.Collections;
	using System.Text;
	using System.Globalization ;
	using PRIRIRIO.Xml2Flash;
	using WelteVan.APException;

	internal partial class AnimationMML
	{
		/// <summary>
		/// Spreads rotationAngle evenly over endFrame - startFrame steps around the clip's centre.
		/// Types other than Spin also fade scale and alpha in, or out when isexit is true. The
		/// final angle is written back to clipPos, so a later animation on the same clip starts
		/// where this one ends.
		/// </summary>
		private void RotatingObjectMML(int startFrame, int endFrame, int depth, 
			string typeAnimation, double rotationAngle, StringBuilder clipMML, 
			Hashtable attributeValue, Hashtable clipPos, 
			SortedList objectMomentFrame, bool subAnimation, bool text)
		{
			StringBuilder keyframeMML = null;
			double increase = 0;
			double finalAlpha = 100;
			double finalScale = 1;
			double currAngle = 0;
			double currScale = 0;
			double exitRotate = 0;
			double left = 0;
			double top = 0;
			double clipW = 0;
			double clipH = 0;
			bool isExit = false ;
			bool loop = false;

			try
			{
				// store a sound tag as a frame in objectMomentFrame so that it can
				// be used by FlashWriter.cs class after checking frames
				// i have different frames for attaching sounds because of sound looping concept
				// if frame is not empty means it has loop sound so add it with the existing data

				if (objectMomentFrame[startFrame] != null)
				{
					// The sound is concatenated onto whatever the start frame already holds, so an
					// earlier loop sound is kept. The SortedList value is an object, and += with a
					// string turns it into a string.
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] += attributeValue["soundeffect"].ToString() ;

				}
				else if (attributeValue["soundeffect"] != null)
					objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString() );

				string clipID = "";
				string[] splitArray;

				// newclipid overrides the stored clipid. Without it, clipPos must hold clipid, or
				// the call throws and the outer catch logs and drops the animation.
				if (attributeValue["newclipid"] != null)
					clipID = attributeValue["newclipid"].ToString();
				else
					clipID = clipPos["clipid"].ToString();
				string angle;

				if (clipPos["angle"] != null)
				{
					angle = clipPos["angle"].ToString();
					// A minus sign is handled by splitting on '-' and negating the second piece,
					// so "-30" splits into "" and "30" and gives -30. Other values parse with the
					// current culture, unlike the invariant geometry below.
					if (angle.LastIndexOf("-") != -1)
					{
						splitArray = angle.Split( '-' );
						currAngle = -Convert.ToDouble(splitArray[1]);
					}
					else
						currAngle =double.Parse(clipPos["angle"].ToString(),
							NumberStyles.Number, NumberFormatInfo.CurrentInfo);
				}

				// Geometry keys are optional here, and a missing one stays 0.
				if (clipPos["left"] != null)
					left = double.Parse(clipPos["left"].ToString(),
						NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["top"] != null)
					top = double.Parse(clipPos["top"].ToString(),
						NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["width"] != null)
					clipW = double.Parse(clipPos["width"].ToString(),
						NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["height"] != null)
					clipH = double.Parse(clipPos["height"].ToString(),
						NumberStyles.Number, NumberFormatInfo.InvariantInfo);

				// loop is true only for "T" in any letter case; any other value or a missing key
				// leaves it false.
				if(attributeValue["loop"]!=null)
				{
					string strLoop = attributeValue["loop"].ToString();
					if(String.Compare(strLoop,"T",true)==0)
						loop = true;
					else
						loop = false;
				}

				// exitRotate and currScale hold the clip's centre, used as pos for every Place
				// with placepoint center; left 100 and width 50 give 125.
				exitRotate = left + clipW/2;
				currScale = top + clipH/2 ;



				// isexit is required: a missing key or a non-boolean value throws here, and the
				// outer catch abandons the animation.
				if (bool.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;

				keyframeMML = new StringBuilder();
				// Frame k of 1..frames shows currAngle + increase * k, so the last step lands
				// exactly on the final angle.
				int frames =  endFrame - startFrame ;

				try
				{
					// PinWheel reverses direction when it has five steps or fewer.
					if (String.Compare(typeAnimation, "PinWheel", true) == 0)
					{
						if (frames <= 5)
							rotationAngle = -rotationAngle;
						else
							rotationAngle = rotationAngle;
					}
					
					// Per-step turn; for example, 360 degrees over 10 steps is 36 per step.
					increase = (rotationAngle / frames);
					
					// For fades these become per-step amounts: with 10 steps alpha moves by 10 and
					// scale by 0.1, reaching 0 on exit or 100 and 1 on entrance at the last step.
					// Spin keeps 100 and 1 and writes no scale or alpha.
					if (typeAnimation != "Spin" )
					{
						finalAlpha = finalAlpha / frames ;
						finalScale = finalScale / frames ;
					}
					
					// Dividing a double by zero steps gives infinity rather than an exception, so
					// zero steps falls back to a single step with the full turn and no partial
					// fade.
					if (double.PositiveInfinity == finalAlpha  || double.NegativeInfinity == finalAlpha)
					{
						frames = 1;
						increase = (rotationAngle / 1);
						finalAlpha = 100 ;
						finalScale = 1 ; 
					}
				}
				catch
				{
					// The same single-step fallback applies if the calculation throws.
					frames = 1;
					increase = (rotationAngle / 1);
					finalAlpha = 100 ;
					finalScale = 1 ;
				}

				// Sub-animations write no markup here; they record per-step values in class-level
				// lists for other members to combine.
				if(subAnimation)
				{
					if(loop)
						this.loopSub = true;

					// An empty position list is seeded with the clip centre and a center
					// placepoint. If positions already exist, they are kept, and a left or empty
					// placepoint becomes spinCenter.
					if(posXSub.Count == 0)
					{
						posXSub.Add(exitRotate);
						posYSub.Add(currScale);
						placepointSub = "center";
					}
					else if(String.Compare(placepointSub, "left",true)==0)
						placepointSub = "spinCenter";
					else if(String.Compare(placepointSub, "",true)==0)
						placepointSub = "spinCenter";


					// Fade lists are reset only when this rotation will refill them, so a Spin
					// keeps earlier scale and alpha values. angleSub is always reset, but only
					// Spin refills it.
					if( typeAnimation != "Spin" )
					{
						if(scaleSub.Count > 0)
							scaleSub.Clear();
						if(alphaSub.Count > 0)
							alphaSub.Clear();
					}
					
					if(angleSub.Count > 0)
						angleSub.Clear();
				}
				// Looping puts every step in one nested MovieClip under startFrame. The first step
				// removes the depth and opens the clip, and each later step adds <Remove/> first.
				// The last step adds this.play() and closes the clip, so it replays.
				if (loop)
				{
					for (int frame=1; frame<=frames; frame++)
					{
						
						if (!subAnimation)
						{
							if (frame == 1)
							{
								keyframeMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
								keyframeMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
							}
							keyframeMML.Append("\r\n <frame>");

							if (frame != 1)
								keyframeMML.Append("\r\n <Remove/>");

							keyframeMML.Append("\r\n\t<Remove depth=\""
								+ depth + "\" />\r\n\t<Place id=\""
								+ clipID + "\" pos=\""
								+ exitRotate.ToString(CultureInfo.InvariantCulture) + ","
								+ currScale.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\""
								+ Convert.ToString(currAngle + (increase * frame), CultureInfo.InvariantCulture) + "\" depth=\""
								+ depth + "\" ");
						}

						if(subAnimation && typeAnimation == "Spin")
							angleSub.Add(currAngle + (increase * frame));

						// Dangling else: the first else belongs to if (isExit) and the second to
						// if (!subAnimation). Normal clips get markup and sub-animations fill
						// lists, both only for non-Spin types. Exit values count down: with 4
						// steps, scale goes 0.75, 0.5, 0.25, 0.
						if (typeAnimation != "Spin" )
							if(!subAnimation)
							if (isExit)
								keyframeMML.Append( "scale=\""
									+ Convert.ToString(1 - (finalScale * frame),
									CultureInfo.InvariantCulture) + "\" alpha=\""
									+ Convert.ToString(100 - (finalAlpha * frame),
									CultureInfo.InvariantCulture) + "\" ");
							else
								keyframeMML.Append( "scale=\"" + Convert.ToString((finalScale * frame),
									CultureInfo.InvariantCulture) + "\" alpha=\""
									+ Convert.ToString((finalAlpha * frame),
									CultureInfo.InvariantCulture) + "\" ");
							else
							if(isExit)
							{
								scaleSub.Add(1 - (finalScale * frame));
								alphaSub.Add(100 - (finalAlpha * frame));
							}
							else
							{
								scaleSub.Add(finalScale * frame);
								alphaSub.Add(finalAlpha * frame);
							}

						if (!subAnimation)
						{
							keyframeMML.Append("/>");

							if (frame == frames)
								keyframeMML.Append("\r\n\t <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							else keyframeMML.Append("\r\n </frame>");
						}
					}

					if (!subAnimation)
					{

						// The whole nested clip goes into one entry, after any sound already
						// stored there.
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] += keyframeMML.ToString();
						else
							objectMomentFrame.Add(startFrame, keyframeMML.ToString());

						keyframeMML.Remove(0, keyframeMML.Length);

						if (keyframeMML != null)
							keyframeMML = null;
					}
				}
				else
				{

					// Without looping, each step gets its own main-timeline frame. startFrame is a
					// by-value copy that advances after each step, so startFrame 20 with 3 steps
					// fills keys 20, 21 and 22.
					for (int frame=1; frame<=frames; frame++)
					{
						if (!subAnimation)
						{
							keyframeMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />"
								+ "\r\n\t<Place id=\"" + clipID
								+ "\" pos=\"" + exitRotate.ToString(CultureInfo.InvariantCulture) + ","
								+ currScale.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\""
								+ Convert.ToString(currAngle + (increase * frame ), CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
						}
						if(subAnimation && typeAnimation == "Spin")
							angleSub.Add(currAngle + (increase * frame));
						// The same dangling-else nesting as in the looping branch.
						if (typeAnimation != "Spin" )
							if(!subAnimation)
							if (isExit)
								keyframeMML.Append( "scale=\""
									+ Convert.ToString(1 - (finalScale * frame),
									CultureInfo.InvariantCulture) + "\" alpha=\"" + Convert.ToString(100 - (finalAlpha * frame),
									CultureInfo.InvariantCulture) + "\" ");
							else
								keyframeMML.Append( "scale=\"" + Convert.ToString((finalScale * frame),
									CultureInfo.InvariantCulture) + "\" alpha=\"" + Convert.ToString((finalAlpha * frame),
									CultureInfo.InvariantCulture) + "\" ");
							else
							if(isExit)
							{
								scaleSub.Add(1 - (finalScale * frame));
								alphaSub.Add(100 - (finalAlpha * frame));
							}
							else
							{
								scaleSub.Add(finalScale * frame);
								alphaSub.Add(finalAlpha * frame);
							}
						

						if (!subAnimation)
						{
							keyframeMML.Append("/>");

							if (objectMomentFrame[startFrame] != null)
								objectMomentFrame[startFrame] += keyframeMML.ToString();
							else
								objectMomentFrame.Add(startFrame, keyframeMML.ToString());
							startFrame++;
							keyframeMML.Remove(0, keyframeMML.Length);
						}
					}
				}
				// The finished angle is written back only if clipPos already had one, and in the
				// current culture; for example, -30 plus a 90-degree turn stores 60.
				currAngle = currAngle + rotationAngle;
				
				if (clipPos["angle"] != null)
				{
					clipPos.Remove("angle");
					clipPos.Add("angle", currAngle.ToString());
				}

			}
			catch (Exception exp)
			{
				// Errors are logged with this method's code when a logger exists and are otherwise
				// swallowed. Entries already added to objectMomentFrame stay.
				if (exceptionObj != null)
				{
					exceptionObj.Description = exp.StackTrace + ", " + exp.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_RotatingObjectMML_EC 005", true);
					exp = null;
				}
			}
		}

		/// <summary>
		/// Moves the clip in equal steps from (startX, startY) towards (endX, endY) over endFrame -
		/// startFrame steps. The clip gets alpha 0 while it lies outside the slide. With
		/// rewindAtEnd the path plays forward, then backward.
		/// </summary>
		private void CreateFlyMML(int startFrame, int endFrame, int depth, 
			double startX, double startY, double endX, double endY, 
			StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, 
			SortedList objectMomentFrame, bool subAnimations, bool text, string type, bool rewindAtEnd)
		{
			StringBuilder keyframeMML = null;

			bool loop = false;
			ArrayList moveTo = new ArrayList();
			bool firstFlag = true;
			double finalAlpha = 100;
			double currAngle = 0;

			try
			{
				keyframeMML = new StringBuilder();
				int frames = endFrame - startFrame ;

				// crazy fly in exception cases
				if (frames == 0)
					frames = 1;

				double increaseX = 0;
				double increaseY = 0 ;
				double newX = 0 ;
				double newY = 0 ;

				double clipW = 0;
				double clipH = 0;

				if (clipPos["width"] != null)
					clipW = double.Parse(clipPos["width"].ToString(),
						NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["height"] != null)
					clipH = double.Parse(clipPos["height"].ToString(),
						NumberStyles.Number, NumberFormatInfo.InvariantInfo);


				// Both branches give the absolute distance |endX - startX|; the direction sign is
				// restored further down.
				if (startX < 0)
					increaseX = Math.Abs(endX - startX);
				else
					increaseX = Math.Abs(startX - endX);

				if (startY < 0)
					increaseY = Math.Abs(endY - startY);
				else
					increaseY = Math.Abs(startY - endY);

				try
				{
					// Per-step distance is rounded to three decimals: 100 pixels over 30 steps
					// gives 3.333, ending 0.01 short of endX.
					increaseX = Math.Round  (increaseX/frames,3);
					increaseY = Math.Round  (increaseY/frames,3);

					// For a non-text UpRightExit the vertical step grows by 3 and turns negative,
					// so a 2-pixel step becomes -5. The check below keeps it negative after the
					// sign correction, so the clip always leaves upward.
					if (!text && type.ToString() == "msoAnimDirectionUpRightExit")
						increaseY = -(increaseY + 3);

					// If the step is infinite or the division throws, the fly falls back to a
					// single step covering the whole distance.
					if (increaseX == Double.PositiveInfinity || increaseX == Double.NegativeInfinity)
					{
						frames = 1;
						increaseX = Math.Round  (increaseX/1,3);
						increaseY = Math.Round  (increaseY/1,3);
					}
				}
				catch
				{
					frames = 1;
					increaseX = Math.Round  (increaseX/1,3);
					increaseY = Math.Round  (increaseY/1,3);
				}

				// A start right of or below the end makes the step negative.
				if (startX > endX)
					increaseX = -(increaseX);
				if (startY > endY)
					increaseY = -(increaseY);

				if (!text && type.ToString() == "msoAnimDirectionUpRightExit" )
				{
					if (increaseY > 0 )
						increaseY = -(increaseY);
				}

				// store a sound tag as a frame in objectMomentFrame so that it can
				// be used by FlashWriter.cs class after checking frames
				// i have different frames for attaching sounds because of sound looping concept
				// if frame is not empty means it has loop sound so add it with the existing data

				if (objectMomentFrame[startFrame] != null)
				{
					// As in the rotation, the sound goes in first, so movement markup is appended
					// after it.
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] += attributeValue["soundeffect"].ToString() ;
				}

				else if (attributeValue["soundeffect"] != null)
					objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString() );

				string clipID = "";
				string[] splitArray;

				if (attributeValue["newclipid"] != null)
					clipID = attributeValue["newclipid"].ToString();
				else
					clipID = clipPos["clipid"].ToString();

				string angle ;

				if (clipPos["angle"] != null)
				{
					angle = clipPos["angle"].ToString();
					// The same angle parsing as the rotation. Here the angle is only copied onto
					// each Place tag and used to choose centre placement.
					if (angle.LastIndexOf("-") != -1)
					{
						splitArray = angle.Split( '-' );
						currAngle = -Convert.ToDouble(splitArray[1]);
					}
					else
						currAngle =double.Parse(clipPos["angle"].ToString(),
							NumberStyles.Number, NumberFormatInfo.CurrentInfo);
				}

				if(attributeValue["loop"]!=null)
				{
					string strLoop = attributeValue["loop"].ToString();
					if(String.Compare(strLoop,"T",true)==0)
						loop = true;
					else
						loop = false;
				}

				// For rewinding, every step's position is built up front as an invariant-culture
				// "x,y" string, X to three decimals and Y to two. A later pass can then replay the
				// list reversed.
				if(rewindAtEnd)
				{
					for (int frame = 1; frame <= frames; frame++)
					{
						newX = Math.Round (startX + (increaseX * frame), 3);
						newY = Math.Round (startY + (increaseY * frame),2 );
		
						moveTo.Add(newX.ToString(CultureInfo.InvariantCulture) + "," + newY.ToString(CultureInfo.InvariantCulture) );
		
		
					}
				}

				// Sub-animations replace the shared position lists with one entry per step instead
				// of writing markup.
				if (subAnimations)
				{
					if(loop)
						this.loopSub = true;
					if(posXSub.Count > 0 || posYSub.Count > 0)
					{
						posXSub.Clear();
						posYSub.Clear();
					}
					for(int frame = 1; frame <= frames; frame++)
					{
						// A non-zero angle or a stored placepoint offsets the point by half the
						// clip size, making it the centre. motionPath uses the rounded path point.
						// Otherwise the top-left point is used and placepointSub keeps its earlier
						// value.
						if(currAngle != 0)
						{
							newX = startX + (clipW/2) + (increaseX * frame) ;
							newY = startY + (clipH/2) + (increaseY * frame) ;
							placepointSub = "center";
						}
						else if (type.ToString() == "motionPath")
						{
							placepointSub = "center";
							newX = Math.Round (startX + (increaseX * frame), 3);
							newY = Math.Round (startY + (increaseY * frame), 2);
						}
						else if (clipPos["placepoint"] != null)
						{
							newX = startX + (clipW/2) + (increaseX * frame) ;
							newY = startY + (clipH/2) + (increaseY * frame) ;
							placepointSub = "center";
						}
						else
						{
							newX = startX + (increaseX * frame);
							newY = startY + (increaseY * frame);
						}
						// On an exit's last step, exitFrameSub is raised to the frame where this
						// fly ends, keeping the latest end across sub-animations. isexit is parsed
						// only on that step.
						if (frame == frames && bool.Parse(attributeValue["isexit"].ToString()))
						{
							if(exitFrameSub < startFrame + frames)
								exitFrameSub = startFrame + frames;
							isExitSub = true;
						}
						posXSub.Add(newX);
						posYSub.Add(newY);
					}
					
				}

				else if( loop  )
				{
					if (rewindAtEnd)
					{							/// proper way to loop back 
						// moveTo holds one entry per step, so for a positive step count this is 1
						// and each position closes its own inner frame.
						double divider = Math.Ceiling(Convert.ToDouble(moveTo.Count) / ((frames == 0 ? 1 : frames)));
						string placepoint = "left";
						// Pass 1 opens the nested clip and walks moveTo forward. Pass 2 reverses
						// the list in place and walks it back, so positions P1, P2, P3 give inner
						// frames P1, P2, P3, P3, P2, P1.
						for (int loopFrames  = 1; loopFrames <= 2; loopFrames++)
						{
							if ( loopFrames == 2)
								moveTo.Reverse();
							else
							{
								keyframeMML.Append("\r\n  <Remove depth=\"" + depth + "\" />");
								keyframeMML.Append("\r\n  <MovieClip depth=\"" + depth + "\" >");
							}
		
							for (int frame = 0; frame < moveTo.Count; frame++)
							{
								// Here newX and newY feed only the visibility test and the
								// placepoint; the Place position comes from moveTo.
								if(currAngle != 0)
								{
									placepoint = "center";
									newX = startX + (clipW/2) + (increaseX * frame) ;
									newY = startY + (clipH/2) + (increaseY * frame) ;
								}
								else if (type.ToString() == "motionPath")
								{
									placepoint = "center";
									if (!rewindAtEnd)
									{
										newX =  Math.Round (startX + (increaseX * frame) , 3);
										if( startY < -50 )
										{
											if( increaseY <= 2 )
												newY = Math.Round  (startY + (increaseY * frame) * 16, 2);
											else if( increaseY <= 2.5 )
												newY = Math.Round (startY + (increaseY * frame) * 14, 2);
											else
											{
												double multiplyFactor = 12 - increaseY;
												newY = Math.Round (startY + (increaseY * frame) * multiplyFactor, 2);
											}
										}
										else
											newY = Math.Round (startY + (increaseY * frame) , 2);
									}
								}
								else if (clipPos["placepoint"] != null)
								{
									placepoint = "center";
									newX = startX + (clipW/2) + (increaseX * frame) ;
									newY = startY + (clipH/2) + (increaseY * frame) ;
								}
								else
								{
									newX = startX + (increaseX * frame);
									newY = startY + (increaseY * frame);
								}
					
								// Alpha is 0 when the clip lies wholly left of or above the slide,
								// or when its point is past slideWidth or slideHeight. This test
								// needs width and height in clipPos and parses them with the
								// current culture.
								if (newX + double.Parse(clipPos["width"].ToString()) < 0 || newY + double.Parse(clipPos["height"].ToString()) < 0)
									finalAlpha = 0;
								else if (newX > slideWidth || newY > slideHeight)
									finalAlpha = 0;
								else
									finalAlpha = 100 ;
		
		

								// firstFlag reopens a <frame> after the previous one closed. Each
								// position after the first in a pass adds <Remove/> first.
								if (firstFlag)
								{
									keyframeMML.Append("\r\n <frame>");
									firstFlag = false;
								}
								if (frame != 0)
									keyframeMML.Append("\r\n <Remove/>");

								keyframeMML.Append("\r\n\t <Remove depth=\"" + depth + "\" />"
									+ "\r\n\t <Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" pos=\""
									+ moveTo[frame].ToString()  + "\" angle=\"" + currAngle.ToString(CultureInfo.InvariantCulture) + "\" depth=\""
									+ depth + "\" ");

								if (frame == frames)
									if (bool.Parse(attributeValue["isexit"].ToString()))
										finalAlpha = 0;
									else
										finalAlpha = 100 ;

								if (bool.Parse(attributeValue["isexit"].ToString()))
									keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />");
								else
									keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />" );

								// Each inner frame closes here, except the last one of pass 2,
								// which the closing script line ends.
								if ((frame % divider) == 0 && !(loopFrames == 2 && frame == moveTo.Count - 1))
								{ 
									keyframeMML.Append("\r\n </frame>");
									firstFlag = true;
								}
								
							}

							// The nested clip is finished only after pass 2, and play() makes it
							// repeat.
							if (loopFrames == 2)
								keyframeMML.Append("\r\n\t<script>this.play();</script>\r\n\t</frame>\r\n</MovieClip>");
						}

						// All inner frames go into the single startFrame entry, after any sound.
						// The builder and moveTo are then emptied.
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] += keyframeMML.ToString();
						else
							objectMomentFrame.Add(startFrame, keyframeMML.ToString());

						keyframeMML.Remove(0, keyframeMML.Length);

						if (keyframeMML != null)
							keyframeMML = null;
						if(moveTo.Count > 0)
							moveTo.Clear();
					}
					else
					{							// original way to loop
						// A loop without rewind puts one inner frame per step in a nested clip
						// ending with this.play(), like the looping rotation.
						string placepoint = "left";

						for (int frame=1; frame<=frames; frame++)
						{
							if(currAngle != 0)
							{
								placepoint = "center";
								newX = startX + (clipW/2) + (increaseX * frame) ;
								newY = startY + (clipH/2) + (increaseY * frame) ;
							}
							else if (type.ToString() == "motionPath" )
							{
								placepoint = "center";
								newX =  Math.Round  (startX + (increaseX * frame), 3);
								// For a motionPath starting above the slide, * binds before +, so
								// only the offset is scaled: by 16 for steps up to 2, 14 up to
								// 2.5, else 12 - increaseY. With startY -100 and step 1.5, frame 2
								// gives -100 + 3 * 16 = -52.
								if( startY < -50 )
								{
									if( increaseY <= 2 )
										newY = Math.Round  (startY + (increaseY * frame) * 16, 2);
									else if( increaseY <= 2.5 )
										newY = Math.Round  (startY + (increaseY * frame) * 14, 2);
									else
									{
										double multiplyFactor = 12 - increaseY;
										newY = Math.Round  (startY + (increaseY * frame) * multiplyFactor, 2);
									}
								}
								else

									newY = Math.Round  (startY + (increaseY * frame), 2);
							}
							else if (clipPos["placepoint"] != null)
							{
								placepoint = "center";
								newX = startX + (clipW/2) + (increaseX * frame) ;
								newY = startY + (clipH/2) + (increaseY * frame) ;
							}
							else
							{
								newX = startX + (increaseX * frame);
								newY = startY + (increaseY * frame);
							}


							
		
							if (newX + double.Parse(clipPos["width"].ToString()) < 0 || newY + double.Parse(clipPos["height"].ToString()) < 0)
								finalAlpha = 0;
							else if (newX > slideWidth || newY > slideHeight)
								finalAlpha = 0;
							else
								finalAlpha = 100 ;

							if (frame == 1)
							{
								keyframeMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
								keyframeMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
							}
							
							


							keyframeMML.Append("\r\n <frame>");

							if (frame != 1)
								keyframeMML.Append("\r\n <Remove/>");

							keyframeMML.Append("\r\n\t <Remove depth=\"" + depth + "\" />"
								+ "\r\n\t <Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" pos=\""
								+ newX.ToString(CultureInfo.InvariantCulture) + "," + newY.ToString(CultureInfo.InvariantCulture) + "\" angle=\""
								+ currAngle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");

							// On the last step, the visibility test is overridden: an exit ends at
							// alpha 0, anything else at 100.
							if (frame == frames)
								if (bool.Parse(attributeValue["isexit"].ToString()))
									finalAlpha = 0;
								else
									finalAlpha = 100 ;

							if (bool.Parse(attributeValue["isexit"].ToString()))
								keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />");
							else
								keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />");

							if (frame == frames)
								keyframeMML.Append("<script>this.play();</script>\r\n</frame>\r\n</MovieClip>\r\n");
							else keyframeMML.Append("\r\n </frame>");
						}

						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] += keyframeMML.ToString();
						else
							objectMomentFrame.Add(startFrame, keyframeMML.ToString());


						keyframeMML.Remove(0, keyframeMML.Length);

						if (keyframeMML != null)
							keyframeMML = null;
					}


				}
				else if (rewindAtEnd)
				{							/// proper way to loop back 
					// A rewind without looping uses the same two-pass layout. The last frame runs
					// this.stop(), so the clip halts back at its first step position.
					double divider = Math.Ceiling(Convert.ToDouble(moveTo.Count) / ((frames == 0 ? 1 : frames)));
					string placepoint = "left";
					for (int loopFrames  = 1; loopFrames <= 2; loopFrames++)
					{
						if ( loopFrames == 2)
							moveTo.Reverse();
						else
						{
							keyframeMML.Append("\r\n  <Remove depth=\"" + depth + "\" />");
							keyframeMML.Append("\r\n  <MovieClip depth=\"" + depth + "\" >");
						}
		
						for (int frame = 0; frame < moveTo.Count; frame++)
						{
							if(currAngle != 0)
							{
								placepoint = "center";
								newX = startX + (clipW/2) + (increaseX * frame) ;
								newY = startY + (clipH/2) + (increaseY * frame) ;
							}
							else if (type.ToString() == "motionPath")
							{
								placepoint = "center";
								if (!rewindAtEnd)
								{
									newX =  Math.Round (startX + (increaseX * frame), 3);
									if( startY < -50 )
									{
										if( increaseY <= 2 )
											newY = Math.Round (startY + (increaseY * frame) * 16, 2);
										else if( increaseY <= 2.5 )
											newY = Math.Round (startY + (increaseY * frame) * 14, 2);
										else
										{
											double multiplyFactor = 12 - increaseY;
											newY = Math.Round (startY + (increaseY * frame) * multiplyFactor, 2);
										}
									}
									else
										newY = Math.Round (startY + (increaseY * frame), 2);
								}
							}
							else if (clipPos["placepoint"] != null)
							{
								placepoint = "center";
								newX = startX + (clipW/2) + (increaseX * frame) ;
								newY = startY + (clipH/2) + (increaseY * frame) ;
							}
							else
							{
								newX = startX + (increaseX * frame);
								newY = startY + (increaseY * frame);
							}
					
							if (newX + double.Parse(clipPos["width"].ToString()) < 0 || newY + double.Parse(clipPos["height"].ToString()) < 0)
								finalAlpha = 0;
							else if (newX > slideWidth || newY > slideHeight)
								finalAlpha = 0;
							else
								finalAlpha = 100 ;
		
		

							if (firstFlag)
							{
								keyframeMML.Append("\r\n <frame>");
								firstFlag = false;
							}
							if (frame != 0)
								keyframeMML.Append("\r\n <Remove/>");

							keyframeMML.Append("\r\n\t <Remove depth=\"" + depth + "\" />"
								+ "\r\n\t <Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" pos=\""
								+ moveTo[frame].ToString()  + "\" angle=\"" + currAngle.ToString(CultureInfo.InvariantCulture) + "\" depth=\""
								+ depth + "\" ");

							if (frame == frames)
								if (bool.Parse(attributeValue["isexit"].ToString()))
									finalAlpha = 0;
								else
									finalAlpha = 100 ;

							if (bool.Parse(attributeValue["isexit"].ToString()))
								keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />");
							else
								keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />" );

							if ((frame % divider) == 0 && !(loopFrames == 2 && frame == moveTo.Count - 1))
							{ 
								keyframeMML.Append("\r\n </frame>");
								firstFlag = true;
							}
							
						}

						// stop() rather than play(), so the rewind runs once.
						if (loopFrames == 2)
							keyframeMML.Append("\r\n\t<script>this.stop();</script>\r\n\t</frame>\r\n</MovieClip>");
					}

					if (objectMomentFrame[startFrame] != null)
						objectMomentFrame[startFrame] +=  keyframeMML.ToString();
					else
						objectMomentFrame.Add(startFrame, keyframeMML.ToString());

					keyframeMML.Remove(0, keyframeMML.Length);
					if (keyframeMML != null)
						keyframeMML = null;
					if(moveTo.Count > 0)
						moveTo.Clear();
				}
				else
				{

					// A plain fly writes one Remove/Place per main-timeline frame, advancing
					// startFrame after each step.
					string placepoint = "left";

					for (int frame=1; frame<=frames; frame++)
					{
						
						if(currAngle != 0)
						{
							placepoint = "center";
							newX = startX + (clipW/2) + (increaseX * frame) ;
							newY = startY + (clipH/2) + (increaseY * frame) ;
						}
						else if (type.ToString() == "motionPath")
						{
							placepoint = "center";
							newX =  Math.Round (startX + (increaseX * frame), 3);
							if( startY < -50 )
							{
								if( increaseY <= 2 )
									newY = Math.Round (startY + (increaseY * frame) * 16, 2);
								else if( increaseY <= 2.5 )
									newY = Math.Round (startY + (increaseY * frame) * 14, 2);
								else
								{
									double multiplyFactor = 12 - increaseY;
									newY = Math.Round (startY + (increaseY * frame) * multiplyFactor, 2);
								}
							}
							else
								newY = Math.Round (startY + (increaseY * frame), 2);
						}
						else if (clipPos["placepoint"] != null)
						{
							placepoint = "center";
							newX = startX + (clipW/2) + (increaseX * frame) ;
							newY = startY + (clipH/2) + (increaseY * frame) ;
						}
						else
						{
							newX = startX + (increaseX * frame);
							newY = startY + (increaseY * frame);
						}
					
						if (newX + double.Parse(clipPos["width"].ToString()) < 0 || newY + double.Parse(clipPos["height"].ToString()) < 0)
							finalAlpha = 0;
						else if (newX > slideWidth || newY > slideHeight)
							finalAlpha = 0;
						else
							finalAlpha = 100 ;
		

						keyframeMML.Append("\r\n\t <Remove depth=\"" + depth + "\" />"
							+ "\r\n\t <Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" pos=\""
							+ newX.ToString(CultureInfo.InvariantCulture) + "," + newY.ToString(CultureInfo.InvariantCulture) + "\" angle=\""
							+ currAngle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");

						// The same last-step alpha override as in the looping branch.
						if (frame == frames)
							if (bool.Parse(attributeValue["isexit"].ToString()))
								finalAlpha = 0;
							else
								finalAlpha = 100 ;

						if (bool.Parse(attributeValue["isexit"].ToString()))
							keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />");
						else
							keyframeMML.Append("alpha=\"" + finalAlpha.ToString(CultureInfo.InvariantCulture) + "\" />" );

						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] += keyframeMML.ToString();
						else
							objectMomentFrame.Add(startFrame, keyframeMML.ToString());
						
						startFrame++;
						keyframeMML.Remove(0, keyframeMML.Length);
					}
				}
			}
			catch (Exception exp)
			{
				// Errors are logged with this method's code when a logger exists. Entries already
				// written to objectMomentFrame remain.
				if (exceptionObj != null)
				{
					exceptionObj.Description = exp.StackTrace + ", " + exp.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_FlyAnimation_EC 005", true);
					exp = null;
				}
			}
		}
	}
}
