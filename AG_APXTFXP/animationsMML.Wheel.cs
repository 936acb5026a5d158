/*
 * Builds the frame-by-frame markup that reveals (entry) or hides (exit) a placed clip behind a
 * wheel-shaped mask. The mask is made of one to eight pie slices around the clip's box center, and
 * each slice grows or shrinks by angleChg degrees per frame. All frames go into one string that
 * opens and closes a MovieClip at the layer depth, stored in annimatedFrames under startFrame
 * after any markup already there. A second string, stored under endFrame, stops the sound and
 * replaces the MovieClip with a plain placement of the clip. The class members MaskId and clipName
 * feed the generated ids, and MaskId advances once per frame.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
    partial class animationsMML
    {
#region wheelMask animation
        // one, two, three, four, eight
        private static void wheelMask(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string type, double angleChg, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            // One builder serves two separate outputs: first the whole per-frame MovieClip stored
            // under startFrame, then, once cleared, the closing markup stored under endFrame.
            StringBuilder sbAnimation = new StringBuilder();

            // animation length
            double animationLength = endFrame - startFrame;

            // frame counter
            int k = startFrame;

            // "In" box side length
            double boxSide = Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2));

            // slice center
            double sliceCenterX = Math.Round((startX + (width / 2)), 2);
            // The slice center is the box center rounded to two decimals, while the Place tags
            // below write the same center unrounded, so the two can differ past the second decimal
            // place.
            double sliceCenterY = Math.Round((startY + (height / 2)), 2);

            double sliceRadiusX = Math.Round((width / 2), 2);
            double sliceRadiusY = Math.Round((height / 2), 2);

            // Runs animationLength + 1 times, i from 0 through endFrame - startFrame, so a span of
            // 10 frames writes 11 frame elements; if endFrame is below startFrame the body never
            // runs and an empty string is still stored under startFrame, and if they are equal a
            // single frame both opens and closes the MovieClip.
            for (int i = 0; i <= animationLength; i++)
            {
                // MaskId is class state, advanced before each frame so every frame of this call,
                // and of later calls that also advance it, gets a new number; after the call it
                // has grown by the number of frames written.
                MaskId++;

                // Only the first frame clears whatever sits at the layer depth and opens the
                // MovieClip that holds all frames; the matching close tag is written by the last
                // iteration.
                if (i == 0)
                {
                    sbAnimation.Append("<Remove depth=\"" + layer + "\" />\r\n" +
                                        "<MovieClip depth=\"" + layer + "\" >\r\n");
                }

                // frame
                sbAnimation.Append("<frame>\r\n");

                // The sound is attached only to the first frame, and only when the file exists at
                // build time; the stop tag for it is added to the endFrame markup below under the
                // same File.Exists check.
                if (i == 0 && File.Exists(soundPath)) sbAnimation.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");

                // From the second frame on, a bare Remove is written ahead of the new shape; the
                // first frame doesn't write one because the depth was already cleared above.
                if (i != 0) sbAnimation.Append("<Remove />\r\n");

                // The shape id combines layer and the current MaskId, and the Mask tag below
                // repeats exactly the same id to use this shape; changing one format without the
                // other breaks the link between them.
                sbAnimation.Append("<Shape id=\"maskingShapeId_" + layer + "_" + MaskId + "\" flags=\"mask\">\r\n");

                sbAnimation.Append("<FillColor color=\"0xF00000\"/>\r\n");

                // type picks how many spokes the wheel has and is matched after ToLower; a null
                // type throws NullReferenceException here, and an unknown value matches no case,
                // leaving the shape with no slices in every frame. Every slice uses boxSide, the
                // box diagonal, as its radius, twice the center-to-corner distance: width 300 and
                // height 400 give radius 500 while the corners are 250 away.
                switch (type.ToLower())
                {
                    // One spoke at 270 degrees with a single 360-degree segment. Entry sweeps 270
                    // to 270+angleChg*i: with angleChg 36 over 10 frames, i=5 gives 270..450
                    // (half) and i=10 gives 270..630 (full circle).
                    case "one":
                        // Throughout the switch, exit slices keep their end angle and move their
                        // start by angleChg*i, while entry slices keep their start and extend
                        // their end by the same amount; here exit at i=5 gives 450..630 and at
                        // i=10 gives 630..630, with nothing left.
                        if (isExit)
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(630, CultureInfo.InvariantCulture) + "\" />\r\n");
                        else
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                        break;
                    // Two spokes 180 degrees apart, at 270 and 90, each owning a 180-degree
                    // segment; with angleChg 18 over 10 frames both halves reach their full span
                    // at i=10.
                    case "two":
                        if (isExit)
                        {
                            // Exit: the first slice shrinks from 270..450 toward 450 and the
                            // second from 90..270 toward 270; at i=5 with angleChg 18 they read
                            // 360..450 and 180..270.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(450, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(90 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // Entry: both slices start with zero width (270..270 and 90..90 at
                            // i=0) and widen in step.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(90, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(90 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        break;
                    // Three spokes 120 degrees apart, at 270, 30 and 150; the exit ends 390, 150
                    // and 270 are each start plus 120, with 390 being 30 taken past 360 so that
                    // the end stays above the start.
                    case "three":
                        if (isExit)
                        {
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(390, CultureInfo.InvariantCulture) + "\" />\r\n");
                            // Each exit slice advances from its own spoke toward the next: at i=6
                            // with angleChg 12 the three slices read 342..390, 102..150 and
                            // 222..270.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(30 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(150, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(150 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // The entry slices at 270, 30 and 150 each reach the next spoke once
                            // angleChg*i reaches 120, for example angleChg 12 at i=10.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(30, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(30 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(150, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(150 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        break;
                    // Four spokes at 270, 0, 90 and 180, each owning a quarter; the exit ends 360,
                    // 90, 180 and 270 are the next spoke's angle, with 360 written instead of 0
                    // for the first so the end stays above the start.
                    case "four":
                        if (isExit)
                        {
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(360, CultureInfo.InvariantCulture) + "\" />\r\n");
                            // At i=5 with angleChg 9 the four exit slices are 315..360, 45..90,
                            // 135..180 and 225..270, leaving half of each quarter.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(0 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(90, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(90 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(180, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(180 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // Entry at i=5 with angleChg 9 gives 270..315, 0..45, 90..135 and
                            // 180..225, half of each quarter.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(0, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(0 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(90, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(90 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(180, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(180 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        break;
                    // Eight spokes every 45 degrees, starting at 270 and going on through 315, 0,
                    // 45 and up to 225; each segment spans 45 degrees, so angleChg times
                    // animationLength equal to 45 fills them on the last frame.
                    case "eight":
                        if (isExit)
                        {
                            // The exit slices follow the same spoke order as the entry branch,
                            // each ending at the next spoke's angle, with 360 in place of 0 for
                            // the segment that starts at 315.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(315, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(315 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(360, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(0 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(45, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(45 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(90, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(90 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(135, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(135 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(180, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(180 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(225, CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(225 + (angleChg * i), CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" />\r\n");
                        }
                        else
                        {
                            // Entry: at i=0 all eight slices have zero width, for example
                            // 315..315, so the mask has no area on the first frame.
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(270, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(270 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(315, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(315 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(0, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(0 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(45, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(45 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(90, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(90 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(135, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(135 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(180, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(180 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");
                            sbAnimation.Append("<Slice center=\"" + Convert.ToString(sliceCenterX, CultureInfo.InvariantCulture) + "," + Convert.ToString(sliceCenterY, CultureInfo.InvariantCulture) + "\" radius=\"" + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "," + Convert.ToString(Math.Round(boxSide, 2), CultureInfo.InvariantCulture) + "\" startAngle=\"" + Convert.ToString(225, CultureInfo.InvariantCulture) + "\" endAngle=\"" + Convert.ToString(225 + (angleChg * i), CultureInfo.InvariantCulture) + "\" />\r\n");

                        }
                        break;
                }

                // The shape is closed before the Mask tag, which refers to it by id and places the
                // animated clip under it.
                sbAnimation.Append("</Shape>\r\n");

                // Each frame places the clip named clipName + "Clip_" + layer at the box center,
                // with placepoint center, the given rotation and full alpha. Numbers are written
                // with the invariant culture, as everywhere in this method, so the decimal
                // separator is a dot whatever the machine's locale.
                sbAnimation.Append("<Mask id=\"maskingShapeId_" + layer + "_" + MaskId + "\">\r\n" +
                                        "<Place id=\"" + clipName + "Clip_" + layer + "\" pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />\r\n" +
                                    "</Mask>\r\n");

                // The int i is compared with the double animationLength, which is the difference
                // of two ints and so a whole number; the last iteration therefore matches exactly
                // and adds the stop script and the MovieClip close, while earlier iterations only
                // close their frame.
                if (i == animationLength) sbAnimation.Append("<script>stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else sbAnimation.Append("</frame>\r\n");
            }

            // annimatedFrames maps frame number to accumulated markup, and other animations may
            // already have written to startFrame, so new markup is appended after a CRLF instead
            // of replacing it; Add is used only when the indexer returns null for that key.
            if (annimatedFrames[startFrame] != null) annimatedFrames[startFrame] = annimatedFrames[startFrame].ToString() + "\r\n" + sbAnimation.ToString();
            else annimatedFrames.Add(startFrame, sbAnimation.ToString());

            // Cleared so the builder can collect the markup for endFrame, which is stored apart
            // from the animation itself.
            sbAnimation.Remove(0, sbAnimation.Length);

            // Stops the sound started on the first frame, using the same File.Exists check as the
            // start.
            if (File.Exists(soundPath)) sbAnimation.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");

            // At endFrame the MovieClip depth is cleared and the clip is placed directly at the
            // layer depth with the same position and angle: alpha 0 after an exit so it stays
            // hidden, alpha 100 after an entry so it stays fully shown with no mask.
            if (isExit) sbAnimation.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"0\" />");
            else sbAnimation.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" depth=\"" + layer + "\" pos=\"" + Convert.ToString((startX + (width / 2)), CultureInfo.InvariantCulture) + "," + Convert.ToString((startY + (height / 2)), CultureInfo.InvariantCulture) + "\" placepoint=\"center\" angle=\"" + Convert.ToString(angle, CultureInfo.InvariantCulture) + "\" alpha=\"100\" />");


            // Merged into endFrame's entry the same way as for startFrame; when startFrame equals
            // endFrame, this text lands after the animation in the same entry.
            if (annimatedFrames[endFrame] != null) annimatedFrames[endFrame] = annimatedFrames[endFrame].ToString() + "\r\n" + sbAnimation.ToString();
            else annimatedFrames.Add(endFrame, sbAnimation.ToString());

            // Both results already live in annimatedFrames as strings made by ToString, so
            // clearing the builder here does not change what was stored.
            sbAnimation.Remove(0, sbAnimation.Length);
            sbAnimation = null;
        }	// Wheel mask
#endregion
    }
}
