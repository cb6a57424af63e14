/*
 * Protected members of a data-aware grid deal with locking, column sizing and moving, edit
 * permission, title geometry, creation hooks, streaming and mouse-wheel navigation. Two counters,
 * FUpdateLock and FLayoutLock, are shared by AcquireLayoutLock, BeginLayout, BeginUpdate and
 * CancelLayout, and each Begin call must be matched by an end or cancel call. The edit checks do
 * more than test permission: when they pass, they switch the bound dataset into edit mode through
 * FDataLink. ColumnMoved uses the FManagement flag to ignore the callbacks caused by its own undo
 * and by its copy of the move to ManageGrid.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Classes = Borland.Vcl.Units.Classes;
using static Borland.Vcl.Units.Windows;
using static XDBGrids.Units.XDBGrids;

namespace XDBGrids
{
    // TXCustomDBGrid

    public partial class TXCustomDBGrid: TCustomGrid
    {
        /// <summary>
        /// Succeeds only when neither FUpdateLock nor FLayoutLock is held, so a nested attempt
        /// during a layout or update returns false instead of nesting; on success it has already
        /// called BeginLayout, and the caller must release it, as ColWidthsChanged does in a
        /// finally block.
        /// </summary>
        protected internal Boolean AcquireLayoutLock()
        {
            Int32 CanAcquire;
            if (((FUpdateLock != 0) || (FLayoutLock != 0)))
            {
                CanAcquire = 0;
            }
            else
            {
                CanAcquire = 1;
            }
            Boolean Result = CanAcquire != 0;
            if (Result)
            {
                BeginLayout();
            }
            return Result;
        }
        /// <summary>
        /// Also takes an update lock, and only the outermost layout opens Columns.BeginUpdate; for
        /// example, two nested calls move FLayoutLock 0→1→2 and FUpdateLock up by 2, but call
        /// Columns.BeginUpdate once.
        /// </summary>
        protected internal void BeginLayout()
        {
            BeginUpdate();
            // The test comes before the increment, so only the call that moves the counter from 0
            // to 1 opens the column update.
            if (FLayoutLock == 0)
            {
                Columns.BeginUpdate();
            }
            FLayoutLock++;
        }
        protected internal void BeginUpdate()
        {
            FUpdateLock++;
        }
        /// <summary>
        /// Runs the base hit test, then narrows a gsColSizing result to columns this grid lets the
        /// user resize; FSizingCol is cleared on every call and set only when every check passes.
        /// </summary>
        protected internal override void CalcSizingState(Int32 X, Int32 Y,
          ref TGridState State, ref Int32 Index, ref Int32 SizingPos,
          ref Int32 SizingOfs, ref TGridDrawInfo FixedInfo)
        {
            base.CalcSizingState(X, Y, ref State, ref Index, ref SizingPos,
              ref SizingOfs, ref FixedInfo);
            FSizingCol = null;
            if (State != TGridState.gsColSizing)
            {
                return;
            }
            // When ResizeOptions lacks roColumnResize, the sizing state is turned back into
            // gsNormal, so no drag starts.
            if ((ResizeOptions & TXResizeOptions.roColumnResize) == 0)
            {
                State = TGridState.gsNormal;
                return;
            }
            // When dgColLines is off, the probe point moves one pixel left of SizingPos, so
            // SizingPos 100 is looked up at 99.
            TGridCoord Coord = MouseCoord(
              SizingPos - ((Options & TXDBGridOptions.dgColLines) != 0 ? 0 : 1), Y);
            // Coord.X is turned into a data column index; a result outside 0..Count-1 returns with
            // the state still gsColSizing but FSizingCol left null.
            Coord.X = RawToDataColumn(Coord.X);
            if (((Coord.X < 0) || (Coord.X >= Columns.Count)))
            {
                return;
            }
            // Resizing is refused when the column's Depth exceeds the row under the cursor, or
            // when HeaderRow gives a non-negative value for that point.
            if (((Columns[Coord.X].Depth() > Coord.Y) ||
              (HeaderRow(Y, Columns[Coord.X]) >= 0)))
            {
                State = TGridState.gsNormal;
                return;
            }
            FSizingCol = Columns[Coord.X];
        }
        /// <summary>
        /// Asks what sizing state point X,Y would produce without starting a drag, using fresh draw
        /// info and zeroed outputs; the index and position outputs are discarded, but FSizingCol is
        /// still updated as a side effect.
        /// </summary>
        protected internal TGridState CheckSizingState(Int32 X,
          Int32 Y)
        {
            TGridState Result;
            TGridDrawInfo FixedInfo = default(TGridDrawInfo);
            base.CalcDrawInfo(ref FixedInfo);
            TGridState State = default(TGridState);
            Int32 Index = default(Int32);
            Int32 SizingPos = default(Int32);
            Int32 SizingOfs = default(Int32);
            CalcSizingState(X, Y, ref State, ref Index, ref SizingPos,
              ref SizingOfs, ref FixedInfo);
            Result = State;
            return Result;
        }
        /// <summary>
        /// Does nothing when no layout lock is held, so an extra call cannot drive the counter
        /// below zero; otherwise it undoes BeginLayout in reverse order, closing the column update
        /// only when the outermost layout is released.
        /// </summary>
        protected internal void CancelLayout()
        {
            if (FLayoutLock > 0u)
            {
                if (FLayoutLock == 1)
                {
                    Columns.EndUpdate();
                }
                FLayoutLock--;
                EndUpdate();
            }
        }
        /// <summary>
        /// Returns false at the first failing check, in this order: null column, read-only grid,
        /// inactive link, read-only link, read-only column, missing field, unmodifiable field. When
        /// all checks pass it is not a pure query: it puts the dataset into edit mode and marks the
        /// link modified.
        /// </summary>
        protected internal virtual Boolean CanColumnModify(TXColumn Column)
        {
            Boolean Result = false;
            if (Column == null)
            {
                return Result;
            }
            if (ReadOnly)
            {
                return Result;
            }
            if (!FDataLink.Active)
            {
                return Result;
            }
            if (FDataLink.ReadOnly)
            {
                return Result;
            }
            if (Column.ReadOnly)
            {
                return Result;
            }
            if (Column.Field == null)
            {
                return Result;
            }
            if (!Column.Field.CanModify)
            {
                return Result;
            }
            // These binary, memo, object and nested-data types cannot be edited as text unless the
            // field has an OnSetText handler.
            switch (Column.Field.DataType)
            {
                case TFieldType.ftBytes:
                case TFieldType.ftVarBytes:
                case TFieldType.ftBlob:
                case TFieldType.ftMemo:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftCursor:
                case TFieldType.ftADT:
                case TFieldType.ftArray:
                case TFieldType.ftReference:
                case TFieldType.ftDataSet:
                    if (Column.Field.OnSetText == null)
                    {
                        return Result;
                    }
                    break;
            }
            // Edit may fail to enter edit mode, so the result is read back from Editing rather
            // than assumed; Modified is called only when editing really started.
            FDataLink.Edit();
            Result = FDataLink.Editing;
            if (Result)
            {
                FDataLink.Modified();
            }
            return Result;
        }
        /// <summary>
        /// Columns[SelectedIndex] is read before the Active check, so SelectedIndex must be a valid
        /// column index even when the link is inactive; a key is accepted only when the link is
        /// active, the column has a field and that field's IsValidChar allows it.
        /// </summary>
        protected internal override Boolean CanEditAcceptKey(Char Key)
        {
            Boolean Result;
            TXColumn Col = Columns[SelectedIndex];
            Int32 Accepts;
            if (!FDataLink.Active)
            {
                Accepts = 0;
            }
            else
            {
                if (Col.Field == null)
                {
                    Accepts = 0;
                }
                else
                {
                    Accepts = Col.Field.IsValidChar(Key) ? 1 : 0;
                }
            }
            Result = Accepts != 0;
            return Result;
        }
        /// <summary>
        /// Same rules and edit-mode side effect as CanColumnModify, applied to the selected column,
        /// which is fetched only after the grid-level and link-level checks pass; the two type
        /// lists must be kept in step.
        /// </summary>
        protected internal override Boolean CanEditModify()
        {
            Boolean Result = false;
            if (ReadOnly)
            {
                return Result;
            }
            if (!FDataLink.Active)
            {
                return Result;
            }
            if (FDataLink.ReadOnly)
            {
                return Result;
            }
            TXColumn Column = Columns[SelectedIndex];
            if (Column.ReadOnly)
            {
                return Result;
            }
            if (Column.Field == null)
            {
                return Result;
            }
            if (!Column.Field.CanModify)
            {
                return Result;
            }
            switch (Column.Field.DataType)
            {
                case TFieldType.ftBytes:
                case TFieldType.ftVarBytes:
                case TFieldType.ftBlob:
                case TFieldType.ftMemo:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftCursor:
                case TFieldType.ftADT:
                case TFieldType.ftArray:
                case TFieldType.ftReference:
                case TFieldType.ftDataSet:
                    if (Column.Field.OnSetText == null)
                    {
                        return Result;
                    }
                    break;
            }
            FDataLink.Edit();
            Result = FDataLink.Editing;
            if (Result)
            {
                FDataLink.Modified();
            }
            return Result;
        }
        /// <summary>
        /// The editor is hidden while a layout lock is held, then the base rule applies, and then
        /// the selected column's own CanEditShow decides.
        /// </summary>
        protected internal override Boolean CanEditShow()
        {
            Int32 CanShow;
            if (LayoutLock != 0)
            {
                CanShow = 0;
            }
            else
            {
                if (!base.CanEditShow())
                {
                    CanShow = 0;
                }
                else
                {
                    CanShow = Columns[SelectedIndex].CanEditShow() ? 1 : 0;
                }
            }
            Boolean Result = CanShow != 0;
            return Result;
        }
        /// <summary>
        /// A checkbox toggles only when the column has no field or dgEditing is on, ShowEdit is
        /// set, and the toggle mode is ctOnCellClick, or ctSelectClick with FSelectedCell already
        /// true. OnCellClick fires in every case, after any toggle.
        /// </summary>
        protected internal virtual void CellClick(TXColumn Column)
        {
            if (Column.CheckBox)
            {
                if ((Column.Field == null) ||
                  ((Options & TXDBGridOptions.dgEditing) != 0))
                {
                    if (Column.ShowEdit)
                    {
                        if ((Column.CheckBoxToggle == TCheckBoxToggle.ctOnCellClick) ||
                          ((Column.CheckBoxToggle == TCheckBoxToggle.ctSelectClick) &&
                          FSelectedCell))
                        {
                            Column.ToggleCheckBoxValue();
                        }
                    }
                }
            }
            if (FOnCellClick != null)
            {
                FOnCellClick(Column);
            }
        }
        protected internal virtual void ColExpand(TXColumn Column)
        {
            if (FOnColExpand != null)
            {
                FOnColExpand(Column);
            }
        }
        /// <summary>
        /// FManagement marks moves this grid makes itself, when undoing a vetoed move or copying a
        /// move to ManageGrid, so the ColumnMoved calls those moves cause return at once instead of
        /// recursing.
        /// </summary>
        protected internal override void ColumnMoved(Int32 FromIndex,
          Int32 ToIndex)
        {
            if (FManagement)
            {
                return;
            }
            Boolean Allow = true;
            ColumnMoving(FromIndex, ToIndex, ref Allow);
            // On veto the base grid moves the column back from ToIndex to FromIndex; the return
            // sits inside try so the finally block still clears FManagement.
            if (!Allow)
            {
                FManagement = true;
                try
                {
                    base.MoveColumn(ToIndex, FromIndex);
                    return;
                }
                finally
                {
                    FManagement = false;
                }
            }
            // From here the indices are data column indices, and these are also what OnColumnMoved
            // receives.
            FromIndex = RawToDataColumn(FromIndex);
            ToIndex = RawToDataColumn(ToIndex);
            // LeftCol is saved first. When RowScroll() is false, FScrollLock is raised around the
            // reindex; when it is true, LeftCol is restored afterwards instead.
            Int32 Temp = LeftCol;
            if (!RowScroll())
            {
                FScrollLock++;
            }
            try
            {
                Columns[FromIndex].Index = ToIndex;
            }
            finally
            {
                if (!RowScroll())
                {
                    FScrollLock--;
                }
            }
            if (RowScroll())
            {
                LeftCol = Temp;
            }
            if (FOnColumnMoved != null)
            {
                FOnColumnMoved(this, FromIndex, ToIndex);
            }
            FManagement = true;
            try
            {
                if (ManageGrid != null)
                {
                    // The move is copied only when both data indices exist in ManageGrid, and they
                    // are converted with ManageGrid's own DataToRawColumn; for example, moving 2
                    // to 5 against a 4-column ManageGrid gives Max 5 ≥ 4, so it is skipped.
                    if (Max(FromIndex, ToIndex) < ManageGrid.Columns.Count)
                    {
                        ManageGrid.ColumnMoved(
                          ManageGrid.DataToRawColumn(FromIndex),
                          ManageGrid.DataToRawColumn(ToIndex));
                    }
                }
            }
            finally
            {
                FManagement = false;
            }
        }
        /// <summary>
        /// Copies each raw grid width from FIndicatorOffset up to ColCount-1 into the matching
        /// TXColumn.Width. This happens only when the link is active or the columns are customized,
        /// and only when the layout lock can be taken, so a nested ColWidthsChanged during the loop
        /// skips the copy.
        /// </summary>
        protected internal override void ColWidthsChanged()
        {
            base.ColWidthsChanged();
            if ((FDataLink.Active || (Columns.State == TDBGridColumnsState.csCustomized)) && AcquireLayoutLock())
            {
                try
                {
                    for (Int32 I = FIndicatorOffset; I < ColCount; I++)
                    {
                        Columns[RawToDataColumn(I)].Width = get_ColWidths(I);
                    }
                }
                finally
                {
                    EndLayout();
                }
            }
            // OnColumnResize fires only during an interactive column drag, even when the width
            // copy above was skipped.
            if (FGridState == TGridState.gsColSizing && FOnColumnResize != null)
            {
                FOnColumnResize(this);
            }
        }
        /// <summary>
        /// Finds the ancestor of Col at header row ARow, returned through MasterCol, and builds its
        /// title rectangle; with no ancestor the result is an empty rect.
        /// </summary>
        protected internal TRect CalcTitleRect(TXColumn Col, Int32 ARow,
          ref TXColumn MasterCol)
        {
            MasterCol = ColumnAtDepth(Col, ARow);
            Int32 RawColumn;
            Int32 Index;
            Boolean IsRightToLeftOrientation;
            TRect Result = default(TRect);
            TGridDrawInfo Info = default(TGridDrawInfo);
            if (MasterCol == null)
            {
                return Result;
            }
            RawColumn = DataToRawColumn(MasterCol.Index);
            // When the master column is visible or fixed, the rect starts at the master's own cell
            // at its depth. When it has scrolled off to the left, the rect starts at LeftCol in
            // row ARow or Col.Depth(), whichever is smaller.
            if ((RawColumn >= LeftCol) ||
              (RawColumn < (FIndicatorOffset + FFixedCols)))
            {
                Index = MasterCol.Depth();
            }
            else
            {
                RawColumn = LeftCol;
                if (Col.Depth() > ARow)
                {
                    Index = ARow;
                }
                else
                {
                    Index = Col.Depth();
                }
            }
            Result = base.CellRect(RawColumn, Index);
            // The flag is true only when RTL alignment is in use and the canvas orientation equals
            // coLeftToRight; it chooses whether the loop below moves Right or Left.
            if (!this.UseRightToLeftAlignment())
            {
                IsRightToLeftOrientation = false;
            }
            else
            {
                IsRightToLeftOrientation = Canvas.CanvasOrientation ==
                  TCanvasOrientation.coLeftToRight;
            }
            // Widens the rect across the run of columns starting at Col that share the same master
            // at ARow, stopping at the first column that does not.
            for (Int32 I = Col.Index; I < Columns.Count; I++)
            {
                if (!Object.Equals(ColumnAtDepth(Columns[I], ARow),
                  MasterCol))
                {
                    break;
                }
                if (!IsRightToLeftOrientation)
                {
                    TRect R = base.CellRect(DataToRawColumn(I),
                      ARow);
                    Result.Right = Max(Result.Right, R.Right);
                }
                else
                {
                    Int32 Left = base.CellRect(DataToRawColumn(I),
                      ARow).Left;
                    Result.Left = Left;
                }
            }
            Index = Col.Depth();
            // For a collapsed master where Col's depth is at most ARow and below FixedRows-1, the
            // bottom is stretched to the fixed boundary; for example, FixedRows 3 with depth 0 and
            // ARow 0 gives 0 < 2, so the title fills the rest of the fixed rows.
            if (!MasterCol.Expanded &&
              (Index <= ARow) && (Index < base.FixedRows - 1))
            {
                base.CalcFixedInfo(ref Info);
                Result.Bottom = (Info.Vert.FixedBoundary -
                  Info.Vert.EffectiveLineWidth);
            }
            return Result;
        }
        /// <summary>
        /// UpdateIme runs before OnColEnter, so the handler sees the IME settings of the column
        /// being entered.
        /// </summary>
        protected internal virtual void ColEnter()
        {
            UpdateIme();
            if (FOnColEnter != null)
            {
                FOnColEnter(this);
            }
        }
        protected internal virtual void ColExit()
        {
            if (FOnColExit != null)
            {
                FOnColExit(this);
            }
        }
        /// <summary>
        /// Virtual factory hooks: each returns a new object bound to this grid, so a descendant can
        /// substitute its own columns, editor, data link, style, scroll or settings class.
        /// </summary>
        protected internal virtual TXDBGridColumns CreateColumns()
        {
            TXDBGridColumns Result =
              new TXDBGridColumns(this, TXColumn.MetaTXColumn.Instance);
            return Result;
        }
        protected internal override TInplaceEdit CreateEditor()
        {
            TInplaceEdit Result = new TXDBGridInplaceEdit(this);
            return Result;
        }
        protected internal virtual TXGridDataLink CreateDataLink()
        {
            TXGridDataLink Result = new TXGridDataLink(this);
            return Result;
        }
        protected internal virtual TXGridStyle CreateGridStyle()
        {
            TXGridStyle Result = new TXGridStyle(this);
            return Result;
        }
        protected internal virtual TXScrollProp CreateScrollProp()
        {
            TXScrollProp Result = new TXScrollProp(this);
            return Result;
        }
        protected internal virtual TXDBGridSettings CreateSettings()
        {
            TXDBGridSettings Result = new TXDBGridSettings(this);
            return Result;
        }
        /// <summary>
        /// Window creation runs under an update lock, so AcquireLayoutLock returns false while it
        /// runs. The updates after it need the handle; FFlatSBInit is set before UpdateScrollBar
        /// and UpdateHorzFlatSB, and the IME name and mode are captured after the handle exists.
        /// </summary>
        protected internal override void CreateWnd()
        {
            BeginUpdate();
            try
            {
                base.CreateWnd();
            }
            finally
            {
                EndUpdate();
            }
            UpdateFlatSBMode();
            UpdateRowCount();
            UpdateActive();
            FFlatSBInit = true;
            UpdateScrollBar();
            UpdateHorzFlatSB();
            FOriginalImeName = ImeName;
            FOriginalImeMode = ImeMode;
        }
        /// <summary>
        /// Posts cm_DeferLayout only when none is already queued (PeekMessage with flag 0 leaves
        /// the queue as it is), so repeated calls queue at most one message.
        /// </summary>
        protected internal void DeferLayout()
        {
            tagMSG Message;
            if (base.HandleAllocated())
            {
                if (PeekMessage(out Message, Handle, cm_DeferLayout, cm_DeferLayout,
                  0u) == false)
                {
                    PostMessage(Handle, cm_DeferLayout, 0, 0);
                }
            }
            // Always releases one layout level, so callers must hold a layout lock on entry; with
            // none held, CancelLayout does nothing.
            CancelLayout();
        }
        /// <summary>
        /// Customized columns give a sparse map with one entry per column's FieldName in column
        /// order; otherwise every visible field of the dataset is mapped by FullName in field-list
        /// order.
        /// </summary>
        protected internal virtual void DefineFieldMap()
        {
            if (FColumns.State == TDBGridColumnsState.csCustomized)
            {
                DataLink.SparseMap = true;
                for (Int32 I = 0; I < FColumns.Count; I++)
                {
                    FDataLink.AddMapping(FColumns[I].FieldName);
                }
                return;
            }
            FDataLink.SparseMap = false;
            TDataSet DataSet = DataLink.DataSet;
            for (Int32 I = 0; I < DataSet.FieldList.Count; I++)
            {
                TField Field = DataSet.FieldList.get_Fields(I);
                if (Field.Visible)
                {
                    DataLink.AddMapping(Field.FullName);
                }
            }
        }
        /// <summary>
        /// With no ancestor, Columns is written only when customized. With an ancestor, it is
        /// written when the states differ, or when both are customized and the collections differ.
        /// OrderFields is written only when it is non-empty.
        /// </summary>
        protected internal override void DefineProperties(TFiler Filer)
        {
            TDBGridColumnsState ColumnsState = Columns.State;
            Boolean StoreColumns;
            if (Filer.Ancestor == null)
            {
                StoreColumns = (ColumnsState == TDBGridColumnsState.csCustomized);
            }
            else
            {
                if (ColumnsState != (Filer.Ancestor as TXCustomDBGrid).Columns.State)
                {
                    StoreColumns = true;
                }
                else
                {
                    Int32 Differs;
                    if ((ColumnsState != TDBGridColumnsState.csCustomized) ||
                    Classes.CollectionsEqual(Columns,
                      (Filer.Ancestor as TXCustomDBGrid).Columns, this,
                      (Filer.Ancestor as TXCustomDBGrid)))
                    {
                        Differs = 0;
                    }
                    else
                    {
                        Differs = 1;
                    }
                    StoreColumns = Differs != 0;
                }
            }
            Filer.DefineProperty("Columns", ReadColumns, WriteColumns, StoreColumns);
            Filer.DefineProperty("OrderFields", ReadOrderFields,
              WriteOrderFields, !String.IsNullOrEmpty(OrderFields));
        }
        /// <summary>
        /// FHintPause is reset, then a user OnMouseWheelDown handler can set Result true to stop
        /// the default scrolling. The method always returns true, so the wheel event is treated as
        /// handled.
        /// </summary>
        protected internal override Boolean DoMouseWheelDown(
          TShiftState Shift, TPoint MousePos)
        {
            FHintPause = 0;
            Boolean Result = false;
            if (base.OnMouseWheelDown != null)
            {
                base.OnMouseWheelDown(this, Shift, MousePos, ref Result);
            }
            if (!Result)
            {
                if (FDataLink.Active)
                {
                    TDataSet DataSet = FDataLink.DataSet;
                    // An untouched inserted record that is not at Eof is cancelled instead of
                    // scrolling; an untouched insert at Eof does nothing.
                    if ((DataSet.State == TDataSetState.dsInsert) &&
                    (!DataSet.Modified) && (!FDataLink.FModified))
                    {
                        if (!(FDataLink.Eof))
                        {
                            DataSet.Cancel();
                        }
                    }
                    else
                    {
                        DataSet.CheckBrowseMode();
                        HideEditor();
                        DisablePosition();
                        try
                        {
                            // FRecNumber moves by the count MoveBy reports, not the count
                            // requested; for example, asking for 3 with only 1 record left adds 1.
                            SetupRecNumber(
                              FRecNumber + FDataLink.MoveBy(MouseWheelScrollRows()));
                        }
                        finally
                        {
                            // Positioning is re-enabled, and with dgAlwaysShowEditor the editor is
                            // shown again, even if MoveBy throws.
                            EnablePosition(true);
                            if ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0)
                            {
                                ShowEditor();
                            }
                        }
                    }
                }
            }
            Result = true;
            return Result;
        }
        protected internal override Boolean DoMouseWheelUp(TShiftState Shift,
          TPoint MousePos)
        {
            FHintPause = 0;
            Boolean Result = false;
            if (base.OnMouseWheelUp != null)
            {
                base.OnMouseWheelUp(this, Shift, MousePos, ref Result);
            }
            if (!Result)
            {
                if (FDataLink.Active)
                {
                    TDataSet DataSet = FDataLink.DataSet;
                    // Unlike the wheel-down case, an untouched insert is cancelled only when it is
                    // at Eof; every other state commits or cancels through CheckBrowseMode and
                    // scrolls up by the wheel row count.
                    if ((DataSet.State == TDataSetState.dsInsert) &&
                    (!DataSet.Modified) && (!FDataLink.FModified) &&
                    (FDataLink.Eof))
                    {
                        DataSet.Cancel();
                    }
                    else
                    {
                        DataSet.CheckBrowseMode();
                        HideEditor();
                        DisablePosition();
                        try
                        {
                            SetupRecNumber(
                              FRecNumber + FDataLink.MoveBy((-MouseWheelScrollRows())));
                        }
                        finally
                        {
                            EnablePosition(true);
                            if ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0)
                            {
                                ShowEditor();
                            }
                        }
                    }
                }
            }
            Result = true;
            return Result;
        }
    }
}
