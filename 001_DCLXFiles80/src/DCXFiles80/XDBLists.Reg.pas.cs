namespace XDBListsReg {
    public class Unit {
        static Unit() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.DesignIntf.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.DesignEditors.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XDBLists.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IDEAboutDlg.Unit).TypeHandle);
            XDBListsReg();
        }
        public static void Register() {
            string paletteName = "Data Controls";
            Borland.Delphi.System.__na21253d601aa31a4612b438b[] componentClasses = new Borland.Delphi.System.__na21253d601aa31a4612b438b[2];
            componentClasses[0] = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            componentClasses[1] = XDBLists.TXDBPrintColumnsDialog.__n14c7642ec669c462b74e43bb.__nb235c1e93c71e7796b98d39c;
            Borland.Vcl.Classes.Unit.RegisterComponents(paletteName, componentClasses);
            Borland.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor((Borland.Delphi.System.__na21253d601aa31a4612b438b)XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c, (Borland.Vcl.Design.DesignIntf.TBaseComponentEditor.__nd90f3e8f90aea02431a8bd96)TXDBColumnsDialogEditor.o.ad);
            string linkageCategory = "Linkage";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a linkageClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] linkageProperties = new string[1];
            linkageProperties[0] = "DBGrid";
            Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(linkageCategory, (Borland.Delphi.System.__na21253d601aa31a4612b438b)linkageClass, linkageProperties);
            string localizableCategory = "Localizable";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a localizableClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] localizableProperties = new string[3];
            localizableProperties[0] = "ButtonsTitles";
            localizableProperties[1] = "ColumnsTitle";
            localizableProperties[2] = "Title";
            Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(localizableCategory, (Borland.Delphi.System.__na21253d601aa31a4612b438b)localizableClass, localizableProperties);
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
            Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(visualCategory, (Borland.Delphi.System.__na21253d601aa31a4612b438b)visualClass, visualProperties);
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
            Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(dialogCategory, (Borland.Delphi.System.__na21253d601aa31a4612b438b)dialogClass, dialogProperties);
            string eventsCategory = "XDBColumnsDialog";
            XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a eventsClass = XDBLists.TXDBColumnsDialog.__n482e46092100bd6196ceb36a.__nb235c1e93c71e7796b98d39c;
            string[] dialogEvents = new string[4];
            dialogEvents[0] = "OnApply";
            dialogEvents[1] = "OnClose";
            dialogEvents[2] = "OnCreate";
            dialogEvents[3] = "onShow";
            Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(eventsCategory, (Borland.Delphi.System.__na21253d601aa31a4612b438b)eventsClass, dialogEvents);
        }
        public static void XDBListsReg() {
        }
    }
}
