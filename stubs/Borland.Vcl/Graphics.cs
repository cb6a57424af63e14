// Stand-in for VCL.NET's Graphics, ImgList and Themes units: colours, fonts, a canvas that records what is drawn on it (no pixels but those set), graphics, image lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
    public enum TColor : int
    {
        clBlack = 0x000000, clMaroon = 0x000080, clGreen = 0x008000, clOlive = 0x008080, clNavy = 0x800000, clPurple = 0x800080,
        clTeal = 0x808000, clGray = 0x808080, clSilver = 0xC0C0C0, clRed = 0x0000FF, clLime = 0x00FF00, clYellow = 0x00FFFF,
        clBlue = 0xFF0000, clFuchsia = 0xFF00FF, clAqua = 0xFFFF00, clWhite = 0xFFFFFF, clMoneyGreen = 0xC0DCC0, clSkyBlue = 0xF0CAA6,
        clCream = 0xF0FBFF, clMedGray = 0xA4A0A0,
        clScrollBar = unchecked((int)0xFF000000), clBackground = unchecked((int)0xFF000001), clActiveCaption = unchecked((int)0xFF000002),
        clInactiveCaption = unchecked((int)0xFF000003), clMenu = unchecked((int)0xFF000004), clWindow = unchecked((int)0xFF000005),
        clWindowFrame = unchecked((int)0xFF000006), clMenuText = unchecked((int)0xFF000007), clWindowText = unchecked((int)0xFF000008),
        clCaptionText = unchecked((int)0xFF000009), clActiveBorder = unchecked((int)0xFF00000A), clInactiveBorder = unchecked((int)0xFF00000B),
        clAppWorkSpace = unchecked((int)0xFF00000C), clHighlight = unchecked((int)0xFF00000D), clHighlightText = unchecked((int)0xFF00000E),
        clBtnFace = unchecked((int)0xFF00000F), clBtnShadow = unchecked((int)0xFF000010), clGrayText = unchecked((int)0xFF000011),
        clBtnText = unchecked((int)0xFF000012), clInactiveCaptionText = unchecked((int)0xFF000013), clBtnHighlight = unchecked((int)0xFF000014),
        cl3DDkShadow = unchecked((int)0xFF000015), cl3DLight = unchecked((int)0xFF000016), clInfoText = unchecked((int)0xFF000017),
        clInfoBk = unchecked((int)0xFF000018), clHotLight = unchecked((int)0xFF00001A), clGradientActiveCaption = unchecked((int)0xFF00001B),
        clGradientInactiveCaption = unchecked((int)0xFF00001C), clMenuHighlight = unchecked((int)0xFF00001D), clMenuBar = unchecked((int)0xFF00001E),
        clNone = 0x1FFFFFFF, clDefault = 0x20000000
    }

    [Flags] public enum TFontStyles : byte { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 }
    public enum TFontStyle { fsBold, fsItalic, fsUnderline, fsStrikeOut }
    public enum TFontPitch { fpDefault, fpVariable, fpFixed }
    public enum TBrushStyle { bsSolid, bsClear, bsHorizontal, bsVertical, bsFDiagonal, bsBDiagonal, bsCross, bsDiagCross }
    public enum TPenStyle { psSolid, psDash, psDot, psDashDot, psDashDotDot, psClear, psInsideFrame }
    public enum TPenMode { pmBlack, pmWhite, pmNop, pmNot, pmCopy, pmNotCopy, pmMergePenNot, pmMaskPenNot, pmMergeNotPen, pmMaskNotPen, pmMerge, pmNotMerge, pmMask, pmNotMask, pmXor, pmNotXor }
    public enum TCanvasOrientation { coLeftToRight, coRightToLeft }
    public enum TTransparentMode { tmAuto, tmFixed }
    public enum TPixelFormat { pfDevice, pf1bit, pf4bit, pf8bit, pf15bit, pf16bit, pf24bit, pf32bit, pfCustom }
    public enum TDrawingStyle { dsFocus, dsSelected, dsNormal, dsTransparent }
    public enum TImageType { itImage, itMask }
    public enum TColorDepth { cdDeviceDependent, cd4Bit, cd8Bit, cd16Bit, cd24Bit, cd32Bit }
    [Flags] public enum TTextFormats { tfBottom = 1, tfCalcRect = 2, tfCenter = 4, tfEditControl = 8, tfEndEllipsis = 16, tfPathEllipsis = 32, tfExpandTabs = 64, tfExternalLeading = 128, tfLeft = 256, tfModifyString = 512, tfNoClip = 1024, tfNoPrefix = 2048, tfRight = 4096, tfRtlReading = 8192, tfSingleLine = 16384, tfTop = 32768, tfVerticalCenter = 65536, tfWordBreak = 131072 }

    /// <summary>A graphics object whose changes are announced through OnChange.</summary>
    public class TGraphicsObject : TPersistentObject
    {
        public TNotifyEvent OnChange;
        /// <summary>
        /// Handles are numbers counted up from here and no GDI object is created, unlike VCL, where
        /// reading Handle makes a real font, brush or pen.
        /// </summary>
        static uint NextHandle = 0x20000;
        uint FHandle;
        /// <summary>A number that stands for the GDI object; it changes when the object does.</summary>
        public uint Handle { get { if (FHandle == 0) FHandle = ++NextHandle; return FHandle; } set { FHandle = value; } }
        protected internal virtual void Changed() { FHandle = 0; OnChange?.Invoke(this); }
    }

    public class TFont : TGraphicsObject
    {
        string FName = "Tahoma"; int FHeight = -11; TColor FColor = TColor.clWindowText; TFontStyles FStyle; TFontPitch FPitch; byte FCharset = 1;
        public int PixelsPerInch = 96;
        public string Name { get { return FName; } set { if (FName != value) { FName = value; Changed(); } } }
        public int Height { get { return FHeight; } set { if (FHeight != value) { FHeight = value; Changed(); } } }
        public int Size { get { return -(int)Math.Round(FHeight * 72.0 / PixelsPerInch); } set { Height = -(int)Math.Round(value * PixelsPerInch / 72.0); } }
        public TColor Color { get { return FColor; } set { if (FColor != value) { FColor = value; Changed(); } } }
        public TFontStyles Style { get { return FStyle; } set { if (FStyle != value) { FStyle = value; Changed(); } } }
        public TFontPitch Pitch { get { return FPitch; } set { if (FPitch != value) { FPitch = value; Changed(); } } }
        public byte Charset { get { return FCharset; } set { if (FCharset != value) { FCharset = value; Changed(); } } }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TFont f)
            {
                FName = f.FName; FHeight = f.FHeight; FColor = f.FColor; FStyle = f.FStyle; FPitch = f.FPitch; FCharset = f.FCharset;
                Changed();
                return;
            }
            base.Assign(Source);
        }
        /// <summary>The width of one character and the line height in pixels, from the font's size.</summary>
        internal int CharWidth => Math.Max(1, (Math.Abs(FHeight) + 1) / 2 + ((FStyle & TFontStyles.fsBold) != 0 ? 1 : 0));
        internal int LineHeight => Math.Abs(FHeight) + 2;
    }

    public class TBrush : TGraphicsObject
    {
        TColor FColor = TColor.clWhite; TBrushStyle FStyle = TBrushStyle.bsSolid;
        public TBitmap Bitmap;
        public TColor Color { get { return FColor; } set { if (FColor != value) { FColor = value; if (FStyle == TBrushStyle.bsClear) FStyle = TBrushStyle.bsSolid; Changed(); } } }
        public TBrushStyle Style { get { return FStyle; } set { if (FStyle != value) { FStyle = value; Changed(); } } }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TBrush b) { FColor = b.FColor; FStyle = b.FStyle; Bitmap = b.Bitmap; Changed(); return; }
            base.Assign(Source);
        }
    }

    public class TPen : TGraphicsObject
    {
        TColor FColor = TColor.clBlack; int FWidth = 1; TPenStyle FStyle; TPenMode FMode = TPenMode.pmCopy;
        public TColor Color { get { return FColor; } set { if (FColor != value) { FColor = value; Changed(); } } }
        public int Width { get { return FWidth; } set { if (FWidth != value) { FWidth = value; Changed(); } } }
        public TPenStyle Style { get { return FStyle; } set { if (FStyle != value) { FStyle = value; Changed(); } } }
        public TPenMode Mode { get { return FMode; } set { if (FMode != value) { FMode = value; Changed(); } } }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TPen p) { FColor = p.FColor; FWidth = p.FWidth; FStyle = p.FStyle; FMode = p.FMode; Changed(); return; }
            base.Assign(Source);
        }
    }

    /// <summary>One thing drawn on a canvas: what it was, where, and the text for texts.</summary>
    public class TCanvasRecord
    {
        public string Kind; public TRect Rect; public string Text; public TColor Color; public int Index = -1;
        public override string ToString() { return Kind + " " + Rect + (Text != null ? " \"" + Text + "\"" : "") + (Index >= 0 ? " #" + Index : ""); }
    }

    /// <summary>
    /// TCanvas: keeps its font, brush, pen and pen position, and records each text, fill, frame, line and image
    /// drawn on it (in Records) instead of drawing pixels. Pixels set through set_Pixels are kept.
    /// </summary>
    public class TCanvas : TPersistentObject
    {
        TFont FFont = new TFont(); TBrush FBrush = new TBrush(); TPen FPen = new TPen();
        uint FHandle; static uint NextDC = 0x40000;
        TPoint FPenPos;
        int FLockCount;
        readonly Dictionary<(int, int), TColor> FPixels = new Dictionary<(int, int), TColor>();
        public readonly List<TCanvasRecord> Records = new List<TCanvasRecord>();
        public TCanvasOrientation CanvasOrientation = TCanvasOrientation.coLeftToRight;
        public int TextFlags;
        public TCopyMode CopyMode = TCopyMode.cmSrcCopy;
        public TNotifyEvent OnChange, OnChanging;
        /// <summary>The size of what the canvas draws on (the control's client area, the bitmap).</summary>
        internal Func<TRect> GetClipRect;
        public TCanvas() { FFont.OnChange = s => Changed(); FBrush.OnChange = s => Changed(); FPen.OnChange = s => Changed(); }
        public uint Handle { get { if (FHandle == 0) { FHandle = ++NextDC; CreateHandle(); } return FHandle; } set { FHandle = value; } }
        public bool HandleAllocated() { return FHandle != 0; }
        protected internal virtual void CreateHandle() { }
        public TFont Font { get { return FFont; } set { FFont.Assign(value); } }
        public TBrush Brush { get { return FBrush; } set { FBrush.Assign(value); } }
        public TPen Pen { get { return FPen; } set { FPen.Assign(value); } }
        public TPoint PenPos { get { return FPenPos; } set { FPenPos = value; } }
        public TRect ClipRect => GetClipRect != null ? GetClipRect() : new TRect(0, 0, 0, 0);
        public bool LockCount => FLockCount > 0;
        public void Lock() { FLockCount++; }
        public void Unlock() { FLockCount--; }
        public void Refresh() { }
        protected internal virtual void Changing() { OnChanging?.Invoke(this); }
        protected internal virtual void Changed() { OnChange?.Invoke(this); }

        void Add(string Kind, TRect R, string Text = null, TColor Color = TColor.clNone, int Index = -1)
        {
            Records.Add(new TCanvasRecord { Kind = Kind, Rect = R, Text = Text, Color = Color, Index = Index });
        }
        /// <summary>The texts drawn on the canvas, in order.</summary>
        public List<TCanvasRecord> Texts() { return Records.FindAll(r => r.Kind == "Text"); }

        /// <summary>
        /// Widths are the text's length times a width taken from the font height, where VCL
        /// measures the string through GDI. For example, Height -11 gives (11 + 1) / 2 = 6 pixels
        /// per character, or 7 when bold, and a line height of 13.
        /// </summary>
        public int TextWidth(string Text) { return (Text?.Length ?? 0) * FFont.CharWidth; }
        public int TextHeight(string Text) { return FFont.LineHeight; }
        public TSize TextExtent(string Text) { return new TSize { cx = TextWidth(Text), cy = TextHeight(Text) }; }
        public void TextOut(int X, int Y, string Text) { Add("Text", new TRect(X, Y, X + TextWidth(Text), Y + TextHeight(Text)), Text, FFont.Color); FPenPos = new TPoint(X + TextWidth(Text), Y); }
        public void TextRect(TRect Rect, int X, int Y, string Text)
        {
            // the part of the text that the clipping rectangle lets through
            int visibleFrom = Math.Max(0, (Rect.Left - X + FFont.CharWidth - 1) / FFont.CharWidth);
            int visibleTo = Math.Min(Text?.Length ?? 0, Math.Max(0, (Rect.Right - X) / FFont.CharWidth));
            string shown = visibleTo > visibleFrom ? Text.Substring(visibleFrom, visibleTo - visibleFrom) : string.Empty;
            if (Rect.Bottom > Rect.Top && shown.Length > 0)
                Add("Text", new TRect(Math.Max(Rect.Left, X), Math.Max(Rect.Top, Y), Math.Min(Rect.Right, X + TextWidth(Text)), Math.Min(Rect.Bottom, Y + TextHeight(Text))), shown, FFont.Color);
        }
        /// <summary>
        /// TextFormat is ignored and the text starts at the rectangle's top-left corner, while
        /// VCL's version honours the format flags and can change Rect and Text.
        /// </summary>
        public void TextRect(ref TRect Rect, ref string Text, TTextFormats TextFormat) { TextRect(Rect, Rect.Left, Rect.Top, Text); }
        public void FillRect(TRect Rect) { if (FBrush.Style != TBrushStyle.bsClear) Add("Fill", Rect, null, FBrush.Color); }
        public void FrameRect(TRect Rect) { Add("Frame", Rect, null, FBrush.Color); }
        public void Rectangle(int X1, int Y1, int X2, int Y2) { Add("Rectangle", new TRect(X1, Y1, X2, Y2), null, FBrush.Color); }
        public void Rectangle(TRect R) { Rectangle(R.Left, R.Top, R.Right, R.Bottom); }
        public void Ellipse(int X1, int Y1, int X2, int Y2) { Add("Ellipse", new TRect(X1, Y1, X2, Y2), null, FBrush.Color); }
        public void DrawFocusRect(TRect Rect) { Add("Focus", Rect); }
        public void MoveTo(int X, int Y) { FPenPos = new TPoint(X, Y); }
        public void LineTo(int X, int Y) { Add("Line", new TRect(FPenPos.X, FPenPos.Y, X, Y), null, FPen.Color); FPenPos = new TPoint(X, Y); }
        public void Polyline(TPoint[] Points) { for (int i = 1; i < Points.Length; i++) Add("Line", new TRect(Points[i - 1].X, Points[i - 1].Y, Points[i].X, Points[i].Y), null, FPen.Color); }
        /// <summary>
        /// Records only the lines between consecutive points, with no closing edge and no fill,
        /// whereas VCL closes the outline back to the first point and fills it with the brush.
        /// </summary>
        public void Polygon(TPoint[] Points) { Polyline(Points); }
        public void Draw(int X, int Y, TGraphic Graphic) { if (Graphic != null) Add("Graphic", new TRect(X, Y, X + Graphic.Width, Y + Graphic.Height), null, TColor.clNone, (Graphic as TBitmap)?.ImageIndex ?? -1); }
        public void StretchDraw(TRect Rect, TGraphic Graphic) { if (Graphic != null) Add("Graphic", Rect, null, TColor.clNone, (Graphic as TBitmap)?.ImageIndex ?? -1); }
        /// <summary>
        /// Only text records whose top-left corner lies inside Source are copied, shifted by Dest's
        /// offset. Fills, lines and images, and any stretching between rectangles of different
        /// sizes, are not carried over, unlike VCL, which copies pixels.
        /// </summary>
        public void CopyRect(TRect Dest, TCanvas Canvas, TRect Source)
        {
            Add("Copy", Dest);
            if (Canvas == null || Canvas == this) return;
            // what was drawn in the source rectangle appears at the destination
            int dx = Dest.Left - Source.Left, dy = Dest.Top - Source.Top;
            foreach (var r in Canvas.Records.ToArray())
                if (r.Kind == "Text" && r.Rect.Left >= Source.Left && r.Rect.Top >= Source.Top && r.Rect.Left < Source.Right && r.Rect.Top < Source.Bottom)
                    Add(r.Kind, new TRect(r.Rect.Left + dx, r.Rect.Top + dy, r.Rect.Right + dx, r.Rect.Bottom + dy), r.Text, r.Color, r.Index);
        }
        /// <summary>Records an image of an image list drawn at (X, Y).</summary>
        internal void AddImage(int X, int Y, int W, int H, int Index) { Add("Image", new TRect(X, Y, X + W, Y + H), null, TColor.clNone, Index); }
        /// <summary>
        /// A pixel never set reads as the current brush colour, unlike VCL, which reads the pixel
        /// from the device.
        /// </summary>
        public TColor get_Pixels(int X, int Y) { return FPixels.TryGetValue((X, Y), out var c) ? c : FBrush.Color; }
        public void set_Pixels(int X, int Y, TColor Value) { FPixels[(X, Y)] = Value; }
    }

    public enum TCopyMode { cmSrcCopy, cmSrcAnd, cmSrcInvert, cmSrcPaint, cmMergeCopy }

    /// <summary>TGraphic: a picture with a size, loaded from and saved to streams.</summary>
    public abstract class TGraphic : TPersistentObject
    {
        public TNotifyEvent OnChange;
        protected int FWidth, FHeight;
        public bool Transparent;
        public bool Modified;
        public virtual int Width { get { return FWidth; } set { if (FWidth != value) { FWidth = value; Changed(this); } } }
        public virtual int Height { get { return FHeight; } set { if (FHeight != value) { FHeight = value; Changed(this); } } }
        public virtual bool Empty => FWidth == 0 || FHeight == 0;
        protected internal virtual void Changed(object Sender) { Modified = true; OnChange?.Invoke(this); }
        public abstract void LoadFromStream(TStream Stream);
        public abstract void SaveToStream(TStream Stream);
        public void LoadFromFile(string FileName) { var s = new TFileStream(FileName, 0); try { LoadFromStream(s); } finally { s.Free(); } }
        public void SaveToFile(string FileName) { var s = new TFileStream(FileName, 0xFFFF); try { SaveToStream(s); } finally { s.Free(); } }

        /// <summary>TGraphicClass: a graphic class, able to create an empty graphic.</summary>
        public class MetaTGraphic : TClass
        {
            public MetaTGraphic() { }
            public MetaTGraphic(Type T) : base(T) { }
            public virtual TGraphic Create() { return (TGraphic)Activator.CreateInstance(InstanceType); }
        }
    }

    /// <summary>A graphic kept as the bytes it was loaded from, with its size read from the format's header.</summary>
    public abstract class TStreamedGraphic : TGraphic
    {
        protected byte[] FData = new byte[0];
        public override void LoadFromStream(TStream Stream)
        {
            var ms = new MemoryStream();
            var buf = new byte[4096]; int n;
            while ((n = Stream.Read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            FData = ms.ToArray();
            ReadSize(FData);
            Changed(this);
        }
        public override void SaveToStream(TStream Stream) { Stream.Write(FData, 0, FData.Length); }
        protected abstract void ReadSize(byte[] Data);
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TStreamedGraphic g && g.GetType() == GetType()) { FData = (byte[])g.FData.Clone(); FWidth = g.FWidth; FHeight = g.FHeight; Changed(this); return; }
            base.Assign(Source);
        }
    }

    public class TBitmap : TStreamedGraphic
    {
        TCanvas FCanvas;
        public TColor TransparentColor = TColor.clDefault;
        public TTransparentMode TransparentMode;
        public TPixelFormat PixelFormat = TPixelFormat.pfDevice;
        public bool Monochrome;
        /// <summary>The image of an image list that the bitmap holds (GetBitmap), -1 for none.</summary>
        public int ImageIndex = -1;
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TBitmap b && b.FData.Length == 0) { FWidth = b.FWidth; FHeight = b.FHeight; ImageIndex = b.ImageIndex; TransparentColor = b.TransparentColor; Changed(this); return; }
            base.Assign(Source);
            if (Source is TBitmap b2) ImageIndex = b2.ImageIndex;
        }
        /// <summary>TBitmap's metaclass.</summary>
        public class MetaTBitmap : TGraphic.MetaTGraphic
        {
            public MetaTBitmap() : base(typeof(TBitmap)) { }
            public static MetaTBitmap Instance = new MetaTBitmap();
        }
        public TCanvas Canvas
        {
            get
            {
                if (FCanvas == null) { FCanvas = new TCanvas(); FCanvas.GetClipRect = () => new TRect(0, 0, Width, Height); }
                return FCanvas;
            }
        }
        public uint Handle => Canvas.Handle;
        protected override void ReadSize(byte[] D)
        {
            // BITMAPFILEHEADER (14 bytes), then the BITMAPINFOHEADER's width and height
            if (D.Length >= 26 && D[0] == 'B' && D[1] == 'M') { FWidth = BitConverter.ToInt32(D, 18); FHeight = Math.Abs(BitConverter.ToInt32(D, 22)); }
        }
        /// <summary>Loads a bitmap resource embedded in the assembly under the name; a missing one is a blank placeholder of 16x16 pixels.</summary>
        public void LoadFromResourceName(System.Reflection.Assembly Instance, string ResName)
        {
            Stream s = null;
            if (Instance != null)
                foreach (var n in Instance.GetManifestResourceNames())
                    if (n.Equals(ResName, StringComparison.OrdinalIgnoreCase) || n.EndsWith("." + ResName + ".bmp", StringComparison.OrdinalIgnoreCase) || n.EndsWith("." + ResName, StringComparison.OrdinalIgnoreCase))
                    { s = Instance.GetManifestResourceStream(n); break; }
            if (s != null) { var ts = new TStreamAdapter(s); LoadFromStream(ts); return; }
            // A missing resource gives a blank 16x16 bitmap here, while VCL raises an exception.
            FWidth = 16; FHeight = 16; Changed(this);
        }
        public void LoadFromResourceName(string ResName, string BaseName, System.Reflection.Assembly ResourceAssembly, System.Globalization.CultureInfo Culture) { LoadFromResourceName(ResourceAssembly, ResName); }
        public void Dormant() { }
        public void FreeImage() { }
    }

    public class TIcon : TStreamedGraphic
    {
        /// <summary>TIcon's metaclass.</summary>
        public class MetaTIcon : TGraphic.MetaTGraphic
        {
            public MetaTIcon() : base(typeof(TIcon)) { }
            public static MetaTIcon Instance = new MetaTIcon();
        }
        protected override void ReadSize(byte[] D)
        {
            // ICONDIR, then the first ICONDIRENTRY: width and height bytes, 0 meaning 256
            if (D.Length >= 8) { FWidth = D[6] == 0 ? 256 : D[6]; FHeight = D[7] == 0 ? 256 : D[7]; }
        }
    }

    public class TMetafile : TStreamedGraphic
    {
        /// <summary>TMetafile's metaclass.</summary>
        public class MetaTMetafile : TGraphic.MetaTGraphic
        {
            public MetaTMetafile() : base(typeof(TMetafile)) { }
            public static MetaTMetafile Instance = new MetaTMetafile();
        }
        protected override void ReadSize(byte[] D)
        {
            // placeable metafile header: key, handle, then the bounding box in units of Inch per inch
            if (D.Length >= 16)
            {
                int l = BitConverter.ToInt16(D, 6), t = BitConverter.ToInt16(D, 8), r = BitConverter.ToInt16(D, 10), b = BitConverter.ToInt16(D, 12);
                int inch = BitConverter.ToUInt16(D, 14); if (inch == 0) inch = 1440;
                FWidth = (r - l) * 96 / inch; FHeight = (b - t) * 96 / inch;
            }
        }
    }

    /// <summary>TPicture: holds one graphic of any class.</summary>
    public class TPicture : TPersistentObject
    {
        TGraphic FGraphic;
        public TNotifyEvent OnChange;
        public TGraphic Graphic
        {
            get { return FGraphic; }
            set
            {
                if (value == FGraphic) return;
                TGraphic g = null;
                if (value != null) { g = (TGraphic)Activator.CreateInstance(value.GetType()); g.Assign(value); g.OnChange = s => Changed(); }
                FGraphic = g; Changed();
            }
        }
        public TBitmap Bitmap
        {
            get { if (!(FGraphic is TBitmap)) { FGraphic = new TBitmap(); FGraphic.OnChange = s => Changed(); } return (TBitmap)FGraphic; }
            set { Graphic = value; }
        }
        public int Width => FGraphic?.Width ?? 0;
        public int Height => FGraphic?.Height ?? 0;
        void Changed() { OnChange?.Invoke(this); }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source == null) { Graphic = null; return; }
            if (Source is TPicture p) { Graphic = p.Graphic; return; }
            if (Source is TGraphic g) { Graphic = g; return; }
            base.Assign(Source);
        }
    }

    /// <summary>TImageList (TCustomImageList): a list of images of one size, drawn by index.</summary>
    public class TImageList : TComponent
    {
        readonly List<TBitmap> FImages = new List<TBitmap>();
        int FWidth = 16, FHeight = 16;
        public TColor BkColor = TColor.clNone;
        public TColor BlendColor = TColor.clNone;
        public TDrawingStyle DrawingStyle = TDrawingStyle.dsNormal;
        public TImageType ImageType = TImageType.itImage;
        public bool Masked = true;
        public TNotifyEvent OnChange;
        public TImageList(Component AOwner) : base(AOwner) { }
        public TImageList(int AWidth, int AHeight, TImageType AType = TImageType.itImage) : base(null) { FWidth = AWidth; FHeight = AHeight; ImageType = AType; }
        public int Width { get { return FWidth; } set { if (value != FWidth) { FWidth = value; Clear(); } } }
        public int Height { get { return FHeight; } set { if (value != FHeight) { FHeight = value; Clear(); } } }
        public int Count => FImages.Count;
        void Change() { OnChange?.Invoke(this); }
        /// <summary>Adds the images of a strip bitmap, one each Width pixels.</summary>
        public int Add(TBitmap Image, TBitmap Mask)
        {
            // Only blank bitmaps of the list's size are added, and the pixels of Image and Mask
            // are not copied as VCL does. For example, a strip 48 pixels wide with Width 16 adds 3
            // empty images.
            int first = FImages.Count;
            int n = Image == null ? 0 : Math.Max(1, Image.Width / Math.Max(1, FWidth));
            for (int i = 0; i < n; i++) { var b = new TBitmap(); b.Width = FWidth; b.Height = FHeight; FImages.Add(b); }
            Change();
            return n == 0 ? -1 : first;
        }
        /// <summary>
        /// MaskColor is ignored, where VCL uses it to build the image's mask.
        /// </summary>
        public int AddMasked(TBitmap Image, TColor MaskColor) { return Add(Image, null); }
        /// <summary>
        /// Value and Index are ignored and a blank image is added, where VCL copies that image from
        /// the other list.
        /// </summary>
        public int AddImage(TImageList Value, int Index) { var b = new TBitmap(); b.Width = FWidth; b.Height = FHeight; FImages.Add(b); Change(); return FImages.Count - 1; }
        public void Delete(int Index) { FImages.RemoveAt(Index); Change(); }
        public void Clear() { FImages.Clear(); Change(); }
        /// <summary>
        /// Only the size and ImageIndex are set and no pixels are copied, unlike VCL.
        /// </summary>
        public void GetBitmap(int Index, TBitmap Image) { Image.Width = FWidth; Image.Height = FHeight; Image.ImageIndex = Index; }
        /// <summary>Draws image Index at (X, Y): the canvas records it.</summary>
        public void Draw(TCanvas Canvas, int X, int Y, int Index, bool Enabled = true)
        {
            // Enabled and the drawing style are ignored, where VCL draws a disabled image greyed.
            if (Index >= 0 && Index < FImages.Count) Canvas.AddImage(X, Y, FWidth, FHeight, Index);
        }
        public void Draw(TCanvas Canvas, int X, int Y, int Index, TDrawingStyle ADrawingStyle, TImageType AImageType, bool Enabled = true) { Draw(Canvas, X, Y, Index, Enabled); }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TImageList l) { FWidth = l.FWidth; FHeight = l.FHeight; FImages.Clear(); foreach (var b in l.FImages) { var c = new TBitmap(); c.Width = b.Width; c.Height = b.Height; FImages.Add(c); } Change(); return; }
            base.Assign(Source);
        }
    }

    /// <summary>A theme part: which element, in which state.</summary>
    public struct TThemedElementDetails { public int Element, Part, State; }
    public enum TThemedHeader { thHeaderDontCare, thHeaderRoot, thHeaderItemNormal, thHeaderItemHot, thHeaderItemPressed, thHeaderItemLeftNormal, thHeaderItemLeftHot, thHeaderItemLeftPressed, thHeaderItemRightNormal, thHeaderItemRightHot, thHeaderItemRightPressed, thHeaderSortArrowSortedUp, thHeaderSortArrowSortedDown }
    public enum TThemedButton { tbButtonDontCare, tbButtonRoot, tbPushButtonNormal, tbPushButtonHot, tbPushButtonPressed, tbPushButtonDisabled, tbPushButtonDefaulted, tbRadioButtonUncheckedNormal, tbRadioButtonUncheckedHot, tbRadioButtonUncheckedPressed, tbRadioButtonUncheckedDisabled, tbRadioButtonCheckedNormal, tbRadioButtonCheckedHot, tbRadioButtonCheckedPressed, tbRadioButtonCheckedDisabled, tbCheckBoxUncheckedNormal, tbCheckBoxUncheckedHot, tbCheckBoxUncheckedPressed, tbCheckBoxUncheckedDisabled, tbCheckBoxCheckedNormal, tbCheckBoxCheckedHot, tbCheckBoxCheckedPressed, tbCheckBoxCheckedDisabled, tbCheckBoxMixedNormal, tbCheckBoxMixedHot, tbCheckBoxMixedPressed, tbCheckBoxMixedDisabled, tbGroupBoxNormal, tbGroupBoxDisabled, tbUserButton }
    public enum TThemedTab { ttTabDontCare, ttTabRoot, ttTabItemNormal, ttTabItemHot, ttTabItemSelected, ttTabItemDisabled, ttTabItemFocused, ttTabItemLeftEdgeNormal, ttTabItemLeftEdgeHot, ttTabItemLeftEdgeSelected, ttTabItemLeftEdgeDisabled, ttTabItemLeftEdgeFocused, ttTabItemRightEdgeNormal, ttTabItemRightEdgeHot, ttTabItemRightEdgeSelected, ttTabItemRightEdgeDisabled, ttTabItemRightEdgeFocused, ttTabItemBothEdgeNormal, ttTabItemBothEdgeHot, ttTabItemBothEdgeSelected, ttTabItemBothEdgeDisabled, ttTabItemBothEdgeFocused, ttTopTabItemNormal, ttTopTabItemHot, ttTopTabItemSelected, ttTopTabItemDisabled, ttTopTabItemFocused, ttPane, ttBody }
    public enum TThemedComboBox { tcComboBoxDontCare, tcComboBoxRoot, tcDropDownButtonNormal, tcDropDownButtonHot, tcDropDownButtonPressed, tcDropDownButtonDisabled }
    public enum TThemedScrollBar { tsScrollBarDontCare, tsScrollBarRoot, tsArrowBtnUpNormal, tsArrowBtnUpHot, tsArrowBtnUpPressed, tsArrowBtnUpDisabled, tsArrowBtnDownNormal, tsArrowBtnDownHot, tsArrowBtnDownPressed, tsArrowBtnDownDisabled, tsArrowBtnLeftNormal, tsArrowBtnLeftHot, tsArrowBtnLeftPressed, tsArrowBtnLeftDisabled, tsArrowBtnRightNormal, tsArrowBtnRightHot, tsArrowBtnRightPressed, tsArrowBtnRightDisabled }
    public enum TThemedTreeview { ttTreeviewDontCare, ttTreeviewRoot, ttItemNormal, ttItemHot, ttItemSelected, ttItemDisabled, ttItemSelectedNotFocus, ttGlyphClosed, ttGlyphOpened, ttBranch }

    /// <summary>The theme engine: says whether themes are on, and draws theme parts (plainly: nothing).</summary>
    public class TThemeServices
    {
        /// <summary>The host: visual styles on, as for a program with common controls 6.0 on Windows XP (the default); false is a program without the common controls 6 manifest: themes off, common controls 5.81.</summary>
        public static bool VisualStyles { get; set; } = true;
        /// <summary>Whether visual styles are on (see VisualStyles); theme parts draw nothing.</summary>
        public bool ThemesEnabled => VisualStyles;
        /// <summary>
        /// Always true, while VCL reports whether the theme library can be used on the system.
        /// </summary>
        public bool ThemesAvailable => true;
        static TThemedElementDetails D(int Element, int Value) { return new TThemedElementDetails { Element = Element, Part = Value, State = Value }; }
        public TThemedElementDetails GetElementDetails(TThemedHeader Detail) { return D(1, (int)Detail); }
        public TThemedElementDetails GetElementDetails(TThemedButton Detail) { return D(2, (int)Detail); }
        public TThemedElementDetails GetElementDetails(TThemedTab Detail) { return D(3, (int)Detail); }
        public TThemedElementDetails GetElementDetails(TThemedComboBox Detail) { return D(4, (int)Detail); }
        public TThemedElementDetails GetElementDetails(TThemedScrollBar Detail) { return D(5, (int)Detail); }
        public TThemedElementDetails GetElementDetails(TThemedTreeview Detail) { return D(6, (int)Detail); }
        /// <summary>
        /// Draws nothing, where VCL paints the part through the Windows theme API.
        /// </summary>
        public void DrawElement(uint DC, TThemedElementDetails Details, TRect R) { }
        public void DrawElement(uint DC, TThemedElementDetails Details, TRect R, TRect ClipRect) { }
        public void DrawEdge(uint DC, TThemedElementDetails Details, TRect R, uint Edge, uint Flags) { }
        /// <summary>
        /// Insets by a fixed 2 pixels on each side, whereas VCL asks the theme for the part's
        /// content rectangle.
        /// </summary>
        public TRect ContentRect(uint DC, TThemedElementDetails Details, TRect BoundingRect) { var r = BoundingRect; r.Left += 2; r.Top += 2; r.Right -= 2; r.Bottom -= 2; return r; }
        public void DrawParentBackground(uint Window, uint Target, TThemedElementDetails Details, bool OnlyIfTransparent) { }
        /// <summary>
        /// Always false, while VCL asks the theme whether the part has transparent areas.
        /// </summary>
        public bool HasTransparentParts(TThemedElementDetails Details) { return false; }
    }
}

namespace Borland.Vcl.Units
{
    /// <summary>The Graphics unit: colour constants and conversions.</summary>
    public sealed class Graphics
    {
        public const TColor clBlack = TColor.clBlack, clMaroon = TColor.clMaroon, clGreen = TColor.clGreen, clOlive = TColor.clOlive, clNavy = TColor.clNavy,
            clPurple = TColor.clPurple, clTeal = TColor.clTeal, clGray = TColor.clGray, clSilver = TColor.clSilver, clRed = TColor.clRed, clLime = TColor.clLime,
            clYellow = TColor.clYellow, clBlue = TColor.clBlue, clFuchsia = TColor.clFuchsia, clAqua = TColor.clAqua, clWhite = TColor.clWhite,
            clWindow = TColor.clWindow, clWindowText = TColor.clWindowText, clBtnFace = TColor.clBtnFace, clBtnShadow = TColor.clBtnShadow,
            clBtnHighlight = TColor.clBtnHighlight, clBtnText = TColor.clBtnText, clGrayText = TColor.clGrayText, clHighlight = TColor.clHighlight,
            clHighlightText = TColor.clHighlightText, clInfoBk = TColor.clInfoBk, clInfoText = TColor.clInfoText, cl3DDkShadow = TColor.cl3DDkShadow,
            cl3DLight = TColor.cl3DLight, clHotLight = TColor.clHotLight, clNone = TColor.clNone, clDefault = TColor.clDefault;

        static readonly int[] SysColors = {
            0xC8C8C8, 0x000000, 0xD1B499, 0xDBCDBF, 0xF0F0F0, 0xFFFFFF, 0x646464, 0x000000, 0x000000, 0x000000, 0xB4B4B4, 0xFCF7F4,
            0xABABAB, 0xFF9933, 0xFFFFFF, 0xD8E9EC, 0x99A8AC, 0x6D6D6D, 0x000000, 0x544E43, 0xFFFFFF, 0x404040, 0xE3E3E3, 0x000000,
            0xE1FFFF, 0x000000, 0xCC6600, 0xEAD1B9, 0xF2E4D7, 0xFF9933, 0xF0F0F0 };

        /// <summary>The RGB value of a colour, system colours resolved to the standard scheme.</summary>
        public static int ColorToRGB(TColor Color)
        {
            int c = (int)Color;
            // System colours come from this fixed table, where VCL asks Windows for the current
            // value. For example, clBtnFace (0xFF00000F) has low byte 15 and gives the table's
            // sixteenth entry.
            if (c < 0) { int i = c & 0xFF; return i < SysColors.Length ? SysColors[i] : 0; }
            return c;
        }
        public static string ColorToString(TColor Color) { return Enum.IsDefined(typeof(TColor), Color) ? Color.ToString() : "$" + ((int)Color).ToString("X8"); }
    }

    /// <summary>The Themes unit.</summary>
    public sealed class Themes
    {
        static readonly TThemeServices FThemeServices = new TThemeServices();
        public static TThemeServices ThemeServices() { return FThemeServices; }
    }

    public sealed class ImgList { }
}
