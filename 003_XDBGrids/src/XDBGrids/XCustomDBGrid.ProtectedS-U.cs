/*
 * Part of the data-aware grid TXCustomDBGrid, which follows a dataset through FDataLink. Scroll
 * and UpdateScrollBar keep the current row, the counters FRecNumber and FRecCount and the vertical
 * scroll bar in step after records move, repainting only the bands that changed where they can.
 * BeginColumnDrag, CheckColumnDrag and EndColumnDrag run in that order during a header drag and
 * share FDragCol, so a column moves only among columns with the same parent. TopLeftChanged copies
 * horizontal scrolling to ManageGrid under the FManagement guard. The remaining members are
 * properties routed to fields or setters, and events that each hold one handler.
 */
namespace XDBGrids
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Borland.Vcl;
	using Borland.Vcl.Units;
	using Borland.Delphi;

	public partial class TXCustomDBGrid : TCustomGrid
	{
		/// <summary>
		/// Reacts to the data link moving by Distance records (negative moves up). It moves the
		/// current-row highlight, advances the record counter, refreshes the scroll bar, and then
		/// either scrolls the existing pixels by whole rows or falls back to a full repaint.
		/// </summary>
		protected internal virtual void Scroll(int Distance)
		{
			// Without a window handle there is nothing to paint or scroll, so the grid state is
			// left untouched.
			if (HandleAllocated())
			{
				int OldRow, RowStep;
				TRect R1, R2;
				OldRow = Row;
				// R1 is taken before UpdateActive can change Row, so it still covers the old
				// current row.
				R1 = BoxRect(0, Row, base.ColCount - 1, Row);
				// RowCount minus FTitleOffset is the number of data rows. When the active buffer
				// record falls at or past that count, more rows are needed before the row can be
				// made current.
				if (FDataLink.ActiveRecord >= RowCount - FTitleOffset)
					UpdateRowCount();
				UpdateActive();
				// The counter moves by the record distance plus however far Row itself shifted.
				// For example, FRecNumber 10, Distance 3 and Row going from 2 to 4 give 10 + 3 + 2
				// = 15. SetupRecNumber ignores the value unless ForcedSequence() holds.
				SetupRecNumber(FRecNumber + Distance + Row - OldRow);
				UpdateScrollBar();
				R2 = BoxRect(0, Row, base.ColCount - 1, Row);
				// The old row is dropped from the pending update region and then re-added, and the
				// new row is added as well. Both bands are redrawn without erasing the background,
				// so the highlight moves from one to the other.
				Windows.ValidateRect(Handle, ref R1);
				Windows.InvalidateRect(Handle, ref R1, false);
				Windows.InvalidateRect(Handle, ref R2, false);
				// A zero distance only moves the highlight. The editor is hidden only when rows
				// actually shift, so it is not left floating over pixels that are about to move.
				if (Distance != 0)
				{
					HideEditor();
					try
					{
						// When InvalidateTile reports true for the column tile, the whole
						// pixel-scrolling block below is skipped.
						if (! InvalidateTile(TImageDraw.idTileCol))
						{
							// A jump longer than one page leaves nothing reusable on screen, and
							// with a stripe colour set the painted rows cannot simply be shifted.
							// In both cases the grid repaints fully. The return still runs the
							// finally block, but it skips the Update call at the end.
							if ((System.Math.Abs(Distance) > VisibleRowCount) || (StripeColor != TColor.clNone))
							{
								Invalidate();
								return;
							}
							// RowStep is the pixel height of one record. For example,
							// DefaultRowHeight 17 plus GridLineWidth 1 gives 18, so Distance 2
							// scrolls the content by -36 pixels, which is up.
							if ((Options & TXDBGridOptions.dgRowLines) != 0)
								RowStep = DefaultRowHeight + GridLineWidth;
							else
								RowStep = DefaultRowHeight;
							// The indicator mark on the previously selected row is invalidated
							// before the pixels move, so a stale copy of it is not carried along
							// by the scroll.
							if ((Options & TXDBGridOptions.dgIndicator) != 0)
							{
								R1 = BoxRect(0, FSelRow, base.ColCount - 1, FSelRow);
								Windows.InvalidateRect(Handle, ref R1, false);
							}
							// The rectangle runs from the first data row (FTitleOffset) down to
							// row 1000 across all columns. It serves as both the scroll area and
							// the clip area, so the title rows stay fixed while the data area
							// slides.
							R1 = BoxRect(0, (int) FTitleOffset, base.ColCount - 1, 1000);
							// SW_INVALIDATE marks the strip uncovered by the scroll as needing
							// paint, so only newly exposed rows are drawn.
							Windows.ScrollWindowEx(Handle, 0, - RowStep * Distance, ref R1, ref R1,
								0, IntPtr.Zero, Windows.SW_INVALIDATE);
							// After scrolling, the indicator cell of the new current row is
							// invalidated so its mark is drawn there.
							if ((Options & TXDBGridOptions.dgIndicator) != 0)
							{
								R1 = BoxRect(0, Row, base.ColCount - 1, Row);
								Windows.InvalidateRect(Handle, ref R1, false);
							}
						}
					}
					finally
					{
						// The finally block brings the editor back with dgAlwaysShowEditor even
						// after the early return or an exception while scrolling.
						if ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0)
							ShowEditor();
					}
				}
				// UpdateLock counts pending update blocks. A synchronous repaint happens only when
				// none are open; otherwise painting waits for the normal paint cycle.
				if (UpdateLock == 0)
					Update();
			}
		}

		/// <summary>
		/// Raises OnRowSelect with the selection action, except while the component is being
		/// destroyed, when handlers could reach objects that are already freed.
		/// </summary>
		protected internal virtual void SelectionChanged(TSelectAction Action)
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0 &&
				FOnRowSelect != null)
				FOnRowSelect(this, Action);
		}

		/// <summary>
		/// Keeps the text only in FEditText; nothing is written to the dataset field here.
		/// </summary>
		protected internal override void SetEditText(int ACol, int ARow, string Value)
		{
			FEditText = Value;
		}

		/// <summary>
		/// The enabled state actually applied is Value and GetDragRows() together, so the grid
		/// stays disabled whenever GetDragRows() is false. The comparison skips the base call and
		/// the repaint when that combined state is unchanged.
		/// </summary>
		protected internal override void SetEnabled(bool Value)
		{
			if (Enabled != (Value && GetDragRows()))
			{
				base.SetEnabled(Value && GetDragRows());
				Invalidate();
			}
		}

		/// <summary>
		/// FRecCount changes only in forced-sequence mode; otherwise the value is ignored.
		/// UpdateScrollBar reads FRecCount in that mode.
		/// </summary>
		protected internal void SetupRecCount(int Value)
		{
			if (ForcedSequence())
				FRecCount = Value;
		}

		/// <summary>
		/// Like SetupRecCount, this writes FRecNumber only when ForcedSequence() holds, so callers
		/// can pass values unconditionally.
		/// </summary>
		protected internal void SetupRecNumber(int Value)
		{
			if (ForcedSequence())
				FRecNumber = Value;
		}

		/// <summary>
		/// Makes the base ShowEditor reachable under the protected internal signature that Scroll
		/// uses.
		/// </summary>
		protected internal void ShowEditor()
		{
			base.ShowEditor();
		}

		/// <summary>
		/// True only when the column collection is in the csCustomized state.
		/// </summary>
		protected internal bool StoreColumns()
		{
			return Columns.State == TDBGridColumnsState.csCustomized;
		}

		/// <summary>
		/// Auto-scroll step used while the mouse is held beyond the grid edge. Vertical moves go
		/// through the data link by whole buffer pages, and any remaining horizontal direction is
		/// passed to the base grid. With an inactive link nothing happens.
		/// </summary>
		protected internal override void TimedScroll(TGridScrollDirection Direction)
		{
			TXGridDataLink DataLink;
			if (FDataLink.Active)
			{
				DataLink = FDataLink;
				if ((Direction & TGridScrollDirection.sdUp) != 0)
				{
					// Moving by -(ActiveRecord + 1) lands one record before the first buffered
					// row. For example, ActiveRecord 3 gives MoveBy(-4). The up flag is then
					// cleared so the base does not scroll rows a second time.
					FDataLink.MoveBy(-DataLink.ActiveRecord - 1);
					Direction &= ~ TGridScrollDirection.sdUp;
				}
				if ((Direction & TGridScrollDirection.sdDown) != 0)
				{
					// Moving by RecordCount - ActiveRecord lands one past the last buffered row.
					// For example, RecordCount 10 and ActiveRecord 3 give MoveBy(7).
					FDataLink.MoveBy(DataLink.RecordCount - DataLink.ActiveRecord);
					Direction &= ~ TGridScrollDirection.sdDown;
				}
				if (Direction != 0)
					base.TimedScroll(Direction);
			}
		}

		/// <summary>
		/// Passes the clicked column to OnTitleClick when a handler is set.
		/// </summary>
		protected internal virtual void TitleClick(TXColumn Column)
		{
			if (FOnTitleClick != null)
				FOnTitleClick(Column);
		}

		/// <summary>
		/// Runs after the top or left visible cell changes. The flat horizontal bar, the titles and
		/// the row tile are refreshed before the base handling runs.
		/// </summary>
		protected internal override void TopLeftChanged()
		{
			UpdateHorzFlatSB();
			InvalidateTitles();
			InvalidateTile(TImageDraw.idTileRow);
			base.TopLeftChanged();
			// FManagement blocks re-entry. Setting ManageGrid.LeftCol can cause a call back into
			// this grid, which then returns here without pushing the value back again.
			if (! FManagement)
			{
				FManagement = true;
				try
				{
					if (ManageGrid != null)
						ManageGrid.LeftCol = ManageGrid.DataToRawColumn(RawToDataColumn(LeftCol));
				}
				finally
				{
					FManagement = false;
				}
				// OnColumnScroll fires only when the left column really changed since the last
				// report, and it reports a data-column index rather than a raw one.
				if (LeftCol != FLastLeftCol)
				{
					FLastLeftCol = LeftCol;
					if (FOnColumnScroll != null)
						FOnColumnScroll(this, RawToDataColumn(FLastLeftCol));
				}
			}
		}

		/// <summary>
		/// Sets up the vertical scroll bar in one of three ways: forced sequence (FRecCount and
		/// FRecNumber), a sequenced dataset (RecordCount and RecNo), or an unsequenced dataset with
		/// a fixed five-step bar. It runs only when the bar style includes vertical, the link is
		/// active and a handle exists.
		/// </summary>
		protected internal virtual unsafe void UpdateScrollBar()
		{
			tagSCROLLINFO OldInfo = default(tagSCROLLINFO);
			tagSCROLLINFO Info;
			TDataSet DataSet;
			TScrollStyle CheckVert;
			CheckVert = FScrollBars;
			// The ordinal range check from ssVertical to ssBoth admits both of those styles and
			// excludes ssNone and ssHorizontal.
			if ((((uint) CheckVert) >= ((uint) TScrollStyle.ssVertical)) && 
				(((uint) CheckVert) <= ((uint) TScrollStyle.ssBoth)) &&
				FDataLink.Active && HandleAllocated())
			{
				DataSet = FDataLink.DataSet;
				// cbSize and fMask must be set before reading. SIF_ALL fetches range, page and
				// position together so the old values can be compared at the end.
				OldInfo.cbSize = unchecked((uint) sizeof(tagSCROLLINFO));
				OldInfo.fMask = Windows.SIF_ALL;
				FlatSB.FlatSB_GetScrollInfo(Handle, Windows.SB_VERT, ref OldInfo);
				Info = OldInfo;
				// Forced mode uses 1-based record numbers kept by the grid itself.
				if (ForcedSequence())
				{
					Info.nMin = 1;
					if ((((uint) FScrollProp.ThumbBar) >= ((uint) TScrollStyle.ssVertical)) && 
						(((uint) FScrollProp.ThumbBar) <= ((uint) TScrollStyle.ssBoth)))
					{
						// With a proportional thumb, the highest reachable position is nMax -
						// nPage + 1. For example, FRecCount 100 and 20 visible rows give nMax 119,
						// so the thumb can reach position 100.
						Info.nPage = unchecked((uint) VisibleRowCount);
						Info.nMax = FRecCount + ((int) Info.nPage) - 1;
					}
					else
					{
						// Without a thumb page, the range is simply 1 to FRecCount.
						Info.nPage = 0;
						Info.nMax = FRecCount;
					}
					// The position is updated only while the dataset state ordinal is at or below
					// dsEdit. At BOF it is 1, or 0 for an empty set through Min(1, FRecCount). At
					// Eof it is FRecCount, so the thumb sits at the ends.
					if (((uint) DataSet.State) <= ((uint) TDataSetState.dsEdit))
					{
						if (FDataLink.BOF)
							SetupRecNumber(System.Math.Min(1, FRecCount));
						else
						{
							if (FDataLink.Eof)
								SetupRecNumber(FRecCount);
						}
						Info.nPos = FRecNumber;
					}
					// When the flat scroll bar auto-hides, it is disabled once every record fits
					// on screen.
					if (FlatSBMode && FFlatSBInit &&
						(((uint) FScrollProp.AutoHidden)) >= (((uint) TScrollStyle.ssVertical)) &&
						(((uint) FScrollProp.AutoHidden)) <= (((uint) TScrollStyle.ssBoth)))
					{
						if (FRecCount <= VisibleRowCount)
							DisableFlatSB(ref Info);
					}
					else
					{
						// Otherwise the range must not be empty. For example, FRecCount 0 without
						// a thumb gives nMin 1 and nMax 0, which becomes nMax 2, so the bar stays
						// visible.
						if (Info.nMin >= Info.nMax)
							Info.nMax = Info.nMin + 1;
					}
				}
				else
				{
					// A sequenced dataset provides its own RecordCount and RecNo, and the same
					// 1-based layout as forced mode is built from them.
					if (DataSet.IsSequenced())
					{
						Info.nMin = 1;
						if ((((uint) FScrollProp.ThumbBar)) >= (((uint) TScrollStyle.ssVertical)) &&
							(((uint) FScrollProp.ThumbBar)) <= (((uint) TScrollStyle.ssBoth)))
						{
							Info.nPage = unchecked((uint) VisibleRowCount);
							Info.nMax = DataSet.RecordCount + ((int) Info.nPage) - 1;
						}
						else
						{
							Info.nPage = 0;
							Info.nMax = DataSet.RecordCount;
						}
						if (((uint) DataSet.State) <= ((uint) TDataSetState.dsEdit))
							Info.nPos = DataSet.RecNo;
						if (FlatSBMode && FFlatSBInit &&
							(((uint) FScrollProp.AutoHidden)) >= (((uint) TScrollStyle.ssVertical)) &&
							(((uint) FScrollProp.AutoHidden)) <= (((uint) TScrollStyle.ssBoth)))
						{
							if (DataSet.RecordCount <= VisibleRowCount)
								DisableFlatSB(ref Info);
						}
						else
						{
							// The same guard against an empty or inverted range as in forced mode.
							if (Info.nMin >= Info.nMax)
								Info.nMax = Info.nMin + 1;
						}
					}
					else
					{
						// With no record numbers available, the bar only shows top, middle or
						// bottom. The range is 0..4, or 0..5 with a page of 2. The position is 0
						// at BOF, nMax at Eof and 2 anywhere else.
						Info.nMin = 0;
						if ((((uint) FScrollProp.ThumbBar)) >= (((uint) TScrollStyle.ssVertical)) &&
							(((uint) FScrollProp.ThumbBar)) <= (((uint) TScrollStyle.ssBoth)))
						{
							Info.nPage = 2;
							Info.nMax = 5;
						}
						else
						{
							Info.nPage = 0;
							Info.nMax = 4;
						}
						if (FDataLink.BOF)
							Info.nPos = 0;
						else
						{
							if (FDataLink.Eof)
								Info.nPos = Info.nMax;
							else
								Info.nPos = 2;
						}
						if (FlatSBMode && FFlatSBInit)
						{
							if ((((uint) FScrollProp.AutoHidden)) >= (((uint) TScrollStyle.ssVertical)) &&
								(((uint) FScrollProp.AutoHidden)) <= (((uint) TScrollStyle.ssBoth)))
							{
								// When fewer rows are shown than the client area could hold, every
								// record is already visible, and the range collapses so the
								// auto-hidden bar can disappear. For example, ClientHeight 220,
								// TitleHeight 20 and RowHeight 20 fit 10 rows, and 7 visible rows
								// set nMax to 0.
								if (VisibleRowCount < ((ClientHeight - TitleHeight) / RowHeight))
									Info.nMax = Info.nMin;
							}
						}
					}
				}
				// SetScrollInfo is called only when range, page or position differ from what the
				// window already has, which avoids needless redraws of the bar.
				if ((Info.nMin != OldInfo.nMin) || (Info.nMax != OldInfo.nMax) ||
					(Info.nPage != OldInfo.nPage) || (Info.nPos != OldInfo.nPos))
					FlatSB.FlatSB_SetScrollInfo(Handle, Windows.SB_VERT, Info, true);
			}
		}

		/// <summary>
		/// A column is right-aligned only when the field-level rule allows it and the column does
		/// not set SuppressRTL.
		/// </summary>
		protected internal bool UseRightToLeftAlignmentForColumn(TXColumn Column)
		{
			return UseRightToLeftAlignmentForField(Column.Field, Column.Alignment) &&
				(Column.SuppressRTL == false);
		}

		/// <summary>
		/// Always false for a left-to-right control; otherwise the decision is left to
		/// DBCtrls.OkToChangeFieldAlignment for the given field and alignment.
		/// </summary>
		protected internal bool UseRightToLeftAlignmentForField(TField AField, TAlignment Alignment)
		{
			bool Result = false;
			if (IsRightToLeft())
				Result = DBCtrls.OkToChangeFieldAlignment(AField, Alignment);
			return Result;
		}

		/// <summary>
		/// Starts a header drag only when roColumnMoving is set and the base grid accepts the drag.
		/// The column at the header depth under the mouse becomes FDragCol, which CheckColumnDrag
		/// and EndColumnDrag then use.
		/// </summary>
		protected internal override bool BeginColumnDrag(ref int Origin, ref int Destination, TPoint MousePt)
		{
			bool Result = false;
			TGridCoord Coord;
			int DragCoord;
			if ((ResizeOptions & TXResizeOptions.roColumnMoving) != 0 &&
				base.BeginColumnDrag(ref Origin, ref Destination, MousePt))
			{
				Coord = MouseCoord(MousePt.X, MousePt.Y);
				DragCoord = Coord.Y;
				FDragCol = ColumnAtDepth(Columns[RawToDataColumn(Origin)], DragCoord);
				if (FDragCol != null)
				{
					// The drag is allowed only when HeaderRow returns a negative value for the
					// mouse Y and FDragCol.
					Result = HeaderRow(MousePt.Y, FDragCol) < 0;
					if (Result)
					{
						// Origin is snapped to FDragCol's raw column, and Destination starts at
						// the same place, so no move is pending until the mouse travels. The
						// editor is invalidated because the drag paints over it.
						int TempIndex = DataToRawColumn(FDragCol.Index);
						if (Origin != TempIndex)
							Origin = TempIndex;
						Destination = Origin;
						InvalidateEditor();
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Limits each drag step to columns at FDragCol's depth with the same ParentColumn, and
		/// scrolls the grid by one column when the target or the mouse reaches an edge. Returning
		/// false makes the base skip the move for that step.
		/// </summary>
		protected internal override bool CheckColumnDrag(ref int Origin, ref int Destination, TPoint MousePt)
		{
			bool Result;
			TXColumn Column;
			int i, Depth;
			TGridDrawInfo DrawInfo = default(TGridDrawInfo);
			Result = base.CheckColumnDrag(ref Origin, ref Destination, MousePt);
			if (Result)
			{
				// FDragCol must have been set by BeginColumnDrag; the depth is read from it on
				// every step.
				Depth = FDragCol.Depth();
				if (Destination != Origin)
				{
					Column = ColumnAtDepth(Columns[RawToDataColumn(Destination)], Depth);
					// If the target belongs to another parent, moving left takes the column just
					// after FDragCol's parent. Moving right walks back by index until a column
					// with the same parent is found.
					if (! object.ReferenceEquals(Column.ParentColumn, FDragCol.ParentColumn))
					{
						if (Destination < Origin)
							Column = Columns[FDragCol.ParentColumn.Index + 1];
						else
						{
							i = Column.Index;
							while (! object.ReferenceEquals(Column.ParentColumn, FDragCol.ParentColumn))
							{
								i--;
								Column = Columns[i];
							}
						}
					}
					// When moving right, the drop point is pushed past every following column
					// whose ancestor at this depth is the target. This way a grouped target column
					// is passed over as a whole, not split.
					if (Column.Index > FDragCol.Index)
					{
						i = Column.Index + 1;
						while ((i < Columns.Count) && (ColumnAtDepth(Columns[i], Depth) == Column))
							i++;
						Column = Columns[i - 1];
					}
					Destination = DataToRawColumn(Column.Index);
				}
				CalcDrawInfo(ref DrawInfo);
				// Dragging left of the first scrollable cell, or holding the mouse over the fixed
				// area, scrolls one column left and reports no move. Update repaints at once so
				// the next check sees the new layout.
				if (((Destination < Origin) && (Destination < DrawInfo.Horz.FirstGridCell)) || 
					((Destination == Origin) && (MousePt.X < DrawInfo.Horz.FixedBoundary)))
				{
					Windows.SendMessage(Handle, Windows.WM_HSCROLL, Windows.SB_LINELEFT, 0);
					Update();
					Result = false;
				}
				else
				{
					// The same rule applies on the right, using the last fully visible cell and
					// the grid boundary.
					if (((Destination > Origin) && (Destination > DrawInfo.Horz.LastFullVisibleCell)) ||
						((Destination == Origin) && (MousePt.X > DrawInfo.Horz.GridBoundary)))
					{
						Windows.SendMessage(Handle, Windows.WM_HSCROLL, Windows.SB_LINERIGHT, 0);
						Update();
						Result = false;
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// FDragCol is cleared after the base finishes, whatever the result, so a later drag cannot
		/// see a stale column.
		/// </summary>
		protected internal override bool EndColumnDrag(ref int Origin, ref int Destination, TPoint MousePt)
		{
			bool Result;
			Result = base.EndColumnDrag(ref Origin, ref Destination, MousePt);
			FDragCol = null;
			return Result;
		}



		/// <summary>
		/// Properties from here on forward to fields, getters or setter methods. Those that go
		/// through a setter may repaint or recompute the layout rather than only store the value.
		/// </summary>
		protected internal TBiDiMode BiDiMode
		{
			get
			{
				TBiDiMode result = GetBiDiMode();
				return result;
			}
			set
			{
				SetBiDiMode(value);
			}
		}
		protected internal TBorderStyle BorderStyle
		{
			get
			{
				TBorderStyle result = GetBorderStyle();
				return result;
			}
			set
			{
				SetBorderStyle(value);
			}
		}
		/// <summary>
		/// Declared new to re-expose the base Col under this visibility; reads and writes go
		/// straight to the base grid.
		/// </summary>
		protected internal new int Col
		{
			get
			{
				int result = base.Col;
				return result;
			}
			set
			{
				base.Col = value;
			}
		}
		protected new internal TColor Color
		{
			get
			{
				TColor result = base.Color ;
				return result;
			}
			set
			{
				base.Color = value;
			}
		}
		/// <summary>
		/// Stored-check methods named stored_X decide whether property X is written when the
		/// component is streamed; this one defers to the base rule.
		/// </summary>
		protected internal bool stored_Color()
		{
			bool result = base.stored_Color();
			return result;
		}
		/// <summary>
		/// Indexed column widths are forwarded unchanged to the base grid; Index is a raw grid
		/// column.
		/// </summary>
		protected internal new int get_ColWidths(int Index)
		{
				int result;
				result = base.get_ColWidths(Index);
				return result;
		}
		protected internal new void set_ColWidths(int Index, int value)
		{
				base.set_ColWidths(Index, value);
		}
		/// <summary>
		/// Reads return the FColumns instance itself; assignment goes through SetColumns.
		/// </summary>
		protected internal TXDBGridColumns Columns
		{
			get
			{
				TXDBGridColumns result = FColumns;
				return result;
			}
			set
			{
				SetColumns(value);
			}
		}
		protected internal new bool Ctl3D
		{
			get
			{
				bool result = GetCtl3D();
				return result;
			}
			set
			{
				SetCtl3D(value);
			}
		}
		/// <summary>
		/// Stored only when IsCtl3DStored allows it.
		/// </summary>
		protected internal bool stored_Ctl3D()
		{
			bool result = IsCtl3DStored();
			return result;
		}
		protected internal bool Ctl3DAuto
		{
			get
			{
				bool result = FCtl3DAuto;
				return result;
			}
			set
			{
				SetCtl3DAuto(value);
			}
		}
		protected internal new int DefaultColWidth
		{
			get
			{
				int result = base.DefaultColWidth;
				return result;
			}
			set
			{
				base.DefaultColWidth = value;
			}
		}
		protected internal bool DefaultDrawing
		{
			get
			{
				bool result = FDefaultDrawing;
				return result;
			}
			set
			{
				FDefaultDrawing = value;
			}
		}
		/// <summary>
		/// Read-only access to the link the grid uses to follow its dataset.
		/// </summary>
		protected internal TXGridDataLink DataLink
		{
			get
			{
				TXGridDataLink result = FDataLink;
				return result;
			}
		}
		/// <summary>
		/// Changing DragRows here only stores the flag. SetEnabled reads GetDragRows when it
		/// combines enabled state.
		/// </summary>
		protected internal bool DragRows
		{
			get
			{
				bool result = FDragRows;
				return result;
			}
			set
			{
				FDragRows = value;
			}
		}
		protected internal TColor EditorColor
		{
			get
			{
				TColor result = FEditorColor;
				return result;
			}
			set
			{
				FEditorColor = value;
			}
		}
		protected internal bool FillerButton
		{
			get
			{
				bool result = FFillerButton;
				return result;
			}
			set
			{
				FFillerButton = value;
			}
		}
		protected new internal TColor FillerColor
		{
			get
			{
				TColor result = FFillerColor ;
				return result;
			}
			set
			{
				SetFillerColor(value);
			}
		}
		/// <summary>
		/// FillerColor is streamed only when FCustomFillerColor is set.
		/// </summary>
		protected internal bool stored_FillerColor()
		{
			bool result = FCustomFillerColor;
			return result;
		}
		protected internal string FillerHint
		{
			get
			{
				string result = FFillerHint;
				return result;
			}
			set
			{
				FFillerHint = value;
			}
		}
		protected internal int FillerIndex
		{
			get
			{
				int result = FFillerIndex;
				return result;
			}
			set
			{
				SetFillerIndex(value);
			}
		}
		protected internal TPopupMenu FillerPopupMenu
		{
			get
			{
				TPopupMenu result = FFillerPopupMenu;
				return result;
			}
			set
			{
				SetFillerPopupMenu(value);
			}
		}
		protected internal TColor FixedColor
		{
			get
			{
				TColor result = base.FixedColor;
				return result;
			}
			set
			{
				SetFixedColor(value);
			}
		}
		protected internal int FixedCols
		{
			get
			{
				int result = FFixedCols;
				return result;
			}
			set
			{
				SetFixedCols(value);
			}
		}
		protected internal TFixedStyle FixedStyle
		{
			get
			{
				TFixedStyle result = FFixedStyle;
				return result;
			}
			set
			{
				SetFixedStyle(value);
			}
		}
		protected internal TFixedTheme FixedTheme
		{
			get
			{
				TFixedTheme result = FFixedTheme;
				return result;
			}
			set
			{
				SetFixedTheme(value);
			}
		}
		protected internal TFocusRect FocusRect
		{
			get
			{
				TFocusRect result = FFocusRect;
				return result;
			}
			set
			{
				SetFocusRect(value);
			}
		}
		protected new internal TFont Font
		{
			get
			{
				TFont result = base.Font;
				return result;
			}
			set
			{
				base.Font = value;
			}
		}
		protected internal TXGridStyle GridStyle
		{
			get
			{
				TXGridStyle result = FGridStyle;
				return result;
			}
			set
			{
				SetGridStyle(value);
			}
		}
		protected new internal TColor HeaderColor
		{
			get
			{
				TColor result = FHeaderColor ;
				return result;
			}
			set
			{
				SetHeaderColor(value);
			}
		}
		/// <summary>
		/// HeaderColor is streamed only when FCustomHeaderColor is set.
		/// </summary>
		protected internal bool stored_HeaderColor()
		{
			bool result = FCustomHeaderColor;
			return result;
		}
		protected internal TFont HeaderFont
		{
			get
			{
				TFont result = FHeaderFont;
				return result;
			}
			set
			{
				SetHeaderFont(value);
			}
		}
		protected internal int HeaderLinesCount
		{
			get
			{
				int result = FHeaderLinesCount;
				return result;
			}
			set
			{
				SetHeaderLinesCount(value);
			}
		}
		/// <summary>
		/// HeaderRowCount and HeaderRowHeight are read-only values kept by other grid code.
		/// </summary>
		protected internal int HeaderRowCount
		{
			get
			{
				int result = FHeaderRowCount;
				return result;
			}
		}
		protected internal int HeaderRowHeight
		{
			get
			{
				int result = FHeaderRowHeight;
				return result;
			}
		}
		protected new internal string Hint
		{
			get
			{
				string result = base.Hint ;
				return result;
			}
			set
			{
				SetHint(value);
			}
		}
		protected internal bool stored_Hint()
		{
			bool result = base.stored_Hint();
			return result;
		}
		protected internal TXHintOptions HintOptions
		{
			get
			{
				TXHintOptions result = FHintOptions;
				return result;
			}
			set
			{
				FHintOptions = value;
			}
		}
		protected internal THotButtons HotButtons
		{
			get
			{
				THotButtons result = FHotButtons;
				return result;
			}
			set
			{
				SetHotButtons(value);
			}
		}
		protected internal TImeMode ImeMode
		{
			get
			{
				TImeMode result = base.ImeMode;
				return result;
			}
			set
			{
				base.ImeMode = value;
			}
		}
		protected internal string ImeName
		{
			[return: TImeName] get
			{
				string result = base.ImeName;
				return result;
			}
			[param: TImeName] set
			{
				base.ImeName = value;
			}
		}
		protected internal string IndicatorHint
		{
			get
			{
				string result = FIndicatorHint;
				return result;
			}
			set
			{
				FIndicatorHint = value;
			}
		}
		protected internal TImageList IndicatorImages
		{
			get
			{
				TImageList result = FIndicatorImages;
				return result;
			}
			set
			{
				SetIndicatorImages(value);
			}
		}
		/// <summary>
		/// Read-only offset kept in FIndicatorOffset.
		/// </summary>
		protected internal byte IndicatorOffset
		{
			get
			{
				byte result = FIndicatorOffset;
				return result;
			}
		}
		protected internal TPopupMenu IndicatorPopupMenu
		{
			get
			{
				TPopupMenu result = FIndicatorPopupMenu;
				return result;
			}
			set
			{
				SetIndicatorPopupMenu(value);
			}
		}
		protected internal int IndicatorWidth
		{
			get
			{
				int result = FIndicatorWidth;
				return result;
			}
			set
			{
				SetIndicatorWidth(value);
			}
		}
		protected internal TInplaceEdit InplaceEditor
		{
			get
			{
				TInplaceEdit result = base.InplaceEditor;
				return result;
			}
		}
		/// <summary>
		/// LayoutLock and UpdateLock expose counters without setters; Scroll consults UpdateLock
		/// before repainting synchronously.
		/// </summary>
		protected internal byte LayoutLock
		{
			get
			{
				byte result = FLayoutLock;
				return result;
			}
		}
		/// <summary>
		/// Writes go through SetLeftCol; TopLeftChanged then reports the change to ManageGrid and
		/// OnColumnScroll.
		/// </summary>
		protected internal int LeftCol
		{
			get
			{
				int result = base.LeftCol;
				return result;
			}
			set
			{
				SetLeftCol(value);
			}
		}
		protected internal int LinesCount
		{
			get
			{
				int result = FLinesCount;
				return result;
			}
			set
			{
				SetLinesCount(value);
			}
		}
		protected internal int LinesCountMax
		{
			get
			{
				int result = FLinesCountMax;
				return result;
			}
			set
			{
				SetLinesCountMax(value);
			}
		}
		protected internal int LinesCountMin
		{
			get
			{
				int result = FLinesCountMin;
				return result;
			}
			set
			{
				SetLinesCountMin(value);
			}
		}
		protected internal TListBorder ListBorder
		{
			get
			{
				TListBorder result = FListBorder;
				return result;
			}
			set
			{
				SetListBorder(value);
			}
		}
		protected new internal TXCustomDBGrid ManageGrid
		{
			get
			{
				TXCustomDBGrid result = FManageGrid ;
				return result;
			}
			set
			{
				SetManageGrid(value);
			}
		}
		/// <summary>
		/// ManageGrid is never streamed, because this check always returns false.
		/// </summary>
		protected internal bool stored_ManageGrid()
		{
			bool result = false;
			return result;
		}
		protected internal TMarkerStyle MarkerStyle
		{
			get
			{
				TMarkerStyle result = FMarkerStyle;
				return result;
			}
			set
			{
				SetMarkerStyle(value);
			}
		}
		protected internal TMarkerTransparent MarkerTransparent
		{
			get
			{
				TMarkerTransparent result = FMarkerTransparent;
				return result;
			}
			set
			{
				SetMarkerTransparent(value);
			}
		}
		protected internal TXCustomDBGrid MasterGrid
		{
			get
			{
				TXCustomDBGrid result = FMasterGrid;
				return result;
			}
			set
			{
				SetMasterGrid(value);
			}
		}
		protected internal TXDBGridOptions Options
		{
			get
			{
				TXDBGridOptions result = FOptions;
				return result;
			}
			set
			{
				SetOptions(value);
			}
		}
		/// <summary>
		/// OrderFields is computed by GetOrderFields on every read rather than held in a field, and
		/// stored_OrderFields keeps it out of streaming.
		/// </summary>
		protected new internal string OrderFields
		{
			get
			{
				string result = GetOrderFields() ;
				return result;
			}
			set
			{
				SetOrderFields(value);
			}
		}
		protected internal bool stored_OrderFields()
		{
			bool result = false;
			return result;
		}
		protected new internal bool ParentCtl3D
		{
			get
			{
				bool result = GetParentCtl3D();
				return result;
			}
			set
			{
				SetParentCtl3D(value);
			}
		}
		protected internal bool stored_ParentCtl3D()
		{
			bool result = IsParentCtl3DStored();
			return result;
		}
		protected internal bool ParentColor
		{
			get
			{
				bool result = base.ParentColor;
				return result;
			}
			set
			{
				base.ParentColor = value;
			}
		}
		protected internal TPopupMenu PopupMenu
		{
			get
			{
				TPopupMenu result = base.PopupMenu;
				return result;
			}
			set
			{
				base.PopupMenu = value;
			}
		}
		protected internal bool ReadOnly
		{
			get
			{
				bool result = FReadOnly;
				return result;
			}
			set
			{
				FReadOnly = value;
			}
		}
		protected internal TXResizeOptions ResizeOptions
		{
			get
			{
				TXResizeOptions result = FResizeOptions;
				return result;
			}
			set
			{
				SetResizeOptions(value);
			}
		}
		protected internal new int Row
		{
			get
			{
				int result = base.Row;
				return result;
			}
			set
			{
				base.Row = value;
			}
		}
		protected internal TScrollStyle ScrollBars
		{
			get
			{
				TScrollStyle result = FScrollBars;
				return result;
			}
			set
			{
				SetScrollBars(value);
			}
		}
		protected internal TXScrollProp ScrollProp
		{
			get
			{
				TXScrollProp result = FScrollProp;
				return result;
			}
			set
			{
				SetScrollProp(value);
			}
		}
		protected internal TColor SelectCellColor
		{
			get
			{
				TColor result = FSelectCellColor;
				return result;
			}
			set
			{
				SetSelectCellColor(value);
			}
		}
		protected internal TColor SelectionColor
		{
			get
			{
				TColor result = FSelectionColor;
				return result;
			}
			set
			{
				SetSelectionColor(value);
			}
		}
		protected internal TColor SelectRowColor
		{
			get
			{
				TColor result = FSelectRowColor;
				return result;
			}
			set
			{
				SetSelectRowColor(value);
			}
		}
		/// <summary>
		/// Exposes the FBookmarks list directly, so callers see the live collection.
		/// </summary>
		protected internal TXBookmarkList SelectedRows
		{
			get
			{
				TXBookmarkList result = FBookmarks;
				return result;
			}
		}
		protected internal TXDBGridSettings Settings
		{
			get
			{
				TXDBGridSettings result = FSettings;
				return result;
			}
			set
			{
				SetSettings(value);
			}
		}
		protected internal bool StretchMode
		{
			get
			{
				bool result = FStretchMode;
				return result;
			}
			set
			{
				SetStretchMode(value);
			}
		}
		protected internal int StretchWidthMax
		{
			get
			{
				int result = FStretchWidthMax;
				return result;
			}
			set
			{
				SetStretchWidthMax(value);
			}
		}
		protected internal int StretchWidthMin
		{
			get
			{
				int result = FStretchWidthMin;
				return result;
			}
			set
			{
				SetStretchWidthMin(value);
			}
		}
		protected internal TColor StripeColor
		{
			get
			{
				TColor result = FStripeColor;
				return result;
			}
			set
			{
				SetStripeColor(value);
			}
		}
		protected internal TFont TitleFont
		{
			get
			{
				TFont result = FTitleFont;
				return result;
			}
			set
			{
				SetTitleFont(value);
			}
		}
		protected internal TImageList TitleImages
		{
			get
			{
				TImageList result = FTitleImages;
				return result;
			}
			set
			{
				SetTitleImages(value);
			}
		}
		protected internal int TitleLinesCount
		{
			get
			{
				int result = FTitleLinesCount;
				return result;
			}
			set
			{
				SetTitleLinesCount(value);
			}
		}
		protected internal TImageList TitleMarkers
		{
			get
			{
				TImageList result = FTitleMarkers;
				return result;
			}
			set
			{
				SetTitleMarkers(value);
			}
		}
		/// <summary>
		/// Read-only; Scroll repaints synchronously only while this is 0.
		/// </summary>
		protected internal byte UpdateLock
		{
			get
			{
				byte result = FUpdateLock;
				return result;
			}
		}
		protected internal int WheelScrollRows
		{
			get
			{
				int result = FWheelScrollRows;
				return result;
			}
			set
			{
				SetWheelScrollRows(value);
			}
		}
		/// <summary>
		/// Each event holds at most one handler. Adding replaces whatever handler was there, and
		/// removing clears the slot only when the given delegate is the same reference. All
		/// accessors are synchronized on the grid instance.
		/// </summary>
		[BrowsableAttribute(false)]
		protected internal event TCalcBoldDaysEvent OnCalcBoldDays
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCalcBoldDays(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnCalcBoldDays(), value))
					set_OnCalcBoldDays(null);
			}
		}
		/// <summary>
		/// The get_ and set_ pairs let code read or assign the handler slot directly, with the same
		/// locking as the event accessors.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCalcBoldDaysEvent get_OnCalcBoldDays()
		{
			TCalcBoldDaysEvent result = FOnCalcBoldDays;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)] protected internal void set_OnCalcBoldDays(TCalcBoldDaysEvent value)
		{
			FOnCalcBoldDays = value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)] protected internal TCalcImageIndexEvent get_OnCalcImageIndex()
		{
			TCalcImageIndexEvent result = FOnCalcImageIndex;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)] protected internal void set_OnCalcImageIndex(TCalcImageIndexEvent value)
		{
			FOnCalcImageIndex = value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMovedEvent get_OnColumnMoved()
		{
			TMovedEvent result = FOnColumnMoved;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnMoved(TMovedEvent value)
		{
			FOnColumnMoved = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TMovedEvent OnColumnMoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnMoved(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColumnMoved(), value))
					set_OnColumnMoved(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColEnter()
		{
			TNotifyEvent result = FOnColEnter;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColEnter(TNotifyEvent value)
		{
			FOnColEnter = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnColEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColEnter(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColEnter(), value))
					set_OnColEnter(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColExit()
		{
			TNotifyEvent result = FOnColExit;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColExit(TNotifyEvent value)
		{
			FOnColExit = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnColExit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColExit(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColExit(), value))
					set_OnColExit(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColumnResize()
		{
			TNotifyEvent result = FOnColumnResize;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnResize(TNotifyEvent value)
		{
			FOnColumnResize = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnColumnResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnResize(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColumnResize(), value))
					set_OnColumnResize(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnEditButtonClick()
		{
			TNotifyEvent result = FOnEditButtonClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnEditButtonClick(TNotifyEvent value)
		{
			FOnEditButtonClick = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnEditButtonClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnEditButtonClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnEditButtonClick(), value))
					set_OnEditButtonClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnFillerClick()
		{
			TNotifyEvent result = FOnFillerClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnFillerClick(TNotifyEvent value)
		{
			FOnFillerClick = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnFillerClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnFillerClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnFillerClick(), value))
					set_OnFillerClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnIndicatorClick()
		{
			TNotifyEvent result = FOnIndicatorClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnIndicatorClick(TNotifyEvent value)
		{
			FOnIndicatorClick = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnIndicatorClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnIndicatorClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnIndicatorClick(), value))
					set_OnIndicatorClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnOrderChanged()
		{
			TNotifyEvent result = FOnOrderChanged;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnOrderChanged(TNotifyEvent value)
		{
			FOnOrderChanged = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnOrderChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnOrderChanged(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnOrderChanged(), value))
					set_OnOrderChanged(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnRowResize()
		{
			TNotifyEvent result = FOnRowResize;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnRowResize(TNotifyEvent value)
		{
			FOnRowResize = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnRowResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnRowResize(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnRowResize(), value))
					set_OnRowResize(null);
			}
		}
		/// <summary>
		/// Declared after its get_ and set_ pair, but it follows the same single-handler rule as
		/// the other events.
		/// </summary>
		[BrowsableAttribute(false)]
		protected internal event TCalcImageIndexEvent OnCalcImageIndex
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCalcImageIndex(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnCalcImageIndex(), value))
					set_OnCalcImageIndex(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCellHintEvent get_OnCellHint()
		{
			TCellHintEvent result = FOnCellHint;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCellHint(TCellHintEvent value)
		{
			FOnCellHint = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TCellHintEvent OnCellHint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCellHint(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnCellHint(), value))
					set_OnCellHint(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TColGetTextEvent get_OnColGetText()
		{
			TColGetTextEvent result = FOnColGetText;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColGetText(TColGetTextEvent value)
		{
			FOnColGetText = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TColGetTextEvent OnColGetText
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColGetText(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColGetText(), value))
					set_OnColGetText(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TColSetTextEvent get_OnColSetText()
		{
			TColSetTextEvent result = FOnColSetText;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColSetText(TColSetTextEvent value)
		{
			FOnColSetText = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TColSetTextEvent OnColSetText
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColSetText(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColSetText(), value))
					set_OnColSetText(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TColumnMovingEvent get_OnColumnMoving()
		{
			TColumnMovingEvent result = FOnColumnMoving;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnMoving(TColumnMovingEvent value)
		{
			FOnColumnMoving = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TColumnMovingEvent OnColumnMoving
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnMoving(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColumnMoving(), value))
					set_OnColumnMoving(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TColumnScrollEvent get_OnColumnScroll()
		{
			TColumnScrollEvent result = FOnColumnScroll;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnScroll(TColumnScrollEvent value)
		{
			FOnColumnScroll = value;
		}
		/// <summary>
		/// The handler receives a data-column index, as raised in TopLeftChanged.
		/// </summary>
		[BrowsableAttribute(false)]
		protected internal event TColumnScrollEvent OnColumnScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColumnScroll(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColumnScroll(), value))
					set_OnColumnScroll(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnCellClick()
		{
			TDBGridClickEvent result = FOnCellClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCellClick(TDBGridClickEvent value)
		{
			FOnCellClick = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TDBGridClickEvent OnCellClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCellClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnCellClick(), value))
					set_OnCellClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnColExpand()
		{
			TDBGridClickEvent result = FOnColExpand;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColExpand(TDBGridClickEvent value)
		{
			FOnColExpand = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TDBGridClickEvent OnColExpand
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnColExpand(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnColExpand(), value))
					set_OnColExpand(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnExpandClick()
		{
			TDBGridClickEvent result = FOnExpandClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnExpandClick(TDBGridClickEvent value)
		{
			FOnExpandClick = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TDBGridClickEvent OnExpandClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnExpandClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnExpandClick(), value))
					set_OnExpandClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnTitleClick()
		{
			TDBGridClickEvent result = FOnTitleClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnTitleClick(TDBGridClickEvent value)
		{
			FOnTitleClick = value;
		}
		/// <summary>
		/// TitleClick invokes this handler with the column alone.
		/// </summary>
		[BrowsableAttribute(false)]
		protected internal event TDBGridClickEvent OnTitleClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnTitleClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnTitleClick(), value))
					set_OnTitleClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDrawColumnCellEvent get_OnDrawColumnCell()
		{
			TDrawColumnCellEvent result = FOnDrawColumnCell;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawColumnCell(TDrawColumnCellEvent value)
		{
			FOnDrawColumnCell = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TDrawColumnCellEvent OnDrawColumnCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnDrawColumnCell(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnDrawColumnCell(), value))
					set_OnDrawColumnCell(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDrawDataCellEvent get_OnDrawDataCell()
		{
			TDrawDataCellEvent result = FOnDrawDataCell;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawDataCell(TDrawDataCellEvent value)
		{
			FOnDrawDataCell = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TDrawDataCellEvent OnDrawDataCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnDrawDataCell(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnDrawDataCell(), value))
					set_OnDrawDataCell(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal THeaderClickEvent get_OnHeaderClick()
		{
			THeaderClickEvent result = FOnHeaderClick;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnHeaderClick(THeaderClickEvent value)
		{
			FOnHeaderClick = value;
		}
		[BrowsableAttribute(false)]
		protected internal event THeaderClickEvent OnHeaderClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnHeaderClick(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnHeaderClick(), value))
					set_OnHeaderClick(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TPaintColumnCellEvent get_OnPaintColumnCell()
		{
			TPaintColumnCellEvent result = FOnPaintColumnCell;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnPaintColumnCell(TPaintColumnCellEvent value)
		{
			FOnPaintColumnCell = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TPaintColumnCellEvent OnPaintColumnCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnPaintColumnCell(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnPaintColumnCell(), value))
					set_OnPaintColumnCell(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRowSelectEvent get_OnRowSelect()
		{
			TRowSelectEvent result = FOnRowSelect;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnRowSelect(TRowSelectEvent value)
		{
			FOnRowSelect = value;
		}
		/// <summary>
		/// SelectionChanged raises this, except while the component is being destroyed.
		/// </summary>
		[BrowsableAttribute(false)]
		protected internal event TRowSelectEvent OnRowSelect
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnRowSelect(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnRowSelect(), value))
					set_OnRowSelect(null);
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TXDBGridLayoutEvent get_OnLayout()
		{
			TXDBGridLayoutEvent result = FOnLayout;
			return result;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnLayout(TXDBGridLayoutEvent value)
		{
			FOnLayout = value;
		}
		[BrowsableAttribute(false)]
		protected internal event TXDBGridLayoutEvent OnLayout
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnLayout(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (object.ReferenceEquals(get_OnLayout(), value))
					set_OnLayout(null);
			}
		}
		/// <summary>
		/// Font streaming follows the base grid's rule unchanged.
		/// </summary>
		protected internal bool stored_Font()
		{
			bool result = base.stored_Font();
			return result;
		}
	}
}
