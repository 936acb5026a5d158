/*
 * Builds markup fragments as StringBuilder strings for text backgrounds, bullets, text characters,
 * images and tables, using Image, video, Text, TextField and Button elements whose positions are
 * offsets from a reference point the caller supplies. createTextField drives the text path. It
 * emits the text box's own bullet through createBullet, then walks the characters, adding a bullet
 * before a character when the box uses per-character layout. Hyperlinked characters are wrapped in
 * a Button with a hover label and a Release script built with EscapeScriptString.
 * BulletVerticalPos and positionAdjustment compute a vertical offset from a bullet code, a size
 * ratio and a line height. Every builder reports failures through the shared cmExcep, which must
 * be assigned via CMExcep first, and the static classCount numbers the Text instances across all
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;


namespace WelteVan.CM.Rebuild.Flash
{
    /// <summary>
    /// Keeps no per-call state besides the exception object set through CMExcep. The constructor
    /// changes the culture of the calling thread, and the few number conversions here that pass no
    /// culture depend on that setting.
    /// </summary>
    [CLSCompliant(true)]
    class createObjectsMML : IDisposable, System.Collections.IEnumerable
    {
        /// <summary>
        /// RensaLio Exception handling
        /// </summary>
        internal WelteVan.APException.RensaLioException cmExcep;

        /// <summary>
        /// RensaLio Exception handling
        /// </summary>
        internal WelteVan.APException.RensaLioException CMExcep
        {
            // Write-only. The catch handlers in every builder below write to this object and then
            // throw it, so it has to be assigned before any builder can fail; otherwise the
            // handler itself dereferences null.
            set
            {
                cmExcep = value;
            }
        }

        /// <summary>
        /// Static, so the count is shared by all instances. createTextField raises it once per
        /// character and uses it in the txtText_ instance names, and the ClassCount setter lets
        /// callers reset or seed that numbering.
        /// </summary>
        private static int classCount;
        internal static int ClassCount
        {
            get { return classCount; }
            set { classCount = value; }
        }

        /// <summary>
        /// Chooses an alignment mode from the bullet's character code and returns the vertical
        /// offset that positionAdjustment computes for that mode. Codes 111, 167, 8226 and any
        /// unlisted code use center; 216 and 118 use top; 0 uses image; 112 and 113 use marginal,
        /// which positionAdjustment handles in its final else branch. Example: code 216 with size
        /// ratio 0.5 and line height 20 selects top and returns 5 + 5 * 0.5 = 7.5.
        /// </summary>
        internal double BulletVerticalPos(int bulletChar, double percentageSize, double lineHeight)
        {
            double adjustment = 0;

            switch (bulletChar)
            {
                //Number 111
                case 111:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "center");
                    break;
                //Number 216
                case 216:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "top");
                    break;
                //Number 0
                case 0:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "image");
                    break;
                //bullet character
                case 8226:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "center");
                    break;
                //Number 112
                case 112:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "marginal");
                    break;
                //Number 118
                case 118:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "top");
                    break;
                //Number 167
                case 167:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "center");
                    break;
                //Number 113
                case 113:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "marginal");
                    break;
                // Unlisted codes fall back to the same center mode as the plain bullet character.
                default:
                    adjustment = positionAdjustment(percentageSize, lineHeight, "center");
                    break;
            }
            return adjustment;
        }

        /// <summary>
        /// Returns a vertical offset from the line height and the size ratio, with three regimes
        /// per mode: ratio below 1, exactly 1, and above 1. The mode string is lower-cased and
        /// trimmed before comparison. Any value other than center, top or image, marginal included,
        /// takes the last branch. The ratio == 1 test is an exact floating-point comparison, so a
        /// ratio such as 0.9999999 uses the below-1 formula.
        /// </summary>
        private double positionAdjustment(double percentageSize, double heightLine, string positionStr)
        {
            double position = 0;
            // Center with line height 20: ratio 0.5 gives 5 + 5 * 0.5 = 7.5, ratio 1 gives -2.5,
            // and ratio 1.2 gives -(5 - 20 * -0.2) = -9.
            if (positionStr.ToLower().Trim() == "center")
            {
                if (percentageSize < 1)
                    position = (heightLine / 4) + (((heightLine / 4) * percentageSize));
                else if (percentageSize == 1)
                    position = -(heightLine / 8);
                else
                    position = -((heightLine / 4) - (heightLine * (1 - percentageSize)));
            }
            else if (positionStr.ToLower().Trim() == "top")
            {
                // Top with line height 20: ratio 0.5 gives 5 + 5 * 0.5 = 7.5, ratio 1 gives -5 + 2
                // = -3, and ratio 1.2 gives 20 * 0.2 = 4. Top is the one mode whose above-1 result
                // is positive.
                if (percentageSize < 1)
                    position = (heightLine / 4) + ((heightLine / 4) * ((1 - percentageSize)));
                else if (percentageSize == 1)
                    position = -(heightLine / 4) + 2;
                else
                    position = (heightLine) * (percentageSize - 1);
            }
            else if (positionStr.ToLower().Trim() == "image")
            {
                // Image with line height 20: ratio 0.5 gives 5 + (10 - 5) * 0.5 = 7.5, ratio 1
                // gives 5, and ratio 1.2 gives -(2.5 - 20 * -0.2) = -6.5.
                if (percentageSize < 1)
                    position = (heightLine / 4) + ((((heightLine / 2)) - (heightLine / 4)) * (percentageSize));
                else if (percentageSize == 1)
                    position = heightLine / 4;
                else
                    position = -((heightLine / 8) - (heightLine * (1 - percentageSize)));
            }
            else
            {
                // Marginal or any unrecognised mode, line height 20: ratio 0.5 gives 5 + 5 * 0.5 =
                // 7.5, ratio 1 gives -3, and ratio 1.2 gives -6.5, because the above-1 formula is
                // the same as for image.
                if (percentageSize < 1)
                    position = (heightLine / 4) + ((heightLine / 4) * ((percentageSize)));
                else if (percentageSize == 1)
                    position = -(heightLine / 4) + 2;
                else
                    position = -((heightLine / 8) - (heightLine * (1 - percentageSize)));
            }

            return position;
        }

        /// <summary>
        /// Escapes text for use inside a double-quoted script string literal, as in the getUrl
        /// calls below. Backslash and both quote characters get backslash escapes. CR and LF become
        /// \r and \n so the literal stays on one line. &lt;, &gt; and &amp; become hex escapes, so
        /// none of them appears raw inside the Script element. Example: a"b&lt;c becomes a\"b\x3Cc.
        /// A null value throws at value.Length, and the calling builder's handler catches it.
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            // The input length is only a starting capacity; escapes can only make the output
            // longer.
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\\\"); break;
                    case '"': escaped.Append("\\\""); break;
                    // Single quotes are escaped as well, so the result also works inside a
                    // single-quoted literal.
                    case '\'': escaped.Append("\\'"); break;
                    case '\r': escaped.Append("\\r"); break;
                    case '\n': escaped.Append("\\n"); break;
                    case '<': escaped.Append("\\x3C"); break;
                    case '>': escaped.Append("\\x3E"); break;
                    case '&': escaped.Append("\\x26"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Emits one self-closing Image element for a text box background that was rendered to an
        /// image file. The position is the clip box offset from the reference point: left 120 and
        /// top 80 with reference (100, 50) give pos 20,30. All numbers use invariant formatting.
        /// </summary>
        internal StringBuilder createTextBackGround(TextBackGround tempBkGd, double referenceX, double referenceY, int imageQty, ExtraTags extraTags)
        {
            StringBuilder sb = new StringBuilder();
            PositionObjects p = tempBkGd.PosClip;
            try
            {
                sb.Append("\r\n<Image pos=\"" + Convert.ToString(p.left - referenceX, CultureInfo.InvariantCulture) + "," + Convert.ToString(p.top - referenceY, CultureInfo.InvariantCulture) + "\" ");
                sb.Append(" encodingQuality=\"" + imageQty + "\" ");
                // Size is written only when both dimensions are non-zero; otherwise the element
                // has no size attribute.
                if (p.width != 0 && p.height != 0)
                    sb.Append("size=\"" + Convert.ToString(p.width, CultureInfo.InvariantCulture) + "," + Convert.ToString(p.height, CultureInfo.InvariantCulture) + "\" ");
                sb.Append("src=\"" + tempBkGd.TextBackGroundAsImagePath + "\" />");
            }
            catch (NullReferenceException nullRef)
            {
                // Null references differ from other errors only in their log tag. Both handlers
                // fill cmExcep with the message and the full description, mark it MIDDLE, log it
                // and throw cmExcep instead of the original exception, so callers always receive
                // the shared exception object.
                cmExcep.CustomisedMessage = nullRef.Message;
                cmExcep.Description = nullRef.ToString() + "\r\n" + (nullRef.InnerException != null ? nullRef.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_68");
                
                throw cmExcep;
            }
            catch (Exception ex)
            {
                // Any other failure is logged under its own tag and rethrown as the same shared
                // cmExcep.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_76");

                throw cmExcep;
            }
            return sb;
        }

        /// <summary>
        /// Builds the markup for one bullet: a video element when the bullet has an image path, a
        /// Text element otherwise. With NewCode set, the bullet data, left edge and alignment come
        /// from the character passed in. Without it they come from the text box and characterInfo
        /// is not read, which is how createTextField can pass null for the box-level bullet. The
        /// branches leave a Text element open; the shared block after them finishes it.
        /// </summary>
        internal StringBuilder createBullet(TextBox tempText, CharacterInfo characterInfo, double textWidth, double referencePointX, double referencePointY, int imageQty, ExtraTags extraTags)
        {
            StringBuilder sbBullet = new StringBuilder();
            double leftChar = 0;
            BulletInfo bulletInfo = null;
            PositionObjects clipCharacter = null;
            PositionObjects bulletPosition = null;

            try
            {
                // Per-character layout: the bullet details and the left edge come from
                // characterInfo, while the clip box is still the text box position.
                if (tempText.NewCode)
                {
                    bulletInfo = characterInfo.BulletDetails;
                    bulletPosition = bulletInfo.bulletPosition;
                    leftChar = characterInfo.leftChar;
                    clipCharacter = tempText.textPosition;

                    // A reference point of exactly (0, 0) places the bullet relative to the clip
                    // box itself: x is the negated bullet left and y is the clip height. For
                    // example, bullet left 15 and clip height 40 give pos -15,40.
                    if (referencePointX == 0 && referencePointY == 0)
                    {
                        if (bulletInfo.bulletImagePath.Length > 0)
                            sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(-1 * bulletPosition.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(clipCharacter.height, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                        else
                            //creating the textfield object to display the text and test whether it actually get device font or not.
                            sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(-1 * bulletPosition.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(clipCharacter.height, CultureInfo.InvariantCulture) + "\"");
                    }
                    else if (bulletInfo.bulletActualStart - bulletPosition.left == 0)
                    {
                        // Taken when the bullet's actual start equals its laid-out left, so the
                        // difference term in the center formula is zero.
                        if (bulletInfo.bulletImagePath.Length > 0)
                        {
                            // Centered text uses x = leftChar - 0 - refX - 24, so leftChar 150 and
                            // reference x 100 give 26. Other alignments use leftChar - (clip left
                            // - bulletPosition.Left) - refX - 12, for example 150 - (140 - 130) -
                            // 100 - 12 = 28.
                            if (characterInfo.textAlign.ToLower() == "center")
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(leftChar - (bulletInfo.bulletActualStart - bulletPosition.left) - referencePointX - 24, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                            else
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(leftChar - (clipCharacter.left - bulletPosition.Left) - referencePointX - 12, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                        }
                        else
                        {
                            if (characterInfo.textAlign.ToLower() == "center")
                                //creating the textfield object to display the text and test whether it actually get device font or not.
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(leftChar - (bulletInfo.bulletActualStart - bulletPosition.left) - referencePointX - 24, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\"");
                            else
                                //creating the textfield object to display the text and test whether it actually get device font or not.
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(leftChar - (clipCharacter.left - bulletPosition.Left) - referencePointX - 12, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\"");
                        }
                    }
                    else
                    {
                        // Taken when the actual start differs from the laid-out left.
                        if (bulletInfo.bulletImagePath.Length > 0)
                        {
                            // For center or right alignment, x is the actual start minus the
                            // reference minus 24. y lines up the bullet's bottom with the
                            // character's: topChar - refY + (character height - bullet height),
                            // for example 200 - 150 + (20 - 12) = 58. Left or any other alignment
                            // uses the bullet's own position offset from the reference.
                            if (characterInfo.textAlign.ToLower() == "center" || characterInfo.textAlign.ToLower() == "right")
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(bulletInfo.bulletActualStart - referencePointX - 24, CultureInfo.InvariantCulture) + "," + Convert.ToString(characterInfo.topChar - referencePointY + (characterInfo.height - bulletPosition.height), CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                            else
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(bulletPosition.left - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                        }
                        else
                        {
                            // Same positions as the video branch above. In the final else the
                            // coordinates are concatenated directly, so they are formatted with
                            // the thread culture rather than the invariant one.
                            if (characterInfo.textAlign.ToLower() == "center" || characterInfo.textAlign.ToLower() == "right")
                                //creating the textfield object to display the text and test whether it actually get device font or not.
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(bulletInfo.bulletActualStart - referencePointX - 24, CultureInfo.InvariantCulture) + "," + Convert.ToString(characterInfo.topChar - referencePointY + (characterInfo.height - bulletPosition.height), CultureInfo.InvariantCulture) + "\"");
                            else
                                //creating the textfield object to display the text and test whether it actually get device font or not.
                                sbBullet.Append("\r\n<Text pos=\"" + (bulletPosition.left - referencePointX) + "," + (bulletPosition.top - referencePointY) + "\"");

                        }
                    }
                }
                else
                {
                    // Box-level layout: the bullet comes from the text box, and the left edge is
                    // taken from the first character only.
                    bulletInfo = tempText.BulletDetails;
                    bulletPosition = bulletInfo.bulletPosition;
                    // If the text box has no character list, or the list is empty, leftChar stays
                    // 0 and the offset formulas below start from 0.
                    if (tempText.CharactersInfo != null)
                    {
                        // The loop exits after its first element; it only reads the first
                        // character's left edge.
                        foreach (CharacterInfo tempCharInfo in tempText.CharactersInfo)
                        {
                            leftChar = tempCharInfo.leftChar;
                            break;
                        }

                    }

                    clipCharacter = tempText.textPosition;

                    // Same (0, 0) rule as in the per-character path.
                    if (referencePointX == 0 && referencePointY == 0)
                    {
                        if (bulletInfo.bulletImagePath.Length > 0)
                            sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(-1 * bulletPosition.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(clipCharacter.height, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                        else
                            //creating the textfield object to display the text and test whether it actually get device font or not.
                            sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(-1 * bulletPosition.left, CultureInfo.InvariantCulture) + "," + Convert.ToString(clipCharacter.height, CultureInfo.InvariantCulture) + "\"");
                    }
                    else if (bulletInfo.bulletActualStart - bulletPosition.left == 0)
                    {
                        // Alignment is read from the text box here. Text bullets are moved up 3
                        // units in both alignment cases, and the non-centered video form is moved
                        // down 2.
                        if (tempText.textAlign.ToLower() == "center")
                        {
                            if (bulletInfo.bulletImagePath.Length > 0)
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(leftChar - (bulletInfo.bulletActualStart - bulletPosition.left) - referencePointX - 24, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                            else
                                //creating the textfield object to display the text and test whether it actually get device font or not.
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(leftChar - (bulletInfo.bulletActualStart - bulletPosition.left) - referencePointX - 24, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY - 3, CultureInfo.InvariantCulture) + "\"");

                        }
                        else
                        {
                            if (bulletInfo.bulletImagePath.Length > 0)
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(leftChar - (clipCharacter.left - bulletPosition.Left) - referencePointX - 12, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY + 2, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                            else
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(leftChar - (clipCharacter.left - bulletPosition.Left) - referencePointX - 12, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY - 3, CultureInfo.InvariantCulture) + "\"");
                        }

                    }
                    else
                    {
                        // For center or right, x = leftChar - (actual start - laid-out left) -
                        // refX, without the fixed 24 used in the per-character path. For example,
                        // leftChar 150, actual start 110, left 100 and reference x 100 give 40.
                        // The y values here are converted without an explicit culture.
                        if (tempText.textAlign.ToLower() == "center" || tempText.textAlign.ToLower() == "right")
                        {
                            if (bulletInfo.bulletImagePath.Length > 0)
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(leftChar - (bulletInfo.bulletActualStart - bulletPosition.left) - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                            else
                                //creating the textfield object to display the text and test whether it actually get device font or not.
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(leftChar - (bulletInfo.bulletActualStart - bulletPosition.left) - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY - 3) + "\"");

                        }
                        else
                        {
                            // Left or any other alignment places the bullet at its own position
                            // offset from the reference; the Text form is raised by 1.5.
                            if (bulletInfo.bulletImagePath.Length > 0)
                                sbBullet.Append("\r\n<video pos=\"" + Convert.ToString(bulletPosition.left - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + bulletInfo.bulletImagePath + "\" />");
                            else
                                sbBullet.Append("\r\n<Text pos=\"" + Convert.ToString(bulletPosition.left - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(bulletPosition.top - referencePointY - 1.5, CultureInfo.InvariantCulture) + "\"");
                        }
                    }

                }

                // Shared tail for Text bullets. Video bullets are already self-closed, so only an
                // empty image path gets the size and align attributes, the closing > of the start
                // tag, and the bullet content.
                if (bulletInfo.bulletImagePath.Length == 0)
                {
                    sbBullet.Append(" size=\"" + Convert.ToString(bulletInfo.bulletSize, CultureInfo.InvariantCulture) + "\" ");
                    sbBullet.Append(" align=\"left\" ");
                    sbBullet.Append(" >\r\n");
                    // Writes the optional HTML opener, then the prefix, the number or character,
                    // and the suffix. The closing font tag at the end is written under the same
                    // condition as this opener.
                    if (bulletInfo.bulletHTMLText.Length > 0)
                        sbBullet.Append(bulletInfo.BulletHTMLText);

                    if (bulletInfo.bulletHTMLPrefix.Length > 0)
                        sbBullet.Append(bulletInfo.bulletHTMLPrefix);

                    // Any bulletNumber other than the literal none, compared case-sensitively, is
                    // written as the bullet. Only none falls back to the character code converted
                    // with Convert.ToChar.
                    if (String.Compare(bulletInfo.bulletNumber, "none", false) != 0)
                    {
                        sbBullet.Append(bulletInfo.BulletNumber);
                    }
                    else
                    {
                        sbBullet.Append(Convert.ToChar(bulletInfo.BulletChar));
                    }

                    if (bulletInfo.bulletHTMLsufix.Length > 0)
                        sbBullet.Append(bulletInfo.bulletHTMLsufix);
                    if (bulletInfo.bulletHTMLText.Length > 0)
                        sbBullet.Append("\r\n</font>");
                    // Closes the Text element opened in one of the position branches above.
                    sbBullet.Append("\r\n</Text>");
                }
            }
            catch (NullReferenceException nullRef)
            {
                // Same logging and rethrow pattern as createTextBackGround, with this method's own
                // log tags.
                cmExcep.CustomisedMessage = nullRef.Message;
                cmExcep.Description = nullRef.ToString() + "\r\n" + (nullRef.InnerException != null ? nullRef.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_165");
                throw cmExcep;
            }
            catch (Exception ex)
            {
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_173");
                throw cmExcep;
            }
            return sbBullet;
        }

        /// <summary>
        /// Emits the markup for a whole text box: its box-level bullet if it has one, then one Text
        /// element per character. A hyperlinked character instead gets a Button wrapping that Text,
        /// plus a hover label and a Release script. Positions are the character boxes offset from
        /// the reference point. widthText, imageQty and extraTags are only passed on to
        /// createBullet.
        /// </summary>
        internal StringBuilder createTextField(TextBox tempText, double widthText, double referencePointX, double referencePointY, int imageQty, ExtraTags extraTags)
        {
            StringBuilder sbText = new StringBuilder();
            try
            {
                // The box-level bullet is emitted before any character, and createBullet receives
                // null for the character.
                if ((tempText.HasBullet))
                {
                    sbText.Append(createBullet(tempText, null, widthText, referencePointX, referencePointY, imageQty, extraTags));
                }

                //TextField object creation
                if (tempText.CharactersInfo != null)
                {
                    double transparency=0;
                    // The loop is skipped when CharactersInfo is null, so a box without characters
                    // yields at most its bullet.
                    foreach (CharacterInfo characterInfo in tempText.CharactersInfo)
                    {
                        
                        //count increse in each character
                        classCount++;
                        // classCount has already been raised for this character, hidden ones
                        // included, so starting from a count of 0 the first character is named
                        // txtText_1. In per-character layout, a character flagged HasBullet gets
                        // its bullet emitted just before its own text.
                        if (tempText.newCode == true)
                        {
                            //creating bullet for each character from here it should not use tempText.textPos, it should use
                            //the leftchar, topchar, width, height
                            //Bullet only when new line is there
                            if (characterInfo.HasBullet)
                            {
                                sbText.Append(createBullet(tempText, characterInfo, widthText, referencePointX, referencePointY, imageQty, extraTags));
                            }
                        }

                        // Hidden characters get alpha 0.1 and visible ones 100; the same value is
                        // written on the Button and on its inner Text.
                        transparency = 0;
                        if (characterInfo.isHide == true)
                            transparency = 0.1;
                        else
                            transparency = 100;


                        // A non-empty hyperlink turns the character into a Button at the
                        // character's offset position, and the inner Text is then positioned
                        // relative to that button.
                        if (characterInfo.hyperLink.Length > 0)
                        {
                            sbText.Append("<Button pos=\"" + Convert.ToString(characterInfo.leftChar - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(characterInfo.topChar - referencePointY, CultureInfo.InvariantCulture) + "\" alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\" >\r\n");

                            // This one state covers up, hit, down and over and holds the character
                            // text; a separate over state below adds the link label.
                            sbText.Append("<State type=\"up,hit,down,over\">\r\n");

                            //Text : once click going to goto link, instance: button object one
                            if (String.Compare(tempText.textAlign.ToLower(), "left", false) == 0)
                                if (characterInfo.rotation != 0)
                                {
                                    // A rotated character is placed by its center, half its width
                                    // and height inside the button, with placepoint set to center.
                                    // An unrotated one sits at 0,0.
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "placepoint=\"center\" angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((characterInfo.width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((characterInfo.height / 2), CultureInfo.InvariantCulture) + "\" alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");
                                }
                                else
                                {
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + 0 + "," + 0 + "\" alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");
                                }
                            else
                                if (characterInfo.rotation != 0)
                                {
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "placepoint=\"center\" angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((characterInfo.width / 2), CultureInfo.InvariantCulture) + "," + Convert.ToString((characterInfo.height / 2), CultureInfo.InvariantCulture) + "\" alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");
                                }
                                else
                                {
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + 0 + "," + 0 + "\" alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");
                                }

                            // The width is the character box width plus 1000.
                            sbText.Append(" width=\"" + Convert.ToString(characterInfo.width + 1000, CultureInfo.InvariantCulture) + "\"");
                            sbText.Append(" >\r\n");
                            sbText.Append("<p align=\"left\" >");
                            // Hidden characters write the literal 1 in place of their text. The
                            // suffix is appended only when the prefix is non-empty.
                            if (characterInfo.isHide == false)
                            {
                                if (characterInfo.prefixHtml.Length > 0)
                                    sbText.Append(characterInfo.prefixHtml);
                                sbText.Append(characterInfo.Text);
                                if (characterInfo.prefixHtml.Length > 0)
                                    sbText.Append(characterInfo.suffixHtml);
                            }
                            else 
                                sbText.Append("1");
                            sbText.Append("</p>");
                            sbText.Append("</Text>");
                            sbText.Append("</State>");

                            //Text : highlighting the text when mouse over instance: button object two
                            sbText.Append("<State type=\"over\">\r\n");
                            // Hover label: the link text in bold, XML-escaped with
                            // SecurityElement.Escape, at offset 0,30 and depth 25000, rotated by
                            // the negated box angle.
                            sbText.Append("<TextField " + "font=\"Arial\" " + "fontSize=\"10\" " + "color=\"##080DE0\" " + "flags=\"wrap,html,readonly,border,autosize\" " + "angle=\"" + Convert.ToString(-tempText.rotationAngle, CultureInfo.InvariantCulture) + "\" pos=\"" + 0 + "," + 30 + "\" depth=\"" + 25000 + "\" >");
                            sbText.Append("<b>" + System.Security.SecurityElement.Escape((characterInfo as CharacterInfo).hyperLink) + "</b>");
                            sbText.Append("</TextField>\r\n");
                            sbText.Append("</State>\r\n");

                            // On release the link opens through getUrl with target _blank.
                            // EscapeScriptString keeps quotes, line breaks and markup characters
                            // in the link from ending the string literal or the element.
                            sbText.Append("<Script event=\"Release\">\r\n");
                            sbText.Append("getUrl(\"" + EscapeScriptString((characterInfo as CharacterInfo).hyperLink) + "\",\"_blank\");\r\n");
                            sbText.Append("</Script>\r\n");
                            sbText.Append("</Button>\r\n");
                        }
                        else
                        {

                            //Text :
                            if (String.Compare(tempText.textAlign.ToLower(), "left", false) == 0)
                                if (characterInfo.rotation != 0)
                                {

                                    // Without a link the Text is placed directly. A rotated
                                    // character is placed by its center: leftChar 100, width 40
                                    // and reference x 50 give x 70. An unrotated one is placed by
                                    // its top-left corner minus the reference.
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "placepoint=\"center\" angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((characterInfo.leftChar + (characterInfo.width / 2)) - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString((characterInfo.topChar + (characterInfo.height / 2)) - referencePointY, CultureInfo.InvariantCulture) + "\"  alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");

                                }
                                else
                                {
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(characterInfo.leftChar - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(characterInfo.topChar - referencePointY, CultureInfo.InvariantCulture) + "\"  alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");
                                }
                            else
                                if (characterInfo.rotation != 0)
                                {
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "placepoint=\"center\" angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString((characterInfo.leftChar + (characterInfo.width / 2)) - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString((characterInfo.topChar + (characterInfo.height / 2)) - referencePointY, CultureInfo.InvariantCulture) + "\"  alpha=\"" + Convert.ToString(transparency,CultureInfo.InvariantCulture) + "\"");
                                }
                                else
                                {
                                    sbText.Append("\r\n<Text instance=\"txtText_" + ClassCount + "\" " + "angle=\"" + Convert.ToString(characterInfo.rotation, CultureInfo.InvariantCulture) + "\" pos=\"" + Convert.ToString(characterInfo.leftChar - referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(characterInfo.topChar - referencePointY, CultureInfo.InvariantCulture) + "\"  alpha=\"" + Convert.ToString(transparency, CultureInfo.InvariantCulture) + "\"");
                                }
                            // Same width padding and content rules as in the hyperlink case.
                            sbText.Append(" width=\"" + Convert.ToString(characterInfo.width + 1000, CultureInfo.InvariantCulture) + "\"");
                            sbText.Append(" >\r\n");
                            sbText.Append("<p align=\"left\" >");
                            if (characterInfo.isHide == false)
                            {
                                if (characterInfo.prefixHtml.Length > 0)
                                    sbText.Append(characterInfo.prefixHtml);
                                sbText.Append(characterInfo.Text);
                                if (characterInfo.prefixHtml.Length > 0)
                                    sbText.Append(characterInfo.suffixHtml);
                            }
                            else
                                sbText.Append("1");
                            sbText.Append("</p>");
                            sbText.Append("</Text>");
                        }
                    }
                }
            }
            catch (NullReferenceException nullRef)
            {
                // Each handler in each builder has its own log tag, so the log shows which builder
                // failed and which kind of error it was.
                cmExcep.CustomisedMessage = nullRef.Message;
                cmExcep.Description = nullRef.ToString() + "\r\n" + (nullRef.InnerException != null ? nullRef.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_368");
                
                throw cmExcep;
            }
            catch (Exception ex)
            {
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_376");

                throw cmExcep;
            }

            return sbText;
        }

        /// <summary>
        /// Emits an image or video element for a picture. A picture with a link and no imageType is
        /// placed at 0,0, and if actionType passes the comparison below it is wrapped in a Button
        /// at the reference point with a hover label and a Release script. Otherwise a plain image
        /// sits at the reference point. Unlike the text builders, the reference values are written
        /// as the position itself rather than subtracted from the object's position.
        /// </summary>
        internal StringBuilder createImageMML(ImageObject tempImage, double referencePointX, double referencePointY, int imageQty, ExtraTags extraTags)
        {
            StringBuilder sbImage = new StringBuilder();
            try
            {
                PositionObjects p = tempImage.PositionImage;

                // The link branch requires an empty imageType, so video pictures with links take
                // the plain branch below.
                if (tempImage.hlink.Length > 0 && tempImage.imageType.Length == 0) //ActionType.Link only for non animation image
                {
                    // The Button wrapper is opened only when the lower-cased actionType compares
                    // greater than this literal. The same test near the end decides whether the
                    // closing states and the Button are written.
                    if (String.Compare(tempImage.actionType.ToLower(), "ppactionayperlink", false) > 0)
                    {
                        sbImage.Append("<Button pos=\"" + Convert.ToString(referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(referencePointY, CultureInfo.InvariantCulture) + "\" alpha=\"" + 100 + "\" >\r\n");
                        sbImage.Append("<State type=\"up,hit,down,over\">\r\n");

                    }
                    if (tempImage.imageType.Length > 0) //it is an animation image
                    {
                        sbImage.Append("\r\n<video pos=\"" + Convert.ToString(0, CultureInfo.InvariantCulture) + "," + Convert.ToString(0, CultureInfo.InvariantCulture) + "\" src=\"" + tempImage.ImagePath + "\" " );
                    }
                    else
                    {
                        sbImage.Append("\r\n<Image encodingQuality=\"" + imageQty + "\" pos=\"" + Convert.ToString(0, CultureInfo.InvariantCulture) + "," + Convert.ToString(0, CultureInfo.InvariantCulture) + "\" src=\"" + tempImage.ImagePath + "\" ");
                    }

                    // Size is written only when both dimensions are non-zero and imageSizing is
                    // true. Any dimension below 1 is raised to 1: width 0.4 and height 30 give
                    // size 1,30, and a negative width also becomes 1.
                    if (p.width != 0 && p.height != 0 && tempImage.imageSizing == true)
                        sbImage.Append("size=\"" + Convert.ToString((p.width < 1) ? (double)1 : p.width, CultureInfo.InvariantCulture) + "," + Convert.ToString((p.height < 1) ? (double)1 : p.height, CultureInfo.InvariantCulture) + "\" ");

                    sbImage.Append("/>");

                    if (String.Compare(tempImage.actionType.ToLower(), "ppactionayperlink", false) > 0)
                    {
                        sbImage.Append("</State>");


                        sbImage.Append("<State type=\"over\">\r\n");
                        // The hover label sits 5 units in and 10 above the image's bottom edge, so
                        // height 100 gives pos 5,90. It is rotated by the negated image angle.
                        sbImage.Append("<TextField " + "color=\"##080DE0\" " + "flags=\"html,readonly,border,autosize\" " + "angle=\"" + Convert.ToString(-tempImage.rotationAngle, CultureInfo.InvariantCulture) + "\" pos=\"" + 5 + "," + Convert.ToString(p.height - 10, CultureInfo.InvariantCulture) + "\" depth=\"" + 25000 + "\" >");
                        sbImage.Append("<b>" + System.Security.SecurityElement.Escape(tempImage.hlink) + "</b>");
                        sbImage.Append("</TextField>\r\n");
                        sbImage.Append("</State>\r\n");


                        sbImage.Append("<Script event=\"Release\">\r\n");
                        // Same getUrl call and escaping as for hyperlinked text.
                        sbImage.Append("getUrl(\"" + EscapeScriptString(tempImage.hlink) + "\",\"_blank\");\r\n");
                        sbImage.Append("</Script>\r\n");
                        sbImage.Append("</Button>\r\n");
                    }

                }
                else
                {

                    // Video elements are placed at 0,0; plain images at the reference point.
                    if (tempImage.imageType.Length > 0) //non empty string - it is a video 
                    {
                        sbImage.Append("\r\n<video pos=\"" + Convert.ToString(0, CultureInfo.InvariantCulture) + "," + Convert.ToString(0, CultureInfo.InvariantCulture) + "\" src=\"" + tempImage.ImagePath + "\" ");
                    }
                    else
                    {
                        sbImage.Append("\r\n<Image encodingQuality=\"" + imageQty + "\" pos=\"" + Convert.ToString(referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + tempImage.ImagePath + "\" ");
                    }

                    // Same size rule as in the link branch.
                    if (p.width != 0 && p.height != 0 && tempImage.imageSizing == true)
                        sbImage.Append("size=\"" + Convert.ToString((p.width < 1) ? (double)1 : p.width, CultureInfo.InvariantCulture) + "," + Convert.ToString((p.height < 1) ? (double)1 : p.height, CultureInfo.InvariantCulture) + "\" ");

                    sbImage.Append("/>");

                }
            }
            catch (NullReferenceException nullRef)
            {
                // Same logging and rethrow pattern as the other builders, with this method's tags.
                cmExcep.CustomisedMessage = nullRef.Message;
                cmExcep.Description = nullRef.ToString() + "\r\n" + (nullRef.InnerException != null ? nullRef.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_437");
                
                throw cmExcep;
            }
            catch (Exception ex)
            {
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_445");

                throw cmExcep;
            }
            return sbImage;
        }

        /// <summary>
        /// Emits one Image element for a table that was rendered to an image. It uses native
        /// encoding and the given quality, and is placed at the reference point without a size
        /// attribute.
        /// </summary>
        internal StringBuilder createTableMML(TableObject tempTable, double referencePointX, double referencePointY, int imageQty, ExtraTags extraTags)
        {
            StringBuilder sbTable = new StringBuilder();
            try
            {
                PositionObjects p = tempTable.TablePosition;
                sbTable.Append("\r\n<Image encoding=\"native\" encodingQuality=\"" + imageQty + "\" pos=\"" + Convert.ToString(referencePointX, CultureInfo.InvariantCulture) + "," + Convert.ToString(referencePointY, CultureInfo.InvariantCulture) + "\" src=\"" + tempTable.TableImageAsBkg + "\" ");
                sbTable.Append("/>");
            }
            catch (NullReferenceException nullRef)
            {
                // Same logging and rethrow pattern as the other builders.
                cmExcep.CustomisedMessage = nullRef.Message;
                cmExcep.Description = nullRef.ToString() + "\r\n" + (nullRef.InnerException != null ? nullRef.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_472");
                
                throw cmExcep;
            }
            catch (Exception ex)
            {
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                cmExcep.SetExceptionType = WelteVan.APException.RensaLioException.ExceptionType.MIDDLE;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "createObjectsMML_480");

                throw cmExcep;
            }
            return sbTable;
        }

        /// <summary>
        /// Changes the culture of the whole calling thread, not only of this object. Later
        /// culture-dependent formatting on that thread follows this setting, including the
        /// conversions in createBullet that pass no culture.
        /// </summary>
        public createObjectsMML()
        {
            //setting the culture to the invariant culture
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("");
        }

        public void Dispose()
        {
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return null;
        }
    }

}
