// Stand-in for Excel's automation objects: Excel is a host program these machines can't run (there is
// no COM under Mono). It keeps the members the tools library calls and hands the file work to NPOI,
// which reads and writes .xls (HSSF) workbooks. Formatting other than merged cells, hidden rows,
// locked cells and sheet protection is kept as plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Excel
{
    public delegate void DocEvents_ChangeEventHandler(Range Target);

    public enum XlFileFormat { xlWorkbookNormal }

    public enum XlSaveAsAccessMode { xlNoChange }

    public enum XlBordersIndex { xlEdgeLeft, xlEdgeTop, xlEdgeBottom, xlEdgeRight, xlInsideVertical, xlInsideHorizontal }

    public enum Constants { xlCenter }

    /// <summary>The application's members; a member can't carry its own class's name, Application.</summary>
    public class _Application
    {
        private readonly Workbooks m_workbooks = new Workbooks();
        private bool m_quit;

        public Application Application { get { return (Application)this; } }
        public Workbooks Workbooks { get { Running(); return m_workbooks; } }
        public Workbook ActiveWorkbook { get { Running(); return m_workbooks.Active; } }
        public bool Visible { get; set; }
        public Range Cells { get { return ActiveSheet.Cells; } }
        public Range Rows { get { return ActiveSheet.Rows; } }

        public Range get_Range(object Cell1, object Cell2)
        {
            return ActiveSheet.get_Range(Cell1, Cell2);
        }

        public void Quit()
        {
            Running();
            foreach (Workbook book in m_workbooks)
                book.Close();
            m_quit = true;
        }

        // Once quit, the application is gone: a call on it fails, as one on a disconnected COM object does.
        private void Running()
        {
            if (m_quit)
                throw new InvalidOperationException("The Excel application has quit.");
        }

        private Worksheet ActiveSheet { get { return (Worksheet)ActiveWorkbook.ActiveSheet; } }
    }

    public class Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> m_books = new List<Workbook>();

        public int Count { get { return m_books.Count; } }

        internal Workbook Active { get { return m_books.Count == 0 ? null : m_books[m_books.Count - 1]; } }

        public Workbook Add(object Template)
        {
            // Template is ignored, so each new workbook has one empty sheet, Sheet1; Excel builds
            // the new workbook from the template when one is given.
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Attach(book);
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null)
        {
            // Only Filename is used, and the file must be an .xls workbook that NPOI's HSSF reader
            // accepts; Excel also honours ReadOnly and Password and opens other formats.
            using (FileStream stream = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                return Attach(new HSSFWorkbook(stream));
        }

        // A snapshot, so that a workbook may close itself while the caller walks the list.
        public IEnumerator GetEnumerator()
        {
            return new List<Workbook>(m_books).GetEnumerator();
        }

        internal void Remove(Workbook book)
        {
            m_books.Remove(book);
        }

        private Workbook Attach(HSSFWorkbook book)
        {
            Workbook workbook = new Workbook(this, book);
            m_books.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Workbooks m_owner;
        private readonly List<Worksheet> m_sheets = new List<Worksheet>();
        private ICellStyle m_locked, m_unlocked;

        internal Workbook(Workbooks owner, HSSFWorkbook book)
        {
            m_owner = owner;
            Book = book;
            for (int i = 0; i < book.NumberOfSheets; i++)
                m_sheets.Add(new Worksheet(this, book.GetSheetAt(i)));
            Worksheets = new Sheets(m_sheets);
        }

        internal HSSFWorkbook Book { get; private set; }

        public Sheets Worksheets { get; private set; }

        public object ActiveSheet { get { return m_sheets[Book.ActiveSheetIndex]; } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout)
        {
            // FileFormat, Password and the other arguments are ignored, and the file is always
            // written as .xls; Excel applies the format and password it is given.
            using (FileStream stream = new FileStream(Filename.ToString(), FileMode.Create, FileAccess.Write))
                Book.Write(stream);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // Nothing is written, and SaveChanges and Filename are ignored; Excel saves the
            // workbook first when SaveChanges is true.
            m_owner.Remove(this);
        }

        internal ICellStyle Style(bool locked)
        {
            if (m_locked == null)
            {
                m_locked = Book.CreateCellStyle();
                m_unlocked = Book.CreateCellStyle();
                m_unlocked.IsLocked = false;
            }
            return locked ? m_locked : m_unlocked;
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> m_sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            m_sheets = sheets;
        }

        public int Count { get { return m_sheets.Count; } }

        /// <summary>
        /// Only a 1-based number works here; Excel also takes a sheet name such as "Sheet1", which
        /// Convert.ToInt32 rejects.
        /// </summary>
        public object this[object Index] { get { return m_sheets[Convert.ToInt32(Index) - 1]; } }
    }

    public class Worksheet
    {
        internal const int MaxRows = 65536, MaxColumns = 256;

        internal Worksheet(Workbook book, ISheet sheet)
        {
            Workbook = book;
            Sheet = sheet;
        }

        public event DocEvents_ChangeEventHandler Change;

        /// <summary>Raised on every change of the sheet, for the document control that shows it.</summary>
        internal event Action Modified;

        internal Workbook Workbook { get; private set; }
        internal ISheet Sheet { get; private set; }
        internal bool IsProtected { get { return ((HSSFSheet)Sheet).Protect; } }

        public Range Cells { get { return new Range(this, 1, 1, MaxRows, MaxColumns, RangeCount.Cells); } }
        public Range Rows { get { return new Range(this, 1, 1, MaxRows, MaxColumns, RangeCount.Rows); } }
        public Range Columns { get { return new Range(this, 1, 1, MaxRows, MaxColumns, RangeCount.Columns); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range first = ToRange(Cell1);
            Range last = (Cell2 == null || Cell2 is System.Reflection.Missing) ? first : ToRange(Cell2);
            return new Range(this, Math.Min(first.Row1, last.Row1), Math.Min(first.Column1, last.Column1),
                Math.Max(first.Row2, last.Row2), Math.Max(first.Column2, last.Column2), RangeCount.Cells);
        }

        public void Protect(object Password, object DrawingObjects, object Contents, object Scenarios, object UserInterfaceOnly)
        {
            Sheet.ProtectSheet(Password == null ? "" : Password.ToString());
            OnModified();
        }

        public void Unprotect(object Password)
        {
            // The password is ignored and protection is always removed; Excel refuses when the
            // password is wrong.
            Sheet.ProtectSheet(null);
            OnModified();
        }

        internal int LastRow { get { return Sheet.PhysicalNumberOfRows == 0 ? 0 : Sheet.LastRowNum + 1; } }

        internal int LastColumn
        {
            get
            {
                int last = 0;
                foreach (IRow row in Sheet)
                    last = Math.Max(last, (int)row.LastCellNum);
                return last;
            }
        }

        internal ICell GetCell(int row, int column, bool create)
        {
            IRow sheetRow = Sheet.GetRow(row - 1);
            if (sheetRow == null)
            {
                if (!create)
                    return null;
                sheetRow = Sheet.CreateRow(row - 1);
            }
            ICell cell = sheetRow.GetCell(column - 1);
            if (cell == null && create)
            {
                cell = sheetRow.CreateCell(column - 1);
                cell.CellStyle = Workbook.Style(IsLocked(row, column));
            }
            return cell;
        }

        internal bool IsLocked(int row, int column)
        {
            ICell cell = GetCell(row, column, false);
            ICellStyle style = cell != null ? cell.CellStyle : Sheet.GetColumnStyle(column - 1);
            return style == null || style.IsLocked;
        }

        internal void OnChange(Range target)
        {
            OnModified();
            if (Change != null)
                Change(target);
        }

        internal void OnModified()
        {
            if (Modified != null)
                Modified();
        }

        private Range ToRange(object cell)
        {
            Range range = cell as Range;
            if (range != null)
                return range;
            // Only a single cell address is accepted: "AB12" gives column 1*26+2=28 and row 12. A
            // range string such as "A1:B2", which Excel accepts, fails in int.Parse here.
            string address = cell.ToString().Replace("$", "").ToUpperInvariant();
            int i = 0, column = 0;
            while (i < address.Length && char.IsLetter(address[i]))
                column = column * 26 + (address[i++] - 'A' + 1);
            int row = int.Parse(address.Substring(i));
            return new Range(this, row, column, row, column, RangeCount.Cells);
        }
    }

    internal enum RangeCount { Cells, Rows, Columns }

    public class Range
    {
        private readonly Worksheet m_sheet;
        private readonly RangeCount m_count;
        private Font m_font;
        private Borders m_borders;
        private Interior m_interior;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2, RangeCount count)
        {
            m_sheet = sheet;
            Row1 = row1;
            Column1 = column1;
            Row2 = row2;
            Column2 = column2;
            m_count = count;
        }

        internal int Row1 { get; private set; }
        internal int Column1 { get; private set; }
        internal int Row2 { get; private set; }
        internal int Column2 { get; private set; }

        private int RowCount { get { return Row2 - Row1 + 1; } }
        private int ColumnCount { get { return Column2 - Column1 + 1; } }

        /// <summary>The cell at row, column counted from this range's top-left cell; setting it sets that cell's value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = Row1 + Convert.ToInt32(RowIndex) - 1, column = Column1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(m_sheet, row, column, row, column, RangeCount.Cells);
            }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        /// <summary>
        /// Value reads the same as Value2, so a date cell gives its serial number as a double;
        /// Excel's Value returns a DateTime for a cell formatted as a date.
        /// </summary>
        public object Value { get { return Value2; } set { Value2 = value; } }

        public object get_Value(object RangeValueDataType)
        {
            return Value2;
        }

        /// <summary>A single cell's value (a number as double, text as string, empty as null), or a block as a 1-based object[,].</summary>
        public object Value2
        {
            get
            {
                if (RowCount == 1 && ColumnCount == 1)
                    return Read(m_sheet.GetCell(Row1, Column1, false));
                Array block = Array.CreateInstance(typeof(object), new int[] { RowCount, ColumnCount }, new int[] { 1, 1 });
                for (int r = 1; r <= RowCount; r++)
                    for (int c = 1; c <= ColumnCount; c++)
                        block.SetValue(Read(m_sheet.GetCell(Row1 + r - 1, Column1 + c - 1, false)), r, c);
                return block;
            }
            set
            {
                Array block = value as Array;
                if (block != null && block.Rank == 2)
                {
                    // An array smaller than the range fills only its own size and leaves the other
                    // cells as they were; Excel fills the surplus cells with #N/A.
                    int rows = Math.Min(block.GetLength(0), RowCount), columns = Math.Min(block.GetLength(1), ColumnCount);
                    for (int r = 0; r < rows; r++)
                        for (int c = 0; c < columns; c++)
                            Write(Row1 + r, Column1 + c, block.GetValue(block.GetLowerBound(0) + r, block.GetLowerBound(1) + c));
                }
                else
                {
                    for (int r = Row1; r <= Row2; r++)
                        for (int c = Column1; c <= Column2; c++)
                            Write(r, c, value);
                }
                m_sheet.OnChange(this);
            }
        }

        public int Count
        {
            get { return m_count == RangeCount.Rows ? RowCount : m_count == RangeCount.Columns ? ColumnCount : RowCount * ColumnCount; }
        }

        public Range EntireColumn { get { return new Range(m_sheet, 1, Column1, Worksheet.MaxRows, Column2, RangeCount.Columns); } }
        public Range EntireRow { get { return new Range(m_sheet, Row1, 1, Row2, Worksheet.MaxColumns, RangeCount.Rows); } }

        public object NumberFormatLocal { get; set; }
        public object HorizontalAlignment { get; set; }
        public object WrapText { get; set; }
        public Font Font { get { return m_font ?? (m_font = new Font()); } }
        public Borders Borders { get { return m_borders ?? (m_borders = new Borders()); } }
        public Interior Interior { get { return m_interior ?? (m_interior = new Interior()); } }

        /// <summary>Clears values, merged cells and cell formats (cells go back to locked) in the range.</summary>
        public void Clear()
        {
            ISheet sheet = m_sheet.Sheet;
            for (int i = sheet.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress merged = sheet.GetMergedRegion(i);
                if (merged.FirstRow >= Row1 - 1 && merged.LastRow <= Row2 - 1 && merged.FirstColumn >= Column1 - 1 && merged.LastColumn <= Column2 - 1)
                    sheet.RemoveMergedRegion(i);
            }
            foreach (IRow row in sheet)
            {
                if (row.RowNum < Row1 - 1 || row.RowNum > Row2 - 1)
                    continue;
                foreach (ICell cell in new List<ICell>(row.Cells))
                    if (cell.ColumnIndex >= Column1 - 1 && cell.ColumnIndex <= Column2 - 1)
                        row.RemoveCell(cell);
            }
            if (Row1 == 1 && Row2 == Worksheet.MaxRows)
                for (int c = Column1; c <= Column2; c++)
                    sheet.SetDefaultColumnStyle(c - 1, m_sheet.Workbook.Style(true));
            m_sheet.OnModified();
        }

        public void Merge(object Across)
        {
            // Across is ignored, so the whole block becomes one merged area; Excel merges each row
            // separately when Across is true.
            if (RowCount > 1 || ColumnCount > 1)
                m_sheet.Sheet.AddMergedRegion(new CellRangeAddress(Row1 - 1, Row2 - 1, Column1 - 1, Column2 - 1));
        }

        /// <summary>Fits the width of the range's columns that hold cells.</summary>
        public void AutoFit()
        {
            int last = Math.Min(Column2, m_sheet.LastColumn);
            for (int c = Column1; c <= last; c++)
                m_sheet.Sheet.AutoSizeColumn(c - 1);
        }

        public object Hidden
        {
            get { IRow row = m_sheet.Sheet.GetRow(Row1 - 1); return row != null && row.ZeroHeight; }
            set
            {
                for (int r = Row1; r <= Row2; r++)
                {
                    IRow row = m_sheet.Sheet.GetRow(r - 1) ?? m_sheet.Sheet.CreateRow(r - 1);
                    row.ZeroHeight = Convert.ToBoolean(value);
                }
                m_sheet.OnModified();
            }
        }

        /// <summary>
        /// A range that reaches the sheet's last row sets its columns' default style, so that no cell is
        /// built for every row; the cells above it that take the column's style keep their old state.
        /// </summary>
        public object Locked
        {
            get { return m_sheet.IsLocked(Row1, Column1); }
            set
            {
                bool locked = Convert.ToBoolean(value);
                ICellStyle style = m_sheet.Workbook.Style(locked);
                for (int c = Column1; c <= Column2; c++)
                {
                    if (Row2 == Worksheet.MaxRows)
                    {
                        for (int r = 1; r < Row1; r++)
                            m_sheet.GetCell(r, c, true);
                        m_sheet.Sheet.SetDefaultColumnStyle(c - 1, style);
                        foreach (IRow row in m_sheet.Sheet)
                        {
                            ICell cell = row.RowNum >= Row1 - 1 ? row.GetCell(c - 1) : null;
                            if (cell != null)
                                cell.CellStyle = style;
                        }
                    }
                    else
                        for (int r = Row1; r <= Row2; r++)
                            m_sheet.GetCell(r, c, true).CellStyle = style;
                }
                m_sheet.OnModified();
            }
        }

        private void Write(int row, int column, object value)
        {
            // Locked cells of a protected sheet are written with no check here, while Excel raises
            // an error. A string is stored as text as it stands, while Excel turns "12" into a
            // number.
            if (value == null || value is DBNull || "".Equals(value))
            {
                ICell blank = m_sheet.GetCell(row, column, false);
                if (blank != null)
                    blank.SetBlank();
                return;
            }
            ICell cell = m_sheet.GetCell(row, column, true);
            if (value is string)
                cell.SetCellValue((string)value);
            else if (value is bool)
                cell.SetCellValue((bool)value);
            else if (value is DateTime)
                cell.SetCellValue((DateTime)value);
            else
                cell.SetCellValue(Convert.ToDouble(value));
        }

        private static object Read(ICell cell)
        {
            if (cell == null)
                return null;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                // An error cell reads as null here; Excel's Value2 gives it as an Int32 error
                // code.
                default:
                    return null;
            }
        }
    }

    public class Font
    {
        public object Name { get; set; }
        public object Size { get; set; }
        public object Bold { get; set; }
    }

    public class Border
    {
        public object Weight { get; set; }
    }

    public class Borders
    {
        private readonly Dictionary<XlBordersIndex, Border> m_borders = new Dictionary<XlBordersIndex, Border>();

        public object LineStyle { get; set; }

        public Border this[XlBordersIndex Index]
        {
            get
            {
                if (!m_borders.ContainsKey(Index))
                    m_borders[Index] = new Border();
                return m_borders[Index];
            }
        }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
    }
}
