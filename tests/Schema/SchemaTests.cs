/*
 * Checks the shipped SQLite schema, its seeded rows and its views, and runs a few statements
 * against it. WithProducts builds the shared fixture of two products with ledger rows. The tests
 * read views such as KCVIEW and run the RegisterClass sign-in lookups. They also list products
 * through SPZLAndJGClass, save an expiry date under the zh-CN culture, and write back edits to the
 * gift and special-price tables.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Threading;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // The shipped schema and its first rows, and the statements mended so that they run on it.
    public class SchemaTests
    {
        // Category 1 with series 1; product 1 (可乐, style K6901) has two stock-in movements and one sale,
        // product 2 (雪碧) has no stock; both carry bztxtime 1.
        static SQLiteConnection WithProducts()
        {
            var con = Fresh();
            Exec(con, "insert into SPDL_Table(id,dlmc) values(1,'饮料')");
            Exec(con, "insert into spxl_Table(id,dl_id,xlmc) values(1,1,'汽水')");
            Product(con, "可乐", "6901", 3, dl: 1, xl: 1);
            Product(con, "雪碧", "6902", 4, dl: 1, xl: 1);
            Exec(con, "update SPZL_Table set bztxtime=1");
            // Two stock-ins, 10 worth 20 and 5 worth 15, with expiries 2027-03-01 and 2027-01-01,
            // followed by a sale of 2 valued at −4.66.
            Exec(con, "insert into spck_table(spzl_id,spkh,CKYY,CKDateTime,SPSL,SPJE,cbjhj,bztime) values"
                + "(1,'K6901',1,@p0,10,20,2,'2027-03-01 00:00:00'),(1,'K6901',1,@p0,5,15,3,'2027-01-01 00:00:00')", Today + " 09:00:00");
            Move(con, 1, 2, -2, -4.66, 6, when: Today + " 10:00:00");
            return con;
        }

        /// <summary>
        /// Runs job with the thread culture set to zh-CN and puts the previous culture back even if
        /// job throws.
        /// </summary>
        static void ChineseCulture(Action job)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try { job(); }
            finally { Thread.CurrentThread.CurrentCulture = saved; }
        }

        [Fact]
        public void Schema_has_its_first_rows_and_the_views_sum_the_ledger()
        {
            var con = WithProducts();
            Assert.Equal(1L, Count(con, "CXSet_Table where id=1 and xfjf>0"));
            Assert.Equal(1L, Count(con, "QX_TB"));
            Assert.Equal(3L, Count(con, "TMSet_Table where id in (1,2,3)"));
            Assert.Equal("3.0|饮料|汽水|3.0", Scalar(con, "select SPLSJ||'|'||spdl||'|'||xlmc||'|'||SPHYJ from SPZLAndSPJG where id=1"));
            // 13 = 10 + 5 − 2 units, 30.34 = 20 + 15 − 4.66, and 30.34 / 13 ≈ 2.33; bztime1 is the
            // earlier of the two expiries.
            Assert.Equal("13.0|30.34|2.33|2027-01-01 00:00:00", Scalar(con, "select kc||'|'||kcje||'|'||pjjj||'|'||bztime1 from KCVIEW where spzl_id=1"));
            // KHKCVIEW gives the same stock and average cost grouped by the style code.
            Assert.Equal("13.0|2.33", Scalar(con, "select kc||'|'||pjj from KHKCVIEW where spkh='K6901'"));

            // The seeded sign-in account, as the sign-in reads it.
            var reg = new RegisterClass { con = con };
            DataTable staff = reg.GetYGH();
            Assert.Equal("1001", staff.Rows[0]["ygh"]);
            string kl = null;
            // The password and permission level are read through the id that GetYGid returns for
            // row 0 of the staff list.
            Assert.True(reg.Getygkl(reg.GetYGid(0), ref kl));
            Assert.Equal("1001", kl);
            Assert.Equal(1, reg.GetQX(reg.GetYGid(0)));
        }

        [Fact]
        public void Product_list_by_category_or_series_with_a_stock_filter()
        {
            var con = WithProducts();
            var sp = new SPZLAndJGClass { con = con };
            // For every bool and series setting, a second argument of 3 puts product 1, the one
            // with stock, first, and 4 returns only product 2, which has none.
            foreach (bool jy in new[] { false, true })
                foreach (int xl in new[] { 0, 1 })
                {
                    Assert.Equal(1, Convert.ToInt32(sp.GetAllSPZLForDLid(1, 3, "2000-01-01 00:00:00", xl, jy).Rows[0]["id"]));
                    DataTable none = sp.GetAllSPZLForDLid(1, 4, "2000-01-01 00:00:00", xl, jy);
                    Assert.Equal(1, none.Rows.Count);
                    Assert.Equal(2, Convert.ToInt32(none.Rows[0]["id"]));
                }
        }

        [Fact]
        public void Stock_line_with_an_expiry_date_is_saved()
        {
            var con = WithProducts();
            ChineseCulture(() =>
            {
                var ck = new SPCKRKClass(1, con);
                ck.GetTempTable();
                // ToShortDateString under zh-CN gives a date that is not in the stored yyyy-MM-dd
                // layout, yet the save must still store 2026-12-01.
                var line = new SPRKStruct { spzl_id = 1, spmc = "可乐", sptm = "6901", spkh = "K6901", spsl = 4, cbjhj = 2, splsj = 3, bztime = new DateTime(2026, 12, 1).ToShortDateString() };
                Assert.Equal(1, ck.InsertTempTable(line, 13));
                Assert.Equal(1, ck.SPCKForTB(1, 0, "RK1", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 1));
                // bztime1 now takes the new expiry, since 2026-12-01 is earlier than the fixture's
                // 2027-01-01.
                Assert.Equal("2026-12-01 00:00:00", Scalar(con, "select bztime1 from KCVIEW where spzl_id=1"));
            });
        }

        [Fact]
        public void Gifts_and_special_prices_are_added_and_updated_row_by_row()
        {
            var con = WithProducts();
            var sp = new SPZLAndJGClass { con = con };
            Assert.True(sp.InsZPTB(1));
            Assert.True(sp.InsZPTB(2));
            DataTable zp = sp.GetZPTB();
            // Edits made on the table that GetZPTB returned are written back by UpdataZPTB, one
            // row each.
            zp.Rows[0]["SM"] = "买一送一";
            zp.Rows[1]["SM"] = "满十送一";
            Assert.True(sp.UpdataZPTB());
            Assert.Equal("买一送一|满十送一", Scalar(con, "select group_concat(SM,'|') from (select SM from zp_tbale order by id)"));

            // GetTJSP returns the price rows, and the discount prices set here are saved by
            // UpdataTJ in id order.
            DataTable tj = sp.GetTJSP();
            tj.Rows[0]["SPDQZKJ"] = 2.5;
            tj.Rows[1]["SPDQZKJ"] = 3.5;
            Assert.True(sp.UpdataTJ());
            Assert.Equal("2.5|3.5", Scalar(con, "select group_concat(SPDQZKJ,'|') from (select SPDQZKJ from SPJG_Table order by id)"));
        }
    }
}
