/*
 * Builds one Excel workbook from a set of text-file tables by driving Excel through COM. Main
 * reads /key:value arguments and opens either a template or a fresh workbook. It then walks a list
 * file: each non-empty line names a text file whose first line is that table's label. Each table
 * is imported with a QueryTable, either at a matching template label, on its own new sheet, or on
 * one shared sheet, and its file is then deleted. The workbook is saved as file plus ext, and
 * Excel is either shown or closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace listtoexcel
{
    partial class Program
    {
        /// <summary>
        /// Turns "/file:report" into key "file" and value "report". Only the first colon splits, so
        /// "/pf:C:\list.txt" keeps "C:\list.txt" whole. Arguments without a colon are ignored, and
        /// a repeated key keeps its last value.
        /// </summary>
        private static NameValueCollection ParseArguments(string[] args)
        {
            var arguments = new NameValueCollection();

            foreach (var arg in args)
            {
                if (!arg.Contains(":"))
                    continue;
                var parts = arg.Split(new[] { ':' }, 2);
                if (parts.Length != 2)
                    continue;
                arguments[parts[0].TrimStart('/')] = parts[1];
            }

            return arguments;
        }

        /// <summary>
        /// Maps characters that Excel rejects in sheet names to allowed ones, one character for
        /// one, so the length never changes.
        /// </summary>
        static string ReplaceSpecialCharacters(string input)
        {
            // Replace ':', '\' and '/' with '-'
            return input.Replace(":", "-").Replace("\\", "-").Replace("/", "-")
                // Replace '?' with '_'
                .Replace("?", "_")
                // Replace '*' with '+'
                .Replace("*", "+")
                // Replace '[' with '(' and ']' with ')'
                .Replace("[", "(").Replace("]", ")");
        }

        /// <summary>
        /// A label found in a template: a table whose sheet label equals Text is imported at
        /// Address on Sheet.
        /// </summary>
        public class LabelLocation
        {
            public string Text { get; set; }
            public Worksheet Sheet { get; set; }
            public string Address { get; set; }
        }

        static void Main(string[] args)
        {
            Application app = null;
            Workbook book = null;
            try
            {
                var arguments = ParseArguments(args);

                const string argFile = "file";
                const string argExt = "ext";
                const string argTemplate = "template";
                const string argPathFile = "pf";
                const string argShow = "show";
                const string argTablesPosition = "tabpos";
                const string argDataIndex = "combindex";

                var file = arguments[argFile];
                var ext = arguments[argExt];
                var template = arguments[argTemplate];
                var pathFile = arguments[argPathFile];
                // show, tabpos and combindex are required. A missing one reaches int.Parse as
                // null, which throws and ends the run through the catch.
                var show = int.Parse(arguments[argShow]) != 0;
                // A tabpos of 0 gives each table its own sheet, 1 stacks tables downward on a
                // shared sheet, and any other value places them side by side.
                var tablesPosition = int.Parse(arguments[argTablesPosition]);
                var combindex = int.Parse(arguments[argDataIndex]);

                var destFile = file + "." + ext;
                if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(pathFile))
                    throw new Exception("Missing file");

                bool useTemplate = !string.IsNullOrEmpty(template);

                // Excel is started from its COM class id and stays hidden while the workbook is
                // built.
                app = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                if (app == null)
                    throw new Exception("You must have Microsoft Excel installed to use this function");
                app.Visible = false;

                Sheets sheets;
                Worksheet filterSheet = null;

                List<LabelLocation> labelLocations = new List<LabelLocation>();

                if (!useTemplate)
                {
                    book = app.Workbooks.Add();
                    // The new workbook is trimmed to one sheet, which is kept only so the workbook
                    // is never empty while table sheets are added.
                    while (book.Sheets.Count > 1)
                        ((Worksheet)book.ActiveSheet).Delete();
                    filterSheet = (Worksheet)book.ActiveSheet;
                }
                else
                {
                    book = app.Workbooks.Open(template);
                    // Tables whose sheet label matches a template label go into the template
                    // instead of onto a new sheet.
                    labelLocations = FindLabels(book);
                }

                sheets = book.Worksheets;

                var lines = File.ReadAllLines(pathFile).Where(l => !string.IsNullOrEmpty(l));
                int tableNo = 0;
                // Start cell of the next table on the shared sheet; it advances after each import
                // there.
                var currentAddr = "$A$1";
                var allTables = "__All tables";

                foreach (var l in lines)
                {
                    string cellAddr = "$A$1";
                    bool foundPredefinedTable = false;

                    // An empty table file makes the index throw, which ends the run.
                    string rawLabel = File.ReadAllLines(l)[0];
                    string sheetLabel = rawLabel;
                    string label = rawLabel;

                    // A '#' and its following digits are cut from the label. For "Sales #12
                    // totals", hashPos is 6 and end is 3, giving "Sales  totals", and the double
                    // space then shrinks to "Sales totals". With combindex 1, the template is
                    // matched against "Sales #12" instead.
                    int hashPos = rawLabel.IndexOf("#");
                    if (hashPos != -1)
                    {
                        int end = 1;
                        while (hashPos + end < rawLabel.Length && char.IsDigit(rawLabel[hashPos + end]))
                            ++end;

                        label = rawLabel.Substring(0, hashPos) + rawLabel.Substring(hashPos + end);

                        // The hashPos checks keep both indexes in range when the '#' was first or
                        // last.
                        if (hashPos != 0 && hashPos < label.Length && label[hashPos - 1] == ' ' && label[hashPos] == ' ')
                        {
                            label = label.Substring(0, hashPos) + label.Substring(hashPos + 1);
                        }

                        if (combindex == 1)
                            sheetLabel = rawLabel.Substring(0, hashPos + end);
                        else
                            sheetLabel = label;
                    }

                    // A " <...>" part is cut out, so "Totals <EUR> 2" (leftP 6, rightP 11) becomes
                    // "Totals 2". With combindex 1 the sheet label keeps it.
                    int leftP = label.IndexOf(" <");
                    int rightP = label.IndexOf(">");

                    if (leftP > 0 && rightP > 0)
                    {
                        if (combindex != 1)
                            sheetLabel = label.Substring(0, leftP) + label.Substring(rightP + 1);

                        label = label.Substring(0, leftP) + label.Substring(rightP + 1);
                    }

                    foreach (var labelLocation in labelLocations)
                    {
                        if (labelLocation.Text == sheetLabel)
                        {
                            labelLocation.Sheet.Activate();
                            cellAddr = labelLocation.Address;
                            foundPredefinedTable = true;
                            break;
                        }
                    }

                    // With tabpos 0, every unmatched table gets a new last sheet. Otherwise only
                    // the first one does, and that sheet becomes the shared one. Sheets.Add makes
                    // the new sheet active, which is where the import lands.
                    if (!foundPredefinedTable && (tablesPosition == 0 || tableNo == 0))
                    {
                        Worksheet sheet = sheets[sheets.Count];
                        Worksheet newSheet = sheets.Add(Type.Missing, sheet, Type.Missing, Type.Missing);
                        string name = string.Format("{0}-{1}", (tableNo + 1), label);
                        // Cutting to 30 characters keeps the name within Excel's 31-character
                        // limit. Table 1 labelled "Q1/Q2" becomes "1-Q1-Q2".
                        name = ReplaceSpecialCharacters(name.Substring(0, Math.Min(name.Length, 30)));
                        newSheet.Name = tablesPosition == 0 ? name : allTables;
                        ++tableNo;
                    }

                    if (!foundPredefinedTable && tablesPosition != 0)
                    {
                        sheets[allTables].Activate();
                        cellAddr = currentAddr;
                    }
                    // Refresh performs the import into the active sheet at cellAddr, so the text
                    // file must still exist here.
                    QueryTable query = book.ActiveSheet.QueryTables.Add("TEXT;" + l, book.ActiveSheet.Range[cellAddr]);
                    query.RefreshStyle = XlCellInsertionMode.xlOverwriteCells;
                    query.TextFilePlatform = 65001; // UTF-8
                    query.Refresh();

                    // The first imported line is the raw label, so the top-left cell is
                    // overwritten with the cleaned one.
                    book.ActiveSheet.Range[cellAddr].Value = label;

                    if (book.ActiveSheet.Name == allTables)
                    {
                        // If the last used cell is at row 20, column 5, tabpos 1 gives $A$21
                        // directly below it. Any other value gives $G$1, leaving one empty column.
                        Range cells = book.ActiveSheet.Cells.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeLastCell);
                        try
                        {
                            if (tablesPosition == 1)
                                currentAddr = book.ActiveSheet.Cells[(cells.Row + 1), 1].Address;
                            else
                                currentAddr = book.ActiveSheet.Cells[1, (cells.Column + 2)].Address;
                        }
                        catch (Exception ex)
                        {
                            // Addresses past Excel's 1048576 rows or 16384 columns are reported as
                            // a limit error; other failures pass on unchanged.
                            if (((cells.Row + 1) > 1048576) || ((cells.Column + 2) > 16384))
                                throw new Exception("No. of rows/columns exceeded the maximum");
                            else throw ex;
                        }
                        

                    }

                    File.Delete(l); // Temporary file to import
                }

                // Move the sheet with all tables to the first position
                bool hasAllTables = false;
                foreach (Worksheet wsh in sheets)
                    if (wsh.Name == allTables)
                    {
                        hasAllTables = true;
                        break;
                    }

                if (hasAllTables)
                {
                    Worksheet sheet = sheets[allTables];
                    sheet.Move(Before: sheets[1]);
                    // The final name is set only now, since during import the loop found the sheet
                    // by "__All tables".
                    sheet.Name = "All tables";

                }

                // Delete the initial sheet added to get the QueryTables
                if (filterSheet != null)
                    filterSheet.Delete();

                var extTable = new Dictionary<string, XlFileFormat>
                {
                    {"xlsx", XlFileFormat.xlOpenXMLWorkbook},
                    {"xls", XlFileFormat.xlWorkbookNormal},
                    {"xlsm", XlFileFormat.xlOpenXMLWorkbookMacroEnabled }
                };
                // The extension is checked only here, after every table file has been imported and
                // deleted.
                if (!extTable.ContainsKey(ext))
                    throw new Exception("Unsupported file extension: " + ext);

                // An existing target file is removed first so SaveAs does not stop on an overwrite
                // prompt; only a supported extension gets this far, so a failed run keeps it.
                if (File.Exists(destFile))
                    File.Delete(destFile);

                book.SaveAs(destFile, extTable[ext], Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing);

                // With show, the saved workbook stays open in a now visible Excel. Otherwise both
                // are closed and Main returns normally.
                if (show)
                    app.Visible = true;
                else
                {
                    book.Close();
                    app.Quit();
                }
            }
            catch (Exception ex)
            {
                // The message goes to the console, and exit code 1 marks the failure.
                Console.WriteLine(ex.Message);
                // The hidden Excel is ended with the unsaved workbook, so no process is left behind.
                if (app != null)
                {
                    if (book != null)
                        book.Close(false);
                    app.Quit();
                }
                Environment.Exit(1);
            }
        }
    }
}
