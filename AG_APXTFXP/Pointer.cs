/*
 * Holds one pointer move of a slide: a path string, start and end frames and an x, y position.
 * GetAnnotations fills it with frames made relative to the slide by subtracting the frames of
 * earlier slides. It also moves x and y by the annotation adjustment.
 */
using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for Pointer.
	/// Position of the mouse pointer between two frames.
	/// </summary>
    [CLSCompliant(true)]
	internal class Pointer : IDisposable, System.Collections.IEnumerable
	{
		public Pointer()
		{
			// Building a Pointer switches the calling thread to the invariant culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal string pointerPath = "";
		internal double pointerStart = 0;
		internal double pointerEnd = 0;
		internal double pointerX = 0;
		internal double pointerY = 0;

		#endregion

		#region [Getter Setters]

		internal string PointerPath
		{
			get{return pointerPath;}
			set{pointerPath = value;}
		}

		internal double PointerStart
		{
			get{return pointerStart;}
			set{pointerStart = value;}
		}

		internal double PointerEnd
		{
			get{return pointerEnd;}
			set{pointerEnd = value;}
		}

		internal double PointerX
		{
			get{return pointerX;}
			set{pointerX = value;}
		}

		internal double PointerY
		{
			get{return pointerY;}
			set{pointerY = value;}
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
