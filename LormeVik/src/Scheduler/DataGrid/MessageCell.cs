using System;

namespace LormeVik.Scheduler.DataGrid
{
	/// <summary>
	/// Read-only column style that draws the raw Message value, drawn as ReceiverCell draws (one line,
	/// clipped; the grid's tooltip on column 8 shows the full text).
	/// </summary>
	public class MessageCell : ReceiverCell
	{
		public MessageCell( int width, int height ) : base(width, height)
		{
		}
	}
}
