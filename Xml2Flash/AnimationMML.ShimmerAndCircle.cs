/*
 * Builds frame-by-frame MML text for two clip animations: a shimmer that rocks a placed clip's
 * angle back and forth, and a circle that reveals or hides the clip through a growing or shrinking
 * elliptical mask. Both methods read position and size from clipPos and options from
 * attributeValue. They write their output into objectMomentFrame, a SortedList keyed by frame
 * number, and append to the string when a key already exists. The shimmer also seeds the
 * sub-animation fields posXSub, posYSub, angleSub, loopSub and placepointSub, and the circle
 * advances the MaskId counter.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Policy;

using WelteVan.APException;
using PRIRIRIO.Xml2Flash;

namespace PRIRIRIO.Xml2Flash
{
  internal partial class AnimationMML
  {
    #region Shimmer

    /// <summary>
    /// Emits one Place per frame from startFrame to endFrame inclusive, with a fixed position and
    /// an angle that swings away and back. With loop set, all frames go into one MovieClip stored
    /// at startFrame. Otherwise each frame's Remove/Place pair goes to its own key: startFrame,
    /// startFrame + 1 and so on. isTeeter forces the centre pivot even when the clip is unrotated.
    /// </summary>
    private void CreateMMLForShimmerEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text, bool isTeeter)
    {
      StringBuilder strAnimation = null;
      bool isLoop = false;
      try
      {
        strAnimation = new StringBuilder();
        // Geometry stays 0 when a clipPos key is missing; present values are parsed with invariant
        // formatting, so '.' is the decimal separator.
        double x = 0.0, y = 0.0, left = 0, top = 0, width = 0, height = 0;
        double angle = 0;
        //default
        string placepoint = "left";

        #region GetValues
        //to get start & end co-ordinates

        if (clipPos["left"] != null)
          left = Double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        if (clipPos["top"] != null)
          top = Double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        if (clipPos["width"] != null)
          width = Double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        if (clipPos["height"] != null)
          height = Double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);

        //handling soundeffect
        if (objectMomentFrame[startFrame] != null)
        {//for sound
          if (attributeValue["soundeffect"] != null)
            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
        }
        else
        {//for image,autoshape
          if (attributeValue["soundeffect"] != null)
            objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
        }

        /*************Geting New clipid************/
        string newClipId = "";
        // The clip id falls back to clipPos["clipid"]; if both keys are missing, ToString on null
        // throws and the catch block ends the effect.
        if (attributeValue["newclipid"] != null)
          newClipId = attributeValue["newclipid"].ToString();
        else
          newClipId = clipPos["clipid"].ToString();

        /*to get start angle*/
        if (clipPos["angle"] != null)
        {
          // An angle containing '-' becomes the negation of the text after the first '-': for
          // "-30", Split gives "" and "30", so the angle becomes -30. Other values parse with
          // invariant formatting.
          string strAngle = clipPos["angle"].ToString();
          if (strAngle.LastIndexOf("-") != -1)
          {
            string[] strArray = strAngle.Split(new char[] { '-' });
            angle = -(Convert.ToDouble(strArray[1]));
          }
          else
            angle = Double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        //to check loop attribute
        if (attributeValue["loop"] != null)
        {
          string loopVal = attributeValue["loop"].ToString();
          // Loop is on only for "T", compared case-insensitively; any other value, or a missing
          // attribute, leaves it off.
          if (string.Compare(loopVal, "T", true) == 0)
            isLoop = true;
          else
            isLoop = false;
        }
        #endregion
        //default position
        if (isTeeter)
        {
          // Teeter and rotated clips pivot about their centre, so the centre of the box is the
          // pivot: for left 10, top 20, width 100, height 40 it is (60, 40). An unrotated clip
          // keeps its top-left corner. placepointSub records the centre choice for the
          // sub-animation.
          placepoint = "center";
          x = left + width / 2;
          y = top + height / 2;
          placepointSub = "center";
        }
        else if (angle == 0)
        {//left-top when angle = 0
          x = left;
          y = top;
        }
        else
        {//center when angle
          placepoint = "center";
          x = left + width / 2;
          y = top + height / 2;
          placepointSub = "center";
        }

        #region Build MML
        //saving in list for sub-animation
        if (posXSub.Count <= 1 && posYSub.Count <= 1)
        {
          // The sub-animation position lists are reset and seeded with this pivot only while each
          // holds at most one entry, so positions already recorded by earlier effects are kept.
          posXSub.Clear();
          posYSub.Clear();
          posXSub.Add(x); posYSub.Add(y);
        }
        if (subAnimation)
        {
          // For a sub-animation the angle list is rebuilt from scratch and filled below with one
          // angle per frame; loopSub is only switched on here, never off.
          angleSub.Clear();
          if (isLoop) loopSub = true;
        }
        //Creating MML
        double totalFrame = endFrame - startFrame;
        // mml collects one attribute string per frame (pos, alpha, angle, placepoint), and the
        // branches below wrap each string in Place tags.
        ArrayList mml = new ArrayList();

        /********angle decrement start*********/
        double decAngle = -(System.Math.Round((double)8 / totalFrame, 4));

        // decAngle spreads 8 degrees over the effect: the angle falls by that step during the
        // first half of the frames and rises by it during the rest. For totalFrame 4 the step is
        // -2 and the half is 2, so a start angle of 0 gives -2, -4, -2, 0 and 2. The loop runs
        // totalFrame + 1 times because both end frames are included.
        for (int i = 0; i <= totalFrame; i++)
        {
          //start
          if (i < System.Math.Ceiling((double)totalFrame / 2))
            angle += decAngle;
          else
            angle -= decAngle;
          // Position and alpha stay the same in every frame; only the angle changes.
          strAnimation.Append("pos=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
          //alpha
          strAnimation.Append("alpha=\"" + 100 + "\" ");
          // angle
          if (subAnimation) angleSub.Add(angle);
          // Both branches write the same angle attribute, so the last frame is formatted like the
          // others.
          if (i != totalFrame)
            strAnimation.Append("angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
          else
            strAnimation.Append("angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
          // placepoint
          strAnimation.Append("placepoint=\"" + placepoint + "\" ");
          //end
          mml.Add(strAnimation.ToString());
          // The builder is emptied after each frame so the next attribute string, and later the
          // tag output, start from nothing.
          strAnimation.Remove(0, strAnimation.Length);
        }

        // Looping output is one MovieClip at depth whose frames each clear the previous contents
        // and place the clip with that frame's attributes. The last frame's this.play() script
        // keeps it cycling. The whole block is attached to the first frame.
        if (isLoop)
        {
          for (int i = 0; i < mml.Count; i++)
          {
            if (i == 0)
            {
              //added for enterclip image auto shape
              strAnimation.Append("\r\n <Remove depth=\"" + depth + "\"/>");
              // Any object already at depth is removed before the MovieClip takes that depth.
              strAnimation.Append("\r\n <MovieClip depth=\"" + depth + "\" >");
            }
            strAnimation.Append("\r\n <frame>");
            // Frames after the first start with a bare Remove before the depth-specific one.
            if (i != 0)
              strAnimation.Append("\r\n <Remove/>");
            strAnimation.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newClipId + "\" " + mml[i].ToString() + " depth=\"" + depth + "\" />");
            if (i == mml.Count - 1)
              strAnimation.Append("\r\n<script>this.play();</script>\r\n</frame>\r\n</MovieClip>");
            else
              strAnimation.Append("\r\n </frame>");
          }
          //updating in moment frame
          if (objectMomentFrame[startFrame] != null)
          {
            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strAnimation.ToString();
          }
          else
          {
            objectMomentFrame.Add(startFrame, strAnimation.ToString());
          }
          strAnimation.Remove(0, strAnimation.Length);
          if (strAnimation != null) strAnimation = null;
        }
        else
        {
          // Without looping, each frame's Remove/Place pair is attached to its own timeline key,
          // so frame i of the effect lands at startFrame + i.
          for (int i = 0; i < mml.Count; i++)
          {
            strAnimation.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newClipId + "\" " + mml[i].ToString() + " depth=\"" + depth + "\" />");
            //updating in moment frame
            if (objectMomentFrame[startFrame] != null)
              objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strAnimation.ToString();
            else
              objectMomentFrame.Add(startFrame, strAnimation.ToString());
            // Advancing the parameter only affects this call and moves the next pair to the
            // following frame key.
            startFrame = startFrame + 1;
            strAnimation.Remove(0, strAnimation.Length);
          }
        }
        mml.Clear();
        strAnimation = null;
        mml = null;
        #endregion Build MML
      }
      catch (Exception e)
      {
        // Errors are logged only when exceptionObj is set, and the method returns normally either
        // way. Any entries already written to objectMomentFrame stay in place.
        if (exceptionObj != null)
        {
          exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
          exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForShimmerEffect_EC 005", true);
          e = null;
        }
      }
    }
    #endregion Shimmer

    #region Circle

    /// <summary>
    /// Emits a MovieClip at depth whose frames each rebuild an elliptical mask shape and place the
    /// clip under it, so the visible area grows or shrinks across endFrame - startFrame + 1 frames.
    /// The clip block is attached at startFrame, and an end-state placement is attached at
    /// endFrame. The direction and isexit attributes must be present; if either is missing, an
    /// exception ends the effect in the catch block.
    /// </summary>
    private void CreateMMLForCircleEffect(int startFrame, int endFrame, int depth, StringBuilder clipMML, Hashtable attributeValue, Hashtable clipPos, SortedList objectMomentFrame, bool subAnimation, bool text)
    {
      StringBuilder strAnimation = null;
      int keycount1 = 0;
      bool isLoop = false;
      try
      {
        strAnimation = new StringBuilder();
        double x = 0, y = 0, angle = 0, left = 0, top = 0, width = 0, height = 0;
        double centerX, centerY, maxDim, radi, hInitial, vInitial, hFinal, vFinal, oldcenterX, oldcenterY;
        bool isEnterMc = false;
        //default placepoint
        string placepoint = "center";
        string direction = attributeValue["direction"].ToString();
        #region GettingValues

        // Long direction names are shortened to "in" or "out". Any other value passes through
        // unchanged and is compared case-insensitively below, so an unknown direction yields mask
        // shapes that hold no ellipse.
        switch (direction)
        {
          case "msoAnimDirectionIn":
            direction = "in";
            break;
          case "msoAnimDirectionOut":
            direction = "out";
            break;
          default:
            break;
        }

        if (clipPos["angle"] != null)
        {
          string strAngle = clipPos["angle"].ToString();
          if (strAngle.LastIndexOf("-") != -1)
          {
            string[] strArray = strAngle.Split(new char[] { '-' });
            angle = -(Convert.ToDouble(strArray[1]));
          }
          else
            angle = Double.Parse(clipPos["angle"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        //to get start & end co-ordinates
        if (clipPos["left"] != null)
          left = Double.Parse(clipPos["left"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        if (clipPos["top"] != null)
          top = Double.Parse(clipPos["top"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        if (clipPos["width"] != null)
          width = Double.Parse(clipPos["width"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        if (clipPos["height"] != null)
          height = Double.Parse(clipPos["height"].ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);

        // isEnterMc is true exactly when isexit parses as true; bool.Parse accepts only true or
        // false text, in any letter case.
        if (bool.Parse(attributeValue["isexit"].ToString()))
          isEnterMc = true;
        else
          isEnterMc = false;

        //handling soundeffect
        if (objectMomentFrame[startFrame] != null)
        {//for sound
          if (attributeValue["soundeffect"] != null)
            objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + attributeValue["soundeffect"].ToString();
        }
        else
        {//for image,autoshape
          if (attributeValue["soundeffect"] != null)
            objectMomentFrame.Add(startFrame, attributeValue["soundeffect"].ToString());
        }
        /*******************for new clip id************/
        string newClipId = "";
        if (attributeValue["newclipid"] != null)
          newClipId = attributeValue["newclipid"].ToString();
        else
          newClipId = clipPos["clipid"].ToString();

        //to check loop attribute
        if (attributeValue["loop"] != null)
        {
          string loopVal = attributeValue["loop"].ToString();
          if (string.Compare(loopVal, "T", true) == 0)
            isLoop = true;
          else
            isLoop = false;
        }
        #endregion
        // The MovieClip is positioned at the clip's top-left corner, so places inside it are
        // relative to that corner.
        oldcenterX = left;
        oldcenterY = top;

        double i0 = endFrame - startFrame;
        // x and y are left + width / 2 and top + height / 2, and every ellipse uses them as its
        // centre; for left 10, top 20, width 100, height 50 that is (60, 45).
        x = oldcenterX + width / 2;
        y = oldcenterY + height / 2;
        radi = System.Math.Round(System.Math.Sqrt(System.Math.Pow(width, 2) + System.Math.Pow(height, 2)) / 2, 3);//for center-center radius size
        maxDim = 0;
        oldcenterX = left; oldcenterY = top;
        //to check width or height is bigger
        if (width < height)
          maxDim = radi - width / 2;
        else
          maxDim = radi - height / 2;

        //Ellipse MML
        hInitial = width;
        vInitial = height;
        // hFinal and vFinal are the per-frame radius steps: the full width and height divided by
        // the frame count and rounded to two places. A count of 0 is treated as 1 so there is no
        // division by zero. For width 100 and height 50 over 4 frames the steps are 25 and 12.5.
        hFinal = System.Math.Round(hInitial / (i0 == 0 ? 1 : i0), 2);
        vFinal = System.Math.Round(vInitial / (i0 == 0 ? 1 : i0), 2);

        // One timeline frame is written per step, from frame 0 through i0 inclusive.
        for (int frame = 0; frame <= i0; frame++)
        {
          // MaskId is advanced before each frame, so the shape id built from depth and MaskId is
          // new for every frame and every call.
          MaskId++;
          if (frame == 0)
          {
            // Before the first frame, whatever sits at depth is removed and the MovieClip is
            // opened at the clip's top-left corner.
            strAnimation.Append("\r\n\t<Remove depth=\"" + depth + "\" />\r\n<MovieClip depth=\"" + depth + "\" pos=\"" + oldcenterX + "," + oldcenterY + "\" >");
          }

          strAnimation.Append("\r\n\t<frame>");
          // Later frames clear the previous frame's shape and mask first.
          if (frame != 0)
            strAnimation.Append("\r\n\t   <Remove/>");//Remove
          strAnimation.Append("\r\n\t<Shape id=\"maskingShapeId" + depth + "_" + MaskId + "\" flags=\"mask\">");
          strAnimation.Append("\r\n\t<FillColor color=\"0xF00000\"/>");
          // For "out" the growing ellipse's radius rises from 0 to the full width and height: with
          // steps 25 and 12.5 it is 0,0, then 25,12.5, and so on up to 100,50 at frame 4. When
          // isEnterMc is set, a full-size ellipse is drawn first and the growing one is added to
          // the same mask shape.
          if (direction.ToLower() == "out")
          {
            if (isEnterMc)
            {//isEnterMc == true
              strAnimation.Append("\r\n\t<Ellipse center=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(hInitial, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(vInitial, System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
              strAnimation.Append("\r\n\t<Ellipse center=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(hFinal * frame, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(vFinal * frame, System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
            }
            else
            {//isEnterMc == false
              strAnimation.Append("\r\n\t<Ellipse center=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(hFinal * frame, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(vFinal * frame, System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
            }
          }
          else if (direction.ToLower() == "in")
          {
            // For "in" the radius shrinks from the full size by one step per frame but never goes
            // below 0.1. With width 100 over 4 frames the horizontal radius is 100, 75, 50, 25 and
            // then 0.1 on the last frame, because 100 is not greater than 100.
            double longitude = 0.0, latitude = 0.0;
            //check if width is bigger
            if (hInitial > hFinal * frame) longitude = hInitial - (hFinal * frame);
            else longitude = 0.1;
            //check if height is bigger
            if (vInitial > vFinal * frame) latitude = vInitial - (vFinal * frame);
            else latitude = 0.1;
            if (isEnterMc)
            {//isEnterMc == true
              strAnimation.Append("\r\n\t<Ellipse center=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(longitude, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(latitude, System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
            }
            else
            {//isEnterMc == false
              // Without isEnterMc the shrinking ellipse is paired with a full-size one in the same
              // shape.
              strAnimation.Append("\r\n\t<Ellipse center=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(hInitial, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(vInitial, System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
              strAnimation.Append("\r\n\t<Ellipse center=\"" + Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(y, System.Globalization.CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(longitude, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(latitude, System.Globalization.CultureInfo.InvariantCulture) + "\"/>");
            }
          }
          // The Mask tag that follows refers to this frame's shape id and carries the same
          // placepoint and angle as the clip placed inside it.
          strAnimation.Append("\r\n\t</Shape>");
          //MovieClip-Mask MML
          strAnimation.Append("\r\n\t<Mask id=\"maskingShapeId" + depth + "_" + MaskId + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\">");
          // Inside the mask the clip is placed at (width / 2, height / 2), its centre relative to
          // the MovieClip's top-left origin. Only the first frame differs by branch: when
          // isEnterMc is false it uses alpha 0, and every other case uses alpha 100.
          if (frame == 0)
          {//start // intial value 0
            if (isEnterMc)
            {//enter - entrance
             //y+height/2-oldcenterY : to maintain position
              strAnimation.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((oldcenterX) + width / 2 - oldcenterX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString((oldcenterY) + height / 2 - oldcenterY, System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
            }
            else
            {//exit - exit
              strAnimation.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((oldcenterX) + width / 2 - oldcenterX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString((oldcenterY) + height / 2 - oldcenterY, System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
            }
          }
          else
          {
            if (isEnterMc)
            {//enter
              strAnimation.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((oldcenterX) + width / 2 - oldcenterX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString((oldcenterY) + height / 2 - oldcenterY, System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
            }
            else
            {//exit
              strAnimation.Append("\r\n\t<Place id=\"" + newClipId + "\" placepoint=\"" + placepoint + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((oldcenterX) + width / 2 - oldcenterX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString((oldcenterY) + height / 2 - oldcenterY, System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
            }
          }
          strAnimation.Append("\r\n\t</Mask>");
          // The last frame closes the MovieClip: with loop it calls this.play() to keep cycling,
          // otherwise stop() holds the final mask.
          if (frame == i0)
          {//last frame
            if (isLoop)
              strAnimation.Append("\r\n\t <script>this.play();</script>\r\n\t  </frame>\r\n</MovieClip>");
            else
              strAnimation.Append("\r\n\t <script>stop();</script>\r\n\t  </frame>\r\n</MovieClip>");
          }
          else
            strAnimation.Append("\r\n\t</frame>");
        }




        /********update animation tml in objectFrameHandler********/
        if (objectMomentFrame[startFrame] != null)
          objectMomentFrame[startFrame] = objectMomentFrame[startFrame] + strAnimation.ToString();
        else
          objectMomentFrame.Add(startFrame, strAnimation.ToString());

        // The full MovieClip block has just been attached to startFrame, after any sound effect;
        // the builder is emptied here so it can hold the end-frame text.
        strAnimation.Remove(0, strAnimation.Length);

        // Without looping, an end-state Place at depth is built at the clip's centre in stage
        // coordinates. With isEnterMc the depth is cleared first and the clip is placed at alpha
        // 0; otherwise the clip is placed at alpha 100 with no Remove.
        if (!isLoop)
        {
          if (isEnterMc)
          {//enter
           //y+height/2-oldcenterY : to maintain position
            strAnimation.Append("\r\n\t  <Remove depth=\"" + depth + "\" />\r\n\t   <Place id=\"" + newClipId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(oldcenterX + width / 2, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(oldcenterY + height / 2, System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + 0 + "\" />");
          }
          else
          {//exit
            strAnimation.Append("\r\n\t   <Place id=\"" + newClipId + "\" placepoint=\"" + placepoint + "\" depth=\"" + depth + "\" angle=\"" + angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(oldcenterX + width / 2, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(oldcenterY + height / 2, System.Globalization.CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" />");
          }
        }
        // This attachment also runs when looping; then the builder is empty, so endFrame either
        // gains an empty entry or keeps its value unchanged.
        if (objectMomentFrame[endFrame] != null)
          objectMomentFrame[endFrame] = objectMomentFrame[endFrame] + strAnimation.ToString();
        else
          objectMomentFrame.Add(endFrame, strAnimation.ToString());
        strAnimation.Remove(0, strAnimation.Length);
        if (strAnimation != null) strAnimation = null;
      }
      catch (Exception e)
      {
        // Failures are logged only when exceptionObj is set and are not rethrown, so the caller
        // carries on with whatever this method already attached.
        if (exceptionObj != null)
        {
          exceptionObj.Description = e.StackTrace + ", " + e.Message.ToString();
          exceptionObj.WriteLog(exceptionObj.SetLogFilePath, "XML2Flash_CreateMMLForCircleEffect_EC 005", true);
          e = null;
        }
      }
    }

    #endregion Circle

  }
}
