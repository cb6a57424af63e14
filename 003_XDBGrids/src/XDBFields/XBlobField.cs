namespace XDBFields
{
  using System.Windows.Forms;
  using Borland.Delphi;
  using Borland.Delphi.System;
  using Borland.Delphi.Windows;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBFields")]
  public class TXBlobField : Borland.Vcl.TBlobField
  {
  }
}
