namespace XDBGridsReg.Units
{
    public sealed class XDBGridsReg
    {
        static XDBGridsReg()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBGrids.Units.XDBGrids).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEAboutDlg.Units.IDEAboutDlg).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEGridsDlg.Units.IDEGridsDlg).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDELinesDlg.Units.IDELinesDlg).TypeHandle);
            InitializeUnit();
        }

		public static void Register()
		{
			Borland.Vcl.Units.Classes.RegisterComponents("Data Controls", 
            new Borland.Delphi.TClass[] { XDBGrids.TXDBGrid.MetaTXDBGrid.Instance });
			
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor((Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
            (Borland.Vcl.Design.TBaseComponentEditor.MetaTBaseComponentEditor)TXDBGridEditor.MetaTXDBGridEditor.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(XDBGrids.TXDBGridColumns), 
			(Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"Columns", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridColumnsProperty.MetaTXDBGridColumnsProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(XDBGrids.TXCustomDBGrid), 
			(Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"MasterGrid", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridMasterGridProperty.MetaTXDBGridMasterGridProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"FieldName", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridFieldNameProperty.MetaTXDBGridFieldNameProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"LookupKeyField", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridLookupKeyFieldProperty.MetaTXDBGridLookupKeyFieldProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"LookupListFields", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridLookupListFieldProperty.MetaTXDBGridLookupListFieldProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			(Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"FillerIndex", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridImageIndexProperty.MetaTXDBGridImageIndexProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			(Borland.Delphi.TClass)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"ImageIndex", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridImageIndexProperty.MetaTXDBGridImageIndexProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			(Borland.Delphi.TClass)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"MarkerIndex", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDEGridsDlg.TXDBGridImageIndexProperty.MetaTXDBGridImageIndexProperty.Instance);
            
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
            (Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
            "Hint", 
            (Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"FillerHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXDBGrid.MetaTXDBGrid.Instance, 
			"IndicatorHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"EditorHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, 
			"Hint", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Hint", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Caption", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXStringProperty.MetaTXStringProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Header", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXHeaderProperty.MetaTXHeaderProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.TClass)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"HeaderHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.MetaTBasePropertyEditor)IDELinesDlg.TXHeaderProperty.MetaTXHeaderProperty.Instance);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Database", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "FieldName", "LookupDataSet", "LookupKeyField", "LookupListFields" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Help and Hints", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "ToolTips", "ToolTipsWidth" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Image", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "Alignment", "CheckBox", "CheckBoxToggle", "CheckBoxValues", "ImageDraw", "ImageOffsetX", "ImageOffsetY", "Images", "QuickDraw", "Transparent", "TransparentColor", "VAlignment", "Wallpaper" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Input", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "ShowEdit" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Layout", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "DropDownRows", "DropDownWidth", "WidthBase", "WidthMax", "WidthMin" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "EditorHint", "PickList", "PickText", "SuppressRTL", "Title" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "AutoNumber", "CheckBox", "CheckBoxKind", "CheckBoxStyle", "Ellipsis", "ExpandCols", "Expanded", "ShowBlob", "VAlignment", "WidthBase", "WordWrap" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", (Borland.Delphi.TClass)XDBGrids.TXColumn.MetaTXColumn.Instance, new string[] { "AutoNumber", "ButtonStyle", "CheckBox", "CheckBoxKind", "CheckBoxStyle", "CheckBoxToggle", "CheckBoxValues", "DialogOptions", "DropDownMenu", "DropDownWidth", "EditorHint", "Ellipsis", "ExpandCols", "ExpandStyle", "Hint", "ImageDraw", "ImageOffsetX", "ImageOffsetY", "Images", "ListOptions", "LookupDataSet", "LookupKeyField", "LookupListFields", "PickOptions", "PickText", "QuickDraw", "Report", "ShowBlob", "ShowEdit", "SuppressRTL", "ToolTips", "ToolTipsWidth", "Transparent", "TransparentColor", "VAlignment", "Wallpaper", "WidthBase", "WidthMax", "WidthMin", "WordWrap" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Action", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "StretchMode" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Database", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "Columns", "OrderFields", "OnOrderChanged" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Image", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "FillerIndex", "IndicatorImages", "TitleImages", "TitleMarkers", "OnCalcImageIndex" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Layout", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "GridStyle", "HeaderLinesCount", "IndicatorWidth", "LinesCount", "LinesCountMax", "LinesCountMin", "Settings", "StretchWidthMax", "StretchWidthMin", "TitleLinesCount", "OnLayout" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Legacy", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "Ctl3DAuto" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "FillerHint" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "FixedCols", "FixedStyle", "FixedTheme", "FocusRect", "HeaderLinesCount", "HotButtons", "LinesCount", "ListBorder", "MarkerStyle", "MarkerTransparent", "ScrollBars", "ScrollProp", "StretchMode", "TitleLinesCount" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "Ctl3DAuto", "DoubleBuffered", "DragRows", "EditorColor", "FillerButton", "FillerColor", "FillerHint", "FillerIndex", "FillerPopupMenu", "FixedCols", "FixedStyle", "FixedTheme", "FocusRect", "GridStyle", "HeaderColor", "HeaderFont", "HeaderLinesCount", "HintOptions", "HotButtons", "IndicatorHint", "IndicatorImages", "IndicatorPopupMenu", "IndicatorWidth", "LinesCount", "LinesCountMax", "LinesCountMin", "ListBorder", "MarkerStyle", "MarkerTransparent", "MasterGrid", "Options", "OrderFields", "ResizeOptions", "ScrollBars", "ScrollProp", "SelectCellColor", "SelectionColor", "SelectRowColor", "Settings", "StretchMode", "StretchWidthMax", "StretchWidthMin", "StripeColor", "TitleImages", "TitleLinesCount", "TitleMarkers", "WheelScrollRows" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", (Borland.Delphi.TClass)XDBGrids.TXCustomDBGrid.MetaTXCustomDBGrid.Instance, new string[] { "OnCalcBoldDays", "OnCalcImageIndex", "OnCellHint", "OnColExpand", "OnColGetText", "OnColSetText", "OnColumnMoving", "OnColumnResize", "OnColumnScroll", "OnExpandClick", "OnFillerClick", "OnHeaderClick", "OnIndicatorClick", "OnLayout", "OnOrderChanged", "OnPaintColumnCell", "OnRowResize", "OnRowSelect" });
		}
		public static void InitializeUnit()
		{
		}
	}
}
