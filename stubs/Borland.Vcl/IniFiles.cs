// Stand-in for VCL.NET's IniFiles and Registry units: TIniFile over a real file; TRegistry, TRegistryIniFile and TRegIniFile over an in-memory registry that starts empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Borland.Vcl
{
    /// <summary>TCustomIniFile: sections of named values.</summary>
    public abstract class TCustomIniFile : TPersistentObject
    {
        public string FileName { get; protected set; }
        protected TCustomIniFile(string FileName) { this.FileName = FileName; }
        public abstract string ReadString(string Section, string Ident, string Default);
        public abstract void WriteString(string Section, string Ident, string Value);
        public abstract void ReadSection(string Section, TStrings Strings);
        public abstract void ReadSections(TStrings Strings);
        public abstract void EraseSection(string Section);
        public abstract void DeleteKey(string Section, string Ident);
        /// <summary>
        /// This stub's UpdateFile does nothing. Unlike VCL's TIniFile, which flushes buffered
        /// profile writes to disk here, every TIniFile write in this stub has already been saved by
        /// WriteString, EraseSection or DeleteKey.
        /// </summary>
        public virtual void UpdateFile() { }
        public virtual bool SectionExists(string Section) { var s = new TStringList(); ReadSection(Section, s); return s.Count > 0; }
        public virtual bool ValueExists(string Section, string Ident) { var s = new TStringList(); ReadSection(Section, s); return s.IndexOf(Ident) >= 0; }
        public virtual int ReadInteger(string Section, string Ident, int Default) { return Units.SysUtils.StrToIntDef(ReadString(Section, Ident, string.Empty), Default); }
        public virtual void WriteInteger(string Section, string Ident, int Value) { WriteString(Section, Ident, Value.ToString()); }
        public virtual bool ReadBool(string Section, string Ident, bool Default) { return ReadInteger(Section, Ident, Default ? 1 : 0) != 0; }
        public virtual void WriteBool(string Section, string Ident, bool Value) { WriteString(Section, Ident, Value ? "1" : "0"); }
        public virtual void ReadSectionValues(string Section, TStrings Strings)
        {
            var keys = new TStringList(); ReadSection(Section, keys);
            Strings.BeginUpdate();
            try { Strings.Clear(); for (int i = 0; i < keys.Count; i++) Strings.Add(keys.get_Strings(i) + "=" + ReadString(Section, keys.get_Strings(i), string.Empty)); }
            finally { Strings.EndUpdate(); }
        }
    }

    /// <summary>TIniFile: an .ini file on disk, read for each call and written through.</summary>
    public class TIniFile : TCustomIniFile
    {
        public TIniFile(string FileName) : base(FileName) { }
        List<(string Section, List<(string Key, string Value)> Values)> Load()
        {
            var r = new List<(string, List<(string, string)>)>();
            if (!File.Exists(FileName)) return r;
            List<(string, string)> cur = null;
            foreach (var raw in File.ReadAllLines(FileName))
            {
                var l = raw.Trim();
                if (l.Length == 0 || l[0] == ';') continue;
                if (l[0] == '[' && l.EndsWith("]")) { cur = new List<(string, string)>(); r.Add((l.Substring(1, l.Length - 2), cur)); continue; }
                int p = l.IndexOf('=');
                if (cur != null && p > 0) cur.Add((l.Substring(0, p).Trim(), l.Substring(p + 1)));
            }
            return r;
        }
        void Save(List<(string Section, List<(string Key, string Value)> Values)> Data)
        {
            var sb = new StringBuilder();
            foreach (var s in Data)
            {
                sb.Append('[').Append(s.Section).Append("]\r\n");
                foreach (var v in s.Values) sb.Append(v.Key).Append('=').Append(v.Value).Append("\r\n");
                sb.Append("\r\n");
            }
            File.WriteAllText(FileName, sb.ToString());
        }
        static int Find<T>(List<T> L, Func<T, string> Key, string Name) { return L.FindIndex(x => string.Equals(Key(x), Name, StringComparison.OrdinalIgnoreCase)); }
        public override string ReadString(string Section, string Ident, string Default)
        {
            var d = Load(); int s = Find(d, x => x.Section, Section); if (s < 0) return Default;
            int k = Find(d[s].Values, x => x.Key, Ident); return k < 0 ? Default : d[s].Values[k].Value;
        }
        public override void WriteString(string Section, string Ident, string Value)
        {
            var d = Load(); int s = Find(d, x => x.Section, Section);
            if (s < 0) { d.Add((Section, new List<(string, string)>())); s = d.Count - 1; }
            int k = Find(d[s].Values, x => x.Key, Ident);
            if (k < 0) d[s].Values.Add((Ident, Value ?? string.Empty)); else d[s].Values[k] = (Ident, Value ?? string.Empty);
            Save(d);
        }
        public override void ReadSection(string Section, TStrings Strings)
        {
            Strings.BeginUpdate();
            try { Strings.Clear(); var d = Load(); int s = Find(d, x => x.Section, Section); if (s >= 0) foreach (var v in d[s].Values) Strings.Add(v.Key); }
            finally { Strings.EndUpdate(); }
        }
        public override void ReadSections(TStrings Strings) { Strings.Clear(); foreach (var s in Load()) Strings.Add(s.Section); }
        public override bool SectionExists(string Section) { return Find(Load(), x => x.Section, Section) >= 0; }
        public override void EraseSection(string Section) { var d = Load(); int s = Find(d, x => x.Section, Section); if (s >= 0) { d.RemoveAt(s); Save(d); } }
        public override void DeleteKey(string Section, string Ident)
        {
            var d = Load(); int s = Find(d, x => x.Section, Section); if (s < 0) return;
            int k = Find(d[s].Values, x => x.Key, Ident); if (k >= 0) { d[s].Values.RemoveAt(k); Save(d); }
        }
    }

    public enum TRegDataType { rdUnknown, rdString, rdExpandString, rdInteger, rdBinary }

    /// <summary>TRegistry: keys and values of the in-memory registry, under a root key.</summary>
    public class TRegistry : TPersistentObject
    {
        public const uint HKEY_CLASSES_ROOT = 0x80000000, HKEY_CURRENT_USER = 0x80000001, HKEY_LOCAL_MACHINE = 0x80000002;
        internal sealed class Key
        {
            public readonly Dictionary<string, Key> Keys = new Dictionary<string, Key>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// All registry keys live in this static in-memory table. It is shared by every TRegistry,
        /// TRegistryIniFile and TRegIniFile instance in the process and starts empty each run.
        /// Unlike VCL.NET, whose classes read and write the Windows registry, nothing here is read
        /// from or persisted to the system registry. Each root hive gets an empty Key the first
        /// time Walk reaches it.
        /// </summary>
        static readonly Dictionary<uint, Key> Roots = new Dictionary<uint, Key>();
        public uint RootKey = HKEY_CURRENT_USER;
        Key FCurrent; string FCurrentPath = string.Empty;
        public string CurrentPath => FCurrentPath;
        /// <summary>
        /// LazyWrite is stored but never read in this stub. In VCL it decides whether CloseKey
        /// flushes the key to the registry at once.
        /// </summary>
        public bool LazyWrite = true;

        internal static Key Walk(uint Root, string Path, bool Create)
        {
            Key k;
            lock (Roots) { if (!Roots.TryGetValue(Root, out k)) Roots[Root] = k = new Key(); }
            foreach (var part in (Path ?? string.Empty).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!k.Keys.TryGetValue(part, out var next)) { if (!Create) return null; k.Keys[part] = next = new Key(); }
                k = next;
            }
            return k;
        }
        string Full(string K) { return K.StartsWith("\\") ? K : (FCurrentPath + "\\" + K); }
        public bool OpenKey(string Key, bool CanCreate)
        {
            var path = Full(Key); var k = Walk(RootKey, path, CanCreate);
            if (k == null) return false;
            FCurrent = k; FCurrentPath = path.TrimEnd('\\');
            return true;
        }
        public bool OpenKeyReadOnly(string Key) { return OpenKey(Key, false); }
        public bool KeyExists(string Key) { return Walk(RootKey, Full(Key), false) != null; }
        public bool CreateKey(string Key) { return Walk(RootKey, Full(Key), true) != null; }
        public bool DeleteKey(string Key)
        {
            var path = Full(Key).TrimEnd('\\'); int i = path.LastIndexOf('\\');
            var parent = Walk(RootKey, i < 0 ? string.Empty : path.Substring(0, i), false);
            return parent != null && parent.Keys.Remove(path.Substring(i + 1));
        }
        /// <summary>
        /// CloseKey here only drops the current key and path. Nothing is flushed or released,
        /// because the keys exist only in memory.
        /// </summary>
        public void CloseKey() { FCurrent = null; FCurrentPath = string.Empty; }
        Key Cur { get { if (FCurrent == null) FCurrent = Walk(RootKey, FCurrentPath, true); return FCurrent; } }
        public bool ValueExists(string Name) { return Cur.Values.ContainsKey(Name ?? string.Empty); }
        public bool DeleteValue(string Name) { return Cur.Values.Remove(Name ?? string.Empty); }
        public string ReadString(string Name) { return Cur.Values.TryGetValue(Name ?? string.Empty, out var v) ? Convert.ToString(v) : string.Empty; }
        public void WriteString(string Name, string Value) { Cur.Values[Name ?? string.Empty] = Value ?? string.Empty; }
        public int ReadInteger(string Name)
        {
            if (!Cur.Values.TryGetValue(Name ?? string.Empty, out var v) || !(v is int i)) throw new ERegistryException(string.Format("Invalid data type for '{0}'", Name));
            return i;
        }
        public void WriteInteger(string Name, int Value) { Cur.Values[Name ?? string.Empty] = Value; }
        public bool ReadBool(string Name) { return ReadInteger(Name) != 0; }
        public void WriteBool(string Name, bool Value) { WriteInteger(Name, Value ? 1 : 0); }
        public TRegDataType GetDataType(string Name) { return !Cur.Values.TryGetValue(Name ?? string.Empty, out var v) ? TRegDataType.rdUnknown : v is int ? TRegDataType.rdInteger : TRegDataType.rdString; }
        public void GetKeyNames(TStrings Strings) { Strings.Clear(); foreach (var k in Cur.Keys.Keys) Strings.Add(k); }
        public void GetValueNames(TStrings Strings) { Strings.Clear(); foreach (var k in Cur.Values.Keys) Strings.Add(k); }
    }

    public class ERegistryException : Exception { public ERegistryException(string Msg) : base(Msg) { } }

    /// <summary>TRegistryIniFile: an ini file whose sections are subkeys of a registry key, and whose values are the keys' values.</summary>
    public class TRegistryIniFile : TCustomIniFile
    {
        public readonly TRegistry RegIniFile = new TRegistry();
        public TRegistryIniFile(string FileName) : base(FileName) { }
        TRegistry.Key Section(string S, bool Create) { return TRegistry.Walk(RegIniFile.RootKey, FileName + "\\" + S, Create); }
        public override string ReadString(string S, string Ident, string Default)
        {
            var k = Section(S, false);
            return k != null && k.Values.TryGetValue(Ident, out var v) ? Convert.ToString(v) : Default;
        }
        public override void WriteString(string S, string Ident, string Value) { Section(S, true).Values[Ident] = Value ?? string.Empty; }
        public override int ReadInteger(string S, string Ident, int Default)
        {
            var k = Section(S, false);
            if (k != null && k.Values.TryGetValue(Ident, out var v)) return v is int i ? i : Units.SysUtils.StrToIntDef(Convert.ToString(v), Default);
            return Default;
        }
        public override void WriteInteger(string S, string Ident, int Value) { Section(S, true).Values[Ident] = Value; }
        public override void ReadSection(string S, TStrings Strings)
        {
            Strings.BeginUpdate();
            try { Strings.Clear(); var k = Section(S, false); if (k != null) foreach (var n in k.Values.Keys) Strings.Add(n); }
            finally { Strings.EndUpdate(); }
        }
        public override void ReadSections(TStrings Strings) { Strings.Clear(); var k = TRegistry.Walk(RegIniFile.RootKey, FileName, false); if (k != null) foreach (var n in k.Keys.Keys) Strings.Add(n); }
        public override bool SectionExists(string S) { return Section(S, false) != null; }
        public override void EraseSection(string S) { var k = TRegistry.Walk(RegIniFile.RootKey, FileName, false); k?.Keys.Remove(S); }
        public override void DeleteKey(string S, string Ident) { Section(S, false)?.Values.Remove(Ident); }
    }

    /// <summary>TRegIniFile: the registry key FileName, read and written like an ini file.</summary>
    public class TRegIniFile : TRegistryIniFile
    {
        public TRegIniFile(string FileName) : base(FileName) { }
    }
}

namespace Borland.Vcl.Units
{
    public sealed class IniFiles { }
    public sealed class Registry { }
}
