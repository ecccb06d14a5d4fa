using System;

namespace LormeVik.Library
{
	/// <summary>
	/// Window message numbers.
	/// </summary>
	public enum WindowMessage
	{
		WM_KEYDOWN = 0x0100,
		WM_SYSKEYDOWN = 0x0104,
		WM_COPYDATA = 0x004A
	}
}
