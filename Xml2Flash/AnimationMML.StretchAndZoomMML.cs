/*
 * Builds per-frame MML markup for stretch and zoom effects on one placed clip and stores it in
 * objectMomentFrame, keyed by frame number, appending to any text already held at a key. Both
 * methods read the clip's id, angle, position and size from clipPos, pick a start point and a
 * per-frame step, then loop once per frame. In a normal animation each frame gets a Remove/Place
 * pair written to the table. In a sub-animation they instead fill the shared scaleSub or sizeSub
 * and posXSub/posYSub lists, and set isExitSub, exitFrameSub and placepointSub for later use. Any
 * exception is caught and, when exceptionObj is set, logged instead of rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Globalization;
using WelteVan.APException;


namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		// Methods
		private void StretchMML(int startFrame, int endFrame, string placepoint, int depth, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text, bool subAnimOnSmeObj)
		{
			// StretchMML grows or shrinks the clip along one axis from an anchor chosen by
			// placepoint. It writes the scale as "x,y", where the local named size holds the x
			// component and the one named Alpha holds the y component.
			double Left = 0;
			double Top = 0;
			double Xpos = 0;
			double Ypos = 0;
			double Width = 0;
			double Height = 0;
			double hPart;
			double widthPart;
			double size;
			double Alpha;
			double angle = 0;
			int i;
			StringBuilder clipMML;
			try
			{
				// The sound effect is stored at startFrame before any frame markup, so it comes
				// ahead of the first Place at that key. The non-generic SortedList indexer returns
				// null for a missing key, and Add is reached only when the key is absent, so it
				// cannot hit a duplicate.
				if (objectMomentFrame[startFrame] != null)
				{
					if (attributeValue["soundeffect"] != null)
					{
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
					}
				}
				else if (attributeValue["soundeffect"] != null)
				{
					objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
				}
				
				string newClip = "";
				
				// newclipid overrides the clip's own id. Without either key, ToString on null
				// throws, and the outer catch ends the method after the sound has been stored.
				if (attributeValue["newclipid"] != null)
				{
					newClip = attributeValue["newclipid"].ToString();
				}
				else
				{
					newClip = clipPos["clipid"].ToString();
				}
				
				string Rotate;
				if (clipPos["angle"] != null)
				{
					Rotate = clipPos["angle"].ToString();
					// Any minus sign makes the text split on '-' and the second piece is negated,
					// so "-30" becomes ["", "30"] and gives -30. Unsigned angles are parsed with
					// the current culture's format, while the position values below use the
					// invariant one.
					if (Rotate.LastIndexOf("-") != -1)
					{
						string[] angleParts = Rotate.Split(new char[] {'-'});
						angle = -System.Convert.ToDouble(angleParts[1]);
					}
					else
					{
						angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.CurrentInfo);
					}
				}
				
				if (clipPos["left"] != null)
				{
					Left = double.Parse(clipPos["left"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				if (clipPos["top"] != null)
				{
					Top = double.Parse(clipPos["top"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				if (clipPos["width"] != null)
				{
					Width = double.Parse(clipPos["width"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				if (clipPos["height"] != null)
				{
					Height = double.Parse(clipPos["height"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				// bool.Parse accepts only "True" or "False" in any case. Other text throws and
				// stops the method through the outer catch.
				bool exit = false;
				if (attributeValue["isexit"] != null)
				{
					if (bool.Parse(attributeValue["isexit"].ToString()))
					{
						exit = true;
					}
				}
				
				// Find Frame count for current animation
				int frameCount = endFrame - startFrame;
				// For example, startFrame 10 and endFrame 14 give 4 frames and a step of 0.25.
				// Equal frames give 1d/0, which is PositiveInfinity in double arithmetic rather
				// than an exception, so the infinity check is what turns that case into a single
				// frame. A negative count gives a negative step, and the loop below then runs zero
				// times.
				double changingPart;
				try
				{
					changingPart = 1d / frameCount;
					if ((changingPart == double.PositiveInfinity) | (changingPart == double.NegativeInfinity))
					{
						frameCount = 1;
						changingPart = 1d / frameCount;
					}
				}
				catch
				{
					frameCount = 1;
					changingPart = 1d / frameCount;
				}
				
				// Each placement sets the starting x/y scale and which axis moves. A placement not
				// matched below keeps both steps at 0 and Xpos/Ypos at 0, and leaves placepoint as
				// passed.
				widthPart = 0;
				hPart = 0;
				size = 0;
				Alpha = 0;
				
				string placement = placepoint;
				
				if (placement != "left")
				{
					if (placement != "top")
					{
						if (placement != "bottom")
						{
							if (placement != "right")
							{
								if (placement == "center")
								{
									// The centre anchor widens from 0 to 1 on entry and narrows
									// from 1 to 0 on exit, with the height scale fixed at 1.
									if (exit)
									{
										size = 1;
										Alpha = 1;
										widthPart = -changingPart;
									}
									else
									{
										size = 0;
										Alpha = 1;
										widthPart = changingPart;
									}
									hPart = 0;
									if (text)
									{
										// Text boxes lose adjWidth from their width. Height is
										// trimmed only when unrotated, so a rotated text box keeps
										// its full height for the centre point.
										Width = Width - this.adjWidth;
									}
									if (angle == 0)
									{
										if (text)
										{
											Height = Height - this.adjHeight;
										}
									}
									Xpos = Left + (Width / 2);
									Ypos = Top + (Height / 2);
									placepoint = "center";
								}
							}
							else
							{
								// This branch handles "right": the anchor is the right edge, and
								// text is moved 3.5 down as in the left and top branches.
								if (exit)
								{
									size = 1;
									Alpha = 1;
									widthPart = -changingPart;
								}
								else
								{
									size = 0;
									Alpha = 1;
									widthPart = changingPart;
								}
								hPart = 0;
								if (text)
								{
									Width = Width - this.adjWidth;
								}
								Xpos = Left + Width;
								if (text)
								{
									Ypos = Top + 3.5;
								}
								else
								{
									Ypos = Top;
								}
								placepoint = "right";
							}
						}
						else
						{
							// "bottom" anchors at the bottom-left corner and stretches the y scale
							// (the Alpha local). Entry starts at y 0 and exit at y 1.
							Xpos = Left;
							Ypos = Top + Height;
							placepoint = "left,bottom";
							if (exit)
							{
								size = 1;
								Alpha = 1;
								hPart = -changingPart;
							}
							else
							{
								size = 1;
								Alpha = 0;
								hPart = changingPart;
							}
							widthPart = 0;
						}
					}
					else
					{
						// "top" anchors at the top-left only when unrotated. A rotated clip is
						// anchored at its centre instead, so the rotation pivot matches the
						// anchor.
						if (angle == 0)
						{
							Xpos = Left;
							if (text)
							{
								Ypos = Top + 3.5;
							}
							else
							{
								Ypos = Top;
							}
							placepoint = "top";
						}
						else
						{
							Xpos = Left + (Width / 2);
							Ypos = Top + (Height / 2);
							placepoint = "center";
						}
						if (exit)
						{
							size = 1;
							Alpha = 1;
							hPart = -changingPart;
						}
						else
						{
							size = 1;
							Alpha = 0;
							hPart = changingPart;
						}
						widthPart = 0;
					}
				}
				else
				{
					// "left" anchors at the top-left and stretches the x scale.
					Xpos = Left;
					if (text)
					{
						Ypos = Top + 3.5;
					}
					else
					{
						Ypos = Top;
					}
					placepoint = "left";
					if (exit)
					{
						size = 1;
						Alpha = 1;
						widthPart = -changingPart;
					}
					else
					{
						size = 0;
						Alpha = 1;
						widthPart = changingPart;
					}
					hPart = 0;
				}
				
				// Records the anchor actually used for the sub-animation. CreateZoomMML later
				// forces this back to "center".
				this.placepointSub = placepoint;
				
				if (subAnimation)
				{
					// Positions are reseeded only while each list holds at most one point, so a
					// longer path already gathered is kept. scaleSub is cleared so it holds only
					// this effect's frames.
					if ((this.posXSub.Count <= 1) & (this.posYSub.Count <= 1))
					{
						this.posXSub.Clear();
						this.posYSub.Clear();
						this.posXSub.Add(Xpos);
						this.posYSub.Add(Ypos);
					}
					if (this.scaleSub.Count > 0)
					{
						this.scaleSub.Clear();
					}
				}
				
				clipMML = new StringBuilder();
			
				// Steps are added before each value is used, so the first frame is already one
				// step in. A 4-frame left entry yields x scales 0.25, 0.5, 0.75 and 1, and an exit
				// yields 0.75 down to 0.
				for (i = 1; i <= frameCount; i++)
				{
					if (subAnimation == false)
					{
						// Each frame removes whatever is at depth and places the clip again,
						// replacing the previous frame's clip.
						clipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newClip + "\" pos=\"" + Xpos.ToString(CultureInfo.InvariantCulture) + "," + Ypos.ToString(CultureInfo.InvariantCulture) + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
					}
					
					if (subAnimation)
					{
						// To modify other values from first frame
						if (i == 1)
						{
							// isExitSub is only ever switched on here, never cleared. exitFrameSub
							// keeps the smallest nonzero end frame seen.
							if (this.isExitSub == false)
							{
								this.isExitSub = exit;
							}
							
							if ((this.exitFrameSub == 0) | (this.exitFrameSub > endFrame))
							{
								this.exitFrameSub = endFrame;
							}
						}
						// Applies the same stepping as the normal path and stores the pair as
						// "x,y".
						this.scaleSub.Add((size = size + widthPart) + "," + (Alpha = Alpha + hPart));
					}
					
					if (subAnimation == false)
					{
						// Alpha is fixed at 100, so the effect is carried by the scale alone.
						clipMML.Append("alpha=\"" + System.Convert.ToString(100, CultureInfo.InvariantCulture) + "\" scale=\"" + System.Convert.ToString(size = size + widthPart, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(Alpha = Alpha + hPart, CultureInfo.InvariantCulture) + "\" />");
					
						// Frame i goes under the key original startFrame + i - 1, because
						// startFrame is advanced after each write. The buffer is then emptied for
						// the next frame.
						if (objectMomentFrame[startFrame] != null)
						{
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + clipMML.ToString();
						}
						else
						{
							objectMomentFrame.Add(startFrame, clipMML.ToString());
						}
						
						startFrame++;
						clipMML.Remove(0, clipMML.Length);
					}
				}
			}
			catch (Exception exp)
			{
			    // Only stack trace and message are logged, and the method returns with whatever
			    // frames were already stored.
			    if (exceptionObj != null)
			    {	
			    	exceptionObj.Description = exp.StackTrace + ", " + exp.Message.ToString();
			    	exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_stretchMML_EC ", true);
			    	exp = null;
			    }
			}
			finally
			{
			}
		}
		
		/// <summary>
		/// Zooms the clip about its centre from a start to an end size percentage chosen by
		/// effectType, over endFrame - startFrame frames. Loop wraps every frame in one nested
		/// MovieClip stored under startFrame, while otherwise each frame gets its own key.
		/// FadedZoom ramps alpha alongside the size. The clipMML argument is replaced by a new
		/// builder, so nothing is written to the caller's builder.
		/// </summary>
		private void CreateZoomMML(int startFrame, int endFrame, int depth, string effectType, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool FadedZoom)
		{
			// The name-to-case table is built on first use and kept in Lookups.GlobalTableFour for
			// later calls. An unknown name finds no entry, so the size stays 0 to 0 with no
			// movement.
			if(Lookups.GlobalTableFour == null)
			{
				Hashtable effects = new Hashtable(24, 0.5f);
				effects.Add("zoomin", 0);
				effects.Add("zoominexit", 1);
				effects.Add("zoomout", 2);
				effects.Add("zoomoutexit", 3);
				effects.Add("zoominslightly", 4);
				effects.Add("zoominslightlyexit", 5);
				effects.Add("zoomoutslightly", 6);
				effects.Add("zoomoutslightlyexit", 7);
				effects.Add("zoomincenter", 8);
				effects.Add("zoomoutcenter", 9);
				effects.Add("zoominbottom", 10);
				effects.Add("zoomoutbottom", 11);
				Lookups.GlobalTableFour = effects;
			}
			
			double Xpos = 0;
			double Ypos = 0;
			double Width = 0;
			double Height = 0;
			double tempXpos = 0;
			double tempYpos = 0;
			double angle = 0;
			double fromSize = 0;
			double toSize = 0;
			double totalSize = 0;
			double visiblePart;
			double hCenterPart = 0;
			double wCenterPart = 0;
			// Alpha starts at 100 and, in the non-faded path, drops to 0 only on an exit's last
			// frame.
			double Alpha = 100;
			bool centerZoom = false;
			bool exit = false;
			bool Loop = false;
			int frameCount;
		
			try
			{        
				if (objectMomentFrame[startFrame] != null)
				{
					if (attributeValue["soundeffect"] != null)
					{
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
					}
				}
				else if (attributeValue["soundeffect"] != null)
				{
					objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
				}
				
				string newClip = "";
			
				if (attributeValue["newclipid"] != null)
				{
					newClip = attributeValue["newclipid"].ToString();
				}
				else
				{
					newClip = clipPos["clipid"].ToString();
				}
				
				if (clipPos["angle"] != null)
				{
					string dummy = clipPos["angle"].ToString();
					if (dummy.LastIndexOf("-") != -1)
					{
						string[] angleParts = dummy.Split(new char[] {'-'});
						angle = -System.Convert.ToDouble(angleParts[1]);
					}
					else
					{
						angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.CurrentInfo);
					}
				}
				
				if (clipPos["left"] != null)
				{
					Xpos = double.Parse(clipPos["left"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				if (clipPos["top"] != null)
				{
					Ypos = double.Parse(clipPos["top"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				if (clipPos["width"] != null)
				{
					Width = double.Parse(clipPos["width"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				if (clipPos["height"] != null)
				{
					Height = double.Parse(clipPos["height"].ToString(), NumberStyles.Integer | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
				}
				
				// Whether Zoom is looping or not
				if (attributeValue["loop"] != null)
				{
					string strLoop = attributeValue["loop"].ToString();
					// Looping is turned on only by "T" in either case. Any other value, or a
					// missing key, leaves it off.
					if (string.Compare(strLoop, "T", true) == 0)
					{
						Loop = true;
					}
					else
					{
						Loop = false;
					}
				}
				
				// Default is Center always
				if (string.Compare(placepointSub, "center", true) != 0)
				{
					placepointSub = "center";
				}
				
				// StartX & StartY
				Xpos = Xpos + (Width / 2);
				Ypos = Ypos + (Height / 2);
				
				// Same seeding rule as in StretchMML, but using the clip's centre.
				if ((posXSub.Count <= 1) & (posYSub.Count <= 1))
				{
					this.posXSub.Clear();
					this.posYSub.Clear();
					this.posXSub.Add(Xpos);
					this.posYSub.Add(Ypos);
				}
			
				// The name is lower-cased and trimmed, so " ZoomIn" still matches "zoomin".
				string effect = effectType.ToLower().Trim();
			
				object effectIndex = effect;
				
				if (effectIndex != null)
				{
					effectIndex = Lookups.GlobalTableFour[effectIndex];
					if (effectIndex != null)
					{
						switch((int) effectIndex)
						{
							case 0: // zoomin
								
								// From 0 percent
								fromSize = 0;
								// To 100 percent
								toSize = 100;
								// Step
								totalSize = toSize - fromSize;
								break;
							case 1: // zoominexit
								
								// From 100 percent
								fromSize = 100;
								// To 400 percent
								toSize = 400;
								// Step
								totalSize = toSize - fromSize;
								exit = true;
								break;
							case 2: // zoomout
								
								// From 400 percent
								fromSize = 400;
								// To 100 percent
								toSize = 100;
								// Steps
								totalSize = toSize - fromSize;
								break;
							case 3: // zoomoutexit
								
								// From 100 percent
								fromSize = 100;
								// To 0 percent
								toSize = 0;
								// Step
								totalSize = toSize - fromSize;
								exit = true;
								break;
							case 4: // zoominslightly
								
								// From 70 percent
								fromSize = 70;
								// To 100 percent
								toSize = 100;
								// Step
								totalSize = toSize - fromSize;
								break;
							case 5: // zoominslightlyexit
								
								// From 100 percent
								fromSize = 100;
								// To 130 percent
								toSize = 130;
								// Step
								totalSize = toSize - fromSize;
								exit = true;
								break;
							case 6: // zoomoutslightly
								
								// From 130 percent
								fromSize = 130;
								// To 100 percent
								toSize = 100;
								// Step
								totalSize = toSize - fromSize;
								break;
							case 7: // zoomoutslightlyexit
								
								// From 100 percent
								fromSize = 100;
								// To 70 percent
								toSize = 70;
								// Step
								totalSize = toSize - fromSize;
								exit = true;
								break;
							case 8: // zoomincenter
								
								// From 0 percent
								fromSize = 0;
								// To 100 percent
								toSize = 100;
								// Step
								totalSize = toSize - fromSize;
								// This case moves the clip from the slide centre to its own centre
								// while growing. For slideWidth 720, a clip centre x of 100 and 4
								// frames, the start is 360, the step is (100-360)/4 = -65, and x
								// goes 295, 230, 165, 100.
								centerZoom = true;
							
								tempXpos = Xpos;
								tempYpos = Ypos;
								Xpos = slideWidth / 2;
								Ypos = slideHeight / 2;
								centerZoom = true;
								break;
							case 9: // zoomoutcenter
								
								// From 100 percent
								fromSize = 100;
								// To 0 percent
								toSize = 0;
							
								// Step
								totalSize = toSize - fromSize;
							
								// This case runs the other way: it moves from the clip's centre
								// toward the slide centre while shrinking to 0.
								tempXpos = slideWidth / 2;
								tempYpos = slideHeight / 2;
							
								centerZoom = true;
								centerZoom = true;
								exit = true;
								break;
							case 10: // zoominbottom
								
								// From 100 percent
								fromSize = 100;
								// To 600 percent
								toSize = 600;
							
								// Step
								totalSize = toSize - fromSize;
							
								// The target is below the slide's bottom edge by the clip's
								// height, so the clip drops off the slide while growing to 600%.
								tempYpos = slideHeight + Height;
							
								tempXpos = Xpos;
							
								centerZoom = true;
								exit = true;
								break;
							case 11: // zoomoutbottom
								
								// From 600 percent
								fromSize = 600;
								// To 100 percent
								toSize = 100;
							
								// Step
								totalSize = toSize - fromSize;
							
								// This case starts below the slide and rises to the clip's centre
								// while shrinking from 600% to 100%.
								tempYpos = Ypos;
								tempXpos = Xpos;
								Ypos = slideHeight + Height;
							
								centerZoom = true;
								break; 
							}
						
					}
					
				}
			
				// With FadedZoom, 4 frames give an alpha step of 25. Equal frames become one frame
				// so the whole change happens at once.
				frameCount  = endFrame - startFrame;
			
				// Percentage for increase in alpha
				visiblePart = 0;
			
				if (FadedZoom)
				{
					if (frameCount != 0)
					{
						visiblePart = 100d / frameCount;
					}
					else
					{
						frameCount = 1;
						visiblePart = 100d / frameCount;
					}
				}
			
				try
				{
					if (frameCount != 0)
					{
						// totalSize becomes the per-frame step. zoomin over 4 frames steps 25,
						// giving sizes 25, 50, 75 and 100. Because the arithmetic is double,
						// dividing by zero would not throw, so the zero branch, not the catch,
						// handles equal frames.
						totalSize = totalSize / frameCount;
						if (centerZoom)
						{
							wCenterPart = tempXpos - Xpos;
							hCenterPart = tempYpos - Ypos;
							wCenterPart = wCenterPart / frameCount;
							hCenterPart = hCenterPart / frameCount;
						}
					}
					else
					{
						frameCount = 1;
						totalSize = totalSize / frameCount;
						if (centerZoom)
						{
							wCenterPart = tempXpos - Xpos;
							hCenterPart = tempYpos - Ypos;
							wCenterPart = wCenterPart / frameCount;
							hCenterPart = hCenterPart / frameCount;
						}
					}
				}
				catch
				{
					frameCount = 1;
					totalSize = totalSize / frameCount;
					if (centerZoom)
					{
						wCenterPart /= frameCount;
						hCenterPart /= frameCount;
					}
				}
				
				clipMML = new StringBuilder();
				
				if (subAnimation)
				{
					if (Loop)
					{
						loopSub = true;
					}
					
					// Centre zooms clear the path because the loop appends one position per frame.
					// Other zooms add the start centre only when no path exists yet.
					if (centerZoom)
					{
						this.posXSub.Clear();
						this.posYSub.Clear();
					}
					else if (((this.posXSub.Count) == 0) & (centerZoom == false))
					{
						this.posXSub.Add(Xpos);
						this.posYSub.Add(Ypos);
					}
					
					if (this.sizeSub.Count > 0)
					{
						this.sizeSub.Clear();
					}
				}
				
				// In loop mode every frame becomes a frame of one MovieClip at depth, and the last
				// frame's script restarts it. The whole clip is stored once under startFrame.
				if (Loop)
				{
					int i;
					// if frameCount for zoom is 1, for-loop should run only once
					for (i = 1; i <= frameCount; i++)
					{
						
						if (subAnimation == false)
						{
							if (i == 1)
							{
								clipMML.Append("\r\n <Remove depth=\"" + depth + "\"/>");
								clipMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
							}
							
							clipMML.Append("\r\n <frame>");
							
							// Frames after the first begin with an empty Remove, clearing the
							// previous frame's content inside the MovieClip.
							if (i != 1)
							{
								clipMML.Append("\r\n <Remove/>");
							}
							
							clipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newClip + "\" pos=\"" + System.Convert.ToString(Xpos + (wCenterPart * i), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(Ypos + (hCenterPart * i), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
						}
						
						if (subAnimation)
						{
							// To modify other values from first frame
							if (i == 1)
							{
								if (this.isExitSub == false)
								{
									this.isExitSub = exit;
								}
								
								if ((this.exitFrameSub == 0) | (this.exitFrameSub > endFrame))
								{
									this.exitFrameSub = endFrame;
								}
							}
							// for sub-animations, pos are added > scale values should have same frame size as pos
							// frame pos are pos + totalSize*currentframe
							this.sizeSub.Add(fromSize + (totalSize * i));
							
							if (centerZoom)
							{
								this.posXSub.Add(Xpos + (wCenterPart * i));
								this.posYSub.Add(Ypos + (hCenterPart * i));
							}
						}
						
						if (subAnimation == false)
						{
						    // For Exit
							if (exit & (i == frameCount))
							{
								// Without fading, an exit stays fully visible and disappears only
								// on its final frame.
								Alpha = 0;
							}
							
							if (FadedZoom)
							{
								if (exit)
								{
									// A faded exit falls to 0 alpha on the last frame, while an
									// entry reaches 100.
									clipMML.Append("alpha=\"" + System.Convert.ToString((100 - (visiblePart * i)), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(fromSize + (totalSize * i), CultureInfo.InvariantCulture) + "%\" />");
								}
								else
								{
									clipMML.Append("alpha=\"" + System.Convert.ToString((visiblePart * i), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(fromSize + (totalSize * i), CultureInfo.InvariantCulture) + "%\" />");
								}
							}
							else
							{
								clipMML.Append("alpha=\"" + System.Convert.ToString(Alpha, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(fromSize + (totalSize * i), CultureInfo.InvariantCulture) + "%\" />");
							}
							
							if (i == frameCount)
							{
								clipMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							}
							else
							{
								clipMML.Append("\r\n </frame>");
							}
						}
					}
					
					// The MovieClip text is stored once after all frames have been built, and the
					// builder is then dropped.
					if ((subAnimation == false))
					{
						if (objectMomentFrame[startFrame] != null)
						{
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + clipMML.ToString();
						}
						else
						{
							objectMomentFrame.Add(startFrame, clipMML.ToString());
						}
						
						clipMML.Remove(0, clipMML.Length);
						
						if (clipMML != null)
						{
							clipMML = null;
						}
					}
				}
				else
				{
					int i2;
					// The non-loop path stores each frame under its own key, advancing startFrame
					// just as StretchMML does.
					for (i2 = 1; i2 <= frameCount; i2++)
					{
						if (subAnimation == false)
						{
							clipMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newClip + "\" pos=\"" + System.Convert.ToString(Xpos + (wCenterPart * i2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(Ypos + (hCenterPart * i2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" depth=\"" + depth + "\" ");
						}
						
						if (subAnimation)
						{
							// To modify other values from first frame
							if (i2 == 1)
							{
								if (this.isExitSub == false)
								{
									this.isExitSub = exit;
								}
								
								if ((this.exitFrameSub == 0) | (this.exitFrameSub > endFrame))
								{
									this.exitFrameSub = endFrame;
								}
							}
							// for sub-animations, pos are added > scale values should have same frame size as pos
							// frame pos are pos + totalSize*currentframe
							this.sizeSub.Add(fromSize + (totalSize * i2));
							
							if (centerZoom)
							{
								this.posXSub.Add(Xpos + (wCenterPart * i2));
								this.posYSub.Add(Ypos + (hCenterPart * i2));
							}
						}
						
						if (subAnimation == false)
						{
							if (exit & (i2 == frameCount))
							{
								Alpha = 0;
							}
							
							if (FadedZoom)
							{
								if (exit)
								{
									clipMML.Append("alpha=\"" + System.Convert.ToString((100 - (visiblePart * i2)), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(fromSize + (totalSize * i2), CultureInfo.InvariantCulture) + "%\" />");
								}
								else
								{
									clipMML.Append("alpha=\"" + System.Convert.ToString((visiblePart * i2), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(fromSize + (totalSize * i2), CultureInfo.InvariantCulture) + "%\" />");
								}
							}
							else
							{
								clipMML.Append("alpha=\"" + System.Convert.ToString(Alpha, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(fromSize + (totalSize * i2), CultureInfo.InvariantCulture) + "%\" />");
							}
							
							if (objectMomentFrame[startFrame] != null)
							{
								objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + clipMML.ToString();
							}
							else
							{
								objectMomentFrame.Add(startFrame, clipMML.ToString());
							}
							
							startFrame++;
							clipMML.Remove(0, clipMML.Length);
						}
					}
				}
				
			}
			catch (Exception exp)
			{
				
			    // Logging matches StretchMML, and frames already stored are kept.
			    if (exceptionObj != null)
			    {	
			    	exceptionObj.Description = exp.StackTrace + ", " + exp.Message.ToString();
			    	exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_compressMML_EC 005", true);
			    	exp = null;
			    }
			}
			finally
			{
			}
		}
	}
}
