/*
 * Draws a read-only DataGrid column that shows a type code as coloured text: Paint parses the
 * row's value as an integer and asks ScheduleGlobal for both the label and the brush to draw it
 * with. Selection works as in StartTimeCell: rows in the list given through setSelectedRow are
 * filled with the back brush, and the rest with black. The grid's fore brush is not used for the
 * text, and the cell size comes from ControlSize plus Padding.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LormeVik;
using LormeVik.Scheduler;

namespace LormeVik.Scheduler.DataGrid
{
	public class TypeCell : DataGridColumnStyle
	{
		/// <summary>
		/// Row numbers painted as selected; replaced by reference through setSelectedRow.
		/// </summary>
		private ArrayList objSelectedRowList;
		StringFormat sf;

		private Size m_controlSize;
		private DataGridColumnStylePadding m_padding;

		/// <summary>
		/// GetPreferredSize reads Padding and ControlSize, so both are set before Width is taken
		/// from it.
		/// </summary>
		public TypeCell(int width,int height)
		{
			try
			{
				this.Padding = new DataGridColumnStylePadding(0);
				this.ControlSize = new Size(width,height);
				Width = this.GetPreferredSize(null, null).Width;
				sf =  new StringFormat();
				objSelectedRowList = new ArrayList();
			}
			catch
			{
			}
		}
		protected override void SetDataGridInColumn( System.Windows.Forms.DataGrid value)
		{
			base.SetDataGridInColumn(value);
		}

		public DataGridColumnStylePadding Padding
		{
			get
			{
				return m_padding;
			}

			set
			{
				m_padding = value;
			}
		}

		public Size ControlSize
		{
			get 
			{
				return m_controlSize;
			}

			set 
			{
				m_controlSize = value;
			}
		}

		protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
		{
			try
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.NoClip;

				g.FillRectangle(Brushes.Black, bounds);	
					
				// A row matches only if the list holds its number as a boxed int, since IndexOf
				// uses Equals.
				if(objSelectedRowList.IndexOf(rowNum) != -1)
				{
					g.FillRectangle(backBrush, bounds);
				}
				else
				{
					g.FillRectangle(Brushes.Black, bounds.X, bounds.Y, bounds.Width, bounds.Height);
				}
				String strDBValue = GetColumnValueAtRow(source,rowNum).ToString();
				// A value that is not an integer makes int.Parse throw; the catch then leaves the
				// cell with only its fill and no text.
				int intDBValue = int.Parse(strDBValue);
				// The text brush comes from the type code, not from foreBrush, so selection
				// changes only the fill behind it.
				Brush brDisplayTypeColor = ScheduleGlobal.displayTypeCellColor(intDBValue);
				String strDisplayType = ScheduleGlobal.displayTypeCellString(intDBValue);
				g.DrawString(strDisplayType, 
					this.DataGridTableStyle.DataGrid.Font, 
					brDisplayTypeColor, bounds, sf);
			}
			catch
			{
			}
		}


		private Rectangle GetControlBounds(Rectangle cellBounds)
		{
			Rectangle bounds = new Rectangle(
				cellBounds.X + this.Padding.Left,
				cellBounds.Y + this.Padding.Top,
				this.ControlSize.Width,
				this.ControlSize.Height);

			return bounds;
		}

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

		//DataGridColumnStyle members that don't have a default implementation

		protected override void Abort(int rowNum)
		{
			//no code needed
		}

		protected override bool Commit(System.Windows.Forms.CurrencyManager dataSource, int rowNum)
		{
			// The column is readonly, so no commit is needed
			return true;
		}

		protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			//No code needed as there is no textbox/text in this cell control type
		}

		/// <summary>
		/// Minimum height equals preferred height, so this column asks for no less than
		/// ControlSize.Height plus top and bottom padding.
		/// </summary>
		protected override int GetMinimumHeight()
		{
			return GetPreferredHeight(null, null);
		}

		protected override int GetPreferredHeight(System.Drawing.Graphics g, object value)
		{
			return ControlSize.Height + Padding.Top + Padding.Bottom;
		}

		protected override System.Drawing.Size GetPreferredSize(System.Drawing.Graphics g, object value)
		{
			int PreferredWidth = ControlSize.Width + Padding.Left + Padding.Right;
			int PreferredHeight = ControlSize.Height + Padding.Top + Padding.Bottom;

			return new Size(PreferredWidth, PreferredHeight);
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		/// <summary>
		/// Passes white and black brushes; the black fore brush goes unused because the text brush
		/// comes from the type code.
		/// </summary>
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, false);
		}
	}
}
