/*
 * Component editor for the data grid at design time. It adds three context-menu verbs: an about
 * box, a separator and the columns editor. When the default editor walks the grid's properties,
 * the Columns property is opened first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;
using IDEAboutDlg;
using XDBGrids;

namespace XDBGridsReg
{
	[TUnitName("XDBGridsReg")]
	public class TXDBGridEditor : TDefaultEditor
	{
		internal void
		About()
		{
			IDEAboutDlg.Units.IDEAboutDlg.ShowAboutForm();
		}

		protected internal override void
		EditProperty(IProperty Prop, ref bool Continue)
		{
			// Compared without regard to case. On a match the Columns dialog is opened, and
			// Continue is set false to stop the walk at this property.
			if(SysUtils.CompareText(Prop.GetName(), "Columns") == 0)
			{
				Prop.Edit();
				Continue = false;
			}
		}

		public TXDBGridEditor(System.ComponentModel.Component AComponent, IDesigner ADesigner)
						: base(AComponent, ADesigner)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGridEditor : TBaseComponentEditor.MetaTBaseComponentEditor
		{
			public static MetaTXDBGridEditor Instance = new MetaTXDBGridEditor();

			public MetaTXDBGridEditor()
			{
				FInstanceTypeHandle = typeof(TXDBGridEditor).TypeHandle;
			}
		}

		/// <summary>
		/// Must match the cases in GetVerb; index 1 is the "-" separator.
		/// </summary>
		public override int
		GetVerbCount()
		{
			int Result = 3;
			return(Result);
		}

		public override string
		GetVerb(int Index)
		{
			string Result;
			switch(Index)
			{
				case(0):
					Result = "X-Files Components";
					break;
					
				case(1):
					Result = "-";
					break;
					
				case(2):
					Result = "Co&lumns Editor...";
					break;

				default:
					Result = "";
					break;
			}
			return(Result);
		}

		public override void
		ExecuteVerb(int Index)
		{
			// The separator at index 1 and any unknown index do nothing; index 2 runs the
			// inherited Edit.
			switch(Index)
			{
				case(0):
					About();
					break;
				
				case(2):
					Edit();
					break;
			}
		}

  }

}
