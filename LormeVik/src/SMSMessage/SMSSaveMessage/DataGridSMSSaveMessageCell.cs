/*
 * Draws the cells of the saved-messages grid itself: one line per row, white text on black, with
 * the rows given by setSelectedRow filled with the highlight brush. The short Paint overloads all
 * lead to the full one, which supplies the grey brush. The edit hooks do nothing and Commit always
 * accepts, so the column only displays data. Every height the grid asks for is the fixed row
 * height.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.SMSMessage.SMSSaveMessage
{
	/// <summary>
	/// A read-only text cell of the saved-messages grid: one line, black, the selected rows highlighted.
	/// </summary>
	public class DataGridSMSSaveMessageCell : DataGridColumnStyle
	{
		/// <summary>Horizontal alignment of the text.</summary>
		public StringAlignment alignmentSetting = StringAlignment.Near;
		/// <summary>
		/// Holds boxed int row numbers, matched against rowNum with IndexOf; rows are highlighted
		/// only while the list given by the caller lists them.
		/// </summary>
		private ArrayList objSelectedRowList = new ArrayList();
		private StringFormat sf = new StringFormat();
		private const int intRowHeight = 24;

		public void setSelectedRow(ArrayList objSelectedRowList)
		{
			this.objSelectedRowList = objSelectedRowList;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			try
			{
				sf.Alignment = alignmentSetting;
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				// A row in the selected list gets the back brush, which is grey when drawn through
				// the shorter overloads; every other row is black.
				if (objSelectedRowList.IndexOf(rowNum) != -1)
					g.FillRectangle(backBrush, bounds);
				else
					g.FillRectangle(Brushes.Black, bounds);
				object value = GetColumnValueAtRow(source, rowNum);
				// CRLF becomes a space and NoWrap with ellipsis trimming keeps a long message on a
				// single line.
				string text = value == null ? string.Empty : value.ToString().Replace("\r\n", " ");
				g.DrawString(text, DataGridTableStyle.DataGrid.Font, Brushes.White, bounds, sf);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("DataGridSMSSaveMessageCell.Paint: " + exp.ToString());
			}
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			// RGB (100, 100, 100) is the highlight colour for selected rows.
			Paint(g, bounds, source, rowNum, new SolidBrush(Color.FromArgb(100, 100, 100)), Brushes.White, alignToRight);
		}

		protected override void Abort(int rowNum)
		{
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			return true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		/// <summary>
		/// Minimum, preferred and size heights all return 24, so every row has the same height.
		/// </summary>
		protected override int GetMinimumHeight()
		{
			return intRowHeight;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return intRowHeight;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			return new Size(Width, intRowHeight);
		}
	}
}
