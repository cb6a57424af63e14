/*
 * Specialises the columns dialog for choosing which columns are printed. It supplies its own
 * caption and group title and a default option set that marks printed and visible columns, shows
 * fixed columns and adds cancel and help buttons. Options is re-declared with its own
 * default-value attribute, and the nested metaclass creates this dialog type.
 */
namespace XDBLists
{
  using System.ComponentModel;
  using Borland.Delphi;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBLists")]
  public class TXDBPrintColumnsDialog : TXDBColumnsDialog
  {
    [DefaultValue((short)372)]
    [Browsable(true)]
    public new TXDBColumnsOptions Options
    {
      get
      {
        return base.Options;
      }
      set
      {
        base.Options = value;
      }
    }

    protected internal override string DefaultColumnsTitle()
    {
      // The ampersand marks the access key of the group caption.
      return " &Printed Columns ";
    }

    protected internal override string DefaultTitle()
    {
      return "Print Columns";
    }

    public TXDBPrintColumnsDialog(System.ComponentModel.Component AOwner) :
      base(AOwner)
    {
      FOptions = TXDBColumnsOptions.coCancelButton | 
	TXDBColumnsOptions.coHelpButton | 
	TXDBColumnsOptions.coMarkPrintedCols | 
	TXDBColumnsOptions.coMarkVisibleCols | 
	TXDBColumnsOptions.coShowFixedCols;
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MetaTXDBPrintColumnsDialog : TXDBColumnsDialog.MetaTXDBColumnsDialog
    {
      public static new MetaTXDBPrintColumnsDialog Instance = new MetaTXDBPrintColumnsDialog();

      public MetaTXDBPrintColumnsDialog()
      {
        FInstanceTypeHandle = typeof(TXDBPrintColumnsDialog).TypeHandle;
      }

      public override object Create(System.ComponentModel.Component AOwner)
      {
        return new TXDBPrintColumnsDialog(AOwner);
      }
    }
  }
}
