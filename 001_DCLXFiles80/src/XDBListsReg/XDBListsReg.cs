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
            Borland.Delphi.TClass[] componentClasses = new Borland.Delphi.TClass[2];
            componentClasses[0] = XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance;
            componentClasses[1] = XDBLists.TXDBPrintColumnsDialog.MetaTXDBPrintColumnsDialog.Instance;
            Borland.Vcl.Units.Classes.RegisterComponents(paletteName, componentClasses);
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor((Borland.Delphi.TClass)XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, (Borland.Vcl.Design.TBaseComponentEditor.MetaTBaseComponentEditor)TXDBColumnsDialogEditor.MetaTXDBColumnsDialogEditor.Instance);
            string linkageCategory = "Linkage";
            XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog linkageClass = XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance;
            string[] linkageProperties = new string[1];
            linkageProperties[0] = "DBGrid";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(linkageCategory, (Borland.Delphi.TClass)linkageClass, linkageProperties);
            string localizableCategory = "Localizable";
            XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog localizableClass = XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance;
            string[] localizableProperties = new string[3];
            localizableProperties[0] = "ButtonsTitles";
            localizableProperties[1] = "ColumnsTitle";
            localizableProperties[2] = "Title";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(localizableCategory, (Borland.Delphi.TClass)localizableClass, localizableProperties);
            string visualCategory = "Visual";
            XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog visualClass = XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance;
            string[] visualProperties = new string[7];
            visualProperties[0] = "ButtonsTitles";
            visualProperties[1] = "ColumnsTitle";
            visualProperties[2] = "DefaultCount";
            visualProperties[3] = "DefaultWidth";
            visualProperties[4] = "MinimumCount";
            visualProperties[5] = "MinimumWidth";
            visualProperties[6] = "Title";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(visualCategory, (Borland.Delphi.TClass)visualClass, visualProperties);
            string dialogCategory = "XDBColumnsDialog";
            XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog dialogClass = XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance;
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
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(dialogCategory, (Borland.Delphi.TClass)dialogClass, dialogProperties);
            string eventsCategory = "XDBColumnsDialog";
            XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog eventsClass = XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance;
            string[] dialogEvents = new string[4];
            dialogEvents[0] = "OnApply";
            dialogEvents[1] = "OnClose";
            dialogEvents[2] = "OnCreate";
            dialogEvents[3] = "onShow";
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory(eventsCategory, (Borland.Delphi.TClass)eventsClass, dialogEvents);
        }
        public static void XDBListsReg() {
        }
    }
}
