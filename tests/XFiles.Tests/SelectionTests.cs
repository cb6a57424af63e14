/*
 * Exercises multi-row selection on a four-row fixture with dgMultiSelect set. The first test
 * covers SelectAll, InvertAll and UnselectAll and the OnRowSelect actions they raise. The second
 * covers Ctrl-click and Shift-key selection, then deletes the rows with Ctrl and key 46. That
 * delete asks for confirmation first, so Screen.OnActiveFormChange is pointed at ClickOK, which
 * presses the prompt's OK button when it becomes the active form. The hook is removed in a
 * finally.
 */
using System.Collections.Generic;
using Borland.Vcl;
using Borland.Vcl.Units;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>Rows selected, unselected and inverted through the bookmark list; Ctrl+Del deletes them after the prompt.</summary>
    public class SelectionTests
    {
        static Fixture MultiSelect()
        {
            var f = new Fixture(("Ann", "Oslo", 31), ("Bob", "Rome", 42), ("Cid", "Kiev", 23), ("Dan", "Riga", 54));
            f.Grid.Options |= TXDBGridOptions.dgMultiSelect;
            return f;
        }

        [Fact]
        public void SelectAllInvertAllAndCountAndTheRowSelectEvents()
        {
            var f = MultiSelect();
            var actions = new List<TSelectAction>();
            f.Grid.OnRowSelect += (s, a) => actions.Add(a);
            f.Grid.SelectAll();
            Assert.Equal(4, f.Grid.SelectedRows.Count);
            // SelectAll raises one saClear followed by one saSelect per row, and leaves the
            // current record on the first row.
            Assert.Equal(new[] { TSelectAction.saClear, TSelectAction.saSelect, TSelectAction.saSelect, TSelectAction.saSelect, TSelectAction.saSelect }, actions);
            Assert.Equal("Ann", f.DataSet.FieldByName("Name").AsString);
            f.DataSet.Next();
            // Unselecting the second row and then inverting leaves only that row selected, so the
            // count goes from 4 to 3 to 1.
            f.Grid.SelectedRows.CurrentRowSelected = false;
            f.Grid.InvertAll();
            Assert.Equal(1, f.Grid.SelectedRows.Count);
            Assert.True(f.Grid.SelectedRows.CurrentRowSelected);
            f.Grid.UnselectAll();
            Assert.Equal(0, f.Grid.SelectedRows.Count);
        }

        /// <summary>Answers the confirm prompt (the message form MessageDlg shows) with its OK button.</summary>
        static void ClickOK(object Sender)
        {
            (Forms.Screen.ActiveForm?.FindComponent("OK") as TButton)?.Click();
        }

        [Fact]
        public void CtrlClickSelectsRowsAndCtrlDelDeletesThemAfterThePrompt()
        {
            var f = MultiSelect();
            var g = f.Grid;
            TRect r = g.CellRect(1, 2);
            // Grid row 0 holds the titles, so the Ctrl-click on row 2 selects the second record.
            // Shift with key 40 then adds the next row, giving two.
            g.MouseDown(TMouseButton.mbLeft, TShiftState.ssCtrl, r.Left + 2, r.Top + 2);
            g.MouseUp(TMouseButton.mbLeft, TShiftState.ssCtrl, r.Left + 2, r.Top + 2);
            ushort key = 40;
            g.KeyDown(ref key, TShiftState.ssShift);
            Assert.Equal(2, g.SelectedRows.Count);
            // With nothing answering the prompt, this first delete removes nothing, and the record
            // count stays 4.
            key = 46;
            g.KeyDown(ref key, TShiftState.ssCtrl);
            Assert.Equal(4, f.DataSet.RecordCount);
            Forms.Screen.OnActiveFormChange = ClickOK;
            try
            {
                key = 46;
                g.KeyDown(ref key, TShiftState.ssCtrl);
            }
            finally { Forms.Screen.OnActiveFormChange = null; }
            // After OK, the two selected records, Bob and Cid, are deleted and the selection is
            // emptied, leaving Ann and Dan in order.
            Assert.Equal(0, g.SelectedRows.Count);
            Assert.Equal(2, f.DataSet.RecordCount);
            f.DataSet.First();
            Assert.Equal("Ann", f.DataSet.FieldByName("Name").AsString);
            f.DataSet.Next();
            Assert.Equal("Dan", f.DataSet.FieldByName("Name").AsString);
        }
    }
}
