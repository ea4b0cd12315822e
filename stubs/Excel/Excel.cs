// Stand-in for Excel's COM interop (namespace Excel): Excel can't run here, so the workbook is
// read through ExcelDataReader (.xls and .xlsx). Only the members GenericParse calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Excel
{
    public class Application
    {
        public bool EnableEvents { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit() { }
    }

    public class Workbooks
    {
        /// <summary>
        /// Reads every sheet of the file at once; a missing or unreadable file throws.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook workbook = new Workbook();
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        rows.Add(values);
                    }
                    workbook.Worksheets.Items.Add(new Worksheet(rows));
                } while (reader.NextResult());
            }
            return workbook;
        }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();

        /// <summary>
        /// A newly opened workbook shows its first sheet.
        /// </summary>
        public object ActiveSheet { get { return Worksheets[1]; } }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets
    {
        internal List<Worksheet> Items = new List<Worksheet>();

        /// <summary>
        /// 1-based, as in Excel; past the count throws.
        /// </summary>
        public object this[int Index] { get { return Items[Index - 1]; } }
    }

    public class Worksheet
    {
        internal List<object[]> Rows;

        internal Worksheet(List<object[]> rows) { Rows = rows; }

        public Range Cells { get { return new Range(this, 1, 1); } }
    }

    public class Range
    {
        private Worksheet _Sheet;
        private int _Row;
        private int _Column;

        internal Range(Worksheet sheet, int row, int column)
        {
            _Sheet = sheet;
            _Row = row;
            _Column = column;
        }

        /// <summary>
        /// The cell at the row and column counted from this range's first cell; below 1 throws.
        /// </summary>
        public object this[int RowIndex, int ColumnIndex]
        {
            get
            {
                if (RowIndex < 1 || ColumnIndex < 1)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return new Range(_Sheet, _Row + RowIndex - 1, _Column + ColumnIndex - 1);
            }
        }

        /// <summary>
        /// A number as double, text as string, a date as its OLE date number; null for an empty
        /// cell or one past the data.
        /// </summary>
        public object Value2
        {
            get
            {
                if (_Row > _Sheet.Rows.Count || _Column > _Sheet.Rows[_Row - 1].Length)
                {
                    return null;
                }
                object value = _Sheet.Rows[_Row - 1][_Column - 1];
                if (value is DateTime)
                {
                    return ((DateTime)value).ToOADate();
                }
                if (value == null || value is string || value is bool)
                {
                    return value;
                }
                return Convert.ToDouble(value);
            }
        }
    }
}
