/*
 * Declares a P/Invoke binding to user32's GetDesktopWindow, which returns the desktop window
 * handle as an unsigned integer tagged HWND; the about box passes it as the owner window to
 * ShellExecute.
 */
using System;
using WIN = System.Runtime.InteropServices;
using UINTPTR = System.UInt32;
using ULONG_PTR = System.UInt32;
using Borland.Delphi;
using Borland.Vcl;
using ULONG = System.UInt32;

namespace Borland.Vcl.Units
{
	internal sealed class Windows
	{
		[WIN.DllImport("user32.dll", SetLastError = true, CharSet = WIN.CharSet.Ansi, 
			CallingConvention = WIN.CallingConvention.StdCall)]
		[System.Security.SuppressUnmanagedCodeSecurity()]
		[return: HWND]
		internal static extern uint
		GetDesktopWindow();

	}

}
