namespace XDBLists
{
  using System.Windows.Forms;
  using Borland.Delphi;
  using Borland.Delphi.System;
  using Borland.Delphi.Windows;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBLists")]
  public class TXDBColumnsForm : TForm
  {
  }
}
