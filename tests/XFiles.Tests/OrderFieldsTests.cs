/*
 * Tests the unit's ModifyOrderFields and ExtractOrderFields on SQL held in a TStringList, which
 * Sql builds with one string per line.
 */
using Borland.Vcl;
using Xunit;
using Unit = XDBGrids.Units.XDBGrids;

namespace XFiles.Tests
{
    /// <summary>The unit's order-field helpers rewrite and read the ORDER BY of a SQL text.</summary>
    public class OrderFieldsTests
    {
        static TStringList Sql(params string[] Lines)
        {
            var s = new TStringList();
            foreach (var l in Lines) s.Add(l);
            return s;
        }

        [Fact]
        public void ModifyOrderFieldsRewritesTheOrderByAndExtractReadsIt()
        {
            var sql = Sql("SELECT * FROM Customer", "order by Name;");
            Unit.ModifyOrderFields(sql, "City DESC");
            Assert.Equal("order by City DESC;", sql[1]);
            Assert.Equal("City DESC", Unit.ExtractOrderFields(sql));

            // Passing only a direction word removes the whole ORDER BY, leaving just the semicolon
            // on its line and an empty extraction.
            Unit.ModifyOrderFields(sql, "desc");
            Assert.Equal(";", sql[1]);
            Assert.Equal("", Unit.ExtractOrderFields(sql));
        }

        [Fact]
        public void ATextWithoutOrderByGetsOneAppended()
        {
            // When there is no ORDER BY, an upper-case clause is written into the empty second
            // line rather than added as a new one. The semicolon moves from the first line to the
            // end of the clause.
            var sql = Sql("SELECT * FROM Customer;", "");
            Assert.Equal("", Unit.ExtractOrderFields(sql));
            Unit.ModifyOrderFields(sql, "Name");
            Assert.Equal(new[] { "SELECT * FROM Customer", "ORDER BY Name;" }, new[] { sql[0], sql[1] });
            Assert.Equal(2, sql.Count);
        }
    }
}
