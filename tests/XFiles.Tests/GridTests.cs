/*
 * Checks that a grid with no custom columns builds one column per field, draws titles and row
 * values, and passes each value through OnColGetText before returning it.
 */
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>A grid shows a dataset through its default or custom columns.</summary>
    public class GridTests
    {
        [Fact]
        public void DefaultColumnsComeFromTheFieldsAndTheGridDrawsTitlesAndRows()
        {
            // The second row has no city or age, so only its name is drawn.
            var f = new Fixture(("Ann", "Oslo", 31), ("Bob", null, 0));
            Assert.Equal(new[] { "Name", "City", "Age" }, Enumerable.Range(0, f.Grid.Columns.Count).Select(i => f.Grid.Columns[i].FieldName));
            Assert.Equal(TDBGridColumnsState.csDefault, f.Grid.Columns.State);
            Assert.Equal(new[] { "Name", "City", "Age", "Ann", "Oslo", "31", "Bob" }, f.Paint());
            Assert.False(f.Grid.Enabled);
            // The handler rewrites each value text; GetFieldValue(1) then returns the current
            // row's City through it.
            f.Grid.OnColGetText += (TXColumn Column, ref string Text, TTextKind Kind) => Text = Column.FieldName + ":" + Text;
            Assert.Equal("City:Oslo", f.Grid.GetFieldValue(1));
        }
    }
}
