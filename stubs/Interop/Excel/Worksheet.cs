// Stands in for a Worksheet of the Excel COM interop; it holds an NPOI sheet.
using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Excel
{
	public class Worksheet
	{
		internal Workbook workbook;
		internal ISheet sheet;

		internal Worksheet(Workbook workbook, ISheet sheet)
		{
			this.workbook = workbook;
			this.sheet = sheet;
		}

		/// <summary>
		/// All cells of the sheet; Cells[row, column] counts from 1.
		/// </summary>
		public Range Cells
		{
			get { return new Range(this, 1, 1, 65536, 256); }
		}

		/// <summary>
		/// The cells from Cell1 to Cell2, given as A1-style references; Cell2 may be left out.
		/// </summary>
		public Range get_Range(object Cell1, object Cell2)
		{
			CellReference first = new CellReference(Cell1.ToString());
			CellReference last = first;
			if (Cell2 is string)
				last = new CellReference((string)Cell2);
			return new Range(this, Math.Min(first.Row, last.Row) + 1, Math.Min(first.Col, last.Col) + 1,
				Math.Max(first.Row, last.Row) + 1, Math.Max(first.Col, last.Col) + 1);
		}

		/// <summary>
		/// Saves the workbook of this sheet under Filename (as an .xls file); the other arguments are Excel's
		/// saving options and are not used.
		/// </summary>
		public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword,
			object ReadOnlyRecommended, object CreateBackup, object AddToMru, object TextCodepage,
			object TextVisualLayout, object Local)
		{
			using (FileStream stream = new FileStream(Filename, FileMode.Create, FileAccess.Write))
			{
				workbook.book.Write(stream);
			}
		}
	}
}
