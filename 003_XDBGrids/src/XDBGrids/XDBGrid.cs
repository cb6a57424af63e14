/*
 * Exposes the data-aware grid TXDBGrid, which adds no grid logic of its own: its properties,
 * stored_ queries and event accessors re-declare members of TXCustomDBGrid with new and pass
 * reads, writes and handler changes straight to base. The only member that answers for itself is
 * stored_Columns, which returns false. The re-declarations add designer metadata (Browsable and
 * DefaultValue attributes) and Synchronized locking on the event accessors. A static constructor
 * forces the Units.XDBGrids type initializer to run before first use. The nested MetaTXDBGrid
 * metaclass lets code that holds only a metaclass reference create TXDBGrid instances through its
 * virtual Create.
 */
using System;
using Borland.Vcl;
namespace XDBGrids
{
	#pragma warning disable 1591

	[Borland.Delphi.TUnitNameAttribute("XDBGrids")]
	public class TXDBGrid : XDBGrids.TXCustomDBGrid
	{
		/// <summary>
		/// Hidden from the property grid and read-only. The getter returns whatever base.Canvas
		/// yields, without wrapping it. Because this new property has no setter, assigning Canvas
		/// through a TXDBGrid-typed reference is a compile error, even if the base property were
		/// writable.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(false)]
		public new Borland.Vcl.TCanvas Canvas
		{
			get
			{
				Borland.Vcl.TCanvas Result;
				Result = base.Canvas;
				return Result;
			}
			
		}
		
		
		/// <summary>
		/// Every property in this class that has a stored_ companion carries neither Browsable nor
		/// DefaultValue, and every property without attributes has one. There are thirteen such
		/// pairs, FillerColor being the first. Reads and writes go to base.FillerColor with no
		/// conversion in between.
		/// </summary>
		public new Borland.Vcl.TColor FillerColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.FillerColor;
				return Result;
			}
			set
			{
				base.FillerColor = value;
			}
			
		}
		
		/// <summary>
		/// Returns exactly what base.stored_FillerColor() answers. Because it hides rather than
		/// overrides, a call made through a TXCustomDBGrid reference binds to the base method
		/// directly; both routes give the same result, so callers see no difference.
		/// </summary>
		public new bool stored_FillerColor() 
		{
			bool Result;
			Result = base.stored_FillerColor();
			return Result;
		}
		
		
		/// <summary>
		/// Browsable(true) makes designers list GridStyle. The setter forwards value unchanged, so
		/// any check of the style and any repaint it triggers happen inside the base setter.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TXGridStyle GridStyle
		{
			get
			{
				XDBGrids.TXGridStyle Result;
				Result = base.GridStyle;
				return Result;
			}
			set
			{
				base.GridStyle = value;
			}
			
		}
		
		
		/// <summary>
		/// Hidden from designers and given only a getter here. It reads through GetManageGrid
		/// rather than touching base.ManageGrid directly, so the property and the internal helper
		/// always agree.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(false)]
		public new XDBGrids.TXCustomDBGrid ManageGrid
		{
			get
			{
				XDBGrids.TXCustomDBGrid Result;
				Result = GetManageGrid();
				return Result;
			}
			
		}
		
		
		/// <summary>
		/// Internal, so other types in this assembly can read base.ManageGrid through a TXDBGrid
		/// without going through the public property. It does no null check: whatever the base
		/// returns, including null, reaches the caller as is.
		/// </summary>
		internal XDBGrids.TXCustomDBGrid GetManageGrid() 
		{
			XDBGrids.TXCustomDBGrid Result;
			Result = base.ManageGrid;
			return Result;
		}
		
		
		/// <summary>
		/// DefaultValueAttribute only tells designers and serializers which value counts as the
		/// default, for example to decide whether to write the property out or to show it as
		/// changed. It never assigns that value, so a new grid starts with whatever
		/// TXCustomDBGrid's constructor sets.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 23)]
		public new XDBGrids.TXHintOptions HintOptions
		{
			get
			{
				XDBGrids.TXHintOptions Result;
				Result = base.HintOptions;
				return Result;
			}
			set
			{
				base.HintOptions = value;
			}
			
		}
		
		
		/// <summary>
		/// A plain string pass-through: null or an empty string goes to base.IndicatorHint exactly
		/// as given, and the getter returns the base's current value.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.String IndicatorHint
		{
			get
			{
				System.String Result;
				Result = base.IndicatorHint;
				return Result;
			}
			set
			{
				base.IndicatorHint = value;
			}
			
		}
		
		
		/// <summary>
		/// The image list reference is handed to the base setter. Whether the base keeps it, copies
		/// it or watches it for removal is decided there; TXDBGrid keeps no reference of its own.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TImageList IndicatorImages
		{
			get
			{
				Borland.Vcl.TImageList Result;
				Result = base.IndicatorImages;
				return Result;
			}
			set
			{
				base.IndicatorImages = value;
			}
			
		}
		
		
		/// <summary>
		/// Like the other popup menu properties (FillerPopupMenu, PopupMenu), this only forwards
		/// the reference. Null is passed through unchanged.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TPopupMenu IndicatorPopupMenu
		{
			get
			{
				Borland.Vcl.TPopupMenu Result;
				Result = base.IndicatorPopupMenu;
				return Result;
			}
			set
			{
				base.IndicatorPopupMenu = value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat 20 as the default width. A width of 0, a negative number or a very large
		/// one all reach base.IndicatorWidth unfiltered, so any limit is enforced by the base
		/// setter.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(20)]
		public new System.Int32 IndicatorWidth
		{
			get
			{
				System.Int32 Result;
				Result = base.IndicatorWidth;
				return Result;
			}
			set
			{
				base.IndicatorWidth = value;
			}
			
		}
		
		
		/// <summary>
		/// Typed as TXCustomDBGrid, so any grid from that hierarchy, including another TXDBGrid,
		/// can be assigned. This layer does not reject null or this same grid as its own master;
		/// such checks, if any, belong to base.MasterGrid.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TXCustomDBGrid MasterGrid
		{
			get
			{
				XDBGrids.TXCustomDBGrid Result;
				Result = base.MasterGrid;
				return Result;
			}
			set
			{
				base.MasterGrid = value;
			}
			
		}
		
		
		/// <summary>
		/// A string with no attributes, paired with stored_OrderFields below. Whatever format the
		/// base expects for the field list, this property passes the text through without parsing
		/// it.
		/// </summary>
		public new System.String OrderFields
		{
			get
			{
				System.String Result;
				Result = base.OrderFields;
				return Result;
			}
			set
			{
				base.OrderFields = value;
			}
			
		}
		
		/// <summary>
		/// Forwards to base.stored_OrderFields(), so whether OrderFields counts as stored depends
		/// entirely on the base's current state.
		/// </summary>
		public new bool stored_OrderFields() 
		{
			bool Result;
			Result = base.stored_OrderFields();
			return Result;
		}
		
		
		/// <summary>
		/// The attribute order differs from its neighbours, which has no effect. The default is
		/// given as the short value 15; as with every DefaultValue here, it is only metadata and
		/// does not set ResizeOptions.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) 15)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TXResizeOptions ResizeOptions
		{
			get
			{
				XDBGrids.TXResizeOptions Result;
				Result = base.ResizeOptions;
				return Result;
			}
			set
			{
				base.ResizeOptions = value;
			}
			
		}
		
		
		/// <summary>
		/// Title images and title markers, declared next, are two separate image list properties.
		/// Setting one does not affect the other here.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TImageList TitleImages
		{
			get
			{
				Borland.Vcl.TImageList Result;
				Result = base.TitleImages;
				return Result;
			}
			set
			{
				base.TitleImages = value;
			}
			
		}
		
		
		/// <summary>
		/// Forwards to base.TitleMarkers. Assigning the same list used for TitleImages is not
		/// prevented by this class.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TImageList TitleMarkers
		{
			get
			{
				Borland.Vcl.TImageList Result;
				Result = base.TitleMarkers;
				return Result;
			}
			set
			{
				base.TitleMarkers = value;
			}
			
		}
		
		
		/// <summary>
		/// An unattributed property paired with stored_Anchors. The anchors set goes to the base
		/// whole, so changing one anchor means reading Anchors, altering the set and writing it
		/// back.
		/// </summary>
		public new Borland.Vcl.TAnchors Anchors
		{
			get
			{
				Borland.Vcl.TAnchors Result;
				Result = base.Anchors;
				return Result;
			}
			set
			{
				base.Anchors = value;
			}
			
		}
		
		public new bool stored_Anchors() 
		{
			bool Result;
			Result = base.stored_Anchors();
			return Result;
		}
		
		
		/// <summary>
		/// The default is recorded as the short value 0. ParentBiDiMode, further down, is a
		/// separate property; the two setters here do not touch each other.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new Borland.Vcl.TBiDiMode BiDiMode
		{
			get
			{
				Borland.Vcl.TBiDiMode Result;
				Result = base.BiDiMode;
				return Result;
			}
			set
			{
				base.BiDiMode = value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat the short value 1 as the default border style. The setter adds no
		/// repaint or resize step of its own.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 1)]
		public new Borland.Vcl.TBorderStyle BorderStyle
		{
			get
			{
				Borland.Vcl.TBorderStyle Result;
				Result = base.BorderStyle;
				return Result;
			}
			set
			{
				base.BorderStyle = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_Color. Other colour properties here (FixedColor, EditorColor,
		/// SelectCellColor and so on) are independent members, so setting Color does not change
		/// them at this level.
		/// </summary>
		public new Borland.Vcl.TColor Color
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.Color;
				return Result;
			}
			set
			{
				base.Color = value;
			}
			
		}
		
		public new bool stored_Color() 
		{
			bool Result;
			Result = base.stored_Color();
			return Result;
		}
		
		
		/// <summary>
		/// The column collection is returned by reference from the base. Callers who add, remove or
		/// edit columns through it change the grid's own collection, not a copy made here.
		/// </summary>
		public new XDBGrids.TXDBGridColumns Columns
		{
			get
			{
				XDBGrids.TXDBGridColumns Result;
				Result = base.Columns;
				return Result;
			}
			set
			{
				base.Columns = value;
			}
			
		}
		
		/// <summary>
		/// The only member in this class that does not consult the base: it returns the constant
		/// false whatever the grid's state. Any code that asks this method whether Columns is
		/// stored always gets false from a TXDBGrid, while a call through a TXCustomDBGrid
		/// reference reaches the base version instead.
		/// </summary>
		public new bool stored_Columns() 
		{
			bool Result;
			Result = false;
			return Result;
		}
		
		
		/// <summary>
		/// Browsable and forwarded. The size constraints object comes back by reference from
		/// base.Constraints.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TSizeConstraints Constraints
		{
			get
			{
				Borland.Vcl.TSizeConstraints Result;
				Result = base.Constraints;
				return Result;
			}
			set
			{
				base.Constraints = value;
			}
			
		}
		
		
		/// <summary>
		/// Ctl3D and ParentCtl3D, further down, each have their own stored_ method. Both forward
		/// independently; this class does not keep them consistent.
		/// </summary>
		public new bool Ctl3D
		{
			get
			{
				bool Result;
				Result = base.Ctl3D;
				return Result;
			}
			set
			{
				base.Ctl3D = value;
			}
			
		}
		
		public new bool stored_Ctl3D() 
		{
			bool Result;
			Result = base.stored_Ctl3D();
			return Result;
		}
		
		
		/// <summary>
		/// A bool property whose DefaultValue is given as the short value -1. The attribute only
		/// informs designers; the getter returns whatever base.Ctl3DAuto holds.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		public new bool Ctl3DAuto
		{
			get
			{
				bool Result;
				Result = base.Ctl3DAuto;
				return Result;
			}
			set
			{
				base.Ctl3DAuto = value;
			}
			
		}
		
		
		/// <summary>
		/// The grid's data link is entirely the base's concern. Assigning null or switching to
		/// another data source goes to base.DataSource with no step here to refresh columns or
		/// selection.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TDataSource DataSource
		{
			get
			{
				Borland.Vcl.TDataSource Result;
				Result = base.DataSource;
				return Result;
			}
			set
			{
				base.DataSource = value;
			}
			
		}
		
		
		/// <summary>
		/// A plain bool pass-through, browsable, with DefaultValue given as a short. When
		/// DefaultDrawing is off, the painting events forwarded further down become relevant, but
		/// that coupling is handled by the base, not here.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new bool DefaultDrawing
		{
			get
			{
				bool Result;
				Result = base.DefaultDrawing;
				return Result;
			}
			set
			{
				base.DefaultDrawing = value;
			}
			
		}
		
		
		/// <summary>
		/// Forwarded to base.DoubleBuffered. The setter here does not force a repaint.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		public new bool DoubleBuffered
		{
			get
			{
				bool Result;
				Result = base.DoubleBuffered;
				return Result;
			}
			set
			{
				base.DoubleBuffered = value;
			}
			
		}
		
		
		/// <summary>
		/// The default drag cursor is recorded as the short value -12. DragCursor, DragKind and
		/// DragMode are three independent pass-throughs; setting one does not change the others.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) (-12))]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TCursor DragCursor
		{
			get
			{
				Borland.Vcl.TCursor Result;
				Result = base.DragCursor;
				return Result;
			}
			set
			{
				base.DragCursor = value;
			}
			
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new Borland.Vcl.TDragKind DragKind
		{
			get
			{
				Borland.Vcl.TDragKind Result;
				Result = base.DragKind;
				return Result;
			}
			set
			{
				base.DragKind = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TDragMode DragMode
		{
			get
			{
				Borland.Vcl.TDragMode Result;
				Result = base.DragMode;
				return Result;
			}
			set
			{
				base.DragMode = value;
			}
			
		}
		
		
		/// <summary>
		/// The cast to bool leaves value unchanged, so the setter is a plain forward to
		/// base.DragRows.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new bool DragRows
		{
			get
			{
				bool Result;
				Result = base.DragRows;
				return Result;
			}
			set
			{
				base.DragRows = (bool) value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat 536870911 as the default editor colour. StripeColor, further down,
		/// carries the same number, but the two are separate base members.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(536870911)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TColor EditorColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.EditorColor;
				return Result;
			}
			set
			{
				base.EditorColor = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_Enabled. Disabling the grid through this property involves nothing
		/// beyond the base setter.
		/// </summary>
		public new bool Enabled
		{
			get
			{
				bool Result;
				Result = base.Enabled;
				return Result;
			}
			set
			{
				base.Enabled = (bool) value;
			}
			
		}
		
		public new bool stored_Enabled() 
		{
			bool Result;
			Result = base.stored_Enabled();
			return Result;
		}
		
		
		/// <summary>
		/// A System.Boolean with its default given as the short value -1. FillerButton, FillerHint,
		/// FillerIndex, FillerPopupMenu and FillerColor are five separate forwards to matching base
		/// members.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Boolean FillerButton
		{
			get
			{
				System.Boolean Result;
				Result = base.FillerButton;
				return Result;
			}
			set
			{
				base.FillerButton = value;
			}
			
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.String FillerHint
		{
			get
			{
				System.String Result;
				Result = base.FillerHint;
				return Result;
			}
			set
			{
				base.FillerHint = value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat -7 as the default. Any integer is forwarded unchanged, so whatever that
		/// index refers to is checked, if at all, in base.FillerIndex.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(-7)]
		public new System.Int32 FillerIndex
		{
			get
			{
				System.Int32 Result;
				Result = base.FillerIndex;
				return Result;
			}
			set
			{
				base.FillerIndex = value;
			}
			
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TPopupMenu FillerPopupMenu
		{
			get
			{
				Borland.Vcl.TPopupMenu Result;
				Result = base.FillerPopupMenu;
				return Result;
			}
			set
			{
				base.FillerPopupMenu = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is the plain int -16777201 rather than a short, since TColor values here are
		/// written as full integers. The setter forwards it unchanged.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(-16777201)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TColor FixedColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.FixedColor;
				return Result;
			}
			set
			{
				base.FixedColor = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is 0. A negative or too-large count is not clamped here; base.FixedCols
		/// decides how to treat it.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Int32 FixedCols
		{
			get
			{
				System.Int32 Result;
				Result = base.FixedCols;
				return Result;
			}
			set
			{
				base.FixedCols = value;
			}
			
		}
		
		
		/// <summary>
		/// FixedStyle, FixedTheme and FocusRect, declared here and next, are enumerated settings
		/// forwarded to the base, with DefaultValue given as short values 0, 1 and 0 in that order.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new XDBGrids.TFixedStyle FixedStyle
		{
			get
			{
				XDBGrids.TFixedStyle Result;
				Result = base.FixedStyle;
				return Result;
			}
			set
			{
				base.FixedStyle = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute((short) 1)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TFixedTheme FixedTheme
		{
			get
			{
				XDBGrids.TFixedTheme Result;
				Result = base.FixedTheme;
				return Result;
			}
			set
			{
				base.FixedTheme = value;
			}
			
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new XDBGrids.TFocusRect FocusRect
		{
			get
			{
				XDBGrids.TFocusRect Result;
				Result = base.FocusRect;
				return Result;
			}
			set
			{
				base.FocusRect = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_Font. The setter passes the TFont reference on; whether the base
		/// copies its settings or keeps the reference is decided there. HeaderFont and TitleFont
		/// are separate font members.
		/// </summary>
		public new Borland.Vcl.TFont Font
		{
			get
			{
				Borland.Vcl.TFont Result;
				Result = base.Font;
				return Result;
			}
			set
			{
				base.Font = value;
			}
			
		}
		
		public new bool stored_Font() 
		{
			bool Result;
			Result = base.stored_Font();
			return Result;
		}
		
		
		/// <summary>
		/// Paired with stored_HeaderColor. It has no link to HeaderFont or HeaderLinesCount at this
		/// level.
		/// </summary>
		public new Borland.Vcl.TColor HeaderColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.HeaderColor;
				return Result;
			}
			set
			{
				base.HeaderColor = value;
			}
			
		}
		
		public new bool stored_HeaderColor() 
		{
			bool Result;
			Result = base.stored_HeaderColor();
			return Result;
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TFont HeaderFont
		{
			get
			{
				Borland.Vcl.TFont Result;
				Result = base.HeaderFont;
				return Result;
			}
			set
			{
				base.HeaderFont = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is 1. Together with LinesCount and TitleLinesCount, each line count is
		/// forwarded on its own; changing one does not adjust the others here.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(1)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Int32 HeaderLinesCount
		{
			get
			{
				System.Int32 Result;
				Result = base.HeaderLinesCount;
				return Result;
			}
			set
			{
				base.HeaderLinesCount = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_Hint. The grid-wide hint, IndicatorHint and FillerHint are three
		/// distinct strings in the base.
		/// </summary>
		public new System.String Hint
		{
			get
			{
				System.String Result;
				Result = base.Hint;
				return Result;
			}
			set
			{
				base.Hint = value;
			}
			
		}
		
		public new bool stored_Hint() 
		{
			bool Result;
			Result = base.stored_Hint();
			return Result;
		}
		
		
		/// <summary>
		/// The default is recorded as the short value 0. The enumerated value is forwarded without
		/// conversion.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.THotButtons HotButtons
		{
			get
			{
				XDBGrids.THotButtons Result;
				Result = base.HotButtons;
				return Result;
			}
			set
			{
				base.HotButtons = value;
			}
			
		}
		
		
		/// <summary>
		/// ImeMode and ImeName, next, are forwarded independently.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 3)]
		public new Borland.Vcl.TImeMode ImeMode
		{
			get
			{
				Borland.Vcl.TImeMode Result;
				Result = base.ImeMode;
				return Result;
			}
			set
			{
				base.ImeMode = value;
			}
			
		}
		
		
		/// <summary>
		/// TImeNameAttribute is applied three times: to the property, to the getter's return value
		/// and to the setter's parameter. Each accessor therefore carries it in its own metadata,
		/// while the value itself still passes straight between caller and base.ImeName.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[Borland.Vcl.TImeNameAttribute()]
		public new System.String ImeName
		{
			[return: Borland.Vcl.TImeNameAttribute()]
			get
			{
				System.String Result;
				Result = base.ImeName;
				return Result;
			}
			[param: Borland.Vcl.TImeNameAttribute()]
			set
			{
				base.ImeName = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is 1. LinesCountMin and LinesCountMax, next, bound this value only as far as
		/// the base enforces them; this setter passes any integer through.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(1)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Int32 LinesCount
		{
			get
			{
				System.Int32 Result;
				Result = base.LinesCount;
				return Result;
			}
			set
			{
				base.LinesCount = value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat -1 as the default. Setting LinesCountMax below LinesCountMin is not
		/// rejected here, since each setter forwards on its own; for example, Min 3 and Max 2 both
		/// reach the base as written.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(-1)]
		public new System.Int32 LinesCountMax
		{
			get
			{
				System.Int32 Result;
				Result = base.LinesCountMax;
				return Result;
			}
			set
			{
				base.LinesCountMax = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is 1. Like LinesCountMax, this writes straight through, so the order in
		/// which Min and Max are set makes no difference at this level.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(1)]
		public new System.Int32 LinesCountMin
		{
			get
			{
				System.Int32 Result;
				Result = base.LinesCountMin;
				return Result;
			}
			set
			{
				base.LinesCountMin = value;
			}
			
		}
		
		
		/// <summary>
		/// ListBorder, MarkerStyle and MarkerTransparent are enumerated settings with short
		/// defaults of 0, forwarded to the matching base members.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TListBorder ListBorder
		{
			get
			{
				XDBGrids.TListBorder Result;
				Result = base.ListBorder;
				return Result;
			}
			set
			{
				base.ListBorder = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TMarkerStyle MarkerStyle
		{
			get
			{
				XDBGrids.TMarkerStyle Result;
				Result = base.MarkerStyle;
				return Result;
			}
			set
			{
				base.MarkerStyle = value;
			}
			
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new XDBGrids.TMarkerTransparent MarkerTransparent
		{
			get
			{
				XDBGrids.TMarkerTransparent Result;
				Result = base.MarkerTransparent;
				return Result;
			}
			set
			{
				base.MarkerTransparent = value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat 169864445 as the default options value. The cast in the setter is to the
		/// property's own type, so the set passes to base.Options unchanged, with every flag
		/// replaced at once.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(169864445)]
		public new XDBGrids.TXDBGridOptions Options
		{
			get
			{
				XDBGrids.TXDBGridOptions Result;
				Result = base.Options;
				return Result;
			}
			set
			{
				base.Options = (TXDBGridOptions) value;
			}
			
		}
		
		
		/// <summary>
		/// The parent-linked bools (ParentBiDiMode, ParentColor, ParentFont, ParentShowHint) record
		/// their defaults as short values -1 or 0 and forward plainly. ParentCtl3D instead has a
		/// stored_ companion and no attributes.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		public new bool ParentBiDiMode
		{
			get
			{
				bool Result;
				Result = base.ParentBiDiMode;
				return Result;
			}
			set
			{
				base.ParentBiDiMode = value;
			}
			
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new bool ParentColor
		{
			get
			{
				bool Result;
				Result = base.ParentColor;
				return Result;
			}
			set
			{
				base.ParentColor = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_ParentCtl3D. It forwards the same way as Ctl3D.
		/// </summary>
		public new bool ParentCtl3D
		{
			get
			{
				bool Result;
				Result = base.ParentCtl3D;
				return Result;
			}
			set
			{
				base.ParentCtl3D = value;
			}
			
		}
		
		public new bool stored_ParentCtl3D() 
		{
			bool Result;
			Result = base.stored_ParentCtl3D();
			return Result;
		}
		
		
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		public new bool ParentFont
		{
			get
			{
				bool Result;
				Result = base.ParentFont;
				return Result;
			}
			set
			{
				base.ParentFont = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new bool ParentShowHint
		{
			get
			{
				bool Result;
				Result = base.ParentShowHint;
				return Result;
			}
			set
			{
				base.ParentShowHint = value;
			}
			
		}
		
		
		/// <summary>
		/// Browsable with no default. Null is passed through to base.PopupMenu.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TPopupMenu PopupMenu
		{
			get
			{
				Borland.Vcl.TPopupMenu Result;
				Result = base.PopupMenu;
				return Result;
			}
			set
			{
				base.PopupMenu = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is the short value 0. Setting ReadOnly here does not touch the columns or
		/// the data source; any such effect is in the base.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Boolean ReadOnly
		{
			get
			{
				System.Boolean Result;
				Result = base.ReadOnly;
				return Result;
			}
			set
			{
				base.ReadOnly = value;
			}
			
		}
		
		
		/// <summary>
		/// The default scroll style is the short value 3. ScrollProp, next, is a separate object
		/// property.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 3)]
		public new Borland.Vcl.TScrollStyle ScrollBars
		{
			get
			{
				Borland.Vcl.TScrollStyle Result;
				Result = base.ScrollBars;
				return Result;
			}
			set
			{
				base.ScrollBars = value;
			}
			
		}
		
		
		/// <summary>
		/// Returns the object the base holds. Assigning passes the new object to base.ScrollProp,
		/// which decides whether it is copied or kept.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TXScrollProp ScrollProp
		{
			get
			{
				XDBGrids.TXScrollProp Result;
				Result = base.ScrollProp;
				return Result;
			}
			set
			{
				base.ScrollProp = value;
			}
			
		}
		
		
		/// <summary>
		/// SelectCellColor, SelectionColor and SelectRowColor all have the default 536870912. They
		/// remain three distinct base properties, so each must be set separately.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(536870912)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TColor SelectCellColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.SelectCellColor;
				return Result;
			}
			set
			{
				base.SelectCellColor = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute(536870912)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TColor SelectionColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.SelectionColor;
				return Result;
			}
			set
			{
				base.SelectionColor = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute(536870912)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TColor SelectRowColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.SelectRowColor;
				return Result;
			}
			set
			{
				base.SelectRowColor = value;
			}
			
		}
		
		
		/// <summary>
		/// Hidden from designers and read-only here. The bookmark list comes back by reference from
		/// base.SelectedRows, so changes made through it affect the grid's own selection.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(false)]
		public new XDBGrids.TXBookmarkList SelectedRows
		{
			get
			{
				XDBGrids.TXBookmarkList Result;
				Result = base.SelectedRows;
				return Result;
			}
			
		}
		
		
		/// <summary>
		/// A browsable object property with no default. The settings object is exchanged with
		/// base.Settings as a reference, unchanged.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new XDBGrids.TXDBGridSettings Settings
		{
			get
			{
				XDBGrids.TXDBGridSettings Result;
				Result = base.Settings;
				return Result;
			}
			set
			{
				base.Settings = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_ShowHint. ParentShowHint is forwarded separately, so this layer does
		/// not reconcile the two.
		/// </summary>
		public new bool ShowHint
		{
			get
			{
				bool Result;
				Result = base.ShowHint;
				return Result;
			}
			set
			{
				base.ShowHint = value;
			}
			
		}
		
		public new bool stored_ShowHint() 
		{
			bool Result;
			Result = base.stored_ShowHint();
			return Result;
		}
		
		
		/// <summary>
		/// The default is the short value 0. StretchWidthMax and StretchWidthMin, next, are
		/// separate integer settings.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Boolean StretchMode
		{
			get
			{
				System.Boolean Result;
				Result = base.StretchMode;
				return Result;
			}
			set
			{
				base.StretchMode = value;
			}
			
		}
		
		
		/// <summary>
		/// Designers treat -1 as the default. As with the line-count limits, Max and Min are not
		/// compared here; any pair of integers is passed on as written.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(-1)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Int32 StretchWidthMax
		{
			get
			{
				System.Int32 Result;
				Result = base.StretchWidthMax;
				return Result;
			}
			set
			{
				base.StretchWidthMax = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is -1, the same as StretchWidthMax. Writes go straight to
		/// base.StretchWidthMin.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(-1)]
		public new System.Int32 StretchWidthMin
		{
			get
			{
				System.Int32 Result;
				Result = base.StretchWidthMin;
				return Result;
			}
			set
			{
				base.StretchWidthMin = value;
			}
			
		}
		
		
		/// <summary>
		/// Shares the default 536870911 with EditorColor, but it is its own base property.
		/// </summary>
		[System.ComponentModel.DefaultValueAttribute(536870911)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TColor StripeColor
		{
			get
			{
				Borland.Vcl.TColor Result;
				Result = base.StripeColor;
				return Result;
			}
			set
			{
				base.StripeColor = value;
			}
			
		}
		
		
		/// <summary>
		/// TabOrder records its default as the short value -1; TabStop, next, does the same. Both
		/// forward without checks.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		public new Borland.Vcl.TTabOrder TabOrder
		{
			get
			{
				Borland.Vcl.TTabOrder Result;
				Result = base.TabOrder;
				return Result;
			}
			set
			{
				base.TabOrder = value;
			}
			
		}
		
		
		[System.ComponentModel.DefaultValueAttribute((short) (-1))]
		[System.ComponentModel.BrowsableAttribute(true)]
		public new System.Boolean TabStop
		{
			get
			{
				System.Boolean Result;
				Result = base.TabStop;
				return Result;
			}
			set
			{
				base.TabStop = value;
			}
			
		}
		
		
		/// <summary>
		/// TitleFont is a reference passed through like Font and HeaderFont. Replacing it here has
		/// no effect on the other two.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		public new Borland.Vcl.TFont TitleFont
		{
			get
			{
				Borland.Vcl.TFont Result;
				Result = base.TitleFont;
				return Result;
			}
			set
			{
				base.TitleFont = value;
			}
			
		}
		
		
		/// <summary>
		/// The default is 1. As with LinesCount and HeaderLinesCount, there is no cross-check of
		/// values here.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(1)]
		public new System.Int32 TitleLinesCount
		{
			get
			{
				System.Int32 Result;
				Result = base.TitleLinesCount;
				return Result;
			}
			set
			{
				base.TitleLinesCount = value;
			}
			
		}
		
		
		/// <summary>
		/// Paired with stored_Visible, the last of the thirteen stored_ companions. Hiding or
		/// showing the grid is handled entirely by base.Visible.
		/// </summary>
		public new bool Visible
		{
			get
			{
				bool Result;
				Result = base.Visible;
				return Result;
			}
			set
			{
				base.Visible = value;
			}
			
		}
		
		public new bool stored_Visible() 
		{
			bool Result;
			Result = base.stored_Visible();
			return Result;
		}
		
		
		/// <summary>
		/// The default is 0. The integer goes to base.WheelScrollRows unchanged, so 0 or a negative
		/// count is passed on as given.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute(0)]
		public new System.Int32 WheelScrollRows
		{
			get
			{
				System.Int32 Result;
				Result = base.WheelScrollRows;
				return Result;
			}
			set
			{
				base.WheelScrollRows = value;
			}
			
		}
		
		/// <summary>
		/// Each forwarded event follows the same three-part pattern. get_ returns the base's
		/// current handler through base.get_..., set_ hands a new one to base.set_..., and the
		/// event's add and remove apply += and -= to the base event. MethodImplOptions.Synchronized
		/// on an instance method makes the runtime hold the lock on this grid object for the whole
		/// call. All these accessors therefore run one at a time per grid, and so does any other
		/// code locking the same grid.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TCalcBoldDaysEvent get_OnCalcBoldDays() 
		{
			TCalcBoldDaysEvent Result;
			Result = base.get_OnCalcBoldDays();
			return Result;
		}
		
		/// <summary>
		/// Passes Value, including null, straight to base.set_OnCalcBoldDays. No handler is stored
		/// in this class, so what clearing or replacing means is defined by the base.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnCalcBoldDays(TCalcBoldDaysEvent Value) 
		{
			base.set_OnCalcBoldDays(Value);
		}
		
		/// <summary>
		/// The event wraps the base event rather than declaring a backing field. Subscribing
		/// through a TXDBGrid or through a TXCustomDBGrid reference reaches the same base event;
		/// the only added effect is the lock.
		/// </summary>
		public new event TCalcBoldDaysEvent OnCalcBoldDays
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnCalcBoldDays += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCalcBoldDays -= value;
			}
			
		}
		
		/// <summary>
		/// Same pattern for the image-index callback: get_, set_ and the event all reach base
		/// members named after OnCalcImageIndex.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TCalcImageIndexEvent get_OnCalcImageIndex() 
		{
			TCalcImageIndexEvent Result;
			Result = base.get_OnCalcImageIndex();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnCalcImageIndex(TCalcImageIndexEvent Value) 
		{
			base.set_OnCalcImageIndex(Value);
		}
		
		public new event TCalcImageIndexEvent OnCalcImageIndex
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnCalcImageIndex += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCalcImageIndex -= value;
			}
			
		}
		
		/// <summary>
		/// The click-event delegate type TDBGridClickEvent is shared by OnCellClick, OnColExpand,
		/// OnExpandClick and OnTitleClick. Each one still forwards to its own base member.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TDBGridClickEvent get_OnCellClick() 
		{
			TDBGridClickEvent Result;
			Result = base.get_OnCellClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnCellClick(TDBGridClickEvent Value) 
		{
			base.set_OnCellClick(Value);
		}
		
		public new event TDBGridClickEvent OnCellClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnCellClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCellClick -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TCellHintEvent get_OnCellHint() 
		{
			TCellHintEvent Result;
			Result = base.get_OnCellHint();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnCellHint(TCellHintEvent Value) 
		{
			base.set_OnCellHint(Value);
		}
		
		public new event TCellHintEvent OnCellHint
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnCellHint += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnCellHint -= value;
			}
			
		}
		
		/// <summary>
		/// OnColEnter and OnColExit use the plain TNotifyEvent delegate and forward exactly like
		/// the grid-specific events.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnColEnter() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnColEnter();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColEnter(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnColEnter(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnColEnter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColEnter += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColEnter -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnColExit() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnColExit();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColExit(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnColExit(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnColExit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColExit += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColExit -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TDBGridClickEvent get_OnColExpand() 
		{
			TDBGridClickEvent Result;
			Result = base.get_OnColExpand();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColExpand(TDBGridClickEvent Value) 
		{
			base.set_OnColExpand(Value);
		}
		
		public new event TDBGridClickEvent OnColExpand
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColExpand += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColExpand -= value;
			}
			
		}
		
		/// <summary>
		/// The text callbacks OnColGetText and OnColSetText have their own delegate types and
		/// follow the same forwarding pattern, get_ and set_ plus a synchronized event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TColGetTextEvent get_OnColGetText() 
		{
			TColGetTextEvent Result;
			Result = base.get_OnColGetText();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColGetText(TColGetTextEvent Value) 
		{
			base.set_OnColGetText(Value);
		}
		
		public new event TColGetTextEvent OnColGetText
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColGetText += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColGetText -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TColSetTextEvent get_OnColSetText() 
		{
			TColSetTextEvent Result;
			Result = base.get_OnColSetText();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColSetText(TColSetTextEvent Value) 
		{
			base.set_OnColSetText(Value);
		}
		
		public new event TColSetTextEvent OnColSetText
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColSetText += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColSetText -= value;
			}
			
		}
		
		/// <summary>
		/// Column movement is reported through two events, OnColumnMoved with
		/// Borland.Vcl.TMovedEvent and OnColumnMoving, next, with TColumnMovingEvent, each
		/// forwarding to its own base member.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMovedEvent get_OnColumnMoved() 
		{
			Borland.Vcl.TMovedEvent Result;
			Result = base.get_OnColumnMoved();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColumnMoved(Borland.Vcl.TMovedEvent Value) 
		{
			base.set_OnColumnMoved(Value);
		}
		
		public new event Borland.Vcl.TMovedEvent OnColumnMoved
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColumnMoved += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColumnMoved -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TColumnMovingEvent get_OnColumnMoving() 
		{
			TColumnMovingEvent Result;
			Result = base.get_OnColumnMoving();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColumnMoving(TColumnMovingEvent Value) 
		{
			base.set_OnColumnMoving(Value);
		}
		
		public new event TColumnMovingEvent OnColumnMoving
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColumnMoving += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColumnMoving -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnColumnResize() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnColumnResize();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColumnResize(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnColumnResize(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnColumnResize
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColumnResize += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColumnResize -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TColumnScrollEvent get_OnColumnScroll() 
		{
			TColumnScrollEvent Result;
			Result = base.get_OnColumnScroll();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnColumnScroll(TColumnScrollEvent Value) 
		{
			base.set_OnColumnScroll(Value);
		}
		
		public new event TColumnScrollEvent OnColumnScroll
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnColumnScroll += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnColumnScroll -= value;
			}
			
		}
		
		/// <summary>
		/// Unlike the grid-specific events, OnDblClick has only get_ and set_ methods and no event
		/// declaration here. Both read and assign base.OnDblClick directly. Handlers are therefore
		/// set by plain assignment, not +=, so set_OnDblClick puts Value in place of the member's
		/// current value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnDblClick() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.OnDblClick;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDblClick(Borland.Vcl.TNotifyEvent Value) 
		{
			base.OnDblClick = Value;
		}
		
		/// <summary>
		/// Drag-and-drop handlers follow the OnDblClick pattern: base.OnDragDrop is read and
		/// assigned as a member, with no add or remove accessors.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TDragDropEvent get_OnDragDrop() 
		{
			Borland.Vcl.TDragDropEvent Result;
			Result = base.OnDragDrop;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDragDrop(Borland.Vcl.TDragDropEvent Value) 
		{
			base.OnDragDrop = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TDragOverEvent get_OnDragOver() 
		{
			Borland.Vcl.TDragOverEvent Result;
			Result = base.OnDragOver;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDragOver(Borland.Vcl.TDragOverEvent Value) 
		{
			base.OnDragOver = Value;
		}
		
		/// <summary>
		/// The drawing callbacks OnDrawColumnCell and OnDrawDataCell, and OnPaintColumnCell further
		/// down, forward like the other grid-specific events. Because the accessors are
		/// synchronized, adding or removing a drawing handler waits for any other accessor call
		/// already holding this grid's lock.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TDrawColumnCellEvent get_OnDrawColumnCell() 
		{
			TDrawColumnCellEvent Result;
			Result = base.get_OnDrawColumnCell();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDrawColumnCell(TDrawColumnCellEvent Value) 
		{
			base.set_OnDrawColumnCell(Value);
		}
		
		public new event TDrawColumnCellEvent OnDrawColumnCell
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnDrawColumnCell += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDrawColumnCell -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TDrawDataCellEvent get_OnDrawDataCell() 
		{
			TDrawDataCellEvent Result;
			Result = base.get_OnDrawDataCell();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnDrawDataCell(TDrawDataCellEvent Value) 
		{
			base.set_OnDrawDataCell(Value);
		}
		
		public new event TDrawDataCellEvent OnDrawDataCell
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnDrawDataCell += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnDrawDataCell -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnEditButtonClick() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnEditButtonClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEditButtonClick(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnEditButtonClick(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnEditButtonClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnEditButtonClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnEditButtonClick -= value;
			}
			
		}
		
		/// <summary>
		/// OnEndDock and OnEndDrag share the TEndDragEvent delegate type but are separate base
		/// members, each read and assigned directly.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TEndDragEvent get_OnEndDock() 
		{
			Borland.Vcl.TEndDragEvent Result;
			Result = base.OnEndDock;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEndDock(Borland.Vcl.TEndDragEvent Value) 
		{
			base.OnEndDock = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TEndDragEvent get_OnEndDrag() 
		{
			Borland.Vcl.TEndDragEvent Result;
			Result = base.OnEndDrag;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEndDrag(Borland.Vcl.TEndDragEvent Value) 
		{
			base.OnEndDrag = Value;
		}
		
		/// <summary>
		/// OnEnter and OnExit are direct get_ and set_ wrappers over base members of type
		/// TNotifyEvent, with no event declarations.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnEnter() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.OnEnter;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnEnter(Borland.Vcl.TNotifyEvent Value) 
		{
			base.OnEnter = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnExit() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.OnExit;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnExit(Borland.Vcl.TNotifyEvent Value) 
		{
			base.OnExit = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TDBGridClickEvent get_OnExpandClick() 
		{
			TDBGridClickEvent Result;
			Result = base.get_OnExpandClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnExpandClick(TDBGridClickEvent Value) 
		{
			base.set_OnExpandClick(Value);
		}
		
		public new event TDBGridClickEvent OnExpandClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnExpandClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnExpandClick -= value;
			}
			
		}
		
		/// <summary>
		/// OnFillerClick is one of the grid-specific events with a full get_, set_ and event trio,
		/// unlike the focus and keyboard events around it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnFillerClick() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnFillerClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnFillerClick(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnFillerClick(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnFillerClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnFillerClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnFillerClick -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new THeaderClickEvent get_OnHeaderClick() 
		{
			THeaderClickEvent Result;
			Result = base.get_OnHeaderClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnHeaderClick(THeaderClickEvent Value) 
		{
			base.set_OnHeaderClick(Value);
		}
		
		public new event THeaderClickEvent OnHeaderClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnHeaderClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnHeaderClick -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnIndicatorClick() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnIndicatorClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnIndicatorClick(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnIndicatorClick(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnIndicatorClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnIndicatorClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnIndicatorClick -= value;
			}
			
		}
		
		/// <summary>
		/// The keyboard events OnKeyDown, OnKeyPress and OnKeyUp are reached only through get_ and
		/// set_ methods, which read and assign the base members directly.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TKeyEvent get_OnKeyDown() 
		{
			Borland.Vcl.TKeyEvent Result;
			Result = base.OnKeyDown;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnKeyDown(Borland.Vcl.TKeyEvent Value) 
		{
			base.OnKeyDown = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TKeyPressEvent get_OnKeyPress() 
		{
			Borland.Vcl.TKeyPressEvent Result;
			Result = base.OnKeyPress;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnKeyPress(Borland.Vcl.TKeyPressEvent Value) 
		{
			base.OnKeyPress = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TKeyEvent get_OnKeyUp() 
		{
			Borland.Vcl.TKeyEvent Result;
			Result = base.OnKeyUp;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnKeyUp(Borland.Vcl.TKeyEvent Value) 
		{
			base.OnKeyUp = Value;
		}
		
		/// <summary>
		/// OnLayout uses TXDBGridLayoutEvent and forwards through base.get_OnLayout and
		/// base.set_OnLayout plus a synchronized event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TXDBGridLayoutEvent get_OnLayout() 
		{
			TXDBGridLayoutEvent Result;
			Result = base.get_OnLayout();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnLayout(TXDBGridLayoutEvent Value) 
		{
			base.set_OnLayout(Value);
		}
		
		public new event TXDBGridLayoutEvent OnLayout
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnLayout += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnLayout -= value;
			}
			
		}
		
		/// <summary>
		/// The mouse events from here to OnMouseWheelUp are direct get_ and set_ wrappers over base
		/// members, with no add or remove accessors.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseActivateEvent get_OnMouseActivate() 
		{
			Borland.Vcl.TMouseActivateEvent Result;
			Result = base.OnMouseActivate;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseActivate(Borland.Vcl.TMouseActivateEvent Value) 
		{
			base.OnMouseActivate = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseEvent get_OnMouseDown() 
		{
			Borland.Vcl.TMouseEvent Result;
			Result = base.OnMouseDown;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseDown(Borland.Vcl.TMouseEvent Value) 
		{
			base.OnMouseDown = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseMoveEvent get_OnMouseMove() 
		{
			Borland.Vcl.TMouseMoveEvent Result;
			Result = base.OnMouseMove;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseMove(Borland.Vcl.TMouseMoveEvent Value) 
		{
			base.OnMouseMove = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseEvent get_OnMouseUp() 
		{
			Borland.Vcl.TMouseEvent Result;
			Result = base.OnMouseUp;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseUp(Borland.Vcl.TMouseEvent Value) 
		{
			base.OnMouseUp = Value;
		}
		
		/// <summary>
		/// Wheel handling is split across three members: OnMouseWheel, OnMouseWheelDown and
		/// OnMouseWheelUp, each with its own get_ and set_ and no event declaration.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseWheelEvent get_OnMouseWheel() 
		{
			Borland.Vcl.TMouseWheelEvent Result;
			Result = base.OnMouseWheel;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheel(Borland.Vcl.TMouseWheelEvent Value) 
		{
			base.OnMouseWheel = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseWheelUpDownEvent get_OnMouseWheelDown() 
		{
			Borland.Vcl.TMouseWheelUpDownEvent Result;
			Result = base.OnMouseWheelDown;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheelDown(Borland.Vcl.TMouseWheelUpDownEvent Value) 
		{
			base.OnMouseWheelDown = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TMouseWheelUpDownEvent get_OnMouseWheelUp() 
		{
			Borland.Vcl.TMouseWheelUpDownEvent Result;
			Result = base.OnMouseWheelUp;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnMouseWheelUp(Borland.Vcl.TMouseWheelUpDownEvent Value) 
		{
			base.OnMouseWheelUp = Value;
		}
		
		/// <summary>
		/// OnOrderChanged is a TNotifyEvent. Unlike OnEnter or OnExit, it is forwarded through
		/// base.get_ and base.set_ methods and also exposed as a synchronized event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnOrderChanged() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnOrderChanged();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnOrderChanged(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnOrderChanged(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnOrderChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnOrderChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnOrderChanged -= value;
			}
			
		}
		
		/// <summary>
		/// Same forwarding pattern for the column-painting callback, through
		/// base.get_OnPaintColumnCell and base.set_OnPaintColumnCell.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TPaintColumnCellEvent get_OnPaintColumnCell() 
		{
			TPaintColumnCellEvent Result;
			Result = base.get_OnPaintColumnCell();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnPaintColumnCell(TPaintColumnCellEvent Value) 
		{
			base.set_OnPaintColumnCell(Value);
		}
		
		public new event TPaintColumnCellEvent OnPaintColumnCell
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnPaintColumnCell += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnPaintColumnCell -= value;
			}
			
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnRowResize() 
		{
			Borland.Vcl.TNotifyEvent Result;
			Result = base.get_OnRowResize();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnRowResize(Borland.Vcl.TNotifyEvent Value) 
		{
			base.set_OnRowResize(Value);
		}
		
		public new event Borland.Vcl.TNotifyEvent OnRowResize
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnRowResize += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnRowResize -= value;
			}
			
		}
		
		/// <summary>
		/// OnRowSelect carries TRowSelectEvent. OnRowResize, just above, is a plain TNotifyEvent;
		/// both forward the same way.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TRowSelectEvent get_OnRowSelect() 
		{
			TRowSelectEvent Result;
			Result = base.get_OnRowSelect();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnRowSelect(TRowSelectEvent Value) 
		{
			base.set_OnRowSelect(Value);
		}
		
		public new event TRowSelectEvent OnRowSelect
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnRowSelect += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnRowSelect -= value;
			}
			
		}
		
		/// <summary>
		/// OnStartDock and OnStartDrag close the set of direct-assignment wrappers; each reads and
		/// writes its base member without add or remove accessors.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TStartDockEvent get_OnStartDock() 
		{
			Borland.Vcl.TStartDockEvent Result;
			Result = base.OnStartDock;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnStartDock(Borland.Vcl.TStartDockEvent Value) 
		{
			base.OnStartDock = Value;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TStartDragEvent get_OnStartDrag() 
		{
			Borland.Vcl.TStartDragEvent Result;
			Result = base.OnStartDrag;
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnStartDrag(Borland.Vcl.TStartDragEvent Value) 
		{
			base.OnStartDrag = Value;
		}
		
		/// <summary>
		/// The last of the grid-specific events. Its get_, set_, add and remove all lock the grid
		/// instance like the others.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new TDBGridClickEvent get_OnTitleClick() 
		{
			TDBGridClickEvent Result;
			Result = base.get_OnTitleClick();
			return Result;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public new void set_OnTitleClick(TDBGridClickEvent Value) 
		{
			base.set_OnTitleClick(Value);
		}
		
		public new event TDBGridClickEvent OnTitleClick
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
			    base.OnTitleClick += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				base.OnTitleClick -= value;
			}
			
		}
		
		/// <summary>
		/// Forces the type initializer of Units.XDBGrids to run before TXDBGrid is first used, so
		/// that type's static setup is complete before a grid is constructed or a static member
		/// here is read. RunClassConstructor runs that initializer at most once, so later calls do
		/// nothing.
		/// </summary>
		static TXDBGrid() 
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.XDBGrids).TypeHandle);
		}
		
		/// <summary>
		/// The spacing of the header rows that the grid style starts with
		/// </summary>
		public const int DefaultHeaderSpacing = 8;

		/// <summary>
		/// Does nothing after base(AOwner). The owner, null included, goes straight to
		/// TXCustomDBGrid's constructor, which therefore sets every starting property value.
		/// </summary>
		public TXDBGrid(System.ComponentModel.Component AOwner) : 
				base(AOwner)
		{
		}

		/// <summary>
		/// A metaclass for TXDBGrid. One shared Instance describes the type and links to the parent
		/// metaclass, and its override of the virtual Create builds a grid. Code holding any
		/// MetaTXCustomDBGrid can therefore make a TXDBGrid without naming the type. It is marked
		/// CLSCompliant(false) and ComVisible(false).
		/// </summary>
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTXDBGrid : TXCustomDBGrid.MetaTXCustomDBGrid
		{
			/// <summary>
			/// Hides the base metaclass's Instance with a separate static field, so each level of
			/// the hierarchy has its own shared object. It is built the first time MetaTXDBGrid is
			/// touched. Being a nested type, that does not run TXDBGrid's static constructor.
			/// </summary>
			public static new MetaTXDBGrid Instance = new MetaTXDBGrid();
			
			/// <summary>
			/// Only the two inherited fields are filled; this metaclass adds no state of its own.
			/// </summary>
			public MetaTXDBGrid()
			{
				// Records TXDBGrid's runtime type handle. Taking typeof does not run TXDBGrid's
				// static constructor, so the Units.XDBGrids initializer is not triggered until
				// Create first builds a grid.
				FInstanceTypeHandle = typeof(TXDBGrid).TypeHandle;
				// Reading MetaTXCustomDBGrid.Instance runs that metaclass's static initializer if
				// it has not run yet. The parent metaclass therefore exists before the link is
				// stored, giving the chain MetaTXDBGrid to MetaTXCustomDBGrid.
				FClassParent = TXCustomDBGrid.MetaTXCustomDBGrid.Instance;
			}
			
			/// <summary>
			/// Returns a new TXDBGrid typed as object, with AOwner passed on as given. The first
			/// call here is what triggers TXDBGrid's static constructor.
			/// </summary>
			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new TXDBGrid(AOwner);
			}
		}
		
		
		/// <summary>
		/// Align is browsable, with its default recorded as the short value 0. Like Anchors, it
		/// forwards to the base without adjusting size or position here.
		/// </summary>
		[System.ComponentModel.BrowsableAttribute(true)]
		[System.ComponentModel.DefaultValueAttribute((short) 0)]
		public new Borland.Vcl.TAlign Align
		{
			get
			{
				Borland.Vcl.TAlign Result;
				Result = base.Align;
				return Result;
			}
			set
			{
				base.Align = value;
			}
			
		}
		
	}
	
	
	#pragma warning restore 1591
}
