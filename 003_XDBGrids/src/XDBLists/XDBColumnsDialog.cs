/*
 * Configures and runs a column-visibility form for a TXDBGrid. Settable properties hold the form
 * caption, the group and button captions, option flags, and count and width limits for the list.
 * Setters clamp or normalize these values. Execute builds the form through CreateForm and copies
 * every setting onto it. It routes the form's apply, destroy and show events through DoApply,
 * DoClose and DoShow, which also call the form's own OnDestroy and OnShow handlers saved
 * beforehand. Around the run it switches off the grid's editor, then reselects a visible column
 * and restores editing. FreeNotification and Notification clear the grid reference when the grid
 * is removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using XDBGrids;

namespace XDBLists
{
    public partial class TXDBColumnsDialog : Component
    {
        /// <summary>
        /// TComponentHelper.Create ties the component to its owner. The defaults are written
        /// straight to the fields, so the setters' clamping does not run here. FDefaultWidth and
        /// FMinimumWidth keep the field default of 0.
        /// </summary>
        public TXDBColumnsDialog(Component AOwner)
            : base()
        {
            TComponentHelper.Create(this, AOwner);
            FBorderStyle = TBorderStyle.bsSingle;
            FOptions = TXDBColumnsOptions.coCancelButton | TXDBColumnsOptions.coHelpButton | TXDBColumnsOptions.coMarkVisibleCols | TXDBColumnsOptions.coShowEmptyCols;
            FButtonsTitles = DefaultButtonsTitles();
            FColumnsTitle = DefaultColumnsTitle();
            FTitle = DefaultTitle();
            FDefaultCount = 20;
            FMinimumCount = 4;
        }

        /// <summary>
        /// These checks feed the stored_* methods. A text property counts as stored only when it
        /// differs ordinally from its default, so default captions are not streamed.
        /// </summary>
        internal bool IsButtonsTitlesStored()
        {
            return string.CompareOrdinal(FButtonsTitles, DefaultButtonsTitles()) != 0;
        }

        internal bool IsColumnsTitleStored()
        {
            return string.CompareOrdinal(FColumnsTitle, DefaultColumnsTitle()) != 0;
        }

        internal bool IsTitleStored()
        {
            return string.CompareOrdinal(FTitle, DefaultTitle()) != 0;
        }

        /// <summary>
        /// A null or empty value falls back to the default, so the property never ends up empty.
        /// SetColumnsTitle and SetTitle follow the same rule.
        /// </summary>
        internal void SetButtonsTitles(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                FButtonsTitles = DefaultButtonsTitles();
            else
                FButtonsTitles = Value;
        }

        internal void SetColumnsTitle(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                FColumnsTitle = DefaultColumnsTitle();
            else
                FColumnsTitle = Value;
        }

        /// <summary>
        /// The grid is registered only when it changes and is not null. FreeNotification makes the
        /// grid send opRemove to Notification when it is freed, which clears FDBGrid.
        /// </summary>
        internal void SetDBGrid(TXDBGrid Value)
        {
            if (!(object.Equals(Value, FDBGrid)))
            {
                FDBGrid = Value;
                if (Value != null)
                    Value.FreeNotification(this);
            }
        }

        /// <summary>
        /// Keeps DefaultCount at or above MinimumCount. For example, with MinimumCount 4, setting 2
        /// stores 4.
        /// </summary>
        internal void SetDefaultCount(int Value)
        {
            FDefaultCount = Units.XDBLists.Max(FMinimumCount, Value);
        }

        /// <summary>
        /// Zero is a special value that bypasses MinimumWidth. Any other value is raised to at
        /// least MinimumWidth, so with MinimumWidth 50, setting 30 stores 50, and setting -5 also
        /// stores 50.
        /// </summary>
        internal void SetDefaultWidth(int Value)
        {
            if (Value == 0)
                FDefaultWidth = Value;
            else
                FDefaultWidth = Units.XDBLists.Max(FMinimumWidth, Value);
        }

        /// <summary>
        /// Bounds the value to the range from 4 to DefaultCount. With DefaultCount 20, setting 30
        /// stores 20 and setting 1 stores 4.
        /// </summary>
        internal void SetMinimumCount(int Value)
        {
            FMinimumCount = Units.XDBLists.Min(Units.XDBLists.Max(4, Value), FDefaultCount);
        }

        /// <summary>
        /// When DefaultWidth is 0 there is no upper cap and only negatives are lifted to 0.
        /// Otherwise the value is also capped at DefaultWidth, so with DefaultWidth 100, setting
        /// 150 stores 100.
        /// </summary>
        internal void SetMinimumWidth(int Value)
        {
            if (FDefaultWidth == 0)
                FMinimumWidth = Units.XDBLists.Max(0, Value);
            else
                FMinimumWidth = Units.XDBLists.Min(Units.XDBLists.Max(0, Value), FDefaultWidth);
        }

        /// <summary>
        /// coAutoUpdate strips both coAllowMoving and coShowEmptyCols, so the next check can then
        /// never add coShowEmptyCols back. Without coAutoUpdate, coAllowMoving forces
        /// coShowEmptyCols on. The flags are cleared by masking through ushort.
        /// </summary>
        internal void SetOptions(TXDBColumnsOptions Value)
        {
            if ((Value & TXDBColumnsOptions.coAutoUpdate) != 0)
                Value = (TXDBColumnsOptions)((ushort)Value & ~(ushort)(TXDBColumnsOptions.coAllowMoving | TXDBColumnsOptions.coShowEmptyCols));
            if ((Value & TXDBColumnsOptions.coAllowMoving) != 0)
                Value = Value | TXDBColumnsOptions.coShowEmptyCols;
            FOptions = Value;
        }

        internal void SetTitle(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                FTitle = DefaultTitle();
            else
                FTitle = Value;
        }

        /// <summary>
        /// Descendants can override this to return a derived form. The form is owned by
        /// Application, but Execute frees it itself.
        /// </summary>
        protected internal virtual TXDBColumnsForm CreateForm()
        {
            return new TXDBColumnsForm(Borland.Vcl.Units.Forms.Application);
        }

        /// <summary>
        /// Four captions separated by semicolons, in the order OK, Cancel, Apply, Help, as split by
        /// SetButtonsCaptions. An ampersand marks the accelerator character.
        /// </summary>
        protected internal virtual string DefaultButtonsTitles()
        {
            return "OK;Cancel;&Apply;&Help";
        }

        protected internal virtual string DefaultColumnsTitle()
        {
            return " &Visible Columns ";
        }

        protected internal virtual string DefaultTitle()
        {
            return "Show Columns";
        }

        protected internal virtual void DoApply(object Sender)
        {
            if (FOnApply != null)
                FOnApply(Sender);
        }

        /// <summary>
        /// Execute hooks this to the form's OnDestroy. It fires the user's OnClose first, then the
        /// handler the form had before, which is held in FSaveOnClose.
        /// </summary>
        protected internal virtual void DoClose(object Sender)
        {
            if (FOnClose != null)
                FOnClose(Sender);
            if (FSaveOnClose != null)
                FSaveOnClose(Sender);
        }

        /// <summary>
        /// Execute calls this with the form as Sender, after all settings are copied and before the
        /// form's own Execute runs.
        /// </summary>
        protected internal virtual void DoCreate(object Sender)
        {
            if (FOnCreate != null)
                FOnCreate(Sender);
        }

        /// <summary>
        /// Hooked to the form's OnShow. It fires the user's OnShow, then the form's original
        /// handler from FSaveOnShow.
        /// </summary>
        protected internal virtual void DoShow(object Sender)
        {
            if (FOnShow != null)
                FOnShow(Sender);
            if (FSaveOnShow != null)
                FSaveOnShow(Sender);
        }

        /// <summary>
        /// Base handling runs first. The grid check then drops the reference to a grid that is
        /// being removed, so later calls do not touch a freed object.
        /// </summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            if ((Operation == TOperation.opRemove) && (object.Equals(AComponent, DBGrid)))
                FDBGrid = null;
        }

        public virtual bool Execute()
        {
            TXDBColumnsForm ColumnsForm;
            bool result;
            int I;
            TXDBGrid Grid;
            bool ColAvailable;
            bool MoveEM;
            // The form is created outside the try blocks, so if CreateForm throws there is nothing
            // to free.
            ColumnsForm = CreateForm();
            try
            {
                ColumnsForm.Caption = Title;
                ColumnsForm.DBGrid = DBGrid;
                ColumnsForm.Options = Options;
                ColumnsForm.HelpContext = HelpContext;
                ColumnsForm.ColumnsGroupBox.Caption = ColumnsTitle;
                ColumnsForm.ColumnsList.BorderStyle = BorderStyle;
                SetButtonsCaptions(ColumnsForm, ButtonsTitles);
                ColumnsForm.DefaultCount = DefaultCount;
                ColumnsForm.DefaultWidth = DefaultWidth;
                ColumnsForm.MinimumCount = MinimumCount;
                ColumnsForm.MinimumWidth = MinimumWidth;
                ColumnsForm.set_OnApply(DoApply);
                // The form's own OnDestroy and OnShow handlers are saved before being replaced, so
                // that DoClose and DoShow can still call them.
                FSaveOnClose = ColumnsForm.OnDestroy;
                ColumnsForm.OnDestroy = DoClose;
                FSaveOnShow = ColumnsForm.OnShow;
                ColumnsForm.OnShow = DoShow;
                // Records whether the selected column is visible before the form runs. Only in
                // that case is a replacement selection made afterwards. The null and count tests
                // guard the column indexing.
                if ((ColumnsForm.DBGrid != null) && (ColumnsForm.DBGrid.Columns.Count > 0) && ColumnsForm.DBGrid.Columns[ColumnsForm.DBGrid.SelectedIndex].Showing)
                    ColAvailable = true;
                else
                    ColAvailable = false;
                // Remembers whether the grid was editing, so that the editor can be reopened after
                // the form closes.
                if ((ColumnsForm.DBGrid != null) && ColumnsForm.DBGrid.EditorMode)
                    MoveEM = true;
                else
                    MoveEM = false;
                if (ColumnsForm.DBGrid != null)
                    ColumnsForm.DBGrid.EditorMode = false;
                try
                {
                    DoCreate(ColumnsForm);
                    result = ColumnsForm.Execute();
                    // If the previously visible selected column was hidden by the form, the
                    // selection moves to the first showing column at or after FixedCols.
                    if (((ColumnsForm.DBGrid != null) & ColAvailable) && !(ColumnsForm.DBGrid.Columns[ColumnsForm.DBGrid.SelectedIndex].Showing))
                    {
                        Grid = ColumnsForm.DBGrid;
                        for (I = Grid.FixedCols; I < Grid.Columns.Count; I++)
                            if (Grid.Columns[I].Showing)
                                break;
                        if (I < Grid.Columns.Count)
                            Grid.SelectedIndex = I;
                    }
                }
                finally
                {
                    // The editor is reopened even if the form's Execute throws.
                    if ((ColumnsForm.DBGrid != null) & MoveEM)
                        ColumnsForm.DBGrid.EditorMode = true;
                }
            }
            finally
            {
                // The saved handlers are cleared only after Free. Freeing the form can raise
                // OnDestroy, which is routed to DoClose, and DoClose still needs FSaveOnClose at
                // that point.
                ColumnsForm.Free();
                FSaveOnClose = null;
                FSaveOnShow = null;
            }

            return result;
        }

        /// <summary>
        /// Returns the text before the first ';' and leaves the rest after it in S. If there is no
        /// ';', it returns all of S and leaves S empty. For example,
        /// "OK;Cancel;&amp;Apply;&amp;Help" returns "OK" and leaves "Cancel;&amp;Apply;&amp;Help".
        /// </summary>
        private static string CutCaption(ref string S)
        {
            int P = S.IndexOf(';');
            string result = P < 0 ? S : S.Substring(0, P);
            S = P < 0 ? "" : S.Substring(P + 1);
            return result;
        }

        /// <summary>
        /// Three cuts fill OK, Cancel and Apply, and Help takes whatever remains, including any
        /// further semicolons. For example, "Yes;No" yields "Yes", "No", "" and "".
        /// </summary>
        private static void SetButtonsCaptions(TXDBColumnsForm ColumnsForm, string S)
        {
            if (S == null)
                S = "";
            ColumnsForm.OKButton.Caption = CutCaption(ref S);
            ColumnsForm.CancelButton.Caption = CutCaption(ref S);
            ColumnsForm.ApplyButton.Caption = CutCaption(ref S);
            ColumnsForm.HelpButton.Caption = S;
        }

        /// <summary>
        /// Execute applies this to the form's column list, not to the form itself.
        /// </summary>
        [DefaultValue((short)TBorderStyle.bsSingle)]
        [Browsable(true)]
        public TBorderStyle BorderStyle
        {
            get
            {
                return FBorderStyle;
            }
            set
            {
                FBorderStyle = value;
            }
        }

        public string ButtonsTitles
        {
            get
            {
                return FButtonsTitles;
            }
            set
            {
                this.SetButtonsTitles(value);
            }
        }

        /// <summary>
        /// Returns false while the captions equal the default, so the default text is not written
        /// out.
        /// </summary>
        public bool stored_ButtonsTitles()
        {
            return IsButtonsTitlesStored();
        }

        public string ColumnsTitle
        {
            get
            {
                return FColumnsTitle;
            }
            set
            {
                this.SetColumnsTitle(value);
            }
        }

        public bool stored_ColumnsTitle()
        {
            return IsColumnsTitleStored();
        }

        [Browsable(true)]
        public TXDBGrid DBGrid
        {
            get
            {
                return FDBGrid;
            }
            set
            {
                this.SetDBGrid(value);
            }
        }

        /// <summary>
        /// DefaultCount and MinimumCount each clamp against the other, so the order of assignment
        /// matters. With 20 and 4, setting MinimumCount to 30 gives 20; raise DefaultCount first to
        /// get 30.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(20)]
        public int DefaultCount
        {
            get
            {
                return FDefaultCount;
            }
            set
            {
                this.SetDefaultCount(value);
            }
        }

        /// <summary>
        /// A value of 0 exempts the width from MinimumWidth and removes the upper cap on
        /// MinimumWidth.
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        public int DefaultWidth
        {
            get
            {
                return FDefaultWidth;
            }
            set
            {
                this.SetDefaultWidth(value);
            }
        }

        [Browsable(true)]
        [DefaultValue(0)]
        public THelpContext HelpContext
        {
            get
            {
                return FHelpContext;
            }
            set
            {
                FHelpContext = value;
            }
        }

        [DefaultValue(4)]
        [Browsable(true)]
        public int MinimumCount
        {
            get
            {
                return FMinimumCount;
            }
            set
            {
                this.SetMinimumCount(value);
            }
        }

        [Browsable(true)]
        [DefaultValue(0)]
        public int MinimumWidth
        {
            get
            {
                return FMinimumWidth;
            }
            set
            {
                this.SetMinimumWidth(value);
            }
        }

        /// <summary>
        /// Reading this back can differ from what was assigned, because SetOptions adds or removes
        /// dependent flags.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)(TXDBColumnsOptions.coCancelButton | TXDBColumnsOptions.coHelpButton | TXDBColumnsOptions.coMarkVisibleCols | TXDBColumnsOptions.coShowEmptyCols))]
        public TXDBColumnsOptions Options
        {
            get
            {
                return FOptions;
            }
            set
            {
                this.SetOptions(value);
            }
        }

        public string Title
        {
            get
            {
                return FTitle;
            }
            set
            {
                this.SetTitle(value);
            }
        }

        public bool stored_Title()
        {
            return IsTitleStored();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnApply()
        {
            return FOnApply;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnApply(TNotifyEvent Value)
        {
            FOnApply = Value;
        }

        /// <summary>
        /// Each event holds a single handler. Add replaces any existing handler, and remove clears
        /// it only when the same delegate is passed. The same pattern applies to OnClose, OnCreate
        /// and OnShow.
        /// </summary>
        public event TNotifyEvent OnApply
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnApply(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnApply() == (object)value)
                    this.set_OnApply(null);
            }
        }

        /// <summary>
        /// Fired from DoClose when the form is destroyed during Execute's cleanup.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnClose()
        {
            return FOnClose;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClose(TNotifyEvent Value)
        {
            FOnClose = Value;
        }

        public event TNotifyEvent OnClose
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnClose(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnClose() == (object)value)
                    this.set_OnClose(null);
            }
        }

        /// <summary>
        /// Fired from DoCreate, with the configured form as Sender.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnCreate()
        {
            return FOnCreate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnCreate(TNotifyEvent Value)
        {
            FOnCreate = Value;
        }

        public event TNotifyEvent OnCreate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnCreate(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnCreate() == (object)value)
                    this.set_OnCreate(null);
            }
        }

        /// <summary>
        /// Fired from DoShow, before the form's own original OnShow handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnShow()
        {
            return FOnShow;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnShow(TNotifyEvent Value)
        {
            FOnShow = Value;
        }

        public event TNotifyEvent OnShow
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnShow(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnShow() == (object)value)
                    this.set_OnShow(null);
            }
        }

        /// <summary>
        /// Name is read and written through TComponentHelper, which holds the component's naming
        /// state.
        /// </summary>
        public string Name
        {
            [return: TComponentName()]
            get
            {
                return TComponentHelper.GetName(this);
            }
            [param: TComponentName()]
            set
            {
                TComponentHelper.SetName(this, value);
            }
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        /// <summary>
        /// Tag is stored through TComponentHelper as an untyped object.
        /// </summary>
        [Browsable(true)]
        [Variant()]
        public object Tag
        {
            [return: Variant()]
            get
            {
                return TComponentHelper.GetTag(this);
            }
            [param: Variant()]
            set
            {
                TComponentHelper.SetTag(this, value);
            }
        }
    }

    public partial class TXDBColumnsDialog : INameable
    {
        internal TBorderStyle FBorderStyle;
        internal TXDBColumnsOptions FOptions;
        internal string FButtonsTitles;
        internal string FColumnsTitle;
        internal string FTitle;
        internal int FDefaultCount;
        /// <summary>
        /// Zero is meaningful for both width fields: a DefaultWidth of 0 disables the width limits
        /// described in the setters.
        /// </summary>
        internal int FDefaultWidth;
        internal int FMinimumCount;
        internal int FMinimumWidth;
        internal TXDBGrid FDBGrid;
        internal THelpContext FHelpContext;
        internal TNotifyEvent FOnApply;
        internal TNotifyEvent FOnClose;
        internal TNotifyEvent FOnCreate;
        internal TNotifyEvent FOnShow;
        /// <summary>
        /// These hold the form's original OnDestroy and OnShow handlers only while Execute runs.
        /// They are null otherwise.
        /// </summary>
        internal TNotifyEvent FSaveOnClose;
        internal TNotifyEvent FSaveOnShow;

        /// <summary>
        /// Each INameable member forwards to TComponentHelper, except Notification. Notification
        /// goes to this class's virtual override, so grid removal reaches it.
        /// </summary>
        void INameable.SetName(string NewName) { TComponentHelper.SetName(this, NewName); }
        void INameable.GetChildren(TGetChildProc Proc, Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }
        Component INameable.GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
        Component INameable.GetChildParent() { return TComponentHelper.GetChildParent(this); }
        void INameable.Loaded() { TComponentHelper.Loaded(this); }
        void INameable.Notification(Component AComponent, TOperation Operation) { this.Notification(AComponent, Operation); }
        void INameable.PaletteCreated() { TComponentHelper.PaletteCreated(this); }
        void INameable.ReadState(TReader Reader) { TComponentHelper.ReadState(this, Reader); }
        void INameable.SetChildOrder(Component Child, int Order) { TComponentHelper.SetChildOrder(this, Child, Order); }
        void INameable.Updating() { TComponentHelper.Updating(this); }
        void INameable.Updated() { TComponentHelper.Updated(this); }
        void INameable.ValidateRename(Component AComponent, string CurName, string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }
        void INameable.ValidateContainer(Component AComponent) { TComponentHelper.ValidateContainer(this, AComponent); }
        void INameable.ValidateInsert(Component AComponent) { TComponentHelper.ValidateInsert(this, AComponent); }
        void INameable.WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }

        /// <summary>
        /// A class-reference object for the dialog. Create builds a new instance with the given
        /// owner, and Instance is one shared object.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaTXDBColumnsDialog : TClass
        {
            public static MetaTXDBColumnsDialog Instance = new MetaTXDBColumnsDialog();

            public MetaTXDBColumnsDialog()
            {
                FInstanceTypeHandle = typeof(TXDBColumnsDialog).TypeHandle;
            }

            public virtual object Create(Component AOwner)
            {
                return new TXDBColumnsDialog(AOwner);
            }
        }
    }
}
