// Stands in for the Sheets collection (Workbook.Worksheets) of the Excel COM interop.
using System;
using System.Runtime.InteropServices;

namespace Excel
{
	public class Sheets
	{
		private Workbook workbook;

		internal Sheets(Workbook workbook)
		{
			this.workbook = workbook;
		}

		/// <summary>
		/// A sheet by its number (from 1) or its name. As in Excel, a sheet that does not exist throws.
		/// </summary>
		public Worksheet this[object Index]
		{
			get
			{
				int number;
				if (Index is string)
					number = workbook.book.GetSheetIndex((string)Index) + 1;
				else
					number = Convert.ToInt32(Index);
				if (number < 1 || number > workbook.book.NumberOfSheets)
					throw new COMException("Invalid index.", unchecked((int)0x8002000B));
				return new Worksheet(workbook, workbook.book.GetSheetAt(number - 1));
			}
		}
	}
}
