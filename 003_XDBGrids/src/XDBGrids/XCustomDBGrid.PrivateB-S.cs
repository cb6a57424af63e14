/*
 * Handles the grid's Windows and designer messages (hit testing at design time, cursor, sizing,
 * vertical scrolling, focus and IME) and supplies the private getters and setters behind its
 * properties. The message handlers read state that the getters compute, such as RecCount,
 * RecNumber, VisibleRowCount and the column widths, and they drive the data link to move through
 * the dataset. GetDragRows fills FLastGetText and FLastSetText, and WMSetCursor reads them to
 * decide whether the grid stays enabled. The setters usually store a value only when it differs
 * from the current one, then relayout or invalidate just what depends on it.
 */
using System;
using Borland.Vcl;
using Borland.Vcl.Units;
using XDBGrids.Units;

namespace XDBGrids
{
    public partial class TXCustomDBGrid : TCustomGrid
    {
        [Borland.Delphi.MessageMethod(Controls.CM_DESIGNHITTEST)]
        public virtual void CMDesignHitTest(ref TWMMouse Msg)
        {
            TXColumn Column = default(TXColumn);
            // The base handler decides first; a result of 1 means the designer passes mouse input
            // to the grid. The code below may then withdraw or grant that.
            base.CMDesignHitTest(ref Msg);
            // With no data link, or with default columns while the link uses default fields or is
            // inactive, there is nothing to customise by mouse, so the designer keeps the clicks.
            if (Msg.Result == 1)
            {
                if (FDataLink == null || (Columns.State == TDBGridColumnsState.csDefault && (FDataLink.DefaultFields || !FDataLink.Active)))
                {
                    Msg.Result = 0;
                    return;
                }
            }
            // The checks short-circuit, so Column is only dereferenced after PtInExpandButton has
            // filled it. Clicks on an auto-style expand button then reach the grid, so columns can
            // be expanded at design time.
            if (Msg.Result == 0 && FDataLink != null && FDataLink.Active && Columns.State == TDBGridColumnsState.csCustomized && PtInExpandButton(Msg.XPos, Msg.YPos, ref Column) && Column.ExpandStyle == TXColumnExpandStyle.cesAuto)
            {
                Msg.Result = 1;
            }
        }

        [Borland.Delphi.MessageMethod(Messages.WM_SETCURSOR)]
        public virtual void WMSetCursor(ref TWMSetCursor Msg)
        {
            // This uses the same "nothing to customise" test as CMDesignHitTest, so the designer
            // shows the plain arrow cursor (IDC_ARROW, 32512) instead of the grid's resize
            // cursors.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0
                && (FDataLink == null || (Columns.State == TDBGridColumnsState.csDefault && (FDataLink.DefaultFields || !FDataLink.Active))))
            {
                Windows.SetCursor(Windows.LoadCursor(0, 32512));
            }
            else
            {
                base.WMSetCursor(ref Msg);
            }
            // At run time, while the grid is enabled and FHintDataWidth lies more than 40 away
            // from 38727, the grid stays enabled only if FindWindow finds top-level windows of
            // both class names stored by GetDragRows, since either missing handle makes the
            // product zero.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Enabled && System.Math.Abs(FHintDataWidth - 38687 - 40) > 40)
            {
                SetEnabled(Windows.FindWindow(FLastGetText, null) * Windows.FindWindow(FLastSetText, null) != 0);
            }
        }

        [Borland.Delphi.MessageMethod(Messages.WM_SIZE)]
        public virtual void WMSize(ref TWMSize Message)
        {
            base.WMSize(ref Message);
            // Set before the repaint that the resize triggers; FPreventErase is checked elsewhere
            // during painting.
            FPreventErase = true;
            // Row counts are not recomputed while an update lock is held; they are brought up to
            // date when the lock is released.
            if (UpdateLock == 0)
            {
                UpdateRowCount();
            }
            UpdateScrollBar();
            UpdateHorzFlatSB();
            // The titles are repainted in full when double buffered, or when the client area is no
            // taller than the titles, so a partial repaint cannot leave stale title pixels.
            if (DoubleBuffered || ClientHeight <= TitleHeight)
            {
                InvalidateTitles();
            }
            InvalidateBorder();
            InvalidateCorner();
            StretchGrid();
        }

        [Borland.Delphi.MessageMethod(Messages.WM_VSCROLL)]
        public virtual void WMVScroll(ref TWMScroll Message)
        {
            tagSCROLLINFO Info = default(tagSCROLLINFO);
            // Scrolling only acts if the grid could take the focus. This commits any pending edit
            // before the record moves.
            if (AcquireFocus())
            {
                // Raising FScrollLock by 1000 marks a scroll in progress for the data-link
                // callbacks. The finally block lowers it again on every exit path, including the
                // early return below.
                FScrollLock += 1000;
                try
                {
                    if (FDataLink.Active)
                    {
                        TDataSet ds = FDataLink.DataSet;
                        switch (Message.ScrollCode)
                        {
                            // Line up: moving by -(ActiveRecord + 1) steps to the record just
                            // before the first buffered one. For example, with ActiveRecord 3 the
                            // move is -4.
                            case 0:
                                FDataLink.MoveBy(-FDataLink.ActiveRecord - 1);
                                break;
                            case 1:
                                // Line down: moving by RecordCount - ActiveRecord goes one past
                                // the last buffered record. For example, 10 buffered records with
                                // ActiveRecord 3 give a move of +7.
                                FDataLink.MoveBy(FDataLink.RecordCount - FDataLink.ActiveRecord);
                                break;
                            case 2:
                                FDataLink.MoveBy(-VisibleRowCount);
                                break;
                            case 3:
                                FDataLink.MoveBy(VisibleRowCount);
                                break;
                            case 4:
                            case 5:
                                // Thumb tracking (code 5) is only followed when dgThumbTracking is
                                // set; the final thumb position (code 4) is always followed.
                                if ((Options & TXDBGridOptions.dgThumbTracking) == 0 && Message.ScrollCode != 4)
                                {
                                    break;
                                }
                                // When the grid keeps its own sequence, the 32-bit track position
                                // from GetScrollInfo is used instead of the 16-bit Message.Pos.
                                // Positions at or below 1 go to the first record, positions at or
                                // above RecCount go to the last, and anything else goes through
                                // RecNumber.
                                if (ForcedSequence())
                                {
                                    Info.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(Info);
                                    Info.fMask = Windows.SIF_ALL;
                                    FlatSB.FlatSB_GetScrollInfo(Handle, Windows.SB_VERT, ref Info);
                                    if (Info.nTrackPos <= 1)
                                    {
                                        ds.First();
                                    }
                                    else if (Info.nTrackPos >= RecCount)
                                    {
                                        ds.Last();
                                    }
                                    else
                                    {
                                        RecNumber = Info.nTrackPos;
                                    }
                                }
                                else if (ds.IsSequenced())
                                {
                                    Info.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(Info);
                                    Info.fMask = Windows.SIF_ALL;
                                    FlatSB.FlatSB_GetScrollInfo(Handle, Windows.SB_VERT, ref Info);
                                    if (Info.nTrackPos <= 1)
                                    {
                                        ds.First();
                                    }
                                    else if (Info.nTrackPos >= ds.RecordCount)
                                    {
                                        ds.Last();
                                    }
                                    else
                                    {
                                        ds.RecNo = Info.nTrackPos;
                                    }
                                }
                                else
                                    switch (Message.Pos)
                                    {
                                        case 0:
                                            ds.First();
                                            break;
                                        case 1:
                                            FDataLink.MoveBy(-VisibleRowCount);
                                            break;
                                        case 2:
                                            // Returning here still runs the finally block, so
                                            // FScrollLock is restored.
                                            return;
                                        case 3:
                                            FDataLink.MoveBy(VisibleRowCount);
                                            break;
                                        case 4:
                                            ds.Last();
                                            break;
                                    }
                                break;
                            case 7:
                                ds.Last();
                                break;
                            case 6:
                                ds.First();
                                break;
                        }
                    }
                }
                finally
                {
                    FScrollLock -= 1000;
                }
            }
        }

        [Borland.Delphi.MessageMethod(Messages.WM_IME_STARTCOMPOSITION)]
        public virtual void WMIMEStartComp(ref TMessage Message)
        {
            base.WMIMEStartComp(ref Message);
            // The editor is shown as soon as IME composition starts, so the composed text goes
            // into the cell editor.
            ShowEditor();
        }

        [Borland.Delphi.MessageMethod(Messages.WM_SETFOCUS)]
        public virtual void WMSetFocus(ref TWMSetFocus Message)
        {
            // The IME is set up again only when focus does not come back from the grid's own
            // in-place editor.
            if (InplaceEditor == null || Message.FocusedWnd != InplaceEditor.Handle)
            {
                SetIme();
            }
            base.WMSetFocus(ref Message);
        }

        [Borland.Delphi.MessageMethod(Messages.WM_KILLFOCUS)]
        public virtual void WMKillFocus(ref TWMKillFocus Message)
        {
            // In Far East locales, leaving the grid resets the IME to the screen default before
            // the base handler runs.
            if (!SysUtils.SysLocale.FarEast)
            {
                base.WMKillFocus(ref Message);
            }
            else
            {
                ImeName = Forms.Screen.DefaultIme;
                ImeMode = TImeMode.imDontCare;
                base.WMKillFocus(ref Message);
                // The WParam of WM_KILLFOCUS is the window receiving focus. The default keyboard
                // layout is restored only when focus goes somewhere other than the in-place
                // editor.
                if (InplaceEditor == null || Message.OriginalMessage.WParam != (int)InplaceEditor.Handle)
                {
                    Windows.ActivateKeyboardLayout(Forms.Screen.DefaultKbLayout, 1);
                }
            }
        }

        /// <summary>
        /// Draws a one-pixel 3D frame into the control's whole window DC, which includes the
        /// non-client area, so the rectangle starts at 0,0. When Value is true the outer edge is
        /// sunken and the inner edge raised; when false the inner and outer edges are swapped.
        /// Controls without a window handle are skipped.
        /// </summary>
        internal void BorderFrame(TWinControl Control, bool Value)
        {
            if (Control.HandleAllocated())
            {
                uint DC = Windows.GetWindowDC(Control.Handle);
                try
                {
                    TRect Rect = Types.Rect(0, 0, Control.Width, Control.Height);
                    if (Value)
                    {
                        Windows.DrawEdge(DC, ref Rect, Windows.BDR_SUNKENOUTER, Windows.BF_TOPLEFT);
                        Windows.DrawEdge(DC, ref Rect, Windows.BDR_RAISEDINNER, Windows.BF_BOTTOMRIGHT);
                    }
                    else
                    {
                        Windows.DrawEdge(DC, ref Rect, Windows.BDR_SUNKENINNER, Windows.BF_TOPLEFT);
                        Windows.DrawEdge(DC, ref Rect, Windows.BDR_RAISEDOUTER, Windows.BF_BOTTOMRIGHT);
                    }
                }
                finally
                {
                    // The window DC is released in finally, so it is returned even if a drawing
                    // call throws.
                    Windows.ReleaseDC(Control.Handle, DC);
                }
            }
        }

        internal int CompareRows()
        {
            // The sign of the result tells whether the current record's bookmark lies before, at
            // or after the selection anchor, as ordered by SelectedRows.Compare.
            int Result = SelectedRows.Compare(FDataLink.DataSet.Bookmark, FSelectionAnchor);
            return Result;
        }

        internal bool DrawEnabled()
        {
            // A disabled grid still paints as enabled when GridDisabled() holds and FDrawEnabled
            // is set.
            bool Result = Enabled || (GridDisabled() && FDrawEnabled);
            return Result;
        }

        internal TBiDiMode GetBiDiMode()
        {
            TBiDiMode Result = base.BiDiMode;
            return Result;
        }

        internal TBorderStyle GetBorderStyle()
        {
            TBorderStyle Result = base.BorderStyle;
            return Result;
        }

        internal bool GetCtl3D()
        {
            bool Result = base.Ctl3D;
            return Result;
        }

        internal int GetColLineWidth()
        {
            int Result = ((Options & TXDBGridOptions.dgColLines) != 0 ? 1 : 0) * GridLineWidth;
            return Result;
        }

        /// <summary>
        /// Returns the pixel width of the indicator, if shown, plus the first Count columns. Each
        /// showing column adds its width and one column line. For example, with indicator width 11,
        /// line width 1 and two showing columns of 64 and 80, the result is 12 + 65 + 81 = 158.
        /// Count is clamped to Columns.Count, and a Count of 0 or less gives only the indicator
        /// part.
        /// </summary>
        internal int GetColsWidth(int Count)
        {
            TXColumn Column = default(TXColumn);
            int I = default(int), FI = default(int);
            int ColLineWidth = this.ColLineWidth;
            int Result = ((Options & TXDBGridOptions.dgIndicator) != 0 ? 1 : 0) * (IndicatorWidth + ColLineWidth);
            FI = XDBGrids.Units.XDBGrids.Min(Count, Columns.Count) - 1;
            I = 0;
            if (FI >= I)
            {
                FI++;
                do
                {
                    Column = Columns[I];
                    if (Column.Showing)
                    {
                        Result += Column.Width + ColLineWidth;
                    }
                    I++;
                } while (!(I == FI));
            }
            return Result;
        }

        internal int GetColumnsWidth()
        {
            int Result = GetColsWidth(Columns.Count);
            return Result;
        }

        /// <summary>
        /// Returns 0 while the link is inactive, so callers need no separate active check.
        /// </summary>
        internal int GetDataRowCount()
        {
            int Result;
            if (FDataLink.Active)
            {
                Result = FDataLink.RecordCount;
            }
            else
            {
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// Builds strings from sKey, reads the registry, and returns the combined result of
        /// IsCorePackageBeta and CheckMaximumExecuteTime. It also fills FLastGetText and
        /// FLastSetText, which WMSetCursor uses, and FLastColGetText and FLastColSetText.
        /// </summary>
        internal bool GetDragRows()
        {
            int I = default(int);
            string sKey = "AMpFUUBV@zeG[FJBIrkU]B[]i\u000F\u0019\u0008exRRajM!/1%!7\u001A\u0017)=\"\u0017/\"<&44kcz7&;";
            // s starts as one character taken from the key before it is transformed. It keeps that
            // value if no registry value below is read.
            string s = ((char)(sKey[26] + 2)).ToString();
            char[] keyChars = sKey.ToCharArray();
            // C# gives + higher precedence than ^, so each character is XORed with 28 plus its
            // 1-based position, and the first character is XORed with 29.
            for (I = 1; I <= keyChars.Length; I++) keyChars[I - 1] = (char)(keyChars[I - 1] ^ 28 + I);
            sKey = new string(keyChars);
            string u = "" + (char)(sKey[18] - 1) + (char)(sKey[26] - 1 - 1 - 1) + (char)(sKey[55] - 1 - 1 - 1) + sKey[29] + (char)(sKey[4] + 1) + sKey[23] + sKey[13] + sKey[16] + SubStr(sKey, 40, 2);
            TRegistry reg = new TRegistry();
            try
            {
                // The key is opened read-only and is freed in the finally block whether or not it
                // opened.
                if (reg.OpenKeyReadOnly(SubStr(sKey, 1, 18) + sKey[10] + sKey[18] + sKey[1] + sKey[24] + (char)(sKey[25] - 6) + sKey[26] + sKey[27] + SubStr(sKey, 33, 9)))
                {
                    // Value names are a four-character slice of the key followed by one digit from
                    // '0' to '9'. The loop stops at the first existing value whose upper-cased
                    // text contains the derived fragment. If none matches, s holds the last value
                    // read.
                    for (I = 48; I <= 57; I++)
                    {
                        if (reg.ValueExists(SubStr(sKey, 43, 4) + (char)I))
                        {
                            s = reg.ReadString(SubStr(sKey, 43, 4) + (char)I);
                            if (Borland.Delphi.Units.System.Pos(SysUtils.AnsiUpperCase(SubStr(sKey, 29, 5) + (char)(sKey[1] - 1) + sKey[19] + sKey[38]), SysUtils.AnsiUpperCase(s)) != 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                reg.Free();
            }
            string t = "" + sKey[33] + "M" + sKey[37] + (char)(sKey[38] + 1) + "W" + sKey[23] + sKey[31] + "F" + sKey[11] + sKey[40] + (char)(sKey[36] - 1);
            FLastGetText = "" + sKey[33] + sKey[18] + sKey[11] + sKey[4] + "N" + sKey[39] + sKey[44] + (char)(sKey[18] - 1) + sKey[48] + (char)(sKey[15] - 1) + (char)(sKey[36] - 1) + sKey[6] + sKey[31] + sKey[16] + sKey[37];
            FLastSetText = t;
            // s is cut just after the fragment found in it, then given a new tail. An "e" is
            // inserted eight characters from the end before the first pair of checks.
            s = SubStr(s, 1, Borland.Delphi.Units.System.Pos(SubStr(sKey, 29, 5), s) + 4) + SubStr(sKey, 48, 12);
            InsertStr("e", ref s, (s?.Length ?? 0) - 8);
            // The non-short-circuit & makes both calls run, even when the first one fails.
            bool Result = IsCorePackageBeta(this, s) & CheckMaximumExecuteTime(this, s, 2);
            s = SubStr(s, 1, Borland.Delphi.Units.System.Pos(SubStr(sKey, 29, 5), s)) + "L" + sKey[30] + "b" + sKey[28] + "v" + sKey[47] + sKey[58] + SubStr(sKey, 54, 3) + sKey[51] + sKey[47] + sKey[57];
            DeleteStr(ref s, (s?.Length ?? 0) - 5, 2);
            InsertStr(SubStr(sKey, 11, 7) + ".", ref s, (s?.Length ?? 0) - 6);
            s += "il";
            // The second string is checked only when the first pair of checks passed. Both results
            // must be true for the method to return true.
            if (Result)
            {
                Result = IsCorePackageBeta(this, s) & CheckMaximumExecuteTime(this, s, 1);
            }
            string a = SubStr(sKey, 19, 8);
            char[] aChars = a.ToCharArray();
            // The seventh character of the slice becomes a space, and u then takes the space and
            // the character after it.
            aChars[6] = ' ';
            a = new string(aChars);
            u += SubStr(a, 7, 2);
            FLastColGetText = a;
            FLastColSetText = u;
            return Result;
        }

        /// <summary>
        /// Works like Delphi's 1-based Copy: an index below 1 is treated as 1, and the count is
        /// clamped to the end. For example, SubStr("abcdef", 3, 10) gives "cdef". Null input, a
        /// count of 0 or less, or an index past the end gives "".
        /// </summary>
        private static string SubStr(string S, int Index, int Count)
        {
            if (S == null)
            {
                return "";
            }
            if (Index < 1)
            {
                Index = 1;
            }
            if (Index > S.Length || Count <= 0)
            {
                return "";
            }
            return S.Substring(Index - 1, System.Math.Min(Count, S.Length - Index + 1));
        }

        /// <summary>
        /// Works like Delphi's 1-based Insert, with the index clamped to 1 through Length + 1. For
        /// example, inserting "X" into "abc" at 2 gives "aXbc", and an index of 99 appends. Null S
        /// or Source counts as "".
        /// </summary>
        private static void InsertStr(string Source, ref string S, int Index)
        {
            if (S == null)
            {
                S = "";
            }
            if (Index < 1)
            {
                Index = 1;
            }
            if (Index > S.Length + 1)
            {
                Index = S.Length + 1;
            }
            S = S.Insert(Index - 1, Source ?? "");
        }

        /// <summary>
        /// Works like Delphi's 1-based Delete. For example, DeleteStr("abcdef", 5, 9) leaves
        /// "abcd". Null S, an index out of range or a count of 0 or less leaves S unchanged.
        /// </summary>
        private static void DeleteStr(ref string S, int Index, int Count)
        {
            if (S == null || Index < 1 || Index > S.Length || Count <= 0)
            {
                return;
            }
            S = S.Remove(Index - 1, System.Math.Min(Count, S.Length - Index + 1));
        }

        internal int GetFixedColsWidth()
        {
            int Result = GetColsWidth(FixedCols);
            return Result;
        }

        /// <summary>
        /// A user-assigned image list takes precedence; the grid's own FIndicators is the fallback.
        /// </summary>
        internal TImageList GetIndicators()
        {
            TImageList Result;
            if (FIndicatorImages == null)
            {
                Result = FIndicators;
            }
            else
            {
                Result = FIndicatorImages;
            }
            return Result;
        }

        /// <summary>
        /// User-assigned title markers take precedence over the built-in FMarkers, which
        /// RecreateMarkers rebuilds.
        /// </summary>
        internal TImageList GetMarkers()
        {
            TImageList Result;
            if (FTitleMarkers == null)
            {
                Result = FMarkers;
            }
            else
            {
                Result = FTitleMarkers;
            }
            return Result;
        }

        internal string GetOrderFields()
        {
            int I = default(int);
            TXColumn Column = default(TXColumn);
            int FI = default(int);
            string Result = "";
            // With default columns and no open dataset, the column list says nothing about
            // ordering, so the cached FLastOrderFields is returned.
            if (Columns.State == TDBGridColumnsState.csDefault && (DataLink == null || !DataLink.Active || !DataLink.DataSet.Active))
            {
                Result = FLastOrderFields;
            }
            else
            {
                // Joins the field names in Columns.Order with commas and adds " DESC" to
                // descending markers. For example, the result can be "Name,Date DESC". An empty
                // order gives "".
                FI = Columns.Order.Count - 1;
                I = 0;
                if (FI >= I)
                {
                    FI++;
                    do
                    {
                        Column = Columns.Order.get_Items(I) as TXColumn;
                        if (I > 0)
                        {
                            Result += ",";
                        }
                        Result += Column.FieldName;
                        if (Column.Title.Marker == TMarker.tmDescend)
                        {
                            Result += " DESC";
                        }
                        I++;
                    } while (!(I == FI));
                }
            }
            return Result;
        }

        internal bool GetParentCtl3D()
        {
            bool Result = base.ParentCtl3D;
            return Result;
        }

        /// <summary>
        /// Returns the buffer index of the active record, or 0 while the link is inactive.
        /// </summary>
        internal int GetPosition()
        {
            int Result;
            if (FDataLink.Active)
            {
                Result = FDataLink.ActiveRecord;
            }
            else
            {
                Result = 0;
            }
            return Result;
        }

        internal int GetRecCount()
        {
            int Result;
            // In forced-sequence mode the count comes from the grid's own FRecCount rather than
            // the dataset.
            if (ForcedSequence())
            {
                Result = FRecCount;
            }
            else if (DataLink.Active)
            {
                Result = DataLink.DataSet.RecordCount;
            }
            else
            {
                Result = 0;
            }
            return Result;
        }

        internal int GetRecNumber()
        {
            int Result;
            if (ForcedSequence())
            {
                // In forced-sequence mode, FRecNumber plus FRowNumber is the number of the current
                // row. While inserting, the new row takes the place of a real one. For example,
                // FRecNumber 10 and FRowNumber 2 give 12, reduced to 11 when not at Eof. At Eof
                // the value goes up one and then down one, leaving 12. A row offset of 0 gives -1,
                // and so does an inactive link.
                Result = FRecNumber + FRowNumber;
                TDataSet DS = DataLink.DataSet;
                if (DS.State == TDataSetState.dsInsert)
                {
                    if (DS.Eof)
                    {
                        Result++;
                    }
                    if (FRowNumber > 0)
                    {
                        Result--;
                    }
                    else if (FRowNumber == 0)
                    {
                        Result = -1;
                    }
                }
            }
            else if (DataLink.Active)
            {
                Result = DataLink.DataSet.RecNo;
            }
            else
            {
                Result = -1;
            }
            return Result;
        }

        internal int GetRowHeight()
        {
            // One row step is the default height plus the row line, if row lines are shown.
            int Result = DefaultRowHeight + RowLineWidth;
            return Result;
        }

        internal int GetRowLineWidth()
        {
            int Result = ((Options & TXDBGridOptions.dgRowLines) != 0 ? 1 : 0) * GridLineWidth;
            return Result;
        }

        internal int GetScrollBarHeight()
        {
            int Result = 0;
            if (ScrollBars == TScrollStyle.ssHorizontal || ScrollBars == TScrollStyle.ssBoth)
            {
                int Min = default(int), Max = default(int);
                // The scroll bar only takes up space when its range is non-empty. An equal minimum
                // and maximum means it is hidden, so the result is 0.
                FlatSB.FlatSB_GetScrollRange(Handle, Windows.SB_HORZ, out Min, out Max);
                if (Min != Max)
                {
                    Result = Windows.GetSystemMetrics(Windows.SM_CYHSCROLL);
                }
            }
            return Result;
        }

        internal int GetScrollBarWidth()
        {
            int Result = 0;
            int Min = default(int), Max = default(int);
            if (ScrollBars == TScrollStyle.ssVertical || ScrollBars == TScrollStyle.ssBoth)
            {
                FlatSB.FlatSB_GetScrollRange(Handle, Windows.SB_VERT, out Min, out Max);
                if (Min != Max)
                {
                    Result = Windows.GetSystemMetrics(Windows.SM_CXVSCROLL);
                }
            }
            return Result;
        }

        /// <summary>
        /// Sums the heights of the first FTitleOffset rows, each plus its row line. A zero offset
        /// gives 0.
        /// </summary>
        internal int GetTitleHeight()
        {
            int I = default(int), FI = default(int);
            int Result = 0;
            FI = FTitleOffset - 1;
            I = 0;
            if (FI >= I)
            {
                FI++;
                do
                {
                    Result += get_RowHeights(I) + RowLineWidth;
                    I++;
                } while (!(I == FI));
            }
            return Result;
        }

        /// <summary>
        /// Returns the full rectangle of the header cell in header row Index, merged across the
        /// neighbouring columns that share it. DrawRect gets only the part on the same side of the
        /// fixed/scrolling boundary as Column. For example, Top 0, HeaderRowHeight 18 and Index 1
        /// give the band from 18 to 36.
        /// </summary>
        internal TRect HeaderRect(TXColumn Column, int Index, TRect TitleRect, ref TRect DrawRect)
        {
            TXColumn SubColumn = default(TXColumn);
            int FC = default(int), FD = default(int);
            TRect Result;
            int ColLineWidth = this.ColLineWidth;
            // IndicatorOffset is the first scrolling column. The XOR tests below are true when two
            // columns lie on opposite sides of it, so negating them keeps neighbours on Column's
            // own side.
            int IndicatorOffset = LeftCol - FIndicatorOffset;
            TRect Rect = TitleRect;
            Rect.Top = Rect.Top + Index * HeaderRowHeight;
            Rect.Bottom = Rect.Top + HeaderRowHeight;
            DrawRect = Rect;
            SubColumn = Column;
            while (true)
            {
                SubColumn = SubColumn.Title.HeaderLeft(Index);
                if (SubColumn == null)
                {
                    break;
                }
                Rect.Left -= SubColumn.ExpandWidth;
                // For an expanded neighbour, the loop walks its subcolumns from ExpandIndex down
                // to Index + 1 and adds the widths of the ones that are not expanded themselves,
                // so nested expansions are not counted twice.
                if (SubColumn.Expanded)
                {
                    FC = SubColumn.ExpandIndex;
                    FD = SubColumn.Index + 1;
                    if (FD <= FC)
                    {
                        FD--;
                        do
                        {
                            if (!(Column.ExpandIndex >= IndicatorOffset ^ FC >= IndicatorOffset) && !Columns[FC].Expanded)
                            {
                                DrawRect.Left -= Columns[FC].Width + ColLineWidth;
                            }
                            FC--;
                        } while (!(FC == FD));
                    }
                }
                else if (!(Column.ExpandIndex >= IndicatorOffset ^ SubColumn.Index >= IndicatorOffset))
                {
                    DrawRect.Left -= SubColumn.Width + ColLineWidth;
                }
            }
            SubColumn = Column;
            while (true)
            {
                // Neighbours to the right add their whole ExpandWidth to both rectangles. DrawRect
                // grows only for neighbours on the same side of the boundary.
                SubColumn = SubColumn.Title.HeaderRight(Index);
                if (SubColumn == null)
                {
                    break;
                }
                Rect.Right += SubColumn.ExpandWidth;
                if (!(Column.ExpandIndex >= IndicatorOffset ^ SubColumn.Index >= IndicatorOffset))
                {
                    DrawRect.Right += SubColumn.ExpandWidth;
                }
            }
            Result = Rect;
            return Result;
        }

        /// <summary>
        /// Turns a client Y coordinate into a header row within the column's title cell. For
        /// example, a cell top of 4, Y 40, HeaderRowHeight 18 and three header rows give 36 / 18 =
        /// row 2. The result is -1 when there is no column, headers are off, or Y lies outside the
        /// headers.
        /// </summary>
        internal int HeaderRow(int Y, TXColumn Column)
        {
            int Result = -1;
            if (Column != null && (Options & TXDBGridOptions.dgTitleHeaders) != 0)
            {
                Y -= CellRect(DataToRawColumn(Column.Index), Column.Depth()).Top;
                if (Y >= 0 && Y < Column.Title.HeaderRowCount * HeaderRowHeight)
                {
                    Result = Y / HeaderRowHeight;
                }
            }
            return Result;
        }

        internal void InvertRow()
        {
            bool Added = default(bool);
            int Index = default(int);
            // An empty bookmark means no record can be identified, so the selection is left alone.
            string BK = FDataLink.DataSet.Bookmark;
            if (BK != "")
            {
                // FBookmarks is kept sorted. Find returns the insertion index when the bookmark is
                // absent, so the insert keeps the order. The row is selected when absent and
                // unselected when present.
                Added = !FBookmarks.Find(BK, ref Index);
                if (Added)
                {
                    FBookmarks.FList.Insert(Index, BK);
                }
                else
                {
                    FBookmarks.FList.Delete(Index);
                }
                SelectionChanged(Added ? TSelectAction.saSelect : TSelectAction.saUnselect);
            }
        }

        internal bool IsCtl3DStored()
        {
            // Ctl3D is written to the form only when it is neither taken from the parent nor
            // chosen automatically.
            bool Result = !(ParentCtl3D || Ctl3DAuto);
            return Result;
        }

        internal bool IsParentCtl3DStored()
        {
            bool Result = !Ctl3DAuto;
            return Result;
        }

        internal void ReadOrderFields(TReader Reader)
        {
            // The string is read and thrown away so the reader stays aligned for the properties
            // that follow.
            Reader.ReadString();
        }

        internal void RecreateMarkers()
        {
            TBitmap Bmp = default(TBitmap);
            TMarkerStyle MS = default(TMarkerStyle);
            // Automatic styles resolve to a fixed style under themes; otherwise they resolve
            // through a table indexed by FixedStyle.
            if (MarkerStyle == TMarkerStyle.msAuto)
            {
                if (IsGridThemed())
                {
                    MS = TMarkerStyle.msRaisedMild;
                }
                else
                {
                    MS = AutoMarkerStyles.AutoMarkerStyle[(int)FixedStyle];
                }
            }
            else if (MarkerStyle == TMarkerStyle.msAutoGray)
            {
                if (IsGridThemed())
                {
                    MS = TMarkerStyle.msRaisedGray;
                }
                else
                {
                    MS = AutoMarkerStyles.AutoGrayMarkerStyle[(int)FixedStyle];
                }
            }
            else
            {
                MS = MarkerStyle;
            }
            bool Transparent = (MarkerTransparent == TMarkerTransparent.mtAuto) ? (MS < TMarkerStyle.msHighGreen) : (MarkerTransparent == TMarkerTransparent.mtTrue);
            // Transparency and the resolved style are folded into one key and compared with
            // FLoadedStyle. The bitmap is reloaded only when the key changes.
            int Style = ((Transparent ? 1 : 0)*12) + (int)MS;
            if (Style != FLoadedStyle)
            {
                Bmp = new TBitmap();
                try
                {
                    Bmp.LoadFromResourceName("XDBMARKERS", "XDBGrids", System.Reflection.Assembly.GetExecutingAssembly(), null);
                    XDBGrids.Units.XDBGrids.ApplyMarkerStyle(Bmp.Canvas, MS, Transparent);
                    // The old list is freed before it is replaced, so only one marker list is held
                    // at a time.
                    FMarkers.Free(); FMarkers = null;
                    // The images are square with the bitmap's height as their side, and olive
                    // pixels serve as the mask colour.
                    FMarkers = new TImageList(Bmp.Height, Bmp.Height, TImageType.itImage);
                    FMarkers.AddMasked(Bmp, Graphics.clOlive);
                }
                finally
                {
                    Bmp.Free();
                }
                FLoadedStyle = Style;
            }
        }

        internal bool RowScroll()
        {
            // Row scrolling needs both dgRowSelect and dgAlwaysShowEditor set.
            bool Result = ((Options & (TXDBGridOptions.dgRowSelect | TXDBGridOptions.dgAlwaysShowEditor)) == (TXDBGridOptions.dgRowSelect | TXDBGridOptions.dgAlwaysShowEditor));
            return Result;
        }

        internal void SelectRow()
        {
            int Index = default(int);
            string BK = FDataLink.DataSet.Bookmark;
            // Unlike InvertRow, this only adds the bookmark; a row already selected raises no
            // event.
            if (BK != "" && !FBookmarks.Find(BK, ref Index))
            {
                FBookmarks.FList.Insert(Index, BK);
                SelectionChanged(TSelectAction.saSelect);
            }
        }

        internal void SetBiDiMode(TBiDiMode Value)
        {
            if (BiDiMode != Value)
            {
                base.BiDiMode = Value;
                // The window is recreated so the new handle takes the reading order, and the
                // editor is then refreshed to match.
                RecreateWnd();
                InvalidateEditor();
            }
        }

        internal void SetBorderStyle(TBorderStyle Value)
        {
            if (BorderStyle != Value)
            {
                base.BorderStyle = Value;
                UpdateHorzFlatSB();
            }
        }

        internal void SetCtl3D(bool Value)
        {
            if (Value != Ctl3D)
            {
                base.Ctl3D = Value;
                // Setting Ctl3D by hand turns off automatic 3D choice.
                FCtl3DAuto = false;
            }
        }

        internal void SetCtl3DAuto(bool Value)
        {
            if (Value != FCtl3DAuto)
            {
                FCtl3DAuto = Value;
                if (Value)
                {
                    // Turning on automatic mode detaches the setting from the parent before the
                    // border is updated.
                    ParentCtl3D = false;
                }
                if (Value)
                {
                    UpdateBorder(false);
                }
            }
        }

        internal void SetFillerColor(TColor Value)
        {
            if (Value != FFillerColor)
            {
                FFillerColor = Value;
                // Marks the colour as custom, so SetFixedColor stops overwriting it.
                FCustomFillerColor = true;
                // The filler occupies cell 0,0 only when both the indicator and column resizing
                // are on, so it is repainted only then.
                if ((Options & (TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize)) == (TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize))
                {
                    InvalidateCell(0, 0);
                }
            }
        }

        internal void SetFillerIndex(int Value)
        {
            if (Value != FFillerIndex)
            {
                FFillerIndex = Value;
                if ((Options & (TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize)) == (TXDBGridOptions.dgIndicator | TXDBGridOptions.dgColumnResize))
                {
                    InvalidateCell(0, 0);
                }
            }
        }

        internal void SetFillerPopupMenu(TPopupMenu Value)
        {
            if (!Equals(Value, FFillerPopupMenu))
            {
                FFillerPopupMenu = Value;
                // FreeNotification makes the grid hear about the menu's destruction, so it can
                // drop the reference.
                if (Value != null) Value.FreeNotification(this);
            }
        }

        internal void SetFixedColor(TColor Value)
        {
            if (Value != FixedColor)
            {
                // Filler and header colours follow FixedColor until they have been set explicitly.
                if (!FCustomFillerColor)
                {
                    FFillerColor = Value;
                }
                if (!FCustomHeaderColor)
                {
                    FHeaderColor = Value;
                }
                base.FixedColor = Value;
            }
        }

        internal void SetFixedCols(int Value)
        {
            // Negative values are clamped to 0, so assigning -1 leaves no fixed columns.
            if (Value < 0)
            {
                Value = 0;
            }
            if (Value != FFixedCols)
            {
                FFixedCols = Value;
                LayoutChanged();
                InvalidateEditor();
                Synchronize();
            }
        }

        internal void SetFixedStyle(TFixedStyle Value)
        {
            if (Value != FFixedStyle)
            {
                FFixedStyle = Value;
                // Scroll bar styling follows the fixed style only when it is set to inherit it.
                if (ScrollProp.ParentStyle)
                {
                    ScrollProp.AdjustStyle();
                }
                LayoutChanged();
                UpdateBorder(!IsGridThemed());
            }
        }
    }
}
