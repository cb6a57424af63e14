namespace XDBListsReg {
    public class Unit {
        static Unit() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBLists.Units.XDBLists).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEAboutDlg.Units.IDEAboutDlg).TypeHandle);
            XDBListsReg();
        }
        public static void Register() {
            string paletteName = "Data Controls";
            Borland.Delphi.__na21253d601aa31a4612b438b[] componentClasses = new Borland.Delphi.__na21253d601aa31a4612b438b[2];
            componentClasses[0] = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            componentClasses[1] = XDBLists.TXDBPrintColumnsDialog.__n14c7642ec669c462b74e43bb.__nb235c1e93c71e7796b98d39c;
            Borland.Vcl.Units.Classes.RegisterComponents(paletteName, componentClasses);
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor((Borland.Delphi.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, (Borland.Vcl.Design.TBaseComponentEditor.__nd90f3e8f90aea02431a8bd96)TXDBColumnsDialogEditor.o.ak);
            string linkageCategory = "Linkage";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a linkageClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] linkageProperties = new string[1];
            linkageProperties[0] = "DBGrid";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(linkageCategory, (Borland.Delphi.__na21253d601aa31a4612b438b)linkageClass, linkageProperties);
            string localizableCategory = "Localizable";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a localizableClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] localizableProperties = new string[3];
            localizableProperties[0] = "ButtonsTitles";
            localizableProperties[1] = "ColumnsTitle";
            localizableProperties[2] = "Title";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(localizableCategory, (Borland.Delphi.__na21253d601aa31a4612b438b)localizableClass, localizableProperties);
            string visualCategory = "Visual";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a visualClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] visualProperties = new string[7];
            visualProperties[0] = "ButtonsTitles";
            visualProperties[1] = "ColumnsTitle";
            visualProperties[2] = "DefaultCount";
            visualProperties[3] = "DefaultWidth";
            visualProperties[4] = "MinimumCount";
            visualProperties[5] = "MinimumWidth";
            visualProperties[6] = "Title";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(visualCategory, (Borland.Delphi.__na21253d601aa31a4612b438b)visualClass, visualProperties);
            string dialogCategory = "XDBColumnsDialog";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a dialogClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] dialogProperties = new string[11];
            dialogProperties[0] = "BorderStyle";
            dialogProperties[1] = "ButtonsTitles";
            dialogProperties[2] = "ColumnsTitle";
            dialogProperties[3] = "DBGrid";
            dialogProperties[4] = "DefaultCount";
            dialogProperties[5] = "DefaultWidth";
            dialogProperties[6] = "HelpContext";
            dialogProperties[7] = "MinimumCount";
            dialogProperties[8] = "MinimumWidth";
            dialogProperties[9] = "Options";
            dialogProperties[10] = "Title";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(dialogCategory, (Borland.Delphi.__na21253d601aa31a4612b438b)dialogClass, dialogProperties);
            string eventsCategory = "XDBColumnsDialog";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a eventsClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] dialogEvents = new string[4];
            dialogEvents[0] = "OnApply";
            dialogEvents[1] = "OnClose";
            dialogEvents[2] = "OnCreate";
            dialogEvents[3] = "onShow";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(eventsCategory, (Borland.Delphi.__na21253d601aa31a4612b438b)eventsClass, dialogEvents);
        }
        public static void XDBListsReg() {
        }
    }
}
