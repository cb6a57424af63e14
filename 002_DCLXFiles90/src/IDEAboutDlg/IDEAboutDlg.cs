/*
 * Defines the about box shown from the component editors' design-time menus. ShowAboutForm builds
 * the form, shows it modally and frees it. While the form is open, a clicked label hands its Hint
 * text to the Windows shell to open.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace IDEAboutDlg
{
	[TUnitName("IDEAboutDlg")]
	public class TXFCAboutForm : TForm
	{
		public TPanel AboutPanel;
		public TLabel ProductLabel;
		public TLabel WebLabel;
		public TLabel MailLabel;
		public TButton OKButton;

		/// <summary>
		/// ProductLabel must already be assigned when the base constructor returns, because it is
		/// written straight after; a null label would throw here.
		/// </summary>
		public TXFCAboutForm(System.ComponentModel.Component AOwner)
						: base(AOwner)
		{
			ProductLabel.Caption = IDEAboutDlg.Units.IDEAboutDlg.ProductName;
		}

		/// <summary>
		/// The clicked label's Hint is the target handed to the shell with the "open" verb and show
		/// command 1; Sender must be a TLabel or the cast throws.
		/// </summary>
		public void
		LinkClick(object Sender)
		{
			Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Windows.GetDesktopWindow(), "open", ((TLabel)Sender).Hint, "", "", 1);
		}
	}
}

namespace IDEAboutDlg.Units
{
	public sealed class IDEAboutDlg
	{
		public const string ProductName = "X-Files Components";

		/// <summary>
		/// Free runs in the finally block, so the form is released even when ShowModal throws.
		/// </summary>
		public static void
		ShowAboutForm()
		{
			TXFCAboutForm AboutForm = new TXFCAboutForm(Forms.Application);
			try
			{
				AboutForm.ShowModal();
			}
			finally
			{
				AboutForm.Free();
			}
		}

		/// <summary>
		/// Forces the class constructors of each listed unit to run before this unit is first used,
		/// so their setup has happened by then.
		/// </summary>
		static
		IDEAboutDlg()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ShellAPI).TypeHandle);
		}
	}
}
