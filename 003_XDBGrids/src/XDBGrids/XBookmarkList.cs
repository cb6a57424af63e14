/*
 * Keeps the grid's multi-row selection as a sorted list of dataset bookmarks, and gives the
 * in-place editor its drop-down popups (pick list, calendar, calculator, lookup list) and a hint
 * window. TXBookmarkList binary-searches the bookmark strings through the dataset's
 * CompareBookmarks and caches the last lookup until the list changes. TXInplaceEditList owns the
 * popup state: DropDown asks the virtual CreateList for a control and places it on the desktop
 * window below the editor, and CloseUp hides it. TXDBGridInplaceEdit overrides both, building the
 * popup from the current column and writing an accepted value back through the grid's data link.
 * Each popup closes its owning editor on a left click or a selection.
 */
namespace XDBGrids
{
  using System;
  using Borland.Delphi;
  using Borland.Vcl;
  
  [TUnitNameAttribute("XDBGrids")]
  public partial class TXBookmarkList :
    System.IDisposable
  {
    /// <summary>
    /// Grid whose data link supplies the dataset; it is told of every selection change and
    /// repainted after Clear or a toggle.
    /// </summary>
    internal TXCustomDBGrid FGrid;
    /// <summary>
    /// Bookmark strings kept in the dataset's bookmark order, so Find can binary-search them;
    /// inserts always go at the index Find returned.
    /// </summary>
    internal TStringList FList;
    /// <summary>
    /// Last item passed to Find, together with the index (FCacheIndex) and found flag (FCacheFind)
    /// that search produced; FCacheIndex -1 marks the cache empty.
    /// </summary>
    internal string FCache;
    internal int FCacheIndex;
    internal bool FCacheFind;
    /// <summary>
    /// Set by LinkActive; while it is false, CurrentRow raises the closed-dataset error instead of
    /// reading a bookmark.
    /// </summary>
    internal bool FLinkActive;
    internal bool Disposed_;

    public TXBookmarkList(TXCustomDBGrid AGrid)
    {
      FGrid = AGrid;
      FList = new TStringList();
      // Every change to FList, including the inserts and deletes made by this class, goes through
      // StringsChanged and empties the Find cache.
      FList.OnChange = StringsChanged;
      FCacheIndex = -1;
    }

    /// <summary>
    /// Clear runs before the list is freed, so the grid still receives saClear and repaints;
    /// Disposed_ makes any further call do nothing.
    /// </summary>
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        Clear();
        FList.Free();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Change handler for FList: it resets the cache so that the next Find after an insert, delete
    /// or clear searches again instead of returning an index for the old list.
    /// </summary>
    internal void StringsChanged(object Sender)
    {
      FCache = "";
      FCacheIndex = -1;
    }

    internal TDataSet DataSet()
    {
      // Read fresh on each call, so compares, bookmark reads and deletes all act on whatever
      // dataset the grid is linked to at that moment.
      return FGrid.DataLink.DataSource.DataSet;
    }

    public int Count
    {
      get { return FList.Count; }
    }

    public string this[int Index]
    {
      get { return FList.get_Strings(Index); }
    }

    public void Clear()
    {
      // An empty list returns early, so clearing nothing sends no saClear notification and causes
      // no repaint.
      if (FList.Count == 0) return;
      FList.Clear();
      FGrid.SelectionChanged(TSelectAction.saClear);
      FGrid.Invalidate();
    }

    public int Compare(string Item1, string Item2)
    {
      // Negative, zero or positive according to the dataset's own bookmark order; Find's binary
      // search depends on FList having been built in this same order.
      return DataSet().CompareBookmarks(Item1, Item2);
    }

    public string CurrentRow()
    {
      // Raised through the grid's error helper after LinkActive(false), so no bookmark is ever
      // read from a closed dataset.
      if (!FLinkActive) XDBGrids.Units.XDBGrids.RaiseGridError(Borland.Vcl.Units.DBConsts.SDataSetClosed);
      return DataSet().Bookmark;
    }

    public bool CurrentRowSelected
    {
      get
      {
        // Find's index is thrown away here; only whether the current row's bookmark is in the list
        // matters.
        int Index = 0;
        return Find(CurrentRow(), ref Index);
      }
      set
      {
        int Index = 0;
        string Current = CurrentRow();
        // Returns without change when the row has no bookmark, or when Find's result already
        // equals the requested state (Find returns true exactly when the bookmark is present).
        if (string.IsNullOrEmpty(Current) || Find(Current, ref Index) == value) return;
        // Find leaves Index at the insertion point when the bookmark is absent, or at the match
        // when it is present, so Insert keeps the list sorted and Delete removes the right entry.
        // Example: list [b1, b3], current row b2: Find returns false with Index 1, and Insert
        // gives [b1, b2, b3].
        if (value) FList.Insert(Index, Current);
        else FList.Delete(Index);
        // The grid is notified of the kind of change before the current row is repainted.
        FGrid.SelectionChanged(value ? TSelectAction.saSelect : TSelectAction.saUnselect);
        FGrid.InvalidateRow(FGrid.Row);
      }
    }

    public void Delete()
    {
      TDataSet DataSet = this.DataSet();
      // Controls are disabled while the cursor jumps from bookmark to bookmark, and EnableControls
      // in finally runs even if a Delete throws.
      DataSet.DisableControls();
      try
      {
        // Walks from the last entry down, so FList.Delete(I) never shifts an index still to be
        // visited. Each record is deleted before its bookmark leaves the list, so after an
        // exception the bookmarks still listed are those whose rows were not deleted.
        for (int I = FList.Count - 1; I >= 0; I--)
        {
          DataSet.Bookmark = FList.get_Strings(I);
          DataSet.Delete();
          FList.Delete(I);
        }
      }
      finally
      {
        DataSet.EnableControls();
      }
      // saDelete is reported only after every selected row has been deleted without an exception.
      FGrid.SelectionChanged(TSelectAction.saDelete);
    }

    public bool Find(string Item, ref int Index)
    {
      // A repeated lookup of the same item returns the cached answer; because StringsChanged
      // clears the cache on any list change, the cached index still matches FList.
      if (Item == FCache && FCacheIndex >= 0)
      {
        Index = FCacheIndex;
        return FCacheFind;
      }
      bool Result = false;
      int L = 0;
      int H = FList.Count - 1;
      // Binary search: an entry below Item moves L past it; otherwise H drops below it. On a match
      // L is set to that index, which is now above H, so the loop ends at once; without a match L
      // ends at the insertion point. Example: entries [a, c, e], Item d: I=1 (c<d) gives L=2; I=2
      // (e>d) gives H=1; the loop stops with Index 2 and false.
      while (L <= H)
      {
        int I = (L + H) >> 1;
        int C = Compare(FList.get_Strings(I), Item);
        if (C < 0) L = I + 1;
        else
        {
          H = I - 1;
          if (C == 0)
          {
            Result = true;
            L = I;
          }
        }
      }
      Index = L;
      // Misses are cached too, so the getter and setter of CurrentRowSelected for the same row
      // share a single search.
      FCache = Item;
      FCacheIndex = Index;
      FCacheFind = Result;
      return Result;
    }

    public void LinkActive(bool Value)
    {
      // Deactivating clears the selection (with saClear and a repaint) before the flag drops;
      // reactivating starts from an empty list.
      if (!Value) Clear();
      FLinkActive = Value;
    }
  }

  internal class TXBookmarkNotifyList : Borland.Vcl.TList
  {
  }
  
  /// <summary>
  /// Grid editor whose popup comes from the selected column: FDataEditor chooses calendar,
  /// calculator, lookup list or pick list, and CloseUp writes an accepted value into the cell's
  /// field.
  /// </summary>
  internal class TXDBGridInplaceEdit : TXInplaceEditList
  {
    internal TXDataEditor FDataEditor;
    /// <summary>
    /// Column the editor was last updated for; -1 means none yet, so the first UpdateContents
    /// always closes any list and records the column.
    /// </summary>
    internal int FLastCol = -1;

    public TXDBGridInplaceEdit(TXCustomDBGrid AGrid) : base(AGrid)
    {
    }

    internal TXCustomDBGrid DBGrid
    {
      get { return (TXCustomDBGrid)Grid; }
    }

    public TXDataEditor DataEditor
    {
      get { return FDataEditor; }
      set { FDataEditor = value; }
    }

    public void UpdateFlatSB()
    {
      // Applies the grid's flat scroll-bar settings to the open popup; with no popup open it does
      // nothing.
      if (ActiveList != null) DBGrid.ScrollProp.ChangeFlatSB(ActiveList);
    }

    protected internal override void UpdateContents()
    {
      // Moving to another column closes any open popup without accepting it before the base class
      // reloads the text, so a list built for one column is never applied to another.
      if (FLastCol != Grid.Col)
      {
        CloseUp(false);
        FLastCol = Grid.Col;
      }
      base.UpdateContents();
    }

    protected internal override void DoEditButtonClick()
    {
      // The ellipsis action, whether from Ctrl+Enter or a click on the button, is handed to the
      // grid.
      DBGrid.EditButtonClick();
    }

    /// <summary>
    ///  The popup of the column's data editor, filled from the column and the field
    ///  </summary>
    protected internal override TWinControl CreateList()
    {
      // SelectedIndex is the data-column index of Grid.Col, so this is the column the editor is
      // over.
      TXColumn Column = DBGrid.Columns[DBGrid.SelectedIndex];
      TField Field = Column.Field;
      switch (FDataEditor)
      {
        case TXDataEditor.deCalendar:
          TXPopupCalendar Calendar = new TXPopupCalendar(this);
          // A null or empty field leaves the calendar on its own starting date; the three list
          // options turn the calendar's today marker, today circle and week numbers on or off.
          if (Field != null && !Field.IsNull) Calendar.Date = Field.AsDateTime;
          Calendar.ShowToday = (Column.ListOptions & TXListOptions.loShowToday) != 0;
          Calendar.ShowTodayCircle = (Column.ListOptions & TXListOptions.loShowTodayCircle) != 0;
          Calendar.WeekNumbers = (Column.ListOptions & TXListOptions.loShowWeekNumbers) != 0;
          return Calendar;
        case TXDataEditor.deCalculator:
          TXPopupCalculator Calculator = new TXPopupCalculator(this);
          // The calculator starts from the editor's text, which Press parses as the current value
          // on its first key.
          Calculator.Display.Text = Text;
          return Calculator;
        case TXDataEditor.deDataList:
          TXPopupDataList DataList = new TXPopupDataList(this);
          // A lookup field drives the list from its own lookup dataset, key and result fields, and
          // preselects the value held in the dataset's key field; any other field uses the
          // column's Lookup* settings and preselects the field's own value.
          if (Field != null && Field.FieldKind == TFieldKind.fkLookup)
          {
            DataList.ListDataSet = Field.LookupDataSet;
            DataList.KeyField = Field.LookupKeyFields;
            DataList.ListField = Field.LookupResultField;
            DataList.LoadList();
            DataList.KeyValue = Field.DataSet.FieldByName(Field.KeyFields).Value;
          }
          else
          {
            DataList.ListDataSet = Column.LookupDataSet;
            DataList.KeyField = Column.LookupKeyField;
            DataList.ListField = Column.LookupListFields;
            DataList.LoadList();
            if (Field != null) DataList.KeyValue = Field.Value;
          }
          return DataList;
        default:
          TXPopupListBox PickList = new TXPopupListBox(this);
          // With poSelectPickText and a non-empty PickText the popup shows the display texts;
          // otherwise it shows PickList. Example: PickList [1, 2] and PickText [Yes, No] show Yes
          // and No, and CloseUp can map the chosen index back to 1 or 2.
          TStrings Items = (Column.PickOptions & TXPickOptions.poSelectPickText) != 0 && Column.PickText != null && Column.PickText.Count > 0 ? Column.PickText : Column.PickList;
          // No items means no popup: DropDown receives null and opens nothing.
          if (Items == null || Items.Count == 0) return null;
          PickList.Items.Assign(Items);
          // Preselects the entry equal to the editor text, or -1 when none matches.
          PickList.ItemIndex = PickList.Items.IndexOf(Text);
          return PickList;
      }
    }

    /// <summary>
    ///  Closes the popup; accepted, its value goes to the cell's field
    ///  </summary>
    public override void CloseUp(bool Accept)
    {
      // The list is captured before base.CloseUp clears ActiveList, so its value can still be read
      // and the control freed at the end.
      TWinControl List = ActiveList;
      if (!ListVisible) return;
      // The base is always told not to accept, because accepting is handled here, after the popup
      // is hidden.
      base.CloseUp(false);
      // While the grid's data link is inactive nothing is written, but the popup is still freed
      // below.
      if (Accept && DBGrid.DataLink.Active)
      {
        TXColumn Column = DBGrid.Columns[DBGrid.SelectedIndex];
        string Value = null;
        if (List is TXPopupCalendar) Value = Borland.Vcl.Units.SysUtils.DateToStr((List as TXPopupCalendar).Date);
        else if (List is TXPopupCalculator) Value = (List as TXPopupCalculator).Display.Text;
        else if (List is TXPopupDataList)
        {
          object Key = (List as TXPopupDataList).KeyValue;
          TField Field = Column.Field;
          // A lookup list writes its key directly, only once the data link has entered edit mode.
          // For a lookup field the key goes to the dataset's key field, allowed unless the grid or
          // column is read-only. For any other field it goes to the field itself, allowed when the
          // grid reports that editing is possible. Value stays null, so the text path below is
          // skipped.
          if (Key != null && Field != null && (Field.FieldKind == TFieldKind.fkLookup ? !DBGrid.ReadOnly && !Column.ReadOnly : DBGrid.CanEditModify()) && DBGrid.DataLink.Edit())
          {
            if (Field.FieldKind == TFieldKind.fkLookup) Field.DataSet.FieldByName(Field.KeyFields).Value = Key;
            else Field.Value = Key;
          }
        }
        else if ((List as TXPopupListBox).ItemIndex >= 0)
        {
          Value = (List as TXPopupListBox).Items.get_Strings((List as TXPopupListBox).ItemIndex);
          // When display texts are used and poAcceptPickList is set, the chosen index is mapped to
          // the PickList entry at the same position, if PickList has one; otherwise the shown text
          // is written. Example: index 1 of [Yes, No] with PickList [1, 2] writes 2.
          if ((Column.PickOptions & TXPickOptions.poSelectPickText) != 0 && Column.PickText != null && Column.PickList != null && (List as TXPopupListBox).ItemIndex < Column.PickList.Count && (Column.PickOptions & TXPickOptions.poAcceptPickList) != 0)
            Value = Column.PickList.get_Strings((List as TXPopupListBox).ItemIndex);
        }
        // The text path sets the editor's text and the grid's edit text for the current cell,
        // marks the link modified, and then has the grid write its edit text into the selected
        // field.
        if (Value != null && DBGrid.CanEditModify())
        {
          Text = Value;
          DBGrid.SetEditText(Grid.Col, Grid.Row, Value);
          DBGrid.DataLink.Modified();
          DBGrid.UpdateData();
        }
        // The whole text is selected after every accepted close, even when nothing was written.
        SelectAll();
      }
      List.Free();
    }
  }
  
  /// <summary>
  /// Editor base that draws a button at its right edge and manages a single popup control;
  /// subclasses supply the popup through CreateList and handle the ellipsis through
  /// DoEditButtonClick.
  /// </summary>
  internal class TXInplaceEditList : Borland.Vcl.TInplaceEdit
  {
    /// <summary>
    /// Refreshed from the grid on every UpdateContents; it decides whether a button is drawn and
    /// which keys and clicks open a popup.
    /// </summary>
    internal TXEditStyle FEditStyle;
    /// <summary>
    /// FActiveList is the popup CreateList returned; FListVisible is true only between a DropDown
    /// that got a popup and the next CloseUp.
    /// </summary>
    internal TWinControl FActiveList;
    internal bool FListVisible;
    internal TControlCanvas FCanvas;

    public TXInplaceEditList(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      // Canvas bound to this control, used only by PaintWindow to draw the button over the base
      // painting.
      FCanvas = new TControlCanvas();
      FCanvas.Control = this;
    }

    public TXEditStyle EditStyle
    {
      get { return FEditStyle; }
    }

    public int ButtonWidth
    {
      // The button is as wide as a system vertical scroll bar, so MouseDown and PaintWindow use
      // the same hit area.
      get { return Borland.Vcl.Units.Windows.GetSystemMetrics(Borland.Vcl.Units.Windows.SM_CXVSCROLL); }
    }

    public TWinControl ActiveList
    {
      get { return FActiveList; }
    }

    public bool ListVisible
    {
      get { return FListVisible; }
    }

    protected internal override void UpdateContents()
    {
      base.UpdateContents();
      // The style is asked from the grid for the current cell after the base reload, so it always
      // follows the cell being edited.
      FEditStyle = ((TXCustomDBGrid)Grid).GetEditStyle(Grid.Col, Grid.Row);
    }

    protected internal virtual void DoEditButtonClick()
    {
    }

    protected internal virtual TWinControl CreateList()
    {
      return null;
    }

    /// <summary>
    ///  Shows the popup below the edit, or at the screen point X, Y
    ///  </summary>
    public virtual void DropDown(int X, int Y)
    {
      // Opening while already open does nothing; a null from CreateList means there is nothing to
      // show, and the flag stays false.
      if (FListVisible) return;
      FActiveList = CreateList();
      if (FActiveList == null) return;
      // Parented to the desktop window, so the popup can reach past the grid's client area; the
      // popup classes allow having no VCL parent for this.
      FActiveList.ParentWindow = Borland.Vcl.Units.Windows.GetDesktopWindow();
      // X equal to int.MinValue (the parameterless overload) places the popup at the editor's
      // bottom-left corner, converted to screen coordinates; otherwise X and Y are used as given.
      TPoint P = X == int.MinValue ? Parent.ClientToScreen(Borland.Vcl.Units.Types.Point(Left, Top + Height)) : Borland.Vcl.Units.Types.Point(X, Y);
      // The popup is made at least as wide as the editor and keeps its own height.
      FActiveList.SetBounds(P.X, P.Y, Math.Max(FActiveList.Width, Width), FActiveList.Height);
      FActiveList.Visible = true;
      FListVisible = true;
      ((TXCustomDBGrid)Grid).ScrollProp.ChangeFlatSB(FActiveList);
    }

    public void DropDown()
    {
      DropDown(int.MinValue, int.MinValue);
    }

    public virtual void CloseUp(bool Accept)
    {
      // Hides and forgets the popup without freeing it; TXDBGridInplaceEdit.CloseUp reads the
      // value from it first and frees it afterwards.
      if (!FListVisible) return;
      FListVisible = false;
      FActiveList.Visible = false;
      FActiveList = null;
    }

    protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
    {
      // Ctrl+Enter (key 13) on an ellipsis cell runs the button action. Setting Key to 0 in each
      // handled branch keeps the base editor from also processing the key.
      if (FEditStyle == TXEditStyle.esEllipsis && Key == 13 && (Shift & TShiftState.ssCtrl) != 0)
      {
        DoEditButtonClick();
        Key = 0;
      }
      else if (FEditStyle != TXEditStyle.esSimple && (Key == 115 || (Key == Borland.Vcl.Units.Windows.VK_DOWN && (Shift & TShiftState.ssAlt) != 0)))
      {
        // Key 115 or Alt+Down toggles the popup on any style with a button; closing it this way
        // accepts the value.
        if (FListVisible) CloseUp(true);
        else DropDown();
        Key = 0;
      }
      else if (FListVisible && (Key == 13 || Key == 27))
      {
        // Enter in the calculator first completes the pending operation, so the accepted text
        // holds the result; Enter then accepts, while Esc (27) closes without accepting.
        if (Key == 13 && FActiveList is TXPopupCalculator) (FActiveList as TXPopupCalculator).Press(Key);
        CloseUp(Key == 13);
        Key = 0;
      }
      else if (FListVisible && FActiveList is TCustomListBox && (Key == Borland.Vcl.Units.Windows.VK_UP || Key == Borland.Vcl.Units.Windows.VK_DOWN))
      {
        TCustomListBox List = (TCustomListBox)FActiveList;
        // Up and Down move the list selection, clamped to 0..Count-1. Example: with 5 items, Down
        // from index 4 gives Min(4, 5) = 4, and Up from -1 gives Max(0, -2) = 0.
        List.ItemIndex = Math.Max(0, Math.Min(List.Items.Count - 1, List.ItemIndex + (Key == Borland.Vcl.Units.Windows.VK_DOWN ? 1 : -1)));
        Key = 0;
      }
      else if (FListVisible && FActiveList is TXPopupCalculator)
      {
        // Every other key is swallowed while the calculator is open; its characters reach the
        // calculator through KeyPress instead.
        Key = 0;
      }
      if (Key != 0) base.KeyDown(ref Key, Shift);
    }

    protected internal override void KeyPress(ref char Key)
    {
      // Characters typed while the calculator is open go to the calculator and never into the edit
      // text.
      if (FListVisible && FActiveList is TXPopupCalculator)
      {
        (FActiveList as TXPopupCalculator).Press(Key);
        Key = '\0';
      }
      if (Key != '\0') base.KeyPress(ref Key);
    }

    /// <summary>
    ///  A left click on the button: an ellipsis runs the edit button click, a list drops down or closes
    ///  </summary>
    protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
    {
      // The hit area is the rightmost ButtonWidth pixels of the edit; the base handler still runs
      // afterwards for every click.
      if (Button == TMouseButton.mbLeft && FEditStyle != TXEditStyle.esSimple && X >= Width - ButtonWidth)
      {
        if (FEditStyle == TXEditStyle.esEllipsis) DoEditButtonClick();
        else if (FListVisible) CloseUp(false);
        else DropDown();
      }
      base.MouseDown(Button, Shift, X, Y);
    }

    /// <summary>
    ///  The button at the edit's right edge: a drop-down arrow, or the ellipsis' three dots
    ///  </summary>
    protected internal override void PaintWindow()
    {
      base.PaintWindow();
      if (FEditStyle == TXEditStyle.esSimple) return;
      // Drawn after the base painting into a ButtonWidth-wide strip at the right, with X and Y at
      // the strip's centre.
      TRect R = Borland.Vcl.Units.Types.Rect(Width - ButtonWidth, 0, Width, Height);
      int X = (R.Left + R.Right) / 2;
      int Y = (R.Top + R.Bottom) / 2;
      FCanvas.Brush.Color = TColor.clBtnFace;
      FCanvas.FillRect(R);
      Borland.Vcl.Units.Windows.DrawEdge(FCanvas.Handle, ref R, Borland.Vcl.Units.Windows.EDGE_RAISED, Borland.Vcl.Units.Windows.BF_RECT);
      FCanvas.Brush.Color = TColor.clBtnText;
      // Ellipsis style gets three 2x2 dots four pixels apart, centred on the button; any other
      // style with a button gets a small downward triangle.
      if (FEditStyle == TXEditStyle.esEllipsis)
        for (int I = -1; I <= 1; I++) FCanvas.FillRect(Borland.Vcl.Units.Types.Rect(X + I * 4 - 1, Y - 1, X + I * 4 + 1, Y + 1));
      else FCanvas.Polygon(new TPoint[] { Borland.Vcl.Units.Types.Point(X - 3, Y - 1), Borland.Vcl.Units.Types.Point(X + 3, Y - 1), Borland.Vcl.Units.Types.Point(X, Y + 2) });
    }
  }
  
  internal class TXPopupListBox : Borland.Vcl.TCustomListBox
  {
    public TXPopupListBox(System.ComponentModel.Component AOwner) : base(AOwner)
    {
    }

    /// <summary>
    /// Lets the box exist with only the desktop window as parent, which DropDown gives it.
    /// </summary>
    protected internal override bool AllowsNoParent()
    {
      return true;
    }

    protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
    {
      base.MouseUp(Button, Shift, X, Y);
      // A left release closes the owning editor, accepting only when the pointer is over an item;
      // ItemAtPos with true returns -1 anywhere else.
      if (Button == TMouseButton.mbLeft) (Owner as TXInplaceEditList)?.CloseUp(ItemAtPos(Borland.Vcl.Units.Types.Point(X, Y), true) >= 0);
    }
  }
  
  internal class TXPopupCalendar : Borland.Vcl.TMonthCalendar
  {
    public TXPopupCalendar(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      // The calendar asks the grid for the bold days of each month it displays.
      OnGetMonthInfo = GetMonthInfo;
    }

    protected internal override bool AllowsNoParent()
    {
      return true;
    }

    /// <summary>
    ///  The grid's OnCalcBoldDays tells the bold days of the month shown
    ///  </summary>
    internal void GetMonthInfo(object Sender, uint Month, ref uint MonthBoldInfo)
    {
      TXCustomDBGrid Grid = (Owner as TXDBGridInplaceEdit)?.DBGrid;
      // Without an owning grid editor or an OnCalcBoldDays handler, the month keeps the bold mask
      // it was given.
      if (Grid == null || Grid.FOnCalcBoldDays == null) return;
      // the month shown nearest the selected date: December's neighbour January is next year's
      int Shift = (int)Month - Date.ToDateTime().Month;
      // A Shift of more than six months either way is taken as a year wrap. Example: selected date
      // in month 12 of year Y, Month 1 gives Shift -11, so year Y+1; Month 11 gives Shift -1, so
      // year Y.
      DateTime First = new DateTime(Date.ToDateTime().Year + (Shift > 6 ? -1 : Shift < -6 ? 1 : 0), (int)Month, 1);
      // The handler is asked about each day of that month, and bit Day-1 is ORed into the mask for
      // a bold day. Example: days 1 and 3 bold set bits 0 and 2, adding 5 to the mask.
      for (int Day = 1; Day <= DateTime.DaysInMonth(First.Year, First.Month); Day++)
      {
        bool BoldDay = false;
        Grid.FOnCalcBoldDays(Grid, TDateTime.FromDateTime(First.AddDays(Day - 1)), ref BoldDay);
        if (BoldDay) MonthBoldInfo = MonthBoldInfo | (1u << (Day - 1));
      }
    }

    protected internal override void Click()
    {
      // Any click on the calendar closes the owner and accepts the selected date.
      base.Click();
      (Owner as TXInplaceEditList)?.CloseUp(true);
    }
  }
  
  internal class TXPopupCalculator : Borland.Vcl.TPanel
  {
    /// <summary>
    /// Display panel at the top; its Text is both what the user sees and the number that Press
    /// parses on each key.
    /// </summary>
    internal TXDisplay FDisplay;
    /// <summary>
    /// Left operand and pending operator; FOperator '\0' means no operation is pending.
    /// </summary>
    internal double FOperand;
    internal char FOperator;
    /// <summary>
    /// True after an operator or Esc, so the next digit replaces the display instead of being
    /// appended.
    /// </summary>
    internal bool FNewNumber = true;

    public TXPopupCalculator(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      FDisplay = new TXDisplay(this);
      FDisplay.Parent = this;
      FDisplay.Align = TAlign.alTop;
    }

    protected internal override bool AllowsNoParent()
    {
      return true;
    }

    public TXDisplay Display
    {
      get { return FDisplay; }
    }

    /// <summary>
    ///  A key of the calculator: digits, the decimal separator, + - * /, = or Enter, Backspace, Esc
    ///  </summary>
    public void Press(ushort Key)
    {
      char C = (char)Key;
      string Separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
      double Value = 0;
      // The display is parsed on every key; text that does not parse leaves Value at 0.
      double.TryParse(FDisplay.Text, out Value);
      // Digits and the current culture's decimal separator append to the display, or start a new
      // number after an operator.
      if (C >= '0' && C <= '9' || C.ToString() == Separator)
      {
        FDisplay.Text = (FNewNumber ? "" : FDisplay.Text) + C;
        FNewNumber = false;
      }
      else if (Key == Borland.Vcl.Units.Windows.VK_BACK && FDisplay.Text.Length > 0)
      {
        // Backspace drops the last character; an emptied display parses as 0 on the next key.
        FDisplay.Text = FDisplay.Text.Substring(0, FDisplay.Text.Length - 1);
      }
      else if (Key == 27)
      {
        // Esc resets the display and drops the pending operator; FOperand keeps its old value
        // until the next operator key overwrites it.
        FDisplay.Text = "0";
        FOperator = '\0';
        FNewNumber = true;
      }
      else if (C == '+' || C == '-' || C == '*' || C == '/' || C == '=' || Key == 13)
      {
        // Applies the pending operator to FOperand and the shown value, then shows the result and
        // makes it the new left operand. Example: 6, '*', 7, '=' shows 42 with no operator
        // pending. Dividing by zero leaves FOperand as the result.
        switch (FOperator)
        {
          case '+': Value = FOperand + Value; break;
          case '-': Value = FOperand - Value; break;
          case '*': Value = FOperand * Value; break;
          case '/': Value = Value == 0 ? FOperand : FOperand / Value; break;
        }
        FDisplay.Text = Value.ToString(System.Globalization.CultureInfo.CurrentCulture);
        FOperand = Value;
        // '=' or Enter ends the chain; any other operator waits for the next number.
        FOperator = C == '=' || Key == 13 ? '\0' : C;
        FNewNumber = true;
      }
    }

    protected internal override void KeyPress(ref char Key)
    {
      base.KeyPress(ref Key);
      // Characters the base handler leaves unconsumed are passed to Press.
      if (Key != '\0') Press(Key);
    }
  }
  
  internal class TXDisplay : Borland.Vcl.TShape
  {
    public TXDisplay(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      Height = 21;
      Caption = "0";
    }

    protected internal override void Paint()
    {
      base.Paint();
      // The caption is drawn right-aligned with a 4-pixel margin, 4 pixels from the top, clipped
      // to the client rectangle.
      Canvas.TextRect(ClientRect, Width - Canvas.TextWidth(Caption) - 4, 4, Caption);
    }
  }
  
  internal class TXPopupDataList : Borland.Vcl.TPopupDataList
  {
    public TXPopupDataList(System.ComponentModel.Component AOwner) : base(AOwner)
    {
    }

    protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
    {
      base.MouseUp(Button, Shift, X, Y);
      // Same rule as the pick list: a left release over an item accepts, anywhere else closes
      // without accepting.
      if (Button == TMouseButton.mbLeft) (Owner as TXInplaceEditList)?.CloseUp(ItemAtPos(Borland.Vcl.Units.Types.Point(X, Y), true) >= 0);
    }
  }
  
  internal class TXHintWindow : Borland.Vcl.THintWindow
  {
    /// <summary>
    /// Hint data from the last CalcHintRect or ActivateHintData call; Paint reads its font,
    /// alignment, right-to-left and fixed-width settings.
    /// </summary>
    internal TXHintData FHintData;

    public TXHintWindow(System.ComponentModel.Component AOwner) : base(AOwner)
    {
    }

    public TRect CalcHintRect(int MaxWidth, string AHint, TXHintData AData)
    {
      FHintData = AData;
      // The hint's own font is applied before measuring, so the size matches what Paint draws.
      if (AData.Font != null) Canvas.Font = AData.Font;
      TRect Result = base.CalcHintRect(MaxWidth, AHint, null);
      // With FixedWidth and a positive MaxWidth the rectangle is forced to MaxWidth plus 6 pixels,
      // whatever the text length. Example: MaxWidth 200 gives width 206.
      if (AData.FixedWidth && MaxWidth > 0) Result.Right = Result.Left + MaxWidth + 6;
      return Result;
    }

    public override TRect CalcHintRect(int MaxWidth, string AHint, object AData)
    {
      // Only TXHintData payloads take the custom path; anything else is measured by the base
      // window.
      if (AData is TXHintData) return CalcHintRect(MaxWidth, AHint, (TXHintData)AData);
      return base.CalcHintRect(MaxWidth, AHint, AData);
    }

    public override void ActivateHintData(TRect Rect, string AHint, object AData)
    {
      if (AData is TXHintData) FHintData = (TXHintData)AData;
      // A payload that is not TXHintData leaves FHintData as it was, so the hint is painted with
      // the previous data.
      ActivateHint(Rect, AHint);
    }

    protected internal override void Paint()
    {
      TRect R = ClientRect;
      if (FHintData.Font != null) Canvas.Font = FHintData.Font;
      // Painting goes through the unit's WriteText, using the stored data's alignment,
      // right-to-left and fixed-width settings, top-justified.
      XDBGrids.Units.XDBGrids.WriteText(Canvas, R, 2, 1, Caption, FHintData.Alignment, FHintData.RightToLeft, false, FHintData.FixedWidth, TVAlignment.tvTopJustify);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Meta : THintWindow.THintWindowClass
    {
      public static Meta Instance = new Meta();

      public Meta()
      {
        FInstanceTypeHandle = typeof(TXHintWindow).TypeHandle;
      }
    }
  }
}
