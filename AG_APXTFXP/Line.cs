/*
 * Holds one line segment: frame number, start and end coordinates, color, width, alpha, and a
 * separate annotation pen width and color. Each value sits behind a plain property with no range
 * checks. The class only stores data; nothing in it reads or checks the values. Creating one sets
 * the calling thread's culture to the invariant culture.
 */
using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
    [CLSCompliant(true)]
	internal class Line: IDisposable, System.Collections.IEnumerable
	{
		public Line()
		{
			// Any later number parsing on this thread then follows invariant rules, for example
			// "." as the decimal separator.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal int frameNumber= 0;
		internal double startX= 0;
		internal double startY= 0;
		internal double endX= 0;
		internal double endY= 0;
		internal string lineColor="";
		internal int lineWidth=0;
		internal int annotationsPenWidth=0;
		internal string annotationsPenColor="";
		internal int alpha=0;

		#endregion

		#region [Getter Setters]

		internal int FrameNumber
		{
			get{return frameNumber;}
			set{frameNumber= value;}
		}

		internal double StartXForLine
		{
			get{return startX;}
			set{startX = value;}
		}

		internal double StartYForLine
		{
			get{return startY;}
			set{startY= value;}
		}

		internal double EndXForLine
		{
			get{return endX;}
			set{endX= value;}
		}

		internal double EndYForLine
		{
			get{return endY;}
			set{endY= value;}
		}

		internal string LineColor
		{
			get{return lineColor;}
			set{lineColor= value;}
		}

		internal int LineWidth
		{
			get{return lineWidth;}
			set{lineWidth= value;}
		}

		internal int AnnotationPenWidth
		{
			get{return annotationsPenWidth;}
			set{annotationsPenWidth= value;}
		}

		internal string AnnotationPenColor
		{
			get{return annotationsPenColor;}
			set{annotationsPenColor= value;}
		}

		/// <summary>
		/// Defaults to 0, like the widths; no range is enforced here.
		/// </summary>
		internal int LineAlpha
		{
			get{return alpha;}
			set{alpha= value;}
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
