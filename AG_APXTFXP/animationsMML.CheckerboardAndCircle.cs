/*
 * Generates frame-by-frame mask animation markup for checkerboard and circle transitions, plus a
 * wrapper that sets up a plus transition. The two effect wrappers read the clip's position,
 * rotation, sound and direction from the animation properties, normalise the direction to "in" or
 * "out", and call the mask builder. Each builder writes a movie clip whose frames each hold one
 * mask shape revealing or hiding the placed clip. It stores that clip under startFrame in the
 * shared annimatedFrames table, and a final Remove/Place pair under endFrame. Every generated
 * frame increments the shared static MaskId, so mask ids stay distinct across calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Serialization ;
using System.Windows.Forms ;
using System.Globalization; //CultureInfo

using System.Xml.XPath ;
using System.Xml.Xsl ;
using System.Xml.Schema ;
namespace WelteVan.CM.Rebuild.Flash
{
	internal partial class animationsMML
	{
        /// <summary>
        /// Builds a tiled mask that grows (entrance) or shrinks (exit) cell by cell over
        /// endFrame-startFrame frames, then records the markup in annimatedFrames at startFrame and
        /// the final clip state at endFrame.
        /// </summary>
        private static void checkerBoard(int layer,int startFrame,int endFrame,double startX,double startY,double width,double height,String type,double angle,bool isExit,ref Hashtable annimatedFrames,String soundPath,ExtraTags extraTags)
		{
			StringBuilder annimationMML=new StringBuilder ();
			// The loop runs frames+1 times, from frame 0 through frame "frames" inclusive, so
			// equal start and end frames still produce one frame.
			double frames=  endFrame-startFrame;
			int currFrame  =  startFrame;
			double newWidth1 =0;
			// "across" splits the width into 8 columns; any other type uses 14 columns. The row
			// count is fixed at 6 here, though the non-across branch draws 7 rows.
			if(type.ToLower()=="across")
				newWidth1  = Math.Round(width /8,3);
			else
				newWidth1  = Math.Round(width /14,3);
			double newHeight=   Math.Round(height/6,3);
			// Per-frame growth, rounded to 2 decimals; a zero frame count divides by 1. For
			// example, width 80, height 60 and 10 frames across give cells of 10 by 10 and a
			// 1-unit step per frame.
			double newWidthForFrame1  = Math.Round(newWidth1 /(frames==0?1:frames),2);
			double newHeightForFrame=  Math.Round((newHeight/(frames==0?1:frames)),2);
			int count=0;
			for(int frameNumber=0;frameNumber<=frames;frameNumber++)
			{
				// MaskId is incremented before each frame's shape is written, so the Shape and
				// Mask ids in one frame match and differ from every earlier frame.
				MaskId++;
				// Only the first frame clears the layer's depth and opens the MovieClip element
				// that the last frame closes.
				if(frameNumber==0)
					annimationMML.Append("<Remove depth=\"" +layer.ToString() +"\" />\r\n<MovieClip depth=\"" +layer.ToString() +"\" >\r\n");
				annimationMML.Append("<frame>\r\n");
				if(frameNumber==0)
					if(File.Exists(soundPath))annimationMML.Append("<Audio  src=\"" + soundPath +"\" type=\"stream\" encoding=\"adpcm(med)\" />");
				// From the second frame on, a bare Remove is written before the new mask shape.
				if(frameNumber!=0)
					annimationMML.Append("<Remove />\r\n");
				annimationMML.Append("<Shape id=\"maskingShapeId_"+layer.ToString() +"_" +MaskId.ToString() +"\" flags=\"mask\" >\r\n");
				annimationMML.Append("<FillColor color=\"0xF00000\"/>\r\n");
				if(type.ToLower()=="across")
				{
					// Six rows. Odd rows draw 9 cells starting at startX. Even rows draw 10 cells
					// starting half a cell further left with index -1, which staggers them by one
					// and a half cells.
					for(int ch=1;ch<=6;ch++)
					{
						count=0;
						double newStartY=0;
						int innerCount=8;
						bool flag=true;
						for(int ch1=0;ch1<=innerCount;ch1++)
						{
							if(ch %2==0)
							{
								if(flag)
								{
									// Raising innerCount inside the loop takes effect because the
									// loop condition is re-read on every pass, giving even rows
									// their extra cell.
									innerCount=9;
									flag=false;
								}
								count= ch1 -1;
								// In this branch newStartY holds the row's horizontal start, not a
								// vertical one.
								newStartY=  startX -newWidth1/2;
							}
							else
							{
								count=ch1;
								newStartY   =  startX;
							}
							{
								// An exit shrinks each cell's width from the full cell by the step
								// times the frame. An entrance grows it from the step times the
								// frame, using 0.1 at frame 0 so the rect is never zero-wide.
								if(isExit)
									annimationMML.Append("	<Rect pos=\"" +Convert.ToString(newStartY + count*newWidth1,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY + (ch-1)*newHeight,CultureInfo.InvariantCulture) +"\" size=\"" +Convert.ToString(newWidth1-newWidthForFrame1 *frameNumber,CultureInfo.InvariantCulture) +"," +Convert.ToString(newHeight,CultureInfo.InvariantCulture) +"\" />\r\n");
								else
									annimationMML.Append("	<Rect pos=\"" +Convert.ToString(newStartY + count*newWidth1,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY + (ch-1)*newHeight,CultureInfo.InvariantCulture) +"\" size=\"" +Convert.ToString(newWidthForFrame1 *frameNumber==0?.1:newWidthForFrame1 *frameNumber,CultureInfo.InvariantCulture) +"," +Convert.ToString(newHeight,CultureInfo.InvariantCulture) +"\" />\r\n");
							}
						}
						annimationMML.Append("\r\n");
					}
				}
				else
				{
					// Non-across layout: 7 rows of 15 columns, with even columns shifted up by
					// half a cell, and cells growing or shrinking in height instead of width.
					for(int ch1=1;ch1<=7;ch1++)
					{
						count=0;
						double newStartY=0;
						for(int ch=0;ch<=14;ch++)
						{
							if(ch %2==0)
							{
								// When ch1 is 1 both branches give startY minus half a cell.
								if(ch1==1)
									newStartY=  startY -newHeight/2;
								else
									newStartY=  startY -newHeight/2 + (ch1-1)*newHeight;
							}
							else
								newStartY = startY + (ch1-1)*newHeight;
							{
								// An exit shrinks the height by the step times the frame. An
								// entrance grows it, with 0.1 at frame 0.
								if(isExit)
									annimationMML.Append("	<Rect pos=\"" +Convert.ToString(startX + ch*newWidth1,CultureInfo.InvariantCulture) +"," +Convert.ToString(newStartY,CultureInfo.InvariantCulture) +"\" size=\"" +Convert.ToString(newWidth1,CultureInfo.InvariantCulture) +"," +Convert.ToString(newHeight-newHeightForFrame*frameNumber,CultureInfo.InvariantCulture) +"\" />\r\n");
								else
									annimationMML.Append("	<Rect pos=\"" +Convert.ToString(startX + ch*newWidth1,CultureInfo.InvariantCulture) +"," +Convert.ToString(newStartY,CultureInfo.InvariantCulture) +"\" size=\"" +Convert.ToString(newWidth1,CultureInfo.InvariantCulture) +"," +Convert.ToString(newHeightForFrame *frameNumber==0?.1:newHeightForFrame *frameNumber,CultureInfo.InvariantCulture) +"\" />\r\n");
							}
						}
						annimationMML.Append("\r\n");
					}
				}
				annimationMML.Append("</Shape>\r\n");
				annimationMML.Append("<Mask id=\"maskingShapeId_"+layer.ToString() +"_" +MaskId.ToString() +"\">\r\n");
				// The clip itself is placed inside the mask, centred on the target rectangle with
				// its rotation and full opacity.
				annimationMML.Append("<Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"100\" />\r\n");
				annimationMML.Append("</Mask>\r\n");
				// frameNumber is an int compared with the double frames; the count is a whole
				// number, so the final pass matches and closes the clip with stop().
				if(frameNumber==frames)
					annimationMML.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
				else
					annimationMML.Append("</frame>\r\n");
			}
			// If other markup is already stored for startFrame, this clip is appended after a line
			// break; otherwise a new entry is added.
			if(annimatedFrames[startFrame]!=null)
				annimatedFrames[startFrame]=annimatedFrames[startFrame] + "\r\n" +annimationMML;
			else
				annimatedFrames.Add(startFrame,annimationMML.ToString());
			// The builder is emptied and reused for the markup placed at endFrame.
			annimationMML.Remove(0,annimationMML.Length);
			// File.Exists returns false for an empty path, so no stop-audio tag is written when no
			// sound was given.
			if(File.Exists(soundPath))annimationMML.Append("<Audio  src=\"" + soundPath +"\" type=\"stop\" encoding=\"adpcm(med)\" />");
			// After the effect the clip is placed directly at its depth: transparent for an exit,
			// opaque for an entrance.
			if(isExit)
				annimationMML.Append("<Remove depth=\"" +layer.ToString() +"\" /><Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" depth=\"" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"0\" />");
			else
				annimationMML.Append("<Remove depth=\"" +layer.ToString() +"\" /><Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" depth=\"" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" alpha=\"100\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" />");
			// When startFrame equals endFrame this appends to the entry written just above.
			if(annimatedFrames[endFrame]!=null)
				annimatedFrames[endFrame]=annimatedFrames[endFrame] + "\r\n" + annimationMML;
			else
				annimatedFrames.Add(endFrame,annimationMML.ToString());
			annimationMML.Remove(0,annimationMML.Length);
			annimationMML =null;
		}
		/// <summary>
		/// Entrance or exit with a circular mask: collects position, rotation, sound and direction
		/// from tempAnim, then hands them to circleMask.
		/// </summary>
		private static void CreateMMLForCircleEffect(AnimationProperties tempAnim,int layer,int startFrame,int endFrame,ref Hashtable annimatedFrames,ExtraTags extraTags)
		{
			AfterEffect effectObj=tempAnim.afterEffectObject;
			string soundPath="";
			// soundPath stays empty when no sound name is set, which later suppresses both audio
			// tags.
			if(effectObj.soundEffectName.Length>0)
				soundPath=effectObj.soundEffectName.ToString();
			PositionObjects pos=tempAnim.positionForModifiedClip;
			double left=pos.left;
			double top=pos.top;
			double width=pos.width;
			double height=pos.height;
			double angle=  tempAnim.rotation;
			AfterEffectParameters paramsC	=tempAnim.GetAfterEffectParamsValue;
			string direction=paramsC.direction;
			// Both naming styles are mapped to "in" or "out". Any other value passes through
			// unchanged, and circleMask then draws no ellipse in the mask.
			switch(direction)
			{
				case "msoAnimDirectionIn" :
					direction="in";
					break;
				case "msoAnimDirectionOut" :
					direction="out";
					break;

				case "ppEffectBoxIn" :
					direction="in";
					break;
				case "ppEffectBoxOut" :
					direction="out";
					break;
				default :
					break;
			}
			circleMask(layer,startFrame,endFrame,left,top,width,height,direction,angle,tempAnim.isExit,ref annimatedFrames,soundPath,extraTags);
		}
		
		/// <summary>
		/// Builds an elliptical mask centred on the clip that expands for "out" and contracts for
		/// "in", with the same frame bookkeeping and table updates as checkerBoard.
		/// </summary>
		private static void circleMask(int layer,int startFrame,int endFrame,double startX,double startY,double width,double height,String type,double angle,bool isExit,ref Hashtable annimatedFrames,String soundPath,ExtraTags extraTags)
		{
			
			StringBuilder annimationMML=new StringBuilder ();
			double frames=  endFrame-startFrame;
			int currFrame  =  startFrame;
			double xC  = startX +width/2;
			double yC  = startY +height/2;
			// Half the diagonal, then the extra needed beyond half the shorter side so the ellipse
			// covers the corners. For example, width 80 and height 60 give a half-diagonal of 50,
			// radDiff 20, radius 50 and radiusY 40.
			double radiusDiameter  = Math.Round( Math.Sqrt(Math.Pow(width,2) + Math.Pow(height,2))/2 ,3) ;
			double radDiff=0;
			if(width<height)
				radDiff=  radiusDiameter-width/2;
			else
				radDiff=  radiusDiameter-height/2;
			double radius =(width +radDiff)/2;
			double radiusY =( height + radDiff )/2;
			// Per-frame radius steps, rounded to 2 decimals; the example above over 10 frames
			// gives 5 and 4.
			double newRadius= Math.Round(    radius /(frames==0?1:frames),2);
			double newRadiusY=  Math.Round((radiusY/(frames==0?1:frames)),2);
			for(int frameNumber=0;frameNumber<=frames;frameNumber++)
			{
				MaskId++;
				if(frameNumber==0)
					annimationMML.Append("<Remove depth=\"" +layer.ToString() +"\" />\r\n<MovieClip depth=\"" +layer.ToString() +"\" >\r\n");
				annimationMML.Append("<frame>\r\n");
				if(frameNumber==0)
					if(File.Exists(soundPath))annimationMML.Append("<Audio  src=\"" + soundPath +"\" type=\"stream\" encoding=\"adpcm(med)\" />");
				if(frameNumber!=0)
					annimationMML.Append("<Remove />\r\n");
				// These mask ids have no underscore after the prefix, unlike checkerBoard's.
				annimationMML.Append("<Shape id=\"maskingShapeId" +layer.ToString() +"_" +MaskId.ToString() +"\" flags=\"mask\">\r\n");
				annimationMML.Append("<FillColor color=\"0xF00000\"/>\r\n");
				// For "out", an entrance draws a single ellipse growing from radius 0. An exit
				// draws the full ellipse plus the growing one in the same shape.
				if(type.ToLower()=="out")
				{
					if(isExit)
					{
						annimationMML.Append("<Ellipse center=\"" +Convert.ToString(xC,CultureInfo.InvariantCulture) +"," +Convert.ToString(yC,CultureInfo.InvariantCulture) +"\" radius=\"" +Convert.ToString(radius,CultureInfo.InvariantCulture) +"," +Convert.ToString(radiusY,CultureInfo.InvariantCulture) +"\"/>\r\n");
						annimationMML.Append("<Ellipse center=\"" +Convert.ToString(xC,CultureInfo.InvariantCulture) +"," +Convert.ToString(yC,CultureInfo.InvariantCulture) +"\" radius=\"" +Convert.ToString(newRadius*frameNumber,CultureInfo.InvariantCulture) +"," +Convert.ToString(newRadiusY*frameNumber,CultureInfo.InvariantCulture) +"\"/>\r\n");
					}
					else
					{
						annimationMML.Append("<Ellipse center=\"" +Convert.ToString(xC,CultureInfo.InvariantCulture) +"," +Convert.ToString(yC,CultureInfo.InvariantCulture) +"\" radius=\"" +Convert.ToString(newRadius*frameNumber,CultureInfo.InvariantCulture) +"," +Convert.ToString(newRadiusY*frameNumber,CultureInfo.InvariantCulture) +"\"/>\r\n");
					}
				}
				else
					if(type.ToLower()=="in")
				{
					// The radii shrink by one step per frame. Because the steps are rounded, step
					// times frames can pass the full radius, for example 16.67 times 3 is 50.01
					// against 50.
					double outerEllipse=0;
					double innerEllipse=0;
					// Once the step total reaches the radius, the radius is held at 0.1 rather
					// than going to zero or below.
					if(radius>newRadius *frameNumber)
						outerEllipse=radius-(newRadius *frameNumber);
					else
						outerEllipse=0.1;
					// innerEllipse is the vertical radius of the same ellipse, paired with
					// outerEllipse as the horizontal one.
					if(radiusY>newRadiusY *frameNumber)
						innerEllipse=radiusY-(newRadiusY *frameNumber);
					else
						innerEllipse=0.1;
					// An exit draws only the shrinking ellipse. An entrance draws the full ellipse
					// together with the shrinking one.
					if(isExit)
						annimationMML.Append("<Ellipse center=\"" +Convert.ToString(xC,CultureInfo.InvariantCulture) +"," +Convert.ToString(yC,CultureInfo.InvariantCulture) +"\" radius=\"" +Convert.ToString(outerEllipse,CultureInfo.InvariantCulture) +"," +Convert.ToString(innerEllipse,CultureInfo.InvariantCulture) +"\"/>\r\n");
					else
					{
						annimationMML.Append("<Ellipse center=\"" +Convert.ToString(xC,CultureInfo.InvariantCulture) +"," +Convert.ToString(yC,CultureInfo.InvariantCulture) +"\" radius=\"" +Convert.ToString(radius,CultureInfo.InvariantCulture) +"," +Convert.ToString(radiusY,CultureInfo.InvariantCulture) +"\"/>\r\n");
						annimationMML.Append("<Ellipse center=\"" +Convert.ToString(xC,CultureInfo.InvariantCulture) +"," +Convert.ToString(yC,CultureInfo.InvariantCulture) +"\" radius=\"" +Convert.ToString(outerEllipse,CultureInfo.InvariantCulture) +"," +Convert.ToString(innerEllipse,CultureInfo.InvariantCulture) +"\"/>\r\n");
					}
				}
				annimationMML.Append("</Shape>\r\n");
				annimationMML.Append("<Mask id=\"maskingShapeId" +layer.ToString() +"_" +MaskId.ToString() +"\">\r\n");
				// On frame 0 an entrance places the clip transparent and an exit places it opaque;
				// later frames are always opaque.
				if(frameNumber==0)
					if(isExit)
						annimationMML.Append("<Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"100\" />\r\n");
					else
						annimationMML.Append("<Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"0\" />\r\n");
				else
					annimationMML.Append("<Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"100\" />\r\n");
				annimationMML.Append("</Mask>");
				if(frameNumber==frames)
					annimationMML.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
				else
					annimationMML.Append("</frame>\r\n");
			}
			// Same merge into annimatedFrames as in checkerBoard: appended after a line break if
			// the key exists, otherwise added.
			if(annimatedFrames[startFrame]!=null)
				annimatedFrames[startFrame]=annimatedFrames[startFrame] + "\r\n" +annimationMML;
			else
				annimatedFrames.Add(startFrame,annimationMML.ToString());
			annimationMML.Remove(0,annimationMML.Length);
			if(File.Exists(soundPath))annimationMML.Append("<Audio  src=\"" + soundPath +"\" type=\"stop\" encoding=\"adpcm(med)\" />");
			// Final state at endFrame: transparent after an exit, opaque after an entrance.
			if(isExit)
				annimationMML.Append("<Remove depth=\"" +layer.ToString() +"\" /><Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" depth=\"" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"0\" />");
			else
				annimationMML.Append("<Remove depth=\"" +layer.ToString() +"\" /><Place id=\"" + clipName +"Clip_" +layer.ToString() +"\" depth=\"" +layer.ToString() +"\" pos=\"" +Convert.ToString(startX+width/2,CultureInfo.InvariantCulture) +"," +Convert.ToString(startY+height/2,CultureInfo.InvariantCulture) +"\" placepoint=\"center\" angle=\"" +Convert.ToString(angle,CultureInfo.InvariantCulture) +"\" alpha=\"100\" />");
			if(annimatedFrames[endFrame]!=null)
				annimatedFrames[endFrame]=annimatedFrames[endFrame] + "\r\n" + annimationMML;
			else
				annimatedFrames.Add(endFrame,annimationMML.ToString());
			annimationMML.Remove(0,annimationMML.Length);
			annimationMML =null ;

		}

		/// <summary>
		/// Gathers the same position, rotation, sound and normalised direction as the circle
		/// wrapper, then delegates to plusMask.
		/// </summary>
		private static void CreateMMLForPlusEffect(AnimationProperties tempAnim,int layer,int startFrame,int endFrame,ref Hashtable annimatedFrames,ExtraTags extraTags)
		{
			AfterEffect effectObj=tempAnim.afterEffectObject;
			string soundPath="";
			if(effectObj.soundEffectName.Length>0)
				soundPath=effectObj.soundEffectName.ToString();
			PositionObjects pos=tempAnim.positionForModifiedClip;
			double left=pos.left;
			double top=pos.top;
			double width=pos.width;
			double height=pos.height;
			double angle=  tempAnim.rotation;
			AfterEffectParameters paramsC=tempAnim.GetAfterEffectParamsValue;
			string direction=paramsC.direction;
			switch(direction)
			{
				case "msoAnimDirectionIn" :
					direction="in";
					break;
				case "msoAnimDirectionOut" :
					direction="out";
					break;

				case "ppEffectBoxIn" :
					direction="in";
					break;
				case "ppEffectBoxOut" :
					direction="out";
					break;
				default :
					break;
			}

			plusMask(layer,startFrame,endFrame,left,top,width,height,direction,angle,tempAnim.isExit,ref annimatedFrames,soundPath,extraTags);
		}

	}
}
