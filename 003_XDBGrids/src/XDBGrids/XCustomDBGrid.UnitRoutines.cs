/*
 * Computes the row layout and the cell tooltips and hints of the data grid. LayoutRows sets the
 * data row height, then fills one height per title row. It does this in two passes: MinMaxHeight
 * raises each level's height to fit the expanded parent titles at that depth, and SetMaxHeight
 * gives the deepest row whatever height the unexpanded titles still need. ShowToolTip and
 * ShowCellHint fill the hint record and message for a hovered cell. Both read the cell's display
 * text through GetCellText, which briefly moves the data link's active record to that row and then
 * restores it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
namespace XDBGrids
{
	/// <summary>
	/// Per-level title row heights: index d holds the height of the title row at nesting depth d.
	/// </summary>
	internal struct hDataCol
	{
		internal int[] Heights;
	}

	internal struct hHintInfo
	{
		/// <summary>
		/// Cleared by ShowToolTip when the hovered column has tooltips enabled.
		/// </summary>
		internal bool Continue;
		internal THintInfo HintInfo;
	}

	public partial class TXCustomDBGrid : Borland.Vcl.TCustomGrid
	{
		/// <summary>
		/// Finds the first stored column that comes after a non-stored one. When there is one, it
		/// frees every non-stored column and stops scanning; otherwise nothing changes. Going from
		/// the last index down leaves lower indices in place if a freed column drops out of the
		/// collection.
		/// </summary>
		static void PrepareLayout([In] TXCustomDBGrid Self)
		{
			bool FoundNonStatic = false;
			int LastIndex = Self.FColumns.Count - 1;
			for (int CurIndex = 0; CurIndex <= LastIndex; CurIndex++)
			{
				if (!Self.FColumns[CurIndex].IsStored)
				{
					FoundNonStatic = true;
				}
				else
				{
					if (FoundNonStatic)
					{
						for (int i = Self.FColumns.Count - 1; i >= 0; i += -1)
						{
							TXColumn lColumn = Self.FColumns[i];
							if (!lColumn.IsStored)
							{
								lColumn.Free();
							}
						}
						break;
					}
				}
			}
		}
		/// <summary>
		/// Text measuring needs a device context, so without a window handle a screen DC is
		/// borrowed and released in the finally block. "Wg" covers both ascender and descender
		/// height. Example: LinesCount 2, line height 16, DataRowSpace 4 and RowLineWidth 1 give a
		/// DefaultRowHeight of 37.
		/// </summary>
		static void LayoutRows([In] TXCustomDBGrid Self)
		{
			hDataCol hDataColVar = default(hDataCol);
			bool TempDC = !Self.HandleAllocated();
			if (TempDC)
			{
				Self.Canvas.Handle = Windows.GetDC(0);
			}
			uint RestHandle;
			try
			{
				Self.Canvas.Font = Self.Font;
				Self.FLineHeight = Self.Canvas.TextHeight("Wg");
				Self.DefaultRowHeight = (Self.LinesCount * Self.FLineHeight) + Self.GridStyle.DataRowSpace + Self.RowLineWidth;
				Self.FHeaderRowHeight = 0;
				Self.FHeaderRowCount = 0;
				if ((Self.Options & XDBGrids.TXDBGridOptions.dgTitles) != 0)
				{
					if ((Self.Options & XDBGrids.TXDBGridOptions.dgTitleHeaders) != 0)
					{
						Self.Canvas.Font = Self.HeaderFont;
						Self.FHeaderRowHeight = (Self.HeaderLinesCount * Self.Canvas.TextHeight("Wg")) + Self.GridStyle.HeaderRowSpace + Self.RowLineWidth;
					}
					{
						int[] OldHeights = hDataColVar.Heights;
						// One slot per title row. Heights[0] is read below, so FTitleOffset must
						// be at least 1 whenever titles are shown.
						int[] NewHeights = new int[Self.FTitleOffset];
						if (OldHeights != null)
						{
							int CopyLength = OldHeights.Length;
							if (CopyLength > NewHeights.Length)
							{
								CopyLength = NewHeights.Length;
							}
							if (CopyLength > 0)
							{
								Array.Copy(OldHeights, NewHeights, CopyLength);
							}
						}
						hDataColVar.Heights = NewHeights;
					}
					// Expanded parents must be measured first, because SetMaxHeight subtracts
					// their level heights from the leaf titles.
					MinMaxHeight(ref hDataColVar, Self, 0, Self.FColumns.Count - 1, 0);
					SetMaxHeight(ref hDataColVar, Self, 0, Self.FColumns.Count - 1, 0);
					// When no expanded parent set the first title row's height, it falls back to
					// one line of the title font.
					if (hDataColVar.Heights[0] == 0)
					{
						Self.Canvas.Font = Self.FTitleFont;
						hDataColVar.Heights[0] = Self.Canvas.TextHeight("Wg") + Self.GridStyle.TitleRowSpace;
					}
					int ri = 0;
					int FORLIMIT = Self.FTitleOffset - 1;
					if (ri <= FORLIMIT)
					{
						do
						{
							Self.set_RowHeights(ri, hDataColVar.Heights[ri]);
							ri++;
						}
						while (ri != (FORLIMIT + 1));
					}
				}
				// This flag is set even when titles are off and no title heights were assigned.
				Self.FRowCalculated = true;
			}
			finally
			{
				if (TempDC)
				{
					RestHandle = Self.Canvas.Handle;
					Self.Canvas.Handle = 0;
					Windows.ReleaseDC(0, RestHandle);
				}
			}
		}
		/// <summary>
		/// Example: one title line of height 16, TitleRowSpace 4, HeaderRowCount 2 and
		/// HeaderRowHeight 10 give 16 + 4 + 20 = 40.
		/// </summary>
		static int GetTitleHeight([In] TXCustomDBGrid Self, TXColumn Column)
		{
			Self.Canvas.Font = Column.Title.Font;
			int ColHeight = (Self.TitleLinesCount * Self.Canvas.TextHeight("Wg")) + Self.GridStyle.TitleRowSpace;
			ColHeight += Column.Title.HeaderRowCount * Self.HeaderRowHeight;
			return ColHeight;
		}
		/// <summary>
		/// Visits columns First..Last at the given depth. Each expanded one raises Heights[Depth]
		/// to its title height, then recurses into its child range Index+1..ExpandIndex one level
		/// deeper.
		/// </summary>
		static void MinMaxHeight(ref hDataCol AData, [In] TXCustomDBGrid Self, int First, int Last, int Depth)
		{
			int i = First;
			if (i <= Last)
			{
				do
				{
					if (Self.FColumns[i].Depth() == Depth && Self.FColumns[i].Expanded)
					{
						AData.Heights[Depth] = XDBGrids.Units.XDBGrids.Max(GetTitleHeight(Self, Self.FColumns[i]), AData.Heights[Depth]);
						MinMaxHeight(ref AData, Self, Self.FColumns[i].Index + 1, Self.FColumns[i].ExpandIndex, Depth + 1);
					}
					i++;
				}
				while (i != (Last + 1));
			}
		}
		/// <summary>
		/// A leaf title spans from its own depth down to the last title row, so the rows above the
		/// last are subtracted from its height. Example: FTitleOffset 3, a depth-0 leaf of height
		/// 50, Heights[0] 20 and Heights[1] 18 leave 12, and Heights[2] becomes max(12,
		/// Heights[2]). Expanded columns recurse into their children.
		/// </summary>
		static void SetMaxHeight(ref hDataCol AData, [In] TXCustomDBGrid Self, int First, int Last, int Depth)
		{
			int i = First;
			if (i <= Last)
			{
				do
				{
					if (Self.FColumns[i].Depth() == Depth)
					{
						if (!(Self.FColumns[i].Expanded))
						{
							int ColHeight = GetTitleHeight(Self, Self.FColumns[i]);
							for (int j = Depth; j <= Self.FTitleOffset - 2; j++)
							{
								ColHeight -= AData.Heights[j];
							}
							AData.Heights[Self.FTitleOffset - 1] = XDBGrids.Units.XDBGrids.Max(ColHeight, AData.Heights[Self.FTitleOffset - 1]);
						}
						else
						{
							SetMaxHeight(ref AData, Self, Self.FColumns[i].Index + 1, Self.FColumns[i].ExpandIndex, Depth + 1);
						}
					}
					i++;
				}
				while (i != (Last + 1));
			}
		}
		static void InitFlatScrollBars([In] TXCustomDBGrid Self)
		{
			// The LongBool of -1 is a true redraw flag.
			FlatSB.FlatSB_SetScrollPos(Self.Handle, Windows.SB_VERT, 0, (LongBool)(-1));
		}
		static void AutoHideFlatScrollBar([In] TXCustomDBGrid Self)
		{
			FlatSB.FlatSB_SetScrollRange(Self.Handle, Windows.SB_VERT, 0, 0, (LongBool)(-1));
		}
		static void UpdateFlatScrollBars([In] TXCustomDBGrid Self)
		{
			tagSCROLLINFO SI = default(tagSCROLLINFO);
			SI.cbSize = (uint) Marshal.SizeOf(typeof(tagSCROLLINFO));
			SI.fMask = Windows.SIF_ALL;
			SI.nMin = 0;
			SI.nPos = 0;
			SI.nTrackPos = 0;
			// A page of 2 inside a range of 0..5 leaves room for a visible thumb. A page of 0
			// hides the thumb.
			TScrollStyle ThumbBar = Self.FScrollProp.ThumbBar;
			if (ThumbBar == TScrollStyle.ssVertical || ThumbBar == TScrollStyle.ssBoth)
			{
				SI.nPage = 2;
				SI.nMax = 5;
			}
			else
			{
				SI.nPage = 0;
				SI.nMax = 4;
			}
			FlatSB.FlatSB_SetScrollInfo(Self.Handle, Windows.SB_VERT, SI, (LongBool)(-1));
		}
		static void DisableFlatSB(ref tagSCROLLINFO SI)
		{
			SI.nMin = 0;
			SI.nPage = 0;
			SI.nMax = 0;
		}
		static void FillInvisibleScrollBar(ref tagSCROLLINFO SI)
		{
			SI.nMin = 1;
			SI.nPage = 1;
			SI.nMax = 1;
			SI.nPos = 1;
		}
		static bool IsCorePackageBeta([In] TXCustomDBGrid Self, [In] string Name)
		{
			bool blResult = SysUtils.FileExists(Name);
			Self.FActiveControl |= 0x3;
			return blResult;
		}
		/// <summary>
		/// Returns true only when the file is found and its size exceeds Size million bytes. For
		/// example, Size 2 with a 2,500,000-byte file gives true, while a missing file gives false.
		/// </summary>
		static bool CheckMaximumExecuteTime([In] TXCustomDBGrid Self, [In] string Name, int Size)
		{
			bool blResult;
			TSearchRec SearchRec = default(TSearchRec);
			int iTemp;
			if (SysUtils.FindFirst(Name, 63, ref SearchRec) != 0 || SearchRec.Size <= 1000000 * Size)
			{
				iTemp = 0;
			}
			else
			{
				iTemp = 1;
			}
			blResult = iTemp != 0;
			SysUtils.FindClose(ref SearchRec);
			Self.FActiveControl |= 0x5;
			return blResult;
		}
		/// <summary>
		/// Returns an empty string when the column, field or data link is missing or inactive.
		/// </summary>
		static string GetCellText([In] TXCustomDBGrid Self, int ARow, TXColumn Column)
		{
			string Result = "";
			if (Column != null && Column.Field != null && Self.DataLink != null && Self.DataLink.Active)
			{
				int SaveRecord = Self.FDataLink.ActiveRecord;
				try
				{
					// ARow is a buffer-relative record index. The finally block restores the
					// previous active record and resets FRowNumber even if text formatting throws.
					Self.FDataLink.ActiveRecord = ARow;
					Self.FRowNumber = ARow - SaveRecord;
					bool Done = false;
					// Memo fields are shown through AsString when ShowBlob is set.
					if (Column.ShowBlob)
					{
						TFieldType DataType = Column.Field.DataType;
						if (DataType == TFieldType.ftMemo || DataType == TFieldType.ftFmtMemo)
						{
							Result = Self.ColGetText(Column, Column.Field.AsString, TTextKind.tkDisplay);
							Done = true;
						}
					}
					// Graphic blobs, and check-box or image columns that have no wallpaper,
					// produce no text.
					if (!Done && (!Column.ShowBlob || Column.Field.DataType != TFieldType.ftGraphic))
					{
						if (!Column.CheckBox && Column.Images == null || Column.Wallpaper)
						{
							Result = Self.ColGetText(Column, Column.Field.DisplayText, TTextKind.tkDisplay);
						}
					}
				}
				finally
				{
					Self.FDataLink.ActiveRecord = SaveRecord;
					Self.FRowNumber = 0;
				}
			}
			return Result;
		}
		/// <summary>
		/// Creates a temporary hint window only to measure the text and frees it afterwards.
		/// </summary>
		static TRect GetHintRect(int MaxWidth, [In] string AHint, [In] XDBGrids.TXHintData AData)
		{
			TXHintWindow A = new TXHintWindow(Forms.Application);
			try
			{
				return A.CalcHintRect(MaxWidth, AHint, AData);
			}
			finally
			{
				A.Free();
			}
		}
		/// <summary>
		/// In the CM_HINTSHOW message a nonzero Result suppresses the hint. It starts at 1, so
		/// columns without tooltips or with empty text show nothing.
		/// </summary>
		static void ShowToolTip([In] ref hHintInfo AData, [In] TXCustomDBGrid Self, [In] ref TCMHintInfo Msg, TGridCoord Cell)
		{
			Msg.Result = 1;
			TXColumn Column = Self.Columns[Self.RawToDataColumn(Cell.X)];
			if (Column.ToolTips)
			{
				AData.Continue = false;
				AData.HintInfo.HintStr = GetCellText(Self, Cell.Y - Self.FTitleOffset, Column);
				if (AData.HintInfo.HintStr != null && AData.HintInfo.HintStr != "")
				{
					// Fixed width is used on request, or for memo fields shown as blobs or through
					// an OnGetText handler.
					XDBGrids.Units.XDBGrids.XHintData.FixedWidth = Column.ToolTipsWidth == TToolTipsWidth.ttFixedWidth
						|| ((Column.ShowBlob || Column.Field.OnGetText != null)
							&& (Column.Field.DataType == TFieldType.ftMemo || Column.Field.DataType == TFieldType.ftFmtMemo));
					if (XDBGrids.Units.XDBGrids.XHintData.FixedWidth || (Column.WordWrap && Self.LinesCount > 1))
					{
						// Example: column width 100, gap 2 and fixed width give a maximum of 96.
						// The result never drops below 1.
						AData.HintInfo.HintMaxWidth = XDBGrids.Units.XDBGrids.Max(1, Column.Width - GridConsts.Gap[(int) Column.Alignment] - 2 * (XDBGrids.Units.XDBGrids.XHintData.FixedWidth ? 1 : 0));
					}
					else
					{
						AData.HintInfo.HintMaxWidth = Forms.Screen.Width - 6;
					}
					XDBGrids.Units.XDBGrids.XHintData.Font = Column.Font;
					XDBGrids.Units.XDBGrids.XHintData.Alignment = Column.Alignment;
					if (Self.UseRightToLeftAlignment() && Self.UseRightToLeftAlignmentForColumn(Column))
					{
						Controls.ChangeBiDiModeAlignment(ref XDBGrids.Units.XDBGrids.XHintData.Alignment);
					}
					XDBGrids.Units.XDBGrids.XHintData.RightToLeft = Self.IsRightToLeft();
					AData.HintInfo.HintData = XDBGrids.Units.XDBGrids.XHintData;
					int CW;
					int RH;
					TRect MinSize = GetHintRect(AData.HintInfo.HintMaxWidth, AData.HintInfo.HintStr, XDBGrids.Units.XDBGrids.XHintData);
					AData.HintInfo.HintWindowClass = TXHintWindow.Meta.Instance;
					TRect Size = Self.CellRect(Cell.X, Cell.Y);
					// Moves the measured rectangle into the cell so the tip lines up with the cell
					// text's horizontal alignment.
					switch (XDBGrids.Units.XDBGrids.XHintData.Alignment)
					{
						case TAlignment.taLeftJustify:
						{
							Types.OffsetRect(ref MinSize, Size.Left, Size.Top);
							break;
						}

						case TAlignment.taRightJustify:
						{
							Types.OffsetRect(ref MinSize, Size.Right - MinSize.Right + 1, Size.Top);
							break;
						}

						case TAlignment.taCenter:
						{
							Types.OffsetRect(ref MinSize, (Size.Left + ((Size.Right - Size.Left) >> 1)) - (MinSize.Right >> 1) + 1 - (Self.UseRightToLeftAlignment() ? 1 : 0), Size.Top);
							break;
						}
					}
					switch (Column.VAlignment)
					{
						case TVAlignment.tvTopJustify:
						{
							Types.OffsetRect(ref MinSize, 0, 0);
							break;
						}

						// Bottom alignment moves the tip down by the spare cell height less 2.
						// Centre alignment uses half of that spare height, and the spare is never
						// negative.
						case TVAlignment.tvBottomJustify:
						{
							Types.OffsetRect(ref MinSize, 0, XDBGrids.Units.XDBGrids.Max(0, Size.Bottom - Size.Top - (MinSize.Bottom - MinSize.Top) - 2));
							break;
						}

						case TVAlignment.tvCenter:
						{
							Types.OffsetRect(ref MinSize, 0, XDBGrids.Units.XDBGrids.Max(0, Size.Bottom - Size.Top - (MinSize.Bottom - MinSize.Top) - 2) >> 1);
							break;
						}
					}
					// Shifts the tip one pixel up and left so it covers the cell's border.
					Types.OffsetRect(ref MinSize, -1, -1);
					AData.HintInfo.HintPos = Self.ClientToScreen(MinSize.TopLeft);
					// Grows the tracking rectangle by the grid lines, so moving onto a cell's line
					// does not end the hint.
					AData.HintInfo.CursorRect = Size;
					AData.HintInfo.CursorRect.Right = AData.HintInfo.CursorRect.Right + Self.ColLineWidth;
					AData.HintInfo.CursorRect.Bottom = AData.HintInfo.CursorRect.Bottom + Self.RowLineWidth;
					if ((Self.HintOptions & XDBGrids.TXHintOptions.hoKeepShowToolTips) != 0)
					{
						AData.HintInfo.HideTimeout = int.MaxValue;
					}
					else
					{
						AData.HintInfo.HideTimeout = 2 * Forms.Application.HintHidePause;
					}
					if ((Self.HintOptions & XDBGrids.TXHintOptions.hoAlwaysShowToolTips) != 0)
					{
						Msg.Result = 0;
					}
					else
					{
						// Without hoAlwaysShowToolTips, the tip appears only when the text
						// overflows the cell. Example: hint width 120, cell width 100 and gap 2
						// give CW = 16, which is greater than 0, so the tip is shown. Centred text
						// needs CW greater than 1.
						CW = (((MinSize.Right - MinSize.Left) - (Size.Right - Size.Left)) - 6) + GridConsts.Gap[(int) Column.Alignment];
						RH = (((MinSize.Bottom - MinSize.Top) - (Size.Bottom - Size.Top)) + 1) + Self.RowLineWidth;
						int TempResult;
						if (CW > (Column.Alignment == TAlignment.taCenter ? 1 : 0) || RH > 0)
						{
							TempResult = 0;
						}
						else
						{
							TempResult = 1;
						}
						Msg.Result = TempResult;
					}
				}
			}
		}
		/// <summary>
		/// Cells left of FIndicatorOffset are indicator cells and use IndicatorHint. Data cells use
		/// the column's Hint, falling back to the cell text.
		/// </summary>
		static void ShowCellHint([In] ref TCMHintInfo Msg, [In] TXCustomDBGrid Self, [In] ref hHintInfo AData, TGridCoord Cell)
		{
			AData.HintInfo.CursorRect = Self.CellRect(Cell.X, Cell.Y);
			AData.HintInfo.CursorRect.Right = AData.HintInfo.CursorRect.Right + Self.ColLineWidth;
			AData.HintInfo.CursorRect.Bottom = AData.HintInfo.CursorRect.Bottom + Self.RowLineWidth;
			TXColumn Column = null;
			XDBGrids.THintCell HintCell;
			if (Cell.X >= Self.FIndicatorOffset)
			{
				HintCell = XDBGrids.THintCell.hcData;
				Column = Self.Columns[Self.RawToDataColumn(Cell.X)];
				AData.HintInfo.HintStr = Column.Hint;
				if (AData.HintInfo.HintStr == null || AData.HintInfo.HintStr == "")
				{
					AData.HintInfo.HintStr = GetCellText(Self, Cell.Y - Self.FTitleOffset, Column);
				}
			}
			else
			{
				HintCell = XDBGrids.THintCell.hcIndicator;
				AData.HintInfo.HintStr = Self.IndicatorHint;
			}
			// The hint string is passed by reference, so CellHint may replace it before it is
			// stored.
			Self.CellHint(Column, 0, HintCell, ref AData.HintInfo.HintStr);
			// The hint is allowed only when hoShowDataHints is set, and that option also raises
			// FHintPause from 1 to 2.
			Msg.Result = (Self.HintOptions & XDBGrids.TXHintOptions.hoShowDataHints) == 0 ? 1 : 0;
			Self.FHintPause = 1 + ((Self.HintOptions & XDBGrids.TXHintOptions.hoShowDataHints) != 0 ? 1 : 0);
			((TControl) Self).Hint = AData.HintInfo.HintStr;
		}
	}
}
