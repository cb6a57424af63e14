// Stand-in for VCL.NET's Types and Messages units and the Win32 records: TRect, TPoint, tagMSG, the TMessage classes, message ids.
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    [StructLayout(LayoutKind.Sequential)]
    public struct TPoint
    {
        public int X, Y;
        public TPoint(int X, int Y) { this.X = X; this.Y = Y; }
        public override string ToString() { return "(" + X + "," + Y + ")"; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TSmallPoint { public short X, Y; }

    [StructLayout(LayoutKind.Sequential)]
    public struct TSize { public int cx, cy; }

    [StructLayout(LayoutKind.Sequential)]
    public struct TRect
    {
        public int Left, Top, Right, Bottom;
        public TRect(int Left, int Top, int Right, int Bottom) { this.Left = Left; this.Top = Top; this.Right = Right; this.Bottom = Bottom; }
        public TPoint TopLeft { get { return new TPoint(Left, Top); } set { Left = value.X; Top = value.Y; } }
        public TPoint BottomRight { get { return new TPoint(Right, Bottom); } set { Right = value.X; Bottom = value.Y; } }
        public override string ToString() { return "(" + Left + "," + Top + "," + Right + "," + Bottom + ")"; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagMSG { public uint hwnd; public uint message; public int wParam; public int lParam; public uint time; public TPoint pt; }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagSCROLLINFO { public uint cbSize; public uint fMask; public int nMin; public int nMax; public uint nPage; public int nPos; public int nTrackPos; }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagTEXTMETRIC
    {
        public int tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth, tmMaxCharWidth, tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
        public byte tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar, tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _SYSTEMTIME { public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagNMHDR { public uint hwndFrom; public uint idFrom; public int code; }
    [StructLayout(LayoutKind.Sequential)]
    public struct tagNMSELCHANGE { public tagNMHDR nmhdr; public _SYSTEMTIME stSelStart; public _SYSTEMTIME stSelEnd; }
    [StructLayout(LayoutKind.Sequential)]
    public struct tagNMDAYSTATE { public tagNMHDR nmhdr; public _SYSTEMTIME stStart; public int cDayState; public IntPtr prgDayState; }

    public delegate int TFNWndProc(uint hWnd, uint Msg, int wParam, int lParam);

    /// <summary>
    /// A window message. The TWM.../TCM... classes wrap one TMessage and share its data, so a handler's Result
    /// reaches the sender.
    /// </summary>
    public class TMessage
    {
        internal sealed class Data { public int Msg, WParam, LParam, Result; public object Obj; }
        internal readonly Data D;
        public TMessage() { D = new Data(); }
        public TMessage(int Msg, int WParam, int LParam) : this() { D.Msg = Msg; D.WParam = WParam; D.LParam = LParam; }
        public TMessage(TMessage Source) { D = Source.D; }
        public int Msg { get { return D.Msg; } set { D.Msg = value; } }
        public int WParam { get { return D.WParam; } set { D.WParam = value; } }
        public int LParam { get { return D.LParam; } set { D.LParam = value; } }
        public int Result { get { return D.Result; } set { D.Result = value; } }
        /// <summary>The object that a VCL.NET message carries beside its parameters (e.g. the THintInfo of CM_HINTSHOW).</summary>
        public object Obj { get { return D.Obj; } set { D.Obj = value; } }
        public short WParamLo => (short)(D.WParam & 0xFFFF);
        public short WParamHi => (short)((D.WParam >> 16) & 0xFFFF);
        public short LParamLo => (short)(D.LParam & 0xFFFF);
        public short LParamHi => (short)((D.LParam >> 16) & 0xFFFF);

        public static int IdOf(object Message) { return Message is TMessage m ? m.Msg : 0; }
        /// <summary>The message as a handler's parameter type: the same object, or a wrapper class over its data.</summary>
        public static object Convert(object Message, Type T)
        {
            if (T == null || T.IsInstanceOfType(Message)) return Message;
            if (Message is TMessage m && typeof(TMessage).IsAssignableFrom(T)) return Activator.CreateInstance(T, m);
            return Message;
        }
        public static void CopyBack(object Handled, object Message) { }
    }

    /// <summary>A message class that wraps another message; OriginalMessage is the message it wraps.</summary>
    public class TMessageCracker : TMessage
    {
        public TMessageCracker(TMessage M) : base(M) { }
        public TMessage OriginalMessage => new TMessage(this);
    }
    public class TWMNoParams : TMessageCracker { public TWMNoParams(TMessage M) : base(M) { } }
    public class TWMMouse : TMessageCracker
    {
        public TWMMouse(TMessage M) : base(M) { }
        public int Keys => WParam;
        public short XPos => LParamLo;
        public short YPos => LParamHi;
        public TSmallPoint Pos => new TSmallPoint { X = XPos, Y = YPos };
    }
    public class TWMKey : TMessageCracker
    {
        public TWMKey(TMessage M) : base(M) { }
        public ushort CharCode { get { return (ushort)WParam; } set { WParam = value; } }
        public int KeyData => LParam;
    }
    public class TWMScroll : TMessageCracker
    {
        public TWMScroll(TMessage M) : base(M) { }
        public short ScrollCode => WParamLo;
        public short Pos => WParamHi;
        public uint ScrollBar => (uint)LParam;
    }
    public class TWMSize : TMessageCracker
    {
        public TWMSize(TMessage M) : base(M) { }
        public int SizeType => WParam;
        public short Width => LParamLo;
        public short Height => LParamHi;
    }
    public class TWMSetCursor : TMessageCracker
    {
        public TWMSetCursor(TMessage M) : base(M) { }
        public uint CursorWnd => (uint)WParam;
        public short HitTest => LParamLo;
        public short MouseMsg => LParamHi;
    }
    public class TWMSetFocus : TMessageCracker { public TWMSetFocus(TMessage M) : base(M) { } public uint FocusedWnd => (uint)WParam; }
    public class TWMKillFocus : TMessageCracker { public TWMKillFocus(TMessage M) : base(M) { } public uint FocusedWnd => (uint)WParam; }
    public class TWMEraseBkgnd : TMessageCracker { public TWMEraseBkgnd(TMessage M) : base(M) { } public uint DC => (uint)WParam; }
    public class TWMNCPaint : TMessageCracker { public TWMNCPaint(TMessage M) : base(M) { } public uint RGN => (uint)WParam; }
    public class TWMPaint : TMessageCracker { public TWMPaint(TMessage M) : base(M) { } public uint DC => (uint)WParam; }
    public class TCMParentFontChanged : TMessageCracker
    {
        public TCMParentFontChanged(TMessage M) : base(M) { }
        public bool WParamBool => WParam != 0;
        public TFont Font => Obj as TFont;
    }
    public class TCMHintShowPause : TMessageCracker
    {
        public TCMHintShowPause(TMessage M) : base(M) { }
        public bool WasShowing => WParam != 0;
        /// <summary>The pause before the hint shows, in milliseconds; the handler may change it.</summary>
        public int Pause { get { return Obj is int[] p ? p[0] : 0; } set { if (Obj is int[] p) p[0] = value; else Obj = new[] { value }; } }
    }
    public class TCMHintInfo : TWMNoParams
    {
        public TCMHintInfo(TMessage M) : base(M) { }
        public THintInfo HintInfo { get { return Obj as THintInfo; } set { Obj = value; } }
    }
    public class TCMMouseWheel : TMessageCracker
    {
        public TCMMouseWheel(TMessage M) : base(M) { }
        public short WheelDelta => WParamHi;
        public TShiftState ShiftState => (TShiftState)(WParam & 0xFFFF);
        public short XPos => LParamLo;
        public short YPos => LParamHi;
    }
}

namespace Borland.Vcl.Units
{
    /// <summary>The Types unit: rectangle and point helpers.</summary>
    public sealed class Types
    {
        public static TRect Rect(int Left, int Top, int Right, int Bottom) { return new TRect(Left, Top, Right, Bottom); }
        public static TRect Bounds(int ALeft, int ATop, int AWidth, int AHeight) { return new TRect(ALeft, ATop, ALeft + AWidth, ATop + AHeight); }
        public static TPoint Point(int X, int Y) { return new TPoint(X, Y); }
        public static bool PtInRect(TRect Rect, TPoint P) { return P.X >= Rect.Left && P.X < Rect.Right && P.Y >= Rect.Top && P.Y < Rect.Bottom; }
        public static bool OffsetRect(ref TRect Rect, int DX, int DY) { Rect.Left += DX; Rect.Right += DX; Rect.Top += DY; Rect.Bottom += DY; return true; }
        public static bool IsRectEmpty(TRect R) { return R.Right <= R.Left || R.Bottom <= R.Top; }
        public static bool IntersectRect(out TRect Rect, TRect R1, TRect R2)
        {
            Rect = new TRect(Math.Max(R1.Left, R2.Left), Math.Max(R1.Top, R2.Top), Math.Min(R1.Right, R2.Right), Math.Min(R1.Bottom, R2.Bottom));
            if (IsRectEmpty(Rect)) { Rect = default(TRect); return false; }
            return true;
        }
        public static bool EqualRect(TRect R1, TRect R2) { return R1.Left == R2.Left && R1.Top == R2.Top && R1.Right == R2.Right && R1.Bottom == R2.Bottom; }
    }

    /// <summary>The Messages unit: window and VCL message ids.</summary>
    public sealed class Messages
    {
        public const int WM_NULL = 0, WM_CREATE = 1, WM_DESTROY = 2, WM_MOVE = 3, WM_SIZE = 5, WM_ACTIVATE = 6, WM_SETFOCUS = 7, WM_KILLFOCUS = 8,
            WM_ENABLE = 10, WM_SETTEXT = 12, WM_PAINT = 15, WM_CLOSE = 16, WM_QUIT = 18, WM_ERASEBKGND = 20, WM_SHOWWINDOW = 24, WM_CANCELMODE = 31,
            WM_SETCURSOR = 32, WM_NCPAINT = 133, WM_KEYDOWN = 256, WM_KEYUP = 257, WM_CHAR = 258, WM_SYSKEYDOWN = 260, WM_TIMER = 275,
            WM_HSCROLL = 276, WM_VSCROLL = 277, WM_IME_STARTCOMPOSITION = 269, WM_MOUSEMOVE = 512, WM_LBUTTONDOWN = 513, WM_LBUTTONUP = 514,
            WM_LBUTTONDBLCLK = 515, WM_RBUTTONDOWN = 516, WM_RBUTTONUP = 517, WM_MOUSEWHEEL = 522, WM_USER = 1024;
        public const int CM_BASE = 45056;
        /// <summary>
        /// CM_PARENTFONTCHANGED is CM_BASE + 264 in this stub, unlike the VCL, where it is CM_BASE
        /// + 8, the slot between CM_FOCUSCHANGED and CM_PARENTCOLORCHANGED that this list leaves
        /// out.
        /// </summary>
        public const int
            CM_ACTIVATE = CM_BASE + 0,
            CM_DEACTIVATE = CM_BASE + 1,
            CM_GOTFOCUS = CM_BASE + 2,
            CM_LOSTFOCUS = CM_BASE + 3,
            CM_CANCELMODE = CM_BASE + 4,
            CM_DIALOGKEY = CM_BASE + 5,
            CM_DIALOGCHAR = CM_BASE + 6,
            CM_FOCUSCHANGED = CM_BASE + 7,
            CM_PARENTCOLORCHANGED = CM_BASE + 9,
            CM_HITTEST = CM_BASE + 10,
            CM_VISIBLECHANGED = CM_BASE + 11,
            CM_ENABLEDCHANGED = CM_BASE + 12,
            CM_COLORCHANGED = CM_BASE + 13,
            CM_FONTCHANGED = CM_BASE + 14,
            CM_CURSORCHANGED = CM_BASE + 15,
            CM_CTL3DCHANGED = CM_BASE + 16,
            CM_PARENTCTL3DCHANGED = CM_BASE + 17,
            CM_TEXTCHANGED = CM_BASE + 18,
            CM_MOUSEENTER = CM_BASE + 19,
            CM_MOUSELEAVE = CM_BASE + 20,
            CM_MENUCHANGED = CM_BASE + 21,
            CM_APPKEYDOWN = CM_BASE + 22,
            CM_APPSYSCOMMAND = CM_BASE + 23,
            CM_BUTTONPRESSED = CM_BASE + 24,
            CM_SHOWINGCHANGED = CM_BASE + 25,
            CM_ENTER = CM_BASE + 26,
            CM_EXIT = CM_BASE + 27,
            CM_DESIGNHITTEST = CM_BASE + 28,
            CM_ICONCHANGED = CM_BASE + 29,
            CM_WANTSPECIALKEY = CM_BASE + 30,
            CM_INVOKEHELP = CM_BASE + 31,
            CM_WINDOWHOOK = CM_BASE + 32,
            CM_RELEASE = CM_BASE + 33,
            CM_SHOWHINTCHANGED = CM_BASE + 34,
            CM_PARENTSHOWHINTCHANGED = CM_BASE + 35,
            CM_SYSCOLORCHANGE = CM_BASE + 36,
            CM_WININICHANGE = CM_BASE + 37,
            CM_FONTCHANGE = CM_BASE + 38,
            CM_TIMECHANGE = CM_BASE + 39,
            CM_TABSTOPCHANGED = CM_BASE + 40,
            CM_UIACTIVATE = CM_BASE + 41,
            CM_UIDEACTIVATE = CM_BASE + 42,
            CM_DOCWINDOWACTIVATE = CM_BASE + 43,
            CM_CONTROLLISTCHANGE = CM_BASE + 44,
            CM_GETDATALINK = CM_BASE + 45,
            CM_CHILDKEY = CM_BASE + 46,
            CM_DRAG = CM_BASE + 47,
            CM_HINTSHOW = CM_BASE + 48,
            CM_DIALOGHANDLE = CM_BASE + 49,
            CM_ISTOOLCONTROL = CM_BASE + 50,
            CM_RECREATEWND = CM_BASE + 51,
            CM_INVALIDATE = CM_BASE + 52,
            CM_SYSFONTCHANGED = CM_BASE + 53,
            CM_CONTROLCHANGE = CM_BASE + 54,
            CM_CHANGED = CM_BASE + 55,
            CM_DOCKCLIENT = CM_BASE + 56,
            CM_UNDOCKCLIENT = CM_BASE + 57,
            CM_FLOAT = CM_BASE + 58,
            CM_BORDERCHANGED = CM_BASE + 59,
            CM_BIDIMODECHANGED = CM_BASE + 60,
            CM_PARENTBIDIMODECHANGED = CM_BASE + 61,
            CM_ALLCHILDRENFLIPPED = CM_BASE + 62,
            CM_ACTIONUPDATE = CM_BASE + 63,
            CM_ACTIONEXECUTE = CM_BASE + 64,
            CM_HINTSHOWPAUSE = CM_BASE + 65,
            CM_DOCKNOTIFICATION = CM_BASE + 66,
            CM_MOUSEWHEEL = CM_BASE + 67,
            CM_ISSHORTCUT = CM_BASE + 68,
            CM_PARENTFONTCHANGED = CM_BASE + 264;

        /// <summary>The TMessage that a DefaultHandler's message object is.</summary>
        public static TMessage UnwrapMessage(object Message) { return Message as TMessage ?? new TMessage(); }
    }
}
