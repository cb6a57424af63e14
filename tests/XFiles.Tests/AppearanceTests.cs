/*
 * Checks how the XDBGrid draws and sizes itself: stretch-mode column widths, images chosen by an
 * event, themed row heights, flat scroll bar properties and blob pictures. Each test builds a
 * grid, either through Fixture.Three or on a form of its own. It then reads the outcome back from
 * the grid's properties, from the drawing records its canvas keeps, or from the FlatSB property
 * store.
 */
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>The grid's appearance: stretch mode, images in cells, check boxes, styles.</summary>
    public class AppearanceTests
    {
        [Fact]
        public void AStretchModeGridFillsItsClientWidth()
        {
            var f = Fixture.Three();
            f.Grid.StretchMode = true;
            var g = f.Grid;
            // In stretch mode, the indicator, one leading column line and each column plus its
            // trailing line must add up exactly to ClientWidth. The same must hold again after the
            // width changes to 300.
            int used = g.IndicatorWidth + g.ColLineWidth + Enumerable.Range(0, g.Columns.Count).Sum(i => g.Columns[i].Width + g.ColLineWidth);
            Assert.Equal(g.ClientWidth, used);
            g.Width = 300;
            used = g.IndicatorWidth + g.ColLineWidth + Enumerable.Range(0, g.Columns.Count).Sum(i => g.Columns[i].Width + g.ColLineWidth);
            Assert.Equal(g.ClientWidth, used);
        }

        [Fact]
        public void StretchModeOffGivesTheBaseWidthsBack()
        {
            var g = Fixture.Three().Grid;
            g.Columns[0].Width = 90;
            // The widths are captured before stretching, so the final check proves that turning
            // StretchMode off restores the base widths rather than keeping the stretched ones.
            var widths = Enumerable.Range(0, g.Columns.Count).Select(i => g.Columns[i].Width).ToArray();
            g.StretchMode = true;
            g.Width = 300;
            g.StretchMode = false;
            Assert.Equal(widths, Enumerable.Range(0, g.Columns.Count).Select(i => g.Columns[i].Width));
        }

        [Fact]
        public void TheImageIndexThatOnCalcImageIndexGivesIsDrawnInTheCell()
        {
            var f = Fixture.Three();
            var images = new TImageList(16, 16);
            // A strip 80 pixels wide and 16 high gives the list five 16 by 16 images, so indexes 2
            // and 4 both exist.
            images.Add(new TBitmap { Width = 16 * 5, Height = 16 }, null);
            f.Grid.Columns[1].Images = images;
            // The handler may be called with a null column, hence the check. The expected order 2,
            // 4, 2 means only the middle row of this column reads Rome.
            f.Grid.OnCalcImageIndex += (object Sender, TXColumn Column, ref int Index) => { if (Column != null) Index = Column.Field.AsString == "Rome" ? 4 : 2; };
            f.Paint();
            var column = f.Grid.CellRect(2, 1);
            var drawn = f.Grid.Canvas.Records.Where(r => r.Kind == "Graphic" && r.Rect.Left >= column.Left && r.Rect.Right <= column.Right).Select(r => r.Index);
            Assert.Equal(new[] { 2, 4, 2 }, drawn);
        }

        [Fact]
        public void TheDefaultVisualStyleFollowsTheFixedThemeAndTheRowHeightFollowsSpacingAndLinesCount()
        {
            var g = Fixture.Three().Grid;
            g.GridStyle.VisualStyle = TVisualStyle.vsDefault;
            Assert.True(g.IsGridThemed());
            Assert.Equal(4, g.GridStyle.DataRowSpace);
            // With DataRowSpace at 4, this leaves the height of one text line, which is used below
            // to predict the height of three lines.
            int line = g.DefaultRowHeight - 4 - g.RowLineWidth;
            g.FixedTheme = TFixedTheme.ftNone;
            Assert.False(g.IsGridThemed());
            Assert.Equal(3, g.GridStyle.DataRowSpace);
            g.LinesCount = 3;
            Assert.Equal(3 * line + 3 + g.RowLineWidth, g.DefaultRowHeight);
            g.GridStyle.DataRowSpace = 10;
            // Setting a style value by hand switches VisualStyle to vsCustom.
            Assert.Equal(TVisualStyle.vsCustom, g.GridStyle.VisualStyle);
            Assert.Equal(3 * line + 10 + g.RowLineWidth, g.DefaultRowHeight);
            g.FixedStyle = TFixedStyle.fsFlatHotTrack;
            Assert.Equal(TScrollBarStyle.ssHotTrack, g.ScrollProp.Style);
        }

        [Fact]
        public void OnAHostWithoutVisualStylesScrollPropReachesTheFlatScrollBar()
        {
            // VisualStyles is static and shared, so the finally block restores it; otherwise later
            // tests would run as if on a host without visual styles.
            TThemeServices.VisualStyles = false;
            try
            {
                var g = Fixture.Three().Grid;
                Assert.True(g.FlatSBMode);
                g.ScrollProp.Style = TScrollBarStyle.ssFlat;
                g.ScrollProp.Color = TColor.clRed;
                int style, color;
                Borland.Vcl.Units.FlatSB.FlatSB_GetScrollProp(g.Handle, 0x100, out style); // WSB_PROP_VSTYLE
                Borland.Vcl.Units.FlatSB.FlatSB_GetScrollProp(g.Handle, 0x40, out color); // WSB_PROP_VBKGCOLOR
                Assert.Equal(2, style); // FSB_FLAT_MODE
                // TColor keeps red in the low byte, so clRed reads back as 0x0000FF.
                Assert.Equal(0x0000FF, color);
            }
            finally { TThemeServices.VisualStyles = true; }
        }

        [Fact]
        public void AShowBlobColumnDrawsThePictureOfAGraphicField()
        {
            var form = new TForm(null, 0);
            var ds = new TClientDataSet(form);
            ds.FieldDefs.Add("Picture", TFieldType.ftGraphic);
            ds.CreateDataSet();
            ds.Append();
            ds.Fields[0].AsVariant = new byte[] { 1, 0, 0, 1, 0, 0, 0, 0 }.Concat(Enumerable.Range(0, 30).Select(i => (byte)(i == 0 ? 'B' : i == 1 ? 'M' : i == 18 ? 4 : i == 22 ? 3 : 0))).ToArray();
            ds.Post();
            var g = new TXDBGrid(form) { Parent = form, Width = 300, Height = 200 };
            g.DataSource = new TDataSource(form) { DataSet = ds };
            g.Columns[0].ShowBlob = true;
            form.Show();
            g.Repaint();
            var cell = g.CellRect(1, 1);
            var picture = g.Canvas.Records.Single(r => r.Kind == "Graphic").Rect;
            // The picture keeps its own 4 by 3 size and sits strictly inside the cell, rather than
            // being stretched to fill it.
            Assert.Equal((4, 3), (picture.Right - picture.Left, picture.Bottom - picture.Top));
            Assert.True(picture.Left > cell.Left && picture.Right < cell.Right && picture.Top > cell.Top && picture.Bottom < cell.Bottom);
        }
    }
}
