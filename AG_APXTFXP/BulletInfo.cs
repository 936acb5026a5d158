/*
 * Carries the bullet of one text line: font, color, size, an int BulletChar, an image path, a
 * starting offset, HTML text, a number and a rectangle. bulletHTMLPrefix and bulletHTMLsufix have
 * no properties and are reached only as fields.
 */
using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for BulletInfo.
	/// Bullet related information (glyph, color, size, font, position) of a text line.
	/// </summary>
    [CLSCompliant(true)]
	internal class BulletInfo : IDisposable, System.Collections.IEnumerable
	{
		public BulletInfo()
		{
			// Side effect: the current thread's culture becomes invariant whenever a BulletInfo is
			// built.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal string bulletFont = "";
		internal string bulletColor = "";
		internal int bulletSize = 0;
		internal int bulletChar = 0;
		internal double bulletActualStart = 0;
		internal string bulletHTMLText = "";
		internal string bulletHTMLPrefix = "";
		internal string bulletHTMLsufix = "";
		/// <summary>
		/// Defaults to the text "none" rather than to an empty string, so code that tests for an
		/// unset number has to look for that text.
		/// </summary>
		internal string bulletNumber = "none";
		internal string bulletImagePath = "";
		/// <summary>
		/// Null until assigned, so reading BulletPosition gives null for a bullet whose rectangle
		/// was never set.
		/// </summary>
		internal PositionObjects bulletPosition = null;

		#endregion

		#region [Getter Setters]

		internal string BulletFont
		{
			get{return bulletFont;}
			set{bulletFont = value;}
		}

		internal string BulletColor
		{
			get{return bulletColor;}
			set{bulletColor = value;}
		}

		internal int BulletSize
		{
			get{return bulletSize;}
			set{bulletSize = value;}
		}

		internal int BulletChar
		{
			get{return bulletChar;}
			set{bulletChar = value;}
		}

		internal double BulletActualStart
		{
			get{return bulletActualStart;}
			set{bulletActualStart = value;}
		}

		internal string BulletHTMLText
		{
			get{return bulletHTMLText;}
			set{bulletHTMLText = value;}
		}

		internal string BulletNumber
		{
			get{return bulletNumber;}
			set{bulletNumber = value;}
		}

		internal string BulletImagePath
		{
			get{return bulletImagePath;}
			set{bulletImagePath = value;}
		}

		internal PositionObjects BulletPosition
		{
			get{return bulletPosition;}
			set{bulletPosition = value;}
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
