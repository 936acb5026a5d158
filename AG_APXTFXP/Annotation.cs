/*
 * Holds one pen stroke of a slide: the Line drawn, the frame it appears at and its layer.
 * GetAnnotations makes one for each line node, numbering Layer from 1 in document order and making
 * Frame relative to the slide.
 */
using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for Annotation.
	/// A pen stroke drawn on the slide at a frame.
	/// </summary>
    [CLSCompliant(true)]
	internal class Annotation : IDisposable, System.Collections.IEnumerable
	{
		public Annotation()
		{
			// Every construction switches the calling thread to the invariant culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal int frame = 0;
		internal int layer = 0;
		internal Line annotationPoint = null;

		#endregion

		#region [Getter Setters]

		internal int Frame
		{
			get{return frame;}
			set{frame = value;}
		}

		internal int Layer
		{
			get{return layer;}
			set{layer = value;}
		}

		internal Line AnnotationPoint
		{
			get{return annotationPoint;}
			set{annotationPoint = value;}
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
