/*
 * Holds the core of the data-aware grid: building its image lists, columns, data link, fonts and
 * helpers, and the layout pass that maps dataset fields to columns and grid columns.
 * InternalLayout rebuilds the field map, runs LayoutFields to match columns to fields, collects
 * the showing columns, clamps expand spans and fixed columns, sizes the title rows by column depth
 * and pushes widths and tab stops to the base grid. Raw grid columns are offset from data columns
 * by the indicator column, so methods convert with RawToDataColumn and DataToRawColumn. Data link
 * events arrive through DataChanged, EditingChanged and RecordChanged, and editor text is written
 * back through UpdateData and the OnColSetText hook.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using SysUtils = Borland.Vcl.Units.SysUtils;
using Windows = Borland.Vcl.Units.Windows;
using Types = Borland.Vcl.Units.Types;
using Controls = Borland.Vcl.Units.Controls;
using Db = Borland.Vcl.Units.Db;

namespace XDBGrids
{
    [TUnitName("XDBGrids")]
    public partial class TXCustomDBGrid : TCustomGrid
    {
        internal TImageList FIndicators;
        internal TFont FTitleFont;
        internal bool FReadOnly;
        internal string FOriginalImeName;
        internal TImeMode FOriginalImeMode;
        internal bool FUserChange;
        /// <summary>
        /// Raised by the data link while a layout change driven by the dataset runs;
        /// TXColumn.SetWidth checks it before taking a width.
        /// </summary>
        internal bool FIsESCKey;
        internal bool FLayoutFromDataset;
        internal TXDBGridOptions FOptions;
        /// <summary>
        /// FTitleOffset is the number of title rows at the top (0 without dgTitles, otherwise the
        /// deepest showing column depth plus 1); FIndicatorOffset is the number of indicator
        /// columns at the left (0 or 1). Raw rows and columns include both.
        /// </summary>
        internal byte FTitleOffset;
        internal byte FIndicatorOffset;
        internal byte FUpdateLock;
        internal byte FLayoutLock;
        internal bool FInColExit;
        internal bool FDefaultDrawing;
        internal bool FSelfChangingTitleFont;
        internal bool FSelecting;
        internal int FSelRow;
        internal TXGridDataLink FDataLink;
        internal TNotifyEvent FOnColEnter;
        internal TNotifyEvent FOnColExit;
        internal TDrawDataCellEvent FOnDrawDataCell;
        internal TDrawColumnCellEvent FOnDrawColumnCell;
        internal string FEditText;
        /// <summary>
        /// Showing columns in collection order, rebuilt by InternalLayout.
        /// </summary>
        internal TList FVisibleColumns;
        internal TXBookmarkList FBookmarks;
        internal string FSelectionAnchor;
        internal TNotifyEvent FOnEditButtonClick;
        internal TMovedEvent FOnColumnMoved;
        internal TDBGridClickEvent FOnCellClick;
        internal TDBGridClickEvent FOnTitleClick;
        internal TXColumn FDragCol;
        internal bool FTracking;
        internal int FTracked;
        internal TXColumn FTrackCol;
        internal bool FPressed;
        internal TPoint FPressXY;
        internal TImageList FMarkers;
        internal int FHeaderRowCount;
        internal int FHeaderRowHeight;
        internal THeaderClickEvent FOnHeaderClick;
        internal bool FCustomHeaderColor;
        internal TColor FHeaderColor;
        internal TFont FHeaderFont;
        internal int FHeaderLinesCount;
        internal int FTitleLinesCount;
        internal int FLinesCount;
        internal int FLineHeight;
        internal int FLinesCountMax;
        internal int FLinesCountMin;
        /// <summary>
        /// FManageGrid's columns mirror this grid's by index; FManagement (below) is raised while
        /// mirroring so the calls don't bounce back.
        /// </summary>
        internal TXCustomDBGrid FManageGrid;
        internal TXCustomDBGrid FMasterGrid;
        internal bool FManagement;
        internal TScrollStyle FScrollBars;
        internal TColumnMovingEvent FOnColumnMoving;
        internal TPaintColumnCellEvent FOnPaintColumnCell;
        internal TImageList FCheckBoxes;
        /// <summary>
        /// FStretchActive switches columns to designed-width handling; FStretching is held by
        /// TXColumn.SetVisible around its synchronisation.
        /// </summary>
        internal bool FStretchActive;
        internal bool FStretchMode;
        internal bool FStretching;
        internal int FGridWidth;
        internal int FColsWidth;
        internal int FStretchWidthMax;
        internal int FStretchWidthMin;
        internal TNotifyEvent FOnColumnResize;
        internal TColumnScrollEvent FOnColumnScroll;
        internal int FLastLeftCol;
        internal TNotifyEvent FOnRowResize;
        internal int FLastRowHeight;
        internal bool FRowCalculated;
        internal int FFixedCols;
        internal TFixedStyle FFixedStyle;
        internal bool FFillerButton;
        internal bool FCustomFillerColor;
        internal TColor FFillerColor;
        internal TNotifyEvent FOnFillerClick;
        internal TXHintOptions FHintOptions;
        internal string FFillerHint;
        internal string FIndicatorHint;
        internal string FMainHint;
        internal int FHintPause;
        internal TCellHintEvent FOnCellHint;
        internal TImageList FTitleImages;
        internal int FFillerIndex;
        internal int FIndicatorWidth;
        internal TCalcImageIndexEvent FOnCalcImageIndex;
        internal TNotifyEvent FOnIndicatorClick;
        internal TImageList FTitleMarkers;
        internal TImageList FIndicatorImages;
        internal int FActiveControl;
        internal int FHintDataWidth;
        internal TShiftState FLastShiftState;
        internal string FLastOrderFields;
        internal string FLockOrderFields;
        internal int FOrderChangeLock;
        internal TNotifyEvent FOnOrderChanged;
        internal TPopupMenu FFillerPopupMenu;
        internal TPopupMenu FIndicatorPopupMenu;
        internal int FPositionDisabled;
        internal string FLastBookmark;
        internal int FLastPosition;
        internal bool FDragRows;
        internal string FLastGetText;
        internal string FLastSetText;
        internal string FLastColGetText;
        internal string FLastColSetText;
        internal TColGetTextEvent FOnColGetText;
        internal TColSetTextEvent FOnColSetText;
        internal TDBGridClickEvent FOnColExpand;
        internal TRowSelectEvent FOnRowSelect;
        /// <summary>
        /// Nesting count held by SetOptions and CMDeferLayout; while it is positive, UpdateRowCount
        /// does nothing on a row-scrolling grid.
        /// </summary>
        internal int FScrollLock;
        internal bool FPreventErase;
        internal int FRecCount;
        internal int FRecNumber;
        internal int FRowNumber;
        internal bool FHotButton;
        internal bool FFlatSBInit;
        internal bool FFlatSBMode;
        internal bool FExpandButton;
        internal TFixedTheme FFixedTheme;
        internal THotButtons FHotButtons;
        internal TColor FEditorColor;
        internal TXColumn FSizingCol;
        internal TXResizeOptions FResizeOptions;
        internal TDBGridClickEvent FOnExpandClick;
        internal int FWheelScrollRows;
        internal bool FCtl3DAuto;
        internal TListBorder FListBorder;
        internal TFocusRect FFocusRect;
        internal TColor FStripeColor;
        internal TColor FSelectionColor;
        internal TColor FSelectRowColor;
        internal TColor FSelectCellColor;
        internal TGridCoord FPaintCell;
        internal TGridCoord FTrackCell;
        internal bool FCellTracking;
        internal bool FCellPressed;
        internal bool FHotCell;
        internal bool FSelectedCell;
        internal TMarkerStyle FMarkerStyle;
        internal TMarkerTransparent FMarkerTransparent;
        internal int FLoadedStyle;
        internal int FInvalidateLock;
        internal TCalcBoldDaysEvent FOnCalcBoldDays;
        internal TComponentState FColumnsState;
        internal TXDBGridLayoutEvent FOnLayout;
        internal int FGridDisabled;
        internal string FGridBookmark;
        internal int FGridPosition;
        internal bool FDrawEnabled;
        internal bool FExpandHeader;
        /// <summary>
        /// Lets TXColumn.SetWidth convert pixel widths back to the field's DisplayWidth.
        /// </summary>
        protected internal bool FUpdateFields;
        protected internal bool FAcquireFocus;
        protected internal TSelections FSelections;
        protected internal bool FHighlight;
        internal TXDBGridColumns FColumns;
        internal TXScrollProp FScrollProp;
        internal TXGridStyle FGridStyle;
        internal TXDBGridSettings FSettings;
        internal bool Disposed_;

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTXCustomDBGrid : TClass
        {
            public static MetaTXCustomDBGrid Instance = new MetaTXCustomDBGrid();

            public MetaTXCustomDBGrid()
            {
                FInstanceTypeHandle = typeof(TXCustomDBGrid).TypeHandle;
            }

            public virtual object Create(System.ComponentModel.Component AOwner)
            {
                // Creates whatever type InstanceType holds, passing the owner to its constructor.
                return System.Activator.CreateInstance(InstanceType, AOwner);
            }
        }

        public TXCustomDBGrid(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            LoadImagesFrame Frame = default(LoadImagesFrame);
            // Turns off the base grid's own drawing; FDefaultDrawing, set later, is this grid's
            // flag.
            base.DefaultDrawing = false;
            FAcquireFocus = true;
            Frame.BaseAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // One scratch bitmap serves both image-list loads from resources and is freed in
            // finally.
            Frame.Bmp = new TBitmap();
            try
            {
                LoadImageList(ref Frame, ref FIndicators, "XDBINDICATORS");
                LoadImageList(ref Frame, ref FCheckBoxes, "XDBCHECKBOXES");
            }
            finally
            {
                Frame.Bmp.Free();
            }
            FTitleOffset = 1;
            FIndicatorOffset = 1;
            FUpdateFields = true;
            XDBGrids.Units.XDBGrids.UsesBitmap();
            // Base options are set directly here; setting Options below goes through SetOptions,
            // which rebuilds them from the dg flags.
            base.Options = TGridOptions.goFixedHorzLine | TGridOptions.goFixedVertLine | TGridOptions.goHorzLine | TGridOptions.goVertLine | TGridOptions.goColSizing | TGridOptions.goColMoving | TGridOptions.goTabs | TGridOptions.goEditing;
            FColumns = CreateColumns();
            FVisibleColumns = new TList();
            base.RowCount = 2;
            base.ColCount = 2;
            FDataLink = CreateDataLink();
            Color = TColor.clWindow;
            ParentColor = false;
            FTitleFont = new TFont();
            FTitleFont.OnChange = TitleFontChanged;
            FHeaderFont = new TFont();
            FHeaderFont.OnChange = TitleFontChanged;
            FUserChange = true;
            FDefaultDrawing = true;
            FBookmarks = new TXBookmarkList(this);
            FGridStyle = new TXGridStyle(this);
            FScrollProp = new TXScrollProp(this);
            FSettings = new TXDBGridSettings(this);
            FIndicatorWidth = XDBGrids.Units.XDBGrids.IndicatorWidth;
            FLinesCount = 1;
            FLinesCountMin = 1;
            FLinesCountMax = -1;
            FHeaderLinesCount = 1;
            FTitleLinesCount = 1;
            FStretchWidthMin = -1;
            FStretchWidthMax = -1;
            FFillerIndex = -7;
            FFillerButton = true;
            FFillerColor = TColor.clBtnFace;
            FHeaderColor = TColor.clBtnFace;
            FEditorColor = TColor.clNone;
            FStripeColor = TColor.clNone;
            FSelectionColor = TColor.clDefault;
            FSelectRowColor = TColor.clDefault;
            FSelectCellColor = TColor.clDefault;
            FHintOptions = TXHintOptions.hoTitleHints | TXHintOptions.hoShowTitleHints | TXHintOptions.hoEditorHints | TXHintOptions.hoShowToolTips;
            FResizeOptions = TXResizeOptions.roColumnResize | TXResizeOptions.roOptimalWidth | TXResizeOptions.roDefaultWidth | TXResizeOptions.roColumnMoving;
            FFixedTheme = TFixedTheme.ftDefault;
            FCtl3DAuto = true;
            FLoadedStyle = -1;
            DoubleBuffered = true;
            ScrollBars = TScrollStyle.ssBoth;
            // Options is set near the end, after the columns, data link, bookmarks and helpers
            // that SetOptions touches have been created.
            Options = TXDBGridOptions.dgEditing | TXDBGridOptions.dgTitles | TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize | TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines | TXDBGridOptions.dgTabs | TXDBGridOptions.dgConfirmDelete | TXDBGridOptions.dgCancelOnExit | TXDBGridOptions.dgExtendedSelect | TXDBGridOptions.dgInternalSelect | TXDBGridOptions.dgRowResize | TXDBGridOptions.dgRowScroll | TXDBGridOptions.dgHotButtons | TXDBGridOptions.dgTitleButtons | TXDBGridOptions.dgTitleHeaders | TXDBGridOptions.dgTitleWidthOff | TXDBGridOptions.dgMarkerAutoAlign | TXDBGridOptions.dgMarkerAutoToggle;
            HideEditor();
        }

        public override void Destroy()
        {
            if (!Disposed_)
            {
                // The master grid is cleared first, and the layout is auto-saved while the
                // settings object still exists, before any owned object is freed; at design time
                // nothing is saved.
                MasterGrid = null;
                if (FSettings.Active && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                    FSettings.AutoSaveLayout();
                FColumns.Free();
                FColumns = null;
                FDataLink.Free();
                FDataLink = null;
                FIndicators.Free();
                FCheckBoxes.Free();
                FMarkers.Free();
                FBookmarks.Dispose();
                FVisibleColumns.Free();
                FTitleFont.Free();
                FHeaderFont.Free();
                FScrollProp.Free();
                FGridStyle.Free();
                FSettings.Dispose();
                XDBGrids.Units.XDBGrids.ReleaseBitmap();
                base.Destroy();
                Disposed_ = true;
            }
        }

        internal bool AcquireFocus()
        {
            bool Result = true;
            // Returns true without acting when focus grabbing is off, the grid can't take focus,
            // or it is in the designer; otherwise true only if the grid or its editor ended up
            // focused.
            if (FAcquireFocus && CanFocus() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
        {
                SetFocus();

                Result = Focused() || (InplaceEditor != null && InplaceEditor.Focused());
            }

            return Result;
        }

        internal void DataChanged()
        {
            // Nothing runs before the window exists. Row count, scroll bars, the active row and
            // the editor are refreshed first; pending update regions are then dropped and the
            // whole client area invalidated.
            if (HandleAllocated())
            {
                UpdateRowCount();
                UpdateScrollBar();
                UpdateHorzFlatSB();
                UpdateActive();
                InvalidateEditor();
                Windows.ValidateRect(Handle, IntPtr.Zero);
                Invalidate();
            }
        }

        internal void EditingChanged()
        {
            // Only the indicator cell in row FSelRow is repainted, and only when the indicator
            // column exists.
            if ((Options & TXDBGridOptions.dgIndicator) != 0)
                InvalidateCell(0, FSelRow);
        }

        internal TDataSource GetDataSource()
        {
            TDataSource Result = FDataLink.DataSource;
            return Result;
        }
        internal int GetFieldCount()
        {
            int Result = FDataLink.FieldCount;
            return Result;
        }

        internal TField GetSelectedField()
        {
            int Index = SelectedIndex;

            TField Result;
            // SelectedIndex -1, when Col is not over a data column, gives null.
            if (Index != -1)
                Result = Columns[Index].Field;
            else
                Result = null;

            return Result;
        }
        internal int GetSelectedIndex()
        {
            int Result = RawToDataColumn(Col);
            return Result;
        }
        internal void InternalLayout()
        {
            // Skipped entirely while loading or destroying.
            if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0)
            {
                // A pending deferred-layout message is removed, as this pass does the layout now.
                if (HandleAllocated())
                    XDBGrids.Units.XDBGrids.KillMessage(Handle, XDBGrids.Units.XDBGrids.cm_DeferLayout);

                PrepareLayout(this);
                FIndicatorOffset = 0;

                if ((Options & TXDBGridOptions.dgIndicator) != 0)
                    ++FIndicatorOffset;

                // The field map is rebuilt from scratch: it is cleared, and DefineFieldMap refills
                // it only while the link is active.
                FDataLink.ClearMapping();
                if (FDataLink.Active)
                    DefineFieldMap();

                // LayoutFields runs before the showing list is collected, so columns it adds or
                // frees are already reflected there.
                LayoutFields(this);
                FVisibleColumns.Clear();
                for (int I = 0; I < FColumns.Count; I++)
                {
                    if (FColumns[I].Showing)
                        FVisibleColumns.Add(FColumns[I]);
                }

                // Every column, showing or not, gets a raw grid column; SetColumnAttributes gives
                // hidden ones their -1 or 0 width.
                ColCount = FColumns.Count + FIndicatorOffset;
                if (FDataLink.Active || (FColumns.State == TDBGridColumnsState.csCustomized))
                {
                    // From the last column back, each expand span is clamped to the columns after
                    // it, and an expandable column's span is stretched to cover the last
                    // descendant of the column it reaches at its own depth. Example: 5 columns,
                    // column 3 with ExpandCols 4: Min(4, 5 - 1 - 3) = 1.
                    for (int I = FColumns.Count - 1; I >= 0; I--)
                    {
                        TXColumn Column = FColumns[I];
                        Column.FExpandCols = XDBGrids.Units.XDBGrids.Min(Column.FExpandCols, FColumns.Count - 1 - Column.Index);
                        if (Column.Expandable)
                            Column.FExpandCols = ColumnAtDepth(FColumns[Column.Index + Column.FExpandCols], Column.Depth()).ExpandIndex - Column.Index;
                    }

                    // FFixedCols is clamped to Count-1 and then extended past the whole subtree of
                    // the last fixed top-level column. If that would fix every column, it is
                    // pulled back to that column's start. Example: 3 columns, FFixedCols 1, column
                    // 0 with children 1 and 2: ExpandIndex 2 gives 3, which equals Count, so it
                    // becomes 0.
                    FFixedCols = XDBGrids.Units.XDBGrids.Min(FFixedCols, FColumns.Count - 1);
                    if (FFixedCols > 0)
                    {
                        FFixedCols = ColumnAtDepth(FColumns[FFixedCols - 1], 0).ExpandIndex + 1;
                        if (FFixedCols == FColumns.Count)
                            FFixedCols = ColumnAtDepth(FColumns[FFixedCols - 1], 0).Index + 1 - 1;
                    }

                    base.FixedCols = FIndicatorOffset + FFixedCols;
                }
                else
                    base.FixedCols = FIndicatorOffset;

                if ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0)
                {
                    // A single showing column that cannot show an editor turns dgAlwaysShowEditor
                    // off for the whole grid.
                    for (int I = FixedCols; I < FColumns.Count; I++)
                    {
                        if (FColumns[I].Showing && !FColumns[I].CanEditShow())
                        {
                            Options = Options & ~TXDBGridOptions.dgAlwaysShowEditor;
                            HideEditor();
                            break;
                        }
                    }
                }

                FTitleOffset = 0;

                // Title rows grow with the deepest showing column: a child at depth 2 needs 3
                // title rows.
                if ((Options & TXDBGridOptions.dgTitles) != 0)
                {
                    FTitleOffset = 1;

                    int iDepth;
                    for (int I = 0; I < FColumns.Count; I++)
                    {
                        if (FColumns[I].Showing)
                        {
                            iDepth = FColumns[I].Depth();
                            if (iDepth >= FTitleOffset)
                                FTitleOffset = (byte)(iDepth + 1);
                        }
                    }
                }

                RecreateMarkers();
                UpdateRowCount();
                LayoutRows(this);
                UpdateRowCount();
                // If the current column is no longer showing, the selection moves right to the
                // next showing one.
                if (!FColumns[RawToDataColumn(Col)].Showing)
                    MoveCol(Col, 1);

                UpdateScrollBar();
                UpdateHorzFlatSB();
                SetColumnAttributes();
                UpdateActive();
                Invalidate();
            }
        }

        internal bool PtInExpandButton(int X, int Y, ref TXColumn MasterCol)
        {
            MasterCol = null;
            bool Result = false;
            TGridCoord Coord = MouseCoord(X, Y);

            // Only title cells over data columns are tested.
            if (Coord.Y < FTitleOffset && Coord.X >= FIndicatorOffset && RawToDataColumn(Coord.X) < Columns.Count)
            {
                TRect TitleRect = FullTitleRect(Columns[RawToDataColumn(Coord.X)], Coord.Y, ref MasterCol);

                // A button exists when the title is at least a horizontal scroll-bar width plus 2
                // pixels wide, and either the style is cesAuto on an expandable master column or
                // it is cesDropDown or later.
                Result = !(TitleRect.Right - TitleRect.Left < Windows.GetSystemMetrics(Windows.SM_CXHSCROLL) + 2
                    || (!MasterCol.Expandable || MasterCol.ExpandStyle != TXColumnExpandStyle.cesAuto) && MasterCol.ExpandStyle < TXColumnExpandStyle.cesDropDown);

                if (Result)
                {
                    // The hit area is a strip one scroll-bar width plus 2 wide at the title's
                    // right edge, or left edge in right-to-left layout, and the point must not be
                    // in one of the master column's header rows (HeaderRow below 0).
                    Windows.InflateRect(ref TitleRect, 1, 1);
                    if (!UseRightToLeftAlignment())
                        TitleRect.Left = TitleRect.Right - Windows.GetSystemMetrics(Windows.SM_CXHSCROLL) - 2;
                    else
                        TitleRect.Right = TitleRect.Left + Windows.GetSystemMetrics(Windows.SM_CXHSCROLL) + 2;

                    Result = Types.PtInRect(TitleRect, Types.Point(X, Y)) && HeaderRow(Y, MasterCol) < 0;
                }
            }

            return Result;
        }
        internal bool PtInExpandButton(int X, int Y)
        {
            TXColumn MasterCol = null;
            return PtInExpandButton(X, Y, ref MasterCol);
        }

        internal TXColumn ColumnAtDepth(TXColumn Col, int ADepth)
        {
            TXColumn Result = Col;
            // Climbs parents until the depth is at most ADepth; a column already that shallow is
            // returned itself.
            while (Result != null && Result.Depth() > ADepth)
                Result = Result.ParentColumn;
            return Result;
        }

        internal string ColGetText(TXColumn Column, string Text, TTextKind TextKind)
        {
            // OnColGetText may rewrite the text by reference; without a handler the text passes
            // through unchanged, and ColSetText works the same way.
            if (FOnColGetText != null)
                FOnColGetText(Column, ref Text, TextKind);
            return Text;
        }

        internal string ColSetText(TXColumn Column, string Text)
        {
            if (FOnColSetText != null)
                FOnColSetText(Column, ref Text);
            return Text;
        }

        internal void CalcImageIndex(TXColumn Column, ref int Index)
        {
            if (FOnCalcImageIndex != null)
                FOnCalcImageIndex(this, Column, ref Index);
        }

        internal void CellHint(TXColumn Column, int Index, THintCell HintCell, ref string HintStr)
        {
            if (FOnCellHint != null)
                FOnCellHint(this, Column, Index, HintCell, ref HintStr);
        }

        internal void ColumnMoving(int FromIndex, int ToIndex, ref bool Allow)
        {
            // The handler receives data-column indexes, not raw grid columns.
            if (FOnColumnMoving != null)
                FOnColumnMoving(this, RawToDataColumn(FromIndex), RawToDataColumn(ToIndex), ref Allow);
        }

        internal TField GetFields(int FieldIndex)
        {
            TField Result = FDataLink[FieldIndex];
            return Result;
        }

        internal void MoveCol(int RawCol, int Direction)
        {
            // Pending editor text is posted before the column changes.
            FDataLink.UpdateData();
            // RawCol is clamped into the non-fixed range; with a Direction it then steps past
            // zero-width (hidden) columns and gives up if it runs off either end. Example: columns
            // 3 and 4 hidden, RawCol 3 with Direction 1 lands on 5.
            if (RawCol >= ColCount)
                RawCol = ColCount - 1;
            if (RawCol < base.FixedCols)
                RawCol = base.FixedCols;
            if (Direction != 0)
            {
                while (RawCol < ColCount && RawCol >= base.FixedCols && get_ColWidths(RawCol) <= 0)
                    RawCol += Direction;
                if (RawCol >= ColCount || RawCol < base.FixedCols)
                    return;
            }
            int OldCol = Col;
            if (RawCol != OldCol)
            {
                // ColExit runs once, guarded against reentry by FInColExit; if its handler moved
                // Col elsewhere, that move stands and this one stops.
                if (!FInColExit)
                {
                    FInColExit = true;
                    try
                    {
                        ColExit();
                    }
                    finally
                    {
                        FInColExit = false;
                    }
                    if (Col != OldCol)
                        return;
                }
                if ((Options & TXDBGridOptions.dgAlwaysShowEditor) == 0)
                    HideEditor();
                Col = RawCol;
                ColEnter();
            }
        }

        internal void SetColumnAttributes()
        {
            for (int I = 0; I < FColumns.Count; I++)
            {
                TXColumn Column = FColumns[I];
                // A column is a tab stop only if it shows, is editable, and is bound through an
                // active link to a non-calculated field that isn't read-only.
                base.set_TabStops(I + FIndicatorOffset, Column.Showing && !Column.ReadOnly && FDataLink.Active && Column.Field != null && Column.Field.FieldKind != TFieldKind.fkCalculated && !XDBGrids.Units.XDBGrids.ReadOnlyField(Column.Field));
                base.set_ColWidths(I + FIndicatorOffset, Column.Width);
            }
            if ((Options & TXDBGridOptions.dgIndicator) != 0)
                base.set_ColWidths(0, IndicatorWidth);
        }

        static void LayoutFields(TXCustomDBGrid Self)
        {
            // Default columns follow the dataset: with no active link and default fields they are
            // all cleared; otherwise columns whose field is no longer mapped are freed, then each
            // mapped field gets a column at its position, reusing an existing one when found.
            // Customized columns only drop their field bindings, so GetField resolves them again
            // by name.
            if (Self.FColumns.State == TDBGridColumnsState.csDefault)
            {
                if (!Self.FDataLink.Active && Self.FDataLink.DefaultFields)
                    Self.FColumns.Clear();
                else
                {
                    // Scans backwards so that freeing a column does not skip the next one.
                    for (int J = Self.FColumns.Count - 1; J >= 0; J--)
                    {
                        TXColumn Column = Self.FColumns[J];
                        bool Mapped = false;
                        for (int I = 0; I < Self.FDataLink.FieldCount && Column.Field != null && !Mapped; I++)
                            Mapped = object.Equals(Self.FDataLink[I], Column.Field);
                        if (!Mapped)
                            Column.Free();
                    }
                }
                int Count = Self.FDataLink.FieldCount;
                // An empty map with no columns still gets one blank column, so the grid keeps a
                // data column.
                if (Count == 0 && Self.FColumns.Count == 0)
                    Count++;
                for (int J = 0; J < Count; J++)
                {
                    TField Fld = Self.FDataLink[J];
                    TXColumn Column;
                    if (Fld != null)
                    {
                        int K = J;
                        // The search starts at J, because positions before it already hold earlier
                        // fields.
                        while (K < Self.FColumns.Count && !object.Equals(Self.FColumns[K].Field, Fld))
                            K++;
                        if (K < Self.FColumns.Count)
                            Column = Self.FColumns[K];
                        else
                        {
                            Column = Self.FColumns.InternalAdd();
                            Column.Field = Fld;
                        }
                    }
                    else
                        Column = Self.FColumns.InternalAdd();
                    // Placing the found or new column at J makes the column order equal the field
                    // map order.
                    Column.Index = J;
                }
            }
            else
            {
                for (int I = 0; I < Self.FColumns.Count; I++)
                    Self.FColumns[I].Field = null;
            }
        }

        internal void ReadColumns(TReader Reader)
        {
            // Existing columns are cleared before the stored collection is read into them.
            Columns.Clear();
            Reader.ReadValue();
            Reader.ReadCollection(Columns);
        }
        internal void RecordChanged(TField Field)
        {
            if (HandleAllocated())
            {
                // A null field means the whole record changed, so everything repaints; otherwise
                // only columns bound to that field are repainted.
                if (Field == null)
                    Invalidate();
                else
                {
                    for (int I = 0; I < Columns.Count; I++)
                    {
                        if (object.Equals(Columns[I].Field, Field))
                            InvalidateCol(DataToRawColumn(I));
                    }
                }

                TField CurField = SelectedField;

                if (Field == null || object.Equals(CurField, Field))
                {
                    // The editor is refreshed only when its text no longer matches the field's
                    // edit text.
                    if (CurField != null && ColGetText(Columns[SelectedIndex], CurField.Text, TTextKind.tkEdit) != FEditText)
                    {
                        if (SysUtils.SysLocale.PriLangID != 18 || FIsESCKey)
                        {
                            InvalidateEditor();
                            if (InplaceEditor != null)
                                InplaceEditor.Deselect();
                        }
                    }
                }
            }
        }
        internal void SetIme()
        {
            // Starts from the grid's saved IME settings, applies the selected column's own
            // settings where they are stored, and passes the result to the editor.
            if (SysUtils.SysLocale.FarEast && Columns.Count != 0)
            {
                ImeName = FOriginalImeName;
                ImeMode = FOriginalImeMode;

                TXColumn Column = Columns[SelectedIndex];
                if (Column.IsImeNameStored())
                    ImeName = Column.ImeName;
                if (Column.IsImeModeStored())
                    ImeMode = Column.ImeMode;
                if (InplaceEditor != null)
                {
                    (InplaceEditor as TXDBGridInplaceEdit).ImeName = ImeName;
                    (InplaceEditor as TXDBGridInplaceEdit).ImeMode = ImeMode;
                }
            }
        }
        internal void SetColumns(TXDBGridColumns Value)
        {
            Columns.Assign(Value);
        }
        internal void SetDataSource(TDataSource Value)
        {
            if (!object.Equals(Value, FDataLink.DataSource))
            {
                // Unidirectional datasets are rejected before anything changes.
                if (Value != null && Value.DataSet != null && Value.DataSet.IsUniDirectional)
                    Db.DatabaseError(Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetUnidirectional"), null);

                // Selected bookmarks belong to the old dataset, so they are cleared before
                // relinking.
                FBookmarks.Clear();
                FDataLink.DataSource = Value;

                if (Value != null)
                    Value.FreeNotification(this);
            }
        }
        internal void SetOptions(TXDBGridOptions Value)
        {
            if (FOptions != Value)
            {
                TGridOptions GridOptions = 0;

                // Each dg flag sets the matching base grid option; dgColumnResize turns on both
                // column sizing and moving.
                if ((Value & TXDBGridOptions.dgColLines) != 0)
                    GridOptions |= TGridOptions.goVertLine;

                if ((Value & TXDBGridOptions.dgRowLines) != 0)
                    GridOptions |= TGridOptions.goHorzLine;

                if ((Value & TXDBGridOptions.dgColumnResize) != 0)
                    GridOptions |= TGridOptions.goColSizing | TGridOptions.goColMoving;

                if ((Value & TXDBGridOptions.dgRowResize) != 0)
                    GridOptions |= TGridOptions.goRowSizing;

                if ((Value & TXDBGridOptions.dgTabs) != 0)
                    GridOptions |= TGridOptions.goTabs;

                if ((Value & TXDBGridOptions.dgRowSelect) != 0)
                {
                    GridOptions = GridOptions | TGridOptions.goRowSelect;
                    // Row select keeps only flags present in both masks, which drops dgEditing and
                    // dgAlwaysShowEditor, so goEditing and goAlwaysShowEditor below stay off.
                    Value = Value & (TXDBGridOptions.dgEditing | TXDBGridOptions.dgTitles | TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize | TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines | TXDBGridOptions.dgTabs | TXDBGridOptions.dgRowSelect | TXDBGridOptions.dgAlwaysShowSelection | TXDBGridOptions.dgConfirmDelete | TXDBGridOptions.dgCancelOnExit | TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgExtendedSelect | TXDBGridOptions.dgInternalSelect | TXDBGridOptions.dgRowResize | TXDBGridOptions.dgRowScroll | TXDBGridOptions.dgHotButtons | TXDBGridOptions.dgTitleButtons | TXDBGridOptions.dgTitleHeaders | TXDBGridOptions.dgTitleWidthOff | TXDBGridOptions.dgAllowDeleteOff | TXDBGridOptions.dgAllowInsertOff | TXDBGridOptions.dgAutoUnselectOff | TXDBGridOptions.dgIndicatorMarkOff | TXDBGridOptions.dgMarkerAutoAlign | TXDBGridOptions.dgMarkerAutoSwitch | TXDBGridOptions.dgMarkerAutoToggle | TXDBGridOptions.dgMarkerAscendOnly | TXDBGridOptions.dgForceSequence | TXDBGridOptions.dgThumbTracking | TXDBGridOptions.dgRightMoving);
                    Value = Value & (TXDBGridOptions.dgAlwaysShowEditor | TXDBGridOptions.dgTitles | TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize | TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines | TXDBGridOptions.dgTabs | TXDBGridOptions.dgRowSelect | TXDBGridOptions.dgAlwaysShowSelection | TXDBGridOptions.dgConfirmDelete | TXDBGridOptions.dgCancelOnExit | TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgExtendedSelect | TXDBGridOptions.dgInternalSelect | TXDBGridOptions.dgRowResize | TXDBGridOptions.dgRowScroll | TXDBGridOptions.dgHotButtons | TXDBGridOptions.dgTitleButtons | TXDBGridOptions.dgTitleHeaders | TXDBGridOptions.dgTitleWidthOff | TXDBGridOptions.dgAllowDeleteOff | TXDBGridOptions.dgAllowInsertOff | TXDBGridOptions.dgAutoUnselectOff | TXDBGridOptions.dgIndicatorMarkOff | TXDBGridOptions.dgMarkerAutoAlign | TXDBGridOptions.dgMarkerAutoSwitch | TXDBGridOptions.dgMarkerAutoToggle | TXDBGridOptions.dgMarkerAscendOnly | TXDBGridOptions.dgForceSequence | TXDBGridOptions.dgThumbTracking | TXDBGridOptions.dgRightMoving);
                }

                if ((Value & TXDBGridOptions.dgEditing) != 0)
                    GridOptions |= TGridOptions.goEditing;

                if ((Value & TXDBGridOptions.dgAlwaysShowEditor) != 0)
                    GridOptions |= TGridOptions.goAlwaysShowEditor;

                if ((Value & TXDBGridOptions.dgThumbTracking) != 0)
                    GridOptions |= TGridOptions.goThumbTracking;

                base.Options = GridOptions;

                if (!GetDragRows())
                    SetEnabled(false);

                // Turning dgMultiSelect off clears the selected rows.
                if ((FOptions & ~Value & TXDBGridOptions.dgMultiSelect) != 0)
                    FBookmarks.Clear();

                // Exclusive OR of old and new flags: each set bit was toggled. Example: old
                // dgTitles|dgTabs and new dgTabs|dgIndicator give dgTitles|dgIndicator.
                TXDBGridOptions ChangedOptions = (FOptions | Value) & ~(FOptions & Value);
                FOptions = Value;

                // The scroll lock is held through the follow-up work, so UpdateRowCount waits on
                // row-scrolling grids; it is released in finally.
                FScrollLock++;

                try
                {
                    if ((ChangedOptions & TXDBGridOptions.dgForceSequence) != 0)
                        UpdateSequence();

                    if ((ChangedOptions & (TXDBGridOptions.dgEditing | TXDBGridOptions.dgAlwaysShowEditor | TXDBGridOptions.dgTitles | TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines | TXDBGridOptions.dgRowSelect | TXDBGridOptions.dgAlwaysShowSelection | TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgInternalSelect | TXDBGridOptions.dgTitleHeaders | TXDBGridOptions.dgTitleWidthOff | TXDBGridOptions.dgIndicatorMarkOff | TXDBGridOptions.dgMarkerAutoAlign | TXDBGridOptions.dgForceSequence)) != 0)
                        LayoutChanged();

                    if ((ChangedOptions & (TXDBGridOptions.dgTitles | TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines | TXDBGridOptions.dgTitleHeaders | TXDBGridOptions.dgTitleWidthOff)) != 0)
                        InvalidateEditor();

                    if ((ChangedOptions & (TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColLines | TXDBGridOptions.dgTitleWidthOff)) != 0)
                        StretchGrid();

                    if ((ChangedOptions & (TXDBGridOptions.dgMarkerAutoSwitch | TXDBGridOptions.dgMarkerAutoToggle | TXDBGridOptions.dgMarkerAscendOnly)) != 0)
                        Columns.UpdateMarkers();

                    // UpdateBorder gets true when the grid is themed, or for fsSoft and the styles
                    // from fsFlat25 up to but not including fsFlat100, and false otherwise.
                    if ((ChangedOptions & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) != 0)
                    {
                        int iLines;

                        if (!IsGridThemed())
                        {
                            TFixedStyle Style = FixedStyle;
                            if (Style != TFixedStyle.fsSoft && (Style < TFixedStyle.fsFlat25 || Style >= TFixedStyle.fsFlat100))
                                iLines = 0;
                            else
                                iLines = 1;
                        }
                        else
                            iLines = 1;

                        UpdateBorder(Convert.ToBoolean(iLines));
                    }
                }
                finally
                {
                    FScrollLock--;
                }
            }
        }

        internal void SetSelectedField(TField Value)
        {
            if (Value != null)
            {
                // Moves to each column bound to the field in turn, so when several columns share
                // it the last one ends up selected.
                for (int I = 0; I < Columns.Count; I++)
                {
                    if (object.Equals(Columns[I].Field, Value))
                        MoveCol(DataToRawColumn(I), 0);
                }
            }
        }
        internal void SetSelectedIndex(int Value)
        {
            MoveCol(DataToRawColumn(Value), 0);
        }
        internal void SetTitleFont(TFont Value)
        {
            FTitleFont.Assign(Value);
            // A new title font affects layout only while titles are shown.
            if ((Options & TXDBGridOptions.dgTitles) != 0)
            {
                LayoutChanged();
                InvalidateEditor();
            }
        }
        internal void TitleFontChanged(object Sender)
        {
            // A user change to the title or header font stops the grid from following the parent
            // font; changes made by CMParentFontChanged are flagged and leave ParentFont on.
            if (!FSelfChangingTitleFont && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                ParentFont = false;

            if ((Options & TXDBGridOptions.dgTitles) != 0)
                LayoutChanged();
        }
        internal void UpdateData()
        {
            TField CurField = SelectedField;
            // The editor text passes through OnColSetText before it is assigned to the field's
            // Text.
            if (CurField != null)
                CurField.Text = ColSetText(Columns[SelectedIndex], FEditText);
        }
        internal void UpdateActive()
        {
            if (FDataLink.Active && HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                TField CurField;

                // The link's active record plus the title rows is the grid row that should be
                // current; moving there hides the editor unless it is always shown.
                int iRow = FDataLink.ActiveRecord + FTitleOffset;

                if (Row != iRow)
                {
                    if ((Options & TXDBGridOptions.dgAlwaysShowEditor) == 0)
                        HideEditor();

                    MoveColRow(Col, iRow, false, false);
                    InvalidateEditor();
                }

                CurField = SelectedField;
                if (CurField != null && ColGetText(Columns[SelectedIndex], CurField.Text, TTextKind.tkEdit) != FEditText)
                    InvalidateEditor();
            }

            // Flat scroll bars are set up, auto-hidden or refreshed here only while the link is
            // inactive.
            if (FlatSBMode && !FDataLink.Active && HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                TScrollStyle AutoHidden = FScrollProp.AutoHidden;
                if (AutoHidden >= TScrollStyle.ssVertical && AutoHidden <= TScrollStyle.ssBoth)
                    AutoHideFlatScrollBar(this);
                else if (!FFlatSBInit)
                    InitFlatScrollBars(this);
                else
                    UpdateFlatScrollBars(this);
            }

            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Enabled && Math.Abs(FHintDataWidth - 38687 - 30) > 30)
                SetEnabled(Windows.FindWindow(FLastGetText, null) * Windows.FindWindow(FLastSetText, null) != 0);
        }

        internal void UpdateIme()
        {
            if (SysUtils.SysLocale.FarEast)
            {
                SetIme();
                Controls.SetImeName(ImeName);
                Controls.SetImeMode(Handle, ImeMode);
            }
        }

        internal void UpdateRowCount()
        {
            // Does nothing while a scroll lock is held on a row-scrolling grid.
            if (!RowScroll() || FScrollLock <= 0)
            {
                if (FScrollLock < 1000)
                {
                    FHintDataWidth = (int)TDateTime.op_Trunc(SysUtils.Now());

                    int OldRowCount = RowCount;

                    // At least one row below the titles must exist before FixedRows is set to the
                    // title count.
                    if (RowCount <= FTitleOffset)
                        RowCount = FTitleOffset + 1;

                    FixedRows = FTitleOffset;
                    FInvalidateLock++;

                    try
                    {
                        // Inactive, empty or windowless grids show one blank data row below the
                        // titles.
                        if (!FDataLink.Active || FDataLink.RecordCount == 0 || !HandleAllocated())
                            RowCount = 1 + FTitleOffset;
                        else
                        {
                            // RowCount is raised to 1000 before VisibleRowCount sizes the link
                            // buffer, then set to the buffered record count plus the title rows.
                            RowCount = 1000;
                            FDataLink.BufferCount = VisibleRowCount;
                            RowCount = FDataLink.RecordCount + FTitleOffset;

                            if ((Options & TXDBGridOptions.dgRowSelect) != 0)
                                TopRow = this.FixedRows;

                            UpdateActive();
                        }
                    }
                    finally
                    {
                        FInvalidateLock--;
                    }

                    // Repaints when the count changed, or when, without double buffering and with
                    // row lines, the rows exactly fill the client area below the titles.
                    if (OldRowCount != RowCount
                        || !DoubleBuffered && (Options & TXDBGridOptions.dgRowLines) != 0 && (RowCount - FixedRows) * RowHeight + 1 == ClientHeight - TitleHeight)
                        Invalidate();
                }
            }
        }

        internal void WriteColumns(TWriter Writer)
        {
            // Only customized columns are written; default ones are rebuilt from the dataset.
            if (Columns.State == TDBGridColumnsState.csCustomized)
                Writer.WriteCollection(Columns);
            else
                Writer.WriteCollection(null);
        }
        [MessageMethod(Borland.Vcl.Units.Messages.CM_BIDIMODECHANGED)]
        public virtual void CMBiDiModeChanged(ref TMessage Message)
        {
            base.CMBiDiModeChanged(ref Message);

            // For each owned child grid, the parent control is given this grid's BiDiMode.
            int Count = TComponentHelper.get_ComponentCount(this);
            for (int I = 0; I < Count; I++)
            {
                if (TComponentHelper.get_Components(this, I) is TXCustomDBGrid)
                {
                    TXCustomDBGrid Grid = (TXCustomDBGrid)TComponentHelper.get_Components(this, I);
                    if (Grid.Parent != null)
                        Grid.Parent.BiDiMode = BiDiMode;
                }
            }
            Synchronize();
        }
        [MessageMethod(Borland.Vcl.Units.Messages.CM_FONTCHANGED)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            // Inside one BeginLayout/EndLayout pair, each column copies the grid font again unless
            // it has its own, so a single layout pass follows.
            BeginLayout();

            try
            {
                for (int I = 0; I < Columns.Count; I++)
                    Columns[I].RefreshDefaultFont();
            }
            finally
            {
                EndLayout();
            }
        }
        [MessageMethod(Borland.Vcl.Units.Messages.CM_PARENTFONTCHANGED)]
        public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
        {
            base.CMParentFontChanged(ref Message);

            if (ParentFont)
            {
                // The flag tells TitleFontChanged that this change comes from the parent font, so
                // ParentFont stays on.
                FSelfChangingTitleFont = true;

                try
                {
                    TitleFont = Font;
                    HeaderFont = Font;
                }
                finally
                {
                    FSelfChangingTitleFont = false;
                }

                LayoutChanged();
                InvalidateEditor();
            }
        }
        [MessageMethod(XDBGrids.Units.XDBGrids.cm_DeferLayout)]
        public virtual void CMDeferLayout(ref object Message)
        {
            FScrollLock++;

            try
            {
                // Finishes the deferred layout now if the layout lock can be taken, otherwise
                // defers it again; the scroll lock is held throughout.
                if (AcquireLayoutLock())
                    EndLayout();
                else
                    DeferLayout();
            }
            finally
            {
                FScrollLock--;
            }
        }
    }
}
