/*
 * Declares direct bindings to three Win32 functions, giving the calling thread's last error code,
 * the tick of the most recent user input and the milliseconds elapsed since system start.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

internal class Module
{
	[DllImport("KERNEL32.DLL", SetLastError = true, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	unsafe public static extern uint GetLastError();

	/// <summary>
	/// Returns zero on failure; the input tick it writes into the structure counts on the same
	/// clock that GetTickCount reads.
	/// </summary>
	[DllImport("USER32.dll", SetLastError = true, ExactSpelling = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	unsafe public static extern int GetLastInputInfo(tagLASTINPUTINFO* p0);

	[DllImport("KERNEL32.dll")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	unsafe public static extern uint GetTickCount();
}
