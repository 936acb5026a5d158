// Stand-in for PowerPoint's Table / Rows / Columns / Row / Column / Cell objects (a:tbl of a graphic frame).
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Table
    {
        internal Shape shape;
        internal readonly List<float> columnWidths = new List<float>();
        internal readonly List<float> rowHeights = new List<float>();
        internal Cell[,] cells;

        public Rows Rows { get { return new Rows(this); } }
        public Columns Columns { get { return new Columns(this); } }

        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > rowHeights.Count || Column < 1 || Column > columnWidths.Count)
                throw new ArgumentException("Cell (" + Row + ", " + Column + ") is out of the table.");
            return cells[Row - 1, Column - 1];
        }

        // Places every cell's shape from the column widths and row heights.
        internal void Arrange()
        {
            float top = shape.Top;
            for (int r = 0; r < rowHeights.Count; r++)
            {
                float left = shape.Left;
                for (int c = 0; c < columnWidths.Count; c++)
                {
                    Shape cellShape = cells[r, c].Shape;
                    cellShape.Left = left; cellShape.Top = top;
                    cellShape.Width = columnWidths[c]; cellShape.Height = rowHeights[r];
                    left += columnWidths[c];
                }
                top += rowHeights[r];
            }
        }
    }

    public partial class Rows
    {
        readonly Table table;
        internal Rows(Table table) { this.table = table; }
        public int Count { get { return table.rowHeights.Count; } }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Row this[int Index] { get { return new Row(table, Index); } }
        public Row Item(int Index) { return this[Index]; }
    }

    public partial class Columns
    {
        readonly Table table;
        internal Columns(Table table) { this.table = table; }
        public int Count { get { return table.columnWidths.Count; } }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Column this[int Index] { get { return new Column(table, Index); } }
        public Column Item(int Index) { return this[Index]; }
    }

    public partial class Row
    {
        readonly Table table; readonly int index;
        internal Row(Table table, int index) { this.table = table; this.index = index; }
        /// <summary>
        /// Any height is kept here, even one too small for the cell's text, which PowerPoint would
        /// enlarge to fit.
        /// </summary>
        public float Height { get { return table.rowHeights[index - 1]; } set { table.rowHeights[index - 1] = value; table.Arrange(); } }
        public CellRange Cells { get { CellRange r = new CellRange(); for (int c = 1; c <= table.columnWidths.Count; c++) r.items.Add(table.Cell(index, c)); return r; } }
    }

    public partial class Column
    {
        readonly Table table; readonly int index;
        internal Column(Table table, int index) { this.table = table; this.index = index; }
        public float Width { get { return table.columnWidths[index - 1]; } set { table.columnWidths[index - 1] = value; table.Arrange(); } }
        public CellRange Cells { get { CellRange r = new CellRange(); for (int row = 1; row <= table.rowHeights.Count; row++) r.items.Add(table.Cell(row, index)); return r; } }
    }

    public partial class CellRange : ItemCollection<Cell>
    {
    }

    public partial class Cell
    {
        public Shape Shape { get; internal set; }
        /// <summary>
        /// This is always false here, whereas PowerPoint reports whether the cell is selected in
        /// the window.
        /// </summary>
        public bool Selected { get { return false; } }
        public Borders Borders { get; } = new Borders();
    }

    public partial class Borders
    {
        readonly Dictionary<PpBorderType, LineFormat> borders = new Dictionary<PpBorderType, LineFormat>();
        public LineFormat this[PpBorderType BorderType]
        {
            get
            {
                LineFormat line;
                if (!borders.TryGetValue(BorderType, out line)) borders[BorderType] = line = new LineFormat();
                return line;
            }
        }
    }

    public enum PpBorderType { ppBorderTop = 1, ppBorderLeft = 2, ppBorderBottom = 3, ppBorderRight = 4, ppBorderDiagonalDown = 5, ppBorderDiagonalUp = 6 }
}
