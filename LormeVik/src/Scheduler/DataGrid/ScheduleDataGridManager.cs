/*
 * Builds and maintains the schedule grid's data and look. setupDataGrid must run first: it creates
 * a nine-column DataTable and a table style, fills rows from ScheduleGlobal.scheduleDataList, adds
 * one custom column style per field, and binds the table to the grid. The later add and delete
 * methods edit that same table. Bulk loads unbind the grid while rows are added, then bind it
 * again. The getters expose the column styles so callers can, for example, pass a selection list
 * to each cell. Each method swallows its own exceptions, so a failure leaves the table as far as
 * it got.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace LormeVik.Scheduler.DataGrid
{
	/// <summary>
	/// This class populates a DataGrid with DataTable information.
	/// </summary>
	public class ScheduleDataGridManager
	{
		#region Class members

		/// <summary>
		/// The grid passed to the constructor; this class sets its DataSource, appearance and table
		/// style.
		/// </summary>
		private System.Windows.Forms.DataGrid objDataGrid;
		/// <summary>
		/// Created fresh by each initDataGrid call; it is null until setupDataGrid runs, so the
		/// other methods depend on that first call.
		/// </summary>
		private DataTable objDataTable;

		//This stuff creates the custom columns
		private DataGridTableStyle objTableStyle;
		/// <summary>
		/// Column styles created in createDataTableStyle; each getter below returns null until
		/// then.
		/// </summary>
		private ReceiverCell objReceiverCell;
		private TypeCell objTypeCell;
		private RepeatCell objRepeatCell;
		private DOWCell objDOWCell;
		private StartTimeCell objStartTimeCell;
		private LastSentCell objLastSentCell;
		private NextSentCell objNextSentCell;
		private ExpiryCell objExpiryCell;
		private MessageCell objMessageCell;		

		//This stuff creates the dataset elements
		private DataColumn objReceiver;
		private DataColumn objType;
		private DataColumn objRepeat;
		private DataColumn objDOW;
		private DataColumn objStartTime;		
		private DataColumn objLastSent;
		private DataColumn objNextSent;
		private DataColumn objExpiry;
		private DataColumn objMessage;		

		#endregion

		#region Public access methods
		/// <summary>
		/// Creats a new instance of this class to populate DataGrid control.
		/// </summary>
		public ScheduleDataGridManager(System.Windows.Forms.DataGrid objDataGrid)
		{
			this.objDataGrid = objDataGrid;
		}

		public void setupDataGrid()
		{
			try
			{
				// The table and style object must exist before the rows and column styles are
				// built, so initialisation comes first.
				initDataGrid();
        
				// Unbinding before filling keeps the grid from reacting to each added row.
				objDataGrid.DataSource = null;

				//This calls the methods that create the data grid data set and column style
				createDataSet();
				// The style is added to the grid before binding; its MappingName matches the table
				// name, so the grid uses it when the table is bound.
				createDataTableStyle();
				
				//This tells the grid which table to bind to
				objDataGrid.DataSource = objDataTable;
			}
			catch
			{
			}

		}

		public ReceiverCell getReceiverCell()
		{
			return this.objReceiverCell;
		}

		public TypeCell getTypeCell()
		{
			return this.objTypeCell;
		}

		public RepeatCell getRepeatCell()
		{
			return this.objRepeatCell;
		}

		public DOWCell getDOWCell()
		{
			return this.objDOWCell;
		}

		public StartTimeCell getStartTimeCell()
		{
			return this.objStartTimeCell;
		}

		

		public NextSentCell getNextSentCell()
		{
			return this.objNextSentCell;
		}

		public LastSentCell getLastSentCell()
		{
			return this.objLastSentCell;
		}

		public ExpiryCell getExpiryCell()
		{
			return this.objExpiryCell;
		}

		public MessageCell getMessageCell()
		{
			return this.objMessageCell;
		}
		/// <summary>
		/// Returns the DataTable used to create all columns in the DataGrid.
		/// </summary>
		public DataTable getDataTable()
		{
			return this.objDataTable;
		}
		/// <summary>
		/// Returns the object used to create styles for the DataGrid.
		/// </summary>
		public DataGridTableStyle getDataGridTableStyle()
		{
			return this.objTableStyle;
		}		

		#endregion
		#region Private methods
		/// <summary>
		/// Creates base resources for DataGrid based on information in DataTable object.
		/// </summary>
		private void initDataGrid()
		{
			try
			{
				//This creates a datatable
				this.objDataTable = new DataTable("ScheduleTable");

				//Next, create columns in dataset
				this.objReceiver = new DataColumn("Receiver", typeof(string));
				// Type is the only int column; Repeat is kept as a string and parsed by RepeatCell
				// when drawn.
				this.objType = new DataColumn("Type", typeof(int));
				this.objRepeat = new DataColumn("Repeat", typeof(string));
				this.objDOW = new DataColumn("DOW", typeof(string));
				this.objStartTime = new DataColumn("StartTime", typeof(string));	
				this.objExpiry=new DataColumn("Expiry",typeof(string));
				this.objLastSent=new DataColumn("LastSent",typeof(string));
				this.objNextSent=new DataColumn("NextSent",typeof(string));
				this.objMessage=new DataColumn("Message",typeof(string));


				objDataTable.Columns.Add(objReceiver);
				objDataTable.Columns.Add(objType);
				objDataTable.Columns.Add(objRepeat);
				objDataTable.Columns.Add(objDOW);
				objDataTable.Columns.Add(objStartTime);
				objDataTable.Columns.Add(objExpiry);
				objDataTable.Columns.Add(objLastSent);				
				objDataTable.Columns.Add(objNextSent);
				objDataTable.Columns.Add(objMessage);
			
				//This part creates the table style
				this.objTableStyle = new DataGridTableStyle();
				// The grid applies a table style only to a table whose name matches MappingName,
				// here "ScheduleTable".
				this.objTableStyle.MappingName = objDataTable.TableName;	

				objDataGrid.BorderStyle = BorderStyle.None;
				// Column headers are hidden, so the grid shows data rows only.
				objDataGrid.ColumnHeadersVisible = false;

				// Turning off AllowNew on the default view removes the grid's empty append row.
				objDataTable.DefaultView.AllowNew = false;

			}
			catch
			{
			}
		}

		/// <summary>
		/// Fills the DataTable with the scheduled entries.
		/// </summary>
		private void createDataSet()
		{
			try
			{
				// GetByIndex walks the list in its own index order, so rows appear in that order.
				for(int i=0;i<ScheduleGlobal.scheduleDataList.Count;i++)
				{
					// If an entry is not a ScheduleEntry, the cast throws, the rows added so far
					// stay, and the rest are skipped.
					Global.ScheduleEntry objScheduleEntry = (Global.ScheduleEntry)ScheduleGlobal.scheduleDataList.GetByIndex(i);

					DataRow row=objDataTable.NewRow();
					row["Receiver"]=objScheduleEntry.receiver;
					// Every field is written by column name, so the order of assignment does not
					// have to follow the column order.
					row["Type"]=objScheduleEntry.type;
					row["Repeat"]=objScheduleEntry.repeat;
					row["DOW"]=objScheduleEntry.repeatDOW;
					row["StartTime"]=objScheduleEntry.starttime;
					row["Expiry"]=objScheduleEntry.endtime;
					row["LastSent"]=objScheduleEntry.lastsent;
					row["NextSent"]=objScheduleEntry.nextsent;
					row["Message"]=objScheduleEntry.message;
					
					objDataTable.Rows.Add(row);
				}									

			}
			catch
			{
			}
		}

		/// <summary>
		/// Creats the styles for the main DataGrid.
		/// </summary>
		private void createDataTableStyle()
		{
			try
			{
				// Style order sets the on-screen column order: Receiver, Type, Repeat, DOW,
				// StartTime, Expiry, LastSent, NextSent, Message. Widths total 745
				// (100+50+60+5x80+135), and all columns share a height of 33.
				this.objReceiverCell = new ReceiverCell(100, 33);
				this.objReceiverCell.MappingName = "Receiver";
				// Each column style's MappingName must equal a DataTable column name, or the grid
				// will not show that column.
				this.objReceiverCell.Alignment = HorizontalAlignment.Center;				
				this.objTableStyle.GridColumnStyles.Add(this.objReceiverCell);

				this.objTypeCell = new TypeCell(50, 33);
				this.objTypeCell.MappingName = "Type";
				this.objTypeCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objTypeCell);

				this.objRepeatCell = new RepeatCell(60, 33);
				this.objRepeatCell.MappingName = "Repeat";
				this.objRepeatCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objRepeatCell);

				this.objDOWCell = new DOWCell(80, 33);
				this.objDOWCell.MappingName = "DOW";
				this.objDOWCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objDOWCell);

				this.objStartTimeCell = new StartTimeCell(80, 33);
				this.objStartTimeCell.MappingName = "StartTime";
				this.objStartTimeCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objStartTimeCell);

				this.objExpiryCell = new ExpiryCell(80, 33);				
				this.objExpiryCell.MappingName = "Expiry";
				this.objExpiryCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objExpiryCell);

				this.objLastSentCell = new LastSentCell(80, 33);
				this.objLastSentCell.MappingName = "LastSent";
				this.objLastSentCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objLastSentCell);

				this.objNextSentCell = new NextSentCell(80, 33);
				this.objNextSentCell.MappingName = "NextSent";
				this.objNextSentCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objNextSentCell);
			
				this.objMessageCell = new MessageCell(135, 33);
				this.objMessageCell.MappingName = "Message";
				this.objMessageCell.Alignment = HorizontalAlignment.Center;
				this.objTableStyle.GridColumnStyles.Add(this.objMessageCell);

				this.objTableStyle.HeaderBackColor = System.Drawing.Color.Black;
				this.objTableStyle.AllowSorting = true;
				
				this.objTableStyle.RowHeadersVisible = false;

				this.objTableStyle.HeaderForeColor = Color.White;
			
				this.objTableStyle.HeaderFont = new Font("Microsoft Sans Serif",10,FontStyle.Bold,GraphicsUnit.Point, 0);

				// Back and alternating colours are both black, so rows do not alternate.
				this.objTableStyle.AlternatingBackColor = System.Drawing.Color.Black;
				this.objTableStyle.BackColor = System.Drawing.Color.Black;
				this.objTableStyle.ForeColor = System.Drawing.Color.White;
				this.objTableStyle.GridLineColor = System.Drawing.Color.Gray;
				// The custom cells draw their own backgrounds; they pass the selection colour on
				// only as the back brush for rows listed in their selection lists.
				this.objTableStyle.SelectionBackColor = System.Drawing.Color.FromArgb(100,100,100);

				//This applies the style
				this.objDataGrid.TableStyles.Add(this.objTableStyle);

			}
			catch
			{
			}
		}

		#endregion

		#region Public access methods for editing grid rows

		public void deleteAllRows()
		{
			try
			{
				// The grid is left unbound afterwards, and it stays empty until addRowList or
				// setupDataGrid sets DataSource again.
				objDataGrid.DataSource = null;
				objDataTable.Clear();
			}
			catch
			{
			}
		}
        
		public void deleteRow(int rowNum)
		{
			try
			{
				// rowNum indexes the table's Rows collection, not a sorted view; with three rows,
				// 0 to 2 are deleted, and 3 or -1 are ignored.
				if(rowNum >= 0 && rowNum < this.countRows()) // the row could be in the middle
				{
					// Accepting first makes every row Unchanged, so Delete only marks the row, and
					// the second AcceptChanges then removes it from the collection.
					objDataTable.AcceptChanges();
					DataRowCollection drc = objDataTable.Rows;
					drc[rowNum].Delete();
					objDataTable.AcceptChanges();
				}
			}
			catch
			{
			}
		}
        
		/// <summary>
		/// The parameters put LastSent and NextSent before Expiry, unlike the column order; values
		/// are matched by column name, not by position.
		/// </summary>
		public void addRow(string strReceiver, int intType, string strRepeat, string strDOW, string strStartTime
						   ,string strLastSent, string strNextSent, string strExpiry, string strMessage)
		{
			try
			{
				// Accepting before and after leaves the new row and any pending edits in the
				// Unchanged state.
				objDataTable.AcceptChanges();
				
				DataRow row=objDataTable.NewRow();
				row["Receiver"]=strReceiver;
				row["Type"]=intType;
				row["Repeat"]=strRepeat;
				row["DOW"]=strDOW;
				row["StartTime"]=strStartTime;
				row["Expiry"]=strExpiry;
				row["LastSent"]=strLastSent;
				row["NextSent"]=strNextSent;
				row["Message"]=strMessage;
				
				objDataTable.Rows.Add(row);

				objDataTable.AcceptChanges();
			}
			catch
			{
			}
		}

		public void addRowList(System.Collections.ArrayList objArrlist)
		{
			try
			{
				// A null list leaves both the table and the binding untouched.
				if(objArrlist!=null)
				{
							
					// New rows are added to the existing ones; the table is not cleared first.
					objDataGrid.DataSource = null;
					objDataTable.AcceptChanges();

					for(int i=0;i<objArrlist.Count;i++)
					{
						
						// A non-ScheduleEntry item stops the loop: earlier rows stay in the table,
						// and the grid is left unbound because the rebind below is skipped.
						Global.ScheduleEntry objScheduleEntry = (Global.ScheduleEntry)objArrlist[i];

						System.Data.DataRow row=objDataTable.NewRow();
						row["Receiver"]=objScheduleEntry.receiver;
						row["Type"]=objScheduleEntry.type;
						row["Repeat"]=objScheduleEntry.repeat;
						row["DOW"]=objScheduleEntry.repeatDOW;
						row["StartTime"]=objScheduleEntry.starttime;
						row["Expiry"]=objScheduleEntry.endtime;
						row["LastSent"]=objScheduleEntry.lastsent;
						row["NextSent"]=objScheduleEntry.nextsent;
						row["Message"]=objScheduleEntry.message;
					
						objDataTable.Rows.Add(row);
					}	
					objDataTable.AcceptChanges();

					// Rebinding after the batch refreshes the grid once for all the new rows.
					objDataGrid.DataSource = objDataTable;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reloads every entry of ScheduleGlobal.scheduleDataList on top of the current rows, so
		/// calling deleteAllRows first gives a fresh copy without duplicates.
		/// </summary>
		public void addRowList()
		{
			try
			{
				objDataGrid.DataSource = null;
				objDataTable.AcceptChanges();
				
				createDataSet();

				objDataTable.AcceptChanges();

				objDataGrid.DataSource = objDataTable;
			}
			catch
			{
			}					
		}
        
		public int countRows()
		{
			try
			{
				// Counts every row in the table's Rows collection, including rows only marked
				// Deleted, since the row methods accept changes right after deleting.
				return objDataTable.Rows.Count;
			}
			catch
			{
				// Before setupDataGrid has run, objDataTable is null and reading it throws, so the
				// count comes back as 0.
				return 0; // Should just be that there is no data
			}
		}
		
		#endregion
	}
}
