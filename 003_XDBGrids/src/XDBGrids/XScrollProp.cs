/*
 * Holds the scroll bar appearance settings of a TXCustomDBGrid and pushes every change to the
 * grid's window. Each property setter goes through a Set method that ignores an unchanged value,
 * stores the new one, and then either asks the grid to refresh (UpdateScrollBar, UpdateHorzFlatSB,
 * a StretchMode toggle, RecreateWnd) or calls UpdateFlatSB. UpdateFlatSB writes the color and
 * style through the flat scroll bar API to the grid and then to its in-place editor. Color and
 * Style are tied to ParentColor and ParentStyle: setting a value clears the matching parent flag,
 * and setting the flag again restores the inherited value. The remaining members forward
 * persistence and class-information calls to shared helpers, and a nested metaclass creates
 * instances.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using static Borland.Vcl.Units.CommCtrl;
using static Borland.Vcl.Units.Graphics;
namespace XDBGrids
{
    [TUnitName("XDBGrids")]
    public partial class TXScrollProp : MarshalByRefObject, TPersistent
    {
        /// <summary>
        /// LongBool with all bits set, passed as the redraw flag of FlatSB_SetScrollProp so each
        /// property change repaints at once.
        /// </summary>
        private static readonly LongBool boolTrue = unchecked((LongBool)(-1));
        /// <summary>
        /// Owning grid; the Set methods dereference it without a null check, so an instance built
        /// with a null grid fails on its first effective change.
        /// </summary>
        internal TXCustomDBGrid FGrid;
        internal TScrollStyle FAutoHidden;
        internal bool FAutoStretch;
        internal TColor FColor;
        internal bool FParentColor;
        internal bool FParentStyle;
        internal TScrollBarStyle FStyle;
        internal TScrollStyle FThumbBar;
        internal bool FWinXPMode;
        internal static class FixedScrollStyles
        {
            /// <summary>
            /// Indexed by the ordinal of the grid's FFixedStyle in AdjustStyle; it has 15 entries,
            /// so that ordinal has to stay within 0 to 14.
            /// </summary>
            internal static readonly TScrollBarStyle[] DefaultStyle = {TScrollBarStyle.ssRegular, TScrollBarStyle.ssRegular, TScrollBarStyle.ssFlat, TScrollBarStyle.ssFlat, TScrollBarStyle.ssFlat, TScrollBarStyle.ssFlat, TScrollBarStyle.ssRegular, TScrollBarStyle.ssRegular, TScrollBarStyle.ssRegular, TScrollBarStyle.ssRegular, TScrollBarStyle.ssFlat, TScrollBarStyle.ssFlat, TScrollBarStyle.ssHotTrack, TScrollBarStyle.ssRegular, TScrollBarStyle.ssRegular};
        }
        internal static class FlatScrollStyles
        {
            /// <summary>
            /// Maps the ordinal of a TScrollBarStyle to a flat scroll bar mode constant for
            /// WSB_PROP_HSTYLE and WSB_PROP_VSTYLE; it has three entries, so only ordinals 0 to 2
            /// can be looked up.
            /// </summary>
            internal static readonly int[] Styles = {FSB_REGULAR_MODE, FSB_FLAT_MODE, FSB_ENCARTA_MODE};
        }
        /// <summary>
        /// Sets defaults only and talks to no window, so a new instance has no visible effect until
        /// a setter or UpdateFlatSB runs.
        /// </summary>
        public TXScrollProp(TXCustomDBGrid AGrid)
        {
            TPersistentHelper.Create(this);
            FGrid = AGrid;
            FAutoHidden = TScrollStyle.ssHorizontal;
            FAutoStretch = true;
            FColor = clBtnHighlight;
            FParentColor = true;
            FParentStyle = true;
            FStyle = TScrollBarStyle.ssRegular;
            FThumbBar = TScrollStyle.ssBoth;
            FWinXPMode = false;
        }
        [Browsable(false)]
        public TXCustomDBGrid Grid
        {
            get
            {
                var Result = FGrid;
                return Result;
            }
        }
        [Browsable(true)]
        [DefaultValue((short)1)]
        public TScrollStyle AutoHidden
        {
            get
            {
                var Result = FAutoHidden;
                return Result;
            }
            set
            {
                SetAutoHidden(value);
            }
        }
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool AutoStretch
        {
            get
            {
                var Result = FAutoStretch;
                return Result;
            }
            set
            {
                SetAutoStretch(value);
            }
        }
        [Browsable(true)]
        [DefaultValue(-16777196)]
        public TColor Color
        {
            get
            {
                var Result = FColor;
                return Result;
            }
            set
            {
                SetColor(value);
            }
        }
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentColor
        {
            get
            {
                var Result = FParentColor;
                return Result;
            }
            set
            {
                SetParentColor(value);
            }
        }
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentStyle
        {
            get
            {
                var Result = FParentStyle;
                return Result;
            }
            set
            {
                SetParentStyle(value);
            }
        }
        /// <summary>
        /// True only while ParentStyle is false, so a style taken from the grid's fixed style is
        /// reported as not needing to be kept.
        /// </summary>
        public bool stored_Style()
        {
            var Result = IsStyleStored();
            return Result;
        }
        public TScrollBarStyle Style
        {
            get
            {
                var Result = FStyle;
                return Result;
            }
            set
            {
                SetStyle(value);
            }
        }
        [Browsable(true)]
        [DefaultValue((short)3)]
        public TScrollStyle ThumbBar
        {
            get
            {
                var Result = FThumbBar;
                return Result;
            }
            set
            {
                SetThumbBar(value);
            }
        }
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool WinXPMode
        {
            get
            {
                var Result = FWinXPMode;
                return Result;
            }
            set
            {
                SetWinXPMode(value);
            }
        }
        internal bool IsStyleStored()
        {
            var Result = !FParentStyle;
            return Result;
        }
        internal void SetAutoHidden(TScrollStyle Value)
        {
            if (Value != FAutoHidden)
            {
                FAutoHidden = Value;
                // The general scroll bar is refreshed first, then the horizontal flat scroll bar,
                // so the flat bar sees the updated state.
                Grid.UpdateScrollBar();
                Grid.UpdateHorzFlatSB();
            }
        }
        internal void SetAutoStretch(bool Value)
        {
            if (Value != FAutoStretch)
            {
                FAutoStretch = Value;
                // The new value matters only while the grid is stretching and has a horizontal
                // bar. For example, with ScrollBars set to ssVertical the flag is stored and
                // nothing is redrawn.
                if (Grid.StretchMode)
                {
                    var ScrollBars = Grid.ScrollBars;
                    if (ScrollBars == TScrollStyle.ssHorizontal || ScrollBars == TScrollStyle.ssBoth)
                    {
                        // Switching StretchMode off and back on makes the grid redo its stretch
                        // layout with the new AutoStretch value.
                        Grid.StretchMode = false;
                        Grid.StretchMode = true;
                    }
                }
            }
        }
        internal void SetColor(TColor Value)
        {
            if (Value != FColor)
            {
                FColor = Value;
                // An explicit color stops being inherited. Setting the value it already holds
                // skips this block, so ParentColor stays as it was.
                FParentColor = false;
                UpdateFlatSB();
            }
        }
        internal void SetParentColor(bool Value)
        {
            if (Value != FParentColor)
            {
                FParentColor = Value;
                // Turning ParentColor on resets the color to clBtnHighlight and repaints only if
                // the color differed. Turning it off keeps the current color and does not repaint.
                if (Value && FColor != clBtnHighlight)
                {
                    FColor = clBtnHighlight;
                    UpdateFlatSB();
                }
            }
        }
        internal void SetParentStyle(bool Value)
        {
            if (Value != FParentStyle)
            {
                FParentStyle = Value;
                // Turning ParentStyle on recomputes the style from the grid's fixed style. Turning
                // it off keeps the current style.
                if (Value)
                    AdjustStyle();
            }
        }
        internal void SetStyle(TScrollBarStyle Value)
        {
            if (Value != FStyle)
            {
                FStyle = Value;
                // An explicitly chosen style is no longer inherited, so it counts as stored from
                // now on.
                FParentStyle = false;
                UpdateFlatSB();
            }
        }
        internal void SetThumbBar(TScrollStyle Value)
        {
            if (Value != FThumbBar)
            {
                FThumbBar = Value;
                Grid.UpdateScrollBar();
                Grid.UpdateHorzFlatSB();
            }
        }
        internal void SetWinXPMode(bool Value)
        {
            if (Value != FWinXPMode)
            {
                FWinXPMode = Value;
                // The grid window is recreated only when the grid does not use a right-to-left
                // scroll bar. Otherwise the flag is just stored.
                if (!Grid.UseRightToLeftScrollBar())
                    Grid.RecreateWnd();
            }
        }
        /// <summary>
        /// Derives the inherited style and leaves FParentStyle unchanged. For example, a fixed
        /// style with ordinal 2 gives DefaultStyle[2] = ssFlat; if FStyle was ssRegular it becomes
        /// ssFlat and the flat bars are redrawn.
        /// </summary>
        protected internal void AdjustStyle()
        {
            var Style = FixedScrollStyles.DefaultStyle[(int)Grid.FFixedStyle];
            if (Style != FStyle)
            {
                FStyle = Style;
                UpdateFlatSB();
            }
        }
        /// <summary>
        /// Does nothing for a null control, a control with no window handle yet, or when the grid
        /// is not in FlatSBMode. The grid's mode is checked whatever control is passed.
        /// </summary>
        protected internal void ChangeFlatSB(TWinControl Control)
        {
            if (Control != null)
            {
                if (Control.HandleAllocated() && Grid.FlatSBMode)
                {
                    // ColorToRGB turns the color into a plain RGB value, because the flat scroll
                    // bar API takes COLORREF colors.
                    FlatSB.FlatSB_SetScrollProp(Control.Handle, WSB_PROP_HBKGCOLOR, ColorToRGB(Color), boolTrue);
                    FlatSB.FlatSB_SetScrollProp(Control.Handle, WSB_PROP_VBKGCOLOR, ColorToRGB(Color), boolTrue);
                    // The same mode constant goes to the horizontal and the vertical bar, so both
                    // bars always share one style.
                    FlatSB.FlatSB_SetScrollProp(Control.Handle, WSB_PROP_HSTYLE, FlatScrollStyles.Styles[(int)Style], boolTrue);
                    FlatSB.FlatSB_SetScrollProp(Control.Handle, WSB_PROP_VSTYLE, FlatScrollStyles.Styles[(int)Style], boolTrue);
                }
            }
        }
        /// <summary>
        /// The grid is updated first, then its in-place editor if one exists, so an open editor's
        /// scroll bars match the grid's.
        /// </summary>
        protected internal virtual void UpdateFlatSB()
        {
            ChangeFlatSB(Grid);
            if (Grid.InplaceEditor != null)
                (Grid.InplaceEditor as TXDBGridInplaceEdit).UpdateFlatSB();
        }
        /// <summary>
        /// The protected virtual methods carry the persistence behaviour. The explicit TPersistent
        /// implementations below forward to them, so overrides in subclasses also apply when the
        /// object is used through the interface.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }
        void TPersistent.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }
        void TPersistent.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }
        MarshalByRefObject TPersistent.GetOwner()
        {
            return this.GetOwner();
        }
        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }
        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }
        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// The class-level queries take the metaclass as Self in place of an instance and forward
        /// to TObjectHelper.
        /// </summary>
        [TMethod(4u)]
        public static string ClassName(TXScrollProp.MetaTXScrollProp Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethod(4u)]
        public static bool ClassNameIs(TXScrollProp.MetaTXScrollProp Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(TXScrollProp.MetaTXScrollProp Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethod(4u)]
        public static Type ClassInfo(TXScrollProp.MetaTXScrollProp Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethod(4u)]
        public static bool InheritsFrom(TXScrollProp.MetaTXScrollProp Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(4u)]
        public static MemberInfo MethodAddress(TXScrollProp.MetaTXScrollProp Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(4u)]
        public static string MethodName(TXScrollProp.MetaTXScrollProp Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTXScrollProp : TClass
        {
            public MetaTXScrollProp()
            {
                this.FInstanceTypeHandle = typeof(TXScrollProp).TypeHandle;
            }
            public static MetaTXScrollProp Instance;
            static MetaTXScrollProp()
            {
                Instance = new MetaTXScrollProp();
            }
            /// <summary>
            /// Builds a new settings object for the given grid and returns it as object, so callers
            /// cast it back to TXScrollProp.
            /// </summary>
            public virtual object Create(TXCustomDBGrid AGrid)
            {
                object Result = new TXScrollProp(AGrid);
                return Result;
            }
        }
    }
}
