using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Globalization;


namespace WelteVan.CM.Rebuild.Flash
{
	internal partial class animationsMML
	{
		#region FillColorAnimation

		/// <summary>
		/// This function generates the source files for the color fill animation effect.
		/// </summary>
		/// <param name="layer">z-index of the object</param>
		/// <param name="startFrame">beginning frame number</param>
		/// <param name="endFrame">end frame number</param>
		/// <param name="startX">defines starting x-position of the object on the stage.</param>
		/// <param name="startY">defines starting y-position of the object on the stage.</param>
		/// <param name="width">width of the object.</param>
		/// <param name="height">height of the object.</param>
		/// <param name="placePoint">point that decides the origin of the object at the place time.</param>
		/// <param name="angle">tilt angle of the object.</param>
		/// <param name="color">color in which the object has be filled.</param>
		/// <param name="annimatedFrames">stores all the per frame information required to generate the movie.</param>
		/// <param name="clipInfo">stores information MMl information about the object.</param>
		/// <param name="isText">true if animation is on the text object, else false.</param>
		/// <param name="extraTags">stores the MML format used to apply stylings like drop shadow, reflections to the clip.</param>
		private static void changeFillColorMML(int layer, int startFrame, int endFrame, double startX,
			double startY, double width, double height, string placePoint, double angle, string color, 
			ref Hashtable annimatedFrames, Hashtable clipInfo, bool isText,ExtraTags extraTags)
		{
			StringBuilder generatedStr = new StringBuilder();

			double totalTimeDuration = endFrame - startFrame;
			// Alpha step so the shape fades in from 0 to 100. For frames 10 to 14, d = 4 and the
			// step is 25, giving 0, 25, 50, 75, 100. Equal start and end use a divisor of 1, and a
			// single frame at alpha 0 is produced.
			double incBy100 = (double)100 / (totalTimeDuration == 0 ? 1 : totalTimeDuration);

			string mmlString = "";

			// The bound is inclusive, so d + 1 frames are written and the last one reaches alpha
			// 100.
			for (int count = 0; count <= totalTimeDuration; count++)
			{
				if (isText == true)
				{
					generatedStr.Append("<Shape alpha=\"" + incBy100 * count +
                        "\" depth=\"Shape_" + layer + "\" >");
					generatedStr.Append("<FillColor color=\"#" + color + "\" />");
                    generatedStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" +
					Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
					// The fragment is left ending in an open Text tag. It is handed as is to
					// regexForEmphasis together with the clip's stored MML; a missing clipInfo key
					// throws on ToString.
					generatedStr.Append("</Shape><Text");
					mmlString = regexForEmphasis(clipInfo[clipName+"Clip_" + layer].ToString(),
						generatedStr.ToString(),"text");
				}
				else
				{
					generatedStr.Append("<Shape alpha=\"" + incBy100 * count +
                        "\" depth=\"Shape_" + layer + "\" >");
					generatedStr.Append("<FillColor color=\"#" + color + "\" />");
                    generatedStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" +
									Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
					generatedStr.Append("</Shape><Image");

					mmlString = regexForEmphasis(clipInfo[clipName+"Clip_" + layer].ToString(),
						generatedStr.ToString(),"image");
				}
				// Frames already holding MML from other layers are appended to after a line break.
				// Only an empty frame uses Add, which would throw on a duplicate key. Each frame
				// first removes this layer's depth so the previous frame's placement is replaced.
				if (annimatedFrames[startFrame] != null)
					annimatedFrames[startFrame] = annimatedFrames[startFrame] +
						"\r\n<Remove depth=\"" + layer + "\" />" + mmlString;
				else
					annimatedFrames.Add(startFrame,"<Remove depth=\"" + layer +
						"\" />" + mmlString);

				// startFrame serves as the frame cursor from here on.
				startFrame++;
				// Cleared so each frame gets only its own fragment.
				generatedStr.Remove(0,generatedStr.Length);

			}
			if(generatedStr != null)
				generatedStr = null;
		}
		#endregion

		#region CreateMMLForChangeLineColorEffect

		/// <summary>
		/// This function identifies the inputs required and calls changeLineColorMML()
		/// function which generates the actual mml.
		/// This function performs the line color change animation.
		/// </summary>
		/// <param name="tempAnim"></param>
		/// <param name="layer"></param>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="annimatedFrames"></param>
		/// <param name="clipInfo"></param>
		/// <param name="extraTags"></param>
		private static void CreateMMLForChangeLineColorEffect(
			AnimationProperties tempAnim, int layer,int startFrame , int endFrame,
			ref Hashtable annimatedFrames,Hashtable clipInfo,ExtraTags extraTags)
		{
			PositionObjects modifiedPosition = tempAnim.PositionForClip;

			bool isTextAnim = false;

			// Center of the clip, matching placePoint "center". For left 100 and width 50 this
			// gives 125.
			double startX = modifiedPosition.left + modifiedPosition.width/2;
			double startY = modifiedPosition.top + modifiedPosition.height/2;
			double width = modifiedPosition.width;
			double height = modifiedPosition.height;
			double angle = tempAnim.rotation;
			string placePoint = "center";
			AfterEffectParameters afterAnimationParameters = tempAnim.GetAfterEffectParamsValue;

			// An exact, case-sensitive comparison; any other value is treated as an image.
			if(tempAnim.animationOnObject == "Text")
				isTextAnim = true;


			changeLineColorMML(layer,startFrame,endFrame,startX,startY,width,height,
				placePoint,angle,ExtraFunctions.GetHexaDecimal(afterAnimationParameters.afterColor),ref annimatedFrames,
				clipInfo,isTextAnim,extraTags);
			
		}

		#endregion changeLineColorMML

		#region ChangeLineColor

		/// <summary>
		/// This function performs the color change of the borders of the objects.
		/// </summary>
		/// <param name="layer">z-index of the object</param>
		/// <param name="startFrame">beginning frame number</param>
		/// <param name="endFrame">end frame number</param>
		/// <param name="startX">defines starting x-position of the object on the stage.</param>
		/// <param name="startY">defines starting y-position of the object on the stage.</param>
		/// <param name="width">width of the object.</param>
		/// <param name="height">height of the object.</param>
		/// <param name="placePoint"> point that decides the origin of the object at the place time</param>
		/// <param name="angle">tilt angle of the object.</param>
		/// <param name="color">color in which the object has be filled.</param>
		/// <param name="annimatedFrames">tores all the per frame information required to generate the movie.</param>
		/// <param name="clipInfo">stores information MMl information about the object.</param>
		/// <param name="isText">true if animation is on the text object, else false.</param>
		/// <param name="extraTags">stores the MML format used to apply stylings like drop shadow, reflections to the clip.</param>
		private static void changeLineColorMML(int layer, int startFrame, int endFrame, double startX, double startY,
			double width, double height, string placePoint, double angle, string color, ref Hashtable annimatedFrames,
			Hashtable clipInfo, bool isText, ExtraTags extraTags)
		{
			StringBuilder generatedStr = new StringBuilder();

			double totalTimeDuration = endFrame - startFrame;
			// The divisor is a double, so this is floating division even without a cast.
			double incBy100 = 100 / (totalTimeDuration == 0 ? 1 : totalTimeDuration);

			string mmlString = "";

			for (int count = 0; count <= totalTimeDuration; count++)
			{
				if(isText == true)
				{
					generatedStr.Append("<Shape alpha=\"" + Convert.ToString(incBy100 * count, CultureInfo.InvariantCulture) + "\">");
					generatedStr.Append("<LineStyle width=\"" + 1 + "\" color=\"#" + color + "\" />");
					generatedStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" +
						Convert.ToString(width, CultureInfo.InvariantCulture) + 
						"," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
					generatedStr.Append("</Shape><Text");

					mmlString = regexForEmphasis(clipInfo[clipName+"Clip_" + layer].ToString(),
						generatedStr.ToString(),"text");
				
				}
				else
				{
					generatedStr.Append("<Shape alpha=\"" + Convert.ToString(incBy100 * count, CultureInfo.InvariantCulture) + "\">");
					generatedStr.Append("<LineStyle width=\"" + 1 + "\" color=\"#" + color + "\" />");
					generatedStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" +
						Convert.ToString(width, CultureInfo.InvariantCulture) + 
						"," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />");
					generatedStr.Append("</Shape><Image");

					mmlString = regexForEmphasis(clipInfo[clipName+"Clip_" + layer].ToString(),
						generatedStr.ToString(),"image");
				}
				// Same merge rule as the fill color effect: append to an occupied frame, Add
				// otherwise.
				if (annimatedFrames[startFrame] != null)
					annimatedFrames[startFrame] = annimatedFrames[startFrame] +
						"\r\n<Remove depth=\"" + layer + "\" />" + mmlString;
				else
					annimatedFrames.Add(startFrame,"<Remove depth=\"" + layer +
						"\" />" + mmlString);

				startFrame++;
				generatedStr.Remove(0,generatedStr.Length);

			}
			if(generatedStr != null)
				generatedStr = null;
		}


		#endregion changeLineColor

		#region  FlickerEffect

		/// <summary>
		/// This function identifies the inputs required and calls flickerMML()
		/// function which generates the actual mml.
		/// This function performs the flicker effect animation.
		/// </summary>
		/// <param name="tempAnim"></param>
		/// <param name="layer">z-index of the object</param>
		/// <param name="startFrame">beginning frame number</param>
		/// <param name="endFrame">end frame number</param>
		/// <param name="annimatedFrames">stores all the per frame information required to generate the movie.</param>
		/// <param name="clipInfo">stores information MMl information about the object.</param>
		/// <param name="extraTags">stores the MML format used to apply stylings like drop shadow, reflections to the clip.</param>
		private static void CreateMMLForFlickerEffect(AnimationProperties tempAnim, int layer,
			int startFrame, int endFrame, ref Hashtable annimatedFrames, 
			Hashtable clipInfo, ExtraTags extraTags)
		{
			PositionObjects modifiedPosition = tempAnim.PositionForClip;

			bool isTextAnim = false;

			// Center point as in the line color effect. The flicker places its clips about this
			// point.
			double startX = modifiedPosition.left + modifiedPosition.width/2;
			double startY = modifiedPosition.top + modifiedPosition.height/2;
			double width = modifiedPosition.width;
			double height = modifiedPosition.height;
			double angle = tempAnim.rotation;
			string placePoint = "center";
			AfterEffectParameters afterAnimationParameters = tempAnim.GetAfterEffectParamsValue;

			if(tempAnim.animationOnObject == "Text")
				isTextAnim = true;


			flickerMML(layer, startFrame, endFrame, startX, startY,
				width, height, placePoint,angle, ExtraFunctions.GetHexaDecimal(afterAnimationParameters.afterColor),
				isTextAnim,ref annimatedFrames,clipInfo,extraTags);
			
		}

		/// <summary>
		/// This function generates the source files for the flicker effect. 
		/// Flicker Effect is kind of on and off effect where the object is always visible .
		/// </summary>
		/// <param name="layer">z-index of the object</param>
		/// <param name="startFrame">beginning frame number</param>
		/// <param name="endFrame">end frame number</param>
		/// <param name="startX">defines starting x-position of the object on the stage.</param>
		/// <param name="startY">defines starting y-position of the object on the stage.</param>
		/// <param name="width">width of the object.</param>
		/// <param name="height">height of the object.</param>
		/// <param name="placePoint">point that decides the origin of the object at the place time</param>
		/// <param name="angle">tilt angle of the object.</param>
		/// <param name="color">color in which the object has be filled.</param>
		/// <param name="isTextAnim">true if animation is on the text object, else false.</param>
		/// <param name="annimatedFrames">tores all the per frame information required to generate the movie.</param>
		/// <param name="clipInfo">stores information MMl information about the object.</param>
		/// <param name="extraTags">stores the MML format used to apply stylings like drop shadow, reflections to the clip.</param>
		private static void flickerMML(int layer, int startFrame, int endFrame, double startX, double startY,
			double width, double height, string placePoint, double angle, string color, bool isTextAnim,
			ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
		{
			StringBuilder generatedStr = new StringBuilder();

			double totalTimeDuration = endFrame - startFrame;

			// The first 10% of the frames keep the original clip rather than the recolored copy.
			double startFormTime = (0.10) * totalTimeDuration;

			double toTime = 0;

			string mmlString = "";

			double endsAT = 0;

			int half = 0;

			if(isTextAnim == true)
			{
				// A copy of the clip's MML is made with the color and id attributes rewritten by
				// regexForEmphasis. It is written once at the start frame, so later frames can
				// place ClipFlicker_ + layer. A missing clipInfo entry throws on ToString.
				mmlString = regexForEmphasis(clipInfo[clipName+"Clip_" + layer].ToString(),
					"color=\""+color+"\"","color");
				mmlString=regexForEmphasis(mmlString,"id=\"ClipFlicker_" + layer + "\"","mcID");

				if (annimatedFrames[startFrame] != null)
					annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + mmlString;
				else
					annimatedFrames.Add(startFrame, mmlString);
				mmlString = "";

				// Text fades twice as fast as the shape overlay so it reaches alpha 0 at the
				// midpoint. A zero-length range divides by 1 instead of 0.
				toTime = 200/ (totalTimeDuration == 0 ? 1 : totalTimeDuration);
			}
			else
				toTime = 80/ (totalTimeDuration == 0 ? 1 : totalTimeDuration);

			#region the flicker effect

			for (int count = 0; count <= totalTimeDuration; count++)
			{
				if(isTextAnim == true)
				{
					// Text schedule, with toTime = 200/d. For count up to 10% of d the original
					// clip is placed and fades. Up to the midpoint the ClipFlicker copy fades to
					// alpha 0. It then climbs back, and the last frame restores the original clip
					// at alpha 100. For d = 10 (toTime 20) the alphas are 100, 80 (original), 60,
					// 40, 20 (copy), 0, 20, 40, 60, 80 (copy), 100 (original).
					if(count <= startFormTime)
					{
						generatedStr.Append("<Remove depth=\"" + layer + "\" />" +
							"<Place id=\""+clipName+"Clip_" + layer + "\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +
							Convert.ToString(startY,CultureInfo.InvariantCulture) + "\" placePoint=\"" +
							placePoint + "\" alpha=\"" + Convert.ToString(100 - (toTime * count), CultureInfo.InvariantCulture) + 
							"\" depth=\"" + layer + "\" />");
					}
					else if(count < (totalTimeDuration)/2)
					{
						generatedStr.Append("<Remove depth=\"" + layer + "\" /><Place id=\"ClipFlicker_" + layer + "\"" +
							" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +
							Convert.ToString(startY,CultureInfo.InvariantCulture) + "\" placePoint=\"" +
							placePoint + "\" alpha=\"" + Convert.ToString(100 - (toTime * count), CultureInfo.InvariantCulture) + 
							"\" depth=\"" + layer + "\" />");
					}
					else if(count != totalTimeDuration)
					{
						generatedStr.Append("<Remove depth=\"" + layer + "\" /><Place id=\"ClipFlicker_" + layer + "\"" +
							" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +
							Convert.ToString(startY,CultureInfo.InvariantCulture) + "\" placePoint=\"" +
							placePoint + "\" alpha=\"" + Convert.ToString(100 - (toTime * (totalTimeDuration-count)), CultureInfo.InvariantCulture) + 
							"\" depth=\"" + layer + "\" />");
					}
					else
					{
						generatedStr.Append("<Remove depth=\"" + layer + "\" />" +
							"<Place id=\""+clipName+"Clip_" + layer + "\" pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," +
							Convert.ToString(startY,CultureInfo.InvariantCulture) + "\" placePoint=\"" +
							placePoint + "\" alpha=\"" + 100 + 
							"\" depth=\"" + layer + "\" />");
					}

					// Each text fragment already starts with its own Remove, so none is prepended
					// here.
					if (annimatedFrames[startFrame] != null)
						annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + generatedStr.ToString();
					else
						annimatedFrames.Add(startFrame, generatedStr.ToString());
				}
				else
				{
					if(count <= (totalTimeDuration)/2)
					{
						generatedStr.Append("<Shape alpha=\"" + Convert.ToString(toTime * count, CultureInfo.InvariantCulture) + "\">\r\n");
						// Remembers the peak alpha so the falling half can count down from it.
						endsAT = toTime * count;
					}
					else
					{
						generatedStr.Append("<Shape alpha=\"" + Convert.ToString(endsAT - toTime * half, CultureInfo.InvariantCulture) + "\">\r\n");
						// half starts at 0, so the first frame after the midpoint repeats the peak
						// alpha.
						half++;
					}

					generatedStr.Append("<FillColor color=\"#" + color + "\" />\r\n");
                    generatedStr.Append("<Rect pos=\"" + 0 + "," + 0 + "\" size=\"" +
						Convert.ToString(width, CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\" />\r\n");
					generatedStr.Append("</Shape>\r\n</MovieClip>\r\n");

					mmlString = regexForEmphasis(clipInfo[clipName+"Clip_" + layer].ToString(),
						generatedStr.ToString(),"MC");
					
					// On the last frame the overlay is dropped and the clip's stored MML is
					// written unchanged, so the object ends without the colored shape.
					if(count == totalTimeDuration)
						mmlString = clipInfo[clipName+"Clip_" + layer].ToString();

					if (annimatedFrames[startFrame] != null)
						annimatedFrames[startFrame] = annimatedFrames[startFrame] +
							"\r\n<Remove depth=\"" + layer + "\" />" + mmlString;
					else
						annimatedFrames.Add(startFrame,"<Remove depth=\"" + layer +
							"\" />" + mmlString);
				}

				startFrame++;
				generatedStr.Remove(0,generatedStr.Length);
			}
			#endregion the flicker effect

			if(generatedStr != null)
				generatedStr = null;
		}

		#endregion FlickerEffect
		
		#region BlinkEffect

		/// <summary>
		/// This function places the object hidden at the start frame and visible at the end frame.
		/// </summary>
		/// <param name="tempAnim"></param>
		/// <param name="layer"></param>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="annimatedFrames"></param>
		///  <param name="extraTags">stores the extra tags specified like drop shadow, reflections</param>
		private static void CreateMMLForBlinkEffect(
			AnimationProperties tempAnim, int layer,int startFrame , int endFrame,
			ref Hashtable annimatedFrames, ExtraTags extraTags)
		{
			PositionObjects modifiedPosition = tempAnim.PositionForClip;

			// Center of the clip, matching the center placepoint written below.
			double startX = modifiedPosition.left + modifiedPosition.width/2;
			double startY = modifiedPosition.top + modifiedPosition.height/2;
			
			double angle = tempAnim.rotation;

			// Blink writes only two frames, alpha 0 at the start and alpha 100 at the end. Frames
			// in between get nothing from this method.
			if (annimatedFrames[startFrame] != null)
				annimatedFrames[startFrame] = annimatedFrames[startFrame] +
					"\r\n" +"<Remove depth=\"" + layer + "\" />" + "<Place id=\""+clipName+"Clip_" + layer + "\" pos=\"" +
					Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + 
					Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"0\"" +
					" placepoint=\"center\" depth=\"" + layer + "\" />\r\n";
			else
				annimatedFrames.Add(startFrame,"<Remove depth=\"" + layer +
					"\" />" +
					"<Place id=\""+clipName+"Clip_" + layer + "\" pos=\"" +
					Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + 
					Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"0\"" +
					" placepoint=\"center\" depth=\"" + layer + "\" />\r\n");

			// When start and end are equal, both placements land in the same frame and the alpha
			// 100 one comes last.
			if (annimatedFrames[endFrame] != null)
				annimatedFrames[endFrame] = annimatedFrames[endFrame] +
					"\r\n" +"<Remove depth=\"" + layer + "\" />" + "<Place id=\""+clipName+"Clip_" + layer + "\" pos=\"" +
					Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + 
					Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"100\"" +
					" placepoint=\"center\" depth=\"" + layer + "\" />\r\n";
			else
				annimatedFrames.Add(endFrame,"<Remove depth=\"" + layer +
					"\" />" +
					"<Place id=\""+clipName+"Clip_" + layer + "\" pos=\"" +
					Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + 
					Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" alpha=\"100\"" +
					" placepoint=\"center\" depth=\"" + layer + "\" />\r\n");
			
		}
		#endregion blink Effect

		#region Emphasis Effect

		/// <summary>
		/// This function identifies the inputs required and calls emphasisMML()
		/// function which generates the actual mml.
		/// This function performs the emphasis effect animation.
		/// Emphasis effect here is a growing and shrinking effect
		/// </summary>
		/// <param name="tempAnim"></param>
		/// <param name="layer"></param>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="annimatedFrames"></param>
		/// <param name="extraTags">stores the extra tags specified like drop shadow, reflections</param>
		private static void  CreateMMLForEmphasisEffect(
			AnimationProperties tempAnim, int layer,int startFrame , int endFrame,
			ref Hashtable annimatedFrames,ExtraTags extraTags)
		{
			PositionObjects modifiedPosition = tempAnim.PositionForClip;

			// Center about which the clip is scaled.
			double startX = modifiedPosition.left + modifiedPosition.width/2;
			double startY = modifiedPosition.top + modifiedPosition.height/2;
			double angle = tempAnim.rotation;
			string placePoint = "center";

			// Grows from scale 1 to 1.4 and shrinks back.
			emphasisMML(layer,startFrame,endFrame,startX,startY,angle,placePoint,1,1.4,ref annimatedFrames,extraTags);
		}

		/// <summary>
		/// This function generates the MML that performs the basic logic of emphasis effect.
		/// </summary>
		/// <param name="layer"></param>
		/// <param name="startFrame"></param>
		/// <param name="endFrame">end frame</param>
		/// <param name="centerX">X coordinate about which the object grows or shrinks.</param>
		/// <param name="centerY">Y coordinate about which the object grows or shrinks.</param>
		/// <param name="angle"></param>
		/// <param name="placePoint"></param>
		/// <param name="startScale"> initial scaling of the object</param>
		/// <param name="endScale">final scale of the object</param>
		/// <param name="annimatedFrames"></param>
		/// <param name="extraTags"></param>
		private static void emphasisMML(int layer, int startFrame, int endFrame, double centerX, double centerY,
			double angle, string placePoint,double startScale,double endScale,ref Hashtable annimatedFrames,ExtraTags extraTags)
		{
			StringBuilder generatedStr = new StringBuilder();

			// Integer duration, unlike the other effects, which makes the halving at 489 and 493
			// truncate.
			int totalTimeDuration = endFrame - startFrame;
			// A separate cursor is used so startFrame keeps its value.
			int annStartFrame = startFrame;

			double value = 0;
			int half = 1;

			// Step per frame for the growing half. d/2 is integer division here, so for d = 10 the
			// step is (1.4 - 1) / 5 = 0.08. For d = 0 or 1 the divisor falls back to 1, but the
			// first and last frames both use scale 1, so no growth is shown.
			value = Math.Round((endScale - startScale)/(totalTimeDuration/2 == 0 ? 1 : totalTimeDuration/2),4);

			for (int count = 0; count <= totalTimeDuration; count++)
			{
				// The first half, including the midpoint frame, grows the x scale from startScale
				// to endScale (1.0 to 1.4 for d = 10). The y scale stays 1.
				if (count <= totalTimeDuration / 2)
				{
					// Only frames up to the midpoint also remove depth_ + layer; later frames
					// remove just the layer depth.
					generatedStr.Append("<Remove depth=\"" + layer + "\"/><Remove depth=\"depth_"+layer+"\"/><Place instance=\"Inst_" + layer + "\" id=\"" +
						clipName+"Clip_"+ layer + "\" Placepoint=\"center\" alpha=\"100\" pos=\"" +
						Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," +
						Convert.ToString(centerY, CultureInfo.InvariantCulture) +
						"\" scale=\"" + Convert.ToString(startScale + (value*count), CultureInfo.InvariantCulture) + "," +
						1 + "\" depth=\"" + layer + "\" />");
				}
				else if(count == totalTimeDuration)
				{
					// The last frame always resets the scale to 1,1 whatever endScale was, so the
					// object returns to its normal size.
					generatedStr.Append("<Remove depth=\"" + layer + "\"/><Place instance=\"Inst_" + layer + "\" id=\"" +
						clipName+"Clip_"+layer + "\" Placepoint=\"center\" alpha=\"100\" pos=\"" +
						Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," +
						Convert.ToString(centerY, CultureInfo.InvariantCulture) +
						"\" scale=\"" + Convert.ToString(1, CultureInfo.InvariantCulture) + "," +
						Convert.ToString(1, CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" />");
				}
				else
				{
					// half starts at 1, so shrinking begins one step below endScale. For d = 10
					// the steps are 1.32, 1.24, 1.16 and 1.08 before the reset.
					generatedStr.Append("<Remove depth=\"" + layer + "\"/><Place instance=\"Inst_" + layer + "\" id=\"" +
						clipName+"Clip_"+ layer + "\" Placepoint=\"center\" alpha=\"100\" pos=\"" +
						Convert.ToString(centerX, CultureInfo.InvariantCulture) + "," +
						Convert.ToString(centerY, CultureInfo.InvariantCulture) +
						"\" scale=\"" + Convert.ToString(endScale - (value * half), CultureInfo.InvariantCulture) + "," +
						Convert.ToString(1, CultureInfo.InvariantCulture) + "\" depth=\"" + layer + "\" />");
					half++;
				}
				if (annimatedFrames[annStartFrame] != null)
					annimatedFrames[annStartFrame] = annimatedFrames[annStartFrame] +
						"\r\n" + generatedStr.ToString();
				else
					annimatedFrames.Add(annStartFrame, generatedStr.ToString());

				annStartFrame++;
				generatedStr.Remove(0, generatedStr.Length);
			}
		}
	
		#endregion Emphasis

		#region WipeEffect

		/// <summary>
		/// This function identifies the inputs required and calls wipeMask()
		/// function which generates the actual mml.
		/// This function performs the wipe effect animation.
		/// Wipe Effect is kind of mask and reveal effect where the mask can be either top, 
		/// down, left or right and the reveal is just the opposite of the mask direction.
		/// </summary>
		/// <param name="tempAnim"></param>
		/// <param name="layer"></param>
		/// <param name="startFrame"></param>
		/// <param name="endFrame"></param>
		/// <param name="annimatedFrames"></param>
		/// <param name="animation2000">used only when effect is applied with AP2000 documents.</param>
		/// <param name="extraTags">stores the extra tags specified like drop shadow, reflections</param>
		private static void CreateMMLForWipeEffect(AnimationProperties tempAnim, int layer,int startFrame, int endFrame, ref Hashtable annimatedFrames,string animation2000,ExtraTags extraTags)
		{
			AfterEffect afterAnimationEffects = tempAnim.afterEffectObject;
            
			string r = "";
			// soundEffectName must not be null. An empty name passes an empty string to wipeMask.
			if(afterAnimationEffects.soundEffectName.Length > 0)
				r = afterAnimationEffects.soundEffectName.ToString();

			// This effect uses positionForModifiedClip and its top-left corner, not the centered
			// PositionForClip used by the other effects.
			PositionObjects modifiedPosition = tempAnim.positionForModifiedClip;

			double startX = modifiedPosition.left;
			double startY = modifiedPosition.top;
			double width = modifiedPosition.width;
			double height = modifiedPosition.height;
			double angle = tempAnim.rotation;
			string direction = "";
			// A non-empty animation2000 direction takes precedence, and the effect parameters are
			// read only when it is empty. The argument must not be null.
			if(animation2000.Length > 0)
				direction = animation2000;
			else
			{
				AfterEffectParameters afterAnimationParameters = tempAnim.GetAfterEffectParamsValue;
				direction = afterAnimationParameters.direction;
			}

			// Both naming schemes map to the same four directions. Up becomes "top", and any other
			// value, including down, empty or unknown, becomes "bottom".
			switch(direction)
			{
				case "msoAnimDirectionLeft":
				case "ppEffectWipeLeft":
					direction = "left";
					break;

				case "msoAnimDirectionRight":
				case "ppEffectWipeRight":
					direction = "right";
					break;

				case "msoAnimDirectionUp":
				case "ppEffectWipeUp":
					direction = "top";
					break;

				default:
					direction = "bottom";
					break;
			}
			wipeMask(layer,startFrame,endFrame,startX,startY,width,height,direction,
				angle,tempAnim.isExit,ref annimatedFrames,r,extraTags);
		}

		#endregion Wipe
	}
}
