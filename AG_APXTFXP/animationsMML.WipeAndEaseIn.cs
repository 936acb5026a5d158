/*
 * Generates MML markup for wipe, ease-in and peek-in transitions and merges it into a Hashtable
 * keyed by frame number. wipeMask and easeIn each write a MovieClip at the layer's depth into the
 * start frame's entry, with one frame per step from startFrame to endFrame and a stop() on the
 * last. They then write the settled state into the end frame's entry: the clip at full alpha for
 * an entry or alpha 0 for an exit, plus an audio stop when the sound file exists. Markup already
 * held for a frame is kept, and the new markup is appended to it. Shape ids come from the
 * class-level MaskId counter, and placed clips are named from clipName and the layer.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
  #region Class Declarations
    internal partial class animationsMML
	{				
		#region Private Methods

		/// <summary>
		/// Builds a wipe in which a mask rectangle over the clip grows from one edge (entry) or
		/// shrinks away from it (exit). Types "left", "right" and "top" are matched, and any other
		/// value takes the bottom-edge branch. angle is used only in the end-frame placement.
		/// </summary>
		private static void wipeMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref Hashtable annimatedFrames,string soundPath, ExtraTags extraTags)
		{
			StringBuilder animattionInMML = new StringBuilder();
			// The loop includes both ends, so a span of framecount gives framecount+1 frames, and
			// a zero span still emits a single frame.
			int framecount = endFrame - startFrame;
			double scaleWidth = 0;		// to signify change in mask width or height wrt frames.
			// The step is the mask extent plus 10, divided by the frame count and rounded up, so
			// the last frame reaches past the clip. For example, width 200 over 10 frames gives
			// ceil(210/10)=21, reaching 210 at the end, and width 95 gives ceil(10.5)=11. A zero
			// span divides by 1.
			switch(type)
			{
				case "left":
					scaleWidth = Math.Ceiling((width + 10) / (framecount == 0 ? 1 : framecount));
					break;				
				case "right":
					scaleWidth = Math.Ceiling((width + 10) / (framecount == 0 ? 1 : framecount));
					break;				
				default:
					scaleWidth = Math.Ceiling((height + 10) / (framecount == 0 ? 1 : framecount));
					break;
			}

			for (int ctr = 0; ctr <= framecount; ctr++)
			{
				animattionInMML.Append("\r\n");
				// Incremented on every frame, so each frame's mask Shape and the Mask that refers
				// to it get a fresh id, combined with the layer.
				MaskId++;
				// Only the first frame clears whatever sits at the layer's depth and opens the
				// MovieClip that all following frames belong to.
				if (ctr == 0)	
                    animattionInMML.Append("<Remove depth=\"" + layer + "\" /><MovieClip depth=\"" + layer + "\" >\r\n");

				animattionInMML.Append("<frame>\r\n");

                if (ctr == 0 && File.Exists(soundPath))
                    animattionInMML.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

				// Each later frame clears the previous frame's mask and placement before drawing
				// the next step.
				if (ctr != 0)
					animattionInMML.Append("<Remove />");

				animattionInMML.Append("<Shape id=\"maskingShapeId_" + MaskId.ToString() + "_"  + layer.ToString() +  "\" flags=\"mask\" " +">\r\n");
				animattionInMML.Append("<FillColor color=\"0xF00000\"/>\r\n");
							
				switch(type)
				{
					// For an exit, the left edge moves right by one step per frame while the width
					// shrinks, so one step is already gone in the first frame. For an entry, the
					// left edge stays fixed and the width grows, using 0.1 instead of 0 on the
					// first frame.
					case "left":
						if(isExit)
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX + scaleWidth * (ctr + 1), CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width - scaleWidth * (ctr + 1), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
						else
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(scaleWidth * ctr == 0 ? 0.1 : scaleWidth * ctr, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");

						break;
				
					// For an exit, the left edge stays and the rectangle is trimmed from the
					// right. For an entry, it is anchored on the right edge at startX+width and
					// its left edge moves left as it widens.
					case "right":
						if(isExit)
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + (width - scaleWidth * ctr) + "," + height + "\"/>\r\n");
						else
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString((startX + width) - scaleWidth * ctr, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(scaleWidth * ctr == 0 ? 0.1 : scaleWidth * ctr, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");

						break;

					// Vertical counterpart of left: an exit moves the top edge down as the height
					// shrinks, and an entry grows downward from startY.
					case "top":
						if(isExit)
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY + scaleWidth * ctr, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height - scaleWidth * ctr, CultureInfo.InvariantCulture) + "\"/>\r\n");
						else
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(scaleWidth * ctr == 0 ? 0.1 : scaleWidth * ctr, CultureInfo.InvariantCulture) + "\"/>\r\n");

						break;

					// The bottom edge serves any other type. An exit trims from the bottom, and an
					// entry is anchored at startY+height and grows upward. Here the width is
					// padded by 6.
					default:
						if(isExit)
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width + 6, CultureInfo.InvariantCulture) + "," + Convert.ToString(height - scaleWidth * ctr, CultureInfo.InvariantCulture) + "\"/>\r\n");
						else
							animattionInMML.Append("<Rect pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +  Convert.ToString(startY + height - scaleWidth * ctr, CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(width + 6, CultureInfo.InvariantCulture) + "," + Convert.ToString(scaleWidth * ctr == 0 ? 0.1 : scaleWidth * ctr, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        
						break;
				}

				animattionInMML.Append("</Shape>\r\n");
				animattionInMML.Append("<Mask id=\"maskingShapeId_" + MaskId.ToString() + "_"  + layer.ToString() +  "\">\r\n");
				// startX, startY act as the top-left corner of the wipe area, so the clip is
				// placed by its center at half the size in, lining it up with the mask rectangles.
				animattionInMML.Append("<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) +  "\" alpha=\"100\" placepoint=\"center\" />\r\n");
				animattionInMML.Append("</Mask>\r\n");

				// The last frame stops the clip so it holds instead of looping, and it closes the
				// MovieClip opened on frame 0.
				if (ctr == framecount)
					animattionInMML.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
				else
					animattionInMML.Append("</frame>\r\n");
			}
            // A Hashtable indexer gives null for a missing key. An existing entry for the frame
            // therefore gets this markup appended after a line break; otherwise a new entry is
            // added. When startFrame equals endFrame, both blocks land in the same entry.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = (string)annimatedFrames[startFrame] + "\r\n" + animattionInMML.ToString();
            else
                annimatedFrames.Add(startFrame, animattionInMML.ToString());

			// The builder is cleared and reused for the end frame's markup.
			animattionInMML.Remove(0,animattionInMML.Length);

			#region begin and end frame resolution.
            // The end frame stops the streamed sound and replaces the animated clip with a static
            // placement at the same center and rotation: alpha 0 after an exit, 100 after an
            // entry.
            if (File.Exists(soundPath))
                animattionInMML.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

			if(isExit)
                animattionInMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" " + "pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height/2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" " + "alpha=\"0\" />\r\n");
            else
                animattionInMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" " + "pos=\"" + Convert.ToString(startX + width / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY + height / 2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + angle + "\" " + "alpha=\"100\" />\r\n");

            // The end-frame markup is appended without a separating line break, unlike the
            // start-frame merge.
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = (string)annimatedFrames[endFrame] + animattionInMML.ToString();
            else
                annimatedFrames.Add(endFrame, animattionInMML.ToString());

			animattionInMML.Remove(0,animattionInMML.Length);
			#endregion
			animattionInMML = null;
		}
		
		/// <summary>
		/// Reads the clip's left, top, size, rotation and sound name and passes them to easeIn. An
		/// empty sound name leaves soundpath empty, which the File.Exists checks reject, so no
		/// Audio tags are written.
		/// </summary>
		private static void CreateMMLForEaseInEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
		{
			AfterEffect anEffect = tempAnim.afterEffectObject;
			string soundpath = "";
			if(anEffect.soundEffectName.Length > 0)
				soundpath = anEffect.soundEffectName.ToString();
			PositionObjects position=tempAnim.positionForModifiedClip;

			double left		= position.left;
			double top		= position.top;
			double width	= position.width;
			double height	= position.height;
			double angle	= tempAnim.rotation;

			easeIn(layer,startFrame,endFrame,left,top,width,height,angle,tempAnim.isExit,ref annimatedFrames, soundpath, extraTags);
		}

		private static void easeIn(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, double angle, bool isExit, ref Hashtable annimatedFrames,string soundPath, ExtraTags extraTags)
		{
			StringBuilder animattionInMML = new StringBuilder();
			int framecount = endFrame - startFrame;
			// Unlike wipeMask, a zero span is forced to 1, so the loop writes two frames and the
			// step divisions below never divide by zero.
			framecount = framecount == 0 ? 1 : framecount;
			// Incremented once per call, so the entry mask Shape and every frame's Mask share this
			// one id.
			MaskId++;

			double scale1 = 0;
			double scaleFirst = 0;
			// startX is treated as the horizontal center, with left and right half a width away on
			// either side.
			double left = startX - width/2;
			double right = startX + width/2;

			// The per-frame horizontal step is half the width over the frame count, rounded to 4
			// places. For example, width 200 over 10 frames gives 10, so the total travel is 100,
			// half the width.
			scaleFirst = Math.Round(width/(2.0*framecount), 4);		// to signify change in mask width or height wrt frames.

			if (isExit)
			{
				// An exit uses no mask and instead fades alpha by 100/framecount per frame; over
				// 10 frames that gives 100, 90, ..., 0.
				scale1 = Math.Round(100.0 / (framecount == 0 ? 1 : framecount), 4);

			}
			else
			{
				// An entry defines one mask Shape, a rectangle one width wide and 10 taller than
				// the clip, positioned at the right edge. It goes into the entry for startFrame -
				// 1, ahead of the MovieClip frames that refer to it by id.
				animattionInMML.Append("<Shape id=\"maskingShapeId" + layer + "_" + MaskId + "\" pos=\"" + right + "," + startY + "\" angle=\"" + angle + "\" flags=\"mask\">");
				animattionInMML.Append("<FillColor color=\"0xF00000\"/>");
				animattionInMML.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" +  Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height + 10, CultureInfo.InvariantCulture) + "\"/>");
				animattionInMML.Append("</Shape>");	
				if (annimatedFrames[startFrame - 1] != null)
                    annimatedFrames[startFrame - 1] = (string)annimatedFrames[startFrame - 1] + "\r\n" + animattionInMML.ToString();
				else
                    annimatedFrames.Add(startFrame - 1, animattionInMML.ToString());
				
			}
			animattionInMML.Remove(0,animattionInMML.Length);

			// Writes framecount+1 frames. Frame 0 clears the depth, opens the MovieClip and starts
			// the sound stream.
			for (int ctr = 0; ctr <= framecount; ctr++)
			{
				if (ctr == 0)
					animattionInMML.Append("<Remove depth=\"" + layer + "\" />\r\n<MovieClip depth=\"" + layer + "\" >\r\n");

				animattionInMML.Append("<frame>\r\n");

                if (ctr == 0 && File.Exists(soundPath))
                    animattionInMML.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");

				if (ctr != 0)
					animattionInMML.Append("<Remove />\r\n");
				// For an exit, the clip is removed and re-placed each frame at startX minus
				// scaleFirst*ctr with alpha 100 - scale1*ctr, reaching alpha 0 on the last frame.
				if (isExit)
                    animattionInMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + (startX - scaleFirst * ctr) + "," + startY + "\" alpha=\"" + (100 - scale1 * ctr) + "\" depth=\"" + layer + "\" angle=\"" + angle + "\" />");
				else
				{
                    // For an entry, the mask moves left from the right edge while the clip moves
                    // right from the left edge by the same step. With width 200 over 10 frames,
                    // both reach startX: right-10*10 and left+10*10.
                    animattionInMML.Append("<Mask id=\"maskingShapeId" + layer + "_" + MaskId + "\" pos=\"" + Convert.ToString(right - scaleFirst * ctr, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\">\r\n");
                    animattionInMML.Append("<Place id=\"" + clipName + "Clip_" + layer + 
                        "\" pos=\"" + Convert.ToString(left + scaleFirst * ctr, CultureInfo.InvariantCulture) + "," + 
                        Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" angle=\"" + 
                        Convert.ToString(angle, CultureInfo.InvariantCulture) + "\"" + " />\r\n");
					animattionInMML.Append("</Mask>\r\n");
				}
				if (ctr == framecount)
					animattionInMML.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
				else
					animattionInMML.Append("</frame>\r\n");
			}

            // Merged into the start frame's entry the same way as in wipeMask: appended after a
            // line break, or added as a new entry.
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = (string)annimatedFrames[startFrame] + "\r\n" + animattionInMML.ToString();
            else
                annimatedFrames.Add(startFrame, animattionInMML.ToString());

			animattionInMML.Remove(0,animattionInMML.Length);
            if (File.Exists(soundPath))
                animattionInMML.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
			// The end frame pins the final state. An exit sits at its last slid position with
			// alpha 0, and an entry sits unmasked at left + scaleFirst*framecount, which equals
			// startX up to the rounding of scaleFirst.
			if(isExit)
				animattionInMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(startX - scaleFirst * framecount, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" depth=\"" + layer + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
			else
				animattionInMML.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString(left + scaleFirst * framecount, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" depth=\"" + layer + "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />\r\n");

            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = (string)annimatedFrames[endFrame] + animattionInMML.ToString();
            else
                annimatedFrames.Add(endFrame, animattionInMML.ToString());

			animattionInMML.Remove(0,animattionInMML.Length);
			animattionInMML=null;
		}

		/// <summary>
		/// Converts the clip's top-left rectangle to a center point and picks a direction. It then
		/// passes peekIn a start point one full width or height off-center, together with a signed
		/// per-frame step.
		/// </summary>
		private static void CreateMMLForPeekInEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000, ExtraTags extraTags)
		{
			AfterEffect anEffect = tempAnim.afterEffectObject;
			string soundpath = "";
			if(anEffect.soundEffectName.Length > 0)
				soundpath = anEffect.soundEffectName.ToString();			

			PositionObjects position=tempAnim.positionForModifiedClip;
			double width	= position.width;
			double height	= position.height;
			double startX	= position.left +width/2;
			double startY	= position.top+height/2;
			double angle	= tempAnim.rotation;
			string direction = "";
			double scaleX = 0;
			double fromX = 0;
			double fromY = 0;
            string scaleType = "";
			
			// The direction comes from the named effect when animation2000 is set, and otherwise
			// from the effect parameters. Only the four peek names map to a direction; any other
			// name leaves direction empty.
			if (animation2000.Length > 0)
			{
				switch(animation2000)
				{
					case "ppEffectPeekFromLeft":
						direction = "msoAnimDirectionLeft";
						break;
					case "ppEffectPeekFromRight":
						direction = "msoAnimDirectionRight";
						break;
					case "ppEffectPeekFromDown":
						direction = "msoAnimDirectionDown";
						break;
					case "ppEffectPeekFromUp":
						direction = "msoAnimDirectionUp";
						break;
					default:
						break;
				}
			}
			else
			{
				AfterEffectParameters aep = tempAnim.GetAfterEffectParamsValue;
				direction = aep.direction;
			}

			// Horizontal directions set scaleType "h" and vertical ones "v", and the step's sign
			// points from the start point toward the center. For example, from the left with width
			// 200 over 10 frames, fromX = startX - 200 and scaleX = 20, and 20×10 covers the 200.
			// Any other direction is passed through as scaleType, with the step and start point
			// left at 0.
			switch(direction)
			{
				case "msoAnimDirectionLeft":
					scaleType = "h";
					scaleX = Math.Round(width/(endFrame - startFrame), 4);					
					fromX = startX - width;
					fromY = startY;
					break;
				case "msoAnimDirectionRight":
					scaleType = "h";
					scaleX = -Math.Round(width/(endFrame - startFrame), 4);					
					fromX = startX + width;
					fromY = startY;
					break;
				case "msoAnimDirectionDown":
					scaleType = "v";
					scaleX = -Math.Round(height/(endFrame - startFrame), 4);					
					fromX = startX ;
					fromY = startY + height;
					break;
				case "msoAnimDirectionUp":
					scaleType = "v";
					scaleX = Math.Round(height/(endFrame - startFrame), 4);					
					fromX = startX ;
					fromY = startY - height;
					break;
				default:
					scaleType = direction;
					break;
			}
			// An exit reverses the step's sign but keeps the same start point.
			if (tempAnim.isExit)
				scaleX = -scaleX;
			peekIn(layer,startFrame,endFrame,fromX,fromY,startX,startY,width,height,scaleX,scaleType,tempAnim.isExit,ref annimatedFrames,soundpath,extraTags);			
		}
		
		#endregion
	}
    #endregion
}
