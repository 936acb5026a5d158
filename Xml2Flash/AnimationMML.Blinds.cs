/*
 * Converts one blinds animation into MML text and files it into a sorted list of per-frame strings
 * keyed by frame number. Direction, exit flag, sound, loop and clip id come from the attribute
 * table, and geometry comes from the clip position table, parsed with invariant culture. Between
 * the start and end frames it writes a nested movie clip. Each frame of that clip carries a fresh
 * mask of six strips that widen for an entrance or narrow for an exit, over the clip placed at its
 * centre. Text for the start and end frames is appended to whatever those frames already hold, and
 * the instance-wide MaskId counter advances once per generated frame.
 */
namespace PRIRIRIO.Xml2Flash
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Text;
	using WelteVan.APException;

	/// <summary>
	/// This Class creates animation's Mml. It reads animation's attributes from the power point 
	/// database and mapped it into flash moments and creates MML for each animations.
	/// </summary>
	internal partial class AnimationMML
	{
		#region Member Variables
		// Exception holder
		// MaskID holder

		#endregion

		#region Methods
		private void CreateMMLForBlindsEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
		{
			// Reused as a buffer: it first gathers the whole movie clip for the start frame, is
			// emptied, then gathers the end-frame placement.
			StringBuilder myMml2 = null;
			int myLoop;
			// Stays false unless the loop attribute is present and equals "T", compared without
			// regard to case.
			bool loopValue = false;
			try
			{
				myMml2 = new StringBuilder();
				string tempPlacePoint = "center";
				bool isExit = false;
				double angle = 0;
				double left = 0;
				double top = 0;
				double width = 0;
				double height = 0;
				double clipEndX = 0;
				double clipEndY = 0;
				double clipXPosition = 0;
				double clipYPosition = 0;
				double clipStartY = 0;
				double distance = 0;
				double maskShapeWidth = 0;
				string dirValue = attributeValue["direction"].ToString();
				// Only the two Office direction names are mapped; any other value is kept as is,
				// and unless it is "vertical" in some casing the strips below run horizontally.
				switch (dirValue)
				{
					case "msoAnimDirectionHorizontal":
						dirValue = "horizontal";
						break;
					case "msoAnimDirectionVertical":
						dirValue = "vertical";
						break;
				}
				// angle property
				if (clipPos["angle"] != null)
				{
					string tempVar = clipPos["angle"].ToString();
					// Negative angles are handled by splitting on the dash: "-30" gives "" and
					// "30", so angle becomes -30.
					if (tempVar.LastIndexOf("-") != -1)
					{
						string[] s = tempVar.Split('-');
						angle = -Convert.ToDouble(s[1]);
					}
					else
					{
						angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);
					}
				}
				// left property
				if (clipPos["left"] != null)
				{
					left = double.Parse(clipPos["left"].ToString(),CultureInfo.InvariantCulture);
				}
				// top property
				if (clipPos["top"] != null)
				{
					top = double.Parse(clipPos["top"].ToString(),CultureInfo.InvariantCulture);
				}
				// width
				if (clipPos["width"] != null)
				{
					width = double.Parse(clipPos["width"].ToString(),CultureInfo.InvariantCulture);
				}
				// height
				if (clipPos["height"] != null)
				{
					height = double.Parse(clipPos["height"].ToString(),CultureInfo.InvariantCulture);
				}

				// Check if exit
				if (Boolean.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;
				// SoundEffect frame check

				if (objectMomentFrame[startFrame] != null)
				{
					// A sound effect is appended to the start frame's existing text or added as a
					// new entry; SortedList.Add throws on an existing key, hence the check.
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
				{
					if (attributeValue["soundeffect"] != null)
						objectMomentFrame.Add(startFrame,attributeValue["soundeffect"].ToString());
				}

				string clipId = "";
				
				// A replacement clip id in the attributes wins over the one stored with the clip
				// position.
				if (attributeValue["newclipid"] != null)
					clipId = attributeValue["newclipid"].ToString();					
				else
					clipId = clipPos["clipid"].ToString();

				if (attributeValue["loop"] != null)
				{
					string myLoopValue = attributeValue["loop"].ToString();
					if ((string.Compare(myLoopValue, "T", true) == 0))
						loopValue = true;
					else
						loopValue = false;
				}
				// Number of steps; the loop below emits distance + 1 frames, so a 10-frame span
				// gives frames 0 through 10.
				distance = endFrame - startFrame;
				clipXPosition = left;
				clipYPosition = top;
				// Each of the six strips covers a sixth of the extent across the blinds plus 22,
				// so together the strips overrun the shape. Example: a vertical effect on width
				// 100 gives (100 + 22) / 6 ≈ 20.33 per strip, 122 in total.
				if (dirValue.ToLower() == "vertical")
				{
					
					maskShapeWidth = (width + 22) / 6;
				}
				else
				{
					maskShapeWidth = (height + 22) / 6;
				}
				// Per-frame growth of each strip, rounded to two places: 20.33 over 10 frames
				// gives 2.03, so at frame 10 an entering strip is 20.3 wide and an exiting one
				// about 0.03.
				clipStartY = System.Math.Round(maskShapeWidth / distance, 2);
				clipEndX = left;
				clipEndY = top;
				for (myLoop = 0; myLoop <= distance; myLoop++)
				{
					// Advanced every frame so the mask shape id, built from depth and this
					// counter, changes each frame and does not repeat ids made by earlier calls
					// that used the same counter.
					MaskId += 1;
					if (myLoop == 0)
					{
						// The first frame clears whatever sits at this depth and opens a movie
						// clip at the clip's top-left corner; the children below are positioned
						// relative to it.
						myMml2.Append ("\r\n\t<Remove depth=\""+depth+"\" />\r\n<MovieClip depth=\""+ depth +"\" pos=\""+ clipEndX +","+ clipEndY +"\" >" );		
					}
					myMml2.Append ("\r\n\t<frame>");
					// Later frames remove the previous frame's content before drawing the next
					// mask.
					if (myLoop != 0)
						myMml2.Append ("\r\n\t   <Remove/>");
					myMml2.Append("\r\n\t<Shape id=\"maskingShapeId"+depth+"_"+MaskId+"\" flags=\"mask\">");
					myMml2.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
					// Vertical blinds place the strips side by side along x at full height;
					// horizontal blinds stack them along y at the full width plus 6.
					for(int k=0; k < 6; k++)
					{
						if (dirValue.ToLower() == "vertical")
						{
							if (isExit == true)
							{
								// Exit strips shrink from full strip size, while entrance strips
								// grow from zero; a size of exactly zero is replaced by 0.1.
								double rectWidth  = maskShapeWidth-clipStartY*myLoop;
								if(rectWidth==0) rectWidth = 0.1;
								myMml2.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(clipXPosition+(k*maskShapeWidth),CultureInfo.InvariantCulture) + "," +System.Convert.ToString(clipYPosition,CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(rectWidth,CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height,CultureInfo.InvariantCulture) + "\" />");
							}
							else
							{
								myMml2.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(clipXPosition+(k*maskShapeWidth),CultureInfo.InvariantCulture) + "," +System.Convert.ToString(clipYPosition,CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(((clipStartY*myLoop)==0?0.1:(clipStartY*myLoop)),CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height,CultureInfo.InvariantCulture) + "\" />");
							}
						}
						else
						{
							if (isExit == true)
							{
								double rectHeight  = maskShapeWidth-clipStartY*myLoop;
								if(rectHeight==0) rectHeight = 0.1;
								myMml2.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(clipXPosition,CultureInfo.InvariantCulture) + "," +System.Convert.ToString(clipYPosition+(k*maskShapeWidth),CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(width+6,CultureInfo.InvariantCulture) + "," + System.Convert.ToString(rectHeight,CultureInfo.InvariantCulture) + "\" />");
							}
							else
							{
								myMml2.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(clipXPosition,CultureInfo.InvariantCulture) + "," +System.Convert.ToString(clipYPosition+(k*maskShapeWidth),CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(width+6,CultureInfo.InvariantCulture) + "," + System.Convert.ToString(((clipStartY*myLoop)==0?0.1:(clipStartY*myLoop)),CultureInfo.InvariantCulture) + "\" />");
							}
						}
					}
					myMml2.Append("\r\n\t</Shape>");
					// The mask uses the same id as the shape just closed, and the clip is placed
					// inside it.
					myMml2.Append("\r\n\t<Mask id=\"maskingShapeId"+depth+"_"+MaskId+"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\">");

					// Placement is the clip centre relative to the movie clip origin, which works
					// out to width/2, height/2. Alpha differs only at the ends: an entrance starts
					// at 0 and ends at 100, an exit starts at 100 and ends at 0, and middle frames
					// are fully visible. When distance is 0, the single frame takes this
					// first-frame branch.
					if(myLoop == 0)  // Code depends on xmlToMMl conversion function.
					{
						if (isExit == true)
						{
							myMml2.Append("\r\n\t<Place id=\""+ clipId +"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+ Convert.ToString(((clipXPosition + width/2)-clipEndX),CultureInfo.InvariantCulture)+ ","+ Convert.ToString(((clipYPosition + height/2)-clipEndY),CultureInfo.InvariantCulture)+"\" alpha=\""+ 100 +"\" />");
						}
						else
						{
							myMml2.Append("\r\n\t<Place id=\""+ clipId +"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+ Convert.ToString(((clipXPosition + width/2)-clipEndX),CultureInfo.InvariantCulture)+ ","+ Convert.ToString(((clipYPosition + height/2)-clipEndY),CultureInfo.InvariantCulture)+"\" alpha=\""+ 0 +"\" />");
						}
					}
					else if(myLoop == distance)  // Code depends on xmlToMMl conversion function.
					{
						if (isExit == true)
						{
							myMml2.Append("\r\n\t<Place id=\""+ clipId +"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+ Convert.ToString(((clipXPosition + width/2)-clipEndX),CultureInfo.InvariantCulture)+ ","+ Convert.ToString(((clipYPosition + height/2)-clipEndY),CultureInfo.InvariantCulture)+"\" alpha=\""+ 0 +"\" />");
						}
						else
						{
							myMml2.Append("\r\n\t<Place id=\""+ clipId +"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+ Convert.ToString(((clipXPosition + width/2)-clipEndX),CultureInfo.InvariantCulture)+ ","+ Convert.ToString(((clipYPosition + height/2)-clipEndY),CultureInfo.InvariantCulture)+"\" alpha=\""+ 100 +"\" />");
						}
					}
					else
					{
						if (isExit == true)
						{
							myMml2.Append("\r\n\t<Place id=\""+ clipId +"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+ Convert.ToString(((clipXPosition + width/2)-clipEndX),CultureInfo.InvariantCulture)+ ","+ Convert.ToString(((clipYPosition + height/2)-clipEndY),CultureInfo.InvariantCulture)+"\" alpha=\""+ 100 +"\" />");
						}
						else
						{
							myMml2.Append("\r\n\t<Place id=\""+ clipId +"\" placepoint=\""+ tempPlacePoint +"\" angle=\""+ angle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+ Convert.ToString(((clipXPosition + width/2)-clipEndX),CultureInfo.InvariantCulture)+ ","+ Convert.ToString(((clipYPosition + height/2)-clipEndY),CultureInfo.InvariantCulture)+"\" alpha=\""+ 100 +"\" />");
						}
					}
					myMml2.Append("\r\n\t</Mask>");
					// The final frame closes the movie clip, either replaying it when looping or
					// stopping on the last frame.
					if (myLoop == distance)
					{
						if (loopValue == true)
							myMml2.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
						else
							myMml2.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
					}
					else
						myMml2.Append("\r\n\t</frame>");
				}//for loop ends

				// The whole movie clip text is attached to the start frame, after any sound effect
				// added above.
				if (objectMomentFrame[startFrame] != null)
					objectMomentFrame[startFrame]= objectMomentFrame[startFrame] + myMml2.ToString();
				else
					objectMomentFrame.Add(startFrame, myMml2.ToString());
				// Emptied so the same builder can collect the end-frame text.
				myMml2.Remove(0,myMml2.Length);
				// if loop is not "T" then place the clip at the end of shape animation.
				if (!loopValue)
				{
					// An exit leaves the clip at alpha 0 and an entrance at alpha 100, both at the
					// absolute centre of the clip bounds rather than relative to the movie clip.
					if (isExit == true)
					{
						myMml2.Append ("\r\n\t  <Remove depth=\""+depth +"\" />\r\n\t   <Place id=\"" + clipId + "\" placepoint=\""+ tempPlacePoint +"\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(clipXPosition+width/2,CultureInfo.InvariantCulture) + "," + Convert.ToString(clipYPosition+height/2,CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
					}
					else
					{
						myMml2.Append ("\r\n\t  <Remove depth=\""+depth +"\" />\r\n\t   <Place id=\"" + clipId + "\" placepoint=\""+ tempPlacePoint +"\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(clipXPosition+width/2,CultureInfo.InvariantCulture) + "," + Convert.ToString(clipYPosition+height/2,CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
					}
				}
				// The end frame always gets an entry, which is empty text when looping, appended
				// after anything already stored there.
				if (objectMomentFrame[endFrame] != null)
					objectMomentFrame[endFrame]= objectMomentFrame[endFrame] + myMml2.ToString();
				else
					objectMomentFrame.Add(endFrame, myMml2.ToString());
				myMml2.Remove(0,myMml2.Length);
				myMml2 = null;
			
			}
			catch(Exception ex)
			{
				// Any failure, including a missing direction, isexit or clipid entry, ends
				// generation here, and output already written to the moment list, such as a sound
				// effect, remains. Nothing is logged or rethrown when no exception holder is set.
				if(exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace+", "+ (ex.Message).ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, 
						"XML2Flash_CreateMMLForBlindsEffect_EC 005",true);
					ex=null;
				}
			}
		}
		#endregion
	}
}
