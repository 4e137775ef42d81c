/*
 * Reads and writes XSY_Table and the related sales tables through an SQLite connection that the
 * caller supplies in con. GetCurrentTB fills a cached table, and the GetYGH, GetMC, GetID and
 * GetSM accessors read rows of that cache by index, so they only see data after GetCurrentTB has
 * run. Insert, update and delete calls run parameterised commands and report success as a row
 * count or a flag. GetMXTB and GetMXHJ build a detail list and a total from SPCK_Table for one id
 * and date range, matched through rows that InsterXSYXS records. Nearly every method catches all
 * exceptions and returns 0, null or false instead of throwing.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TordaVik
{
    public class XSYClass
    {
        /// <summary>
        /// The class never opens, closes or disposes this connection, so the caller owns its
        /// lifetime and must assign it before any method runs.
        /// </summary>
        public SQLiteConnection con;
        /// <summary>
        /// Cache filled by GetCurrentTB and read by the index accessors; the same object is
        /// returned to callers, so a later refresh changes what they hold.
        /// </summary>
        private DataTable xsy_table = new DataTable();
        private DataTable xsymx_table = new DataTable();
        private DataTable xsygh_table = new DataTable();

        /// <summary>
        /// Clearing first stops rows piling up across calls; on a failed query the cache is left
        /// empty and null is returned, so the accessors then return null or 0.
        /// </summary>
        public DataTable GetCurrentTB()
        {
            xsy_table.Clear();
            try
            {
                string sql = string.Format("SELECT id,mc,xsgh,sm  from XSY_Table");
                SQLiteDataAdapter ada = new SQLiteDataAdapter(sql, con);
                ada.Fill(xsy_table);
                return xsy_table;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        public string GetYGH(int r)
        {
            // With three cached rows, r = 3 gives null here rather than throwing.
            if (r < xsy_table.Rows.Count)
            {
                return xsy_table.Rows[r]["xsgh"].ToString();
            }
            else
            {
                return null;
            }
        }
        public string GetMC(int r)
        {
            if (r < xsy_table.Rows.Count)
            {
                return xsy_table.Rows[r]["mc"].ToString();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Out of range yields 0, which callers cannot tell apart from a stored id of 0.
        /// </summary>
        public int GetID(int r)
        {
            if (r < xsy_table.Rows.Count)
            {
                return Convert.ToInt32(xsy_table.Rows[r]["id"]);
            }
            else
            {
                return 0;
            }
        }
        public string GetSM(int r)
        {
            if (r < xsy_table.Rows.Count)
            {
                return xsy_table.Rows[r]["sm"].ToString();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns 1 when a row went in, otherwise 0, including on any exception; the xsyh argument
        /// is stored in column xsgh.
        /// </summary>
        public int InsertXSY(string xsyh, string mc, string sm, string kl)
        {
            try
            {
                string xssql = "INSERT INTO XSY_Table (mc,xsgh,sm,kl) VALUES (@mc,@xsgh,@sm,@kl)";
                using (SQLiteCommand cmd = new SQLiteCommand(xssql, con))
                {
                    cmd.Parameters.Add("@mc", DbType.String, 50, "mc").Value = mc;
                    cmd.Parameters.Add("@xsgh", DbType.String, 50, "xsgh").Value = xsyh;
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    cmd.Parameters.Add("@kl", DbType.String, 50, "kl").Value = kl;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }

                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the number of rows changed, so 0 means either that no row has this id or that
        /// the command failed.
        /// </summary>
        public int SetXSY(int id, string xsyh, string mc, string sm, string kl)
        {
            try
            {
                string xssql = "update XSY_Table set mc=@mc,xsgh=@xsgh,sm=@sm,kl=@kl where id=@id ";
                using (SQLiteCommand cmd = new SQLiteCommand(xssql, con))
                {
                    cmd.Parameters.Add("@mc", DbType.String, 50, "mc").Value = mc;
                    cmd.Parameters.Add("@xsgh", DbType.String, 50, "xsgh").Value = xsyh;
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    cmd.Parameters.Add("@kl", DbType.String, 50, "kl").Value = kl;
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;
                    int r = cmd.ExecuteNonQuery();
                    return r;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        public int DelXSY(int id)
        {
            try
            {
                string sql = string.Format("PRAGMA foreign_keys=1;delete from XSY_Table where id={0};", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                {
                    int r = cmd.ExecuteNonQuery();
                    return r;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Each result row has xssl (quantity), je (amount), sj (unit price), lsd (a reference
        /// text) and zk (the ratio of amount to list value). SPCK_Table.id is among the group-by
        /// columns, so every SPCK_Table row forms its own group. Example: SPSL = -3, xsje = 45,
        /// SPLSJ = 20 gives xssl 3, je 45, sj -45/-3 = 15, zk -45/-60 = 0.75. lsd is QTLSH unless
        /// that equals 'thh', in which case SPCK_Table.SM is used. Zero divisors give 0.
        /// </summary>
        public DataTable GetMXTB(string startdate, string enddate, int xsyid)
        {
            xsymx_table.Clear();
            try
            {
                string sql = @"SELECT SPZLAndSPJG.spmc  ,sum([SPSL])*(-1) as  [xssl] ,SUM(-[xsje])*(-1) as [je] ,(case when(sum([SPSL])=0) then 0 else SUM(-[xsje])/sum([SPSL]) end )  as [sj] ,(case when ((select  SPQTXS_Table.QTLSH from   SPQTXS_Table  where SPQTXS_Table.id=SPCK_Table.spqtls_id)='thh') then SPCK_Table.SM else (select  SPQTXS_Table.QTLSH from  SPQTXS_Table  where SPQTXS_Table.id=SPCK_Table.spqtls_id) end) as [lsd] ,(case when (SUM(SPZLAndSPJG.SPLSJ*SPSL)=0) then 0 else SUM(-[xsje])/SUM(SPZLAndSPJG.SPLSJ*SPSL) end) as [zk] FROM [SPCK_Table] inner join SPZLAndSPJG on SPZLAndSPJG.id=SPCK_Table.SPZL_id   inner  join SPQTXS_Table on SPQTXS_Table.id=SPCK_Table.spqtls_id   inner join XSYXS_Table on XSYXS_Table.spqtxs_id=SPCK_Table.spqtls_id where XSYXS_Table.xstime between @startdate and @enddate and XSYXS_Table.xsy_id=@xsyid group by [SPZL_id],SPZLAndSPJG.spmc,SPCK_Table.spqtls_id,SPQTXS_Table.yg_id,SPQTXS_Table.id     ,SPZLAndSPJG.id,SPCK_Table.id ,SPCK_Table.SM ,SPCK_Table.CKDateTime,SPCK_Table.YGH_id order by SPZLAndSPJG.id,SPCK_table.spqtls_id ";
                SQLiteDataAdapter ada = new SQLiteDataAdapter(sql, con);
                ada.SelectCommand.Parameters.AddWithValue("@startdate", startdate);
                // The end date is extended to its last second so that BETWEEN covers the whole end
                // day, matching the "yyyy-MM-dd HH:mm:ss" text that InsterXSYXS writes into
                // xstime.
                ada.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                ada.SelectCommand.Parameters.AddWithValue("@xsyid", xsyid.ToString());
                ada.Fill(xsymx_table);
                return xsymx_table;
            }
            catch (Exception e)
            {
                return null;
            }
        }
        public double GetMXHJ(string startdate, string enddate, int xsyid)
        {
            double je = 0;
            try
            {
                // The inner query totals xsje for each SPQTXS_Table row, and the outer sum adds
                // those totals over the matching XSYXS_Table rows. An SPQTXS_Table row linked by
                // two XSYXS_Table rows in range is therefore counted twice.
                string sql = @"SELECT sum((SELECT SUM(-SPCK_Table.[xsje])*(-1) FROM SPCK_Table  where SPCK_Table.spqtls_id = SPQTXS_Table.id)) as [je]   FROM SPQTXS_Table inner join XSYXS_Table on SPQTXS_Table.id=XSYXS_Table.spqtxs_id where XSYXS_Table.xstime between @startdate and @enddate and XSYXS_Table.xsy_id=@xsyid ";
                using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                {
                    cmd.Parameters.AddWithValue("@startdate", startdate);
                    cmd.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                    cmd.Parameters.AddWithValue("@xsyid", xsyid.ToString());
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (!dr.HasRows)
                    {
                        dr.Close();
                        return 0;
                    }
                    // An aggregate query returns a single row, so the loop reads once; a NULL sum,
                    // as with no matching rows, becomes 0.
                    while (dr.Read())
                    {
                        je = dr["je"] == DBNull.Value ? 0 : Convert.ToDouble(dr["je"]);
                    }
                    dr.Close();
                    return je;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// An empty table comes back as null, the same as an error, so callers have to check for
        /// null in both cases.
        /// </summary>
        public DataTable GetXSYGH()
        {
            try
            {
                xsygh_table.Clear();
                string sql = string.Format("SELECT * FROM XSY_Table  ");
                SQLiteDataAdapter ada = new SQLiteDataAdapter(sql, con);
                ada.Fill(xsygh_table);
                if (xsygh_table.Rows.Count > 0)
                {
                    return xsygh_table;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
        /// <summary>
        /// Links one SPQTXS_Table row to an id with the current time as xstime; unlike the other
        /// methods, a failure is also shown to the user in a message box before false is returned.
        /// </summary>
        public bool InsterXSYXS(int xsy_id, int qtls_id, double ss, string xsygh)
        {
            try
            {
                string xssql = "INSERT INTO XSYXS_Table (spqtxs_id,xstime,xsy_id,xsygh,ss)  VALUES (@spqtxs_id,@xstime,@xsy_id,@xsygh,@ss)";
                using (SQLiteCommand cmd = new SQLiteCommand(xssql, con))
                {
                    cmd.Parameters.Add("@spqtxs_id", DbType.Int32, 4, "spqtxs_id").Value = qtls_id;
                    // The value is formatted as text so that the date-range string comparisons in
                    // GetMXTB and GetMXHJ line up with it.
                    cmd.Parameters.Add("@xstime", DbType.DateTime, 4, "xstime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@xsy_id", DbType.Int32, 4, "xsy_id").Value = xsy_id;
                    cmd.Parameters.Add("@xsygh", DbType.String, 50, "xsygh").Value = xsygh;
                    cmd.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "提示！");
                return false;
            }
        }
        /// <summary>
        /// Errors are swallowed and nothing is returned, so a caller cannot tell whether any row
        /// changed.
        /// </summary>
        public void SetIMG(int id, int img)
        {
            try
            {
                string sql = "update XSY_Table set img=@img where id=@id ";
                using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                {
                    cmd.Parameters.Add("@img", DbType.Int32, 4, "img").Value = img;
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {

            }

        }
        /// <summary>
        /// The id goes straight into the SQL text, and only the first row read is used.
        /// </summary>
        public int GetIMG(int id)
        {
            try
            {
                // Returns 0 when the row is missing, when img is NULL, and also on error.
                int img = 0;
                string sql = string.Format("select img from XSY_Table where id={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                {
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (!dr.HasRows)
                    {
                        dr.Close();
                        return 0;
                    }
                    if (dr.Read())
                    {
                        img = dr["img"] == DBNull.Value ? 0 : Convert.ToInt32(dr["img"]);
                    }
                    dr.Close();
                    return img;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns null when no row matches or on error; a NULL mc becomes an empty string because
        /// DBNull.ToString() yields "".
        /// </summary>
        public string GetXSYMC(int id)
        {
            try
            {
                string img = null;
                string sql = string.Format("select mc from XSY_Table where id={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                {
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    if (!dr.HasRows)
                    {
                        dr.Close();
                        return null;
                    }
                    // Only the first matching row is read; any further rows are ignored.
                    if (dr.Read())
                    {
                        img = dr["mc"].ToString();
                    }
                    dr.Close();
                    return img;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
