// Stand-in for VCL.NET's StdCtrls, ExtCtrls, CheckLst, Menus and ActnList units: buttons, labels, panels, list boxes, edits, timers, menus and actions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    /// <summary>
    /// Imitates the VCL standard, extra, check-list, menu and action controls with in-memory state
    /// and no window handles. Item changes reach the owning list box through its items list, and
    /// menus and actions only record their state and run their handlers. Timers fire only through
    /// explicit ticks, and popups only record where and how often they appeared. Drawing goes
    /// through each control's canvas.
    /// </summary>
    public enum TAlignment { taLeftJustify, taRightJustify, taCenter }
    public enum TTextLayout { tlTop, tlCenter, tlBottom }
    public enum TBevelCut { bvNone, bvLowered, bvRaised, bvSpace }
    public enum TListBoxStyle { lbStandard, lbOwnerDrawFixed, lbOwnerDrawVariable, lbVirtual, lbVirtualOwnerDraw }
    public enum TCheckBoxState { cbUnchecked, cbChecked, cbGrayed }
    public enum TEditCharCase { ecNormal, ecUpperCase, ecLowerCase }
    public enum TShapeType { stRectangle, stSquare, stRoundRect, stRoundSquare, stEllipse, stCircle }
    public enum TResizeStyle { rsNone, rsLine, rsUpdate, rsPattern }
    [Flags] public enum TOwnerDrawState { odSelected = 1, odGrayed = 2, odDisabled = 4, odChecked = 8, odFocused = 16, odDefault = 32 }
    public delegate void TDrawItemEvent(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State);
    public delegate void TCanResizeEvent(object Sender, ref int NewSize, ref bool Accept);

    /// <summary>TButton: a push button; clicking it sets its form's ModalResult to its own.</summary>
    public class TButton : TWinControl
    {
        public TButton(Component AOwner) : base(AOwner) { Width = 75; Height = 25; TabStop = true; }
        public TModalResult ModalResult { get; set; }
        public bool Default { get; set; }
        public bool Cancel { get; set; }
        protected internal override void Click()
        {
            var form = Forms.GetParentForm(this);
            if (form != null) form.ModalResult = ModalResult;
            base.Click();
        }
        /// <summary>Clicks the button as the user does.</summary>
        public void PerformClick() { Click(); }
    }

    /// <summary>TLabel: text on its parent.</summary>
    public class TLabel : TGraphicControl
    {
        public TLabel(Component AOwner) : base(AOwner) { Width = 65; Height = 13; ControlStyle &= ~TControlStyle.csCaptureMouse; }
        public TAlignment Alignment { get; set; }
        public bool AutoSize { get; set; } = true;
        public bool Transparent { get; set; }
        public bool WordWrap { get; set; }
        public TTextLayout Layout { get; set; }
        public TWinControl FocusControl { get; set; }
        public bool ShowAccelChar { get; set; } = true;
        protected internal override void Paint() { Canvas.Font = Font; Canvas.TextOut(Left, Top, Caption); }
        public void ClickLabel() { Click(); }
    }

    /// <summary>TCustomPanel / TPanel: a container with bevels.</summary>
    public class TCustomPanel : TCustomControl
    {
        public TCustomPanel(Component AOwner) : base(AOwner) { Width = 185; Height = 41; ControlStyle |= TControlStyle.csAcceptsControls; }
        public TBevelCut BevelInner { get; set; }
        public TBevelCut BevelOuter { get; set; } = TBevelCut.bvRaised;
        public int BevelWidth { get; set; } = 1;
        public TAlignment Alignment { get; set; } = TAlignment.taCenter;
        public TBorderStyle BorderStyle { get; set; }
        public bool FullRepaint { get; set; } = true;
        public bool ParentBackground { get; set; } = true;
        protected internal override TRect GetClientRect()
        {
            var r = base.GetClientRect();
            int b = (BevelOuter != TBevelCut.bvNone ? BevelWidth : 0) + (BevelInner != TBevelCut.bvNone ? BevelWidth : 0);
            return r;
        }
        protected internal override void Paint() { Canvas.Brush.Color = Color; Canvas.FillRect(ClientRect); if (!string.IsNullOrEmpty(Caption)) Canvas.TextRect(ClientRect, (Width - Canvas.TextWidth(Caption)) / 2, (Height - Canvas.TextHeight(Caption)) / 2, Caption); }
    }
    public class TPanel : TCustomPanel { public TPanel(Component AOwner) : base(AOwner) { } }

    /// <summary>TGroupBox: a framed, captioned container.</summary>
    public class TGroupBox : TCustomControl
    {
        public TGroupBox(Component AOwner) : base(AOwner) { Width = 185; Height = 105; ControlStyle |= TControlStyle.csAcceptsControls; }
        protected internal override TRect GetClientRect() { var r = base.GetClientRect(); r.Top += 15; r.Left += 2; r.Right -= 2; r.Bottom -= 2; return r; }
    }

    /// <summary>The items of a list box: a string list that tells its control when it changes.</summary>
    public class TListBoxStrings : TStringList
    {
        internal TCustomListBox ListBox;
        bool FMoving;
        protected internal override void Changed() { base.Changed(); if (!FMoving) ListBox?.ItemsChanged(); }
        /// <summary>An item's data (a check list box's states) travels with it: a new one's comes from the end, a deleted one's goes there and is dropped, a moved one's waits there.</summary>
        public override void Insert(int Index, string S) { base.Insert(Index, S); ListBox?.ItemMoved(Count - 1, Index); }
        public override void Delete(int Index) { ListBox?.ItemMoved(Index, Count - 1); base.Delete(Index); }
        public override void Move(int CurIndex, int NewIndex) { FMoving = true; try { base.Move(CurIndex, NewIndex); } finally { FMoving = false; } ListBox?.ItemsChanged(); }
    }

    /// <summary>TCustomListBox: a list of items, one or more selected.</summary>
    public class TCustomListBox : TWinControl
    {
        readonly TListBoxStrings FItems = new TListBoxStrings();
        readonly List<bool> FSelected = new List<bool>();
        int FItemIndex = -1;
        public TCustomListBox(Component AOwner) : base(AOwner) { FItems.ListBox = this; Width = 121; Height = 97; TabStop = true; }
        public TStrings Items { get { return FItems; } set { FItems.Assign(value); } }
        public int Count => FItems.Count;
        public int ItemHeight { get; set; } = 13;
        public bool MultiSelect { get; set; }
        public bool ExtendedSelect { get; set; } = true;
        public bool Sorted { get { return FItems.Sorted; } set { FItems.Sorted = value; } }
        public TListBoxStyle Style { get; set; }
        public TBorderStyle BorderStyle { get; set; } = TBorderStyle.bsSingle;
        public int TopIndex { get; set; }
        public int Columns { get; set; }
        public bool IntegralHeight { get; set; }
        public TDrawItemEvent OnDrawItem { get; set; }
        internal virtual void ItemsChanged()
        {
            while (FSelected.Count < FItems.Count) FSelected.Add(false);
            while (FSelected.Count > FItems.Count) FSelected.RemoveAt(FSelected.Count - 1);
            if (FItemIndex >= FItems.Count) FItemIndex = FItems.Count - 1;
            Invalidate();
        }
        internal virtual void ItemMoved(int CurIndex, int NewIndex) { }
        public int ItemIndex
        {
            get { return FItemIndex; }
            set
            {
                if (value < -1 || value >= FItems.Count) value = -1;
                FItemIndex = value;
                if (!MultiSelect) for (int i = 0; i < FSelected.Count; i++) FSelected[i] = i == value;
                else if (value >= 0) FSelected[value] = true;
            }
        }
        public int SelCount { get { int n = 0; foreach (var s in FSelected) if (s) n++; return MultiSelect ? n : -1; } }
        public bool get_Selected(int Index) { CheckIndex(Index); return FSelected[Index]; }
        public void set_Selected(int Index, bool Value)
        {
            CheckIndex(Index);
            if (!MultiSelect) { if (Value) ItemIndex = Index; else if (FItemIndex == Index) ItemIndex = -1; return; }
            FSelected[Index] = Value;
            if (Value) FItemIndex = Index;
        }
        protected void CheckIndex(int Index) { ItemsChanged(); if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index)); }
        public virtual void Clear() { FItems.Clear(); FItemIndex = -1; }
        public void ClearSelection() { for (int i = 0; i < FSelected.Count; i++) FSelected[i] = false; }
        public void SelectAll() { for (int i = 0; i < FSelected.Count; i++) FSelected[i] = true; }
        /// <summary>The item at a point of the client area, -1 (or the count, when Existing is false) past the last item.</summary>
        public int ItemAtPos(TPoint Pos, bool Existing)
        {
            if (Pos.X < 0 || Pos.X >= ClientWidth || Pos.Y < 0) return -1;
            int i = TopIndex + Pos.Y / Math.Max(1, ItemHeight);
            if (i < FItems.Count) return i;
            return Existing ? -1 : FItems.Count;
        }
        public TRect ItemRect(int Index) { int y = (Index - TopIndex) * ItemHeight; return new TRect(0, y, ClientWidth, y + ItemHeight); }
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            int i = ItemAtPos(new TPoint(X, Y), true);
            if (Button == TMouseButton.mbLeft && i >= 0) { if (MultiSelect && (Shift & TShiftState.ssCtrl) != 0) set_Selected(i, !get_Selected(i)); else { ClearSelection(); ItemIndex = i; } }
            base.MouseDown(Button, Shift, X, Y);
            if (Button == TMouseButton.mbLeft && DragMode == TDragMode.dmAutomatic && i >= 0) BeginDrag(false);
        }
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            base.KeyDown(ref Key, Shift);
            if (Key == 38 && FItemIndex > 0) { ItemIndex = FItemIndex - 1; Click(); }
            else if (Key == 40 && FItemIndex < FItems.Count - 1) { ItemIndex = FItemIndex + 1; Click(); }
        }
    }
    public class TListBox : TCustomListBox { public TListBox(Component AOwner) : base(AOwner) { } }

    /// <summary>TCheckListBox: a list box with a check box an item.</summary>
    public class TCheckListBox : TCustomListBox
    {
        readonly List<TCheckBoxState> FStates = new List<TCheckBoxState>();
        readonly List<bool> FEnabled = new List<bool>();
        public TCheckListBox(Component AOwner) : base(AOwner) { }
        public bool AllowGrayed { get; set; }
        public TNotifyEvent OnClickCheck { get; set; }
        internal override void ItemsChanged()
        {
            base.ItemsChanged();
            while (FStates.Count < Items.Count) { FStates.Add(TCheckBoxState.cbUnchecked); FEnabled.Add(true); }
            while (FStates.Count > Items.Count) { FStates.RemoveAt(FStates.Count - 1); FEnabled.RemoveAt(FEnabled.Count - 1); }
        }
        public override void Clear() { base.Clear(); FStates.Clear(); FEnabled.Clear(); }
        internal override void ItemMoved(int CurIndex, int NewIndex)
        {
            CheckIndex(CurIndex);
            var s = FStates[CurIndex]; var e = FEnabled[CurIndex];
            FStates.RemoveAt(CurIndex); FEnabled.RemoveAt(CurIndex); FStates.Insert(NewIndex, s); FEnabled.Insert(NewIndex, e);
        }
        public bool get_Checked(int Index) { CheckIndex(Index); return FStates[Index] == TCheckBoxState.cbChecked; }
        public void set_Checked(int Index, bool Value) { CheckIndex(Index); FStates[Index] = Value ? TCheckBoxState.cbChecked : TCheckBoxState.cbUnchecked; Invalidate(); }
        public TCheckBoxState get_State(int Index) { CheckIndex(Index); return FStates[Index]; }
        public void set_State(int Index, TCheckBoxState Value) { CheckIndex(Index); FStates[Index] = Value; }
        public bool get_ItemEnabled(int Index) { CheckIndex(Index); return FEnabled[Index]; }
        public void set_ItemEnabled(int Index, bool Value) { CheckIndex(Index); FEnabled[Index] = Value; }
        /// <summary>What a click on an item's check box or Space does: toggles an enabled item and raises OnClickCheck.</summary>
        public void ToggleClickCheck(int Index)
        {
            CheckIndex(Index);
            if (!FEnabled[Index] || !Enabled) return;
            FStates[Index] = FStates[Index] == TCheckBoxState.cbChecked ? TCheckBoxState.cbUnchecked : (AllowGrayed && FStates[Index] == TCheckBoxState.cbUnchecked ? TCheckBoxState.cbGrayed : TCheckBoxState.cbChecked);
            OnClickCheck?.Invoke(this);
        }
        protected internal override void KeyPress(ref char Key) { base.KeyPress(ref Key); if (Key == ' ' && ItemIndex >= 0) ToggleClickCheck(ItemIndex); }
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            int i = ItemAtPos(new TPoint(X, Y), true);
            base.MouseDown(Button, Shift, X, Y);
            if (Button == TMouseButton.mbLeft && i >= 0 && X < ItemHeight) ToggleClickCheck(i);
        }
    }

    /// <summary>TCustomEdit / TEdit: a one-line text editor with a selection.</summary>
    public class TCustomEdit : TWinControl
    {
        int FSelStart, FSelLength;
        public TCustomEdit(Component AOwner) : base(AOwner) { Width = 121; Height = 21; TabStop = true; }
        public int MaxLength { get; set; }
        public bool ReadOnly { get; set; }
        public bool Modified { get; set; }
        public bool AutoSelect { get; set; } = true;
        public bool AutoSize { get; set; } = true;
        public bool HideSelection { get; set; } = true;
        public TBorderStyle BorderStyle { get; set; } = TBorderStyle.bsSingle;
        public TEditCharCase CharCase { get; set; }
        public char PasswordChar { get; set; }
        public TNotifyEvent OnChange { get; set; }
        /// <summary>
        /// CharCase and PasswordChar are stored but never applied here, unlike the VCL, where
        /// ecUpperCase or ecLowerCase converts the edit's text.
        /// </summary>
        protected internal override void SetText(string Value)
        {
            if (MaxLength > 0 && Value != null && Value.Length > MaxLength) Value = Value.Substring(0, MaxLength);
            if (Value == GetText()) return;
            base.SetText(Value);
            FSelStart = Math.Min(FSelStart, Text.Length); FSelLength = 0;
            Change();
        }
        protected internal virtual void Change() { Modified = true; OnChange?.Invoke(this); }
        public int SelStart { get { return FSelStart; } set { FSelStart = Math.Max(0, Math.Min(value, Text.Length)); FSelLength = 0; } }
        public int SelLength { get { return FSelLength; } set { FSelLength = Math.Max(0, Math.Min(value, Text.Length - FSelStart)); } }
        public string SelText
        {
            get { return Text.Substring(FSelStart, FSelLength); }
            set { var t = Text; int s = FSelStart; SetText(t.Substring(0, s) + (value ?? string.Empty) + t.Substring(s + FSelLength)); FSelStart = Math.Min(s + (value?.Length ?? 0), Text.Length); FSelLength = 0; }
        }
        public void SelectAll() { FSelStart = 0; FSelLength = Text.Length; }
        public void Clear() { Text = string.Empty; }
        public void ClearSelection() { SelText = string.Empty; }
        /// <summary>Typing: a printable character replaces the selection, Backspace deletes before the caret.</summary>
        protected internal override void KeyPress(ref char Key)
        {
            base.KeyPress(ref Key);
            if (Key == '\0' || ReadOnly) return;
            if (Key == '\b') { if (FSelLength == 0 && FSelStart > 0) { FSelStart--; FSelLength = 1; } SelText = string.Empty; }
            else if (Key >= ' ') SelText = Key.ToString();
        }
    }
    public class TEdit : TCustomEdit { public TEdit(Component AOwner) : base(AOwner) { } }

    /// <summary>TCustomMaskEdit: an edit with an edit mask (kept; the text is not masked here).</summary>
    public class TCustomMaskEdit : TCustomEdit
    {
        public TCustomMaskEdit(Component AOwner) : base(AOwner) { }
        public string EditMask { get; set; } = string.Empty;
        public bool IsMasked => !string.IsNullOrEmpty(EditMask);
        public string EditText { get { return Text; } set { Text = value; } }
        public virtual void ValidateEdit() { }
    }

    /// <summary>TTimer: fires OnTimer each Interval while enabled. There is no clock: Tick(Owner) fires the owner's timers, as the modal loop does.</summary>
    public class TTimer : TComponent
    {
        bool FEnabled = true;
        public TTimer(Component AOwner) : base(AOwner) { }
        public bool Enabled { get { return FEnabled; } set { FEnabled = value; } }
        public int Interval { get; set; } = 1000;
        public TNotifyEvent OnTimer { get; set; }
        protected internal virtual void Timer() { OnTimer?.Invoke(this); }
        /// <summary>One interval passes for the enabled timers that Owner owns.</summary>
        public static void Tick(Component Owner)
        {
            for (int i = 0; i < TComponentHelper.get_ComponentCount(Owner); i++)
                if (TComponentHelper.get_Components(Owner, i) is TTimer t && t.FEnabled && t.Interval > 0) t.Timer();
        }
    }

    /// <summary>TShape: a geometric shape.</summary>
    public class TShape : TGraphicControl
    {
        public TShape(Component AOwner) : base(AOwner) { Width = 65; Height = 65; }
        public TShapeType Shape { get; set; }
        public TBrush Brush { get; } = new TBrush();
        public TPen Pen { get; } = new TPen();
        /// <summary>
        /// This stub always draws a rectangle whatever Shape holds, unlike the VCL, which draws a
        /// rounded rectangle, ellipse or circle as Shape asks.
        /// </summary>
        protected internal override void Paint() { Canvas.Pen = Pen; Canvas.Brush = Brush; Canvas.Rectangle(0, 0, Width, Height); }
    }

    /// <summary>TSplitter: resizes the control it is aligned against.</summary>
    public class TSplitter : TGraphicControl
    {
        public TSplitter(Component AOwner) : base(AOwner) { Width = 3; Align = TAlign.alLeft; }
        public int MinSize { get; set; } = 30;
        public bool AutoSnap { get; set; } = true;
        public bool Beveled { get; set; }
        public TResizeStyle ResizeStyle { get; set; } = TResizeStyle.rsPattern;
        public TCanResizeEvent OnCanResize { get; set; }
        public TNotifyEvent OnMoved { get; set; }
        /// <summary>Asks OnCanResize whether the neighbour may take NewSize, as dragging the splitter does.</summary>
        public bool CanResize(ref int NewSize) { bool accept = true; OnCanResize?.Invoke(this, ref NewSize, ref accept); return accept; }
    }

    public class TImage : TGraphicControl
    {
        public TImage(Component AOwner) : base(AOwner) { Width = 105; Height = 105; }
        public TPicture Picture { get; } = new TPicture();
        public bool Stretch { get; set; }
        public bool Center { get; set; }
        public bool Transparent { get; set; }
        public bool AutoSize { get; set; }
    }

    public class TBevel : TGraphicControl
    {
        public TBevel(Component AOwner) : base(AOwner) { Width = 50; Height = 50; }
        public TBevelCut Style { get; set; }
        public int Shape { get; set; }
    }

    // --- menus

    /// <summary>TMenuItem: a menu command, with sub-items.</summary>
    public class TMenuItem : TComponent
    {
        readonly List<TMenuItem> FItems = new List<TMenuItem>();
        TBasicAction FAction;
        public TMenuItem(Component AOwner) : base(AOwner) { }
        public TMenuItem Parent { get; private set; }
        public string Caption { get; set; } = string.Empty;
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Default { get; set; }
        public bool AutoCheck { get; set; }
        public bool RadioItem { get; set; }
        public int GroupIndex { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int HelpContext { get; set; }
        public string Hint { get; set; } = string.Empty;
        public int ShortCut { get; set; }
        public TNotifyEvent OnClick { get; set; }
        public int Count => FItems.Count;
        public TMenuItem get_Items(int Index) { return FItems[Index]; }
        public TMenuItem this[int Index] => FItems[Index];
        public void Add(TMenuItem Item) { Insert(FItems.Count, Item); }
        public void Insert(int Index, TMenuItem Item) { Item.Parent?.Remove(Item); FItems.Insert(Index, Item); Item.Parent = this; }
        public void Remove(TMenuItem Item) { if (FItems.Remove(Item)) Item.Parent = null; }
        public void Delete(int Index) { var i = FItems[Index]; FItems.RemoveAt(Index); i.Parent = null; }
        public void Clear() { foreach (var i in FItems.ToArray()) i.Free(); FItems.Clear(); }
        public int IndexOf(TMenuItem Item) { return FItems.IndexOf(Item); }
        public bool IsLine() { return Caption == "-"; }
        /// <summary>The item's action: its caption, checked and enabled state follow the action.</summary>
        public TBasicAction Action
        {
            get { return FAction; }
            // The action's caption, checked and enabled state and image index are copied once,
            // when it is assigned. Later changes to the action do not reach the item in this stub,
            // unlike the VCL, whose action link keeps the item in step with its action.
            set { FAction = value; if (value is TCustomAction a) { Caption = a.Caption; Checked = a.Checked; Enabled = a.Enabled; ImageIndex = a.ImageIndex; } }
        }
        /// <summary>Chooses the item: its action executes, else OnClick runs.</summary>
        public virtual void Click()
        {
            if (!Enabled) return;
            if (AutoCheck) Checked = !Checked;
            if (FAction != null) FAction.Execute(); else OnClick?.Invoke(this);
        }
        public override void Destroy() { Parent?.Remove(this); base.Destroy(); }
    }

    public class TMenu : TComponent
    {
        public TMenu(Component AOwner) : base(AOwner) { Items = new TMenuItem(this); }
        public TMenuItem Items { get; }
        public TImageList Images { get; set; }
        protected internal override void GetChildren(TGetChildProc Proc, Component Root) { for (int i = 0; i < Items.Count; i++) Proc(Items.get_Items(i)); }
    }

    public enum TPopupAlignment { paLeft, paRight, paCenter }
    public enum TTrackButton { tbRightButton, tbLeftButton }

    /// <summary>TPopupMenu: a menu that pops up at a point; the last popup point and component are kept.</summary>
    public class TPopupMenu : TMenu
    {
        public TPopupMenu(Component AOwner) : base(AOwner) { }
        public Component PopupComponent { get; set; }
        public TPoint PopupPoint { get; private set; }
        public bool AutoPopup { get; set; } = true;
        public TPopupAlignment Alignment { get; set; }
        public TTrackButton TrackButton { get; set; }
        public TNotifyEvent OnPopup { get; set; }
        /// <summary>How often the menu popped up.</summary>
        public int PopupCount { get; private set; }
        public virtual void Popup(int X, int Y) { PopupPoint = new TPoint(X, Y); PopupCount++; OnPopup?.Invoke(this); }
    }

    // --- actions

    public class TContainedAction : TBasicAction
    {
        TActionList FActionList;
        public TContainedAction(Component AOwner) : base(AOwner) { }
        public string Category { get; set; } = string.Empty;
        public TActionList ActionList { get { return FActionList; } set { if (FActionList == value) return; FActionList?.FActions.Remove(this); FActionList = value; value?.FActions.Add(this); } }
        public int Index => FActionList?.FActions.IndexOf(this) ?? -1;
    }

    /// <summary>TCustomAction / TAction: a command with a caption, checked and enabled state and an image.</summary>
    public class TCustomAction : TContainedAction
    {
        public TCustomAction(Component AOwner) : base(AOwner) { }
        public string Caption { get; set; } = string.Empty;
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool AutoCheck { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int GroupIndex { get; set; }
        public string Hint { get; set; } = string.Empty;
        public int ShortCut { get; set; }
        public int HelpContext { get; set; }
        public override bool Execute()
        {
            if (!Enabled) return false;
            if (AutoCheck) Checked = !Checked;
            if (ActionList != null) { bool handled = false; ActionList.DoExecute(this, ref handled); if (handled) return true; }
            return base.Execute();
        }
    }
    public class TAction : TCustomAction { public TAction(Component AOwner) : base(AOwner) { } }

    public delegate void TActionEvent(TBasicAction Action, ref bool Handled);

    /// <summary>TActionList: the actions of a form.</summary>
    public class TActionList : TComponent
    {
        internal readonly List<TContainedAction> FActions = new List<TContainedAction>();
        public TActionList(Component AOwner) : base(AOwner) { }
        public TImageList Images { get; set; }
        public TActionEvent OnExecute { get; set; }
        public TActionEvent OnUpdate { get; set; }
        public int ActionCount => FActions.Count;
        public TContainedAction get_Actions(int Index) { return FActions[Index]; }
        internal void DoExecute(TBasicAction Action, ref bool Handled) { OnExecute?.Invoke(Action, ref Handled); }
        /// <summary>What the idle loop does: each action's OnUpdate.</summary>
        public void UpdateActions() { foreach (var a in FActions.ToArray()) { bool h = false; OnUpdate?.Invoke(a, ref h); if (!h) a.Update(); } }
        protected internal override void GetChildren(TGetChildProc Proc, Component Root) { foreach (var a in FActions) if (TComponentHelper.GetOwner(a) == Root) Proc(a); }
    }
}

namespace Borland.Vcl.Units
{
    public sealed class StdCtrls { }
    public sealed class ExtCtrls { }
    public sealed class CheckLst { }
    public sealed class Menus { }
}
