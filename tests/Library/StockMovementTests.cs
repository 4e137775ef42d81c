/*
 * Checks how each movement reason changes stock, stock value and average cost in KCVIEW, and the
 * cost of sales stored on the row. Movements are posted through SPCKRKClass sheets and through the
 * single-row SPRK/SPCK calls of SPCKRKClass, YFZDClass and YSZDClass.
 */
using System;
using System.Data.SQLite;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class StockMovementTests
    {
        // Stock 10 at cost 2 (value 20); then a sheet line of 2 at entered cost 2.5 (line value 5), retail 4.
        [Theory]
        [InlineData(1, 12, 25, 2.08, 0)]
        [InlineData(2, 8, 16, 2, 4)]
        [InlineData(3, 8, 15, 1.88, 4)]
        [InlineData(6, 8, 16, 2, 4)]
        [InlineData(7, 8, 15, 1.88, 0)]
        [InlineData(11, 12, 25, 2.08, -4)]
        [InlineData(14, 8, 16, 2, 4)]
        public void Each_movement_reason_of_a_sheet_leaves_the_stock_value_and_cost_KCVIEW_shows(int ckyy, double kc, double kcje, double pjjj, double xscb)
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 4);
            Assert.NotEqual(0, new SPCKRKClass(p, con).SPRK(1, 10, 0, 0, 20, 0, 0, 1, "RK1", null));
            // Reasons 1 and 11 add the line at its entered cost, giving 25 / 12 ≈ 2.08. Reasons 2,
            // 6 and 14 remove it at the average cost 2 (20 − 4 = 16). Reasons 3 and 7 remove it at
            // the entered 2.5 (20 − 5 = 15, and 15 / 8 ≈ 1.88).
            Assert.Equal(1, Sheet(con, p, 2, 2.5, 4).SPCKForTB(1, 0, "CK1", "2024-03-02 10:00:00", ckyy));
            Assert.Equal(new[] { kc, kcje, pjjj }, Kc(con, p));
            // xscb is 4 for reasons 2, 3, 6 and 14, −4 for reason 11, and 0 for reasons 1 and 7.
            Assert.Equal(xscb, N(Scalar(con, "select xscb from spck_table where CKYY=@p0 and rkdh='CK1'", ckyy)));
        }

        [Fact]
        public void Single_movements_of_each_class_are_written_as_given_and_a_cost_adjustment_changes_only_the_value()
        {
            SQLiteConnection con = Fresh();
            int p = Product(con, "可乐", "690001", 4);
            SPCKRKClass ck = new SPCKRKClass(p, con);
            Assert.NotEqual(0, ck.SPRK(1, 10, 0, 0, 20, 0, 3, 1, "RK1", null));
            // A CKYY 12 row adds a value of 5 with no quantity, which raises the cost from 2 to
            // 2.5.
            Assert.NotEqual(0, ck.SPRK(12, 0, 0, 0, 5, 0, 0, 1, null, "进价调整"));
            Assert.Equal(new[] { 10.0, 25.0, 2.5 }, Kc(con, p));
            Assert.NotEqual(0, ck.SPCK(3, -1, 0, 2.5, -2.5, 0, 0, 1, null, null));
            YFZDClass yf = new YFZDClass { con = con, spzl_id = p };
            Assert.NotEqual(0, yf.SPCK(7, -2, 0, 0, -5, 0, 3, 1, "TH1", null, 0));
            YSZDClass ys = new YSZDClass { con = con, spzl_id = p };
            Assert.NotEqual(0, ys.SPCK(2, -3, 12, 7.5, -7.5, 0, 0, 1, "XS1", null, 0));
            // 10 − 1 − 2 − 3 = 4 units and 25 − 2.5 − 5 − 7.5 = 10 in value, so the average stays
            // at 2.5.
            Assert.Equal(new[] { 4.0, 10.0, 2.5 }, Kc(con, p));
            Assert.Equal(4.0, N(Scalar(con, "select cbjhj from spck_table where rkdh='XS1'")));
            // No product has id 99 here, and the call returns 0.
            Assert.Equal(0, new YFZDClass { con = con, spzl_id = 99 }.SPCK(1, 1, 0, 0, 1, 0, 0, 1, null, null, 0));

            // an item whose price row is missing still moves, at a retail price of 0
            int q = Product(con, "雪碧", "690002", 4);
            Exec(con, "update spzl_table set spjg_id=0 where id=@p0", q);
            Assert.NotEqual(0, new SPCKRKClass(q, con).SPRK(1, 5, 0, 0, 10, 0, 0, 1, "RK2", null));
            Assert.NotEqual(0, new YFZDClass { con = con, spzl_id = q }.SPCK(7, -1, 0, 0, -2, 0, 0, 1, "TH2", null, 0));
            Assert.NotEqual(0, new YSZDClass { con = con, spzl_id = q }.SPCK(2, -1, 4, 2, -2, 0, 0, 1, "XS2", null, 0));
            // 5 − 1 − 1 = 3 units worth 10 − 2 − 2 = 6.
            Assert.Equal(new[] { 3.0, 6.0, 2.0 }, Kc(con, q));
        }
    }
}
