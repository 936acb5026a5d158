/*
 * Builds the per-frame Remove/Place markup for a magnify animation of one clip and stores it in a
 * SortedList keyed by frame number. CreateMMLForMagnifyEffect reads the clip's angle, position and
 * size from clipPos and its flags from attributeValue. It then splits the frame span into a 40%
 * phase and a 60% remainder and steps scale, alpha and position across them. An entry effect fades
 * in and grows at the horizontal slide centre, 216 units further in y than the clip's centre, then
 * shrinks back toward normal size while travelling to the clip's own centre. An exit effect grows
 * while moving away, then shrinks. With looping, all frames go into one MovieClip stored under
 * startFrame; otherwise each frame's markup is appended under its own frame key.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

//========================================================================
/// <summary>
/// AnimationMML class used for Animation MML generation 
/// This class contains methods for generating Animation MML used for XML to SWF conversion.
///  </summary>
//========================================================================
namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		#region [CreateMMLForMagnifyEffect]
		/// <summary>
		/// Method for creating MML string for animation enabled asset. 
		/// </summary>
		/// <param name="startFrame">Start time of Animation</param>
		/// <param name="endFrame">End time of Animation</param>
		/// <param name="depth">Depth of object</param>
		/// <param name="clipMML">Clipwise mml string </param>
		/// <param name="attributeValue">Attribute value of NMOC Tag</param>
		/// <param name="clipPos">Clip Position attribute</param>
		/// <param name="objectMomentFrame">Frame wise mml string</param>
		/// <param name="subAnimation">Is container</param>
		/// <param name="text">Indicates text or non-text object</param>
		//==========================================================================================   
		private void CreateMMLForMagnifyEffect (int startFrame, int endFrame, int depth,System.Text.StringBuilder clipMML,System.Collections.Hashtable attributeValue,System.Collections.Hashtable clipPos,System.Collections.SortedList objectMomentFrame, bool subAnimation,bool text)
		{
			// Collects the markup for one frame (non-looping) or for the whole MovieClip (looping)
			// before it is appended to objectMomentFrame.
			System.Text.StringBuilder dummyMML=null;
			// Set only from attributeValue["loop"], so it stays false when that key is absent.
			bool loop=false;
			try
			{
				dummyMML=new System.Text.StringBuilder();

				//Picture Position Arguments
				double centerX=0;   
				double imgCenterX=0;
				double imgCenterY=0;
				double arrivalY=0;
				double parkY=0;
				double imgAngle=0;
				double imgleft=0;
				double imgTop=0;
				double imgWidth=0;
				double imgHeight=0;
				bool isExit=false;
				// Every Place tag uses this fixed placepoint, and every pos written below is a
				// computed centre to match it.
				string placepoint="center";
				// A value containing '-' is split on '-' and the part after the first dash is
				// negated, so "-30" gives ["", "30"] and then -30; other values parse with the
				// invariant culture.
				if(clipPos["angle"] != null)
				{
					string rotation=clipPos["angle"].ToString();
					if(rotation.LastIndexOf("-") != -1)
					{
						string[] rArray=rotation.Split('-');
						imgAngle=-Convert.ToDouble(rArray[1]);
					}
					else
						imgAngle=double.Parse(clipPos["angle"].ToString(),NumberStyles.Float,NumberFormatInfo.InvariantInfo);
				}

				// A missing left, top, width or height stays 0, so a clip with no size has its
				// centre at its left/top corner.
				if(clipPos["left"] != null)
					imgleft=double.Parse(clipPos["left"].ToString(),NumberStyles.Float,NumberFormatInfo.InvariantInfo);

				if(clipPos["top"] != null)
					imgTop=double.Parse(clipPos["top"].ToString(),NumberStyles.Float,NumberFormatInfo.InvariantInfo);

				if(clipPos["width"] != null)
					imgWidth=double.Parse(clipPos["width"].ToString(),NumberStyles.Float,NumberFormatInfo.InvariantInfo);

				if(clipPos["height"] != null)
					imgHeight=double.Parse(clipPos["height"].ToString(),NumberStyles.Float,NumberFormatInfo.InvariantInfo);


				// isexit must be present and parse as a boolean; a missing key or other text
				// throws into the catch block before any markup is stored.
				if(bool.Parse(attributeValue["isexit"].ToString()))
					isExit=true;
				else
					isExit=false;

				// The non-generic SortedList indexer returns null for an absent key, so sound
				// markup is appended to any existing entry at startFrame and comes before the
				// effect's own markup.
				if(objectMomentFrame[startFrame] != null)
				{
					if(attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame]=objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
					if(attributeValue["soundeffect"] != null)
					objectMomentFrame.Add(startFrame,attributeValue["soundeffect"].ToString());

				// newclipid, when given, overrides clipPos's clipid; if both are missing the
				// ToString call throws into the catch block.
				string clipID="";
				if(attributeValue["newclipid"] != null)
					clipID=attributeValue["newclipid"].ToString();
				else
					clipID=clipPos["clipid"].ToString();
				if(attributeValue["loop"] != null)
				{
					string isLoop=attributeValue["loop"].ToString();
					// The comparison ignores case, so "T" or "t" turns looping on and any other
					// text, such as "True", leaves it off.
					if(string.Compare(isLoop,"T",true) == 0)
						loop=true;
					else
						loop=false;
				}



				// An endFrame of 0 is treated as frame 20, so with startFrame 0 the effect spans
				// 20 frames.
				if(endFrame==0)
					endFrame=20;

				// Both loops below run totalFrames + 1 times, from 0 to totalFrames inclusive; if
				// endFrame is below startFrame no frame markup is produced.
				int totalFrames=(endFrame-startFrame);
				imgCenterX=imgleft+(imgWidth/2);
				imgCenterY=imgTop+(imgHeight/2);
				centerX=slideWidth/2; 							//Presentation x center
				// The entry effect starts here, and the fixed 216 gap between arrivalY and
				// imgCenterY is what parkY divides later.
				arrivalY=imgCenterY+216;
				int counter=startFrame;				//counter for frames
				
				// With totalFrames 20 this gives enterEnd 8 and remaining 12; 7 frames give 2.8
				// and 4.2, so the comparisons treat frames 0..2 as the first phase. When
				// totalFrames is 0, the double divisions below yield infinity or NaN instead of
				// throwing.
				double enterEnd = Math.Round((40 * Convert.ToDouble(totalFrames))/100,4);
				double remaingEffectFrames = totalFrames - enterEnd;

				//  Scale Factors
				double scaleXDown = 0;
				double scaleXUp = 0;
				double scaleX = 0;
				double scaleY = 0;
				double scaleRatioX = 0;
				double alphaNum = 0;
				double exitAlpha = 0;
				double exitScale =0;

				// For exit, growth uses the first 60% and shrinking the last 40%; with 20 frames
				// scaleXUp is 0.3333, scaleXDown 0.1667, exitAlpha 0.25, exitScale 0.625 and
				// alphaNum 12.5. exitAlpha and exitScale act as scale decrements, not alpha.
				if(isExit)
				{
					scaleXUp = Math.Round(4/remaingEffectFrames,4);
					scaleXDown = Math.Round(2/remaingEffectFrames,4);
					exitAlpha = Math.Round(2/enterEnd,4);
					exitScale = Math.Round(5/enterEnd,4);
					alphaNum = Math.Round(100/enterEnd,4);
				}
				else
				{
					// For entry with 20 frames, x grows 0.25 and y 0.5 per frame to 2 and 4 at
					// frame 8 while alpha reaches 100. Then x falls 0.0833 and y 0.25 per frame,
					// back to about 1 by frame 20.
					scaleXUp = Math.Round(4/enterEnd,4);
					scaleXDown = Math.Round(2/enterEnd,4);
					alphaNum = Math.Round(100/enterEnd,4);
					exitAlpha = Math.Round(1/remaingEffectFrames,4);
					exitScale = Math.Round(3/remaingEffectFrames,4);

				}

				// Incremental Position by which Picture move towards center
				scaleRatioX = -Math.Round((centerX - imgCenterX) / remaingEffectFrames,4);

				//After that Exit from arrival position
				if(imgCenterY < arrivalY)
					parkY = Math.Round((arrivalY - imgCenterY) / remaingEffectFrames ,4);
				else
					parkY = -Math.Round((arrivalY - imgCenterY) / remaingEffectFrames ,4);


				// Position is derived as centerX + scaleRatioX*move and arrivalY - parkY*move.
				// scaleRatioX is -(centerX - imgCenterX)/remaining, and since arrivalY is always
				// imgCenterY + 216, parkY is 216/remaining, such as 18 for 12 frames. A move equal
				// to remaining would land exactly on the clip's centre.
				int move=0;
				int alpha=0;
				if(loop)
				{
					// Looping wraps every frame in one MovieClip whose last frame runs
					// this.play(), so the nested clip keeps playing.
					for(int loopFrame=0;loopFrame <= totalFrames;loopFrame++)
					{
						if(isExit)
						{
							if(loopFrame==0)
							{
								// The main-timeline object at this depth is removed first, and the
								// MovieClip takes its depth.
								dummyMML.Append("\r\n" + " <Remove depth=\"" + depth + "\"/>");
								dummyMML.Append("\r\n" + " <MovieClip depth=\"" + depth + "\" " + ">");
							}
							dummyMML.Append("\r\n" + " <frame>");
							// From the second frame on, a bare Remove precedes the frame's own
							// Remove/Place pair.
							if(loopFrame!=0)
								dummyMML.Append("\r\n" + " <Remove/>");

							// The exit growth phase covers frames 0..remaining, 13 frames when
							// remaining is 12. Scale is written as 1 plus the accumulated
							// increments with alpha 100, and imgCenterX/imgCenterY themselves
							// move, so the shrink phase keeps the last position.
							if(loopFrame <= remaingEffectFrames)
							{
								scaleX=scaleX+scaleXDown; 
								scaleY=scaleY+scaleXUp;

								imgCenterX=imgCenterX+scaleRatioX;
							
								//Movement along the Arrival position axis
								imgCenterY=imgCenterY+parkY;

								dummyMML.Append("\r\n\t" + "<Remove depth=\"" + depth + "\" />" 
									+ "\r\n\t" + "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth+ "\" angle=\"" + imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" +100 
									+ "\" pos=\"" + Convert.ToString(imgCenterX,CultureInfo.InvariantCulture) + "," + Convert.ToString(imgCenterY,CultureInfo.InvariantCulture) 
									+ "\" scale=\"" + Convert.ToString(1 + scaleX,CultureInfo.InvariantCulture) + "," + Convert.ToString(1 + scaleY,CultureInfo.InvariantCulture) + "\" />");
								move++;
							}
							else
							{

								// The shrink phase writes scaleX and scaleY themselves, without
								// the added 1, each clamped at 0. Alpha is the constant 100 -
								// alphaNum, 87.5 for 20 frames.
								scaleX=scaleX-exitAlpha; 
								scaleY=scaleY-exitScale;
								if (scaleX <=0 )
									scaleX =0;
								if (scaleY <=0 )
									scaleY =0;

								dummyMML.Append("\r\n\t" + "<Remove depth=\"" + depth + "\" />" 
									+ "\r\n\t" + "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" +Convert.ToString(100-alphaNum*1,CultureInfo.InvariantCulture)
									+ "\" pos=\"" + Convert.ToString(imgCenterX,CultureInfo.InvariantCulture) + "," + Convert.ToString(imgCenterY ,CultureInfo.InvariantCulture)
									+ "\" scale=\"" +Convert.ToString(scaleX,CultureInfo.InvariantCulture)  + "," + Convert.ToString(scaleY,CultureInfo.InvariantCulture) + "\" />");
								alpha ++;
							}
							// Only the last frame also closes the MovieClip; every other frame
							// closes just its frame tag.
							if(loopFrame==totalFrames)
								dummyMML.Append("\r\n\t" +" <script>this.play();</script>\r\n" + "</frame>\r\n" +"</MovieClip>");
							else
								dummyMML.Append("\r\n" + " </frame>");
						
						}

						else
						{

							if(loopFrame==0)
							{
								dummyMML.Append("\r\n" + " <Remove depth=\"" + depth + "\"/>");
								dummyMML.Append("\r\n" + " <MovieClip depth=\"" + depth + "\" " + ">");
							}
							dummyMML.Append("\r\n" + " <frame>");
							if(loopFrame!=0)
								dummyMML.Append("\r\n" + " <Remove/>");

							// The entry growth phase covers frames 0..enterEnd, all at (centerX,
							// arrivalY).
							if(loopFrame <= enterEnd)
							{
								// Frame 0 is invisible (alpha 0) at scale 0.01.
								if(loopFrame == 0)
								{
									dummyMML.Append("\r\n\t"+"<Remove depth=\"" + depth + "\" />\r\n\t" 
										+"<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" "+"depth=\"" +depth + "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 0
										+ "\" pos=\"" + Convert.ToString(centerX,CultureInfo.InvariantCulture) + "," + Convert.ToString(arrivalY,CultureInfo.InvariantCulture)
										+ "\" scale=\"" + 0.01 + "," + 0.01 + "\" />");

								}
								else
								{
									// Alpha is alphaNum * loopFrame, 12.5 per frame reaching 100
									// at frame 8 of 20; a scale of exactly 0 is written as 0.01.
									scaleX=scaleX+scaleXDown; 
									scaleY=scaleY+scaleXUp;
									dummyMML.Append("\r\n\t"+"<Remove depth=\"" + depth + "\" />\r\n\t" 
										+"<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth+ "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + (alphaNum*loopFrame)
										+ "\" pos=\"" + Convert.ToString(centerX,CultureInfo.InvariantCulture) + "," + Convert.ToString(arrivalY,CultureInfo.InvariantCulture) 
										+ "\" scale=\"" + Convert.ToString(scaleX == 0 ? .01 : scaleX,CultureInfo.InvariantCulture) + "," + Convert.ToString(scaleY == 0  ? .01: scaleY,CultureInfo.InvariantCulture)  + "\" />");
								}
							}
							else
							{
								// Clamping at 1 keeps the shrink phase from going below normal
								// size.
								scaleX=scaleX-exitAlpha; 
								scaleY=scaleY-exitScale;

								if (scaleX <= 1)
									scaleX =1;
								if (scaleY <=  1)
									scaleY =1;

								//Movement along the Center Axis if Picture to be parked at center
								if(loopFrame != totalFrames)
								{
									// move is 0 on the first shrink frame, so the clip leaves from
									// (centerX, arrivalY) and steps along the line toward its own
									// centre.
									dummyMML.Append("\r\n\t"+ "<Remove depth=\"" + depth + "\" />\r\n\t" 
										+"<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 100
										+ "\" pos=\"" + Convert.ToString(centerX+(scaleRatioX*move),CultureInfo.InvariantCulture) + "," + Convert.ToString(arrivalY-(parkY*move),CultureInfo.InvariantCulture)
										+ "\" scale=\"" +Convert.ToString(scaleX,CultureInfo.InvariantCulture)  + "," + Convert.ToString(scaleY,CultureInfo.InvariantCulture)  + "\" />");
								}
								else
								{
									// With 20 frames, move is 10 at frame 19, giving arrivalY -
									// 180. This last frame snaps to the clip's own centre,
									// arrivalY - 216, since move only reaches remaining - 1 here.
									dummyMML.Append("\r\n\t"+ "<Remove depth=\"" + depth + "\" />\r\n\t" 
										+"<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth+ "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 100
										+ "\" pos=\"" + Convert.ToString(imgCenterX,CultureInfo.InvariantCulture) + "," + Convert.ToString(imgCenterY,CultureInfo.InvariantCulture) 
										+ "\" scale=\"" +Convert.ToString(scaleX,CultureInfo.InvariantCulture)  + "," + Convert.ToString(scaleY,CultureInfo.InvariantCulture)  + "\" />");
								}
								move ++;
							}
							if(loopFrame==totalFrames)
								dummyMML.Append("\r\n<script>this.play();</script>\r\n"  + "</frame>\r\n" +"</MovieClip>");
							else
								dummyMML.Append("\r\n"  + " </frame>");
						}
					}
                                          
					// The whole MovieClip is stored once, under the first frame, after any sound
					// markup.
					if(objectMomentFrame[startFrame] != null)
						objectMomentFrame[startFrame]=objectMomentFrame[startFrame]+ dummyMML.ToString();
					else
						objectMomentFrame.Add (startFrame, dummyMML.ToString());

					dummyMML.Remove(0,dummyMML.Length);

					if(dummyMML!=null)
						dummyMML=null;
				}
				else
				{
					// Without looping, there is no MovieClip or frame wrapper, and each frame's
					// Remove/Place pair goes under its own timeline key.
					for(int loopFrame=0;loopFrame <= totalFrames;loopFrame++)
					{
						if(isExit)
						{
							// Same exit arithmetic as the looping branch: growth while moving for
							// frames 0..remaining, then shrinking at a fixed alpha.
							if(loopFrame<=remaingEffectFrames)
							{
								scaleX=scaleX+scaleXDown; 
								scaleY=scaleY+scaleXUp;

								imgCenterX=imgCenterX+scaleRatioX;
							
								//Movement along the Arrival position axis
								imgCenterY=imgCenterY+parkY;

								dummyMML.Append("\r\n\t" + "<Remove depth=\"" + depth + "\" />" 
									+ "\r\n\t" + "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth+ "\" angle=\"" + imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" +100 
									+ "\" pos=\"" + Convert.ToString(imgCenterX,CultureInfo.InvariantCulture) + "," + Convert.ToString(imgCenterY,CultureInfo.InvariantCulture) 
									+ "\" scale=\"" + Convert.ToString(1 + scaleX,CultureInfo.InvariantCulture) + "," + Convert.ToString(1 + scaleY,CultureInfo.InvariantCulture) + "\" />");
								move++;
							}
							else
							{

								scaleX=scaleX-exitAlpha; 
								scaleY=scaleY-exitScale;
								if (scaleX <=0 )
									scaleX =0;
								if (scaleY <=0 )
									scaleY =0;

								dummyMML.Append("\r\n\t" + "<Remove depth=\"" + depth + "\" />" 
									+ "\r\n\t" + "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + Convert.ToString(100-alphaNum*1,CultureInfo.InvariantCulture)
									+ "\" pos=\"" + Convert.ToString(imgCenterX,CultureInfo.InvariantCulture) + "," + Convert.ToString(imgCenterY,CultureInfo.InvariantCulture)
									+ "\" scale=\"" + Convert.ToString(scaleX,CultureInfo.InvariantCulture)  + "," +  Convert.ToString(scaleY,CultureInfo.InvariantCulture) + "\" />");
								alpha ++;
							}
						
						}

						else
						{
							// Same entry arithmetic as the looping branch: fade in and grow at
							// (centerX, arrivalY), then shrink while moving to the clip's centre.
							if(loopFrame<=enterEnd)
							{
								if(loopFrame == 0)
								{
									dummyMML.Append("\r\n\t"+"<Remove depth=\"" + depth + "\" />\r\n\t" 
										+ "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" "+"depth=\"" + depth + "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 0
										+ "\" pos=\"" + Convert.ToString(centerX,CultureInfo.InvariantCulture) + "," + Convert.ToString(arrivalY,CultureInfo.InvariantCulture)
										+ "\" scale=\"" + 0.01 + "," + 0.01 + "\" />");
								}
								else
								{
									scaleX=scaleX+scaleXDown; 
									scaleY=scaleY+scaleXUp;
								
									dummyMML.Append("\r\n\t"+"<Remove depth=\"" + depth + "\" />\r\n\t"
										+ "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" "+"depth=\"" + depth + "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + (alphaNum * loopFrame)
										+ "\" pos=\"" + Convert.ToString(centerX,CultureInfo.InvariantCulture) + "," + Convert.ToString(arrivalY,CultureInfo.InvariantCulture) 
										+ "\" scale=\"" + Convert.ToString(scaleX == 0 ? 0.01 : scaleX,CultureInfo.InvariantCulture) + "," + Convert.ToString(scaleY == 0 ? 0.01 : scaleY,CultureInfo.InvariantCulture)  + "\" />");
								}
							}
							else
							{
								scaleX=scaleX-exitAlpha; 
								scaleY=scaleY-exitScale;

								if (scaleX <= 1)
									scaleX =1;
								if (scaleY <=  1)
									scaleY =1;

								//Movement along the Center Axis if Picture to be parked at center
								if(loopFrame != totalFrames)
								{
									dummyMML.Append("\r\n\t" + "<Remove depth=\"" + depth + "\" />\r\n\t" 
										+ "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" "+"depth=\"" + depth + "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 100
										+ "\" pos=\"" + Convert.ToString(centerX+(scaleRatioX*move),CultureInfo.InvariantCulture) + "," + Convert.ToString(arrivalY-(parkY*move),CultureInfo.InvariantCulture)
										+ "\" scale=\"" + Convert.ToString(scaleX,CultureInfo.InvariantCulture) + "," + Convert.ToString(scaleY,CultureInfo.InvariantCulture)  + "\" />");
								}
								else
								{
									// The final frame snaps to the clip's own centre, as in the
									// looping branch.
									dummyMML.Append("\r\n\t" + "<Remove depth=\"" + depth + "\" />\r\n\t" 
										+ "<Place id=\"" + clipID + "\" placepoint=\"" + placepoint + "\" "+"depth=\"" + depth + "\" angle=\""+ imgAngle.ToString(CultureInfo.InvariantCulture) + "\" alpha=\"" + 100
										+ "\" pos=\"" + Convert.ToString(imgCenterX,CultureInfo.InvariantCulture) + "," + Convert.ToString(imgCenterY,CultureInfo.InvariantCulture) 
										+ "\" scale=\"" +  Convert.ToString(scaleX,CultureInfo.InvariantCulture)    + "," + Convert.ToString(scaleY,CultureInfo.InvariantCulture)  + "\" />");
								}
								move ++;
							}
						}
						// Because startFrame advances below, loopFrame n is stored at the original
						// startFrame + n. Existing entries at that key, such as sound markup or
						// other objects' markup, are appended to rather than replaced.
						if(objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame]=objectMomentFrame[startFrame]+ dummyMML.ToString();
						else
							objectMomentFrame.Add (startFrame, dummyMML.ToString());

						dummyMML.Remove(0,dummyMML.Length);
                                         
						// startFrame is an int parameter passed by value, so advancing it does not
						// affect the caller.
						startFrame++;
					}
				}
                                
				if(dummyMML!=null)
					dummyMML=null;
			}
			catch(Exception error)
			{
                
				// When exceptionObj is set, failures are logged with stack trace and message;
				// either way they are swallowed. In non-looping mode, frames stored before the
				// failure stay in objectMomentFrame.
				if (exceptionObj != null)
				{
					exceptionObj.Description=error.StackTrace +", "+ error.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForMagnifyEffect_EC 005", true);
					error=null;
				}
			}
		}
		#endregion
	}
}
