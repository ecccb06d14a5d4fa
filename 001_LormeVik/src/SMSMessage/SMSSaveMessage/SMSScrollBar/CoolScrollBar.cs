using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.SMSMessage.SMSSaveMessage.SMSScrollBar
{
	/// <summary>
	/// The vertical bar beside the saved-messages grid; it follows the grid's own scroll position and draws a
	/// thumb sized by the rows shown against all rows.
	/// </summary>
	public class CoolScrollBar : System.Windows.Forms.UserControl
	{
		public enum OrientationMode
		{
			HORIZONTAL,
			VERTICAL
		}

		private int intRowsDisplay;
		private int intTotalNumOfRows;
		private int P_LargeChange = 10;
		private int P_Maximum = 100;
		private int P_Minimum = 0;
		private int P_SmallChange = 1;
		private int P_Value = 0;
		private CoolScrollBar.OrientationMode P_Orientation = CoolScrollBar.OrientationMode.VERTICAL;
		private System.ComponentModel.Container components = null;

		public CoolScrollBar()
		{
			InitializeComponent();
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Name = "CoolScrollBar";
			this.Size = new System.Drawing.Size(16, 330);
		}
		#endregion

		/// <summary>
		/// Value becomes newValue, then one SmallChange further up (not below Minimum).
		/// </summary>
		public void scrollUp(int newValue)
		{
			if (intTotalNumOfRows >= intRowsDisplay)
				Value = Math.Max(P_Minimum, newValue - P_SmallChange);
		}

		/// <summary>
		/// Value becomes newValue, then one SmallChange further down (not above Maximum).
		/// </summary>
		public void scrollDown(int newValue)
		{
			if (intTotalNumOfRows >= intRowsDisplay)
				Value = Math.Min(P_Maximum, newValue + P_SmallChange);
		}

		public void setRowsDisplay(int intRowsDisplay)
		{
			this.intRowsDisplay = intRowsDisplay;
			Invalidate();
		}

		public void setTotalNumOfRow(int intTotalNumOfRows)
		{
			this.intTotalNumOfRows = intTotalNumOfRows;
			Invalidate();
		}

		public int LargeChange { get { return P_LargeChange; } set { P_LargeChange = value; Invalidate(); } }
		public int Maximum { get { return P_Maximum; } set { P_Maximum = value; Invalidate(); } }
		public int Minimum { get { return P_Minimum; } set { P_Minimum = value; Invalidate(); } }
		public int SmallChange { get { return P_SmallChange; } set { P_SmallChange = value; Invalidate(); } }
		public int Value { get { return P_Value; } set { P_Value = value; Invalidate(); } }
		public CoolScrollBar.OrientationMode Orientation { get { return P_Orientation; } set { P_Orientation = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				e.Graphics.FillRectangle(Brushes.DimGray, ClientRectangle);
				if (intTotalNumOfRows > intRowsDisplay && intTotalNumOfRows > 0)
				{
					int thumbHeight = Math.Max(10, Height * intRowsDisplay / intTotalNumOfRows);
					int range = Math.Max(1, P_Maximum - P_Minimum);
					int top = (Height - thumbHeight) * (P_Value - P_Minimum) / range;
					e.Graphics.FillRectangle(Brushes.Silver, 1, Math.Max(0, Math.Min(top, Height - thumbHeight)), Width - 2, thumbHeight);
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("CoolScrollBar.OnPaint: " + exp.ToString());
			}
		}
	}
}
