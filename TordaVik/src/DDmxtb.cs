/*
 * Holds one order detail record as a value type, and every field, including the ids, is stored as
 * a string.
 */
namespace TordaVik
{
    /// <summary>
    /// 订单明细表
    /// </summary>
    public struct DDmxtb
    {
        public string _id; 
        public string spzl_id;
        public string mc;
        public string kh;
        public string spgg;
        public string spsize; 
        public string lsj;
        public string sl;
        public string je;
        public string dd_id;
	}
}
