/*
 * Reads the attributes of an effect-parameters XML element into a fresh AfterEffectParameters
 * object: a numeric amount, an after colour, a direction, a font, a size, a dim colour and a
 * motion path string. A caller constructs an instance, assigns CmExcep, then calls
 * parseAfterEffectParams and uses the returned object, which is separate from the instance the
 * call is made on. Any failure is copied onto the assigned RensaLioException, written to the log
 * and thrown as that object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.Xml;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
    [CLSCompliant(true)]
    internal class AfterEffectParameters : IDisposable, IEnumerable
    {
        /// <summary>
        /// The string fields start as empty strings, so a parameter whose attribute is absent reads
        /// back as "" rather than null; motionPathPoints has no initialiser and stays null, and
        /// amount stays 0.
        /// </summary>
        internal string changedFont = "";
        internal double amount;
        internal string scale = "";
        internal string afterColor = "";
        internal string direction = "";
        internal string dimcolor = "";
        internal string motionPathPoints;

        /// <summary>
        /// Exception object supplied through CmExcep; the parse method fills it in and throws it,
        /// so it has to be assigned before parsing.
        /// </summary>
        internal RensaLioException cmExcep;
        internal RensaLioException CmExcep
        {
            set
            {
                cmExcep = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get Changed Font value
        /// </summary>
        internal string ChangedFont
        {
            get
            {
                return changedFont;
            }
            set
            {
                changedFont = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get After Effect amount
        /// </summary>
        internal double Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get After Effect scale value
        /// </summary>
        internal string Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get After Effect color value
        /// </summary>
        internal string AfterColor
        {
            get
            {
                return afterColor;
            }
            set
            {
                afterColor = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get After Effect Dimmed color value
        /// </summary>
        internal string DimColor
        {
            get
            {
                return dimcolor;
            }
            set
            {
                dimcolor = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get After Effect direction value
        /// </summary>
        internal string Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }
        /// <summary>
        /// This Property is used to set/get After Effect motionpath value
        /// </summary>
        internal string MotionPath
        {
            get
            {
                return motionPathPoints;
            }
            set
            {
                motionPathPoints = value;
            }
        }
        /// <summary>
        /// The Constructor of this class
        /// </summary>
        public AfterEffectParameters()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(StringConstants.REGIONAL_ENGLISH);
        }

        /// <summary>
        /// Used to parse after effect parameters from xml
        /// </summary>
        /// <param name="xmlParamsAfterEffect">Corresponding effect parameters xml</param>
        /// <returns>After Effet object</returns>
        internal AfterEffectParameters parseAfterEffectParams(string xmlParamsAfterEffect)
        {
            // Results are written to this new instance, not to the one the method is called on.
            AfterEffectParameters afterEffect = new AfterEffectParameters();
            XmlDocument xmldoc = null;
            try
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlParamsAfterEffect);
                // Only the lowercase effectparams element is searched, anywhere in the fragment;
                // when it is absent the node is null and the first attribute access fails into the
                // general catch.
                XmlNode effectParamNode = xmldoc.SelectSingleNode("//effectparams");

                if (effectParamNode.Attributes.GetNamedItem("amount") != null)
                {
                    if (effectParamNode.Attributes.GetNamedItem("amount").Value != "")
                        afterEffect.Amount = Convert.ToDouble(effectParamNode.Attributes.GetNamedItem("amount").Value);
                }
                
                if (effectParamNode.Attributes.GetNamedItem("color2") != null)
                {
                    // An empty color2 is ignored so AfterColor keeps "", whereas the attributes
                    // after this one are copied verbatim even when empty.
                    if (effectParamNode.Attributes.GetNamedItem("color2").Value != "")
                        afterEffect.AfterColor = effectParamNode.Attributes.GetNamedItem("color2").Value;
                }

                if (effectParamNode.Attributes.GetNamedItem("direction") != null)
                    afterEffect.Direction = effectParamNode.Attributes.GetNamedItem("direction").Value;

                if (effectParamNode.Attributes.GetNamedItem("newfont") != null)
                    afterEffect.ChangedFont = effectParamNode.Attributes.GetNamedItem("newfont").Value;

                if (effectParamNode.Attributes.GetNamedItem("size") != null)
                    afterEffect.Scale = effectParamNode.Attributes.GetNamedItem("size").Value;

                if (effectParamNode.Attributes.GetNamedItem("dimcolor") != null)
                    afterEffect.DimColor = effectParamNode.Attributes.GetNamedItem("dimcolor").Value;

                // The whole path attribute is kept as one string; no points are split out here.
                if (effectParamNode.Attributes.GetNamedItem("path") != null)
                    afterEffect.MotionPath = effectParamNode.Attributes.GetNamedItem("path").Value;
            }
            catch (XmlException ex)
            {
                // Malformed XML from LoadXml; message, full text and inner exception text (or the
                // word null) go onto the shared exception, which is logged with this marker and
                // rethrown.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "null");
                cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "AfterEffectParam_170");
                throw cmExcep;
            }
            catch (Exception ex)
            {
                // Every other failure, for example a missing element or an unreadable amount,
                // follows the same record, log and rethrow steps with its own marker.
                cmExcep.CustomisedMessage = ex.Message;
                cmExcep.Description = ex.ToString() + "\r\n" + (ex.InnerException != null ? ex.InnerException.ToString() : "null");
                    cmExcep.SetExceptionType = RensaLioException.ExceptionType.Internal;
                cmExcep.WriteLog(cmExcep.SetLogFilePath, "AfterEffectParam_178");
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
