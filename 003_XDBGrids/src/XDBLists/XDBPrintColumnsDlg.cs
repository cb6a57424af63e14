namespace XDBLists
{
  using System.ComponentModel;
  using System.Windows.Forms;
  using Borland.Delphi;
  using Borland.Delphi.System;
  using Borland.Delphi.Windows;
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
        TXDBColumnsOptions result = base.Options;
        return result;
      }
      set
      {
        base.Options = value;
      }
    }

    protected internal override string DefaultColumnsTitle()
    {
      string result = " &Printed Columns ";
      return result;
    }

    protected internal override string DefaultTitle()
    {
      string result = "Print Columns";
      return result;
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
  }
}
