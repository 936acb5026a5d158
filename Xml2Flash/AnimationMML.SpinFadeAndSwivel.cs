/*
 * Builds MML markup for four clip animation effects: pinwheel, spin, fade and swivel. Pinwheel and
 * spin only pick a rotation amount and pass it to RotatingObjectMML. Fade and swivel build their
 * own per-frame Remove/Place markup and add it to objectMomentFrame, keyed by frame number. When
 * subAnimation is true they emit no markup. Instead they fill the shared alphaSub or scaleSub
 * lists and set posXSub, posYSub, placepointSub, isExitSub, exitFrameSub and loopSub for other
 * code to read. Every method catches all exceptions and only logs them through exceptionObj when
 * it is set, so markup added before a failure stays in objectMomentFrame.
 */
using System;
using System.Text;
using System.Xml.XPath;
using System.Collections; // this is in mscorlib
using WelteVan.APException; // # Error Library
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;

namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {
		/// <summary>
		/// Pinwheel Animation effect
		/// </summary>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="depth"></param>
		/// <param name="clipMML"></param>
		/// <param name="attributeValue"></param>
		/// <param name="clipPos"></param>
		/// <param name="objectMomentFrame"></param>
		private void CreateMMLForPinwheelEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation, bool text)
		{
			// A missing or non-boolean isexit attribute makes bool.Parse throw, which lands in the
			// catch below, so no rotation markup is produced.
			try
			{
				bool isexit = false;
				if(bool.Parse(attributeValue["isexit"].ToString()))
					isexit = true;
				else 
					isexit = false;

				// Exit effects rotate by +720 degrees and entrance effects by -720, two full turns
				// in opposite directions; all other work is done by RotatingObjectMML.
				if(isexit)
					this.RotatingObjectMML(startFrame, endFrame, depth,"PinWheel",720, clipMML, attributeValue, clipPos, objectMomentFrame,subAnimation,text); 
				else
					this.RotatingObjectMML(startFrame, endFrame, depth, "PinWheel",-720, clipMML, attributeValue, clipPos, objectMomentFrame, subAnimation, text);
			}
			catch(Exception ex) 
			{
				// The error is only logged, and only when exceptionObj exists; the caller gets no
				// signal, and any markup already written stays in place.
				if (this.exceptionObj != null) 
				{
					this.exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					this.exceptionObj.WriteLog(this.exceptionObj.SetLogFilePath,"XML2Flash_CreateMMLForPinwheelEffect_EC 005",true);
					ex = null;
				}    
			}
		}

		/// <summary>
		/// Spin Animation effect
		/// </summary>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="depth"></param>
		/// <param name="clipMML"></param>
		/// <param name="attributeValue"></param>
		/// <param name="clipPos"></param>
		/// <param name="objectMomentFrame"></param>
		private void CreateMMLForSpinEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation, bool text)
		{
			try
			{
                // With no amount attribute the spin amount stays 0 and RotatingObjectMML is still
                // called.
                double amount = 0;
				if(attributeValue["amount"] != null)
				{
					string value = attributeValue["amount"].ToString();
					// A value containing '-' is negated from the text after the first '-': "-90"
					// splits into "" and "90" and gives -90. Other values are parsed with the
					// current culture.
					if(value.LastIndexOf("-") != -1)
					{
						string[]tempstr = value.Split('-');
                        amount = -Convert.ToDouble(tempstr[1]);
					}
					else
						amount = double.Parse(attributeValue["amount"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.CurrentInfo);
				}
				
				this.RotatingObjectMML(startFrame,endFrame,depth,"Spin",amount,clipMML,attributeValue,clipPos,objectMomentFrame,subAnimation,text);
			}
			catch(Exception ex) 
			{
				if (this.exceptionObj != null) 
				{
					this.exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					this.exceptionObj.WriteLog(this.exceptionObj.SetLogFilePath,"XML2Flash_CreateMMLForSpinEffect_EC 005",true);
					ex = null;
				}    
			}
		}

		/// <summary>
		/// Fade Animation effect
		/// </summary>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="depth"></param>
		/// <param name="clipMML"></param>
		/// <param name="attributeValue"></param>
		/// <param name="clipPos"></param>
		/// <param name="objectMomentFrame"></param>
		private void CreateMMLForFadeEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation)
		{
			// loop decides between one self-playing MovieClip and one Place per timeline frame.
			StringBuilder fadeMML = null;
			bool loop = false;
			
			try
			{
				fadeMML = new StringBuilder();
				double diff = 0, posX = 0, posY = 0;
				double angle = 0;
				double clipWidth = 0, clipHeight = 0, clipLeft = 0, clipTop = 0;
				bool isExit = false;
				string placepoint = "left";
				// Clip geometry is parsed with invariant formatting, and a missing key leaves that
				// value at 0.
				if(clipPos["left"] != null)
				{
					clipLeft = double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["top"] != null)
				{
					clipTop = double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["width"] != null)
				{
					clipWidth = double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["height"] != null)
				{
					clipHeight = double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(bool.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else 
					isExit = false;

				// The sound effect text is added at startFrame before any animation markup, so it
				// comes first in that frame's entry.
				if(objectMomentFrame[startFrame] != null)
				{
					if(attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
				{
					if(attributeValue["soundeffect"] != null)
						objectMomentFrame.Add(startFrame,attributeValue["soundeffect"].ToString());
				}

				//Object animation
				string clipRefId = "";
				// A newclipid attribute overrides the clip's own clipid as the id that Place
				// refers to.
				if(attributeValue["newclipid"] != null)
					clipRefId = attributeValue["newclipid"].ToString();
				else
					clipRefId = clipPos["clipid"].ToString();
				// Only "T" in any case turns looping on; any other value, or no attribute, leaves
				// it off.
				if(attributeValue["loop"] != null)
				{
					string loopvalue = attributeValue["loop"].ToString();
					if(String.Compare(loopvalue, "T", true) == 0)
						loop = true;
					else
						loop = false;
				}
				// loopSub is only ever set to true here, never cleared, so one looping
				// sub-animation marks the whole shared state as looping.
				if(subAnimation)
				{
					if(loop)
						this.loopSub = true;
				}
				// One alpha step is produced for each frame between startFrame and endFrame, with
				// endFrame itself not counted.
				int actFrames = endFrame - startFrame;
				try
				{
					if(clipPos["angle"] != null)
					{
						string value = clipPos["angle"].ToString();
						// Same sign handling as for the spin amount: "-30" becomes -30.
						if(value.LastIndexOf("-") != -1)
						{
							string[]tempstr = value.Split('-');
							angle = -Convert.ToDouble(tempstr[1]);
						}
						else
							angle = double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.CurrentInfo);
					}
					// Each frame changes alpha by diff percent. For 4 frames diff is 25, so an
					// entrance gives 25, 50, 75, 100 and an exit gives 75, 50, 25, 0. When
					// startFrame equals endFrame, the double division gives infinity instead of
					// throwing, so this path forces a single frame at full step.
					diff = 100.0 / actFrames;
					if(diff == double.PositiveInfinity)
					{
						actFrames = 1;
						diff = 100;
					}
				}
				catch(System.DivideByZeroException divex)
				{
					// Fallback of one frame and a 100 percent step, used if anything in the block
					// above throws (for example a bad angle string).
					actFrames = 1;
					diff = 100.0 / actFrames;
					divex = null;
				}
				catch
				{
					actFrames = 1;
					diff = 100;
				}
				
				// Each fade call replaces any alpha steps left by an earlier sub-animation.
				if(alphaSub.Count > 0)
					alphaSub.Clear();
				// An unrotated clip is placed by its top-left corner unless clipPos has a
				// placepoint key. A rotated clip is always placed by its center, left + width/2
				// and top + height/2.
				if(angle == 0)
				{
					if(clipPos["placepoint"] != null)
					{
						placepoint = "center";
						posX = clipLeft + clipWidth/2;
						posY = clipTop + clipHeight/2;
					}
					else
					{
						posX = clipLeft;
						posY = clipTop;
					}
				}
				else
				{
					placepoint = "center";
					posX = clipLeft + clipWidth/2;
					posY = clipTop + clipHeight/2;
				}
				// The shared position is seeded only while at most one point is stored, so a
				// longer path already set by other code is kept.
				if(this.posXSub.Count <= 1 && this.posYSub.Count <= 1)
				{
					this.posXSub.Clear();
					this.posYSub.Clear();
					this.posXSub.Add(posX);
					this.posYSub.Add(posY);
					this.placepointSub = placepoint;
				}
				// Loop mode puts every frame inside one MovieClip at this depth and stores the
				// whole clip at the original startFrame.
				if(loop)
				{
					for(int i = 1; i <= actFrames; i++)
					{
						if(!subAnimation)
						{
							if(i == 1)
							{
								// The first frame first removes whatever is at this depth and then
								// opens the MovieClip; each later frame starts with a bare Remove.
								fadeMML.Append("\r\n <Remove depth=\"" + depth + "\"" + "/>"); 
								fadeMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
							}
							fadeMML.Append("\r\n <frame>");
							if(i != 1)
								fadeMML.Append("\r\n <Remove/>");
							fadeMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
								"\r\n\t<Place id=\"" + clipRefId + "\" " + "pos=\"" + posX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
							 
							// Exit fades count alpha down from 100 and entrances count up,
							// reaching 0 or 100 on the last frame.
							if(isExit)
								fadeMML.Append("alpha=\"" + Convert.ToString(100 - diff*i, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
							else
								fadeMML.Append("alpha=\"" + Convert.ToString(diff*i, System.Globalization.CultureInfo.InvariantCulture) + "\" ");

							fadeMML.Append("placepoint=\"" + placepoint + "\" />");
							// The last frame calls this.play() and closes the MovieClip.
							if(i == actFrames)
								fadeMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							else
								fadeMML.Append("\r\n </frame>");
						}
						if(subAnimation)
						{
							if(i == 1)
							{
								// isExitSub only ever changes from false to true, so one exit
								// among combined effects keeps it true.
								if(!this.isExitSub)
									this.isExitSub = isExit;
								// exitFrameSub keeps the earliest end frame across calls; 0 means
								// unset.
								if(this.exitFrameSub == 0 || this.exitFrameSub > endFrame)
									this.exitFrameSub = endFrame;
							}
							if(isExit)
							{
								this.alphaSub.Add(100 - diff * i);
							}
							else
							{
								this.alphaSub.Add(diff*i);
							}
						}
					}
					// The finished MovieClip is added to any text already stored at startFrame,
					// such as the sound effect.
					if(!subAnimation)
					{
						if(objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + fadeMML.ToString();
						else
							objectMomentFrame.Add(startFrame,fadeMML.ToString());

						fadeMML.Remove(0,fadeMML.Length);
						if(fadeMML != null)
							fadeMML = null;
					}
				}
				else
				{
					// Without looping, each frame's Place goes into its own timeline frame.
					// startFrame moves forward one per frame, so the parameter no longer holds the
					// first frame after this loop.
					for(int i = 1; i <= actFrames; i++)
					{
						if(!subAnimation)
						{
							fadeMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
							"\r\n\t<Place id=\"" + clipRefId + "\" " + "pos=\"" + posX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");

							if(isExit)
								fadeMML.Append("alpha=\"" + Convert.ToString(100 - diff*i, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
							else
								fadeMML.Append("alpha=\"" + Convert.ToString(diff*i, System.Globalization.CultureInfo.InvariantCulture) + "\" ");

							fadeMML.Append("placepoint=\"" + placepoint + "\" />");
							// The builder holds only the current frame's markup here because it is
							// emptied after each append.
							if(objectMomentFrame[startFrame] != null)
								objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + fadeMML.ToString();
							else
								objectMomentFrame.Add(startFrame,fadeMML.ToString());
							startFrame++;
							fadeMML.Remove(0,fadeMML.Length);
						}
						if(subAnimation)
						{ 
							if(i == 1)
							{
								if(!this.isExitSub)
									this.isExitSub = isExit;
								if(this.exitFrameSub == 0 || this.exitFrameSub > endFrame)
									this.exitFrameSub = endFrame;
							}
							if(isExit)
							{
								this.alphaSub.Add(100 - diff * i);
							}
							else
							{
								this.alphaSub.Add(diff*i);
							}
						}
					}
				}
			}
			catch(Exception ex) 
			{
				if (this.exceptionObj != null) 
				{
					this.exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					this.exceptionObj.WriteLog(this.exceptionObj.SetLogFilePath,"XML2Flash_CreateMMLForFadeEffect_EC 005",true);
					ex = null;
				}    
			}
		}

		/// <summary>
		/// Swivel Animation effect
		/// </summary>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="depth"></param>
		/// <param name="clipMML"></param>
		/// <param name="attributeValue"></param>
		/// <param name="clipPos"></param>
		/// <param name="objectMomentFrame"></param>
		private void CreateMMLForSwivelEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, System.Collections.SortedList objectMomentFrame, bool subAnimation, bool text)
		{

			// Swivel squashes the clip along one axis through scale values, keeping it centered.
			// The alpha stays at 100.
			StringBuilder swivelMML = null;
			string dir = "msoanimdirectionhorizontal";
			string swivelDirect = "";
			int actFrames = 0;
			double denominator = 0, alpha = 100, numerator = 0, posX = 0, posY = 0, posXTopLeft = 0, posYTopLeft = 0;
			double angle = 0;
			double clipWidth = 0, clipHeight = 0;
			double scaleX = 0, scaleY = 0;
			bool isExit = false;
			bool loop = false;
			try
			{
				if(objectMomentFrame[startFrame] != null)
				{
					if(attributeValue["soundeffect"] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
				}
				else
				{
					if(attributeValue["soundeffect"] != null)
						objectMomentFrame.Add(startFrame,attributeValue["soundeffect"].ToString());
				}
				string clipRefId = "";
				if(attributeValue["newclipid"] != null)
					clipRefId = attributeValue["newclipid"].ToString();
				else
					clipRefId = clipPos["clipid"].ToString();
				// Same sign handling as the other angle parsing: "-45" gives -45.
				if(clipPos["angle"] != null)
				{
					string value = clipPos["angle"].ToString();
					if(value.LastIndexOf("-") != -1)
					{
						string[]tempstr = value.Split('-');
						angle = -Convert.ToDouble(tempstr[1]);
					}
					else
						angle = double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.CurrentInfo);
				}
				if(clipPos["left"] != null)
				{
					posXTopLeft = double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["top"] != null)
				{
					posYTopLeft = double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["width"] != null)
				{
					clipWidth = double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["height"] != null)
				{
					clipHeight = double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
				}
				if(attributeValue["loop"] != null)
				{
					string loopvalue = attributeValue["loop"].ToString();
					if(String.Compare(loopvalue, "T", true) == 0)
						loop = true;
					else
						loop = false;
				}
				if(subAnimation)
				{
					if(loop)
						this.loopSub = true;
				}
				// Swivel always places the clip by its center, computed from the top-left corner
				// plus half the size.
				posX = posXTopLeft + clipWidth/2;
				posY = posYTopLeft + clipHeight/2;
				// Only a direction matching the horizontal constant, in any case, scales X; any
				// other value scales Y. A missing direction attribute throws and is logged.
				swivelDirect = attributeValue["direction"].ToString();

				if(bool.Parse(attributeValue["isexit"].ToString()))
					isExit = true;
				else 
					isExit = false;

				swivelMML = new StringBuilder();
				
				// denominator is 20 percent of the frame count and numerator is the scale change
				// per frame. For 10 frames, denominator is 2 and numerator is 0.5.
				actFrames = endFrame - startFrame;
				denominator = 20 * Convert.ToDouble(actFrames) / 100;
				denominator = Math.Round(denominator,4);
				
				try
				{
					numerator = Math.Round(1 / denominator,4);
					// With zero frames, denominator is 0 and 1/0 gives infinity, so the effect
					// falls back to one frame with a full step of 1.
					if(numerator == double.PositiveInfinity || numerator == double.NegativeInfinity)
					{
						actFrames = 1;
						denominator = 1;
						numerator = Math.Round(1 / denominator,4);
					}
				}
				catch
				{
					actFrames = 1;
					denominator = 1;
					numerator = Math.Round(1 / denominator,4);
				}
				// Each swivel call replaces scale steps left by an earlier sub-animation, while
				// alphaSub is left as it was.
				if(this.scaleSub.Count > 0)
					this.scaleSub.Clear();
				// As in the fade, the shared center is only seeded when no multi-point path is
				// already stored.
				if(this.posXSub.Count <= 1 && this.posYSub.Count <= 1)
				{
					this.posXSub.Clear();
					this.posYSub.Clear();
					this.posXSub.Add(posX);
					this.posYSub.Add(posY);
					this.placepointSub = "center";
				}
				if(loop)
				{
					for(int i = 1; i <= actFrames; i++)
					{
						if(!subAnimation)
						{
							if(i == 1)
							{
								swivelMML.Append("\r\n <Remove depth=\"" + depth + "\"" + "/>"); 
								swivelMML.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
							}
							swivelMML.Append("\r\n <frame>");
							if(i != 1)
								swivelMML.Append("\r\n <Remove/>");
							swivelMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
							"\r\n\t<Place id=\"" + clipRefId + "\" " + "pos=\"" + posX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
						}
						// The exit scale starts at 1 and then goes down, up, and down again,
						// clamped at 0. For 10 frames with step 0.5 it runs 0.5, 0, -0.5, -1, then
						// -0.5, 0, 0.5, 1, then 0.5, 0. Negative values flip the clip.
						if(isExit)
						{
							if(i == 1)
							{ 
								scaleX = 1; 
								scaleY = 1; 
							}
							if(i <= 2*denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX - numerator;
									scaleY = 1;
								}
								else
								{
									scaleY = scaleY - numerator;
									scaleX = 1;
								}
							}
							else if(i <= 4*denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX + numerator;
								}
								else
								{
									scaleY = scaleY + numerator;
								}
							}
							else
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX - numerator;
									if(scaleX <= 0)
										scaleX = 0;
								}
								else
								{
									scaleY = scaleY - numerator;
									if(scaleY <= 0)
										scaleY = 0;
								}
							}
						}
						else
						{
							// The entrance scale starts from its initial 0 and then goes up, down,
							// and up again, capped at 1. For 10 frames it runs 0.5, 1, 0.5, 0,
							// -0.5, -1, -0.5, 0, 0.5, 1. The other axis is held at 1.
							if(i <= denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX + numerator;
									scaleY = 1;
								}
								else
								{
									scaleY = scaleY + numerator;
									scaleX = 1;
								}
							}
							else if(i <= 3*denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX - numerator;
								}
								else
								{
									scaleY = scaleY - numerator;
								}
							}
							else
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX + numerator;
									if(scaleX > 1)
										scaleX = 1;
								}
								else
								{
									scaleY = scaleY + numerator;
									if(scaleY > 1)
										scaleY = 1;
								}
							}
						}
						// Outside a sub-animation the scale is written into the open Place tag.
						// Inside one, the pair is stored as an "x,y" string in scaleSub instead.
						if(!subAnimation)
							if(i == actFrames)
							{
								if(isExit)
								{
									swivelMML.Append("alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\" " + "scale=\"" + scaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									// An entrance always ends at a scale of 1,1, whatever the step
									// arithmetic reached.
									swivelMML.Append("alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\" " + "scale=\"" + 1 + "," + 1 + "\" />");
								}
								swivelMML.Append("\r\n <script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
							}
							else
							{
								swivelMML.Append("alpha=\"" + alpha + "\" " + "scale=\"" + scaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" />");
								swivelMML.Append("\r\n </frame>");
							}
						else
							this.scaleSub.Add(scaleX + "," + scaleY);
					}
					if(!subAnimation)
					{
						if(objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + swivelMML.ToString();
						else
							objectMomentFrame.Add(startFrame,swivelMML.ToString());

						swivelMML.Remove(0,swivelMML.Length);
						if(swivelMML != null)
							swivelMML = null;
					}
				}
				else
				{
					// Non-looping swivel writes one Place per timeline frame and advances
					// startFrame as the fade does. Here the last frame gets no play script or
					// closing tags, because no MovieClip was opened.
					for(int i = 1; i <= actFrames; i++)
					{
						if(!subAnimation)
						{
							swivelMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + 
							"\r\n\t<Place id=\"" + clipRefId + "\" " + "pos=\"" + posX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + posY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" ");
						}
						if(isExit)
						{
							if(i == 1)
							{ 
								scaleX = 1; 
								scaleY = 1; 
							}
							if(i <= 2*denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX - numerator;
									scaleY = 1;
								}
								else
								{
									scaleY = scaleY - numerator;
									scaleX = 1;
								}
							}
							else if(i <= 4*denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX + numerator;
								}
								else
								{
									scaleY = scaleY + numerator;
								}
							}
							else
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX - numerator;
									if(scaleX <= 0)
										scaleX = 0;
								}
								else
								{
									scaleY = scaleY - numerator;
									if(scaleY <= 0)
										scaleY = 0;
								}
							}
						}
						else
						{
							if(i <= denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX + numerator;
									scaleY = 1;
								}
								else
								{
									scaleY = scaleY + numerator;
									scaleX = 1;
								}
							}
							else if(i <= 3*denominator)
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX - numerator;
								}
								else
								{
									scaleY = scaleY - numerator;
								}
							}
							else
							{
								if(String.Compare(swivelDirect, dir, true) == 0)
								{
									scaleX = scaleX + numerator;
									if(scaleX > 1)
										scaleX = 1;
								}
								else
								{
									scaleY = scaleY + numerator;
									if(scaleY > 1)
										scaleY = 1;
								}
							}
						}
						if(!subAnimation)
						{
							if(i == actFrames)
							{
								if(isExit)
								{
									swivelMML.Append("alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\" " + "scale=\"" + scaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" />");
								}
								else
								{
									swivelMML.Append("alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\" " + "scale=\"" + 1 + "," + 1 + "\" />");
								}
							}
							else
							{
								swivelMML.Append("alpha=\"" + alpha + "\" " + "scale=\"" + scaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + scaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" />");
							}

							if(objectMomentFrame[startFrame] != null)
								objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + swivelMML.ToString();
							else
								objectMomentFrame.Add(startFrame,swivelMML.ToString());
							// Each frame's markup is stored before startFrame moves on, so frame i
							// lands at the original startFrame plus i - 1.
							startFrame++;
						
							swivelMML.Remove(0,swivelMML.Length);
						}
						if(subAnimation)
						{
							// Sub-animations get one scale pair per frame, in frame order,
							// matching the order of the alphaSub entries from the fade.
							this.scaleSub.Add(scaleX + "," + scaleY);
						}
					}
				}
			}
			catch(Exception ex) 
			{
				// Logged like the other effects; markup already added to objectMomentFrame before
				// the failure stays there.
				if (this.exceptionObj != null) 
				{
					this.exceptionObj.Description = ex.StackTrace + ", " + ex.Message.ToString();
					this.exceptionObj.WriteLog(this.exceptionObj.SetLogFilePath,"XML2Flash_RotatingObjectMML_EC 005",true);
					ex = null;
				}    
			}
		}
    }
}
