/*
 * Provides a point-of-sale form with access to a local SQLite file. It covers salesperson lookups,
 * product lists and search, and the tables DD_tb/DDmx_tb, Androidrkd_tb and adpd_tb. ConnectData
 * opens the single connection that every other method uses, and CloseCon releases it. Most methods
 * take a static lock and run one SQL statement. They then return an id or count, or clear, refill
 * and return one of the class's reusable DataTables (null when it comes back empty). AutoJZ chains
 * several of them: it reads an order and its lines, writes a receipt row, stages each line in an
 * SPCKRKClass stock-out, and records the salesperson sale.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
namespace TordaVik
{
    /// <summary>
    /// Each instance owns one connection and its own cached tables, so ConnectData must succeed
    /// before any query method is called; every command is built on con.
    /// </summary>
    public class APPVisterClass
    {
        /// <summary>
        /// Created and opened by ConnectData. AutoJZ also hands it to SPCKRKClass and, through that
        /// object, to XSYClass.
        /// </summary>
        public  SQLiteConnection con;
        /// <summary>
        /// Replaced by each AutoJZ call, so afterwards it holds the stock-out built for the last
        /// order settled.
        /// </summary>
        public SPCKRKClass spcrkclass;
        /// <summary>
        /// lsh, ss, ys, zsl and xsymc are outputs of AutoJZ: order number, sum of line je, sum of
        /// lsj*sl, total quantity and salesperson name. They are reset at its start.
        /// </summary>
        public string lsh;
        public double ss;
        public double ys;
        public double zsl;
        public string xsymc;
        /// <summary>
        /// Static, so one lock serialises the locked sections across every instance, not only this
        /// one. AutoJZ, AddSPQTXS, IsSYB, delrow and the Updata methods run without taking it.
        /// </summary>
        private static readonly object thisLock = new object();




        /// <summary>
        /// Returns false both when Open throws and when the connection ends in any state other than
        /// Open. PosDB.db is looked for next to the executable, and Pooling=TRUE lets the provider
        /// reuse the underlying handle across close and reopen.
        /// </summary>
        public bool ConnectData()
        {
            try
            {
                con = new SQLiteConnection();
                con.ConnectionString = "Data Source=" + Application.StartupPath + "\\PosDB.db;Pooling=TRUE";
                con.Open();
            }
            catch (Exception)
            {
                return false;
            }
            if (con.State != ConnectionState.Open) return false;
            return true;
        }
        /// <summary>
        /// Requires a prior ConnectData because con is only created there; a null con throws here,
        /// since nothing is caught. Close runs only on an open connection, while Dispose always
        /// runs.
        /// </summary>
        public void CloseCon()
        {
            if (con.State == ConnectionState.Open) con.Close();
            con.Dispose();

        }

        #region 销售员
        /// <summary>
        /// Per-instance salesperson cache. It gets its columns only from a GetCurrentTB fill, and
        /// GetYSXid both searches it and appends to it.
        /// </summary>
        private DataTable xsy_table = new DataTable();
        /// <summary>
        /// Clears the cache and fills it with rows whose id is 0, which also gives the table its
        /// column schema. Unlike the other getters it returns the table even when empty, and null
        /// only on an exception.
        /// </summary>
        public DataTable GetCurrentTB()
        {
            try
            {
                lock (thisLock)
                {
                    xsy_table.Clear();
                    string strsearch = String.Format("SELECT *  from XSY_Table where id=0");
                    SQLiteDataAdapter adap = new SQLiteDataAdapter(strsearch, con);
                    adap.Fill(xsy_table);
                    return xsy_table;
                }
          }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Finds a salesperson id by name mc and kl, first in xsy_table and then in XSY_Table. On a
        /// database hit the row is appended to the cache, and gh receives xsgh unless it is DBNull.
        /// Empty mc, no match and exceptions give 0. GetCurrentTB must have run first: without its
        /// columns, writing mainrow["id"] throws and the catch returns 0.
        /// </summary>
        public int GetYSXid(string mc, string kl,ref string gh)
        {
            if (String.IsNullOrEmpty(mc))
                return 0;
            try
            {
                lock (thisLock)
                {
                int retid = 0;
                // IsSYB picks the branch: false when spck_table has more than 1000 rows or the
                // count fails, true otherwise. Both branches scan the cache first and then run the
                // same query.
                if (!IsSYB()) //缓存
                {
                    for (int i = 0; i < xsy_table.Rows.Count; i++)
                    {
                        string splevel = xsy_table.Rows[i]["mc"].ToString();
                        // A row matches only when kl is equal as well. CompareTo on the name is
                        // culture-sensitive, while IsSameKL compares ordinally.
                        if (mc.CompareTo(splevel) == 0 && IsSameKL(xsy_table.Rows[i], kl))
                        {
                            int.TryParse(xsy_table.Rows[i]["id"].ToString(), out retid);
                            return retid;
                        }
                    }
                    string strSQL = "SELECT id,mc,xsgh,sm,kl  FROM [XSY_Table] where  mc=@mc and kl=@kl ";
                    using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL, con))
                    {
                        commodityCommand.Parameters.AddWithValue("@mc", mc);
                        // A null kl is bound as an empty string, the same substitution IsSameKL
                        // makes, so the cache and the query treat null alike.
                        commodityCommand.Parameters.AddWithValue("@kl", kl ?? "");
                        SQLiteDataReader reader = commodityCommand.ExecuteReader();
                        if (!reader.HasRows)
                        {
                            reader.Close();
                            return 0;
                        }
                        // Only the first matching row is read and cached, even if XSY_Table has
                        // several with the same mc and kl.
                        if (reader.Read())
                        {
                            retid = Convert.ToInt32(reader["id"]);
                            DataRow mainrow=xsy_table.NewRow();
                            mainrow["id"]=retid;
                            mainrow["mc"]=reader["mc"];
                            mainrow["xsgh"] = reader["xsgh"];
                            mainrow["kl"] = reader["kl"];
                            // gh keeps whatever value the caller passed in when xsgh is DBNull.
                            if (!Convert.IsDBNull(reader["xsgh"]))
                            { gh = Convert.ToString(reader["xsgh"]); }
                            xsy_table.Rows.Add(mainrow);
                        }
                        reader.Close();

                        return 182;
                    }
                }
                // Same cache scan and query as the branch above; here the id read from the
                // database is what the method returns.
                for (int i = 0; i < xsy_table.Rows.Count; i++)
                {
                    string splevel = xsy_table.Rows[i]["mc"].ToString();
                    if (mc.CompareTo(splevel) == 0 && IsSameKL(xsy_table.Rows[i], kl))
                    {
                        int.TryParse(xsy_table.Rows[i]["id"].ToString(), out retid);
                        return retid;
                    }
                }
                string strSQL1 = "SELECT id,mc,xsgh,sm,kl  FROM [XSY_Table] where  mc=@mc and kl=@kl ";
                using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL1, con))
                {
                    commodityCommand.Parameters.AddWithValue("@mc", mc);
                    commodityCommand.Parameters.AddWithValue("@kl", kl ?? "");
                    SQLiteDataReader reader = commodityCommand.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close();
                        return 0;
                    }
                    if (reader.Read())
                    {
                        retid = Convert.ToInt32(reader["id"]);
                        DataRow mainrow = xsy_table.NewRow();
                        mainrow["id"] = retid;
                        mainrow["mc"] = reader["mc"];
                        mainrow["xsgh"] = reader["xsgh"];
                        mainrow["kl"] = reader["kl"];
                        if (!Convert.IsDBNull(reader["xsgh"]))
                        { gh = Convert.ToString(reader["xsgh"]); }
                        xsy_table.Rows.Add(mainrow);
                    }
                    reader.Close();

                    return retid;
                }
            }
            }
            catch (Exception)
            {
                return 0;
            }

        }
        /// <summary>
        /// A cached row with DBNull kl never matches, not even a null or empty argument, because a
        /// null kl is compared as "".
        /// </summary>
        private static bool IsSameKL(DataRow row, string kl)
        {
            if (Convert.IsDBNull(row["kl"]))
                return false;
            return String.Equals(Convert.ToString(row["kl"]), kl ?? "", StringComparison.Ordinal);
        }
        /// <summary>
        /// Returns the img value of salesperson id. It returns 0 for id 0, for no row, or on any
        /// exception; a DBNull img also gives 0.
        /// </summary>
        public int GetXSYImg(int id)
        {
            if (id == 0)
                return 0;
            int img=0;
            try
            {
                lock (thisLock)
                {
                // id is an int, so formatting it into the SQL text inserts only digits.
                string strSQL = String.Format("SELECT img  FROM [XSY_Table] where id={0} ",  id.ToString());
                using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL, con))
                {
                    SQLiteDataReader reader = commodityCommand.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close();
                        return 0;
                    }
                    if (reader.Read())
                    {
                        if (!Convert.IsDBNull(reader["img"]))
                            img = Convert.ToInt32(reader["img"]);

                    }
                    reader.Close();
                    return img;
                }
            }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Removes the first cached row whose id equals xsyid, so the next GetYSXid for that name
        /// queries the database again. It takes no lock, and any error, such as a DBNull id, is
        /// swallowed.
        /// </summary>
        public void delrow(int xsyid)
        {
            try
            {
                for (int i = 0; i < xsy_table.Rows.Count; i++)
                {
                    int rowid = Convert.ToInt32(xsy_table.Rows[i]["id"]);
                    if (xsyid == rowid)
                    {
                        xsy_table.Rows.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #region 商品类别
        /// <summary>
        /// Each call clears and refills the same instance, so a table returned earlier changes
        /// under its holder on the next call. spzl_table is shared by GetSPZLTable and
        /// GetSPZLTableForTM.
        /// </summary>
        private DataTable spdl_table = new DataTable();
        private DataTable spzl_table = new DataTable();
        /// <summary>
        /// Returns all SPDL_Table rows ordered by id, or null when there are none or the fill
        /// fails.
        /// </summary>
        public DataTable GetSPDLTable()
        {
            try
            {
                lock (thisLock)
                {
                spdl_table.Clear();
                string strsearch = String.Format("select * from SPDL_Table order by id");
                SQLiteDataAdapter adap = new SQLiteDataAdapter(strsearch, con);
                adap.Fill(spdl_table);
                if (spdl_table.Rows.Count > 0)
                {
                    return spdl_table;
                }
                return null;
              }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// True only for a non-empty run of ASCII letters A–Z or a–z. A null argument makes
        /// Regex.IsMatch throw.
        /// </summary>
        private bool IsLetter(string str_Letter)
        {  //英文字母的正则表达式
            return System.Text.RegularExpressions.Regex.IsMatch(str_Letter, "^[A-Za-z]+$");
        }

        /// <summary>
        /// Lists products of category dlid with jy=0, sorted by spkh and left-joined to KCVIEW for
        /// stock kc, rounded to 4 places and null where the view has no row. zk is SPDQZKJ/SPLSJ to
        /// 2 places, or 0 when SPLSJ is null or 0; for example, SPLSJ 80 and SPDQZKJ 60 give 0.75.
        /// Returns null when there are no rows or on error.
        /// </summary>
        public DataTable GetSPZLTable(int dlid)
        {
            try
            {
                lock (thisLock)
                {
                spzl_table.Clear();
                string strsearch = String.Format("SELECT  id,spmc,spkh,spgg,spsize,(round(KCVIEW.[kc],4)) as kc ,SPLSJ,round(SPDQZKJ,2) as SPDQZKJ,SPZPSM ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as zk   FROM [SPZLAndSPJG] left join  KCVIEW on KCVIEW.[spzl_id]=SPZLAndSPJG.[id]  where jy=0 and spdl_id={0} order by spkh ", dlid.ToString());
                SQLiteDataAdapter adap = new SQLiteDataAdapter(strsearch, con);
                adap.Fill(spzl_table);
                if (spzl_table.Rows.Count > 0)
                {
                    return spzl_table;
                }
                return null;
              }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Searches jy=0 products by tm: an exact sptm or spkh, or tm contained in spmc or in the
        /// sm of a joined SPZLTOGHS row. qx 1 adds KCVIEW.pjjj, and any other qx puts 0 in that
        /// column, so pjjj exists either way. Because of the left join, a product appears once per
        /// joined SPZLTOGHS row that passes the filter.
        /// </summary>
        public DataTable GetSPZLTableForTM(string tm,int qx)
        {
            try
            {
                lock (thisLock)
                {
                spzl_table.Clear();
                string strsearch=null;
                if(qx==1)
                strsearch = "SELECT [SPZLAndSPJG].[id] as id,spmc,spkh,spgg,spsize,(round(KCVIEW.[kc],4)) as kc,KCVIEW.pjjj as pjjj ,SPLSJ,round(SPDQZKJ,2) as SPDQZKJ,SPZPSM ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as zk   FROM [SPZLAndSPJG] left join  KCVIEW on KCVIEW.[spzl_id]=SPZLAndSPJG.[id] left join SPZLTOGHS as c on c.[spzl_id]=[SPZLAndSPJG].[id]   where jy=0 and (sptm=@tm or [spkh]=@tm or spmc like '%' || @tm || '%' or c.sm like '%' || @tm || '%') ";
                else
                    strsearch = "SELECT [SPZLAndSPJG].[id] as id,spmc,spkh,spgg,spsize,(round(KCVIEW.[kc],4)) as kc,0 as pjjj ,SPLSJ,round(SPDQZKJ,2) as SPDQZKJ,SPZPSM ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as zk   FROM [SPZLAndSPJG] left join  KCVIEW on KCVIEW.[spzl_id]=SPZLAndSPJG.[id] left join SPZLTOGHS as c on c.[spzl_id]=[SPZLAndSPJG].[id]   where jy=0 and (sptm=@tm or [spkh]=@tm or spmc like '%' || @tm || '%' or c.sm like '%' || @tm || '%') ";
                SQLiteCommand searchCommand = new SQLiteCommand(strsearch, con);
                // tm is bound, and the SQL wraps it in '%' with ||. A null tm becomes "", which
                // matches every non-null spmc and so lists all jy=0 products.
                searchCommand.Parameters.AddWithValue("@tm", tm ?? "");
                SQLiteDataAdapter adap = new SQLiteDataAdapter(searchCommand);
                adap.Fill(spzl_table);
                if (spzl_table.Rows.Count > 0)
                {
                    return spzl_table;
                }
                return null;
            }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 订单
        /// <summary>
        /// Reports whether DD_tb already has a row with this _id and ddh. An exception counts as
        /// found, so InsertDDNewRow then skips the insert and returns 0.
        /// </summary>
        private bool FindDD(string ddid, string ddh)
        {
            try
            {
                lock (thisLock)
                {
                string strSQL = "SELECT _id  FROM [DD_tb] where _id=@_id and ddh=@ddh ";
                using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL, con))
                {
                    commodityCommand.Parameters.AddWithValue("@_id", ddid ?? "");
                    commodityCommand.Parameters.AddWithValue("@ddh", ddh ?? "");
                    SQLiteDataReader reader = commodityCommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Close();
                        return true;
                    }
                    reader.Close();
                    return false;
                }
            }
            }
            catch (Exception )
            {
                return true;
            }

        }
        /// <summary>
        /// Inserts one SPQTXS_Table row stamped with the local time as text, then reads back
        /// max(id) among rows with the same QTLSH as the new id. Returns 0 when nothing was
        /// inserted or on any exception, and takes no lock itself.
        /// </summary>
        private int AddSPQTXS(string lsh, int yg_id, int hy_id, int thdh_id, double ss, double xjje, double ylje, double kfje, double ys, double dj, string sm)
        {
            

            try
            {
                using (SQLiteCommand addCommand = new SQLiteCommand("INSERT INTO SPQTXS_Table (QTLSH,yg_id,HY_id,thdh_id,ss,xjje,ylje,kfje,sm,Time,ys,dj) VALUES (@QTLSH,@yg_id,@HY_id,@thdh_id,@ss,@xjje,@ylje,@kfje,@sm,@Time,@ys,@dj)", con))
                {
                    addCommand.Parameters.Add("@QTLSH", DbType.String, 50, "QTLSH").Value = lsh;
                    addCommand.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    addCommand.Parameters.Add("@HY_id", DbType.Int32, 4, "HY_id").Value = hy_id;
                    addCommand.Parameters.Add("@thdh_id", DbType.Int32, 4, "thdh_id").Value = thdh_id;
                    addCommand.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;
                    addCommand.Parameters.Add("@xjje", DbType.Double, 8, "xjje").Value = xjje;
                    addCommand.Parameters.Add("@ylje", DbType.Double, 8, "ylje").Value = ylje;
                    addCommand.Parameters.Add("@kfje", DbType.Double, 8, "kfje").Value = kfje;
                    addCommand.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    addCommand.Parameters.Add("@Time", DbType.DateTime, 4, "Time").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    addCommand.Parameters.Add("@ys", DbType.Double, 8, "ys").Value = ys;
                    addCommand.Parameters.Add("@dj", DbType.Double, 8, "dj").Value = dj;
                    if (addCommand.ExecuteNonQuery() == 0)
                        return 0;
                    int retid = 0;
                    {
                        // Taking max(id) for this QTLSH means that, if an earlier row shares the
                        // number, the newest and highest id is still the one returned.
                        string strSQL = "select max(id) as [id] FROM SPQTXS_Table where QTLSH = @QTLSH";
                        using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL, con))
                        {
                            commodityCommand.Parameters.AddWithValue("@QTLSH", lsh);
                            SQLiteDataReader reader = commodityCommand.ExecuteReader();
                            if (!reader.HasRows)
                            {
                                reader.Close();
                                return 0;
                            }
                            while (reader.Read())
                            {
                                retid = Convert.ToInt32(reader["id"]);
                            }
                            reader.Close();
                            return retid;
                        }
                    }
               }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Settles order newddid as a sale by employee tyg_id. The steps run in order: read the
        /// header and totals, load its lines into ddmx_tb, write the receipt, stage each line in a
        /// new SPCKRKClass, run the stock-out, and record the salesperson sale. Returns false when
        /// the order has no salesperson or no lines, or when anything throws; steps already done
        /// stay done.
        /// </summary>
        public bool AutoJZ(int newddid, int tyg_id)
        {
            try
            {

 
                // The public outputs are reset first, so an early false return leaves them empty
                // rather than holding the previous order's values.
                lsh = null;
                int ddh_id = 0;
                int hy_id = 0;
                int thdh_id = 0;
               ss = 0;
                double xjje = 0;
               double ylje = 0;
               ys = 0;
                zsl = 0;
                double dj = 0;
                string sm=null;
                xsymc = null;
                {
                    // je sums the line amounts and ys sums lsj*sl. When the order has no lines
                    // both are NULL, converting them throws, and the catch returns false.
                    string strsql = String.Format("SELECT a.[id],a.[ddh],a.[ddtime],a.[xsy_id],a.[stat],a.[sm] ,(select sum(je) from DDmx_tb where DDmx_tb.mastddtb_id=a.id) as je ,(select sum(lsj*sl) from DDmx_tb where DDmx_tb.mastddtb_id=a.id) as ys from DD_tb as a  where a.id={0}", newddid.ToString());
                    using (SQLiteCommand commodityCommand = new SQLiteCommand(strsql, con))
                    {
                        SQLiteDataReader reader = commodityCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            if (reader.Read())
                            {
                                lsh = reader["ddh"].ToString();
                                ddh_id = Convert.ToInt32(reader["xsy_id"]);
                                ss = Convert.ToDouble(reader["je"]);
                                ys = Convert.ToDouble(reader["ys"]);
                                sm = "手机结算";
                            }

                        }
                        reader.Close();
                    }
                }
                // An xsy_id of 0, or no matching order row, stops the settlement before anything
                // is written.
                if (ddh_id == 0) return false;
                // Loads ddmx_tb, which the loop below reads; null means the order has no lines.
                if (GetDDMXTable(newddid) == null)
                    return false;
                spcrkclass = new SPCKRKClass(0, con);

                // Arguments are offset from the parameter names. ss is passed as both ss and xjje,
                // local xjje (0) lands in ylje, and ylje (0) lands in kfje. hy_id, thdh_id and dj
                // are 0, and ys goes in as ys.
                int qtid=AddSPQTXS( lsh,  tyg_id,hy_id,thdh_id, ss,ss,xjje, ylje, ys, dj, sm); //添加小票
                // Called once before the loop; every InsertTempTable call below goes to this same
                // SPCKRKClass instance.
                spcrkclass.GetTempTable();
                for (int i = 0; i < ddmx_tb.Rows.Count; i++)
                {
                    int spzl_id = Convert.ToInt32(ddmx_tb.Rows[i]["spzl_id"].ToString());
                    double numbers = Convert.ToDouble(ddmx_tb.Rows[i]["sl"].ToString());
                    double je = Convert.ToDouble(ddmx_tb.Rows[i]["je"].ToString());
                    double currentlsj=0;
                    zsl += numbers;
                    // The unit price is je/sl plus 0.001, rounded to 2 places. je 2.25 over sl 2
                    // is 1.125, which becomes 1.126 and rounds to 1.13, not the 1.12 that
                    // Math.Round's default round-half-to-even gives. A zero quantity gives price 0
                    // and avoids dividing by zero.
                    if (numbers != 0)
                    currentlsj =Math.Round( je / numbers+0.001, 2);
                    else currentlsj = 0;
                    spcrkclass.spzl_id = spzl_id;
                    // spzl_id is set just before GetSPZL, and the spcrkclass fields copied into
                    // tbrow are read only after it.
                    spcrkclass.GetSPZL(null);
                    double kc = 0;
                    double pjjj = 0;
                    // Stock and average cost from GetKCAndPJJJ become both cbjhj and pjjj of the
                    // row, and kc is passed to InsertTempTable.
                    spcrkclass.GetKCAndPJJJ(ref kc, ref pjjj);
                    SPRKStruct tbrow = new SPRKStruct();
                    spcrkclass.Inisprkdata(ref tbrow);
                    spcrkclass.sppjjj = pjjj;
                    spcrkclass.spkc = kc;
                    tbrow.cbjhj = spcrkclass.sppjjj;//成本价
                    tbrow.spdi_id = spcrkclass.spdl_id;
                    tbrow.splsj = spcrkclass.splsj;
                    tbrow.spsl = numbers;
                    tbrow.spzl_id = spcrkclass.spzl_id;
                    tbrow.pjjj = spcrkclass.sppjjj;
                    tbrow.spmc = spcrkclass.spmc;
                    tbrow.sptm = spcrkclass.sptm;
                    tbrow.sphh = spcrkclass.sphh;
                    tbrow.spdw = spcrkclass.spdw;
                    tbrow.spgg = spcrkclass.spgg;
                    tbrow.spdqlsj = currentlsj;
                    tbrow.xl_id = spcrkclass.xl_id;
                    tbrow.spsize = spcrkclass.spsize;
                    tbrow.spkh = spcrkclass.spkh;
                    spcrkclass.InsertTempTable(tbrow, spcrkclass.spkc);
                }
                // The receipt id from AddSPQTXS is handed over before SPCKForTB, which gets the
                // employee, the order number and the current time as text.
                spcrkclass.SetSPQTLSid(qtid);
                spcrkclass.SPCKForTB(tyg_id, 0, lsh, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),2);    //更新销售小票主表 
                // XSYClass reuses the stock-out's connection. The salesperson is the order's
                // xsy_id, and the amount recorded is ss.
                XSYClass sry=new XSYClass();
                sry.con=spcrkclass.con;
                xsymc = sry.GetXSYMC(ddh_id);
                sry.InsterXSYXS(ddh_id, qtid, ss, xsymc);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Adds one DD_tb header unless FindDD sees the same _id and ddh, then returns max(id) of
        /// the whole table as the new id. stat is parsed from text, with 0 when it cannot be
        /// parsed, and lsdh copies ddh only when stat is 2. Empty ddh and sm are stored as NULL,
        /// and an empty ddtime as the current time. Duplicates, zero inserted rows and errors
        /// return 0; errors also show a message box.
        /// </summary>
        public int InsertDDNewRow(DDtb tbrow)
        {
            try
            {
                lock (thisLock)
               {
                // FindDD takes the same static lock again. C# lock is reentrant for the thread
                // that holds it, so this nested call does not block.
                if (FindDD(tbrow._id,tbrow.ddh)) return 0;
                int state = 0;
                int.TryParse(tbrow.stat, out state);
                using (SQLiteCommand addCommand = new SQLiteCommand("INSERT INTO DD_tb (_id,ddh,ddtime,xsy_id,stat,sm,lsdh)  VALUES (@_id,@ddh,@ddtime,@xsy_id,@stat,@sm,@lsdh)", con))
                {
                    addCommand.Parameters.Add("@_id", DbType.Int32, 4, "_id").Value = tbrow._id;
                    if (!string.IsNullOrEmpty(tbrow.ddh))
                    addCommand.Parameters.Add("@ddh", DbType.String, 50, "ddh").Value = tbrow.ddh;
                    else addCommand.Parameters.Add("@ddh", DbType.String, 50, "ddh").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.ddtime))
                    addCommand.Parameters.Add("@ddtime", DbType.DateTime, 4, "ddtime").Value = tbrow.ddtime;
                    else addCommand.Parameters.Add("@ddtime", DbType.DateTime, 4, "ddtime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    addCommand.Parameters.Add("@xsy_id", DbType.Int32, 4, "xsy_id").Value = tbrow.xsy_id;
                    addCommand.Parameters.Add("@stat", DbType.Int32, 4, "stat").Value = state;
                    if (!string.IsNullOrEmpty(tbrow.sm))
                    addCommand.Parameters.Add("@sm", DbType.String, 50, "sm").Value = tbrow.sm;
                    else addCommand.Parameters.Add("@sm", DbType.String, 50, "sm").Value = System.Convert.DBNull;
                    if (state == 2)
                        addCommand.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = tbrow.ddh;
                    else addCommand.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = System.Convert.DBNull;

                    if (addCommand.ExecuteNonQuery() == 0)
                        return 0;
                    int retid=0;
                 {
                        // max(id) over the whole table is read inside the lock, so no other locked
                        // insert can run between the insert and this read.
                        string strSQL =String.Format("select max(id) as [id] FROM DD_tb");
                        using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL, con))
                        {
                            SQLiteDataReader reader = commodityCommand.ExecuteReader();
                            if (!reader.HasRows)
                            {
                                reader.Close();
                                return 0;
                            }
                            while (reader.Read())
                            {
                                retid = Convert.ToInt32(reader["id"]);
                            }
                            reader.Close();
                            return retid;
                        }
                    }

                }
              }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "提示！");
                return 0;
            }
        }
        /// <summary>
        /// Adds one DDmx_tb line under header newdd_id, which is stored in mastddtb_id; 0 means the
        /// header insert failed, and nothing is written. Empty text fields become NULL and empty
        /// lsj or sl become 0. Errors show a message box and are otherwise dropped.
        /// </summary>
        public void InsertDDmxNewRow(DDmxtb tbrow, int newdd_id)
        {

            try
            {
                lock (thisLock)
               {
                if (newdd_id == 0) return;

                using (SQLiteCommand addCommand = new SQLiteCommand("INSERT INTO DDmx_tb (_id,spzl_id,mc,kh,spgg,spsize,lsj,sl,je,dd_id,mastddtb_id)  VALUES (@_id,@spzl_id,@mc,@kh,@spgg,@spsize,@lsj,@sl,@je,@dd_id,@mastddtb_id)", con))
                {
                    addCommand.Parameters.Add("@_id", DbType.Int32, 4, "_id").Value = tbrow._id;
                    addCommand.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = tbrow.spzl_id;
                    if (!string.IsNullOrEmpty(tbrow.mc))
                    addCommand.Parameters.Add("@mc", DbType.String, 50, "mc").Value = tbrow.mc;
                    else addCommand.Parameters.Add("@mc", DbType.String, 50, "mc").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.kh))
                    addCommand.Parameters.Add("@kh", DbType.String, 50, "kh").Value = tbrow.kh;
                    else addCommand.Parameters.Add("@kh", DbType.String, 50, "kh").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.spgg))
                    addCommand.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = tbrow.spgg;
                    else addCommand.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.spsize))
                    addCommand.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = tbrow.spsize;
                    else addCommand.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.lsj))
                    addCommand.Parameters.Add("@lsj", DbType.Double, 8, "lsj").Value = tbrow.lsj;
                    else addCommand.Parameters.Add("@lsj", DbType.Double, 8, "lsj").Value = 0;
                    if (!string.IsNullOrEmpty(tbrow.sl))
                    addCommand.Parameters.Add("@sl", DbType.Double, 8, "sl").Value = tbrow.sl;
                    else addCommand.Parameters.Add("@sl", DbType.Double, 8, "sl").Value = 0;
                    addCommand.Parameters.Add("@je", DbType.Double, 8, "je").Value = tbrow.je;
                    addCommand.Parameters.Add("@dd_id", DbType.Int32, 4, "dd_id").Value = tbrow.dd_id;
                    addCommand.Parameters.Add("@mastddtb_id", DbType.Int32, 4, "mastddtb_id").Value = newdd_id;
                    if (addCommand.ExecuteNonQuery() == 0)
                        return ;
                    return;
                }
              }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "提示！");
                return ;
            }
        }
        private DataTable dd_tb = new DataTable();
        /// <summary>
        /// Lists one day's order headers with salesperson name mc, a text jz column (stat 0 versus
        /// any other value) and the sum of line je. state 1 returns every stat, and any other value
        /// keeps only rows with that stat. Returns null when there are no rows or on error.
        /// </summary>
        public DataTable GetDDTable(int state, string startdate)
        {
            try
            {
                lock (thisLock)
                {
                dd_tb.Clear();
                string strsearch = null;
                if (state == 1)
                {
                    strsearch = "SELECT a.[id],a.[ddh],a.[ddtime],a.[xsy_id],a.[stat],a.[sm],a.[lsdh] ,b.mc,(case a.[stat] when 0 then '未结账'  else '已结账' end) as [jz]  ,(select sum(je) from DDmx_tb where DDmx_tb.mastddtb_id=a.id) as je from DD_tb as a  left join XSY_Table as b on b.[id]=a.xsy_id where a.ddtime between @start and @end order by a.ddtime";
                }
                else
                {
                    strsearch = String.Format("SELECT a.[id],a.[ddh],a.[ddtime],a.[xsy_id],a.[stat],a.[sm],a.[lsdh] ,b.mc,(case a.[stat] when 0 then '未结账'  else '已结账' end) as [jz]  ,(select sum(je) from DDmx_tb where DDmx_tb.mastddtb_id=a.id) as je from DD_tb as a  left join XSY_Table as b on b.[id]=a.xsy_id where a.stat={0} and a.ddtime between @start and @end order by a.ddtime", state.ToString());
                }
                SQLiteCommand searchCommand = new SQLiteCommand(strsearch, con);
                // The bounds are startdate plus 00:00:00 and startdate plus 23:59:59, an inclusive
                // range that covers the whole day when startdate is a date in the form ddtime
                // uses.
                searchCommand.Parameters.AddWithValue("@start", startdate + " 00:00:00");
                searchCommand.Parameters.AddWithValue("@end", startdate + " 23:59:59");
                SQLiteDataAdapter adap = new SQLiteDataAdapter(searchCommand);
                adap.Fill(dd_tb);
                if (dd_tb.Rows.Count > 0)
                {
                    return dd_tb;
                }
                return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Holds whichever order's lines were loaded last; AutoJZ reloads it and then iterates it.
        /// </summary>
        private DataTable ddmx_tb = new DataTable();
        /// <summary>
        /// Loads every DDmx_tb row whose mastddtb_id is dd_id; returns null when there are none or
        /// on error.
        /// </summary>
        public DataTable GetDDMXTable(int dd_id)
        {
            try
            {
                lock (thisLock)
                {
                ddmx_tb.Clear();
                string strsearch = String.Format("SELECT * from DDmx_tb where mastddtb_id={0}", dd_id.ToString());
                SQLiteDataAdapter adap = new SQLiteDataAdapter(strsearch, con);
                adap.Fill(ddmx_tb);
                if (ddmx_tb.Rows.Count > 0)
                {
                    return ddmx_tb;
                }
                return null;
            }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Stores lsdh on order dd_id and sets its stat to 1, which GetDDTable then reports in the
        /// non-zero jz branch. Runs without the lock; errors and unmatched ids pass silently.
        /// </summary>
        public void UpdataLSDH(int dd_id, string lsdh)
        {
            try
            {
                using (SQLiteCommand updateCommand = new SQLiteCommand("update DD_tb set lsdh=@lsdh,stat=@stat where id=@id ", con))
                {
                    updateCommand.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = lsdh;
                    updateCommand.Parameters.Add("@stat", DbType.Int32, 4, "stat").Value = 1;
                    updateCommand.Parameters.Add("@id", DbType.Int32, 4, "id").Value = dd_id;
                    if (updateCommand.ExecuteNonQuery() > 0)
                        return;
                }
            }
            catch (Exception)
            {
                return ;
            }
        }
        /// <summary>
        /// dd_id 0 deletes every DD_tb row instead of one. DDmx_tb lines are not touched by this
        /// method.
        /// </summary>
        public void DelDD(int dd_id)
        {
            try
            {
                lock (thisLock)
                {
                    string strsql = null;
                    if (dd_id != 0)
                     strsql = String.Format("delete from DD_tb where id={0}", dd_id.ToString());
                    else strsql = String.Format("delete from DD_tb") ;
                using (SQLiteCommand delCommand = new SQLiteCommand(strsql, con))
                    delCommand.ExecuteNonQuery();
                    return;
                }
            }
            catch (Exception)
            {
                return ;
            }
        }
        /// <summary>
        /// Replaces sm on order dd_id; runs without the lock, and errors pass silently.
        /// </summary>
        public void UpdataSM(int dd_id, string sm)
        {
            try
            {
                using (SQLiteCommand updateCommand = new SQLiteCommand("update DD_tb set sm=@sm where id=@id ", con))
                {
                    updateCommand.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    updateCommand.Parameters.Add("@id", DbType.Int32, 4, "id").Value = dd_id;
                    if (updateCommand.ExecuteNonQuery() > 0)
                        return;
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        #endregion
        #region 入库单
        /// <summary>
        /// Appends one line to Androidrkd_tb with yjs 0 and the current time. Empty text fields
        /// become NULL, empty sl or rkj become 0, and rkj is stored in column jj. Returns 1 when a
        /// row was written and 0 otherwise, and shows a message box on errors.
        /// </summary>
        public int InsertRKNewRow(RKDtb tbrow, int xsy_id)
        {

            try
            {
                lock (thisLock)
               {
                using (SQLiteCommand addCommand = new SQLiteCommand("INSERT INTO Androidrkd_tb (spzl_id,spmc,spkh,spgg,spsize,sl,jj,xsy_id,time,yjs)  VALUES (@spzl_id,@spmc,@spkh,@spgg,@spsize,@sl,@jj,@xsy_id,@time,@yjs)", con))
                {
                    addCommand.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = tbrow.spzl_id;
                    if (!string.IsNullOrEmpty(tbrow.mc))
                        addCommand.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = tbrow.mc;
                    else addCommand.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.kh))
                        addCommand.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = tbrow.kh;
                    else addCommand.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.spgg))
                        addCommand.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = tbrow.spgg;
                    else addCommand.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.spsize))
                        addCommand.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = tbrow.spsize;
                    else addCommand.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.sl))
                        addCommand.Parameters.Add("@sl", DbType.Double, 8, "sl").Value = tbrow.sl;
                    else addCommand.Parameters.Add("@sl", DbType.Double, 8, "sl").Value =0;
                    if (!string.IsNullOrEmpty(tbrow.rkj))
                        addCommand.Parameters.Add("@jj", DbType.Double, 8, "jj").Value = tbrow.rkj;
                    else addCommand.Parameters.Add("@jj", DbType.Double, 8, "jj").Value = 0;
                    addCommand.Parameters.Add("@xsy_id", DbType.Int32, 4, "xsy_id").Value = xsy_id;
                    addCommand.Parameters.Add("@time", DbType.DateTime, 4, "time").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    addCommand.Parameters.Add("@yjs", DbType.Boolean, 1, "yjs").Value = 0;
                    if (addCommand.ExecuteNonQuery() == 0)
                        return 0;
                    return 1;
                }
            }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "提示！");
                return 0;
            }
        }
        private DataTable rk_tb = new DataTable();
        /// <summary>
        /// Returns every Androidrkd_tb row, whatever its yjs, or null when there are none or on
        /// error.
        /// </summary>
        public DataTable GetRKTable()
        {
            try
            {
                lock (thisLock)
                {
                rk_tb.Clear();
                string strsearch = String.Format("SELECT * from Androidrkd_tb  ");
                SQLiteDataAdapter adap = new SQLiteDataAdapter(strsearch, con);
                adap.Fill(rk_tb);
                if (rk_tb.Rows.Count > 0)
                {
                    return rk_tb;
                }
                return null;
            }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Deletes every Androidrkd_tb row, flagged or not; errors are ignored.
        /// </summary>
        public void DelRKD()
        {
            try
            {
                lock (thisLock)
                {
                    string strsql = null;
                    strsql = String.Format("delete from Androidrkd_tb");
                    using (SQLiteCommand delCommand = new SQLiteCommand(strsql, con))
                        delCommand.ExecuteNonQuery();
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        /// <summary>
        /// Sets yjs to 1 on one line so it can be told apart from lines still at 0. Runs without
        /// the lock; errors pass silently.
        /// </summary>
        public void UpdataRKYJS(int id)
        {
            try
            {
                using (SQLiteCommand updateCommand = new SQLiteCommand("update Androidrkd_tb set yjs=@yjs where id=@id ", con))
                {
                    updateCommand.Parameters.Add("@yjs", DbType.Boolean , 1, "yjs").Value = 1;
                    updateCommand.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;
                    if (updateCommand.ExecuteNonQuery() > 0)
                        return;
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        #endregion 
        #region 盘点单
        /// <summary>
        /// Works like InsertRKNewRow but writes to adpd_tb, which has no price column, so RKDtb.rkj
        /// is not used here.
        /// </summary>
        public int InsertPDNewRow(RKDtb tbrow, int xsy_id)
        {

            try
            {
                lock (thisLock)
               {
                using (SQLiteCommand addCommand = new SQLiteCommand("INSERT INTO adpd_tb (spzl_id,spmc,spkh,spgg,spsize,sl,xsy_id,time,yjs)  VALUES (@spzl_id,@spmc,@spkh,@spgg,@spsize,@sl,@xsy_id,@time,@yjs)", con))
                {
                    addCommand.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = tbrow.spzl_id;
                    if (!string.IsNullOrEmpty(tbrow.mc))
                        addCommand.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = tbrow.mc;
                    else addCommand.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.kh))
                        addCommand.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = tbrow.kh;
                    else addCommand.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.spgg))
                        addCommand.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = tbrow.spgg;
                    else addCommand.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.spsize))
                        addCommand.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = tbrow.spsize;
                    else addCommand.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = System.Convert.DBNull;
                    if (!string.IsNullOrEmpty(tbrow.sl))
                        addCommand.Parameters.Add("@sl", DbType.Double, 8, "sl").Value = tbrow.sl;
                    else addCommand.Parameters.Add("@sl", DbType.Double, 8, "sl").Value = 0;
                    addCommand.Parameters.Add("@xsy_id", DbType.Int32, 4, "xsy_id").Value = xsy_id;
                    addCommand.Parameters.Add("@time", DbType.DateTime, 4, "time").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    addCommand.Parameters.Add("@yjs", DbType.Boolean, 1, "yjs").Value = 0;
                    if (addCommand.ExecuteNonQuery() == 0)
                        return 0;
                    return 1;
                }
            }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "提示！");
                return 0;
            }
        }
        private DataTable pd_tb = new DataTable();
        /// <summary>
        /// Returns every adpd_tb row, or null when there are none or on error.
        /// </summary>
        public DataTable GetPDTable()
        {
            try
            {
                lock (thisLock)
                {
                pd_tb.Clear();
                string strsearch = String.Format("SELECT * from adpd_tb  ");
                SQLiteDataAdapter adap = new SQLiteDataAdapter(strsearch, con);
                adap.Fill(pd_tb);
                if (pd_tb.Rows.Count > 0)
                {
                    return pd_tb;
                }
                return null;
            }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Deletes every adpd_tb row; errors are ignored.
        /// </summary>
        public void DelPD()
        {
            try
            {
                lock (thisLock)
                {
                    string strsql = null;
                    strsql = String.Format("delete from adpd_tb");
                    using (SQLiteCommand delCommand = new SQLiteCommand(strsql, con))
                        delCommand.ExecuteNonQuery();
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
        }
        #endregion 
        /// <summary>
        /// 索引数据
        /// </summary>
        /// <returns></returns>
        private bool IsSYB()
        {
            try
            {
                int csh=0;
                // Counts spck_table rows. More than 1000 gives false, while 1000 or fewer, or a
                // reader with no rows, gives true. An exception gives false, which sends GetYSXid
                // down its first branch.
                string strSQL = String.Format("SELECT COUNT(*) FROM  spck_table ");
                using (SQLiteCommand commodityCommand = new SQLiteCommand(strSQL, con))
                {
                    SQLiteDataReader reader = commodityCommand.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close();
                        return true;
                    }
                    while (reader.Read())
                    {
                        // The count is read by its literal column name COUNT(*).
                        csh = Convert.ToInt32(reader["COUNT(*)"]);
                    }
                    reader.Close();
                    if (csh > 1000)
                        return false;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Sets nothing up; ConnectData still has to be called before any query.
        /// </summary>
        public APPVisterClass()
        { }
    }
}
