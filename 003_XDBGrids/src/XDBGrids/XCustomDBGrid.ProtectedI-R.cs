/*
 * Handles title repainting, keyboard and mouse input, data-link activation, component-removal
 * notices and row-height changes for the data-aware grid. Keyboard and mouse handlers record the
 * shift state in FLastShiftState and move the current record through FDataLink.MoveBy or the
 * dataset, not by setting Row directly. Mouse input runs in two phases: MouseDown may start
 * title-button or cell tracking under mouse capture, and MouseUp stops tracking and picks a click
 * event from flags saved before the base call. Layout rebuilds are bracketed by AcquireLayoutLock
 * or BeginLayout, and closed with EndLayout or DeferLayout.
 */
namespace XDBGrids
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;
    
    public partial class TXCustomDBGrid : TCustomGrid
    {
        /// <summary>
        /// Repaints the title cells of one column, or of raw column 0 when Column is null, by
        /// building an inclusive cell rectangle and invalidating each cell in it. A collapsed
        /// column covers one raw column from its Depth row down to the last title row. An expanded
        /// column covers only its Depth row, across raw columns from its own index to its
        /// ExpandIndex. Example: Depth 1 and FTitleOffset 3, collapsed, gives rows 1 and 2 of one
        /// column.
        /// </summary>
        protected internal void InvalidateTitle(TXColumn Column)
        {
            int ACol;
            int ARow;
            TRect R = new TRect();
            // Nothing is invalidated before the window handle exists or while titles are hidden,
            // because InvalidateCell needs a handle.
            if (HandleAllocated() && (Options & TXDBGridOptions.dgTitles) != 0)
            {
                if (Column == null)
                {
                    // With a null column the rectangle is raw column 0 only, from row 0 through
                    // the last title row.
                    R.Top = 0;
                    R.Left = 0;
                    R.Right = 0;
                    R.Bottom = FTitleOffset - 1;
                }
                else
                {
                    // Depth gives the title row where this column's caption starts. Nested columns
                    // in expanded groups start lower down.
                    R.Top = Column.Depth();
                    R.Left = DataToRawColumn(Column.Index);
                    R.Right = R.Left;
                    R.Bottom = R.Top;
                    if (!Column.Expanded)
                    {
                        // A collapsed column owns every title row below its depth, so the range
                        // extends to FTitleOffset - 1.
                        R.Bottom = FTitleOffset - 1;
                    }
                    else
                    {
                        // An expanded column's header spans its child columns, so only its own row
                        // is repainted, but across every raw column up to ExpandIndex.
                        R.Right = DataToRawColumn(Column.ExpandIndex);
                    }
                    
                }
                
                // Both loops are inclusive, so a single-cell rectangle still invalidates exactly
                // one cell.
                for (ACol = R.Left; ACol <= R.Right; ACol++)
                {
                    for (ARow = R.Top; ARow <= R.Bottom; ARow++)
                    {
                        InvalidateCell(ACol, ARow);
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Invalidates the whole title band in one call, as a pixel rectangle from the top of the
        /// client area to the bottom of the fixed rows, without erasing the background.
        /// </summary>
        protected internal void InvalidateTitles()
        {
            TRect R;
            TGridDrawInfo Info = new TGridDrawInfo();
            if (HandleAllocated() && (Options & TXDBGridOptions.dgTitles) != 0)
            {
                // CalcFixedInfo fills Info so that Vert.FixedBoundary holds the pixel bottom of
                // the fixed (title) rows.
                CalcFixedInfo(ref Info);
                R = Borland.Vcl.Units.Types.Rect(0, 0, Width, Info.Vert.FixedBoundary);
                Borland.Vcl.Units.Windows.InvalidateRect(Handle, ref R, false);
            }
            
        }
        
        /// <summary>
        /// Translates keys into record and column navigation, insert, delete and editor control.
        /// Frame carries the shift state by reference into PriorRow, NextRow and Tab.
        /// </summary>
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            KeyDownFrame Frame = new KeyDownFrame();
            Frame.Shift = Shift;
            // FLastShiftState is kept current here, as in KeyUp and the mouse handlers, for code
            // that reads the most recent modifier state.
            FLastShiftState = Frame.Shift;
            FHintPause = 0;
            // The user's OnKeyDown handler runs first and receives Key by reference, so it can
            // change or clear the key before the grid acts on it.
            if (OnKeyDown != null)
                OnKeyDown.Invoke(this, ref Key, Frame.Shift);
            // Grid handling runs only with an active data link and when CanGridAcceptKey agrees.
            // Otherwise the key falls through to nothing here.
            if (FDataLink.Active && CanGridAcceptKey(Key, Frame.Shift))
            {
                // In right-to-left layout, codes 37 and 39 are swapped before dispatch, so every
                // branch below treats them mirrored without its own test.
                if ((UseRightToLeftAlignment()))
                {
                    if (((int)(Key)) == 37)
                        Key = 39;
                    else if (((int)(Key)) == 39)
                        Key = 37;
                }
                
                TDataSet LDataSet = FDataLink.DataSet;
                // With Ctrl held, the first switch clears the selection for the navigation keys.
                // The second switch then performs the move, so the clear always happens before the
                // record changes.
                if ((Frame.Shift & TShiftState.ssCtrl) != 0)
                {
                    switch (Key)
                    {
                    
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                        case 38:
                        case 40:
                            ClearSelection(this);
                        
                        break;
                    }
                    
                    switch (Key)
                    {
                    
                        case 33:
                        case 38:
                            // MoveBy(-ActiveRecord) goes to the first buffered record. Example:
                            // ActiveRecord 4 gives MoveBy(-4), landing on buffer slot 0.
                            FDataLink.MoveBy(- FDataLink.ActiveRecord);
                        
                        break;
                    case 34:
                        case 40:
                            // Moves to the last buffered record. Example: BufferCount 10 and
                            // ActiveRecord 4 give MoveBy(5), landing on slot 9.
                            FDataLink.MoveBy(FDataLink.BufferCount - FDataLink.ActiveRecord - 1);
                        
                        break;
                    case 37:
                        // In row-scroll mode the row cells scroll with code 2. Otherwise the
                        // cursor jumps to the first data column, searching forward (direction 1).
                        if ((RowScroll()))
                            ScrollRowCells(this, 2);
                        else
                            MoveCol(FIndicatorOffset, 1);
                        
                        break;
                    // The mirror of key 37: scroll with code 3, or jump to the last raw column,
                    // searching backward (direction -1).
                    case 39:
                        if ((RowScroll()))
                            ScrollRowCells(this, 3);
                        else
                            MoveCol(ColCount - 1, -1);
                        
                        break;
                    case 36:
                        try 
                        {
                            // FScrollLock is raised around First so scroll handling can tell a
                            // dataset-driven jump. The finally block restores the count even if
                            // First throws.
                            FScrollLock++;
                            LDataSet.First();
                        }
                        finally
                        {
                            FScrollLock--;
                        }
                        
                        
                        break;
                    case 35:
                        try 
                        {
                            // Same FScrollLock bracket as for First, here around Last.
                            FScrollLock++;
                            LDataSet.Last();
                        }
                        finally
                        {
                            FScrollLock--;
                        }
                        
                        
                        break;
                    case 46:
                        // Any failed guard leaves silently. DeletePrompt comes last in the
                        // short-circuit chain, so the prompt appears only when deletion is
                        // otherwise allowed.
                        if ((Options & TXDBGridOptions.dgAllowDeleteOff) != 0 || ReadOnly || LDataSet.IsEmpty() || !(LDataSet.CanModify) || !DeletePrompt(this))
                            return;
                        // When bookmarked rows exist, the bookmark list deletes all of them.
                        // Otherwise only the current record is deleted.
                        if (FBookmarks.Count > 0)
                            FBookmarks.Delete();
                        else
                            LDataSet.Delete();
                        
                        break;
                    }
                    
                }
                else
                {
                    switch (Key)
                    {
                    
                        case 38:
                            // The true argument is passed to PriorRow here; in row-select
                            // horizontal movement below the same call is made with false.
                            PriorRow(ref Frame, this, true);
                        
                        break;
                    case 40:
                            NextRow(ref Frame, this, true);
                        
                        break;
                    case 37:
                        // In row-scroll mode the cells scroll one line. With dgRowSelect,
                        // horizontal keys step records instead of columns, because there is no
                        // cell cursor to move.
                        if ((RowScroll()))
                            ScrollRowCells(this, Borland.Vcl.Units.Windows.SB_LINELEFT);
                        else if ((Options & TXDBGridOptions.dgRowSelect) != 0)
                            PriorRow(ref Frame, this, false);
                        else
                            MoveCol(Col - 1, -1);
                        
                        break;
                    case 39:
                        if ((RowScroll()))
                            ScrollRowCells(this, Borland.Vcl.Units.Windows.SB_LINERIGHT);
                        else if ((Options & TXDBGridOptions.dgRowSelect) != 0)
                            NextRow(ref Frame, this, false);
                        else
                            MoveCol(Col + 1, 1);
                        
                        break;
                    case 36:
                        // When there is only one data column (ColCount equals FIndicatorOffset +
                        // 1) or rows are selected whole, this key goes to the first record.
                        // Otherwise it goes to the first column.
                        if ((RowScroll()))
                            ScrollRowCells(this, 6);
                        else if (ColCount == FIndicatorOffset + 1 || (Options & TXDBGridOptions.dgRowSelect) != 0)
                        {
                            ClearSelection(this);
                            LDataSet.First();
                        }
                        else
                            MoveCol(FIndicatorOffset, 1);
                        
                        break;
                    case 35:
                        // Mirror of the previous case: last record under the same conditions,
                        // otherwise the last column.
                        if ((RowScroll()))
                            ScrollRowCells(this, 7);
                        else if (ColCount == FIndicatorOffset + 1 || (Options & TXDBGridOptions.dgRowSelect) != 0)
                        {
                            ClearSelection(this);
                            LDataSet.Last();
                        }
                        else
                            MoveCol(ColCount - 1, -1);
                        
                        break;
                    case 34:
                            // Paging moves the data link by the number of visible rows, after
                            // clearing the selection. Example: 12 visible rows gives MoveBy(12).
                            ClearSelection(this);
                            FDataLink.MoveBy(VisibleRowCount);
                        
                        break;
                    case 33:
                            ClearSelection(this);
                            FDataLink.MoveBy(- VisibleRowCount);
                        
                        break;
                    case 45:
                        // Insert is refused when disabled by option, when the dataset cannot
                        // modify, when the grid is read-only, or when editing is off.
                        if ((Options & TXDBGridOptions.dgAllowInsertOff) != 0 || !(LDataSet.CanModify) || ReadOnly || ((Options & TXDBGridOptions.dgEditing) == 0))
                            return;
                        ClearSelection(this);
                        LDataSet.Insert();
                        
                        break;
                    case 9:
                        // Tab with Alt is left alone. Otherwise Tab moves forward, or backward
                        // when Shift is held.
                        if ((Frame.Shift & TShiftState.ssAlt) != 0)
                            return;
                        Tab(ref Frame, this, !(((Frame.Shift & TShiftState.ssShift) != 0)));
                        
                        break;
                    case 27:
                        // FIsESCKey is set only for one primary language ID. KeyPress clears it
                        // again on the next character.
                        if (Borland.Vcl.Units.SysUtils.SysLocale.PriLangID == 18)
                            FIsESCKey = true;
                        // The data link is reset and the selection cleared. The editor is hidden
                        // unless dgAlwaysShowEditor keeps it visible.
                        FDataLink.Reset();
                        ClearSelection(this);
                        if ((Options & TXDBGridOptions.dgAlwaysShowEditor) == 0)
                            HideEditor();
                        
                        break;
                    case 113:
                        // Editor mode is entered only if the selected column allows its editor to
                        // show.
                        if ((Columns[SelectedIndex].CanEditShow()))
                            EditorMode = true;
                        
                        break;
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Handles typed characters. Checkbox columns toggle on keys 13 or 32, and in other cases
        /// key 13 posts pending editor data before the base grid sees the key.
        /// </summary>
        protected internal override void KeyPress(ref char Key)
        {
            // Every typed character clears the flag KeyDown may have set, so that flag only lasts
            // until the next KeyPress.
            FIsESCKey = false;
            TXColumn Column = Columns[SelectedIndex];
            // Only checkbox columns whose toggle is not custom are toggled here. Custom-toggle
            // columns fall through to normal processing.
            if ((Column.CheckBox) && (Column.CheckBoxToggle != TCheckBoxToggle.ctCustomToggle))
            {
                if (Key == 13 || Key == 32)
                {
                    // Unbound columns (null Field) may toggle without dgEditing. Bound columns
                    // need editing enabled, and ShowEdit must also allow it.
                    if ((Column.Field == null) || ((Options & TXDBGridOptions.dgEditing) != 0))
                    {
                        if ((Column.ShowEdit))
                        {
                            Column.ToggleCheckBoxValue();
                            // Clearing Key and returning keeps the base grid from also handling
                            // the toggling keystroke.
                            Key = '\0';
                            return;
                        }
                        
                    }
                    
                }
                
            }
            
            // Without an always-visible editor, key 13 writes the editor contents to the field
            // before the base class handles the key.
            if ((Key == 13) && ((Options & TXDBGridOptions.dgAlwaysShowEditor) == 0))
                FDataLink.UpdateData();
            base.KeyPress(ref Key);
        }
        
        protected internal override void KeyUp(ref ushort Key, TShiftState Shift)
        {
            FLastShiftState = Shift;
            base.KeyUp(ref Key, Shift);
        }
        
        /// <summary>
        /// EndLayout runs only when AcquireLayoutLock succeeds, keeping the lock and its release
        /// paired.
        /// </summary>
        protected internal virtual void LayoutChanged()
        {
            if (AcquireLayoutLock())
            {
                EndLayout();
            }
            
        }
        
        /// <summary>
        /// Reacts to the data link opening or closing. It resets selection state, rebuilds the
        /// layout, refreshes counts and scroll bars, and on open may restore order fields, saved
        /// settings and the editor.
        /// </summary>
        protected internal virtual void LinkActive(bool Value)
        {
            if (!(Value))
            {
                // The editor is hidden before anything else on close, so it no longer shows a
                // field whose dataset has gone.
                HideEditor();
            }
            
            FBookmarks.LinkActive(Value);
            // The selection anchor is cleared in both directions, because bookmarks from the
            // previous dataset state no longer apply.
            FSelectionAnchor = "";
            System.ComponentModel.Component LComponent;
            int i;
            try 
            {
                // LayoutChanged is wrapped in try/finally so the cleanup and refresh below still
                // run if the layout rebuild throws.
                LayoutChanged();
            }
            finally
            {
                // Iterates owned components from the top down, because freeing an owned component
                // removes it from the owner's list and would shift later indices. Only owned grids
                // with DragKind dkDock are freed.
                for (i = TComponentHelper.get_ComponentCount(this) - 1; i >= 0; i--)
                {
                    LComponent = TComponentHelper.get_Components(this, i);
                    if (LComponent is TXCustomDBGrid && ((TXCustomDBGrid)LComponent).DragKind == TDragKind.dkDock)
                        TObjectHelper.Free(LComponent);
                }
                
                UpdateSequence();
                UpdateScrollBar();
                UpdateRowCount();
                SetStretchActive();
                // Saved order fields are reapplied only on open and only when the columns are in
                // their default state.
                if (Value && (Columns.State == TDBGridColumnsState.csDefault))
                {
                    SetupOrderFields(FLastOrderFields);
                }
                
                if (Value && MasterGrid != null)
                    MasterGrid.Synchronize();
                if (Value && ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0))
                    ShowEditor();
            }
            
            TXDBGridSettings LSettings = Settings;
            // FLoaded is a one-shot flag set in Loaded at runtime. It is cleared before
            // AutoLoadLayout so the saved layout loads only on the first activation. Afterwards
            // the dataset is moved to its first record if settings stay active.
            if (Value && LSettings.FLoaded)
            {
                LSettings.FLoaded = false;
                if (LSettings.Active)
                    LSettings.AutoLoadLayout();
                if (LSettings.Active)
                    DataSource.DataSet.First();
            }
            
            // The same custom message as in Loaded is posted to the grid's own window, but only
            // when it has a parent.
            if (Value && (Parent != null))
                Borland.Vcl.Units.Windows.PostMessage(Handle, 45121, 0, 0);
        }
        
        /// <summary>
        /// Picks the list border. An explicit FListBorder wins. In lbAuto mode the result depends
        /// on grid lines, theming and FixedStyle.
        /// </summary>
        protected internal virtual TListBorder ListBorderStyle()
        {
            if (FListBorder != TListBorder.lbAuto)
            {
                return FListBorder;
            }
            else if ((Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) != (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines))
            {
                return TListBorder.lbDefault;
            }
            else if (IsGridThemed() || (TFixedStyle.fsStandard <= FixedStyle) && (FixedStyle < TFixedStyle.fsNonThemed))
            {
                return TListBorder.lbMild;
            }
            else if (FixedStyle == TFixedStyle.fsSoft)
            {
                return TListBorder.lbGray;
            }
            else
            {
                return TListBorder.lbDefault;
            }
            
        }
        
        /// <summary>
        /// Finishes streaming. It sizes ColCount from the streamed columns, arms the settings
        /// auto-load for runtime, reads the default settings section and rebuilds the layout.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            // With no streamed columns, ColCount keeps its current value.
            if (FColumns.Count > 0)
                ColCount = FColumns.Count;
            // FLoaded is true only outside the designer, so LinkActive auto-loads layouts only in
            // a running program.
            FSettings.FLoaded = !(((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0));
            FSettings.GetDefaultSection();
            LayoutChanged();
            if (Parent != null)
                Borland.Vcl.Units.Windows.PostMessage(Handle, 45121, 0, 0);
        }
        
        /// <summary>
        /// Routes a mouse press to sizing, docking drag, expand-button toggling, title-button
        /// tracking, column moving, cell tracking, record and column selection with multi-select
        /// modifiers, editor display or row dragging. Nothing happens unless AcquireFocus succeeds.
        /// </summary>
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            TXColumn LColumn = null;
            if ((AcquireFocus()))
            {
                FLastShiftState = Shift;
                FHintPause = 0;
                if (InplaceEditor != null)
                    (InplaceEditor as TXDBGridInplaceEdit).FLastCol = - 1;
                if ((Shift & TShiftState.ssDouble) != 0 && Button == TMouseButton.mbLeft)
                {
                    // A left double-click over a sizing column with roOptimalWidth sets its width
                    // to the optimal width. Without both conditions, it is reported as DblClick.
                    if (((ResizeOptions & TXResizeOptions.roOptimalWidth) != 0) && (FSizingCol != null))
                        FSizingCol.WidthBase = FSizingCol.OptimalWidth();
                    else
                        DblClick();
                }
                else if (Sizing(X, Y) && Button == TMouseButton.mbMiddle)
                {
                    if (((ResizeOptions & TXResizeOptions.roDefaultWidth) != 0) && (FSizingCol != null))
                        FSizingCol.WidthBase = FSizingCol.DefaultWidth();
                }
                else if (Sizing(X, Y) && Button == TMouseButton.mbLeft)
                {
                    // A left press in the sizing zone first writes pending edit data, because the
                    // base class then starts a resize that moves the editor.
                    FDataLink.UpdateData();
                    base.MouseDown(Button, Shift, X, Y);
                    InvalidateEditor();
                }
                else
                {
                    TGridCoord Cell = MouseCoord(X, Y);
                    int OldCol;
                    int OldRow;
                    TXColumn Column;
                    // A press outside every cell (both coordinates negative) goes to the base
                    // class.
                    if (Cell.X < 0 && Cell.Y < 0)
                    {
                        base.MouseDown(Button, Shift, X, Y);
                        InvalidateEditor();
                    }
                    else if (DragKind == TDragKind.dkDock && Cell.X < FIndicatorOffset && Cell.Y < FTitleOffset && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                    {
                        BeginDrag(false, -1);
                    }
                    else
                    {
                        if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) || ((Options & TXDBGridOptions.dgTitleButtons) == 0))
                        {
                            // At design time, or without title buttons, a press on an expand
                            // button is consumed here. At design time a cesAuto column also
                            // toggles Expanded and releases capture.
                            if ((PtInExpandButton(X, Y, ref LColumn)))
                            {
                                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && (LColumn.ExpandStyle == TXColumnExpandStyle.cesAuto))
                                {
                                    LColumn.Expanded = !(LColumn.Expanded);
                                    Borland.Vcl.Units.Windows.ReleaseCapture();
                                }
                                
                                return;
                            }
                            
                        }
                        
                        if (((Options & TXDBGridOptions.dgTitleButtons) != 0) && Button == TMouseButton.mbLeft && Cell.Y < FTitleOffset && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                        {
                            // FTracked remembers the pressed raw column, so MouseUp fires title
                            // clicks only when the release is in the same column. FTrackCol is
                            // null for the indicator area.
                            FTracked = Cell.X;
                            if ((Cell.X < FIndicatorOffset))
                            {
                                FTrackCol = null;
                            }
                            else
                            {
                                FTrackCol = Columns[RawToDataColumn(Cell.X)];
                            }
                            
                            // Tracking starts for a title button or expand button that is not on a
                            // header row (HeaderRow < 0), or for the filler button over the
                            // indicator. Capture keeps MouseMove and MouseUp coming to the grid.
                            if (((FTrackCol != null) && ((FTrackCol.Title.Button) || PtInExpandButton(X, Y, ref LColumn)) && HeaderRow(Y, FTrackCol) < 0) || (FTrackCol == null) && FillerButton)
                            {
                                MouseCapture = true;
                                FTracking = true;
                                FPressXY = Borland.Vcl.Units.Types.Point(X, Y);
                                TrackButton(X, Y);
                                return;
                            }
                            
                            // With right-button moving, a left press on a title that did not start
                            // tracking does nothing further.
                            if ((Options & TXDBGridOptions.dgRightMoving) != 0)
                                return;
                        }
                        
                        if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) || ((Options & TXDBGridOptions.dgColumnResize) != 0))
                        {
                            if (Cell.Y < FTitleOffset)
                            {
                                // With dgRightMoving, only a right press starts column moving on a
                                // title. It is passed to the base class as a left press, and
                                // MouseUp drops the capture on the matching right release.
                                if ((Options & TXDBGridOptions.dgRightMoving) != 0)
                                {
                                    if (Button != TMouseButton.mbRight)
                                        return;
                                    Button = TMouseButton.mbLeft;
                                    MouseCapture = true;
                                }
                                
                                FDataLink.UpdateData();
                                base.MouseDown(Button, Shift, X, Y);
                                InvalidateEditor();
                                return;
                            }
                            
                        }
                        
                        if (Button == TMouseButton.mbLeft && Cell.Y >= FTitleOffset && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                        {
                            // FTrackCell is always recorded for a left data-cell press. MouseUp
                            // compares it with the release cell to decide on CellClick.
                            FTrackCell = Cell;
                            if ((Cell.X >= FIndicatorOffset) && Columns[RawToDataColumn(Cell.X)].CanCellTrack())
                            {
                                MouseCapture = true;
                                FCellTracking = true;
                                TrackCell(X, Y);
                            }
                            
                        }
                        
                        if ((FDataLink.Active))
                        {
                            // BeginUpdate/EndUpdate wrap the record and column change. The finally
                            // block also runs on the early return after ShowEditor.
                            BeginUpdate();
                            try 
                            {
                                FDataLink.UpdateData();
                                HideEditor();
                                OldCol = Col;
                                OldRow = Row;
                                // The record moves by the row difference. Example: Row 3 and a
                                // click on row 6 give MoveBy(3). Title rows and the current row
                                // cause no move.
                                if ((Cell.Y >= FTitleOffset && Cell.Y - Row != 0))
                                    FDataLink.MoveBy(Cell.Y - Row);
                                // In row-scroll mode columns are not selected by clicking.
                                // Otherwise only columns past the indicator and fixed columns can
                                // become current.
                                if (!(RowScroll()))
                                    if ((Cell.X >= FIndicatorOffset + FFixedCols))
                                        MoveCol(Cell.X, 0);
                                if (Button == TMouseButton.mbLeft && ((Options & TXDBGridOptions.dgMultiSelect) != 0) && (FDataLink.Active))
                                {
                                    TXBookmarkList LBookmarks = FBookmarks;
                                    FSelecting = false;
                                    // The modifier tests are ordered from most to fewest keys, so
                                    // Shift+Alt and Ctrl+Alt are matched before Alt alone. With
                                    // none of the listed combinations, the selection is reset to
                                    // the current row unless dgAutoUnselectOff is set. A plain
                                    // Ctrl press toggles the current row and moves the anchor
                                    // there.
                                    if ((Options & TXDBGridOptions.dgExtendedSelect) != 0 && (Shift & (TShiftState.ssShift | TShiftState.ssAlt)) == (TShiftState.ssShift | TShiftState.ssAlt))
                                        SelectAll();
                                    else if ((Options & TXDBGridOptions.dgExtendedSelect) != 0 && (Shift & (TShiftState.ssAlt | TShiftState.ssCtrl)) == (TShiftState.ssAlt | TShiftState.ssCtrl))
                                        InvertAll();
                                    else if (((Options & TXDBGridOptions.dgConfirmSelectionButtons) != 0 || (Options & TXDBGridOptions.dgShowMultiSelectMenu) != 0) && (Shift & TShiftState.ssAlt) != 0)
                                        UnselectAll();
                                    else if ((Options & TXDBGridOptions.dgExtendedSelect) != 0 && (Shift & (TShiftState.ssShift | TShiftState.ssCtrl)) == (TShiftState.ssShift | TShiftState.ssCtrl))
                                        InvertRows();
                                    else if ((Options & TXDBGridOptions.dgExtendedSelect) != 0 && (Shift & TShiftState.ssShift) != 0)
                                        SelectRows();
                                    else if ((Shift & TShiftState.ssCtrl) != 0)
                                    {
                                        LBookmarks.CurrentRowSelected = !(LBookmarks.CurrentRowSelected);
                                        SelectionAnchor = FBookmarks.CurrentRow();
                                    }
                                    else if ((Options & TXDBGridOptions.dgAutoUnselectOff) == 0)
                                    {
                                        LBookmarks.Clear();
                                        LBookmarks.CurrentRowSelected = true;
                                        SelectionAnchor = FBookmarks.CurrentRow();
                                    }
                                    
                                    // With selection buttons or the selection menu, any modifier
                                    // press sets OldCol to -1. The click then never counts as a
                                    // repeat on the same cell, so the editor is not opened.
                                    if (((Options & TXDBGridOptions.dgConfirmSelectionButtons) != 0 || (Options & TXDBGridOptions.dgShowMultiSelectMenu) != 0) && ((Shift & TShiftState.ssShift) != 0 || ((Shift & TShiftState.ssCtrl) != 0) || ((Shift & TShiftState.ssAlt) != 0)))
                                        OldCol = - 1;
                                }
                                
                                // FSelectedCell is true only for a left click on the cell that was
                                // already current before the move.
                                FSelectedCell = Button == TMouseButton.mbLeft && Cell.X == OldCol && Cell.Y == OldRow;
                                
                                Column = Columns[SelectedIndex];
                                // The editor opens on a second left click on the same editable
                                // non-checkbox cell, or on any left click when dgAlwaysShowEditor
                                // is set. If it can be shown, the method returns, skipping row
                                // dragging and OnMouseDown.
                                if (Button == TMouseButton.mbLeft && (Cell.X == OldCol && Cell.Y == OldRow && !(Column.CheckBox) && (Column.ShowEdit) || ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0)))
                                {
                                    ShowEditor();
                                    if (CanEditShow())
                                        return;
                                }
                                else
                                {
                                    InvalidateEditor();
                                }
                                
                            }
                            finally
                            {
                                EndUpdate();
                            }
                            
                        }
                        
                        // Row dragging starts on a left press over a data cell at runtime. The
                        // cursor shows multi-drag when more than one row is bookmarked.
                        if (FDragRows && DragKind == TDragKind.dkDrag && Button == TMouseButton.mbLeft && Cell.Y >= FTitleOffset && Cell.X >= FIndicatorOffset + FFixedCols && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                        {
                            if (FBookmarks.Count <= 1)
                            {
                                DragCursor = TCursor.crDrag;
                            }
                            else
                            {
                                DragCursor = TCursor.crMultiDrag;
                            }
                            
                            BeginDrag(false, -1);
                        }
                        else if (OnMouseDown != null)
                            OnMouseDown.Invoke(this, Button, Shift, X, Y);
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Updates button and cell tracking while captured. Hot-button and hot-cell highlighting is
        /// refreshed only while the left button is up, so a held press keeps its pressed look.
        /// </summary>
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            FLastShiftState = Shift;
            if (FTracking)
                TrackButton(X, Y);
            if ((Shift & TShiftState.ssLeft) == 0)
                UpdateHotButtons(X, Y);
            if (FCellTracking)
                TrackCell(X, Y);
            if ((Shift & TShiftState.ssLeft) == 0)
                UpdateHotCells(X, Y);
            base.MouseMove(Shift, X, Y);
        }
        
        /// <summary>
        /// Ends tracking and turns the release into a filler, header, expand, title, indicator or
        /// cell click, depending on where the press and the release happened.
        /// </summary>
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            FLastShiftState = Shift;
            bool LExpand;
            bool LTracked;
            bool LCellTracking;
            TGridCoord LPressCell;
            TGridCoord ACell;
            TXColumn Column;
            TXColumn LColumn = null;
            // The tracking flags are copied before StopTracking and StopCellTracking run, so the
            // decisions below use the state from the press.
            LExpand = FExpandButton;
            LTracked = FTracking;
            StopTracking();
            LCellTracking = FCellTracking;
            StopCellTracking();
            LPressCell = FTrackCell;
            if (Button == TMouseButton.mbLeft)
            {
                // Passing -1, -1 clears every hot button and hot cell after a left release.
                UpdateHotButtons(- 1, - 1);
                UpdateHotCells(- 1, - 1);
            }
            
            // The capture taken for right-button column moving is released on the matching
            // right-button release.
            if (FGridState == TGridState.gsColMoving && (Options & TXDBGridOptions.dgRightMoving) != 0 && Button == TMouseButton.mbRight)
            {
                MouseCapture = false;
            }
            
            // The grid state is saved before the base call, which may end the sizing state. A
            // release that ends row or column sizing fires no click.
            TGridState LGridState = FGridState;
            base.MouseUp(Button, Shift, X, Y);

            if ((LGridState == TGridState.gsRowSizing) || (LGridState == TGridState.gsColSizing))
                return;
            
            // A release inside the visible in-place editor belongs to the editor and fires nothing
            // here.
            if ((InplaceEditor != null) && InplaceEditor.Visible() && Borland.Vcl.Units.Types.PtInRect(InplaceEditor.BoundsRect, Borland.Vcl.Units.Types.Point(X, Y)))
                return;
            ACell = MouseCoord(X, Y);
            if (ACell.X < FIndicatorOffset)
                Column = null;
            else
                Column = Columns[RawToDataColumn(ACell.X)];
            if (Button == TMouseButton.mbLeft && ACell.X >= 0 && ACell.Y >= 0)
            {
                if (ACell.Y < FTitleOffset)
                {
                    if ((Options & TXDBGridOptions.dgTitleButtons) != 0)
                    {
                        // With title buttons, a click counts only when released in the press
                        // column (FTracked) at non-negative coordinates.
                        if (ACell.X == FTracked && Y >= 0 && X >= 0)
                        {
                            if (FTrackCol == null)
                            {
                                if ((LTracked))
                                    FillerClick();
                            }
                            else if (HeaderRow(Y, FTrackCol) >= 0)
                            {
                                // Header-row clicks fire only when no button tracking started,
                                // because MouseDown does not track header rows.
                                if (!(LTracked))
                                    HeaderClick(FTrackCol, HeaderRow(Y, FTrackCol));
                            }
                            else if ((LTracked))
                            {
                                // An expand press fires ExpandClick only if the release is still
                                // inside an expand button. Otherwise the tracked title toggles its
                                // marker (add mode unless Ctrl) and raises TitleClick.
                                if ((LExpand))
                                {
                                    if ((PtInExpandButton(X, Y, ref LColumn)))
                                        ExpandClick(FTrackCol);
                                }
                                else
                                {
                                    if ((Options & TXDBGridOptions.dgMarkerAutoToggle) != 0 && FTrackCol.Title.AutoToggle)
                                        FTrackCol.Title.ToggleMarker(!(((Shift & TShiftState.ssCtrl) != 0)));
                                    TitleClick(FTrackCol);
                                }
                                
                            }
                            
                        }
                        
                    }
                    else if (Y >= 0 && X >= 0)
                    {
                        // Without title buttons, title releases are dispatched directly by
                        // position, with no press tracking.
                        if (Column == null)
                        {
                            FillerClick();
                        }
                        else if (HeaderRow(Y, Column) >= 0)
                        {
                            HeaderClick(Column, HeaderRow(Y, Column));
                        }
                        else if ((PtInExpandButton(X, Y, ref LColumn)))
                        {
                            ExpandClick(Column);
                        }
                        else
                        {
                            if ((Options & TXDBGridOptions.dgMarkerAutoToggle) != 0 && Column.Title.AutoToggle)
                                Column.Title.ToggleMarker(!(((Shift & TShiftState.ssCtrl) != 0)));
                            TitleClick(Column);
                        }
                        
                    }
                    
                }
                else if (!((Options & TXDBGridOptions.dgTitleButtons) != 0 & LTracked))
                {
                    if (LCellTracking)
                    {
                        // A cell click after cell tracking fires only when the release is in the
                        // pressed cell.
                        if (ACell.X == LPressCell.X && ACell.Y == LPressCell.Y)
                        {
                            CellClick(Columns[RawToDataColumn(ACell.X)]);
                        }
                        
                    }
                    else if (Column == null)
                    {
                        IndicatorClick();
                    }
                    else if (!(Column.CanCellTrack()))
                    {
                        // Columns without cell tracking report the clicked column in row-scroll
                        // mode or in fixed columns. Otherwise they report the selected column,
                        // which MouseDown already moved to. Trackable columns released without
                        // tracking get no click.
                        if ((RowScroll()) || ACell.X < FIndicatorOffset + FixedCols)
                        {
                            CellClick(Column);
                        }
                        else
                        {
                            CellClick(Columns[SelectedIndex]);
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Drops references to a component being removed. The else-if chain stops at the first
        /// grid-level property that matches. Otherwise the per-column references of the same kind
        /// are cleared.
        /// </summary>
        protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove)
            {
                if (Object.Equals(AComponent, FillerPopupMenu))
                {
                    FillerPopupMenu = null;
                }
                else if (Object.Equals(AComponent, IndicatorPopupMenu))
                {
                    IndicatorPopupMenu = null;
                }
                else if (Object.Equals(AComponent, IndicatorImages))
                {
                    IndicatorImages = null;
                }
                else if (Object.Equals(AComponent, TitleMarkers))
                {
                    TitleMarkers = null;
                }
                else if (Object.Equals(AComponent, TitleImages))
                {
                    TitleImages = null;
                }
                else if (Object.Equals(AComponent, MasterGrid))
                {
                    MasterGrid = null;
                }
                else
                {
                    int i;
                    TXColumn LColumn;
                    // A removed dataset is cleared from every column that uses it as
                    // LookupDataSet.
                    if (AComponent is TDataSet)
                    {
                        for (i = 0; i < Columns.Count; i++)
                        {
                            if (Object.Equals(Columns[i].LookupDataSet, AComponent))
                            {
                                Columns[i].LookupDataSet = null;
                            }
                            
                        }
                        
                    }
                    else if (AComponent is TImageList)
                    {
                        for (i = 0; i < Columns.Count; i++)
                        {
                            if (Object.Equals(Columns[i].Images, AComponent))
                            {
                                Columns[i].Images = null;
                            }
                            
                        }
                        
                    }
                    else if (AComponent is TPopupMenu)
                    {
                        // A removed popup menu is checked against all four menu slots of each
                        // column, since one menu may fill several of them.
                        for (i = 0; i < Columns.Count; i++)
                        {
                            LColumn = Columns[i];
                            if (Object.Equals(LColumn.Title.DropDownMenu, AComponent))
                            {
                                LColumn.Title.DropDownMenu = null;
                            }
                            if (Object.Equals(LColumn.Title.PopupMenu, AComponent))
                            {
                                LColumn.Title.PopupMenu = null;
                            }
                            if (Object.Equals(LColumn.DropDownMenu, AComponent))
                            {
                                LColumn.DropDownMenu = null;
                            }
                            if (Object.Equals(LColumn.PopupMenu, AComponent))
                            {
                                LColumn.PopupMenu = null;
                            }
                            
                        }
                        
                    }
                    else if (FDataLink != null)
                    {
                        if (Object.Equals(AComponent, DataSource))
                        {
                            DataSource = null;
                        }
                        else if (AComponent is TField)
                        {
                            bool AChange;
                            AChange = false;
                            // Field removal is wrapped in BeginLayout. The finally block closes it
                            // with EndLayout only when a column changed and the dataset exists, is
                            // not being destroyed and has controls enabled. In every other case it
                            // uses DeferLayout, so the layout is rebuilt later.
                            BeginLayout();
                            try 
                            {
                                for (i = 0; i < Columns.Count; i++)
                                {
                                    LColumn = Columns[i];
                                    if (Object.Equals(LColumn.Field, AComponent))
                                    {
                                        LColumn.Field = null;
                                        AChange = true;
                                    }
                                    
                                }
                                
                            }
                            finally
                            {
                                if (AChange && FDataLink.DataSet != null && (((TComponentHelper.get_ComponentState(FDataLink.DataSet) & TComponentState.csDestroying) == 0)) && !(FDataLink.DataSet.ControlsDisabled()))
                                {
                                    EndLayout();
                                }
                                else
                                {
                                    DeferLayout();
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Raises the order-changed event if a handler is assigned.
        /// </summary>
        protected internal virtual void OrderChanged()
        {
            if (FOnOrderChanged != null)
                FOnOrderChanged(this);
        }
        
        /// <summary>
        /// Raises the cell-paint event. Color and Image are passed by reference so the handler can
        /// replace the colour and image used for the cell.
        /// </summary>
        protected internal virtual void PaintColumnCell(TRect Rect, int DataCol, TXColumn Column, bool Highlight, TSelections Selections, ref TColor Color, TFont Font, ref System.MarshalByRefObject Image)
        {
            if (get_OnPaintColumnCell() != null)
                get_OnPaintColumnCell().Invoke(this, Rect, DataCol, Column, Highlight, Selections, ref Color, Font, ref Image);
        }
        
        /// <summary>
        /// Hides the base method and refreshes the horizontal flat scroll bar after the window is
        /// recreated, because the new handle starts without it.
        /// </summary>
        protected internal new void RecreateWnd()
        {
            base.RecreateWnd();
            UpdateHorzFlatSB();
        }
        
        /// <summary>
        /// Recomputes LinesCount from the first data row whose height differs from
        /// DefaultRowHeight, keeps the horizontal position in row-scroll mode, and raises
        /// OnRowResize when the default height has moved enough.
        /// </summary>
        protected internal override void RowHeightsChanged()
        {
            base.RowHeightsChanged();
            int i;
            // LeftCol is saved before the layout rebuild, so row-scroll mode can restore the
            // horizontal position afterwards.
            int ASave = LeftCol;
            if (AcquireLayoutLock())
            {
                try 
                {
                    for (i = FTitleOffset; i <= RowCount - 1; i++)
                    {
                        if (get_RowHeights(i) != DefaultRowHeight)
                        {
                            // Converts a pixel height into text lines. Example: height 40,
                            // RowLineWidth 1, FLineHeight 16 gives (40 - 3 - 1 - 8) / 16 + 1 = 28
                            // / 16 + 1 = 2. Math.Max turns small heights into 0, giving 1 line.
                            LinesCount = Math.Max(0, get_RowHeights(i) - 3 - RowLineWidth - FLineHeight / 2) / FLineHeight + 1;
                            // Only the first non-default row is used. The loop stops there.
                            break;
                        }
                        
                    }
                    
                }
                finally
                {
                    EndLayout();
                }
                
            }
            
            if (RowScroll())
                LeftCol = ASave;
            InvalidateEditor();
            // OnRowResize fires only after a calculated row height exists and the default height
            // has changed by more than GridLineWidth. FLastRowHeight is then updated and
            // FRowCalculated cleared, so the event fires once per change.
            if ((Math.Abs(DefaultRowHeight - FLastRowHeight) > GridLineWidth) && FRowCalculated)
            {
                FLastRowHeight = DefaultRowHeight;
                FRowCalculated = false;
                if (FOnRowResize != null)
                    FOnRowResize(this);
            }
            
        }
    }
}
