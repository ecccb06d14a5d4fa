// Stands in for the Windows global mouse hook (a low-level WH_MOUSE_LL hook), which X11 and Mono
// lack. It sees the mouse messages of this program's own windows through a message filter and
// reports them with screen coordinates, as the global hook does.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Hook
{
	/// <summary>
	/// Raises OnMouseActivity for every mouse move and button press between Start and Stop.
	/// e.X and e.Y are screen coordinates; e.Button is None for a move.
	/// </summary>
	public class UserActivityHook : IMessageFilter
	{
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;

		private bool started = false;

		public event MouseEventHandler OnMouseActivity;

		public UserActivityHook()
		{
		}

		public void Start()
		{
			if (!started)
			{
				Application.AddMessageFilter(this);
				started = true;
			}
		}

		public void Stop()
		{
			if (started)
			{
				Application.RemoveMessageFilter(this);
				started = false;
			}
		}

		public bool PreFilterMessage(ref Message m)
		{
			MouseButtons button;
			switch (m.Msg)
			{
				case WM_MOUSEMOVE:
					button = MouseButtons.None;
					break;
				case WM_LBUTTONDOWN:
					button = MouseButtons.Left;
					break;
				case WM_RBUTTONDOWN:
					button = MouseButtons.Right;
					break;
				case WM_MBUTTONDOWN:
					button = MouseButtons.Middle;
					break;
				default:
					return false;
			}
			if (OnMouseActivity != null)
			{
				Point position = Control.MousePosition;
				OnMouseActivity(this, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, position.X, position.Y, 0));
			}
			// The message goes on to its window, as it does past a global hook.
			return false;
		}
	}
}
