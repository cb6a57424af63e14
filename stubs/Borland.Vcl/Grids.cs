// Stand-in for VCL.NET's Grids unit: TCustomGrid (cells, rectangles, scrolling, selection, sizing and moving computed from its sizes) and its in-place editor TInplaceEdit.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    /// <summary>
    /// The grid's geometry, selection, scrolling, sizing, moving and in-place editing are computed
    /// from the column widths, row heights and client size, largely as the VCL grid does. Painting
    /// goes through the Canvas, and the in-place editor follows the current cell. Where the VCL
    /// grid relies on Windows services, this version does less, as noted at those points: no drag
    /// timer, no partial repaints or window scrolling, and no xor-drawn sizing line.
    /// </summary>
    public enum TGridState { gsNormal, gsSelecting, gsRowSizing, gsColSizing, gsRowMoving, gsColMoving }
    [Flags] public enum TGridDrawState { gdSelected = 1, gdFocused = 2, gdFixed = 4 }
    [Flags]
    public enum TGridOptions
    {
        goFixedVertLine = 1, goFixedHorzLine = 2, goVertLine = 4, goHorzLine = 8, goRangeSelect = 16, goDrawFocusSelected = 32, goRowSizing = 64, goColSizing = 128,
        goRowMoving = 256, goColMoving = 512, goEditing = 1024, goTabs = 2048, goRowSelect = 4096, goAlwaysShowEditor = 8192, goThumbTracking = 16384
    }
    [Flags] public enum TGridScrollDirection { sdLeft = 1, sdRight = 2, sdUp = 4, sdDown = 8 }
    public delegate int TGetExtentsFunc(int Index);

    public struct TGridCoord { public int X, Y; public TGridCoord(int X, int Y) { this.X = X; this.Y = Y; } public override string ToString() { return "(" + X + "," + Y + ")"; } }
    public struct TGridRect
    {
        public int Left, Top, Right, Bottom;
        public TGridCoord TopLeft { get { return new TGridCoord(Left, Top); } set { Left = value.X; Top = value.Y; } }
        public TGridCoord BottomRight { get { return new TGridCoord(Right, Bottom); } set { Right = value.X; Bottom = value.Y; } }
        public override string ToString() { return "(" + Left + "," + Top + "," + Right + "," + Bottom + ")"; }
    }
    public struct TGridAxisDrawInfo
    {
        public int EffectiveLineWidth, FixedBoundary, GridBoundary, GridExtent, LastFullVisibleCell, FullVisBoundary, FixedCellCount, FirstGridCell, GridCellCount;
        public TGetExtentsFunc GetExtent;
    }
    public struct TGridDrawInfo { public TGridAxisDrawInfo Horz, Vert; }

    public class EInvalidGridOperation : Exception { public EInvalidGridOperation(string Msg) : base(Msg) { } }

    /// <summary>TCustomGrid: a grid of cells drawn through DrawCell, with a current cell, a selection, sizing, moving, scrolling and an in-place editor.</summary>
    public class TCustomGrid : TCustomControl
    {
        const int SB_HORZ = 0, SB_VERT = 1, MaxShortInt = 127;
        TGridCoord FAnchor, FCurrent, FTopLeft;
        TBorderStyle FBorderStyle = TBorderStyle.bsSingle;
        bool FCanEditModify = true, FEditorMode, FUpdatingEditor;
        int FColCount = 5, FRowCount = 5, FFixedCols = 1, FFixedRows = 1, FDefaultColWidth = 64, FDefaultRowHeight = 24, FGridLineWidth = 1;
        int[] FColWidths, FRowHeights; bool[] FTabStops;
        TColor FFixedColor = TColor.clBtnFace;
        TGridOptions FOptions = TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine | TGridOptions.goRangeSelect;
        TScrollStyle FScrollBars = TScrollStyle.ssBoth;
        int FSizingIndex, FSizingPos, FSizingOfs, FMoveIndex, FMovePos, FInplaceCol = -1, FInplaceRow = -1;
        TPoint FHitTest;
        TInplaceEdit FInplaceEdit;
        protected internal TGridState FGridState;
        protected internal TGridOptions DesignOptionsBoost = TGridOptions.goColSizing | TGridOptions.goRowSizing;
        [DllImport("user32.dll")] static extern uint SetCursor(uint hCursor);
        [DllImport("user32.dll")] static extern uint LoadCursor(int hInstance, int CursorName);

        public TCustomGrid(Component AOwner) : base(AOwner)
        {
            ControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csOpaque | TControlStyle.csDoubleClicks;
            Color = TColor.clWindow; ParentColor = false; TabStop = true;
            SetBounds(Left, Top, FColCount * FDefaultColWidth, FRowCount * FDefaultRowHeight);
            Initialize();
        }

        // --- properties
        protected internal TBorderStyle BorderStyle { get { return FBorderStyle; } set { if (FBorderStyle != value) { FBorderStyle = value; InvalidateGrid(); if (HandleAllocated()) Perform(Messages.WM_SIZE, 0, (Height << 16) | (Width & 0xFFFF)); } } }
        protected internal int Col { get { return FCurrent.X; } set { if (Col != value) FocusCell(value, Row, true); } }
        protected internal int Row { get { return FCurrent.Y; } set { if (Row != value) FocusCell(Col, value, true); } }
        protected internal int LeftCol { get { return FTopLeft.X; } set { if (FTopLeft.X != value) MoveTopLeft(value, TopRow); } }
        protected internal int TopRow { get { return FTopLeft.Y; } set { if (FTopLeft.Y != value) MoveTopLeft(LeftCol, value); } }
        protected internal int ColCount
        {
            get { return FColCount; }
            set
            {
                if (FColCount == value) return;
                if (value < 1) value = 1;
                if (value <= FixedCols) FixedCols = value - 1;
                ChangeSize(value, RowCount);
                if ((FOptions & TGridOptions.goRowSelect) != 0) { FAnchor.X = ColCount - 1; Invalidate(); }
            }
        }
        protected internal int RowCount
        {
            get { return FRowCount; }
            set { if (FRowCount == value) return; if (value < 1) value = 1; if (value <= FixedRows) FixedRows = value - 1; ChangeSize(ColCount, value); }
        }
        protected internal int FixedCols
        {
            get { return FFixedCols; }
            set
            {
                if (FFixedCols == value) return;
                if (value < 0) throw new EInvalidGridOperation("Grid index out of range");
                if (value >= ColCount) throw new EInvalidGridOperation("Fixed column count must be less than column count");
                FFixedCols = value; Initialize(); InvalidateGrid();
            }
        }
        protected internal int FixedRows
        {
            get { return FFixedRows; }
            set
            {
                if (FFixedRows == value) return;
                if (value < 0) throw new EInvalidGridOperation("Grid index out of range");
                if (value >= RowCount) throw new EInvalidGridOperation("Fixed row count must be less than row count");
                FFixedRows = value; Initialize(); InvalidateGrid();
            }
        }
        protected internal TColor FixedColor { get { return FFixedColor; } set { if (FFixedColor != value) { FFixedColor = value; InvalidateGrid(); } } }
        protected internal int DefaultColWidth { get { return FDefaultColWidth; } set { FColWidths = null; FDefaultColWidth = value; ColWidthsChanged(); InvalidateGrid(); } }
        protected internal int DefaultRowHeight { get { return FDefaultRowHeight; } set { FRowHeights = null; FDefaultRowHeight = value; RowHeightsChanged(); InvalidateGrid(); } }
        protected internal bool DefaultDrawing { get; set; } = true;
        protected internal int GridLineWidth { get { return FGridLineWidth; } set { if (FGridLineWidth != value) { FGridLineWidth = value; InvalidateGrid(); } } }
        protected internal TGridOptions Options
        {
            get { return FOptions; }
            set
            {
                if (FOptions == value) return;
                if ((value & TGridOptions.goRowSelect) != 0) value &= ~TGridOptions.goAlwaysShowEditor;
                FOptions = value;
                if (!FEditorMode) { if ((value & TGridOptions.goAlwaysShowEditor) != 0) ShowEditor(); else HideEditor(); }
                if ((value & TGridOptions.goRowSelect) != 0) MoveCurrent(Col, Row, true, false);
                InvalidateGrid();
            }
        }
        protected internal TScrollStyle ScrollBars { get { return FScrollBars; } set { if (FScrollBars != value) { FScrollBars = value; ShowScrollBars(); UpdateScrollRange(); } } }
        protected internal bool EditorMode { get { return FEditorMode; } set { if (!value) HideEditor(); else { ShowEditor(); FInplaceEdit?.Deselect(); } } }
        protected internal TInplaceEdit InplaceEditor => FInplaceEdit;
        protected internal TGridRect Selection
        {
            get { return GridRect(FCurrent, FAnchor); }
            set { var old = Selection; FAnchor = value.TopLeft; FCurrent = value.BottomRight; SelectionMoved(old); }
        }
        protected internal int VisibleColCount { get { var d = new TGridDrawInfo(); CalcDrawInfo(ref d); return d.Horz.LastFullVisibleCell - LeftCol + 1; } }
        protected internal int VisibleRowCount { get { var d = new TGridDrawInfo(); CalcDrawInfo(ref d); return d.Vert.LastFullVisibleCell - TopRow + 1; } }
        protected internal int GridWidth { get { var d = new TGridDrawInfo(); CalcDrawInfo(ref d); return d.Horz.GridBoundary; } }
        protected internal int GridHeight { get { var d = new TGridDrawInfo(); CalcDrawInfo(ref d); return d.Vert.GridBoundary; } }
        protected internal TPoint HitTest => FHitTest;
        protected internal int get_ColWidths(int Index) { return FColWidths == null || Index < 0 || Index >= ColCount ? DefaultColWidth : FColWidths[Index]; }
        protected internal void set_ColWidths(int Index, int Value)
        {
            if (FColWidths == null) FColWidths = Extents(null, ColCount, DefaultColWidth);
            if (Index < 0 || Index >= ColCount) throw new EInvalidGridOperation("Grid index out of range");
            if (Value != FColWidths[Index]) { FColWidths[Index] = Value; InvalidateGrid(); ColWidthsChanged(); }
        }
        protected internal int get_RowHeights(int Index) { return FRowHeights == null || Index < 0 || Index >= RowCount ? DefaultRowHeight : FRowHeights[Index]; }
        protected internal void set_RowHeights(int Index, int Value)
        {
            if (FRowHeights == null) FRowHeights = Extents(null, RowCount, DefaultRowHeight);
            if (Index < 0 || Index >= RowCount) throw new EInvalidGridOperation("Grid index out of range");
            if (Value != FRowHeights[Index]) { FRowHeights[Index] = Value; InvalidateGrid(); RowHeightsChanged(); }
        }
        protected internal bool get_TabStops(int Index) { return FTabStops == null || Index < 0 || Index >= ColCount || FTabStops[Index]; }
        protected internal void set_TabStops(int Index, bool Value)
        {
            if (FTabStops == null) { FTabStops = new bool[ColCount]; for (int i = 0; i < ColCount; i++) FTabStops[i] = true; }
            if (Index < 0 || Index >= ColCount) throw new EInvalidGridOperation("Grid index out of range");
            FTabStops[Index] = Value;
        }
        static int[] Extents(int[] Old, int Count, int Default)
        {
            var a = new int[Count];
            for (int i = 0; i < Count; i++) a[i] = Old != null && i < Old.Length ? Old[i] : Default;
            return a;
        }
        static TGridRect GridRect(TGridCoord A, TGridCoord B)
        {
            return new TGridRect { Left = Math.Min(A.X, B.X), Right = Math.Max(A.X, B.X), Top = Math.Min(A.Y, B.Y), Bottom = Math.Max(A.Y, B.Y) };
        }
        static bool PointInGridRect(int Col, int Row, TGridRect R) { return Col >= R.Left && Col <= R.Right && Row >= R.Top && Row <= R.Bottom; }
        /// <summary>The client area: the window less its border.</summary>
        protected internal override TRect GetClientRect()
        {
            // In this stub only the border (2 pixels with Ctl3D, 1 without) is taken off. Scroll
            // bars are not subtracted. In the VCL the client area comes from Windows, which also
            // leaves out visible scroll bars, so this grid can count a row or column as visible
            // when it is under a scroll bar.
            int b = FBorderStyle == TBorderStyle.bsSingle ? (Ctl3D ? 2 : 1) : 0;
            return new TRect(0, 0, Math.Max(0, Width - 2 * b), Math.Max(0, Height - 2 * b));
        }

        // --- geometry
        protected internal void CalcFixedInfo(ref TGridDrawInfo DrawInfo)
        {
            CalcFixedAxis(ref DrawInfo.Horz, TGridOptions.goFixedVertLine | TGridOptions.goVertLine, FixedCols, LeftCol, ColCount, get_ColWidths);
            CalcFixedAxis(ref DrawInfo.Vert, TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine, FixedRows, TopRow, RowCount, get_RowHeights);
        }
        void CalcFixedAxis(ref TGridAxisDrawInfo Axis, TGridOptions LineOptions, int FixedCount, int FirstCell, int CellCount, TGetExtentsFunc GetExtentFunc)
        {
            Axis.EffectiveLineWidth = (LineOptions & Options) == 0 ? 0 : GridLineWidth;
            Axis.FixedBoundary = 0;
            for (int i = 0; i < FixedCount; i++) Axis.FixedBoundary += GetExtentFunc(i) + Axis.EffectiveLineWidth;
            Axis.FixedCellCount = FixedCount; Axis.FirstGridCell = FirstCell; Axis.GridCellCount = CellCount; Axis.GetExtent = GetExtentFunc;
        }
        protected internal void CalcDrawInfo(ref TGridDrawInfo DrawInfo) { CalcDrawInfoXY(ref DrawInfo, ClientWidth, ClientHeight); }
        protected internal void CalcDrawInfoXY(ref TGridDrawInfo DrawInfo, int UseWidth, int UseHeight)
        {
            CalcFixedInfo(ref DrawInfo);
            CalcAxis(ref DrawInfo.Horz, UseWidth);
            CalcAxis(ref DrawInfo.Vert, UseHeight);
        }
        static void CalcAxis(ref TGridAxisDrawInfo A, int UseExtent)
        {
            A.GridExtent = UseExtent; A.GridBoundary = A.FixedBoundary; A.FullVisBoundary = A.FixedBoundary; A.LastFullVisibleCell = A.FirstGridCell;
            for (int i = A.FirstGridCell; i < A.GridCellCount; i++)
            {
                A.GridBoundary += A.GetExtent(i) + A.EffectiveLineWidth;
                if (A.GridBoundary > A.GridExtent + A.EffectiveLineWidth) { A.GridBoundary = A.GridExtent; break; }
                A.LastFullVisibleCell = i; A.FullVisBoundary = A.GridBoundary;
            }
        }
        TGridCoord CalcMaxTopLeft(TGridCoord Coord, TGridDrawInfo DrawInfo) { return new TGridCoord(CalcMaxCell(DrawInfo.Horz, Coord.X), CalcMaxCell(DrawInfo.Vert, Coord.Y)); }
        static int CalcMaxCell(TGridAxisDrawInfo A, int Start)
        {
            int result = Start, line = A.GridExtent + A.EffectiveLineWidth;
            for (int i = Start; i >= A.FixedCellCount; i--)
            {
                int extent = A.GetExtent(i);
                if (extent <= 0) continue;
                line -= extent + A.EffectiveLineWidth;
                if (line < A.FixedBoundary) { if (result == Start && A.GetExtent(Start) <= 0) result = i; break; }
                result = i;
            }
            return result;
        }
        TGridCoord CalcCoordFromPoint(int X, int Y, TGridDrawInfo DrawInfo)
        {
            return new TGridCoord(CoordOnAxis(DrawInfo.Horz, UseRightToLeftAlignment() ? ClientWidth - X : X), CoordOnAxis(DrawInfo.Vert, Y));
        }
        static int CoordOnAxis(TGridAxisDrawInfo A, int N)
        {
            int start, stop, line;
            if (N < A.FixedBoundary) { start = 0; stop = A.FixedCellCount - 1; line = 0; }
            else { start = A.FirstGridCell; stop = A.GridCellCount - 1; line = A.FixedBoundary; }
            for (int i = start; i <= stop; i++) { line += A.GetExtent(i) + A.EffectiveLineWidth; if (N < line) return i; }
            return -1;
        }
        public TGridCoord MouseCoord(int X, int Y)
        {
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            var r = CalcCoordFromPoint(X, Y, d);
            if (r.X < 0) r.Y = -1; else if (r.Y < 0) r.X = -1;
            return r;
        }
        protected internal TRect CellRect(int ACol, int ARow) { return BoxRect(ACol, ARow, ACol, ARow); }
        protected internal TRect BoxRect(int ALeft, int ATop, int ARight, int ABottom)
        {
            return GridRectToScreenRect(new TGridRect { Left = ALeft, Top = ATop, Right = ARight, Bottom = ABottom }, false);
        }
        TRect GridRectToScreenRect(TGridRect G, bool IncludeLine)
        {
            var r = new TRect();
            if (G.Left > G.Right || G.Top > G.Bottom) return r;
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            if (G.Left > d.Horz.LastFullVisibleCell + 1 || G.Top > d.Vert.LastFullVisibleCell + 1) return r;
            if (ScreenAxis(d.Horz, G.Left, G.Right, out r.Left, out r.Right, IncludeLine))
            {
                if (!ScreenAxis(d.Vert, G.Top, G.Bottom, out r.Top, out r.Bottom, IncludeLine)) r = new TRect();
            }
            else r = new TRect();
            if (UseRightToLeftAlignment() && Canvas.CanvasOrientation == TCanvasOrientation.coLeftToRight) { int hold = r.Left; r.Left = ClientWidth - r.Right; r.Right = ClientWidth - hold; }
            return r;
        }
        static int LinePos(TGridAxisDrawInfo A, int Line)
        {
            int result = 0, start;
            if (Line < A.FixedCellCount) start = 0;
            else { if (Line >= A.FirstGridCell) result = A.FixedBoundary; start = A.FirstGridCell; }
            for (int i = start; i < Line; i++) { result += A.GetExtent(i) + A.EffectiveLineWidth; if (result > A.GridExtent) return 0; }
            return result;
        }
        static bool ScreenAxis(TGridAxisDrawInfo A, int Min, int Max, out int ScreenMin, out int ScreenMax, bool IncludeLine)
        {
            ScreenMin = ScreenMax = 0;
            if (Min >= A.FixedCellCount && Min < A.FirstGridCell) { if (Max < A.FirstGridCell) return false; Min = A.FirstGridCell; }
            if (Max > A.LastFullVisibleCell)
            {
                Max = A.LastFullVisibleCell;
                if (Max < A.GridCellCount - 1) Max++;
                if (LinePos(A, Max) == 0) Max--;
            }
            ScreenMin = LinePos(A, Min);
            ScreenMax = LinePos(A, Max);
            if (ScreenMax == 0) ScreenMax = ScreenMin + A.GetExtent(Min); else ScreenMax += A.GetExtent(Max);
            if (ScreenMax > A.GridExtent) ScreenMax = A.GridExtent;
            if (IncludeLine) ScreenMax += A.EffectiveLineWidth;
            return true;
        }
        protected internal void ChangeGridOrientation(bool RightToLeftOrientation)
        {
            Canvas.CanvasOrientation = RightToLeftOrientation ? TCanvasOrientation.coRightToLeft : TCanvasOrientation.coLeftToRight;
        }

        // --- invalidation
        protected internal void InvalidateGrid() { Invalidate(); }
        protected internal void InvalidateCell(int ACol, int ARow) { InvalidateRect(new TGridRect { Left = ACol, Top = ARow, Right = ACol, Bottom = ARow }); }
        protected internal void InvalidateCol(int ACol) { if (HandleAllocated()) InvalidateRect(new TGridRect { Left = ACol, Top = 0, Right = ACol, Bottom = TopRow + VisibleRowCount + 1 }); }
        protected internal void InvalidateRow(int ARow) { if (HandleAllocated()) InvalidateRect(new TGridRect { Left = 0, Top = ARow, Right = LeftCol + VisibleColCount + 1, Bottom = ARow }); }
        /// <summary>
        /// In this stub any non-empty cell range repaints the whole control. The VCL invalidates
        /// only that range's screen rectangle, so DrawCell is called here for every visible cell
        /// after any selection or cell change.
        /// </summary>
        void InvalidateRect(TGridRect R) { if (HandleAllocated() && !Types.IsRectEmpty(GridRectToScreenRect(R, true))) Invalidate(); }
        void SelectionMoved(TGridRect OldSel) { if (HandleAllocated()) { InvalidateRect(OldSel); InvalidateRect(Selection); } }

        // --- current cell, selection and scrolling
        void Initialize()
        {
            FTopLeft = new TGridCoord(FixedCols, FixedRows); FCurrent = FTopLeft; FAnchor = FCurrent;
            if ((Options & TGridOptions.goRowSelect) != 0) FAnchor.X = ColCount - 1;
        }
        void ChangeSize(int NewColCount, int NewRowCount)
        {
            int oldCols = FColCount, oldRows = FRowCount;
            FColCount = NewColCount; FRowCount = NewRowCount;
            if (FixedCols > NewColCount) FFixedCols = NewColCount - 1;
            if (FixedRows > NewRowCount) FFixedRows = NewRowCount - 1;
            if (FColWidths != null) FColWidths = Extents(FColWidths, ColCount, DefaultColWidth);
            if (FTabStops != null) { var t = new bool[ColCount]; for (int i = 0; i < t.Length; i++) t[i] = i >= FTabStops.Length || FTabStops[i]; FTabStops = t; }
            if (FRowHeights != null) FRowHeights = Extents(FRowHeights, RowCount, DefaultRowHeight);
            var coord = FCurrent;
            if (Row >= RowCount) coord.Y = RowCount - 1;
            if (Col >= ColCount) coord.X = ColCount - 1;
            if (FCurrent.X != coord.X || FCurrent.Y != coord.Y) MoveCurrent(coord.X, coord.Y, true, true);
            if (FAnchor.X != coord.X || FAnchor.Y != coord.Y) MoveAnchor(coord);
            ClampTopLeft();
            InvalidateGrid();
            UpdateScrollRange();
            SizeChanged(oldCols, oldRows);
        }
        /// <summary>Keeps TopRow/LeftCol within what the grid can scroll to.</summary>
        void ClampTopLeft()
        {
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            var max = CalcMaxTopLeft(new TGridCoord(ColCount - 1, RowCount - 1), d);
            var old = FTopLeft;
            FTopLeft.X = Math.Max(FixedCols, Math.Min(FTopLeft.X, max.X));
            FTopLeft.Y = Math.Max(FixedRows, Math.Min(FTopLeft.Y, max.Y));
            if (old.X != FTopLeft.X || old.Y != FTopLeft.Y) TopLeftMoved(old);
        }
        protected internal void MoveColRow(int ACol, int ARow, bool MoveAnchor, bool Show) { MoveCurrent(ACol, ARow, MoveAnchor, Show); }
        void MoveCurrent(int ACol, int ARow, bool MoveAnchor, bool Show)
        {
            if (ACol < 0 || ARow < 0 || ACol >= ColCount || ARow >= RowCount) throw new EInvalidGridOperation("Grid index out of range");
            if (!SelectCell(ACol, ARow)) return;
            var oldSel = Selection; var oldCurrent = FCurrent;
            FCurrent = new TGridCoord(ACol, ARow);
            if ((Options & TGridOptions.goAlwaysShowEditor) == 0) HideEditor();
            if (MoveAnchor || (Options & TGridOptions.goRangeSelect) == 0)
            {
                FAnchor = FCurrent;
                if ((Options & TGridOptions.goRowSelect) != 0) FAnchor.X = ColCount - 1;
            }
            if ((Options & TGridOptions.goRowSelect) != 0) FCurrent.X = FixedCols;
            if (Show) ClampInView(FCurrent);
            SelectionMoved(oldSel);
            InvalidateCell(oldCurrent.X, oldCurrent.Y);
            InvalidateCell(ACol, ARow);
        }
        void MoveAnchor(TGridCoord NewAnchor)
        {
            if ((Options & (TGridOptions.goRangeSelect | TGridOptions.goEditing)) == TGridOptions.goRangeSelect)
            {
                var oldSel = Selection;
                FAnchor = NewAnchor;
                if ((Options & TGridOptions.goRowSelect) != 0) FAnchor.X = ColCount - 1;
                ClampInView(NewAnchor);
                SelectionMoved(oldSel);
            }
            else MoveCurrent(NewAnchor.X, NewAnchor.Y, true, true);
        }
        protected internal void FocusCell(int ACol, int ARow, bool MoveAnchor) { MoveCurrent(ACol, ARow, MoveAnchor, true); UpdateEdit(); Click(); }
        protected internal void ClampInView(TGridCoord Coord)
        {
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            if (Coord.X > d.Horz.LastFullVisibleCell || Coord.Y > d.Vert.LastFullVisibleCell || Coord.X < LeftCol || Coord.Y < TopRow)
            {
                var old = FTopLeft; var max = CalcMaxTopLeft(Coord, d);
                if (Coord.X < LeftCol) FTopLeft.X = Coord.X; else if (Coord.X > d.Horz.LastFullVisibleCell) FTopLeft.X = max.X;
                if (Coord.Y < TopRow) FTopLeft.Y = Coord.Y; else if (Coord.Y > d.Vert.LastFullVisibleCell) FTopLeft.Y = max.Y;
                TopLeftMoved(old);
            }
        }
        void MoveTopLeft(int ALeft, int ATop)
        {
            if (ALeft == FTopLeft.X && ATop == FTopLeft.Y) return;
            var old = FTopLeft; FTopLeft = new TGridCoord(ALeft, ATop);
            TopLeftMoved(old);
        }
        /// <summary>
        /// In this stub the whole grid is always invalidated. The VCL scrolls the window contents
        /// (ScrollWindow) for small moves and repaints only the uncovered part.
        /// </summary>
        void TopLeftMoved(TGridCoord OldTopLeft) { UpdateScrollPos(); InvalidateGrid(); TopLeftChanged(); }
        protected internal virtual void TopLeftChanged() { if (FEditorMode && FInplaceEdit != null) FInplaceEdit.UpdateLoc(CellRect(Col, Row)); }
        protected internal virtual bool SelectCell(int ACol, int ARow) { return true; }
        protected internal virtual void SizeChanged(int OldColCount, int OldRowCount) { }
        protected internal virtual void ColWidthsChanged() { UpdateScrollRange(); UpdateEdit(); }
        protected internal virtual void RowHeightsChanged() { UpdateScrollRange(); UpdateEdit(); }
        protected internal virtual void TimedScroll(TGridScrollDirection Direction)
        {
            var a = FAnchor;
            if ((Direction & TGridScrollDirection.sdLeft) != 0 && FAnchor.X > FixedCols) a.X--;
            if ((Direction & TGridScrollDirection.sdRight) != 0 && FAnchor.X < ColCount - 1) a.X++;
            if ((Direction & TGridScrollDirection.sdUp) != 0 && FAnchor.Y > FixedRows) a.Y--;
            if ((Direction & TGridScrollDirection.sdDown) != 0 && FAnchor.Y < RowCount - 1) a.Y++;
            if (a.X != FAnchor.X || a.Y != FAnchor.Y) MoveAnchor(a);
        }

        // --- scroll bars
        void ShowScrollBars()
        {
            if (!HandleAllocated()) return;
            if (FScrollBars == TScrollStyle.ssNone || FScrollBars == TScrollStyle.ssVertical) Win32.ShowScrollBar(Handle, SB_HORZ, false);
            if (FScrollBars == TScrollStyle.ssNone || FScrollBars == TScrollStyle.ssHorizontal) Win32.ShowScrollBar(Handle, SB_VERT, false);
        }
        static tagSCROLLINFO ScrollInfo(uint Mask) { return new tagSCROLLINFO { cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO)), fMask = Mask }; }
        /// <summary>Sets the scroll bars' ranges: 0..127 on an axis that can scroll, none else; keeps the top-left cell within reach.</summary>
        protected internal void UpdateScrollRange()
        {
            if (FScrollBars == TScrollStyle.ssNone || !HandleAllocated() || !Showing) return;
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            var max = CalcMaxTopLeft(new TGridCoord(ColCount - 1, RowCount - 1), d);
            var old = FTopLeft;
            if (FScrollBars != TScrollStyle.ssVertical) { SetRange(SB_HORZ, FixedCols < max.X); if (FTopLeft.X > max.X) FTopLeft.X = Math.Max(FixedCols, max.X); }
            if (FScrollBars != TScrollStyle.ssHorizontal) { SetRange(SB_VERT, FixedRows < max.Y); if (FTopLeft.Y > max.Y) FTopLeft.Y = Math.Max(FixedRows, max.Y); }
            UpdateScrollPos();
            if (old.X != FTopLeft.X || old.Y != FTopLeft.Y) TopLeftMoved(old);
        }
        void SetRange(int Bar, bool Scrolls)
        {
            var si = ScrollInfo(1); si.nMin = 0; si.nMax = Scrolls ? MaxShortInt : 0;
            Win32.SetScrollInfo(Handle, Bar, ref si, true);
            Win32.ShowScrollBar(Handle, Bar, Scrolls);
        }
        protected internal void UpdateScrollPos()
        {
            if (!HandleAllocated() || FScrollBars == TScrollStyle.ssNone) return;
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            var max = CalcMaxTopLeft(new TGridCoord(ColCount - 1, RowCount - 1), d);
            if (FScrollBars != TScrollStyle.ssVertical) SetScrollPos(SB_HORZ, MulDiv(FTopLeft.X - FixedCols, MaxShortInt, max.X - FixedCols));
            if (FScrollBars != TScrollStyle.ssHorizontal) SetScrollPos(SB_VERT, MulDiv(FTopLeft.Y - FixedRows, MaxShortInt, max.Y - FixedRows));
        }
        static int MulDiv(int A, int B, int C) { return C == 0 ? 0 : (int)((long)A * B / C); }
        void SetScrollPos(int Bar, int Value)
        {
            if (UseRightToLeftAlignment() && Bar == SB_HORZ) Value = MaxShortInt - Value;
            var si = ScrollInfo(4);
            Win32.GetScrollInfo(Handle, Bar, ref si);
            if (si.nPos != Value) { si = ScrollInfo(4); si.nPos = Value; Win32.SetScrollInfo(Handle, Bar, ref si, true); }
        }
        /// <summary>What a scroll bar does to the grid for an SB_ code: moves the top-left cell.</summary>
        void ModifyScrollBar(int ScrollBar, int ScrollCode, int Pos, bool UseRightToLeft)
        {
            int rtl = UseRightToLeftAlignment() && UseRightToLeft ? -1 : 1;
            if (Visible && CanFocus() && TabStop && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) SetFocus();
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            var max = CalcMaxTopLeft(new TGridCoord(ColCount - 1, RowCount - 1), d);
            bool horz = ScrollBar == SB_HORZ;
            int min = horz ? FixedCols : FixedRows, mx = horz ? max.X : max.Y;
            var n = FTopLeft;
            int Calc(int Value, int Factor)
            {
                switch (ScrollCode)
                {
                    case 0: return Value - Factor;
                    case 1: return Value + Factor;
                    case 2: { var m = CalcMaxTopLeft(FTopLeft, d); int p = horz ? FTopLeft.X - m.X : FTopLeft.Y - m.Y; return Value - Math.Max(1, p) * Factor; }
                    case 3: { int p = horz ? d.Horz.LastFullVisibleCell - FTopLeft.X : d.Vert.LastFullVisibleCell - FTopLeft.Y; return Value + Math.Max(1, p) * Factor; }
                    case 4: case 5:
                        if ((Options & TGridOptions.goThumbTracking) != 0 || ScrollCode == 4)
                            return UseRightToLeftAlignment() && Factor != 1 ? mx - MulDiv(Pos, mx - min, MaxShortInt) : min + MulDiv(Pos, mx - min, MaxShortInt);
                        return Value;
                    case 6: return min;
                    case 7: return mx;
                    default: return Value;
                }
            }
            if (horz)
            {
                n.X = Calc(n.X, rtl);
                if (ScrollCode <= 3) while (n.X > FixedCols && n.X < max.X && get_ColWidths(n.X) <= 0) n.X = Calc(n.X, rtl);
            }
            else n.Y = Calc(n.Y, 1);
            n.X = Math.Max(FixedCols, Math.Min(max.X, n.X));
            n.Y = Math.Max(FixedRows, Math.Min(max.Y, n.Y));
            if (n.X != FTopLeft.X || n.Y != FTopLeft.Y) MoveTopLeft(n.X, n.Y);
        }
        [MessageMethod(Messages.WM_HSCROLL)] public virtual void WMHScroll(ref TWMScroll Message) { ModifyScrollBar(SB_HORZ, Message.ScrollCode, Message.Pos, true); }
        [MessageMethod(Messages.WM_VSCROLL)] public virtual void WMVScroll(ref TWMScroll Message) { ModifyScrollBar(SB_VERT, Message.ScrollCode, Message.Pos, true); }
        [MessageMethod(Messages.WM_TIMER)]
        public virtual void WMTimer(ref TMessage Message)
        {
            if (FGridState != TGridState.gsSelecting && FGridState != TGridState.gsRowMoving && FGridState != TGridState.gsColMoving) return;
            var p = ScreenToClient(Units.Controls.Mouse.CursorPos);
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            var hit = CalcCoordFromPoint(p.X, p.Y, d);
            if (FGridState == TGridState.gsColMoving) MoveAndScroll(p.X, hit.X, ref d, true, p);
            else if (FGridState == TGridState.gsRowMoving) MoveAndScroll(p.Y, hit.Y, ref d, false, p);
            else
            {
                TGridScrollDirection dir = 0;
                int x = UseRightToLeftAlignment() ? ClientWidth - p.X : p.X;
                if (x < d.Horz.FixedBoundary) dir |= TGridScrollDirection.sdLeft; else if (x > d.Horz.FullVisBoundary) dir |= TGridScrollDirection.sdRight;
                if (p.Y < d.Vert.FixedBoundary) dir |= TGridScrollDirection.sdUp; else if (p.Y > d.Vert.FullVisBoundary) dir |= TGridScrollDirection.sdDown;
                if (dir != 0) TimedScroll(dir);
            }
        }

        // --- sizing and moving
        protected internal virtual void CalcSizingState(int X, int Y, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs, ref TGridDrawInfo FixedInfo)
        {
            State = TGridState.gsNormal; Index = -1;
            var opts = Options;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) opts |= DesignOptionsBoost;
            if ((opts & (TGridOptions.goColSizing | TGridOptions.goRowSizing)) == 0) return;
            FixedInfo.Vert.GridExtent = ClientHeight; FixedInfo.Horz.GridExtent = ClientWidth;
            bool rtl = UseRightToLeftAlignment();
            if ((rtl ? X < ClientWidth - FixedInfo.Horz.FixedBoundary : X > FixedInfo.Horz.FixedBoundary) && (opts & TGridOptions.goColSizing) != 0)
            {
                if (Y >= FixedInfo.Vert.FixedBoundary) return;
                CalcAxisState(FixedInfo.Horz, rtl ? ClientWidth - X : X, TGridState.gsColSizing, ref State, ref Index, ref SizingPos, ref SizingOfs);
            }
            else if (Y > FixedInfo.Vert.FixedBoundary && (opts & TGridOptions.goRowSizing) != 0)
            {
                if (rtl ? X <= ClientWidth - FixedInfo.Horz.FixedBoundary : X >= FixedInfo.Horz.FixedBoundary) return;
                CalcAxisState(FixedInfo.Vert, Y, TGridState.gsRowSizing, ref State, ref Index, ref SizingPos, ref SizingOfs);
            }
        }
        static void CalcAxisState(TGridAxisDrawInfo A, int Pos, TGridState NewState, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs)
        {
            int line = A.FixedBoundary, range = A.EffectiveLineWidth, back = 0;
            if (range < 7) { range = 7; back = (range - A.EffectiveLineWidth) >> 1; }
            for (int i = A.FirstGridCell; i < A.GridCellCount; i++)
            {
                line += A.GetExtent(i);
                if (line > A.GridBoundary) break;
                if (Pos >= line - back && Pos <= line - back + range) { State = NewState; SizingPos = line; SizingOfs = line - Pos; Index = i; return; }
                line += A.EffectiveLineWidth;
            }
            if (A.GridBoundary == A.GridExtent && Pos >= A.GridExtent - back && Pos <= A.GridExtent)
            { State = NewState; SizingPos = A.GridExtent; SizingOfs = A.GridExtent - Pos; Index = A.LastFullVisibleCell + 1; }
        }
        protected internal bool Sizing(int X, int Y)
        {
            var state = FGridState;
            if (state == TGridState.gsNormal)
            {
                var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
                int index = 0, pos = 0, ofs = 0;
                CalcSizingState(X, Y, ref state, ref index, ref pos, ref ofs, ref d);
            }
            return state != TGridState.gsNormal;
        }
        protected internal void DrawSizingLine(TGridDrawInfo DrawInfo)
        {
            // This stub draws with whatever pen and mode the Canvas has, and never erases the
            // previous line, so earlier sizing lines stay until the next Paint. The VCL draws a
            // dotted line in xor mode and draws it again at the old position to erase it before
            // each move and at MouseUp.
            if (FGridState == TGridState.gsRowSizing)
            {
                if (UseRightToLeftAlignment()) { Canvas.MoveTo(DrawInfo.Horz.GridExtent, FSizingPos); Canvas.LineTo(DrawInfo.Horz.GridExtent - DrawInfo.Horz.GridBoundary, FSizingPos); }
                else { Canvas.MoveTo(0, FSizingPos); Canvas.LineTo(DrawInfo.Horz.GridBoundary, FSizingPos); }
            }
            else { Canvas.MoveTo(FSizingPos, 0); Canvas.LineTo(FSizingPos, DrawInfo.Vert.GridBoundary); }
        }
        void MoveAndScroll(int Mouse, int CellHit, ref TGridDrawInfo DrawInfo, bool Horz, TPoint MousePt)
        {
            if (UseRightToLeftAlignment() && Horz) Mouse = ClientWidth - Mouse;
            var a = Horz ? DrawInfo.Horz : DrawInfo.Vert;
            if (CellHit == FMovePos || (FMovePos == a.FixedCellCount && Mouse < a.FixedBoundary) || (FMovePos == a.GridCellCount - 1 && Mouse > a.GridBoundary)) return;
            if (Mouse < a.FixedBoundary)
            {
                if (FMovePos > a.FixedCellCount) { ModifyScrollBar(Horz ? SB_HORZ : SB_VERT, 0, 0, false); CalcDrawInfo(ref DrawInfo); a = Horz ? DrawInfo.Horz : DrawInfo.Vert; }
                CellHit = a.FirstGridCell;
            }
            else if (Mouse >= a.FullVisBoundary)
            {
                if (FMovePos == a.LastFullVisibleCell && FMovePos < a.GridCellCount - 1) { ModifyScrollBar(Horz ? SB_HORZ : SB_VERT, 1, 0, false); CalcDrawInfo(ref DrawInfo); a = Horz ? DrawInfo.Horz : DrawInfo.Vert; }
                CellHit = a.LastFullVisibleCell;
            }
            else if (CellHit < 0) CellHit = FMovePos;
            if (FGridState == TGridState.gsColMoving ? CheckColumnDrag(ref FMoveIndex, ref CellHit, MousePt) : CheckRowDrag(ref FMoveIndex, ref CellHit, MousePt)) FMovePos = CellHit;
        }
        protected internal virtual bool BeginColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
        protected internal virtual bool CheckColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
        protected internal virtual bool EndColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
        protected internal virtual bool BeginRowDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
        protected internal virtual bool CheckRowDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
        protected internal virtual bool EndRowDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
        static void MoveAdjust(ref int CellPos, int FromIndex, int ToIndex)
        {
            if (CellPos == FromIndex) { CellPos = ToIndex; return; }
            int min = Math.Min(FromIndex, ToIndex), max = Math.Max(FromIndex, ToIndex);
            if (CellPos >= min && CellPos <= max) CellPos += FromIndex > ToIndex ? 1 : -1;
        }
        static void MoveExtent<T>(T[] A, int FromIndex, int ToIndex)
        {
            if (A == null) return;
            var v = A[FromIndex];
            if (FromIndex < ToIndex) Array.Copy(A, FromIndex + 1, A, FromIndex, ToIndex - FromIndex); else Array.Copy(A, ToIndex, A, ToIndex + 1, FromIndex - ToIndex);
            A[ToIndex] = v;
        }
        protected internal void MoveColumn(int FromIndex, int ToIndex)
        {
            if (FromIndex == ToIndex) return;
            MoveExtent(FColWidths, FromIndex, ToIndex); MoveExtent(FTabStops, FromIndex, ToIndex);
            MoveAdjust(ref FCurrent.X, FromIndex, ToIndex); MoveAdjust(ref FAnchor.X, FromIndex, ToIndex); MoveAdjust(ref FInplaceCol, FromIndex, ToIndex);
            InvalidateGrid();
            ColumnMoved(FromIndex, ToIndex);
            if (FColWidths != null) ColWidthsChanged();
            UpdateEdit();
        }
        protected internal void MoveRow(int FromIndex, int ToIndex)
        {
            if (FromIndex == ToIndex) return;
            MoveExtent(FRowHeights, FromIndex, ToIndex);
            MoveAdjust(ref FCurrent.Y, FromIndex, ToIndex); MoveAdjust(ref FAnchor.Y, FromIndex, ToIndex); MoveAdjust(ref FInplaceRow, FromIndex, ToIndex);
            InvalidateGrid();
            RowMoved(FromIndex, ToIndex);
            if (FRowHeights != null) RowHeightsChanged();
            UpdateEdit();
        }
        protected internal virtual void ColumnMoved(int FromIndex, int ToIndex) { }
        protected internal virtual void RowMoved(int FromIndex, int ToIndex) { }
        protected internal virtual void DeleteColumn(int ACol) { MoveColumn(ACol, ColCount - 1); ColCount = ColCount - 1; }
        protected internal virtual void DeleteRow(int ARow) { MoveRow(ARow, RowCount - 1); RowCount = RowCount - 1; }
        protected internal void UpdateDesigner()
        {
            var st = TComponentHelper.get_ComponentState(this);
            if ((st & TComponentState.csDesigning) != 0 && HandleAllocated() && (st & TComponentState.csUpdating) == 0) TComponentHelper.GetRootDesigner(this)?.Modified();
        }

        // --- the in-place editor
        protected internal virtual TInplaceEdit CreateEditor() { return new TInplaceEdit(this); }
        protected internal virtual bool CanEditAcceptKey(char Key) { return true; }
        protected internal virtual bool CanGridAcceptKey(ushort Key, TShiftState Shift) { return true; }
        protected internal virtual bool CanEditModify() { return FCanEditModify; }
        protected internal virtual bool CanEditShow()
        {
            return (Options & (TGridOptions.goRowSelect | TGridOptions.goEditing)) == TGridOptions.goEditing && FEditorMode
                && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && HandleAllocated()
                && ((Options & TGridOptions.goAlwaysShowEditor) != 0 || IsActiveControl());
        }
        protected internal virtual string GetEditText(int ACol, int ARow) { return string.Empty; }
        protected internal virtual void SetEditText(int ACol, int ARow, string Value) { }
        protected internal virtual string GetEditMask(int ACol, int ARow) { return string.Empty; }
        protected internal virtual int GetEditLimit() { return 0; }
        protected internal bool IsActiveControl()
        {
            var form = Forms.GetParentForm(this);
            if (form != null) return form.ActiveControl == this;
            for (var c = Units.Controls.FindControl(Units.Controls.FocusedHandle); c != null; c = c.Parent) if (c == this) return true;
            return false;
        }
        protected internal void ShowEditor() { FEditorMode = true; UpdateEdit(); }
        protected internal void HideEditor() { FEditorMode = false; HideEdit(); }
        protected internal void ShowEditorChar(char Ch) { ShowEditor(); FInplaceEdit?.Perform(Messages.WM_CHAR, Ch, 0); }
        protected internal void InvalidateEditor() { FInplaceCol = -1; FInplaceRow = -1; UpdateEdit(); }
        void HideEdit()
        {
            if (FInplaceEdit == null) return;
            try { UpdateText(); } finally { FInplaceCol = -1; FInplaceRow = -1; FInplaceEdit.Hide(); }
        }
        internal void UpdateText() { if (!FUpdatingEditor && FInplaceCol != -1 && FInplaceRow != -1) SetEditText(FInplaceCol, FInplaceRow, FInplaceEdit.Text); }
        void UpdateEditor()
        {
            FInplaceCol = Col; FInplaceRow = Row;
            FUpdatingEditor = true;
            try { FInplaceEdit.UpdateContents(); } finally { FUpdatingEditor = false; }
            FCanEditModify = FInplaceEdit.MaxLength != -1;
            FInplaceEdit.SelectAll();
        }
        void UpdateEdit()
        {
            if (!CanEditShow()) return;
            if (FInplaceEdit == null)
            {
                FInplaceEdit = CreateEditor();
                FInplaceEdit.SetGrid(this);
                FInplaceEdit.Parent = this;
                UpdateEditor();
            }
            else if (Col != FInplaceCol || Row != FInplaceRow) { HideEdit(); UpdateEditor(); }
            if (CanEditShow()) FInplaceEdit.Move(CellRect(Col, Row));
        }

        // --- painting
        protected internal virtual void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState) { }
        protected internal override void Paint()
        {
            if (UseRightToLeftAlignment()) ChangeGridOrientation(true);
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            if (d.Horz.EffectiveLineWidth > 0 || d.Vert.EffectiveLineWidth > 0)
            {
                bool fh = (Options & TGridOptions.goFixedHorzLine) != 0, fv = (Options & TGridOptions.goFixedVertLine) != 0;
                DrawLines(d, fh, fv, 0, 0, 0, 0, d.Horz.FixedBoundary, d.Vert.FixedBoundary, TColor.clBlack, FixedColor);
                DrawLines(d, fh, fv, LeftCol, 0, d.Horz.FixedBoundary, 0, d.Horz.GridBoundary, d.Vert.FixedBoundary, TColor.clBlack, FixedColor);
                DrawLines(d, fh, fv, 0, TopRow, 0, d.Vert.FixedBoundary, d.Horz.FixedBoundary, d.Vert.GridBoundary, TColor.clBlack, FixedColor);
                DrawLines(d, (Options & TGridOptions.goHorzLine) != 0, (Options & TGridOptions.goVertLine) != 0, LeftCol, TopRow, d.Horz.FixedBoundary, d.Vert.FixedBoundary, d.Horz.GridBoundary, d.Vert.GridBoundary, TColor.clSilver, Color);
            }
            var sel = Selection;
            DrawCells(d, sel, 0, 0, 0, 0, d.Horz.FixedBoundary, d.Vert.FixedBoundary, FixedColor, TGridDrawState.gdFixed);
            DrawCells(d, sel, LeftCol, 0, d.Horz.FixedBoundary, 0, d.Horz.GridBoundary, d.Vert.FixedBoundary, FixedColor, TGridDrawState.gdFixed);
            DrawCells(d, sel, 0, TopRow, 0, d.Vert.FixedBoundary, d.Horz.FixedBoundary, d.Vert.GridBoundary, FixedColor, TGridDrawState.gdFixed);
            DrawCells(d, sel, LeftCol, TopRow, d.Horz.FixedBoundary, d.Vert.FixedBoundary, d.Horz.GridBoundary, d.Vert.GridBoundary, Color, 0);
            bool designing = (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0;
            if (!designing && (Options & TGridOptions.goRowSelect) != 0 && DefaultDrawing && Focused()) Canvas.DrawFocusRect(GridRectToScreenRect(sel, false));
            Canvas.Brush.Color = Color;
            if (d.Horz.GridBoundary < d.Horz.GridExtent) Canvas.FillRect(new TRect(d.Horz.GridBoundary, 0, d.Horz.GridExtent, d.Vert.GridBoundary));
            if (d.Vert.GridBoundary < d.Vert.GridExtent) Canvas.FillRect(new TRect(0, d.Vert.GridBoundary, d.Horz.GridExtent, d.Vert.GridExtent));
            if (UseRightToLeftAlignment()) ChangeGridOrientation(false);
        }
        void DrawLines(TGridDrawInfo d, bool DoHorz, bool DoVert, int Col, int Row, int StartX, int StartY, int StopX, int StopY, TColor OnColor, TColor OffColor)
        {
            if (StartX == StopX || StartY == StopY) return;
            if (!DoHorz) { DrawAxisLines(d.Vert, Row, false, DoHorz, StartX, StartY, StopX, StopY, OnColor, OffColor); DrawAxisLines(d.Horz, Col, true, DoVert, StartX, StartY, StopX, StopY, OnColor, OffColor); }
            else { DrawAxisLines(d.Horz, Col, true, DoVert, StartX, StartY, StopX, StopY, OnColor, OffColor); DrawAxisLines(d.Vert, Row, false, DoHorz, StartX, StartY, StopX, StopY, OnColor, OffColor); }
        }
        /// <summary>The lines after each cell of one axis: vertical lines for the columns (Horz), horizontal ones for the rows.</summary>
        void DrawAxisLines(TGridAxisDrawInfo A, int Cell, bool Horz, bool UseOnColor, int StartX, int StartY, int StopX, int StopY, TColor OnColor, TColor OffColor)
        {
            if (A.EffectiveLineWidth == 0) return;
            Canvas.Pen.Width = GridLineWidth; Canvas.Pen.Color = UseOnColor ? OnColor : OffColor;
            int line = (Horz ? StartX : StartY) + (A.EffectiveLineWidth >> 1) + A.GetExtent(Cell), stopMajor = (Horz ? StopX : StopY) + A.EffectiveLineWidth;
            while (true)
            {
                if (Horz) { Canvas.MoveTo(line, StartY); Canvas.LineTo(line, StopY); } else { Canvas.MoveTo(StartX, line); Canvas.LineTo(StopX, line); }
                int incr;
                do { Cell++; incr = A.GetExtent(Cell) + A.EffectiveLineWidth; } while (incr <= 0 && Cell <= A.LastFullVisibleCell);
                line += incr;
                if (line > stopMajor || Cell >= A.GridCellCount || Cell > Math.Max(A.LastFullVisibleCell, A.FixedCellCount - 1) + 1) break;
            }
        }
        void DrawCells(TGridDrawInfo d, TGridRect Sel, int ACol, int ARow, int StartX, int StartY, int StopX, int StopY, TColor CellColor, TGridDrawState Include)
        {
            bool designing = (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0, focused = IsActiveControl();
            var where = new TRect(0, StartY, 0, 0);
            for (int row = ARow; where.Top < StopY && row < RowCount; row++)
            {
                where.Left = StartX; where.Bottom = where.Top + get_RowHeights(row);
                for (int col = ACol; where.Left < StopX && col < ColCount; col++)
                {
                    where.Right = where.Left + get_ColWidths(col);
                    if (where.Right > where.Left && where.Bottom > where.Top)
                    {
                        var state = Include;
                        if (focused && row == Row && col == Col) state |= TGridDrawState.gdFocused;
                        if (PointInGridRect(col, row, Sel)) state |= TGridDrawState.gdSelected;
                        if ((state & TGridDrawState.gdFocused) == 0 || (Options & TGridOptions.goEditing) == 0 || !FEditorMode || designing)
                        {
                            if (DefaultDrawing || designing)
                            {
                                Canvas.Font = Font;
                                if ((state & TGridDrawState.gdSelected) != 0 && ((state & TGridDrawState.gdFocused) == 0 || (Options & (TGridOptions.goDrawFocusSelected | TGridOptions.goRowSelect)) != 0))
                                { Canvas.Brush.Color = TColor.clHighlight; Canvas.Font.Color = TColor.clHighlightText; }
                                else Canvas.Brush.Color = CellColor;
                                Canvas.FillRect(where);
                            }
                            DrawCell(col, row, where, state);
                            if (DefaultDrawing && !designing && (state & TGridDrawState.gdFocused) != 0
                                && (Options & (TGridOptions.goEditing | TGridOptions.goAlwaysShowEditor)) != (TGridOptions.goEditing | TGridOptions.goAlwaysShowEditor) && (Options & TGridOptions.goRowSelect) == 0)
                                Canvas.DrawFocusRect(where);
                        }
                    }
                    where.Left = where.Right + d.Horz.EffectiveLineWidth;
                }
                where.Top = where.Bottom + d.Vert.EffectiveLineWidth;
            }
        }

        // --- keyboard
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            base.KeyDown(ref Key, Shift);
            bool needsInvalidating = false;
            if (!CanGridAcceptKey(Key, Shift)) Key = 0;
            int rtl = UseRightToLeftAlignment() ? -1 : 1;
            bool rowSelect = (Options & TGridOptions.goRowSelect) != 0;
            var cur = FCurrent; var tl = FTopLeft;
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            int pageWidth = Math.Max(1, d.Horz.LastFullVisibleCell - LeftCol), pageHeight = Math.Max(1, d.Vert.LastFullVisibleCell - TopRow);
            if ((Shift & TShiftState.ssCtrl) != 0)
                switch (Key)
                {
                    case 38: tl.Y--; break;
                    case 40: tl.Y++; break;
                    case 37: if (!rowSelect) { cur.X -= pageWidth * rtl; tl.X -= pageWidth * rtl; } break;
                    case 39: if (!rowSelect) { cur.X += pageWidth * rtl; tl.X += pageWidth * rtl; } break;
                    case 33: cur.Y = TopRow; break;
                    case 34: cur.Y = d.Vert.LastFullVisibleCell; break;
                    case 36: cur = new TGridCoord(FixedCols, FixedRows); needsInvalidating = UseRightToLeftAlignment(); break;
                    case 35: cur = new TGridCoord(ColCount - 1, RowCount - 1); needsInvalidating = UseRightToLeftAlignment(); break;
                }
            else
                switch (Key)
                {
                    case 38: cur.Y--; break;
                    case 40: cur.Y++; break;
                    case 37: if (rowSelect) tl.X -= rtl; else cur.X -= rtl; break;
                    case 39: if (rowSelect) tl.X += rtl; else cur.X += rtl; break;
                    case 34: cur.Y += pageHeight; tl.Y += pageHeight; break;
                    case 33: cur.Y -= pageHeight; tl.Y -= pageHeight; break;
                    case 36: if (rowSelect) tl.X = FixedCols; else cur.X = FixedCols; break;
                    case 35: if (rowSelect) tl.X = ColCount - 1; else cur.X = ColCount - 1; break;
                    case 9:
                        if ((Shift & TShiftState.ssAlt) == 0 && (Options & TGridOptions.goTabs) != 0)
                        {
                            bool back = (Shift & TShiftState.ssShift) != 0;
                            do
                            {
                                if (back) { cur.X--; if (cur.X < FixedCols) { cur.X = ColCount - 1; cur.Y--; if (cur.Y < FixedRows) cur.Y = RowCount - 1; } }
                                else { cur.X++; if (cur.X >= ColCount) { cur.X = FixedCols; cur.Y++; if (cur.Y >= RowCount) cur.Y = FixedRows; } }
                            } while (!get_TabStops(cur.X) && cur.X != FCurrent.X);
                            Shift &= ~TShiftState.ssShift;
                        }
                        break;
                    case 113: EditorMode = true; break;
                }
            var max = CalcMaxTopLeft(new TGridCoord(ColCount - 1, RowCount - 1), d);
            Restrict(ref tl, FixedCols, FixedRows, max.X, max.Y);
            if (tl.X != LeftCol || tl.Y != TopRow) MoveTopLeft(tl.X, tl.Y);
            Restrict(ref cur, FixedCols, FixedRows, ColCount - 1, RowCount - 1);
            if (cur.X != Col || cur.Y != Row) FocusCell(cur.X, cur.Y, (Shift & TShiftState.ssShift) == 0);
            if (needsInvalidating) Invalidate();
        }
        static void Restrict(ref TGridCoord C, int MinX, int MinY, int MaxX, int MaxY)
        {
            if (C.X > MaxX) C.X = MaxX; else if (C.X < MinX) C.X = MinX;
            if (C.Y > MaxY) C.Y = MaxY; else if (C.Y < MinY) C.Y = MinY;
        }
        protected internal override void KeyPress(ref char Key)
        {
            base.KeyPress(ref Key);
            if ((Options & TGridOptions.goAlwaysShowEditor) == 0 && Key == '\r') { if (FEditorMode) HideEditor(); else ShowEditor(); Key = '\0'; }
        }
        [MessageMethod(Messages.WM_CHAR)]
        public override void WMChar(ref TWMKey Message)
        {
            char c = (char)Message.CharCode;
            if ((Options & TGridOptions.goEditing) != 0 && (c == '\b' || c >= ' ')) ShowEditorChar(c); else base.WMChar(ref Message);
        }

        // --- mouse
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            HideEdit();
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && CanFocus())
            {
                SetFocus();
                if (!IsActiveControl()) { MouseCapture = false; return; }
            }
            if (Button == TMouseButton.mbLeft && (Shift & TShiftState.ssDouble) != 0) DblClick();
            else if (Button == TMouseButton.mbLeft)
            {
                var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
                CalcSizingState(X, Y, ref FGridState, ref FSizingIndex, ref FSizingPos, ref FSizingOfs, ref d);
                if (FGridState != TGridState.gsNormal) { DrawSizingLine(d); return; }
                var hit = CalcCoordFromPoint(X, Y, d);
                if (hit.X >= FixedCols && hit.Y >= FixedRows)
                {
                    if ((Options & TGridOptions.goEditing) != 0)
                    {
                        if (hit.X == FCurrent.X && hit.Y == FCurrent.Y) ShowEditor(); else { MoveCurrent(hit.X, hit.Y, true, true); UpdateEdit(); }
                        Click();
                    }
                    else
                    {
                        // In this stub no timer is started here, and the same holds for row and
                        // column moving below. The VCL calls SetTimer so WMTimer keeps
                        // auto-scrolling while the mouse is held outside the cells, and kills the
                        // timer at MouseUp. Here WMTimer runs only when a WM_TIMER message arrives
                        // from elsewhere.
                        FGridState = TGridState.gsSelecting;
                        if ((Shift & TShiftState.ssShift) != 0) MoveAnchor(hit); else MoveCurrent(hit.X, hit.Y, true, true);
                    }
                }
                else if ((Options & TGridOptions.goRowMoving) != 0 && hit.X >= 0 && hit.X < FixedCols && hit.Y >= FixedRows)
                {
                    // The VCL also draws the move indicator when a drag starts. This stub draws
                    // nothing for moving; the drop position is tracked only in FMovePos.
                    FMoveIndex = hit.Y; FMovePos = FMoveIndex;
                    if (BeginRowDrag(ref FMoveIndex, ref FMovePos, new TPoint(X, Y))) FGridState = TGridState.gsRowMoving;
                }
                else if ((Options & TGridOptions.goColMoving) != 0 && hit.Y >= 0 && hit.Y < FixedRows && hit.X >= FixedCols)
                {
                    FMoveIndex = hit.X; FMovePos = FMoveIndex;
                    if (BeginColumnDrag(ref FMoveIndex, ref FMovePos, new TPoint(X, Y))) FGridState = TGridState.gsColMoving;
                }
            }
            base.MouseDown(Button, Shift, X, Y);
        }
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            FHitTest = new TPoint(X, Y);
            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
            switch (FGridState)
            {
                case TGridState.gsSelecting:
                    var hit = CalcCoordFromPoint(X, Y, d);
                    if (hit.X >= FixedCols && hit.Y >= FixedRows && hit.X <= d.Horz.LastFullVisibleCell + 1 && hit.Y <= d.Vert.LastFullVisibleCell + 1 && (hit.X != FAnchor.X || hit.Y != FAnchor.Y)) MoveAnchor(hit);
                    break;
                case TGridState.gsColMoving: case TGridState.gsRowMoving:
                    // what the grid's drag timer does at the mouse position (there is no clock here)
                    hit = CalcCoordFromPoint(X, Y, d);
                    if (FGridState == TGridState.gsColMoving) MoveAndScroll(X, hit.X, ref d, true, new TPoint(X, Y)); else MoveAndScroll(Y, hit.Y, ref d, false, new TPoint(X, Y));
                    break;
                case TGridState.gsRowSizing: case TGridState.gsColSizing:
                    FSizingPos = (FGridState == TGridState.gsRowSizing ? Y : X) + FSizingOfs;
                    DrawSizingLine(d);
                    break;
            }
            base.MouseMove(Shift, X, Y);
        }
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            try
            {
                switch (FGridState)
                {
                    case TGridState.gsSelecting: MouseMove(Shift, X, Y); UpdateEdit(); Click(); break;
                    case TGridState.gsRowSizing: case TGridState.gsColSizing:
                        {
                            var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
                            if (UseRightToLeftAlignment()) FSizingPos = ClientWidth - FSizingPos;
                            bool cols = FGridState == TGridState.gsColSizing;
                            var a = cols ? d.Horz : d.Vert;
                            int size = a.FixedBoundary;
                            for (int i = a.FirstGridCell; i < FSizingIndex; i++) size += a.GetExtent(i) + a.EffectiveLineWidth;
                            size = FSizingPos - size;
                            if (size > 1) { if (cols) set_ColWidths(FSizingIndex, size); else set_RowHeights(FSizingIndex, size); UpdateDesigner(); }
                            break;
                        }
                    case TGridState.gsColMoving:
                        if (EndColumnDrag(ref FMoveIndex, ref FMovePos, new TPoint(X, Y)) && FMoveIndex != FMovePos) { MoveColumn(FMoveIndex, FMovePos); UpdateDesigner(); }
                        UpdateEdit();
                        break;
                    case TGridState.gsRowMoving:
                        if (EndRowDrag(ref FMoveIndex, ref FMovePos, new TPoint(X, Y)) && FMoveIndex != FMovePos) { MoveRow(FMoveIndex, FMovePos); UpdateDesigner(); }
                        UpdateEdit();
                        break;
                    default: UpdateEdit(); break;
                }
                base.MouseUp(Button, Shift, X, Y);
            }
            finally { FGridState = TGridState.gsNormal; }
        }
        protected internal override bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos)
        {
            bool result = base.DoMouseWheelDown(Shift, MousePos);
            if (!result) { if (Row < RowCount - 1) Row = Row + 1; result = true; }
            return result;
        }
        protected internal override bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos)
        {
            bool result = base.DoMouseWheelUp(Shift, MousePos);
            if (!result) { if (Row > FixedRows) Row = Row - 1; result = true; }
            return result;
        }
        void CancelMode() { FGridState = TGridState.gsNormal; }

        // --- messages
        protected internal override void CreateWnd() { base.CreateWnd(); ShowScrollBars(); UpdateScrollRange(); }
        [MessageMethod(Messages.WM_SIZE)] public override void WMSize(ref TWMSize Message) { base.WMSize(ref Message); UpdateScrollRange(); if (UseRightToLeftAlignment()) Invalidate(); }
        [MessageMethod(Messages.WM_SETCURSOR)]
        public override void WMSetCursor(ref TWMSetCursor Message)
        {
            var state = FGridState;
            if (Message.HitTest == 1 && state == TGridState.gsNormal)
            {
                var d = new TGridDrawInfo(); CalcDrawInfo(ref d);
                int index = 0, pos = 0, ofs = 0;
                CalcSizingState(FHitTest.X, FHitTest.Y, ref state, ref index, ref pos, ref ofs, ref d);
            }
            if (Message.HitTest == 1 && (state == TGridState.gsRowSizing || state == TGridState.gsColSizing)) { SetCursor(LoadCursor(0, state == TGridState.gsRowSizing ? 32645 : 32644)); Message.Result = 1; }
            else base.WMSetCursor(ref Message);
        }
        [MessageMethod(Messages.WM_SETFOCUS)]
        public override void WMSetFocus(ref TWMSetFocus Message)
        {
            base.WMSetFocus(ref Message);
            if (FInplaceEdit == null || Message.FocusedWnd != FInplaceEdit.Handle) { InvalidateRect(Selection); UpdateEdit(); }
        }
        [MessageMethod(Messages.WM_KILLFOCUS)] public override void WMKillFocus(ref TWMKillFocus Message) { base.WMKillFocus(ref Message); InvalidateRect(Selection); }
        [MessageMethod(Messages.WM_CANCELMODE)] public override void WMCancelMode(ref TWMNoParams Message) { base.WMCancelMode(ref Message); CancelMode(); }
        [MessageMethod(Messages.CM_FONTCHANGED)] public override void CMFontChanged(ref TMessage Message) { if (FInplaceEdit != null) FInplaceEdit.Font = Font; base.CMFontChanged(ref Message); }
        [MessageMethod(Messages.CM_DESIGNHITTEST)] public override void CMDesignHitTest(ref TWMMouse Message) { Message.Result = Sizing(Message.XPos, Message.YPos) ? 1 : 0; }
    }

    /// <summary>TInplaceEdit: the grid's cell editor; it takes its text, mask and limit from the grid and gives its changes back.</summary>
    public class TInplaceEdit : TCustomMaskEdit
    {
        TCustomGrid FGrid;
        public TInplaceEdit(Component AOwner) : base(AOwner)
        {
            ParentCtl3D = false; Ctl3D = false; TabStop = false; BorderStyle = TBorderStyle.bsNone; DoubleBuffered = false;
            base.Visible = false;
        }
        protected internal TCustomGrid Grid => FGrid;
        internal void SetGrid(TCustomGrid Value) { FGrid = Value; }
        public new bool Visible() { return HandleAllocated() && base.Visible; }
        public void Move(TRect Loc) { InternalMove(Loc, true); }
        public void UpdateLoc(TRect Loc) { InternalMove(Loc, false); }
        void InternalMove(TRect Loc, bool Redraw)
        {
            if (Types.IsRectEmpty(Loc)) { Hide(); return; }
            HandleNeeded();
            SetBounds(Loc.Left, Loc.Top, Loc.Right - Loc.Left, Loc.Bottom - Loc.Top);
            base.Visible = true;
            // BoundsChanged has an empty body in this stub, so the text rectangle is not adjusted.
            // The VCL editor sends EM_SETRECTNP to fit the text inside the cell.
            BoundsChanged();
            // The Redraw argument is ignored in this stub, and the editor is always invalidated
            // once. The VCL editor invalidates again after moving when Redraw is set or the window
            // was hidden.
            Invalidate();
            if (FGrid != null && FGrid.Focused()) SetFocusedHandle();
        }
        public bool PosEqual(TRect Rect) { return Types.EqualRect(Rect, BoundsRect); }
        public new void Hide()
        {
            if (!HandleAllocated() || !base.Visible) return;
            Invalidate();
            base.Visible = false;
            if (Focused() && FGrid != null) FGrid.SetFocusedHandle();
        }
        public void Deselect() { SelStart = Text.Length; }
        public override void SetFocus() { if (Visible()) SetFocusedHandle(); }
        /// <summary>The edit's text rectangle follows its bounds.</summary>
        protected internal new virtual void BoundsChanged() { }
        protected internal virtual void UpdateContents()
        {
            Text = string.Empty;
            EditMask = FGrid.GetEditMask(FGrid.Col, FGrid.Row);
            Text = FGrid.GetEditText(FGrid.Col, FGrid.Row);
            MaxLength = FGrid.GetEditLimit();
        }
        protected internal override void Change() { base.Change(); FGrid?.UpdateText(); }
        protected internal override void DblClick() { FGrid?.DblClick(); }
        protected internal override bool DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos) { return FGrid != null && FGrid.MouseWheel(Shift, WheelDelta, MousePos); }
        [MessageMethod(Messages.WM_SETFOCUS)]
        public override void WMSetFocus(ref TWMSetFocus Message)
        {
            var form = Forms.GetParentForm(this);
            if (form != null && FGrid != null) form.ActiveControl = FGrid;
            base.WMSetFocus(ref Message);
        }
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            bool forward = FGrid != null && (FGrid.Options & TGridOptions.goAlwaysShowEditor) != 0, ctrl = (Shift & TShiftState.ssCtrl) != 0;
            int len = Text.Length;
            bool leftSide = SelStart == 0 && (SelLength == 0 || SelLength == len), rightSide = (SelStart == 0 || SelLength == 0) && SelStart + SelLength == len;
            switch (Key)
            {
                case 38: case 40: case 33: case 34: case 27: SendToGrid(ref Key, Shift); break;
                case 45: if (Shift == 0) SendToGrid(ref Key, Shift); else if (Shift == TShiftState.ssShift && !FGrid.CanEditModify()) Key = 0; break;
                case 37: case 36: if (forward && (ctrl || leftSide)) SendToGrid(ref Key, Shift); break;
                case 39: case 35: if (forward && (ctrl || rightSide)) SendToGrid(ref Key, Shift); break;
                case 113: GridKeyEvent(ref Key, Shift); if (Key == 113) { Deselect(); return; } break;
                case 9: if ((Shift & TShiftState.ssAlt) == 0) SendToGrid(ref Key, Shift); break;
                case 46: if (ctrl) SendToGrid(ref Key, Shift); else if (!FGrid.CanEditModify()) Key = 0; break;
            }
            if (Key != 0) { GridKeyEvent(ref Key, Shift); base.KeyDown(ref Key, Shift); }
        }
        void SendToGrid(ref ushort Key, TShiftState Shift) { FGrid.KeyDown(ref Key, Shift); Key = 0; }
        void GridKeyEvent(ref ushort Key, TShiftState Shift) { FGrid.OnKeyDown?.Invoke(FGrid, ref Key, Shift); }
        protected internal override void KeyPress(ref char Key)
        {
            FGrid.KeyPress(ref Key);
            if (Key >= ' ' && !FGrid.CanEditAcceptKey(Key)) Key = '\0';
            switch (Key)
            {
                case '\t': case (char)27: Key = '\0'; break;
                case '\r': if (SelStart == 0 && SelLength == Text.Length) Deselect(); else SelectAll(); Key = '\0'; break;
                default: if ((Key == '\b' || Key == (char)22 || Key == (char)24 || Key >= ' ') && !FGrid.CanEditModify()) Key = '\0'; break;
            }
            if (Key != '\0') base.KeyPress(ref Key);
        }
        protected internal override void KeyUp(ref ushort Key, TShiftState Shift) { FGrid.KeyUp(ref Key, Shift); }
    }
}

namespace Borland.Vcl.Units
{
    /// <summary>The Grids unit.</summary>
    public sealed class Grids
    {
        public static TGridRect GridRect(TGridCoord Coord1, TGridCoord Coord2)
        {
            return new TGridRect { Left = Math.Min(Coord1.X, Coord2.X), Right = Math.Max(Coord1.X, Coord2.X), Top = Math.Min(Coord1.Y, Coord2.Y), Bottom = Math.Max(Coord1.Y, Coord2.Y) };
        }
    }
}
