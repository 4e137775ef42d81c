/*
 * Holds one flat record of 37 fields that mix integer ids, text, boolean flags and doubles.
 * Because it is a struct, assigning it copies every field, so changes made to a copy do not reach
 * the original.
 */
namespace TordaVik
{
    public struct SPRKStruct
    {
        /// <summary>
        /// spzl_id and most of the later fields match SPZLStruct by name and type.
        /// </summary>
        public int id;
        public int spzl_id;
        public string spmc;
        public string sptm;
        public string sphh;
        public bool abcl;
        public int spdi_id;
        public string spdl;
        public string spdw;
        public string spgg;
        public string bztxtime;
        public int spjg_id;
        public double kcxx;
        public double pjjj;
        /// <summary>
        /// Time-like values such as DJTime are kept as plain strings, so nothing here parses or
        /// checks them.
        /// </summary>
        public string DJTime; 
        public string spkh;
        public string spsize;
        public string sppp;
        public string jj;
        public string jytime;
        public bool jy;
        public double splsj;
        public double spdqlsj;
        public double zdlsj;
        public double hyj1;
        public bool jf; 
        public string SPZPSM;
        public string SPJGRQ;
        public bool tj;
        public double spsl;
        public double cbjhj;
        public string bztime;
        public bool rkysw;
        public string SM;
        public string sctime;
        public string spxl; 
        public int xl_id;
    }
}
