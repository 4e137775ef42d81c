/*
 * Drives the till's bill grid with real key-down messages and the form's F-key handler, on a fresh
 * database with two scanned products, then reads back the shown cells, the saved bill table and
 * the labels. Each test gets its own instance, so the constructor rebuilds the database and the
 * till every time. Open is called again mid-test after a setting changes, since the new till must
 * be opened while the setting is in force. Type calls F2 to reach column 5, steps right with Key
 * and fills the editor's text, so the commit is left to whatever key the test sends next.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using pos;
using Xunit;

namespace tests
{
    // The editing rules of the till's bill grid (PosSpDataGrid), keyed as the window delivers keys.
    // Controls need an X display under Mono (xvfb-run).
    public class BillGridTests
    {
        /// <summary>
        /// Both fields are replaced by each Open, so after a second Open every helper works on the
        /// new till.
        /// </summary>
        CheckoutForm f;
        NewDataGridView grid;

        public BillGridTests() { Open(); }

        // A shirt (row 0: list price 50, minimum 30, 10 in stock) and a cola with a sales hint
        // (row 1: 20, 5 in stock) scanned on a new till.
        void Open()
        {
            SQLiteConnection con = TestDb.Fresh();
            // The fifth argument is stock: row 0 gets 10 and row 1 gets 5, the figures SPKC shows
            // when the cursor moves between rows.
            TillJobs.Product(con, "衬衫", "6902", 50, 10);
            TillJobs.Product(con, "可乐", "6901", 20, 5);
            // SPZDLSJ is the floor of 30 that the price test runs into; SPZPSM gives product 2 the
            // text that makes the grid show its sales-hint message.
            TestDb.Exec(con, "update SPJG_Table set SPZDLSJ=30 where spzl_id=1; update SPJG_Table set SPZPSM='限购' where spzl_id=2");
            f = TillJobs.Pos(con);
            TillJobs.Scan(f, "6902");
            TillJobs.Scan(f, "6901");
            grid = (NewDataGridView)TillJobs.Grid(f);
        }

        // A key as the window delivers it, to the grid or to its cell editor.
        bool Key(Keys key)
        {
            // 0x100 is the Windows key-down message; the grid gets it as PreProcessMessage would,
            // and the return value says whether the grid took the key.
            Message m = Message.Create(IntPtr.Zero, 0x100, (IntPtr)key, IntPtr.Zero);
            return grid.PreProcessMessage(ref m);
        }

        // F2 puts the cursor on column 5 of the current row.
        void F2(int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            f.F1_F12Handle(Keys.F2);
        }

        // F2, then the arrows and typing.
        void Type(int row, int column, string text)
        {
            F2(row);
            while (grid.CurrentCell.ColumnIndex < column) Key(Keys.Right);
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = text;
        }

        string SPKC() { return ((ToolStripItem)TillJobs.Field(f, "SPKCLab")).Text; }

        /// <summary>
        /// Columns 5 to 8 read as discount, price, quantity and amount, so "100 50.00 3 150.00" is
        /// full price 50 times 3.
        /// </summary>
        string Row(int row) { return string.Join(" ", new[] { 5, 6, 7, 8 }.Select(c => TillJobs.Cell(f, row, c))); }

        [Fact]
        public void Quantity_typed_after_F2_gives_the_amount_the_bill_saves_and_the_total()
        {
            Type(0, 7, "3");
            Assert.True(Key(Keys.Enter));
            Assert.Equal("100 50.00 3 150.00", Row(0));
            Assert.Equal(3.0, Convert.ToDouble(f.postdatalibclass.GetCurrentTB(null).Rows[0]["SPSL"]));
            // The total is the 150 just committed plus row 1's 20.
            Assert.Equal("170.00", TillJobs.Text(f, "SSlab"));
        }

        [Fact]
        public void Discount_price_or_amount_typed_carries_the_rest_of_the_row()
        {
            Type(0, 6, "40");
            Key(Keys.Enter);
            // A price of 40 on a list price of 50 gives discount 80; with quantity 1 the amount
            // equals the price.
            Assert.Equal("80 40.00 1 40.00", Row(0));
            Type(0, 5, "90");
            Key(Keys.Enter);
            // A discount of 90 sets the price from the list price, 50 × 0.9 = 45.
            Assert.Equal("90 45.00 1 45.00", Row(0));
            Type(0, 7, "2");
            Key(Keys.Enter);
            Type(0, 8, "70");
            Key(Keys.Enter);
            // An amount of 70 over quantity 2 gives price 35 and discount 35 / 50 = 70.
            Assert.Equal("70 35.00 2 70.00", Row(0));
            // 70 plus row 1's 20.
            Assert.Equal("90.00", TillJobs.Text(f, "SSlab"));
        }

        [Fact]
        public void A_price_below_the_minimum_is_refused_and_taken_when_NJDJ_lifts_the_minimum()
        {
            var shown = TillJobs.Run(delegate
            {
                Type(0, 6, "20");
                Key(Keys.Enter);
                Type(0, 5, "50");
                Key(Keys.Enter);
            });
            // A price of 20 and a discount of 50, which means a price of 25, both fall under the
            // floor of 30, so each brings the same message box and the row keeps its values.
            Assert.Equal(new[] { "售价过低，禁止销售！", "售价过低，禁止销售！" }, shown);
            Assert.Equal("100 50.00 1 50.00", Row(0));
            Assert.False(grid.IsCurrentCellInEditMode);
            Type(0, 6, "abc");
            Key(Keys.Enter);
            Assert.Equal("100 50.00 1 50.00", Row(0));

            // The minimum is lifted only for a till opened while NJDJ is set, so a new database
            // and till are built inside WithSet, and Set.xml is put back afterwards.
            TillJobs.WithSet(Open, "NJDJ", 1);
            Type(0, 6, "20");
            Key(Keys.Enter);
            // With the floor lifted, 20 is taken and the discount follows as 20 / 50 = 40.
            Assert.Equal("40 20.00 1 20.00", Row(0));
        }

        [Fact]
        public void Nothing_is_edited_on_a_saved_bill_or_outside_discount_price_quantity_and_amount()
        {
            grid.CurrentCell = grid.Rows[0].Cells[1];
            // Column 1 is outside columns 5 to 8, so the editor does not open even on an unsaved
            // bill.
            Assert.False(grid.BeginEdit(true));
            // What saving the bill leaves.
            f.postdatalibclass.TBState = 2;
            grid.CurrentCell = grid.Rows[0].Cells[7];
            // Quantity is otherwise editable, so this refusal comes from TBState 2 alone, and the
            // grid's hint label says why.
            Assert.False(grid.BeginEdit(true));
            Assert.Equal("流水单列表已保存,如需更改请按退货处理", TillJobs.Text(f, "DataGridTS"));
        }

        [Fact]
        public void Arrows_move_among_discount_price_quantity_and_amount_and_rows()
        {
            F2(0);
            Key(Keys.Left);
            // Left at column 5 stays there and five Rights stop at 8, so the cursor is held inside
            // the editable columns.
            Assert.Equal(5, grid.CurrentCell.ColumnIndex);
            for (int i = 0; i < 5; i++) Key(Keys.Right);
            Assert.Equal(8, grid.CurrentCell.ColumnIndex);
            Key(Keys.Down);
            Key(Keys.Down);
            // Two Downs on a two-row bill stop at row 1.
            Assert.Equal(1, grid.CurrentCell.RowIndex);
            Key(Keys.Up);
            Assert.Equal(0, grid.CurrentCell.RowIndex);
            // An arrow ends the edit it leaves, as Enter does.
            Type(0, 7, "2");
            Key(Keys.Left);
            Assert.Equal(6, grid.CurrentCell.ColumnIndex);
            // Left commits the pending quantity 2, so the amount doubles to 100.
            Assert.Equal("100 50.00 2 100.00", Row(0));
        }

        [Fact]
        public void Function_keys_go_to_the_till_after_the_edit_ends_and_Delete_only_outside_an_edit()
        {
            Type(0, 7, "2");
            Key(Keys.Delete);
            // Inside the editor Delete only acts on the text, so the row stays and the edit is
            // still open.
            Assert.True(grid.IsCurrentCellInEditMode);
            Key(Keys.F7);
            // F7 through the grid ends the edit and reaches the till, which holds the bill and
            // empties the grid; the direct F7 then recalls it with the quantity 2 the edit
            // committed.
            Assert.Equal(0, grid.RowCount);
            f.F1_F12Handle(Keys.F7);
            Assert.Equal("100 50.00 2 100.00", Row(0));
            grid.CurrentCell = grid.Rows[0].Cells[5];
            Key(Keys.Delete);
            // Outside an edit Delete removes the current row, leaving one.
            Assert.Equal(1, grid.RowCount);
        }

        [Fact]
        public void Moving_to_another_row_shows_its_stock_and_its_sales_hint()
        {
            F2(0);
            Key(Keys.Down);
            // Row 1 shows its stock of 5 and, since SPZPSM is set, the sales-hint message in place
            // of the usual F2 prompt.
            Assert.Equal(new[] { "5", "注意:商品有销售提示!" }, new[] { SPKC(), TillJobs.Text(f, "DataGridTS") });
            Key(Keys.Up);
            Assert.Equal(new[] { "10", "按F2键进入单品修改！用↑↓←→键修改数量、售价、折扣、小计" }, new[] { SPKC(), TillJobs.Text(f, "DataGridTS") });
        }

        [Fact]
        public void A_scan_during_an_edit_leaves_the_cell_as_it_was_and_goes_to_the_barcode_box()
        {
            Type(0, 7, "6");
            foreach (char c in "6901")
                TillJobs.Call(f, "DefWndProc", Message.Create(f.Handle, 0x466, (IntPtr)c, IntPtr.Zero));
            TillJobs.Call(f, "DefWndProc", Message.Create(f.Handle, 0x465, IntPtr.Zero, IntPtr.Zero));
            Assert.False(grid.IsCurrentCellInEditMode);
            // The 6 typed into the editor is dropped rather than committed, so the quantity stays
            // 1.
            Assert.Equal("100 50.00 1 50.00", Row(0));
            Assert.Equal("6901", TillJobs.Text(f, "SPTMBox"));
        }
    }
}
