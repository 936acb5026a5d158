/*
 * Reads, builds and updates XML files on disk, and converts colour values to text for them. Every
 * method that touches a file loads it into a new XmlDocument, changes it and saves it back, so no
 * document is kept between calls. Elements made by the CreateElementNode overloads belong to their
 * own documents and are imported by AddElement before they are appended. Errors never leave a
 * method: each catch fills in and logs the shared exception object, then the method returns
 * nothing, null or an empty string.
 */
using System;
using System.Collections;
using System.Xml;
using System.Drawing;

using WelteVan.APException;
using System.Linq;

namespace PRIRIRIO.PPT2XML
{
    /// <summary>
    /// Provide parser to read write and update XML file.
    /// </summary>
    class XmDomParser
    {
        /// <summary>
        /// Shared logger used by every catch block. It must be set through SetExceptionObject
        /// before any call that can fail, or the catch block itself would throw.
        /// </summary>
        private RensaLioException objException;

        public RensaLioException SetExceptionObject { set { objException = value; } }

        internal XmDomParser()
        {

        }

        /// <summary>
        /// Create XML File with root XML element
        /// </summary>
        /// <param name="strFilePath">Path of new XML file to create</param>
        /// <param name="strRootElementName">Name of root element</param>
        internal void CreateXmlFile(string strFilePath, string strRootElementName)
        {
            try
            {
                // Builds the new document in memory and saves it over any file already at the
                // path.
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                XmlElement rootElt = xmDomT.CreateElement(strRootElementName);
                xmDomT.AppendChild(rootElt);
                // The UTF-16 declaration is inserted before the root so it is the first node
                // written.
                XmlDeclaration xmInsruction = xmDomT.CreateXmlDeclaration("1.0", "UTF-16", null);
                xmDomT.InsertBefore(xmInsruction, rootElt);
                xmDomT.Save(strFilePath);

            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Creating XML file.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_CreateXmlFile(s,s)");
            }
            finally
            {

            }
        }


        /// <summary>
        /// Unlike the two-argument overload, this writes no XML declaration. The root gets one
        /// attribute per Hashtable entry, in the Hashtable's own order, which is not fixed. A null
        /// entry value makes ToString throw, and then nothing is saved.
        /// </summary>
        internal void CreateXmlFile(string strFilePath, string strRootElementName, Hashtable htAttributesList)
        {
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                XmlElement rootElt = xmDomT.CreateElement(strRootElementName);
                if (htAttributesList != null)
                {
                    XmlAttribute xmlAt1;

                    foreach (DictionaryEntry entry in htAttributesList)
                    {
                        xmlAt1 = xmDomT.CreateAttribute(entry.Key.ToString());
                        xmlAt1.Value = entry.Value.ToString();
                        rootElt.Attributes.Append(xmlAt1);
                    }
                }

                xmDomT.AppendChild(rootElt);
                xmDomT.Save(strFilePath);

            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Creating XML file.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_CreateXmlFile(s,s,h)");
            }
        }

        /// <summary>
        /// Add new XML element to existing XML file at specified path.
        /// </summary>
        /// <param name="strXmlFilePath">XML file path</param>
        /// <param name="xPath">xpath to element. This parameter specifies the parent element.</param>
        /// <param name="XmElementNode">XML Element to add to parent element.</param>
        internal void AddElement(string strXmlFilePath, string xPath, XmlNode XmElementNode)
        {
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                // PreserveWhitespace keeps the file's existing spacing when it is saved again.
                // With XmlResolver null, external resources named in the file are not fetched.
                xmDomT.PreserveWhitespace = true;
                xmDomT.XmlResolver = null;
                xmDomT.Load(strXmlFilePath);
                // If the xPath matches nothing, n1 is null and AppendChild throws. The error is
                // logged and the file is left unchanged.
                XmlNode n1 = xmDomT.SelectSingleNode(xPath);
                // The node comes from a different XmlDocument, so it must be imported (deep, with
                // children) before it can be appended here.
                XmlNode n2 = xmDomT.ImportNode(XmElementNode, true);
                n1.AppendChild(n2);
                xmDomT.Save(strXmlFilePath);
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Adding XML Element.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_AddElement");
            }
            finally
            {

            }
        }

        /// <summary>
        /// Add new XML element to existing XML file at specified path.
        /// </summary>
        /// <param name="strXmlFilePath">XML file path</param>
        /// <param name="xPath">xpath to element. This parameter specifies the parent element.</param>
        /// <param name="XmElementNode">XML Element to add to parent element.</param>
        internal void AddElement(string strXmlFilePath, string xPath, XmlElement XmElementNode)
        {
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmDomT.XmlResolver = null;
                xmDomT.Load(strXmlFilePath);
                XmlNode n1 = xmDomT.SelectSingleNode(xPath);
                XmlNode n2 = xmDomT.ImportNode(XmElementNode, true);
                n1.AppendChild(n2);
                xmDomT.Save(strXmlFilePath);
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Adding XML Element.";
                // Differs from the XmlNode overload only in adding the xPath to the logged
                // description, which helps find which parent was missing.
                objException.Description = ex.ToString() + "    " + xPath ;
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_AddElement");
            }
            finally
            {

            }
        }
        /// <summary>
        /// Sets attributes on the first node matching xPath and saves the file.
        /// XmlAttributeCollection.Append replaces an attribute that has the same name, so existing
        /// values are overwritten rather than duplicated. A null Hashtable throws inside the loop
        /// and is logged.
        /// </summary>
        internal void AddAttribute(string strXmlFilePath, string xPath, Hashtable htAttributelist)
        {
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmDomT.XmlResolver = null;
                xmDomT.Load(strXmlFilePath);
                XmlNode n1 = xmDomT.SelectSingleNode(xPath);

                if (n1 != null)
                {
                    XmlAttribute xmlAt1;

                    foreach (DictionaryEntry entry in htAttributelist)
                    {
                        xmlAt1 = xmDomT.CreateAttribute(entry.Key.ToString());
                        xmlAt1.Value = entry.Value.ToString();
                        n1.Attributes.Append(xmlAt1);
                    }
                    // The save happens only when the node was found, so a missed xPath leaves the
                    // file untouched.
                    xmDomT.Save(strXmlFilePath);
                }
                else
                {
                    objException.CustomisedMessage = "Unable to update bullet Info.";
                    objException.Description = "Table Text bullet.";
                    objException.WriteLog(objException.SetLogFilePath, "xmDomParser_AddAttribute");
                }
                xmDomT = null;
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Adding XML Attribute.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_AddAttribute");
            }
            finally
            {

            }
        }

        /// <summary>
        /// Loads the file only so that the new element is owned by that document. The element is
        /// returned without being attached to it, and nothing is saved. It returns null if the load
        /// or any attribute step fails.
        /// </summary>
        internal XmlElement CreateElementNode(string strXmlFilePath, string ElementName, Hashtable htAttributesList)
        {
            XmlElement xmEle = null;
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmDomT.XmlResolver = null;
                xmDomT.Load(strXmlFilePath);
                xmEle = xmDomT.CreateElement(ElementName);
                if (htAttributesList != null)
                {
                    XmlAttribute xmlAt1;

                    foreach (DictionaryEntry entry in htAttributesList)
                    {
                        xmlAt1 = xmDomT.CreateAttribute(entry.Key.ToString());
                        xmlAt1.Value = entry.Value.ToString();
                        xmEle.Attributes.Append(xmlAt1);
                    }
                }
                xmDomT = null;
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Creating XML Node.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_CreateElementNode(s,s,h)");
            }
            finally
            {
            }
            return xmEle;
        }

        /// <summary>
        /// Same as the file-based overload but with a new, empty owner document. Callers such as
        /// AddElement import the element before using it.
        /// </summary>
        internal XmlElement CreateElementNode(string ElementName, Hashtable htAttributesList)
        {
            XmlElement xmEle = null;
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmEle = xmDomT.CreateElement(ElementName);
                if (htAttributesList != null)
                {
                    XmlAttribute xmlAt1;

                    foreach (DictionaryEntry entry in htAttributesList)
                    {
                        xmlAt1 = xmDomT.CreateAttribute(entry.Key.ToString());
                        xmlAt1.Value = entry.Value.ToString();
                        xmEle.Attributes.Append(xmlAt1);
                    }
                }
                xmDomT = null;
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Creating XML Node.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_CreateElementNode(s,h)");
            }
            finally
            {
            }
            return xmEle;
        }

        /// <summary>
        /// Creates XmlELementNode
        /// </summary>
        /// <param name="ElementName">XML element name</param>
        /// <param name="ElementText">XML element </param>
        /// <returns></returns>
        internal XmlElement CreateElementNode(string ElementName, string ElementText)
        {
            XmlElement xmEle = null;
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmEle = xmDomT.CreateElement(ElementName);
                // A null text leaves the element empty. Setting InnerText stores the text as a
                // text node, and its markup characters are escaped when it is written.
                if (ElementText != null)
                    xmEle.InnerText = ElementText;
                xmDomT = null;
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Creating XML Node.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_CreateElementNode(s,s)");
            }
            finally
            {
            }
            return xmEle;
        }

        /// <summary>
        /// When isCData is true, the text goes into a CDATA section, so it is written as it is
        /// instead of being escaped. The log tag repeats the one from the (s,s) overload.
        /// </summary>
        internal XmlElement CreateElementNode(string ElementName, string ElementText, bool isCData)
        {
            XmlElement xmEle = null;
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmEle = xmDomT.CreateElement(ElementName);

                if (ElementText != null)
                {
                    if (isCData)
                    {
                        XmlCDataSection newCdata = xmDomT.CreateCDataSection(ElementText);
                        xmEle.AppendChild(newCdata);
                    }
                    else
                        xmEle.InnerText = ElementText;
                }
                xmDomT = null;
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Creating XML Node.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_CreateElementNode(s,s)");
            }
            finally
            {
            }
            return xmEle;
        }

        /// <summary>
        /// Get XML element at specifed paths.
        /// </summary>
        /// <param name="xmlFilePath">XML file path</param>
        /// <param name="xPath">xpath to element</param>
        /// <returns></returns>
        internal XmlNode GetSlideElement(string xmlFilePath, string xPath)
        {
            XmlNode xmNodeSlide = null;
            try
            {
                XmlDocument xmDomT = new XmlDocument();
                xmDomT.PreserveWhitespace = true;
                xmDomT.XmlResolver = null;
                xmDomT.Load(xmlFilePath);
                xmNodeSlide = xmDomT.SelectSingleNode(xPath);
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Fetching XML Node.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_GetSlideElement");
            }
            return xmNodeSlide;
        }

        /// <summary>
        /// Splits the value into its low, middle and high bytes and writes each as three decimal
        /// digits, in that order. For example, 0x123456 (1193046) gives remainder 86 and quotient
        /// 4660, then 52, then 1193046 / 65536 = 18 with 18 % 256 = 18. The result is "086052018".
        /// </summary>
        internal string converttoRGB(long ColorValue)
        {
            try
            {
                string Red, Blue, Green;
                long temp1, temp2;
                // DivRem returns the quotient and puts the remainder (the low byte) in temp1. The
                // quotient is passed on to get the next byte.
                long red = System.Math.DivRem(ColorValue, 0x100, out temp1);
                Red = temp1.ToString("000").Substring(0, 3);
                long blue = System.Math.DivRem(red, 0x100, out temp1);
                Blue = temp1.ToString("000").Substring(0, 3);
                // The third byte is taken again from the original value: dividing by 65536 drops
                // the two lower bytes, and the next DivRem keeps only its low 8 bits.
                long green = System.Math.DivRem(ColorValue, 0x10000, out temp1);
                temp1 = System.Math.DivRem(green, 0x100, out temp2);
                Green = temp2.ToString("000").Substring(0, 3);
                return Red + Blue + Green;
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Converting color Value.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_converttoRGB");
                return "";
            }
        }
        internal string ToHtmlColor(Color color)
        {
            try
            {
                // The == operator on Color also compares how the colour was made, not only its
                // ARGB value. So this match is for the predefined Transparent colour.
                if (Color.Transparent == color) return "Transparent";
                else return ("#" + (color.ToArgb() & 0xFFFFFF).ToString("X6"));
            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Converting HTML color Value.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_ToHtmlColor");
                return "";
            }
        }

        /// <summary>
        /// Appends each element to the node at xPath through AddElement. Each element causes a
        /// separate load and save of the file. A failure inside AddElement is logged there and the
        /// loop goes on.
        /// </summary>
        internal void AddAnimations(string xmlFilePath, string xPath, ArrayList alistAnimations)
        {
            try
            {
                if (alistAnimations != null)
                {
                    for (int i = 0; i < alistAnimations.Count; i++)
                    {
                        // The cast picks the XmlElement overload of AddElement. An item that is
                        // not an XmlElement throws InvalidCastException here, and that stops the
                        // remaining items.
                        XmlElement xmEle = (XmlElement)alistAnimations[i];
                        AddElement(xmlFilePath, xPath, xmEle);
                    }
                }

            }
            catch (Exception ex)
            {
                objException.CustomisedMessage = "Error Adding animations.";
                objException.Description = ex.ToString();
                objException.WriteLog(objException.SetLogFilePath, "xmDomParser_AddAnimations");
            }
        }
    }
}
