/*
 * Builds the markup for a split animation of one placed clip and stores it, keyed by frame number,
 * in the caller's objectMomentFrame list. Settings come from the attributeValue and clipPos
 * tables. At startFrame it writes one MovieClip whose frames each hold a mask of two rectangles
 * that grow or shrink by a fixed step, and at endFrame it places the clip again in its final
 * state. Markup already stored under either frame is kept, and the new text is appended after it.
 * MaskId is a class field, so mask shape ids stay distinct across calls, and failures are logged
 * through exceptionObj rather than thrown.
 */
namespace PRIRIRIO.Xml2Flash
{
	using System;
	using System.Xml.Xsl;
	using System.Text;
	using System.Collections;
	using System.Globalization;

	using WelteVan.APException;
 
	internal partial class AnimationMML
	{
		#region CreateMMLForSplitEffect
		/// <summary>
		/// startFrame and endFrame are the objectMomentFrame keys that receive the animated clip
		/// and the final placement. depth is used both as the display depth and inside each mask
		/// shape id.
		/// </summary>
		private void CreateMMLForSplitEffect(int startFrame,int endFrame,int depth,
			StringBuilder clipMML, Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation,bool text)
		{
			StringBuilder localMML = null;
			bool isLoop = false;
			
			try
			{
				localMML=new StringBuilder();
				
				double clip_left=0,clip_top=0,clip_width=0,clip_height=0;
				double mask_left=0,mask_top=0;
				double angle=0;
				double placePointX =0,placePointY =0;
				bool isExit=false;
				String placepoint="center";
				// A missing direction or isexit entry makes ToString throw; the catch below then
				// logs it and no clip markup is stored. Known mso direction names are shortened to
				// the codes tested in the frame loop. Any other value stays unchanged, matches
				// none of the Rect branches, and leaves the mask shape with only a fill.
				String split_effect_direction = attributeValue["direction"].ToString();
				switch (split_effect_direction) 
				{
					case "msoAnimDirectionHorizontalIn":
						split_effect_direction="hIn";
						break;
					case "msoAnimDirectionHorizontalOut":
						split_effect_direction="hOut";
						break;
					case "msoAnimDirectionVerticalIn":
						split_effect_direction="vIn";
						break;
					case "msoAnimDirectionVerticalOut":
						split_effect_direction="vOut";
						break;
				}
				
				if(clipPos["angle"]!=null)
				{
					string anglestring=clipPos["angle"].ToString();
					// A value containing a minus sign is split on it and the part after the first
					// minus is negated, so "-30" gives -30; other values are parsed with the
					// invariant culture.
					if (anglestring.LastIndexOf("-")!=-1)
					{
						string[] fromat=anglestring.Split('-');
						angle=-Convert.ToDouble(fromat[1]);
					}
					else
						angle=double.Parse(clipPos["angle"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}
				// Any missing position or size stays 0.
				if(clipPos["left"]!=null)
					clip_left=double.Parse(clipPos["left"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				if(clipPos["top"]!=null)
					clip_top=double.Parse(clipPos["top"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				if(clipPos["width"]!=null)
					clip_width=double.Parse(clipPos["width"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				if(clipPos["height"]!=null)
					clip_height=double.Parse(clipPos["height"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				if(bool.Parse(attributeValue["isexit"].ToString()))
					isExit=true;
				else
					isExit=false;
				// The SortedList indexer returns null for an absent key, so the sound effect is
				// either appended to text already stored at startFrame or added as a new entry,
				// ahead of the clip markup appended later.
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
				String clipUID;
				// When newclipid is present, it replaces the clipPos id as the symbol placed
				// inside the mask and at endFrame.
				if(attributeValue["newclipid"]!=null)
					clipUID=attributeValue["newclipid"].ToString();
				else
					clipUID=clipPos["clipid"].ToString();

				if(attributeValue["loop"]!=null)
				{
					string loop=attributeValue["loop"].ToString();
					// Only "T", in any case, turns looping on; without a loop entry isLoop stays
					// false.
					if (string.Compare(loop,"T", true) ==0)
						isLoop=true;
					else
						isLoop=false;
				}

				// The mask starts at the clip's top-left corner, and every Rect below is laid out
				// from that corner.
				clip_left=mask_left=clip_left;
				clip_top=mask_top=clip_top;
				// Each step is half the clip size divided by the frame span, rounded to two
				// places; with no span the divisor is 1. Example: height 100 over frames 10 to 20
				// gives 5 per frame, so by the last of the frames i = 0..10 each band is 50 high,
				// half the clip.
				double totalFrames=(endFrame-startFrame);
				double mask_widthIncrement=Math.Round(clip_width/2/(totalFrames==0?1:totalFrames),2);
				double mask_heightIncrement=Math.Round(clip_height/2/(totalFrames==0?1:totalFrames),2);

				placePointX=mask_left;
				placePointY=mask_top;
				// i runs from 0 to totalFrames inclusive, so a span of 10 writes 11 frames.
				for(int i=0;i<=totalFrames;i++)
				{
					// Bumping the field each frame gives every mask shape its own id, built from
					// depth and MaskId.
					MaskId++;
					// Only the first frame clears the depth and opens the MovieClip at the clip's
					// top-left corner. Later frames start with a bare Remove instead, so the
					// previous frame's mask and content are replaced.
					if (i ==0)
						localMML.Append("\r\n\t<Remove depth=\""+depth+"\" />\r\n"+"<MovieClip depth=\""+depth+"\" pos=\""+placePointX+","+placePointY+"\" >");
					localMML.Append("\r\n\t<frame>");
					if (i != 0)
						localMML.Append("\r\n\t   <Remove/>");
					localMML.Append("\r\n\t<Shape id=\"maskingShapeId"+(depth)+"_"+MaskId+"\" flags=\"mask\">");
					localMML.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
					// hIn exit: the top band starts at top plus step*i and the bottom band at the
					// middle, both half minus step*i high, so rows are cut away from both edges
					// toward the middle. A zero size becomes 0.1 here and in every branch.
					if (split_effect_direction.ToString()=="hIn")
					{
						if(isExit)
						{
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+mask_heightIncrement*i,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString((clip_height/2-mask_heightIncrement*i)==0?0.1:(clip_height/2-mask_heightIncrement*i),CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+clip_height/2,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString((clip_height/2-mask_heightIncrement*i)==0?0.1:(clip_height/2-mask_heightIncrement*i),CultureInfo.InvariantCulture)+"\" />");
						}
						else
						{
							// Entrance: two bands of height step*i grow from the top edge and from
							// the bottom edge toward the middle.
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_heightIncrement*i==0?0.1:mask_heightIncrement*i,CultureInfo.InvariantCulture)+"\" />");
							// While step*i is under half the height, the bottom band sits at
							// bottom minus step*i. Once it reaches half (i = 10 in the example
							// above, where 50 < 50 fails), it is pinned at the middle and covers
							// exactly the lower half.
							if (mask_top+clip_height/2<mask_top+clip_height-(mask_heightIncrement*i))
								localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+clip_height-(mask_heightIncrement*i),CultureInfo.InvariantCulture)+
									"\" size=\""+Convert.ToString(clip_width+4,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_heightIncrement*i==0?0.1:mask_heightIncrement*i,CultureInfo.InvariantCulture)+"\" />");
							else
								localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+clip_height/2,CultureInfo.InvariantCulture)+
									"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_heightIncrement*i==0?0.1:mask_heightIncrement*i,CultureInfo.InvariantCulture)+"\" />");
						}
					}
					else	if (split_effect_direction.ToString()=="hOut")
					{
						// hOut exit: the top band covers from the top to middle minus step*i, and
						// the bottom band from middle plus step*i to the bottom, so the gap opens
						// from the middle outward.
						if(isExit)
						{
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString(((clip_height/2 - mask_heightIncrement*i)==0)?0.1:(clip_height/2-mask_heightIncrement*i),CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+clip_height/2+mask_heightIncrement*i,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString((clip_height/2-mask_heightIncrement*i)==0?0.1:(clip_height/2-mask_heightIncrement*i),CultureInfo.InvariantCulture)+"\" />");
						}
						else
						{
							// Entrance: both bands start at the middle, one extending up and one
							// down by step*i, so the clip shows from the center outward.
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+clip_height/2-mask_heightIncrement*i,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_heightIncrement*i==0?0.1:mask_heightIncrement*i,CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top+clip_height/2,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(clip_width,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_heightIncrement*i==0?0.1:mask_heightIncrement*i,CultureInfo.InvariantCulture)+"\" />");
						}
					}
					else if (split_effect_direction.ToString()=="vIn")
					{
						// vIn and vOut repeat the horizontal cases along the width, using
						// mask_widthIncrement and full-height columns.
						if(isExit)
						{
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left+mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString((clip_width/2-mask_widthIncrement*i)==0?0.1:(clip_width/2-mask_widthIncrement*i),CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left+clip_width/2,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString((clip_width/2-mask_widthIncrement*i)==0?0.1:(clip_width/2-mask_widthIncrement*i),CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
						}
						else
						{
							// Entrance: columns of width step*i grow in from the left and right
							// edges.
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(mask_widthIncrement*i==0?0.1:mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left+clip_width-mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(mask_widthIncrement*i==0?0.1:mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
						}
					}
					else if(split_effect_direction.ToString()=="vOut")
					{
						if(isExit)
						{
							// Exit: the columns shrink from the center line toward the left and
							// right edges.
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString((clip_width/2-mask_widthIncrement*i)==0?0.1:(clip_width/2-mask_widthIncrement*i),CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left+clip_width/2+mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString((clip_width/2-mask_widthIncrement*i)==0?0.1:(clip_width/2-mask_widthIncrement*i),CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
						}
						else
						{
							// Entrance: columns grow out from the vertical center line, one
							// leftward and one rightward.
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left+clip_width/2-mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(mask_widthIncrement*i==0?0.1:mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
							localMML.Append("\r\n\t<Rect pos=\""+Convert.ToString(mask_left+clip_width/2,CultureInfo.InvariantCulture)+","+Convert.ToString(mask_top,CultureInfo.InvariantCulture)+
								"\" size=\""+Convert.ToString(mask_widthIncrement*i==0?0.1:mask_widthIncrement*i,CultureInfo.InvariantCulture)+","+Convert.ToString(clip_height,CultureInfo.InvariantCulture)+"\" />");
						}	
					}
					
					localMML.Append("\r\n\t</Shape>");
					// The Mask tag refers to the shape just written by its id and applies the same
					// placepoint and angle as the clip.
					localMML.Append("\r\n\t<Mask id=\"maskingShapeId"+(depth)+"_"+MaskId+"\" placepoint=\""+placepoint+"\" angle=\""+angle.ToString(CultureInfo.InvariantCulture)+"\">");
					// The clip is placed relative to the MovieClip origin, so its position is the
					// clip center minus the corner. For width 200 and height 100 this is 100,50,
					// whatever the clip's page position.
					localMML.Append("\r\n\t<Place id=\""+clipUID+"\" placepoint=\""+placepoint+"\" angle=\""+angle.ToString(CultureInfo.InvariantCulture)+"\" pos=\""+Convert.ToString((clip_left+clip_width/2-placePointX),CultureInfo.InvariantCulture)+","+Convert.ToString((clip_top+clip_height/2-placePointY),CultureInfo.InvariantCulture)+"\" alpha=\""+100+"\" />");
					
					localMML.Append("\r\n\t</Mask>");
					// The last frame closes the MovieClip; a loop gets a play script, otherwise
					// stop keeps the final mask on screen.
					if(i==totalFrames)
					{
						if(isLoop)
							localMML.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
						else
							localMML.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
					}
					else
					{
						localMML.Append("\r\n\t</frame>");
					}
				}
				// The whole MovieClip is appended after anything already at startFrame, including
				// the sound effect added above.
				if(objectMomentFrame[startFrame]!=null)
					objectMomentFrame[startFrame]=objectMomentFrame[startFrame]+localMML.ToString();
				else
					objectMomentFrame.Add(startFrame,localMML.ToString());
				
				// The builder is emptied and reused for the endFrame markup.
				localMML.Remove(0,localMML.Length);
				// Without looping, endFrame replaces the animated clip at this depth with a plain
				// placement at the clip center: alpha 0 after an exit, 100 after an entrance. With
				// looping nothing is written, yet an empty entry is still added at endFrame when
				// none exists.
				if(!isLoop)
				{
					if(isExit)
					{
						localMML.Append("\r\n\t  <Remove depth=\""+depth+"\" />\r\n\t   <Place id=\""+clipUID+"\" placepoint=\""+placepoint+"\" depth=\""+depth+"\" angle=\""+angle.ToString(CultureInfo.InvariantCulture)+
							"\" pos=\""+Convert.ToString(clip_left+clip_width/2,CultureInfo.InvariantCulture)+","+Convert.ToString(clip_top+clip_height/2,CultureInfo.InvariantCulture)+"\" alpha=\""+0+"\" />");
					}
					else
					{
						localMML.Append("\r\n\t  <Remove depth=\""+depth+"\" />\r\n\t\t<Place id=\""+clipUID+"\" placepoint=\""+placepoint+"\" depth=\""+depth+"\" angle=\""+angle.ToString(CultureInfo.InvariantCulture)+
							"\" pos=\""+Convert.ToString(clip_left+clip_width/2,CultureInfo.InvariantCulture)+","+Convert.ToString(clip_top+clip_height/2,CultureInfo.InvariantCulture)+"\" alpha=\""+100+"\" />");
					}
				}

				// If endFrame equals startFrame, this text lands under the same key, after the
				// animation markup.
				if(objectMomentFrame[endFrame]!=null)
					objectMomentFrame[endFrame]=objectMomentFrame[endFrame]+localMML.ToString();
				else
					objectMomentFrame.Add(endFrame,localMML.ToString());
				localMML.Remove(0,localMML.Length);
				if (localMML!=null)
					localMML=null;
			}
			catch(Exception exception)
			{	
				// Without exceptionObj the exception is dropped silently. Any sound effect already
				// written to objectMomentFrame stays, while the partly built clip markup is
				// discarded.
				if (exceptionObj!=null)
				{
					// The log entry joins the stack trace and the message under the fixed code
					// passed to WriteLog.
					exceptionObj.Description=exception.StackTrace+", "+exception.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath,"XML2Flash_CreateMMLForSplitEffect_EC 005",true);
					exception=null;			
				}
			}
		}
		#endregion
	}
}
