/*
 * Checks that a grid whose MasterGrid is set mirrors its master in three ways: column widths set
 * in code or dragged with the mouse, columns dragged to a new place, and LeftCol. Managed builds
 * the follower on the fixture's form and data source. Names lists a grid's field names in column
 * order so the two grids can be compared. Drags call the grid's MouseDown, MouseMove and MouseUp
 * directly, at points taken from CellRect.
 */
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>A managed grid follows its master grid's widths, column moves and scrolling.</summary>
    public class ManagedGridTests
    {
        static TXDBGrid Managed(Fixture f)
        {
            var m = new TXDBGrid(f.Form) { Parent = f.Form, Width = 400, Height = 80, DataSource = f.Source };
            m.MasterGrid = f.Grid;
            return m;
        }

        static string[] Names(TXDBGrid g) { return Enumerable.Range(0, g.Columns.Count).Select(i => g.Columns[i].FieldName).ToArray(); }

        [Fact]
        public void AWidthAndAMoveInTheMasterReachTheManagedGrid()
        {
            var f = Fixture.Three();
            var g = f.Grid;
            var m = Managed(f);
            g.Options &= ~TXDBGridOptions.dgTitleButtons;
            int resized = 0;
            g.OnColumnResize += Sender => resized++;
            // A width set in code reaches the managed grid but raises no OnColumnResize; only the
            // mouse drag below counts as a resize.
            g.Columns[1].Width = 55;
            Assert.Equal(55, m.Columns[1].Width);
            Assert.Equal(0, resized);
            TRect r = g.CellRect(1, 0);
            // Pressing on the right edge of grid column 1's title and moving 30 pixels left
            // narrows it. With the indicator at grid column 0, that is data column 0, which is why
            // the managed grid's Columns[0] and ColWidths(1) both hold the new width.
            g.MouseDown(TMouseButton.mbLeft, TShiftState.ssLeft, r.Right, 5);
            g.MouseMove(TShiftState.ssLeft, r.Right - 30, 5);
            g.MouseUp(TMouseButton.mbLeft, TShiftState.ssLeft, r.Right - 30, 5);
            Assert.Equal(1, resized);
            Assert.Equal(r.Right - r.Left - 30, m.Columns[0].Width);
            Assert.Equal(m.Columns[0].Width, m.get_ColWidths(1));

            // Dragging from inside the first title to inside grid column 3 moves Name from the
            // front to the end, turning Name, City, Age into City, Age, Name; the managed grid
            // must copy the new order.
            g.MouseDown(TMouseButton.mbLeft, TShiftState.ssLeft, r.Left + 20, 5);
            r = g.CellRect(3, 0);
            g.MouseMove(TShiftState.ssLeft, r.Left + 20, 5);
            g.MouseUp(TMouseButton.mbLeft, TShiftState.ssLeft, r.Left + 20, 5);
            Assert.Equal(new[] { "City", "Age", "Name" }, Names(g));
            Assert.Equal(Names(g), Names(m));
        }

        [Fact]
        public void AFreedManagedGridLeavesItsMaster()
        {
            var f = Fixture.Three();
            var m = Managed(f);
            // Freeing the managed grid must clear the master's ManageGrid link, and the calls
            // after it pass as long as the master no longer reaches the freed grid.
            m.Free();
            Assert.Null(f.Grid.ManageGrid);
            f.Grid.Synchronize();
            f.Grid.Columns[1].Visible = false;
        }

        [Fact]
        public void AManagedGridWithoutTheIndicatorScrollsToTheSameColumn()
        {
            var f = Fixture.Three();
            // At 200 pixels not all columns fit, so LeftCol can move. Without its indicator the
            // managed grid numbers its columns one lower: master 2 maps to managed 1, and managed
            // 0 maps back to master 1.
            f.Grid.Width = 200;
            var m = Managed(f);
            m.Width = 200;
            m.Options &= ~TXDBGridOptions.dgIndicator;
            f.Grid.LeftCol = 2;
            Assert.Equal(1, m.LeftCol);
            m.LeftCol = 0;
            Assert.Equal(1, f.Grid.LeftCol);
        }
    }
}
