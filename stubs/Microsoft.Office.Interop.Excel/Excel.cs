// Stand-in for Excel's COM interop: the members CheckDataExcelParser calls (open a workbook,
// its first sheet's used range, cells by 1-based row and column, Value2), reading the file with
// ExcelDataReader instead of a running Excel.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string fileName)
        {
            return new Workbook(fileName);
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        public Workbook(string fileName)
        {
            using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            object value = reader.GetValue(i);
                            // Value2 gives dates as their serial number, as Excel does.
                            row[i] = value is DateTime date ? date.ToOADate() : value;
                        }
                        rows.Add(row);
                    }
                    Sheets.m_sheets.Add(new _Worksheet(rows));
                }
                while (reader.NextResult());
            }
        }

        public void Close()
        {
        }
    }

    public class Sheets
    {
        internal readonly List<_Worksheet> m_sheets = new List<_Worksheet>();

        /// <summary>Sheets are numbered from 1.</summary>
        public _Worksheet this[int index] => m_sheets[index - 1];
    }

    public class _Worksheet
    {
        private readonly List<object[]> m_rows;

        internal _Worksheet(List<object[]> rows)
        {
            m_rows = rows;
        }

        public Range UsedRange
        {
            get
            {
                int columns = 0;
                foreach (var row in m_rows)
                {
                    columns = Math.Max(columns, row.Length);
                }
                return new Range(m_rows, 1, 1, m_rows.Count, columns);
            }
        }
    }

    /// <summary>A block of cells: Rows and Columns are the block's rows and columns, Count its cells.</summary>
    public class Range
    {
        private readonly List<object[]> m_cells;
        private readonly int m_row, m_column, m_rowCount, m_columnCount;

        internal Range(List<object[]> cells, int row, int column, int rowCount, int columnCount)
        {
            m_cells = cells;
            m_row = row;
            m_column = column;
            m_rowCount = rowCount;
            m_columnCount = columnCount;
        }

        public Range Rows => new Range(m_cells, m_row, m_column, m_rowCount, 1);
        public Range Columns => new Range(m_cells, m_row, m_column, 1, m_columnCount);
        public int Count => m_rowCount * m_columnCount;

        /// <summary>The cell at a 1-based row and column relative to this range.</summary>
        public object this[object rowIndex, object columnIndex] =>
            new Range(m_cells, m_row + Convert.ToInt32(rowIndex) - 1, m_column + Convert.ToInt32(columnIndex) - 1, 1, 1);

        public object Value2
        {
            get
            {
                int r = m_row - 1, c = m_column - 1;
                return r < m_cells.Count && c < m_cells[r].Length ? m_cells[r][c] : null;
            }
        }
    }
}
