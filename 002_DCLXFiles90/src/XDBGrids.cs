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
            new Borland.Delphi.__na21253d601aa31a4612b438b[] { XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c });
			
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor((Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
            (Borland.Vcl.Design.TBaseComponentEditor.__nd90f3e8f90aea02431a8bd96)TXDBGridEditor.n.aj);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(XDBGrids.TXDBGridColumns), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
			"Columns", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridColumnsProperty.g.ac);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(XDBGrids.TXCustomDBGrid), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
			"MasterGrid", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridMasterGridProperty.i.ae);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, 
			"FieldName", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridFieldNameProperty.j.af);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, 
			"LookupKeyField", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridLookupKeyFieldProperty.k.ag);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, 
			"LookupListFields", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridLookupListFieldProperty.l.ah);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
			"FillerIndex", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridImageIndexProperty.m.ai);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"ImageIndex", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridImageIndexProperty.m.ai);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(int), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"MarkerIndex", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDEGridsDlg.TXDBGridImageIndexProperty.m.ai);
            
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
            (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
            "Hint", 
            (Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
			"FillerHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXDBGrid.__n1186b9a4b1b51d8301a81344.__nb235c1e93c71e7796b98d39c, 
			"IndicatorHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, 
			"EditorHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, 
			"Hint", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Hint", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Caption", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXStringProperty.d.z);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"Header", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXHeaderProperty.f.ab);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string), 
			(Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumnTitle.MetaTXColumnTitle.Instance, 
			"HeaderHint", 
			(Borland.Vcl.Design.TBasePropertyEditor.__n7e25d1b963997990cda65bb0)IDELinesDlg.TXHeaderProperty.f.ab);
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Database", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "FieldName", "LookupDataSet", "LookupKeyField", "LookupListFields" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Help and Hints", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "ToolTips", "ToolTipsWidth" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Image", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "Alignment", "CheckBox", "CheckBoxToggle", "CheckBoxValues", "ImageDraw", "ImageOffsetX", "ImageOffsetY", "Images", "QuickDraw", "Transparent", "TransparentColor", "VAlignment", "Wallpaper" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Input", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "ShowEdit" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Layout", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "DropDownRows", "DropDownWidth", "WidthBase", "WidthMax", "WidthMin" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "EditorHint", "PickList", "PickText", "SuppressRTL", "Title" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "AutoNumber", "CheckBox", "CheckBoxKind", "CheckBoxStyle", "Ellipsis", "ExpandCols", "Expanded", "ShowBlob", "VAlignment", "WidthBase", "WordWrap" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXColumn.__n6871f7e902590d288c8f4580.__nb235c1e93c71e7796b98d39c, new string[] { "AutoNumber", "ButtonStyle", "CheckBox", "CheckBoxKind", "CheckBoxStyle", "CheckBoxToggle", "CheckBoxValues", "DialogOptions", "DropDownMenu", "DropDownWidth", "EditorHint", "Ellipsis", "ExpandCols", "ExpandStyle", "Hint", "ImageDraw", "ImageOffsetX", "ImageOffsetY", "Images", "ListOptions", "LookupDataSet", "LookupKeyField", "LookupListFields", "PickOptions", "PickText", "QuickDraw", "Report", "ShowBlob", "ShowEdit", "SuppressRTL", "ToolTips", "ToolTipsWidth", "Transparent", "TransparentColor", "VAlignment", "Wallpaper", "WidthBase", "WidthMax", "WidthMin", "WordWrap" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Action", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "StretchMode" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Database", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "Columns", "OrderFields", "OnOrderChanged" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Image", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "FillerIndex", "IndicatorImages", "TitleImages", "TitleMarkers", "OnCalcImageIndex" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Layout", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "GridStyle", "HeaderLinesCount", "IndicatorWidth", "LinesCount", "LinesCountMax", "LinesCountMin", "Settings", "StretchWidthMax", "StretchWidthMin", "TitleLinesCount", "OnLayout" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Legacy", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "Ctl3DAuto" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "FillerHint" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "FixedCols", "FixedStyle", "FixedTheme", "FocusRect", "HeaderLinesCount", "HotButtons", "LinesCount", "ListBorder", "MarkerStyle", "MarkerTransparent", "ScrollBars", "ScrollProp", "StretchMode", "TitleLinesCount" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "Ctl3DAuto", "DoubleBuffered", "DragRows", "EditorColor", "FillerButton", "FillerColor", "FillerHint", "FillerIndex", "FillerPopupMenu", "FixedCols", "FixedStyle", "FixedTheme", "FocusRect", "GridStyle", "HeaderColor", "HeaderFont", "HeaderLinesCount", "HintOptions", "HotButtons", "IndicatorHint", "IndicatorImages", "IndicatorPopupMenu", "IndicatorWidth", "LinesCount", "LinesCountMax", "LinesCountMin", "ListBorder", "MarkerStyle", "MarkerTransparent", "MasterGrid", "Options", "OrderFields", "ResizeOptions", "ScrollBars", "ScrollProp", "SelectCellColor", "SelectionColor", "SelectRowColor", "Settings", "StretchMode", "StretchWidthMax", "StretchWidthMin", "StripeColor", "TitleImages", "TitleLinesCount", "TitleMarkers", "WheelScrollRows" });
			
			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBGrid", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBGrids.TXCustomDBGrid.__n027c17223a710436566ee75f.__nb235c1e93c71e7796b98d39c, new string[] { "OnCalcBoldDays", "OnCalcImageIndex", "OnCellHint", "OnColExpand", "OnColGetText", "OnColSetText", "OnColumnMoving", "OnColumnResize", "OnColumnScroll", "OnExpandClick", "OnFillerClick", "OnHeaderClick", "OnIndicatorClick", "OnLayout", "OnOrderChanged", "OnPaintColumnCell", "OnRowResize", "OnRowSelect" });
		}
		public static void InitializeUnit()
		{
		}
	}
}
