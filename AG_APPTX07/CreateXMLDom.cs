/*
 * Builds one XML document in memory: a caller creates a parent element, builds child elements with
 * attributes and text, appends them under the parent, and attaches the parent as the document
 * root. StartCreatingXML either prepends a UTF-8 declaration or, when bSave is true, writes the
 * document to savePath.
 */
using System.Xml;
using System.Collections;

namespace PRIRIRIO.PPT2XML
{
    internal class CreateXMLDom
    {
        private XmlDocument ppt2xml = null;
        /// <summary>
        /// Set only by CreateParentNode, so that call must come before AddParentNode and
        /// AddRootNode.
        /// </summary>
        private XmlElement parentNode = null;

        internal CreateXMLDom()
        {
            this.ppt2xml = new XmlDocument();
        }

        internal XmlElement CreateParentNode(string parentNodeName)
        {            
            this.parentNode = ppt2xml.CreateElement(parentNodeName);

            return this.parentNode;
        }

        internal void StartCreatingXML(bool bSave, string savePath)
        {
            if (bSave == true)
            {
                this.ppt2xml.Save(savePath);
            }
            else
            {
                XmlDeclaration xmldecl;
                xmldecl = this.ppt2xml.CreateXmlDeclaration("1.0", "UTF-8", null);
                // InsertBefore the root places the declaration first; if no root is attached yet,
                // the reference node is null and the declaration is appended at the end.
                this.ppt2xml.InsertBefore(xmldecl, this.ppt2xml.DocumentElement);
            }
        }

        internal XmlElement CreatingElementNode(string elementName)
        {
            XmlElement child = this.ppt2xml.CreateElement(elementName);
            return child;
        }

        internal XmlElement AddAttributes(XmlElement elementName, Hashtable attributeName)
        {
            // Keys and values are written through ToString, so a null value throws, and setting an
            // attribute name that already exists overwrites it.
            foreach (DictionaryEntry item in attributeName)
                elementName.SetAttribute(item.Key.ToString(), item.Value.ToString());

            return elementName;
        }

        internal void AddTextToNode(XmlElement elementName, string textValue)
        {
            XmlText title = ppt2xml.CreateTextNode(textValue);
            elementName.AppendChild(title);
        }

        internal void AddToParentNode(XmlElement parentNode, XmlElement childNode)
        {
            parentNode.AppendChild(childNode);
        }

        internal void AddParentNode(XmlElement childNode)
        {
            this.parentNode.AppendChild(childNode);
        }

        internal void AddRootNode()
        {
            // An XmlDocument accepts only one document element, so a second call throws.
            this.ppt2xml.AppendChild(this.parentNode);
        }
    }
}
