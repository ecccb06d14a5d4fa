using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LormeVik.IM.DataGrid;

namespace LormeVik.IM.Data
{
	/// <summary>
	/// Shows the records of an IMDataManager in a DataGrid: the message, then a delete cell.
	/// </summary>
	public class IMDataGridManager
	{
		private System.Windows.Forms.DataGrid objDataGrid;
		private IMDataManager objDataManager;
		private DataTable objDataTable;

		/// <summary>
		/// Builds the table and its style; the rows come with addRowList.
		/// </summary>
		public IMDataGridManager(System.Windows.Forms.DataGrid objDataGrid, IMDataManager objDataManager)
		{
			this.objDataGrid = objDataGrid;
			this.objDataManager = objDataManager;
			try
			{
				this.objDataTable = new DataTable("IMTable");
				this.objDataTable.Columns.Add("Message", typeof(string));
				this.objDataTable.Columns.Add("Delete", typeof(int));
				this.objDataTable.DefaultView.AllowNew = false;
				this.objDataGrid.ColumnHeadersVisible = false;

				// both columns fit in the grid beside its scroll bar: Mono's grid throws when a
				// click asks it to scroll sideways to a column
				IMMessageCell messageCell = new IMMessageCell(500, 40);
				messageCell.MappingName = "Message";

				IMDeleteBtnCell deleteCell = new IMDeleteBtnCell(objDataManager, this);
				deleteCell.MappingName = "Delete";
				deleteCell.ControlSize = new Size(16, 16);
				deleteCell.Padding = new DataGridColumnStylePadding(12);
				deleteCell.Padding.Top = 5;
				deleteCell.Width = 40;
				// value 0 shows the button; 1 (pressed) shows the same image
				Bitmap image = new Bitmap(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.delete.png"));
				deleteCell.theImages = new ArrayList(new Bitmap[] { image, image });

				DataGridTableStyle tableStyle = new DataGridTableStyle();
				tableStyle.MappingName = this.objDataTable.TableName;
				tableStyle.RowHeadersVisible = false;
				// Mono ignores the cells' preferred height
				tableStyle.PreferredRowHeight = 40;
				// the delete cell hooks the grid's mouse events when it joins a style that has its grid
				this.objDataGrid.TableStyles.Add(tableStyle);
				tableStyle.GridColumnStyles.Add(messageCell);
				tableStyle.GridColumnStyles.Add(deleteCell);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("IMDataGridManager: " + exp.ToString());
			}
		}

		public void deleteAllRows()
		{
			this.objDataGrid.DataSource = null;
			this.objDataTable.Clear();
		}

		/// <summary>
		/// Adds a row for each record of the data manager and binds the table.
		/// </summary>
		public void addRowList()
		{
			try
			{
				this.objDataGrid.DataSource = null;
				foreach (IMHistory.MESSAGE m in this.objDataManager.getIMDataList())
				{
					// type 1 is stored as it is; the others are UTF-16LE
					string text = m.content;
					string[] header = m.firstline.Split(',');
					if (header.Length < 4 || header[3] != "1")
					{
						text = Encoding.Unicode.GetString(Encoding.GetEncoding("iso-8859-1").GetBytes(text));
					}
					string name = m.mobileNo == Global.mobileNo ? Global.mobileNo : this.objDataManager.getSender();
					this.objDataTable.Rows.Add(new object[] { name + " (" + m.receiveTime + ")\n" + text, 0 });
				}
				this.objDataTable.AcceptChanges();
				this.objDataGrid.DataSource = this.objDataTable;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("addRowList: " + exp.ToString());
			}
		}
	}
}
