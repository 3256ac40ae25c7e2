/*
 * Tests a sheet table filled from one decoded JSON fixture, where the header maps column names to
 * positions and types, and each row key holds cell values in that column order. Each test builds a
 * fresh table through the helper.
 */
using System.Collections;
using dorneRen.NET;
using Xunit;

namespace dorneRen.Tests
{
    public class SheetTests
    {
        private static esSheetHashtable sheet()
        {
            var sheet = new esSheetHashtable();
            // The type map's keys are out of column order, so the getTypes assertion shows types
            // come back ordered by column index.
            var json = (esHashtable)JSON2.JsonDecode(
                "{\"header\":{\"ver\":1,\"id\":{\"name\":0,\"kind\":1,\"score\":2},\"type\":{\"2\":\"int\",\"0\":\"string\",\"1\":\"int\"}}," +
                "\"cell\":{\"r1\":[\"sword\",1,30],\"r2\":[\"shield\",2,10],\"r3\":[\"axe\",1,20],\"r4\":[\"bow\",2,40]}}");
            // Copies the top-level header and cell entries into the sheet.
            foreach (DictionaryEntry entry in json) sheet.add(entry.Key, entry.Value);
            return sheet;
        }

        [Fact]
        public void sheetLooksUpCellsAndColumns()
        {
            var table = sheet();
            Assert.Equal("shield", table.get<string>("r2", "name"));
            Assert.Equal(20, table.get<int>("r3", "score"));
            Assert.Null(table.get<string>("r9", "name"));
            Assert.Null(table.get<string>("r1", "price"));
            Assert.Equal(new[] { "name", "kind", "score" }, table.getColumnKeys());
            Assert.Equal("score", table.getColumnKey(2));
            Assert.Null(table.getColumnKey(5));
            Assert.Equal(1, table.getColumnIndex("kind"));
            Assert.Equal(-1, table.getColumnIndex("price"));
            Assert.Equal(new object[] { "string", "int", "int" }, table.getTypes());
        }

        [Fact]
        public void sheetCountsFiltersAndOrdersRows()
        {
            var table = sheet();
            Assert.Equal(4, table.getRowCount());
            Assert.Equal(2, table.getRowCount("kind", 1));
            Assert.Equal(0, table.getRowCount("price", 1));
            // Plain row key lists are sorted before comparing, so these checks do not depend on
            // enumeration order.
            Assert.Equal(new[] { "r1", "r2", "r3", "r4" }, CoreTests.Sorted(table.getRowKeyList()));
            Assert.Equal(new[] { "r2", "r4" }, CoreTests.Sorted(table.getRowKeyList("kind", 2)));
            // An unknown filter column yields null here, while getRowCount gives 0 for it.
            Assert.Null(table.getRowKeyList("price", 2));

            // Scores 10, 20, 30, 40 belong to r2, r3, r1, r4, giving this ascending order.
            Assert.Equal(new ArrayList { "r2", "r3", "r1", "r4" }, table.getRowKeyListOrder("score", true));
            Assert.Equal(new ArrayList { "r4", "r1", "r3", "r2" }, table.getRowKeyListOrder("score", false));
            // Kind 1 keeps r1 (30) and r3 (20), and descending score puts r1 first.
            Assert.Equal(new ArrayList { "r1", "r3" }, table.getRowKeyListOrder("kind", 1, "score", false));
            Assert.Null(table.getRowKeyListOrder("price", true));
            Assert.Null(new esSheetHashtable().getRowKeyList());
        }
    }
}
