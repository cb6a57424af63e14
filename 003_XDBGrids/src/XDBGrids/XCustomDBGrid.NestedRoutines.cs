/*
 * Paints the grid's fixed title cells, moves the current row and column on key presses, and
 * manages multi-row selection. The per-cell state for painting travels by reference in a
 * DrawCellFrame through PaintFixedColumnCell, DrawThemedFixedCell and DrawFixedFrame, so a change
 * one helper makes (such as clearing FirstRow) is seen by the next. Keyboard moves go from Tab to
 * NextRow and PriorRow and then to SelectAndMove, which updates the bookmark list before calling
 * MoveBy. Themed painting picks element details from small lookup tables indexed by a state
 * number: 0 normal, 1 pressed, 2 hot, 3 disabled.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;

namespace XDBGrids
{
	/// <summary>
	/// Holds the state for painting one cell, passed by ref so that every helper reads and updates
	/// the same copy. TL_Flags and BR_Flags are added to the BF_ edge flags in DrawFixedFrame.
	/// FirstRow is cleared once a themed cell or a nested column has been drawn.
	/// </summary>
	internal struct DrawCellFrame
	{
		internal TGridDrawState AState;
		internal TRect ARect;
		internal int ARow;
		internal int ACol;
		internal int FrameOffs;
		internal int TL_Flags;
		internal int BR_Flags;
		internal bool BR_Shift;
		internal bool IsThemed;
		internal bool FirstRow;
		internal bool FixFrame;
	}

	/// <summary>
	/// Carries the modifier keys of the key press so SelectAndMove can test for Shift.
	/// </summary>
	internal struct KeyDownFrame
	{
		internal TShiftState Shift;
	}

	/// <summary>
	/// Shares one bitmap and the resource assembly across repeated LoadImageList calls; the bitmap
	/// is reloaded on each call.
	/// </summary>
	internal struct LoadImagesFrame
	{
		internal TBitmap Bmp;
		internal System.Reflection.Assembly BaseAssembly;
	}

	public partial class TXCustomDBGrid : Borland.Vcl.TCustomGrid
	{
		internal static class AutoMarkerStyles
		{
			/// <summary>
			/// Both tables have 15 entries, the same count as FixedStyleColors.Colors.
			/// </summary>
			internal static readonly TMarkerStyle[] AutoMarkerStyle = {TMarkerStyle.msDefault, TMarkerStyle.msSoft, TMarkerStyle.msRaisedMild, TMarkerStyle.msFlat, TMarkerStyle.msLoweredMild, TMarkerStyle.msMild, TMarkerStyle.msDefault, TMarkerStyle.msDefault, TMarkerStyle.msRaisedDark, TMarkerStyle.msRaisedDark, TMarkerStyle.msFlat, TMarkerStyle.msFlat, TMarkerStyle.msFlat, TMarkerStyle.msDefault, TMarkerStyle.msDefault};
			internal static readonly TMarkerStyle[] AutoGrayMarkerStyle = {TMarkerStyle.msRaisedGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msGray, TMarkerStyle.msLoweredGray, TMarkerStyle.msGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msGray, TMarkerStyle.msGray, TMarkerStyle.msGray, TMarkerStyle.msRaisedGray, TMarkerStyle.msRaisedGray};
		}

		internal static class FixedThemeDetails
		{
			/// <summary>
			/// Indexed by the drawing state 0 to 3. The disabled slot maps to the normal header, so
			/// in ftDefault a disabled cell looks the same as an idle one.
			/// </summary>
			internal static readonly TThemedHeader[] Default = {TThemedHeader.thHeaderItemNormal, TThemedHeader.thHeaderItemPressed, TThemedHeader.thHeaderItemHot, TThemedHeader.thHeaderItemNormal};
			internal static readonly TThemedButton[] Buttons = {TThemedButton.tbPushButtonNormal, TThemedButton.tbPushButtonPressed, TThemedButton.tbPushButtonHot, TThemedButton.tbPushButtonDisabled};
			internal static readonly TThemedTab[] Tabs = {TThemedTab.ttTabItemNormal, TThemedTab.ttTabItemSelected, TThemedTab.ttTabItemHot, TThemedTab.ttTabItemDisabled};
		}

		internal static class ExpandButtonDetails
		{
			internal static readonly TThemedComboBox[] ThemedDropDown = {TThemedComboBox.tcDropDownButtonNormal, TThemedComboBox.tcDropDownButtonPressed, TThemedComboBox.tcDropDownButtonHot, TThemedComboBox.tcDropDownButtonDisabled};
			/// <summary>
			/// The first index is the drawing state 0 to 3 and the second is the direction: 0 is
			/// the right arrow and 1 the left. PaintFixedColumnCell picks the direction from the
			/// right-to-left flag XOR Expanded.
			/// </summary>
			internal static readonly TThemedScrollBar[,] ThemedArrows = {{TThemedScrollBar.tsArrowBtnRightNormal, TThemedScrollBar.tsArrowBtnLeftNormal}, {TThemedScrollBar.tsArrowBtnRightPressed, TThemedScrollBar.tsArrowBtnLeftPressed}, {TThemedScrollBar.tsArrowBtnRightHot, TThemedScrollBar.tsArrowBtnLeftHot}, {TThemedScrollBar.tsArrowBtnRightDisabled, TThemedScrollBar.tsArrowBtnLeftDisabled}};
		}

		internal static class FixedStyleColors
		{
			/// <summary>
			/// Indexed by (int)FixedStyle in DrawFixedFrame to colour the extra left-edge line
			/// drawn in right-to-left mode.
			/// </summary>
			internal static readonly TColor[] Colors = {TColor.clBlack, TColor.clBtnShadow, TColor.clBtnShadow, TColor.clBtnShadow, TColor.clBtnShadow, TColor.clBtnShadow, TColor.clBlack, TColor.clBlack, TColor.clBtnShadow, TColor.clBlack, TColor.clBtnShadow, TColor.clBtnShadow, TColor.clBtnShadow, TColor.clBlack, TColor.clBlack};
		}

		internal static class GridConsts
		{
			internal static readonly int[] Gap = {2, 3, 0};
		}

		[System.ComponentModel.Browsable(false)]
		public int ScrollBarHeight
		{
			get
			{
				int Result;
				Result = this.GetScrollBarHeight();
				return Result;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int ScrollBarWidth
		{
			get
			{
				int Result;
				Result = this.GetScrollBarWidth();
				return Result;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TField SelectedField
		{
			get
			{
				TField Result;
				Result = this.GetSelectedField();
				return Result;
			}
			set
			{
				this.SetSelectedField(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int SelectedIndex
		{
			get
			{
				int Result;
				Result = this.GetSelectedIndex();
				return Result;
			}
			set
			{
				this.SetSelectedIndex(value);
			}
		}
		/// <summary>
		/// The getter reads the field directly, while the setter goes through SetSelectionAnchor.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string SelectionAnchor
		{
			get
			{
				string Result;
				Result = this.FSelectionAnchor;
				return Result;
			}
			set
			{
				this.SetSelectionAnchor(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int TitleHeight
		{
			get
			{
				int Result;
				Result = this.GetTitleHeight();
				return Result;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public TDataSource DataSource
		{
			get
			{
				TDataSource Result;
				Result = this.GetDataSource();
				return Result;
			}
			set
			{
				this.SetDataSource(value);
			}
		}
		
		/// <summary>
		/// Creates the image list with width and height both equal to the bitmap height, so a
		/// horizontal strip splits into square images. clOlive pixels become the transparent mask.
		/// </summary>
		static private void LoadImageList([System.Runtime.InteropServices.InAttribute()] ref LoadImagesFrame Frame, ref TImageList ImageList, [System.Runtime.InteropServices.InAttribute()] string ResName)
		{
			Frame.Bmp.LoadFromResourceName(ResName, "XDBGrids", Frame.BaseAssembly, null);
			ImageList = new TImageList(Frame.Bmp.Height, Frame.Bmp.Height, default(Borland.Vcl.TImageType));
			ImageList.AddMasked(Frame.Bmp, Borland.Vcl.Units.Graphics.clOlive);
		}
		
		/// <summary>
		/// Themed cells never shift, so a pressed title only moves in classic drawing. The result
		/// is true in that case and otherwise comes from OffsetRect.
		/// </summary>
		static private bool OffsetTitleRect([System.Runtime.InteropServices.InAttribute()] ref DrawCellFrame Frame, ref TRect Rect, int DX, int DY)
		{
			bool Result;
			if (Frame.IsThemed)
			{
				Result = true;
			}
			else
			{
				Result = Borland.Vcl.Units.Windows.OffsetRect(ref Rect, DX, DY);
			}
			return Result;
		}
		
		/// <summary>
		/// Idx selects the element state. Disabled wins over everything else, and pressed or hot
		/// only apply to the title of the tracked column (ARow &lt; 0) when the expand button is
		/// not the active part.
		/// </summary>
		static private void DrawThemedFixedCell([System.Runtime.InteropServices.InAttribute()] ref DrawCellFrame Frame, [System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, TCanvas Canvas, TRect ARect, TXColumn MasterCol, bool CheckButton)
		{
			int Idx;
			TThemedElementDetails Details;
			Idx = 0;
			if (! (Grid.DrawEnabled()))
			{
				Idx = 3;
			}
			else
			{
				if ((CheckButton && object.Equals(MasterCol, Grid.FTrackCol)) && Frame.ARow < 0)
				{
					if (! Grid.FExpandButton)
					{
						if (Grid.FPressed)
						{
							Idx = 1;
						}
						else
						{
							if (Grid.FHotButton)
							{
								Idx = 2;
							}
						}
					}
				}
			}
			// All themes start from a rectangle one pixel larger than the cell so the theme
			// borders cover the grid lines.
			Borland.Vcl.Units.Windows.InflateRect(ref ARect, 1, 1);
			switch (Grid.FFixedTheme)
			{
				case TFixedTheme.ftDefault:
					
					// Draws the normal header one more pixel out as a base, then overlays the
					// pressed, hot or disabled state inside it. When Idx is 0 the base alone is
					// enough.
					Borland.Vcl.Units.Windows.InflateRect(ref ARect, 1, 1);
					Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(FixedThemeDetails.Default[0]);
					Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Canvas.Handle, Details, ARect);
					Borland.Vcl.Units.Windows.InflateRect(ref ARect, -1, -1);
					if (Idx == 2)
					{
						Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(TThemedHeader.thHeaderItemHot);
					}
					else
					{
						Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(FixedThemeDetails.Default[Idx]);
					}
					if (Idx > 0)
					{
						Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Canvas.Handle, Details, ARect);
					}
					break;
				
				case TFixedTheme.ftButtons:
					
					// Buttons grow by three pixels in total. The first column and the first title
					// row get one pixel back on the left or top so the button edge stays visible.
					Borland.Vcl.Units.Windows.InflateRect(ref ARect, 2, 2);
					if (Frame.ACol == - Grid.FIndicatorOffset || ARect.Left == - 2)
					{
						ARect.Left++;
					}
					if (Frame.ARow == - Grid.FTitleOffset || Frame.ARow < 0)
					{
						if (Frame.FirstRow)
						{
							ARect.Top++;
						}
					}
					// The clip region is shifted one pixel up and left relative to the button.
					// SelectClipRgn with 0 afterwards removes all clipping on the canvas,
					// including any the caller set.
					Borland.Vcl.Units.Windows.IntersectClipRect(Canvas.Handle, ARect.Left - 1, ARect.Top - 1, ARect.Right - 1, ARect.Bottom - 1);
					Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(FixedThemeDetails.Buttons[Idx]);
					Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Canvas.Handle, Details, ARect);
					Borland.Vcl.Units.Windows.SelectClipRgn(Canvas.Handle, 0);
					break;
				
				case TFixedTheme.ftTabs:
					
					ARect.Bottom++;
					ARect.Right++;
					Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(FixedThemeDetails.Tabs[Idx]);
					Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Canvas.Handle, Details, ARect);
					break;
				
			}
			// Only the first themed cell painted with this frame gets the first-row adjustment. A
			// clear brush lets the caption that follows be written without painting over the
			// themed background.
			Frame.FirstRow = false;
			Canvas.Brush.Style = TBrushStyle.bsClear;
		}
		
		/// <summary>
		/// Copies the current pen into a temporary TPen, draws a one-pixel solid line in the given
		/// colour, then assigns the saved pen back so the caller's pen settings survive.
		/// </summary>
		static private void DrawLine(TCanvas Canvas, TColor Color, int X1, int Y1, int X2, int Y2)
		{
			TPen Pen;
			Pen = new TPen();
			try
			{
				Pen.Assign(Canvas.Pen);
				Canvas.Pen.Width = 1;
				Canvas.Pen.Style = TPenStyle.psSolid;
				Canvas.Pen.Color = Color;
				Canvas.MoveTo(X1, Y1);
				Canvas.LineTo(X2, Y2);
				Canvas.Pen.Assign(Pen);
			}
			finally
			{
				Pen.Free();
			}
		}
		
		/// <summary>
		/// Switches the canvas orientation, toggles the RTL reading flag to match, and mirrors the
		/// rectangle about the client width. For example, with a ClientWidth of 200, the span
		/// 10..50 becomes 150..190. Calling it twice restores the original rectangle.
		/// </summary>
		static private void FlipOrientation([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Self, ref TRect ARect, bool RightToLeftOrientation)
		{
			Self.ChangeGridOrientation(RightToLeftOrientation);
			if (RightToLeftOrientation)
			{
				Self.Canvas.TextFlags = Self.Canvas.TextFlags + Borland.Vcl.Units.Windows.ETO_RTLREADING;
			}
			else
			{
				Self.Canvas.TextFlags = Self.Canvas.TextFlags - Borland.Vcl.Units.Windows.ETO_RTLREADING;
			}
			int X;
			X = Self.ClientWidth - ARect.Right;
			ARect.Right = Self.ClientWidth - ARect.Left;
			ARect.Left = X;
		}
		
		/// <summary>
		/// Draws classic (non-themed) borders and button states for a fixed cell. ARect is shared
		/// with the caller: with both line options set it is inflated by one and not shrunk back,
		/// so the caller gets a rectangle one pixel larger on each side.
		/// </summary>
		static private void DrawFixedFrame([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Self, [System.Runtime.InteropServices.InAttribute()] ref DrawCellFrame Frame, TCanvas Canvas, ref TRect ARect, TXColumn MasterCol, bool CheckButton)
		{
			bool RightToLeft;
			int RowLines;
			int ColLines;
			TColor BG;
			bool PostTitle;
			int OldLeft;
			int OldRight;
			if ((Frame.AState & TGridDrawState.gdFixed) != 0 && ! (Frame.IsThemed))
			{
				// In right-to-left mode the canvas is switched to left-to-right and the rectangle
				// mirrored, so the edge offsets below work in one direction. The finally block
				// flips both back, even if drawing throws.
				RightToLeft = Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft;
				if (RightToLeft)
				{
					FlipOrientation(Self, ref ARect, false);
				}
				try
				{
					RowLines = (Self.Options & TXDBGridOptions.dgRowLines) != 0 ? 1 : 0;
					ColLines = (Self.Options & TXDBGridOptions.dgColLines) != 0 ? 1 : 0;
					PostTitle = (Self.Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) == (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines);
					// Plain black grid lines are drawn unless both line options are on and the
					// style is non-default and outside the range from fsNice up to, but not
					// including, fsFine.
					if (! (PostTitle && Self.FixedStyle != TFixedStyle.fsDefault && (Self.FixedStyle < TFixedStyle.fsNice || Self.FixedStyle >= TFixedStyle.fsFine)))
					{
						if (RowLines != 0)
						{
							DrawLine(Canvas, Borland.Vcl.Units.Graphics.clBlack, ARect.Left - ColLines, ARect.Bottom + ColLines, ARect.Right + ColLines, ARect.Bottom + ColLines);
						}
						if (ColLines != 0)
						{
							DrawLine(Canvas, Borland.Vcl.Units.Graphics.clBlack, ARect.Right + RowLines, ARect.Top - RowLines, ARect.Right + RowLines, ARect.Bottom + RowLines + RowLines);
						}
					}
					// The mirrored left edge needs its own line. Its colour follows the fixed
					// style when row lines are on and is black otherwise.
					if (RightToLeft && ColLines != 0)
					{
						if (RowLines != 0)
						{
							BG = FixedStyleColors.Colors[(int) Self.FixedStyle];
						}
						else
						{
							BG = Borland.Vcl.Units.Graphics.clBlack;
						}
						DrawLine(Canvas, BG, ARect.Left - RowLines - 1, ARect.Top - RowLines, ARect.Left - RowLines - 1, ARect.Bottom + RowLines + RowLines);
					}
					// With both line options on, a raised bevel is drawn one pixel outside the
					// cell. With BR_Shift, a second bottom-right edge is drawn another pixel
					// further out, using the outer bevel for fsSoft and the inner bevel for other
					// styles.
					if (PostTitle)
					{
						Borland.Vcl.Units.Windows.InflateRect(ref ARect, 1, 1);
						if (Frame.BR_Shift)
						{
							Borland.Vcl.Units.Windows.InflateRect(ref ARect, 1, 1);
							if (Self.FFixedStyle == TFixedStyle.fsSoft)
							{
								Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDOUTER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
							}
							else
							{
								Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
							}
							Borland.Vcl.Units.Windows.InflateRect(ref ARect, -1, -1);
						}
						Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, (uint) (Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT + Frame.BR_Flags));
						Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, (uint) (Borland.Vcl.Units.Windows.BF_TOPLEFT + Frame.TL_Flags));
					}
					// The button look applies only to the title (ARow < 0) of the column being
					// tracked. When the expand button is the active part, the edges are limited to
					// a strip the width of a scroll arrow plus 2 pixels. In right-to-left mode
					// that strip lies at the mirrored rectangle's left.
					if (CheckButton && object.Equals(MasterCol, Self.FTrackCol) && Frame.ARow < 0)
					{
						OldLeft = ARect.Left;
						OldRight = ARect.Right;
						if (Self.FExpandButton)
						{
							if (RightToLeft)
							{
								ARect.Right = ARect.Left + Borland.Vcl.Units.Windows.GetSystemMetrics(Borland.Vcl.Units.Windows.SM_CXHSCROLL) + 2;
							}
							else
							{
								ARect.Left = ARect.Right - Borland.Vcl.Units.Windows.GetSystemMetrics(Borland.Vcl.Units.Windows.SM_CXHSCROLL) - 2;
							}
						}
						if (Self.FPressed)
						{
							if (PostTitle)
							{
								// Without BR_Shift, the outer raised edge that the pressed look
								// needs has not been drawn yet, so it is added here before the
								// sunken edge.
								if (! (Frame.BR_Shift))
								{
									Borland.Vcl.Units.Windows.InflateRect(ref ARect, 1, 1);
									Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDOUTER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
									Borland.Vcl.Units.Windows.InflateRect(ref ARect, -1, -1);
								}
							}
							Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_SUNKENINNER, Borland.Vcl.Units.Windows.BF_RECT);
						}
						else
						{
							if (Self.FHotButton)
							{
								switch (Self.HotButtonsStyle())
								{
									case THotButtons.hbBump:
										
										Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.EDGE_BUMP, Borland.Vcl.Units.Windows.BF_RECT);
										break;
									
									case THotButtons.hbTile:
										
										// Each hot style that moves an edge of the rectangle moves
										// it back afterwards, so only Left and Right need saving.
										ARect.Top++;
										ARect.Left++;
										Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.EDGE_ETCHED, Borland.Vcl.Units.Windows.BF_RECT);
										ARect.Top--;
										ARect.Left--;
										break;
									
									case THotButtons.hbLowered:
										
										Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_SUNKENOUTER, Borland.Vcl.Units.Windows.BF_RECT);
										break;
									
									case THotButtons.hbRaised:
										
										if (Self.FFixedStyle == TFixedStyle.fsFine)
										{
											Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.EDGE_RAISED, Borland.Vcl.Units.Windows.BF_TOPLEFT);
											ARect.Top++;
											ARect.Left++;
											Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDOUTER, Borland.Vcl.Units.Windows.BF_BOTTOMRIGHT);
											ARect.Top--;
											ARect.Left--;
										}
										else
										{
											if (Self.FFixedStyle == TFixedStyle.fsMild)
											{
												ARect.Bottom++;
												ARect.Right++;
												Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, Borland.Vcl.Units.Windows.BF_RECT);
												ARect.Bottom--;
												ARect.Right--;
											}
											else
											{
												if (Self.FFixedStyle < TFixedStyle.fsNice)
												{
													Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.EDGE_RAISED, Borland.Vcl.Units.Windows.BF_RECT);
												}
												else
												{
													Borland.Vcl.Units.Windows.DrawEdge(Canvas.Handle, ref ARect, Borland.Vcl.Units.Windows.BDR_RAISEDINNER, Borland.Vcl.Units.Windows.BF_RECT);
												}
											}
										}
										break;
									
								}
							}
						}
						// Restores the full width after the expand-button strip was used, so the
						// caller's rectangle is unchanged by the button drawing.
						ARect.Left = OldLeft;
						ARect.Right = OldRight;
					}
				}
				finally
				{
					if (RightToLeft)
					{
						FlipOrientation(Self, ref ARect, true);
					}
				}
			}
		}
		
		/// <summary>
		/// True only when multi-select or internal-select is on, the link is active and the
		/// dataset's current bookmark is found in FBookmarks. The index Find returns is not used.
		/// </summary>
		static private bool IsCurrentRowSelected([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Self)
		{
			bool Result;
			int I = 0;
			if (! ((Self.Options & (TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgInternalSelect)) != 0 && Self.DataLink.Active && Self.FBookmarks.Find(Self.DataLink.DataSource.DataSet.Bookmark, ref I)))
			{
				Result = false;
			}
			else
			{
				Result = true;
			}
			return Result;
		}
		
		/// <summary>
		/// Needs both multi-select and extended-select, an active link, and CompareRows returning
		/// 0.
		/// </summary>
		static private bool IsSelectionAnchor([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Self)
		{
			bool Result;
			if (! ((Self.Options & (TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgExtendedSelect)) == (TXDBGridOptions.dgMultiSelect | TXDBGridOptions.dgExtendedSelect) && Self.DataLink.Active && Self.CompareRows() == 0))
			{
				Result = false;
			}
			else
			{
				Result = true;
			}
			return Result;
		}
		
		/// <summary>
		/// Paints the title area of a column. The header rows come first, then the title
		/// background, the expand button, the title image, the marker, the caption and the frame.
		/// The caller's AState loses gdFixed.
		/// </summary>
		static private void PaintFixedColumnCell([System.Runtime.InteropServices.InAttribute()] ref DrawCellFrame Frame, [System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, int ACol, int ARow, TXColumn Column, ref TGridDrawState AState)
		{
			TXColumn MasterCol = null;
			TRect TitleRect;
			TRect ClipRect;
			TRect cRect;
			int dx;
			int i;
			int c;
			TRect FrameRect;
			bool r2l;
			TRect HeaderRect = default(TRect);
			int j;
			int Lines;
			TXColumnTitle Title;
			int Expander;
			int MarkerPos;
			// FullTitleRect gives the whole title area, which may extend past the visible part,
			// and sets MasterCol. If no column owns the cell, only the background is filled.
			TitleRect = Grid.FullTitleRect(Column, ARow, ref MasterCol);
			if (MasterCol == null)
			{
				Grid.Canvas.FillRect(Frame.ARect);
			}
			else
			{
				ClipRect = Grid.CalcTitleRect(Column, ARow, ref MasterCol);
				if (Frame.FixFrame && TitleRect.Left == 0)
				{
					TitleRect.Left++;
				}
				if (Frame.FixFrame && ClipRect.Left == 0)
				{
					ClipRect.Left++;
				}
				// dx is how far the visible part starts to the right of the full title. For
				// example, a title at Left -40 scrolled to a visible Left of 0 gives dx 40. Fills
				// and frames use the visible left edge, while the caption is laid out in the full
				// rectangle and clipped to ClipRect.
				dx = ClipRect.Left - TitleRect.Left;
				if (MasterCol.Depth() > 0)
				{
					Frame.FirstRow = false;
				}
				if ((Grid.Options & TXDBGridOptions.dgTitleHeaders) != 0)
				{
					// The loop runs i from 0 to HeaderRowCount-1 and is skipped when the count is
					// 0.
					c = MasterCol.Title.HeaderRowCount - 1;
					i = 0;
					if (c >= i)
					{
						c++;
						do
						{
							FrameRect = Grid.HeaderRect(MasterCol, i, TitleRect, ref HeaderRect);
							HeaderRect.Left += dx;
							if ((Grid.Options & TXDBGridOptions.dgRowLines) != 0)
							{
								// The grid line sits inside the header row's height, so the text
								// and frame areas stop above it.
								FrameRect.Bottom -= Grid.GridLineWidth;
								HeaderRect.Bottom -= Grid.GridLineWidth;
							}
							if ((Grid.Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) == (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines))
							{
								Borland.Vcl.Units.Windows.InflateRect(ref FrameRect, -1, -1);
								Borland.Vcl.Units.Windows.InflateRect(ref HeaderRect, -1, -1);
							}
							Grid.Canvas.Font = Grid.HeaderFont;
							Grid.Canvas.Brush.Color = Grid.HeaderColor;
							if (Frame.IsThemed)
							{
								DrawThemedFixedCell(ref Frame, Grid, Grid.Canvas, HeaderRect, null, false);
							}
							Borland.Vcl.Units.Windows.IntersectClipRect(Grid.Canvas.Handle, HeaderRect.Left, HeaderRect.Top, HeaderRect.Right, HeaderRect.Bottom);
							Title = MasterCol.Title;
							XDBGrids.Units.XDBGrids.WriteText(Grid.Canvas, FrameRect, Frame.FrameOffs, Frame.FrameOffs, Title.get_HeaderRows(i), TAlignment.taCenter, Grid.IsRightToLeft(), true, true, TVAlignment.tvCenter);
							Borland.Vcl.Units.Windows.SelectClipRgn(Grid.Canvas.Handle, 0);
							DrawFixedFrame(Grid, ref Frame, Grid.Canvas, ref HeaderRect, null, false);
							// Draws GridLineWidth black lines below the header row, moving Bottom
							// down one pixel after each line. With BR_Shift the first line is
							// skipped because the shifted bevel already covers that pixel.
							if ((Grid.Options & TXDBGridOptions.dgRowLines) != 0)
							{
								j = 1;
								Lines = Grid.GridLineWidth;
								if (Lines >= j)
								{
									Lines++;
									do
									{
										if (! (Frame.IsThemed))
										{
											if (! (Frame.BR_Shift) || j > 1)
											{
												DrawLine(Grid.Canvas, Borland.Vcl.Units.Graphics.clBlack, HeaderRect.Left, HeaderRect.Bottom, HeaderRect.Right, HeaderRect.Bottom);
											}
										}
										HeaderRect.Bottom++;
										j++;
									}
									while (! (j == Lines));
								}
							}
							i++;
						}
						while (! (i == c));
					}
					// Moves the title below all header rows. For example, 2 rows with a
					// HeaderRowHeight of 18 move it down 36 pixels.
					TitleRect.Top += MasterCol.Title.HeaderRowCount * Grid.HeaderRowHeight;
				}
				Grid.Canvas.Font = MasterCol.Title.Font;
				Grid.Canvas.Brush.Color = MasterCol.Title.Color;
				if ((Grid.Options & (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines)) == (TXDBGridOptions.dgColLines | TXDBGridOptions.dgRowLines))
				{
					Borland.Vcl.Units.Windows.InflateRect(ref TitleRect, -1, -1);
				}
				TitleRect.Left += dx;
				if (Frame.IsThemed)
				{
					DrawThemedFixedCell(ref Frame, Grid, Grid.Canvas, TitleRect, MasterCol, true);
				}
				else
				{
					Grid.Canvas.FillRect(TitleRect);
				}
				TitleRect.Left -= dx;
				// A pressed title is shifted down and right by one pixel (classic drawing only).
				if (Grid.FPressed && object.Equals(MasterCol, Grid.FTrackCol))
				{
					OffsetTitleRect(ref Frame, ref TitleRect, 1, 1);
				}
				cRect = TitleRect;
				// When the press is on the expand button, cRect is shifted back so the caption
				// stays put and only the button moves.
				if (Grid.FPressed && object.Equals(MasterCol, Grid.FTrackCol))
				{
					if (Grid.FExpandButton)
					{
						OffsetTitleRect(ref Frame, ref cRect, - 1, - 1);
					}
				}
				// The expand button is as wide as a horizontal scroll arrow. It is drawn only if
				// the caption area can hold it. Because && binds tighter than ||, drop-down styles
				// show the button even when the column is not Expandable.
				Expander = Borland.Vcl.Units.Windows.GetSystemMetrics(Borland.Vcl.Units.Windows.SM_CXHSCROLL);
				if (cRect.Right - cRect.Left >= Expander)
				{
					if (MasterCol.Expandable && MasterCol.ExpandStyle == TXColumnExpandStyle.cesAuto || MasterCol.ExpandStyle >= TXColumnExpandStyle.cesDropDown)
					{
						cRect.Right -= Expander;
						HeaderRect = TitleRect;
						HeaderRect.Left = cRect.Right;
						r2l = Grid.Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft;
						if (Frame.IsThemed)
						{
							// Each theme draws its element with a different border, so the button
							// rectangle is nudged per theme to line up with the title cell painted
							// earlier.
							switch (Grid.FFixedTheme)
							{
								case TFixedTheme.ftButtons:
									
									if ((Grid.Options & TXDBGridOptions.dgTitleHeaders) == 0 || MasterCol.Title.HeaderRowCount == 0)
									{
										if (MasterCol.ParentColumn == null)
										{
											HeaderRect.Top++;
										}
									}
									break;
								
								case TFixedTheme.ftDefault:
									HeaderRect.Top--;
									HeaderRect.Bottom--;
									break;
								
								case TFixedTheme.ftTabs:
									HeaderRect.Top++;
									HeaderRect.Bottom++;
									break;
								
							}
							if (MasterCol.ExpandStyle >= TXColumnExpandStyle.cesDropDown)
							{
								HeaderRect.Top++;
								HeaderRect.Left--;
							}
							if (MasterCol.ExpandStyle >= TXColumnExpandStyle.cesDropDown)
							{
								Borland.Vcl.Units.Windows.IntersectClipRect(Grid.Canvas.Handle, HeaderRect.Left + 2, HeaderRect.Top + 1, HeaderRect.Right - 1, HeaderRect.Bottom - 1);
							}
							else
							{
								Borland.Vcl.Units.Windows.IntersectClipRect(Grid.Canvas.Handle, HeaderRect.Left + 1, HeaderRect.Top + 2, HeaderRect.Right - 1, HeaderRect.Bottom - 1);
							}
							// Same state numbering as DrawThemedFixedCell (0 normal, 1 pressed, 2
							// hot, 3 disabled), but pressed and hot only apply when the expand
							// button itself is the active part.
							i = 0;
							if (! (Grid.DrawEnabled()))
							{
								i = 3;
							}
							else
							{
								if (object.Equals(MasterCol, Grid.FTrackCol) && Grid.FExpandButton)
								{
									if (Grid.FPressed)
									{
										i = 1;
									}
									else
									{
										if (Grid.FHotButton)
										{
											i = 2;
										}
									}
								}
							}
							if (MasterCol.ExpandStyle >= TXColumnExpandStyle.cesDropDown)
							{
								Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Grid.Canvas.Handle, Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(ExpandButtonDetails.ThemedDropDown[i]), HeaderRect);
							}
							else
							{
								// The direction index is r2l XOR Expanded. A collapsed column in
								// left-to-right mode shows the right arrow, an expanded one the
								// left arrow, and right-to-left mode reverses both.
								Borland.Vcl.Units.Themes.ThemeServices().DrawElement(Grid.Canvas.Handle, Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(ExpandButtonDetails.ThemedArrows[i, (r2l ^ MasterCol.Expanded) ? 1 : 0]), HeaderRect);
							}
							Borland.Vcl.Units.Windows.SelectClipRgn(Grid.Canvas.Handle, 0);
						}
						else
						{
							// Classic drawing uses the Indicators images, but only if the list
							// reaches iiArrowRight. The opposite arrow is the image just before
							// iiArrowRight.
							if (XDBGrids.Units.XDBGrids.iiArrowRight < Grid.Indicators.Count)
							{
								if (MasterCol.ExpandStyle >= TXColumnExpandStyle.cesDropDown)
								{
									i = XDBGrids.Units.XDBGrids.iiArrowDown;
								}
								else
								{
									i = XDBGrids.Units.XDBGrids.iiArrowRight - Convert.ToInt32(r2l ^ MasterCol.Expanded);
								}
								// Centres the image in the button: the midpoint minus half the
								// image size. For example, Left 100, Right 117 and a width of 16
								// give 108 - 8 = 100.
								XDBGrids.Units.XDBGrids.DrawImages(Grid.Indicators, Grid.Canvas, HeaderRect, (HeaderRect.Left + HeaderRect.Right >> 1) - (Grid.Indicators.Width >> 1), (HeaderRect.Top + HeaderRect.Bottom >> 1) - (Grid.Indicators.Height >> 1), i, false, false);
							}
						}
					}
				}
				Borland.Vcl.Units.Windows.InflateRect(ref cRect, - Grid.GridStyle.TitleColMargin, 0);
				if (Grid.FTitleImages != null)
				{
					Title = MasterCol.Title;
					// A title image is drawn only for an index inside the list. It takes its width
					// plus 2 from the left of the caption area.
					if (Title.ImageIndex >= 0 && Title.ImageIndex < Grid.FTitleImages.Count)
					{
						HeaderRect = cRect;
						cRect.Left += Grid.FTitleImages.Width + 2;
						HeaderRect.Right = XDBGrids.Units.XDBGrids.Min(cRect.Left, HeaderRect.Right);
						XDBGrids.Units.XDBGrids.DrawImages(Grid.FTitleImages, Grid.Canvas, HeaderRect, HeaderRect.Left + Frame.FrameOffs, (HeaderRect.Top + HeaderRect.Bottom >> 1) - (Grid.FTitleImages.Height >> 1), Title.ImageIndex, false, Frame.IsThemed);
					}
				}
				if (Grid.Markers != null)
				{
					Title = MasterCol.Title;
					// The marker takes its width plus 2 from the right of the caption area. Its
					// left edge is kept at least 2 pixels inside the area when FrameOffs is 2.
					if (Title.MarkerIndex >= 0 && Title.MarkerIndex < Grid.Markers.Count && cRect.Right > cRect.Left)
					{
						HeaderRect = cRect;
						cRect.Right -= Grid.Markers.Width + 2;
						HeaderRect.Left = XDBGrids.Units.XDBGrids.Max(cRect.Right, HeaderRect.Left + 2 * (Frame.FrameOffs == 2 ? 1 : 0));
						// Auto-align places the marker just after the caption text instead of at
						// the far right. For a centred caption, cRect.Left moves right by the same
						// amount Right moves left, so the text stays centred. For example, with
						// cRect 0..100, a text width of 20 and FrameOffs 2, the marker lands at 63
						// and cRect becomes 37..63, still centred on 50.
						if ((Grid.Options & TXDBGridOptions.dgMarkerAutoAlign) != 0 && Title.Alignment != TAlignment.taRightJustify)
						{
							
							switch (Title.Alignment)
							{
								
								case TAlignment.taLeftJustify:
									
									MarkerPos = cRect.Left	+ Frame.FrameOffs	+ XDBGrids.Units.XDBGrids.TextLinesWidth(Title.Caption, Grid.Canvas)	+ Frame.FrameOffs + 1;
									break;
								
								case TAlignment.taCenter:
									
									MarkerPos =	cRect.Left + (cRect.Right - cRect.Left) / 2 + XDBGrids.Units.XDBGrids.TextLinesWidth(Title.Caption, Grid.Canvas) / 2 +	Frame.FrameOffs + 1;
									break;
								
								default:
									
									MarkerPos = cRect.Right;
									break;
									
							}
							if (MarkerPos < cRect.Right)
							{
								if (Title.Alignment == TAlignment.taCenter)
								{
									cRect.Left += cRect.Right - MarkerPos;
								}
								cRect.Right = MarkerPos;
								HeaderRect.Left = MarkerPos;
							}
						}
						MarkerPos = (HeaderRect.Top + HeaderRect.Bottom >> 1) - (Grid.Markers.Height >> 1);
						if (Frame.IsThemed)
						{
							MarkerPos += (byte) Grid.FixedTheme - 2;
						}
						XDBGrids.Units.XDBGrids.DrawImages(Grid.Markers, Grid.Canvas, HeaderRect, HeaderRect.Left + 2 - Frame.FrameOffs, MarkerPos, Title.MarkerIndex, false, Frame.IsThemed);
					}
				}
				// The caption is clipped to the visible part so a partly scrolled title is not
				// drawn over the neighbouring cells.
				Borland.Vcl.Units.Windows.IntersectClipRect(Grid.Canvas.Handle, ClipRect.Left, ClipRect.Top, ClipRect.Right, ClipRect.Bottom);
				if (cRect.Right > cRect.Left)
				{
					Title = MasterCol.Title;
					XDBGrids.Units.XDBGrids.WriteText(Grid.Canvas, cRect, Frame.FrameOffs, Frame.FrameOffs, Title.Caption, Title.Alignment, Grid.IsRightToLeft(), Title.Ellipsis, Title.WordWrap, Title.VAlignment);
				}
				Borland.Vcl.Units.Windows.SelectClipRgn(Grid.Canvas.Handle, 0);
				// Undoes the pressed shift before the frame is drawn so the frame edges are not
				// offset.
				if (Grid.FPressed && object.Equals(MasterCol, Grid.FTrackCol))
				{
					OffsetTitleRect(ref Frame, ref TitleRect, - 1, - 1);
				}
				TitleRect.Left += dx;
				DrawFixedFrame(Grid, ref Frame, Grid.Canvas, ref TitleRect, MasterCol, true);
				TitleRect.Left -= dx;
				// Clearing gdFixed in the caller's AState records that the fixed look has already
				// been painted here.
				AState = AState & ~TGridDrawState.gdFixed;
			}
		}
		
		/// <summary>
		/// Does nothing without multi-select. Bookmarks are kept when dgAutoUnselectOff is set, but
		/// range selection always ends.
		/// </summary>
		static private void ClearSelection([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid)
		{
			if ((Grid.Options & TXDBGridOptions.dgMultiSelect) != 0)
			{
				if ((Grid.Options & TXDBGridOptions.dgAutoUnselectOff) == 0)
				{
					Grid.FBookmarks.Clear();
				}
				Grid.FSelecting = false;
			}
		}
		
		/// <summary>
		/// Moves Direction rows inside BeginUpdate/EndUpdate. With Shift held, it starts or extends
		/// a range from SelectionAnchor; otherwise it clears the selection.
		/// </summary>
		static private void SelectAndMove([System.Runtime.InteropServices.InAttribute()] ref KeyDownFrame Frame, [System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, bool Select, int Direction)
		{
			bool RowSelected;
			RowSelected = false;
			Grid.BeginUpdate();
			try
			{
				if ((Grid.Options & TXDBGridOptions.dgMultiSelect) != 0 && Grid.FDataLink.Active)
				{
					if (Select && (Frame.Shift & TShiftState.ssShift) != 0)
					{
						// The first shifted move makes the current row the anchor and selects it
						// before moving, so the row left behind stays selected.
						if (! (Grid.FSelecting))
						{
							Grid.SelectionAnchor = Grid.FBookmarks.CurrentRow();
							Grid.FBookmarks.CurrentRowSelected = true;
							Grid.FSelecting = true;
							RowSelected = true;
						}
						else
						{
							// When comparing the current row with the anchor gives -Direction (for
							// example -1 when moving down), the current row is unselected and the
							// row reached is not selected. Otherwise the row reached after MoveBy
							// is selected.
							RowSelected = Grid.FBookmarks.Compare(Grid.FBookmarks.CurrentRow(), Grid.SelectionAnchor) != - Direction;
							if (! (RowSelected))
							{
								Grid.FBookmarks.CurrentRowSelected = false;
							}
						}
					}
					else
					{
						ClearSelection(Grid);
					}
				}
				Grid.FDataLink.MoveBy(Direction);
				if (RowSelected)
				{
					Grid.FBookmarks.CurrentRowSelected = true;
				}
			}
			finally
			{
				Grid.EndUpdate();
			}
		}
		
		/// <summary>
		/// An insert row with no changes is not left by moving. At Eof it stays as it is; otherwise
		/// it is cancelled. Reaching Eof may then append a new row, unless dgAllowInsertOff is set
		/// or the data or grid does not allow editing.
		/// </summary>
		static private void NextRow([System.Runtime.InteropServices.InAttribute()] ref KeyDownFrame Frame, [System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, bool Select)
		{
			TDataSet DataSet;
			DataSet = Grid.FDataLink.DataSet;
			if (DataSet.State == TDataSetState.dsInsert && ! (DataSet.Modified) && ! (Grid.FDataLink.FModified))
			{
				if (Grid.FDataLink.Eof)
				{
					return;
				}
				DataSet.Cancel();
			}
			else
			{
				SelectAndMove(ref Frame, Grid, Select, 1);
			}
			if ((Grid.Options & TXDBGridOptions.dgAllowInsertOff) == 0)
			{
				if (Grid.FDataLink.Eof && DataSet.CanModify && ! (Grid.ReadOnly) && (Grid.Options & TXDBGridOptions.dgEditing) != 0)
				{
					DataSet.Append();
				}
			}
		}
		
		/// <summary>
		/// Moving up from an unchanged inserted row at Eof cancels that insert instead of moving.
		/// </summary>
		static private void PriorRow([System.Runtime.InteropServices.InAttribute()] ref KeyDownFrame Frame, [System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, bool Select)
		{
			TDataSet DataSet;
			DataSet = Grid.FDataLink.DataSet;
			if (DataSet.State == TDataSetState.dsInsert && ! (DataSet.Modified) && Grid.FDataLink.Eof && ! (Grid.FDataLink.FModified))
			{
				DataSet.Cancel();
			}
			else
			{
				SelectAndMove(ref Frame, Grid, Select, - 1);
			}
		}
		
		/// <summary>
		/// Steps one column at a time, wrapping past the last column to the next row's first data
		/// column (after the indicator and fixed columns) or before the first to the prior row's
		/// last column. For example, with ColCount 5 and indicator offset 1, forward from column 4
		/// moves to the next row at column 1.
		/// </summary>
		static private void Tab([System.Runtime.InteropServices.InAttribute()] ref KeyDownFrame Frame, [System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, bool GoForward)
		{
			int Col;
			int OldCol;
			OldCol = Grid.Col;
			Col = OldCol;
			Grid.BeginUpdate();
			try
			{
				do
				{
					if (GoForward)
					{
						Col++;
					}
					else
					{
						Col--;
					}
					if (Col >= Grid.ColCount)
					{
						NextRow(ref Frame, Grid, false);
						Col = Grid.FIndicatorOffset + Grid.FFixedCols;
					}
					else
					{
						if (Col < Grid.FIndicatorOffset + Grid.FFixedCols)
						{
							PriorRow(ref Frame, Grid, false);
							Col = Grid.ColCount - 1;
						}
					}
					// Stops when the search comes back to the starting column, which happens when
					// no other column is a tab stop. The return still runs EndUpdate and skips
					// MoveCol.
					if (Col == OldCol)
					{
						return ;
					}
				}
				while (! (Grid.get_TabStops(Col)));
				Grid.MoveCol(Col, 0);
			}
			finally
			{
				Grid.EndUpdate();
			}
		}
		
		/// <summary>
		/// Chooses the plural question when more than one bookmark is selected. The user is asked
		/// only with dgConfirmDelete, and only Cancel refuses.
		/// </summary>
		static private bool DeletePrompt([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Self)
		{
			bool Result;
			string Text;
			if (Self.FBookmarks.Count > 1)
			{
				Text = Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDeleteMultipleRecordsQuestion");
			}
			else
			{
				Text = Borland.Delphi.Units.System.ResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDeleteRecordQuestion");
			}
			if ((Self.Options & TXDBGridOptions.dgConfirmDelete) != 0)
			{
				if (Borland.Vcl.Units.Dialogs.MessageDlg(Text, TMsgDlgType.mtConfirmation, Borland.Vcl.Units.Dialogs.mbOKCancel, 0) == Borland.Vcl.Units.Controls.mrCancel)
				{
					return false;
				}
			}
			Result = true;
			return Result;
		}
		
		/// <summary>
		/// SendMessage handles each scroll message before returning. The SB_ENDSCROLL that follows
		/// completes the scroll sequence.
		/// </summary>
		static private void ScrollRowCells([System.Runtime.InteropServices.InAttribute()] TXCustomDBGrid Grid, int ScrollCode)
		{
			Borland.Vcl.Units.Windows.SendMessage(Grid.Handle, Borland.Vcl.Units.Messages.WM_HSCROLL, ScrollCode, 0);
			Borland.Vcl.Units.Windows.SendMessage(Grid.Handle, Borland.Vcl.Units.Messages.WM_HSCROLL, Borland.Vcl.Units.Windows.SB_ENDSCROLL, 0);
		}
	} // TXCustomDBGrid
} // XDBGrids
