/*
 * Public grid operations that drive a data-aware grid through its data link, its column collection
 * and its canvas. Cells are drawn from field text plus an optional image, and menus are chosen by
 * where the mouse was clicked. Paired nesting counters (grid, position and order updates) save the
 * dataset's bookmark and screen row on the first call and restore them through GotoPosition when
 * the last call returns. Range selection walks the dataset record by record between the selection
 * anchor and the current row. StretchGrid spreads the client width over the columns in proportion
 * to their base widths while keeping min and max limits.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;
#pragma warning disable CS0109 // Das Member verdeckt zwar kein zugriffbaren Member, enthält aber das Schlüsselwort "new".
#pragma warning disable CS9113 // Der unused-Parameter ist nicht lesbar.

namespace XDBGrids
{
	public partial class TXCustomDBGrid : TCustomGrid
	{

		#region Methods
		public TXColumn ColumnByName([In] string FieldName, [DefaultParameterValue(0)] int FromIndex /* = 0 */)
		{
			TXColumn Result;
			// The match is case-insensitive and starts at FromIndex. A miss raises the
			// field-not-found grid error rather than returning null.
			Result = FindColumn(FieldName, FromIndex);
			if (Result == null) {
				XDBGrids.Units.XDBGrids.RaiseGridError(Borland.Vcl.Units.SysUtils.Format(Borland.Vcl.Units.DBConsts.SFieldNotFound, FieldName));
			}
			return Result;
		}

		public void DefaultDrawDataCell([In] TRect Rect, TField Field, TGridDrawState State)
		{
			// With no field, an empty left-aligned string is still written, so the cell background
			// is painted over.
			TAlignment CellAlignment = TAlignment.taLeftJustify;
			string S = "";
			if (Field != null) {
				CellAlignment = Field.Alignment;
				S = Field.DisplayText;
			}
			XDBGrids.Units.XDBGrids.WriteText(Canvas, Rect, 2, 2, S, CellAlignment, UseRightToLeftAlignmentForField(Field, CellAlignment), true, true, TVAlignment.tvCenter);
		}

		public void DefaultDrawColumnCell([In] TRect Rect, int DataCol, TXColumn Column, TGridDrawState State)
		{
			int Margin;
			int N = 0;
			string S;
			System.MarshalByRefObject G;
			// The 1-pixel margin is used only for fixed cells when both column and row lines are
			// on, and only that case may be drawn themed.
			if ((State & TGridDrawState.gdFixed) != 0 && (Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) == (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) {
				Margin = 1;
			} else {
				Margin = 2;
			}
			bool Themed = Margin == 1 && IsGridThemed();
			if (Column.Field != null) {
				if (Column.ShowBlob) {
					// For memo fields shown as blobs, AsString gives the memo's contents instead
					// of its display text.
					switch (Column.Field.DataType) {
						case TFieldType.ftMemo:
						case TFieldType.ftFmtMemo:
							S = ColGetText(Column, Column.Field.AsString, TTextKind.tkDisplay);
							break;
						default:
							S = ColGetText(Column, Column.Field.DisplayText, TTextKind.tkDisplay);
							break;
					}
				} else {
					S = ColGetText(Column, Column.Field.DisplayText, TTextKind.tkDisplay);
				}
			} else {
				S = ColGetText(Column, "", TTextKind.tkDisplay);
			}
			TBitmap CheckBoxBitmap = null;
			TGraphic BlobBitmap = null;
			try {
				// The graphic is chosen in this order: the image list entry (its index can be
				// adjusted by CalcImageIndex), then the checkbox image, then the blob graphic.
				// Bitmaps created through the ref parameters are owned here and freed in the
				// finally block.
				if (Column.Images == null) {
					G = null;
				} else {
					N = Column.GetImageIndex();
					CalcImageIndex(Column, ref N);
					G = Column.GetImage(N, ref CheckBoxBitmap);
				}
				if (G == null) {
					if (Column.CheckBox) {
						G = Column.GetCheckBoxImage(ref CheckBoxBitmap);
					} else {
						if (Column.ShowBlob) {
							G = Column.GetGraphicImage(ref BlobBitmap);
						} else {
							G = null;
						}
					}
				}
				var VBkColor = Canvas.Brush.Color;
				// PaintColumnCell can change the background colour and replace or clear the
				// graphic through its ref parameters, so the brush colour is written back
				// afterwards.
				PaintColumnCell(Rect, DataCol, Column, FHighlight, FSelections, ref VBkColor, Canvas.Font, ref G);
				Canvas.Brush.Color = VBkColor;
				if (G != null) {
					XDBGrids.Units.XDBGrids.DrawImage(Canvas, Rect, G, Column.Alignment, UseRightToLeftAlignmentForColumn(Column), Column.VAlignment, Column.ImageDraw, Column.ImageOffsetX, Column.ImageOffsetY, Column.QuickDraw, Column.Transparent, Themed);
				}
				// A clear brush keeps the text from painting over a wallpaper image or a themed
				// background.
				if (G != null && Column.Wallpaper || Themed) {
					Canvas.Brush.Style = TBrushStyle.bsClear;
				}
				// Text is skipped when an image fills the cell, unless the image is a wallpaper
				// behind the text.
				if (G == null || Column.Wallpaper) {
					XDBGrids.Units.XDBGrids.WriteText(Canvas, Rect, Margin, Margin, S, Column.Alignment, UseRightToLeftAlignmentForColumn(Column), Column.Ellipsis, Column.WordWrap, Column.VAlignment);
				}
			} finally {
				CheckBoxBitmap?.Free();
				BlobBitmap?.Free();
			}
		}

		public override void DefaultHandler(ref object Msg)
		{
			TPopupMenu AMenu = null;
			bool Handled = false;
			var VMessage = Borland.Vcl.Units.Messages.UnwrapMessage(Msg);
			// Only a right-button release at run time is handled here. Anything else goes straight
			// to the base handler.
			if (VMessage.Msg == Borland.Vcl.Units.Messages.WM_RBUTTONUP && (ComponentState & TComponentState.csDesigning) == 0) {
				var VMouse = new TWMMouse(VMessage);
				AMenu = null;
				var VCoord = MouseCoord(VMouse.XPos, VMouse.YPos);
				// Both coordinates are negative when the click hit no cell, and then the control's
				// own popup menu is used. Left of the indicator offset, the title row gets the
				// filler menu and data rows get the indicator menu.
				if (VCoord.X < 0 && VCoord.Y < 0) {
					AMenu = PopupMenu;
				} else if (VCoord.X < FIndicatorOffset) {
					if (VCoord.Y < FTitleOffset) {
						AMenu = FillerPopupMenu;
					} else {
						AMenu = IndicatorPopupMenu;
					}
				} else {
					if (VCoord.Y < FTitleOffset) {
						// A title menu is offered only when the click cannot start a column drag
						// (fixed column, moving off, or resize and title drag not both set). With
						// title headers on, the click must also miss every header band, so
						// HeaderRow must be negative.
						if ((VCoord.X < FIndicatorOffset + FFixedCols || (ResizeOptions & TXResizeOptions.roColumnMoving) == 0 || (Options & (TXDBGridOptions.dgColumnResize | TXDBGridOptions.dgTitleDrag)) != (TXDBGridOptions.dgColumnResize | TXDBGridOptions.dgTitleDrag)) && ((Options & TXDBGridOptions.dgTitleHeaders) == 0 || HeaderRow(VMouse.YPos, Columns[RawToDataColumn(VCoord.X)]) < 0)) {
							AMenu = Columns[RawToDataColumn(VCoord.X)].Title.PopupMenu;
						}
					} else {
						AMenu = Columns[RawToDataColumn(VCoord.X)].PopupMenu;
					}
				}
				if (AMenu?.AutoPopup == true) {
					// The editor is hidden while the menu is open and shown again afterwards when
					// dgAlwaysShowEditor is set, even if Popup throws.
					SendCancelMode(null);
					HideEditor();
					try {
						AMenu.PopupComponent = this;
						var VPoint = ClientToScreen(Borland.Vcl.Units.Windows.SmallPointToPoint(VMouse.Pos));
						AMenu.Popup(VPoint.X, VPoint.Y);
					} finally {
						if ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0) {
							ShowEditor();
						}
					}
					VMessage.Result = 1;
				} else if ((Options & TXDBGridOptions.dgAlwaysShowEditor) != 0) {
					ShowEditor();
				}
				// Any click in the title rows counts as handled, as does any chosen menu even if
				// it is not auto-popup, so the base handler is skipped for those.
				Handled = AMenu != null || VCoord.Y < FTitleOffset;
			}
			if (!Handled) {
				base.DefaultHandler(ref Msg);
			}
		}

		public TColor DefaultEditorColor()
		{
			TColor Result = TColor.clInfoBk;
			return Result;
		}

		public TColor DefaultSelectCellColor()
		{
			TColor Result = TColor.clHighlight;
			return Result;
		}

		public TColor DefaultSelectionColor()
		{
			TColor Result = TColor.clGradientActiveCaption;
			return Result;
		}

		public TColor DefaultSelectRowColor()
		{
			TColor Result = TColor.clGradientInactiveCaption;
			return Result;
		}

		public TColor DefaultStripeColor()
		{
			TColor Result;
			Result = TColor.clBtnHighlight;
			// If the button highlight has the same RGB value as the window colour, stripes would
			// be invisible, so the 3D light colour is used instead.
			if (Borland.Vcl.Units.Graphics.ColorToRGB(Result) == Borland.Vcl.Units.Graphics.ColorToRGB(TColor.clWindow)) {
				Result = TColor.cl3DLight;
			}
			return Result;
		}

		public void DisableGrid()
		{
			// Calls nest. Only the first one saves the bookmark and screen row and disables the
			// dataset's controls. The finally block still records and clears Enabled if the
			// dataset calls throw.
			FGridDisabled++;
			if (FGridDisabled == 1) {
				try {
					if (FDataLink.Active) {
						var VDataSet = FDataLink.DataSet;
						FGridBookmark = VDataSet.Bookmark;
						FGridPosition = Position;
						VDataSet.DisableControls();
					}
				} finally {
					FDrawEnabled = Enabled;
					Enabled = false;
				}
			}
		}

		public void DisablePosition()
		{
			// Nests like DisableGrid but leaves Enabled alone. The saved bookmark and row are
			// restored by the matching EnablePosition.
			FPositionDisabled++;
			if (FPositionDisabled == 1 && FDataLink.Active) {
				var VDataSet = FDataLink.DataSet;
				FLastBookmark = VDataSet.Bookmark;
				FLastPosition = Position;
				VDataSet.DisableControls();
			}
		}

		public bool DropDownMenu(TXColumn Column, bool Title, [DefaultParameterValue(null)] TPopupMenu PopupMenu /* = nil */)
		{
			// An explicit menu wins. Otherwise, title versus data row and a null column choose
			// between the filler, indicator, title drop-down and column drop-down menus.
			if (PopupMenu == null) {
				if (Title) {
					if (Column == null) {
						PopupMenu = FillerPopupMenu;
					} else {
						PopupMenu = Column.Title.DropDownMenu;
					}
				} else {
					if (Column == null) {
						PopupMenu = IndicatorPopupMenu;
					} else {
						PopupMenu = Column.DropDownMenu;
					}
				}
			}
			if (PopupMenu != null) {
				SendCancelMode(null);
				if (Title) {
					HideEditor();
				}
				try {
					PopupMenu.PopupComponent = this;
					var VPoint = DropDownPoint(Column, Title);
					PopupMenu.Popup(VPoint.X, VPoint.Y);
				} finally {
					if (Title && (Options & TXDBGridOptions.dgAlwaysShowEditor) != 0) {
						ShowEditor();
					}
				}
			}
			// Returns true when a menu was found and popped up, and false when there was nothing
			// to show.
			bool Result = PopupMenu != null;
			return Result;
		}

		public TPoint DropDownPoint(TXColumn Column, bool Title)
		{
			// The anchor is the cell's left edge, or its right edge in right-to-left mode, just
			// below the title or the current row.
			bool Right = this.UseRightToLeftAlignment();
			TPoint Result;
			if (Column == null) {
				if (!Right) {
					Result.X = 0;
				} else {
					Result.X = ClientWidth;
				}
				if (Title) {
					Result.Y = TitleHeight;
				} else {
					Result.Y = CellRect(0, Row).Bottom + RowLineWidth;
				}
			} else {
				TRect rc;
				TXColumn Brother = default(TXColumn);
				if (Title) {
					rc = CalcTitleRect(Column, Column.Depth(), ref Brother);
				} else {
					rc = CellRect(DataToRawColumn(Column.Index), Row);
				}
				if (!Right) {
					Result.X = rc.Left;
				} else {
					Result.X = rc.Right;
				}
				Result.Y = rc.Bottom + RowLineWidth;
			}
			// Outside themed fixed cells, the point moves one line width toward the cell and up
			// one row line. For example, a cell whose left edge is 100 with a 1-pixel line gives X
			// = 99.
			if (!IsGridThemed() || FixedTheme == TFixedTheme.ftDefault || !Title && Column != null && Column.Index >= FixedCols) {
				if (!Right) {
					Result.X = Result.X - ColLineWidth;
				} else {
					Result.X = Result.X + ColLineWidth;
				}
				Result.Y = Result.Y - RowLineWidth;
			}
			// The result is in screen coordinates, as PopupMenu.Popup expects.
			Result = ClientToScreen(Borland.Vcl.Units.Types.Point(Result.X, Result.Y));
			return Result;
		}

		public void EnableGrid()
		{
			// Extra calls with the counter already at zero are ignored. Only the outermost call
			// restores the record, and it enables the dataset's controls even if GotoPosition
			// throws.
			if (FGridDisabled != 0) {
				FGridDisabled--;
				if (FGridDisabled == 0) {
					try {
						if (FDataLink.Active) {
							var VDataSet = FDataLink.DataSet;
							try {
								GotoPosition(FGridPosition, FGridBookmark);
							} finally {
								VDataSet.EnableControls();
							}
						}
					} finally {
						// The Enabled value captured by the first DisableGrid is restored even if
						// the dataset calls fail.
						Enabled = FDrawEnabled;
					}
				}
			}
		}

		public void EnablePosition([DefaultParameterValue(false)] bool UseCurrentRec /* = false */)
		{
			if (FPositionDisabled != 0) {
				FPositionDisabled--;
				if (FPositionDisabled == 0 && FDataLink.Active) {
					var VDataSet = FDataLink.DataSet;
					try {
						// FScrollLock stays raised during the restore and is lowered in the
						// finally block.
						FScrollLock++;
						// With UseCurrentRec, the record the caller moved to is kept, but it is
						// placed at the screen row saved by DisablePosition.
						if (UseCurrentRec) {
							FLastBookmark = VDataSet.Bookmark;
						}
						GotoPosition(FLastPosition, FLastBookmark);
					} finally {
						VDataSet.EnableControls();
						FScrollLock--;
					}
				}
			}
		}

		public void BeginOrderUpdate()
		{
			// Only the outermost call takes a snapshot of OrderFields and starts the update.
			if (FOrderChangeLock == 0) {
				FLockOrderFields = OrderFields;
				BeginUpdate();
			}
			FOrderChangeLock++;
		}

		public void EndOrderUpdate()
		{
			if (FOrderChangeLock != 0) {
				FOrderChangeLock--;
				// When the outermost End sees OrderFields differ from the snapshot, it records the
				// new value and fires OrderChanged, unless the component is still loading.
				if (FOrderChangeLock <= 0) {
					EndUpdate();
					if (OrderFields != FLockOrderFields) {
						FLastOrderFields = OrderFields;
						if ((ComponentState & TComponentState.csLoading) == 0) {
							OrderChanged();
						}
					}
				}
			}
		}

		public override bool ExecuteAction(TBasicAction Action)
		{
			// A null data link means the action is not handled.
			bool Result = DataLink != null && DataLink.ExecuteAction(Action);
			return Result;
		}

		public TXColumn FindColumn([In] string FieldName, [Optional][DefaultParameterValue(0)] int FromIndex /* = 0 */)
		{
			TXColumn Result;
			int I = FromIndex;
			while (I < Columns.Count) {
				Result = Columns[I];
				if (Borland.Vcl.Units.SysUtils.AnsiCompareText(Result.FieldName, FieldName) == 0) {
					return Result;
				}
				I++;
			}
			Result = null;
			return Result;
		}

		public bool ForcedSequence()
		{
			bool Result = (Options & TXDBGridOptions.dgForceSequence) != 0 && FDataLink.Active;
			return Result;
		}

		public bool GotoPosition(int Position, [DefaultParameterValue("")] string Bookmark /* = "" */)
		{
			TXGridDataLink DataLink;
			bool Result = false;
			if (FDataLink.Active) {
				DataLink = FDataLink;
				// The row is clamped to 0 through RecordCount - 1. With 10 records, 15 becomes 9
				// and -3 becomes 0. An empty link gives Min(x, -1) = -1, which then becomes 0.
				Position = XDBGrids.Units.XDBGrids.Max(0, XDBGrids.Units.XDBGrids.Min(Position, DataLink.RecordCount - 1));
				// An empty bookmark falls back to the current record, so the call just moves that
				// record to the requested screen row.
				if (string.IsNullOrEmpty(Bookmark)) {
					Bookmark = DataLink.DataSet.Bookmark;
				}
				if (!string.IsNullOrEmpty(Bookmark)) {
					bool Valid;
					// The bookmark string is copied to unmanaged ANSI memory for the pointer-based
					// dataset calls and freed in the finally block, whether or not the jump
					// succeeds.
					nint BookmarkPtr = Marshal.StringToHGlobalAnsi(Bookmark);
					try {
						Valid = DataLink.DataSet.BookmarkValid(BookmarkPtr);
						if (Valid) {
							// ActiveRecord is set before the jump so the bookmarked record lands
							// on that buffer row. The non-public InternalGotoBookmark is reached
							// by reflection.
							DataLink.ActiveRecord = Position;
							DataLink.DataSet.GetType().InvokeMember("InternalGotoBookmark", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.ExactBinding, null, DataLink.DataSet, new [] {(object)BookmarkPtr});
						}
					} finally {
						Marshal.FreeHGlobal(BookmarkPtr);
					}
					if (Valid) {
						// The exact resync reloads the buffer around the new position. The method
						// returns true only when the bookmark was valid.
						DataLink.DataSet.Resync(TResyncMode.rmExact);
						Result = true;
					}
				}
			}
			return Result;
		}

		public bool GridDisabled()
		{
			bool Result = FGridDisabled > 0;
			return Result;
		}

		public override void Invalidate()
		{
			// Repaints are dropped while FInvalidateLock is non-zero, unless the control is double
			// buffered.
			if (DoubleBuffered || FInvalidateLock == 0) {
				base.Invalidate();
			}
		}

		public void InvertAll()
		{
			if (FDataLink.Active) {
				var VDataSet = FDataLink.DataSet;
				VDataSet.CheckBrowseMode();
				// The current record and screen row are saved first and restored afterwards, so
				// walking every record leaves the view where it was.
				DisablePosition();
				try {
					VDataSet.First();
					while (!VDataSet.Eof) {
						InvertRow();
						VDataSet.Next();
					}
				} finally {
					EnablePosition(false);
				}
			}
		}

		public void InvertRows()
		{
			if (FDataLink.Active) {
				var VDataSet = FDataLink.DataSet;
				VDataSet.CheckBrowseMode();
				DisablePosition();
				try {
					// With no anchor, the current record becomes the anchor, so the range is just
					// this one row.
					if (string.IsNullOrEmpty(FSelectionAnchor)) {
						FSelectionAnchor = VDataSet.Bookmark;
					}
					// The sign of CompareRows picks the direction. The walk goes backward while it
					// is positive, stopping at Bof, and forward while it is negative, stopping at
					// Eof. The final check handles the row where it reaches zero.
					if (CompareRows() > 0) {
						do {
							InvertRow();
							VDataSet.Prior();
							if (VDataSet.Bof) {
								break;
							}
						} while (CompareRows() > 0);
					} else if (CompareRows() < 0) {
						do {
							InvertRow();
							VDataSet.Next();
						} while (!VDataSet.Eof && CompareRows() < 0);
					}
					if (CompareRows() == 0) {
						InvertRow();
					}
				} finally {
					EnablePosition(false);
				}
			}
		}

		public bool IsGridThemed()
		{
			bool Result = ThemesEnabled() && FixedTheme != TFixedTheme.ftNone;
			return Result;
		}

		public TGridCoord MouseCoord(int X, int Y)
		{
			TGridCoord Result;
			int C;
			Result = base.MouseCoord(X, Y);
			C = RawToDataColumn(Result.X);
			if (C >= 0 && C < Columns.Count) {
				// Out-of-range data columns keep the raw X. Otherwise X becomes the raw index of
				// the column that ColumnAtDepth returns for this row.
				Result.X = DataToRawColumn(ColumnAtDepth(Columns[C], Result.Y).Index);
			}
			return Result;
		}

		public int MouseWheelScrollRows()
		{
			int Result = 1;
			// A positive setting is a fixed count and zero uses the system wheel setting. A
			// negative setting scrolls one buffer page when the link is active, and otherwise 1.
			if (FWheelScrollRows > 0) {
				Result = FWheelScrollRows;
			} else if (FWheelScrollRows == 0) {
				Result = Borland.Vcl.Units.Controls.Mouse.WheelScrollLines;
			} else if (DataLink != null && DataLink.Active) {
				Result = DataLink.BufferCount;
			}
			return Result;
		}

		public bool PositionDisabled()
		{
			bool Result = FPositionDisabled > 0;
			return Result;
		}

		public void SelectAll()
		{
			if (FDataLink.Active) {
				var DataSet = FDataLink.DataSet;
				DataSet.CheckBrowseMode();
				DisablePosition();
				try {
					// The list is cleared and then refilled with one bookmark per record in
					// dataset order, with a SelectionChanged notice for each change.
					FBookmarks.FList.Clear();
					SelectionChanged(TSelectAction.saClear);
					DataSet.First();
					while (!DataSet.Eof) {
						FBookmarks.FList.Add(DataSet.Bookmark);
						SelectionChanged(TSelectAction.saSelect);
						DataSet.Next();
					}
				} finally {
					EnablePosition(false);
				}
				// The anchor is set after EnablePosition, so it is the bookmark of the record
				// restored there.
				SelectionAnchor = DataSet.Bookmark;
			}
		}

		public void SelectRows()
		{
			if (FDataLink.Active) {
				var VDataSet = FDataLink.DataSet;
				VDataSet.CheckBrowseMode();
				DisablePosition();
				try {
					if (string.IsNullOrEmpty(FSelectionAnchor)) {
						FSelectionAnchor = VDataSet.Bookmark;
					}
					if (CompareRows() > 0) {
						do {
							SelectRow();
							VDataSet.Prior();
							if (VDataSet.Bof) {
								break;
							}
						} while (CompareRows() > 0);
					} else if (CompareRows() < 0) {
						do {
							SelectRow();
							VDataSet.Next();
						} while (!VDataSet.Eof && CompareRows() < 0);
					}
					if (CompareRows() == 0) {
						SelectRow();
					}
				} finally {
					EnablePosition(false);
				}
			}
		}

		public void SetupOrderFields(string Value)
		{
			// The counter is raised only while OrderFields is assigned, and it is lowered again
			// even if the setter throws.
			FOrderChangeLock++;
			try {
				OrderFields = Value;
			} finally {
				FOrderChangeLock--;
			}
		}

		public void StretchGrid()
		{
			TXColumn AColumn;
			int I;
			TXColumn Column;
			int ColWidth;
			int W;
			int DeltaG;
			int DeltaC;
			int ClientW;
			int SubsetW;
			bool LockChanged, ReCalc;
			// FStretching blocks re-entry while column widths are being assigned. The early return
			// for zero base width still clears it through the finally block.
			if (FStretchActive && !FStretching) {
				FStretching = true;
				try {
					int LW = ColLineWidth;
					// Available width is the client width minus the indicator and its line when
					// the indicator is on, minus one line per showing column.
					ClientW = ClientWidth - ((Options & TXDBGridOptions.dgIndicator) != 0 ? 1 : 0) * (IndicatorWidth + LW);
					SubsetW = 0;
					for (I = 0; I < Columns.Count; I++) {
						Column = Columns[I];
						if (Column.Showing) {
							ClientW = ClientW - LW;
							SubsetW = SubsetW + Column.FBaseWidth;
							Column.FLockWidth = 0;
						}
					}
					if (SubsetW <= 0) {
						return;
					}
					ReCalc = true;
					// Each pass sizes every unlocked column as base * ClientW / SubsetW, using the
					// values from the start of the pass. A column outside its own limit, or the
					// grid-wide limit, is locked at that limit: 1 own min, 2 own max, 3 grid min,
					// 4 grid max. Its base width and clamped width then leave the shared pool.
					// Passes repeat until nothing new locks or the pool runs out.
					do {
						DeltaG = ClientW;
						DeltaC = SubsetW;
						LockChanged = false;
						for (I = 0; I < Columns.Count; I++) {
							AColumn = Columns[I];
							if (AColumn.Showing && AColumn.FLockWidth == 0) {
								ColWidth = AColumn.FBaseWidth * DeltaG / DeltaC;
								if (AColumn.WidthMin > -1 && ColWidth < AColumn.WidthMin) {
									SubsetW = SubsetW - AColumn.FBaseWidth;
									ClientW = ClientW - AColumn.WidthMin;
									LockChanged = true;
									AColumn.FLockWidth = 1;
								} else if (AColumn.WidthMax > -1 && ColWidth > AColumn.WidthMax) {
									SubsetW = SubsetW - AColumn.FBaseWidth;
									ClientW = ClientW - AColumn.WidthMax;
									LockChanged = true;
									AColumn.FLockWidth = 2;
								} else if (AColumn.WidthMin <= -1 && StretchWidthMin > -1 && ColWidth < StretchWidthMin) {
									SubsetW = SubsetW - AColumn.FBaseWidth;
									ClientW = ClientW - StretchWidthMin;
									LockChanged = true;
									AColumn.FLockWidth = 3;
								} else if (AColumn.WidthMax <= -1 && StretchWidthMax > -1 && ColWidth > StretchWidthMax) {
									SubsetW = SubsetW - AColumn.FBaseWidth;
									ClientW = ClientW - StretchWidthMax;
									LockChanged = true;
									AColumn.FLockWidth = 4;
								}
							}
						}
						// This runs once. If every column got locked but space is left, the
						// minimum locks (1 and 3) are released so those columns can share the
						// surplus.
						if (ReCalc && SubsetW <= 0 && ClientW > 0) {
							ReCalc = false;
							LockChanged = false;
							for (I = 0; I < Columns.Count; I++) {
								Column = Columns[I];
								if (Column.Showing && Column.FLockWidth == 1) {
									SubsetW = SubsetW + Column.FBaseWidth;
									ClientW = ClientW + Column.WidthMin;
									LockChanged = true;
									Column.FLockWidth = 0;
								} else if (Column.Showing && Column.FLockWidth == 3) {
									SubsetW = SubsetW + Column.FBaseWidth;
									ClientW = ClientW + StretchWidthMin;
									LockChanged = true;
									Column.FLockWidth = 0;
								}
							}
						}
					} while (!(!LockChanged || ClientW <= 0 || SubsetW <= 0));
					FGridWidth = ClientW;
					FColsWidth = SubsetW;
					// Remaining columns take shares of what is left, and each one's share is taken
					// out before the next, so rounding leftovers go to later columns and the
					// widths add up to ClientW. For example, 300 pixels with bases 100/100/100 and
					// the first capped at 50 gives 50, 125 and 125.
					for (I = 0; I < Columns.Count; I++) {
						Column = Columns[I];
						if (Column.Showing) {
							if (Column.FLockWidth == 1) {
								W = Column.WidthMin;
							} else if (Column.FLockWidth == 2) {
								W = Column.WidthMax;
							} else if (Column.FLockWidth == 3) {
								W = StretchWidthMin;
							} else if (Column.FLockWidth == 4) {
								W = StretchWidthMax;
							} else if (ClientW <= 0) {
								if (StretchWidthMin > -1) {
									W = StretchWidthMin;
								} else {
									W = 0;
								}
							} else if (SubsetW <= 0) {
								W = 0;
							} else {
								W = Column.FBaseWidth * ClientW / SubsetW;
								SubsetW = SubsetW - Column.FBaseWidth;
								ClientW = ClientW - W;
							}
							if (Column.Width != W) {
								Column.Width = W;
							}
						}
					}
				} finally {
					FStretching = false;
				}
				// When all columns fit in the client area, the scroll position is reset to
				// FixedCols + 1.
				if (LeftCol > FixedCols + 1 && ColumnsWidth <= ClientWidth) {
					LeftCol = FixedCols + 1;
				}
			}
		}

		public void Synchronize()
		{
			// FManagement marks the managed grid as being updated, so a call back from it stops at
			// this check. The recursive Synchronize passes the state down a chain of managed
			// grids.
			if (ManageGrid != null && !ManageGrid.FManagement) {
				ManageGrid.FManagement = true;
				try {
					// Only the columns the two grids share, by index, are copied. Expanded is
					// copied only when both columns can expand.
					int EndI = XDBGrids.Units.XDBGrids.Min(Columns.Count, ManageGrid.Columns.Count) - 1;
					int I = 0;
					if (EndI >= I) {
						EndI++;
						do {
							if (Columns[I].Expandable && ManageGrid.Columns[I].Expandable) {
								ManageGrid.Columns[I].Expanded = Columns[I].Expanded;
							}
							ManageGrid.Columns[I].Visible = Columns[I].Visible;
							ManageGrid.Columns[I].Width = Columns[I].TrueWidth;
							I++;
						} while (I != EndI);
					}
					ManageGrid.IndicatorWidth = IndicatorWidth;
					ManageGrid.FixedCols = FixedCols;
					ManageGrid.BiDiMode = BiDiMode;
					// LeftCol is converted through the data column index, because the raw offsets
					// of the two grids may differ.
					ManageGrid.LeftCol = ManageGrid.DataToRawColumn(RawToDataColumn(LeftCol));
					ManageGrid.Synchronize();
				} finally {
					ManageGrid.FManagement = false;
				}
			}
		}

		public bool ThemesEnabled()
		{
			bool Result;
			if (Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled) {
				Result = true;
			} else {
				Result = false;
			}
			return Result;
		}

		public void UnselectAll()
		{
			SelectedRows.Clear();
			// An empty anchor makes the next range operation start at the current record.
			SelectionAnchor = "";
		}

		public void UnselectRows()
		{
			if (FDataLink.Active) {
				var VDataSet = FDataLink.DataSet;
				VDataSet.CheckBrowseMode();
				DisablePosition();
				try {
					if (string.IsNullOrEmpty(FSelectionAnchor)) {
						FSelectionAnchor = VDataSet.Bookmark;
					}
					if (CompareRows() > 0) {
						do {
							UnselectRow();
							VDataSet.Prior();
							if (VDataSet.Bof) {
								break;
							}
						} while (CompareRows() > 0);
					} else if (CompareRows() < 0) {
						do {
							UnselectRow();
							VDataSet.Next();
						} while (!VDataSet.Eof && CompareRows() < 0);
					}
					if (CompareRows() == 0) {
						UnselectRow();
					}
				} finally {
					EnablePosition(false);
				}
			}
		}

		public override bool UpdateAction(TBasicAction Action)
		{
			bool Result = DataLink != null && DataLink.UpdateAction(Action);
			return Result;
		}

		public void UpdateDesigner()
		{
			base.UpdateDesigner();
		}

		public virtual void UpdateSequence()
		{
			if (ForcedSequence()) {
				var VDataSet = FDataLink.DataSet;
				VDataSet.CheckBrowseMode();
				int VPosition;
				// The bookmark and screen row are taken before counting, because MoveBy travels to
				// both ends of the dataset.
				string VBookmark = VDataSet.Bookmark;
				VPosition = Position;
				VDataSet.DisableControls();
				try {
					FScrollLock++;
					FRecCount = 0;
					FRecNumber = 0;
					if (!VDataSet.IsEmpty()) {
						// MoveBy returns the signed number of records moved. At record 4 of 10 it
						// returns -3, so RecNumber = 4. Moving forward from the first record then
						// returns 9, so RecCount = 10. An empty dataset leaves both at 0.
						FRecNumber = -VDataSet.MoveBy(-int.MaxValue) + 1;
						FRecCount = VDataSet.MoveBy(int.MaxValue) + 1;
						GotoPosition(VPosition, VBookmark);
					}
				} finally {
					VDataSet.EnableControls();
					FScrollLock--;
				}
			}
		}

		public bool ValidFieldIndex(int FieldIndex)
		{
			// The index is valid only when the data link maps it to a non-negative index.
			bool Result = DataLink.GetMappedIndex(FieldIndex) >= 0;
			return Result;
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public int ColLineWidth
		{
			get
			{
				int Result = GetColLineWidth();
				return Result;
			}
		}

		[Browsable(false)]
		public int ColumnsWidth
		{
			get
			{
				int Result = GetColumnsWidth();
				return Result;
			}
		}

		[Browsable(false)]
		public int DataRowCount
		{
			get
			{
				int Result = GetDataRowCount();
				return Result;
			}
		}

		[Browsable(false)]
		public new bool DoubleBuffered
		{
			get
			{
				bool Result = base.DoubleBuffered;
				return Result;
			}
			set
			{
				base.DoubleBuffered = value;
			}
		}

		[Browsable(false)]
		public new bool EditorMode
		{
			get
			{
				bool Result = base.EditorMode;
				return Result;
			}
			set
			{
				base.EditorMode = value;
			}
		}

		[Browsable(false)]
		public bool ExpandHeader
		{
			get
			{
				bool Result = FExpandHeader;
				return Result;
			}
			set
			{
				FExpandHeader = value;
			}
		}

		[Browsable(false)]
		public int FieldCount
		{
			get
			{
				int Result = GetFieldCount();
				return Result;
			}
		}

		/// <summary>
		/// The indexer appears as Fields to other .NET languages.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Fields")]
		public TField this[int FieldIndex]
		{
			get
			{
				TField Result = GetFields(FieldIndex);
				return Result;
			}
		}

		[Browsable(false)]
		public int FixedColsWidth
		{
			get
			{
				int Result = GetFixedColsWidth();
				return Result;
			}
		}

		[Browsable(false)]
		public bool FlatSBMode
		{
			get
			{
				bool Result = FFlatSBMode;
				return Result;
			}
		}

		[Browsable(false)]
		public TImageList Indicators
		{
			get
			{
				TImageList Result = GetIndicators();
				return Result;
			}
		}

		[Browsable(false)]
		public TShiftState LastShiftState
		{
			get
			{
				var Result = FLastShiftState;
				return Result;
			}
		}

		[Browsable(false)]
		public TImageList Markers
		{
			get
			{
				TImageList Result = GetMarkers();
				return Result;
			}
		}

		[Browsable(false)]
		public int Position
		{
			get
			{
				int Result = GetPosition();
				return Result;
			}
			set
			{
				SetPosition(value);
			}
		}

		[Browsable(false)]
		public int RecCount
		{
			get
			{
				int Result = GetRecCount();
				return Result;
			}
		}

		[Browsable(false)]
		public int RecNumber
		{
			get
			{
				int Result = GetRecNumber();
				return Result;
			}
			set
			{
				SetRecNumber(value);
			}
		}

		[Browsable(false)]
		public int RowHeight
		{
			get
			{
				int Result = GetRowHeight();
				return Result;
			}
		}

		[Browsable(false)]
		public int RowLineWidth
		{
			get
			{
				int Result = GetRowLineWidth();
				return Result;
			}
		}
		#endregion


	}

}
