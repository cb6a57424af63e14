/*
 * Component editor for the columns dialog component at design time. It offers an about box, a
 * separator and a test run. Double-clicking or the third verb opens the dialog live. TestDialog
 * clears the help context while it runs and then puts it back.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design;
using IDEAboutDlg;
using XDBLists;

namespace XDBListsReg
{
	[TUnitName("XDBListsReg")]
	public class TXDBColumnsDialogEditor : TDefaultEditor
	{
		internal void
		About()
		{
			IDEAboutDlg.Units.IDEAboutDlg.ShowAboutForm();
		}

		internal void
		TestDialog()
		{
			// The edited component must be a TXDBColumnsDialog or the cast throws.
			TXDBColumnsDialog Dialog = (TXDBColumnsDialog)Component;
			THelpContext HelpContext = Dialog.HelpContext;
			// The help context is zeroed only while Execute runs and is put back afterwards. The
			// restore is not in a finally block, so the value stays 0 if Execute throws.
			Dialog.HelpContext = 0;
			Dialog.Execute();
			Dialog.HelpContext = HelpContext;
		}

		public TXDBColumnsDialogEditor(Component AComponent, IDesigner ADesigner)
						: base(AComponent, ADesigner)
		{
		}

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBColumnsDialogEditor : TBaseComponentEditor.MetaTBaseComponentEditor
		{
			public static MetaTXDBColumnsDialogEditor Instance = new MetaTXDBColumnsDialogEditor();

			public MetaTXDBColumnsDialogEditor()
			{
				FInstanceTypeHandle = typeof(TXDBColumnsDialogEditor).TypeHandle;
			}
		}

		/// <summary>
		/// The count of three verbs must match GetVerb; index 1 is the "-" separator.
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
					Result = "Test Dialog";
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
			// Index 1, the separator, and any other index do nothing.
			switch(Index)
			{
				case(0):
					About();
					break;
				case(2):
					TestDialog();
					break;
			}
		}

		/// <summary>
		/// A double-click on the component runs the same test as the third verb.
		/// </summary>
		public override void
		Edit()
		{
			TestDialog();
		}

	}

}
