/*
 * Paints and drives the data-aware grid's cells and editors. DrawCell sorts each cell into an
 * indicator or filler cell, a title cell or a data cell. For data rows it points
 * FDataLink.ActiveRecord at the painted row, with FRowNumber holding the offset, so that field
 * text, selection state and image indexes come from that row; finally blocks restore both.
 * Data-cell colour is built from highlight, current-row, stripe, multiselect and cell-selection
 * colours and recorded in FSelections, which goes to PaintColumnCell before default image and text
 * drawing and the DrawDataCell and DrawColumnCell events. The other members map columns and fields
 * to edit limit, mask, style and text, route clicks to events or drop-down menus, unwind the
 * layout and update locks, and invalidate rows, borders, the scroll-bar corner or the whole grid.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Vcl;

namespace XDBGrids
{
	public partial class TXCustomDBGrid : Borland.Vcl.TCustomGrid
	{
		/// <summary>
		/// The base grid calls this for each cell with raw grid coordinates. The raw values are
		/// kept in FPaintCell, then turned into data coordinates by subtracting FTitleOffset and
		/// FIndicatorOffset, so a negative ACol is the indicator column and a negative ARow a title
		/// row. Example: with one title row and an indicator, raw cell (1,1) becomes data column 0,
		/// data row 0.
		/// </summary>
		protected internal override void DrawCell (int ACol, int ARow, Borland.Vcl.TRect ARect, Borland.Vcl.TGridDrawState AState)
		{
			// DrawCellFrame carries the rectangle, state and frame settings through the helper
			// calls, which take it by ref.
			DrawCellFrame cell = default(DrawCellFrame);
			cell.AState = AState;
			cell.ARect = ARect;
			cell.ARow = ARow;
			cell.ACol = ACol;
			// While the component is loading, only the background is filled; columns and data link
			// are not consulted.
			if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csLoading) != 0) {
				Canvas.Brush.Color = Color;
				Canvas.FillRect(cell.ARect);
			}
			else {
				FPaintCell.X = cell.ACol;
				FPaintCell.Y = cell.ARow;
				cell.ARow = cell.ARow - FTitleOffset;
				cell.ACol = cell.ACol - FIndicatorOffset;
				// With several title rows, the top-left corner cell is stretched over the whole
				// title height, from 0 to TitleHeight minus one grid line.
				if (FTitleOffset > 1 && cell.ARow < 0 && cell.ACol < 0) {
					cell.ARect.Top = 0;
					cell.ARect.Bottom = TitleHeight - RowLineWidth;
				}
				cell.BR_Shift = false;
				cell.IsThemed = false;
				// Fixed cells with both column and row lines get a 1-pixel inset frame whose edge
				// flags depend on FFixedStyle. FrameOffs, the text margin later passed to
				// WriteText, is 1 here and 2 for all other cells.
				if ((cell.AState & Borland.Vcl.TGridDrawState.gdFixed) != 0 && (Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) == (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) {
					Borland.Vcl.Units.Windows.InflateRect(ref cell.ARect, -1, -1);
					cell.FrameOffs = 1;
					cell.TL_Flags = (FFixedStyle == TFixedStyle.fsFlat || FFixedStyle == TFixedStyle.fsMild) ? Borland.Vcl.Units.Windows.BF_SOFT : 0;
					cell.BR_Flags = (FFixedStyle >= TFixedStyle.fsThin3D) ? Borland.Vcl.Units.Windows.BF_FLAT : 0;
					cell.BR_Shift = FFixedStyle >= TFixedStyle.fsExtra3D || FFixedStyle == TFixedStyle.fsSoft;
					cell.IsThemed = IsGridThemed();
					cell.FirstRow = true;
				}
				else
					cell.FrameOffs = 2;
				// FixFrame applies only to right-to-left painting of fixed cells with column lines
				// and a 3D or absent border, and never when themed; for the leftmost fixed column
				// the rect then moves one pixel right.
				cell.FixFrame = Canvas.CanvasOrientation == Borland.Vcl.TCanvasOrientation.coRightToLeft && (cell.AState & Borland.Vcl.TGridDrawState.gdFixed) != 0 && (Ctl3D || BorderStyle == Borland.Vcl.TBorderStyle.bsNone) && (Options & TXDBGridOptions.dgColLines) != 0 && !cell.IsThemed;
				if (cell.FixFrame && cell.ACol == -FIndicatorOffset)
					++cell.ARect.Left;
				// Indicator column: ARow < 0 is the filler cell above it, painted with
				// FillerColor; the rows below use FixedColor.
				if ((cell.AState & Borland.Vcl.TGridDrawState.gdFixed) != 0 && cell.ACol < 0) {
					if (cell.ARow < 0)
						Canvas.Brush.Color = FillerColor;
					else
						Canvas.Brush.Color = FixedColor;
					if (cell.IsThemed)
						DrawThemedFixedCell(ref cell, this, Canvas, cell.ARect, null, true);
					else
						Canvas.FillRect(cell.ARect);
					if (cell.ARow < 0) {
						// While the filler is pressed and no column is tracked, the image is
						// offset one pixel. It is shifted back afterwards so the frame drawn at
						// the end uses the original rect.
						if (FPressed && FTrackCol == null)
							OffsetTitleRect(ref cell, ref cell.ARect, 1, 1);
						// A non-negative FFillerIndex picks from FTitleImages; a value below -1
						// maps to Indicators index Abs(FFillerIndex)-2, e.g. -3 gives 1. Images
						// are centred: for a rect from 10 to 30 and image width 16, the left edge
						// is 20-8=12.
						if (FFillerIndex > -1 && FTitleImages != null && FFillerIndex < FTitleImages.Count)
							XDBGrids.Units.XDBGrids.DrawImages(FTitleImages, Canvas, cell.ARect, ((cell.ARect.Left + cell.ARect.Right) >> 1) - (FTitleImages.Width >> 1), ((cell.ARect.Top + cell.ARect.Bottom) >> 1) - (FTitleImages.Height >> 1), FFillerIndex, false, cell.IsThemed);
						else
							if ((FFillerIndex < -1 && Math.Abs(FFillerIndex) - 2 < Indicators.Count))
							XDBGrids.Units.XDBGrids.DrawImages(Indicators, Canvas, cell.ARect, ((cell.ARect.Left + cell.ARect.Right) >> 1) - (Indicators.Width >> 1), ((cell.ARect.Top + cell.ARect.Bottom) >> 1) - (Indicators.Height >> 1), Math.Abs(FFillerIndex) - 2, (Math.Abs(FFillerIndex) - 2 <= 5), cell.IsThemed);
						if (FPressed && FTrackCol == null)
							OffsetTitleRect(ref cell, ref cell.ARect, -1, -1);
					}
					// Selection and anchor state are read with the link moved to the painted row.
					// The previous active record is restored in finally, so an exception cannot
					// leave the link on the wrong row.
					if (DataLink != null && DataLink.Active && cell.ARow >= 0) {
						int oldActive = FDataLink.ActiveRecord;
						bool rowSelected;
						bool isAnchor;
						try {
							FDataLink.ActiveRecord = cell.ARow;
							FRowNumber = cell.ARow - oldActive;
							rowSelected = IsCurrentRowSelected(this);
							isAnchor = IsSelectionAnchor(this);
						}
						finally {
							FDataLink.ActiveRecord = oldActive;
							FRowNumber = 0;
						}
						// Arrow is the starting mark. With a dataset, the current row gets an
						// edit, insert or multi-arrow mark by dataset state; other rows get a
						// multi-dot when selected and no mark otherwise.
						int indicator = XDBGrids.Units.XDBGrids.iiArrow;
						if (FDataLink.DataSet != null) {
							if (cell.ARow == FDataLink.ActiveRecord) {
								switch (FDataLink.DataSet.State) {
								case Borland.Vcl.TDataSetState.dsEdit:
									indicator = XDBGrids.Units.XDBGrids.iiEdit;
									break;
								case Borland.Vcl.TDataSetState.dsInsert:
									indicator = XDBGrids.Units.XDBGrids.iiInsert;
									break;
								case Borland.Vcl.TDataSetState.dsBrowse:
									if (rowSelected)
										indicator = XDBGrids.Units.XDBGrids.iiMultiArrow;
									break;
								default:
									break;
								}
							}
							else {
								if (rowSelected)
									indicator = XDBGrids.Units.XDBGrids.iiMultiDot;
								else
									indicator = XDBGrids.Units.XDBGrids.iiClear;
							}
						}
						// The selection anchor turns an empty mark into an anchor mark and a
						// multi-dot into a multi-anchor; other marks stay.
						if (isAnchor) {
							if (indicator == XDBGrids.Units.XDBGrids.iiClear)
								indicator = XDBGrids.Units.XDBGrids.iiAnchor;
							else
								if (indicator == XDBGrids.Units.XDBGrids.iiMultiDot)
								indicator = XDBGrids.Units.XDBGrids.iiMultiAnchor;
						}
						// CalcImageIndex gets its own row-positioned window so an override can
						// read the painted row and change the mark; the null column identifies the
						// indicator cell.
						oldActive = FDataLink.ActiveRecord;
						try {
							this.FDataLink.ActiveRecord = cell.ARow;
							FRowNumber = cell.ARow - oldActive;
							CalcImageIndex(null, ref indicator);
						}
						finally {
							FDataLink.ActiveRecord = oldActive;
							FRowNumber = 0;
						}
						// The mark is drawn only when dgIndicatorMarkOff is clear and the final
						// index lies inside Indicators, so a negative index from CalcImageIndex
						// suppresses it.
						if (((Options & TXDBGridOptions.dgIndicatorMarkOff) == 0) && indicator >= 0 && indicator < Indicators.Count)
							XDBGrids.Units.XDBGrids.DrawImages(Indicators, Canvas, cell.ARect, ((cell.ARect.Left + cell.ARect.Right) >> 1) - (Indicators.Width >> 1), ((cell.ARect.Top + cell.ARect.Bottom) >> 1) - (Indicators.Height >> 1), indicator, indicator <= 5, cell.IsThemed);
						// FSelRow records the raw grid row of the current record.
						if (cell.ARow == FDataLink.ActiveRecord)
							FSelRow = cell.ARow + FTitleOffset;
					}
				}
				else {
					TXColumn column;
					TCanvas canvas = Canvas;
					// Data and title cells. A hidden column paints nothing and returns before
					// DrawFixedFrame as well.
					column = Columns[cell.ACol];
					if (!column.Showing)
						return;
					if ((cell.AState & Borland.Vcl.TGridDrawState.gdFixed) == 0) {
						canvas.Font = column.Font;
						canvas.Brush.Color = column.Color;
					}
					else {
						canvas.Font = column.Font;
						canvas.Brush.Color = FixedColor;
					}
					// The themed background is drawn here only for data rows. Title rows go to
					// PaintFixedColumnCell with the raw title row index.
					if (cell.ARow >= 0 & cell.IsThemed)
						DrawThemedFixedCell(ref cell, this, Canvas, cell.ARect, null, false);
					if (cell.ARow < 0)
						PaintFixedColumnCell(ref cell, this, cell.ACol, cell.ARow + FTitleOffset, column, ref cell.AState);
					else if (FDataLink == null || !FDataLink.Active) {
						if (!cell.IsThemed)
							canvas.FillRect(cell.ARect);
					}
					else {
						string text;
						// Columns with SuppressRTL are drawn with the rect flipped back to
						// left-to-right on a right-to-left canvas; the outer finally undoes the
						// flip.
						bool suppressRTL = (column.SuppressRTL && (canvas.CanvasOrientation == Borland.Vcl.TCanvasOrientation.coRightToLeft));
						if (suppressRTL)
							FlipOrientation(this, ref cell.ARect, false);
						try {
							int oldActive = FDataLink.ActiveRecord;
							try {
								// Up to the inner finally, the link points at the painted row, so
								// Field reads, IsCurrentRowSelected and CalcImageIndex all see
								// that row. oldActive is the current record, so ARow == oldActive
								// marks the current row.
								FDataLink.ActiveRecord = cell.ARow;
								FRowNumber = cell.ARow - oldActive;
								if (column.Field != null) {
									// With ShowBlob, memo fields show their contents through
									// AsString rather than DisplayText. A column without a field
									// still passes an empty string through ColGetText.
									if (column.ShowBlob) {
										Borland.Vcl.TFieldType fieldType;
										fieldType = column.Field.DataType;
										if (fieldType == Borland.Vcl.TFieldType.ftMemo || fieldType == Borland.Vcl.TFieldType.ftFmtMemo)
											text = ColGetText(column, column.Field.AsString, TTextKind.tkDisplay);
										else
											text = ColGetText(column, column.Field.DisplayText, TTextKind.tkDisplay);
									}
									else
										text = ColGetText(column, column.Field.DisplayText, TTextKind.tkDisplay);
								}
								else
									text = ColGetText(column, "", TTextKind.tkDisplay);
								// When HighlightCell is false, the brush is chosen in this order:
								// current-row colour, then stripe colour on odd data rows, else
								// Color. clNone disables a colour and clDefault uses the matching
								// Default method.
								FHighlight = HighlightCell(cell.ACol, cell.ARow, text, cell.AState);
								if (FHighlight) {
									canvas.Brush.Color = Borland.Vcl.Units.Graphics.clHighlight;
									canvas.Font.Color = Borland.Vcl.Units.Graphics.clHighlightText;
								}
								else {
									if ((cell.AState & Borland.Vcl.TGridDrawState.gdFixed) == 0) {
										if (SelectRowColor != Borland.Vcl.Units.Graphics.clNone && cell.ARow == oldActive) {
											if (SelectRowColor != Borland.Vcl.Units.Graphics.clDefault)
												canvas.Brush.Color = SelectRowColor;
											else
												canvas.Brush.Color = DefaultSelectRowColor();
										}
										else
											if (StripeColor != Borland.Vcl.Units.Graphics.clNone) {
											if ((cell.ARow & 1) != 0) {
												if (StripeColor != Borland.Vcl.Units.Graphics.clDefault)
													canvas.Brush.Color = StripeColor;
												else
													canvas.Brush.Color = DefaultStripeColor();
											}
											else
												canvas.Brush.Color = Color;
											// A brush that resolves to RGB 0xC0C0C0 is replaced by
											// 0xE8E8E8.
											if (Borland.Vcl.Units.Graphics.ColorToRGB(canvas.Brush.Color) == 0xC0C0C0)
												canvas.Brush.Color = (Borland.Vcl.TColor)0xE8E8E8;
										}
									}
								}
								if (!this.DrawEnabled ())
									canvas.Font.Color = Borland.Vcl.Units.Graphics.clGrayText;
								// FSelections is rebuilt for every cell as flags: selected cell in
								// a focused or always-show grid (skipped during an update lock
								// unless row select), current row, multi-selected row, fixed cell,
								// and striped row. PaintColumnCell receives these flags.
								FSelections = 0;
								if ((cell.AState & Borland.Vcl.TGridDrawState.gdSelected) != 0) {
									if ((Options & TXDBGridOptions.dgAlwaysShowSelection) != 0 || Focused())
										if (UpdateLock == 0 || (Options & TXDBGridOptions.dgRowSelect) != 0)
											FSelections = FSelections | TSelections.slCellSelected;
								}
								if (cell.ARow == oldActive)
									FSelections = FSelections | TSelections.slRowSelected;
								if (IsCurrentRowSelected(this))
									FSelections = FSelections | TSelections.slMultiSelected;
								if ((cell.AState & Borland.Vcl.TGridDrawState.gdFixed) != 0)
									FSelections = FSelections | TSelections.slCellFixed;
								if (StripeColor != Borland.Vcl.Units.Graphics.clNone && (cell.ARow & 1) != 0)
									FSelections = FSelections | TSelections.slRowStriped;
								// On highlighted multi-selected rows, the highlight colour is
								// replaced by the current-row colour or by SelectionColor.
								if (FHighlight && (FSelections & TSelections.slMultiSelected) != 0) {
									if (SelectRowColor != Borland.Vcl.Units.Graphics.clNone && cell.ARow == oldActive) {
										if (SelectRowColor != Borland.Vcl.Units.Graphics.clDefault)
											canvas.Brush.Color = SelectRowColor;
										else
											canvas.Brush.Color = DefaultSelectRowColor();
									}
									else
										if (SelectionColor != Borland.Vcl.Units.Graphics.clNone) {
										if (SelectionColor != Borland.Vcl.Units.Graphics.clDefault)
											canvas.Brush.Color = SelectionColor;
										else
											canvas.Brush.Color = DefaultSelectionColor();
									}
								}
								// A highlighted selected cell uses SelectCellColor when set.
								// Otherwise, outside a multiselection, it falls back to the normal
								// row colouring and the column's font colour.
								if (FHighlight && (FSelections & TSelections.slCellSelected) != 0) {
									if (SelectCellColor != Borland.Vcl.Units.Graphics.clNone) {
										if (SelectCellColor != Borland.Vcl.Units.Graphics.clDefault)
											canvas.Brush.Color = SelectCellColor;
										else
											canvas.Brush.Color = DefaultSelectCellColor();
									}
									else
										if ((FSelections & TSelections.slMultiSelected) == 0) {
										if (SelectRowColor != Borland.Vcl.Units.Graphics.clNone && cell.ARow == oldActive) {
											if (SelectRowColor != Borland.Vcl.Units.Graphics.clDefault)
												canvas.Brush.Color = SelectRowColor;
											else
												canvas.Brush.Color = DefaultSelectRowColor();
										}
										else
											if (StripeColor != Borland.Vcl.Units.Graphics.clNone) {
											if ((cell.ARow & 1) != 0) {
												if (StripeColor != Borland.Vcl.Units.Graphics.clDefault)
													canvas.Brush.Color = StripeColor;
												else
													canvas.Brush.Color = DefaultStripeColor();
											}
											else
												canvas.Brush.Color = Color;
											if (Borland.Vcl.Units.Graphics.ColorToRGB(canvas.Brush.Color) == 0xC0C0C0)
												canvas.Brush.Color = (Borland.Vcl.TColor)0xE8E8E8;
										}
										else
											canvas.Brush.Color = column.Color;
										canvas.Font.Color = column.Font.Color;
									}
								}
								// Default drawing picks at most one image: the column's image list
								// with its index adjusted by CalcImageIndex, else a check box,
								// else a blob graphic. The bitmap and graphic out-parameters are
								// freed here in finally.
								if (FDefaultDrawing) {
									Borland.Vcl.TBitmap bitmap = null;
									Borland.Vcl.TGraphic graphic = null;
									System.MarshalByRefObject image;
									try {
										if (column.Images != null) {
											int imageIndex = column.GetImageIndex();
											CalcImageIndex(column, ref imageIndex);
											image = column.GetImage(imageIndex, ref bitmap);
										}
										else
											image = null;
										if (image == null) {
											if (column.CheckBox)
												image = column.GetCheckBoxImage(ref bitmap);
											else
												if (column.ShowBlob)
												image = column.GetGraphicImage(ref graphic);
											else
												image = null;
										}
										// PaintColumnCell may change the brush colour and the
										// image by ref; the returned colour is written back before
										// drawing.
										Borland.Vcl.TColor brushColor = canvas.Brush.Color;
										PaintColumnCell(cell.ARect, cell.ACol, column, FHighlight, FSelections, ref brushColor, canvas.Font, ref image);
										canvas.Brush.Color = brushColor;
										if (image != null)
											XDBGrids.Units.XDBGrids.DrawImage(Canvas, cell.ARect, image, column.Alignment, UseRightToLeftAlignmentForColumn(column), column.VAlignment, column.ImageDraw, column.ImageOffsetX, column.ImageOffsetY, column.QuickDraw, column.Transparent, cell.IsThemed);
										// Text is skipped when an image was drawn, unless
										// Wallpaper is set. In that case, and for themed cells,
										// the brush is cleared so the text does not paint over the
										// image or theme.
										if ((image != null && column.Wallpaper) || cell.IsThemed)
											canvas.Brush.Style = Borland.Vcl.TBrushStyle.bsClear;
										if (image == null || column.Wallpaper)
											XDBGrids.Units.XDBGrids.WriteText(Canvas, cell.ARect, cell.FrameOffs, cell.FrameOffs, text, column.Alignment, UseRightToLeftAlignmentForColumn(column), column.Ellipsis, column.WordWrap, column.VAlignment);
									}
									finally {
										bitmap?.Free();
										graphic?.Free();
									}
								}
								// OnDrawDataCell is raised only for default columns and
								// OnDrawColumnCell always; both run while the link is still on the
								// painted row.
								if (Columns.State == TDBGridColumnsState.csDefault)
									DrawDataCell(cell.ARect, column.Field, cell.AState);
								DrawColumnCell(cell.ARect, cell.ACol, column, cell.AState);
							}
							finally {
								FDataLink.ActiveRecord = oldActive;
								FRowNumber = 0;
							}
						}
						finally {
							if (suppressRTL)
								FlipOrientation(this, ref cell.ARect, true);
						}
						// The focus rectangle is drawn only at runtime, for a selected cell of a
						// focused or always-show grid, without row select or update lock, and only
						// when this grid is its form's active control; FocusRectStyle picks its
						// look.
						if (FDefaultDrawing && (cell.AState & Borland.Vcl.TGridDrawState.gdSelected) != 0) {
							if ((Options & TXDBGridOptions.dgAlwaysShowSelection) != 0 || Focused())
								if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0 && (Options & TXDBGridOptions.dgRowSelect) == 0 && UpdateLock == 0 && Borland.Vcl.Units.Forms.ValidParentForm(this, true).ActiveControl == this) {
									switch (FocusRectStyle()) {
									case TFocusRect.frDefault:
										Borland.Vcl.Units.Windows.DrawFocusRect(canvas.Handle, ref cell.ARect);
										break;
									case TFocusRect.frGray:
										Borland.Vcl.Units.Windows.DrawEdge(canvas.Handle, ref cell.ARect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_TOP | Borland.Vcl.Units.Windows.BF_LEFT);
										Borland.Vcl.Units.Windows.DrawEdge(canvas.Handle, ref cell.ARect, Borland.Vcl.Units.Windows.BDR_RAISEDOUTER, Borland.Vcl.Units.Windows.BF_RIGHT | Borland.Vcl.Units.Windows.BF_BOTTOM);
										break;
									case TFocusRect.frMild:
										Borland.Vcl.Units.Windows.DrawEdge(canvas.Handle, ref cell.ARect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, Borland.Vcl.Units.Windows.BF_TOP | Borland.Vcl.Units.Windows.BF_LEFT);
										Borland.Vcl.Units.Windows.DrawEdge(canvas.Handle, ref cell.ARect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, Borland.Vcl.Units.Windows.BF_RIGHT | Borland.Vcl.Units.Windows.BF_BOTTOM);
										break;
									}
								}
						}
					}
				}
				// Each painted cell, except in a hidden column or while loading, gets its frame
				// drawn last, over the content.
				DrawFixedFrame(this, ref cell, Canvas, ref cell.ARect, null, true);
			}
		}

		/// <summary>
		/// Raises OnDrawDataCell if a handler is assigned.
		/// </summary>
		protected internal virtual void DrawDataCell ([In] Borland.Vcl.TRect Rect, Borland.Vcl.TField Field, Borland.Vcl.TGridDrawState State)
		{
			if (FOnDrawDataCell != null)
				FOnDrawDataCell (this, Rect, Field, State);
		}

		/// <summary>
		/// Raises OnDrawColumnCell if a handler is assigned.
		/// </summary>
		protected internal virtual void DrawColumnCell ([In] Borland.Vcl.TRect Rect, int DataCol, TXColumn Column, Borland.Vcl.TGridDrawState State)
		{
			if (FOnDrawColumnCell != null)
				FOnDrawColumnCell (this, Rect, DataCol, Column, State);
		}

		/// <summary>
		/// Without an OnEditButtonClick handler, the selected column's popup editor is opened, with
		/// int.MinValue passed for both coordinates to DropDown.
		/// </summary>
		protected internal virtual void EditButtonClick ()
		{
			if (FOnEditButtonClick != null)
				FOnEditButtonClick (this);
			else
				ShowPopupEditor (Columns[SelectedIndex], int.MinValue, int.MinValue);
		}

		/// <summary>
		/// Does nothing for a null column or an inactive link. Otherwise it selects the column if
		/// the current grid column differs and shows the in-place editor; when that is a
		/// TXDBGridInplaceEdit, its contents are refreshed before it drops down at X, Y.
		/// </summary>
		protected internal virtual void ShowPopupEditor (TXColumn Column, int X, int Y)
		{
			if (Column == null || !FDataLink.Active)
				return;
			if (RawToDataColumn(Col) != Column.Index)
				SelectedIndex = Column.Index;
			ShowEditor();
			TXDBGridInplaceEdit editor = InplaceEditor as TXDBGridInplaceEdit;
			if (editor != null) {
				editor.UpdateContents();
				editor.DropDown(X, Y);
			}
		}

		/// <summary>
		/// Each call releases one layout level. Only the outermost level (FLayoutLock == 1) runs
		/// InternalLayout and ends the columns' update. The nested finally blocks still end the
		/// columns update, decrement the lock and call EndUpdate if layout throws. With no lock
		/// held, the call does nothing.
		/// </summary>
		protected internal void EndLayout ()
		{
			if (FLayoutLock > 0) {
				try {
					try {
						if (FLayoutLock == 1)
							InternalLayout ();
					}
					finally {
						if (FLayoutLock == 1)
							FColumns.EndUpdate ();
					}
				}
				finally {
					FLayoutLock--;
					EndUpdate ();
				}
			}
		}

		/// <summary>
		/// The lock never drops below zero, so an extra call has no effect.
		/// </summary>
		protected internal void EndUpdate ()
		{
			if (FUpdateLock > 0)
				FUpdateLock--;
		}

		/// <summary>
		/// A null column is ignored. cesAuto toggles Expanded, cesDropDownMenu raises OnExpandClick
		/// only when DropDownMenu returns false, cesNone does nothing, and any other style raises
		/// the event.
		/// </summary>
		protected internal virtual void ExpandClick (TXColumn Column)
		{
			if (Column != null) {
				switch (Column.ExpandStyle) {
					case TXColumnExpandStyle.cesNone:
						break;
					case TXColumnExpandStyle.cesAuto:
						Column.Expanded = !Column.Expanded;
						break;
					case TXColumnExpandStyle.cesDropDownMenu:
						if (!DropDownMenu(Column, true, null) && FOnExpandClick != null)
							FOnExpandClick(Column);
						break;
					default:
						if (FOnExpandClick != null)
							FOnExpandClick(Column);
						break;
				}
			}
		}

		/// <summary>
		/// The filler popup menu is used only when FillerIndex is -7; otherwise OnFillerClick is
		/// raised if assigned.
		/// </summary>
		protected internal virtual void FillerClick ()
		{
			if (FillerPopupMenu != null && FillerIndex == -7)
				DropDownMenu(null, true, null);
			else
				if (FOnFillerClick != null)
				FOnFillerClick(this);
		}

		/// <summary>
		/// frAuto resolves to frDefault; any other setting is returned unchanged.
		/// </summary>
		protected internal virtual TFocusRect FocusRectStyle ()
		{
			TFocusRect result;
			if (FFocusRect != TFocusRect.frAuto)
				result = FFocusRect;
			else
				result = TFocusRect.frDefault;
			return result;
		}

		/// <summary>
		/// Starts from CalcTitleRect, which also sets MasterCol. An expanded master widens the rect
		/// to ExpandWidth minus a grid line. For a scrollable master, the left edge first moves
		/// back by the width plus line of each column after the master up to the one before the
		/// leftmost visible column. Example: master index 2, LeftCol mapping to data column 5,
		/// columns 3 and 4 at widths 40 and 50, 1-pixel lines: left moves 92. The height is at
		/// least the row height.
		/// </summary>
		protected internal Borland.Vcl.TRect FullTitleRect (TXColumn Col, int ARow, ref TXColumn MasterCol)
		{
			int expandWidth;
			Borland.Vcl.TRect rect = CalcTitleRect(Col, ARow, ref MasterCol);
			if (MasterCol.Expanded) {
				expandWidth = MasterCol.ExpandWidth - ColLineWidth;
				if (rect.Right - rect.Left < expandWidth) {
					if (MasterCol.Index >= FixedCols) {
						int lastCol = RawToDataColumn(LeftCol) - 1;
						for (int i = MasterCol.Index + 1; i <= lastCol; i++)
							rect.Left = rect.Left - (FColumns[i].Width + ColLineWidth);
					}
					rect.Right = rect.Left + expandWidth;
				}
			}
			else {
				if (rect.Right - rect.Left < MasterCol.Width)
					rect.Right = rect.Left + MasterCol.Width;
			}
			if (rect.Bottom - rect.Top < get_RowHeights(ARow))
				rect.Bottom = rect.Top + get_RowHeights(ARow);
			return rect;
		}

		/// <summary>
		/// Returns null for a negative or out-of-range data column or an inactive link.
		/// </summary>
		protected internal Borland.Vcl.TField GetColField (int DataCol)
		{
			Borland.Vcl.TField result = null;
			if (((DataCol >= 0) && FDataLink.Active) && DataCol < Columns.Count)
				result = Columns[DataCol].Field;
			return result;
		}

		/// <summary>
		/// Non-zero only for string and wide-string fields, where the field Size is the limit,
		/// unless the column restricts input to a non-empty PickText list through poSelectPickText.
		/// Every other case returns 0.
		/// </summary>
		protected internal override int GetEditLimit ()
		{
			int result = 0;
			TXColumn column;
			if (SelectedField != null) {
				Borland.Vcl.TFieldType fieldType;
				fieldType = SelectedField.DataType;
				if (fieldType == Borland.Vcl.TFieldType.ftString || fieldType == Borland.Vcl.TFieldType.ftWideString) {
					column = Columns[SelectedIndex];
					if ((column.PickOptions & TXPickOptions.poSelectPickText) == 0 || (column.PickText == null) || column.PickText.Count <= 0)
						result = SelectedField.Size;
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the same PickText rule: a column that picks from pick text gets no mask.
		/// Otherwise the field's EditMask is used, and the result is empty for no field or an
		/// inactive link.
		/// </summary>
		protected internal override string GetEditMask (int ACol, int ARow)
		{
			string result = "";
			TXColumn column;
			if (FDataLink.Active) {
				column = Columns[RawToDataColumn(ACol)];
				if ((column.PickOptions & TXPickOptions.poSelectPickText) == 0 || (column.PickText == null) || column.PickText.Count <= 0)
					if (column.Field != null)
						result = column.Field.EditMask;
			}
			return result;
		}

		/// <summary>
		/// The editor's DataEditor is first set to dePickList, then refined. The column comes from
		/// SelectedIndex, not ACol. cbsAuto chooses in order: a data list for lookup fields, or for
		/// columns with a lookup dataset and key field, when everything is editable; a pick list
		/// when pick text or a pick list exists; a calendar for editable dates; an ellipsis for
		/// ftReference through ftDataSet.
		/// </summary>
		protected internal TXEditStyle GetEditStyle (int ACol, int ARow)
		{
			TXDBGridInplaceEdit editor = InplaceEditor as TXDBGridInplaceEdit;
			editor.DataEditor = TXDataEditor.dePickList;
			TXColumn column;
			column = Columns[SelectedIndex];
			TXEditStyle result = TXEditStyle.esSimple;
			switch (column.ButtonStyle) {
				case TXColumnButtonStyle.cbsEllipsis:
					result = TXEditStyle.esEllipsis;
					break;
				case TXColumnButtonStyle.cbsDropDown:
				case TXColumnButtonStyle.cbsDropDownMenu:
					result = TXEditStyle.esDropDown;
					break;
				case TXColumnButtonStyle.cbsCalendar:
					result = TXEditStyle.esPickList;
					editor.DataEditor = TXDataEditor.deCalendar;
					break;
				case TXColumnButtonStyle.cbsCalculator:
					result = TXEditStyle.esPickList;
					editor.DataEditor = TXDataEditor.deCalculator;
					break;
				case TXColumnButtonStyle.cbsAuto:
					if (column.Field != null) {
						Borland.Vcl.TField field;
						field = column.Field;
						Borland.Vcl.TField masterField;
						if (field.FieldKind == Borland.Vcl.TFieldKind.fkLookup || ((column.LookupDataSet != null) && !string.IsNullOrEmpty(column.LookupKeyField))) {
							if (field.FieldKind != Borland.Vcl.TFieldKind.fkLookup)
								masterField = column.Field;
							else
								masterField = field.DataSet.FieldByName(field.KeyFields);
							// Column ReadOnly blocks the data list only when it has been
							// explicitly assigned (cvReadOnly) and is true. The field and the data
							// link must also be writable.
							if (masterField != null && masterField.CanModify && ((column.AssignedValues & TColumnValues.cvReadOnly) == 0 || !column.ReadOnly) && !field.ReadOnly && DataLink.Active && !DataLink.ReadOnly) {
								result = TXEditStyle.esPickList;
								editor.DataEditor = TXDataEditor.deDataList;
							}
						}
						else
							if (((column.PickOptions & TXPickOptions.poSelectPickText) != 0 && (column.PickText != null) && column.PickText.Count > 0) || ((column.PickList != null) && column.PickList.Count > 0 && !column.ReadOnly))
							result = TXEditStyle.esPickList;
						else {
							Borland.Vcl.TFieldType dataType;
							dataType = field.DataType;
							if (dataType == Borland.Vcl.TFieldType.ftDate || dataType == Borland.Vcl.TFieldType.ftDateTime) {
								if (!column.ReadOnly) {
									result = TXEditStyle.esPickList;
									editor.DataEditor = TXDataEditor.deCalendar;
									// This break leaves the switch, so an editable date never
									// reaches the ellipsis test.
									break;
								}
							}
							if (field.DataType >= Borland.Vcl.TFieldType.ftReference && field.DataType <= Borland.Vcl.TFieldType.ftDataSet)
								result = TXEditStyle.esEllipsis; 
						}
					}
					break;
			}
			return result;
		}

		/// <summary>
		/// The text is also cached in FEditText. It is empty for an inactive link or a column
		/// without a field.
		/// </summary>
		protected internal override string GetEditText (int ACol, int ARow)
		{
			string result = "";
			TXColumn column;
			if (FDataLink.Active) {
				column = Columns[RawToDataColumn(ACol)];
				if (column.Field != null)
					result = ColGetText(column, column.Field.Text, TTextKind.tkEdit);
			}
			FEditText = result;
			return result;
		}

		/// <summary>
		/// ACol is a data column here. There is no row positioning, so the value comes from the
		/// link's current record.
		/// </summary>
		protected internal string GetFieldValue (int ACol)
		{
			Borland.Vcl.TField field;
			string result = "";
			field = GetColField(ACol);
			if (field != null)
				result = ColGetText(Columns[ACol], field.DisplayText, TTextKind.tkDisplay);
			return result;
		}

		/// <summary>
		/// Raises OnHeaderClick with the column and index if a handler is assigned.
		/// </summary>
		protected internal virtual void HeaderClick (TXColumn Column, int Index)
		{
			if (FOnHeaderClick != null)
				FOnHeaderClick(Column, Index);
		}

		protected internal void HideEditor ()
		{
			base.HideEditor();
		}

		/// <summary>
		/// With dgMultiSelect or dgRowMarks, a data cell is highlighted when the dataset's current
		/// bookmark is in FBookmarks; DrawCell calls this with the link on the painted row.
		/// Otherwise a selected cell is highlighted when focused or always-show, except during an
		/// update lock without row select.
		/// </summary>
		protected internal virtual bool HighlightCell (int DataCol, int DataRow, [In] string Value, Borland.Vcl.TGridDrawState AState)
		{
			bool result = false;
			int index = 0;
			if ((Options & (TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgRowMarks)) != 0 && DataLink.Active && (AState & Borland.Vcl.TGridDrawState.gdFixed) == 0)
				result = FBookmarks.Find(DataLink.DataSource.DataSet.Bookmark, ref index);
			if (!result)
				result = (AState & Borland.Vcl.TGridDrawState.gdSelected) != 0 && ((Options & TXDBGridOptions.dgAlwaysShowSelection) != 0 || Focused()) && !(UpdateLock != 0 && (Options & TXDBGridOptions.dgRowSelect) == 0);
			return result;
		}

		/// <summary>
		/// hbAuto looks up AutoHotButtons by the ordinal of FFixedStyle.
		/// </summary>
		protected internal virtual THotButtons HotButtonsStyle ()
		{
			THotButtons result;
			if (FHotButtons != THotButtons.hbAuto)
				result = FHotButtons;
			else
				result = XDBGrids.Units.XDBGrids.AutoHotButtons[(int)FFixedStyle];
			return result;
		}

		/// <summary>
		/// Raises OnIndicatorClick if a handler is assigned.
		/// </summary>
		protected internal virtual void IndicatorClick ()
		{
			if (FOnIndicatorClick != null)
				FOnIndicatorClick(this);
		}

		/// <summary>
		/// Applies only to a single, non-3D border with both grid lines. Themed grids and the 3D
		/// styles below fsFlatHotTrack redraw the frame with true, fsSoft with false.
		/// </summary>
		protected internal void InvalidateBorder ()
		{
			if ((BorderStyle == Borland.Vcl.TBorderStyle.bsSingle) && !Ctl3D && (Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) == (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) {
				if (IsGridThemed() || (FixedStyle >= TFixedStyle.fsExtra3D && FixedStyle < TFixedStyle.fsFlatHotTrack))
					BorderFrame(this, true);
				else
					if (FixedStyle ==  TFixedStyle.fsSoft)
					BorderFrame(this, false);
			}
		}

		/// <summary>
		/// For right-to-left scroll bars with both bars shown, fills the square between the bars at
		/// the window's bottom left with the button-face colour. The square is shifted by the 3D
		/// and border offset, and the window DC is released in finally.
		/// </summary>
		protected internal void InvalidateCorner ()
		{
			if (HandleAllocated() && UseRightToLeftScrollBar()) {
				int style;
				uint dc = Borland.Vcl.Units.Windows.GetWindowDC(Handle);
				try {
					style = Borland.Vcl.Units.Windows.GetWindowLong(Handle, Borland.Vcl.Units.Windows.GWL_STYLE);
					if ((style & Borland.Vcl.Units.Windows.WS_HSCROLL) != 0 && (style & Borland.Vcl.Units.Windows.WS_VSCROLL) != 0) {
						int scrollWidth = Borland.Vcl.Units.Windows.GetSystemMetrics(Borland.Vcl.Units.Windows.SM_CXVSCROLL);
						int scrollHeight = Borland.Vcl.Units.Windows.GetSystemMetrics(Borland.Vcl.Units.Windows.SM_CYHSCROLL);
						Borland.Vcl.TRect corner = Borland.Vcl.Units.Types.Rect(0, Height - scrollHeight, scrollWidth, Height);
						int offset = (Ctl3D ? 1 : 0) + (int)BorderStyle;
						Borland.Vcl.Units.Types.OffsetRect(ref corner, offset, -offset);
						Borland.Vcl.Units.Windows.FillRect(dc, ref corner, Borland.Vcl.Units.Windows.GetSysColorBrush(Borland.Vcl.Units.Windows.COLOR_BTNFACE));
					}
				}
				finally {
					Borland.Vcl.Units.Windows.ReleaseDC(Handle, dc);
				}
			}
		}

		protected internal void InvalidateCol (int ACol)
		{
			base.InvalidateCol(ACol);
		}

		protected internal void InvalidateEditor ()
		{
			base.InvalidateEditor();
		}

		/// <summary>
		/// Validates and then invalidates the row's box across every column without erasing the
		/// background.
		/// </summary>
		protected internal void InvalidateRow (int ARow)
		{
			if (HandleAllocated()) {
				Borland.Vcl.TRect rect = BoxRect(0, ARow, ColCount - 1, ARow);
				Borland.Vcl.Units.Windows.ValidateRect(Handle, ref rect);
				Borland.Vcl.Units.Windows.InvalidateRect(Handle, ref rect, false);
			}
		}

		/// <summary>
		/// Invalidates the whole grid once if any visible column stretches its image or uses the
		/// given tile mode, and returns whether it did.
		/// </summary>
		protected internal bool InvalidateTile (TImageDraw Tile)
		{
			bool result = false;
			for (int i = 0; i <= FVisibleColumns.Count - 1; i++) {
				TImageDraw imageDraw = (FVisibleColumns[i] as TXColumn).ImageDraw;
				if (imageDraw == TImageDraw.idStretch || imageDraw == Tile) {
					Invalidate();
					result = true;
					break;
				}
			}
			return result;
		}
	}
}
