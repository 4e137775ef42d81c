using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TordaVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    // A fresh PosDB.db beside the test exe, made from the shipped schema, for each test;
    // the calls and reads the tests share, and the rows they start from.
    public static class TestDb
    {
        public static string DbPath { get { return Path.Combine(Application.StartupPath, "PosDB.db"); } }

        public static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

        public static SQLiteConnection Fresh()
        {
            SQLiteConnection.ClearAllPools();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            File.Delete(DbPath);
            SQLiteConnection con = new SQLiteConnection("Data Source=" + DbPath + ";Pooling=TRUE");
            con.Open();
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Application.StartupPath, "PosDB.sql")), con))
                cmd.ExecuteNonQuery();
            return con;
        }

        public static void Exec(SQLiteConnection con, string sql, params object[] values)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(SQLiteConnection con, string sql, params object[] values)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public static long Count(SQLiteConnection con, string where, params object[] values)
        {
            return Convert.ToInt64(Scalar(con, "select count(*) from " + where, values));
        }

        public static double N(object value) { return Convert.ToDouble(value); }

        public static DataRow[] Rows(DataTable table) { return table.Rows.Cast<DataRow>().ToArray(); }

        public static DataRow Row(DataTable table, string column, object value)
        {
            return Rows(table).Single(r => Convert.ToString(r[column]) == Convert.ToString(value));
        }

        // kc, kcje, pjjj as KCVIEW shows them; null when the product has no ledger rows.
        public static double[] Kc(SQLiteConnection con, int spzl_id)
        {
            using (SQLiteCommand cmd = new SQLiteCommand("select kc,kcje,pjjj from KCVIEW where spzl_id=@p", con))
            {
                cmd.Parameters.AddWithValue("@p", spzl_id);
                using (SQLiteDataReader r = cmd.ExecuteReader())
                    return r.Read() ? new[] { Convert.ToDouble(r[0]), Convert.ToDouble(r[1]), Convert.ToDouble(r[2]) } : null;
            }
        }

        // A product (item number "H"+tm, style "K"+tm) with its price row, as goods-in writes them; member,
        // current and lowest price are lsj unless dqlsj is given. With a cost or a stock it gets its opening
        // stock row (kc at that cost). Returns the product id.
        public static int Product(SQLiteConnection con, string mc, string tm, double lsj, double cost = 0, double kc = 0,
            int dl = 0, bool abcl = false, double dqlsj = 0, int xl = 0)
        {
            SPRKClass rk = new SPRKClass { con = con };
            SPRKStruct sp = new SPRKStruct { spmc = mc, sptm = tm, sphh = "H" + tm, spkh = "K" + tm, splsj = lsj, spdqlsj = dqlsj, spdi_id = dl, xl_id = xl, abcl = abcl };
            Assert.Equal(1, rk.SetSPZL(sp));
            sp.spzl_id = rk.GetNewSPZLid();
            Assert.Equal(1, rk.SetSPJG_Table(sp));
            sp.spjg_id = rk.GetNewSPJGid();
            Assert.Equal(1, rk.SetSPZLForSPJGid(sp.spzl_id, sp.spjg_id));
            sp.pjjj = cost;
            if (cost != 0 || kc != 0)
                Assert.True(rk.InsternullSPCK(sp, kc) > 0);
            return sp.spzl_id;
        }

        // One ledger row of a product written as given (sales: ckyy 2, spsl and spje negative, xsje the takings).
        public static int Move(SQLiteConnection con, int spzl_id, int ckyy, double spsl, double spje, double xsje = 0, object bill = null, string when = null)
        {
            Exec(con, "insert into spck_table (spzl_id,spmc,sptm,spkh,CKYY,SPSL,SPJE,xsje,xscb,spqtls_id,CKDateTime) " +
                "select id,spmc,sptm,spkh,@p1,@p2,@p3,@p4,@p5,@p6,@p7 from SPZL_Table where id=@p0",
                spzl_id, ckyy, spsl, spje, xsje, ckyy == 2 ? -spje : 0, bill ?? DBNull.Value, when ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return Convert.ToInt32(Scalar(con, "select max(id) from spck_table"));
        }

        // One stock-in line the way the goods-in sheet posts it.
        public static int In(SQLiteConnection con, int spzl_id, double sl, double cbjhj, string date, int ghs_id = 0, int rkd_id = 0)
        {
            SPRKClass rk = new SPRKClass { con = con };
            rk.GetCurrentTB();
            SPRKStruct s = new SPRKStruct();
            rk.GetSPZLAndJG(spzl_id, null, ref s);
            s.spsl = sl;
            s.cbjhj = cbjhj;
            rk.InsertTempTable(s);
            return rk.SPRK(1, ghs_id, "RK" + date, date, rkd_id);
        }

        // One movement line, entered in the order APPVisterClass.AutoJZ uses; the caller posts it with SPCKForTB.
        public static SPCKRKClass Sheet(SQLiteConnection con, int spzl_id, double sl, double cbjhj, double spdqlsj)
        {
            SPCKRKClass ck = new SPCKRKClass(spzl_id, con);
            ck.GetTempTable();
            ck.GetSPZL(null);
            double kc = 0, pjjj = 0;
            ck.GetKCAndPJJJ(ref kc, ref pjjj);
            SPRKStruct s = new SPRKStruct();
            ck.Inisprkdata(ref s);
            s.spzl_id = spzl_id; s.spmc = ck.spmc; s.sptm = ck.sptm; s.sphh = ck.sphh; s.spkh = ck.spkh;
            s.spsl = sl; s.cbjhj = cbjhj; s.pjjj = pjjj; s.spdqlsj = spdqlsj;
            ck.InsertTempTable(s, kc);
            return ck;
        }

        // One bill at the till, in CheckoutForm's order: IniQTLSTable, bill number from DDid,
        // ClearQTLSTable, GetCurrentTB, one InsertQDLSTable per line (spzl_id, quantity pairs),
        // then QTLStoSPQTXSAndCKTable with the bill total as paid in cash. Returns the bill id.
        public static int Sell(SQLiteConnection con, int yg_id, int hy_id, out string lsdh, params double[] lines)
        {
            PosQtDataLibClass pos = new PosQtDataLibClass { con = con };
            pos.IniQTLSTable();
            lsdh = DateTime.Now.ToString("yyyyMMdd") + pos.DDid(yg_id).ToString().PadLeft(6, '0') + "-" + yg_id.ToString().PadLeft(2, '0');
            pos.ClearQTLSTable();
            DataTable bill = pos.GetCurrentTB(lsdh);
            for (int i = 0; i < lines.Length; i += 2)
                Assert.True(pos.InsertQDLSTable((int)lines[i], hy_id, lines[i + 1], lsdh, yg_id, 1, false) > 0);
            double ys = Rows(bill).Sum(r => N(r["xsje"]));
            int id = pos.QTLStoSPQTXSAndCKTable(lsdh, yg_id, hy_id, 2, 0, ys, ys, 0, 0, "前台零售", ys, 0);
            Assert.True(id > 0);
            return id;
        }

        public static int Sell(SQLiteConnection con, params double[] lines)
        {
            string lsdh;
            return Sell(con, 1, 0, out lsdh, lines);
        }

        // Returns one line of an earlier bill, as THHForm and CheckoutForm do in return mode.
        public static int Return(SQLiteConnection con, int spqtxs_id, int spzl_id)
        {
            PosQtDataLibClass pos = new PosQtDataLibClass { con = con };
            pos.IniQTLSTable();
            pos.ClearQTLSTable();
            DataTable bill = pos.GetCurrentTB("TH" + spqtxs_id);
            int ckid = Rows(new XSClass { con = con }.GetLSMXTB(spqtxs_id)).Where(r => N(r["spzl_id"]) == spzl_id).Select(r => Convert.ToInt32(r["id"])).First();
            Assert.True(pos.InsterTHToQTTempTB(ckid, "TH" + spqtxs_id, 0, 1));
            double ss = Rows(bill).Sum(r => N(r["xsje"]));
            int id = pos.THtoSPQTXSAndCKTable("TH" + spqtxs_id, 1, 0, 6, spqtxs_id, ss, ss, 0, 0, null, ss, 0);
            Assert.True(id > 0);
            return id;
        }
    }
}
