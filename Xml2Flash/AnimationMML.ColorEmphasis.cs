/*
 * Builds MML markup for five colour and emphasis effects (flash bulb, complementary colour, colour
 * blend, lighten and style emphasis) and stores it in objectMomentFrame, a SortedList keyed by
 * frame number, where each frame holds a string of tags. Four of the methods read the clip's
 * geometry from clipPos strings, choose the clip id and compute per-frame values. They then write
 * a Remove and Place pair for the same depth at consecutive frames, so each frame replaces the
 * instance at that depth. Text clips in some effects instead get whole rewritten copies of clipMML
 * produced by regexForEmphasis. When a frame already has an entry, new markup is appended to it,
 * so calls that target the same frame concatenate in the order they are made. Every method catches
 * any exception and, when exceptionObj is set, logs the stack trace and message; otherwise the
 * exception is dropped, and entries already added remain.
 */
using System;
using System.Text;
using System.Collections;
using WelteVan.APException;
using PRIRIRIO.Xml2Flash;
using System.Globalization;
namespace PRIRIRIO.Xml2Flash
{
    internal partial class AnimationMML
    {
        /// <summary>
        /// Creates the MML for the flash bulb effect.
        /// </summary>
        private void CreateMMLForFlashBulb(int startFrame, int endFrame, int depth,
                 StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos,
                 SortedList objectMomentFrame, Boolean subAnimation, Boolean text)
        {
            // sbMML is a scratch buffer: each attribute string or tag is built in it, copied out
            // with ToString and then cleared with Remove(0, Length) before the next one.
            StringBuilder sbMML = null;
            try
            {
                sbMML = new StringBuilder();
                // Holds one attribute string per frame (frames + 1 of them). The whole animation
                // is computed here before any Place tag is written in the second loop.
                ArrayList transformClipMML = new ArrayList();

                double finalX = 0;
                double finalY = 0;
                double rectX = 0;
                double rectY = 0;
                double rectWidth = 0;
                double rectHeight = 0;
                double angle = 0;
                string placepoint = "center";
                string tempAngle;
                string[] tempAngle2;
                string clipId;

                // An angle containing a dash is split on '-' and its second piece is negated, so
                // "-30" splits into "" and "30" and gives -30. Any other value is parsed with the
                // invariant culture, allowing leading spaces and decimal or exponent notation.
                if (clipPos["angle"] != null)
                {
                    tempAngle = clipPos["angle"].ToString();
                    if (tempAngle.LastIndexOf("-") != -1)
                    {
                        tempAngle2 = tempAngle.Split('-');
                        angle = -Convert.ToDouble(tempAngle2[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                }

                // A missing left, top, width or height key leaves that value at 0, so the centre
                // computed below falls back toward the origin.
                if (clipPos["left"] != null)
                    rectX = double.Parse(clipPos["left"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
     

                if (clipPos["top"] != null)
                    rectY = double.Parse(clipPos["top"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
   

                if (clipPos["width"] != null)
                {
                    if(text)
                        rectWidth = double.Parse(clipPos["width"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                    else
                        rectWidth = double.Parse(clipPos["width"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                }
    

                if (clipPos["height"] != null)
                {
                    if (angle == 0)
                    {
                        if (text)
                            rectHeight = double.Parse(clipPos["height"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                            NumberFormatInfo.InvariantInfo);
                        else
                            rectHeight = double.Parse(clipPos["height"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                            NumberFormatInfo.InvariantInfo);
                    }
                    else
                        rectHeight = double.Parse(clipPos["height"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                            NumberFormatInfo.InvariantInfo);

                }
          

                // A newclipid in attributeValue overrides the clip's own clipid. Without it,
                // clipPos must hold clipid, or ToString on null throws and the catch block logs it
                // with nothing emitted.
                clipId = "";
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else
                    clipId = clipPos["clipid"].ToString();

                // Frame span of the effect. If endFrame is before startFrame, the value is
                // negative, neither loop runs and nothing is added.
                int frames = endFrame - startFrame;

                // pos is the centre of the clip rectangle, which matches placepoint "center". For
                // example, left 100 and width 50 give finalX 125.
                finalX = rectX + rectWidth / 2;
                finalY = rectY + rectHeight / 2;
                // Despite the names, alphaValue is the per-frame step for scale and scaleValue is
                // the per-frame step for alpha. With frames = 10 they are 0.04 and 16; a zero span
                // divides by 1 instead.
                double alphaValue = Math.Round(0.4 / (frames == 0 ? 1 : frames), 4);
                double scaleValue = Math.Round(160.0 / (frames == 0 ? 1 : frames), 4);

                double scaleFactor = 0;
                double alphaFactor = 0;
                // Trace for frames = 10: i = 0 gives scale 1 and alpha 100; i = 4 gives 1.16 and
                // 36; from i = 5 onward each step undoes one increment: 1.12 and 52, 1.08 and 68,
                // then 1.04 and 84, until i = 8 returns to 1 and 100.
                for (int i = 0; i <= frames; i++)
                {
                    // First half of the frames grows the bulb, second half shrinks it
                    if (i < frames / 2)
                    {
                        scaleFactor = 1 + (alphaValue * i);
                        alphaFactor = 100 - (scaleValue * i);
                    }
                    else
                    {
                        // The second half works from the previous iteration's values rather than
                        // from i. With frames 0 or 1, frames / 2 is 0, so i = 0 lands here and
                        // starts from the initial zeros.
                        scaleFactor = scaleFactor - alphaValue;
                        alphaFactor = alphaFactor + scaleValue;
                    }
                    sbMML.Append("pos=\"" + System.Convert.ToString(finalX, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(finalY, CultureInfo.InvariantCulture) + "\" ");
                    sbMML.Append("alpha=\"" + System.Convert.ToString(alphaFactor, CultureInfo.InvariantCulture) + "\" ");
                    // The clamped value is stored back, so later decrements start again from 1 and
                    // the output scale never drops below 1.
                    if (scaleFactor < 1)
                        scaleFactor = 1;
                    // Only the horizontal scale changes; the vertical component is written as a
                    // fixed 1.
                    sbMML.Append("scale=\"" + System.Convert.ToString(scaleFactor, CultureInfo.InvariantCulture) + "," + 1 + "\" ");
                    sbMML.Append("angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                    transformClipMML.Add(sbMML.ToString());
                    sbMML.Remove(0, sbMML.Length);

                }
                // Each stored attribute string becomes a Remove followed by a Place at the same
                // depth. The Remove clears whatever sits at that depth before the updated copy is
                // placed.
                for (int j = 0; j < transformClipMML.Count; j++)
                {
                    sbMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" + "\r\n\t   <Place id=\"" + clipId + "\" " +
                          "placepoint=\"" + placepoint + "\" " + transformClipMML[j].ToString() + "depth=\"" + depth +
                          "\" />");
                    // The non-generic SortedList indexer returns null for a missing key. In that
                    // case a new entry is added; otherwise this frame's markup is appended after
                    // what other effects already wrote there.
                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbMML.ToString();
                    else
                        objectMomentFrame.Add(startFrame, sbMML.ToString());

                    // The frame advances once per stored string, so the last entry lands at
                    // endFrame.
                    startFrame += 1;
                    sbMML.Remove(0, sbMML.Length);

                }
                sbMML = null;
                transformClipMML = null;
            }
            catch (Exception ex)
            {
                // Failures are only logged, and only when exceptionObj is set. Frames written
                // before the exception stay in objectMomentFrame.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_FlashBulb_EC ", true);
                    ex = null;
                }
            }
        }
       
        /// <summary>
        /// Creates the MML for the complementary color effect.
        /// </summary>
        private void CreateMMLForComplementaryColor2(int startFrame, int endFrame, int depth,
                    StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos,
                    SortedList objectMomentFrame, Boolean subAnimation, Boolean text)
        {
            StringBuilder sbMML = null;
            try
            {
                sbMML = new StringBuilder();
                ArrayList transformClipMML = new ArrayList();

                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                double angle = 0;
                double finalX = 0;
                double finalY = 0;
                string placepoint = "center";
                string styleAreaZoom = "";
                string tempAngle;
                string[] tempAngle2;
                string clipId;

                if (clipPos["angle"] != null)
                {
                    tempAngle = clipPos["angle"].ToString();
                    if (tempAngle.LastIndexOf("-") != -1)
                    {
                        tempAngle2 = tempAngle.Split('-');
                        angle = -Convert.ToDouble(tempAngle2[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                }

                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                
                clipId = "";
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else
                    clipId = clipPos["clipid"].ToString();

                // Frame span; a negative value skips the loop and adds nothing.
                int frame = endFrame - startFrame;

                finalX = left + width / 2;
                finalY = top + height / 2;
                // frame / 2 is integer division before conversion to double, so frames 12 and 13
                // both give 6.
                double halfFrame = frame / 2;
                // Per-frame tint step: frame 12 gives 5, so the tint amount climbs from 0 to 60 by
                // the last frame.
                double scaleX = Math.Round(60.0 / (frame == 0 ? 1 : frame), 4);

                double scaleXFactor = 0;
                // This loop has no braces; its body is the single if/else below, which picks the
                // text or the non-text path on every pass.
                for (int i = 0; i <= frame; i++)
                    if (text)
                    {
                        
                        // The first text frame always gets a copy of clipMML rewritten by
                        // regexForEmphasis in "color" mode with the {Random.NewColor} token,
                        // preceded by a Remove for this depth.
                        if (i == 0)
                        {
                            styleAreaZoom = regexForEmphasis(clipMML.ToString(), "color=\"{Random.NewColor}\"", "color");
                            sbMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + styleAreaZoom);
                            if (objectMomentFrame[startFrame] != null)
                                objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbMML.ToString();
                            else
                                objectMomentFrame.Add(startFrame, sbMML.ToString());
                            sbMML.Remove(0, sbMML.Length);
                        }
                        else
                        {
                            // Later recolours happen only when i divides halfFrame. For frame 12,
                            // halfFrame is 6, so entries appear at offsets 0, 1, 2, 3 and 6. When
                            // halfFrame is 0 (frame 0 or 1), 0 % i is 0, so every i from 1 emits.
                            if (halfFrame % i == 0)
                            {
                                if (styleAreaZoom.Length > 0)
                                {
                                    styleAreaZoom = "";
                                    styleAreaZoom = regexForEmphasis(clipMML.ToString(), "color=\"{Random.NewColor}\"", "color");
                                }
                                else
                                    styleAreaZoom = regexForEmphasis(clipMML.ToString(), "color=\"{Random.NewColor}\"", "color");

                                sbMML.Append("\r\n\t<Remove depth=\"" + depth + "\" />" + styleAreaZoom);
                                if (objectMomentFrame[startFrame] != null)
                                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbMML.ToString();
                                else
                                    objectMomentFrame.Add(startFrame, sbMML.ToString());
                                sbMML.Remove(0, sbMML.Length);
                            }

                        }
                        // The frame advances on every text pass, whether or not anything was
                        // emitted, so each entry sits at the original startFrame plus i.
                        startFrame += 1;
                    }//end text
                    else
                    {
                        // The tint amount grows linearly with i; alpha stays at 100 and pos stays
                        // at the centre for every frame.
                        scaleXFactor = scaleX * i;
                        sbMML.Append(" pos=\"" +
                            System.Convert.ToString(finalX, CultureInfo.InvariantCulture) + "," +
                            System.Convert.ToString(finalY, CultureInfo.InvariantCulture) + "\" ");
                        sbMML.Append(" alpha=\"" + 100 + "\" ");
                        sbMML.Append(" angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                        // Both background and tint carry the literal {Random.NewColor} token; this
                        // method passes it through unchanged.
                        sbMML.Append(" background=\"{Random.NewColor}\" ");
                        sbMML.Append(" tint=\"#{Random.NewColor}:" + System.Convert.ToString(scaleXFactor, CultureInfo.InvariantCulture) + "\" ");
                        transformClipMML.Add(sbMML.ToString());
                        sbMML.Remove(0, sbMML.Length);
                        
                    }//end transform

                // The text path has already written its frames inside the loop and left
                // transformClipMML empty. The non-text path writes here, starting from the
                // original startFrame, because its loop branch never advances it.
                if(!text)
                {
                    for (int j = 0; j < transformClipMML.Count; j++)
                    {
                        sbMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" + "\r\n\t   <Place id=\"" + clipId + "\" " +
                              "placepoint=\"" + placepoint + "\" " + transformClipMML[j].ToString() + "depth=\"" + depth + "\" />");

                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, sbMML.ToString());

                        startFrame += 1;
                        sbMML.Remove(0, sbMML.Length);

                    }
                }//end !text
                transformClipMML = null;
                sbMML = null;
            }
            catch (Exception ex)
            {
                // As in the other effects, the exception is logged only when exceptionObj exists,
                // and partial output remains.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_ComplementaryColor2_EC ", true);
                    ex = null;
                }
            }


        }
       
        /// <summary>
        /// Creates the MML for the color blend effect.
        /// </summary>
        private void CreateMMLForColorBlend(int startFrame, int endFrame, int depth,
               StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos,
               SortedList objectMomentFrame, Boolean subAnimation, Boolean text)
        {
            StringBuilder sbMML = null;
            try
            {
                sbMML = new StringBuilder();
                
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                double angle = 0;
                string placepoint = "center";
                string deltaShape = "";
                string hexValueForColor1 = "";
                string tempAngle;
                string[] tempAngle2;
                string clipId;

                if (clipPos["angle"] != null)
                {
                    tempAngle = clipPos["angle"].ToString();
                    if (tempAngle.LastIndexOf("-") != -1)
                    {
                        tempAngle2 = tempAngle.Split('-');
                        angle = -Convert.ToDouble(tempAngle2[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                }

                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["height"] != null)
                    height = double.Parse(clipPos["height"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

 
                clipId = "";
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else
                    clipId = clipPos["clipid"].ToString();

                // color2 is the blend colour. The text path inserts it as given, while the shape
                // path below prefixes '#', so it is expected without a leading '#'.
                if (attributeValue["color2"] != null)
                    hexValueForColor1 = attributeValue["color2"].ToString();
           
                int frame = endFrame - startFrame;

                double finalX = left + width / 2;
                double finalY = top + height / 2;
                // Not rounded: frame 4 gives 25, and frame 3 gives 33.333…; a zero span divides by
                // 1.
                double alphaInterval = 100.0 / (frame == 0 ? 1 : frame);

                // For text, one rewritten copy of clipMML goes to startFrame first, so it precedes
                // the frame-0 Place tag that the loop appends to the same entry.
                if (text)
                {
                    deltaShape = regexForEmphasis(clipMML.ToString(), "color=\"" + hexValueForColor1 + "\"", "color");
                    // The copy is rewritten again in "mcid" mode with an id built from the depth,
                    // for example id="ClipId_7" at depth 7.
                    deltaShape = regexForEmphasis(deltaShape, "id=\"ClipId_" + depth + "\"", "mcid");
                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + deltaShape;
                    else
                        objectMomentFrame.Add(startFrame, deltaShape);

                    deltaShape = "";
                }//end text
                for (int i = 0; i <= frame; i++)
                {
                    if (text)
                    {
                        // Brightness runs from -100 up to 0. With frame 4 the values are -100,
                        // -75, -50, -25 and 0, while alpha stays at 100.
                        sbMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" + "\r\n\t   <Place id=\"" + clipId + "\" " +
                              "placepoint=\"" + placepoint + "\" " + "pos=\"" + System.Convert.ToString(finalX, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(finalY, CultureInfo.InvariantCulture) + "\" " +
                              "alpha=\"" + 100 + "\" " + "brightness=\"" + System.Convert.ToString(-(100-(alphaInterval * i)), CultureInfo.InvariantCulture) + "\" " + "depth=\"" +
                              depth + "\" />");
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbMML.ToString();
                        else
                            objectMomentFrame.Add(startFrame, sbMML.ToString());
                    }//endtext
                    else
                    {
                        // The shape's alpha rises from 0 at the first frame to 100 at the last,
                        // using the same interval as the text brightness ramp.
                        sbMML.Append("\r\n\t<Shape alpha=\"" + (alphaInterval * i) +"\" >");
                        sbMML.Append("\r\n\t<Fill color=\"#" + hexValueForColor1 + "\" />");
                        sbMML.Append("\r\n\t<Rect pos=\"" +
                            0 + "," + 0 + "\" " +
                            "size=\"" + System.Convert.ToString(width, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(height, CultureInfo.InvariantCulture) + "\" " + "/>");
                        // The buffer closes both the Shape and the MovieClip. regexForEmphasis in
                        // "mc" mode combines it with clipMML, so every frame gets its own full
                        // copy of the clip markup.
                        sbMML.Append("\r\n\t</Shape>\r\n\t</MovieClip>");
                         deltaShape = (regexForEmphasis(clipMML.ToString(), sbMML.ToString(), "mc"));
                        if (objectMomentFrame[startFrame] != null)
                            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + deltaShape;
                        else
                            objectMomentFrame.Add(startFrame, deltaShape);
                    }//end !text

                    // Both paths advance one frame per pass, covering startFrame through endFrame
                    // inclusive.
                    startFrame += 1;
                    sbMML.Remove(0, sbMML.Length);
                }
                
                if (sbMML != null)
                    sbMML = null;
            }
            catch (Exception ex)
            {
                // Logged only when exceptionObj is set; frames added before the failure are kept.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_ColorBlend_EC ", true);
                    ex = null;
                }
            }

        }
        /// <summary>
        /// Creates the MML for the lighten effect.
        /// </summary>
        private void CreateMMLForLightenEffect(int startFrame, int endFrame, int depth,
                  StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos,
                  SortedList objectMomentFrame, Boolean subAnimation)
        {
            StringBuilder sbMML = null;
            try
            {
                sbMML = new StringBuilder();
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                double angle = 0;
                // Unlike the other effects, this one anchors at "left" and places pos at the
                // clip's left and top values rather than at its centre.
                string placepoint = "left";
                string tempAngle;
                string[] tempAngle2;
                string clipId;

                if (clipPos["angle"] != null)
                {
                    tempAngle = clipPos["angle"].ToString();
                    if (tempAngle.LastIndexOf("-") != -1)
                    {
                        tempAngle2 = tempAngle.Split('-');
                        angle = -Convert.ToDouble(tempAngle2[1]);
                    }
                    else
                        angle = double.Parse(clipPos["angle"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                }

                if (clipPos["left"] != null)
                    left = double.Parse(clipPos["left"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["top"] != null)
                    top = double.Parse(clipPos["top"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["width"] != null)
                    width = double.Parse(clipPos["width"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);

                if (clipPos["heigth"] != null)
                    height = double.Parse(clipPos["height"].ToString(), NumberStyles.AllowLeadingWhite | NumberStyles.Float,
                        NumberFormatInfo.InvariantInfo);
                clipId = "";
                if (attributeValue["newclipid"] != null)
                    clipId = attributeValue["newclipid"].ToString();
                else
                    clipId = clipPos["clipid"].ToString();

                ArrayList transformClipMML = new ArrayList();

                int frames = endFrame - startFrame;
                // For frames = 10, brightness rises by 6 per frame and alpha falls by 2 per frame;
                // a zero span divides by 1.
                double brightValue = Math.Round(60.0 / (frames  == 0 ? 1 : frames), 4);
                double alphaValue = Math.Round(20.0 / (frames == 0 ? 1 : frames), 4);

                double xPosition = left;
                double yPosition = top;
                // Frame i gets alpha 100 − alphaValue·i (down to 80) and brightness brightValue·i
                // (up to 60). For frames = 10 and i = 5, that is alpha 90 and brightness 30.
                for (int i = 0; i <= frames; i++)
                {
                    sbMML.Append(" pos=\"" + System.Convert.ToString(xPosition, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(yPosition, CultureInfo.InvariantCulture) + "\" ");
                    sbMML.Append("alpha=\"" + System.Convert.ToString(100 - (alphaValue * i), CultureInfo.InvariantCulture) + "\" ");
                    sbMML.Append("angle=\"" + System.Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" ");
                    sbMML.Append("brightness=\"" + System.Convert.ToString(brightValue * i, CultureInfo.InvariantCulture) + "\" ");
                    transformClipMML.Add(sbMML.ToString());
                    sbMML.Remove(0, sbMML.Length);
                 }

                // Each stored attribute string becomes a Remove and Place pair at consecutive
                // frames from startFrame through endFrame.
                for (int j = 0; j < transformClipMML.Count; j++)
                {
                    sbMML.Append("\r\n\t  <Remove depth=\"" + depth + "\" />" + "\r\n\t   <Place id=\"" + clipId + "\" " +
                          "placepoint=\"" + placepoint + "\" " + transformClipMML[j].ToString() + "depth=\"" + depth + "\" />");
                    if (objectMomentFrame[startFrame] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + sbMML.ToString();
                    else
                        objectMomentFrame.Add(startFrame, sbMML.ToString());

                    startFrame += 1;
                    sbMML.Remove(0, sbMML.Length);
                }
                transformClipMML = null;
                sbMML = null;
            }
            catch (Exception ex)
            {
                // Failures are logged only when exceptionObj is set; earlier frames stay in
                // objectMomentFrame.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_LightenEffect_EC ", true);
                    ex = null;
                }
            }
        }

        /// <summary>
        /// Creates the MML for the style emphasis effect.
        /// </summary>
        private void CreateMMLForStyleEmphasis(int startFrame, int endFrame, int depth,
                    StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos,
                    SortedList objectMomentFrame, Boolean subAnimation)
        {
            // No geometry or per-frame loop here: the effect writes only two keyframes, a styled
            // copy of clipMML at startFrame and a copy with just the alpha rewrite at endFrame.
            try
            {
                string fontTag = "";
                string hexValueForColor1 = "";

                if (attributeValue["color2"] != null)
                    hexValueForColor1 = attributeValue["color2"].ToString();
                // With color2 present, the copy is rewritten for colour (single-quoted), then
                // alpha 100, then a bold,italic font tag, in that order, each pass working on the
                // previous result.
                if (hexValueForColor1.Length > 0)
                {
                    fontTag = regexForEmphasis(clipMML.ToString(), "color='" + hexValueForColor1 + "'", "color");
                    fontTag = regexForEmphasis(fontTag, "alpha='" + 100 + "'", "alpha");
                    fontTag = regexForEmphasis(fontTag, "<font style=\"bold,italic\"", "fontTag");
                }
                else
                {
                    // Without color2, only the bold,italic font tag and alpha 100 are applied; the
                    // colour is left as clipMML has it.
                    fontTag = regexForEmphasis(clipMML.ToString(), "<font style=\"bold,italic\"", "fontTag");
                    fontTag = regexForEmphasis(fontTag, "alpha='" + 100 + "'", "alpha");
                }


                // The styled copy follows a Remove for this depth and is appended to any markup
                // already stored at startFrame.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + fontTag;
                else
                    objectMomentFrame.Add(startFrame, "\r\n\t<Remove depth=\"" + depth + "\" />" + fontTag);

                // The end-frame copy starts again from the unmodified clipMML, so it carries
                // neither the colour nor the bold,italic rewrite.
                fontTag = "";
                fontTag = regexForEmphasis(clipMML.ToString(), "alpha='" + 100 + "'", "alpha");
                // If endFrame equals startFrame, both copies go into the same entry, with the
                // styled one first.
                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + "\r\n\t<Remove depth=\"" + depth + "\" />" + fontTag;
                else
                    objectMomentFrame.Add(endFrame, "\r\n\t<Remove depth=\"" + depth + "\" />" + fontTag);

                if (fontTag.Length > 0)
                    fontTag = "";

            }
            catch (Exception ex)
            {
                // Logged only when exceptionObj is set; the start-frame entry may already have
                // been written.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = ex.StackTrace + ",\r\n " + ex.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_StyleEmphasis_EC ", true);
                    ex = null;
                }
            }
        }
    }
}
