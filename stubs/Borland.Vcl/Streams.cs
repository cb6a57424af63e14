// Stand-in for VCL.NET's streams and component streaming (Classes unit): TStream, TFileStream, TMemoryStream, TFiler, TReader, TWriter in Delphi's binary form format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Borland.Vcl
{
    /// <summary>TStream over a .NET stream.</summary>
    public class TStream : TPersistentObject
    {
        protected internal Stream FStream;
        protected TStream() { }
        internal TStream(Stream S) { FStream = S; }
        public long Size { get { return FStream.Length; } set { FStream.SetLength(value); } }
        public long Position { get { return FStream.Position; } set { FStream.Position = value; } }
        public long Seek(long Offset, SeekOrigin Origin) { return FStream.Seek(Offset, Origin); }
        public int Read(byte[] Buffer, int Offset, int Count) { return FStream.Read(Buffer, Offset, Count); }
        public int Read(byte[] Buffer, int Count) { return FStream.Read(Buffer, 0, Count); }
        public void Write(byte[] Buffer, int Offset, int Count) { FStream.Write(Buffer, Offset, Count); }
        public void Write(byte[] Buffer, int Count) { FStream.Write(Buffer, 0, Count); }
        /// <summary>
        /// Reads at most eight bytes into a zeroed buffer and ignores how many the stream actually
        /// delivered, so the typed Read overloads below return Count even at end of stream; in the
        /// Classes unit, Read returns the number of bytes actually read.
        /// </summary>
        byte[] ReadBytes(int Count) { var b = new byte[8]; FStream.Read(b, 0, Math.Min(Count, 8)); return b; }
        public int Read(ref ushort Value, int Count) { var b = ReadBytes(Count); Value = BitConverter.ToUInt16(b, 0); return Count; }
        public int Read(ref short Value, int Count) { var b = ReadBytes(Count); Value = BitConverter.ToInt16(b, 0); return Count; }
        public int Read(ref int Value, int Count) { var b = ReadBytes(Count); Value = BitConverter.ToInt32(b, 0); return Count; }
        public int Read(ref uint Value, int Count) { var b = ReadBytes(Count); Value = BitConverter.ToUInt32(b, 0); return Count; }
        public int Read(ref byte Value, int Count) { var b = ReadBytes(Count); Value = b[0]; return Count; }
        public void ReadBuffer(byte[] Buffer, int Count) { if (FStream.Read(Buffer, 0, Count) != Count) throw new EReadError("Stream read error"); }
        public void WriteBuffer(byte[] Buffer, int Count) { FStream.Write(Buffer, 0, Count); }
        public long CopyFrom(TStream Source, long Count)
        {
            if (Count == 0) { Source.Position = 0; Count = Source.Size; }
            var buf = new byte[Count]; Source.ReadBuffer(buf, (int)Count); WriteBuffer(buf, (int)Count); return Count;
        }
        /// <summary>Writes a component and its owned children in the binary form format.</summary>
        public void WriteComponent(Component Instance) { WriteDescendent(Instance, null); }
        /// <summary>
        /// The Ancestor is stored on the writer but never compared, so every stored property is
        /// written in full; in VCL, WriteDescendent writes only the values that differ from the
        /// ancestor's.
        /// </summary>
        public void WriteDescendent(Component Instance, Component Ancestor) { var w = new TWriter(this, 4096); w.Ancestor = Ancestor; w.WriteDescendent(Instance, Ancestor); w.FlushBuffer(); }
        /// <summary>Reads a component written by WriteComponent into Instance, or a new one of the stored class.</summary>
        public Component ReadComponent(Component Instance) { var r = new TReader(this, 4096); return r.ReadRootComponent(Instance); }
        public System.IO.Stream AsStream() { return FStream; }
        public override void Destroy() { FStream?.Dispose(); }
    }

    internal class TStreamAdapter : TStream { public TStreamAdapter(Stream S) : base(S) { } }

    public class TMemoryStream : TStream
    {
        public TMemoryStream() : base(new MemoryStream()) { }
        public byte[] Memory => ((MemoryStream)FStream).ToArray();
        public void Clear() { FStream.SetLength(0); }
        public void LoadFromStream(TStream Stream) { Clear(); Stream.Position = 0; CopyFrom(Stream, 0); Position = 0; }
    }

    public class TFileStream : TStream
    {
        public const ushort fmCreate = 0xFFFF, fmOpenRead = 0, fmOpenWrite = 1, fmOpenReadWrite = 2;
        public string FileName;
        public TFileStream(string FileName, ushort Mode)
        {
            this.FileName = FileName;
            // Only the low two bits of Mode choose the access here, and the share-mode bits that
            // the Classes unit honours, such as fmShareExclusive or fmShareDenyWrite, are ignored.
            // A read-only open always shares read and write, and the other opens use FileStream's
            // default sharing.
            if (Mode == fmCreate) FStream = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite);
            else if ((Mode & 3) == fmOpenRead) FStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            else FStream = new FileStream(FileName, FileMode.Open, (Mode & 3) == fmOpenWrite ? FileAccess.Write : FileAccess.ReadWrite);
        }
        public TFileStream(string FileName, int Mode) : this(FileName, (ushort)Mode) { }
    }

    public enum TValueType : byte { vaNull, vaList, vaInt8, vaInt16, vaInt32, vaExtended, vaString, vaIdent, vaFalse, vaTrue, vaBinary, vaSet, vaLString, vaNil, vaCollection, vaSingle, vaCurrency, vaDate, vaWString, vaInt64, vaUTF8String, vaDouble }

    public delegate void TReaderProc(TReader Reader);
    public delegate void TWriterProc(TWriter Writer);
    public delegate void TStreamProc(TStream Stream);

    /// <summary>
    /// The rules of published properties as the streaming system sees them: a public read/write property that is
    /// Browsable(true), or that has a stored_Name() method, and is not Browsable(false).
    /// </summary>
    public static class TPublished
    {
        public static IEnumerable<PropertyInfo> Properties(Type T)
        {
            var seen = new HashSet<string>();
            foreach (var p in T.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead || !seen.Add(p.Name)) continue;
                if (IsPublished(T, p)) yield return p;
            }
        }
        static PropertyInfo Most(Type T, string Name)
        {
            for (var t = T; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }
        public static bool IsPublished(Type T, PropertyInfo P)
        {
            var p = Most(T, P.Name) ?? P;
            var b = p.GetCustomAttribute<BrowsableAttribute>();
            if (b != null) return b.Browsable;
            if (T.GetMethod("stored_" + P.Name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) != null) return true;
            // the stand-in's own classes publish their plain read/write properties
            return p.DeclaringType.Assembly == typeof(TPublished).Assembly && p.CanWrite && p.GetSetMethod() != null;
        }
        public static PropertyInfo Find(Type T, string Name)
        {
            return Most(T, Name) ?? T.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }
        /// <summary>Whether the property's current value is to be written: stored_X() and its default value.</summary>
        public static bool IsStored(object Instance, PropertyInfo P)
        {
            var st = Instance.GetType().GetMethod("stored_" + P.Name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (st != null && !(bool)st.Invoke(Instance, null)) return false;
            var def = (Most(Instance.GetType(), P.Name) ?? P).GetCustomAttribute<DefaultValueAttribute>();
            if (def != null)
            {
                var v = P.GetValue(Instance);
                if (v == null) return def.Value != null;
                if (DefaultEquals(v, def.Value)) return false;
            }
            return true;
        }
        /// <summary>DefaultValue((short)-1) on a bool means true, (short)N on an enum means the member N.</summary>
        public static bool DefaultEquals(object Value, object Default)
        {
            if (Default == null) return Value == null;
            try
            {
                if (Value is bool b) return b == (Convert.ToInt64(Default) != 0);
                if (Value is Enum || Value is IConvertible && !(Value is string))
                    return Convert.ToInt64(Value is Enum ? Convert.ChangeType(Value, Enum.GetUnderlyingType(Value.GetType())) : Value) == Convert.ToInt64(Default);
            }
            catch (Exception) { }
            return Equals(Value, Default);
        }
        /// <summary>The event member of a name: a property or field of a delegate type, or a C# event.</summary>
        public static bool SetEvent(object Instance, string Name, object Root, string MethodName)
        {
            var t = Instance.GetType();
            Type dt = null; Action<Delegate> set = null;
            var p = t.GetProperty(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (p != null && typeof(Delegate).IsAssignableFrom(p.PropertyType) && p.CanWrite) { dt = p.PropertyType; set = d => p.SetValue(Instance, d); }
            if (dt == null)
            {
                var f = t.GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null && typeof(Delegate).IsAssignableFrom(f.FieldType)) { dt = f.FieldType; set = d => f.SetValue(Instance, d); }
            }
            if (dt == null)
            {
                var e = t.GetEvent(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (e != null) { dt = e.EventHandlerType; set = d => e.AddMethod.Invoke(Instance, new object[] { d }); }
            }
            if (dt == null) return false;
            if (string.IsNullOrEmpty(MethodName)) { if (p != null || set != null) { try { set(null); } catch (Exception) { } } return true; }
            var invoke = dt.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(x => x.ParameterType).ToArray();
            var m = Root.GetType().GetMethod(MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase, null, ps, null);
            if (m == null) throw new EReadError(string.Format("Method '{0}' not found", MethodName));
            set(Delegate.CreateDelegate(dt, Root, m));
            return true;
        }
    }

    /// <summary>TFiler: what TReader and TWriter share, DefineProperty's hook among it.</summary>
    public abstract class TFiler : TPersistentObject
    {
        protected internal TStream FStream;
        public Component Root;
        public Component LookupRoot;
        public object Ancestor;
        public bool IgnoreChildren;
        /// <summary>
        /// BufSize is ignored in this stub, whereas VCL's filer allocates a buffer of that size.
        /// </summary>
        protected TFiler(TStream Stream, int BufSize) { FStream = Stream; }
        public abstract void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData);
        public abstract void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData);
        public virtual void FlushBuffer() { }
    }

    /// <summary>TWriter: writes components, properties and values in Delphi's binary form format.</summary>
    public class TWriter : TFiler
    {
        readonly BinaryWriter W;
        string FPropPath = string.Empty;
        public TWriter(TStream Stream, int BufSize) : base(Stream, BufSize) { W = new BinaryWriter(Stream.FStream, Encoding.UTF8, true); }
        public override void FlushBuffer() { W.Flush(); }

        public void WriteValue(TValueType Value) { W.Write((byte)Value); }
        public void WriteStr(string S) { var b = Encoding.UTF8.GetBytes(S ?? string.Empty); W.Write((byte)Math.Min(255, b.Length)); W.Write(b, 0, Math.Min(255, b.Length)); }
        public void WriteListBegin() { WriteValue(TValueType.vaList); }
        public void WriteListEnd() { WriteValue(TValueType.vaNull); }
        public void WriteInteger(int Value)
        {
            if (Value >= sbyte.MinValue && Value <= sbyte.MaxValue) { WriteValue(TValueType.vaInt8); W.Write((sbyte)Value); }
            else if (Value >= short.MinValue && Value <= short.MaxValue) { WriteValue(TValueType.vaInt16); W.Write((short)Value); }
            else { WriteValue(TValueType.vaInt32); W.Write(Value); }
        }
        public void WriteInteger(long Value) { if (Value >= int.MinValue && Value <= int.MaxValue) WriteInteger((int)Value); else { WriteValue(TValueType.vaInt64); W.Write(Value); } }
        public void WriteBoolean(bool Value) { WriteValue(Value ? TValueType.vaTrue : TValueType.vaFalse); }
        public void WriteFloat(double Value) { WriteValue(TValueType.vaDouble); W.Write(Value); }
        public void WriteString(string Value)
        {
            Value = Value ?? string.Empty;
            bool ascii = Value.All(c => c < 128);
            if (ascii && Value.Length <= 255) { WriteValue(TValueType.vaString); WriteStr(Value); }
            else if (ascii) { WriteValue(TValueType.vaLString); W.Write(Value.Length); W.Write(Encoding.ASCII.GetBytes(Value)); }
            else { WriteValue(TValueType.vaWString); W.Write(Value.Length); W.Write(Encoding.Unicode.GetBytes(Value)); }
        }
        public void WriteIdent(string Ident)
        {
            if (string.Equals(Ident, "False", StringComparison.OrdinalIgnoreCase)) WriteValue(TValueType.vaFalse);
            else if (string.Equals(Ident, "True", StringComparison.OrdinalIgnoreCase)) WriteValue(TValueType.vaTrue);
            else if (string.Equals(Ident, "nil", StringComparison.OrdinalIgnoreCase)) WriteValue(TValueType.vaNil);
            else { WriteValue(TValueType.vaIdent); WriteStr(Ident); }
        }
        public void WriteSet(Enum Value)
        {
            WriteValue(TValueType.vaSet);
            long v = Convert.ToInt64(Value);
            foreach (var f in Value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                long bit = Convert.ToInt64(f.GetValue(null));
                if (bit != 0 && (v & bit) == bit && (bit & (bit - 1)) == 0) WriteStr(f.Name);
            }
            WriteStr(string.Empty);
        }
        /// <summary>A collection: vaCollection, each item's properties in a list, vaNull. A null collection is empty.</summary>
        public void WriteCollection(TCollection Value)
        {
            WriteValue(TValueType.vaCollection);
            if (Value != null)
                for (int i = 0; i < Value.Count; i++)
                {
                    WriteListBegin();
                    WriteProperties(Value.get_Items(i));
                    WriteListEnd();
                }
            WriteListEnd();
        }

        /// <summary>The published properties of an object, then those it defines through DefineProperties, then vaNull is the caller's.</summary>
        public void WriteProperties(object Instance)
        {
            foreach (var p in TPublished.Properties(Instance.GetType()))
                if (TPublished.IsStored(Instance, p)) WriteProperty(Instance, p);
            if (Instance is TPersistent tp) tp.DefineProperties(this);
        }
        void WritePropName(string Name) { WriteStr(FPropPath + Name); }
        void WriteProperty(object Instance, PropertyInfo P)
        {
            var t = P.PropertyType;
            object v = P.GetValue(Instance);
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                var d = v as Delegate;
                if (d != null && Root != null && ReferenceEquals(d.Target, Root)) { WritePropName(P.Name); WriteIdent(d.Method.Name); }
                return;
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (v == null) return;
                var name = TComponentHelper.GetName((Component)v);
                if (string.IsNullOrEmpty(name)) return;
                WritePropName(P.Name); WriteIdent(name);
                return;
            }
            if (v is TCollection coll) { WritePropName(P.Name); WriteCollection(coll); return; }
            if (v is TStrings strs)
            {
                WritePropName(P.Name); WriteListBegin();
                for (int i = 0; i < strs.Count; i++) WriteString(strs.get_Strings(i));
                WriteListEnd();
                return;
            }
            if (v is TPersistent && !(v is string))
            {
                if (!P.CanWrite && !(v is TPersistentObject) && !(v is MarshalByRefObject)) return;
                var save = FPropPath;
                FPropPath = FPropPath + P.Name + ".";
                try { WriteProperties(v); } finally { FPropPath = save; }
                return;
            }
            if (!P.CanWrite || P.GetSetMethod() == null) return;
            WritePropName(P.Name);
            WritePlain(v, t);
        }
        void WritePlain(object v, Type t)
        {
            if (v == null) { WriteValue(TValueType.vaNil); return; }
            if (v is bool b) WriteBoolean(b);
            else if (v is string s) WriteString(s);
            else if (v is TColor c) { if (Enum.IsDefined(typeof(TColor), c)) WriteIdent(c.ToString()); else WriteInteger((int)c); }
            else if (v is Enum e)
            {
                if (e.GetType().GetCustomAttribute<FlagsAttribute>() != null) WriteSet(e);
                else if (Enum.IsDefined(e.GetType(), e)) WriteIdent(e.ToString());
                else WriteInteger(Convert.ToInt64(e));
            }
            else if (v is double || v is float || v is decimal || v is Borland.Delphi.TDateTime) WriteFloat(Convert.ToDouble(v is Borland.Delphi.TDateTime dt ? dt.Value : v));
            else if (v is char ch) WriteString(ch.ToString());
            else WriteInteger(Convert.ToInt64(v));
        }
        public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
        {
            if (HasData && WriteData != null) { WritePropName(Name); WriteData(this); }
        }
        public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
        {
            if (!HasData || WriteData == null) return;
            WritePropName(Name);
            var ms = new TMemoryStream(); WriteData(ms);
            var bytes = ms.Memory;
            WriteValue(TValueType.vaBinary); W.Write(bytes.Length); W.Write(bytes);
        }

        /// <summary>A component: its class and name, its properties, vaNull, its owned children, vaNull.</summary>
        public void WriteComponent(Component Component)
        {
            WritePrefix();
            WriteStr(Component.GetType().Name);
            WriteStr(TComponentHelper.GetName(Component));
            TComponentHelper.Include(Component, TComponentState.csWriting);
            try
            {
                if (Component is INameable n) n.WriteState(this); else WriteData(Component);
            }
            finally { TComponentHelper.Exclude(Component, TComponentState.csWriting); }
        }
        /// <summary>
        /// Writes nothing, whereas VCL writes a filer-flags prefix here for inherited, inline or
        /// child-ordered components. Those flags are never stored, and ReadComponent reads no
        /// prefix either.
        /// </summary>
        void WritePrefix() { }
        public void WriteData(Component Instance)
        {
            var save = FPropPath; FPropPath = string.Empty;
            try { WriteProperties(Instance); } finally { FPropPath = save; }
            WriteListEnd();
            if (!IgnoreChildren && Instance is INameable n)
                n.GetChildren(c => WriteComponent(c), Root);
            WriteListEnd();
        }
        public void WriteRootComponent(Component Root) { WriteDescendent(Root, null); }
        public void WriteDescendent(Component Root, Component AAncestor)
        {
            this.Root = Root; LookupRoot = Root; Ancestor = AAncestor;
            W.Write(Encoding.ASCII.GetBytes("TPF0"));
            WriteComponent(Root);
        }
    }

    /// <summary>TReader: reads what TWriter wrote and sets the properties it names.</summary>
    public class TReader : TFiler
    {
        readonly BinaryReader R;
        string FPropName;
        object FDefinedOn;
        bool FDefinedFound;
        readonly List<(object Instance, PropertyInfo Prop, string Name)> Fixups = new List<(object, PropertyInfo, string)>();
        public TNotifyEvent OnError;
        public TReader(TStream Stream, int BufSize) : base(Stream, BufSize) { R = new BinaryReader(Stream.FStream, Encoding.UTF8, true); }

        public TValueType ReadValue() { return (TValueType)R.ReadByte(); }
        public TValueType NextValue() { var v = ReadValue(); FStream.Position--; return v; }
        public bool EndOfList() { return NextValue() == TValueType.vaNull; }
        public void ReadListBegin() { CheckValue(TValueType.vaList); }
        public void ReadListEnd() { CheckValue(TValueType.vaNull); }
        void CheckValue(TValueType V) { var v = ReadValue(); if (v != V) throw new EReadError("Invalid property value"); }
        public string ReadStr() { int n = R.ReadByte(); return Encoding.UTF8.GetString(R.ReadBytes(n)); }
        public int ReadInteger()
        {
            switch (ReadValue())
            {
                case TValueType.vaInt8: return R.ReadSByte();
                case TValueType.vaInt16: return R.ReadInt16();
                case TValueType.vaInt32: return R.ReadInt32();
                default: throw new EReadError("Invalid property value");
            }
        }
        public bool ReadBoolean() { return ReadValue() == TValueType.vaTrue; }
        public string ReadString()
        {
            var v = ReadValue();
            switch (v)
            {
                case TValueType.vaString: return ReadStr();
                case TValueType.vaLString: { int n = R.ReadInt32(); return Encoding.ASCII.GetString(R.ReadBytes(n)); }
                case TValueType.vaWString: { int n = R.ReadInt32(); return Encoding.Unicode.GetString(R.ReadBytes(n * 2)); }
                case TValueType.vaUTF8String: { int n = R.ReadInt32(); return Encoding.UTF8.GetString(R.ReadBytes(n)); }
                default: throw new EReadError("Invalid property value");
            }
        }
        public string ReadIdent()
        {
            var v = ReadValue();
            switch (v)
            {
                case TValueType.vaIdent: return ReadStr();
                case TValueType.vaFalse: return "False";
                case TValueType.vaTrue: return "True";
                case TValueType.vaNil: return "nil";
                default: throw new EReadError("Invalid property value");
            }
        }
        /// <summary>Any value, as the plain object it stands for (lists as lists of values).</summary>
        object ReadAny(out TValueType Kind)
        {
            Kind = NextValue();
            switch (Kind)
            {
                case TValueType.vaInt8: case TValueType.vaInt16: case TValueType.vaInt32: return ReadInteger();
                case TValueType.vaInt64: ReadValue(); return R.ReadInt64();
                case TValueType.vaString: case TValueType.vaLString: case TValueType.vaWString: case TValueType.vaUTF8String: return ReadString();
                case TValueType.vaIdent: case TValueType.vaFalse: case TValueType.vaTrue: case TValueType.vaNil: return ReadIdent();
                case TValueType.vaDouble: ReadValue(); return R.ReadDouble();
                case TValueType.vaSingle: ReadValue(); return (double)R.ReadSingle();
                case TValueType.vaSet:
                    {
                        ReadValue(); var l = new List<string>();
                        for (var s = ReadStr(); s.Length > 0; s = ReadStr()) l.Add(s);
                        return l;
                    }
                case TValueType.vaList:
                    {
                        ReadValue(); var l = new List<object>();
                        while (!EndOfList()) l.Add(ReadAny(out _));
                        ReadListEnd();
                        return l;
                    }
                case TValueType.vaBinary: { ReadValue(); int n = R.ReadInt32(); return R.ReadBytes(n); }
                default: throw new EReadError("Invalid property value");
            }
        }
        public void SkipValue() { if (NextValue() == TValueType.vaCollection) { ReadValue(); while (!EndOfList()) { ReadValue(); while (!EndOfList()) { ReadStr(); SkipValue(); } ReadListEnd(); } ReadListEnd(); } else ReadAny(out _); }

        /// <summary>The items of a collection, after its vaCollection: each list of properties makes an item.</summary>
        public void ReadCollection(TCollection Collection)
        {
            Collection.BeginUpdate();
            try
            {
                if (!EndOfList()) Collection.Clear();
                while (!EndOfList())
                {
                    var nv = NextValue();
                    if (nv == TValueType.vaInt8 || nv == TValueType.vaInt16 || nv == TValueType.vaInt32) ReadInteger();
                    var item = Collection.Add();
                    ReadListBegin();
                    while (!EndOfList()) ReadProperty(item);
                    ReadListEnd();
                }
                ReadListEnd();
            }
            finally { Collection.EndUpdate(); }
        }

        /// <summary>One property: its (possibly dotted) name and value, set on the instance or handed to its DefineProperties.</summary>
        public void ReadProperty(object AInstance)
        {
            string name = ReadStr();
            object target = AInstance;
            var parts = name.Split('.');
            for (int i = 0; i < parts.Length - 1 && target != null; i++)
            {
                var pp = TPublished.Find(target.GetType(), parts[i]);
                target = pp?.GetValue(target);
            }
            string last = parts[parts.Length - 1];
            if (target == null) { SkipValue(); return; }
            // a property that DefineProperties defines
            if (target is TPersistent tp)
            {
                FPropName = last; FDefinedOn = target; FDefinedFound = false;
                tp.DefineProperties(this);
                FDefinedOn = null;
                if (FDefinedFound) return;
            }
            var prop = TPublished.Find(target.GetType(), last);
            if (prop == null)
            {
                if (NextValue() == TValueType.vaIdent && Root != null)
                {
                    var save = FStream.Position; var ident = ReadIdent();
                    if (TPublished.SetEvent(target, last, Root, ident)) return;
                    FStream.Position = save;
                }
                // An unknown property is skipped without error here. VCL raises EReadError for it
                // unless an OnError handler chooses to ignore it, and the OnError field of this
                // reader is never called.
                SkipValue();
                return;
            }
            SetPropValue(target, prop);
        }
        void SetPropValue(object Target, PropertyInfo P)
        {
            var t = P.PropertyType;
            if (NextValue() == TValueType.vaCollection)
            {
                ReadValue();
                var coll = P.GetValue(Target) as TCollection;
                if (coll != null) ReadCollection(coll); else { while (!EndOfList()) SkipValue(); ReadListEnd(); }
                return;
            }
            if (typeof(TStrings).IsAssignableFrom(t))
            {
                var list = (List<object>)ReadAny(out _);
                var strs = (TStrings)P.GetValue(Target);
                strs.BeginUpdate(); try { strs.Clear(); foreach (var s in list) strs.Add((string)s); } finally { strs.EndUpdate(); }
                return;
            }
            if (typeof(Delegate).IsAssignableFrom(t)) { var m = ReadIdent(); if (Root != null) TPublished.SetEvent(Target, P.Name, Root, m); return; }
            if (typeof(Component).IsAssignableFrom(t))
            {
                var ident = ReadIdent();
                if (ident != "nil") Fixups.Add((Target, P, ident)); else P.SetValue(Target, null);
                return;
            }
            var value = ReadAny(out var kind);
            P.SetValue(Target, ConvertValue(value, t));
        }
        /// <summary>A streamed value as a property of type T wants it.</summary>
        public static object ConvertValue(object Value, Type T)
        {
            if (Value == null) return null;
            if (T == typeof(bool)) return Value is string s ? string.Equals(s, "True", StringComparison.OrdinalIgnoreCase) : Convert.ToInt64(Value) != 0;
            if (T.IsEnum)
            {
                if (Value is List<string> names)
                {
                    long v = 0;
                    foreach (var n in names) v |= Convert.ToInt64(Enum.Parse(T, n, true));
                    return Enum.ToObject(T, v);
                }
                if (Value is string id) return Enum.Parse(T, id, true);
                return Enum.ToObject(T, Convert.ToInt64(Value));
            }
            if (T == typeof(string)) return Value is List<string> l ? string.Join(",", l) : Value.ToString();
            if (T == typeof(Borland.Delphi.TDateTime)) return new Borland.Delphi.TDateTime(Convert.ToDouble(Value));
            if (T == typeof(object)) return Value;
            if (Value is string ident2 && typeof(IConvertible).IsAssignableFrom(T))
            {
                // an identifier standing for a constant (e.g. a colour name)
                var c = typeof(Borland.Vcl.Units.Graphics).GetField(ident2, BindingFlags.Public | BindingFlags.Static);
                if (c != null) return Convert.ChangeType(Convert.ToInt64(c.GetValue(null)), T);
            }
            return Convert.ChangeType(Value, T);
        }

        public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
        {
            if (FDefinedOn != null && !FDefinedFound && string.Equals(Name, FPropName, StringComparison.OrdinalIgnoreCase) && ReadData != null)
            {
                FDefinedFound = true;
                ReadData(this);
            }
        }
        public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
        {
            if (FDefinedOn != null && !FDefinedFound && string.Equals(Name, FPropName, StringComparison.OrdinalIgnoreCase) && ReadData != null)
            {
                FDefinedFound = true;
                var bytes = (byte[])ReadAny(out _);
                var ms = new TMemoryStream(); ms.Write(bytes, 0, bytes.Length); ms.Position = 0;
                ReadData(ms);
            }
        }

        /// <summary>The component's properties until vaNull, then its children until vaNull.</summary>
        public void ReadData(Component Instance)
        {
            while (!EndOfList()) ReadProperty(Instance);
            ReadListEnd();
            while (!EndOfList()) ReadComponent(null);
            ReadListEnd();
        }
        public Component ReadComponent(Component Component)
        {
            string className = ReadStr();
            string name = ReadStr();
            if (Component == null)
            {
                Component = Root != null ? TComponentHelper.FindComponent(Root, name) : null;
                if (Component == null)
                {
                    var t = Units.Classes.FindClass(className).InstanceType;
                    Component = (Component)Activator.CreateInstance(t, new object[] { Root });
                    if (!string.IsNullOrEmpty(name)) TComponentHelper.SetName(Component, name);
                }
            }
            TComponentHelper.Include(Component, TComponentState.csReading | TComponentState.csLoading);
            try
            {
                if (Component is INameable n) n.ReadState(this); else ReadData(Component);
            }
            finally { TComponentHelper.Exclude(Component, TComponentState.csReading); }
            Loaded.Add(Component);
            return Component;
        }
        readonly List<Component> Loaded = new List<Component>();
        public Component ReadRootComponent(Component ARoot)
        {
            var sig = R.ReadBytes(4);
            if (Encoding.ASCII.GetString(sig) != "TPF0") throw new EReadError("Invalid stream format");
            Root = ARoot; LookupRoot = ARoot;
            var c = ReadComponent(ARoot);
            if (Root == null) Root = c;
            FixupReferences();
            foreach (var l in Loaded) { if (l is INameable n) n.Loaded(); else TComponentHelper.Loaded(l); }
            return c;
        }
        public void FixupReferences()
        {
            foreach (var f in Fixups)
            {
                var c = Root == null ? null : TComponentHelper.FindComponent(Root, f.Name);
                if (c == null && Root != null && string.Equals(TComponentHelper.GetName(Root), f.Name, StringComparison.OrdinalIgnoreCase)) c = Root;
                if (c != null) f.Prop.SetValue(f.Instance, c);
            }
            // Names that found no component are dropped when the list is cleared. VCL keeps
            // references it cannot resolve, such as ones to a component on another form, so they
            // can be resolved later.
            Fixups.Clear();
        }
    }
}
