/*
 * Drives the schedule window from the main window's button and checks what it lists, stores and
 * sends, against a GatewayProcess that keeps each account's schedules and sent messages as files
 * under its Data folder. Each UI test queues editor steps and calendar dates, then calls open,
 * which answers every window that pops up in turn and records the grid rows and message boxes it
 * saw. The assertions run afterwards on that record. Expected next-send times come from next and
 * nextFrom using the current clock, so they hold whenever the tests run. NextSendTimeRules checks
 * the client's rule and the gateway's rule side by side on fixed dates in 2031.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LormeVik.Library;
using LormeVik.Scheduler;
using LormeVik.Scheduler.Dialog;
using Xunit;

namespace LormeVik.Tests
{
	public class ScheduleTests
	{
		/// <summary>
		/// Format of every time in the grid and in the sent files; next, nextFrom and gatewayNext
		/// use it too, so expected strings compare exactly.
		/// </summary>
		const string Time = "yyyy-MM-dd HH:mm:ss";

		/// <summary>
		/// What one opening of the schedule window saw: the grid's rows after each step (Receiver|Type|Repeat|DOW|
		/// StartTime|Expiry|LastSent|NextSent|Message), and the other windows that opened (message boxes by their text).
		/// </summary>
		class Run
		{
			/// <summary>
			/// One string[] per ScheduleForm opening, taken before drive runs, so snapshots[0] is
			/// what the window loaded from storage.
			/// </summary>
			public ArrayList snapshots = new ArrayList();
			/// <summary>
			/// In order of appearance: "ScheduleEditForm" for each editor, "editor left open" when
			/// OK did not close it, each message box's text, and the type name of any other window.
			/// </summary>
			public ArrayList seen = new ArrayList();
		}

		static string[] rows(Form schedules)
		{
			// A null DataSource gives an empty array rather than an exception.
			DataTable table = (DataTable)((System.Windows.Forms.DataGrid)Ui.Get(schedules, "objScheduleDataGrid")).DataSource;
			ArrayList list = new ArrayList();
			if (table != null)
			{
				// Each row's ItemArray is joined with '|', so field 6 is LastSent and field 7 is
				// NextSent, which the one-time test splits out.
				foreach (DataRow row in table.Rows)
					list.Add(string.Join("|", Array.ConvertAll(row.ItemArray, delegate(object v) { return v.ToString(); })));
			}
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// Opens the schedule window from the main window and hands it to drive. Each schedule editor that opens goes
		/// to the next of editors, each calendar picks the next of dates; message boxes are recorded and closed.
		/// Nothing is asserted inside: the window swallows what its handlers throw.
		/// </summary>
		static Run open(MainForm.MainForm form, Ui.Answer drive, Queue editors, Queue dates)
		{
			Run run = new Run();
			// Ui.Dialogs runs the click and hands each form that opens during it to the callback
			// below.
			Ui.Dialogs(delegate { Ui.Call(form, "scheduleCoolButton_Click", null, EventArgs.Empty); }, delegate(Form d)
			{
				if (d is ScheduleForm)
				{
					// The snapshot is taken before drive, so it shows only what was loaded.
					run.snapshots.Add(rows(d));
					// The finally closes the window even if drive throws, so the dialog loop ends.
					try
					{
						drive(d);
					}
					finally
					{
						d.Close();
					}
				}
				else if (d is ScheduleEditForm)
				{
					// Queue.Dequeue throws on an empty queue, so each test queues exactly one step
					// per editor and one date per calendar, in the order they open.
					run.seen.Add("ScheduleEditForm");
					((Ui.Answer)editors.Dequeue())(d);
					// Still visible after the step means OK refused the input; the record shows
					// that and the editor is closed so the schedule window gets control back.
					if (d.Visible)
					{
						run.seen.Add("editor left open");
						d.Close();
					}
				}
				else if (d is CalendarForm)
				{
					DateTime date = (DateTime)dates.Dequeue();
					// A one-day range on DateSelected picks that date as if clicked.
					Ui.Call(d, "objMonthCalendar_DateSelected", null, new DateRangeEventArgs(date, date));
				}
				else
				{
					// Message boxes are recorded by their text, so tests compare against the
					// Global.Text_ strings.
					run.seen.Add(d.GetType().Name == "MessageBoxForm" ? Ui.Get(d, "msgbox_text") : d.GetType().Name);
					d.Close();
				}
			});
			return run;
		}

		static void click(Form form, string handler)
		{
			Ui.Call(form, handler, null, EventArgs.Empty);
		}

		/// <summary>
		/// An editor step: recipients, repeat index, week-day boxes, time and message, then OK.
		/// </summary>
		static Ui.Answer fill(string receiver, int repeat, string[] days, int hour, int minute, string message)
		{
			return delegate(Form d)
			{
				((TextBox)Ui.Get(d, "txtBoxReceiver")).Text = receiver;
				((ComboBox)Ui.Get(d, "comboBoxRepeat")).SelectedIndex = repeat;
				// Day names must match the checkbox suffixes, such as "Monday"; an empty array
				// checks none.
				foreach (string day in days)
					((CheckBox)Ui.Get(d, "checkBox" + day)).Checked = true;
				((NumericUpDown)Ui.Get(d, "numericUpDownHour")).Value = hour;
				((NumericUpDown)Ui.Get(d, "numericUpDownMinute")).Value = minute;
				((TextBox)Ui.Get(d, "txtBoxMessage")).Text = message;
				// OK comes last, so the editor reads every field set above.
				click(d, "btnOK_Click");
			};
		}

		/// <summary>
		/// The first time at the given hour and minute, from today on, on one of the week days (all when none), that
		/// is still to come.
		/// </summary>
		static string next(int hour, int minute, params DayOfWeek[] days)
		{
			// Example: at 10:00 on a Tuesday, next(9, 0) finds today's 09:00 past and gives
			// Wednesday 09:00; next(18, 30, Monday, Friday) steps past Tuesday through Thursday to
			// Friday 18:30.
			DateTime t = DateTime.Today.AddHours(hour).AddMinutes(minute);
			while (t <= DateTime.Now || (days.Length > 0 && Array.IndexOf(days, t.DayOfWeek) < 0))
				t = t.AddDays(1);
			return t.ToString(Time);
		}

		static MainForm.MainForm mainForm(GatewayProcess gateway, string mobile)
		{
			gateway.LogIn(mobile);
			MainForm.MainForm form = Ui.MainWindow();
			return form;
		}

		static Queue queue(params object[] items)
		{
			return new Queue(items);
		}

		[Fact]
		public void DailyToTwoAndWeeklyOnMondayAndFridayListWithTheirNextSendTime()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = mainForm(gateway, "91231000"))
			{
				Queue editors = queue(
					fill("91231001,91231002", 1, new string[0], 9, 0, "Good morning"),
					fill("91231003", 2, new string[] { "Monday", "Friday" }, 18, 30, "Gym tonight"));
				string[] after = null;
				Run run = open(form, delegate(Form d)
				{
					click(d, "btnAdd_Click");
					click(d, "btnAdd_Click");
					after = rows(d);
				}, editors, queue());
				Assert.Equal(new object[] { "ScheduleEditForm", "ScheduleEditForm" }, run.seen.ToArray());
				// A fresh account starts with no schedules.
				Assert.Empty((string[])run.snapshots[0]);
				string today = DateTime.Today.ToString("yyyy-MM-dd");
				// With the date buttons untouched, the start is today at the chosen time and the
				// expiry is one month on at 23:59:59.
				string end = DateTime.Today.AddMonths(1).ToString("yyyy-MM-dd") + " 23:59:59";
				Assert.Equal(new string[] {
					"91231001,91231002|32|1|0|" + today + " 09:00:00|" + end + "|0|" + next(9, 0) + "|Good morning",
					"91231003|32|7|17|" + today + " 18:30:00|" + end + "|0|" + next(18, 30, DayOfWeek.Monday, DayOfWeek.Friday) + "|Gym tonight" },
					after);
				Assert.Equal("Daily", ScheduleGlobal.displayRepeatCellString(1));
				Assert.Equal("Weekly", ScheduleGlobal.displayRepeatCellString(7));
				Assert.Equal("Mon,Fri", ScheduleGlobal.displayDOWCellString(17));
				// The gateway keeps one line per schedule in a file named after the account's
				// number.
				Assert.Equal(2, File.ReadAllLines(Path.Combine(Path.Combine(gateway.Data, "schedules"), "91231000.txt")).Length);
			}
		}

		[Fact]
		public void EditChangesTheSelectedScheduleAndDeleteRemovesIt()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = mainForm(gateway, "91231010"))
			{
				// Both schedules start tomorrow and are added through the protocol with id 0, each
				// answered "M0001", before the window opens. The window lists them in that order,
				// so row 1 is the weekly one.
				DateTime start = DateTime.Today.AddDays(1);
				Assert.Equal("M0001", new CooLProtocol1().editSchedule(0, 32, 1, 0, start, start.AddDays(7), "", "09:00:00", "91231011,91231012", "", "Good morning"));
				Assert.Equal("M0001", new CooLProtocol1().editSchedule(0, 32, 2, 17, start, start.AddDays(30), "", "18:30:00", "91231013", "", "Gym tonight"));

				string shownReceiver = null;
				ArrayList steps = new ArrayList();
				Queue editors = queue(new Ui.Answer(delegate(Form e)
				{
					// The editor opens filled from the selected row.
					shownReceiver = ((TextBox)Ui.Get(e, "txtBoxReceiver")).Text;
					((NumericUpDown)Ui.Get(e, "numericUpDownHour")).Value = 19;
					((TextBox)Ui.Get(e, "txtBoxMessage")).Text = "Gym at seven";
					click(e, "btnOK_Click");
				}));
				Run run = open(form, delegate(Form d)
				{
					System.Windows.Forms.DataGrid grid = (System.Windows.Forms.DataGrid)Ui.Get(d, "objScheduleDataGrid");
					grid.CurrentRowIndex = 1;
					click(d, "btnEdit_Click");
					steps.Add(rows(d));
					grid.CurrentRowIndex = 0;
					click(d, "btnDelete_Click");
					steps.Add(rows(d));
				}, editors, queue());

				// Delete shows only the success message; no editor opens for it.
				Assert.Equal(new object[] { "ScheduleEditForm", Global.Text_Success }, run.seen.ToArray());
				Assert.Equal("91231013", shownReceiver);
				string[] edited = (string[])steps[0];
				Assert.Equal(2, edited.Length);
				Assert.StartsWith("91231011,91231012|32|1|0|", edited[0]);
				// Only the hour changed: minute 30, start, expiry and day mask are kept, and the
				// next send is counted from tomorrow.
				Assert.Equal("91231013|32|7|17|" + start.ToString("yyyy-MM-dd") + " 19:30:00|" + start.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59|0|"
					+ nextFrom(start, 19, 30, DayOfWeek.Monday, DayOfWeek.Friday) + "|Gym at seven", edited[1]);
				string[] left = (string[])steps[1];
				Assert.Equal(1, left.Length);
				Assert.StartsWith("91231013|32|7|17|", left[0]);
				Assert.EndsWith("|Gym at seven", left[0]);
			}
		}

		/// <summary>
		/// The first time at the hour and minute, on or after the day, on one of the week days.
		/// </summary>
		static string nextFrom(DateTime day, int hour, int minute, params DayOfWeek[] days)
		{
			DateTime t = day.Date.AddHours(hour).AddMinutes(minute);
			while (t <= DateTime.Now || Array.IndexOf(days, t.DayOfWeek) < 0)
				t = t.AddDays(1);
			return t.ToString(Time);
		}

		[Fact]
		public void AnEndDateBeforeTheStartIsRefusedWithTheCodesMessage()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = mainForm(gateway, "91231020"))
			{
				Queue editors = queue(new Ui.Answer(delegate(Form e)
				{
					// Each button opens a CalendarForm answered from dates: start ten days on, end
					// two days on.
					click(e, "btnStartDate_Click");
					click(e, "btnEndDate_Click");
					fill("91231021", 1, new string[0], 8, 0, "Too late")(e);
				}));
				Queue dates = queue(DateTime.Today.AddDays(10), DateTime.Today.AddDays(2));
				string[] after = null;
				Run run = open(form, delegate(Form d)
				{
					click(d, "btnAdd_Click");
					after = rows(d);
				}, editors, dates);
				// The refusal arrives as the Text_IncorrectEndTime message and the editor stays
				// open.
				Assert.Equal(new object[] { "ScheduleEditForm", Global.Text_IncorrectEndTime, "editor left open" }, run.seen.ToArray());
				Assert.Empty(after);
				// Nothing was written for the account, not even an empty file.
				Assert.False(File.Exists(Path.Combine(Path.Combine(gateway.Data, "schedules"), "91231020.txt")));
			}
		}

		[Fact]
		public void AScheduleDueNowIsSentByTheGatewayAndKeptInTheSendHistory()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = mainForm(gateway, "91231030"))
			{
				DateTime now = DateTime.Now;
				// Repeat index 0 at the current hour and minute, so the gateway finds it due at
				// once.
				Queue editors = queue(fill("91231031", 0, new string[0], now.Hour, now.Minute, "Take your pills"));
				Run run = open(form, delegate(Form d) { click(d, "btnAdd_Click"); }, editors, queue());
				Assert.Equal(new object[] { "ScheduleEditForm" }, run.seen.ToArray());

				string sent = Path.Combine(Path.Combine(gateway.Data, "sent"), "91231030.txt");
				// Polls for up to 20 seconds, then waits another half second so the write finishes
				// before the read.
				DateTime until = DateTime.Now.AddSeconds(20);
				while (!File.Exists(sent) && DateTime.Now < until)
					Thread.Sleep(250);
				Thread.Sleep(500);
				string[] lines = File.ReadAllLines(sent, Encoding.UTF8);
				Assert.Equal(1, lines.Length);
				Assert.EndsWith("|43|91231031|Take your pills", lines[0]);

				// The one-time schedule stays listed, stopped: its last send set, no next one.
				run = open(form, delegate(Form d) { }, queue(), queue());
				string[] shown = (string[])run.snapshots[0];
				Assert.Equal(1, shown.Length);
				string[] fields = shown[0].Split('|');
				// The first 19 characters of the sent line are the send time in Time format,
				// matching LastSent.
				Assert.Equal(lines[0].Substring(0, 19), fields[6]);
				// NextSent is stored as "0", which displays as a blank cell.
				Assert.Equal("0", fields[7]);
				Assert.Equal("", ScheduleGlobal.displayNextSentCellString(fields[7]));
				// Six seconds later there is still one line, so the gateway did not send it again.
				Thread.Sleep(6000);
				Assert.Equal(1, File.ReadAllLines(sent).Length);
			}
		}

		[Fact]
		public void NextSendTimeRules()
		{
			// The client's rule (repeat combo index, week-day mask, start and end date, last send, time).
			Assert.Equal("2031-03-03 09:00:00", Common.calNextSentTime(0, 0, 0, "2031-03-03", "2031-03-03", "", "09", "00", false));
			// Daily from a send on Monday 2031-03-03 at 09:00 gives the next day at 09:00.
			Assert.Equal("2031-03-04 09:00:00", Common.calNextSentTime(1, 1, 0, "2031-03-03", "2031-12-31", "2031-03-03 09:00:00", "09", "00", true));
			// With a start in the past and no send yet, today's 00:00 has already passed, so the
			// result is tomorrow at 00:00.
			Assert.Equal(DateTime.Today.AddDays(1).ToString(Time), Common.calNextSentTime(1, 1, 0, DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"), "2099-12-31", "", "00", "00", false));
			Assert.Equal("2031-03-07 18:30:00", Common.calNextSentTime(2, 2, 17, "2031-03-03", "2031-12-31", "2031-03-03 18:30:00", "18", "30", true));
			Assert.Equal("2031-03-10 18:30:00", Common.calNextSentTime(2, 2, 17, "2031-03-03", "2031-12-31", "2031-03-07 18:30:00", "18", "30", true));
			// With mask 0 the same weekday follows one week later.
			Assert.Equal("2031-03-10 18:30:00", Common.calNextSentTime(2, 2, 0, "2031-03-03", "2031-12-31", "2031-03-03 18:30:00", "18", "30", true));
			// Index 3 with mask 4 and no send yet: from Monday the 3rd the result is Wednesday the
			// 5th.
			Assert.Equal("2031-03-05 07:15:00", Common.calNextSentTime(3, 1, 4, "2031-03-03", "2031-12-31", "", "07", "15", false));
			// January 31 moves to February 28, since 2031 has no February 29.
			Assert.Equal("2031-02-28 10:00:00", Common.calNextSentTime(4, 4, 0, "2031-01-31", "2031-12-31", "2031-01-31 10:00:00", "10", "00", true));
			// From Saturday the 1st the next is Monday the 3rd; the weekend is skipped.
			Assert.Equal("2031-03-03 10:00:00", Common.calNextSentTime(5, 5, 0, "2031-03-01", "2031-12-31", "2031-03-01 10:00:00", "10", "00", true));
			// A send on the end date leaves no next time, and the client returns an empty string.
			Assert.Equal("", Common.calNextSentTime(6, 1, 0, "2031-03-03", "2031-03-05", "2031-03-05 09:00:00", "09", "00", true));

			// The gateway's rule after a send (repeat code), which it keeps on its own.
			Assert.Equal("2031-03-04 09:00:00", gatewayNext(1, 0, "2031-03-03 09:00:00", "2031-12-31 23:59:59", "2031-03-03 09:00:10"));
			Assert.Equal("2031-03-07 18:30:00", gatewayNext(7, 17, "2031-03-03 18:30:00", "2031-12-31 23:59:59", "2031-03-03 18:30:10"));
			Assert.Equal("2031-03-10 18:30:00", gatewayNext(7, 17, "2031-03-03 18:30:00", "2031-12-31 23:59:59", "2031-03-07 18:30:10"));
			Assert.Equal("2031-03-10 18:30:00", gatewayNext(7, 0, "2031-03-03 18:30:00", "2031-12-31 23:59:59", "2031-03-03 18:30:10"));
			Assert.Equal("2031-02-28 10:00:00", gatewayNext(30, 0, "2031-01-31 10:00:00", "2031-12-31 23:59:59", "2031-01-31 10:00:10"));
			Assert.Equal("2031-03-03 10:00:00", gatewayNext(2, 0, "2031-03-01 10:00:00", "2031-12-31 23:59:59", "2031-03-01 10:00:10"));
			// Past the expiry, and for a one-time schedule, the gateway returns "0" rather than an
			// empty string.
			Assert.Equal("0", gatewayNext(1, 0, "2031-03-03 09:00:00", "2031-03-05 23:59:59", "2031-03-05 09:00:10"));
			Assert.Equal("0", gatewayNext(0, 0, "2031-03-03 09:00:00", "0", "2031-03-03 09:00:10"));
		}

		static string gatewayNext(int repeat, int dow, string start, string end, string sentAt)
		{
			// Only the fields used by NextSendTime in these cases are set.
			Gateway.ScheduleServices.Schedule s = new Gateway.ScheduleServices.Schedule();
			s.repeat = repeat;
			s.repeatDOW = dow;
			s.starttime = start;
			s.endtime = end;
			return Gateway.ScheduleServices.NextSendTime(s, DateTime.ParseExact(sentAt, Time, null));
		}
	}
}
