#if (!NETBUILD)
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
namespace WelteVan.CM.Rebuild.Flash
{
    internal partial class animationsMML
    {
        #region "placingMMLForAnimations"

        /// <summary>
        /// Method Used to generate CrawlEffect MML
        /// </summary>
        /// <param name="tempAnim"> AnimationProperties Object </param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="left">ShapeObject left</param>
        /// <param name="top">ShapeObject top</param>
        /// <param name="width">shapeObject width</param>
        /// <param name="height">shapeObject height</param>
        /// <param name="placePoint">placePoint</param>
        /// <param name="annimatedFrames">ref Hashtable annimatedFrames</param>
        /// <param name="directionType">Direction Type i.e.. msoAnimDirectionRight</param>
        /// <param name="soundPath">Sound Path</param>
        private static void CreateCrawlEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, double left, double top, double width, double height, string placePoint, ref Hashtable annimatedFrames, string directionType, string soundPath,ExtraTags extraTags)
        {
            double rotation = tempAnim.Rotation;
            if (directionType.Length > 0)
            {
                switch (directionType)
                {
                    case "ppEffectCrawlFromRight":
                        directionType = "msoAnimDirectionRight";
                        break;
                    case "ppEffectCrawlFromDown":
                        directionType = "msoAnimDirectionDown";
                        break;
                    case "ppEffectCrawlFromUp":
                        directionType = "msoAnimDirectionUp";
                        break;
                    case "ppEffectCrawlFromLeft":
                        directionType = "msoAnimDirectionLeft";
                        break;
                }
            }
            else
            {
                AfterEffectParameters efectParameters = tempAnim.GetAfterEffectParamsValue;
                directionType = efectParameters.Direction;
            }

            switch (directionType)
            {
                case "msoAnimDirectionRight":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth + 14, top, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath,extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, top, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath,extraTags);
                    break; ;
                case "msoAnimDirectionDownRight":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth, slideHeight, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, slideHeight, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
                case "msoAnimDirectionUpRight":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, slideWidth, -height, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, slideWidth, -height, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
                case "msoAnimDirectionDownLeft":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, slideHeight + Convert.ToDouble(height), width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, slideHeight + Convert.ToDouble(height), left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
                case "msoAnimDirectionUpLeft":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, -height, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, -height, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
                case "msoAnimDirectionDown":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, left, slideHeight, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, left, slideHeight, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
                case "msoAnimDirectionUp":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, left, -height, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, left, -height, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
                case "msoAnimDirectionLeft":
                    if (tempAnim.isExit)
                        flyMML(layer, startFrame, endFrame, left, top, -width, top, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
                    else
                        flyMML(layer, startFrame, endFrame, -width, top, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
                    break;
            }

        }

        /// <summary>
        /// Method used to create ascend Effect MMl
        /// </summary>
        /// <param name="tempAnim">AnimationProperties Object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">ref Hashtable annimatedFrames</param>
        private static void CreateMMLForAscendEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame,ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double rotation = tempAnim.Rotation;
            double left = position.left + position.width / 2;
            double top = position.top + position.height / 2;
            double width = position.width;
            double height = position.height;
            string placePoint = "center";

            if (endFrame == 0)
                endFrame = 20;

            if (tempAnim.isExit)
                ascendMML(layer, startFrame, endFrame, left, top, left, top + 54, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
            else
                ascendMML(layer, startFrame, endFrame, left, top + 54, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
        }

         /// <summary>
        /// Common method for all type of animations related to ascend
        /// </summary>
        /// <param name="width">object width</param>
        /// <param name="height">object height</param>
        /// <param name="startX">start X Value</param>
        /// <param name="startY">start Y Value</param>
        /// <param name="endX">end X value</param>
        /// <param name="endY">end Y value</param>
        /// <param name="startFrame">startFrame No</param>
        /// <param name="endFrame">end Frame No</param>
        /// <param name="placePoint">placePoint</param>
        /// <param name="angle">Angle/Rotation</param>
        /// <param name="isExit">Is object has animation of type Exit</param>
        /// <param name="annimatedFrames">ref annimatedFrames</param>
        private static void ascendMML(int layer, int startFrame, int endFrame, double startX, double startY, double endX, double endY, double width, double height, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            ArrayList effectClipMML = new ArrayList();
            StringBuilder stringbuilder = new StringBuilder();
            int totalframes = (endFrame - startFrame);
            double alpha = 0;
            double incrementalAlpha = 100.0 / (totalframes == 0 ? 1 : totalframes);
            double posx = startX;
            double posy = 0;

            double incrementalYpos = Math.Round((endY - startY) / (totalframes == 0 ? 1 : totalframes), 2);
            for (int i = 0; i <= totalframes; i++)
            {
                if (totalframes == 0)
                    posy = startY + incrementalYpos;
                else
                    posy = startY + (incrementalYpos * i);
                //------proper alpha----//
                if (isExit)
                {
                    if ((posx + width) < 0 || posx > slideWidth)
                        alpha = 0;
                    else if ((posy + height) < 0 || posy > slideHeight)
                        alpha = 0;
                    else if (i == totalframes)
                        alpha = 0;
                    else
                        alpha = 100 - (i * incrementalAlpha);
                }
                else
                {
                    if ((posx < 0) || posx > slideWidth)
                        alpha = 0;
                    else if (posy < 0 || posy > slideHeight)
                        alpha = 0;
                    else
                    {
                        alpha = i * incrementalAlpha;
                        if (totalframes == 0)
                            alpha = 100;
                    }
                }
                stringbuilder.Append(" pos=\"" + Convert.ToString(posx, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(posy, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                if (i == totalframes)
                {
                    if (isExit)
                        stringbuilder.Append("alpha=\"" + 0 + "\" ");
                    else
                        stringbuilder.Append("alpha=\"" + 100 + "\" ");
                }
                else
                {
                    stringbuilder.Append("alpha=\"" + Convert.ToString(alpha, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                }
                effectClipMML.Add(stringbuilder.ToString());
                stringbuilder.Remove(0, stringbuilder.Length);
            }

            for (int i = 0; i < effectClipMML.Count; i++)
            {
                if (i == 0)
                    stringbuilder.Append("<Remove depth=\"" + (layer) + "\" />\r\n" + "<MovieClip depth=\"" + (layer) + "\" >\r\n");

                stringbuilder.Append("<frame>\r\n");

                if (i == 0 && File.Exists(soundPath))
                    stringbuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />");

                if (i != 0)
                    stringbuilder.Append("<Remove />\r\n");
                stringbuilder.Append("<Remove depth=\"" + (layer) + "\" /><Place id=\"" + clipName + "Clip_" + (layer) + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[i].ToString() + "depth=\"" + (layer) + "\" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\" />");
                if (i == effectClipMML.Count - 1)
                    stringbuilder.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    stringbuilder.Append("</frame>\r\n");
            }
            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + stringbuilder.ToString();
            else
                annimatedFrames.Add(startFrame, stringbuilder.ToString());


            stringbuilder.Remove(0, stringbuilder.Length);
            if (File.Exists(soundPath))
                stringbuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            stringbuilder.Append("<Remove depth=\"" + (layer) + "\" /><Place id=\"" + clipName + "Clip_" + (layer) + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + (layer) + "\" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\" />");

            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + stringbuilder.ToString();
            else
                annimatedFrames.Add(endFrame, stringbuilder.ToString());


            stringbuilder.Remove(0, stringbuilder.Length);
            if (effectClipMML != null)
                effectClipMML = null;
            if (stringbuilder != null)
                stringbuilder = null;
        }


        /// <summary>
        /// Method used to create Credits Effect MML
        /// </summary>
        /// <param name="tempAnim">AnimationProperties</param>
        /// <param name="layer">Layer NO.</param>
        /// <param name="startFrame">Start Frame No.</param>
        /// <param name="endFrame">EndFrame No.</param>
        /// <param name="annimatedFrames">ref Hashtable for animatedFrames</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForCreditsEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double rotation = tempAnim.Rotation;
            double left = position.left + position.width / 2;
            double top = position.top + position.height / 2;
            double width = position.width;
            double height = position.height;
            string placePoint = "center";

            if (endFrame == 0)
                endFrame = 20;

            if (tempAnim.IsExit)
                flyMML(layer, startFrame, endFrame, left, -(slideHeight - top), left, slideHeight + top, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
            else
                flyMML(layer, startFrame, endFrame, left, slideHeight + top, left, -(slideHeight - top), width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// Method used to create Rise Up Effect MML
        /// </summary>
        /// <param name="tempAnim">AnimationProperties Object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">ref Hashtable annimatedFrames</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForRiseUpEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames, ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double rotation = tempAnim.Rotation;
            double left = position.left + position.width / 2;
            double top = position.top + position.height / 2;
            double width = position.width;
            double height = position.height;
            string placePoint = "center";

            if (endFrame == 0)
                endFrame = 20;

            riseUpMML(layer, startFrame, endFrame, left, slideHeight, left, top, width, height, placePoint, rotation, tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);

        }

        /// <summary>
        /// Generates riseup MML (position and alpha per frame).
        /// here the riseup will be done in two halves,in first cliup will return to its original position.
        /// followed by a bounce above the original position
        /// </summary>
        /// <param name="width">Object width</param>
        /// <param name="height">Object height</param>
        /// <param name="startX">Start x value</param>
        /// <param name="startY">start y value</param>
        /// <param name="endX">end X value</param>
        /// <param name="endY">end y value</param>
        /// <param name="startFrame">Frame start from</param>
        /// <param name="endFrame">Frame end at</param>
        /// <param name="placePoint">place point</param>
        /// <param name="angle">angle</param>
        /// <param name="isExit">Is exit effect</param>
        /// <param name="annimatedFrames">ref Hashtable annimatedFrames</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void riseUpMML(int layer, int startFrame, int endFrame, double startX, double startY, double endX, double endY, double width, double height, string placePoint, double angle, bool isExit, ref Hashtable annimatedFrames, string soundPath,ExtraTags extraTags)
        {
            ArrayList effectClipMML = new ArrayList();
            StringBuilder stringbuilder = new StringBuilder();
            int b = 0;
            double alpha = 0;
            double frametobebounced = endFrame - startFrame;
            double bounceframe = Math.Ceiling(75 * (frametobebounced == 0 ? 1 : frametobebounced) / 100);
            double constframe = frametobebounced - bounceframe;
            alpha = 100 / (bounceframe == 0 ? 1 : bounceframe);
            double T1 = 0, T2 = 0;
            double posx = startX;
            double posy = 0;
            T2 = Math.Round((startY - endY + 20) / bounceframe, 4);
            T1 = Math.Round(18 / (constframe == 0 ? 1 : constframe), 4);
            double tempalpha = 0;

            for (int i = 0; i <= frametobebounced; i++)
            {
                if (isExit)
                {
                    if (i <= constframe)
                        posy = endY - (T1 * i);
                    else
                    {
                        posy = endY + (T2 * b);
                        b = b + 1;
                    }
                    if ((startX + width) < 0 || startX >= slideWidth)
                        tempalpha = 0;
                    else if ((posy + height) < 0 || posy >= slideHeight)
                        tempalpha = 0;
                    else if (i == frametobebounced)
                        tempalpha = 0;
                    else if (i <= constframe)
                        tempalpha = 100 - (Math.Round(alpha * i, 2));
                    else
                        tempalpha = 100;
                }
                else
                {
                    if (i <= bounceframe)
                        posy = Math.Round((startY - (T2 * (i))), 2);
                    else
                        posy += T1;
                    if (startX < 0 || startX >= slideWidth)
                        tempalpha = 0;
                    else if (posy < 0 || posy >= slideHeight)
                        tempalpha = 0;
                    else if (i <= bounceframe)
                        tempalpha = (alpha * i);
                    else
                        tempalpha = 100;
                }

                stringbuilder.Append(" pos=\"" + Convert.ToString(posx, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(posy, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                stringbuilder.Append(" alpha=\"" + Convert.ToString(tempalpha, System.Globalization.CultureInfo.InvariantCulture) + "\"");
                stringbuilder.Append(" angle=\"" + Convert.ToString(angle, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                effectClipMML.Add(stringbuilder.ToString());
                stringbuilder.Remove(0, stringbuilder.Length);
            }

            for (int i = 0; i < effectClipMML.Count; i++)
            {
                if (i == 0)
                    stringbuilder.Append("<Remove depth=\"" + (layer) + "\" />\r\n" + "<MovieClip depth=\"" + (layer) + "\" >\r\n");

                stringbuilder.Append("<frame>\r\n");

                if (i == 0 && File.Exists(soundPath))
                    stringbuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />" + "\r\n");

                if (i != 0)
                    stringbuilder.Append("<Remove />\r\n");
                stringbuilder.Append("<Remove depth=\"" + (layer) + "\" /><Place id=\"" + clipName + "Clip_" + (layer) + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[i].ToString() + "depth=\"" + (layer) + "\" />");
                if (i == effectClipMML.Count - 1)
                    stringbuilder.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    stringbuilder.Append("</frame>\r\n");
            }

            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + stringbuilder.ToString();
            else
                annimatedFrames.Add(startFrame, stringbuilder.ToString());


            stringbuilder.Remove(0, stringbuilder.Length);
            if (File.Exists(soundPath))
                stringbuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            stringbuilder.Append("<Remove depth=\"" + (layer) + "\" /><Place id=\"" + clipName + "Clip_" + (layer) + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + (layer) + "\" />");
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + stringbuilder.ToString();
            else
                annimatedFrames.Add(endFrame, stringbuilder.ToString());

            stringbuilder.Remove(0, stringbuilder.Length);
            if (effectClipMML != null)
                effectClipMML = null;
            if (stringbuilder != null)
                stringbuilder = null;
        }


        /// <summary>
        /// Method to create the MMl for  descend effect 
        /// </summary>
        /// <param name="tempAnim">AnimationProperties object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">animated Frame Hashtable</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForDescendEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double rotation = tempAnim.Rotation;
            double left = position.left + position.width / 2;
            double top = position.top + position.height / 2;
            double width = position.width;
            double height = position.height;
            string placePoint = "center";

            if (endFrame == 0)
                endFrame = 20;

            if (tempAnim.isExit)
                ascendMML(layer, startFrame, endFrame, left, top, left, top - 54, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
            else
                ascendMML(layer, startFrame, endFrame, left, top - 54, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
        }


        /// <summary>
        /// Method to create the MMl for  Spinner effect 
        /// </summary>
        /// <param name="tempAnim">AnimationProperties object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">animated Frame Hashtable</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForSpinnerEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double left = position.Left + position.Width / 2;
            double top = position.Top + (position.Height / 2);
            double width = position.Width;
            double height = position.Height;
            string placePoint = "center";
            double rotation = tempAnim.Rotation;

            if (endFrame == 0)
                endFrame = 20;

            spinnerMML(layer, startFrame, endFrame, left, top, width, height, placePoint, rotation, 360, "spinner", tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);

        }

        /// <summary>
        /// This method is used to generates the MML for the objects which are animated with any type of spinners.
        /// </summary>
        /// <param name="startX">Object center x</param>
        /// <param name="startY">Object center y</param>
        /// <param name="width">Object width</param>
        /// <param name="height">Object height</param>
        /// <param name="placePoint">place point</param>
        /// <param name="annimatedFrames">ref Hashtable annimatedFrames</param>
        /// <param name="rotationAngle">Total angle to rotate</param>
        /// <param name="isExit">Is exit effect</param>
        /// <param name="type">Represents the type of the spinner should be it be spin,spinner or pinWheel</param>
        /// <param name="extraTags">ExtraTags object</param>
        private static void spinnerMML(int layer, int startFrame, int endFrame, double startX, double startY, double width, double height, string placePoint, double angle, double rotationAngle, string type, bool isExit, ref Hashtable annimatedFrames, string soundPath, ExtraTags extraTags)
        {
            ArrayList effectClipMML = new ArrayList();
            StringBuilder stringbuilder = new StringBuilder();
            int totalframes = endFrame - startFrame;
            double movingAngle = Math.Round((rotationAngle / (totalframes == 0 ? 1 : totalframes)), 4);
            double alpha = Math.Round((100.0 / (totalframes == 0 ? 1 : totalframes)), 4);
            double scale = Math.Round((1.0 / (totalframes == 0 ? 1 : totalframes)), 4);
            double tempAngle = 0;
            double tempAlpha = 0;
            double tempScale = 0;

            for (int i = 0; i <= totalframes; i++)
            {
                if (isExit)
                {
                    tempAngle = movingAngle * i;
                    tempScale = 1 - (scale * i);
                    if ((startX + width) < 0 || startX > slideWidth)
                        tempAlpha = 0;
                    else if ((startY + height) < 0 || startY > slideHeight)
                        tempAlpha = 0;
                    else if (i == totalframes)
                        tempAlpha = 0;
                    else
                        tempAlpha = 100 - (alpha * i);

                }
                else
                {
                    tempAngle = (-movingAngle) * i;
                    tempScale = scale * i;

                    if (startX < 0 || startX > slideWidth)
                        tempAlpha = 0;
                    else if (startY < 0 || startY > slideHeight)
                        tempAlpha = 0;
                    else
                        tempAlpha = alpha * i;
                }
                stringbuilder.Append(" pos=\"" + Convert.ToString(startX, System.Globalization.CultureInfo.InvariantCulture) + "," + Convert.ToString(startY, System.Globalization.CultureInfo.InvariantCulture) + "\" ");

                if (type.ToLower().Trim().Equals("spin"))
                {
                    stringbuilder.Append("scale=\"" + 1 + "\" ");
                    stringbuilder.Append("alpha=\"" + 100 + "\" ");
                    stringbuilder.Append("angle=\"" + Convert.ToString(angle - tempAngle, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                }
                else
                {
                    stringbuilder.Append("alpha=\"" + Convert.ToString(tempAlpha, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                    stringbuilder.Append("scale=\"" + Convert.ToString(tempScale == 0 ? 0.01 : tempScale, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                    stringbuilder.Append("angle=\"" + Convert.ToString(angle + tempAngle, System.Globalization.CultureInfo.InvariantCulture) + "\" ");
                }
                effectClipMML.Add(stringbuilder.ToString());
                stringbuilder.Remove(0, stringbuilder.Length);
            }

            for (int i = 0; i < effectClipMML.Count; i++)
            {
                if (i == 0)
                    stringbuilder.Append("<Remove depth=\"" + (layer) + "\" />\r\n" + "<MovieClip depth=\"" + (layer) + "\" >\r\n");

                stringbuilder.Append("<frame>\r\n");

                if (i == 0 && File.Exists(soundPath))
                    stringbuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stream\" encoding=\"adpcm(med)\" />" + "\r\n");

                if (i != 0)
                    stringbuilder.Append("<Remove />\r\n");
                stringbuilder.Append("<Remove depth=\"" + (layer) + "\" /><Place id=\"" + clipName + "Clip_" + (layer) + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[i].ToString() + "depth=\"" + (layer) + "\" />");
                if (i == effectClipMML.Count - 1)
                    stringbuilder.Append("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n");
                else
                    stringbuilder.Append("</frame>\r\n");
            }

            if (annimatedFrames[startFrame] != null)
                annimatedFrames[startFrame] = annimatedFrames[startFrame] + "\r\n" + stringbuilder.ToString();
            else
                annimatedFrames.Add(startFrame, stringbuilder.ToString());

            stringbuilder.Remove(0, stringbuilder.Length);
            if (File.Exists(soundPath))
                stringbuilder.Append("<Audio  src=\"" + soundPath + "\" type=\"stop\" encoding=\"adpcm(med)\" />");
            stringbuilder.Append("<Remove depth=\"" + (layer) + "\" /><Place id=\"" + clipName + "Clip_" + (layer) + "\" placepoint=\"" + placePoint + "\"" + effectClipMML[effectClipMML.Count - 1].ToString() + "depth=\"" + (layer) + "\" />");
            if (annimatedFrames[endFrame] != null)
                annimatedFrames[endFrame] = annimatedFrames[endFrame] + "\r\n" + stringbuilder.ToString();
            else
                annimatedFrames.Add(endFrame, stringbuilder.ToString());

            stringbuilder.Remove(0, stringbuilder.Length);

            if (effectClipMML != null)
                effectClipMML = null;
            if (stringbuilder != null)
                stringbuilder = null;
        }


        /// <summary>
        /// Method to create the MMl for  Pinwheel effect
        /// </summary>
        /// <param name="tempAnim">AnimationProperties object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">animated Frame Hashtable</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForPinWheelEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double left = position.Left + position.Width / 2;
            double top = position.Top + (position.Height / 2);
            double width = position.Width;
            double height = position.Height;
            string placePoint = "center";
            double rotation = tempAnim.Rotation;

            if (endFrame == 0)
                endFrame = 20;

            spinnerMML(layer, startFrame, endFrame, left, top, width, height, placePoint, rotation, 360 * 2, "pinWheel", tempAnim.isExit, ref annimatedFrames, soundPath, extraTags);
        }

        /// <summary>
        /// Method to create the MMl for  spin effect
        /// </summary>
        /// <param name="tempAnim">AnimationProperties object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">animated Frame Hashtable</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForSpinEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double left = position.Left + position.Width / 2;//left
            double top = position.Top + (position.Height / 2);//top
            double width = position.Width;
            double height = position.Height;
            string placePoint = "center";
            double rotation = tempAnim.Rotation;
            AfterEffectParameters efectParameters = tempAnim.GetAfterEffectParamsValue;
            double totalAngle = efectParameters.Amount;

            if (endFrame == 0)
                endFrame = 20;

            spinnerMML(layer, startFrame, endFrame, left, top, width, height, placePoint, rotation, totalAngle, "spin", false, ref annimatedFrames, soundPath, extraTags);
        }


        /// <summary>
        /// Method to create the MMl for  fade effect
        /// </summary>
        /// <param name="tempAnim">AnimationProperties object</param>
        /// <param name="layer">Layer number</param>
        /// <param name="startFrame">StartFrame</param>
        /// <param name="endFrame">EndFrame</param>
        /// <param name="annimatedFrames">animated Frame Hashtable</param>
        /// <param name="extraTags">ExtraTags Object</param>
        private static void CreateMMLForFadeEffect(AnimationProperties tempAnim, int layer, int startFrame, int endFrame, ref Hashtable annimatedFrames,ExtraTags extraTags)
        {
            AfterEffect afterEffectObject = tempAnim.afterEffectObject;
            string soundPath = "";
            if (afterEffectObject.soundEffectName.Length > 0)
                soundPath = afterEffectObject.soundEffectName.ToString();
            PositionObjects position = tempAnim.positionForModifiedClip;
            double rotation = tempAnim.Rotation;
            double left = position.left + position.width / 2;
            double top = position.top + position.height / 2;
            double width = position.width;
            double height = position.height;
            string placePoint = "center";

            if (endFrame == 0)
                endFrame = 10;

            if (tempAnim.IsExit)
                fadeMML(layer, startFrame, endFrame, left, top, width, height, placePoint, rotation, true, ref annimatedFrames, soundPath, extraTags);
            else
                fadeMML(layer, startFrame, endFrame, left, top, width, height, placePoint, rotation, false, ref annimatedFrames, soundPath, extraTags);
        }


     
        #endregion
    }
}
#endif
