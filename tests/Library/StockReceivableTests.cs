/*
 * Follows a credit sale through YSZDClass and SPCKRKClass. The sale posts stock and a credit
 * record, and collection slips add payments through SaveTemp. A later sale line on the same slip
 * raises the amount owed. DeltgD then removes the credit record with its collections and restores
 * the stock.
 */
using System;
using System.Data;
using System.Data.SQLite;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class StockReceivableTests
    {
        [Fact]
        public void Credit_sale_collections_leave_what_is_still_owed_and_deleting_the_sale_takes_the_credit_with_it()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 5);
            In(con, p, 10, 2, "2024-03-01");
            Exec(con, "INSERT INTO zp_tbale (SM,spzl_id,yssl) VALUES ('赠',@p0,1)", p);
            const string lsh = "20240305000001-01";
            SPCKRKClass ck = Sheet(con, p, 3, 2, 5);
            int sq = ck.AddSPQTXS(lsh, 1, 0, 0, 3, 0, 0, 0, "挂账", 0, 0);
            ck.SetSPQTLSid(sq);
            // Posting the sale with gift row 1 set raises that row's yssl by the 3 units sold,
            // from 1 to 4.
            ck.SetZPid(1, 0);
            Assert.Equal(1, ck.SPCKForTB(1, 0, lsh, "2024-03-05 10:00:00", 2));
            Assert.Equal(4.0, N(Scalar(con, "select yssl from zp_tbale")));
            int tg = ck.AddTGTB(sq, lsh, 1, "客户甲", 0, 3, 0, "2024-03-20", null);
            Assert.NotEqual(0, tg);

            YSZDClass ys = new YSZDClass { con = con };
            DataTable t = ys.Gettgd("2024-03-20", "2024-03-20", null, 1);
            // zje is 3 × 5 = 15, and yfk is null until something is collected.
            Assert.Equal(new object[] { 15.0, DBNull.Value }, new[] { t.Rows[0]["zje"], t.Rows[0]["yfk"] });
            Assert.Equal(15.0, ys.Gettgd("2024-03-20", "2024-03-20", null, 0).Rows[0]["qk"]);
            int skd = ys.InstSKD("SK1", 1, "客户甲", null);
            Assert.Empty(ys.GetskdskMX(skd).Rows);
            ys.InsterTemp(tg, 1, 10, 0, "首付", skd, 15, 0, 15, lsh);
            Assert.True(ys.SaveTemp(skd, 1));
            // 15 − 10 = 5 is owed; the third argument filters by a fragment of the customer name.
            Assert.Equal(5.0, ys.Gettgd("2024-03-20", "2024-03-20", "甲", 0).Rows[0]["qk"]);
            Assert.Equal(5.0, ys.GetskdskMX(skd).Rows[0]["qk"]);
            // a line added to the loaded slip is saved alone, not with the stored one again
            ys.InsterTemp(tg, 1, 1, 0, "再付", skd, 15, 10, 5, lsh);
            Assert.True(ys.SaveTemp(skd, 1));
            Assert.Equal(4.0, ys.Gettgd("2024-03-20", "2024-03-20", null, 0).Rows[0]["qk"]);
            ys.spzl_id = p;
            // Another unit sold at 5 on the same slip raises the debt to 4 + 5 = 9.
            Assert.NotEqual(0, ys.SPCK(2, -1, 5, 2, -2, sq, 0, 1, lsh, null, 0));
            Assert.Equal(9.0, ys.Gettgd("2024-03-20", "2024-03-20", null, 0).Rows[0]["qk"]);
            Assert.NotEqual(0, ck.Insttgmx(tg, 9, 1, 0, "结清", null, ck.InstSKD("SK2", 1, "客户甲", null)));
            Assert.Empty(ys.Gettgd("2024-03-20", "2024-03-20", null, 0).Rows);
            Assert.Equal(3, ys.GetskqkMX(tg).Rows.Count);
            DataTable m = new DataTable();
            Assert.Equal(3, ys.GetskkMXTB(tg, ref m));
            Assert.Equal(tg, ys.Gettgid(lsh));
            Assert.Equal(1, ys.UpdataTGD(tg, "已结清"));
            t = ys.GetRKTB(sq);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal(new object[] { 3.0, 15.0 }, new[] { t.Rows[0]["SPSL"], t.Rows[0]["SPJE"] });

            // Deleting by slip id removes the credit record and its collection lines, and stock is
            // back to 10 units worth 20, as before both sales.
            Assert.Equal(1, ys.DeltgD(sq));
            Assert.Equal(0L, Count(con, "tg_table"));
            Assert.Equal(0L, Count(con, "tgmx_Table"));
            Assert.Equal(new[] { 10.0, 20.0, 2.0 }, Kc(con, p));
        }
    }
}
