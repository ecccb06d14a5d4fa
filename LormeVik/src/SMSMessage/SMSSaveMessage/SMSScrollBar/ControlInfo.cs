/*
 * Holds a name and six integer values (X, Y, H, W, X2, Y2) behind plain get/set properties that
 * have no checks. No value is derived from another, so X2 and Y2 change only through their own
 * setters.
 */
namespace LormeVik.SMSMessage.SMSSaveMessage.SMSScrollBar
{
	/// <summary>
	/// Summary description for ControlInfo.
	/// </summary>
	public class ControlInfo
	{
		private int P_X;
		private int P_Y;
		private int P_H;
		private int P_W;
		private string  P_Name;
		private int P_X2;
		private int P_Y2;

		public ControlInfo()
		{
			P_X=0;
			P_Y=0;
			P_H=0;
			P_W=0;
			// Name starts as an empty string rather than null, so reading it before it is set
			// gives "".
			P_Name="";
			P_X2=0;
			P_Y2=0;
		}
		public int X
		{
			get
			{
				return P_X;
			}
			set
			{
				P_X=value;
			}
		}
		public int Y
		{
			get
			{
				return P_Y;
			}
			set
			{
				P_Y=value;
			}
		}
		public int H
		{
			get
			{
				return P_H;
			}
			set
			{
				P_H=value;
			}
		}
		public int W
		{
			get
			{
				return P_W;
			}
			set
			{
				P_W=value;
			}
		}
		public string Name
		{
			get
			{
				return P_Name;
			}
			set
			{
				P_Name=value;
			}
		}
		public int X2
		{
			get
			{
				return P_X2;
			}
			set
			{
				P_X2=value;
			}
		}
		public int Y2
		{
			get
			{
				return P_Y2;
			}
			set
			{
				P_Y2=value;
			}
		}	


	}
}
