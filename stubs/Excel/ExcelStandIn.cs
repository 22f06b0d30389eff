// Stand-in for Excel, a host program that can't run here. `new Application()` creates it; it
// keeps the cells written to its worksheets and SaveAs writes them to the chosen file as
// tab-separated lines, one a row. Quit ends it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        private WorkbooksClass _workbooks = new WorkbooksClass();

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        public void Quit()
        {
            _workbooks.Clear();
        }
    }

    public class WorkbooksClass : Workbooks
    {
        private List<Workbook> _workbooks = new List<Workbook>();

        public Workbook Add(object Template)
        {
            Workbook workbook = new WorkbookClass();
            _workbooks.Add(workbook);
            return workbook;
        }

        internal void Clear()
        {
            _workbooks.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _workbooks.GetEnumerator();
        }
    }

    /// <summary>
    /// A new workbook holds one worksheet.
    /// </summary>
    public class WorkbookClass : Workbook
    {
        private SheetsClass _sheets = new SheetsClass();

        public bool Saved { get; set; }

        public Sheets Worksheets
        {
            get { return _sheets; }
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            WorksheetClass sheet = (WorksheetClass)_sheets[1];
            // SaveAs here ignores FileFormat and every other option and writes only the first
            // sheet as tab-separated text. Excel, by contrast, saves the workbook in the format
            // asked for.
            File.WriteAllLines(Filename.ToString(), sheet.Lines());
            Saved = true;
        }
    }

    public class SheetsClass : Sheets
    {
        private List<Worksheet> _sheets = new List<Worksheet> { new WorksheetClass() };

        public object this[object Index]
        {
            get { return _sheets[(int)Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }
    }

    public class WorksheetClass : Worksheet
    {
        private SortedDictionary<int, SortedDictionary<int, object>> _cells = new SortedDictionary<int, SortedDictionary<int, object>>();

        public Range Cells
        {
            get { return new RangeClass(this); }
        }

        public Range Columns
        {
            get { return new RangeClass(this); }
        }

        internal void SetCell(int row, int column, object value)
        {
            if (!_cells.ContainsKey(row))
            {
                _cells[row] = new SortedDictionary<int, object>();
            }
            _cells[row][column] = value;
        }

        internal object GetCell(int row, int column)
        {
            object value = null;
            if (_cells.ContainsKey(row))
            {
                _cells[row].TryGetValue(column, out value);
            }
            return value;
        }

        internal IEnumerable<string> Lines()
        {
            return _cells.Values.Select(row => string.Join("\t", row.Values.Select(value => value == null ? "" : value.ToString())));
        }
    }

    public class RangeClass : Range
    {
        private WorksheetClass _sheet;

        internal RangeClass(WorksheetClass sheet)
        {
            _sheet = sheet;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return _sheet.GetCell((int)RowIndex, (int)ColumnIndex); }
            set { _sheet.SetCell((int)RowIndex, (int)ColumnIndex, value); }
        }

        public Range EntireColumn
        {
            // EntireColumn returns this same range. Excel, by contrast, returns the whole column
            // that contains the range.
            get { return this; }
        }

        /// <summary>
        /// Column widths mean nothing in a tab-separated file.
        /// </summary>
        public object AutoFit()
        {
            return true;
        }
    }
}
