using System;
using System.Xml;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for PositionObjects.
	/// Holds the rectangle (left, top, width, height) of a slide object.
	/// </summary>
    [CLSCompliant(true)]
	internal class PositionObjects : IDisposable, System.Collections.IEnumerable
	{
		public PositionObjects()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal double left = 0;
		internal double top = 0;
		internal double width = 0;
		internal double height = 0;

		#endregion

		#region [Getter Setters]

		internal double Left
		{
			get{return left;}
			set{left = value;}
		}

		internal double Top
		{
			get{return top;}
			set{top = value;}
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

		#endregion

		/// <summary>
		/// The rectangle in a node's left, top, width and height attributes (each optional), left and top
		/// moved by the screen adjustment
		/// </summary>
		internal static PositionObjects FromAttributes(XmlNode node, double adjX, double adjY)
		{
			PositionObjects position = new PositionObjects();
			// Only left and top get the adjustment: left="10" with adjX=5 gives Left 15, while
			// width="10" stays 10.
			if(node.Attributes.GetNamedItem("left") != null) position.Left = Convert.ToDouble(node.Attributes.GetNamedItem("left").Value) + adjX;
			if(node.Attributes.GetNamedItem("top") != null) position.Top = Convert.ToDouble(node.Attributes.GetNamedItem("top").Value) + adjY;
			if(node.Attributes.GetNamedItem("width") != null) position.Width = Convert.ToDouble(node.Attributes.GetNamedItem("width").Value);
			if(node.Attributes.GetNamedItem("height") != null) position.Height = Convert.ToDouble(node.Attributes.GetNamedItem("height").Value);
			return position;
		}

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
