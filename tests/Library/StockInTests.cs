/*
 * Tests the stock-in side of the program. SPRKClass keeps a working sheet (GetCurrentTB,
 * InsertTempTable, GetTempRKTB) that SPRK posts as CKYY 1 movements on a bill. Further SPRKClass
 * methods report, edit, check and delete those movements, and KCVIEW is checked for the resulting
 * stock, value and average cost. GetCurrentTB is called before any line is added to the sheet.
 */
using System;
using System.Data;
using System.Data.SQLite;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class StockInTests
    {
        [Fact]
        public void Stock_in_bill_saves_its_lines_with_a_new_product_and_prices_earlier_zero_cost_sales()
        {
            SQLiteConnection con = Fresh();
            int old = Product(con, "可乐", "690001", 3);
            // A sale of 4 is posted with a cost value of 0 before any stock exists.
            Assert.NotEqual(0, new SPCKRKClass(old, con).SPCK(2, -4, 12, 0, 0, 0, 0, 1, null, null));
            int rkd = new YFZDClass { con = con }.InstRKD("RK001", 1, 7, "甲供货商", null);
            SPRKClass rk = new SPRKClass { con = con };
            rk.GetCurrentTB();
            SPRKStruct s = new SPRKStruct();
            // With an id of 0, GetSPZLAndJG finds the product by barcode and fills the struct.
            Assert.True(rk.GetSPZLAndJG(0, "690001", ref s));
            s.spsl = 10; s.cbjhj = 2; s.bztime = "2024-09-30";
            Assert.Equal(1, rk.InsertTempTable(s));

            SPRKStruct n = new SPRKStruct();
            // A new product is made in steps: Inisprkdata resets the struct, SetSPZL inserts the
            // product, SetSPJG_Table inserts its price row, and SetSPZLForSPJGid links the two by
            // their new ids.
            new SPCKRKClass(0, con).Inisprkdata(ref n);
            n.spmc = "雪碧"; n.sptm = "690002"; n.splsj = 4;
            Assert.Equal(1, rk.SetSPZL(n));
            n.spzl_id = rk.GetNewSPZLid();
            Assert.Equal(1, rk.SetSPJG_Table(n));
            Assert.Equal(1, rk.SetSPZLForSPJGid(n.spzl_id, rk.GetNewSPJGid()));
            n.spsl = 5; n.cbjhj = 2.5;
            Assert.Equal(2, rk.InsertTempTable(n));
            // SPRK posts both sheet lines on bill RK001 for supplier 7 and returns 2.
            Assert.Equal(2, rk.SPRK(1, 7, "RK001", "2024-03-05", rkd));

            Assert.Equal(2L, Count(con, "spck_table where CKYY=1 and rkd_id=@p0 and rkdh='RK001' and GHS_id=7 and CKDateTime='2024-03-05 00:00:00'", rkd));
            // Once the stock-in at cost 2 is posted, the earlier sale is valued at 4 × 2 = 8,
            // leaving 10 − 4 = 6 units worth 20 − 8 = 12.
            Assert.Equal(-8.0, N(Scalar(con, "select SPJE from spck_table where CKYY=2")));
            Assert.Equal(new[] { 6.0, 12.0, 2.0 }, Kc(con, old));
            Assert.Equal(new[] { 5.0, 12.5, 2.5 }, Kc(con, n.spzl_id));
            Assert.StartsWith("2024-09-30", Convert.ToString(Scalar(con, "select bztime1 from KCVIEW where spzl_id=@p0", old)));
            Assert.Equal(2, rk.GetRKTB("2024-03-05", "2024-03-05", null, 0, 0).Rows.Count);
            Assert.Equal(2, rk.GetRKTB(null, null, "RK001", 0, 1).Rows.Count);
            // The name fragment 雪 together with supplier 7 narrows the list to the new product's
            // line.
            Assert.Single(rk.GetRKTB("2024-03-05", "2024-03-05", "雪", 7, 0).Rows);
        }

        [Fact]
        public void Average_cost_follows_two_stock_ins_at_different_costs_and_last_cost_is_the_latest()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            In(con, p, 10, 2, "2024-03-01", 5);
            In(con, p, 30, 3, "2024-03-02", 6);
            double kc = 0, pjjj = 0;
            Assert.True(new SPCKRKClass(p, con).GetKCAndPJJJ(ref kc, ref pjjj));
            Assert.Equal(40, kc);
            // (10 × 2 + 30 × 3) / 40 = 110 / 40 = 2.75.
            Assert.Equal(2.75, pjjj);
            Assert.Equal(new[] { 40.0, 110.0, 2.75 }, Kc(con, p));
            int ghs = 0;
            // GetPJJHJ returns the latest cost, 3, and sets ghs to 6, the supplier given to the
            // second In.
            Assert.Equal(3, new SPRKClass { con = con }.GetPJJHJ(p, ref ghs));
            Assert.Equal(6, ghs);
        }

        [Fact]
        public void A_line_read_back_from_the_sheet_is_edited_in_place_and_a_repeat_scan_adds_one()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            int q = Product(con, "雪碧", "690002", 4);
            SPRKClass rk = new SPRKClass { con = con };
            rk.GetCurrentTB();
            SPRKStruct a = new SPRKStruct(), b = new SPRKStruct();
            rk.GetSPZLAndJG(p, null, ref a);
            rk.GetSPZLAndJG(q, null, ref b);
            a.spsl = 2; a.cbjhj = 2; b.spsl = 1; b.cbjhj = 3;
            Assert.Equal(1, rk.InsertTempTable(a));
            Assert.Equal(2, rk.InsertTempTable(b));

            SPRKStruct e = new SPRKStruct();
            // Row 0 is read back, changed to 7 and written again; the call returns 1 and no row is
            // added.
            Assert.True(rk.GetTempTableRowData(0, ref e));
            e.spsl = 7;
            Assert.Equal(1, rk.InsertTempTable(e));
            // InsertTempTableForAuto finds b already on the sheet and raises its quantity from 1
            // to 2.
            Assert.Equal(2, rk.InsertTempTableForAuto(b));
            DataTable t = rk.GetTempRKTB();
            Assert.Equal(2, t.Rows.Count);
            // 7 units × cost 2 gives the line value of 14.
            Assert.Equal(new object[] { 7.0, 14.0, "H690001", "K690001" }, new[] { t.Rows[0]["SPSL"], t.Rows[0]["SPJE"], t.Rows[0]["sphh"], t.Rows[0]["spkh"] });
            Assert.Equal(2.0, t.Rows[1]["SPSL"]);
            rk.ClearCurrentTB();
            Assert.Empty(rk.GetTempRKTB().Rows);
        }

        [Fact]
        public void Stock_in_records_are_edited_checked_and_deleted_by_their_id()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            In(con, p, 10, 2, "2024-03-05");
            SPRKClass rk = new SPRKClass { con = con };
            Assert.Single(rk.GetRKTB("2024-03-05", "2024-03-05", null, 0, 0).Rows);
            int id = rk.GetRowRKid(0);
            // Editing the line to 8 at 2.5 rewrites the movement: stock becomes 8 units worth 8 ×
            // 2.5 = 20.
            Assert.True(rk.SetRowRK(id, 8, 2.5, "2024-12-31", "改"));
            Assert.Equal(new[] { 8.0, 20.0, 2.5 }, Kc(con, p));
            Assert.True(rk.SetRowSW(id, true));
            DataTable t = rk.GetSPRKTB("2024-03-01", "2024-03-31", p);
            Assert.Single(t.Rows);
            Assert.Equal(new object[] { true, "改" }, new[] { t.Rows[0]["rkysw"], t.Rows[0]["sm"] });
            Assert.True(rk.DelRowRK(id));
            // With its only movement deleted the product has no KCVIEW figures, and Kc returns
            // null.
            Assert.Null(Kc(con, p));
        }

        [Fact]
        public void Movement_history_shows_running_stock_and_an_edited_scrap_row_keeps_its_quantity()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            In(con, p, 10, 2, "2024-03-01");
            Assert.Equal(1, Sheet(con, p, 2, 2.5, 0).SPCKForTB(1, 0, "BF1", "2024-03-02", 3));
            SPRKClass rk = new SPRKClass { con = con };
            DataTable t = rk.GetSPCRKMX("2024-03-01", "2024-03-31", p);
            Assert.Equal(2, t.Rows.Count);
            // Running balance after the scrap: 10 − 2 = 8 units, value 20 − 2 × 2.5 = 15.
            Assert.Equal(new object[] { 8.0, 15.0, "报废出库" }, new[] { t.Rows[1]["jc"], t.Rows[1]["jcje"], t.Rows[1]["sm"] });

            int id = Convert.ToInt32(t.Rows[1]["id"]), ckyy = 0;
            double sl = 0, jhj = 0, xsje = 0, spje = 0, xscb = 0;
            Assert.True(rk.GetSPCKRecotd(id, ref ckyy, ref sl, ref jhj, ref xsje, ref spje, ref xscb));
            // The scrap row is stored with a negative quantity and value.
            Assert.Equal(new[] { 3.0, -2.0, -5.0 }, new[] { (double)ckyy, sl, spje });
            // The quantity and value are entered as positive 3 and 7.5, passed through SetCRKValue
            // for reason 3, and saved by SetRowCRKMX. The row then takes out 3 worth 7.5, leaving
            // 7 worth 12.5, and 12.5 / 7 ≈ 1.79.
            sl = 3; spje = 7.5;
            rk.SetCRKValue(ckyy, 2, ref spje, ref sl, ref xsje, ref xscb);
            Assert.True(rk.SetRowCRKMX(ckyy, id, sl, 2.5, xsje, spje, xscb));
            Assert.Equal(new[] { 7.0, 12.5, 1.79 }, Kc(con, p));
        }
    }
}
