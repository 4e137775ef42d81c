/*
 * The signed-in cashier. CheckoutForm.SetYGH fills it from the sign-in dialog's result.
 */
namespace pos
{
    public class Cashier
    {
        /// <summary>
        /// LSH_Table.ygh, the employee number: printed on the receipt, shown in the status bar
        /// and put at the end of every bill number.
        /// </summary>
        public string EmployeeNo;
        /// <summary>
        /// LSH_Table.ygmc.
        /// </summary>
        public string CashierName;
        public int CashierId;
        /// <summary>
        /// LSH_Table.ind: the bill-number sequence row and the yg_id stored with every bill line.
        /// </summary>
        public int order;
        public int PermissionLevel;
    }
}
