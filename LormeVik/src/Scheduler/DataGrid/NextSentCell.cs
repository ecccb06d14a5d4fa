/*
 * Draws the NextSent column of the schedule grid as read-only, centred, single-line text on a
 * black cell. The constructor sizes the column from the requested control size plus padding. Paint
 * checks the row against a selection list that the owner hands over through setSelectedRow, and
 * fills selected rows with the caller's back brush. The shown text comes from displayString, which
 * passes the raw column string to ScheduleGlobal. The editing overrides do nothing, so values
 * change only through the bound table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace LormeVik.Scheduler.DataGrid
{
	public class NextSentCell : DataGridColumnStyle
	{
		/// <summary>
		/// Row numbers treated as selected. Paint matches rowNum against these with IndexOf, so the
		/// entries must be boxed ints to match.
		/// </summary>
		private ArrayList objSelectedRowList;
		private StringFormat sf;

		public NextSentCell( int width, int height )
		{
			try
			{
				// Padding and ControlSize must be set before the Width line, because
				// GetPreferredSize reads both; with zero padding an 80x33 control gives a column
				// width of 80.
				this.Padding = new DataGridColumnStylePadding(0);
				this.ControlSize = new Size(width, height);
				this.Width = GetPreferredSize(null, null).Width;

				// A single StringFormat is kept per column and reconfigured on each Paint call.
				sf = new StringFormat();
				objSelectedRowList = new ArrayList();
			}
			catch (Exception)
			{
			}
		}

		protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
		{
			
			base.SetDataGridInColumn(value);
		}		
		

		#region -- Override methods --

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			try
			{
				// set the string rendering format
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.NoWrap;

				// The cell is blacked out first, so the area is cleared even if a later step
				// throws into the catch below.
				g.FillRectangle(Brushes.Black, bounds);

				// A row is selected only if its number is in the list given to setSelectedRow;
				// selected rows take the caller's back brush, all others stay black.
				if(this.objSelectedRowList.IndexOf(rowNum) != -1)
				{
					g.FillRectangle(backBrush, bounds); // back ground color
				}
				else
				{
					g.FillRectangle(Brushes.Black, bounds.X, bounds.Y, bounds.Width, bounds.Height); // back ground color
				}

				string strNextSent = this.GetColumnValueAtRow(source, rowNum).ToString();

				// displayString is virtual, so a subclass can change the shown text without
				// touching Paint.
				string strLocalNextSent = displayString(strNextSent);				
			
				g.DrawString(strLocalNextSent, DataGridTableStyle.DataGrid.Font, foreBrush, bounds, sf);				
			}
			catch (		Exception	)
			{
			}
		}

		/// <summary>
		/// The text shown for a value of the column.
		/// </summary>
		protected virtual string displayString(string value)
		{
			return ScheduleGlobal.displayNextSentCellString(value);
		}

		private Rectangle GetControlBounds(Rectangle cellBounds)
		{
			// Offsets the cell origin by the left and top padding and keeps ControlSize; a cell at
			// (10,20) with padding 2 and 3 and an 80x33 control gives (12,23,80,33).
			Rectangle b = new Rectangle(cellBounds.X + this.Padding.Left,
				cellBounds.Y + this.Padding.Top,
				this.ControlSize.Width,
				this.ControlSize.Height);
			return b;
		}		

		public void setSelectedRow(ArrayList objSelectedRowList)
		{
			try
			{
				// Keeps the caller's list itself rather than a copy, so entries the caller changes
				// later show on the next repaint.
				this.objSelectedRowList = objSelectedRowList;
			}
			catch (		Exception	)
			{
			}

		}

		#endregion

		#region Override methods required for base class
		protected override void Abort(int rowNum)
		{
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
            // No editing control exists, so nothing is written back and the commit reports
            // success.
            return true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		protected override int GetMinimumHeight()
		{
			// Minimum and preferred heights are the same value: ControlSize.Height plus top and
			// bottom padding, e.g. 33 with zero padding.
			return this.GetPreferredHeight(null, null);
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return this.ControlSize.Height + this.Padding.Top + this.Padding.Bottom;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			int width = this.ControlSize.Width + this.Padding.Left + this.Padding.Right;
			int height = this.ControlSize.Height + this.Padding.Top + this.Padding.Bottom;
			return new Size(width
				, height);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			this.Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			// The shorter Paint overloads end here with white back and black fore brushes;
			// alignToRight is not used by the main Paint.
			this.Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, false);
		}			
		#endregion

		#region information
		public DataGridColumnStylePadding Padding
		{
			get { return padding; }
			set { padding = value; }
		}
		private DataGridColumnStylePadding padding;

		public Size ControlSize
		{
			get { return controlSize; }
			set { controlSize = value; }
		}
		private Size controlSize;
		#endregion

	}
}
