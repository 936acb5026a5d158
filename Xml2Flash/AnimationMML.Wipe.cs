/*
 * Generates the frame-by-frame markup for a wipe transition, in which a mask rectangle that grows
 * or shrinks reveals or hides a placed clip. Position and angle are read from clipPos and effect
 * settings from attributeValue. Output goes into objectMomentFrame, a sorted list keyed by frame
 * number, and is concatenated onto whatever text that frame already holds. At startFrame it adds
 * the sound effect and a nested movie clip with one frame per step, and at endFrame the clip's
 * resting placement; mask ids come from the shared MaskId counter.
 */
#region ::File Header::

#region ::Using Directives::
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Globalization;
#endregion

#endregion
namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		#region::Private Methods

		/// <summary>
		/// attributeValue must carry isexit and direction; without them the method ends in the
		/// catch block, and the startFrame and endFrame entries for this clip are not written.
		/// </summary>
		private void CreateMMLForWipeEffect(int startFrame,int endFrame,int depth,StringBuilder clipMML,Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation,bool text)
		{
			StringBuilder tmpClipMML=null;
			int consecutiveFrame=0;
			bool bLoop=false;

			try
			{
				tmpClipMML= new StringBuilder();
				string placePoint="center";
				bool isExit=false;
				string soundElement="";
				double xAngle=0;
				double h=0,width=0,height=0,left=0,top=0;
				double objMaskWidth=0.0,objMaskHeight=0.0,objMaskTop=0.0,objMaskLeft=0.0,tmpLeft=0,tmpTop=0;
				double tmpWidth=0.0,tmpHeight=0.0,maskSize=0.0,tmpAlpha=100.0;
				string[] str;
				if(clipPos["angle"]!=null)
				{
					string angleCheck=clipPos["angle"].ToString();
					// An angle containing a minus is split on '-' and its second piece negated, so
					// "-30" gives ["", "30"] and xAngle = -30.
					if(angleCheck.LastIndexOf("-") !=-1)
					{ 
						str=angleCheck.Split("-".ToCharArray());
						xAngle=-System.Convert.ToDouble(str[1],CultureInfo.InvariantCulture);
					}
					else
						xAngle= System.Double.Parse(clipPos["angle"].ToString(),NumberStyles.Number,System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["left"]!=null)left=System.Double.Parse(clipPos["left"].ToString(),CultureInfo.InvariantCulture);
				if(clipPos["top"]!=null)top=System.Double.Parse(clipPos["top"].ToString(),CultureInfo.InvariantCulture);
				if(clipPos["width"]!=null)width=System.Double.Parse(clipPos["width"].ToString(),CultureInfo.InvariantCulture);
				if(clipPos["height"]!=null)height= Double.Parse(clipPos["height"].ToString(),CultureInfo.InvariantCulture);
				// Exit wipes shrink the mask until the clip is hidden; entry wipes grow it from
				// nothing.
				if(bool.Parse(attributeValue["isexit"].ToString()))
					isExit=true;
				else
					isExit=false;
		
				// The sound effect is placed before the clip markup at startFrame, appended to any
				// text other objects already put there.
				if(objectMomentFrame[startFrame]!=null)
				{
					if(attributeValue["soundeffect"]!=null)
						objectMomentFrame[startFrame]=objectMomentFrame[startFrame]+attributeValue["soundeffect"].ToString();
				}
				else
				{
					if(attributeValue["soundeffect"]!=null)
						objectMomentFrame.Add(startFrame,attributeValue["soundeffect"].ToString());
				}
				
				
				// newclipid, when given, replaces the clip id as the placed symbol.
				if(attributeValue["newclipid"]!=null)
					soundElement=attributeValue["newclipid"].ToString();
				else
					soundElement=clipPos["clipid"].ToString();

				// Loop is on only for "T" in any letter case; any other value turns it off.
				if(attributeValue["loop"]!=null)
				{
					string xLoop=attributeValue["loop"].ToString();
					if(String.Compare(xLoop,"T",true)==0)
						bLoop = true;
					else
						bLoop =false;
				}
					
				// The step count is the frame span; a zero span is treated as 1 in the divisions
				// below so the loop still emits one frame.
				h=endFrame-startFrame;

				objMaskWidth=left;  //p_Left
				objMaskHeight=top;  //p_Top
				string direction = attributeValue["direction"].ToString();
				// Horizontal wipes step the width and every other direction steps the height, with
				// 10 added so the final step overshoots the edge. For example, width 90 over
				// frames 10 to 20 gives h = 10 and tmpWidth = ceil(100/10) = 10.
				switch(direction)
				{ 
					case "msoAnimDirectionLeft":
					  tmpWidth=System.Math.Ceiling((width+10)/(h==0?1:h));
					  break;
					case "msoAnimDirectionRight":
						tmpWidth=System.Math.Ceiling((width+10)/(h==0?1:h));
						break;
					default:
						tmpHeight=System.Math.Ceiling((height+10)/(h==0?1:h));
						break;

				}//switch

				tmpLeft=left;
				tmpTop=top;
				// Runs h+1 times, ctr 0 through h inclusive, so the last step reaches a full or
				// empty mask.
				for(int ctr=0;ctr<=h;ctr++)
				{
					// Incremented before use so every mask shape, across all calls, gets a fresh
					// id.
					MaskId=MaskId+1;
					if(ctr==0)
						tmpClipMML.Append("\r\n\t<Remove depth=\""+depth+"\" />\r\n<MovieClip depth=\""+depth+"\" >");
					tmpClipMML.Append("\r\n\t<frame>");
					// From the second frame on, the previous frame's mask and clip are removed
					// before the new ones are drawn.
					if (ctr!=0)
						tmpClipMML.Append("\r\n\t   <Remove/>");
					tmpClipMML.Append("\r\n\t<Shape id=\"maskingShapeId"+depth+"_"+MaskId+"\" flags=\"mask\">");
					tmpClipMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
				
					string direct=attributeValue["direction"].ToString();
					switch(direct)
					{
					case "msoAnimDirectionLeft":
						if(isExit)
						{
							// Left exit moves the mask's left edge right by one step per frame
							// while shrinking it. With the numbers above, ctr 8 gives 90 - 10*9 =
							// 0, and alpha drops to 0 and stays 0 for all later frames, since
							// tmpAlpha is never reset.
							maskSize=width-tmpWidth*(ctr+1);
							if(maskSize <=0)
								tmpAlpha=0;
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth+tmpWidth*(ctr+1),CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString(maskSize,CultureInfo.InvariantCulture)+","+System.Convert.ToString(height,CultureInfo.InvariantCulture)+"\" />");
						}
						else
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString((tmpWidth*ctr)==0?0.1:(tmpWidth*ctr),CultureInfo.InvariantCulture)+","+System.Convert.ToString(height,CultureInfo.InvariantCulture)+"\" />");
						break;
					case "msoAnimDirectionRight":
						if(isExit)
						{
							// Right exit keeps the left edge fixed and shortens the width by one
							// step per frame.
							maskSize=width-tmpWidth*ctr;
							if(maskSize <=0)
								tmpAlpha=0;
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString(maskSize,CultureInfo.InvariantCulture)+","+System.Convert.ToString(height,CultureInfo.InvariantCulture)+"\" />");
						}
						else
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth+width-tmpWidth*ctr,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString((tmpWidth*ctr)==0?0.1:(tmpWidth*ctr),CultureInfo.InvariantCulture)+","+System.Convert.ToString(height,CultureInfo.InvariantCulture)+"\" />");
						break;
					case "msoAnimDirectionUp":
						if(isExit)
						{
							// Up exit pushes the top edge down while shrinking the height; up
							// entry grows downward from the top.
							maskSize=height-tmpHeight*ctr;
							if(maskSize <=0)
								tmpAlpha=0;
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight+tmpHeight*ctr,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString(width,CultureInfo.InvariantCulture)+","+System.Convert.ToString(maskSize,CultureInfo.InvariantCulture)+"\" />");
						}
						else
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString(width,CultureInfo.InvariantCulture)+","+System.Convert.ToString((tmpHeight*ctr)==0?0.1:(tmpHeight*ctr),CultureInfo.InvariantCulture)+"\" />");
						break; 
					// Down and any unrecognised direction use a mask 6 wider than the clip; entry
					// grows upward from the bottom edge.
					default:
						if(isExit)
						{
							maskSize=height-tmpHeight*ctr;
							if(maskSize <=0)
								tmpAlpha=0;
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString(width+6,CultureInfo.InvariantCulture)+","+System.Convert.ToString(maskSize,CultureInfo.InvariantCulture)+"\" />");
						}
						else
							tmpClipMML.Append("\r\n\t<Rect pos=\""+System.Convert.ToString(objMaskWidth,CultureInfo.InvariantCulture)+","+System.Convert.ToString(objMaskHeight+height-tmpHeight*ctr,CultureInfo.InvariantCulture)+"\" size=\""+System.Convert.ToString(width+6,CultureInfo.InvariantCulture)+","+System.Convert.ToString((tmpHeight*ctr)==0?0.1:(tmpHeight*ctr),CultureInfo.InvariantCulture)+"\" />");
						break;
					}//switch
					tmpClipMML.Append("\r\n\t</Shape>");
					tmpClipMML.Append("\r\n\t<Mask id=\"maskingShapeId"+depth+"_"+MaskId+"\" angle=\""+ xAngle.ToString(CultureInfo.InvariantCulture) +"\" >");
					// The clip is placed by its centre, so half the width and height are added to
					// the top-left corner.
					tmpClipMML.Append("\r\n\t<Place id=\""+soundElement+"\" placepoint=\""+placePoint+"\" angle=\""+ xAngle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+System.Convert.ToString(tmpLeft+width/2,CultureInfo.InvariantCulture)+","+System.Convert.ToString(tmpTop+height/2,CultureInfo.InvariantCulture)+"\" alpha=\""+tmpAlpha+"\" />");
					tmpClipMML.Append("\r\n\t</Mask>");

					// Only the last step closes the nested movie clip, with a script that restarts
					// it when looping or stops it otherwise.
					if(ctr==h)
						if(bLoop)
							tmpClipMML.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
						else
							tmpClipMML.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
					else
						tmpClipMML.Append("\r\n\t</frame>");
					
				}//for
				// The whole nested clip is appended at startFrame, after any sound text added
				// above.
				if(objectMomentFrame[startFrame]!=null)
					objectMomentFrame[startFrame]=objectMomentFrame[startFrame]+tmpClipMML.ToString();
				else
					objectMomentFrame.Add(startFrame,tmpClipMML.ToString());
				// The builder is emptied so it can be reused for the endFrame markup.
				tmpClipMML.Remove(0,tmpClipMML.Length);
				// Non-looping wipes replace the animated clip at endFrame with a plain placement:
				// alpha 0 after an exit, 100 after an entry. Looping wipes add nothing here.
				if(!bLoop)
					if(isExit)
						tmpClipMML.Append("\r\n\t  <Remove depth=\""+depth+"\" />\r\n\t   <Place id=\""+soundElement+"\" placepoint=\""+placePoint+"\" depth=\""+depth+"\" angle=\""+ xAngle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+System.Convert.ToString(left+width/2,CultureInfo.InvariantCulture)+","+System.Convert.ToString(top+height/2,CultureInfo.InvariantCulture)+"\" alpha=\""+0+"\" />");
					else
						tmpClipMML.Append("\r\n\t  <Remove depth=\""+depth+"\" />\r\n\t   <Place id=\""+soundElement+"\" placepoint=\""+placePoint+"\" depth=\""+depth+"\" angle=\""+ xAngle.ToString(CultureInfo.InvariantCulture) +"\" pos=\""+System.Convert.ToString(left+width/2,CultureInfo.InvariantCulture)+","+System.Convert.ToString(top+height/2,CultureInfo.InvariantCulture)+"\" alpha=\""+100+"\" />");

				if(objectMomentFrame[endFrame]!=null)
					objectMomentFrame[endFrame]=objectMomentFrame[endFrame]+tmpClipMML.ToString();
				else
					objectMomentFrame.Add(endFrame,tmpClipMML.ToString());
				tmpClipMML.Remove(0,tmpClipMML.Length);

				if(tmpClipMML!=null)
					tmpClipMML=null;
			}
			catch(Exception excp)
			{
				// Errors are logged only when exceptionObj exists, and are not rethrown in either
				// case.
				if(exceptionObj != null)
				{
					exceptionObj.Description = excp.StackTrace + ", " +excp.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath,"XML2Flash_CreateMMLForWipeEffect_EC 005", true);
					excp = null;
				}
			}
		} 

		#endregion
		
	}
}
