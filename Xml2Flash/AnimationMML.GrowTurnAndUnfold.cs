/*
 * Builds MML markup for two animation effects, grow-and-turn and unfold, as part of the partial
 * AnimationMML class. Each method reads position, size and angle from clipPos and the exit, loop,
 * sound and clip-id flags from attributeValue. It then spreads the change evenly over endFrame -
 * startFrame steps. Without subAnimation, it writes Remove/Place markup into objectMomentFrame,
 * keyed by frame number. With subAnimation, it fills the shared sub-animation lists (posXSub,
 * posYSub, sizeSub, angleSub, alphaSub) and the fields loopSub, placepointSub, isExitSub and
 * exitFrameSub instead. Any exception is caught and logged through exceptionObj when it is set, so
 * the caller never sees it.
 */
namespace PRIRIRIO.Xml2Flash
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.Globalization;
	using System.Text;

    partial class AnimationMML
    {
        /// <summary>
        /// This method is used to Create MML for Grow and turn Effect
        /// </summary>
		private void  CreateMMLForGrowAndTurnEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, Boolean subAnimation, bool text)
		{
			// Any failure inside, such as a missing "isexit" key or a value that is not a number,
			// stops the effect and is only logged; markup or sound already written to
			// objectMomentFrame stays there.
			try
			{
				double x = 0, y = 0, width = 0, height = 0, remOpacity = 0, angle = 0, remAngle = 0, finalAngle = 0, diffangle = 0;
				//Writing animation Grow and Turn
				StringBuilder localClipMML = new StringBuilder();
				Boolean isExit = false;
				
				String startfrom;
				Boolean loop = false;
				double size = 0,  initialSize= 0, diffSize = 0, diffAngle = 0;
				String[] splitted = null;
				int i;

        //Get the parameters from Hashtable
				if (clipPos["angle"] != null)
				{
					// A value holding '-' is split on '-', and the piece after the first '-' is
					// negated, so "-30" gives the pieces "" and "30" and an angle of -30; other
					// values are parsed with the invariant culture.
					startfrom = clipPos["angle"].ToString();
                    if (startfrom.LastIndexOf("-") != -1)
                    {
                        splitted = startfrom.Split('-');
                        angle = -Convert.ToDouble(splitted[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				
                
                if (clipPos["left"] != null)
                    x = double.Parse(clipPos["left"].ToString(), CultureInfo.InvariantCulture);

                if (clipPos["top"] != null)
                    y = double.Parse(clipPos["top"].ToString(), CultureInfo.InvariantCulture);

                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), CultureInfo.InvariantCulture);

                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), CultureInfo.InvariantCulture);

				// The sound effect is written to the startFrame entry before any markup, so it
				// comes first in that frame's string; the lookup comes first because
				// SortedList.Add throws on a key that already exists.
				if (objectMomentFrame[startFrame] != null)
				{
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + (attributeValue["soundeffect"].ToString());
				}
				else
				{
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
				}

                string newclipid = "";
                // Falls back to the clip's own id; if neither key is present, ToString on null
                // throws and the effect is only logged.
                if (attributeValue["newclipid"] != null) newclipid = attributeValue["newclipid"].ToString(); else newclipid = clipPos["clipid"].ToString();

				// Boolean.Parse accepts only "True"/"False" in any case; any other value throws
				// into the catch block.
				if (Boolean.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;
				// Exit shrinks from 100% to 0 (diffSize -100); entry grows from 0 to 100%
				// (diffSize +100).
				if (isExit)
				{
					// from 100 if object is  exit
					size = 100;
					initialSize = 0;
					diffSize = initialSize - size;
				}
				else
				{
					// to 100 if object is  not exit
					size = 0;
					initialSize = 100;
					diffSize = initialSize - size;
				}
				// The turn always covers 90 degrees in total, whatever the start angle.
				remAngle = 0;
				finalAngle = 90;
				diffAngle = finalAngle - remAngle;
				// Only "T", in any case, turns looping on; a missing key leaves it off.
				if (attributeValue["loop"] != null)
				{
					String tmp = attributeValue["loop"].ToString();
					if (String.Compare(tmp, "T", true) == 0)
						loop = true;
					else
						loop = false;
				}

				// The step count; when endFrame is not after startFrame, the loops below never run
				// and only the sound effect is written. Example: frames 10 to 14 give 4 steps, so
				// each step is 25% size, 22.5 degrees and 25 alpha.
				double splitCounter = (endFrame - startFrame);
				diffSize = (diffSize / splitCounter);
				diffAngle = (diffAngle / splitCounter);
				remOpacity = 100 / splitCounter;
				
				// The Place tags use placepoint center, so the top-left corner is moved to the
				// middle of the box; for example left 10 and width 40 give x = 30.
				x = x + (width / 2);
				y = y + (height / 2);

				//Sub animation process

				if (subAnimation) 
				{
					// The loop flag is carried into the shared sub-animation state as well; it is
					// never reset to false here.
					if (loop)
						loopSub = true;
					//create arrays for subitems
					if (posXSub.Count == 0) 
					{
						// Only the first effect to fill the position lists seeds them, with this
						// object's centre, so any earlier position is kept.
						posXSub.Add(x);
						posYSub.Add(y);
						placepointSub = "center";
					}
                    // These lists hold only this effect's steps, so the values left by an earlier
                    // effect are dropped.
                    if (sizeSub.Count > 0)
                        sizeSub.Clear();
                    if (angleSub.Count > 0)
                        angleSub.Clear();
                    if (alphaSub.Count > 0)
                        alphaSub.Clear();
				}
               
                
				// Loop mode puts every step as a frame inside one MovieClip stored at startFrame;
				// otherwise each step is stored at its own frame.
				if (loop)
				{
					for (i = 1; i <= splitCounter; i++)
					{
						if (!subAnimation) 
						{
							if (i == 1)
							{
								// Before the first frame, whatever sits at this depth is removed
								// and the MovieClip container is opened at that depth.
								localClipMML.Append("\r\n <Remove depth=\""+depth+"\"/>");
                                localClipMML.Append("\r\n <MovieClip depth=\""+depth+"\" >");
                            }
							localClipMML.Append("\r\n <frame>");
							if (i != 1)
								localClipMML.Append("\r\n <Remove/>");
							// The Place tag is left open here; the angle, alpha and size
							// attributes are added below and the tag is closed when size is
							// written.
							localClipMML.Append("\r\n\t<Remove depth=\""+depth+"\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" placepoint=\"center\" depth=\"" + depth + "\" ");

						}
						if (subAnimation) 
						{
							// Only for an entry effect, exitFrameSub is lowered to endFrame when
							// it is unset (0) or later, so it keeps the earliest end frame given.
							if (i == 1 && !isExit) 
							{
                                if (!isExitSub) isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
							}
							sizeSub.Add(size + (diffSize * i));
							if (isExit) 
							{
								// An exit turns from 0 (or from the given angle) up by 90; an
								// entry turns from 90 (or angle + 90) down to 0 (or the angle).
								// With 4 steps, an entry starts at 67.5 and ends at 0.
								if (angle == 0) 
								{
									angleSub.Add((remAngle) + (diffAngle*i));
									alphaSub.Add((100) - (remOpacity*i));
								} 
								else 
								{
									angleSub.Add((angle) + (diffAngle * i));
									alphaSub.Add((100) - (remOpacity*i));
								}
							} 
							else 
							{
								if (angle == 0) 
								{
									angleSub.Add((90) - (diffAngle*i));
									alphaSub.Add(remOpacity*i);
								} 
								else 
								{
									alphaSub.Add(remOpacity*i);
									diffangle = 90 - (diffAngle*i);
									angleSub.Add((angle) + (diffangle));
								}
							}
						}
						if (!subAnimation) 
						{
							if (isExit) 
							{
								// This matches the sub-animation values above: an exit fades alpha
								// from 100 toward 0, and an entry fades it up toward 100.
								if (angle == 0)
									localClipMML.Append("angle=\"" + (diffAngle*i) + "\" ");
								else
									localClipMML.Append("angle=\"" + (angle + (diffAngle*i)) + "\" ");

								localClipMML.Append("alpha=\"" + ((100 - remOpacity*i)) + "\" ");
							} 
							else 
							{
                                
								if (angle == 0)
                                    localClipMML.Append("angle=\"" + ((90) - (diffAngle*i)) + "\" ");
								else 
								{
									diffangle = 90 - (diffAngle*i);
									localClipMML.Append("angle=\"" + (angle + (diffangle)) + "\" ");
								}

								localClipMML.Append("alpha=\"" + (remOpacity*i) + "\" ");
							}
							// Size is written as a percentage with the invariant culture; for an
							// exit with 4 steps it runs 75%, 50%, 25%, 0%.
							localClipMML.Append("size=\"" + (Convert.ToString(size + (diffSize*i), CultureInfo.InvariantCulture)) + "%\" />");

							// The last step closes the frame and the MovieClip and adds a script
							// calling this.play(); other steps close only their frame.
							if (i == splitCounter)
								localClipMML.Append("\r\n<script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							else
								localClipMML.Append("\r\n</frame>");
						}
					}

					// The whole MovieClip string is added to the startFrame entry, after any sound
					// effect already there.
					if (!subAnimation) 
					{
						//Hashtable check for mml
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + (localClipMML.ToString());
						else
							objectMomentFrame.Add(startFrame, localClipMML.ToString());

						// The builder is emptied and dropped once its text has been stored.
						localClipMML.Remove(0, localClipMML.Length);
						if (localClipMML != null)
							localClipMML = null;
					}
					
				}
				else 
				{
                    // Non-loop mode puts one Remove/Place pair in each frame, starting at
                    // startFrame.
                    for (i = 1; i <= splitCounter; i++)
					{
						if (!subAnimation) 
						{
							localClipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + (Convert.ToString(x, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(y, CultureInfo.InvariantCulture)) + "\" placepoint=\"center\" depth=\"" + depth + "\" ");
						}
						if (subAnimation) 
						{
							if ((i == 1) && !isExit) 
							{
                                if (!isExitSub) isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
							}
							sizeSub.Add(size + (diffSize*i));
							if (isExit) 
							{
								if (angle == 0) 
								{
									angleSub.Add((remAngle) + (diffAngle*i));
									alphaSub.Add((100) - (remOpacity*i));
								} 
								else 
								{
									angleSub.Add((angle) + (diffAngle*i));
									alphaSub.Add((100) - (remOpacity*i));
								}
							} 
							else 
							{
								if (angle == 0) 
								{
									angleSub.Add((90) - (diffAngle*i));
									alphaSub.Add(remOpacity*i);
								} 
								else 
								{
									alphaSub.Add(remOpacity*i);
									diffangle = 90 - (diffAngle*i);
									angleSub.Add((angle) + (diffangle));
								}
							}
						}
						if (!subAnimation) 
						{
							if (isExit) 
							{
								if (angle == 0)
									localClipMML.Append("angle=\"" + (diffAngle*i) + "\" ");
								else
									localClipMML.Append("angle=\"" + (angle + (diffAngle*i)) + "\" ");

								localClipMML.Append("alpha=\"" + (100 - ((remOpacity*i))) + "\" ");
							} 
							else 
							{
								if (angle == 0)
									localClipMML.Append("angle=\"" + ((90) - (diffAngle*i)) + "\" ");
								else 
								{
									diffangle = 90 - (diffAngle*i);
									localClipMML.Append("angle=\"" + (angle + (diffangle)) + "\" ");
								}

								localClipMML.Append("alpha=\"" + (remOpacity*i) + "\" ");
							}
							localClipMML.Append("size=\"" + (Convert.ToString(size + (diffSize*i), CultureInfo.InvariantCulture)) + "%\" />");
							//Hashtable check for mml
							if (objectMomentFrame[startFrame] != null)
								objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + (localClipMML.ToString());
							else
								objectMomentFrame.Add(startFrame, localClipMML.ToString());
							// Moves the key forward, so step i goes into frame startFrame + i - 1;
							// frames 10 to 14 fill frames 10 to 13. Only the local copy of the
							// parameter changes.
							startFrame = startFrame + 1;

                            // The builder is cleared so the next frame's entry holds only its own
                            // step.
                            localClipMML.Remove(0, localClipMML.Length);
						}
                    }
                }

				
			}
			catch (Exception ex)
			{
				// The stack trace and message are logged with a fixed code for this effect;
				// nothing is logged when exceptionObj is null.
				if (exceptionObj != null)
				{
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForGrowAndTurnEffect_EC 005", true);
					ex = null;
				}
			}

		}

        /// <summary>
        /// This method is used to create MML for unfold effect
        /// </summary>
		private void  CreateMMLForUnFoldEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, Boolean subAnimation, bool text)
		{
			try
			{
				StringBuilder localClipMML = new StringBuilder();
				double finalX = 0, finalY = 0, x = 0, y = 0, width = 0, height = 0, remOpacity = 0;
				double diffX = 0;
				double angle = 0;//angle new
				double finalAngle = 0;//angle new
				double diffAngle = 0;//angle new
				double positionX = 0;
				double positionY = 0;//sub item uses it for y
				Boolean isExit = false;
				// Left is the anchor when there is no rotation; a rotated object switches to
				// center below, so that it turns about its middle.
				String placepoint = "left";
				Boolean loop = false;
				if (clipPos["left"] != null)
					x = double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
				if (clipPos["top"] != null)
					y = double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
				if (clipPos["width"] != null)
					width = double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
				if (clipPos["height"] != null)
					height = double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);

				// As in grow-and-turn, a missing or unreadable "isexit" value throws and the
				// effect is only logged.
				if (Boolean.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;
				
				if (objectMomentFrame[startFrame] != null)
				{
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + (attributeValue["soundeffect"].ToString());
				}
				else
				{
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
				}

                string newclipid = "";
                if (attributeValue["newclipid"] != null) newclipid = attributeValue["newclipid"].ToString(); else newclipid = clipPos["clipid"].ToString();

				if (clipPos["angle"] != null)
				{
					string startfrom = clipPos["angle"].ToString();
                    // The same angle parsing as grow-and-turn: the piece after the first '-' is
                    // negated.
                    if (startfrom.LastIndexOf("-") != -1)
                    {
                        String[] splitted = startfrom.Split('-');
                        angle = -Convert.ToDouble(splitted[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
					}
				if (attributeValue["loop"] != null)
				{
					String tmp = attributeValue["loop"].ToString();
					if (String.Compare(tmp, "T", true) == 0)
						loop = true;
					else
						loop = false;
				}
				double splitCounter = (endFrame - startFrame);

				// Alpha changes by this amount each step; for example, 4 steps give 25 per step.
				remOpacity = 100 / splitCounter;
				if (isExit)
				{
					// The object moves 70 units in total, with each step rounded to 4 decimals; 3
					// steps give 23.3333 each, so it ends 69.9999 from where it started. An exit
					// moves left from its place, and an entry starts 70 to the left and moves
					// right.
					diffX = -Math.Round((70 / splitCounter), 4);
					if (angle == 0)
					{
						// With no rotation, the left/top corner is the anchor; with rotation, the
						// centre is used and placepoint becomes center.
						positionX = x;
						positionY = y;
					}
					else
					{
						positionX = x + (width / 2);
						positionY = y + (height / 2);
						placepoint = "center";
					}
					// For an exit, finalX/finalY hold the start point used by the sub-animation
					// lists.
					finalX = positionX;
					finalY = positionY;
				}
				else
				{
					diffX = Math.Round((70 / splitCounter), 4);
					if (angle == 0)
					{
						positionX = x - 70;
						positionY = y;
					}
					else
					{
						positionX = x + (width / 2);
						positionX = positionX - 70;
						positionY = y + (height / 2);
						placepoint = "center";
					}
				}

                //Clear sub animation arrays
                if (posXSub.Count > 0 && posYSub.Count > 0) {
                    // The position lists are cleared only when both hold items; sizeSub and
                    // angleSub are left as they are.
                    posXSub.Clear();
                    posYSub.Clear();
                }
                if (alphaSub.Count > 0)
                    alphaSub.Clear();

				// Loop mode wraps all steps in one MovieClip stored at startFrame, in the same way
				// as grow-and-turn.
				if (loop)
				{
					for (int i = 1; i <= splitCounter; i++)
					{
						if (!subAnimation) 
						{
							if (i == 1) 
							{
								localClipMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
								localClipMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
                            }

							localClipMML.Append("\r\n <frame>");
							if (i != 1)
								localClipMML.Append("\r\n <Remove/>");
							// Exit and entry write the same Place text; the direction comes only
							// from the sign of diffX, and the angle stays fixed on every step.
							if (isExit) 
							{
								localClipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + (Convert.ToString(positionX + (diffX*i), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(positionY, CultureInfo.InvariantCulture)) + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
							} 
							else 
							{
								localClipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + (Convert.ToString(positionX + (diffX*i), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(positionY, CultureInfo.InvariantCulture)) + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
							}
						}
						// Sub-animation mode records the x position, the y position and the alpha
						// for each step instead of writing markup.
						if (subAnimation) 
						{
							// For an entry only, exitFrameSub is held at the earliest end frame
							// seen.
							if ((i == 1) && !isExit) 
							{
                                if (!isExitSub) isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
							}
							if (isExit) 
							{
								alphaSub.Add((100) - (remOpacity*i));
								posXSub.Add(finalX + (diffX*i));
								posYSub.Add(finalY);
							} 
							else 
							{
								alphaSub.Add(remOpacity*i);
								posXSub.Add(positionX + (diffX*i));
								posYSub.Add(positionY);
							}
						}
						if (!subAnimation) 
						{
							if (isExit) 
							{
								// The alpha attribute closes the Place tag; an exit fades toward 0
								// and an entry fades toward 100.
								localClipMML.Append("alpha=\"" + (100 - (remOpacity*i)) + "\" />");
							} 
							else 
							{
								localClipMML.Append("alpha=\"" + (remOpacity*i) + "\" />");
							}
							// As in grow-and-turn, the last step closes the frame and the
							// MovieClip and adds a script calling this.play().
							if (i == splitCounter)
								localClipMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							else
								localClipMML.Append("\r\n </frame>");
						}
					}
					
					// The whole MovieClip string is added to the startFrame entry, after any sound
					// effect already there.
					if (!subAnimation) 
					{
						//Hashtable check for mml
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + (localClipMML.ToString());
						else
							objectMomentFrame.Add(startFrame, localClipMML.ToString());

						localClipMML.Remove(0, localClipMML.Length);
						if (localClipMML != null)
							localClipMML = null;
					}
				}
				else
				{
                    // Non-loop mode writes one step per frame, starting at startFrame.
                    for (int i = 1; i <= splitCounter; i++)
					{

						if (!subAnimation) {
							if (isExit) {
								localClipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + (Convert.ToString(positionX + (diffX*i), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(positionY, CultureInfo.InvariantCulture)) + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
							} else {
								localClipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" pos=\"" + (Convert.ToString(positionX + (diffX*i), CultureInfo.InvariantCulture)) + "," + (Convert.ToString(positionY, CultureInfo.InvariantCulture)) + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");

							}
						}

						if (subAnimation) 
						{
							if ((i == 1) && !isExit) 
							{
								if (!isExitSub) isExitSub = isExit;
                                if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
							}
							if (isExit) 
							{
								alphaSub.Add((100) - (remOpacity*i));
								posXSub.Add(finalX + (diffX*i));
								posYSub.Add(finalY);
							} 
							else 
							{
								alphaSub.Add(remOpacity*i);
								posXSub.Add(positionX + (diffX*i));
								posYSub.Add(positionY);
							}
						}
						if (!subAnimation) 
						{
							if (isExit) 
							{
								localClipMML.Append("alpha=\"" + (100 - (remOpacity*i)) + "\" />");
							} 
							else 
							{
								localClipMML.Append("alpha=\"" + (remOpacity*i) + "\" />");
							}
							//Hashtable check for mml
							if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + localClipMML.ToString();
							else
								objectMomentFrame.Add(startFrame, localClipMML.ToString());
							// Moves to the next frame key, so step i lands in frame startFrame + i
							// - 1.
							startFrame = startFrame + 1;
                            localClipMML.Remove(0, localClipMML.Length);
						}
					}
				}
				
			}
			catch (Exception ex)
			{
				// The error is logged with this effect's own code; nothing is logged when
				// exceptionObj is null.
				if (exceptionObj != null)
				{
                    exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForUnFoldEffect_EC 005", true);
					ex = null;
				}
			}

		}

	}
}
