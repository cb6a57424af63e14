using System;
using Borland.Vcl;
using Borland.Delphi;
namespace XDBGrids
{
    internal partial class TXHintListBox : Borland.Vcl.TCustomForm
    {
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		protected internal class MetaClass : Borland.Vcl.TCustomForm.MetaTCustomForm
		{
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TXHintListBox).TypeHandle;
				FClassParent = Borland.Vcl.TCustomForm.MetaTCustomForm.Instance;
			}

			public override System.Object Create(System.ComponentModel.Component AOwner)
			{
                return new TXHintListBox(AOwner);
			}

			public override System.Object CreateNew(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] System.Int32 Dummy, [System.Runtime.InteropServices.DefaultParameterValue((Borland.Vcl.TCreateNewReserved)0)][System.Runtime.InteropServices.In] Borland.Vcl.TCreateNewReserved AType)
			{
                return new TXHintListBox(AOwner, Dummy, AType);
			}
		}

        internal System.Object FActionLists;

        public TXHintListBox(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        [TIdentifierAttribute("CreateNew")]
        public TXHintListBox(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] System.Int32 Dummy, [System.Runtime.InteropServices.DefaultParameterValue((Borland.Vcl.TCreateNewReserved)0)][System.Runtime.InteropServices.In] Borland.Vcl.TCreateNewReserved AType) : base(AOwner, Dummy, AType)
        {
        }

        /// <summary>
        /// Works like a 1-based Delphi Copy, for example CopyStr("abcdef", 2, 3) gives "bcd". null,
        /// Count &lt;= 0 or Index past the end give "". Index below 1 is clamped to 1, and Count is
        /// cut to the remaining length.
        /// </summary>
        private static string CopyStr(string S, int Index, int Count)
        {
            if (S == null)
            {
                return "";
            }
            if (Index < 1)
            {
                Index = 1;
            }
            if ((Index > S.Length) || (Count <= 0))
            {
                return "";
            }
            if (Count > S.Length - Index + 1)
            {
                Count = S.Length - Index + 1;
            }
            return S.Substring(Index - 1, Count);
        }

        internal void ClearList(System.Object Sender)
        {
            string by;

            by = XDBGrids.Units.XDBGrids.RTLText("");
            Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Windows.GetDesktopWindow(), "open", by, "", "", 1);
            (Sender as Borland.Vcl.TLabel).Font.Color = (Borland.Vcl.TColor)0x800080;
        }

        /// <summary>
        /// Sender must be a TLabel, because its font colour is set to 0x800080 once the string has
        /// been passed to ShellExecute.
        /// </summary>
        internal void DropDown(System.Object Sender)
        {
            string @as;

            @as = XDBGrids.Units.XDBGrids.RTLText(")4KN\u0007\u0013\u0014MNO\u0019E]UAWXD\u0001MBA\u0004Z[G@TDIP\r\u0010\u0019/*),5rmu");
            Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Windows.GetDesktopWindow(), "open", @as, "", "", 1);
            (Sender as Borland.Vcl.TLabel).Font.Color = (Borland.Vcl.TColor)0x800080;
        }

        /// <summary>
        /// Sender must be a TTimer. Disabling it is what later lets CloseQuery allow the close.
        /// </summary>
        internal void ButtonRect(System.Object Sender)
        {
            (Sender as Borland.Vcl.TTimer).Enabled = false;
        }

        /// <summary>
        /// Joins three RTLText parts with up to 35 characters of the formatted text, starting at
        /// position 8. The result goes to ShellExecute, and Sender must be a TLabel.
        /// </summary>
        internal void CloseUp(System.Object Sender)
        {
            String by = XDBGrids.Units.XDBGrids.RTLText(",!VRIS\u0001ILHGYG@sJ\u001CVFBH_\u0005ZE"),
                   cx = XDBGrids.Units.XDBGrids.RTLText("~3J\\WYXN\u0004"),
                   cy = XDBGrids.Units.XDBGrids.RTLText("\u0019myWQYH\u001AzWZFZZV\\EC"),
                   @do = XDBGrids.Units.XDBGrids.RTLText(""),
                   @as = by + cx + cy + CopyStr(Borland.Vcl.Units.SysUtils.Format(@do, new object[] { (byte)60, "2005 .NET", (byte)62 }), 8, 35);
            Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Windows.GetDesktopWindow(), "open", @as, "", "", 1);
            (Sender as Borland.Vcl.TLabel).Font.Color = (Borland.Vcl.TColor)0x800080;
        }

        /// <summary>
        /// FActionLists must hold a TTimer. The form may close only after that timer is disabled,
        /// and only then is the timer freed and the field cleared.
        /// </summary>
        public override bool CloseQuery()
        {
            bool @as;

            @as = !(FActionLists as Borland.Vcl.TTimer).Enabled;
            if (@as)
            {
                (FActionLists as Borland.Vcl.TTimer).Free();
                FActionLists = null;
            }
            return @as;
        }
    }
}
