using System;

namespace LormeVik.Scheduler.DataGrid
{
	/// <summary>
	/// Read-only column style that draws the Expiry value as text from
	/// ScheduleGlobal.displayExpiryString, drawn as NextSentCell draws.
	/// </summary>
	public class ExpiryCell : NextSentCell
	{
		public ExpiryCell( int width, int height ) : base(width, height)
		{
		}

		protected override string displayString(string value)
		{
			return ScheduleGlobal.displayExpiryString(value);
		}
	}
}
