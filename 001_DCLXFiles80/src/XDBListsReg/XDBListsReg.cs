/*
 * Sets up design-time registration for the column dialog components. The static constructor runs
 * the dependency units' class constructors in order, then calls XDBListsReg. Register puts
 * TXDBColumnsDialog and TXDBPrintColumnsDialog on the Data Controls palette page. It gives only
 * TXDBColumnsDialog a component editor and files that class's properties and events into Object
 * Inspector categories.
 */
namespace XDBListsReg {
    public class Unit {
        /// <summary>
        /// Initializes System, DesignIntf, DesignEditors, Classes, XDBLists and IDEAboutDlg in this
        /// order; RunClassConstructor skips any type already initialized.
        /// </summary>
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
            Borland.Vcl.Units.Classes.RegisterComponents("Data Controls", new Borland.Delphi.TClass[] { XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, XDBLists.TXDBPrintColumnsDialog.MetaTXDBPrintColumnsDialog.Instance });
            // No component editor or categories are registered here for TXDBPrintColumnsDialog.
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor(XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, TXDBColumnsDialogEditor.MetaTXDBColumnsDialogEditor.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Linkage", XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, new string[] { "DBGrid" });
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Localizable", XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, new string[] { "ButtonsTitles", "ColumnsTitle", "Title" });
            // ButtonsTitles, ColumnsTitle and Title sit in Localizable, Visual and
            // XDBColumnsDialog at once.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("Visual", XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, new string[] { "ButtonsTitles", "ColumnsTitle", "DefaultCount", "DefaultWidth", "MinimumCount", "MinimumWidth", "Title" });
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBColumnsDialog", XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, new string[] { "BorderStyle", "ButtonsTitles", "ColumnsTitle", "DBGrid", "DefaultCount", "DefaultWidth", "HelpContext", "MinimumCount", "MinimumWidth", "Options", "Title" });
            // Event names form a second list under the same XDBColumnsDialog category as the
            // properties above.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertiesInCategory("XDBColumnsDialog", XDBLists.TXDBColumnsDialog.MetaTXDBColumnsDialog.Instance, new string[] { "OnApply", "OnClose", "OnCreate", "onShow" });
        }
        public static void XDBListsReg() {
        }
    }
}
