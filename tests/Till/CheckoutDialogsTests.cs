/*
 * Exercises the member picker and the whole-bill discount dialog by filling their controls and
 * public fields and invoking their private handlers by reflection, with neither form shown. Each
 * test builds its own database or form, so nothing carries over between tests. The Load handlers
 * run first because they copy the public fields into the controls the later handlers read; the
 * outcome is read back from public fields such as hy_id, use, PaidAmount and DiscountRate, and
 * from the status label.
 */
using System;
using System.Data.SQLite;
using System.Reflection;
using System.Windows.Forms;
using pos;
using Xunit;

namespace tests
{
    // The checkout dialogs HYSelForm and WholeBillDiscountForm, driven through their own controls
    // and handlers without being shown (the forms need an X display).
    public class CheckoutDialogsTests
    {
        static void Call(Form f, string handler, EventArgs e = null)
        {
            // Every handler called here takes (sender, e): the form stands in as sender and
            // EventArgs.Empty is used when the test passes no arguments.
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, e ?? EventArgs.Empty });
        }

        static T Get<T>(Form f, string name) where T : Control
        {
            // Find searches nested controls too; indexing [0] throws when no control has the name.
            return (T)f.Controls.Find(name, true)[0];
        }

        static int Member(SQLiteConnection con, string kh, string name)
        {
            // Every member gets status 1 and rate 0.9, so only the card number and name differ,
            // which is what the picker's search works on.
            TestDb.Exec(con, "insert into HY_Table (HYKH,name,Phone,ZT,ZK) values (@p0,@p1,'139',1,0.9)", kh, name);
            // The table starts empty after Fresh (the count check below relies on it), so max(id)
            // is the row just inserted.
            return Convert.ToInt32(TestDb.Scalar(con, "select max(id) from HY_Table"));
        }

        [Fact]
        public void HYSelForm_lists_the_typed_members_preselects_the_callers_and_returns_the_chosen()
        {
            var con = TestDb.Fresh();
            int id1 = Member(con, "1001", "张三");
            int id2 = Member(con, "1002", "张三丰");
            Member(con, "1003", "李四");

            // id2 plays the member the caller already has on the bill.
            var f = new HYSelForm(con, id2, 1);
            // The typed text matches the first two members' names and not the third's.
            f.hykh = "张三";
            Call(f, "HYSelForm_Load");
            var grid = Get<DataGridView>(f, "HYGrid");
            // Two rows match, and the caller's member id2 is preselected as row 1.
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Call(f, "OKbut_Click");
            // Moving the cursor to row 0 and confirming returns that row's member, id1.
            Assert.Equal(id1, f.hy_id);

            // Escape leaves the caller's member.
            var g = new HYSelForm(con, id2, 1);
            g.hykh = "张三";
            Call(g, "HYSelForm_Load");
            Get<DataGridView>(g, "HYGrid").CurrentCell = Get<DataGridView>(g, "HYGrid").Rows[0].Cells[0];
            // Escape gives back the caller's id2 even though the cursor was moved to row 0.
            Call(g, "HYSelForm_KeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(id2, g.hy_id);
        }

        [Fact]
        public void HYSelForm_refuses_an_empty_card_number_and_a_top_up_that_is_not_a_positive_amount()
        {
            var con = TestDb.Fresh();
            int id = Member(con, "1001", "张三");
            var f = new HYSelForm(con, id, 1);
            Call(f, "HYSelForm_Load");
            // A card number of spaces counts as empty, so no member is added and the count stays
            // at the one made above.
            Get<TextBox>(f, "KHBox").Text = "  ";
            Get<TextBox>(f, "NameBox").Text = "无卡号";
            Call(f, "TJbut_Click");
            Assert.Equal("会员卡号不能为空", Get<Label>(f, "SMlab").Text);
            Assert.Equal(1L, TestDb.Scalar(con, "select count(*) from HY_Table"));

            // An empty box and zero are both refused with the same message, and no stored-value
            // row is written.
            foreach (string je in new[] { "", "0" })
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
            // The rate is the paid share of the original in percent, rounded to two places first:
            // (100, 100) gives 100 and a reduction of 0.
            f.DiscountRate = Math.Round(ss / yj, 2) * 100;
            f.ReductionAmount = yj - ss;
            f.OriginalAmount = yj;
            Call(f, "WholeBillDiscountForm_Load");
            return f;
        }

        [Fact]
        public void WholeBillDiscountForm_amount_or_reduction_typed_gives_the_rate_and_Escape_leaves_it_unused()
        {
            var f = Discount(100, 100);
            Get<TextBox>(f, "SSBox").Text = "85";
            // An amount of 85 on an original of 100 gives rate 85.
            Assert.Equal("85", Get<TextBox>(f, "ZKBox").Text);
            Get<TextBox>(f, "YHBox").Text = "20";
            // A reduction of 20 sets the amount to 100 − 20 = 80 and the rate to 80, so each box
            // is recomputed from whichever one changes.
            Assert.Equal("80.00", Get<TextBox>(f, "SSBox").Text);
            Assert.Equal("80", Get<TextBox>(f, "ZKBox").Text);
            Call(f, "WholeBillDiscountForm_KeyDown", new KeyEventArgs(Keys.Escape));
            // Escape leaves use false, so nothing typed is applied.
            Assert.False(f.use);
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
            // The checkbox is enabled because the offer is on and the spend of 300 reaches its
            // threshold of 200.
            Assert.True(mj.Enabled);
            Get<TextBox>(f, "ZKBox").Text = "90";
            mj.Checked = true;
            // Rate 90 gives 270 and the offer takes 30 off, 240, while the rate box still shows
            // the 90 typed.
            Assert.Equal("240.00", Get<TextBox>(f, "SSBox").Text);
            Assert.Equal("90", Get<TextBox>(f, "ZKBox").Text);
            Call(f, "OKbut_Click");
            Assert.Equal(240, f.PaidAmount);
            // On OK the stored rate is the final amount over the original as a fraction, 240 / 300
            // = 0.8, not the 90 in the box.
            Assert.Equal(0.8, f.DiscountRate, 10);

            // 199.99 is just under the threshold of 200, so the next Load disables the offer;
            // switching the offer off does the same with the spend back at 300.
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
            // Mode 0 rounds to the nearest 0.1 (12.37 to 12.40), mode 1 cuts to 0.1 (12.37 to
            // 12.30), mode 2 raises to the next 0.1 (12.31 to 12.40), and mode 3 raises 12.34 to
            // 13.00 but takes 12.05 down to 12.00.
            var cases = new[] { new { ff = 0, ss = "12.37", to = "12.40" }, new { ff = 1, ss = "12.37", to = "12.30" },
                new { ff = 2, ss = "12.31", to = "12.40" }, new { ff = 3, ss = "12.34", to = "13.00" }, new { ff = 3, ss = "12.05", to = "12.00" } };
            foreach (var c in cases)
            {
                // A fresh form per case, so one case's rounded amount cannot feed the next.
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
            // Load runs again so the form takes up the minimum set after the Load inside Discount.
            Call(f, "WholeBillDiscountForm_Load");
            Get<TextBox>(f, "ZKBox").Text = "85";
            Call(f, "OKbut_Click");
            // Rate 85 would give 85, under the floor of 90, so the dialog refuses, keeps
            // PaidAmount at 100 and names the floor in its label.
            Assert.False(f.use);
            Assert.Equal(100, f.PaidAmount);
            Assert.Equal("实收金额不能低于最低限价合计90.00", Get<Label>(f, "SMlab").Text);
            Get<TextBox>(f, "ZKBox").Text = "90";
            Call(f, "OKbut_Click");
            Assert.True(f.use);
            // Rate 90 gives exactly 90, which the floor allows.
            Assert.Equal(90, f.PaidAmount);
        }
    }
}
