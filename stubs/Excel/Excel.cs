// Stand-in for Microsoft Excel, driven through its COM interop (Microsoft.Office.Interop.Excel):
// a host program that can't be had here. Only the types, members and enums that listtoexcel
// calls, doing the work on the workbook files through NPOI. This Excel has no window: Visible
// only keeps its value, and Quit has nothing left to end, the workbooks living in this process.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCellInsertionMode { xlOverwriteCells }

    public enum XlCellType { xlCellTypeLastCell }

    public enum XlFileFormat { xlWorkbookNormal, xlOpenXMLWorkbook, xlOpenXMLWorkbookMacroEnabled }

    public enum XlSaveAsAccessMode { xlNoChange }

    [Guid("00024500-0000-0000-C000-000000000046")]
    public class Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>A new workbook holds one empty sheet; its file format is chosen by SaveAs.</summary>
        public Workbook Add()
        {
            var book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            return new Workbook(book);
        }

        /// <summary>Opens an xls, xlsx or xlsm file; the file itself is left as it is.</summary>
        public Workbook Open(string Filename)
        {
            using (var file = File.OpenRead(Filename))
                return new Workbook(WorkbookFactory.Create(file));
        }
    }

    public class Workbook
    {
        readonly IWorkbook book;

        internal Workbook(IWorkbook book)
        {
            this.book = book;
        }

        public Sheets Sheets => new Sheets(book);

        public Sheets Worksheets => Sheets;

        public dynamic ActiveSheet => new Worksheet(book.GetSheetAt(book.ActiveSheetIndex));

        /// <summary>
        /// Writes xls for xlWorkbookNormal, else xlsx or xlsm; a workbook of the other kind is
        /// written through a copy of its sheets' values.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            var format = (XlFileFormat)FileFormat;
            IWorkbook target = format == XlFileFormat.xlWorkbookNormal
                ? book as HSSFWorkbook ?? CopyTo(new HSSFWorkbook())
                : book as XSSFWorkbook ?? CopyTo(new XSSFWorkbook());
            var xlsx = target as XSSFWorkbook;
            if (xlsx != null)
                xlsx.WorkbookType = format == XlFileFormat.xlOpenXMLWorkbookMacroEnabled ? XSSFWorkbookType.XLSM : XSSFWorkbookType.XLSX;
            using (var file = File.Create((string)Filename))
                target.Write(file);
        }

        IWorkbook CopyTo(IWorkbook target)
        {
            foreach (ISheet sheet in book)
            {
                var copy = target.CreateSheet(sheet.SheetName);
                foreach (IRow row in sheet)
                {
                    var copyRow = copy.CreateRow(row.RowNum);
                    foreach (var cell in row)
                    {
                        var copyCell = copyRow.CreateCell(cell.ColumnIndex);
                        if (cell.CellType == CellType.String)
                            copyCell.SetCellValue(cell.StringCellValue);
                        else if (cell.CellType == CellType.Numeric)
                            copyCell.SetCellValue(cell.NumericCellValue);
                    }
                }
            }
            target.SetActiveSheet(book.ActiveSheetIndex);
            return target;
        }

        public void Close(object SaveChanges = null)
        {
            book.Close();
        }
    }

    public class Sheets : IEnumerable
    {
        readonly IWorkbook book;

        internal Sheets(IWorkbook book)
        {
            this.book = book;
        }

        public int Count => book.NumberOfSheets;

        /// <summary>A sheet by its name or by its place, counted from 1.</summary>
        public Worksheet this[object Index] => new Worksheet(Index is string ? book.GetSheet((string)Index) : book.GetSheetAt((int)Index - 1));

        /// <summary>Adds an empty sheet after After, or before Before or the active sheet, and activates it.</summary>
        public Worksheet Add(object Before, object After, object Count, object Type)
        {
            int place = After is Worksheet ? ((Worksheet)After).Index + 1
                : Before is Worksheet ? ((Worksheet)Before).Index : book.ActiveSheetIndex;
            int number = book.NumberOfSheets + 1;
            while (book.GetSheet("Sheet" + number) != null)
                ++number;
            var sheet = book.CreateSheet("Sheet" + number);
            book.SetSheetOrder(sheet.SheetName, place);
            var added = new Worksheet(sheet);
            added.Activate();
            return added;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < book.NumberOfSheets; i++)
                yield return new Worksheet(book.GetSheetAt(i));
        }
    }

    public class Worksheet
    {
        readonly ISheet sheet;

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        internal int Index => sheet.Workbook.GetSheetIndex(sheet);

        public string Name
        {
            get { return sheet.SheetName; }
            set { sheet.Workbook.SetSheetName(Index, value); }
        }

        public Range Cells => new Range(sheet, 1, 1);

        /// <summary>Range[address] reaches a cell by its A1 address.</summary>
        public Range Range => Cells;

        public QueryTables QueryTables => new QueryTables();

        public void Activate()
        {
            sheet.Workbook.SetActiveSheet(Index);
        }

        /// <summary>The sheet after a deleted active sheet, or else the one before it, becomes active.</summary>
        public void Delete()
        {
            var book = sheet.Workbook;
            if (book.NumberOfSheets == 1)
                throw new InvalidOperationException("A workbook keeps at least one sheet");
            int index = Index, active = book.ActiveSheetIndex;
            book.RemoveSheetAt(index);
            book.SetActiveSheet(active > index || active == book.NumberOfSheets ? active - 1 : active);
        }

        public void Move(object Before)
        {
            int place = ((Worksheet)Before).Index;
            sheet.Workbook.SetSheetOrder(Name, Index < place ? place - 1 : place);
        }
    }

    /// <summary>A cell, or the block that starts at it: indexes and addresses count from its top left.</summary>
    public class Range
    {
        readonly ISheet sheet;

        internal Range(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        public Range this[int RowIndex, int ColumnIndex]
        {
            get
            {
                var version = sheet.Workbook.SpreadsheetVersion;
                int row = Row + RowIndex - 1, column = Column + ColumnIndex - 1;
                if (row < 1 || column < 1 || row > version.MaxRows || column > version.MaxColumns)
                    throw new ArgumentOutOfRangeException(nameof(RowIndex), "No such cell on the sheet");
                return new Range(sheet, row, column);
            }
        }

        public Range this[string Cell1]
        {
            get
            {
                var cell = new CellReference(Cell1);
                return this[cell.Row + 1, cell.Col + 1];
            }
        }

        public string Address => new CellReference(Row - 1, Column - 1, true, true).FormatAsString();

        /// <summary>
        /// Text, a number or null; text set here becomes a number where it reads as one, as when
        /// it is typed in, and empty text clears the cell.
        /// </summary>
        public object Value
        {
            get
            {
                var cell = sheet.GetRow(Row - 1)?.GetCell(Column - 1);
                if (cell?.CellType == CellType.String)
                    return cell.StringCellValue;
                if (cell?.CellType == CellType.Numeric)
                    return cell.NumericCellValue;
                return null;
            }
            set
            {
                var text = Convert.ToString(value);
                var row = sheet.GetRow(Row - 1) ?? sheet.CreateRow(Row - 1);
                var cell = row.GetCell(Column - 1) ?? row.CreateCell(Column - 1);
                double number;
                if (string.IsNullOrEmpty(text))
                    cell.SetBlank();
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                    && !double.IsNaN(number) && !double.IsInfinity(number))
                    cell.SetCellValue(number);
                else
                    cell.SetCellValue(text);
            }
        }

        /// <summary>The last cell: the bottom row and the rightmost column that hold a cell, A1 on an empty sheet.</summary>
        public Range SpecialCells(XlCellType Type)
        {
            int lastRow = 1, lastColumn = 1;
            foreach (IRow row in sheet)
                if (row.LastCellNum > 0)
                {
                    lastRow = Math.Max(lastRow, row.RowNum + 1);
                    lastColumn = Math.Max(lastColumn, row.LastCellNum);
                }
            return new Range(sheet, lastRow, lastColumn);
        }
    }

    public class QueryTables
    {
        /// <summary>Only text files: Connection is "TEXT;" and the file's path.</summary>
        public QueryTable Add(object Connection, Range Destination)
        {
            return new QueryTable(((string)Connection).Substring("TEXT;".Length), Destination);
        }
    }

    public class QueryTable
    {
        readonly string file;
        readonly Range destination;

        internal QueryTable(string file, Range destination)
        {
            this.file = file;
            this.destination = destination;
        }

        public XlCellInsertionMode RefreshStyle { get; set; }

        /// <summary>The code page of the text file.</summary>
        public int TextFilePlatform { get; set; } = Encoding.Default.CodePage;

        /// <summary>Writes the file's tab-separated fields from the destination on, over what is there.</summary>
        public bool Refresh()
        {
            var lines = File.ReadAllLines(file, Encoding.GetEncoding(TextFilePlatform));
            for (int row = 0; row < lines.Length; row++)
            {
                var fields = lines[row].Split('\t');
                for (int column = 0; column < fields.Length; column++)
                    destination[row + 1, column + 1].Value = fields[column];
            }
            return true;
        }
    }
}
