/*
 * Holds the list unit's shared display strings and small integer helpers, plus the column dialog's
 * option set. The static constructor assigns the three strings, then forces the class constructors
 * of every unit it depends on in a fixed order, and finally calls InitializeUnit. The XDBGrids
 * unit is among those forced, so grid types are ready before this unit is.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.Runtime.CompilerServices;
namespace XDBLists.Units
{
	public sealed class XDBLists
	{
		public static string IndentChars;
		public static string HeaderBreak;
		public static string LineBreak;
		/// <summary>
		/// The strings are assigned before any dependency is initialised, so they already hold
		/// their values if a dependency's setup reads them.
		/// </summary>
		static XDBLists()
		{
			global::XDBLists.Units.XDBLists.IndentChars = "»   ";
			global::XDBLists.Units.XDBLists.HeaderBreak = " » ";
			// LineBreak is a single non-breaking space (U+00A0), not a newline character.
			global::XDBLists.Units.XDBLists.LineBreak = "\u00a0";
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.CheckLst).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StrUtils).TypeHandle);
			global::XDBLists.Units.XDBLists.InitializeUnit();
		}
		/// <summary>
		/// On a tie Y is returned, e.g. Max(3, 3) yields Y; Min below behaves the same way.
		/// </summary>
		internal static int Max(int X, int Y)
		{
			int result = Y;
			if (X > Y)
			{
				result = X;
			}
			return result;
		}
		internal static int Min(int X, int Y)
		{
			int result = Y;
			if (X < Y)
			{
				result = X;
			}
			return result;
		}
		/// <summary>
		/// Empty and invoked once by the static constructor; a further call has no effect.
		/// </summary>
		public static void InitializeUnit()
		{
		}
	}
}
namespace XDBLists
{
	public enum TXDBColumnsOption : byte
	{
		coAllowMoving,
		coAutoUpdate,
		coCancelButton,
		coApplyButton,
		coHelpButton,
		coMarkPrintedCols,
		coMarkVisibleCols,
		coShowEmptyCols,
		coShowFixedCols,
		coShowHeaders
	}
	/// <summary>
	/// Ten flags at 1 &lt;&lt; ordinal of TXDBColumnsOption reach 512 (coShowHeaders, ordinal 9),
	/// so the set needs a ushort.
	/// </summary>
	[Serializable]
	[TSetElementType(typeof(TXDBColumnsOption)), Flags]
	public enum TXDBColumnsOptions : ushort
	{
		coAllowMoving = 1,
		coAutoUpdate = 2,
		coCancelButton = 4,
		coApplyButton = 8,
		coHelpButton = 16,
		coMarkPrintedCols = 32,
		coMarkVisibleCols = 64,
		coShowEmptyCols = 128,
		coShowFixedCols = 256,
		coShowHeaders = 512
	}
}
