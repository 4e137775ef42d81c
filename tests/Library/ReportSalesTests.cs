/*
 * Checks the XSClass sales reports against bills made with the Sell and Return helpers on a fresh
 * database. Sell returns the bill id. Its longer form takes the cashier used by the report
 * filters, the member id and an out bill number before the product and quantity pairs. Each test
 * creates products with a known price, cost and stock, sells a few, and asserts sums that can be
 * worked by hand from those figures. Several reports hand out a kept table that the next query
 * refills in place, so the Assert.Same checks depend on which query ran just before.
 */
using System;
using System.Data;
using System.Linq;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests.Library
{
    // XSClass sales reports over bills made at the till.
    public class ReportSalesTests
    {
        /// <summary>
        /// D is today's date and E the last second of today, and ranges given D at both ends still
        /// cover the whole day.
        /// </summary>
        static readonly string D = Today, E = Today + " 23:59:59";

        [Fact]
        public void Daily_totals_turnover_and_profit_add_up_the_bills()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10), b = Product(con, "梨", "222", 12.5, 5, 10);
            Sell(con, a, 1);
            // Moving the pear's bill to 23:59:45 checks that a date-only range still takes in the
            // end of the day.
            Exec(con, "update SPQTXS_Table set Time=@p0 where id=@p1", D + " 23:59:45", Sell(con, b, 1));
            var xs = new XSClass { con = con };

            DataRow day = Rows(xs.GetRXSETJTB(D, D)).Single();
            Assert.Equal(D, day["xsdate"]);
            // 42.5 = 30 + 12.5; the cost 25 = 20 + 5, the fourth Product arguments; the profit
            // 17.5 = 42.5 - 25.
            Assert.Equal(42.5, N(day["ss"]));
            Assert.Equal(2, N(day["ds"]));
            Assert.Equal(25, N(day["lscb"]));
            Assert.Equal(17.5, N(day["lslr"]));
            Assert.Equal(42.5, xs.GetZXSE(D));
            Assert.Equal(17.5, xs.GetZLR(D));
            Assert.Empty(xs.GetRXSETJTB("2000-01-01", "2000-01-31").Rows);
            // A day with no bills gives 0 rather than an error.
            Assert.Equal(0, xs.GetZXSE(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void Receipts_by_period_number_and_cashier()
        {
            var con = Fresh();
            Assert.Equal(1, new RegisterClass { con = con }.InsertYG("1002", "收银二", "2", 0));
            int a = Product(con, "苹果", "111", 30, 20, 10);
            string l1, l2;
            int q1 = Sell(con, 1, 0, out l1, a, 1);
            int q2 = Sell(con, 2, 0, out l2, a, 2);
            var xs = new XSClass { con = con };

            Assert.Equal(2, xs.GetLSDTB(D, D, 0, null).Rows.Count);
            // Filter 2 keeps only the second cashier's bill.
            Assert.Equal(q2, Convert.ToInt32(Rows(xs.GetLSDTB(D, D, 2, null)).Single()["qtlsid"]));
            // A bill number overrides the date range, which here lies years back.
            Assert.Equal("1002", Rows(xs.GetLSDTB("2000-01-01", "2000-01-01", 0, l2)).Single()["YGH"]);
            // GetRowLSDid reads the table fetched last, so row 0 is the bill just found by its
            // number.
            Assert.Equal(q2, xs.GetRowLSDid(0));

            DataRow r2 = Rows(xs.GetLSDTJTB(D, D, 2)).Single();
            Assert.Equal(l2, r2["QYLSH"]);
            // 60 is 2 × 30, and the profit of 20 is 60 less a cost of 2 × 20.
            Assert.Equal(60, N(r2["ss"]));
            Assert.Equal(20, N(r2["lslr"]));
            Assert.Equal(2, xs.GetLSDTJTB(D, D, 0).Rows.Count);

            Assert.Equal(2, xs.GetLSDCX(D, D, null, 0).Rows.Count);
            Assert.Equal(q1, Convert.ToInt32(Rows(xs.GetLSDCX(D, D, null, 1)).Single()["qtlsid"]));
            Assert.Equal(30, N(Rows(xs.GetLSDCX(D, D, l1, 0)).Single()["ss"]));
            // GetCurLSTB returns the same table object that GetPRLSDCX handed out, holding the one
            // row found by l1.
            Assert.Same(xs.GetPRLSDCX(), xs.GetCurLSTB());
            Assert.Single(xs.GetPRLSDCX().Rows);
        }

        [Fact]
        public void Receipt_lines_member_sales_and_lookup_by_number()
        {
            var con = Fresh();
            var hy = new HYTable { con = con };
            Assert.Equal(1, hy.InsertHY("H01", "张三", "", 1, "139", "", "", 1, 0, true, 0));
            int hyid = hy.GetNewHYid();
            int a = Product(con, "苹果", "111", 30, 20, 10), b = Product(con, "梨", "222", 12.5, 5, 10);
            string lsdh, other;
            int q = Sell(con, 1, hyid, out lsdh, a, 2, b, 1);
            Sell(con, 1, 0, out other, b, 3);
            var xs = new XSClass { con = con };

            DataTable lines = xs.GetLSMXTB(q);
            Assert.Equal(2, lines.Rows.Count);
            // 72.5 = 2 × 30 + 12.5 over the bill's two lines, with 2 + 1 = 3 items.
            Assert.Equal(72.5, Rows(lines).Sum(r => N(r["xsje"])));
            Assert.Equal(30, N(Row(lines, "spzl_id", a)["xsj"]));
            Assert.Equal(3, Rows(xs.GetLSMXCX(q)).Sum(r => N(r["SPSL"])));
            Assert.Equal(q, xs.GetQTLSId(lsdh));
            Assert.Equal(hyid, xs.GetQTLSHYId(q));
            // An unknown bill number gives id 0.
            Assert.Equal(0, xs.GetQTLSId("none"));

            DataTable member = xs.GetHYXSTB(D, D, hyid);
            // Only the member's bill counts, because the other sale has member 0.
            Assert.Equal(2, member.Rows.Count);
            Assert.Equal(72.5, Rows(member).Sum(r => N(r["xsje"])));

            DataRow apple = Rows(xs.GetSPCKTB(D, D, a)).Single();
            Assert.Equal(2, N(apple["SPSL"]));
            Assert.Equal(lsdh, apple["lsd"]);
            // The pear is on two bills, so the other bill is picked by its number.
            Assert.Equal(3, N(Rows(xs.GetSPCKTB(D, D, b)).Single(r => (string)r["lsd"] == other)["SPSL"]));
        }

        [Fact]
        public void Returns_and_exchanges_list_the_returned_line_against_its_bill()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10);
            string lsdh;
            int q = Sell(con, 1, 0, out lsdh, a, 1);
            Return(con, q, a);
            var xs = new XSClass { con = con };

            DataRow th = Rows(xs.GetTHHTB(D, D)).Single();
            Assert.Equal(6, N(th["CKYY"]));
            // The returned line shows as -30 against the original bill number.
            Assert.Equal(-30, N(th["xsje"]));
            Assert.Equal(lsdh, th["THDH"]);
            // Turnover and profit both fall back to 0 once the only sale is returned.
            Assert.Equal(0, xs.GetZXSE(D));
            Assert.Equal(0, xs.GetZLR(D));
        }

        [Fact]
        public void Line_detail_by_cashier_and_for_export()
        {
            var con = Fresh();
            Assert.Equal(1, new RegisterClass { con = con }.InsertYG("1002", "收银二", "2", 0));
            int a = Product(con, "苹果", "111", 30, 20, 10);
            var xsy = new XSYClass { con = con };
            Assert.Equal(1, xsy.InsertXSY("07", "小王", "", "9"));
            string l;
            Assert.True(xsy.InsterXSYXS(1, Sell(con, 1, 0, out l, a, 1), 30, "07"));
            Sell(con, 2, 0, out l, a, 2);
            var xs = new XSClass { con = con };

            Assert.Equal(2, N(Rows(xs.GetLSMXTB(D, E, 2)).Single()["SPSL"]));
            Assert.Equal(3, xs.GetLSMXTB(D, E, 0).Rows.Count);
            DataTable export = xs.GetLSMXTBExecl(D, E, 0);
            // 90 = 30 + 2 × 30 across both cashiers.
            Assert.Equal(90, Rows(export).Sum(r => N(r["xsje"])));
            // Only the 30 bill is linked to salesperson 07, through InsterXSYXS.
            Assert.Equal("07", Row(export, "xsje", 30)["xsygh"]);
            Assert.Equal("1002", Rows(xs.GetLSMXTBExecl(D, E, 2)).Single()["ygh"]);
        }

        [Fact]
        public void Goods_summaries_add_up_each_product_across_bills()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10), b = Product(con, "梨", "222", 12.5, 5, 10);
            Assert.Equal(1, new SPZLTbClass { con = con }.InsterJPM(a, "pg"));
            string l1, l2;
            Sell(con, 1, 0, out l1, a, 1, b, 1);
            Sell(con, 1, 0, out l2, a, 2);
            var xs = new XSClass { con = con };

            DataRow apple = Row(xs.GetSPHZ(D, E, 0), "spzl_id", a);
            Assert.Equal(3, N(apple["SPSL"]));
            // For the apple, 1 + 2 = 3 are sold for 90 over the two bills.
            Assert.Equal(90, N(apple["xsje"]));
            Assert.Equal(2, xs.GetSPHZ(D, E, 1).Rows.Count);
            apple = Row(xs.GetSPHZ(D, D, null, 0), "spzl_id", a);
            // lr 30 = 90 - 3 × 20, and pjsj 30 = 90 / 3.
            Assert.Equal(30, N(apple["lr"]));
            Assert.Equal(30, N(apple["pjsj"]));
            Assert.Equal(2, N(Rows(xs.GetSPHZ(D, D, l2, 0)).Single()["SPSL"]));
            // The quick code was stored as lowercase pg, yet PG finds it.
            Assert.Equal(90, N(Rows(xs.GetSPHZTM(D, D, "PG", 0)).Single()["xsje"]));
            // GetSPHZTM returns the same table object that GetPRSPHZ handed out, refilled by this
            // call.
            Assert.Same(xs.GetPRSPHZ(), xs.GetSPHZTM(D, D, null, 1));

            // rkdh holds the bill numbers, one row for each bill that has the apple.
            Assert.Equal(new[] { l1, l2 }, Rows(xs.GetHZMX(D, D, null, a, 0)).Select(r => (string)r["rkdh"]).OrderBy(s => s));
            // There are 3 lines: apple and pear on l1, and apple on l2.
            Assert.Equal(3, xs.GetSCMX(D, D, null, 0).Rows.Count);
            Assert.Equal(2, xs.GetSCMX(D, D, l1, 0).Rows.Count);
            // The profit on l2 is 60 - 2 × 20 = 20.
            Assert.Equal(20, N(Rows(xs.GetSCMXTM(D, D, "111", 0)).Single(r => (string)r["rkdh"] == l2)["lr"]));
            Assert.Same(xs.GetPRSCMX(), xs.GetSCMXTM(D, D, null, 0));
            // No bills in range gives null here, where GetRXSETJTB gave an empty table.
            Assert.Null(xs.GetSCMX("2000-01-01", "2000-01-01", null, 0));
        }

        [Fact]
        public void Best_sellers_by_product_and_style()
        {
            var con = Fresh();
            int dl = new LXClass { con = con }.AutoAddDL("水果");
            int a = Product(con, "苹果", "111", 30, 20, 10, dl), b = Product(con, "梨", "222", 12.5, 5, 10, dl);
            Sell(con, a, 2);
            var xs = new XSClass { con = con };
            double zxse = xs.GetZXSE(D), zlr = xs.GetZLR(D);

            DataTable all = xs.GetSCSPTJTB(D, E, dl, 0, 0, zlr, zxse, 0);
            DataRow apple = Row(all, "id", a);
            // 2 are sold for 60; profit is 60 - 40 = 20; 100 is 60 of zxse 60 as a percentage;
            // stock is 10 - 2 = 8.
            Assert.Equal(2, N(apple["scsl"]));
            Assert.Equal(60, N(apple["xsje"]));
            Assert.Equal(20, N(apple["lr"]));
            Assert.Equal(100, N(apple["xsezb"]));
            Assert.Equal(8, N(apple["kc"]));
            // The unsold pear still has a row in its category, with 0 sold.
            Assert.Equal(0, N(Row(all, "id", b)["scsl"]));
            // As the asserts show, the fourth argument 1 keeps only goods that sold and 2 only
            // those that did not.
            Assert.Equal(a, Convert.ToInt32(Rows(xs.GetSCSPTJTB(D, E, 0, 1, 0, zlr, zxse, 0)).Single()["id"]));
            Assert.Equal(b, Convert.ToInt32(Rows(xs.GetSCSPTJTB(D, E, dl, 2, 0, zlr, zxse, 0)).Single()["id"]));

            // Grouped by style code, the apple's K111 carries the same 2 sold and 60.
            DataRow style = Row(xs.GetSCSPTJTBForKH(D, E, 0, 0, zlr, zxse, 0), "spkh", "K111");
            Assert.Equal(2, N(style["scsl"]));
            Assert.Equal(60, N(style["xsje"]));
            Assert.Equal("K111", Rows(xs.GetSCSPTJTBForKH(D, E, dl, 1, zlr, zxse, 0)).Single()["spkh"]);
            // The kept table is the one refilled by the call with 2, which holds only the unsold
            // K222.
            Assert.Same(xs.GetCurSCSPTJTB(), xs.GetSCSPTJTBForKH(D, E, 0, 2, zlr, zxse, 0));
            Assert.Equal("K222", Rows(xs.GetCurSCSPTJTB()).Single()["spkh"]);
        }

        [Fact]
        public void Stock_statistics_carry_opening_in_and_out()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10);
            Sell(con, a, 3);
            var xs = new XSClass { con = con };

            foreach (DataTable t in new[] { xs.GetKCTJTB(D, E, 0, 0), xs.GetKCTJTBForKH(D, E, 0, 0) })
            {
                DataRow r = Rows(t).Single();
                // 10 received at cost 20 gives 200; 3 sold at 30 gives 90; the closing 7 at cost
                // 20 gives 140.
                Assert.Equal(10, N(r["bqjh"]));
                Assert.Equal(200, N(r["bqje"]));
                Assert.Equal(3, N(r["bqsc"]));
                Assert.Equal(90, N(r["bqxsje"]));
                Assert.Equal(7, N(r["qmsl"]));
                Assert.Equal(140, N(r["qmje"]));
            }
            // GetKCTJTBForKH refills and returns the table that GetCurKCTJTB handed out.
            Assert.Same(xs.GetCurKCTJTB(), xs.GetKCTJTBForKH(D, E, 0, 0));
        }

        [Fact]
        public void Category_and_ABC_statistics()
        {
            var con = Fresh();
            var lx = new LXClass { con = con };
            int fruit = lx.AutoAddDL("水果"), tea = lx.AutoAddDL("茶");
            int a = Product(con, "苹果", "111", 30, 20, 10, fruit, true), b = Product(con, "梨", "222", 12.5, 5, 10, fruit), c = Product(con, "绿茶", "333", 8, 6, 10, tea);
            Sell(con, a, 1, b, 2, c, 1);
            var xs = new XSClass { con = con };

            DataTable lb = xs.GetLBTJTB(D, D);
            // Fruit is 30 + 2 × 12.5 = 55 with profit 10 + 15 = 25; tea profit is 8 - 6 = 2.
            Assert.Equal(55, N(Row(lb, "dlmc", "水果")["xsje"]));
            Assert.Equal(25, N(Row(lb, "dlmc", "水果")["lr"]));
            Assert.Equal(2, N(Row(lb, "dlmc", "茶")["lr"]));

            Assert.Equal(2, xs.GetABCTJTB(D, D).Rows.Count);
            double xse = -1, lr = -1;
            // Group 1 is the apple, the product created with true: 30 sold, profit 10.
            xs.GetABCValue(1, ref xse, ref lr);
            Assert.Equal(30, xse);
            Assert.Equal(10, lr);
            xs.GetABCValue(0, ref xse, ref lr);
            // Group 0 holds the pear and the green tea: 25 + 8 = 33 with profit 15 + 2 = 17; group
            // 2 is empty.
            Assert.Equal(33, xse);
            Assert.Equal(17, lr);
            xs.GetABCValue(2, ref xse, ref lr);
            Assert.Equal(0, xse);
        }

        [Fact]
        public void Salesperson_statistics()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10);
            var xsy = new XSYClass { con = con };
            Assert.Equal(1, xsy.InsertXSY("07", "小王", "", "9"));
            Assert.Equal(1, xsy.InsertXSY("08", "小李", "", "8"));
            string l;
            Assert.True(xsy.InsterXSYXS(1, Sell(con, 1, 0, out l, a, 1), 30, "07"));
            Assert.True(xsy.InsterXSYXS(1, Sell(con, a, 2), 60, "07"));
            var xs = new XSClass { con = con };

            DataTable tj = xs.GetXSYTJTB(D, D);
            // The first salesperson's bills give 30 + 60 = 90 with profit 10 + 20 = 30; the second
            // salesperson still has a row, at 0.
            Assert.Equal(90, N(Row(tj, "mc", "小王")["ss"]));
            Assert.Equal(30, N(Row(tj, "mc", "小王")["lr"]));
            Assert.Equal(0, N(Row(tj, "mc", "小李")["ss"]));
            // GetXSYTJTB returns the kept table that GetCurXSYHZTB hands out.
            Assert.Same(tj, xs.GetCurXSYHZTB());
            DataTable bills = xs.GetXSYLSDTB(D, D, 1);
            Assert.Equal(2, bills.Rows.Count);
            Assert.Equal(30, N(Row(bills, "QTLSH", l)["ss"]));
            Assert.Equal(3, Rows(xs.GetXSYLSMXTBExecl(D, E, 1)).Sum(r => N(r["SPSL"])));
            // Id 0 has no bills and gives null.
            Assert.Null(xs.GetXSYLSDTB(D, D, 0));
        }

        [Fact]
        public void Deleting_a_receipt_drops_its_lines_and_salesperson_row()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10);
            var xsy = new XSYClass { con = con };
            Assert.Equal(1, xsy.InsertXSY("07", "小王", "", "9"));
            int q1 = Sell(con, a, 1);
            Assert.True(xsy.InsterXSYXS(1, q1, 30, "07"));
            Sell(con, a, 2);
            var xs = new XSClass { con = con };

            xs.DelLSD(q1);
            // Only the second bill's 60 remains, and the deleted bill's lines and salesperson link
            // go with it, so the salesperson total is 0.
            Assert.Equal(60, N(Rows(xs.GetRXSETJTB(D, D)).Single()["ss"]));
            Assert.Empty(xs.GetLSMXTB(q1).Rows);
            Assert.Equal(60, xs.GetZXSE(D));
            Assert.Equal(0, N(Rows(xs.GetXSYTJTB(D, D)).Single()["ss"]));
            // Stock is 8, not 10 - 1 - 2 = 7, so the deleted bill's one apple went back into
            // stock.
            Assert.Equal(8, Kc(con, a)[0]);
        }
    }
}
