namespace XDBGrids
{
  using System;
  using System.Windows.Forms;
  using Borland.Delphi;
  using Borland.Delphi.System;
  using Borland.Delphi.Windows;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBGrids")]
  public partial class TXBookmarkList :
    System.IDisposable
  {
  }

  internal class TXBookmarkNotifyList : Borland.Vcl.TList
  {
  }
  
  internal class TXDBGridInplaceEdit : TXInplaceEditList
  {
  }
  
  internal class TXInplaceEditList : Borland.Vcl.TInplaceEdit
  {
  }
  
  internal class TXPopupListBox : Borland.Vcl.TCustomListBox
  {
  }
  
  internal class TXPopupCalendar : Borland.Vcl.TMonthCalendar
  {
  }
  
  internal class TXPopupCalculator : Borland.Vcl.TPanel
  {
  }
  
  internal class TXDisplay : Borland.Vcl.TShape
  {
  }
  
  internal class TXPopupDataList : Borland.Vcl.TPopupDataList
  {
  }
  
  internal class TXHintWindow : Borland.Vcl.THintWindow
  {
  }

  [TUnitNameAttribute("XDBGrids")]
  public class TXDBGrid : TXCustomDBGrid
  {
  }
}
