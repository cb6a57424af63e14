/*
 * Holds property editors used by the grid editors, plus a string-replace helper. TXHeaderProperty
 * is a nested editor built on a TStringProperty parent. It reports a default value taken from the
 * grid's header spacing. Its Meta class overrides Create to build that parent from the designer
 * and property count.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using XDBGrids;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;

namespace IDELinesDlg
{
	[TUnitName("IDELinesDlg")]
	public class TXStringProperty : TStringProperty
	{
		public override void
		SetValue(string Value)
		{
			base.SetValue(Value);
		}

		public TXStringProperty(IDesigner ADesigner, int APropCount)
							: base(ADesigner, APropCount)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXStringProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXStringProperty Instance = new MetaTXStringProperty();

			public MetaTXStringProperty()
			{
				FInstanceTypeHandle = typeof(TXStringProperty).TypeHandle;
			}
		}
	}

	[TUnitName("IDELinesDlg")]
	public class TXHeaderProperty : TNestedProperty
	{
		public override void
		GetValues(TGetStrProc Proc)
		{
			base.GetValues(Proc);
		}

		public override string
		GetValue()
		{
			string Result;
			Result = base.GetValue();
			return Result;
		}

		public override object
		GetDefaultValue()
		{
			int Result;
			MemberInfo P = base.GetPropInfo();
			// Matches the property name without regard to case; a missing property or any other
			// name gives 0 here.
			if(P == null || SysUtils.CompareText(P.Name, "Spacing") != 0)
			{
				Result = 0;
			}
			else
			{
				Result = TXDBGrid.DefaultHeaderSpacing;
			}
			// A zero default, from any source, is reported as 1, so the method never returns 0.
			if(Result == 0)
			{
				Result = 1;
			}
			return(Result);
		}

		public TXHeaderProperty(TPropertyEditor Parent)
							: base(Parent)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXHeaderProperty : TBasePropertyEditor.MetaTBasePropertyEditor
		{
			public static MetaTXHeaderProperty Instance = new MetaTXHeaderProperty();

			public MetaTXHeaderProperty()
			{
				FInstanceTypeHandle = typeof(TXHeaderProperty).TypeHandle;
			}

			public override TBasePropertyEditor Create(IDesigner ADesigner, int APropCount)
			{
				// The nested editor is always created over a plain TStringProperty for the same
				// designer and property count.
				return new TXHeaderProperty(new TStringProperty(ADesigner, APropCount));
			}
		}

	}
}

namespace IDELinesDlg.Units
{
	public sealed class IDELinesDlg
	{
		/// <summary>
		/// Replaces every occurrence of Old in S with New, scanning left to right with 1-based
		/// positions. Text already replaced is not searched again, because S is cut past each
		/// match. For S "a-b-c", Old "-" and New "+", matches at 2 and then 2 again build "a+",
		/// then "a+b+", and the remaining "c" is appended.
		/// </summary>
		internal static
		string StrReplace(string S, string Old, string New)
		{
			string Result;
			int P;
			Result = "";
			P = Borland.Delphi.Units.System.Pos(Old, S);
			if(P > 0)
			{
				do
				{
					Result = Result + Borland.Delphi.Units.System.Copy(S, 1, P - 1) + New;
					// S.Length is a count that may run past the end; only the part after the match
					// is kept.
					S = Borland.Delphi.Units.System.Copy(S, P + Old.Length, S.Length);
					P = Borland.Delphi.Units.System.Pos(Old, S);
				}while(!(P <= 0));
			}
			Result = Result + S;
			return Result;
		}
	  
		/// <summary>
		/// Runs the class constructors of the listed units before this unit is first used.
		/// </summary>
		static
		IDELinesDlg()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
		}

  }

}
