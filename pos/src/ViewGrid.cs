/*
 * The product picker grid of SPCZForm. Enter on a row is the pick: it reaches the KeyDown
 * handlers with the current row unchanged, instead of moving to the next row as a DataGridView
 * does by itself.
 */
using System.Windows.Forms;

namespace pos
{
    public class ViewGrid : DataGridView
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                OnKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        // Enter moves nowhere, whichever way it came to the grid.
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                return true;
            }
            return base.ProcessDataGridViewKey(e);
        }
    }
}
