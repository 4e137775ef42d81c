/*
 * Manages product price records, gift entries and special-price products for a partial class that
 * keeps in-memory DataTables (spzl_table, tjsp_table, zp_table) next to a SQLite connection, con.
 * Reads fill those tables through SQLiteDataAdapter. Writes go to the database through
 * SQLiteCommand, and special-price changes are then copied back into the in-memory rows through
 * GetSPZLid and the temp-row helpers. Adding a product takes two calls in order: AddNewRowDate
 * creates a detached row in SelRowData, then SetNewTempTableRowData fills it, writes and links the
 * product and price records, and appends the row. The report and export methods work on whatever
 * spzl_table holds at the time, and GetDJLS reloads that same table with price history; most
 * methods catch every exception and return 0, false or null.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace TordaVik
{
   public partial class SPZLAndJGClass:IDisposable
    {
        #region 商品简介和退赔功能语句
        /// <summary>
        /// 获得当前最新ID
        /// </summary>
        /// <returns></returns>
        public int GetNewSPJGid()
        {
            // Holds 0 until the reader yields a value, and 0 is also the answer on any failure, so
            // callers cannot tell an empty table from an error.
            int id = 0;
            // max(id) always returns exactly one row; on an empty SPJG_Table that row holds NULL
            // rather than no row at all.
            SQLiteCommand cmd = new SQLiteCommand("select max(id) as [id] FROM SPJG_Table");
            try
            {
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                SQLiteDataReader rd = cmd.ExecuteReader();
                // Because max() always yields a row, this branch does not catch the empty-table
                // case; there Convert.ToInt32(DBNull) throws and the catch returns 0.
                if (rd.HasRows == false)
                {
                    rd.Close();
                    return 0;
                }
                if (rd.Read())                                      //返回最大ID;
                {
                    id = Convert.ToInt32(rd["id"]);
                }
                rd.Close();
                return id;
            }
            catch (Exception)
            {

                return 0;
            }
        }

        /// <summary>
        /// 删除商品简介
        /// </summary>
        /// <returns></returns>
        public int DelSPZL(int spzl_id)
        {
            try
            {
                if (spzl_id == 0) return 0;
                // Looks up the position of the product in the in-memory spzl_table; a negative
                // result means it is not loaded, and nothing is deleted.
                int re = GetRowIndex(spzl_id);
                if (re >= 0)
                {

                    // The in-memory row is removed before the database delete runs, so the grid
                    // and the table stay in step only if the delete succeeds.
                    spzl_table.Rows.RemoveAt(re);
                    string cmdstr = string.Format("PRAGMA foreign_keys=1;delete from SPZL_Table where id={0};", spzl_id.ToString());
                    SQLiteCommand cmd = new SQLiteCommand(cmdstr, con);
                    int v = cmd.ExecuteNonQuery();
                    return v;

                }
                else return 0;

            }
            catch (Exception)
            {
                return 0;
            }

        }


        /// <summary>
        /// 删除对货商品
        /// </summary>
        /// <param name="spzl_id">商品简介id</param>
        /// <returns></returns>
        public int DelSPZLForDH(int spzl_id)
        {
            try
            {
                // Unlike DelSPZL, this deletes only in the database and leaves spzl_table as it
                // is, so it also works for products that are not loaded in memory.
                if (spzl_id == 0) return 0;


                string cmdstr = string.Format("PRAGMA foreign_keys=1;delete from SPZL_Table where id={0};", spzl_id.ToString());
                SQLiteCommand cmd = new SQLiteCommand(cmdstr, con);
                int v = cmd.ExecuteNonQuery();
                return v;

            }
            catch (Exception)
            {
                return 0;
            }

        }
        /// <summary>
        /// 获取商品价格id
        /// </summary>
        /// <param name="spzl_id">商品简介id</param>
        /// <returns>返回商品价格id</returns>
        public int GetJGid(int spzl_id)
        {
            try
            {
                int spjg_id = 0;

                // If the product is not in spzl_table the index is negative, Rows[index] throws,
                // and the catch returns 0; a DBNull spjg_id also ends there.
                int index = GetRowIndex(spzl_id);
                spjg_id = Convert.ToInt32(spzl_table.Rows[index]["spjg_id"]);
                return spjg_id;
            }
            catch (Exception)
            {

                return 0;
            }


        }

        /// <summary>
        /// 增加新的行
        /// </summary>
        /// <param name="sprkdata">记录数据</param>
        /// <returns></returns>
        public bool AddNewRowDate(ref SPRKStruct sprkdata)
        {
            try
            {
                // NewRow creates a row with the table's schema that is not yet part of spzl_table;
                // it stays detached until SetNewTempTableRowData calls Rows.Add.
                SelRowData = spzl_table.NewRow();


                Inisprkdata(ref sprkdata);
                return true;
            }
            catch (Exception)
            {
                return false;

            }
        }

        /// <summary>
        /// 往表中存储虚拟商品数据
        /// </summary>
        /// <param name="sprkdata"></param>
        /// <returns></returns>
        public bool SetNewTempTableRowData(SPRKStruct sprkdata)
        {
            
            // Does nothing but return true unless AddNewRowDate has set SelRowData and the product
            // has no id yet (spzl_id 0), so existing products are never re-inserted here.
            try
            {
                // Stock quantity read back from the new row; it is used for the expected profit
                // figure further down.
                double kcz = 0;
                if ((SelRowData != null) && (sprkdata.spzl_id == 0))    //如果没有，就增加在末尾,同时将新增商品的内容显示在表格上
                {
                    //更新商品简介


                    if (sprkdata.spmc == null) SelRowData["spmc"] = DBNull.Value;
                    else
                        SelRowData["spmc"] = sprkdata.spmc;
                    // Null strings become DBNull so the DataRow stores a database null instead of
                    // throwing.
                    if (sprkdata.sptm == null) SelRowData["sptm"] = DBNull.Value;
                    else
                        SelRowData["sptm"] = sprkdata.sptm;
                    if (sprkdata.sphh == null) SelRowData["sphh"] = DBNull.Value;
                    else
                        SelRowData["sphh"] = sprkdata.sphh;
                    if (sprkdata.spdw == null) SelRowData["spdw"] = DBNull.Value;
                    else
                        SelRowData["spdw"] = sprkdata.spdw;
                    if (sprkdata.spgg == null) SelRowData["spgg"] = DBNull.Value;
                    else
                        SelRowData["spgg"] = sprkdata.spgg;
                    // A zero category id means no category, so the category name is cleared with
                    // it.
                    if (sprkdata.spdi_id == 0) SelRowData["spdl_id"] = 0;
                    else
                        SelRowData["spdl_id"] = sprkdata.spdi_id;

                    if (sprkdata.spdi_id == 0) SelRowData["dlmc"] = null;
                    else
                        SelRowData["dlmc"] = sprkdata.spdl;

                    SelRowData["abcl"] = sprkdata.abcl;
                    if (sprkdata.SM == null) SelRowData["sm"] = DBNull.Value;
                    else
                        SelRowData["sm"] = sprkdata.SM;

                    // The series id and name are handled the same way: xl_id 0 clears xlmc.
                    if (sprkdata.xl_id == 0) SelRowData["xl_id"] = 0;
                    else
                        SelRowData["xl_id"] = sprkdata.xl_id;

                    if (sprkdata.xl_id == 0) SelRowData["xlmc"] = null;
                    else
                        SelRowData["xlmc"] = sprkdata.spxl;

                    // Order matters: the product record is written first, the new id is read
                    // straight after, and that id is then needed for the row and for linking the
                    // price record.
                    SetSPZL(sprkdata);   //更新并且得到SPZL_id
                    sprkdata.spzl_id = GetNewSPZLid();

                    SelRowData["id"] = sprkdata.spzl_id;

                    // Price fields take 0 rather than DBNull when unset, so sums and ratios over
                    // these columns never hit a null.
                    if (sprkdata.splsj == 0) SelRowData["SPLSJ"] = 0;
                    else
                        SelRowData["SPLSJ"] = sprkdata.splsj;
                    if (sprkdata.zdlsj == 0) SelRowData["SPZDLSJ"] = 0;
                    else
                        SelRowData["SPZDLSJ"] = sprkdata.zdlsj;
                    if (sprkdata.hyj1 == 0) SelRowData["SPHYJ"] = 0;
                    else
                        SelRowData["SPHYJ"] = sprkdata.hyj1;

                    SelRowData["jf"] = sprkdata.jf;
                    SelRowData["SPZPSM"] = sprkdata.SPZPSM;

                    //计算软体本次添加的库存价格和预计毛利润
                    kcz = 0;
                    // If kc is DBNull its string is empty, TryParse fails and kcz stays 0, so yjlr
                    // is 0 for a row with no stock value.
                    double.TryParse(SelRowData["kc"].ToString(), out kcz);
                    // Expected profit is (retail price - average purchase price) * stock, rounded
                    // to 2 places; for example splsj 10, pjjj 6 and kc 5 give (10-6)*5 = 20.
                    SelRowData["yjlr"] = Math.Round((sprkdata.splsj - sprkdata.pjjj) * kcz, 2);
                    // A zero retail price would divide by zero, so the margin is left null;
                    // otherwise splsj 10 and pjjj 6 give (10-6)/10 = 0.4.
                    if (sprkdata.splsj == 0)
                    {
                        SelRowData["mll"] = Convert.DBNull; ;
                    }
                    else SelRowData["mll"] = Math.Round((sprkdata.splsj - sprkdata.pjjj) / sprkdata.splsj, 2);

                    //更新商品简介价格
                    SelRowData["SPJGRQ"] = DateTime.Now.ToString("yyyy-MM-dd");
                    // The price record is written after the product id is known, and its id is
                    // then read back the same way as the product id.
                    SetSPJG_Table(sprkdata);

                    sprkdata.spjg_id = GetNewSPJGid();
                    // Stores the new price id on the product record in the database, and the next
                    // line stores it on the in-memory row, so GetJGid can find it later.
                    SetSPZLForSPJGid(sprkdata.spzl_id, sprkdata.spjg_id);
                    SelRowData["spjg_id"] = sprkdata.spjg_id;

                    // The row joins spzl_table only after every column, id and spjg_id included,
                    // has been set.
                    spzl_table.Rows.Add(SelRowData);
                }
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        #endregion

        #region 商品简介管理语句

        #region 报表相关
       #region 报表相关
       /// <summary>
       /// 汇总
       /// </summary>
       /// <param name="kcje"></param>
       /// <param name="yjml"></param>
       /// <param name="xse"></param>
       /// <param name="xslr"></param>
       /// <returns></returns>
       public int HZ(ref double kcje, ref double yjml, ref double xse, ref double xslr)
       {

           try
           {
               // The row count is both the loop bound and the return value, so the caller learns
               // how many products were summed.
               int yx = spzl_table.Rows.Count;
               // The four outputs are reset before summing, so values passed in by ref are
               // overwritten and never added to.
               kcje = 0;
               yjml = 0;
               xse = 0;
               xslr = 0;
               for (int i = 0; i < yx; i++)
               {
                   // DBNull cells are skipped rather than counted as 0; for example rows with kcje
                   // 100 and DBNull give kcje 100.
                   if (!Convert.IsDBNull(spzl_table.Rows[i]["kcje"]))
                   {
                       kcje = kcje + Convert.ToDouble(spzl_table.Rows[i]["kcje"]);
                   }
                    
                   if (!Convert.IsDBNull(spzl_table.Rows[i]["yjlr"]))
                       yjml = yjml + Convert.ToDouble(spzl_table.Rows[i]["yjlr"]);


                   if (!Convert.IsDBNull(spzl_table.Rows[i]["xse"]))
                       xse = xse + Convert.ToDouble(spzl_table.Rows[i]["xse"]);


                   if (!Convert.IsDBNull(spzl_table.Rows[i]["lr"]))
                       xslr = xslr + Convert.ToDouble(spzl_table.Rows[i]["lr"]);


               }
               return yx;
           }
           catch (Exception)
           {

               // On failure the result is 0 rows, but the ref outputs may already hold partial
               // sums from the rows read before the error.
               return 0;
           }

       }
        #region 单据流水

        /// <summary>
        /// 获得单据流水
        /// </summary>
        /// <param name="spzl_id"></param>
        /// <param name="startime"></param>
        /// <param name="endtime"></param>
        /// <returns></returns>
        public DataTable GetDJLS(int spzl_id, string startime, string endtime)
        {

            try
            {
                // spzl_table is the shared product table, so after this call it holds SPJG_TABLE
                // rows; GetRowIndex, HZ and CreateExeclForJG then see price history, not products,
                // until it is reloaded.
                spzl_table.Clear();
                string sqlstr = null;
                // spzl_id is formatted into the SQL as an int, while the two dates are bound as
                // parameters.
                sqlstr = string.Format("select *  from SPJG_TABLE as a where a.[SPJGRQ] between @startime and @endtime and a.[spzl_id]={0}", spzl_id);
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstr, con);
                // A null start date is bound as an empty string, which sorts before any date text,
                // so it works as an open lower bound.
                da.SelectCommand.Parameters.AddWithValue("@startime", startime ?? "");
                // The end date gets " 23:59:59" appended so that, under text comparison, records
                // stamped at any time on the end day still fall inside the range.
                da.SelectCommand.Parameters.AddWithValue("@endtime", endtime + " 23:59:59");
                //以实体的方式显示.     
                da.Fill(spzl_table);              
                // An empty result and an error both return null, so callers must treat null as
                // "nothing to show".
                if (spzl_table.Rows.Count > 0)
                {
                    return spzl_table;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 删除商品价格记录
        /// </summary>
        /// <param name="spjg_id">商品价格id</param>
        /// <returns></returns>
        public int DelDJ(int spjg_id)
        {
            try
            {
                // Id 0 is taken to mean no record, and no query runs.
                if (spjg_id == 0) return 0;

                // Deletes only the database price record; no in-memory table is changed.
                string cmdstr = string.Format("PRAGMA foreign_keys=1;delete from SPJG_Table where id={0};", spjg_id.ToString());
                SQLiteCommand cmd = new SQLiteCommand(cmdstr, con);
                int v = cmd.ExecuteNonQuery();
                return v;

            }
            catch (Exception)
            {
                return 0;
            }

        }

        #endregion 
       #endregion

        #endregion

        #region 商品的平均进价相关操作
        /// <summary>
        /// 获取商品平均进价和商品上一次供货商
        /// </summary>
        /// <param name="spzlid">商品简介id</param>
        /// <param name="ghs_id">返回上次的供货商id</param>
        /// <returns>返回商品进货价格</returns>
        public double GetPJJHJ(int spzlid, ref int ghs_id)
        {
            // Stays 0 when there is no matching record or the query fails, so callers cannot tell
            // "no purchases" from an error.
            double cbjhj = 0;
            try
            {


                // CKYY=1 limits the result to one kind of outbound record, sorted newest first by
                // CKDateTime.
                string cmdstr = string.Format("select  SPCK_Table.cbjhj,SPCK_Table.GHS_id  from SPCK_Table where SPCK_Table.spzl_id={0} and SPCK_Table.CKYY=1 order by CKDateTime desc", spzlid.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(cmdstr, con))
                {
                    SQLiteDataReader rd = cmd.ExecuteReader();
                    // With no rows the method returns 0 and leaves ghs_id as the caller passed it.
                    if (rd.HasRows == false)
                    {
                        rd.Close();
                        return 0;
                    }

                    // Only the first row, the newest purchase, is read.
                    if (rd.Read())
                    {

                        // The result is the cbjhj stored on that newest record; no average is
                        // computed here.
                        cbjhj = Convert.ToDouble(rd["cbjhj"]);
                        // DBNull.Value is a singleton, so this reference comparison detects a null
                        // supplier and sets ghs_id to 0.
                        if (rd["GHS_id"] != Convert.DBNull)
                            ghs_id = Convert.ToInt32(rd["GHS_id"]);
                        else
                            ghs_id = 0;


                    }
                    rd.Close();
                    return cbjhj;
                }
            }
            catch (Exception)
            {
                return 0;
            }

        }
        #endregion

       #region 生成xls表格
       /// <summary>
       /// 输出商品简介到xls表格
       /// </summary>
       /// <param name="ExeclFileName">输出文件名</param>
       /// <returns></returns>
       public bool CreateExeclForJG(string ExeclFileName)
       {
           // Exports whatever spzl_table holds at the time, which is price history if GetDJLS was
           // the last call to fill it.
           DataTable dt = spzl_table;

           int yx = dt.Rows.Count;
           OleDbParameter[] parameter = new OleDbParameter[15];          //定义参数
           // The Jet OLE DB provider with Excel 8.0 properties treats the target file as a
           // workbook, and CREATE TABLE then adds a worksheet to it.
           string connStrEquip = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + ExeclFileName + "; Extended Properties='Excel 8.0'";
           OleDbConnection cnn = new OleDbConnection(connStrEquip);               //临时文件连接路径
           OleDbCommand cmd = new OleDbCommand();
           cmd.Connection = cnn;
           try
           {
               // Any failure from here on, including creating a sheet that cannot be made, goes to
               // the catch, which closes the connection and returns false.
               cnn.Open();
               //创建表格
               cmd.CommandText = "CREATE   TABLE   [Sheet1] (序号   Integer,名称 varchar(20),编码 varchar(20),规格 varchar(20),单位 varchar(20),货号 varchar(20),零售价 Float,毛利率 Float, 会员价 Float, 库存量 Float, 进价 Float, 库存金额 Float,售出数量 Float,毛利润 Float, 销售额 Float)";
               cmd.ExecuteNonQuery();

               // OLE DB binds the ? placeholders by position, so the order of the Parameters.Add
               // calls below must match this column list exactly.
               cmd.CommandText = "INSERT   INTO   [Sheet1] (序号 ,名称,编码,规格,单位,货号,零售价,毛利率, 会员价, 库存量, 进价, 库存金额,售出数量,毛利润, 销售额)  VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";


               //添加参数
               parameter[0] = new OleDbParameter("@序号", OleDbType.Integer);
               cmd.Parameters.Add(parameter[0]);
               parameter[1] = new OleDbParameter("@名称", OleDbType.VarChar);
               cmd.Parameters.Add(parameter[1]);
               parameter[2] = new OleDbParameter("@编码", OleDbType.VarChar);
               cmd.Parameters.Add(parameter[2]);
               parameter[3] = new OleDbParameter("@规格", OleDbType.VarChar);
               cmd.Parameters.Add(parameter[3]);
               parameter[4] = new OleDbParameter("@单位", OleDbType.VarChar);
               cmd.Parameters.Add(parameter[4]);
               parameter[5] = new OleDbParameter("@单位", OleDbType.VarChar);
               cmd.Parameters.Add(parameter[5]);
               parameter[6] = new OleDbParameter("@零售价", OleDbType.Double);
               cmd.Parameters.Add(parameter[6]);

               parameter[7] = new OleDbParameter("@毛利率", OleDbType.Double);
               cmd.Parameters.Add(parameter[7]); 
               parameter[8] = new OleDbParameter("@会员价", OleDbType.Double);
               cmd.Parameters.Add(parameter[8]); 

               parameter[9] = new OleDbParameter("@库存量", OleDbType.Double);
               cmd.Parameters.Add(parameter[9]);
               parameter[10] = new OleDbParameter("@进价", OleDbType.Double);
               cmd.Parameters.Add(parameter[10]);
               parameter[11] = new OleDbParameter("@库存金额", OleDbType.Double);
               cmd.Parameters.Add(parameter[11]);

               parameter[12] = new OleDbParameter("@售出数量", OleDbType.Double);
               cmd.Parameters.Add(parameter[12]);
               parameter[13] = new OleDbParameter("@毛利润", OleDbType.Double);
               cmd.Parameters.Add(parameter[13]);
               parameter[14] = new OleDbParameter("@销售额", OleDbType.Double);
               cmd.Parameters.Add(parameter[14]);


               // The same command and parameter objects are reused for each row; only their Value
               // properties change before each insert.
               for (int i = 0; i < yx; i++)
               {
                   // The serial number is 1-based and follows the order of rows in the DataTable.
                   parameter[0].Value = i + 1;
                   if (!Convert.IsDBNull(dt.Rows[i]["spmc"]))
                       parameter[1].Value = Convert.ToString(dt.Rows[i]["spmc"]);
                   else
                       parameter[1].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["sptm"]))
                       parameter[2].Value = Convert.ToString(dt.Rows[i]["sptm"]);
                   else
                       parameter[2].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["spgg"]))
                       parameter[3].Value = Convert.ToString(dt.Rows[i]["spgg"]);
                   else
                       parameter[3].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["spdw"]))
                       parameter[4].Value = Convert.ToString(dt.Rows[i]["spdw"]);
                   else
                       parameter[4].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["sphh"]))
                       parameter[5].Value = Convert.ToString(dt.Rows[i]["sphh"]);
                   else
                       parameter[5].Value = Convert.DBNull;

                   // Numeric columns are passed as their string form into Double parameters;
                   // DBNull cells go through as database nulls.
                   if (!Convert.IsDBNull(dt.Rows[i]["SPLSJ"]))
                       parameter[6].Value = Convert.ToString(dt.Rows[i]["SPLSJ"]);

                   else
                       parameter[6].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["mll"]))
                       parameter[7].Value = Convert.ToString(dt.Rows[i]["mll"]);
                   else
                       parameter[7].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["SPHYJ"]))
                       parameter[8].Value = Convert.ToString(dt.Rows[i]["SPHYJ"]);
                   else
                       parameter[8].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["kc"]))
                       parameter[9].Value = Convert.ToString(dt.Rows[i]["kc"]);
                   else
                       parameter[9].Value = Convert.DBNull;


                   if (!Convert.IsDBNull(dt.Rows[i]["pjjj"]))
                       parameter[10].Value = Convert.ToString(dt.Rows[i]["pjjj"]);
                   else
                       parameter[10].Value = Convert.DBNull;


                   if (!Convert.IsDBNull(dt.Rows[i]["kcje"]))
                       parameter[11].Value = Convert.ToString(dt.Rows[i]["kcje"]);
                   else
                       parameter[11].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["xssl"]))
                       parameter[12].Value = Convert.ToString(dt.Rows[i]["xssl"]);
                   else
                       parameter[12].Value = Convert.DBNull;

                   if (!Convert.IsDBNull(dt.Rows[i]["lr"]))
                       parameter[13].Value = Convert.ToString(dt.Rows[i]["lr"]);
                   else
                       parameter[13].Value = Convert.DBNull;


                   if (!Convert.IsDBNull(dt.Rows[i]["xse"]))
                       parameter[14].Value = Convert.ToString(dt.Rows[i]["xse"]);
                   else
                       parameter[14].Value = Convert.DBNull;

                   // One INSERT per DataTable row; a failure part way leaves the rows already
                   // written in the file.
                   cmd.ExecuteNonQuery();

               }
               cnn.Close();
               return true;
           }
           catch (Exception)
           {
               cnn.Close();
               return false;
           }
       }
       #endregion

        /// <summary>
        /// 从特价商品的spjg_id查找商品简介id
        /// </summary>
        /// <param name="spjg_id"></param>
        /// <returns></returns>
        private int GetSPZLid(int spjg_id)
        {
            try
            {
                // Stays 0 when no row matches, so 0 means "not found" as well as "error".
                int zl_id = 0;
                int i = 0;
                bool find = false;
                // Linear search that stops at the first match; it relies on tjsp_table having been
                // filled by GetTJSP, and otherwise it finds nothing.
                while ((!find) && (i < tjsp_table.Rows.Count))
                {
                    // A DBNull spjg_id in any row before the match makes Convert.ToInt32 throw,
                    // and the catch returns 0.
                    if (spjg_id == Convert.ToInt32(tjsp_table.Rows[i]["spjg_id"]))
                    {
                        find = true;
                        zl_id = Convert.ToInt32(tjsp_table.Rows[i]["id"]);
                    }
                    i++;
                }
                return zl_id;
            }
            catch (Exception)
            {
                
                return 0;
            }
        }
       /// <summary>
       /// 获取特价商品
       /// </summary>
       /// <returns></returns>
        public DataTable GetTJSP()
        {
            try
            {
                // Clearing first keeps rows from an earlier load from piling up, since Fill
                // appends.
                tjsp_table.Clear();
                string sqlstr = null;
                // The CASE reads a NULL SPLSJ as 0, so a zero or missing price gives zk 0.
                sqlstr = string.Format("select a.id as id, a.spmc as spmc, a.sphh as sphh,a.jf as jf, a.spkh as [spkh],a.jy,a.spsize as [spsize],  a.spdw as spdw, a.spgg as spgg,a.spjg_id as spjg_id, a.SPLSJ as SPLSJ, a.SPZDLSJ as SPZDLSJ, a.SPDQZKJ AS SPDQZKJ,  a.[SPHYJ] as [SPHYJ],a.[SPZPSM] as spzpsm, a.[SPJGRQ] as [SPJGRQ],a.[tj] as tj,round(b.[kc],4) as [kc],b.pjjj as pjjj ,(CASE  ifnull(a.SPLSJ,0) when 0 then 0 else round(a.SPDQZKJ/a.SPLSJ,2) end ) as [zk] ,ifnull(-(round((select sum(SPSL) from spck_table where spck_table.[CKDateTime] between a.[SPJGRQ]   and '{0}' and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11) and spck_table.[spzl_id]=a.id),4)),0.0) as [xssl] from SPZLANDSPJG as a left join  KCVIEW as b on b.[spzl_id]=a.[id] where a.bztxtime=1 and a.jy=0  order by a.spkh ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstr, con);
                //以实体的方式显示.
                da.Fill(tjsp_table);               
                if (tjsp_table.Rows.Count > 0)
                {
                    return tjsp_table;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                // Signals ent, if one is set, before showing the modal message, so code waiting on
                // it is not left blocked during the dialog.
                if (ent != null) ent.Set();
                MessageBox.Show("数据库超时!请清理销售数据!", "提示！");  //不是所有的超出返回null都表示超时
                return null;


            }


        }

       /// <summary>
       /// 设置特价
       /// </summary>
       /// <param name="spjg_id"></param>
       /// <param name="tj"></param>
       /// <param name="dqzkj"></param>
       /// <returns></returns>
       public int SetTJ(int spjg_id,bool tj,double dqzkj)
        {
            SQLiteCommand cmd = null;
            // Updates the price record by its own id; the date is stored with time of day here,
            // unlike the date-only value set when a product is added.
            cmd = new SQLiteCommand("update SPJG_Table set SPDQZKJ=@SPDQZKJ,SPJGRQ=@SPJGRQ ,tj=@tj  where id=@id ", con);
            try
            {
                cmd.Parameters.Add("@SPDQZKJ", DbType.Double, 8, "SPDQZKJ").Value = dqzkj;
                cmd.Parameters.Add("@SPJGRQ", DbType.DateTime, 4, "SPJGRQ").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                cmd.Parameters.Add("@tj", DbType.Boolean, 1, "tj").Value = tj;
                cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = spjg_id;
                // The database is written first; the in-memory copy is then brought in line using
                // the same values.
                int re = cmd.ExecuteNonQuery();


                // Finding the product id needs tjsp_table to hold this spjg_id; otherwise zl_id is
                // 0 and the temp-row helpers receive 0.
                int zl_id = GetSPZLid(spjg_id);
                SPRKStruct sprkdata = new SPRKStruct();
                GetTempTableRowData(zl_id, ref sprkdata);
                sprkdata.tj = tj;
                // The special price dqzkj goes into spdqlsj, the field the temp-row update reads
                // for the current discounted price.
                sprkdata.spdqlsj = dqzkj;
                sprkdata.SPJGRQ = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                SetTempTableRowData(sprkdata, false, true);
                // Returns the update's row count, so 0 means either no price record with that id
                // or an exception.
                return re;
            }
            catch (Exception)
            {

                return 0;
            }
           


        }
       /// <summary>    
       /// 修改新的特价设置
       /// </summary>
       /// <param name="spzlid"></param>
       /// <param name="tj"></param>
       public void SetNewTJ(int spzlid, int  tj)
       {
           SQLiteCommand cmd = null;
           // bztxtime is the flag GetTJSP filters on, so writing 1 puts the product into the
           // special-price list at the next load.
           cmd = new SQLiteCommand("update spzl_table set bztxtime=@bztxtime  where id=@id ", con);
           try
           {
               cmd.Parameters.Add("@bztxtime", DbType.Int32, 4, "bztxtime").Value = tj;
               cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = spzlid;
               // Errors are swallowed and the method returns nothing, so a failed update cannot be
               // detected by the caller.
               cmd.ExecuteNonQuery();
           }
           catch (Exception)
           {
               
               
           }
          


       }
       /// <summary>
       /// 更新特特价商品设置
       /// </summary>
       /// <returns></returns>
       public bool UpdataTJ()
        {
            SQLiteCommand cmd = null;
            // A single command is prepared once and reused for every row of tjsp_table.
            cmd = new SQLiteCommand("update SPJG_Table set SPZPSM=@SPZPSM ,SPDQZKJ=@SPDQZKJ,jf=@jf  where id=@id ", con);
            try
            {
                // Rows are written one at a time with no transaction, so if one row fails the
                // method returns false after the earlier rows are already saved.
                for (int i = 0; i < tjsp_table.Rows.Count; i++)
                {
                    string curzpsm = null;


                    // A DBNull promotion text stays null in curzpsm and is written to the database
                    // as null.
                    if (tjsp_table.Rows[i]["spzpsm"] != Convert.DBNull)
                    {
                        curzpsm = tjsp_table.Rows[i]["spzpsm"].ToString();            //调用商品促销时,将促销内容赋值给dataGridView3
                    }
                    // Parameters are added again on every pass over the same command; the last
                    // parameter added under each name is the one bound, so each row is written
                    // with its own values.
                    cmd.Parameters.Add("@SPZPSM", DbType.String, 500, "SPZPSM").Value = curzpsm;
                    cmd.Parameters.Add("@jf", DbType.Boolean, 1, "jf").Value = tjsp_table.Rows[i]["jf"];
                    cmd.Parameters.Add("@SPDQZKJ", DbType.Double, 8, "SPDQZKJ").Value = tjsp_table.Rows[i]["SPDQZKJ"];
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = tjsp_table.Rows[i]["spjg_id"];
                    cmd.ExecuteNonQuery();

                    // After each database write the matching in-memory product row is updated
                    // through the same lookup SetTJ uses.
                    int spjg_id = Convert.ToInt32(tjsp_table.Rows[i]["spjg_id"]);
                    int zl_id = GetSPZLid(spjg_id);
                    SPRKStruct sprkdata = new SPRKStruct();
                    GetTempTableRowData(zl_id, ref sprkdata);
                    // Convert.ToBoolean throws on a DBNull jf, which ends the loop through the
                    // catch.
                    sprkdata.jf = Convert.ToBoolean(tjsp_table.Rows[i]["jf"]);
                    sprkdata.spdqlsj = Convert.ToDouble(tjsp_table.Rows[i]["SPDQZKJ"]);
                    sprkdata.SPZPSM = curzpsm;
 
                    SetTempTableRowData(sprkdata, false, true);

                }
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

       /// <summary>
       /// 释放内存
       /// </summary>
       public void Dispose()
       {
           // Only spzl_table is disposed here; tjsp_table and zp_table are left as they are.
           spzl_table.Dispose();
       }
        #endregion

        #region 庄品相关代码
        /// <summary>
        /// 获得赠品条目
        /// </summary>
        /// <returns></returns>
        public DataTable GetZPTB()
        {
            try
            {
                // Clearing first keeps Fill from appending to rows from an earlier load.
                zp_table.Clear();
                string sqlstr = null;
                // Left joins keep every gift entry even when its product or stock row is missing;
                // those columns then come back as DBNull.
                sqlstr = string.Format(" Select a.id as id,a.zptime as zptime,a.SM as SM,a.spzl_id as spzl_id,a.yssl as yssl,a.jf as jf " +
                    "    , b.[spmc] as spmc, b.[spkh] as spkh,b.[SPLSJ] as SPLSJ,b.[sptm] as sptm ,c.[kc] as kc,c.[pjjj] as pjjj From [zp_tbale] as a " +
                    " left join SPZLANDSPJG as b on  b.[id]=a.[spzl_id] left join KCVIEW as c on c.[spzl_id]=a.[spzl_id]");
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstr, con);
                //以实体的方式显示.     
                da.Fill(zp_table);              
                if (zp_table.Rows.Count > 0)
                {
                    return zp_table;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                // Same failure handling as GetTJSP: signal ent if set, show a modal message and
                // return null.
                if (ent != null) ent.Set();
                MessageBox.Show("数据库超时!请清理销售数据!", "提示！");  //不是所有的超出返回null都表示超时
                return null;

            }

        }

        /// <summary>
        /// 插入赠品条目
        /// </summary>
        /// <param name="spzl_id"></param>
        /// <returns></returns>
        public bool InsZPTB(int spzl_id)
        {
            try
            {
                // The new entry gets the current time, quantity 0 and a null note; the caller adds
                // details later through UpdataZPTB.
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO zp_tbale (zptime,sm,spzl_id,yssl) VALUES (@zptime,@sm,@spzl_id,@yssl)", con))
                {
                    cmd.Parameters.Add("@zptime", DbType.DateTime, 4, "zptime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spzl_id;
                    cmd.Parameters.Add("@yssl", DbType.Double, 8, "yssl").Value = 0;
                    cmd.Parameters.Add("@sm", DbType.String, 200, "sm").Value = Convert.DBNull;
                    cmd.Parameters.Add("@jf", DbType.Int32, 4, "jf").Value = 0;
                    // Zero rows inserted counts as failure, just like an exception.
                    if (cmd.ExecuteNonQuery() == 0)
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
        /// 更新赠品信息
        /// </summary>
        /// <returns></returns>
        public bool UpdataZPTB()
        {
            // Writes back only SM and jf, the two fields edited in zp_table, matched by entry id.
            SQLiteCommand cmd = null;
            cmd = new SQLiteCommand("update zp_tbale set SM=@SM,jf=@jf where id=@id ", con);
            try
            {
                // No transaction: if one row fails, false is returned after the earlier rows are
                // already saved.
                for (int i = 0; i < zp_table.Rows.Count; i++)
                {

                    // Parameters are added to the same command on every iteration without
                    // clearing; the last one added under each name is bound, so each row gets
                    // its own values.
                    cmd.Parameters.Add("@SM", DbType.String, 500, "SM").Value = zp_table.Rows[i]["SM"];
                    cmd.Parameters.Add("@jf", DbType.Int32, 4, "jf").Value = zp_table.Rows[i]["jf"];
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = zp_table.Rows[i]["id"];                 
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// 删除赠品
        /// </summary>
        /// <param name="id">赠品id</param>
        /// <returns></returns>
        public int DelZPForid(int id)
        {
            try
            {


                // Unlike DelDJ and DelSPZL there is no zero-id check, so id 0 is sent to the query
                // as is and simply matches no row.
                string cmdstr = string.Format("PRAGMA foreign_keys=1;delete from zp_tbale where id={0};", id.ToString());
                SQLiteCommand cmd = new SQLiteCommand(cmdstr, con);
                int re = cmd.ExecuteNonQuery();
                return re;

            }
            catch (Exception)
            {
                return 0;
            }

        }

        #endregion
    }
}
