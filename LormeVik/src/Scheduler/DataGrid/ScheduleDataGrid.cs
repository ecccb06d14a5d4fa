/*
 * Provides a DataGrid for the schedule list that hides its scroll bars and adds its own mouse and
 * key handling. Mouse clicks on a cell move the current cell and select that row; a right click
 * first clears every other selection. Left and Right arrow keys and Tab are turned into Up or Down
 * keystrokes. A tooltip shows the full text of the first and ninth columns when the pointer moves
 * onto a new cell. Rows can be scrolled to from outside through scrollToRow.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;



namespace LormeVik.Scheduler.DataGrid
{
	public class ScheduleDataGrid:System.Windows.Forms.DataGrid
	{
		/// <summary>
		/// The last cell the pointer was over; starting at -1 makes the first cell reached count as
		/// new.
		/// </summary>
		private int hitRow;
		private int hitCol;
		private ToolTip toolTip1;
		private int intOldSelectedRow=0;
		private bool boolIsShiftKeyDown=false;

		public ScheduleDataGrid() 
		{
			try
			{
				hitRow = -1;				
				hitCol = -1;
				toolTip1 = new ToolTip ();
				// The tooltip waits 500 ms before appearing.
				toolTip1.InitialDelay = 500;
				this.MouseMove += new MouseEventHandler (this.HandleMouseMove);

				// Setting both scroll bars to zero size keeps them from showing while the grid
				// still tracks its scroll position.
				this.VertScrollBar.Width=0;
				this.VertScrollBar.Height=0;
				this.HorizScrollBar.Width=0;
				this.HorizScrollBar.Height=0;
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0)
					MessageBox.Show("BillingDataGrid: "+ex.ToString());
			}
		}

		public void scrollToRow(int row)
		{
			try
			{
				if (this.DataSource!=null)
				{					
					// Hands row to the grid's own vertical scroll handler as the new value of a
					// large-increment scroll event; nothing happens while no data source is bound.
					GridVScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement,row));

				}
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0)
					MessageBox.Show("scrollToRow: "+ex.ToString());
			}
		}

		public System.Windows.Forms.ScrollBar getVerScrollBar()
		{
			return this.VertScrollBar;
		}
		
		protected override void OnMouseDown( MouseEventArgs e)
		{
			try
			{
				System.Windows.Forms.DataGrid.HitTestInfo hitTest;
				
				hitTest = this.HitTest(new Point(e.X, e.Y));
				if (hitTest.Type == System.Windows.Forms.DataGrid.HitTestType.Cell)
				{
					// Clicks with any modifier key held skip the grid's default handling, and so
					// do clicks outside cells.
					if(Control.ModifierKeys== Keys.None)
					{
						if(e.Button== MouseButtons.Left)
						{
                            // A left click lets the base grid handle the click first, then forces
                            // the current cell and row selection to the clicked cell.
                            base.OnMouseDown(e);
                            
							this.CurrentCell=new DataGridCell(hitTest.Row,hitTest.Column);
							this.Select(hitTest.Row);
							boolIsShiftKeyDown=false;

						}
						else if (e.Button == MouseButtons.Right) 
						{
							// A right click unselects every row in the bound list before selecting
							// the clicked one, so a context action targets a single row.
							CurrencyManager cm = (CurrencyManager)this.BindingContext [this.DataSource, this.DataMember];
							for (int j = 0; j < cm.Count; j++)
							{
								this.UnSelect(j);
							}
							this.CurrentCell=new DataGridCell(hitTest.Row,hitTest.Column);
							this.Select(hitTest.Row);
							boolIsShiftKeyDown=false;
							base.OnMouseDown(e);
						}
					}

					if(this.boolIsShiftKeyDown==false)
					{
						// Records the clicked row while boolIsShiftKeyDown is false.
						intOldSelectedRow=hitTest.Row;
					}				
				}
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0)
					MessageBox.Show("OnMouseDown: "+ex.ToString());
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			

			try
			{
				if(msg.WParam.ToInt32() == 39)//right key pressed 
				{
                    // SendKeys queues a Down keystroke that comes back through this method with a
                    // different code and reaches the base handler; returning true stops the
                    // original key.
                    System.Windows.Forms.SendKeys.Send("{Down}");					
					return true;
				}
				else if(msg.WParam.ToInt32() == 37)//left key pressed 
				{
					System.Windows.Forms.SendKeys.Send("{Up}");
                    return true;
				}
					//if Tab key then go to the next row
				else if(msg.WParam.ToInt32()==9) // Tab key press
				{
					System.Windows.Forms.SendKeys.Send("{Down}");
					return true;					
				}
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0)
					MessageBox.Show("ProcessCmdKey: "+ex.ToString());
			}
			// All other keys, and any key whose remapping throws, keep the grid's default
			// handling.
			return base.ProcessCmdKey(ref msg, keyData);
		}


		

		private void HandleMouseMove (Object sender, MouseEventArgs e)
		{
			System.Windows.Forms.DataGrid.HitTestInfo hitTest;
				
			hitTest = this.HitTest(new Point(e.X, e.Y));
			if (hitTest.Type == System.Windows.Forms.DataGrid.HitTestType.Cell)
			{
				// Work is done only when the pointer enters a different cell, not on every move
				// within one.
				if (hitTest.Row != hitRow || hitTest.Column != hitCol)
				{
					hitRow = hitTest.Row;
					hitCol = hitTest.Column;
					if(toolTip1 != null && toolTip1.Active)
						toolTip1.Active = false;
					// The tooltip is re-enabled only for columns 0 and 8, which are Receiver and
					// Message in the order ScheduleDataGridManager builds; over other columns it
					// stays off.
					if(hitCol == 0  || hitCol == 8)
					{
						toolTip1.SetToolTip(this, this[hitRow, hitCol].ToString());                        
						toolTip1.Active = true;
					}
				}
			}
		}


	}
}
