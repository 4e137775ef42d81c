using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using TordaVik;
using Xunit;

namespace tests.Library
{
    // Rows for the report tests, made through the library's own goods-in and till calls.
    static class ReportData
    {
        public static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

        public static double N(object value) { return Convert.ToDouble(value); }

        public static DataRow[] Rows(DataTable table) { return table.Rows.Cast<DataRow>().ToArray(); }

        public static DataRow Row(DataTable table, string column, object value)
        {
            return Rows(table).Single(r => Convert.ToString(r[column]) == Convert.ToString(value));
        }

        // A product with its price row and opening stock (kc at average cost), as goods-in writes them.
        public static int Product(SQLiteConnection con, string mc, string tm, double lsj, double cost, double kc,
            int dl_id = 0, bool abcl = false, double dqlsj = 0)
        {
            SPRKClass sprk = new SPRKClass { con = con };
            SPRKStruct sp = new SPRKStruct { spmc = mc, sptm = tm, spkh = "K" + tm, splsj = lsj, spdqlsj = dqlsj, spdi_id = dl_id, abcl = abcl };
            Assert.Equal(1, sprk.SetSPJG_Table(sp));
            sp.spjg_id = sprk.GetNewSPJGid();
            Assert.Equal(1, sprk.SetSPZL(sp));
            sp.spzl_id = sprk.GetNewSPZLid();
            sp.pjjj = cost;
            Assert.True(sprk.InsternullSPCK(sp, kc) > 0);
            return sp.spzl_id;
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
