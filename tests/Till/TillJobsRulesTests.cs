/*
 * Checks the pricing, bill numbering and payment-split rules by calling PosQtDataLibClass and the
 * payment dialog directly, without the till form. Bill opens an empty bill under a fixed number
 * and Price adds one row and reads back the price that row got, so each Bill call starts a clean
 * set of rows for one pricing case. The store-wide and stored-value rates are saved through
 * XSZKClass before the last bill, so only that bill sees them.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // The rules the till's jobs rest on, through the library calls CheckoutForm makes.
    public class TillJobsRulesTests
    {
        // A bill the way pos_Load and IniLSDForControl open it.
        static PosQtDataLibClass Bill(SQLiteConnection con)
        {
            var q = new PosQtDataLibClass { con = con };
            q.IniQTLSTable();
            q.ClearQTLSTable();
            q.GetCurrentTB("B1");
            return q;
        }

        static double Price(PosQtDataLibClass q, int id, int hy = 0, double hyzk = 1, bool cz = false)
        {
            // The call returns the bill's row count, so row − 1 indexes the row just added; hy,
            // hyzk and cz are the member id, the member rate and the stored-value flag.
            int row = q.InsertQDLSTable(id, hy, 1, "B1", 1, hyzk, cz);
            return Convert.ToDouble(q.GetCurrentTB(null).Rows[row - 1]["dqlsj"]);
        }

        [Fact]
        public void A_row_takes_the_lowest_of_list_discount_store_wide_member_and_stored_value_prices_and_an_unset_one_never_wins()
        {
            var con = TestDb.Fresh();
            int list = TillJobs.Product(con, "甲", "1", 10, 5);
            int dq = TillJobs.Product(con, "乙", "2", 10, 5, dq: 8.5);
            int hyj = TillJobs.Product(con, "丙", "3", 10, 5, hyj: 6);
            int rate = TillJobs.Product(con, "丁", "4", 10, 5, abcl: false);
            int noRate = TillJobs.Product(con, "戊", "5", 10, 5);
            int unset = TillJobs.Product(con, "己", "6", 10, 5);
            // With the discount price and member price set to null, an unset price must not be
            // taken as 0 and win as the lowest.
            TestDb.Exec(con, "update SPJG_Table set SPDQZKJ=null,HYJ=null where id=(select spjg_id from SPZL_Table where id=@p0)", unset);
            var q = Bill(con);
            // Without a member only the fixed discount price 8.5 beats the list price; the member
            // price 6 is not used.
            Assert.Equal(new[] { 10.0, 8.5, 10, 10, 10 }, new[] { Price(q, list), Price(q, dq), Price(q, hyj), Price(q, rate), Price(q, unset) });
            q = Bill(con);
            // With member rate 0.7 the member price 6 wins, the abcl-false product gets 10 × 0.7 =
            // 7, and the products left at abcl true stay at 10.
            Assert.Equal(new[] { 10.0, 6, 7, 10, 10 }, new[] { Price(q, list, 1, 0.7), Price(q, hyj, 1, 0.7), Price(q, rate, 1, 0.7), Price(q, noRate, 1, 0.7), Price(q, unset, 1, 0.7) });

            var zk = new XSZKClass { con = con };
            zk.IniXSZK();
            // A store-wide discount of 0.8 for everyone and a stored-value member rate of 0.75
            // that applies when cz is passed.
            zk.qc = true; zk.qczk = 0.8; zk.cz = true; zk.czhyzk = 0.75;
            zk.SetXSZK();
            q = Bill(con);
            // The list product gets 10 × 0.8 = 8, which also beats 8.5; the member price 6 still
            // wins; with cz the abcl-false product gets 10 × 0.75 = 7.5, below 0.9 and 0.8; the
            // abcl-true product gets only the store-wide 8.
            Assert.Equal(new[] { 8.0, 8, 6, 7.5, 8 }, new[] { Price(q, list), Price(q, dq), Price(q, hyj, 1, 1), Price(q, rate, 1, 0.9, true), Price(q, noRate, 1, 0.9, true) });
            // The row also records the rate in percent, 80 for the store-wide 0.8.
            Assert.Equal(80.0, q.GetCurrentTB(null).Rows[0]["zk"]);
        }

        [Fact]
        public void Bill_numbers_run_on_within_a_day_and_restart_at_1_on_a_new_day()
        {
            var con = TestDb.Fresh();
            var q = new PosQtDataLibClass { con = con };
            // Each call hands the cashier the next number of the day.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { q.DDid(1), q.DDid(1), q.DDid(1) });
            // Setdatatime moves the cashier's stored date to yesterday, so the next call sees a
            // new day and starts again at 1.
            new RegisterClass { con = con }.Setdatatime(1, DateTime.Now.AddDays(-1).ToString());
            Assert.Equal(new[] { 1, 2 }, new[] { q.DDid(1), q.DDid(1) });
        }

        [Fact]
        public void Payment_keys_move_the_remainder_between_the_boxes_and_the_change_follows()
        {
            var con = TestDb.Fresh();
            var d = new BCLSDForm(con) { ReceivedAmount = 100, gmhyclass = new GMHYClass { cz = 60 } };
            TillJobs.Call(d, "BCLSDForm_Load");
            // With nothing entered, the whole 100 is put in cash and no change is due.
            Assert.Equal(new[] { "100.00", "0.00" }, new[] { TillJobs.Text(d, "XJlab"), TillJobs.Text(d, "ZLlab") });
            TillJobs.Key(d, "XJlab", Keys.Down);
            // Down moves the cash remainder into UnionPay.
            Assert.Equal(new[] { "0", "100.00" }, new[] { TillJobs.Text(d, "XJlab"), TillJobs.Text(d, "YLlab") });
            TillJobs.Key(d, "YLlab", Keys.Down);
            // Down moves it on to the card, capped at the balance of 60; the change shows the 40
            // still owed as −40.
            Assert.Equal(new[] { "0", "60.00", "-40.00" }, new[] { TillJobs.Text(d, "YLlab"), TillJobs.Text(d, "KFlab"), TillJobs.Text(d, "ZLlab") });
            TillJobs.Get<TextBox>(d, "DJJBox").Text = "30";
            TillJobs.Key(d, "KFlab", Keys.Up);
            // After a voucher of 30, Up from the card puts the rest in UnionPay: 100 − 60 − 30 =
            // 10.
            Assert.Equal("10.00", TillJobs.Text(d, "YLlab"));
            TillJobs.Get<TextBox>(d, "YLlab").Text = "0";
            TillJobs.Get<TextBox>(d, "XJlab").Text = "50";
            TillJobs.Key(d, "XJlab", Keys.Enter);
            // Cash 50, card 60 and voucher 30 make 140 against 100, so the change is 40.
            Assert.Equal("40.00", TillJobs.Text(d, "ZLlab"));
            TillJobs.Get<TextBox>(d, "DJJBox").Text = "120";
            TillJobs.Key(d, "DJJBox", Keys.Enter);
            Assert.Equal("110.00", TillJobs.Text(d, "ZLlab"));
            TillJobs.Call(d, "BCbut_Click");
            // BCbut leaves result code 1 and the final split in the dialog's public fields, where
            // the caller reads them.
            Assert.Equal(new[] { 1.0, 50, 0, 60, 120, 110 }, new[] { (double)d.DialogResultCode, d.CashAmount, d.UnionPayAmount, d.CardAmount, d.VoucherAmount, d.ChangeAmount });
        }
    }
}
