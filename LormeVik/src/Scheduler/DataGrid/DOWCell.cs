using System;

namespace LormeVik.Scheduler.DataGrid
{
	/// <summary>
	/// Read-only column style that shows the DOW (weekday mask) value through
	/// ScheduleGlobal.displayDOWCellString, drawn as RepeatCell draws.
	/// </summary>
	public class DOWCell : RepeatCell
	{
		public DOWCell( int width, int height ) : base(width, height)
		{
		}

		protected override string displayString(int value)
		{
			return ScheduleGlobal.displayDOWCellString(value);
		}
	}
}
