/*
 * Parses one animation XML fragment into a new AnimationProperties object and records its timing
 * in a caller-owned SortedList keyed by animation index. It reads index, exit flag, effect type,
 * advance mode, start, duration, end, repeat count and visibility, clamps out-of-range durations,
 * and hands effectinfo and effectparams subtrees to AfterEffect and AfterEffectParameters. A flag
 * picks the rehearsal index, start and end elements instead of the normal ones. Each call adds a
 * separator-joined timing string to the entry for its index, so one list collects the timings of
 * successive calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Threading;
using WelteVan.APException;


namespace WelteVan.CM.Rebuild.Flash
{
    [CLSCompliantAttribute(true)]
    internal class AnimationProperties : IDisposable, IEnumerable
    {
        /// <summary>
        /// Passed on to the AfterEffect and AfterEffectParameters parsers; on any failure in
        /// parseAnimationXml it is replaced by a new RensaLioException before being thrown.
        /// </summary>
        internal RensaLioException cmExcep;
        internal string animationOnObject = "";
        /// <summary>
        /// Static, so one value is shared by every instance; it is set only through the write-only
        /// UseReharseTime, and parseAnimationXml takes its own rehearsal flag as a parameter.
        /// </summary>
        internal static bool useReharseTime;
        internal double rotation;
        /// <summary>
        /// Both indexes receive the same number from a single attribute, rIndex when rehearsal
        /// timings are used and index otherwise; the matching one becomes the key in the timing
        /// list.
        /// </summary>
        internal int indexAnimation;
        internal int indexRAnimation;
        /// <summary>
        /// Raw advancemode text, e.g. "pageClick"; it also opens the timing string built during
        /// parsing.
        /// </summary>
        internal string advanceOnClickName = "";
        /// <summary>
        /// True only when the advance mode reads "pageclick" ignoring case and surrounding spaces.
        /// </summary>
        internal bool advanceOnClick;
        internal double startTime;
        internal double duration;
        /// <summary>
        /// Either read from the end element or derived as StartTime plus Duration, depending on the
        /// clamping rules in parseAnimationXml.
        /// </summary>
        internal double endTime;
        internal int repeatCount;
        /// <summary>
        /// Keeps its default false when no visible element is present.
        /// </summary>
        internal bool isVisible;
        internal bool isExit;
        internal string effectType = "";
        /// <summary>
        /// Stays null when the fragment has no effectinfo element.
        /// </summary>
        internal AfterEffect afterEffectObject;
        /// <summary>
        /// Stays null when the fragment has no effectparams element.
        /// </summary>
        internal AfterEffectParameters afterEffectParams;
        /// <summary>
        /// Both positions are taken as given from the parse arguments, not from the XML.
        /// </summary>
        internal PositionObjects positionForClip;
        internal PositionObjects positionForModifiedClip;
        /// <summary>
        /// This Property used to set/get Animation Object
        /// </summary>
        internal string AnimationOnObject
        {
            get
            {
                return animationOnObject;
            }
            set
            {
                animationOnObject = value;
            }
        }
        /// <summary>
        /// This Property used to set Use Reharse time
        /// </summary>
        internal static bool UseReharseTime
        {
            set
            {
                useReharseTime = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Object rotation
        /// </summary>
        internal double Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Repeat animation index
        /// </summary>
        internal int IndexForRAnimation
        {
            get
            {
                return indexRAnimation;
            }
            set
            {
                indexRAnimation = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation index 
        /// </summary>
        internal int IndexForAnimation
        {
            get
            {
                return indexAnimation;
            }
            set
            {
                indexAnimation = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Advanced on mouse name
        /// eg.with previous 
        /// </summary>
        internal string AdvanceOnClickName
        {
            get
            {
                return advanceOnClickName;
            }
            set
            {
                advanceOnClickName = value;
            }
        }

        /// <summary>
        /// This Property used to set/get Effect type
        /// </summary>
        internal string EffectType
        {
            get
            {
                return effectType;
            }
            set
            {
                effectType = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Advanced on mouse value
        /// </summary>
        internal bool AdvanceOnClick
        {
            get
            {
                return advanceOnClick;
            }
            set
            {
                advanceOnClick = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation start time
        /// </summary>
        internal double StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation duration
        /// </summary>
        internal double Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation end time
        /// </summary>
        internal double EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation repeat count
        /// </summary>
        internal int RepeatCount
        {
            get
            {
                return repeatCount;
            }
            set
            {
                repeatCount = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation visible value
        /// </summary>
        internal bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Animation is ENtry or exit
        /// </summary>
        internal bool IsExit
        {
            get
            {
                return isExit;
            }
            set
            {
                isExit = value;
            }
        }
        /// <summary>
        /// This Property used to set/get After effect object
        /// </summary>
        internal AfterEffect SetAfterEffectObject
        {
            get
            {
                return afterEffectObject;
            }
            set
            {
                afterEffectObject = value;
            }
        }
        /// <summary>
        /// This Property used to set/get After effect parameter value 
        /// </summary>
        internal AfterEffectParameters GetAfterEffectParamsValue
        {
            get
            {
                return afterEffectParams;
            }
            set
            {
                afterEffectParams = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Position of clip
        /// </summary>
        internal PositionObjects PositionForClip
        {
            get
            {
                return positionForClip;
            }
            set
            {
                positionForClip = value;
            }
        }
        /// <summary>
        /// This Property used to set/get Position of clip with modification effect
        /// </summary>
        internal PositionObjects PositionForModifiedClip
        {
            get
            {
                return positionForModifiedClip;
            }
            set
            {
                positionForModifiedClip = value;
            }
        }

        /// <summary>
        /// The Constructor of this class
        /// </summary>
        public AnimationProperties()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(StringConstants.REGIONAL_ENGLISH);
        }

        /// <summary>
        /// Used to parse Animation xml and returs vlaues in animation object
        /// </summary>
        /// <param name="xmlAnimation">animation xml</param>
        /// <param name="rotation">rotaion value for clip</param>
        /// <param name="posClip">Position of clip</param>
        /// <param name="modifiedPos">Position of clip with modification effect</param>
        /// <param name="objectType">Parent object's type</param>
        /// <param name="animationTiming">OUTREF: array list for animation timings</param>
        /// <param name="useRehearsTimings">whether to use rehearsa timings or not</param>
        /// <returns></returns>
        internal AnimationProperties parseAnimationXml(string xmlAnimation, double rotation, PositionObjects posClip, PositionObjects modifiedPos,
            string objectType,ref System.Collections.SortedList animationTiming, bool useRehearsTimings, ExtraTags extraTags)
        {
            // Picks the separator between timing fields: '&' when the configured decimal separator
            // contains a comma, otherwise ','. This runs before the try block, so a failure here
            // propagates without being wrapped.
            string sepDecimal = extraTags.SetDecimalSep;
            char sepDecimalVal;
            if (sepDecimal.IndexOf(",") >= 0)
                sepDecimalVal = '&';
            else
                sepDecimalVal = ',';

            // Set when the duration was clamped, which forces the end time to be derived from
            // start plus duration.
            bool isDurationSet = false;
            string animationType = "";
            string advanceMode = "";
            AnimationProperties animationProperties = new AnimationProperties();
            // Collects the timing string, in order advance mode, start, duration and end, each
            // followed by the separator except the end.
            StringBuilder setTimingForAnimation = new StringBuilder();
            XmlDocument xmldoc = null;
            try
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlAnimation);
                XmlNode animationNode = xmldoc.SelectSingleNode("//animation");
                animationProperties.positionForClip = posClip;
                animationProperties.PositionForModifiedClip = modifiedPos;
                animationProperties.Rotation = rotation;

                if (useRehearsTimings)
                {
                    // With rehearsal timings only rIndex is read, and an absent attribute leaves
                    // both indexes at 0, so the animation is filed under key 0.
                    if (animationNode.Attributes.GetNamedItem("rIndex") != null)
                    {
                        animationProperties.IndexForRAnimation = Convert.ToInt32(animationNode.Attributes.GetNamedItem("rIndex").Value);
                        animationProperties.IndexForAnimation = Convert.ToInt32(animationNode.Attributes.GetNamedItem("rIndex").Value);
                    }
                }
                else
                {
                    if (animationNode.Attributes.GetNamedItem("index") != null)
                    {
                        animationProperties.IndexForAnimation = Convert.ToInt32(animationNode.Attributes.GetNamedItem("index").Value);
                        animationProperties.IndexForRAnimation = Convert.ToInt32(animationNode.Attributes.GetNamedItem("index").Value);
                    }
                }

                if (animationNode.Attributes.GetNamedItem("exit") != null)
                {
                    // Either "msotrue" or "true", lowercased and trimmed, marks an exit animation;
                    // any other value means entry.
                    if (animationNode.Attributes.GetNamedItem("exit").Value.ToLower().Trim() == "msotrue" || animationNode.Attributes.GetNamedItem("exit").Value.ToLower().Trim() == "true")
                        animationProperties.IsExit = true;
                    else
                        animationProperties.IsExit = false;
                }

                animationProperties.AnimationOnObject = objectType;


                #region Effect Type
                // The effect type is also kept in animationType because an over-long duration is
                // replaced by SetFrameNumber's value for it.
                XmlNode effectTypeNode = xmldoc.SelectSingleNode("//effecttype");
                if (effectTypeNode != null)
                {
                    animationProperties.EffectType = effectTypeNode.InnerText;
                    animationType = animationProperties.EffectType; 
                }
                effectTypeNode = null;
                #endregion
                #region Effect Start
                effectTypeNode = xmldoc.SelectSingleNode("//advancemode");
                if (effectTypeNode != null)
                {
                    animationProperties.AdvanceOnClickName = effectTypeNode.InnerText;
                    advanceMode = animationProperties.AdvanceOnClickName;
                }


                // The advance mode is appended even when advancemode is absent, in which case the
                // timing string begins with the separator alone.
                setTimingForAnimation.Append(animationProperties.AdvanceOnClickName + sepDecimalVal.ToString());
                effectTypeNode = null;
                effectTypeNode = xmldoc.SelectSingleNode("//advancemode");
                if (effectTypeNode != null)
                {
                    if (effectTypeNode.InnerText.ToLower().Trim() == "pageclick")
                        animationProperties.AdvanceOnClick = true;
                    else
                        animationProperties.AdvanceOnClick = false;
                }

                effectTypeNode = null;
                // The rehearsal flag switches to the rstarttime element; an absent start element
                // leaves StartTime at 0 and adds no field to the timing string.
                if (useRehearsTimings)
                    effectTypeNode = xmldoc.SelectSingleNode("//rstarttime");
                else
                    effectTypeNode = xmldoc.SelectSingleNode("//starttime");

                if (effectTypeNode != null)
                {
                    animationProperties.StartTime = Convert.ToDouble(effectTypeNode.InnerText);
                    setTimingForAnimation.Append(animationProperties.StartTime + sepDecimalVal.ToString());
                }
                #endregion
                #region Effect Duration
                effectTypeNode = null;
                effectTypeNode = xmldoc.SelectSingleNode("//duration");
                if (effectTypeNode != null)
                {

                    // Durations below 50 become 50, above 10000 become the per-effect value,
                    // others pass unchanged; e.g. 20 gives 50, 15000 for ppEffectFlashOnceMedium
                    // gives 600, and 800 stays 800.
                    if (Convert.ToDouble(effectTypeNode.InnerText) < 50)
                    {
                        isDurationSet = true;
                        animationProperties.Duration = 50;//min value for pp
                    }
                    else if (Convert.ToDouble(effectTypeNode.InnerText) > 10000)
                    {
                        isDurationSet = true;
                        animationProperties.Duration = SetFrameNumber(animationType);
                    }
                    else
                        animationProperties.Duration = Convert.ToDouble(effectTypeNode.InnerText);
                    setTimingForAnimation.Append(animationProperties.Duration + sepDecimalVal.ToString());
                }
                #endregion
                #region Effect end
                effectTypeNode = null;
                if (useRehearsTimings)
                    effectTypeNode = xmldoc.SelectSingleNode("//rend");
                else
                    effectTypeNode = xmldoc.SelectSingleNode("//end");

                if (effectTypeNode != null)
                {
                    // After clamping, the end is always start plus duration; e.g. start 1000 and a
                    // read duration of 30 give 1050 whatever the end element says.
                    if (isDurationSet)
                        animationProperties.EndTime = animationProperties.StartTime + animationProperties.Duration;
                    else
                    {
                        // An end not later than the start is replaced; e.g. start 1000, end 900
                        // and duration 400 give 1400, while end 1500 would be kept.
                        if ((Convert.ToDouble(effectTypeNode.InnerText) - animationProperties.StartTime) <= 0)
                            animationProperties.EndTime = animationProperties.StartTime + animationProperties.Duration;
                        else
                            animationProperties.EndTime = Convert.ToDouble(effectTypeNode.InnerText);
                    }
                    // With advance mode "pageClick", start 0, duration 500, end 500 and a "."
                    // decimal separator the finished string reads "pageClick,0,500,500".
                    setTimingForAnimation.Append(animationProperties.EndTime);
                }
                #endregion
                #region Effect repeatcount
                effectTypeNode = null;
                // Convert.ToInt32 throws on non-integer text, which ends in the general catch.
                effectTypeNode = xmldoc.SelectSingleNode("//repeatcount");
                if (effectTypeNode != null)
                    animationProperties.RepeatCount = Convert.ToInt32(effectTypeNode.InnerText);
                #endregion
                #region Effect whether visible
                effectTypeNode = null;
                effectTypeNode = xmldoc.SelectSingleNode("//visible");
                if (effectTypeNode != null)
                {
                    // Only the text "f" (ignoring case and spaces) hides the element; any other
                    // text, even empty, makes it visible.
                    if (effectTypeNode.InnerText.ToLower().Trim() == "f")
                        animationProperties.IsVisible = false;
                    else
                        animationProperties.IsVisible = true;
                }
                #endregion
                #region Effect whether afterEffect
                effectTypeNode = null;
                // The capitalised spelling is tried first here, the reverse of AfterEffect's
                // order; OuterXml makes this element the root of the fragment the child parser
                // loads, and a child failure reaches the general catch below and is rewrapped.
                effectTypeNode = xmldoc.SelectSingleNode("//EffectInfo");
                if (effectTypeNode == null)
                    effectTypeNode = xmldoc.SelectSingleNode("//effectinfo");

                if (effectTypeNode != null)
                {
                    AfterEffect afterEffect = new AfterEffect();
                    afterEffect.CmExcep = cmExcep;
                    animationProperties.SetAfterEffectObject = afterEffect.parseAfterEffect(effectTypeNode.OuterXml,extraTags);
                }
                #endregion
                #region Effect effectparams
                effectTypeNode = null;
                effectTypeNode = xmldoc.SelectSingleNode("//effectparams");
                if (effectTypeNode != null)
                {
                    // The same exception object is handed down so a failure in the child is
                    // recorded on it before being thrown back here.
                    AfterEffectParameters params1 = new AfterEffectParameters();
                    params1.CmExcep = cmExcep;
                    animationProperties.GetAfterEffectParamsValue = params1.parseAfterEffectParams(effectTypeNode.OuterXml);
                }
                #endregion

                //set timing for animation
                try
                {
                    // animesList is the same SortedList object the caller passed, so the changes
                    // below are made in place; its indexer yields null for a key not yet present.
                    System.Collections.SortedList animesList = animationTiming;
                    if (useRehearsTimings)
                    {
                        if (animesList[animationProperties.IndexForRAnimation] != null)
                        {
                            ArrayList tempAnimeList = (ArrayList)animesList[animationProperties.IndexForRAnimation];
                            // Within one index, a pageclick entry is placed first and every other
                            // entry goes to the end; e.g. an existing "afterPrevious,..." entry
                            // followed by a "pageClick,..." one leaves the pageClick entry at
                            // position 0.
                            if (advanceMode.ToLower().Trim() == "pageclick")
                                tempAnimeList.Insert(0, setTimingForAnimation.ToString());
                            else if (advanceMode.ToLower().Trim() == "afterprevious")
                                tempAnimeList.Insert(tempAnimeList.Count, setTimingForAnimation.ToString());
                            else
                                tempAnimeList.Add(setTimingForAnimation.ToString());

                            // The updated list is stored back under the same key by removing the
                            // entry and adding it again.
                            animesList.Remove(animationProperties.IndexForRAnimation);
                            animesList.Add(animationProperties.IndexForRAnimation, tempAnimeList);
                        }
                        else
                        {
                            // First animation for this index: a new list holding just this timing
                            // string.
                            ArrayList tempAnimeList = new ArrayList();
                            tempAnimeList.Add(setTimingForAnimation.ToString());
                            animesList.Add(animationProperties.IndexForRAnimation, tempAnimeList);
                        }
                    }
                    else
                    {
                        if (animesList[animationProperties.IndexForAnimation] != null)
                        {
                            ArrayList tempAnimeList = (ArrayList)animesList[animationProperties.IndexForAnimation];
                            // Outside rehearsal mode the ordering rule is the same, with any mode
                            // other than pageclick appended at the end.
                            if (advanceMode.ToLower().Trim() == "pageclick")
                                tempAnimeList.Insert(0, setTimingForAnimation.ToString());
                            else if (advanceMode.ToLower().Trim() == "afterprevious")
                                tempAnimeList.Insert(tempAnimeList.Count, setTimingForAnimation.ToString());
                            else
                                tempAnimeList.Insert(tempAnimeList.Count, setTimingForAnimation.ToString());

                            animesList.Remove(animationProperties.IndexForAnimation);
                            animesList.Add(animationProperties.IndexForAnimation, tempAnimeList);
                        }
                        else
                        {
                            ArrayList tempAnimeList = new ArrayList();
                            tempAnimeList.Add(setTimingForAnimation.ToString());
                            animesList.Add(animationProperties.IndexForAnimation, tempAnimeList);
                        }
                    }
                    animationTiming = animesList;
                    // Empties the builder once its text has been stored.
                    setTimingForAnimation.Remove(0, setTimingForAnimation.Length);
                }
                catch (NullReferenceException ex)
                {
                    // A null timing list lands here; the new exception is thrown out of this inner
                    // block into the outer general catch, which wraps it again into another new
                    // RensaLioException carrying the same message. Unlike the two child parsers,
                    // no log entry is written.
                    cmExcep = new RensaLioException();
                    cmExcep.CustomisedMessage = ex.Message;
                    cmExcep.Description = ex.ToString();
                    cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                    throw cmExcep;
                }
            }
            catch (XmlException ex)
            {
                // Malformed XML from LoadXml: a new exception is built from the message and full
                // text and thrown without logging.
                cmExcep = new RensaLioException();
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString();
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                throw cmExcep;
            }
            catch (Exception ex)
            {
                // Also catches RensaLioExceptions thrown by the child parsers or by the inner
                // catch, replacing each with a new one that keeps only its message and text.
                cmExcep = new RensaLioException();
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString();
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                throw cmExcep;
            }
            finally
            {
                xmldoc = null;
            }
            return animationProperties;
        }
        #region Set Frame Type
        /// <summary>
        /// Supplies the replacement duration for an effect whose read duration exceeds 10000; the
        /// name is matched exactly and case-sensitively.
        /// </summary>
        internal int SetFrameNumber(string animationType)
        {
            switch (animationType)
            {
                case "ppEffectFlyFromBottom":
                    return 1000;
                case "ppEffectFlyFromRight":
                    return 1000;
                case "ppEffectFlyFromLeft":
                    return 1000;
                case "ppEffectFlyFromTop":
                    return 1000;
                case "ppEffectFlyFromBottomLeft":
                    return 1000;
                case "ppEffectFlyFromBottomRight":
                    return 1000;
                case "ppEffectFlyFromTopLeft":
                    return 1000;
                case "ppEffectFlyFromTopRight":
                    return 1000;
                case "ppEffectSwivel":
                    return 1000;
                case "ppEffectCut":
                    return 1000;
                case "ppEffectBlindsHorizontal":
                    return 1000;
                case "ppEffectBlindsVertical":
                    return 1000;
                case "ppEffectBoxIn":
                    return 1000;
                case "ppEffectBoxOut":
                    return 1000;
                case "ppEffectCheckerboardAcross":
                    return 1000;
                case "ppEffectCheckerboardDown":
                    return 1000;
                case "Custom":
                    return 1000;
                case "ppEffectCrawlFromDown":
                    return 1000;
                case "ppEffectCrawlFromUp":
                    return 1000;
                case "ppEffectCrawlFromLeft":
                    return 1000;
                case "ppEffectCrawlFromRight":
                    return 1000;
                case "ppEffectDissolve":
                    return 1000;
                // The three flash speeds are the only listed types that differ: fast 300, medium
                // 600, slow 1000.
                case "ppEffectFlashOnceFast":
                    return 300;
                case "ppEffectFlashOnceMedium":
                    return 600;
                case "ppEffectFlashOnceSlow":
                    return 1000;
                case "ppEffectPeekFromDown":
                    return 1000;
                case "ppEffectPeekFromUp":
                    return 1000;
                case "ppEffectPeekFromLeft":
                    return 1000;
                case "ppEffectPeekFromRight":
                    return 1000;
                case "ppEffectRandomBarsHorizontal":
                    return 1000;
                case "ppEffectRandomBarsVertical":
                    return 1000;
                case "ppEffectSpiral":
                    return 1000;
                case "ppEffectSplitHorizontalIn":
                    return 1000;
                case "ppEffectSplitHorizontalOut":
                    return 1000;
                case "ppEffectSplitVerticalIn":
                    return 1000;
                case "ppEffectSplitVerticalOut":
                    return 1000;
                case "ppEffectStretchAcross":
                    return 1000;
                case "ppEffectStretchDown":
                    return 1000;
                case "ppEffectStretchUp":
                    return 1000;
                case "ppEffectStretchLeft":
                    return 1000;
                case "ppEffectStretchRight":
                    return 1000;
                case "ppEffectStripsLeftDown":
                    return 1000;
                case "ppEffectStripsLeftUp":
                    return 1000;
                case "ppEffectStripsRightDown":
                    return 1000;
                case "ppEffectStripsRightUp":
                    return 1000;
                case "ppEffectWipeDown":
                    return 1000;
                case "ppEffectWipeUp":
                    return 1000;
                case "ppEffectWipeLeft":
                    return 1000;
                case "ppEffectWipeRight":
                    return 1000;
                case "ppEffectZoomIn":
                    return 1000;
                case "ppEffectZoomCenter":
                    return 1000;
                case "ppEffectZoomInSlightly":
                    return 1000;
                case "ppEffectZoomOut":
                    return 1000;
                case "ppEffectZoomBottom":
                    return 1000;
                case "ppEffectZoomOutSlightly":
                    return 1000;
                case "ppEffectRandom":
                    return 1000;
                // Any unlisted name, including the empty string left when no effecttype element
                // exists, gets 500.
                default:
                    return 500;
            }
        }
        #endregion
        public void Dispose()
        {
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return null;
        }
    }
}
