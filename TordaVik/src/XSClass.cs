/*
 * Builds SQLite report queries over sales lines, receipts, stock movements and salespeople, and
 * returns the results as DataTables kept in private fields. Each report method clears its backing
 * table and formats a SQL string from date bounds and ids, escaping text values with SqlText. It
 * then fills the table through the shared connection con and returns that same table instance. The
 * matching GetCur or GetPR accessor later returns whatever the last fill left there. Most report
 * methods first ask JCZB whether a query may run at the current time of day. On failure they
 * return null or 0, and most of them set ent.
 */
using System;

using System.Data;//需要一次
using System.Data.SQLite;//需要一次
using System.Threading;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;

namespace TordaVik
{
    /// <summary>
    /// Holds one DataTable per report kind, plus the connection and the failure event. Nothing here
    /// takes a lock, so two threads calling methods that share a table would clear each other's
    /// rows.
    /// </summary>
    public class XSClass
    {
        /// <summary>
        /// Filled by both GetSPCKTB and GetHYXSTB, so it holds the rows of whichever of the two ran
        /// last.
        /// </summary>
        private DataTable SPXStable = new DataTable();
        /// <summary>
        /// Filled only by GetLSDTB. GetRowLSDid reads its qtlsid column by row index, so that call
        /// must come first.
        /// </summary>
        private DataTable LSDtable = new DataTable();
        /// <summary>
        /// Shared by both GetLSMXTB overloads, the three-argument GetSPHZ and GetLSMXCX. A table
        /// returned by one of them is emptied when another runs.
        /// </summary>
        private DataTable LSMXtable = new DataTable();
        /// <summary>
        /// Return-and-exchange lines; only GetTHHTB fills it.
        /// </summary>
        private DataTable THHtable = new DataTable();
        /// <summary>
        /// Filled by GetLSDTJTB and GetLSDCX. GetCurLSTB and GetPRLSDCX both hand it back without
        /// querying.
        /// </summary>
        private DataTable LSDTJtable = new DataTable();
        /// <summary>
        /// Export-shaped line rows, shared by GetLSMXTBExecl and GetXSYLSMXTBExecl.
        /// </summary>
        private DataTable LSMXTableExecl = new DataTable();
        /// <summary>
        /// Daily totals from GetRXSETJTB, returned again by GetCurXSETB.
        /// </summary>
        private DataTable RXSETJtable = new DataTable();
        /// <summary>
        /// Shared by GetSCSPTJTB, GetSCSPTJTBForKH, the four-argument GetSPHZ and GetSPHZTM.
        /// DataTable.Clear removes rows but keeps columns, and Fill adds any missing columns. So
        /// after two different queries the table carries both column sets, and the newer rows hold
        /// null in columns only the older query produced.
        /// </summary>
        private DataTable SCSPTJtable = new DataTable();
        /// <summary>
        /// Shared by GetKCTJTB and GetKCTJTBForKH, and returned by GetCurKCTJTB. The same column
        /// carry-over as the other shared tables applies.
        /// </summary>
        private DataTable KCTJtable = new DataTable();
        /// <summary>
        /// Per-category sales and profit from GetLBTJTB.
        /// </summary>
        private DataTable LBTJtable = new DataTable();
        /// <summary>
        /// Per-abcl totals. GetABCValue scans this table, so GetABCTJTB must have filled it for the
        /// values to mean anything.
        /// </summary>
        private DataTable ABCTJtable = new DataTable();
        /// <summary>
        /// One row per salesperson from GetXSYTJTB, returned by GetCurXSYHZTB.
        /// </summary>
        private DataTable XSYTJtable = new DataTable();
        /// <summary>
        /// Receipts of one salesperson, filled by GetXSYLSDTB.
        /// </summary>
        private DataTable XSYLSDtable = new DataTable();
        /// <summary>
        /// Lines of one product, filled by GetHZMX.
        /// </summary>
        private DataTable XSMXtable = new DataTable();
        /// <summary>
        /// Line details filled by GetSCMX or GetSCMXTM, and returned by GetPRSCMX.
        /// </summary>
        private DataTable SCMXtable = new DataTable();

        /// <summary>
        /// Most report methods set this event in their catch blocks, and nothing here resets it.
        /// Left null, the Set calls are skipped. As a ManualResetEvent it stays signalled until
        /// some other code calls Reset, so one failure releases every later wait.
        /// </summary>
        public ManualResetEvent ent;     
     
        /// <summary>
        /// Every query in the class runs on this single connection, and it must be assigned before
        /// any call. SQLiteDataAdapter.Fill opens a closed connection for the fill and closes it
        /// again. The methods using ExecuteReader or ExecuteNonQuery need it already open;
        /// otherwise they fall into their catch and return 0 or do nothing.
        /// </summary>
        public SQLiteConnection con=null;//连接的统一出口 读取统一用这 保持KF活性

        //SQL文本转义（单引号加倍）
        private static string SqlText(string s)
        {
            // Doubles each single quote so the value can sit inside a '...' literal in the SQL
            // text. For example, it's becomes it''s, which SQLite reads back as the original text.
            if (s == null)
            {
                // Null is returned unchanged rather than escaped.
                return null;
            }
            return s.Replace("'", "''");
        }

        //---------------------------------------//


        //1----销售明细--销售汇总用（提取spck_table中的可用销售明细）
        public DataTable GetSPCKTB(string starttime, string endtime,int spzl_id)
        {
            // JCZB gates most reports. When it refuses, the method returns null before SPXStable
            // is touched, so the previous rows remain.
            if (JCZB() == false)
            {
                return null;
            }
            // Null, empty or blank dates also return null before the clear, again leaving the
            // earlier rows in place.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }

            // The clear happens before the spzl_id test, so a call with spzl_id 0 still empties
            // what an earlier call returned.
            SPXStable.Clear();
            try
            {
                string sql = null;
                // Only a single product is supported here; 0 yields null with the table already
                // empty.
                if (spzl_id == 0)//当前非单品
                {
                    return null;
                }
                // The end bound gets 23:59:59 appended, so a date-only end such as yyyy-MM-dd
                // covers its whole day under text comparison of CKDateTime. SPSL is negated so
                // outgoing quantities read positive. xsjg is the unit price: xsje 30 with SPSL -3
                // gives -(round(30/-3,2)) = 10, and SPSL 0 gives 0 instead of dividing. Left joins
                // keep lines without a staff or receipt match, with ygh and lsd null. Only CKYY 2,
                // 3, 5, 7, 8, 11 and 14 qualify.
                sql = string.Format(" Select spck_table.[id],[spmc],[sptm],[CKDateTime],[CKYY],[SPLSJ],[cbjhj],-[SPSL] as [SPSL],[xsje],[SPJE],[YGH_id],spck_table.[sm]" +
                    ",[spqtls_id],-(case when SPSL <>0 then round(xsje/SPSL,2) else 0 end) as [xsjg],LSH_TABLE.[ygh] as [ygh] ,SPQTXS_TABLE.[QTLSH] as lsd " +
                    " From spck_table "+
                    "   left join LSH_TABLE  on LSH_TABLE.[ind]=spck_table.[YGH_id]" +
                    "  left join SPQTXS_TABLE on SPQTXS_TABLE.[id]=spck_table.spqtls_id" +
                    " where spck_table.[spzl_id]={2} and spck_table.[CKDateTime]  between '{0}' and '{1} 23:59:59' " +
                    " and (spck_table.[CKYY]=2 or  spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=7 " +
                    " or spck_table.[CKYY]=8 or spck_table.[CKYY]=11 or spck_table.[CKYY]=14) ", SqlText(starttime), SqlText(endtime), spzl_id.ToString());//正常销售 + 删除销售 + 散货可用， 不可用操作组合
                //销售单 、 删除的销售单 ， erp导入的 ， 电子秤的销售明细  
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                // The caller gets the field itself, not a copy. A later call that clears SPXStable
                // empties the table the caller is holding.
                adapter.Fill(SPXStable);
                return SPXStable;
            }
            catch (Exception er)
            {
                // Any exception from the query is swallowed. ent is set so a thread waiting on it
                // is released, and the caller sees only null.
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        //////2---------------零售单统计（提取spqtxs_Table 加上  spck_Table ：spqtxs_Table.
        public DataTable GetLSDTB(string starttime, string endtime,int yg_id,string lsd)
        {
            // Same JCZB gate as the other receipt reports.
            if (JCZB() == false)
            {
                return null;
            }
            // The dates are required even when a receipt number is given, although that query does
            // not use them.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            
            LSDtable.Clear();
            try
            {
                // GetXSStr chooses one of three query texts. Its null means no text could be built
                // and ends the call with null.
                string sql = GetXSStr(starttime, endtime, yg_id, lsd);
                if (sql == null)
                {
                    return null;
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                // Returns LSDtable itself, and GetRowLSDid later indexes into exactly these rows.
                adapter.Fill(LSDtable);
                return LSDtable;
            }
            catch (Exception er)
            {
                // ent is set and null returned, the same as for the other receipt reports.
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        //-------------------------------------------
       
        //获取零售单SQL语句
        private string GetXSStr(string starttime, string endtime, int yg_id,string lsd)
        {
            try
            {
                string s = null;//SQL语句
                // No receipt number and no staff filter: all receipts in the range, oldest first.
                // The inner join on LSH_TABLE drops receipts whose yg_id has no staff row. Each
                // tg_table row matching a receipt adds another output row for that receipt.
                if (string.IsNullOrEmpty(lsd) == true && yg_id == 0)
                {//零售单为空
                    s = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[yg_id] as [yg_id],a.[HY_id] as [HY_id] " +
                   " ,a.[thdh_id] as [thdh_id],a.[ss] as [ss],a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp] " +
                   " ,a.[sm] as [lssm],b.[ygh] as [YGH],c.[HYKH] as [HYKH],a.[Time] as [time],d.khmc " +
                   " From SPQTXS_Table  as a " +
                   " join LSH_TABLE as b" +
                   " on a.[yg_id]=b.[ind]" +
                   " left join HY_TABLE as c" +
                   " on c.[id]=a.[HY_id]" +
                   " left join tg_table as d"+//会员名称
                   " on a.[id]=d.[spqt_id]"+
                   " where a.[Time] between '{0}' and '{1} 23:59:59' " +
                   " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime));
                    return s;
                }
                // A receipt number takes precedence over yg_id and the dates. The query matches
                // QTLSH exactly and applies no time range.
                if (string.IsNullOrEmpty(lsd) == false)//零售单不为空
                {//以零售单为条件   
                    s = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[yg_id] as [yg_id],a.[HY_id] as [HY_id] " +
                  " ,a.[thdh_id] as [thdh_id],a.[ss] as [ss],a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp] " +
                   " ,a.[sm] as [lssm],b.[ygh] as [YGH],c.[HYKH] as [HYKH],a.[Time] as [time],d.khmc " +
                  "  From SPQTXS_Table  as a " +
                  " join LSH_TABLE as b" +
                  " on a.[yg_id]=b.[ind]" +
                  " left join HY_TABLE as c" +
                  " on c.[id]=a.[HY_id]"  +
                  " left join tg_table as d"+
                  " on a.[id]=d.[spqt_id]"
                  + " where a.[QTLSH]='{0}' ", SqlText(lsd));
                    return s;
                }
                // Reached with an empty lsd and a non-zero yg_id: the date range plus the staff
                // id, with the same joins and order.
                if (yg_id != 0)
                {//按业务员
                    s = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[yg_id] as [yg_id],a.[HY_id] as [HY_id] " +
                 " ,a.[thdh_id] as [thdh_id],a.[ss] as [ss],a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp] " +
                   " ,a.[sm] as [lssm],b.[ygh] as [YGH],c.[HYKH] as [HYKH],a.[Time] as [time],d.khmc " +
                " From SPQTXS_Table  as a " +
                " join LSH_TABLE as b" +
                " on a.[yg_id]=b.[ind]" +
                " left join HY_TABLE as c" +
                " on c.[id]=a.[HY_id]" +
                " left join tg_table as d "+
                " on a.[id]=d.[spqt_id]"
                + " where a.[Time] between '{0}' and '{1} 23:59:59' and a.[yg_id]={2}" +
                " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime), yg_id.ToString());
                    return s;
                }
                    return null;
            }
            catch (Exception ex)
            {
                // A failure while building the text sets ent. The null then tells GetLSDTB to
                // return null.
                if (ent != null) { ent.Set(); }
                return null;
            }
        }


        //获取零售单ID
        public int GetRowLSDid(int selrow)
        {
            try
            {
                // Reads the row the caller selected in the table GetLSDTB last filled. An index
                // past the end returns 0. A negative index or a null qtlsid throws into the catch
                // and also returns 0, so 0 always means no receipt.
                if (selrow >= LSDtable.Rows.Count)
                {
                    return 0;
                }
                return Convert.ToInt32(LSDtable.Rows[selrow]["qtlsid"]);
            }
            catch (Exception er)
            {
                return 0;
            }

        }
        //3-------------零售单明细---------------------
        public DataTable GetLSMXTB(int spqtxs_id)
        {

            // No JCZB gate and no date check here; the receipt id alone selects the rows.
            LSMXtable.Clear();
            try
            {
                string sql = null;

                // xsj is the unit price and zk its ratio to SPLSJ. For example, xsje 24, SPSL -3
                // and SPLSJ 10 give xsj = -(round(24/-3,2)) = 8 and zk = 8/10 = 0.8. SPSL 0 gives
                // 0.0 for both. An SPLSJ of 0 makes SQLite's division return NULL rather than
                // fail. The id is an int, so it is formatted without quotes or escaping.
                sql = string.Format("Select [id],[spmc],[sptm],[sphh],[spdw],[spgg],[rkdh],[CKDateTime],[spzl_id],[spdl_id] " +
                    " ,[CKYY],[SPLSJ],[cbjhj],-[SPSL] as [SPSL],[xsje],-[SPJE],[YGH_id] " +
                    " ,[sm],[spqtls_id],[xscb] " +
                    ",-case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end as [xsj] " +
                    ",-(case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end)/SPLSJ as [zk] " +
                    " From [spck_table]" +
                    "     where spqtls_id={0}", spqtxs_id);


                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSMXtable);
                return LSMXtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        ////-------------------------------------------


        //4---------------会员消费统计--------------------
        public DataTable GetHYXSTB(string starttime, string endtime,int hy_id)
        {
            // Gated by JCZB like the other range reports.
            if (JCZB() == false)
            {
                return null;
            }
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }

            // Shares SPXStable with GetSPCKTB, so the two reports overwrite each other.
            SPXStable.Clear();
            try
            {
                string sql = null;

                // The inner join gives one row per line of each of the member's receipts in the
                // range; receipts with no spck_table line are left out. xsj is the unrounded unit
                // price, xsje/SPSL negated, and 0 when SPSL is 0. The left join on LSH_TABLE
                // leaves ygh null when the staff row is missing.
                sql = string.Format("Select [SPQTXS_Table].[id],[QTLSH],[HY_id],[Time],spck_table.[spmc],spck_table.[sptm]" +
                    ",spck_table.[spkh] " +
                    ",-spck_table.[SPSL] as [SPSL],spck_table.[xsje] as [xsje],case spck_table.[SPSL] when 0 then 0 else  -spck_table.[xsje]/spck_table.[SPSL] end as xsj" +
                    " , LSH_TABLE.[ygh] " +
                    "From [SPQTXS_Table] " +
                    "inner join spck_table on spck_table.[spqtls_id]= [SPQTXS_Table].[id]" +
                    " left join LSH_TABLE on LSH_TABLE.[ind]=[SPQTXS_Table].[yg_id] " +
                    "where [SPQTXS_Table].[HY_id]={2} and " +
                    "  [SPQTXS_Table].[Time] between '{0}' and '{1} 23:59:59' ", SqlText(starttime), SqlText(endtime), hy_id.ToString());//正常销售 + 删除销售 + 散货
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(SPXStable);
                return SPXStable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        /// <summary>
        /// Looks up a receipt's row id by its receipt number. Returns 0 when there is no match or
        /// the query fails, so callers cannot tell the two apart.
        /// </summary>
        public int GetQTLSId(string lsdh)
        {
            try
            {
                int id = 0;
                // The number is matched exactly. If several receipts share it, the loop below
                // keeps the id of the last row read.
                string str = string.Format("select id from SPQTXS_Table where QTLSH='{0}'", SqlText(lsdh));
                using (SQLiteCommand cmd = new SQLiteCommand(str, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    // Needs con already open; ExecuteReader does not open it.
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }

                    while (reader.Read())
                    {
                        id = Convert.ToInt32(reader["id"]);
                    }

                    reader.Close();
                }
                return id;
            }
            catch (Exception er)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the member id of a receipt. Here 0 stands for no receipt, no member and failure
        /// alike.
        /// </summary>
        public int GetQTLSHYId(int qtls_id)
        {
            try
            {
                int id = 0;
                string str = string.Format("select HY_id from SPQTXS_Table where id={0}", qtls_id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(str, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }

                    while (reader.Read())
                    {
                        // A null HY_id reads as 0, the same value a non-member receipt carries.
                        if (Convert.IsDBNull(reader["HY_id"]) == true)
                        {
                            id = 0;//不是会员
                        }
                        else
                        {
                            id = Convert.ToInt32(reader["HY_id"]);
                        }
                    }
                    reader.Close();
                }
                return id;
            }
            catch (Exception er)
            {
                return 0;
            }

        }

        /// <summary>
        /// Deletes one receipt header and its salesperson link rows. It gives no result and reports
        /// no error.
        /// </summary>
        public void DelLSD(int id)
        {
            try
            {
                // Id 0 is treated as no receipt and nothing is deleted.
                if (id == 0)
                {
                    return;
                }
                string ssql = string.Format("PRAGMA foreign_keys=1;" +
                    "delete from SPQTXS_Table where id={0};"+
                    "delete from XSYXS_Table where spqtxs_id={0};", id.ToString());
                using (SQLiteCommand dbcmd = new SQLiteCommand(ssql, con))
                {
                    // Requires an open connection. Errors are swallowed without setting ent.
                    dbcmd.ExecuteNonQuery();
                }
            }
            catch (Exception er)
            {
            }
        }
        ////-------------------------------------------

        //-------------------------------------------       
        //5----------退换货明细------------(统计退换货汇总--)-----------
        public DataTable GetTHHTB(string starttime, string endtime)
        {
            // This report has no JCZB gate, only the date check.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            // Cleared only after the dates pass, so a refused call leaves the old rows.
            THHtable.Clear();
            try
            {
                string sql = null;
                //转入 +退换货
                sql = string.Format(" Select [id],[spmc],[sptm],[spkh] ,[spdw],[rkdh],[CKDateTime],[spzl_id],[CKYY] " +
               " ,[SPLSJ],[cbjhj],-([SPSL]) as SPSL,[xsje],[SPJE],[YGH_id],[sm],[spqtls_id],[xscb] " +
               ",(select LSH_TABLE.[ygh] from LSH_TABLE where LSH_TABLE.[ind]=YGH_id) as [ygh] " +
               ",-(case [SPSL] when 0 then 0 else round(xsje/SPSL,2) end) as [spsj] " +
               " ,(select SPQTXS_TABLE.[QTLSH] from SPQTXS_TABLE where SPQTXS_TABLE.[id]="+
               "(select  SPQTXS_TABLE.[thdh_id] from SPQTXS_TABLE WHERE SPQTXS_TABLE.id=spck_table.[spqtls_id] "+
               "limit 1))"+
               " as [THDH] From spck_table where " +
                  " (CKYY=6 or sm='换货') and " +//转入 +退换货
                  "CKDateTime between '{0} 00:00:00' and '{1} 23:59:00' ", SqlText(starttime), SqlText(endtime));


                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(THHtable);
                // Returns THHtable itself; nothing else fills it.
                return THHtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        //-------------------------------------------
        


        //--------------6零售单统计汇总--------------------
        public DataTable GetLSDTJTB(string starttime, string endtime, int yg_id)
        {
            // Gated by JCZB.
            if (JCZB() == false)
            {
                return null;
            }
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }

            // The clear happens only after both checks pass.
            LSDTJtable.Clear();
            try
            {
                string sql = null;
                // yg_id 0 means all staff.
                if (yg_id == 0)
                {//不按业务员
                    // Gives one row per receipt in the range. yh is the discount ys - ss; ys 100
                    // and ss 95 give 5. hy_kh shows the tg_table khmc when HY_id is 0 and the
                    // member card HYKH otherwise. lslr and lscb sum profit and cost of the
                    // receipt's lines, and are null when it has none. Every extra matching
                    // XSYXS_TABLE or tg_table row duplicates the receipt, which inflates any later
                    // sum over these rows.
                    sql = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[ss] as [ss],a.[ys] as [ys] " +
                   " ,a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp],a.[dj] as [dj] " +
                   " ,(a.ys-a.ss) as [yh],a.[sm] as [lssm],b.[ygh] as [YGH],a.[Time] as [time] " +
                   " ,(case a.[HY_id] when 0 then d.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                    " ,(select round(sum(xsje-xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lslr] " +
                   " ,(select round(sum(xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lscb] " +
                   " ,e.[xsygh] From SPQTXS_Table  as a " +
                   " join LSH_TABLE as b" +
                   " on a.[yg_id]=b.[ind]" +
                   " left join HY_TABLE as c" +
                   " on c.[id]=a.[HY_id]" +
                   " left join XSYXS_TABLE as e" +
                   " on e.[spqtxs_id]=a.id " +
                   " left join tg_table as d"+
                   " on d.spqt_id=a.id"+
                   " where a.[Time] between '{0}' and '{1} 23:59:59' " +
                    " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime));

                }
                else
                {//按业务员
                    // Same columns and joins, with a.yg_id added to the filter.
                    sql = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[ss] as [ss],a.[ys] as [ys] " +
                    " ,a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp],a.[dj] as [dj] " +
                   " ,(a.ys-a.ss) as [yh],a.[sm] as [lssm],b.[ygh] as [YGH],a.[Time] as [time] " +
                   " ,(case a.[HY_id] when 0 then d.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                    " ,(select round(sum(xsje-xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lslr] " +
                   " ,(select round(sum(xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lscb] " +
                    " ,e.[xsygh] From SPQTXS_Table  as a " +
                   " join LSH_TABLE as b" +
                   " on a.[yg_id]=b.[ind]" +
                   " left join HY_TABLE as c" +
                   " on c.[id]=a.[HY_id]" +
                   " left join XSYXS_TABLE as e" +
                   " on e.[spqtxs_id]=a.id " +
                    " left join tg_table as d"+
                    " on d.spqt_id=a.id" +
                   " where a.[Time] between '{0}' and '{1} 23:59:59' and a.yg_id={2}" +
                   " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime), yg_id.ToString());
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSDTJtable);
                // GetCurLSTB returns this same table later.
                return LSDTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        ////-------------------------------------------


        //7---------------零售单明细统计--------------------
        public DataTable GetLSMXTB(string starttime, string endtime, int yg_id)
        {

            // No JCZB gate and no date check before the clear.
            LSMXtable.Clear();
            try
            {
                string sql = null;

                if (yg_id == 0)
                {//不按业务员
                    // Both bounds are used as passed, with no time appended. A date-only end
                    // yyyy-MM-dd sorts below every timestamp of that day, so lines on the end day
                    // are missed unless the caller supplies a full timestamp. There is no CKYY
                    // filter, so every movement type in the range appears. zk is rounded to two
                    // places in this branch.
                    sql = string.Format("Select [id],[spmc],[sptm],[sphh],[spdw],[spgg],[rkdh],[CKDateTime],[spzl_id],[spdl_id] " +
                     " ,[spsize],[spkh] " +
                    " ,[CKYY],[SPLSJ],[cbjhj],-[SPSL] as [SPSL],[xsje],-[SPJE],[YGH_id] " +
                    " ,[sm],[spqtls_id],[xscb] " +
                    ",-case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end as [xsj] " +
                    ",-round((case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end)/SPLSJ,2) as [zk] " +
                    " From [spck_table]" +
                    "     where [CKDateTime] between '{0}' and '{1}'"
                        , SqlText(starttime), SqlText(endtime));
                }
                else
                {//按业务员
                    // Adds the line's YGH_id to the filter. zk is left unrounded here, so values
                    // such as 0.8333 can appear where the other branch shows 0.83.
                    sql = string.Format("Select [id],[spmc],[sptm],[sphh],[spdw],[spgg],[rkdh],[CKDateTime],[spzl_id],[spdl_id] " +
                      " ,[spsize],[spkh]  " +
                    " ,[CKYY],[SPLSJ],[cbjhj],-[SPSL] as [SPSL],[xsje],-[SPJE],[YGH_id] " +
                    " ,[sm],[spqtls_id],[xscb] " +
                    ",-case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end as [xsj] " +
                    ",-(case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end)/SPLSJ as [zk] " +
                    " From [spck_table]" +
                    "     where [CKDateTime] between '{0}' and '{1}' and [YGH_id]={2}"
                        , SqlText(starttime), SqlText(endtime), yg_id.ToString());//即时零售单

                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSMXtable);
                return LSMXtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        //8-----提取零售单明细Execl-----------------
        public DataTable GetLSMXTBExecl(string starttime, string endtime, int yg_id)
        {

            // Shared with GetXSYLSMXTBExecl; no JCZB gate or date check.
            LSMXTableExecl.Clear();
            try
            {
                string sql = null;

                if (yg_id == 0)
                {//不按业务员
                    // Flattened export rows. Each line joins to its receipt d, then to the staff
                    // name, member card and salesperson code; lines without a receipt keep nulls
                    // there. Only CKYY 2, 6 and 11 are included, and SQLite accepts == as
                    // equality. zk is rounded to two places, so xsj 8 over SPLSJ 10 gives 0.8.
                    sql = string.Format(" Select a.[spmc],a.[sptm],a.[sphh],a.[spdw],a.[rkdh],a.[CKDateTime],a.[spsize]" +
                    " ,a.[spkh],a.[spgg] " +
                    " , a.[SPLSJ],a.[cbjhj],-a.[SPSL] as [SPSL],a.[xsje],a.[sm],a.[xscb] " +
                    " ,-case a.[SPSL] when 0 then 0.0 else  round(a.xsje/a.SPSL,2) end as [xsj] " +
                    " ,-round((case a.[SPSL] when 0 then 0.0 else  round(a.xsje/a.SPSL,2) end)/a.SPLSJ,2) as [zk] " +
                    " ,b.[ygh],c.[HYKH],e.[xsygh] " +
                    " From [spck_table] as a " +
                    " left join SPQTXS_TABLE as d" +
                    " on a.[spqtls_id]=d.[id]" +
                    " left join LSH_TABLE as b" +
                    " on a.[YGH_id]=b.[ind]" +
                    " left join HY_TABLE as c" +
                    " on c.[id]=d.[HY_id]" +
                    " left join XSYXS_TABLE as e" +
                    " on e.[spqtxs_id]=d.id " +
                    "     where a.[CKDateTime] between '{0}' and '{1}' and (a.CKYY=2 or a.CKYY=6 or a.CKYY==11) "
                        , SqlText(starttime), SqlText(endtime));
                }
                else
                {//按业务员
                    // Same export, filtered by YGH_id on the line rather than on the receipt.
                    sql = string.Format(" Select a.[spmc],a.[sptm],a.[sphh],a.[spdw],a.[rkdh],a.[CKDateTime],a.[spsize]" +
                    " ,a.[spkh],a.[spgg] " +
                    " , a.[SPLSJ],a.[cbjhj],-a.[SPSL] as [SPSL],a.[xsje],a.[sm],a.[xscb] " +
                    " ,-case a.[SPSL] when 0 then 0.0 else  round(a.xsje/a.SPSL,2) end as [xsj] " +
                    " ,-round((case a.[SPSL] when 0 then 0.0 else  round(a.xsje/a.SPSL,2) end)/a.SPLSJ,2) as [zk] " +
                    " ,b.[ygh],c.[HYKH],e.[xsygh] " +
                    " From [spck_table] as a " +
                    " left join SPQTXS_TABLE as d" +
                    " on a.[spqtls_id]=d.[id]" +
                    " left join LSH_TABLE as b" +
                    " on a.[YGH_id]=b.[ind]" +
                    " left join HY_TABLE as c" +
                    " on c.[id]=d.[HY_id]" +
                    " left join XSYXS_TABLE as e" +
                    " on e.[spqtxs_id]=d.id " +
                    "     where a.[CKDateTime] between '{0}' and '{1}' and a.[YGH_id]={2} and (a.CKYY=2 or a.CKYY=6 or a.CKYY==11) "
                        , SqlText(starttime), SqlText(endtime), yg_id.ToString());

                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSMXTableExecl);
                return LSMXTableExecl;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        //9---------获取零售单-------------
        public DataTable GetCurLSTB()
        {
            // Returns whatever GetLSDTJTB or GetLSDCX last filled, without querying.
            return LSDTJtable;
        }

        //10--------------------商品汇总-------------------
        public DataTable GetSPHZ(string starttime, string endtime, int yg_id)
        {
            // Gated by JCZB, but there is no null or blank date check before the query.
            if (JCZB() == false)
            {
                return null;
            }
            // Uses LSMXtable, so it empties any detail table a caller got from GetLSMXTB or
            // GetLSMXCX.
            LSMXtable.Clear();
            try
            {
                string sql = null;

                if (yg_id == 0)
                {//不按业务员
                    // Groups CKYY 2 and 6 lines by the listed product attributes. SPSL is summed
                    // and negated, so lines of -2 and -1.5 give 3.5; xsje is rounded to cents.
                    // Bounds are used as passed, without a time suffix.
                    sql = string.Format("Select [spmc],[spgg],[sptm],[spdw],[spzl_id],[spkh],[spsize] " +
                    ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                    " From [spck_table]" +
                    "     where [CKDateTime] between '{0}' and '{1}' and (CKYY=2 or CKYY=6) group by [spmc],[spgg],[sptm],[spdw],[spzl_id],[spkh],[spsize]"
                        , SqlText(starttime), SqlText(endtime));
                }
                else
                {//按业务员

                    // Same grouping limited to one staff id on the lines.
                    sql = string.Format("Select [spmc],[spgg],[sptm],[spdw],[spzl_id],[spkh],[spsize] " +
                    ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                    " From [spck_table]" +
                    "     where [CKDateTime] between '{0}' and '{1}' and [YGH_id]={2} and (CKYY=2 or CKYY=6)  group by [spmc],[spgg],[sptm],[spdw],[spzl_id],[spkh],[spsize]"
                        , SqlText(starttime), SqlText(endtime), yg_id.ToString());//即时零售单
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSMXtable);
                return LSMXtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }


        //11---------------即时零售营业额统计--------------------
        public DataTable GetRXSETJTB(string starttime, string endtime)
        {
            // Gated by JCZB.
            if (JCZB() == false)
            {
                return null;
            }
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }

             RXSETJtable.Clear();
            try
            {
                string sql=null;
            
                // Gives one row per calendar day from date([Time]). The payment columns are summed
                // and ds counts receipts. lslr and lscb add each receipt's line profit and cost
                // through correlated subqueries; receipts without lines give null there, which the
                // outer sum skips. The range is start 00:00:00 to end 23:59:59, so both dates must
                // be date-only text.
                sql = string.Format(" Select  round(sum([ss]),2) as [ss],round(sum([xjje]),2) as [xj],round(sum([ylje]),2) as [yl],round(sum([zp]),2) as [zp],round(sum([dj]),2) as [dj] " +
                 " ,round(sum([kfje]),2) as [kf],date([Time]) as [xsdate] " +
                " ,count(id) as [ds] " +
                " ,round(sum((select sum(xsje-xscb) from spck_table where spck_table.[spqtls_id]=SPQTXS_Table.id)),2) as [lslr] " +
                 " ,round(sum((select sum(xscb) from spck_table where spck_table.[spqtls_id]=SPQTXS_Table.id)),2) as [lscb]" +//成本
                 " From SPQTXS_Table" +
                " where  Time between '{0} 00:00:00' and '{1} 23:59:59' " +
                "   group by date([Time])  order by  [Time] ", SqlText(starttime), SqlText(endtime));

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(RXSETJtable);
                return RXSETJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        
        //-------------------
        //1------获取按时间
        public DataTable GetCurXSETB()
        {
            // Returns the daily totals from the last GetRXSETJTB call.
            return RXSETJtable;
        }
        //-------------------------------------------

        //12-----------------商品表统计-------SCSPTJ
        public DataTable GetSCSPTJTB(string startime, string endtime, int dl_id,int czff,int abcl,double zlr,double zxse,int xl_id)
        {

            // Gated by JCZB.
            if (JCZB() == false)
            {
                return null;
            }
            if (startime == null || endtime == null || startime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            // tsrs is the number of days in the range, used to turn the sold quantity into a daily
            // rate in rjxl and ksts.
            int tsrs = 1;
            // Parsed outside the try block, so a date string Convert.ToDateTime cannot read throws
            // to the caller instead of returning null.
            DateTime star = Convert.ToDateTime(startime);
            DateTime en = Convert.ToDateTime(endtime);
            // Counts whole days plus one: days 1 and 7 of the same month give 6 + 1 = 7. An end
            // before the start gives zero or less, and a zero here makes SQLite return NULL for
            // rjxl and ksts.
            tsrs = (en - star).Days + 1;
            SCSPTJtable.Clear();
            try
            {
                string sql=null;
                
                // Zero totals become 0.1 so xsezb and lrzb never divide by zero; the shares then
                // come out very large.
                if (zlr == 0)
                {
                    zlr = 0.1;
                }
                if (zxse == 0)
                {
                    zxse = 0.1;
                }



                // dl_id non-zero with xl_id 0 filters by spdl_id. A non-zero xl_id filters by
                // xl_id instead of dl_id. dl_id 0 lists every active product and ignores xl_id.
                // czff picks the shape: 0 starts from the product list, 1 from the sales lines,
                // and 2 lists products with no sales in the range.
                if (dl_id != 0 )
                {//dl_id！=0
                    if (xl_id == 0)
                    {//性价比为空

                        if (czff == 0)
                        {
                            // Starts from SPZLANDSPJG with left joins, so products with no sales
                            // still appear and ifnull turns their sums into 0.0. pjsj is the
                            // average selling price, falling back to SPLSJ. scsl counts only CKYY
                            // 2 and 6, while xsje, cb and lr use the wider set in the join. mll:
                            // xsje 200 with cost 150 gives 0.25. xsezb: xsje 250 over zxse 1000
                            // gives 25. ksts: kc 30 with 20 sold in 10 days gives 15.
                            sql = string.Format("Select c.[spmc] as [spmc],c.[sphh] as [sphh],c.[spdw] as [spdw],c.[id] as [id],c.[spdl_id] as [spdl_id]" +
                     ",c.[spkh] as [spkh],c.[spgg] as [spgg],c.[spsize] as [spsize] " +
                     ",ifnull((case sum(a.[SPSL]) when 0 then c.[SPLSJ] else -round(sum(a.[xsje])/sum(a.[SPSL]),2) end ),c.[SPLSJ]) as [pjsj] " +//销售均价
                     ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1} 23:59:59'   ) ,0.0) " +
                    "as [scsl] " +
                    " ,ifnull(round(sum(a.[xsje]),2),0.0) as [xsje] " +
                     " ,ifnull(round(sum(a.[xscb]),2),0.0) as [cb]"+       //成本
                    ",ifnull(round(sum(a.[xsje])-sum(a.[xscb]),2),0.0)" +
                    " as [lr] " +
                    " ,ifnull(case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end,0.0) as [mll] " +//毛利率
                     " ,ifnull(round(b.[kc],3),0.0) as [kc],ifnull(round(b.[kcje],2),0.0) as [kcje] " +

                     " ,ifnull(round(sum(a.[xsje])/{2},2)*100,0.0) as [xsezb] " +//额占比
                    " ,ifnull(round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100,0.0) as [lrzb] " +//利占比
                    " ,(round(ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                            "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                            "and f.[CKDateTime] between '{0}' and '{1} 23:59 '   ) ,0.0)/{4},3)) as [rjxl] " +
                    " ,(round((b.[kc])/(-sum(a.[SPSL])/{4}),1)) as [ksts] " +
                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjjj]) as [pjjj] " +//成本均价

                     " From [SPZLANDSPJG] as c" +
                    " left join  " +
                    " KCVIEW as b" +
                    " on b.[spzl_id]=c.[id] " +
                    "left join  [spck_table] as a" +
                    " on a.[spzl_id]=c.[id] " +
                    "and (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) " +"and a.[CKDateTime] between '{0}' and '{1} 23:59:59'" +
                   " where c.[spdl_id]={5} and c.jy=0 group by  c.[spmc],c.[spdw],c.[spdl_id],c.[id],c.[spkh],c.[spgg],c.[spsize] order by c.[spkh],c.[spgg],c.[spsize]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), tsrs.ToString(),dl_id.ToString());//正常销售 + 删除销售 + 散货
                        }
                        // Starts from the sales lines, so only products sold in the range appear;
                        // c is joined back for SPLSJ, spdl_id and jy. The sums carry no ifnull
                        // here. A ksts whose quantity sums to 0 comes out NULL from SQLite's
                        // division by zero.
                        if (czff == 1)
                        {//商品按表的销售表
                            sql = string.Format("Select a.[spmc],a.[sphh] as [sphh],a.[spdw],a.[spzl_id] as [id] " +
                     ",a.[spdl_id],a.[spkh] as [spkh],a.[spgg] as [spgg],a.[spsize] as [spsize] " +
                     ",ifnull((case sum(a.[SPSL]) when 0 then c.[SPLSJ] else -round(sum(a.[xsje])/sum(a.[SPSL]),2) end ),c.[SPLSJ]) as [pjsj] " +//销售均价
                     ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1} 23:59:59'   ) ,0.0) " +
                     "as [scsl] " +
                    " ,round(sum(a.[xsje]),2) as [xsje] " +
                     " ,round(sum(a.[xscb]),2) as [cb] "+       //成本
                    " ,round(sum(a.[xsje])-sum(a.[xscb]),2) as [lr] " +
                    " ,case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end as [mll] " +//毛利率
                    " ,(round(b.[kc],3)) as [kc],round(b.[kcje],2) as [kcje] " +

                    " ,round(sum(a.[xsje])/{2},2)*100 as [xsezb] " +//额占比
                    " ,round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100 as [lrzb] " +//利占比
                    " ,(round(ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                            "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                             "and f.[CKDateTime] between '{0}' and '{1} 23:59 '   ) ,0.0)/{4},3)) as [rjxl] " +
                    " ,round((b.[kc])/(-sum(a.[SPSL])/{4}),1) as [ksts] " +
                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjjj]) as [pjjj] " +//成本均价
                    
                     " From [spck_table] as a" +
                    " left join  " +
                    " KCVIEW as b" +
                    " on b.[spzl_id]=a.[spzl_id] " +
                     "left join SPZLANDSPJG as c on a.[spzl_id]=c.[id] "+
                   " where (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) and a.[CKDateTime] between '{0}' and '{1} 23:59:59'" +
                    " and c.[spdl_id]={5} and c.jy=0 group by  a.[spmc],a.[spdw],a.[spzl_id],b.[spzl_id],a.[spdl_id],a.[spkh],a.[spgg],a.[spsize],a.[sphh] order by a.[spkh],a.[spgg],a.[spsize]"
                    , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), tsrs.ToString(),dl_id.ToString());//正常销售 + 删除销售 + 散货  spzl_id
                        }
                        // Lists active products in the category whose scsl, summed over the wider
                        // CKYY set, is 0. SQLite resolves the scsl alias in WHERE against the
                        // select list, and ifnull makes products with no lines at all count as 0.
                        // cb, xsezb, lrzb and rjxl are constant 0.0 columns. Bounds are used with
                        // no time suffix.
                        if (czff == 2)
                        {//库存联动显示
                            sql = string.Format("SELECT id,spmc,sptm,sphh,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,DJTime,SPJGRQ,sm,tj,sphh, [spkh],[spgg],[spsize] " +
                             " ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] " +
                             " ,0.0 as [cb],0.0 as [xsezb],0.0 as [lrzb],(0.0) as [rjxl],0,0 as [mll] " +
                              " ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                   "   and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [scsl] " +
                               " ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                   "   and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] " +
                                " ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                     "     and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xsje] " +//销售金额
                            " FROM SPZLAndSPJG "+
                            " left join  " +
                            " KCVIEW" +
                            " on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] "+
                "  where  [scsl]=0 " +
                "and [scsl] notnull " +
                "and [spdl_id]={2} and [jy]=0 "+
                " order by SPZLAndSPJG.[spkh],[spgg],[spsize]", SqlText(startime), SqlText(endtime), dl_id.ToString());

                        }
                    }
                    else
                    {//以性价比条件查找
                        // Same product-list query as for a category, filtered by c.xl_id instead.
                        if (czff == 0)
                        {
                            sql = string.Format("Select c.[spmc] as [spmc],c.[sphh] as [sphh],c.[spdw] as [spdw],c.[id] as [id],c.[spdl_id] as [spdl_id]" +
                     ",c.[spkh] as [spkh],c.[spgg] as [spgg],c.[spsize] as [spsize] " +
                     ",ifnull((case sum(a.[SPSL]) when 0 then c.[SPLSJ] else -round(sum(a.[xsje])/sum(a.[SPSL]),2) end ),c.[SPLSJ]) as [pjsj] " +//销售均价
                     ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1} 23:59:59'   ) ,0.0) " +
                    "as [scsl] " +
                    " ,ifnull(round(sum(a.[xsje]),2),0.0) as [xsje] " +
                     " ,ifnull(round(sum(a.[xscb]),2),0.0) as [cb] "+       //成本
                    ",ifnull(round(sum(a.[xsje])-sum(a.[xscb]),2),0.0)" +
                    " as [lr] " +
                    " ,ifnull(case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end,0.0) as [mll] " +//毛利率
                     " ,ifnull(round(b.[kc],3),0.0) as [kc],ifnull(round(b.[kcje],2),0.0) as [kcje] " +

                     " ,ifnull(round(sum(a.[xsje])/{2},2)*100,0.0) as [xsezb] " +//额占比
                    " ,ifnull(round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100,0.0) as [lrzb] " +//利占比
                    " ,(round(ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                            "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                            "and f.[CKDateTime] between '{0}' and '{1} 23:59 '   ) ,0.0)/{4},3)) as [rjxl] " +
                    " ,(round((b.[kc])/(-sum(a.[SPSL])/{4}),1)) as [ksts] " +
                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjjj]) as [pjjj] " +//成本均价

                     " From [SPZLANDSPJG] as c" +
                    " left join  " +
                    " KCVIEW as b" +
                    " on b.[spzl_id]=c.[id] " +
                    "left join  [spck_table] as a" +
                    " on a.[spzl_id]=c.[id] " +
                    "and (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) " +"and a.[CKDateTime] between '{0}' and '{1} 23:59:59'" +
                   " where c.[xl_id]={5} and c.[jy]=0 group by  c.[spmc],c.[spdw],c.[spdl_id],c.[id],c.[spkh],c.[spgg],c.[spsize] order by c.[spkh],c.[spgg],c.[spsize]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), tsrs.ToString(),xl_id.ToString());//正常销售 + 删除销售 + 散货
                        }
                        // Same sales-driven query, filtered by the product's xl_id.
                        if (czff == 1)
                        {//商品按表的销售表
                            sql = string.Format("Select a.[spmc],a.[sphh] as [sphh],a.[spdw],a.[spzl_id] as [id] " +
                     ",a.[spdl_id],a.[spkh] as [spkh] ,a.[spgg] as[spgg],a.[spsize] as [spsize] " +
                     ",ifnull((case sum(a.[SPSL]) when 0 then c.[SPLSJ] else -round(sum(a.[xsje])/sum(a.[SPSL]),2) end ),c.[SPLSJ]) as [pjsj] " +//销售均价
                     ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1} 23:59:59'   ) ,0.0) " +
                     "as [scsl] " +
                    " ,round(sum(a.[xsje]),2) as [xsje] " +
                     " ,round(sum(a.[xscb]),2) as [cb] "+       //成本
                    " ,round(sum(a.[xsje])-sum(a.[xscb]),2) as [lr] " +
                    " ,case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end as [mll] " +//毛利率
                    " ,(round(b.[kc],3)) as [kc],round(b.[kcje],2) as [kcje] " +
                    " ,round(sum(a.[xsje])/{2},2)*100 as [xsezb] " +//额占比
                    " ,round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100 as [lrzb] " +//利占比
                    " ,(round(ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                            "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                             "and f.[CKDateTime] between '{0}' and '{1} 23:59 '   ) ,0.0)/{4},3)) as [rjxl] " +
                    " ,round((b.[kc])/(-sum(a.[SPSL])/{4}),1) as [ksts] " +
                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjjj]) as [pjjj] " +//成本均价
                    
                     " From [spck_table] as a" +
                    " left join  " +
                    " KCVIEW as b" +
                    " on b.[spzl_id]=a.[spzl_id] " +
                     "left join SPZLANDSPJG as c on a.[spzl_id]=c.[id] "+
                   " where (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) and a.[CKDateTime] between '{0}' and '{1} 23:59:59'" +
                    " and c.[xl_id]={5} and c.[jy]=0 group by  a.[spmc],a.[spdw],a.[spzl_id],b.[spzl_id],a.[spdl_id],a.[spkh],a.[spgg],a.[spsize] order by a.[spkh],a.[spgg],a.[spsize]"
                    , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), tsrs.ToString(),xl_id.ToString());//正常销售 + 删除销售 + 散货  spzl_id
                        }
                        // Zero-sales list filtered by xl_id, ordered by spkh only.
                        if (czff == 2)
                        {//库存联动显示
                            sql = string.Format("SELECT id,spmc,sptm,sphh,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,DJTime,SPJGRQ,sm,tj,spkh,spsize   "+
                             " ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] " +
                             " ,0.0 as [cb],0.0 as [xsezb],0.0 as [lrzb],(0.0) as [rjxl],0,0 as [mll] " +
                              " ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                   "   and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [scsl] " +
                               " ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                   "   and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] " +
                                " ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                     "     and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xsje] " +//销售金额
                            " FROM SPZLAndSPJG " +
                            " left join  " +
                            " KCVIEW" +
                            " on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] " +
                "  where  [scsl]=0 " +
                "and [scsl] notnull " +
                "and [xl_id]={2} and [jy]=0 "+
                " order by SPZLAndSPJG.[spkh]", SqlText(startime), SqlText(endtime), xl_id.ToString());

                        }
                    }
                   
                    
                }
                else
                {
                    // All active products with no category filter. Ordering by spdl_id first keeps
                    // each category's products together.
                    if (czff == 0)
                    {
                        sql = string.Format("Select c.[spmc] as [spmc],c.[sphh] as [sphh],c.[spdw] as [spdw],c.[id] as [id],c.[spdl_id] as [spdl_id]" +
                    ",c.[spkh] as [spkh],c.[spgg] as [spgg],c.[spsize] as [spsize] " +
                    ",ifnull((case sum(a.[SPSL]) when 0 then c.[SPLSJ] else -round(sum(a.[xsje])/sum(a.[SPSL]),2) end ),c.[SPLSJ]) as [pjsj] " +//销售均价
                     ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1} 23:59:59'   ) ,0.0) " +
                    "as [scsl] " +
                    " ,ifnull(round(sum(a.[xsje]),2),0.0) as [xsje] " +
                     " ,ifnull(round(sum(a.[xscb]),2),0.0) as [cb] "+       //成本
                    ",ifnull(round(sum(a.[xsje])-sum(a.[xscb]),2),0.0)" +
                    " as [lr] " +
                    " ,ifnull(case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end,0.0) as [mll] " +//毛利率
                   " ,ifnull(round(b.[kc],3),0.0) as [kc],ifnull(round(b.[kcje],2),0.0) as [kcje] " +

                     " ,ifnull(round(sum(a.[xsje])/{2},2)*100,0.0) as [xsezb] " +//额占比
                    " ,ifnull(round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100,0.0) as [lrzb] " +//利占比
                    " ,(round(ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                            "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                            "and f.[CKDateTime] between '{0}' and '{1} 23:59 '   ) ,0.0)/{4},3)) as [rjxl] " +
                    " ,(round((b.[kc])/(-sum(a.[SPSL])/{4}),1)) as [ksts] " +
                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjjj]) as [pjjj] " +//成本均价

                     " From [SPZLANDSPJG] as c" +
                    " left join  " +
                    " KCVIEW as b" +
                    " on b.[spzl_id]=c.[id] " +
                    "left join  [spck_table] as a" +
                    " on a.[spzl_id]=c.[id] " +
                    "and (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) " +"and a.[CKDateTime] between '{0}' and '{1} 23:59:59'" +
                   " where c.[jy]=0 group by  c.[spmc],c.[spdw],c.[spdl_id],c.[id],c.[spkh],c.[spgg],c.[spsize] order by c.[spdl_id],c.[spkh],c.[spgg],c.[spsize]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), tsrs.ToString());//正常销售 + 删除销售 + 散货
                    }
                    // Sales-driven query across all categories, also ordered by category first.
                    if (czff == 1)
                    {//商品按表的销售表
                        sql = string.Format("Select a.[spmc],a.[sphh] as [sphh],a.[spdw],a.[spzl_id] as [id] " +
                 ",a.[spdl_id],a.[spkh] as [spkh] ,a.[spgg] as[spgg],a.[spsize] as [spsize] " +
                 ",ifnull((case sum(a.[SPSL]) when 0 then c.[SPLSJ] else -round(sum(a.[xsje])/sum(a.[SPSL]),2) end ),c.[SPLSJ]) as [pjsj] " +//销售均价
                     ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1} 23:59:59'   ) ,0.0) " +
                     "as [scsl] " +
                " ,round(sum(a.[xsje]),2) as [xsje] " +
                 " ,round(sum(a.[xscb]),2) as [cb] "+       //成本
                " ,round(sum(a.[xsje])-sum(a.[xscb]),2) as [lr] " +
                " ,case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end as [mll] " +//毛利率
                " ,(round(b.[kc],3)) as [kc],round(b.[kcje],2) as [kcje] " +
                " ,round(sum(a.[xsje])/{2},2)*100 as [xsezb] " +//额占比
                " ,round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100 as [lrzb] " +//利占比
                    " ,(round(ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spzl_id]=c.[id] " +
                            "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                             "and f.[CKDateTime] between '{0}' and '{1} 23:59 '   ) ,0.0)/{4},3)) as [rjxl] " +
                " ,round((b.[kc])/(-sum(a.[SPSL])/{4}),1) as [ksts] " +
                " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjjj]) as [pjjj] " +//成本均价

                 " From [spck_table] as a" +
                " left join  " +
                " KCVIEW as b" +
                " on b.[spzl_id]=a.[spzl_id] " +
               " left join SPZLANDSPJG as c on a.[spzl_id]=c.[id] " +
               " where (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) and a.[CKDateTime] between '{0}' and '{1} 23:59:59'" +
                " and c.[jy]=0 group by  a.[spmc],a.[spdw],a.[spzl_id],b.[spzl_id],a.[spdl_id],a.[spkh],a.[spgg],a.[spsize] order by a.[spdl_id], a.[spkh],a.[spgg],a.[spsize]"
                , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), tsrs.ToString());//正常销售 + 删除销售 + 散货
                    }
                    // Zero-sales list across every category.
                    if (czff == 2)
                    {//库存联动显示
                        sql = string.Format("SELECT id,spmc,sphh,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,DJTime,SPJGRQ,sm,tj,spkh,spsize   " +
                         " ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] " +
                         " ,0.0 as [cb],0.0 as [xsezb],0.0 as [lrzb],(0.0) as [rjxl],0,0 as [mll] " +
                              " ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                   "   and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [scsl] " +
                               " ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                   "   and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] " +
                                " ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}' " +
                     "     and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xsje] " +//销售金额
                            " FROM SPZLAndSPJG " +
                            " left join  " +
                            " KCVIEW" +
                            " on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] " +
                "  where  [scsl]=0 " +
                "and [scsl] notnull " +
                "and [jy]=0 "+
                "order by SPZLAndSPJG.[spdl_id],SPZLAndSPJG.[spkh],spgg,spsize", SqlText(startime), SqlText(endtime), dl_id.ToString());

                    }
                }
                
                // sql is still null here when czff is not 0, 1 or 2.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(SCSPTJtable);
                return SCSPTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        /// <summary>
        /// Returns the product statistics or summary that last filled SCSPTJtable.
        /// </summary>
        public DataTable GetCurSCSPTJTB()
        {
            return SCSPTJtable;
        }

        /// <summary>
        /// Total sales amount over CKYY 2, 3, 5, 6, 11 and 14 from startime onward, with no upper
        /// bound. Returns 0 on no data or failure.
        /// </summary>
        public double GetZXSE(string startime)
        {
            try
            {
                double zxse = 0;
                // Uses text comparison with >, so a date-only startime such as yyyy-MM-dd still
                // includes lines stamped later that same day.
                string str = string.Format("select round(sum(xsje),2) as [xsje] from spck_table where CKDateTime > '{0}' and ([CKYY]=2 or [CKYY]=6 or [CKYY]=11 or [CKYY]=3 or [CKYY]=5 or [CKYY]=14)", SqlText(startime));
                using (SQLiteCommand cmd = new SQLiteCommand(str, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }

                    while (reader.Read())
                    {
                        // A sum over no rows is NULL, which reads as 0.
                        if (Convert.IsDBNull(reader["xsje"]) == true)
                        {
                            zxse = 0;
                        }
                        else
                        {
                            zxse = Convert.ToDouble(reader["xsje"]);
                        }
                    }

                    reader.Close();
                }
                return zxse;
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// Total profit, xsje minus xscb, over the same CKYY set and open-ended range as GetZXSE.
        /// </summary>
        public double GetZLR(string startime)
        {
            try
            {
                double zlr = 0;
                // The profit sum is aliased xscb and read back under that name below.
                string str = string.Format("select round(sum(xsje-xscb),2) as [xscb] from spck_table where CKDateTime > '{0}' and ([CKYY]=2 or [CKYY]=6 or [CKYY]=11 or [CKYY]=3 or [CKYY]=5 or [CKYY]=14)", SqlText(startime));
                using (SQLiteCommand cmd = new SQLiteCommand(str, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }

                    while (reader.Read())
                    {
                        if (Convert.IsDBNull(reader["xscb"]) == true)
                        {
                            zlr = 0;
                        }
                        else
                        {
                            zlr = Convert.ToDouble(reader["xscb"]);
                        }
                    }

                    reader.Close();
                }
                return zlr;
            }
            catch (Exception er)
            {
                return 0;
            }
        }
        ////-------------------------------------------

        //13-----------------商品表统计-------SCSPTJ---以自动编码来计算（库商对账用）
        public DataTable GetSCSPTJTBForKH(string startime, string endtime, int dl_id, int czff,double zlr,double zxse,int xl_id)
        {

            // Gated by JCZB; there is no day count because this variant has no daily-rate columns.
            if (JCZB() == false)
            {
                return null;
            }
            if (startime == null || endtime == null || startime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            // Shares SCSPTJtable with GetSCSPTJTB and the summary methods.
            SCSPTJtable.Clear();
            try
            {
                string sql = null;

                // Zero totals become 0.1 so the share divisions below never hit zero.
                if (zlr == 0)
                {
                    zlr = 0.1;
                }
                if (zxse == 0)
                {
                    zxse = 0.1;
                }

                // Same branch scheme as GetSCSPTJTB, but rows are keyed by spkh and stock comes
                // from KHKCVIEW.
                if (dl_id != 0)
                {
                    if (xl_id == 0)
                    {//性价比为空
                        if (czff == 0)
                        {
                            // Every figure is a correlated subquery over spck_table rows with the
                            // same spkh, so products sharing a code are combined. xsje and scsl
                            // use CKYY 2 and 6, while cb uses the wider set, making lr = xsje -
                            // cb. mll is 0 when the sales sum is 0 and otherwise lr over sales,
                            // rounded to two places. Bounds are used as passed, without a time
                            // suffix.
                            sql = string.Format("Select c.[spmc] as [spmc],c.[spdw] as [spdw],c.[spkh] as [spkh] " +
                    ",ifnull(round(b.[kc],3),0.0) as [kc],ifnull(round(b.[kcje],2),0.0) as [kcje] " +

                    ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "as [scsl] " +
                     ",ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "as [xsje] " +
                     ",ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6 or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "as [cb] " +       //成本
                    " ,(ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6  or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)) " +
                    " as [lr] " +
                    ",round((case ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) when 0 then 0 else ((ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6 or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)) " +
                      "/(select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                    "and f.[CKDateTime] between '{0}' and '{1}')) end),2)  as [mll] " +//毛利率
                     ",ifnull(round(ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                    "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)/{2},2)*100,0.0) as [xsezb] " +//额占比
                    " ,ifnull(round((ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                   "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                    "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                    "and (f.[CKYY]=2 or f.[CKYY]=6  or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0))/{3},2)*100,0.0) as [lrzb] " +//利占比

                    " ,(b.[pjj]) as [pjjj] " +//成本均价

                     " From [SPZLANDSPJG] as c" +

                    " left join  " +
                    " KHKCVIEW as b" +
                    " on b.[spkh]=c.[spkh] where c.[jy]=0 and c.[spdl_id]={4}" +
                    "  group by  c.[spmc],c.[spdw],c.[spkh] order by c.[spkh]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), dl_id.ToString());//正常销售 + 删除销售 + 散货
                        }
                        // Sales-driven: only lines in the category with non-zero spsl. scsl is
                        // rounded to two places here, against four in the product-list mode. pjjj
                        // falls back to KHKCVIEW.pjj when the quantity sums to 0.
                        if (czff == 1)
                        {//商品按表的销售表
                            sql = string.Format("Select a.[spmc],a.[spdw],a.[spkh] as [spkh] " +
                    " ,-round(sum(a.spsl),2) as [scsl] " +
                    " ,round(sum(a.[xsje]),2) as [xsje] " +
                    " ,round(sum(a.[xscb]),2) as [cb] "+       //成本
                    " ,round(sum(a.[xsje])-sum(a.[xscb]),2) as [lr] " +
                    " ,case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end as [mll] " +//毛利率

                    " ,(round(b.[kc],3)) as [kc],round(b.[kcje],2) as [kcje] " +

                    " ,round(sum(a.[xsje])/{2},2)*100 as [xsezb] " +//额占比
                    " ,round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100 as [lrzb] " +//利占比

                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjj]) as [pjjj] " +//成本均价

                     " From [spck_table] as a" +
                    " left join  " +
                    " KHKCVIEW as b" +
                    " on b.[spkh]=a.[spkh] " +
                    "where (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) and a.[CKDateTime] between '{0}' and '{1}' " +
                    "and a.[spsl]<>0 and a.[spdl_id]={4} " +
                   " group by  a.[spmc],a.[spdw],a.[spkh] order by a.[spkh]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), dl_id.ToString());//正常销售 + 删除销售 + 散货
                        }
                        // Active products in the category whose CKYY 2 and 6 quantity by spkh is
                        // 0; the sales columns are constants.
                        if (czff == 2)
                        {//库存联动显示
                            sql = string.Format("SELECT spmc,spdw,SPZLAndSPJG.spkh as spkh " +
                            "   ,KHKCVIEW.pjj as pjjj,(round(KHKCVIEW.[kc],4)) as [kc] " +
                            " ,0.0 as [cb],0.0 as [xsezb],0.0 as [lrzb],0,0 as [mll] " +
                              " ,ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spkh]=SPZLAndSPJG.[spkh] " +
                              "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                              "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) as [scsl] " +
                               " ,0.0 as [lr] " +
                                " ,0.0 as [xsje] " +//销售金额
                            " FROM SPZLAndSPJG " +
                            " left join  " +
                            " KHKCVIEW" +
                            " on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh] " +
                "  where  [scsl]=0 " +
                "and [scsl] notnull " +
                "and [jy]=0 and spdl_id={2} "+
                                "group by spmc,spdw,SPZLAndSPJG.spkh  order by SPZLAndSPJG.[spkh]", SqlText(startime), SqlText(endtime), dl_id.ToString());

                        }
                    }
                    else
                    {//以性价比为条件

                        // Product-list query keyed by spkh, filtered by the product's xl_id.
                        if (czff == 0)
                        {

                            sql = string.Format("Select c.[spmc] as [spmc],c.[spdw] as [spdw],c.[spkh] as [spkh] " +
                    ",ifnull(round(b.[kc],3),0.0) as [kc],ifnull(round(b.[kcje],2),0.0) as [kcje] " +

                    ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "as [scsl] " +
                     ",ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "as [xsje] " +
                     ",ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6 or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "as [cb] " +       //成本
                    " ,(ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6  or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)) " +
                    " as [lr] " +
                    ",round((case ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) when 0 then 0 else ((ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6 or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)) " +
                      "/(select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                     "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                    "and f.[CKDateTime] between '{0}' and '{1}')) end),2)  as [mll] " +//毛利率
                     ",ifnull(round(ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                    "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)/{2},2)*100,0.0) as [xsezb] " +//额占比
                    " ,ifnull(round((ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                   "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                    "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                    "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                    "and (f.[CKYY]=2 or f.[CKYY]=6  or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                     "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0))/{3},2)*100,0.0) as [lrzb] " +//利占比

                    " ,(b.[pjj]) as [pjjj] " +//成本均价

                     " From [SPZLANDSPJG] as c" +

                    " left join  " +
                    " KHKCVIEW as b" +
                    " on b.[spkh]=c.[spkh] where c.[jy]=0 and c.[xl_id]={4}" +
                    "  group by  c.[spmc],c.[spdw],c.[spkh] order by c.[spkh]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), xl_id.ToString());//正常销售 + 删除销售 + 散货
                        }
                        // Sales-driven query filtered on the line's own xl_id column rather than
                        // the product's.
                        if (czff == 1)
                        {//商品按表的销售表
                            sql = string.Format("Select a.[spmc],a.[spdw],a.[spkh] as [spkh] " +
                    " ,-round(sum(a.spsl),2) as [scsl] " +
                    " ,round(sum(a.[xsje]),2) as [xsje] " +
                    " ,round(sum(a.[xscb]),2) as [cb] "+       //成本
                    " ,round(sum(a.[xsje])-sum(a.[xscb]),2) as [lr] " +
                    " ,case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end as [mll] " +//毛利率

                    " ,(round(b.[kc],3)) as [kc],round(b.[kcje],2) as [kcje] " +

                    " ,round(sum(a.[xsje])/{2},2)*100 as [xsezb] " +//额占比
                    " ,round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100 as [lrzb] " +//利占比

                    " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjj]) as [pjjj] " +//成本均价

                     " From [spck_table] as a" +
                    " left join  " +
                    " KHKCVIEW as b" +
                    " on b.[spkh]=a.[spkh] " +
                    "where (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) and a.[CKDateTime] between '{0}' and '{1}' " +
                    "and a.[spsl]<>0 and a.[xl_id]={4}" +
                   " group by  a.[spmc],a.[spdw],a.[spkh] order by a.[spkh]"
                        , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString(), xl_id.ToString());//正常销售 + 删除销售 + 散货
                        }
                        // Zero-sales list by spkh, filtered by xl_id.
                        if (czff == 2)
                        {//库存联动显示
                            sql = string.Format("SELECT spmc,spdw,SPZLAndSPJG.spkh as spkh " +
                            "   ,KHKCVIEW.pjj as pjjj,(round(KHKCVIEW.[kc],4)) as [kc] " +
                            " ,0.0 as [cb],0.0 as [xsezb],0.0 as [lrzb],0,0 as [mll] " +
                              " ,ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spkh]=SPZLAndSPJG.[spkh] " +
                              "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                              "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) as [scsl] " +
                               " ,0.0 as [lr] " +
                                " ,0.0 as [xsje] " +//销售金额
                            " FROM SPZLAndSPJG " +
                            " left join  " +
                            " KHKCVIEW" +
                            " on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh] " +
                "  where  [scsl]=0 " +
                "and [scsl] notnull " +
                "and [jy]=0 and [xl_id]={2} "+
                                "group by spmc,spdw,SPZLAndSPJG.spkh  order by SPZLAndSPJG.[spkh]", SqlText(startime), SqlText(endtime), xl_id.ToString());

                        }
                    }
                }
                else
                {
                    // Product-list query over every category, ordered by category and then code.
                    if (czff == 0)
                    {

                        sql = string.Format("Select c.[spmc] as [spmc],c.[spdw] as [spdw],c.[spkh] as [spkh] " +
                ",ifnull(round(b.[kc],3),0.0) as [kc],ifnull(round(b.[kcje],2),0.0) as [kcje] " +

                ",ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                "as [scsl] " +
                 ",ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                "as [xsje] " +
                 ",ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6 or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                "as [cb] " +       //成本
                " ,(ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6  or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)) " +
                " as [lr] " +
                ",round((case ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) when 0 then 0 else ((ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6 or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)) " +
                  "/(select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                 "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                "and f.[CKDateTime] between '{0}' and '{1}')) end),2)  as [mll] " +//毛利率
                 ",ifnull(round(ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0)/{2},2)*100,0.0) as [xsezb] " +//额占比
                " ,ifnull(round((ifnull((select round(sum(f.[xsje]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
               "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) " +
                "-ifnull((select round(sum(f.[xscb]),2) from spck_table as f where f.[spkh]=c.[spkh] " +
                "and (f.[CKYY]=2 or f.[CKYY]=6  or f.[CKYY]=11 or f.[CKYY]=3 or f.[CKYY]=5 or f.[CKYY]=14) " +
                 "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0))/{3},2)*100,0.0) as [lrzb] " +//利占比

                " ,(b.[pjj]) as [pjjj] " +//成本均价

                 " From [SPZLANDSPJG] as c" +

                " left join  " +
                " KHKCVIEW as b" +
                " on b.[spkh]=c.[spkh] where c.[jy]=0 " +
                "  group by  c.[spmc],c.[spdw],c.[spkh] order by c.[spdl_id],c.[spkh]"
                    , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString());//正常销售 + 删除销售 + 散货
                    }
                    // Sales-driven query over every category, excluding zero-quantity lines.
                    if (czff == 1)
                    {//商品按表的销售表
                        sql = string.Format("Select a.[spmc],a.[spdw],a.[spkh] as [spkh] " +
                " ,-round(sum(a.spsl),2) as [scsl] " +
                " ,round(sum(a.[xsje]),2) as [xsje] " +
                " ,round(sum(a.[xscb]),2) as [cb] "+       //成本
                " ,round(sum(a.[xsje])-sum(a.[xscb]),2) as [lr] " +
                " ,case sum(a.[xsje]) when 0 then 0 else round((sum(a.[xsje])-sum(a.[xscb]))/sum(a.[xsje]),2) end as [mll] " +//毛利率

                " ,(round(b.[kc],3)) as [kc],round(b.[kcje],2) as [kcje] " +

                " ,round(sum(a.[xsje])/{2},2)*100 as [xsezb] " +//额占比
                " ,round((sum(a.[xsje])-sum(a.[xscb]))/{3},2)*100 as [lrzb] " +//利占比

                " ,ifnull((case sum(a.[SPSL]) when 0 then b.[pjj] else -round(sum(a.[xscb])/sum(a.[SPSL]),2) end ),b.[pjj]) as [pjjj] " +//成本均价

                 " From [spck_table] as a" +
                " left join  " +
                " KHKCVIEW as b" +
                " on b.[spkh]=a.[spkh] " +
                "where (a.[CKYY]=2 or a.[CKYY]=6 or a.[CKYY]=11 or a.[CKYY]=3 or a.[CKYY]=5 or a.[CKYY]=14) and a.[CKDateTime] between '{0}' and '{1}' " +
                "and a.[spsl]<>0 " +
               " group by  a.[spmc],a.[spdw],a.[spkh] order by a.[spdl_id],a.[spkh]"
                    , SqlText(startime), SqlText(endtime), zxse.ToString(), zlr.ToString());//正常销售 + 删除销售 + 散货
                    }
                    // Zero-sales list over every category.
                    if (czff == 2)
                    {//库存联动显示
                        sql = string.Format("SELECT spmc,spdw,SPZLAndSPJG.spkh as spkh " +
                        "   ,KHKCVIEW.pjj as pjjj,(round(KHKCVIEW.[kc],4)) as [kc] " +
                        " ,0.0 as [cb],0.0 as [xsezb],0.0 as [lrzb],0,0 as [mll] " +
                          " ,ifnull((select -round(sum(f.[SPSL]),4) from spck_table as f where f.[spkh]=SPZLAndSPJG.[spkh] " +
                          "and (f.[CKYY]=2 or f.[CKYY]=6) " +
                          "and f.[CKDateTime] between '{0}' and '{1}'   ) ,0.0) as [scsl] " +
                           " ,0.0 as [lr] " +
                            " ,0.0 as [xsje] " +//销售金额
                        " FROM SPZLAndSPJG " +
                        " left join  " +
                        " KHKCVIEW" +
                        " on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh] " +
                "  where  [scsl]=0 " +
                "and [scsl] notnull " +
                "and [jy]=0 " +
                                "group by spmc,spdw,SPZLAndSPJG.spkh  order by SPZLAndSPJG.[spdl_id],SPZLAndSPJG.[spkh]", SqlText(startime), SqlText(endtime));

                    }
                }
                // As in GetSCSPTJTB, sql stays null for a czff outside 0 to 2.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(SCSPTJtable);
                return SCSPTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }


        //------------------------------
        //15---------进销存统计------------
        public DataTable GetKCTJTB(string starttime, string endtime,int dl_id,int xl_id)
        {
            // Gated by JCZB.
            if (JCZB()==false)
            {
                return null;
            }
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
             // Cleared only after both checks pass.
             KCTJtable.Clear();
            try
            {
                string sql = null;
             
                // dl_id 0 reports every product. Otherwise a non-zero xl_id takes precedence over
                // dl_id.
                if (dl_id == 0)
                {//所有

                    // One row per spzl_id. Opening qcsl, qcje and qcdj cover all lines before the
                    // start, so SPSL summing to 10 with spje 50 gives qcdj 5. bqjh, bqje and bqdj
                    // total the inbound set 1, 9, 10, 12 and 13 in the period. bqsc and bqckje
                    // negate the outbound set so they read positive. Closing qmsl and qmje sum
                    // lines before the end; pjjj is their ratio, 0 at zero quantity. WHERE keeps
                    // products whose opening, inbound or outbound alias is non-zero.
                    sql = string.Format(" select  a.[spzl_id],a.[spmc],a.[spdw],a.[spgg],a.[sphh],a.[spkh],a.[spsize] " +
                    " ,ifnull((select round(sum(b.SPSL),3) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}'),0.0) as [qcsl] " +
                    " ,ifnull((select sum(b.spje) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}'),0.0) as [qcje] " +
                    " ,round(case (select sum(b.SPSL) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}') when 0.0 then 0.0 else " +
                    " (select sum(b.spje) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}')/ " +
                    " (select sum(b.SPSL) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}') end,2) as [qcdj] " +

                    " ,ifnull((select round(sum(c.[spsl]),3) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqjh] " +
                    " ,ifnull((select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqje] " +
                    " ,round(case (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) when  0 then 0 else (select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) )/ (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) end,2) as [bqdj] " +

                     " ,ifnull(round(sum(a.[SPSL]),3),0.0) as [qmsl] " +
                    " ,ifnull(round(sum(a.[spje]),2),0.0) as [qmje] " +
                    " ,case sum(a.[SPSL]) when 0 then 0 else round(sum(a.[spje])/sum(a.[SPSL]),2) end  as [pjjj] " +//平均减价

                    " ,ifnull(-(select round(sum(c.[spsl]),3) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqsc] " +
                    " ,ifnull(-(select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqckje] " +
                    " ,ifnull((select sum(c.[xsje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.[CKYY]=14) ),0.0) as [bqxsje] " +
                    " ,round(case  (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) when 0.0 then 0.0 else (select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) )/ (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) end,2) as [ckdj] " +
                    " From spck_table as a" +
                    "     where ([qcsl]<>0 or bqjh<>0 or [bqsc]<>0) and a.[CKDateTime]<'{1}' group by  a.[spzl_id] order by a.[spdl_id], a.[spkh]"
                        , SqlText(starttime), SqlText(endtime));
                }else if (xl_id == 0)
                {//按大类id查询所有

                    // A line counts when either its own spdl_id or its product's spdl_id in
                    // spzl_Table equals dl_id. The filter limits the rows behind qmsl and qmje,
                    // while the correlated subqueries still read every line of the product.
                    // Columns outside GROUP BY, such as spmc, come from one of the group's rows.
                    // bqxsje here also includes CKYY 7 and 8.
                    sql = string.Format(" select  a.[spzl_id],a.[spmc],a.[spdw],a.[spgg],a.[sphh],a.[spkh],a.[spsize] " +
                     " ,ifnull((select round(sum(b.SPSL),3) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}'),0.0) as [qcsl] " +
                    " ,ifnull((select sum(b.spje) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}'),0.0) as [qcje] " +
                    " ,round(case (select sum(b.SPSL) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}') when 0.0 then 0.0 else " +
                    " (select sum(b.spje) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}')/ " +
                    " (select sum(b.SPSL) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}') end,2) as [qcdj] " +

                    " ,ifnull((select round(sum(c.[spsl]),3) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqjh] " +
                    " ,ifnull((select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) ),0.0) as [bqje] " +
                    " ,round(case (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) when  0 then 0 else (select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) )/ (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) end,2) as [bqdj] " +

                   " ,ifnull(round(sum(a.[SPSL]),3),0.0) as [qmsl] " +
                    " ,ifnull(round(sum(a.[spje]),2),0.0) as [qmje] " +
                    " ,case sum(a.[SPSL]) when 0 then 0 else round(sum(a.[spje])/sum(a.[SPSL]),2) end  as [pjjj] " +//平均减价

                    " ,ifnull(-(select round(sum(c.[spsl]),3) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqsc] " +
                    " ,ifnull(-(select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqckje] " +
                    " ,ifnull((select sum(c.[xsje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqxsje] " +
                    " ,round(case  (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) when 0.0 then 0.0 else (select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) )/ (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) end,2) as [ckdj] " +
                    " From spck_table as a" +
                    " left join spzl_Table as f on f.id=a.spzl_id"+
                    "     where ([qcsl]<>0 or bqjh<>0 or [bqsc]<>0) and a.[CKDateTime]<'{1}' and (a.[spdl_id]={2} or f.[spdl_id]={2}) group by  a.[spzl_id] order by a.[spkh]"
                        , SqlText(starttime), SqlText(endtime), dl_id.ToString());
                }
                else
                {
                    // Same as the category branch, matching xl_id on the product or on the line.
                    sql = string.Format(" select  a.[spzl_id],a.[spmc],a.[spdw],a.[spgg],a.[sphh],a.[spkh],a.[spsize] " +
                     " ,ifnull((select round(sum(b.SPSL),3) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}'),0.0) as [qcsl] " +
                    " ,ifnull((select sum(b.spje) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}'),0.0) as [qcje] " +
                    " ,round(case (select sum(b.SPSL) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}') when 0.0 then 0.0 else " +
                    " (select sum(b.spje) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}')/ " +
                    " (select sum(b.SPSL) from spck_table as b where b.spzl_id=a.spzl_id and b.[CKDateTime]< '{0}') end,2) as [qcdj] " +

                    " ,ifnull((select round(sum(c.[spsl]),3) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqjh] " +
                    " ,ifnull((select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) ),0.0) as [bqje] " +
                    " ,round(case (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) when  0 then 0 else (select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) )/ (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) end,2) as [bqdj] " +

                   " ,ifnull(round(sum(a.[SPSL]),3),0.0) as [qmsl] " +
                    " ,ifnull(round(sum(a.[spje]),2),0.0) as [qmje] " +
                    " ,case sum(a.[SPSL]) when 0 then 0 else round(sum(a.[spje])/sum(a.[SPSL]),2) end  as [pjjj] " +//平均减价

                    " ,ifnull(-(select round(sum(c.[spsl]),3) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqsc] " +
                    " ,ifnull(-(select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqckje] " +
                    " ,ifnull((select sum(c.[xsje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqxsje] " +
                    " ,round(case  (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) when 0.0 then 0.0 else (select sum(c.[spje]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) )/ (select sum(c.[spsl]) from spck_table as c where c.spzl_id=a.spzl_id and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) end,2) as [ckdj] " +
                    " From spck_table as a" +
                    " left join spzl_Table as f on f.id=a.spzl_id where ([qcsl]<>0 or bqjh<>0 or [bqsc]<>0) and a.[CKDateTime]<'{1}' and (f.[xl_id]={2} or (a.[xl_id]={2} )) group by  a.[spzl_id] order by a.[spkh]"
                        , SqlText(starttime), SqlText(endtime), xl_id.ToString());
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(KCTJtable);
                return KCTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        /// <summary>
        /// Returns the last stock-movement report.
        /// </summary>
        public DataTable GetCurKCTJTB()
        {
            return KCTJtable;
        }
        //-------------------------------------------


        //--------------16---进销存统计(以客户自定义编码统计)-------
        public DataTable GetKCTJTBForKH(string starttime, string endtime, int dl_id, int xl_id)
        {
            // Gated by JCZB.
            if (JCZB() == false)
            {
                return null;
            }
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
             // Shares KCTJtable with GetKCTJTB.
             KCTJtable.Clear();
            try
            {
                string sql = null;
               
                // dl_id 0 covers everything; a non-zero xl_id then overrides dl_id, as in
                // GetKCTJTB.
                if (dl_id == 0)
                {//不以性价比查询条件

                    // Same columns as GetKCTJTB, but every subquery and the grouping use spkh, so
                    // lines of different products sharing a code are totalled together. bqxsje
                    // sums xsje over CKYY 2, 3, 5, 6, 11 and 14.
                    sql = string.Format(" select  a.[spmc],a.[spdw],a.[spkh] " +
                    " ,ifnull((select round(sum(b.SPSL),3) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}'),0.0) as [qcsl] " +
                    " ,ifnull((select sum(b.spje) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}'),0.0) as [qcje] " +
                    " ,round(case (select sum(b.SPSL) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}') when 0.0 then 0.0 else " +
                    " (select sum(b.spje) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}')/ " +
                    " (select sum(b.SPSL) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}') end,2) as [qcdj] " +

                    " ,ifnull((select round(sum(c.[spsl]),3) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqjh] " +
                    " ,ifnull((select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqje] " +
                    " ,round(case (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) when  0 then 0 else (select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) )/ (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) end,2) as [bqdj] " +

                     " ,ifnull(round(sum(a.[SPSL]),3),0.0) as [qmsl] " +
                    " ,ifnull(round(sum(a.[spje]),2),0.0) as [qmje] " +
                    " ,case sum(a.[SPSL]) when 0 then 0 else round(sum(a.[spje])/sum(a.[SPSL]),2) end  as [pjjj] " +//平均减价

                    " ,ifnull(-(select round(sum(c.[spsl]),3) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqsc] " +
                    " ,ifnull(-(select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqckje] " +
                    " ,ifnull((select sum(c.[xsje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.[CKYY]=14) ),0.0) as [bqxsje] " +
                    " ,round(case  (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) when 0.0 then 0.0 else (select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) )/ (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) end,2) as [ckdj] " +
                    " From spck_table as a" +
                    "     where ([qcsl]<>0 or bqjh<>0 or [bqsc]<>0) and a.[CKDateTime]<'{1}' group by  a.[spkh] order by a.[spdl_id], a.[spkh]"
                        , SqlText(starttime), SqlText(endtime));
                }else if (xl_id == 0)
                {

                    // Category filter on the line or its product, with per-code subqueries that
                    // still read every line of that code.
                    sql = string.Format(" select  a.[spmc],a.[spdw],a.[spkh] " +
                    " ,ifnull((select round(sum(b.SPSL),3) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}'),0.0) as [qcsl] " +
                    " ,ifnull((select sum(b.spje) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}'),0.0) as [qcje] " +
                    " ,round(case (select sum(b.SPSL) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}') when 0.0 then 0.0 else " +
                    " (select sum(b.spje) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}')/ " +
                    " (select sum(b.SPSL) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}') end,2) as [qcdj] " +

                    " ,ifnull((select round(sum(c.[spsl]),3) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqjh] " +
                    " ,ifnull((select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) ),0.0) as [bqje] " +
                    " ,round(case (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) when  0 then 0 else (select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) )/ (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) end,2) as [bqdj] " +

                     " ,ifnull(round(sum(a.[SPSL]),3),0.0) as [qmsl] " +
                    " ,ifnull(round(sum(a.[spje]),2),0.0) as [qmje] " +
                    " ,case sum(a.[SPSL]) when 0 then 0 else round(sum(a.[spje])/sum(a.[SPSL]),2) end  as [pjjj] " +//平均减价

                    " ,ifnull(-(select round(sum(c.[spsl]),3) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqsc] " +
                    " ,ifnull(-(select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqckje] " +
                    " ,ifnull((select sum(c.[xsje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.[CKYY]=14) ),0.0) as [bqxsje] " +
                    " ,round(case  (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) when 0.0 then 0.0 else (select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) )/ (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) end,2) as [ckdj] " +
                    " From spck_table as a" +
                    " left join spzl_Table as f on f.id=a.spzl_id"+
                    "     where ([qcsl]<>0 or bqjh<>0 or [bqsc]<>0) and a.[CKDateTime]<'{1}' and (a.[spdl_id]={2} or f.[spdl_id]={2}) group by  a.[spkh] order by a.[spkh]"
                        , SqlText(starttime), SqlText(endtime), dl_id.ToString());
                }
                else
                {

                    // xl_id filter on the product or the line, grouped by spkh.
                    sql = string.Format(" select  a.[spmc],a.[spdw],a.[spkh] " +
                    " ,ifnull((select round(sum(b.SPSL),3) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}'),0.0) as [qcsl] " +
                    " ,ifnull((select sum(b.spje) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}'),0.0) as [qcje] " +
                    " ,round(case (select sum(b.SPSL) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}') when 0.0 then 0.0 else " +
                    " (select sum(b.spje) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}')/ " +
                    " (select sum(b.SPSL) from spck_table as b where b.spkh=a.spkh and b.[CKDateTime]< '{0}') end,2) as [qcdj] " +

                    " ,ifnull((select round(sum(c.[spsl]),3) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)),0.0) as [bqjh] " +
                    " ,ifnull((select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) ),0.0) as [bqje] " +
                    " ,round(case (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) when  0 then 0 else (select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12) )/ (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.CKYY=1 or c.CKYY=9 or c.CKYY=10 or c.CKYY=13 or c.CKYY=12)) end,2) as [bqdj] " +

                     " ,ifnull(round(sum(a.[SPSL]),3),0.0) as [qmsl] " +
                    " ,ifnull(round(sum(a.[spje]),2),0.0) as [qmje] " +
                    " ,case sum(a.[SPSL]) when 0 then 0 else round(sum(a.[spje])/sum(a.[SPSL]),2) end  as [pjjj] " +//平均减价

                    " ,ifnull(-(select round(sum(c.[spsl]),3) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqsc] " +
                    " ,ifnull(-(select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ),0.0) as [bqckje] " +
                    " ,ifnull((select sum(c.[xsje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.[CKYY]=14) ),0.0) as [bqxsje] " +
                    " ,round(case  (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) when 0.0 then 0.0 else (select sum(c.[spje]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) )/ (select sum(c.[spsl]) from spck_table as c where c.spkh=a.spkh and c.[CKDateTime] between '{0}' and '{1}' and (c.[CKYY]=2 or c.[CKYY]=6 or c.[CKYY]=11 or c.[CKYY]=3 or c.[CKYY]=5 or c.CKYY=7  or c.CKYY=8 or c.[CKYY]=14) ) end,2) as [ckdj] " +
                    " From spck_table as a" +
                    " left join spzl_Table as f on f.id=a.spzl_id"+
                    "     where ([qcsl]<>0 or bqjh<>0 or [bqsc]<>0) and a.[CKDateTime]<'{1}' and (f.[xl_id]={2} or (a.[xl_id]={2} )) group by  a.[spkh] order by a.[spkh]"
                        , SqlText(starttime), SqlText(endtime), xl_id.ToString());
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(KCTJtable);
                return KCTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        //-------------------------------------------

        //-------------------------------------------
        //17--------------------类别统计
        public DataTable GetLBTJTB(string starttime, string endtime)
        {
            // Gated by JCZB.
            if (JCZB()==false)
            {
                return null;
            }
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            LBTJtable.Clear();
            try
            {
                string sql = null;
                // Starts from spdl_table with a left join, so a category with no qualifying lines
                // still gets a row, with null xsje and lr. The window runs from 00:01:00 on the
                // start day to 23:59:30 on the end day. Lines in the first minute or the last 29
                // seconds are left out.
                sql = string.Format(" select spdl_table.[dlmc],sum(spck_table.xsje) as [xsje] ,sum(spck_table.[xsje]-spck_table.xscb) as [lr] " +//令 spck_table.[spje] 正好是进货金额，出货金额和销售金额
                   " from spdl_table left join spck_table on spdl_table.[id]=spck_table.[spdl_id] " +
                   " and spck_table.CKYY<>12 and (spck_table.CKYY=2 or spck_table.CKYY=6 or spck_table.CKYY=3 or spck_table.CKYY=5 or spck_table.CKYY=14 or spck_table.CKYY=11 )" +
                   " and spck_table.[CKDateTime] between '{0} 00:01:00' and '{1} 23:59:30' " +
                   " group by spdl_table.[id],spdl_table.[dlmc] ", SqlText(starttime), SqlText(endtime));
             

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LBTJtable);
                return LBTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        //2-------------------类别统计-缓冲----------
        public DataTable GetCurLBTJTB()
        {
            // Returns the last category report without querying.
            return LBTJtable;
        }

        ////-------------------------------------------
        //18----------ABC统计 c-沿类别统计---------
        public DataTable GetABCTJTB(string starttime, string endtime)
        {

            // This report has no JCZB gate.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            ABCTJtable.Clear();
            try
            {
                string sql = null;
               
                // Groups every spzl_table product by abcl and left joins its qualifying lines.
                // Each class gets one row even without sales, and then its sums are null. The time
                // window matches GetLBTJTB.
                sql = string.Format(" select a.[abcl],round(sum(b.[xsje]),2) as [xsje] " +//令 spck_table.[spje] 正好是进货金额，出货金额和销售金额
                    " ,round(sum(b.[xsje]-b.xscb),2) as [lr] " +
                    " from spzl_table as a " +
                    " left join spck_table as b on b.[spzl_id]=a.[id] " +
                    " and b.CKYY<>12 and (b.CKYY=2 or b.CKYY=6 or b.CKYY=3 or b.CKYY=5 or b.CKYY=14 or b.CKYY=11 )" +
                    " and b.[CKDateTime] between '{0} 00:01:00' and '{1} 23:59:30' " +
                    " group by a.[abcl] ", SqlText(starttime), SqlText(endtime));

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(ABCTJtable);
                return ABCTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        /// <summary>
        /// Returns the last ABC report, the table GetABCValue reads.
        /// </summary>
        public DataTable GetCurABCTJTB()
        {
            return ABCTJtable;
        }
        /// <summary>
        /// Reads one class's sales and profit from the table GetABCTJTB filled, through ref
        /// outputs.
        /// </summary>
        public void GetABCValue(int abcl,ref double xse,ref double lr)
        {
            try
            {
                // Both outputs are reset first, so a class not found, or a failure part way
                // through, leaves 0 for anything not yet read.
                xse = 0;
                lr = 0;
                // Linear scan where the first row with a matching abcl wins and the loop stops. A
                // null abcl in a row it passes makes Convert.ToInt32 throw, which ends the search
                // through the catch.
                for (int i = 0, l = ABCTJtable.Rows.Count; i < l; i++)
                {
                    if (abcl == Convert.ToInt32(ABCTJtable.Rows[i]["abcl"]))
                    {
                        // Null sums, from a class without sales, read as 0.
                        if (Convert.IsDBNull(ABCTJtable.Rows[i]["xsje"]) == false)
                        {
                            xse = Convert.ToDouble(ABCTJtable.Rows[i]["xsje"]);
                        }
                        else
                        {
                            xse = 0;
                        }
                        if (Convert.IsDBNull(ABCTJtable.Rows[i]["lr"]) == false)
                        {
                            lr = Convert.ToDouble(ABCTJtable.Rows[i]["lr"]);
                        }
                        else
                        {
                            lr = 0;
                        }
                        break;
                    }
                }
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
            }
        }


        ////-------------------------------------------
        //19------------------销售员统计----------------
        public DataTable GetXSYTJTB(string starttime, string endtime)
        {
            // This report has no JCZB gate.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            XSYTJtable.Clear();
            try
            {
                string sql = null;

                // Lists every row of xsy_table, so salespeople with nothing in range get 0.0. ss
                // sums their records' ss. lr joins each record to its receipt's lines by
                // spqtxs_id, so a receipt with three lines adds three profits. The end bound gets
                // 23:59:59 appended.
                sql = string.Format(" select xsy_table.[id],xsy_table.[mc],xsy_table.[xsgh] " +
                    " ,ifnull((select  round(sum(xsyxs_table.[ss]),2) from " +
                    " xsyxs_table where xsyxs_table.[xsy_id]=xsy_table.id " +
                    " and xsyxs_table.[xstime] between '{0}' and '{1} 23:59:59' ),0.0) as [ss]" +
                    " ,ifnull((select round(sum(b.[xsje]-b.[xscb]),2) from " +
                    " xsyxs_table " +
                    " left JOIN spck_Table as b " +
                    " ON xsyxs_table.spqtxs_id=b.spqtls_id " +
                    " where xsyxs_table.[xsy_id]=xsy_table.id " +
                    " and xsyxs_table.[xstime] between '{0}' and '{1} 23:59:59' ),0.0) as [lr] " +//令 spck_table.[spje] 正好是进货金额，出货金额和销售金额

                    " from xsy_table "
                    , SqlText(starttime), SqlText(endtime));
          

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(XSYTJtable);
                return XSYTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
    
        //-------------------销售员销售小票--------------------
        public DataTable GetXSYLSDTB(string starttime, string endtime,int xsy_id)
        {
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }
            XSYLSDtable.Clear();
            try
            {
                string sql = null;
                // xsy_id 0 returns null after the table has already been cleared.
                if (xsy_id == 0)
                {//不按销售员
                    return null;
                }
                else
                {//按业务员
                    // One row per salesperson record in the range, joined to its receipt for
                    // QTLSH, ys and member data. yh is ys - ss, and hy_kh falls back to the
                    // tg_table name when HY_id is 0. Left joins keep records whose receipt is
                    // missing, with nulls.
                    sql = string.Format("select a.[xstime],a.[xsygh],a.[ss] " +
                    ",b.[QTLSH],c.[ygh],d.[HYKH],a.[spqtxs_id],b.[ys] " +
                   " ,(b.ys-b.ss) as [yh] " +
                     " ,(case b.[HY_id] when 0 then e.[khmc]  else d.[HYKH] end) as [hy_kh]  from xsyxs_table as a" +
                    " left join SPQTXS_Table as b " +
                    " on b.[id]=a.[spqtxs_id] " +
                    " left join LSH_TABLE as c" +
                    " on c.[ind]=b.[yg_id]" +
                    " left join HY_TABLE as d" +
                    " on d.[id]=b.[HY_id]" +
                     " left join tg_table as e"+
                     " on e.spqt_id=a.spqtxs_id"+
                    " where a.[xstime] between '{0}' and '{1} 23:59:59' and a.[xsy_id]={2} ", SqlText(starttime), SqlText(endtime), xsy_id.ToString());
                }

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(XSYLSDtable);
                return XSYLSDtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        //------------------2销售员零售单汇总提取缓冲提取--------------------
        public DataTable GetCurXSYHZTB()
        {
            // Returns the per-salesperson summary from the last GetXSYTJTB call.
            return XSYTJtable;
        }
        //-------------------3销售员零售单明细------------------------

        public DataTable GetXSYLSMXTBExecl(string starttime, string endtime, int xsy_id)
        {
            // No date check or JCZB gate, and the shared export table is cleared even when xsy_id
            // is 0.
            LSMXTableExecl.Clear();
            try
            {
                string sql = null;
                if (xsy_id == 0)
                {//不按业务员
                    return null;
                }
                else
                {//按业务员
                    // Filtering on e.xsy_id keeps only lines whose receipt has a salesperson
                    // record, so that left join acts as an inner join. Bounds are used without a
                    // time suffix, and only CKYY 2, 6 and 11 count. hy_kh falls back to the
                    // tg_table name when HY_id is 0.
                    sql = string.Format("Select a.[spmc],a.[sphh],a.[spdw],a.[rkdh],a.[CKDateTime],a.[spkh],a.[spgg],a.[spsize] " +
                    " , a.[SPLSJ],a.[cbjhj],-a.[SPSL] as [SPSL],a.[xsje],a.[sm],a.[xscb] " +
                    " ,-case a.[SPSL] when 0 then 0.0 else  round(a.xsje/a.SPSL,2) end as [xsj] " +
                    " ,-round((case a.[SPSL] when 0 then 0.0 else  round(a.xsje/a.SPSL,2) end)/a.SPLSJ,2) as [zk] " +
                    " ,b.[ygh],c.[HYKH],e.[xsygh] " +
                    " ,(case d.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                    " From [spck_table] as a " +
                    " left join SPQTXS_TABLE as d" +
                    " on a.[spqtls_id]=d.[id]" +
                    " left join LSH_TABLE as b" +
                    " on a.[YGH_id]=b.[ind]" +
                    " left join HY_TABLE as c" +
                    " on c.[id]=d.[HY_id]" +
                    " left join XSYXS_TABLE as e" +
                    " on e.[spqtxs_id]=d.id " +
                     " left join tg_table as f"+
                    " on f.spqt_id=a.spqtls_id"+
                    "     where a.[CKDateTime] between '{0}' and '{1}' and e.[xsy_id]={2} and (a.CKYY=2 or a.CKYY=6 or a.CKYY==11) "
                        , SqlText(starttime), SqlText(endtime), xsy_id.ToString());

                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSMXTableExecl);
                return LSMXTableExecl;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        ////-------------------------------------------

        ////------------------检测加密狗——--------------------

        private bool IsDog()
        {//检测是否有狗
            try
            {
                // Looks for a hardware key through SoftKey. FindPort must return 0, or the key is
                // treated as absent.
                SoftKey ruSoftKey = new SoftKey();
                string sErrMsg = null;
                int ret = ruSoftKey.FindPort(0, ref sErrMsg);
                if (ret != 0)
                {
                    return false;
                }
                byte ruInByte = 0;
                int Rid = 0;
                int lptStructIPRoot = 0;
                // GetID's status is replaced by YRead's on the next line, so only the read's
                // status is tested. The two values GetID filled are checked afterwards.
                ret = ruSoftKey.GetID(ref Rid, ref lptStructIPRoot, sErrMsg);
                ret = ruSoftKey.YRead(ref ruInByte, 0, "<dongle-read-password>", "<dongle-read-password>", sErrMsg);
                // The key counts only when the read succeeds and both returned values equal fixed
                // constants, the second compared by absolute value.
                if (ret == 0 && Rid == 364257253)
                {
                    if (Math.Abs(lptStructIPRoot) == 2083216646)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {//没有此狗
                    return false;
                }
            }
            catch (Exception er)
            {
                // Any exception means no key.
                return false;
            }
        }

        /// <summary>
        /// Treats a database with at most 1000 spck_table rows as trial-sized. Any error counts as
        /// not trial.
        /// </summary>
        private bool IsSYB()
        {//检测是否是体验版，明细记录不多于1000条
            try
            {

                int sl = 0;
                // COUNT(*) returns exactly one row, read back below under the column name
                // COUNT(*).
                string str = string.Format("SELECT COUNT(*) FROM  spck_table ");
                using (SQLiteCommand cmd = new SQLiteCommand(str, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return true;
                    }

                    while (reader.Read())
                    {
                       sl=Convert.ToInt32(reader["COUNT(*)"]);
                    }

                    reader.Close();
                }
                // 1000 rows pass and 1001 do not.
                if (sl > 1000)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception er)
            {
                return false;
            }
        }

        /// <summary>
        /// Decides whether a gated report may run now. Outside a handful of fixed local-time
        /// windows it always allows the query.
        /// </summary>
        private bool JCZB()
        {
            int h, mi;
     
            DateTime dt=DateTime.Now;

            h = dt.Hour;
            mi =System.DateTime.Now.Minute;

            // The windows are 9:46 to 9:59, 10:51 to 10:59, 13:00 to 13:14, 15:00 to 15:29 and
            // 20:00 to 20:29. At 13:10, a database with 5000 movement rows and no key makes every
            // gated report return null. At 13:15 the same call runs.
            if ((h == 13 && mi < 15) || (h == 9 && mi > 45) || (h == 10 && mi > 50) || (h == 15 && mi < 30) || (h == 20 && mi < 30))
            {//这些时段需是体验软件或者有狗才进入查询
                if (IsSYB() == true || IsDog() == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Outside the windows no check is made, so neither the row count nor the key is
            // consulted.
            return true;
        }
    
        //----------提取日期区间零售单-------------
        public DataTable GetLSDCX(string starttime, string endtime, string lsdh,int yghid)
        {    
            // Gated by JCZB.
            if (JCZB() == false)
            {
                return null;
            }
            // The dates must be non-empty even when a receipt number is given.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {//时间为空
                return null;
            }

            // Shares LSDTJtable with GetLSDTJTB, and GetPRLSDCX returns it.
            LSDTJtable.Clear();
            try
            {
                string sql = null;
                
                // A receipt number takes precedence over the dates and the staff id.
                if (string.IsNullOrEmpty(lsdh) == true)
                {//零售单为空
                    if (yghid == 0)
                    {//不按业务员
                        // Same columns as GetLSDTJTB: yh discount, hy_kh member card or tg name,
                        // and per-receipt lslr and lscb. Extra XSYXS or tg rows duplicate a
                        // receipt.
                        sql = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[ss] as [ss],a.[ys] as [ys] " +
                                   " ,a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp],a.[dj] as [dj] " +
                                   " ,(a.ys-a.ss) as [yh],a.[sm] as [lssm],b.[ygh] as [YGH],a.[Time] as [time] " +
                                   " ,(case a.[HY_id] when 0 then d.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                                    " ,(select round(sum(xsje-xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lslr] " +
                                   " ,(select round(sum(xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lscb] " +
                                   " ,e.[xsygh] From SPQTXS_Table  as a " +
                                   " join LSH_TABLE as b" +
                                   " on a.[yg_id]=b.[ind]" +
                                   " left join HY_TABLE as c" +
                                   " on c.[id]=a.[HY_id]" +
                                   " left join XSYXS_TABLE as e" +
                                   " on e.[spqtxs_id]=a.id " +
                                   " left join tg_table as d" +
                                   " on d.spqt_id=a.id" +
                                   " where a.[Time] between '{0}' and '{1} 23:59:59' " +
                                    " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime));

                    }
                    else
                    {//按业务员
                        // Adds the staff id to the range filter.
                        sql = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[ss] as [ss],a.[ys] as [ys] " +
                        " ,a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp],a.[dj] as [dj] " +
                       " ,(a.ys-a.ss) as [yh],a.[sm] as [lssm],b.[ygh] as [YGH],a.[Time] as [time] " +
                       " ,(case a.[HY_id] when 0 then d.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                        " ,(select round(sum(xsje-xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lslr] " +
                       " ,(select round(sum(xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lscb] " +
                        " ,e.[xsygh] From SPQTXS_Table  as a " +
                       " join LSH_TABLE as b" +
                       " on a.[yg_id]=b.[ind]" +
                       " left join HY_TABLE as c" +
                       " on c.[id]=a.[HY_id]" +
                       " left join XSYXS_TABLE as e" +
                       " on e.[spqtxs_id]=a.id " +
                        " left join tg_table as d"+
                        " on d.spqt_id=a.id"+
                       " where a.[Time] between '{0}' and '{1} 23:59:59' and a.yg_id={2}" +
                       " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime), yghid.ToString());
                    }
                }
                else
                {//以零售单为条件   
                    // Matches QTLSH exactly with the escaped receipt number; no date condition
                    // applies.
                    sql = string.Format("Select a.[id] as [qtlsid],a.[QTLSH] as [QYLSH],a.[ss] as [ss],a.[ys] as [ys] " +
                     " ,a.[xjje] as [xj],a.[ylje] as [yl],a.[kfje] as [kf],a.[zp] as [zp],a.[dj] as [dj] " +
                    " ,(a.ys-a.ss) as [yh],a.[sm] as [lssm],b.[ygh] as [YGH],a.[Time] as [time] " +
                    " ,(case a.[HY_id] when 0 then d.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                     " ,(select round(sum(xsje-xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lslr] " +
                     " ,(select round(sum(xscb),2) from spck_table where spck_table.[spqtls_id]=a.id) as [lscb] " +
                     " ,e.[xsygh] From SPQTXS_Table  as a " +
                     " join LSH_TABLE as b" +
                    " on a.[yg_id]=b.[ind]" +
                    " left join HY_TABLE as c" +
                    " on c.[id]=a.[HY_id]" +
                     " left join XSYXS_TABLE as e" +
                     " on e.[spqtxs_id]=a.id " +
                     " left join tg_table as d"+
                     " on d.spqt_id=a.id"+
                    " where  a.[QTLSH]='{2}' " +
                     " order by  a.[Time]  ", SqlText(starttime), SqlText(endtime), SqlText(lsdh));
                }

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSDTJtable);
                return LSDTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }

        /// <summary>
        /// Returns the receipts from the last GetLSDCX or GetLSDTJTB call.
        /// </summary>
        public DataTable GetPRLSDCX()
        {
            return LSDTJtable;
        }
        ////-------------------------------------------


        //----------提取零售单明细-------------
        public DataTable GetLSMXCX(int spqtxs_id)
        {

            // Shares LSMXtable; no JCZB gate and no range check.
            LSMXtable.Clear();
            try
            {
                string sql = null;

                // Unlike GetLSMXTB, this has no xsj column. zk is the unit price over SPLSJ,
                // unrounded, and NULL when SPLSJ is 0.
                sql = string.Format("Select [spmc],[sptm],[sphh],[spdw],[spgg],[spsize],[spkh] " +
                    " ,[CKYY],[SPLSJ],-[SPSL] as [SPSL],[xsje],[sm],[spqtls_id],[xscb] " +
                    ",-(case [SPSL] when 0 then 0.0 else  round(xsje/SPSL,2) end)/SPLSJ as [zk] " +
                    " From [spck_table]" +
                    "     where spqtls_id={0}", spqtxs_id);


                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(LSMXtable);
                return LSMXtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }
        }
        ////-------------------------------------------

        //----------提取商品汇总-------------
        public DataTable GetSPHZ(string starttime,string endtime,string lsdh,int yghid)
        {

            // Gated by JCZB, but there is no null date check.
            if (JCZB() == false)
            {
                return null;
            }
            // Shares SCSPTJtable with the product statistics and GetSPHZTM, so a caller's earlier
            // statistics table is emptied here.
            SCSPTJtable.Clear();
            try
            {
                string sql = null;
                // An empty lsdh selects a date-range summary, optionally limited to one staff id.
                if (string.IsNullOrEmpty(lsdh) == true)
                {//零售单为空
                    if (yghid == 0)
                    {//不按业务员
                        // The start bound is 00:01:59, so lines stamped earlier on the start day
                        // fall outside. lr is sales minus cost. pjsj is the average price: xsje 45
                        // over SPSL -3 gives 15, and a zero quantity gives 0.
                        sql = string.Format("Select [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh] " +
                        ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                        ",ifnull(round(sum([xsje])-sum([xscb]),2),0.0) as [lr] " +
                        ",ifnull((case sum([SPSL]) when 0 then 0 else -round(sum([xsje])/sum([SPSL]),2) end ),0) as [pjsj] " +
                     " From [spck_table]" +
                        "     where [CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' and (CKYY=2 or CKYY=6) group by [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh]"
                            , SqlText(starttime), SqlText(endtime));
                    }
                    else
                    {//按业务员
                        // Staff filter on the lines' YGH_id.
                        sql = string.Format("Select [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh] " +
                        ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                        ",ifnull(round(sum([xsje])-sum([xscb]),2),0.0) as [lr] " +
                        ",ifnull((case sum([SPSL]) when 0 then 0 else -round(sum([xsje])/sum([SPSL]),2) end ),0) as [pjsj] " +
                     " From [spck_table]" +
                        "     where [CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' and (CKYY=2 or CKYY=6) and YGH_id={2} group by [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh]"
                            , SqlText(starttime), SqlText(endtime), yghid.ToString());//即时零售单
                    }
                }
                else
                {//以零售单为条件   
                    // The value is matched against rkdh on the lines rather than against QTLSH,
                    // and no date condition applies.
                    sql = string.Format("Select [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh] " +
                    ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                    ",ifnull(round(sum([xsje])-sum([xscb]),2),0.0) as [lr] " +
                     ",ifnull((case sum([SPSL]) when 0 then 0 else -round(sum([xsje])/sum([SPSL]),2) end ),0) as [pjsj] " +
                     " From [spck_table]" +
                    "     where  (CKYY=2 or CKYY=6) and rkdh='{2}' group by [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh]"
                        , SqlText(starttime), SqlText(endtime), SqlText(lsdh));//即时零售单
                }

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(SCSPTJtable);
                return SCSPTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }

        }
        //-------------------------------
        //---------提取商品汇总（条码）-----------
        public DataTable GetSPHZTM(string starttime, string endtime, string lsdh, int yghid)
        {

            // Gated by JCZB.
            if (JCZB() == false)
            {
                return null;
            }
            // Shares SCSPTJtable with GetSPHZ and the statistics methods.
            SCSPTJtable.Clear();
            try
            {
                string sql = null;
                if (string.IsNullOrEmpty(lsdh) == true)
                {//零售单为空
                    if (yghid == 0)
                    {//不按业务员
                        // Without a search term this matches the four-argument GetSPHZ date-range
                        // query.
                        sql = string.Format("Select [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh] " +
                        ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                        ",ifnull(round(sum([xsje])-sum([xscb]),2),0.0) as [lr] " +
                        ",ifnull((case sum([SPSL]) when 0 then 0 else -round(sum([xsje])/sum([SPSL]),2) end ),0) as [pjsj] " +
                     " From [spck_table]" +
                        "     where [CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' and (CKYY=2 or CKYY=6) group by [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh]"
                            , SqlText(starttime), SqlText(endtime));
                    }
                    else
                    {//按业务员
                        sql = string.Format("Select [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh] " +
                        ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                        ",ifnull(round(sum([xsje])-sum([xscb]),2),0.0) as [lr] " +
                        ",ifnull((case sum([SPSL]) when 0 then 0 else -round(sum([xsje])/sum([SPSL]),2) end ),0) as [pjsj] " +
                     " From [spck_table]" +
                        "     where [CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' and (CKYY=2 or CKYY=6) and YGH_id={2} group by [spmc],[spgg],[spdw],[spzl_id],[sphh],[spsize],[spkh]"
                            , SqlText(starttime), SqlText(endtime), yghid.ToString());//即时零售单
                    }
                }
                else
                {//以零售单为条件   
                    // Treats lsdh as a search term: an exact spkh or sptm, or a substring of spmc
                    // or of sm in SPZLTOGHS, within the date range. The inner join drops products
                    // without an SPZLTOGHS row. A product with several such rows has its lines
                    // counted once per row. Only quotes are escaped, so % or _ in the term act as
                    // LIKE wildcards.
                    sql = string.Format("Select [spmc],[spgg],[spdw],spck_table.[spzl_id] as [spzl_id],[sphh],[spsize],[spkh] " +
                    ",-round(sum([SPSL]),3) as [SPSL],round(sum([xsje]),2) as [xsje] " +
                    ",ifnull(round(sum([xsje])-sum([xscb]),2),0.0) as [lr] " +
                     ",ifnull((case sum([SPSL]) when 0 then 0 else -round(sum([xsje])/sum([SPSL]),2) end ),0) as [pjsj] " +
                     " From [spck_table]" +
                     
                     " join SPZLTOGHS as c" +
                    " on c.[spzl_id]=spck_table.[spzl_id]" +
                     
                    "     where " +
                        " [CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' "+
                        " and (CKYY=2 or CKYY=6)" +
                        " and (spkh='{2}' or sptm='{2}' or spmc like '%{2}%' or c.sm like '%{2}%') group by [spmc],[spgg],[spdw],spck_table.[spzl_id],[sphh],[spsize],[spkh]"
                        , SqlText(starttime), SqlText(endtime), SqlText(lsdh));//即时零售单
                }

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                adapter.Fill(SCSPTJtable);
                return SCSPTJtable;
            }
            catch (Exception er)
            {
                if (ent != null) { ent.Set(); }
                return null;
            }

        }
        //-------------------------------


        //--------------2提取商品汇总缓冲---------
        public DataTable GetPRSPHZ()
        {
            // Returns whatever summary or statistics last filled SCSPTJtable.
            return SCSPTJtable;
        }
        ////-------------------------------------------

        //-------------------3提取商品汇总明细-------------
        public DataTable GetHZMX(string starttime, string endtime, string lsdh, int spzl_id, int yghid)
        {

            // No JCZB gate, no date check, and failures do not set ent.
            XSMXtable.Clear();

            try
            {
                string sql = null;
                // lsdh only chooses the branch; none of the queries filter on it.
                if (string.IsNullOrEmpty(lsdh) == true)
                {//零售单为空
                    if (yghid== 0)
                    {//不按业务员
                        // Lines of one product inner-joined to their receipt, so lines without a
                        // receipt drop out, then left-joined to staff, salesperson, member and tg
                        // rows. zk is 0.0 when SPLSJ or SPSL is 0, and otherwise the rounded unit
                        // price over SPLSJ, negated to read positive. spzl_id is compared as
                        // quoted text.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                  " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                  " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                  " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                  " from spck_table as b" +
                  " join SPQTXS_Table  as a" +
                 " on a.[id]=b.[spqtls_id]" +
                 " left join LSH_Table as d" +
                 " on b.[YGH_id]=d.[ind]" +
                 " left join XSYXS_TABLE as e" +
                 " on e.[spqtxs_id]=b.[spqtls_id]" +
                 " left join HY_TABLE as c" +
                 " on c.[id]=a.[HY_id]" +
                  " left join tg_table as f"+
                  " on f.spqt_id=b.[spqtls_id] "+//会员名称
                 " where b.spzl_id='{0}' and (b.CKYY=2 or b.CKYY=6)" +
                  " and b.[CKDateTime] between '{1} 00:01:59' and '{2} 23:59:59' "
                   , spzl_id.ToString(), SqlText(starttime), SqlText(endtime));
                    }
                    else
                    {
                        // Adds the line's YGH_id to the product and date filter.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                  " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                  " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                  " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                  " from spck_table as b" +
                  " join SPQTXS_Table  as a" +
                 " on a.[id]=b.[spqtls_id]" +
                 " left join LSH_Table as d" +
                 " on b.[YGH_id]=d.[ind]" +
                 " left join XSYXS_TABLE as e" +
                 " on e.[spqtxs_id]=b.[spqtls_id]" +
                 " left join HY_TABLE as c" +
                 " on c.[id]=a.[HY_id]" +
                    " left join tg_table as f"+
                  " on f.spqt_id=b.[spqtls_id] "+//会员名称
                 " where b.spzl_id='{0}' and (b.CKYY=2 or b.CKYY=6)" +
                  " and b.[CKDateTime] between '{1} 00:01:59' and '{2} 23:59:59' and b.[YGH_id]={3} "
                   , spzl_id.ToString(), SqlText(starttime), SqlText(endtime), yghid.ToString());
                    }
                   
                }
                else
                {
                        // Same product-and-date query as the all-staff branch.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                  " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                  " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                  " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                  " from spck_table as b" +
                  " join SPQTXS_Table  as a" +
                 " on a.[id]=b.[spqtls_id]" +
                 " left join LSH_Table as d" +
                 " on b.[YGH_id]=d.[ind]" +
                 " left join XSYXS_TABLE as e" +
                 " on e.[spqtxs_id]=b.[spqtls_id]" +
                 " left join HY_TABLE as c" +
                 " on c.[id]=a.[HY_id]" +
                  " left join tg_table as f"+
                  " on f.spqt_id=b.[spqtls_id] "+//会员名称
                 " where b.spzl_id='{0}' and (b.CKYY=2 or b.CKYY=6)" +
                  " and b.[CKDateTime] between '{1} 00:01:59' and '{2} 23:59:59' "
                   , spzl_id.ToString(), SqlText(starttime), SqlText(endtime));
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);

                // Fill returns the number of rows added, which decides the result below.
                int n = adapter.Fill(XSMXtable);

                if (n != 0)
                {
                   return XSMXtable;
                }
                // An empty result returns null rather than an empty table, unlike most report
                // methods. Callers must null-check even on success.
                return null;
            }
            catch (Exception er)
            {
                return null;
            }
        }
        //-------------------------------

        //--------------------提取商品明细统计-（提取零售单与散货都包括）-------
        public DataTable GetSCMX(string starttime, string endtime, string lsdh, int yghid)
        {
            // No JCZB gate; failures return null without setting ent.
            SCMXtable.Clear();
            try
            {
                string sql = null;
                if (string.IsNullOrEmpty(lsdh) == true)
                {//零售单为空
                    // A non-zero yghid limits the lines to that staff id.
                    if (yghid != 0)
                    {//按业务员
                        // Detail lines of all products with their attributes and per-line profit
                        // lr = xsje - xscb. The start bound is 00:01:59 on the first day.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                        " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                        " ,b.[spmc],b.[spgg],b.[spdw],b.[sphh],b.[spsize],b.[spkh] " +
                        " ,(b.xsje-b.xscb) as [lr] " +
                        " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                        " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                        " from spck_table as b" +
                        " join SPQTXS_Table  as a" +
                        " on a.[id]=b.[spqtls_id]" +
                        " left join LSH_Table as d" +
                        " on b.[YGH_id]=d.[ind]" +
                        " left join XSYXS_TABLE as e" +
                        " on e.[spqtxs_id]=b.[spqtls_id]" +
                        " left join HY_TABLE as c" +
                        " on c.[id]=a.[HY_id]" +
                        " left join tg_table as f"+
                        " on f.spqt_id=b.[spqtls_id] "+//会员名称
                        " where  (b.CKYY=2 or b.CKYY=6)" +
                        " and b.[CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' and b.[YGH_id]={2} "
                         , SqlText(starttime), SqlText(endtime), yghid.ToString());

                    }
                    else
                    {
                        // Same line query for all staff.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                        " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                        " ,b.[spmc],b.[spgg],b.[spdw],b.[sphh],b.[spsize],b.[spkh] " +
                        " ,(b.xsje-b.xscb) as [lr] " +
                        " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                        " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                        " from spck_table as b" +
                        " join SPQTXS_Table  as a" +
                        " on a.[id]=b.[spqtls_id]" +
                        " left join LSH_Table as d" +
                        " on b.[YGH_id]=d.[ind]" +
                        " left join XSYXS_TABLE as e" +
                        " on e.[spqtxs_id]=b.[spqtls_id]" +
                        " left join HY_TABLE as c" +
                        " on c.[id]=a.[HY_id]"  +
                        " left join tg_table as f"+
                        " on f.spqt_id=b.[spqtls_id]"+
                        " where  (b.CKYY=2 or b.CKYY=6)" +
                        " and b.[CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' "
                         , SqlText(starttime), SqlText(endtime));
                    }
                }
                else
                {
                        // Goes by rkdh on the lines and applies no dates.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                        " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                        " ,b.[spmc],b.[spgg],b.[spdw],b.[sphh],b.[spsize],b.[spkh] " +
                        " ,(b.xsje-b.xscb) as [lr] " +
                        " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                        " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                        " from spck_table as b" +
                        " join SPQTXS_Table  as a" +
                        " on a.[id]=b.[spqtls_id]" +
                        " left join LSH_Table as d" +
                        " on b.[YGH_id]=d.[ind]" +
                        " left join XSYXS_TABLE as e" +
                        " on e.[spqtxs_id]=b.[spqtls_id]" +
                        " left join HY_TABLE as c" +
                        " on c.[id]=a.[HY_id]"  +
                        " left join tg_table as f"+
                        " on f.spqt_id=b.[spqtls_id]"+
                        " where  (b.CKYY=2 or b.CKYY=6)" +
                        " and b.[rkdh]='{2}' "
                        , SqlText(starttime), SqlText(endtime), SqlText(lsdh));
                }

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);

                int n = adapter.Fill(SCMXtable);

                if (n != 0)
                {
                    return SCMXtable;
                }
                // Null for no rows, as in GetHZMX.
                return null;
            }
            catch (Exception er)
            {
                return null;
            }

        }
        //--------------------提取商品明细统计-（提取零售单与散货都包括）-------
        public DataTable GetSCMXTM(string starttime, string endtime, string lsdh, int yghid)
        {
            // Same shape as GetSCMX; the last branch searches instead of matching rkdh.
            SCMXtable.Clear();
            try
            {
                string sql = null;
                if (string.IsNullOrEmpty(lsdh) == true)
                {//零售单为空
                    // Staff-filtered detail lines, the same as GetSCMX.
                    if (yghid != 0)
                    {//按业务员
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                        " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                        " ,b.[spmc],b.[spgg],b.[spdw],b.[sphh],b.[spsize],b.[spkh] " +
                        " ,(b.xsje-b.xscb) as [lr] " +
                        " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                        " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                        " from spck_table as b" +
                        " join SPQTXS_Table  as a" +
                        " on a.[id]=b.[spqtls_id]" +
                        " left join LSH_Table as d" +
                        " on b.[YGH_id]=d.[ind]" +
                        " left join XSYXS_TABLE as e" +
                        " on e.[spqtxs_id]=b.[spqtls_id]" +
                        " left join HY_TABLE as c" +
                        " on c.[id]=a.[HY_id]" +
                        " left join tg_table as f"+
                        " on f.spqt_id=b.[spqtls_id]"+
                        " where  (b.CKYY=2 or b.CKYY=6)" +
                        " and b.[CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' and b.[YGH_id]={2} "
                         , SqlText(starttime), SqlText(endtime), yghid.ToString());

                    }
                    else
                    {
                        // All-staff detail lines in the range.
                        sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                        " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                        " ,b.[spmc],b.[spgg],b.[spdw],b.[sphh],b.[spsize],b.[spkh] " +
                        " ,(b.xsje-b.xscb) as [lr] " +
                        " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                        " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                        " from spck_table as b" +
                        " join SPQTXS_Table  as a" +
                        " on a.[id]=b.[spqtls_id]" +
                        " left join LSH_Table as d" +
                        " on b.[YGH_id]=d.[ind]" +
                        " left join XSYXS_TABLE as e" +
                        " on e.[spqtxs_id]=b.[spqtls_id]" +
                        " left join HY_TABLE as c" +
                        " on c.[id]=a.[HY_id]" +
                        " left join tg_table as f"+
                        " on f.spqt_id=b.[spqtls_id]"+
                        " where  (b.CKYY=2 or b.CKYY=6)" +
                        " and b.[CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' "
                        , SqlText(starttime), SqlText(endtime));
                    }
                }
                else
                {
                    // lsdh acts as a search term, as in GetSPHZTM: an exact spkh or sptm, or a
                    // substring of spmc or the SPZLTOGHS note, within the date range. The inner
                    // join to SPZLTOGHS drops products without such a row and repeats lines for
                    // products with several.
                    sql = string.Format("SELECT b.CKDateTime as CKDateTime,-b.SPSL as SPSL,b.xsje as [xsje],b.SPLSJ as SPLSJ " +
                                  " ,b.rkdh as rkdh,d.[ygh] as ygh " +
                                  " ,b.[spmc],b.[spgg],b.[spdw],b.[sphh],b.[spsize],b.[spkh] " +
                                  " ,(b.xsje-b.xscb) as [lr] " +
                                  " ,-case b.SPLSJ when 0 then 0.0 else (case b.[SPSL]  when 0 then 0.0 else  round(b.xsje/b.SPSL,2) end)/b.SPLSJ end as [zk],b.sm as [sm] " +
                                  " ,e.[xsygh],(case a.[HY_id] when 0 then f.[khmc]  else c.[HYKH] end) as [hy_kh] " +
                                  " from spck_table as b" +
                                  " join SPQTXS_Table  as a" +
                                  " on a.[id]=b.[spqtls_id]" +
                                  " left join LSH_Table as d" +
                                  " on b.[YGH_id]=d.[ind]" +
                                  " left join XSYXS_TABLE as e" +
                                  " on e.[spqtxs_id]=b.[spqtls_id]" +
                                  " left join HY_TABLE as c" +
                                  " on c.[id]=a.[HY_id]" +
                                  " left join tg_table as f"+
                                  " on f.spqt_id=b.[spqtls_id] "+
                        

                              " join SPZLTOGHS as e " +
                              " on e.[spzl_id]=b.[spzl_id]" +
                              " where " +
                              " b.[CKDateTime] between '{0} 00:01:59' and '{1} 23:59:59' " +
                              " and (b.CKYY=2 or b.CKYY=6)" +
                              " and (b.spkh='{2}' or b.sptm='{2}' or b.spmc like '%{2}%' or e.sm like '%{2}%') "
                               , SqlText(starttime), SqlText(endtime), SqlText(lsdh));
                }

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);

                int n = adapter.Fill(SCMXtable);

                if (n != 0)
                {
                    return SCMXtable;
                }
                // Null for no rows.
                return null;
            }
            catch (Exception er)
            {
                return null;
            }

        }
        //----------------------提取零售单明细统计明细-缓冲----------
        public DataTable GetPRSCMX()
        {
            // Returns the detail lines from the last GetSCMX or GetSCMXTM call. After a zero-row
            // search it is an empty table, not null.
            return SCMXtable;
        }
        ////-------------------------------------------
    }
}
