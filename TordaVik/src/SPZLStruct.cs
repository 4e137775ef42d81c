/*
 * Holds 18 fields, and every field except kc also appears in SPRKStruct with the same name and
 * type; as a struct it is copied on assignment.
 */
namespace TordaVik
{
    public struct SPZLStruct
    {
        public int spzl_id;
        public string spmc;
        public string sptm;
        public string sphh;
        public int spdi_id;
        public string spdw;
        public string spgg;
        public int spjg_id;
        public double pjjj;
        public double splsj;
        public double spdqlsj;
        public double zdlsj;
        public double hyj1;
        public bool jf;
        public string SPZPSM;
        public bool tj;
        public double kc;
        public string SM;
    }
}
