/*
 * Records stock movements of a SQLite shop database in SPCK_Table, and runs the period-close jobs
 * that fold old detail rows into one summary row per product. An instance holds one open
 * connection and one product id. GetSPZL copies that product's columns into public fields, SPRK
 * and SPCK write those fields into new rows, and GetKCAndPJJJ sums the table to get stock and
 * average cost. Lines of a multi-line entry are staged in sprktemp_table through GetTempTable,
 * InsertTempTable, SetZPid and SetSPQTLSid; SPCKForTB then writes each one through InsterSPCK and
 * the sign rules of SetCRKValue. The period-close methods share spqltemp_table: a Get fills it,
 * Del methods remove detail rows, and a Save writes one row per product back. Every method that
 * runs SQL catches its own exceptions and reports failure only through its return value, or not at
 * all; five of them also show the message in a message box.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Threading;
namespace TordaVik
{
    /// <summary>
    /// The instance's state is the connection, the product fields GetSPZL fills, and the two
    /// DataTables, which keep their rows across calls until a method clears them. Dispose does
    /// nothing and no member closes con, so opening and closing the connection stays with the
    /// caller.
    /// </summary>
    public class SPCKRKClass:IDisposable
    {
        public ManualResetEvent ent = null;
        /// <summary>
        /// No member opens this connection. A data adapter's Fill can open it by itself, but the
        /// ExecuteReader and ExecuteNonQuery calls need it open already. It must therefore be open
        /// before GetSPZL, SPRK, SPCK and the Del and Inster methods are used.
        /// </summary>
        public SQLiteConnection con = null;
        /// <summary>
        /// The product that GetSPZL(null), SPRK, SPCK and GetKCAndPJJJ act on. GetSPZL overwrites
        /// it with the id of the row it reads, so after a search by text the later calls target the
        /// product that search found.
        /// </summary>
        public int spzl_id = 0;
        #region 属性
        /// <summary>
        /// These fields hold the last row GetSPZL read: null for a NULL text column and 0 for a
        /// NULL number. SPRK and SPCK reload them and copy them into each row they insert. A lookup
        /// that finds no row leaves them as they were.
        /// </summary>
        public string spmc = null;
        public string sptm = null;
        public string sphh = null;
        public string spdw = null;
        public string spgg = null;
        public string spkh = null;
        public string spsize = null;
        public int spdl_id = 0;
        public int xl_id = 0;
        public double splsj = 0;
        /// <summary>
        /// Set by GetSPZL to splsj, or to the SPDQZKJ column when tj is true, as worked through
        /// there.
        /// </summary>
        public double spdqzkj = 0;
        /// <summary>
        /// sppjjj and spkc keep the two results of the last GetKCAndPJJJ call that found rows.
        /// </summary>
        public double sppjjj = 0;
        public double spkc = 0;
        #endregion
        //内存保存
        public System.Data.DataTable sprktemp_table = new System.Data.DataTable();
        /// <summary>
        /// Scratch table for the period-close steps. GetQLTable, GetRKQLTable, GetQTKFTable,
        /// GetCKQLTable, QLSKDTB and QLFKDTB each clear and refill it, and the Save methods walk
        /// whatever it holds. A Save therefore has to run before the next of those methods replaces
        /// the rows. sprktemp_table above is separate and holds the staged lines for SPCKForTB.
        /// </summary>
        public System.Data.DataTable spqltemp_table = new System.Data.DataTable();
        /// <summary>
        /// Only stores the id and the connection; nothing is read yet. With spzlid 0, GetSPZL(null)
        /// and GetKCAndPJJJ return false until a GetSPZL call with search text sets spzl_id.
        /// </summary>
        public SPCKRKClass(int spzlid, System.Data.SQLite.SQLiteConnection currentcon)
       {
            con = currentcon;
            spzl_id = spzlid;
       }
       public void Dispose()
       {
           
       }
        #region 获取商品资料
        /// <summary>
        /// 获取商品资料表
        /// </summary>
        /// <param name="tm"></param>
        /// <returns></returns>
        public bool GetSPZL(string tm)
        {
            // Needs either search text or a preset spzl_id. When tm is not null, the text search
            // runs and spzl_id is ignored, even if both are set.
            if (tm == null && spzl_id == 0) { return false; }
            try
            {
                string sqlstr = null;
                if (tm == null)
                {
                    
                    // Lookup by id. The price table is left-joined on spjg_id, so a product with
                    // no price row still returns one row. Its price columns are NULL, and the
                    // DBNull tests below turn them into 0.
                    sqlstr = string.Format(@"SELECT a.id as id, a.spmc as [spmc], a.sptm as [sptm],a.sphh as [sphh],a.[abcl], a.spdl_id as [spdl_id], a.spdw as [spdw], a.spgg as [spgg] ,a.spjg_id,a.xl_id as [xl_id],a.[spsize] as [spsize],a.[spkh] as [spkh], b.SPLSJ as [splsj], b.SPZDLSJ, b.SPDQZKJ,  b.[HYJ] as [SPHYJ],b.[jf],b.[SPZPSM], b.[SPJGRQ] as [SPJGRQ],b.[tj] FROM SPZL_Table  as a left JOIN SPJG_Table as b ON a.[spjg_id]=b.id where a.[id]={0}", spzl_id.ToString());
                }
                else
                {
                    // Lookup by text, bound as @tm: an exact match on spkh or sptm, or a substring
                    // of spmc or of a linked SPZLTOGHS.sm. An empty tm makes the pattern '%%',
                    // which matches every product with a non-null spmc. The joins can return
                    // several products, or one product several times, and only the first row read
                    // is used. Without ORDER BY SQLite promises no order, so a broad text may load
                    // any of the matches.
                    sqlstr = "SELECT a.id as id, a.spmc as [spmc], a.sptm as [sptm],a.sphh as [sphh],a.[abcl], a.spdl_id as [spdl_id], a.spdw as [spdw], a.spgg as [spgg] ,a.spjg_id,a.xl_id as [xl_id],a.[spsize] as [spsize],a.[spkh] as [spkh], b.SPLSJ as [splsj], b.SPZDLSJ, b.SPDQZKJ,  b.[HYJ] as [SPHYJ],b.[jf],b.[SPZPSM], b.[SPJGRQ] as [SPJGRQ],b.[tj] FROM SPZL_Table  as a left JOIN SPJG_Table as b ON a.[spjg_id]=b.id left join SPZLTOGHS as c on c.[spzl_id]=a.[id]  where a.spkh=@tm or a.sptm=@tm or a.spmc like '%' || @tm || '%' or c.sm like '%' || @tm || '%'";
                }
                SQLiteCommand mycom = new SQLiteCommand();
                mycom.Connection = con;
                mycom.CommandType = CommandType.Text;
                mycom.CommandText = sqlstr;
                if (tm != null)
                {
                    mycom.Parameters.AddWithValue("@tm", tm);
                }
                SQLiteDataReader sqldr = mycom.ExecuteReader();//读取数据
                // No match returns false and leaves every field from an earlier load unchanged.
                if (!sqldr.HasRows)
                {
                    sqldr.Close();
                    return false;
                }
                else
                {
                    if (sqldr.Read())
                    {
                        if (sqldr["spmc"] != System.Convert.DBNull)
                        {
                            spmc = System.Convert.ToString(sqldr["spmc"]);
                        }
                        else { spmc = null; }
                        if (sqldr["sptm"] != System.Convert.DBNull)
                        {
                            sptm = System.Convert.ToString(sqldr["sptm"]);
                        }
                        else { sptm = null; }
                        if (sqldr["sphh"] != System.Convert.DBNull)
                        {
                            sphh = System.Convert.ToString(sqldr["sphh"]);
                        }
                        else { sphh = null; }
                        if (sqldr["spdw"] != System.Convert.DBNull)
                        {
                            spdw = System.Convert.ToString(sqldr["spdw"]);
                        }
                        else { spdw = null; }
                        if (sqldr["spgg"] != System.Convert.DBNull)
                        {
                            spgg = System.Convert.ToString(sqldr["spgg"]);
                        }
                        else { spgg = null; }
                        if (sqldr["spdl_id"] != System.Convert.DBNull)
                        {
                            spdl_id = System.Convert.ToInt32(sqldr["spdl_id"]);
                        }
                        else { spdl_id = 0; }
                        if (sqldr["splsj"] != System.Convert.DBNull)
                        {
                            splsj = System.Convert.ToDouble(sqldr["splsj"]);
                        }
                        else { splsj = 0; }
                        // The current price starts as splsj and is replaced only when tj is true.
                        // Example with splsj 20 and SPDQZKJ 15: spdqzkj is 15 when tj is true and
                        // 20 when tj is false or NULL. With tj true and SPDQZKJ NULL it is 0, not
                        // 20.
                        spdqzkj = splsj;
                        // A NULL tj, as for a product with no price row, counts as false.
                        if (sqldr["tj"] != System.Convert.DBNull && System.Convert.ToBoolean(sqldr["tj"]))
                        {
                            if (sqldr["SPDQZKJ"] != System.Convert.DBNull)
                            {
                                spdqzkj = System.Convert.ToDouble(sqldr["SPDQZKJ"]);
                            }
                            else { spdqzkj = 0; }
                        }
                        if (sqldr["xl_id"] != System.Convert.DBNull)
                        {
                            xl_id = System.Convert.ToInt32(sqldr["xl_id"]);
                        }
                        else { xl_id = 0; }
                        // id is read without a DBNull test and copied into spzl_id; this is how a
                        // text search changes the product this instance targets.
                        spzl_id = System.Convert.ToInt32(sqldr["id"]);
                        if (sqldr["spkh"] != System.Convert.DBNull)
                        {
                            spkh = System.Convert.ToString(sqldr["spkh"]);
                        }
                        else { spkh = null; }
                        if (sqldr["spsize"] != System.Convert.DBNull)
                        {
                            spsize = System.Convert.ToString(sqldr["spsize"]);
                        }
                        else { spsize = null; }
                    }
                    sqldr.Close();
                    // True as soon as HasRows was true, however many rows matched.
                    return true;
                }
            }
            catch (System.Exception)
            {
                // Any error, such as a closed connection or a failed cast, gives false; fields
                // assigned before the error keep their new values.
                return false;
            }
        }
        #endregion
        #region 直接入库
        /// <summary>
        /// 直接入库（库存增加）
        /// </summary>已知前提条件spzl_id
        /// <param name="ckyy"></param>
        /// <param name="sl"></param>
        /// <param name="xsje"></param>
        /// <param name="xscb"></param>
        /// <param name="spje"></param>
        /// <param name="spqtls_id"></param>
        /// <param name="ghs_id"></param>
        /// <param name="ygh_id"></param>
        /// <param name="rkdh"></param>
        /// <param name="sm"></param>
        /// <returns></returns>
        public int SPRK(int ckyy, double sl, double xsje, double xscb, double spje, int spqtls_id, int ghs_id, int ygh_id, string rkdh, string sm)
        {
            try
            {
                // Unit cost is spje / sl rounded to 2 places, and it stays 0 when sl is 0 so that
                // no division by zero reaches the row. Example: spje 100 and sl 3 give 33.33. The
                // sign is kept here, so spje -100 with sl 3 gives -33.33; SPCK takes the absolute
                // value instead.
                double cbjhj = 0;
                if (sl != 0)
                {
                    cbjhj = Math.Round(spje / sl, 2);
                }
                // Reloads the product by spzl_id so the descriptive columns below come from
                // SPZL_Table rather than from whatever the fields held. If the product cannot be
                // loaded, nothing is inserted and 0 is returned.
                if (!GetSPZL(null)) { return 0; }
                // SPCK and InsterSPCK insert with this same column list. Placeholders are bound by
                // name, so the order in which parameters are added does not matter; SPCK adds SPJE
                // and SPSL later in its list.
                const string SPCKinsertSQL = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spsize,spkh)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spsize,@spkh)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {
                    mycom.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = this.spmc;//商品名称
                    mycom.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = this.sptm;//商品条码
                    mycom.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = this.sphh;//货号
                    mycom.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = this.spdw;//单位
                    mycom.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = this.spgg;//规格
                    mycom.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = spkh;
                    mycom.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = spsize;
                    // An empty or null rkdh or sm becomes NULL, and so does an spqtls_id of 0
                    // below. Those columns therefore hold NULL rather than an empty string or a 0
                    // id.
                    if (string.IsNullOrEmpty(rkdh))
                    {
                        mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;//入库单号
                    }
                    else
                    {
                        mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;//入库单号
                    }
                    // The time is written as zero-padded yyyy-MM-dd HH:mm:ss text, which sorts in
                    // time order. The BETWEEN and < tests of the period-close methods compare
                    // CKDateTime as such text.
                    mycom.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//入库时间
                    mycom.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = this.spzl_id;//商品资料id
                    mycom.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = this.spdl_id;//商品大类
                    mycom.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = System.Convert.DBNull;//备注时间
                    // ckyy, sl and spje are stored as given. SetCRKValue is not applied here, so
                    // the caller supplies the signs; a positive sl adds to the stock GetKCAndPJJJ
                    // sums.
                    mycom.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = ckyy;//出库原因
                    mycom.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = this.splsj;//零售单价
                    mycom.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = cbjhj;//成本进货价
                    mycom.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = sl;//数量
                    mycom.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;//金额
                    mycom.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = ghs_id;//供货商id
                    mycom.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = ygh_id;//业务员
                    mycom.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;//入库已审
                    if (!string.IsNullOrEmpty(sm))
                    {
                        mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sm;//说明
                    }
                    else
                    {
                        mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = System.Convert.DBNull;//说明
                    }
                    if (spqtls_id != 0)
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = spqtls_id;
                    }
                    else
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;//其它零售id
                    }
                    // rkd_id is NULL. GetRKQLTable selects only rows whose rkd_id names an
                    // rkd_table row, so it never includes rows written here.
                    mycom.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;//销售金额
                    mycom.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;//销售成本
                    mycom.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = this.xl_id;
                    
                    // If no row was inserted, 0 is returned before the id lookup.
                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                int spckid = 0;
                // The new row's id is read back as max(id) of SPCK_Table on the same connection.
                // It is the inserted row as long as nothing else inserts into the table between
                // the two statements.
                const string GetSPCKIDSQLString = "select max(id) as [id] FROM SPCK_Table";
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPCKIDSQLString, con))
                {
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        // The aggregate yields one row, so the loop reads once.
                        while (sqldr.Read())
                        {
                            spckid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spckid;
                    }
                }
            }
            catch (System.Exception)
            {
                // 0 is the result for every failure (no product, no insert, or an exception), so
                // callers cannot tell these cases apart.
                return 0;
            }
        }
        #endregion
        #region 直接出库
        /// <summary>
        /// 直接出库（库存减少）
        /// </summary>已知前提条件spzl_id
        /// <param name="ckyy"></param>出库原因
        /// <param name="sl"></param>数量
        /// <param name="xsje"></param>销售金额
        /// <param name="xscb"></param>销售成本
        /// <param name="spje"></param>商品金额
        /// <param name="spqtls_id"></param>其它零售id
        /// <param name="ghs_id"></param>供货商id
        /// <param name="ygh_id"></param>业务员
        /// <param name="rkdh"></param>入库单号
        /// <param name="sm"></param>说明
        /// <returns></returns>
        public int SPCK(int ckyy, double sl, double xsje, double xscb, double spje, int spqtls_id, int ghs_id, int ygh_id, string rkdh, string sm)
        {
            try
            {
                // Same steps as SPRK, except that cbjhj is made non-negative. Example: spje -100
                // with sl -3 gives 33.33, and spje -100 with sl 3 also gives 33.33 instead of
                // -33.33.
                double cbjhj = 0;
                if (sl != 0)
                {
                    cbjhj = Math.Abs(Math.Round(spje / sl, 2));
                }
                // The row takes spzl_id and the reloaded fields. sl and spje keep the sign the
                // caller passed, so an outgoing movement needs a negative sl to lower the stock
                // GetKCAndPJJJ sums.
                if (!GetSPZL(null)) { return 0; }
                const string SPCKinsertSQL = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spsize,spkh)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spsize,@spkh)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {
                    mycom.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = this.spmc;//商品名称
                    mycom.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = this.sptm;//商品条码
                    mycom.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = this.sphh;//货号
                    mycom.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = this.spdw;//单位
                    mycom.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = this.spgg;//规格
                    mycom.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = spkh;
                    mycom.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = spsize;
                    if (string.IsNullOrEmpty(rkdh))
                    {
                        mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;//入库单号
                    }
                    else
                    {
                        mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;//入库单号
                    }
                    mycom.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//入库时间
                    mycom.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = this.spzl_id;//商品资料id
                    mycom.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = this.spdl_id;//商品大类
                    mycom.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = System.Convert.DBNull;//备注时间
                    mycom.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = ckyy;//出库原因
                    mycom.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = this.splsj;//零售单价
                    mycom.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = cbjhj;//成本进货价
                    mycom.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = ghs_id;//供货商id
                    mycom.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = ygh_id;//业务员
                    mycom.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;//入库已审
                    if (!string.IsNullOrEmpty(sm))
                    {
                        mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sm;//说明
                    }
                    else
                    {
                        mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = System.Convert.DBNull;//说明
                    }
                    if (spqtls_id != 0)
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = spqtls_id;
                    }
                    else
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;//其它零售id
                    }
                    mycom.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;//金额
                    mycom.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;//销售金额
                    mycom.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;//销售成本
                    mycom.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = sl;//数量
                    mycom.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = this.xl_id;

                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                // Same max(id) read-back as in SPRK, with the same condition that no other insert
                // comes in between.
                int spckid = 0;
                const string GetSPCKIDSQLString = "select max(id) as [id] FROM SPCK_Table";
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPCKIDSQLString, con))
                {
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            spckid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spckid;
                    }
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        #endregion
        #region 获取平均单价和库存信息
        /// <summary>
        /// 获取相应商品的单价和平均进价（已知前提条件spzl_id）
        /// </summary>
        /// <param name="pjjj"></param>
        /// <param name="kc"></param>
        /// <returns></returns>
        public bool GetKCAndPJJJ(ref double kc, ref double pjjj)
        {
            // Uses only spzl_id, not the fields GetSPZL fills, so no earlier load is needed. An id
            // of 0 returns false before the ref values are touched.
            if (this.spzl_id == 0) { return false; }
            try
            {
                // Both results are zeroed first. A product with no rows, or a failed query,
                // therefore leaves the caller with 0s while the method returns false.
                pjjj = 0;
                kc = 0;
                // kc is the plain sum of SPSL over every row of the product, whatever its CKYY, so
                // the stock is right only if each row carries its sign. pjjj is sum(SPJE) /
                // sum(SPSL) to 2 places, or 0 when that stock is 0 or below. Example: rows (SPSL
                // 10, SPJE 50) and (-4, -20) give kc 6 and pjjj 30 / 6 = 5. Rows summing to kc 0
                // or -2 give pjjj 0. GROUP BY yields at most one row.
                string sqlStr = string.Format("select  a.spzl_id,sum(a.SPSL) as [kc] ,ifnull((case  when  sum(a.SPSL)<=0  then 0 else round(sum(a.spje)/sum(a.SPSL),2) end),0) as pjjj  From spck_table as a  where a.[spzl_id]={0}  group by  spzl_id", this.spzl_id.ToString());
                SQLiteCommand mycom = new SQLiteCommand();
                mycom.Connection = con;
                mycom.CommandType = CommandType.Text;
                mycom.CommandText = sqlStr;
                SQLiteDataReader sqldr = mycom.ExecuteReader();//读取数据
                if (!sqldr.HasRows)
                {
                    sqldr.Close();
                    return false;
                }
                else
                {
                    if (sqldr.Read())
                    {
                        pjjj = System.Convert.ToDouble(sqldr["pjjj"]);
                        kc = System.Convert.ToDouble(sqldr["kc"]);
                    }
                    sppjjj = pjjj;
                    spkc = kc;
                    sqldr.Close();
                    return true;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region 调整销售金额为零的
        /// <summary>
        /// 调整为零的价格
        /// </summary>
        /// <param name="spzlid"></param>
        /// <param name="rksl"></param>
        /// <param name="rkje"></param>
        /// <returns></returns>
        public int TZSpjeForZeor(int spzlid, double rksl, double rkje)
        {
            try
            {
                // A quantity or amount of 0 returns 0 at once; otherwise the unit cost below would
                // be 0, infinity or NaN.
                if (rksl == 0 || rkje == 0) { return 0; }
                System.Data.DataTable currenttempDT = new System.Data.DataTable();
                // Picks rows of product spzlid (the parameter, not the field) whose SPJE is
                // exactly 0 and whose CKYY is 2, 3, 5 or 14. These are the reasons for which
                // SetCRKValue makes the quantity negative. No ORDER BY is given, so rows are
                // costed in whatever order SQLite returns them.
                string sqlStr = string.Format("select * from spck_table where spck_table.[spzl_id]={0} and spck_table.[SPJE]=0 and (spck_table.[CKYY]=2 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5  or spck_table.[CKYY]=14 )", spzlid.ToString());
                // The adapter is kept because its Update writes the edited rows back with the
                // UpdateCommand set below.
                SQLiteDataAdapter currentsqldataSource = new SQLiteDataAdapter(sqlStr, con);
                currentsqldataSource.Fill(currenttempDT);
                if (currenttempDT.Rows.Count == 0) { return 0; }
                // Example: rksl 10 and rkje 55 give cbjhj 5.5.
                double cbjhj = Math.Round((rkje / rksl), 2);
                double sl = rksl;
                int i = 0;
                // Costs rows while incoming quantity remains. A row is costed only when its whole
                // quantity fits in what remains; a larger row is skipped and the loop goes on.
                // Example with cbjhj 5.5 and sl 10: rows of -4, -8 and -3 units get SPJE -22, stay
                // 0, then get SPJE -16.5 and xscb 16.5. sl ends at 3 and i at 3.
                while (i < currenttempDT.Rows.Count && sl > 0)
                {
                    double rowsl = 0;
                    double rowspje = 0;
                    if (sl >= Math.Abs(System.Convert.ToDouble(currenttempDT.Rows[i]["SPSL"])))
                    {
                        rowsl = Math.Abs(System.Convert.ToDouble(currenttempDT.Rows[i]["SPSL"]));
                        rowspje = rowsl * cbjhj;
                        // SPJE is stored negative and xscb positive, the signs SetCRKValue gives
                        // outgoing rows. A row is never costed in part.
                        currenttempDT.Rows[i]["SPJE"] = -Math.Round(rowspje, 2);
                        currenttempDT.Rows[i]["cbjhj"] = cbjhj;
                        currenttempDT.Rows[i]["xscb"] = Math.Round(rowspje,2);
                        sl -= rowsl;
                    }
                    i++;
                }
                // Each parameter names its source column, so DataAdapter.Update fills it from the
                // row and runs the command once for every row changed in the loop. Unchanged rows
                // are not sent.
                SQLiteCommand cmd = new SQLiteCommand();
                string sql3 = "update spck_table set SPJE=@SPJE,cbjhj=@cbjhj,xscb=@xscb where id=@id ";
                cmd.Connection = con;
                cmd.CommandText = sql3;
                cmd.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE");
                cmd.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj");
                cmd.Parameters.Add("@xscb", DbType.Double, 8, "xscb");
                cmd.Parameters.Add("@id", DbType.Int32, 4, "id");
                currentsqldataSource.UpdateCommand = cmd;
                if (currentsqldataSource.Update(currenttempDT) > 0)
                {
                    // i is where the loop stopped. It counts rows visited, skipped ones included,
                    // not rows changed: 3 in the example above. A result of 0 means Update changed
                    // nothing.
                    return i;
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        #endregion
        #region 计算相应出入库金额、成本、销售金额
        /// <summary>
        /// Converts one staged line into the values InsterSPCK stores for reason ckyy. spsl, spje
        /// and xsje arrive as staged and xscb arrives as 0; pjjj is a per-unit value such as
        /// GetKCAndPJJJ returns. Reasons without a case, such as 4 and 12, leave all four
        /// unchanged, so xscb stays 0. The cost products are not rounded.
        /// </summary>
        private void SetCRKValue(int ckyy, double pjjj, double cbjhj,double spdqlsj, ref double spje, ref double spsl, ref double xsje, ref double xscb)
        {
            switch (ckyy)
            {
                // Reasons 1, 9, 10 and 13 zero xsje and xscb and keep quantity and amount as
                // staged, so a positive staged quantity adds to stock.
                case 1://货损
                    xsje = 0;
                    xscb = 0;
                    break;
                // Reasons 2 and 6 take the cost from the average: xscb = pjjj * spsl, spje becomes
                // -xscb (replacing the staged amount), and the quantity turns negative; xsje is
                // kept. Example: pjjj 5 and spsl 3 give xscb 15, spje -15 and spsl -3.
                case 2://零售出库
                    xscb = pjjj * spsl;
                    spje = -xscb;
                    spsl = -(spsl);
                    break;
                // Reasons 3 and 5 also take xscb from the average and negate the quantity, but
                // they keep the staged amount (negated) and zero xsje. Example: spsl 3, spje 12
                // and pjjj 5 give spsl -3, spje -12 and xscb 15.
                case 3://批发出库
                    xsje = 0;
                    xscb = pjjj * spsl;
                    spsl = -spsl;
                    spje = -spje;
                    break;
                case 5://报废出库
                    xsje = 0;
                    xscb = pjjj * spsl;
                    spsl = -spsl;
                    spje = -spje;
                    break;
                case 6://其它出库
                    xscb = pjjj * spsl;
                    spje = -xscb;
                    spsl = -(spsl);
                    break;
                // Reasons 7 and 8 negate quantity and amount and record no sale amount or cost.
                case 7://领用出库
                    xsje = 0;
                    xscb = 0;
                    spje = -spje;
                    spsl = -spsl;
                    break;
                case 8://换出出库
                    xsje = 0;
                    xscb = 0;
                    spje = -spje;
                    spsl = -spsl;
                    break;
                case 9://零售退货
                    xsje = 0;
                    xscb = 0;
                    break;
                case 10://批发退货
                    xsje = 0;
                    xscb = 0;
                    break;
                // Reason 11 keeps quantity and amount as staged and gives a negative cost: pjjj 5
                // and spsl 3 give xscb -15.
                case 11:
                    xscb = -pjjj*spsl;
                    spje = spje;
                    spsl = spsl;
                    break;
                case 13:
                    xsje = 0;
                    xscb = 0;
                    break;
                // Reason 14 follows 2 and 6, with spje set to -xscb, but it also zeroes xsje.
                case 14://其它出库（组合出库）
                    xsje = 0;
                    xscb = pjjj * spsl;
                    spsl = -spsl;
                    spje = -xscb;
                    break;
            }
        }
        #endregion
        #region 减积分
        /// <summary>
        /// 减积分（零售出库时）
        /// </summary>
        /// <param name="zp_id"></param>
        /// <param name="zpsl"></param>
        public void SetJFForZP(int zp_id, double zpsl)
        {
            try
            {
                // Adds zpsl to the yssl of zp_tbale row zp_id by reading, adding and writing back
                // in separate statements. A zp_id of 0 does nothing. An id with no row reads as 0,
                // and the write-back then matches no row.
                if (zp_id != 0)
                {
                    double yssl = GetZPYSSL(zp_id);
                    yssl = yssl + zpsl;
                    UpdataYSSL(zp_id, yssl);
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion
        #region 出入库临时表和获取
        /// <summary>
        /// 获取临时表格
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetTempTable()
        {
            try
            {
                // Clears the rows of earlier staged lines; columns already present are kept.
                sprktemp_table.Clear();
                // Fill adds this select's columns to the table when they are not there yet, and it
                // loads only rows whose id is 0. The constant columns kc, spdqlsj, pjjj and zp_id
                // appear in no INSERT column list. They hold per-line values that InsertTempTable,
                // SetRowData, SetZPid, InsterSPCK and SPCKForTB set or read in memory.
                string sqlstr = string.Format("select id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,xsje,xscb,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xl_id,spsize,spkh,(0) as kc,(0) as spdqlsj,(0) as pjjj,(0) as zp_id from spck_table where id=0 ");
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                sqldataSource.Fill(this.sprktemp_table);
                // Returns the instance's own table, so rows the caller adds to it are the ones
                // SPCKForTB later writes.
                return this.sprktemp_table;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 数据插入临时表（修改返回表的行数）
        /// </summary>
        /// <param name="sprkdata"></param>
        /// <param name="kc"></param>
        /// <returns></returns>
        public int InsertTempTable(SPRKStruct sprkdata, double kc)
        {
            // A null sptm is refused with 0 and nothing is staged; an empty string passes.
            if (sprkdata.sptm == null) { return 0; }
            int rowcount = 0;
            int currentrow = -1;
            try
            {
                // Lines are keyed by spzl_id. The lookup returns the first staged row for this
                // product, or null. It sets rowcount to that row's index, or to the point where
                // the scan stopped.
                System.Data.DataRow currentrow1 = CZTemp_tableRowForSPZL(sprkdata.spzl_id, ref rowcount);//获取相应的行记录
                if (currentrow1 == null)//如果不存在就新建一行
                {
                    currentrow1 = sprktemp_table.NewRow();//在临时表中添加一行空记录
                    // A new row's id is rowcount, normally the index it takes. With 3 live rows
                    // and no match it gets id 3, and an empty table gives id 0.
                    sprkdata.id = rowcount;
                    SetRowData(sprkdata, ref currentrow1);
                    sprktemp_table.Rows.Add(currentrow1);
                }
                else//已经存在就修改相应的记录
                {
                    // An existing line is overwritten, not added to, so staging the same product
                    // twice keeps only the second quantity. Its id becomes sprkdata.id as passed
                    // in.
                    SetRowData(sprkdata, ref currentrow1);
                }
                // kc is written after SetRowData on both paths.
                currentrow1["kc"] = kc;
                currentrow = sprktemp_table.Rows.Count;
                // The result is the table's row count, Deleted rows included, not the index of the
                // row written; -1 means an exception.
                return currentrow;
            }
            catch (System.Exception)
            {
                return -1;
            }

        }
        /// <summary>
        /// 设置临时表的行数据
        /// </summary>
        /// <param name="sprkdata"></param>
        /// <param name="row"></param>
        private void SetRowData(SPRKStruct sprkdata, ref System.Data.DataRow row)
        {
            // An exception stops the copy where it happens and is swallowed, leaving the row
            // partly set with no sign to the caller.
            try
            {
                row["id"] = sprkdata.id;
                if (sprkdata.spmc == null)
                {
                    row["spmc"] = System.DBNull.Value;
                }
                else
                {
                    row["spmc"] = sprkdata.spmc;
                }
                if (sprkdata.sptm == null)
                {
                    row["sptm"] = System.DBNull.Value;
                }
                else
                {
                    row["sptm"] = sprkdata.sptm;
                }
                if (sprkdata.sphh == null)
                {
                    row["sphh"] = System.DBNull.Value;
                }
                else
                {
                    row["sphh"] = sprkdata.sphh;
                }
                if (sprkdata.spdw == null)
                {
                    row["spdw"] = System.DBNull.Value;
                }
                else
                {
                    row["spdw"] = sprkdata.spdw;
                }
                if (sprkdata.spgg == null)
                {
                    row["spgg"] = System.DBNull.Value;
                }
                else
                {
                    row["spgg"] = sprkdata.spgg;
                }
                // spzl_id and spdl_id are stored as 0 when unset, never as NULL; spdl_id comes
                // from sprkdata.spdi_id.
                if (sprkdata.spzl_id == 0)
                {
                    row["spzl_id"] = 0;
                }
                else
                {
                    row["spzl_id"] = sprkdata.spzl_id;
                }
                if (sprkdata.spdi_id == 0)
                {
                    row["spdl_id"] = 0;
                }
                else
                {
                    row["spdl_id"] = sprkdata.spdi_id;
                }
                // CheckData drops any time part of bztime.
                row["bztime"] = CheckData(sprkdata.bztime);
                if (sprkdata.splsj == 0)
                {
                    row["SPLSJ"] = 0;
                }
                else
                {
                    row["SPLSJ"] = sprkdata.splsj;
                }
                if (sprkdata.cbjhj == 0)
                {
                    row["cbjhj"] = 0;
                }
                else
                {
                    row["cbjhj"] = sprkdata.cbjhj;
                }
                if (sprkdata.spsl == 0)
                {
                    row["SPSL"] = 0;
                }
                else
                {
                    row["SPSL"] = sprkdata.spsl;
                }
                // Amounts are quantity times unit price, plus 0.001, rounded to 2 places with
                // Math.Round's default to-even rule. Example: 3 × 0.835 gives about 2.505, and
                // with the 0.001 added it rounds to 2.51. For a negative product the 0.001 pulls
                // toward zero instead: -2.505 becomes -2.50.
                row["SPJE"] = Math.Round(sprkdata.spsl * sprkdata.cbjhj + 0.001, 2);
                // rkysw is copied as staged, and InsterSPCK stores it unchanged.
                row["rkysw"] = sprkdata.rkysw;
                if (sprkdata.SM == null)
                {
                    row["sm"] = System.DBNull.Value;
                }
                else
                {
                    row["sm"] = sprkdata.SM;
                }
                // xsje and xscb follow the same rule, using spdqlsj and pjjj. InsterSPCK later
                // derives spdqlsj back from this xsje, and it discards this xscb and recomputes it
                // through SetCRKValue.
                row["xsje"] = Math.Round(sprkdata.spsl * sprkdata.spdqlsj + 0.001, 2);
                row["xscb"] = Math.Round(sprkdata.spsl * sprkdata.pjjj + 0.001, 2);
                row["pjjj"] = sprkdata.pjjj;
                row["spdqlsj"] = sprkdata.spdqlsj;
                row["xl_id"] = sprkdata.xl_id;
                if (sprkdata.spkh == null)
                {
                    row["spkh"] = System.DBNull.Value;
                }
                else
                {
                    row["spkh"] = sprkdata.spkh;
                }
                if (sprkdata.spsize == null)
                {
                    row["spsize"] = System.DBNull.Value;
                }
                else
                {
                    row["spsize"] = sprkdata.spsize;
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// 返回相应商品资料的表格
        /// </summary>
        /// <param name="spzlid"></param>
        /// <param name="rowcount"></param>
        /// <returns></returns>
        private System.Data.DataRow CZTemp_tableRowForSPZL(int spzlid, ref int rowcount)
        {
            // Scans staged rows in index order. A Detached or Deleted row ends the scan as if the
            // table stopped there, with rowcount still 0 and no row returned, so rows after it are
            // not matched.
            rowcount = 0;
            System.Data.DataRow currentrow = null;
            bool lagcheck = false;
            int i = 0;
            while (!lagcheck && (sprktemp_table.Rows.Count > i))
            {
                // The row state is tested before spzl_id is read, because reading a column of a
                // Deleted row throws DeletedRowInaccessibleException.
                if ((sprktemp_table.Rows.Count <= i) || (sprktemp_table.Rows[i].RowState == System.Data.DataRowState.Detached) || (sprktemp_table.Rows[i].RowState == System.Data.DataRowState.Deleted)) { break; }
                if (System.Convert.ToInt32(sprktemp_table.Rows[i]["spzl_id"]) == spzlid)
                {
                    rowcount = i;
                    currentrow = sprktemp_table.Rows[i];
                    lagcheck = true;
                }
                else
                {
                    i++;
                    // Running past the last row sets rowcount to Rows.Count, the index the next
                    // added row will take.
                    if (i >= sprktemp_table.Rows.Count)
                    {
                        rowcount = i;
                        lagcheck = true;
                        currentrow = null;
                    }
                }
            }
            return currentrow;
        }
        /// <summary>
        /// 返回相应字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private object CheckData(string data)
        {
            try
            {
                if (string.IsNullOrEmpty(data)) { return System.DBNull.Value; }
                // A date as yyyy-MM-dd text. Text that cannot be parsed is
                // stored as null.
                return System.Convert.ToDateTime(data).ToString("yyyy-MM-dd");
            }
            catch (System.Exception)
            {
                return System.DBNull.Value;
            }
        }
        /// <summary>
        /// 默认值设置函数结构
        /// </summary>
        /// <param name="sprkdata"></param>
        public void Inisprkdata(ref SPRKStruct sprkdata)
        {
            // abcl is the only member set to true; the rest go to null, 0 or false, so a reused
            // SPRKStruct carries none of these values over from an earlier line.
            sprkdata.abcl = true;
            sprkdata.bztime = null;
            sprkdata.bztxtime = null;
            sprkdata.jf = false;
            sprkdata.kcxx = 0;

            sprkdata.rkysw = false;
            sprkdata.spgg = null;
            sprkdata.SPZPSM = null;
            sprkdata.SPJGRQ = null;
            sprkdata.DJTime = null;
            sprkdata.hyj1 = 0;
            sprkdata.tj = false;

            sprkdata.id = 0;
            sprkdata.SM = null;
            sprkdata.spdi_id = 0;
            sprkdata.spdl = null;
            sprkdata.spdqlsj = 0;
            sprkdata.spdw = null;
            sprkdata.spjg_id = 0;
            sprkdata.cbjhj = 0;
            sprkdata.splsj = 0;
            sprkdata.spmc = null;
            sprkdata.spsl = 0;
            sprkdata.sptm = null;
            sprkdata.sphh = null;
            sprkdata.spzl_id = 0;
            sprkdata.zdlsj = 0;
            sprkdata.pjjj = 0;
            sprkdata.spxl = null;
            sprkdata.xl_id = 0;
            sprkdata.spsize = null;
            sprkdata.spkh = null;
        }
        /// <summary>
        /// 插入单个商品不管库存是否充足
        /// </summary>
        /// <param name="sprktemp_tablerow"></param>
        /// <param name="ygid"></param>
        /// <param name="rkdh"></param>
        /// <param name="ghsid"></param>
        /// <param name="rkdata"></param>
        /// <param name="ckyy"></param>
        /// <returns></returns>
        private int InsterSPCK(int sprktemp_tablerow, int ygid, string rkdh, int ghsid, string rkdata, int ckyy)
        {
            // Writes staged row rowindex to SPCK_Table without checking stock. SPJE, xsje, SPSL
            // and pjjj pass through SetCRKValue for reason ckyy. The descriptive columns, SPLSJ,
            // cbjhj, rkysw and sm are copied from the row unchanged.
            int rowindex = sprktemp_tablerow;
            try
            {
                double spje = System.Convert.ToDouble(sprktemp_table.Rows[rowindex]["SPJE"]);
                double xsje = System.Convert.ToDouble(sprktemp_table.Rows[rowindex]["xsje"]);
                // xscb starts at 0 and is not read from the row. A reason without a case in
                // SetCRKValue therefore stores 0, and the staged xscb is never written.
                double xscb = 0;
                double spsl = System.Convert.ToDouble(sprktemp_table.Rows[rowindex]["SPSL"]);
                double pjjj = System.Convert.ToDouble(sprktemp_table.Rows[rowindex]["pjjj"]);
                double cbjhj = System.Convert.ToDouble(sprktemp_table.Rows[rowindex]["cbjhj"]);//成本进货价
                double spdqlsj = System.Convert.ToDouble(sprktemp_table.Rows[rowindex]["spdqlsj"]);
                // spdqlsj is recomputed from the staged totals rather than taken from its column:
                // xsje 30 and spsl 4 give 7.5. With spsl 0 the column value is kept.
                if (spsl != 0)
                {
                    spdqlsj = Math.Round((xsje / spsl), 2);
                }
                SetCRKValue(ckyy, pjjj, cbjhj, spdqlsj, ref spje, ref spsl, ref xsje, ref xscb);
                string SPCKinsertSQL = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spsize,spkh)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spsize,@spkh)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {
                    mycom.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = sprktemp_table.Rows[rowindex]["spmc"];//商品名称
                    mycom.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = sprktemp_table.Rows[rowindex]["sptm"];//商品条码
                    mycom.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = sprktemp_table.Rows[rowindex]["sphh"];//货号
                    mycom.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = sprktemp_table.Rows[rowindex]["spdw"];//单位
                    mycom.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = sprktemp_table.Rows[rowindex]["spgg"];//规格
                    mycom.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = sprktemp_table.Rows[rowindex]["spkh"];
                    mycom.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = sprktemp_table.Rows[rowindex]["spsize"];
                    if (string.IsNullOrEmpty(rkdh))
                    {
                        mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;//入库单号
                    }
                    else
                    {
                        mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;//入库单号
                    }
                    // rkdata is written as given on every line, so all lines of one SPCKForTB call
                    // share one time, in whatever text form the caller chose.
                    mycom.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = rkdata;//入库时间
                    mycom.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = System.Convert.ToInt32(sprktemp_table.Rows[rowindex]["spzl_id"]);//商品资料id
                    mycom.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = sprktemp_table.Rows[rowindex]["spdl_id"];//商品大类
                    mycom.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = sprktemp_table.Rows[rowindex]["bztime"];//备注时间
                    mycom.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = ckyy;//出库原因
                    mycom.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = sprktemp_table.Rows[rowindex]["SPLSJ"];//零售单价
                    // The staged cbjhj is stored even where SetCRKValue replaced spje with -xscb.
                    // For reasons 2, 6 and 14, cbjhj × |SPSL| therefore need not equal |SPJE|.
                    mycom.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = sprktemp_table.Rows[rowindex]["cbjhj"];//成本进货价
                    mycom.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = spsl;//数量
                    mycom.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;//销售金额
                    mycom.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;//金额
                    mycom.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;//销售成本
                    mycom.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = ghsid;//供货商id
                    mycom.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = ygid;//业务员
                    mycom.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = sprktemp_table.Rows[rowindex]["rkysw"];//入库已审
                    mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sprktemp_table.Rows[rowindex]["sm"];
                    int qltsid = 0;
                    // A DBNull or 0 spqtls_id is stored as NULL, so SetSPQTLSid must run before
                    // SPCKForTB for the lines to carry an id.
                    if (sprktemp_table.Rows[rowindex]["spqtls_id"] != System.Convert.DBNull)
                    {
                        qltsid = System.Convert.ToInt32(sprktemp_table.Rows[rowindex]["spqtls_id"]);
                    }
                    if (qltsid == 0)
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;//其它零售id
                    }
                    else
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = sprktemp_table.Rows[rowindex]["spqtls_id"];//其它零售id
                    }
                    mycom.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = sprktemp_table.Rows[rowindex]["xl_id"];

                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                // The id is read back as max(id), as in SPRK.
                int spckid = 0;
                string GetSPCKIDSQLString = string.Format("select max(id) as [id] FROM SPCK_Table");
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPCKIDSQLString, con))
                {
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            spckid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spckid;
                    }
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 保存表格出库信息
        /// </summary>
        /// <param name="ygh"></param>
        /// <param name="ghsid"></param>
        /// <param name="rkdh"></param>
        /// <param name="rkdata"></param>
        /// <param name="ckyy"></param>
        /// <returns></returns>
        public int SPCKForTB(int ygh, int ghsid, string rkdh, string rkdata, int ckyy)
        {
            try
            {
                // Writes every live staged row in index order. row ends as the 1-based position of
                // the last row written, or 0 as soon as one insert fails. Rows written before a
                // failure stay in SPCK_Table, because no transaction wraps the loop. Example: with
                // rows 0 to 2 live, success gives 3; a failure on row 2 gives 0 with rows 0 and 1
                // already stored.
                int row = 0;
                for (int i = 0; i < sprktemp_table.Rows.Count; i++)
                {
                    if ((sprktemp_table.Rows[i].RowState != System.Data.DataRowState.Detached) && (sprktemp_table.Rows[i].RowState != System.Data.DataRowState.Deleted))
                    {
                        int spzlid = System.Convert.ToInt32(sprktemp_table.Rows[i]["spzl_id"]);
                        // These are read before InsterSPCK, so TZSpjeForZeor gets the staged
                        // quantity and amount, not the values SetCRKValue produced for the insert.
                        double spje = System.Convert.ToDouble(sprktemp_table.Rows[i]["SPJE"]);
                        double spsl = System.Convert.ToDouble(sprktemp_table.Rows[i]["SPSL"]);
                        int inid = InsterSPCK(i, ygh, rkdh, ghsid, rkdata, ckyy);//入库出库数据插入数据库
                        if (inid == 0) { row = 0; break; }
                        row = i + 1;
                        // For reasons 1, 6, 9, 10, 11 and 13, the staged quantity and amount go to
                        // TZSpjeForZeor. It costs this product's stored rows of reasons 2, 3, 5
                        // and 14 whose SPJE is still 0. Its result is ignored.
                        switch (ckyy)
                        {
                            case 1://货损
                                TZSpjeForZeor(spzlid, spsl, spje);//检测操作
                                break;
                            case 6://其它出库
                                TZSpjeForZeor(spzlid, spsl, spje);//检测操作
                                break;
                            case 9://零售退货
                                TZSpjeForZeor(spzlid, spsl, spje);//检测操作
                                break;
                            case 10://批发退货
                                TZSpjeForZeor(spzlid, spsl, spje);//检测操作
                                break;
                            case 11:
                                TZSpjeForZeor(spzlid, spsl, spje);//检测操作
                                break;
                            case 13:
                                TZSpjeForZeor(spzlid, spsl, spje);//检测操作
                                break;
                        }
                        // A nonzero zp_id adds the staged SPSL to that zp_tbale row's yssl, with
                        // the same read-add-write as SetJFForZP.
                        if (sprktemp_table.Rows[i]["zp_id"] != System.Convert.DBNull)
                        {
                            int zpid = System.Convert.ToInt32(sprktemp_table.Rows[i]["zp_id"]);
                            if (zpid != 0)
                            {
                                double yssl = GetZPYSSL(zpid);
                                yssl = yssl + System.Convert.ToDouble(sprktemp_table.Rows[i]["SPSL"]);
                                UpdataYSSL(zpid, yssl);
                            }
                        }
                    }
                }
                return row;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 设置临时表中的赠品使用情况
        /// </summary>
        /// <param name="zpid"></param>
        /// <param name="rowcount"></param>
        public void SetZPid(int zpid,int rowcount)
        {
            try
            {
                // rowcount is used as a row index. An index past the end throws and is swallowed;
                // Deleted rows are left as they are.
                if ((sprktemp_table.Rows[rowcount].RowState != System.Data.DataRowState.Detached) && (sprktemp_table.Rows[rowcount].RowState != System.Data.DataRowState.Deleted))
                {
                    sprktemp_table.Rows[rowcount]["zp_id"] = zpid;
                }
            }
            catch (System.Exception)
            {
            }
        }
        #region 获取赠品信息
        /// <summary>
        /// 根据赠品ID自行自动赠品表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private double GetZPYSSL(int id)
        {
            try
            {
                double yssl = 0.0;
                string rksqlStr = string.Format("select yssl from zp_tbale where id={0}", id.ToString());
                using (SQLiteCommand rkmycom = new SQLiteCommand(rksqlStr, con))
                {
                    SQLiteDataReader rksqldr = rkmycom.ExecuteReader();//读取数据
                    if (!rksqldr.HasRows)
                    {
                        rksqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (rksqldr.Read())
                        {
                            yssl = System.Convert.ToDouble(rksqldr["yssl"]);
                        }
                        rksqldr.Close();
                        return yssl;
                    }
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Overwrites yssl with sl rather than adding to it. An id with no row changes nothing, and
        /// errors are swallowed.
        /// </summary>
        private void UpdataYSSL(int id, double sl)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand("update zp_tbale set yssl=@yssl where id=@id ", con);
                                    cmd.Parameters.Add("@yssl", System.Data.DbType.Double, 8, "yssl").Value = sl;
                                    cmd.Parameters.Add("@id", System.Data.DbType.Int32, 4, "id").Value = id;
                                    cmd.ExecuteNonQuery();
            }
            catch (System.Exception)
            {
            }
        }
        #endregion
        #endregion
        #region 期零结算
        #region 获取期零结算临时数据表
        /// <summary>
        /// 获取期零结算临时表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool GetQLTable(string start, string end)
        {
            try
            {
                // Cleared first, so a failed query leaves the table empty rather than holding an
                // earlier result.
                spqltemp_table.Clear();
                // Builds the period sales summary: one row per product for reasons 2 and 6 inside
                // the range. Rows with SPSL 0 are kept only when they still carry an amount. Sales
                // tied to a credit record (tg_table) whose sold total minus paid total is non-zero
                // are left out, so open credit sales stay itemised. A credit record with no tgmx
                // rows counts as nothing paid, so its sales stay itemised too. When the excluded
                // list is non-empty, rows whose spqtls_id is NULL fail the NOT IN test and are left
                // out as well.
                string sqlstr ="select spmc,sptm,sphh,spdw,spgg,spzl_id,spdl_id,xl_id,spkh,spsize   ,sum(SPSL) as [SPSL],sum(xsje) as [xsje],sum(xscb) as[xscb],sum(SPJE) as [SPJE]  from spck_table where  ([CKYY]=2 or [CKYY]=6) and (SPSL<>0 or (SPSL=0 and SPJE<>0))  and spck_table.CKDateTime between @start and @end and spck_table.[spqtls_id] not in  (select [spqt_id] from tg_table  where  ((select sum(a.[xsje]) from spck_table as a where  a.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) <>0   ) group by  spmc,sptm,sphh,spdw,spgg,spzl_id,spdl_id,xl_id,spkh,spsize ";
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                // start and end are bound as text, and BETWEEN compares them with CKDateTime as
                // strings, both ends inclusive. An end given as a date alone sorts before every
                // time on that day, so that day's rows with a time part fall outside the range.
                sqldataSource.SelectCommand.Parameters.AddWithValue("@start", start);
                sqldataSource.SelectCommand.Parameters.AddWithValue("@end", end);
                // True only when at least one summary row was loaded.
                if(sqldataSource.Fill(spqltemp_table)>0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #region 删除12原因的商品盘点数据
        /// <summary>
        ///  删除12原因的商品盘点数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public bool Del_12(string start,string end)
        {
            try
            {
                string sqlstr = "delete from SPCK_Table where CKYY=12 and CKDateTime between @start and @end ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@start", start);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region 写入期零表
        /// <summary>
        /// 保存期零临时数据表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="spqtls_id"></param>
        /// <returns></returns>
        public int SaveQLTB(string start,string end,int spqtls_id)
        {
            try
            {
                // Counts every row it tries. InsterQLCK's result is ignored, so the return equals
                // the row count of spqltemp_table even when inserts fail.
                int row = 0;
                for (int i = 0; i < spqltemp_table.Rows.Count; i++)
                {
                    InsterQLCK(i,start,end,spqtls_id);
                    row++;
                }
                return row;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 填入一条记录到SPCK表格去
        /// </summary>
        /// <param name="sprktemp_tablerow">期零临时表的行</param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="spqtls_id"></param>
        /// <returns></returns>
        private bool InsterQLCK(int sprktemp_tablerow, string start, string end,int spqtls_id)
        {
            // Turns one GetQLTable summary row into a reason 2 row dated at end, carrying the
            // summed quantity, amounts and cost. cbjhj is SPJE / SPSL to 2 places: SPJE -150 and
            // SPSL -10 give 15, and an SPSL of 0 leaves 0.
            int rowindex = sprktemp_tablerow;
            try
            {
                double spje = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["SPJE"]);
                double xsje = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["xsje"]);
                double xscb = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["xscb"]);
                double spsl = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["SPSL"]);
                double cbjhj = 0;//成本进货价
                if (spsl != 0)
                {
                    cbjhj = Math.Round(spje / spsl,2);
                }
                string SPCKinsertSQL = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spkh,spsize)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spkh,@spsize)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {
                    mycom.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = spqltemp_table.Rows[rowindex]["spmc"];//商品名称
                    mycom.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = spqltemp_table.Rows[rowindex]["sptm"];//商品条码
                    mycom.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = spqltemp_table.Rows[rowindex]["sphh"];//货号
                    mycom.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = spqltemp_table.Rows[rowindex]["spdw"];//单位
                    mycom.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = spqltemp_table.Rows[rowindex]["spgg"];//规格
                    mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;//入库单号
                    // Dated at end, which is inside the range, so GetQLTable and Del_12And1 over
                    // the same range would pick this row up again. The comment in Del_12And1 gives
                    // the order the calls need.
                    mycom.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = end;//出库时间
                    mycom.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spqltemp_table.Rows[rowindex]["spzl_id"];//商品资料id
                    mycom.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = spqltemp_table.Rows[rowindex]["spdl_id"];//商品大类
                    mycom.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = System.Convert.DBNull;//备注时间
                    mycom.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 2;//出库原因=2出库零售
                    mycom.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;//零售单价
                    mycom.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = cbjhj;//成本进货价
                    mycom.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = spsl;//数量
                    mycom.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;//销售金额
                    mycom.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;//金额
                    mycom.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;//销售成本
                    mycom.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = 0;//供货商id
                    mycom.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = 0;//业务员
                    mycom.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;//入库已审
                    // start must parse as a date, or the catch returns false before anything is
                    // inserted. sm is built from the year and month of start plus fixed text.
                    DateTime current = System.Convert.ToDateTime(start);
                    mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = current.Year.ToString() + "年" + current.Month.ToString() + "月出库合计";//说明
                    if (spqtls_id == 0)
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;//其它零售id
                    }
                    else
                    {
                        mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = spqtls_id;//其它零售id
                    }
                    mycom.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = spqltemp_table.Rows[rowindex]["xl_id"];
                    mycom.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = spqltemp_table.Rows[rowindex]["spkh"];
                    mycom.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = spqltemp_table.Rows[rowindex]["spsize"];

                    if (mycom.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region 删除0单价的其它零售未挂接客户的数据
        public bool DelQTLS(string start,string end)
        {
            try
            {
                string sqlstr = "PRAGMA foreign_keys=1;delete from SPQTXS_Table  where Time between @start and @end and SPQTXS_TABLE.[id] not in  (select [spqt_id] from tg_table  where  ((select sum(a.[xsje]) from spck_table as a where  a.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) <>0   ) ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@start", start);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The one-argument overload below deletes every SPCK_Table row before end, whatever its
        /// reason or balance.
        /// </summary>
        public bool Del_12And1(string start, string end)
        {
            try
            {
                // Removes the itemised reason 2 and 6 rows that GetQLTable summarised. A row linked
                // to a credit record is kept only while that record has an open balance, the same
                // test GetQLTable uses. Run this after GetQLTable has filled its table and before
                // SaveQLTB writes the summary rows; otherwise the freshly written reason 2 rows
                // dated at the range end would be deleted too.
                string sqlstr = "PRAGMA foreign_keys=1;delete from SPCK_Table where (CKYY=2 or [CKYY]=6)  and CKDateTime between @start and @end  and spck_table.[spqtls_id] not in  (select [spqt_id] from tg_table  where  ((select sum(a.[xsje]) from spck_table as a where  a.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) <>0   ); ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@start", start);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region 删除SKD没有明细的数据

        /// <summary>
        /// 删除SKD没有明细的数据
        /// </summary>
        /// <returns></returns>
        public bool QLSKDTB()//删除SKD没有明细的数据
        {
            try
            {
                // Reuses spqltemp_table and discards what a period-close Get left there, so it
                // must not run between a Get and its Save.
                spqltemp_table.Clear();
                

                string sqlstr = string.Format("select [id] from SKD_Table");
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                if (sqldataSource.Fill(spqltemp_table) > 0)
                {
                    // Deletes, one at a time, each SKD_Table row that no tgmx_Table row references
                    // through skd_id. Failed deletes are ignored, and true is returned whether or
                    // not SKD_Table had rows.
                    for (int i = 0; i < spqltemp_table.Rows.Count; i++)
                    {
                        int skd_id = System.Convert.ToInt32(spqltemp_table.Rows[i]["id"]);
                        if (!GetSKMX(skd_id))
                        {
                            DelSkd(skd_id);
                        }
                    }
                }
                else
                {
                    return true;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes one SKD_Table row with foreign keys switched on in the same command; the int id
        /// is formatted into the SQL.
        /// </summary>
        private bool DelSkd(int skd_id)
        {
            try
            {
                string sqlstr = string.Format("PRAGMA foreign_keys=1;delete from SKD_TABLE where id={0}; ", skd_id.ToString());
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// True when at least one tgmx_Table row has this skd_id. Id 0 and query errors also give
        /// false. QLSKDTB deletes the SKD_Table row on false, so an error here leads to that row's
        /// deletion.
        /// </summary>
        private bool GetSKMX(int skd_id)
        {
            if (skd_id == 0) { return false; }
            try
            {
                string sqlStr = string.Format("select [id] from tgmx_Table where skd_id={0}", skd_id.ToString());
                SQLiteCommand mycom = new SQLiteCommand();
                mycom.Connection = con;
                mycom.CommandType = CommandType.Text;
                mycom.CommandText = sqlStr;
                SQLiteDataReader sqldr = mycom.ExecuteReader();//读取数据
                if (!sqldr.HasRows)
                {
                    sqldr.Close();
                    return false;
                }
                else
                {
                    sqldr.Close();
                    return true;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region 插入其它零售一条记录
        /// <summary>
        /// 插入其它零售一条记录
        /// </summary>
        /// <param name="endtime"></param>
        /// <param name="ss"></param>
        /// <param name="xjje"></param>
        /// <param name="ylje"></param>
        /// <param name="kfje"></param>
        /// <param name="djje"></param>
        /// <param name="zp"></param>
        /// <param name="ys"></param>
        /// <param name="yg_id"></param>
        /// <returns></returns>
        public int InsterQTLS(string endtime, double ss, double xjje, double ylje, double kfje, double djje, double zp, double ys, int yg_id)
        {
            try
            {
                // Writes one SPQTXS_Table row with the same fixed text in QTLSH and sm, timed at
                // endtime. HY_id, thdh_id and tg_id are not in the column list, so they take the
                // table's defaults.
                string sqlstr = "INSERT INTO SPQTXS_Table (QTLSH,yg_id,ss,xjje,ylje,kfje,sm,Time,zp,ys,dj) VALUES (@QTLSH,@yg_id,@ss,@xjje,@ylje,@kfje,@sm,@Time,@zp,@ys,@dj)";
                using (SQLiteCommand mycom = new SQLiteCommand(sqlstr, con))
                {
                    mycom.Parameters.Add("@QTLSH", DbType.String, 50, "QTLSH").Value = "出库合并";//其它零售号
                    mycom.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;//员工号
                    mycom.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;//商品数量
                    mycom.Parameters.Add("@xjje", DbType.Double, 8, "xjje").Value = xjje;//消费金额
                    mycom.Parameters.Add("@ylje", DbType.Double, 8, "ylje").Value = ylje;//预零金额
                    mycom.Parameters.Add("@kfje", DbType.Double, 8, "kfje").Value = kfje;//扣方金额
                    mycom.Parameters.Add("@sm", DbType.String, 50, "sm").Value = "出库合并"; //说明
                    mycom.Parameters.Add("@Time", DbType.DateTime, 4, "Time").Value = endtime;//日期
                    mycom.Parameters.Add("@zp", DbType.Double, 8, "zp").Value = zp;////赠品
                    mycom.Parameters.Add("@ys", DbType.Double, 8, "ys").Value = ys;////运送
                    mycom.Parameters.Add("@dj", DbType.Double, 8, "dj").Value = djje;////调价
                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                int spid = 0;
                // The id comes back as the largest id among rows with that fixed QTLSH. It is this
                // row only if no other row with that text was added after it.
                string GetSPIDSQLString = string.Format("select max(id) as [id] FROM SPQTXS_Table where QTLSH = '{0}'","出库合并");
                SQLiteCommand mycom1 = new SQLiteCommand(GetSPIDSQLString, con);
                SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                if (!sqldr.HasRows)
                {
                    sqldr.Close();
                    return 0;
                }
                else
                {
                    while (sqldr.Read())
                    {
                        spid = System.Convert.ToInt32(sqldr["id"]);
                    }
                    sqldr.Close();
                    return spid;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        #region 获取其它零售拆分后的合计信息
        /// <summary>
        /// 获取其它零售拆分后的合计信息
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="ss"></param>
        /// <param name="xj"></param>
        /// <param name="yl"></param>
        /// <param name="kf"></param>
        /// <param name="dj"></param>
        /// <param name="zp"></param>
        /// <param name="ys"></param>
        public void GetQTLS(string start,string end,ref double ss, ref double xj, ref double yl, ref double kf, ref double dj, ref double zp,ref double ys)
        {
            try
            {
                string sqlstr = "select sum(ss) as ss,sum(xjje) as xj,sum(ylje) as yl,sum(kfje) as kf ,sum(dj) as dj,sum(zp) as zp,sum(ys) as ys from SPQTXS_Table  where Time between @start and @end and SPQTXS_TABLE.[id] not in  (select [spqt_id] from tg_table  where  ((select sum(a.[xsje]) from spck_table as a where  a.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) <>0   ) ";
                SQLiteCommand mycom = new SQLiteCommand();
                mycom.Connection = con;
                mycom.CommandType = CommandType.Text;
                mycom.CommandText = sqlstr;
                mycom.Parameters.AddWithValue("@start", start);
                mycom.Parameters.AddWithValue("@end", end);
                SQLiteDataReader sqldr = mycom.ExecuteReader();//读取数据
                if (!sqldr.HasRows)
                {
                    sqldr.Close();
                    return ;
                }
                else
                {
                    // Values are assigned one by one, so a NULL in a later sum leaves the earlier
                    // values updated and the rest unchanged.
                    if (sqldr.Read())
                    {
                        ss=System.Convert.ToDouble(sqldr["ss"]);
                        xj=System.Convert.ToDouble(sqldr["xj"]);
                        yl=System.Convert.ToDouble(sqldr["yl"]);
                        kf=System.Convert.ToDouble(sqldr["kf"]);
                        dj = System.Convert.ToDouble(sqldr["dj"]);
                        zp = System.Convert.ToDouble(sqldr["zp"]);
                        ys = System.Convert.ToDouble(sqldr["ys"]);
                    }
                    sqldr.Close();
                }
            }
            catch (System.Exception)
            {

            }
        }
        #endregion
        #endregion
        #region 入库期零结算
        #region 获取期零结算入库临时表
        public bool GetRKQLTable(string start, string end)
        {
            try
            {
                spqltemp_table.Clear();
                // Sums per product the SPCK_Table rows linked through rkd_id to rkd_table rows
                // whose line total SPJE equals their summed rkfkmx_table yfk. The date test sits
                // in the subquery but refers to the outer row, so it filters on each SPCK_Table
                // row's own CKDateTime. An order with no payment rows compares with NULL and is
                // left out, as is one paid more or less than its total. The double sums must match
                // exactly: lines of 40 and 60 qualify against payments of 100, and not against
                // 99.99.
                string sqlstr = "select spmc,sptm,sphh,spdw,spgg,spzl_id,spdl_id,xl_id,spkh,spsize  ,sum(SPSL) as [SPSL],sum(xsje) as [xsje],sum(xscb) as[xscb],sum(SPJE) as [SPJE] from spck_table  where spck_table.[rkd_id] in (select a.[id] from rkd_table as a where (select sum(b.[SPJE]) from spck_table as b where b.rkd_id=a.id)= (select sum(c.[yfk]) from rkfkmx_table as c where c.[rkdtb_id]=a.id) and spck_table.CKDateTime between @start and @end group by a.[id]) group by  spmc,sptm,sphh,spdw,spgg,spzl_id,spdl_id,xl_id,spkh,spsize";
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                sqldataSource.SelectCommand.Parameters.AddWithValue("@start", start);
                sqldataSource.SelectCommand.Parameters.AddWithValue("@end", end);
                // True only when at least one row was summed.
                if (sqldataSource.Fill(spqltemp_table) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 删除结算范围内已付清的
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool Del_RK(string start,string end)
        {
            try
            {
                // Deletes stock-in orders in the range, except those whose line total is greater
                // than their payments (no payments count as 0). Orders that are paid in full,
                // overpaid, or have no lines (NULL comparison) are removed. Foreign keys are
                // switched on first so that cascades declared in the schema apply.
                string sqlstr ="PRAGMA foreign_keys=1;delete from rkd_table where rkd_table.[id] not in (select a.[id] from rkd_table as a where (select sum(b.[SPJE]) from spck_table as b where b.rkd_id=a.id)> ifnull((select sum(c.[yfk]) from rkfkmx_table as c where c.[rkdtb_id]=a.id),0) group by a.[id] ) and rkd_table.rktime between @start and @end; ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@start", start);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region 写入期零表
        /// <summary>
        /// 保存期零临时数据表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int SaveRKQLTB(string start, string end)
        {
            try
            {
                // Counts rows tried, as SaveQLTB does; InsterQLRK's result is ignored.
                int row = 0;
                for (int i = 0; i < spqltemp_table.Rows.Count; i++)
                {
                    InsterQLRK(i,start,end);
                    row++;
                }
                return row;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 填入一条记录到SPCK表格去
        /// </summary>
        /// <param name="sprktemp_tablerow">期零临时表的行</param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private bool InsterQLRK(int sprktemp_tablerow, string start, string end)
        {
            // Writes one summary row as reason 12, dated at start, with the summed quantity and
            // amount and with xsje and xscb set to 0. cbjhj is not rounded here: SPJE 100 and SPSL
            // 3 give 33.333…, and an SPSL of 0 leaves 0.
            int rowindex = sprktemp_tablerow;
            try
            {
                double spje = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["SPJE"]);
                double spsl = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["SPSL"]);
                double cbjhj = 0;//成本进货价
                if (spsl != 0)
                {
                    cbjhj = spje / spsl;
                }
                string SPCKinsertSQL = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spkh,spsize)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spkh,@spsize)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {
                    mycom.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = spqltemp_table.Rows[rowindex]["spmc"];//商品名称
                    mycom.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = spqltemp_table.Rows[rowindex]["sptm"];//商品条码
                    mycom.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = spqltemp_table.Rows[rowindex]["sphh"];//货号
                    mycom.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = spqltemp_table.Rows[rowindex]["spdw"];//单位
                    mycom.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = spqltemp_table.Rows[rowindex]["spgg"];//规格
                    mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;//入库单号
                    // Dated at start, so the row lies in the range, and a later Del_12 over the
                    // same range deletes it again.
                    mycom.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = start;//出库时间
                    mycom.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spqltemp_table.Rows[rowindex]["spzl_id"];//商品资料id
                    mycom.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = spqltemp_table.Rows[rowindex]["spdl_id"];//商品大类
                    mycom.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = System.Convert.DBNull;//备注时间
                    mycom.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 12;//出库原因=12入库合计
                    mycom.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;//零售单价
                    mycom.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = cbjhj;//成本进货价
                    mycom.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = spsl;//数量
                    mycom.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = 0;//销售金额
                    mycom.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;//金额
                    mycom.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = 0;//销售成本
                    mycom.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = 0;//供货商id
                    mycom.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = 0;//业务员
                    mycom.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;//入库已审
                    DateTime current = System.Convert.ToDateTime(start);
                    // As in InsterQLCK, an unparseable start makes the catch return false before
                    // the insert runs.
                    mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = current.Year.ToString() + "年" + current.Month.ToString() + "月入库合计";//说明
                    mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;//其它零售id
                    mycom.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = spqltemp_table.Rows[rowindex]["xl_id"];
                    mycom.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = spqltemp_table.Rows[rowindex]["spkh"];
                    mycom.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = spqltemp_table.Rows[rowindex]["spsize"];

                    if (mycom.ExecuteNonQuery() == 0)
                    {

                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception)
            {

                return false;
            }
        }
        #endregion
        #endregion
        #region 日期范围内的其它应付生成合计
        /// <summary>
        /// Same pattern as QLSKDTB, for FKD_TABLE. It clears spqltemp_table, then deletes each
        /// FKD_TABLE row that no rkfkmx_table row references through fkd_id, ignoring failed
        /// deletes.
        /// </summary>
        public bool QLFKDTB()//删除FKD没有明细的数据
        {
            try
            {
                spqltemp_table.Clear();


                string sqlstr = string.Format("select [id] from FKD_TABLE");
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                if (sqldataSource.Fill(spqltemp_table) > 0)
                {
                    for (int i = 0; i < spqltemp_table.Rows.Count; i++)
                    {
                        int skd_id = System.Convert.ToInt32(spqltemp_table.Rows[i]["id"]);
                        if (!GetFKMX(skd_id))
                        {
                            DelFkd(skd_id);
                        }
                    }
                }
                else
                {
                    return true;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        private bool DelFkd(int fkd_id)
        {
            try
            {
                string sqlstr = string.Format("PRAGMA foreign_keys=1;delete from FKD_TABLE where id={0}; ", fkd_id.ToString());
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// True when an rkfkmx_table row has this fkd_id. Id 0 and query errors give false, and
        /// false makes QLFKDTB delete the FKD_TABLE row.
        /// </summary>
        private bool GetFKMX(int fkd_id)
        {
            if (fkd_id == 0) { return false; }
            try
            {
                string sqlStr = string.Format("select [id] from rkfkmx_table where fkd_id={0}", fkd_id.ToString());
                SQLiteCommand mycom = new SQLiteCommand();
                mycom.Connection = con;
                mycom.CommandType = CommandType.Text;
                mycom.CommandText = sqlStr;
                SQLiteDataReader sqldr = mycom.ExecuteReader();//读取数据
                if (!sqldr.HasRows)
                {
                    sqldr.Close();
                    return false;
                }
                else
                {
                    sqldr.Close();
                    return true;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region 获取其它应付的结算情况
        public bool GetQTKFTable()
        {
            try
            {
                spqltemp_table.Clear();
                // One row per hy_id, with czje summed over all of QTKF_TABLE and no date limit.
                // Returns false when the table has no rows.
                string sqlstr = string.Format("select sum([czje]) as czje,[hy_id] from QTKF_TABLE group by [hy_id]");
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                if (sqldataSource.Fill(spqltemp_table) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 清空其它应付数据
        /// </summary>
        /// <returns></returns>
        public bool Del_CZ()
        {
            try
            {
                // Empties QTKF_TABLE with no condition. Called after GetQTKFTable and before
                // SaveCZTB, the three together replace each hy_id's rows with one row holding
                // their total.
                string sqlstr = string.Format("delete  from QTKF_TABLE ");
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 保存期零临时数据表
        /// </summary>
        /// <returns></returns>
        public int SaveCZTB()
        {
            try
            {
                // Counts rows tried. InsterCZJE's result is ignored, and a failed row also shows a
                // message box.
                int row = 0;
                for (int i = 0; i < spqltemp_table.Rows.Count; i++)
                {
                    InsterCZJE(i);
                    row++;
                }
                return row;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 填入一条记录到QTKF表格去
        /// </summary>
        /// <param name="i">期零临时表的行</param>
        /// <returns></returns>
        public bool InsterCZJE(int i)
        {
            try
            {
                // Writes row i of spqltemp_table as one QTKF_Table row: the summed czje and hy_id,
                // czyy 1, ygh_id 0, lsdh NULL and the current time. Example: rows with czje 30 and
                // -10 for one hy_id end as a single row of 20.
                string SPCKinsertSQL = "INSERT INTO QTKF_Table (czje,lsdh,czyy,ygh_id,hy_id,CZTime) VALUES (@czje,@lsdh,@czyy,@ygh_id,@hy_id,@CZTime)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {

                    mycom.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@CZTime", DbType.DateTime, 4, "CZTime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    mycom.Parameters.Add("@ygh_id", DbType.Int32, 4, "ygh_id").Value = 0;
                    mycom.Parameters.Add("@hy_id", DbType.Int32, 4, "hy_id").Value =spqltemp_table.Rows[i]["hy_id"];
                    mycom.Parameters.Add("@czje", DbType.Double, 8, "czje").Value = spqltemp_table.Rows[i]["czje"];
                    mycom.Parameters.Add("@czyy", DbType.Int32, 4, "czyy").Value = 1;//1期零结算

                    if (mycom.ExecuteNonQuery() == 0)
                    {

                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message,"提示！");
                return false;
            }
        }
        #endregion
        #region 汇总往来月限售情况
        public bool GetCKQLTable(string end)
        {
            try
            {
                spqltemp_table.Clear();
                // Sums per product every SPCK_Table row strictly before end, whatever its reason.
                // The summed SPSL is therefore what GetKCAndPJJJ would count from those rows
                // alone.
                string sqlstr = "select spmc,sptm,sphh,spdw,spgg,spzl_id,spdl_id,xl_id,spkh,spsize ,sum(SPSL) as [SPSL],sum(xsje) as [xsje],sum(xscb) as[xscb],sum(SPJE) as [SPJE] from spck_table where  CKDateTime < @end group by  spmc,sptm,sphh,spdw,spgg,spzl_id,spdl_id,xl_id,spkh,spsize";
                SQLiteDataAdapter sqldataSource = new SQLiteDataAdapter(sqlstr, con);
                sqldataSource.SelectCommand.Parameters.AddWithValue("@end", end);
                if (sqldataSource.Fill(spqltemp_table) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 删除指定日期前12原因的数据
        /// </summary>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool DelQL_12(string end)
        {
            try
            {
                // Deletes reason 12 rows before end, earlier summary rows included.
                string sqlstr = "PRAGMA foreign_keys=1;delete from SPCK_Table where CKYY=12 and CKDateTime < @end;  ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 保存期零临时数据表
        /// </summary>
        /// <param name="end"></param>
        /// <returns></returns>
        public int SaveCKQLTB(string end)
        {
            try
            {
                // Counts rows tried; InsterCKQL's result is ignored.
                int row = 0;
                for (int i = 0; i < spqltemp_table.Rows.Count; i++)
                {
                    InsterCKQL(i,end);
                    row++;
                }
                return row;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 填入一条记录到SPCK表格去
        /// </summary>
        /// <param name="sprktemp_tablerow">期零临时表的行</param>
        /// <param name="end"></param>
        /// <returns></returns>
        private bool InsterCKQL(int sprktemp_tablerow, string end)
        {
            // Writes a product's summed history before end as a single reason 12 row, with fixed
            // sm text and the summed xsje and xscb. cbjhj is SPJE / SPSL to 2 places, or 0 when
            // SPSL is 0.
            int rowindex = sprktemp_tablerow;
            try
            {
                double spje = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["SPJE"]);
                double xsje = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["xsje"]);
                double xscb = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["xscb"]);
                double spsl = System.Convert.ToDouble(spqltemp_table.Rows[rowindex]["SPSL"]);
                double cbjhj = 0;//成本进货价
                if (spsl != 0)
                {
                    cbjhj = Math.Round(spje / spsl,2);
                }
                string SPCKinsertSQL = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spkh,spsize)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spkh,@spsize)";
                using (SQLiteCommand mycom = new SQLiteCommand(SPCKinsertSQL, con))
                {
                    mycom.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = spqltemp_table.Rows[rowindex]["spmc"];//商品名称
                    mycom.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = spqltemp_table.Rows[rowindex]["sptm"];//商品条码
                    mycom.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = spqltemp_table.Rows[rowindex]["sphh"];//货号
                    mycom.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = spqltemp_table.Rows[rowindex]["spdw"];//单位
                    mycom.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = spqltemp_table.Rows[rowindex]["spgg"];//规格
                    mycom.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;//入库单号
                    // A fixed early date literal rather than end. The row sorts before any later
                    // cutoff, so a later GetCKQLTable folds it into the next summary.
                    mycom.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = "2000-01-01";//出库时间
                    mycom.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spqltemp_table.Rows[rowindex]["spzl_id"];//商品资料id
                    mycom.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = spqltemp_table.Rows[rowindex]["spdl_id"];//商品大类
                    mycom.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = System.Convert.DBNull;//备注时间
                    mycom.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 12;//出库原因=12入库合计
                    mycom.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;//零售单价
                    mycom.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = cbjhj;//成本进货价
                    mycom.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = spsl;//数量
                    mycom.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;//销售金额
                    mycom.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;//金额
                    mycom.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;//销售成本
                    mycom.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = 0;//供货商id
                    mycom.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = 0;//业务员
                    mycom.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;//入库已审
                    mycom.Parameters.Add("@sm", DbType.String, 500, "sm").Value = "数据清理";//说明
                    mycom.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;//其它零售id
                    mycom.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                    mycom.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = spqltemp_table.Rows[rowindex]["xl_id"];
                    mycom.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = spqltemp_table.Rows[rowindex]["spkh"];
                    mycom.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = spqltemp_table.Rows[rowindex]["spsize"];

                    if (mycom.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes every SPQTXS_Table row before end with no balance test, unlike the range
        /// overload above.
        /// </summary>
        public bool DelQTLS(string end)
        {
            try
            {
                string sqlstr = "PRAGMA foreign_keys=1;delete from SPQTXS_Table where Time < @end ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes every SPCK_Table row before end, whatever its reason. Run it after GetCKQLTable
        /// and before SaveCKQLTB. The rows InsterCKQL writes carry a date before any later end, so
        /// running this after the save deletes them too.
        /// </summary>
        public bool Del_12And1(string end)
        {
            try
            {
                string sqlstr = "PRAGMA foreign_keys=1;delete from SPCK_Table where  CKDateTime < @end; ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        #endregion
        #region 清空所有非商品资料表，往来对象表，销售员表，更新vacuum
        /// <summary>
        /// 清空所有非商品资料表，往来对象表，销售员表
        /// </summary>
        public bool DelXSYEJTB()
        {
             string sqlstr=null;
            try
            {
                // Empties XSYXS_Table with no condition.
                sqlstr = string.Format("PRAGMA foreign_keys=1;delete from XSYXS_Table; ");
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///清除表碎片
        /// </summary>
        public bool vacuumTB()
        {
            string sqlstr = null;
            try
            {
                // VACUUM rebuilds the database file. SQLite refuses it inside an open transaction,
                // and the catch turns that into false.
                sqlstr = string.Format("vacuum ");
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        #region 2010-7-11日，数据清理三新增

        /// <summary>
        /// 删除结算范围内前面的入库单
        /// </summary>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool Del_RK(string end)
        {
            try
            {
                // Deletes every rkd_table row with rktime before end, paid or not, unlike the
                // range overload.
                string sqlstr = "PRAGMA foreign_keys=1;delete from rkd_table where  rkd_table.rktime < @end; ";
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.Parameters.AddWithValue("@end", end);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 清除业务数据
        /// </summary>
        /// <returns></returns>
        public bool DelSpzl()
        {
            try
            {
                string sqlstr = string.Format("PRAGMA foreign_keys=1;delete from SPZL_Table;delete from SPJG_Table;delete from YPDM_Table;delete from SPDL_Table ");
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 往来对象、供货商和销售员
        /// </summary>
        /// <returns></returns>
        public bool DelHY()
        {
            try
            {
                // Same pattern for three tables: a failure partway leaves the earlier tables
                // emptied.
                string sqlstr = string.Format("PRAGMA foreign_keys=1;delete from HY_Table;delete from GHS_Table;delete from XSY_Table ");
                SQLiteCommand mycom = new SQLiteCommand(sqlstr, con);
                mycom.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Returns the next sequence number for counter ind. It is Getlsdh's result plus one when
        /// the date text from Getdatatime matches today's; otherwise it is 1, after today's text is
        /// passed to Setdatatime. The result then goes to SetLSDH. Example: 7 with today's date
        /// gives 8, and 7 with an earlier date gives 1. A Getlsdh result of 0, or a failed
        /// Getdatatime, returns 0 without writing.
        /// </summary>
        public int DDid(int ind)
        {
            try
            {
                RegisterClass rg = new RegisterClass();
                rg.con = con;
                int lsdh = rg.Getlsdh(ind);
                if (lsdh == 0) { return 0; }
                int rg_ls = 0;
                DateTime current = System.DateTime.Now;
                string currentDT = current.ToShortDateString();
                string savetimecurrent = null;
                if (!rg.Getdatatime(ind, ref savetimecurrent)) { return 0; }
                savetimecurrent = System.Convert.ToDateTime(savetimecurrent).ToShortDateString();
                // Both sides are ToShortDateString text in the current culture, and CompareTo
                // gives 0 only for identical text.
                int i = savetimecurrent.CompareTo(currentDT);
                if (i == 0)
                {
                    rg_ls = lsdh + 1;
                }
                else
                {
                    rg_ls = 1;
                    rg.Setdatatime(ind, currentDT);
                }
                rg.SetLSDH(ind, rg_ls);
                return rg_ls;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Inserts one SPQTXS_Table row timed now and returns its id, found as the largest id with
        /// the same QTLSH. With a reused lsh, that is the newest of those rows. Errors show a
        /// message box and return 0.
        /// </summary>
        public int AddSPQTXS(string lsh, int yg_id, int hy_id, int thdh_id, double ss, double xjje, double ylje, double kfje,string sm, double ys,int tg_id)
        {
            try
            {
                string sqlstr = "INSERT INTO SPQTXS_Table (QTLSH,yg_id,HY_id,thdh_id,ss,xjje,ylje,kfje,sm,Time,ys,tg_id) VALUES (@QTLSH,@yg_id,@HY_id,@thdh_id,@ss,@xjje,@ylje,@kfje,@sm,@Time,@ys,@tg_id)";
                using (SQLiteCommand mycom = new SQLiteCommand(sqlstr, con))
                {
                    mycom.Parameters.Add("@QTLSH", DbType.String, 50, "QTLSH").Value = lsh;//其它零售号
                    mycom.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;//员工号
                    mycom.Parameters.Add("@HY_id", DbType.Int32, 4, "HY_id").Value = hy_id;//往来单位
                    mycom.Parameters.Add("@thdh_id", DbType.Int32, 4, "thdh_id").Value = thdh_id;//退换单号
                    mycom.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;//商品数量
                    mycom.Parameters.Add("@xjje", DbType.Double, 8, "xjje").Value = xjje;//消费金额
                    mycom.Parameters.Add("@ylje", DbType.Double, 8, "ylje").Value = ylje;//预零金额
                    mycom.Parameters.Add("@kfje", DbType.Double, 8, "kfje").Value = kfje;//扣方金额
                    mycom.Parameters.Add("@sm", DbType.String,50, "sm").Value = sm; //说明
                    mycom.Parameters.Add("@Time", DbType.DateTime, 4, "Time").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//日期
                    mycom.Parameters.Add("@ys", DbType.Double, 8, "ys").Value = ys;////运送
                    mycom.Parameters.Add("@tg_id", DbType.Int32, 4, "tg_id").Value = tg_id;////挂接销售单
                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                int spid = 0;
                string GetSPIDSQLString = "select max(id) as [id] FROM SPQTXS_Table where QTLSH = @QTLSH";
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPIDSQLString, con))
                {
                    mycom1.Parameters.AddWithValue("@QTLSH", lsh);
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            spid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spid;
                    }
                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message,"提示！");
                return 0;
            }
        }
        /// <summary>
        /// 判断商品资料是否积分
        /// </summary>
        /// <param name="spzl_id"></param>
        /// <returns></returns>
        public bool GetSPJF(int spzl_id)
        {
            try
            {
                bool jf = false;
                string str = null;
                // Id 0 returns false without a query. The left join gives a NULL jf when the
                // product has no price row; Convert.ToBoolean then throws, and the inner catch
                // returns false. An unknown id also gives false, through HasRows.
                if (spzl_id != 0)
                {
                    str = string.Format("Select a.[id] as spzl_id,b.[jf]  From spzl_table  as a  left join spjg_table as b on b.[id]=a.[spjg_id] where a.id={0}",spzl_id.ToString());
                }
                else
                {
                    return false;
                }
                SQLiteCommand mycom = new SQLiteCommand();
                try
                {
                    mycom.Connection = con;
                    mycom.CommandType = CommandType.Text;
                    mycom.CommandText = str;
                    SQLiteDataReader sqldr = mycom.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return false;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            jf = System.Convert.ToBoolean(sqldr["jf"]);
                        }
                        sqldr.Close();
                        return jf;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message, "提示！");
                return false;
            }
        }
        /// <summary>
        /// Same as AddSPQTXS, except that zp is also written.
        /// </summary>
        public int AddPFSPQTXS(string lsh, int yg_id, int hy_id, int thdh_id, double ss, double xjje, double ylje, double kfje, string sm, double zp, double ys, int tg_id)
        {
            try
            {
                string sqlstr = "INSERT INTO SPQTXS_Table (QTLSH,yg_id,HY_id,thdh_id,ss,xjje,ylje,kfje,sm,Time,zp,ys,tg_id) VALUES (@QTLSH,@yg_id,@HY_id,@thdh_id,@ss,@xjje,@ylje,@kfje,@sm,@Time,@zp,@ys,@tg_id)";
                using (SQLiteCommand mycom = new SQLiteCommand(sqlstr, con))
                {
                    mycom.Parameters.Add("@QTLSH", DbType.String, 50, "QTLSH").Value = lsh;//其它零售号
                    mycom.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;//员工号
                    mycom.Parameters.Add("@HY_id", DbType.Int32, 4, "HY_id").Value = hy_id;//往来单位
                    mycom.Parameters.Add("@thdh_id", DbType.Int32, 4, "thdh_id").Value = thdh_id;//退换单号
                    mycom.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;//商品数量
                    mycom.Parameters.Add("@xjje", DbType.Double, 8, "xjje").Value = xjje;//消费金额
                    mycom.Parameters.Add("@ylje", DbType.Double, 8, "ylje").Value = ylje;//预零金额
                    mycom.Parameters.Add("@kfje", DbType.Double, 8, "kfje").Value = kfje;//扣方金额
                    mycom.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm; //说明
                    mycom.Parameters.Add("@Time", DbType.DateTime, 4, "Time").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//日期
                    mycom.Parameters.Add("@zp", DbType.Double, 8, "zp").Value = zp;////赠品
                    mycom.Parameters.Add("@ys", DbType.Double, 8, "ys").Value = ys;////运送
                    mycom.Parameters.Add("@tg_id", DbType.Int32, 4, "tg_id").Value = tg_id;////挂接销售单
                    
                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                int spid = 0;
                string GetSPIDSQLString = "select max(id) as [id] FROM SPQTXS_Table where QTLSH = @QTLSH";
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPIDSQLString, con))
                {
                    mycom1.Parameters.AddWithValue("@QTLSH", lsh);
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            spid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spid;
                    }
                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }
        /// <summary>
        /// 设置商品其它零售ID号
        /// </summary>
        /// <param name="spqtlsid"></param>
        public void SetSPQTLSid(int spqtlsid)
        {
            try
            {
                // Stamps every live staged row with the same spqtls_id. InsterSPCK stores it, or
                // NULL when it is 0.
                for (int i = 0; i < sprktemp_table.Rows.Count; i++)
                {
                    if ((sprktemp_table.Rows[i].RowState != System.Data.DataRowState.Detached) && (sprktemp_table.Rows[i].RowState != System.Data.DataRowState.Deleted))
                    {
                        sprktemp_table.Rows[i]["spqtls_id"] = spqtlsid;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// 插入收款通单
        /// </summary>
        /// <param name="spqt_id"></param>
        /// <param name="lsdh"></param>
        /// <param name="yg_id"></param>
        /// <param name="khmc"></param>
        /// <param name="kh_id"></param>
        /// <param name="ss"></param>
        /// <param name="ms"></param>
        /// <param name="cldate"></param>
        /// <param name="sm"></param>
        /// <returns></returns>
        public int AddTGTB(int spqt_id, string lsdh, int yg_id, string khmc, int kh_id, double ss, double ms, string cldate, string sm)
        {
            try
            {
                // Inserts one tg_table row for spqt_id and returns its id, read back as the
                // largest id among rows with that spqt_id. The open-balance tests in GetQLTable,
                // DelQTLS, GetQTLS and Del_12And1 compare the xsje of SPCK_Table rows whose
                // spqtls_id equals spqt_id with the yfk of tgmx_Table rows under this row.
                string sqlstr = "INSERT INTO tg_table (spqt_id,lsdh,yg_id,khmc,kh_id,ss,ms,cldate,sm) VALUES (@spqt_id,@lsdh,@yg_id,@khmc,@kh_id,@ss,@ms,@cldate,@sm)";
                using (SQLiteCommand mycom = new SQLiteCommand(sqlstr, con))
                {
                    mycom.Parameters.Add("@spqt_id", DbType.String, 50, "spqt_id").Value = spqt_id;//商品其它零售
                    mycom.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = lsdh;//流水单号
                    mycom.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;//员工号
                    mycom.Parameters.Add("@khmc", DbType.String, 50, "khmc").Value = khmc;//客户名称
                    mycom.Parameters.Add("@kh_id", DbType.Int32, 4, "kh_id").Value = kh_id;//客户id
                    mycom.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;//数量
                    mycom.Parameters.Add("@ms", DbType.Double, 8, "ms").Value = ms;//抹数
                    mycom.Parameters.Add("@cldate", DbType.DateTime, 4, "cldate").Value = cldate;//到期日期
                    mycom.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm; //说明

                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                int spid = 0;
                string GetSPIDSQLString = string.Format("select max(id) as [id] FROM tg_table where spqt_id = '{0}'", spqt_id.ToString());
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPIDSQLString, con))
                {
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            spid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spid;
                    }
                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        public int InstSKD(string SKDH, int yg_id, string KHMC, string SM)
        {
            try
            {
                // Inserts an SKD_Table row timed now and returns max(id) of the table. QLSKDTB
                // deletes any SKD_Table row that no tgmx_Table row references, so an Insttgmx call
                // with this id is what keeps it.
                const string insterSQL = "INSERT INTO SKD_Table (SKDH,KHMC,SKTime,yg_id,SM)  VALUES (@SKDH,@KHMC,@SKTime,@yg_id,@SM)";
                using (SQLiteCommand mycom = new SQLiteCommand(insterSQL, con))
                {
                    mycom.Parameters.Add("@SKDH", DbType.String, 50, "SKDH").Value = SKDH;//收款单号
                    string sktiem = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    mycom.Parameters.Add("@SKTime", DbType.DateTime, 4, "SKTime").Value = sktiem;//收款日期
                    mycom.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;//员工id

                    mycom.Parameters.Add("@KHMC", DbType.String, 50, "KHMC").Value = KHMC;//客户名称

                    mycom.Parameters.Add("@SM", DbType.String, 50, "SM").Value = SM;//说明

                    if (mycom.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                    else
                    {

                        int skmx_id = 0;
                        const string GetSKD_IDSQLString = "select max(id) as [id] FROM SKD_Table";
                        using (SQLiteCommand mycom1 = new SQLiteCommand(GetSKD_IDSQLString, con))
                        {
                            SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                            if (!sqldr.HasRows)
                            {
                                sqldr.Close();
                                return 0;
                            }
                            else
                            {
                                while (sqldr.Read())
                                {
                                    skmx_id = System.Convert.ToInt32(sqldr["id"]);
                                }
                                sqldr.Close();
                                return skmx_id;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        public int Insttgmx(int tg_id, double yfk, int yg_id, double mck, string sm, string fktime, int skd_id)
        {
            try
            {
                // Inserts a tgmx_Table row under tg_id and skd_id; the stored fktime is the
                // current time. The yfk values are what the open-balance tests subtract: sales of
                // 200 with yfk 150 and 50 leave 0, so the tg_table row counts as settled. Returns
                // max(id) of tgmx_Table.
                const string insterSQL = "INSERT INTO tgmx_Table (tg_id,yfk,yg_id,mck,sm,fktime,skd_id) VALUES (@tg_id,@yfk,@yg_id,@mck,@sm,@fktime,@skd_id)";
                using (SQLiteCommand mycom = new SQLiteCommand(insterSQL, con))
                {
                    mycom.Parameters.Add("@tg_id", DbType.Int32, 4, "tg_id").Value = tg_id;
                    mycom.Parameters.Add("@yfk", DbType.Double, 8, "yfk").Value = yfk;//应付款
                    mycom.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;//员工号
                    mycom.Parameters.Add("@mck", DbType.Double, 8, "mck").Value = mck;//抹零款
                    mycom.Parameters.Add("@sm", DbType.String, 200, "sm").Value = sm; //说明
                    mycom.Parameters.Add("@fktime", DbType.DateTime, 4, "fktime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    mycom.Parameters.Add("@skd_id", DbType.Int32, 4, "skd_id").Value = skd_id;

                    if (mycom.ExecuteNonQuery() == 0) { return 0; }
                }
                int spid = 0;
                const string GetSPIDSQLString = "select max(id) as [id] FROM tgmx_Table";
                using (SQLiteCommand mycom1 = new SQLiteCommand(GetSPIDSQLString, con))
                {
                    SQLiteDataReader sqldr = mycom1.ExecuteReader();//读取数据
                    if (!sqldr.HasRows)
                    {
                        sqldr.Close();
                        return 0;
                    }
                    else
                    {
                        while (sqldr.Read())
                        {
                            spid = System.Convert.ToInt32(sqldr["id"]);
                        }
                        sqldr.Close();
                        return spid;
                    }
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        public System.Data.DataTable GetTempleTG()
        {
            try
            {
                // Returns the instance's sprktemp_table itself, not a copy, so the caller's edits
                // are what SPCKForTB writes.
                return sprktemp_table;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

    }
}
