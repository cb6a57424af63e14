/*
 * Drives the title row of the fixture's three-column grid, whose columns are Name, City and Age.
 * Click presses and releases the left button at a point, or at the centre of painted text, and
 * each test paints before it clicks by text. The tests check which title, header, filler and
 * indicator events a click raises. They also check how OrderFields, plain clicks, Ctrl-clicks and
 * the marker options set each column's Marker and OrderIndex, which Markers joins as one
 * Marker:OrderIndex pair per column.
 */
using System.Collections.Generic;
using System.Linq;
using Borland.Vcl;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>Clicks on titles, headers, filler and indicator; order markers set from OrderFields and toggled by clicks.</summary>
    public class TitleTests
    {
        /// <summary>A left click at (X, Y): the grid is disabled by its trial check, so its own mouse methods are called.</summary>
        static void Click(Fixture f, int X, int Y, TShiftState Shift = 0)
        {
            f.Grid.MouseDown(TMouseButton.mbLeft, Shift, X, Y);
            f.Grid.MouseUp(TMouseButton.mbLeft, Shift, X, Y);
        }

        static void Click(Fixture f, string Text, TShiftState Shift = 0)
        {
            var r = f.TextAt(Text).Rect;
            Click(f, (r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2, Shift);
        }

        static string Markers(TXDBGrid Grid)
        {
            // An OrderIndex of -1 marks a column that is not in the order.
            return string.Join(" ", Enumerable.Range(0, Grid.Columns.Count).Select(i => Grid.Columns[i].Title).Select(t => t.Marker + ":" + t.OrderIndex));
        }

        [Fact]
        public void TitleAndHeaderClicksReachTheirEventsWithTheirColumn()
        {
            var f = Fixture.Three();
            var clicks = new List<string>();
            f.Grid.OnTitleClick += c => clicks.Add("title " + c.FieldName);
            f.Grid.OnHeaderClick += (c, i) => clicks.Add("header " + c.FieldName + " " + i);
            // Header text splits on '|' into levels. Both columns share the top level Person, and
            // City also gets Home below it, so the painted texts start Person, Home and then the
            // plain titles.
            f.Grid.Columns[0].Title.Header = "Person";
            f.Grid.Columns[1].Title.Header = "Person|Home";
            Assert.Equal(new[] { "Person", "Home", "Age", "Name", "City" }, f.Paint().Distinct().Take(5));
            // A title click raises OnTitleClick. A header click raises OnHeaderClick with the
            // header's level: 1 for Home, and 0 for the shared Person, which is reported with
            // Name.
            Click(f, "City");
            Click(f, "Home");
            Click(f, "Person");
            Assert.Equal(new[] { "title City", "header City 1", "header Name 0" }, clicks);
        }

        [Fact]
        public void FillerAndIndicatorClicksRaiseTheirEventsAndATitleWithoutButtonNone()
        {
            var f = Fixture.Three();
            var clicks = new List<string>();
            f.Grid.OnTitleClick += c => clicks.Add("title");
            f.Grid.OnFillerClick += s => clicks.Add("filler");
            f.Grid.OnIndicatorClick += s => clicks.Add("indicator");
            f.Paint();
            // Point (5,5), in the top-left cell, raises OnFillerClick, while x 5 on Bob's row hits
            // the indicator and raises OnIndicatorClick.
            Click(f, 5, 5);
            var bob = f.TextAt("Bob").Rect;
            Click(f, 5, (bob.Top + bob.Bottom) / 2);
            // With its Button off, the Name title raises no OnTitleClick, so the list holds only
            // the filler and indicator events.
            f.Grid.Columns[0].Title.Button = false;
            Click(f, "Name");
            Assert.Equal(new[] { "filler", "indicator" }, clicks);
        }

        [Fact]
        public void OrderFieldsSetTheMarkersAndTitleClicksToggleThem()
        {
            var f = Fixture.Three();
            var orders = new List<string>();
            f.Grid.OnOrderChanged += s => orders.Add(f.Grid.OrderFields);
            // Each listed field gets its marker and its place in the order, and Age gets none.
            // OnOrderChanged fires once, and the grid rewrites the text as "Name DESC,City",
            // without the space.
            f.Grid.OrderFields = "Name DESC, City";
            Assert.Equal("tmDescend:1 tmAscend:2 tmNone:-1", Markers(f.Grid));
            f.Paint();
            // Painting must draw image index 3 in a cell of grid column 1, which is the Name
            // column.
            Assert.Contains(f.Grid.Canvas.Records, r => r.Kind == "Image" && r.Index == 3 && f.Grid.MouseCoord(r.Rect.Left, r.Rect.Top).X == 1);
            // A first plain click on Age orders by Age alone, ascending, and drops the others. A
            // second click flips it to DESC. A Ctrl-click on Name then adds Name ascending as the
            // second key. Each step raises OnOrderChanged with the new text.
            Click(f, "Age");
            Click(f, "Age");
            Click(f, "Name", TShiftState.ssCtrl);
            Assert.Equal("tmAscend:2 tmNone:-1 tmDescend:1", Markers(f.Grid));
            Assert.Equal(new[] { "Name DESC,City", "Age", "Age DESC", "Age DESC,Name" }, orders);
        }

        [Fact]
        public void MarkerOptionsSwitchToOneOrderOrAscendOnlyAndABatchRaisesOneChange()
        {
            var f = Fixture.Three();
            int changes = 0;
            f.Grid.OnOrderChanged += s => changes++;
            // With dgMarkerAutoSwitch only the first field of OrderFields is kept, with index 0,
            // and a Ctrl-click replaces the order instead of adding to it.
            f.Grid.Options |= TXDBGridOptions.dgMarkerAutoSwitch;
            f.Grid.OrderFields = "Name DESC, City";
            Assert.Equal("tmDescend:0 tmNone:-1 tmNone:-1", Markers(f.Grid));
            f.Paint();
            Click(f, "Age", TShiftState.ssCtrl);
            Assert.Equal("tmNone:-1 tmNone:-1 tmAscend:0", Markers(f.Grid));

            // With dgMarkerAscendOnly, two plain clicks on Name leave it ascending and make it the
            // only ordered column; Age's DESC is dropped.
            f.Grid.Options = f.Grid.Options & ~TXDBGridOptions.dgMarkerAutoSwitch | TXDBGridOptions.dgMarkerAscendOnly;
            f.Grid.OrderFields = "Name DESC, Age DESC";
            Click(f, "Name");
            Click(f, "Name");
            Assert.Equal("tmAscend:1 tmNone:-1 tmNone:-1", Markers(f.Grid));

            changes = 0;
            // Between BeginOrderUpdate and EndOrderUpdate the marker changes raise only one
            // OnOrderChanged. The descend marker set directly on City comes out as plain "City".
            f.Grid.BeginOrderUpdate();
            f.Grid.Columns.RemoveMarkers();
            f.Grid.Columns[1].Title.Marker = TMarker.tmDescend;
            f.Grid.EndOrderUpdate();
            Assert.Equal(1, changes);
            Assert.Equal("City", f.Grid.OrderFields);
        }

        [Fact]
        public void EachMarkerStyleDrawsTheOrderMarkers()
        {
            var f = Fixture.Three();
            f.Grid.OrderFields = "Name DESC, City";
            // Repaints and records each drawn image as index@left, so the comparison covers both
            // which images are drawn and where.
            List<string> Images() { f.Paint(); return f.Grid.Canvas.Records.Where(r => r.Kind == "Image").Select(r => r.Index + "@" + r.Rect.Left).ToList(); }
            var markers = Images();
            // These are the two images drawn for the order markers. Every MarkerStyle and
            // MarkerTransparent pair must draw the same full image list.
            Assert.Equal(new[] { "3@51", "4@176" }, markers.Where(m => m[0] == '3' || m[0] == '4'));
            foreach (TMarkerStyle Style in System.Enum.GetValues(typeof(TMarkerStyle)))
                foreach (TMarkerTransparent Transparent in System.Enum.GetValues(typeof(TMarkerTransparent)))
                {
                    f.Grid.MarkerStyle = Style;
                    f.Grid.MarkerTransparent = Transparent;
                    Assert.Equal(markers, Images());
                }
        }

        [Fact]
        public void OrderFieldsSkipAFieldTheGridHasNot()
        {
            var f = Fixture.Three();
            // A field the grid lacks is dropped from both the markers and OrderFields. Age keeps
            // index 1 even though it was listed second.
            f.Grid.OrderFields = "Nope DESC, Age DESC";
            Assert.Equal("tmNone:-1 tmNone:-1 tmDescend:1", Markers(f.Grid));
            Assert.Equal("Age DESC", f.Grid.OrderFields);
        }
    }
}
