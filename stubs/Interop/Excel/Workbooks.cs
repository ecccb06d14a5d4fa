// Stands in for the Workbooks collection of the Excel COM interop; new and opened workbooks are NPOI
// workbooks (.xls written as HSSF, .xls and .xlsx read).
using System;
using System.Collections;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Excel
{
	/// <summary>
	/// The open workbooks; the last one added or opened is the active one.
	/// </summary>
	public class Workbooks
	{
		private ArrayList list = new ArrayList();

		internal Workbook Active
		{
			get { return list.Count > 0 ? (Workbook)list[list.Count - 1] : null; }
		}

		/// <summary>
		/// A new workbook with one empty sheet, Sheet1. The template is not used.
		/// </summary>
		public Workbook Add(object Template)
		{
			HSSFWorkbook book = new HSSFWorkbook();
			book.CreateSheet("Sheet1");
			Workbook workbook = new Workbook(this, book);
			list.Add(workbook);
			return workbook;
		}

		/// <summary>
		/// Reads the workbook file; only the file name is used, the other arguments are Excel's opening options.
		/// </summary>
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
			object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
			object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
		{
			IWorkbook book;
			using (FileStream stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				book = WorkbookFactory.Create(stream);
			}
			Workbook workbook = new Workbook(this, book);
			list.Add(workbook);
			return workbook;
		}

		/// <summary>
		/// Closes every workbook without saving.
		/// </summary>
		public void Close()
		{
			list.Clear();
		}

		internal void Remove(Workbook workbook)
		{
			list.Remove(workbook);
		}
	}
}
