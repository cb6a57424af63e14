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

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class __n14c7642ec669c462b74e43bb : TXDBColumnsDialog.__n482e46092100bd6196ceb36a
    {
      public static new __n14c7642ec669c462b74e43bb __nb235c1e93c71e7796b98d39c = new __n14c7642ec669c462b74e43bb();

      public __n14c7642ec669c462b74e43bb()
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
