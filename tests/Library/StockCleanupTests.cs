/*
 * Exercises the period-close purge routines of SPCKRKClass against a fresh SQLite database. Each
 * test first builds stock-in, sale, payment or stored-value rows. It then runs the close in the
 * order read (the Get…Table call), delete, save, and checks which rows remain. It also checks that
 * the KCVIEW stock, value and average cost are the same after the close as before it.
 */
using System;
using System.Data.SQLite;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class StockCleanupTests
    {
        [Fact]
        public void Purge_before_a_date_leaves_one_carry_forward_row_per_product_and_the_same_stock()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            // Before the 2024-02-01 cut-off, 10 units come in at cost 2 and 2 are sold. The
            // February stock-in of 5 at cost 3 falls after the cut-off and must survive.
            In(con, p, 10, 2, "2024-01-05");
            Sheet(con, p, 2, 2, 5).SPCKForTB(1, 0, "XS1", "2024-01-10", 2);
            In(con, p, 5, 3, "2024-02-10");
            SPCKRKClass ck = new SPCKRKClass(0, con);
            Assert.True(ck.GetCKQLTable("2024-02-01"));
            Assert.True(ck.Del_12And1("2024-02-01"));
            // There is one product, so there is one carry-forward row: 10 − 2 = 8 units worth 20 −
            // 4 = 16 at cost 2. It is marked CKYY 12 and dated 2000-01-01.
            Assert.Equal(1, ck.SaveCKQLTB("2024-02-01"));
            Assert.Equal(2L, Count(con, "spck_table"));
            Assert.Equal(1L, Count(con, "spck_table where CKYY=12 and sm='数据清理' and CKDateTime='2000-01-01 00:00:00' and SPSL=8 and SPJE=16 and cbjhj=2"));
            // Stock is unchanged by the purge: 8 + 5 = 13 units and 16 + 15 = 31 in value, and 31
            // / 13 ≈ 2.38.
            Assert.Equal(new[] { 13.0, 31.0, 2.38 }, Kc(con, p));
            // DelQL_12 removes the carry-forward row again, leaving only the February stock-in.
            Assert.True(ck.DelQL_12("2024-02-01"));
            Assert.Equal(1L, Count(con, "spck_table"));
        }

        [Fact]
        public void Sales_period_close_merges_settled_sales_and_keeps_open_credit_sales_itemised()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            In(con, p, 10, 2, "2024-01-02");
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Five sales of 9 units in total at retail 5, all stamped now so that they fall inside
            // today's window.
            double[] sold = { 2, 3, 1, 2, 1 };
            int[] sq = new int[sold.Length];
            for (int i = 0; i < sold.Length; i++)
            {
                SPCKRKClass sale = Sheet(con, p, sold[i], 2, 5);
                // Each sale gets its slip row first, and SetSPQTLSid ties the sheet line to that
                // slip before SPCKForTB posts the line.
                sq[i] = sale.AddSPQTXS("XS" + i, 1, 0, 0, sold[i], sold[i] * 5, 0, 0, null, 0, 0);
                sale.SetSPQTLSid(sq[i]);
                sale.SPCKForTB(1, 0, "XS" + i, now, 2);
            }
            SPCKRKClass tgck = new SPCKRKClass(0, con);
            // Sale 2 becomes a credit sale with a partial collection and sale 4 one with a full
            // collection; sale 3 is credit with nothing collected.
            tgck.Insttgmx(tgck.AddTGTB(sq[2], "XS2", 1, "客户甲", 0, 1, 0, Today, null), 2, 1, 0, "部分收款", null, 0);
            tgck.AddTGTB(sq[3], "XS3", 1, "客户乙", 0, 2, 0, Today, null);
            tgck.Insttgmx(tgck.AddTGTB(sq[4], "XS4", 1, "客户丙", 0, 1, 0, Today, null), 5, 1, 0, "结清", null, 0);
            string start = Today + " 00:00:00", end = Today + " 23:59:59";

            SPCKRKClass ck = new SPCKRKClass(0, con);
            double ss = 0, xj = 0, yl = 0, kf = 0, dj = 0, zp = 0, ys = 0;
            Assert.True(ck.GetQLTable(start, end));
            // Only settled sales are summed: sales 0, 1 and 4 give 2 + 3 + 1 = 6 units for 6 × 5 =
            // 30. Open credit sales 2 and 3 are left out.
            ck.GetQTLS(start, end, ref ss, ref xj, ref yl, ref kf, ref dj, ref zp, ref ys);
            Assert.Equal(new[] { 6.0, 30.0 }, new[] { ss, xj });
            // the lines of a settled credit sale are merged, so they go like the others
            Assert.True(ck.Del_12And1(start, end));
            Assert.Equal(0L, Count(con, "spck_table where spqtls_id=@p0", sq[4]));
            Assert.True(ck.DelQTLS(start, end));
            // InsterQTLS writes one slip carrying the summed totals, and its returned id is what
            // SaveQLTB attaches the merged line to.
            int merged = ck.InsterQTLS(end, ss, xj, yl, kf, dj, zp, ys, 1);
            Assert.Equal(1, ck.SaveQLTB(start, end, merged));

            // Three slips remain: the two open credit sales and the merged one.
            Assert.Equal(3L, Count(con, "SPQTXS_Table"));
            Assert.Equal(2L, Count(con, "spck_table where spqtls_id in (@p0,@p1) and SPSL in (-1,-2)", sq[2], sq[3]));
            string sm = DateTime.Now.Year + "年" + DateTime.Now.Month + "月出库合计";
            // The merged line takes out the 6 settled units at cost 2, a value of −12, with a
            // sales value of 30 and a year-month summary note.
            Assert.Equal(1L, Count(con, "spck_table where spqtls_id=@p0 and CKYY=2 and SPSL=-6 and SPJE=-12 and xsje=30 and sm=@p1", merged, sm));
            // Four movements remain: the stock-in, the two open credit lines and the merged line.
            // Stock is 10 − 9 = 1 unit worth 2, as before the close.
            Assert.Equal(4L, Count(con, "spck_table"));
            Assert.Equal(new[] { 1.0, 2.0, 2.0 }, Kc(con, p));
        }

        [Fact]
        public void Receipt_and_stored_value_close_carry_paid_bills_and_balances_forward_and_sweep_empty_slips()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            int q = Product(con, "雪碧", "690002", 4);
            YFZDClass yf = new YFZDClass { con = con };
            // Three stock-in bills and two payment slips, all for the same supplier.
            int rk1 = yf.InstRKD("RK1", 1, 0, "甲", null), rk2 = yf.InstRKD("RK2", 1, 0, "甲", null), rk3 = yf.InstRKD("RK3", 1, 0, "甲", null);
            int fk1 = yf.InstFKD("FK1", 1, 0, "甲", null), fk2 = yf.InstFKD("FK2", 1, 0, "甲", null);
            yf.spzl_id = p;
            yf.SPCK(1, 10, 0, 0, 20, 0, 0, 1, "RK1", null, rk1);
            yf.spzl_id = q;
            yf.SPCK(1, 5, 0, 0, 15, 0, 0, 1, "RK2", null, rk2);
            yf.SPCK(1, 30, 0, 0, 33, 0, 0, 1, "RK3", null, rk3);
            // RK1 is paid in full (20 of 20), RK2 only in part (5 of 15), and RK3 not at all.
            yf.InsterYFK(rk1, 1, 20, 0, null, fk1);
            yf.InsterYFK(rk2, 1, 5, 0, null, fk2);
            string start = Today + " 00:00:00", end = Today + " 23:59:59";

            SPCKRKClass ck = new SPCKRKClass(0, con);
            Assert.True(ck.GetRKQLTable(start, end));
            Assert.True(ck.Del_RK(start, end));
            // Only the fully paid RK1 is closed: its line becomes one carry-forward row with no
            // bill id, and bills RK2 and RK3 stay.
            Assert.Equal(1, ck.SaveRKQLTB(start, end));
            Assert.Equal(rk2 + "," + rk3, Scalar(con, "select group_concat(id) from rkd_table"));
            string sm = DateTime.Now.Year + "年" + DateTime.Now.Month + "月入库合计";
            Assert.Equal(1L, Count(con, "spck_table where spzl_id=@p0 and CKYY=12 and rkd_id is null and SPSL=10 and SPJE=20 and sm=@p1", p, sm));
            Assert.Equal(new[] { 10.0, 20.0, 2.0 }, Kc(con, p));
            // Product q keeps the stock of both open bills: 5 + 30 = 35 units worth 15 + 33 = 48,
            // and 48 / 35 ≈ 1.37.
            Assert.Equal(new[] { 35.0, 48.0, 1.37 }, Kc(con, q));
            // After QLFKDTB only FK2 is left, the slip whose payment is against the still-open
            // RK2.
            Assert.True(ck.QLFKDTB());
            Assert.Equal(fk2, Convert.ToInt32(Scalar(con, "select id from FKD_Table")));

            int sk1 = ck.InstSKD("SK1", 1, "乙", null);
            ck.InstSKD("SK2", 1, "乙", null);
            // SK1 gets a collection line and SK2 gets none; QLSKDTB then keeps only SK1.
            Exec(con, "INSERT INTO tgmx_Table (yfk,skd_id) VALUES (1,@p0)", sk1);
            Assert.True(ck.QLSKDTB());
            Assert.Equal(sk1, Convert.ToInt32(Scalar(con, "select id from SKD_Table")));

            // Member 1 has a top-up of 100 and a spend of 30; member 2 has a top-up of 50.
            Exec(con, "INSERT INTO QTKF_Table (czje,czyy,hy_id) VALUES (100,3,1),(-30,2,1),(50,3,2)");
            Assert.True(ck.GetQTKFTable());
            Assert.True(ck.Del_CZ());
            Assert.Equal(2, ck.SaveCZTB());
            // SaveCZTB writes one czyy 1 balance row per member: 100 − 30 = 70 for member 1 and 50
            // for member 2.
            Assert.Equal(2L, Count(con, "QTKF_Table where czyy=1 and ((hy_id=1 and czje=70) or (hy_id=2 and czje=50))"));
        }

        [Fact]
        public void Purge_calls_remove_exactly_the_rows_their_comments_name()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            SPCKRKClass ck = new SPCKRKClass(p, con);
            // One CKYY 12 value row and one stock-in row, both then moved into January.
            ck.SPRK(12, 0, 0, 0, 5, 0, 0, 1, null, null);
            ck.SPRK(1, 2, 0, 0, 4, 0, 0, 1, null, null);
            Exec(con, "update spck_table set CKDateTime='2024-01-15 00:00:00'");
            // Del_12 with a date range removes only the CKYY 12 row inside the range; the stock-in
            // stays.
            Assert.True(ck.Del_12("2024-01-01 00:00:00", "2024-01-31 23:59:59"));
            Assert.Equal(0L, Count(con, "spck_table where CKYY=12"));
            Assert.Equal(1L, Count(con, "spck_table"));

            int old = ck.AddSPQTXS("XS1", 1, 0, 0, 1, 1, 0, 0, null, 0, 0);
            ck.AddSPQTXS("XS2", 1, 0, 0, 1, 1, 0, 0, null, 0, 0);
            Exec(con, "update SPQTXS_Table set Time='2024-01-15 00:00:00' where id=@p0", old);
            Exec(con, "INSERT INTO XSYXS_Table (spqtxs_id,xsy_id) VALUES (@p0,1)", old);
            // DelQTLS with one date removes the slip dated before it, together with its
            // XSYXS_Table row. XS2, dated now, stays.
            Assert.True(ck.DelQTLS("2024-02-01"));
            Assert.Equal(1L, Count(con, "SPQTXS_Table"));
            Assert.Equal(0L, Count(con, "XSYXS_Table"));

            YFZDClass yf = new YFZDClass { con = con };
            yf.InstRKD("RK1", 1, 0, "甲", null);
            int rk2 = yf.InstRKD("RK2", 1, 0, "甲", null);
            Exec(con, "update rkd_table set rktime='2024-01-15 00:00:00' where id<>@p0", rk2);
            // Del_RK removes only RK1, the bill dated before the cut-off.
            Assert.True(ck.Del_RK("2024-02-01"));
            Assert.Equal(rk2, Convert.ToInt32(Scalar(con, "select id from rkd_table")));

            Exec(con, "INSERT INTO XSYXS_Table (xsy_id) VALUES (1)");
            Exec(con, "INSERT INTO SPDL_Table (dlmc) VALUES ('饮料')");
            Exec(con, "INSERT INTO YPDM_Table (tm,spzl_id) VALUES ('1',@p0)", p);
            Exec(con, "INSERT INTO HY_Table (HYKH) VALUES ('1')");
            Exec(con, "INSERT INTO GHS_Table (GHS) VALUES ('甲')");
            Exec(con, "INSERT INTO XSY_Table (mc) VALUES ('张')");
            // These three calls empty the master tables counted below, while the movement left in
            // spck_table is kept.
            Assert.True(ck.DelXSYEJTB());
            Assert.True(ck.DelSpzl());
            Assert.True(ck.DelHY());
            Assert.Equal(0L, Count(con, "(select id from XSYXS_Table union all select id from SPZL_Table union all select id from SPJG_Table union all select id from YPDM_Table union all select id from SPDL_Table union all select id from HY_Table union all select id from GHS_Table union all select id from XSY_Table)"));
            Assert.Equal(1L, Count(con, "spck_table"));
            Assert.True(ck.vacuumTB());
        }
    }
}
