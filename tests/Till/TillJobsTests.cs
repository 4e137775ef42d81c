/*
 * Sets up products, members and signed-in tills as the back office and sign-in do, then runs the
 * till's jobs end to end: scanning, pricing, payment, holding, returns, receipts, member and order
 * dialogs, the cash drawer and settings. TillJobs holds the shared setup: Product and Member write
 * rows through the library classes, Pos opens a CheckoutForm signed in as cashier 1001, and
 * WithSet changes Set.xml around a block and restores it. Modal dialogs block the calling code, so
 * Run lets a UI-thread timer feed each dialog the next scripted answer. Every test starts from
 * TestDb.Fresh.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // The till as StartForm leaves it after sign-in, with a catalogue entered as the back office does.
    static class TillJobs
    {
        // A new product saved from the stock-in sheet (SetSPZL, SetSPJG_Table, SetSPZLForSPJGid, its
        // initials through InsterJPM), then sl pieces at cost 2 posted by SPRK. dq is the fixed
        // discount price SPDQZKJ, hyj the member price; abcl false lets the member rates apply.
        public static int Product(SQLiteConnection con, string mc, string tm, double lsj, double sl, double dq = 0, double hyj = 0, bool abcl = true)
        {
            SPRKClass rk = new SPRKClass { con = con };
            // This prepares the stock-in sheet before any line is added, as TestDb.In does; SPRK
            // later posts the sheet's lines.
            rk.GetCurrentTB();
            SPRKStruct n = new SPRKStruct();
            // A sheet for product 0 serves only to fill the struct's defaults.
            new SPCKRKClass(0, con).Inisprkdata(ref n);
            // abcl is true unless the caller says otherwise, and the pricing tests show that abcl
            // true keeps member rates off the product.
            n.spmc = mc; n.sptm = tm; n.spkh = "K" + tm; n.splsj = lsj; n.spdqlsj = dq; n.hyj1 = hyj; n.jf = true; n.abcl = abcl;
            rk.SetSPZL(n);
            n.spzl_id = rk.GetNewSPZLid();
            rk.SetSPJG_Table(n);
            rk.SetSPZLForSPJGid(n.spzl_id, rk.GetNewSPJGid());
            SPZLTbClass jpm = new SPZLTbClass { con = con };
            // The initials from GetJPM are stored, which is how the till's scan of "k" and the F12
            // search for "ymw" find products.
            jpm.InsterJPM(n.spzl_id, jpm.GetJPM(n.spzl_id));
            if (sl != 0)
            {
                // Every product is stocked at cost 2, on a sheet numbered RK plus the barcode and
                // dated today.
                n.spsl = sl; n.cbjhj = 2;
                rk.InsertTempTable(n);
                rk.SPRK(1, 0, "RK" + tm, DateTime.Now.ToString("yyyy-MM-dd"), 0);
            }
            return n.spzl_id;
        }

        // A member at rate zk with cz topped up on the card; returns the member id.
        public static int Member(SQLiteConnection con, string kh, double zk, double cz)
        {
            HYTable hy = new HYTable { con = con };
            // The phone is "139" plus the card number, so members with different cards get
            // different phones.
            hy.InsertHY(kh, "张三", null, 1, "139" + kh, null, null, zk, 0, true, 0);
            int id = hy.GetHYid(kh);
            // The top-up goes through the till's own stored-value call, so the card balance is
            // what the till later shows, as the 100 in the card test.
            if (cz != 0) new PosQtDataLibClass { con = con }.InsterCZJE(cz, null, 3, 1, id, null);
            return id;
        }

        public static CheckoutForm Pos(SQLiteConnection con)
        {
            CheckoutForm f = new CheckoutForm();
            // The form's database object is pointed at the fresh database before pos_Load runs on
            // it.
            f.database.con = con;
            // Cashier 1001 is why bill numbers end in "-1001".
            f.SetYGH("1001", "管理员", 1, 1);
            Call(f, "pos_Load", EventArgs.Empty);
            return f;
        }

        // Runs act with Set.xml keys changed (int values for is-keys, strings for bt-keys), then puts
        // the file back.
        public static void WithSet(Action act, params object[] keyValues)
        {
            string path = Path.Combine(Application.StartupPath, "Set.xml");
            // The file text is kept as it was and written back in finally, so a failing act still
            // leaves Set.xml unchanged.
            string keep = File.ReadAllText(path);
            SetTable set = new SetTable();
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                // Keys and values alternate; an odd count makes keyValues[i + 1] throw.
                if (keyValues[i + 1] is int) set.SetHardValuestring((string)keyValues[i], (int)keyValues[i + 1]);
                else set.SetHardstring((string)keyValues[i], (string)keyValues[i + 1]);
            }
            try { act(); }
            finally { File.WriteAllText(path, keep); }
        }

        // Calls a handler (sender and e are filled in for event handlers) or any other method.
        public static object Call(object o, string method, params object[] args)
        {
            // The method is found by name alone, public or private.
            MethodInfo m = o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            ParameterInfo[] p = m.GetParameters();
            // A method counts as a handler when it takes exactly two parameters and the first is
            // object; the caller's first argument then becomes e.
            bool handler = p.Length == 2 && p[0].ParameterType == typeof(object);
            // Other methods get args as given, so their count and types must match.
            return m.Invoke(o, handler ? new[] { o, args.Length > 0 ? args[0] : EventArgs.Empty } : args);
        }

        public static T Get<T>(Control f, string name) where T : Control
        {
            // Find searches child controls at any depth; [0] throws when no control has the name.
            return (T)f.Controls.Find(name, true)[0];
        }

        public static string Text(Control f, string name) { return f.Controls.Find(name, true)[0].Text; }

        public static object Field(object o, string name)
        {
            // GetField gives null for an unknown name, and GetValue then throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        // Types code in the barcode box and presses Enter (an empty code is Enter on the empty box).
        public static void Scan(CheckoutForm f, string code)
        {
            Get<TextBox>(f, "SPTMBox").Text = code;
            // Only Return is sent; the box's key handler does the lookup, and an empty box opens
            // payment, as the settle tests use.
            Call(f, "SPTMBox_KeyDown", new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// Handlers are named after the control plus "_KeyDown", so box must be the control's name.
        /// </summary>
        public static void Key(Control f, string box, Keys key) { Call(f, box + "_KeyDown", new KeyEventArgs(key)); }

        public static DataGridView Grid(Control f) { return Get<DataGridView>(f, "PosSpDataGrid"); }

        /// <summary>
        /// FormattedValue is compared, so numbers come back as the grid formats them, such as
        /// "7.00".
        /// </summary>
        public static string Cell(CheckoutForm f, int row, int col) { return Grid(f).Rows[row].Cells[col].FormattedValue.ToString(); }

        // The bill's rows: the given columns of each joined by spaces, the rows by "|".
        public static string Rows(CheckoutForm f, params int[] cols)
        {
            // Rows(f, 5, 6, 7, 8) gives "85 42.50 2 85.00|85 17.00 1 17.00" for a two-row bill.
            return string.Join("|", Enumerable.Range(0, Grid(f).RowCount).Select(r => string.Join(" ", cols.Select(c => Cell(f, r, c)))));
        }

        // Runs act while a timer on this thread answers the dialogs it opens, in order; a dialog with
        // no answer left is closed. Returns the text of every message box shown.
        public static List<string> Run(Action act, params Action<Form>[] answers)
        {
            List<string> shown = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> done = new HashSet<Form>();
            Exception failed = null;
            // A Windows Forms timer ticks on this thread's message loop, and the loop a modal
            // dialog runs keeps it ticking while act is blocked in ShowDialog.
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only modal, visible forms are answered, each once; done stops a dialog still
                    // open at the next tick from getting a second answer.
                    if (!d.Modal || !d.Visible || done.Contains(d)) continue;
                    done.Add(d);
                    // Message boxes are recognised by their private msgbox_text field; other
                    // dialogs lack it and add nothing to shown.
                    FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) shown.Add((string)text.GetValue(d));
                    // Answers go to dialogs in the order they appear, and any dialog after the
                    // last answer is closed.
                    Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : x => x.Close();
                    // Run outside the tick, so a dialog the answer opens is answered in turn.
                    d.BeginInvoke((MethodInvoker)delegate
                    {
                        try { answer(d); }
                        catch (Exception e)
                        {
                            // Only the first failure is kept, and the dialog is closed so the
                            // blocked act can return.
                            failed = failed ?? e;
                            d.Close();
                        }
                    });
                }
            };
            t.Start();
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
            // The failure is rethrown once the timer is stopped, keeping the answer's own stack
            // trace.
            if (failed != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            // Every scripted answer must have been used, so a dialog that never opened fails the
            // test.
            Assert.Empty(queue);
            return shown;
        }

        public static double Num(SQLiteConnection con, string sql, params object[] values)
        {
            return Convert.ToDouble(TestDb.Scalar(con, sql, values));
        }
    }

    public class TillJobsTests
    {
        /// <summary>
        /// Bill numbers start with the date in this form, then a six-digit counter and the cashier.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        [Fact]
        public void Scan_adds_rows_by_barcode_style_and_initials_raises_the_quantity_and_picks_among_several()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            TillJobs.Product(con, "可比克", "6903", 6.8, 10);
            var f = TillJobs.Pos(con);
            var msgs = TillJobs.Run(() =>
            {
                // Two scans of one barcode raise the quantity of one row instead of adding a
                // second.
                TillJobs.Scan(f, "6901");
                TillJobs.Scan(f, "6901");
                // "K6903" is the style number Product gives, so styles are looked up as well.
                TillJobs.Scan(f, "K6903");
                // "k" is taken as initials and matches more than one product, so a picker opens;
                // the answer takes its row 1, a second 6903.
                TillJobs.Scan(f, "k");
                // An unknown code brings the only message box and is left in the barcode box.
                TillJobs.Scan(f, "9999");
            }, d => { var g = TillJobs.Get<DataGridView>(d, "GridView"); g.CurrentCell = g.Rows[1].Cells[0]; TillJobs.Key(d, "GridView", Keys.Return); });
            Assert.Equal(new[] { "此商品未加入\"商品目录\"！" }, msgs);
            Assert.Equal(2, TillJobs.Grid(f).RowCount);
            // 2 × 3.5 = 7.00.
            Assert.Equal(new[] { "可乐", "2", "7.00" }, new[] { TillJobs.Cell(f, 0, 1), TillJobs.Cell(f, 0, 7), TillJobs.Cell(f, 0, 8) });
            Assert.Equal(new[] { "可比克", "2", "13.60" }, new[] { TillJobs.Cell(f, 1, 1), TillJobs.Cell(f, 1, 7), TillJobs.Cell(f, 1, 8) });
            // 7.00 + 13.60 = 20.60 over 4 pieces.
            Assert.Equal(new[] { "20.60", "4", "9999" }, new[] { TillJobs.Text(f, "SSlab"), TillJobs.Text(f, "JSlab"), TillJobs.Text(f, "SPTMBox") });
        }

        [Fact]
        public void With_zocekc_an_item_without_stock_is_refused()
        {
            var con = TestDb.Fresh();
            // With a stock of 0 Product posts no stock-in at all.
            TillJobs.Product(con, "毛巾", "6904", 12, 0);
            TillJobs.WithSet(() =>
            {
                var f = TillJobs.Pos(con);
                // With zocekc 1 the scan is refused with a message and no row is added.
                Assert.Equal(new[] { "此商品库存为0，禁止销售！" }, TillJobs.Run(() => TillJobs.Scan(f, "6904")));
                Assert.Equal(0, TillJobs.Grid(f).RowCount);
            }, "zocekc", 1);
        }

        [Fact]
        public void Space_rounds_the_amount_due_in_each_MLFF_mode_on_the_last_row()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3, 20);
            TillJobs.Product(con, "糖", "6906", 12.31, 20);
            var due = new List<string>();
            // Each mode gets its own till opened inside WithSet, so it runs under that mode's
            // MLFF.
            for (int mode = 0; mode < 4; mode++)
                TillJobs.WithSet(() =>
                {
                    var f = TillJobs.Pos(con);
                    TillJobs.Scan(f, "6901");
                    TillJobs.Scan(f, "6906");
                    TillJobs.Key(f, "SPTMBox", Keys.Space);
                    due.Add(TillJobs.Text(f, "SSlab") + " " + TillJobs.Cell(f, 1, 8));
                }, "ML", 1, "MLFF", mode);
            // The total 3 + 12.31 = 15.31 is rounded and the difference lands on the last row:
            // modes 0 and 1 take 0.01 off (12.30), mode 2 adds 0.09 (12.40), mode 3 adds 0.69
            // (13.00).
            Assert.Equal(new[] { "15.30 12.30", "15.30 12.30", "15.40 12.40", "16.00 13.00" }, due);
            // mode 3 rounds a total with one decimal up as well: 15.30 → 16
            TillJobs.Product(con, "盐", "6907", 12.3, 20);
            TillJobs.WithSet(() =>
            {
                var f = TillJobs.Pos(con);
                TillJobs.Scan(f, "6901");
                TillJobs.Scan(f, "6907");
                TillJobs.Key(f, "SPTMBox", Keys.Space);
                Assert.Equal("16.00 13.00", TillJobs.Text(f, "SSlab") + " " + TillJobs.Cell(f, 1, 8));
            }, "ML", 1, "MLFF", 3);
        }

        [Fact]
        public void Settle_by_cash_with_change_salesperson_and_remark_saves_the_bill_and_starts_the_next()
        {
            var con = TestDb.Fresh();
            int p = TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            // A salesperson for the payment dialog's combo to pick.
            TestDb.Exec(con, "insert into XSY_Table (mc,xsgh) values ('李四','01')");
            var f = TillJobs.Pos(con);
            TillJobs.Scan(f, "6901");
            TillJobs.Scan(f, "6901");
            TillJobs.Run(() => TillJobs.Call(f, "button1_Click"), d =>
            {
                // Cash is prefilled with the amount due, 2 × 3.5.
                Assert.Equal("7.00", TillJobs.Text(d, "XJlab"));
                TillJobs.Get<TextBox>(d, "XJlab").Text = "20";
                TillJobs.Key(d, "XJlab", Keys.Enter);
                // 20 − 7 = 13 in change.
                Assert.Equal("13.00", TillJobs.Text(d, "ZLlab"));
                TillJobs.Get<ComboBox>(d, "XSYcombo").Text = "李四";
                TillJobs.Get<TextBox>(d, "SMBox").Text = "备注1";
                TillJobs.Call(d, "BCbut_Click");
            });
            using (var r = new SQLiteCommand("select QTLSH,ss,xjje,ylje,kfje,dj,ys,sm from SPQTXS_Table", con).ExecuteReader())
            {
                Assert.True(r.Read());
                // The saved bill records cash as the 7 due, not the 20 handed over; the number is
                // today's first for cashier 1001 and the remark is kept.
                Assert.Equal(new object[] { Today + "000001-1001", 7.0, 7.0, 0.0, 0.0, 0.0, 7.0, "备注1" }, Enumerable.Range(0, 8).Select(i => r[i]).ToArray());
            }
            // The salesperson chosen in the dialog is stored against bill 1.
            Assert.Equal("李四", TestDb.Scalar(con, "select xsygh from XSYXS_Table where spqtxs_id=1"));
            // The sale's ledger row, CKYY 2, takes 2 out of stock and records the 7 taken.
            Assert.Equal(new[] { -2.0, 7.0 }, new[] { TillJobs.Num(con, "select SPSL from spck_table where CKYY=2"), TillJobs.Num(con, "select xsje from spck_table where CKYY=2") });
            // 20 stocked less 2 sold.
            Assert.Equal(18.0, new PosQtDataLibClass { con = con }.GetKC(p));
            Assert.Equal(0, TillJobs.Grid(f).RowCount);
            // After the save the grid is empty and the next number is ready.
            Assert.Equal(Today + "000002-1001", TillJobs.Field(f, "lsdh"));

            // a save that fails is reported, and the bill is neither printed nor cleared
            TillJobs.Scan(f, "6901");
            // The trigger aborts every insert into the bill table, so the next save fails in the
            // database.
            TestDb.Exec(con, "create trigger busy before insert on SPQTXS_Table begin select raise(abort,'busy'); end");
            // The failure shows SQLite's error text, then a second message box.
            Assert.Equal(new[] { "constraint failed\nbusy", "输入内容错误！请检查当前输入方法！" }, TillJobs.Run(() => TillJobs.Call(f, "button1_Click"), d => TillJobs.Call(d, "BCbut_Click")));
            // The unsaved bill keeps its row, its total and its number, so nothing was cleared.
            Assert.Equal(new object[] { 1, "3.50", Today + "000002-1001" }, new[] { TillJobs.Grid(f).RowCount, TillJobs.Text(f, "SSlab"), TillJobs.Field(f, "lsdh") });
        }

        [Fact]
        public void Start_signs_in_on_the_splashs_own_thread_and_shows_the_till_with_the_cashier()
        {
            // Earlier tests' pos_Load took the till's POS mutex on this thread: let it go, so this start is the first copy.
            System.Threading.Mutex held;
            // ReleaseMutex throws ApplicationException once this thread no longer owns the mutex,
            // so the loop drops every hold taken by earlier tills and then stops.
            if (System.Threading.Mutex.TryOpenExisting("POS", out held))
                using (held) try { while (true) held.ReleaseMutex(); } catch (ApplicationException) { }
            TestDb.Fresh();
            var splash = new StartForm();
            int thread = System.Threading.Thread.CurrentThread.ManagedThreadId, signIn = 0;
            // Showing the splash and pumping messages brings up sign-in; the answer enters number
            // and password and confirms.
            TillJobs.Run(() => { splash.Show(); Application.DoEvents(); }, d =>
            {
                signIn = System.Threading.Thread.CurrentThread.ManagedThreadId;
                TillJobs.Get<ComboBox>(d, "YGHcombo").Text = "1001";
                TillJobs.Get<TextBox>(d, "KLBox").Text = "1001";
                TillJobs.Call(d, "OKbut_Click");
            });
            var till = Application.OpenForms.OfType<CheckoutForm>().Single();
            // The answer ran on the test thread, the splash is hidden, and the till is shown with
            // cashier 1001 and its first bill number.
            Assert.Equal(new object[] { thread, false, true, "1001", Today + "000001-1001" }, new object[] { signIn, splash.Visible, till.Visible, ((ToolStripItem)TillJobs.Field(till, "YGHLabel")).Text, TillJobs.Field(till, "lsdh") });
            till.Hide();
        }

        [Fact]
        public void Delete_removes_the_current_row_from_the_bill_and_the_settled_lines_add_up_to_its_total()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            TillJobs.Product(con, "雪碧", "6902", 3, 20);
            var f = TillJobs.Pos(con);
            TillJobs.Scan(f, "6901");
            TillJobs.Scan(f, "6902");
            TillJobs.Grid(f).CurrentCell = TillJobs.Grid(f).Rows[0].Cells[1];
            // Delete acts on the current row, row 0, so 6901 goes and 6902 stays.
            f.F1_F12Handle(Keys.Delete);
            Assert.Equal(new object[] { "6902" }, ((System.Data.DataTable)TillJobs.Grid(f).DataSource).Rows.Cast<System.Data.DataRow>().Select(r => r["sptm"]).ToArray());
            Assert.Equal("3.00", TillJobs.Text(f, "SSlab"));
            // The payment dialog is confirmed as it opens, paying the 3.00 due.
            TillJobs.Run(() => TillJobs.Call(f, "button1_Click"), d => TillJobs.Call(d, "BCbut_Click"));
            // The bill total and the sum of sale ledger amounts agree after the delete.
            Assert.Equal(new[] { 3.0, 3.0 }, new[] { TillJobs.Num(con, "select ss from SPQTXS_Table"), TillJobs.Num(con, "select sum(xsje) from spck_table where CKYY=2") });
        }

        [Fact]
        public void Settle_by_voucher_member_card_and_UnionPay_charges_the_card_and_adds_points()
        {
            var con = TestDb.Fresh();
            // 6903 has member price 6; 6905 has abcl false, so the member rate applies to it.
            TillJobs.Product(con, "可比克", "6903", 6.8, 10, hyj: 6);
            TillJobs.Product(con, "牙膏", "6905", 10, 10, abcl: false);
            // Member rate 0.9 with 100 on the card.
            int hy = TillJobs.Member(con, "8001", 0.9, 100);
            var f = TillJobs.Pos(con);
            TillJobs.Scan(f, "6903");
            TillJobs.Scan(f, "6905");
            TillJobs.Get<TextBox>(f, "HYKHBox").Text = "8001";
            // The card number brings a confirmation; OK attaches the member and reprices the rows.
            TillJobs.Run(() => TillJobs.Key(f, "HYKHBox", Keys.Return), d => TillJobs.Call(d, "OKbut_Click"));
            // 6 from the member price, 10 × 0.9 = 9, a total of 15 and a card balance of 100.
            Assert.Equal(new[] { "6.00", "9.00", "15.00", "100.00" }, new[] { TillJobs.Cell(f, 0, 8), TillJobs.Cell(f, 1, 8), TillJobs.Text(f, "SSlab"), TillJobs.Text(f, "YElab") });
            TillJobs.Run(() => TillJobs.Scan(f, ""), d =>
            {
                // A click into the voucher box comes before typing 2 in it.
                TillJobs.Call(d, "DJJBox_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                TillJobs.Get<TextBox>(d, "DJJBox").Text = "2";
                TillJobs.Key(d, "DJJBox", Keys.Up);
                // Up from the voucher box puts the rest, 15 − 2 = 13, on the card.
                Assert.Equal("13.00", TillJobs.Text(d, "KFlab"));
                TillJobs.Get<TextBox>(d, "KFlab").Text = "10";
                TillJobs.Key(d, "KFlab", Keys.Up);
                // With the card cut to 10, Up from it moves the remaining 3 to UnionPay; cash is 0
                // and there is no change.
                Assert.Equal(new[] { "0", "3.00", "0.00" }, new[] { TillJobs.Text(d, "XJlab"), TillJobs.Text(d, "YLlab"), TillJobs.Text(d, "ZLlab") });
                TillJobs.Call(d, "BCbut_Click");
            });
            Assert.Equal(new[] { 15.0, 0.0, 3.0, 10.0, 2.0, hy }, new[] { "ss", "xjje", "ylje", "kfje", "dj", "HY_id" }.Select(c => TillJobs.Num(con, "select " + c + " from SPQTXS_Table")));
            // The card's stored-value rows net to 100 topped up less 10 charged.
            Assert.Equal(90.0, TillJobs.Num(con, "select sum(czje) from QTKF_Table where hy_id=@p0", hy));
            // 15 points for a spend of 15, and one visit.
            Assert.Equal(new[] { 15.0, 1.0 }, new[] { TillJobs.Num(con, "select ZJF from HY_Table"), TillJobs.Num(con, "select XFCS from HY_Table") });
        }

        [Fact]
        public void F7_holds_the_bill_a_second_F7_recalls_it_with_its_member_and_F5_clears_it()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            TillJobs.Product(con, "雪碧", "6902", 4, 20);
            TillJobs.Member(con, "8001", 0.9, 0);
            var f = TillJobs.Pos(con);
            TillJobs.Get<TextBox>(f, "HYKHBox").Text = "8001";
            TillJobs.Run(() => TillJobs.Key(f, "HYKHBox", Keys.Return), d => TillJobs.Call(d, "OKbut_Click"));
            TillJobs.Scan(f, "6901");
            // F7 on a bill with rows holds it.
            f.F1_F12Handle(Keys.F7);
            // Holding also clears the member box and the total.
            Assert.Equal(new[] { "挂单完成!", "", "0.00" }, new[] { TillJobs.Text(f, "DataGridTS"), TillJobs.Text(f, "HYKHBox"), TillJobs.Text(f, "SSlab") });
            // The held line sits in QTLS_Table.
            Assert.Equal(1.0, TillJobs.Num(con, "select count(*) from QTLS_Table"));
            TillJobs.Scan(f, "6902");
            // F7 on the new bill recalls the held one, and the grid then shows only the held bill.
            f.F1_F12Handle(Keys.F7);
            Assert.Equal(new[] { "可乐", "8001", "3.50" }, new[] { TillJobs.Cell(f, 0, 1), TillJobs.Text(f, "HYKHBox"), TillJobs.Text(f, "SSlab") });
            Assert.Equal(1, TillJobs.Grid(f).RowCount);
            // Recalling empties the hold table.
            Assert.Equal(0.0, TillJobs.Num(con, "select count(*) from QTLS_Table"));
            // F5 clears both the rows and the member.
            f.F1_F12Handle(Keys.F5);
            Assert.Equal(new[] { "", "0.00" }, new[] { TillJobs.Text(f, "HYKHBox"), TillJobs.Text(f, "SSlab") });
            Assert.Equal(0, TillJobs.Grid(f).RowCount);
        }

        [Fact]
        public void F8_returns_a_line_of_a_receipt_found_in_SalesDetailForm_and_gives_back_stock_and_points()
        {
            var con = TestDb.Fresh();
            int p = TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            TillJobs.Product(con, "雪碧", "6902", 4, 20);
            int hy = TillJobs.Member(con, "8001", 1, 0);
            var zk = new XSZKClass { con = con };
            zk.IniXSZK();
            // xfjf 0.5 sets the points rate used below: 11 spent gives 11 / 0.5 = 22 points.
            zk.xfjf = 0.5;
            zk.SetXSZK();
            var f = TillJobs.Pos(con);
            TillJobs.Get<TextBox>(f, "HYKHBox").Text = "8001";
            TillJobs.Run(() => TillJobs.Key(f, "HYKHBox", Keys.Return), d => TillJobs.Call(d, "OKbut_Click"));
            TillJobs.Scan(f, "6902");
            TillJobs.Scan(f, "6901");
            TillJobs.Scan(f, "6901");
            // 4 + 2 × 3.5 = 11 is paid as prefilled.
            TillJobs.Run(() => TillJobs.Scan(f, ""), d => TillJobs.Call(d, "BCbut_Click"));
            // Stock 20 − 2 = 18; points 22.
            Assert.Equal(new[] { 18.0, 22.0 }, new[] { new PosQtDataLibClass { con = con }.GetKC(p), TillJobs.Num(con, "select ZJF from HY_Table") });

            TillJobs.Run(() => f.F1_F12Handle(Keys.F8),
                d =>
                {
                    // CZLSbut fills the dialog with the bill just settled, two lines.
                    TillJobs.Call(d, "CZLSbut_Click");
                    var g = TillJobs.Get<DataGridView>(d, "MXdataGrid");
                    Assert.Equal(2, g.RowCount);
                    // a number that finds no receipt leaves none of the loaded one to return
                    var box = TillJobs.Get<TextBox>(d, "LSHBox");
                    string no = box.Text;
                    box.Text = "999";
                    TillJobs.Key(d, "LSHBox", Keys.Return);
                    // An unknown number empties the lines and sets the dialog's hy_id and qtls_id
                    // to 0, so nothing of the earlier receipt is left to return.
                    Assert.Equal(new object[] { 0, 0, 0 }, new[] { g.RowCount, TillJobs.Field(d, "hy_id"), TillJobs.Field(d, "qtls_id") });
                    box.Text = no;
                    TillJobs.Key(d, "LSHBox", Keys.Return);
                    g.ClearSelection();
                    // Row 1 is the 6901 line, the one returned.
                    g.Rows[1].Selected = true;
                    TillJobs.Call(d, "OKbut_Click");
                },
                d =>
                {
                    var g = TillJobs.Get<DataGridView>(d, "SPRKGridView");
                    g.CurrentCell = g.Rows[0].Cells[0];
                    // The second dialog lists what can be taken back; a double click on its row 0
                    // takes it onto the bill.
                    TillJobs.Call(d, "SPRKGridView_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                });
            // The return shows the line negative, −2 and −7.00, under the bill's member.
            Assert.Equal(new[] { "可乐", "-2", "-7.00", "8001" }, new[] { TillJobs.Cell(f, 0, 1), TillJobs.Cell(f, 0, 7), TillJobs.Cell(f, 0, 8), TillJobs.Text(f, "HYKHBox") });
            TillJobs.Run(() => TillJobs.Scan(f, ""), d =>
            {
                // Enter on cash takes the refund, −7.00, with no change.
                TillJobs.Key(d, "XJlab", Keys.Enter);
                Assert.Equal(new[] { "-7.00", "0.00" }, new[] { TillJobs.Text(d, "XJlab"), TillJobs.Text(d, "ZLlab") });
                TillJobs.Call(d, "BCbut_Click");
            });
            // Stock back to 20; points fall by 7 / 0.5 = 14, to 8.
            Assert.Equal(new[] { 20.0, 8.0 }, new[] { new PosQtDataLibClass { con = con }.GetKC(p), TillJobs.Num(con, "select ZJF from HY_Table") });
            // The return bill, id 2, is negative, paid back in cash, refers to bill 1 and keeps
            // the member.
            Assert.Equal(new[] { -7.0, -7.0, 1.0, hy }, new[] { "ss", "xjje", "thdh_id", "HY_id" }.Select(c => TillJobs.Num(con, "select " + c + " from SPQTXS_Table where id=2")));
            // A return ledger row, CKYY 6, puts the 2 back.
            Assert.Equal(2.0, TillJobs.Num(con, "select SPSL from spck_table where CKYY=6"));
        }

        [Fact]
        public void Sales_detail_lists_the_days_receipts_and_goods_and_filters_by_cashier()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            var f = TillJobs.Pos(con);
            for (int i = 0; i < 2; i++)
            {
                TillJobs.Scan(f, "6901");
                // Two one-item bills, each settled as prefilled.
                TillJobs.Run(() => TillJobs.Scan(f, ""), d => TillJobs.Call(d, "BCbut_Click"));
            }
            // A second cashier, 1002, who sold nothing.
            TestDb.Exec(con, "insert into LSH_Table (ygh,ygmc,ygkl,id,datatime,zt,qx) values ('1002','乙','1002',1,'2000-01-01',0,1)");
            var s = new SalesDetailForm(con);
            s.Show();
            Assert.Equal(2, TillJobs.Get<DataGridView>(s, "SPRKGridView").RowCount);
            // Goods column 5 adds up to 2 sold and the amount label to 2 × 3.5.
            Assert.Equal(new[] { "2", "7.00" }, new[] { TillJobs.Get<DataGridView>(s, "MXdataGrid").Rows[0].Cells[5].FormattedValue.ToString(), TillJobs.Text(s, "HZYYElab") });
            TillJobs.Get<ComboBox>(s, "YGHcombo").Text = "1002";
            TillJobs.Call(s, "CZbut_Click");
            // Filtered to cashier 1002, no receipts remain.
            Assert.Equal(0, TillJobs.Get<DataGridView>(s, "SPRKGridView").RowCount);
        }

        [Fact]
        public void Pole_display_shows_the_amount_due_and_numpad_plus_opens_the_drawer_through_it()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            // The display port is a plain file, so what the till writes can be read back.
            string port = Path.Combine(Application.StartupPath, "pole.out");
            File.WriteAllText(port, "");
            TillJobs.WithSet(() =>
            {
                var f = TillJobs.Pos(con);
                TillJobs.Scan(f, "6901");
                // After a scan the display gets the amount due, 3.50.
                Assert.Equal("\x1BQA3.50\r", File.ReadAllText(port));
                File.WriteAllText(port, "");
                f.F1_F12Handle(Keys.Add);
                // With QX 1 the bytes QXZL lists go out through the display port.
                Assert.Equal(new byte[] { 27, 112, 0, 60, 255 }, File.ReadAllBytes(port));
            }, "KX", 1, "KXJK", port, "KXPT", "2400", "YQX", 1, "QX", 1, "QXZL", "27,112,0,60,255");
        }

        [Fact]
        public void Shift_change_signs_in_the_next_cashier_whose_number_goes_on_the_next_bill()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            new RegisterClass { con = con }.InsertYG("2002", "李四", "abc", 0);
            TillJobs.WithSet(() =>
            {
                var f = TillJobs.Pos(con);
                // The shift-change button opens sign-in, and the answer signs in 2002.
                TillJobs.Run(() => TillJobs.Call(f, "JGbut_Click"), d =>
                {
                    TillJobs.Get<ComboBox>(d, "YGHcombo").Text = "2002";
                    TillJobs.Get<TextBox>(d, "KLBox").Text = "abc";
                    TillJobs.Call(d, "OKbut_Click");
                });
                TillJobs.Scan(f, "6901");
                TillJobs.Run(() => TillJobs.Scan(f, ""), d => TillJobs.Call(d, "BCbut_Click"));
                // The sign-in is recorded for the next one to show.
                string last = null;
                // RXSETJTime in Set.xml keeps the last sign-in, ending with the cashier's number.
                new SetTable().GetHardString("RXSETJTime", ref last);
                Assert.EndsWith("工号:2002", last);
            });
            // The next bill's number ends with the new cashier's number and yg_id is that
            // cashier's id, 2.
            Assert.EndsWith("-2002|2", (string)TestDb.Scalar(con, "select QTLSH||'|'||yg_id from SPQTXS_Table"));
        }

        [Fact]
        public void Add_member_button_adds_a_member_at_the_chosen_level_tops_up_the_card_and_reprices_the_rows()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "牙膏", "6905", 10, 10, abcl: false);
            // Two levels; the dialog picks index 1, rate 0.8.
            TestDb.Exec(con, "insert into HYDL_Table (dlmc,zk) values ('普通卡',1),('金卡',0.8)");
            var f = TillJobs.Pos(con);
            TillJobs.Scan(f, "6905");
            TillJobs.Run(() => TillJobs.Call(f, "AddHYbut_Click"), d =>
            {
                TillJobs.Get<TextBox>(d, "KHBox").Text = "8001";
                TillJobs.Get<TextBox>(d, "NameBox").Text = "王五";
                TillJobs.Get<ComboBox>(d, "DLcombo").SelectedIndex = 1;
                TillJobs.Call(d, "TJbut_Click");
                // The two top-ups add up, 200 + 50 = 250 on the card.
                foreach (string je in new[] { "200", "50" })
                {
                    TillJobs.Get<TextBox>(d, "CZJEBox").Text = je;
                    TillJobs.Call(d, "CZbut_Click");
                }
                TillJobs.Call(d, "OKbut_Click");
            });
            // Rate 0.8 shows as 80% and reprices the abcl-false row, 10 × 0.8 = 8.
            Assert.Equal(new[] { "8001", "80%", "250.00", "8.00" }, new[] { TillJobs.Text(f, "HYKHBox"), TillJobs.Text(f, "HYZKlab"), TillJobs.Text(f, "YElab"), TillJobs.Cell(f, 0, 8) });
            // The member is stored with the chosen level's id, 2.
            Assert.Equal("王五|0.8|2|1|1", TestDb.Scalar(con, "select name||'|'||ZK||'|'||KDL||'|'||yg_id||'|'||ZT from HY_Table"));
            // Each top-up is a row of its own by cashier 1: the first has czyy 1 and the later one
            // 3.
            Assert.Equal("200.0|1|1,50.0|3|1", TestDb.Scalar(con, "select group_concat(czje||'|'||czyy||'|'||ygh_id) from QTKF_Table"));
        }

        [Fact]
        public void Numpad_divide_discounts_the_whole_bill_and_rows_and_total_follow_the_rate()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "衬衫", "6902", 50, 10);
            TillJobs.Product(con, "可乐", "6901", 20, 10);
            // The floor is cleared so the 85 discount is not refused.
            TestDb.Exec(con, "update SPJG_Table set SPZDLSJ=0");
            var f = TillJobs.Pos(con);
            foreach (string tm in new[] { "6902", "6902", "6901" }) TillJobs.Scan(f, tm);
            TillJobs.Run(() => f.F1_F12Handle(Keys.Divide), d =>
            {
                TillJobs.Get<TextBox>(d, "ZKBox").Text = "85";
                // 2 × 50 + 20 = 120 at 85 gives 102 and a reduction of 18.
                Assert.Equal(new[] { "102.00", "18.00" }, new[] { TillJobs.Text(d, "SSBox"), TillJobs.Text(d, "YHBox") });
                TillJobs.Call(d, "WholeBillDiscountForm_KeyDown", new KeyEventArgs(Keys.Return));
            });
            // Each row takes the rate: 50 × 0.85 = 42.50, twice 85, and 20 × 0.85 = 17.
            Assert.Equal("85 42.50 2 85.00|85 17.00 1 17.00", TillJobs.Rows(f, 5, 6, 7, 8));
            // YJ keeps the 120 before the discount.
            Assert.Equal(new[] { "120.00", "102.00" }, new[] { TillJobs.Text(f, "YJlab"), TillJobs.Text(f, "SSlab") });
        }

        // What the till's receipt page handler (the one PrintXPGrap gives the printer) draws on a
        // blank page, page after page, as PNG bytes.
        static string Receipt(CheckoutForm f)
        {
            // Every page is drawn onto the one bitmap, and the base64 PNG only serves to compare
            // two runs.
            using (var page = new Bitmap(400, 600))
            using (var g = Graphics.FromImage(page))
            using (var png = new MemoryStream())
            {
                // Empty bounds and no page settings; the handler gets only the Graphics.
                var e = new PrintPageEventArgs(g, Rectangle.Empty, Rectangle.Empty, null);
                // PrintPage is called again while it sets HasMorePages, as a print job does.
                do f.PrintPage(null, e); while (e.HasMorePages);
                page.Save(png, ImageFormat.Png);
                return Convert.ToBase64String(png.ToArray());
            }
        }

        [Fact]
        public void F4_after_a_settled_bill_prints_the_same_receipt_again()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "可乐", "6901", 3.5, 20);
            TillJobs.Product(con, "雪碧", "6902", 4, 20);
            TillJobs.WithSet(() =>
            {
                var f = TillJobs.Pos(con);
                TillJobs.Scan(f, "6901");
                TillJobs.Scan(f, "6902");
                TillJobs.Run(() => TillJobs.Scan(f, ""), d => TillJobs.Call(d, "BCbut_Click"));
                // The receipt of the bill just settled.
                string printed = Receipt(f);
                TillJobs.Scan(f, "6902");
                // F4 on a new unsaved bill reprints the settled one.
                f.F1_F12Handle(Keys.F4);
                Assert.Equal(printed, Receipt(f));
                // Only the first draw after F4 gives the settled receipt again; the next draw
                // differs.
                Assert.NotEqual(printed, Receipt(f));

                // a receipt longer than a page goes on over the next pages: at one line a page
                // every item is still printed
                Action<string, int> set = (name, value) => typeof(CheckoutForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, value);
                set("printheight", (int)TillJobs.Field(f, "rowheight"));
                set("bzcurpage", 0);
                set("printfindrow", 0);
                Receipt(f);
                // Both rows were printed across the pages.
                Assert.Equal(new object[] { 2, 2 }, new[] { TillJobs.Field(f, "BZTBrowcount"), TillJobs.Field(f, "printfindrow") });
            }, "PR", "Receipt");
        }

        [Fact]
        public void F12_adds_a_product_found_by_its_initials_and_a_gift_at_0_marked_as_a_gift_that_stays_0_for_a_member()
        {
            var con = TestDb.Fresh();
            TillJobs.Product(con, "牛奶", "6907", 3, 3);
            TillJobs.Product(con, "羊毛袜子", "6908", 10, 7);
            int gift = TillJobs.Product(con, "钥匙扣", "6909", 5, 20);
            // The gift is listed in zp_tbale by its product id.
            TestDb.Exec(con, "insert into zp_tbale (zptime,SM,spzl_id) values ('2024-01-01 00:00:00','满百送',@p0)", gift);
            var f = TillJobs.Pos(con);
            TillJobs.Run(() => f.F1_F12Handle(Keys.F12), d =>
            {
                TillJobs.Get<TextBox>(d, "CXBox").Text = "xyz";
                TillJobs.Call(d, "CXbut_Click");
                // No product matches, so the dialog says so and adds nothing.
                Assert.Equal("没有找到商品", TillJobs.Text(d, "SMlab"));
                TillJobs.Get<TextBox>(d, "CXBox").Text = "ymw";
                TillJobs.Call(d, "CXbut_Click");
                var g = TillJobs.Get<DataGridView>(d, "SPGrid");
                // "ymw" matches one product by its initials, the one stocked with 7.
                Assert.Equal(new[] { "1", "7" }, new[] { g.RowCount.ToString(), g.Rows[0].Cells[7].FormattedValue.ToString() });
                TillJobs.Call(d, "SPGrid_KeyDown", new KeyEventArgs(Keys.Return));
            });
            // A second F12 dialog adds the listed gift through its gift button.
            TillJobs.Run(() => f.F1_F12Handle(Keys.F12), d => TillJobs.Call(d, "ZPbut_Click"));
            // The gift row is 0.00 and marked in column 9, so only the 10.00 counts toward the
            // total.
            Assert.Equal("羊毛袜子 1 10.00 |钥匙扣 1 0.00 赠品", TillJobs.Rows(f, 1, 7, 8, 9));
            Assert.Equal("10.00", TillJobs.Text(f, "SSlab"));
            TillJobs.Member(con, "8001", 0.9, 0);
            TillJobs.Get<TextBox>(f, "HYKHBox").Text = "8001";
            TillJobs.Run(() => TillJobs.Key(f, "HYKHBox", Keys.Return), d => TillJobs.Call(d, "OKbut_Click"));
            // After a member with rate 0.9 joins, the gift stays 0 and the other row keeps 10,
            // since abcl defaults to true.
            Assert.Equal("羊毛袜子 1 10.00 |钥匙扣 1 0.00 赠品", TillJobs.Rows(f, 1, 7, 8, 9));
        }

        [Fact]
        public void A_mobile_order_taken_fills_the_bill_and_settling_it_marks_the_order_settled_with_the_bill_number()
        {
            var con = TestDb.Fresh();
            int shirt = TillJobs.Product(con, "衬衫", "6902", 50, 10);
            int pants = TillJobs.Product(con, "长裤", "6903", 80, 10);
            TestDb.Exec(con, "insert into XSY_Table (mc, xsgh) values ('王五', '07')");
            var av = new APPVisterClass { con = con };
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Order A001 is today's, unsettled, with the two lines below.
            int open = av.InsertDDNewRow(new DDtb { _id = "1", ddh = "A001", ddtime = now, xsy_id = "1", stat = "0" });
            av.InsertDDmxNewRow(new DDmxtb { _id = "1", spzl_id = shirt.ToString(), mc = "衬衫", sl = "2", lsj = "50", je = "100" }, open);
            av.InsertDDmxNewRow(new DDmxtb { _id = "2", spzl_id = pants.ToString(), mc = "长裤", sl = "1", lsj = "80", je = "80" }, open);
            // A002 is today's but already carries a bill number, so it is not offered.
            av.UpdataLSDH(av.InsertDDNewRow(new DDtb { _id = "2", ddh = "A002", ddtime = now, xsy_id = "1", stat = "0" }), "20240101000001-01");
            // A003 is yesterday's.
            av.InsertDDNewRow(new DDtb { _id = "3", ddh = "A003", ddtime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"), xsy_id = "0", stat = "0" });
            var f = TillJobs.Pos(con);
            TillJobs.Run(() => TillJobs.Call(f, "button2_Click"), d =>
            {
                // Only today's unsettled order is offered, with its lines; other days on their own.
                var dd = TillJobs.Get<DataGridView>(d, "DDdataGrid");
                var date = TillJobs.Get<DateTimePicker>(d, "DDdate");
                // Today shows A001 and its two lines.
                Assert.Equal(new[] { 1, 2 }, new[] { dd.RowCount, TillJobs.Get<DataGridView>(d, "MXdataGrid").RowCount });
                date.Value = DateTime.Today.AddDays(-1);
                // Yesterday lists A003 alone.
                Assert.Equal(1, dd.RowCount);
                date.Value = DateTime.Today.AddDays(-2);
                TillJobs.Call(d, "OKbut_Click");
                // A day with no order leaves nothing to take, and OK gives the prompt.
                Assert.Equal("请选择要取的订单", TillJobs.Text(d, "SMlab"));
                date.Value = DateTime.Today;
                TillJobs.Call(d, "OKbut_Click");
            });
            // The bill gets the order's lines at their order prices.
            Assert.Equal("衬衫 50.00 2 100.00|长裤 80.00 1 80.00", TillJobs.Rows(f, 1, 6, 7, 8));
            TillJobs.Run(() => TillJobs.Scan(f, ""), d =>
            {
                // The salesperson from the order's xsy_id 1 is preset.
                Assert.Equal("王五", TillJobs.Text(d, "XSYcombo"));
                TillJobs.Call(d, "BCbut_Click");
            });
            // The order is set to stat 1 with the saved bill's number, and its salesperson goes
            // onto the bill.
            Assert.Equal("1|" + Today + "000001-1001|1", TestDb.Scalar(con, "select stat||'|'||lsdh||'|'||(select xsy_id from XSYXS_Table) from DD_tb where id=@p0", open));
        }

        [Fact]
        public void Cash_drawer_view_stores_the_float_and_added_cash_and_adds_the_cash_sales_since_the_float()
        {
            var con = TestDb.Fresh();
            // A cash sale before the float is set does not count.
            TestDb.Exec(con, "insert into SPQTXS_Table (QTLSH, xjje, Time) values ('a', 7, @p0), ('b', 30, @p1)",
                DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss"));
            var f = TillJobs.Pos(con);
            string[] labels = { "INIJElab", "ZJJElab", "XJSRlab", "HJlab" };
            TillJobs.Run(() => TillJobs.Call(f, "KQXbut_Click"), d =>
            {
                var je = TillJobs.Get<TextBox>(d, "JEBox");
                // The float is set to 50 and 20 added, then the float is set again to 100, which
                // restarts the added cash: 20 + 5 = 25; "abc" is refused.
                foreach (string[] step in new[] { new[] { "50", "INIbut" }, new[] { "20", "ZJbut" }, new[] { "100", "INIbut" }, new[] { "20", "ZJbut" }, new[] { "5", "ZJbut" }, new[] { "abc", "ZJbut" } })
                {
                    je.Text = step[0];
                    TillJobs.Call(d, step[1] + "_Click");
                }
                Assert.Equal("请输入正确的金额！", TillJobs.Text(d, "SMlab"));
                // Only the 30 sale comes after the float, so 100 + 25 + 30 = 155.
                Assert.Equal(new[] { "100.00", "25.00", "30.00", "155.00" }, labels.Select(l => TillJobs.Text(d, l)));
                TillJobs.Call(d, "Closebut_Click");
            });
            // The float and the added cash are stored in QX_TB.
            Assert.Equal("100.0|25.0", TestDb.Scalar(con, "select inije||'|'||zjje from QX_TB"));
        }

        [Fact]
        public void Front_desk_settings_go_to_Set_xml_adding_a_missing_key_and_the_till_uses_them_once_the_dialog_closes()
        {
            var con = TestDb.Fresh();
            string path = Path.Combine(Application.StartupPath, "Set.xml");
            TillJobs.WithSet(() =>
            {
                var xml = new XmlDocument();
                xml.Load(path);
                // Toolip is removed, so the dialog's save has to add it back.
                xml.DocumentElement.RemoveChild(xml.DocumentElement.SelectSingleNode("Toolip"));
                xml.Save(path);
                var f = TillJobs.Pos(con);
                TillJobs.Run(() => TillJobs.Call(f, "QTSETbut_Click"), d =>
                {
                    TillJobs.Get<TextBox>(d, "PosBTBox").Text = "新店收银";
                    TillJobs.Get<ComboBox>(d, "PRcombo").Text = "Receipt";
                    TillJobs.Get<CheckBox>(d, "Toolipcheck").Checked = true;
                    var grid = TillJobs.Get<DataGridView>(d, "XPdataGrid");
                    grid.Rows[0].Cells[1].Value = "新店";       // XPBT
                    grid.Rows[10].Cells[2].Value = false;       // XJX, the cash line switch
                    TillJobs.Call(d, "OKbut_Click");
                });
                xml.Load(path);
                // What was not touched keeps its value, leading spaces included.
                Assert.Equal(new[] { "新店收银", "Receipt", "1", "新店", "0", " 数量", "27,112,0,60,255" },
                    new[] { "PosBT", "PR", "Toolip", "XPBT", "XJX", "SPSL", "QXZL" }.Select(k => xml.DocumentElement.SelectSingleNode(k).InnerText));
                // The open till shows the new title, printer and tooltip setting once the dialog
                // closes, without being reopened.
                Assert.Equal(new object[] { "新店收银", "Receipt", true }, new[] { TillJobs.Text(f, "DBTlab"), TillJobs.Field(f, "printname"), ((ToolTip)TillJobs.Field(f, "toolTip1")).ShowAlways });
            });
        }

        [Fact]
        public void Numpad_plus_in_drawer_mode_2_sends_the_receipt_printer_exactly_the_bytes_QXZL_lists()
        {
            // lp as CUPS has it, writing the raw job to a file.
            string dir = Path.Combine(Path.GetTempPath(), "lp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string job = Path.Combine(dir, "job");
            // The script writes its arguments to job.args and its input to job.
            File.WriteAllText(Path.Combine(dir, "lp"), "#!/bin/sh\necho \"$@\" > " + job + ".args\ncat > " + job + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "lp")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The script's directory goes first on PATH so the till's lp call reaches it; PATH is
            // put back in finally.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                // Mode 2 sends the bytes to the printer named in PR, here "Drawer", instead of to
                // the display port.
                TillJobs.WithSet(() => TillJobs.Pos(TestDb.Fresh()).F1_F12Handle(Keys.Add), "YQX", 1, "QX", 2, "QXZL", "27,112,0,60,255", "PR", "Drawer");
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x3C, 0xFF }, File.ReadAllBytes(job));
            // "-o raw" tells CUPS to pass the bytes through unchanged.
            Assert.Contains("-d Drawer -o raw", File.ReadAllText(job + ".args"));
        }

        [Fact]
        public void Exit_asks_first_and_cancelling_or_closing_the_question_keeps_the_till_open()
        {
            var con = TestDb.Fresh();
            var f = TillJobs.Pos(con);
            TillJobs.Run(() => TillJobs.Call(f, "Closepanel_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)),
                d => TillJobs.Call(d, "button2_Click"));
            TillJobs.Run(() => TillJobs.Call(f, "Closepanel_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)),
                d => TillJobs.Call(d, "Closepanel_Click"));
            // The till was not shut down, so its connection is still open.
            Assert.Equal(System.Data.ConnectionState.Open, con.State);
        }
    }
}
