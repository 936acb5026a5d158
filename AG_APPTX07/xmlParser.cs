/*
 * Helper methods that keep a small XML file on disk. Each method loads the file, changes it, and
 * saves it again, so no document is kept between calls. CreateXmlFile writes a new file with one
 * root element. CreateElementNode builds a detached element, and AddElement imports that element
 * and appends it under the node matched by an XPath. GetSlideElement returns a node from a freshly
 * loaded copy of the file. Errors are shown in a message box and swallowed.
 */
using System;
using System.Xml;
using System.Collections;
using ppt = Microsoft.Office.Interop.PowerPoint;
using System.Windows.Forms;

namespace PRIRIRIO.PPT2XML
{
	public class xmlParser
	{

		internal void CreateXmlFile(string strFilePath, string strRootElementName, Hashtable htAttributesList)
		{
			try
			{
				XmlDocument doc = new XmlDocument(); 
				doc.PreserveWhitespace=true;

				XmlElement root = doc.CreateElement(strRootElementName);
				
				if(htAttributesList != null)
				{
					foreach(DictionaryEntry objAttribute in htAttributesList)
					{
						XmlAttribute attrTemp = doc.CreateAttribute(objAttribute.Key.ToString());				
					
						attrTemp.Value = objAttribute.Value.ToString();
						root.Attributes.Append(attrTemp);
					}
				}
				doc.AppendChild(root); 

				doc.Save(strFilePath); 
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
				
		/// <summary>
		/// The element belongs to a temporary document, so it must be imported before it goes into
		/// another document. Both AddElement overloads do this import. On failure the method
		/// returns null.
		/// </summary>
		internal XmlElement CreateElementNode(string ElementName, string ElementText)
		{
			XmlElement el=null;
			try
			{			
				XmlDocument doc = new XmlDocument(); 
				doc.PreserveWhitespace=true;
				
				el = doc.CreateElement(ElementName);

				if(ElementText!=null)
					el.InnerText = ElementText;
				
				doc = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			
			return el;
		}
		
		/// <summary>
		/// Returns null when the file cannot be loaded or nothing matches. Changes to the node take
		/// effect only after its OwnerDocument is saved.
		/// </summary>
		internal XmlNode GetSlideElement(string xmlFilePath, string xPath)
		{
			XmlNode oNode=null;
			try
			{
				XmlDocument doc = new XmlDocument(); 
				// Turning off the resolver stops Load from fetching any external resources the
				// file refers to.
				doc.XmlResolver = null;

				doc.PreserveWhitespace=true;
				doc.Load(xmlFilePath);

				oNode = doc.SelectSingleNode(xPath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			
			return oNode;
		}		
		
		#region AddElement
		
		/// <summary>
		/// If the XPath matches nothing, AppendChild on the null node throws, and the file is left
		/// unsaved and unchanged.
		/// </summary>
		internal void AddElement(string strXmlFilePath, string xPath, XmlNode XmElementNode)
		{
			try
			{
				XmlDocument doc = new XmlDocument(); 
				doc.XmlResolver = null;
				
				doc.PreserveWhitespace=true;
				doc.Load(strXmlFilePath);

				XmlNode nodeRoot = doc.SelectSingleNode(xPath);

				XmlNode importedNode = doc.ImportNode(XmElementNode,true);

				nodeRoot.AppendChild(importedNode);

				doc.Save(strXmlFilePath); 
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}	
		
		/// <summary>
		/// An XmlElement argument binds to this overload, because it is more specific than the
		/// XmlNode one. Its behaviour is the same.
		/// </summary>
		internal void AddElement(string strXmlFilePath, string xPath, XmlElement XmElementNode)
		{
			try
			{
				XmlDocument doc = new XmlDocument(); 
				doc.XmlResolver = null;

				doc.PreserveWhitespace=true;
				doc.Load(strXmlFilePath);
			
				XmlNode nodeRoot = doc.SelectSingleNode(xPath);

				XmlNode importedNode = doc.ImportNode(XmElementNode,true);

				nodeRoot.AppendChild(importedNode);

				doc.Save(strXmlFilePath); 
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		#endregion
	}
}
