// Stand-in for the Delphi IDE's DesignWindows unit: TDesignWindow, an IDE window (a form with its .nfm view) that edits a designer's items and hears the designers' notifications.
using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Design.Units;

namespace Borland.Vcl.Design
{
    /// <summary>
    /// TDesignWindow: registered for the design notifications while it lives (each designer's deletions, modifications,
    /// selections and closing reach it); showing it activates it (Active, Activated), hiding it deactivates it.
    /// </summary>
    public class TDesignWindow : TForm, IDesignNotification
    {
        static TDesignWindow FActiveWindow;
        IDesigner FDesigner; bool FActive;
        public TDesignWindow(Component AOwner) : base(AOwner) { DesignIntf.RegisterDesignNotification(this); }
        public IDesigner Designer { get { return FDesigner; } set { SetDesigner(value); } }
        protected virtual void SetDesigner(IDesigner Value) { FDesigner = Value; }
        public bool Active => FActive;
        /// <summary>The IDE's component designer (Delphi's global of the ComponentDesigner unit).</summary>
        public IComponentDesigner ComponentDesigner => Units.ComponentDesigner.Instance;
        /// <summary>Whether the clipboard holds components (or collection items) that a designer can paste.</summary>
        public bool ClipboardComponents() { return TFormDesigner.ClipboardHasComponents(); }
        /// <summary>Brings the shown window to the front: it becomes the active design window (WM_ACTIVATE).</summary>
        public void Activate() { if (Visible) SetActive(true); }
        void SetActive(bool Value)
        {
            if (FActive == Value) return;
            if (Value && FActiveWindow != null && FActiveWindow != this) FActiveWindow.SetActive(false);
            FActive = Value;
            if (Value) { FActiveWindow = this; Activated(); }
            else { if (FActiveWindow == this) FActiveWindow = null; Deactivated(); }
        }
        protected internal override void DoShow() { base.DoShow(); SetActive(true); }
        protected internal override void DoHide() { SetActive(false); base.DoHide(); }
        protected virtual void Activated() { }
        protected virtual void Deactivated() { }
        protected virtual string UniqueName(Component Component) { return Designer.UniqueName(TObjectHelper.ClassName(Component)); }
        public virtual TEditState GetEditState() { return 0; }
        public virtual bool EditAction(TEditAction Action) { return false; }
        public virtual void ItemDeleted(IDesigner ADesigner, MarshalByRefObject AItem) { }
        public virtual void ItemInserted(IDesigner ADesigner, MarshalByRefObject AItem) { }
        public virtual void ItemsModified(IDesigner ADesigner) { }
        public virtual void SelectionChanged(IDesigner ADesigner, IDesignerSelections ASelection) { }
        public virtual void DesignerOpened(IDesigner ADesigner, bool AResurrecting) { }
        public virtual void DesignerClosed(IDesigner ADesigner, bool AGoingDormant) { }
        public override void Destroy()
        {
            DesignIntf.UnregisterDesignNotification(this);
            if (FActiveWindow == this) FActiveWindow = null;
            base.Destroy();
        }
    }
}

namespace Borland.Vcl.Design.Units
{
    /// <summary>The DesignWindows unit: TDesignWindow is all it holds.</summary>
    public sealed class DesignWindows { }
}
