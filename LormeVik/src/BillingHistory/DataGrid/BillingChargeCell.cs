/*
 * Draws one read-only column of the billing grid, sized from a width and height given to the
 * constructor. Each cell is filled black, then refilled with the back brush if its row number is
 * in the selected-row list. The row's value is then drawn centred in the grid's font. Size comes
 * from ControlSize plus Padding, and preferred width, preferred height and minimum height all use
 * that same sum. The shorter Paint overloads end in the full one with white back and black fore
 * brushes. Edit and Abort do nothing and Commit always returns true.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace LormeVik.BillingHistory.DataGrid
{
	public class BillingChargeCell: DataGridColumnStyle
	{
		#region Cell members

		private System.Drawing.StringFormat  sf;
		private System.Drawing.Size     m_controlSize;
		private DataGridColumnStylePadding m_padding;

		#endregion
		private System.Collections.ArrayList objSelectedRowList;//record user selected row list

		#region Cell constructor
		/// <summary>
		/// Cell constructor with predefined width and height
		/// </summary>
		public BillingChargeCell(int width, int height)
		{
			try
			{
				// Padding and ControlSize must be set before GetPreferredSize is called, because
				// it adds them together. With zero padding, a width argument of 80 gives a column
				// Width of 80.
				this.Padding  = new DataGridColumnStylePadding(0);
				this.ControlSize = new Size(width,height);
				this.Width   = GetPreferredSize(null, null).Width;
				sf = new StringFormat();
				// Starts empty, so no row is drawn as selected until setSelectedRow is called.
				objSelectedRowList = new ArrayList();
			}
			catch
			{

			}
		}
		#endregion

		#region SetDataGridInColumn
		protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
		{
			base.SetDataGridInColumn (value);
		}
		#endregion

		#region Padding
		public DataGridColumnStylePadding Padding
		{
			get { return m_padding; }
			set { m_padding = value; }
		}
		#endregion

		#region ControlSize
		public System.Drawing.Size ControlSize
		{
		get { return m_controlSize; }
		set { m_controlSize = value; }
		}
		#endregion

		#region Paint
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			try
			{
				//center text
				sf.Alignment=StringAlignment.Center;
				sf.LineAlignment=StringAlignment.Center;
				// These settings are reapplied on every paint to the one shared StringFormat.
				sf.FormatFlags=StringFormatFlags.FitBlackBox;

				g.FillRectangle(System.Drawing.Brushes.Black, bounds);
					

				// ArrayList.IndexOf compares boxed values with Equals, so the list must hold boxed
				// int row numbers for a match. Values of another numeric type never match.
				if(objSelectedRowList.IndexOf(rowNum) != -1)//selected row
				{
					g.FillRectangle(backBrush, bounds);
				}
				else
				{
					//remove highlight of selected row
					g.FillRectangle(System.Drawing.Brushes.Black, bounds.X, bounds.Y, bounds.Width, bounds.Height);
				}
		
				//draw text
				g.DrawString(GetColumnValueAtRow(source, rowNum).ToString(), DataGridTableStyle.DataGrid.Font, foreBrush, bounds, sf);
			}
			catch
			{

			}
		}
		#endregion

		#region getControlBounds
		/// <summary>
		/// Returns a rectangle offset by the left and top padding and sized to ControlSize.
		/// </summary>
		private Rectangle GetControlBounds(Rectangle cellBounds)
		{
			Rectangle bounds = new Rectangle(
				cellBounds.X + this.Padding.Left,
				cellBounds.Y + this.Padding.Top,
				this.ControlSize.Width,
				this.ControlSize.Height);
			return bounds;
		}
		#endregion

		#region setSelectedIndex
		/// <summary>
		/// Stores the caller's list itself, so later changes to it by the owner show on the next
		/// paint. If it is set to null, IndexOf throws in Paint, the empty catch swallows it, and
		/// that cell's text is not drawn.
		/// </summary>
		public void setSelectedRow(ArrayList objSelectedRowList)
		{
			try
			{
				this.objSelectedRowList = objSelectedRowList;
			}
			catch
			{

			}
		}
		#endregion

		#region Abort
		protected override void Abort(int rowNum)
		{
		}
		#endregion

		#region Commit
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			return true;
		}
		#endregion

		#region Edit
		/// <summary>
		/// Empty, so clicking a cell never opens an editor. With Commit returning true and Abort
		/// doing nothing, the column stays read-only.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}
		#endregion

		#region GetMinimumHeight
		protected override int GetMinimumHeight()
		{
			return GetPreferredHeight(null, null);
		}
		#endregion

		#region GetPreferredHeight
		protected override int GetPreferredHeight(Graphics g, object value)
		{
			// Example: a height of 32 with zero padding gives 32.
			return this.ControlSize.Height + Padding.Top + Padding.Bottom;
		}
		#endregion

		#region GetPreferredSize
		protected override Size GetPreferredSize(Graphics g, object value)
		{
			int width = this.ControlSize.Width + this.Padding.Left + this.Padding.Right;
			int height = this.ControlSize.Height + Padding.Top + Padding.Bottom; 
			return new Size(width, height);
		}
		#endregion

		#region Paint
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			this.Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			// alignToRight is ignored and false is passed on. The full overload always centres the
			// text.
			this.Paint(g, bounds, source, rowNum, System.Drawing.Brushes.White, System.Drawing.Brushes.Black, false);
		}
		#endregion
	}
}
