/*
 * Collects the Win32 constants and platform-invoke declarations that the grid code calls for
 * painting, clipping, scrolling, message handling, cursor and focus work, plus one point
 * conversion helper. Every import sets SetLastError, so after a failing call the Win32 error code
 * can be read with Marshal.GetLastWin32Error. Window, device context, brush and region handles all
 * pass as uint. The class keeps no state of its own; its static constructor only makes sure the
 * Delphi System and Types units have initialized before its own Initialization runs.
 */
using Borland.Delphi;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace Borland.Vcl.Units
{
    /// <summary>
    /// Every member is constant or static, so the class is used as a set of free functions and is
    /// never instantiated by the code here.
    /// </summary>
    internal sealed class Windows
    {
        /// <summary>
        /// Border bits for DrawEdge's edge parameter; the EDGE_ values below are ORs of these, for
        /// example EDGE_RAISED = BDR_RAISEDOUTER | BDR_RAISEDINNER = 1 | 4 = 5 and EDGE_SUNKEN = 2
        /// | 8 = 10.
        /// </summary>
        internal const int BDR_RAISEDOUTER = 1, BDR_SUNKENOUTER = 2, BDR_RAISEDINNER = 4, BDR_SUNKENINNER = 8;
        /// <summary>
        /// EDGE_ETCHED = 2 | 4 = 6 pairs a sunken outer with a raised inner border, and EDGE_BUMP =
        /// 1 | 8 = 9 is the reverse.
        /// </summary>
        internal const int EDGE_RAISED = 5, EDGE_ETCHED = 6, EDGE_BUMP = 9, EDGE_SUNKEN = 10;
        /// <summary>
        /// Side flags for DrawEdge's grfFlags; the composites are unions of single sides, so
        /// BF_TOPLEFT = 1 | 2 = 3, BF_BOTTOMRIGHT = 4 | 8 = 12 and BF_RECT = 1 | 2 | 4 | 8 = 15,
        /// while BF_SOFT and BF_FLAT sit in high bits and can be ORed with any side mask.
        /// </summary>
        internal const int BF_LEFT = 1, BF_TOP = 2, BF_RIGHT = 4, BF_BOTTOM = 8, BF_TOPLEFT = 3, BF_BOTTOMRIGHT = 12, BF_RECT = 15, BF_SOFT = 0x1000, BF_FLAT = 0x4000;
        internal const int ETO_RTLREADING = 128;
        /// <summary>
        /// GWL_STYLE is negative because GetWindowLong reads predefined window fields at negative
        /// indexes; testing the returned style against WS_HSCROLL or WS_VSCROLL shows whether that
        /// scroll bar is part of the window.
        /// </summary>
        internal const int GWL_STYLE = -16, WS_HSCROLL = 0x100000, WS_VSCROLL = 0x200000;
        internal const int SM_CXVSCROLL = 2, SM_CYHSCROLL = 3, SM_CXHSCROLL = 21;
        /// <summary>
        /// SB_HORZ and SB_LINELEFT are both 0, and SB_VERT and SB_LINERIGHT are both 1, because
        /// they feed different parameters: bar selectors for GetScrollInfo and ShowScrollBar versus
        /// request codes carried in a WM_HSCROLL wParam.
        /// </summary>
        internal const int SB_HORZ = 0, SB_VERT = 1, SB_LINELEFT = 0, SB_LINERIGHT = 1, SB_ENDSCROLL = 8;
        /// <summary>
        /// SIF_ALL asks GetScrollInfo for range, page, position and track position in one call; the
        /// size and mask fields of the passed structure must be set before calling.
        /// </summary>
        internal const int SIF_ALL = 23, SW_INVALIDATE = 2, COLOR_BTNFACE = 15;
        internal const int WM_ERASEBKGND = 20, WM_CANCELMODE = 31, WM_NCPAINT = 133, WM_CHAR = 258, WM_HSCROLL = 276, WM_LBUTTONDOWN = 513, WM_RBUTTONDOWN = 516;
        internal const int VK_BACK = 8, VK_UP = 38, VK_DOWN = 40;

        /// <summary>
        /// SuppressUnmanagedCodeSecurity on each import skips the runtime's stack-walk permission
        /// check at call time. ExcludeClipRect returns the resulting region type, and zero means
        /// failure.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int ExcludeClipRect(uint DC, int LeftRect, int TopRect, int RightRect, int BottomRect);

        /// <summary>
        /// Returns the closest solid color the device can show for the requested color value.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetNearestColor(uint DC, uint p2);

        /// <summary>
        /// CharSet.Auto binds to the Unicode or ANSI entry point at run time, and the out structure
        /// receives the metrics of the font currently selected into the device context.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetTextMetrics(uint DC, out tagTEXTMETRIC TM);

        /// <summary>
        /// Narrows the clip region to its intersection with the rectangle; SelectClipRgn with a
        /// zero region handle removes clipping again.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int IntersectClipRect(uint DC, int X1, int Y1, int X2, int Y2);

        /// <summary>
        /// Fills the rectangle with the brush selected into the device context, combined with the
        /// existing pixels according to the raster operation code in Rop.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool PatBlt(uint DC, int X, int Y, int Width, int Height, uint Rop);

        [DllImport("gdi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int SelectClipRgn(uint DC, uint Region);

        /// <summary>
        /// Returns the previous background mode, or zero on failure.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int SetBkMode(uint DC, int BkMode);

        /// <summary>
        /// Milliseconds since system start as an unsigned 32-bit count, which wraps after about
        /// 49.7 days; unsigned subtraction of two readings still gives the right interval across a
        /// single wrap.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetTickCount();

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint ActivateKeyboardLayout(uint hkl, uint Flags);

        /// <summary>
        /// Hands a message on to the window procedure given as lpPrevWndFunc and returns that
        /// procedure's result.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int CallWindowProc(TFNWndProc lpPrevWndFunc, uint hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// The rectangle is a plain ref, unlike the [In] ref of the other drawing calls, because
        /// DrawEdge can write it back, shrinking it to the interior when BF_ADJUST is in grfFlags.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool DrawEdge(uint hdc, ref TRect qrc, uint edge, uint grfFlags);

        /// <summary>
        /// DrawFocusRect draws with XOR, so a second call on the same rectangle erases the first.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool DrawFocusRect(uint hDC, [In] ref TRect lprc);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool DrawFrameControl(uint DC, [In] ref TRect Rect, uint uType, uint uState);

        /// <summary>
        /// An nCount of -1 makes DrawText measure the string itself; lpRect is ref because with
        /// DT_CALCRECT the call writes the computed bounds back, and the result is the text height.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int DrawText(uint hDC, string lpString, int nCount, ref TRect lpRect, uint uFormat);

        /// <summary>
        /// hbr may be a system brush from GetSysColorBrush, such as the COLOR_BTNFACE brush; such
        /// brushes are owned by the system and are not deleted by the caller.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int FillRect(uint hDC, [In] ref TRect lprc, uint hbr);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Returns zero when no window in the calling thread holds mouse capture.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetCapture();

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetCursorPos(out TPoint lpPoint);

        /// <summary>
        /// Each device context from GetDC or GetWindowDC is handed back through ReleaseDC with the
        /// same window handle.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetDC(uint hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetDesktopWindow();

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetScrollInfo(uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetSysColorBrush(int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// Covers the whole window, including borders and scroll bars, which is the area that
        /// WM_NCPAINT drawing works in.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint GetWindowDC(uint hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int GetWindowLong(uint hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool InflateRect(ref TRect lprc, int dx, int dy);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool InvalidateRect(uint hWnd, [In] ref TRect lpRect, LongBool bErase);

        /// <summary>
        /// With hInstance zero and a predefined cursor id, LoadCursor returns a shared system
        /// cursor.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint LoadCursor(int hInstance, int lpCursorId);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool OffsetRect(ref TRect lprc, int dx, int dy);

        /// <summary>
        /// Returns at once instead of waiting; a nonzero result means a matching message was found,
        /// and wRemoveMsg decides whether it is taken off the queue.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool PeekMessage(out tagMSG lpMsg, uint hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        /// <summary>
        /// Queues the message and returns without waiting, whereas SendMessage runs the target
        /// window procedure before it returns.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool PostMessage(uint hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void PostQuitMessage(int nExitCode);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ReleaseCapture();

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int ReleaseDC(uint hWnd, uint hDC);

        /// <summary>
        /// prcUpdate is an IntPtr so callers can pass IntPtr.Zero when they do not need the
        /// uncovered rectangle; with SW_INVALIDATE, the uncovered area is invalidated for
        /// repainting.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ScrollWindowEx(uint hWnd, int dx, int dy, [In] ref TRect prcScroll, [In] ref TRect prcClip, uint hrgnUpdate, IntPtr prcUpdate, uint flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int SendMessage(uint hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint SetCursor(uint hCursor);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint SetFocus(uint hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint SetParent(uint hWndChild, uint hWndNewParent);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SetRect(out TRect lprc, int xLeft, int yTop, int xRight, int yBottom);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SetWindowPos(uint hWnd, uint hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ShowScrollBar(uint hWnd, int wBar, LongBool bShow);

        /// <summary>
        /// Typed with a rectangle parameter, so it fits only the actions whose data is a rectangle,
        /// such as the desktop work area.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref TRect pvParam, uint fWinIni);

        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ValidateRect(uint hWnd, [In] ref TRect lpRect);

        /// <summary>
        /// The Win32 function accepts either a rectangle or null, hence two overloads; passing
        /// IntPtr.Zero here validates the whole client area.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ValidateRect(uint hWnd, IntPtr lpRect);

        /// <summary>
        /// Runs the System and Types type initializers before Initialization so their setup is
        /// complete first; RunClassConstructor does nothing for a type whose initializer has
        /// already run.
        /// </summary>
        static Windows()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// Copies both coordinates into a new TPoint, so (12, -3) becomes (12, -3); both fields are
        /// assigned before the local is returned.
        /// </summary>
        internal static TPoint SmallPointToPoint([In] TSmallPoint P)
        {
            TPoint point;
            point.X = P.X;
            point.Y = P.Y;
            return point;
        }
        /// <summary>
        /// Has an empty body, so the static constructor's call to it has no effect.
        /// </summary>
        internal static void Initialization()
        {
        }

    }

}
