/*
 * Builds the markup for a strip-wipe animation on one layer: a mask made of a solid block and a
 * stack of horizontal bars of shrinking width slides sideways across a placed clip over a run of
 * frames. The one static method writes a MovieClip, holding the mask shape and one frame per step,
 * into a StringBuilder and merges that text into the shared frame table under startFrame. A second
 * pass writes the clip's settled state, fully shown or hidden at alpha 0, under endFrame. It uses
 * the class members MaskId, which each call increments, and clipName, which forms the id of the
 * placed clip. Text already stored for either frame number is kept, and the new text is appended
 * after a line break.
 */
namespace WelteVan.CM.Rebuild.Flash
{
	using System;
	using System.Collections;
	using System.Text;
	using System.IO;
	using System.Globalization;

	
	internal partial class animationsMML
	{
		/// <summary>
		/// Output goes only into annimatedFrames, keyed by frame number. For any type other than
		/// the four handled here, the shape gets no rectangles and the frames carry no Mask or
		/// Place. They contain only the frame structure, the sound and the Remove tags.
		/// </summary>
		private static void strips(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags) 
		{
			StringBuilder actionStr = new StringBuilder();
			// The step count is the frame span. The loop below runs from 0 to this value
			// inclusive, so a span of 10 yields 11 frames, and equal start and end frames yield
			// exactly one.
			double frameRemaining = endFrame - startFrame;
			int frame = startFrame;
			// Number of horizontal bars in the mask; clips under 100 units tall get 6 thicker bars
			// instead of 12.
			int htDivFactor = 12;
			if(height < 100) htDivFactor = 6;
			// Horizontal step between successive bars, scaled so the bars stagger across three
			// widths over the whole span. The mask moves half of this per frame, so it travels 1.5
			// × width in total. Example: width 200 over frames 10 to 20 gives a span of 10, mulC =
			// 60, 30 per frame, 300 in all. A zero span divides by 1 so the value stays finite.
			double mulC = 3 * width / (frameRemaining == 0 ? 1:  frameRemaining) ;
			// Thickness of each bar. Height 120 gives 12 bars of 10 units; height 80 gives 6 bars
			// of about 13.33 units.
			double htC =  height / htDivFactor ;
			// Bumping the shared counter before any id is written gives this call's mask shape an
			// id distinct from earlier calls on the same layer. The Shape definition and every
			// Mask reference below must use the same value.
			MaskId++;
			for(int x = 0;x <= frameRemaining; x ++) 
			{
				// The first pass clears whatever sits at this depth, opens the MovieClip and
				// defines the mask shape once. Later frames only reposition it.
				if( x == 0) 
				{
					actionStr.Append("<Remove depth=\"" + layer + "\" />\r\n" + "<MovieClip depth=\"" + layer + "\" >\r\n");
					// Each direction picks where the shape starts, at startX + width or at startX
					// − 2 × width. It also picks whether bars step right by mulC × i or stay flush
					// at 0, and whether they stack from the top (i × htC) or from the bottom
					// (height − (i + 1) × htC).
					switch(type)
					{
						case "RightDown":
							if(isExit) 
							{
								// In exit variants the shape carries an extra solid rectangle as
								// well as the bars.
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX + width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture)+ "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								// This solid block is four widths wide and the full height. It is
								// drawn one width left of the shape's origin, so it covers the
								// area the bars trail behind.
								actionStr.Append("\t<Rect pos=\"" +  System.Convert.ToString(-width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(4 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
								// The bars shrink by mulC each step. With width 200 and mulC 60
								// they are 400, 340, 280 and so on wide. Their y runs from height
								// − htC upward. For i = 0 the conditional gives 1, the same as i +
								// 1, so with height 120 and htC 10 the bars sit at 110, 100, …
								// down to 0.
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(mulC * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height - ((i == 0 ? 1: (i + 1) ) * htC), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							else 
							{
								// Entry variants draw only the bars, so the clip shows only where
								// the bars cover it. This shape starts two widths left of the
								// clip.
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX - 2 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture)+ "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								// The bars are flush left at x = 0 and stacked from the top at i ×
								// htC, each mulC narrower than the one above.
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(0, CultureInfo.InvariantCulture)+ "," + System.Convert.ToString(i * htC, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width  - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							break;
						case "DownLeft":
							if(isExit) 
							{
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX - 2 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								// Unlike the other exit variants, DownLeft places its solid block
								// at the shape's origin rather than one width to the left.
								actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(4 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height - ((i == 0 ? 1: (i+ 1) ) * htC), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width  - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							else 
							{
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX + width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								// The bars step right by mulC and stack from the top, so they form
								// a staircase leaning toward the clip.
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(mulC * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(i * htC, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width  - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							break;
						case "UpLeft":
							if(isExit) 
							{
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX - 2 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(-width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(4 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(i * htC, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							else 
							{
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX + width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(mulC * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height - ((i == 0 ? 1: (i+ 1) ) * htC), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							break;
						case "UpRight":
							if(isExit) 
							{
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX + width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(-width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(4 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(mulC * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(i * htC, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							else 
							{
								actionStr.Append("<Shape id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" flags=\"mask\" pos=\"" + System.Convert.ToString(startX - 2 * width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
								actionStr.Append("<FillColor color=\"#FF0000\"/>\r\n");
								for(short i = 0; i < htDivFactor; i ++ )
									actionStr.Append("\t<Rect pos=\"" + System.Convert.ToString(0, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height - ((i == 0 ? 1: (i+ 1) ) * htC), CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString(2 * width  - mulC *  i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(htC, CultureInfo.InvariantCulture) + "\" />\r\n");
							}
							break;
						default:
							break;
					}
					// The Shape element closes whatever the switch produced, even when an unknown
					// type wrote no rectangles.
					actionStr.Append("</Shape>\r\n");
				}
				actionStr.Append("<frame>\r\n");
				// The sound is attached only to the first frame and only when the file exists on
				// disk at build time. A missing file just produces a silent animation.
				if(x==0 && File.Exists(soundPath)==true)
					actionStr.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
				// Every frame after the first clears the previous frame's display list before
				// placing the mask again. Without this, each step's Mask would pile on top of the
				// last.
				if(x!= 0) actionStr.Append("<Remove />\r\n");
				// Every direction keeps the same clip position and moves only the mask, by mulC /
				// 2 per frame. The mask starts at startX + width and moves left, or starts at
				// startX − 2 × width and moves right. Both end at startX − 0.5 × width. With
				// startX 100 and width 200 that is 300 → 0 or −300 → 0.
				switch(type)
				{
					case "RightDown":
						if(isExit) 
						{
							// The mask's x at frame x is computed from the frame index, not
							// accumulated, so rounding does not build up across frames.
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX + width - mulC / 2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							// The clip is centred on the rectangle given by startX, startY, width
							// and height, and rotated by angle. Only the mask moves, so the clip
							// itself stays still while it is wiped.
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						else 
						{
							// The entry mask starts two widths to the left and slides right by
							// mulC / 2 each frame.
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX - 2 * width + mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + (height / 2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						break;
					case "DownLeft":
						if(isExit) 
						{
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX - 2 * width + mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + (height/2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						else 
						{
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX + width - mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + height/2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						break;
					case "UpLeft":
						if(isExit) 
						{
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX - 2 * width + mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + height/2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						else 
						{
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX + width - mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY , CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + width/2, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + height/2, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						break;
					case "UpRight":
						if(isExit) 
						{
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX + width - mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + (height/2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						else 
						{
							actionStr.Append("<Mask id=\"maskingShapeId_" + layer + "_"+ MaskId + "\" pos=\"" + System.Convert.ToString(startX - 2 * width + mulC/2 * x, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" >\r\n");
							actionStr.Append("<Place id=\""+ clipName +"Clip_"+ layer +"\" pos=\"" + System.Convert.ToString(startX + (width / 2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString(startY + (height/2), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n");
							actionStr.Append("</Mask>\r\n");
						}
						break;
					default:
						break;
				}
				// The last step stops the MovieClip's timeline so the wipe plays once, and closes
				// the frame and the clip opened at step 0.
				if(x == frameRemaining) actionStr.Append("<script>stop();</script>\r\n" + "</frame>\r\n" + "</MovieClip>\r\n");
				else actionStr.Append("</frame>\r\n");
			}
			// A Hashtable indexer returns null for a missing key, which separates new entries from
			// frames that other effects already filled. Existing text is kept and this clip's text
			// follows it after a line break.
			if(annimatedFrames[startFrame] != null) 
				annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" +actionStr.ToString();
			else 
				annimatedFrames.Add(startFrame, actionStr.ToString());
			// The builder is emptied and reused for the end-frame text.
			actionStr.Remove(0, actionStr.Length);
		
			#region Last frame set
			// At endFrame the streamed sound is stopped, again only if the file exists.
			if(File.Exists(soundPath)==true)
				actionStr.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
			// The MovieClip is removed and the bare clip is placed directly at the layer's depth.
			// This leaves a still final state after the wipe's own timeline has stopped.
			if(isExit) 
			{
				// An exit ends with the clip placed at alpha 0, so it stays invisible after the
				// wipe.
				actionStr.Append("<Remove depth=\"" + layer + "\" />" + 
					"<Place id=\""+ clipName +"Clip_"+ layer +"\" depth=\"" + layer + "\" "+
					"pos=\"" + System.Convert.ToString((startX + width/2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((startY + height/2), CultureInfo.InvariantCulture) + "\" "+
					"placepoint=\"center\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
			} 
			else 
			{
				// An entry ends with the clip fully visible at alpha 100 and with the same centre
				// and angle as during the wipe.
				actionStr.Append("<Remove depth=\"" + layer + "\" />" +
					"<Place id=\""+ clipName +"Clip_"+ layer +"\" depth=\"" + layer + "\" "+
					"pos=\"" + System.Convert.ToString((startX + width/2), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((startY + height/2), CultureInfo.InvariantCulture) + "\" "+
					"placepoint=\"center\" alpha=\"100\" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");				
			}
			
			// The end-frame text merges the same way as the start-frame text. When startFrame
			// equals endFrame, both blocks land under one key, the end text after the start text.
			if(annimatedFrames[endFrame] != null) 
				annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + actionStr.ToString();
			else 
				annimatedFrames.Add(endFrame, actionStr.ToString());
			// The builder is cleared before the reference is dropped.
			actionStr.Remove(0, actionStr.Length);
			#endregion
			if(actionStr != null) actionStr= null;
		}		
	}
}
