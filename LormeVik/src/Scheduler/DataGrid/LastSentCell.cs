using System;

namespace LormeVik.Scheduler.DataGrid
{
	/// <summary>
	/// Read-only column style that draws the LastSent value as text from
	/// ScheduleGlobal.displayLastSentCellString, drawn as NextSentCell draws.
	/// </summary>
	public class LastSentCell : NextSentCell
	{
		public LastSentCell( int width, int height ) : base(width, height)
		{
		}

		protected override string displayString(string value)
		{
			return ScheduleGlobal.displayLastSentCellString(value);
		}
	}
}
