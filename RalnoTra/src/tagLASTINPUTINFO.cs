using System.Runtime.InteropServices;

/// <summary>
/// Time of the last keyboard or mouse input, as filled in by GetLastInputInfo. cbSize must be
/// set to the structure's size (8) before the call.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct tagLASTINPUTINFO
{
	public uint cbSize;
	public uint dwTime;
}
