using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace listtoexcel
{
    partial class Program
    {
        /// <summary>
        /// Every cell of the template that holds text is a label, sheet by sheet, then row by row
        /// and column by column, since Main places a table at the first label that fits it.
        /// </summary>
        static List<LabelLocation> FindLabels(Workbook book)
        {
            var labels = new List<LabelLocation>();

            foreach (Worksheet sheet in book.Worksheets)
            {
                Range last = sheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell);
                for (int row = 1; row <= last.Row; row++)
                    for (int column = 1; column <= last.Column; column++)
                    {
                        Range cell = sheet.Cells[row, column];
                        if (cell.Value is string text)
                            labels.Add(new LabelLocation { Text = text, Sheet = sheet, Address = cell.Address });
                    }
            }

            return labels;
        }
    }
}
