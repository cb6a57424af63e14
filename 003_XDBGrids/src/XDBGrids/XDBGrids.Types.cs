/*
 * Declares the grid's option and style enumerations, its event delegate signatures and two
 * internal parameter structs, and the per-column report settings class TXColumnReport. Each Flags
 * enum names its single-value element enum through TSetElementType and places element ordinal n at
 * bit 1 << n, so one value can carry a set of options. TXColumnReport is bound to one TXColumn at
 * construction and holds its print settings: visibility, total kind, total text and mask, auto
 * height and dialog options. It combines its own Visible flag with the column's Showing state to
 * decide printing, and routes TPersistent calls through overridable virtual methods.
 */
using Borland.Delphi;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XDBGrids
{
	public enum TVisualStyle : byte
	{
		vsCustom,
		vsDefault,
		vsStandard,
		vsXPStyle
	}
	public enum TFixedTheme : byte
	{
		ftNone,
		ftDefault,
		ftButtons,
		ftTabs
	}
	public enum TFixedStyle : byte
	{
		fsDefault,
		fsSoft,
		fsNice,
		fsFlat,
		fsFine,
		fsMild,
		fsClassic,
		fsNormal,
		fsThin3D,
		fsExtra3D,
		fsFlat25,
		fsFlat100,
		fsFlatHotTrack,
		fsStandard,
		fsNonThemed
	}
	public enum TDBGridColumnsState : byte
	{
		csDefault,
		csCustomized
	}
	public enum TXDBGridOption : byte
	{
		dgEditing,
		dgAlwaysShowEditor,
		dgTitles,
		dgIndicator,
		dgColumnResize,
		dgColLines,
		dgRowLines,
		dgTabs,
		dgRowSelect,
		dgAlwaysShowSelection,
		dgConfirmDelete,
		dgCancelOnExit,
		dgMultiSelect,
		dgExtendedSelect,
		dgInternalSelect,
		dgRowResize,
		dgRowScroll,
		dgHotButtons,
		dgTitleButtons,
		dgTitleHeaders,
		dgTitleWidthOff,
		dgAllowDeleteOff,
		dgAllowInsertOff,
		dgAutoUnselectOff,
		dgIndicatorMarkOff,
		dgMarkerAutoAlign,
		dgMarkerAutoSwitch,
		dgMarkerAutoToggle,
		dgMarkerAscendOnly,
		dgForceSequence,
		dgThumbTracking,
		dgRightMoving
	}
	/// <summary>
	/// Members dgEditing to dgRightMoving sit at 1 &lt;&lt; ordinal of the matching TXDBGridOption
	/// (dgRowSelect, ordinal 8, is 256). The last five flags reach bits 32 to 36 and have no
	/// element counterpart, so the underlying type must be ulong to hold them.
	/// </summary>
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TXDBGridOption)), Flags]
	public enum TXDBGridOptions : ulong
	{
		dgEditing = 1u,
		dgAlwaysShowEditor = 2u,
		dgTitles = 4u,
		dgIndicator = 8u,
		dgColumnResize = 16u,
		dgColLines = 32u,
		dgRowLines = 64u,
		dgTabs = 128u,
		dgRowSelect = 256u,
		dgAlwaysShowSelection = 512u,
		dgConfirmDelete = 1024u,
		dgCancelOnExit = 2048u,
		dgMultiSelect = 4096u,
		dgExtendedSelect = 8192u,
		dgInternalSelect = 16384u,
		dgRowResize = 32768u,
		dgRowScroll = 65536u,
		dgHotButtons = 131072u,
		dgTitleButtons = 262144u,
		dgTitleHeaders = 524288u,
		dgTitleWidthOff = 1048576u,
		dgAllowDeleteOff = 2097152u,
		dgAllowInsertOff = 4194304u,
		dgAutoUnselectOff = 8388608u,
		dgIndicatorMarkOff = 16777216u,
		dgMarkerAutoAlign = 33554432u,
		dgMarkerAutoSwitch = 67108864u,
		dgMarkerAutoToggle = 134217728u,
		dgMarkerAscendOnly = 268435456u,
		dgForceSequence = 536870912u,
		dgThumbTracking = 1073741824u,
		dgRightMoving = 2147483648u,
		/// <summary>
		/// dgHeader and dgRowMarks are aliases sharing the bits of dgTitleHeaders and
		/// dgInternalSelect, so setting either name sets the same option and a test for one also
		/// matches the other.
		/// </summary>
		dgHeader = dgTitleHeaders,
		dgRowMarks = dgInternalSelect,
		/// <summary>
		/// 4294967296 is 1 &lt;&lt; 32, the first bit beyond a 32-bit value; a cast of these
		/// options to uint or int would drop this flag and the four after it.
		/// </summary>
		dgFooter = 4294967296u,
		dgTitleDrag = 8589934592u,
		dgDynamicOrder = 17179869184u,
		dgConfirmSelectionButtons = 34359738368u,
		dgShowMultiSelectMenu = 68719476736u
	}
	public enum TToolTipsWidth : byte
	{
		ttAutoWidth,
		ttFixedWidth
	}
	public enum TXHintOption : byte
	{
		hoTitleHints,
		hoShowTitleHints,
		hoEditorHints,
		hoShowEditorHints,
		hoShowToolTips,
		hoKeepShowToolTips,
		hoAlwaysShowToolTips,
		hoDataHints,
		hoShowDataHints
	}
	/// <summary>
	/// Nine flags need bits up to 256 (hoShowDataHints, ordinal 8), which is why this set is a
	/// ushort rather than a byte.
	/// </summary>
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TXHintOption)), Flags]
	public enum TXHintOptions : ushort
	{
		hoTitleHints = 1,
		hoShowTitleHints = 2,
		hoEditorHints = 4,
		hoShowEditorHints = 8,
		hoShowToolTips = 16,
		hoKeepShowToolTips = 32,
		hoAlwaysShowToolTips = 64,
		hoDataHints = 128,
		hoShowDataHints = 256
	}
	public delegate void TRowSelectEvent(object Sender, XDBGrids.TSelectAction Action);
	public enum TXDataEditor : byte
	{
		dePickList,
		deDataList,
		deCalendar,
		deCalculator
	}
	public delegate void TDBGridClickEvent(XDBGrids.TXColumn Column);
	public delegate void THeaderClickEvent(XDBGrids.TXColumn Column, int Index);
	/// <summary>
	/// Accept is passed by reference, so a handler can veto the move from FromIndex to ToIndex by
	/// setting it to false.
	/// </summary>
	public delegate void TColumnMovingEvent(object Sender, int FromIndex, int ToIndex, ref bool Accept);
	public delegate void TColumnScrollEvent(object Sender, int LeftIndex);
	public enum TFocusRect : byte
	{
		frAuto,
		frDefault,
		frGray,
		frMild,
		frNone
	}
	public enum TSelectAction : byte
	{
		saUnselect,
		saSelect,
		saClear,
		saDelete,
		saRefresh
	}
	public enum TCheckBoxStyle : byte
	{
		cbAuto,
		cbAutoGray,
		cbDefault,
		cbSoft,
		cbLoweredDark,
		cbLoweredGray,
		cbLoweredMild,
		cbFlat,
		cbGray,
		cbMild
	}
	public enum TCheckBoxKind : byte
	{
		ckCheck,
		ckCross,
		cbBox
	}
	public enum TCheckBoxToggle : byte
	{
		ctCustomToggle,
		ctKeyPressOnly,
		ctOnCellClick,
		ctSelectClick
	}
	public enum THotButtons : byte
	{
		hbAuto,
		hbNone,
		hbBump,
		hbTile,
		hbLowered,
		hbRaised
	}
	public enum TImageDraw : byte
	{
		idAlignment,
		idOpposite,
		idCenter,
		idScaled,
		idStretch,
		idTileCell,
		idTileGrid,
		idTileCol,
		idTileRow
	}
	public enum TListBorder : byte
	{
		lbAuto,
		lbDefault,
		lbGray,
		lbMild
	}
	public enum TMarker : byte
	{
		tmNone,
		tmAscend,
		tmDescend
	}
	public enum TMarkerTransparent : byte
	{
		mtAuto,
		mtFalse,
		mtTrue
	}
	public enum TMarkerStyle : byte
	{
		msAuto,
		msAutoGray,
		msDefault,
		msSoft,
		msRaisedDark,
		msRaisedGray,
		msRaisedMild,
		msLoweredDark,
		msLoweredGray,
		msLoweredMild,
		msFlat,
		msGray,
		msMild,
		msHighGreen,
		msMinus,
		msCross
	}
	public enum TVAlignment : byte
	{
		tvTopJustify,
		tvBottomJustify,
		tvCenter
	}
	public enum THintCell : byte
	{
		hcTitle,
		hcHeader,
		hcFiller,
		hcEditor,
		hcData,
		hcIndicator
	}
	public enum TXColumnExpandStyle : byte
	{
		cesAuto,
		cesNone,
		cesDropDown,
		cesDropDownMenu
	}
	public enum TXColumnButtonStyle : byte
	{
		cbsAuto,
		cbsEllipsis,
		cbsNone,
		cbsDropDown,
		cbsDropDownMenu,
		cbsCalendar,
		cbsCalculator
	}
	public enum TXEditStyle : byte
	{
		esSimple,
		esEllipsis,
		esPickList,
		esDropDown
	}
	public enum TXListOption : byte
	{
		loAutoDropDown,
		loSelectNextValue,
		loAllowClearValue,
		loShowToday,
		loShowTodayCircle,
		loShowWeekNumbers
	}
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TXListOption)), Flags]
	public enum TXListOptions : byte
	{
		loAutoDropDown = 1,
		loSelectNextValue = 2,
		loAllowClearValue = 4,
		loShowToday = 8,
		loShowTodayCircle = 16,
		loShowWeekNumbers = 32
	}
	public enum TXPickOption : byte
	{
		poDropDownList,
		poListItemsOnly,
		poSelectPickText,
		poStoreItemIndex,
		poAcceptPickList,
		poAcceptItemIndex
	}
	/// <summary>
	/// The first six flags follow TXPickOption ordinals; poSelectPickList, poAcceptPickText and
	/// poListValueOnly (64, 128, 256) exist only in this set type and cannot be produced from an
	/// element value.
	/// </summary>
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TXPickOption)), Flags]
	public enum TXPickOptions : ushort
	{
		poDropDownList = 1,
		poListItemsOnly = 2,
		poSelectPickText = 4,
		poStoreItemIndex = 8,
		poAcceptPickList = 16,
		poAcceptItemIndex = 32,
		poSelectPickList = 64,
		poAcceptPickText = 128,
		poListValueOnly = 256
	}
	public enum TXResizeOption : byte
	{
		roColumnResize,
		roOptimalWidth,
		roDefaultWidth,
		roColumnMoving
	}
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TXResizeOption)), Flags]
	public enum TXResizeOptions : byte
	{
		roColumnResize = 1,
		roOptimalWidth = 2,
		roDefaultWidth = 4,
		roColumnMoving = 8
	}
	public enum TXSettingsOption : byte
	{
		soLoadLayout,
		soSaveLayout,
		soUserSettings,
		soOrderFields,
		soLinesCount,
		soStretchMode
	}
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TXSettingsOption)), Flags]
	public enum TXSettingsOptions : byte
	{
		soLoadLayout = 1,
		soSaveLayout = 2,
		soUserSettings = 4,
		soOrderFields = 8,
		soLinesCount = 16,
		soStretchMode = 32
	}
	public delegate void TXDBGridLayoutEvent(object Sender, Borland.Vcl.TStrings Layout, bool Apply);
	internal delegate void TOnGetPickListItems(int ACol, int ARow, Borland.Vcl.TStrings Items);
	public enum TSelection : byte
	{
		slCellSelected,
		slRowSelected,
		slMultiSelected,
		slCellFixed,
		slRowStriped
	}
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TSelection)), Flags]
	public enum TSelections : byte
	{
		slCellSelected = 1,
		slRowSelected = 2,
		slMultiSelected = 4,
		slCellFixed = 8,
		slRowStriped = 16
	}
	public enum TTextKind : byte
	{
		tkEdit,
		tkDisplay,
		tkReport
	}
	/// <summary>
	/// Text is passed by reference so a handler can replace the column text; TextKind tells whether
	/// it is wanted for editing, display or a report.
	/// </summary>
	public delegate void TColGetTextEvent(XDBGrids.TXColumn Column, ref string Text, XDBGrids.TTextKind TextKind);
	public delegate void TColSetTextEvent(XDBGrids.TXColumn Column, ref string Text);
	public enum TColumnValue : byte
	{
		cvColor,
		cvWidth,
		cvFont,
		cvAlignment,
		cvReadOnly,
		cvTitleColor,
		cvTitleCaption,
		cvTitleAlignment,
		cvTitleFont,
		cvImeMode,
		cvImeName
	}
	/// <summary>
	/// Eleven flags reach 1024 (cvImeName, ordinal 10), beyond a byte, hence the ushort base.
	/// </summary>
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TColumnValue)), Flags]
	public enum TColumnValues : ushort
	{
		cvColor = 1,
		cvWidth = 2,
		cvFont = 4,
		cvAlignment = 8,
		cvReadOnly = 16,
		cvTitleColor = 32,
		cvTitleCaption = 64,
		cvTitleAlignment = 128,
		cvTitleFont = 256,
		cvImeMode = 512,
		cvImeName = 1024
	}
	public enum TDialogOption : byte
	{
		doShowColumn,
		doItemEnabled
	}
	[Serializable]
	[TSetElementType(typeof(XDBGrids.TDialogOption)), Flags]
	public enum TDialogOptions : byte
	{
		doShowColumn = 1,
		doItemEnabled = 2
	}
	public enum TTotalType : byte
	{
		ttNone,
		ttSum,
		ttCount,
		ttMax,
		ttMin,
		ttAverage,
		ttText,
		ttExpression,
		ttGrowExpression
	}
	public delegate void TCalcBoldDaysEvent(object Sender, Borland.Delphi.TDateTime Date, ref bool BoldDay);
	public delegate void TCalcImageIndexEvent(object Sender, XDBGrids.TXColumn Column, ref int Index);
	public delegate void TDrawColumnCellEvent(object Sender, Borland.Vcl.TRect Rect, int DataCol, XDBGrids.TXColumn Column, Borland.Vcl.TGridDrawState State);
	public delegate void TDrawDataCellEvent(object Sender, Borland.Vcl.TRect Rect, Borland.Vcl.TField Field, Borland.Vcl.TGridDrawState State);
	/// <summary>
	/// Color and Image are by-reference parameters, so a handler can substitute the cell colour and
	/// the picture drawn; Font is passed as an object the handler can modify.
	/// </summary>
	public delegate void TPaintColumnCellEvent(object Sender, Borland.Vcl.TRect Rect, int DataCol, XDBGrids.TXColumn Column, bool Highlight, XDBGrids.TSelections Selections, ref Borland.Vcl.TColor Color, Borland.Vcl.TFont Font, ref System.MarshalByRefObject Image);
	internal struct TXHintData
	{
		internal bool FixedWidth;
		internal Borland.Vcl.TFont Font;
		internal Borland.Vcl.TAlignment Alignment;
		internal bool RightToLeft;
		internal Borland.Vcl.TColor Color;
	}
	/// <summary>
	/// Bundles everything needed to place one picture in a rectangle: the draw mode, target
	/// rectangle, pixel offsets and horizontal and vertical alignment, so these travel as a single
	/// value.
	/// </summary>
	internal struct TImageDrawFrame
	{
		internal XDBGrids.TImageDraw ImageDraw;
		internal Borland.Vcl.TRect ARect;
		internal int ImageOffsetX;
		internal int ImageOffsetY;
		internal Borland.Vcl.TPicture Picture;
		internal Borland.Vcl.TAlignment Alignment;
		internal XDBGrids.TVAlignment VAlignment;
	}
	public delegate void TCellHintEvent(object Sender, XDBGrids.TXColumn Column, int Index, XDBGrids.THintCell HintCell, ref string HintStr);
	[TUnitName("XDBGrids")]
	public partial class TXColumnReport : System.MarshalByRefObject, System.IDisposable, Borland.Vcl.TPersistent
	{
		internal XDBGrids.TXColumn FColumn;
		internal bool FVisible;
		internal XDBGrids.TDialogOptions FDialogOptions;
		internal XDBGrids.TTotalType FTotalType;
		internal string FTotalText;
		internal string FTotalMask;
		internal bool FAutoHeight;
		/// <summary>
		/// Set by Dispose so that repeat calls do nothing; it is the only state Dispose changes.
		/// </summary>
		internal bool Disposed_;

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TXColumnReportClass : Borland.Delphi.TClass
		{
			public static XDBGrids.TXColumnReport.TXColumnReportClass Instance;
			static TXColumnReportClass()
			{
				XDBGrids.TXColumnReport.TXColumnReportClass.Instance = new XDBGrids.TXColumnReport.TXColumnReportClass();
				// Forces TXColumnReport's own static constructor, and through it the XDBGrids unit
				// initialisation, to complete before the class reference is used.
				RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.TXColumnReport).TypeHandle);
			}
			public TXColumnReportClass()
			{
				this.FInstanceTypeHandle = typeof(XDBGrids.TXColumnReport).TypeHandle;
			}
			public virtual object CreateInstance(XDBGrids.TXColumn Column)
			{
				return new TXColumnReport(Column);
			}
		}
		/// <summary>
		/// The explicit TPersistent members below forward to these protected virtual methods, so an
		/// override in a subclass is reached even when the object is called through the interface.
		/// </summary>
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
		}
		void Borland.Vcl.TPersistent.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
		{
			Borland.Vcl.TPersistentHelper.DefineProperties(this, Filer);
		}
		void Borland.Vcl.TPersistent.DefineProperties(Borland.Vcl.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return Borland.Vcl.TPersistentHelper.GetOwner(this);
		}
		System.MarshalByRefObject Borland.Vcl.TPersistent.GetOwner()
		{
			return this.GetOwner();
		}
		/// <summary>
		/// The persistence helper is set up before any field is written; Visible and both dialog
		/// options start enabled, while TotalText and TotalMask are not assigned here and therefore
		/// start as null.
		/// </summary>
		public TXColumnReport(XDBGrids.TXColumn Column)
		{
			Borland.Vcl.TPersistentHelper.Create(this);
			this.FColumn = Column;
			this.FVisible = true;
			this.FDialogOptions = XDBGrids.TDialogOptions.doShowColumn | XDBGrids.TDialogOptions.doItemEnabled;
		}
		/// <summary>
		/// Only marks the object as disposed and releases nothing else, so calling it any number of
		/// times is harmless.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				this.Disposed_ = true;
			}
		}
		/// <summary>
		/// Copies the six settings through their properties but not FColumn, so the target stays
		/// bound to its own column; any other source type falls through to the standard persistence
		/// assignment.
		/// </summary>
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			if (Source is XDBGrids.TXColumnReport)
			{
				this.Visible = (Source as XDBGrids.TXColumnReport).Visible;
				this.TotalType = (Source as XDBGrids.TXColumnReport).TotalType;
				this.TotalText = (Source as XDBGrids.TXColumnReport).TotalText;
				this.TotalMask = (Source as XDBGrids.TXColumnReport).TotalMask;
				this.AutoHeight = (Source as XDBGrids.TXColumnReport).AutoHeight;
				this.DialogOptions = (Source as XDBGrids.TXColumnReport).DialogOptions;
				return;
			}
			Borland.Vcl.TPersistentHelper.Assign(this, Source);
		}
		/// <summary>
		/// True only when the bound column is Showing and this report is Visible; for example
		/// Visible true with a hidden column gives false. FColumn must be non-null, as reading
		/// Showing on null throws.
		/// </summary>
		public bool IsPrinted()
		{
			bool Result = false;
			if (!this.FColumn.Showing || !this.Visible)
			{
				Result = false;
			}
			else
			{
				Result = true;
			}
			return Result;
		}
		/// <summary>
		/// Writes the fields directly, bypassing the property setters, and leaves the column
		/// binding untouched; the strings become empty here, unlike after construction.
		/// </summary>
		public virtual void RestoreDefaults()
		{
			this.FVisible = true;
			this.FTotalType = XDBGrids.TTotalType.ttNone;
			this.FTotalText = "";
			this.FTotalMask = "";
			this.FAutoHeight = false;
			this.FDialogOptions = XDBGrids.TDialogOptions.doShowColumn | XDBGrids.TDialogOptions.doItemEnabled;
		}
		[Browsable(false)]
		public XDBGrids.TXColumn Column
		{
			get
			{
				return this.FColumn;
			}
		}
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool AutoHeight
		{
			get
			{
				return this.FAutoHeight;
			}
			set
			{
				this.FAutoHeight = value;
			}
		}
		/// <summary>
		/// The default 3 equals doShowColumn | doItemEnabled (1 | 2), the value both the
		/// constructor and RestoreDefaults assign.
		/// </summary>
		[DefaultValue((short)3)]
		[Browsable(true)]
		public XDBGrids.TDialogOptions DialogOptions
		{
			get
			{
				return this.FDialogOptions;
			}
			set
			{
				this.FDialogOptions = value;
			}
		}
		[Browsable(true)]
		public string TotalMask
		{
			get
			{
				return this.FTotalMask;
			}
			set
			{
				this.FTotalMask = value;
			}
		}
		[Browsable(true)]
		public string TotalText
		{
			get
			{
				return this.FTotalText;
			}
			set
			{
				this.FTotalText = value;
			}
		}
		[DefaultValue((short)0)]
		[Browsable(true)]
		public XDBGrids.TTotalType TotalType
		{
			get
			{
				return this.FTotalType;
			}
			set
			{
				this.FTotalType = value;
			}
		}
		[DefaultValue((short)-1)]
		[Browsable(true)]
		public bool Visible
		{
			get
			{
				return this.FVisible;
			}
			set
			{
				this.FVisible = value;
			}
		}
		public virtual string GetNamePath()
		{
			return Borland.Vcl.TPersistentHelper.GetNamePath(this);
		}
		public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
		{
			return Borland.Vcl.TPersistentHelper.GetRootDesigner(this);
		}
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		/// <summary>
		/// These class-level members take the class reference as Self instead of an instance and
		/// pass it straight to the shared object helper.
		/// </summary>
		[return: TAliasType(typeof(Borland.Delphi.TClass))]
		public Borland.Delphi.TClass ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		[TMethod(4u)]
		public static string ClassName(XDBGrids.TXColumnReport.TXColumnReportClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		[TMethod(4u)]
		public static bool ClassNameIs(XDBGrids.TXColumnReport.TXColumnReportClass Self, [In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		[TMethod(4u)]
		[return: TAliasType(typeof(Borland.Delphi.TClass))]
		public static Borland.Delphi.TClass ClassParent(XDBGrids.TXColumnReport.TXColumnReportClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		[TMethod(4u)]
		public static Type ClassInfo(XDBGrids.TXColumnReport.TXColumnReportClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		[TMethod(4u)]
		public static bool InheritsFrom(XDBGrids.TXColumnReport.TXColumnReportClass Self, Borland.Delphi.TClass AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		[TMethod(4u)]
		public static MemberInfo MethodAddress(XDBGrids.TXColumnReport.TXColumnReportClass Self, [In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		[TMethod(4u)]
		public static string MethodName(XDBGrids.TXColumnReport.TXColumnReportClass Self, MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		/// <summary>
		/// Runs the XDBGrids unit's static constructor first, so unit-level setup is finished
		/// before any TXColumnReport or its class reference is used.
		/// </summary>
		static TXColumnReport()
		{
			RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
		}
	}
}
