/*
 * Tests the payables side held by YFZDClass. Stock-in bills collect CKYY 1 lines. Payment slips
 * gather payment lines in a temporary list that SaveTemp writes, or take a direct InsterYFK
 * payment. Report queries summarise by period, supplier, bill and supplier code. Getrkd with flags
 * 0, 0 lists only bills still owed, which is why it comes back empty once RK1 is paid off.
 */
using System;
using System.Data;
using System.Data.SQLite;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class StockPayableTests
    {
        [Fact]
        public void Part_payment_leaves_what_is_still_owed_and_deleting_the_bill_takes_its_lines_and_payments()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 4);
            int q = Product(con, "雪碧", "690002", 5);
            Exec(con, "INSERT INTO GHS_Table (GHS) VALUES ('甲')");
            string d = Today;
            YFZDClass yf = new YFZDClass { con = con };
            int rkd = yf.InstRKD("RK1", 1, 1, "甲", null);
            // The bill is placed 30 seconds before midnight, so the day-range queries below find
            // it only if they cover the whole of the final day.
            Exec(con, "update rkd_table set rktime=@p0", d + " 23:59:30");
            Assert.Equal(rkd, yf.GetRKDid("RK1"));
            yf.spzl_id = p;
            Assert.NotEqual(0, yf.SPCK(1, 10, 0, 0, 100, 0, 1, 1, "RK1", null, rkd));
            yf.spzl_id = q;
            Assert.NotEqual(0, yf.SPCK(1, 5, 0, 0, 50, 0, 1, 1, "RK1", null, rkd));
            DataTable t = yf.Getrkd(d, d, 1, 1);
            // zje is 100 + 50 = 150, and yzf is null while nothing has been paid.
            Assert.Equal(new object[] { 150.0, DBNull.Value }, new[] { t.Rows[0]["zje"], t.Rows[0]["yzf"] });
            Assert.Equal(150.0, yf.Getrkd(d, d, 0, 0).Rows[0]["qk"]);

            int fkd = yf.InstFKD("FK1", 1, 1, "甲", null);
            Assert.Empty(yf.GetfkdfkMX(fkd).Rows);
            // Two lines go onto the temp list, RemoveTempRow(1) drops the second one (99), and
            // SaveTemp saves only the 60.
            yf.InsterTemp(rkd, 1, 60, 0, "首付", fkd, 150, 0, 150, "RK1");
            yf.InsterTemp(rkd, 1, 99, 0, "删去", fkd, 150, 0, 150, "RK1");
            yf.RemoveTempRow(1);
            Assert.True(yf.SaveTemp(fkd, 1));
            t = yf.Getrkd(d, d, 0, 0);
            // 150 − 60 = 90 is still owed.
            Assert.Equal(new object[] { 60.0, 90.0, "管理员" }, new[] { t.Rows[0]["yzf"], t.Rows[0]["qk"], t.Rows[0]["zbr"] });
            // a line added to the loaded slip is saved alone, not with the stored one again
            yf.GetfkdfkMX(fkd);
            // After the slip is reloaded, paying 30 more leaves 150 − 60 − 30 = 60 owed.
            yf.InsterTemp(rkd, 1, 30, 0, "再付", fkd, 150, 60, 90, "RK1");
            Assert.True(yf.SaveTemp(fkd, 1));
            Assert.Equal(60.0, yf.Getrkd(d, d, 0, 0).Rows[0]["qk"]);
            // Paying the last 60 clears the bill, so the owed-bills listing is empty, while a
            // lookup by bill number still shows qk 0.
            Assert.NotEqual(0, yf.InsterYFK(rkd, 1, 60, 0, "付清", fkd));
            Assert.Empty(yf.Getrkd(d, d, 0, 0).Rows);
            Assert.Equal(0.0, yf.Getrkd("RK1").Rows[0]["qk"]);
            Assert.Equal(3, yf.GetrkfkMX(rkd).Rows.Count);
            Assert.Equal(150.0, yf.GetfkdfkMX(fkd).Rows[0]["rkzje"]);
            Assert.Equal(1, yf.UpdataRKD(rkd, "已核对"));

            // Deleting the slip removes all three payment lines made on it.
            Assert.Equal(1, yf.DelFKD(fkd));
            Assert.Equal(0L, Count(con, "rkfkmx_table"));
            // a payment without a slip (fkd_id 0) still saves once foreign keys are on
            Assert.NotEqual(0, yf.InsterYFK(rkd, 1, 5, 0, null, 0));
            // Deleting the bill also deletes its stock-in movements.
            Assert.Equal(1, yf.DelRKD(rkd));
            Assert.Equal(0L, Count(con, "spck_table"));
        }

        [Fact]
        public void Stock_in_reports_by_period_supplier_bill_and_barcode()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 4);
            int q = Product(con, "雪碧", "690002", 5);
            Exec(con, "INSERT INTO GHS_Table (GHS) VALUES ('甲'),('乙')");
            Exec(con, "INSERT INTO SPZLToGHS (sm,spzl_id) VALUES ('KL',@p0),('XB',@p1)", p, q);
            string d = Today;
            YFZDClass yf = new YFZDClass { con = con };
            int rk1 = yf.InstRKD("RK1", 1, 1, "甲", null), rk2 = yf.InstRKD("RK2", 1, 2, "乙", null);
            yf.spzl_id = p;
            yf.SPCK(1, 10, 0, 0, 100, 0, 1, 1, "RK1", null, rk1);
            yf.SPCK(1, 5, 0, 0, 60, 0, 2, 1, "RK2", null, rk2);
            yf.spzl_id = q;
            yf.SPCK(1, 2, 0, 0, 6, 0, 2, 1, "RK2", null, rk2);

            DataTable t = yf.GetRKTB(d, d, 0, null);
            Assert.Equal(2, t.Rows.Count);
            // Product p across both bills: 10 + 5 = 15 units worth 100 + 60 = 160, and 160 / 15 ≈
            // 10.67.
            Assert.Equal(new object[] { 15.0, 160.0, 10.67 }, new[] { t.Rows[0]["spsl"], t.Rows[0]["SPJE"], t.Rows[0]["pjjj"] });
            Assert.Equal(2, yf.GetRKTB(d, d, 2, null).Rows.Count);
            Assert.Equal(2, yf.GetRKTB(null, null, 0, "RK2").Rows.Count);
            // GetRKTBTM matches the SPZLToGHS code KL, so only p is listed.
            t = yf.GetRKTBTM(d, d, 0, "KL");
            Assert.Single(t.Rows);
            Assert.Equal(15.0, t.Rows[0]["spsl"]);
            Assert.Equal(2, yf.GetHZTB(p, 0, d, d, null).Rows.Count);
            Assert.Single(yf.GetHZTB(p, 1, d, d, null).Rows);
            // q has no line on RK1, and the result is null rather than an empty table.
            Assert.Null(yf.GetHZTB(q, 0, d, d, "RK1"));
            // GetSPRKTB lists the three lines one by one; flag 1 narrows the list to one.
            Assert.Equal(3, yf.GetSPRKTB(d, d, 0, null).Rows.Count);
            Assert.Single(yf.GetSPRKTB(d, d, 1, null).Rows);
            Assert.Equal(2, yf.GetSPRKTB(d, d, 0, "RK2").Rows.Count);
            Assert.Equal(2, yf.GetSPRKTBTM(d, d, 0, "KL").Rows.Count);
            t = yf.GetRKTB(rk2);
            Assert.Equal(2, t.Rows.Count);
            // kc is p's current stock, 10 + 5 = 15.
            Assert.Equal(15.0, t.Rows[0]["kc"]);
            Assert.Equal(2, yf.GetRKTBForCX(rk2).Rows.Count);
        }
    }
}
