/*
 * Turns the per-step value lists posXSub, posYSub, scaleSub, alphaSub, angleSub and sizeSub held
 * on the class into MML markup that redraws one sub-object at a given depth. The markup is stored
 * in objectMomentFrame, keyed by timeline frame. CreateSubAnimation first picks one list to drive
 * the walk, deriving how many list entries go into each frame (skip) and the last index to emit.
 * Each emitted entry is a Remove followed by a Place tag whose pos, scale, alpha, angle and size
 * come from the same index in every list, holding at the last entry once a list runs out. With
 * loopSub set the entries are wrapped in one MovieClip stored under startFrame; otherwise they are
 * written directly, moving to the next timeline frame after every skip entries.
 */
using System;
using System.Collections;
using System.Text;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		/// <summary>
		/// create animation of a subobject
		/// </summary>
		/// <param name="startFrame">mement startFrame</param>
		/// <param name="endFrame">mement endFrame</param>
		/// <param name="depth">depth of object</param>
		/// <param name="attributeValue">hashtable contains is of depth attribute</param>
		/// <param name="positionValue">hashtable contains position attributeOfclerp</param>
		/// <param name="objectMomentFrame">reference to a sortedlist object to hold the tween instance of animation</param>
		internal void CreateSubAnimation(int startFrame, int endFrame, int depth, Hashtable attributeValue, Hashtable positionValue, SortedList objectMomentFrame)
		{
			try
			{
				// Number of animation frames the walk spreads over; when endFrame is not greater
				// than startFrame the frame loops below run zero times and no Place tags are
				// emitted.
				int noOfFrames = endFrame - startFrame;

				int traverseNoOfFrames = 0;
				
				// How many list entries are emitted per frame, derived below from the driving
				// list's count divided by noOfFrames.
				double skip = 0;
				// Index of the last list entry to emit; it stays 0 when no list has more than one
				// entry.
				double dSubTrverseLength = 0;
				
				// Each flag holds when posXSub has at least as many entries as one of the other
				// lists; only when all four hold does posXSub drive the walk.
				bool isPos = false;
				bool isAngle = false;
				bool isScale = false;
				bool isAlpha = false;

				string objectId;

				StringBuilder mml = null;

				// In the looping branch, tells whether the next entry must open a new frame tag
				// first.
				bool isNewFrame = true;

				objectId = "";

				// A newclipid in attributeValue wins over the clipid in positionValue for the
				// Place id.
				if ((attributeValue["newclipid"] != null))
					objectId = attributeValue["newclipid"].ToString() ;
				else
					objectId = (positionValue["clipid"]).ToString() ;

				mml = new StringBuilder();
			
				// setting the tween angles and placepoint of sub objects
				if(posXSub.Count > 1)
				{
					if(posXSub.Count >= angleSub.Count)
						isPos = true;
					if(posXSub.Count >= scaleSub.Count)
						isAngle = true;
					if(posXSub.Count >= sizeSub.Count)
						isScale = true;
					if(posXSub.Count >= alphaSub.Count)
						isAlpha = true;

					if(isAlpha == true && isPos != false && isAngle != false && isScale != false)
					{
						// Math.Round rounds halves to even, so 10 entries over 4 frames gives 2.5,
						// rounded to skip = 2, with dSubTrverseLength = 9; a zero frame count is
						// divided as 1.
						skip = System.Math.Round(System.Convert.ToDouble(posXSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
						dSubTrverseLength = posXSub.Count - 1;
					}
					else
					{
						// When posXSub is shorter than some other list, the first of angleSub,
						// scaleSub, sizeSub and alphaSub with more than one entry drives the walk,
						// in that order, whether or not it is the longest.
						if(angleSub.Count > 1)
						{
							skip = System.Math.Round(System.Convert.ToDouble(angleSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
							dSubTrverseLength = angleSub.Count - 1;
						}
						else if(scaleSub.Count > 1)
						{
							skip = System.Math.Round(System.Convert.ToDouble(scaleSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
							dSubTrverseLength = scaleSub.Count - 1;
						}
						else if(sizeSub.Count > 1)
						{
							skip = System.Math.Round(System.Convert.ToDouble(sizeSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
							dSubTrverseLength = sizeSub.Count - 1;
						}
						else if(alphaSub.Count > 1)
						{
							skip = System.Math.Round(System.Convert.ToDouble(alphaSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
							dSubTrverseLength = alphaSub.Count - 1;
						}
					}
				}
				else if(angleSub.Count > 1)
				{
					// Same order of choice when posXSub has at most one entry; if no list has more
					// than one entry, skip and dSubTrverseLength stay 0 and the inner loops never
					// run.
					skip = System.Math.Round(System.Convert.ToDouble(angleSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
					dSubTrverseLength = angleSub.Count - 1;
				}
				else if(scaleSub.Count > 1)
				{
					skip = System.Math.Round(System.Convert.ToDouble(scaleSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
					dSubTrverseLength = scaleSub.Count - 1;
				}
				else if(sizeSub.Count > 1)
				{
					skip = System.Math.Round(System.Convert.ToDouble(sizeSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
					dSubTrverseLength = sizeSub.Count - 1;
				}
				else if(alphaSub.Count > 1)
				{
					skip = System.Math.Round(System.Convert.ToDouble(alphaSub.Count) / (noOfFrames == 0 ? 1:noOfFrames));
					dSubTrverseLength = alphaSub.Count - 1;
				}
				// More entries than frames can round down to 0, for example 3 entries over 10
				// frames gives 0.3, so skip is raised to one entry per frame; with
				// dSubTrverseLength at 0 skip is left as is.
				if(skip < 1 && dSubTrverseLength > 0)
					skip = 1;

				// Looping branch: the whole run is built as one MovieClip in mml and stored once
				// under startFrame after the loops.
				if(loopSub)
				{
					for(int frame = 1;frame <= noOfFrames; frame++)
					{
						// Emits up to skip entries for this frame; traverseNoOfFrames counts
						// entries across all frames, not frames.
						for(int tweenPerFrame = 1;tweenPerFrame <= skip;tweenPerFrame++)
						{	
							if(traverseNoOfFrames <= dSubTrverseLength)
							{
								// The first entry clears the depth and opens the MovieClip that
								// hosts all the frames.
								if(traverseNoOfFrames == 0)
								{
									mml.Append("\r\n <Remove depth=\""+depth.ToString()+"\"/>");
									mml.Append("\r\n <MovieClip depth=\""+depth.ToString()+"\" >");
								}
							
								if(isNewFrame)
								{
									mml.Append("\r\n <frame>");
									isNewFrame = false;
								}

								// Every entry after the first is preceded by a bare Remove tag.
								if(traverseNoOfFrames != 0)
								{
									mml.Append("\r\n <Remove/>");
								}

								// normal flow
								mml.Append("\r\n\t <Remove depth=\""+depth.ToString()+"\" />");

								// spinCenter emits the same placepoint as center; the two differ
								// only in how pos is computed below.
								if (String.Compare(placepointSub, "center", true) == 0)
									mml.Append ("\r\n\t <Place id=\""+objectId+"\" placepoint=\"center\" ");
								else if (String.Compare(placepointSub, "spinCenter", true) == 0)
									mml.Append ("\r\n\t <Place id=\""+objectId+"\" placepoint=\"center\" ");//place point = center
								else
									mml.Append("\r\n\t <Place id=\""+objectId+"\" placepoint=\"left\" ");

								// traverse the values of all the subobjects
								if(posXSub.Count - 1 > traverseNoOfFrames)
								{ 
									// Index by traverseNoOfFrames while it is below the last
									// index, otherwise hold at the last entry; posYSub is read at
									// the same index, so it needs at least as many entries as
									// posXSub, and both need at least one since an empty posXSub
									// makes the index -1.
									if (String.Compare(placepointSub, "center", true) == 0)
									{
										mml.Append("pos = \""+Convert.ToDouble(posXSub[traverseNoOfFrames])+","+Convert.ToDouble(posYSub[traverseNoOfFrames])+"\" ");
									}
									else if (String.Compare(placepointSub, "spinCenter", true) == 0)
									{
										// spinCenter shifts the point by half the width and height
										// taken from positionValue, e.g. x 100 with width 40 is
										// placed at 120.
										mml.Append("pos = \""+(Convert.ToDouble(posXSub[traverseNoOfFrames]) + (Convert.ToDouble(positionValue["width"]) / 2))
											+","+(Convert.ToDouble(posYSub[traverseNoOfFrames]) + (Convert.ToDouble(positionValue["height"])/ 2))+"\" ");//place point = center
									}
									else
									{
										mml.Append("pos = \""+Convert.ToDouble(posXSub[traverseNoOfFrames])+","+Convert.ToDouble(posYSub[traverseNoOfFrames])+"\" ");
									}
								}	
								else
								{
									if (String.Compare(placepointSub, "center", true) == 0)
									{
										mml.Append("pos = \""+Convert.ToDouble(posXSub[posXSub.Count-1])+","+Convert.ToDouble(posYSub[posXSub.Count-1])+"\" ");
									}
									else if (String.Compare(placepointSub, "spinCenter", true) == 0)
									{
										mml.Append("pos = \""+(Convert.ToDouble(posXSub[posXSub.Count-1]) + (Convert.ToDouble(positionValue["width"]) / 2))
											+","+(Convert.ToDouble(posYSub[posXSub.Count-1]) + (Convert.ToDouble(positionValue["height"])/ 2))+"\" ");//place point = center
									}
									else
									{
										mml.Append("pos = \""+Convert.ToDouble(posXSub[posXSub.Count-1])+","+Convert.ToDouble(posYSub[posXSub.Count-1])+"\" ");
									}
								}

								//update scale value for subobject
								if(scaleSub.Count == 0)
								{
									// With no scale list the scale is written as 1,1.
									mml.Append("scale = \""+1+","+1+"\" ");
								}
								else if(scaleSub.Count - 1 > traverseNoOfFrames)
								{
									mml.Append("scale = \""+scaleSub[traverseNoOfFrames].ToString()+"\" ");
								}
								else
									mml.Append("scale = \""+scaleSub[scaleSub.Count - 1].ToString()+"\" ");

								//update alpha value for subobject
								if(alphaSub.Count == 0)
									if(isExitSub && exitFrameSub == frame)
										mml.Append("alpha = \""+0+"\" ");
									else
										mml.Append("alpha = \""+100+"\" ");
								else
								{
									// Exit wins over any alpha entry: when isExitSub is set and
									// exitFrameSub equals the frame counter, which runs from 1 to
									// noOfFrames, alpha is written as 0.
									if(isExitSub && exitFrameSub == frame)
										mml.Append("alpha = \""+ 0 +"\" ");
									else if(alphaSub.Count - 1 > traverseNoOfFrames)
										mml.Append("alpha = \""+alphaSub[traverseNoOfFrames].ToString()+"\" ");
									else
										mml.Append("alpha = \""+alphaSub[alphaSub.Count - 1].ToString()+"\" ");
								}

								//update angle value for subobject
								if(angleSub.Count == 0)
								{
									// With no angle list the static angle from positionValue is
									// used, and when that is absent the angle attribute is left
									// out.
									if(positionValue["angle"] != null)
										mml.Append("angle = \""+positionValue["angle"].ToString()+"\" ");
								}
								else if (angleSub.Count - 1 > traverseNoOfFrames)
								{
									mml.Append("angle = \""+angleSub[traverseNoOfFrames].ToString()+"\" ");
								}
								else
									mml.Append("angle = \""+angleSub[angleSub.Count - 1].ToString()+"\" ");
								
								//update size value for subobject
								if(sizeSub.Count == 0)
									mml.Append("size = \""+100+"%\" ");
								else if(sizeSub.Count - 1 > traverseNoOfFrames)
									mml.Append("size = \""+sizeSub[traverseNoOfFrames].ToString()+"%\" ");
								else
									mml.Append("size = \""+sizeSub[sizeSub.Count - 1].ToString()+"%\" ");
							
								// Closes the Place tag; every attribute above ends with a space,
								// so they join without extra separators.
								mml.Append("depth = \""+depth.ToString()+"\" />");

								// The MovieClip is closed with a play script either when the last
								// index has just been emitted or when the last frame's group of
								// skip entries is complete. With 10 entries over 4 frames and skip
								// 2 the second case fires at index 7, so indexes 8 and 9 are not
								// emitted.
								if(traverseNoOfFrames == dSubTrverseLength)
									mml.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
								else if(frame == noOfFrames && tweenPerFrame % skip == 0)
									mml.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");

								traverseNoOfFrames++;

								//check for one cycle per frame
								if(tweenPerFrame % skip == 0 && traverseNoOfFrames <= dSubTrverseLength && frame != noOfFrames)
									{
										// Closes the current frame after each full group of skip
										// entries only while entries remain and this is not the
										// last frame, since those cases are closed with the
										// MovieClip above; the next entry then opens a new frame.
										mml.Append("\r\n </frame>");
										isNewFrame = true;
									}
							}
							// Leaves only the inner loop; the outer loop keeps counting frames but
							// emits nothing more because the guard above now fails.
							if(traverseNoOfFrames > dSubTrverseLength)
							{

								break;
							}
						}	
					} // frame loop end

					// Appends to any markup already stored at startFrame, so several sub-objects
					// sharing a start frame accumulate in one string; when no entry was emitted an
					// empty string is still stored.
					if(objectMomentFrame[startFrame] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame]+mml.ToString();
					else
						objectMomentFrame.Add(startFrame,mml.ToString());  
				
					mml.Remove(0,mml.Length); 
				}
				else
				{
					// Non-looping branch: each entry is stored as soon as it is built under the
					// current startFrame, with no MovieClip or frame wrapper.
					for(int i = 1;i <= noOfFrames;i++)
					{
							for(int j = 1; j<= skip; j++)
							{
								if(traverseNoOfFrames <= dSubTrverseLength)
								{	
									//normal flow
									mml.Append("\r\n\t <Remove depth=\""+depth.ToString()+"\" />");
									
									if (String.Compare(placepointSub, "center", true) == 0)
										mml.Append("\r\n\t <Place id=\""+objectId+"\" placepoint=\"center\" ");
									else if (String.Compare(placepointSub, "spinCenter", true) == 0)
										mml.Append("\r\n\t <Place id=\""+objectId+"\" placepoint=\"center\" ");//place point = center
									else
										mml.Append("\r\n\t <Place id=\""+objectId+"\" placepoint=\"left\" ");
									
                                    // traverse the values of all the subobjects
                                                                        
									if(posXSub.Count - 1 > traverseNoOfFrames)
                                    { 
										if (String.Compare(placepointSub, "center", true) == 0)
										{
											mml.Append("pos = \""+Convert.ToDouble(posXSub[traverseNoOfFrames])+","+Convert.ToDouble(posYSub[traverseNoOfFrames])+"\" ");
										}
										else if (String.Compare(placepointSub, "spinCenter", true) == 0)
										{
											mml.Append("pos = \""+(Convert.ToDouble(posXSub[traverseNoOfFrames]) + (Convert.ToDouble(positionValue["width"]) / 2))
												+","+(Convert.ToDouble(posYSub[traverseNoOfFrames]) + (Convert.ToDouble(positionValue["height"])/ 2))+"\" ");//place point = center
										}
										else
										{
											mml.Append("pos = \""+Convert.ToDouble(posXSub[traverseNoOfFrames])+","+Convert.ToDouble(posYSub[traverseNoOfFrames])+"\" ");
										}
									}	
									else
									{
										if (String.Compare(placepointSub, "center", true) == 0)
										{
											mml.Append("pos = \""+Convert.ToDouble(posXSub[posXSub.Count-1])+","+Convert.ToDouble(posYSub[posXSub.Count-1])+"\" ");
										}
										else if (String.Compare(placepointSub, "spinCenter", true) == 0)
										{
											mml.Append("pos = \""+(Convert.ToDouble(posXSub[posXSub.Count-1]) + (Convert.ToDouble(positionValue["width"]) / 2))
												+","+(Convert.ToDouble(posYSub[posXSub.Count-1]) + (Convert.ToDouble(positionValue["height"])/ 2))+"\" ");//place point = center
										}
										else
										{
											mml.Append("pos = \""+Convert.ToDouble(posXSub[posXSub.Count-1])+","+Convert.ToDouble(posYSub[posXSub.Count-1])+"\" ");
										}
									}

									//update scale value for subobject
									if(scaleSub.Count == 0)
									{
										mml.Append("scale = \""+1+","+1+"\" ");
									}
									else if(scaleSub.Count - 1 > traverseNoOfFrames)
									{
										mml.Append("scale = \""+scaleSub[traverseNoOfFrames].ToString()+"\" ");
									}
									else
										mml.Append("scale = \""+scaleSub[scaleSub.Count - 1].ToString()+"\" ");

									//update alpha value for subobject
                                    if(alphaSub.Count == 0)
                                        if(isExitSub && exitFrameSub == i)
                                            mml.Append("alpha = \""+0+"\" ");
                                        else
                                            mml.Append("alpha = \""+100+"\" ");
                                    else
                                    {
                                        // Here the exit check compares against the outer counter
                                        // i, which plays the same role as frame in the looping
                                        // branch.
                                        if(isExitSub && exitFrameSub == i)
                                            mml.Append("alpha = \""+ 0 +"\" ");
                                        else if(alphaSub.Count - 1 > traverseNoOfFrames)
                                            mml.Append("alpha = \""+alphaSub[traverseNoOfFrames].ToString()+"\" ");
                                        else
                                            mml.Append("alpha = \""+alphaSub[alphaSub.Count - 1].ToString()+"\" ");
                                    }
                                        
									//update angle value for subobject
									if(angleSub.Count == 0)
									{
										if(positionValue["angle"] != null)
											mml.Append("angle = \""+positionValue["angle"].ToString()+"\" ");
									}
									else if (angleSub.Count - 1 > traverseNoOfFrames)
									{
										mml.Append("angle = \""+angleSub[traverseNoOfFrames].ToString()+"\" ");
									}
									else
										mml.Append("angle = \""+angleSub[angleSub.Count - 1].ToString()+"\" ");
								
									//update size value for subobject
									if(sizeSub.Count == 0)
										mml.Append("size = \""+100+"%\" ");
									else if(sizeSub.Count - 1 > traverseNoOfFrames)
										mml.Append("size = \""+sizeSub[traverseNoOfFrames].ToString()+"%\" ");
									else
										mml.Append("size = \""+sizeSub[sizeSub.Count - 1].ToString()+"%\" ");

									mml.Append("depth = \""+depth.ToString()+"\" />");

									// startFrame is a value parameter, so advancing it below moves
									// later groups to later keys without changing the caller's
									// value; markup already at a key is extended.
									if(objectMomentFrame[startFrame] != null)
										objectMomentFrame[startFrame] = objectMomentFrame[startFrame]+mml.ToString();
									else
										objectMomentFrame.Add(startFrame,mml.ToString());  
	        
									mml.Remove(0,mml.Length); 

									traverseNoOfFrames++;
									
									// After every skip entries the key moves on one frame: with
									// skip 2, indexes 0 and 1 go to startFrame, 2 and 3 to
									// startFrame + 1, and so on.
									if(j % skip == 0)
										startFrame++;
								}
								// Stops the inner loop once the last index is written; later outer
								// iterations do nothing.
								if(traverseNoOfFrames > dSubTrverseLength)
								{								
	
									break;
								}
							}
					}
				}
			}
			catch(Exception e)
			{
				// Any exception, such as a missing clipid or an index past the end of a list, is
				// logged here when exceptionObj is set and otherwise dropped; it is not rethrown,
				// and in the non-looping branch entries stored before the failure remain in
				// objectMomentFrame.
				if(exceptionObj != null)
				{
					// The log text joins the stack trace and the message, written through WriteLog
					// under a fixed code string.
					exceptionObj.Description = e.StackTrace+", "+e.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath,"XML2Flash_AudioObject_EC 005", true);
					e = null;
				}
			}
		}
	}
}
