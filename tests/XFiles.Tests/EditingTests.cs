using System.Collections.Generic;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>G6: keys move the current cell; the in-place editor, its pick list and check boxes edit the fields.</summary>
    public class EditingTests
    {
        /// <summary>The three-row fixture with the grid focused on its form (the editor shows only in the active control).</summary>
        static Fixture Focused()
        {
            var f = Fixture.Three();
            f.Form.ActiveControl = f.Grid;
            return f;
        }

        static void Key(TXDBGrid Grid, ushort Key, TShiftState Shift = 0) { Grid.KeyDown(ref Key, Shift); }

        static void Type(TInplaceEdit Editor, string Text)
        {
            Editor.SelectAll();
            foreach (var ch in Text) { char c = ch; Editor.KeyPress(ref c); }
        }

        [Fact]
        public void TypingInTheEditorPostsTheTextThroughColSetText()
        {
            var f = Focused();
            f.Grid.OnColSetText += (TXColumn Column, ref string Text) => Text = Text.ToUpper();
            Key(f.Grid, 113);
            Assert.Equal("Ann", f.Grid.InplaceEditor.Text);
            Type(f.Grid.InplaceEditor, "Zoe");
            Assert.Equal(TDataSetState.dsEdit, f.DataSet.State);
            Key(f.Grid, 40);
            Assert.Equal(TDataSetState.dsBrowse, f.DataSet.State);
            f.DataSet.First();
            Assert.Equal("ZOE", f.DataSet.FieldByName("Name").AsString);
        }

        [Fact]
        public void ArrowsTabHomeAndTheWheelMoveTheCellSkippingHiddenColumns()
        {
            var f = Focused();
            var g = f.Grid;
            var entered = new List<int>();
            g.OnColEnter += s => entered.Add(g.SelectedIndex);
            g.Columns[1].Visible = false;
            Key(g, 39);
            Assert.Equal(2, g.SelectedIndex);
            Key(g, 9);
            Assert.Equal(("Bob", 0), (f.DataSet.FieldByName("Name").AsString, g.SelectedIndex));
            Key(g, 9, TShiftState.ssShift);
            Assert.Equal(("Ann", 2), (f.DataSet.FieldByName("Name").AsString, g.SelectedIndex));
            Key(g, 36);
            Assert.Equal(new[] { 2, 0, 2, 0 }, entered);
            g.WheelScrollRows = 2;
            g.DoMouseWheelDown(0, new TPoint(10, 10));
            Assert.Equal("Cid", f.DataSet.FieldByName("Name").AsString);
        }

        /// <summary>Opens the column's popup through the edit button and clicks its item Index.</summary>
        static void ChooseFromPickList(TXDBGrid Grid, int Index)
        {
            Grid.EditButtonClick();
            var list = (TCustomListBox)((TXDBGridInplaceEdit)Grid.InplaceEditor).ActiveList;
            TRect r = list.ItemRect(Index);
            list.MouseDown(TMouseButton.mbLeft, 0, r.Left + 2, r.Top + 2);
            list.MouseUp(TMouseButton.mbLeft, 0, r.Left + 2, r.Top + 2);
        }

        [Fact]
        public void ThePickListSetsTheChosenValue()
        {
            var f = Focused();
            f.Grid.Columns[1].PickList.Add("Oslo");
            f.Grid.Columns[1].PickList.Add("Kiev");
            Key(f.Grid, 39);
            ChooseFromPickList(f.Grid, 1);
            Assert.False(((TXDBGridInplaceEdit)f.Grid.InplaceEditor).ListVisible);
            Assert.Equal("Kiev", f.DataSet.FieldByName("City").AsString);
        }

        [Fact]
        public void SpaceAndAClickToggleACheckBoxBetweenItsValues()
        {
            var f = Focused();
            var c = f.Grid.Columns[1];
            c.CheckBox = true;
            c.CheckBoxValues = "Oslo;Rome";
            Assert.True(c.IsCheckBoxValue(true));
            Key(f.Grid, 39);
            char space = ' ';
            f.Grid.KeyPress(ref space);
            Assert.Equal(("Rome", '\0'), (f.DataSet.FieldByName("City").AsString, space));
            Assert.True(c.IsCheckBoxValue(false));
            TRect r = f.Grid.CellRect(2, 1);
            f.Grid.MouseDown(TMouseButton.mbLeft, 0, r.Left + 2, r.Top + 2);
            f.Grid.MouseUp(TMouseButton.mbLeft, 0, r.Left + 2, r.Top + 2);
            Assert.Equal("Oslo", f.DataSet.FieldByName("City").AsString);
        }

        [Fact]
        public void AReadOnlyColumnRefusesTypingAndItsPickList()
        {
            var f = Focused();
            f.Grid.Columns[1].ReadOnly = true;
            f.Grid.Columns[1].PickList.Add("Kiev");
            Key(f.Grid, 39);
            Key(f.Grid, 113);
            Type(f.Grid.InplaceEditor, "Rome");
            ChooseFromPickList(f.Grid, 0);
            Assert.Equal(("Oslo", TDataSetState.dsBrowse), (f.DataSet.FieldByName("City").AsString, f.DataSet.State));
        }
    }
}
