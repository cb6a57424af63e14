/*
 * Builds grids from the shared fixture and checks how explicitly added columns, and the nested
 * columns of an ADT field, reach the painted output. The first test replaces the default columns
 * with three custom ones. It then reads back the drawn texts and their left edges from the
 * recording canvas. The second test rebuilds the dataset around a composite field and compares the
 * paint before and after its column is collapsed.
 */
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>Custom columns, found by name; the nested columns of an ADT field.</summary>
    public class ColumnTests
    {
        [Fact]
        public void CustomColumnsDrawTheirCaptionsAndWidthsAndHideHiddenOnes()
        {
            var f = Fixture.Three();
            // Clearing first makes Add build customized columns instead of extending the defaults,
            // which the state check below confirms.
            f.Grid.Columns.Clear();
            var name = f.Grid.Columns.Add(); name.FieldName = "Name"; name.Title.Caption = "Who";
            var city = f.Grid.Columns.Add(); city.FieldName = "City"; city.Visible = false;
            var age = f.Grid.Columns.Add(); age.FieldName = "Age";
            name.Width = 40;
            Assert.Equal(TDBGridColumnsState.csCustomized, f.Grid.Columns.State);
            // The hidden City column contributes neither a title nor cells, and the third row's
            // empty Age draws nothing, so only seven texts remain.
            Assert.Equal(new[] { "Who", "Age", "Ann", "31", "Bob", "42", "Cid" }, f.Paint());
            // the width set after FieldName reaches the grid; the hidden column takes no room
            Assert.Equal(40 + 1, f.TextAt("Age").Rect.Left - f.TextAt("Who").Rect.Left);
            // ColumnByName matches "age" to the Age column despite the case; FindColumn with 3
            // answers null, while an unknown name in ColumnByName raises EInvalidGridOperation
            // with the message checked below.
            Assert.Same(age, f.Grid.ColumnByName("age", 0));
            Assert.Null(f.Grid.FindColumn("Age", 3));
            var e = Assert.Throws<EInvalidGridOperation>(() => f.Grid.ColumnByName("Town", 0));
            Assert.Equal("Field 'Town' not found", e.Message);
        }

        [Fact]
        public void AnAdtFieldsColumnShowsItsChildrenUnderItsTitleUntilCollapsed()
        {
            var f = new Fixture();
            // The dataset is closed before its defs are cleared, because CreateDataSet below
            // rebuilds the table from the new defs.
            f.DataSet.Close(); f.DataSet.FieldDefs.Clear();
            var address = f.DataSet.FieldDefs.Add("Address", TFieldType.ftADT);
            address.ChildDefs.Add("Street", TFieldType.ftString, 20);
            address.ChildDefs.Add("Zip", TFieldType.ftString, 6);
            f.DataSet.CreateDataSet();
            f.DataSet.Append(); f.DataSet.FieldByName("Address.Street").AsString = "Main"; f.DataSet.FieldByName("Address.Zip").AsString = "0150"; f.DataSet.Post();
            // The ADT field yields a column for itself and then one for each child, named with a
            // dot; a child column's ParentColumn is the field's own column.
            Assert.Equal(new[] { "Address", "Address.Street", "Address.Zip" }, Enumerable.Range(0, 3).Select(i => f.Grid.Columns[i].FieldName));
            Assert.Same(f.Grid.Columns[0], f.Grid.Columns[2].ParentColumn);
            // Distinct drops repeated texts, so the check covers which texts appear and the order
            // in which each first appears.
            Assert.Equal(new[] { "Address", "Street", "Zip", "Main", "0150" }, f.Paint().Distinct());
            f.Grid.Columns[0].Expanded = false;
            // Once collapsed, the parent column draws its children's values as one shortened text
            // instead of separate child cells.
            Assert.Equal(new[] { "Address", "(Main, ..." }, f.Paint());
        }
    }
}
