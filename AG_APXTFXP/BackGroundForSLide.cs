/*
 * Holds a slide background as two strings, a color and an image path, each empty until set. It has
 * no parsing of its own.
 */
using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for BackGroundForSLide.
	/// </summary>
    [CLSCompliant(true)]
	internal class BackGroundForSLide : IDisposable, System.Collections.IEnumerable
	{
		public BackGroundForSLide()
		{
			// Constructing one also sets the calling thread's culture to the invariant culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal string colorBackGround = "";
		internal string imageBackGround = "";

		#endregion

		#region [Getter Setters]

		internal string ColorBackGround
		{
			get{return colorBackGround;}
			set{colorBackGround = value;}
		}

		internal string ImageBackGround
		{
			get{return imageBackGround;}
			set{imageBackGround = value;}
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
