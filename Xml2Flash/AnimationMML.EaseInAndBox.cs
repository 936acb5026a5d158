/*
 * Builds the MML markup for two clip animation effects, ease-in and box, and stores it in
 * objectMomentFrame. The markup is made of tags such as MovieClip, Shape, Mask, Place, frame and
 * script. objectMomentFrame is a sorted list keyed by frame number, and every write in this code
 * adds to an existing entry instead of replacing it. Both methods read the clip's geometry from
 * clipPos and its options from attributeValue. Each emits one frame element per step from
 * startFrame through endFrame inside a MovieClip at the clip's depth, then adds a static Place at
 * endFrame unless the effect loops. Both increment the shared MaskId counter so mask ids differ
 * between effects, and both hand any exception to exceptionObj for logging.
 */
using System;
using System.Collections;
using System.Text;
using PRIRIRIO.Xml2Flash;
using WelteVan;
using System.Globalization;
using WelteVan.APException;
using System.Xml.XPath;

namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// This module is used to create animation effects
    /// </summary>
    internal partial class AnimationMML
    {
        #region CreateMMLForEaseIn
        /// <summary>
        ///  Method to create animation effect for Ease In
        /// </summary>
        private void CreateMMLForEaseInEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation)
        {
            // tempString is a scratch buffer: each block of markup is built in it, copied into
            // objectMomentFrame, then cleared before the next block is built.
            StringBuilder tempString = null;
            bool loop = false;
            #region fetch the animation params
            // Exceptions raised below are caught at the end of the method, for example from a
            // missing "isexit" or "clipid" entry. Markup written to objectMomentFrame before the
            // failure is kept.
            try
            {
                tempString = new StringBuilder();
                
                double positionX = 0;
                double positionY = 0;

                double mclX = 0;
                double mclTop = 0;
                double mclHeight = 0;
                double mclWidth = 0;

                double elementAngle = 0;
                double elementX=0;
                double elementY=0;

                bool isExit = false;

                string placepointletter = "left";
                // Geometry is parsed with the invariant culture, so "12.5" reads the same whatever
                // the machine's culture. A missing key leaves that value at 0.
                if (clipPos["left"] != null) mclX = double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null) mclTop = double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null) mclWidth = double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null) mclHeight = double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);

                // bool.Parse accepts only "True" or "False", in any letter case. A missing entry
                // makes ToString throw, which abandons the effect through the catch block.
                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isExit = true;
                else
                    isExit = false;

                // The sound effect text is concatenated after whatever the start frame already
                // holds. Several effects starting on the same frame therefore all keep their
                // entries.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                }

                // The clip animated is the one named by "newclipid" when that entry exists;
                // otherwise it is the clip's own "clipid".
                string newclipid = "";
                if (attributeValue["newclipid"] != null)
                    newclipid = attributeValue["newclipid"].ToString();
                else
                    newclipid = clipPos["clipid"].ToString();

                if (clipPos["angle"] != null)
                {
                    String stestvalue = clipPos["angle"].ToString();


                    if (stestvalue.LastIndexOf("-") != -1)
                    {
                        String[] split = stestvalue.Split('-');
                        elementAngle = -Convert.ToDouble(split[1]);
                    }
                    else
                        elementAngle = double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                }

                if (attributeValue["loop"] != null)
                {
                    string sloop = attributeValue["loop"].ToString();

                    // Only "T", compared case-insensitively, turns looping on; any other value, or
                    // no entry, leaves it off.
                    if (string.Compare(sloop, "T", true) == 0)
                        loop = true;
                    else
                        loop = false;
                }


                // The reference point is the clip's top-left corner only when the angle is 0 and
                // clipPos has no "placepoint" entry. Otherwise it is the centre, and placepoint
                // becomes "center". Example: left 10, top 20, width 100, height 40 gives a centre
                // of (60, 40).
                if (elementAngle == 0)
                {
                    if (clipPos["placepoint"] != null)
                    {
                        placepointletter = "center";
                        elementX = mclX + mclWidth / 2;
                        elementY = mclTop + mclHeight / 2;
                    }
                    else
                    {
                        elementX = mclX;
                        elementY = mclTop;
                    }
                }
                else
                {
                    placepointletter = "center";
                    elementX = mclX + mclWidth / 2;
                    elementY = mclTop + mclHeight / 2;
                }

                // A zero-length effect counts as one frame, so the per-frame step sizes below
                // never divide by zero.
                double frames = endFrame - startFrame;
                frames = frames == 0 ? 1 : frames;

                // One MaskId per call: the single mask shape defined below is referred to by every
                // frame of this effect.
                MaskId++;
                int f = startFrame;

                double p6 = 0;
                double p7 = 0;
                double alphaStep = 0;
                
                double width = 0;
                double x = 0;

                // x is the left edge and width is the right edge of a clip centred on elementX;
                // width holds a coordinate, not a size.
                x = elementX - mclWidth / 2;
                width = elementX + mclWidth / 2;

                // p6 is the horizontal step per frame: half the clip width spread over the frames,
                // rounded to 4 decimals. A width of 100 over 10 frames gives 5, for a total
                // movement of 50.
                p6 = System.Math.Round(mclWidth / (2 * frames), 4);
                p7 = elementX;

                positionX = elementX;
                positionY = elementY;
                // On exit, alpha drops by alphaStep each frame: 100 over 10 frames gives 10, so
                // the last frame reaches 0.
                if (isExit)
                    alphaStep = System.Math.Round(100 / (frames == 0 ? 1 : frames), 4);
                else
                {
                    // On entry the mask shape is defined once, 20 wider and 10 higher than the
                    // clip. It is stored under startFrame - 1, ahead of the frames that refer to
                    // it by id. Its pos works out to (half the clip width, 0), since width - p7 is
                    // mclWidth / 2 and elementY equals positionY.
                    tempString.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" pos=\"" + (width - p7).ToString() + "," + (elementY - positionY).ToString() + "\" flags=\"mask\">");
                    tempString.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                    tempString.Append("\r\n\t<Rect pos=\"" + 0  + "," + 0  + "\" size=\"" +  (Convert.ToString(mclWidth + 20, CultureInfo.InvariantCulture)) + "," + (Convert.ToString(mclHeight + 10, CultureInfo.InvariantCulture)) + "\"/>");
                    tempString.Append("\r\n\t</Shape>");
                    if (objectMomentFrame[startFrame - 1] != null)
                        objectMomentFrame[startFrame - 1] = objectMomentFrame[startFrame - 1] + tempString.ToString();
                    else
                        objectMomentFrame.Add(startFrame - 1, tempString.ToString());
                }

                // Clearing the buffer keeps the mask definition out of the frame markup built
                // next.
                tempString.Remove(0, tempString.Length);

                // j runs from 0 to frames inclusive, so frames + 1 frame elements are emitted.
                // Positions inside them are relative to the MovieClip origin (positionX,
                // positionY).
                for (int j = 0; j <= frames; j++)
                {
                    if (j == 0)
                    {
                        // Only the first step removes whatever occupies this depth and opens the
                        // MovieClip that wraps all frames.
                        tempString.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n <MovieClip depth=\"" + depth + "\" pos=\"" + positionX + "," + positionY + "\" >");
                    }

                    tempString.Append("\r\n\t<frame>");

                    // From the second frame on, the previous frame's contents are removed before
                    // the new ones are placed.
                    if ((j != 0))
                        tempString.Append("\r\n\t   <Remove/>");

                    // Exit: the clip moves left by p6 and fades by alphaStep each frame. With p6 =
                    // 5 and alphaStep = 10, frame 3 sits at x = -15 with alpha 70.
                    if (isExit)
                        tempString.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + System.Convert.ToString(elementX - p6 * j - positionX, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(elementY - positionY, CultureInfo.InvariantCulture) + "\" alpha=\"" + (100 - alphaStep * j) + "\" />");

                    else
                    {
                        // Entry: the mask starts half a clip width right of the origin and moves
                        // left by p6. The clip starts half a width to the left and moves right by
                        // p6. With width 100 over 10 frames, frame 0 has the mask at 50 and the
                        // clip at -50, and both reach 0 on frame 10.
                        tempString.Append("\r\n\t   <Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placepointletter + "\" pos=\"" + System.Convert.ToString(width - p6 * j - positionX, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(elementY - positionY, CultureInfo.InvariantCulture) + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" >");
                        tempString.Append("\r\n\t     <Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" pos=\"" + Convert.ToString(x + p6 * j - positionX, CultureInfo.InvariantCulture) + "," + Convert.ToString(elementY - positionY, CultureInfo.InvariantCulture) + "\" alpha=\"100\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\"/>");
                        tempString.Append("\r\n\t   </Mask>");
                    }

                    // The last frame closes the frame and the MovieClip. It either adds a script
                    // that plays the clip again (loop) or one that stops it.
                    if (j == frames)
                    {
                        if (loop)
                            tempString.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
                        else
                            tempString.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    }
                    else
                        tempString.Append("\r\n\t</frame>");
                }

                // The whole MovieClip block is appended to the start frame's entry, after the
                // sound effect if one was added there.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + tempString.ToString();
                else
                    objectMomentFrame.Add(startFrame, tempString.ToString());

                tempString.Remove(0, tempString.Length);

                // Without looping, a static Place at endFrame, in absolute coordinates, holds the
                // final state. After an exit the clip is at alpha 0; after an entry it is fully
                // shown at x + p6 * frames, which is elementX up to rounding. When looping, an
                // empty string is still recorded under endFrame.
                if (!loop)
                {
                    if (isExit)
                        tempString.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n\t<Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" depth=\"" + depth + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + System.Convert.ToString(elementX - p6 * frames, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(elementY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                    else
                        tempString.Append("\r\n\t <Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" pos=\"" + System.Convert.ToString(x + p6 * frames, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(elementY, CultureInfo.InvariantCulture) + "\" depth=\"" + depth + "\" alpha=\"100\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\"/>");
                }

                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + tempString.ToString();
                else
                    objectMomentFrame.Add(endFrame, tempString.ToString());

                tempString.Remove(0, tempString.Length);

                if (tempString != null)
                    tempString = null;
            }
            catch (System.Exception e)
            {
                // Errors are logged only when exceptionObj is set; otherwise they are dropped. The
                // entry holds the stack trace and message under a code specific to this effect.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForEaseInEffect_EC 005", true);
                    e = null;
                }
            }


            #endregion
        }
        #endregion

        #region CreateMMLForBoxEffect
        /// <summary>
        ///  Method to create animation effect for Box
        /// </summary>
        private void CreateMMLForBoxEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation,bool text)
        {
            // tempString is the same kind of scratch buffer as in the ease-in effect: filled,
            // copied into objectMomentFrame, then cleared.
            StringBuilder tempString = null;
            bool loop = false;
            #region fetch the animation params
            try
            {
                tempString = new StringBuilder();

                double px1 = 0;
                double py1 = 0;

                double p1 = 0;
                double p2 = 0;
                double clipHeight = 0;
                double clipWidth = 0;
                double elementAngle = 0;

                bool isExit = false;
                // The box effect always uses the clip centre as its placepoint, whatever the
                // angle.
                string placepointletter = "center";

                // "msoAnimDirectionIn" and "msoAnimDirectionOut" become "in" and "out". Any other
                // value passes through unchanged, and unless it lowercases to "in" or "out" the
                // mask shapes get no rectangle. A missing "direction" entry throws and ends the
                // effect through the catch block.
                string direction = attributeValue["direction"].ToString();
                switch (direction)
                {
                    case "msoAnimDirectionIn":
                        direction = "in";
                        break;

                    case "msoAnimDirectionOut":
                        direction = "out";
                        break;
                }


                // A negative angle is read from the part after '-' and negated, as in the ease-in
                // effect.
                if (clipPos["angle"] != null)
                {
                    String stestvalue = clipPos["angle"].ToString();


                    if (stestvalue.LastIndexOf("-") != -1)
                    {
                        String[] split = stestvalue.Split('-');
                        elementAngle = -Convert.ToDouble(split[1]);
                    }
                    else
                        elementAngle = double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                }

                // p1 and p2 are the clip's left and top; missing keys leave them, and the size
                // values, at 0.
                if (clipPos["left"] != null) p1 = double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["top"] != null) p2 = double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["width"] != null) clipWidth = double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);
                if (clipPos["height"] != null) clipHeight = double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowLeadingSign, NumberFormatInfo.InvariantInfo);


                if (attributeValue["loop"] != null)
                {
                    string sloop = attributeValue["loop"].ToString();

                    if (string.Compare(sloop, "T", true) == 0)
                        loop = true;
                    else
                        loop = false;
                }

                if (bool.Parse(attributeValue["isexit"].ToString()))
                    isExit = true;
                else
                    isExit = false;


                // The sound effect goes onto the start frame's entry, after anything already
                // there.
                if (objectMomentFrame[startFrame] != null)
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
                }
                else
                {
                    if (attributeValue["soundeffect"] != null)
                        objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
                }

                string newclipid = "";
                if (attributeValue["newclipid"] != null)
                    newclipid = attributeValue["newclipid"].ToString();
                else
                    newclipid = clipPos["clipid"].ToString();

                px1 = p1;
                py1 = p2;

               
                // Unlike the ease-in effect, frames is not raised to 1 here.
                double frames = (endFrame - startFrame);
                // (positionX, positionY) is the clip centre. x0 and y0 are half the width and half
                // the height divided by frames, rounded to 2 decimals. Example: left 10, top 20,
                // width 100, height 60 over 10 frames gives a centre of (60, 50), x0 = 5 and y0 =
                // 3.
                double positionX = px1 + clipWidth / 2;
                double positionY = py1 + clipHeight / 2;
                int i;
                double x0 = System.Math.Round((positionX - px1) / frames, 2);

                double y0 = System.Math.Round((positionY - py1) / frames, 2);

               

                double px = 0; 
                double py = 0;
                double dx, dy;


                // The MovieClip origin is the clip's top-left corner, so centre offsets inside it
                // are half the width and half the height.
                px = px1;
                py = py1;
                // i runs from 0 to frames inclusive, giving frames + 1 frame elements.
                for (i = 0; i <= frames; i++)
                {

                    // MaskId rises on every frame, so each frame defines its own mask shape under
                    // a fresh id and masks with it.
                    MaskId++;


                    if (i == 0)
                    {

                        // Only the first step clears the depth and opens the MovieClip that wraps
                        // all frames.
                        tempString.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n<MovieClip depth=\"" + depth + "\" pos=\"" + px + "," + py + "\" >");
                    }

                    tempString.Append("\r\n\t<frame>");

                    // Later frames remove the previous frame's shape and mask before drawing new
                    // ones.
                    if (i != 0)
                        tempString.Append("\r\n\t   <Remove/>");

                    tempString.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");

                    tempString.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
                    
                    // "out": a box centred on the clip grows by x0 and y0 on each side per frame.
                    // In the example, frame 4 gives a rect at (40, 38) of size 40 x 24. On exit
                    // the full clip rectangle is drawn first and the growing box after it, in the
                    // same shape.
                    if ((direction.ToLower() == "out"))
                    {
                        if (isExit)
                        {
                            tempString.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(px1, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(py1, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString((double)(clipWidth), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((double)(clipHeight), CultureInfo.InvariantCulture) + "\"/>");
                            tempString.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(positionX - x0 * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(positionY - y0 * i, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString((double)(2 * x0 * i), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((double)(2 * y0 * i), CultureInfo.InvariantCulture) + "\"/>");
                        }
                        else
                        {
                            tempString.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(positionX - x0 * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(positionY - y0 * i, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString((double)(2 * x0 * i), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((double)(2 * y0 * i), CultureInfo.InvariantCulture) + "\"/>");
                        }
                    }
                    else if ((direction.ToLower() == "in"))
                    {
                        // "in": the box size is the clip size minus 2 * x0 * i, so it shrinks
                        // toward the centre. Once that is no longer positive the size falls back
                        // to 0.1. Rounding can make this happen on the last frame: width 100 over
                        // 3 frames gives x0 = 16.67, and 2 * 16.67 * 3 = 100.02, so that frame
                        // uses 0.1.
                        dx = 0;
                        dy = 0;

                        if (clipWidth > (double)(2 * x0 * i))
                            dx = clipWidth - (double)(2 * x0 * i);
                        else
                            dx = 0.1;
                        if (clipHeight > (double)(2 * y0 * i))
                            dy = clipHeight - (double)(2 * y0 * i);
                        else
                            dy = 0.1;

                        // On exit only the shrinking box forms the mask; on entry the full clip
                        // rectangle is drawn before it.
                        if (isExit)
                            
                            tempString.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(px1 + (double)x0 * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(py1 + (double)y0 * i, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString((double)(dx), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((double)(dy), CultureInfo.InvariantCulture) + "\"/>");
                        else
                        {
                            tempString.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(px1, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(py1, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString((double)(clipWidth), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((double)(clipHeight), CultureInfo.InvariantCulture) + "\"/>");
                            tempString.Append("\r\n\t<Rect pos=\"" + System.Convert.ToString(px1 + (double)x0 * i, CultureInfo.InvariantCulture) + "," + System.Convert.ToString(py1 + (double)y0 * i, CultureInfo.InvariantCulture) + "\" size=\"" + System.Convert.ToString((double)(dx), CultureInfo.InvariantCulture) + "," + System.Convert.ToString((double)(dy), CultureInfo.InvariantCulture) + "\"/>");
                        }

                    }

                    

                    tempString.Append("\r\n\t</Shape>");

                    
                    // Each Mask refers to the shape defined just above in the same frame.
                    tempString.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placepointletter + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\">");
                    // The clip is placed at its centre relative to the top-left origin, (width /
                    // 2, height / 2), on every frame. On frame 0 an entering clip is hidden with
                    // alpha 0 while an exiting one is shown. Every later frame uses alpha 100, and
                    // only the exiting Place on frame 0 carries a depth attribute.
                    if (i == 0)
                    {
                        if (isExit)
                        {
                            tempString.Append("\r\n\t<Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" depth=\"" + depth + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(p1 + clipWidth / 2 - px, CultureInfo.InvariantCulture) + "," + Convert.ToString(p2 + clipHeight / 2 - py, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        }
                        else
                        {
                            tempString.Append("\r\n\t<Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(p1 + clipWidth / 2 - px, CultureInfo.InvariantCulture) + "," + Convert.ToString(p2 + clipHeight / 2 - py, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                        }
                    }
                    else
                    {
                        if (isExit)
                        {

                            tempString.Append("\r\n\t<Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((p1 + clipWidth / 2) - px, CultureInfo.InvariantCulture) + "," + Convert.ToString((p2 + clipHeight / 2) - py, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        }
                        else
                        {
                            tempString.Append("\r\n\t<Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((p1 + clipWidth / 2) - px, CultureInfo.InvariantCulture) + "," + Convert.ToString((p2 + clipHeight / 2) - py, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                        }
                        
                    }

                    tempString.Append("\r\n\t</Mask>");

                    // The last frame closes the MovieClip and adds a script that either plays the
                    // clip again (loop) or stops it.
                    if (i == frames)
                    {
                        if (loop)
                            tempString.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
                        else
                            tempString.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
                    }
                    else
                        tempString.Append("\r\n\t</frame>");
                }

                // The whole MovieClip block is appended to the start frame's entry.
                if (objectMomentFrame[startFrame] != null)
                    objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + tempString.ToString();
                else
                    objectMomentFrame.Add(startFrame, tempString.ToString());

                tempString.Remove(0, tempString.Length);


                // Without looping, the end frame clears the depth and places the clip at its
                // absolute centre: alpha 0 after an exit, 100 after an entry. When looping, an
                // empty string is still recorded under endFrame.
                if (!loop)
                {
                    if (isExit)
                    {
                        tempString.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" depth=\"" + depth + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(p1 + clipWidth / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(p2 + clipHeight / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
                    }
                    else
                    {
                        tempString.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newclipid + "\" placepoint=\"" + placepointletter + "\" depth=\"" + depth + "\" angle=\"" + elementAngle.ToString(CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(p1 + clipWidth / 2, CultureInfo.InvariantCulture) + "," + Convert.ToString(p2 + clipHeight / 2, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
                    }
                }

                if (objectMomentFrame[endFrame] != null)
                    objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + tempString.ToString();
                else
                    objectMomentFrame.Add(endFrame, tempString.ToString());

                tempString.Remove(0, tempString.Length);

                if (tempString != null)
                    tempString = null;
            }
            catch (System.Exception e)
            {
                // Errors are logged only when exceptionObj is set, with stack trace and message
                // under this effect's own code; otherwise they are dropped.
                if (exceptionObj != null)
                {
                    exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
                    exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForBoxEffect_EC 005", true);
                    e = null;
                }
            }


            #endregion
        } 
        #endregion
    }

}
