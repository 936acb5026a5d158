/*
 * Parses one linetext element into a CharacterInfo: its rectangle, rotation, alignment, hyperlink
 * and the text of its first text element. Numbers are read with the invariant number format, so
 * they parse the same under any thread culture. Unlike the audio, table and text-shape parsers,
 * this one adds no screen adjustment to left and top. It also does not catch XML errors, so they
 * reach the caller.
 */
using System;
using System.Xml;
using System.Globalization;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for CharacterInfo.
	/// Information about a run of characters of a text line (position, html formatting, hyperlink).
	/// </summary>
    [CLSCompliant(true)]
	internal class CharacterInfo : IDisposable, System.Collections.IEnumerable
	{
		public CharacterInfo()
		{
			// Sets the current thread to the invariant culture on every construction, including
			// the one parseXml makes.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal string hyperLink = "";
		internal double rotation = 0;
		internal double leftChar = 0;
		internal double topChar = 0;
		internal double width = 0;
		internal double height = 0;
		/// <summary>
		/// parseXml does not set isHide, prefixHtml, suffixHtml, hasBullet or bulletDetails, so a
		/// parsed run keeps these defaults until a caller sets them.
		/// </summary>
		internal bool isHide = false;
		internal string prefixHtml = "";
		internal string suffixHtml = "";
		internal string text = "";
		internal string textAlign = "";
		internal bool hasBullet = false;
		internal BulletInfo bulletDetails = null;
		internal PositionObjects textPosition = null;

		#endregion

		#region [Getter Setters]

		internal string HyperLink
		{
			get{return hyperLink;}
			set{hyperLink = value;}
		}

		internal double Rotation
		{
			get{return rotation;}
			set{rotation = value;}
		}

		internal double LeftChar
		{
			get{return leftChar;}
			set{leftChar = value;}
		}

		internal double TopChar
		{
			get{return topChar;}
			set{topChar = value;}
		}

		internal double Width
		{
			get{return width;}
			set{width = value;}
		}

		internal double Height
		{
			get{return height;}
			set{height = value;}
		}

		internal bool IsHide
		{
			get{return isHide;}
			set{isHide = value;}
		}

		internal string PrefixHtml
		{
			get{return prefixHtml;}
			set{prefixHtml = value;}
		}

		internal string SuffixHtml
		{
			get{return suffixHtml;}
			set{suffixHtml = value;}
		}

		internal string Text
		{
			get{return text;}
			set{text = value;}
		}

		internal bool HasBullet
		{
			get{return hasBullet;}
			set{hasBullet = value;}
		}

		internal BulletInfo BulletDetails
		{
			get{return bulletDetails;}
			set{bulletDetails = value;}
		}

		internal PositionObjects TextPosition
		{
			get{return textPosition;}
			set{textPosition = value;}
		}

		#endregion

		#region [Parse linetext]
		/// <summary>
		/// Parses a linetext node: position, rotation, alignment, hyperlink and text of a run of characters
		/// </summary>
		internal CharacterInfo parseXml(string lineTextXml)
		{
			// The result is a new object; nothing is written to this instance.
			CharacterInfo charInfo = new CharacterInfo();
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(lineTextXml);
			// Attributes are read from the root element itself, while the text below is searched
			// for anywhere in the document.
			XmlNode node = xmldoc.DocumentElement;
			PositionObjects posObj = new PositionObjects();

			// Each attribute is optional, and a missing one leaves 0. NumberStyles.Number accepts
			// a sign, a '.' decimal point and ',' group separators but no exponent, so "1,234.5"
			// gives 1234.5 and "1e3" throws FormatException.
			if(node.Attributes.GetNamedItem("left") != null) posObj.Left = double.Parse(node.Attributes.GetNamedItem("left").Value, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
			if(node.Attributes.GetNamedItem("top") != null) posObj.Top = double.Parse(node.Attributes.GetNamedItem("top").Value, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
			if(node.Attributes.GetNamedItem("width") != null) posObj.Width = double.Parse(node.Attributes.GetNamedItem("width").Value, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
			if(node.Attributes.GetNamedItem("height") != null) posObj.Height = double.Parse(node.Attributes.GetNamedItem("height").Value, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
			if(node.Attributes.GetNamedItem("rotation") != null) charInfo.Rotation = double.Parse(node.Attributes.GetNamedItem("rotation").Value, NumberStyles.Number, NumberFormatInfo.InvariantInfo);
			// The attribute name "allign" is matched exactly as written. textAlign has no property
			// and is set through the field.
			if(node.Attributes.GetNamedItem("allign") != null) charInfo.textAlign = node.Attributes.GetNamedItem("allign").Value;
			if(node.Attributes.GetNamedItem("hlink") != null) charInfo.HyperLink = node.Attributes.GetNamedItem("hlink").Value;

			charInfo.TextPosition = posObj;
			// The rectangle is kept twice, as the TextPosition object and as these copied values.
			// The copies are plain doubles, so later changes to TextPosition do not reach them.
			charInfo.LeftChar = posObj.Left;
			charInfo.TopChar = posObj.Top;
			charInfo.Width = posObj.Width;
			charInfo.Height = posObj.Height;

			// The first text element anywhere in the document is used; without one, Text stays
			// empty.
			if(xmldoc.SelectSingleNode("//text") != null)
				charInfo.Text = xmldoc.SelectSingleNode("//text").InnerText;
			return charInfo;
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return null;
		}

		#endregion
	}
}
