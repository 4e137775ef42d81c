using System;
using System.Data.SQLite;

namespace tests
{
    // Rows the master-data tests start from, written straight into the fresh database.
    static class MasterData
    {
        // A product with one price row linked to it; returns the product id.
        public static int Product(SQLiteConnection con, string mc, string tm, double lsj, int dl = 0, int xl = 0, string kh = null)
        {
            TestDb.Exec(con, "insert into SPZL_Table (spmc,sptm,spkh,spdl_id,xl_id,abcl,DJTime) values (@p0,@p1,@p2,@p3,@p4,1,@p5)",
                mc, tm, (object)kh ?? DBNull.Value, dl, xl, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            int id = Convert.ToInt32(TestDb.Scalar(con, "select max(id) from SPZL_Table"));
            TestDb.Exec(con, "insert into SPJG_Table (SPLSJ,HYJ,SPDQZKJ,SPZDLSJ,SPJGRQ,jf,spzl_id,tj) values (@p0,@p0,@p0,@p0,@p1,0,@p2,0)",
                lsj, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), id);
            TestDb.Exec(con, "update SPZL_Table set spjg_id=(select max(id) from SPJG_Table) where id=@p0", id);
            return id;
        }

        // One stock movement of a product (sales: ckyy 2, spsl and spje negative, xsje the takings).
        public static int Move(SQLiteConnection con, int spzl_id, int ckyy, double spsl, double spje, double xsje = 0, object bill = null, string when = null)
        {
            TestDb.Exec(con, "insert into spck_table (spzl_id,spmc,sptm,spkh,CKYY,SPSL,SPJE,xsje,xscb,spqtls_id,CKDateTime) " +
                "select id,spmc,sptm,spkh,@p1,@p2,@p3,@p4,@p5,@p6,@p7 from SPZL_Table where id=@p0",
                spzl_id, ckyy, spsl, spje, xsje, ckyy == 2 ? -spje : 0, bill ?? DBNull.Value, when ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return Convert.ToInt32(TestDb.Scalar(con, "select max(id) from spck_table"));
        }
    }
}
