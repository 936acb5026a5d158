/*
 * Generates frame-by-frame movie markup for a dissolve transition, in which a clip is revealed, or
 * for exits hidden, through a mask built from randomly chosen square cells. The clip's geometry
 * comes from clipPos and the effect options from attributeValue. The method splits the clip's box
 * into a grid of Rect strings and removes a batch of them at random for each frame of the
 * transition. The finished MovieClip markup is appended to the objectMomentFrame entry for
 * startFrame, and a final Remove/Place pair is appended to the entry for endFrame. The MaskId
 * field is shared instance state and is advanced once per frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		#region Dissolve
		/// <summary>
		/// Builds the dissolve markup for the clip at the given depth over startFrame..endFrame and
		/// writes it only into objectMomentFrame. Any exception, including a missing "isexit"
		/// attribute, stops the method. It is then logged through exceptionObj if one is set, and
		/// otherwise ignored. A sound effect already added to the startFrame entry stays there.
		/// </summary>
		private void CreateMMLForDissolveEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation,Boolean text)
		{
			#region Initial Declarations
			StringBuilder disolveMML = null;
			int count = 0;
			bool loop = false;
			#endregion
		
			try
			{
				disolveMML = new StringBuilder();
				string placePoint = "center";
			
				bool isExit = false;
			
				double Weight=0;
				double height = 0;
				double angle = 0;
				double _left=0;
				double _top=0;
				double width = 0;
				double actHeight=0;
				double newLeft=0;
				double newTop=0;
				double newHeight=0;
				double newWidth=0;
				double ShapeWH=0;
			
				double wieghtCount = 0;
			
				string _angle ;
				string[] _angleVal;
            
				string newClipId="";
				string isLoop;
				Random randomValue;
				double aniWidth;
				double aniHeight;
				double xNoOfShape;
				double halfAniWidth;
				double yNoOfShape;
				int rectCount;
				Hashtable tempTable;
				bool isNewLine;
				StringBuilder tempFrame;
				int jj;
				int rowValues;
				StringBuilder tempFrameStr;
			
				ArrayList tempList;
			
				ushort no;
				string xxxCounter;
				ushort noOfComes;
				int cc;
				string xxCounter;

			
				#region Angle Calculation
				// A value containing '-' is split on it and element [1] is negated, so "-30" gives
				// ["", "30"] and an angle of -30. Other values are parsed with the invariant
				// culture.
				if (clipPos["angle"] != null)
				{
					_angle = clipPos["angle"].ToString ();                
					if (_angle.LastIndexOf ("-") != -1) 
					{                                
						_angleVal = _angle.Split (new char[] {'-'});
                    
						angle = - Convert.ToDouble (_angleVal[1]);
					} 
					else
					{
						angle = Double.Parse(clipPos["angle"].ToString (),NumberStyles.AllowLeadingSign | NumberStyles.Float, NumberFormatInfo.InvariantInfo);
					}   
                
				}
				#endregion
				
				
				if (clipPos["left"] != null)
					_left = Double.Parse (clipPos["left"].ToString (),CultureInfo.InvariantCulture);
            
				if (clipPos["top"] != null)
					_top = Double.Parse (clipPos["top"].ToString (),CultureInfo.InvariantCulture);
            
				if (clipPos["width"] != null)
					width = Double.Parse (clipPos["width"].ToString (),CultureInfo.InvariantCulture);
            
				if (clipPos["height"] != null)
					height = Double.Parse (clipPos["height"].ToString (),CultureInfo.InvariantCulture);
			
			
				// "isexit" must be present and must parse as a boolean. Otherwise the outer catch
				// ends the method.
				if (Boolean.Parse (attributeValue["isexit"].ToString ()))            
					isExit = true;				
				else
					isExit = false;

			

				// The sound effect text goes into the startFrame entry before the dissolve markup,
				// which is appended to the same entry later.
				if (objectMomentFrame[startFrame] != null)
				{				
					if (attributeValue["soundeffect"]!=null)
						objectMomentFrame[startFrame]=objectMomentFrame[startFrame].ToString () + attributeValue["soundeffect"].ToString();
				}
				else
				{
					if (attributeValue["soundeffect"] != null)	
						objectMomentFrame.Add (startFrame, attributeValue["soundeffect"].ToString ());
				}

				newClipId ="";
            
				if (attributeValue["newclipid"] != null)           
					newClipId = attributeValue["newclipid"].ToString ();				
				else
					newClipId = clipPos["clipid"].ToString ();

				if (attributeValue["loop"] != null)
				{
					isLoop=attributeValue["loop"].ToString ();
                
					// Looping is on only for "T", matched case-insensitively. A missing attribute
					// leaves it off.
					if (String.Compare(isLoop, "T", true)==0)                
						loop = true;                    
					else
						loop = false;
				}
			
			
				newLeft=_left;
				newTop= _top;

            
				// The fixed seed makes the cell order the same on every run for the same size and
				// frame count.
				randomValue = new Random(1);			
				aniWidth = endFrame-startFrame;
            
				// Each cell is a square whose side is one fifteenth of the shorter side, rounded.
				// For a 150×90 clip that is 90/15 = 6. The floor of 1 keeps very small clips from
				// getting zero-sized cells and an endless grid loop.
				if (height <= width)
					wieghtCount =Math.Round(height / 15);
				else
					wieghtCount =Math.Round(width / 15);

				wieghtCount = Math.Max(wieghtCount, 1);

				halfAniWidth = Math.Ceiling(aniWidth/2);
            
				xNoOfShape = Math.Round(width/wieghtCount);
            
				yNoOfShape = Math.Round(height/wieghtCount);
            
				// This is the estimated cell count. For 150×90 with side 6 it is 25 × 15 = 375.
				actHeight = Math.Round(xNoOfShape * yNoOfShape);
            
				tempTable= new Hashtable ();
            
				isNewLine=false;
				tempFrame = new StringBuilder ();
				jj = 0;
				// This is the number of cells drawn per frame minus one, because the pick loops
				// below run from 0 to rowValues inclusive. With 375 cells over 20 frames it is
				// ceil(18.75) = 19, so 20 cells are drawn per frame.
				rowValues = Convert.ToInt32(Math.Ceiling(actHeight/aniWidth));
            
				// These two hold the clip's left and top. They are used as the MovieClip position
				// and are subtracted from newLeft/newTop to give coordinates relative to the clip.
				newHeight=_left ;
				newWidth=_top;
				tempFrameStr=new StringBuilder();
            
				ShapeWH = 0;
				// Both bounds are inclusive, so 150×90 with side 6 gives 26 × 16 = 416 cells. Keys
				// start at 1, and jj is bumped once more after each column, so one key is skipped
				// between columns.
				while (ShapeWH <= width)
				{
					jj = jj+1;
				
					double shapeHT=0;
					while(shapeHT<=height)
					{
						tempTable.Add (jj,"\r\n\t<Rect pos=\"" + ShapeWH + "," + shapeHT + "\" size=\"" + wieghtCount  + "," + wieghtCount  + "\" />");
						tempFrameStr.Append("x : " + ShapeWH + " y : " + shapeHT + "\r\n");
					
						jj = jj +1;
					
						shapeHT = shapeHT+wieghtCount;
					}
				
					ShapeWH =ShapeWH+wieghtCount;
				}
				tempList= new ArrayList ();
			
				// This emits aniWidth + 1 frames, one per rectCount from 0 to aniWidth.
				for(rectCount = 0;rectCount <= aniWidth;rectCount++)
				{					
					isNewLine=false;
					MaskId++;

					// Only the first frame clears the depth and opens the MovieClip. The last
					// frame closes it.
					if (rectCount == 0)
					{						
						disolveMML.Append ("\r\n\t<Remove depth=\"" + depth + "\" />");
						disolveMML.Append ("\r\n<MovieClip depth=\"" + depth + "\" pos=\"" + newHeight + "," + newWidth + "\" >");
					}
				
				
					// In exit mode, each later frame that still has cells first emits a Remove
					// before it redraws the whole mask.
					if (isExit && rectCount != 0 && tempTable.Count > 0)
						disolveMML.Append("\r\n\t   <Remove/>");

					#region Mask (for Exit)

					if (isExit)
					{
						// isNewLine records whether this exit frame opened a frame element, so
						// that the closing tags below match.
						if (tempTable.Count > 0)
						{
							isNewLine=true;
							disolveMML.Append("\r\n\t<frame>");
							disolveMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
							disolveMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
						}
					}
					else
					{
						disolveMML.Append("\r\n\t<frame>");
						disolveMML.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
						disolveMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");

					}

					if (isExit)
					{
						if (tempTable.Count > 0)
						{
							// The exit mask starts as a full-size rectangle. The cells chosen in
							// earlier frames and in this frame are added to it after that.
							disolveMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString(0, CultureInfo.InvariantCulture) + "," + Convert.ToString(0,CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");

							#region Start,Repeat Values
							for (no = 0;no<=rowValues;no++)
							{
								if (tempTable.Count > 0)
								{
									// tempList holds the accumulated cell markup of the previous
									// exit frame. It is replayed here and moved into tempFrame, so
									// each exit frame repeats every cell chosen so far.
									if (no == 0 && tempList.Count > 0)
									{
										disolveMML.Append (tempList[no].ToString ());                                    
										tempFrame.Append (tempList[no].ToString ());
										tempList.RemoveAt(0);
									}
                                
									// Next(1, Count) returns a key from 1 to Count-1, or 1 when
									// Count is 1. Keys that were already removed miss, so a second
									// guess is taken from the next eleven keys.
									count = randomValue.Next (1, tempTable.Count);

									if (tempTable.Contains (count))
									{
										disolveMML.Append (tempTable[count].ToString ());                                    
										tempFrame.Append (tempTable[count].ToString ());
										tempTable.Remove (count);
									}
									else
									{
										// The search range here is count+1 to count+11.
										count  = randomValue.Next (count + 1, count+12);
									
										if (tempTable.Contains (count))
										{
											disolveMML.Append (tempTable[count].ToString ());                                    
											tempFrame.Append (tempTable[count].ToString ());
											tempTable.Remove (count);
										}
										else
										{
											try
											{
												// When both guesses miss, the first key the
												// enumeration yields is taken. The loop breaks right
												// after the removal, so it never advances past the
												// changed table.
												foreach(int keyValues in tempTable.Keys)
												{
													disolveMML.Append (tempTable[keyValues].ToString ());                                    
													tempFrame.Append (tempTable[keyValues].ToString ());
													tempTable.Remove (keyValues);
													break;
												}
											}
											catch(Exception exc)
											{
												xxxCounter = exc.ToString ();
											}
										}								
									}
								}
							
							}

							// The accumulated cells are carried to the next frame only while cells
							// remain. Once the table is empty, no further exit frame is drawn.
							if (tempTable.Count > 0)
							{
								tempList.Add (tempFrame.ToString ());
								tempFrame.Remove (0, tempFrame.Length);
							}
							#endregion
						}
					}
					else
					{
						#region Start,Repeat Values
						// In entrance mode, each frame's mask holds only the cells newly chosen in
						// that frame.
						for (noOfComes = 0; noOfComes<=rowValues;noOfComes++)
						{
							if (tempTable.Count > 0)
							{
								count  = randomValue.Next (1, tempTable.Count);

								if (tempTable.Contains (count))
								{
									disolveMML.Append (tempTable[count].ToString ());
									tempTable.Remove (count);
								}
								else
								{
									count  = randomValue.Next (count + 1, count+12);
                                
									if (tempTable.Contains (count))
									{
										disolveMML.Append (tempTable[count].ToString ());
										tempTable.Remove (count);
									}
									else
									{
										try
										{
											cc= 0;
											foreach(DictionaryEntry enumView in tempTable)
											{
												disolveMML.Append (enumView.Value.ToString());
												cc = int.Parse(enumView.Key.ToString ());
												break;
											}
											if (tempTable[cc] != null)
												tempTable.Remove (cc);
										}
										catch(Exception dd)
										{
											xxCounter =dd.ToString ();
										}
									}								
								}
							}
							else
							{
								// When no cells remain, a full-size rectangle is drawn at 0,0,
								// because newLeft - newHeight is zero. It is repeated once per
								// remaining pick.
								disolveMML.Append("\r\n\t<Rect pos=\"" + Convert.ToString(newLeft - newHeight, CultureInfo.InvariantCulture) + "," + Convert.ToString(newTop - newWidth, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");                        
							}
						}
						#endregion
					}
					if (isExit)
					{
						if (isNewLine)
						{
							disolveMML.Append("\r\n\t</Shape>");
							disolveMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString (CultureInfo.InvariantCulture) + "\" >");
							// The placed clip is centred at width/2, height/2 inside the
							// MovieClip, because the clip's left and top cancel out. The
							// placepoint is "center".
							disolveMML.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString (CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((newLeft + (width/2) - newHeight),CultureInfo.InvariantCulture) + "," + Convert.ToString((newTop + (height/2) - newWidth),CultureInfo.InvariantCulture) + "\" alpha=\"" + "100" + "\" />");
							disolveMML.Append("\r\n\t</Mask>");
						}
					}
					else
					{
						disolveMML.Append("\r\n\t</Shape>");
						disolveMML.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString (CultureInfo.InvariantCulture) + "\" >");
						disolveMML.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placePoint + "\" angle=\"" + angle.ToString (CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((newLeft + (width/2) - newHeight),CultureInfo.InvariantCulture) + "," + Convert.ToString((newTop + (height/2) - newWidth),CultureInfo.InvariantCulture) + "\" alpha=\"" + "100" + "\" />");
						disolveMML.Append("\r\n\t</Mask>");
					}
					#endregion Mask

					// On the last frame the script either keeps the clip playing or stops it. The
					// frame and MovieClip are then closed. An exit frame that opened nothing opens
					// a frame here so that the script has one to live in.
					if (rectCount == aniWidth)
					{
						if (isExit && !isNewLine)
							disolveMML.Append("\r\n\t<frame>");
						if (loop)                                
							disolveMML.Append("\r\n\t <script>this.play();</script>");
						else                            
							disolveMML.Append("\r\n\t <script>stop();</script>");

						disolveMML.Append("\r\n\t  </frame>");
						disolveMML.Append("\r\n</MovieClip>");
					
					}
					else
					{              
						if (isExit)
						{
							if (isNewLine)
								disolveMML.Append("\r\n\t</frame>");
						}
						else
							disolveMML.Append("\r\n\t</frame>");
					}
				}

				// The whole MovieClip is added to the startFrame entry or appended to text already
				// there, such as the sound effect.
				if (objectMomentFrame[startFrame] == null)        
					objectMomentFrame.Add (startFrame, disolveMML.ToString ());
				else
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame].ToString () + disolveMML.ToString ();           

				disolveMML.Remove (0, disolveMML.Length);
			
				// Without looping, the clip is replaced at endFrame by a plain placement at its
				// centre in absolute coordinates. Its alpha is 0 after an exit and 100 after an
				// entrance. With looping, an empty string is added instead.
				if (!loop)
				{
					if (isExit)
					{
						disolveMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />");
						disolveMML.Append("\r\n\t   <Place id=\"" + newClipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(newLeft + (width/2),CultureInfo.InvariantCulture) + "," + Convert.ToString(newTop + (height/2),CultureInfo.InvariantCulture) + "\" alpha=\"" + "0" + "\" />");
					}
					else
					{
						disolveMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />");
						disolveMML.Append("\r\n\t   <Place id=\"" + newClipId + "\" placepoint=\"" + placePoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(newLeft + (width/2),CultureInfo.InvariantCulture) + "," + Convert.ToString(newTop + (height/2),CultureInfo.InvariantCulture) + "\" alpha=\"" + "100" + "\" />");
					}
				}

				if (objectMomentFrame[endFrame] == null)        
					objectMomentFrame.Add (endFrame, disolveMML.ToString ());
				else
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame].ToString () + disolveMML.ToString ();

				disolveMML.Remove (0, disolveMML.Length);
				disolveMML = null;
			}
			catch (Exception ex)
			{		
				// The stack trace and message are logged under a fixed code only when a logger
				// object exists.
				if (exceptionObj != null)
                {
                    exceptionObj.Description   = ex.StackTrace + ", " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForDissolveEffect_EC 005", true);
                    ex = null;
                }	
			}
		}
		#endregion Dissolve
		


	}

	
}
