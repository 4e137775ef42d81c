/*
 * Data-access helpers over one SQLite database, each class holding a public con that callers must
 * set before use. QTKFTBClass lists and appends QTKF_Table rows for one hy_id, and GMHYClass looks
 * up one HY_Table row and copies its values, including the QTKF_Table czje total, into public
 * fields. BZSPTM_Class and SPZLTbClass fill a private DataTable and then answer row-index
 * questions from that cached copy, so the fill call has to come first and its rows stay until the
 * next fill. Most methods catch every exception and return 0, false or null, so a failure usually
 * looks the same as an empty result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.SQLite;


namespace TordaVik
{
    public class QTKFTBClass
    {

        /// <summary>
        /// One table instance is reused: every GetCurrentTB call clears and refills it, so a
        /// DataTable returned earlier changes under the caller on the next call.
        /// </summary>
        private DataTable CZ_table = new DataTable();

        /// <summary>
        /// Must be assigned before any method runs; GetCZJE and InsterCZJE execute commands on it
        /// directly, so it has to be open for them.
        /// </summary>
        public SQLiteConnection con;

        #region
        /// <summary>
        /// 查询当前流水表
        /// </summary>
        /// <returns></returns>
        public DataTable GetCurrentTB(int hyid)
        {
            // hyid 0 is treated as no member and yields null without touching the table, the same
            // value returned when the query fails.
            if (hyid == 0)
            {
                return null;
            }
            // Clear removes the rows but keeps the columns built by an earlier Fill, so Fill
            // appends into the same schema.
            CZ_table.Clear();
            try
            {
                // Only rows with czyy=1 are listed; YGH is the ygmc of the LSH_Table row whose ind
                // equals ygh_id, or NULL when none matches.
                string txtsql = String.Format("select id,CZTime,czje ,(select ygmc from LSH_Table where LSH_Table.ind=QTKF_Table.ygh_id) as [YGH]   from QTKF_Table  where czyy=1 and hy_id={0}", hyid.ToString());
                System.Data.SQLite.SQLiteDataAdapter tbadapt = new System.Data.SQLite.SQLiteDataAdapter(txtsql, con);
                tbadapt.Fill(CZ_table);
                return CZ_table;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Totals czje over every QTKF_Table row of the member, whatever its czyy, so the result
        /// can differ from the sum of the rows GetCurrentTB shows.
        /// </summary>
        public double GetCZJE(int hy_id)
        {
            double reszje = 0;
            try
            {
                string sqlCX = string.Format("select sum(czje) as [je] from QTKF_Table where hy_id={0}", hy_id.ToString());


                using (System.Data.SQLite.SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand(sqlCX, con))
                {

                    using (System.Data.SQLite.SQLiteDataReader reader = dbcmd.ExecuteReader())
                    {

                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            return 0;
                        }


                        // The aggregate gives a single row, so the loop reads it once.
                        while (reader.Read())
                        {

                            reszje = Convert.ToDouble(reader["je"]);
                        }
                        reader.Close();
                        return reszje;
                    }
                }
            }

            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Appends one row and reports whether SQLite counted it as inserted; any exception is
        /// shown in a message box and turns into false.
        /// </summary>
        public bool InsterCZJE(double czje, string lsdh, int czyy, int ygh_id, int hy_id, string CZTime)
        {
            try
            {

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand("INSERT INTO QTKF_Table (czje,lsdh,czyy,ygh_id,hy_id,CZTime) VALUES (@czje,@lsdh,@czyy,@ygh_id,@hy_id,@CZTime)", con))
                {
                    // A null lsdh is written as DBNull.Value so the column receives SQL NULL.
                    if (lsdh == null)
                    {
                        cmd.Parameters.Add("@lsdh", System.Data.DbType.String, 50, "lsdh").Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@lsdh", System.Data.DbType.String, 50, "lsdh").Value = lsdh;

                    }
                    // The stored CZTime is the current local clock as text in yyyy-MM-dd HH:mm:ss
                    // form, whose fixed width keeps string order equal to time order.
                    cmd.Parameters.Add("@CZTime", System.Data.DbType.DateTime, 4, "CZTime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@ygh_id", System.Data.DbType.Int32, 4, "ygh_id").Value = ygh_id;
                    cmd.Parameters.Add("@hy_id", System.Data.DbType.Int32, 4, "hy_id").Value = hy_id;

                    cmd.Parameters.Add("@czje", System.Data.DbType.Double, 8, "czje").Value = czje;
                    cmd.Parameters.Add("@czyy", System.Data.DbType.Int32, 4, "czyy").Value = czyy;



                    // ExecuteNonQuery returns the affected row count, so 1 means the row was
                    // added.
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
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "提示！");
                return false;
            }
        }




        #endregion

    }

    /// <summary>
    /// Holds one looked-up member; iniHY fills the public fields, and its failure paths clear hyid,
    /// hyzk, jf, cz, hykh and lsdh to 0 or null so callers can test hyid for 0.
    /// </summary>
    public class GMHYClass
    {
        public System.Data.SQLite.SQLiteConnection con;
        
        //会员ID
        public int hyid;
        //会员折扣
        public double hyzk;
        //会员可用积分
        public int jf;
        //会员充值金额
        public double cz;
        //会员卡号
        public string hykh;
        //输入的流水号
        public string lsdh;

        /// <summary>
        /// Set from KDL on a successful match; the reset paths in iniHY do not touch it.
        /// </summary>
        public int hykdl;

        /// <summary>
        /// Returns the matched HY_Table id with the fields filled, or 0 with them cleared when
        /// nothing is found, the row has ZT false, or any read fails. A non-zero hy_id selects by
        /// id and ignores hyhOrphone; otherwise the text must equal HYKH or Phone, or appear
        /// anywhere inside name.
        /// </summary>
        public int iniHY(string hyhOrphone, int hy_id, string jrlsdh)
        {
            try
            {
                hyid = 0;
                hyzk = 0;
                jf = 0;
                cz = 0;
                hykh = null;
                lsdh = null;

                string sqlCX = null;
                // Neither a key nor text was given, so there is nothing to look up.
                if (hy_id == 0 && string.IsNullOrEmpty(hyhOrphone))
                {
                    hyid = 0;
                    hyzk = 0;
                    jf = 0;
                    cz = 0;
                    hykh = null;
                    lsdh = null;
                    return 0;
                }


                if (hy_id == 0)
                {
                    // KYJF is ZJF minus YDHJF, and CZ is the czje sum from QTKF_Table, NULL when
                    // the member has no rows there.
                    sqlCX = "Select a.[id],[HYKH],[StartTime],[ZT],[Phone],[address],[name],[ZJF]-[YDHJF] as [KYJF],[SR] ,[SM],[XFCS],[ZK],[KDL] ,(SELECT sum(QTKF_TABLE.[czje]) from QTKF_TABLE where QTKF_TABLE.[hy_id]=a.[id]) as [CZ] From [HY_Table]  as a where HYKH=@hyh or Phone=@hyh or name like '%' || @hyh || '%'";
                }
                else
                {
                    sqlCX = string.Format("Select a.[id],[HYKH],[StartTime],[ZT],[Phone],[address],[name],[ZJF]-[YDHJF] as [KYJF],[SR] ,[SM],[XFCS],[ZK],[KDL] ,(SELECT sum(QTKF_TABLE.[czje]) from QTKF_TABLE where QTKF_TABLE.[hy_id]=a.[id]) as [CZ] From [HY_Table]  as a where a.id={0}", hy_id.ToString());
                }
                using (System.Data.SQLite.SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand(sqlCX, con))
                {
                    if (hy_id == 0)
                    {
                        // Only the text query uses @hyh; it is bound as a parameter and wrapped in
                        // % inside the SQL, and an empty text never gets here because it returned
                        // early above.
                        dbcmd.Parameters.Add("@hyh", System.Data.DbType.String).Value = hyhOrphone;
                    }

                    using (System.Data.SQLite.SQLiteDataReader reader = dbcmd.ExecuteReader())
                    {

                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            hyid = 0;
                            hyzk = 0;
                            jf = 0;
                            cz = 0;
                            hykh = null;
                            lsdh = null;
                            return 0;
                        }


                        // Each row overwrites the fields, so with several matches the last row
                        // wins; a row with ZT false met at any point clears everything and returns
                        // 0, even after earlier rows matched. Example: text matching row A with ZT
                        // true, then row B with ZT false, returns 0.
                        while (reader.Read())
                        {
                            // Convert.ToBoolean maps numeric 0 to false and other numbers to true;
                            // a NULL ZT throws and ends in the catch.
                            bool tempflag = Convert.ToBoolean(reader["ZT"]);
                            if (tempflag == false)
                            {
                                reader.Close();
                                hyid = 0;
                                hyzk = 0;
                                jf = 0;
                                cz = 0;
                                hykh = null;
                                lsdh = null;
                                return 0;
                            }
                            hykh = Convert.ToString(reader["HYKH"]);
                            // A NULL KYJF, as when ZJF or YDHJF is NULL, makes Convert.ToInt32
                            // throw, which resets everything through the catch.
                            jf = Convert.ToInt32(reader["KYJF"]);
                            hyzk = Convert.ToDouble(reader["ZK"]);
                            if (reader["CZ"] != DBNull.Value)
                            {
                                cz = Convert.ToDouble(reader["CZ"]);
                            }
                            else
                            {
                                cz = 0;
                            }
                            hyid = Convert.ToInt32(reader["id"]);
                            // The incoming jrlsdh is kept only when a member is accepted.
                            lsdh = jrlsdh;

                            hykdl = Convert.ToInt32(reader["KDL"]);

                        }
                        reader.Close();
                        return hyid;
                    }
                }
            }

            catch (Exception)
            {
                hyid = 0;
                hyzk = 0;
                jf = 0;
                cz = 0;
                hykh = null;
                lsdh = null;
                return 0;
            }
        }
    }

    /// <summary>
    /// Caches BZSPTM_Table; GetMC, GetTM, GetJG and DelRow address rows of that copy by index, so
    /// GetCurrentTB must have filled it first and selrow means a position in that last fill.
    /// </summary>
    public class BZSPTM_Class
    {
        private DataTable BZSPTM_table = new DataTable();
        public System.Data.SQLite.SQLiteConnection con;
        #region

        public DataTable GetCurrentTB()
        {

            // The returned object is this field, cleared and refilled on each call, so earlier
            // results change with it.
            BZSPTM_table.Clear();
            try
            {
                string txtsql = String.Format("SELECT [id],[spmc],[sptm],[jg] FROM [BZSPTM_Table]");
                System.Data.SQLite.SQLiteDataAdapter tbadapt = new System.Data.SQLite.SQLiteDataAdapter(txtsql, con);
                tbadapt.Fill(BZSPTM_table);
                return BZSPTM_table;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Empties BZSPTM_Table and returns the deleted row count; 0 comes back both for an already
        /// empty table and on any error. The cached copy keeps its rows until GetCurrentTB runs
        /// again.
        /// </summary>
        public int DelBZSPTM()
        {
            try
            {
                string txtsql =string.Format("delete from BZSPTM_Table");

                System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(txtsql, con);
                int result = cmd.ExecuteNonQuery();
                return result;
            }
            catch (Exception)
            {
                return 0;
            }


        }


        /// <summary>
        /// Returns 1 when a row was inserted and 0 otherwise, including on any exception.
        /// </summary>
        public int InsterBZSPTM(string mc, string tm, double jg)
        {
            try
            {
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand("INSERT INTO BZSPTM_Table (spmc, sptm,jg) VALUES (@spmc, @sptm,@jg)", con))
                {
                    cmd.Parameters.Add("@spmc", System.Data.DbType.String, 50, "spmc").Value = mc;
                    cmd.Parameters.Add("@sptm", System.Data.DbType.String, 50, "sptm").Value = tm;
                    cmd.Parameters.Add("@jg", System.Data.DbType.Double, 8, "jg").Value = jg;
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
            catch (Exception)
            {
                return 0;
            }
        }



        public bool GetMC(int selrow, ref string mc)
        {
            // Only the upper bound is checked; a negative selrow reaches Rows[] and throws to the
            // caller, since this method has no catch.
            if (selrow >= BZSPTM_table.Rows.Count)
            {
                return false;
            }
            // A NULL spmc comes out as an empty string, because DBNull.ToString returns an empty
            // string.
            mc = BZSPTM_table.Rows[selrow]["spmc"].ToString();
            return true;
        }

        public bool GetTM(int selrow, ref string tm)
        {
            if (selrow >= BZSPTM_table.Rows.Count)
            {
                return false;
            }
            tm = BZSPTM_table.Rows[selrow]["sptm"].ToString();
            return true;
        }

        /// <summary>
        /// A missing row and a NULL price both read as 0.
        /// </summary>
        public double GetJG(int selrow)
        {
            double res = 0;
            if (selrow >= BZSPTM_table.Rows.Count)
            {
                return 0;
            }
            if (BZSPTM_table.Rows[selrow]["jg"] != DBNull.Value)
            {
                res = Convert.ToDouble(BZSPTM_table.Rows[selrow]["jg"]);
            }
            return res;
        }

        /// <summary>
        /// Deletes the database row behind cached row selrow, found by its id. The cached table is
        /// not changed, so later indexes still count the deleted row until GetCurrentTB runs again;
        /// a NULL id leaves id at 0, and any error is ignored.
        /// </summary>
        public void DelRow(int selrow)
        {
            int id = 0;
            if (selrow >= BZSPTM_table.Rows.Count)
            {
                return;
            }
            if (BZSPTM_table.Rows[selrow]["id"] != DBNull.Value)
            {
                id = Convert.ToInt32(BZSPTM_table.Rows[selrow]["id"]);
            }
            try
            {
                string txtsql =string.Format("delete from [BZSPTM_Table] where id={0}", id.ToString());
                System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(txtsql, con);
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
        }


        #endregion
    }

    /// <summary>
    /// Product lookups: spzl_table and ypdm_table cache the last GetSPZLTb and GetYPDMTB results,
    /// and GetId and GetTM read spzl_table by row index, while the other methods query the database
    /// directly through con.
    /// </summary>
    public class SPZLTbClass
    {
        private DataTable spzl_table = new DataTable();
        private DataTable ypdm_table = new DataTable();
        public System.Data.SQLite.SQLiteConnection con;
        #region 
        /// <summary>
        /// 查询当前商品资料
        /// </summary>
        /// <param name="tm">商品码</param>
        /// <returns></returns>
        public DataTable GetSPZLTb(string tm)
        {
            try
            {
                spzl_table.Clear();

                string txtsql = null;
                // A term made only of ASCII letters, such as abc, is searched in SPZLTOGHS.sm,
                // which InsterJPM writes; because of the inner join only products with such a row
                // are found this way. Any other term, including an empty one, takes the second
                // query.
                if (IsLetter(tm))//之母
                {   
                    // zk is SPDQZKJ divided by SPLSJ rounded to 2 places, with 0 when SPLSJ is 0
                    // or NULL so no division by zero occurs; e.g. SPLSJ 50 and SPDQZKJ 40 give
                    // 0.8. Both queries leave out rows whose jy is not 0.
                    txtsql = "SELECT  a.id as id,a.spmc as spmc,a.spkh as spkh,a.spgg as spgg,a.spsize as spsize,(round(b.[kc],4)) as kc,b.pjjj as pjjj ,SPLSJ,round(SPDQZKJ,2) as SPDQZKJ,a.SPZPSM as SPZPSM,a.spdw as spdw,a.sptm as sptm  ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as zk   FROM [SPZLAndSPJG] as a left join  KCVIEW as b on b.[spzl_id]=a.[id] join SPZLTOGHS as c on c.[spzl_id]=a.[id]   where a.jy=0 and ( c.sm like '%' || @tm || '%') ";
                }
                else
                {
                    // sptm and spkh must match exactly while spmc only has to contain the term; an
                    // empty term makes the pattern %% and matches every row with a non-null spmc.
                    txtsql = "SELECT  id,spmc,spkh,spgg,spsize,(round(KCVIEW.[kc],4)) as kc,KCVIEW.pjjj as pjjj ,SPLSJ,round(SPDQZKJ,2) as SPDQZKJ,SPZPSM,spdw,sptm ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as zk   FROM [SPZLAndSPJG] left join  KCVIEW on KCVIEW.[spzl_id]=SPZLAndSPJG.[id]  where jy=0 and (sptm=@tm or [spkh]=@tm or spmc like '%' || @tm || '%') ";
                }

                System.Data.SQLite.SQLiteDataAdapter tbadapt = new System.Data.SQLite.SQLiteDataAdapter(txtsql, con);
                tbadapt.SelectCommand.Parameters.Add("@tm", System.Data.DbType.String).Value = tm;
                tbadapt.Fill(spzl_table);
                // No rows gives null rather than an empty table, so callers get null for both no
                // match and an error; spzl_table itself stays filled, empty here, for GetId and
                // GetTM.
                if (spzl_table.Rows.Count > 0)
                {
                    return spzl_table;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                // A null tm also ends here, because Regex.IsMatch throws ArgumentNullException on
                // null input.
                MessageBox.Show(exc.Message, "提示！");
                return null;
            }
        }


        private bool IsLetter(string str_Letter)
        {

            // The + needs at least one character, so an empty string is not a letter term; letters
            // outside A-Z, such as accented ones, also fail.
            return System.Text.RegularExpressions.Regex.IsMatch(str_Letter, @"^[A-Za-z]+$");
        }




        /// <summary>
        /// Returns 0 for a row index past the end, a NULL id or any error, so 0 doubles as not
        /// found.
        /// </summary>
        public int GetId(int selrow)
        {
            try
            {
                int res = 0;
                if (selrow >= spzl_table.Rows.Count)
                {
                    return 0;
                }
                if (spzl_table.Rows[selrow]["id"] != DBNull.Value)
                {
                    res = Convert.ToInt32(spzl_table.Rows[selrow]["id"]);
                }
                return res;
            }

            catch (Exception)
            {
                return 0;
            }
        }



        /// <summary>
        /// Returns null for a row index past the end, a NULL sptm or any error; otherwise the sptm
        /// of that cached row.
        /// </summary>
        public string GetTM(int selrow)
        {
            try
            {
                string res = null;
                if (selrow >= spzl_table.Rows.Count)
                {
                    return null;
                }
                if (spzl_table.Rows[selrow]["sptm"] != DBNull.Value)
                {
                    res = spzl_table.Rows[selrow]["sptm"].ToString();
                }

                return res;
            }
            catch (Exception)
            {
                return null;
            }



        }

        //-------------艺品代码相关
        public string GetYPDMForTM(string tm)
        {
            if (string.IsNullOrEmpty(tm))
            {
                return null;
            }
            string res = null;
            try
            {
                // Maps a YPDM_Table code to the sptm of its product through spzl_id; with the left
                // join a code whose product is missing still yields a row, and Convert.ToString of
                // that NULL gives an empty string rather than null.
                string txtsql = "select b.[sptm] from YPDM_Table as a left join  spzl_table as b on b.[id]=a.[spzl_id] where a.[tm]=@tm ";

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(txtsql, con))
                {
                    cmd.Parameters.Add("@tm", System.Data.DbType.String).Value = tm;

                    using (System.Data.SQLite.SQLiteDataReader reader = cmd.ExecuteReader())
                    {

                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            return null;
                        }


                        // If the code occurs more than once, the last row read decides the result.
                        while (reader.Read())
                        {
                            res = Convert.ToString(reader["sptm"]);

                        }
                        reader.Close();
                        return res;
                    }

                }

            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the shared ypdm_table holding every code of one product; it is empty, not null,
        /// when there are none, and null after a message box on error.
        /// </summary>
        public DataTable GetYPDMTB(int spzl_id)
        {
            try
            {
                ypdm_table.Clear();

                string txtsql = null;

                txtsql = String.Format("SELECT  [id],[tm],[spzl_id]  FROM YPDM_Table where  spzl_id='{0}' ", spzl_id.ToString());

                System.Data.SQLite.SQLiteDataAdapter tbadapt = new System.Data.SQLite.SQLiteDataAdapter(txtsql, con);
                tbadapt.Fill(ypdm_table);
                return ypdm_table;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示！");
                return null;
            }
        }


        /// <summary>
        /// id 0 is refused with 0 before any SQL runs; otherwise the result is the number of rows
        /// deleted.
        /// </summary>
        public int DelTM(int id)
        {
            try
            {


                string txtsql = null;

                if (id != 0)
                {
                    txtsql = string.Format("delete from YPDM_Table where id={0}", id.ToString());
                }
                else
                {
                    return 0;
                }
                System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(txtsql, con);
                int result = cmd.ExecuteNonQuery();
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the inserted row count, 1 on success, or 0 on any exception.
        /// </summary>
        public int InsertNewTM(string tm, int spzlid)
        {
            try
            {
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand("INSERT INTO YPDM_Table (tm,spzl_id) VALUES (@tm,@spzl_id)",con))
                {
                    cmd.Parameters.Add("@tm", System.Data.DbType.String, 50, "tm").Value = tm;
                    cmd.Parameters.Add("@spzl_id", System.Data.DbType.Int32, 4, "spzl_id").Value = spzlid;

                    int oo = cmd.ExecuteNonQuery();
                    return oo;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Returns the id of the first row SQLite yields among matches on sptm, sphh or a name
        /// containing tm; with no ORDER BY which product comes first is not fixed, and no jy filter
        /// applies here, unlike GetSPZLTb.
        /// </summary>
        public int GetSPZLid(string tm)
        {
            if (string.IsNullOrEmpty(tm))
            {
                return 0;
            }
            int reszje = 0;
            try
            {
                string sqlCX = "SELECT  [id]  FROM [SPZL_Table] where  sptm=@tm or sphh=@tm or spmc like '%' || @tm || '%'";

                using (System.Data.SQLite.SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand(sqlCX, con))
                {
                    dbcmd.Parameters.Add("@tm", System.Data.DbType.String).Value = tm;

                    using (System.Data.SQLite.SQLiteDataReader reader = dbcmd.ExecuteReader())
                    {

                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            return 0;
                        }
                        if (reader.Read())
                        {

                            reszje = Convert.ToInt32(reader["id"]);
                        }
                        reader.Close();
                        return reszje;
                    }

                }

            }

            catch (Exception)
            {
                return 0;
            }
        }

        public string GetSPhh(int spzlid)
        {
            if (spzlid == 0)
            {
                return null;
            }
            string reszje = null;
            try
            {
                // A NULL sphh returns an empty string via Convert.ToString, distinct from the null
                // given for a missing id.
                string sqlCX = string.Format("SELECT  sphh  FROM [SPZL_Table] where  id ={0}", spzlid.ToString());
                using (System.Data.SQLite.SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand(sqlCX, con))
                {

                    using (System.Data.SQLite.SQLiteDataReader reader = dbcmd.ExecuteReader())
                    {

                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            return null;
                        }
                        if (reader.Read())
                        {

                            reszje = Convert.ToString(reader["sphh"]);
                        }
                        reader.Close();
                        return reszje;
                    }

                }

            }

            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Same pattern as GetSPhh for spmc; GetJPM relies on its null result to mean no product.
        /// </summary>
        public string GetSPMC(int spzlid)
        {
            if (spzlid == 0)
            {
                return null;
            }
            string reszje = null;
            try
            {
                string sqlCX = string.Format("SELECT  spmc  FROM [SPZL_Table] where  id ={0}", spzlid.ToString());
                using (System.Data.SQLite.SQLiteCommand dbcmd = new System.Data.SQLite.SQLiteCommand(sqlCX, con))
                {

                    using (System.Data.SQLite.SQLiteDataReader reader = dbcmd.ExecuteReader())
                    {

                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            return null;
                        }
                        if (reader.Read())
                        {

                            reszje = Convert.ToString(reader["spmc"]);
                        }
                        reader.Close();
                        return reszje;
                    }

                }

            }

            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sums SPSL for one product over spck_table rows stamped before the given day, rounded to
        /// 3 places, and returns 0 when there are none or on error.
        /// </summary>
        public double GetQCKC(int spzl_id, string qctime)
        {
            try
            {
                double reskc = 0;
                string sqlck = string.Format("select round(sum(SPSL),3) as kc  FROM spck_table where spzl_id={0} and CKDateTime<@qctime", spzl_id.ToString());

                System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand();
                cmd.Connection = con;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = sqlck;
                // The bound is the text qctime followed by 00:00:59 and is compared as a string,
                // so the result depends on qctime sharing CKDateTime's text format; e.g. for day D
                // a row stamped D 00:00:30 still counts while D 00:01:00 does not.
                cmd.Parameters.Add("@qctime", System.Data.DbType.String).Value = qctime + " 00:00:59";

                System.Data.SQLite.SQLiteDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows == false)
                {
                    reader.Close();
                    return 0;
                }
                if (reader.Read())
                {
                    // sum over no rows gives NULL, which stays 0 here.
                    if (reader["kc"] != DBNull.Value)
                    {
                        reskc = Convert.ToDouble(reader["kc"]);
                    }
                }
                reader.Close();
                return reskc;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Passes the product name to SetYPMClass.GetABC and returns its result; null means no name
        /// was found or the call threw.
        /// </summary>
        public string GetJPM(int spzl_id)
        {
            try
            {
                string spname = GetSPMC(spzl_id);
                if (spname == null)
                {
                    return null;
                }
                SetYPMClass cl = new SetYPMClass();

                string jpm = cl.GetABC(spname);
                return jpm;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Replaces the product's SPZLToGHS entry: old rows are deleted first so only the new sm
        /// remains. The two statements run separately, so if the insert throws the delete has
        /// already happened and 0 is returned.
        /// </summary>
        public int InsterJPM(int spzl_id, string jpm)
        {
            try
            {
                int result = 0;
                // A zero id or empty text returns 0 before anything is deleted.
                if (spzl_id == 0 || string.IsNullOrEmpty(jpm))
                {
                    return 0;
                }
                using (System.Data.SQLite.SQLiteCommand cmd1 = new System.Data.SQLite.SQLiteCommand(string.Format("delete from SPZLToGHS where spzl_id={0}", spzl_id.ToString()),con))
                {
                    cmd1.ExecuteNonQuery();
                }

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand("INSERT INTO SPZLToGHS (sm,spzl_id) VALUES (@sm,@spzl_id)", con))
                {
                    cmd.Parameters.Add("@sm", System.Data.DbType.String, 50, "sm").Value = jpm;
                    cmd.Parameters.Add("@spzl_id", System.Data.DbType.Int32, 4, "spzl_id").Value = spzl_id;

                    result = cmd.ExecuteNonQuery();

                }
                return result;
            }
            catch (Exception)
            {
                return 0;
            }


        }



        #endregion

    }

}
