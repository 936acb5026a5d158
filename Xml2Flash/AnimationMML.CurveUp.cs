/*
 * Builds the markup for a "curve up" effect, in which a clip moves along an elliptical path from
 * CalculateEllipse while its alpha and size change step by step. The result is stored in
 * objectMomentFrame, keyed by timeline frame. clipPos supplies the clip's position, size and
 * angle, and attributeValue selects entry or exit, looping, a replacement clip id and a sound
 * effect. With looping, every step becomes an inner frame of one nested MovieClip stored at
 * startFrame; without it, each step is stored under its own frame from startFrame onward. With
 * subAnimation set, no markup is written; path points and a fixed size value go into the class
 * fields posXSub, posYSub and alphaSub instead.
 */
#region Using directives

using System;
using System.Text;
using System.Collections;
using System.Resources;
using System.Globalization;
using WelteVan.APException;

#endregion

namespace PRIRIRIO.Xml2Flash
{ 
	internal partial class AnimationMML
	{ 
		//Method to create mml for Curve Up
		private void CreateMMLForCurveUpEffect(int startFrame, int endFrame, int depth, 
			StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation)
		{
			// posX and posY are the ellipse start point passed to CalculateEllipse; they stay 0
			// when attributeValue has no "isexit" key.
			double posX = 0;
			double posY = 0;
			double alphaStep = 0;
			// Fixed ellipse dimensions for CalculateEllipse, independent of the clip's own size.
			double width = 200;
			double height = 150;
			double left = 0;
			double top = 0;
			// These first hold the clip size from clipPos, used only for centering, and are later
			// overwritten with percentage constants that drive the scale ramp.
			double sizeWidth = 0;
			double sizeHeight = 0;
			double rotation =  0;
			// The one value recorded into alphaSub for every sub-animation step: 100 for exit, 0
			// for entry.
			double size = 0; 
			double sizeStep = 0;
	  
			int inFrame = 0;
			int startAngle = 0; 
			int endAngle = 0;
			int step = 0;
			// Index into alCurveUp for the entry path; it starts at 0 and is clamped to the last
			// point.
			int animatePos = 0;
			int deal= 0;	
			bool exit=false; 
			bool clockwise=false; 
			// Becomes "center" for rotated clips and is written as the placepoint of every Place
			// tag.
			string aligned="left"; 
			StringBuilder curveMML = null;
			bool loopAttrValue = false;
        
			try
			{     
				// The sound effect is joined to any markup already stored at startFrame, so that
				// frame's content is kept and this effect's output follows the sound.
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

				// A "newclipid" attribute replaces the clip id from clipPos in every Place tag.
				string clipId="";  
				if(attributeValue["newclipid"] != null)
					clipId=attributeValue["newclipid"].ToString(); 
				else
					clipId=clipPos["clipid"].ToString();                      
            
				if (clipPos["angle"] != null)
				{
					string angleValue = clipPos["angle"].ToString();
					// A value containing '-' is split on that character and its second piece
					// negated, so "-30" yields pieces "" and "30" and a rotation of -30; other
					// values are parsed with the current culture.
					if (angleValue.LastIndexOf("-") != -1)
					{
						string[] angle = angleValue.Split(new Char[] { '-' });
						rotation = -Convert.ToDouble(angle[1]);
					}
					else
						rotation = double.Parse(clipPos["angle"].ToString(), NumberStyles.Number, NumberFormatInfo.CurrentInfo);
				}


				// Position and size are parsed with the invariant culture, so "12.5" reads as 12.5
				// on any locale.
				if (clipPos["left"] != null)
					left = double.Parse(clipPos["left"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

				if (clipPos["top"] != null)
					top = double.Parse(clipPos["top"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

				if (clipPos["width"] != null) 
					sizeWidth = double.Parse(clipPos["width"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

				if (clipPos["height"] != null)
					sizeHeight = double.Parse(clipPos["height"].ToString(), NumberStyles.Number, NumberFormatInfo.InvariantInfo);

              
				// Only "T", in any case, turns looping on.
				if (attributeValue["loop"] != null)
				{
					string loopValue=attributeValue["loop"].ToString();
					if (string.Compare(loopValue,"T",true)==0)
						loopAttrValue = true;
					else
						loopAttrValue = false;
				}

				// The sub-animation buffers are emptied before this effect fills them; loopSub is
				// set here but never cleared.
				if(subAnimation)
				{
					posXSub.Clear();
					posYSub.Clear();
					if(alphaSub.Count >0)
						alphaSub.Clear();
					if(loopAttrValue)
						loopSub = true;
				}
                
				// Boolean.Parse throws on anything but "true" or "false", ending the method
				// through the outer catch. Exit sweeps clockwise from 90 to 300 degrees, entry
				// counter-clockwise from 270 to 180, both starting 200 units below the clip's top.
				if (attributeValue["isexit"] != null)
					if (Boolean.Parse(attributeValue["isexit"].ToString()))
					{
						exit = true;
						posX = left; 
						posY = top + 200;
						size=100;
						startAngle = 90; 
						clockwise=true; 
						endAngle = 300;
					}
					else
					{
						exit = false;
						size=0;
						posX = left; 
						posY = top + 200;
						startAngle = 270; 
						clockwise=false; 
						endAngle = 180;
					}
				// A rotated clip is placed by its center, so the start point moves by half the
				// clip size; this must run before sizeWidth and sizeHeight are overwritten below.
				if(rotation!=0)
				{ 
					aligned="center" ;
					posX+=sizeWidth/2;
					posY+=sizeHeight/2;
				}
              #region EllipiticalEngine Attributes

				// The absolute span, so reversed start and end frames give the same step count.
				step = endFrame - startFrame;
				if (step < 0)
					step = -step;

				int outFrame = 0 ; 
				int animationFrame = 0;

				// Convert.ToInt32 rounds halves to even. Example step 10: inFrame 5, outFrame 2,
				// inFrame becomes 3, animationFrame 10-5=5; the path gets about half the span.
				inFrame = Convert.ToInt32(step - 0.5 * step);
				outFrame = Convert.ToInt32(inFrame - 0.6 * inFrame);
				inFrame -= outFrame;
				animationFrame = step - (inFrame + outFrame);

				 
              #endregion

				
				// Each returned point's ToString gives "x,y": it is written straight into pos
				// attributes and split on ',' for the sub buffers.
				ArrayList alCurveUp = CalculateEllipse(posX,posY,width,height,startAngle,endAngle,animationFrame,clockwise,false,false,left,top);       

				try
				{
					// Double division by zero gives infinity rather than throwing, hence the
					// infinity check; alphaStep is recomputed just below in any case.
					alphaStep=100d/outFrame;
					if(alphaStep == Double.PositiveInfinity || alphaStep == Double.NegativeInfinity)
					{  
						inFrame = 0;
						outFrame = 0;
						alphaStep=100;
					}
				}
				catch
				{
					inFrame = 0;
					outFrame = 0;
					alphaStep=100;
				}
				curveMML = new StringBuilder();
				animatePos=0;


				// The fade rate spreads over the whole span: step 10 gives 10 per step.
				alphaStep = 100d/step; 
				// sizeStep is negative in both cases, so subtracting it grows the clip and adding
				// it shrinks it. Step 10 gives -3 for exit and -8 for entry.
				if(exit)
				{
					sizeHeight = 130;
					sizeWidth = 100;
                    
					sizeStep=sizeWidth-sizeHeight;
					sizeStep /= step;
				}
				else
				{
					sizeHeight = 180;
					sizeWidth = 100;
                    
					sizeStep=sizeWidth-sizeHeight;
					sizeStep /= step;
				}
				// All steps go into one MovieClip at depth, after removing whatever occupied that
				// depth; each step after the first clears the previous frame's content with a bare
				// Remove.
				if(loopAttrValue)
				{
					// Loop animation is TRUE only 
					for(deal=1; deal<=step; deal++)
					{   
						if(!subAnimation)
						{
							if(deal==1)
							{
								curveMML.Append("\r\n <Remove depth=\"" +depth+"\"/>");
								curveMML.Append("\r\n <MovieClip depth=\"" +depth+"\" >");
							
							}
							curveMML.Append("\r\n <frame>");
							if(deal!=1)
								curveMML.Append("\r\n <Remove/>");
						}

						// Exit reads alCurveUp[deal], skipping index 0. Step 10: alpha is
						// 100-30*deal (40 at deal 2), size 130+3*deal; once deal reaches the point
						// count the clip holds the last point, size 130+12*deal, and the final
						// step ends at alpha 0 and 250%.
						if(exit)
							if(deal >= alCurveUp.Count)
								if(!subAnimation)
									if(deal==step)
									curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
										"\r\n	<Place id=\"" + clipId + "\" " +
										"pos=\"" + alCurveUp[alCurveUp.Count-1] + "\" " +
										"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
										"alpha=\"" + 0 + "\" placepoint=\"" + aligned + "\" " + 
										"size=\"" + Convert.ToString(sizeHeight-sizeStep*deal*4 , CultureInfo.InvariantCulture)+"%\"/>");
									else
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + alCurveUp[alCurveUp.Count-1] + "\" " +
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + (100 -alphaStep*deal*3).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"" + Convert.ToString(sizeHeight-sizeStep*deal*4 , CultureInfo.InvariantCulture) + "%\" />");
								else
								{
									// Sub mode records the held last point plus the fixed size
									// value, one entry per step.
									string[] tempPosition = alCurveUp[alCurveUp.Count-1].ToString().Split(new Char[] {','});
									posXSub.Add(tempPosition[0]);
									posYSub.Add(tempPosition[1]);
									alphaSub.Add(size);
								}
							else
								if(!subAnimation)
								if(deal==1)
									curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
										"\r\n	<Place id=\"" + clipId + "\" " + 
										"pos=\"" + alCurveUp[deal] + "\" " +
										"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
										"alpha=\"" + (100 -alphaStep*deal*3).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
										"size=\"" + 100 + "%\" />");
								else
									curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
										"\r\n	<Place id=\"" + clipId + "\" " +
										"pos=\"" + alCurveUp[deal] + "\" " +
										"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
										"alpha=\"" + (100 -alphaStep*deal*3).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
										"size=\"" + Convert.ToString(sizeHeight-sizeStep*deal , CultureInfo.InvariantCulture)+"%\" />"); 
							else
							{
								// Sub mode records the same point the markup would use.
								string[] tempPosition = alCurveUp[deal].ToString().Split(new Char[] {','});
								posXSub.Add(tempPosition[0]);
								posYSub.Add(tempPosition[1]);
								alphaSub.Add(size);
							}
						else
						{ 
							
							// Entry walks the path from index 0, one point per step; since the
							// path is shorter than the span, the clamp holds the clip on the last
							// point afterwards.
							if(animatePos>alCurveUp.Count-1)
								animatePos = alCurveUp.Count-1;

							if(!subAnimation)
								if(deal==step)
								{
									// The final entry step puts an unrotated clip back at its own
									// left and top; a rotated one stays on the current path point.
									// Both are opaque at 100%.
									if(rotation == 0)
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + left + "," + top + "\" " + 
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + 100 + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"100%\" />");
									else
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + alCurveUp[animatePos].ToString() + "\" " +
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + 100 + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"100%\" />");
								}
								else
								{
									string []tempPosition;

									// Entry shrinks from above. Step 10, deal 3: 180-8*3*1.5=144%
									// at alpha 10*3*1.5=45; from deal 6 the size would fall to 118
									// or below and is written as 100%.
									double tempSize = sizeHeight + sizeStep * deal * 1.5;

									tempPosition=alCurveUp[animatePos].ToString().Split(new Char[] {','});
									if(tempSize<=118)
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + alCurveUp[animatePos].ToString() + "\" " +
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + (alphaStep*deal*1.5).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"" + 100 + "%\" />");
									else
									curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
										"\r\n	<Place id=\"" + clipId + "\" " +
										"pos=\"" + alCurveUp[animatePos].ToString() + "\" " +
										"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
										"alpha=\"" + (alphaStep*deal*1.5).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
										"size=\"" + Convert.ToString(tempSize, CultureInfo.InvariantCulture) + "%\" />"); 
								}
							else
							{
								// Sub mode stores the current path point split into x and y.
								string[] tempPosition = alCurveUp[animatePos].ToString().Split(new Char[] {','});
								posXSub.Add(tempPosition[0]);
								posYSub.Add(tempPosition[1]);
								alphaSub.Add(size);
							}

							// Only the entry branch advances animatePos.
							animatePos++;
						}  
							
						// The last step closes the frame and the MovieClip and adds a script that
						// starts the nested clip playing.
						if(!subAnimation)
							if(deal==step)
								curveMML.Append("\r\n<script>this.play();</script>\r\n</frame>\r\n</MovieClip>"); 
							else
								curveMML.Append("\r\n </frame>"); 
					}
					// The whole nested clip is joined to the startFrame entry at once, after any
					// sound effect stored there.
					if(!subAnimation)
					{
						if(objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame]+curveMML.ToString();
						else
							objectMomentFrame.Add(startFrame,curveMML.ToString());
						curveMML.Remove(0,curveMML.Length);
						curveMML = null;
					}
				}
				else
				{
					// The same per-step rules without frame or MovieClip wrappers: each step's
					// Remove and Place pair goes straight onto the main timeline.
					for(deal=1; deal<=step; deal++)
					{   

						// Exit rules match the loop branch: index deal, then the held last point
						// with faster growth and zero alpha on the final step.
						if(exit) if(deal >= alCurveUp.Count)
								if(!subAnimation)
									if(deal==step)
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
									"\r\n	<Place id=\"" + clipId + "\" " +
									"pos=\"" + alCurveUp[alCurveUp.Count-1] + "\" " +
									"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
									"alpha=\"" + 0 + "\" placepoint=\"" + aligned + "\" " + 
									"size=\"" + Convert.ToString(sizeHeight-sizeStep*deal*4 , CultureInfo.InvariantCulture)+"%\"/>");
									else
									curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
										"\r\n	<Place id=\"" + clipId + "\" " +
										"pos=\"" + alCurveUp[alCurveUp.Count-1] + "\" " +
										"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
										"alpha=\"" + (100 -alphaStep*deal*3).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
										"size=\"" + Convert.ToString(sizeHeight-sizeStep*deal*4 , CultureInfo.InvariantCulture) + "%\" />");
								else
								{
									// Sub mode records the held last point once per remaining
									// step.
									string[] tempPosition = alCurveUp[alCurveUp.Count-1].ToString().Split(new Char[] {','});
									posXSub.Add(tempPosition[0]);
									posYSub.Add(tempPosition[1]);
									alphaSub.Add(size);
								}
							else
								if(!subAnimation)
									if(deal==1)
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
									"\r\n	<Place id=\"" + clipId + "\" " + 
									"pos=\"" + alCurveUp[deal] + "\" " +
									"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
									"alpha=\"" + (100 -alphaStep*deal*3).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
									"size=\"" + 100 + "%\" />");
									else
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + alCurveUp[deal] + "\" " +
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + (100 -alphaStep*deal*3).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"" + Convert.ToString(sizeHeight-sizeStep*deal , CultureInfo.InvariantCulture) + "%\" />"); 
								else
								{
									// Sub mode records the point at index deal.
									string[] tempPosition = alCurveUp[deal].ToString().Split(new Char[] {','});
									posXSub.Add(tempPosition[0]);
									posYSub.Add(tempPosition[1]);
									alphaSub.Add(size);
								}
						else
						{

							// Clamp keeps entry on the last path point once the path is used up.
							if(animatePos>alCurveUp.Count-1)
								animatePos = alCurveUp.Count-1;

							// The final step restores an unrotated clip to left and top.
							if(!subAnimation)
								if(deal==step)
								{
									if(rotation == 0)
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + left + "," + top + "\" " + 
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + 100 + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"100%\" />");
									else
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + alCurveUp[animatePos].ToString() + "\" " +
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + 100 + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"100%\" />");
								}
								else
								{
									string []tempPosition;
								
									// Same shrink ramp as the loop branch; 118 is the cut-off
									// below which 100% is written.
									double tempSize = sizeHeight + sizeStep * deal * 1.5;

									tempPosition=alCurveUp[animatePos].ToString().Split(new Char[] {','});
									if(tempSize <= 118)
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
											"\r\n	<Place id=\"" + clipId + "\" " +
											"pos=\"" + alCurveUp[animatePos].ToString() + "\" " +
											"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
											"alpha=\"" + (alphaStep*deal*1.5).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
											"size=\"" + 100 + "%\" />");
									else
										curveMML.Append("\r\n	<Remove depth=\"" + depth +"\" />" + 
										"\r\n	<Place id=\"" + clipId + "\" " +
										"pos=\"" + alCurveUp[animatePos].ToString() + "\" " +
										"angle=\"" + rotation.ToString(CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" " +
										"alpha=\"" + (alphaStep*deal*1.5).ToString(CultureInfo.InvariantCulture) + "\" " +	"placepoint=\"" + aligned + "\" " + 
										"size=\"" + Convert.ToString(tempSize, CultureInfo.InvariantCulture) + "%\" />"); 
								}
							else
							{
								// Sub mode stores the entry path point for this step.
								string[] tempPosition = alCurveUp[animatePos].ToString().Split(new Char[] {','});
								posXSub.Add(tempPosition[0]);
								posYSub.Add(tempPosition[1]);
								alphaSub.Add(size);
							}

							animatePos++;
						}
						// Each step is stored at the current startFrame, which is then advanced,
						// so step n lands at the original startFrame plus n-1; the first step
						// follows any sound effect stored there.
						if(!subAnimation)
						{
							if(objectMomentFrame[startFrame] != null)
								objectMomentFrame[startFrame] = objectMomentFrame[startFrame]+curveMML.ToString();
							else
								objectMomentFrame.Add(startFrame,curveMML.ToString());
							startFrame++;
							curveMML.Remove(0,curveMML.Length);
            
						}
					}
				}
			}
			catch(Exception ex)
			{ 
				// Without exceptionObj the exception is dropped silently; either way the caller
				// sees a normal return, with any entries already written left in place.
				if(exceptionObj!=null)
				{
					exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString(); 
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath,"XML2Flash_CurveUpEffect_EC ",true);
					ex=null;
				}
			}
		} 
	}
}
