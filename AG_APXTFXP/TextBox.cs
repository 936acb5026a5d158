/*
 * Holds the parsed state of one slide text object and builds it from stored XML. parseTextXml
 * loads the XML, takes the first line element and passes a fresh TextBox to parseOldXML when any
 * linechar element exists, or to parseNewXML otherwise. It then returns that new object rather
 * than filling the instance it was called on. The old path reads box, bullet and per-character
 * geometry from attributes and shifts positions by the ScrAdjX and ScrAdjY values of ExtraTags.
 * The new path lets CharacterInfo.parseXml read each linetext element and makes the box the union
 * of the character rectangles; both paths parse every animation under a line and share the
 * caller's animationTime list by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Drawing;
using WelteVan.APException;



namespace WelteVan.CM.Rebuild.Flash
{
    /// <summary>
    /// Description: This class is used to store information
    ///              about text boxes of a slide. 
    /// Other Class Used: PositionObjects 
    ///                   AnimationProperties
    ///                   CharacterInfo 
    ///                   BulletInfo 
    /// </summary>
    [CLSCompliant(true)]
    internal class TextBox:IDisposable,IEnumerable
    {
        /// <summary>
        /// True when the object was filled by parseNewXML from linetext elements, false when
        /// parseOldXML read the linechar layout, so later code can tell which set of CharacterInfo
        /// fields was populated.
        /// </summary>
        internal bool newCode;
        /// <summary>
        /// Copied from the isAnimation argument, and only on the parseOldXML path; parseNewXML
        /// leaves it at false.
        /// </summary>
        internal bool isAnimated;
        /// <summary>
        /// Exception object that parseTextXml fills and rethrows when it catches an XmlException;
        /// other failures replace it with a new instance. It has only a setter, so callers supply
        /// it before parsing.
        /// </summary>
        internal WelteVan.APException.RensaLioException cmExcep;
        internal WelteVan.APException.RensaLioException CmExcep
        {
            set { cmExcep = value; }

        }
     
        #region Public Class Members

        internal bool NewCode
        {
            get { return newCode; }
            set { newCode = value; }

        }


        internal bool IsAnimated
        {
            get { return isAnimated; }
            set { isAnimated = value; }

        }

        internal double TextLeftMargin
        {
            get { return textLeftMargin; }
            set { textLeftMargin = value; }
        }

        internal double TextRightMargin
        {
            get { return textRightMargin; }
            set { textRightMargin = value; }
        }

        internal string TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; }
        }

        internal string TextLine
        {
            get { return textLine; }
            set { textLine = value; }
        }

        internal double RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; }
        }

        internal string HyperLink
        {
            get { return hyperLink; }
            set { hyperLink = value; }
        }

        internal bool HasBullet
        {
            get { return hasBullet; }
            set { hasBullet = value; }
        }

        internal string Font
        {
            get { return font; }
            set { font = value; }
        }

        internal AnimationProperties[] AnimationsOnTextLine
        {
            get { return animationOnTextLine; }
            set { animationOnTextLine = value; }
        }

        internal CharacterInfo[] CharactersInfo
        {
            get { return charactersInfo; }
            set { charactersInfo = value; }
        }

        internal PositionObjects TextPosition
        {
            get { return textPosition; }
            set { textPosition = value; }
        }

        internal BulletInfo BulletDetails
        {
            get { return bulletDetails; }
            set { bulletDetails = value; }
        }

        internal FontText FontInfo
        {
            get { return fontText; }
            set { fontText = value; }
        }

        /// <summary>
        /// Left margin/Indent of the text inside the Text Object
        /// </summary>
        internal double textLeftMargin = 0;
                        
        /// <summary>
        /// Right Margin/Indent of the text inside the Text Object
        /// </summary>
        internal double textRightMargin = 0;
        
        /// <summary>
        /// Allignment of text inside the Text Object(Left,Right,Centre)
        /// </summary>
        internal string textAlign = "";
        
        /// <summary>
        /// This the total text that is inside the Text Object
        /// It is including text plus the HTML tags which defines
        /// the formattingin it
        /// </summary>
        internal string textLine = "";
          
        /// <summary>
        /// Angle At Which the Text Object is Rotated.
        /// </summary>
        internal double rotationAngle = 0;
                    
        /// <summary>
        /// If The Textbox is of the type of hyperlink then this
        /// is assigned to that HyperLink afterwards it is broken up
        /// to each character whether each character is containing
        /// some link or not.
        /// </summary>
        internal string hyperLink = "";
                 
        /// <summary>
        /// If The text Box has Bullet in it then this variable is true
        /// </summary>
        internal bool hasBullet = false;
                      
        /// <summary>
        /// Font Applicable  to The Text Object. Although to all the 
        /// Characters this font is same but it is again teared down 
        /// to characters to store the font to its character descendents 
        /// if needed.
        /// </summary>
        internal string font = "";
    
        /// <summary>
        /// Animation Applied to the complete Text Object
        /// </summary>
        internal AnimationProperties[] animationOnTextLine = null;
                                    
        /// <summary>
        /// Vector containing CharacterInfo objects has the information 
        /// about all the character that are contained in this text object
        /// </summary>
        internal CharacterInfo[] charactersInfo = null;
        
        /// <summary>
        /// Variable containing the position(rectangle) in which the textbox
        /// are contained.
        /// </summary>
        internal PositionObjects textPosition = null;
                                    
        /// <summary>
        /// Variable containing the bullet related information(glyph,
        /// color,size,font) in this class.
        /// </summary>
        internal BulletInfo bulletDetails = null;
                   
        /// <summary>
        /// Variable has the font related information.
        /// </summary>
        internal FontText fontText = null;
                           
        #endregion

        #region Public Class Functions
        public TextBox()
        {
            // Sets the current thread's culture to the invariant culture. Later number-to-string
            // conversions on this thread therefore use a period as the decimal separator, which
            // matches the InvariantInfo parsing used in parseOldXML.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
        }
        /// <summary>
        /// This function parses the Xml of A textbox which is stored in database
        /// It parses the xml and after that sets all the data member.
        /// This function will be called from other class
        /// </summary>
        /// <param name="xmlForText"> Xml of the Text Box which needs to be parsed.</param>
        /// <param name="isAnimation">Flag to indicate that whether the animation has to be created or not</param>
        /// <param name="useRehearseTimings">Flag to indicate that whether the rehearsal time has to be set or not</param>
        ///                         

        internal TextBox parseTextXml(string xmlForText, double rotation, bool isAnimation, ref SortedList  animationTime, bool useRehearseTimings, ExtraTags extraTags)
        {

               // Parsing goes into a new TextBox rather than this instance, so the caller keeps
               // this object only as a parser and as the holder of cmExcep.
               XmlNode optNode;
               System.Xml.XmlDocument objDoc = null;
               TextBox textBoxObj = new TextBox();
               try
               {
                    objDoc = new System.Xml.XmlDocument();
                    objDoc.LoadXml(xmlForText);

                    // When the XML has no line element, no branch runs and the returned object
                    // keeps its defaults: empty strings, zero margins and null arrays.
                    if (objDoc.SelectSingleNode("//line") != null)
                    {
                        // Only the first line element is used. The XPath searches from the
                        // document root, so any nested line elements are ignored here.
                        optNode = objDoc.SelectNodes("//line")[0];
                        // Because the path starts with //, this test checks the whole document for
                        // linechar, not only the first line. Any linechar element selects the
                        // attribute-based old layout; otherwise the linetext layout is parsed.
                        if (optNode.SelectSingleNode("//linechar") != null)
                            parseOldXML(textBoxObj, optNode, rotation, isAnimation, ref  animationTime, useRehearseTimings, extraTags);
                        else
                            parseNewXML(textBoxObj, optNode, ref animationTime, useRehearseTimings, extraTags);
                    }
                    

                }

                catch (System.Xml.XmlException Exp)
                {
                    // Malformed XML reuses the exception object supplied through CmExcep. It keeps
                    // the message, the full text and any inner exception, marks it as a warning
                    // and logs it under a fixed tag before rethrowing.
                    cmExcep.CustomisedMessage = Exp.Message;
                    cmExcep.Description = Exp.ToString() + "\r\n" + (Exp.InnerException != null ? Exp.InnerException.ToString() : "null");
                    cmExcep.SetExceptionType = RensaLioException.ExceptionType.Warning;                    
                    cmExcep.WriteLog(cmExcep.SetLogFilePath, "TextBox_533");
                    throw cmExcep;
                }
                catch (System.Exception ex)
                {
                    // Any other failure gets a fresh RensaLioException, which also replaces the
                    // stored one. This covers number format errors from double.Parse, int.Parse
                    // and Boolean.Parse in the helpers and exceptions raised by
                    // AnimationProperties.
                    cmExcep = new RensaLioException();
                    cmExcep.CustomisedMessage = ex.Message;
                    cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "InnerException null");
                    cmExcep.SetExceptionType = RensaLioException.ExceptionType.Warning;                    
                    cmExcep.WriteLog(cmExcep.SetLogFilePath, "TextBox_542");
                    throw cmExcep;
                }  
    
               finally
               {
                   // Only the local references are cleared; the returned TextBox does not hold the
                   // XmlDocument or its nodes.
                   optNode = null;
                       objDoc = null;
               }


               return textBoxObj;
        }

        /// <summary>
        /// Fills textBoxObj from attributes of the line element and its linechar children. The
        /// rotation comes from the caller and becomes the box rotation and the rotation passed to
        /// each animation. Geometry is read first, then animations, then characters. The animations
        /// receive the box rectangle, so it must be complete before they are parsed.
        /// </summary>
        private void parseOldXML(TextBox textBoxObj, XmlNode textNode, double rotation, bool  isAnimation, ref SortedList  animationTime, bool useRehearseTime,  ExtraTags extraTags)
        {
            string decimalSep = extraTags.SetDecimalSep;
                // ScrAdjX is turned into text and parsed back with invariant rules. This works
                // because the constructor set the thread culture to invariant before this point.
                // xOffset is added to every left coordinate below and yOffset to every top
                // coordinate; widths and heights are never shifted.
                double xOffset = double.Parse(extraTags.ScrAdjX.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
                double yOffset = double.Parse(extraTags.ScrAdjY.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
           // Marks the object as coming from the linechar layout.
           textBoxObj.NewCode = false;
            
            // Extra width added to the box when the bullet starts left of the text, so the box
            // grows leftward to take in the bullet. It stays 0 when there is no bullet or the
            // bullet is not to the left.
            double BulletDiffOffset = 0;
            textBoxObj.RotationAngle = rotation;
             
            // Margins are read as raw numbers without the screen offset, because they are indents
            // inside the box and not slide positions.
            if (((XmlElement)textNode).Attributes.GetNamedItem("leftmargin") != null)
                textBoxObj.textLeftMargin = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("leftmargin").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
         
            if (((XmlElement)textNode).Attributes.GetNamedItem("rightmargin") != null)
                textBoxObj.textRightMargin = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("rightmargin").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
        
            textBoxObj.IsAnimated = isAnimation;

            XmlNodeList attributes;
            PositionObjects pos = new PositionObjects();

            // The attribute is spelled allign in the stored XML, and the value is copied as is
            // into textAlign.
            if (((XmlElement)textNode).Attributes.GetNamedItem("allign") != null)
                textBoxObj.textAlign = ((XmlElement)textNode).Attributes.GetNamedItem("allign").Value;
            if (((XmlElement)textNode).Attributes.GetNamedItem("font") != null)
                textBoxObj.Font = ((XmlElement)textNode).Attributes.GetNamedItem("font").Value;
            if (((XmlElement)textNode).Attributes.GetNamedItem("bullet") != null)
            {
                // Only the value f, in any case and with surrounding spaces, turns bullets off.
                // Any other value, including an empty one, turns them on, and a missing attribute
                // leaves the default false.
                if (((XmlElement)textNode).Attributes.GetNamedItem("bullet").Value.Trim().ToLower() == "f")
                    textBoxObj.HasBullet = false;
                else
                    textBoxObj.HasBullet = true;
            }
            // Bullet data is read only when bullets are on. BulletDetails stays null otherwise, so
            // code that reads it must check HasBullet first.
            if (textBoxObj.HasBullet)
            {
                BulletInfo bulletOfText = new BulletInfo();
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletfont") != null)
                    bulletOfText.BulletFont = ((XmlElement)textNode).Attributes.GetNamedItem("bulletfont").Value;
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletcolor") != null)
                    bulletOfText.BulletColor = ((XmlElement)textNode).Attributes.GetNamedItem("bulletcolor").Value;
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletsize") != null)
                    bulletOfText.BulletSize = int.Parse(((XmlElement)textNode).Attributes.GetNamedItem("bulletsize").Value, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo);
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletchar") != null)
                    bulletOfText.BulletChar = int.Parse(((XmlElement)textNode).Attributes.GetNamedItem("bulletchar").Value, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo);
                // The bullet's actual start comes from the line's left attribute, shifted by
                // xOffset, and not from leftbullet, which places the bullet rectangle below.
                if (((XmlElement)textNode).Attributes.GetNamedItem("left") != null)
                    bulletOfText.BulletActualStart =Double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;

                if (((XmlElement)textNode).Attributes.GetNamedItem("bullethtmltext") != null)
                    bulletOfText.BulletHTMLText = ((XmlElement)textNode).Attributes.GetNamedItem("bullethtmltext").Value;
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletnumber") != null)
                    bulletOfText.BulletNumber = ((XmlElement)textNode).Attributes.GetNamedItem("bulletnumber").Value;
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletImagePath") != null)
                    bulletOfText.BulletImagePath = ((XmlElement)textNode).Attributes.GetNamedItem("bulletImagePath").Value;
                
                // The bullet rectangle uses leftbullet for its left edge and shares the line's
                // top, both shifted by the screen offsets. Width and height are taken as they are.
                PositionObjects bulletposition = new PositionObjects();
                if (((XmlElement)textNode).Attributes.GetNamedItem("leftbullet") != null)
                    bulletposition.Left = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("leftbullet").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;
                if (((XmlElement)textNode).Attributes.GetNamedItem("top") != null)
                    bulletposition.Top = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("top").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + yOffset;
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletwidth") != null)
                    bulletposition.Width = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("bulletwidth").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
                if (((XmlElement)textNode).Attributes.GetNamedItem("bulletheight") != null)
                    bulletposition.Height = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("bulletheight").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
                bulletOfText.BulletPosition = bulletposition;
                textBoxObj.BulletDetails = bulletOfText;

                // When there is a bullet, the box's left edge comes from charleft if present, else
                // from left. Either way it moves to the bullet when the bullet lies further left.
                // For example, leftbullet 10, charleft 30 and xOffset 5 give a bullet left of 15
                // and a text left of 35. The box left becomes 15 and BulletDiffOffset becomes 20.
                if (((XmlElement)textNode).Attributes.GetNamedItem("charleft") != null)
                {
                    // Reads the left field directly, while the assignments below use the Left
                    // property.
                    if (bulletposition.left < double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("charleft").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset)
                    {
                        BulletDiffOffset = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("charleft").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset - bulletposition.Left;
                        pos.Left = bulletposition.Left;
                    }
                    else
                        pos.Left = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("charleft").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;
                }
                else if (((XmlElement)textNode).Attributes.GetNamedItem("left") != null)
                {
                    // Same rule as the charleft case, applied to the left attribute when charleft
                    // is absent.
                    if (bulletposition.Left < double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset)
                    {
                        BulletDiffOffset = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset - bulletposition.Left;
                        pos.Left = bulletposition.Left;
                    }
                    else
                        pos.Left = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;
                }
               
            }
            else if (((XmlElement)textNode).Attributes.GetNamedItem("charleft") != null)
            {
                // Without a bullet, charleft wins over left for the box's left edge; if neither
                // exists, Left keeps the PositionObjects default.
                pos.Left = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("charleft").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;
            }
            else if (((XmlElement)textNode).Attributes.GetNamedItem("left") != null)
               pos.Left = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;
            // Width grows by BulletDiffOffset so the right edge stays where the text ends after
            // the left edge moves to the bullet. In the example above, a width of 100 becomes 120.
            if (((XmlElement)textNode).Attributes.GetNamedItem("width") != null)
                pos.Width = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("width").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + BulletDiffOffset;
            if (((XmlElement)textNode).Attributes.GetNamedItem("top") != null)
                pos.Top = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("top").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + yOffset;
            if (((XmlElement)textNode).Attributes.GetNamedItem("height") != null)
                pos.Height = double.Parse(((XmlElement)textNode).Attributes.GetNamedItem("height").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
            textBoxObj.TextPosition = pos;
         

            #region To take Animation if Animation is present

            // The XPath is relative to the document root, so it collects every animation element
            // under any line element, not only under textNode.
            attributes = textNode.SelectNodes("//line//animation");

            if (attributes.Count > 0)
            {
                // One AnimationProperties result per animation element, in document order. The
                // array stays null when there are none.
                textBoxObj.AnimationsOnTextLine = new AnimationProperties[attributes.Count];
                int i = 0;
                foreach (XmlNode node in attributes)
                {
                    AnimationProperties anim = new AnimationProperties();
                    // The box rectangle is passed twice, with the tag Text. animationTime is
                    // shared by reference, so each animation parsed here can change the caller's
                    // sorted timing list.
                    textBoxObj.AnimationsOnTextLine[i] = anim.parseAnimationXml(node.OuterXml, rotation, pos, pos, "Text", ref animationTime, useRehearseTime, extraTags);
                    i++;
                }
            }
            #endregion
            attributes = null;

            #region To take the Text character which are in this line.
            // SelectNodes returns a list rather than null, so the Count test below is what
            // actually guards against a line without characters. The search again covers the whole
            // document.
            if (textNode.SelectNodes("//linechar") != null)
            {
                attributes = textNode.SelectNodes("//linechar");

                if (attributes.Count > 0)
                {
                    // Array length matches the linechar count, and each slot is filled in order by
                    // the loop, one CharacterInfo per element.
                    textBoxObj.CharactersInfo = new CharacterInfo[ attributes.Count];

                    int i = 0;

                    // Running maximum of the shifted left values seen so far, starting at 0. It
                    // keeps character left positions from ever decreasing along the line.
                    double minLeft = 0;
                    foreach (XmlNode node in attributes)
                    {
                        CharacterInfo charInfo = new CharacterInfo();

                        //If there is Hyperlink given on any character 
                        if (((XmlElement)node).Attributes.GetNamedItem("hlink") != null)
                            charInfo.HyperLink = ((XmlElement)node).Attributes.GetNamedItem("hlink").Value;
                        // Per-character rotation is read unshifted; characters without it keep the
                        // CharacterInfo default.
                        if (((XmlElement)node).Attributes.GetNamedItem("rotation") != null)
                            charInfo.Rotation = double.Parse(((XmlElement)node).Attributes.GetNamedItem("rotation").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
                        if (((XmlElement)node).Attributes.GetNamedItem("left") != null)
                        {
                            // A character that lies left of an earlier one is pinned to the
                            // running maximum. With xOffset 0, lefts of 10, 8 and 12 become 10, 10
                            // and 12. A negative shifted left is also raised to 0 by the starting
                            // value.
                            if (minLeft > double.Parse(((XmlElement)node).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset)
                                charInfo.LeftChar = minLeft;
                            else
                            {
                                charInfo.LeftChar = double.Parse(((XmlElement)node).Attributes.GetNamedItem("left").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + xOffset;
                                minLeft = charInfo.LeftChar;
                            }
                        }
                        // Top gets yOffset, like the box top. Width and height below are taken
                        // unshifted.
                        if (((XmlElement)node).Attributes.GetNamedItem("top") != null)
                        {
                            charInfo.TopChar = double.Parse(((XmlElement)node).Attributes.GetNamedItem("top").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo) + yOffset;
                        }
                        if (((XmlElement)node).Attributes.GetNamedItem("width") != null)
                            charInfo.Width = double.Parse(((XmlElement)node).Attributes.GetNamedItem("width").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);
                        if (((XmlElement)node).Attributes.GetNamedItem("height") != null)
                            charInfo.Height = double.Parse(((XmlElement)node).Attributes.GetNamedItem("height").Value, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo);

                        // Text is read only when the character contains a text element. Without
                        // one, the CharacterInfo keeps its default text and hide state.
                        if (node.SelectSingleNode(".//text") != null)
                        {
                            XmlNode foundNode = node.SelectSingleNode(".//text");
                            // When the characterbycharacter attribute is present, Boolean.Parse
                            // accepts only true or false, in any case. Any other value throws, and
                            // parseTextXml wraps it as a warning.
                            if (((XmlElement)node).Attributes.GetNamedItem("characterbycharacter") != null)
                            {
                                if (Boolean.Parse(((XmlElement)node).Attributes.GetNamedItem("characterbycharacter").Value))
                                {
                                    // In character-by-character mode, a character whose text holds
                                    // a tab, a vertical tab or a CRLF pair is hidden instead of
                                    // shown.
                                    if (node.InnerText.IndexOf("\t") < 0 && node.InnerText.IndexOf("\v") < 0 && node.InnerText.IndexOf("\r\n") < 0)
                                    {
                                        charInfo.IsHide = false;
                                        // When an htmlprefix is present, the prefix and the
                                        // optional suffix are stored, and the text is set only if
                                        // the element's inner text is not empty. Without a prefix,
                                        // the inner text is stored even when empty.
                                        if (((XmlElement)foundNode).Attributes.GetNamedItem("htmlprefix") != null)
                                        {
                                            charInfo.PrefixHtml = ((XmlElement)foundNode).Attributes.GetNamedItem("htmlprefix").Value;
                                            if (((XmlElement)foundNode).Attributes.GetNamedItem("htmlsuffix") != null)
                                                charInfo.SuffixHtml = ((XmlElement)foundNode).Attributes.GetNamedItem("htmlsuffix").Value;
                                            if (node.InnerText.Length > 0)
                                                charInfo.Text = node.InnerText;
                                        }
                                        else
                                            charInfo.Text = node.InnerText;
                                    }
                                    else
                                    {
                                        // A hidden control character is replaced by the
                                        // one-character placeholder text 1, so the entry keeps a
                                        // non-empty text.
                                        charInfo.IsHide = true;
                                        charInfo.Text = "1";
                                    }
                                }
                                else
                                {
                                    // With characterbycharacter false, every character is shown,
                                    // control characters included, and the prefix and suffix rules
                                    // are the same as above.
                                    charInfo.IsHide = false;
                                    if (foundNode.Attributes["htmlprefix"] != null)
                                    {
                                        charInfo.PrefixHtml = ((XmlElement)foundNode).Attributes.GetNamedItem("htmlprefix").Value;
                                        if (((XmlElement)foundNode).Attributes.GetNamedItem("htmlsuffix") != null)
                                            charInfo.SuffixHtml = ((XmlElement)foundNode).Attributes.GetNamedItem("htmlsuffix").Value;
                                        if (node.InnerText.Length > 0)
                                            charInfo.Text = node.InnerText.ToString();
                                    }
                                    else
                                        charInfo.Text = node.InnerText;
                                }
                            }
                            else
                            {
                                // Without the characterbycharacter attribute, characters are
                                // always shown and get the same prefix, suffix and text handling.
                                charInfo.IsHide = false;
                                if (((XmlElement)foundNode).Attributes.GetNamedItem("htmlprefix") != null)
                                {
                                    charInfo.PrefixHtml = ((XmlElement)foundNode).Attributes.GetNamedItem("htmlprefix").Value;
                                    if (((XmlElement)foundNode).Attributes.GetNamedItem("htmlsuffix") != null)
                                        charInfo.SuffixHtml = ((XmlElement)foundNode).Attributes.GetNamedItem("htmlsuffix").Value;
                                    if (node.InnerText.Length > 0)
                                        charInfo.Text = node.InnerText.ToString();
                                }
                                else
                                    charInfo.Text = node.InnerText;
                            }
                        }

                        // Stored at the same index as its linechar element, so array order follows
                        // document order.
                        textBoxObj.CharactersInfo[i] = charInfo;

                        i++;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Fills textBoxObj from linetext elements, each parsed by CharacterInfo.parseXml. The box
        /// rectangle is computed as the smallest rectangle holding every character rectangle. The
        /// rotation comes from the first character, not from a caller argument. Margins, alignment,
        /// font, bullet and the IsAnimated flag are left at their defaults on this path.
        /// </summary>
        private void parseNewXML(TextBox textBoxObj, XmlNode lineNode, ref SortedList  animationTime, bool useRehearseTime, ExtraTags extraTags)
        {
            string decimalSep = extraTags.SetDecimalSep;
            // The offsets are read here but the positions on this path come straight from
            // CharacterInfo, without the shifts that parseOldXML adds.
            double xOffset = (extraTags.ScrAdjX);
            
            double yOffset = (extraTags.ScrAdjY);
            textBoxObj.NewCode = true;
             // A single CharacterInfo acts as the parser; parseXml returns a new object for each
             // linetext element.
             CharacterInfo objCharInfo = new CharacterInfo();

            // The search covers the whole document, so it takes every linetext element and not
            // only those inside lineNode.
            XmlNodeList linetext = lineNode.SelectNodes("//linetext");
            // With no linetext elements the array is empty rather than null. The box is then
            // 0,0,0,0 and the rotation is 0.
            textBoxObj.CharactersInfo = new CharacterInfo[linetext.Count];
            short i = 0;
            double xLine = 0;
            double yLine = 0;
            double widthLine = 0;
            double heightLine = 0;
            double rotationLine = 0;
            foreach (XmlNode nodelinetext in linetext)
            {
                PositionObjects posobj = new PositionObjects();
                CharacterInfo charInfo = objCharInfo.parseXml(nodelinetext.OuterXml);
                posobj = charInfo.TextPosition;
                // The first character sets the starting rectangle and the rotation used for all
                // animations of the line.
                if (i == 0)
                {
                    rotationLine = charInfo.rotation;
                    xLine = posobj.left;
                    yLine = posobj.top;
                    widthLine = posobj.width;
                    heightLine = posobj.height;
                }
                else
                {
                    // Extending left or up moves the origin and adds the gap to the size, so the
                    // old right and bottom edges stay covered.
                    if (xLine > posobj.left)
                    {
                        widthLine += xLine - posobj.left;
                        xLine = posobj.left;
                    }
                    if (yLine > posobj.top)
                    {
                        heightLine += yLine - posobj.top;
                        yLine = posobj.top;
                    }
                    // Extending right or down only grows the size. For example, a first character
                    // at left 10, top 20, 30 by 10 and a second at left 5, top 25, 40 by 10 give
                    // 5, 20, 40 by 15.
                    if (xLine + widthLine < posobj.left + posobj.width)
                        widthLine = posobj.left + posobj.width - xLine;
                    if (yLine + heightLine < posobj.top + posobj.height)
                        heightLine = posobj.top + posobj.height - yLine;
                }
                textBoxObj.CharactersInfo[i] = charInfo;
                i++;
            }
            // The union rectangle becomes the box position and is also the rectangle handed to
            // each animation below.
            PositionObjects pos = new PositionObjects();

            pos.Left = xLine;
            pos.Top = yLine;
            pos.Width = widthLine;
            pos.Height = heightLine;
            textBoxObj.TextPosition = pos;


            // Collects every animation under any line in the document. It works the same way as in
            // parseOldXML but uses the first character's rotation.
            System.Xml.XmlNodeList attributes = lineNode.SelectNodes("//line//animation");

            if (attributes.Count > 0)
            {
                textBoxObj.AnimationsOnTextLine = new AnimationProperties[attributes.Count];
                int j = 0;
                foreach (System.Xml.XmlNode node in attributes)
                {
                    AnimationProperties anim = new AnimationProperties();
                    // Each animation can add entries to the caller's animationTime list, because
                    // it is passed by reference.
                    textBoxObj.AnimationsOnTextLine[j] = anim.parseAnimationXml(node.OuterXml, rotationLine, pos, pos, "Text", ref animationTime, useRehearseTime, extraTags);
                    j++;
                }
            }
        }


        #endregion
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return null;
        }
        #endregion
    }

}
