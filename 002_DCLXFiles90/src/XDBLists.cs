namespace XDBListsReg.Units
{
    public sealed class XDBListsReg
    {
        static XDBListsReg()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBLists.Units.XDBLists).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEAboutDlg.Units.IDEAboutDlg).TypeHandle);
            InitializeUnit();
        }

		public static void Register()
		{
			Borland.Vcl.Units.Classes.RegisterComponents("Data Controls", 
            new Borland.Delphi.__na21253d601aa31a4612b438b[] { XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, XDBLists.TXDBPrintColumnsDialog.__n14c7642ec669c462b74e43bb.__nb235c1e93c71e7796b98d39c });
			
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor((Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, 
            (Borland.Vcl.Design.TBaseComponentEditor.__nd90f3e8f90aea02431a8bd96)TXDBColumnsDialogEditor.o.ak);

			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Linkage", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, new string[] { "DBGrid" });

			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, new string[] { "ButtonsTitles", "ColumnsTitle", "Title" });

			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, new string[] { "ButtonsTitles", "ColumnsTitle", "DefaultCount", "DefaultWidth", "MinimumCount", "MinimumWidth", "Title" });

			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBColumnsDialog", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, new string[] { "BorderStyle", "ButtonsTitles", "ColumnsTitle", "DBGrid", "DefaultCount", "DefaultWidth", "HelpContext", "MinimumCount", "MinimumWidth", "Options", "Title" });

			Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBColumnsDialog", (Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, new string[] { "OnApply", "OnClose", "OnCreate", "onShow" });
		}
		public static void InitializeUnit()
		{
		}
	}
}
