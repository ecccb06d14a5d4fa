/*
 * Draws the Repeat column of the schedule grid, turning the stored value into display text. The
 * stored value is parsed as an int, and ScheduleGlobal maps that number to a string, which is
 * drawn centred and not wrapped on a black cell. A selection list set through setSelectedRow
 * decides whether the caller's back brush replaces the black background. Sizing follows the
 * constructor's control size plus padding, and the editing overrides do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace LormeVik.Scheduler.DataGrid
{
	public class RepeatCell : DataGridColumnStyle
	{
		/// <summary>
		/// Row numbers to highlight; they are compared with rowNum through IndexOf, so they need to
		/// be boxed ints.
		/// </summary>
		private ArrayList objSelectedRowList;
		private StringFormat sf;

		public RepeatCell( int width, int height )
		{
			try
			{
				// Padding and ControlSize have to exist before GetPreferredSize runs on the next
				// lines; a 60x33 request with zero padding makes the column 60 wide.
				this.Padding = new DataGridColumnStylePadding(0);
				this.ControlSize = new Size(width, height);
				this.Width = GetPreferredSize(null, null).Width;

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

				// Clearing to black first means a parse failure further down still leaves an empty
				// black cell.
				g.FillRectangle(Brushes.Black, bounds);

				// A listed row gets the caller's back brush; an unlisted row is filled black
				// again.
				if(this.objSelectedRowList.IndexOf(rowNum) != -1)
				{
					g.FillRectangle(backBrush, bounds); // back ground color
				}
				else
				{
					g.FillRectangle(Brushes.Black, bounds.X, bounds.Y, bounds.Width, bounds.Height); // back ground color
				}

				// The DataTable stores Repeat as a string, so it is parsed here; a value such as
				// "3" becomes 3, while a non-numeric value throws a FormatException into the catch
				// and no text is drawn.
				int intRepeat = int.Parse(this.GetColumnValueAtRow(source, rowNum).ToString());

				// The int goes through the virtual displayString, so subclasses can render the
				// number differently.
				string strLocalRepeat = displayString(intRepeat);

				g.DrawString(strLocalRepeat, DataGridTableStyle.DataGrid.Font, foreBrush, bounds, sf);
			}
			catch (		Exception	)
			{
			}
		}

		/// <summary>
		/// The text shown for a value of the column.
		/// </summary>
		protected virtual string displayString(int value)
		{
			return ScheduleGlobal.displayRepeatCellString(value);
		}

		private Rectangle GetControlBounds(Rectangle cellBounds)
		{
			// Places a ControlSize rectangle at the cell origin shifted by left and top padding,
			// e.g. a cell at (0,33) with zero padding gives (0,33,60,33).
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
				// The list is stored by reference, so the caller can update the selection without
				// calling this again.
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
            // The column is display-only, so Commit has no value to write and returns true.
            return true;			
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		protected override int GetMinimumHeight()
		{
			return this.GetPreferredHeight(null, null);
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return this.ControlSize.Height + this.Padding.Top + this.Padding.Bottom;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			// Width and height each add the two matching padding sides to ControlSize.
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
			// The other Paint overloads funnel here with white back and black fore brushes.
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
