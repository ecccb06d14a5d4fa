using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace LormeVik.Scheduler.Dialog
{
	public class CalendarForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MonthCalendar objMonthCalendar;
		/// <summary>
		/// Stays the current local time, time of day included, when the form closes without a pick.
		/// </summary>
		private System.DateTime selectedDate = DateTime.Now.ToLocalTime();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CalendarForm()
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
			this.objMonthCalendar = new System.Windows.Forms.MonthCalendar();
			this.SuspendLayout();
			// 
			// objMonthCalendar
			// 
			this.objMonthCalendar.Location = new System.Drawing.Point(0, 0);
			this.objMonthCalendar.Name = "objMonthCalendar";
			this.objMonthCalendar.TabIndex = 0;
			this.objMonthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.objMonthCalendar_DateSelected);
			// 
			// CalendarForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(275, 180);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.objMonthCalendar});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalendarForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.Load += new System.EventHandler(this.CalendarForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void objMonthCalendar_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			try
			{
				selectedDate = e.Start;
				// Picking a date ends the form at once; SelectedDate is a plain field. Closed rather
				// than disposed: on Mono the modal loop of a form disposed from its own handler can
				// miss its end and keep the editor disabled.
				this.Close();
			}
			catch
			{
			}
		}

		public DateTime SelectedDate
		{
			get
			{
				return selectedDate;
			}
		}
	
		//Code to close the application
		protected override void WndProc(ref Message m) 
		{
			const int WM_QUERYENDSESSION = 0x0011;    
			try 
			{
				switch(m.Msg)
				{ 
					case WM_QUERYENDSESSION :  
						// The process ends here, so base.WndProc in finally never answers the
						// query.
						Environment.Exit(0);
						break;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)	MessageBox.Show("WndProc: " + ex.ToString());
			}
			finally 
			{
				base.WndProc(ref m);
			}
		}

		private void CalendarForm_Load(object sender, System.EventArgs e)
		{
			this.objMonthCalendar.MinDate = DateTime.Today;
			// MinDate is today at midnight, so today stays pickable and is the starting selection;
			// the range then runs five years ahead.
			this.objMonthCalendar.SelectionStart = this.objMonthCalendar.MinDate;
			this.objMonthCalendar.SelectionEnd = this.objMonthCalendar.MinDate;
			this.objMonthCalendar.MaxDate = this.objMonthCalendar.MinDate.AddYears(5);
			this.ClientSize = new Size(this.objMonthCalendar.Width, this.objMonthCalendar.Height);
		}
	}
}
