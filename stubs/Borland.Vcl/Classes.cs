// Stand-in for VCL.NET's Classes unit: TPersistent, the component model over System.ComponentModel.Component, TCollection, TList, TStrings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    public delegate void TNotifyEvent(object Sender);
    public delegate void TGetChildProc(Component Child);
    public delegate void TGetStrProc(string S);

    public enum TOperation { opInsert, opRemove }

    [Flags]
    public enum TComponentState : ushort
    {
        csLoading = 1, csReading = 2, csWriting = 4, csDestroying = 8, csDesigning = 16, csAncestor = 32,
        csUpdating = 64, csFixups = 128, csFreeNotification = 256, csInline = 512, csDesignInstance = 1024
    }

    [Flags]
    public enum TComponentStyle : byte { csInheritable = 1, csCheckPropAvail = 2, csSubComponent = 4, csTransient = 8 }

    [AttributeUsage(AttributeTargets.All)] public sealed class TComponentNameAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class VariantAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class IInterfaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HWNDAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HINSTAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class TImeNameAttribute : Attribute { }

    /// <summary>TPersistent: what an object that takes part in Assign and streaming implements.</summary>
    public interface TPersistent
    {
        void AssignTo(MarshalByRefObject Dest);
        void DefineProperties(TFiler Filer);
        MarshalByRefObject GetOwner();
    }

    /// <summary>The designer's notification interface that GetRootDesigner returns.</summary>
    public interface IDesignerNotify
    {
        void Modified();
        void Notification(MarshalByRefObject AnObject, TOperation Operation);
    }

    /// <summary>The component virtuals that TComponentHelper calls on a component.</summary>
    public interface INameable
    {
        void SetName(string NewName);
        void GetChildren(TGetChildProc Proc, Component Root);
        Component GetChildOwner();
        Component GetChildParent();
        void Loaded();
        void Notification(Component AComponent, TOperation Operation);
        void PaletteCreated();
        void ReadState(TReader Reader);
        void SetChildOrder(Component Child, int Order);
        void Updating();
        void Updated();
        void ValidateRename(Component AComponent, string CurName, string NewName);
        void ValidateContainer(Component AComponent);
        void ValidateInsert(Component AComponent);
        void WriteState(TWriter Writer);
    }

    public class EConvertError : Exception { public EConvertError(string Msg) : base(Msg) { } }
    public class EComponentError : Exception { public EComponentError(string Msg) : base(Msg) { } }
    public class EListError : Exception { public EListError(string Msg) : base(Msg) { } }
    public class EStringListError : Exception { public EStringListError(string Msg) : base(Msg) { } }
    public class EFilerError : Exception { public EFilerError(string Msg) : base(Msg) { } }
    public class EReadError : EFilerError { public EReadError(string Msg) : base(Msg) { } }
    public class EInvalidOperation : Exception { public EInvalidOperation(string Msg) : base(Msg) { } }

    /// <summary>The TPersistent class helper: the inherited behaviour for objects that implement TPersistent.</summary>
    public static class TPersistentHelper
    {
        public static void Create(object Self) { }
        public static void Assign(object Self, MarshalByRefObject Source)
        {
            if (Source is TPersistent p) { p.AssignTo(Self as MarshalByRefObject); return; }
            AssignError(Self, Source);
        }
        public static void AssignTo(object Self, MarshalByRefObject Dest) { AssignError(Dest, Self); }
        static void AssignError(object Dest, object Source)
        {
            string src = Source == null ? "nil" : Source.GetType().Name;
            throw new EConvertError(string.Format("Cannot assign a {0} to a {1}", src, Dest?.GetType().Name ?? "nil"));
        }
        public static void DefineProperties(object Self, TFiler Filer) { }
        public static MarshalByRefObject GetOwner(object Self) { return null; }
        public static string GetNamePath(object Self)
        {
            string result = Self.GetType().Name;
            var owner = (Self as TPersistent)?.GetOwner();
            if (owner != null)
            {
                string s = owner is Component c ? TComponentHelper.GetNamePath(c) : GetNamePath(owner);
                if (!string.IsNullOrEmpty(s)) result = s + "." + result;
            }
            return result;
        }
        public static IDesignerNotify GetRootDesigner(object Self)
        {
            var owner = (Self as TPersistent)?.GetOwner();
            if (owner is Component c) return TComponentHelper.GetRootDesigner(c);
            return owner == null ? null : GetRootDesigner(owner);
        }
    }

    public class TComponentSite : ISite
    {
        public Component Owner;
        public TComponentSite(Component Owner) { this.Owner = Owner; }
        public IComponent Component => Owner;
        public IContainer Container => null;
        public bool DesignMode => (TComponentHelper.get_ComponentState(Owner) & TComponentState.csDesigning) != 0;
        public string Name { get => TComponentHelper.GetName(Owner); set => TComponentHelper.SetName(Owner, value); }
        public object GetService(Type serviceType) { return null; }
    }

    public class TComponentEnumerator
    {
        readonly Component FComponent; int FIndex = -1;
        public TComponentEnumerator(Component AComponent) { FComponent = AComponent; }
        public Component Current => TComponentHelper.get_Components(FComponent, FIndex);
        public bool MoveNext() { return ++FIndex < TComponentHelper.get_ComponentCount(FComponent); }
    }

    /// <summary>
    /// The TComponent class helper. A component is any System.ComponentModel.Component; its Delphi state (name, owner,
    /// owned components, state flags, tag, free notifications) lives in a side table here. The virtuals go through
    /// INameable where the component implements it.
    /// </summary>
    public static class TComponentHelper
    {
        internal sealed class Data
        {
            public string Name = string.Empty;
            public object Tag;
            public Component Owner;
            public List<Component> Components;
            public TComponentState State;
            public TComponentStyle Style = TComponentStyle.csInheritable;
            public List<Component> FreeNotifies;
            public IDesignerNotify Designer;
            public bool Destroyed;
        }
        static readonly ConditionalWeakTable<Component, Data> Table = new ConditionalWeakTable<Component, Data>();
        internal static Data D(Component C) { return Table.GetValue(C, _ => new Data()); }

        public static void Create(Component Self, Component AOwner)
        {
            var d = D(Self);
            d.Style = TComponentStyle.csInheritable;
            if (AOwner != null) InsertComponent(AOwner, Self);
        }

        public static string GetName(Component Self) { return D(Self).Name; }
        public static string get_Name(Component Self) { return D(Self).Name; }
        public static void SetName(Component Self, string NewName)
        {
            var d = D(Self);
            if (d.Name == NewName) return;
            if (!string.IsNullOrEmpty(NewName) && !IsValidIdent(NewName))
                throw new EComponentError(string.Format("''{0}'' is not a valid component name", NewName));
            if (d.Owner != null) Nameable(d.Owner, n => n.ValidateRename(Self, d.Name, NewName), () => ValidateRename(d.Owner, Self, d.Name, NewName));
            else ValidateRename(Self, null, d.Name, NewName);
            ChangeName(Self, NewName);
        }
        static bool IsValidIdent(string S)
        {
            if (!(char.IsLetter(S[0]) || S[0] == '_')) return false;
            foreach (var c in S) if (!(char.IsLetterOrDigit(c) || c == '_')) return false;
            return true;
        }
        public static void ChangeName(Component Self, string NewName) { D(Self).Name = NewName ?? string.Empty; }
        public static void ChangeComponentName(Component Instance, string NewName) { ChangeName(Instance, NewName); }
        /// <summary>The name is streamed as the component's name, not as a property.</summary>
        public static bool stored_Name(Component Self) { return false; }
        public static object GetTag(Component Self) { return D(Self).Tag ?? 0; }
        public static void SetTag(Component Self, object Value) { D(Self).Tag = Value; }
        public static Component GetOwner(Component Self) { return D(Self).Owner; }
        public static Component get_Owner(Component Self) { return D(Self).Owner; }
        public static TComponentState get_ComponentState(Component Self) { return Self == null ? 0 : D(Self).State; }
        public static TComponentStyle get_ComponentStyle(Component Self) { return D(Self).Style; }
        public static int get_ComponentCount(Component Self) { return D(Self).Components?.Count ?? 0; }
        public static Component get_Components(Component Self, int Index) { return D(Self).Components[Index]; }
        public static int get_ComponentIndex(Component Self)
        {
            var o = D(Self).Owner;
            return o == null ? -1 : D(o).Components.IndexOf(Self);
        }
        public static TComponentSite GetSiteObject(Component Self) { return Self.Site as TComponentSite; }
        public static void HandleDisposed(Component Self, object Sender, EventArgs Args) { }

        internal static void Include(Component Self, TComponentState S) { D(Self).State |= S; }
        internal static void Exclude(Component Self, TComponentState S) { D(Self).State &= ~S; }
        public static void SetDesigning(Component Self, bool Value, bool SetChildren = true)
        {
            if (Value) Include(Self, TComponentState.csDesigning); else Exclude(Self, TComponentState.csDesigning);
            if (SetChildren) for (int i = 0; i < get_ComponentCount(Self); i++) SetDesigning(get_Components(Self, i), Value, true);
        }
        public static void SetAncestor(Component Self, bool Value)
        {
            if (Value) Include(Self, TComponentState.csAncestor); else Exclude(Self, TComponentState.csAncestor);
            for (int i = 0; i < get_ComponentCount(Self); i++) SetAncestor(get_Components(Self, i), Value);
        }
        public static void SetInline(Component Self, bool Value) { if (Value) Include(Self, TComponentState.csInline); else Exclude(Self, TComponentState.csInline); }
        public static void SetDesignInstance(Component Self, bool Value) { if (Value) Include(Self, TComponentState.csDesignInstance); else Exclude(Self, TComponentState.csDesignInstance); }
        public static void SetSubComponent(Component Self, bool IsSubComponent)
        {
            if (IsSubComponent) D(Self).Style |= TComponentStyle.csSubComponent; else D(Self).Style &= ~TComponentStyle.csSubComponent;
        }
        /// <summary>The designer of the root component (a form in design state), set by the IDE's stand-in.</summary>
        public static void SetDesigner(Component Root, IDesignerNotify Designer) { D(Root).Designer = Designer; }
        public static IDesignerNotify GetRootDesigner(Component Self)
        {
            for (var c = Self; c != null; c = D(c).Owner) if (D(c).Designer != null) return D(c).Designer;
            return null;
        }

        static void Nameable(Component C, Action<INameable> Virtual, Action Default)
        {
            if (C is INameable n) Virtual(n); else Default?.Invoke();
        }

        public static void InsertComponent(Component Self, Component AComponent)
        {
            Nameable(AComponent, n => n.ValidateContainer(Self), null);
            Nameable(Self, n => n.ValidateRename(AComponent, null, GetName(AComponent)), () => ValidateRename(Self, AComponent, null, GetName(AComponent)));
            var d = D(Self);
            if (d.Components == null) d.Components = new List<Component>();
            d.Components.Add(AComponent);
            D(AComponent).Owner = Self;
            if ((d.State & TComponentState.csDesigning) != 0) SetDesigning(AComponent, true);
            Notification(Self, AComponent, TOperation.opInsert);
        }
        public static void RemoveComponent(Component Self, Component AComponent)
        {
            Notification(Self, AComponent, TOperation.opRemove);
            var d = D(Self);
            d.Components?.Remove(AComponent);
            D(AComponent).Owner = null;
        }
        public static void ValidateRename(Component Self, Component AComponent, string CurName, string NewName)
        {
            if (AComponent != null && !string.IsNullOrEmpty(NewName) && !string.Equals(CurName, NewName, StringComparison.OrdinalIgnoreCase))
            {
                var other = FindComponent(Self, NewName);
                if (other != null && other != AComponent)
                    throw new EComponentError(string.Format("A component named {0} already exists", NewName));
            }
        }
        public static void ValidateContainer(Component Self, Component AComponent) { }
        public static void ValidateInsert(Component Self, Component AComponent) { }
        public static Component FindComponent(Component Self, string AName)
        {
            if (string.IsNullOrEmpty(AName)) return null;
            var list = D(Self).Components;
            if (list != null) foreach (var c in list) if (string.Equals(GetName(c), AName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        /// <summary>The inherited Notification: drops a removed component from the free notifications and passes the news to the owned components.</summary>
        public static void Notification(Component Self, Component AComponent, TOperation Operation)
        {
            var d = D(Self);
            if (Operation == TOperation.opRemove && AComponent != null) d.FreeNotifies?.Remove(AComponent);
            if (d.Components != null)
                foreach (var c in d.Components.ToArray()) if (c is INameable n) n.Notification(AComponent, Operation);
        }
        public static void FreeNotification(Component Self, Component AComponent)
        {
            if (AComponent == null) return;
            var d = D(Self); var a = D(AComponent);
            if (d.FreeNotifies == null) d.FreeNotifies = new List<Component>();
            if (!d.FreeNotifies.Contains(AComponent)) d.FreeNotifies.Add(AComponent);
            if (a.FreeNotifies == null) a.FreeNotifies = new List<Component>();
            if (!a.FreeNotifies.Contains(Self)) a.FreeNotifies.Add(Self);
            a.State |= TComponentState.csFreeNotification;
        }
        public static void RemoveFreeNotification(Component Self, Component AComponent)
        {
            D(Self).FreeNotifies?.Remove(AComponent);
            if (AComponent != null) D(AComponent).FreeNotifies?.Remove(Self);
        }

        /// <summary>What TComponent.Destroy does: tells the free notification list and the owner, frees the owned components.</summary>
        public static void Destroying(Component Self) { Include(Self, TComponentState.csDestroying); for (int i = 0; i < get_ComponentCount(Self); i++) Destroying(get_Components(Self, i)); }
        public static void Destroy(Component Self)
        {
            var d = D(Self);
            if (d.Destroyed) return;
            d.Destroyed = true;
            Destroying(Self);
            if (d.FreeNotifies != null)
                foreach (var c in d.FreeNotifies.ToArray())
                {
                    D(c).FreeNotifies?.Remove(Self);
                    if (c is INameable n) n.Notification(Self, TOperation.opRemove);
                }
            d.FreeNotifies = null;
            DestroyComponents(Self);
            if (d.Owner != null) RemoveComponent(d.Owner, Self);
        }
        public static void DestroyComponents(Component Self)
        {
            var d = D(Self);
            while (d.Components != null && d.Components.Count > 0)
            {
                var c = d.Components[d.Components.Count - 1];
                RemoveComponent(Self, c);
                c.Dispose();
            }
        }

        public static void Loaded(Component Self) { Exclude(Self, TComponentState.csLoading); }
        public static void PaletteCreated(Component Self) { }
        public static void ReadState(Component Self, TReader Reader) { Reader.ReadData(Self); }
        public static void WriteState(Component Self, TWriter Writer) { Writer.WriteData(Self); }
        public static void Updating(Component Self) { Include(Self, TComponentState.csUpdating); }
        public static void Updated(Component Self) { Exclude(Self, TComponentState.csUpdating); }
        public static void SetChildOrder(Component Self, Component Child, int Order) { }
        public static void GetChildren(Component Self, TGetChildProc Proc, Component Root) { }
        public static Component GetChildOwner(Component Self) { return null; }
        public static Component GetChildParent(Component Self) { return null; }
        public static void DefineProperties(Component Self, TFiler Filer) { }
        public static Component GetParentComponent(Component Self) { return null; }
        public static bool HasParent(Component Self) { return false; }
        public static void SetParentComponent(Component Self, Component Value) { }
        public static void SetComponentParent(Component Instance, Component Parent) { }
        public static string GetNamePath(Component Self) { return GetName(Self); }
        /// <summary>
        /// When the action handles the target, this returns whatever ExecuteTarget returns, and
        /// TBasicAction.ExecuteTarget here always gives false. In Delphi, ExecuteTarget is a
        /// procedure, so ExecuteAction returns true whenever HandlesTarget does. UpdateAction on
        /// the next line differs from Delphi in the same way through UpdateTarget.
        /// </summary>
        public static bool ExecuteAction(Component Self, TBasicAction Action) { return Action.HandlesTarget(Self) && Action.ExecuteTarget(Self); }
        public static bool UpdateAction(Component Self, TBasicAction Action) { return Action.HandlesTarget(Self) && Action.UpdateTarget(Self); }
        public static TComponentEnumerator GetEnumerator(Component Self) { return new TComponentEnumerator(Self); }
        public static bool IsImplementorOf(Component Self, object I) { return I != null && ReferenceEquals(I, Self); }
        public static bool ReferenceInterface(Component Self, object I, TOperation Operation)
        {
            if (I is Component c) { if (Operation == TOperation.opInsert) FreeNotification(c, Self); else RemoveFreeNotification(c, Self); return true; }
            return false;
        }
        public static void UpdateRegistry(object Self, bool Register, string ClassID, string ProgID) { }
    }

    /// <summary>TComponent for the stand-in's own classes: the helper's behaviour as virtual methods.</summary>
    public class TComponent : Component, INameable, TPersistent
    {
        public TComponent(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public TComponent() : this(null) { }
        public string Name { get { return TComponentHelper.GetName(this); } set { SetName(value); } }
        public object Tag { get { return TComponentHelper.GetTag(this); } set { TComponentHelper.SetTag(this, value); } }
        public bool stored_Name() { return false; }
        public bool stored_Tag() { return !Equals(Tag, 0); }
        public Component Owner => TComponentHelper.GetOwner(this);
        public TComponentState ComponentState => TComponentHelper.get_ComponentState(this);
        public int ComponentCount => TComponentHelper.get_ComponentCount(this);
        public Component get_Components(int Index) { return TComponentHelper.get_Components(this, Index); }
        public int ComponentIndex => TComponentHelper.get_ComponentIndex(this);

        protected internal virtual void SetName(string NewName) { TComponentHelper.SetName(this, NewName); }
        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }
        protected internal virtual Component GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
        protected internal virtual Component GetChildParent() { return TComponentHelper.GetChildParent(this); }
        protected internal virtual void Loaded() { TComponentHelper.Loaded(this); }
        protected internal virtual void Notification(Component AComponent, TOperation Operation) { TComponentHelper.Notification(this, AComponent, Operation); }
        protected internal virtual void PaletteCreated() { }
        protected internal virtual void ReadState(TReader Reader) { TComponentHelper.ReadState(this, Reader); }
        protected internal virtual void SetChildOrder(Component Child, int Order) { }
        protected internal virtual void Updating() { TComponentHelper.Updating(this); }
        protected internal virtual void Updated() { TComponentHelper.Updated(this); }
        protected internal virtual void ValidateRename(Component AComponent, string CurName, string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }
        protected internal virtual void ValidateContainer(Component AComponent) { }
        protected internal virtual void ValidateInsert(Component AComponent) { }
        protected internal virtual void WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }
        protected internal virtual void DefineProperties(TFiler Filer) { }
        protected internal virtual void AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
        protected internal virtual MarshalByRefObject GetOwner() { return Owner; }
        public virtual void Assign(MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }
        public virtual string GetNamePath() { return Name; }
        public virtual Component GetParentComponent() { return null; }
        public virtual bool HasParent() { return false; }
        public virtual void SetParentComponent(Component Value) { }
        public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this, Action); }
        public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }
        public Component FindComponent(string AName) { return TComponentHelper.FindComponent(this, AName); }
        public void FreeNotification(Component AComponent) { TComponentHelper.FreeNotification(this, AComponent); }
        public void RemoveFreeNotification(Component AComponent) { TComponentHelper.RemoveFreeNotification(this, AComponent); }
        public void InsertComponent(Component AComponent) { TComponentHelper.InsertComponent(this, AComponent); }
        public void RemoveComponent(Component AComponent) { TComponentHelper.RemoveComponent(this, AComponent); }
        public void SetSubComponent(bool IsSubComponent) { TComponentHelper.SetSubComponent(this, IsSubComponent); }
        public virtual IDesignerNotify GetRootDesigner() { return TComponentHelper.GetRootDesigner(this); }

        /// <summary>The destructor: Free and Dispose come here once.</summary>
        public virtual void Destroy() { TComponentHelper.Destroy(this); }
        bool FDestroyCalled;
        protected override void Dispose(bool disposing)
        {
            if (disposing && !FDestroyCalled) { FDestroyCalled = true; Destroy(); }
            base.Dispose(disposing);
        }

        void INameable.SetName(string NewName) { SetName(NewName); }
        void INameable.GetChildren(TGetChildProc Proc, Component Root) { GetChildren(Proc, Root); }
        Component INameable.GetChildOwner() { return GetChildOwner(); }
        Component INameable.GetChildParent() { return GetChildParent(); }
        void INameable.Loaded() { Loaded(); }
        void INameable.Notification(Component AComponent, TOperation Operation) { Notification(AComponent, Operation); }
        void INameable.PaletteCreated() { PaletteCreated(); }
        void INameable.ReadState(TReader Reader) { ReadState(Reader); }
        void INameable.SetChildOrder(Component Child, int Order) { SetChildOrder(Child, Order); }
        void INameable.Updating() { Updating(); }
        void INameable.Updated() { Updated(); }
        void INameable.ValidateRename(Component AComponent, string CurName, string NewName) { ValidateRename(AComponent, CurName, NewName); }
        void INameable.ValidateContainer(Component AComponent) { ValidateContainer(AComponent); }
        void INameable.ValidateInsert(Component AComponent) { ValidateInsert(AComponent); }
        void INameable.WriteState(TWriter Writer) { WriteState(Writer); }
        void TPersistent.AssignTo(MarshalByRefObject Dest) { AssignTo(Dest); }
        void TPersistent.DefineProperties(TFiler Filer) { DefineProperties(Filer); }
        MarshalByRefObject TPersistent.GetOwner() { return GetOwner(); }
    }

    /// <summary>A plain persistent object of the stand-in (TFont, TStrings, TCollection, ... derive from it).</summary>
    public class TPersistentObject : MarshalByRefObject, TPersistent, IDisposable
    {
        protected internal virtual void AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
        protected internal virtual void DefineProperties(TFiler Filer) { }
        protected virtual MarshalByRefObject GetOwner() { return null; }
        public virtual void Assign(MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }
        public virtual string GetNamePath() { return TPersistentHelper.GetNamePath(this); }
        public virtual void Destroy() { }
        bool FDestroyed;
        public void Dispose() { if (!FDestroyed) { FDestroyed = true; Destroy(); } }
        void TPersistent.AssignTo(MarshalByRefObject Dest) { AssignTo(Dest); }
        void TPersistent.DefineProperties(TFiler Filer) { DefineProperties(Filer); }
        MarshalByRefObject TPersistent.GetOwner() { return GetOwner(); }
    }

    /// <summary>Free as Delphi has it: on any object, nil included.</summary>
    public static class TObjectExtensions
    {
        public static void Free(this object Self) { if (Self != null) TObjectHelper.Free(Self); }
    }

    /// <summary>TBasicAction: an action that a component can execute or update.</summary>
    public class TBasicAction : TComponent
    {
        public TBasicAction(Component AOwner) : base(AOwner) { }
        public event TNotifyEvent OnExecute { add { FOnExecute += value; } remove { FOnExecute -= value; } }
        public event TNotifyEvent OnUpdate { add { FOnUpdate += value; } remove { FOnUpdate -= value; } }
        internal TNotifyEvent FOnExecute, FOnUpdate;
        public virtual bool HandlesTarget(object Target) { return false; }
        public virtual bool ExecuteTarget(object Target) { return false; }
        public virtual bool UpdateTarget(object Target) { return false; }
        public virtual bool Execute() { if (FOnExecute == null) return false; FOnExecute(this); return true; }
        public virtual bool Update() { if (FOnUpdate == null) return false; FOnUpdate(this); return true; }
    }

    /// <summary>TList: a list of object references.</summary>
    public class TList : IEnumerable
    {
        protected internal readonly List<object> FList = new List<object>();
        public int Count { get { return FList.Count; } set { while (FList.Count < value) FList.Add(null); if (value < FList.Count) FList.RemoveRange(value, FList.Count - value); } }
        /// <summary>
        /// Setting Capacity does nothing in this stub, and the getter reports the capacity of the
        /// backing List. Delphi's TList resizes its storage instead, and it raises EListError for a
        /// capacity below Count.
        /// </summary>
        public int Capacity { get { return FList.Capacity; } set { } }
        public object this[int Index] { get { return get_Items(Index); } set { set_Items(Index, value); } }
        public object get_Items(int Index) { Check(Index); return FList[Index]; }
        public void set_Items(int Index, object Value) { Check(Index); FList[Index] = Value; }
        void Check(int Index) { if (Index < 0 || Index >= FList.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index)); }
        public int Add(object Item) { FList.Add(Item); return FList.Count - 1; }
        /// <summary>
        /// Insert has no bounds check here. An index below 0 or above Count throws the .NET
        /// ArgumentOutOfRangeException from List.Insert. Delphi's TList.Insert raises EListError
        /// with "List index out of bounds".
        /// </summary>
        public void Insert(int Index, object Item) { FList.Insert(Index, Item); }
        public void Delete(int Index) { Check(Index); FList.RemoveAt(Index); }
        public int Remove(object Item) { int i = IndexOf(Item); if (i >= 0) FList.RemoveAt(i); return i; }
        public object Extract(object Item) { return Remove(Item) >= 0 ? Item : null; }
        /// <summary>
        /// Here an entry also matches when its Equals accepts Item, not only when it is the same
        /// reference. So two distinct but equal objects, such as boxed numbers or strings, are
        /// found, while Delphi's TList compares pointers only.
        /// </summary>
        public int IndexOf(object Item) { for (int i = 0; i < FList.Count; i++) if (ReferenceEquals(FList[i], Item) || (FList[i] != null && FList[i].Equals(Item))) return i; return -1; }
        public void Clear() { FList.Clear(); }
        public void Exchange(int Index1, int Index2) { Check(Index1); Check(Index2); var t = FList[Index1]; FList[Index1] = FList[Index2]; FList[Index2] = t; }
        /// <summary>
        /// Only CurIndex is checked in this stub. With three items, Move(0, 3) throws
        /// ArgumentOutOfRangeException from List.Insert, because the list holds two entries once
        /// the item is removed. Delphi checks that NewIndex is below Count first and raises
        /// EListError.
        /// </summary>
        public void Move(int CurIndex, int NewIndex) { if (CurIndex == NewIndex) return; Check(CurIndex); var t = FList[CurIndex]; FList.RemoveAt(CurIndex); FList.Insert(NewIndex, t); }
        public object First() { return get_Items(0); }
        public object Last() { return get_Items(FList.Count - 1); }
        public void Pack() { FList.RemoveAll(x => x == null); }
        public TList Expand() { return this; }
        public void Sort(Comparison<object> Compare) { FList.Sort(Compare); }
        public IEnumerator GetEnumerator() { return FList.GetEnumerator(); }
    }

    public enum TDuplicates { dupIgnore, dupAccept, dupError }

    /// <summary>TStrings: a list of strings with associated objects, names and values.</summary>
    public abstract class TStrings : TPersistentObject, IEnumerable
    {
        int FUpdateCount;
        public abstract int Count { get; }
        public abstract string get_Strings(int Index);
        public abstract void set_Strings(int Index, string Value);
        public abstract object get_Objects(int Index);
        public abstract void set_Objects(int Index, object Value);
        public abstract void Insert(int Index, string S);
        public abstract void Delete(int Index);
        public abstract void Clear();
        protected internal virtual void SetUpdateState(bool Updating) { }
        public string this[int Index] { get { return get_Strings(Index); } set { set_Strings(Index, value); } }
        public int UpdateCount => FUpdateCount;
        public char NameValueSeparator = '=';
        public virtual int Add(string S) { int i = Count; Insert(i, S); return i; }
        public virtual int AddObject(string S, object AObject) { int i = Add(S); set_Objects(i, AObject); return i; }
        public void InsertObject(int Index, string S, object AObject) { Insert(Index, S); set_Objects(Index, AObject); }
        public virtual void AddStrings(TStrings Strings) { BeginUpdate(); try { for (int i = 0; i < Strings.Count; i++) AddObject(Strings.get_Strings(i), Strings.get_Objects(i)); } finally { EndUpdate(); } }
        public virtual int IndexOf(string S) { for (int i = 0; i < Count; i++) if (string.Equals(get_Strings(i), S, StringComparison.OrdinalIgnoreCase)) return i; return -1; }
        public int IndexOfObject(object AObject) { for (int i = 0; i < Count; i++) if (ReferenceEquals(get_Objects(i), AObject)) return i; return -1; }
        public virtual int IndexOfName(string Name)
        {
            for (int i = 0; i < Count; i++) { var s = get_Strings(i); int p = s.IndexOf(NameValueSeparator); if (p >= 0 && string.Equals(s.Substring(0, p), Name, StringComparison.OrdinalIgnoreCase)) return i; }
            return -1;
        }
        public string get_Names(int Index) { var s = get_Strings(Index); int p = s.IndexOf(NameValueSeparator); return p >= 0 ? s.Substring(0, p) : string.Empty; }
        public string get_ValueFromIndex(int Index) { var s = get_Strings(Index); int p = s.IndexOf(NameValueSeparator); return p >= 0 ? s.Substring(p + 1) : string.Empty; }
        public string get_Values(string Name) { int i = IndexOfName(Name); return i >= 0 ? get_ValueFromIndex(i) : string.Empty; }
        public void set_Values(string Name, string Value)
        {
            int i = IndexOfName(Name);
            if (string.IsNullOrEmpty(Value)) { if (i >= 0) Delete(i); }
            else if (i < 0) Add(Name + NameValueSeparator + Value); else set_Strings(i, Name + NameValueSeparator + Value);
        }
        public virtual void Move(int CurIndex, int NewIndex)
        {
            if (CurIndex == NewIndex) return;
            BeginUpdate();
            try { var s = get_Strings(CurIndex); var o = get_Objects(CurIndex); Delete(CurIndex); InsertObject(NewIndex, s, o); }
            finally { EndUpdate(); }
        }
        public virtual void Exchange(int Index1, int Index2)
        {
            BeginUpdate();
            try { var s = get_Strings(Index1); var o = get_Objects(Index1); set_Strings(Index1, get_Strings(Index2)); set_Objects(Index1, get_Objects(Index2)); set_Strings(Index2, s); set_Objects(Index2, o); }
            finally { EndUpdate(); }
        }
        public void BeginUpdate() { if (FUpdateCount++ == 0) SetUpdateState(true); }
        public void EndUpdate() { if (--FUpdateCount == 0) SetUpdateState(false); }
        public virtual string Text
        {
            get { var sb = new System.Text.StringBuilder(); for (int i = 0; i < Count; i++) sb.Append(get_Strings(i)).Append("\r\n"); return sb.ToString(); }
            // All trailing line breaks are trimmed before the split. So "a" followed by two CR LF
            // pairs gives the single line "a" here. Delphi's TStrings keeps an empty second line
            // and drops only the break after the last line.
            set { BeginUpdate(); try { Clear(); if (!string.IsNullOrEmpty(value)) foreach (var l in value.Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n').Split('\n')) Add(l); } finally { EndUpdate(); } }
        }
        public string CommaText
        {
            // Only a space, comma or double quote makes a string quoted here. Delphi also quotes a
            // string that holds a tab or another control character. For a list whose only string
            // is empty, Delphi gives two quote characters, but this stub gives an empty CommaText,
            // which reads back as no lines at all.
            get { var parts = new List<string>(); for (int i = 0; i < Count; i++) { var s = get_Strings(i); parts.Add(s.IndexOfAny(new[] { ' ', ',', '"' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s); } return string.Join(",", parts); }
            set { BeginUpdate(); try { Clear(); foreach (var s in SplitQuoted(value ?? string.Empty, ',')) Add(s); } finally { EndUpdate(); } }
        }
        /// <summary>
        /// Only the space character separates unquoted values and is skipped around them here.
        /// Delphi's delimited-text parser also breaks at, and skips, tabs and other characters
        /// below the space.
        /// </summary>
        internal static List<string> SplitQuoted(string S, char Delimiter)
        {
            var r = new List<string>(); int i = 0;
            while (i < S.Length)
            {
                while (i < S.Length && S[i] == ' ') i++;
                if (i >= S.Length) break;
                var sb = new System.Text.StringBuilder();
                if (S[i] == '"') { i++; while (i < S.Length) { if (S[i] == '"') { if (i + 1 < S.Length && S[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; } sb.Append(S[i++]); } }
                else while (i < S.Length && S[i] != Delimiter && S[i] != ' ') sb.Append(S[i++]);
                r.Add(sb.ToString());
                while (i < S.Length && S[i] == ' ') i++;
                if (i < S.Length && S[i] == Delimiter) i++;
            }
            return r;
        }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TStrings s) { BeginUpdate(); try { Clear(); AddStrings(s); } finally { EndUpdate(); } return; }
            base.Assign(Source);
        }
        public virtual void LoadFromFile(string FileName) { Text = System.IO.File.ReadAllText(FileName); }
        public virtual void SaveToFile(string FileName) { System.IO.File.WriteAllText(FileName, Text); }
        public IEnumerator GetEnumerator() { for (int i = 0; i < Count; i++) yield return get_Strings(i); }
    }

    /// <summary>TStringList: TStrings kept in memory, optionally sorted, with OnChange.</summary>
    public class TStringList : TStrings
    {
        protected internal readonly List<string> FStrings = new List<string>();
        protected internal readonly List<object> FObjects = new List<object>();
        bool FSorted;
        public TDuplicates Duplicates;
        public bool CaseSensitive;
        public TNotifyEvent OnChange, OnChanging;
        public override int Count => FStrings.Count;
        public override string get_Strings(int Index) { Check(Index); return FStrings[Index]; }
        /// <summary>
        /// A sorted list accepts assignment here, so the strings can fall out of the order that
        /// Find and Add rely on. Delphi's TStringList raises EStringListError with "Operation not
        /// allowed on sorted list" when a string is assigned in a sorted list.
        /// </summary>
        public override void set_Strings(int Index, string Value) { Check(Index); Changing(); FStrings[Index] = Value ?? string.Empty; Changed(); }
        public override object get_Objects(int Index) { Check(Index); return FObjects[Index]; }
        public override void set_Objects(int Index, object Value) { Check(Index); Changing(); FObjects[Index] = Value; Changed(); }
        void Check(int Index) { if (Index < 0 || Index >= FStrings.Count) throw new EStringListError(string.Format("List index out of bounds ({0})", Index)); }
        public override int Add(string S)
        {
            if (!FSorted) return base.Add(S);
            int i;
            i = 0;
            if (Find(S, ref i)) { if (Duplicates == TDuplicates.dupIgnore) return i; if (Duplicates == TDuplicates.dupError) throw new EStringListError("String list does not allow duplicates"); }
            InsertItem(i, S);
            return i;
        }
        public override void Insert(int Index, string S)
        {
            if (FSorted) throw new EStringListError("Operation not allowed on sorted list");
            if (Index < 0 || Index > FStrings.Count) throw new EStringListError(string.Format("List index out of bounds ({0})", Index));
            InsertItem(Index, S);
        }
        void InsertItem(int Index, string S) { Changing(); FStrings.Insert(Index, S ?? string.Empty); FObjects.Insert(Index, null); Changed(); }
        public override void Delete(int Index) { Check(Index); Changing(); FStrings.RemoveAt(Index); FObjects.RemoveAt(Index); Changed(); }
        public override void Clear() { if (FStrings.Count == 0) return; Changing(); FStrings.Clear(); FObjects.Clear(); Changed(); }
        /// <summary>
        /// This comparison is ordinal, while Delphi's TStringList compares with the locale-aware
        /// AnsiCompareStr or AnsiCompareText. For example, with CaseSensitive set, "B" sorts before
        /// "a" here (code 66 before 97), but after it in Delphi's usual locale order.
        /// </summary>
        int Compare(string A, string B) { return CaseSensitive ? string.CompareOrdinal(A, B) : string.Compare(A, B, StringComparison.OrdinalIgnoreCase); }
        public virtual bool Find(string S, ref int Index)
        {
            int lo = 0, hi = FStrings.Count - 1; bool found = false;
            while (lo <= hi) { int m = (lo + hi) / 2; int c = Compare(FStrings[m], S); if (c < 0) lo = m + 1; else { hi = m - 1; if (c == 0) { found = true; if (Duplicates != TDuplicates.dupAccept) lo = m; } } }
            Index = lo; return found;
        }
        public override int IndexOf(string S) { if (!FSorted) return base.IndexOf(S); int i = 0; return Find(S, ref i) ? i : -1; }
        public bool Sorted { get { return FSorted; } set { if (value != FSorted) { if (value) Sort(); FSorted = value; } } }
        /// <summary>
        /// This Sort always reorders the list, always raises Changing and Changed, and keeps equal
        /// strings in their old relative order. Delphi's Sort does nothing on a list that is
        /// already Sorted or that has fewer than two strings. Its quicksort keeps no fixed order
        /// among equal strings.
        /// </summary>
        public virtual void Sort()
        {
            Changing();
            var idx = new List<int>(); for (int i = 0; i < FStrings.Count; i++) idx.Add(i);
            idx.Sort((a, b) => { int c = Compare(FStrings[a], FStrings[b]); return c != 0 ? c : a.CompareTo(b); });
            var s = new List<string>(); var o = new List<object>();
            foreach (var i in idx) { s.Add(FStrings[i]); o.Add(FObjects[i]); }
            FStrings.Clear(); FStrings.AddRange(s); FObjects.Clear(); FObjects.AddRange(o);
            Changed();
        }
        protected internal override void SetUpdateState(bool Updating) { if (Updating) Changing(); else Changed(); }
        protected internal virtual void Changing() { if (UpdateCount == 0) OnChanging?.Invoke(this); }
        protected internal virtual void Changed() { if (UpdateCount == 0) OnChange?.Invoke(this); }
    }

    /// <summary>TCollectionItem: an item of a TCollection.</summary>
    public class TCollectionItem : TPersistentObject
    {
        internal TCollection FCollection;
        internal int FID;
        public TCollectionItem(TCollection Collection) { SetCollection(Collection); }
        [Browsable(false)]
        public TCollection Collection { get { return FCollection; } set { SetCollection(value); } }
        public int ID => FID;
        [Browsable(false)]
        public int Index { get { return GetIndex(); } set { SetIndex(value); } }
        public string DisplayName { get { return GetDisplayName(); } set { SetDisplayName(value); } }
        protected internal virtual void SetCollection(TCollection Value)
        {
            if (FCollection == Value) return;
            FCollection?.RemoveItem(this);
            Value?.InsertItem(this);
        }
        protected internal virtual int GetIndex() { return FCollection == null ? -1 : FCollection.FItems.IndexOf(this); }
        protected internal virtual void SetIndex(int Value)
        {
            int cur = GetIndex();
            if (cur >= 0 && cur != Value)
            {
                FCollection.FItems.RemoveAt(cur);
                FCollection.FItems.Insert(Value, this);
                Changed(true);
            }
        }
        protected internal virtual string GetDisplayName() { return GetType().Name; }
        protected internal virtual void SetDisplayName(string Value) { Changed(false); }
        protected internal void Changed(bool AllItems)
        {
            if (FCollection != null && FCollection.FUpdateCount == 0)
                FCollection.Changed(AllItems ? null : this);
        }
        protected override MarshalByRefObject GetOwner() { return FCollection; }
        public override string GetNamePath()
        {
            if (FCollection == null) return GetType().Name;
            return string.Format("{0}[{1}]", FCollection.GetNamePath(), Index);
        }
        public override void Destroy() { SetCollection(null); }

    }

    /// <summary>TCollectionItemClass: creates an item in a collection.</summary>
    public class TCollectionItemClass : TClass
    {
        public TCollectionItemClass() { FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle; }
        public static TCollectionItemClass Instance = new TCollectionItemClass();
        public virtual object Create(TCollection Collection) { return Activator.CreateInstance(InstanceType, Collection); }
    }

    /// <summary>TCollection: an owned list of TCollectionItems of one item class.</summary>
    public class TCollection : TPersistentObject, IEnumerable
    {
        internal readonly List<TCollectionItem> FItems = new List<TCollectionItem>();
        internal int FUpdateCount, FNextID;
        protected internal TCollectionItemClass FItemClass;
        public TCollection(TCollectionItemClass ItemClass) { FItemClass = ItemClass; }
        public TCollectionItemClass ItemClass => FItemClass;
        public int Count => FItems.Count;
        public int UpdateCount => FUpdateCount;
        public TCollectionItem this[int Index] => get_Items(Index);
        public TCollectionItem get_Items(int Index)
        {
            if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
            return FItems[Index];
        }
        public void set_Items(int Index, TCollectionItem Value) { get_Items(Index).Assign(Value); }
        public TCollectionItem Add() { var r = (TCollectionItem)FItemClass.Create(this); Added(r); return r; }
        public TCollectionItem Insert(int Index) { var r = Add(); r.Index = Index; return r; }
        public void Delete(int Index) { Notify(get_Items(Index), TCollectionNotification.cnDeleting); get_Items(Index).Free(); }
        public TCollectionItem FindItemID(int ID) { foreach (var i in FItems) if (i.FID == ID) return i; return null; }
        public virtual void Clear()
        {
            if (FItems.Count == 0) return;
            BeginUpdate();
            try { while (FItems.Count > 0) FItems[FItems.Count - 1].Free(); }
            finally { EndUpdate(); }
        }
        public virtual void BeginUpdate() { FUpdateCount++; }
        public virtual void EndUpdate() { if (--FUpdateCount == 0) Changed(null); }
        /// <summary>
        /// This stub does not check the item's class. Delphi's TCollection.InsertItem raises an
        /// error when the item is not of the collection's ItemClass.
        /// </summary>
        internal void InsertItem(TCollectionItem Item)
        {
            FItems.Add(Item); Item.FCollection = this; Item.FID = FNextID++;
            Notify(Item, TCollectionNotification.cnAdded);
            Changed(null);
        }
        internal void RemoveItem(TCollectionItem Item)
        {
            Notify(Item, TCollectionNotification.cnExtracting);
            FItems.Remove(Item); Item.FCollection = null;
            Changed(null);
        }
        protected internal void Changed(TCollectionItem Item) { if (FUpdateCount == 0) Update(Item); }
        protected internal virtual void Update(TCollectionItem Item) { }
        protected internal virtual void Added(TCollectionItem Item) { }
        protected internal virtual void Notify(TCollectionItem Item, TCollectionNotification Action) { }
        protected override MarshalByRefObject GetOwner() { return null; }
        public override string GetNamePath()
        {
            var owner = GetOwner();
            if (owner == null) return GetType().Name;
            string s = owner is Component c ? TComponentHelper.GetName(c) : (owner as TPersistentObject)?.GetNamePath();
            return string.IsNullOrEmpty(s) ? GetType().Name : s + "." + PropName();
        }
        string PropName()
        {
            var owner = GetOwner();
            foreach (var p in owner.GetType().GetProperties()) if (p.GetIndexParameters().Length == 0 && p.CanRead && ReferenceEquals(SafeGet(p, owner), this)) return p.Name;
            return GetType().Name;
        }
        static object SafeGet(PropertyInfo p, object o) { try { return p.GetValue(o); } catch { return null; } }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TCollection src)
            {
                BeginUpdate();
                try { Clear(); foreach (var item in src.FItems) Add().Assign(item); }
                finally { EndUpdate(); }
                return;
            }
            base.Assign(Source);
        }
        public override void Destroy() { FUpdateCount = 1; Clear(); }
        public IEnumerator GetEnumerator() { return FItems.GetEnumerator(); }

        /// <summary>TCollectionClass.</summary>
        public class MetaTCollection : TClass
        {
            public MetaTCollection() { FInstanceTypeHandle = typeof(TCollection).TypeHandle; }
            public static MetaTCollection Instance = new MetaTCollection();
        }
    }

    public enum TCollectionNotification { cnAdded, cnExtracting, cnDeleting }
}
