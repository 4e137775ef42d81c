/*
 * Provides read, delete, update and insert operations on four SQLite tables: Color_table,
 * Size_Table, pp_Table and jj_Table. All of them go through the public con connection, which the
 * caller must assign before any call. Each table follows the same pattern. A Get method clears and
 * refills a DataTable kept in a field and returns it, a Del method deletes by id, an Updata method
 * rewrites one row, and an Inster method adds a row and then reads back max(id). Every method
 * catches all exceptions and reports them as null, 0 or false, the same values used when nothing
 * was found or changed.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TordaVik
{
    /// <summary>
    /// Keeps no state besides the connection and four cached result tables, so one instance serves
    /// all four lookups.
    /// </summary>
    public  class ColorAndSizeClass
    {
        /// <summary>
        /// Set by the caller; no method here creates, opens or closes it. SQLiteDataAdapter.Fill
        /// opens a closed connection for its query, but ExecuteNonQuery and ExecuteReader throw on
        /// a closed one, and the catch blocks turn that into 0 or false.
        /// </summary>
        public SQLiteConnection con;
        /// <summary>
        /// One reusable table per lookup. The Get methods return these same instances, so a table a
        /// caller received earlier is emptied and refilled by the next Get call for that lookup.
        /// </summary>
        DataTable Color_table = new System.Data.DataTable(); 
        DataTable Size_table = new System.Data.DataTable();
        DataTable pp_table = new System.Data.DataTable();
        DataTable jj_table = new System.Data.DataTable();

        //************颜色******************

        //得到色彩表表名
        public DataTable GetColorTable()
        {
            // Clear removes the previous rows but keeps the columns, so Fill adds this query's
            // rows to the existing schema instead of piling them onto earlier results.
            Color_table.Clear();
            try
            {
                string sql;
                sql = string.Format("select * from Color_table");

                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, this.con);
                da.Fill(Color_table);
                // An empty table is reported as null, the same as a failed query, so callers must
                // test for null before reading rows.
                if (Color_table.Rows.Count > 0)
                    return Color_table;

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        //删除颜色通过ID
        public int DelColorForid(int id)
        {
            try
            {
                string sql;
                // Returns the number of deleted rows: 1 for an existing id, and 0 when no row has
                // that id or when the delete throws.
                sql = string.Format("delete from Color_table where id={0}", (id.ToString()));
                SQLiteCommand cmd = new SQLiteCommand(sql, this.con);
                int rt = cmd.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        //更新颜色
        public bool UpdataColor(int id, string color)
        {
            try
            {
                SQLiteDataAdapter ad = new SQLiteDataAdapter();
                SQLiteCommand com = new SQLiteCommand();
                // Every update writes NULL into BM, whatever it held before; only the color text
                // comes from the caller.
                string str = "update Color_table set color=@color,BM=@BM where id=@id ";
                com.Connection = this.con;
                com.CommandText = str;
                com.Parameters.Add("@color", DbType.String, 50, "color").Value = color;
                com.Parameters.Add("@BM", DbType.String, 50, "BM").Value = System.DBNull.Value;

                com.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                // True only if a row with this id existed and was changed; a missing id and an
                // exception both give false.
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
        /// 返回 id
        /// </summary>
        public int InsterColor(string color, string BM)
        {
            try
            {
                // The insert and the id lookup are two separate statements; the using block
                // disposes the insert command before the second command runs.
                using (SQLiteCommand com = new SQLiteCommand("INSERT INTO Color_table (color,BM) VALUES (@color,@BM)", this.con))
                {
                    com.Parameters.Add("@color", DbType.String, 50, "color").Value = color;
                    com.Parameters.Add("@BM", DbType.String, 50, "BM").Value = BM;


                    // Zero affected rows means the insert did nothing, so 0 is returned without
                    // reading an id; callers treat 0 as failure.
                    if (com.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }
                {
                    int id = 0;
                    // The new row's id is taken as the largest id in the table after the insert.
                    // For example, if rows 1, 2 and 7 exist and the insert creates row 8, this
                    // query returns 8.
                    using (SQLiteCommand com = new System.Data.SQLite.SQLiteCommand(string.Format("select max(id) as [id] FROM Color_table"), con))
                    {
                        using (System.Data.SQLite.SQLiteDataReader dr = com.ExecuteReader())
                        {
                            if (dr.HasRows == false)
                            {
                                dr.Close();
                                return 0;
                            }
                            // max() yields a single row, so the loop body runs once and id holds
                            // that row's value.
                            while (dr.Read())
                            {
                                id = (Convert.ToInt32(dr["id"]));
                            }
                            dr.Close();

                            return id;

                        }

                    }

                }


            }

            catch (System.Exception)
            {

                // Any exception from either statement lands here, so an insert that succeeded but
                // whose id read failed also reports 0.
                return 0;

            }
        }

        //***************尺码 ***************
        /// <summary>
        /// 得到尺码table表名字
        /// </summary>
        public DataTable GetSizeTable()
        {
            // Same pattern as GetColorTable, applied to Size_Table with its own cached Size_table;
            // an empty result is null.
            Size_table.Clear();
            try
            {
                string sql;
                sql = string.Format("select * from Size_Table");

                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, this.con);
                da.Fill(Size_table);
                if (Size_table.Rows.Count > 0)
                    return Size_table;

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        //删除尺码通过ID
        public int DelSizeForid(int id)
        {
            try
            {
                string sql;
                // Rows deleted: 1 for a matching id, and 0 for no match or an exception.
                sql = string.Format("delete from Size_Table where id={0}", (id.ToString()));
                SQLiteCommand cmd = new SQLiteCommand(sql, this.con);
                int rt = cmd.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        //更新尺码
        public bool UpdataSize(int id, string size)
        {
            try
            {
                SQLiteCommand com = new SQLiteCommand();
                // As with colors, BM is set to NULL on every size update.
                string str = "update Size_Table set size=@size,BM=@BM where id=@id ";
                com.Connection = this.con;
                com.CommandText = str;
                com.Parameters.Add("@size", DbType.String, 50, "size").Value = size;
                com.Parameters.Add("@BM", DbType.String, 50, "BM").Value = System.DBNull.Value;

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
        /// 返回 id
        /// </summary>
        public int InsterSize(string size, string BM)
        {
            try
            {
                // Inserts, then reads back max(id) from Size_Table; returns 0 when the insert
                // affects no row or throws.
                using (SQLiteCommand com = new SQLiteCommand("INSERT INTO Size_Table (size,BM) VALUES (@size,@BM)", this.con))
                {
                    com.Parameters.Add("@size", DbType.String, 50, "size").Value = size;
                    com.Parameters.Add("@BM", DbType.String, 50, "BM").Value = BM;

                    if (com.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }
                {
                    int id = 0;
                    using (SQLiteCommand com = new System.Data.SQLite.SQLiteCommand(string.Format("select max(id) as [id] FROM Size_Table"), con))
                    {
                        using (System.Data.SQLite.SQLiteDataReader dr = com.ExecuteReader())
                        {
                            if (dr.HasRows == false)
                            {
                                dr.Close();
                                return 0;
                            }
                            while (dr.Read())
                            {
                                id = (Convert.ToInt32(dr["id"]));
                            }
                            dr.Close();

                            return id;

                        }

                    }

                }
            }
            catch (System.Exception)
            {

                return 0;

            }
        }

//--------------品牌-------------

        /// <summary>
        /// 得到品牌名字列表
        /// </summary>
        public DataTable GetppTable()
        {
            // pp_table is cleared and refilled on each call, and the returned reference is the
            // same object every time.
            pp_table.Clear();
            try
            {
                string sql;
                sql = string.Format("select * from pp_Table");

                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, this.con);
                da.Fill(pp_table);
                if (pp_table.Rows.Count > 0)
                    return pp_table;

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        //删除品牌通过ID
        public int DelppForid(int id)
        {
            try
            {
                string sql;
                sql = string.Format("delete from pp_Table where id={0}", (id.ToString()));
                SQLiteCommand cmd = new SQLiteCommand(sql, this.con);
                int rt = cmd.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        //更新品牌
        public bool Updatapp(int id, string pp)
        {
            try
            {
                SQLiteCommand com = new SQLiteCommand();
                // Unlike the color and size updates, only the pp column is written; every other
                // column of the row keeps its value.
                string str = "update pp_Table set pp=@pp where id=@id ";
                com.Connection = this.con;
                com.CommandText = str;
                com.Parameters.Add("@pp", DbType.String, 50, "pp").Value = pp;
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
        /// 返回 id
        /// </summary>
        public int Insterpp(string pp)
        {
            try
            {
                // pp_Table inserts carry only the pp value; the id comes from the max(id) read
                // that follows.
                using (SQLiteCommand com = new SQLiteCommand("INSERT INTO pp_Table (pp) VALUES (@pp)", this.con))
                {
                    com.Parameters.Add("@pp", DbType.String, 50, "pp").Value = pp;

                    if (com.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }
                {
                    int id = 0;
                    using (SQLiteCommand com = new System.Data.SQLite.SQLiteCommand(string.Format("select max(id) as [id] FROM pp_Table"), con))
                    {
                        using (System.Data.SQLite.SQLiteDataReader dr = com.ExecuteReader())
                        {
                            if (dr.HasRows == false)
                            {
                                dr.Close();
                                return 0;
                            }
                            while (dr.Read())
                            {
                                id = (Convert.ToInt32(dr["id"]));
                            }
                            dr.Close();

                            return id;

                        }

                    }

                }
            }
            catch (System.Exception)
            {

                return 0;

            }
        }

        
        //***************季节 ***************

        /// <summary>
        /// 得到季节列表
        /// </summary>
        public DataTable GetjjTable()
        {
            // Same cached-table pattern on jj_Table; null covers both an empty table and a failed
            // query.
            jj_table.Clear();
            try
            {
                string sql;
                sql = string.Format("select * from jj_Table");

                SQLiteDataAdapter da = new SQLiteDataAdapter(sql, this.con);
                da.Fill(jj_table);
                if (jj_table.Rows.Count > 0)
                    return jj_table;

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        //删除季节通过ID
        public int DeljjForid(int id)
        {
            try
            {
                string sql;
                // id is formatted into the statement text as a decimal integer. The result is the
                // count of deleted rows, or 0.
                sql = string.Format("delete from jj_Table where id={0}", (id.ToString()));
                SQLiteCommand cmd = new SQLiteCommand(sql, this.con);
                int rt = cmd.ExecuteNonQuery();
                return rt;
            }

            catch (System.Exception)
            {

                return 0;

            }

        }

        //更新季节
        public bool Updatajj(int id, string jj)
        {
            try
            {
                SQLiteCommand com = new SQLiteCommand();
                // Writes only the jj column of the row with this id; returns false when no row
                // matches.
                string str = "update jj_Table set jj=@jj where id=@id ";
                com.Connection = this.con;
                com.CommandText = str;
                com.Parameters.Add("@jj", DbType.String, 50, "jj").Value = jj;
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
        /// 返回 id
        /// </summary>
        public int Insterjj(string jj)
        {
            try
            {
                using (SQLiteCommand com = new SQLiteCommand("INSERT INTO jj_Table (jj) VALUES (@jj)", this.con))
                {
                    com.Parameters.Add("@jj", DbType.String, 50, "jj").Value = jj;

                    if (com.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }
                {
                    int id = 0;
                    // Reads back the largest id in jj_Table as the id of the row just inserted; a
                    // reader without rows, or any exception, gives 0.
                    using (SQLiteCommand com = new System.Data.SQLite.SQLiteCommand(string.Format("select max(id) as [id] FROM jj_Table"), con))
                    {
                        using (System.Data.SQLite.SQLiteDataReader dr = com.ExecuteReader())
                        {
                            if (dr.HasRows == false)
                            {
                                dr.Close();
                                return 0;
                            }
                            while (dr.Read())
                            {
                                id = (Convert.ToInt32(dr["id"]));
                            }
                            dr.Close();

                            return id;

                        }

                    }

                }
            }
            catch (System.Exception)
            {

                return 0;

            }
        }
    }
}
