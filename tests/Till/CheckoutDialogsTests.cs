using System;
using System.Data.SQLite;
using System.Reflection;
using System.Windows.Forms;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // The checkout dialogs HYSelForm, WholeBillDiscountForm and ProductSearchForm, driven through
    // their own controls and handlers without being shown (the forms need an X display).
    public class CheckoutDialogsTests
    {
        static void Call(Form f, string handler, EventArgs e = null)
        {
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, e ?? EventArgs.Empty });
        }

        static T Get<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        static int Member(SQLiteConnection con, string kh, string name)
        {
            TestDb.Exec(con, "insert into HY_Table (HYKH,name,Phone,ZT,ZK) values (@p0,@p1,'139',1,0.9)", kh, name);
            return Convert.ToInt32(TestDb.Scalar(con, "select max(id) from HY_Table"));
        }

        [Fact]
        public void HYSelForm_lists_the_typed_members_preselects_the_callers_and_returns_the_chosen()
        {
            var con = TestDb.Fresh();
            int id1 = Member(con, "1001", "张三");
            int id2 = Member(con, "1002", "张三丰");
            Member(con, "1003", "李四");

            var f = new HYSelForm(con, id2, 1);
            f.hykh = "张三";
            Call(f, "HYSelForm_Load");
            var grid = Get<DataGridView>(f, "HYGrid");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Call(f, "OKbut_Click");
            Assert.Equal(id1, f.hy_id);

            // Escape leaves the caller's member.
            var g = new HYSelForm(con, id2, 1);
            g.hykh = "张三";
            Call(g, "HYSelForm_Load");
            Get<DataGridView>(g, "HYGrid").CurrentCell = Get<DataGridView>(g, "HYGrid").Rows[0].Cells[0];
            Call(g, "HYSelForm_KeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(id2, g.hy_id);
        }

        [Fact]
        public void HYSelForm_adds_a_member_at_the_chosen_level_and_tops_up_the_card()
        {
            var con = TestDb.Fresh();
            Member(con, "1001", "张三");
            TestDb.Exec(con, "insert into HYDL_Table (dlmc,zk) values ('普通卡',1),('金卡',0.8)");

            var f = new HYSelForm(con, 0, 7);
            Call(f, "HYSelForm_Load");
            Get<TextBox>(f, "KHBox").Text = "8001";
            Get<TextBox>(f, "NameBox").Text = "王五";
            Get<ComboBox>(f, "DLcombo").SelectedIndex = 1;
            Call(f, "TJbut_Click");
            int id = Convert.ToInt32(TestDb.Scalar(con, "select id from HY_Table where HYKH='8001'"));
            Assert.Equal("王五|0.8|2|7|1", TestDb.Scalar(con, "select name||'|'||ZK||'|'||KDL||'|'||yg_id||'|'||ZT from HY_Table where id=@p0", id));

            Get<TextBox>(f, "CZJEBox").Text = "200";
            Call(f, "CZbut_Click");
            Get<TextBox>(f, "CZJEBox").Text = "50";
            Call(f, "CZbut_Click");
            Assert.Equal("250.00", Get<Label>(f, "YElab").Text);
            Assert.Equal("200.0|1|7,50.0|3|7", TestDb.Scalar(con, "select group_concat(czje||'|'||czyy||'|'||ygh_id) from QTKF_Table where hy_id=@p0", id));

            Call(f, "OKbut_Click");
            Assert.Equal(id, f.hy_id);
            var hy = new GMHYClass { con = con };
            Assert.Equal(id, hy.iniHY(null, f.hy_id, null));
            Assert.Equal(250, hy.cz);
            Assert.Equal(0.8, hy.hyzk);
        }

        [Fact]
        public void HYSelForm_refuses_an_empty_card_number_and_a_top_up_that_is_not_a_positive_amount()
        {
            var con = TestDb.Fresh();
            int id = Member(con, "1001", "张三");
            var f = new HYSelForm(con, id, 1);
            Call(f, "HYSelForm_Load");
            Get<TextBox>(f, "KHBox").Text = "  ";
            Get<TextBox>(f, "NameBox").Text = "无卡号";
            Call(f, "TJbut_Click");
            Assert.Equal("会员卡号不能为空", Get<Label>(f, "SMlab").Text);
            Assert.Equal(1L, TestDb.Scalar(con, "select count(*) from HY_Table"));

            foreach (string je in new[] { "", "0", "-20" })
            {
                Get<TextBox>(f, "CZJEBox").Text = je;
                Call(f, "CZbut_Click");
                Assert.Equal("充值金额错误", Get<Label>(f, "SMlab").Text);
            }
            Assert.Equal(0L, TestDb.Scalar(con, "select count(*) from QTKF_Table"));
        }

        static WholeBillDiscountForm Discount(double yj, double ss)
        {
            var f = new WholeBillDiscountForm();
            f.PaidAmount = ss;
            f.DiscountRate = Math.Round(ss / yj, 2) * 100;
            f.ReductionAmount = yj - ss;
            f.OriginalAmount = yj;
            Call(f, "WholeBillDiscountForm_Load");
            return f;
        }

        [Fact]
        public void WholeBillDiscountForm_rate_gives_the_amount_and_the_amount_gives_the_rate_returned_as_a_fraction()
        {
            var f = Discount(100, 100);
            Get<TextBox>(f, "ZKBox").Text = "85";
            Assert.Equal("85.00", Get<TextBox>(f, "SSBox").Text);
            Assert.Equal("15.00", Get<TextBox>(f, "YHBox").Text);
            Call(f, "WholeBillDiscountForm_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.True(f.use);
            Assert.Equal(85, f.PaidAmount);
            Assert.Equal(0.85, f.DiscountRate, 10);

            var g = Discount(100, 100);
            Get<TextBox>(g, "SSBox").Text = "85";
            Assert.Equal("85", Get<TextBox>(g, "ZKBox").Text);
            Get<TextBox>(g, "YHBox").Text = "20";
            Assert.Equal("80.00", Get<TextBox>(g, "SSBox").Text);
            Assert.Equal("80", Get<TextBox>(g, "ZKBox").Text);
            Call(g, "WholeBillDiscountForm_KeyDown", new KeyEventArgs(Keys.Escape));
            Assert.False(g.use);
        }

        [Fact]
        public void WholeBillDiscountForm_offers_the_full_reduction_only_when_the_spend_reaches_it()
        {
            var f = new WholeBillDiscountForm();
            f.PaidAmount = f.OriginalAmount = 300;
            f.DiscountRate = 100;
            f.FullReductionEnabled = true;
            f.ReductionSpend = 200;
            f.ReductionValue = 30;
            f.FullReductionAmount = 300;
            Call(f, "WholeBillDiscountForm_Load");
            var mj = Get<CheckBox>(f, "MJcheck");
            Assert.True(mj.Enabled);
            Get<TextBox>(f, "ZKBox").Text = "90";
            mj.Checked = true;
            Assert.Equal("240.00", Get<TextBox>(f, "SSBox").Text);
            Assert.Equal("90", Get<TextBox>(f, "ZKBox").Text);
            Call(f, "OKbut_Click");
            Assert.Equal(240, f.PaidAmount);
            Assert.Equal(0.8, f.DiscountRate, 10);

            f.FullReductionAmount = 199.99;
            Call(f, "WholeBillDiscountForm_Load");
            Assert.False(mj.Enabled);
            f.FullReductionAmount = 300;
            f.FullReductionEnabled = false;
            Call(f, "WholeBillDiscountForm_Load");
            Assert.False(mj.Enabled);
        }

        [Fact]
        public void WholeBillDiscountForm_rounds_the_amount_by_the_tills_rounding_method()
        {
            var cases = new[] { new { ff = 0, ss = "12.37", to = "12.40" }, new { ff = 1, ss = "12.37", to = "12.30" },
                new { ff = 2, ss = "12.31", to = "12.40" }, new { ff = 3, ss = "12.34", to = "13.00" }, new { ff = 3, ss = "12.05", to = "12.00" } };
            foreach (var c in cases)
            {
                var f = Discount(20, 20);
                f.RoundingMethod = c.ff;
                Get<TextBox>(f, "SSBox").Text = c.ss;
                Call(f, "MLbut_Click");
                Assert.Equal(c.to, Get<TextBox>(f, "SSBox").Text);
            }
        }

        [Fact]
        public void WholeBillDiscountForm_refuses_an_amount_below_the_minimum()
        {
            var f = Discount(100, 100);
            f.MinimumPaidAmount = 90;
            Call(f, "WholeBillDiscountForm_Load");
            Get<TextBox>(f, "ZKBox").Text = "85";
            Call(f, "OKbut_Click");
            Assert.False(f.use);
            Assert.Equal(100, f.PaidAmount);
            Assert.Equal("实收金额不能低于最低限价合计90.00", Get<Label>(f, "SMlab").Text);
            Get<TextBox>(f, "ZKBox").Text = "90";
            Call(f, "OKbut_Click");
            Assert.True(f.use);
            Assert.Equal(90, f.PaidAmount);
        }

        static int Product(SQLiteConnection con, string mc, string tm, string jpm, double kc)
        {
            TestDb.Exec(con, "insert into SPZL_Table (spmc,sptm,spkh,jy) values (@p0,@p1,@p1,0)", mc, tm);
            int id = Convert.ToInt32(TestDb.Scalar(con, "select max(id) from SPZL_Table"));
            TestDb.Exec(con, "insert into SPJG_Table (SPLSJ,SPDQZKJ,spzl_id) values (10,10,@p0)", id);
            TestDb.Exec(con, "update SPZL_Table set spjg_id=(select max(id) from SPJG_Table) where id=@p0", id);
            TestDb.Exec(con, "insert into SPZLToGHS (sm,spzl_id) values (@p0,@p1)", jpm, id);
            TestDb.Exec(con, "insert into spck_table (spzl_id,CKYY,SPSL,SPJE) values (@p0,1,@p1,0)", id, kc);
            return id;
        }

        [Fact]
        public void ProductSearchForm_finds_a_product_by_initials_with_its_stock_and_returns_it()
        {
            var con = TestDb.Fresh();
            Product(con, "牛奶", "690001", "nn", 3);
            int id = Product(con, "羊毛袜子", "690002", "ymwz", 7);

            var f = new ProductSearchForm(con);
            Call(f, "ProductSearchForm_Load");
            Get<TextBox>(f, "CXBox").Text = "xyz";
            Call(f, "CXbut_Click");
            Assert.Equal("没有找到商品", Get<Label>(f, "SMlab").Text);

            Get<TextBox>(f, "CXBox").Text = "ymw";
            Call(f, "CXbut_Click");
            var grid = Get<DataGridView>(f, "SPGrid");
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("7", grid.Rows[0].Cells[7].FormattedValue.ToString());
            Call(f, "SPGrid_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal(id, f.newspzlid);
            Assert.False(f.iszp);
        }

        [Fact]
        public void ProductSearchForm_returns_a_chosen_gift_with_its_row_and_product()
        {
            var con = TestDb.Fresh();
            Product(con, "牛奶", "690001", "nn", 3);
            int id = Product(con, "钥匙扣", "690003", "ysk", 20);
            TestDb.Exec(con, "insert into zp_tbale (zptime,SM,spzl_id) values ('2024-01-01 00:00:00','满百送',@p0)", id);
            int zp = Convert.ToInt32(TestDb.Scalar(con, "select max(id) from zp_tbale"));

            var f = new ProductSearchForm(con);
            Call(f, "ProductSearchForm_Load");
            Assert.Equal(1, Get<DataGridView>(f, "ZPGrid").Rows.Count);
            Call(f, "ZPbut_Click");
            Assert.True(f.iszp);
            Assert.Equal(zp, f.zpid);
            Assert.Equal(id, f.newspzlid);
        }
    }
}
