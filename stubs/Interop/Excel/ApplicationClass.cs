// Stands in for the Excel COM interop (Excel.ApplicationClass of the Office type library), which needs
// Excel itself and COM. No Excel process is started: the workbooks are read and written by NPOI.
using System;

namespace Excel
{
	/// <summary>
	/// The Excel application: its open workbooks and the cells of the active sheet.
	/// </summary>
	public class ApplicationClass
	{
		private Workbooks workbooks = new Workbooks();

		public ApplicationClass()
		{
		}

		public ApplicationClass Application
		{
			get { return this; }
		}

		public Workbooks Workbooks
		{
			get { return workbooks; }
		}

		/// <summary>
		/// The active sheet of the active workbook (the one added or opened last).
		/// </summary>
		public Worksheet ActiveSheet
		{
			get
			{
				if (workbooks.Active == null)
					throw new InvalidOperationException("No workbook is open.");
				return workbooks.Active.ActiveSheet;
			}
		}

		/// <summary>
		/// All cells of the active sheet; Cells[row, column] counts from 1.
		/// </summary>
		public Range Cells
		{
			get { return ActiveSheet.Cells; }
		}

		/// <summary>
		/// Closes the workbooks without saving them.
		/// </summary>
		public void Quit()
		{
			workbooks.Close();
		}
	}
}
