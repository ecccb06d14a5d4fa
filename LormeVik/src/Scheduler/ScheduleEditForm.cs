/*
 * Shows one SMS schedule in a modal dialog and sends the edited values back through
 * CooLProtocol1.editSchedule. The constructor fills the controls from the given entry, or from
 * defaults when it is null. The two date buttons keep their picks in startDate and endDate, which
 * btnOK_Click reads together with the other controls. The form closes with OK only when the
 * server's reply starts with "M", so its caller reloads only after a save the server took. Every
 * handler swallows exceptions and shows them only when Global.Debug is above 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LormeVik.Scheduler.Dialog;

namespace LormeVik.Scheduler
{
	/// <summary>
	/// Adds or edits one scheduled SMS: recipients, repeat, week days, start and end date, time and
	/// message. OK sends it to the server (service 22) and closes with DialogResult.OK when the
	/// server took it.
	/// </summary>
	public class ScheduleEditForm : System.Windows.Forms.Form
	{
		/// <summary>Type bit of an SMS schedule.</summary>
		public const int TYPE_SMS = 32;

		private System.Windows.Forms.Label labelReceiver;
		private System.Windows.Forms.TextBox txtBoxReceiver;
		private System.Windows.Forms.Label labelRepeat;
		private System.Windows.Forms.ComboBox comboBoxRepeat;
		private System.Windows.Forms.Label labelDOW;
		private System.Windows.Forms.CheckBox checkBoxMonday;
		private System.Windows.Forms.CheckBox checkBoxTuesday;
		private System.Windows.Forms.CheckBox checkBoxWednesday;
		private System.Windows.Forms.CheckBox checkBoxThursday;
		private System.Windows.Forms.CheckBox checkBoxFriday;
		private System.Windows.Forms.CheckBox checkBoxSaturday;
		private System.Windows.Forms.CheckBox checkBoxSunday;
		private System.Windows.Forms.Label labelStartDate;
		private System.Windows.Forms.Button btnStartDate;
		private System.Windows.Forms.Label labelEndDate;
		private System.Windows.Forms.Button btnEndDate;
		private System.Windows.Forms.Label labelTime;
		private System.Windows.Forms.NumericUpDown numericUpDownHour;
		private System.Windows.Forms.NumericUpDown numericUpDownMinute;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.TextBox txtBoxMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Null while adding; while editing, the entry whose id, last-sent time and url btnOK_Click
		/// sends back unchanged.
		/// </summary>
		private Global.ScheduleEntry objScheduleEntry;
		/// <summary>
		/// Dates only, with no time of day; a new schedule runs from today to the same day next
		/// month, and showSchedule overwrites both when editing.
		/// </summary>
		private DateTime startDate = DateTime.Today;
		private DateTime endDate = DateTime.Today.AddMonths(1);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A null entry adds a new schedule; otherwise the form edits that entry.
		/// </summary>
		public ScheduleEditForm(Global.ScheduleEntry objScheduleEntry)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Set form Icon
			Stream objStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico");
			this.Icon = new Icon(objStream);

			// Stored after InitializeComponent and before showSchedule, because showSchedule reads
			// the entry and fills the controls InitializeComponent creates.
			this.objScheduleEntry = objScheduleEntry;
			showSchedule();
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
			this.labelReceiver = new System.Windows.Forms.Label();
			this.txtBoxReceiver = new System.Windows.Forms.TextBox();
			this.labelRepeat = new System.Windows.Forms.Label();
			this.comboBoxRepeat = new System.Windows.Forms.ComboBox();
			this.labelDOW = new System.Windows.Forms.Label();
			this.checkBoxMonday = new System.Windows.Forms.CheckBox();
			this.checkBoxTuesday = new System.Windows.Forms.CheckBox();
			this.checkBoxWednesday = new System.Windows.Forms.CheckBox();
			this.checkBoxThursday = new System.Windows.Forms.CheckBox();
			this.checkBoxFriday = new System.Windows.Forms.CheckBox();
			this.checkBoxSaturday = new System.Windows.Forms.CheckBox();
			this.checkBoxSunday = new System.Windows.Forms.CheckBox();
			this.labelStartDate = new System.Windows.Forms.Label();
			this.btnStartDate = new System.Windows.Forms.Button();
			this.labelEndDate = new System.Windows.Forms.Label();
			this.btnEndDate = new System.Windows.Forms.Button();
			this.labelTime = new System.Windows.Forms.Label();
			this.numericUpDownHour = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownMinute = new System.Windows.Forms.NumericUpDown();
			this.labelMessage = new System.Windows.Forms.Label();
			this.txtBoxMessage = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHour)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinute)).BeginInit();
			this.SuspendLayout();
			// 
			// labelReceiver
			// 
			this.labelReceiver.Location = new System.Drawing.Point(8, 12);
			this.labelReceiver.Name = "labelReceiver";
			this.labelReceiver.Size = new System.Drawing.Size(80, 20);
			this.labelReceiver.TabIndex = 0;
			this.labelReceiver.Text = "Recipients:";
			// 
			// txtBoxReceiver
			// 
			this.txtBoxReceiver.Location = new System.Drawing.Point(96, 10);
			this.txtBoxReceiver.MaxLength = 255;
			this.txtBoxReceiver.Name = "txtBoxReceiver";
			this.txtBoxReceiver.Size = new System.Drawing.Size(336, 20);
			this.txtBoxReceiver.TabIndex = 1;
			this.txtBoxReceiver.Text = "";
			// 
			// labelRepeat
			// 
			this.labelRepeat.Location = new System.Drawing.Point(8, 42);
			this.labelRepeat.Name = "labelRepeat";
			this.labelRepeat.Size = new System.Drawing.Size(80, 20);
			this.labelRepeat.TabIndex = 2;
			this.labelRepeat.Text = "Repeat:";
			// 
			// comboBoxRepeat
			// 
			this.comboBoxRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRepeat.Location = new System.Drawing.Point(96, 40);
			this.comboBoxRepeat.Name = "comboBoxRepeat";
			this.comboBoxRepeat.Size = new System.Drawing.Size(160, 21);
			this.comboBoxRepeat.TabIndex = 3;
			// 
			// labelDOW
			// 
			this.labelDOW.Location = new System.Drawing.Point(8, 72);
			this.labelDOW.Name = "labelDOW";
			this.labelDOW.Size = new System.Drawing.Size(80, 20);
			this.labelDOW.TabIndex = 4;
			this.labelDOW.Text = "On:";
			// 
			// checkBoxMonday
			// 
			this.checkBoxMonday.Location = new System.Drawing.Point(96, 70);
			this.checkBoxMonday.Name = "checkBoxMonday";
			this.checkBoxMonday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxMonday.TabIndex = 5;
			this.checkBoxMonday.Text = Global.Text_Monday.Substring(2);
			// 
			// checkBoxTuesday
			// 
			this.checkBoxTuesday.Location = new System.Drawing.Point(144, 70);
			this.checkBoxTuesday.Name = "checkBoxTuesday";
			this.checkBoxTuesday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxTuesday.TabIndex = 6;
			this.checkBoxTuesday.Text = Global.Text_Tuesday.Substring(2);
			// 
			// checkBoxWednesday
			// 
			this.checkBoxWednesday.Location = new System.Drawing.Point(192, 70);
			this.checkBoxWednesday.Name = "checkBoxWednesday";
			this.checkBoxWednesday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxWednesday.TabIndex = 7;
			this.checkBoxWednesday.Text = Global.Text_Wednesday.Substring(2);
			// 
			// checkBoxThursday
			// 
			this.checkBoxThursday.Location = new System.Drawing.Point(240, 70);
			this.checkBoxThursday.Name = "checkBoxThursday";
			this.checkBoxThursday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxThursday.TabIndex = 8;
			this.checkBoxThursday.Text = Global.Text_Thursday.Substring(2);
			// 
			// checkBoxFriday
			// 
			this.checkBoxFriday.Location = new System.Drawing.Point(288, 70);
			this.checkBoxFriday.Name = "checkBoxFriday";
			this.checkBoxFriday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxFriday.TabIndex = 9;
			this.checkBoxFriday.Text = Global.Text_Friday.Substring(2);
			// 
			// checkBoxSaturday
			// 
			this.checkBoxSaturday.Location = new System.Drawing.Point(336, 70);
			this.checkBoxSaturday.Name = "checkBoxSaturday";
			this.checkBoxSaturday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxSaturday.TabIndex = 10;
			this.checkBoxSaturday.Text = Global.Text_Saturday.Substring(2);
			// 
			// checkBoxSunday
			// 
			this.checkBoxSunday.Location = new System.Drawing.Point(384, 70);
			this.checkBoxSunday.Name = "checkBoxSunday";
			this.checkBoxSunday.Size = new System.Drawing.Size(48, 20);
			this.checkBoxSunday.TabIndex = 11;
			this.checkBoxSunday.Text = Global.Text_Sunday.Substring(2);
			// 
			// labelStartDate
			// 
			this.labelStartDate.Location = new System.Drawing.Point(8, 102);
			this.labelStartDate.Name = "labelStartDate";
			this.labelStartDate.Size = new System.Drawing.Size(80, 20);
			this.labelStartDate.TabIndex = 12;
			this.labelStartDate.Text = "Start date:";
			// 
			// btnStartDate
			// 
			this.btnStartDate.Location = new System.Drawing.Point(96, 98);
			this.btnStartDate.Name = "btnStartDate";
			this.btnStartDate.Size = new System.Drawing.Size(100, 24);
			this.btnStartDate.TabIndex = 13;
			this.btnStartDate.Click += new System.EventHandler(this.btnStartDate_Click);
			// 
			// labelEndDate
			// 
			this.labelEndDate.Location = new System.Drawing.Point(224, 102);
			this.labelEndDate.Name = "labelEndDate";
			this.labelEndDate.Size = new System.Drawing.Size(80, 20);
			this.labelEndDate.TabIndex = 14;
			this.labelEndDate.Text = "End date:";
			// 
			// btnEndDate
			// 
			this.btnEndDate.Location = new System.Drawing.Point(312, 98);
			this.btnEndDate.Name = "btnEndDate";
			this.btnEndDate.Size = new System.Drawing.Size(100, 24);
			this.btnEndDate.TabIndex = 15;
			this.btnEndDate.Click += new System.EventHandler(this.btnEndDate_Click);
			// 
			// labelTime
			// 
			this.labelTime.Location = new System.Drawing.Point(8, 134);
			this.labelTime.Name = "labelTime";
			this.labelTime.Size = new System.Drawing.Size(80, 20);
			this.labelTime.TabIndex = 16;
			this.labelTime.Text = "Time:";
			// 
			// numericUpDownHour
			// 
			this.numericUpDownHour.Location = new System.Drawing.Point(96, 132);
			this.numericUpDownHour.Maximum = new System.Decimal(new int[] {23, 0, 0, 0});
			this.numericUpDownHour.Name = "numericUpDownHour";
			this.numericUpDownHour.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownHour.TabIndex = 17;
			// 
			// numericUpDownMinute
			// 
			this.numericUpDownMinute.Location = new System.Drawing.Point(152, 132);
			this.numericUpDownMinute.Maximum = new System.Decimal(new int[] {59, 0, 0, 0});
			this.numericUpDownMinute.Name = "numericUpDownMinute";
			this.numericUpDownMinute.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownMinute.TabIndex = 18;
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(8, 164);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(80, 20);
			this.labelMessage.TabIndex = 19;
			this.labelMessage.Text = "Message:";
			// 
			// txtBoxMessage
			// 
			this.txtBoxMessage.Location = new System.Drawing.Point(96, 162);
			this.txtBoxMessage.Multiline = true;
			this.txtBoxMessage.Name = "txtBoxMessage";
			this.txtBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtBoxMessage.Size = new System.Drawing.Size(336, 96);
			this.txtBoxMessage.TabIndex = 20;
			this.txtBoxMessage.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(264, 270);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 26);
			this.btnOK.TabIndex = 21;
			this.btnOK.Text = Global.Text_OK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(352, 270);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 26);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = Global.Text_Cancel;
			// 
			// ScheduleEditForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(444, 306);
			this.Controls.Add(this.labelReceiver);
			this.Controls.Add(this.txtBoxReceiver);
			this.Controls.Add(this.labelRepeat);
			this.Controls.Add(this.comboBoxRepeat);
			this.Controls.Add(this.labelDOW);
			this.Controls.Add(this.checkBoxMonday);
			this.Controls.Add(this.checkBoxTuesday);
			this.Controls.Add(this.checkBoxWednesday);
			this.Controls.Add(this.checkBoxThursday);
			this.Controls.Add(this.checkBoxFriday);
			this.Controls.Add(this.checkBoxSaturday);
			this.Controls.Add(this.checkBoxSunday);
			this.Controls.Add(this.labelStartDate);
			this.Controls.Add(this.btnStartDate);
			this.Controls.Add(this.labelEndDate);
			this.Controls.Add(this.btnEndDate);
			this.Controls.Add(this.labelTime);
			this.Controls.Add(this.numericUpDownHour);
			this.Controls.Add(this.numericUpDownMinute);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.txtBoxMessage);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheduleEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_Schedule;
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHour)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinute)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the controls from the entry, or with today, the next full hour and "Once" for a new
		/// schedule. Repeat codes the combo box cannot send (27..29 days) show as "Once".
		/// </summary>
		private void showSchedule()
		{
			try
			{
				// editSchedule sends combo indices from 30 on as "Once", so the list stops at 29.
				for (int i = 0; i < Global.calendarString.Length && i < 30; i++)
					comboBoxRepeat.Items.Add(Global.calendarString[i]);
				// Index 0 is the "Once" default, and it stays selected whenever the entry's repeat
				// code maps outside the list.
				comboBoxRepeat.SelectedIndex = 0;

				// A new schedule starts at the next hour, with the minutes set to 0 below: at
				// 14:37 the form shows 15:00.
				DateTime time = DateTime.Now.AddHours(1);
				if (objScheduleEntry != null)
				{
					txtBoxReceiver.Text = objScheduleEntry.receiver;
					txtBoxMessage.Text = objScheduleEntry.message;
					int repeatIndex = ScheduleGlobal.convertRepeatCellIndexIntoRepeatComboBoxIndex(objScheduleEntry.repeat);
					// A mapped index of 0, or one not below Items.Count (at most 30), keeps the
					// selection set above.
					if (repeatIndex > 0 && repeatIndex < comboBoxRepeat.Items.Count)
						comboBoxRepeat.SelectedIndex = repeatIndex;
					setDOW(objScheduleEntry.repeatDOW);
					// The start must begin with 16 characters in this invariant form. A shorter or
					// differently formatted value throws, the catch ends the fill here, and the
					// time fields and date buttons keep their designer values.
					DateTime start = DateTime.ParseExact(objScheduleEntry.starttime.Substring(0, 16), "yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
					startDate = start.Date;
					time = start;
					// A missing or short end time makes the schedule end on its start day.
					if (objScheduleEntry.endtime != null && objScheduleEntry.endtime.Length >= 10)
						endDate = DateTime.ParseExact(objScheduleEntry.endtime.Substring(0, 10), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
					else
						endDate = startDate;
				}
				numericUpDownHour.Value = time.Hour;
				// An edited schedule keeps its minute, while a new one starts on the full hour.
				numericUpDownMinute.Value = objScheduleEntry != null ? time.Minute : 0;
				btnStartDate.Text = startDate.ToString("yyyy-MM-dd");
				btnEndDate.Text = endDate.ToString("yyyy-MM-dd");
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("showSchedule: " + exp.ToString());
			}
		}

		/// <summary>
		/// The week-day mask of the check boxes: 1 Monday, 2 Tuesday ... 64 Sunday.
		/// </summary>
		public int getDOW()
		{
			int dow = 0;
			// Each day is one bit, so the result ranges from 0 to 127: Monday and Friday give 1 |
			// 16 = 17, and no day checked gives 0.
			if (checkBoxMonday.Checked) dow |= 1;
			if (checkBoxTuesday.Checked) dow |= 2;
			if (checkBoxWednesday.Checked) dow |= 4;
			if (checkBoxThursday.Checked) dow |= 8;
			if (checkBoxFriday.Checked) dow |= 16;
			if (checkBoxSaturday.Checked) dow |= 32;
			if (checkBoxSunday.Checked) dow |= 64;
			return dow;
		}

		public void setDOW(int dow)
		{
			// The inverse of getDOW: 17 checks Monday and Friday only, and bits above 64 are
			// ignored.
			checkBoxMonday.Checked = (dow & 1) == 1;
			checkBoxTuesday.Checked = (dow & 2) == 2;
			checkBoxWednesday.Checked = (dow & 4) == 4;
			checkBoxThursday.Checked = (dow & 8) == 8;
			checkBoxFriday.Checked = (dow & 16) == 16;
			checkBoxSaturday.Checked = (dow & 32) == 32;
			checkBoxSunday.Checked = (dow & 64) == 64;
		}

		/// <summary>
		/// The date picked in the calendar; the calendar closes itself on a pick.
		/// </summary>
		private DateTime pickDate()
		{
			CalendarForm objCalendarForm = new CalendarForm();
			// The calendar is modal, so SelectedDate is read only after it has closed, and the
			// time of day is dropped.
			objCalendarForm.ShowDialog(this);
			return objCalendarForm.SelectedDate.Date;
		}

		private void btnStartDate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only the field and the button text change here; nothing is sent until OK.
				startDate = pickDate();
				btnStartDate.Text = startDate.ToString("yyyy-MM-dd");
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnStartDate_Click: " + exp.ToString());
			}
		}

		private void btnEndDate_Click(object sender, System.EventArgs e)
		{
			try
			{
				endDate = pickDate();
				btnEndDate.Text = endDate.ToString("yyyy-MM-dd");
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnEndDate_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Sends the schedule. An empty reply means editSchedule stopped it with its own message
		/// (end before start, too many recipients); an error code is shown as the protocol shows it.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A new schedule sends 0 with an empty last-sent time and url; editing takes all
				// three from the entry.
				int recordId = 0;
				string lastSentTime = "";
				string url = "";
				if (objScheduleEntry != null)
				{
					recordId = (int)objScheduleEntry.id;
					lastSentTime = objScheduleEntry.lastsent;
					url = objScheduleEntry.url;
				}
				// Seconds are always 00, so hour 9 and minute 5 give "09:05:00".
				string time = string.Format("{0:00}:{1:00}:00", (int)numericUpDownHour.Value, (int)numericUpDownMinute.Value);
				// Recipients are trimmed but the message is sent as typed, and the repeat goes out
				// as the combo index, not as the entry's repeat code.
				string result = new CooLProtocol1().editSchedule(recordId, TYPE_SMS, comboBoxRepeat.SelectedIndex, getDOW(),
					startDate, endDate, lastSentTime, time, txtBoxReceiver.Text.Trim(), url, txtBoxMessage.Text);
				// The form stays open so the user can correct the fields.
				if (result.Length < 1)
					return;
				// Only a reply starting with "M" counts as accepted. Any other non-empty reply
				// goes to errorHandler, and the form stays open.
				if (result.StartsWith("M"))
				{
					// btnOK has no DialogResult of its own, so only this assignment makes
					// ShowDialog return OK to the caller.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
					CooLProtocol1.errorHandler(result, false);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnOK_Click: " + exp.ToString());
			}
		}
	}
}
