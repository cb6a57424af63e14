// Stand-in for the Delphi IDE's DesignIntf unit: the designer, selection and notification interfaces, the editor base classes with their metaclasses, and the registry of component editors, property editors and property categories.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Borland.Vcl.Design.Units;
using Borland.Delphi;

namespace Borland.Vcl.Design
{
    [Flags]
    public enum TPropertyAttributes
    {
        paValueList = 1, paSubProperties = 2, paDialog = 4, paMultiSelect = 8, paAutoUpdate = 16, paSortList = 32, paReadOnly = 64, paRevertable = 128,
        paFullWidthName = 256, paVolatileSubProperties = 512, paVCL = 1024, paNotNestable = 2048, paDisplayReadOnly = 4096, paCustomDropDown = 8192, paValueEditable = 16384
    }
    [Flags]
    public enum TEditState
    {
        esCanUndo = 1, esCanRedo = 2, esCanCut = 4, esCanCopy = 8, esCanPaste = 16, esCanDelete = 32, esCanZOrder = 64, esCanAlignGrid = 128,
        esCanEditOle = 256, esCanTabOrder = 512, esCanCreationOrder = 1024, esCanPrint = 2048, esCanSelectAll = 4096, esCanCreateTemplate = 8192
    }
    public enum TEditAction { eaUndo, eaRedo, eaCut, eaCopy, eaPaste, eaDelete, eaSelectAll, eaPrint, eaBringToFront, eaSendToBack, eaAlignToGrid }

    /// <summary>IProperty: what the Object Inspector and the component editors ask of a property editor.</summary>
    public interface IProperty
    {
        bool AllEqual();
        bool AutoFill();
        void Edit();
        TPropertyAttributes GetAttributes();
        int GetEditLimit();
        string GetName();
        PropertyInfo GetPropInfo();
        Type GetPropType();
        string GetValue();
        void GetValues(TGetStrProc Proc);
        void SetValue(string Value);
        void Revert();
        bool ValueAvailable();
        bool HasInstance(MarshalByRefObject Instance);
    }
    public delegate void TGetPropProc(IProperty Prop);

    /// <summary>IDesignerSelections: a list of selected objects (components, collections, collection items).</summary>
    public interface IDesignerSelections
    {
        int Add(MarshalByRefObject Item);
        bool Equals(IDesignerSelections List);
        MarshalByRefObject Get(int Index);
        int GetCount();
        int Count { get; }
        MarshalByRefObject this[int Index] { get; }
    }
    public class TDesignerSelections : IDesignerSelections
    {
        readonly List<MarshalByRefObject> FList = new List<MarshalByRefObject>();
        public int Add(MarshalByRefObject Item) { int i = FList.IndexOf(Item); if (i < 0) { FList.Add(Item); i = FList.Count - 1; } return i; }
        public bool Equals(IDesignerSelections List) { return List != null && List.Count == Count && FList.Select((o, i) => ReferenceEquals(o, List[i])).All(b => b); }
        public MarshalByRefObject Get(int Index) { return FList[Index]; }
        public int GetCount() { return FList.Count; }
        public int Count => FList.Count;
        public MarshalByRefObject this[int Index] => FList[Index];
    }

    /// <summary>IDesigner60: the form designer as the editors see it.</summary>
    public interface IDesigner60
    {
        Component Root { get; }
        Component GetRoot();
        void Modified();
        Component GetComponent(string Name);
        string GetComponentName(Component Component);
        void GetComponentNames(Type ComponentType, TGetStrProc Proc);
        string UniqueName(string BaseName);
        Component CreateComponent(TClass ComponentClass, Component Parent, int Left, int Top, int Width, int Height);
        void SelectComponent(MarshalByRefObject Instance);
        void SetSelections(IDesignerSelections List);
        void GetSelections(IDesignerSelections List);
        void ClearSelection();
        void CutSelection();
        void CopySelection();
        bool CanPaste();
        void PasteSelection();
        void DeleteSelection(bool ADoAll = false);
    }
    public interface IDesigner : IDesigner60 { }

    /// <summary>IDesignNotification: what the designers tell the design windows.</summary>
    public interface IDesignNotification
    {
        void ItemDeleted(IDesigner ADesigner, MarshalByRefObject AItem);
        void ItemInserted(IDesigner ADesigner, MarshalByRefObject AItem);
        void ItemsModified(IDesigner ADesigner);
        void SelectionChanged(IDesigner ADesigner, IDesignerSelections ASelection);
        void DesignerOpened(IDesigner ADesigner, bool AResurrecting);
        void DesignerClosed(IDesigner ADesigner, bool AGoingDormant);
    }

    /// <summary>IComponentEditor: what the IDE asks of a component editor (context menu verbs, double click).</summary>
    public interface IComponentEditor
    {
        void Edit();
        void ExecuteVerb(int Index);
        string GetVerb(int Index);
        int GetVerbCount();
        Component GetComponent();
        IDesigner GetDesigner();
        void Copy();
    }

    /// <summary>TBaseComponentEditor: the class that RegisterComponentEditor registers.</summary>
    public class TBaseComponentEditor
    {
        public TBaseComponentEditor(Component AComponent, IDesigner ADesigner) { }

        /// <summary>TComponentEditorClass: its Create makes an editor of its class for a component.</summary>
        public class MetaTBaseComponentEditor : TClass
        {
            public MetaTBaseComponentEditor() { FInstanceTypeHandle = typeof(TBaseComponentEditor).TypeHandle; }
            public MetaTBaseComponentEditor(Type InstanceType) : base(InstanceType) { }
            public static MetaTBaseComponentEditor Instance = new MetaTBaseComponentEditor();
            public virtual TBaseComponentEditor Create(Component AComponent, IDesigner ADesigner) { return (TBaseComponentEditor)DesignIntf.New(InstanceType.GetConstructor(DesignIntf.AnyCtor, null, new[] { typeof(Component), typeof(IDesigner) }, null), AComponent, ADesigner); }
        }
    }

    /// <summary>TBasePropertyEditor: the class that RegisterPropertyEditor registers; the host points it at (instance, property) pairs.</summary>
    public abstract class TBasePropertyEditor
    {
        public TBasePropertyEditor(IDesigner ADesigner, int APropCount) { }
        protected internal abstract void Initialize();
        protected internal abstract void SetPropEntry(int Index, MarshalByRefObject AInstance, PropertyInfo APropInfo);

        /// <summary>TPropertyEditorClass: its Create makes an editor of its class for PropCount instances.</summary>
        public class MetaTBasePropertyEditor : TClass
        {
            public MetaTBasePropertyEditor() { FInstanceTypeHandle = typeof(TBasePropertyEditor).TypeHandle; }
            public MetaTBasePropertyEditor(Type InstanceType) : base(InstanceType) { }
            public static MetaTBasePropertyEditor Instance = new MetaTBasePropertyEditor();
            /// <summary>A class with only a nested editor's constructor (TPropertyEditor Parent) is made over a plain editor of the same instances.</summary>
            public virtual TBasePropertyEditor Create(IDesigner ADesigner, int APropCount)
            {
                var c = InstanceType.GetConstructor(DesignIntf.AnyCtor, null, new[] { typeof(IDesigner), typeof(int) }, null);
                if (c != null) return (TBasePropertyEditor)DesignIntf.New(c, ADesigner, APropCount);
                c = InstanceType.GetConstructor(DesignIntf.AnyCtor, null, new[] { typeof(TPropertyEditor) }, null);
                if (c != null) return (TBasePropertyEditor)DesignIntf.New(c, new TPropertyEditor(ADesigner, APropCount));
                throw new EInvalidOperation(string.Format("{0} has no property editor constructor", InstanceType.Name));
            }
        }
    }
}

namespace Borland.Vcl.Design.Units
{
    /// <summary>The DesignIntf unit: the registration calls the packages make, and the registry the IDE queries.</summary>
    public sealed class DesignIntf
    {
        internal const BindingFlags AnyCtor = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static object New(ConstructorInfo Ctor, params object[] Args)
        {
            if (Ctor == null) throw new EInvalidOperation("The class has no constructor with these parameters");
            try { return Ctor.Invoke(Args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        sealed class TPropertyEditorRec { public Type PropertyType, ComponentClass; public string PropertyName; public TBasePropertyEditor.MetaTBasePropertyEditor EditorClass; }
        static readonly List<(Type ComponentClass, TBaseComponentEditor.MetaTBaseComponentEditor EditorClass)> ComponentEditors = new List<(Type, TBaseComponentEditor.MetaTBaseComponentEditor)>();
        static readonly List<TPropertyEditorRec> PropertyEditors = new List<TPropertyEditorRec>();
        static readonly List<(string Category, Type ComponentClass, Regex[] Filters)> Categories = new List<(string, Type, Regex[])>();
        static readonly List<IDesignNotification> Notifications = new List<IDesignNotification>();

        public static void RegisterComponentEditor(TClass ComponentClass, TBaseComponentEditor.MetaTBaseComponentEditor ComponentEditor)
        {
            lock (ComponentEditors) ComponentEditors.Add((ComponentClass.InstanceType, ComponentEditor));
        }
        /// <summary>An editor for the properties of PropertyType, narrowed to ComponentClass (nil: any) and PropertyName ('': any); a nil editor hides them.</summary>
        public static void RegisterPropertyEditor(Type PropertyType, TClass ComponentClass, string PropertyName, TBasePropertyEditor.MetaTBasePropertyEditor EditorClass)
        {
            lock (PropertyEditors) PropertyEditors.Add(new TPropertyEditorRec { PropertyType = PropertyType, ComponentClass = ComponentClass?.InstanceType, PropertyName = PropertyName ?? string.Empty, EditorClass = EditorClass });
        }
        /// <summary>Puts the properties of ComponentClass named by Filters (names, or patterns with * and ?) in a category of the Object Inspector.</summary>
        public static void RegisterPropertiesInCategory(string Category, TClass ComponentClass, string[] Filters)
        {
            var rx = Filters.Select(f => new Regex("^" + Regex.Escape(f).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase)).ToArray();
            lock (Categories) Categories.Add((Category, ComponentClass.InstanceType, rx));
        }
        public static IDesignerSelections CreateSelectionList() { return new TDesignerSelections(); }
        public static void RegisterDesignNotification(IDesignNotification DesignNotification) { lock (Notifications) if (!Notifications.Contains(DesignNotification)) Notifications.Add(DesignNotification); }
        public static void UnregisterDesignNotification(IDesignNotification DesignNotification) { lock (Notifications) Notifications.Remove(DesignNotification); }
        /// <summary>Tells each registered design notification (the open design windows).</summary>
        public static void Notify(Action<IDesignNotification> Tell) { IDesignNotification[] all; lock (Notifications) all = Notifications.ToArray(); foreach (var n in all) Tell(n); }

        /// <summary>The component editor class registered for the class or its nearest ancestor (the latest registration first), else nil.</summary>
        public static TBaseComponentEditor.MetaTBaseComponentEditor GetComponentEditorClass(Type ComponentType)
        {
            lock (ComponentEditors)
                for (var t = ComponentType; t != null; t = t.BaseType)
                    for (int i = ComponentEditors.Count - 1; i >= 0; i--) if (ComponentEditors[i].ComponentClass == t) return ComponentEditors[i].EditorClass;
            return null;
        }

        /// <summary>
        /// Delphi's GetEditorClass: of the registrations that fit the property (its type or an ancestor class, the object's class
        /// or an ancestor, its name or any), the most specific; else the standard editor of the property's type. Nil: hidden.
        /// </summary>
        public static TBasePropertyEditor.MetaTBasePropertyEditor GetEditorClass(PropertyInfo PropInfo, object Obj)
        {
            var pt = PropInfo.PropertyType;
            bool Fits(Type T) { return T == pt || !T.IsValueType && T != typeof(string) && T != typeof(object) && T.IsAssignableFrom(pt); }
            TPropertyEditorRec c = null;
            lock (PropertyEditors)
                for (int i = PropertyEditors.Count - 1; i >= 0; i--)
                {
                    var p = PropertyEditors[i];
                    if (!Fits(p.PropertyType) || p.ComponentClass != null && !p.ComponentClass.IsInstanceOfType(Obj) || p.PropertyName.Length > 0 && !string.Equals(p.PropertyName, PropInfo.Name, StringComparison.OrdinalIgnoreCase)) continue;
                    if (c == null || c.ComponentClass == null && p.ComponentClass != null || c.PropertyName.Length == 0 && p.PropertyName.Length > 0
                        || c.PropertyType != pt && (p.PropertyType == pt || p.PropertyType != c.PropertyType && c.PropertyType.IsAssignableFrom(p.PropertyType))
                        || p.ComponentClass != null && c.ComponentClass != null && p.ComponentClass != c.ComponentClass && c.ComponentClass.IsAssignableFrom(p.ComponentClass)) c = p;
                }
            if (c != null) return c.EditorClass;
            // Delphi falls back to TEnumProperty for enums and Boolean, and to TFloatProperty,
            // TCharProperty, TClassProperty and TMethodProperty; here those go to TOrdinalProperty
            // or the base TPropertyEditor.
            Type e = pt == typeof(string) ? typeof(TStringProperty)
                : pt.IsPrimitive && pt != typeof(bool) && pt != typeof(char) && pt != typeof(float) && pt != typeof(double) ? typeof(TIntegerProperty)
                : pt.IsEnum || pt == typeof(bool) ? typeof(TOrdinalProperty)
                : typeof(Component).IsAssignableFrom(pt) ? typeof(TComponentProperty)
                : typeof(TCollection).IsAssignableFrom(pt) ? typeof(TCollectionProperty) : typeof(TPropertyEditor);
            return new TBasePropertyEditor.MetaTBasePropertyEditor(e);
        }

        /// <summary>The categories that the property of the class (or a descendant) was registered in.</summary>
        public static string[] GetPropertyCategories(Type ComponentType, string PropertyName)
        {
            lock (Categories) return Categories.Where(c => c.ComponentClass.IsAssignableFrom(ComponentType) && c.Filters.Any(f => f.IsMatch(PropertyName))).Select(c => c.Category).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }
        public static bool IsPropertyInCategory(string Category, Type ComponentType, string PropertyName) { return GetPropertyCategories(ComponentType, PropertyName).Contains(Category, StringComparer.OrdinalIgnoreCase); }
    }
}
