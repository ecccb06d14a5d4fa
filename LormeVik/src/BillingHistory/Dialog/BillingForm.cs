/*
 * Shows the account's send history in a read-only grid of six columns, with a separate scroll bar
 * standing in for the grid's own. On Load the history is loaded, setupDataGrid builds a DataTable
 * from BillingGlobal.billingDataList and binds it through a table style of custom cells, and the
 * form's bar is hooked to the grid's bar. The two bars are kept in step both ways: the form's bar
 * scrolls the grid by row, and the grid's ValueChanged moves the form's bar. The six cells share
 * objSelectedRowList, which CurrentCellChanged rewrites, and each grid resize recomputes the
 * content column width and the bar range.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.BillingHistory.Data;
using LormeVik.BillingHistory.DataGrid;

namespace LormeVik.BillingHistory.Dialog
{
	/// <summary>
	/// The send history of the account (SMS, WAP push, MMS), one row per recipient, newest first.
	/// The rows are downloaded from the server each time the window opens.
	/// </summary>
	public class BillingForm : System.Windows.Forms.Form
	{
		private Global.BillingFormState formState;
		private DataTable objDataTable;
		private DataGridTableStyle objTableStyle;
		private BillingDataGridCell objTimeCell;
		private BillingDataGridCell objServiceCell;
		private BillingDataGridCell objRecipientCell;
		private BillingDataGridCell objStatusCell;
		private BillingContentCell objContentCell;
		private BillingChargeCell objChargeCell;
		/// <summary>
		/// One list instance, handed to all six cells in setupDataGrid; it holds the current row
		/// index.
		/// </summary>
		private ArrayList objSelectedRowList = new ArrayList();

		private LormeVik.BillingHistory.DataGrid.BillingDataGrid objBillingDataGrid;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BillingForm(Global.BillingFormState state)
		{
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			this.formState = state;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.objBillingDataGrid = new LormeVik.BillingHistory.DataGrid.BillingDataGrid();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			((System.ComponentModel.ISupportInitialize)(this.objBillingDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// objBillingDataGrid
			// 
			this.objBillingDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.objBillingDataGrid.BackColor = System.Drawing.Color.Black;
			this.objBillingDataGrid.BackgroundColor = System.Drawing.Color.Black;
			this.objBillingDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.objBillingDataGrid.CaptionVisible = false;
			this.objBillingDataGrid.DataMember = "";
			this.objBillingDataGrid.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.objBillingDataGrid.ForeColor = System.Drawing.Color.White;
			this.objBillingDataGrid.HeaderForeColor = System.Drawing.Color.White;
			this.objBillingDataGrid.Location = new System.Drawing.Point(8, 8);
			this.objBillingDataGrid.Name = "objBillingDataGrid";
			this.objBillingDataGrid.ReadOnly = true;
			this.objBillingDataGrid.SelectionBackColor = System.Drawing.Color.FromArgb(100, 100, 100);
			this.objBillingDataGrid.Size = new System.Drawing.Size(668, 404);
			this.objBillingDataGrid.TabIndex = 0;
			this.objBillingDataGrid.CurrentCellChanged += new System.EventHandler(this.objBillingDataGrid_CurrentCellChanged);
			this.objBillingDataGrid.Resize += new System.EventHandler(this.objBillingDataGrid_Resize);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vScrollBar1.Location = new System.Drawing.Point(676, 8);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(16, 404);
			this.vScrollBar1.TabIndex = 1;
			this.vScrollBar1.Visible = false;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			// 
			// BillingForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(700, 420);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.objBillingDataGrid);
			this.MinimumSize = new System.Drawing.Size(BillingGlobal.FormMinWidth, BillingGlobal.FormMinHeight);
			this.Name = "BillingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Global.ToolTips_historyCoolButton;
			this.Load += new System.EventHandler(this.BillingForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.objBillingDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Downloads and reads the history, then fills the grid.
		/// </summary>
		private void BillingForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Loading runs first because setupDataGrid reads BillingGlobal.billingDataList; if
				// anything throws, the remaining steps are skipped and the message shows only when
				// Global.Debug is above zero.
				new BillingDataManager().loadBillingFile();
				setupDataGrid();
				// Hooked only after the data is bound, and refreshScrollBar follows so the form's
				// bar copies a range that already counts the rows.
				this.objBillingDataGrid.getVerScrollBar().ValueChanged += new EventHandler(this.gridScrollBar_ValueChanged);
				refreshScrollBar();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("BillingForm_Load: " + exp.ToString());
			}
		}

		/// <summary>
		/// One row per BillingData of BillingGlobal.billingDataList, in its order (newest first).
		/// Time, service, recipient and status use the plain cell; content and charge their own.
		/// </summary>
		private void setupDataGrid()
		{
			this.objDataTable = new DataTable("BillingTable");
			this.objDataTable.Columns.Add("Time", typeof(string));
			this.objDataTable.Columns.Add("Service", typeof(string));
			this.objDataTable.Columns.Add("Recipient", typeof(string));
			this.objDataTable.Columns.Add("Status", typeof(string));
			this.objDataTable.Columns.Add("Content", typeof(string));
			this.objDataTable.Columns.Add("Charge", typeof(string));
			// Keeps the grid from offering an empty row for appending.
			this.objDataTable.DefaultView.AllowNew = false;

			foreach (BillingData objBillingData in BillingGlobal.billingDataList)
			{
				this.objDataTable.Rows.Add(new object[] { objBillingData.Time, objBillingData.Service, objBillingData.Recipient,
					objBillingData.Status, objBillingData.Content, objBillingData.Charge });
			}
			this.objDataTable.AcceptChanges();

			this.objTimeCell = new BillingDataGridCell();
			this.objTimeCell.MappingName = "Time";
			this.objTimeCell.HeaderText = Global.Text_BillingTime;

			this.objServiceCell = new BillingDataGridCell();
			this.objServiceCell.MappingName = "Service";
			this.objServiceCell.HeaderText = Global.Text_BillingService;
			this.objServiceCell.Width = 60;

			this.objRecipientCell = new BillingDataGridCell();
			this.objRecipientCell.MappingName = "Recipient";
			this.objRecipientCell.HeaderText = Global.Text_BillingRecipient;

			this.objStatusCell = new BillingDataGridCell();
			this.objStatusCell.MappingName = "Status";
			this.objStatusCell.HeaderText = Global.Text_BillingStatus;
			this.objStatusCell.Width = 70;

			this.objContentCell = new BillingContentCell(200, 32);
			this.objContentCell.MappingName = "Content";
			this.objContentCell.HeaderText = Global.Text_BillingContent;

			this.objChargeCell = new BillingChargeCell(60, 32);
			this.objChargeCell.MappingName = "Charge";
			this.objChargeCell.HeaderText = Global.Text_BillingCharge;

			this.objTableStyle = new DataGridTableStyle();
			// The grid uses this style because its MappingName equals the table's name,
			// BillingTable.
			this.objTableStyle.MappingName = this.objDataTable.TableName;
			this.objTableStyle.AllowSorting = false;
			this.objTableStyle.RowHeadersVisible = false;
			this.objTableStyle.HeaderBackColor = System.Drawing.Color.Black;
			this.objTableStyle.HeaderForeColor = System.Drawing.Color.White;
			this.objTableStyle.BackColor = System.Drawing.Color.Black;
			this.objTableStyle.AlternatingBackColor = System.Drawing.Color.Black;
			this.objTableStyle.ForeColor = System.Drawing.Color.White;
			this.objTableStyle.GridLineColor = System.Drawing.Color.Gray;
			this.objTableStyle.SelectionBackColor = System.Drawing.Color.FromArgb(100, 100, 100);
			// Mono ignores the cells' preferred height; it must be set before the table is bound.
			this.objTableStyle.PreferredRowHeight = 32;
			this.objTableStyle.GridColumnStyles.Add(this.objTimeCell);
			this.objTableStyle.GridColumnStyles.Add(this.objServiceCell);
			this.objTableStyle.GridColumnStyles.Add(this.objRecipientCell);
			this.objTableStyle.GridColumnStyles.Add(this.objStatusCell);
			this.objTableStyle.GridColumnStyles.Add(this.objContentCell);
			this.objTableStyle.GridColumnStyles.Add(this.objChargeCell);
			this.objBillingDataGrid.TableStyles.Add(this.objTableStyle);

			// All six cells get the same list object, so the single update in
			// objBillingDataGrid_CurrentCellChanged reaches every column.
			this.objTimeCell.setSelectedRow(this.objSelectedRowList);
			this.objServiceCell.setSelectedRow(this.objSelectedRowList);
			this.objRecipientCell.setSelectedRow(this.objSelectedRowList);
			this.objStatusCell.setSelectedRow(this.objSelectedRowList);
			this.objContentCell.setSelectedRow(this.objSelectedRowList);
			this.objChargeCell.setSelectedRow(this.objSelectedRowList);

			// Widths are settled before DataSource is set, so the bound grid's first layout
			// already uses them.
			fitContentColumn();
			this.objBillingDataGrid.DataSource = this.objDataTable;
		}

		/// <summary>
		/// The content column takes the width the other columns leave, so that no column lies
		/// beyond the grid's right edge.
		/// </summary>
		private void fitContentColumn()
		{
			// Resize can fire before setupDataGrid has created the cells, for example while the
			// form is first laid out or after a failed load, so nothing is done until they exist.
			if (this.objContentCell == null)
				return;
			// The content column gets what the other five leave of the grid's client width: with a
			// client width of 668 and the others at 100, 60, 100, 70 and 60, it gets 278; any
			// result under 100 is raised to 100.
			int width = this.objBillingDataGrid.ClientSize.Width - this.objTimeCell.Width - this.objServiceCell.Width
				- this.objRecipientCell.Width - this.objStatusCell.Width - this.objChargeCell.Width;
			if (width < 100)
				width = 100;
			this.objContentCell.Width = width;
		}

		/// <summary>
		/// The grid's own vertical bar has no size: this bar shows in its place when the rows do
		/// not all fit, with the same range.
		/// </summary>
		private void refreshScrollBar()
		{
			try
			{
				System.Windows.Forms.ScrollBar gridScrollBar = this.objBillingDataGrid.getVerScrollBar();
				this.vScrollBar1.Visible = gridScrollBar.Visible;
				// Minimum and Maximum are copied before Value, so the value is set inside the new
				// range; a Value outside the range raises an exception, which the catch below
				// hides unless Global.Debug is above zero.
				this.vScrollBar1.Minimum = gridScrollBar.Minimum;
				this.vScrollBar1.Maximum = gridScrollBar.Maximum;
				this.vScrollBar1.LargeChange = gridScrollBar.LargeChange;
				this.vScrollBar1.SmallChange = 1;
				this.vScrollBar1.Value = gridScrollBar.Value;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("refreshScrollBar: " + exp.ToString());
			}
		}

		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The new bar value goes to the grid as a row, which relies on the bar's range having
			// been copied from the grid's own bar.
			this.objBillingDataGrid.scrollToRow(e.NewValue);
		}

		/// <summary>
		/// The wheel and the arrow keys move the grid: the bar follows.
		/// </summary>
		private void gridScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ScrollBar gridScrollBar = (System.Windows.Forms.ScrollBar)sender;
			// The grid's value can lie outside the range last copied, before refreshScrollBar has
			// run again; setting Value there would throw, so such values are skipped.
			if (gridScrollBar.Value >= this.vScrollBar1.Minimum && gridScrollBar.Value <= this.vScrollBar1.Maximum)
				this.vScrollBar1.Value = gridScrollBar.Value;
		}

		private void objBillingDataGrid_Resize(object sender, System.EventArgs e)
		{
			// Both the column width and the bar's range depend on the grid's new size, so both are
			// redone on every resize.
			fitContentColumn();
			refreshScrollBar();
		}

		/// <summary>
		/// The cells paint the current row as selected.
		/// </summary>
		private void objBillingDataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Emptied first, so the list always holds just the current row; Invalidate repaints
			// the whole grid so the row selected before loses its highlight.
			this.objSelectedRowList.Clear();
			this.objSelectedRowList.Add(this.objBillingDataGrid.CurrentRowIndex);
			this.objBillingDataGrid.Invalidate();
		}
	}
}
