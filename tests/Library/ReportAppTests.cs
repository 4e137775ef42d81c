/*
 * Drives APPVisterClass the way the handheld app would, on a fresh test database. Order writes an
 * order header and then each line under the id that InsertDDNewRow returns, so the lines attach to
 * the new order whatever dd_id the Line helper filled in. An order moves from the open list to the
 * settled list once UpdataLSDH stores a bill number for it. AutoJZ turns an order into a till
 * bill, stock movements and a salesperson sale, which the XSClass reports then show. Goods-in and
 * stock-take lines are stored, flagged and cleared in tables of their own.
 */
using System;
using System.Data;
using System.Linq;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests.Library
{
    // APPVisterClass: the handheld app's catalogue, salespeople, orders, checkout and stock lines.
    public class ReportAppTests
    {
        static int Order(APPVisterClass app, string ddh, string xsy_id, params DDmxtb[] lines)
        {
            // The header's _id is not used for linking; the lines are given dd.
            int dd = app.InsertDDNewRow(new DDtb { _id = "5", ddh = ddh, ddtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xsy_id = xsy_id, stat = "0" });
            foreach (DDmxtb line in lines)
                app.InsertDDmxNewRow(line, dd);
            return dd;
        }

        static DDmxtb Line(int spzl_id, string lsj, string sl, string je)
        {
            return new DDmxtb { _id = "1", spzl_id = spzl_id.ToString(), lsj = lsj, sl = sl, je = je, dd_id = "5" };
        }

        [Fact]
        public void Connects_and_lists_the_catalogue()
        {
            var con = Fresh();
            int dl = new LXClass { con = con }.AutoAddDL("水果");
            // The extra 24 is read back below as zk 0.8, which is 24 divided by the price 30.
            int a = Product(con, "苹果", "111", 30, 20, 10, dl, false, 24);
            int b = Product(con, "梨", "222", 12.5, 5, 10);
            // Created without con, the app opens its own connection and still sees the data added
            // through the first one.
            var app = new APPVisterClass();
            Assert.True(app.ConnectData());

            Assert.Equal("水果", Rows(app.GetSPDLTable()).Single()["dlmc"]);
            DataRow apple = Rows(app.GetSPZLTable(dl)).Single();
            Assert.Equal(10, N(apple["kc"]));
            Assert.Equal(0.8, N(apple["zk"]));
            // A category with no goods gives null, not an empty table.
            Assert.Null(app.GetSPZLTable(dl + 1));
            // The second argument decides whether the cost shows: 1 gives the pear's 5 and 0 gives
            // 0. A style code or part of a name also finds the product.
            Assert.Equal(5, N(Rows(app.GetSPZLTableForTM("222", 1)).Single()["pjjj"]));
            Assert.Equal(0, N(Rows(app.GetSPZLTableForTM("K222", 0)).Single()["pjjj"]));
            Assert.Equal(a, Convert.ToInt32(Rows(app.GetSPZLTableForTM("苹", 0)).Single()["id"]));
            Assert.Null(app.GetSPZLTableForTM("999", 0));
            app.CloseCon();
        }

        [Fact]
        public void Salesperson_signs_in_with_name_and_password()
        {
            var con = Fresh();
            var xsy = new XSYClass { con = con };
            Assert.Equal(1, xsy.InsertXSY("07", "小王", "", "9"));
            xsy.SetIMG(1, 5);
            var app = new APPVisterClass { con = con };
            // No one is signed in yet, so the current table is empty.
            Assert.Empty(app.GetCurrentTB().Rows);

            string gh = null;
            // A wrong password gives 0; the right one gives 1 and sets gh to the salesperson's
            // number.
            Assert.Equal(0, app.GetYSXid("小王", "8", ref gh));
            Assert.Equal(1, app.GetYSXid("小王", "9", ref gh));
            Assert.Equal("07", gh);
            // Signing in again with the same details still succeeds.
            Assert.Equal(1, app.GetYSXid("小王", "9", ref gh));
            Assert.Equal(5, app.GetXSYImg(1));
            // An id with no salesperson reads 0.
            Assert.Equal(0, app.GetXSYImg(2));
            app.delrow(1);
            // After delrow the same sign-in still gives 1, while an empty name gives 0.
            Assert.Equal(1, app.GetYSXid("小王", "9", ref gh));
            Assert.Equal(0, app.GetYSXid("", "9", ref gh));
        }

        [Fact]
        public void Orders_are_stored_listed_and_marked()
        {
            var con = Fresh();
            Assert.Equal(1, new XSYClass { con = con }.InsertXSY("07", "小王", "", "9"));
            var app = new APPVisterClass { con = con };
            int dd = Order(app, "D001", "1", Line(1, "30", "2", "54"), Line(2, "12.5", "1", "12.5"));
            Assert.True(dd > 0);
            // A second order with the number D001 is refused with 0.
            Assert.Equal(0, app.InsertDDNewRow(new DDtb { _id = "5", ddh = "D001", xsy_id = "1" }));
            // A line given order 0 does not show up under dd, which keeps its two lines.
            app.InsertDDmxNewRow(Line(3, "1", "1", "1"), 0);

            Assert.Equal(2, app.GetDDMXTable(dd).Rows.Count);
            DataRow open = Rows(app.GetDDTable(0, Today)).Single();
            // 66.5 sums the lines' je, 54 + 12.5, and not price times quantity, which would give
            // 72.5.
            Assert.Equal(66.5, N(open["je"]));
            Assert.Equal("小王", open["mc"]);
            Assert.Equal("未结账", open["jz"]);

            app.UpdataSM(dd, "加急");
            app.UpdataLSDH(dd, "20240101000001-01");
            // Storing a bill number moves the order out of the open list, which is now empty and
            // so null.
            Assert.Null(app.GetDDTable(0, Today));
            DataRow done = Rows(app.GetDDTable(1, Today)).Single();
            Assert.Equal("加急", done["sm"]);
            Assert.Equal("20240101000001-01", done["lsdh"]);
            Assert.Equal("已结账", done["jz"]);
            // An old date lists nothing and yields null.
            Assert.Null(app.GetDDTable(1, "2000-01-01"));

            int dd2 = Order(app, "D002", "1");
            app.DelDD(dd);
            // After DelDD(dd) only the second order is listed; after DelDD(0) nothing is listed
            // for the day.
            Assert.Equal(dd2, Convert.ToInt32(Rows(app.GetDDTable(1, Today)).Single()["id"]));
            app.DelDD(0);
            Assert.Null(app.GetDDTable(1, Today));
        }

        [Fact]
        public void Auto_checkout_leaves_the_bill_stock_and_salesperson_sale()
        {
            var con = Fresh();
            Assert.Equal(1, new RegisterClass { con = con }.InsertYG("1002", "收银二", "2", 0));
            var xsy = new XSYClass { con = con };
            Assert.Equal(1, xsy.InsertXSY("07", "小王", "", "9"));
            int a = Product(con, "苹果", "111", 30, 20, 10), b = Product(con, "梨", "222", 12.5, 5, 10);
            var app = new APPVisterClass { con = con };
            int dd = Order(app, "D001", "1", Line(a, "30", "2", "54"), Line(b, "12.5", "1", "12.5"));

            // The bill this makes is found later under the filter value 2 passed to GetLSDTJTB.
            Assert.True(app.AutoJZ(dd, 2));
            Assert.Equal("D001", app.lsh);
            // ss is the lines' je total, 66.5; ys uses the list prices, 2 × 30 + 12.5 = 72.5; zsl
            // counts 2 + 1 = 3 items.
            Assert.Equal(66.5, app.ss);
            Assert.Equal(72.5, app.ys);
            Assert.Equal(3, app.zsl);
            Assert.Equal("小王", app.xsymc);
            // Stock drops from 10 by the quantities sold: 10 - 2 = 8 and 10 - 1 = 9.
            Assert.Equal(8, Kc(con, a)[0]);
            Assert.Equal(9, Kc(con, b)[0]);

            var xs = new XSClass { con = con };
            DataRow bill = Rows(xs.GetLSDTJTB(Today, Today, 2)).Single();
            Assert.Equal(66.5, N(bill["ss"]));
            // The profit of 21.5 is 66.5 less a cost of 2 × 20 + 5 = 45.
            Assert.Equal(21.5, N(bill["lslr"]));
            Assert.Equal("手机结算", bill["lssm"]);
            Assert.Equal(66.5, N(Rows(xs.GetSPHZ(Today, Today + " 23:59:59", 2)).Sum(r => N(r["xsje"]))));
            Assert.Equal(66.5, N(Row(xs.GetXSYTJTB(Today, Today), "mc", "小王")["ss"]));
        }

        [Fact]
        public void Auto_checkout_refuses_an_order_without_salesperson_or_lines()
        {
            var con = Fresh();
            int a = Product(con, "苹果", "111", 30, 20, 10);
            var app = new APPVisterClass { con = con };
            // The refused cases are salesperson 0, an order with no lines and an unknown order id.
            Assert.False(app.AutoJZ(Order(app, "D001", "0", Line(a, "30", "1", "30")), 1));
            Assert.False(app.AutoJZ(Order(app, "D002", "1"), 1));
            Assert.False(app.AutoJZ(99, 1));
            // None of them sets lsh or writes a bill.
            Assert.Null(app.lsh);
            Assert.Equal(0L, Count(con, "SPQTXS_Table"));
        }

        [Fact]
        public void Handheld_goods_in_lines()
        {
            var con = Fresh();
            var app = new APPVisterClass { con = con };
            Assert.Equal(1, app.InsertRKNewRow(new RKDtb { spzl_id = "1", mc = "苹果", kh = "K111", rkj = "19.5", sl = "5" }, 1));
            Assert.Equal(1, app.InsertRKNewRow(new RKDtb { spzl_id = "2", mc = "梨" }, 1));

            DataTable rk = app.GetRKTable();
            DataRow apple = Row(rk, "spmc", "苹果");
            // rkj is listed as jj, and the pear row, given no quantity, reads 0.
            Assert.Equal(19.5, N(apple["jj"]));
            Assert.Equal(5, N(apple["sl"]));
            Assert.Equal(0, N(Row(rk, "spmc", "梨")["sl"]));
            app.UpdataRKYJS(Convert.ToInt32(apple["id"]));
            // Only the flagged row turns yjs true.
            Assert.Equal(true, Row(app.GetRKTable(), "spmc", "苹果")["yjs"]);
            Assert.Equal(false, Row(app.GetRKTable(), "spmc", "梨")["yjs"]);
            app.DelRKD();
            Assert.Null(app.GetRKTable());
        }

        [Fact]
        public void Handheld_stock_take_lines()
        {
            var con = Fresh();
            var app = new APPVisterClass { con = con };
            Assert.Equal(1, app.InsertPDNewRow(new RKDtb { spzl_id = "1", mc = "苹果", rkj = "19", sl = "7" }, 1));
            DataRow pd = Rows(app.GetPDTable()).Single();
            Assert.Equal(7, N(pd["sl"]));
            // xsy_id comes from the second argument of InsertPDNewRow, 1.
            Assert.Equal(1, N(pd["xsy_id"]));
            app.DelPD();
            Assert.Null(app.GetPDTable());
        }
    }
}
