// Stand-in for the Delphi IDE's DesignEditors unit: the component editors, the standard property editors, and the calls with which the IDE gets a component's editor and a property's editor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl.Design.Units;

namespace Borland.Vcl.Design
{
    public class EPropertyError : Exception { public EPropertyError(string Msg) : base(Msg) { } }

    /// <summary>TComponentEditor: the verbs of a component's context menu; Edit (a double click) runs the first verb.</summary>
    public class TComponentEditor : TBaseComponentEditor, IComponentEditor
    {
        public TComponentEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { Component = AComponent; Designer = ADesigner; }
        public Component Component { get; }
        public IDesigner Designer { get; }
        public Component GetComponent() { return Component; }
        public IDesigner GetDesigner() { return Designer; }
        public virtual void Edit() { if (GetVerbCount() > 0) ExecuteVerb(0); }
        public virtual void ExecuteVerb(int Index) { }
        public virtual string GetVerb(int Index) { return string.Empty; }
        public virtual int GetVerbCount() { return 0; }
        /// <summary>Copies what the component offers to the clipboard besides itself: nothing by default.</summary>
        public virtual void Copy() { }
    }

    /// <summary>TDefaultEditor: Edit hands each property of the component, as its registered editor, to EditProperty until one says stop.</summary>
    public class TDefaultEditor : TComponentEditor
    {
        bool FContinue;
        public TDefaultEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }
        public override void Edit()
        {
            var list = DesignIntf.CreateSelectionList();
            list.Add(Component);
            FContinue = true;
            DesignEditors.GetComponentProperties(list, Designer, Prop => { if (FContinue) EditProperty(Prop, ref FContinue); });
        }
        /// <summary>Delphi's opens an event handler (OnCreate, OnChange, OnClick) in the code editor, which the IDE stand-in has not.</summary>
        protected internal virtual void EditProperty(IProperty Prop, ref bool Continue) { }
    }

    /// <summary>
    /// TPropertyEditor: edits one property of PropCount instances as text. This base serves any type: the value's text
    /// (an enum's or event handler's name, "(TClassName)" for an object), conversion back, an enum's names as the values.
    /// </summary>
    public class TPropertyEditor : TBasePropertyEditor, IProperty
    {
        internal (MarshalByRefObject Instance, PropertyInfo Prop)[] FPropList;
        public TPropertyEditor(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { Designer = ADesigner; FPropList = new (MarshalByRefObject, PropertyInfo)[APropCount]; }
        public IDesigner Designer { get; }
        public int PropCount => FPropList.Length;
        protected internal override void Initialize() { }
        protected internal override void SetPropEntry(int Index, MarshalByRefObject AInstance, PropertyInfo APropInfo) { FPropList[Index] = (AInstance, APropInfo); }
        public MarshalByRefObject GetComponent(int Index) { return FPropList[Index].Instance; }
        public virtual PropertyInfo GetPropInfo() { return FPropList[0].Prop; }
        public Type GetPropType() { return GetPropInfo().PropertyType; }
        public virtual string GetName() { return GetPropInfo().Name; }
        public string Value { get { return GetValue(); } set { SetValue(value); } }
        protected internal void Modified() { Designer?.Modified(); }

        public object GetObjValueAt(int Index) { var e = FPropList[Index]; return e.Prop.GetValue(e.Instance); }
        public object GetObjValue() { return GetObjValueAt(0); }
        public void SetObjValue(object Value) { foreach (var e in FPropList) e.Prop.SetValue(e.Instance, Value); Modified(); }
        public string GetStrValueAt(int Index) { return GetObjValueAt(Index) as string ?? string.Empty; }
        public string GetStrValue() { return GetStrValueAt(0); }
        public void SetStrValue(string Value) { SetObjValue(Value); }
        public long GetOrdValueAt(int Index) { return Convert.ToInt64(GetObjValueAt(Index)); }
        public long GetOrdValue() { return GetOrdValueAt(0); }
        public void SetOrdValue(long Value) { var t = GetPropType(); SetObjValue(t == typeof(bool) ? Value != 0 : t.IsEnum ? Enum.ToObject(t, Value) : Convert.ChangeType(Value, t)); }

        static bool Listed(Type T) { return T.IsEnum || T == typeof(bool); }
        /// <summary>The text of a value as the Object Inspector shows it.</summary>
        protected internal static string ValueText(object V)
        {
            switch (V)
            {
                case null: return string.Empty;
                case string s: return s;
                case Delegate d: return d.Method.Name;
                case Component c: return TComponentHelper.GetName(c);
                case IConvertible _: return Convert.ToString(V, CultureInfo.CurrentCulture);
                default: return V.GetType().IsClass ? "(" + V.GetType().Name + ")" : V.ToString();
            }
        }
        /// <summary>A text converted to a value of the property's type; EPropertyError when it is none.</summary>
        protected internal static object TextValue(string S, Type T)
        {
            try
            {
                if (T == typeof(string)) return S;
                if (T.IsEnum) return Enum.Parse(T, S, true);
                if (T == typeof(bool)) return bool.Parse(S.Trim());
                if (T == typeof(char)) return string.IsNullOrEmpty(S) ? '\0' : S[0];
                if (T == typeof(TDateTime)) return TDateTime.FromDateTime(DateTime.Parse(S, CultureInfo.CurrentCulture));
                return Convert.ChangeType(S, T, CultureInfo.CurrentCulture);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException) { throw new EPropertyError("Invalid property value"); }
        }

        public virtual bool AllEqual() { for (int i = 1; i < PropCount; i++) if (!Equals(GetObjValueAt(i), GetObjValueAt(0))) return false; return true; }
        public virtual bool AutoFill() { return true; }
        public virtual bool ValueAvailable() { return true; }
        public bool HasInstance(MarshalByRefObject Instance) { return FPropList.Any(e => ReferenceEquals(e.Instance, Instance)); }
        public virtual TPropertyAttributes GetAttributes()
        {
            // Delphi's base TPropertyEditor gives only paMultiSelect and paRevertable and lists no
            // values, leaving enums to TEnumProperty; this base also lists enum and Boolean values
            // and marks an unwritable property read-only.
            var r = TPropertyAttributes.paMultiSelect | TPropertyAttributes.paRevertable;
            if (Listed(GetPropType())) r |= TPropertyAttributes.paValueList | TPropertyAttributes.paSortList;
            return GetPropInfo().CanWrite ? r : r | TPropertyAttributes.paReadOnly;
        }
        public virtual int GetEditLimit() { return 255; }
        /// <summary>
        /// Delphi's base GetValue gives "(unknown)"; this one gives the value's text whatever the
        /// property's type.
        /// </summary>
        public virtual string GetValue() { return ValueText(GetObjValue()); }
        /// <summary>Sets the text as the value of each instance's property (an event: the root's method of that name), then tells the designer.</summary>
        public virtual void SetValue(string Value)
        {
            var t = GetPropType();
            if (!typeof(Delegate).IsAssignableFrom(t)) { SetObjValue(TextValue(Value, t)); return; }
            foreach (var e in FPropList) if (!TPublished.SetEvent(e.Instance, e.Prop.Name, Designer?.GetRoot(), Value)) throw new EPropertyError("Invalid property value");
            Modified();
        }
        public virtual void GetValues(TGetStrProc Proc)
        {
            var t = GetPropType();
            if (t == typeof(bool)) { Proc("False"); Proc("True"); }
            else if (t.IsEnum) foreach (var n in Enum.GetNames(t)) Proc(n);
        }
        /// <summary>A double click in the Object Inspector: the next of the values (Delphi's TPropertyEditor.Edit).</summary>
        public virtual void Edit()
        {
            if (!AutoFill()) return;
            var values = new TStringList { Sorted = (GetAttributes() & TPropertyAttributes.paSortList) != 0 };
            GetValues(s => values.Add(s));
            if (values.Count == 0) return;
            int i = values.IndexOf(GetValue()) + 1;
            SetValue(values.get_Strings(i == values.Count ? 0 : i));
        }
        public string GetVisualValue() { return AllEqual() ? GetValue() : string.Empty; }
        /// <summary>The property's default (its DefaultValue), or nil.</summary>
        public virtual object GetDefaultValue() { return GetPropInfo().GetCustomAttribute<DefaultValueAttribute>()?.Value; }
        /// <summary>Puts the property back to its default value, where it has one.</summary>
        public virtual void Revert()
        {
            var d = GetDefaultValue(); var t = GetPropType();
            if (d != null) SetObjValue(t == typeof(bool) ? Convert.ToInt64(d) != 0 : t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(d)) : Convert.ChangeType(d, t, CultureInfo.InvariantCulture));
        }
    }

    public class TOrdinalProperty : TPropertyEditor
    {
        public TOrdinalProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override int GetEditLimit() { return 63; }
    }

    /// <summary>TIntegerProperty: the number as text; a new value must be a number within the property type's range.</summary>
    public class TIntegerProperty : TOrdinalProperty
    {
        public TIntegerProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override string GetValue() { return GetOrdValue().ToString(CultureInfo.InvariantCulture); }
        public override void SetValue(string Value)
        {
            var s = (Value ?? string.Empty).Trim(); long v;
            if (!(s.StartsWith("$") ? long.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) : long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)))
                throw new EPropertyError(string.Format("'{0}' is not a valid integer value", Value));
            var t = GetPropType();
            if (t.IsPrimitive && t != typeof(bool) && t != typeof(char))
                try { Convert.ChangeType(v, t, CultureInfo.InvariantCulture); }
                catch (OverflowException) { throw new EPropertyError(string.Format("Value must be between {0} and {1}", t.GetField("MinValue")?.GetValue(null), t.GetField("MaxValue")?.GetValue(null))); }
            SetOrdValue(v);
        }
    }

    public class TStringProperty : TPropertyEditor
    {
        public TStringProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override string GetValue() { return GetStrValue(); }
        public override void SetValue(string Value) { SetStrValue(Value); }
    }

    /// <summary>TComponentProperty: a reference to a component of the designer's root, by name.</summary>
    public class TComponentProperty : TPropertyEditor
    {
        public TComponentProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override TPropertyAttributes GetAttributes()
        {
            return TPropertyAttributes.paMultiSelect | (GetPropInfo().CanWrite ? TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paRevertable : TPropertyAttributes.paReadOnly);
        }
        public override string GetValue() { return Designer.GetComponentName(GetObjValue() as Component); }
        /// <summary>The names of the root's components that fit the property's type.</summary>
        public override void GetValues(TGetStrProc Proc) { Designer.GetComponentNames(GetPropType(), Proc); }
        public override void SetValue(string Value)
        {
            Component c = null;
            if (!string.IsNullOrEmpty(Value))
            {
                c = Designer.GetComponent(Value);
                if (c == null || !GetPropType().IsInstanceOfType(c)) throw new EPropertyError("Invalid property value");
            }
            SetObjValue(c);
        }
    }

    /// <summary>TCollectionProperty: shows "(TCollectionClass)"; its dialog is the package's to open.</summary>
    public class TCollectionProperty : TPropertyEditor
    {
        public TCollectionProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        /// <summary>
        /// Delphi's TCollectionProperty.Edit opens the collection editor; this stub keeps the base
        /// Edit, which finds no values for a collection and does nothing.
        /// </summary>
        public override TPropertyAttributes GetAttributes() { return TPropertyAttributes.paDialog | TPropertyAttributes.paReadOnly; }
    }

    /// <summary>TNestedProperty: an editor that works on its parent editor's instances and property.</summary>
    public class TNestedProperty : TPropertyEditor
    {
        public TNestedProperty(TPropertyEditor Parent) : base(Parent.Designer, Parent.PropCount) { FPropList = Parent.FPropList; }
    }
}

namespace Borland.Vcl.Design.Units
{
    /// <summary>The DesignEditors unit: how the IDE gets the editors of a component and of its properties.</summary>
    public sealed class DesignEditors
    {
        /// <summary>The editor registered for the component's class or its nearest ancestor, else a TDefaultEditor.</summary>
        public static IComponentEditor GetComponentEditor(Component Component, IDesigner Designer)
        {
            var cls = DesignIntf.GetComponentEditorClass(Component.GetType()) ?? new TBaseComponentEditor.MetaTBaseComponentEditor(typeof(TDefaultEditor));
            return (IComponentEditor)cls.Create(Component, Designer);
        }
        /// <summary>The editor for the published property of the instances (all having it), pointed at them; nil when there is none or it is hidden.</summary>
        public static TPropertyEditor GetPropertyEditor(IDesigner Designer, string PropertyName, params MarshalByRefObject[] Instances)
        {
            var props = Instances.Select(i => TPublished.Find(i.GetType(), PropertyName)).ToArray();
            for (int i = 0; i < props.Length; i++) if (props[i] == null || !TPublished.IsPublished(Instances[i].GetType(), props[i])) return null;
            var cls = DesignIntf.GetEditorClass(props[0], Instances[0]);
            if (cls == null) return null;
            var ed = (TPropertyEditor)cls.Create(Designer, Instances.Length);
            for (int i = 0; i < Instances.Length; i++) ed.SetPropEntry(i, Instances[i], props[i]);
            ed.Initialize();
            return ed;
        }
        /// <summary>What the Object Inspector lists for a selection: an editor for each published property (that all selected have, and that allows a multi-select), in turn to Proc.</summary>
        public static void GetComponentProperties(IDesignerSelections Components, IDesigner Designer, TGetPropProc Proc)
        {
            if (Components.Count == 0) return;
            var all = Enumerable.Range(0, Components.Count).Select(i => Components[i]).ToArray();
            foreach (var p in TPublished.Properties(all[0].GetType()).ToList())
            {
                var ed = GetPropertyEditor(Designer, p.Name, all);
                if (ed != null && (all.Length == 1 || (ed.GetAttributes() & TPropertyAttributes.paMultiSelect) != 0)) Proc(ed);
            }
        }
    }
}
