/*
 * Tests stock taking with PDClass and purchase plans with DHJHClass. PDClass keeps a working table
 * with one counted line per product, compares each count with book stock, saves the lines to
 * PD_Table, and leaves the differences to be posted as movements. DHJHClass returns its plan table
 * from GetDHJHTable, and that table is edited in place and written back by UpdataDHJH.
 */
using System;
using System.Data;
using System.Data.SQLite;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class StockTakeTests
    {
        [Fact]
        public void Stock_take_counts_show_differences_that_post_as_loss_and_gain_movements()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 4);
            int q = Product(con, "雪碧", "690002", 5);
            In(con, p, 10, 2, "2024-03-01");
            In(con, q, 5, 4, "2024-03-01");
            PDClass pd = new PDClass { con = con };
            Assert.Empty(pd.GetCurrentTB().Rows);
            // A second count for the same product is added to row 0 (7 + 1 = 8), and the call
            // returns the row index.
            Assert.Equal(0, pd.InsertPDTable(p, 7));
            Assert.Equal(0, pd.InsertPDTable(p, 1));
            Assert.Equal(1, pd.InsertPDTable(q, 6));
            // GetPFSL is book stock minus the counted amount: 10 − 8 = 2 short for p, and 5 − 6 =
            // −1 for q.
            Assert.Equal(2, pd.GetPFSL(0));
            Assert.Equal(-1, pd.GetPFSL(1));
            Assert.True(pd.SetPDSL(1, 6.5));
            Assert.Equal(-1.5, pd.GetPFSL(1));
            In(con, p, 1, 2, "2024-03-02");
            // UpdataKC reloads book stock after the extra stock-in, so the difference becomes 11 −
            // 8 = 3.
            Assert.True(pd.UpdataKC(0));
            Assert.Equal(3, pd.GetPFSL(0));
            Assert.True(pd.SetGX(0, true));
            Assert.Equal(2, pd.SavePD_Table());
            Assert.Equal(2L, Count(con, "PD_Table"));
            Assert.Equal(1L, Count(con, "PD_Table where gx=1 and spzl_id=@p0 and pdsl=8 and kc=11", p));

            // The shortfall of 3 posts as reason 5 at cost 2 (22 − 6 = 16). The surplus of 1.5
            // posts as reason 10 at cost 4 (20 + 6 = 26).
            Assert.Equal(1, Sheet(con, p, pd.GetPFSL(0), 2, 0).SPCKForTB(1, 0, "PD1", "2024-03-03", 5));
            Assert.Equal(1, Sheet(con, q, -pd.GetPFSL(1), 4, 0).SPCKForTB(1, 0, "PD1", "2024-03-03", 10));
            Assert.Equal(new[] { 8.0, 16.0, 2.0 }, Kc(con, p));
            Assert.Equal(new[] { 6.5, 26.0, 4.0 }, Kc(con, q));
            pd.ClearTB();
            // After ClearTB, GetCurrentTB returns 2 rows, the same count SavePD_Table wrote.
            Assert.Equal(2, pd.GetCurrentTB().Rows.Count);
        }

        [Fact]
        public void Purchase_plan_lines_are_listed_added_edited_with_their_supplier_and_deleted()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 4);
            Exec(con, "INSERT INTO GHS_Table (GHS) VALUES ('甲'),('乙')");
            DHJHClass dh = new DHJHClass { con = con };
            Assert.Null(dh.GetDHJHTable());
            Assert.True(dh.InsterDH(p, 1, 2.5, 10, "补货"));
            DataTable t = dh.GetDHJHTable();
            // jhje is 2.5 × 10 = 25, and supplier 1 shows as 甲.
            Assert.Equal(new object[] { "可乐", "甲", 25.0, "补货" }, new[] { t.Rows[0]["spmc"], t.Rows[0]["ghs"], t.Rows[0]["jhje"], t.Rows[0]["sm"] });
            t.Rows[0]["jhj"] = 3.0;
            dh.SetGHS(0, 2);
            // UpdataDHJH writes back the edits made to the returned table; the new price gives 3 ×
            // 10 = 30 with supplier 乙.
            Assert.True(dh.UpdataDHJH());
            t = dh.GetDHJHTable();
            Assert.Equal(new object[] { "乙", 30.0 }, new[] { t.Rows[0]["ghs"], t.Rows[0]["jhje"] });
            Assert.Equal("乙", dh.GetGHSMC(2));
            Assert.Equal(1, dh.DelDHJHForid(Convert.ToInt32(t.Rows[0]["id"])));
            Assert.Null(dh.GetDHJHTable());
        }
    }
}
