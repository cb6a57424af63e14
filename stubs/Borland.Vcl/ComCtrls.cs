// Stand-in for VCL.NET's ComCtrls, ToolWin and ActnPopup controls: TListView (items kept in memory, laid out in rows), TToolBar/TToolButton, TMonthCalendar, TPopupActionBar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    /// <summary>
    /// The list view keeps its items and columns in memory and works out geometry from font sizes.
    /// Layout, hit-testing, selection and column auto-widths are computed here in rows, rather than
    /// asked of a Windows list-view control as in VCL.NET, so positions follow this row model in
    /// every ViewStyle.
    /// </summary>
    public enum TViewStyle { vsIcon, vsSmallIcon, vsList, vsReport }
    public enum TSearchDirection { sdLeft, sdRight, sdAbove, sdBelow, sdAll }
    [Flags] public enum TItemStates { isNone = 0, isCut = 1, isDropHilited = 2, isFocused = 4, isSelected = 8, isActivating = 16 }
    public enum TDisplayCode { drBounds, drIcon, drLabel, drSelectBounds }
    /// <summary>TWidth: a column width in pixels, or ColumnTextWidth (fits the texts) / ColumnHeaderWidth (fits texts and caption).</summary>
    public enum TWidth { ColumnHeaderWidth = -2, ColumnTextWidth = -1 }
    public delegate void TLVSelectItemEvent(object Sender, TListItem Item, bool Selected);
    public delegate void TLVDeletedEvent(object Sender, TListItem Item);

    /// <summary>TListColumn: a column of a report-style list view.</summary>
    public class TListColumn : TCollectionItem
    {
        TWidth FWidth = (TWidth)50;
        public TListColumn(TCollection Collection) : base(Collection) { }
        public string Caption { get; set; } = string.Empty;
        public TAlignment Alignment { get; set; }
        public bool AutoSize { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        /// <summary>The width as set: a number of pixels, or ColumnTextWidth/ColumnHeaderWidth.</summary>
        public TWidth WidthType => FWidth;
        /// <summary>The width in pixels; the auto widths are measured on the list's texts.</summary>
        public TWidth Width
        {
            get
            {
                // The auto widths are estimated from character counts: the longest text's length
                // times Font.CharWidth, plus 12 pixels. For example, a 5-character longest caption
                // with a CharWidth of 7 gives 35 + 12 = 47. The VCL sends
                // ColumnTextWidth/ColumnHeaderWidth to the control, lets Windows size the column
                // and reads the width back.
                if ((int)FWidth >= 0) return FWidth;
                var lv = ((TListColumns)Collection)?.Owner;
                if (lv == null) return 0;
                int w = 0;
                foreach (var it in lv.Items.FList) w = Math.Max(w, lv.TextWidth(Index == 0 ? it.Caption : Index - 1 < it.SubItems.Count ? it.SubItems.get_Strings(Index - 1) : string.Empty));
                if (FWidth == TWidth.ColumnHeaderWidth) w = Math.Max(w, lv.TextWidth(Caption));
                return (TWidth)(w + 12);
            }
            set { FWidth = value; Changed(false); }
        }
        protected internal override string GetDisplayName() { return string.IsNullOrEmpty(Caption) ? base.GetDisplayName() : Caption; }
    }

    /// <summary>TListColumns: the columns of a list view.</summary>
    public class TListColumns : TCollection
    {
        public TListColumns(TListView AOwner) : base(new TCollectionItemClass { FInstanceTypeHandle = typeof(TListColumn).TypeHandle }) { Owner = AOwner; }
        public TListView Owner { get; }
        public new TListColumn get_Items(int Index) { return (TListColumn)base.get_Items(Index); }
        public new TListColumn Add() { return (TListColumn)base.Add(); }
        protected override MarshalByRefObject GetOwner() { return Owner; }
    }

    /// <summary>TListItem: an item of a list view: caption, sub-items, data, image and its selected/focused state.</summary>
    public class TListItem : TPersistentObject
    {
        internal bool FSelected, FFocused;
        public TListItem(TListItems AOwner) { Owner = AOwner; }
        public TListItems Owner { get; }
        public TListView ListView => Owner.Owner;
        public int Index => Owner.IndexOf(this);
        public string Caption { get; set; } = string.Empty;
        public object Data { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int StateIndex { get; set; } = -1;
        public bool Checked { get; set; }
        public bool Cut { get; set; }
        public bool DropTarget { get; set; }
        public TStrings SubItems { get; } = new TStringList();
        /// <summary>Selecting an item in a single-select list unselects the others; each change is reported to OnSelectItem.</summary>
        public bool Selected
        {
            get { return FSelected; }
            set
            {
                if (FSelected == value) return;
                if (value && !ListView.MultiSelect) foreach (var i in Owner.FList.ToArray()) if (i != this) i.Selected = false;
                FSelected = value;
                ListView.SelectItem(this, value);
            }
        }
        public bool Focused { get { return FFocused; } set { if (value) foreach (var i in Owner.FList) i.FFocused = false; FFocused = value; } }
        public void Delete() { Owner.Delete(Index); }
        /// <summary>
        /// Empty in this stub, so nothing scrolls. The VCL asks the list-view control to scroll the
        /// item into view.
        /// </summary>
        public void MakeVisible(bool PartialOK) { }
        /// <summary>The item's rectangle in the list's client area: the items are rows under the column headers.</summary>
        public TRect DisplayRect(TDisplayCode Code)
        {
            // In this stub the rectangle is always a full-width row counted from the header,
            // whatever the ViewStyle, and drSelectBounds gives the same as drBounds. The VCL gets
            // the rectangle from the control, so icon and list layouts place items differently
            // there. For example, with a header height of 20 and an ItemHeight of 17, item 2 spans
            // 54..71.
            var lv = ListView; int top = lv.HeaderHeight + Index * lv.ItemHeight, icon = lv.SmallImages?.Width ?? 0;
            var r = new TRect(0, top, lv.ClientWidth, top + lv.ItemHeight);
            if (Code == TDisplayCode.drIcon) r.Right = icon; else if (Code == TDisplayCode.drLabel) r.Left = icon;
            return r;
        }
    }

    /// <summary>TListItems: the items of a list view.</summary>
    public class TListItems : TPersistentObject
    {
        internal readonly List<TListItem> FList = new List<TListItem>();
        int FUpdateCount;
        public TListItems(TListView AOwner) { Owner = AOwner; }
        public TListView Owner { get; }
        public int Count => FList.Count;
        public TListItem this[int Index] { get { Check(Index); return FList[Index]; } }
        void Check(int Index) { if (Index < 0 || Index >= FList.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index)); }
        public TListItem Add() { return Insert(FList.Count); }
        public TListItem Insert(int Index)
        {
            if (Index < 0 || Index > FList.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
            var r = new TListItem(this); FList.Insert(Index, r); return r;
        }
        public void Delete(int Index) { Check(Index); var i = FList[Index]; Owner.OnDeletion?.Invoke(Owner, i); FList.RemoveAt(Index); }
        public void Clear() { while (FList.Count > 0) Delete(FList.Count - 1); }
        public int IndexOf(TListItem Value) { return FList.IndexOf(Value); }
        public void BeginUpdate() { FUpdateCount++; }
        public void EndUpdate() { if (FUpdateCount > 0 && --FUpdateCount == 0) Owner.Invalidate(); }
        public int UpdateCount => FUpdateCount;
        public System.Collections.IEnumerator GetEnumerator() { return FList.GetEnumerator(); }
    }

    /// <summary>TListView: a list of items, laid out in rows (under the column headers in report style), with selection, focus and hit-testing.</summary>
    public class TListView : TWinControl
    {
        public TListView(Component AOwner) : base(AOwner) { Width = 250; Height = 150; TabStop = true; Color = TColor.clWindow; Items = new TListItems(this); Columns = new TListColumns(this); }
        public TListItems Items { get; }
        public TListColumns Columns { get; }
        public TViewStyle ViewStyle { get; set; }
        public bool MultiSelect { get; set; }
        public bool ReadOnly { get; set; }
        public bool RowSelect { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ColumnClick { get; set; } = true;
        public bool GridLines { get; set; }
        public bool Checkboxes { get; set; }
        public TBorderStyle BorderStyle { get; set; } = TBorderStyle.bsSingle;
        public TImageList SmallImages { get; set; }
        public TImageList LargeImages { get; set; }
        public TImageList StateImages { get; set; }
        public TLVSelectItemEvent OnSelectItem { get; set; }
        public TLVDeletedEvent OnDeletion { get; set; }

        /// <summary>
        /// A fixed-pitch estimate, so proportional fonts measure differently than on a real canvas.
        /// </summary>
        internal int TextWidth(string S) { return (S?.Length ?? 0) * Font.CharWidth; }
        internal int ItemHeight => Font.LineHeight + 4;
        internal int HeaderHeight => ViewStyle == TViewStyle.vsReport && ShowColumnHeaders ? Font.LineHeight + 6 : 0;
        /// <summary>What LVN_ITEMCHANGED does for a change of an item's selected state.</summary>
        protected internal virtual void SelectItem(TListItem Item, bool Selected) { OnSelectItem?.Invoke(this, Item, Selected); }
        public TListItem Selected
        {
            get { return GetNextItem(null, TSearchDirection.sdAll, TItemStates.isSelected); }
            set { if (value != null) value.Selected = true; else ClearSelection(); }
        }
        public TListItem ItemFocused
        {
            get { return Items.FList.FirstOrDefault(i => i.FFocused); }
            set { if (value != null) value.Focused = true; else foreach (var i in Items.FList) i.FFocused = false; }
        }
        public int SelCount => Items.FList.Count(i => i.FSelected);
        public void ClearSelection() { foreach (var i in Items.FList.ToArray()) i.Selected = false; }
        public void SelectAll() { if (MultiSelect) foreach (var i in Items.FList.ToArray()) i.Selected = true; }
        public void Clear() { Items.Clear(); }
        /// <summary>The item in the row under (X, Y), or nil.</summary>
        public TListItem GetItemAt(int X, int Y)
        {
            if (X < 0 || X >= ClientWidth || Y < HeaderHeight) return null;
            int row = (Y - HeaderHeight) / ItemHeight;
            return row < Items.Count ? Items[row] : null;
        }
        /// <summary>The next item after StartItem (before it for sdAbove/sdLeft) that has all the States.</summary>
        public TListItem GetNextItem(TListItem StartItem, TSearchDirection Direction, TItemStates States)
        {
            // In this stub sdAbove and sdLeft both step to lower indexes, and every other
            // direction steps to higher ones. The VCL passes the direction to the control, which
            // searches by the items' on-screen positions.
            int i = StartItem == null ? -1 : StartItem.Index, step = Direction == TSearchDirection.sdAbove || Direction == TSearchDirection.sdLeft ? -1 : 1;
            if (i < 0 && step < 0) i = Items.Count;
            for (i += step; i >= 0 && i < Items.Count; i += step)
            {
                var it = Items[i];
                if (((States & TItemStates.isSelected) == 0 || it.FSelected) && ((States & TItemStates.isFocused) == 0 || it.FFocused)
                    && ((States & TItemStates.isCut) == 0 || it.Cut) && ((States & TItemStates.isDropHilited) == 0 || it.DropTarget)) return it;
            }
            return null;
        }
        /// <summary>A click on an item selects it (Ctrl toggles, Shift extends from the focused item in a multi-select list) and focuses it.</summary>
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            var item = GetItemAt(X, Y);
            if (Button == TMouseButton.mbLeft || item != null && !item.Selected)
            {
                if (MultiSelect && (Shift & TShiftState.ssCtrl) != 0) { if (item != null) item.Selected = !item.Selected; }
                else if (MultiSelect && (Shift & TShiftState.ssShift) != 0 && item != null && ItemFocused != null)
                {
                    int a = Math.Min(ItemFocused.Index, item.Index), b = Math.Max(ItemFocused.Index, item.Index);
                    for (int i = 0; i < Items.Count; i++) Items[i].Selected = i >= a && i <= b;
                }
                else { foreach (var i in Items.FList.ToArray()) if (i != item) i.Selected = false; if (item != null) item.Selected = true; }
                if (item != null && (Shift & TShiftState.ssShift) == 0) item.Focused = true;
            }
            base.MouseDown(Button, Shift, X, Y);
        }
    }

    public enum TToolButtonStyle { tbsButton, tbsCheck, tbsDropDown, tbsSeparator, tbsDivider }

    /// <summary>TToolBar: lays its buttons out left to right, ButtonWidth by ButtonHeight (wider and taller to show captions), wrapping if Wrapable.</summary>
    public class TToolBar : TWinControl
    {
        int FButtonHeight = 22, FButtonWidth = 23, FIndent; bool FShowCaptions, FWrapable = true, FLayingOut; TImageList FImages;
        public TToolBar(Component AOwner) : base(AOwner) { Width = 150; Height = 29; Align = TAlign.alTop; ControlStyle |= TControlStyle.csAcceptsControls; }
        public int ButtonHeight { get { return FButtonHeight; } set { FButtonHeight = value; AlignControls(); } }
        public int ButtonWidth { get { return FButtonWidth; } set { FButtonWidth = value; AlignControls(); } }
        public bool ShowCaptions { get { return FShowCaptions; } set { FShowCaptions = value; AlignControls(); } }
        public bool Wrapable { get { return FWrapable; } set { FWrapable = value; AlignControls(); } }
        public int Indent { get { return FIndent; } set { FIndent = value; AlignControls(); } }
        public TImageList Images { get { return FImages; } set { FImages = value; AlignControls(); } }
        public TImageList DisabledImages { get; set; }
        public TImageList HotImages { get; set; }
        public bool Flat { get; set; }
        public bool List { get; set; }
        public bool AutoSize { get; set; }
        public bool Transparent { get; set; }
        public int ButtonCount => FControls.OfType<TToolButton>().Count();
        public TToolButton get_Buttons(int Index) { return FControls.OfType<TToolButton>().ElementAt(Index); }
        internal void ButtonChanged() { AlignControls(); }
        protected internal override void Loaded() { base.Loaded(); AlignControls(); }
        protected internal override void AlignControls()
        {
            base.AlignControls();
            if (FLayingOut || (ComponentState & TComponentState.csLoading) != 0) return;
            FLayingOut = true;
            try
            {
                var buttons = FControls.OfType<TToolButton>().Where(b => b.Visible).ToList();
                int w = FButtonWidth, h = FButtonHeight, x = FIndent, y = 0;
                if (FShowCaptions)
                {
                    // Button width with captions is estimated as the caption length without '&'
                    // times Font.CharWidth plus 8. The VCL toolbar lets Windows measure the
                    // captions.
                    foreach (var b in buttons) if (!b.IsSeparator) w = Math.Max(w, (b.Caption ?? string.Empty).Replace("&", string.Empty).Length * Font.CharWidth + 8);
                    h = Math.Max(h, (FImages?.Height ?? 16) + Font.LineHeight + 6);
                }
                foreach (var b in buttons)
                {
                    int bw = b.IsSeparator ? b.Width : w;
                    if (FWrapable && x > FIndent && x + bw > ClientWidth) { x = FIndent; y += h; }
                    b.SetBounds(x, y, bw, h);
                    x += bw;
                    if (b.Wrap) { x = FIndent; y += h; }
                }
            }
            finally { FLayingOut = false; }
        }
    }

    /// <summary>TToolButton: a button of a tool bar; its action gives its caption, image, hint and state, and runs when it is clicked.</summary>
    public class TToolButton : TGraphicControl
    {
        TToolButtonStyle FStyle; bool FWrap;
        public TToolButton(Component AOwner) : base(AOwner) { Width = 23; Height = 22; }
        public int ImageIndex { get; set; } = -1;
        public bool Down { get; set; }
        public bool Grouped { get; set; }
        public bool AllowAllUp { get; set; }
        public bool Indeterminate { get; set; }
        public bool Marked { get; set; }
        public bool AutoSize { get; set; }
        public TPopupMenu DropdownMenu { get; set; }
        public TMenuItem MenuItem { get; set; }
        public TToolButtonStyle Style { get { return FStyle; } set { FStyle = value; (Parent as TToolBar)?.ButtonChanged(); } }
        public bool Wrap { get { return FWrap; } set { FWrap = value; (Parent as TToolBar)?.ButtonChanged(); } }
        internal bool IsSeparator => FStyle == TToolButtonStyle.tbsSeparator || FStyle == TToolButtonStyle.tbsDivider;
        public int Index => Parent is TToolBar tb ? tb.FControls.OfType<TToolButton>().ToList().IndexOf(this) : -1;
        public new TBasicAction Action
        {
            get { return base.Action; }
            // The action's properties are copied once, when it is assigned. Later changes to the
            // action do not reach the button in this stub, unlike the VCL, whose action link keeps
            // the button in step.
            set { base.Action = value; if (value is TCustomAction a) { Caption = a.Caption; Hint = a.Hint; ImageIndex = a.ImageIndex; Enabled = a.Enabled; Down = a.Checked; Visible = a.Visible; } }
        }
        protected internal override void SetVisible(bool Value) { base.SetVisible(Value); (Parent as TToolBar)?.ButtonChanged(); }
        /// <summary>A check button toggles Down; the action executes, else OnClick runs.</summary>
        protected internal override void Click()
        {
            if (!Enabled || IsSeparator) return;
            if (FStyle == TToolButtonStyle.tbsCheck && !(Down && Grouped && !AllowAllUp)) Down = !Down;
            if (Action != null) Action.Execute(); else base.Click();
        }
    }

    /// <summary>TPopupActionBar (ActnPopup): a popup menu whose items are linked to actions.</summary>
    public class TPopupActionBar : TPopupMenu { public TPopupActionBar(Component AOwner) : base(AOwner) { } }

    public enum TCalDayOfWeek { dowMonday, dowTuesday, dowWednesday, dowThursday, dowFriday, dowSaturday, dowSunday, dowLocaleDefault }
    public delegate void TOnGetMonthInfoEvent(object Sender, uint Month, ref uint MonthBoldInfo);
    public class ECommonCalendarError : Exception { public ECommonCalendarError(string Msg) : base(Msg) { } }

    /// <summary>TMonthCalColors: the colours of a month calendar's parts.</summary>
    public class TMonthCalColors : TPersistentObject
    {
        public TColor BackColor { get; set; } = TColor.clWindow;
        public TColor TextColor { get; set; } = TColor.clWindowText;
        public TColor TitleBackColor { get; set; } = TColor.clActiveCaption;
        public TColor TitleTextColor { get; set; } = TColor.clWhite;
        public TColor MonthBackColor { get; set; } = TColor.clWhite;
        public TColor TrailingTextColor { get; set; } = TColor.clInactiveCaptionText;
        public override void Assign(MarshalByRefObject Source)
        {
            if (!(Source is TMonthCalColors c)) { base.Assign(Source); return; }
            BackColor = c.BackColor; TextColor = c.TextColor; TitleBackColor = c.TitleBackColor; TitleTextColor = c.TitleTextColor; MonthBackColor = c.MonthBackColor; TrailingTextColor = c.TrailingTextColor;
        }
    }

    /// <summary>TMonthCalendar: a month calendar; its date (a day, kept within MinDate..MaxDate when they are set), the range of a multi-select, its bold days.</summary>
    public class TMonthCalendar : TWinControl
    {
        TDateTime FDate = SysUtils.Date(), FEndDate = SysUtils.Date(), FMinDate, FMaxDate;
        public TMonthCalendar(Component AOwner) : base(AOwner) { Width = 191; Height = 154; TabStop = true; }
        public TMonthCalColors CalColors { get; } = new TMonthCalColors();
        public bool MultiSelect { get; set; }
        public int MaxSelectRange { get; set; } = 31;
        public bool ShowToday { get; set; } = true;
        public bool ShowTodayCircle { get; set; } = true;
        public bool WeekNumbers { get; set; }
        public bool AutoSize { get; set; }
        public TCalDayOfWeek FirstDayOfWeek { get; set; } = TCalDayOfWeek.dowLocaleDefault;
        public TOnGetMonthInfoEvent OnGetMonthInfo { get; set; }
        static double Day(TDateTime D) { return Math.Truncate(D.Value); }
        public TDateTime Date
        {
            get { return FDate; }
            set
            {
                double d = Day(value);
                if (FMinDate.Value != 0 && d < Day(FMinDate)) throw new ECommonCalendarError("Date is less than minimum of " + SysUtils.DateToStr(FMinDate));
                if (FMaxDate.Value != 0 && d > Day(FMaxDate)) throw new ECommonCalendarError("Date exceeds maximum of " + SysUtils.DateToStr(FMaxDate));
                FDate = d;
                if (!MultiSelect || FEndDate.Value < d || FEndDate.Value - d >= MaxSelectRange) FEndDate = d;
            }
        }
        /// <summary>The last day of a multi-select range (Date is the first).</summary>
        public TDateTime EndDate
        {
            get { return MultiSelect ? FEndDate : FDate; }
            set { double d = Day(value); if (d < Day(FDate) || d - Day(FDate) >= MaxSelectRange) throw new ECommonCalendarError("Invalid date range"); FEndDate = d; }
        }
        public TDateTime MinDate
        {
            get { return FMinDate; }
            set { if (value.Value != 0 && FMaxDate.Value != 0 && Day(value) > Day(FMaxDate)) throw new ECommonCalendarError("Minimum date is greater than maximum date"); FMinDate = value; if (value.Value != 0 && Day(FDate) < Day(value)) Date = value; }
        }
        public TDateTime MaxDate
        {
            get { return FMaxDate; }
            set { if (value.Value != 0 && FMinDate.Value != 0 && Day(value) < Day(FMinDate)) throw new ECommonCalendarError("Maximum date is less than minimum date"); FMaxDate = value; if (value.Value != 0 && Day(FDate) > Day(value)) Date = value; }
        }
        /// <summary>Sets the bits of the given days (1..31) in a month's bold-day mask.</summary>
        public void BoldDays(uint[] Days, ref uint MonthBoldInfo) { foreach (var d in Days) if (d >= 1 && d <= 31) MonthBoldInfo |= 1u << (int)(d - 1); }
        /// <summary>What the control asks when it shows a month (MCN_GETDAYSTATE): the bold days OnGetMonthInfo gives for Month (1..12).</summary>
        public uint GetMonthBoldInfo(uint Month) { uint info = 0; OnGetMonthInfo?.Invoke(this, Month, ref info); return info; }
        /// <summary>The user clicks day D: it becomes the date (MCN_SELECT), then OnClick runs.</summary>
        public void ClickDate(TDateTime D) { Date = D; Click(); }
    }
}
