/*
 * Grid for the billing history. It hides both scroll bars by sizing them to zero, and shows the
 * value of the cell under the mouse as a tooltip. A mouse click selects a single row when no
 * modifier key is held. The Right, Left and Tab key messages are turned into Down and Up
 * keystrokes. scrollToRow drives the grid's own vertical-scroll handler, so an owner can scroll
 * from code.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.BillingHistory.DataGrid
{
	public class BillingDataGrid : System.Windows.Forms.DataGrid
	{
		/// <summary>
		/// Set to the clicked row on each cell mouse-down while boolIsShiftKeyDown is false.
		/// </summary>
		private int intOldSelectedRow = 0;
		private int hitRow;
		private int hitCol;

		System.Windows.Forms.ToolTip toolTip1;
		private bool boolIsShiftKeyDown = false;

		public BillingDataGrid()
		{
			try
			{
				// Starting at -1 means the first cell the mouse enters counts as new, so its
				// tooltip is set.
				hitRow = -1;
				hitCol = -1;

				toolTip1 = new System.Windows.Forms.ToolTip();
				toolTip1.InitialDelay = 500;

				this.MouseMove +=new System.Windows.Forms.MouseEventHandler(HandleMouseMove);

				//set scroll bar width 0
				this.VertScrollBar.Width = 0;
				this.VertScrollBar.Height = 0;
				this.HorizScrollBar.Width = 0;
				this.HorizScrollBar.Height = 0;
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("BillingDataGrid: " + error.ToString());
				}
			}
		}

		#region scrollToRow
		public void scrollToRow(int row)
		{
			try
			{
				if(this.DataSource != null)
				{
					// The row is passed as the scroll event's new value. Nothing happens while no
					// DataSource is bound.
					this.GridVScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement, row));
				}
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("scrollToRow: " + error.ToString());
				}
			}
		}
		#endregion

		#region getVerScrollBar
		public System.Windows.Forms.ScrollBar getVerScrollBar()
		{
			return this.VertScrollBar;
		}
		#endregion

		#region OnMouseDown
		protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs e )
		{
			try
			{
				System.Windows.Forms.DataGrid.HitTestInfo pos = this.HitTest(new Point(e.X, e.Y) );

				if( pos.Type == HitTestType.Cell ) 
				{
					// With any modifier key held, neither branch runs and base.OnMouseDown is
					// skipped. The grid's own click handling is therefore bypassed.
					if(Control.ModifierKeys == Keys.None)
					{
						if(e.Button == System.Windows.Forms.MouseButtons.Left)
						{
							base.OnMouseDown (e);
							this.CurrentCell=new DataGridCell( pos.Row, pos.Column );
							this.Select(pos.Row);
							boolIsShiftKeyDown = false;
						}
						else if(e.Button == System.Windows.Forms.MouseButtons.Right)//single select
						{
							// Every row known to the currency manager is unselected before the
							// clicked row is selected. This leaves exactly one row selected after
							// a right click.
							CurrencyManager temp = (CurrencyManager) this.BindingContext[this.DataSource, this.DataMember];

							for(int i=0; i<temp.Count; i++)
							{
								this.UnSelect(i);
							}

							this.CurrentCell = new DataGridCell( pos.Row, pos.Column );
							this.Select( pos.Row );
							boolIsShiftKeyDown = false;
							base.OnMouseDown(e);
						}
					}
					if( !boolIsShiftKeyDown )
					{
						intOldSelectedRow = pos.Row;
					}
				}
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("OnMouseDown: " + error.ToString());
				}
			}
		}
		#endregion

		#region ProcessCmdKey
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			try
			{
				// WParam is the Win32 virtual-key code. Returning true marks the key as handled so
				// the base grid never sees it. Right and Tab move down, Left moves up, and all
				// other keys go to base.ProcessCmdKey.
				if(msg.WParam.ToInt32() == 39) //right
				{
					SendKeys.Send("{Down}");

					return true;
				}
				else if(msg.WParam.ToInt32() == 37) //left
				{
					SendKeys.Send("{Up}");

					return true;
				}
				else if(msg.WParam.ToInt32() == 9) //tab
				{
					SendKeys.Send("{Down}");

					return true;
				}
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("ProcessCmdKey: " + error.ToString());
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region HandleMouseMove
		private void HandleMouseMove(object sender, MouseEventArgs e)
		{
			HitTestInfo hti = this.HitTest(new Point(e.X, e.Y));
			// check if we're in a cell and it is a new cell
			if(hti.Type == HitTestType.Cell)
			{
				// The tooltip is updated only when the mouse enters a different cell. Leaving the
				// cells does not reset hitRow or hitCol, so coming back to the same cell keeps the
				// old tooltip.
				if(hti.Row != this.hitRow || hti.Column != this.hitCol)
				{
					this.hitRow = hti.Row;
					this.hitCol = hti.Column;

					if(this.toolTip1 != null && this.toolTip1.Active)
					{
						this.toolTip1.Active = false;
					}
					
					// The grid indexer supplies the cell's value, and its ToString becomes the
					// tooltip text. The tooltip is deactivated before and reactivated after so the
					// new text is shown.
					this.toolTip1.SetToolTip(this, this[this.hitRow, this.hitCol].ToString());

					this.toolTip1.Active = true;
				}
			}
		}
		#endregion
	}
}
