/*
 * The bill grid of CheckoutForm (PosSpDataGrid), bound to the bill table of postdatalibclass.
 * CheckoutForm.IniGridViewHead fixes the columns: 4 SPLSJ, 5 zk, 6 dqlsj, 7 spsl, 8 xsje, 9 sm,
 * 11 zdlsj. The cashier edits a row here: only zk, dqlsj, spsl and xsje are edited, the arrow
 * keys move between them, and the row's other values follow the edited one the way
 * CheckoutForm.ZDZKSet computes them. The grid reports to its form through updataprant.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace pos
{
    /// <summary>
    /// What index tells the form: 1 an edit ended with Enter, 2 the current row's hint (obj is
    /// its sm text, or null when it has none), 3 the current row changed, 4 F4 was pressed, 5 a
    /// key for the form (obj is the boxed Keys), 7 an edit was tried on a saved bill.
    /// </summary>
    public delegate void HandleGrid(object obj, int index);

    public class NewDataGridView : DataGridView
    {
        /// <summary>
        /// The form's bill. While its TBState is 2 the bill is saved and no cell is edited.
        /// </summary>
        public TordaVik.PosQtDataLibClass postdatalibclass;
        public event HandleGrid updataprant;
        /// <summary>
        /// True refuses a price (dqlsj) below the row's minimum price zdlsj.
        /// </summary>
        public bool yzdj = false;

        private const int SPLSJColumn = 4;
        private const int zkColumn = 5;
        private const int dqlsjColumn = 6;
        private const int spslColumn = 7;
        private const int xsjeColumn = 8;
        private const int smColumn = 9;
        private const int zdlsjColumn = 11;

        /// <summary>
        /// zk, dqlsj, spsl and xsje of the row being edited, worked out by OnCellValidating and
        /// written by OnCellEndEdit.
        /// </summary>
        private double[] editedRow = null;
        /// <summary>
        /// Set when OnCellValidating refused a price below zdlsj.
        /// </summary>
        private bool priceTooLow = false;
        private int currentRow = -1;

        private void Updata(object obj, int index)
        {
            if (updataprant != null)
            {
                updataprant(obj, index);
            }
        }

        /// <summary>
        /// A scan finished while a cell was being edited: the scanned characters are dropped, the
        /// cell keeps its value, and the text that was in the cell is returned.
        /// </summary>
        public string OnPosDefWndProc()
        {
            if (EditingControl == null) return null;
            string text = EditingControl.Text;
            CancelEdit();
            EndEdit();
            return text;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                    MoveCell(0, -1);
                    return true;
                case Keys.Right:
                    MoveCell(0, 1);
                    return true;
                case Keys.Up:
                    MoveCell(-1, 0);
                    return true;
                case Keys.Down:
                    MoveCell(1, 0);
                    return true;
                case Keys.Enter:
                    if (FinishEdit()) Updata(null, 1);
                    return true;
                case Keys.F4:
                    if (FinishEdit()) Updata(null, 4);
                    return true;
                case Keys.Delete:
                    // While a cell is edited, Delete belongs to its text.
                    if (IsCurrentCellInEditMode) break;
                    Updata(keyData, 5);
                    return true;
                case Keys.Add:
                case Keys.Divide:
                case Keys.F1:
                case Keys.F3:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                    if (FinishEdit()) Updata(keyData, 5);
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Ends the edit of the current cell. When the new value is refused, the cell gets its
        /// old value back and false is returned.
        /// </summary>
        private bool FinishEdit()
        {
            if (!IsCurrentCellInEditMode || EndEdit()) return true;
            bool tooLow = priceTooLow;
            CancelEdit();
            EndEdit();
            if (tooLow)
            {
                MessageBox.Show("售价过低，禁止销售！", "提示");
                // Mono without a window manager gives no focus back after the message.
                Focus();
            }
            return false;
        }

        /// <summary>
        /// Moves by rows and columns, staying on the rows there are and within zk to xsje.
        /// </summary>
        private void MoveCell(int rows, int columns)
        {
            if (CurrentCell == null || !FinishEdit()) return;
            int row = CurrentCell.RowIndex + rows;
            if (row < 0 || row >= RowCount) row = CurrentCell.RowIndex;
            int column = Math.Min(Math.Max(CurrentCell.ColumnIndex + columns, zkColumn), xsjeColumn);
            CurrentCell = Rows[row].Cells[column];
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (postdatalibclass != null && postdatalibclass.TBState == 2)
            {
                e.Cancel = true;
                Updata(null, 7);
                return;
            }
            if (e.ColumnIndex < zkColumn || e.ColumnIndex > xsjeColumn)
            {
                e.Cancel = true;
                return;
            }
            base.OnCellBeginEdit(e);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            editedRow = null;
            priceTooLow = false;
            if (e.Cancel || !IsCurrentCellInEditMode || e.ColumnIndex < zkColumn || e.ColumnIndex > xsjeColumn) return;
            DataGridViewCellCollection cells = Rows[e.RowIndex].Cells;
            string text = Convert.ToString(e.FormattedValue);
            if (text == Convert.ToString(cells[e.ColumnIndex].FormattedValue)) return;
            double value;
            if (!double.TryParse(text, out value))
            {
                e.Cancel = true;
                return;
            }
            double splsj = CellValue(cells[SPLSJColumn]);
            double zk = CellValue(cells[zkColumn]);
            double dqlsj = CellValue(cells[dqlsjColumn]);
            double spsl = CellValue(cells[spslColumn]);
            double xsje = CellValue(cells[xsjeColumn]);
            switch (e.ColumnIndex)
            {
                case zkColumn:
                    // The discount (a percent of SPLSJ) gives the amount, and the amount the price.
                    zk = value;
                    xsje = Math.Round(splsj * spsl * zk / 100 + 0.001, 2);
                    if (spsl != 0) dqlsj = Math.Round(xsje / spsl + 0.001, 2);
                    break;
                case dqlsjColumn:
                    dqlsj = value;
                    xsje = Math.Round(dqlsj * spsl + 0.001, 2);
                    if (splsj != 0) zk = Math.Round(dqlsj / splsj, 2) * 100;
                    break;
                case spslColumn:
                    spsl = value;
                    xsje = Math.Round(dqlsj * spsl + 0.001, 2);
                    break;
                case xsjeColumn:
                    xsje = value;
                    if (spsl != 0) dqlsj = Math.Round(xsje / spsl + 0.001, 2);
                    if (splsj != 0) zk = Math.Round(dqlsj / splsj, 2) * 100;
                    break;
            }
            if (yzdj && e.ColumnIndex != spslColumn && dqlsj < CellValue(cells[zdlsjColumn]))
            {
                priceTooLow = true;
                e.Cancel = true;
                return;
            }
            editedRow = new double[] { zk, dqlsj, spsl, xsje };
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            if (editedRow != null)
            {
                double[] values = editedRow;
                editedRow = null;
                DataGridViewRow row = Rows[e.RowIndex];
                for (int i = 0; i < values.Length; i++)
                {
                    row.Cells[zkColumn + i].Value = values[i];
                }
                // Ending the row's edit raises the bill table's RowChanged, and the library then
                // has the form refresh its totals.
                DataRowView view = row.DataBoundItem as DataRowView;
                if (view != null) view.EndEdit();
            }
            base.OnCellEndEdit(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (CurrentCell == null)
            {
                currentRow = -1;
                return;
            }
            if (CurrentCell.RowIndex == currentRow) return;
            currentRow = CurrentCell.RowIndex;
            Updata(null, 3);
            RowHint();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (CurrentCell != null) RowHint();
        }

        private void RowHint()
        {
            string sm = Convert.ToString(Rows[CurrentCell.RowIndex].Cells[smColumn].Value);
            Updata(string.IsNullOrEmpty(sm) ? null : sm, 2);
        }

        private static double CellValue(DataGridViewCell cell)
        {
            double value = 0;
            double.TryParse(Convert.ToString(cell.Value), out value);
            return value;
        }
    }
}
