// Stands in for a Range of the Excel COM interop: a block of cells of an NPOI sheet.
using System;
using NPOI.SS.UserModel;

namespace Excel
{
	public class Range
	{
		private Worksheet worksheet;
		private int firstRow, firstColumn, lastRow, lastColumn;

		internal Range(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			this.worksheet = worksheet;
			this.firstRow = firstRow;
			this.firstColumn = firstColumn;
			this.lastRow = lastRow;
			this.lastColumn = lastColumn;
		}

		public Range Cells
		{
			get { return this; }
		}

		/// <summary>
		/// The cell at row and column (from 1) of this range. Setting it sets the cell's value.
		/// </summary>
		public object this[object RowIndex, object ColumnIndex]
		{
			get
			{
				int row = firstRow + Convert.ToInt32(RowIndex) - 1;
				int column = firstColumn + Convert.ToInt32(ColumnIndex) - 1;
				return new Range(worksheet, row, column, row, column);
			}
			set
			{
				setValue(firstRow + Convert.ToInt32(RowIndex) - 1, firstColumn + Convert.ToInt32(ColumnIndex) - 1, value);
			}
		}

		/// <summary>
		/// As in Excel: one cell gives its value (text, a number as double, a bool, or null when empty);
		/// several cells give an object[rows, columns] array that counts from 1.
		/// </summary>
		public object Value2
		{
			get
			{
				if (firstRow == lastRow && firstColumn == lastColumn)
					return getValue(firstRow, firstColumn);
				Array values = Array.CreateInstance(typeof(object), new int[] { lastRow - firstRow + 1, lastColumn - firstColumn + 1 },
					new int[] { 1, 1 });
				for (int row = firstRow; row <= lastRow; row++)
					for (int column = firstColumn; column <= lastColumn; column++)
						values.SetValue(getValue(row, column), row - firstRow + 1, column - firstColumn + 1);
				return values;
			}
		}

		private object getValue(int row, int column)
		{
			IRow sheetRow = worksheet.sheet.GetRow(row - 1);
			if (sheetRow == null)
				return null;
			ICell cell = sheetRow.GetCell(column - 1);
			if (cell == null)
				return null;
			CellType type = cell.CellType;
			if (type == CellType.Formula)
				type = cell.CachedFormulaResultType;
			switch (type)
			{
				case CellType.String:
					string text = cell.StringCellValue;
					return text.Length == 0 ? null : text;
				case CellType.Numeric:
					return cell.NumericCellValue;
				case CellType.Boolean:
					return cell.BooleanCellValue;
				case CellType.Error:
					return (int)cell.ErrorCellValue;
				default:
					return null;
			}
		}

		/// <summary>
		/// Numbers and bools are kept as such, anything else as its text; null or "" empties the cell.
		/// </summary>
		private void setValue(int row, int column, object value)
		{
			IRow sheetRow = worksheet.sheet.GetRow(row - 1);
			if (sheetRow == null)
				sheetRow = worksheet.sheet.CreateRow(row - 1);
			ICell cell = sheetRow.GetCell(column - 1);
			if (cell == null)
				cell = sheetRow.CreateCell(column - 1);
			if (value == null || value.ToString().Length == 0)
				cell.SetBlank();
			else if (value is bool)
				cell.SetCellValue((bool)value);
			else if (value is double || value is int || value is long || value is float || value is decimal)
				cell.SetCellValue(Convert.ToDouble(value));
			else
				cell.SetCellValue(value.ToString());
		}
	}
}
