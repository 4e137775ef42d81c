/*
 * Holds one stock-in record as a value type, and all eleven fields, including the id, yg_id and
 * rktime, are strings.
 */
namespace TordaVik
{
    /// <summary>
    /// 入库订单表
    /// </summary>
    public struct RKDtb
    {
        public string _id;

        public string spzl_id;

        public string mc;

        public string kh;

        public string spgg;

        public string spsize;

        public string rkj;

        public string sl;

        public string je;

        public string yg_id;
        public string rktime; 
    }

}
