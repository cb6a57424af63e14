// Stand-in for VCL.NET's Controls unit: TControl, TWinControl, TCustomControl, messages and mouse; windows are numbers, painting draws on recording canvases.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    /// <summary>
    /// Imitates the VCL's controls. TControl keeps bounds, parent, visibility and appearance, and
    /// Perform hands every message to Dispatch, which picks a handler by its MessageMethod number.
    /// TWinControl keeps the child list and aligns its children on each size change. It gets window
    /// handles as plain numbers from a static table in Units.Controls, whose WindowProc routes
    /// calls from the imported user32 entries back to Perform. Focus, mouse capture, the dragged
    /// control and the held shift keys are static fields of that class. Painting runs only when
    /// Update or Repaint is called, because Invalidate just marks the windowed control.
    /// </summary>
    public enum TAlign { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom }
    [Flags] public enum TAnchors : byte { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }
    public enum TAnchorKind { akLeft, akTop, akRight, akBottom }
    public enum TMouseButton { mbLeft, mbRight, mbMiddle }
    [Flags] public enum TShiftState : ushort { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }
    public enum TDragMode { dmManual, dmAutomatic }
    public enum TDragKind { dkDrag, dkDock }
    public enum TDragState { dsDragEnter, dsDragLeave, dsDragMove }
    public enum TBiDiMode { bdLeftToRight, bdRightToLeft, bdRightToLeftNoAlign, bdRightToLeftReadingOnly }
    public enum TImeMode { imDisable, imClose, imOpen, imDontCare, imSAlpha, imAlpha, imHira, imSKata, imKata, imChinese, imSHanguel, imHanguel }
    public enum TBorderStyle { bsNone, bsSingle }
    public enum TScrollStyle { ssNone, ssHorizontal, ssVertical, ssBoth }
    public enum TScrollBarStyle { ssRegular, ssFlat, ssHotTrack }
    public enum TMouseActivate { maDefault, maActivate, maActivateAndEat, maNoActivate, maNoActivateAndEat }
    public enum TCursor : short
    {
        crDefault = 0, crNone = -1, crArrow = -2, crCross = -3, crIBeam = -4, crSize = -22, crSizeNESW = -6, crSizeNS = -7, crSizeNWSE = -8,
        crSizeWE = -9, crUpArrow = -10, crHourGlass = -11, crDrag = -12, crNoDrop = -13, crHSplit = -14, crVSplit = -15, crMultiDrag = -16,
        crSQLWait = -17, crNo = -18, crAppStart = -19, crHelp = -20, crHandPoint = -21, crSizeAll = -22
    }
    [Flags] public enum TControlState { csLButtonDown = 1, csClicked = 2, csPalette = 4, csReadingState = 8, csAlignmentNeeded = 16, csFocusing = 32, csCreating = 64, csPaintCopy = 128, csCustomPaint = 256, csDestroyingHandle = 512, csDocking = 1024 }
    [Flags] public enum TControlStyle { csAcceptsControls = 1, csCaptureMouse = 2, csDesignInteractive = 4, csClickEvents = 8, csFramed = 16, csSetCaption = 32, csOpaque = 64, csDoubleClicks = 128, csFixedWidth = 256, csFixedHeight = 512, csNoDesignVisible = 1024, csReplicatable = 2048, csNoStdEvents = 4096, csDisplayDragImage = 8192, csReflector = 16384, csActionClient = 32768, csMenuEvents = 65536 }
    public enum TTabOrder : short { }
    public enum THelpType { htKeyword, htContext }
    public enum TModalResult { mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7, mrAll = 8, mrNoToAll = 9, mrYesToAll = 10 }

    /// <summary>THelpContext: a help context number.</summary>
    public struct THelpContext
    {
        int FValue;
        public THelpContext(int Value) { FValue = Value; }
        public static implicit operator int(THelpContext C) { return C.FValue; }
        public static implicit operator THelpContext(int Value) { return new THelpContext(Value); }
        public override string ToString() { return FValue.ToString(); }
    }

    public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
    public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
    public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
    public delegate void TKeyPressEvent(object Sender, ref char Key);
    public delegate void TMouseWheelEvent(object Sender, TShiftState Shift, int WheelDelta, TPoint MousePos, ref bool Handled);
    public delegate void TMouseWheelUpDownEvent(object Sender, TShiftState Shift, TPoint MousePos, ref bool Handled);
    public delegate void TMouseActivateEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest, ref TMouseActivate MouseActivate);
    public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
    public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
    public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
    public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);
    public delegate void TStartDockEvent(object Sender, ref TDragDockObject DragObject);
    public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);
    public delegate void TMovedEvent(object Sender, int FromIndex, int ToIndex);

    public class TDragObject : TPersistentObject { public object Source; public TPoint DragPos; public bool Dropped; }
    public class TDragDockObject : TDragObject { public TControl Control; public TDragDockObject(TControl AControl) { Control = AControl; } }

    /// <summary>TSizeConstraints: the least and greatest size of a control, 0 meaning none.</summary>
    public class TSizeConstraints : TPersistentObject
    {
        readonly TControl FControl; int FMaxHeight, FMaxWidth, FMinHeight, FMinWidth;
        public TNotifyEvent OnChange;
        public TSizeConstraints(TControl Control) { FControl = Control; }
        public int MaxHeight { get { return FMaxHeight; } set { FMaxHeight = value; Change(); } }
        public int MaxWidth { get { return FMaxWidth; } set { FMaxWidth = value; Change(); } }
        public int MinHeight { get { return FMinHeight; } set { FMinHeight = value; Change(); } }
        public int MinWidth { get { return FMinWidth; } set { FMinWidth = value; Change(); } }
        void Change() { OnChange?.Invoke(this); FControl?.ConstraintsChanged(); }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TSizeConstraints c) { FMaxHeight = c.FMaxHeight; FMaxWidth = c.FMaxWidth; FMinHeight = c.FMinHeight; FMinWidth = c.FMinWidth; Change(); return; }
            base.Assign(Source);
        }
    }

    /// <summary>A canvas that draws on a control: its clip rectangle is the control's client area.</summary>
    public class TControlCanvas : TCanvas
    {
        TControl FControl;
        public TControl Control { get { return FControl; } set { FControl = value; GetClipRect = () => FControl == null ? default(TRect) : FControl.ClientRect; } }
    }

    /// <summary>TControl: a visual element with a position, a size, a parent and the mouse.</summary>
    public class TControl : TComponent
    {
        internal TWinControl FParent;
        int FLeft, FTop, FWidth, FHeight;
        bool FVisible = true, FEnabled = true;
        TColor FColor = TColor.clWindow; bool FParentColor = true;
        TFont FFont; bool FParentFont = true;
        string FHint = string.Empty; bool FShowHint, FParentShowHint = true;
        TBiDiMode FBiDiMode; bool FParentBiDiMode = true;
        TAlign FAlign; TAnchors FAnchors = TAnchors.akLeft | TAnchors.akTop;
        string FText = string.Empty;
        protected internal TControlState ControlState;
        protected internal TControlStyle ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
        public TSizeConstraints Constraints;
        public TPopupMenu PopupMenu { get; set; }
        public TCursor Cursor { get; set; }
        public TDragMode DragMode { get; set; }
        public TDragKind DragKind { get; set; }
        public TCursor DragCursor { get; set; } = TCursor.crDrag;
        public int HelpContext { get; set; }
        public string HelpKeyword { get; set; } = string.Empty;
        public THelpType HelpType { get; set; } = THelpType.htContext;
        public TBasicAction Action { get; set; }
        public bool IsControl;
        protected internal bool FMouseCapture;

        public TNotifyEvent OnClick { get; set; }
        public TNotifyEvent OnDblClick { get; set; }
        public TNotifyEvent OnResize { get; set; }
        public TMouseEvent OnMouseDown { get; set; }
        public TMouseMoveEvent OnMouseMove { get; set; }
        public TMouseEvent OnMouseUp { get; set; }
        public TMouseWheelEvent OnMouseWheel { get; set; }
        public TMouseWheelUpDownEvent OnMouseWheelDown { get; set; }
        public TMouseWheelUpDownEvent OnMouseWheelUp { get; set; }
        public TMouseActivateEvent OnMouseActivate { get; set; }
        public TNotifyEvent OnMouseEnter { get; set; }
        public TNotifyEvent OnMouseLeave { get; set; }
        public TDragDropEvent OnDragDrop { get; set; }
        public TDragOverEvent OnDragOver { get; set; }
        public TEndDragEvent OnEndDrag { get; set; }
        public TStartDragEvent OnStartDrag { get; set; }
        public TEndDragEvent OnEndDock { get; set; }
        public TStartDockEvent OnStartDock { get; set; }
        public TContextPopupEvent OnContextPopup { get; set; }

        public TControl(Component AOwner) : base(AOwner)
        {
            FFont = new TFont(); FFont.OnChange = FontChanged;
            Constraints = new TSizeConstraints(this);
            FWidth = 0; FHeight = 0;
        }

        // --- position and size
        public int Left { get { return FLeft; } set { SetBounds(value, FTop, FWidth, FHeight); } }
        public int Top { get { return FTop; } set { SetBounds(FLeft, value, FWidth, FHeight); } }
        public int Width { get { return FWidth; } set { SetBounds(FLeft, FTop, value, FHeight); } }
        public int Height { get { return FHeight; } set { SetBounds(FLeft, FTop, FWidth, value); } }
        public TRect BoundsRect { get { return new TRect(FLeft, FTop, FLeft + FWidth, FTop + FHeight); } set { SetBounds(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top); } }
        public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            DoConstrainedResize(ref AWidth, ref AHeight);
            if (ALeft == FLeft && ATop == FTop && AWidth == FWidth && AHeight == FHeight) return;
            bool sized = AWidth != FWidth || AHeight != FHeight;
            int dw = AWidth - FWidth, dh = AHeight - FHeight;
            FLeft = ALeft; FTop = ATop; FWidth = AWidth; FHeight = AHeight;
            if (sized && this is TWinControl w) foreach (var c in w.FControls.ToArray()) if (c.FAlign == TAlign.alNone) c.Anchor(dw, dh);
            if (sized) BoundsChanged();
            FParent?.AlignControls();
        }
        protected internal virtual void DoConstrainedResize(ref int NewWidth, ref int NewHeight)
        {
            if (Constraints == null) return;
            if (Constraints.MinWidth > 0 && NewWidth < Constraints.MinWidth) NewWidth = Constraints.MinWidth;
            if (Constraints.MaxWidth > 0 && NewWidth > Constraints.MaxWidth) NewWidth = Constraints.MaxWidth;
            if (Constraints.MinHeight > 0 && NewHeight < Constraints.MinHeight) NewHeight = Constraints.MinHeight;
            if (Constraints.MaxHeight > 0 && NewHeight > Constraints.MaxHeight) NewHeight = Constraints.MaxHeight;
        }
        /// <summary>Keeps the anchored sides at their distance from the parent's sides when the parent's size changes by (DW, DH).</summary>
        void Anchor(int DW, int DH)
        {
            int l = FLeft, t = FTop, w = FWidth, h = FHeight;
            if ((FAnchors & TAnchors.akRight) != 0) { if ((FAnchors & TAnchors.akLeft) != 0) w += DW; else l += DW; }
            if ((FAnchors & TAnchors.akBottom) != 0) { if ((FAnchors & TAnchors.akTop) != 0) h += DH; else t += DH; }
            SetBounds(l, t, w, h);
        }
        internal void ConstraintsChanged() { SetBounds(FLeft, FTop, FWidth, FHeight); }
        /// <summary>After a size change: a windowed control gets WM_SIZE, every control its OnResize.</summary>
        protected internal virtual void BoundsChanged() { Resize(); }
        protected internal virtual void Resize() { OnResize?.Invoke(this); }
        protected internal virtual TRect GetClientRect() { return new TRect(0, 0, FWidth, FHeight); }
        public TRect ClientRect => GetClientRect();
        public int ClientWidth { get { var r = GetClientRect(); return r.Right - r.Left; } set { SetBounds(FLeft, FTop, FWidth - ClientWidth + value, FHeight); } }
        public int ClientHeight { get { var r = GetClientRect(); return r.Bottom - r.Top; } set { SetBounds(FLeft, FTop, FWidth, FHeight - ClientHeight + value); } }
        public TPoint ClientOrigin
        {
            get
            {
                var p = new TPoint(FLeft, FTop);
                if (FParent != null) { var o = FParent.ClientOrigin; p.X += o.X; p.Y += o.Y; }
                return p;
            }
        }
        public TPoint ClientToScreen(TPoint Point) { var o = ClientOrigin; return new TPoint(Point.X + o.X, Point.Y + o.Y); }
        public TPoint ScreenToClient(TPoint Point) { var o = ClientOrigin; return new TPoint(Point.X - o.X, Point.Y - o.Y); }
        public TAlign Align { get { return FAlign; } set { if (FAlign != value) { FAlign = value; FParent?.AlignControls(); } } }
        public TAnchors Anchors { get { return FAnchors; } set { FAnchors = value; } }
        public bool stored_Anchors() { return FAnchors != (TAnchors.akLeft | TAnchors.akTop); }

        // --- parent and visibility
        public TWinControl Parent { get { return FParent; } set { SetParent(value); } }
        protected internal virtual void SetParent(TWinControl AParent)
        {
            if (FParent == AParent) return;
            if (AParent == this) throw new EInvalidOperation("A control cannot have itself as its parent");
            FParent?.RemoveControl(this);
            AParent?.InsertControl(this);
        }
        public bool HasParent() { return FParent != null; }
        public override Component GetParentComponent() { return FParent; }
        public override void SetParentComponent(Component Value) { if (Value is TWinControl w) Parent = w; }
        public bool Visible { get { return FVisible; } set { SetVisible(value); } }
        protected internal virtual void SetVisible(bool Value) { if (FVisible != Value) { FVisible = Value; Perform(Messages.CM_VISIBLECHANGED, Value ? 1 : 0, 0); FParent?.AlignControls(); } }
        public bool stored_Visible() { return !FVisible; }
        public void Show() { Visible = true; }
        public void Hide() { Visible = false; }
        public virtual bool Showing => FVisible && (FParent == null ? this is TCustomForm : FParent.Showing);
        public bool Enabled { get { return GetEnabled(); } set { SetEnabled(value); } }
        protected internal virtual bool GetEnabled() { return FEnabled; }
        protected internal virtual void SetEnabled(bool Value) { if (FEnabled != Value) { FEnabled = Value; Perform(Messages.CM_ENABLEDCHANGED, 0, 0); } }
        public bool stored_Enabled() { return !FEnabled; }

        // --- appearance
        public TColor Color { get { return FColor; } set { if (FColor != value) { FColor = value; FParentColor = false; Perform(Messages.CM_COLORCHANGED, 0, 0); } } }
        public bool stored_Color() { return !FParentColor; }
        public bool ParentColor { get { return FParentColor; } set { if (FParentColor != value) { FParentColor = value; if (value && FParent != null) { FColor = FParent.Color; Perform(Messages.CM_COLORCHANGED, 0, 0); } } } }
        public TFont Font { get { return FFont; } set { FFont.Assign(value); } }
        public bool stored_Font() { return !FParentFont; }
        public bool ParentFont { get { return FParentFont; } set { if (FParentFont != value) { FParentFont = value; if (value && FParent != null) Perform(Messages.CM_PARENTFONTCHANGED, 0, 0); } } }
        internal bool FUpdatingFont;
        void FontChanged(object Sender)
        {
            if (FUpdatingFont) return;
            FParentFont = false;
            Perform(Messages.CM_FONTCHANGED, 0, 0);
        }
        /// <summary>Takes the parent's font without losing ParentFont.</summary>
        internal void InheritFont(TFont Source) { FUpdatingFont = true; try { FFont.Assign(Source); } finally { FUpdatingFont = false; } Perform(Messages.CM_FONTCHANGED, 0, 0); }
        public string Hint { get { return FHint; } set { FHint = value ?? string.Empty; } }
        public bool stored_Hint() { return !string.IsNullOrEmpty(FHint); }
        public bool ShowHint { get { return FShowHint; } set { FShowHint = value; FParentShowHint = false; } }
        public bool stored_ShowHint() { return !FParentShowHint; }
        public bool ParentShowHint { get { return FParentShowHint; } set { FParentShowHint = value; if (value && FParent != null) FShowHint = FParent.ShowHint; } }
        public TBiDiMode BiDiMode { get { return FBiDiMode; } set { if (FBiDiMode != value) { FBiDiMode = value; FParentBiDiMode = false; Perform(Messages.CM_BIDIMODECHANGED, 0, 0); } } }
        public bool ParentBiDiMode { get { return FParentBiDiMode; } set { FParentBiDiMode = value; } }
        public bool IsRightToLeft() { return FBiDiMode != TBiDiMode.bdLeftToRight; }
        public bool UseRightToLeftAlignment() { return SysUtils.SysLocale.MiddleEast && FBiDiMode == TBiDiMode.bdRightToLeft; }
        public bool UseRightToLeftReading() { return SysUtils.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight; }
        public bool UseRightToLeftScrollBar() { return SysUtils.SysLocale.MiddleEast && (FBiDiMode == TBiDiMode.bdRightToLeft || FBiDiMode == TBiDiMode.bdRightToLeftNoAlign); }
        public string Caption { get { return GetText(); } set { SetText(value); } }
        public string Text { get { return GetText(); } set { SetText(value); } }
        protected internal virtual string GetText() { return FText; }
        protected internal virtual void SetText(string Value) { if (FText != (Value ?? string.Empty)) { FText = Value ?? string.Empty; Perform(Messages.CM_TEXTCHANGED, 0, 0); } }

        // --- messages
        /// <summary>Sends a message to the control's own window procedure and returns its Result.</summary>
        public int Perform(int Msg, int WParam, int LParam) { var m = new TMessage(Msg, WParam, LParam); WndProc(m); return m.Result; }
        public int Perform(int Msg, int WParam, object Obj) { var m = new TMessage(Msg, WParam, 0) { Obj = Obj }; WndProc(m); return m.Result; }
        public void Perform(TMessage Message) { WndProc(Message); }
        /// <summary>The window procedure: mouse messages call the mouse methods, the rest goes to Dispatch.</summary>
        protected internal virtual void WndProc(TMessage Message)
        {
            // Every message, mouse messages included, goes straight to Dispatch here. The VCL's
            // WndProc first does its own design-time, drag and mouse handling before dispatching.
            object m = Message;
            TObjectHelper.Dispatch(this, ref m);
        }
        public virtual void DefaultHandler(ref object Message) { }
        public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }

        /// <summary>
        /// This stub never sets ssAlt, unlike the VCL, which adds it when the Alt key is down.
        /// </summary>
        static TShiftState KeysToShift(int Keys)
        {
            TShiftState s = 0;
            if ((Keys & 4) != 0) s |= TShiftState.ssShift;
            if ((Keys & 8) != 0) s |= TShiftState.ssCtrl;
            if ((Keys & 1) != 0) s |= TShiftState.ssLeft;
            if ((Keys & 2) != 0) s |= TShiftState.ssRight;
            if ((Keys & 16) != 0) s |= TShiftState.ssMiddle;
            return s;
        }
        void DoMouseDown(TWMMouse M, TMouseButton Button, TShiftState Shift)
        {
            if ((ControlStyle & TControlStyle.csCaptureMouse) != 0) MouseCapture = true;
            MouseDown(Button, KeysToShift(M.Keys) | Shift, M.XPos, M.YPos);
        }
        [MessageMethod(Messages.WM_LBUTTONDOWN)] public virtual void WMLButtonDown(ref TWMMouse Message) { ControlState |= TControlState.csLButtonDown | TControlState.csClicked; DoMouseDown(Message, TMouseButton.mbLeft, 0); }
        [MessageMethod(Messages.WM_RBUTTONDOWN)] public virtual void WMRButtonDown(ref TWMMouse Message) { DoMouseDown(Message, TMouseButton.mbRight, 0); }
        [MessageMethod(Messages.WM_LBUTTONDBLCLK)] public virtual void WMLButtonDblClk(ref TWMMouse Message) { DoMouseDown(Message, TMouseButton.mbLeft, TShiftState.ssDouble); if ((ControlStyle & TControlStyle.csDoubleClicks) != 0) DblClick(); }
        [MessageMethod(Messages.WM_MOUSEMOVE)] public virtual void WMMouseMove(ref TWMMouse Message) { MouseMove(KeysToShift(Message.Keys), Message.XPos, Message.YPos); }
        [MessageMethod(Messages.WM_LBUTTONUP)]
        public virtual void WMLButtonUp(ref TWMMouse Message)
        {
            MouseCapture = false;
            bool clicked = (ControlState & TControlState.csClicked) != 0;
            ControlState &= ~(TControlState.csLButtonDown | TControlState.csClicked);
            if (clicked && PtInRect(ClientRect, Message.XPos, Message.YPos)) Click();
            MouseUp(TMouseButton.mbLeft, KeysToShift(Message.Keys), Message.XPos, Message.YPos);
        }
        [MessageMethod(Messages.WM_RBUTTONUP)] public virtual void WMRButtonUp(ref TWMMouse Message) { MouseCapture = false; MouseUp(TMouseButton.mbRight, KeysToShift(Message.Keys), Message.XPos, Message.YPos); }
        [MessageMethod(Messages.WM_CANCELMODE)] public virtual void WMCancelMode(ref TWMNoParams Message) { MouseCapture = false; }
        [MessageMethod(Messages.CM_MOUSELEAVE)] public virtual void CMMouseLeave(ref TMessage Message) { OnMouseLeave?.Invoke(this); }
        [MessageMethod(Messages.CM_MOUSEENTER)] public virtual void CMMouseEnter(ref TMessage Message) { OnMouseEnter?.Invoke(this); }
        [MessageMethod(Messages.CM_ENABLEDCHANGED)] public virtual void CMEnabledChanged(ref TMessage Message) { Invalidate(); }
        [MessageMethod(Messages.CM_FONTCHANGED)] public virtual void CMFontChanged(ref TMessage Message) { Invalidate(); }
        [MessageMethod(Messages.CM_COLORCHANGED)] public virtual void CMColorChanged(ref TMessage Message) { Invalidate(); }
        [MessageMethod(Messages.CM_PARENTFONTCHANGED)]
        public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
        {
            if (FParentFont) { var f = Message.WParamBool ? Message.Font : FParent?.Font; if (f != null) InheritFont(f); }
        }
        [MessageMethod(Messages.CM_BIDIMODECHANGED)] public virtual void CMBiDiModeChanged(ref TMessage Message) { Invalidate(); }
        [MessageMethod(Messages.CM_DESIGNHITTEST)] public virtual void CMDesignHitTest(ref TWMMouse Message) { Message.Result = 0; }
        [MessageMethod(Messages.CM_HINTSHOW)] public virtual void CMHintShow(ref TCMHintInfo Message) { }
        [MessageMethod(Messages.CM_HINTSHOWPAUSE)] public virtual void CMHintShowPause(ref TCMHintShowPause Message) { }

        // --- mouse
        static bool PtInRect(TRect R, int X, int Y) { return X >= R.Left && X < R.Right && Y >= R.Top && Y < R.Bottom; }
        public bool MouseCapture
        {
            get { return FMouseCapture; }
            // The capture is only recorded in CaptureControl, with no window capture set, whereas
            // the VCL also captures the mouse for the parent's window.
            set { FMouseCapture = value; if (value) Units.Controls.CaptureControl = this; else if (Units.Controls.CaptureControl == this) Units.Controls.CaptureControl = null; }
        }
        protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y) { OnMouseDown?.Invoke(this, Button, Shift, X, Y); }
        protected internal virtual void MouseMove(TShiftState Shift, int X, int Y) { OnMouseMove?.Invoke(this, Shift, X, Y); }
        protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y) { OnMouseUp?.Invoke(this, Button, Shift, X, Y); }
        protected internal virtual void Click() { OnClick?.Invoke(this); }
        protected internal virtual void DblClick() { OnDblClick?.Invoke(this); }
        protected internal virtual bool DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos)
        {
            bool handled = false;
            OnMouseWheel?.Invoke(this, Shift, WheelDelta, MousePos, ref handled);
            // This stub calls the down or up handler once per call, and a WheelDelta of 0 counts
            // as up. The VCL sums the deltas and calls them once for each whole WHEEL_DELTA step.
            if (!handled) handled = WheelDelta < 0 ? DoMouseWheelDown(Shift, MousePos) : DoMouseWheelUp(Shift, MousePos);
            return handled;
        }
        protected internal virtual bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos) { bool h = false; OnMouseWheelDown?.Invoke(this, Shift, MousePos, ref h); return h; }
        protected internal virtual bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos) { bool h = false; OnMouseWheelUp?.Invoke(this, Shift, MousePos, ref h); return h; }
        /// <summary>Mouse wheel: what WM_MOUSEWHEEL does for the control under the mouse.</summary>
        public bool MouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos) { return DoMouseWheel(Shift, WheelDelta, MousePos); }

        // --- dragging
        TControl FDragTarget;
        public bool Dragging() { return Units.Controls.DragControl == this; }
        public void BeginDrag(bool Immediate, int Threshold = -1)
        {
            // Immediate and Threshold are ignored, so the drag starts and OnStartDrag fires at
            // once. When Immediate is false, the VCL waits for the mouse to move Threshold pixels.
            Units.Controls.DragControl = this;
            TDragObject obj = null;
            OnStartDrag?.Invoke(this, ref obj);
        }
        public void EndDrag(bool Drop)
        {
            if (Units.Controls.DragControl != this) return;
            Units.Controls.DragControl = null;
            DoEndDrag(Drop ? FDragTarget : null, 0, 0);
        }
        /// <summary>Drops the control being dragged on Target at (X, Y) of Target, as the VCL's drag loop does when the mouse is released.</summary>
        public static bool DragDrop(TControl Target, int X, int Y)
        {
            var src = Units.Controls.DragControl;
            if (src == null || Target == null) return false;
            bool accept = Target.DragOver(src, X, Y, TDragState.dsDragMove);
            src.FDragTarget = accept ? Target : null;
            if (accept) Target.DoDragDrop(src, X, Y);
            Units.Controls.DragControl = null;
            src.DoEndDrag(accept ? Target : null, X, Y);
            return accept;
        }
        protected internal virtual bool DragOver(object Source, int X, int Y, TDragState State)
        {
            bool accept = OnDragOver != null;
            OnDragOver?.Invoke(this, Source, X, Y, State, ref accept);
            return accept;
        }
        protected internal virtual void DoDragDrop(object Source, int X, int Y) { OnDragDrop?.Invoke(this, Source, X, Y); }
        protected internal virtual void DoEndDrag(object Target, int X, int Y) { OnEndDrag?.Invoke(this, Target, X, Y); }

        // --- painting
        public virtual void Invalidate() { FParent?.InvalidateControl(this); }
        public virtual void Update() { FParent?.Update(); }
        public virtual void Repaint() { Invalidate(); Update(); }
        public void Refresh() { Repaint(); }
        /// <summary>Paints a non-windowed control onto its parent's canvas.</summary>
        protected internal virtual void PaintControl(TCanvas Canvas) { }
        public void BringToFront() { if (FParent != null) { FParent.FControls.Remove(this); FParent.FControls.Add(this); } }
        public void SendToBack() { if (FParent != null) { FParent.FControls.Remove(this); FParent.FControls.Insert(0, this); } }
        public virtual void InitiateAction() { }
        /// <summary>Tells the active control of each form around this control to cancel its mode (capture, drag, editor).</summary>
        public void SendCancelMode(TControl Sender)
        {
            for (TControl c = this; c != null; c = c.FParent)
                if (c is TCustomForm f && f.ActiveControl != null) f.ActiveControl.Perform(Messages.CM_CANCELMODE, 0, (object)Sender);
        }
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove && AComponent == PopupMenu) PopupMenu = null;
        }
        public override void Destroy()
        {
            if (Units.Controls.CaptureControl == this) Units.Controls.CaptureControl = null;
            if (Units.Controls.DragControl == this) Units.Controls.DragControl = null;
            Parent = null;
            base.Destroy();
        }
    }

    /// <summary>TGraphicControl: a control without a window, painted on its parent's canvas.</summary>
    public class TGraphicControl : TControl
    {
        protected internal TCanvas FCanvas;
        public TGraphicControl(Component AOwner) : base(AOwner) { var c = new TControlCanvas(); c.Control = this; FCanvas = c; }
        public TCanvas Canvas => FCanvas;
        protected internal virtual void Paint() { }
        protected internal override void PaintControl(TCanvas Canvas) { Paint(); }
    }

    /// <summary>TWinControl: a control with a window handle, children, focus and the keyboard.</summary>
    public class TWinControl : TControl
    {
        internal readonly List<TControl> FControls = new List<TControl>();
        uint FHandle;
        bool FTabStop; TTabOrder FTabOrder = (TTabOrder)(-1);
        bool FCtl3D = true, FParentCtl3D = true;
        bool FInvalid = true;
        public TImeMode ImeMode { get; set; } = TImeMode.imDontCare;
        public string ImeName { get; set; } = string.Empty;
        public bool DoubleBuffered { get; set; }
        public int BorderWidth { get; set; }
        /// <summary>The window that a parentless control lives in (e.g. a popup's desktop).</summary>
        public uint ParentWindow { get; set; }
        public TKeyEvent OnKeyDown { get; set; }
        public TKeyEvent OnKeyUp { get; set; }
        public TKeyPressEvent OnKeyPress { get; set; }
        public TNotifyEvent OnEnter { get; set; }
        public TNotifyEvent OnExit { get; set; }
        public TWinControl(Component AOwner) : base(AOwner) { }

        // --- children
        public int ControlCount => FControls.Count;
        public TControl get_Controls(int Index) { return FControls[Index]; }
        internal void InsertControl(TControl AControl)
        {
            FControls.Add(AControl); AControl.FParent = this;
            if (AControl.ParentFont) AControl.InheritFont(Font);
            if (AControl.ParentColor) { var save = AControl.ParentColor; AControl.Color = Color; AControl.ParentColor = save; }
            if (AControl.ParentShowHint) AControl.ParentShowHint = true;
            if (AControl is TWinControl w && w.FParentCtl3D) w.FCtl3D = FCtl3D;
            AlignControls();
            if (HandleAllocated() && AControl is TWinControl wc && wc.Visible) wc.HandleNeeded();
        }
        internal void RemoveControl(TControl AControl)
        {
            if (AControl is TWinControl w && w.HandleAllocated()) w.DestroyHandle();
            FControls.Remove(AControl); AControl.FParent = null;
            AlignControls();
        }
        public bool ContainsControl(TControl Control) { for (var c = Control; c != null; c = c.FParent) if (c == this) return true; return false; }
        public TControl ControlAtPos(TPoint Pos, bool AllowDisabled)
        {
            for (int i = FControls.Count - 1; i >= 0; i--)
            {
                var c = FControls[i];
                if (c.Visible && (AllowDisabled || c.Enabled) && Pos.X >= c.Left && Pos.X < c.Left + c.Width && Pos.Y >= c.Top && Pos.Y < c.Top + c.Height) return c;
            }
            return null;
        }
        protected internal override void GetChildren(TGetChildProc Proc, Component Root)
        {
            foreach (var c in FControls.ToArray()) if (TComponentHelper.GetOwner(c) == Root) Proc(c);
        }
        bool FAligning;
        /// <summary>Places the aligned children: top, bottom, left, right, then client, as the VCL does.</summary>
        protected internal virtual void AlignControls()
        {
            if (FAligning) return;
            FAligning = true;
            try
            {
                var r = GetClientRect();
                r.Left += BorderWidth; r.Top += BorderWidth; r.Right -= BorderWidth; r.Bottom -= BorderWidth;
                // Children with the same alignment are placed in child-list order here, whereas
                // the VCL orders them by their position. alCustom children are left where they
                // are.
                foreach (var a in new[] { TAlign.alTop, TAlign.alBottom, TAlign.alLeft, TAlign.alRight, TAlign.alClient })
                    foreach (var c in FControls.ToArray())
                    {
                        if (c.Align != a || !c.Visible) continue;
                        switch (a)
                        {
                            case TAlign.alTop: c.SetBounds(r.Left, r.Top, r.Right - r.Left, c.Height); r.Top += c.Height; break;
                            case TAlign.alBottom: c.SetBounds(r.Left, r.Bottom - c.Height, r.Right - r.Left, c.Height); r.Bottom -= c.Height; break;
                            case TAlign.alLeft: c.SetBounds(r.Left, r.Top, c.Width, r.Bottom - r.Top); r.Left += c.Width; break;
                            case TAlign.alRight: c.SetBounds(r.Right - c.Width, r.Top, c.Width, r.Bottom - r.Top); r.Right -= c.Width; break;
                            case TAlign.alClient: c.SetBounds(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top); break;
                        }
                    }
            }
            finally { FAligning = false; }
        }

        // --- the window handle
        public uint Handle { get { HandleNeeded(); return FHandle; } }
        public bool HandleAllocated() { return FHandle != 0; }
        public void HandleNeeded()
        {
            if (FHandle != 0) return;
            if (FParent != null) FParent.HandleNeeded();
            CreateHandle();
        }
        protected internal virtual void CreateHandle()
        {
            if (FHandle != 0) return;
            if (FParent == null && ParentWindow == 0 && !(this is TCustomForm) && !AllowsNoParent())
                throw new EInvalidOperation(string.Format("Control '{0}' has no parent window", Name));
            CreateWnd();
        }
        /// <summary>Whether the control makes its window without a parent (popup lists, hint windows).</summary>
        protected internal virtual bool AllowsNoParent() { return false; }
        /// <summary>Makes the window: hands out a number, registers it, sets its style.</summary>
        protected internal virtual void CreateWnd()
        {
            FHandle = Units.Controls.AllocateHandle(this);
            // The style is always child and visible here, while the VCL builds it from
            // CreateParams.
            Win32.SetWindowLong(FHandle, -16, Win32.WS_CHILD | Win32.WS_VISIBLE);
            foreach (var c in FControls.ToArray()) if (c is TWinControl w && !w.HandleAllocated()) w.CreateHandle();
        }
        protected internal virtual void DestroyWnd() { }
        public void DestroyHandle()
        {
            if (FHandle == 0) return;
            foreach (var c in FControls.ToArray()) if (c is TWinControl w) w.DestroyHandle();
            DestroyWnd();
            Units.Controls.ReleaseHandle(FHandle);
            FHandle = 0;
        }
        public void RecreateWnd() { if (FHandle != 0) { DestroyHandle(); HandleNeeded(); } }
        protected internal override void BoundsChanged()
        {
            if (FHandle != 0) Perform(Messages.WM_SIZE, 0, (Height << 16) | (Width & 0xFFFF));
            AlignControls();
            base.BoundsChanged();
        }

        // --- focus and the keyboard
        public bool TabStop { get { return FTabStop; } set { FTabStop = value; } }
        public TTabOrder TabOrder { get { return FTabOrder; } set { FTabOrder = value; } }
        public bool Ctl3D { get { return FCtl3D; } set { if (FCtl3D != value) { FCtl3D = value; FParentCtl3D = false; Perform(Messages.CM_CTL3DCHANGED, 0, 0); } } }
        public bool stored_Ctl3D() { return !FParentCtl3D; }
        public bool ParentCtl3D { get { return FParentCtl3D; } set { if (FParentCtl3D != value) { FParentCtl3D = value; if (value && FParent != null) { FCtl3D = FParent.Ctl3D; Perform(Messages.CM_CTL3DCHANGED, 0, 0); } } } }
        public bool stored_ParentCtl3D() { return !FParentCtl3D; }
        public virtual bool Focused() { return FHandle != 0 && Units.Controls.FocusedHandle == FHandle; }
        public virtual bool CanFocus()
        {
            for (TControl c = this; c != null; c = c.FParent) if (!c.Visible || !c.Enabled) return false;
            return Forms.GetParentForm(this) != null;
        }
        public virtual void SetFocus()
        {
            // Without a parent form this stub focuses nothing, since CanFocus then returns false.
            // The VCL's SetFocus raises an exception instead, unless ParentWindow is set.
            var form = Forms.GetParentForm(this);
            if (form != null) form.FocusControl(this);
            else if (CanFocus()) SetFocusedHandle();
        }
        internal void SetFocusedHandle()
        {
            var old = Units.Controls.FocusedHandle;
            if (old == Handle) return;
            Units.Controls.FocusedHandle = Handle;
            var prev = Units.Controls.FindControl(old) as TWinControl;
            prev?.Perform(Messages.WM_KILLFOCUS, (int)Handle, 0);
            Perform(Messages.WM_SETFOCUS, (int)old, 0);
        }
        [MessageMethod(Messages.WM_SETFOCUS)] public virtual void WMSetFocus(ref TWMSetFocus Message) { }
        [MessageMethod(Messages.WM_KILLFOCUS)] public virtual void WMKillFocus(ref TWMKillFocus Message) { }
        [MessageMethod(Messages.WM_SIZE)] public virtual void WMSize(ref TWMSize Message) { }
        [MessageMethod(Messages.WM_SETCURSOR)] public virtual void WMSetCursor(ref TWMSetCursor Message) { }
        [MessageMethod(Messages.WM_ERASEBKGND)] public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message) { Message.Result = 1; }
        [MessageMethod(Messages.WM_NCPAINT)] public virtual void WMNCPaint(ref TWMNCPaint Message) { }
        [MessageMethod(Messages.WM_IME_STARTCOMPOSITION)] public virtual void WMIMEStartComp(ref TMessage Message) { }
        [MessageMethod(Messages.WM_PAINT)] public virtual void WMPaint(ref TWMPaint Message) { PaintHandler(); }
        [MessageMethod(Messages.CM_CTL3DCHANGED)] public virtual void CMCtl3DChanged(ref TMessage Message) { foreach (var c in FControls) if (c is TWinControl w && w.FParentCtl3D) { w.FCtl3D = FCtl3D; w.Perform(Messages.CM_CTL3DCHANGED, 0, 0); } Invalidate(); }
        [MessageMethod(Messages.CM_FONTCHANGED)]
        public override void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            foreach (var c in FControls.ToArray()) c.Perform(Messages.CM_PARENTFONTCHANGED, 1, Font);
        }
        /// <summary>
        /// Only KeyDown runs. The parent form's KeyPreview and the menu shortcut checks that the
        /// VCL makes first are not done here.
        /// </summary>
        [MessageMethod(Messages.WM_KEYDOWN)] public virtual void WMKeyDown(ref TWMKey Message) { if (!DoKeyDown(Message)) { } }
        /// <summary>
        /// The shift state comes from the static KeyboardShift, not from the keyboard state the VCL
        /// reads.
        /// </summary>
        [MessageMethod(Messages.WM_KEYUP)] public virtual void WMKeyUp(ref TWMKey Message) { ushort k = Message.CharCode; KeyUp(ref k, Units.Controls.KeyboardShift); Message.CharCode = k; }
        [MessageMethod(Messages.WM_CHAR)] public virtual void WMChar(ref TWMKey Message) { char c = (char)Message.CharCode; KeyPress(ref c); Message.CharCode = c; }
        bool DoKeyDown(TWMKey Message) { ushort k = Message.CharCode; KeyDown(ref k, Units.Controls.KeyboardShift); Message.CharCode = k; return k == 0; }
        protected internal virtual void KeyDown(ref ushort Key, TShiftState Shift) { OnKeyDown?.Invoke(this, ref Key, Shift); }
        protected internal virtual void KeyUp(ref ushort Key, TShiftState Shift) { OnKeyUp?.Invoke(this, ref Key, Shift); }
        protected internal virtual void KeyPress(ref char Key) { OnKeyPress?.Invoke(this, ref Key); }
        protected internal virtual bool DoKeyPress(ref TWMKey Message) { char c = (char)Message.CharCode; KeyPress(ref c); Message.CharCode = c; return c == '\0'; }
        protected internal virtual void DoEnter() { OnEnter?.Invoke(this); }
        protected internal virtual void DoExit() { OnExit?.Invoke(this); }
        /// <summary>Types a key into the control as the keyboard would: WM_KEYDOWN, WM_CHAR for a character, WM_KEYUP.</summary>
        public void SendKey(ushort Key, TShiftState Shift = 0, char Char = '\0')
        {
            var save = Units.Controls.KeyboardShift; Units.Controls.KeyboardShift = Shift;
            try
            {
                var m = new TMessage(Messages.WM_KEYDOWN, Key, 0); WndProc(m);
                if (Char != '\0') WndProc(new TMessage(Messages.WM_CHAR, Char, 0));
                WndProc(new TMessage(Messages.WM_KEYUP, Key, 0));
            }
            finally { Units.Controls.KeyboardShift = save; }
        }

        // --- painting
        internal void InvalidateControl(TControl C) { Invalidate(); }
        /// <summary>
        /// This only sets a flag, so nothing paints until Update or Repaint is called. With the
        /// VCL's Invalidate, Windows sends WM_PAINT later on its own.
        /// </summary>
        public override void Invalidate() { FInvalid = true; }
        public bool Invalidated => FInvalid;
        /// <summary>Paints what is invalid, now: this control and its children.</summary>
        public override void Update() { if (FInvalid && Showing) PaintHandler(); foreach (var c in FControls.ToArray()) if (c is TWinControl w) w.Update(); }
        public override void Repaint() { FInvalid = true; if (Showing) { HandleNeeded(); PaintHandler(); foreach (var c in FControls.ToArray()) if (c is TWinControl w) w.Repaint(); } }
        /// <summary>What WM_PAINT does: the control paints itself, then its non-windowed children.</summary>
        protected internal virtual void PaintHandler()
        {
            FInvalid = false;
            PaintWindow();
            foreach (var c in FControls.ToArray()) if (!(c is TWinControl) && c.Visible) c.PaintControl(ChildCanvas);
        }
        protected internal virtual void PaintWindow() { }
        protected internal virtual TCanvas ChildCanvas => null;
        public override void Destroy()
        {
            foreach (var c in FControls.ToArray()) if (TComponentHelper.GetOwner(c) != this) c.Parent = null;
            DestroyHandle();
            base.Destroy();
        }
    }

    /// <summary>TCustomControl: a windowed control that paints itself on its Canvas.</summary>
    public class TCustomControl : TWinControl
    {
        readonly TControlCanvas FCanvas = new TControlCanvas();
        public TCustomControl(Component AOwner) : base(AOwner) { FCanvas.Control = this; }
        public TCanvas Canvas => FCanvas;
        protected internal override TCanvas ChildCanvas => FCanvas;
        protected internal virtual void Paint() { }
        /// <summary>Each paint starts from a clean canvas: what it records is what the last paint drew.</summary>
        protected internal override void PaintWindow() { FCanvas.Records.Clear(); FCanvas.Lock(); try { Paint(); } finally { FCanvas.Unlock(); } }
    }

    /// <summary>The Win32 calls the stand-in itself makes on the Win32 stand-in.</summary>
    internal static class Win32
    {
        public const int WS_CHILD = 0x40000000, WS_VISIBLE = 0x10000000, WS_HSCROLL = 0x00100000, WS_VSCROLL = 0x00200000, WS_POPUP = unchecked((int)0x80000000);
        public delegate int WndProcCallback(uint hWnd, uint Msg, int wParam, int lParam);
        [DllImport("user32.dll")] public static extern void StubSetWndProc(WndProcCallback Proc);
        [DllImport("user32.dll")] public static extern void StubDestroyWindow(uint hWnd);
        [DllImport("user32.dll")] public static extern int SetWindowLong(uint hWnd, int Index, int Value);
        [DllImport("user32.dll")] public static extern int GetWindowLong(uint hWnd, int Index);
        [DllImport("user32.dll")] public static extern int ShowScrollBar(uint hWnd, int Bar, LongBool Show);
        [DllImport("user32.dll")] public static extern int SetScrollInfo(uint hWnd, int Bar, ref tagSCROLLINFO Info, LongBool Redraw);
        [DllImport("user32.dll")] public static extern LongBool GetScrollInfo(uint hWnd, int Bar, ref tagSCROLLINFO Info);
        [DllImport("user32.dll")] public static extern LongBool PeekMessage(out tagMSG Msg, uint hWnd, uint Min, uint Max, uint Remove);
        [DllImport("user32.dll")] public static extern int PostMessage(uint hWnd, uint Msg, int wParam, int lParam);
        [DllImport("user32.dll")] public static extern uint SetCapture(uint hWnd);
        [DllImport("user32.dll")] public static extern LongBool ReleaseCapture();
        [DllImport("user32.dll")] public static extern uint SetFocus(uint hWnd);
        [DllImport("user32.dll")] public static extern uint GetTickCount();
    }
}

namespace Borland.Vcl.Units
{
    /// <summary>The Controls unit: the window table, focus, capture, the mouse and modal results.</summary>
    public sealed partial class Controls
    {
        public const int CM_DESIGNHITTEST = Messages.CM_DESIGNHITTEST;
        public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7, mrAll = 8, mrNoToAll = 9, mrYesToAll = 10;
        public const TCursor crDefault = TCursor.crDefault, crHSplit = TCursor.crHSplit, crVSplit = TCursor.crVSplit, crDrag = TCursor.crDrag, crMultiDrag = TCursor.crMultiDrag;
        static readonly Dictionary<uint, TWinControl> Windows = new Dictionary<uint, TWinControl>();
        static uint NextHandle = 0x10100;
        static readonly Win32.WndProcCallback Callback = WindowProc;
        static bool Hooked;
        internal static uint FocusedHandle;
        internal static TControl CaptureControl;
        internal static TControl DragControl;
        /// <summary>The shift keys held while the stand-in types a key.</summary>
        public static TShiftState KeyboardShift;
        public static readonly TMouse Mouse = new TMouse();

        internal static uint AllocateHandle(TWinControl Control)
        {
            if (!Hooked) { Win32.StubSetWndProc(Callback); Hooked = true; }
            lock (Windows) { var h = NextHandle += 4; Windows[h] = Control; return h; }
        }
        internal static void ReleaseHandle(uint Handle)
        {
            lock (Windows) Windows.Remove(Handle);
            Win32.StubDestroyWindow(Handle);
            if (FocusedHandle == Handle) FocusedHandle = 0;
        }
        public static TWinControl FindControl(uint Handle) { lock (Windows) return Windows.TryGetValue(Handle, out var c) ? c : null; }
        /// <summary>SendMessage from the Win32 stand-in lands here and goes to the control's window procedure.</summary>
        static int WindowProc(uint hWnd, uint Msg, int wParam, int lParam)
        {
            var c = FindControl(hWnd);
            return c == null ? 0 : c.Perform((int)Msg, wParam, lParam);
        }
        /// <summary>Delivers the messages posted to the stand-in's windows; true while there were any.</summary>
        public static bool DeliverPosted()
        {
            bool any = false;
            while (Win32.PeekMessage(out var m, 0, 0, 0, 1))
            {
                any = true;
                var c = FindControl(m.hwnd);
                c?.Perform((int)m.message, m.wParam, m.lParam);
            }
            return any;
        }

        public static void ChangeBiDiModeAlignment(ref TAlignment Alignment)
        {
            if (Alignment == TAlignment.taLeftJustify) Alignment = TAlignment.taRightJustify;
            else if (Alignment == TAlignment.taRightJustify) Alignment = TAlignment.taLeftJustify;
        }
        /// <summary>
        /// Both IME calls do nothing here, while the VCL applies the mode and name to the window's
        /// input.
        /// </summary>
        public static void SetImeMode(uint hWnd, TImeMode Mode) { }
        public static void SetImeName(string Name) { }
        /// <summary>
        /// Both lookups always give null here, unlike the VCL, which returns the control at the
        /// screen point.
        /// </summary>
        public static TControl FindDragTarget(TPoint Pos, bool AllowDisabled) { return null; }
        public static TWinControl FindVCLWindow(TPoint Pos) { return null; }
    }

    /// <summary>The mouse: where it is and what is under it.</summary>
    public class TMouse
    {
        public TPoint CursorPos;
        public TControl Capture => Controls.CaptureControl;
        /// <summary>
        /// These values are fixed here, while the VCL asks the system for mouse and wheel presence
        /// and for the wheel's scroll lines.
        /// </summary>
        public bool MousePresent => true;
        public bool WheelPresent => true;
        public int WheelScrollLines => 3;
        public int DragThreshold = 5;
        public bool DragImmediate = true;
    }
}
