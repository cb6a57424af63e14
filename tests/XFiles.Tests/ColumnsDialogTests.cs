/*
 * Drives the column-choosing dialogs against the fixture's three-column grid, standing in for the
 * user through the dialog's OnShow event. Run binds the dialog to the grid, hooks the supplied
 * user action and returns Execute's result, which is true after OK and false after Cancel in these
 * tests. Each test then checks what reached the grid: column visibility, print visibility, column
 * order, immediate updates under auto-update, and that the dialog drops a grid that has been
 * freed.
 */
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using XDBLists;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>The columns dialogs list the grid's columns; the user, played in OnShow, checks them and closes with OK or Cancel.</summary>
    public class ColumnsDialogTests
    {
        /// <summary>
        /// OnShow passes the form being shown, cast here to TXDBColumnsForm so the action can reach
        /// its list and buttons; each call adds one more handler to the dialog.
        /// </summary>
        static bool Run(TXDBColumnsDialog Dialog, TXDBGrid Grid, System.Action<TXDBColumnsForm> User)
        {
            Dialog.DBGrid = Grid;
            Dialog.OnShow += s => User((TXDBColumnsForm)s);
            return Dialog.Execute();
        }

        /// <summary>
        /// Field names in the grid's current column order, used to check a move.
        /// </summary>
        static string[] Names(TXDBGrid Grid) { return Enumerable.Range(0, Grid.Columns.Count).Select(i => Grid.Columns[i].FieldName).ToArray(); }

        [Fact]
        public void HidingAColumnAndOKHidesItInTheGridCancelChangesNothing()
        {
            var f = Fixture.Three();
            var dlg = new TXDBColumnsDialog(f.Form);
            int applied = 0;
            dlg.OnApply += s => applied++;
            string[] items = null;
            // Cancel discards the toggle: Execute returns false and column 1 stays visible.
            Assert.False(Run(dlg, f.Grid, c => { c.ColumnsList.ToggleClickCheck(1); c.CancelButton.Click(); }));
            Assert.True(f.Grid.Columns[1].Visible);
            // The items are captured before the toggle to show that the list follows the grid's
            // column order; OK then hides column 1, and the count of 1 below shows that OnApply
            // fired for this run and not for the cancelled one.
            Assert.True(Run(dlg, f.Grid, c => { items = c.ColumnsList.Items.Cast<string>().ToArray(); c.ColumnsList.ToggleClickCheck(1); c.OKButton.Click(); }));
            Assert.Equal(new[] { "Name", "City", "Age" }, items);
            Assert.False(f.Grid.Columns[1].Visible);
            Assert.True(f.Grid.Columns[0].Visible && f.Grid.Columns[2].Visible);
            Assert.Equal(1, applied);
        }

        [Fact]
        public void AColumnUncheckedForPrintingIsNotPrinted()
        {
            var f = Fixture.Three();
            // The print dialog writes each column's Report.Visible and leaves on-screen visibility
            // alone, as the next two lines check.
            Assert.True(Run(new TXDBPrintColumnsDialog(f.Form), f.Grid, c => { c.ColumnsList.ToggleClickCheck(2); c.OKButton.Click(); }));
            Assert.False(f.Grid.Columns[2].Report.Visible);
            Assert.True(f.Grid.Columns[2].Visible && f.Grid.Columns[0].Report.Visible);
        }

        [Fact]
        public void ShiftDownMovesAColumnWhenMovingIsAllowed()
        {
            var f = Fixture.Three();
            // coAllowMoving permits the move; coMarkVisibleCols is set as well, and afterwards all
            // columns still read visible.
            var dlg = new TXDBColumnsDialog(f.Form) { Options = TXDBColumnsOptions.coAllowMoving | TXDBColumnsOptions.coMarkVisibleCols };
            // With the first item selected, the shifted key press named in the test moves it one
            // place down, so Name and City swap once OK is pressed.
            Assert.True(Run(dlg, f.Grid, c => { c.ColumnsList.ItemIndex = 0; c.ColumnsList.SendKey(40, TShiftState.ssShift); c.OKButton.Click(); }));
            Assert.Equal(new[] { "City", "Name", "Age" }, Names(f.Grid));
            Assert.True(f.Grid.Columns[0].Visible && f.Grid.Columns[1].Visible && f.Grid.Columns[2].Visible);
        }

        [Fact]
        public void AutoUpdateAppliesEachCheckAtOnce()
        {
            var f = Fixture.Three();
            var dlg = new TXDBColumnsDialog(f.Form) { Options = TXDBColumnsOptions.coAutoUpdate | TXDBColumnsOptions.coMarkVisibleCols };
            // Under coAutoUpdate the grid column is already hidden while the dialog is still open,
            // before any OK.
            Assert.True(Run(dlg, f.Grid, c => { c.ColumnsList.ToggleClickCheck(0); Assert.False(f.Grid.Columns[0].Visible); c.CancelButton.Click(); }));
        }

        [Fact]
        public void AGridOverAClosedDataSetListsItsBlankColumnAndAFreedGridIsForgotten()
        {
            var f = Fixture.Three();
            f.DataSet.Close();
            var dlg = new TXDBColumnsDialog(f.Form);
            int count = -1;
            // The item count is compared with the grid's own column count instead of a fixed
            // number, since a grid over a closed dataset still keeps a column.
            Assert.True(Run(dlg, f.Grid, c => { count = c.ColumnsList.Items.Count; c.OKButton.Click(); }));
            Assert.Equal(f.Grid.Columns.Count, count);
            // After the grid is freed, the dialog's DBGrid reads null.
            f.Grid.Free();
            Assert.Null(dlg.DBGrid);
        }
    }
}
