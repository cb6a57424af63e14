// Stand-in for the Delphi IDE's form designer (the host side of IDesigner): a root in design state whose components it names, creates, selects, cuts, copies, pastes and deletes, telling the design windows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Design.Units;

namespace Borland.Vcl.Design
{
    /// <summary>
    /// The IDE's designer of a root (a form): it puts the root in design state and attaches itself as its designer;
    /// it counts modifications, keeps the selection and the clipboard (components and collection items in the binary
    /// form format), and tells each registered design notification (the open design windows) what happens.
    /// </summary>
    public class TFormDesigner : IDesigner, IDesignerNotify
    {
        /// <summary>
        /// This clipboard is a static list shared by every designer in the process. The IDE instead
        /// puts copied components on the system clipboard, so they can be pasted in other processes
        /// too.
        /// </summary>
        static readonly List<(Type Type, byte[] Data)> FClipboard = new List<(Type, byte[])>();
        readonly List<MarshalByRefObject> FSelection = new List<MarshalByRefObject>();
        public TFormDesigner(Component ARoot)
        {
            Root = ARoot;
            TComponentHelper.SetDesigning(ARoot, true);
            TComponentHelper.SetDesigner(ARoot, this);
            DesignIntf.Notify(n => n.DesignerOpened(this, false));
        }
        public Component Root { get; }
        public Component GetRoot() { return Root; }
        /// <summary>How often the designer was told that the root changed.</summary>
        public int ModifiedCount { get; private set; }
        public void Modified() { ModifiedCount++; DesignIntf.Notify(n => n.ItemsModified(this)); }
        void IDesignerNotify.Notification(MarshalByRefObject AnObject, TOperation Operation)
        {
            if (Operation == TOperation.opRemove) { FSelection.Remove(AnObject); DesignIntf.Notify(n => n.ItemDeleted(this, AnObject)); }
            else DesignIntf.Notify(n => n.ItemInserted(this, AnObject));
        }
        /// <summary>Closes the designer (the form's window in the IDE): the design windows hear it, the root loses its designer.</summary>
        public void Close(bool AGoingDormant = false) { DesignIntf.Notify(n => n.DesignerClosed(this, AGoingDormant)); TComponentHelper.SetDesigner(Root, null); }

        // --- names
        IEnumerable<Component> Owned() { return Enumerable.Range(0, TComponentHelper.get_ComponentCount(Root)).Select(i => TComponentHelper.get_Components(Root, i)).ToList(); }
        public Component GetComponent(string Name)
        {
            if (string.IsNullOrEmpty(Name)) return null;
            return string.Equals(Name, TComponentHelper.GetName(Root), StringComparison.OrdinalIgnoreCase) ? Root : TComponentHelper.FindComponent(Root, Name);
        }
        public string GetComponentName(Component Component) { return Component == null ? string.Empty : TComponentHelper.GetName(Component); }
        /// <summary>The names of the root and its components that are of the type.</summary>
        public void GetComponentNames(Type ComponentType, TGetStrProc Proc)
        {
            foreach (var c in new[] { Root }.Concat(Owned()))
                if (ComponentType.IsInstanceOfType(c) && !string.IsNullOrEmpty(TComponentHelper.GetName(c))) Proc(TComponentHelper.GetName(c));
        }
        /// <summary>BaseName (a class name loses its T, a name its trailing digits) and the first number that names no component of the root.</summary>
        public string UniqueName(string BaseName)
        {
            var b = BaseName ?? string.Empty;
            if (b.Length > 1 && b[0] == 'T' && char.IsUpper(b[1])) b = b.Substring(1);
            b = b.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            if (b.Length == 0) b = "Component";
            for (int i = 1; ; i++) if (GetComponent(b + i) == null) return b + i;
        }
        /// <summary>What dropping a component from the palette does: a new one owned by the root, named, placed, selected.</summary>
        public Component CreateComponent(TClass ComponentClass, Component Parent, int Left, int Top, int Width, int Height)
        {
            var c = (Component)ComponentClass.CreateInstance(Root);
            TComponentHelper.SetName(c, UniqueName(ComponentClass.InstanceType.Name));
            if (c is TControl ctl)
            {
                ctl.Parent = Parent as TWinControl ?? Root as TWinControl;
                ctl.SetBounds(Left, Top, Width > 0 ? Width : ctl.Width, Height > 0 ? Height : ctl.Height);
            }
            DesignIntf.Notify(n => n.ItemInserted(this, c));
            Modified();
            SelectComponent(c);
            return c;
        }

        // --- the selection
        public void SelectComponent(MarshalByRefObject Instance) { FSelection.Clear(); if (Instance != null) FSelection.Add(Instance); SelectionChanged(); }
        public void SetSelections(IDesignerSelections List) { FSelection.Clear(); for (int i = 0; i < List.Count; i++) if (!FSelection.Contains(List[i])) FSelection.Add(List[i]); SelectionChanged(); }
        public void GetSelections(IDesignerSelections List) { foreach (var o in FSelection) List.Add(o); }
        public void ClearSelection() { SelectComponent(null); }
        void SelectionChanged() { var s = DesignIntf.CreateSelectionList(); GetSelections(s); DesignIntf.Notify(n => n.SelectionChanged(this, s)); }

        // --- the clipboard
        public static bool ClipboardHasComponents() { lock (FClipboard) return FClipboard.Count > 0; }
        public bool CanPaste() { return ClipboardHasComponents(); }
        /// <summary>The selected components of the root and collection items, written to the clipboard.</summary>
        public void CopySelection()
        {
            var clip = new List<(Type, byte[])>();
            foreach (var o in FSelection)
            {
                var ms = new TMemoryStream(); var w = new TWriter(ms, 4096) { Root = Root };
                if (o is Component c && c != Root && TComponentHelper.GetOwner(c) == Root) w.WriteComponent(c);
                else if (o is TCollectionItem item) { w.WriteProperties(item); w.WriteListEnd(); }
                else continue;
                w.FlushBuffer(); clip.Add((o.GetType(), ms.Memory));
            }
            if (clip.Count == 0) return;
            lock (FClipboard) { FClipboard.Clear(); FClipboard.AddRange(clip); }
        }
        public void CutSelection() { CopySelection(); DeleteSelection(false); }
        /// <summary>The clipboard's components into the root (renamed where the name is taken), its items into the selected collection; they become the selection.</summary>
        public void PasteSelection()
        {
            (Type Type, byte[] Data)[] clip; lock (FClipboard) clip = FClipboard.ToArray();
            var target = FSelection.Count == 0 ? null : FSelection[0] as TCollection ?? (FSelection[0] as TCollectionItem)?.Collection;
            var pasted = new List<MarshalByRefObject>();
            foreach (var (type, data) in clip)
            {
                var ms = new TMemoryStream(); ms.Write(data, 0, data.Length); ms.Position = 0;
                var r = new TReader(ms, 4096) { Root = Root };
                if (typeof(TCollectionItem).IsAssignableFrom(type))
                {
                    if (target == null || !target.ItemClass.InstanceType.IsAssignableFrom(type)) continue;
                    var item = target.Add();
                    while (!r.EndOfList()) r.ReadProperty(item);
                    r.ReadListEnd(); pasted.Add(item);
                    continue;
                }
                // read without an owner (the stream may name it as its original), then named into the root
                r.ReadStr(); var name = r.ReadStr(); ms.Position = 0;
                var c = (Component)DesignIntf.New(type.GetConstructor(DesignIntf.AnyCtor, null, new[] { typeof(Component) }, null), new object[] { null });
                r.ReadComponent(c); r.FixupReferences();
                TComponentHelper.SetName(c, GetComponent(name) == null ? name : UniqueName(name));
                TComponentHelper.InsertComponent(Root, c);
                if (c is TControl ctl && Root is TWinControl w) ctl.Parent = w;
                if (c is INameable n) n.Loaded(); else TComponentHelper.Loaded(c);
                DesignIntf.Notify(d => d.ItemInserted(this, c));
                pasted.Add(c);
            }
            if (pasted.Count == 0) return;
            Modified();
            var s = DesignIntf.CreateSelectionList(); foreach (var p in pasted) s.Add(p);
            SetSelections(s);
        }
        /// <summary>Frees the selected components (not the root, nor inherited ones unless ADoAll) and collection items; the root becomes the selection.</summary>
        public void DeleteSelection(bool ADoAll = false)
        {
            bool any = false;
            foreach (var o in FSelection.ToArray())
            {
                if (o is Component c ? c == Root || !ADoAll && (TComponentHelper.get_ComponentState(c) & TComponentState.csAncestor) != 0 : !(o is TCollectionItem)) continue;
                FSelection.Remove(o);
                DesignIntf.Notify(n => n.ItemDeleted(this, o));
                TObjectHelper.Free(o);
                any = true;
            }
            if (!any) return;
            Modified();
            SelectComponent(Root);
        }
    }
}
