/*
 * Builds frame-by-frame MML markup for compress, zoom and expand animations of a placed clip. The
 * compress and expand generators read the clip's position, angle and exit flag from the hashtables
 * and spread scale and alpha steps over endFrame - startFrame frames. They then either append
 * Remove/Place tags to objectMomentFrame, keyed by frame number, or, for sub-animations, record
 * the steps in the class's shared lists (scaleSub, alphaSub, posXSub, posYSub) and flags
 * (isExitSub, exitFrameSub, loopSub) instead of writing markup. The zoom methods only choose a
 * variant name from the direction and exit flag and pass it to CreateZoomMML. Errors inside the
 * compress and expand generators are logged through exceptionObj and not rethrown.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Text;
using System.Globalization;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	/// <summary>
	///	Animation -- 2005/11/29 Add
	/// New file for storing MML of animtaion effect
	/// </summary>
	internal partial class AnimationMML
	{

		#region compressMML
		/// <summary>
		/// Create MML of Compress effect
		/// </summary>
		private void CreateCompressEffect(int startFrame, int endFrame,int depth,StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation, bool text, bool subAnimOnSmeObj)
		{
			// The compress effect places the clip by its center on each step while its horizontal
			// scale moves from about 2 down to 1 (entry), or rises from 1 and then drops to 0
			// (exit), with alpha fading in or out to match.
			StringBuilder sb = null;
			double scalingRatioRecord = 0;
			double scalingRatio = 0;
			double angle = 0;
			double alpha = 0;
			double alphaRecord = 0;
			double centerX = 0;
			double centerY = 0;
			double ratio_x = 0;
			double ratio_y = 0;
			double ratio_height = 0;
			double ratio_width = 0;

			bool isExit = false;
			string str_scaleSub = "";
			bool loop = false;

			try
			{
				// Sound effect markup is written to startFrame's entry before any frame markup, so
				// it comes first at the effect's start; text already stored at that key is kept
				// and extended.
				if (objectMomentFrame[startFrame] != null)
				{
					if (attributeValue["soundeffect"] != null) objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
				{
					if (attributeValue["soundeffect"] != null)  objectMomentFrame.Add(startFrame,attributeValue["soundeffect"].ToString());
				}
				
				// If neither attribute nor clipPos holds an id, ToString on null throws and the
				// outer catch logs it before any frame is written.
				string newClipId = "";
				if (attributeValue["newclipid"] != null)
					newClipId = attributeValue["newclipid"].ToString();
				else
					newClipId = clipPos["clipid"].ToString();

				//calculate new position		
				if (clipPos["angle"] != null)
				{
					// Any '-' makes the angle negative, and only the text after the first '-' is
					// used: "-30" splits into "" and "30", giving -30. Angles are parsed with the
					// current culture, while positions below use the invariant one.
					string tempStr = clipPos["angle"].ToString();
					if (tempStr.LastIndexOf("-") != -1)
					{
						string[] strForAngle = tempStr.Split(new char[]{'-'});
						angle = -Convert.ToDouble(strForAngle[1]);
					}
					else
						angle = double.Parse(clipPos["angle"].ToString(),NumberStyles.Any,NumberFormatInfo.CurrentInfo);
				}

				// bool.Parse throws on a missing or non-boolean isexit; by then the sound effect
				// has already been added to objectMomentFrame.
				if (bool.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;

				sb = new StringBuilder();
				
				if (clipPos["left"] != null)
					ratio_x = double.Parse(clipPos["left"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
				if(clipPos["top"]!=null)
					ratio_y = double.Parse(clipPos["top"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
				if (clipPos["width"] != null)
					ratio_width = double.Parse(clipPos["width"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);

				#region loop
				if (attributeValue["loop"] != null)
				{
					string loopString = attributeValue["loop"].ToString();
					// Only "T", in either case, turns looping on; any other value or a missing
					// attribute leaves it off.
					if (String.Compare(loopString,"T",true) == 0)
						loop = true;
					else
						loop = false;
				}
				#endregion loop

				if (clipPos["height"] != null)
					ratio_height = double.Parse(clipPos["height"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);


				// Placement uses placepoint="center", so the midpoint is sent: left 10 and width
				// 100 give centerX 60.
				centerX = ratio_x + ratio_width/2;
				centerY = ratio_y + ratio_height/2;


				// rfid is the number of steps generated; a negative span produces none.
				int rfid = endFrame - startFrame;
				
				try
				{
					// Dividing a double by an int zero yields infinity rather than throwing, so
					// the infinity check is what forces rfid to 1 and a single step at alphaRecord
					// 100. The scalingRatio set here is recomputed in each step; alphaRecord is
					// the per-step alpha change, e.g. 25 for rfid 4.
					scalingRatio = 50.00 / rfid;
					alphaRecord = 100.00 / rfid;
					if(scalingRatio == Double.PositiveInfinity || scalingRatio == Double.NegativeInfinity)
					{
						rfid = 1;
						scalingRatio = 50 / rfid;
						alphaRecord = 100.00 / rfid;
					}
				}
				catch(System.DivideByZeroException)
				{
					rfid = 1;
					scalingRatio = 50 / rfid;
					alphaRecord = 100.00 / rfid;
				}
				
				#region sub animation property
				// In sub-animation mode no markup is written; alpha history is replaced and the
				// latest recorded scale becomes this effect's base.
				if (subAnimation)
				{
					if (loop) loopSub = true;

					if (alphaSub.Count > 0) alphaSub.Clear();
					if (sizeSub.Count > 0) sizeSub.Clear();

					// The position lists are reset to this center only while each holds at most
					// one point, so a multi-point path recorded by an earlier effect is kept.
					if (posXSub.Count <= 1 && posYSub.Count <= 1)
					{
						posXSub.Clear();
						posYSub.Clear();
						posXSub.Add(centerX);
						posYSub.Add(centerY);
					}

					// All scale entries except the last are removed, e.g. [a,b,c] becomes [c], and
					// its text is the base for the steps below.
					if (scaleSub.Count > 0)
					{
						int iS = scaleSub.Count;
						scaleSub.RemoveRange(0,iS-1);
						str_scaleSub = scaleSub[0].ToString();
					}
				
				}
				#endregion sub animation

				if(loop)
				{
					// Loop mode packs every step into one nested MovieClip stored under
					// startFrame; the last frame ends with this.play() so the nested clip keeps
					// playing its frames.
					for(int i=1;i<=rfid;i++)
					{
						if (! subAnimation)
						{
							// The first step clears the depth and opens the MovieClip; every later
							// frame starts with a bare Remove before placing the clip again.
							if (i == 1)
							{
								sb.Append("\r\n <Remove depth=\"" + depth + "\"/>");
								sb.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
							}

							sb.Append("\r\n <frame>");
							if (i != 1) sb.Append("\r\n <Remove/>");
							sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
								"\r\n\t<Place id=\"" + newClipId + "\" " +
								"pos=\"" + centerX.ToString(CultureInfo.InvariantCulture) + "," +centerY.ToString(CultureInfo.InvariantCulture) + "\" " +
								"placepoint=\"center\" angle=\"" + angle + "\" " +
								"depth=\"" + depth + "\" ");
						}
						
						if(isExit)
						{
							// For rfid 4, the step is 0.25. Exit gives scales 1.25, 1.5, 1.75 and
							// then 0 on the last frame, with alpha 75, 50, 25, 0. Entry gives
							// 1.75, 1.5, 1.25 and then exactly 1, with alpha 25, 50, 75, 100.
							scalingRatioRecord = System.Math.Round(1.00/rfid,4);
							scalingRatio = 1.00 + scalingRatioRecord * i ;
							alpha = 100.00 - alphaRecord * i;
							if(i == rfid) scalingRatio = 0.00;
						}
						else
						{
							scalingRatioRecord = System.Math.Round(1.00/rfid,4);
							scalingRatio = 2.00 - scalingRatioRecord * i;
							alpha = 0.00 + alphaRecord * i;
							if(i == rfid) scalingRatio = 1.00;
						}

						if (subAnimation)
						{
							if (i == 1)
							{
								// Once isExitSub is true it stays true, and exitFrameSub keeps the
								// earliest nonzero end frame across the effects recorded so far.
								if (!isExitSub) isExitSub = isExit;
								if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
							}

							// With a base scale, each step adds the step size to its first
							// comma-separated part, so the recorded scale grows from the base in
							// both entry and exit.
							if (str_scaleSub.Length > 0) scalingRatio = ParseScaleSub(str_scaleSub) + scalingRatioRecord * i;
							scaleSub.Add(scalingRatio);
							alphaSub.Add(alpha);
						}

						if (! subAnimation)
						{
							// The scale pair "x,1" changes only the horizontal scale; the vertical
							// scale stays 1.
							sb.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scalingRatio.ToString(CultureInfo.InvariantCulture) + "," + 1 + "\" />");

							if (i == rfid)
								sb.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							else
								sb.Append("\r\n </frame>");
						}
					}//for

					if(! subAnimation)
					{
						// All loop markup goes under the single startFrame key and is appended to
						// what is already stored there.
						if (objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
						else
							objectMomentFrame.Add(startFrame, sb.ToString());

						sb.Remove(0, sb.Length);
						if(sb  != null) sb = null;
					}
				}//loop
				else
				{
					// Without looping, each step writes one Remove/Place pair under its own frame
					// key, and startFrame advances after every step, so frames startFrame through
					// endFrame - 1 are filled.
					for(int i=1;i<=rfid;i++)
					{
						if (! subAnimation)
						{
							sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
								"\r\n\t<Place id=\"" + newClipId + "\" " +
								"pos=\"" + centerX.ToString(CultureInfo.InvariantCulture) + "," + centerY.ToString(CultureInfo.InvariantCulture) +  "\" " +
								"placepoint=\"center\" angle=\"" + angle + "\" " +
								"depth=\"" + depth + "\" ");
						}
   
						if(isExit)
						{
							scalingRatioRecord = System.Math.Round(1.00/rfid,4);
							scalingRatio = 1.00 + scalingRatioRecord * i ;
							alpha = 100.00 - alphaRecord * i;
							if(i == rfid) scalingRatio = 0.00;
						}
						else
						{
							scalingRatioRecord = System.Math.Round(1.00/rfid,4);
							scalingRatio = 2.00 - scalingRatioRecord * i;
							alpha = 0.00 + alphaRecord * i;
							if(i == rfid) scalingRatio = 1.00;
						}

						if (subAnimation)
						{
							if (i == 1)
							{
								if (!isExitSub) isExitSub = isExit;
								if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
							}

							if (str_scaleSub.Length > 0) scalingRatio = ParseScaleSub(str_scaleSub) + scalingRatioRecord * i;
							scaleSub.Add(scalingRatio);
							alphaSub.Add(alpha);
						}

						if (! subAnimation)
						{
							sb.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scalingRatio.ToString(CultureInfo.InvariantCulture) + "," + 1 + "\" />");

							if (objectMomentFrame[startFrame] != null) objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
							else objectMomentFrame.Add(startFrame, sb.ToString());

							startFrame = startFrame + 1;
							sb.Remove(0, sb.Length);
						}
					}
				}//else loop
					
			}
			catch(Exception ex)
			{
				// The exception is swallowed, and nothing is logged when exceptionObj is null;
				// markup already added to objectMomentFrame stays in place.
				if(exceptionObj != null) 
				{
					exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath,"XML2Flash_compressMML_EC 005",true);
					ex = null;
				}
			}
		}

		/// <summary>
		/// Returns the number before the first comma, parsed with the current culture: "1.5,1"
		/// gives 1.5.
		/// </summary>
		private static double ParseScaleSub(string s)
		{
			return double.Parse(s.Split(',')[0]);
		}
		#endregion compressMML

		#region zoomMML
		/// <summary>
		/// Create MML of Zoom effect by sorting out from different
		/// options
		/// </summary>
		private void CreateMMLForZoomEffect(int startFrame,int endFrame,int depth,StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame, bool subAnimation, bool FadedZoom)
		{
			// There is no try here, so a missing direction or isexit throws to the caller. A
			// direction not listed below writes nothing.
			string direction = attributeValue["direction"].ToString();
			switch(direction)
			{
				case "msoAnimDirectionIn":
					if(bool.Parse(attributeValue["isexit"].ToString()))
						CreateZoomMML(startFrame,endFrame,depth,"zoomInExit",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					else
						CreateZoomMML(startFrame,endFrame,depth,"zoomIn",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				case "msoAnimDirectionOut":
					if(bool.Parse(attributeValue["isexit"].ToString()))
						CreateZoomMML(startFrame,endFrame,depth,"zoomOutExit",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					else
						CreateZoomMML(startFrame,endFrame,depth,"zoomOut",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				case "msoAnimDirectionInSlightly":
					if(bool.Parse(attributeValue["isexit"].ToString()))
						CreateZoomMML(startFrame,endFrame,depth,"zoomInSlightlyExit",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					else
						CreateZoomMML(startFrame,endFrame,depth,"zoomInSlightly",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				case "msoAnimDirectionOutSlightly":
					if(bool.Parse(attributeValue["isexit"].ToString()))
						CreateZoomMML(startFrame,endFrame,depth,"zoomOutSlightlyExit",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					else
						CreateZoomMML(startFrame,endFrame,depth,"zoomOutSlightly",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				// The Center and Bottom directions do not read isexit; each always maps to a
				// single variant.
				case "msoAnimDirectionInCenter":
					CreateZoomMML(startFrame,endFrame,depth,"zoomInCenter",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				case "msoAnimDirectionOutCenter":
					CreateZoomMML(startFrame,endFrame,depth,"zoomOutCenter",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				case "msoAnimDirectionInBottom":
					CreateZoomMML(startFrame,endFrame,depth,"zoomInBottom",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
				case "msoAnimDirectionOutBottom":
					CreateZoomMML(startFrame,endFrame,depth,"zoomOutBottom",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
					break;
			}
		}

		private void CreateMMLForFadedZoomEffect(int startFrame,int endFrame,int depth,StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame, bool subAnimation, bool FadedZoom)
		{
			// A faded zoom uses just two variants: zoomOutExit when exiting and zoomIn when
			// entering.
			if(Boolean.Parse(attributeValue["isexit"].ToString()))
				CreateZoomMML(startFrame,endFrame,depth,"zoomOutExit",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
			else
				CreateZoomMML(startFrame,endFrame,depth,"zoomIn",clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,FadedZoom);
		}

		#endregion zoomMML

		#region expandMML
		/// <summary>
		/// Create MML of Expand effect
		/// </summary>
		private void CreateExpandEffectMML(int startFrame,int endFrame,int depth,StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame, bool subAnimation, bool text)
		{
			// The expand effect places the clip with a horizontal scale that rises from 0.4 to 1
			// (entry) or falls from 1 to 0.4 (exit), while alpha fades in or out.
			StringBuilder sb = null;
			double scaling = 0;
			double scalingRatio = 0;//size: 60%, 40%
			double angle = 0;
			double alpha = 0;
			double alphaRecord = 0;
			double centerX = 0;
			double centerY = 0;

			try
			{
				double ratio_x = 0;
				double ratio_y = 0;
				double ratio_width = 0;
				double ratio_height = 0;

				bool isExit = false;

				if (objectMomentFrame[startFrame] != null)
				{
					if (attributeValue["soundeffect"] != null) objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
				{
					if (attributeValue["soundeffect"] != null) objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
				}
				
				string newClipId = "";
				if (attributeValue["newclipid"] != null)
					newClipId = attributeValue["newclipid"].ToString();
				else
					newClipId = clipPos["clipid"].ToString();

				//calculate new position		
						
				if (clipPos["angle"] != null)
				{
					string tempStr = clipPos["angle"].ToString();
					if (tempStr.LastIndexOf("-") != -1)
					{
						string[] strForAngle = tempStr.Split(new char[]{'-'});
						angle = -Convert.ToDouble(strForAngle[1]);
					}
					else
						angle = double.Parse(clipPos["angle"].ToString(),NumberStyles.Any,NumberFormatInfo.CurrentInfo);
				}

				if (clipPos["left"] != null)
					ratio_x = double.Parse(clipPos["left"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
				if (clipPos["top"] != null)
					ratio_y = double.Parse(clipPos["top"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
				// Whichever branch runs, width and height are parsed the same invariant way.
				if(clipPos["width"]!=null)
					if(text) 
						ratio_width = double.Parse(clipPos["width"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
					else ratio_width = double.Parse(clipPos["width"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
				if(clipPos["height"]!=null)
					if(angle == 0)
						if(text) 
							ratio_height = double.Parse(clipPos["height"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
						else ratio_height = double.Parse(clipPos["height"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);
					else 
						ratio_height = double.Parse(clipPos["height"].ToString(),NumberStyles.Any,NumberFormatInfo.InvariantInfo);


				if (bool.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else
					isExit = false;


				sb = new StringBuilder();

				// Sub-animations record the top-left corner, while placed frames use the midpoint.
				if(subAnimation)
				{
					centerX = ratio_x;
					centerY = ratio_y ;
				}
				else
				{
					centerX = ratio_x + ratio_width/2;
					centerY = ratio_y + ratio_height/2;
				}

				
				int rfid = endFrame - startFrame;
				
				try
				{
					// For rfid 3, the scale step is 0.2. Entry gives 0.6, 0.8, 1.0 with alpha
					// 33.3, 66.7, 100, and exit gives 0.8, 0.6, 0.4 with alpha 66.7, 33.3, 0. A
					// zero span produces infinity and falls back to one step at the final value.
					scalingRatio = 0.60 / rfid;
					alphaRecord = 100.00 / rfid;
					if(scalingRatio == Double.PositiveInfinity || alphaRecord == Double.PositiveInfinity)
					{
						rfid = 1;
						scalingRatio = 0.60 / rfid;
						alphaRecord = 100.00 / rfid;
					}
				}
				catch
				{
					rfid = 1;
					scalingRatio = 0.60 / rfid;
					alphaRecord = 100.00 / rfid;
				}
				
				#region sub animation property
				// Unlike compress, scaleSub is cleared outright, so no earlier scale carries over;
				// loopSub and sizeSub are left untouched here.
				if (subAnimation)
				{
					if (alphaSub.Count > 0) alphaSub.Clear();

					if (posXSub.Count <= 1 && posYSub.Count <= 1)
					{
						posXSub.Clear();
						posYSub.Clear();
						posXSub.Add(centerX);
						posYSub.Add(centerY);
					}

					if (scaleSub.Count > 0) scaleSub.Clear();
				
				}
				#endregion sub animation

				for(int i=1;i<=rfid;i++)
				{
					if (! subAnimation)
					{
						sb.Append("\r\n\t<Remove depth=\"" + depth + "\" />" +
							"\r\n\t<Place id=\"" + newClipId + "\" " +
							"pos=\"" + centerX.ToString(CultureInfo.InvariantCulture) + "," +centerY.ToString(CultureInfo.InvariantCulture) + "\" " +
							"placepoint=\"center\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" " +
							"depth=\"" + depth + "\" ");
					}
   
					if(isExit)
					{
						scaling = 1 - scalingRatio * i;
						alpha = 100.00 - alphaRecord * i;

					}
					else
					{
						scaling = 0.40 + scalingRatio * i;
						alpha = 0.00 + alphaRecord * i;

					}

					if (subAnimation)
					{
						if (i == 1)
						{
							if (!isExitSub) isExitSub = isExit;
							if (exitFrameSub == 0 || exitFrameSub > endFrame) exitFrameSub = endFrame;
						}

						// Scale entries are stored as text "scaling, 1" with current-culture
						// formatting, and ParseScaleSub reads their first comma-separated part
						// when a later compress effect continues from them.
						scaleSub.Add(scaling.ToString() + ", 1");
						alphaSub.Add(alpha);
					}

					if (! subAnimation)
					{
						sb.Append("alpha=\"" + alpha.ToString(CultureInfo.InvariantCulture) + "\" scale=\"" + scaling.ToString(CultureInfo.InvariantCulture) + "," + 1 + "\" />");

						if (objectMomentFrame[startFrame] != null) objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sb.ToString();
						else objectMomentFrame.Add(startFrame, sb.ToString());

						// As in non-looping compress, each step takes the next frame key, from
						// startFrame up to endFrame - 1.
						startFrame = startFrame + 1;
						sb.Remove(0, sb.Length);
					}
				}
					
			}
			catch(Exception ex)
			{
				// The error is logged only when exceptionObj exists; steps written before the
				// failure remain in objectMomentFrame.
				if(exceptionObj != null) 
				{
					exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath,"XML2Flash_expandMML_EC 005",true);
					ex = null;
				}
			}
		}

		#endregion expandMML


	}//class
}//namespace
