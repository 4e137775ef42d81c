using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Threading;
using TordaVik;
using Xunit;

namespace tests
{
    // The shipped schema, its first rows and Set.xml, and the statements mended so that they run on it.
    public class SchemaTests
    {
        // Category 1 with series 1; product 1 (可乐, style K1) has two stock-in movements and one sale,
        // product 2 (雪碧) has no stock.
        static SQLiteConnection WithProducts()
        {
            var con = TestDb.Fresh();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            TestDb.Exec(con, "insert into SPDL_Table(id,dlmc) values(1,'饮料')");
            TestDb.Exec(con, "insert into spxl_Table(id,dl_id,xlmc) values(1,1,'汽水')");
            TestDb.Exec(con, "insert into SPJG_Table(id,SPLSJ,HYJ,SPDQZKJ,SPZDLSJ,SPJGRQ,jf,spzl_id,tj) values(1,3,3,3,0,'2000-01-01 00:00:00',1,1,0),(2,4,4,4,0,'2000-01-01 00:00:00',1,2,0)");
            TestDb.Exec(con, "insert into SPZL_Table(id,spmc,sptm,spkh,spdl_id,xl_id,spjg_id,bztxtime) values(1,'可乐','6901','K1',1,1,1,1),(2,'雪碧','6902','K2',1,1,2,1)");
            TestDb.Exec(con, "insert into SPZLToGHS(sm,spzl_id) values('KL',1),('XB',2)");
            TestDb.Exec(con, "insert into spck_table(spmc,sptm,spkh,spzl_id,spdl_id,xl_id,CKYY,CKDateTime,SPSL,SPJE,cbjhj,bztime) values"
                + "('可乐','6901','K1',1,1,1,1,@p0,10,20,2,'2027-03-01 00:00:00'),('可乐','6901','K1',1,1,1,1,@p0,5,15,3,'2027-01-01 00:00:00')", today + " 09:00:00");
            TestDb.Exec(con, "insert into spck_table(spmc,sptm,spkh,spzl_id,spdl_id,xl_id,CKYY,CKDateTime,SPSL,SPJE,xsje,xscb) values('可乐','6901','K1',1,1,1,2,@p0,-2,-4.66,6,4.66)", today + " 10:00:00");
            return con;
        }

        static void ChineseCulture(Action job)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try { job(); }
            finally { Thread.CurrentThread.CurrentCulture = saved; }
        }

        [Fact]
        public void Schema_has_its_tables_views_and_first_rows_and_the_views_sum_the_ledger()
        {
            var con = WithProducts();
            Assert.Equal(38L, TestDb.Scalar(con, "select count(*) from sqlite_master where type='table' and name<>'sqlite_sequence'"));
            Assert.Equal(1L, TestDb.Scalar(con, "select count(*) from CXSet_Table where id=1 and xfjf>0"));
            Assert.Equal(1L, TestDb.Scalar(con, "select count(*) from QX_TB"));
            Assert.Equal(3L, TestDb.Scalar(con, "select count(*) from TMSet_Table where id in (1,2,3)"));
            Assert.Equal("3.0|饮料|汽水|3.0", TestDb.Scalar(con, "select SPLSJ||'|'||spdl||'|'||xlmc||'|'||SPHYJ from SPZLAndSPJG where id=1"));
            Assert.Equal("13.0|30.34|2.33|2027-01-01 00:00:00", TestDb.Scalar(con, "select kc||'|'||kcje||'|'||pjjj||'|'||bztime1 from KCVIEW where spzl_id=1"));
            Assert.Equal("13.0|2.33", TestDb.Scalar(con, "select kc||'|'||pjj from KHKCVIEW where spkh='K1'"));

            // The seeded sign-in account, as the sign-in reads it.
            var reg = new RegisterClass { con = con };
            DataTable staff = reg.GetYGH();
            Assert.Equal("1001", staff.Rows[0]["ygh"]);
            string kl = null;
            Assert.True(reg.Getygkl(reg.GetYGid(0), ref kl));
            Assert.Equal("1001", kl);
            Assert.Equal(1, reg.GetQX(reg.GetYGid(0)));
        }

        [Fact]
        public void Product_list_by_category_or_series_with_a_stock_filter()
        {
            var con = WithProducts();
            var sp = new SPZLAndJGClass { con = con };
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
        public void Sales_summary_and_goods_received_found_by_a_search_text()
        {
            var con = WithProducts();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            DataTable sold = new XSClass { con = con }.GetSPHZTM(today, today, "KL", 0);
            Assert.Equal(1, sold.Rows.Count);
            Assert.Equal(2.0, Convert.ToDouble(sold.Rows[0]["SPSL"]));
            DataTable received = new YFZDClass { con = con }.GetRKTBTM(today, today, 0, "可乐");
            Assert.Equal(1, received.Rows.Count);
            Assert.Equal(15.0, Convert.ToDouble(received.Rows[0]["spsl"]));
        }

        [Fact]
        public void Staff_added_then_bill_numbers_restart_on_a_new_day_and_count_up()
        {
            var con = TestDb.Fresh();
            ChineseCulture(() =>
            {
                var reg = new RegisterClass { con = con };
                Assert.Equal(1, reg.InsertYG("02", "收银员", "02", 0));
                Assert.Equal(2, reg.GetYGH().Rows.Count);
                // The seeded account last issued a number on 2000-01-01.
                var pos = new PosQtDataLibClass { con = con };
                Assert.Equal(1, pos.DDid(1));
                Assert.Equal(2, pos.DDid(1));
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00", TestDb.Scalar(con, "select datatime from LSH_Table where ind=1"));
            });
        }

        [Fact]
        public void Member_added_and_edited()
        {
            var con = TestDb.Fresh();
            ChineseCulture(() =>
            {
                var hy = new HYTable { con = con };
                Assert.Equal(1, hy.InsertHY("8001", "张三", "", 0, "13800000000", "", "", 0.95, 0, true, 0));
                Assert.Equal(1, hy.Updata(1, "8001", "13800000001", "", "", "张三", 0.9, 0, 0, 0, true, ""));
                Assert.Equal("13800000001|" + DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00", TestDb.Scalar(con, "select Phone||'|'||StartTime from HY_Table"));
            });
        }

        [Fact]
        public void Stock_line_with_an_expiry_date_is_saved()
        {
            var con = WithProducts();
            ChineseCulture(() =>
            {
                var ck = new SPCKRKClass(1, con);
                ck.GetTempTable();
                var line = new SPRKStruct { spzl_id = 1, spmc = "可乐", sptm = "6901", spkh = "K1", spsl = 4, cbjhj = 2, splsj = 3, bztime = new DateTime(2026, 12, 1).ToShortDateString() };
                Assert.Equal(1, ck.InsertTempTable(line, 13));
                Assert.Equal(1, ck.SPCKForTB(1, 0, "RK1", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 1));
                Assert.Equal("2026-12-01 00:00:00", TestDb.Scalar(con, "select bztime1 from KCVIEW where spzl_id=1"));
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
            zp.Rows[0]["SM"] = "买一送一";
            zp.Rows[1]["SM"] = "满十送一";
            Assert.True(sp.UpdataZPTB());
            Assert.Equal("买一送一|满十送一", TestDb.Scalar(con, "select group_concat(SM,'|') from (select SM from zp_tbale order by id)"));

            DataTable tj = sp.GetTJSP();
            tj.Rows[0]["SPDQZKJ"] = 2.5;
            tj.Rows[1]["SPDQZKJ"] = 3.5;
            Assert.True(sp.UpdataTJ());
            Assert.Equal("2.5|3.5", TestDb.Scalar(con, "select group_concat(SPDQZKJ,'|') from (select SPDQZKJ from SPJG_Table order by id)"));
        }

        [Fact]
        public void Shipped_settings_are_read_by_SetTable()
        {
            var set = new SetTable();
            string pr = null;
            int temp = 0;
            Assert.True(set.GetHardString("PR", ref pr));
            Assert.Equal("没有票据打印机", pr);
            Assert.True(set.GetHardValue("Temp", ref temp));
            Assert.Equal(1, temp);
        }
    }
}
