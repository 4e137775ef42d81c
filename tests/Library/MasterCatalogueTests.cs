/*
 * Tests the category, colour, size, brand, season and supplier classes, each on its own database
 * from TestDb.Fresh. Every test builds one object, sets its con field and then adds, lists, edits
 * and deletes, checking each step through the same object. Some getters read rows by index from
 * the last list that was loaded, so the list call has to come before them. Once nothing matches,
 * list calls return null tables and id lookups return 0 or -1.
 */
using System;
using System.Data;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // Categories and series (LXClass), colours, sizes, brands and seasons (ColorAndSizeClass), suppliers (GHSClass).
    public class MasterCatalogueTests
    {
        [Fact]
        public void LXClass_adds_lists_renames_and_deletes_categories()
        {
            var lx = new LXClass { con = Fresh() };
            Assert.True(lx.AddNewDL("饮料", 5));
            // AutoAddDL returns the id of the category it adds, checked here as 2 for the second
            // row.
            Assert.Equal(2, lx.AutoAddDL("零食"));
            lx.GetSPDLTable();
            Assert.Equal(2, lx.GetRowCount());
            string mc = null;
            // GetSPDLid reads row 1 of the table loaded by GetSPDLTable and also writes that row's
            // name into mc, so the rows come back in the order they were added.
            int id = lx.GetSPDLid(1, ref mc);
            Assert.Equal("零食", mc);
            Assert.Equal(id, lx.GetIdForName("零食"));
            // GetSPDLMc goes from id to row index: 1 here, and -1 once the id is gone (see the
            // last check).
            Assert.Equal(1, lx.GetSPDLMc(id, ref mc));

            Assert.True(lx.SetDLMC(id, "糖果"));
            Assert.Equal("糖果", lx.GetDLMC(id));
            // After the rename the old name no longer resolves, and an unknown name gives 0.
            Assert.Equal(0, lx.GetIdForName("零食"));

            // A series is attached first so that the null from GetspxlTable after DeleteDL shows
            // the category's series went with it.
            Assert.Equal(1, lx.AddNewTowXL(id, "软糖"));
            Assert.True(lx.DeleteDL(id, 0));
            Assert.Null(lx.GetDLMC(id));
            Assert.Null(lx.GetspxlTable(id));
            // The table is reloaded so the count reflects the delete; only the first category is
            // left.
            lx.GetSPDLTable();
            Assert.Equal(1, lx.GetRowCount());
            Assert.Equal(-1, lx.GetSPDLMc(id, ref mc));
        }

        [Fact]
        public void LXClass_adds_lists_renames_and_deletes_series_of_a_category()
        {
            var lx = new LXClass { con = Fresh() };
            int dl = lx.AutoAddDL("饮料");
            Assert.Equal(1, lx.AddNewTowXL(dl, "碳酸"));
            Assert.Equal(1, lx.AddNewTowXL(dl, "果汁"));
            // This series sits under another category, and the count of 2 below shows GetspxlTable
            // leaves it out.
            Assert.Equal(1, lx.AddNewTowXL(dl + 1, "别类"));
            lx.GetspxlTable(dl);
            Assert.Equal(2, lx.GetxlCount());
            string mc = null;
            int id = lx.GetSPXLid(1, ref mc);
            Assert.Equal("果汁", mc);

            Assert.True(lx.SetXLMC(id, "茶饮"));
            Assert.Equal("茶饮", lx.GetXLMC(id));
            Assert.Equal(1, lx.DeleteXL(id));
            Assert.Null(lx.GetXLMC(id));
            Assert.Single(lx.GetspxlTable(dl).Rows);
        }

        [Fact]
        public void LXClass_sets_the_stock_limit_and_reminder_days_per_category_and_per_series()
        {
            var con = Fresh();
            var lx = new LXClass { con = con };
            // a and b share category 1 but sit in series 1 and 2, while c is alone in category 2,
            // so each update's reach shows in the counts.
            int a = Product(con, "可乐", "1", 3, dl: 1, xl: 1);
            int b = Product(con, "雪碧", "2", 3, dl: 1, xl: 2);
            int c = Product(con, "薯片", "3", 5, dl: 2, xl: 3);
            double kcxx = 0;
            int bztx = 0;

            // The category-1 update writes both values to every product in it; 2 matching rows in
            // SPZL_Table means a and b both changed.
            Assert.True(lx.UpdataKCXX(1, 2.5, 7));
            lx.GetLXKCXX(1, ref kcxx, ref bztx);
            Assert.Equal("2.5|7", kcxx + "|" + bztx);
            Assert.Equal(2L, Count(con, "SPZL_Table where kcxx=2.5 and bztxtime=7"));

            // The series-2 update touches only b, so category 2, which holds only c, still reads
            // 0|0.
            Assert.True(lx.xlUpdataKCXX(2, 4.5, 3));
            lx.xlGetKCXX(2, ref kcxx, ref bztx);
            Assert.Equal("4.5|3", kcxx + "|" + bztx);
            lx.GetLXKCXX(2, ref kcxx, ref bztx);
            Assert.Equal("0|0", kcxx + "|" + bztx);

            // category 0 sets every product
            Assert.True(lx.UpdataKCXX(0, 1, 0));
            // All 3 rows match, c and the already changed a and b included.
            Assert.Equal(3L, Count(con, "SPZL_Table where kcxx=1"));
        }

        [Fact]
        public void ColorAndSizeClass_adds_lists_edits_and_deletes_colours()
        {
            var cs = new ColorAndSizeClass { con = Fresh() };
            int id = cs.InsterColor("红", "R");
            // The single row carries the name under color and the second argument under BM.
            Assert.Equal("红|R", cs.GetColorTable().Rows[0]["color"] + "|" + cs.GetColorTable().Rows[0]["BM"]);
            Assert.True(cs.UpdataColor(id, "蓝"));
            Assert.Equal("蓝", cs.GetColorTable().Rows[0]["color"]);
            Assert.Equal(1, cs.DelColorForid(id));
            // With the last colour gone, GetColorTable gives null, not an empty table; sizes,
            // brands and seasons below behave the same.
            Assert.Null(cs.GetColorTable());
        }

        [Fact]
        public void ColorAndSizeClass_adds_lists_edits_and_deletes_sizes()
        {
            var cs = new ColorAndSizeClass { con = Fresh() };
            int id = cs.InsterSize("XL", "X1");
            Assert.Equal("XL|X1", cs.GetSizeTable().Rows[0]["size"] + "|" + cs.GetSizeTable().Rows[0]["BM"]);
            Assert.True(cs.UpdataSize(id, "XXL"));
            Assert.Equal("XXL", cs.GetSizeTable().Rows[0]["size"]);
            Assert.Equal(1, cs.DelSizeForid(id));
            Assert.Null(cs.GetSizeTable());
        }

        [Fact]
        public void ColorAndSizeClass_adds_lists_edits_and_deletes_brands()
        {
            var cs = new ColorAndSizeClass { con = Fresh() };
            int id = cs.Insterpp("甲牌");
            Assert.Equal("甲牌", cs.GetppTable().Rows[0]["pp"]);
            Assert.True(cs.Updatapp(id, "乙牌"));
            Assert.Equal("乙牌", cs.GetppTable().Rows[0]["pp"]);
            Assert.Equal(1, cs.DelppForid(id));
            Assert.Null(cs.GetppTable());
        }

        [Fact]
        public void ColorAndSizeClass_adds_lists_edits_and_deletes_seasons()
        {
            var cs = new ColorAndSizeClass { con = Fresh() };
            int id = cs.Insterjj("春");
            Assert.Equal("春", cs.GetjjTable().Rows[0]["jj"]);
            Assert.True(cs.Updatajj(id, "夏"));
            Assert.Equal("夏", cs.GetjjTable().Rows[0]["jj"]);
            Assert.Equal(1, cs.DeljjForid(id));
            Assert.Null(cs.GetjjTable());
        }

        [Fact]
        public void GHSClass_adds_lists_edits_through_the_table_finds_and_deletes_suppliers()
        {
            var ghs = new GHSClass { con = Fresh() };
            int a = ghs.InsterGHS("甲公司", "老张", "1381", "北路1号", "6222", "a@x.cn", null);
            // The second supplier passes null for its last four arguments, and the insert still
            // succeeds.
            int b = ghs.InsterGHS("乙商行", "老李", "1392", null, null, null, null);
            Assert.Equal(2, ghs.GetGHSTable().Rows.Count);
            // Row 0 is the first supplier; the getters return its id, its name, its third argument
            // and its second argument.
            Assert.Equal(a + "|甲公司|1381|老张", ghs.GetRowGHSid(0) + "|" + ghs.GetRowGHSMC(0) + "|" + ghs.GetRowGHSph(0) + "|" + ghs.GetRowGHSname(0));
            Assert.Equal(b, ghs.GetIdForName("乙商行"));

            // The edits go into the returned DataTable, and UpdataGHS takes no arguments, yet the
            // next lookups show the rename reached the database.
            DataTable t = ghs.GetGHSTable();
            t.Rows[1]["GHS"] = "丙商行";
            t.Rows[1]["phone"] = "1500";
            Assert.True(ghs.UpdataGHS());
            Assert.Equal(b, ghs.GetIdForName("丙商行"));
            Assert.Equal(0, ghs.GetIdForName("乙商行"));

            // CZGhs("丙") finds one row, and GetRowGHSid on it gives b rather than row 0 of the
            // full list (a), so the row getters read the last search result.
            Assert.Equal(b, ghs.GetRowGHSid(ghs.CZGhs("丙").Rows.Count - 1));
            // The search also matches the third field, so 1381 finds only the first supplier.
            Assert.Single(ghs.CZGhs("1381").Rows);
            Assert.Equal(1, ghs.DelGHSForid(a));
            // A search with no match gives null.
            Assert.Null(ghs.CZGhs("甲"));
            Assert.Single(ghs.GetGHSTable().Rows);
        }
    }
}
