/*
 * Holds one order record as a value type whose fields, including the id and the order number, are
 * all strings.
 */
namespace TordaVik
{
    /// <summary>
    /// 订单表
    /// </summary>
    public struct DDtb
    {
        public string _id;
        /// <summary>
        /// 订单号
        /// </summary>
        public string ddh;
        public string ddtime;
        public string xsy_id;
        public string stat;
        public string sm;
    }
}
