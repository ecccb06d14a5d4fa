/*
 * Lists the account's scheduled SMS in a read-only grid and drives adding, editing and deleting
 * them. ScheduleForm_Load builds the grid through ScheduleDataGridManager and then calls
 * reloadSchedule, which downloads ScheduleGlobal.scheduleDataList and rebuilds every row. Each
 * add, edit or delete ends in another reload, so the grid mirrors the last download. Selection
 * lives in objSelectedRowList, one list handed to every cell, and a separate scroll bar stands in
 * for the grid's own. Handlers swallow exceptions unless Global.Debug is above 0.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LormeVik.Scheduler.DataGrid;

namespace LormeVik.Scheduler
{
	/// <summary>
	/// The schedule list: the account's scheduled SMS as the server keeps them, with add, edit and
	/// delete.
	/// </summary>
	public class ScheduleForm : System.Windows.Forms.Form
	{
		private LormeVik.Scheduler.DataGrid.ScheduleDataGrid objScheduleDataGrid;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		/// <summary>
		/// Created in Load rather than in the constructor, so it is null until the form first
		/// loads; reloadSchedule and getSelectedSchedule both use it.
		/// </summary>
		private ScheduleDataGridManager objScheduleDataGridManager;
		/// <summary>
		/// Row indices the cells are told are selected. Every cell was given this reference, so the
		/// form only clears and refills this one object and never replaces it.
		/// </summary>
		private ArrayList objSelectedRowList = new ArrayList();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScheduleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Set form Icon
			Stream objStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico");
			this.Icon = new Icon(objStream);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.objScheduleDataGrid = new LormeVik.Scheduler.DataGrid.ScheduleDataGrid();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			((System.ComponentModel.ISupportInitialize)(this.objScheduleDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// objScheduleDataGrid
			// 
			this.objScheduleDataGrid.BackColor = System.Drawing.Color.Black;
			this.objScheduleDataGrid.BackgroundColor = System.Drawing.Color.Black;
			this.objScheduleDataGrid.CaptionVisible = false;
			this.objScheduleDataGrid.ForeColor = System.Drawing.Color.White;
			this.objScheduleDataGrid.SelectionBackColor = System.Drawing.Color.FromArgb(100, 100, 100);
			this.objScheduleDataGrid.SelectionForeColor = System.Drawing.Color.White;
			this.objScheduleDataGrid.DataMember = "";
			this.objScheduleDataGrid.Location = new System.Drawing.Point(8, 8);
			this.objScheduleDataGrid.Name = "objScheduleDataGrid";
			this.objScheduleDataGrid.ReadOnly = true;
			this.objScheduleDataGrid.Size = new System.Drawing.Size(745, 264);
			this.objScheduleDataGrid.TabIndex = 0;
			this.objScheduleDataGrid.CurrentCellChanged += new System.EventHandler(this.objScheduleDataGrid_CurrentCellChanged);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(753, 8);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(16, 264);
			this.vScrollBar1.TabIndex = 5;
			this.vScrollBar1.Visible = false;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(8, 284);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 26);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = Global.Text_Add;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(96, 284);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(80, 26);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = Global.Text_Edit;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(184, 284);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 26);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = Global.Text_Delete;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(689, 284);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 26);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = Global.Text_OK;
			// 
			// ScheduleForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(777, 318);
			this.Controls.Add(this.objScheduleDataGrid);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheduleForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Global.Text_Schedule;
			this.Load += new System.EventHandler(this.ScheduleForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.objScheduleDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ScheduleForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				objScheduleDataGridManager = new ScheduleDataGridManager(objScheduleDataGrid);
				objScheduleDataGridManager.setupDataGrid();
				// Mono ignores the cells' preferred height; the style's height counts from the next binding.
				objScheduleDataGridManager.getDataGridTableStyle().PreferredRowHeight = 33;
				objScheduleDataGridManager.getReceiverCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getTypeCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getRepeatCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getDOWCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getStartTimeCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getExpiryCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getLastSentCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getNextSentCell().setSelectedRow(objSelectedRowList);
				objScheduleDataGridManager.getMessageCell().setSelectedRow(objSelectedRowList);
				// Runs after the cells are wired, so the first rows are drawn with the selection
				// list in place.
				reloadSchedule();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("ScheduleForm_Load: " + exp.ToString());
			}
		}

		/// <summary>
		/// Downloads the schedules again and shows them, the first row selected.
		/// </summary>
		public void reloadSchedule()
		{
			try
			{
				// The server download comes first, and the grid is rebuilt from its result.
				ScheduleGlobal.loadScheduleFromServer();
				objScheduleDataGridManager.deleteAllRows();
				objScheduleDataGridManager.addRowList();
				// Old indices could point at other schedules after the rebuild, so the selection
				// restarts at row 0.
				objSelectedRowList.Clear();
				if (objScheduleDataGridManager.countRows() > 0)
				{
					objScheduleDataGrid.CurrentRowIndex = 0;
					objScheduleDataGrid.Select(0);
					objSelectedRowList.Add(0);
				}
				refreshScrollBar();
				objScheduleDataGrid.Invalidate();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("reloadSchedule: " + exp.ToString());
			}
		}

		/// <summary>
		/// The schedule of the current row, or null when the list is empty.
		/// </summary>
		public Global.ScheduleEntry getSelectedSchedule()
		{
			int row = objScheduleDataGrid.CurrentRowIndex;
			// The grid row index is used directly as the list index, so the rows must stay in the
			// order of scheduleDataList; a negative index also gives null.
			if (row < 0 || row >= ScheduleGlobal.scheduleDataList.Count || objScheduleDataGridManager.countRows() == 0)
				return null;
			return (Global.ScheduleEntry)ScheduleGlobal.scheduleDataList.GetByIndex(row);
		}

		/// <summary>
		/// The grid's own scroll bars have no size; this bar shows when the rows do not fit and
		/// scrolls the grid by rows.
		/// </summary>
		private void refreshScrollBar()
		{
			int rows = objScheduleDataGridManager.countRows();
			// The grid's 264 pixels hold 8 rows of 33.
			int visibleRows = objScheduleDataGrid.Height / 33;
			vScrollBar1.Minimum = 0;
			// With 12 rows, Maximum is 11, LargeChange is 8 and the bar shows; with 8 rows or
			// fewer it is hidden.
			vScrollBar1.Maximum = Math.Max(rows - 1, 0);
			vScrollBar1.LargeChange = Math.Max(visibleRows, 1);
			vScrollBar1.SmallChange = 1;
			// Each rebuild scrolls back to the top.
			vScrollBar1.Value = 0;
			vScrollBar1.Visible = rows > visibleRows;
		}

		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The user can drag only up to Maximum - LargeChange + 1, so with 12 rows the top row
			// stops at 4 and rows 4 to 11 fill the grid.
			objScheduleDataGrid.scrollToRow(e.NewValue);
		}

		private void objScheduleDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			try
			{
				objSelectedRowList.Clear();
				if (objScheduleDataGrid.CurrentRowIndex >= 0)
					objSelectedRowList.Add(objScheduleDataGrid.CurrentRowIndex);
				int top = objScheduleDataGrid.getVerScrollBar().Value;
				// Setting Value outside Minimum..Maximum throws, so an out-of-range grid position
				// leaves the bar where it is.
				if (top >= vScrollBar1.Minimum && top <= vScrollBar1.Maximum)
					vScrollBar1.Value = top;
				// Repaints so the cells draw the new selection.
				objScheduleDataGrid.Invalidate();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("objScheduleDataGrid_CurrentCellChanged: " + exp.ToString());
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				ScheduleEditForm objEditForm = new ScheduleEditForm(null);
				// The list reloads only when the edit form closed with OK, which happens only
				// after the server accepted the schedule.
				if (objEditForm.ShowDialog(this) == DialogResult.OK)
					reloadSchedule();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnAdd_Click: " + exp.ToString());
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				Global.ScheduleEntry objScheduleEntry = getSelectedSchedule();
				// Nothing happens when the list is empty.
				if (objScheduleEntry == null)
					return;
				ScheduleEditForm objEditForm = new ScheduleEditForm(objScheduleEntry);
				if (objEditForm.ShowDialog(this) == DialogResult.OK)
					reloadSchedule();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnEdit_Click: " + exp.ToString());
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				Global.ScheduleEntry objScheduleEntry = getSelectedSchedule();
				if (objScheduleEntry == null)
					return;
				// The reply is not checked; the reload shows whether the schedule is gone.
				new CooLProtocol1().delSchedule(objScheduleEntry.id.ToString());
				reloadSchedule();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnDelete_Click: " + exp.ToString());
			}
		}
	}
}
