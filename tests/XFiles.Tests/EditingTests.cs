/*
 * Drives the grid with simulated key presses, mouse clicks and list choices, then checks what
 * reaches the dataset. Focused gives the fixture with the grid active, Key sends KeyDown to the
 * grid, and Type replaces the editor text one KeyPress at a time. ChooseFromPickList opens the
 * editor's popup and clicks one of its items. Books swaps in a one-record dataset with a float
 * field, an integer key and a lookup field for the calculator and lookup tests. The checks cover
 * posting through OnColSetText, moves past hidden columns, pick lists, check boxes, read-only
 * refusal, the editor button and the calculator.
 */
using System.Collections.Generic;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>Keys move the current cell; the in-place editor, its pick list and check boxes edit the fields.</summary>
    public class EditingTests
    {
        /// <summary>The three-row fixture with the grid focused on its form (the editor shows only in the active control).</summary>
        static Fixture Focused()
        {
            var f = Fixture.Three();
            f.Form.ActiveControl = f.Grid;
            return f;
        }

        /// <summary>
        /// KeyDown takes the key by reference; any change it makes is discarded here.
        /// </summary>
        static void Key(TXDBGrid Grid, ushort Key, TShiftState Shift = 0) { Grid.KeyDown(ref Key, Shift); }

        static void Type(TInplaceEdit Editor, string Text)
        {
            // Selecting everything first makes the typed text replace the cell's text instead of
            // being inserted into it.
            Editor.SelectAll();
            // KeyPress takes its char by reference, so each character is copied to a local first.
            foreach (var ch in Text) { char c = ch; Editor.KeyPress(ref c); }
        }

        [Fact]
        public void TypingInTheEditorPostsTheTextThroughColSetText()
        {
            var f = Focused();
            // The handler rewrites the text before it is stored, so the typed name is posted in
            // upper case.
            f.Grid.OnColSetText += (TXColumn Column, ref string Text) => Text = Text.ToUpper();
            // After key 113 the editor holds the first cell's current text.
            Key(f.Grid, 113);
            Assert.Equal("Ann", f.Grid.InplaceEditor.Text);
            Type(f.Grid.InplaceEditor, "Zoe");
            // Typing alone puts the dataset into edit; moving to another row posts the record and
            // returns it to browse.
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
            // Records the selected column on each column entry, showing the order of the moves.
            g.OnColEnter += s => entered.Add(g.SelectedIndex);
            g.Columns[1].Visible = false;
            // With column 1 hidden, one move right from column 0 lands on column 2.
            Key(g, 39);
            Assert.Equal(2, g.SelectedIndex);
            // Tab from the last visible column wraps to the first column of the next row; shift
            // plus tab goes back to the last visible column of the row before.
            Key(g, 9);
            Assert.Equal(("Bob", 0), (f.DataSet.FieldByName("Name").AsString, g.SelectedIndex));
            Key(g, 9, TShiftState.ssShift);
            Assert.Equal(("Ann", 2), (f.DataSet.FieldByName("Name").AsString, g.SelectedIndex));
            Key(g, 36);
            // The list holds 2, 0 and 2 from the moves above, then 0 from key 36, which returns to
            // the first column.
            Assert.Equal(new[] { 2, 0, 2, 0 }, entered);
            g.WheelScrollRows = 2;
            // With WheelScrollRows at 2, one wheel step down from the first row reaches the third.
            g.DoMouseWheelDown(0, new TPoint(10, 10));
            Assert.Equal("Cid", f.DataSet.FieldByName("Name").AsString);
            g.Options &= ~TXDBGridOptions.dgIndicator;
            g.Columns[1].Visible = true;
            g.Columns[2].Visible = false;
            // Column 2 is now the hidden one, so shift plus tab from column 0 of the third row
            // goes back to column 1 of the second, even with the indicator removed.
            Key(g, 9, TShiftState.ssShift);
            Assert.Equal(("Bob", 1), (f.DataSet.FieldByName("Name").AsString, g.SelectedIndex));
        }

        /// <summary>Opens the column's popup through the edit button and clicks its item Index.</summary>
        static void ChooseFromPickList(TXDBGrid Grid, int Index)
        {
            Grid.EditButtonClick();
            // ActiveList is the popup the button opened, read as a list box so an item's rectangle
            // can be clicked.
            var list = (TCustomListBox)((TXDBGridInplaceEdit)Grid.InplaceEditor).ActiveList;
            TRect r = list.ItemRect(Index);
            // A press and release two pixels inside the item's rectangle choose that item.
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
            // After moving right onto City, choosing the second entry writes it to the field and
            // closes the list.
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
            // The first value counts as checked and the second as unchecked: the current city
            // matches the first, so IsCheckBoxValue(true) holds.
            c.CheckBoxValues = "Oslo;Rome";
            Assert.True(c.IsCheckBoxValue(true));
            Key(f.Grid, 39);
            char space = ' ';
            // The grid consumes the space, setting it to '\0', and flips City to the other value.
            f.Grid.KeyPress(ref space);
            Assert.Equal(("Rome", '\0'), (f.DataSet.FieldByName("City").AsString, space));
            Assert.True(c.IsCheckBoxValue(false));
            // Grid column 2 is City, because column 0 is the indicator; a click inside that cell
            // flips the value back to the first one.
            TRect r = f.Grid.CellRect(2, 1);
            f.Grid.MouseDown(TMouseButton.mbLeft, 0, r.Left + 2, r.Top + 2);
            f.Grid.MouseUp(TMouseButton.mbLeft, 0, r.Left + 2, r.Top + 2);
            Assert.Equal("Oslo", f.DataSet.FieldByName("City").AsString);
        }

        [Fact]
        public void AReadOnlyColumnRefusesTypingAndItsPickList()
        {
            var f = Focused();
            // With City read-only, neither typing in the editor nor choosing from its pick list
            // changes the field or takes the dataset out of browse.
            f.Grid.Columns[1].ReadOnly = true;
            f.Grid.Columns[1].PickList.Add("Kiev");
            Key(f.Grid, 39);
            Key(f.Grid, 113);
            Type(f.Grid.InplaceEditor, "Rome");
            ChooseFromPickList(f.Grid, 0);
            Assert.Equal(("Oslo", TDataSetState.dsBrowse), (f.DataSet.FieldByName("City").AsString, f.DataSet.State));
        }

        [Fact]
        public void AClickOnTheEditorsButtonOpensThePickListOrRaisesTheEllipsisClick()
        {
            var f = Focused();
            f.Grid.Columns[1].PickList.Add("Kiev");
            Key(f.Grid, 39);
            Key(f.Grid, 113);
            var editor = (TXDBGridInplaceEdit)f.Grid.InplaceEditor;
            // A press just inside the editor's right edge falls on the button and opens the list;
            // after a repaint a drawing starts one button width from the right, and a second press
            // closes the list.
            editor.MouseDown(TMouseButton.mbLeft, 0, editor.Width - 2, 2);
            Assert.True(editor.ListVisible);
            f.Grid.Repaint();
            Assert.Contains(editor.FCanvas.Records, r => r.Rect.Left == editor.Width - editor.ButtonWidth);
            editor.MouseDown(TMouseButton.mbLeft, 0, editor.Width - 2, 2);
            Assert.False(editor.ListVisible);
            int clicks = 0;
            f.Grid.OnEditButtonClick += s => clicks++;
            // Age gets an ellipsis button: the press at x 2 misses the button and the press at the
            // right edge raises OnEditButtonClick, giving one click in all.
            f.Grid.Columns[2].ButtonStyle = TXColumnButtonStyle.cbsEllipsis;
            Key(f.Grid, 39);
            Key(f.Grid, 113);
            editor.MouseDown(TMouseButton.mbLeft, 0, 2, 2);
            editor.MouseDown(TMouseButton.mbLeft, 0, editor.Width - 2, 2);
            Assert.Equal(1, clicks);
        }

        /// <summary>The focused fixture showing one book instead: a float Price of 9.5, an AuthorId of 1 and its lookup Author from a dataset of two authors.</summary>
        static Fixture Books()
        {
            var f = Focused();
            var authors = new TClientDataSet(f.Form);
            authors.FieldDefs.Add("Id", TFieldType.ftInteger);
            authors.FieldDefs.Add("Name", TFieldType.ftString, 20);
            authors.CreateDataSet();
            foreach (var name in new[] { "Ann", "Bob" })
            {
                authors.Append();
                // Ids follow RecordCount + 1, so the two authors get 1 and 2 in order.
                authors.FieldByName("Id").AsInteger = authors.RecordCount + 1;
                authors.FieldByName("Name").AsString = name;
                authors.Post();
            }
            var books = new TClientDataSet(f.Form);
            // The fields are created as field objects before CreateDataSet so that the lookup can
            // be defined; Author takes Name from authors where Id equals AuthorId.
            new TFloatField(books) { FieldName = "Price", DataSet = books };
            new TIntegerField(books) { FieldName = "AuthorId", DataSet = books };
            new TStringField(books) { FieldName = "Author", FieldKind = TFieldKind.fkLookup, KeyFields = "AuthorId", LookupDataSet = authors, LookupKeyFields = "Id", LookupResultField = "Name", DataSet = books };
            books.CreateDataSet();
            books.Append();
            books.FieldByName("Price").AsFloat = 9.5;
            books.FieldByName("AuthorId").AsInteger = 1;
            books.Post();
            // Rebinding the source makes the grid show Price, AuthorId and Author as columns 0 to
            // 2.
            f.Source.DataSet = books;
            return f;
        }

        [Fact]
        public void TheCalculatorFinishesItsOperationBeforeTheValueGoesToTheField()
        {
            var f = Books();
            f.Grid.Columns[0].ButtonStyle = TXColumnButtonStyle.cbsCalculator;
            // Each Press opens the calculator through the edit button and sends the given key and
            // char pairs to the editor.
            void Press(params (ushort Key, char Char)[] Keys) { f.Grid.EditButtonClick(); foreach (var k in Keys) f.Grid.InplaceEditor.SendKey(k.Key, 0, k.Char); }
            // Enter completes the pending multiplication: 9.5 times 2 stores 19.
            Press((106, '*'), (98, '2'), (13, '\r'));
            Assert.Equal(19, f.Source.DataSet.FieldByName("Price").AsFloat);
            // Starting from the stored 19, plus 1 and equals give 20, which Enter writes to the
            // field.
            Press((107, '+'), (49, '1'), (187, '='), (13, '\r'));
            Assert.Equal(20, f.Source.DataSet.FieldByName("Price").AsFloat);
        }

        [Fact]
        public void TheLookupListOfAReadOnlyGridLeavesTheKeyFieldAndAWritableOneSetsIt()
        {
            var f = Books();
            f.Grid.ReadOnly = true;
            // Two moves right reach the Author lookup column.
            Key(f.Grid, 39);
            Key(f.Grid, 39);
            // On a read-only grid, choosing the second author leaves AuthorId at 1 and the dataset
            // in browse; once the grid is writable, the same choice sets AuthorId to 2.
            ChooseFromPickList(f.Grid, 1);
            Assert.Equal((1, TDataSetState.dsBrowse), (f.Source.DataSet.FieldByName("AuthorId").AsInteger, f.Source.DataSet.State));
            f.Grid.ReadOnly = false;
            ChooseFromPickList(f.Grid, 1);
            Assert.Equal(2, f.Source.DataSet.FieldByName("AuthorId").AsInteger);
        }
    }
}
