/*
 * Builds the animation markup strings for a magnify effect and for the text emphasis effects, and
 * files each string in the `annimatedFrames` Hashtable under a frame number. When that frame
 * already holds markup, the new text is joined on after a CRLF. `magnify` writes a self-contained
 * MovieClip, with one Place per frame, at `startFrame`, plus a closing Place at `endFrame`. The
 * emphasis methods read the layer's stored clip markup from `clipInfo` and pass it through
 * `regexForEmphasis` or related helpers. Each places the result at `startFrame` after removing the
 * layer's depth, and all of them except the font colour one place a copy with only alpha set to
 * 100 at `endFrame`. The brush-on method only works out line coordinates and hands them to
 * `brushOnLineMML`.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;                     
using System.Collections;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
      internal partial class animationsMML
      {
            //This class deals with all the general Animation Types
            //It created MML strings for the animations and returns to the calling function.
            

            //***************************************************************
            //******************   Magnify  ********************** 
            //**************************************************************

            private static  void magnify(Int32 layer,Int32 startFrame,Int32 endFrame,double startX,double  startY,
                  double  endX,double  endY,string placePoint,double angle,bool isExit,ref Hashtable annimatedFrames, 
                  string soundPath,ExtraTags extraTags)
            {
                  // Collects the nested MovieClip markup first, then is cleared and reused for the
                  // markup that goes at `endFrame`.
                  StringBuilder tempAnimationFormation = new StringBuilder();
                  // Span of the effect in frames. The loop runs for `endingFrame` + 1 iterations,
                  // for example frames 10 to 20 give 11 iterations, i = 0..10.
                  Int32 endingFrame = endFrame - startFrame ;
                  Int32 currentFrame = startFrame ;
                  // Splits the span into a 40% part (`entryScaleFrame`) and a 60% part
                  // (`scaleableFrames`). Span 10 gives 4.0 and 6.0, and span 7 gives 2.8 and 4.2.
                  // These bounds can be fractional, yet they are compared with the integer counter
                  // i.
                  double entryScaleFrame = Math.Round((40.0 * Convert.ToDouble(endingFrame))/100.0,4); 
                  double scaleableFrames = endingFrame - entryScaleFrame;

                  // Per-frame step sizes for the scale, together with `deltaXin`/`deltaYin`, the
                  // running scale offsets carried from frame to frame, and the per-frame position
                  // steps `deltaXout`/`deltaYout`.
                  double entryScaleValueX = 0.0;
                  double entryScaleValueY = 0.0;
                  double exitScaleValueX = 0.0;
                  double exitScaleValueY = 0.0;
                  double deltaXin = 0.0;
                  double deltaYin = 0.0;
                  double deltaXout = 0.0;
                  double deltaYout = 0.0;
                  double inAlpha = 0.0;
                  // `j` counts frames in the moving phase and is used as the position multiplier.
                  // `k` counts frames in the exit fade and drives the falling alpha.
                  int j= 0;
                  int k= 0;
                  if(isExit)
                  {
                        // For an exit, the 60% part grows the clip and the 40% part shrinks and
                        // fades it. Span 10 gives growth of 0.3333 in X and 0.6667 in Y per frame,
                        // then shrink of 0.5 and 1.25 per frame, with alpha falling 25 per frame.
                        entryScaleValueY = Math.Round(4.0/scaleableFrames, 4);
                        entryScaleValueX = Math.Round(2.0/scaleableFrames, 4);
                        exitScaleValueX = Math.Round(2.0/entryScaleFrame, 4);
                        exitScaleValueY = Math.Round(5.0/entryScaleFrame, 4);
                        inAlpha = Math.Round(100.0/entryScaleFrame, 4);

                  }   
                  else
                  {
                        // For an entry, the 40% part grows the clip from nothing to roughly 2 wide
                        // and 4 tall while alpha rises, and the 60% part shrinks it back. Span 10
                        // gives growth of 0.5 and 1.0 per frame over 4 frames, then shrink of
                        // 0.1667 and 0.5 per frame over 6 frames, which lands on 1 and 1.
                        entryScaleValueY = Math.Round(4.0/entryScaleFrame, 4);
                        entryScaleValueX = Math.Round(2.0/entryScaleFrame, 4);
                        inAlpha = Math.Round(100.0/entryScaleFrame, 4);
                        exitScaleValueX = Math.Round(1.0/scaleableFrames, 4);
                        exitScaleValueY = Math.Round(3.0/scaleableFrames, 4);
                  }

                  // Position step per frame over the 60% part. `deltaXout` equals (`endX` −
                  // `startX`) / `scaleableFrames`; for example, `startX` 100 and `endX` 160 over 6
                  // frames give 10. `deltaYout` holds (`startY` − `endY`) / `scaleableFrames` from
                  // either branch. The entry phase subtracts it and the exit phase adds it.
                  deltaXout = -Math.Round((startX - endX)/scaleableFrames, 4);//-ve deltaX
                  if(endY < startY)
                        deltaYout = Math.Round((startY - endY)/scaleableFrames, 4);
                  else 
                        deltaYout = Math.Round((startY - endY)/scaleableFrames, 4);//+ve height

                  

                  // One iteration per frame of the nested clip, including both endpoints of the
                  // span.
                  for(int i = 0;i<=endingFrame;i++)
                  {
                        // Only the first iteration clears whatever sits at the layer depth and
                        // opens a MovieClip at that depth. Every frame written after this belongs
                        // to that clip.
                        if(i == 0)
                              tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />\r\n<MovieClip depth=\""+layer+"\" >\r\n");//for placing the graphics come scale effect
                        tempAnimationFormation.Append("<frame>\r\n");
                        // The stream sound is attached only to the clip's first frame, and only
                        // when the file exists on disk at build time.
                        if(i == 0 && File.Exists(soundPath)) 
                              tempAnimationFormation.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />\r\n");
                        // From the second frame on, the previous frame's inner placement is
                        // removed before the new one is placed.
                        if(i != 0) // to remove clip at first frame in exit as well as entry effects
                              tempAnimationFormation.Append("<Remove />\r\n");

                        

                        // Exit path: the clip grows while moving, then shrinks and fades in place.
                        if(isExit == true)
                        {
                              // With span 10, `scaleableFrames` is 6.0, so i = 0..6 (7 frames)
                              // take this branch. The offset is incremented even on i = 0, so the
                              // first frame is already above scale 1.
                              if(i <= scaleableFrames)
                              {
                                    //Fly out effect & Fly in effect
                                    deltaXin+= entryScaleValueX ;
                                    deltaYin+= entryScaleValueY;
                                    // `endX`/`endY` are moved in place. The later `endFrame`
                                    // placement after the loop therefore uses the moved position,
                                    // not the value passed in.
                                    endX += deltaXout;
                                    endY += deltaYout;

                                    // The placed id is `clipName` + "Clip_" + layer, and the scale
                                    // written is 1 plus the running offset. With span 10, the last
                                    // growth frame writes 3.3333, 5.6667.
                                    tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" +
                                          "<Place id=\"" + clipName + "Clip_"+ layer+"\" Placepoint=\"" + placePoint +
                                          "\" angle=\"" + angle + "\" alpha=\"" + 100 +"\" depth=\""+ layer +"\" " +
                                          "pos=\"" + Convert.ToString(endX,CultureInfo.InvariantCulture) + "," 
                                          + Convert.ToString(endY, CultureInfo.InvariantCulture)    
                                          +"\" scale=\""+ Convert.ToString(1+deltaXin, CultureInfo.InvariantCulture)+ "," 
                                          + Convert.ToString(1+deltaYin, CultureInfo.InvariantCulture) + "\" />");
                                    j ++;
                              }
                              else
                              {
                                    // Fade part of the exit. Here the running offset itself, not 1
                                    // plus it, is written as the scale.
                                    deltaXin-= exitScaleValueX;
                                    deltaYin-= exitScaleValueY;

                                    // Floors the offsets at 0 so repeated subtraction never yields
                                    // a negative scale.
                                    if(deltaXin <= 0.0)
                                          deltaXin =0.0;
                                    if(deltaYin <= 0.0)
                                          deltaYin =0.0;

                                    // Alpha is 100 − `inAlpha` × `k`. With span 10, the four fade
                                    // frames get 100, 75, 50 and 25.
                                    tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" +
                                          "<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\"" + placePoint + 
                                          "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"" 
                                          + Convert.ToString(100.0 - inAlpha * k, CultureInfo.InvariantCulture)+"\" " + 
                                          "depth=\""+ layer+"\" pos=\"" + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," 
                                          + Convert.ToString(endY, CultureInfo.InvariantCulture) + "\" scale=\"" 
                                          + Convert.ToString(deltaXin, CultureInfo.InvariantCulture) + "," + Convert.ToString(deltaYin, CultureInfo.InvariantCulture) + "\" />");
                                    k++;
                              }

                        }
                        else if(i <= entryScaleFrame)
                        {
                              // First entry frame: the clip is placed invisible, at alpha 0 and
                              // scale 0.01, at the start position.
                              if(i == 0)
                              {
                                    tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" + "<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\"" +
                                          placePoint + "\" angle=\"" + angle + "\" alpha=\"" + 0 +"\" depth=\""+ layer +"\" " +
                                          "pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + 
                                          "\" scale=\"" + 0.01 + "," + 0.01 + "\" />");
                              }
                              else
                              {
                                    // Growth frames of the entry. With span 10, i = 1..4 give
                                    // scale 0.5,1 → 1,2 → 1.5,3 → 2,4 and alpha 25, 50, 75, 100.
                                    deltaXin+= entryScaleValueX ;
                                    deltaYin+= entryScaleValueY ;

                                    // An offset of exactly 0 is written as 0.01. That happens only
                                    // if the step rounded to 0 at four decimals, which needs a
                                    // very long span.
                                    tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" + "<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\"" + placePoint +
                                          "\" angle=\"" + angle + "\" alpha=\"" + (inAlpha * i) +"\" depth=\""+ layer +"\" " +
                                          "pos=\"" + Convert.ToString(startX, CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, CultureInfo.InvariantCulture) + "\" " +
                                          "scale=\""+ Convert.ToString((deltaXin == 0 ? 0.01:deltaXin), CultureInfo.InvariantCulture) +"," + Convert.ToString((deltaYin == 0 ? 0.01 : deltaYin), CultureInfo.InvariantCulture) +"\" />");
                              }
                        }
                        else
                        {
                              // Settle part of the entry. The clip shrinks back toward scale 1
                              // while moving from start to end.
                              deltaXin-= exitScaleValueX;
                              deltaYin-= exitScaleValueY;
                              
                              // Floors at scale 1, so rounding in the steps can't push the final
                              // frames below normal size. With span 10, 2.0 − 6 × 0.1667 = 0.9998,
                              // which becomes 1.0.
                              if(deltaXin <= 1.0)
                                    deltaXin = 1.0;
                              if(deltaYin <= 1.0)
                                    deltaYin = 1.0;

                              // Intermediate frames are positioned `j` steps from the start. `j`
                              // is 0 on the first settle frame, so that frame sits exactly at
                              // `startX`,`startY`.
                              if(i != endingFrame)
                              {
                                    tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" + "<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\"" + placePoint +
                                          "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture)  + "\" alpha=\"" + 100 +"\" depth=\""+ layer +"\" pos=\"" 
                                          + Convert.ToString(startX +(deltaXout*j),CultureInfo.InvariantCulture) + "," 
                                          + Convert.ToString(startY - (deltaYout*j), CultureInfo.InvariantCulture) + "\" scale=\""+ Convert.ToString(deltaXin, CultureInfo.InvariantCulture)+"," +
                                          Convert.ToString(deltaYin, CultureInfo.InvariantCulture) + "\" />");
                              }
                              else
                              {
                                    // The last frame is placed exactly at `endX`,`endY` rather
                                    // than at the last computed step, so the clip ends on target.
                                    tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" +
                                          "<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\"" + placePoint +
                                          "\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture)  + "\" alpha=\"" + 100 +"\" depth=\""+ layer +"\" pos=\"" 
                                          + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture) +
                                          "\" scale=\""+ Convert.ToString(deltaXin, CultureInfo.InvariantCulture) + "," + 
                                          Convert.ToString(deltaYin, CultureInfo.InvariantCulture) + "\" />");
                              }
                              // Advances the step count used for the next frame's position.
                              j ++;

                        }
												

                        // The last frame stops the nested clip's own timeline and closes the
                        // MovieClip, so the animation doesn't loop.
                        if(i == endingFrame)
                              tempAnimationFormation.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n"); 
                        else
                              tempAnimationFormation.Append("</frame>\r\n");
                  }

                  // Files the whole nested clip under `startFrame`. Hashtable returns null for a
                  // missing key, so the first entry is added and later ones are joined on.
                  if(annimatedFrames[startFrame]!= null)
                        annimatedFrames[startFrame]  = annimatedFrames[startFrame] +"\r\n"+ tempAnimationFormation.ToString();
                  else
                        annimatedFrames.Add(startFrame,tempAnimationFormation.ToString());
                  // Empties the builder so the markup for `endFrame` starts fresh.
                  tempAnimationFormation.Remove(0,tempAnimationFormation.Length);
                  //now for the dissolve out effect
                  if(File.Exists(soundPath))
                              tempAnimationFormation.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
                  // At `endFrame`, the layer is replaced by a single placement at the final
                  // position and scale. An exit uses alpha 0, so the clip stays hidden; an entry
                  // uses alpha 100, so it stays shown. A sound stop tag comes first when the sound
                  // file exists.
                  if(isExit)
                  {
                        tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" +"<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\"" 
                              + placePoint +"\" angle=\"" + angle + "\" alpha=\"" + 0 +"\" depth=\""+ layer +"\" pos=\""
                              + Convert.ToString(endX, CultureInfo.InvariantCulture) + "," + Convert.ToString(endY, CultureInfo.InvariantCulture)  
                              + "\" scale=\""+ Convert.ToString(deltaXin, CultureInfo.InvariantCulture)+"," 
                              + Convert.ToString(deltaYin, CultureInfo.InvariantCulture) + "\" />");
                  }
                  else
                  {
                        tempAnimationFormation.Append("<Remove depth=\""+ layer +"\" />" +"<Place id=\"" + clipName + "Clip_"+ layer +"\" Placepoint=\""
                              + placePoint +"\" angle=\"" + angle + "\" alpha=\"" + 100 +"\" depth=\""+ layer +"\" pos=\""  + Convert.ToString(endX,CultureInfo.InvariantCulture) + "," 
                              + Convert.ToString(endY, CultureInfo.InvariantCulture)     
                              + "\" scale=\""+ Convert.ToString(deltaXin,CultureInfo.InvariantCulture)+"," + Convert.ToString(deltaYin, CultureInfo.InvariantCulture)+"\" />");
                  }
                  // Same join-or-add rule as for `startFrame`. If `endFrame` equals `startFrame`,
                  // this text is joined after the clip markup under the same key.
                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame] + "\r\n" +tempAnimationFormation.ToString();
                  else
                        annimatedFrames.Add(endFrame,tempAnimationFormation.ToString());

                  // Empties the builder once its text has been copied into the table.
                  tempAnimationFormation.Remove(0,tempAnimationFormation.Length);//to clear the string builder
                  if(tempAnimationFormation != null)
                        tempAnimationFormation = null;//to clear the string object
                        
            }

            //***********************************************************************
            //********************* FOR Change Font Effect *************************
            //**********************************************************************

            private static void CreateMMLForCahngeFontEffect(AnimationProperties tempAnim, Int32 layer,Int32 startFrame,Int32 endFrame,ref Hashtable 
                  annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
            {
                  // Supplies the changed font name used in the face attribute.
                  AfterEffectParameters tempAfter = tempAnim.GetAfterEffectParamsValue ;
                  // The layer's stored markup is looked up by `clipName` + "Clip_" + layer. A
                  // missing entry makes `ToString` throw on null, so `clipInfo` must already hold
                  // this layer. The face attribute text and the "font" selector are passed to
                  // `regexForEmphasis`.
                  string tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"face='"+tempAfter.changedFont+"'", "font");
                  // Alpha is also set to 100 so the changed clip is fully visible from
                  // `startFrame`.
                  tempClip = regexForEmphasis(tempClip,"alpha='"+100+"'","alpha");

                  // A Remove of the layer depth comes before the changed clip so the two don't
                  // overlap at `startFrame`. A new entry still starts with CRLF.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame]+ "\r\n" +"<Remove depth=\""+ layer +"\" />"+ tempClip ;
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);

                  tempClip = "";
                  // Rebuilt from the stored markup, not from the changed text, so only alpha is
                  // set for the `endFrame` copy.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha");

                  // Puts the layer back with its stored attributes at `endFrame`, ending the
                  // emphasis.
                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame] + "\r\n" + "<Remove depth=\""+ layer +"\" />" +tempClip;
                  else
                        annimatedFrames.Add(endFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />" +tempClip);
            }

            //***********************************************************************
            //********************* FOR Change Style Effect *************************
            //***********************************************************************
            private static void CreateMMLForChangeStyleEffect(AnimationProperties tempAnim, Int32 layer,Int32 startFrame,Int32 endFrame,ref Hashtable
                  annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
            {
                  StringBuilder tempAnimationFormation = new StringBuilder();
                  // The bold,italic font tag text goes to `regexForEmphasis` with the "fontTag"
                  // selector. Its result then gets the alpha 100 pass.
                  tempAnimationFormation.Append(regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),
                        "<font style=\"bold,italic\"","fontTag"));
                  // The builder's text is copied out before clearing, so the alpha pass reads the
                  // font-tag result.
                  string tempClip = tempAnimationFormation.ToString();
                  tempAnimationFormation.Remove(0,tempAnimationFormation.Length);
                  tempAnimationFormation.Append(regexForEmphasis(tempClip,"alpha='"+100+"'","alpha"));

                  // At `startFrame`, the layer depth is removed and the styled clip is placed.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame]+ "\r\n"+"<Remove depth=\""+ layer +"\" />"+ tempAnimationFormation.ToString();
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempAnimationFormation.ToString());
                  tempAnimationFormation.Remove(0,tempAnimationFormation.Length);

                  // The `endFrame` copy starts again from the stored markup with only alpha set,
                  // putting the layer back to its stored style.
                  tempAnimationFormation.Append(regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha"));

                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame] + "\r\n" + "<Remove depth=\""+layer+"\" />" + 
                              tempAnimationFormation.ToString();
                  else
                        annimatedFrames.Add(endFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempAnimationFormation.ToString());
                  if(tempAnimationFormation!=null)
                        tempAnimationFormation = null;
            }
            //*************************************************************************
            //********************* FOR Change Font Color Effect *********************
            //*************************************************************************
            private static void CreateMMLForCahngeFontColorEffect(AnimationProperties tempAnim,Int32 layer,Int32 startFrame,Int32 endFrame,ref Hashtable
                  annimatedFrames,Hashtable clipInfo, ExtraTags extraTags)
            {
                  // Supplies the target colour. It is converted to hex and written as color='#…'.
                  AfterEffectParameters tempAfter = tempAnim.GetAfterEffectParamsValue;
                  string tempClip = "";
                  // Colour attribute first, then alpha 100.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),
                        "color='#"+ ExtraFunctions.GetHexaDecimal(tempAfter.AfterColor)+"'","color");
                  tempClip = regexForEmphasis(tempClip,"alpha='"+100+"'","alpha");


                  // Only `startFrame` is written. Nothing here puts the colour back at `endFrame`,
                  // so the changed colour remains after the effect.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n"+"<Remove depth=\""+ layer +"\" />"+ tempClip ;
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);
            }

            //*********************************************************************************
            //********************* FOR Style Emphasis Effect********************
            //********************************************************************************

            private static void CreateMMLForStyleEmphasisEffect(AnimationProperties tempAnim,Int32 layer,Int32 startFrame,Int32 endFrame,
                  ref Hashtable annimatedFrames, Hashtable clipInfo, ExtraTags extraTags)
            {

                  AfterEffectParameters tempAfter = tempAnim.GetAfterEffectParamsValue;
                  string tempClip = "";
                  // Three passes over the stored markup: colour, then alpha 100, then the
                  // bold,italic font tag.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),
                        "color='#"+ ExtraFunctions.GetHexaDecimal(tempAfter.AfterColor)+"'","color");
                  tempClip = regexForEmphasis(tempClip,"alpha='"+100+"'","alpha");
                  tempClip = regexForEmphasis(tempClip,"<font style=\"bold,italic\"","fontTag");

                  // The combined colour-and-style clip goes at `startFrame`, after removing the
                  // layer depth.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n"+"<Remove depth=\""+ layer +"\" />"+ tempClip ;
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);

                  tempClip = "";
                  // Reverts at `endFrame` to the stored markup with only alpha set.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha");

                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame] + "\r\n" + "<Remove depth=\""+ layer +"\" />" +tempClip;
                  else
                        annimatedFrames.Add(endFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);
 
                  if(tempClip.Length>0)
                        tempClip = "";
            }
            //*******************************************************************
            //********************* FOR Change Font Size Effect ******************
            //********************************************************************
            private static void CreateMMLForCahngeFontSizeEffect(AnimationProperties tempAnim, Int32 layer,Int32 startFrame,Int32 endFrame,
                  ref Hashtable annimatedFrames,Hashtable clipInfo,ExtraTags extraTags)
            {
                  AfterEffectParameters tempAfter = tempAnim.GetAfterEffectParamsValue;
                  // Starts from the stored markup with alpha 100. The sizes are then scaled in
                  // this string.
                  string tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha");
                  // `regexForValue` returns an ArrayList of matched size texts. Each one is
                  // rewritten in turn.
                  ArrayList sizeValue = regexForValue(tempClip,"size");
                  string tempVal = "";
                  foreach(string sizeStr in sizeValue)
                  {
                        // Takes the text between the first and last single quote. For size='12',
                        // the quotes are at 5 and 8, so the length is 8 − 1 − 5 = 2, giving "12".
                        tempVal = sizeStr.Substring(sizeStr.IndexOf("'")+1,sizeStr.LastIndexOf("'")-1-sizeStr.IndexOf("'"));
                        // The new size is 1.4 times the old one, for example 12 → 16.8. The scaled
                        // and original size texts both go to `regexForSetValue`.
                        tempClip = regexForSetValue(tempClip,"size='"+ (double.Parse(tempVal) * 1.4) +"'","size='"+tempVal+"'");
                  }
                  // The enlarged clip goes at `startFrame`, after removing the layer depth.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame]+ "\r\n"+"<Remove depth=\""+ layer +"\" />"+ tempClip ;
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);

                  tempClip = "";
                  // Rebuilt from the stored markup so the `endFrame` copy has its original sizes.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha");

                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame] + "\r\n" + "<Remove depth=\""+ layer +"\" />" +tempClip;
                  else
                        annimatedFrames.Add(endFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);
            }

            //****************************************************************
            //********************* For Transparency Effect *********************
            //****************************************************************
            private static void CreateMMLForTransparencyEffect(AnimationProperties tempAnim,Int32 layer,Int32 startFrame,
                  Int32 endFrame,ref Hashtable annimatedFrames,Hashtable clipInfo,ExtraTags extraTags)
            {

                  // Supplies the transparency amount.
                  AfterEffectParameters tempAfter = tempAnim.GetAfterEffectParamsValue;
                  string tempClip = "";
                  // The amount is scaled to a 0–100 alpha, so an amount of 0.5 writes alpha='50'.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+ (tempAfter.amount*100)
                        +"'","alpha");

                  // The faded clip goes at `startFrame`, replacing the layer.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + "<Remove depth=\""+layer+"\" />"+tempClip;
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);

                  tempClip = "";
                  // Alpha goes back to 100 at `endFrame`, ending the transparency.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha");

                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame] + "\r\n" + "<Remove depth=\""+ layer +"\" />" +tempClip;
                  else
                        annimatedFrames.Add(endFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);

            }

            //****************************************************************
            //********************* For Boldflash Effect ***********************
            //**************************************************************
            private static void CreateMMLForBoldFlashEffect(AnimationProperties tempAnim,Int32 layer,Int32 startFrame,Int32 endFrame,
                  ref Hashtable annimatedFrames,Hashtable clipInfo,ExtraTags extraTags)
            {
                  string tempClip = "";

                  // The bold font tag goes in first, then alpha 100.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),
                        "<font style=\"bold\"","fontTag");
                  tempClip = regexForEmphasis(tempClip,"alpha='"+100+"'","alpha");

                  // The bold clip goes at `startFrame`, after removing the layer depth.
                  if(annimatedFrames[startFrame]!=null)
                        annimatedFrames[startFrame] = annimatedFrames[startFrame]+ "\r\n"+ "<Remove depth=\""+ layer +"\" />"+ tempClip ;
                  else
                        annimatedFrames.Add(startFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);

                  tempClip = "";
                  // The stored markup with only alpha 100 restores the non-bold look at
                  // `endFrame`.
                  tempClip = regexForEmphasis(clipInfo[clipName+"Clip_"+layer].ToString(),"alpha='"+100+"'","alpha");

                  if(annimatedFrames[endFrame]!= null)
                        annimatedFrames[endFrame]  = annimatedFrames[endFrame]+ "\r\n" + "<Remove depth=\""+ layer +"\" />" +tempClip;
                  else
                        annimatedFrames.Add(endFrame,"\r\n" + "<Remove depth=\""+ layer +"\" />"+tempClip);
            }

            //****************************************************************
            //********************* For Brush on Effect *********************
            //****************************************************************
            private static void CreateMMLForBrushOnLineEffect(AnimationProperties tempAnim, Int32 layer,Int32 startFrame,Int32 endFrame,
                  ref Hashtable annimatedFrames,ExtraTags extraTags)
            {
                  // Supplies the clip's bounds.
                  PositionObjects posObjectsValue = tempAnim.PositionForClip;
                  // The line runs along the bottom edge from 5 units inside the left edge to the
                  // right edge. For Left 100, Top 50, Width 200 and height 30, it runs from
                  // (105,80) to (300,80).
                  double startX = posObjectsValue.Left + 5;
                  double startY = posObjectsValue.Top + posObjectsValue.height ;
                  double endX = posObjectsValue.Left + posObjectsValue.Width;
                  double endY =  posObjectsValue.Top + posObjectsValue.height;
                  double rotation = tempAnim.rotation;

                  // The frame markup is written by `brushOnLineMML` into the same
                  // `annimatedFrames` table.
                  brushOnLineMML(layer, startFrame, endFrame, startX, startY, endX, endY, rotation, ref annimatedFrames, extraTags);                 
            }
      }



}
