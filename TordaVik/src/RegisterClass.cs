/*
 * Reads and writes rows of the LSH_Table and SPCK_Table tables of a SQLite database through a
 * connection that the caller supplies. GetYGH loads all LSH_Table rows into a shared DataTable,
 * and GetYGid turns a row position in that table into its ind key. That key is then passed to the
 * single-column getters and setters, which treat 0 as "no record". The database calls catch their
 * own exceptions and report failure as null, false or 0 instead of throwing. Two private checks
 * follow: one queries a SoftKey object and one counts SPCK_Table rows, and JCZB exposes the
 * second.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;

namespace TordaVik
{
    public class RegisterClass
    {
        /// <summary>
        /// Opened and owned by the caller. The reader-based methods need it open before they run;
        /// the adapter Fill calls open and close it themselves when it is closed.
        /// </summary>
        public SQLiteConnection con;
        /// <summary>
        /// Shared between GetYGH, which refills it, and GetYGid, which reads it by row position.
        /// The same instance is returned to callers, so a later GetYGH call changes rows that were
        /// already handed out.
        /// </summary>
        DataTable lsh_table = new DataTable();
        /// <summary>
        /// Returns null both when the table has no rows and when the query fails, so the caller
        /// cannot tell the two apart.
        /// </summary>
        public DataTable GetYGH()
        {
            try
            {
                // Clear drops only the rows and keeps the columns from the previous fill, so Fill
                // adds fresh rows instead of appending to old ones.
                lsh_table.Clear();
                lsh_table.Clear();
                // The CASE turns qx values 0, 1 and 2 into fixed text labels in the computed
                // qxtext column. Any other qx value matches no branch and yields NULL there.
                string sql_str = string.Format(@"SELECT  [ygh],[ygmc],[ygkl],[ind]  ,case when LSH_Table.[qx]=0 then '前台操作' when LSH_Table.[qx]=1 then '前、后台全部权限操作' when LSH_Table.[qx]=2 then '前台操作、后台查询' end as [qxtext] FROM [LSH_Table] ");
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql_str, con);
                adapter.Fill(lsh_table);
                if (lsh_table.Rows.Count > 0)
                {
                    return lsh_table;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Valid only after GetYGH has filled lsh_table; selrow is a row position, so with 3 rows
        /// loaded a selrow of 3 gives 0. Deleted or detached rows also give 0, which is the value
        /// the lookup methods below reject as "no record".
        /// </summary>
        public int GetYGid(int selrow)
        {
            if (lsh_table.Rows.Count <= selrow)
            {
                return 0;
            }
            if (lsh_table.Rows[selrow].RowState == DataRowState.Deleted || lsh_table.Rows[selrow].RowState == DataRowState.Detached)
            {
                return 0;
            }
            return Convert.ToInt32(lsh_table.Rows[selrow]["ind"]);
        }

        /// <summary>
        /// Returns true and the ygmc of the row whose ind equals id. A missing row or any error
        /// sets ygmc to null and returns false. An id of 0 returns false without assigning ygmc, so
        /// the caller's value is left as it was.
        /// </summary>
        public bool Getygmc(int id, ref string ygmc)
        {
            if (id == 0)
            {
                return false;
            }
            try
            {
                SQLiteDataReader reader;
                // id is an int, so the formatted text holds only digits, with a leading minus sign
                // if it is negative.
                string sql_str = string.Format(@"select * from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        ygmc = null;
                        return false;
                    }
                    // If several rows shared one ind, the loop would keep the value from the last
                    // row read; the getters below follow the same pattern.
                    while (reader.Read())
                    {
                        ygmc = Convert.ToString(reader["ygmc"]);
                    }
                    reader.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                ygmc = null;
                return false;
            }
        }
        /// <summary>
        /// Same lookup as Getygmc, but it returns the ygh text directly. Null stands for id 0, a
        /// missing row or an error.
        /// </summary>
        public string Getygh(int id)
        {
            if (id == 0)
            {
                return null;
            }
            string ygh = null;
            try
            {
                SQLiteDataReader reader;
                string sql_str = string.Format(@"select * from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return null;
                    }
                    while (reader.Read())
                    {
                        ygh = Convert.ToString(reader["ygh"]);
                    }
                    reader.Close();
                    return ygh;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Same lookup shape as Getygmc, reading the ygkl column instead.
        /// </summary>
        public bool Getygkl(int id, ref string ygkl)
        {
            if (id == 0)
            {
                return false;
            }
            try
            {
                SQLiteDataReader reader;
                string sql_str = string.Format(@"select * from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        ygkl = null;
                        return false;
                    }
                    while (reader.Read())
                    {
                        ygkl = Convert.ToString(reader["ygkl"]);
                    }
                    reader.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                ygkl = null;
                return false;
            }
        }

        /// <summary>
        /// Reads the id column, not ind, of the row keyed by ind; SetLSDH writes that same column.
        /// It returns 0 for id 0, a missing row or an error, and none of these can be told apart
        /// from a stored 0.
        /// </summary>
        public int Getlsdh(int id)
        {
            if (id == 0)
            {
                return 0;
            }
            int lsdh = 0;
            try
            {
                SQLiteDataReader reader;
                string sql_str = string.Format(@"select * from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }
                    while (reader.Read())
                    {
                        lsdh = Convert.ToInt32(reader["id"]);
                    }
                    reader.Close();
                    return lsdh;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns true and the row's datatime rendered as text. An id of 0 returns false without
        /// assigning datatime; a missing row or an error sets it to null and returns false.
        /// </summary>
        public bool Getdatatime(int id, ref string datatime)
        {
            if (id == 0)
            {
                return false;
            }
            try
            {
                SQLiteDataReader reader;
                string sql_str = string.Format(@"select * from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        datatime = null;
                        return false;
                    }
                    // The inner finally closes the reader even when the conversion throws, for
                    // example on a NULL datatime, which Convert.ToDateTime rejects. The outer
                    // catch then turns that failure into null and false.
                    try
                    {
                        while (reader.Read())
                        {
                            // ToString() uses the current culture's format, so the returned text
                            // differs between machines with different regional settings.
                            datatime = Convert.ToDateTime(reader["datatime"]).ToString();
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                datatime = null;
                return false;
            }
        }
        /// <summary>
        /// Returns the number of rows changed, so 0 means either no row has that ind or an error
        /// was caught.
        /// </summary>
        public int SetLSDH(int ind, int lsdh)
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand("update LSH_Table set id=@id where ind=@ind ", con))
                {
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = lsdh;
                    cmd.Parameters.Add("@ind", DbType.Int32, 4, "ind").Value = ind;
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// datatime must be parseable by Convert.ToDateTime under the current culture. Otherwise
        /// the FormatException is caught and 0 is returned.
        /// </summary>
        public int Setdatatime(int ind, string datatime)
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand("update LSH_Table set datatime=@datatime where ind=@ind ", con))
                {
                    // Only the date part is kept: the parsed value is written as yyyy-MM-dd text,
                    // the same form InsertYG stores.
                    cmd.Parameters.Add("@datatime", DbType.DateTime, 4, "datatime").Value = Convert.ToDateTime(datatime).ToString("yyyy-MM-dd");
                    cmd.Parameters.Add("@ind", DbType.Int32, 4, "ind").Value = ind;
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Compares zt with the text 'true'. Returns the ind of the last matching row read, or 0
        /// when no row matches or the query fails.
        /// </summary>
        public int GetZT()
        {
            int ind = 0;
            try
            {
                SQLiteDataReader reader;
                string sql_str = string.Format(@"select * from LSH_Table where zt='true'");
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        ind = 0;
                        return 0;
                    }
                    while (reader.Read())
                    {
                        ind = Convert.ToInt32(reader["ind"]);
                    }
                    reader.Close();
                    return ind;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the stored qx of the row keyed by ind. A missing row, id 0 or an error also give
        /// 0, and 0 is also the value that GetYGH maps to the first label.
        /// </summary>
        public int GetQX(int id)
        {
            if (id == 0)
            {
                return 0;
            }
            int qx = 0;
            try
            {
                SQLiteDataReader reader;
                string sql_str = string.Format(@"select * from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }
                    while (reader.Read())
                    {
                        qx = Convert.ToInt32(reader["qx"]);
                    }
                    reader.Close();
                    return qx;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 1 when a row was inserted and 0 otherwise. New rows start with id 1, today's
        /// date as yyyy-MM-dd text and zt 0. ind is not in the column list, so its value comes from
        /// the table's own definition.
        /// </summary>
        public int InsertYG(string ygh, string mc, string kl, int qx)
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO LSH_Table (ygh,id,datatime,ygmc,ygkl,zt,qx) VALUES (@ygh,@id,@datatime,@ygmc,@ygkl,@zt,@qx)", con))
                {
                    cmd.Parameters.Add("@ygh", DbType.String, 10, "ygh").Value = ygh;
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = 1;
                    cmd.Parameters.Add("@datatime", DbType.DateTime, 4, "datatime").Value = DateTime.Now.ToString("yyyy-MM-dd");
                    cmd.Parameters.Add("@ygmc", DbType.String, 10, "ygmc").Value = mc;
                    cmd.Parameters.Add("@ygkl", DbType.String, 50, "ygkl").Value = kl;
                    cmd.Parameters.Add("@zt", DbType.Boolean, 1, "zt").Value = 0;
                    cmd.Parameters.Add("@qx", DbType.Int32, 4, "qx").Value = qx;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                    return 1;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Changes only ygh, ygmc, ygkl and qx; id, datatime and zt keep their values. Returns the
        /// count of changed rows, or 0 on error.
        /// </summary>
        public int SetYG(int ind, string ygh, string mc, string kl, int qx)
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand("update LSH_Table set ygh=@ygh,ygmc=@ygmc,ygkl=@ygkl,qx=@qx where ind=@ind ", con))
                {
                    cmd.Parameters.Add("@ygh", DbType.String, 10, "ygh").Value = ygh;
                    cmd.Parameters.Add("@ygmc", DbType.String, 10, "ygmc").Value = mc;
                    cmd.Parameters.Add("@ygkl", DbType.String, 50, "ygkl").Value = kl;
                    cmd.Parameters.Add("@qx", DbType.Int32, 4, "qx").Value = qx;
                    cmd.Parameters.Add("@ind", DbType.Int32, 4, "ind").Value = ind;
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                return 0;
            }

        }
        /// <summary>
        /// Unlike the getters, there is no guard for id 0, so 0 still runs the delete. The result
        /// is the number of rows removed, or 0 on error.
        /// </summary>
        public int DelYG(int id)
        {
            try
            {
                string sql_str = string.Format(@"delete from LSH_Table where ind={0}", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_str, con))
                {
                    int result = cmd.ExecuteNonQuery();
                    return result;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true only when FindPort returns 0, YRead returns 0 and GetID reports the vendor
        /// number compared below. Any non-zero FindPort result or any exception gives false.
        /// </summary>
        private bool IsDog()
        {
            try
            {
                SoftKey softkey = new SoftKey();
                string pass = null;
                if (softkey.FindPort(0, ref pass) != 0)
                {
                    return false;
                }
                byte buffer = 0;
                int vendorID = 0;
                int keyId = 0;
                // GetID fills vendorID and keyId through ref parameters; only vendorID takes part
                // in the test that follows.
                softkey.GetID(ref vendorID, ref keyId, pass);
                if (softkey.YRead(ref buffer, 0, "691107", "691107", pass) == 0 && vendorID == 364257253)
                {
                    return true;
                }
                return false;

            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Loads every SPCK_Table row just to count them: 500 rows gives true, 501 gives false, and
        /// a failed query also gives false.
        /// </summary>
        private bool IsSYB()
        {
            using (DataTable zz_dt = new DataTable())
            {
                bool SYB = false;
                try
                {
                    string sql_str = string.Format(@"select *  from SPCK_Table");
                    SQLiteDataAdapter zz_adapter = new SQLiteDataAdapter(sql_str, con);
                    zz_adapter.Fill(zz_dt);
                    if (zz_dt.Rows.Count > 500)
                    {
                        SYB = false;
                    }
                    else
                    {
                        SYB = true;
                    }
                    return SYB;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Public entry point to the SPCK_Table row-count check; IsDog is not called here.
        /// </summary>
        public bool JCZB()
        {
            return IsSYB();
        }
    }
}
