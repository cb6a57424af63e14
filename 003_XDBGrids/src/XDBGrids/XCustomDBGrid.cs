namespace XDBGrids
{
  using System.Windows.Forms;
  using Borland.Delphi;
  using Borland.Delphi.System;
  using Borland.Delphi.Windows;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBGrids")]
  public class TXCustomDBGrid : Borland.Vcl.TCustomGrid
  {
  }
}
