/*
 * Groups ten integer fields under short names with no behaviour; each field defaults to zero.
 */
namespace TordaVik
{
    public struct HYexeclStruct
    {
        public int hykh;
        public int name;
        public int addree;
        public int phone;
        public int sr;
        public int zk;
        public int kdl;
        public int jf;
        public int sm;
        public int zt;
    }
}
