/*
 * Builds the MML text for a wheel effect on one clip. The clip is shown through a mask made of
 * circular slices centred on it, and the swept angle of those slices grows or shrinks frame by
 * frame. The method reads the clip's geometry from clipPos and the effect settings from
 * attributeValue, then picks a slice count and a per-frame angle step from the amount. It writes
 * one nested MovieClip with one frame per step, and puts its output into objectMomentFrame, the
 * shared sorted list keyed by frame number: sound and clip go at startFrame, a closing placement
 * at endFrame. It advances the MaskId counter once per frame, and any exception is logged through
 * exceptionObj rather than rethrown.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;

namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		#region CreateMMLForWheelsEffect

		/// <summary>
		/// CreateMMLForWheelsEffect
		/// This function create MML for given wheels type effect.
		/// </summary>
		private void CreateMMLForWheelsEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation, bool text)
		{
			// One buffer is used twice: first for the whole nested clip that is stored at
			// startFrame, then, after being emptied, for the closing placement stored at endFrame.
			StringBuilder sbFrameMML = null;
			int frameCnt = 0;
			// Set only from the loop attribute; it decides both the script on the last frame and
			// whether any placement text is built for endFrame.
			bool bloop = false;

			// Everything below runs inside one try, so a missing required value or one that fails
			// to parse stops the method at that point. isexit is read with bool.Parse, so it must
			// be present and must be true or false in any letter case; amount must also be
			// present.
			try
			{
				sbFrameMML = new StringBuilder();

				//Geting slice Position and Angle informations
				string strSlice = "center", strSlice1 = "";
				// isExit picks between the two slice formulas: entrance slices grow from a fixed
				// start angle, and exit slices shrink toward a fixed end angle.
				bool isExit = false;
				// Rotation applied to both the mask and the placed object; it stays 0 when clipPos
				// has no angle.
				double defaultAngle = 0;
				double clipLeft = 0;
				double clipTop = 0;
				double clipWidth = 0;
				double clipHeight = 0;
				double actualLeft = 0;
				double actualTop = 0;
				double pos_x = 0;
				double pos_y = 0;
				double angleStep = 0;
				double amount = 0;

				// A value containing a minus sign is split on '-' and its second piece is negated,
				// so "-30" splits into "" and "30" and gives -30. Other values are parsed with the
				// invariant number format.
				if (clipPos["angle"] != null)
				{
					string angle = clipPos["angle"].ToString();

					if (angle.LastIndexOf("-") != -1)
					{
						string[] temp = angle.Split('-');
						defaultAngle = -Convert.ToDouble(temp[1]);
					}
					else
						defaultAngle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
				}

				// Each missing geometry key leaves its value at 0; present ones are parsed with
				// the invariant culture, so a decimal point, not a comma, is expected.
				if (clipPos["left"] != null)
					clipLeft = double.Parse(clipPos["left"].ToString(), CultureInfo.InvariantCulture);

				if (clipPos["top"] != null)
					clipTop = double.Parse(clipPos["top"].ToString(), CultureInfo.InvariantCulture);

				if (clipPos["width"] != null)
					clipWidth = double.Parse(clipPos["width"].ToString(), CultureInfo.InvariantCulture);

				if (clipPos["height"] != null)
					clipHeight = double.Parse(clipPos["height"].ToString(), CultureInfo.InvariantCulture);
				
				pos_x = clipLeft;
				pos_y = clipTop;

				//Getting exit informmation
				if (bool.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;

				// Add sound to Wheel
				if (objectMomentFrame[startFrame] != null)
				{
					// When startFrame already has text, the sound is joined onto its end. Either
					// way the sound comes before the clip MML that is appended at the same key
					// after the loop; without a soundeffect attribute nothing is added here.
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
				{
					// Otherwise a new entry is created, and the clip MML is later appended to it.
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
				}

				// Getting new object id
				string newObjectId = "";
				// A replacement id in newclipid takes priority; otherwise the clip's own clipid is
				// placed, and a missing clipid makes ToString throw, which ends in the catch
				// block.
				if (attributeValue["newclipid"] != null)
					newObjectId = attributeValue["newclipid"].ToString();
				else
					newObjectId = clipPos["clipid"].ToString();
				//If object going to infinite loop, making bloop = true otherwise bloop remains false, 
				//so that we can do neccessary changes.
				if (attributeValue["loop"] != null)
				{
					// Only "T" in either letter case turns looping on; any other value, or no loop
					// attribute, leaves bloop false.
					string loop = attributeValue["loop"].ToString();
					if (string.Compare(loop, "T", true) == 0)
						bloop = true;
					else
						bloop = false;
				}

				actualLeft = clipLeft;
				actualTop = clipTop;

				// frames is the span between the two frame numbers. The loop runs frames + 1
				// times, from i = 0 to i = frames, so a span of 10 produces 11 frames and a span
				// of 0 still produces one. If endFrame equals startFrame, the clip and the closing
				// placement land in the same entry, with the placement after the clip.
				double frames = endFrame - startFrame;
				// The radius is the full diagonal of the clip, twice the distance from its centre
				// to a corner, so slices centred on the clip reach past every corner; for a 300 by
				// 400 clip it is 500.
				double outterRadius = Math.Sqrt(Math.Pow(clipWidth, 2) + Math.Pow(clipHeight, 2));
				// Centre of the clip rounded to two decimals and used as the centre of every
				// slice; with left 20, top 10 and a 300 by 400 clip it is 170,210.
				double pos_x1 = Math.Round(((actualLeft) + (clipWidth / 2)), 2);
				double pos_y1 = Math.Round(((actualTop) + (clipHeight / 2)), 2);
				double max_x = Math.Round((clipWidth / 2), 2);
				double max_y = Math.Round((clipHeight / 2), 2);

				// The parsed amount is converted to an integer, which rounds to nearest with ties
				// to even, so 2.5 selects two sectors. Values other than 1, 2, 3, 4 and 8 match no
				// case and leave strSlice1 empty and angleStep 0, so every frame's mask shape is
				// written with no slices.
				amount = double.Parse(attributeValue["amount"].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat);
				//Depending upon amount variable strSlice1 value will be set
				switch (Convert.ToInt32(amount))
				{
					// Each case splits the circle into equal sectors and spreads one sector's
					// width over the frames, so every sector is fully swept on the last frame.
					// With frames 0 the divisor becomes 1 to avoid dividing by zero, and since the
					// only frame has i = 0 the step is never applied.
					case 1:
						strSlice1 = "one";
						angleStep = 360d / (frames == 0 ? 1 : frames);
						break;
					case 2:
						strSlice1 = "two";
						angleStep = 180d / (frames == 0 ? 1 : frames);
						break;
					case 3:
						strSlice1 = "three";
						angleStep = 120d / (frames == 0 ? 1 : frames);
						break;
					case 4:
						strSlice1 = "four";
						angleStep = 90d / (frames == 0 ? 1 : frames);
						break;
					case 8:
						strSlice1 = "eight";
						angleStep = 45d / (frames == 0 ? 1 : frames);
						break;
				}

				#region FOR LOOP

				//For each frame, piece of wipe will get drawn.
				for (int i = 0; i <= frames; i++)
				{
					// MaskId is advanced before each frame, so the shape id and the Mask reference
					// built from it on this frame match, and each frame takes a new counter value.
					MaskId = MaskId + 1;
					//Storing frame 'i' MML.
					if (i == 0)
					{
						// Only the first frame removes whatever is at depth and opens the nested
						// MovieClip there; that clip is closed on the last frame.
						sbFrameMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n" + "<MovieClip depth=\"" + depth + "\" >");
					}
					// Every step, including the first, opens its own frame element inside the
					// nested clip.
					sbFrameMML.Append("\r\n\t<frame>");

					//Macromedia flash clip takes one frame extra, so to remove that frame, Adding following mml in 
					//subsequent frame of the object.
					if (i != 0)
						sbFrameMML.Append("\r\n\t   <Remove/>");

					// The shape is flagged as a mask and given a single fill colour; the Mask
					// element below refers to it by this same id.
					sbFrameMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
					sbFrameMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");

					// Each case writes one Slice per sector, all sharing the clip centre and the
					// outer radius. For an entrance, a sector runs from its start angle to start +
					// angleStep * i; for an exit, from start + angleStep * i to the next sector's
					// start, so the shape grows from nothing or shrinks to nothing.
					switch (strSlice1.ToLower())
					{
						// One sector beginning at 270. The exit end of 630 is 270 + 360, so at i =
						// 0 the exit slice is the full circle, and at i = frames its start has
						// also reached 630.
						case "one":
							{
								if (isExit)
								{
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((630), CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									// Entrance: with frames 10 the step is 36, so frame 5 draws
									// 270 to 450, half the circle.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
								}
								break;
							}
						// Two half-circle sectors starting at 270 and 90; the exit end of 450 is
						// 90 + 360, which keeps the first sector's end above its start.
						case "two":
							{
								if (isExit)
								{
									// With frames 10 the step is 18, so at i = 5 the exit slices
									// are 360 to 450 and 180 to 270, half of each sector left.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((450), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((90 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									// Entrance: each half grows from its own start, 270 and 90, by
									// the same amount per frame.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((90), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((90 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
								}
								break;
							}
						// Three 120 degree sectors starting at 270, 30 and 150; the first exit end
						// of 390 is 30 + 360.
						case "three":
							{
								if (isExit)
								{
									// Exit: at i = 0 the three slices cover 270 to 390, 30 to 150
									// and 150 to 270, which is the whole circle.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((390), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((30 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((150), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((150 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((30), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((30 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((150), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((150 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
								}
								break;
							}
						// Four quarter sectors starting at 270, 0, 90 and 180, each 90 degrees
						// wide.
						case "four":
							{
								if (isExit)
								{
									// With frames 10 the step is 9. At i = 5 the exit slices are
									// 315 to 360, 45 to 90, 135 to 180 and 225 to 270, while the
									// entrance branch would draw the other halves: 270 to 315, 0
									// to 45, 90 to 135 and 180 to 225.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((360), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((0 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((90), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((90 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((180), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((180 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									// Entrance: at i = frames each slice spans its full 90
									// degrees, so the four together cover the circle and the whole
									// clip shows.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((0), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((0 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((90), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((90 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((180), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((180 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
								}
								break;
							}
						// Eight 45 degree sectors starting at 270, 315, 0, 45, 90, 135, 180 and
						// 225; each exit slice ends where the next sector starts.
						case "eight":
							{
								if (isExit)
								{
									// With frames 9 the step is 5, so each exit slice loses 5
									// degrees a frame until its start meets its end at i = 9.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((315), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((315 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((360), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((0 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((45), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((45 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((90), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((90 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((135), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((135 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((180), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((180 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((225), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((225 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									// Entrance slices in the same sector order as the exit slices
									// above, each growing from its sector start.
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((270), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((270 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((315), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((315 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((0), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((0 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((45), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((45 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((90), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((90 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((135), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((135 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((180), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((180 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
									sbFrameMML.Append("\r\n\t <Slice center=\"" + Convert.ToString(pos_x1, CultureInfo.InvariantCulture) + "," + Convert.ToString(pos_y1, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(outterRadius, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((Math.Round(outterRadius, 2)), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString((225), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString((225 + (angleStep * i)), CultureInfo.InvariantCulture) + "\" />");
								}
								break;
							}

					}

					sbFrameMML.Append("\r\n\t</Shape>");

					// The Mask uses the shape defined just above in this frame and is given
					// defaultAngle, the same rotation as the placed object.
					sbFrameMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" angle=\"" + Convert.ToString(defaultAngle, CultureInfo.InvariantCulture) + "\">");
					// The object is placed by its centre point at the unrounded clip centre and at
					// full opacity, inside the mask, on every frame; only the mask changes from
					// frame to frame.
					sbFrameMML.Append("\r\n\t<Place id=\"" + newObjectId + "\" placepoint=\"" + strSlice + "\" angle=\"" + Convert.ToString(defaultAngle, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(actualLeft + clipWidth / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(actualTop + clipHeight / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
					sbFrameMML.Append("\r\n\t</Mask>");

					// On the last frame the script sets playback: play() restarts the nested clip
					// for a loop, and stop() holds it on the final mask. The MovieClip opened on
					// frame 0 is also closed here.
					if (i == frames)
						if (bloop == true)
							sbFrameMML.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
						else
							sbFrameMML.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
					else
						sbFrameMML.Append("\r\n\t</frame>");
				}
				#endregion
				//Append mml of frame to object moment
				if (objectMomentFrame[startFrame] != null)
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbFrameMML.ToString();
				else
					objectMomentFrame.Add(startFrame, sbFrameMML.ToString());

				// The whole nested clip is now stored under startFrame, after any sound text added
				// earlier; the buffer is emptied so it can hold the endFrame text.
				sbFrameMML.Remove(0, sbFrameMML.Length);

				// A looping effect keeps running inside its MovieClip, so no closing placement is
				// built. The empty buffer is still written at endFrame below, which creates an
				// empty entry there if none existed.
				if (!bloop)
				{
					// At endFrame the nested clip is removed from depth and the object is placed
					// directly at that depth, with the same centre and angle. It is hidden with
					// alpha 0 after an exit and fully visible with alpha 100 after an entrance.
					if (isExit)
						sbFrameMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newObjectId + "\" placepoint=\"" + strSlice + "\" depth=\"" + depth + "\" angle=\"" + Convert.ToString(defaultAngle, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(actualLeft + clipWidth / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(actualTop + clipHeight / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
					else
						sbFrameMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newObjectId + "\" placepoint=\"" + strSlice + "\" depth=\"" + depth + "\" angle=\"" + Convert.ToString(defaultAngle, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(actualLeft + clipWidth / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(actualTop + clipHeight / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
				}

				//Append mml of frame to object moment
				if (objectMomentFrame[endFrame] != null)
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + sbFrameMML.ToString();
				else
					objectMomentFrame.Add(endFrame, sbFrameMML.ToString());

				// Nothing is returned; all output has already gone into objectMomentFrame.
				sbFrameMML.Remove(0, sbFrameMML.Length);
				sbFrameMML = null;
			}
			catch (Exception ex)
			{
				// Errors are logged only when exceptionObj exists and are never rethrown. Entries
				// added to objectMomentFrame before the failure stay in place, so a caller can be
				// left with a sound at startFrame but no clip.
				if (exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					// The log entry carries the stack trace and message set just above, tagged
					// with this method's error code, and is written to the path held by
					// exceptionObj.
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForWheelsEffect_EC 005", true);
					ex = null;
				}
			}
		}
		#endregion
	}
}
