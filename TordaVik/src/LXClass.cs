/*
 * Reads and edits the SPDL_Table and spxl_Table category tables and sets kcxx and bztxtime in
 * spzl_table, all over the caller-supplied con. GetSPDLTable loads SPDL_Table into the cached
 * spdl_table. GetRowCount, GetSPDLid, GetSPDLloc and GetSPDLMc read only that cache, so they see
 * nothing before the first load and see stale rows after later writes until it runs again.
 * GetspxlTable(dl_id) likewise fills spxl_table, which GetxlCount and GetSPXLid index into. Other
 * methods query the database directly and report failure as 0, false, null or an unchanged ref
 * value.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace TordaVik
{
    /// <summary>
    /// Implements IDisposable so instances can sit in using blocks, but Dispose is empty, so con
    /// and the cached tables are left as they are.
    /// </summary>
    public class LXClass : IDisposable
    {
        public SQLiteConnection con;
        /// <summary>
        /// Cache of all SPDL_Table rows in id order, filled only by GetSPDLTable and read by the
        /// index-based getters.
        /// </summary>
        DataTable spdl_table = new System.Data.DataTable();
        /// <summary>
        /// Cache of the spxl_Table rows for the dl_id of the last GetspxlTable call.
        /// </summary>
        DataTable spxl_table = new System.Data.DataTable();
        //得到所有的品类目录
        public DataTable GetSPDLTable()
        {
            spdl_table.Clear();
            try
            {
                string sql;
                // order by id fixes the row positions that GetSPDLid, GetSPDLloc and loops bounded
                // by GetRowCount rely on.
                sql = string.Format("select * from SPDL_Table order by id");

                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, this.con);
                da.Fill(spdl_table);
                if (spdl_table.Rows.Count > 0)
                    return spdl_table;

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        //得到所有行数 用于遍历所有品类
        public int GetRowCount()
        {
            try
            {
                // spdl_table is created with the object, so this returns the cached row count: 0
                // before the first GetSPDLTable call or after an empty load.
                if (spdl_table != null)
                    return spdl_table.Rows.Count;

                return 0;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        //得到行数序号的，品类ID 与DLMC
        public int GetSPDLid(int selrow, ref string dlmc)
        {
            try
            {
                // Out-of-range indexes return 0 and leave dlmc unchanged. For example, with 3
                // cached rows, selrow 3 or -1 gives 0.
                if (selrow >= spdl_table.Rows.Count || selrow < 0)
                    return 0;

                dlmc = spdl_table.Rows[selrow]["dlmc"].ToString();
                return Convert.ToInt32(spdl_table.Rows[selrow]["id"]);
            }
            catch (System.Exception)
            {
                return 0;

            }
        }
        //得到行数序号的，品类ID 
        public int GetSPDLid(int selrow)
        {
            try
            {
                if (selrow >= spdl_table.Rows.Count || selrow < 0)
                    return 0;

                return Convert.ToInt32(spdl_table.Rows[selrow]["id"]);
            }
            catch (System.Exception)
            {
                return 0;

            }
        }
        //得到行数序号的，品类 loc
        public int GetSPDLloc(int selrow)
        {
            try
            {
                if (selrow >= spdl_table.Rows.Count || selrow < 0)
                    return 0;

                // Same bounds rule as GetSPDLid. A loc holding NULL makes Convert throw, which
                // also returns 0.
                return Convert.ToInt32(spdl_table.Rows[selrow]["loc"]);
            }
            catch (System.Exception)
            {
                return 0;

            }
        }




        /// <summary>
        /// Looks up an id in the cached rows and returns its row index, not the id. With cached ids
        /// 4, 9 and 12, spdlid 9 sets dlmc to that row's name and returns 1. An id not in the cache
        /// returns -1 and leaves dlmc unchanged, while an exception returns 0.
        /// </summary>
        public int GetSPDLMc(int spdlid, ref string dlmc)
        {
            try
            {
                bool FindDL = false;
                int i = 0;
                int dl_seltab = -1;
                // The loop stops at the first matching id, because setting FindDL ends the while
                // condition.
                while ((FindDL) == false && i < spdl_table.Rows.Count)
                {
                    if (Convert.ToInt32(spdl_table.Rows[i]["id"]) == spdlid)
                    {
                        FindDL = true;
                        dlmc = (spdl_table.Rows[i]["dlmc"]).ToString();
                        dl_seltab = i;
                    }
                    i++;
                }

                return dl_seltab;
            }
            catch (System.Exception)
            {
                return 0;

            }
        }
        //设置品类名称
        public bool SetDLMC(int id, string mc)
        {
            try
            {
                // Changes the name in the database only; spdl_table keeps the old name until
                // GetSPDLTable reloads it.
                SQLiteCommand com = new SQLiteCommand("update SPDL_Table set dlmc=@dlmc where id=@id ", this.con);
                com.Parameters.Add("@dlmc", DbType.String, 50, "dlmc").Value = mc;
                com.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                if ((int)com.ExecuteNonQuery() > 0)
                    return true;

                return false;
            }

            catch (System.Exception)
            {

                return false;

            }
        }
        /// <summary>
        /// 添加一行 大类
        /// </summary>
        private int Inisertrow(string mc, int loc)
        {
            try
            {
                SQLiteCommand com = new SQLiteCommand("INSERT INTO SPDL_Table (dlmc,loc) VALUES (@dlmc,@loc)", this.con);
                com.Parameters.Add("@dlmc", DbType.String, 50, "dlmc").Value = mc;
                com.Parameters.Add("@loc", DbType.Int32, 4, "loc").Value = loc;

                // Returns the inserted row count: 1 on success and 0 when the insert throws.
                int rt = com.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        /// <summary>
        /// 添加大类 序号0
        /// </summary>
        public bool AddNewDL(string mc, int loc)
        {
            try
            {
                // The loc argument is not used; the new row is always inserted with loc 0.
                if (Inisertrow(mc, 0) == 0)
                {
                    return false;
                }
                return true;
            }

            catch (System.Exception)
            {

                return false;

            }
        }
        /// <summary>
        /// 删除大类 通过ID
        /// </summary>
        private int Deleterow(int id)
        {
            try
            {
                string sql;
                sql = string.Format("PRAGMA foreign_keys=1;delete from SPDL_Table where id={0};", id.ToString());
                SQLiteCommand cmd = new SQLiteCommand(sql, this.con);
                int rt = cmd.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }


        /// <summary>
        /// 删除大类 通过ID
        /// </summary>
        public bool DeleteDL(int id, int loc)
        {
            try
            {
                if (Deleterow(id) == 0)
                {
                    return false;
                }
                return true;
            }

            catch (System.Exception)
            {

                return false;

            }

        }

        //通过名称得到ID
        public int GetIdForName(string mc)
        {
            int rt = 0;
            // max(id) picks the highest id when several rows share the name. When none does, max
            // returns NULL, Convert.ToInt32 throws on DBNull, and the catch returns 0.
            string sql = "select max(id) as [id] FROM SPDL_Table where dlmc=@dlmc";
            SQLiteCommand cmd = new SQLiteCommand();

            try
            {
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                // A null name is bound as an empty string, so it only matches rows whose dlmc is
                // empty.
                cmd.Parameters.Add("@dlmc", DbType.String, 50, "dlmc").Value = mc ?? "";
                SQLiteDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows == false)
                {
                    dr.Close();
                    return 0;
                }
                if (dr.Read())
                {
                    rt = Convert.ToInt32((dr["id"]));
                }
                dr.Close();

                return rt;
            }
            catch (System.Exception)
            {

                return 0;
            }

        }

        public void Dispose()
        {
        }
        /// <summary>
        /// Returns the largest id in SPDL_Table, which AutoAddDL takes as the id of the row it just
        /// inserted. An empty table makes Convert throw on the NULL max, giving 0.
        /// </summary>
        private int GetNewSPDLid()
        {
            int rt = 0;

            string sql = string.Format("select max(id) as [id] FROM SPDL_Table");
            SQLiteCommand cmd = new SQLiteCommand(sql);

            try
            {
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                SQLiteDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows == false)
                {
                    dr.Close();
                    return 0;
                }
                if (dr.Read())
                {
                    rt = Convert.ToInt32((dr["id"]));
                }
                dr.Close();

                return rt;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        //自动添加大类
        public int AutoAddDL(string mc)
        {
            int m_Loc = 0;

            // mc has no placeholder in this format string, so the query reads the maximum loc over
            // the whole table.
            string sql = string.Format("select max(loc) as [maxloc] FROM SPDL_Table ", mc);
            SQLiteCommand cmd = new SQLiteCommand();

            try
            {
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;

                SQLiteDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows == true && dr.Read())
                {
                    // An empty table gives NULL here, and m_Loc stays 0.
                    if (dr["maxloc"] != DBNull.Value)
                        m_Loc = Convert.ToInt32((dr["maxloc"]));

                }

                dr.Close();

                // The new row takes the current maximum loc, not one more: with locs 1, 2 and 5
                // stored, it is inserted with loc 5. A failed insert returns 0 without reading an
                // id.
                if (Inisertrow(mc, m_Loc) != 0)
                {
                    return GetNewSPDLid();

                }

                return 0;
            }
            catch (System.Exception)
            {

                return 0;
            }

        }


        //得到DLmc
        public string GetDLMC(int id)
        {
            try
            {
                string rt = null;


                // Returns the dlmc of the row with this id, or null when no row has it or the
                // query throws.
                string sql = string.Format("select dlmc  FROM SPDL_Table where id={0}", (id.ToString()));
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;

                SQLiteDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows == false)
                {
                    dr.Close();
                    return null;
                }
                if (dr.Read())
                {
                    rt = dr["dlmc"].ToString();
                }
                dr.Close();

                return rt;
            }
            catch (System.Exception)
            {

                return null;
            }

        }

        //以批商品的方式更新 品类的库存信息
        public bool UpdataKCXX(int dl_id, double kcxx, int bztx)
        {
            SQLiteCommand com = null;
            // dl_id 0 selects the unfiltered statement, which sets kcxx and bztxtime on every row
            // of spzl_table. Any other value limits the update to rows with that spdl_id.
            if (dl_id != 0)
                com = new SQLiteCommand("update spzl_table set kcxx=@kcxx,bztxtime=@bztxtime where spdl_id=@spdl_id ", this.con);
            else
                com = new SQLiteCommand("update spzl_table set kcxx=@kcxx,bztxtime=@bztxtime  ", this.con);

            try
            {
                com.Parameters.Add("@kcxx", DbType.Double, 8, "kcxx").Value = kcxx;
                com.Parameters.Add("@bztxtime", DbType.Double, 8, "bztxtime").Value = bztx;

                com.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = dl_id;

                // The affected-row count is discarded, so true means only that no exception
                // occurred, even when no row matched.
                com.ExecuteNonQuery();
                return true;

            }

            catch (System.Exception)
            {

                return false;

            }


        }

        //得到职品类库存信息
        public void GetLXKCXX(int dl_id, ref double kcxx, ref int bztx)
        {
            // limit 1 reads a single matching row, so the values come from whichever row SQLite
            // yields first for that spdl_id.
            string sql = String.Format("select [kcxx],[bztxtime] from spzl_table where [spdl_id]={0} limit 1", dl_id.ToString());
            SQLiteCommand cmd = new SQLiteCommand();

            try
            {
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                SQLiteDataReader dr = cmd.ExecuteReader();
                // No matching row resets both ref values to 0.
                if (dr.HasRows == false)
                {
                    dr.Close();
                    bztx = 0;
                    kcxx = 0;
                    return;
                }
                if (dr.Read())
                {
                    // A NULL column throws and leaves both ref values as the caller passed them.
                    kcxx = Convert.ToDouble(dr["kcxx"]);
                    bztx = Convert.ToInt32(dr["bztxtime"]);

                }
                dr.Close();
            }
            catch (System.Exception)
            {
            }
        }

        //以批商品的方式更新 系列的库存信息
        public bool xlUpdataKCXX(int xl_id, double kcxx, int bztx)
        {
            SQLiteCommand com = null;

            // Unlike UpdataKCXX, no id value is special here: xl_id 0 updates only rows whose
            // xl_id is 0.
            com = new SQLiteCommand("update spzl_table set kcxx=@kcxx,bztxtime=@bztxtime where xl_id=@xl_id ", this.con);

            try
            {
                com.Parameters.Add("@kcxx", DbType.Double, 8, "kcxx").Value = kcxx;
                com.Parameters.Add("@bztxtime", DbType.Double, 8, "bztxtime").Value = bztx;

                com.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = xl_id;

                // Returns true whenever the statement runs, whether or not any row had this xl_id.
                com.ExecuteNonQuery();
                return true;

            }

            catch (System.Exception)
            {

                return false;

            }


        }

        //得到系列的库存信息
        public void xlGetKCXX(int xl_id, ref double kcxx, ref int bztx)
        {
            // Same read as GetLXKCXX, keyed on xl_id: only the first matching row is used and both
            // values become 0 when none matches. On any exception, including a NULL column, the
            // ref values stay as passed.
            string sql = String.Format("select [kcxx],[bztxtime] from spzl_table where [xl_id]={0} limit 1", xl_id.ToString());
            SQLiteCommand cmd = new SQLiteCommand();

            try
            {
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                SQLiteDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows == false)
                {
                    dr.Close();
                    bztx = 0;
                    kcxx = 0;
                    return;
                }
                if (dr.Read())
                {
                    kcxx = Convert.ToDouble(dr["kcxx"]);
                    bztx = Convert.ToInt32(dr["bztxtime"]);

                }
                dr.Close();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 通过大类id得到系列
        /// </summary>
        public DataTable GetspxlTable(int dl_id)
        {
            // The cache is cleared even when the query then fails or returns nothing, so
            // GetxlCount reports 0 in those cases.
            spxl_table.Clear();
            try
            {
                string sql;
                sql = string.Format("select * from spxl_Table where dl_id={0} order by id ", dl_id.ToString());

                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, this.con);
                da.Fill(spxl_table);
                if (spxl_table.Rows.Count > 0)
                    return spxl_table;

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        //得到所有行数 用于遍历所有系列
        public int GetxlCount()
        {
            try
            {

                return spxl_table.Rows.Count;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Indexes into the spxl_table cache; the ref parameter receives the xlmc column.
        /// Out-of-range indexes give 0 and leave it unchanged.
        /// </summary>
        public int GetSPXLid(int selrow, ref string dlmc)
        {
            try
            {
                if (selrow >= spxl_table.Rows.Count || selrow < 0)
                    return 0;

                dlmc = spxl_table.Rows[selrow]["xlmc"].ToString();
                return Convert.ToInt32(spxl_table.Rows[selrow]["id"]);
            }
            catch (System.Exception)
            {
                return 0;

            }
        }


        //添加新系列
        public int AddNewTowXL(int dl_id, string xlmc)
        {
            try
            {
                // Returns the inserted row count, not the new id, and spxl_table is not refreshed.
                SQLiteCommand com = new SQLiteCommand("INSERT INTO spxl_Table (dl_id,xlmc) VALUES (@dl_id,@xlmc)", this.con);

                com.Parameters.Add("@xlmc", DbType.String, 50, "xlmc").Value = xlmc;
                com.Parameters.Add("@dl_id", DbType.Int32, 4, "dl_id").Value = dl_id;

                int rt = com.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        //设置系列名称
        public bool SetXLMC(int id, string mc)
        {
            try
            {
                SQLiteCommand com = new SQLiteCommand("update spxl_Table set xlmc=@xlmc where id=@id ", this.con);
                com.Parameters.Add("@xlmc", DbType.String, 50, "xlmc").Value = mc;
                com.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                if ((int)com.ExecuteNonQuery() > 0)
                    return true;

                return false;
            }

            catch (System.Exception)
            {

                return false;

            }
        }

        /// <summary>
        /// 删除系列 通过ID
        /// </summary>
        public int DeleteXL(int id)
        {
            try
            {
                string sql;
                sql = string.Format("delete from spxl_Table where id={0};", id.ToString());
                SQLiteCommand cmd = new SQLiteCommand(sql, this.con);
                int rt = cmd.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        //得到系列名称
        public string GetXLMC(int id)
        {
            try
            {
                string rt = null;


                // Returns xlmc for this id, or null when no row matches or the query throws.
                string sql = string.Format("select xlmc  FROM spxl_Table where id={0}", (id.ToString()));
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;

                SQLiteDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows == false)
                {
                    dr.Close();
                    return null;
                }
                if (dr.Read())
                {
                    rt = dr["xlmc"].ToString();
                }
                dr.Close();

                return rt;
            }
            catch (System.Exception)
            {

                return null;
            }

        }

    }


}
