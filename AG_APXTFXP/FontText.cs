/*
 * Holds the formatting of one run of text: font name, color, size, underline, bold, italic and
 * alignment. Each value sits behind a plain property with no checks. Creating an instance switches
 * the calling thread's culture to the invariant culture.
 */
using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for FontText.
	/// </summary>
	/// 
    [CLSCompliant(true)]
	internal class FontText : IDisposable, System.Collections.IEnumerable
	{
		public FontText()
		{
			// An empty name gives the invariant culture, so later number parsing and formatting on
			// this thread use "." as the decimal separator, whatever the machine's locale.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal string fontName="";
		internal string fontColor="";
		internal int fontSize=0;
		internal bool isUnderline= false;
		internal bool isBold= false;
		internal bool isItalic= false;
		internal string alignText="";

		#endregion

		#region [Getter Setters]

		internal string TextFontName
		{
			get{return fontName;}
			set{fontName= value;}
		}
		internal string TextFontColor
		{
			get{return fontColor;}
			set{fontColor= value;}
		}
		internal int TextFontSize
		{
			get{return fontSize;}
			set{fontSize= value;}
		}
		internal bool TextIsUnderLine
		{
			get{return isUnderline;}
			set{isUnderline= value;}
		}
		internal bool TextIsBold
		{
			get{return isBold;}
			set{isBold= value;}
		}
		internal bool TextIsItalic
		{
			get{return isItalic;}
			set{isItalic= value;}
		}
		internal string TextAlignment
		{
			get{return alignText;}
			set{alignText= value;}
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
