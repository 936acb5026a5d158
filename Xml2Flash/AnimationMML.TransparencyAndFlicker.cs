/*
 * Builds Flash MML markup for emphasis effects on one animation clip: transparency, line colour
 * change, flicker, bold flash and an underline brush. Each method reads the clip's markup from
 * clipMML, its position and size from clipPos, and effect settings from attributeValue. It then
 * adds the resulting tags to objectMomentFrame under a frame-number key, appending to any text
 * already stored for that frame. Exceptions are caught and logged through exceptionObj when it is
 * set, so entries added before a failure stay in objectMomentFrame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	internal partial class AnimationMML
	{
		/// <summary>
		/// At startFrame the clip is re-placed with an alpha derived from amount, and at endFrame
		/// it is placed again at alpha 100. Each entry is led by a Remove tag for the clip's depth.
		/// The attribute rewriting itself is done by regexForEmphasis with the "alpha" key.
		/// </summary>
		private void CreateMMLForTransparency(int startFrame,int endFrame,int depth,StringBuilder clipMML,
			Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation)
		{
			string strValue = "";
			double dblAmount = 0.0;

			try
			{
				// Without an amount the value stays 0, which gives alpha 100 at startFrame.
				// Invariant parsing expects a dot as the decimal separator whatever the machine's
				// culture.
				if(attributeValue["amount"]!=null)
					dblAmount = double.Parse(attributeValue["amount"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);

				// Exact comparisons pick the special cases: amount 1.0 gives alpha 1 rather than
				// 0, and 0.25 gives 85 rather than the computed 75. Any other amount follows 100 -
				// amount*100, so 0.4 gives alpha 60.
				if(dblAmount == 1.0)
					strValue = regexForEmphasis(clipMML.ToString(),"alpha='"+1+"'","alpha");
				else if(dblAmount == 0.25)
					strValue = regexForEmphasis(clipMML.ToString(),"alpha='"+85+"'","alpha");
				else
					strValue = regexForEmphasis(clipMML.ToString(),"alpha='"+(100-(dblAmount*100))+"'","alpha");

				// The non-generic SortedList indexer returns null for a missing key, so this check
				// chooses between appending and Add. Add would throw on a duplicate key.
				if(objectMomentFrame[startFrame] != null)
				{
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + strValue;
				}
				else
				{
					objectMomentFrame.Add(startFrame,"\r\n\t<Remove depth=\"" + depth + "\" />" + strValue);
				}
				strValue = "";
				// The endFrame entry restores full opacity. If startFrame equals endFrame, both
				// strings land under the same key, with the restore appended after the faded
				// placement.
				strValue = regexForEmphasis(clipMML.ToString(),"alpha='"+100+"'","alpha");
				if(objectMomentFrame[endFrame] != null)
				{
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + strValue;
				}
				else
				{
					objectMomentFrame.Add(endFrame,"\r\n\t<Remove depth=\"" + depth + "\" />" + strValue);
				}
			}
			catch(Exception ex)
			{
				// The exception is swallowed either way, and nothing is recorded when exceptionObj
				// is null.
				if(exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace+",\r\n " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_Transparency_EC ",true);
					ex = null;
				}
			}
		}
				
		/// <summary>
		/// Adds one entry per frame from startFrame through endFrame. Each entry draws a 1-wide
		/// outline rectangle in color2, sized to the clip, whose alpha rises from 0 to 100. The
		/// shape text is handed to regexForEmphasis with the "text" or "image" key, chosen by the
		/// text flag.
		/// </summary>
		private void CreateMMLForChangeLineColor(int startFrame,int endFrame,int depth,StringBuilder clipMML,
			Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation,bool text)
		{
			StringBuilder shapeBuilder =null;

			try
			{
				shapeBuilder =new StringBuilder();
				string colorvalue="";
				double height=0;
				double width=0;
				int totalFrames =0;
				double alpha =0;

				string strTemp="";

				if(clipPos["width"]!=null){
					width = double.Parse(clipPos["width"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["height"]!= null){
					height = double.Parse(clipPos["height"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}

				// With startFrame 10 and endFrame 14, totalFrames is 4 and the step is 25, so
				// frames 10..14 get alpha 0, 25, 50, 75 and 100. Equal frames use a divisor of 1
				// and produce a single entry at alpha 0. If endFrame is before startFrame, the
				// loop adds nothing.
				totalFrames = endFrame - startFrame;
				alpha = 100.0 / ((totalFrames == 0) ? 1 : totalFrames);

				// Without color2, the colour attribute is written as an empty string.
				if(attributeValue["color2"]!= null)
				{
					colorvalue = attributeValue["color2"].ToString();
				}

				for(int i=0 ; i<=totalFrames ; i++)
				{
					if(text)
					{
						shapeBuilder.Append("\r\n\t<Shape alpha=\"" + Convert.ToString(alpha*i,CultureInfo.InvariantCulture) + "\" >" );
						shapeBuilder.Append("\r\n\t<LineStyle width=\""+1+"\" color=\""+colorvalue+"\" />");
						shapeBuilder.Append("\r\n\t<Rect pos=\""+0+","+0+"\" size=\"" + Convert.ToString(width,CultureInfo.InvariantCulture) + "," + Convert.ToString(height,CultureInfo.InvariantCulture) + "\" />");
						// The shape text ends with an unclosed "<Text" fragment, which is passed
						// whole to regexForEmphasis.
						shapeBuilder.Append("\r\n\t</Shape>"
							+ "\r\n\t<Text");

						strTemp=regexForEmphasis(clipMML.ToString(),shapeBuilder.ToString(),"text");

					}
					else
					{
						shapeBuilder.Append("\r\n\t<Shape alpha=\"" + Convert.ToString(alpha*i,CultureInfo.InvariantCulture) + "\" >" );
						shapeBuilder.Append("\r\n\t<LineStyle width=\""+1+"\" color=\""+colorvalue+"\" />");
						shapeBuilder.Append("\r\n\t<Rect pos=\""+0+","+0+"\" size=\"" + Convert.ToString(width,CultureInfo.InvariantCulture) + "," + Convert.ToString(height,CultureInfo.InvariantCulture) + "\" />");
						shapeBuilder.Append("\r\n\t</Shape>"
							+ "\r\n\t<Image");

						strTemp=regexForEmphasis(clipMML.ToString(),shapeBuilder.ToString(),"image");
					}

					if(objectMomentFrame[startFrame] != null)
					{
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + strTemp;
					}
					else
					{
						objectMomentFrame.Add(startFrame,"\r\n\t<Remove depth=\"" + depth + "\" />" + strTemp);
					}
					// startFrame is a by-value parameter, so advancing it here moves the key to
					// the next frame without touching the caller's value.
					startFrame++;
					// Clearing the builder keeps each frame's shape from carrying the previous
					// frames' markup.
					shapeBuilder.Remove(0,shapeBuilder.Length);
				}
				if(shapeBuilder != null)
					shapeBuilder = null;
			}
			catch(Exception ex)
			{
				if(exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace+",\r\n " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_ChangeLineColor_EC ",true);
					ex = null;
				}
			}
		}

		/// <summary>
		/// For text, one recoloured copy of the clip with id ClipFlicker_&lt;depth&gt; goes in at
		/// startFrame. After that, each frame removes and re-places the clip id at the clip's
		/// centre, fading it out and back in. For other clips, each frame overlays a rectangle
		/// filled with color2 whose alpha rises to the midpoint and then falls. The last frame puts
		/// back the unchanged clip markup.
		/// </summary>
		private void CreateMMLForFlickerEffect(int startFrame,int endFrame,int depth,StringBuilder clipMML,
				Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation, bool text)
		{
			StringBuilder shapeBuilder = null;

			try 
			{
				shapeBuilder = new StringBuilder();
				string strColorvalue="";
				string strValue = "";
				string placepoint = "center";
				double left=0;
				double top=0;
				double height=0;
				double width=0;
				double centerx=0;
				double centery=0;
				double angle=0;
				double alpha = 100;
				double addvalue;
				string strTempTextClipID="";
				string []angleSplited;
				string angleString = "";
				// An angle string containing '-' is split on '-' and its second piece negated, so
				// "-30" splits into "" and "30" and yields -30. Strings without '-' are parsed
				// with invariant culture.
				if(clipPos["angle"] != null)
				{
					angleString = clipPos["angle"].ToString();
				
					if(angleString.LastIndexOf("-") != -1)
					{
						angleSplited = (angleString).Split('-');
						angle = -Convert.ToDouble(angleSplited[1]);
					}
					else
					{
						angle=double.Parse(clipPos["angle"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
					}
				}

				if(clipPos["left"]!=null){
					left = double.Parse(clipPos["left"].ToString(),CultureInfo.InvariantCulture);
				}
				if(clipPos["top"]!= null){
					top = double.Parse(clipPos["top"].ToString(),CultureInfo.InvariantCulture);
				}
				if(clipPos["width"]!=null){
					width = double.Parse(clipPos["width"].ToString(),CultureInfo.InvariantCulture);
				}
				if(clipPos["height"]!= null){
					height = double.Parse(clipPos["height"].ToString(),CultureInfo.InvariantCulture);
				}
				
				// newclipid takes precedence over the clip's own id. If neither is present, the
				// ToString call on a null clipid throws, and the catch block below handles it.
				strTempTextClipID = "";
				if(attributeValue["newclipid"] != null)
					strTempTextClipID = attributeValue["newclipid"].ToString();
				else
					strTempTextClipID = clipPos["clipid"].ToString();

				if(attributeValue["color2"]!= null)
				{
					strColorvalue = attributeValue["color2"].ToString();
				}
				// totalFrames is a double, so totalFrames/2 keeps its fraction: 5 frames give 2.5,
				// not 2.
				double totalFrames = endFrame-startFrame;
				centerx = left + (width/2);
				centery = top + (height/2);
				double temp;
				int frames ;
				
				// addvalue is a tenth of the span. With 20 frames it is 2, so frames 0..2 take the
				// first text branch.
				addvalue=0.1*totalFrames; 
				alpha = 0; 
				temp=0;
				frames=0;
				if(text == true)
				{
					strValue = regexForEmphasis(clipMML.ToString(),"color=\""+strColorvalue+"\"","color");
					strValue = regexForEmphasis(strValue,"id=\"ClipFlicker_"+depth+"\"","mcid");

					if(objectMomentFrame[startFrame] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame]+"\r\n\t" +strValue;
					else
						objectMomentFrame.Add(startFrame,strValue);
					
					strValue = "";

					// The text step is 200/totalFrames. With totalFrames 10 the step is 20, so
					// alpha goes 100, 80, ..., 20 for i 0..4. It then rises 0, 20, ..., 80 for i
					// 5..9 through 100-20*(10-i), and returns to 100 at i 10.
					alpha = 200/((totalFrames==0)?1:totalFrames);
				}
				else
					alpha = 80/((totalFrames==0)?1:totalFrames);

				for(int i = 0;i<=totalFrames;i++)
				{	
					if(text == true)
					{
						if(i<=addvalue)
						{	
							shapeBuilder.Append("\r\n\t  <Remove depth=\"" + depth.ToString() + "\" />"
								+ "\r\n\t   <Place id=\"" + strTempTextClipID + "\" placepoint=\"" + placepoint + "\" depth=\""+depth+"\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(centerx,CultureInfo.InvariantCulture)+","+Convert.ToString(centery,CultureInfo.InvariantCulture)+"\" alpha=\"" + Convert.ToString(100-(alpha*i) ,CultureInfo.InvariantCulture)+ "\" />");
						}
						else if(i<(totalFrames/2))
						{	
							// Uses the same alpha formula as the first branch, with the Place
							// attributes written in a different order.
							shapeBuilder.Append("\r\n\t  <Remove depth=\"" + depth.ToString() + "\" />"
								+ "\r\n\t   <Place id=\"" + strTempTextClipID + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(centerx,CultureInfo.InvariantCulture)+","+Convert.ToString(centery,CultureInfo.InvariantCulture)+"\" alpha=\"" + Convert.ToString(100-(alpha*i) ,CultureInfo.InvariantCulture)+ "\" depth =\"" + depth + "\" " + "placepoint=\""+placepoint+"\" />");
						}
						else if(i!=totalFrames)
						{	
							shapeBuilder.Append("\r\n\t  <Remove depth=\"" + depth.ToString() + "\" />"
								+ "\r\n\t   <Place id=\"" + strTempTextClipID + "\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(centerx,CultureInfo.InvariantCulture)+","+Convert.ToString(centery,CultureInfo.InvariantCulture)+"\" alpha=\"" + Convert.ToString(100-(alpha*(totalFrames-i)) ,CultureInfo.InvariantCulture)+ "\" depth =\"" + depth + "\" " + "placepoint=\""+placepoint+"\" />");
						}
						else
						{	
							shapeBuilder.Append("\r\n\t  <Remove depth=\"" + depth.ToString() + "\" />"
								+ "\r\n\t   <Place id=\"" + strTempTextClipID + "\" placepoint=\"" + placepoint + "\" depth=\""+depth+"\" angle=\"" + angle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(centerx,CultureInfo.InvariantCulture)+","+Convert.ToString(centery,CultureInfo.InvariantCulture)+"\" alpha=\"" + 100 + "\" />");
						}
						if(objectMomentFrame[startFrame] != null)
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame]+"\r\n\t" +shapeBuilder.ToString();
						else
							objectMomentFrame.Add(startFrame,shapeBuilder.ToString());
					}
					else
					{
						// temp keeps the alpha reached at the midpoint, and frames counts down
						// from it. With step 8 and 10 frames, i 6..10 give 40, 32, 24, 16 and 8.
						if(i<=(totalFrames/2))
						{	
							shapeBuilder.Append("\r\n\t<Shape alpha =\"" + Convert.ToString(alpha*i,CultureInfo.InvariantCulture) + "\" >");
							temp=alpha*i;
						}
						else
						{					
							shapeBuilder.Append("\r\n\t<Shape alpha=\"" + Convert.ToString(temp-(alpha*frames),CultureInfo.InvariantCulture) + "\" >" );
							frames ++;
						}

						shapeBuilder.Append("\r\n\t<FillColor color=\"" + strColorvalue + "\" />");
									
						shapeBuilder.Append("\r\n\t<Rect pos=\""+0+","+0+"\" size=\"" + Convert.ToString(width,CultureInfo.InvariantCulture) 
							+ "," + Convert.ToString(height,CultureInfo.InvariantCulture) +"\" />");

						shapeBuilder.Append("\r\n\t</Shape>");
						// The fragment closes the shape and a MovieClip, and regexForEmphasis uses
						// the "mc" key to fit it into the clip markup.
						shapeBuilder.Append("\r\n\t</MovieClip>");

						strValue = regexForEmphasis(clipMML.ToString(),shapeBuilder.ToString(),"mc");
						// The last frame discards the overlay and places the clip markup
						// unchanged, so the effect ends on the original clip.
						if(i == totalFrames)
							strValue = clipMML.ToString();

						if(objectMomentFrame[startFrame] != null)
						{
							objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + strValue;
						}
						else
						{
							// An entry created fresh here has no leading newline, unlike the
							// appended case above.
							objectMomentFrame.Add(startFrame,"<Remove depth=\"" + depth + "\" />" + strValue);
						}
					}
					startFrame++;
					shapeBuilder.Remove(0,shapeBuilder.Length);
				}
				if(shapeBuilder != null)
					shapeBuilder = null;
			} 
			catch(Exception ex)
			{
				if(exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace+",\r\n " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_ChangeFlickerEffect_EC ",true);
					ex = null;
				}
			}
		}

		/// <summary>
		/// At startFrame the clip is placed with a bold font tag and alpha 100, through the
		/// "fonttag" and then "alpha" rewrites. At endFrame it is placed again with only the alpha
		/// rewrite, which drops the bold tag.
		/// </summary>
		private void CreateMMLForBoldFlash(int startFrame,int endFrame,int depth,StringBuilder clipMML,
			Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation)
		{
			string strValue = "";

			try
			{		
				strValue = regexForEmphasis(clipMML.ToString(),"<font style=\"bold\"","fonttag");
				strValue = regexForEmphasis(strValue,"alpha='"+100+"'","alpha");
				if(objectMomentFrame[startFrame] != null)
				{
					objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + strValue;
				}
				else
				{
					objectMomentFrame.Add(startFrame,"\r\n\t<Remove depth=\"" + depth + "\" />" + strValue);
				}
				strValue = "";
				strValue = regexForEmphasis(clipMML.ToString(),"alpha='"+100+"'","alpha");
				if(objectMomentFrame[endFrame] != null)
				{
					objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + strValue;
				}
				else
				{
					objectMomentFrame.Add(endFrame,"\r\n\t<Remove depth=\"" + depth + "\" />" + strValue);
				}
			}
			catch(Exception ex)
			{
				if(exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace+",\r\n " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_BoldFlash_EC ",true);
					ex = null;
				}
			}
		}

		/// <summary>
		/// Draws a black, 2-wide line along the bottom of the clip that grows a little each frame,
		/// at a depth of its own. The clip itself is never removed here.
		/// </summary>
		private void CreateMMLForBrushOnUnderLine(int startFrame,int endFrame,int depth,StringBuilder clipMML,
			Hashtable attributeValue,Hashtable clipPos,SortedList objectMomentFrame,bool subAnimation)
		{
			StringBuilder shapeBuilder = null;

			try
			{
				double angle=0;
				double left=0;
				double top=0;
				double height=0;
				double width=0;
				double startx=0;
				double starty=0;
				double endx=0;
				double endy=0;
				double mvdx =0;
				shapeBuilder = new StringBuilder();

				if(clipPos["left"]!=null){
					left = double.Parse(clipPos["left"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["top"]!= null){
					top = double.Parse(clipPos["top"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["width"]!=null){
					width = double.Parse(clipPos["width"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}
				if(clipPos["height"]!= null){
					height = double.Parse(clipPos["height"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
				}
				
				string []angleSplited;
				string angleString = "";
				if(clipPos["angle"] != null)
				{
					angleString = clipPos["angle"].ToString();
					if(angleString.LastIndexOf("-") != -1)
					{
						angleSplited = (angleString).Split('-');
						angle = -Convert.ToDouble(angleSplited[1]);
					}
					else
					{
						angle=double.Parse(clipPos["angle"].ToString(),NumberStyles.Number,NumberFormatInfo.InvariantInfo);
					}
				}

				// The line runs 5 units in from the left edge and 7.5 up from the bottom. With
				// left 100, top 50, width 200 and height 40, it starts at (105, 82.5) and ends at
				// x 300.
				startx = left+5;
				starty = top+height-7.50;
				endx = left+width;
				endy = top+height-7.5;

				int totalFrames = endFrame-startFrame;
				// mvdx is the per-frame growth, rounded to 4 places. With the example above and 10
				// frames, it is 19.5, so frame i draws to 105+19.5*i and reaches 300 at i 10.
				mvdx = System.Math.Round((endx-startx)/(totalFrames),4);
				// MaskId is a shared field incremented once per call, so each underline uses its
				// own depth offset of depth+MaskId+10000.
				MaskId++;
				for(int i=0;i<=totalFrames;i++)
				{
					// From the second frame on, the previous frame's line at the same depth is
					// removed before the longer one is drawn. The first frame has nothing to
					// remove.
					if(i!=0)
						shapeBuilder.Append("\r\n\t<Remove depth=\""+(depth+MaskId+10000)+"\" />");
					shapeBuilder.Append("\r\n\t<Shape depth=\""+(depth+MaskId+10000)+"\" alpha=\""+100+"\" angle=\""+angle+"\" >" );
					shapeBuilder.Append("\r\n\t<LineStyle width=\""+2+"\" color=\""+"000000"+"\" />");
					shapeBuilder.Append("\r\n\t<MoveTo pos=\""+Convert.ToString(startx,CultureInfo.InvariantCulture)+","+Convert.ToString(starty,CultureInfo.InvariantCulture)+"\" />");
					endx = startx+(mvdx * i);
					shapeBuilder.Append("\r\n\t<LineTo pos=\""+Convert.ToString(endx,CultureInfo.InvariantCulture)+","+Convert.ToString(endy,CultureInfo.InvariantCulture)+"\" />" );
					shapeBuilder.Append("\r\n\t</Shape>");

					// These entries carry no Remove for the clip's own depth, so the clip stays on
					// stage beneath the growing line.
					if(objectMomentFrame[startFrame] != null)
						objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + shapeBuilder.ToString();
					else
						objectMomentFrame.Add(startFrame,shapeBuilder.ToString());

					startFrame++;
					shapeBuilder.Remove(0,shapeBuilder.Length);
				}
			}
			catch(Exception ex)
			{
				if(exceptionObj != null)
				{
					exceptionObj.Description = ex.StackTrace+",\r\n " + ex.Message.ToString();
					exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_BrushOnUnderLine_EC ",true);
					ex = null;
				}
			}
		}
	}
}
