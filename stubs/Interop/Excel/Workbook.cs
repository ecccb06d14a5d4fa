// Stands in for a Workbook of the Excel COM interop; it holds an NPOI workbook.
using System;
using NPOI.SS.UserModel;

namespace Excel
{
	public class Workbook
	{
		private Workbooks owner;
		internal IWorkbook book;

		internal Workbook(Workbooks owner, IWorkbook book)
		{
			this.owner = owner;
			this.book = book;
		}

		public Sheets Worksheets
		{
			get { return new Sheets(this); }
		}

		public Worksheet ActiveSheet
		{
			get { return new Worksheet(this, book.GetSheetAt(book.ActiveSheetIndex)); }
		}

		/// <summary>
		/// Closes the workbook without saving it; the arguments are Excel's closing options.
		/// </summary>
		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
			owner.Remove(this);
		}
	}
}
