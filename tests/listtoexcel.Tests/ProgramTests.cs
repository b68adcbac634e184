/*
 * Runs the listtoexcel exporter on temporary folders of tab-separated text tables and reads the
 * resulting workbooks back with NPOI. Most tests call the program's entry point in-process with
 * slash-prefixed switches; the test that needs an exit code starts it as a separate process under
 * mono. Small helpers build the table files and the list naming them, open a workbook in whatever
 * format it was written in, and read one cell as text by its A1-style address.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Xunit;

namespace listtoexcel.Tests
{
	public class ProgramTests
	{
		static readonly string Exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "listtoexcel.exe");

		static void RunMain(params string[] args)
		{
			// Runs Main of the assembly that defines Workbook in this test process, passing the
			// switches as its single string array.
			typeof(Workbook).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}

		// A new folder holding one text file per table and the list that names them.
		static string WriteTables(out string folder, params string[] tables)
		{
			// A random folder name keeps runs and tests apart; nothing removes the folder
			// afterwards.
			folder = Path.Combine(Path.GetTempPath(), "listtoexcel.Tests", Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			var list = Path.Combine(folder, "list.txt");
			for (int i = 0; i < tables.Length; i++)
			{
				var table = Path.Combine(folder, "table" + i + ".txt");
				File.WriteAllText(table, tables[i]);
				// The list holds each table's absolute path on its own line; each table's first
				// line is its title and the rest are tab-separated rows.
				File.AppendAllText(list, table + "\n");
			}
			return list;
		}

		static IWorkbook Read(string path)
		{
			using (var file = File.OpenRead(path))
				return WorkbookFactory.Create(file);
		}

		static string Text(IWorkbook book, string sheet, string address)
		{
			var cell = new CellReference(address);
			// CellReference turns "B3" into zero-based row 2, column 1; missing rows or cells give
			// null instead of throwing.
			return book.GetSheet(sheet).GetRow(cell.Row)?.GetCell(cell.Col)?.ToString();
		}

		static string[] SheetNames(IWorkbook book)
		{
			return Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetName(i)).ToArray();
		}

		[Fact]
		public void Main_ExportsEachTableToASheetOfItsOwn()
		{
			string folder;
			var list = WriteTables(out folder, "Forces <kN>\nbeam\tFx\nbeam 1\t12.5\n", "Notes\nfirst\tsecond\n");

			RunMain("/file:" + Path.Combine(folder, "book"), "/ext:xlsx", "/pf:" + list, "/show:0", "/tabpos:0", "/combindex:0");

			var book = Read(Path.Combine(folder, "book.xlsx"));
			// Sheets are numbered from 1 and named after the title without its "<kN>" unit part;
			// the title goes in A1, the header row in row 2, so "12.5" lands in B3.
			Assert.Equal(new[] { "1-Forces", "2-Notes" }, SheetNames(book));
			Assert.Equal("Forces", Text(book, "1-Forces", "A1"));
			Assert.Equal("12.5", Text(book, "1-Forces", "B3"));
			Assert.Equal("second", Text(book, "2-Notes", "B2"));
			// The exporter deletes each table file once it has been read.
			Assert.False(File.Exists(Path.Combine(folder, "table0.txt")));
		}

		// The table's label "Forces #1 span <kN>" is shown as "Forces span"; it is looked up as
		// "Forces span" with combindex 0 and as "Forces #1" with combindex 1.
		[Theory]
		[InlineData(0, "B3", "C4")]
		[InlineData(1, "B10", "C11")]
		public void Main_PlacesTablesAtTheTemplateLabelsTheyMatch(int combindex, string label, string data)
		{
			string folder;
			var list = WriteTables(out folder, "Forces #1 span <kN>\nbeam\tFx\n", "Other\nk\tv\n");
			// The "Forces" cell in A1 is a decoy: only an exact match of the looked-up label takes
			// the table. The table's data starts one row below and one column right of the label,
			// at C4 or C11.
			var template = new XSSFWorkbook();
			var report = template.CreateSheet("Report");
			report.CreateRow(0).CreateCell(0).SetCellValue("Forces");
			report.CreateRow(2).CreateCell(1).SetCellValue("Forces span");
			report.CreateRow(9).CreateCell(1).SetCellValue("Forces #1");
			using (var file = File.Create(Path.Combine(folder, "template.xlsx")))
				template.Write(file);

			RunMain("/file:" + Path.Combine(folder, "book"), "/ext:xls", "/template:" + Path.Combine(folder, "template.xlsx"),
				"/pf:" + list, "/show:0", "/tabpos:0", "/combindex:" + combindex);

			var book = Read(Path.Combine(folder, "book.xls"));
			Assert.IsType<HSSFWorkbook>(book);
			// A table with no matching label gets a new sheet after the template's sheets,
			// numbered from 1 among the new ones.
			Assert.Equal(new[] { "Report", "1-Other" }, SheetNames(book));
			Assert.Equal("Forces span", Text(book, "Report", label));
			Assert.Equal("Fx", Text(book, "Report", data));
			Assert.Equal("v", Text(book, "1-Other", "B2"));
		}

		[Theory]
		[InlineData(1, "A3")]
		[InlineData(2, "D1")]
		public void Main_PutsAllTablesOnOneSheet_StackedOrSideBySide(int tabpos, string second)
		{
			string folder;
			var list = WriteTables(out folder, "First\na\tb\n", "Second\nc\n");

			RunMain("/file:" + Path.Combine(folder, "book"), "/ext:xlsm", "/pf:" + list, "/show:0", "/tabpos:" + tabpos, "/combindex:0");

			var book = Read(Path.Combine(folder, "book.xlsm"));
			Assert.Equal(new[] { "All tables" }, SheetNames(book));
			Assert.Equal("First", Text(book, "All tables", "A1"));
			// With tabpos 1 the second table begins straight below the first, whose two rows fill
			// A1:A2; with tabpos 2 it begins at D1, one blank column after the first's columns A
			// and B.
			Assert.Equal("Second", Text(book, "All tables", second));
		}

		[Fact]
		public void Main_EndsWithExitCode1OnAnUnsupportedExtension_KeepingTheOldFile()
		{
			string folder;
			var list = WriteTables(out folder, "Forces\nbeam\tFx\n");
			File.WriteAllText(Path.Combine(folder, "book.ods"), "old");
			// Started as a process so its exit code can be read; stdout is read to the end before
			// WaitForExit so a full output pipe can't block the child.
			var run = Process.Start(new ProcessStartInfo("mono", "\"" + Exe + "\" /file:" + Path.Combine(folder, "book")
				+ " /ext:ods /pf:" + list + " /show:0 /tabpos:0 /combindex:0") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			var output = run.StandardOutput.ReadToEnd() + run.StandardError.ReadToEnd();
			run.WaitForExit();

			Assert.Equal(1, run.ExitCode);
			Assert.Equal("Unsupported file extension: ods", output.Trim());
			Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "book.ods")));
		}
	}
}
