/*
 * Sets up a form designer over the fixture's form after running both design packages' Register,
 * then works the editors the IDE would look up for a grid and for a columns dialog. Component
 * editors come from DesignEditors; their verbs are listed and executed, and windows they open are
 * found afterwards among the application's components with Last. Property editors are queried
 * through Values, which collects what GetValues offers. The tests cover the columns editor window
 * and its actions, the MasterGrid and FieldName value lists, the dialog's test verb and the about
 * box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Vcl.Design.Units;
using Borland.Vcl.Units;
using IDEGridsDlg;
using XDBGrids;
using XDBLists;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>What the IDE opens from the registered editors for a grid (and a columns dialog) on a form in design state.</summary>
    public class DesignEditorTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own three-row fixture
        /// and designer.
        /// </summary>
        readonly Fixture F = Fixture.Three();
        readonly TFormDesigner Designer;

        public DesignEditorTests()
        {
            // Both Register calls run before the designer is built and before any editor lookup in
            // the tests.
            XDBGridsReg.Units.XDBGridsReg.Register();
            XDBListsReg.Units.XDBListsReg.Register();
            // The grid's name appears in the columns editor caption checked below.
            F.Grid.Name = "Grid1";
            Designer = new TFormDesigner(F.Form);
        }

        /// <summary>
        /// Returns the newest component of type T owned by the application, or null; windows opened
        /// by a verb are found this way because ExecuteVerb returns nothing.
        /// </summary>
        static T Last<T>() { return Enumerable.Range(0, TComponentHelper.get_ComponentCount(Forms.Application)).Select(i => TComponentHelper.get_Components(Forms.Application, i)).OfType<T>().LastOrDefault(); }
        /// <summary>
        /// Captions of the editor window's list rows in list order, which the tests show as index,
        /// dash and field name.
        /// </summary>
        static string[] Listed(TXDBGridColumnsEditor W) { return Enumerable.Range(0, W.FormListView.Items.Count).Select(i => W.FormListView.Items[i].Caption).ToArray(); }
        /// <summary>
        /// GetValues reports each offered value through a callback, and each one is appended to the
        /// list.
        /// </summary>
        List<string> Values(string Prop, System.MarshalByRefObject Instance) { var l = new List<string>(); DesignEditors.GetPropertyEditor(Designer, Prop, Instance).GetValues(l.Add); return l; }

        TXDBGridColumnsEditor OpenColumnsEditor()
        {
            // The verbs are the suite title, a separator and the columns editor, so index 2 opens
            // the editor.
            var ed = DesignEditors.GetComponentEditor(F.Grid, Designer);
            Assert.Equal(new[] { "X-Files Components", "-", "Co&lumns Editor..." }, Enumerable.Range(0, ed.GetVerbCount()).Select(ed.GetVerb));
            ed.ExecuteVerb(2);
            return Last<TXDBGridColumnsEditor>();
        }

        [Fact]
        public void ColumnsEditorVerbOpensTheWindowForTheGrid()
        {
            var w = OpenColumnsEditor();
            Assert.Same(F.Grid, w.DBGrid);
            Assert.True(w.Visible && w.Active);
            Assert.Equal("Editing Grid1.Columns", w.Caption);
            w.Free();
        }

        [Fact]
        public void ColumnsEditorActionsChangeTheGridsColumnsAndItsSizeIsKept()
        {
            var w = OpenColumnsEditor();
            // AddAll turns the default columns into customized ones, one for each field.
            w.AddAll.Execute();
            Assert.Equal(new[] { "0 - Name", "1 - City", "2 - Age" }, Listed(w));
            Assert.Equal(TDBGridColumnsState.csCustomized, F.Grid.Columns.State);
            // Selecting a column in the designer moves the list selection to that column's row.
            Designer.SelectComponent(F.Grid.Columns[1]);
            Assert.Equal("1 - City", w.FormListView.Selected.Caption);
            w.Delete.Execute();
            Assert.Equal(new[] { "Name", "Age" }, Enumerable.Range(0, F.Grid.Columns.Count).Select(i => F.Grid.Columns[i].FieldName));
            Assert.Equal(new[] { "0 - Name", "1 - Age" }, Listed(w));
            // The pasted copy is another Age column, appended at index 2 and selected;
            // DeleteSelection then removes it again.
            Designer.CopySelection();
            Designer.PasteSelection();
            Assert.Equal(new[] { "0 - Name", "1 - Age", "2 - Age" }, Listed(w));
            Assert.Equal("2 - Age", w.FormListView.Selected.Caption);
            Designer.DeleteSelection();
            Assert.Equal(new[] { "0 - Name", "1 - Age" }, Listed(w));
            F.Grid.Columns[0].Title.Caption = "Who";
            w.FormListView.Items[0].Selected = true;
            // Restore returns the selected column's title caption to its field name.
            w.Restore.Execute();
            Assert.Equal("Name", F.Grid.Columns[0].Title.Caption);
            // The width is set before the window closes; ProcessMessages lets the close finish,
            // and a reopened editor starts at 301.
            w.Width = 301;
            w.Close();
            Forms.Application.ProcessMessages();
            var again = OpenColumnsEditor();
            Assert.Equal(301, again.Width);
            again.Free();
        }

        [Fact]
        public void MasterGridLeavesOutCyclesAndFieldNameListsTheFields()
        {
            // Grid2 has Grid1 as its master, so offering Grid2 to Grid1 would make a cycle; Grid1
            // is offered only Grid3, and neither list contains the grid itself.
            var g2 = new TXDBGrid(F.Form) { Name = "Grid2", Parent = F.Form, MasterGrid = F.Grid };
            new TXDBGrid(F.Form) { Name = "Grid3", Parent = F.Form };
            Assert.Equal(new[] { "Grid3" }, Values("MasterGrid", F.Grid));
            Assert.Equal(new[] { "Grid1", "Grid3" }, Values("MasterGrid", g2));

            var ds = new TClientDataSet(F.Form);
            ds.FieldDefs.Add("Id", TFieldType.ftInteger);
            ds.FieldDefs.Add("Addr", TFieldType.ftADT).ChildDefs.Add("Zip", TFieldType.ftString, 5);
            ds.CreateDataSet(); ds.Close();
            F.Source.DataSet = ds;
            // The FieldName list is read from a closed dataset and includes the ADT field and its
            // child by dotted name; reading it leaves the dataset closed.
            Assert.Equal(new[] { "Id", "Addr", "Addr.Zip" }, Values("FieldName", F.Grid.Columns.Add()));
            Assert.False(ds.Active);
        }

        [Fact]
        public void TestDialogRunsTheDialogWithoutItsHelpContext()
        {
            var dialog = new TXDBColumnsDialog(F.Form) { DBGrid = F.Grid, HelpContext = 7 };
            var seen = new List<int>();
            dialog.OnShow += s => { seen.Add((int)((TXDBColumnsForm)s).HelpContext); ((TXDBColumnsForm)s).CancelButton.Click(); };
            var ed = DesignEditors.GetComponentEditor(dialog, Designer);
            Assert.Equal(new[] { "X-Files Components", "-", "Test Dialog" }, Enumerable.Range(0, ed.GetVerbCount()).Select(ed.GetVerb));
            ed.ExecuteVerb(2);
            ed.Edit();
            // Both the verb and Edit show the dialog with a HelpContext of 0 on its form, while
            // the dialog component keeps 7.
            Assert.Equal(new[] { 0, 0 }, seen);
            Assert.Equal(7, (int)dialog.HelpContext);
        }

        [Fact]
        public void FirstVerbShowsTheAboutBox()
        {
            IDEAboutDlg.TXFCAboutForm about = null;
            // The about box is modal, so its form is caught when it becomes the active form; ??
            // keeps the first one seen.
            Forms.Screen.OnActiveFormChange = s => about = about ?? Forms.Screen.ActiveForm as IDEAboutDlg.TXFCAboutForm;
            DesignEditors.GetComponentEditor(F.Grid, Designer).ExecuteVerb(0);
            Forms.Screen.OnActiveFormChange = null;
            Assert.Equal("X-Files Components", about.ProductLabel.Caption);
            // The box closes with mrCancel and is no longer among the application's components
            // once the verb returns.
            Assert.Equal(TModalResult.mrCancel, about.ModalResult);
            Assert.Null(Last<IDEAboutDlg.TXFCAboutForm>());
        }
    }
}
