/*
 * Property setters, mouse-tracking helpers, scrollbar updates and window-message handlers for the
 * data grid. Most setters store a value only when it differs, clamp it to a range first, and then
 * call LayoutChanged or InvalidateEditor so the grid repaints. Mouse movement updates the
 * hot-button and hot-cell state through UpdateHotButtons and UpdateHotCells. A press is then
 * followed by TrackButton or TrackCell until StopTracking or StopCellTracking clears it.
 * CMHintShow replaces the grid's Hint for each cell and sets FHintPause, which CMHintShowPause
 * reads next; FMainHint keeps the grid-level hint so it can be restored.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using static Borland.Vcl.Units.Controls;
using static Borland.Vcl.Units.Forms;
using static XDBGrids.Units.XDBGrids;
using Windows = Borland.Vcl.Units.Windows;
using FlatSB = Borland.Vcl.Units.FlatSB;
using SysUtils = Borland.Vcl.Units.SysUtils;
using DBConsts = Borland.Vcl.Units.DBConsts;

namespace XDBGrids {
//----------------------------------------------------------------------------

public partial class TXCustomDBGrid : Borland.Vcl.TCustomGrid {
  internal void SetFixedTheme(TFixedTheme Value) {
    if (Value != FFixedTheme) {
      // True when the theme moves between ftNone and some other theme; it is combined with
      // ThemesEnabled and passed to UpdateBorder as its Changed flag.
      bool SavedThemesFixed = Value == TFixedTheme.ftNone || FFixedTheme == TFixedTheme.ftNone;
      if (Value != TFixedTheme.ftNone && FFixedTheme != TFixedTheme.ftNone) FFixedTheme = Value;
      else {
        // Turning the theme on or off while the visual style is vsDefault assigns vsDefault again
        // after the theme is stored, so the style is applied against the new theme.
        if (GridStyle.VisualStyle == TVisualStyle.vsDefault) {
          FFixedTheme = Value;
          GridStyle.VisualStyle = TVisualStyle.vsDefault;
        }
        else FFixedTheme = Value;
      }
      LayoutChanged();
      UpdateBorder(SavedThemesFixed && ThemesEnabled());
    }
  }

  internal void SetFocusRect(TFocusRect Value) {
    if (Value != FFocusRect) {
      FFocusRect = Value;
      LayoutChanged();
    }
  }

  /// <summary>
  /// Assign copies the settings into the grid's own style object; the field keeps its instance and
  /// never takes the caller's reference.
  /// </summary>
  internal void SetGridStyle(TXGridStyle Value)             { FGridStyle.Assign(Value); }

  internal void SetHeaderColor(Borland.Vcl.TColor Value) {
    if (Value != FHeaderColor) {
      FHeaderColor = Value;
      // From here on the header colour is treated as user-set rather than derived.
      FCustomHeaderColor = true;         
      // Header layout is only rebuilt when both dgEditing and dgHeader are on; otherwise the new
      // colour is just stored.
      if ((Options & (TXDBGridOptions.dgEditing|TXDBGridOptions.dgHeader)) == (TXDBGridOptions.dgEditing|TXDBGridOptions.dgHeader)) LayoutChanged();                               
    }
  }

  internal void SetHeaderFont(Borland.Vcl.TFont Value) {
    FHeaderFont.Assign(Value);
    if ((Options & (TXDBGridOptions.dgEditing|TXDBGridOptions.dgHeader)) == (TXDBGridOptions.dgEditing|TXDBGridOptions.dgHeader)) {
      LayoutChanged();
      InvalidateEditor();
    }
  }
 
  internal void SetHeaderLinesCount(int Value) {
    // Zero or negative counts become a single header line.
    if (Value < 1) Value = 1;
    if (Value != FHeaderLinesCount) {
      FHeaderLinesCount = Value;
      if ((Options & (TXDBGridOptions.dgEditing|TXDBGridOptions.dgHeader)) == (TXDBGridOptions.dgEditing|TXDBGridOptions.dgHeader)) {
        LayoutChanged();
        InvalidateEditor();
      }
    }
  }

  /// <summary>
  /// FMainHint keeps the grid-wide hint, because CMHintShow overwrites base.Hint with per-cell text
  /// and later restores it from this field.
  /// </summary>
  internal void SetHint(string Value) 
    {FMainHint = Value; base.Hint = Value;}

  internal void SetHotButtons(THotButtons Value) {
    if (Value != FHotButtons) {
      FHotButtons = Value;
      LayoutChanged();
    }
  }

  internal void SetIndicatorImages(Borland.Vcl.TImageList Value) {
    if (!object.Equals(Value, FIndicatorImages)) {
      FIndicatorImages = Value;
      // FreeNotification lets the grid learn when the image list is destroyed, so it does not keep
      // a dangling reference.
      if (Value != null) Value.FreeNotification(this);
      if ((Options & TXDBGridOptions.dgIndicator) != 0) LayoutChanged();     
    }
  }


  internal void SetIndicatorPopupMenu(Borland.Vcl.TPopupMenu Value) {
    if (!object.Equals(Value, FIndicatorPopupMenu)) {
      FIndicatorPopupMenu = Value;
      if (Value != null) Value.FreeNotification(this);
    }
  }

  internal void SetIndicatorWidth(int Value) {
    // The indicator column is never narrower than 11 pixels.
    Value = Math.Max(Value, 11);
    if (Value != FIndicatorWidth) {
      FIndicatorWidth = Value;
      // Synchronize runs before the layout change, and runs even when the indicator is hidden.
      Synchronize();
      if ((Options & TXDBGridOptions.dgIndicator) != 0) {
        LayoutChanged();
        InvalidateEditor();
      }
    }
  }

  /// <summary>
  /// LeftCol is never moved into the indicator or fixed columns; with an indicator offset of 1 and
  /// 1 fixed column, a request for 0 becomes 2.
  /// </summary>
  internal void SetLeftCol(int Value) {base.LeftCol = Math.Max(FIndicatorOffset + FFixedCols, Value);}
  
  internal void SetLinesCount(int Value) {
    // Negative values are ignored; 0 becomes 1, and the result is then clamped into
    // LinesCountMin..LinesCountMax, where a maximum of -1 means no upper limit. With Min 2 and Max
    // 5, a value of 7 becomes 5.
    if (Value >= 0) {
      if (Value < 1) Value = 1;
      if (Value < LinesCountMin) Value = LinesCountMin;
      else if (LinesCountMax != -1 && Value > LinesCountMax) Value = LinesCountMax;
      if (Value != FLinesCount) {
        FLinesCount = Value;
        LayoutChanged();
        InvalidateEditor();
      }
    }
  }

  internal void SetLinesCountMax(int Value) {
    // -1 means unlimited and anything below -1 is ignored; a maximum below LinesCountMin is raised
    // to it.
    if (Value >= -1) {
      if (Value != -1 && Value < LinesCountMin) Value = LinesCountMin;
      if (Value != FLinesCountMax) {
        FLinesCountMax = Value;
        // Lowering the maximum below the current count shrinks LinesCount through its property, so
        // that setter's layout refresh runs.
        if (FLinesCountMax != -1 && LinesCount > FLinesCountMax) LinesCount = FLinesCountMax;
      }
    }
  }

  internal void SetLinesCountMin(int Value) {
    if (Value >= 0) {
      if (Value < 1) Value = 1;
      // A minimum above a bounded maximum is cut down to that maximum, and raising it lifts
      // LinesCount if needed.
      if (LinesCountMax != -1 && Value > LinesCountMax) Value = LinesCountMax;
      if (Value != FLinesCountMin) {
        FLinesCountMin = Value;
        if (LinesCount < FLinesCountMin) LinesCount = FLinesCountMin;
      }
    }
  }

  internal void SetListBorder(TListBorder Value) {
    if (Value != FListBorder) {
      FListBorder = Value;
      LayoutChanged();
    }
  }

  internal void SetMarkerStyle(TMarkerStyle Value) {
    if (Value != FMarkerStyle) {
      FMarkerStyle = Value;
      LayoutChanged();
    }
  }

  internal void SetMarkerTransparent(TMarkerTransparent Value) {
    if (Value != FMarkerTransparent) {
      FMarkerTransparent = Value;
      LayoutChanged();
    }
  }

  internal void SetManageGrid(TXCustomDBGrid Value) {
    // A grid cannot manage itself; assigning itself stores null.
    if (object.Equals(Value, this)) Value = null;
    // Linking a managed grid switches default columns to customized, so they stop being
    // regenerated from the dataset.
    if (Value != null && Columns.State == TDBGridColumnsState.csDefault)
      Columns.State = TDBGridColumnsState.csCustomized; 
    FManageGrid = Value;
  }

  internal void SetMasterGrid(TXCustomDBGrid Value) {
    // MasterGrid and ManageGrid form linked chains between grids; this setter first unlinks the
    // grid from its old master and then inserts it into the new one's chain.
    if (!object.Equals(Value, MasterGrid)) {
      if (Value != null) {
        StretchMode = false;
        TXCustomDBGrid P;
        // Walks the master chain from the new master; reaching this grid means the link would form
        // a loop.
        for (P = Value; P != null && !object.Equals(P, this); P = P.MasterGrid);
        if (P != null) {
          // While the component is loading, a loop is ignored silently and the assignment is
          // dropped; otherwise it raises SCircularDataLink.
          if ((TComponentHelper.get_ComponentState(P) & TComponentState.csLoading) != 0) return;
          RaiseGridError(DBConsts.SCircularDataLink);
        }
      }
      if (MasterGrid != null) {
        TXCustomDBGrid P = this;
        // Finds the grid P whose ManageGrid is the last link before a grid with no master; P's
        // ManageGrid link is the one to splice.
        if (P.ManageGrid != null)
          for (; P.ManageGrid.MasterGrid != null; P = P.ManageGrid);    
      
        // The old master takes over P's successor and P points back at this grid, which takes this
        // grid out of the old master's chain.
        MasterGrid.ManageGrid = P.ManageGrid;
        P.ManageGrid = this;
        FMasterGrid = null;
      }

      if (Value != null) {
        TXCustomDBGrid P = this;
        if (P.ManageGrid != null)
          for (; P.ManageGrid.MasterGrid != null; P = P.ManageGrid);
        
        // Splices this grid's chain into the new master's chain after the master, re-pointing the
        // master field of the grid that followed the new master when it has one.
        if (Value.ManageGrid != null) {
          P.ManageGrid = Value.ManageGrid;
          if (Value.ManageGrid.MasterGrid != null) {
            Value.ManageGrid.FMasterGrid = P;
            P.FreeNotification(Value.ManageGrid);
          }
        }
        else P.ManageGrid = Value;
        
        Value.ManageGrid = this;
        FMasterGrid = Value;
        // Free notification lets the grid clear its master reference when the master is destroyed;
        // the master then synchronizes its dependants.
        Value.FreeNotification(this);       
        MasterGrid.Synchronize();
      }
    }
  }

  internal void SetOrderFields(string Value) {
    // Begin/EndOrderUpdate are paired through finally, so an exception during parsing still closes
    // the update.
    BeginOrderUpdate();
    try {
      // Parsing happens only when columns are customized or the dataset is open; otherwise the raw
      // string is kept in FLastOrderFields for later.
      if (Columns.State != TDBGridColumnsState.csDefault ||
        ((DataLink != null) && DataLink.Active && DataLink.DataSet.Active)
      ) {
        // StaticOrder is set while loading without dgDynamicOrder or dgMarkerAutoSwitch. In that
        // mode existing markers stay and the listed columns are only reordered within
        // Columns.Order.
        bool StaticOrder = (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0 &&
          (Options & (TXDBGridOptions.dgDynamicOrder | TXDBGridOptions.dgMarkerAutoSwitch)) == 0;
        if (!StaticOrder) Columns.RemoveMarkers();  
        int ClearCount = 0;
        Value = SysUtils.Trim(Value);
        // Fields are comma separated, each with an optional " ASC" or " DESC" suffix. For "Name
        // DESC, Id", the first pass yields F = "Name" with Desc = true.
        while (Value != "") {
          int i = Value.IndexOf(',') + 1;
          if (i == 0) i = Value.Length + 1;
          string F = SysUtils.Trim(Value.Substring(0, i - 1));
          // With dgMarkerAutoSwitch only the first field is used and the rest of the list is
          // dropped.
          if ((Options & TXDBGridOptions.dgMarkerAutoSwitch) != 0 || i > Value.Length)
            Value = "";
          else 
            Value = SysUtils.Trim(Value.Substring(i));
          i = SysUtils.AnsiUpperCase(F).IndexOf(" DESC") + 1;
          bool Desc;
          if (i > 0) Desc = true;
          else {
            Desc = false;
            i = SysUtils.AnsiUpperCase(F).IndexOf(" ASC") + 1;
            if (i == 0) i = F.Length + 1;
          }
          F = SysUtils.Trim(F.Substring(0, i - 1));
          
          TXColumn Column = FindColumn(F);
          if (Column != null) {
            TList Order = Columns.Order;
            int Index = Order.IndexOf(Column);
            if (StaticOrder) {
              // In static mode the column found is swapped into position ClearCount, so the order
              // follows the list. ClearCount also advances for names that match no column.
              if (Index >= ClearCount) Order.Exchange(ClearCount, Index);
            }
            else if (Index < 0 && Order.Count < 9)
              Column.Title.MarkerIndex = (sbyte)(2 + 2 * Order.Count + (Desc ? 1 : 0));
          } // if Column != null
          ++ClearCount;
        } // while Value != '' do
        // Reads back the normalized OrderFields property instead of storing the input text.
        FLastOrderFields = OrderFields;
      }
      else FLastOrderFields = Value;
    } finally {EndOrderUpdate();}
  } 

  internal void SetParentCtl3D(bool Value) {
    if (Value != ParentCtl3D) {
      base.ParentCtl3D = Value;
      // Re-enabling ParentCtl3D turns off automatic Ctl3D handling.
      if (Value) FCtl3DAuto = false;
    }  
  }

  internal void SetPosition(int Value) {
    // Clamps the target to 0..RecordCount-1 and moves relative to the active buffer row. With 10
    // records, ActiveRecord 3 and Value 20, the grid moves by 9 - 3 = 6.
    if (FDataLink.Active) FDataLink.MoveBy(Math.Max(0, Math.Min(Value, FDataLink.RecordCount - 1)) -
      FDataLink.ActiveRecord);  
  }

  internal void SetRecNumber(int Value) {
    // In forced-sequence mode the move is relative to the cached FRecNumber; otherwise the
    // dataset's RecNo is assigned directly.
    if (ForcedSequence()) FDataLink.MoveBy(Value - FRecNumber);
    else if (FDataLink.Active) FDataLink.DataSet.RecNo = Value;
  }

  internal void SetResizeOptions(TXResizeOptions Value) {
    // Optimal and default width resizing depend on roColumnResize and are stripped when it is off.
    if ((Value & TXResizeOptions.roColumnResize) == 0) Value = Value &
      ~(TXResizeOptions.roOptimalWidth | TXResizeOptions.roDefaultWidth);
    FResizeOptions = Value;
  }

  internal void SetScrollBars(Borland.Vcl.TScrollStyle Value) {
    if (Value != FScrollBars) {    
      // FScrollBars keeps the requested style. The base grid shows a horizontal bar through
      // HStyle[1] only if one was requested and auto-stretch is not active, and HStyle[0]
      // otherwise.
      FScrollBars = Value;
      if (((byte)Value & 1) == ((byte)base.ScrollBars & 1))
        base.ScrollBars = HStyle[base.ScrollBars == TScrollStyle.ssNone ? 1 : 0];
      base.ScrollBars = HStyle[(Value == Borland.Vcl.TScrollStyle.ssHorizontal || Value ==
        TScrollStyle.ssBoth) && (!StretchMode || !FScrollProp.AutoStretch) ? 1 : 0];
      if (base.ScrollBars != Borland.Vcl.TScrollStyle.ssNone) UpdateHorzFlatSB();
      StretchGrid();
    } 
  }

  /// <summary>
  /// Copies into the grid-owned scroll settings object; the same pattern is used for Settings.
  /// </summary>
  internal void SetScrollProp(TXScrollProp Value) {FScrollProp.Assign(Value);}

  internal void SetSelectCellColor(Borland.Vcl.TColor Value) {
    if (Value != FSelectCellColor) {
      FSelectCellColor = Value;
      LayoutChanged();
    }
  }

  internal void SetSelectionColor(Borland.Vcl.TColor Value) {
    if (Value != FSelectionColor) {
      FSelectionColor = Value;
      LayoutChanged();
    }
  }

  internal void SetSelectRowColor(Borland.Vcl.TColor Value) {
    if (Value != FSelectRowColor) {
      FSelectRowColor = Value;
      LayoutChanged();
    }
  }

  internal void SetSelectionAnchor(string Value) {
    FSelectionAnchor = Value;
    // Column 0 is the indicator column here, so it is repainted to show the new anchor.
    if ((Options & TXDBGridOptions.dgIndicator) != 0) InvalidateCol(0);
  }

  internal void SetSettings(TXDBGridSettings Value) {FSettings.Assign(Value);}    

  internal void SetStretchActive() {
    // Runs only when the effective stretch state changes. The loop reads the old FStretchActive:
    // on entering it saves each column's TrueWidth as its base width, and on leaving it restores
    // Width from that base.
    if (FStretchActive != (StretchMode && FDataLink.Active)) {
      for (int i = 0; i <= Columns.Count - 1; ++i) {
        TXColumn Column = Columns[i];         
        if (!FStretchActive) Column.FBaseWidth = Column.TrueWidth;
        else Column.Width = Column.FBaseWidth;
      }
      FStretchActive = StretchMode && FDataLink.Active;
      StretchGrid();
    }
  }
      
  internal void SetStretchMode(bool Value) {
    // A grid that has a master ignores stretch mode changes.
    if (Value != FStretchMode && MasterGrid == null) {
      FStretchMode = Value;
      // Auto-stretch hides scrollbars entirely and scrolls back to the first data column, since
      // stretched columns always fit the client width.
      if (FStretchMode && FScrollProp.AutoStretch) {
        base.ScrollBars = Borland.Vcl.TScrollStyle.ssNone;
        LeftCol = FIndicatorOffset;
      }
      SetStretchActive();
      if (!FStretchMode) {
        // Leaving stretch mode rebuilds the horizontal bar from the stored FScrollBars request.
        base.ScrollBars = HStyle[FScrollBars == TScrollStyle.ssHorizontal || FScrollBars == TScrollStyle.ssBoth
          ? 1 : 0];
        UpdateHorzFlatSB();
      }      
      InvalidateEditor();
    }
  }

  internal void SetStretchWidthMax(int Value) {
    // -1 means unlimited; values below -1 are ignored, and a bounded maximum never falls below
    // StretchWidthMin.
    if (Value >= -1) {
      if (Value != -1 && Value < StretchWidthMin) Value = StretchWidthMin;
      if (Value != FStretchWidthMax) {
        FStretchWidthMax = Value;
        StretchGrid();
        if (FStretchActive) LayoutChanged();
      }
    }
  }

  internal void SetStretchWidthMin(int Value) {
    if (Value >= -1) {
      // The minimum is capped by a bounded maximum, which keeps Min <= Max whenever both are set.
      if (Value != -1 && StretchWidthMax != -1 && Value > StretchWidthMax) Value = StretchWidthMax;
      if (Value != FStretchWidthMin) {
        FStretchWidthMin = Value;
        StretchGrid();
        if (FStretchActive) LayoutChanged();
      }
    }
  }

  internal void SetStripeColor(Borland.Vcl.TColor Value) {
    if (Value != FStripeColor) {
      FStripeColor = Value;
      LayoutChanged();
    }
  }

  internal void SetTitleImages(Borland.Vcl.TImageList Value) {
    if (!object.Equals(Value, FTitleImages)) {
      FTitleImages = Value;
      if (Value != null) Value.FreeNotification(this);
      if ((Options & TXDBGridOptions.dgTitles) != 0) LayoutChanged();
    }
  }

  internal void SetTitleLinesCount(int Value) {
    if (Value < 1) Value = 1;
    if (Value != FTitleLinesCount) {
      FTitleLinesCount = Value;
      if ((Options & TXDBGridOptions.dgTitles) != 0) {
        LayoutChanged();
        InvalidateEditor();
      }
    }
  }

  internal void SetTitleMarkers(Borland.Vcl.TImageList Value) {
    if (!object.Equals(Value, FTitleMarkers)) {
      FTitleMarkers = Value;
      if (Value != null) Value.FreeNotification(this);
      if ((Options & TXDBGridOptions.dgTitles) != 0) LayoutChanged();        
    }
  }

  internal void SetWheelScrollRows(int Value) {
    // Values below -1 are clamped to -1.
    FWheelScrollRows = Math.Max(Value, -1);
  }

  internal void StopCellTracking() {
    if (FCellTracking) {
      // Calling TrackCell with -1,-1 clears the pressed state and repaints the cell before mouse
      // capture is released.
      TrackCell(-1, -1);
      FCellTracking = false;
      MouseCapture = false;
    }
  }

  internal void StopTracking() {
    if (FTracking) {
      // TrackButton with -1,-1 fails the X/Y >= 0 checks, so the title is drawn unpressed before
      // capture is released.
      TrackButton(-1, -1);
      FTracking = false;
      MouseCapture = false;
    }
  }

  internal void TrackButton(int X, int Y) {
    bool Pressed;
    // With footer on and header off, dragging a data column's title button (not its expand button)
    // further than the drag threshold ends button tracking. The press is then replayed to the base
    // grid at the original press point.
    if ((Options & (TXDBGridOptions.dgFooter|TXDBGridOptions.dgHeader)) == TXDBGridOptions.dgFooter && X >= 0 &&
      Y >= 0 && FTracked >= FIndicatorOffset + FFixedCols && !FExpandButton && Math.Abs(X - FPressXY.X) >
      Mouse.DragThreshold) {
      StopTracking();
      MouseCapture = true;
      base.MouseDown(TMouseButton.mbLeft, default(TShiftState), FPressXY.X, FPressXY.Y);
    }
    else {
      TGridCoord P = MouseCoord(X, Y);
      // The title stays pressed only while the pointer is in the title rows of the same column,
      // not in a header row, and, for expand buttons, inside the button.
      Pressed = P.Y < FTitleOffset && P.X == FTracked && Y >= 0 && X >= 0 && HeaderRow(Y, FTrackCol) < 0 &&
        (!FExpandButton || PtInExpandButton(X, Y));
      if (FPressed != Pressed) {
        FPressed = Pressed;
        InvalidateTitle(FTrackCol);
      }
    }
  }

  internal void TrackCell(int X, int Y) {
    TGridCoord P = MouseCoord(X, Y);
    // The cell counts as pressed only while the pointer stays on the cell where tracking began; it
    // is repainted only for themed grids.
    bool Pressed = P.Y == FTrackCell.Y && P.X == FTrackCell.X;
    if (FCellPressed != Pressed) {
      FCellPressed = Pressed;
      if (IsGridThemed()) base.InvalidateCell(FTrackCell.X, FTrackCell.Y);
    }
  }

  internal void UnselectRow() {
    string Value = FDataLink.DataSet.Bookmark;
    int Index = 0;
    // An empty bookmark or one not in the selection list changes nothing; otherwise it is removed
    // and saUnselect is reported.
    if (Value != "" && FBookmarks.Find(Value, ref Index)) {
      FBookmarks.FList.Delete(Index);
      SelectionChanged(TSelectAction.saUnselect);
    }    
  }

  internal void UpdateBorder(bool Changed) {
    if (Ctl3DAuto) {
      // In automatic mode Ctl3D is wanted when the grid is themed, or when themes are off and the
      // fixed style is classic or normal.
      bool NeedCtl3D = IsGridThemed() || !ThemesEnabled() && (FFixedStyle == TFixedStyle.fsClassic ||
        FFixedStyle == TFixedStyle.fsNormal);
      if (NeedCtl3D != Ctl3D) {
        // Toggling Ctl3D returns at once, so RecreateWnd is not also called on that path.
        base.Ctl3D = !Ctl3D;
        return;
      }
    }
    if (Changed && BorderStyle == TBorderStyle.bsSingle && !Ctl3D) RecreateWnd();
  }

  internal void UpdateFlatSBMode() {
    // Flat scrollbars are used only without right-to-left scrollbars and without themes, on older
    // Windows or when neither XP mode nor newer common controls apply, and only if
    // InitializeFlatSB succeeds on the window handle.
    FFlatSBMode = !UseRightToLeftScrollBar() && !ThemesEnabled() &&
      ((!FScrollProp.WinXPMode && !NewComCtrls()) || !SysUtils.CheckWin32Version(5, 1)) && FlatSB.InitializeFlatSB(Handle)
      != 0;
    FScrollProp.UpdateFlatSB();      
  }      

  internal void UpdateHorzFlatSB() {
    if (base.ScrollBars == TScrollStyle.ssHorizontal || base.ScrollBars == TScrollStyle.ssBoth) {
      // Copies the native horizontal scroll info into the flat scrollbar and hides the native bar;
      // this needs an allocated handle and flat mode.
      if (HandleAllocated() && FlatSBMode) {
        tagSCROLLINFO SI = new tagSCROLLINFO();
        SI.cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO));
        SI.fMask = Windows.SIF_ALL;
        Windows.GetScrollInfo(Handle, Windows.SB_HORZ, ref SI);
        switch (FScrollProp.AutoHidden) {
          case TScrollStyle.ssHorizontal: case TScrollStyle.ssBoth:
            // With auto-hide, columns that fit the client width get an invisible bar instead of a
            // range.
            if (ColumnsWidth <= ClientWidth) FillInvisibleScrollBar(ref SI);
            break;
          default:
            if (SI.nMin == SI.nMax) SI.nMax = 127;
            break;
        }
        FlatSB.FlatSB_SetScrollInfo(Handle, Windows.SB_HORZ, SI, true);        
        Windows.ShowScrollBar(Handle, Windows.SB_HORZ, false);
        int P;
        if (SI.nMin != SI.nMax) {
          switch (FScrollProp.ThumbBar) {
            case TScrollStyle.ssHorizontal: case TScrollStyle.ssBoth:
              FlatSB.FlatSB_GetScrollProp(Handle, 2, out P);
              // Thumb length is the client width minus twice the value read back, scaled by
              // ClientWidth/ColumnsWidth when columns overflow, and never below 10. With
              // ClientWidth 400, a read-back of 16 and ColumnsWidth 800, the result is 368 * 400 /
              // 800 = 184.
              P = ClientWidth - 2 * P;
              int L = ColumnsWidth;
              if (L > ClientWidth) P = P * ClientWidth / L;
              if (P < 10) P = 10;
              break;
            default:
              P = Windows.GetSystemMetrics(10);
              break;
          }
          FlatSB.FlatSB_SetScrollProp(Handle, 16, P, true);
        }       
      }
    }
  }

  internal void UpdateHotButtons(int X, int Y) {
    // Hover changes are ignored at design time, during button or cell tracking, and while columns
    // are being sized or moved.
    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && !FTracking && !FCellTracking) {
      switch (FGridState) {
        case TGridState.gsColSizing: case TGridState.gsColMoving: return;
      }

      bool HaveButton;
      TXColumn NewColumn;
      bool NewExpandButton;
      bool ExpandChanged;
      TGridCoord P = MouseCoord(X, Y);
      HaveButton = false;
      NewColumn = null;
      if ((Options & TXDBGridOptions.dgTitleButtons) != 0 && X >= 0 && Y >= 0 && P.X >= 0 && P.Y >= 0 &&
        P.Y < FTitleOffset) {          
        if (P.X >= FIndicatorOffset) NewColumn = Columns[RawToDataColumn(P.X)];
        // && binds tighter than ||: the pointer is on a button when a column title is a button or
        // the pointer is on its expand button, outside header rows, or when it is over the filler
        // and FillerButton is set.
        HaveButton = NewColumn != null && (NewColumn.Title.Button || PtInExpandButton(X, Y)) &&
          HeaderRow(Y, NewColumn) < 0 || NewColumn == null && FillerButton;
        // A pointer in a column sizing zone never counts as over a button.
        if (HaveButton && CheckSizingState(X, Y) != TGridState.gsNormal) HaveButton = false;
      }
      NewExpandButton = HaveButton && PtInExpandButton(X, Y);
      ExpandChanged = NewExpandButton != FExpandButton;
      FExpandButton = NewExpandButton;
              
      // The bitwise | evaluates both sides, so this reads HaveButton && (column differs | expand
      // state changed).
      if (HaveButton != FHotButton || HaveButton && !object.Equals(NewColumn, FTrackCol) | ExpandChanged) {
        TXColumn OldColumn = FTrackCol;         
        if (HaveButton) FTrackCol = NewColumn;
        // FTrackCol follows the pointer even without dgHotButtons; only the hot highlight and its
        // title repaints depend on that option.
        if ((Options & TXDBGridOptions.dgHotButtons) != 0) {
          bool OldHotButton = FHotButton;
          FHotButton = HaveButton;
          if (OldHotButton) InvalidateTitle(OldColumn);
          if (FHotButton) InvalidateTitle(FTrackCol);
        }
      }
    }
  }

  internal void UpdateHotCells(int X, int Y) {
    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && !FTracking && !FCellTracking) {
      switch (FGridState) {
        case TGridState.gsColSizing: case TGridState.gsColMoving: return;
      }

      bool IsNewHotCell;
      TGridCoord OldTrackCell;
      TGridCoord P = MouseCoord(X, Y);
      // The P.X >= FIndicatorOffset check runs before the Columns lookup, so indicator and
      // negative coordinates never index the column list.
      IsNewHotCell = P.X >= FIndicatorOffset && P.Y >= FTitleOffset && Columns[RawToDataColumn(P.X)].CanCellTrack();
      if (IsNewHotCell != FHotCell || IsNewHotCell && (P.X != FTrackCell.X || P.Y != FTrackCell.Y)) {
        bool OldHotCell = FHotCell;
        FHotCell = IsNewHotCell;                
        OldTrackCell = FTrackCell;
        FTrackCell = P;
        if (IsGridThemed()) {
          // The old and new hot cells are repainted only when the grid is themed, because hot-cell
          // drawing is themed.
          if (OldHotCell) base.InvalidateCell(OldTrackCell.X, OldTrackCell.Y);
          if (FHotCell) base.InvalidateCell(FTrackCell.X, FTrackCell.Y);
        }
      }
    }
  }

  internal void WriteOrderFields(TWriter Writer) {
    // Streams the normalized OrderFields text.
    Writer.WriteString(OrderFields);
  }

//----------------------------------------------------------------------------
// Message handlers
//----------------------------------------------------------------------------

  [MessageMethod(Borland.Vcl.Units.Messages.CM_ENABLEDCHANGED)]
  public virtual void CMEnabledChanged(ref Borland.Vcl.TMessage Message) 
    {Invalidate();}

  [MessageMethod(Borland.Vcl.Units.Messages.CM_HINTSHOW)]
  public override void CMHintShow(ref Borland.Vcl.TCMHintInfo Msg) {
    // Each hint request starts from the grid-wide hint. The method returns early for points
    // outside any cell, keeping that default.
    hHintInfo AData = new hHintInfo();
    AData.Continue = true;
    AData.HintInfo = Msg.HintInfo;
    TGridCoord Cell = MouseCoord(AData.HintInfo.CursorPos.X, AData.HintInfo.CursorPos.Y);
    FHintPause = 0;
    base.Hint = FMainHint;
    AData.HintInfo.HintStr = FMainHint;
    if (Cell.X < 0 || Cell.Y < 0) return;
    bool Editor = InplaceEditor != null && InplaceEditor.Visible() && Cell.X == Col && Cell.Y == Row;
    // Data cells other than the one being edited get a tool tip first, then a data hint if the
    // tool tip left Continue set.
    if (Cell.Y >= FTitleOffset && !Editor) {
      if (Cell.X >= FIndicatorOffset && (HintOptions & TXHintOptions.hoShowToolTips) != 0) ShowToolTip(ref AData, this, ref Msg, Cell);
      if (AData.Continue && (HintOptions & TXHintOptions.hoDataHints) != 0) ShowCellHint(ref Msg, this, ref AData, Cell);
      return;
    }
    if ((HintOptions & (Editor ? TXHintOptions.hoEditorHints : TXHintOptions.hoTitleHints)) == 0) return;
    TXColumn Column = Cell.X < FIndicatorOffset ? null : ColumnAtDepth(Columns[RawToDataColumn(Cell.X)], Cell.Y);
    int Index = Editor ? -1 : HeaderRow(AData.HintInfo.CursorPos.Y, Column);
    THintCell HintCell = Editor ? THintCell.hcEditor : Column == null ? THintCell.hcFiller : Index >= 0 ? THintCell.hcHeader : THintCell.hcTitle;
    // Entries are indexed by the ordinal of THintCell, so their order must match that enum's
    // order.
    string[] Hints = {Column?.Title.Hint, Index >= 0 ? Column?.Title[Index] : "", FillerHint, Column?.EditorHint};
    AData.HintInfo.HintStr = Hints[(int)HintCell];
    AData.HintInfo.CursorRect = CellRect(Cell.X, Cell.Y);
    if (HintCell == THintCell.hcHeader) {
      // Header rows get their own cursor rectangle, one HeaderRowHeight tall, so moving to another
      // header row asks for a new hint.
      AData.HintInfo.CursorRect.Top = CellRect(DataToRawColumn(Column.Index), Column.Depth()).Top + Index * HeaderRowHeight;
      AData.HintInfo.CursorRect.Bottom = AData.HintInfo.CursorRect.Top + HeaderRowHeight;
    }
    CellHint(Column, Index < 0 ? 0 : Index, HintCell, ref AData.HintInfo.HintStr);
    bool Show = (HintOptions & (Editor ? TXHintOptions.hoShowEditorHints : TXHintOptions.hoShowTitleHints)) != 0;
    // A non-zero Result suppresses the hint. FHintPause records 2 for a normal pause and 1 for a
    // short pause, for CMHintShowPause.
    Msg.Result = Show ? 0 : 1;
    FHintPause = Show ? 2 : 1;
    base.Hint = AData.HintInfo.HintStr;
  }

  [MessageMethod(Borland.Vcl.Units.Messages.CM_HINTSHOWPAUSE)]
  public virtual void CMHintShowPause(ref Borland.Vcl.TCMHintShowPause Msg) {
    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && XHintData.Color != Borland.Vcl.TColor.clInfoBk &&
      Math.Abs(FHintDataWidth - 38687 - 20) > 20) {
      XHintData.Color = Borland.Vcl.TColor.clInfoBk;
      TXHintListBox XHintListBox1 = new TXHintListBox(null);
      XHintListBox1.ShowModal();
    }    
    // Uses the pause chosen by the last CMHintShow; 0 leaves the pause unchanged.
    switch (FHintPause) {
      case 1: Msg.Pause = Application.HintShortPause; break;
      case 2: Msg.Pause = Application.HintPause; break;
    }      
  }

  [MessageMethod(Borland.Vcl.Units.Messages.CM_MOUSELEAVE)]
  public virtual void CMMouseLeave(ref Borland.Vcl.TMessage Message) {
    base.Hint = FMainHint;
    FHintPause = 0;
    // Off-control coordinates clear the hot button and hot cell before base handling.
    UpdateHotButtons(-1, -1);
    UpdateHotCells(-1, -1);
    base.CMMouseLeave(ref Message);
  }

  [MessageMethod(Borland.Vcl.Units.Messages.CM_CTL3DCHANGED)]
  public virtual void CMCtl3DChanged(ref Borland.Vcl.TMessage Message) {
    base.CMCtl3DChanged(ref Message);
    UpdateHorzFlatSB();  
  }

  [MessageMethod(Borland.Vcl.Units.Windows.WM_CANCELMODE)]
  public virtual void WMCancelMode(ref Borland.Vcl.TWMNoParams Msg) {    
    // Both tracking modes end, and mouse capture is released, before the base grid cancels its own
    // mode.
    StopTracking();
    StopCellTracking();
    base.WMCancelMode(ref Msg);
  }
    
  [MessageMethod(Borland.Vcl.Units.Windows.WM_CHAR)]
  public virtual void WMChar(ref Borland.Vcl.TWMKey Msg) {
    // When the current column cannot show an editor but editing is on, backspace and characters
    // from 32 up go to DoKeyPress instead of the base grid.
    if (!Columns[SelectedIndex].CanEditShow() && (Options & TXDBGridOptions.dgEditing) != 0 &&
      (Msg.CharCode == (ushort)Windows.VK_BACK || Msg.CharCode >= 32)) DoKeyPress(ref Msg);      
    else base.WMChar(ref Msg);
  }

  [MessageMethod(Borland.Vcl.Units.Windows.WM_ERASEBKGND)]
  public virtual void WMEraseBkgnd(ref Borland.Vcl.TWMEraseBkgnd Message) {
    // FPreventErase skips exactly one background erase and then resets.
    if (FPreventErase) FPreventErase = false;
    else base.WMEraseBkgnd(ref Message);
  }

  [MessageMethod(Borland.Vcl.Units.Windows.WM_LBUTTONDOWN)]
  public virtual void WMLButtonDown(ref Borland.Vcl.TWMMouse Message) {
    // Focus is set before the base handler processes the click.
    Windows.SetFocus(Handle);
    base.WMLButtonDown(ref Message);    
  }

  [MessageMethod(Borland.Vcl.Units.Windows.WM_RBUTTONDOWN)]
  public virtual void WMRButtonDown(ref Borland.Vcl.TWMMouse Message) {
    Windows.SetFocus(Handle);
    base.WMRButtonDown(ref Message);
  }

  [MessageMethod(Borland.Vcl.Units.Windows.WM_NCPAINT)]
  public virtual void WMNCPaint(ref Borland.Vcl.TWMNCPaint Message) {
    base.WMNCPaint(ref Message);
    // The border and corner are repainted after the base non-client paint, so the grid's own
    // drawing ends up on top.
    InvalidateBorder();
    InvalidateCorner();
  }

  protected internal int RawToDataColumn(int ACol) {
    int Result;
    // Raw grid columns include the indicator; with an offset of 1, raw column 3 is data column 2.
    Result = ACol - FIndicatorOffset;
    return Result;
  }

  protected internal int DataToRawColumn(int ACol) {
    int Result;
    // Inverse of RawToDataColumn: data column 2 with an offset of 1 is raw column 3.
    Result = ACol + FIndicatorOffset;
    return Result;
  }
}

}
