using System.Xml;
using System.Collections;

namespace WelteVan.CM.Rebuild.Flash
{
    /// <summary>
    /// This Class will create the Appshell xml file
    /// </summary>
    public class CreateXMLDom
    {
        #region Private Members
        /// <summary>
        /// Global Dom variable
        /// </summary>
        private XmlDocument ppt2xml = null;
        /// <summary>
        /// This object hold the parent node 
        /// </summary>
        private XmlElement parentNode = null;
        #endregion
        #region Constructor
        /// <summary>
        /// This is the constructor of the class 
        /// </summary>
        public CreateXMLDom()
        {
            ppt2xml = new XmlDocument();
        }
        #endregion

        /// <summary>
        /// This function will create the XML root/parent node
        /// </summary>
        /// <param name="parentNodeName"></param>
        /// <returns></returns>
        internal XmlElement CreateParentNode(string parentNodeName)
        {
            parentNode = ppt2xml.CreateElement(parentNodeName);
            return parentNode;
        }

        /// <summary>
        /// Beginig of the creation of Appshell xml file
        /// </summary>
        internal void StartCreatingXML(bool bSave, string savePath)
        {
            // With bSave true the document is only written; no declaration is added in this
            // branch, so a caller wanting one must first call with false.
            if (bSave)
            {
                ppt2xml.Save(savePath);
            }
            else
            {
                XmlDeclaration xmldecl;
                xmldecl = ppt2xml.CreateXmlDeclaration("1.0", "UTF-8", null);
                // If the root has not been added yet, DocumentElement is null and the declaration
                // is appended at the end, which still puts it ahead of the root that AddRootNode
                // adds later.
                ppt2xml.InsertBefore(xmldecl, ppt2xml.DocumentElement);

            }
        }
            
        /// <summary>
        /// This function will create the XML node according to the element name
        /// </summary>
        /// <param name="elementName"></param>
        /// <returns></returns>
        internal XmlElement CreatingElementNode(string elementName)
        {
            // Nodes must come from this same document, because AppendChild rejects nodes owned by
            // another XmlDocument.
            XmlElement node = ppt2xml.CreateElement(elementName);
            return node;
        }
        /// <summary>
        /// This function will add multiple attribute for a XML node
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        internal XmlElement AddMultipleAttributes(XmlElement elementName, Hashtable attributeName)
        {
            // Hashtable order is unspecified, so attribute order in the output is not fixed. A
            // null value throws on ToString, and a repeated name overwrites the earlier value.
            foreach (DictionaryEntry de in attributeName)
            {
                elementName.SetAttribute(de.Key.ToString(), de.Value.ToString());
            }
            return elementName;
        }
        /// <summary>
        /// This function will add single attribute for a xml node
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="attributeKey"></param>
        /// <param name="attributeValue"></param>
        /// <returns></returns>
        internal XmlElement AddAttributes(XmlElement elementName, string attributeKey, string attributeValue)
        {
            elementName.SetAttribute(attributeKey, attributeValue);
            return elementName;
        }
        /// <summary>
        /// This function will add text to a XML node
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="textValue"></param>
        /// <param name="isCDATAEntry"></param>
        internal void AddTextToNode(XmlElement elementName, string textValue, bool isCDATAEntry)
        {
            if (isCDATAEntry)
            {
                XmlCDataSection cdataValue = ppt2xml.CreateCDataSection(textValue);
                elementName.AppendChild(cdataValue);
            }
            else
            {
                XmlText xmlCreatedText = ppt2xml.CreateTextNode(textValue);
                elementName.AppendChild(xmlCreatedText);
            }
        }
        /// <summary>
        /// This function will add a xml child node to a xml parent node
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="childNode"></param>
        internal void AddToParentNode(XmlElement parentNode, XmlElement childNode)
        {
            parentNode.AppendChild(childNode);

        }
        /// <summary>
        /// This function will add a XML node to a root node
        /// </summary>
        /// <param name="childNode"></param>
        internal void AddParentNode(XmlElement childNode)
        {
            // Needs CreateParentNode to have run first; otherwise the field is null and this
            // throws.
            parentNode.AppendChild(childNode);
        }
        /// <summary>
        /// This function will add child nodes to the parent notes
        /// </summary>
        internal void AddRootNode()
        {
            // A document holds one element only, so adding a second, different root throws.
            ppt2xml.AppendChild(parentNode);
        }

    }
}
