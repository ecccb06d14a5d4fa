using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LormeVik.Library
{
	/// <summary>
	/// Reads the text another copy of the program passes on with WM_COPYDATA.
	/// </summary>
	public class AppMessager
	{
		/// <summary>
		/// The block WM_COPYDATA's lParam points to.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// The Unicode string carried by a WM_COPYDATA message; null when it carries none.
		/// </summary>
		public static string ProcessWM_COPYDATA(Message m)
		{
			try
			{
				COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
				if(cds.lpData == IntPtr.Zero || cds.cbData < 2)
				{
					return null;
				}
				return Marshal.PtrToStringUni(cds.lpData, cds.cbData / 2).TrimEnd('\0');
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("ProcessWM_COPYDATA: " + exp.ToString());
				}
				return null;
			}
		}
	}
}
