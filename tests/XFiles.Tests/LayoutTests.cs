/*
 * Saves and restores a grid's column order, widths and visibility in three ways: through Settings
 * to an ini file or the registry, through a string list assigned to Settings.Layout, and through
 * the columns' own stream. Named gives the three-row fixture a form name and a grid name, which
 * are joined as "Form.Grid" to name a saved layout. Widths flattens the columns into one
 * comparable string, which each test compares before and after.
 */
using System.IO;
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using Xunit;
using Units = XDBGrids.Units.XDBGrids;

namespace XFiles.Tests
{
    /// <summary>The grid's layout saved to and loaded from an ini file or the registry; its columns streamed.</summary>
    public class LayoutTests
    {
        static Fixture Named(string FormName)
        {
            var f = Fixture.Three();
            f.Form.Name = FormName;
            f.Grid.Name = "Grid1";
            return f;
        }

        /// <summary>
        /// Each entry is field name, colon and base width, with a trailing dash for a hidden
        /// column, e.g. "Age:60-".
        /// </summary>
        static string Widths(TXDBGrid Grid) { return string.Join(",", Enumerable.Range(0, Grid.Columns.Count).Select(i => Grid.Columns[i].FieldName + ":" + Grid.Columns[i].WidthBase + (Grid.Columns[i].Visible ? "" : "-"))); }

        [Fact]
        public void ALayoutSavedToAnIniFileIsLoadedBackAndErased()
        {
            var f = Named("Orders");
            var s = f.Grid.Settings;
            s.IniFile = true;
            // A random file in the temp folder, deleted at the end of the test.
            s.FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            f.Grid.Columns[2].Width = 40;
            var saved = Widths(f.Grid);
            s.SaveLayout();
            // The ini section name joins the form name and the grid name.
            Assert.Contains("[Orders.Grid1]", File.ReadAllText(s.FileName));
            // Three changes make the layout differ from the saved one: a width, a visibility and
            // the column order.
            f.Grid.Columns[0].Width = 99;
            f.Grid.Columns[1].Visible = false;
            f.Grid.Columns[2].Index = 0;
            Assert.NotEqual(saved, Widths(f.Grid));
            s.LoadLayout();
            Assert.Equal(saved, Widths(f.Grid));
            // EraseLayout removes the saved section, after which LayoutExists reads false.
            s.EraseLayout();
            Assert.False(s.LayoutExists());
            File.Delete(s.FileName);
        }

        [Fact]
        public void AnActiveGridSavesItsLayoutToTheRegistryWhenItsFormIsFreedAndLoadsItWhenLinked()
        {
            var f = Named("AutoLayout");
            // With Settings.Active on, freeing the form writes the layout to the registry under
            // DefaultRegistryKey plus the form and grid names.
            f.Grid.Settings.Active = true;
            f.Grid.Columns[1].Width = 77;
            f.Grid.Columns[2].Visible = false;
            var saved = Widths(f.Grid);
            f.Form.Free();
            var reg = new TRegistry();
            Assert.True(reg.OpenKey(Units.DefaultRegistryKey + "\\AutoLayout.Grid1", false));
            // A column line holds the field name, its width and three further numbers; the width
            // of 77 set above comes back here.
            Assert.Equal("City,77,1,0,1", reg.ReadString("Column2"));

            var g = Named("AutoLayout");
            g.Grid.Settings.Active = true;
            // Loaded alone leaves the defaults in place; the saved layout arrives when the data
            // source is cleared and linked again.
            g.Grid.Loaded();
            Assert.NotEqual(saved, Widths(g.Grid));
            g.Grid.DataSource = null;
            g.Grid.DataSource = g.Source;
            Assert.Equal(saved, Widths(g.Grid));
        }

        [Fact]
        public void ALayoutLineNamingAMissingFieldIsSkippedAndOnLayoutSeesTheLines()
        {
            var f = Named("Missing");
            var seen = "";
            // Records each call, marking whether the layout is being applied or read back, with
            // the Column1 line it sees.
            f.Grid.OnLayout += (Sender, Layout, Apply) => seen += (Apply ? "apply:" : "get:") + Layout.get_Values("Column1") + ";";
            var layout = new TStringList();
            foreach (var l in new[] { "Columns=3", "Column1=Age,60,0,0,1", "Column2=Name,70,1,0,1", "Column3=Phone,50,1,0,1" }) layout.Add(l);
            // The Column3 line names a field the dataset lacks and is skipped: Age goes first,
            // hidden at 60, Name second at 70, and City, named by no line, comes last at 124.
            f.Grid.Settings.Layout = layout;
            Assert.Equal("Age:60-,Name:70,City:124", Widths(f.Grid));
            // Reading Layout back describes the grid as it now is, so the last line names City.
            Assert.Equal("Column3=City,124,1,0,1", f.Grid.Settings.Layout.get_Strings(3));
            Assert.Equal("apply:Age,60,0,0,1;get:Age,60,0,0,1;", seen);
            // Settings.Active was never set here, and freeing the form leaves no registry key.
            f.Form.Free();
            Assert.False(new TRegistry().KeyExists(Units.DefaultRegistryKey + "\\Missing.Grid1"));
        }

        [Fact]
        public void ColumnsSavedToAStreamLoadIntoASecondGrid()
        {
            var f = Fixture.Three();
            // The columns are marked customized before the changes, and the loaded grid reports
            // the same state.
            f.Grid.Columns.State = TDBGridColumnsState.csCustomized;
            f.Grid.Columns[1].Index = 0;
            f.Grid.Columns[0].Width = 55;
            f.Grid.Columns[0].Title.Caption = "Town";
            f.Grid.Columns[2].Visible = false;
            // OrderFields is written with the columns and comes back in the second grid.
            f.Grid.OrderFields = "Age";
            var stream = new TMemoryStream();
            f.Grid.Columns.SaveToStream(stream);
            var g = Fixture.Three();
            // Writing left the stream at its end, so it is rewound before loading.
            stream.Position = 0;
            g.Grid.Columns.LoadFromStream(stream);
            Assert.Equal(Widths(f.Grid), Widths(g.Grid));
            Assert.Equal("Town", g.Grid.Columns[0].Title.Caption);
            Assert.Equal("Age", g.Grid.OrderFields);
            Assert.Equal(TDBGridColumnsState.csCustomized, g.Grid.Columns.State);
        }
    }
}
