// Stand-in for the Delphi RTL and VCL.NET unit classes (Borland.Vcl.Units.*): SysUtils, StrUtils, Classes, DBConsts, FlatSB, ComCtrls and the units that only need to exist.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
    [Flags] public enum TReplaceFlags { rfReplaceAll = 1, rfIgnoreCase = 2 }

    public struct TSysLocale { public int DefaultLCID, PriLangID, SubLangID; public bool FarEast, MiddleEast; }

    public struct TSearchRec { public int Time; public long Size; public int Attr; public string Name; public int ExcludeAttr; public object FindData; internal string[] Found; internal int Next; }

    public class EAbort : Exception { public EAbort() : base("Operation aborted") { } }
}

namespace Borland.Vcl.Units
{
    /// <summary>The SysUtils unit.</summary>
    public sealed class SysUtils
    {
        /// <summary>
        /// Fixed values here, unlike Delphi's SysUtils, which fills SysLocale from the running
        /// system's locale at startup.
        /// </summary>
        public static TSysLocale SysLocale = new TSysLocale { DefaultLCID = 1033, PriLangID = 9, SubLangID = 1 };
        /// <summary>
        /// Fixed here, unlike Delphi's SysUtils, which reads the platform and version from the
        /// operating system at startup, so CheckWin32Version answers as for version 5.1 unless a
        /// caller assigns these fields.
        /// </summary>
        public static int Win32Platform = 2, Win32MajorVersion = 5, Win32MinorVersion = 1;

        public static string IntToStr(int Value) { return Value.ToString(CultureInfo.InvariantCulture); }
        public static string IntToStr(long Value) { return Value.ToString(CultureInfo.InvariantCulture); }
        public static int StrToInt(string S)
        {
            int v;
            if (!TryStrToInt(S, out v)) throw new EConvertError(string.Format("'{0}' is not a valid integer value", S));
            return v;
        }
        public static int StrToIntDef(string S, int Default) { int v; return TryStrToInt(S, out v) ? v : Default; }
        public static bool TryStrToInt(string S, out int Value)
        {
            S = (S ?? string.Empty).Trim();
            if (S.StartsWith("$")) return int.TryParse(S.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Value);
            return int.TryParse(S, NumberStyles.Integer, CultureInfo.InvariantCulture, out Value);
        }
        /// <summary>
        /// Only space, tab, CR, LF and NUL are stripped in this stub. Delphi's Trim, TrimLeft and
        /// TrimRight strip every character up to and including the space, so other control
        /// characters survive here.
        /// </summary>
        public static string Trim(string S) { return (S ?? string.Empty).Trim(' ', '\t', '\r', '\n', '\0'); }
        public static string TrimRight(string S) { return (S ?? string.Empty).TrimEnd(' ', '\t', '\r', '\n', '\0'); }
        public static string TrimLeft(string S) { return (S ?? string.Empty).TrimStart(' ', '\t', '\r', '\n', '\0'); }
        /// <summary>
        /// Every letter is converted in this stub. Delphi's UpperCase and LowerCase change only the
        /// ASCII letters a to z and leave all other characters as they are.
        /// </summary>
        public static string UpperCase(string S) { return (S ?? string.Empty).ToUpperInvariant(); }
        public static string LowerCase(string S) { return (S ?? string.Empty).ToLowerInvariant(); }
        public static string AnsiUpperCase(string S) { return (S ?? string.Empty).ToUpper(CultureInfo.CurrentCulture); }
        public static int CompareText(string S1, string S2) { return string.Compare(S1 ?? string.Empty, S2 ?? string.Empty, StringComparison.OrdinalIgnoreCase); }
        public static int AnsiCompareText(string S1, string S2) { return string.Compare(S1 ?? string.Empty, S2 ?? string.Empty, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase); }
        public static bool SameText(string S1, string S2) { return CompareText(S1, S2) == 0; }
        public static string ChangeFileExt(string FileName, string Extension)
        {
            int i = (FileName ?? string.Empty).LastIndexOfAny(new[] { '.', '/', '\\', ':' });
            if (i < 0 || FileName[i] != '.') i = (FileName ?? string.Empty).Length;
            return FileName.Substring(0, i) + Extension;
        }
        public static string ExtractFilePath(string FileName) { int i = (FileName ?? string.Empty).LastIndexOfAny(new[] { '/', '\\', ':' }); return FileName.Substring(0, i + 1); }
        public static string ExtractFileName(string FileName) { int i = (FileName ?? string.Empty).LastIndexOfAny(new[] { '/', '\\', ':' }); return FileName.Substring(i + 1); }
        public static bool FileExists(string FileName) { return File.Exists(FileName); }
        public static bool DeleteFile(string FileName) { if (!File.Exists(FileName)) return false; File.Delete(FileName); return true; }
        public static TDateTime Now() { return TDateTime.FromDateTime(DateTime.Now); }
        public static TDateTime Date() { return TDateTime.FromDateTime(DateTime.Today); }
        public static string DateToStr(TDateTime D) { return D.ToDateTime().ToString("d", CultureInfo.CurrentCulture); }
        public static string DateTimeToStr(TDateTime D) { return D.ToString(); }
        public static TDateTime StrToDate(string S)
        {
            DateTime d;
            if (!DateTime.TryParse(S, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) throw new EConvertError(string.Format("'{0}' is not a valid date", S));
            return TDateTime.FromDateTime(d.Date);
        }
        public static string FloatToStr(double Value) { return Value.ToString(CultureInfo.CurrentCulture); }
        public static double StrToFloat(string S)
        {
            double d;
            if (!double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) throw new EConvertError(string.Format("'{0}' is not a valid floating point value", S));
            return d;
        }
        public static bool CheckWin32Version(int AMajor, int AMinor) { return Win32MajorVersion > AMajor || (Win32MajorVersion == AMajor && Win32MinorVersion >= AMinor); }
        public static void FreeAndNil(ref object Obj) { var o = Obj; Obj = null; if (o != null) TObjectHelper.Free(o); }
        public static void Abort() { throw new EAbort(); }

        public static string StringReplace(string S, string OldPattern, string NewPattern, TReplaceFlags Flags)
        {
            S = S ?? string.Empty;
            if (string.IsNullOrEmpty(OldPattern)) return S;
            var cmp = (Flags & TReplaceFlags.rfIgnoreCase) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var sb = new StringBuilder(); int i = 0;
            while (true)
            {
                int j = S.IndexOf(OldPattern, i, cmp);
                if (j < 0) break;
                sb.Append(S, i, j - i).Append(NewPattern); i = j + OldPattern.Length;
                if ((Flags & TReplaceFlags.rfReplaceAll) == 0) break;
            }
            return sb.Append(S, i, S.Length - i).ToString();
        }

        /// <summary>Delphi's Format: %[index:][-][width][.precision]type with d, u, x, s, f, n, g, e, m, p.</summary>
        public static string Format(string Fmt, params object[] Args)
        {
            var sb = new StringBuilder(); int argi = 0; int i = 0;
            Fmt = Fmt ?? string.Empty;
            while (i < Fmt.Length)
            {
                char c = Fmt[i++];
                if (c != '%') { sb.Append(c); continue; }
                if (i < Fmt.Length && Fmt[i] == '%') { sb.Append('%'); i++; continue; }
                int start = i;
                string num = ReadNum(Fmt, ref i, Args, ref argi);
                if (i < Fmt.Length && Fmt[i] == ':') { i++; argi = int.Parse(num); num = null; }
                bool left = false;
                if (num == null) { if (i < Fmt.Length && Fmt[i] == '-') { left = true; i++; } num = ReadNum(Fmt, ref i, Args, ref argi); }
                int width = num == null ? 0 : int.Parse(num);
                int prec = -1;
                if (i < Fmt.Length && Fmt[i] == '.') { i++; var p = ReadNum(Fmt, ref i, Args, ref argi); prec = p == null ? 0 : int.Parse(p); }
                if (i >= Fmt.Length) throw new FormatException("Format '" + Fmt + "' invalid or incompatible with argument");
                char t = char.ToLowerInvariant(Fmt[i++]);
                if (argi >= Args.Length) throw new FormatException("Format '" + Fmt + "' invalid or incompatible with argument");
                object a = Args[argi++];
                string s;
                switch (t)
                {
                    case 'd': s = Convert.ToInt64(a).ToString(CultureInfo.InvariantCulture); if (prec > 0) s = s.PadLeft(prec, '0'); break;
                    case 'u': s = Convert.ToUInt64(Convert.ToInt64(a) & 0xFFFFFFFF).ToString(CultureInfo.InvariantCulture); break;
                    case 'x': s = Convert.ToInt64(a).ToString("X", CultureInfo.InvariantCulture); if (prec > 0) s = s.PadLeft(prec, '0'); break;
                    case 's': s = a is char ch ? ch.ToString() : Convert.ToString(a, CultureInfo.CurrentCulture) ?? string.Empty; if (prec >= 0 && s.Length > prec) s = s.Substring(0, prec); break;
                    case 'f': s = Convert.ToDouble(a).ToString("F" + (prec < 0 ? 2 : prec), CultureInfo.CurrentCulture); break;
                    case 'n': s = Convert.ToDouble(a).ToString("N" + (prec < 0 ? 2 : prec), CultureInfo.CurrentCulture); break;
                    case 'm': s = Convert.ToDouble(a).ToString("C" + (prec < 0 ? 2 : prec), CultureInfo.CurrentCulture); break;
                    case 'e': s = Convert.ToDouble(a).ToString("E" + (prec < 0 ? 15 : prec - 1), CultureInfo.CurrentCulture); break;
                    case 'g': s = Convert.ToDouble(a).ToString("G" + (prec < 0 ? 15 : prec), CultureInfo.CurrentCulture); break;
                    case 'p': s = Convert.ToInt64(a).ToString("X8", CultureInfo.InvariantCulture); break;
                    default: throw new FormatException("Format '" + Fmt + "' invalid or incompatible with argument");
                }
                sb.Append(left ? s.PadRight(width) : s.PadLeft(width));
            }
            return sb.ToString();
        }
        static string ReadNum(string F, ref int i, object[] Args, ref int argi)
        {
            if (i < F.Length && F[i] == '*') { i++; return Convert.ToString(Args[argi++], CultureInfo.InvariantCulture); }
            int s = i; while (i < F.Length && char.IsDigit(F[i])) i++;
            return i > s ? F.Substring(s, i - s) : null;
        }

        /// <summary>FindFirst: the first file matching Path (a name or a mask), 0 when found.</summary>
        public static int FindFirst(string Path, int Attr, ref TSearchRec F)
        {
            string dir = Path.IndexOfAny(new[] { '/', '\\' }) >= 0 ? System.IO.Path.GetDirectoryName(Path) : ".";
            string mask = System.IO.Path.GetFileName(Path);
            string[] found;
            try { found = Directory.Exists(dir) ? Directory.GetFiles(dir, mask) : new string[0]; } catch (Exception) { found = new string[0]; }
            // Attr is stored but never used to filter, and Directory.GetFiles returns no
            // directories. Delphi's FindFirst also finds directories when Attr includes
            // faDirectory.
            F.Found = found; F.Next = 0; F.ExcludeAttr = Attr;
            return FindNext(ref F);
        }
        public static int FindNext(ref TSearchRec F)
        {
            if (F.Found == null || F.Next >= F.Found.Length) return 18;
            var fi = new FileInfo(F.Found[F.Next++]);
            // Attr is always 32 (faArchive) and Time always 0, whatever the file. The real
            // FindNext copies both from the file it found.
            F.Name = fi.Name; F.Size = fi.Length; F.Attr = 32; F.Time = 0;
            return 0;
        }
        public static void FindClose(ref TSearchRec F) { F.Found = null; }
    }

    /// <summary>The StrUtils unit.</summary>
    public sealed class StrUtils
    {
        public static string DupeString(string AText, int ACount) { var sb = new StringBuilder(); for (int i = 0; i < ACount; i++) sb.Append(AText); return sb.ToString(); }
    }

    /// <summary>The Classes unit: the class registry and component registration.</summary>
    public sealed partial class Classes
    {
        static readonly Dictionary<string, TClass> Registered = new Dictionary<string, TClass>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A second class with the same name silently replaces the first in this stub. Delphi's
        /// RegisterClass raises EFilerError when a different class of that name is already
        /// registered.
        /// </summary>
        public static void RegisterClass(TClass AClass) { lock (Registered) Registered[AClass.InstanceType.Name] = AClass; }
        public static void RegisterClasses(TClass[] AClasses) { foreach (var c in AClasses) RegisterClass(c); }
        public static void UnRegisterClass(TClass AClass) { lock (Registered) Registered.Remove(AClass.InstanceType.Name); }
        public static TClass GetClass(string ClassName)
        {
            lock (Registered) if (Registered.TryGetValue(ClassName, out var c)) return c;
            // the stand-in's own classes are known by name without registration
            var t = typeof(Classes).Assembly.GetType("Borland.Vcl." + ClassName);
            // Delphi's GetClass gives nil for any class that was never registered.
            return t == null ? null : TObjectHelper.GetMetaClass(t);
        }
        public static TClass FindClass(string ClassName)
        {
            var c = GetClass(ClassName);
            if (c == null) throw new EFilerError(string.Format("Class {0} not found", ClassName));
            return c;
        }

        /// <summary>The components on each palette page, as RegisterComponents was told.</summary>
        public static readonly Dictionary<string, List<TClass>> Palette = new Dictionary<string, List<TClass>>();
        public static void RegisterComponents(string Page, TClass[] ComponentClasses)
        {
            if (!Palette.TryGetValue(Page, out var l)) Palette[Page] = l = new List<TClass>();
            foreach (var c in ComponentClasses) { if (!l.Contains(c)) l.Add(c); RegisterClass(c); }
        }

        /// <summary>Whether two collections stream to the same bytes.</summary>
        public static bool CollectionsEqual(TCollection C1, TCollection C2, Component Owner1, Component Owner2)
        {
            if (C1 == null || C2 == null) return C1 == C2;
            if (C1.GetType() != C2.GetType() || C1.Count != C2.Count) return false;
            return Bytes(C1, Owner1).AsSpan().SequenceEqual(Bytes(C2, Owner2));
        }
        static byte[] Bytes(TCollection C, Component Owner)
        {
            var ms = new TMemoryStream(); var w = new TWriter(ms, 4096); w.Root = Owner; w.WriteCollection(C); w.FlushBuffer();
            return ms.Memory;
        }
    }

    /// <summary>The DBConsts unit: the DB layer's resource strings.</summary>
    public sealed class DBConsts
    {
        public static string SFieldNotFound = "Field '%s' not found";
        public static string SDataSetUnidirectional = "Operation not allowed on a unidirectional dataset";
        public static string SCircularDataLink = "Circular datalinks are not allowed";
        public static string STooManyColumns = "Grid requested to display more than 256 columns";
        public static string STextTrue = "True";
        public static string STextFalse = "False";
        public static string SDeleteRecordQuestion = "Delete record?";
        public static string SDeleteMultipleRecordsQuestion = "Delete all selected records?";
        public static string SDataSetClosed = "Cannot perform this operation on a closed dataset";
        public static string SNotEditing = "Dataset not in edit or insert mode";
        public static string SFieldReadOnly = "Field '%s' cannot be modified";
        public static string SDataSetReadOnly = "Cannot modify a read-only dataset";
        public static string SFieldRequired = "Field '%s' must have a value";
        public static string SInvalidIntegerValue = "'%s' is not a valid integer value for field '%s'";
        public static string SInvalidFloatValue = "'%s' is not a valid floating point value for field '%s'";
        public static string SInvalidBoolValue = "'%s' is not a valid boolean value for field '%s'";
        public static string SInvalidDateValue = "'%s' is not a valid date for field '%s'";
        public static string SDuplicateFieldName = "Duplicate field name '%s'";
        public static string SRecordNotFound = "Record not found";
        public static string SBookmarkNotFound = "Bookmark not found";
        public static string SDataSetOpen = "Cannot perform this operation on an open dataset";
        public static string SDataSetEmpty = "Cannot perform this operation on an empty dataset";
        public static string SDataSetMissing = "Field '%s' has no dataset";
        public static string SFieldAccessError = "Cannot access field '%s' as type %s";
        public static string SFieldRangeError = "%d is not a valid value for field '%s'. The allowed range is %d to %d";
        public static string SUnknownFieldType = "Field '%s' is of an unknown type";
        public static string SMissingDataPacket = "Missing data provider or data packet";
    }

    /// <summary>The FlatSB unit: flat scroll bars, kept by the Win32 stand-in as ordinary scroll bars plus their properties.</summary>
    public sealed class FlatSB
    {
        [DllImport("user32.dll", EntryPoint = "GetScrollInfo")] static extern LongBool GetSI(uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo);
        [DllImport("user32.dll", EntryPoint = "SetScrollInfo")] static extern int SetSI(uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo, LongBool Redraw);
        static readonly Dictionary<(uint, int), int> Props = new Dictionary<(uint, int), int>();
        static readonly HashSet<uint> Initialized = new HashSet<uint>();
        public static LongBool InitializeFlatSB(uint hWnd) { Initialized.Add(hWnd); return true; }
        public static void UninitializeFlatSB(uint hWnd) { Initialized.Remove(hWnd); }
        public static LongBool FlatSB_GetScrollInfo(uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo) { return GetSI(hWnd, BarFlag, ref ScrollInfo); }
        public static int FlatSB_SetScrollInfo(uint hWnd, int BarFlag, tagSCROLLINFO ScrollInfo, LongBool Redraw) { return SetSI(hWnd, BarFlag, ref ScrollInfo, Redraw); }
        public static int FlatSB_SetScrollInfo(uint hWnd, int BarFlag, tagSCROLLINFO ScrollInfo, bool Redraw) { return SetSI(hWnd, BarFlag, ref ScrollInfo, Redraw); }
        public static LongBool FlatSB_GetScrollRange(uint hWnd, int Code, out int MinPos, out int MaxPos)
        {
            var si = new tagSCROLLINFO { cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO)), fMask = 1 };
            var r = GetSI(hWnd, Code, ref si); MinPos = si.nMin; MaxPos = si.nMax; return r;
        }
        public static LongBool FlatSB_SetScrollRange(uint hWnd, int Code, int MinPos, int MaxPos, LongBool Redraw)
        {
            var si = new tagSCROLLINFO { cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO)), fMask = 1, nMin = MinPos, nMax = MaxPos };
            SetSI(hWnd, Code, ref si, Redraw); return true;
        }
        public static int FlatSB_SetScrollPos(uint hWnd, int Code, int Pos, LongBool Redraw)
        {
            var si = new tagSCROLLINFO { cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO)), fMask = 4, nPos = Pos };
            return SetSI(hWnd, Code, ref si, Redraw);
        }
        public static LongBool FlatSB_GetScrollProp(uint hWnd, int Index, out int Value)
        {
            lock (Props) { if (!Props.TryGetValue((hWnd, Index), out Value)) Value = 0; }
            return Initialized.Contains(hWnd);
        }
        public static LongBool FlatSB_SetScrollProp(uint hWnd, int Index, int NewValue, LongBool Redraw)
        {
            lock (Props) Props[(hWnd, Index)] = NewValue;
            return Initialized.Contains(hWnd);
        }
    }

    /// <summary>The ComCtrls unit's version check: common controls 6.0, or 5.81 on the host without visual styles (TThemeServices.VisualStyles).</summary>
    public sealed partial class ComCtrls
    {
        public static int GetComCtlVersion() { return TThemeServices.VisualStyles ? 0x00060000 : 0x00050051; }
    }

    // units that the project's unit initialization names and that hold nothing the project calls
    public sealed class Variants { }
    public sealed class WinUtils { }
    public sealed class Mask { }
    public sealed class Buttons { }
    public sealed class ActnList { }
    public sealed class ActnPopup { }
    public sealed class ToolWin { }
}
