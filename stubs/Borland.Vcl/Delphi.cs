// Stand-in for the Delphi for .NET RTL core (Borland.Delphi): LongBool, the compiler's attributes, TClass, TObjectHelper, TDateTime and the System unit.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
    /// <summary>Win32 BOOL: a 32-bit integer that is true when non-zero.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LongBool
    {
        private int Value;
        public LongBool(int value) { Value = value; }
        public static implicit operator bool(LongBool b) { return b.Value != 0; }
        public static implicit operator LongBool(bool b) { return new LongBool(b ? -1 : 0); }
        public static explicit operator LongBool(int i) { return new LongBool(i); }
        public static explicit operator int(LongBool b) { return b.Value; }
        public static bool operator ==(LongBool a, LongBool b) { return (a.Value != 0) == (b.Value != 0); }
        public static bool operator !=(LongBool a, LongBool b) { return !(a == b); }
        public static bool operator ==(LongBool a, int b) { return a.Value == b; }
        public static bool operator !=(LongBool a, int b) { return a.Value != b; }
        public override bool Equals(object obj) { return obj is LongBool b && this == b; }
        public override int GetHashCode() { return Value != 0 ? 1 : 0; }
    }

    public enum MethodKind : uint { mkProcedure, mkFunction, mkConstructor, mkDestructor, mkClassMethod = 4, mkClassProcedure, mkClassFunction }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TUnitNameAttribute : Attribute { public TUnitNameAttribute(string Name) { this.Name = Name; } public string Name; }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TMethodAttribute : Attribute { public TMethodAttribute(uint Kind) { this.Kind = (MethodKind)Kind; } public TMethodAttribute(MethodKind Kind) { this.Kind = Kind; } public MethodKind Kind; }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TAliasTypeAttribute : Attribute { public TAliasTypeAttribute(Type AliasOf) { this.AliasOf = AliasOf; } public Type AliasOf; }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TSetElementTypeAttribute : Attribute { public TSetElementTypeAttribute(Type ElementType) { this.ElementType = ElementType; } public Type ElementType; }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TIdentifierAttribute : Attribute { public TIdentifierAttribute(string Name) { this.Name = Name; } public string Name; }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TClassRefAttribute : Attribute { public TClassRefAttribute(Type ClassType) { this.ClassType = ClassType; } public Type ClassType; }

    /// <summary>Marks a message handler: TObjectHelper.Dispatch calls it for messages whose id matches.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MessageMethodAttribute : Attribute { public MessageMethodAttribute(int ID) { this.ID = ID; } public MessageMethodAttribute(uint ID) { this.ID = (int)ID; } public int ID; }

    /// <summary>TClass: the Delphi metaclass. Each class's nested metaclass sets FInstanceTypeHandle and holds a singleton.</summary>
    public class TClass
    {
        protected internal RuntimeTypeHandle FInstanceTypeHandle;
        protected internal TClass FClassParent;
        public static TClass Instance = new TClass(typeof(object));
        public TClass() { }
        public TClass(Type InstanceType) { FInstanceTypeHandle = InstanceType.TypeHandle; }
        public Type InstanceType { get { return Type.GetTypeFromHandle(FInstanceTypeHandle); } }
        /// <summary>Creates an instance the way the class's constructor with these arguments does.</summary>
        public object CreateInstance(params object[] Args) { return Activator.CreateInstance(InstanceType, Args); }
        public override bool Equals(object obj) { return obj is TClass c && c.FInstanceTypeHandle.Equals(FInstanceTypeHandle); }
        public override int GetHashCode() { return FInstanceTypeHandle.GetHashCode(); }
    }

    /// <summary>The TObject class helper: class information and message dispatch for any object.</summary>
    public static class TObjectHelper
    {
        static readonly Dictionary<Type, TClass> Metas = new Dictionary<Type, TClass>();

        /// <summary>The metaclass of a type: its nested metaclass's singleton where it has one.</summary>
        public static TClass GetMetaClass(Type T)
        {
            lock (Metas)
            {
                if (Metas.TryGetValue(T, out var m)) return m;
                foreach (var nested in T.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!typeof(TClass).IsAssignableFrom(nested) || nested.IsAbstract) continue;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(nested.TypeHandle);
                    foreach (var f in nested.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(null) is TClass c && c.InstanceType == T) { m = c; break; }
                    if (m != null) break;
                }
                if (m == null)
                {
                    // no metaclass of its own: the nearest ancestor's kind of metaclass, for this type
                    var kind = T.BaseType == null ? typeof(TClass) : GetMetaClass(T.BaseType).GetType();
                    m = (TClass)Activator.CreateInstance(kind, true);
                    m.FInstanceTypeHandle = T.TypeHandle;
                    m.FClassParent = T.BaseType == null ? null : GetMetaClass(T.BaseType);
                }
                Metas[T] = m;
                return m;
            }
        }

        static Type TypeOf(object SelfOrMeta)
        {
            if (SelfOrMeta is TClass m) return m.InstanceType;
            if (SelfOrMeta is Type t) return t;
            return SelfOrMeta.GetType();
        }

        /// <summary>Free: a component is destroyed as TComponent.Destroy does (notifications, owner) and disposed.</summary>
        public static void Free(object Self)
        {
            if (Self is System.ComponentModel.Component c && !(c is Borland.Vcl.TComponent)) Borland.Vcl.TComponentHelper.Destroy(c);
            if (Self is IDisposable d) d.Dispose();
        }
        public static TClass ClassType(object Self) { return GetMetaClass(Self.GetType()); }
        public static string ClassName(object Self) { return TypeOf(Self).Name; }
        public static bool ClassNameIs(object Self, string Name) { return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase); }
        public static TClass ClassParent(object Self) { var b = TypeOf(Self).BaseType; return b == null ? null : GetMetaClass(b); }
        public static Type ClassInfo(object Self) { return TypeOf(Self); }
        public static bool InheritsFrom(object Self, TClass AClass) { return AClass != null && AClass.InstanceType.IsAssignableFrom(TypeOf(Self)); }
        public static MemberInfo MethodAddress(object Self, string AName)
        {
            return TypeOf(Self).GetMethod(AName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
        }
        public static string MethodName(object Self, MemberInfo ACode) { return ACode?.Name ?? string.Empty; }
        public static object FieldAddress(object Self, string AName)
        {
            var f = Self.GetType().GetField(AName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
            return f?.GetValue(Self);
        }

        static readonly Dictionary<(Type, int), MethodInfo> Handlers = new Dictionary<(Type, int), MethodInfo>();

        /// <summary>The method that carries MessageMethod(MsgID) in the type or its ancestors, or null.</summary>
        public static MethodInfo FindMessageMethod(Type T, int MsgID)
        {
            lock (Handlers)
            {
                if (Handlers.TryGetValue((T, MsgID), out var found)) return found;
                for (var t = T; t != null && found == null; t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = mi.GetCustomAttribute<MessageMethodAttribute>();
                        if (a != null && a.ID == MsgID && mi.GetParameters().Length == 1) { found = mi.GetBaseDefinition(); break; }
                    }
                Handlers[(T, MsgID)] = found;
                return found;
            }
        }

        /// <summary>Calls the message method for the message's id, else the object's DefaultHandler.</summary>
        public static void Dispatch(object Self, ref object Message)
        {
            int id = Borland.Vcl.TMessage.IdOf(Message);
            var mi = FindMessageMethod(Self.GetType(), id);
            if (mi != null)
            {
                var pt = mi.GetParameters()[0].ParameterType.GetElementType();
                object arg = Borland.Vcl.TMessage.Convert(Message, pt);
                var args = new object[] { arg };
                // invoke virtually: GetBaseDefinition + Invoke on the instance dispatches to the override
                mi.Invoke(Self, args);
                Borland.Vcl.TMessage.CopyBack(args[0], Message);
                return;
            }
            var dh = Self.GetType().GetMethod("DefaultHandler", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(object).MakeByRefType() }, null);
            if (dh != null)
            {
                var args = new object[] { Message };
                dh.Invoke(Self, args);
                Message = args[0];
            }
        }
    }

    public delegate void _FinalizeHandler();

    /// <summary>The base of a class-reference type's alias.</summary>
    public class TAliasTypeBase { }

    /// <summary>TDateTime: days since 30 Dec 1899, the fraction the time of day.</summary>
    [Serializable]
    public struct TDateTime : IComparable
    {
        public double Value;
        public TDateTime(double Value) { this.Value = Value; }
        public static readonly DateTime Epoch = new DateTime(1899, 12, 30);
        public static implicit operator double(TDateTime d) { return d.Value; }
        public static implicit operator TDateTime(double d) { return new TDateTime(d); }
        public static TDateTime FromDateTime(DateTime d) { return new TDateTime((d - Epoch).TotalDays); }
        public DateTime ToDateTime() { return Epoch.AddDays(Value); }
        public static double op_Trunc(TDateTime d) { return Math.Truncate(d.Value); }
        public int CompareTo(object obj) { return Value.CompareTo(obj is TDateTime d ? d.Value : Convert.ToDouble(obj)); }
        public override string ToString() { return ToDateTime().ToString(Value == Math.Truncate(Value) ? "d" : "g", System.Globalization.CultureInfo.CurrentCulture); }
    }
}

namespace Borland.Delphi.Units
{

    /// <summary>The Delphi System unit: string helpers with 1-based indexes, resource strings, finalization.</summary>
    public sealed class System
    {
        static readonly List<_FinalizeHandler> Finalizers = new List<_FinalizeHandler>();

        /// <summary>Pos: 1-based index of Sub in S, 0 when absent.</summary>
        public static int Pos(string Sub, string S)
        {
            if (string.IsNullOrEmpty(Sub) || string.IsNullOrEmpty(S)) return 0;
            return S.IndexOf(Sub, StringComparison.Ordinal) + 1;
        }

        /// <summary>Copy(S, Index, Count) with Delphi's clamping.</summary>
        public static string Copy(string S, int Index, int Count)
        {
            if (string.IsNullOrEmpty(S)) return string.Empty;
            if (Index < 1) Index = 1;
            if (Index > S.Length || Count <= 0) return string.Empty;
            if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
            return S.Substring(Index - 1, Count);
        }

        /// <summary>S[Index + 1] := C, Index 0-based.</summary>
        public static void SetStringChar(ref string S, int Index, char C)
        {
            var a = (S ?? string.Empty).ToCharArray();
            if (Index >= 0 && Index < a.Length) { a[Index] = C; S = new string(a); }
        }

        /// <summary>Loads a resourcestring: "Unit:Name" from the unit class's static field Name.</summary>
        public static string ResString(Type UnitType, string Id)
        {
            var name = Id.Substring(Id.LastIndexOf(':') + 1);
            var f = UnitType.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return f?.GetValue(null) as string ?? name;
        }

        /// <summary>AddFinalization: run when the process ends.</summary>
        public static void AddFinalization(_FinalizeHandler Handler)
        {
            lock (Finalizers)
            {
                if (Finalizers.Count == 0) AppDomain.CurrentDomain.ProcessExit += (s, e) => { foreach (var f in Finalizers) f(); };
                Finalizers.Add(Handler);
            }
        }
    }
}
