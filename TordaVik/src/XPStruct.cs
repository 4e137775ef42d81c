/*
 * Holds one record of fourteen string fields. Nothing here parses or checks them, so any number or
 * time stays as raw text.
 */
namespace TordaVik
{
    public struct XPStruct
    {
        public string lsdh;
        public string time;
        public string ygh;
        public string yj;
        public string ss;
        public string xj;
        public string yl;
        public string kf;
        public string dj;
        public string zl;
        public string hykh;
        public string bcjf;
        public string kyjf;
        public string kye;
    }
}
