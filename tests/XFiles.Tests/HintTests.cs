/*
 * Asks the grid for hints the way the application does, by sending CM_HINTSHOW with a hint record
 * placed over a cell, and reads back both the answer and the record. Center turns a grid cell into
 * the point at its middle. The tests cover a clipped cell's tool tip and its hint window class,
 * OnCellHint rewriting hints by kind of cell, and the trial notice that CM_HINTSHOWPAUSE brings up
 * as a modal form.
 */
using Borland.Vcl;
using Borland.Vcl.Units;
using XDBGrids;
using Xunit;

namespace XFiles.Tests
{
    /// <summary>Cell, title and header hints, tool tips for clipped texts, OnCellHint, and the trial notice on hint pause.</summary>
    public class HintTests
    {
        /// <summary>What the application asks the control under the mouse (CM_HINTSHOW): the hint shows if the answer is 0.</summary>
        static (int Result, THintInfo Info) HintAt(Fixture F, int X, int Y)
        {
            // HintStr starts from the grid's own Hint, so the grid and any handler begin from that
            // value.
            var info = new THintInfo { CursorPos = new TPoint(X, Y), HintStr = F.Grid.Hint };
            return (F.Grid.Perform(Messages.CM_HINTSHOW, 0, info), info);
        }

        static TPoint Center(Fixture F, int Col, int Row)
        {
            var r = F.Grid.CellRect(Col, Row);
            // Integer halves: for a cell from 10 to 31 the middle x is 20.
            return new TPoint((r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2);
        }

        [Fact]
        public void AClippedCellShowsItsTextAsAToolTip()
        {
            var f = new Fixture(("Annabelle Smithers", "Oslo", 31));
            // Narrowing the name column to 40 clips the long name, so its cell answers 0 with the
            // full text; the short city in the next column fits and answers 1.
            f.Grid.Columns[0].Width = 40;
            var p = Center(f, 1, 1);
            var (result, info) = HintAt(f, p.X, p.Y);
            Assert.Equal(0, result);
            Assert.Equal("Annabelle Smithers", info.HintStr);
            Assert.Same(TXHintWindow.Meta.Instance, info.HintWindowClass);
            p = Center(f, 2, 1);
            Assert.Equal(1, HintAt(f, p.X, p.Y).Result);
        }

        [Fact]
        public void OnCellHintChangesTheTitleHeaderIndicatorAndDataHints()
        {
            var f = Fixture.Three();
            var g = f.Grid;
            // Both data-hint options are set before asking over a data cell.
            g.HintOptions |= TXHintOptions.hoDataHints | TXHintOptions.hoShowDataHints;
            g.IndicatorHint = "Current row";
            g.Columns[0].ToolTips = false;
            g.Columns[0].Title.Hint = "Who";
            g.Columns[0].Title.Header = "Person";
            g.Columns[0].Title.HeaderHint = "People";
            // The handler prefixes each hint with its cell kind, so each check shows which kind
            // the grid chose.
            g.OnCellHint += (object Sender, TXColumn Column, int Index, THintCell HintCell, ref string HintStr) => HintStr = HintCell + ":" + HintStr;
            var title = g.CellRect(1, 0);
            // The title cell carries a header band above the title: a point near its top gets the
            // header hint, and one near its bottom gets the title hint.
            Assert.Equal("hcHeader:People", HintAt(f, title.Left + 5, title.Top + 2).Info.HintStr);
            Assert.Equal("hcTitle:Who", HintAt(f, title.Left + 5, title.Bottom - 2).Info.HintStr);
            // Column 1 on row 2 is the second record's name; column 0 on the same row is the
            // indicator.
            var p = Center(f, 1, 2);
            Assert.Equal("hcData:Bob", HintAt(f, p.X, p.Y).Info.HintStr);
            p = Center(f, 0, 2);
            Assert.Equal("hcIndicator:Current row", HintAt(f, p.X, p.Y).Info.HintStr);
        }

        [Fact]
        public void TheTrialNoticeShowsModallyOnHintPause()
        {
            var f = Fixture.Three();
            XDBGrids.Units.XDBGrids.XHintData.Color = TColor.clWindow;
            TCustomForm notice = null;
            // Acts only once the active form is the notice, then clicks its three link labels
            // while it is shown.
            TNotifyEvent seen = Sender =>
            {
                if (!(Forms.Screen.ActiveForm is TXHintListBox n)) return;
                notice = n;
                foreach (var link in new[] { "HomeLabel", "OrderLabel", "SupportLabel" })
                    ((TLabel)TComponentHelper.FindComponent(n, link)).Click();
            };
            Forms.Screen.OnActiveFormChange += seen;
            // The notice runs modally inside Perform, which then answers 0; the handler is removed
            // even if the call throws.
            try { Assert.Equal(0, f.Grid.Perform(Messages.CM_HINTSHOWPAUSE, 0, new[] { 500 })); }
            finally { Forms.Screen.OnActiveFormChange -= seen; }
            Assert.NotNull(notice);
            // Once Perform returns, the notice is hidden, its FActionLists field is null and the
            // clicked support label has the color checked below.
            Assert.False(notice.Visible);
            Assert.Null(((TXHintListBox)notice).FActionLists);
            Assert.Equal((TColor)0x800080, ((TLabel)TComponentHelper.FindComponent(notice, "SupportLabel")).Font.Color);
        }
    }
}
