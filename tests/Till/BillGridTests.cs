using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // The bill grid joined as CheckoutForm joins it (IniGridViewHead, IniLSDForControl, ChangGridWidth):
    // the same columns, postdatalibclass, updataprant and yzdj, bound to the bill the library keeps.
    // Controls need an X display under Mono (xvfb-run).
    public class BillGridTests
    {
        static readonly string[] columns = { "spkh", "spmc", "spgg", "spsize", "SPLSJ", "zk", "dqlsj", "spsl", "xsje", "sm", "kc", "zdlsj", "zp_id" };

        NewDataGridView grid = new NewDataGridView();
        PosQtDataLibClass bill;
        List<KeyValuePair<object, int>> reports = new List<KeyValuePair<object, int>>();
        double paid = -1;

        // A shirt (row 0: list price 50, minimum 30) and a cola with a sales hint (row 1: 20, no minimum).
        public BillGridTests()
        {
            SQLiteConnection con = TestDb.Fresh();
            Product(con, 1, "衬衫", "6902", 50, 30, "");
            Product(con, 2, "可乐", "6901", 20, 0, "限购");
            bill = new PosQtDataLibClass { con = con };
            // What FrshSSYJCon puts in SSlab, read when the library asks for a refresh.
            bill.FlashYSZQ = delegate { paid = Enumerable.Range(0, grid.RowCount).Sum(i => Convert.ToDouble(grid.Rows[i].Cells[8].FormattedValue)); };
            bill.IniQTLSTable();
            Form form = new Form();
            form.Controls.Add(grid);
            grid.AllowUserToAddRows = false;
            grid.MultiSelect = false;
            grid.postdatalibclass = bill;
            grid.updataprant += (obj, index) => reports.Add(new KeyValuePair<object, int>(obj, index));
            grid.AutoGenerateColumns = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            for (int i = 0; i < columns.Length; i++)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn { DataPropertyName = columns[i], ValueType = typeof(string), ReadOnly = i < 5 || i > 8, Visible = i < 10 };
                if (i == 4 || i == 6 || i == 8) c.DefaultCellStyle.Format = "f";
                grid.Columns.Add(c);
            }
            grid.DataSource = bill.GetCurrentTB("B1");
            grid.yzdj = true;
            bill.InsertQDLSTable(1, 0, 1, "B1", 1, 0, false);
            bill.InsertQDLSTable(2, 0, 1, "B1", 1, 0, false);
            reports.Clear();
        }

        static void Product(SQLiteConnection con, int id, string mc, string tm, double lsj, double zdlsj, string sm)
        {
            TestDb.Exec(con, "insert into SPJG_Table (id,SPLSJ,HYJ,SPDQZKJ,SPZDLSJ,SPZPSM,spzl_id,tj) values (@p0,@p1,@p1,@p1,@p2,@p3,@p0,0)", id, lsj, zdlsj, sm);
            TestDb.Exec(con, "insert into SPZL_Table (id,spmc,sptm,spkh,spjg_id) values (@p0,@p1,@p2,@p2,@p0)", id, mc, tm);
        }

        // A key as the window delivers it, to the grid or to its cell editor.
        bool Key(Keys key)
        {
            Message m = Message.Create(IntPtr.Zero, 0x100, (IntPtr)key, IntPtr.Zero);
            return grid.PreProcessMessage(ref m);
        }

        // F2 puts the cursor on column 5 of the row (F1_F12Handle); then the arrows and typing.
        void Type(int row, int column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[5];
            while (grid.CurrentCell.ColumnIndex < column) Key(Keys.Right);
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = text;
        }

        string Cell(int row, int column) { return grid.Rows[row].Cells[column].FormattedValue.ToString(); }

        string Row(int row) { return string.Join(" ", new[] { 5, 6, 7, 8 }.Select(c => Cell(row, c))); }

        // Runs act while a timer closes the message boxes it shows; returns their texts.
        internal static List<string> Boxes(Action act)
        {
            List<string> shown = new List<string>();
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible).ToList())
                {
                    FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    shown.Add(text == null ? d.Text : (string)text.GetValue(d));
                    d.Close();
                }
            };
            t.Start();
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
            return shown;
        }

        [Fact]
        public void Quantity_typed_after_F2_gives_the_amount_the_bill_saves_and_the_total_and_Enter_returns_to_the_barcode_box()
        {
            Type(0, 7, "3");
            Assert.True(Key(Keys.Enter));
            Assert.Equal("100 50.00 3 150.00", Row(0));
            Assert.Equal(3.0, Convert.ToDouble(bill.GetCurrentTB("B1").Rows[0]["SPSL"]));
            Assert.Equal(170.0, paid);
            Assert.Equal(1, reports.Last().Value);
        }

        [Fact]
        public void Discount_price_or_amount_typed_carries_the_rest_of_the_row()
        {
            Type(0, 6, "40");
            Key(Keys.Enter);
            Assert.Equal("80 40.00 1 40.00", Row(0));
            Type(0, 5, "90");
            Key(Keys.Enter);
            Assert.Equal("90 45.00 1 45.00", Row(0));
            Type(0, 7, "2");
            Key(Keys.Enter);
            Type(0, 8, "70");
            Key(Keys.Enter);
            Assert.Equal("70 35.00 2 70.00", Row(0));
            Assert.Equal(90.0, paid);
        }

        [Fact]
        public void A_price_below_the_minimum_is_refused_while_yzdj_is_set_and_taken_when_not()
        {
            List<string> shown = Boxes(delegate
            {
                Type(0, 6, "20");
                Key(Keys.Enter);
                Type(0, 5, "50");
                Key(Keys.Enter);
            });
            Assert.Equal(new[] { "售价过低，禁止销售！", "售价过低，禁止销售！" }, shown);
            Assert.Equal("100 50.00 1 50.00", Row(0));
            Assert.False(grid.IsCurrentCellInEditMode);
            Assert.DoesNotContain(reports, r => r.Value == 1);
            Type(0, 6, "abc");
            Key(Keys.Enter);
            Assert.Equal("100 50.00 1 50.00", Row(0));

            grid.yzdj = false;
            Type(0, 6, "20");
            Key(Keys.Enter);
            Assert.Equal("40 20.00 1 20.00", Row(0));
        }

        [Fact]
        public void Nothing_is_edited_on_a_saved_bill_or_outside_discount_price_quantity_and_amount()
        {
            grid.CurrentCell = grid.Rows[0].Cells[1];
            Assert.False(grid.BeginEdit(true));
            bill.TBState = 2;
            grid.CurrentCell = grid.Rows[0].Cells[7];
            Assert.False(grid.BeginEdit(true));
            Assert.Equal(7, reports.Last().Value);
        }

        [Fact]
        public void Arrows_move_among_discount_price_quantity_and_amount_and_rows()
        {
            grid.CurrentCell = grid.Rows[0].Cells[5];
            Key(Keys.Left);
            Assert.Equal(5, grid.CurrentCell.ColumnIndex);
            for (int i = 0; i < 5; i++) Key(Keys.Right);
            Assert.Equal(8, grid.CurrentCell.ColumnIndex);
            Key(Keys.Down);
            Key(Keys.Down);
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            Key(Keys.Up);
            Assert.Equal(0, grid.CurrentCell.RowIndex);
            // An arrow ends the edit it leaves, as Enter does.
            Type(0, 7, "2");
            Key(Keys.Left);
            Assert.Equal(6, grid.CurrentCell.ColumnIndex);
            Assert.Equal("100 50.00 2 100.00", Row(0));
        }

        [Fact]
        public void Function_keys_go_to_the_form_after_the_edit_ends_and_Delete_only_outside_an_edit()
        {
            grid.CurrentCell = grid.Rows[0].Cells[5];
            reports.Clear();
            Key(Keys.F4);
            Key(Keys.F5);
            Key(Keys.Delete);
            Type(0, 7, "2");
            Key(Keys.Delete);
            Assert.True(grid.IsCurrentCellInEditMode);
            Key(Keys.Add);
            Assert.Equal("2", Cell(0, 7));
            Assert.Equal(new object[] { null, Keys.F5, Keys.Delete, Keys.Add }, reports.Select(r => r.Key));
            Assert.Equal(new[] { 4, 5, 5, 5 }, reports.Select(r => r.Value));
        }

        [Fact]
        public void Moving_to_another_row_reports_its_stock_and_its_sales_hint()
        {
            grid.CurrentCell = grid.Rows[0].Cells[5];
            reports.Clear();
            Key(Keys.Down);
            Assert.Equal(new object[] { null, "限购" }, reports.Select(r => r.Key));
            Assert.Equal(new[] { 3, 2 }, reports.Select(r => r.Value));
            Key(Keys.Up);
            Assert.Null(reports.Last().Key);
        }

        [Fact]
        public void A_scan_during_an_edit_leaves_the_cell_as_it_was()
        {
            Type(0, 7, "6901");
            Assert.Equal("6901", grid.OnPosDefWndProc());
            Assert.False(grid.IsCurrentCellInEditMode);
            Assert.Equal("100 50.00 1 50.00", Row(0));
        }
    }

    // The cash drawer and the pole display as CheckoutForm drives them (KQX, ViewKX).
    public class CashDrawerTests
    {
        static CheckoutForm Till(params object[] fields)
        {
            CheckoutForm f = (CheckoutForm)FormatterServices.GetUninitializedObject(typeof(CheckoutForm));
            GC.SuppressFinalize(f);
            for (int i = 0; i < fields.Length; i += 2)
                typeof(CheckoutForm).GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, fields[i + 1]);
            return f;
        }

        static void Call(CheckoutForm f, string method, params object[] args)
        {
            typeof(CheckoutForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, args);
        }

        [Fact]
        public void Mode_2_sends_the_printer_exactly_the_bytes_QXZL_lists()
        {
            // lp as CUPS has it, writing the raw job to a file.
            string dir = Path.Combine(Path.GetTempPath(), "lp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string job = Path.Combine(dir, "job");
            File.WriteAllText(Path.Combine(dir, "lp"), "#!/bin/sh\necho \"$@\" > " + job + ".args\ncat > " + job + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "lp")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                Call(Till("yqx", true, "qxwz", 2, "qxzl", "27,112,0,60,255", "printname", "Drawer"), "KQX");
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x3C, 0xFF }, File.ReadAllBytes(job));
            Assert.Contains("-d Drawer -o raw", File.ReadAllText(job + ".args"));
        }

        [Fact]
        public void The_pole_display_shows_the_amount_and_mode_1_passes_the_drawer_command_through_its_port()
        {
            // A file stands for the serial line to the display.
            string port = Path.GetTempFileName();
            CustomerDisplay display = new CustomerDisplay(port, 9600, StopBits.One, 8);
            CheckoutForm f = Till("ykx", true, "cdplay", display, "yqx", true, "qxwz", 1, "qxzl", "27,112,0,60,255");
            Assert.Empty(BillGridTests.Boxes(() => Call(f, "ViewKX", "12.50")));
            Assert.Equal(new byte[] { 0x1B, 0x51, 0x41, 0x31, 0x32, 0x2E, 0x35, 0x30, 0x0D }, File.ReadAllBytes(port));
            Call(f, "KQX");
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x00, 0x3C, 0xFF }, File.ReadAllBytes(port).Take(5));
        }
    }
}
