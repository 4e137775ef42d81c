/*
 * Runs DataBase against a fresh test database: its own connection and login stamp, the day's
 * summary counts, and the alert lists. Goods are set up with Product, Sell and Return, and limits
 * or expiry dates are set through LXClass and SPRKClass before any query runs. The alert lists
 * fill the shared sprktemp_table, and the row counts show that rows from one call remain when the
 * next call is made, until CleartxTB empties it. Because of this, the last test's asserts depend
 * on the order of its calls.
 */
using System;
using System.Data;
using System.Linq;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests.Library
{
    // DataBase: the connection, the login stamp, today's figures and the alert lists.
    public class ReportAlertsTests
    {
        [Fact]
        public void Connects_and_keeps_the_previous_login()
        {
            // Closing the fresh connection leaves the data in place for ConnectData to open on its
            // own.
            Fresh().Close();
            var db = new DataBase();
            Assert.True(db.ConnectData());
            Assert.Equal("1001", Scalar(db.con, "select ygh from LSH_Table where ind=1"));
            db.SysDLSJ("1001");
            // Each call returns the stamp stored by the call before it, here the login of 1001,
            // and then stores the new one.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d 工号:1001$", db.SysDLSJ("1002"));
            Assert.EndsWith("工号:1002", db.SysDLSJ("1001"));
            db.CloseCon();
        }

        [Fact]
        public void Todays_turnover_purchases_returns_limits_and_price_reviews()
        {
            var con = Fresh();
            int dl = new LXClass { con = con }.AutoAddDL("水果");
            int a = Product(con, "苹果", "111", 30, 20, 10), b = Product(con, "梨", "222", 12.5, 5, 10, dl);
            Product(con, "绿茶", "333", 8, 6, 1, 0, false, 7.5);
            Assert.True(new LXClass { con = con }.UpdataKCXX(dl, 9, 0));
            int q = Sell(con, a, 1);
            Sell(con, b, 1);
            Return(con, q, a);
            var ck = new SPCKRKClass(a, con);
            Assert.True(ck.SPRK(1, 5, 0, 0, 100, 0, 0, 1, "RK001", null) > 0);
            var db = new DataBase { con = con };

            // The apple sale was returned, so only the pear's 12.5 counts as turnover, and the
            // apple's 30 shows as returns.
            Assert.Equal(12.5, db.GetZXSE());
            Assert.Equal(30, db.GetTHJE());
            Assert.Equal(1, db.GetCGSPZL());
            Assert.Equal(1, db.GetXSSPZL());
            Assert.Equal(1, db.GetTJSPZL());
        }

        [Fact]
        public void Alert_lists_build_up_until_cleared()
        {
            var con = Fresh();
            var lx = new LXClass { con = con };
            int dl = lx.AutoAddDL("水果");
            int a = Product(con, "苹果", "111", 30, 20, 10, dl);
            Product(con, "梨", "222", 12.5, 5, 0);
            Product(con, "绿茶", "333", 8, 10, 5);
            Exec(con, "update SPZL_Table set jy=1 where id=@p0", Product(con, "红茶", "444", 8, 10, 5));
            Assert.True(lx.UpdataKCXX(dl, 0, 3));
            Assert.True(new SPRKClass { con = con }.SetRowRK(1, 10, 20, DateTime.Now.AddDays(2).ToString("yyyy-MM-dd HH:mm:ss"), "初始库存"));
            Return(con, Sell(con, a, 1), a);
            var db = new DataBase { con = con };
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            Assert.Equal("苹果", Rows(db.GetbztimeTable(now)).Single()["spmc"]);
            // With a cutoff two days back, nothing is added after the apple row already in the
            // shared table.
            Assert.Empty(db.GetbztimeTable(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss")).Rows.Cast<DataRow>().Skip(1));
            // Row 0 is still the apple row from the expiry list, so the pear lands at index 1.
            Assert.Equal("梨", db.GetkcxxTable().Rows[1]["spmc"]);
            DataTable list = db.GetthspTable(Today);
            Assert.Contains(Rows(list), r => (string)r["sm"] == "今日发生前台退货入库" && (string)r["spmc"] == "苹果");
            int count = list.Rows.Count;
            Assert.Equal("绿茶", Rows(db.GetFSJTable()).Last()["spmc"]);
            // The shared table holds one more row than the returns list had, the green tea row
            // just added.
            Assert.Equal(count + 1, db.sprktemp_table.Rows.Count);

            db.CleartxTB();
            Assert.Empty(db.sprktemp_table.Rows);
            // After clearing, the stock list holds only its own row.
            Assert.Equal("梨", Rows(db.GetkcxxTable()).Single()["spmc"]);
        }
    }
}
