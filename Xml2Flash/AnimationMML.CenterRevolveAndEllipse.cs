/*
 * Turns one clip's center-revolve entrance or exit into frame-by-frame placement markup.
 * CreateCenterRevolveEffect reads the clip's position, size and tilt from clipPos and the effect
 * flags from attributeValue. It splits the frame span into fade, hold and motion phases and gets
 * the motion path as "x,y" strings from CalculateEllipse. Each frame either appends Remove/Place
 * markup to objectMomentFrame, keyed by frame number, or, for a sub-animation, adds its position
 * and alpha to the class lists posXSub, posYSub and alphaSub. Errors are logged through
 * exceptionObj when it is set and are otherwise dropped.
 */
using System;
using System.Text;
using System.Web;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using WelteVan.APException;
using System.Security.Cryptography;

namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		#region

		/// <summary>
		/// Produces one placement per frame across the distance between startFrame and endFrame, in
		/// either order, since only that distance is used. Entrance frames fade in at the path's
		/// first point, hold there, then travel the path. Exit frames travel the path first, hold
		/// at its last point, then fade out. When subAnimation is true no Place markup is written,
		/// and only the sound effect reaches objectMomentFrame.
		/// </summary>
		void CreateCenterRevolveEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation)
		{
			int speed = 0;
			double posX = 0;
			double posY = 0;
			double alphaStep = 0;
			double left = 0;
			double top = 0;
			double width = 0;
			double height = 0;
			double angle = 0;
			int posFrame = 0;
			double alpha = 0;
			int anglesteps = 0;
			bool isExit = false;
			bool clockWise = false;
			string pointf = "left";
			StringBuilder tempMML = null;
			bool isSpiral = false;
			try
			{

				// The SortedList indexer yields null for an absent key. Existing text for this
				// frame is therefore extended by string concatenation, and a new key is added
				// otherwise; the frame markup below is stored the same way.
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


				// A newclipid attribute overrides the clip's own id in every Place element.
				string clipid = "";
				if (attributeValue["newclipid"] != null)
					clipid = attributeValue["newclipid"].ToString();
				else
					clipid = clipPos["clipid"].ToString();
				// A value containing a minus sign is split on it, and the part after the first
				// minus is negated, so "-30" becomes -30. Other values are parsed with the current
				// culture, while the four geometry values below use the invariant culture.
				if (clipPos["angle"] != null)
				{
					string temp = clipPos["angle"].ToString();

					if (temp.LastIndexOf("-") != -1)
					{
						string[] tempArr = temp.Split('-');
						angle = -Convert.ToDouble(tempArr[1]);
					}
					else angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
				}


				// Any missing geometry value stays 0.
				if (clipPos["left"] != null)
					left = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["top"] != null)
					top = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["width"] != null)
					width = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				if (clipPos["height"] != null)
					height = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				// Cleared before anything is added, so each list ends with one entry per frame of
				// this effect.
				if (subAnimation)
				{
					posXSub.Clear();
					posYSub.Clear();
					if (alphaSub.Count > 0)
						alphaSub.Clear();
				}

				// Without an isexit attribute every path setting stays 0 and alpha starts at 0, so
				// the entrance path runs with a single ellipse point.
				if (attributeValue["isexit"] != null)
				{
					if (bool.Parse(attributeValue["isexit"].ToString()))
					{
						// Exit puts the ellipse center 84 below top; with tilt 90 the clockwise
						// 180-degree sweep starts at roughly (left, top) and ends about 168 below
						// it. The clip starts fully opaque.
						isExit = true;
						posX = left;
						posY = top + 84;
						alpha = 100;
						anglesteps = 90;
						clockWise = true;
						speed = 180;
					}
					else
					{
						// Entrance mirrors the exit: tilt 270 and a counter-clockwise sweep start
						// about 168 below top and finish at roughly (left, top). Alpha starts at 0
						// so the fade-in phase can raise it.
						isExit = false;
						alpha = 0;
						posX = left;
						posY = top + 84;
						anglesteps = 270;
						clockWise = false;
						speed = 180;
					}
				}

				// A rotated clip is placed by its center, so the ellipse center shifts by half the
				// width and height to match; pointf becomes the placepoint of each Place.
				if (angle != 0)
				{
					pointf = "center";
					posX = posX + (width / 2);
					posY = posY + (height / 2);
				}



				posFrame = endFrame - startFrame;
				if (posFrame < 0)
					posFrame = -posFrame;
				int num = 0, buffer = 0;

				// Worked split for a 20-frame span: buffer = 10, num = ToInt32(10 - 6) = 4, buffer
				// then becomes 6, and ellipseFrames = 20 - 10 = 10. Convert.ToInt32 rounds halves
				// to even, so a 5-frame span gives buffer 2, not 3.
				buffer = Convert.ToInt32(posFrame - posFrame * 0.5);
				num = Convert.ToInt32(buffer - buffer * 0.6);

				// num is the fade length and buffer is now the hold length.
				buffer = buffer - num;

				// The remaining frames, about half the span, become the step count for the path.
				int ellipseFrames = posFrame - (buffer + num);

				// Arguments map by position: the radii are 84 and 150, anglesteps goes in as the
				// tilt angle, and speed (180) as the sweep in degrees. With ellipseFrames 10 the
				// step is 18 degrees and 11 points come back. Spiral and exit are passed false, so
				// the radii stay fixed and the points stay absolute.
				ArrayList arrvalues = CalculateEllipse(posX, posY, 84, 150, anglesteps, speed, ellipseFrames, clockWise, false, false, left, top);

				try
				{
					// Dividing by a zero num gives infinity rather than throwing, so the check
					// below handles a too-short span. It drops the fade and hold phases, and any
					// fade step then removes all 100 at once.
					alphaStep = 100.0 / num;
					if (alphaStep == double.PositiveInfinity || alphaStep == double.NegativeInfinity)
					{
						buffer = 0;
						num = 0;
						alphaStep = 100;
					}
				}
				catch
				{
					// Same fallback if the division throws.
					buffer = 0;
					num = 0;
					alphaStep = 100;
				}
				// Collects the markup for the current frame, or for the whole effect in the spiral
				// branch.
				tempMML = new StringBuilder();
				int startIndex = 0;
				// The spiral branch wraps the frames in a MovieClip at this depth. The first frame
				// removes the depth and opens the clip, each later frame starts with a bare
				// Remove, and the last frame adds a play script and closes it. Everything is
				// stored under startFrame as one entry.
				if (isSpiral)
				{
					for (int i = 1; i <= posFrame; i++)
					{

						if (isExit)
						{
							if (subAnimation == false)
							{
								if (i == 1)
								{
									tempMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
									tempMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
								}
								tempMML.Append("\r\n <frame>");
								if (i != 1)
									tempMML.Append("\r\n <Remove/>");
							}

							// Exit phases here match the non-spiral exit below: path, hold at the
							// last point, then fade.
							if (i >= arrvalues.Count + buffer) //If loopcount is greater than total no. of points will remain constant for the rest of the object animate.
							{
								alpha = alpha - alphaStep;
								if (i == posFrame)   // if frames are completed
									alpha = 0;

								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[arrvalues.Count - 1].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\"  placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[arrvalues.Count - 1].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}

							}

							else if (i >= arrvalues.Count) //adjust alpha value of object and last point
							{
								if (subAnimation == false)
								{
									if (i == posFrame)
									{
										tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[arrvalues.Count - 1].ToString() + "\" " +
											"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + "0" +
											"\" placepoint=\"" + pointf + "\" />");
									}

									else
									{
										tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[arrvalues.Count - 1].ToString() + "\" " +
											"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
											"\" placepoint=\"" + pointf + "\" />");
									}
								}
								else
								{
									string[] arrList = arrvalues[arrvalues.Count - 1].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}
							else
							{
								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[i].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[i].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}

							if (subAnimation == false)
							{
								if (i == posFrame)
									tempMML.Append("\r\n <script>this.play();</script>" +
										"\r\n</frame>" +
										"\r\n</MovieClip>");
								else
									tempMML.Append("\r\n </frame>");
							}
						}


						else
						{
							if (subAnimation == false)
							{
								if (i == 1)
								{
									tempMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
									tempMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
								}

								tempMML.Append("\r\n <frame>");
								if (i != 1)
									tempMML.Append("\r\n <Remove/>");
							}

							if (i <= num)
							{
								alpha = alpha + alphaStep;

								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[0].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[0].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}

							else if (i <= buffer)
							{
								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[0].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[0].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}

							else
							{
								if (startIndex > arrvalues.Count - 1)
									startIndex = arrvalues.Count - 1;

								if (subAnimation == false)
								{
									if (i == posFrame)
									{
										if (angle == 0)
										{
											tempMML.Append(
											"\r\n\t<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + left + "," + top + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture)
											+ "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" placepoint=\"" + pointf + "\" />");
										}
										else
											tempMML.Append(
											"\r\n\t<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[startIndex].ToString() + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture)
											+ "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" placepoint=\"" + pointf + "\" />");
									}

									else
										tempMML.Append(
											"\r\n\t<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[startIndex].ToString() + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture)
											+ "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[startIndex].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}

								startIndex++;
							}

							if (subAnimation == false)
							{
								if (i == posFrame)
									tempMML.Append("\r\n <script>this.play();</script>" +
										"\r\n</frame>" +
										"\r\n</MovieClip>");
								else
									tempMML.Append("\r\n </frame>");
							}
						}
					}

					if (subAnimation == false)
					{
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + tempMML.ToString();
						else
							objectMomentFrame.Add(startFrame, tempMML.ToString());
						// The builder is emptied and released after the single store.
						tempMML.Remove(0, tempMML.Length);
						if (tempMML != null)
							tempMML = null;
					}
				}

				else  //-->Non-Spiral
				{
					for (int i = 1; i <= posFrame; i++)
					{
						if (isExit)
						{
							// Exit fade phase after path and hold. With 11 points, buffer 6 and 20
							// frames, frames 17 to 19 drop alpha to 75, 50 and 25, and frame 20 is
							// forced to 0.
							if (i >= arrvalues.Count + buffer) //If loopcount is greater than total no. of points will remain constant for the rest of the object animate.
							{
								alpha = alpha - alphaStep;
								if (i == posFrame)   // if frames are completed
									alpha = 0;

								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[arrvalues.Count - 1].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\"  placepoint=\"" + pointf + "\" />");
								}
								else
								{
									// A sub-animation stores the split x and y strings and the
									// numeric alpha instead of markup.
									string[] arrList = arrvalues[arrvalues.Count - 1].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}

							}

							else if (i >= arrvalues.Count) //adjust alpha value of object and last point
							{
								// Hold at the last point. For 11 points and buffer 6 that covers
								// frames 11 to 16, and a span that ends inside this phase writes
								// alpha 0 on its final frame.
								if (subAnimation == false)
								{
									if (i == posFrame)
									{
										tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[arrvalues.Count - 1].ToString() + "\" " +
											"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + 0 +
											"\" placepoint=\"" + pointf + "\" />");
									}

									else
									{
										tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[arrvalues.Count - 1].ToString() + "\" " +
											"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
											"\" placepoint=\"" + pointf + "\" />");
									}
								}
								else
								{
									string[] arrList = arrvalues[arrvalues.Count - 1].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}
							else
							{
								// Frame i shows point i, so exit motion starts from point 1. With
								// 11 points, frames 1 to 10 cover points 1 to 10 at full alpha.
								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[i].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[i].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}
						}

						else
						{
							// Fade-in at the first point: with num 4 the alpha step is 25, giving
							// 25, 50, 75 and 100 over frames 1 to 4.
							if (i <= num)
							{
								alpha = alpha + alphaStep;

								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[0].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[0].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}

							else if (i <= buffer)
							{
								// Holds at the first point with the alpha reached. Because i is
								// compared with buffer directly, the hold covers frames num+1 to
								// buffer (5 and 6 in the 20-frame example) and none when buffer is
								// not above num.
								if (subAnimation == false)
								{
									tempMML.Append("\r\n	<Remove depth=\"" + depth + "\" />" +
										"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[0].ToString() + "\" " +
										"angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) +
										"\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[0].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}
							}

							else
							{
								// Motion walks the points from index 0 and clamps to the last one
								// once they run out. With 11 points over frames 7 to 20, the clip
								// reaches the end at frame 17 and stays there.
								if (startIndex > arrvalues.Count - 1)
									startIndex = arrvalues.Count - 1;

								if (subAnimation == false)
								{
									if (i == posFrame)
									{
										// Markup writes alpha 100 on every motion frame, while the
										// sub-animation list records the accumulated alpha. On the
										// last frame an untilted clip is set exactly at left, top,
										// where the entrance path ends only approximately.
										if (angle == 0)
										{
											tempMML.Append(
											"\r\n\t<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + left + "," + top + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture)
											+ "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" placepoint=\"" + pointf + "\" />");
										}
										else
											tempMML.Append(
											"\r\n\t<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[startIndex].ToString() + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture)
											+ "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" placepoint=\"" + pointf + "\" />");
									}

									else
										tempMML.Append(
											"\r\n\t<Remove depth=\"" + depth + "\" />" +
											"\r\n	<Place id=\"" + clipid + "\" pos=\"" + arrvalues[startIndex].ToString() + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture)
											+ "\" depth=\"" + depth + "\" alpha=\"" + 100 + "\" placepoint=\"" + pointf + "\" />");
								}
								else
								{
									string[] arrList = arrvalues[startIndex].ToString().Split(',');
									posXSub.Add(arrList[0]);
									posYSub.Add(arrList[1]);

									alphaSub.Add(alpha);
								}

								startIndex++;
							}
						}


						// Now write the MML in objectMomentFrame hashtable.
						if (subAnimation == false)
						{
							// Each pass stores this frame's markup under its own frame number and
							// advances startFrame, so frame i lands at the original startFrame + i
							// - 1. The builder is then emptied for the next frame.
							if (objectMomentFrame[startFrame] != null)
								objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + tempMML.ToString();
							else
								objectMomentFrame.Add(startFrame, tempMML.ToString());
							startFrame = startFrame + 1;
							tempMML.Remove(0, tempMML.Length);
						}
					}
				}

			}

			catch (Exception ex)
			{
				// Only the stack trace and message are logged. Without exceptionObj the exception
				// is swallowed, and markup already stored for earlier frames stays in
				// objectMomentFrame.
				if (exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_centerrevolveMML_EC ", true);
					ex = null;
				}
			}
		}
		/// <summary>
		/// This function is used to create ellipse shell length.
		/// </summary>
		/// <param name="x">[Double] It contain x-pos value.</param>
		/// <param name="y">[Double] It contain y-pos value.</param>
		/// <param name="a">[Double] It contain horizontal diameter value.</param>
		/// <param name="b">[Double] It contain vertical diameter value.</param>
		/// <param name="angle">[Double] It contain angle value.</param>
		/// <param name="angleSteps">[Integer] It contain angle step value.</param>
		/// <param name="steps">[Integer] It contain step value.</param>
		/// <param name="clockWise">[Boolean] It contain clockwise value.</param>
		/// <param name="isSpiral">[Boolean] It contain spiral boolean value.</param>
		/// <param name="isExit">[Boolean] It contain fadeout boolean value.</param>
		/// <param name="left">[Double] It contain left value.</param>
		/// <param name="top">[Double] It contain top value.</param>
		/// <returns>This function return ArrayList.</returns>
		ArrayList CalculateEllipse(double x, double y, double a, double b,
			double angle, int angleSteps, int steps, bool clockWise,
			bool isSpiral, bool isExit, double left, double top)
		{
			// Generate Points.
			if (steps == 0) steps = 36;
			// A step count of 0 falls back to 36. The radius steps stay 0 unless spiral is set, so
			// a and b are then used unchanged for every point.
			double xRadiusSteps = 0, yRadiusSteps = 0;

			ArrayList mmlData = new ArrayList();

			// Convert the angle to Radians.
			double AngleRad = -(angle * Math.PI / 180.0);

			// Pre-calculate cos/sin of the tilt angle.
			double angleCos = Math.Cos(AngleRad);
			double angleSin = Math.Sin(AngleRad);


			// Spiral shrinks both radii linearly with the swept degree so they reach 0 at
			// angleSteps; for example, a = 84 over 180 degrees loses about 0.47 per degree. Exit
			// negates the rate, so the radii grow instead.
			if (isSpiral)
			{
				xRadiusSteps = a / angleSteps;
				yRadiusSteps = b / angleSteps;

				if (isExit)
				{
					xRadiusSteps = -xRadiusSteps;
					yRadiusSteps = -yRadiusSteps;
				}
			}


			// The step is the integer angleSteps / steps, at least 1, so the last point lands on
			// angleSteps only when the step divides it. For 180 degrees over 7 steps the step is
			// 25, giving 8 points that end at 175. A step count above angleSteps gives one point
			// per degree.
			for (int iPoint = 0; iPoint <= angleSteps; iPoint = iPoint + Math.Max(1, angleSteps / steps))
			{
				double theta = (double)iPoint * Math.PI / 180;

				// Counter-clockwise negates the parameter angle, which mirrors the sweep
				// direction.
				if (!clockWise)
					theta = -theta;

				// Calculate the angle of this point.
				double thetaSin = Math.Sin(theta);
				double thetaCos = Math.Cos(theta);

				// Translate the point back to the center of the ellipse and tilt it.
				double X = x + (a - xRadiusSteps * iPoint) * thetaCos * angleCos - (b - yRadiusSteps * iPoint) * thetaSin * angleSin;
				double Y = y + (a - xRadiusSteps * iPoint) * thetaCos * angleSin + (b - yRadiusSteps * iPoint) * thetaSin * angleCos;

				// Spiral points become offsets from left and top instead of absolute positions.
				if (isSpiral)
				{
					X = X - left;
					Y = Y - top;
				}

				// Invariant culture keeps the decimal separator a period, so the comma only
				// separates X from Y and callers can Split(',') into two parts.
				mmlData.Add(X.ToString(CultureInfo.InvariantCulture) + "," + Y.ToString(CultureInfo.InvariantCulture));
			}
			return mmlData;
		}



		#endregion


	}
}
