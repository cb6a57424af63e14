/*
 * Declares a P/Invoke binding to the shell32 ShellExecute function, whose return value is tagged
 * as an instance handle.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using Borland.Delphi;
using Borland.Vcl;
using WIN = System.Runtime.InteropServices;

namespace Borland.Vcl.Units
{
	internal sealed class ShellAPI
	{
		/// <summary>
		/// CharSet.Auto picks the ANSI or wide entry point at run time, and SetLastError keeps the
		/// Win32 error code for callers to read after a failed call.
		/// </summary>
		[WIN.DllImport("shell32.dll", SetLastError = true, CharSet = WIN.CharSet.Auto, 
			CallingConvention = WIN.CallingConvention.StdCall)]
		[SuppressUnmanagedCodeSecurity()]
		[return: HINST]
		internal static extern int
		ShellExecute([HWND] uint hWnd, string Operation, string FileName, string Parameters, string Directory,
								int ShowCmd);
							
	}

}
