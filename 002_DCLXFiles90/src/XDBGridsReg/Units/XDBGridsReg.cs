/*
 * Registers the TXDBGrid component for design time. The static constructor first forces the
 * runtime, design-interface, grid and IDE dialog units to initialize, so every metaclass instance
 * that Register passes along is ready when it is used. Register puts TXDBGrid on the "Data
 * Controls" palette page and attaches a component editor. It then binds custom property editors to
 * named properties of the grid, its columns and its column titles. Last, it files the properties
 * and events of TXColumn and TXCustomDBGrid into Object Inspector categories.
 */
namespace XDBGridsReg.Units
{
    /// <summary>
    /// Has only static members and keeps no instance state.
    /// </summary>
    public sealed class XDBGridsReg
    {
        /// <summary>
        /// The class declares an explicit static constructor, so the runtime runs it just before
        /// the first access to Register or InitializeUnit. This means the dependency chain below is
        /// always initialized before any registration call.
        /// </summary>
        static XDBGridsReg()
        {
            // RunClassConstructor runs a type's static constructor only if it has not already run,
            // and does nothing otherwise. The base runtime and design units come first, then
            // SysUtils and Classes, then the grid unit, then the three IDE dialog units that
            // supply the editor classes used in Register.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEAboutDlg.Units.IDEAboutDlg).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEGridsDlg.Units.IDEGridsDlg).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDELinesDlg.Units.IDELinesDlg).TypeHandle);
            // Runs last, after all the dependencies above are initialized; its body is empty.
            InitializeUnit();
        }

		/// <summary>
		/// Register is the entry point that the Delphi IDE calls for a design package. Every call
		/// here relies on the static constructor having already loaded the units it refers to.
		/// </summary>
		public static void Register()
		{
			// Only TXDBGrid is put on the "Data Controls" palette page; the array form would let
			// the same call add more classes.
			Borland.Vcl.Units.Classes.RegisterComponents("Data Controls", 
            new Borland.Delphi.TClass[] { XDBGrids.TXDBGrid.MetaTXDBGrid.Instance });
			
            // A component editor supplies the designer's context-menu verbs and double-click
            // action for TXDBGrid; here that role goes to TXDBGridEditor.
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor(XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
            TXDBGridEditor.MetaTXDBGridEditor.Instance);
			
			// Each property editor registration is keyed by three things: the property's declared
			// type, the component class and the property name. Here only a TXDBGrid property named
			// Columns, of type TXDBGridColumns, gets the columns editor.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(XDBGrids.TXDBGridColumns), 
			XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"Columns", 
			IDEGridsDlg.TXDBGridColumnsProperty.MetaTXDBGridColumnsProperty.Instance);
			
			// MasterGrid is matched by its declared type TXCustomDBGrid, so this editor applies to
			// the TXDBGrid property that holds a reference to another grid.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(XDBGrids.TXCustomDBGrid), 
			XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"MasterGrid", 
			IDEGridsDlg.TXDBGridMasterGridProperty.MetaTXDBGridMasterGridProperty.Instance);
			
			// FieldName, LookupKeyField and LookupListFields on TXColumn are all string
			// properties, but each gets its own editor class from IDEGridsDlg.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"FieldName", 
			IDEGridsDlg.TXDBGridFieldNameProperty.MetaTXDBGridFieldNameProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"LookupKeyField", 
			IDEGridsDlg.TXDBGridLookupKeyFieldProperty.MetaTXDBGridLookupKeyFieldProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"LookupListFields", 
			IDEGridsDlg.TXDBGridLookupListFieldProperty.MetaTXDBGridLookupListFieldProperty.Instance);
			
			// One image-index editor class serves three int properties: FillerIndex on the grid,
			// and ImageIndex and MarkerIndex on column titles. Any change to that class affects
			// all three.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"FillerIndex", 
			IDEGridsDlg.TXDBGridImageIndexProperty.MetaTXDBGridImageIndexProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"ImageIndex", 
			IDEGridsDlg.TXDBGridImageIndexProperty.MetaTXDBGridImageIndexProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"MarkerIndex", 
			IDEGridsDlg.TXDBGridImageIndexProperty.MetaTXDBGridImageIndexProperty.Instance);
            
            // TXStringProperty from IDELinesDlg is reused for each plain hint or caption string
            // below, on the grid, on TXColumn and on TXColumnTitle. Hint is registered once for
            // each of the three classes because the component class is part of the key.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
            XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
            "Hint", 
            IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"FillerHint", 
			IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"IndicatorHint", 
			IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"EditorHint", 
			IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"Hint", 
			IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Hint", 
			IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Caption", 
			IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			// Header and HeaderHint on column titles use TXHeaderProperty instead of
			// TXStringProperty.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Header", 
			IDELinesDlg.TXHeaderProperty.MetaTXHeaderProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"HeaderHint", 
			IDELinesDlg.TXHeaderProperty.MetaTXHeaderProperty.Instance);
			
			// Category registration only groups property names in the Object Inspector and does
			// not change any values. A name may be listed in several categories; for example,
			// CheckBox appears under Image, Visual and XDBGrid.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Database", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "FieldName", "LookupDataSet", "LookupKeyField", "LookupListFields" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Help and Hints", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "ToolTips", "ToolTipsWidth" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Image", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "Alignment", "CheckBox", "CheckBoxToggle", "CheckBoxValues", "ImageDraw", "ImageOffsetX", "ImageOffsetY", "Images", "QuickDraw", "Transparent", "TransparentColor", "VAlignment", "Wallpaper" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Input", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "ShowEdit" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Layout", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "DropDownRows", "DropDownWidth", "WidthBase", "WidthMax", "WidthMin" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "EditorHint", "PickList", "PickText", "SuppressRTL", "Title" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "AutoNumber", "CheckBox", "CheckBoxKind", "CheckBoxStyle", "Ellipsis", "ExpandCols", "Expanded", "ShowBlob", "VAlignment", "WidthBase", "WordWrap" });
			
			// Gathers into one group the column names already filed under the standard categories
			// above. It also adds names that appear only here, such as ButtonStyle, DialogOptions,
			// DropDownMenu, ExpandStyle, ListOptions, PickOptions and Report.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "AutoNumber", "ButtonStyle", "CheckBox", "CheckBoxKind", "CheckBoxStyle", "CheckBoxToggle", "CheckBoxValues", "DialogOptions", "DropDownMenu", "DropDownWidth", "EditorHint", "Ellipsis", "ExpandCols", "ExpandStyle", "Hint", "ImageDraw", "ImageOffsetX", "ImageOffsetY", "Images", "ListOptions", "LookupDataSet", "LookupKeyField", "LookupListFields", "PickOptions", "PickText", "QuickDraw", "Report", "ShowBlob", "ShowEdit", "SuppressRTL", "ToolTips", "ToolTipsWidth", "Transparent", "TransparentColor", "VAlignment", "Wallpaper", "WidthBase", "WidthMax", "WidthMin", "WordWrap" });
			
			// From here on the categories target TXCustomDBGrid, while the property editors above
			// are keyed to TXDBGrid. StretchMode is listed under Action, Visual and XDBGrid.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Action", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "StretchMode" });
			
			// Event names such as OnOrderChanged are categorized in the same way as properties,
			// here next to Columns and OrderFields.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Database", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "Columns", "OrderFields", "OnOrderChanged" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Image", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "FillerIndex", "IndicatorImages", "TitleImages", "TitleMarkers", "OnCalcImageIndex" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Layout", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "GridStyle", "HeaderLinesCount", "IndicatorWidth", "LinesCount", "LinesCountMax", "LinesCountMin", "Settings", "StretchWidthMax", "StretchWidthMin", "TitleLinesCount", "OnLayout" });
			
			// Legacy holds only Ctl3DAuto, which is also listed in the XDBGrid category.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Legacy", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "Ctl3DAuto" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "FillerHint" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "FixedCols", "FixedStyle", "FixedTheme", "FocusRect", "HeaderLinesCount", "HotButtons", "LinesCount", "ListBorder", "MarkerStyle", "MarkerTransparent", "ScrollBars", "ScrollProp", "StretchMode", "TitleLinesCount" });
			
			// Two calls use the same "XDBGrid" category name for TXCustomDBGrid. This one lists
			// properties and the next lists On events, and both add to the same group.
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "Ctl3DAuto", "DoubleBuffered", "DragRows", "EditorColor", "FillerButton", "FillerColor", "FillerHint", "FillerIndex", "FillerPopupMenu", "FixedCols", "FixedStyle", "FixedTheme", "FocusRect", "GridStyle", "HeaderColor", "HeaderFont", "HeaderLinesCount", "HintOptions", "HotButtons", "IndicatorHint", "IndicatorImages", "IndicatorPopupMenu", "IndicatorWidth", "LinesCount", "LinesCountMax", "LinesCountMin", "ListBorder", "MarkerStyle", "MarkerTransparent", "MasterGrid", "Options", "OrderFields", "ResizeOptions", "ScrollBars", "ScrollProp", "SelectCellColor", "SelectionColor", "SelectRowColor", "Settings", "StretchMode", "StretchWidthMax", "StretchWidthMin", "StripeColor", "TitleImages", "TitleLinesCount", "TitleMarkers", "WheelScrollRows" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "OnCalcBoldDays", "OnCalcImageIndex", "OnCellHint", "OnColExpand", "OnColGetText", "OnColSetText", "OnColumnMoving", "OnColumnResize", "OnColumnScroll", "OnExpandClick", "OnFillerClick", "OnHeaderClick", "OnIndicatorClick", "OnLayout", "OnOrderChanged", "OnPaintColumnCell", "OnRowResize", "OnRowSelect" });
		}
		/// <summary>
		/// Called at the end of the static constructor; its body is empty.
		/// </summary>
		public static void InitializeUnit()
		{
		}
	}
}
