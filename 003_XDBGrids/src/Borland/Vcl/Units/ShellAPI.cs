/*
 * Declares a binding to the shell32 ShellExecute function, flat scroll bar constants, and three
 * unit classes. Each class has a static constructor that forces the static constructors of the
 * units it depends on to run first, and then calls its own Initialization hook. So touching any of
 * these classes sets up its listed units in a fixed order before its own code runs.
 */
using Borland.Delphi;
using Borland.Vcl;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Borland.Vcl.Units
{
	sealed internal class ShellAPI
	{
		/// <summary>
		/// CharSet.Auto lets the runtime pick the ANSI or wide entry point. SetLastError lets a
		/// caller read Marshal.GetLastWin32Error after a failed call. Under Win32 rules, a returned
		/// value of 32 or less signals an error rather than an instance handle.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "ShellExecute", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		[return: HINST]
		internal static extern int ShellExecute([HWND] uint hWnd, string Operation, string FileName, string Parameters, string Directory, int ShowCmd);

		/// <summary>
		/// RunClassConstructor runs a type's static constructor only if it has not already run.
		/// System, Windows and Types are therefore ready, in that order, before Initialization is
		/// called.
		/// </summary>
		static ShellAPI()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			Initialization();
		}

		internal static void Initialization()
		{
		}
	}

	sealed internal class CommCtrl
	{
		internal const int WSB_PROP_VBKGCOLOR = 0x40, WSB_PROP_HBKGCOLOR = 0x80, WSB_PROP_VSTYLE = 0x100, WSB_PROP_HSTYLE = 0x200;
		internal const int FSB_REGULAR_MODE = 0, FSB_ENCARTA_MODE = 1, FSB_FLAT_MODE = 2;

		private class TypeAliases
		{
			private Borland.Vcl.tagNMSELCHANGE TNMSelChange = default(Borland.Vcl.tagNMSELCHANGE);
			private Borland.Vcl.tagNMDAYSTATE TNMDayState = default(Borland.Vcl.tagNMDAYSTATE);
			private Borland.Vcl.tagNMSELCHANGE NMSELECT = default(Borland.Vcl.tagNMSELCHANGE);
			private Borland.Vcl.tagNMSELCHANGE TNMSelect = default(Borland.Vcl.tagNMSELCHANGE);
		}

		/// <summary>
		/// Six units are prepared before Initialization. ActiveX's own static constructor in turn
		/// pulls in System, Messages, Windows and Types.
		/// </summary>
		static CommCtrl()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
			Initialization();
		}

		internal static void Initialization()
		{
		}
	}

	sealed internal class ActiveX
	{
		/// <summary>
		/// ActiveX needs no CommCtrl setup, so its dependency chain ends at the basic units.
		/// </summary>
		static ActiveX()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			Initialization();
		}

		internal static void Initialization()
		{
		}
	}
}
