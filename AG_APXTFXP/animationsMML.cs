/*
 * Generates and rewrites MML markup strings for slide animations, mostly by regular-expression
 * replacement on attributes such as alpha, color, size and font face. Static state, including the
 * clip name prefix, slide size and exception holder, is set through write-only properties and
 * shared by every caller. afterEffectMML reads clipName to build the keys it looks up in the
 * caller's clip table, so ClipName must be set before it runs. GetMotionPathPoints turns a
 * colon-separated motion path into scaled "x,y" strings and parses numbers with the thread's
 * current culture, which the constructor sets to invariant.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using WelteVan.APException;
using System.Threading;
using System.Drawing.Text;
using System.Drawing.Printing;

namespace WelteVan.CM.Rebuild.Flash
{
    [
    CLSCompliant(true)]
    internal partial class animationsMML
    {
        static internal int MaskId = 0;
        static internal double slideWidth = 0;
        static internal double slideHeight = 0;
        static internal System.Collections.ArrayList effectClipMML = null;
        static internal RensaLioException cmExcep = null;
        /// <summary>
        /// Prefix placed before "Clip_&lt;layer&gt;" when afterEffectMML builds clipInfo keys and
        /// Place ids.
        /// </summary>
        static internal string clipName;
        /// <summary>
        /// These properties are write-only, and the values live in static fields, so they are
        /// shared by every instance and thread.
        /// </summary>
        static internal string ClipName
        {
            set
            {
                clipName = value;
            }
        }
        static internal RensaLioException CmExcep
        {
            set
            {
                cmExcep = value;
            }
        }
        static internal double SlideWidth
        {
            set
            {
                slideWidth = value;
            }
        }

        static internal double SlideHeight
        {
            set
            {
                slideHeight = value;
            }
        }

        #region constructor
        public animationsMML()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("");
        }
        #endregion

        #region Regular expression for setValue

        /// <summary>
        /// matchText is compiled as a regular-expression pattern, not literal text, and every match
        /// is replaced, so changeText may use substitutions such as $1.
        /// </summary>
        private static string regexForSetValue(string originalString, string changeText, string matchText)
        {
            Regex r = null;
            r = new Regex(matchText);
            return r.Replace(originalString, changeText);
        }

        #endregion

        #region GetMotionPathPoints

        /// <summary>
        /// Returns null if any step throws, for example a token with no number before its comma, or
        /// an "m" token with no token after it.
        /// </summary>
        static string[] GetMotionPathPoints(string motionPathString, int totalFrames, double originalPointX, double originalPointY)
        {

            char[] pointSeperator = { ':' };
            try
            {
                // First pass: counts every ';'- or '='-separated token longer than two characters,
                // to size the point array.
                string[] pathParts = motionPathString.Split(pointSeperator);
                int motionPointCount = 0;
                for (int i = 0; i < pathParts.Length; i++)
                {

                    char[] seperator = { ';', '=' };
                    foreach (string pathUnitString in pathParts[i].Split(seperator))
                    {
                        if (pathUnitString.Trim().Length > 2)
                            motionPointCount++;
                    }
                }
                // Rows are sized by the first-pass count, but the loop below fills at most one row
                // per colon part. Every row is emitted, including any left at 0,0.
                double[,] keyPointValues = new double[motionPointCount, 2];
                motionPointCount = 0;
                double drawingXPoint = 0;
                bool checkXPoints = false;
                for (int i = 0; i < pathParts.Length; i++)
                {
                    char[] seperator = { ';', '=' };
                    string[] tempArray = pathParts[i].Split(seperator);
                    for (int j = 0; j < tempArray.Length; j++)
                    {
                        // For an "m" token, the y text after the comma of the next token is
                        // checked, or of the token after that if the next one is too short. A y of
                        // exactly "0" switches to unscaled y for this part and all later ones,
                        // because checkXPoints is never reset.
                        if (tempArray[j].Trim().ToLower() == "m")
                        {
                            string tempPara = "";

                            if ((tempArray[j + 1].Trim()).Length > 2)
                            {
                                tempPara = tempArray[j + 1].Trim().Substring(0, tempArray[j + 1].Trim().IndexOf(",") + 1);
                                if (tempPara == "0")
                                    checkXPoints = true;
                                tempPara = tempArray[j + 1].Trim().Substring(tempArray[j + 1].Trim().IndexOf(",") + 1);

                            }
                            else
                            {

                                if ((tempArray[j + 2].Trim()).Length > 2)
                                {

                                    tempPara = tempArray[j + 2].Trim().Substring(tempArray[j + 2].Trim().IndexOf(",") + 1);

                                }

                            }
                            if (tempPara == "0")
                                checkXPoints = true;
                        }
                        // Worked example: the part "m;0.5,0.25" in a one-part path gives x =
                        // 0.5*72 = 36 and y = 0.25*10*72 = 180, so the output is "36,180".
                        if ((tempArray[j].Trim()).Length > 2)
                        {

                            // X is scaled by 72 and rounded to two decimals in every case.
                            keyPointValues[motionPointCount, 0] = Math.Round((Convert.ToDouble(tempArray[j].Trim().Substring(0, tempArray[j].Trim().IndexOf(","))) * 72), 2);

                            if (checkXPoints)
                                keyPointValues[motionPointCount, 1] = Math.Round((Convert.ToDouble(tempArray[j].Trim().Substring(tempArray[j].Trim().IndexOf(",") + 1)) * 72), 2);
                            else
                                if (pathParts.Length > 2)
                                    if (i == pathParts.Length - 1)
                                    {
                                        // In a path with three or more parts, the last part's y is
                                        // scaled by 720.
                                        keyPointValues[motionPointCount, 1] = Math.Round((Convert.ToDouble(tempArray[j].Trim().Substring(tempArray[j].Trim().IndexOf(",") + 1)) * 72 * 10), 2);
                                        // Whenever this y differs from the value recorded from
                                        // part 0, it is replaced by that value, so the last point
                                        // takes the first part's y.
                                        if (drawingXPoint != double.Parse(keyPointValues[motionPointCount, 1].ToString()))
                                            keyPointValues[motionPointCount, 1] = drawingXPoint;

                                    }
                                    else
                                    {

                                        // Parts other than the last scale y by 10*72 = 720. Part 0
                                        // records its y in drawingXPoint for use by the last part.
                                        keyPointValues[motionPointCount, 1] = Math.Round((Convert.ToDouble(tempArray[j].Trim().Substring(tempArray[j].Trim().IndexOf(",") + 1)) * 10 * 72), 2);
                                        if (i == 0)
                                            drawingXPoint = keyPointValues[motionPointCount, 1];

                                    }
                                else
                                    keyPointValues[motionPointCount, 1] = Math.Round((Convert.ToDouble(tempArray[j].Trim().Substring(tempArray[j].Trim().IndexOf(",") + 1)) * 10 * 72), 2);
                            motionPointCount++;

                            // Only the first token longer than two characters in each part becomes
                            // a point.
                            break;
                        }
                    }
                }
                // keyPointValues.Length counts both columns, so half of it is the row count.
                string[] keyPointsValue = new string[keyPointValues.Length / 2];
                for (int i = 0; i < keyPointValues.Length / 2; i++)
                {
                    keyPointsValue[i] = keyPointValues[i, 0] + "," + keyPointValues[i, 1];
                }
                return keyPointsValue;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region regexForValue

        /// <summary>
        /// Collects distinct matches in order of first occurrence. Any type other than size,
        /// sizevalue or color leaves r null, and the Matches call throws.
        /// </summary>
        internal static ArrayList regexForValue(string originalString, string type)
        {

            string originalText = originalString;
            Regex r = null;
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            switch (type.ToLower().Trim())
            {
                case "size":
                    r = new Regex("(size=')(([0-9])*)(')");
                    break;
                case "sizevalue":
                    // The digit run may be empty, so this pattern also matches the empty string at
                    // positions with no digits, and the list can contain "".
                    r = new Regex("(([0-9])*)");
                    break;
                case "color":
                    r = new Regex("(color='#)(([0-9]||[a-z]||[A-Z])*)(')");
                    break;
            }
            foreach (Match m in r.Matches(originalText))
            {
                // Contains keeps duplicates out, so two size='12' attributes give one entry.
                if ((!al.Contains(m.Value.ToString())))
                    al.Add(m.Value.ToString());
            }
            return al;

        }

        #endregion

        #region regexForEmphasis

        /// <summary>
        /// Replaces every match of the pattern chosen by type with changeText, and an unknown type
        /// leaves r null so Replace throws. "fonttag" and "fontbold" share one pattern, so only the
        /// caller's changeText tells them apart.
        /// </summary>
        internal static string regexForEmphasis(string originalString, string changeText, string type)
        {
            Regex r = null;
            switch (type.ToLower().Trim())
            {

                case "font":
                    r = new Regex("(face=')(([A-Z]||[a-z]||[ ])*)(')");
                    break;
                case "size":
                    r = new Regex("(size=')(([0-9])*)(')");
                    break;
                case "color":
                    r = new Regex("(color='#)(([0-9]||[a-z]||[A-Z])*)(')");
                    break;
                case "fonttag":
                    r = new Regex("<font");
                    break;
                case "fontbold":
                    r = new Regex("<font");
                    break;
                case "alpha":
                    r = new Regex("(alpha=\")(([0-9])*)(\")");
                    break;
                case "mc":
                    r = new Regex("</MovieClip>");
                    break;
                case "mcid":
                    r = new Regex("(id=\"Clip_)([0-9]*)(\")");
                    break;
                case "text":
                    r = new Regex("<Text");
                    break;
                case "image":
                    r = new Regex("<Image");
                    break;

            }
            return r.Replace(originalString, changeText);
        }
        #endregion

        #region afterEffectMML
        /// <summary>
        /// Builds the MML for a clip's state after its effect. A hidden clip gets a Remove plus a
        /// Place at alpha 0. Otherwise the stored clip markup is copied, its alpha set to 100, and
        /// its color or image filter changed by content type. Returns an empty builder when
        /// clipInfo has no entry for the key.
        /// </summary>
        internal static StringBuilder afterEffectMML(AnimationProperties animationInfo, System.Collections.Hashtable clipInfo, int layer, bool isChangeColor, bool isHide)
        {
            StringBuilder strTempClip = new StringBuilder();
            if (isHide)
            {
                // The Place puts the same clipName+"Clip_"+layer id back at the same depth with
                // alpha 0.
                strTempClip.Append("<Remove depth=\"" + layer + "\" /><Place id=\"" + clipName + "Clip_" + layer + "\" alpha=\"0\" depth=\"" + layer + "\" />");
            }
            else
            {
                string res = "";
                AfterEffectParameters param = animationInfo.GetAfterEffectParamsValue;
                PositionObjects po = animationInfo.PositionForClip;;
                // The lookup key includes the clipName prefix, so the static ClipName must match
                // the prefix used when the table was filled.
                if (clipInfo[clipName + "Clip_" + layer] != null)
                {
                    strTempClip.Append(clipInfo[clipName + "Clip_" + layer]);
                    #region Shapes
                    // IndexOf > 0 requires each tag to appear after the first character. Markup
                    // holding both an image tag and a text tag takes this branch.
                    if ((strTempClip.ToString().IndexOf("<Image") > 0) && (strTempClip.ToString().IndexOf("<Text") > 0))
                    {
                        // This entry uses the key "Clip_"+layer, without the clipName prefix.
                        // Removing it before the Add below under the same key keeps Hashtable.Add
                        // from throwing on a duplicate key.
                        clipInfo.Remove("Clip_" + layer);
                        // The alpha pattern matches the double-quoted form alpha="n", and the
                        // replacement writes it with single quotes as alpha='100'.
                        res = regexForEmphasis(strTempClip.ToString(), "alpha='100'", "alpha");
                        strTempClip.Remove(0, strTempClip.Length);
                        strTempClip.Append(res);
                        res = "";
                        // dimcolor takes priority over afterColor. Either one is turned into hex
                        // by ExtraFunctions.GetHexaDecimal.
                        if (param.dimcolor.Length > 0)
                            res = regexForEmphasis(strTempClip.ToString(), "color='#" + ExtraFunctions.GetHexaDecimal(param.dimcolor) + "'", "color");
                        else
                            res = regexForEmphasis(strTempClip.ToString(), "color='#" + ExtraFunctions.GetHexaDecimal(param.afterColor) + "'", "color");
                        strTempClip.Remove(0, strTempClip.Length);
                        // The Remove tag is written before the rewritten clip, so the result first
                        // clears this depth and then re-adds the clip.
                        strTempClip.Append("<Remove depth=\"" + layer + "\" />");
                        strTempClip.Append(res);
                        // Only this branch writes its result back into clipInfo. The image and
                        // text branches return theirs without storing it.
                        clipInfo.Add("Clip_" + layer, strTempClip.ToString());
                    }
                    #endregion
                    #region Graph
                    else if ((strTempClip.ToString().IndexOf("<Image") > 0))
                    {
                        // An offset of 6 from the start of ".png" lands two characters past the
                        // extension. For example, in src="a.png" alpha=, the grayscale attribute
                        // goes right after the closing quote and space.
                        strTempClip.Insert(strTempClip.ToString().IndexOf(".png") + 6, "fx=\"grayscale\" ");
                        res = regexForEmphasis(strTempClip.ToString(), "alpha='100'", "alpha");
                        strTempClip.Remove(0, strTempClip.Length);
                        strTempClip.Append("<Remove depth=\"" + layer + "\" />");
                        strTempClip.Append(res);
                    }
                    #endregion
                    #region Text
                    else
                    {
                        res = regexForEmphasis(strTempClip.ToString(), "alpha='100'", "alpha");
                        strTempClip.Remove(0, strTempClip.Length);
                        strTempClip.Append(res);
                        res = "";
                        // With no after color, the text color defaults to #0000FF.
                        if (param.afterColor.Length > 0)
                            res = regexForEmphasis(strTempClip.ToString(), "color='#" + ExtraFunctions.GetHexaDecimal(param.AfterColor) + "'", "color");
                        else
                            res = regexForEmphasis(strTempClip.ToString(), "color='#0000FF'", "color");
                        strTempClip.Remove(0, strTempClip.Length);
                        strTempClip.Append("<Remove depth=\"" + layer + "\" />");
                        strTempClip.Append(res);
                    }
                    #endregion
                }

            }
            // Every non-hidden branch returns markup that starts with the Remove tag for this
            // depth.
            return strTempClip;
        }
        #endregion




    }
}
