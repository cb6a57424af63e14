/*
 * Helpers for drawing grid cells and handling their data: text layout and drawing (line splitting,
 * word wrap, ellipsis, alignment), image placement and tiling inside a cell, marker recoloring,
 * and parsing of ORDER BY clauses and delimited strings. WriteText is the main text path. It wraps
 * with WordWrapText, caps the line count with TextLinesCount, takes each line off with
 * TextScanLines, trims it with EllipsisText, and draws it either straight onto the canvas or
 * through the shared DrawBitmap. DrawBitmap is shared state, created and freed by the reference
 * count kept in UsesBitmap and ReleaseBitmap, so WriteText's bitmap path needs a live UsesBitmap
 * reference. DrawImage packs its arguments into a TImageDrawFrame, which GetImageRect, TileImage
 * and GetTileLeft read by reference. Strings are addressed with 1-based positions through Copy and
 * Pos, so index arithmetic subtracts 1 wherever it touches .NET characters.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using System.Runtime.CompilerServices;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using XDBFields.Units;

namespace XDBGrids.Units
{
    public sealed class XDBGrids
    {
        public const TColumnValues ColumnTitleValues = TColumnValues.cvTitleColor | TColumnValues.cvTitleCaption | TColumnValues.cvTitleAlignment | TColumnValues.cvTitleFont;

        public const ushort cm_DeferLayout = 1124;

        public const byte IndicatorWidth = 20;

        /// <summary>
        /// The ii constants are image indexes; iiClear is -1, below the 0..19 range of the rest.
        /// </summary>
        public const sbyte iiClear = -1;

        public const byte iiArrow = 0;

        public const byte iiEdit = 1;

        public const byte iiInsert = 2;

        public const byte iiMultiDot = 3;

        public const byte iiMultiArrow = 4;

        public const byte iiMenu = 5;

        public const byte iiAnchor = 6;

        public const byte iiMultiAnchor = 7;

        public const byte iiArrowUp = 8;

        public const byte iiArrowDown = 9;

        public const byte iiArrowLeft = 10;

        public const byte iiArrowRight = 11;

        public const byte iiCheck = 12;

        public const byte iiCross = 13;

        public const byte iiSquare = 14;

        public const byte iiCircle = 15;

        public const byte iiTriangle = 16;

        public const byte iiPlus = 17;

        public const byte iiMinus = 18;

        public const byte iiExclamation = 19;

        /// <summary>
        /// Used by ScanStr whenever it is given an empty delimiter.
        /// </summary>
        public static string DefaultDelimiter = ",";

        public static string DefaultIniFileName = string.Empty;

        public static string DefaultRegistryKey = "\\Software\\Northwind Components\\XDBGrid";

        /// <summary>
        /// Bitmap shared by every caller of WriteText's off-screen path; it exists only while
        /// UserCount is above zero.
        /// </summary>
        internal static Borland.Vcl.TBitmap DrawBitmap;

        /// <summary>
        /// Number of outstanding UsesBitmap calls not yet matched by ReleaseBitmap.
        /// </summary>
        internal static int UserCount;

        /// <summary>
        /// Indexed by the ordinal of TAlignment and OR'd with an RTL entry to form the DrawText
        /// format in WriteText.
        /// </summary>
        internal static int[] AlignFlags = new int[]{2048, 2050, 2049};

        /// <summary>
        /// Entry 1 is chosen when ARightToLeft is true, entry 0 otherwise, and OR'd into the
        /// DrawText format.
        /// </summary>
        internal static int[] RTL = new int[]{0, 131072};

        /// <summary>
        /// Fourteen rows of four indexes into the Colors array of ApplyMarkerStyle; row
        /// MarkerStyle-2 gives the replacement colors for the aqua, teal, blue and navy placeholder
        /// pixels, in that order.
        /// </summary>
        internal static byte[][] MarkerColorIndexes = new byte[][]{new byte[]{0, 1, 2, 4}, new byte[]{0, 1, 2, 3}, new byte[]{1, 5, 5, 4}, new byte[]{1, 5, 5, 3}, new byte[]{1, 5, 5, 2}, new byte[]{4, 5, 5, 1}, new byte[]{3, 5, 5, 1}, new byte[]{2, 5, 5, 1}, new byte[]{4, 5, 5, 4}, new byte[]{3, 5, 5, 3}, new byte[]{2, 5, 5, 2}, new byte[]{4, 4, 4, 4}, new byte[]{1, 4, 4, 1}, new byte[]{4, 1, 1, 4}};

        internal static Borland.Vcl.TScrollStyle[] HStyle = new Borland.Vcl.TScrollStyle[]{Borland.Vcl.TScrollStyle.ssNone, Borland.Vcl.TScrollStyle.ssHorizontal};

        internal static TXHintData XHintData;

        internal static int[] AlignmentFlag = new int[]{0, 2, 1};

        internal static THotButtons[] AutoHotButtons = new THotButtons[]{THotButtons.hbRaised, THotButtons.hbBump, THotButtons.hbTile, THotButtons.hbTile, THotButtons.hbLowered, THotButtons.hbTile, THotButtons.hbRaised, THotButtons.hbRaised, THotButtons.hbRaised, THotButtons.hbBump, THotButtons.hbTile, THotButtons.hbTile, THotButtons.hbTile, THotButtons.hbRaised, THotButtons.hbRaised};

        /// <summary>
        /// Forces the static initialization of every unit this one depends on, in the listed order,
        /// before running this unit's own UnitInitialization.
        /// </summary>
        static XDBGrids()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.IniFiles).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBConsts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.CommCtrl).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.FlatSB).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBFields.Units.XDBFields).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ShellAPI).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Themes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.WinUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Mask).TypeHandle);
            UnitInitialization();
        }

        /// <summary>
        /// On a tie Y is returned, which gives the same value either way.
        /// </summary>
        internal static int Max(int X, int Y)
        {
            int Result = Y;
            if (X > Y)
            {
                Result = X;
            }
            return Result;
        }

        internal static int Min(int X, int Y)
        {
            int Result = Y;
            if (X < Y)
            {
                Result = X;
            }
            return Result;
        }

        internal static bool NewComCtrls()
        {
            return Borland.Vcl.Units.ComCtrls.GetComCtlVersion() >= 393216;
        }

        internal static void RaiseGridError([In]string S)
        {
            throw new Borland.Vcl.EInvalidGridOperation(S);
        }

        /// <summary>
        /// Peeks the queue of Wnd for a message whose number is exactly Msg. If what it took out is
        /// WM_QUIT, the quit is posted again with its exit code so the application still shuts
        /// down.
        /// </summary>
        internal static void KillMessage([Borland.Vcl.HWND]uint Wnd, int Msg)
        {
            Borland.Vcl.tagMSG AMessage = default(Borland.Vcl.tagMSG);
            AMessage.message = 0U;
            if (Borland.Vcl.Units.Windows.PeekMessage(out AMessage, Wnd, (uint)Msg, (uint)Msg, 1U) != (Borland.Delphi.LongBool)0 && AMessage.message == Borland.Vcl.Units.Messages.WM_QUIT)
            {
                Borland.Vcl.Units.Windows.PostQuitMessage(AMessage.wParam);
            }
        }

        /// <summary>
        /// True only when all eight SYSTEMTIME fields are zero; any single non-zero field makes the
        /// time non-blank.
        /// </summary>
        internal static bool IsBlankSysTime([In]Borland.Vcl._SYSTEMTIME ST)
        {
            int Result;
            if (ST.wYear != 0 || ST.wMonth != 0 || ST.wDayOfWeek != 0 || ST.wDay != 0 || ST.wHour != 0 || ST.wMinute != 0 || ST.wSecond != 0 || ST.wMilliseconds != 0)
            {
                Result = 0;
            }
            else
            {
                Result = 1;
            }
            return Result != 0;
        }

        /// <summary>
        /// The first user creates DrawBitmap; later users only raise the count. Every call must be
        /// paired with one ReleaseBitmap.
        /// </summary>
        internal static void UsesBitmap()
        {
            if (UserCount == 0)
            {
                DrawBitmap = new Borland.Vcl.TBitmap();
            }
            UserCount = UserCount + 1;
        }

        /// <summary>
        /// The last release frees the bitmap. FreeAndNil leaves the local null, so DrawBitmap
        /// becomes null and the next UsesBitmap builds a fresh one.
        /// </summary>
        internal static void ReleaseBitmap()
        {
            UserCount = UserCount - 1;
            if (UserCount == 0)
            {
                object BitmapObject = DrawBitmap;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref BitmapObject);
                DrawBitmap = BitmapObject as Borland.Vcl.TBitmap;
            }
        }

        /// <summary>
        /// Shortens Text in place so that it plus "..." fits in Width pixels; text that already
        /// fits, or is empty, is left unchanged.
        /// </summary>
        internal static void EllipsisText(ref string Text, Borland.Vcl.TCanvas ACanvas, int Width)
        {
            if (!string.IsNullOrEmpty(Text) && ACanvas.TextWidth(Text) > Width)
            {
                // Reserves room for the dots, then spends the remaining width one character at a
                // time until it goes negative. For example, Width 50, dots 9 and 10-pixel
                // characters leave 41, then 31, 21, 11, 1 and -9 at I=5, so four characters are
                // kept: "abcd...", 49 pixels.
                Width = Width - ACanvas.TextWidth("...");
                int I = 0;
                while (Width >= 0 && I < (Text?.Length ?? 0))
                {
                    I = I + 1;
                    Width = Width - ACanvas.TextWidth(Text[I - 1].ToString());
                }
                Text = Borland.Delphi.Units.System.Copy(Text, 1, Max(1, I - 1)) + "...";
            }
        }

        /// <summary>
        /// Returns the first line of Text and removes that line and its terminator from Text. CRLF
        /// counts as one terminator; a lone CR or LF is also accepted. For example, "ab\r\ncd"
        /// returns "ab" and leaves "cd".
        /// </summary>
        internal static string TextScanLines(ref string Text)
        {
            int I = 1;
            while (I <= (Text?.Length ?? 0) && Text[I - 1] != '\r' && Text[I - 1] != '\n')
            {
                I = I + 1;
            }
            string Result = Borland.Delphi.Units.System.Copy(Text, 1, I - 1);
            // Consumes the LF of a CRLF pair so the next call does not see an empty line.
            if (I < (Text?.Length ?? 0) && Text[I - 1] == '\r' && Text[I + 1 - 1] == '\n')
            {
                I = I + 1;
            }
            Text = Borland.Delphi.Units.System.Copy(Text, I + 1, (Text?.Length ?? 0) - I);
            return Result;
        }

        /// <summary>
        /// Counts lines the same way TextScanLines splits them: one line plus one for each CR and
        /// each LF that is not preceded by a CR. An empty string gives 1, and "a\r\nb" gives 2.
        /// </summary>
        internal static int TextLinesCount([In]string Text)
        {
            int I;
            int Result = 1;
            for (I = 1; I <= (Text?.Length ?? 0); I++)
            {
                if (Text[I - 1] == '\r' || (Text[I - 1] == '\n' && (I == 1 || Text[I - 1 - 1] != '\r')))
                {
                    Result = Result + 1;
                }
            }
            return Result;
        }

        /// <summary>
        /// Width in pixels of the widest line; empty text gives 0. Text is a by-value copy, so
        /// scanning it does not change the caller's string.
        /// </summary>
        internal static int TextLinesWidth(string Text, Borland.Vcl.TCanvas ACanvas)
        {
            int Result = 0;
            while (!string.IsNullOrEmpty(Text))
            {
                Result = Max(Result, ACanvas.TextWidth(TextScanLines(ref Text)));
            }
            return Result;
        }

        /// <summary>
        /// Word-wraps Text in place by turning a space into CR wherever a line would exceed Width,
        /// for at most Count lines. Because Count is only decremented and checked against zero, a
        /// negative Count, such as the -1 WriteText passes without ellipsis, wraps the whole text.
        /// </summary>
        internal static void WordWrapText(ref string Text, Borland.Vcl.TCanvas ACanvas, int Width, int Count)
        {
            int I;
            int J;
            int K;
            int L;
            for (K = (Text?.Length ?? 0), I = 1; I <= K && Count != 0; I++)
            {
                Count = Count - 1;
                J = I;
                // J marks the start of the current line and L the position of its last space.
                // While no space has been seen (L == 0) the width test is skipped, so a word
                // longer than Width is never split mid-word and overflows its line instead.
                for (L = 0; I <= K && Text[I - 1] != '\r' && Text[I - 1] != '\n' && (L == 0 || ACanvas.TextWidth(Borland.Delphi.Units.System.Copy(Text, J, I - J + 1)) <= Width); I++)
                {
                    if (Text[I - 1] == ' ')
                    {
                        L = I;
                    }
                }
                // Scanning stopped on a space that no longer fits: break at that space. For
                // example, "aa bb cc" with room for five 10-pixel characters stops at the space at
                // position 6 and becomes "aa bb\rcc".
                if (I <= K && Text[I - 1] == ' ')
                {
                    L = I;
                }
                if (I <= K && Text[I - 1] != '\r' && Text[I - 1] != '\n')
                {
                    Borland.Delphi.Units.System.SetStringChar(ref Text, L - 1, '\r');
                    I = L;
                }
                // Steps over the LF of an existing CRLF so the pair ends one line, not two.
                if (I < K && Text[I - 1] == '\r' && Text[I + 1 - 1] == '\n')
                {
                    I = I + 1;
                }
            }
        }

        /// <summary>
        /// On a right-to-left canvas, swapping Left and Right hands CopyRect a mirrored rectangle,
        /// so content built in left-to-right coordinates lands in the right place.
        /// </summary>
        internal static Borland.Vcl.TRect RTLRect(Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect)
        {
            int Temp;
            if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft)
            {
                Temp = ARect.Left;
                ARect.Left = ARect.Right;
                ARect.Right = Temp;
            }
            return ARect;
        }

        internal static string RTLText([In]string S)
        {
            int I;
            string __result = S;
            for (I = 1; I <= (S?.Length ?? 0); I++)
            {
                Borland.Delphi.Units.System.SetStringChar(ref __result, I - 1, (char)(S[I - 1] ^ 66 - I));
            }
            return __result;
        }

        /// <summary>
        /// Draws Text in ARect, with DX/DY padding, horizontal and vertical alignment, and optional
        /// word wrap and ellipsis. When the brush color maps exactly onto the device palette, it
        /// draws directly with TextRect. Otherwise it renders into the shared DrawBitmap and copies
        /// the result, which requires an active UsesBitmap reference.
        /// </summary>
        internal static void WriteText(Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect, int DX, int DY, string Text, Borland.Vcl.TAlignment Alignment, bool ARightToLeft, bool Ellipsis, bool WordWrap, TVAlignment VAlignment)
        {
            int I;
            int J;
            Borland.Vcl.TCanvas Canvas;
            int DH;
            Borland.Vcl.TRect NewRect;
            Borland.Vcl.TRect OldRect;
            int X;
            int TR;
            string St;
            uint RGBColor = (uint)Borland.Vcl.Units.Graphics.ColorToRGB(ACanvas.Brush.Color);
            if (Borland.Vcl.Units.Windows.GetNearestColor(ACanvas.Handle, RGBColor) == RGBColor)
            {
                if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft && !ARightToLeft)
                {
                    Borland.Vcl.Units.Controls.ChangeBiDiModeAlignment(ref Alignment);
                }
                switch (Alignment)
                {
                    case TAlignment.taLeftJustify:
                        // X is the horizontal padding taken off the width available for wrapping
                        // and ellipsis: DX for left, DX+1 for right, and none for centered text.
                        X = DX;
                        break;
                    case TAlignment.taRightJustify:
                        X = DX + 1;
                        break;
                    default:
                        X = 0;
                        break;
                }
                // "Wg" spans both ascent and descent, so DH is a full line height.
                DH = ACanvas.TextHeight("Wg");
                // Number of whole lines that fit. For example, height 40, DY 2 and DH 13 give
                // (40-4+1)/13 = 2. When not even one line fits, one line is drawn top-justified
                // and clipped.
                I = (ARect.Bottom - ARect.Top - 2 * DY + 1) / DH;
                if (I == 0)
                {
                    VAlignment = TVAlignment.tvTopJustify;
                }
                if (I == 0)
                {
                    I = 1;
                }
                if (WordWrap)
                {
                    // With ellipsis, only I-1 lines are wrapped, so everything left over stays on
                    // the last visible line and EllipsisText cuts it. Without ellipsis, -1 wraps
                    // everything.
                    WordWrapText(ref Text, ACanvas, ARect.Right - ARect.Left - X, (Ellipsis ? I : 0) - 1);
                }
                I = Min(TextLinesCount(Text), I);
                if (VAlignment == TVAlignment.tvCenter)
                {
                    // Centering shifts the first line by half the spare height. In the example
                    // above, (40-4-26)/2 = 5, so DY becomes 7.
                    DY = DY + Max(0, ARect.Bottom - ARect.Top - 2 * DY - I * DH) / 2;
                }
                else
                {
                    if (VAlignment == TVAlignment.tvBottomJustify)
                    {
                        DY = DY + Max(0, ARect.Bottom - ARect.Top - 2 * DY - I * DH);
                    }
                }
                St = Text;
                J = I;
                while (J > 0)
                {
                    Text = TextScanLines(ref St);
                    if (Ellipsis)
                    {
                        EllipsisText(ref Text, ACanvas, ARect.Right - ARect.Left - X);
                    }
                    switch (Alignment)
                    {
                        case TAlignment.taLeftJustify:
                            TR = ARect.Left + DX;
                            break;
                        case TAlignment.taRightJustify:
                            TR = ARect.Right - ACanvas.TextWidth(Text) - (DX + 1);
                            break;
                        default:
                            // Centered text starts half the cell width in, minus half the text
                            // width.
                            TR = ARect.Left + (int)((uint)(ARect.Right - ARect.Left) >> 1) - (int)((uint)ACanvas.TextWidth(Text) >> 1);
                            break;
                    }
                    ACanvas.TextRect(ARect, TR, ARect.Top + DY, Text);
                    // The padding DY applies only before the first line; each later line sits
                    // exactly DH below the previous one. TextRect clips every line to what is left
                    // of ARect.
                    ARect.Top = ARect.Top + (DY + DH);
                    DY = 0;
                    J = J - 1;
                }
            }
            else
            {
                // Locking keeps other threads from drawing on the shared bitmap's canvas while it
                // holds this cell.
                DrawBitmap.Canvas.Lock();
                try
                {
                    // The bitmap only grows, so it is reused for smaller cells without being
                    // reallocated.
                    DrawBitmap.Width = Max(DrawBitmap.Width, ARect.Right - ARect.Left);
                    DrawBitmap.Height = Max(DrawBitmap.Height, ARect.Bottom - ARect.Top);
                    // NewRect is the text area inside the bitmap, inset by DX/DY at the top-left
                    // and by one pixel at the bottom-right; OldRect is the whole cell-sized area
                    // that is copied back.
                    NewRect = Borland.Vcl.Units.Types.Rect(DX, DY, ARect.Right - ARect.Left - 1, ARect.Bottom - ARect.Top - 1);
                    OldRect = Borland.Vcl.Units.Types.Rect(0, 0, ARect.Right - ARect.Left, ARect.Bottom - ARect.Top);
                    Canvas = DrawBitmap.Canvas;
                    Canvas.Font = ACanvas.Font;
                    Canvas.Font.Color = ACanvas.Font.Color;
                    Canvas.Brush = ACanvas.Brush;
                    Canvas.Brush.Style = Borland.Vcl.TBrushStyle.bsSolid;
                    // With a clear brush, the existing cell background is copied into the bitmap
                    // so the text appears over it; otherwise the area is filled with the brush.
                    if (ACanvas.Brush.Style == TBrushStyle.bsClear)
                    {
                        DrawBitmap.Canvas.CopyRect(OldRect, ACanvas, ARect);
                    }
                    else
                    {
                        Canvas.FillRect(OldRect);
                    }
                    Borland.Vcl.Units.Windows.SetBkMode(Canvas.Handle, 1);
                    if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft)
                    {
                        Borland.Vcl.Units.Controls.ChangeBiDiModeAlignment(ref Alignment);
                    }
                    DH = Canvas.TextHeight("Wg");
                    // NewRect's height is the cell height minus DY minus 1, so this gives the same
                    // (height - 2*DY + 1)/DH line count as the direct path.
                    I = (NewRect.Bottom - NewRect.Top - DY + 1 + 1) / DH;
                    if (I == 0)
                    {
                        VAlignment = TVAlignment.tvTopJustify;
                    }
                    if (I == 0)
                    {
                        I = 1;
                    }
                    if (WordWrap)
                    {
                        WordWrapText(ref Text, ACanvas, NewRect.Right - NewRect.Left, (Ellipsis ? I : 0) - 1);
                    }
                    I = Min(TextLinesCount(Text), I);
                    if (VAlignment == TVAlignment.tvCenter)
                    {
                        NewRect.Top = NewRect.Top + Max(0, NewRect.Bottom - NewRect.Top - DY + 1 - I * DH) / 2;
                    }
                    else
                    {
                        if (VAlignment == TVAlignment.tvBottomJustify)
                        {
                            NewRect.Top = NewRect.Top + Max(0, NewRect.Bottom - NewRect.Top - DY + 1 - I * DH);
                        }
                    }
                    St = Text;
                    J = I;
                    while (J > 0)
                    {
                        Text = TextScanLines(ref St);
                        if (Ellipsis)
                        {
                            EllipsisText(ref Text, ACanvas, NewRect.Right - NewRect.Left);
                        }
                        // DrawText takes its horizontal alignment and reading order from the
                        // AlignFlags and RTL tables rather than from a computed X.
                        Borland.Vcl.Units.Windows.DrawText(Canvas.Handle, Text, (Text?.Length ?? 0), ref NewRect, (uint)(AlignFlags[(int)Alignment] | RTL[ARightToLeft ? 1 : 0]));
                        NewRect.Top = NewRect.Top + DH;
                        J = J - 1;
                    }
                    // The finished cell is copied back through RTLRect, so it is mirrored
                    // correctly on a right-to-left canvas.
                    ACanvas.CopyRect(RTLRect(ACanvas, ARect), DrawBitmap.Canvas, OldRect);
                }
                finally
                {
                    DrawBitmap.Canvas.Unlock();
                }
            }
        }

        /// <summary>
        /// Draws a picture into one cell, positioned or scaled by GetImageRect, or tiled by
        /// TileImage. The drawing state is gathered in a TImageDrawFrame so those helpers can read
        /// it by reference.
        /// </summary>
        internal static void DrawImage(Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect, MarshalByRefObject Image, Borland.Vcl.TAlignment Alignment, bool ARightToLeft, TVAlignment VAlignment, TImageDraw ImageDraw, int ImageOffsetX, int ImageOffsetY, bool QuickDraw, bool Transparent, bool IsThemed)
        {
            TImageDrawFrame Self = default(TImageDrawFrame);
            Self.ARect = ARect;
            Self.ImageDraw = ImageDraw;
            Self.ImageOffsetX = ImageOffsetX;
            Self.ImageOffsetY = ImageOffsetY;
            Self.VAlignment = VAlignment;
            switch (ImageDraw)
            {
                case TImageDraw.idAlignment:
                    Self.Alignment = Alignment;
                    break;
                // idOpposite swaps left and right justification and keeps centered as centered.
                case TImageDraw.idOpposite:
                    Self.Alignment = Alignment == TAlignment.taLeftJustify ? TAlignment.taRightJustify : (Alignment == TAlignment.taRightJustify ? TAlignment.taLeftJustify : TAlignment.taCenter);
                    break;
                default:
                    Self.Alignment = TAlignment.taCenter;
                    break;
            }
            if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft && !ARightToLeft)
            {
                Borland.Vcl.Units.Controls.ChangeBiDiModeAlignment(ref Self.Alignment);
            }
            // A local TPicture holds a copy of Image through Assign. The finally block frees it on
            // every exit, including the early return for an empty graphic.
            Self.Picture = new Borland.Vcl.TPicture();
            try
            {
                Self.Picture.Assign(Image);
                Borland.Vcl.TGraphic Graphic = Self.Picture.Graphic;
                if (Graphic == null || Graphic.Empty)
                {
                    return;
                }
                Graphic.Transparent = Transparent;
                switch (ImageDraw)
                {
                    case TImageDraw.idTileCell:
                        // The tile origin offsets decide where the pattern starts. idTileCell
                        // restarts it at each cell's top-left, idTileCol at the cell's left with
                        // rows continuing down the canvas, idTileRow at the cell's top, and
                        // idTileGrid at the canvas origin so the pattern runs across all cells.
                        TileImage(ref Self, ACanvas, ARect, Graphic, -GetTileLeft(ref Self, ACanvas, ARect), -ARect.Top);
                        break;
                    case TImageDraw.idTileCol:
                        TileImage(ref Self, ACanvas, ARect, Graphic, -GetTileLeft(ref Self, ACanvas, ARect), 0);
                        break;
                    case TImageDraw.idTileRow:
                        TileImage(ref Self, ACanvas, ARect, Graphic, 0, -ARect.Top);
                        break;
                    case TImageDraw.idTileGrid:
                        TileImage(ref Self, ACanvas, ARect, Graphic, 0, 0);
                        break;
                    default:
                        Borland.Vcl.TRect R = GetImageRect(ref Self, ARect.Left, ARect.Top);
                        // Drawing is clipped to the cell. SelectClipRgn with 0 then removes
                        // clipping altogether, so the canvas is left with no clip region whatever
                        // it had before.
                        Borland.Vcl.Units.Windows.IntersectClipRect(ACanvas.Handle, ARect.Left, ARect.Top, ARect.Right, ARect.Bottom);
                        if (ImageDraw == TImageDraw.idScaled || ImageDraw == TImageDraw.idStretch)
                        {
                            ACanvas.StretchDraw(R, Graphic);
                        }
                        else
                        {
                            ACanvas.Draw(R.Left, R.Top, Graphic);
                        }
                        Borland.Vcl.Units.Windows.SelectClipRgn(ACanvas.Handle, 0U);
                        break;
                }
            }
            finally
            {
                Self.Picture.Free();
            }
        }

        /// <summary>
        /// Returns where the picture is drawn. Modes idScaled through idTileRow, taken as an
        /// ordinal range, fill the cell inset by the offsets. Every other mode keeps the picture's
        /// natural size and places it by alignment and offsets.
        /// </summary>
        internal static Borland.Vcl.TRect GetImageRect([In] ref TImageDrawFrame Self, int Left, int Top)
        {
            Borland.Vcl.TRect Result;
            if (Self.ImageDraw >= TImageDraw.idScaled && Self.ImageDraw <= TImageDraw.idTileRow)
            {
                Borland.Vcl.Units.Windows.SetRect(out Result, Left, Top, Left + Self.ARect.Right - Self.ARect.Left, Top + Self.ARect.Bottom - Self.ARect.Top);
                Borland.Vcl.Units.Windows.InflateRect(ref Result, -Self.ImageOffsetX, -Self.ImageOffsetY);
                // idScaled keeps the aspect ratio by using the smaller scale and centering along
                // the other axis. For example, a 100x50 rect and a 40x40 picture give ScaleX 2.5
                // and ScaleY 1.25, so the picture is 50x50 placed 25 pixels in. A zero-sized
                // picture makes the ratio NaN or infinite and raises OverflowException.
                if (Self.ImageDraw == TImageDraw.idScaled)
                {
                    int RectWidth = Result.Right - Result.Left;
                    int RectHeight = Result.Bottom - Result.Top;
                    double ScaleX = (double)RectWidth / (double)Self.Picture.Width;
                    if (double.IsNaN(ScaleX) || double.IsInfinity(ScaleX))
                    {
                        throw new OverflowException();
                    }
                    double ScaleY = (double)RectHeight / (double)Self.Picture.Height;
                    if (double.IsNaN(ScaleY) || double.IsInfinity(ScaleY))
                    {
                        throw new OverflowException();
                    }
                    if (ScaleX > ScaleY)
                    {
                        Result.Right = (int)(Result.Left + System.Math.Round(Self.Picture.Width * ScaleY));
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, (RectWidth - (Result.Right - Result.Left)) / 2, 0);
                    }
                    else
                    {
                        Result.Bottom = (int)(Result.Top + System.Math.Round(Self.Picture.Height * ScaleX));
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, 0, (RectHeight - (Result.Bottom - Result.Top)) / 2);
                    }
                }
            }
            else
            {
                Borland.Vcl.Units.Windows.SetRect(out Result, Left, Top, Left + Self.Picture.Width, Top + Self.Picture.Height);
                switch (Self.Alignment)
                {
                    case TAlignment.taLeftJustify:
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, Self.ImageOffsetX, 0);
                        break;
                    case TAlignment.taRightJustify:
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, Self.ARect.Right - Self.ARect.Left - Self.Picture.Width - Self.ImageOffsetX, 0);
                        break;
                    case TAlignment.taCenter:
                        // For centered placement the offset is added after centering, so it shifts
                        // the picture away from the middle.
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, (Self.ARect.Right - Self.ARect.Left - Self.Picture.Width) / 2 + Self.ImageOffsetX, 0);
                        break;
                }
                switch (Self.VAlignment)
                {
                    case TVAlignment.tvTopJustify:
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, 0, Self.ImageOffsetY);
                        break;
                    case TVAlignment.tvBottomJustify:
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, 0, Self.ARect.Bottom - Self.ARect.Top - Self.Picture.Height - Self.ImageOffsetY);
                        break;
                    case TVAlignment.tvCenter:
                        Borland.Vcl.Units.Types.OffsetRect(ref Result, 0, (Self.ARect.Bottom - Self.ARect.Top - Self.Picture.Height) / 2 + Self.ImageOffsetY);
                        break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Tiles Graphic over ARect, clipped to it. Tiles sit at multiples of the graphic size in a
        /// coordinate space shifted by Left/Top and by the image offsets.
        /// </summary>
        internal static void TileImage([In] ref TImageDrawFrame Self, Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect, Borland.Vcl.TGraphic Graphic, int Left, int Top)
        {
            // Adding one graphic width keeps ARect.Left+Left positive for cell anchoring, so the
            // integer division below rounds down to the tile boundary. For example, in idTileGrid
            // with width 16, cell left 40 and offset 0, Left is 16, J starts at 48, and tiles are
            // drawn at 32, 48, 64 and so on.
            Left = Left + Graphic.Width - Self.ImageOffsetX % Graphic.Width;
            Top = Top + Graphic.Height - Self.ImageOffsetY % Graphic.Height;
            Borland.Vcl.Units.Windows.IntersectClipRect(ACanvas.Handle, ARect.Left, ARect.Top, ARect.Right, ARect.Bottom);
            {
                int I;
                int J;
                for (I = (ARect.Top + Top) / Graphic.Height * Graphic.Height; I < ARect.Bottom + Top; I = I + Graphic.Height)
                {
                    for (J = (ARect.Left + Left) / Graphic.Width * Graphic.Width; J < ARect.Right + Left; J = J + Graphic.Width)
                    {
                        ACanvas.Draw(J - Left, I - Top, Graphic);
                    }
                }
            }
            Borland.Vcl.Units.Windows.SelectClipRgn(ACanvas.Handle, 0U);
        }

        /// <summary>
        /// On a left-to-right canvas the tile phase follows the cell's left edge. On a
        /// right-to-left canvas it is derived from the right edge; for example, width 16 and Right
        /// 100 give 16 - 4 = 12.
        /// </summary>
        internal static int GetTileLeft([In] ref TImageDrawFrame Self, Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect)
        {
            int Result;
            if (ACanvas.CanvasOrientation != TCanvasOrientation.coRightToLeft)
            {
                Result = ARect.Left;
            }
            else
            {
                Result = Self.Picture.Graphic.Width - ARect.Right % Self.Picture.Graphic.Width;
            }
            return Result;
        }

        /// <summary>
        /// Draws one image-list image clipped to ARect. Left-to-right content on a right-to-left
        /// canvas goes through a temporary bitmap so the image is not mirrored.
        /// </summary>
        internal static void DrawImages(Borland.Vcl.TImageList Images, Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect, int ALeft, int ATop, int AImageIndex, bool ARightToLeft, bool IsThemed)
        {
            Borland.Vcl.Units.Windows.IntersectClipRect(ACanvas.Handle, ARect.Left, ARect.Top, ARect.Right, ARect.Bottom);
            if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft)
            {
                if (!ARightToLeft)
                {
                    Borland.Vcl.TBitmap TempBitmap = new Borland.Vcl.TBitmap();
                    try
                    {
                        TempBitmap.Height = ARect.Bottom - ARect.Top;
                        TempBitmap.Width = ARect.Right - ARect.Left;
                        TempBitmap.Canvas.Brush.Color = ACanvas.Brush.Color;
                        // Themed cells copy their real background into the temporary bitmap;
                        // unthemed cells just fill it with the canvas brush color.
                        if (IsThemed)
                        {
                            TempBitmap.Canvas.CopyRect(TempBitmap.Canvas.ClipRect, ACanvas, RTLRect(ACanvas, ARect));
                        }
                        else
                        {
                            TempBitmap.Canvas.FillRect(TempBitmap.Canvas.ClipRect);
                        }
                        // The image position is made relative to the cell because the temporary
                        // bitmap's origin is the cell's top-left.
                        Images.Draw(TempBitmap.Canvas, ALeft - ARect.Left, ATop - ARect.Top, AImageIndex, true);
                        ACanvas.CopyRect(RTLRect(ACanvas, ARect), TempBitmap.Canvas, TempBitmap.Canvas.ClipRect);
                    }
                    finally
                    {
                        TempBitmap.Free();
                    }
                }
                else
                {
                    // Right-to-left content on a right-to-left canvas is drawn directly, shifted
                    // one pixel right.
                    Images.Draw(ACanvas, ALeft + 1, ATop, AImageIndex, true);
                }
            }
            else
            {
                Images.Draw(ACanvas, ALeft, ATop, AImageIndex, true);
            }
            Borland.Vcl.Units.Windows.SelectClipRgn(ACanvas.Handle, 0U);
        }

        /// <summary>
        /// Replaces every pixel exactly equal to OldColor inside the canvas clip rectangle. It
        /// reads and writes one pixel at a time, so the cost grows with the clip area.
        /// </summary>
        internal static void ReplaceColor(Borland.Vcl.TCanvas Canvas, Borland.Vcl.TColor OldColor, Borland.Vcl.TColor NewColor)
        {
            int I;
            int J;
            int K;
            int L;
            Borland.Vcl.TRect R;
            R = Canvas.ClipRect;
            L = R.Left;
            for (K = R.Right - 1; L <= K; L++)
            {
                I = R.Top;
                for (J = R.Bottom - 1; I <= J; I++)
                {
                    if (Canvas.get_Pixels(L, I) == OldColor)
                    {
                        Canvas.set_Pixels(L, I, NewColor);
                    }
                }
            }
        }

        /// <summary>
        /// Recolors a marker drawn with placeholder colors: aqua, teal, blue and navy become the
        /// Colors entries given by MarkerColorIndexes row MarkerStyle-2, and lime becomes
        /// Colors[5]. The table has fourteen rows, so MarkerStyle's ordinal must lie between 2 and
        /// 15.
        /// </summary>
        internal static void ApplyMarkerStyle(Borland.Vcl.TCanvas Canvas, TMarkerStyle MarkerStyle, bool Transparent)
        {
            Borland.Vcl.TColor[] Colors = new Borland.Vcl.TColor[6] {TColor.clWhite, TColor.cl3DLight, TColor.clBtnShadow, TColor.cl3DDkShadow, TColor.clBlack, TColor.clOlive};
            // Lime pixels become olive when Transparent is set and white otherwise.
            if (!Transparent)
            {
                Colors[5] = TColor.clWhite;
            }
            if (MarkerStyle >= TMarkerStyle.msMinus && MarkerStyle <= TMarkerStyle.msCross)
            {
                Colors[1] = TColor.clOlive;
            }
            ReplaceColor(Canvas, TColor.clAqua, Colors[MarkerColorIndexes[(int)MarkerStyle - 2][0]]);
            ReplaceColor(Canvas, TColor.clTeal, Colors[MarkerColorIndexes[(int)MarkerStyle - 2][1]]);
            ReplaceColor(Canvas, TColor.clBlue, Colors[MarkerColorIndexes[(int)MarkerStyle - 2][2]]);
            ReplaceColor(Canvas, TColor.clNavy, Colors[MarkerColorIndexes[(int)MarkerStyle - 2][3]]);
            ReplaceColor(Canvas, TColor.clLime, Colors[5]);
        }

        /// <summary>
        /// A lookup field counts as read-only unless its dataset holds a field named by its
        /// KeyFields and that field is writable. A missing dataset or key field leaves it
        /// read-only.
        /// </summary>
        internal static bool ReadOnlyField(Borland.Vcl.TField Field)
        {
            bool Result = Field.ReadOnly;
            if (!Result && Field.FieldKind == Borland.Vcl.TFieldKind.fkLookup)
            {
                Result = true;
                if (Field.DataSet != null)
                {
                    Borland.Vcl.TField LookupField = Field.DataSet.FindField(Field.KeyFields);
                    if (LookupField != null)
                    {
                        Result = LookupField.ReadOnly;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Splits off the text before the first Delimiter and removes it and the delimiter from S.
        /// For example, "10,20,30" returns "10" and leaves "20,30". With no delimiter present, all
        /// of S is returned and S becomes empty. An empty Delimiter falls back to DefaultDelimiter.
        /// </summary>
        public static string ScanStr(ref string S, [DefaultParameterValue("")]string Delimiter)
        {
            int I;
            string Result;
            if (string.IsNullOrEmpty(Delimiter))
            {
                Delimiter = DefaultDelimiter;
            }
            I = Borland.Delphi.Units.System.Pos(Delimiter, S);
            if (I == 0)
            {
                I = (S?.Length ?? 0) + 1;
            }
            Result = Borland.Delphi.Units.System.Copy(S, 1, I - 1);
            S = Borland.Delphi.Units.System.Copy(S, I + (Delimiter?.Length ?? 0), (S?.Length ?? 0));
            return Result;
        }

        /// <summary>
        /// The token is consumed even when it is not an integer; in that case Default is returned.
        /// </summary>
        public static int ScanInt(ref string S, int Default, [DefaultParameterValue("")]string Delimiter)
        {
            return Borland.Vcl.Units.SysUtils.StrToIntDef(ScanStr(ref S, Delimiter), Default);
        }

        /// <summary>
        /// Rewrites the ORDER BY clause of the SQL text. The search runs backwards, so only the
        /// last line holding "ORDER BY " is changed, matched case-insensitively and with the
        /// trailing space. An OrderFields of just "DESC" is treated as empty, which removes the
        /// clause.
        /// </summary>
        public static void ModifyOrderFields(Borland.Vcl.TStrings SQL, string OrderFields)
        {
            int I;
            int J;
            string S;
            if (SQL != null)
            {
                OrderFields = Borland.Vcl.Units.SysUtils.Trim(OrderFields);
                if (Borland.Vcl.Units.SysUtils.UpperCase(OrderFields) == "DESC")
                {
                    OrderFields = string.Empty;
                }
                for (I = SQL.Count - 1; I >= 0; --I)
                {
                    J = Borland.Delphi.Units.System.Pos("ORDER BY ", Borland.Vcl.Units.SysUtils.UpperCase(SQL.get_Strings(I)));
                    if (J > 0)
                    {
                        S = SQL.get_Strings(I);
                        if (string.IsNullOrEmpty(OrderFields))
                        {
                            SQL.set_Strings(I, Borland.Delphi.Units.System.Copy(S, 1, J - 1));
                        }
                        else
                        {
                            // 9 is the length of "ORDER BY ", so the line keeps everything up to
                            // and including the keyword. For example, "ORDER BY A;" with "B DESC"
                            // becomes "ORDER BY B DESC", and the check below puts the semicolon
                            // back.
                            SQL.set_Strings(I, Borland.Delphi.Units.System.Copy(S, 1, J - 1 + 9) + OrderFields);
                        }
                        S = Borland.Vcl.Units.SysUtils.TrimRight(S);
                        // The semicolon is restored only if the original line ended with one. S
                        // cannot be empty here because it contains "ORDER BY ".
                        if (S[(S?.Length ?? 0) - 1] != ';')
                        {
                            return;
                        }
                        SQL.set_Strings(I, SQL.get_Strings(I) + ";");
                        return;
                    }
                }
                // With no existing clause, trailing blank lines are dropped, a final semicolon is
                // moved, and "ORDER BY fields;" is appended as a new line. If no non-blank line is
                // left, nothing is added.
                if (!string.IsNullOrEmpty(OrderFields))
                {
                    while (SQL.Count > 0 && string.IsNullOrEmpty(Borland.Vcl.Units.SysUtils.TrimRight(SQL.get_Strings(SQL.Count - 1))))
                    {
                        SQL.Delete(SQL.Count - 1);
                    }
                    if (SQL.Count > 0)
                    {
                        S = Borland.Vcl.Units.SysUtils.TrimRight(SQL.get_Strings(SQL.Count - 1));
                        if (S[(S?.Length ?? 0) - 1] == ';')
                        {
                            SQL.set_Strings(SQL.Count - 1, Borland.Delphi.Units.System.Copy(S, 1, (S?.Length ?? 0) - 1));
                        }
                        SQL.Add("ORDER BY " + OrderFields + ";");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the fields after the last "ORDER BY " on its own line, trimmed and without a
        /// trailing semicolon. For example, "ORDER BY A, B ;" gives "A, B". No clause gives an
        /// empty string.
        /// </summary>
        public static string ExtractOrderFields(Borland.Vcl.TStrings SQL)
        {
            int I;
            int J;
            string Result = string.Empty;
            if (SQL != null)
            {
                for (I = SQL.Count - 1; I >= 0; --I)
                {
                    J = Borland.Delphi.Units.System.Pos("ORDER BY ", Borland.Vcl.Units.SysUtils.UpperCase(SQL.get_Strings(I)));
                    if (J > 0)
                    {
                        Result = Borland.Vcl.Units.SysUtils.Trim(Borland.Delphi.Units.System.Copy(SQL.get_Strings(I), J + 9, (SQL.get_Strings(I)?.Length ?? 0)));
                        if (string.IsNullOrEmpty(Result))
                        {
                            break;
                        }
                        if (Result[(Result?.Length ?? 0) - 1] != ';')
                        {
                            break;
                        }
                        Result = Borland.Vcl.Units.SysUtils.Trim(Borland.Delphi.Units.System.Copy(Result, 1, (Result?.Length ?? 0) - 1));
                        break;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns S with every comma turned into a semicolon; a null or empty S comes back
        /// unchanged.
        /// </summary>
        public static string CommaToSemicolon([In]string S)
        {
            int I;
            string Result = S;
            for (I = 1; I <= (S?.Length ?? 0); I++)
            {
                if (Result[I - 1] == ',')
                {
                    Borland.Delphi.Units.System.SetStringChar(ref Result, I - 1, ';');
                }
            }
            return Result;
        }

        /// <summary>
        /// The reverse of CommaToSemicolon: every semicolon becomes a comma.
        /// </summary>
        public static string SemicolonToComma([In]string S)
        {
            int I;
            string Result = S;
            for (I = 1; I <= (S?.Length ?? 0); I++)
            {
                if (Result[I - 1] == ';')
                {
                    Borland.Delphi.Units.System.SetStringChar(ref Result, I - 1, ',');
                }
            }
            return Result;
        }

        /// <summary>
        /// Runs last in the static constructor, after all dependent units are initialized; it
        /// currently does nothing.
        /// </summary>
        public static void UnitInitialization()
        {
        }
    }
}
