/*
 * Wraps one SQLite connection to the PosDB.db file and runs the program's summary queries: today's
 * sales and return totals, counts of products needing attention, and lists of reminder rows.
 * ConnectData must run first, because every query method uses the con field it sets, and CloseCon
 * ends that connection. The four Get...Table methods all fill the same sprktemp_table without
 * clearing it, so calling several in a row stacks their rows into one list until CleartxTB empties
 * it. Query failures are swallowed and come back as 0, 0.0 or null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;

namespace TordaVik
{
    public class DataBase
    {
        /// <summary>
        /// Set by ConnectData and read by every query method, so it is null until that call has
        /// run.
        /// </summary>
        public SQLiteConnection con;
        /// <summary>
        /// Shared result table for the reminder queries. Fill appends rows and adds any column a
        /// query returns that the table lacks, so rows from a query selecting sphh leave spkh
        /// empty, and the reverse.
        /// </summary>
        public DataTable sprktemp_table = new DataTable();
        /// <summary>
        /// Returns true only when Open completes and the state then reads Open. Any exception while
        /// building or opening gives false, and con may then hold a connection that is not open.
        /// </summary>
        public bool ConnectData()
        {
            try
            {
                con = new SQLiteConnection();
                // The path is the application's startup folder, so the database file must sit
                // beside the executable.
                con.ConnectionString = "Data Source=" + Application.StartupPath + "\\PosDB.db;Pooling=TRUE";
                con.Open();
            }
            catch (Exception)
            {
                return false;
            }
            if (con.State != System.Data.ConnectionState.Open)
            {
                return false;//连接数据库失败
            }
            else
                return true;//连接数据库成功
        }
        /// <summary>
        /// Needs con set by ConnectData. It closes only an open connection but disposes it in every
        /// case, so ConnectData must run again before another query.
        /// </summary>
        public void CloseCon()
        {
            if (con.State == System.Data.ConnectionState.Open)
                con.Close();
            con.Dispose();
        }
        /// <summary>
        /// Returns true only when FindPort returns 0, YRead returns 0 and the model number filled
        /// by GetID equals the fixed constant. Any other result, or any exception, gives false.
        /// </summary>
        public bool IsDog()//检测加密钥是否存在
        {
            try
            {
                SoftKey sk = new SoftKey();
                string kcmsg = null;
                // kcmsg receives the port text from FindPort and is passed on to GetID and YRead.
                if (sk.FindPort(0, ref kcmsg) != 0)//还没找到加密钥
                {
                    return false;
                }
                byte dogpwd = 0;
                int modle = 0; int idid = 0;
                sk.GetID(ref modle, ref idid, kcmsg);
                if ((sk.YRead(ref dogpwd, 0, "<DONGLE_HKEY>", "<DONGLE_LKEY>", kcmsg) == 0) && (modle == 364257253))
                {
                    return true;//加密钥存在
                }
                else
                    return false;//加密映无效
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the value stored under RXSETJTime, overwrites it with the current time plus the
        /// operator number, and returns the value read before the write, or null on any exception.
        /// </summary>
        public string SysDLSJ(string ygh)//将上一次系统登陆人和本次登陆时间保存并由本函数返回保存前的上一次的那些信息
        {
            try
            {
                string olddate = null;
                SetTable SetTb = new SetTable();
                SetTb.GetHardString("RXSETJTime", ref olddate);//'将上一次的登陆时间、工号由此读出
                // Stored text is the time in yyyy-MM-dd HH:mm:ss form, followed by the operator
                // label and ygh.
                string RXstr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 工号:" + ygh;
                SetTb.SetHardstring("RXSETJTime", RXstr);//'将本次登陆时间、工号保存进去
                return olddate;//'返回的是上一次登陆时间、工号
            }
            catch (Exception)
            {
                return null;
            }
        }
        public double GetZXSE()//获取当天的营业额
        {
            try
            {
                string date = DateTime.Now.ToString("yyyy-MM-dd");
                double zxse = 0.0;
                // The bound is compared as text, which orders correctly only for zero-padded
                // yyyy-MM-dd HH:mm:ss values. The strict > leaves out rows stamped at or before
                // 00:00:01.
                string selectStr = string.Format("select round(sum(xsje),2) as [xsje] from spck_table where CKDateTime > '{0} 00:00:01' and ([CKYY]=2 or [CKYY]=6 or [CKYY]=11 or [CKYY]=3 or [CKYY]=5 or [CKYY]=14) ", date);
                using (SQLiteCommand cmd = new SQLiteCommand(selectStr, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    // An aggregate without GROUP BY returns one row, NULL when nothing matched.
                    // The IsDBNull check below is what turns the no-data case into 0.0.
                    if (!reader.HasRows)
                    {
                        reader.Close(); return 0.0;
                    }
                    while (reader.Read())
                    {
                        if (Convert.IsDBNull(reader["xsje"]))
                            zxse = 0.0;
                        else
                            zxse = Convert.ToDouble(reader["xsje"]);
                    }
                    reader.Close();
                    return zxse;
                }
            }
            catch (Exception)
            {
                return 0.0;
            }
        }
        //获取当天采购商品单
        //查询字段:CKDateTime  CKYY  spzl_id
        public int GetCGSPZL()
        {
            try
            {
                string date = DateTime.Now.ToString("yyyy-MM-dd");
                int sl = 0;
                // GROUP BY yields one row per distinct spzl_id, so counting reader rows gives the
                // number of different products with CKYY=1 rows after 00:01:01 today. A product
                // that appears several times counts once.
                string selectStr = string.Format("select  spck_table.[spzl_id] from spck_table where spck_table.[CKDateTime]>'{0} 00:01:01 ' and spck_table.CKYY=1 group by spck_table.[spzl_id]", date);
                using (SQLiteCommand cmd = new SQLiteCommand(selectStr, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close(); return 0;
                    }
                    while (reader.Read())
                    {
                        sl++;
                    }
                    reader.Close();
                    return sl;
                }
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// Negates the rounded sum of today's CKYY=6 xsje values. If they sum to -15.75 the method
        /// returns 15.75, and with no rows the NULL sum gives 0.0.
        /// </summary>
        public double GetTHJE()//获取当天退货金额
        {
            try
            {
                string date = DateTime.Now.ToString("yyyy-MM-dd");
                double thje = 0.0;
                string selectStr = string.Format("select -round(sum(xsje),2) as [xsje] from spck_table where CKDateTime > '{0} 00:01:01' and [CKYY]=6 ", date);
                using (SQLiteCommand cmd = new SQLiteCommand(selectStr, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close(); return 0.0;
                    }
                    while (reader.Read())
                    {
                        if (Convert.IsDBNull(reader["xsje"]))
                            thje = 0.0;
                        else
                            thje = Convert.ToDouble(reader["xsje"]);
                    }
                    reader.Close();
                    return thje;
                }
            }
            catch (Exception) { return 0.0; }
        }
        /// <summary>
        /// Counts joined rows whose stock kc is at or below kcxx: with kcxx 5, kc 5 is counted and
        /// kc 6 is not. Products with no KCVIEW row get a NULL kc from the left join and are
        /// excluded by the notnull test.
        /// </summary>
        public int GetXSSPZL()//返回当前库存商品单种在限额以下的商品单种数
        {
            try
            {
                int xsspzl = 0;
                string selectStr = string.Format("select  SPZLAndSPJG.[id] FROM SPZLAndSPJG "
                                                 + " left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] where  SPZLAndSPJG.kcxx>=[kc] and [kc] notnull");
                using (SQLiteCommand cmd = new SQLiteCommand(selectStr, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close(); return 0;
                    }
                    while (reader.Read())
                    {
                        xsspzl++;
                    }
                    reader.Close();
                    return xsspzl;
                }
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// Counts products with jy=0 whose SPLSJ differs from SPDQZKJ or from SPHYJ.
        /// </summary>
        public int GetTJSPZL()//返回当前存在调价需求到商品的单种数
        {
            try
            {
                int tjspzl = 0;
                string selectStr = string.Format("select  SPZLAndSPJG.[id] FROM SPZLAndSPJG"
                                                 + " where  (SPZLAndSPJG.SPLSJ<>SPZLAndSPJG.SPDQZKJ or SPZLAndSPJG.SPLSJ<>SPZLAndSPJG.SPHYJ) and SPZLAndSPJG.jy=0 ");
                using (SQLiteCommand cmd = new SQLiteCommand(selectStr, con))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (!reader.HasRows)
                    {
                        reader.Close(); return 0;
                    }
                    while (reader.Read())
                    {
                        tjspzl++;
                    }
                    reader.Close();
                    return tjspzl;
                }
            }
            catch (Exception) { return 0; }
        }
        public DataTable GetbztimeTable(string date)//返回今日符合“到期日期”表格
        {
            try
            {
                // The date modifier is built by replacing 10 in the literal '-10 Day' with
                // bztxtime, so bztxtime 7 gives '-7 Day'. A row then matches once @date reaches 7
                // days before bztime1. A NULL bztxtime makes the modifier, and so the comparison,
                // NULL, which drops the row.
                string selectstr = "SELECT spmc,sphh ,'今日该商品库存已到“到效日期”提醒时间' as [sm]  FROM SPZLAndSPJG " +
                    " left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] where  (KCVIEW.[bztime1] not null) and datetime(KCVIEW.[bztime1],replace('-10 Day','10', cast(bztxtime as text)))<=@date ";
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectstr, con);
                // @date is compared as text against datetime() output, which has the form
                // YYYY-MM-DD HH:MM:SS.
                adapter.SelectCommand.Parameters.AddWithValue("@date", date);
                // Appends to the shared table; earlier results stay until CleartxTB.
                adapter.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception) { return null; }
        }
        public DataTable GetkcxxTable()//返回库存为0表格
        {
            try
            {
                // Lists products with jy==0 whose non-null kc is 0 or below, ordered by spkh.
                string selectstr = string.Format("SELECT spmc,spkh ,'今日该商品库存为0”' as [sm]  FROM SPZLAndSPJG " +
                    " left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] where  0>=[kc] and [kc] notnull and SPZLAndSPJG.jy==0 order by SPZLAndSPJG.[spkh] ");
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectstr, con);
                adapter.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception) { return null; }
        }
        public DataTable GetthspTable(string date)//返回库存特殊商品单种表格
        {
            try
            {
                // The CASE turns each listed CKYY code into a message for the sm column, and code
                // 12 rows are kept only when SPJE is nonzero. The day range appends 00:00:00 and
                // 23:59:59 to @date, so the caller must pass a bare yyyy-MM-dd string.
                string selectstr = "select [spmc] ,spkh ,(case spck_table.[CKYY] when 3 then '今日报废出库' when 5 then '今日盘亏' " +
                "when 6 then '今日发生前台退货入库' when 7 then '今日发生采购退货'  when 8 then '今日拆零组合出库' when 9 then '今日拆零组合入库'  when 10 then '今日盘盈' when 11 then '今日前台换货入库' " +
                "when 13 then '今日其它原因入库'  when 12 then '今日商品库存平均价调整' when 14 then '今日其它原因出库'  end ) as [sm] " +
                "from spck_table " +
                " where (spck_table.[CKYY]=3 or spck_table.[CKYY]=5  or spck_table.[CKYY]=7 or spck_table.[CKYY]=6 or spck_table.[CKYY]=8 or spck_table.[CKYY]=9 or spck_table.[CKYY]=10 or spck_table.[CKYY]=11  or (spck_table.[CKYY]=12 and spck_table.[SPJE]<>0) or spck_table.[CKYY]=13 or spck_table.[CKYY]=14) and CKDateTime between @date || ' 00:00:00' and @date || ' 23:59:59'"
                   + "order by  spck_table.[CKDateTime] ";
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectstr, con);
                adapter.SelectCommand.Parameters.AddWithValue("@date", date);
                adapter.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception) { return null; }
        }
        public DataTable GetFSJTable()//返回负售价表格
        {
            try
            {
                // Flags products with jy==0 whose pjjj from KCVIEW exceeds any of SPDQZKJ, SPLSJ
                // or SPHYJ.
                string selectstr = string.Format("SELECT spmc,spkh ,'该商品“零售价”或“会员价”或“特价”其中之一利率为负' as [sm]  FROM SPZLAndSPJG " +
                    " left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] where  ((KCVIEW.[pjjj] > SPZLAndSPJG.SPDQZKJ) or (KCVIEW.[pjjj] > SPZLAndSPJG.SPLSJ) or (KCVIEW.[pjjj] > SPZLAndSPJG.SPHYJ)) and SPZLAndSPJG.jy==0");
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectstr, con);
                adapter.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception) { return null; }
        }
        public void CleartxTB()
        {
            // Removes rows only; columns added by earlier fills remain.
            sprktemp_table.Clear();
        }
    }
}
