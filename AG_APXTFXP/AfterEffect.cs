/*
 * Reads the attributes of an effect-info XML element into a fresh AfterEffect object, turning the
 * "msotrue" flags into booleans and dropping the sound name when the caller's ExtraTags asks to
 * exclude sounds. A caller creates an instance, assigns CmExcep, then calls parseAfterEffect and
 * uses the returned object, which is not the instance the call is made on. A parsing failure is
 * copied onto the assigned RensaLioException, logged and thrown as that same object. Constructing
 * any instance also changes the current thread's culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Collections;
using System.Xml;
using WelteVan.APException;
namespace WelteVan.CM.Rebuild.Flash
{
    [CLSCompliant(true)]
    internal class AfterEffect : IDisposable, IEnumerable
    {
        /// <summary>
        /// Raw text of the aftereffect attribute, copied without any conversion.
        /// </summary>
        internal string afterEffectInfo;
        internal bool isAnimateBkGround;
        internal bool isAnimateRev;
        internal string animateUnit;
        internal string chartEffectLevel;
        internal string soundEffectName;
        /// <summary>
        /// Exception object supplied by the caller through CmExcep; parseAfterEffect fills it in
        /// and throws it on failure, so it has to be assigned before parsing.
        /// </summary>
        internal RensaLioException cmExcep;
        /// <summary>
        /// Write-only, so the exception object can be handed in but not read back through this
        /// property.
        /// </summary>
        internal RensaLioException CmExcep
        {
            set
            {
                cmExcep = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get after effect info value
        /// </summary>
        internal string AfterEffectInfo
        {
            get
            {
                return afterEffectInfo;
            }
            set
            {
                afterEffectInfo = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get Is Animate BkGround value
        /// </summary>
        internal bool IsAnimateBkGround
        {
            get
            {
                return isAnimateBkGround;
            }
            set
            {
                isAnimateBkGround = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get Is Animate Rev value
        /// </summary>
        internal bool IsAnimateRev
        {
            get
            {
                return isAnimateRev;
            }
            set
            {
                isAnimateRev = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get Animate Unit value
        /// </summary>
        internal string AnimateUnit
        {
            get
            {
                return animateUnit;
            }
            set
            {
                animateUnit = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get Chart Effect Level value
        /// </summary>
        internal string ChartEffectLevel
        {
            get
            {
                return chartEffectLevel;
            }
            set
            {
                chartEffectLevel = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get Sound Effect Name value
        /// </summary>
        internal string SoundEffectName
        {
            get
            {
                return soundEffectName;
            }
            set
            {
                soundEffectName = value;
            }
        }

        /// <summary>
        /// The Constructor of this class
        /// </summary>
        public AfterEffect()
        {
            // Every construction, including the one inside parseAfterEffect, replaces the calling
            // thread's CurrentCulture with the culture named by StringConstants.REGIONAL_ENGLISH,
            // and that culture then governs ToLower and number conversions on the thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(StringConstants.REGIONAL_ENGLISH);
        }

        /// <summary>
        /// Used to parse after effect properties from xml
        /// </summary>
        /// <param name="xmlAfterEffect">Corresponding effect xml</param>
        /// <returns>After Effect object</returns>
        internal AfterEffect parseAfterEffect(string xmlAfterEffect, ExtraTags extraTags)
        {
            // Parsed values go into this new instance; any attribute that is absent leaves its
            // default, so strings stay null and both flags stay false.
            AfterEffect afterEffect = new AfterEffect();
            XmlDocument xmldoc = null;
            try
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlAfterEffect);
                // The // path matches the first element with this name anywhere in the fragment;
                // the lowercase spelling is tried first and the capitalised one only when that
                // finds nothing. If neither exists, effectNode is null and the attribute reads
                // below fail into the general catch.
                XmlNode effectNode = xmldoc.SelectSingleNode("//effectinfo");
                if (effectNode == null)
                    effectNode = xmldoc.SelectSingleNode("//EffectInfo");

                if (effectNode.Attributes.GetNamedItem("aftereffect") != null)
                    afterEffect.AfterEffectInfo = effectNode.Attributes.GetNamedItem("aftereffect").Value;

                if (effectNode.Attributes.GetNamedItem("animatebkgrnd") != null)
                {
                    // Only a value equal to "msotrue" after lowercasing and trimming gives true,
                    // so " MsoTrue " counts while "true" or "msoFalse" give false.
                    if (effectNode.Attributes.GetNamedItem("animatebkgrnd").Value.ToLower().Trim() == "msotrue")
                        afterEffect.IsAnimateBkGround = true;
                    else
                        afterEffect.IsAnimateBkGround = false;
                }


                if (effectNode.Attributes.GetNamedItem("animatetextinrev") != null)
                {
                    if (effectNode.Attributes.GetNamedItem("animatetextinrev").Value.ToLower().Trim() == "msotrue")
                        afterEffect.IsAnimateRev = true;
                    else
                        afterEffect.IsAnimateRev = false;
                }

                if (effectNode.Attributes.GetNamedItem("charteffectlevel") != null)
                    afterEffect.ChartEffectLevel = effectNode.Attributes.GetNamedItem("charteffectlevel").Value;

                // A present but empty sound name and an excluded sound both end as an empty
                // string, while an absent attribute leaves the property null;
                // soundeffectname="chime" with ExcludeSounds false keeps "chime".
                if (effectNode.Attributes.GetNamedItem("soundeffectname") != null)
                {
                    if (effectNode.Attributes.GetNamedItem("soundeffectname").Value.Length > 0)
                    {
                        if (extraTags.ExcludeSounds)
                        {
                            afterEffect.SoundEffectName = "";
                        }
                        else
                        {
                            afterEffect.SoundEffectName = effectNode.Attributes.GetNamedItem("soundeffectname").Value;
                        }
                    }
                    else
                    {
                        afterEffect.SoundEffectName = "";
                    }
                }

                if (effectNode.Attributes.GetNamedItem("textuniteffect") != null)
                    afterEffect.AnimateUnit = effectNode.Attributes.GetNamedItem("textuniteffect").Value;
            }
            catch (XmlException ex)
            {
                // Malformed XML from LoadXml arrives here; the message, the full text and the
                // inner exception text (or the word null) are copied onto the shared exception,
                // which is logged with this marker and rethrown as the same object.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "AfterEffect_189");
                throw cmExcep;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing effect node, goes through the same record,
                // log and rethrow steps under a different log marker.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "AfterEffect_197");
                    throw cmExcep;
            }
            finally
            {
                xmldoc = null;
            }
            return afterEffect;
        }
        public void Dispose()
        {
        }
        public IEnumerator GetEnumerator()
        {
            return null;
        }
    }
}
