// Stand-in for VCL.NET's Forms and Dialogs units: TCustomForm with its view read from embedded Delphi form text (.nfm), modal showing without a screen, TApplication, TScreen, hint windows, MessageDlg.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    public enum TFormBorderStyle { bsNone, bsSingle, bsSizeable, bsDialog, bsToolWindow, bsSizeToolWin }
    public enum TCloseAction { caNone, caHide, caFree, caMinimize }
    public enum TPosition { poDesigned, poDefault, poDefaultPosOnly, poDefaultSizeOnly, poScreenCenter, poDesktopCenter, poMainFormCenter, poOwnerFormCenter }
    public enum TFormStyle { fsNormal, fsMDIChild, fsMDIForm, fsStayOnTop }
    public enum TWindowState { wsNormal, wsMinimized, wsMaximized }
    [Flags] public enum TBorderIcons { biSystemMenu = 1, biMinimize = 2, biMaximize = 4, biHelp = 8 }
    /// <summary>The kind of CreateNew's dummy third argument.</summary>
    public enum TCreateNewReserved { }

    public delegate void TCloseEvent(object Sender, ref TCloseAction Action);
    public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);
    public delegate void TConstrainedResizeEvent(object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight);

    /// <summary>TCustomForm: a top-level window; TForm(AOwner) reads its view from the .nfm embedded beside its class.</summary>
    public class TCustomForm : TCustomControl
    {
        TModalResult FModalResult;
        bool FModal;
        public TFormBorderStyle BorderStyle { get; set; } = TFormBorderStyle.bsSizeable;
        public TBorderIcons BorderIcons { get; set; } = TBorderIcons.biSystemMenu | TBorderIcons.biMinimize | TBorderIcons.biMaximize;
        public TPosition Position { get; set; }
        public TFormStyle FormStyle { get; set; }
        public TWindowState WindowState { get; set; }
        public bool KeyPreview { get; set; }
        public bool AutoScroll { get; set; }
        public bool Scaled { get; set; } = true;
        public int PixelsPerInch { get; set; } = 96;
        public int TextHeight { get; set; } = 13;
        public bool OldCreateOrder { get; set; }
        public TWinControl ActiveControl { get; set; }
        public TNotifyEvent OnCreate { get; set; }
        public TNotifyEvent OnDestroy { get; set; }
        public TNotifyEvent OnShow { get; set; }
        public TNotifyEvent OnHide { get; set; }
        public TNotifyEvent OnActivate { get; set; }
        public TNotifyEvent OnDeactivate { get; set; }
        public TNotifyEvent OnPaint { get; set; }
        public TCloseEvent OnClose { get; set; }
        public TCloseQueryEvent OnCloseQuery { get; set; }
        public TConstrainedResizeEvent OnConstrainedResize { get; set; }

        /// <summary>Create: a new form with the view of its class's .nfm, then OnCreate.</summary>
        public TCustomForm(Component AOwner) : base(AOwner)
        {
            Visible = false;
            Color = TColor.clBtnFace;
            Width = 320; Height = 240;
            if (!TFormText.Load(this)) throw new EResNotFound(string.Format("Resource {0} not found", GetType().Name));
            DoCreate();
        }
        /// <summary>CreateNew: an empty form, without a view.</summary>
        [TIdentifier("CreateNew")]
        public TCustomForm(Component AOwner, int Dummy = 0, TCreateNewReserved AType = 0) : base(AOwner)
        {
            Visible = false;
            Color = TColor.clBtnFace;
            Width = 320; Height = 240;
        }
        protected internal override TRect GetClientRect()
        {
            // The frame sizes are fixed here: 4 pixels of border and 19 of caption for every style
            // except bsNone. The VCL takes the client area from the real window. For example, a
            // 320 by 240 sizeable form gives a client rect of 312 by 213.
            int border = BorderStyle == TFormBorderStyle.bsNone ? 0 : 4;
            int caption = BorderStyle == TFormBorderStyle.bsNone ? 0 : 19;
            return new TRect(0, 0, Math.Max(0, Width - 2 * border), Math.Max(0, Height - 2 * border - caption));
        }
        protected internal virtual void DoCreate() { OnCreate?.Invoke(this); }
        protected internal virtual void DoShow() { OnShow?.Invoke(this); }
        protected internal virtual void DoHide() { OnHide?.Invoke(this); }
        protected internal virtual void DoClose(ref TCloseAction Action) { OnClose?.Invoke(this, ref Action); }
        public virtual bool CloseQuery() { bool can = true; OnCloseQuery?.Invoke(this, ref can); return can; }
        public TModalResult ModalResult { get { return FModalResult; } set { FModalResult = value; } }
        public bool Modal => FModal;
        public TCanvas FormCanvas => Canvas;
        protected internal override void DoConstrainedResize(ref int NewWidth, ref int NewHeight)
        {
            int minW = Constraints.MinWidth, minH = Constraints.MinHeight, maxW = Constraints.MaxWidth, maxH = Constraints.MaxHeight;
            OnConstrainedResize?.Invoke(this, ref minW, ref minH, ref maxW, ref maxH);
            if (minW > 0 && NewWidth < minW) NewWidth = minW;
            if (maxW > 0 && NewWidth > maxW) NewWidth = maxW;
            if (minH > 0 && NewHeight < minH) NewHeight = minH;
            if (maxH > 0 && NewHeight > maxH) NewHeight = maxH;
        }
        protected internal override void SetVisible(bool Value)
        {
            if (Visible == Value) return;
            base.SetVisible(Value);
            if (Value) { HandleNeeded(); DoShow(); } else DoHide();
        }
        public void Close()
        {
            if (FModal) { FModalResult = TModalResult.mrCancel; return; }
            if (!CloseQuery()) return;
            var action = TCloseAction.caHide;
            DoClose(ref action);
            // Closing the main form does not terminate the application here, and caMinimize does
            // nothing. In the VCL, closing the main form calls Application.Terminate and
            // caMinimize minimizes the form.
            if (action == TCloseAction.caHide || action == TCloseAction.caFree) Hide();
            if (action == TCloseAction.caFree) Release();
        }
        public void Release() { Forms.Application.PostRelease(this); }
        /// <summary>
        /// Shows the form modally without a screen: the form shows (OnShow, where a caller can play the user through
        /// the controls), posted messages and the form's timers run, and the user closes it with the result the
        /// handlers set, else mrCancel. CloseQuery and OnClose can keep it open, as on a screen.
        /// </summary>
        public TModalResult ShowModal()
        {
            if (Visible || FModal) throw new EInvalidOperation("Cannot make a visible window modal");
            FModal = true; FModalResult = TModalResult.mrNone;
            var prevActive = Forms.Screen.ActiveForm;
            try
            {
                Forms.Screen.AddForm(this);
                Show();
                Forms.Screen.SetActiveForm(this);
                for (int round = 0; ; round++)
                {
                    Forms.Application.ProcessMessages();
                    // The VCL's ShowModal loop waits until ModalResult becomes non-zero. Here,
                    // once one round of posted messages has run, a result still at mrNone counts
                    // as the user closing the form, so it becomes mrCancel right away.
                    if (FModalResult == TModalResult.mrNone) FModalResult = TModalResult.mrCancel;
                    if (CloseQuery())
                    {
                        var action = TCloseAction.caHide;
                        DoClose(ref action);
                        if (action != TCloseAction.caNone) break;
                    }
                    // If CloseQuery or OnClose keeps refusing, the loop gives up after 1002 passes
                    // (rounds 0 to 1001) and the form hides anyway. The VCL loop would keep
                    // waiting.
                    if (round > 1000) break;
                    FModalResult = TModalResult.mrNone;
                    TTimer.Tick(this);
                }
                Hide();
                return FModalResult;
            }
            finally
            {
                FModal = false;
                Forms.Screen.RemoveForm(this);
                Forms.Screen.SetActiveForm(prevActive);
            }
        }
        /// <summary>Moves the focus to a control of the form.</summary>
        public void FocusControl(TWinControl Control)
        {
            ActiveControl = Control;
            if (Visible && Control.CanFocus()) Control.SetFocusedHandle();
        }
        public virtual void SetFocusedControl(TWinControl Control) { FocusControl(Control); }
        public override void Destroy()
        {
            if (!TComponentHelper.D(this).Destroyed) OnDestroy?.Invoke(this);
            Forms.Screen.RemoveForm(this);
            base.Destroy();
        }

        /// <summary>TCustomFormClass: creates a form of the class.</summary>
        public class MetaTCustomForm : TClass
        {
            public MetaTCustomForm() { FInstanceTypeHandle = typeof(TCustomForm).TypeHandle; }
            public static MetaTCustomForm Instance = new MetaTCustomForm();
            public virtual object Create(Component AOwner) { return Activator.CreateInstance(InstanceType, AOwner); }
            public virtual object CreateNew(Component AOwner, int Dummy = 0, TCreateNewReserved AType = 0) { return Activator.CreateInstance(InstanceType, AOwner, Dummy, AType); }
        }
    }

    public class TForm : TCustomForm
    {
        public TForm(Component AOwner) : base(AOwner) { }
        [TIdentifier("CreateNew")]
        public TForm(Component AOwner, int Dummy = 0, TCreateNewReserved AType = 0) : base(AOwner, Dummy, AType) { }
    }

    public class EResNotFound : Exception { public EResNotFound(string Msg) : base(Msg) { } }

    /// <summary>Reads a form's view: Delphi form text (object ... end) embedded in the form class's assembly as a .nfm resource.</summary>
    public static class TFormText
    {
        sealed class Node { public string Name, Class; public readonly List<(string Name, object Value)> Props = new List<(string, object)>(); public readonly List<Node> Children = new List<Node>(); }
        sealed class Ident { public string Name; public Ident(string N) { Name = N; } public override string ToString() { return Name; } }
        sealed class ItemList { public readonly List<List<(string Name, object Value)>> Items = new List<List<(string, object)>>(); }

        /// <summary>Finds the form text whose root object is of the form's class (or an ancestor's) and applies it.</summary>
        public static bool Load(TCustomForm Form)
        {
            for (var t = Form.GetType(); t != null && t != typeof(TCustomForm); t = t.BaseType)
            {
                var text = Find(t);
                if (text == null) continue;
                var root = Parse(text);
                TComponentHelper.Include(Form, TComponentState.csLoading | TComponentState.csReading);
                var fixups = new List<Action>();
                var loaded = new List<Component> { Form };
                try { Apply(Form, Form, root, fixups, loaded); foreach (var f in fixups) f(); }
                finally { TComponentHelper.Exclude(Form, TComponentState.csReading); }
                foreach (var c in loaded) { if (c is INameable n) n.Loaded(); else TComponentHelper.Loaded(c); }
                return true;
            }
            return false;
        }
        static string Find(Type T)
        {
            var asm = T.Assembly;
            foreach (var n in asm.GetManifestResourceNames())
            {
                if (!n.EndsWith(".nfm", StringComparison.OrdinalIgnoreCase)) continue;
                using (var s = asm.GetManifestResourceStream(n))
                using (var r = new StreamReader(s))
                {
                    var text = r.ReadToEnd();
                    var first = text.TrimStart().Split('\n')[0];
                    var colon = first.IndexOf(':');
                    if (colon > 0 && string.Equals(first.Substring(colon + 1).Trim(), T.Name, StringComparison.OrdinalIgnoreCase)) return text;
                }
            }
            return null;
        }

        static void Apply(TCustomForm Root, Component Instance, Node N, List<Action> Fixups, List<Component> Loaded)
        {
            if (Instance != Root && !string.IsNullOrEmpty(N.Name)) TComponentHelper.SetName(Instance, N.Name);
            foreach (var (name, value) in N.Props) SetProperty(Root, Instance, name, value, Fixups);
            foreach (var child in N.Children)
            {
                var cls = Classes.FindClass(child.Class).InstanceType;
                var c = (Component)Activator.CreateInstance(cls, new object[] { Root });
                TComponentHelper.Include(c, TComponentState.csLoading);
                var field = Root.GetType().GetField(child.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (field != null && field.FieldType.IsInstanceOfType(c)) field.SetValue(Root, c);
                if (c is TControl ctl && Instance is TWinControl parent) ctl.Parent = parent;
                else if (c is TMenuItem mi && Instance is TMenu menu) menu.Items.Add(mi);
                else if (c is TMenuItem mi2 && Instance is TMenuItem pmi) pmi.Add(mi2);
                else if (c is TContainedAction act && Instance is TActionList al) act.ActionList = al;
                Apply(Root, c, child, Fixups, Loaded);
                Loaded.Add(c);
            }
        }

        static void SetProperty(TCustomForm Root, object Instance, string Name, object Value, List<Action> Fixups)
        {
            var parts = Name.Split('.');
            object target = Instance;
            for (int i = 0; i < parts.Length - 1 && target != null; i++) target = TPublished.Find(target.GetType(), parts[i])?.GetValue(target);
            if (target == null) throw new EReadError("Error reading " + Name);
            string last = parts[parts.Length - 1];
            var p = TPublished.Find(target.GetType(), last);
            if (Value is Ident id && (p == null || typeof(Delegate).IsAssignableFrom(p.PropertyType)))
            {
                if (TPublished.SetEvent(target, last, Root, id.Name)) return;
            }
            if (p == null)
            {
                var f = target.GetType().GetField(last, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (f == null) throw new EReadError(string.Format("Error reading {0}.{1}: Property {1} does not exist", TObjectHelper.ClassName(target), Name));
                f.SetValue(target, Convert(Value, f.FieldType, Root));
                return;
            }
            var t = p.PropertyType;
            if (Value is ItemList items)
            {
                var coll = (TCollection)p.GetValue(target);
                coll.BeginUpdate();
                try { coll.Clear(); foreach (var props in items.Items) { var item = coll.Add(); foreach (var (n, v) in props) SetProperty(Root, item, n, v, Fixups); } }
                finally { coll.EndUpdate(); }
                return;
            }
            if (typeof(TStrings).IsAssignableFrom(t) && Value is List<object> lines)
            {
                var s = (TStrings)p.GetValue(target); s.BeginUpdate();
                try { s.Clear(); foreach (var l in lines) s.Add(System.Convert.ToString(l)); } finally { s.EndUpdate(); }
                return;
            }
            if ((typeof(Component).IsAssignableFrom(t) || t == typeof(object)) && Value is Ident cid)
            {
                var tgt = target;
                Fixups.Add(() => p.SetValue(tgt, cid.Name == "nil" ? null : (object)TComponentHelper.FindComponent(Root, cid.Name) ?? (string.Equals(cid.Name, TComponentHelper.GetName(Root), StringComparison.OrdinalIgnoreCase) ? Root : null)));
                return;
            }
            p.SetValue(target, Convert(Value, t, Root));
        }
        static object Convert(object Value, Type T, object Root)
        {
            if (Value is Ident i) Value = i.Name;
            if (Value is List<object> set && T.IsEnum) Value = set.Select(x => x.ToString()).ToList();
            return TReader.ConvertValue(Value, T);
        }

        // --- the parser of Delphi form text
        static Node Parse(string Text)
        {
            var tok = new Tokens(Text);
            return ParseObject(tok);
        }
        static Node ParseObject(Tokens T)
        {
            var kw = T.Next();
            if (!(kw.Equals("object", StringComparison.OrdinalIgnoreCase) || kw.Equals("inherited", StringComparison.OrdinalIgnoreCase) || kw.Equals("inline", StringComparison.OrdinalIgnoreCase)))
                throw new EReadError("'object' expected");
            var n = new Node();
            var a = T.Next();
            if (T.Peek() == ":") { T.Next(); n.Name = a; n.Class = T.Next(); } else n.Class = a;
            while (true)
            {
                var p = T.Peek();
                if (p.Equals("end", StringComparison.OrdinalIgnoreCase)) { T.Next(); return n; }
                if (p.Equals("object", StringComparison.OrdinalIgnoreCase) || p.Equals("inherited", StringComparison.OrdinalIgnoreCase) || p.Equals("inline", StringComparison.OrdinalIgnoreCase)) { n.Children.Add(ParseObject(T)); continue; }
                var name = T.Next();
                while (T.Peek() == ".") { T.Next(); name += "." + T.Next(); }
                if (T.Next() != "=") throw new EReadError("'=' expected after " + name);
                n.Props.Add((name, ParseValue(T)));
            }
        }
        static object ParseValue(Tokens T)
        {
            var t = T.Next();
            if (t == "[") { var l = new List<object>(); while (T.Peek() != "]") { var v = T.Next(); if (v != ",") l.Add(v); } T.Next(); return l; }
            if (t == "(") { var l = new List<object>(); while (T.Peek() != ")") l.Add(ParseValue(T)); T.Next(); return l; }
            if (t == "<")
            {
                var items = new ItemList();
                while (T.Peek() != ">")
                {
                    if (!T.Next().Equals("item", StringComparison.OrdinalIgnoreCase)) throw new EReadError("'item' expected");
                    var props = new List<(string, object)>();
                    while (!T.Peek().Equals("end", StringComparison.OrdinalIgnoreCase))
                    {
                        var name = T.Next(); while (T.Peek() == ".") { T.Next(); name += "." + T.Next(); }
                        T.Next(); props.Add((name, ParseValue(T)));
                    }
                    T.Next(); items.Items.Add(props);
                }
                T.Next();
                return items;
            }
            if (t == "{") { var sb = new StringBuilder(); while (T.Peek() != "}") sb.Append(T.Next()); T.Next(); return sb.ToString(); }
            if (t.StartsWith("'") || t.StartsWith("#"))
            {
                var s = Tokens.Unquote(t);
                while (T.Peek() == "+") { T.Next(); s += Tokens.Unquote(T.Next()); }
                return s;
            }
            if (t == "-") t = "-" + T.Next();
            if (int.TryParse(t, out var iv)) return iv;
            if (t.StartsWith("$")) return System.Convert.ToInt32(t.Substring(1), 16);
            if (double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var dv)) return dv;
            if (t.Equals("True", StringComparison.OrdinalIgnoreCase)) return true;
            if (t.Equals("False", StringComparison.OrdinalIgnoreCase)) return false;
            var id = t; while (T.Peek() == ".") { T.Next(); id += "." + T.Next(); }
            return new Ident(id);
        }

        sealed class Tokens
        {
            readonly List<string> L = new List<string>(); int P;
            public Tokens(string S)
            {
                int i = 0;
                while (i < S.Length)
                {
                    char c = S[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    if (c == '\'' || c == '#')
                    {
                        int st = i;
                        while (i < S.Length && (S[i] == '\'' || S[i] == '#'))
                        {
                            if (S[i] == '#') { i++; while (i < S.Length && (char.IsLetterOrDigit(S[i]) || S[i] == '$')) i++; }
                            else { i++; while (i < S.Length) { if (S[i] == '\'') { if (i + 1 < S.Length && S[i + 1] == '\'') { i += 2; continue; } i++; break; } i++; } }
                        }
                        L.Add(S.Substring(st, i - st)); continue;
                    }
                    if (char.IsLetterOrDigit(c) || c == '_' || c == '$')
                    {
                        int st = i; while (i < S.Length && (char.IsLetterOrDigit(S[i]) || S[i] == '_' || S[i] == '$')) i++;
                        if (i < S.Length && S[i] == '.' && i + 1 < S.Length && char.IsDigit(S[i + 1]) && char.IsDigit(c)) { i++; while (i < S.Length && (char.IsDigit(S[i]) || S[i] == 'e' || S[i] == 'E')) i++; }
                        L.Add(S.Substring(st, i - st)); continue;
                    }
                    L.Add(c.ToString()); i++;
                }
            }
            public string Next() { if (P >= L.Count) throw new EReadError("Unexpected end of form text"); return L[P++]; }
            public string Peek() { return P < L.Count ? L[P] : string.Empty; }
            public static string Unquote(string T)
            {
                var sb = new StringBuilder(); int i = 0;
                while (i < T.Length)
                {
                    if (T[i] == '#') { i++; int st = i; while (i < T.Length && T[i] != '\'' && T[i] != '#') i++; var n = T.Substring(st, i - st); sb.Append((char)(n.StartsWith("$") ? System.Convert.ToInt32(n.Substring(1), 16) : int.Parse(n))); }
                    else if (T[i] == '\'') { i++; while (i < T.Length) { if (T[i] == '\'') { if (i + 1 < T.Length && T[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; } sb.Append(T[i++]); } }
                    else i++;
                }
                return sb.ToString();
            }
        }
    }

    /// <summary>What CM_HINTSHOW carries: the hint's text, position, window class and data.</summary>
    public class THintInfo
    {
        public TControl HintControl;
        public TClass HintWindowClass;
        public TPoint HintPos;
        public int HintMaxWidth;
        public TColor HintColor = TColor.clInfoBk;
        public TRect CursorRect;
        public TPoint CursorPos;
        public int ReshowTimeout;
        public int HideTimeout;
        public string HintStr;
        public object HintData;
    }

    /// <summary>THintWindow: the window that shows a hint; it keeps the hint's text and rectangle.</summary>
    public class THintWindow : TCustomControl
    {
        public THintWindow(Component AOwner) : base(AOwner) { Color = TColor.clInfoBk; Visible = false; }
        protected internal override bool AllowsNoParent() { return true; }
        public virtual TRect CalcHintRect(int MaxWidth, string AHint, object AData)
        {
            var lines = (AHint ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            int w = 0; foreach (var l in lines) w = Math.Max(w, Canvas.TextWidth(l));
            // A hint wider than MaxWidth is cut to that width here, with the line count unchanged.
            // The VCL word-wraps the text within MaxWidth, so the rectangle grows taller instead.
            if (MaxWidth > 0) w = Math.Min(w, MaxWidth);
            return new TRect(0, 0, w + 6, lines.Length * Canvas.TextHeight("Wg") + 2);
        }
        public virtual void ActivateHint(TRect Rect, string AHint) { Caption = AHint; BoundsRect = Rect; Visible = true; }
        public virtual void ActivateHintData(TRect Rect, string AHint, object AData) { ActivateHint(Rect, AHint); }
        public void ReleaseHandle() { Visible = false; DestroyHandle(); }
        public class THintWindowClass : TClass
        {
            public THintWindowClass() { FInstanceTypeHandle = typeof(THintWindow).TypeHandle; }
            public static THintWindowClass Instance = new THintWindowClass();
            public virtual object Create(Component AOwner) { return Activator.CreateInstance(InstanceType, AOwner); }
        }
    }

    /// <summary>TApplication: the message loop without a screen, hints, help.</summary>
    public class TApplication : TComponent
    {
        public TApplication(Component AOwner) : base(AOwner) { }
        public string Title { get; set; } = "Project";
        public int HintPause { get; set; } = 500;
        public int HintShortPause { get; set; } = 50;
        public int HintHidePause { get; set; } = 2500;
        public bool ShowHint { get; set; } = true;
        public TColor HintColor { get; set; } = TColor.clInfoBk;
        public TCustomForm MainForm;
        public bool Terminated;
        public string ExeName => System.Environment.GetCommandLineArgs().FirstOrDefault() ?? string.Empty;
        /// <summary>The help contexts that were asked for, newest last.</summary>
        public readonly List<int> HelpRequests = new List<int>();
        /// <summary>
        /// No help is shown here and the call always returns true. The context is only recorded,
        /// whereas the VCL passes it on to the help system.
        /// </summary>
        public bool HelpContext(int Context) { HelpRequests.Add(Context); return true; }
        readonly List<TCustomForm> FReleased = new List<TCustomForm>();
        internal void PostRelease(TCustomForm Form) { if (!FReleased.Contains(Form)) FReleased.Add(Form); }
        /// <summary>Delivers the posted messages, then frees the released forms.</summary>
        public void ProcessMessages()
        {
            for (int i = 0; i < 100 && Controls.DeliverPosted(); i++) { }
            foreach (var f in FReleased.ToArray()) f.Free();
            FReleased.Clear();
        }
        public void HandleMessage() { ProcessMessages(); }
        public void CreateForm(TClass InstanceClass, ref object Reference)
        {
            Reference = Activator.CreateInstance(InstanceClass.InstanceType, this);
            if (MainForm == null) MainForm = Reference as TCustomForm;
        }
        public void Terminate() { Terminated = true; }
        public void Initialize() { }
        /// <summary>
        /// Run here shows the main form, delivers the pending messages once and returns. The VCL's
        /// Run loops on messages until Terminated is set.
        /// </summary>
        public void Run() { MainForm?.Show(); ProcessMessages(); }
        /// <summary>
        /// CancelHint and ActivateHint have empty bodies here, so no hint is shown or hidden. In
        /// the VCL they control the application's hint window.
        /// </summary>
        public void CancelHint() { }
        public void ActivateHint(TPoint CursorPos) { }
    }

    /// <summary>TScreen: the screen's size, the forms and the active form.</summary>
    public class TScreen : TComponent
    {
        public TScreen(Component AOwner) : base(AOwner) { }
        readonly List<TCustomForm> FForms = new List<TCustomForm>();
        /// <summary>
        /// The screen size and PixelsPerInch are fixed values here. The VCL reports the metrics of
        /// the actual display.
        /// </summary>
        public int Width => 1024;
        public int Height => 768;
        public int PixelsPerInch => 96;
        public TCursor Cursor { get; set; }
        public TCustomForm ActiveForm { get; private set; }
        public TWinControl ActiveControl => ActiveForm?.ActiveControl;
        public TNotifyEvent OnActiveFormChange { get; set; }
        public int FormCount => FForms.Count;
        public TCustomForm get_Forms(int Index) { return FForms[Index]; }
        public string DefaultIme => string.Empty;
        public uint DefaultKbLayout => 0x04090409;
        public TFont HintFont = new TFont();
        internal void AddForm(TCustomForm F) { if (!FForms.Contains(F)) FForms.Add(F); }
        internal void RemoveForm(TCustomForm F) { FForms.Remove(F); if (ActiveForm == F) ActiveForm = null; }
        internal void SetActiveForm(TCustomForm F)
        {
            if (ActiveForm == F) return;
            ActiveForm = F;
            OnActiveFormChange?.Invoke(this);
        }
    }

    public enum TMsgDlgType { mtWarning, mtError, mtInformation, mtConfirmation, mtCustom }
    public enum TMsgDlgBtn { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbAll, mbNoToAll, mbYesToAll, mbHelp }
    [Flags] public enum TMsgDlgButtons { mbYes = 1, mbNo = 2, mbOK = 4, mbCancel = 8, mbAbort = 16, mbRetry = 32, mbIgnore = 64, mbAll = 128, mbNoToAll = 256, mbYesToAll = 512, mbHelp = 1024 }
}

namespace Borland.Vcl.Units
{
    /// <summary>The Forms unit: Application, Screen and the parent form.</summary>
    public sealed partial class Forms
    {
        public static readonly TApplication Application = new TApplication(null);
        public static readonly TScreen Screen = new TScreen(null);
        public static TCustomForm GetParentForm(TControl Control, bool TopForm = true)
        {
            // TopForm is ignored here: the walk always climbs to the outermost parent and returns
            // it only if it is a form. In the VCL, a TopForm of false returns the nearest parent
            // that is a form.
            var c = Control;
            while (c.Parent != null) c = c.Parent;
            return c as TCustomForm;
        }
        public static TCustomForm ValidParentForm(TControl Control, bool TopForm = true)
        {
            var f = GetParentForm(Control);
            if (f == null) throw new EInvalidOperation(string.Format("Control '{0}' has no parent form", Control.Name));
            return f;
        }
    }

    /// <summary>The Dialogs unit: MessageDlg shows a message form modally (its buttons named after their captions).</summary>
    public sealed class Dialogs
    {
        public const TMsgDlgButtons mbYesNoCancel = TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo | TMsgDlgButtons.mbCancel;
        public const TMsgDlgButtons mbYesNo = TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo;
        public const TMsgDlgButtons mbOKCancel = TMsgDlgButtons.mbOK | TMsgDlgButtons.mbCancel;
        static readonly (TMsgDlgButtons Button, string Caption, TModalResult Result)[] Buttons = {
            (TMsgDlgButtons.mbYes, "Yes", TModalResult.mrYes), (TMsgDlgButtons.mbNo, "No", TModalResult.mrNo), (TMsgDlgButtons.mbOK, "OK", TModalResult.mrOk),
            (TMsgDlgButtons.mbCancel, "Cancel", TModalResult.mrCancel), (TMsgDlgButtons.mbAbort, "Abort", TModalResult.mrAbort), (TMsgDlgButtons.mbRetry, "Retry", TModalResult.mrRetry),
            (TMsgDlgButtons.mbIgnore, "Ignore", TModalResult.mrIgnore), (TMsgDlgButtons.mbAll, "All", TModalResult.mrAll), (TMsgDlgButtons.mbNoToAll, "NoToAll", TModalResult.mrNoToAll),
            (TMsgDlgButtons.mbYesToAll, "YesToAll", TModalResult.mrYesToAll), (TMsgDlgButtons.mbHelp, "Help", TModalResult.mrNone) };
        /// <summary>The message form: a label named Message and one button a kind, named after its caption.</summary>
        public static TForm CreateMessageDialog(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Btns)
        {
            var f = new TForm(Forms.Application, 0);
            f.Caption = DlgType == TMsgDlgType.mtCustom ? Forms.Application.Title : DlgType.ToString().Substring(2);
            f.BorderStyle = TFormBorderStyle.bsDialog;
            var l = new TLabel(f) { Name = "Message", Caption = Msg, Parent = f };
            int x = 8;
            foreach (var b in Buttons)
                if ((Btns & b.Button) != 0)
                {
                    var btn = new TButton(f) { Name = b.Caption, Caption = b.Caption, ModalResult = b.Result, Parent = f, Left = x, Top = 40 };
                    x += 83;
                }
            return f;
        }
        public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
        {
            var f = CreateMessageDialog(Msg, DlgType, Buttons);
            // No user clicks a button here. The result is whatever OnShow or posted messages set
            // on the form, otherwise mrCancel from ShowModal, while the VCL waits for the user's
            // choice.
            try { f.HelpContext = HelpCtx; return (int)f.ShowModal(); } finally { f.Free(); }
        }
        public static void ShowMessage(string Msg) { MessageDlg(Msg, TMsgDlgType.mtCustom, TMsgDlgButtons.mbOK, 0); }
    }
}
