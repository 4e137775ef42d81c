/*
 * Keeps a worksheet of counted quantities in memory and moves it between the SQLite PD_Table, the
 * stock records in spck_table and an Excel file. GetCurrentTB loads PD_Table into pd_table and
 * must run first, because new rows are made with pd_table.NewRow and need the columns that load
 * creates. InsertPDTable finds or creates a row for a product and returns its index. SetPDSL,
 * UpdataKC and SetGX take that index to edit the row, each keeping pfsl equal to kc minus pdsl
 * where they touch those fields. SavePD_Table replaces all of PD_Table with the in-memory rows,
 * and CreateExecl writes them to a sheet. The caller must set con before any database call.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;

namespace TordaVik
{
    public class PDClass
    {
        /// <summary>
        /// In-memory copy of PD_Table. The row indices handed out by InsertPDTable point into its
        /// Rows.
        /// </summary>
        DataTable pd_table = new DataTable();
        public SQLiteConnection con;

        public DataTable GetCurrentTB()
        {
            // Clearing first makes a reload replace the rows rather than append. On failure the
            // method returns null and the table is left cleared.
            pd_table.Clear();
            try
            {
                string SqlStr = string.Format("SELECT * FROM PD_Table");
                SQLiteDataAdapter adpter = new SQLiteDataAdapter(SqlStr, con);
                adpter.Fill(pd_table);
                return pd_table;
            }
            catch (Exception) { return null; }
        }
        /// <summary>
        /// Reads pfsl of a row by index, rounded to three places. An index past the end, a NULL
        /// value or any exception gives 0.
        /// </summary>
        public double GetPFSL(int row)//为GetCurrentTB()返回之值指向某一行时，返回之
        {
            try
            {
                if (row >= pd_table.Rows.Count)
                    return 0;
                else
                {
                    if (Convert.IsDBNull(pd_table.Rows[row]["pfsl"]))
                        return 0;
                    else
                        return Math.Round(Convert.ToDouble(pd_table.Rows[row]["pfsl"]), 3);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Linear search for the row whose spzl_id matches. On a match rowcount gets its index; if
        /// the end is reached, rowcount becomes -1 and null is returned. spzl_id 0 or an empty
        /// table returns null with rowcount unchanged. With spzl_id values 4, 9, 2, a search for 9
        /// stops at index 1.
        /// </summary>
        private DataRow CZPD_tableRow(int spzl_id, ref int rowcount)
        {
            try
            {
                DataRow dr = null;
                bool found = false;
                int ind = 0;
                if (spzl_id == 0) return dr;
                // AcceptChanges drops rows marked Deleted and marks the rest Unchanged, so the
                // indices scanned below match the ones later calls will use.
                pd_table.AcceptChanges();
                while (!found && pd_table.Rows.Count > ind)
                {
                    if ((pd_table.Rows.Count == ind) || (pd_table.Rows[ind].RowState == DataRowState.Deleted) || (pd_table.Rows[ind].RowState == DataRowState.Detached)) break;
                    if (Convert.ToInt32(pd_table.Rows[ind]["spzl_id"]) == spzl_id)
                    {
                        rowcount = ind;
                        dr = pd_table.Rows[ind];
                        found = true;
                    }
                    else
                    {
                        ind++;
                        if (ind >= pd_table.Rows.Count)
                        {
                            rowcount = -1;
                            found = true;
                            dr = null;
                        }
                    }
                }
                return dr;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public int InsertPDTable(int spzl_id, double pdsl)
        {
            try
            {
                int selrow = -1;
                bool needadd = false;
                DataRow dr = CZPD_tableRow(spzl_id, ref selrow);
                // A null here means the product is not yet in the worksheet. If GetKCDataRow also
                // returns null (id 0, unknown product or error), the method falls through and
                // returns -1.
                if (dr == null)
                {
                    dr = GetKCDataRow(spzl_id);
                    needadd = true;
                }
                if (dr != null)
                {
                    // Counts accumulate: with kc 10, an existing pdsl of 3 and an incoming 2.5,
                    // pdsl becomes 5.5 and pfsl 4.5. A new row starts at pdsl 0, so its pdsl is
                    // just the amount passed.
                    dr["pdsl"] = Math.Round(Convert.ToDouble(dr["pdsl"]) + pdsl, 3);
                    dr["pfsl"] = Math.Round(Convert.ToDouble(dr["kc"]) - Convert.ToDouble(dr["pdsl"]), 3);
                    dr["sj"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    if (needadd)
                    {
                        pd_table.Rows.Add(dr);
                        // A newly added row is last, so its index is Count - 1.
                        selrow = pd_table.Rows.Count;
                        return selrow - 1;
                    }
                    else
                        return selrow;
                }
                else
                    return selrow;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Builds a detached row for the product from spzl_table. kc is set to the sum of all its
        /// SPSL entries in spck_table (0.0 when there are none), and pdsl, pfsl and gx are reset.
        /// Returns null for id 0, an unknown id or any error. The row joins pd_table only when
        /// InsertPDTable adds it.
        /// </summary>
        private DataRow GetKCDataRow(int spzl_id)
        {
            DataRow dr = pd_table.NewRow();
            string strSql = null;
            if (spzl_id != 0)
                strSql = string.Format("SELECT  a.[id] as [id],a.spmc,a.sptm,a.spdw,a.sphh,a.[spkh],a.[spgg],a.[spsize] ," +
                                        "(ifnull((select round(sum(b.SPSL),4) from spck_table as b where b.[spzl_id]={0}),0.0)) as [kc]   " +
                                         "From spzl_table as a " +
                                         "  where a.[id] ={0}", spzl_id.ToString());
            else
                return null;
            SQLiteCommand scom = new SQLiteCommand();
            try
            {
                scom.Connection = con;
                scom.CommandType = CommandType.Text;
                scom.CommandText = strSql;
                SQLiteDataReader reader = scom.ExecuteReader();
                if (!reader.HasRows)
                {
                    reader.Close();
                    return null;
                }
                // Only the first returned row is copied into dr.
                if (reader.Read())
                {
                    dr["spzl_id"] = Convert.ToInt32(reader["id"]);
                    if (Convert.IsDBNull(reader["spmc"]))
                        dr["spmc"] = DBNull.Value;
                    else
                        dr["spmc"] = Convert.ToString(reader["spmc"]);
                    if (Convert.IsDBNull(reader["sptm"]))
                        dr["sptm"] = DBNull.Value;
                    else
                        dr["sptm"] = Convert.ToString(reader["sptm"]);
                    if (Convert.IsDBNull(reader["sphh"]))
                        dr["sphh"] = DBNull.Value;
                    else
                        dr["sphh"] = Convert.ToString(reader["sphh"]);
                    if (Convert.IsDBNull(reader["spdw"]))
                        dr["spdw"] = DBNull.Value;
                    else
                        dr["spdw"] = Convert.ToString(reader["spdw"]);
                    if (Convert.IsDBNull(reader["kc"]))
                        dr["kc"] = 0.0;
                    else
                        dr["kc"] = Convert.ToDouble(reader["kc"]);
                    dr["pdsl"] = 0.0;
                    dr["pfsl"] = 0.0;
                    dr["gx"] = false;
                    if (Convert.IsDBNull(reader["spkh"]))
                        dr["spkh"] = DBNull.Value;
                    else
                        dr["spkh"] = Convert.ToString(reader["spkh"]);
                    if (Convert.IsDBNull(reader["spgg"]))
                        dr["spgg"] = DBNull.Value;
                    else
                        dr["spgg"] = Convert.ToString(reader["spgg"]);
                    if (Convert.IsDBNull(reader["spsize"]))
                        dr["spsize"] = DBNull.Value;
                    else
                        dr["spsize"] = Convert.ToString(reader["spsize"]);
                }
                reader.Close();
                return dr;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces pdsl with the given amount instead of adding to it, then recomputes pfsl as kc
        /// minus pdsl. An index equal to or beyond the row count, or a negative one, throws on the
        /// Rows lookup, so the method returns false.
        /// </summary>
        public bool SetPDSL(int selrow, double pdsl)
        {
            try
            {
                if ((pd_table.Rows.Count >= selrow) || ((pd_table.Rows[selrow].RowState == DataRowState.Detached) || (pd_table.Rows[selrow].RowState == DataRowState.Deleted)))
                {
                    DataRow dr = pd_table.Rows[selrow];
                    dr["pdsl"] = Math.Round(pdsl, 3);
                    dr["pfsl"] = Math.Round(Convert.ToDouble(dr["kc"]) - Convert.ToDouble(dr["pdsl"]), 3);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Re-reads kc as the current SPSL sum in spck_table, rounded to four places, then
        /// recomputes pfsl. A product with no entries yields a NULL sum and kc 0.0. Invalid indices
        /// end in false, as in SetPDSL.
        /// </summary>
        public bool UpdataKC(int selrow)
        {
            try
            {
                if ((pd_table.Rows.Count >= selrow) || ((pd_table.Rows[selrow].RowState == DataRowState.Detached) || (pd_table.Rows[selrow].RowState == DataRowState.Deleted)))
                {
                    int spzl_id = Convert.ToInt32(pd_table.Rows[selrow]["spzl_id"]);
                    string sqlstr = null;
                    if (spzl_id != 0)
                    {
                        sqlstr = string.Format("select round(sum(SPSL),4) as [kc] from spck_table " +
                                                "  where spzl_id ={0}", spzl_id.ToString());
                        SQLiteCommand scom = new SQLiteCommand();
                        scom.Connection = con;
                        scom.CommandType = CommandType.Text;
                        scom.CommandText = sqlstr;
                        SQLiteDataReader reader = scom.ExecuteReader();
                        if (!reader.HasRows)
                            reader.Close();
                        else
                        {
                            reader.Read();
                            if (Convert.IsDBNull(reader["kc"]))
                                pd_table.Rows[selrow]["kc"] = 0.0;
                            else
                                pd_table.Rows[selrow]["kc"] = Convert.ToDouble(reader["kc"]);
                            reader.Close();
                        }
                    }                    
                    // Also runs when spzl_id is 0, with kc left as it was.
                    pd_table.Rows[selrow]["pfsl"] = Math.Round(Convert.ToDouble(pd_table.Rows[selrow]["kc"]) - Convert.ToDouble(pd_table.Rows[selrow]["pdsl"]), 3);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes every PD_Table row first, then inserts each in-memory row. No transaction wraps
        /// these steps, so a failure partway leaves only the rows inserted before it and returns 0.
        /// The result is the pd_table row count, not the number of inserts.
        /// </summary>
        public int SavePD_Table()
        {
            DeleteTable();
            try
            {
                    for (int i = 0; i < pd_table.Rows.Count; i++)
                    {
                        if ((pd_table.Rows[i].RowState != DataRowState.Detached) && (pd_table.Rows[i].RowState != DataRowState.Deleted))
                        {
                            SQLiteCommand cmd = null;
                            string sqlcmd = "INSERT INTO PD_Table (spzl_id,sptm,spmc,spdw,kc,pdsl,pfsl,sj,gx,sphh,spkh,spgg,spsize) VALUES (@spzl_id,@sptm,@spmc,@spdw,@kc,@pdsl,@pfsl,@sj,@gx,@sphh,@spkh,@spgg,@spsize)";
                            using (cmd = new SQLiteCommand(sqlcmd, con))
                            {
                                cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = Convert.ToInt32(pd_table.Rows[i]["spzl_id"]);
                                cmd.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = pd_table.Rows[i]["sptm"];
                                cmd.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = pd_table.Rows[i]["spmc"];
                                cmd.Parameters.Add("@spdw", DbType.String, 10, "spdw").Value = Convert.ToString(pd_table.Rows[i]["spdw"]);
                                cmd.Parameters.Add("@kc", DbType.Double, 8, "kc").Value = pd_table.Rows[i]["kc"];
                                cmd.Parameters.Add("@pdsl", DbType.Double, 8, "pdsl").Value = pd_table.Rows[i]["pdsl"];
                                cmd.Parameters.Add("@pfsl", DbType.Double, 8, "pfsl").Value = pd_table.Rows[i]["pfsl"];
                                cmd.Parameters.Add("@sj", DbType.DateTime, 4, "sj").Value = pd_table.Rows[i]["sj"];
                                cmd.Parameters.Add("@gx", DbType.Boolean, 1, "gx").Value = pd_table.Rows[i]["gx"];
                                cmd.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = pd_table.Rows[i]["sphh"];
                                cmd.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = pd_table.Rows[i]["spkh"];
                                cmd.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = pd_table.Rows[i]["spgg"];
                                cmd.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = Convert.ToString(pd_table.Rows[i]["spsize"]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    return pd_table.Rows.Count;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the number of rows deleted, or 0 on error.
        /// </summary>
        private int DeleteTable()
        {
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter();
                string strSql = string.Format("delete from PD_Table");
                SQLiteCommand cmd = new SQLiteCommand(strSql, con);
                int result = cmd.ExecuteNonQuery();
                return result;
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// Sets the gx flag of one row; invalid indices end in false, as in SetPDSL.
        /// </summary>
        public bool SetGX(int selrow, bool gx)
        {
            try
            {
                if ((pd_table.Rows.Count >= selrow) || ((pd_table.Rows[selrow].RowState == DataRowState.Detached) || (pd_table.Rows[selrow].RowState == DataRowState.Deleted)))
                {
                    DataRow dr = pd_table.Rows[selrow];
                    dr["gx"] = gx;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            { return false; }
        }
        /// <summary>
        /// Clears memory only; PD_Table keeps its rows until SavePD_Table runs.
        /// </summary>
        public void ClearTB()
        {
            pd_table.Clear();
        }
        /// <summary>
        /// Opens the file through the Jet OLE DB provider in Excel 8.0 mode, creates Sheet1 with
        /// eight columns, then runs one insert per pd_table row with the same command and
        /// parameters. Any error, including a failed sheet creation, returns false.
        /// </summary>
        public bool CreateExecl(string ExeclFileName)
        {
            DataTable dt = pd_table;
            int rowcount = dt.Rows.Count;
            OleDbParameter[] oleparme = new OleDbParameter[dt.Columns.Count];
            string conn = "Provider=Microsoft.Jet.Oledb.4.0;" +
            "Data Source=" +ExeclFileName + "; Extended Properties='Excel 8.0'";
            OleDbConnection oleDB = new OleDbConnection(conn);
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = oleDB;
            try
            {
                oleDB.Open();
                cmd.CommandText = "CREATE   TABLE   [Sheet1] (序号   Integer,名称   varchar(20),条码 varchar(20),单位 varchar(20),库存数量 varchar(20),盘点数量 varchar(20),不符数量 varchar(20),盘点时间 varchar(20))";
                cmd.ExecuteNonQuery();
                // OLE DB binds ? placeholders by position, so the parameters must be added in the
                // same order as the column list; their names play no part in binding.
                cmd.CommandText = "INSERT   INTO   [Sheet1] (序号,名称,条码,单位,库存数量,盘点数量,不符数量,盘点时间) VALUES (?,?,?,?,?,?,?,?)";
                oleparme[0]=new OleDbParameter("@序号", DbType.Int32);
                cmd.Parameters.Add(oleparme[0]);
                oleparme[1]=new OleDbParameter("@名称",OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[1]);
                oleparme[2] = new OleDbParameter("@条码", OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[2]);
                oleparme[3] = new OleDbParameter("@单位", OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[3]);
                oleparme[4] = new OleDbParameter("@库存数量", OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[4]);
                oleparme[5] = new OleDbParameter("@盘点数量", OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[5]);
                oleparme[6] = new OleDbParameter("@不符数量", OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[6]);
                oleparme[7] = new OleDbParameter("@盘点时间", OleDbType.VarChar);
                cmd.Parameters.Add(oleparme[7]);
                for (int i = 0; i < rowcount; i++)
                {
                    // The first column is a 1-based serial, so row index 0 is written as 1. All
                    // other values, numbers included, are written as text.
                    oleparme[0].Value = i + 1;
                    oleparme[1].Value = Convert.ToString(dt.Rows[i]["spmc"]);
                    oleparme[2].Value = Convert.ToString(dt.Rows[i]["sptm"]);
                    oleparme[3].Value = Convert.ToString(dt.Rows[i]["spdw"]);
                    oleparme[4].Value = Convert.ToString(dt.Rows[i]["kc"]);
                    oleparme[5].Value = Convert.ToString(dt.Rows[i]["pdsl"]);
                    oleparme[6].Value = Convert.ToString(dt.Rows[i]["pfsl"]);
                    oleparme[7].Value = Convert.ToString(dt.Rows[i]["sj"]);
                    cmd.ExecuteNonQuery();
                }
                oleDB.Close();                
                return true;
            }
            catch (Exception)
            {
                // The connection is closed on failure too. Close on a connection that never opened
                // does nothing.
                oleDB.Close();
                return false;
            }
        }
    }
}
