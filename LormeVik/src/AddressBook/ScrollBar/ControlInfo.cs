namespace LormeVik.AddressBook.ScrollBar
{
	/// <summary>
	///		the X,Y,H,W properties define the control's original location & size before moving or resizing
	///		the X2,Y2 properties indicate the mouse position when starting the moving/resizing process
	/// </summary>
	public class ControlInfo
	{
		/// <summary>
		/// These fields have no validation, so negative or zero sizes and positions are stored
		/// exactly as given.
		/// </summary>
		private int P_X;
		private int P_Y;
		private int P_H;
		private int P_W;
		private string P_Name;
		/// <summary>
		/// X2 and Y2 are kept apart from X and Y, so the pointer's start position and the control's
		/// start geometry can be read separately.
		/// </summary>
		private int P_X2;
		private int P_Y2;

		/// <summary>
		/// Initialize a control info object
		/// </summary>
		public ControlInfo()
		{
			P_X = 0;
			P_Y = 0;
			P_H = 0;
			P_W = 0;
			// Name starts as an empty string rather than null, so callers can compare or
			// concatenate it without a null check.
			P_Name = "";
			P_X2 = 0;
			P_Y2 = 0;
		}

		/// <summary>
		/// The left position (x-axis) of the control
		/// </summary>
		public int X
		{
			get
			{
				return P_X;
			}
			set
			{
				P_X = value;
			}
		}

		/// <summary>
		/// The top position (y-axis) of the control
		/// </summary>
		public int Y
		{
			get
			{
				return P_Y;
			}
			set
			{
				P_Y = value;
			}
		}

		/// <summary>
		/// The height of the control
		/// </summary>
		public int H
		{
			get
			{
				return P_H;
			}
			set
			{
				P_H = value;
			}
		}

		/// <summary>
		/// The width of the control
		/// </summary>
		public int W
		{
			get
			{
				return P_W;
			}
			set
			{
				P_W = value;
			}
		}

		/// <summary>
		/// Get the control name
		/// </summary>
		public string Name
		{
			get
			{
				return P_Name;
			}
			set
			{
				P_Name = value;
			}
		}

		/// <summary>
		/// The left position (x-axis) of the mouse pointer
		/// </summary>
		public int X2
		{
			get { return P_X2; }
			set { P_X2 = value; }
		}

		/// <summary>
		/// The top position (y-axis) of the mouse pointer
		/// </summary>
		public int Y2
		{
			get { return P_Y2; }
			set { P_Y2 = value; }
		}
	}
}
