/*
 * Exercises staff and salesperson records on a fresh database through RegisterClass and XSYClass.
 * Staff are reached by finding the row of a given ygh in GetYGH, turning that row index into an id
 * with GetYGid, and then calling the id-based getters and setters. Salesperson getters come in two
 * kinds: GetYGH, GetMC, GetSM and GetID take a row of the current table, while GetXSYMC, GetIMG
 * and the edit calls take the id. The last test builds bills by hand with SQL so that GetMXTB and
 * GetMXHJ have sale lines to report.
 */
using System;
using System.Data;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // Staff (RegisterClass) and salespeople (XSYClass).
    public class MasterStaffTests
    {
        [Fact]
        public void RegisterClass_adds_lists_edits_and_deletes_staff_with_their_rights()
        {
            var reg = new RegisterClass { con = Fresh() };
            Assert.Equal(1, reg.InsertYG("2001", "张三", "abc", 2));
            DataTable t = reg.GetYGH();
            // Row finds the row by ygh, and its position in the table is what GetYGid expects, not
            // the id itself.
            int row = t.Rows.IndexOf(Row(t, "ygh", "2001"));
            Assert.Equal("前台操作、后台查询", t.Rows[row]["qxtext"]);
            int ind = reg.GetYGid(row);
            string mc = null, kl = null;
            Assert.True(reg.Getygmc(ind, ref mc));
            Assert.True(reg.Getygkl(ind, ref kl));
            // The rights value 2 given at insert is the one whose qxtext was checked above.
            Assert.Equal("张三|abc|2", mc + "|" + kl + "|" + reg.GetQX(ind));

            Assert.Equal(1, reg.SetYG(ind, "2002", "李四", "xyz", 1));
            Assert.True(reg.Getygkl(ind, ref kl));
            Assert.Equal("2002|xyz|1", reg.Getygh(ind) + "|" + kl + "|" + reg.GetQX(ind));

            Assert.Equal(1, reg.DelYG(ind));
            // After deletion the id no longer resolves: the string getter gives null and the ref
            // getter gives false.
            Assert.Null(reg.Getygh(ind));
            Assert.False(reg.Getygmc(ind, ref mc));
        }

        [Fact]
        public void RegisterClass_keeps_the_bill_counter_and_its_day()
        {
            var reg = new RegisterClass { con = Fresh() };
            reg.InsertYG("2001", "张三", "abc", 0);
            DataTable t = reg.GetYGH();
            int ind = reg.GetYGid(t.Rows.IndexOf(Row(t, "ygh", "2001")));
            string day = null;
            // A new staff member starts with today's date and a bill counter of 1.
            Assert.True(reg.Getdatatime(ind, ref day));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(day).Date);
            Assert.Equal(1, reg.Getlsdh(ind));

            Assert.Equal(1, reg.SetLSDH(ind, 7));
            Assert.Equal(1, reg.Setdatatime(ind, new DateTime(2024, 5, 1).ToShortDateString()));
            Assert.Equal(7, reg.Getlsdh(ind));
            Assert.True(reg.Getdatatime(ind, ref day));
            // The stored date string converts back to exactly the day that was set.
            Assert.Equal(new DateTime(2024, 5, 1), Convert.ToDateTime(day));
        }

        [Fact]
        public void XSYClass_adds_lists_edits_and_deletes_salespeople_and_their_picture()
        {
            var xsy = new XSYClass { con = Fresh() };
            Assert.Equal(1, xsy.InsertXSY("08", "小王", "早班", "123"));
            // GetCurrentTB holds the only salesperson, so row 0 below is that one.
            Assert.Single(xsy.GetCurrentTB().Rows);
            Assert.Equal("08|小王|早班", xsy.GetYGH(0) + "|" + xsy.GetMC(0) + "|" + xsy.GetSM(0));
            int id = xsy.GetID(0);

            Assert.Equal(1, xsy.SetXSY(id, "09", "小李", "晚班", "456"));
            Assert.Equal("小李", xsy.GetXSYMC(id));
            Assert.Equal("456", xsy.GetXSYGH().Rows[0]["kl"]);
            xsy.SetIMG(id, 3);
            Assert.Equal(3, xsy.GetIMG(id));

            Assert.Equal(1, xsy.DelXSY(id));
            // With no salesperson left the list comes back null, not as an empty table.
            Assert.Null(xsy.GetXSYGH());
        }

        [Fact]
        public void XSYClass_lists_a_salespersons_sale_lines_and_totals_them()
        {
            var con = Fresh();
            var xsy = new XSYClass { con = con };
            xsy.InsertXSY("08", "小王", null, null);
            // The new salesperson is the last row of the current table.
            int id = xsy.GetID(xsy.GetCurrentTB().Rows.Count - 1);
            int p = Product(con, "可乐", "690001", 3);
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // one bill of 2 cans for 5.00 and one for 1 can at 3.00, both by this salesperson
            foreach (var sale in new[] { new { lsh = "0001", sl = 2.0, je = 5.0 }, new { lsh = "0002", sl = 1.0, je = 3.0 } })
            {
                Exec(con, "insert into SPQTXS_Table (QTLSH,yg_id,ss,Time) values (@p0,1,@p1,@p2)", sale.lsh, sale.je, now);
                // max(id) picks up the bill just inserted, which both the stock movement and the
                // salesperson link need.
                int bill = Convert.ToInt32(Scalar(con, "select max(id) from SPQTXS_Table"));
                // The sold quantity is passed negated.
                Move(con, p, 2, -sale.sl, -sale.sl * 2, sale.je, bill);
                Assert.True(xsy.InsterXSYXS(id, bill, sale.je, "08"));
            }

            DataTable mx = xsy.GetMXTB(Today, Today, id);
            Assert.Equal(2, mx.Rows.Count);
            // Row 0 is the first bill: 2 cans for 5.00, and the expected 2.5 equals 5 divided by
            // 2.
            Assert.Equal("可乐|0001|2|5|2.5", mx.Rows[0]["spmc"] + "|" + mx.Rows[0]["lsd"] + "|" + mx.Rows[0]["xssl"] + "|" + mx.Rows[0]["je"] + "|" + mx.Rows[0]["sj"]);
            // 8 is 5 + 3 over both bills; an id with no linked sales totals 0.
            Assert.Equal(8, xsy.GetMXHJ(Today, Today, id));
            Assert.Equal(0, xsy.GetMXHJ(Today, Today, id + 1));
        }
    }
}
