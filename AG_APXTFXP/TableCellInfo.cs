using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for TableCellInfo.
	/// A cell of a table: its rectangle, colors, diagonal borders and lines of text.
	/// </summary>
    [CLSCompliant(true)]
	internal class TableCellInfo : IDisposable, System.Collections.IEnumerable
	{
		public TableCellInfo()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		internal PositionObjects cellPosition = null;
		/// <summary>
		/// Defaults used when the XML gives no color: black border, white fill.
		/// </summary>
		internal string borderColor = "#000000";
		internal string fillColorCell = "#FFFFFF";
		internal bool diagonalUP = false;
		internal bool diagonalDown = false;
		/// <summary>
		/// Stays null for a cell without line elements rather than becoming an empty array.
		/// </summary>
		internal TextBox[] textLine = null;

		#endregion

		#region [Getter Setters]

		internal TextBox[] TextInLine
		{
			get{return textLine;}
			set{textLine = value;}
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
