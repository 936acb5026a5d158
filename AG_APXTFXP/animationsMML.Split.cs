/*
 * Builds animation markup strings for mask-based entrance and exit effects and stores them in a
 * Hashtable keyed by frame number. splitMask writes one MovieClip whose frames grow or shrink two
 * rectangles in a mask shape over the clip. That clip goes under startFrame, and a final plain
 * placement of the clip goes under endFrame; an entry already in the table is extended, not
 * replaced. CreateMMLForCheckerBoard reads position, rotation, sound and direction from an
 * AnimationProperties object, maps the direction name to "across" or "vertical", and hands
 * everything to checkerBoard. Each mask frame takes a fresh number from the shared MaskId counter,
 * so successive frames get different shape ids.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.IO;


namespace WelteVan.CM.Rebuild.Flash
{
	internal partial class animationsMML
    {
        #region "Split Effect"

            
            /// <summary>
            /// Writes the split reveal (isExit false) or hide (isExit true) for the clip at depth
            /// layer. startX, startY, width and height describe the clip's box, and rectangles are
            /// laid out from its top-left corner. type is compared case-insensitively against four
            /// layouts; any other value leaves the mask shape with only its fill color.
            /// </summary>
            private static void splitMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angle, bool isExit, ref Hashtable annimatedFrames,string soundPath,ExtraTags extraTags)
            {
                StringBuilder stbAnimation =new StringBuilder ();
                // dif is the number of steps, and the loop runs dif + 1 times, one frame per step
                // including both ends, so frames 10 to 20 give 11 frames.
                double dif = endFrame - startFrame;
                int FrameNo = startFrame;
                // slideW and slideH are how far each half moves per frame, rounded to two
                // decimals, and a zero-length span divides by 1 instead of 0. With width 200 and
                // height 100 over 10 steps they are 10 and 5. Rounding can miss the half slightly:
                // height 100 over 3 steps gives 16.67 per step, 50.01 in all.
                double slideW = Math.Round((width / 2) / ((dif == 0) ? (double)1 : dif), 2);
                double slideH = Math.Round((height / 2) / ((dif == 0) ? (double)1 : dif), 2);

                for (int count = 0; count <= dif; count++)
                {
                    // Raised before every frame so each mask shape gets its own id, which the Mask
                    // element below repeats.
                    MaskId++;
                    if (count == 0)
                    {
                        // The first frame clears the depth and opens the MovieClip that holds all
                        // frames; it is closed only on the last frame.
                        stbAnimation.Append("<Remove depth=\"" + layer + "\" />\r\n" + "<MovieClip depth=\"" + layer + "\" >\r\n");
                    }
                    
                    stbAnimation.Append("<frame>\r\n");
                    // The sound stream starts on the first frame, only if the path names an
                    // existing file; the stop tag is written at endFrame.
                    if (count == 0 && File.Exists(soundPath)) stbAnimation.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");
                    // Later frames start with a bare Remove tag ahead of the new mask shape, since
                    // the first frame already cleared the depth when the clip was opened.
                    if (count != 0) stbAnimation.Append("<Remove />\r\n");
                    
                    stbAnimation.Append("<Shape id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\" flags=\"mask\" >\r\n");
                    stbAnimation.Append("<FillColor color=\"" + "0xF00000" + "\"/>\r\n");


                    // A size that comes out exactly zero is written as 0.1. That happens at count
                    // 0 for growing bands and on the last step for shrinking ones when the
                    // division is exact.
                    if (type.ToLower() == "horizontalin")
                    {
                        if (isExit)
                        {
                            // Exit: the top band's top edge moves down by slideH per frame while
                            // its bottom stays at the middle, and the second band starts at the
                            // middle with the same shrinking height. With height 100 and slideH 5,
                            // both are 30 high at count 4.
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (slideH * count)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((height / 2) - (slideH * count)) == (double)0) ? 0.1 : ((height / 2) - (slideH * count)), CultureInfo.InvariantCulture) + "\" />\r\n");
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((height / 2) - (slideH * count)) == (double)0) ? 0.1 : ((height / 2) - (slideH * count)), CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // Entrance: the top band grows down from startY; with slideH 5 it is
                            // 20 high at count 4 and 50 high at count 10.
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((slideH * count)) == (double)0) ? 0.1 : ((slideH * count)), CultureInfo.InvariantCulture) + "\"/>\r\n");
                            // While the bottom band's top edge is still below the middle, it
                            // starts at startY + height - slideH*count with 4 extra width and 2
                            // extra height per step. Once it reaches the middle, it is drawn from
                            // the middle with plain slideH*count height. Example with height 100
                            // and slideH 5: at count 4 it starts at startY+80 and is 28 high; at
                            // count 10 the test 50 < 50 fails and the else branch draws 50 from
                            // startY+50.
                            if ((startY + (height / 2)) < (startY + height - (slideH * count)))
                            {
                                stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + height - (slideH * count)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width + 4), CultureInfo.InvariantCulture) + "," + Convert.ToString((((slideH + 2) * count)) == (double)0 ? 0.1 : ((slideH + 2) * count), CultureInfo.InvariantCulture) + "\"/>\r\n");
                            }
                            else
                            {
                                stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString(((slideH * count)) == (double)0 ? 0.1 : ((slideH * count)), CultureInfo.InvariantCulture) + "\"/>\r\n");
                            }
                        }
                    }
                    else if (type.ToLower() == "horizontalout")
                    {
                        // Exit: a top band from startY and a bottom band ending at startY+height
                        // shrink towards the outer edges. Entrance: two bands grow outwards from
                        // the middle line.
                        if (isExit)
                        {
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((height / 2) - (slideH * count)) == (double)0) ? 0.1 : ((height / 2) - (slideH * count)), CultureInfo.InvariantCulture) + "\" />\r\n");
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2) + (slideH * count)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((height / 2) - (slideH * count)) == (double)0) ? 0.1 : ((height / 2) - (slideH * count)), CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // With slideH 5 at count 4, the upper band covers startY+30 to
                            // startY+50 and the lower one startY+50 to startY+70.
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2) - (slideH * count)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((slideH * count)) == (double)0) ? 0.1 : ((slideH * count)), CultureInfo.InvariantCulture) + "\"/>\r\n");
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width), CultureInfo.InvariantCulture) + "," + Convert.ToString((((slideH * count)) == (double)0) ? 0.1 : ((slideH * count)), CultureInfo.InvariantCulture) + "\"/>\r\n");
                        }
                    }
                    else if (type.ToLower() == "verticalin")
                    {
                        // Same pattern along x with slideW, every rectangle spanning the full
                        // height. Exit: the left band's left edge moves right while the right band
                        // stays anchored at the middle, both narrowing by slideW per frame.
                        if (isExit)
                        {
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX + (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(((width / 2) - (slideW * count)) == (double)0 ? 0.1 : ((width / 2) - (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
							stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((((width / 2) - (slideW * count))) == (double)0 ? 0.1 : ((width / 2) - (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        }
                        else
                        {
                            // Entrance: a left band grows right from startX and a right band grows
                            // left from startX + width, meeting in the middle on the last step.
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(((slideW * count)) == (double)0 ? 0.1 : ((slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX + width - (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(((slideW * count)) == (double)0 ? 0.1 : ((slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        }
                    }
                    else if (type.ToLower() == "verticalout")
                    {
                        // Exit: bands anchored at the left and right edges narrow towards those
                        // edges. Entrance: two bands grow left and right from the vertical middle
                        // line.
                        if (isExit)
                        {
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString((width / 2) - (slideW * count) == (double)0 ? 0.1 : ((width / 2) - (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX + (width / 2) + (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(((width / 2) - (slideW * count)) == (double)0 ? 0.1 : ((width / 2) - (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        }
                        else
                        {
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX + (width / 2) - (slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(((slideW * count)) == (double)0 ? 0.1 : ((slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                            stbAnimation.Append("<Rect pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY), CultureInfo.InvariantCulture) + "\" size=\"" + Convert.ToString(((slideW * count)) == (double)0 ? 0.1 : ((slideW * count)), CultureInfo.InvariantCulture) + "," + Convert.ToString(height, CultureInfo.InvariantCulture) + "\"/>\r\n");
                        }
                    }
                    stbAnimation.Append("</Shape>\r\n");
                    stbAnimation.Append("<Mask id=\"" + "maskingShapeId_" + layer + "_" + MaskId + "\">\r\n");
                    // The clip sits inside the mask at the box centre with the given angle; its
                    // id, clipName + "Clip_" + layer, matches the one used by the end-frame Place
                    // below.
                    stbAnimation.Append("<Place id=\"" + clipName + "Clip_" + layer + "" + "\" pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString(((startY) + (height / 2)), CultureInfo.InvariantCulture) + "\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" placepoint=\"center\" />\r\n");
                    stbAnimation.Append("</Mask>\r\n");
                    // dif holds a whole number, so this matches once, on the final iteration,
                    // which adds stop() and closes the MovieClip.
                    if (count == dif)
                        stbAnimation.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                    else
                        stbAnimation.Append("</frame>\r\n");
                }
                // The Hashtable indexer returns null for a missing key, so an existing startFrame
                // entry gets this markup appended after a line break instead of Add throwing on a
                // duplicate key.
                if(annimatedFrames[startFrame] != null)
                    annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + stbAnimation.ToString();
                else
                    annimatedFrames.Add(startFrame, stbAnimation.ToString());
                // The builder is emptied and reused for the markup that belongs to endFrame.
                stbAnimation.Remove(0, stbAnimation.Length);

                // Stops the sound started on the first frame, again only if the file exists.
                if (File.Exists(soundPath)) stbAnimation.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
                // After the effect, the clip is placed again at its centre at this depth without a
                // mask: alpha 0 after an exit, alpha 100 after an entrance.
                if(isExit)
                {
                    stbAnimation.Append("<Remove depth=\"" + layer + "\" />" + "<Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
                }
                else
                {
                    stbAnimation.Append("<Remove depth=\"" + layer + "\" />" + "<Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" alpha=\"100\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" />");
                }

                // Same append-or-add rule as for startFrame; when startFrame equals endFrame, both
                // pieces land in one entry with the end markup last.
                if(annimatedFrames[endFrame] != null)
                    annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + stbAnimation.ToString();
                else
                    annimatedFrames.Add(endFrame, stbAnimation.ToString());
                stbAnimation.Remove(0, stbAnimation.Length);

                stbAnimation = null;
            }

            

            #endregion "Split Effect"

        
   #region CheckBoard

            /// <summary>
            /// Collects a checkerboard effect's inputs from tempAnim and passes them to
            /// checkerBoard; a non-empty animation2000 overrides the direction from the effect
            /// parameters.
            /// </summary>
            private static void CreateMMLForCheckerBoard(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, string animation2000,ExtraTags extraTags)
            {
                AfterEffect slideEffect = tempAnim.afterEffectObject;
                string soundPath = "";
                // soundPath stays empty when no sound name is set.
                if (slideEffect.soundEffectName.Length > 0) soundPath = slideEffect.soundEffectName.ToString();

                // left and top give the box corner used as x and y, alongside width, height and
                // the rotation.
                PositionObjects position = tempAnim.positionForModifiedClip;
                double x = position.left;
                double y = position.top;
                double width = position.width;
                double height = position.height;
                double angle = tempAnim.rotation;

                int noOFFrames = endFrame - startFrame;
                string dir = "";

                if (animation2000.Length > 0) dir = animation2000;
                else
                {
                    AfterEffectParameters effectPatameter = tempAnim.GetAfterEffectParamsValue;
                    dir = effectPatameter.direction; ;
                }

                // Four known direction names map to "across" or "vertical"; any other value passes
                // through unchanged.
                switch (dir)
                {
                    case "msoAnimDirectionHorizontal":
                        {
                            dir = "across";
                            break;
                        }
                    case "msoAnimDirectionVertical":
                        {
                            dir = "vertical";
                            break;
                        }
                    case "ppEffectCheckerboardAcross":
                        {
                            dir = "across";
                            break;
                        }
                    case "ppEffectCheckerboardDown":
                        {
                            dir = "vertical";
                            break;
                        }
                }

                // tempAnim.isExit selects the entrance or exit form, and the caller's frame table
                // is passed on by ref.
                checkerBoard(layer, startFrame, endFrame, x, y, width, height, dir, angle, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
            }


            #endregion CheckBoard

        }
        

               

        
    }
